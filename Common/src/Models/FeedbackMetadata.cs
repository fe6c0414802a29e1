/*
 * Builds and posts a feedback report as a multipart/form-data request: text fields describing the
 * user, the application and the OS, followed by the current log file zipped as a file part. The
 * constructor copies the profile fields once. SendFeedback then sets the feedback type,
 * description and meeting, assembles the body from GetMetadataPairs and GetZipMetadata, and posts
 * it. A user with a non-empty account ID goes to the authenticated endpoint with a bearer token,
 * anyone else to the public one, and any failure is logged and reported as false.
 */
using Common.Enums;
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using Ionic.Zip;



namespace Common.Models
{
    public class FeedbackMetadata
    {
        /// <summary>
        /// Sent both as the fileName field and as the upload's filename; it is not the name of the
        /// zip written to disk.
        /// </summary>
        public readonly string fileName;

        /// <summary>
        /// Each delimiter line is this boundary with two extra leading dashes.
        /// </summary>
        public const string BOUNDARY = "----WebKitFormBoundary7MA4YWxkTrZu0gW";

        /// <summary>
        /// Version of the assembly that contains this class, read once per instance.
        /// </summary>
        public readonly string appVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();

        public readonly string deviceOSVersion = Tools.GetOSFriendlyName();

        private const int MaxLogSize = 300 * 1024;
        private string _logFileName;
        private ProfileInfo _userInfo;

        public string application { get; set; }

        public string accountId { get; set; }

        public string pbxId { get; set; }

        public string emailId { get; set; }

        public string fullName { get; set; }

        public string extension { get; set; }

        public string userId { get; set; }

        public bool isLoggedIn { get; set; }

        public FeedbackType id { get; set; }

        public string description { get; set; }

        public string meetingId { get; set; }
        public NetworkType networkType { get; set; } = NetworkType.Production;

        public string jwt { get; set; }

        /// <summary>
        /// Lab and Pilot share the acceptance host; any other value, including Production, uses the
        /// main host.
        /// </summary>
        string base_uri
        {
            get
            {
                switch (networkType)
                {
                    case NetworkType.Lab:
                    case NetworkType.Pilot:
                        return "https://api-acceptance.example/vos-proxy";
                    default:
                        return "https://api.example/vos-proxy";
                }
            }
        }

        public FeedbackMetadata(ProfileInfo userInfo, string applicationName, NetworkType nType, string token, string logFileName = "")
        {
            networkType = nType;
            jwt = token;
            application = applicationName;
            // hh is the 12-hour clock without an AM or PM marker, so a morning time and the same
            // afternoon time give the same name.
            fileName = string.Format("{0}_debug_{1}.zip", application, DateTime.Now.ToString("dd.MM.yyyy_hh.mm.ss"));
            _logFileName = logFileName;

            // Without a profile every user field stays null and isLoggedIn stays false, so the
            // report goes to the public endpoint.
            if (userInfo == null)
            {
                return;
            }

            _userInfo = userInfo;
            fullName = string.Format("{0} {1}", userInfo.FirstName, userInfo.LastName);
            userId = string.Format("{0}.{1}", userInfo.PbxName, userInfo.PbxExtension);

            accountId = userInfo.AccountID;
            emailId = userInfo.Email;
            pbxId = userInfo.PbxName;
            extension = userInfo.PbxExtension;
            // Sign-in is judged from AccountID alone; a profile with an empty assigned user ID is
            // sent publicly, without the token.
            isLoggedIn = !string.IsNullOrEmpty(userInfo.AccountID);
        }

        public string GetMetadataPairs()
        {
            // The order of the calls sets the order of the parts, and empty fields are skipped;
            // the trailing delimiter opens the file part that GetZipMetadata appends.
            return string.Empty
            + GetMetadataPair("accountId", accountId)
            + GetMetadataPair("application", application)
            + GetMetadataPair("appVersion", appVersion)
            + GetMetadataPair("pbxId", pbxId)
            + GetMetadataPair("emailId", emailId)
            + GetMetadataPair("fileName", fileName)
            + GetMetadataPair("fullName", fullName)
            + GetMetadataPair("deviceOSVersion", deviceOSVersion)
            + GetMetadataPair("extension", extension)
            + GetMetadataPair("userId", userId)
            + GetMetadataPair("id", id.ToString())
            + GetMetadataPair("description", description)
            + GetMetadataPair("meetingId", meetingId)
            + GetMetadataPair("projectKey", "JIT")
            + "--" + BOUNDARY + "\r\n";
        }

        private string GetMetadataPair(string name, string value)
        {
            // Example: name "pbxId" with value "x" yields the delimiter line, the
            // Content-Disposition line, a blank line, then x and CRLF; a null or empty value
            // yields nothing, so no empty part is sent.
            return string.IsNullOrEmpty(value) ?
                string.Empty : string.Format("--{0}\r\nContent-Disposition: form-data; name=\"{1}\"\r\n\r\n{2}\r\n", BOUNDARY, name, value);
        }

        private byte[] GetZipMetadata()
        {
            // Holds only the part headers; this part's opening delimiter is the last line of
            // GetMetadataPairs.
            byte[] fileDisposition = Encoding.UTF8.GetBytes("Content-Disposition: form-data; name=\"Filedata\"; filename=\"" + fileName + "\"\r\n");
            byte[] fileContentType = Encoding.UTF8.GetBytes("Content-Type: application/octet-stream\r\n\r\n");
            byte[] lineBreak = Encoding.UTF8.GetBytes("\r\n");
            byte[] closingBoundary = Encoding.UTF8.GetBytes("--" + BOUNDARY + "--");
            byte[] log = GetLogZipped();
            // Order matters: the headers, a blank line (inside fileContentType), the zip bytes,
            // CRLF, then the delimiter with trailing dashes that ends the body.
            return fileDisposition.Concat(fileContentType).Concat(log).Concat(lineBreak).Concat(closingBoundary).ToArray();
        }

        private byte[] GetLogZipped()
        {
            // An explicit name is looked up in the logger's folder; otherwise the active log is
            // used, and if the logger has no file, an empty file part is sent.
            var logFilePath = string.IsNullOrEmpty(_logFileName) ? Logger.LogFilePathAndName : Path.Combine(Logger.AppDataPath, _logFileName);

            if (!string.IsNullOrEmpty(logFilePath))
            {
                using (ZipFile file = new ZipFile())
                {
                    // Stored at the zip root, with no folder path.
                    file.AddFile(logFilePath, "");
                    // Written next to the log as its name plus .zip, then read back whole; the zip
                    // stays on disk.
                    file.Save(logFilePath + ".zip");
                }
                return File.ReadAllBytes(logFilePath + ".zip");
            }
            else
            {
                return new byte[0];
            }
        }

        public bool SendFeedback(FeedbackType feedbackType, string descript, string meetId)
        {
            // Stored on the instance so GetMetadataPairs picks them up; a null or empty
            // description or meeting ID is left out.
            id = feedbackType;
            description = descript;
            meetingId = meetId;

            string endpoint = base_uri + (isLoggedIn ? "/feedback" : "/public/feedback");

            HttpWebRequest loHttp = null;

            try
            {
                // A 32-character lowercase hex ID, logged and sent as a header so this log line
                // can be matched to the request.
                string requestId = Tools.StripGUID(Guid.NewGuid());
                Logger.LogInfo("Sending feedback request. Request-ID: " + requestId);
                loHttp = WebRequest.Create(endpoint) as HttpWebRequest;
                loHttp.Method = "POST";
                loHttp.ContentType = "multipart/form-data; boundary=" + BOUNDARY;
                loHttp.Headers.Add("Request-ID", requestId);
                // The token goes only with the authenticated endpoint chosen above.
                if (isLoggedIn)
                {
                    loHttp.Headers.Add("Authorization", "Bearer " + jwt);
                }
                string headers = GetMetadataPairs();
                byte[] body = Encoding.UTF8.GetBytes(headers).Concat(GetZipMetadata()).ToArray();

                // The whole body is built in memory first, so ContentLength is known before the
                // request stream opens.
                loHttp.ContentLength = body.Length;
                loHttp.KeepAlive = true;
                using (Stream s = loHttp.GetRequestStream())
                {
                    s.Write(body, 0, body.Length);
                }

                // A non-success HTTP status throws a WebException, which the catch turns into
                // false; the response body is read and discarded.
                WebResponse response = loHttp.GetResponse();
                using (Stream stream = response.GetResponseStream())
                using (StreamReader sr = new StreamReader(stream))
                {
                    sr.ReadToEnd();
                }
                Logger.LogInfo("Success sending feedback");
                response.Close();
                return true;
            }
            catch (Exception e)
            {
                // Network, zip and file errors all end here; the cause is recorded only in the
                // log.
                Logger.LogError(e);
                return false;
            }
        }
    }
}
