// Stand-in for Unity's UnityEngine.QualityLevel.
namespace UnityEngine
{
	public enum QualityLevel
	{
		Fastest,
		Fast,
		Simple,
		Good,
		Beautiful,
		Fantastic
	}
}
