// Stand-in for Unity's UnityEngine.StaticBatchingUtility: nothing is drawn, so there is nothing to combine.
namespace UnityEngine
{
	public static class StaticBatchingUtility
	{
		public static void Combine(GameObject staticBatchRoot)
		{
		}
	}
}
