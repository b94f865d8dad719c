/*
 * Collects optional unlock conditions read from a dynamic object. These are numeric level
 * thresholds, two cell conditions, a hero level condition, two purchase-related strings and a
 * tutorial stage. Every field is checked with hasField before reading, so any subset may be
 * present and absent ones stay null. Nested conditions are parsed by their own definition types,
 * and all values are fixed after construction and exposed read-only.
 */
using System;

namespace lanvetor.rambo.defData
{
	public class RestrictionsDef
	{
		public RestrictionsDef(Object value)
		{
			// Level thresholds use nullable ints, so a missing threshold reads as null and stays
			// distinct from a threshold of 0.
			if (haxe.root.Reflect.hasField(value, "academyLevel"))
			{
				// The raw field goes through the runtime's int conversion before being wrapped, so
				// a present field always yields a value.
				this._academyLevel = ((global::System.Nullable<int>) (global::haxe.lang.Runtime.toInt(haxe.lang.Runtime.getField(value, "academyLevel", 777664504, true))) );
			}
			
			if (haxe.root.Reflect.hasField(value, "captureCell"))
			{
				// Capture and open cell conditions share the CellRestriction type but are read
				// from different source fields.
				this._captureCell = new global::lanvetor.rambo.defData.CellRestriction(haxe.lang.Runtime.getField(value, "captureCell", 1354881352, true));
			}
			
			if (haxe.root.Reflect.hasField(value, "clanLevel"))
			{
				this._clanLevel = ((global::System.Nullable<int>) (global::haxe.lang.Runtime.toInt(haxe.lang.Runtime.getField(value, "clanLevel", 1998058958, true))) );
			}
			
			if (haxe.root.Reflect.hasField(value, "headquarterLevel"))
			{
				this._headquarterLevel = ((global::System.Nullable<int>) (global::haxe.lang.Runtime.toInt(haxe.lang.Runtime.getField(value, "headquarterLevel", 1504061144, true))) );
			}
			
			if (haxe.root.Reflect.hasField(value, "heroLevel"))
			{
				// The hero level field is a nested object parsed by HeroLevelRestrictionDef, not a
				// plain number like the other level fields.
				this._heroLevel = new global::lanvetor.rambo.defData.HeroLevelRestrictionDef(haxe.lang.Runtime.getField(value, "heroLevel", 783688490, true));
			}
			
			if (haxe.root.Reflect.hasField(value, "moreExpensiveIapBought"))
			{
				// Both purchase fields are kept as raw strings, and nothing here interprets them.
				this._moreExpensiveIapBought = global::haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "moreExpensiveIapBought", 1335162573, true));
			}
			
			if (haxe.root.Reflect.hasField(value, "moreExpensiveIapNotBought"))
			{
				this._moreExpensiveIapNotBought = global::haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "moreExpensiveIapNotBought", 1043754044, true));
			}
			
			if (haxe.root.Reflect.hasField(value, "openCell"))
			{
				this._openCell = new global::lanvetor.rambo.defData.CellRestriction(haxe.lang.Runtime.getField(value, "openCell", 1660485260, true));
			}
			
			if (haxe.root.Reflect.hasField(value, "playerLevel"))
			{
				this._playerLevel = ((global::System.Nullable<int>) (global::haxe.lang.Runtime.toInt(haxe.lang.Runtime.getField(value, "playerLevel", 2034350691, true))) );
			}
			
			if (haxe.root.Reflect.hasField(value, "tutorialStageDone"))
			{
				// The tutorial stage is stored as a string name rather than a number.
				this._tutorialStageDone = global::haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "tutorialStageDone", 1507535586, true));
			}
		}
		
		
		protected global::System.Nullable<int> _academyLevel;
		
		protected lanvetor.rambo.defData.CellRestriction _captureCell;
		
		protected global::System.Nullable<int> _clanLevel;
		
		protected global::System.Nullable<int> _headquarterLevel;
		
		protected lanvetor.rambo.defData.HeroLevelRestrictionDef _heroLevel;
		
		protected string _moreExpensiveIapBought;
		
		protected string _moreExpensiveIapNotBought;
		
		protected lanvetor.rambo.defData.CellRestriction _openCell;
		
		protected global::System.Nullable<int> _playerLevel;
		
		protected string _tutorialStageDone;
		
		/// <summary>
		/// Null when the source has no tutorialStageDone field.
		/// </summary>
		public string tutorialStageDone
		{
			get
			{
				return this._get_tutorialStageDone();
			}
		}
		
		
		/// <summary>
		/// Returns null when no player level threshold was given, so callers comparing levels must
		/// handle that case first.
		/// </summary>
		public global::System.Nullable<int> playerLevel
		{
			get
			{
				return this._get_playerLevel();
			}
		}
		
		
		/// <summary>
		/// Null when the source omits openCell. Otherwise it is the parsed CellRestriction built
		/// once in the constructor.
		/// </summary>
		public lanvetor.rambo.defData.CellRestriction openCell
		{
			get
			{
				return this._get_openCell();
			}
		}
		
		
		public string moreExpensiveIapNotBought
		{
			get
			{
				return this._get_moreExpensiveIapNotBought();
			}
		}
		
		
		public string moreExpensiveIapBought
		{
			get
			{
				return this._get_moreExpensiveIapBought();
			}
		}
		
		
		/// <summary>
		/// Null unless heroLevel was present. The same instance is returned on every read.
		/// </summary>
		public lanvetor.rambo.defData.HeroLevelRestrictionDef heroLevel
		{
			get
			{
				return this._get_heroLevel();
			}
		}
		
		
		public global::System.Nullable<int> headquarterLevel
		{
			get
			{
				return this._get_headquarterLevel();
			}
		}
		
		
		/// <summary>
		/// Null when the source lacks clanLevel. A value of 0 is kept as 0, not null.
		/// </summary>
		public global::System.Nullable<int> clanLevel
		{
			get
			{
				return this._get_clanLevel();
			}
		}
		
		
		public lanvetor.rambo.defData.CellRestriction captureCell
		{
			get
			{
				return this._get_captureCell();
			}
		}
		
		
		public global::System.Nullable<int> academyLevel
		{
			get
			{
				return this._get_academyLevel();
			}
		}
		
		
		protected global::System.Nullable<int> _get_academyLevel()
		{
			return this._academyLevel;
		}
		
		
		protected lanvetor.rambo.defData.CellRestriction _get_captureCell()
		{
			return this._captureCell;
		}
		
		
		protected global::System.Nullable<int> _get_clanLevel()
		{
			return this._clanLevel;
		}
		
		
		protected global::System.Nullable<int> _get_headquarterLevel()
		{
			return this._headquarterLevel;
		}
		
		
		protected lanvetor.rambo.defData.HeroLevelRestrictionDef _get_heroLevel()
		{
			return this._heroLevel;
		}
		
		
		protected string _get_moreExpensiveIapBought()
		{
			return this._moreExpensiveIapBought;
		}
		
		
		protected string _get_moreExpensiveIapNotBought()
		{
			return this._moreExpensiveIapNotBought;
		}
		
		
		protected lanvetor.rambo.defData.CellRestriction _get_openCell()
		{
			return this._openCell;
		}
		
		
		protected global::System.Nullable<int> _get_playerLevel()
		{
			return this._playerLevel;
		}
		
		
		protected string _get_tutorialStageDone()
		{
			return this._tutorialStageDone;
		}
		
		
	}
}
