/*
 * Fills the end-of-battle reward panel from an EndBattleResult. When none of chest, hero part or
 * consumables is set, only the no-rewards text is shown. Otherwise one icon per present reward is
 * instantiated into the grid container, sprites are loaded asynchronously from ResourceStorage,
 * and header and description texts come from localization keys. Every reward kind writes the same
 * bottom header and text, so the last present kind in code order (chest, then hero part, then
 * consumables) decides them. Finally a grid layout preset is chosen from the container's child
 * count.
 */
using Elravan.Resources;
using Elravan.Social;
using Rambo.SharedLogic;
using lanvetor;
using lanvetor.rambo.defData;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using lanvetor.rambo.gameData;
using lanvetor.rambo.modules.battleModule;
using Locale = Elravan.Locale;

namespace Rambo.Gui.Controllers.Elements {
    public class BattleEndRewardElement : MonoBehaviour
    {
        [SerializeField] 
        private GameObject _rewardsObject;
        [SerializeField]
        private Text _noRewardsText;
        [SerializeField]
        private Image _rewardImagePrefab;
        [SerializeField]
        private Text _upperHeader;
        [SerializeField]
        private Text _bottomHeader;
        [SerializeField]
        private Text _bottomText;
        [SerializeField]
        private GridLayoutGroup _rewardItemsContainer;
        [SerializeField]
        private HeroPartIcon _heroPartPrefab;
        [SerializeField]
        private GridLayoutSettings[] _gridSettings;

        /// <summary>
        /// The rewards block and the no-rewards text are always set to opposite visibility.
        /// </summary>
        public void ShowReward(bool show)
        {
            _rewardsObject.SetActive(show);
            _noRewardsText.gameObject.SetActive(!show);
        }

        public void Init(EndBattleResult battleReward, DefData defs)
        {
            // A reward counts as present when any one of the three parts is non-null; with none,
            // the method returns after showing the no-rewards text.
            var hasReward = battleReward.chest != null || battleReward.heroPart != null || battleReward.consumables != null;
            ShowReward(hasReward);
            if (!hasReward)
            {
                return;
            }
            _upperHeader.text = Locale.Locale.TryGet("battle_end_reward_title");
            _upperHeader.gameObject.SetActive(true);
            _bottomText.gameObject.SetActive(true);

            if (battleReward.chest != null)
            {
                // Each icon becomes a child of the grid container, and that child count later
                // selects the layout preset.
                var image = _rewardImagePrefab.gameObject.InstantiateInParent<Image>(_rewardItemsContainer.transform, false);
                var resource = ResourceStorage.Instance.Get<Sprite>(defs.chests[battleReward.chest.id].icon);
                // The sprite is assigned in the load callback, so the image can appear before its
                // sprite arrives.
                resource.GetAsset(s => { image.sprite = s; });
                _bottomHeader.text = Locale.Locale.TryGet("battle_end_reward_chest");
                _bottomText.text = Locale.Locale.TryGet("battle_end_click_to_open");
            }
            if (battleReward.heroPart != null)
            {
                // Hero parts use their own icon prefab, which receives the hero's small icon id
                // and the part amount rather than a sprite loaded here.
                var image = _heroPartPrefab.gameObject.InstantiateInParent<HeroPartIcon>(_rewardItemsContainer.transform, false);
                var icon = defs.heroes[battleReward.heroPart.defId].smallIcon;
                image.SetIcon(icon, battleReward.heroPart.amount);
                _bottomHeader.text = Locale.Locale.TryGet("battle_end_reward_heropart");
                _bottomText.text = Locale.Locale.TryGet("battle_end_heropart_desc");
            }

            if (battleReward.consumables != null)
            {
                var consumableId = battleReward.consumables.id;
                var def = defs.heroBoostConsumables[consumableId];
                var consumableImage = _rewardImagePrefab.gameObject.InstantiateInParent<Image>(_rewardItemsContainer.transform, false);
                var resource = ResourceStorage.Instance.Get<Sprite>(def.largeIcon);
                resource.GetAsset(sprite =>
                {
                    consumableImage.sprite = sprite;
                    // SetNativeSize resizes the consumable image to its sprite's pixel size, which
                    // the chest image does not do.
                    consumableImage.SetNativeSize();
                });

                _bottomHeader.text = Locale.Locale.TryGet(def.name);
                _bottomText.text = Locale.Locale.TryGet("battle_end_consumable_desc");
            }

            // Index is the child count minus one, clamped into the presets array: with 3 presets,
            // 1 child gives 0, 2 give 1, and 5 give 2. Any children already in the container
            // before Init also count.
            var gridsettingsIndex = Mathf.Clamp(_rewardItemsContainer.transform.childCount - 1, 0, _gridSettings.Length - 1);
            _gridSettings[gridsettingsIndex].Apply(_rewardItemsContainer);
        }
    }
}
