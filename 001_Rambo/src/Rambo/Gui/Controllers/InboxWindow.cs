/*
 * Rebuilds the whole list from InboxModel whenever the model reports a change, then restores the
 * selection by message id. Claim and delete send a command through the shared logic, then ask the
 * model to update, which leads back to Fill. Selecting a message fills the detail pane and marks
 * the message viewed.
 */
using System.Collections.Generic;
using Elravan.Locale;
using lanvetor.rambo.gameData;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
    /// <summary>
    /// The inbox: a button a message (oldest first, as InboxModel gives them) and the selected message with its
    /// icon. Showing a message marks it viewed; a message with a reward can be claimed, any message deleted.
    /// </summary>
    public class InboxWindow : GuiController
    {
        [SerializeField] private GameObject _itemPrefab;
        [SerializeField] private Transform _itemsContainer;
        [SerializeField] private Text _title;
        [SerializeField] private Text _description;
        [SerializeField] private Image _icon;
        [SerializeField] private GameObject _claimButton;
        [SerializeField] private GameObject _deleteButton;
        [SerializeField] private GameObject _emptyText;

        private readonly List<GameObject> _items = new List<GameObject>();
        private InboxMessage _selected;

        /// <summary>Opens on the message with the given id, or on the first one.</summary>
        public void Init(string messageId = null)
        {
            // Subscribing before the first Fill keeps the list in step with later model changes.
            // OnDestroy removes the handler.
            _dataCenter.InboxModel.OnMessagesChanged += Fill;
            Fill();
            // With a null or unknown id, Find returns null and the first message chosen by Fill
            // stays selected.
            var message = _dataCenter.InboxModel.GetItems().Find(item => item.id == messageId);
            if (message != null)
            {
                Select(message);
            }
        }

        public void OnClaimClicked()
        {
            if (_selected != null && _selected.reward != null)
            {
                _logic.Commands.ClaimInboxMessageRewards(_selected.id);
                // The update requests fresh messages, so the list reflects the claim once
                // OnMessagesChanged fires.
                _dataCenter.InboxModel.UpdateMessages();
            }
        }

        public void OnDeleteClicked()
        {
            if (_selected != null)
            {
                _logic.Commands.DeleteInboxMessage(_selected.id);
                // Cleared before the update, so Fill falls back to the first message instead of
                // looking for the deleted id.
                _selected = null;
                _dataCenter.InboxModel.UpdateMessages();
            }
        }

        private void OnDestroy()
        {
            if (_dataCenter != null)
            {
                _dataCenter.InboxModel.OnMessagesChanged -= Fill;
            }
        }

        private void Fill()
        {
            // Unity's Destroy is deferred to the end of the frame. Clear only empties the tracking
            // list.
            _items.ForEach(Destroy);
            _items.Clear();
            var messages = _dataCenter.InboxModel.GetItems();
            foreach (var message in messages)
            {
                // Each button's listener captures its own copy of the message.
                var shown = message;
                var item = _itemPrefab.InstantiateInParent(_itemsContainer, false);
                item.GetComponentInChildren<Text>().text = Locale.TryGet(message.title);
                item.GetComponent<Button>().onClick.AddListener(() => Select(shown));
                _items.Add(item);
            }
            _emptyText.SetActive(messages.Count == 0);
            // The selection is kept by id rather than by reference, because each Fill may get new
            // message objects. If the id is gone, the first message is selected. With no messages,
            // Select(null) clears the texts and hides the icon and buttons.
            var selected = _selected == null ? null : messages.Find(message => message.id == _selected.id);
            if (selected == null && messages.Count > 0)
            {
                selected = messages[0];
            }
            Select(selected);
        }

        private void Select(InboxMessage message)
        {
            _selected = message;
            _title.text = message == null ? string.Empty : Locale.TryGet(message.title);
            _description.text = message == null ? string.Empty : Locale.TryGet(message.description);
            // Hidden when there is no iconUrl, so an icon from a previous message doesn't stay
            // visible.
            _icon.gameObject.SetActive(message != null && !string.IsNullOrEmpty(message.iconUrl));
            _claimButton.SetActive(message != null && message.reward != null);
            _deleteButton.SetActive(message != null);
            if (message == null)
            {
                return;
            }
            if (!string.IsNullOrEmpty(message.iconUrl))
            {
                _dataCenter.InboxModel.TryLoadSpriteToImage(message.iconUrl, _icon);
            }
            // Marking fires OnMessagesChanged, which fills the list again with this message still selected.
            _dataCenter.InboxModel.MarkInboxMessageAsViewed(message);
        }
    }
}
