namespace Tag.Carrom
{
    public class HomeView : BaseView
    {
    }
}
