/*
 * Two values; MALE is zero, so an unset field reads as MALE.
 */
namespace Tag.Carrom
{
    public enum Gender
    {
        MALE,
        FEMALE
    }
}
