// Stand-in for Unity's UnityEngine.ExecuteInEditMode attribute (editor only; no effect here).
namespace UnityEngine
{
	public sealed class ExecuteInEditMode : System.Attribute
	{
	}
}
