/*
 * Carousel item for one sacrifice choice in the hero boost dialog, also used to show chest drum
 * results. SetEnvironment provides the DataCenter and the select callback and has to come before
 * Init, which picks consumable or hero display from the entry's runtime type. Every display path
 * ends in InitCommon, which writes the xp label and starts an asynchronous icon load into the
 * chosen Image. A click toggles Selected on the shared entry, updates the frame and notifies the
 * callback; OnDestroy disposes the loader.
 */
using System;
using Elravan.Resources;
using Elravan.Social;
using Elravan.Utils;
using Rambo.Utils;
using lanvetor.rambo.gameData;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Locale = Elravan.Locale;

namespace Rambo.Gui.Controllers.Elements
{
	public class BoostHeroDialogSacrificeElement : MonoBehaviour, ICarouselItem<BoostHeroDialog.SacrificeEntry>
	{
		[SerializeField] private Image _frameImage;

		[SerializeField] private GameObject _consumableContainer;
		[SerializeField] private Image _consumableImage;
		[SerializeField] private Image _heroImage;
		[SerializeField] private Text _levelText;
		[SerializeField] private Tutorial.SpecialButton _mainButton;
		[SerializeField] private HeroStarsProgressBar _heroStarsProgressBar;

		Action<BoostHeroDialogSacrificeElement> _onSelect;
		Elravan.Common.Resources.IResource<Sprite> _iconLoader;

		/// <summary>
		/// Target image for the pending icon load, set before the load starts so OnIconLoaded
		/// writes to the image of the current display type.
		/// </summary>
		Image _iconImage;
		DataCenter _dataCenter;

		/// <summary>
		/// A default entry keeps Data non-null before Init is called.
		/// </summary>
		BoostHeroDialog.SacrificeEntry _data = new BoostHeroDialog.SacrificeEntryHero();
		
		public BoostHeroDialog.SacrificeEntry Data
		{
			get { return _data; }
			private set { _data = value; }
		}

		public RectTransform Rect
		{
			get { return (RectTransform) transform; }
		}

		public void Init(BoostHeroDialog.SacrificeEntry data)
		{
			Data = data;

			// The button is optional; when present it gets the entry's button id.
			if (_mainButton != null)
				_mainButton.SetButtonName(data.ButtonId);

			// The consumable type is tested first; an entry of neither type gets no icon, though
			// the frame is still updated.
			var consumableData = data as BoostHeroDialog.SacrificeEntryConsmable;
			if (consumableData != null)
			{
				InitConsumable(_dataCenter, consumableData.ConsumableId);
			}
			else
			{
				var heroData = data as BoostHeroDialog.SacrificeEntryHero;
				if (heroData != null)
				{
					InitHero(_dataCenter, heroData.HeroId);
				}
			}

			// The frame mirrors the selection flag stored in the entry.
			_frameImage.gameObject.SetActive(Data.Selected);
		}

		public void SetEnvironment(DataCenter dataCenter, Action<BoostHeroDialogSacrificeElement> onSelect)
		{
			_onSelect = onSelect;
			_dataCenter = dataCenter;
		}

		public void Clear()
		{
		}

		public void Destroy()
		{
		}

		void InitConsumable(DataCenter dataCenter, string consumableId)
		{
			_heroImage.gameObject.SetActive(false);
			_consumableContainer.SetActive(true);
			var def = dataCenter.Defs.heroBoostConsumables[consumableId];
			// A missing exp value counts as 0, which leaves the xp label empty.
			InitCommon(def.icon, def.exp ?? 0, _consumableImage);

			// Material consumables replace the xp label with the localized equipment text.
			if (def.type == "material")
			{
				_levelText.text = Locale.Locale.TryGet("equipment");
			}
		}

		void InitHero(DataCenter dataCenter, int heroId)
		{
			_consumableContainer.SetActive(false);
			_heroImage.gameObject.SetActive(true);
			var hero = dataCenter.HeroesModel.Heroes[heroId];
			InitCommon(hero.Def.smallIcon, hero.CalculateSacrificeExp(), _heroImage);
		}

		void InitCommon(string icon, int exp, Image image)
		{
			// A positive exp gives "+", the grouped number and " xp"; zero or below clears the
			// label.
			if (exp > 0)
			{
				_levelText.text = String.Format("+{0} xp", Formatter.SplitNumber(exp));
			}
			else
			{
				_levelText.text = String.Empty;
			}
			_iconImage = image;
			_iconLoader = ResourceStorage.Instance.Get<Sprite>(icon);
			if (_iconLoader != null)
			{
				_iconLoader.GetAsset(OnIconLoaded);
			}
		}

		/// <summary>
		/// Drum entries pass 0 exp, so the label stays empty unless a branch overwrites it. Hero,
		/// consumable and hero part are checked in that order.
		/// </summary>
		public void InitDrumElement(OpenChestResult result, SharedLogic.ISharedLogic sharedLogic, DataCenter dataCenter)
		{
			if (result.hero != null)
			{
				_heroImage.gameObject.SetActive(true);
				_consumableContainer.SetActive(false);
				// result.hero picks one of the player's heroes, whose fusion counter drives the
				// star bar.
				var hero = sharedLogic.Data.self.heroes[result.hero.Value];
				var heroDef = sharedLogic.Defs.heroes[hero.defId];
				InitCommon(heroDef.smallIcon, 0, _heroImage);

				_heroStarsProgressBar.Init(hero.fusionCounter, TextAnchor.MiddleCenter);
			}
			else if (result.heroBoostConsumable != null)
			{
				InitConsumable(dataCenter, result.heroBoostConsumable);
			}
			else if (result.heroPart != null)
			{
				_heroImage.gameObject.SetActive(true);
				_consumableContainer.SetActive(false);
				var heroDef = sharedLogic.Defs.heroes[result.heroPart.defId];
				InitCommon(heroDef.smallIcon, 0, _heroImage);
				_levelText.text = Locale.Locale.TryGet("hero_part");
			}
		}

		public void InitDrumElement(ChestReward reward, SharedLogic.ISharedLogic sharedLogic, DataCenter dataCenter)
		{
			if (reward.hero != null)
			{
				_heroImage.gameObject.SetActive(true);
				_consumableContainer.SetActive(false);
				var heroDef = sharedLogic.Defs.heroes[reward.hero.defId];
				
				// The fusion counter defaults to 0 when the reward has no boost or no counter.
				var fusionCounter = 0;
				if (reward.hero.boost != null)
				{
					if (reward.hero.boost.fusionCounter != null)
						fusionCounter = reward.hero.boost.fusionCounter.Value;
				}
				
				InitCommon(heroDef.smallIcon, 0, _heroImage);
				
				_heroStarsProgressBar.Init(fusionCounter, TextAnchor.MiddleCenter);
			}
			else if (reward.heroBoostConsumable != null)
			{
				
				InitConsumable(dataCenter, reward.heroBoostConsumable);
			}
			else if (reward.heroPart != null)
			{
				_heroImage.gameObject.SetActive(true);
				_consumableContainer.SetActive(false);
				var heroDef = sharedLogic.Defs.heroes[reward.heroPart.defId];
				InitCommon(heroDef.smallIcon, 0, _heroImage);
				_levelText.text = Locale.Locale.TryGet("hero_part");
			}
		}

		void OnIconLoaded(Sprite sprite)
		{
			_iconImage.sprite = sprite;
			_iconImage.SetNativeSize();
		}

		void SetSelected(bool value)
		{
			// The entry object itself is changed, so the selection stays with the data when the
			// item is reused.
			Data.Selected = value;

			_frameImage.gameObject.SetActive(Data.Selected);

			// The callback runs after the frame is updated, so it sees the new state.
			if (_onSelect != null)
				_onSelect(this);
		}

		public void OnSelectClick()
		{
			SetSelected(!Data.Selected);
		}

		void OnDestroy()
		{
			// Dropping the callback and disposing the loader releases what Init and SetEnvironment
			// acquired.
			_onSelect = null;

			if (_iconLoader != null)
			{
				_iconLoader.Dispose();
				_iconLoader = null;
			}
		}
	}
}
