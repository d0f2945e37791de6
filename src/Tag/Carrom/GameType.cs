/*
 * Match layout, one versus one or two versus two, with NONE at zero.
 */
namespace Tag.Carrom { 
    public enum GameType
    {
        NONE,
        OneVsOne,
        TwoVsTwo
    }
}
