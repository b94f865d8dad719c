/*
 * Holds one reward choice read from a dynamic object, where each of five parts (chest, hero boost
 * consumable, hero parts, a random hero part count and resource) is optional and stays null when
 * its field is missing. Updates arrive through Dispatch as a stack of path keys whose top names a
 * part. With no keys left, that part is replaced and its change event raised; otherwise the rest
 * of the path goes to the part's own Dispatch, so one path can reach a count or id two levels
 * down.
 */
using System;
using System.Collections.Generic;
using elravan.clientapi;
using haxe.root;
using haxe.lang;
namespace lanvetor.rambo.prizeReward
{
	/// <summary>
	/// PrizeReward_choice
	/// </summary>
	public  class PrizeReward_choice : IDispatcher
	{
		/// <summary>
		/// Each part is read only when Reflect.hasField finds it, so absent keys leave the field
		/// null, and randomHeroParts stays an empty nullable int rather than 0.
		/// </summary>
		public PrizeReward_choice(object value)
      {
        if (Reflect.hasField(value, "chest"))
        {
          _chest = new lanvetor.rambo.prizeReward.PrizeReward_choice_chest(Runtime.getField(value, "chest", 1169598145, true));
        }
      
        if (Reflect.hasField(value, "heroBoostConsumable"))
        {
          _heroBoostConsumable = new lanvetor.rambo.prizeReward.PrizeReward_choice_heroBoostConsumable(Runtime.getField(value, "heroBoostConsumable", 1380487884, true));
        }
      
        if (Reflect.hasField(value, "heroParts"))
        {
          _heroParts = new lanvetor.rambo.prizeReward.PrizeReward_choice_heroParts(Runtime.getField(value, "heroParts", 2041093830, true));
        }
      
        if (Reflect.hasField(value, "randomHeroParts"))
        {
          _randomHeroParts = ((int) (Runtime.toInt(Runtime.getField(value, "randomHeroParts", 517440579, true))) );
        }
      
        if (Reflect.hasField(value, "resource"))
        {
          _resource = new lanvetor.rambo.prizeReward.PrizeReward_choice_resource(Runtime.getField(value, "resource", 312499406, true));
        }
      
      }
		
		/// <summary>
		/// Change events fire only after a whole-part dispatch, carrying the new value, which may
		/// be null; nested updates raise the part's own events instead.
		/// </summary>
		public event Action<int?> randomHeroPartsChanged;
		
		public event Action<PrizeReward_choice_chest> chestChanged;
		
		public event Action<PrizeReward_choice_heroBoostConsumable> heroBoostConsumableChanged;
		
		public event Action<PrizeReward_choice_heroParts> heroPartsChanged;
		
		public event Action<PrizeReward_choice_resource> resourceChanged;
		
		protected lanvetor.rambo.prizeReward.PrizeReward_choice_chest _chest;
		
		protected lanvetor.rambo.prizeReward.PrizeReward_choice_heroBoostConsumable _heroBoostConsumable;
		
		protected lanvetor.rambo.prizeReward.PrizeReward_choice_heroParts _heroParts;
		
		protected int? _randomHeroParts;
		
		protected lanvetor.rambo.prizeReward.PrizeReward_choice_resource _resource;
		
		public lanvetor.rambo.prizeReward.PrizeReward_choice_chest chest { get {
				return this._get_chest();
			} }
		
		public lanvetor.rambo.prizeReward.PrizeReward_choice_heroBoostConsumable heroBoostConsumable { get {
				return this._get_heroBoostConsumable();
			} }
		
		public lanvetor.rambo.prizeReward.PrizeReward_choice_heroParts heroParts { get {
				return this._get_heroParts();
			} }
		
		public int? randomHeroParts { get {
				return this._get_randomHeroParts();
			} }
		
		public lanvetor.rambo.prizeReward.PrizeReward_choice_resource resource { get {
				return this._get_resource();
			} }
		
		/// <summary>
		/// Returns true when the popped key names a part, and false with the key pushed back when
		/// it does not. Example: a stack with chest on top and count beneath pops chest, sees one
		/// key left and hands the stack to chest.Dispatch, which pops count and stores the value
		/// there.
		/// </summary>
		public virtual bool Dispatch(Stack<string> path, object value)
		{
			// The path must hold at least one key, since Stack.Pop throws
			// InvalidOperationException on an empty stack.
			string __temp_key63 = path.Pop();
			bool __temp_hasNext61 = ( path.Count > 0 );
			switch (__temp_key63)
			{
				case "chest":
				{
					if (! __temp_hasNext61)
					{
						// A null value clears the part; any other value builds a fresh part
						// object, so handlers attached to the old part's events are not carried
						// over.
						this._chest = ((value == null)) ? ((PrizeReward_choice_chest)(null) ) : new PrizeReward_choice_chest(value);
						if (chestChanged != null)
						{
							this.chestChanged(this._chest);
						}
						
					}
					else
					{
						// A deeper path needs the part to exist already, or this call throws
						// NullReferenceException; the nested return value is not checked, so true
						// is returned either way.
						this.chest.Dispatch(path, value);
					}
					
					break;
				}
				
				
				case "heroBoostConsumable":
				{
					if (! __temp_hasNext61)
					{
						this._heroBoostConsumable = ((value == null)) ? ((PrizeReward_choice_heroBoostConsumable)(null) ) : new PrizeReward_choice_heroBoostConsumable(value);
						if (heroBoostConsumableChanged != null)
						{
							this.heroBoostConsumableChanged(this._heroBoostConsumable);
						}
						
					}
					else
					{
						this.heroBoostConsumable.Dispatch(path, value);
					}
					
					break;
				}
				
				
				case "heroParts":
				{
					if (! __temp_hasNext61)
					{
						this._heroParts = ((value == null)) ? ((PrizeReward_choice_heroParts)(null) ) : new PrizeReward_choice_heroParts(value);
						if (heroPartsChanged != null)
						{
							this.heroPartsChanged(this._heroParts);
						}
						
					}
					else
					{
						this.heroParts.Dispatch(path, value);
					}
					
					break;
				}
				
				
				case "randomHeroParts":
				{
					if (! __temp_hasNext61)
					{
						this._randomHeroParts = ((value == null)) ? (( int? )(null) ) : ((int) (Runtime.toInt(value)) );
						if (randomHeroPartsChanged != null)
						{
							this.randomHeroPartsChanged(this._randomHeroParts);
						}
						
					}
					else
					{
						// randomHeroParts is a number with no sub-fields, so a longer path throws
						// instead of returning false.
						throw new System.Exception("Invalid change dispatch: randomHeroParts");
					}
					
					break;
				}
				
				
				case "resource":
				{
					if (! __temp_hasNext61)
					{
						this._resource = ((value == null)) ? ((PrizeReward_choice_resource)(null) ) : new PrizeReward_choice_resource(value);
						if (resourceChanged != null)
						{
							this.resourceChanged(this._resource);
						}
						
					}
					else
					{
						this.resource.Dispatch(path, value);
					}
					
					break;
				}
				
				
				default:
				{
					// Pushing the key back leaves the caller's stack as it was, letting another
					// dispatcher try the same path.
					path.Push(__temp_key63);
					return false;
				}
				
			}
			
			return true;
		}
		
		
		protected lanvetor.rambo.prizeReward.PrizeReward_choice_chest _get_chest()
		{
			return this._chest;
		}
		
		
		protected lanvetor.rambo.prizeReward.PrizeReward_choice_heroBoostConsumable _get_heroBoostConsumable()
		{
			return this._heroBoostConsumable;
		}
		
		
		protected lanvetor.rambo.prizeReward.PrizeReward_choice_heroParts _get_heroParts()
		{
			return this._heroParts;
		}
		
		
		protected int? _get_randomHeroParts()
		{
			return this._randomHeroParts;
		}
		
		
		protected lanvetor.rambo.prizeReward.PrizeReward_choice_resource _get_resource()
		{
			return this._resource;
		}
		
	}
}
