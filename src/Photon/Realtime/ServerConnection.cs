namespace Photon.Realtime
{
    /// <summary>
    /// Defines the three connection states a client can be in.
    /// </summary>
    public enum ServerConnection
    {
        /// <summary>
        /// Connection to the Master Server.
        /// </summary>
        MasterServer,
        /// <summary>
        /// Connection to a Game Server.
        /// </summary>
        GameServer,
        /// <summary>
        /// Connection to the Name Server.
        /// </summary>
        NameServer
    }
}
