using UnityEngine;

namespace Rambo.Fx
{
	/// <summary>
	/// Pulses a float property of the selection material (0..1..0 over the period) while enabled.
	/// </summary>
	public class BuildingGlowFactor : MonoBehaviour
	{
		[SerializeField]
		private float _period = 1f;

		private Material _material;
		private string _property;
		private float _startTime;

		public void Init(Material material, string property)
		{
			_material = material;
			_property = property;
			_startTime = Time.time;
		}

		private void Update()
		{
			if (_material == null)
			{
				return;
			}
			_material.SetFloat(_property, Mathf.PingPong((Time.time - _startTime) * 2f / _period, 1f));
		}
	}
}
