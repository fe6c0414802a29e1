/*
 * Carries the HTTP status, raw JSON body and error text of one service call, and turns the body
 * into a typed object only for successful calls.
 */
using Newtonsoft.Json;
using System.Net;

namespace ADXAddIn8x8.VMMS.API
{
    public class GenericResponse<T>
        where T : new()
    {
        public HttpStatusCode StatusCode { get; set; }
        public string ResponseJsonString { get; set; }
        public string ErrorMessage { get; set; }


        public GenericResponse()
        {
            // Unused marks that no response has been recorded yet, so GetResponseObj returns the
            // default until a status is set.
            StatusCode = HttpStatusCode.Unused;
        }


        public T GetResponseObj()
        {
            if (StatusCode == HttpStatusCode.OK && !string.IsNullOrEmpty(ResponseJsonString))
            {
                       return JsonConvert.DeserializeObject<T>(ResponseJsonString);
            }
            // For reference types this is null even though T has a parameterless constructor.
            return  default(T);
        }
    }
}
