/*
 * Filters the candidates of the BVH query in getItemsInRadius. It carries the result list, the
 * query center, the squared range and the helper whose items array it reads, and it is invoked
 * with one candidate index per call.
 */
using haxe.root;

namespace rambo {
	public class ClientMapHelper_getItemsInRadius_104__Fun : haxe.lang.Function {
		public ClientMapHelper_getItemsInRadius_104__Fun(global::haxe.root.Array<object> result1, int rangeSq, int posY, int posX, global::rambo.ClientMapHelper _gthis) : base(1, 1) {
			#line 60 "rambo/ClientMapHelper.hx"
			this.result1 = result1;
			#line 58 "rambo/ClientMapHelper.hx"
			this.rangeSq = rangeSq;
			#line 54 "rambo/ClientMapHelper.hx"
			this.posY = posY;
			#line 53 "rambo/ClientMapHelper.hx"
			this.posX = posX;
			#line 60 "rambo/ClientMapHelper.hx"
			this._gthis = _gthis;
		}
		
		
		public global::haxe.root.Array<object> result1;
		
		public int rangeSq;
		
		public int posY;
		
		public int posX;
		
		public global::rambo.ClientMapHelper _gthis;
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			#line 60 "rambo/ClientMapHelper.hx"
			// The index may arrive either as a double or as a boxed value; the undefined marker
			// selects the double.
			int i = ((__fn_dyn1 == haxe.lang.Runtime.undefined) ? ((int) (__fn_float1) ) : global::haxe.lang.Runtime.toInt(__fn_dyn1));
			#line 61 "rambo/ClientMapHelper.hx"
			rambo._ClientMapHelper.MapItem item = this._gthis.items[i];
			#line 62 "rambo/ClientMapHelper.hx"
			int dx = ((int) ((item.posX - ((int) (this.posX) )) ) );
			#line 63 "rambo/ClientMapHelper.hx"
			int dy = ((int) ((item.posY - ((int) (this.posY) )) ) );
			#line 65 "rambo/ClientMapHelper.hx"
			// The test is inclusive, so an item exactly at the range edge is kept.
			if ((((dx * dx) + (dy * dy) ) <= this.rangeSq )) {
				#line 66 "rambo/ClientMapHelper.hx"
				this.result1.push(item.id);
			}
			
			#line 58 "rambo/ClientMapHelper.hx"
			// Each call returns rangeSq as a double, whether or not the item matched.
			return ((double) (((int) (this.rangeSq) )) );
		}
		
		
	}
}
