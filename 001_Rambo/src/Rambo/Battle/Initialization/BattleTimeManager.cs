/*
 * Steps the game through a fixed list of speed multipliers and applies the chosen one to Unity's
 * global Time.timeScale, so every time-scaled system is affected; Uninit restores the first speed.
 */
using UnityEngine;

namespace Rambo.Battle.Initialization
{
	public class BattleTimeManager
	{
		private int _currentSpeedIndx;
		private readonly float[] _speeds = new[] { 1f };

		public BattleTimeManager(float[] speeds)
		{
			_speeds = speeds;
		}

		public int CurrentSpeedIndex
		{
			get { return _currentSpeedIndx; }
			set
			{
				// Wraps the index, so with three speeds ChangeSpeed from index 2 goes back to 0.
				_currentSpeedIndx = value%_speeds.Length;
				Time.timeScale = _speeds[_currentSpeedIndx];
			}
		}

		public int SpeedsCount
		{
			get { return _speeds.Length; }
		}

		public void ChangeSpeed()
		{
			CurrentSpeedIndex += 1;
		}

		public float GetCurrentSpeed()
		{
			return _speeds[CurrentSpeedIndex];
		}

		public void Uninit()
		{
			CurrentSpeedIndex = 0;
		}
	}
}
