namespace Rambo.Gui.Data
{
	/// <summary>
	/// The tints an info icon takes, each a packed hex RGB colour.
	/// </summary>
	public static class TintedIcon
	{
		public enum TintColor
		{
			Green = 0x219D04,
			Blue = 0x0066CF
		}
	}
}
