// Stand-in for the Facebook SDK's AccessToken: the token of the local test identity after a login.
namespace Facebook.Unity
{
    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; internal set; }

        public string UserId { get; private set; }

        internal AccessToken(string userId)
        {
            UserId = userId;
        }
    }
}
