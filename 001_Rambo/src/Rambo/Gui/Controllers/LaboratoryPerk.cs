/*
 * Drives one perk tile. Init sets the title, starts an asynchronous icon load and sets the
 * progress capacity. SetCount then fills the bar, while SetTimer swaps the bar for a countdown
 * text refreshed every second until StopTimer swaps back. The loaded icon resource is released
 * when the object is destroyed.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Elravan.Resources;
using Elravan.Common;
using Elravan.Common.Resources;
using System;
using Elravan.Locale;
using Rambo.Gui.Controllers.Elements;
using Rambo.Utils.GuiEffect;
using Rambo.Utils;
using UnityEngine.Events;

namespace Rambo.Gui.Controllers
{
	public class LaboratoryPerk : MonoBehaviour
	{
		[SerializeField]
		private Text _title;
		[SerializeField]
		private Image _icon;
		[SerializeField]
		private Image _check;
		[SerializeField]
		private ResourceProgresBar _progress;
		[SerializeField]
		private GameObject _timer;
		[SerializeField]
		private Text _timerText;
		[SerializeField]
		private Button _button;
		[SerializeField]
		private GameObject _throbber;

		[SerializeField]
		private IEnumerator _timerUpdate;

		[SerializeField]
		private int _countMax;

		private IResource<Sprite> _resource;

		public void Init(string title, string icon, int countMax, UnityAction onClick)
		{
			// An empty or null title key hides the title instead of showing it blank.
			if (!string.IsNullOrEmpty(title))
			{
				_title.text = Locale.TryGet(title);
			}
			else
			{
				_title.gameObject.SetActive(false);
			}

			_resource = ResourceStorage.Instance.Get<Sprite>(icon);
			_resource.GetAsset(OnIconLoaded);

			_countMax = countMax;
			_progress.SetCapacity(countMax);

			if (onClick != null)
				_button.onClick.AddListener(onClick);
		}

		/// <summary>
		/// The throbber stays visible until the icon arrives.
		/// </summary>
		private void OnIconLoaded(Sprite s)
		{
			_icon.gameObject.SetActive(true);
			_icon.sprite = s;

			_throbber.gameObject.SetActive(false);
		}

		private void OnDestroy()
		{
			if (_resource != null)
				_resource.Dispose();
		}

		public void SetCount(int count)
		{
			_progress.SetValue(count, true);
			// The check mark is only ever turned on here, so a later lower count leaves it shown.
			if (count >= _countMax)
				_check.gameObject.SetActive(true);
		}

		public void SetEnabled(bool value)
		{
			GuiEffect.DesaturateEnable(_icon.gameObject, !value);
		}

		public void SetTimer(Func<long> timeLeft)
		{
			_timer.SetActive(true);
			_progress.gameObject.SetActive(false);

			// Any running countdown is stopped first, so repeated calls keep a single timer.
			this.StopBehaviourTimer(ref _timerUpdate);
			_timerUpdate = this.StartBehaviourTimer(1, true, () =>
			{
				_timerText.text = Converter.MsToFormatedString(timeLeft(), false, false);
			});
			// Stepping the enumerator by hand advances it once right away rather than waiting for
			// the scheduler.
			_timerUpdate.MoveNext();
		}

		public void StopTimer()
		{
			_timer.SetActive(false);
			_progress.gameObject.SetActive(true);
			
			this.StopBehaviourTimer(ref _timerUpdate);
		}
	}
}
