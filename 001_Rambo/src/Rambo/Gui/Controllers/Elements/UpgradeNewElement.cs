/*
 * Fills one upgrade item cell from a NextLevelItemEntry: the label text, the colors and font size
 * picked from an inspector-configured state table, and an icon loaded through ResourceStorage. The
 * icon is applied in a callback, so it can appear after Init returns. The loaded resource handle
 * is kept in a field so OnDestroy can dispose it. OnClicked forwards UI clicks to the Click event,
 * and OnDestroy clears that event's subscribers.
 */
using Elravan.Common.Resources;
using Elravan.Resources;
using Rambo.Gui.Data;
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
    public class UpgradeNewElement : MonoBehaviour
    {
        /// <summary>
        /// One visual style row per state; Init selects the row whose Type matches.
        /// </summary>
        [Serializable]
        private struct UpgradeNewElementState
        {
            public NextLevelItemEntry.StateType Type;
            public int FontSize;
            public Color FontColor;
            public Color BackColor;
            public Color FrontColor;
            public Color IconColor;
        }

        [SerializeField]
        private Text _numberField;

        [SerializeField]
        private Image _back;

        [SerializeField]
        private Image _front;

        [SerializeField]
        private Image _icon;

        [SerializeField]
        private UpgradeNewElementState[] _states;

        private IResource<Sprite> _resource;

        public event Action Click;

        public void Init(NextLevelItemEntry entry, bool useStateView)
        {
            // When useStateView is false the entry's own state is ignored and the Available style
            // is used. First throws if _states has no row of the wanted Type, so the array needs a
            // row for each state that can occur.
            var state = useStateView ? _states.First(s => s.Type == entry.State) : _states.First(s => s.Type == NextLevelItemEntry.StateType.Available);

            _numberField.text = entry.Label;
            _numberField.fontSize = state.FontSize;
            _numberField.color = state.FontColor;

            _back.color = state.BackColor;
            _front.color = state.FrontColor;

            _resource = ResourceStorage.Instance.Get<Sprite>(entry.IconId);
            // The callback captures state and entry. If the sprite is null the previous sprite
            // stays, but native size, color and scale are still applied.
            _resource.GetAsset(sprite =>
            {
                if (sprite != null)
                {
                    _icon.sprite = sprite;
                }

                _icon.SetNativeSize();
                _icon.color = state.IconColor;
                _icon.transform.localScale = Vector3.one * entry.IconScale;
            });
        }

        public void OnClicked()
        {
            if (Click != null) Click();
        }

        private void OnDestroy()
        {
            // This releases the handle stored by Init; the null check covers a cell destroyed
            // without Init ever running.
            _resource?.Dispose();
            _resource = null;

            Click = null;
        }
    }
}
