namespace Tag.Carrom
{
    public class RoomSelection : BaseView
    {
        public Scroller scroller;
    }
}
