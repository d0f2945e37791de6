namespace Photon.Realtime
{
    /// <summary>
    /// Options of match making rule that are defined by the clients.
    /// </summary>
    /// <remarks>
    /// These are options of match making "attributes" which the clients can use to limit
    /// with which rooms they match.
    /// E.g. if you set RandomMatching and the room that's looked at allows either of the two, not both,
    /// they won't match.<br/>
    /// For the server side match making see LobyType.
    /// </remarks>
    public enum MatchmakingMode : byte
    {
        /// <summary>
        ///Fills up rooms (first one fills first), default setting
        /// </summary>
        FillRoom = 0,
        /// <summary>
        /// Distributes players across available rooms sequentially but takes filter into account.
        /// Without filter, rooms get players evenly distributed.
        /// </summary>
        SerialMatching = 1,
        /// <summary>
        /// Joins a (fully) random room. Expected properties must match but aside from this, any available room might be used.
        /// </summary>
        RandomMatching = 2
    }
}
