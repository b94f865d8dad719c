/*
 * Holds a clan war invitation's clan id and expiry time, read from a dynamic record and updated by
 * path-based change dispatch. Dispatch handles only single-segment paths naming one of the two
 * fields, storing the converted value and raising its change event. Other segments are pushed back
 * with a false result.
 */
using System;
using elravan.clientapi;
using System.Collections.Generic;
using haxe.lang;

namespace lanvetor.rambo.clanData
{
	public class ClanWarInvitation : IDispatcher
	{
		
		public ClanWarInvitation(object  @value)
		{
			this._clanId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(@value, "clanId", 84724049, true));
			// expireTime is kept as a double with no truncation, both here and in Dispatch.
			this._expireTime = global::haxe.lang.Runtime.getField_f(@value, "expireTime", 1189599116, true);
		}
		
		
		protected string _clanId;
		
		protected double _expireTime;
		
		public event Action<string> clanIdChanged;
		
		public event Action<double> expireTimeChanged;
		
		public string clanId
		{
			get
			{
				return this._get_clanId();
			}
		}
		
		
		public double expireTime
		{
			get
			{
				return this._get_expireTime();
			}
		}
		
		
		protected string _get_clanId()
		{
			return this._clanId;
		}
		
		
		protected double _get_expireTime()
		{
			return this._expireTime;
		}
		
		
		public virtual bool Dispatch(Stack<string > path, object  value)
		{
			string step = path.Pop();
			// Any segment left below a known field name makes the path invalid for these scalar
			// fields and leads to an exception.
			bool more = path.Count > 0;
			switch (step)
			{
				
				case "clanId":
				{
					if (!more)
					{
						this._clanId = global::haxe.lang.Runtime.toString(((object) (value) ));
						if (clanIdChanged != default(Action<string>))
						{
							this.clanIdChanged(this._clanId);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: clanId");
					}
					
					break;
				}
				
				
				case "expireTime":
				{
					if (!more)
					{
						this._expireTime = global::haxe.lang.Runtime.toDouble(value);
						if (expireTimeChanged != default(Action<double>))
						{
							this.expireTimeChanged(this._expireTime);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: expireTime");
					}
					
					break;
				}
				
				
				default:
				{
					path.Push(step);
					return false;
				}
				
			}
			
			// True signals that this object consumed the segment.
			return true;
		}
		
		
		private static System.Collections.Generic.Dictionary<string, int> __hx_reflections;
	}
}
