/*
 * Ad kinds with explicit values, so NONE is zero and the default.
 */
namespace Tag.Carrom
{
    public enum AdType
    {
        NONE=0,
        INTERSTITIAL=1,
        VIDEO=2,
        VIDEO_INTERSTITIAL=3
    }
}
