/*
 * Detects when a new daily session has started and records it in context.storage.
 * updateDailySession derives a boundary from self.sessionStartTime, self.tzOffset and the defs
 * value commonVariables.globalUpdateTimeOffset. Once time reaches that boundary, the start time
 * moves to time and self.dailySession grows by one. context must be set through the public
 * constructor before any call, and the __hx_* overrides expose context and the method to dynamic
 * access by name hash.
 */
using System;
namespace rambo.modules
{
	public class TimeZoneModule : global::haxe.lang.HxObject
	{
		
		public global::rambo.Context context;
		
		
		public TimeZoneModule(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public TimeZoneModule(global::rambo.Context context)
		{
			global::rambo.modules.TimeZoneModule.__hx_ctor_rambo_modules_TimeZoneModule(this, context);
		}
		
		
		/// <summary>
		/// The EmptyObject constructor skips this and leaves context null.
		/// </summary>
		public static void __hx_ctor_rambo_modules_TimeZoneModule(global::rambo.modules.TimeZoneModule __hx_this, global::rambo.Context context)
		{
			__hx_this.context = context;
		}
		
		
		public virtual void updateDailySession(double time)
		{
			object sessionStartValue = this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "sessionStartTime"}));
			if (sessionStartValue == null)
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/TimeZoneModule.hx:40: characters 35-84)");
			}
			
			double _sessionStartTime = global::haxe.lang.Runtime.toDouble(sessionStartValue);
			object tzOffsetValue = this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "tzOffset"}));
			// A missing tzOffset counts as 0, while a missing sessionStartTime or dailySession
			// throws.
			int _tzOffset = tzOffsetValue != null?global::haxe.lang.Runtime.toInt(tzOffsetValue):0;
			// The boundary is the start of the 8.64E+07-long period holding sessionStartTime +
			// tzOffset, shifted back by tzOffset and rounded by Floor(x + 0.5), plus one period
			// and globalUpdateTimeOffset. Example with both offsets 0: a start of 100,000,000
			// gives a period start of 86,400,000 and a boundary of 172,800,000, so earlier times
			// return with storage unchanged.
			if (System.Math.Floor((((_sessionStartTime + _tzOffset) - (((_sessionStartTime + _tzOffset) % 8.64E+07))) - _tzOffset) + 0.5) + 8.64E+07 + global::haxe.lang.Runtime.toDouble(this.context.defs._get(new global::haxe.root.Array<object>(new object[]{"commonVariables", "globalUpdateTimeOffset"}))) > time)
			{
				return;
			}
			
			// The start time is written first, so a missing dailySession throws after
			// sessionStartTime has already moved to time.
			this.context.storage._set(new global::haxe.root.Array<object>(new object[]{"self", "sessionStartTime"}), time);
			object dailySessionValue = this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "dailySession"}));
			if (dailySessionValue == null)
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/TimeZoneModule.hx:44: characters 25-70)");
			}
			
			int _dailySession = global::haxe.lang.Runtime.toInt(dailySessionValue);
			this.context.storage._set(new global::haxe.root.Array<object>(new object[]{"self", "dailySession"}), _dailySession + 1);
		}
		
		
		public override object __hx_setField(string field, int hash, object value, bool handleProperties)
		{
			unchecked 
			{
				switch (hash)
				{
					
					default:
					{
						return base.__hx_setField(field, hash, value, handleProperties);
					}
					
					
					// 427267567 is the hash this class matches for context, here and in
					// __hx_getField.
					case 427267567:
					{
						this.context = ((global::rambo.Context) (value) );
						return value;
					}
					
					
				}
				
			}
		}
		
		
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			unchecked 
			{
				switch (hash)
				{
					
					default:
					{
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
					}
					
					
					case 1094670374:
					{
						return new global::haxe.lang.Closure(this, "updateDailySession", 1094670374);
					}
					
					
					case 427267567:
					{
						return this.context;
					}
					
					
				}
				
			}
		}
		
		
		public override object __hx_invokeField(string field, int hash, global::haxe.root.Array dynargs)
		{
			unchecked 
			{
				switch (hash)
				{
					
					case 1094670374:
					{
						// The void call falls through to the null return at the end of the method.
						this.updateDailySession(global::haxe.lang.Runtime.toDouble(dynargs.__get(0)));
						break;
					}
					
					
					default:
					{
						return base.__hx_invokeField(field, hash, dynargs);
					}
					
					
				}
				
			}
			
			return default(object);
		}
		
		
		public override void __hx_getFields(global::haxe.root.Array<object> baseArr)
		{
			baseArr.push("context");
			base.__hx_getFields(baseArr);
		}
		
		
	}
}
