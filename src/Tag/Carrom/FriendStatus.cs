namespace Tag.Carrom
{
    /// <summary>A friend's status as the server sends it: 0 online, 1 playing, 2 offline.</summary>
    public enum FriendStatus
    {
        ONLINE,
        PLAYING,
        OFFLINE
    }
}
