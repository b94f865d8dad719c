/*
 * Serializable market sections, including clan variants, with None as zero.
 */
using System;

namespace Rambo.Gui.Controllers
{
	[global::System.Serializable]
	public enum MarketType
	{
		None,
		Premium,
		Economy,
		Defense,
		Support,
		ClanDefense,
		ClanSupport,
		ClanEconomy
	}
}
