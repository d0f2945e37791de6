namespace Tag.Carrom
{
    public class ChallengeView : BaseView
    {
    }
}
