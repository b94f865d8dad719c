// Stands in for LibTessDotNet's WindingRule: which regions count as inside (the rule the client uses).
namespace LibTessDotNet
{
    public enum WindingRule
    {
        EvenOdd
    }
}
