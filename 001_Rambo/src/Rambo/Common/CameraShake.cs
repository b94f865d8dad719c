using UnityEngine;

namespace Rambo.Common
{
	/// <summary>
	/// Shakes the camera it sits on for a short time after a heavy battle effect; the offset is
	/// undone each frame, so the camera's own movement is kept.
	/// </summary>
	public class CameraShake : MonoBehaviour
	{
		[SerializeField]
		private float _duration = 0.5f;
		[SerializeField]
		private float _amplitude = 0.3f;

		private float _timeLeft;
		private Vector3 _offset;

		public void BeginShake()
		{
			_timeLeft = _duration;
		}

		private void LateUpdate()
		{
			transform.position -= _offset;
			_offset = Vector3.zero;
			if (_timeLeft <= 0)
			{
				return;
			}
			_timeLeft -= Time.deltaTime;
			float power = _amplitude * Mathf.Clamp01(_timeLeft / _duration);
			_offset = new Vector3(Random.Range(-power, power), Random.Range(-power, power), Random.Range(-power, power));
			transform.position += _offset;
		}
	}
}
