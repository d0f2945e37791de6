namespace Tag.Carrom
{
    /// <summary>Takes back the last shot. The count is kept in the level data.</summary>
    public class UndoPowerUp : PowerUp
    {
        public override void AddPowerUps(int count)
        {
            base.AddPowerUps(count);
            DataManager.Instance.levelModeData.undoPowerUp = numberOfPowerUps;
            DataManager.Instance.levelModeData.SaveLevelData();
        }
    }
}
