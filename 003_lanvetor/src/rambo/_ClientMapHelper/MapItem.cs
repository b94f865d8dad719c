using haxe.lang;
using haxe.root;

namespace rambo._ClientMapHelper {
	public class MapItem {
		/// <summary>
		/// size is given in cells and is stored in units of 8 per cell.
		/// </summary>
		public MapItem(int id, int size, int x, int y) {
			{
				this.id = id;
				this.size = size * 8;
				this.x = int.MinValue;
				this.move(x, y);
			}
		}
		
		
		public int id;
		public int posX;
		public int posY;
		public int minX;
		public int minY;
		public int maxX;
		public int maxY;
		public int x;
		public int y;
		public int size;
		public void move(int x, int y) {
			// A move to the same cell changes nothing. The constructor starts x off every cell, so
			// the first move always sets the bounds.
			if (x == this.x && y == this.y) {
				return;
			}
			
			this.x = x;
			this.y = y;
			// For a 2-cell item at (3,5): size 16 and half size 8 give a centre at (32,48) and
			// bounds from (28,44) to (36,52), each side set in by 4.
			int realSize = this.size / 2;
			this.posX = x * 8 + realSize;
			this.posY = y * 8 + realSize;
			this.minX = this.posX - realSize + 4;
			this.minY = this.posY - realSize + 4;
			this.maxX = this.posX + realSize - 4;
			this.maxY = this.posY + realSize - 4;
		}
		
	}
}
