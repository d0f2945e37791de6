namespace Tag.Carrom
{
    /// <summary>
    /// The shot in flight: the striker has been hit and the turn ends once every piece stops.
    /// </summary>
    public class StrikerPowerAction : PlayerAction
    {
        public bool isHited;
        public bool isAllCoinStop;

        public virtual void OnHit()
        {
            isHited = true;
        }
    }
}
