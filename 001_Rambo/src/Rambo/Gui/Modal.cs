/*
 * Handles clicks on the modal backdrop: a GuiController dialog closes itself unless it is marked
 * IsModal, and any other controller is closed through the GuiManager passed to Init.
 */
using Elravan.Gui;
using UnityEngine;

namespace Rambo.Gui
{

	public class Modal: MonoBehaviour
	{
		GuiManager _guiManager;
		GuiControllerBase _dialogController;

		public void Init(GuiManager guiManager, GuiControllerBase dialogController)
		{
			_guiManager = guiManager;
			_dialogController = dialogController;
		}

		public void OnClicked()
		{
		    var gc = _dialogController as GuiController;
            if (gc != null)
            {
                if (!gc.IsModal)
                    gc.Close();
            }
            else
            {
                _guiManager.Close(_dialogController);
            }
		}
	}

}
