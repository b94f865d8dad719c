/*
 * Pushes serialized fog and ambient-light settings into Unity's global RenderSettings when the
 * component wakes, in edit mode too. Later it moves the linear fog start and end distances between
 * their min and max by a 0 to 1 factor. Initialize is virtual, so subclasses can add more global
 * state after these base settings are applied.
 */
using UnityEngine;

namespace Assets.Scripts.Rambo.Common
{
	[ExecuteInEditMode]
	public class FogData : MonoBehaviour 
	{
		#pragma warning disable 649
		[SerializeField]
		protected Color _fogColor;
		[SerializeField]
		protected float _linearFogStartMin;
		[SerializeField]
		protected float _linearFogEndMin;

		[SerializeField]
		protected float _linearFogStartMax;
		[SerializeField]
		protected float _linearFogEndMax;
		[SerializeField]
		protected FogMode _fogMode = FogMode.Linear;
		[SerializeField]
		protected Color _ambientLight;
		[SerializeField]
		protected bool _fogEnabled = true;
		#pragma warning restore 649

		void Awake ()
		{
			Initialize();
		}

		public virtual void Initialize ()
		{
			RenderSettings.fog = _fogEnabled;
			RenderSettings.fogColor = _fogColor;
			RenderSettings.fogMode = _fogMode;
			RenderSettings.ambientLight = _ambientLight;
		}

		public void SetFogLinearByZoom(float distance)
		{
			// When fog is disabled, the distances are left as they were.
			if (_fogEnabled)
			{
				// Mathf.Lerp clamps distance to 0..1. For example, a start min of 10, a max of 50
				// and a distance of 0.5 give a start of 30.
				RenderSettings.fogStartDistance = Mathf.Lerp(_linearFogStartMin, _linearFogStartMax, distance);
				RenderSettings.fogEndDistance = Mathf.Lerp(_linearFogEndMin, _linearFogEndMax, distance);
			}
		}
	}
}
