/*
 * Holds the per-type back button entries: a sprite, a locale key and the game state transition
 * each type starts. LocalScreenBackButtonSettings keeps these entries in a serialized array and
 * looks one up by type.
 */
using System;
using System.Linq;
using Rambo;
using UnityEngine;

namespace Assets.Scripts.Rambo.Gui.Controllers.PreviewScreens
{
	[Serializable]
	public class LocalScreenBackButtonSetting
	{
		[SerializeField]
		public BackButtonType type;
		[SerializeField]
		public Sprite sprite;
		[SerializeField]
		public string localeKey;

		/// <summary>
		/// Each of the four listed types maps to one GameStateManager call; any other value throws.
		/// </summary>
		public void OnClicked()
		{
			switch (type)
			{
				case BackButtonType.Home:
					GameStateManager.ReturnHome();
					break;
				case BackButtonType.GlobalMap:
					GameStateManager.OpenGlobalMap();
					break;
				case BackButtonType.Carrier:
					GameStateManager.GoToOurCarrier(null);
					break;
				case BackButtonType.ClanWar:
					GameStateManager.OpenClanGlobalMap();
					break;
				default:
					throw new NotImplementedException();
			}
		}
	}

	public class LocalScreenBackButtonSettings : MonoBehaviour
	{
		[SerializeField]
		private LocalScreenBackButtonSetting[] _settings;

		public LocalScreenBackButtonSetting GetSettings(BackButtonType type)
		{
			// If two entries share a type, the first one wins; when no entry matches, an exception
			// naming the type is thrown.
			var result = _settings.FirstOrDefault(s => s.type == type);
			if (result == null)
			{
				throw new Exception("BackButtonSettings not configured properly. Cant find settings for type = " + type);
			}
			return result;
		}
	}

}
