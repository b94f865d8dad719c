/*
 * Asks the player to pay premium currency for a speed-up, or runs the speed-up at once. When the
 * cost has a positive "real" amount, a SimpleDialog shows the price on its OK button, checks the
 * cost on confirm and then calls onSpeedup. Otherwise onSpeedup runs immediately and null is
 * returned, so callers must accept a null dialog.
 */
using System;
using Rambo.Gui.Data;
using Rambo.Models;

namespace Rambo.Gui.Controllers
{
	public static class SpeedupDialog
	{
        public static SimpleDialog Show(GuiManager guiManager, StringsEntry stringsEntry, PlayerResources cost, Action speedUpCallback, ButtonEntry buttonEntry = null, Action buttonCallback = null)
        {
			return Show(guiManager,
				stringsEntry.Title,
				stringsEntry.Text,
				cost,
				Elravan.Locale.Locale.TryGet(stringsEntry.ObjectName),
				speedUpCallback, buttonEntry, buttonCallback);
		}  
        
		public static SimpleDialog Show(GuiManager guiManager, string title, string description, PlayerResources cost, string target, Action onSpeedup, ButtonEntry buttonEntry = null, Action buttonCallback = null)
		{
			SimpleDialog dialog = null;
			int realTest = cost.GetResource("real");
			if ( realTest > 0 ) 
			{
				dialog = guiManager.Show<SimpleDialog>(Elravan.Gui.DisplayMode.Dialog, false);
                // The price string becomes the OK button's number; target and realTest fill the
                // description's format arguments.
                dialog.InitOkDialogWithArgs(title, description, realTest.ToString(), target, realTest);
				dialog.InitCostCheck(cost);
				dialog.OnOkCallback += onSpeedup;
				if (buttonEntry != null && buttonCallback != null)
					dialog.InitOptionalButton(Elravan.Locale.Locale.TryGet(buttonEntry.Label), buttonEntry.Icon, buttonCallback);
			}
			else 
			{
				onSpeedup();
			}
			return dialog;
		}
	}
}
