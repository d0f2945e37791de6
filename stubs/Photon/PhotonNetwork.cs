// Stand-in for Photon PUN's client (Photon.Pun), a game server's client: the room joined.
namespace Photon.Pun
{
    public class Room
    {
        public string Name;
    }

    public static class PhotonNetwork
    {
        public static Room CurrentRoom;
    }
}
