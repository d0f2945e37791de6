namespace Tag.Carrom
{
    public class RewardsClaimView : BaseView
    {
    }
}
