namespace Tag.Carrom
{
    /// <summary>
    /// The computer: on its turn its aim bot finds the shots and its behaviour aims one, then it
    /// shoots through its own aim and power actions; its turn passes as a local player's does.
    /// </summary>
    public class AIPlayer : BasePlayer
    {
        public AimBot aimBot;
        public AIBehaviour aiBehaviour;

        public override void Init(PlayerSide side, int index, PlayerTeam team, PlayerProfile profile)
        {
            aimBot.player = this;
            base.Init(side, index, team, profile);
        }

        public override void TurnOver()
        {
            base.TurnOver();
            GameManager.Instance.currentCarromGame.StartNextTurn();
        }
    }
}
