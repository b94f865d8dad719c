/*
 * Keeps one shared blocking overlay on screen using a reference count. Each Show reuses or creates
 * the single instance, sets its caption and turns the throbber on, then disables back-button
 * processing. Each Hide decrements the count and closes the overlay only when the count reaches
 * zero or force is set, so Show and Hide calls must be paired.
 */
using Elravan.Gui;
using Elravan.Locale;
using Elravan.Network;
using Elravan.SharedLogic;
using Elravan.Utils;
using elravan.clientapi;
using Rambo.Gui;
using Rambo.Gui.Controllers;
using Rambo.SharedLogic;
using Rambo.Tools;
using Rambo.Utils;
using lanvetor;
using Elravan.EventSystems;
using UnityEngine;
using UnityEngine.UI;

public class BlockingOverlay : GuiController {
	[SerializeField] private Text _captionText;
	[SerializeField] private GameObject _throbber;

	/// <summary>
	/// Example: two Show calls give 2; one Hide leaves 1 and the overlay stays; a second Hide
	/// closes it.
	/// </summary>
	private static int _retainCount;
	private static BlockingOverlay _blockingOverlay;

	public static BlockingOverlay ShowConnecting(GuiManager guiManager) {
		return Show (guiManager, Locale.TryGet ("blocking_overlay_connecting"));
	}

	public static BlockingOverlay Show(GuiManager guiManager, string text) {
		if (_blockingOverlay == null) {
			_blockingOverlay = guiManager.Show<BlockingOverlay> (DisplayMode.Alert, false);
		}
		// A later Show replaces the caption shown by an earlier one.
		_blockingOverlay.Init (text, true);
		++_retainCount;

		guiManager.DisableBackButtonProcessing (true, (int)GuiManager.CommonNames.System);
		
		return _blockingOverlay;
	}
	
	public static void Hide(GuiManager guiManager, bool force = false) {
		--_retainCount;
		if (_retainCount <= 0 || force) {
			if (_blockingOverlay != null) {
				_blockingOverlay.Close ();
				_blockingOverlay = null;

				guiManager.DisableBackButtonProcessing (false, (int)GuiManager.CommonNames.System);
			}
			// Extra Hide calls would drive the count negative, so it is reset here.
			_retainCount = 0;
		}
	}

	public void Init(string caption, bool showThrobber) {
		_throbber.SetActive (showThrobber);
		_captionText.text = caption;
	}
}
