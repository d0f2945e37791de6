namespace Tag.Carrom
{
    public class FacebookFriendsView : BaseView
    {
    }
}
