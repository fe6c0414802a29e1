// Stand-in for AmplitudeSharp's AmplitudeService, UserProperties and DeviceProperties: the analytics client the
// add-in's Amplitude class calls. Each call is kept as one JSON line in Recorded and, when the environment
// variable AMPLITUDE_EVENTS_FILE names a file, appended to that file. Nothing is sent anywhere.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace AmplitudeSharp
{
    public class UserProperties
    {
        public string UserId { get; set; }

        public Dictionary<string, object> ExtraProperties { get; } = new Dictionary<string, object>();
    }

    public class DeviceProperties
    {
        public string DeviceId { get; set; }
    }

    public class AmplitudeService : IDisposable
    {
        private static readonly List<string> recorded = new List<string>();

        private readonly string apiKey;

        private AmplitudeService(string apiKey)
        {
            this.apiKey = apiKey;
        }

        /// <summary>
        /// The service made by the last Initialize.
        /// </summary>
        public static AmplitudeService Instance { get; private set; }

        /// <summary>
        /// Every call so far, oldest first, one JSON object each (the lines written to AMPLITUDE_EVENTS_FILE).
        /// </summary>
        public static IReadOnlyList<string> Recorded
        {
            get
            {
                lock (recorded)
                {
                    return recorded.ToArray();
                }
            }
        }

        public static AmplitudeService Initialize(string apiKey)
        {
            Instance = new AmplitudeService(apiKey);
            Instance.Record(new Dictionary<string, object> { { "call", "initialize" } });
            return Instance;
        }

        public void Identify(UserProperties user, DeviceProperties device)
        {
            Record(new Dictionary<string, object>
            {
                { "call", "identify" },
                { "user_id", user.UserId },
                { "device_id", device.DeviceId },
                { "user_properties", user.ExtraProperties }
            });
        }

        public void Track(string eventName, object properties)
        {
            Record(new Dictionary<string, object>
            {
                { "call", "track" },
                { "event_type", eventName },
                { "event_properties", properties }
            });
        }

        public void Dispose()
        {
            Record(new Dictionary<string, object> { { "call", "dispose" } });
        }

        private void Record(Dictionary<string, object> call)
        {
            call["api_key"] = apiKey;
            call["time"] = DateTime.UtcNow.ToString("o");
            string line = JsonConvert.SerializeObject(call, Formatting.None);
            lock (recorded)
            {
                recorded.Add(line);
                string file = Environment.GetEnvironmentVariable("AMPLITUDE_EVENTS_FILE");
                if (!string.IsNullOrEmpty(file))
                {
                    File.AppendAllText(file, line + Environment.NewLine);
                }
            }
        }
    }
}
