namespace Tag.Carrom
{
    public class StrikerPurchaseView : BaseView
    {
    }
}
