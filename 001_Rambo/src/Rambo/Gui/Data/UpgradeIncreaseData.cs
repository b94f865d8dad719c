/*
 * Increase badge for upgrades: only a value, shown with the upgrade icon tint.
 */
namespace Rambo.Gui.Data 
{
	public class UpgradeIncreaseData : InfoDetailsIncreaseData
	{
		public UpgradeIncreaseData(string value)
			: base( value, (TintedIcon.TintColor)InfoIncreaseIconType.Upgrade )
		{
		}
	}
}
