namespace Tag.Carrom
{
    public class RoomSelection : BaseView
    {
    }
}
