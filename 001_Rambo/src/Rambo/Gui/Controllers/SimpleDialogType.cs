/*
 * Simple dialog kinds Ok, YesNo and Timer, with None as zero.
 */
namespace Rambo.Gui.Controllers
{
	public enum SimpleDialogType
	{
		None,
		Ok,
		YesNo,
		Timer
	}
}
