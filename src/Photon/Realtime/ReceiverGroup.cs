namespace Photon.Realtime
{
    /// <summary>These values are for events (Raise Event).</summary>
    public enum ReceiverGroup : byte
    {
        /// <summary>Default value (not sent). Messages get sent to "Others".</summary>
        Others = 0,
        /// <summary>Messages get sent to all clients in the same room, including the local one.</summary>
        All = 1,
    #pragma warning disable 1591
        /// <summary>
        /// Messages get sent only to the room's master client. Keep the explicit byte values as
        /// they are.
        /// </summary>
        MasterClient = 2,
    #pragma warning restore 1591
    }
}
