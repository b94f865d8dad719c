using UnityEngine;

namespace Rambo.Views.Behaviours
{
	/// <summary>
	/// Settings shared by the map items of a scene: the clip and material of the selection highlight.
	/// </summary>
	public class CommonMapItemSettings : MonoBehaviour
	{
		#pragma warning disable 649
		[SerializeField]
		private AnimationClip _selectAnimation;
		[SerializeField]
		private Material _selectMaterial;
		#pragma warning restore 649

		public AnimationClip SelectAnimation { get { return _selectAnimation; } }
		public Material SelectMaterial { get { return _selectMaterial; } }
	}
}
