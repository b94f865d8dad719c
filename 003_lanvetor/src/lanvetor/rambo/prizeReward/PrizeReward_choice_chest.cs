/*
 * Holds the count and id of a chest choice: the constructor reads both from a dynamic object, then
 * Dispatch overwrites one at a time and raises countChanged or idChanged for any subscriber.
 */
using System;
using System.Collections.Generic;
using elravan.clientapi;
using haxe.root;
using haxe.lang;
namespace lanvetor.rambo.prizeReward
{
	/// <summary>
	/// PrizeReward_choice_chest
	/// </summary>
	public  class PrizeReward_choice_chest : IDispatcher
	{
		public PrizeReward_choice_chest(object value)
      {
        // The count is fetched as a double and cast to int, which truncates toward zero, so 3.9
        // becomes 3.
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
		/// Both fields are leaves, so only a one-key path is accepted; a longer path under count or
		/// id throws, and an unknown key is pushed back with false returned.
		/// </summary>
		public virtual bool Dispatch(Stack<string> path, object value)
		{
			string __temp_key64 = path.Pop();
			bool __temp_hasNext62 = ( path.Count > 0 );
			switch (__temp_key64)
			{
				case "count":
				{
					if (! __temp_hasNext62)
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
					if (! __temp_hasNext62)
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
					path.Push(__temp_key64);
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
