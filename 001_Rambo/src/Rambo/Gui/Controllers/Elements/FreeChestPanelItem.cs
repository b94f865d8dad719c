/*
 * Drives one free-chest slot in a panel and shows it in one of three states: claimable, waiting on
 * a timer, or coming back after some days. Each public Init method sets the chest sprite through
 * InitCommon, fills in its own texts and hides the elements of the other states. The claimable
 * setups also store a callback that ClaimChest runs later. A regular claim hands off to a
 * shared-logic command. A unique claim records the claim by id and then starts an OpenChestTask
 * for that chest.
 */
using Elravan.Resources;
using Rambo.SharedLogic;
using Rambo.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
    public class FreeChestPanelItem : MonoBehaviour
    {
        [SerializeField] private GameObject _shinyBack;
        [SerializeField] private Image _chestImage;
        [SerializeField] private TimeProgressBar _timer;
        [SerializeField] private Text _claimText;
        [SerializeField] private Text _nextText;
        [SerializeField] private Text _returnInText;
        [SerializeField] private Text _bottomText;
        /// <summary>
        /// Only the claimable setups set this. The timer and return-in setups leave it alone, so it
        /// keeps whatever callback an earlier claimable setup on this item stored.
        /// </summary>
        private System.Action _claimCallback;

        public void InitClaimableRegular(ISharedLogic logic, GuiManager guiManager, DataCenter dataCenter, string chestId)
        {
            // The lambda captures its arguments, so the claim command runs only when ClaimChest is
            // called, not during setup.
            InitClaiamable(logic, chestId, () => logic.Commands.ClaimFreeChest(logic, guiManager, dataCenter, chestId));
        }


        public void InitClaimableUnique(ISharedLogic logic, GuiManager guiManager, DataCenter dataCenter, string chestId, int id)
        {
            // The unique chest is claimed by its id first, and then a new task built from the same
            // GUI and data objects opens the chest.
            InitClaiamable(logic, chestId, () =>
            {
                logic.Commands.ClaimUniqueFreeChest(id);
                OpenChestTask task = new OpenChestTask(logic, guiManager, dataCenter);
                task.InitOpenChest(chestId);
                task.Start();
            });
        }

        private void InitClaiamable(ISharedLogic logic, string chestId, System.Action claimCallback)
        {
            InitCommon(logic, chestId);

            _claimCallback = claimCallback;

            // Only the timer and return-state elements are hidden here, so the shiny background
            // and claim text show in whatever state the prefab left them.
            _nextText.gameObject.SetActive(false);
            _timer.gameObject.SetActive(false);
            _returnInText.gameObject.SetActive(false);
        }

        /// <summary>
        /// Same as the shorter overload, but it also shows a counter such as claimed 2 of total 5
        /// through the "daily_chest_counter" locale key.
        /// </summary>
        public void InitTimer(ISharedLogic logic, long duration, bool ticking, string chestId, int claimed, int total)
        {
            InitTimer(logic, duration, ticking, chestId);
            _bottomText.gameObject.SetActive(true);
            _bottomText.text = Elravan.Locale.Locale.TryGet("daily_chest_counter", claimed, total);
        }
        
        public void InitTimer(ISharedLogic logic, long duration, bool ticking, string chestId)
        {
            InitCommon(logic, chestId);
            // When ticking, the progress bar counts down from duration itself. Otherwise the
            // duration is formatted once as fixed text.
            if (ticking)
            {
                _timer.StartTick(duration, 0);
            }
            else
            {
                _timer.Text.text = duration.MsToFormatedString(false, false);
            }

            _shinyBack.SetActive(false);
            _claimText.gameObject.SetActive(false);
            _returnInText.gameObject.SetActive(false);
        }

        public void InitReturnIn(ISharedLogic logic, int days, string chestId)
        {   
            InitCommon(logic, chestId);

            // A days value of 1 uses the "tomorrow" wording. Any other value, including 0, goes
            // through the counted message.
            _returnInText.text = days == 1 ?
                Elravan.Locale.Locale.TryGet("free_chest_return_tomorrow") :
                Elravan.Locale.Locale.TryGet("free_chest_return_in", days);

            _shinyBack.SetActive(false);
            _claimText.gameObject.SetActive(false);
            _nextText.gameObject.SetActive(false);
            _timer.gameObject.SetActive(false);
        }

        private void InitCommon(ISharedLogic logic, string chestId)
        {
            // Looks up the chest definition by id and loads its icon sprite from the resource
            // storage.
            string icon = logic.Defs.chests[chestId].icon;
            _chestImage.sprite = ResourceStorage.Instance.Get<Sprite>(icon).Asset;
        }

        public void ClaimChest()
        {
            // The null check covers items that were never set up as claimable.
            if (_claimCallback != null)
            {
                _claimCallback();
            }
        }
    }
}
