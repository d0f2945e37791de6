namespace ScreenFaderComponents.Actions
{
    /// <summary>
    /// Represent single action.
    /// </summary>
    public interface IAction
    {
        /// <summary>
        /// Called to perform action.
        /// </summary>
        void Execute();

        /// <summary>
        /// Returns true is action was completed.
        /// </summary>
        bool Completed { get; set; }
    }
}
