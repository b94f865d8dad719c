/*
 * Shows a hero boost consumable def as a market or chest item. It loads the icon asynchronously
 * and fits it to the container after the frame ends. It also sets the uppercased localized name
 * coloured by type, the description, and the amount. A per-instance copy of the blackout material
 * lets Blackout change its alpha. The ISharedLogic overload looks up the def by id and shows the
 * large icon with count 1. SetLockedState must come before Init for its text to replace the
 * description.
 */
using System;
using System.Collections;
using Elravan.Common.Resources;
using Elravan.Locale;
using Elravan.Resources;
using Elravan.SharedLogic;
using Rambo.Gui;
using Rambo.SharedLogic;
using lanvetor.rambo.defData;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
	public class HeroBoostConsumableElement : MarketElementBase, IChestInfoItem
	{
		[SerializeField]
		private RectTransform _iconContainer;
		[SerializeField]
		private Image _icon;
		[SerializeField]
		private Text _name;
		[SerializeField]
		private Image _descBack;
		[SerializeField]
		private Text _desc;
		[SerializeField]
		private Text _amount;
		[SerializeField]
		private Image _blackout;
		[SerializeField]
		private SpritesMap _spritesMap;
		[SerializeField]
		private ColorsMap _colorsMap;

		private string _lockedText;

		public event Action Clicked;

		public RectTransform Rect
		{
			get
			{
				return (RectTransform)(transform);
			}
		}

		public LayoutElement LayoutElement
		{
			get
			{
				return GetComponent<LayoutElement>();
			}
		}

		public void EnableButton(bool enable)
		{
			var button = GetComponent<Button>();
			if (button != null)
			{
				button.enabled = enable;
			}
		}

		public void Blackout(float blackout)
		{
			if (blackout > 0)
			{
				_blackout.gameObject.SetActive(true);
				// Changes the material that Init replaced with a per-element copy.
				_blackout.material.SetColor("_Color", new Color(1, 1, 1, blackout));
			}
			else
			{
				_blackout.gameObject.SetActive(false);
			}
		}

		public void Init(ISharedLogic sharedLogic, GuiManager guiManager, string defId, params object[] args)
		{
			// An unknown id leaves the element untouched.
			if (sharedLogic.Defs.heroBoostConsumables.ContainsKey(defId))
			{
				Init(sharedLogic.Defs.heroBoostConsumables[defId], 1, true);
			}
		}

		public void SetLockedState(string chestLockedMessage)
		{
			_lockedText = chestLockedMessage;
		}

		private void SetIcon(Sprite sprite)
		{
			_icon.sprite = sprite;
			StartCoroutine(OnFrameEnded());
		}

		/// <summary>
		/// Fits the sprite's aspect ratio inside the area: a 200x100 sprite in 150x120 gives width
		/// min(240,150) = 150 and height 75.
		/// </summary>
		private IEnumerator OnFrameEnded()
		{
			yield return new WaitForEndOfFrame();
			var rect = _icon.sprite.rect;
			float spriteRatio = rect.width / _icon.sprite.rect.height;

			Vector2 containerSize = Rect.sizeDelta + _iconContainer.sizeDelta;
			float width = Mathf.Min(containerSize.y * spriteRatio, containerSize.x);
			_icon.rectTransform.sizeDelta = new Vector2(width, width / spriteRatio);
		}

		public void Init(HeroBoostConsumableDef def, int count, bool largeIcon = false)
		{
			IResource<Sprite> iconResource = ResourceStorage.Instance.Get<Sprite>(!largeIcon ? def.icon : def.largeIcon);
			iconResource.GetAsset(SetIcon);

			_name.text = Locale.TryGet(def.name).ToUpperInvariant();
			if (_colorsMap != null)
			{
				_name.color = _colorsMap[def.type];
			}

			if (_descBack != null)
			{
				_descBack.sprite = _spritesMap.GetSprite(def.type);
			}

			if (def.exp != null)
			{
				_desc.text = Locale.TryGet(def.desc, def.exp);
			}
			else
			{
				_desc.text = Locale.TryGet(def.desc);
			}

			// Locked text overrides any localized description.
			if (_lockedText != null)
			{
				_desc.text = _lockedText;
			}

			if (_blackout != null)
			{
				// Copies the material so alpha changes affect only this element.
				var instance = UnityEngine.Object.Instantiate(_blackout.material) as Material;
				instance.name = _blackout.material + "_COPY";
				_blackout.material = instance;
			}

			if (_amount != null)
			{
				_amount.text = string.Format("x{0}", count);
			}
		}

		public void OnClicked()
		{
			if (Clicked != null)
			{
				Clicked();
			}
		}

		private void OnDestroy()
		{
			// Drops subscribers so they are not held by the destroyed element.
			Clicked = null;
		}
	}
}
