// Stand-in for the Facebook SDK's FB: sign-in and the graph calls /me and /me/friends for a local test identity.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Facebook.Unity
{
    /// <summary>
    /// The identity comes from the environment: CARROM_FB_ID (default "100001"), CARROM_FB_NAME
    /// (default "Test Player") and CARROM_FB_FRIENDS (comma-separated friend ids, default none); the
    /// picture's address is on the game server stand-in (CARROM_SERVER, CARROM_SERVER_PORT), which
    /// answers a blank picture.
    /// Every callback runs at the start of the next frame, as the SDK answers asynchronously.
    /// </summary>
    public static class FB
    {
        public const string DefaultId = "100001";
        public const string DefaultName = "Test Player";

        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn => AccessToken.CurrentAccessToken != null;

        public static void Init(Action onInitComplete = null)
        {
            IsInitialized = true;
            if (onInitComplete != null) Engine.Post(onInitComplete);
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            CheckInitialized();
            AccessToken.CurrentAccessToken = new AccessToken(UserId);
            JObject raw = new JObject
            {
                ["user_id"] = UserId,
                ["granted_permissions"] = permissions == null ? "" : string.Join(",", permissions)
            };
            Result result = new Result(raw.ToString(Formatting.None), null);
            if (callback != null) Engine.Post(() => callback(result));
        }

        /// <summary>Answers "/me" (fields id, name, picture) and "/me/friends"; anything else answers an error.</summary>
        public static void API(string query, HttpMethod method, FacebookDelegate<IResult> callback = null)
        {
            CheckInitialized();
            Result result = Answer(query ?? string.Empty, method);
            if (callback != null) Engine.Post(() => callback(result));
        }

        private static Result Answer(string query, HttpMethod method)
        {
            if (!IsLoggedIn) return ErrorResult("An active access token must be used to query information about the current user.", 2500);
            string path = query;
            string fields = null;
            int q = query.IndexOf('?');
            if (q >= 0)
            {
                path = query.Substring(0, q);
                foreach (string pair in query.Substring(q + 1).Split('&'))
                {
                    int eq = pair.IndexOf('=');
                    if (eq > 0 && Uri.UnescapeDataString(pair.Substring(0, eq)) == "fields")
                        fields = Uri.UnescapeDataString(pair.Substring(eq + 1));
                }
            }
            path = path.Trim('/');
            if (method != HttpMethod.GET) return ErrorResult("Unsupported " + method + " request to /" + path + " in the local stand-in.", 100);
            if (path == "me") return new Result(Me(fields).ToString(Formatting.None), null);
            if (path == "me/friends")
            {
                JArray data = new JArray();
                foreach (string id in FriendIds()) data.Add(new JObject { ["id"] = id, ["name"] = "Friend " + id });
                JObject friends = new JObject
                {
                    ["data"] = data,
                    ["summary"] = new JObject { ["total_count"] = data.Count }
                };
                return new Result(friends.ToString(Formatting.None), null);
            }
            return ErrorResult("Unknown path components: /" + path, 2500);
        }

        private static JObject Me(string fields)
        {
            IEnumerable<string> wanted = string.IsNullOrEmpty(fields) ? new[] { "id", "name" } : fields.Split(',').Select(f => f.Trim());
            JObject me = new JObject();
            foreach (string field in wanted)
            {
                if (field == "id") me["id"] = UserId;
                else if (field == "name") me["name"] = UserName;
                else if (field == "picture")
                    me["picture"] = new JObject
                    {
                        ["data"] = new JObject
                        {
                            ["height"] = 50,
                            ["is_silhouette"] = false,
                            ["url"] = "http://" + Env("CARROM_SERVER", "127.0.0.1") + ":" + Env("CARROM_SERVER_PORT", "5080") + "/" + UserId + "/picture",
                            ["width"] = 50
                        }
                    };
            }
            if (me["id"] == null) me["id"] = UserId;
            return me;
        }

        private static Result ErrorResult(string message, int code)
        {
            JObject raw = new JObject
            {
                ["error"] = new JObject { ["message"] = message, ["type"] = "OAuthException", ["code"] = code }
            };
            return new Result(raw.ToString(Formatting.None), message);
        }

        private static string UserId => Env("CARROM_FB_ID", DefaultId);

        private static string UserName => Env("CARROM_FB_NAME", DefaultName);

        private static IEnumerable<string> FriendIds() =>
            Env("CARROM_FB_FRIENDS", "").Split(',').Select(s => s.Trim()).Where(s => s.Length > 0);

        private static string Env(string name, string fallback)
        {
            string value = Environment.GetEnvironmentVariable(name);
            return string.IsNullOrWhiteSpace(value) ? fallback : value.Trim();
        }

        private static void CheckInitialized()
        {
            if (!IsInitialized) throw new InvalidOperationException("Facebook object is not yet loaded.  Did you call FB.Init()?");
        }
    }
}
