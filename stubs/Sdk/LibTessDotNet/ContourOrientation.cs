// Stands in for LibTessDotNet's ContourOrientation: the winding a contour is turned to when added.
namespace LibTessDotNet
{
    public enum ContourOrientation
    {
        CounterClockwise
    }
}
