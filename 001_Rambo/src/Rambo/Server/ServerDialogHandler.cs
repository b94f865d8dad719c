/*
 * Shows a dialog sent under the "dialog" key of a response's JSON body. Once it closes, the
 * handler runs the chosen button's actions and reports whether processing should go on.
 * ProcessAction shows an OK dialog for one button and a yes/no dialog for two. A missing body or
 * key, null buttons, or any other button count finishes at once with true. _curButton records the
 * button that the close handler will act on.
 */
namespace Rambo.Server
{
    using Gui;
    using Gui.Controllers;
    using JsonFx.Json;
    using Elravan.Gui;
    using Elravan.Locale;
    using Elravan.Server;
    using UnityEngine;

    public class ServerDialogHandler : global::Server.ResponseHandler
    {
        private readonly GuiManager _guiManager;

        private SimpleDialog _dlg;

        private ServerDialogData _dialogData;

        private ServerDialogButtonData _curButton;

        public ServerDialogHandler(GuiManager gui)
        {
            _guiManager = gui;
        }

        protected override void ProcessAction(HttpRequest requset)
        {
            if (requset == null || requset.JsonBody == null || !requset.JsonBody.ContainsKey("dialog"))
            {
                ProcessDoneEvent(true);
                return;
            }

            // Converts the loosely typed JSON value under "dialog" into ServerDialogData.
            _dialogData = JsonReader.CoerceType<ServerDialogData>(requset.JsonBody["dialog"]);
            if (_dialogData != null && _dialogData.Buttons != null)
            {
                if (_dialogData.Buttons.Length == 1)
                {
                    _dlg = _guiManager.Show<SimpleDialog>(DisplayMode.Modal, true);
                    _dlg.IsModal = false;
                    _dlg.InitOkDialog(Locale.TryGet(_dialogData.Title),
                                        Locale.TryGet(_dialogData.Message),
                                        Locale.TryGet(_dialogData.Buttons[0].Title));
                    _dlg.OnCloseCallback += DlgOnOnCloseCallback;
                    _curButton = _dialogData.Buttons[0];
                }
                else if (_dialogData.Buttons.Length == 2)
                {
                    _dlg = _guiManager.Show<SimpleDialog>(DisplayMode.Modal, true);
                    _dlg.IsModal = false;
                    _dlg.InitYesNoDialog(Locale.TryGet(_dialogData.Title),
                                            Locale.TryGet(_dialogData.Message),
                                            Locale.TryGet(_dialogData.Buttons[0].Title),
                                            Locale.TryGet(_dialogData.Buttons[1].Title));
                    _dlg.OnYesCallback += DlgOnOnYesCallback;
                    _dlg.OnCloseCallback += DlgOnOnCloseCallback;
                    // The second button is the default, so closing without choosing yes acts on
                    // Buttons[1]. The yes handler switches the choice to Buttons[0].
                    _curButton = _dialogData.Buttons[1];
                }
                else
                {
                    ProcessDoneEvent(true);
                }
            }
            else
            {
                ProcessDoneEvent(true);
            }
        }

        private void DlgOnOnYesCallback()
        {
            _curButton = _dialogData.Buttons[0];
            // Detaches itself, so it acts at most once for this dialog.
            _dlg.OnYesCallback -= DlgOnOnYesCallback;
        }

        private void DlgOnOnCloseCallback()
        {
            // Detaches itself before running actions, so a later close does not repeat them.
            _dlg.OnCloseCallback -= DlgOnOnCloseCallback;
            ProcessActions();
            // Processing continues only if neither the button nor the dialog sets StopProcessing.
            // For example, button false and dialog true gives false.
            ProcessDoneEvent(!(_curButton.StopProcessing || _dialogData.StopProcessing));
        }

        private void ProcessActions()
        {
            if (_curButton.Actions == null)
            {
                return;
            }

            // Actions run in array order, and unknown names are skipped. "reload" uses a default
            // reason unless a "reason" parameter is present. "gotoLink" is skipped when it has no
            // "link" parameter.
            foreach (var action in _curButton.Actions)
            {
                if (action.Action == "reload")
                {
                    string reason = "reload by server dialog";
                    if (action.Parameters != null && action.Parameters.ContainsKey("reason"))
                    {
                        reason = action.Parameters["reason"].ToString();
                    }
                    GameStateManager.ReloadApp(reason);
                }
                else if (action.Action == "gotoLink" && action.Parameters != null && action.Parameters.ContainsKey("link"))
                {
                    Application.OpenURL(action.Parameters["link"].ToString());
                }
            }
        }   
    }
}
