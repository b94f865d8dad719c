// Stands in for LibTessDotNet's Tess: a small tessellator for what the client feeds it, one simple polygon (no
// self-crossing) at a time, cut into counter-clockwise triangles by ear clipping in the X/Y plane.
using System.Collections.Generic;

namespace LibTessDotNet
{
    public class Tess
    {
        private readonly List<ContourVertex> _contour = new List<ContourVertex>();

        public ContourVertex[] Vertices { get; private set; }

        /// <summary>
        /// Three indices into Vertices for each triangle.
        /// </summary>
        public int[] Elements { get; private set; }

        /// <summary>
        /// forceOrientation is not read: each contour is turned counter-clockwise, and every call
        /// appends to one vertex list, so two contours become a single polygon rather than separate
        /// contours such as an outline and its hole, as LibTessDotNet keeps them.
        /// </summary>
        public void AddContour(ContourVertex[] vertices, ContourOrientation forceOrientation)
        {
            var contour = new List<ContourVertex>();
            foreach (var vertex in vertices)
            {
                if (contour.Count == 0 || !Same(contour[contour.Count - 1], vertex))
                {
                    contour.Add(vertex);
                }
            }
            if (contour.Count > 1 && Same(contour[0], contour[contour.Count - 1]))
            {
                contour.RemoveAt(contour.Count - 1);
            }
            if (Area(contour) < 0)
            {
                contour.Reverse();
            }
            _contour.AddRange(contour);
        }

        /// <summary>
        /// Triangulates the contour added since the last call; polySize is 3 for the triangles the client asks for.
        /// </summary>
        public void Tessellate(WindingRule windingRule, ElementType elementType, int polySize)
        {
            // windingRule, elementType and polySize are not read here, unlike LibTessDotNet, which
            // uses them to pick the filled regions and the shape of the output.
            Vertices = _contour.ToArray();
            _contour.Clear();
            var elements = new List<int>();
            var remaining = new List<int>();
            for (var i = 0; i < Vertices.Length; i++)
            {
                remaining.Add(i);
            }
            while (remaining.Count > 3)
            {
                var ear = FindEar(remaining);
                if (ear < 0)
                {
                    break;
                }
                var count = remaining.Count;
                elements.Add(remaining[(ear + count - 1) % count]);
                elements.Add(remaining[ear]);
                elements.Add(remaining[(ear + 1) % count]);
                remaining.RemoveAt(ear);
            }
            if (remaining.Count == 3 && Cross(remaining[0], remaining[1], remaining[2]) > 0)
            {
                elements.AddRange(remaining);
            }
            Elements = elements.ToArray();
        }

        private int FindEar(List<int> polygon)
        {
            var count = polygon.Count;
            for (var i = 0; i < count; i++)
            {
                var a = polygon[(i + count - 1) % count];
                var b = polygon[i];
                var c = polygon[(i + 1) % count];
                if (Cross(a, b, c) <= 0)
                {
                    continue;
                }
                var empty = true;
                foreach (var p in polygon)
                {
                    if (p != a && p != b && p != c && Inside(p, a, b, c))
                    {
                        empty = false;
                        break;
                    }
                }
                if (empty)
                {
                    return i;
                }
            }
            return -1;
        }

        private bool Inside(int p, int a, int b, int c)
        {
            return Cross(a, b, p) >= 0 && Cross(b, c, p) >= 0 && Cross(c, a, p) >= 0;
        }

        private float Cross(int a, int b, int c)
        {
            var pa = Vertices[a].Position;
            var pb = Vertices[b].Position;
            var pc = Vertices[c].Position;
            return (pb.X - pa.X) * (pc.Y - pa.Y) - (pb.Y - pa.Y) * (pc.X - pa.X);
        }

        private static bool Same(ContourVertex a, ContourVertex b)
        {
            return a.Position.X == b.Position.X && a.Position.Y == b.Position.Y;
        }

        private static float Area(List<ContourVertex> contour)
        {
            var area = 0f;
            for (var i = 0; i < contour.Count; i++)
            {
                var p = contour[i].Position;
                var q = contour[(i + 1) % contour.Count].Position;
                area += p.X * q.Y - q.X * p.Y;
            }
            return area / 2;
        }
    }
}
