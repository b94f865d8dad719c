/*
 * Drives the battle speed button from pointer events. A short press steps to the next speed
 * through the time manager. Holding for half a second ramps up one speed index every 0.3 s, and
 * releasing after a hold puts back the speed saved at press time. The label is refreshed to "x"
 * plus the current speed after every change.
 */
using Rambo.Battle.Initialization;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
	public class SpeedupTimeButton : MonoBehaviour
	{
		[SerializeField]
		private Text _speedButtonLabel;

		private BattleTimeManager _timeManager;
		private int _savedSpeed;

		private bool _speedupClickLocked;
		private IEnumerator _speedUpCoroutine;

		public void Init(BattleTimeManager timeManager)
		{
			_timeManager = timeManager;
			UpdateCurrentSpeed();
		}

		public void OnSpeedupPointerDown()
		{
			_savedSpeed = _timeManager.CurrentSpeedIndex;
			StartSpeedUpCoroutine();
		}

		public void OnSpeedupPointerUp()
		{
			StopSpeedUpCoroutine();

			// Set only after the hold delay has passed, so a release after a hold restores the
			// speed instead of stepping it.
			if (_speedupClickLocked)
			{
				_timeManager.CurrentSpeedIndex = _savedSpeed;
				UpdateCurrentSpeed();
				_speedupClickLocked = false;
			}
			else
			{
				_timeManager.ChangeSpeed();
				UpdateCurrentSpeed();
			}
		}

		private void StartSpeedUpCoroutine()
		{
			// Stopping first keeps only one ramp running if pointer-down fires twice.
			StopSpeedUpCoroutine();

			_speedUpCoroutine = SpeedUpCoroutine();
			StartCoroutine(_speedUpCoroutine);
		}

		private void StopSpeedUpCoroutine()
		{
			if (_speedUpCoroutine != null)
			{
				StopCoroutine(_speedUpCoroutine);
				_speedUpCoroutine = null;
			}
		}

		private IEnumerator SpeedUpCoroutine()
		{
			yield return new WaitForSeconds(0.5f);
			_speedupClickLocked = true;

			for (int speed = _timeManager.CurrentSpeedIndex + 1; speed < _timeManager.SpeedsCount; speed++)
			{
				_timeManager.CurrentSpeedIndex = speed;
				UpdateCurrentSpeed();

				yield return new WaitForSeconds(0.3f);
			}

			_speedUpCoroutine = null;
		}

		private void UpdateCurrentSpeed()
		{
			_speedButtonLabel.text = "x" + _timeManager.GetCurrentSpeed();
		}
	}
}
