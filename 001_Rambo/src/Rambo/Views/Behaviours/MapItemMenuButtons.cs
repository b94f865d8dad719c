/*
 * Builds and animates a set of map item menu buttons. Init stores the sprite settings and the
 * per-type button data, shows or hides an optional caption, then rebuilds the buttons: each data
 * entry is instantiated from the prefab into the next container and indexed by its button type.
 * SetButtonInfo, SetButtonValue and ShowPlusButtonIcon look a button up by type and do nothing for
 * a type that was not built. AnimateShow plays this object's animation and reveals the containers
 * in a stagger; AnimateHide plays that animation backwards and runs the callback once it stops.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Views.Behaviours
{
	internal class MapItemMenuButtons : MonoBehaviour
	{
		[SerializeField] private GameObject _buttonPrefab;
		[SerializeField] private Text _buttonText;
		[SerializeField] private RectTransform[] _buttonContainers;

		/// <summary>
		/// Keyed by button type, so each type has at most one live button; the whole map is rebuilt
		/// on each Init.
		/// </summary>
		private readonly Dictionary<CanvasButtonType, MapItemMenuButton> _buttons = new Dictionary<CanvasButtonType, MapItemMenuButton>();
		private LocationMapItemSettings _settings;
		private Dictionary<CanvasButtonType, MapItemMenuButton.ButtonInfo> _buttonData;

		public void Init(LocationMapItemSettings settings, Dictionary<CanvasButtonType, MapItemMenuButton.ButtonInfo> buttonData, string buttonText)
		{
			_settings = settings;
			_buttonData = buttonData;

			// Only a null caption hides the label; an empty string still shows it.
			var enable = buttonText != null;
			_buttonText.gameObject.SetActive(enable);
			if (enable)
			{
				_buttonText.text = buttonText;
			}

			UpdateView();
		}

		private void UpdateView()
		{
			if (_buttons != null)
			{
				foreach (var button in _buttons.Values)
				{
					Destroy(button.gameObject);
				}
			}

			// Old buttons are destroyed before the map is cleared, so repeated Init calls do not
			// stack duplicate buttons.
			_buttons.Clear();

			var idx = 0;
			foreach (var kv in _buttonData)
			{
				// Containers are used in enumeration order, one per entry, so there must be at
				// least as many containers as data entries or the indexing throws.
				var container = _buttonContainers[idx++];
				var button = _buttonPrefab.InstantiateInParent<MapItemMenuButton>(container);
				button.gameObject.name = "Button_" + kv.Key;
				button.Setup(_settings.GetSprite(kv.Key), kv.Key.ToString());
				button.SetInfo(kv.Value);
				_buttons[kv.Key] = button;
			}
		}

		public void SetButtonInfo(CanvasButtonType type, MapItemMenuButton.ButtonInfo info)
		{
			if (_buttons == null)
			{
				return;
			}

			MapItemMenuButton button;
			if (_buttons.TryGetValue(type, out button))
			{
				button.SetInfo(info);
			}
		}

		public void SetButtonValue(CanvasButtonType type, string value)
		{
			if (_buttons == null)
			{
				return;
			}

			MapItemMenuButton button;
			if (_buttons.TryGetValue(type, out button))
			{
				button.SetValue(value);
			}
		}

		public void ShowPlusButtonIcon(CanvasButtonType type)
		{
			if (_buttons == null)
			{
				return;
			}

			MapItemMenuButton button;
			if (_buttons.TryGetValue(type, out button))
			{
				button.ShowPlusIcon();
			}
		}

		public void AnimateShow()
		{
			StartCoroutine(AnimateShowCoro());
		}

		public void AnimateHide(Action cb)
		{
			StartCoroutine(AnimateHideCoro(cb));
		}

		private IEnumerator AnimateShowCoro()
		{
			animation.Play();

			foreach (var container in _buttonContainers)
			{
				container.gameObject.SetActive(true);
				container.animation.Play();
				container.animation.wrapMode = WrapMode.Once;
				var state = container.animation[container.animation.clip.name];

				// Waits until the container's clip is half played, or has stopped, before opening
				// the next container, so the buttons appear overlapped rather than all at once.
				while (state.normalizedTime < 0.5 && container.animation.isPlaying)
				{
					yield return null;
				}
			}
		}

		private IEnumerator AnimateHideCoro(Action cb)
		{
			animation.Play();
			// Starting at the end with speed -1 runs the show clip in reverse as the hide
			// animation.
			animation[animation.clip.name].normalizedTime = 1;
			animation[animation.clip.name].speed = -1;

			while (animation.isPlaying)
			{
				yield return null;
			}

			cb();
		}
	}
}
