// Stand-in for Unity's UnityEngine.UI.HorizontalLayoutGroup.
namespace UnityEngine.UI
{
	public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup
	{
	}
}
