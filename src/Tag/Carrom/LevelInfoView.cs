namespace Tag.Carrom
{
    public class LevelInfoView : BaseView
    {
    }
}
