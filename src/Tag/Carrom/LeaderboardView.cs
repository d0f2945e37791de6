namespace Tag.Carrom
{
    public class LeaderboardView : BaseView
    {
    }
}
