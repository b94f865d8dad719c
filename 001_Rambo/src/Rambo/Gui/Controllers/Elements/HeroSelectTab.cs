/*
 * Represents one tab of the hero selection screen. The tab remembers its resting position and
 * shifts by an offset when selected. Hero tabs also show a counter of new heroes. Init supplies
 * the action settings and data center and refreshes the counter, and the grid settings are exposed
 * for the caller to apply.
 */
using Elravan.Gui;
using Elravan.Locale;
using Rambo.Utils;
using Rambo.Models;
using Rambo.Utils.GuiEffect;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
	public class HeroSelectTab : MonoBehaviour
	{
		//---------------------------------------
		#region Serialized Fields
		//---------------------------------------

		[SerializeField]
		private HeroSelectTabKind _kind;
		[SerializeField]
		private RectTransform _offsetObject;
		[SerializeField]
		private Vector2 _offsetDelta;
		[SerializeField]
		private StretchCounter _counter;
		[SerializeField]
		private GridLayoutSettings _gridLayoutSettings;
		[SerializeField]
		private Toggle _toggle;

		#endregion

		//---------------------------------------
		#region Fields
		//---------------------------------------

		private Vector2 _originalOffsetObjectPosition;
		private HeroActionData _settings;
		private DataCenter _dataCenter;

		#endregion


		//---------------------------------------
		#region Properties
		//---------------------------------------

		public HeroSelectTabKind Kind { get { return _kind; } }

		public GridLayoutSettings GridLayoutSettings { get { return _gridLayoutSettings; } }

		#endregion

		//---------------------------------------
		#region Unity methods
		//---------------------------------------
		private void Awake()
		{
			// Captured once, so SetSelected always moves relative to the starting position and
			// offsets do not accumulate.
			_originalOffsetObjectPosition = _offsetObject.anchoredPosition;
		}

		#endregion

		//---------------------------------------
		#region Public methods
		//---------------------------------------
		public void Init(HeroActionData settings, DataCenter dataCenter)
		{
			this._settings = settings;
			this._dataCenter = dataCenter;
			UpdateCounter();
		}

		/// <summary>
		/// Selecting adds the delta to the stored position. For example, a start of (0,0) with a
		/// delta of (0,10) gives (0,10), and deselecting returns the tab to (0,0).
		/// </summary>
		public void SetSelected(bool selected)
		{
			_offsetObject.anchoredPosition = !selected ? _originalOffsetObjectPosition :
				_originalOffsetObjectPosition + _offsetDelta;
		}

		/// <summary>
		/// Only hero tabs that have a counter update. It must run after Init, because it reads the
		/// settings and the data center set there.
		/// </summary>
		public void UpdateCounter()
		{
			if (_counter != null && Kind == HeroSelectTabKind.Hero)
			{
				_counter.SetValue(_dataCenter.HeroesModel.GetNewCount(_settings.ShowChests));
			}
		}

		public void SetInteractable(bool value)
		{
			_toggle.interactable = value;
		}

		#endregion
	}
}
