using System;
using Elravan.Common.Resources;
using Elravan.Resources;
using rambo.battle;
using Rambo.Utils;
using Rambo.Utils.GuiEffect;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
    /// <summary>
    /// One squad button of the battle screen. It shows the squad's unit and hero icons and its
    /// count, and stands for the squad's next action: "deploy" first, "flare" once deployed. A tap
    /// selects it (raising Select); a swipe starting on it asks the screen to select all groups.
    /// After a flare it waits out the cooldown before it can be selected again.
    /// </summary>
    public class ScreenBattleGroup : MonoBehaviour, ISelectable, IPointerClickHandler, IBeginDragHandler
    {
        /// <summary>
        /// The tutorial switches taps and swipes on the squad buttons off and on.
        /// </summary>
        public static bool EnableClick = true;

        [SerializeField] private Image _unitIcon;

        [SerializeField] private Image _heroIcon;

        [SerializeField] private Text _countText;

        [SerializeField] private GameObject _selectedView;

        [SerializeField] private GameObject _deployView;

        [SerializeField] private GameObject _flareView;

        [SerializeField] private GameObject _cooldownView;

        [SerializeField] private Text _cooldownText;

        private Squad _squad;

        private bool _selected;

        private bool _disabled;

        private int _cooldownEnd;

        public event Action<ISelectable> Select;

        public event Action SelectAll;

        /// <summary>
        /// The squad's external id, the argument the deploy and flare actions take.
        /// </summary>
        public int SquadId
        {
            get { return _squad.extId; }
        }

        /// <summary>
        /// "deploy" or "flare": the battle tool switched to when this group is selected.
        /// </summary>
        public string Action { get; private set; }

        /// <summary>
        /// Shown as selected by a select-all, without having been selected in its group.
        /// </summary>
        public bool IsBlinking { get; private set; }

        public bool IsSelectable
        {
            get { return !_disabled && !_squad.done && CooldownLeft <= 0; }
        }

        public bool Selected
        {
            get { return _selected; }
            set
            {
                _selected = value;
                IsBlinking = false;
                _selectedView.SetActive(value);
            }
        }

        private int CooldownLeft
        {
            get { return _cooldownEnd - State.instance.time; }
        }

        public void Init(Squad squad, string unitIconId, string heroIconId)
        {
            _squad = squad;
            SetIcon(_unitIcon, unitIconId);
            SetIcon(_heroIcon, heroIconId);
            _countText.text = "×" + squad.unitsCount;
            _cooldownView.SetActive(false);
            Selected = false;
        }

        public void SetMode(string action)
        {
            Action = action;
            _deployView.SetActive(action == "deploy");
            _flareView.SetActive(action == "flare");
        }

        /// <summary>
        /// Marks the group selected without raising Select.
        /// </summary>
        public void FakeSelect()
        {
            Selected = true;
            IsBlinking = true;
        }

        /// <summary>
        /// Starts the cooldown: the group can't be selected for the next ms milliseconds of battle
        /// time.
        /// </summary>
        public void Cooldown(int ms)
        {
            _cooldownEnd = State.instance.time + ms;
            Selected = false;
            UpdateCooldown();
        }

        public void Disable()
        {
            _disabled = true;
            Selected = false;
            gameObject.Desaturate(true);
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (!EnableClick || !IsSelectable)
                return;
            if (Select != null)
                Select(this);
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            if (EnableClick && !_disabled && SelectAll != null)
                SelectAll();
        }

        private void Update()
        {
            if (_squad != null && State.instance != null)
                UpdateCooldown();
        }

        private void UpdateCooldown()
        {
            var left = CooldownLeft;
            _cooldownView.SetActive(left > 0);
            if (left > 0)
                _cooldownText.text = Converter.MsToFormatedString(left);
        }

        private static void SetIcon(Image image, string iconId)
        {
            image.gameObject.SetActive(iconId != null);
            if (iconId == null)
                return;
            var resource = ResourceStorage.Instance.Get<Sprite>(iconId);
            if (resource != null && resource.Asset != null)
                image.sprite = resource.Asset;
        }
    }
}
