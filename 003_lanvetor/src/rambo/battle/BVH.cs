/*
 * Builds and searches 2D bounding-volume hierarchies over arrays of axis-aligned boxes, with one
 * tree class per item type and both sharing the BVHNode record. build fills ids with a permutation
 * of object indices and calls _build. _build stores nodes in the flat tree array in preorder, each
 * covering a contiguous ids slice and the union of its items' boxes, splitting on the longer axis
 * by item position until a slice fits leafSize. query and queryExt walk from tree[0], nearer child
 * first by squared point-to-box distance, hand each leaf item's index to a callback whose return
 * becomes the new squared range, and stop once it turns negative. raycast on the MapObject tree
 * skips boxes the segment misses and stops at the first item the callback accepts. The __hx_
 * members expose fields and methods to the haxe.lang runtime by name hash, and queries see moved
 * objects only after build runs again.
 */
using System;
namespace rambo.battle
{
	
	/// <summary>
	/// Plain node record of the flat tree: the ids slice it covers, its children's tree indices and
	/// its bounding box. _build fills it; a leaf keeps left and right at 0, and queries never read
	/// them there because they first compare the slice size with leafSize.
	/// </summary>
	public class BVHNode : global::haxe.lang.HxObject
	{
		/// <summary>
		/// Skips the initializer; since the initializer is empty anyway, both constructors leave
		/// all eight ints at 0.
		/// </summary>
		public BVHNode(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public BVHNode()
		{
			global::rambo.battle.BVHNode.__hx_ctor_rambo_battle_BVHNode(this);
		}
		
		
		/// <summary>
		/// Shared initializer body of the public constructor; it sets nothing, so every field
		/// starts at 0 until _build writes it.
		/// </summary>
		public static   void __hx_ctor_rambo_battle_BVHNode(global::rambo.battle.BVHNode __hx_this)
		{
			unchecked 
			{
			}
		}
		
		
		/// <summary>
		/// Start of this node's half-open slice [begin, end) of the owning tree's ids array; end -
		/// begin is the item count that decides leaf versus inner node.
		/// </summary>
		public   int begin;
		
		public   int end;
		
		/// <summary>
		/// Tree index of the child built over the lower part of the slice; for an inner node it is
		/// always this node's index + 1.
		/// </summary>
		public   int left;
		
		/// <summary>
		/// Tree index of the child over the upper part of the slice; it lies past the slots
		/// reserved for the left subtree.
		/// </summary>
		public   int right;
		
		/// <summary>
		/// Together with maxX, minY and maxY, the union of the item boxes in this slice as
		/// inclusive integer bounds; queries measure squared distance to it and raycast tests
		/// segments against it.
		/// </summary>
		public   int minX;
		
		public   int maxX;
		
		public   int minY;
		
		public   int maxY;

        /// <summary>
        /// Runtime write path for numeric values addressed by name hash: each case truncates the
        /// double to int for one of the eight fields (3.9 becomes 3) and echoes the input back;
        /// unknown hashes go to the base class.
        /// </summary>
        public override double __hx_setField_f(string field, int hash, double value, bool handleProperties)
        {
            unchecked
            {
                switch (hash)
                {
                    case ((int)(1213613365)):
                        {
                            this.maxY = ((int)(value));
                            return value;
                        }

                    case ((int)(1214008967)):
                        {
                            this.minY = ((int)(value));
                            return value;
                        }

                    case ((int)(1213613364)):
                        {
                            this.maxX = ((int)(value));
                            return value;
                        }

                    case ((int)(1214008966)):
                        {
                            this.minX = ((int)(value));
                            return value;
                        }

                    case ((int)(1768164316)):
                        {
                            this.right = ((int)(value));
                            return value;
                        }

                    case ((int)(1202718727)):
                        {
                            this.left = ((int)(value));
                            return value;
                        }

                    case ((int)(5047259)):
                        {
                            this.end = ((int)(value));
                            return value;
                        }

                    case ((int)(810936873)):
                        {
                            this.begin = ((int)(value));
                            return value;
                        }

                    default:
                        {
                            return base.__hx_setField_f(field, hash, value, handleProperties);
                        }

                }

            }
        }

        /// <summary>
        /// Numeric read path by name hash; each int field widens exactly to double, and an
        /// unmatched hash is left to the base class.
        /// </summary>
        public override double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties)
        {
            unchecked
            {
                switch (hash)
                {
                    case ((int)(1213613365)):
                        {
                            return ((double)(this.maxY));
                        }

                    case ((int)(1214008967)):
                        {
                            return ((double)(this.minY));
                        }

                    case ((int)(1213613364)):
                        {
                            return ((double)(this.maxX));
                        }

                    case ((int)(1214008966)):
                        {
                            return ((double)(this.minX));
                        }

                    case ((int)(1768164316)):
                        {
                            return ((double)(this.right));
                        }

                    case ((int)(1202718727)):
                        {
                            return ((double)(this.left));
                        }

                    case ((int)(5047259)):
                        {
                            return ((double)(this.end));
                        }

                    case ((int)(810936873)):
                        {
                            return ((double)(this.begin));
                        }

                    default:
                        {
                            return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
                        }

                }

            }
        }

        /// <summary>
        /// Boxed write path: values pass through Runtime.toInt before storing, and the original
        /// object, not the converted int, is returned.
        /// </summary>
        public override object __hx_setField(string field, int hash, object value, bool handleProperties)
        {
            unchecked
            {
                switch (hash)
                {
                    case ((int)(1213613365)):
                        {
                            this.maxY = ((int)(global::haxe.lang.Runtime.toInt(value)));
                            return value;
                        }

                    case ((int)(1214008967)):
                        {
                            this.minY = ((int)(global::haxe.lang.Runtime.toInt(value)));
                            return value;
                        }

                    case ((int)(1213613364)):
                        {
                            this.maxX = ((int)(global::haxe.lang.Runtime.toInt(value)));
                            return value;
                        }

                    case ((int)(1214008966)):
                        {
                            this.minX = ((int)(global::haxe.lang.Runtime.toInt(value)));
                            return value;
                        }

                    case ((int)(1768164316)):
                        {
                            this.right = ((int)(global::haxe.lang.Runtime.toInt(value)));
                            return value;
                        }

                    case ((int)(1202718727)):
                        {
                            this.left = ((int)(global::haxe.lang.Runtime.toInt(value)));
                            return value;
                        }

                    case ((int)(5047259)):
                        {
                            this.end = ((int)(global::haxe.lang.Runtime.toInt(value)));
                            return value;
                        }

                    case ((int)(810936873)):
                        {
                            this.begin = ((int)(global::haxe.lang.Runtime.toInt(value)));
                            return value;
                        }

                    default:
                        {
                            return base.__hx_setField(field, hash, value, handleProperties);
                        }

                }

            }
        }

        /// <summary>
        /// Boxed read path; the int fields come back boxed, and other names fall through to the
        /// base class.
        /// </summary>
        public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
        {
            unchecked
            {
                switch (hash)
                {
                    case ((int)(1213613365)):
                        {
                            return this.maxY;
                        }

                    case ((int)(1214008967)):
                        {
                            return this.minY;
                        }

                    case ((int)(1213613364)):
                        {
                            return this.maxX;
                        }

                    case ((int)(1214008966)):
                        {
                            return this.minX;
                        }

                    case ((int)(1768164316)):
                        {
                            return this.right;
                        }

                    case ((int)(1202718727)):
                        {
                            return this.left;
                        }

                    case ((int)(5047259)):
                        {
                            return this.end;
                        }

                    case ((int)(810936873)):
                        {
                            return this.begin;
                        }

                    default:
                        {
                            return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
                        }

                }

            }
        }

        /// <summary>
        /// Lists the eight field names for runtime reflection, then lets the base class append its
        /// own after them.
        /// </summary>
        public override void __hx_getFields(global::haxe.root.Array baseArr)
        {
            unchecked
            {
                baseArr.push("maxY");
                baseArr.push("minY");
                baseArr.push("maxX");
                baseArr.push("minX");
                baseArr.push("right");
                baseArr.push("left");
                baseArr.push("end");
                baseArr.push("begin");
                base.__hx_getFields(baseArr);
            }
        }

    }
}

namespace rambo.battle
{
	
	/// <summary>
	/// Hierarchy over MapItem boxes: the same build and point query as the MapObject tree below,
	/// without queryExt or raycast. Each build reorders ids in place, and tree holds nodes at
	/// positions computed from subtree sizes.
	/// </summary>
	public class BVH_rambo__ClientMapHelper_MapItem : global::haxe.lang.HxObject
	{
		/// <summary>
		/// Skips the initializer, so ids and tree stay null and leafSize 0; they must be assigned,
		/// for example through __hx_setField, before build or query read their lengths.
		/// </summary>
		public    BVH_rambo__ClientMapHelper_MapItem(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public    BVH_rambo__ClientMapHelper_MapItem(object leafSize)
		{
			global::rambo.battle.BVH_rambo__ClientMapHelper_MapItem.__hx_ctor_rambo_battle_BVH_rambo__ClientMapHelper_MapItem(this, leafSize);
		}
		
		
		public static   void __hx_ctor_rambo_battle_BVH_rambo__ClientMapHelper_MapItem(global::rambo.battle.BVH_rambo__ClientMapHelper_MapItem __hx_this, object leafSize)
		{
			unchecked 
			{
				// A null leafSize means 8; any other value is converted by Runtime.toInt.
				int leafSizeValue = ((int) (((leafSize == null)) ? (8) : global::haxe.lang.Runtime.toInt(leafSize)) );
				__hx_this.leafSize = leafSizeValue;
				// Empty arrays rather than null let build compare lengths and query test for
				// emptiness before the first build.
				__hx_this.ids = new int[]{};
				__hx_this.tree = new global::rambo.battle.BVHNode[]{};
			}
		}
		
		
		/// <summary>
		/// Permutation of indices into the objects array last passed to build; _build partitions it
		/// so every node's items sit in one contiguous slice, and these indices are what callbacks
		/// receive.
		/// </summary>
		public    int[] ids;
		
		/// <summary>
		/// Largest item count a node may hold and still be a leaf; a node with more is split.
		/// </summary>
		public    int leafSize;
		
		/// <summary>
		/// Flat node storage sized 2n - 1 for n items with tree[0] as root; slots a smaller subtree
		/// leaves unused stay null or keep a node from an earlier build, and traversal only follows
		/// left and right, so they are never read.
		/// </summary>
		public    global::rambo.battle.BVHNode[] tree;

        /// <summary>
        /// Rebuilds the whole hierarchy from the objects' current boxes and positions. Queries read
        /// only the stored node boxes, so after objects move they see the old layout until build
        /// runs again.
        /// </summary>
        public virtual void build(global::rambo._ClientMapHelper.MapItem[] objects)
        {
            unchecked
            {
                // The identity permutation and a new tree are made only when the item count
                // changes. With an unchanged count the previous ordering of ids is kept; each
                // index still appears exactly once, so _build can partition it again, provided
                // index i still names the same object.
                if ((((global::rambo._ClientMapHelper.MapItem[])(objects)).Length != ((int[])(ids)).Length))
                {
                    // Identity order 0..n-1, so each object appears exactly once before
                    // partitioning.
                    this.ids = new int[((global::rambo._ClientMapHelper.MapItem[])(objects)).Length];
                    if ((((global::rambo._ClientMapHelper.MapItem[])(objects)).Length > 0))
                    {
                        int i = 0;
                        int n = ((global::rambo._ClientMapHelper.MapItem[])(objects)).Length;
                        while ((i < n))
                        {
                            int _g = i++;
                            ((int[])(this.ids))[_g] = _g;
                        }

                        // A binary tree whose inner nodes all have two non-empty children has at
                        // most 2n - 1 nodes, so 5 items need 9 slots. With an empty objects array
                        // this is skipped: ids becomes empty while tree keeps its old contents.
                        this.tree = new global::rambo.battle.BVHNode[((2 * ((int[])(this.ids)).Length) - 1)];
                    }

                }

                // _build reads ids[begin] unconditionally, so the empty case builds nothing and
                // query returns early instead.
                if ((((int[])(ids)).Length > 0))
                {
                    this._build(objects, 0, ((int[])(ids)).Length, ((int) (0) ));
                }

            }
        }

        /// <summary>
        /// Builds the node at tree[node] over ids[begin, end) and, if it holds more than leafSize
        /// items, partitions that slice and recurses for both children. It needs begin &lt; end;
        /// build ignores the returned node index.
        /// </summary>
        public virtual int _build(global::rambo._ClientMapHelper.MapItem[] objects, int begin, int end, int node)
        {
            unchecked
            {
                // A fresh node replaces whatever sat in this slot, so nothing from a previous
                // build survives in the part of the tree this build visits.
                global::rambo.battle.BVHNode objTreeNode = ((global::rambo.battle.BVHNode[])(this.tree))[((int)(node))] = new global::rambo.battle.BVHNode();
                objTreeNode.begin = begin;
                objTreeNode.end = end;
                // The first item seeds the bounds so the loop below only widens them, and no
                // sentinel values are needed.
                global::rambo._ClientMapHelper.MapItem obj = ((global::rambo._ClientMapHelper.MapItem[])(objects))[((int[])(this.ids))[((int)(begin))]];
                objTreeNode.minX = obj.minX;
                objTreeNode.maxX = obj.maxX;
                objTreeNode.minY = obj.minY;
                objTreeNode.maxY = obj.maxY;
                // Example: boxes x 0..4 with y 2..3 and x 6..10 with y 0..1 give a node box of x
                // 0..10, y 0..3.
                int _g = begin + 1;
                while ((_g < end))
                {
                    int i = _g++;
                    obj = ((global::rambo._ClientMapHelper.MapItem[])(objects))[((int[])(this.ids))[((int)(i))]];
                    if ((obj.maxX > objTreeNode.maxX))
                    {
                        objTreeNode.maxX = obj.maxX;
                    }

                    if ((obj.minX < objTreeNode.minX))
                    {
                        objTreeNode.minX = obj.minX;
                    }

                    if ((obj.maxY > objTreeNode.maxY))
                    {
                        objTreeNode.maxY = obj.maxY;
                    }

                    if ((obj.minY < objTreeNode.minY))
                    {
                        objTreeNode.minY = obj.minY;
                    }

                }

                // Leaf test: with the default leafSize of 8, a slice of 8 items stays a leaf and
                // one of 9 is split.
                if (((end - begin) > this.leafSize))
                {
                    // Splits across the longer side of the node box; a square box picks Y because
                    // the comparison is strict. Example: width 10 and height 4 split by X.
                    bool splitByX = (((objTreeNode.maxX - objTreeNode.minX) > (objTreeNode.maxY - objTreeNode.minY))) ? (true) : (false);
                    // Midpoint of the chosen side, kept as a double so odd sums aren't rounded:
                    // minX 3 and maxX 10 give 6.5. Items are then sorted by their posX or posY
                    // against it, not by their boxes.
                    double splitPos = ((double) (((double) (((splitByX) ? (objTreeNode.maxX + objTreeNode.minX) : (objTreeNode.maxY + objTreeNode.minY))) )) / ((double) (2) )) ;
                    // Two-pointer partition over the slice: left moves past items below splitPos,
                    // right moves back past items at or above it, and a misplaced pair is swapped.
                    // On exit left is the first index of the upper group.
                    int left = begin;
                    int right = end - 1;
                    while (true)
                    {
                        if (splitByX)
                        {
                            // The left <= right and right >= left guards keep both scans inside
                            // the slice even when every item lands on one side.
                            for (; ((left <= right) && (((global::rambo._ClientMapHelper.MapItem[])(objects))[((int[])(this.ids))[((int)(left))]].posX < splitPos)); ++left)
                            {
                            }

                            for (; ((right >= left) && (((global::rambo._ClientMapHelper.MapItem[])(objects))[((int[])(this.ids))[((int)(right))]].posX >= splitPos)); --right)
                            {
                            }

                        }
                        else
                        {
                            for (; ((left <= right) && (((global::rambo._ClientMapHelper.MapItem[])(objects))[((int[])(this.ids))[((int)(left))]].posY < splitPos)); ++left)
                            {
                            }

                            for (; ((right >= left) && (((global::rambo._ClientMapHelper.MapItem[])(objects))[((int[])(this.ids))[((int)(right))]].posY >= splitPos)); --right)
                            {
                            }

                        }

                        // Pointers crossed: everything in [begin, left) is below splitPos and
                        // everything in [left, end) is at or above it.
                        if ((left > right))
                        {
                            break;
                        }

                        // After the swap both ends are in their correct groups, so both pointers
                        // step inward.
                        int swap = ((int[])(this.ids))[((int)(left))];
                        ((int[])(this.ids))[((int)(left))] = ((int[])(this.ids))[((int)(right))];
                        ((int[])(this.ids))[((int)(right))] = swap;
                        ++left;
                        --right;
                    }

                    // Size of the lower group. It is 0 or the whole slice when every position
                    // falls on one side of splitPos, as when many items share one position; such a
                    // split would give an empty child and a recursion that never shrinks.
                    int splitSize = left - begin;
                    // A degenerate split moves the boundary by one item so both children are
                    // non-empty. Example: 9 items all at or above splitPos give splitSize 1, so
                    // the children hold 1 and 8 items.
                    if ((splitSize == 0))
                    {
                        ++splitSize;
                        ++left;
                    }
                    else if ((splitSize == (end - begin)))
                    {
                        --splitSize;
                        --left;
                    }

                    // Preorder layout: the left child follows its parent, and its subtree over
                    // splitSize items needs at most 2 * splitSize - 1 slots, so the right child
                    // goes just after them. Example: node 0 with 20 items and splitSize 12 puts
                    // left at 1 and right at 24; the right subtree of 8 items then fits in 24..38,
                    // the last of the 39 slots.
                    objTreeNode.left = node + 1;
                    objTreeNode.right = (node + 1) + ((2 * splitSize) - 1);
                    // The left recursion reorders only ids[begin, left), so the right child's
                    // slice is still as partitioned here when it is built.
                    this._build(objects, begin, left, ((int) (objTreeNode.left) ));
                    this._build(objects, left, end, ((int) (objTreeNode.right) ));
                }

                return node;
            }
        }

        /// <summary>
        /// Point query with a shrinking radius: starts at the root and returns the last rangeSq the
        /// callback produced, or the input unchanged when there are no items. The root box is not
        /// distance-tested, so a root that is a leaf hands every item to the callback whatever the
        /// range.
        /// </summary>
        public virtual int query(int posX, int posY, int rangeSq, global::haxe.lang.Function callback)
        {
            // Returns before touching tree, which may be empty or stale when ids is empty.
            if ((((int[])(ids)).Length <= 0))
            {
                return rangeSq;
            }
            else
            {
                return this._query(posX, posY, rangeSq, ((global::rambo.battle.BVHNode[])(this.tree))[0], callback);
            }

        }

        /// <summary>
        /// Recursive step of query. At a leaf every item index goes to the callback regardless of
        /// that item's own distance, so the callback does the exact test; at an inner node both
        /// child boxes are measured and visited nearer first.
        /// </summary>
        public virtual int _query(int posX, int posY, int rangeSq, global::rambo.battle.BVHNode objNode, global::haxe.lang.Function callback)
        {
            unchecked
            {
                if (((objNode.end - objNode.begin) <= this.leafSize))
                {
                    int i = objNode.begin;
                    int n = objNode.end;
                    while ((i < n))
                    {
                        // The callback gets an item index as a number and returns the new squared
                        // range, truncated to int here; a callback that keeps lowering it to the
                        // best distance found turns this into a nearest-item search.
                        rangeSq = ((int) (((double) (callback.__hx_invoke1_f(((double) (((int[])(this.ids))[i++])), global::haxe.lang.Runtime.undefined))) ) );
                        // A negative result aborts the whole search: it is returned at once, and
                        // every caller up the recursion skips its remaining child because of the
                        // rangeSq >= 0 check.
                        if ((rangeSq < 0))
                        {
                            return rangeSq;
                        }

                    }

                }
                else
                {
                    // Squared distance from the point to each child box, 0 when the point lies
                    // inside; per axis only the side the point lies beyond contributes. Example:
                    // point (15, 2) and box x 0..10, y 5..8 give 5*5 + 3*3 = 34.
                    global::rambo.battle.BVHNode left = ((global::rambo.battle.BVHNode[])(this.tree))[((int)(objNode.left))];
                    global::rambo.battle.BVHNode right = ((global::rambo.battle.BVHNode[])(this.tree))[((int)(objNode.right))];
                    int leftDistSq = 0;
                    int rightDistSq = 0;
                    if ((posX < left.minX))
                    {
                        int v = left.minX - posX;
                        leftDistSq = v * v;
                    }
                    else if ((posX > left.maxX))
                    {
                        int v1 = posX - left.maxX;
                        leftDistSq = v1 * v1;
                    }

                    // The Y term is added to the X term, so the sum is the squared Euclidean
                    // distance to the box's nearest point.
                    if ((posY < left.minY))
                    {
                        int v2 = left.minY - posY;
                        leftDistSq = leftDistSq + (v2 * v2);
                    }
                    else if ((posY > left.maxY))
                    {
                        int v3 = posY - left.maxY;
                        leftDistSq = leftDistSq + (v3 * v3);
                    }

                    if ((posX < right.minX))
                    {
                        int v4 = right.minX - posX;
                        rightDistSq = v4 * v4;
                    }
                    else if ((posX > right.maxX))
                    {
                        int v5 = posX - right.maxX;
                        rightDistSq = v5 * v5;
                    }

                    if ((posY < right.minY))
                    {
                        int v6 = right.minY - posY;
                        rightDistSq = rightDistSq + (v6 * v6);
                    }
                    else if ((posY > right.maxY))
                    {
                        int v7 = posY - right.maxY;
                        rightDistSq = rightDistSq + (v7 * v7);
                    }

                    // Nearer child first, so its callbacks can shrink rangeSq before the farther
                    // one is checked; on a tie the right child goes first. If the nearer child is
                    // out of range the farther one is too, so neither branch needs another case.
                    if ((leftDistSq < rightDistSq))
                    {
                        if ((leftDistSq <= rangeSq))
                        {
                            rangeSq = ((int)(this._query(posX, posY, rangeSq, left, callback)));
                            // The farther child is checked against the possibly reduced range: if
                            // the nearer subtree brought rangeSq from 100 down to 16, a right box
                            // at distance 25 is skipped.
                            if (((rightDistSq <= rangeSq) && (rangeSq >= 0)))
                            {
                                rangeSq = ((int)(this._query(posX, posY, rangeSq, right, callback)));
                            }

                        }

                    }
                    else if ((rightDistSq <= rangeSq))
                    {
                        // Mirror of the branch above with the children swapped.
                        rangeSq = ((int)(this._query(posX, posY, rangeSq, right, callback)));
                        if (((leftDistSq <= rangeSq) && (rangeSq >= 0)))
                        {
                            rangeSq = ((int)(this._query(posX, posY, rangeSq, left, callback)));
                        }

                    }

                }

                return rangeSq;
            }
        }

        /// <summary>
        /// Boxed field writes: tree and ids are stored as the given array objects, and leafSize
        /// goes through Runtime.toInt. Queries use leafSize to tell leaves from inner nodes, so it
        /// must match the value the last build used.
        /// </summary>
        public override object __hx_setField(string field, int hash, object value, bool handleProperties)
        {
            unchecked
            {
                switch (hash)
                {
                    case ((int)(1292081502)):
                        {
                            this.tree = ((global::rambo.battle.BVHNode[])(value));
                            return value;
                        }

                    case ((int)(5243960)):
                        {
                            this.ids = ((int[])(value));
                            return value;
                        }

                    case ((int)(1139406719)):
                        {
                            this.leafSize = ((int)(global::haxe.lang.Runtime.toInt(value)));
                            return value;
                        }

                    default:
                        {
                            return base.__hx_setField(field, hash, value, handleProperties);
                        }

                }

            }
        }

        /// <summary>
        /// Numeric write path; leafSize is the only numeric field here and is truncated from the
        /// double.
        /// </summary>
        public override double __hx_setField_f(string field, int hash, double value, bool handleProperties)
        {
            unchecked
            {
                switch (hash)
                {
                    case ((int)(1139406719)):
                        {
                            this.leafSize = ((int)(value));
                            return value;
                        }

                    default:
                        {
                            return base.__hx_setField_f(field, hash, value, handleProperties);
                        }

                }

            }
        }

        /// <summary>
        /// Runtime read by hash: the three fields come back directly, and each method name yields a
        /// new Closure bound to this instance, so the method can be called later through
        /// haxe.lang.Function.
        /// </summary>
        public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
        {
            unchecked
            {
                switch (hash)
                {
                    case ((int)(1292081502)):
                        {
                            return this.tree;
                        }

                    case ((int)(5243960)):
                        {
                            return this.ids;
                        }

                    case ((int)(1139406719)):
                        {
                            return this.leafSize;
                        }

                    case ((int)(1575652104)):
                        {
                            return new global::haxe.lang.Closure(this, "query", 1575652104);
                        }

                    case ((int)(988470062)):
                        {
                            return new global::haxe.lang.Closure(this, "build", 988470062);
                        }

                    case ((int)(1506923081)):
                        {
                            return new global::haxe.lang.Closure(this, "_query", 1506923081);
                        }

                    case ((int)(919741039)):
                        {
                            return new global::haxe.lang.Closure(this, "_build", 919741039);
                        }

                    default:
                        {
                            return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
                        }

                }

            }
        }

        public override double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties)
        {
            unchecked
            {
                switch (hash)
                {
                    case ((int)(1139406719)):
                        {
                            return ((double)(this.leafSize));
                        }

                    default:
                        {
                            return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
                        }

                }

            }
        }

        /// <summary>
        /// Dynamic call by hash: arguments come from dynargs by position, numbers through
        /// Runtime.toInt and functions, nodes and arrays by cast. query and _query return their int
        /// boxed, while build and _build break out and yield null.
        /// </summary>
        public override object __hx_invokeField(string field, int hash, global::haxe.root.Array dynargs)
        {
            unchecked
            {
                switch (hash)
                {
                    case ((int)(1575652104)):
                        {
                            return this.query(((int) (global::haxe.lang.Runtime.toInt(dynargs.__get(0))) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs.__get(1))) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs.__get(2))) ), ((global::haxe.lang.Function) (dynargs.__get(3)) ));
                        }

                    case ((int)(988470062)):
                        {
                            this.build(((global::rambo._ClientMapHelper.MapItem[]) (dynargs.__get(0)) ));
                            break;
                        }

                    case ((int)(1506923081)):
                        {
                            return this._query(((int) (global::haxe.lang.Runtime.toInt(dynargs.__get(0))) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs.__get(1))) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs.__get(2))) ), ((global::rambo.battle.BVHNode) (dynargs.__get(3)) ), ((global::haxe.lang.Function) (dynargs.__get(4)) ));
                        }

                    case ((int)(919741039)):
                        {
                            this._build(((global::rambo._ClientMapHelper.MapItem[]) (dynargs.__get(0)) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs.__get(1))) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs.__get(2))) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs.__get(3))) ));
                            break;
                        }

                    default:
                        {
                            return base.__hx_invokeField(field, hash, dynargs);
                        }

                }

                // Reached only after build or _build; _build's node index is dropped.
                return default(object);
            }
        }

        /// <summary>
        /// Field names only, no methods, followed by the base class's names.
        /// </summary>
        public override void __hx_getFields(global::haxe.root.Array baseArr)
        {
            unchecked
            {
                baseArr.push("tree");
                baseArr.push("ids");
                baseArr.push("leafSize");
                base.__hx_getFields(baseArr);
            }
        }

    }
}

namespace rambo.battle
{

	/// <summary>
	/// Hierarchy over MapObject boxes: build, _build, query and _query follow the same steps as in
	/// the MapItem tree above. This class adds queryExt, which lets a node test veto subtrees, and
	/// raycast, which walks the tree along a segment.
	/// </summary>
	public class BVH_rambo_battle_entities_MapObject : global::haxe.lang.HxObject
	{
		/// <summary>
		/// Skips the initializer: leafSize stays 0 and both arrays null until assigned.
		/// </summary>
		public BVH_rambo_battle_entities_MapObject(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public BVH_rambo_battle_entities_MapObject(object leafSize)
		{
			global::rambo.battle.BVH_rambo_battle_entities_MapObject.__hx_ctor_rambo_battle_BVH_rambo_battle_entities_MapObject(this, leafSize);
		}
		
		
		public static   void __hx_ctor_rambo_battle_BVH_rambo_battle_entities_MapObject(global::rambo.battle.BVH_rambo_battle_entities_MapObject __hx_this, object leafSize)
		{
			unchecked 
			{
				// Same default as the MapItem tree: null means a leaf holds up to 8 items.
				int leafSizeValue = ((int) (((leafSize == null)) ? (8) : global::haxe.lang.Runtime.toInt(leafSize)) );
				__hx_this.leafSize = leafSizeValue;
				__hx_this.ids = new int[]{};
				__hx_this.tree = new global::rambo.battle.BVHNode[]{};
			}
		}
		
		
		public    int leafSize;
		
		public    int[] ids;
		
		public    global::rambo.battle.BVHNode[] tree;
		
		/// <summary>
		/// Same rebuild rule as the MapItem tree: ids and tree are replaced only when the object
		/// count changes, and otherwise the prior permutation is partitioned again.
		/// </summary>
		public virtual   void build(global::rambo.battle.entities.MapObject[] objects)
		{
			unchecked 
			{
				if ((((global::rambo.battle.entities.MapObject[]) (objects) ).Length != ( ( (int[])((int[])(ids))) ).Length ))
				{
					this.ids = new int[(((global::rambo.battle.entities.MapObject[]) (objects) ).Length)];
					if ((((global::rambo.battle.entities.MapObject[]) (objects) ).Length > 0))
					{
						int i = 0;
						int n = ((global::rambo.battle.entities.MapObject[]) (objects) ).Length;
						while ((i < n))
						{
							int _g = i++;
							this.ids[((int) (_g) )] = _g;
						}
						
						// 2n - 1 slots bound the node count because each split leaves two
						// non-empty children.
						this.tree = new global::rambo.battle.BVHNode[((2 * ((int[])(this.ids)).Length) - 1)];
					}
					
				}
				
				if ((((int[])((int[])(ids))).Length > 0))
				{
					this._build(objects, 0, ((int[])((int[])(ids))).Length, ((int) (0) ));
				}
				
			}
		}
		
		
		/// <summary>
		/// Same partitioning build as the MapItem version; it reads minX..maxY for bounds and posX
		/// or posY for the split, so all of these must be current on every object before build.
		/// </summary>
		public virtual   int _build(global::rambo.battle.entities.MapObject[] objects, int begin, int end, int node)
		{
			unchecked 
			{
				global::rambo.battle.BVHNode objTreeNode = ((global::rambo.battle.BVHNode[]) (this.tree) )[((int) (node) )] = new global::rambo.battle.BVHNode();
				objTreeNode.begin = begin;
				objTreeNode.end = end;
				global::rambo.battle.entities.MapObject obj = ((global::rambo.battle.entities.MapObject[]) (objects) )[((int[])((int[])(this.ids)))[((int) (begin) )]];
				objTreeNode.minX = obj.minX;
				objTreeNode.maxX = obj.maxX;
				objTreeNode.minY = obj.minY;
				objTreeNode.maxY = obj.maxY;
				int _g = begin + 1;
				while ((_g < end))
				{
					int i = _g++;
					obj = ((global::rambo.battle.entities.MapObject[]) (objects) )[((int[])((int[])(this.ids)))[((int) (i) )]];
					if ((obj.maxX > objTreeNode.maxX))
					{
						objTreeNode.maxX = obj.maxX;
					}
					
					if ((obj.minX < objTreeNode.minX))
					{
						objTreeNode.minX = obj.minX;
					}
					
					if ((obj.maxY > objTreeNode.maxY))
					{
						objTreeNode.maxY = obj.maxY;
					}
					
					if ((obj.minY < objTreeNode.minY))
					{
						objTreeNode.minY = obj.minY;
					}
					
				}
				
				// Example: with leafSize 2 and 5 items spread along X from 0 to 100, the root
				// splits at 50; if 3 items fall below, the left child is at node 1 and the right
				// at 1 + 5 = 6.
				if ((( ( end - begin ) ) > this.leafSize))
				{
					bool splitByX = ( ( ( (( objTreeNode.maxX - objTreeNode.minX )) > (( objTreeNode.maxY - objTreeNode.minY )) ) ) ? (true) : (false) );
					double splitPos = ( ( (double)((((double) (((splitByX) ? (( objTreeNode.maxX + objTreeNode.minX )) : (( objTreeNode.maxY + objTreeNode.minY )))) )) )) / ( (double)((((double) (2) ))) ) );
					int left = begin;
					int right = end - 1;
					while (true)
					{
						if (splitByX)
						{
							for (; ((left <= right) && (((global::rambo.battle.entities.MapObject[])(objects))[((int[])(this.ids))[((int)(left))]].posX < splitPos)); ++left)
							{
							}
							
							for (; ((right >= left) && (((global::rambo.battle.entities.MapObject[])(objects))[((int[])(this.ids))[((int)(right))]].posX >= splitPos)); --right)
							{
							}
							
						}
						else
						{
							for (; ((left <= right) && (((global::rambo.battle.entities.MapObject[])(objects))[((int[])(this.ids))[((int)(left))]].posY < splitPos)); ++left)
							{
							}
							
							for (; ((right >= left) && (((global::rambo.battle.entities.MapObject[])(objects))[((int[])(this.ids))[((int)(right))]].posY >= splitPos)); --right)
							{
							}
							
						}
						
						if ((left > right))
						{
							break;
						}
						
						int swap = ( (int[])((int[])(this.ids)) )[((int) (left) )];
						this.ids[((int) (left) )] = ( (int[])((int[])(this.ids)) )[((int) (right) )];
						this.ids[((int) (right) )] = swap;
						++left;
						--right;
					}
					
					// Both children are kept non-empty as in the MapItem version; without this a
					// slice whose positions all lie on one side would recurse on itself forever.
					int splitSize = ( ( left - begin ) );
					if ((( ( splitSize == 0 ) )))
					{
						++splitSize;
						++left;
					}
					else if ((( ( splitSize == ( end - begin ) ) )))
					{
						--splitSize;
						--left;
					}
					
					objTreeNode.left = node + 1;
					objTreeNode.right = ( ( node + 1 ) ) + ( ( ( ( ( 2 * splitSize ) ) ) - 1 ) );
					this._build(objects, begin, left, ((int) (( objTreeNode.left )) ));
					this._build(objects, left, end, ((int) (( objTreeNode.right )) ));
				}
				
				return node;
			}
		}
		
		
		/// <summary>
		/// Same nearest-first point query and return rules as the MapItem tree.
		/// </summary>
		public virtual   int query(int posX, int posY, int rangeSq, global::haxe.lang.Function callback)
		{
			if ((((int[])((int[])(ids))).Length <= 0))
			{
				return rangeSq;
			}
			else
			{
				return this._query(posX, posY, rangeSq, ((global::rambo.battle.BVHNode[]) (this.tree) )[0], callback);
			}
			
		}
		
		
		/// <summary>
		/// Like query, but nodeTest is asked before descending into each child of an inner node, so
		/// callers can prune whole subtrees by something other than distance. The root is never
		/// passed to nodeTest.
		/// </summary>
		public virtual   int queryExt(int posX, int posY, int rangeSq, global::haxe.lang.Function callback, global::haxe.lang.Function nodeTest)
		{
			if ((((int[])((int[])(ids))).Length <= 0))
			{
				return rangeSq;
			}
			else
			{
				return this._queryExt(posX, posY, rangeSq, ((global::rambo.battle.BVHNode[]) (this.tree) )[0], callback, nodeTest);
			}
			
		}
		
		
		/// <summary>
		/// Segment query from (pos0X, pos0Y) to (pos1X, pos1Y): returns true as soon as the
		/// callback accepts an item in a box the segment crosses, and false otherwise.
		/// </summary>
		public virtual   bool raycast(int pos0X, int pos0Y, int pos1X, int pos1Y, global::haxe.lang.Function callback)
		{
			if ((((int[])((int[])(ids))).Length <= 0))
			{
				// With no objects the callback is never called and nothing is hit.
				return false;
			}
			else
			{
				// Unlike query, the root box itself is tested at the start of _raycast.
				return this._raycast(pos0X, pos0Y, pos1X, pos1Y, ((global::rambo.battle.BVHNode[]) (this.tree) )[0], callback);
			}
			
		}
		
		
		/// <summary>
		/// Same steps as the MapItem tree's _query: leaf items go to the callback, children are
		/// visited nearer first, and a negative result aborts.
		/// </summary>
		public virtual   int _query(int posX, int posY, int rangeSq, global::rambo.battle.BVHNode objNode, global::haxe.lang.Function callback)
		{
			unchecked 
			{
				if ((((int) (( ( objNode.end - objNode.begin ) )) <= this.leafSize)))
				{
					int i = objNode.begin;
					int n = objNode.end;
					while ((i < n))
					{
						rangeSq = ((int) (((double) (callback.__hx_invoke1_f(((double) (( (int[])((int[])(this.ids)) )[i++]) ), global::haxe.lang.Runtime.undefined))) ) );
						if ((rangeSq < 0))
						{
							return rangeSq;
						}
						
					}
					
				}
				else
				{
					global::rambo.battle.BVHNode left = ((global::rambo.battle.BVHNode[]) (this.tree) )[((int) (objNode.left) )];
					global::rambo.battle.BVHNode right = ((global::rambo.battle.BVHNode[]) (this.tree) )[((int) (objNode.right) )];
					int leftDistSq = 0;
					int rightDistSq = 0;
					if ((posX < left.minX))
					{
						int v = ( left.minX - posX );
						leftDistSq = ( v * v );
					}
					else if ((posX > left.maxX))
					{
						int v1 = ( posX - left.maxX );
						leftDistSq = ( v1 * v1 );
					}
					
					if ((posY < left.minY))
					{
						int v2 = ( left.minY - posY );
						leftDistSq = ( leftDistSq + ( v2 * v2 ) );
					}
					else if ((posY > left.maxY))
					{
						int v3 = ( posY - left.maxY );
						leftDistSq = ( leftDistSq + ( v3 * v3 ) );
					}
					
					if ((posX < right.minX))
					{
						int v4 = ( right.minX - posX );
						rightDistSq = ( v4 * v4 );
					}
					else if ((posX > right.maxX))
					{
						int v5 = ( posX - right.maxX );
						rightDistSq = ( v5 * v5 );
					}
					
					if ((posY < right.minY))
					{
						int v6 = ( right.minY - posY );
						rightDistSq = ( rightDistSq + ( v6 * v6 ) );
					}
					else if ((posY > right.maxY))
					{
						int v7 = ( posY - right.maxY );
						rightDistSq = ( rightDistSq + ( v7 * v7 ) );
					}
					
					if ((leftDistSq < rightDistSq))
					{
						if ((leftDistSq <= rangeSq))
						{
							rangeSq = ((int) (this._query(posX, posY, rangeSq, left, callback)) );
							if ((( ( rightDistSq <= rangeSq ) ) && ( ( rangeSq >= 0 ) )))
							{
								rangeSq = ((int) (this._query(posX, posY, rangeSq, right, callback)) );
							}
							
						}
						
					}
					else if ((rightDistSq <= rangeSq))
					{
						rangeSq = ((int) (this._query(posX, posY, rangeSq, right, callback)) );
						if ((( ( leftDistSq <= rangeSq ) ) && ( ( rangeSq >= 0 ) )))
						{
							rangeSq = ((int) (this._query(posX, posY, rangeSq, left, callback)) );
						}
						
					}
					
				}
				
				return rangeSq;
			}
		}
		
		
		/// <summary>
		/// Recursive step of queryExt. Leaves behave exactly as in _query; nodeTest only decides
		/// whether a child is entered.
		/// </summary>
		public virtual   int _queryExt(int posX, int posY, int rangeSq, global::rambo.battle.BVHNode objNode, global::haxe.lang.Function callback, global::haxe.lang.Function nodeTest)
		{
			unchecked 
			{
				if ((((int) (( ( objNode.end - objNode.begin ) )) <= this.leafSize)))
				{
					int i = objNode.begin;
					int n = objNode.end;
					while ((i < n))
					{
						rangeSq = ((int) (((double) (callback.__hx_invoke1_f(((double) (( (int[])((int[])(this.ids)) )[i++]) ), global::haxe.lang.Runtime.undefined))) ) );
						if ((rangeSq < 0))
						{
							return rangeSq;
						}
						
					}
					
				}
				else
				{
					global::rambo.battle.BVHNode left = ((global::rambo.battle.BVHNode[]) (this.tree) )[((int) (objNode.left) )];
					global::rambo.battle.BVHNode right = ((global::rambo.battle.BVHNode[]) (this.tree) )[((int) (objNode.right) )];
					int leftDistSq = 0;
					int rightDistSq = 0;
					if ((posX < left.minX))
					{
						int v = ( left.minX - posX );
						leftDistSq = ( v * v );
					}
					else if ((posX > left.maxX))
					{
						int v1 = ( posX - left.maxX );
						leftDistSq = ( v1 * v1 );
					}
					
					if ((posY < left.minY))
					{
						int v2 = ( left.minY - posY );
						leftDistSq = ( leftDistSq + ( v2 * v2 ) );
					}
					else if ((posY > left.maxY))
					{
						int v3 = ( posY - left.maxY );
						leftDistSq = ( leftDistSq + ( v3 * v3 ) );
					}
					
					if ((posX < right.minX))
					{
						int v4 = ( right.minX - posX );
						rightDistSq = ( v4 * v4 );
					}
					else if ((posX > right.maxX))
					{
						int v5 = ( posX - right.maxX );
						rightDistSq = ( v5 * v5 );
					}
					
					if ((posY < right.minY))
					{
						int v6 = ( right.minY - posY );
						rightDistSq = ( rightDistSq + ( v6 * v6 ) );
					}
					else if ((posY > right.maxY))
					{
						int v7 = ( posY - right.maxY );
						rightDistSq = ( rightDistSq + ( v7 * v7 ) );
					}
					
					if ((leftDistSq < rightDistSq))
					{
						if ((leftDistSq <= rangeSq))
						{
							// nodeTest receives the child node and its result is read as a
							// boolean. A rejected nearer child is just skipped: unlike a failed
							// distance check, the farther child below is still considered.
							if (global::haxe.lang.Runtime.toBool(nodeTest.__hx_invoke1_o(((double) (0) ), left)))
							{
								rangeSq = ((int) (this._queryExt(posX, posY, rangeSq, left, callback, nodeTest)) );
							}
							
							// The && stops evaluating early, so nodeTest is not called on the
							// farther child when it is out of range or the search was aborted.
							if ((((( rightDistSq <= rangeSq )) && (( rangeSq >= 0 ))) && global::haxe.lang.Runtime.toBool(nodeTest.__hx_invoke1_o(((double) (0) ), right))))
							{
								rangeSq = ((int) (this._queryExt(posX, posY, rangeSq, right, callback, nodeTest)) );
							}
							
						}
						
					}
					else if ((rightDistSq <= rangeSq))
					{
						// Tie or right child nearer: the same sequence with the children swapped.
						if (global::haxe.lang.Runtime.toBool(nodeTest.__hx_invoke1_o(((double) (0) ), right)))
						{
							rangeSq = ((int) (this._queryExt(posX, posY, rangeSq, right, callback, nodeTest)) );
						}
						
						if ((((( leftDistSq <= rangeSq )) && (( rangeSq >= 0 ))) && global::haxe.lang.Runtime.toBool(nodeTest.__hx_invoke1_o(((double) (0) ), left))))
						{
							rangeSq = ((int) (this._queryExt(posX, posY, rangeSq, left, callback, nodeTest)) );
						}
						
					}
					
				}
				
				return rangeSq;
			}
		}
		
		
		/// <summary>
		/// Recursive segment test. A box the segment misses returns false before anything else; a
		/// leaf asks the callback about each item; an inner node tries the child nearer the start
		/// point first and stops at the first true.
		/// </summary>
		public virtual   bool _raycast(int q1X, int q1Y, int q2X, int q2Y, global::rambo.battle.BVHNode objNode, global::haxe.lang.Function callback)
		{
			unchecked 
			{
				// Despite the names, w and h hold maxX and maxY, not sizes, so halfW and halfH
				// below come out as the full width and height.
				int x = objNode.minX;
				int y = objNode.minY;
				int w = objNode.maxX;
				int h = objNode.maxY;
				// The full vector from start to end; its absolute components enter the extent sums
				// in the test below.
				int dirX = q2X - q1X;
				int dirY = q2Y - q1Y;
				// Everything is scaled by 2 so centers stay integers: halfW is twice the half
				// width, and t1 is twice the offset from box center to segment midpoint. For box x
				// 0..10 and a segment from x -5 to 15, t1X = -10 + 20 - 10 = 0.
				int halfW = ( w - x );
				int halfH = ( h - y );
				int t1X = ( ( ( ( ( q1X * 2 ) ) + dirX ) ) - ( ( x + w ) ) );
				int t1Y = ( ( ( ( ( q1Y * 2 ) ) + dirY ) ) - ( ( y + h ) ) );
				double dirXAbs = global::System.Math.Abs(((double) (dirX) ));
				double dirYAbs = global::System.Math.Abs(((double) (dirY) ));
				// Separating-axis test in doubled units: the segment misses if along X or Y the
				// midpoint offset reaches the summed extents, or if the box lies wholly on one
				// side of the segment's line (the cross product check). Example: box 0..10 square
				// and segment (12,5) to (20,5) give |22| >= 10 + 8, a miss. Because of >=, a
				// segment that only touches an edge also counts as a miss.
				if ((( ( ( global::System.Math.Abs(((double) (t1X) )) >= ( ( halfW + dirXAbs ) ) ) ) || ( ( ( global::System.Math.Abs(((double) (t1Y) )) >= ( ( halfH + dirYAbs ) ) ) ) ) ) || ( ( global::System.Math.Abs(((double) ( ( ( dirX * t1Y ) ) - ( ( dirY * t1X ) ) )) ) >= ( ( ( halfW * dirYAbs ) ) + ( ( halfH * dirXAbs ) ) ) ) )))
				{
					return false;
				}
				
				// Leaf: the callback gets each item index; any truthy result ends the whole
				// raycast with true.
				if ((((int) (( ( objNode.end - objNode.begin ) )) <= this.leafSize)))
				{
					int i = objNode.begin;
					int n = objNode.end;
					while ((i < n))
					{
						if (global::haxe.lang.Runtime.toBool(callback.__hx_invoke1_o(((double) (( (int[])((int[])(this.ids)) )[i++]) ), global::haxe.lang.Runtime.undefined)))
						{
							return true;
						}
						
					}
					
					// No item in this leaf was accepted, so the caller goes on to the sibling
					// subtree.
					return false;
				}
				
				// Children are ordered by squared distance from the segment start to their boxes,
				// the same measure _query uses, so a box containing the start (distance 0) is
				// tried before one that doesn't. The end point plays no part in this order.
				global::rambo.battle.BVHNode left = ((global::rambo.battle.BVHNode[]) (this.tree) )[((int) (objNode.left) )];
				global::rambo.battle.BVHNode right = ((global::rambo.battle.BVHNode[]) (this.tree) )[((int) (objNode.right) )];
				int leftDistSq = 0;
				int rightDistSq = 0;
				if ((q1X < left.minX))
				{
					int v = ( left.minX - q1X );
					leftDistSq = ( v * v );
				}
				else if ((q1X > left.maxX))
				{
					int v1 = ( q1X - left.maxX );
					leftDistSq = ( v1 * v1 );
				}
				
				if ((q1Y < left.minY))
				{
					int v2 = ( left.minY - q1Y );
					leftDistSq = ( leftDistSq + ( v2 * v2 ) );
				}
				else if ((q1Y > left.maxY))
				{
					int v3 = ( q1Y - left.maxY );
					leftDistSq = ( leftDistSq + ( v3 * v3 ) );
				}
				
				if ((q1X < right.minX))
				{
					int v4 = ( right.minX - q1X );
					rightDistSq = ( v4 * v4 );
				}
				else if ((q1X > right.maxX))
				{
					int v5 = ( q1X - right.maxX );
					rightDistSq = ( v5 * v5 );
				}
				
				if ((q1Y < right.minY))
				{
					int v6 = ( right.minY - q1Y );
					rightDistSq = ( rightDistSq + ( v6 * v6 ) );
				}
				else if ((q1Y > right.maxY))
				{
					int v7 = ( q1Y - right.maxY );
					rightDistSq = ( rightDistSq + ( v7 * v7 ) );
				}
				
				// A true from the first child returns at once and the second is never visited;
				// both are tried only when the first finds nothing. A tie goes to the right child
				// first.
				if ((leftDistSq < rightDistSq))
				{
					if (this._raycast(q1X, q1Y, q2X, q2Y, left, callback))
					{
						return true;
					}
					
					return this._raycast(q1X, q1Y, q2X, q2Y, right, callback);
				}
				else
				{
					if (this._raycast(q1X, q1Y, q2X, q2Y, right, callback))
					{
						return true;
					}
					
					return this._raycast(q1X, q1Y, q2X, q2Y, left, callback);
				}
				
			}
		}

        /// <summary>
        /// leafSize is the only field taking numeric writes; the arrays are set through
        /// __hx_setField.
        /// </summary>
        public override double __hx_setField_f(string field, int hash, double value, bool handleProperties)
        {
            unchecked
            {
                switch (hash)
                {
                    case ((int)(1139406719)):
                        {
                            this.leafSize = ((int)(value));
                            return value;
                        }

                    default:
                        {
                            return base.__hx_setField_f(field, hash, value, handleProperties);
                        }

                }

            }
        }

        public override object __hx_setField(string field, int hash, object value, bool handleProperties)
        {
            unchecked
            {
                switch (hash)
                {
                    case ((int)(1292081502)):
                        {
                            this.tree = ((global::rambo.battle.BVHNode[])(value));
                            return value;
                        }

                    case ((int)(5243960)):
                        {
                            this.ids = ((int[])(value));
                            return value;
                        }

                    case ((int)(1139406719)):
                        {
                            this.leafSize = ((int)(global::haxe.lang.Runtime.toInt(value)));
                            return value;
                        }

                    default:
                        {
                            return base.__hx_setField(field, hash, value, handleProperties);
                        }

                }

            }
        }

        /// <summary>
        /// Method names map to new Closures bound to this tree, raycast and queryExt among them,
        /// while the three fields are returned directly.
        /// </summary>
        public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
        {
            unchecked
            {
                switch (hash)
                {
                    case ((int)(979579305)):
                        {
                            return new global::haxe.lang.Closure(this, "raycast", 979579305);
                        }

                    case ((int)(377278073)):
                        {
                            return new global::haxe.lang.Closure(this, "queryExt", 377278073);
                        }

                    case ((int)(1575652104)):
                        {
                            return new global::haxe.lang.Closure(this, "query", 1575652104);
                        }

                    case ((int)(988470062)):
                        {
                            return new global::haxe.lang.Closure(this, "build", 988470062);
                        }

                    case ((int)(1947962154)):
                        {
                            return new global::haxe.lang.Closure(this, "_raycast", 1947962154);
                        }

                    case ((int)(1578288600)):
                        {
                            return new global::haxe.lang.Closure(this, "_queryExt", 1578288600);
                        }

                    case ((int)(1506923081)):
                        {
                            return new global::haxe.lang.Closure(this, "_query", 1506923081);
                        }

                    case ((int)(919741039)):
                        {
                            return new global::haxe.lang.Closure(this, "_build", 919741039);
                        }

                    case ((int)(1292081502)):
                        {
                            return this.tree;
                        }

                    case ((int)(5243960)):
                        {
                            return this.ids;
                        }

                    case ((int)(1139406719)):
                        {
                            return this.leafSize;
                        }

                    default:
                        {
                            return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
                        }

                }

            }
        }

        public override double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties)
        {
            unchecked
            {
                switch (hash)
                {
                    case ((int)(1139406719)):
                        {
                            return ((double)(this.leafSize));
                        }

                    default:
                        {
                            return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
                        }

                }

            }
        }

        /// <summary>
        /// Dispatch by hash with positional dynargs; raycast and _raycast return their bool boxed,
        /// queryExt and _queryExt their int, and build and _build break out to return null.
        /// </summary>
        public override object __hx_invokeField(string field, int hash, global::haxe.root.Array dynargs)
        {
            unchecked
            {
                switch (hash)
                {
                    case ((int)(979579305)):
                        {
                            return this.raycast(((int)(global::haxe.lang.Runtime.toInt(dynargs.__get(0)))), ((int)(global::haxe.lang.Runtime.toInt(dynargs.__get(1)))), ((int)(global::haxe.lang.Runtime.toInt(dynargs.__get(2)))), ((int)(global::haxe.lang.Runtime.toInt(dynargs.__get(3)))), ((global::haxe.lang.Function)(dynargs.__get(4))));
                        }

                    case ((int)(377278073)):
                        {
                            return this.queryExt(((int)(global::haxe.lang.Runtime.toInt(dynargs.__get(0)))), ((int)(global::haxe.lang.Runtime.toInt(dynargs.__get(1)))), ((int)(global::haxe.lang.Runtime.toInt(dynargs.__get(2)))), ((global::haxe.lang.Function)(dynargs.__get(3))), ((global::haxe.lang.Function)(dynargs.__get(4))));
                        }

                    case ((int)(1575652104)):
                        {
                            return this.query(((int)(global::haxe.lang.Runtime.toInt(dynargs.__get(0)))), ((int)(global::haxe.lang.Runtime.toInt(dynargs.__get(1)))), ((int)(global::haxe.lang.Runtime.toInt(dynargs.__get(2)))), ((global::haxe.lang.Function)(dynargs.__get(3))));
                        }

                    case ((int)(988470062)):
                        {
                            this.build(((global::rambo.battle.entities.MapObject[])(dynargs.__get(0))));
                            break;
                        }

                    case ((int)(1947962154)):
                        {
                            return this._raycast(((int)(global::haxe.lang.Runtime.toInt(dynargs.__get(0)))), ((int)(global::haxe.lang.Runtime.toInt(dynargs.__get(1)))), ((int)(global::haxe.lang.Runtime.toInt(dynargs.__get(2)))), ((int)(global::haxe.lang.Runtime.toInt(dynargs.__get(3)))), ((global::rambo.battle.BVHNode)(dynargs.__get(4))), ((global::haxe.lang.Function)(dynargs.__get(5))));
                        }

                    case ((int)(1578288600)):
                        {
                            return this._queryExt(((int)(global::haxe.lang.Runtime.toInt(dynargs.__get(0)))), ((int)(global::haxe.lang.Runtime.toInt(dynargs.__get(1)))), ((int)(global::haxe.lang.Runtime.toInt(dynargs.__get(2)))), ((global::rambo.battle.BVHNode)(dynargs.__get(3))), ((global::haxe.lang.Function)(dynargs.__get(4))), ((global::haxe.lang.Function)(dynargs.__get(5))));
                        }

                    case ((int)(1506923081)):
                        {
                            return this._query(((int)(global::haxe.lang.Runtime.toInt(dynargs.__get(0)))), ((int)(global::haxe.lang.Runtime.toInt(dynargs.__get(1)))), ((int)(global::haxe.lang.Runtime.toInt(dynargs.__get(2)))), ((global::rambo.battle.BVHNode)(dynargs.__get(3))), ((global::haxe.lang.Function)(dynargs.__get(4))));
                        }

                    case ((int)(919741039)):
                        {
                            this._build(((global::rambo.battle.entities.MapObject[])(dynargs.__get(0))), ((int)(global::haxe.lang.Runtime.toInt(dynargs.__get(1)))), ((int)(global::haxe.lang.Runtime.toInt(dynargs.__get(2)))), ((int)(global::haxe.lang.Runtime.toInt(dynargs.__get(3)))));
                            break;
                        }

                    default:
                        {
                            return base.__hx_invokeField(field, hash, dynargs);
                        }

                }

                // Only build and _build reach here, as every other case returns.
                return default(object);
            }
        }

        /// <summary>
        /// Same three field names as the MapItem tree, followed by the base class's list.
        /// </summary>
        public override void __hx_getFields(global::haxe.root.Array baseArr)
        {
            unchecked
            {
                baseArr.push("tree");
                baseArr.push("ids");
                baseArr.push("leafSize");
                base.__hx_getFields(baseArr);
            }
        }

    }
}
