/*
 * Shows the outcome of opening a chest or pack and reports it to stats. OpenChest runs the open
 * command, and both entry points store the results in _result, build the explicit-event data, send
 * stats and start the base UI effect with a chest prefab. OnControllerInited, OnShareClick and
 * OnComplete later read that same shared state, mostly looking only at the first result. The
 * precedence medal, then hero, then hero part is used when stats are sent and when a single reward
 * is displayed.
 */
using System.Collections.Generic;
using Elravan.SharedLogic;
using Rambo.Gui.Controllers;
using Rambo.Mellano;
using Rambo.Mellano.Events;
using static Rambo.Social.FacebookOpenGraph;
using Rambo.Social;
using UnityEngine;
using Rambo.Gui;
using Rambo.SharedLogic;
using lanvetor.rambo.gameData;

namespace Rambo.Fx.Chest
{
    class OpenChestManager : UiEffectManager<ChestController> 
    {
        /// <summary>
        /// Sentinel returned by GetHero and GetHeroFromHeroPart when the first result yields no
        /// hero index.
        /// </summary>
        private const int NOT_HERO = -1;

        private readonly ISharedLogic _logic;
        private readonly DataCenter _dataCenter;

        private OpenChestResult[] _result;
        private ExplicitData _explicitEventData;

        /// <summary>
        /// Read by OnControllerInited to choose the reveal duration. ShowChestResult sets it.
        /// ShowPackResults leaves it at its previous value, which is false until a chest has been
        /// shown.
        /// </summary>
        private bool _withDrum;

        public OpenChestManager(ISharedLogic logic, Gui.GuiManager guiManager, DataCenter dataCenter) : base(guiManager)
        {
            _logic = logic;
            _dataCenter = dataCenter;
            // Subscribes once for the manager's lifetime, so OnComplete runs after each effect
            // finishes.
            Complete += OnComplete;
        }

        public void OpenChest(string chestDefId)
        {
            var result = _logic.Commands.OpenChest(chestDefId);
            // The chest id also serves as the stats source. The drum is skipped only for the
            // "medalChest" id.
            ShowChestResult(chestDefId, chestDefId, result, chestDefId != "medalChest");
        }

        public void ShowPackResults(string packId, OpenChestResult[] result)
        {
            _result = result;
            _explicitEventData = CreateExplicitEventData();
            SendStats(packId);
            // Packs are displayed with the "goldChest" prefab whatever the pack id, and no drum is
            // set up here.
            Init(_logic.Defs.chests["goldChest"].prefab);
        }

        public void ShowChestResult(string chestDefId, string source, OpenChestResult[] result, bool withDrum = true)
        {
            // Stored before Init so that the later controller callback sees the value for this
            // chest.
            _withDrum = withDrum;

            _result = result;
            _explicitEventData = CreateExplicitEventData();
            SendStats(source);
            Init(_logic.Defs.chests[chestDefId].prefab);

            if (_withDrum)
            {
                InitDrum(chestDefId, _result);
            }
        }

        /// <summary>
        /// Looks only at the first result. A whole hero gives new_hero data with that hero's def
        /// id. A hero part that completed a hero gives new_hero data with the part's def id.
        /// Anything else gives null.
        /// </summary>
        private ExplicitData CreateExplicitEventData()
        {
            if (_result[0].hero != null)
            {
                var hero = _logic.Data.self.heroes[(int)_result[0].hero];

                var explicitData = new ExplicitData
                {
                    UI = ExplicitData.UIType.new_hero,
                    Reason = hero.defId
                };
                return explicitData;
            }

            // addedHero is a nullable bool, so a null value compares unequal to true and is
            // treated as no new hero.
            if (_result[0].heroPart != null && _result[0].heroPart.result.addedHero == true)
            {
                var explicitData = new ExplicitData
                {
                    UI = ExplicitData.UIType.new_hero,
                    Reason = _result[0].heroPart.defId
                };
                return explicitData;
            }

            return null;
        }

        protected override void OnShareClick()
        {
            base.OnShareClick();

            // Posts a recruit story in the same two cases that CreateExplicitEventData recognises,
            // reusing its data. Other rewards post nothing beyond the base behaviour.
            if (_result[0].hero != null)
            {
                var hero = _logic.Data.self.heroes[(int)_result[0].hero];
                FacebookOpenGraph.PostRecruitNewMercStory(hero.defId, _explicitEventData);
            }
            else
            {
                if (_result[0].heroPart != null)
                {
                    var heroDefId = _result[0].heroPart.defId;
                    if (_result[0].heroPart.result.addedHero == true)
                    {
                        FacebookOpenGraph.PostRecruitNewMercStory(heroDefId, _explicitEventData);
                    }
                }
               
            }
        }

        /// <summary>
        /// The explicit event is sent first. Each result is then reported by the same precedence
        /// used for display, so a result with a medal consumable counts as a medal even if it also
        /// has a hero.
        /// </summary>
        private void SendStats(string sourceId)
        {
            ExplicitShownEvent.Send(_explicitEventData);

            // медали
            var medals = new Dictionary<string, AddConsumablesResult>();

            // Medals are tallied per consumable id and sent after the loop. For example, results
            // medalA, medalA, hero, medalB produce one hero reveal event, then medalA with count 2
            // and medalB with count 1. Heroes and hero parts are sent one event per result.
            foreach (var result in _result)
            {
                if (result.heroBoostConsumable != null)
                {
                    if (!medals.ContainsKey(result.heroBoostConsumable))
                    {
                        medals.Add(result.heroBoostConsumable, new AddConsumablesResult(result.heroBoostConsumable, 0));
                    }

                    medals[ result.heroBoostConsumable].Count += 1;
                }

                // герои
                else if (result.hero != null)
                {
                    HeroRevealEvent heroRevealEvent = MellanoStats.CreateEvent<HeroRevealEvent>();

                    // The result's hero value is an index into the player's hero list.
                    var hero = _logic.Data.self.heroes[(int) result.hero];
                    heroRevealEvent.DefId = hero.defId;
                    heroRevealEvent.Exists = false;
                    heroRevealEvent.FromParts = false;
                    heroRevealEvent.FusionCount = hero.fusionCounter;
                    // The event carries the stored level plus one.
                    heroRevealEvent.Level = hero.level + 1;

                    heroRevealEvent.SourceId = sourceId;

                    heroRevealEvent.FillHeroesData(_logic);

                    MellanoStats.SendEvent(heroRevealEvent);
                }

                // детали
                else if (result.heroPart != null)
                {
                    HeroPartEffectTools.SendStats(result.heroPart, _logic, sourceId);
                }
                else
                {
                    Debug.LogError("Unknown chest reward!");
                }
            }

            foreach (var medal in medals)
            {
                MedalRevealEvent medalRevealEvent = MellanoStats.CreateEvent<MedalRevealEvent>();
                medalRevealEvent.DefId = medal.Key;
                medalRevealEvent.FromHero = false;
                medalRevealEvent.Count = medal.Value.Count;
                MellanoStats.SendEvent(medalRevealEvent);
            }
        }

        protected override void OnControllerInited(ChestController controller)
        {
            // A 1.5 second reveal is used with the drum, and none without it.
            float duration = _withDrum ? 1.5f : 0;

            System.Action<string> showTextLabel = _modal.SetText;

            // если это сундук с деталями
            if (_result[0].heroBoostConsumable != null)
            {
                showTextLabel = _modal.SetHeroPartsLabel;
            }
      
            controller.Init(_logic, _dataCenter, duration, showTextLabel, _modal.SetHeroName, _modal.ShowShareButtons, SetModalClickClose);
            // More than one result always goes to the multi-reward view, whatever the types. A
            // single result is dispatched by the medal, hero, hero-part precedence.
            if (_result.Length > 1)
            {
                controller.ShowMultipleRewards(_result);
            }
            else
            {
                if (_result[0].heroBoostConsumable != null)
                {
                    controller.ShowHeroBoostConsumable(_result[0].heroBoostConsumable);
                }
                else if (_result[0].hero != null)
                {
                    controller.ShowNewHero((int)_result[0].hero);
                }
                else if (_result[0].heroPart != null)
                {
                    HeroPartEffectTools.InitChestController(_result[0].heroPart, controller);
                }
                else
                {
                    Debug.LogError("Unknown chest reward!");
                }
            }
        }

        protected void OnComplete()
        {
            // A whole hero is tried first and a hero completed from parts second. Both look only
            // at the first result.
            int heroId = GetHero();
            if (heroId == NOT_HERO)
            {
                heroId = GetHeroFromHeroPart();
            }

            if (heroId != NOT_HERO)
            {
                var hero = _logic.Data.self.heroes[heroId];
                if (_logic.Defs.heroes.ContainsKey(hero.defId))
                {
                    // Only a known hero def is considered. The rating dialog is then attempted
                    // when the player's hero count is a multiple of four, for example at 8 heroes
                    // but not at 9.
                    if (_logic.Data.self.heroes.Count % 4 == 0)
                    {
                        if (RatingDialog.TryShow(_dataCenter, _guiManager))
                        {
                            return;
                        }
                    }
                }
            }
        }

        private int GetHero()
        {
            if (_result[0].hero != null)
            {
                return (int) _result[0].hero;
            }
            else
            {
                return NOT_HERO;
            }
           
        }

        private int GetHeroFromHeroPart()
        {
            if (_result[0].heroPart != null)
            {
                // The added-hero flag must be present and true. A null or false flag falls through
                // to NOT_HERO.
                if (_result[0].heroPart.result.addedHero != null)
                {
                    if (_result[0].heroPart.result.addedHero.Value)
                    {
                        return (int) _result[0].heroPart.heroId;
                    }
                }
            }

            return NOT_HERO;
        }


    }
}
