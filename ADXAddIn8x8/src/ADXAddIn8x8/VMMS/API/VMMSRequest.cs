/*
 * Sends JSON requests to the VMMS service and always reports the outcome through a GenericResponse
 * instead of throwing. sendVMMSRequest serializes the body, resolves the path and HTTP method, and
 * calls DoRequest; a 401 leads to a token refresh, or a logout and login when no refresh token
 * exists, and one retry. Other web errors go to HandleWebException, which turns them into a status
 * code and localized text. Client.AuthData is shared state: DoRequest reads the bearer token from
 * it and RetryWithNewToken replaces it.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using TextResources;
using ADXAddIn8x8.VMMS.Enums;
using System.Runtime.InteropServices;
using ADXAddIn8x8.SSO;
using static Newtonsoft.Json.JsonConvert;
using static Common.Tools;
using static Common.Logger;
using Common.Enums;
using static ADXAddIn8x8.SSO.SsoManager;
using static ADXAddIn8x8.AddinModule;

namespace ADXAddIn8x8.VMMS.API
{
    public static class VMMSRequest
    {
        /// <summary>
        /// K is the type the response body is parsed into and T the request body type.
        /// </summary>
        public static GenericResponse<K> sendVMMSRequest<K, T>(VMMSOperationTypes operationType, T requestObj, Guid requestID, string meetingId = "")
            where K : new()
            where T : new()
        {
            // The same stripped id is logged and sent as the request-id header, so log lines can
            // be matched to server requests.
            string strippedGUID = requestID.StripGUID();
            LogInfo("Sending {0} request to VMMS. Request-ID: {1}".FormatWith(operationType.ToString(), strippedGUID));
            GenericResponse<K> responseObj = new GenericResponse<K>();
            // A null request object gives an empty body, and DoRequest then sends no body or
            // content type.
            string requestBodyJson = (requestObj != null) ? SerializeObject(requestObj) : string.Empty;
            LogInfo("request body: {0}".FormatWith(requestBodyJson));
            // The out parameter sets the method; for operation types without a case the path is
            // empty, so the request goes to the root URL as a GET.
            string endpoint = CONSTANTS.vmms_url_root + GetEndpointByOperationType(operationType, meetingId, out WebRequestMethod method);
            LogInfo("Endpoint: " + endpoint);

            try
            {
                DoRequest<K>(responseObj, method, endpoint, strippedGUID, requestBodyJson);
            }
            catch (WebException webEx)
            {
                // Only a 401 that carries a response is retried, and only once, because
                // RetryWithNewToken sends its own web errors straight to HandleWebException.
                if (webEx.Response != null && ((HttpWebResponse)webEx.Response).StatusCode == HttpStatusCode.Unauthorized)
                {
                    RetryWithNewToken<K>(responseObj, method, endpoint, strippedGUID, requestBodyJson);

                }
                else
                {
                    HandleWebException<K>(responseObj, webEx);
                }
            }
            catch (Exception ex)
            {
                LogError(ex);
                // Non-web failures, such as a malformed URL, are reported as a 500 with the
                // generic message.
                responseObj.ErrorMessage = VmmsResponseKeyToText.GetText("generic.error.message");
                responseObj.StatusCode = HttpStatusCode.InternalServerError;
            }
            return responseObj;
        }


        private static void RetryWithNewToken<K>(GenericResponse<K> responseObj, WebRequestMethod method, string endpoint, string strippedGUID, string requestBodyJson)
            where K : new()
        {
            LogInfo("Forcing token refresh and retry");
            var refreshToken = Client.AuthData["refresh_token"];
            if (refreshToken == null)
            {
                LogInfo("Refresh token null");
                // Without a refresh token the user is warned and logged out, then logged in again;
                // the retry below uses whatever token login leaves in AuthData.
                ShowWarningVm(AddinModuleTexts.MessageAuthTokenExpired);
                PerformLogout();
                PerformLogin();
            }
            else
            {
                LogInfo("Refresh token not null - getting new access token");
                // Replacing the whole AuthData is what lets DoRequest pick up the new access token
                // on the retry.
                Client.AuthData = RefreshAuthData(refreshToken);
            }

            //retry with new access token
            try
            {
                DoRequest<K>(responseObj, method, endpoint, strippedGUID, requestBodyJson);
            }
            catch (WebException webEx)
            {
                // A second 401 ends here and, unless the body names a messageKey, gets the
                // "gateway.auth.failed" text.
                HandleWebException<K>(responseObj, webEx);
            }
            catch (Exception ex)
            {
                LogError(ex);
                responseObj.ErrorMessage = VmmsResponseKeyToText.GetText("generic.error.message");
                responseObj.StatusCode = HttpStatusCode.InternalServerError;
            }
        }


        private static void HandleWebException<K>(GenericResponse<K> responseObj, WebException webEx)
            where K : new()
        {
            HttpWebResponse errRes = (HttpWebResponse)webEx.Response;

            // A WebException has no response on connection failures and timeouts, so these are
            // shown as GatewayTimeout with the no-network text.
            if (errRes == null)
            {
                responseObj.StatusCode = HttpStatusCode.GatewayTimeout;
                responseObj.ErrorMessage = VmmsResponseKeyToText.GetText("no.network.connection");
                return;
            }

            // The status is copied before the body is read, so it is set whichever message is
            // chosen.
            responseObj.StatusCode = errRes.StatusCode;
            using (var errResponseStream = errRes.GetResponseStream())
            using (var reader = new StreamReader(errResponseStream))
            {
                // Reads the whole error body; a body that is not JSON, such as an HTML error page,
                // has no key and falls through to the status mapping below.
                string messageKey;
                try
                {
                    dynamic errorBody = DeserializeObject<object>(reader.ReadToEnd());
                    messageKey = errorBody != null ? (string)errorBody["messageKey"] : string.Empty;
                }
                catch (JsonException)
                {
                    messageKey = string.Empty;
                }

                // A messageKey sent by the server takes precedence: a body of {"messageKey":"x"}
                // yields GetText("x") and skips the status mapping.
                if (!string.IsNullOrEmpty(messageKey))
                {
                    responseObj.ErrorMessage = VmmsResponseKeyToText.GetText(messageKey);
                    return;
                }
            }
            // Each listed status maps to a fixed text key, and every other status gets the generic
            // message.
            switch (errRes.StatusCode)
            {
                case HttpStatusCode.NotFound:
                    {
                        responseObj.ErrorMessage = VmmsResponseKeyToText.GetText("response.unauthorized");
                        break;
                    }
                case HttpStatusCode.Unauthorized:
                    {
                        responseObj.ErrorMessage = VmmsResponseKeyToText.GetText("gateway.auth.failed");
                        break;
                    }
                case HttpStatusCode.InternalServerError:
                    {
                        responseObj.ErrorMessage = VmmsResponseKeyToText.GetText("internal.server.error");
                        break;
                    }
                default:
                    {
                        responseObj.ErrorMessage = VmmsResponseKeyToText.GetText("generic.error.message");
                        break;
                    }
            }
        }


        private static void DoRequest<K>(GenericResponse<K> responseObj, WebRequestMethod method, string endpoint, string strippedGUID, string requestBodyJson)
            where K : new()
        {
            var request = (HttpWebRequest)HttpWebRequest.Create(endpoint);
            request.Method = method.ToString();
            // The token is read when the request is built, so a retry after a refresh sends the
            // new one.
            request.Headers.Add("Authorization", "Bearer " + Client.AuthData["access_token"]);
            request.Headers.Add(CONSTANTS.requestIdHeaderName, strippedGUID);
            // Each call opens a fresh connection that is closed afterwards, with a 15-second
            // timeout; a timeout ends up as the no-network message.
            request.KeepAlive = false;
            request.Timeout = 15000;

            if (!string.IsNullOrEmpty(requestBodyJson))
            {
                request.ContentType = "application/json";
                byte[] requestData = Encoding.UTF8.GetBytes(requestBodyJson);
                // The length is in UTF-8 bytes rather than characters, so "é" counts as 2.
                request.ContentLength = requestData.Length;
                using (var stream = request.GetRequestStream())
                {
                    stream.Write(requestData, 0, requestData.Length);
                }
            }

            // GetResponse throws WebException for 4xx and 5xx replies, so only success codes get
            // this far.
            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
            {
                HttpStatusCode statusCode = response.StatusCode;
                responseObj.StatusCode = statusCode;
                // The body is read only for 200, so a 201 or 204 leaves ResponseJsonString null
                // and GetResponseObj returns the default.
                if (statusCode == HttpStatusCode.OK)
                {
                    using (Stream responseStream = response.GetResponseStream())
                    {
                        if (responseStream != null)
                        {
                            using (StreamReader reader = new StreamReader(responseStream, Encoding.UTF8))
                            {
                                responseObj.ResponseJsonString = reader.ReadToEnd();
                                LogInfo("response: {0}".FormatWith(responseObj.ResponseJsonString));

                            }
                        }
                    }
                }
            }
        }


        private static string GetEndpointByOperationType(VMMSOperationTypes vmmsOperationType, string meetingId, out WebRequestMethod webRequestMethod)
        {
            var customerid = Client.UserInfo.CustomerId;

            switch (vmmsOperationType)
            {
                // Only this operation has a path and uses POST.
                case VMMSOperationTypes.GetJitsiInvite:
                    webRequestMethod = WebRequestMethod.POST;
                    return "/virtualmeeting/v1/users/conference/invite/full";
                default:
                    webRequestMethod = WebRequestMethod.GET;
                    return string.Empty;
            }
        }
    }
}
