// Stands in for LibTessDotNet's Vec3: a point; the tessellation works in X and Y.
namespace LibTessDotNet
{
    public struct Vec3
    {
        public float X;
        public float Y;
        public float Z;
    }
}
