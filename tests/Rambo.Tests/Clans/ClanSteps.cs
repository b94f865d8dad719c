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
        /// the clan bank (by the carrier's bank button on the carrier), as the player does.
        /// </summary>
        public static void Donate(StartedGame game, params (string Resource, int Amount)[] donations)
        {
            var carrier = game.GuiManager.TryGet<Rambo.Gui.Controllers.ScreenCarrierMain>();
            if (carrier != null)
            {
                carrier.OnAddToBankClicked();
            }
            else
            {
                game.GuiManager.Show<Rambo.Gui.Controllers.ClanBankDialog.ClanBankDialog>().Init();
            }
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
        /// The clan's members pay for its carrier from the restore dialog and buy it; the player is
        /// taken to the carrier.
        /// </summary>
        public static void RestoreCarrier(StartedGame game)
        {
            var dialog = game.GuiManager.Show<RestoreCarrierDialog>(Elravan.Gui.DisplayMode.Dialog);
            dialog.Init();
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
                enemy.Logic.ServerCommands.StartClanMatchmaking();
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
            GuiSteps.Get<Rambo.Gui.Controllers.ScreenCarrierMainMatchmakingPanel>(game.GuiManager.TryGet<Rambo.Gui.Controllers.ScreenCarrierMain>(), "_matchmakingPanel").YesButtonClick();
            game.RunUntil(() => game.Logic.Clan.war != null);
        }

        /// <summary>
        /// Opens the clan's info dialog on its members tab, as the search opens a clan clicked there.
        /// </summary>
        public static ClanInfoDialog ShowClan(StartedGame game, string clanId)
        {
            ClanInfoManager.ClanInfo info = null;
            game.DataCenter.ClanManager.GetClanInfo(clanId, false, i => info = i, true);
            game.RunUntil(() => info != null);
            var dialog = game.GuiManager.Show<ClanInfoDialog>(Elravan.Gui.DisplayMode.Fullscreen);
            dialog.Init(info.clanData);
            return dialog;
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

        /// <summary>The player's own clan in its info dialog, on the members tab, as the clan button opens it.</summary>
        public static ClanMembersContent ShowOwnClan(StartedGame game)
        {
            var dialog = game.GuiManager.Show<ClanInfoDialog>(Elravan.Gui.DisplayMode.AddAbove);
            dialog.Init(game.Logic.Clan);
            return GuiSteps.Get<ClanMembersContent>(dialog, "_membersContent");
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
