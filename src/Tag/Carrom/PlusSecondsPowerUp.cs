namespace Tag.Carrom
{
    /// <summary>Gives more seconds in a turn.</summary>
    public class PlusSecondsPowerUp : PowerUp
    {
    }
}
