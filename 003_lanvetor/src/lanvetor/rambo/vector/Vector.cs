/*
 * Integer 2D point built from a dynamic object's x and y fields and kept current by Dispatch,
 * which converts the new value with Runtime.toInt, stores it, then raises xChanged or yChanged.
 */
using System;
using System.Collections.Generic;
using elravan.clientapi;
using haxe.root;
using haxe.lang;
namespace lanvetor.rambo.vector
{
	/// <summary>
	/// Vector
	/// </summary>
	public  class Vector : IDispatcher
	{
		public Vector(object value)
      {
        // Coordinates are read as doubles and cast to int, so 4.9 becomes 4 and -4.9 becomes -4.
        _x = ((int) (Runtime.getField_f(value, "x", 120, true)) );
      
        _y = ((int) (Runtime.getField_f(value, "y", 121, true)) );
      
      }
		
		public event Action<int> xChanged;
		
		public event Action<int> yChanged;
		
		protected int _x;
		
		protected int _y;
		
		public int x { get {
				return this._get_x();
			} }
		
		public int y { get {
				return this._get_y();
			} }
		
		/// <summary>
		/// Accepts only a single-key path: x or y followed by further keys throws, and any other
		/// key is pushed back before returning false.
		/// </summary>
		public virtual bool Dispatch(Stack<string> path, object value)
		{
			string __temp_key68 = path.Pop();
			bool __temp_hasNext66 = ( path.Count > 0 );
			switch (__temp_key68)
			{
				case "x":
				{
					if (! __temp_hasNext66)
					{
						this._x = Runtime.toInt(value);
						if (xChanged != null)
						{
							this.xChanged(this._x);
						}
						
					}
					else
					{
						throw new System.Exception("Invalid change dispatch: x");
					}
					
					break;
				}
				
				
				case "y":
				{
					if (! __temp_hasNext66)
					{
						this._y = Runtime.toInt(value);
						if (yChanged != null)
						{
							this.yChanged(this._y);
						}
						
					}
					else
					{
						throw new System.Exception("Invalid change dispatch: y");
					}
					
					break;
				}
				
				
				default:
				{
					path.Push(__temp_key68);
					return false;
				}
				
			}
			
			return true;
		}
		
		
		protected int _get_x()
		{
			return this._x;
		}
		
		
		protected int _get_y()
		{
			return this._y;
		}
		
	}
}
