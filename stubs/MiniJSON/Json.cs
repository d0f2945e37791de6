// Stand-in for the MiniJSON library: the scripts only name its namespace.
namespace MiniJSON
{
    public static class Json
    {
    }
}
