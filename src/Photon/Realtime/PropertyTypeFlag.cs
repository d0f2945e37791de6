namespace Photon.Realtime
{
    /// <summary>
    /// Used to define which properties are to be received via Webhooks, when a room gets created.
    /// </summary>
    [System.FlagsAttribute]
    public enum PropertyTypeFlag : byte
    {
        /// <summary>
        /// Use when no properties are of interest
        /// </summary>
        None = 0,
        /// <summary>
        /// Get properties of game (room)
        /// </summary>
        Game = 0x01,
        /// <summary>
        /// Get properties of actors (players)
        /// </summary>
        Actor = 0x02,
        /// <summary>
        /// Get properties of game (room) and actors (players)
        /// </summary>
        GameAndActor = Game | Actor
    }
}
