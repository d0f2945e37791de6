namespace Tag.Carrom
{
    /// <summary>A piece of a shot's result as it comes from the shooter's client; the last one completes it.</summary>
    public class ReceivedNetworkShotUnit
    {
        public int index;
        public string data;
        public bool isLast;
    }
}
