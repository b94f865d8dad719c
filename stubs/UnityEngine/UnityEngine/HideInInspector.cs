// Stand-in for Unity's UnityEngine.HideInInspector attribute (editor only; no effect here).
namespace UnityEngine
{
	[System.AttributeUsage(System.AttributeTargets.Field)]
	public sealed class HideInInspector : System.Attribute
	{
	}
}
