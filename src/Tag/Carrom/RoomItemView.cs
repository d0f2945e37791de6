using UnityEngine.UI;

namespace Tag.Carrom
{
    /// <summary>A room card of the room picker: its name, entry fee and prize.</summary>
    public class RoomItemView : UnityEngine.MonoBehaviour
    {
        public Text textRoomName;
        public Text textEntryFee;
        public Text textPrize;
        public Image imageRoom;

        public void SetData(RoomDataModel room)
        {
            textRoomName.text = room.name;
            textEntryFee.text = room.entryCoins.ToString();
            textPrize.text = room.winCoins.ToString();
            imageRoom.sprite = room.spriteRoom;
        }
    }
}
