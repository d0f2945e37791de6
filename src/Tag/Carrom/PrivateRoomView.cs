namespace Tag.Carrom
{
    public class PrivateRoomView : BaseView
    {
    }
}
