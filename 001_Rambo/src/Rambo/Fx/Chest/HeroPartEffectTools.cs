using Rambo.Mellano;
using Rambo.Mellano.Events;
using Rambo.SharedLogic;
using lanvetor.rambo.gameData;

namespace Rambo.Fx.Chest
{
    /// <summary>
    /// What a grant of hero parts does in a chest effect: its analytics and its reveal. Parts that
    /// completed a hero count as that hero's reveal too.
    /// </summary>
    public static class HeroPartEffectTools
    {
        public static void SendStats(AddHeroPartsClientResult heroPart, ISharedLogic logic, string sourceId)
        {
            bool addedHero = heroPart.result.addedHero == true;
            var hero = heroPart.heroId != null && logic.Data.self.heroes.ContainsKey(heroPart.heroId.Value)
                ? logic.Data.self.heroes[heroPart.heroId.Value]
                : null;

            HeroPartRevealEvent partEvent = MellanoStats.CreateEvent<HeroPartRevealEvent>();
            partEvent.DefId = heroPart.defId;
            partEvent.FusionCount = hero != null ? hero.fusionCounter : 0;
            MellanoStats.SendEvent(partEvent);

            if (addedHero && hero != null)
            {
                HeroRevealEvent heroRevealEvent = MellanoStats.CreateEvent<HeroRevealEvent>();
                heroRevealEvent.DefId = hero.defId;
                heroRevealEvent.Exists = false;
                heroRevealEvent.FromParts = true;
                heroRevealEvent.FusionCount = hero.fusionCounter;
                // Sent as level + 1, as for a hero out of a chest.
                heroRevealEvent.Level = hero.level + 1;
                heroRevealEvent.SourceId = sourceId;
                heroRevealEvent.FillHeroesData(logic);
                MellanoStats.SendEvent(heroRevealEvent);
            }
        }

        public static void InitChestController(AddHeroPartsClientResult heroPart, ChestController controller)
        {
            controller.ShowHeroParts(heroPart.defId, heroPart.amount, heroPart.result.addedHero == true);
        }
    }
}
