using UnityEngine;
using UnityEngine.UI;

namespace Tag.Carrom
{
    /// <summary>A room card of the room picker: its name and entry fee.</summary>
    public class RoomItemView : MonoBehaviour
    {
        public Text textRoomName;
        public Text textEntryFee;
    }
}
