/*
 * HTTP verbs for requests, with Undefined as the zero default.
 */
namespace Common.Enums
{
    public enum WebRequestMethod
    {
        Undefined,
        GET,
        POST,
        PUT,
        DELETE
    }
}
