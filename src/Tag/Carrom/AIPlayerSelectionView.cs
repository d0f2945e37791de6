namespace Tag.Carrom
{
    /// <summary>
    /// Has no members of its own, so it shows and hides exactly as BaseView does.
    /// </summary>
    public class AIPlayerSelectionView : BaseView
    {
    }
}
