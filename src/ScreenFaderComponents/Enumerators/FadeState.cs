namespace ScreenFaderComponents.Enumerators
{
    /// <summary>
    /// Fader states.
    /// </summary>
    public enum FadeState
    {
        /// <summary>
        /// Fading in progress.
        /// </summary>
        In,

        /// <summary>
        /// Fading out in progress.
        /// </summary>
        Out,

        /// <summary>
        /// Fading stopped - previous operation was finished.
        /// </summary>
        Stop,

        /// <summary>
        /// Fading completed.
        /// </summary>
        InEnd,

        /// <summary>
        /// Fading completed.
        /// </summary>
        OutEnd
    }
}
