// Stands in for LibTessDotNet's ContourVertex: a contour point with the caller's data, handed back with the output.
namespace LibTessDotNet
{
    public struct ContourVertex
    {
        public Vec3 Position;
        public object Data;
    }
}
