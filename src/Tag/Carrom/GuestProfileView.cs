namespace Tag.Carrom
{
    public class GuestProfileView : BaseView
    {
    }
}
