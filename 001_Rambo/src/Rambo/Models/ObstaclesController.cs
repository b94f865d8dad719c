/*
 * Keeps a grid over the bounding box of a contour in which each cell stores the side of the
 * largest square item, up to 8, that fits with its minimum-x, minimum-y corner on that cell; 0
 * marks cells that are outside the contour or occupied. The constructor sizes the grid and a
 * power-of-two texture, then Initialize fills the grid from the contour test and stamps each
 * outside cell as an obstacle. Adding an item lowers the values of the cells near it, and removing
 * one recomputes them, so a vacancy check is usually one lookup. The texture can show these values
 * as colours. Callers pass world coordinates, which are shifted into grid indices by the zero
 * offset.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using lanvetor.rambo.vector;
using Rambo.Utils;

namespace Rambo.Models
{
    public class ObstaclesController
    {
        public static readonly Color AvailableColor = Converter.HexToColor(0xff3f03);
        public static readonly Color UnavailableColor = Color.black;
        /// <summary>
        /// Cap for stored sizes. It also bounds how far below and left of an item the neighbour
        /// updates reach.
        /// </summary>
        private const int _maxItemSize = 8;

        /// <summary>
        /// Colour change per size unit, so a value of 8 draws AvailableColor and a value of 0 draws
        /// UnavailableColor.
        /// </summary>
        private readonly Color _colorStep;

        private int _mapWidth;
        private int _mapHeight;
        /// <summary>
        /// Added to a world x to get a grid index. For example, a contour whose minimum x is -10
        /// gives 10, so world -10 maps to column 0.
        /// </summary>
        private int _zeroX;
        private int _zeroY;

        private Vector[] _contour;

        /// <summary>
        /// Indexed [x, y] in grid space.
        /// </summary>
        private byte[,] _worldMap;

        public ObstaclesController(Vector[] contour)
        {
            _colorStep = (AvailableColor - UnavailableColor) / _maxItemSize;
            Vector3 offset = new Vector3(
                (contour.SelectMin(vertex => vertex.x)),
                0f,
                (contour.SelectMin(vertex => vertex.y))
            );
            Vector3 point = new Vector3(
                (contour.SelectMax(vertex => vertex.x)),
                0f,
                (contour.SelectMax(vertex => vertex.y))
            );
            // Centre is the midpoint of the min and max vertices and size is their span. Contour y
            // is laid on the Bounds z axis.
            Bounds = new Bounds((point + offset) / 2f, point - offset);
            _contour = contour;
            _mapWidth = Mathf.RoundToInt(Bounds.size.x);
            _mapHeight = Mathf.RoundToInt(Bounds.size.z);
            _zeroX = -(int)offset.x;
            _zeroY = -(int)offset.z;
            _worldMap = new byte[_mapWidth, _mapHeight];
            // Texture sides are rounded up to powers of two, so the texture can be larger than the
            // grid. The extra pixels are painted UnavailableColor in Initialize.
            int bWidth = GetNearestPOT(_mapWidth);
            int bHeight = GetNearestPOT(_mapHeight);
            Bitmap = new Texture2D(bWidth, bHeight, TextureFormat.RGB24, false);
            Bitmap.wrapMode = TextureWrapMode.Clamp;
            Bitmap.filterMode = FilterMode.Point;
            Initialize();
        }

        public Texture2D Bitmap { get; private set; }
        public Bounds Bounds { get; private set; }

        public Vector2 GetZeroPoint()
        {
            return new Vector2(_zeroX, _zeroY);
        }

        /// <summary>
        /// Smallest power of two not below value: 100 gives 128, 64 gives 64, and 0 or 1 gives 1.
        /// </summary>
        private int GetNearestPOT(int value)
        {
            int result = 1;
            while (result < value)
                result <<= 1;
            return result;
        }

        private void SetPoint(byte[,] map, int x, int y, byte value, bool applyBitmap = true)
        {
            map[x, y] = value;
            if (applyBitmap)
                Bitmap.SetPixel(x, y, AvailableColor - (_maxItemSize - value) * _colorStep);
        }

        private void Initialize()
        {
            DateTime beginTime = DateTime.Now;
            Color32[] black = new Color32[Bitmap.width * Bitmap.height];
            for (int i = 0; i < black.Length; i++)
                black[i] = (i % Bitmap.width >= _mapWidth || i / Bitmap.width >= _mapHeight) ? 
                    UnavailableColor : AvailableColor;
            Bitmap.SetPixels32(black);
            List<Vector2> outWorldMap = new List<Vector2>();
            for (int i = 0; i < _mapWidth; i++)
            {
                for (int j = 0; j < _mapHeight; j++)
                {
                    if (IsInContour(i - _zeroX, j - _zeroY, _contour))
                        SetPoint(_worldMap, i, j, (byte)Mathf.Min(_mapWidth - i, _mapHeight - j, _maxItemSize), true);
                    else
                    {
                        outWorldMap.Add(new Vector2(i - _zeroX, j - _zeroY));
                        SetPoint(_worldMap, i, j, 0, true);
                    }
                }
            }
            // Each outside cell is treated as a size-1 obstacle, which zeroes it and lowers the
            // values of up to 8 cells below and to the left of it. These updates do not touch the
            // bitmap.
            foreach (Vector2 point in outWorldMap)
                AddItemToWorldMap(point, 1, false);
            Bitmap.Apply();
            Debug.Log("Obstacles inited in " + (DateTime.Now - beginTime).TotalMilliseconds + " ms");
        }

        /// <summary>
        /// The point counts as inside when it is on the non-negative cross-product side of every
        /// edge, which describes the interior of a convex contour with the matching winding. The
        /// hdx/hdy nudge shifts the tested corner by one cell, depending on which way each edge
        /// runs.
        /// </summary>
        private bool IsInContour(int x, int y, Vector[] contour)
        {
            int n = contour.Length;
            for (int i = 0; i < n; i++)
            {
                int j = (i + n - 1) % n;
                int dx = contour[i].x - contour[j].x;
                int dy = contour[i].y - contour[j].y;
                int hdx = -dy <= 0 ? 0 : 1;
                int hdy = dx <= 0 ? 0 : 1;
                int vx = x + hdx - contour[j].x;
                int vy = y + hdy - contour[j].y;
                int crossProductZ = vx * dy - vy * dx;
                if (crossProductZ < 0) return false;
            }
            return true;
        }

        public bool IsVacantPlace(int x, int y, int size, Vector2? originalCoords)
        {
            return IsVacantPlace(_worldMap, x, y, size, originalCoords);
        }

        private bool IsVacantPlace(byte[,] map, int x, int y, int size, Vector2? originalCoords)
        {
            int localX = x + _zeroX;
            int localY = y + _zeroY;
            if (originalCoords != null)
            {
                int originalX = (int)originalCoords.Value.x + _zeroX;
                int originalY = (int)originalCoords.Value.y + _zeroY;
                // Two squares of equal side overlap when both offsets are smaller than the side,
                // so this branch handles a move onto the item's own footprint.
                if (localX < originalX + size && localX > originalX - size &&
                    localY < originalY + size && localY > originalY - size)
                {
                    for (int i = 0; i < size; i++)
                    {
                        for (int j = 0; j < size; j++)
                        {
                            int tempX = localX + i;
                            int tempY = localY + j;
                            if (tempX >= 0 && tempY >= 0 && tempX < _mapWidth && tempY < _mapHeight)
                            {
                                // A zero cell blocks the move only when it lies outside the
                                // original footprint, because the item being moved occupies its
                                // own cells.
                                if (map[tempX, tempY] == 0 &&
                                    (tempX < originalX || tempX >= originalX + size ||
                                     tempY < originalY || tempY >= originalY + size))
                                {
                                    return false;
                                }
                            }
                            else
                                return false;
                        }
                    }
                    return true;
                }
            }
            // The corner value already holds the largest square that fits there, so one comparison
            // is enough.
            return map[localX, localY] >= size;
        }

        /// <summary>
        /// Finds the free spot for a square item of the given size nearest to (x, y): rings of
        /// growing distance around the point are searched, and in the first ring holding a free
        /// spot the closest one wins. False, with rectPos at the point, when the map has none.
        /// </summary>
        public bool GetNearestFreeRect(int x, int y, int size, out Vector2 rectPos)
        {
            int maxRadius = Math.Max(_mapWidth, _mapHeight);
            for (int radius = 0; radius <= maxRadius; radius++)
            {
                bool found = false;
                int bestDistance = int.MaxValue;
                Vector2 best = Vector2.zero;
                for (int dx = -radius; dx <= radius; dx++)
                {
                    for (int dy = -radius; dy <= radius; dy++)
                    {
                        // Only the ring's border: the inner cells were searched before.
                        if (Math.Abs(dx) != radius && Math.Abs(dy) != radius)
                            continue;
                        int localX = x + dx + _zeroX;
                        int localY = y + dy + _zeroY;
                        if (localX < 0 || localY < 0 || localX >= _mapWidth || localY >= _mapHeight)
                            continue;
                        // Squared Euclidean distance decides within a ring. In ring 2, for
                        // example, (2, 0) at distance 4 beats (2, 2) at distance 8. Because the
                        // comparison is strict, the first tie found is kept.
                        int distance = dx * dx + dy * dy;
                        if (_worldMap[localX, localY] >= size && distance < bestDistance)
                        {
                            found = true;
                            bestDistance = distance;
                            best = new Vector2(x + dx, y + dy);
                        }
                    }
                }
                if (found)
                {
                    rectPos = best;
                    return true;
                }
            }
            rectPos = new Vector2(x, y);
            return false;
        }

        public bool IsVacantPlace(int x, int y, int size, Vector3[] excludes)
        {
            // The other IsVacantPlace overload works on a copy, so the removed excludes never
            // reach _worldMap or the bitmap. Each exclude carries its size in z.
            byte[,] map = (byte[,])_worldMap.Clone();
            foreach (Vector3 point in excludes)
                RemoveItemFromWorldMap(map, point, (int)point.z, false);
            return IsVacantPlace(map, x, y, size, null);
        }

        public void AddItemToWorldMap(Vector2 point, int size, bool applyBitmap)
        {
            AddItemToWorldMap(_worldMap, point, size, applyBitmap);
        }

        private void AddItemToWorldMap(byte[,] map, Vector2 point, int size, bool applyBitmap = true)
        {
            int itemX = (int)point.x + _zeroX;
            int itemY = (int)point.y + _zeroY;
            // The loops cover the item's square plus a margin of 8 cells toward lower x and y.
            // These are the only cells whose squares can reach the item.
            for (int x = size - 1; x >= -_maxItemSize; x--)
            {
                for (int y = size - 1; y >= -_maxItemSize; y--)
                {
                    int localX = x + itemX;
                    int localY = y + itemY;
                    if (localX >= 0 && localY >= 0)
                    {
                        if (x >= 0 && y >= 0)
                        {
                            SetPoint(map, localX, localY, 0, applyBitmap);
                            continue;
                        }
                        byte oldValue = map[localX, localY];
                        if (oldValue > 0)
                        {
                            // A cell at offset (-3, -1) from the item corner can hold a square of
                            // at most max(3, 1) = 3 without reaching the item. The old value is
                            // kept if it is smaller.
                            byte newValue = (byte)Math.Min(oldValue, Math.Max(-x, -y));
                            SetPoint(map, localX, localY, (byte)Mathf.Min(
                                _mapWidth - localX, _mapHeight - localY, newValue), applyBitmap);
                        }
                    }
                }
            }
            if (applyBitmap)
                Bitmap.Apply();
        }

        public void RemoveItemFromWorldMap(Vector2 point, int size, bool applyBitmap = true)
        {
            RemoveItemFromWorldMap(_worldMap, point, size, applyBitmap);
        }

        public void RemoveItemFromWorldMap(byte[,] map, Vector2 point, int size, bool applyBitmap = true)
        {
            int itemX = (int)point.x + _zeroX;
            int itemY = (int)point.y + _zeroY;
            // Loops descend, so item cells at higher coordinates are reset before lower cells scan
            // them. Zeros left behind by the removed item therefore cannot shorten the recomputed
            // ranges.
            for (int x = size - 1; x >= -_maxItemSize; x--)
            {
                for (int y = size - 1; y >= -_maxItemSize; y--)
                {
                    int localX = x + itemX;
                    int localY = y + itemY;
                    if (x >= 0 && y >= 0)
                        SetPoint(map, localX, localY, (byte)Mathf.Min(_mapWidth - localX,
                            _mapHeight - localY, _maxItemSize), applyBitmap);
                    if (localX >= 0 && localY >= 0)
                    {
                        bool isRecovering = false;
                        byte range = 1;
                        // Range grows until a zero is found on the L-shaped ring at that distance
                        // or on its diagonal corner. For example, with the nearest zero at (+2,
                        // +1), range 1 finds nothing and range 2 stops, giving 2. If no zero is
                        // found, the loop ends at 8.
                        for (; range < _maxItemSize; range++)
                        {
                            for (byte i = 0; i < range; i++)
                            {
                                if (localX + range < _mapWidth && localY + i < _mapHeight && map[localX + range, localY + i] == 0 ||
                                    localX + i < _mapWidth && localY + range < _mapHeight && map[localX + i, localY + range] == 0)
                                {
                                    isRecovering = true;
                                    break;
                                }
                            }
                            if (!isRecovering && localX + range < _mapWidth && localY + range < _mapHeight && map[localX + range, localY + range] == 0)
                                isRecovering = true;
                            if (isRecovering)
                                break;
                        }
                        // Cells that are still zero stay occupied, since another obstacle may
                        // cover them.
                        if (map[localX, localY] != 0)
                            SetPoint(map, localX, localY, (byte)Mathf.Min(_mapWidth - localX,
                                _mapHeight - localY, range), applyBitmap);
                    }
                }
            }
            if (applyBitmap)
                Bitmap.Apply();
        }
    }
}
