/*
 * Audio categories numbered in declaration order, from Default at 0 to Music at 6.
 */
namespace Elravan.Audio
{
	public enum AudioPriority
	{
		Default,
		Create,
		Effect,
		Shot,
		Destroy,
		Ambient,
		Music
	}
}
