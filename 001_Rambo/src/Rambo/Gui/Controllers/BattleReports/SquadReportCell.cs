/*
 * Fills one squad row of a battle report popup with a hero slot and a unit slot, each looked up in
 * the game definitions by id. A missing hero shows a placeholder sprite and hides the hero's
 * stars, rarity, level and star slot. A missing unit type swaps the units block for the no-units
 * block. Icons are fetched from ResourceStorage and assigned by callback.
 */
using Rambo.Gui.Controllers.Elements;
using lanvetor.rambo.gameData;
using UnityEngine;
using UnityEngine.UI;
using Elravan.Locale;
using Elravan.Resources;
using Rambo.Views.Behaviours;
using Rambo.Utils.GuiEffect;

namespace Rambo.Gui.Controllers.BattleReports
{
    public class SquadReportCell : MonoBehaviour {

        // ReSharper disable InconsistentNaming
        [SerializeField] private Sprite _noHeroSprite;
        [SerializeField] private Image _unitIcon;
        [SerializeField] private Text _unitCount;
        [SerializeField] private Text _deadCount;
        [SerializeField] private Image _heroIcon;
        [SerializeField] private Image _starsSlot;
        [SerializeField] private Image _rarity;
        [SerializeField] private Text _level;
        [SerializeField] private HeroStarsProgressBar _heroStarsProgressBar;
        [SerializeField] private SpritesMap _spritesMap;
        [SerializeField] private GameObject _unitsBlock;
        [SerializeField] private GameObject _noUnitsBlock;
        // ReSharper restore InconsistentNaming

        private SquadReport _squadReport;

        private DataCenter _dataCenter;

        public void Init(SquadReport squadReport, DataCenter dataCenter) {
            _squadReport = squadReport;
            _dataCenter = dataCenter;

            if (_squadReport.hero != null) {
                // The hero def must exist for defId; its smallIcon names the sprite loaded below.
                var heroDef = _dataCenter.Defs.heroes[_squadReport.hero.defId];
                // Star progress is driven by the hero's fusion counter.
                _heroStarsProgressBar.Init(_squadReport.hero.fusionCounter, TextAnchor.MiddleCenter, new Vector2(13, 13));
                // Level is shown plus one after the localized prefix, so a stored 4 reads as level
                // 5.
                _level.text = Locale.TryGet("battle_report_info_level") + " " + (_squadReport.hero.level + 1);
				var resource = ResourceStorage.Instance.Get<Sprite>(heroDef.smallIcon);
				// The sprite is set inside the callback, so the icon may change after Init has
				// returned.
				resource.GetAsset(sprite => _heroIcon.sprite = sprite);

                // Any non-null dead value greys out the hero icon.
                if (_squadReport.hero.dead != null) {
                    _heroIcon.gameObject.Desaturate(true);
                }
            } else {
                _heroIcon.sprite = _noHeroSprite;
                _heroStarsProgressBar.gameObject.SetActive(false);
                _rarity.enabled = false;
                _level.enabled = false;
                _starsSlot.enabled = false;
            }

            // squadDef is a key into the unit definitions; null means the squad had no units.
            if (_squadReport.squadDef != null) {
                _unitsBlock.SetActive(true);
                _noUnitsBlock.SetActive(false);

                var squadDef = _dataCenter.Defs.units[_squadReport.squadDef];
                // Counts above zero show as x plus the number, so 12 gives x12; zero or less shows
                // --. Dead units follow the same rule.
                if (_squadReport.squadCount > 0) {
                    _unitCount.text = "x" + _squadReport.squadCount;
                } else {
                    _unitCount.text = "--";
                }
                if (_squadReport.squadDead > 0) {
                    _deadCount.text = "x" + _squadReport.squadDead;
                } else {
                    _deadCount.text = "--";
                }
				var resource = ResourceStorage.Instance.Get<Sprite>(squadDef.smallIcon);
				resource.GetAsset (sprite => _unitIcon.sprite = sprite);
            } else {
                _unitsBlock.SetActive(false);
                _noUnitsBlock.SetActive(true);
            }
        }
    }
}
