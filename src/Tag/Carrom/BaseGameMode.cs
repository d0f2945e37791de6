namespace Tag.Carrom
{
    /// <summary>
    /// A way of playing a game (offline, against the computer, online). A mode that controls the
    /// view picks the screen shown when the UI scene comes back.
    /// </summary>
    public class BaseGameMode
    {
        public GameMode gameMode;
        public bool isViewControlByMe;

        public virtual void ControlView()
        {
        }
    }
}
