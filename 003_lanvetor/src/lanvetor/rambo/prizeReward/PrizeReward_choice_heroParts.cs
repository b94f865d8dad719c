/*
 * Carries the count and id of a hero parts choice, taken from a dynamic object at construction and
 * changed later through Dispatch, whose leaf updates are announced by countChanged and idChanged.
 */
using System;
using System.Collections.Generic;
using elravan.clientapi;
using haxe.root;
using haxe.lang;
namespace lanvetor.rambo.prizeReward
{
	/// <summary>
	/// PrizeReward_choice_heroParts
	/// </summary>
	public  class PrizeReward_choice_heroParts : IDispatcher
	{
		public PrizeReward_choice_heroParts(object value)
      {
        // count arrives as a double; the int cast drops any fraction, so 7.2 is stored as 7.
        _count = ((int) (Runtime.getField_f(value, "count", 1248019663, true)) );
      
        _id = Runtime.toString(Runtime.getField(value, "id", 23515, true));
      
      }
		
		public event Action<int> countChanged;
		
		public event Action<string> idChanged;
		
		protected int _count;
		
		protected string _id;
		
		public int count { get {
				return this._get_count();
			} }
		
		public string id { get {
				return this._get_id();
			} }
		
		/// <summary>
		/// Handles exactly one path key: a matching leaf with no deeper keys is replaced and its
		/// event raised, deeper keys under a leaf throw, and an unmatched key is restored before
		/// returning false.
		/// </summary>
		public virtual bool Dispatch(Stack<string> path, object value)
		{
			string __temp_key66 = path.Pop();
			bool __temp_hasNext64 = ( path.Count > 0 );
			switch (__temp_key66)
			{
				case "count":
				{
					if (! __temp_hasNext64)
					{
						this._count = Runtime.toInt(value);
						if (countChanged != null)
						{
							this.countChanged(this._count);
						}
						
					}
					else
					{
						throw new System.Exception("Invalid change dispatch: count");
					}
					
					break;
				}
				
				
				case "id":
				{
					if (! __temp_hasNext64)
					{
						this._id = Runtime.toString(value);
						if (idChanged != null)
						{
							this.idChanged(this._id);
						}
						
					}
					else
					{
						throw new System.Exception("Invalid change dispatch: id");
					}
					
					break;
				}
				
				
				default:
				{
					path.Push(__temp_key66);
					return false;
				}
				
			}
			
			return true;
		}
		
		
		protected int _get_count()
		{
			return this._count;
		}
		
		
		protected string _get_id()
		{
			return this._id;
		}
		
	}
}
