/*
 * Shows Android dialogs through a Java dialog manager and delivers the button result to C#
 * callbacks. Create spawns a uniquely named GameObject carrying the Android component, and Awake
 * passes that object's name to Java. The private On…Clicked handlers have no C# callers; they are
 * reached by name through that object. Each Show call stores one callback per dialog kind, and the
 * matching handler runs it once and then clears it.
 */
using UnityEngine;
using System;

namespace Elravan.Native.Dialogs
{
	public static class NativeDialogManagerFactory
	{
		public static INativeDialogManager Create()
		{
			// The GUID in "N" format adds 32 hex digits, so each manager object gets a distinct
			// name for Java to target.
			var go = new GameObject("AndroidDialogManager_" + Guid.NewGuid().ToString("N"));
			return go.AddComponent<AndroidDialogManager>();
		}
		
		private class AndroidDialogManager : MonoBehaviour, INativeDialogManager
		{
			private AndroidJavaObject _dialogs;
						
			public AndroidDialogManager()
			{
			}

			private void Awake()
			{
				_dialogs = new AndroidJavaObject("com.elravan.dialogs.DialogManager", gameObject.name);
			}
			
			/// <summary>
			/// Only one callback can be pending per dialog kind. A second ShowOk before the first
			/// is answered replaces the earlier callback, which then never runs.
			/// </summary>
			private Action _okCallback;
			public void ShowOk(string title, string message, string buttonCaption, Action callback)
			{
				_okCallback = callback;
				_dialogs.Call("ShowOk", new object[] { title, message, buttonCaption });
			}

			private Action<bool> _yesNoCallback;
			public void ShowYesNo(string title, string message, string yesCaption, string noCaption, Action<bool> callback)
			{
				_yesNoCallback = callback;
				_dialogs.Call("ShowYesNo", new object[] { title, message, yesCaption, noCaption });
			}

			private Action<RateUsResult> _rateUsCallback;
			public void ShowRateUs(string title, string message, string nowCaption, string laterCaption, string neverCaption, Action<RateUsResult> callback)
			{
				_rateUsCallback = callback;
				_dialogs.Call("ShowRateUs", new object[] { title, message, nowCaption, laterCaption, neverCaption });
			}

			/// <summary>
			/// Clearing the callbacks makes any late click message do nothing, because the handlers
			/// check for null. The GameObject itself is not destroyed here.
			/// </summary>
			public void Dispose()
			{
				_okCallback = null;
				_yesNoCallback = null;
				_rateUsCallback = null;
				_dialogs.Dispose();
				_dialogs = null;
			}
			
			private void OnOkClicked()
			{
				if(_okCallback != null)
					_okCallback();
				_okCallback = null;
			}
			
			private void OnYesNoClicked(string result)
			{
				bool res;
				// TryParse leaves res false on unrecognised text. Only "true" in any letter case,
				// allowing surrounding whitespace, reports yes.
				bool.TryParse(result, out res);
				if(_yesNoCallback != null)
					_yesNoCallback(res);
				_yesNoCallback = null;
			}
			
			private void OnRateUsClicked(string result)
			{
				int res;
				// Unparsable text yields 0. The integer is cast to RateUsResult without a range
				// check, so a number with no named member still reaches the callback.
				int.TryParse(result, out res);
				if(_rateUsCallback != null)
					_rateUsCallback((RateUsResult) res);
				_rateUsCallback = null;
			}
		}
		
		private class UnityDialogManager : MonoBehaviour, INativeDialogManager
		{
			public UnityDialogManager()
			{
			}

			public void ShowOk(string title, string message, string buttonCaption, Action callback)
			{
			}

			public void ShowYesNo(string title, string message, string yesCaption, string noCaption, Action<bool> callback)
			{
			}

			public void ShowRateUs(string title, string message, string nowCaption, string laterCaption, string neverCaption, Action<RateUsResult> callback)
			{
			}

			public void Dispose()
			{
			}
		}
	}
} // namespace Elravan.Native.Dialogs
