/*
 * Outcome of a challenge; SUCCESS is zero and so the default value.
 */
namespace Tag.Carrom
{
    public enum ChallangeResult
    {
        SUCCESS,
        FAILURE
    }
}
