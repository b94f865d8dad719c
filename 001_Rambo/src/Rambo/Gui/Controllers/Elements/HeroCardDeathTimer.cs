/*
 * While the hero is dead, refreshes the remaining death time and the speed-up cost in the "real"
 * resource. It does this at most once per 1000 time units. Init runs Update immediately.
 */
using Elravan.Common;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
	public class HeroCardDeathTimer : MonoBehaviour
	{
		[SerializeField]
		private Text _speedUpCostText;
		[SerializeField]
		private Text _timeLeftText;

		private TimeProvider _timeProvider;

		private double _lastTime;
		private Rambo.Models.HeroModel _hero;

		public void Init(TimeProvider timeProvider, Rambo.Models.HeroModel hero)
		{
			_timeProvider = timeProvider;
			_hero = hero;

			Update();
		}

		private void Update()
		{
			if (!_hero.Dead)
			{
				return;
			}

			var time = _timeProvider.GetTime();
			// _lastTime starts at 0, so the first check passes.
			if (time < _lastTime + 1000d)
			{
				return;
			}

			_lastTime = time;

			// Remaining time is the death end time minus now, truncated to long.
			var leftTime = (long)(_hero.Data.deathEndTime.Value - time);
			_timeLeftText.text = Utils.Converter.MsToFormatedString(leftTime);
			_speedUpCostText.text = _hero.CalculateSpeedUpCost().GetResource("real").ToString();
		}
	}
}
