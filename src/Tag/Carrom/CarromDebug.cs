namespace Tag.Carrom
{
    /// <summary>
    /// The game's debug log; views name it in a using alias.
    /// </summary>
    public static class CarromDebug
    {
    }
}
