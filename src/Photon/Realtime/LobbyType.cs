namespace Photon.Realtime
{
    /// <summary>
    /// Lists all types of Lobbies the server / client can handle. Not all types are supported by all servers.
    /// </summary>
    public enum LobbyType : byte
    {
        /// <summary>
        /// Standard lobby that will be created on the server as needed.
        /// </summary>
        Default = 0,

        /// <summary>
        /// A SQL Lobby enables you to pick suitable rooms for a match based on the room list's properties, using SQL-like syntax.
        /// </summary>
        /// <remarks>
        /// This lobby type lets you define a custom SQL-like query string.
        /// Check Photon Cloud dashboard for syntax and examples.
        /// </remarks>
        SqlLobby = 2,

        /// <summary>
        /// This lobby will be created on the server for server - side matchmaking
        /// </summary>
        AsyncRandomLobby = 3,
    }

    }
