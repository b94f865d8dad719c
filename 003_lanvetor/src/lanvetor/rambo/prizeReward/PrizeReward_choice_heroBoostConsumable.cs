/*
 * Stores a hero boost consumable's count and id, built once from a dynamic object and kept up to
 * date by Dispatch, which sets one field per call and then raises its change event if anyone
 * subscribed.
 */
using System;
using System.Collections.Generic;
using elravan.clientapi;
using haxe.root;
using haxe.lang;
namespace lanvetor.rambo.prizeReward
{
	/// <summary>
	/// PrizeReward_choice_heroBoostConsumable
	/// </summary>
	public  class PrizeReward_choice_heroBoostConsumable : IDispatcher
	{
		public PrizeReward_choice_heroBoostConsumable(object value)
      {
        // Reading count as a double and casting truncates fractions, so 5.5 becomes 5; later
        // dispatches convert with Runtime.toInt instead.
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
		/// Pops a single key: count or id with nothing beneath is stored and reported, the same key
		/// with more keys beneath throws, and any other key goes back on the stack with false
		/// returned.
		/// </summary>
		public virtual bool Dispatch(Stack<string> path, object value)
		{
			string __temp_key65 = path.Pop();
			bool __temp_hasNext63 = ( path.Count > 0 );
			switch (__temp_key65)
			{
				case "count":
				{
					if (! __temp_hasNext63)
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
					if (! __temp_hasNext63)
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
					path.Push(__temp_key65);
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
