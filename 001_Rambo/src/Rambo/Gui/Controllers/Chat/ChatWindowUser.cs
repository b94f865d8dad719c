/*
 * Displays one blocked user in the chat window's blocked-users list. It shows the name and offers
 * tooltip actions to visit the user's map, when a map id is present, and to unblock. Unblocking
 * updates the chat service and then rebuilds the current tab through the owning ChatWindow.
 */
using Elravan.Locale;
using Rambo.Chat;
using Rambo.Gui.Data;
using Rambo.SharedLogic;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Chat
{
    public class ChatWindowUser : MonoBehaviour
    {
        [SerializeField] private Text _name;
        [SerializeField] private ButtonHelpTooltip _tooltip;

        private ChatWindow _chatWindow;
        private ChatUser _chatUser;
        private ISharedLogic _sharedLogic;
        private GuiManager _guiManager;
        private DataCenter _dataCenter;

        /// <summary>
        /// Only the window, the user and the data center are stored. The other arguments are not
        /// kept.
        /// </summary>
        public void Init(ChatWindow chatWindow, ChatUser chatUser, ISharedLogic sharedLogic, DataCenter dataCenter, GuiManager guiManager)
        {
            _chatWindow = chatWindow;
            _chatUser = chatUser;
            _dataCenter = dataCenter;

            _name.text = _chatUser.Name;

            CreateButtons();
        }

        private void CreateButtons()
        {
            // Visit is added only when the user has a map id, and unblock is always added.
            var tooltipButtons = new List<ButtonCallbackEntry>();
            if (!String.IsNullOrEmpty(_chatUser.MapId))
            {
                tooltipButtons.Add(new ButtonCallbackEntry(Locale.TryGet("chat_button_visit"), OnVisit));
            }
            tooltipButtons.Add(new ButtonCallbackEntry(Locale.TryGet("chat_button_unblock"), OnUnblock));

            if (tooltipButtons.Count > 0)
            {
                _tooltip.OnTooltipCreated += delegate(HelpTooltip tooltip) 
                { tooltip.GetTooltipBehaviour<HelpTooltipButton>().Init(tooltipButtons); };
            }
            else
            {
                _tooltip.enabled = false;
            }
        }

        /// <summary>
        /// The tooltip and the chat window are closed before the map preview starts.
        /// </summary>
        private void OnVisit()
        {
            _tooltip.Close();
            _chatWindow.Close();
            GameStateManager.MapVisitPreview(_chatUser.MapId);
        }

        /// <summary>
        /// After unblocking, the tab is rebuilt so the user disappears from the list.
        /// </summary>
        private void OnUnblock()
        {
            _dataCenter.Chat.UnblockUser(_chatUser);
            _chatWindow.UpdateTab();
        }
    }
}
