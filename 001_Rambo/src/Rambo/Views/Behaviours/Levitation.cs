/*
 * Bobs the object's local Y along a sine wave between _margin and _margin + _amplitude, and puts
 * the original Y back on destroy.
 */
using UnityEngine;

namespace Rambo.Views.Behaviours
{
	public class Levitation : MonoBehaviour
	{
		[SerializeField]
		private float _twoPi = Mathf.PI * 2;

		[SerializeField]
		private float _margin = .1f;
		
		[SerializeField]
		private float _amplitude = .2f;
		
		[SerializeField]
		private float _period = 1.2f;
		
		private float _cachedYPos;
		
		private float _startTime;
		
		private void Start()
		{
			// Starting three quarters of a period back puts the sine at -1 on the first frame, so
			// the motion begins at its lowest point, _margin.
			_startTime = Time.time - _period * 0.75f;
			_cachedYPos = transform.localPosition.y;
		}

		private void Update()
		{
			var current = Mathf.Sin(_twoPi * ((Time.time - _startTime) / _period));
			var align = (current + 1) / 2;
			var y = align * _amplitude + _margin;
			SetYPos(y);
		}

		private void OnDestroy()
		{
			SetYPos(_cachedYPos);
		}

		private void SetYPos(float y)
		{
			var pos = transform.localPosition;
			pos.y = y;
			transform.localPosition = pos;
		}
	}
}
