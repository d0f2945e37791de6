namespace Tag.Carrom
{
    /// <summary>Shows a longer aiming line. The count is kept in the level data.</summary>
    public class BigTrajectoryPowerUp : PowerUp
    {
        public override void AddPowerUps(int count)
        {
            base.AddPowerUps(count);
            DataManager.Instance.levelModeData.bigTrajectoryPowerup = numberOfPowerUps;
            DataManager.Instance.levelModeData.SaveLevelData();
        }
    }
}
