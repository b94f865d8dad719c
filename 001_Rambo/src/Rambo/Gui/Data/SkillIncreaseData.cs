/*
 * Skill increase badge whose hint lists a clan bonus and per-hero bonuses. Both full constructors
 * store the bonuses as text: the float one formats them first and drops a non-positive clan bonus.
 * Both log a warning when neither bonus is given, and Hint assembles the tooltip anew on each
 * read.
 */
using System;
using System.Collections.Generic;
using Elravan.Locale;
using System.Linq;
using UnityEngine;

namespace Rambo.Gui.Data
{
	public class SkillIncreaseData : InfoDetailsIncreaseData
	{
		private readonly string _clanBonus;
		private readonly List<KeyValuePair<string, string>> _heroBonuses;

		/// <summary>
		/// A skill increase with no bonuses to list, so no hint.
		/// </summary>
		public SkillIncreaseData(string value)
			: base(value, (TintedIcon.TintColor)InfoIncreaseIconType.Skill)
		{
		}

		public SkillIncreaseData(string value, string clanBonus, List<KeyValuePair<string, string>> heroBonuses) 
			: base( value, (TintedIcon.TintColor)InfoIncreaseIconType.Skill )
		{
			if ((heroBonuses == null || heroBonuses.Count == 0))
			{
				if (string.IsNullOrEmpty(clanBonus))
				{	
					Debug.LogWarning("IncreaseType.Skill не должы инициализироваться нулевыми значениями");
				}
			}
			
			_clanBonus = clanBonus;
			_heroBonuses = heroBonuses;
		}

		public SkillIncreaseData(string value, float clanBonus, List<KeyValuePair<string, float>> heroBonuses, System.Func<float, string> formatter)
			: base(value, (TintedIcon.TintColor)InfoIncreaseIconType.Skill)
		{
			if ((heroBonuses == null || heroBonuses.Count == 0))
			{
				if(clanBonus <= 0)
				{
					Debug.LogWarning("IncreaseType.Skill не должы инициализироваться нулевыми значениями");
				}
			}
			
			// A clan bonus of zero or less becomes null, so Hint leaves out its line. The
			// formatter is called for a positive clan bonus and for every hero bonus, so it must
			// be non-null in those cases.
			_clanBonus = clanBonus <= 0 ? null : formatter(clanBonus);
			_heroBonuses = heroBonuses == null ? null : heroBonuses.Select(b => new KeyValuePair<string, string>(b.Key, formatter(b.Value))).ToList();
		}

		public override string Hint
		{
			get 
			{
				var result = string.Empty;

				if (!string.IsNullOrEmpty(_clanBonus))
				{
					result = Locale.TryGet( "clan_bonus_tooltip", _clanBonus );
				}

				if (_heroBonuses != null && _heroBonuses.Count > 0)
				{
					List<string> hintArray = new List<string>() {Locale.TryGet("hero_skill_bonuses_tooltip")};
					hintArray.AddRange(_heroBonuses.Select(stat => {
						// Keys are localized, and a value not starting with '-' gets a '+'; for
						// example, ("atk", "10") shows as the localized atk name followed by ":
						// +10". Values must be non-empty because their first character is read.
						return string.Format("{0}: {1}", Locale.TryGet(stat.Key), (stat.Value[0] == '-' ? string.Empty : "+") + stat.Value);
					}));

					if (!string.IsNullOrEmpty(_clanBonus))
					{
						// Blank line between the clan line and the hero block, added only when
						// both exist.
						result += "\n\n";
					}

					result += string.Join("\n", hintArray.ToArray());
				}

				// Null rather than empty text signals that there is no hint.
				return string.IsNullOrEmpty(result) ? null : result;
			}
		}
	}
}
