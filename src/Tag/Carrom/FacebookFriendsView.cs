using System.Collections.Generic;

namespace Tag.Carrom
{
    public class FacebookFriendsView : BaseView
    {
        public List<Friend> generatedFriends = new List<Friend>();
        public PopUpTextMessage popUpTextMessage;
    }
}
