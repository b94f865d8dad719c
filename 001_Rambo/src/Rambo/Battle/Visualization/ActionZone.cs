/*
 * Builds the ground visual of one or more polygon zones and animates its colours. For each
 * contour, Initialize adds a tessellated fill and a border ring, all parented under the zone;
 * Create then adds CombineChildren. The ring is one offset quad per edge plus triangle fans that
 * round each corner. Fade, Pulse and SetDefault act through RenderHelpers added to the children on
 * first use, and Initialized fires at the end of the first frame after Start.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using haxe.root;
using JetBrains.Annotations;
using LibTessDotNet;
using Rambo.Fx;
using rambo.battle;
using UnityEngine;
using Array = haxe.root.Array;
using Math = System.Math;

namespace Rambo.Battle.Visualization
{
    public class ActionZone : MonoBehaviour
    {
        event Action _initialized;
        public event Action Initialized
        {
            add { _initialized += value; }
            remove { _initialized -= value; }
        }

        public Vector3 LeftEdge { get; private set; }

        public Vector3 RightEdge { get; private set; }
        
        #region Initialize
        
        /// <summary>
        /// Initialize runs first, so every fill and border object is already a child when
        /// CombineChildren is added.
        /// </summary>
        [NotNull]
        public static ActionZone Create(IEnumerable<ContourDef> zones, Material innerMaterial, Material borderMaterial)
        {
            var root = new GameObject("zone");
            var instance = root.AddComponent<ActionZone>();
            instance.Initialize(zones, innerMaterial, borderMaterial);

            var combine = root.AddComponent<CombineChildren>();
            combine.generateTriangleStrips = false; // CHANGE20: crash with triangle strips;

            return instance;
        }
        
        const float _borderWidth = 0.3f;

        /// <summary>
        /// Each border mesh gets its own object, lifted to y 0.2 like the fill, with a renderer on
        /// the shared border material; Initialize reparents them under the zone.
        /// </summary>
        private IEnumerable<GameObject> CreateBorder(Array vertices, Material material)
        {
            var result = new List<GameObject>();
            var meshes = CreateBorderMeshes(vertices);
            foreach (var mesh in meshes)
            {
                var borderGo = new GameObject("border");
                borderGo.transform.position = new Vector3(0, 0.2f, 0);
                GameObjectManager.Instance.MoveToParent(GoType.Battle, borderGo.transform);

                var mr = borderGo.AddComponent<MeshFilter>();
                mr.mesh = mesh;

                var renderer = borderGo.AddComponent<MeshRenderer>();
                renderer.sharedMaterial = material;

                result.Add(borderGo);
            }

            return result;
        }

        const float _angleStep = (float)(10 * Math.PI / 180);

        /// <summary>
        /// Edge i runs from the previous vertex (the last one when i is 0) to vertex i, so the
        /// polygon is treated as closed. Each edge gets a quad offset by _borderWidth, and each
        /// corner gets a fan joining it to the previous quad. The final call closes the ring
        /// between the last and first quads. An empty array yields no meshes.
        /// </summary>
        private IEnumerable<Mesh> CreateBorderMeshes(Array vertices)
        {
            var tess = new Tess();
            var length = vertices.length;
            var result = new List<Mesh>();
            
            ContourVertex[] firstContour = null;
            ContourVertex[] prevContour = null;

            for (int i = 0; i < length; ++i)
            {
                var contour = new ContourVertex[4];
                
                var v0 = ((i == 0 ? vertices[vertices.length - 1] : vertices[i - 1]) as Vec2f);
                var v1 = (vertices[i] as Vec2f);

                var current = new Vector3((float)v1.x, 0, (float)v1.y);
                var dir = current - new Vector3((float)v0.x, 0, (float)v0.y);

                var up = new Vector3 {y = 1};
                // Cross of (dx, 0, dz) with up is (-dz, 0, dx), a horizontal perpendicular: an
                // edge along +x is offset toward +z, which is the contour's 2D Y.
                var normalized = Vector3.Cross(dir, up);
                var halfUp = (normalized.normalized * _borderWidth);
                
                // Corners run v0, v0 offset, v1 offset, v1. The Data values become UVs, with u 1
                // on the polygon edge and 0 on the offset edge, and v 0 at v0 and 1 at v1.
                contour[0].Position = new Vec3 { X = (float)v0.x, Y = (float)v0.y };
                contour[0].Data = new Vector2(1, 0);

                contour[1].Position = new Vec3 { X = (float)v0.x + halfUp.x, Y = (float)v0.y + halfUp.z };
                contour[1].Data = new Vector2(0, 0);

                contour[2].Position = new Vec3 { X = (float)v1.x + halfUp.x, Y = (float)v1.y + halfUp.z };
                contour[2].Data = new Vector2(0, 1);

                contour[3].Position = new Vec3 { X = (float)v1.x, Y = (float)v1.y };
                contour[3].Data = new Vector2(1, 1);

                result.Add(CreateMesh(tess, contour, true));

                var meshes = CreateInBetweenMeshes(prevContour, contour, tess);
                foreach (var mesh in meshes)
                {
                    result.Add(mesh);
                }

                if (firstContour == null)
                    firstContour = contour;
                
                prevContour = contour;
            }

            var inbetweenMeshes = CreateInBetweenMeshes(prevContour, firstContour, tess);
            foreach (var mesh in inbetweenMeshes)
            {
                result.Add(mesh);
            }

            return result;
        }

        /// <summary>
        /// Both vectors are offsets at the shared corner: prev[2]-prev[3] ends the previous edge
        /// and cur[1]-cur[0] starts the current one. The gap between them is cut into equal steps
        /// of at most 10 degrees, one triangle each, so a 90 degree corner gets 9 triangles.
        /// Collinear edges give 0 steps and no triangles.
        /// </summary>
        private IEnumerable<Mesh> CreateInBetweenMeshes(ContourVertex[] prev, ContourVertex[] cur, Tess tess)
        {
            var result = new List<Mesh>();
            if (cur == null || prev == null)
                return result;

            var vecCurrent = new Vector3(prev[2].Position.X - prev[3].Position.X, 0,
                prev[2].Position.Y - prev[3].Position.Y);
            var vecNext = new Vector3(cur[1].Position.X - cur[0].Position.X, 0,
                cur[1].Position.Y - cur[0].Position.Y);

            var angleFull = Vector3.Dot(vecCurrent, vecNext)/(vecCurrent.magnitude*vecNext.magnitude);
            var angleToCover = Mathf.Acos(angleFull);

            var steps = (int)Mathf.Ceil(angleToCover / _angleStep);
            var angle = angleToCover / steps;
            // The sign of the cross product's y makes the fan turn toward vecNext rather than away
            // from it.
            if (Vector3.Cross(vecCurrent, vecNext).y < 0)
                angle = -angle;

            Vector3 defa = new Vector3(prev[3].Position.X, 0, prev[3].Position.Y);
            Vector3 ends = new Vector3(prev[2].Position.X, 0, prev[2].Position.Y);

            for (int i = 0; i < steps; ++i)
            {
                // Each triangle returns its far vertex through ends, and that vertex starts the
                // next triangle.
                result.Add(CreateTriangle(defa, ends, angle, tess, out ends));
            }
            
            return result;
        }

        /// <summary>
        /// Rotates the spoke from pivot to end by alpha radians about the vertical axis. Expanded,
        /// the result is r squared times (cos a dx + sin a dz, 0, cos a dz - sin a dx), divided by
        /// the spoke's squared length. Every spoke here is _borderWidth long, so the scale cancels
        /// and next stays on the radius-r circle. UVs follow the quad: u is 1 at the pivot and 0 on
        /// the rim.
        /// </summary>
        private Mesh CreateTriangle(Vector3 pivot, Vector3 end, float alpha, Tess tess, out Vector3 next)
        {
            var r = _borderWidth;

            var diff = end - pivot;
            var part = new Vector3(0, -r * r * Mathf.Sin(alpha), 0);
            var part2 = r * r * Mathf.Cos(alpha);

            var asd = (part2 * diff - Vector3.Cross(part, diff))/(Vector3.Dot(diff, diff));
            next = pivot + asd;

            var contour = new ContourVertex[3];

            contour[0].Position = new Vec3 { X = pivot.x, Y = pivot.z };
            contour[0].Data = new Vector2(1, 0);

            contour[1].Position = new Vec3 { X = end.x, Y = end.z };
            contour[1].Data = new Vector2(0, 0);

            contour[2].Position = new Vec3 { X = next.x, Y = next.z };
            contour[2].Data = new Vector2(0, 1);

            return CreateMesh(tess, contour, true);
        }

        /// <summary>
        /// Fills the contour as one tessellated polygon; no Data is given, so every UV stays zero.
        /// </summary>
        [NotNull]
        private Mesh CreateFromVertices(Array vertices)
        {
            var tess = new Tess();
            var length = vertices.length;
            var contour = new ContourVertex[length];
            for (var i = 0; i < length; ++i)
            {
                var point = vertices[i] as Vec2f;
                contour[i].Position = new Vec3 { X = (float)point.x, Y = (float)point.y };
            }

            return CreateMesh(tess, contour, false);
        }

        /// <summary>
        /// Tessellates the contour as counterclockwise with the even-odd rule into triangles and
        /// copies the output into a new Mesh. UVs come from the Data carried by each output vertex,
        /// which keeps them matched to the tessellated vertex order. Every vertex colour is set to
        /// white.
        /// </summary>
        private Mesh CreateMesh(Tess tess, ContourVertex[] contour, bool generateUvFromData)
        {
            tess.AddContour(contour, ContourOrientation.CounterClockwise);
            tess.Tessellate(WindingRule.EvenOdd, ElementType.Polygons, 3);

            var mesh = new Mesh {name = "contour"};
            mesh.vertices = FromTessContour(tess.Vertices);
            mesh.triangles = tess.Elements;

            var uv = new Vector2[mesh.vertices.Length];
            if (generateUvFromData)
            {
                for (var i = 0; i < tess.Vertices.Length; i++)
                    uv[i] = (Vector2)tess.Vertices[i].Data;
            }

            mesh.uv = uv;

            var colors = new Color[mesh.vertexCount];
            for (var i = 0; i < mesh.vertexCount; ++i)
                colors[i] = Color.white;

            mesh.colors = colors;

            mesh.RecalculateNormals();

            return mesh;
        }

        /// <summary>
        /// Maps the tessellator's 2D X, Y onto the ground plane as x, z with y 0.
        /// </summary>
        [NotNull]
        private Vector3[] FromTessContour(ContourVertex[] vertices)
        {
            var res = new Vector3[vertices.Length];
            var i = 0;
            foreach (var vert in vertices)
            {
                var v = vert;
                res[i++] = new Vector3(v.Position.X, 0, v.Position.Y);
            }

            return res;
        }

        private IEnumerable<ContourDef> _zones;
        #endregion

        #region  Material
        RenderHelper[] _renderHelpers;

        /// <summary>
        /// Built once on first read, adding a RenderHelper to every current child. It is never
        /// rebuilt, so a first read before Initialize would cache an empty array.
        /// </summary>
        RenderHelper[] RenderHelpers
        {
            get
            {
                if (_renderHelpers == null)
                {
                    _renderHelpers = new RenderHelper[transform.childCount];
                    for (var i = 0; i < transform.childCount; i++)
                    {
                        // Init children at first use
                        var child = transform.GetChild(i);

                        var renderHelper = child.gameObject.AddComponent<RenderHelper>();
                        renderHelper.Init(child.renderer, child.renderer.sharedMaterial);

                        _renderHelpers[i] = renderHelper;
                    }
                }
                return _renderHelpers;
            }
        }

        /// <summary>
        /// Colours reach clear after half of duration; the callback waits for the full duration.
        /// </summary>
        public void Fade(float duration, Action callback)
        {
            foreach (var renderHelper in RenderHelpers)
            {
                renderHelper.AnimateColors(Color.white, Color.clear, duration / 2);
            }

            StartCoroutine(OnFadingEnded(duration, callback));
        }

        private IEnumerator OnFadingEnded(float delay, Action callback)
        {
            yield return new WaitForSeconds(delay);

            if (callback != null)
                callback();
        }

        void OnDestroy()
        {
            _initialized = null;
        }

        void Start()
        {
            StartCoroutine(OnCombined());
        }

        /// <summary>
        /// Raises Initialized once, at the end of the frame in which Start ran; handlers added
        /// after that are not called by it.
        /// </summary>
        private IEnumerator OnCombined()
        {
            yield return new WaitForEndOfFrame();
            if (_initialized != null)
                _initialized();
        }

        public void Initialize(IEnumerable<ContourDef> zones, Material innerMaterial, Material borderMaterial)
        {
            _zones = zones;
            LeftEdge = new Vector3(float.MinValue, 0, float.MaxValue);
            RightEdge = new Vector3(float.MaxValue, 0, float.MinValue);
            GameObjectManager.Instance.MoveToParent(GoType.Battle, transform);

            foreach (var contourDef in zones)
            {
                var vertices = contourDef.getRealVerts();

                var innerGo = new GameObject("inner");
                innerGo.transform.position = new Vector3(0, 0.2f, 0);

                var mr = innerGo.AddComponent<MeshFilter>();
                mr.mesh = CreateFromVertices(vertices);

                var renderer = innerGo.AddComponent<MeshRenderer>();
                renderer.sharedMaterial = innerMaterial;

                var borders = CreateBorder(vertices, borderMaterial);
                foreach (var border in borders)
                {
                    border.transform.parent = transform;
                }

                innerGo.transform.parent = transform;

                // Across all contours, LeftEdge keeps the vertex with the smallest 2D y, ties
                // going to the larger x. RightEdge keeps the smallest x, ties going to the larger
                // y. For (0,0), (2,0) and (0,3) they end at (2, 0, 0) and (0, 0, 3).
                for (var i = 0; i < vertices.length; ++i)
                {
                    var v = vertices[i] as Vec2f;
                    if (LeftEdge.z - v.y > float.Epsilon || Mathf.Abs(LeftEdge.z - (float)v.y) < float.Epsilon && LeftEdge.x < v.x)
                        LeftEdge = new Vector3((float)v.x, 0, (float)v.y);

                    if (RightEdge.x - v.x > float.Epsilon || Mathf.Abs(RightEdge.x - (float)v.x) < float.Epsilon && RightEdge.z < v.y)
                        RightEdge = new Vector3((float)v.x, 0, (float)v.y);
                }
            }
        }

        public void Pulse(Color color1, Color color2, float speed)
        {
            foreach (var renderHelper in RenderHelpers)
            {
                renderHelper.AnimateColors(color1, color2, speed);
            }
        }

        public void SetDefault()
        {
            foreach (var renderHelper in RenderHelpers)
            {
                renderHelper.SetDefaultMaterial();
            }
        }
        
        #endregion

        /// <summary>
        /// Returns a plain vertex average, not the area centroid: the square (0,0), (2,0), (2,2),
        /// (0,2) gives (1, 0, 1). Expects Initialize to have stored at least one contour.
        /// </summary>
        public Vector3 GetCenterOfFirstDeployZone()
        {
            var contourDef = _zones.FirstOrDefault();
            var def = contourDef;
            var vertices = def.getRealVerts();
            var avg = new Vec2f(0, 0);

            for (var i = 0; i < vertices.length; ++i)
            {
                var v = vertices[i] as Vec2f;
                avg.x += v.x;
                avg.y += v.y;
            }
            avg.x /= vertices.length;
            avg.y /= vertices.length;

            return new Vector3((float) avg.x, 0, (float) avg.y);
        }
    }
}
