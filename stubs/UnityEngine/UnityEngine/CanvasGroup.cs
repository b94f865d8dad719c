// Stand-in for Unity's UnityEngine.CanvasGroup: keeps its values.
namespace UnityEngine
{
	public sealed class CanvasGroup : Component
	{
		public float alpha { get; set; } = 1f;
		public bool interactable { get; set; } = true;
		public bool blocksRaycasts { get; set; } = true;
		public bool ignoreParentGroups { get; set; }
	}
}
