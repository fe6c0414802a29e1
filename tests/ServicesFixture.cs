/*
 * Runs once for the "Services" collection. It finds the repository root, copies the services' JSON
 * and PNG files to a new temp folder, picks a free loopback port, and starts Services.exe under
 * mono with the URL and data file in its environment. It waits until the port accepts connections
 * before registering the URL. Host is created on first access, so the add-in starts only after the
 * services are up. SetData edits only the temp copy, and Dispose kills the process.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Newtonsoft.Json.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Starts stubs/Services on a free loopback port over a copy of its data file, and sends the
    /// code's service roots there, as the stand-in host does.
    /// </summary>
    public class ServicesFixture : IDisposable
    {
        private readonly Process _process;
        private Host _host;
        public readonly string Url;
        public readonly string DataFile;
        public readonly string RepoRoot;

        public ServicesFixture()
        {
            Environment.SetEnvironmentVariable("MONO_BROWSER_ENGINE", "webkit");
            RepoRoot = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the test binaries until AddIn.sln is found. TrimEnd('/') makes
            // GetDirectoryName drop one folder on each pass.
            while (!File.Exists(Path.Combine(RepoRoot, "AddIn.sln")))
            {
                RepoRoot = Path.GetDirectoryName(RepoRoot.TrimEnd('/'));
            }
            string folder = Path.Combine(Path.GetTempPath(), "services-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            foreach (string file in Directory.GetFiles(Path.Combine(RepoRoot, "stubs", "Services"), "*.*"))
            {
                if (file.EndsWith(".json") || file.EndsWith(".png"))
                {
                    File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
                }
            }
            DataFile = Path.Combine(folder, "services-data.json");

            // Binding port 0 lets the system choose a free port, and the listener is stopped at
            // once so Services.exe can bind it.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Url = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/";
            listener.Stop();

            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Services.exe") + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            start.EnvironmentVariables["SERVICES_URL"] = Url;
            start.EnvironmentVariables["SERVICES_DATA"] = DataFile;
            _process = Process.Start(start);
            _process.BeginOutputReadLine();
            // Tries to connect up to 100 times, 100 ms apart, about ten seconds in all. After the
            // last try it goes on without raising an error.
            for (int i = 0; i < 100; i++)
            {
                try
                {
                    using (var client = new TcpClient("127.0.0.1", new Uri(Url).Port))
                    {
                        break;
                    }
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
            Services.ServiceRedirect.Register(Url);
        }

        /// <summary>
        /// The add-in in the stand-in Outlook, started on first use.
        /// </summary>
        public Host Host => _host ?? (_host = new Host());

        /// <summary>
        /// Changes one value of the data file, which the stand-in reads on every request.
        /// </summary>
        public void SetData(string name, JToken value)
        {
            // Parses and rewrites the whole file, replacing or adding one top-level key. A string
            // argument converts implicitly to JToken.
            JObject data = JObject.Parse(File.ReadAllText(DataFile));
            data[name] = value;
            File.WriteAllText(DataFile, data.ToString());
        }

        public void Dispose()
        {
            try
            {
                // Kill throws InvalidOperationException when the process has already exited, and
                // that case is ignored.
                _process.Kill();
            }
            catch (InvalidOperationException)
            {
            }
        }
    }

    [CollectionDefinition("Services")]
    public class ServicesCollection : ICollectionFixture<ServicesFixture>
    {
    }
}
