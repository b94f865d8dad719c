/*
 * Holds a clan join request's message and user name, read once from a dynamic record and then
 * updated by path-based change dispatch. Dispatch pops one path segment: a matching leaf field is
 * converted to a string, stored and announced through its change event, while an unknown segment
 * is reported as unhandled.
 */
using System;
using elravan.clientapi;
using System.Collections.Generic;
using haxe.lang;

namespace lanvetor.rambo.clanData
{
	public class ClanJoinRequest : IDispatcher
	{
		
		public ClanJoinRequest(object  @value)
		{
			this._message = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(@value, "message", 437335495, true));
			this._userName = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(@value, "userName", 197440054, true));
		}
		
		
		protected string _message;
		
		protected string _userName;
		
		public event Action<string> messageChanged;
		
		public event Action<string> userNameChanged;
		
		public string message
		{
			get
			{
				return this._get_message();
			}
		}
		
		
		public string userName
		{
			get
			{
				return this._get_userName();
			}
		}
		
		
		protected string _get_message()
		{
			return this._message;
		}
		
		
		protected string _get_userName()
		{
			return this._userName;
		}
		
		
		public virtual bool Dispatch(Stack<string > path, object  value)
		{
			string step = path.Pop();
			// A path longer than one segment cannot address these string fields, so such paths
			// throw instead of being ignored.
			bool more = path.Count > 0;
			switch (step)
			{
				
				case "message":
				{
					if (!more)
					{
						this._message = global::haxe.lang.Runtime.toString(((object) (value) ));
						if (messageChanged != default(Action<string>))
						{
							this.messageChanged(this._message);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: message");
					}
					
					break;
				}
				
				
				case "userName":
				{
					if (!more)
					{
						this._userName = global::haxe.lang.Runtime.toString(((object) (value) ));
						if (userNameChanged != default(Action<string>))
						{
							this.userNameChanged(this._userName);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: userName");
					}
					
					break;
				}
				
				
				default:
				{
					// Restoring the segment leaves the stack exactly as received, so a caller that
					// gets false can route the same path elsewhere.
					path.Push(step);
					return false;
				}
				
			}
			
			return true;
		}
		
		
		private static System.Collections.Generic.Dictionary<string, int> __hx_reflections;
	}
}
