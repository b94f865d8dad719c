/*
 * Bit flags for audio kinds that can be combined, so Sound | Chest is 5.
 */
using System;

namespace Elravan.Audio
{
	[Flags]
	public enum AudioTags
	{
		Sound = 1,
		Music = 2,
		Chest = 4
	}
}
