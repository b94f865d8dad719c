/*
 * Keeps one list of shop entries per market type and uses their "new" and "viewed" flags to drive
 * badge counts. Update clears _items, and Load rebuilds it. Load first parses the saved JSON from
 * Preferences.MarketData into a separate lookup pool. It then adds buyable map items, active
 * chests, the free chest, buffs, in-app products and an upgradable builders base to _items,
 * reusing any saved entry with the same name so its flags carry over. Save writes _items back to
 * preferences, and the badge queries combine the flags with the current map state.
 */
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using JsonFx.Json;
using Elravan.Payments;
using Rambo.Gui.Controllers;
using Rambo.SharedLogic;
using Rambo.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Rambo.Models
{
	public class MarketManager
	{
		/// <summary>
		/// Only the four JsonName fields are persisted; mapItemDef and isLimitedTime are JsonIgnore
		/// and are set again on every Load.
		/// </summary>
		private class Item
		{
			[global::JsonFx.Json.JsonName("name")]
			public string name;
			[global::JsonFx.Json.JsonName("viewed")]
			public bool viewed;
			[global::JsonFx.Json.JsonName("viewedInSession")]
			public int viewedInSession;
			[global::JsonFx.Json.JsonName("forceDisableNew")]
			public bool forceDisableNew;
			[global::JsonFx.Json.JsonIgnore]
			public MapItemDef mapItemDef;
			[global::JsonFx.Json.JsonIgnore]
			public bool isLimitedTime;
		}

		private ISharedLogic _sharedLogic;
		private DataCenter _dataCenter;
		private PaymentManager _payments;
		/// <summary>
		/// Holds only what Load rebuilt; Save serializes it and every query reads from it.
		/// </summary>
		private Dictionary<MarketType, List<MarketManager.Item>> _items = new Dictionary<MarketType, List<MarketManager.Item>>();
		/// <summary>
		/// While true, RestrictionsCheck rejects every item, so nothing gets marked viewed or
		/// counts as new.
		/// </summary>
		private bool _disableBadges;

		public MarketManager(ISharedLogic sharedLogic, DataCenter dataCenter, PaymentManager payments)
		{
			this._sharedLogic = sharedLogic;
			this._dataCenter = dataCenter;
			this._payments = payments;
			// Loads immediately, so the shared logic defs and the map model must already be usable
			// when the constructor runs.
			this.Update();
		}

		public void Update()
		{
			this._items.Clear();
			this.Load();
		}

		/// <summary>
		/// Looks the name up in the given pool (the saved data) instead of _items, creates a fresh
		/// entry if it is absent, then appends it to the _items list for the type. Appending is
		/// what makes an entry visible, so saved entries that Load does not request again are lost
		/// at the next Save.
		/// </summary>
		private MarketManager.Item GetItemOrCreate(Dictionary<MarketType, List<MarketManager.Item>> pool, MarketType type, string name)
		{
			MarketManager.Item item = this.GetItem(pool, type, name);
			if (item == null)
			{
				item = new MarketManager.Item();
				item.name = name;
			}
			List<MarketManager.Item> list = null;
			this._items.TryGetValue(type, out list);
			if (list == null)
			{
				list = new List<MarketManager.Item>();
				this._items[type] = list;
			}
			list.Add(item);
			return item;
		}

		/// <summary>
		/// Linear scan that returns the first entry with a matching name, or null when the type has
		/// no list or the name is absent.
		/// </summary>
		private MarketManager.Item GetItem(Dictionary<MarketType, List<MarketManager.Item>> pool, MarketType type, string name)
		{
			List<MarketManager.Item> list = null;
			pool.TryGetValue(type, out list);
			if (list != null)
			{
				foreach (MarketManager.Item current in list)
				{
					if (current.name == name)
					{
						return current;
					}
				}
			}
			return null;
		}

		private MarketManager.Item GetItem(MarketType type, string name)
		{
			return this.GetItem(this._items, type, name);
		}

		private void Load()
		{
			// Saved state only, used purely as a lookup pool by GetItemOrCreate.
			Dictionary<MarketType, List<MarketManager.Item>> dictionary = new Dictionary<MarketType, List<MarketManager.Item>>();
			string marketData = Preferences.MarketData;
			if (!string.IsNullOrEmpty(marketData))
			{
				Dictionary<string, MarketManager.Item[]> dictionary2 = JsonReader.Deserialize<Dictionary<string, MarketManager.Item[]>>(marketData);
				foreach (KeyValuePair<string, MarketManager.Item[]> current in dictionary2)
				{
					// Each key is parsed with GetType(string), so an unknown key is filed under
					// MarketType.None.
					dictionary[MarketManager.GetType(current.Key)] = current.Value.ToList<MarketManager.Item>();
				}
			}
			using (Dictionary<string, MapItemDef>.ValueCollection.Enumerator enumerator2 = this._sharedLogic.Defs.mapItems.Values.GetEnumerator())
			{
				while (enumerator2.MoveNext())
				{
					MapItemDef current2 = enumerator2.Current;
					// Only buyable map items are listed, under the list named by the def's
					// marketType string.
					if (current2.canBuy)
					{
						MarketType type = MarketManager.GetType(current2.marketType);
						MarketManager.Item itemOrCreate = this.GetItemOrCreate(dictionary, type, current2.name);
						itemOrCreate.mapItemDef = current2;
						itemOrCreate.isLimitedTime = false;
					}
				}
			}
			string freeChestId = this._sharedLogic.Queries.GetFreeChestId();
			// Keeps chests that are either unlimited or within their limited window at the current
			// time.
			List<string> list = (from id in this._sharedLogic.Defs.chests.Keys
			where this.ActiveChestSelector(id)
			select id).ToList<string>();
			using (List<string>.Enumerator enumerator3 = list.GetEnumerator())
			{
				while (enumerator3.MoveNext())
				{
					string current3 = enumerator3.Current;
					ChestDef chestDef = this._sharedLogic.Defs.chests[current3];
					// Skips the chest whose id matches the current free chest, and also skips
					// tutorial chests.
					if (!(freeChestId == current3) && !chestDef.tutorial)
					{
						MarketManager.Item itemOrCreate2 = this.GetItemOrCreate(dictionary, MarketType.Premium, current3);
						itemOrCreate2.isLimitedTime = (chestDef.limited != null);
					}
				}
			}
			// The free chest is always listed under the fixed name "free_chest" instead of its id.
			this.GetItemOrCreate(dictionary, MarketType.Premium, "free_chest");
			using (Dictionary<string, BuffDef>.Enumerator enumerator4 = this._sharedLogic.Defs.buffs.GetEnumerator())
			{
				while (enumerator4.MoveNext())
				{
					KeyValuePair<string, BuffDef> current4 = enumerator4.Current;
					this.GetItemOrCreate(dictionary, MarketType.Premium, current4.Key);
				}
			}
			if (this._payments != null)
			{
				using (List<InAppItem>.Enumerator enumerator5 = this._payments.InAppItems.GetEnumerator())
				{
					while (enumerator5.MoveNext())
					{
						InAppItem current5 = enumerator5.Current;
						// The entry name is the value that defs.products maps the store ProductId
						// to.
						this.GetItemOrCreate(dictionary, MarketType.Premium, this._sharedLogic.Defs.products[current5.ProductId]);
					}
				}
			}
			BuildersBaseModel buildersBaseModel = this._dataCenter.MapModel.GetMapItems<BuildersBaseModel>().FirstOrDefault<BuildersBaseModel>();
			// Only the first builders base counts, and it is listed only when CanUpgrade(false)
			// allows an upgrade.
			if (buildersBaseModel != null && buildersBaseModel.CanUpgrade(false))
			{
				this.GetItemOrCreate(dictionary, MarketType.Premium, buildersBaseModel.Def.name);
			}
		}

		public bool ActiveChestSelector(string id)
		{
			ChestDef chestDef = this._sharedLogic.Defs.chests[id];
			// A chest with no limited window is always active; otherwise DefTools.IsAvailable
			// decides against the time provider's current time.
			return chestDef.limited == null || DefTools.IsAvailable(chestDef.limited, this._sharedLogic.TimeProvider.GetTime());
		}

		public void Save()
		{
			// Load reads these keys back with GetType(string).
			string marketData = JsonWriter.Serialize(this._items);
			Preferences.MarketData = marketData;
		}

		/// <summary>
		/// Marks an item only once and records the session in which it was seen. If
		/// RestrictionsCheck fails, the item stays unviewed so it can be marked later. This
		/// overload does not save.
		/// </summary>
		private void SetItemViewed(MarketManager.Item item)
		{
			if (!item.viewed)
			{
				if (!this.RestrictionsCheck(item))
				{
					return;
				}
				item.viewed = true;
				item.viewedInSession = this._sharedLogic.Data.self.sessionNumber.Value;
			}
		}

		public void SetItemViewed(MarketType type, string name)
		{
			MarketManager.Item item = this.GetItem(type, name);
			if (item == null)
			{
				UnityEngine.Debug.LogWarning("market item not found: " + type + "/" + name);
				return;
			}
			this.SetItemViewed(item);
		}

		/// <summary>
		/// The indexer requires that a list already exists for the type. The whole list is marked,
		/// then saved once.
		/// </summary>
		public void SetItemViewed(MarketType type)
		{
			List<MarketManager.Item> list = this._items[type];
			foreach (MarketManager.Item current in list)
			{
				this.SetItemViewed(current);
			}
			this.Save();
		}

		public void ForceDisableNew(MarketType type, string name)
		{
			MarketManager.Item item = this.GetItem(type, name);
			if (item == null)
			{
				UnityEngine.Debug.LogWarning("market item not found: " + type + "/" + name);
				return;
			}
			item.forceDisableNew = true;
			this.Save();
		}

		/// <summary>
		/// Reverse lookup by reference, since Item does not override Equals; an item not in _items
		/// yields None.
		/// </summary>
		private MarketType GetType(MarketManager.Item item)
		{
			using (Dictionary<MarketType, List<MarketManager.Item>>.Enumerator enumerator = this._items.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					KeyValuePair<MarketType, List<MarketManager.Item>> current = enumerator.Current;
					if (current.Value.Contains(item))
					{
						return current.Key;
					}
				}
			}
			return MarketType.None;
		}

		/// <summary>
		/// Fails when badges are disabled, or for Premium items while the headquarters level is
		/// below 1. For map items it also fails once the built count reaches the limit, e.g. count
		/// 3 with limit 3 gives false.
		/// </summary>
		private bool RestrictionsCheck(MarketManager.Item item)
		{
			if (this._disableBadges || (this.GetType(item) == MarketType.Premium && this._dataCenter.MapModel.HeadquartersLevel < 1))
			{
				return false;
			}
			if (item.mapItemDef != null)
			{
				int mapItemsCount = this._dataCenter.MapModel.GetMapItemsCount(item.mapItemDef.type);
				int mapItemsLimit = this._dataCenter.MapModel.GetMapItemsLimit(item.mapItemDef.type);
				if (mapItemsCount >= mapItemsLimit)
				{
					return false;
				}
			}
			return true;
		}

		public bool IsItemNew(MarketType type, string name)
		{
			MarketManager.Item item = this.GetItem(type, name);
			if (item == null)
			{
				UnityEngine.Debug.LogWarning("market item not found: " + type + "/" + name);
				return false;
			}
			// Premium items are never reported as new, whatever their flags.
			return !item.forceDisableNew && this.RestrictionsCheck(item) && type != MarketType.Premium;
		}

		public bool IsItemLimitedTime(MarketType type, string name)
		{
			MarketManager.Item item = this.GetItem(type, name);
			if (item == null)
			{
				UnityEngine.Debug.LogWarning("market item not found: " + type + "/" + name);
				return false;
			}
			return item.isLimitedTime;
		}

		public static MarketType GetType(string stringType)
		{
			// Enum.IsDefined with a string matches only exact member names, so a wrongly cased or
			// unknown name returns None.
			if (!Enum.IsDefined(typeof(MarketType), stringType))
			{
				UnityEngine.Debug.LogWarning("Try to get bad market type : " + stringType);
				return MarketType.None;
			}
			return (MarketType)Enum.Parse(typeof(MarketType), stringType);
		}

		/// <summary>
		/// Counts an entry when it is either limited-time or new. Each check looks the entry up
		/// again by name, so for duplicate names the first entry answers. A type with no list logs
		/// a warning and counts 0.
		/// </summary>
		public int GetBadgeCount(MarketType marketType)
		{
			int num = 0;
			List<MarketManager.Item> list = null;
			this._items.TryGetValue(marketType, out list);
			if (list == null)
			{
				UnityEngine.Debug.LogWarning("market type not found: " + marketType);
				return num;
			}
			foreach (MarketManager.Item current in list)
			{
				if (this.IsItemLimitedTime(marketType, current.name) || this.IsItemNew(marketType, current.name))
				{
					num++;
				}
			}
			return num;
		}

		public int GetBadgeCount()
		{
			int num = 0;
			// Sums every enum value except None; a type that Load never filled logs a warning and
			// adds 0.
			MarketType[] array = (MarketType[])Enum.GetValues(typeof(MarketType));
			for (int i = 0; i < array.Length; i++)
			{
				MarketType marketType = array[i];
				if (marketType != MarketType.None)
				{
					num += this.GetBadgeCount(marketType);
				}
			}
			return num;
		}

		public void SetDisableBadges(bool value)
		{
			// Acts only on an actual change; Update then discards _items and rebuilds it from the
			// saved preferences.
			if (this._disableBadges != value)
			{
				this._disableBadges = value;
				this.Update();
			}
		}
	}
}
