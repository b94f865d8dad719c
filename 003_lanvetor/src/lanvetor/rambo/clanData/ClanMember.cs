/*
 * Holds one clan member's rating, role and user id, filled from a dynamic record and kept current
 * by path-based change dispatch. Dispatch pops the next segment. A known field with no further
 * segments is converted, stored and announced through its event, a known field with more segments
 * throws, and an unknown segment is pushed back with a false result.
 */
using System;
using elravan.clientapi;
using System.Collections.Generic;
using haxe.lang;

namespace lanvetor.rambo.clanData
{
	public class ClanMember : IDispatcher
	{
		
		public ClanMember(object  @value)
		{
			// getField_f yields a double, and the int cast truncates toward zero, so a rating of
			// 12.7 becomes 12.
			this._rating = ( ( int ) (global::haxe.lang.Runtime.getField_f(@value, "rating", 998913053, true)) );
			this._role = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(@value, "role", 1269754742, true));
			this._userId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(@value, "userId", 1106197254, true));
		}
		
		
		protected int _rating;
		
		protected string _role;
		
		protected string _userId;
		
		public event Action<int> ratingChanged;
		
		public event Action<string> roleChanged;
		
		public event Action<string> userIdChanged;
		
		public int rating
		{
			get
			{
				return this._get_rating();
			}
		}
		
		
		public string role
		{
			get
			{
				return this._get_role();
			}
		}
		
		
		public string userId
		{
			get
			{
				return this._get_userId();
			}
		}
		
		
		protected int _get_rating()
		{
			return this._rating;
		}
		
		
		protected string _get_role()
		{
			return this._role;
		}
		
		
		protected string _get_userId()
		{
			return this._userId;
		}
		
		
		public virtual bool Dispatch(Stack<string > path, object  value)
		{
			// Pop throws InvalidOperationException on an empty stack, so callers must pass at
			// least one segment.
			string step = path.Pop();
			bool more = path.Count > 0;
			switch (step)
			{
				
				case "rating":
				{
					if (!more)
					{
						this._rating = ( ( int ) (global::haxe.lang.Runtime.toInt(((object) (value) ))) );
						// The event fires on every leaf dispatch, even when the new rating equals
						// the old one, since no comparison is made.
						if (ratingChanged != default(Action<int>))
						{
							this.ratingChanged(this._rating);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: rating");
					}
					
					break;
				}
				
				
				case "role":
				{
					if (!more)
					{
						this._role = global::haxe.lang.Runtime.toString(((object) (value) ));
						if (roleChanged != default(Action<string>))
						{
							this.roleChanged(this._role);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: role");
					}
					
					break;
				}
				
				
				case "userId":
				{
					if (!more)
					{
						this._userId = global::haxe.lang.Runtime.toString(((object) (value) ));
						if (userIdChanged != default(Action<string>))
						{
							this.userIdChanged(this._userId);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: userId");
					}
					
					break;
				}
				
				
				default:
				{
					path.Push(step);
					return false;
				}
				
			}
			
			// True means the segment was consumed and handled here.
			return true;
		}
		
		
		private static System.Collections.Generic.Dictionary<string, int> __hx_reflections;
	}
}
