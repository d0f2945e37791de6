/*
 * Random join, or create and join pairs for friend play and private rooms, numbered 0 to 4.
 */
namespace Tag.Carrom
{
    public enum CreateOrJoinRoomType
    {
        JOIN_RANDOM_ROOM,
        CREATE_ROOM_FOR_PLAY_WITH_FRIEND,
        JOIN_ROOM_FOR_PLAY_WITH_FRIEND,
        CREATE_ROOM_FOR_PRIVATE_ROOM,
        JOIN_ROOM_FOR_PRIVATE_ROOM
    }
}
