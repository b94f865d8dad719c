using System.Collections;
using System.Collections.Generic;
using Elravan.Common.Resources;
using Elravan.Locale;
using Elravan.Resources;
using Rambo.Clans;
using Rambo.Gui.Controllers.Clans;
using lanvetor.rambo.clanData;
using lanvetor.rambo.defData;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Rambo.GlobalMap
{
	/// <summary>
	/// The label over a world map item: name and level, the clan logo of a clan base or ship, the
	/// material of an equipment cell and the mission mark of a story cell. Touching it runs the
	/// callbacks of the item; it shows only when it has something to show.
	/// </summary>
	public class GlobalItemBubble : MonoBehaviour
	{
		[SerializeField]
		private Text _nameText;
		[SerializeField]
		private Text _levelText;
		[SerializeField]
		private GameObject _enemyMark;
		[SerializeField]
		private GameObject _ownMark;
		[SerializeField]
		private ClanLogoRenderer _clanLogo;
		[SerializeField]
		private Image _materialIcon;
		[SerializeField]
		private GameObject _missionMark;
		[SerializeField]
		private EventTrigger _eventTrigger;
		[SerializeField]
		private CanvasGroup _canvasGroup;
		[SerializeField]
		private float _fadeTime = 0.3f;

		private IResource<Sprite> _materialSprite;
		private Coroutine _fade;

		public bool Visible { get; private set; }

		public void Init(GlobalMapItem cell, bool isEnemy, Dictionary<EventTriggerType, UnityAction<BaseEventData>> callbacks)
		{
			Setup(cell.Name, cell.Level, isEnemy, callbacks);
		}

		public void Init(GlobalMapItem cell, int? clanLogo, int? clanLevel, ClanDef clanDef, Dictionary<EventTriggerType, UnityAction<BaseEventData>> callbacks)
		{
			Setup(cell.Name, clanLevel, false, callbacks);
			SetClanLogo(clanLogo, clanDef);
		}

		/// <summary>
		/// A cell nobody holds yet: an equipment cell shows its name and material, a story cell
		/// its mission mark.
		/// </summary>
		public void Init(GlobalMapItemView cellView, int? level, Dictionary<EventTriggerType, UnityAction<BaseEventData>> callbacks)
		{
			var equipDef = cellView.CellDef as GlobalMapCellEquipDef;
			Setup(equipDef != null ? Locale.TryGet(equipDef.name) : null, level, true, callbacks);

			var iconId = cellView.GetMaterialIcon();
			SetMaterialIcon(iconId);
			if (_missionMark != null)
			{
				_missionMark.SetActive(cellView.NeedShowMissionBubble());
			}
			Visible = Visible || !string.IsNullOrEmpty(iconId);
		}

		public void InitHeavyShip(Dictionary<EventTriggerType, UnityAction<BaseEventData>> callbacks, ClanDataBase clanData, ClanDef clanDef, bool isEnemy, int level)
		{
			Setup(clanData.name, level, isEnemy, callbacks);
			SetClanLogo(clanData.logo, clanDef);
		}

		public void InitLightShip(Dictionary<EventTriggerType, UnityAction<BaseEventData>> callbacks, bool isEnemy, int level)
		{
			Setup(null, level, isEnemy, callbacks);
		}

		public void SetInteractable(bool value)
		{
			if (_canvasGroup != null)
			{
				_canvasGroup.interactable = value;
				_canvasGroup.blocksRaycasts = value;
			}
		}

		/// <summary>
		/// Fades the bubble in or out over the fade time; a bubble with nothing to show stays
		/// hidden.
		/// </summary>
		public void SetVisibleWithFade(bool visible)
		{
			if (_fade != null)
			{
				StopCoroutine(_fade);
				_fade = null;
			}
			var target = visible && Visible ? 1f : 0f;
			if (_canvasGroup == null || !gameObject.activeInHierarchy)
			{
				if (_canvasGroup != null)
				{
					_canvasGroup.alpha = target;
				}
				return;
			}
			_fade = StartCoroutine(Fade(target));
		}

		private IEnumerator Fade(float target)
		{
			var start = _canvasGroup.alpha;
			for (var time = 0f; time < _fadeTime; time += Time.deltaTime)
			{
				_canvasGroup.alpha = Mathf.Lerp(start, target, time / _fadeTime);
				yield return null;
			}
			_canvasGroup.alpha = target;
			_fade = null;
		}

		private void Setup(string name, int? level, bool isEnemy, Dictionary<EventTriggerType, UnityAction<BaseEventData>> callbacks)
		{
			_nameText.gameObject.SetActive(!string.IsNullOrEmpty(name));
			_nameText.text = name ?? string.Empty;
			// Levels are shown one-based.
			_levelText.gameObject.SetActive(level.HasValue);
			_levelText.text = level.HasValue ? (level.Value + 1).ToString() : string.Empty;
			if (_enemyMark != null)
			{
				_enemyMark.SetActive(isEnemy);
			}
			if (_ownMark != null)
			{
				_ownMark.SetActive(!isEnemy);
			}
			if (_clanLogo != null)
			{
				_clanLogo.gameObject.SetActive(false);
			}
			SetMaterialIcon(null);
			if (_missionMark != null)
			{
				_missionMark.SetActive(false);
			}
			SetCallbacks(callbacks);
			Visible = !string.IsNullOrEmpty(name) || level.HasValue;
		}

		private void SetClanLogo(int? logo, ClanDef clanDef)
		{
			if (_clanLogo == null || !logo.HasValue)
			{
				return;
			}
			_clanLogo.gameObject.SetActive(true);
			_clanLogo.Init(new ClanLogo(logo.Value), clanDef);
			Visible = true;
		}

		private void SetMaterialIcon(string iconId)
		{
			if (_materialSprite != null)
			{
				_materialSprite.Dispose();
				_materialSprite = null;
			}
			if (_materialIcon == null)
			{
				return;
			}
			_materialIcon.gameObject.SetActive(!string.IsNullOrEmpty(iconId));
			if (!string.IsNullOrEmpty(iconId))
			{
				_materialSprite = ResourceStorage.Instance.Get<Sprite>(iconId);
				_materialSprite.GetAsset(sprite => _materialIcon.sprite = sprite);
			}
		}

		/// <summary>
		/// Replaces the touch handlers with the item's, so a reused bubble does not keep old ones.
		/// </summary>
		private void SetCallbacks(Dictionary<EventTriggerType, UnityAction<BaseEventData>> callbacks)
		{
			if (_eventTrigger == null)
			{
				_eventTrigger = GetComponent<EventTrigger>();
				if (_eventTrigger == null)
					_eventTrigger = gameObject.AddComponent<EventTrigger>();
			}
			_eventTrigger.delegates = new List<EventTrigger.Entry>();
			if (callbacks == null)
			{
				return;
			}
			foreach (var callback in callbacks)
			{
				var trigger = new EventTrigger.TriggerEvent();
				trigger.AddListener(callback.Value);
				_eventTrigger.delegates.Add(new EventTrigger.Entry { eventID = callback.Key, callback = trigger });
			}
		}

		private void OnDestroy()
		{
			SetMaterialIcon(null);
		}
	}
}
