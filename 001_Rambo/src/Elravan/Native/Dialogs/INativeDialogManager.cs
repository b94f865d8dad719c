/*
 * Shows native dialogs and reports the choice through a callback. ShowOk passes no value,
 * ShowYesNo passes a bool and ShowRateUs passes a RateUsResult. The manager is disposable.
 */
using System;

namespace Elravan.Native.Dialogs
{
	public interface INativeDialogManager : IDisposable
	{
		void ShowOk(string title, string message, string buttonCaption, Action callback);

		void ShowYesNo(string title, string message, string yesCaption, string noCaption, Action<bool> callback);

		void ShowRateUs(string title, string message, string nowCaption, string laterCaption, string neverCaption, Action<RateUsResult> callback);
	}
}
