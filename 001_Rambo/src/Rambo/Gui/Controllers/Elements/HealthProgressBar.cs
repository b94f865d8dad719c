/*
 * Grows a bar image from the model's starting damage fraction to full width as the damage timer
 * ticks. Awake records the full rect, Init applies the start fraction, and Update interpolates
 * while the timer is ticking.
 */
using Rambo.Models;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
	public class HealthProgressBar : MonoBehaviour
	{
		[SerializeField]
		private Image _image;

		private Rect _startRect;
		private float _damagePct;

		private IMapItemModel _model;

		private void Awake()
		{
			_startRect = _image.rectTransform.rect;
		}

		public void Init(IMapItemModel model)
		{
			_model = model;
			if (_model.DamageState != null)
			{
				// startPercent is in hundredths of a percent: 5000 becomes 0.5, or half width.
				_damagePct = ((float)_model.DamageState.startPercent / 10000);
				_image.rectTransform.sizeDelta = new Vector2(_startRect.width * _damagePct, _startRect.height);
			}
		}

		private void Update()
		{
			if (_model.DamageState == null || _model.DamageStateInfo == null || !_model.DamageStateInfo.Ticking)
			{
				return;
			}

			var elapsedTime = _model.DamageStateInfo.GetElapsedTime();
			var duration = _model.DamageStateInfo.GetDuration();

			// Start 0.5, elapsed 30 of 60 gives 0.5 + 0.5 * 0.5 = 0.75; nothing clamps past the
			// duration.
			var pct = _damagePct + (1 - _damagePct) * (elapsedTime / duration);
			_image.rectTransform.sizeDelta = new Vector2(_startRect.width * pct, _startRect.height);
		}

		private void OnDestroy()
		{
			_model = null;
		}
	}
}
