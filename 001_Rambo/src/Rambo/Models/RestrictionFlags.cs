/*
 * Bit flags that combine with |, for example HeadquartersLevel | PlayerLevel is 0x03. OpenCell is
 * 0x04 and AcademyLevel is 0x08, so source order differs from bit order.
 */
namespace Rambo.Models
{
    [System.Flags]
    public enum RestrictionFlags
    {
        None = 0,
        HeadquartersLevel = 0x01,
        PlayerLevel = 0x02,
        AcademyLevel = 0x08,
        OpenCell = 0x04,
        CaptureCell = 0x10
    }
}
