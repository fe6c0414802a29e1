/*
 * Fetches the configuration from the VOS login endpoint with a bearer token and a stripped request
 * GUID. It returns the status and raw JSON in a GenericResponse, and the caller turns that into an
 * object.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using Common.Enums;
using Common;

namespace ADXAddIn8x8.VMMS.API
{
    public static class VosRequest
    {
        public static GenericResponse<K> sendVosConfigRequest<K>(string token, Guid requestId)
            where K : new()
        {
            var requestID = Tools.StripGUID(requestId);
            Logger.LogInfo("Sending vos config request. Request-ID: {0}".FormatWith(requestID));

            var _response = new GenericResponse<K>();

            var endpoint = CONSTANTS.GetVosConfigUrl();
            Logger.LogInfo("Endpoint: " + endpoint);

            var requestWebRequest = (HttpWebRequest)WebRequest.Create(endpoint);
            requestWebRequest.Method = WebRequestMethod.GET.ToString();
            requestWebRequest.Headers.Add("Authorization", "Bearer " + token);
            requestWebRequest.Headers.Add(CONSTANTS.requestIdHeaderName, requestID);
            requestWebRequest.Timeout = 5000;

            // A 5000 ms timeout or an error status makes GetResponse throw WebException, which
            // reaches the caller. ResponseJsonString is set only for status 200 with a non-null
            // stream.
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
    }
}
