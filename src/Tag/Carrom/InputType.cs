/*
 * Input platform, PC or MOBILE; PC is zero and so the default.
 */
namespace Tag.Carrom
{
    public enum InputType
    {
        PC,
        MOBILE
    }
}
