/*
 * Calls the contacts service for a user's small picture and for a profile record, sending a bearer
 * token and a stripped request GUID with each GET. The picture call swallows every failure and
 * returns either the live response stream or null. The profile call lets network errors escape and
 * returns the status with the raw JSON body. It takes no user id: it reads the sub claim from the
 * token's payload and uses that as the contact id.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using Common.Enums;
using Common;
using Newtonsoft.Json;
using ADXAddIn8x8.VMMS.Models;

namespace ADXAddIn8x8.VMMS.API
{
    public class ContactsAppRequest
    {
        /// <summary>
        /// Returns the stream only for status 200, and the caller then owns and disposes it. The
        /// 3000 ms timeout, the WebException that GetResponse raises for error statuses, and any
        /// other non-200 status all give null.
        /// </summary>
        public static Stream sendRequestOctetStream(string token, string userId, Guid requestId)
        {
            var requestID = Tools.StripGUID(requestId);

            var endpoint = CONSTANTS.GetPictureUrl(userId);
            var requestWebRequest = (HttpWebRequest)WebRequest.Create(endpoint);

            Logger.LogInfo("Endpoint: " + endpoint);
            requestWebRequest.Method = WebRequestMethod.GET.ToString();
            requestWebRequest.Headers.Add("Authorization", "Bearer " + token);
            requestWebRequest.Headers.Add(CONSTANTS.requestIdHeaderName, requestID);
            requestWebRequest.Timeout = 3000;

            try
            {
                var httpWebResponse = (HttpWebResponse)requestWebRequest.GetResponse();
                if (httpWebResponse.StatusCode == HttpStatusCode.OK)
                {
                    return httpWebResponse.GetResponseStream();
                }
            } 
            catch (Exception)
            {
                return null;
            }
            return null;
        }

        /// <summary>
        /// A WebException for an error status or the 5000 ms timeout reaches the caller.
        /// ResponseJsonString is filled only for status 200 with a non-null stream; otherwise only
        /// StatusCode is set.
        /// </summary>
        public static GenericResponse<K> sendProfileInfoRequest<K>(string token, Guid requestId)
            where K : new()
        {
            var requestID = Tools.StripGUID(requestId);
            var jwt = GetJWTClaims(token);
            Logger.LogInfo("Sending profile info request. Request-ID: {0}".FormatWith(requestID));

            var _response = new GenericResponse<K>();

            var endpoint = CONSTANTS.GetProfileUrl(jwt.sub);
            Logger.LogInfo("Endpoint: " + endpoint);

            var requestWebRequest = (HttpWebRequest)WebRequest.Create(endpoint);
            requestWebRequest.Method = WebRequestMethod.GET.ToString();
            requestWebRequest.Headers.Add("Authorization", "Bearer " + token);
            requestWebRequest.Headers.Add(CONSTANTS.requestIdHeaderName, requestID);
            requestWebRequest.Timeout = 5000;

            using (var httpWebResponse = (HttpWebResponse)requestWebRequest.GetResponse())
            {
                _response.StatusCode = httpWebResponse.StatusCode;
                if (_response.StatusCode == HttpStatusCode.OK)
                {
                    using (Stream responseStream = httpWebResponse.GetResponseStream())
                    {
                        if (responseStream != null)
                        {
                            using (var reader = new StreamReader(responseStream, Encoding.UTF8))
                            {
                                _response.ResponseJsonString = reader.ReadToEnd();
                            }
                        }
                    }
                }
            }

            return _response;
        }

        private static JwtPayload GetJWTClaims(string jwt)
        {
            var parts = jwt?.Split(new char[] { '.' });

            if (parts?.Length > 1)
            {
                // The payload is base64url, so '-' and '_' become '+' and '/' and '=' padding is
                // restored to a multiple of four before Convert.FromBase64String reads it. For
                // example, a 10-character payload gets "==" to reach 12.
                var payload = parts[1].Replace('-', '+').Replace('_', '/');

                switch (payload.Length % 4)
                {
                    case 1:
                        payload += "===";
                        break;
                    case 2:
                        payload += "==";
                        break;
                    case 3:
                        payload += "=";
                        break;
                }

                string claims = Encoding.UTF8.GetString(Convert.FromBase64String(payload));
                return JsonConvert.DeserializeObject<JwtPayload>(claims);
            }

            // A token that is null or has no '.' gives an empty payload whose sub is null, rather
            // than an exception.
            return new JwtPayload();
        }
    }
}
