// Stands in for LibTessDotNet's ElementType: the output form (the one the client uses).
namespace LibTessDotNet
{
    public enum ElementType
    {
        Polygons
    }
}
