/*
 * Displays one chat message row. Init fills in the author, the message age and the localized text,
 * then builds the tooltip actions allowed by the author, the current channel and the player's clan
 * role. Opening or hiding the tooltip switches the row between selected and default styling. The
 * row's minimum height is worked out once, on the first render after Init. Actions such as visit,
 * block, view clan, complain and remove call back into the ChatWindow and the data center.
 */
using Elravan.Gui;
using Elravan.Locale;
using Rambo.Chat;
using Rambo.Clan;
using Rambo.Gui.Controllers.Clans;
using Rambo.Gui.Data;
using Rambo.SharedLogic;
using Rambo.Utils;
using System;
using System.Collections.Generic;
using lanvetor.rambo.clanData;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Chat
{
    public class ChatWindowMessage : MonoBehaviour
    {
        [SerializeField] private Text _name;
        [SerializeField] private Text _date;
        [SerializeField] private Text _text;
        [SerializeField] private Image _back;

        [SerializeField] private Sprite _defaultBack;
        [SerializeField] private Sprite _selectedBack;
        [SerializeField] private Sprite _systemBack;

        [SerializeField] private GameObject _titleBlock;
        [SerializeField] private GameObject _textBlock;
        [SerializeField] private LayoutElement _layoutElement;

        [SerializeField] private ButtonHelpTooltip _tooltip;

        [SerializeField] private Color _nameColorDefault;
        [SerializeField] private Color _nameColorPlayer;
        [SerializeField] private Color _nameColorSelected;

        [SerializeField] private Color _backColorDefault;
        [SerializeField] private Color _backColorPlayer;

        [SerializeField] private Color _textColorDefault;
        [SerializeField] private Color _dateColorDefault;

        private ChatWindow _chatWindow;
        private ChatMessage _chatMessage;
        private ISharedLogic _sharedLogic;
        private GuiManager _guiManager;
        private DataCenter _dataCenter;

        /// <summary>
        /// Set by Init and cleared by OnRenderObject after one measurement.
        /// </summary>
        private bool _calculateSize;

        /// <summary>
        /// Clan id of the pending clan-info request, or null when there is none. It lets a new
        /// request or a finished one stop the earlier request.
        /// </summary>
        private string _clanInfoRequestClanId;

        public void Init(ChatWindow chatWindow, ChatMessage chatMessage, ISharedLogic sharedLogic, DataCenter dataCenter, GuiManager guiManager)
        {
            _chatWindow = chatWindow;
            _chatMessage = chatMessage;
            _sharedLogic = sharedLogic;
            _dataCenter = dataCenter;
            _guiManager = guiManager;

            _name.text = _chatMessage.Name;
            // The age is the current time minus the message time, formatted once. It is not
            // refreshed while the row is visible.
            _date.text = Converter.MsToFormatedStringShort(_sharedLogic.TimeProvider.GetTime() - _chatMessage.Time);
            _text.text = _chatMessage.Text;
            if (_sharedLogic.Data.self.userId == _chatMessage.UserId)
            {
                _name.color = _nameColorPlayer;
            }
            else
            {
                _name.color = _nameColorDefault;
            }
            
            if (chatMessage.System)
            {
                _back.sprite = _systemBack;
            }

            // With arguments, the text is a localization key formatted with them. String arguments
            // are looked up as keys themselves, other arguments pass through, and rich text is
            // enabled for both the text and the name. Without arguments only the text is
            // localized, and the name is shown as received.
            if (_chatMessage.args != null)
            {
                var localizedArgs = new object[_chatMessage.args.Length];
                for (int i = 0; i < _chatMessage.args.Length; i++)
                {
                    var arg = _chatMessage.args[i];
                    localizedArgs[i] = arg is string ? Locale.TryGet(arg as string) : arg;
                }

                _text.text = Locale.TryGet(_text.text, localizedArgs);
                _text.supportRichText = true;
                _name.text = Locale.TryGet(_name.text);
                _name.supportRichText = true;
            }
            else
            {
                _text.text = Locale.TryGet(_text.text);
            }

            CreateButtons();
            _calculateSize = true;
        }

        private void CreateButtons()
        {
            // The player's own messages get no actions, and their tooltip is disabled.
            if (_sharedLogic.Data.self.userId != _chatMessage.UserId)
            {
                var tooltipButtons = new List<ButtonCallbackEntry>();
                if (!String.IsNullOrEmpty(_chatMessage.MapId))
                {
                    tooltipButtons.Add(new ButtonCallbackEntry(Locale.TryGet("chat_button_visit"), OnVisit));
                }
                // On the country channel the order is: block, view clan (only when ClanId is not
                // null), then complain.
                if (_dataCenter.Chat.CurrentChannel == ChatChannel.Country)
                {
                    tooltipButtons.Add(new ButtonCallbackEntry(Locale.TryGet("chat_button_block"), OnBlock));
                    if (_chatMessage.ClanId != null)
                    {
                        tooltipButtons.Add(new ButtonCallbackEntry(Locale.TryGet("chat_button_view_clan"), OnViewClan));
                    }
                    tooltipButtons.Add(new ButtonCallbackEntry(Locale.TryGet("chat_button_compain"), OnComplain));
                }
                // On the clan channel, removal is offered only when the player's own role, built
                // from their membership entry, may remove the author's role. The membership entry
                // can be missing.
                if (_dataCenter.Chat.CurrentChannel == ChatChannel.Clan && _sharedLogic.Clan != null)
                {
                    ClanMember member = null;
                    _sharedLogic.Clan.members.TryGetValue(_sharedLogic.Data.self.userId, out member);
                    var selfMember = ClanMemberRole.Create(member);

                    if (!String.IsNullOrEmpty(_chatMessage.UserId))
                    {
                        ClanMember messageMember = null;
                        _sharedLogic.Clan.members.TryGetValue(_chatMessage.UserId, out messageMember);
                        var messageMemberRole = ClanMemberRole.Create(messageMember);
                        if (selfMember.CanRemove(messageMemberRole))
                        {
                            tooltipButtons.Add(new ButtonCallbackEntry(Locale.TryGet("clan_button_remove_member"), OnRemove));
                        }
                    }
                }

                // With no applicable actions the tooltip is disabled. Otherwise opening it
                // switches to the selected sprite and colours, and hiding it restores the default
                // sprite and colours.
                if (tooltipButtons.Count > 0)
                {
                    _tooltip.OnTooltipCreated += delegate(HelpTooltip tooltip) 
                    { 
                        tooltip.GetTooltipBehaviour<HelpTooltipButton>().Init(_chatMessage.Name, tooltipButtons, true);

                        _back.sprite = _selectedBack;
                        _name.color = _nameColorSelected;
                        _text.color = Color.white;
                        _date.color = _nameColorSelected;
                    };

                    _tooltip.OnTooltipHide += delegate(HelpTooltip tooltip)
                    {
                        _back.sprite = _defaultBack;
                        if (_sharedLogic.Data.self.userId == _chatMessage.UserId)
                        {
                            _name.color = _nameColorPlayer;
                        }
                        else
                        {
                            _name.color = _nameColorDefault;
                        }
                        
                        _text.color = _textColorDefault;
                        _date.color = _dateColorDefault;
                    };
                }
                else
                {
                    _tooltip.enabled = false;
                }
            }
            else
            {
                _tooltip.enabled = false;
            }
        }

        /// <summary>
        /// Runs on the first render so the text block has its laid-out height. For example, a title
        /// sizeDelta of 40 and a text height of 85 give a minHeight of 125.
        /// </summary>
        private void OnRenderObject()
        {
            if (_calculateSize)
            {
                _layoutElement.minHeight = (_titleBlock.transform as RectTransform).sizeDelta.y + (_textBlock.transform as RectTransform).rect.height;
                _calculateSize = false;
            }
        }

        /// <summary>
        /// Before the first render this returns whatever minHeight the layout element already had.
        /// </summary>
        public float GetHeight()
        {
            return _layoutElement.minHeight;
        }

        /// <summary>
        /// The tooltip and the chat window are closed before the map preview starts.
        /// </summary>
        private void OnVisit()
        {
            _tooltip.Close();
            _chatWindow.Close();
            GameStateManager.MapVisitPreview(_chatMessage.MapId);
        }
        
        /// <summary>
        /// After blocking, the current tab is rebuilt so the author's messages leave the list.
        /// </summary>
        private void OnBlock()
        {
            _dataCenter.Chat.BlockUser(_chatMessage);
            _chatWindow.UpdateTab();
        }
        
        private void DisposeClanInfoRequest()
        {
            if (_clanInfoRequestClanId != null)
            {
                _dataCenter.ClanManager.StopRequestClanInfo(_clanInfoRequestClanId);
                _clanInfoRequestClanId = null;
            }
        }

        /// <summary>
        /// Any earlier request is stopped first. The callback clears the stored id before showing
        /// the result.
        /// </summary>
        private void OnViewClan()
        {
            DisposeClanInfoRequest();
            _clanInfoRequestClanId = _chatMessage.ClanId;
            _dataCenter.ClanManager.GetClanInfo(_clanInfoRequestClanId, false, delegate(Models.ClanInfoManager.ClanInfo info)
                                                                       {
                                                                           DisposeClanInfoRequest();
                                                                           OnClanInfoReceived(info.clanData);
                                                                       });
        }

        /// <summary>
        /// A null clan shows the "clan removed" error. Otherwise the info dialog hides the other
        /// screens, and closing it reopens the chat and calls Init again.
        /// </summary>
        private void OnClanInfoReceived(ClanDataBase clan)
        {
            if (clan != null)
            {
                ClanInfoDialog dialog = _guiManager.Show<ClanInfoDialog>(DisplayMode.HideOthers, true);
                dialog.Init(clan, delegate
                {
                    dialog.Close();
                    _guiManager.Show<ChatWindow>().Init();
                }, 0);
            }
            else
            {
                var dialog = _guiManager.Show<SimpleDialog>();
                dialog.InitOkDialog("error_title", "clan_command_error_ClanRemoved", "close_button");
            }
        }

        /// <summary>
        /// The complaint is filed under the current channel, which only offers this action on the
        /// country channel.
        /// </summary>
        private void OnComplain()
        {
            _dataCenter.Chat.Complain(_chatMessage.UserId, _dataCenter.Chat.CurrentChannel);
        }

        /// <summary>
        /// Asks for confirmation first. The tab is rebuilt only after the clan manager's removal
        /// callback runs.
        /// </summary>
        private void OnRemove()
        {
            _tooltip.Close();
            var dialog = _guiManager.Show<SimpleDialog>();
            dialog.InitYesNoDialog("clan_remove_member_warring_title", "clan_remove_member_warring_text", "yes_button", "no_button");
            dialog.OnYesCallback += delegate
            {
                _dataCenter.ClanManager.RemoveClanMember(_chatMessage.UserId, delegate { _chatWindow.UpdateTab(); });
            };
        }
    }
}
