#!/usr/bin/env bash
# Starts the add-in in the stand-in Outlook: builds if needed, starts the services stand-in, runs the host, and
# stops the services when the host closes. SERVICES_URL may be set to another loopback address.
set -e
cd "$(dirname "$0")"
host=stubs/OutlookHost/bin/Debug/net48/OutlookHost.exe
if [ ! -f "$host" ] || [ -n "$(find ADXAddIn8x8 Common SsoLogin TextResources stubs -name '*.cs' -newer "$host" -print -quit)" ]; then
    dotnet build stubs/OutlookHost/OutlookHost.csproj
fi
export SERVICES_URL="${SERVICES_URL:-http://127.0.0.1:5080/}" SERVICES_DATA="${SERVICES_DATA:-$PWD/stubs/Services/services-data.json}"
export MONO_IOMAP=all MONO_BROWSER_ENGINE=webkit
mono stubs/OutlookHost/bin/Debug/net48/Services.exe &
services=$!
trap 'kill $services 2>/dev/null' EXIT
mono "$host"
