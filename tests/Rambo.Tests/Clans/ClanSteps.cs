using System;
using Rambo.Gui.Controllers.Clans;
using Rambo.Models;
using Rambo.Tests.Gui;
using Rambo.Tests.Server;
using Rambo.Tests.Start;

namespace Rambo.Tests.Clans
{
    /// <summary>
    /// The steps the clan tests share: the serialized fields a screen's prefab wires, read as the
    /// screen's own buttons would reach them.
    /// </summary>
    internal static class ClanSteps
    {
        /// <summary>
        /// Creates a clan from the clan dialog's create tab, as the player does, under a name
        /// of its own (the server keeps clans across tests).
        /// </summary>
        public static string CreateClan(StartedGame game, bool open = true)
        {
            var name = "Clan " + Guid.NewGuid().ToString("N").Substring(0, 8);
            // The HUD's clan button opens the clan dialog (the new player's base has its dock).
            game.GuiManager.TryGet<Rambo.Gui.Controllers.ScreenLocal>().OpenClanButton();
            var dialog = game.GuiManager.TryGet<ClanDialog>();
            GuiSteps.Tab(dialog, 1);
            var create = GuiSteps.Get<object>(dialog, "_editClan");
            GuiSteps.Get<Rambo.Gui.Controllers.Elements.CustomInputField>(create, "_nameField").Text = name;
            // The type dropdown lists the open type, then the closed one.
            GuiSteps.Click(create, "OnTypeSelected", open ? 0 : 1);
            GuiSteps.Click(create, "OnUpdateClicked");
            game.RunUntil(() => game.Logic.Clan != null);
            return name;
        }

        /// <summary>
        /// Donates amounts of resources, one after the other, from the donate tab of one opening of
        /// the clan bank by the carrier's bank button (the bank's only way in), as the player does.
        /// </summary>
        public static void Donate(StartedGame game, params (string Resource, int Amount)[] donations)
        {
            game.GuiManager.TryGet<Rambo.Gui.Controllers.ScreenCarrierMain>().OnAddToBankClicked();
            var dialog = game.GuiManager.TryGet<Rambo.Gui.Controllers.ClanBankDialog.ClanBankDialog>();
            var content = GuiSteps.Get<Rambo.Gui.Controllers.ClanBankDonateContent>(dialog, "_donateContent");
            foreach (var (resource, amount) in donations)
            {
                var clanAmount = game.DataCenter.ClanManager.GetResource(resource);
                GuiSteps.Get<System.Collections.Generic.Dictionary<string, Rambo.Gui.Controllers.ResourceDonateElement>>(content, "_donateResources")[resource].SetValue(amount);
                content.OnDonate();
                game.GuiManager.TryGet<Rambo.Gui.Controllers.SimpleDialog>().OnYes();
                game.RunUntil(() => game.DataCenter.ClanManager.GetResource(resource) == clanAmount + amount);
            }
            dialog.Close();
        }

        /// <summary>
        /// The clan's members pay for its carrier from the restore dialog (the own clan's goto button
        /// while it has none) and buy it; the player is taken to the carrier.
        /// </summary>
        public static void RestoreCarrier(StartedGame game)
        {
            GuiSteps.Get<ClanInfoElement>(ShowOwnClan(game), "_clanInfo").OnGotoClicked();
            var dialog = game.GuiManager.TryGet<RestoreCarrierDialog>();
            GuiSteps.Get<Rambo.Gui.Controllers.Elements.CustomInputField>(dialog, "_inputField").Text = "300";
            dialog.OnContributeClicked();
            game.RunUntil(() => game.DataCenter.ClanManager.GetResource("bucks") == 300);
            dialog.OnBuyCarrierClicked();
            game.RunUntil(() => game.GuiManager.TryGet<Rambo.Gui.Controllers.ScreenCarrierMain>() != null);
        }

        /// <summary>
        /// Another player's clan, its carrier restored (the war's clan map shows it), searches for an enemy,
        /// so that the next clan to search meets it in a war; returns its id.
        /// </summary>
        public static string EnemyClanSearching(ServerFixture server)
        {
            using (var enemy = new StartedGame(server))
            {
                CreateClan(enemy);
                RestoreCarrier(enemy);
                Matchmaking(enemy).YesButtonClick();
                enemy.RunUntil(() => enemy.Logic.Clan.findingEnemy != null);
                return enemy.Logic.Clan.id;
            }
        }

        /// <summary>
        /// The player's clan (open unless asked) restores its carrier and starts matchmaking from it; the
        /// war against the searching enemy begins.
        /// </summary>
        public static void StartWar(StartedGame game, bool open = true)
        {
            CreateClan(game, open);
            RestoreCarrier(game);
            Matchmaking(game).YesButtonClick();
            game.RunUntil(() => game.Logic.Clan.war != null);
        }

        /// <summary>
        /// The current attack's war squad from a war preview's add squad button: its hero picked from the hero
        /// screen's list, its units (riflemen) trained in the unit select dialog.
        /// </summary>
        public static void SetWarSquad(StartedGame game, Rambo.Gui.Controllers.PreviewScreens.ScreenClanPreview preview)
        {
            GuiSteps.Get<UnityEngine.UI.Button>(preview, "_addSquadButton").onClick.Invoke();
            var dialog = game.GuiManager.TryGet<Rambo.Gui.Controllers.ClanWarUnitsDialog>();
            GuiSteps.Get<System.Collections.Generic.List<Rambo.Gui.Controllers.ClanWarUnitsDialogSquadElement>>(dialog, "_squadElements")[0].HeroChangeClick();
            game.RunFrames(2);
            var heroes = GuiSteps.Get<Rambo.Gui.Carousel<Rambo.Gui.Data.ScreenHeroSelectEntry>>(game.GuiManager.TryGet<Rambo.Gui.Controllers.ScreenHeroSelect>(), "_carousel").Items;
            ((Rambo.Gui.Controllers.Elements.HeroSelectItem)System.Linq.Enumerable.Single(heroes, i => i.Data is Rambo.Gui.Data.ScreenHeroSelectEntry.Hero)).OnClick();
            dialog = game.GuiManager.TryGet<Rambo.Gui.Controllers.ClanWarUnitsDialog>();
            GuiSteps.Get<System.Collections.Generic.List<Rambo.Gui.Controllers.ClanWarUnitsDialogSquadElement>>(dialog, "_squadElements")[0].UnitChangeClick();
            var units = game.GuiManager.TryGet<Rambo.Gui.Controllers.UnitSelectDialog>().GetComponentsInChildren<Rambo.Gui.Controllers.UnitSelectItem>(true);
            System.Array.Find(units, u => GuiSteps.Get<string>(u, "_unitDefId") == "rifleman").Train();
        }

        /// <summary>
        /// The preview of an enemy ship on the clan map (a member's light ship, or the carrier's heavy one): the
        /// carrier's clan war button, the ship tapped and its popup's preview button.
        /// </summary>
        public static Rambo.Gui.Controllers.PreviewScreens.ScreenClanPreview EnemyPreview(StartedGame game, bool carrier)
        {
            game.GuiManager.TryGet<Rambo.Gui.Controllers.ScreenCarrierMain>().OnClanWarPressed();
            game.RunUntil(() => GameStateManager.GameState.IsClanGlobalMap);
            Rambo.Tests.Views.ViewSteps.Tap(System.Linq.Enumerable.Single(UnityEngine.Object.FindObjectsOfType<Rambo.Views.ClanGlobalMap.ClanShip>(),
                ship => ship is Rambo.Views.ClanGlobalMap.ClanHeavyShip == carrier && GuiSteps.Get<bool>(ship, "_isEnemy")));
            game.RunFrames(2);
            if (carrier)
            {
                UnityEngine.Object.FindObjectOfType<Rambo.Gui.Controllers.Elements.HeavyShipGlobalItemPopup>().OnPreviewClicked();
            }
            else
            {
                UnityEngine.Object.FindObjectOfType<Rambo.Gui.Controllers.Elements.LightShipGlobalItemPopup>().OnPreviewClicked();
            }
            game.RunUntil(() => game.GuiManager.TryGet<Rambo.Gui.Controllers.PreviewScreens.ScreenClanPreview>() != null && !GameStateManager.GameState.IsLoading);
            return game.GuiManager.TryGet<Rambo.Gui.Controllers.PreviewScreens.ScreenClanPreview>();
        }

        /// <summary>A war preview's attack button: the battle, the war squad deployed, fought to its end dialog.</summary>
        public static void Attack(StartedGame game, Rambo.Gui.Controllers.PreviewScreens.ScreenClanPreview preview)
        {
            GuiSteps.Get<UnityEngine.UI.Button>(preview, "_attackButton").onClick.Invoke();
            game.RunUntil(() => game.GuiManager.TryGet<Rambo.Gui.Controllers.ScreenBattle>() != null);
            Rambo.Tests.Views.ViewSteps.Deploy(game, GuiSteps.Get<Rambo.Battle.BattleTool>(game.GuiManager.TryGet<Rambo.Gui.Controllers.ScreenBattle>(), "_battleTool"));
            Rambo.Tests.Views.ViewSteps.RunBattleUntil(game, () => UnityEngine.Object.FindObjectOfType<Rambo.Gui.Controllers.BattleEndDialog>() != null);
        }

        /// <summary>The carrier screen's matchmaking panel.</summary>
        public static Rambo.Gui.Controllers.ScreenCarrierMainMatchmakingPanel Matchmaking(StartedGame game)
        {
            return GuiSteps.Get<Rambo.Gui.Controllers.ScreenCarrierMainMatchmakingPanel>(game.GuiManager.TryGet<Rambo.Gui.Controllers.ScreenCarrierMain>(), "_matchmakingPanel");
        }

        /// <summary>
        /// Searches the clans by name from the search tab of the clan dialog (the HUD's clan button), its
        /// open and available filters ticked off; returns the clans listed.
        /// </summary>
        public static System.Collections.Generic.IList<Rambo.Gui.ICarouselItem<lanvetor.rambo.clanData.ClanDataBase>> Search(StartedGame game, string name)
        {
            game.GuiManager.TryGet<Rambo.Gui.Controllers.ScreenLocal>().OpenClanButton();
            var search = GuiSteps.Get<object>(game.GuiManager.TryGet<ClanDialog>(), "_searchContent");
            GuiSteps.Get<UnityEngine.UI.Toggle>(search, "_onlyOpenToggle").isOn = false;
            GuiSteps.Get<UnityEngine.UI.Toggle>(search, "_onlyAvailableToggle").isOn = false;
            GuiSteps.Get<Rambo.Gui.Controllers.Elements.CustomInputField>(search, "_allianceField").Text = name;
            GuiSteps.Click(search, "OnSearchClicked");
            game.RunUntil(() => GuiSteps.Get<Rambo.Gui.Carousel<lanvetor.rambo.clanData.ClanDataBase>>(search, "_carousel") != null);
            return GuiSteps.Get<Rambo.Gui.Carousel<lanvetor.rambo.clanData.ClanDataBase>>(search, "_carousel").Items;
        }

        /// <summary>Opens the info dialog of the clan found by name, on its members tab, with a tap on its row.</summary>
        public static ClanInfoDialog ShowClan(StartedGame game, string name)
        {
            ((ClanElement)Search(game, name)[0]).OnClicked();
            game.RunUntil(() => game.GuiManager.TryGet<ClanInfoDialog>() != null);
            return game.GuiManager.TryGet<ClanInfoDialog>();
        }

        /// <summary>
        /// Another player, on a session of its own, asks to join the clan; returns the player's id.
        /// </summary>
        public static string RequestToJoin(ServerFixture server, string clanId)
        {
            string userId;
            var queue = server.OpenSession(out userId);
            var task = queue.SendServerCommand((out int id, out long time) => { id = 1; time = 0; }, "joinClan", "[\"" + clanId + "\",\"let me in\"]");
            bool done = false;
            task.Complete += t => done = true;
            ServerFixture.RunUntil(() => done);
            return userId;
        }

        /// <summary>The player's own clan in its info dialog, on the members tab, opened by the HUD's clan button.</summary>
        public static ClanMembersContent ShowOwnClan(StartedGame game)
        {
            game.GuiManager.TryGet<Rambo.Gui.Controllers.ScreenLocal>().OpenClanButton();
            return GuiSteps.Get<ClanMembersContent>(game.GuiManager.TryGet<ClanInfoDialog>(), "_membersContent");
        }

        /// <summary>Sends a batch, whose reply brings the changes of the player's clan.</summary>
        public static void ClanUpdates(StartedGame game, Func<bool> condition)
        {
            var batch = GameStateManager.SendBatch(true);
            game.RunUntil(() => batch.Response != null && condition());
        }

        /// <summary>The clan as the server answers a clan info request.</summary>
        public static lanvetor.rambo.clanData.ClanDataBase ServerClan(string clanId)
        {
            var request = new Rambo.Clans.ClanInfoRequest(clanId);
            bool done = false;
            request.Complete += r => done = true;
            request.Start();
            ServerFixture.RunUntil(() => done);
            return request.Info;
        }
    }
}
