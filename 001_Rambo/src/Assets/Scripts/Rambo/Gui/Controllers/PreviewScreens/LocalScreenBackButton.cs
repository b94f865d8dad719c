/*
 * Sets up a back button for a given type. The button loads its settings prefab as a child, then
 * takes the sprite, localised label and click action that match the type, and routes clicks to
 * that action. GetFromGameState picks the type from the current game state.
 */
using System;
using Elravan.Locale;
using Elravan.Resources;
using Rambo;
using Rambo.Tutorial;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Rambo.Gui.Controllers.PreviewScreens
{
	public class LocalScreenBackButton : SpecialButton
	{
		private const string _settingsPrefabName = "Gui/BackButtonSettings";

		[SerializeField]
		public Text label;

		private LocalScreenBackButtonSettings _settings;
		private Action _clickHandler;

		/// <summary>
		/// Carrier is checked first, so it wins when both flags are set; with neither flag set, the
		/// result is Home.
		/// </summary>
		public static BackButtonType GetFromGameState()
		{
			var type = BackButtonType.Home;
			if (GameStateManager.GameState.IsOurCarrier)
			{
				type = BackButtonType.Carrier;
			}else if (GameStateManager.GameState.IsClanGlobalMap)
			{
				type = BackButtonType.ClanWar;
			}
			return type;
		}

		public void Init(BackButtonType type)
		{
			if (_settings == null)
			{
				// The settings object is created on the first Init only and reused by later calls.
				_settings = ResourceStorage.Instance.Get<GameObject>(_settingsPrefabName).Asset.InstantiateInParent<LocalScreenBackButtonSettings>(gameObject);
			}
			var settings = _settings.GetSettings(type);
			(targetGraphic as Image).sprite = settings.sprite;
			label.text = Locale.TryGet(settings.localeKey);
			_clickHandler = settings.OnClicked;
			// A fresh event drops the listeners from earlier Init calls, so a reused button runs
			// only the latest handler.
			onClick = new Button.ButtonClickedEvent();
			onClick.AddListener(OnClick);
		}

		public void OnClick()
		{
			if (_clickHandler != null)
			{
				_clickHandler();
			}
		}
	}
}
