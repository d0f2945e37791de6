// Stand-in for the Facebook SDK's result types (IResult, ILoginResult, IGraphResult) handed to callbacks.
namespace Facebook.Unity
{
    public interface IResult
    {
        string Error { get; }
        string RawResult { get; }
        bool Cancelled { get; }
    }

    public interface ILoginResult : IResult
    {
    }

    public interface IGraphResult : IResult
    {
    }

    internal class Result : ILoginResult, IGraphResult
    {
        public string Error { get; private set; }
        public string RawResult { get; private set; }
        /// <summary>
        /// Always false here; the SDK reports true on a user's cancel.
        /// </summary>
        public bool Cancelled => false;

        internal Result(string rawResult, string error)
        {
            RawResult = rawResult;
            Error = error;
        }
    }
}
