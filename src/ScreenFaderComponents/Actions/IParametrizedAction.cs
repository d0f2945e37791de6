namespace ScreenFaderComponents.Actions
{
    /// <summary>
    /// Represent action with parameters.
    /// </summary>
    public interface IParametrizedAction
    {
        /// <summary>
        /// Called to perform action with optional parameters.
        /// </summary>
        void Execute(params System.Object[] args);

        /// <summary>
        /// Returns true is action was completed.
        /// </summary>
        bool Completed { get; set; }
    }
}
