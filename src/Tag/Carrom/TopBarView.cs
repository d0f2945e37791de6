namespace Tag.Carrom
{
    public class TopBarView : BaseView
    {
    }
}
