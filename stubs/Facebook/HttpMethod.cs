// Stand-in for the Facebook SDK's HttpMethod, the verb of a graph call.
namespace Facebook.Unity
{
    public enum HttpMethod
    {
        GET,
        POST,
        DELETE
    }
}
