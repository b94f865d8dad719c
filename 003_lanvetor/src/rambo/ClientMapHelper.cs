/*
 * Tracks map items on a grid for client-side range checks, keeping a flat array of MapItem values
 * alongside a BVH built from that array. Every add, move and remove changes the array and then
 * rebuilds the whole BVH, so the tree matches the array after each public mutation.
 * getItemsInRadius asks the BVH for candidates and has a callback object filter them by exact
 * squared distance. isItemInRadius does a linear lookup and a single distance test without
 * touching the BVH.
 */
using System;
using haxe.root;
using haxe.lang;


namespace rambo {
	
	
	public class ClientMapHelper {
		public ClientMapHelper() {
			#line 4 "rambo/ClientMapHelper.hx"
			// The BVH starts with a null argument and is filled only by the build calls in the
			// mutating methods; items starts empty.
			this.bvh = new rambo.battle.BVH_rambo__ClientMapHelper_MapItem(((object) (null) ));
			this.items = new rambo._ClientMapHelper.MapItem[0];
		}
		
		
		public rambo.battle.BVH_rambo__ClientMapHelper_MapItem bvh;
		
		public rambo._ClientMapHelper.MapItem[] items;
		
		/// <summary>
		/// Appends by copying into an array one element longer, so 3 items become 4 with the new
		/// one at index 3. Ids are not checked, so adding an existing id leaves two items with that
		/// id.
		/// </summary>
		public virtual void addItem(int id, int size, int x, int y) {
			#line 14 "rambo/ClientMapHelper.hx"
			rambo._ClientMapHelper.MapItem newItem = new rambo._ClientMapHelper.MapItem(id, size, x, y);
			rambo._ClientMapHelper.MapItem[] grown = new rambo._ClientMapHelper.MapItem[this.items.Length + 1];
			global::System.Array.Copy(this.items, 0, grown, 0, this.items.Length);
			grown[this.items.Length] = newItem;
			this.items = grown;
			this.bvh.build(this.items);
		}
		
		
		/// <summary>
		/// Moves every item whose id matches, not just the first, and rebuilds the BVH even when no
		/// item matched.
		/// </summary>
		public virtual void moveItem(int id, int x, int y) {
			#line 21 "rambo/ClientMapHelper.hx"
			{
				#line 21 "rambo/ClientMapHelper.hx"
				int index = 0;
				#line 21 "rambo/ClientMapHelper.hx"
				rambo._ClientMapHelper.MapItem[] current = this.items;
				#line 21 "rambo/ClientMapHelper.hx"
				while (( index < current.Length )) {
					#line 21 "rambo/ClientMapHelper.hx"
					rambo._ClientMapHelper.MapItem item = current[index];
					#line 21 "rambo/ClientMapHelper.hx"
					 ++ index;
					#line 22 "rambo/ClientMapHelper.hx"
					if ((item.id == id)) {
						#line 22 "rambo/ClientMapHelper.hx"
						item.move(x, y);
					}
					
				}
				
			}
			
			#line 25 "rambo/ClientMapHelper.hx"
			this.bvh.build(this.items);
		}
		
		
		/// <summary>
		/// Drops every item with the given id. A missing id leaves the contents unchanged but still
		/// triggers a rebuild.
		/// </summary>
		public virtual void removeItem(int id) {
			#line 28 "rambo/ClientMapHelper.hx"
			// Sized for every item and trimmed to the number kept once the copy is done.
			rambo._ClientMapHelper.MapItem[] newItems = new rambo._ClientMapHelper.MapItem[this.items.Length];
			int index = 0;
			{
				#line 30 "rambo/ClientMapHelper.hx"
				int i = 0;
				#line 30 "rambo/ClientMapHelper.hx"
				rambo._ClientMapHelper.MapItem[] current = this.items;
				#line 30 "rambo/ClientMapHelper.hx"
				while (( i < current.Length )) {
					#line 30 "rambo/ClientMapHelper.hx"
					rambo._ClientMapHelper.MapItem item = current[i];
					#line 30 "rambo/ClientMapHelper.hx"
					 ++ i;
					#line 31 "rambo/ClientMapHelper.hx"
					if ((item.id == id)) {
						#line 31 "rambo/ClientMapHelper.hx"
						continue;
					}
					
					#line 33 "rambo/ClientMapHelper.hx"
					newItems[index++] = item;
				}
				
			}
			
			#line 35 "rambo/ClientMapHelper.hx"
			// Trims the unused tail: 5 items with one match end with index 4 and a 4-element
			// array.
			global::System.Array.Resize(ref newItems, index);
			this.items = newItems;
			#line 36 "rambo/ClientMapHelper.hx"
			this.bvh.build(this.items);
		}
		
		
		public virtual int[] getItemsInRadius(int x, int y, int radius) {
			#line 40 "rambo/ClientMapHelper.hx"
			{
				#line 40 "rambo/ClientMapHelper.hx"
				ClientMapHelper self = this;
				#line 41 "rambo/ClientMapHelper.hx"
				// A radius of 0 skips the spatial query and returns the ids of all items in array
				// order.
				if ((radius == 0)) {
					#line 41 "rambo/ClientMapHelper.hx"
					int[] result = new int[this.items.Length];
					#line 45 "rambo/ClientMapHelper.hx"
					{
						#line 45 "rambo/ClientMapHelper.hx"
						int index = 0;
						#line 45 "rambo/ClientMapHelper.hx"
						int count = this.items.Length;
						#line 45 "rambo/ClientMapHelper.hx"
						while (( index < count )) {
							#line 45 "rambo/ClientMapHelper.hx"
							int i = index++;
							#line 46 "rambo/ClientMapHelper.hx"
							result[i] = this.items[i].id;
						}
						
					}
					
					#line 48 "rambo/ClientMapHelper.hx"
					return result;
				}
				
				#line 51 "rambo/ClientMapHelper.hx"
				global::haxe.root.Array<object> found = new global::haxe.root.Array<object>(new object[]{});
				#line 53 "rambo/ClientMapHelper.hx"
				// Grid coordinates become positions by multiplying by 8 and adding 4, so x = 3
				// gives 28. isItemInRadius uses the same mapping.
				int posX = ((int) (((x * 8) + 4) ));
				#line 54 "rambo/ClientMapHelper.hx"
				int posY = ((int) (((y * 8) + 4) ));
				#line 56 "rambo/ClientMapHelper.hx"
				// Integer division scales the radius, so 250 gives range 20 and rangeSq 400. Any
				// radius from 1 to 12 gives range 0, which keeps only items whose position equals
				// the query point.
				int range = ((int) (((radius * 8) / 100) ));
				#line 57 "rambo/ClientMapHelper.hx"
				int rangeSq = ((int) ((range * range) ) );
				#line 59 "rambo/ClientMapHelper.hx"
				// The callback receives item indices from the query and pushes the ids of items
				// within rangeSq into found.
				this.bvh.query(posX, posY, rangeSq, new global::rambo.ClientMapHelper_getItemsInRadius_104__Fun(found, rangeSq, posY, posX, self));
				#line 71 "rambo/ClientMapHelper.hx"
				int[] ids = new int[found.length];
				#line 72 "rambo/ClientMapHelper.hx"
				{
					#line 72 "rambo/ClientMapHelper.hx"
					int index = 0;
					#line 72 "rambo/ClientMapHelper.hx"
					int count = found.length;
					#line 72 "rambo/ClientMapHelper.hx"
					while (( index < count )) {
						#line 72 "rambo/ClientMapHelper.hx"
						int i = index++;
						#line 73 "rambo/ClientMapHelper.hx"
						// found holds boxed ids, so each one is converted back to int.
						ids[i] = global::haxe.lang.Runtime.toInt(found[i]);
					}
					
				}
				
				#line 75 "rambo/ClientMapHelper.hx"
				return ids;
			}
		}
		
		
		public virtual bool isItemInRadius(int id, int itemX, int itemY, int x, int y, int radius) {
			#line 79 "rambo/ClientMapHelper.hx"
			// A radius of 0 counts as in range and returns before the id is looked up, so an
			// unknown id does not throw here.
			if ((radius == 0)) {
				#line 80 "rambo/ClientMapHelper.hx"
				return true;
			}
			
			#line 83 "rambo/ClientMapHelper.hx"
			rambo._ClientMapHelper.MapItem item = default(rambo._ClientMapHelper.MapItem);
			#line 85 "rambo/ClientMapHelper.hx"
			{
				#line 85 "rambo/ClientMapHelper.hx"
				int index = 0;
				#line 85 "rambo/ClientMapHelper.hx"
				rambo._ClientMapHelper.MapItem[] current = this.items;
				#line 85 "rambo/ClientMapHelper.hx"
				while (( index < current.Length )) {
					#line 85 "rambo/ClientMapHelper.hx"
					rambo._ClientMapHelper.MapItem candidate = current[index];
					#line 85 "rambo/ClientMapHelper.hx"
					 ++ index;
					#line 86 "rambo/ClientMapHelper.hx"
					if ((candidate.id == id)) {
						#line 87 "rambo/ClientMapHelper.hx"
						item = candidate;
						#line 88 "rambo/ClientMapHelper.hx"
						break;
					}
					
				}
				
			}
			
			#line 91 "rambo/ClientMapHelper.hx"
			// Still holding the default value here means no item had the id.
			if ((item == default(global::rambo._ClientMapHelper.MapItem))) {
				#line 93 "rambo/ClientMapHelper.hx"
				throw global::haxe.lang.HaxeException.wrap(( "no such item " + global::haxe.lang.Runtime.toString(id) ));
			}
			
			#line 96 "rambo/ClientMapHelper.hx"
			int prevX = item.x;
			#line 97 "rambo/ClientMapHelper.hx"
			int prevY = item.y;
			#line 98 "rambo/ClientMapHelper.hx"
			// The item is moved to the given coordinates only to read its posX and posY. It is
			// then moved back, so its stored position ends unchanged and the BVH is not rebuilt.
			item.move(itemX, itemY);
			#line 100 "rambo/ClientMapHelper.hx"
			int range = ((int) (((radius * 8) / 100) ));
			#line 101 "rambo/ClientMapHelper.hx"
			int dx = ((int) ((item.posX - ((int) (((x * 8) + 4) ))) ) );
			#line 102 "rambo/ClientMapHelper.hx"
			int dy = ((int) ((item.posY - ((int) (((y * 8) + 4) ))) ) );
			#line 104 "rambo/ClientMapHelper.hx"
			item.move(prevX, prevY);
			#line 106 "rambo/ClientMapHelper.hx"
			// Compares squared distances, so no square root is needed. With range 20, dx 12 and dy
			// 16 give 144 + 256 = 400, which counts as in range.
			return ((dx * dx) + (dy * dy) ) <= ((range * range) );
		}
		
		
	}
	
	
}


#line default
