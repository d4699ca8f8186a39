// Stands in for BestHTTP's HTTPMethods enum.
namespace BestHTTP
{
    public enum HTTPMethods : byte
    {
        Get,
        Head,
        Post
    }
}
