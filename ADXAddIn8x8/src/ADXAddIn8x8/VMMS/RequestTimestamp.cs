/*
 * Static state shared between callers: a wait interval, the last request time (null at first) and
 * an appointment identifier.
 */
using System;

namespace ADXAddIn8x8.VMMS
{
    public static class RequestTimestamp
    {
        public const double RequestWaitInterval = 1.1;
        public static Nullable<DateTime> LastRequestTimestamp = null;
        public static string appointmentGlobalGuid = string.Empty;
    }
}
