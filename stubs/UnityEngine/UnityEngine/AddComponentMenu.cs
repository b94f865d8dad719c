// Stand-in for Unity's UnityEngine.AddComponentMenu attribute (editor only; no effect here).
namespace UnityEngine
{
	public sealed class AddComponentMenu : System.Attribute
	{
		public AddComponentMenu(string menuName)
		{
		}

		public AddComponentMenu(string menuName, int order)
		{
		}
	}
}
