/*
 * Shows one squad in a battle replay, reusing the preview layout. Init fills the hero level and
 * stars and resolves icon ids from the shared defs before calling the base Init. Update then
 * watches the squad's dead count each frame, lowering the shown unit count and greying out the
 * whole element once every unit is dead.
 */
using UnityEngine;
using UnityEngine.UI;

using Rambo.SharedLogic;
using lanvetor.rambo.defData;
using Elravan.Locale;
using rambo.battle;

namespace Rambo.Gui.Controllers.Elements
{
    public class ReplaySquadElement : PreviewSquadElement
    {
        [SerializeField]
        GameObject _levelBlock;

        [SerializeField]
        Text _levelField;

        [SerializeField]
        HeroStarsProgressBar _stars;

        [SerializeField]
        Image _rarity;

        [SerializeField]
        SpritesMap _spritesMap;

        private Squad _squad;
        private int _prevDeadCount;


        public void Init(ISharedLogic logic, Squad squad)
        {
            _squad = squad;
            _levelBlock.SetActive(squad.hero != null);

            string unitsIconId = null;
            // The unit icon id stays null when the squad has no unit def or its name is missing
            // from the table, and the base Init treats that as no units chosen.
            if (squad.unitsDef != null && logic.Defs.units.ContainsKey(squad.unitsDef.name))
                unitsIconId = ((UnitDefBase)logic.Defs.units[squad.unitsDef.name]).smallIcon;

            string heroIconId = null;
            if (squad.hero != null)
            {
                var heroDef = logic.Defs.heroes[squad.hero.def];
                heroIconId = heroDef.smallIcon;
                // The stored level is shown plus one, e.g. stored 4 appears as 5.
                _levelField.text = Locale.TryGet("battle_report_info_level") + " " + (squad.hero.level + 1);
                _stars.Init(squad.hero.fusion, TextAnchor.MiddleCenter);
            }

            // Cooldown is always passed as false, so Init never desaturates replay hero icons.
            Init(heroIconId, unitsIconId, squad.unitsCount, false);
        }

        void Update()
        {
            // Only a change in deadCount, compared with the value seen last time, triggers a
            // redraw.
            if (_squad != null && _prevDeadCount != _squad.deadCount)
            {
                SetUnitsCount(_squad.unitsCount - _squad.deadUnitsCount);

                // When totalCount equals deadCount, the count is hidden and the whole element is
                // desaturated; nothing here undoes this.
                if (_squad.totalCount == _squad.deadCount)
                {
                    _coundField.gameObject.SetActive(false);
                    Rambo.Utils.GuiEffect.GuiEffect.Desaturate(gameObject, true);
                }

                _prevDeadCount = _squad.deadCount;
            }
        }

        /// <summary>
        /// Only the count label is updated; the empty-units label keeps its state.
        /// </summary>
        protected override void SetUnitsCount(int count)
        {
            SetCountField(count);
        }

        protected override void OnDestroy()
        {
            _squad = null;
            base.OnDestroy();
        }
    }
}
