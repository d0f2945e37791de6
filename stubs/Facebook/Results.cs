// Stand-in for the Facebook SDK's result types (IResult, ILoginResult, IGraphResult) handed to callbacks.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Facebook.Unity
{
    public interface IResult
    {
        string Error { get; }
        IDictionary<string, object> ResultDictionary { get; }
        string RawResult { get; }
        bool Cancelled { get; }
    }

    public interface ILoginResult : IResult
    {
        AccessToken AccessToken { get; }
    }

    public interface IGraphResult : IResult
    {
        IList<object> ResultList { get; }
    }

    internal class ResultBase : IResult
    {
        public string Error { get; private set; }
        public IDictionary<string, object> ResultDictionary { get; private set; }
        public string RawResult { get; private set; }
        public bool Cancelled { get; private set; }

        internal ResultBase(string rawResult, string error, bool cancelled)
        {
            RawResult = rawResult;
            Error = error;
            Cancelled = cancelled;
            ResultDictionary = string.IsNullOrEmpty(rawResult) ? null : ToPlain(JToken.Parse(rawResult)) as IDictionary<string, object>;
        }

        /// <summary>JSON as the SDK's MiniJSON gives it: dictionaries, lists of objects, strings, longs, doubles, bools.</summary>
        internal static object ToPlain(JToken token)
        {
            switch (token.Type)
            {
                case JTokenType.Object:
                    return ((JObject)token).Properties().ToDictionary(p => p.Name, p => ToPlain(p.Value));
                case JTokenType.Array:
                    return token.Select(ToPlain).ToList();
                case JTokenType.Integer:
                    return token.Value<long>();
                case JTokenType.Float:
                    return token.Value<double>();
                case JTokenType.Boolean:
                    return token.Value<bool>();
                case JTokenType.Null:
                    return null;
                case JTokenType.String:
                    return token.Value<string>();
                default:
                    return token.ToString(Formatting.None);
            }
        }
    }

    internal class LoginResult : ResultBase, ILoginResult
    {
        public AccessToken AccessToken { get; private set; }

        internal LoginResult(string rawResult, string error, bool cancelled, AccessToken accessToken) : base(rawResult, error, cancelled)
        {
            AccessToken = accessToken;
        }
    }

    internal class GraphResult : ResultBase, IGraphResult
    {
        public IList<object> ResultList { get; private set; }

        internal GraphResult(string rawResult, string error) : base(rawResult, error, false)
        {
            ResultList = ResultDictionary != null && ResultDictionary.TryGetValue("data", out object data) ? data as IList<object> : null;
        }
    }
}
