/*
 * Turns loosely typed Haxe runtime objects, such as parsed configuration data, into typed
 * read-only definition objects by reading named fields through haxe.lang.Runtime and Reflect.
 * Constructing a ContractDef builds the whole tree below it: each ContractLevelDef holds
 * dictionaries of ContractRewardCategory arrays, each category wraps a weight and a
 * ContractReward, and a ContractReward may carry a hero boost range, a HeroPartRewardDef and a
 * resource amount. ConsumablesRewardDef and ContractSettingsDef stand apart from that tree. Every
 * value is read once in a constructor, and each getter returns the stored field itself, so callers
 * share the same arrays and dictionaries and any change to them is seen by every holder.
 */
using System;
using haxe.lang;
namespace lanvetor.rambo.defData{
	
	
	/// <summary>
	/// Plain holder of one consumable reward entry whose id, count and random values are read once
	/// from the source object.
	/// </summary>
	public class ConsumablesRewardDef
	{
		public    ConsumablesRewardDef(object value){
			// getField_f yields a double, and the C# cast truncates toward zero, so a stored 2.9
			// becomes 2 and -1.5 becomes -1. The same cast is used for random below and for every
			// other int field in these classes.
			this._count = ((int) (global::haxe.lang.Runtime.getField_f(value, "count", 1248019663, true)) );
			this._id = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "id", 23515, true));
			this._random = ((int) (global::haxe.lang.Runtime.getField_f(value, "random", 932127235, true)) );
		}
		
		
		public   int random{
			get{ return this._get_random();}
		}
		
		
		public   string id{
			get{ return this._get_id();}
		}
		
		
		public   int count{
			get{ return this._get_count();}
		}
		
		
		protected   int _get_count(){
			return this._count;
		}

		
		protected   int _count;
		
		
		protected   string _get_id(){
			return this._id;
		}

		
		protected   string _id;
		
		
		protected   int _get_random(){
			return this._random;
		}

		
		protected   int _random;
		
	}
}


namespace lanvetor.rambo.defData{
	
	
	/// <summary>
	/// Root of a contract definition: an icon string plus one ContractLevelDef per entry of the
	/// source "levels" array, in source order.
	/// </summary>
	public class ContractDef
	{
		public    ContractDef(object value){
			this._icon = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "icon", 1169352569, true));
			global::haxe.root.Array levelValues = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(value, "levels", 609205871, true)) );
			// The loop tests the count and then decrements it, so for a length of 3 it fills
			// indices 2, 1 and 0 and ends at -1. The array therefore keeps the source order, and
			// an empty source array gives an empty, non-null array.
			int levelIndex = levelValues.length;
			global::lanvetor.rambo.defData.ContractLevelDef[] levelDefs = new global::lanvetor.rambo.defData.ContractLevelDef[levelIndex];
			while ((levelIndex-- > 0)){
				levelDefs[levelIndex] = new global::lanvetor.rambo.defData.ContractLevelDef(levelValues.__get(levelIndex));
			}
			
			this._levels = levelDefs;
		}
		
		
		public   global::lanvetor.rambo.defData.ContractLevelDef[] levels{
			get{ return this._get_levels();}
		}
		
		
		public   string icon{
			get{ return this._get_icon();}
		}
		
		
		protected   string _get_icon(){
			return this._icon;
		}

		
		protected   string _icon;
		
		
		protected   global::lanvetor.rambo.defData.ContractLevelDef[] _get_levels(){
			return this._levels;
		}

		
		protected   global::lanvetor.rambo.defData.ContractLevelDef[] _levels;
		
	}
}


namespace lanvetor.rambo.defData{
	
	
	/// <summary>
	/// One contract level, built from six source fields: base reward categories, cost, duration,
	/// optional reward categories, the optional reward count and optional reward urns. The
	/// dictionaries and arrays are built fresh here, and the getters return them without copying.
	/// </summary>
	public class ContractLevelDef
	{
		public    ContractLevelDef(object value){
			// The reward categories arrive as an object whose field names are keys and whose field
			// values are arrays of category objects, so they are walked by name through Reflect
			// rather than read as a fixed shape.
			object baseRewardsValue = global::haxe.lang.Runtime.getField(value, "baseRewardCategories", 546812252, true);
			global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.ContractRewardCategory[]> baseRewards = new global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.ContractRewardCategory[]>();
			{
				int fieldIndex = 0;
				// Each field name becomes one dictionary key. Dictionary.Add throws if a name
				// repeats, and an object with no fields gives an empty dictionary.
				global::haxe.root.Array fieldNames = global::haxe.root.Reflect.fields(baseRewardsValue);
				while ((fieldIndex < fieldNames.length)){
					string reward = global::haxe.lang.Runtime.toString(fieldNames.__get(fieldIndex));
					// The index is advanced before the body finishes, so the name already read is
					// the one used for the lookup below.
					++fieldIndex;
					global::haxe.root.Array categoryValues = ((global::haxe.root.Array) (global::haxe.root.Reflect.field(baseRewardsValue, reward)) );
					int categoryIndex = categoryValues.length;
					global::lanvetor.rambo.defData.ContractRewardCategory[] categories = new global::lanvetor.rambo.defData.ContractRewardCategory[categoryIndex];
					// Same descending fill as in ContractDef, so the categories under each key
					// keep their source order.
					while ((categoryIndex-- > 0)){
						categories[categoryIndex] = new global::lanvetor.rambo.defData.ContractRewardCategory(categoryValues.__get(categoryIndex));
					}
					
					baseRewards.Add(reward, categories);
				}
				
			}
			
			this._baseRewardCategories = baseRewards;
			// Cost is a flat object of name to number. Each value goes through Runtime.toInt
			// instead of the double cast used for the scalar fields.
			object costValue = global::haxe.lang.Runtime.getField(value, "cost", 1103412813, true);
			global::System.Collections.Generic.Dictionary<string, int> costs = new global::System.Collections.Generic.Dictionary<string, int>();
			{
				int fieldIndex = 0;
				global::haxe.root.Array fieldNames = global::haxe.root.Reflect.fields(costValue);
				while ((fieldIndex < fieldNames.length)){
					string cost = global::haxe.lang.Runtime.toString(fieldNames.__get(fieldIndex));
					++fieldIndex;
					costs.Add(cost, global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(costValue, cost)));
				}
				
			}
			
			this._cost = costs;
			this._duration = ((int) (global::haxe.lang.Runtime.getField_f(value, "duration", 344854356, true)) );
			// Parsed exactly like the base categories, but from the "optionalRewardCategories"
			// field, into a separate dictionary.
			object optionalRewardsValue = global::haxe.lang.Runtime.getField(value, "optionalRewardCategories", 1986381547, true);
			global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.ContractRewardCategory[]> optionalRewards = new global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.ContractRewardCategory[]>();
			{
				int fieldIndex = 0;
				global::haxe.root.Array fieldNames = global::haxe.root.Reflect.fields(optionalRewardsValue);
				while ((fieldIndex < fieldNames.length)){
					string reward = global::haxe.lang.Runtime.toString(fieldNames.__get(fieldIndex));
					++fieldIndex;
					global::haxe.root.Array categoryValues = ((global::haxe.root.Array) (global::haxe.root.Reflect.field(optionalRewardsValue, reward)) );
					int categoryIndex = categoryValues.length;
					global::lanvetor.rambo.defData.ContractRewardCategory[] categories = new global::lanvetor.rambo.defData.ContractRewardCategory[categoryIndex];
					while ((categoryIndex-- > 0)){
						categories[categoryIndex] = new global::lanvetor.rambo.defData.ContractRewardCategory(categoryValues.__get(categoryIndex));
					}
					
					optionalRewards.Add(reward, categories);
				}
				
			}
			
			this._optionalRewardCategories = optionalRewards;
			this._optionalRewardCount = ((int) (global::haxe.lang.Runtime.getField_f(value, "optionalRewardCount", 1823118112, true)) );
			// Each entry of "optionalRewardUrns" is an object of name to number. It is flattened
			// into its own dictionary and stored at the same index as its source, so urns[0] comes
			// from the first source entry.
			global::haxe.root.Array urnValues = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(value, "optionalRewardUrns", 1421311665, true)) );
			int urnIndex = urnValues.length;
			global::System.Collections.Generic.Dictionary<string, int>[] urns = new global::System.Collections.Generic.Dictionary<string, int>[urnIndex];
			// The outer loop runs from the last urn down to the first, while the inner loop reads
			// each urn's field names from first to last.
			while ((urnIndex-- > 0)){
				object urnValue = urnValues.__get(urnIndex);
				global::System.Collections.Generic.Dictionary<string, int> urn = new global::System.Collections.Generic.Dictionary<string, int>();
				{
					int fieldIndex = 0;
					global::haxe.root.Array fieldNames = global::haxe.root.Reflect.fields(urnValue);
					while ((fieldIndex < fieldNames.length)){
						string cost = global::haxe.lang.Runtime.toString(fieldNames.__get(fieldIndex));
						++fieldIndex;
						urn.Add(cost, global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(urnValue, cost)));
					}
					
				}
				
				urns[urnIndex] = urn;
			}
			
			this._optionalRewardUrns = urns;
		}
		
		
		/// <summary>
		/// Exposes the stored array itself, so changes made through it are visible to every other
		/// holder of this level.
		/// </summary>
		public   global::System.Collections.Generic.Dictionary<string, int>[] optionalRewardUrns{
			get{ return this._get_optionalRewardUrns();}
		}
		
		
		public   int optionalRewardCount{
			get{ return this._get_optionalRewardCount();}
		}
		
		
		public   global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.ContractRewardCategory[]> optionalRewardCategories{
			get{ return this._get_optionalRewardCategories();}
		}
		
		
		public   int duration{
			get{ return this._get_duration();}
		}
		
		
		public   global::System.Collections.Generic.Dictionary<string, int> cost{
			get{ return this._get_cost();}
		}
		
		
		public   global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.ContractRewardCategory[]> baseRewardCategories{
			get{ return this._get_baseRewardCategories();}
		}
		
		
		protected   global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.ContractRewardCategory[]> _get_baseRewardCategories(){
			return this._baseRewardCategories;
		}

		
		protected   global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.ContractRewardCategory[]> _baseRewardCategories;
		
		
		protected   global::System.Collections.Generic.Dictionary<string, int> _get_cost(){
			return this._cost;
		}

		
		protected   global::System.Collections.Generic.Dictionary<string, int> _cost;
		
		
		protected   int _get_duration(){
			return this._duration;
		}

		
		protected   int _duration;
		
		
		protected   global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.ContractRewardCategory[]> _get_optionalRewardCategories(){
			return this._optionalRewardCategories;
		}

		
		protected   global::System.Collections.Generic.Dictionary<string, global::lanvetor.rambo.defData.ContractRewardCategory[]> _optionalRewardCategories;
		
		
		protected   int _get_optionalRewardCount(){
			return this._optionalRewardCount;
		}

		
		protected   int _optionalRewardCount;
		
		
		protected   global::System.Collections.Generic.Dictionary<string, int>[] _get_optionalRewardUrns(){
			return this._optionalRewardUrns;
		}

		
		protected   global::System.Collections.Generic.Dictionary<string, int>[] _optionalRewardUrns;
		
	}
}


namespace lanvetor.rambo.defData{
	
	
	/// <summary>
	/// Reward payload whose three parts are each optional. Any part absent from the source stays
	/// null, so callers must check each property before use; a reward may carry none, some or all
	/// of them.
	/// </summary>
	public class ContractReward
	{
		public    ContractReward(object value){
			// hasField is checked first so that only present fields are read. A missing field
			// leaves the matching property null instead of building a sub-object from an absent
			// value.
			if (global::haxe.root.Reflect.hasField(value, "heroBoostConsumables")) {
				this._heroBoostConsumables = new global::lanvetor.rambo.defData.ContractReward_heroBoostConsumables(global::haxe.lang.Runtime.getField(value, "heroBoostConsumables", 758636583, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "heroPart")) {
				this._heroPart = new global::lanvetor.rambo.defData.HeroPartRewardDef(global::haxe.lang.Runtime.getField(value, "heroPart", 1472908557, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "resource")) {
				this._resource = new global::lanvetor.rambo.defData.ContractReward_resource(global::haxe.lang.Runtime.getField(value, "resource", 312499406, true));
			}
			
		}
		
		
		public   global::lanvetor.rambo.defData.ContractReward_resource resource{
			get{ return this._get_resource();}
		}
		
		
		public   global::lanvetor.rambo.defData.HeroPartRewardDef heroPart{
			get{ return this._get_heroPart();}
		}
		
		
		public   global::lanvetor.rambo.defData.ContractReward_heroBoostConsumables heroBoostConsumables{
			get{ return this._get_heroBoostConsumables();}
		}
		
		
		protected   global::lanvetor.rambo.defData.ContractReward_heroBoostConsumables _get_heroBoostConsumables(){
			return this._heroBoostConsumables;
		}

		
		protected   global::lanvetor.rambo.defData.ContractReward_heroBoostConsumables _heroBoostConsumables;
		
		
		protected   global::lanvetor.rambo.defData.HeroPartRewardDef _get_heroPart(){
			return this._heroPart;
		}

		
		protected   global::lanvetor.rambo.defData.HeroPartRewardDef _heroPart;
		
		
		protected   global::lanvetor.rambo.defData.ContractReward_resource _get_resource(){
			return this._resource;
		}

		
		protected   global::lanvetor.rambo.defData.ContractReward_resource _resource;
		
	}
}


namespace lanvetor.rambo.defData{
	
	
	/// <summary>
	/// Pairs one reward with an integer weight. The reward object is always built, even when it
	/// ends up with all three parts null.
	/// </summary>
	public class ContractRewardCategory
	{
		public    ContractRewardCategory(object value){
			this._reward = new global::lanvetor.rambo.defData.ContractReward(global::haxe.lang.Runtime.getField(value, "reward", 186260335, true));
			// The weight is truncated to int like the other scalar fields. No range check is made,
			// so zero or negative weights pass through unchanged.
			this._weight = ((int) (global::haxe.lang.Runtime.getField_f(value, "weight", 27685240, true)) );
		}
		
		
		public   int weight{
			get{ return this._get_weight();}
		}
		
		
		public   global::lanvetor.rambo.defData.ContractReward reward{
			get{ return this._get_reward();}
		}
		
		
		protected   global::lanvetor.rambo.defData.ContractReward _get_reward(){
			return this._reward;
		}

		
		protected   global::lanvetor.rambo.defData.ContractReward _reward;
		
		
		protected   int _get_weight(){
			return this._weight;
		}

		
		protected   int _weight;
		
	}
}


namespace lanvetor.rambo.defData{
	
	
	/// <summary>
	/// Hero boost consumable reward, given by an id and a min and max amount. The constructor does
	/// not check that min is no greater than max.
	/// </summary>
	public class ContractReward_heroBoostConsumables
	{
		public    ContractReward_heroBoostConsumables(object value){
			this._id = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "id", 23515, true));
			this._max = ((int) (global::haxe.lang.Runtime.getField_f(value, "max", 5442212, true)) );
			this._min = ((int) (global::haxe.lang.Runtime.getField_f(value, "min", 5443986, true)) );
		}
		
		
		public   int min{
			get{ return this._get_min();}
		}
		
		
		public   int max{
			get{ return this._get_max();}
		}
		
		
		public   string id{
			get{ return this._get_id();}
		}
		
		
		protected   string _get_id(){
			return this._id;
		}

		
		protected   string _id;
		
		
		protected   int _get_max(){
			return this._max;
		}

		
		protected   int _max;
		
		
		protected   int _get_min(){
			return this._min;
		}

		
		protected   int _min;
		
	}
}


namespace lanvetor.rambo.defData{
	
	
	/// <summary>
	/// Resource reward: a type string and an integer amount, with the amount truncated from the
	/// source number.
	/// </summary>
	public class ContractReward_resource
	{
		public    ContractReward_resource(object value){
			this._amount = ((int) (global::haxe.lang.Runtime.getField_f(value, "amount", 1426264536, true)) );
			this._type = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "type", 1292432058, true));
		}
		
		
		public   string type{
			get{ return this._get_type();}
		}
		
		
		public   int amount{
			get{ return this._get_amount();}
		}
		
		
		protected   int _get_amount(){
			return this._amount;
		}

		
		protected   int _amount;
		
		
		protected   string _get_type(){
			return this._type;
		}

		
		protected   string _type;
		
	}
}


namespace lanvetor.rambo.defData{
	
	
	/// <summary>
	/// Holds an array of level weight tables, one dictionary of name to integer weight for each
	/// entry of the source "levelWeights" array.
	/// </summary>
	public class ContractSettingsDef
	{
		public    ContractSettingsDef(object value){
			global::haxe.root.Array weightValues = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(value, "levelWeights", 1319789271, true)) );
			int weightIndex = weightValues.length;
			global::System.Collections.Generic.Dictionary<string, int>[] weights = new global::System.Collections.Generic.Dictionary<string, int>[weightIndex];
			// Same descending outer fill as the urns in ContractLevelDef, so weights[i] matches
			// the i-th source entry, and an empty source array gives an empty array.
			while ((weightIndex-- > 0)){
				object weightValue = weightValues.__get(weightIndex);
				global::System.Collections.Generic.Dictionary<string, int> levelWeight = new global::System.Collections.Generic.Dictionary<string, int>();
				{
					int fieldIndex = 0;
					global::haxe.root.Array fieldNames = global::haxe.root.Reflect.fields(weightValue);
					while ((fieldIndex < fieldNames.length)){
						string weightKey = global::haxe.lang.Runtime.toString(fieldNames.__get(fieldIndex));
						++fieldIndex;
						// Each weight value goes through Runtime.toInt, and Add throws if a name
						// appears twice in one entry.
						levelWeight.Add(weightKey, global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(weightValue, weightKey)));
					}
					
				}
				
				weights[weightIndex] = levelWeight;
			}
			
			this._levelWeights = weights;
		}
		
		
		public   global::System.Collections.Generic.Dictionary<string, int>[] levelWeights{
			get{ return this._get_levelWeights();}
		}
		
		
		protected   global::System.Collections.Generic.Dictionary<string, int>[] _get_levelWeights(){
			return this._levelWeights;
		}

		
		protected   global::System.Collections.Generic.Dictionary<string, int>[] _levelWeights;
		
	}
}
