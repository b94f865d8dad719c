/*
 * Serializable chat channels, with Clan as zero and None declared last.
 */
using System;

namespace Rambo.Chat
{
	[global::System.Serializable]
	public enum ChatChannel
	{
		Clan,
		Country,
		None
	}
}
