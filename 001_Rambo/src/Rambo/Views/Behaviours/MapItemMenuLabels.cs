/*
 * Fills a menu label panel with a caption, caption image, level, bonus and health/damage stats
 * from a LabelsData object. Each setter writes its value and hides its element when the value is
 * null, empty or zero. Awake calls every setter with null so the panel starts blank. The stats
 * block as a whole is hidden when neither stat has anything to show.
 */
using System.Collections.Generic;
using Rambo.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Views.Behaviours
{
	public class MapItemMenuLabels : MonoBehaviour
	{
		[SerializeField] private Text CaptionLabel;
		[SerializeField] private Text LevelLabel;
		[SerializeField] private Text BonusLabel;
		[SerializeField] private Image HeroRarity;
		[SerializeField] private GameObject StatsContainer;
		[SerializeField] private Stat Health;
		[SerializeField] private Stat Damage;
        [SerializeField] private CanvasGroup _canvasGroup;

	    [SerializeField] private VerticalLayoutGroup _textContainer;

		public enum StatKey
		{
			Health,
			HealthBonus,
			Damage,
			DamageBonus,
		}

		public class LabelsData
		{
			public string CaptionText;
            public Sprite CaptionSprite;
			public string LevelText;
			public string BonusText;
			/// <summary>
			/// Missing keys read as zero, which hides that stat.
			/// </summary>
			public Dictionary<StatKey, float> Stats;
		}

		[System.Serializable]
		public class Stat
		{
			public GameObject Container;
			public Text Value;
		}

        void Awake()
        {
            SetCaption(null);
            SetBonus(null);
            SetStats(null);
            SetLevel(null);
            SetCaptionImage(null);
        }

        /// <summary>
        /// Preferred height of the text layout minus the caption, i.e. the space the remaining rows
        /// take.
        /// </summary>
        public float HeightExceptCaption {
            get {
                return _textContainer.preferredHeight - CaptionLabel.preferredHeight;
            }
        }

		public void SetData(LabelsData data)
		{
			SetCaption(data.CaptionText);
		    SetCaptionImage(data.CaptionSprite);
			SetBonus(data.BonusText);
			SetLevel(data.LevelText);
			SetStats(data.Stats);
		}

		private void SetCaption(string text)
		{
			CaptionLabel.text = text;
			CaptionLabel.gameObject.SetActive(!string.IsNullOrEmpty(text));
		}

		private void SetBonus(string text)
		{
			BonusLabel.text = text;
			BonusLabel.gameObject.SetActive(!string.IsNullOrEmpty(text));
		}

	    private void SetCaptionImage(Sprite sprite)
	    {
	        HeroRarity.sprite = sprite;
	        HeroRarity.gameObject.SetActive(sprite != null);
	    }

		private void SetStats(Dictionary<StatKey, float> stats)
		{
			var enable = false;

			if (stats != null)
			{
				// TryGetValue leaves each float at 0 when its key is absent.
				float health, healthBonus, damage, damageBonus;
				stats.TryGetValue(StatKey.Health, out health);
				stats.TryGetValue(StatKey.HealthBonus, out healthBonus);
				stats.TryGetValue(StatKey.Damage, out damage);
				stats.TryGetValue(StatKey.DamageBonus, out damageBonus);

				// Values are truncated to int before display, so a health of 0.9 counts as zero
				// and is hidden unless a bonus is present.
				var healthEnabled = SetStat((int)health, healthBonus, Health);
				var damageEnabled = SetStat((int)damage, damageBonus, Damage);
				enable = healthEnabled || damageEnabled;
			}

			StatsContainer.SetActive(enable);
		}

		private bool SetStat(int value, float bonus, Stat stat)
		{
			var result = false;

			// Example: value 1234 with bonus 15 gives SplitNumber(1234), a space, then "+" and
			// SmartRound(15) inside the pink color tag; value 0 with bonus 15 gives only the
			// colored part, with no leading space.
			if (value > 0 || bonus > 0)
			{
				var str = string.Empty;
				if (value > 0)
				{
					str += Formatter.SplitNumber(value);
				}
				if (bonus > 0)
				{
					if (value > 0)
					{
						str += " ";
					}

					str += string.Format("<color=#F1A3FF>+{0}</color>", Formatter.SmartRound(bonus));
				}
				stat.Value.text = str;
				result = true;
			}

			// The stat's container is hidden when both numbers are zero or negative, and its text
			// is then left as it was.
			stat.Container.SetActive(result);

			return result;
		}

		private void SetLevel(string text)
		{
			LevelLabel.text = text;
			LevelLabel.gameObject.SetActive(!string.IsNullOrEmpty(text));
		}
	}
}
