// Stand-in for Unity's UnityEngine.SerializeField attribute: marks a field the editor stores.
namespace UnityEngine
{
	[System.AttributeUsage(System.AttributeTargets.Field)]
	public sealed class SerializeField : System.Attribute
	{
	}
}
