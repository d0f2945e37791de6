namespace ScreenFaderComponents.Enumerators
{
    /// <summary>
    /// Fade animation direction.
    /// </summary>
    public enum FadeDirection
    {
        /// <summary>
        /// In direction.
        /// </summary>
        In,

        /// <summary>
        /// Out direction.
        /// </summary>
        Out
    }
}
