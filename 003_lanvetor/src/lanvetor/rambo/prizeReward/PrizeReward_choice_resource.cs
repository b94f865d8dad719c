/*
 * Keeps a resource choice's count and id, reading both from a dynamic object when built; Dispatch
 * then replaces either one from a single-key path and notifies countChanged or idChanged
 * subscribers.
 */
using System;
using System.Collections.Generic;
using elravan.clientapi;
using haxe.root;
using haxe.lang;
namespace lanvetor.rambo.prizeReward
{
	/// <summary>
	/// PrizeReward_choice_resource
	/// </summary>
	public  class PrizeReward_choice_resource : IDispatcher
	{
		public PrizeReward_choice_resource(object value)
      {
        // The int cast on the double value truncates, so a count of 10.8 becomes 10.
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
		/// A key of count or id must be the last one on the stack, or an exception is thrown; other
		/// keys are pushed back so the caller sees an unchanged stack and a false result.
		/// </summary>
		public virtual bool Dispatch(Stack<string> path, object value)
		{
			string __temp_key67 = path.Pop();
			bool __temp_hasNext65 = ( path.Count > 0 );
			switch (__temp_key67)
			{
				case "count":
				{
					if (! __temp_hasNext65)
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
					if (! __temp_hasNext65)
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
					path.Push(__temp_key67);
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
