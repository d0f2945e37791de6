namespace Tag.Carrom
{
    public class ShopView : BaseView
    {
    }
}
