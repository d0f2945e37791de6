namespace Tag.Carrom
{
    /// <summary>Gives more moves in a level.</summary>
    public class PlusMovesPowerUp : PowerUp
    {
    }
}
