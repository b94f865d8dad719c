/*
 * Read-only query result holding a count and a cost table: the constructor copies every field of
 * the dynamic cost object into a Dictionary from field name to int, and reads count as a double
 * truncated to int. It has no Dispatch or change events, so values stay as built.
 */
using System;
using System.Collections.Generic;
using haxe.root;
using haxe.lang;
namespace lanvetor.rambo.queries
{
	/// <summary>
	/// ReturnType_calculateClanWarUnitRecruit
	/// </summary>
	public  class ReturnType_calculateClanWarUnitRecruit
	{
		public ReturnType_calculateClanWarUnitRecruit(object value)
      {
        { object __temp___this425 = Runtime.getField(value, "cost", 1103412813, true); System.Collections.Generic.Dictionary<string, int> __temp_o425 = new System.Collections.Generic.Dictionary<string, int>();
              {
                int _g2 = 0;
                // Iterates the cost object's field names by index, so a cost object with fields
                // gold and wood yields two dictionary entries.
                haxe.root.Array _g3 = Reflect.fields(__temp___this425);
                while (_g2 < _g3.length)
                {
                  string key = Runtime.toString(_g3.__get(_g2));
                    _g2 = _g2 + 1;
                  __temp_o425[key] = Runtime.toInt(Reflect.field(__temp___this425, key));
                }
              } _cost = __temp_o425; }
      
        _count = ((int) (Runtime.getField_f(value, "count", 1248019663, true)) );
      
      }
		
		protected System.Collections.Generic.Dictionary<string, int> _cost;
		
		protected int _count;
		
		public int count { get {
				return this._get_count();
			} }
		
		public System.Collections.Generic.Dictionary<string, int> cost { get {
				return this._get_cost();
			} }
		
		protected System.Collections.Generic.Dictionary<string, int> _get_cost()
		{
			return this._cost;
		}
		
		
		protected int _get_count()
		{
			return this._count;
		}
		
	}
}
