/*
 * Carousel row for one speedup log entry. InitEnvironment must be called first, because Init reads
 * the definitions and the time provider. Init then shows the user name, the time since the entry
 * and the speedup amount as a duration. It also sets a localised description chosen by the log
 * type.
 */
using Elravan.Common;
using Elravan.Locale;
using Rambo.Gui.Carousel;
using Rambo.Utils;
using lanvetor.rambo.defData;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
	public class SpeedupHistoryElement : MonoBehaviour, ICarouselItem<Pair<string, lanvetor.rambo.clanData.SpeedupLog>>
	{
		[SerializeField]
		Text _name;
		[SerializeField]
		Text _time;
		[SerializeField]
		Text _description;
		[SerializeField]
		Text _amount;

		private DefData _defs;
		private TimeProvider _timeProvider;

		public void InitEnvironment(DefData defs, TimeProvider timeProvider)
		{
			_defs = defs;
			_timeProvider = timeProvider;
		}

		#region ICarouselItem
		public Pair<string, lanvetor.rambo.clanData.SpeedupLog> Data { get; private set; }
		public RectTransform Rect => transform as RectTransform;
	
		public void Init(Pair<string, lanvetor.rambo.clanData.SpeedupLog> data)
		{
			Data = data;

			lanvetor.rambo.clanData.SpeedupLog log = data.Value;
			_name.text = data.Key;
			_time.text = Converter.MsToFormatedStringShort(_timeProvider.GetTime() - log.time);
			_amount.text = Converter.MsToFormatedString(log.amount, false, false);

			// Log types not matched below leave the description text as it was.
			if (log.type == "Produce")
			{
				_description.text = Locale.TryGet("speedup_log_iso");
			}
			else if (log.type == "MapItemBuilding")
			{
				// The target must be a key of the map item definitions, or the lookup throws.
				_description.text = Locale.TryGet("speedup_log_building") + " " + Locale.TryGet(_defs.mapItems[log.target].name);
			}
			else if (log.type == "MapItemUpgrade")
			{
				_description.text = Locale.TryGet("speedup_log_upgrade") + " " + Locale.TryGet(_defs.mapItems[log.target].name);
			}
			else if (log.type == "Perk")
			{
				// Perk targets hold a tree key and a pack key separated by a slash: "treeA/packB"
				// looks up tree "treeA" and then its pack "packB".
				string[] path = log.target.Split('/');
				ClanPerksTreeDef tree = _defs.clanPerksTrees[path[0]];
				ClanPerksPackDef pack = tree.packs[path[1]];
				_description.text = Locale.TryGet("speedup_log_perk") + " " + Locale.TryGet(pack.title);
			}
		}

            public void Clear()
            {
            }

            public void Destroy()
            {
            }
            #endregion
	}
}
