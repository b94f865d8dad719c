/*
 * Gender options in the MATSDK namespace, with UNKNOWN as zero.
 */
namespace MATSDK
{
    public enum MATAdGender
    {
        UNKNOWN,
        MALE,
        FEMALE
    }
}
