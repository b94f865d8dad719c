/*
 * Drives the clan screens of a started game client against a shared test server and checks both
 * what the client shows and what the server records. Each test opens one or more StartedGame
 * sessions on the same ServerFixture. A session built with player: _server.Host.GetPlayer(id)
 * signs an earlier player in again, so state carries from one session to the next only through the
 * server. ClanSteps and GuiSteps do the tapping and reach GUI members by names passed as strings,
 * so renaming such a member breaks these tests at run time rather than at compile time.
 */
using System.Linq;
using Rambo.Gui.Controllers;
using Rambo.Gui.Controllers.Clans;
using Rambo.Gui.Controllers.Elements;
using Rambo.Tests.Gui;
using Rambo.Tests.Server;
using Rambo.Tests.Start;
using Rambo.Tests.Views;
using Rambo.Views.ClanGlobalMap;
using UnityEngine;
using Xunit;

namespace Rambo.Tests.Clans
{
    /// <summary>
    /// xUnit runs every class in the "Server" collection one after another on one fixture, so clans
    /// and players left by earlier tests are still on the server; each test works only with the
    /// names and ids it creates itself.
    /// </summary>
    [Collection("Server")]
    public class ClanTests
    {
        /// <summary>
        /// Injected by xUnit and shared by the collection; its Host holds the server-side players
        /// and clans that the assertions read.
        /// </summary>
        private readonly ServerFixture _server;

        public ClanTests(ServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public void CreatesAClanFromTheClanDialog()
        {
            // Declared outside the first using so that the second player, in a fresh session, can
            // ask for the same name after the founder's session is disposed.
            string name;
            using (var game = new StartedGame(_server))
            {
                // CreateClan returns the name it gave the clan, which is then compared with the
                // client's copy.
                name = ClanSteps.CreateClan(game);

                Assert.Equal(name, game.Logic.Clan.name);
                // Commands lists the command names the server received from this player, so
                // finding "createClan" shows that the clan went through the server and not only
                // into local state.
                Assert.Contains("createClan", _server.Host.GetPlayer(game.Logic.Data.self.userId).Commands);
                // ServerClan reads the server's copy, whose members are keyed by userId; the
                // founder is stored there with the role "leader".
                Assert.Equal("leader", ClanSteps.ServerClan(game.Logic.Clan.id).members[game.Logic.Data.self.userId].role);
            }
            // Another player asking for the same name is told it is taken.
            using (var game = new StartedGame(_server))
            {
                // The second player has no clan, so the clan button opens the ClanDialog whose tab
                // 1 holds the form kept in _editClan.
                game.GuiManager.TryGet<ScreenLocal>().OpenClanButton();
                var dialog = game.GuiManager.TryGet<ClanDialog>();
                GuiSteps.Tab(dialog, 1);
                var create = GuiSteps.Get<object>(dialog, "_editClan");
                GuiSteps.Get<CustomInputField>(create, "_nameField").Text = name;
                GuiSteps.Click(create, "OnUpdateClicked");
                var warning = GuiSteps.Get<UnityEngine.UI.Text>(create, "_nameWarning");
                // The warning is filled only when the server answers, so the test waits for
                // non-empty text instead of asserting right after the click.
                game.RunUntil(() => !string.IsNullOrEmpty(warning.text));

                Assert.Equal("This name is already taken", warning.text);
                // A rejected name leaves the second player without a clan.
                Assert.Null(game.Logic.Clan);
            }
        }

        [Fact]
        public void SearchFindsAClanByNameAndOpensItsInfo()
        {
            // Both values outlive the founder's session, which closes before the searching player
            // starts.
            string name, clanId;
            using (var founder = new StartedGame(_server))
            {
                name = ClanSteps.CreateClan(founder);
                clanId = founder.Logic.Clan.id;
            }
            using (var game = new StartedGame(_server))
            {
                // Search types the name into the clan search and returns the list items it shows.
                var found = ClanSteps.Search(game, name);
                // Exactly one result, and it is this clan, because a name can be taken only once
                // (see the first test).
                Assert.Equal(new[] { clanId }, found.Select(item => item.Data.id));

                ((ClanElement)found[0]).OnClicked();
                // The info dialog opens only after a round trip, so the test waits until the
                // GuiManager has it.
                game.RunUntil(() => game.GuiManager.TryGet<ClanInfoDialog>() != null);
                var info = game.GuiManager.TryGet<ClanInfoDialog>();
                // The dialog keeps the clan it shows in _clan; its id must match the one that was
                // clicked.
                Assert.Equal(clanId, GuiSteps.Get<lanvetor.rambo.clanData.ClanDataBase>(info, "_clan").id);
                // Not his clan: its settings tab stays shut.
                GuiSteps.Tab(info, 2);
                // SelectedTab still 0 means the switch to tab 2 was refused and the first tab
                // stayed selected.
                Assert.Equal(0, GuiSteps.Get<Rambo.Gui.DialogTabsManager>(info, "_tabsManager").SelectedTab);
            }
        }

        /// <summary>
        /// A new clan reads level 1 in its info, on its carrier (whose exp bar's stages are 0 and each next level's
        /// threshold) and on its own carrier on the clan map; with 1000 experience it reads level 2.
        /// </summary>
        [Fact]
        public void ANewClanReadsLevel1AndLevel2At1000Experience()
        {
            // Prepared on the server before any session starts, ahead of the matchmaking below
            // that waits for Clan.war; the other test that goes to war does the same.
            ClanSteps.EnemyClanSearching(_server);
            string userId, clanId;
            using (var game = new StartedGame(_server))
            {
                ClanSteps.CreateClan(game);
                userId = game.Logic.Data.self.userId;
                clanId = game.Logic.Clan.id;
                // ShowOwnClan opens the player's own clan info; its _clanInfo element's
                // _levelValue label reads "1" for a clan that has just been created.
                Assert.Equal("1", GuiSteps.Get<UnityEngine.UI.Text>(GuiSteps.Get<ClanInfoElement>(ClanSteps.ShowOwnClan(game), "_clanInfo"), "_levelValue").text);
                // The info dialog is closed before the carrier is brought up, so the later TryGet
                // calls find the carrier's screens.
                game.GuiManager.TryGet<ClanInfoDialog>().Close();

                ClanSteps.RestoreCarrier(game);
                var carrier = game.GuiManager.TryGet<ScreenCarrierMain>();
                // Two frames let the carrier screen fill its labels before they are read.
                game.RunFrames(2);
                Assert.Equal("1", GuiSteps.Get<UnityEngine.UI.Text>(carrier, "_levelLabel").text);
                // The bar's stages put level 2 at 1000 experience and level 3 at 3000, which is
                // why writing 1000 below must read as level 2.
                Assert.Equal(new[] { 0, 1000, 3000, 3001 }, GuiSteps.Get<int[]>(GuiSteps.Get<StagedProgressBar>(carrier, "_exp"), "_capacityStages"));

                // Confirming the matchmaking starts the search; the war arrives later, so the test
                // waits for Clan.war to be set.
                ClanSteps.Matchmaking(game).YesButtonClick();
                game.RunUntil(() => game.Logic.Clan.war != null);
                carrier.OnClanWarPressed();
                // The clan war button leads to the clan map only while the clan is at war, which
                // is why the war comes first.
                game.RunUntil(() => GameStateManager.GameState.IsClanGlobalMap);
                // Of the heavy ships on the map, exactly one is not marked _isEnemy; Single throws
                // if there are none or several.
                var ship = Object.FindObjectsOfType<ClanHeavyShip>().Single(s => !GuiSteps.Get<bool>(s, "_isEnemy"));
                // The level shows in the bubble held by that ship's _menuManager.
                var bubble = GuiSteps.Get<GlobalMap.GlobalItemBubble>(GuiSteps.Get<object>(ship, "_menuManager"), "_bubble");
                Assert.Equal("1", GuiSteps.Get<UnityEngine.UI.Text>(bubble, "_levelText").text);
                // Sync sends the session's pending commands to the server before the session is
                // disposed; the inbox test checks the server's commands right after such a call.
                game.Sync();
            }
            // The members' research has brought the clan 1000 experience when the leader comes back.
            GuiSteps.Get<System.Collections.Generic.Dictionary<string, System.Text.Json.Nodes.JsonObject>>(_server.Host, "_clans")[clanId]["exp"] = 1000;
            // Passing the server's existing record signs the leader in again instead of creating a
            // new player.
            using (var game = new StartedGame(_server, player: _server.Host.GetPlayer(userId)))
            {
                Assert.Equal("2", GuiSteps.Get<UnityEngine.UI.Text>(GuiSteps.Get<ClanInfoElement>(ClanSteps.ShowOwnClan(game), "_clanInfo"), "_levelValue").text);
            }
        }

        [Fact]
        public void ARequestToAClosedClanIsSentAndWithdrawn()
        {
            // The founder's session ends before the requester's starts; only the name and id carry
            // over.
            string name, clanId;
            using (var founder = new StartedGame(_server))
            {
                // open: false makes the clan closed, so a player who wants to join sends a request
                // instead of joining at once.
                name = ClanSteps.CreateClan(founder, open: false);
                clanId = founder.Logic.Clan.id;
            }
            using (var game = new StartedGame(_server))
            {
                // ShowClan finds the clan by name and opens its info; the request form sits in the
                // members content.
                var members = GuiSteps.Get<ClanMembersContent>(ClanSteps.ShowClan(game, name), "_membersContent");
                var form = GuiSteps.Get<ClanRequestFormElement>(members, "_requestForm");
                // The server-side record of this player; its State is the server's copy of the
                // player's data, checked next to the client's.
                var server = _server.Host.GetPlayer(game.Logic.Data.self.userId);

                // With no request pending, the form's button sends one, and clanRequestId becomes
                // the clan's id on both client and server.
                form.OnButtonClicked();
                game.RunUntil(() => game.Logic.Data.self.clanRequestId == clanId);
                Assert.Equal(clanId, (string)server.State["self"]["clanRequestId"]);

                // The same button, clicked while the request is pending, withdraws it and clears
                // clanRequestId on both sides.
                form.OnButtonClicked();
                game.RunUntil(() => game.Logic.Data.self.clanRequestId == null);
                Assert.Null(server.State["self"]["clanRequestId"]);
                // Only this player's commands are counted, filtered to those whose names contain
                // "Clan": one join, then one withdrawal, in that order. The founder's "createClan"
                // belongs to another player and does not appear.
                Assert.Equal(new[] { "joinClan", "withdrawClanRequest" }, server.Commands.Where(c => c.Contains("Clan")));
            }
        }

        [Fact]
        public void TheLeaderAcceptsOneRequestAndRejectsAnother()
        {
            using (var game = new StartedGame(_server))
            {
                ClanSteps.CreateClan(game, open: false);
                var clanId = game.Logic.Clan.id;
                // The leader signs in again: the clan comes with the sign-in.
                game.Sync();
                GameStateManager.ReloadApp("test");
                // The reloaded app must be back at its base before the requests below are made;
                // the StartsWith check holds it to that.
                Assert.StartsWith(Player.Program.BaseShown, Player.Program.Play(System.TimeSpan.FromSeconds(300)));
                // Each call returns the userId of a requester; the two calls give two requesters,
                // told apart below by id.
                var acceptedId = ClanSteps.RequestToJoin(_server, clanId);
                var rejectedId = ClanSteps.RequestToJoin(_server, clanId);
                // ClanUpdates waits for the condition; requests?. guards against a list that is
                // still null before the update arrives.
                ClanSteps.ClanUpdates(game, () => game.Logic.Clan.requests?.Count == 2);

                var members = ClanSteps.ShowOwnClan(game);
                // The rows are queried afresh each time because the list rebuilds; inactive rows
                // are included (true) and rows with no Data are skipped.
                System.Func<ClanRequestElement[]> rows = () => members.GetComponentsInChildren<ClanRequestElement>(true).Where(r => r.Data != null).ToArray();
                game.RunUntil(() => rows().Length == 2);
                // Single throws if the requester's row is missing or appears twice, so each answer
                // reaches exactly one request.
                rows().Single(r => r.Data.PlayerData.UserId == acceptedId).OnAcceptClicked();
                rows().Single(r => r.Data.PlayerData.UserId == rejectedId).OnDeclineClicked();
                // Both answers are processed once the request list is empty.
                game.RunUntil(() => game.Logic.Clan.requests.Count == 0);

                Assert.True(game.Logic.Clan.members.ContainsKey(acceptedId));
                Assert.False(game.Logic.Clan.members.ContainsKey(rejectedId));
                Assert.True(ClanSteps.ServerClan(clanId).members.ContainsKey(acceptedId));
                // Each requester learns the answer from a service with its next reply.
                Assert.Equal("joinClanSuccess", (string)_server.Host.GetPlayer(acceptedId).Services.Single()["type"]);
                Assert.Equal("leaveClan", (string)_server.Host.GetPlayer(rejectedId).Services.Single()["type"]);
            }
        }

        /// <summary>
        /// A request sent while the leader is on the carrier comes with the clan changes of a reply
        /// the client reads after the switch home. The clan is at war: only then does the carrier's
        /// clan war button lead on to the clan map, the carrier's way home.
        /// </summary>
        [Fact]
        public void TheLeaderBackFromTheCarrierAcceptsARequestSentMeanwhile()
        {
            // Prepared before the session, as in the level test, because StartWar needs a war to
            // start.
            ClanSteps.EnemyClanSearching(_server);
            using (var game = new StartedGame(_server))
            {
                // Closed clan, so the requester below waits as a request that the leader has to
                // accept.
                ClanSteps.StartWar(game, open: false);
                var clanId = game.Logic.Clan.id;
                // The request is made while the leader is still on the carrier.
                var requesterId = ClanSteps.RequestToJoin(_server, clanId);
                // Home from the carrier: its clan war button, then the player's own ship on the clan map and its popup's button.
                game.GuiManager.TryGet<ScreenCarrierMain>().OnClanWarPressed();
                game.RunUntil(() => GameStateManager.GameState.IsClanGlobalMap);
                // Of the light ships on the map, only the player's own is marked isSelf; Single
                // throws otherwise.
                ViewSteps.Tap(Object.FindObjectsOfType<ClanLightShip>().Single(ship => GuiSteps.Get<bool>(ship, "isSelf")));
                // Two frames let the ship's popup appear before FindObjectOfType looks for it.
                game.RunFrames(2);
                Object.FindObjectOfType<LightShipGlobalItemPopup>().OnPreviewClicked();
                // Home counts as reached only once the location has finished loading, not as soon
                // as the state switches.
                game.RunUntil(() => GameStateManager.GameState.IsLocation && !GameStateManager.GameState.IsLoading);
                ClanSteps.ClanUpdates(game, () => game.Logic.Clan.requests?.Count == 1);

                var members = ClanSteps.ShowOwnClan(game);
                // Only one request exists, so the first row that has Data is it.
                System.Func<ClanRequestElement> row = () => members.GetComponentsInChildren<ClanRequestElement>(true).FirstOrDefault(r => r.Data != null);
                game.RunUntil(() => row() != null);
                row().OnAcceptClicked();
                // The requester joins once the leader's accept has gone through the server.
                game.RunUntil(() => game.Logic.Clan.members.ContainsKey(requesterId));
                Assert.True(ClanSteps.ServerClan(clanId).members.ContainsKey(requesterId));
            }
        }

        [Fact]
        public void TheLeaderPromotesOneMemberAndRemovesAnother()
        {
            using (var game = new StartedGame(_server))
            {
                // Created open by default, so the requests below join at once; the wait is
                // therefore on members, not on requests.
                ClanSteps.CreateClan(game);
                var clanId = game.Logic.Clan.id;
                var promotedId = ClanSteps.RequestToJoin(_server, clanId);
                var removedId = ClanSteps.RequestToJoin(_server, clanId);
                // The leader plus the two who joined make 3 members.
                ClanSteps.ClanUpdates(game, () => game.Logic.Clan.members.Count == 3);

                var members = ClanSteps.ShowOwnClan(game);
                // A lookup by userId over every member row, queried afresh each time because the
                // list rebuilds.
                System.Func<string, ClanMemberElement> row = userId => members.GetComponentsInChildren<ClanMemberElement>(true).FirstOrDefault(r => r.Data != null && r.Data.PlayerData.UserId == userId);
                game.RunUntil(() => row(promotedId) != null && row(removedId) != null);
                // The new member's row shows the "league_1" sprite in _league.
                Assert.Equal("league_1", GuiSteps.Get<UnityEngine.UI.Image>(row(promotedId), "_league").sprite.name);
                // The stored role "leader" is shown capitalised as "Leader".
                Assert.Equal("Leader", GuiSteps.Get<UnityEngine.UI.Text>(row(game.Logic.Data.self.userId), "_role").text);
                var roles = GuiSteps.Get<System.Collections.Generic.List<Rambo.Clan.ClanMemberRole>>(row(promotedId), "_clanRoles");
                // OnRoleChanged takes an index into the row's _clanRoles list; FindIndex gives the
                // position of "officer" (or -1 if it is missing).
                GuiSteps.Click(row(promotedId), "OnRoleChanged", roles.FindIndex(r => r.ToString() == "officer"));
                GuiSteps.Click(row(removedId), "OnRemove");
                // Removing a member asks for confirmation in a SimpleDialog; OnYes confirms.
                game.GuiManager.TryGet<SimpleDialog>().OnYes();
                // Both changes come back through the server, so the test waits for both before
                // reading the server's copy.
                game.RunUntil(() => game.Logic.Clan.members[promotedId].role == "officer" && !game.Logic.Clan.members.ContainsKey(removedId));

                var serverClan = ClanSteps.ServerClan(clanId);
                Assert.Equal("officer", serverClan.members[promotedId].role);
                Assert.False(serverClan.members.ContainsKey(removedId));
                // Last, not Single: the removed member may have had earlier services, and the
                // newest is "leaveClan", the same type a rejected requester gets.
                Assert.Equal("leaveClan", (string)_server.Host.GetPlayer(removedId).Services.Last()["type"]);
            }
        }

        [Fact]
        public void TheLeaderHandsTheClanOverAndLeavesIt()
        {
            using (var game = new StartedGame(_server))
            {
                ClanSteps.CreateClan(game);
                var clanId = game.Logic.Clan.id;
                var successorId = ClanSteps.RequestToJoin(_server, clanId);
                // The leader plus the successor make 2 members.
                ClanSteps.ClanUpdates(game, () => game.Logic.Clan.members.Count == 2);
                var userId = game.Logic.Data.self.userId;

                var members = ClanSteps.ShowOwnClan(game);
                // The dialog opens on its members tab; the player sees both members before turning to the settings.
                game.RunUntil(() => members.GetComponentsInChildren<ClanMemberElement>(true).Count(r => r.Data != null) == 2);
                var dialog = game.GuiManager.TryGet<ClanInfoDialog>();
                GuiSteps.Tab(dialog, 2);
                // While the player is leader, OnLeave first opens a SelectClanMemberWindow to pick
                // who takes over.
                GuiSteps.Click(GuiSteps.Get<object>(dialog, "_editClan"), "OnLeave");
                var window = game.GuiManager.TryGet<SelectClanMemberWindow>();
                System.Func<ClanMemberElement> successor = () => window.GetComponentsInChildren<ClanMemberElement>(true).FirstOrDefault(r => r.Data != null && r.Data.PlayerData.UserId == successorId);
                // The window's rows fill in later, so the test waits for the successor's row.
                game.RunUntil(() => successor() != null);
                successor().OnButton();
                game.GuiManager.TryGet<SimpleDialog>().OnYes();
                // The hand-over also steps the old leader down to "officer", as the next line
                // checks.
                game.RunUntil(() => game.Logic.Clan.members[successorId].role == "leader");
                Assert.Equal("officer", game.Logic.Clan.members[userId].role);

                dialog = game.GuiManager.TryGet<ClanInfoDialog>();
                GuiSteps.Tab(dialog, 2);
                // No longer leader, the player gets the confirmation straight away, without
                // choosing a successor.
                GuiSteps.Click(GuiSteps.Get<object>(dialog, "_editClan"), "OnLeave");
                game.GuiManager.TryGet<SimpleDialog>().OnYes();
                // Clan null on the client means the leave went through.
                game.RunUntil(() => game.Logic.Clan == null);

                Assert.Null(game.Logic.Data.self.clanId);
                // The clan outlives its founder, with the successor as its only member on the
                // server.
                Assert.Equal(new[] { successorId }, ClanSteps.ServerClan(clanId).members.Keys);
            }
        }

        /// <summary>
        /// The leader's settings tab saves a new description, closes the clan, sets its limits and a logo picked
        /// part by part in the logo dialog; the member signs in and sees them, and the clan search finds them.
        /// </summary>
        [Fact]
        public void TheLeaderChangesTheSettingsAndLogoThatAMemberSees()
        {
            string name, leaderId, memberId;
            // Declared before the sessions so that the member's and the searcher's sessions can
            // compare with the logo the leader picks.
            var expected = default(Rambo.Clans.ClanLogo);
            using (var founder = new StartedGame(_server))
            {
                name = ClanSteps.CreateClan(founder);
                leaderId = founder.Logic.Data.self.userId;
                // Sync sends the founder's commands before the session ends.
                founder.Sync();
            }
            // The member joins the open clan from the search.
            using (var member = new StartedGame(_server))
            {
                // The clan is still open here, so the request form joins at once; the test waits
                // for Clan to be set.
                GuiSteps.Get<ClanRequestFormElement>(GuiSteps.Get<ClanMembersContent>(ClanSteps.ShowClan(member, name), "_membersContent"), "_requestForm").OnButtonClicked();
                member.RunUntil(() => member.Logic.Clan != null);
                memberId = member.Logic.Data.self.userId;
                member.Sync();
            }
            using (var game = new StartedGame(_server, player: _server.Host.GetPlayer(leaderId)))
            {
                ClanSteps.ShowOwnClan(game);
                var dialog = game.GuiManager.TryGet<ClanInfoDialog>();
                GuiSteps.Tab(dialog, 2);
                var settings = GuiSteps.Get<object>(dialog, "_editClan");
                GuiSteps.Get<CustomInputField>(settings, "_descField").Text = "Hold the line";
                // Type index 1 is the one that closes the clan: afterwards open is false and the
                // member reads "By request".
                GuiSteps.Click(settings, "OnTypeSelected", 1);
                // A level limit of 5 typed here is stored as minLevel 4 and shown to the member as
                // "5" again (see the search below).
                GuiSteps.Get<CustomInputField>(settings, "_levelField").Text = "5";
                GuiSteps.Get<CustomInputField>(settings, "_ratingField").Text = "100";

                // Each of the logo dialog's four selectors lists its parts; the player taps the part the logo does not have.
                GuiSteps.Click(settings, "OnLogoClicked");
                var logoDialog = game.GuiManager.TryGet<ClanLogoDialog>();
                // Unpacks the clan's packed int logo into its four part indices.
                var current = new Rambo.Clans.ClanLogo(game.Logic.Clan.logo);
                // Each selector's carousel lists the parts in the same order as the clan defs,
                // which the next four asserts check; a part's index is therefore its position in
                // the carousel.
                var fronts = GuiSteps.Get<Rambo.Gui.Carousel<string>>(GuiSteps.Get<object>(logoDialog, "_frontSelector"), "_carousel").Items;
                var frontColors = GuiSteps.Get<Rambo.Gui.Carousel<int>>(GuiSteps.Get<object>(logoDialog, "_frontColorSelector"), "_carousel").Items;
                var backs = GuiSteps.Get<Rambo.Gui.Carousel<string>>(GuiSteps.Get<object>(logoDialog, "_backSelector"), "_carousel").Items;
                var backColors = GuiSteps.Get<Rambo.Gui.Carousel<int>>(GuiSteps.Get<object>(logoDialog, "_backColorSelector"), "_carousel").Items;
                Assert.Equal(game.Logic.Defs.clan.fronts, fronts.Select(item => item.Data));
                Assert.Equal(game.Logic.Defs.clan.frontColors, frontColors.Select(item => item.Data));
                Assert.Equal(game.Logic.Defs.clan.backs, backs.Select(item => item.Data));
                Assert.Equal(game.Logic.Defs.clan.backColors, backColors.Select(item => item.Data));
                // 1 - index turns 0 into 1 and 1 into 0, so each pick differs from the current
                // part; the byte cast relies on every current index being 0 or 1.
                expected = new Rambo.Clans.ClanLogo((byte)(1 - current.FrontIndex), (byte)(1 - current.FrontColorIndex), (byte)(1 - current.BackIndex), (byte)(1 - current.BackColorIndex));
                ((LogoSpriteElement)fronts[expected.FrontIndex]).OnClicked();
                ((LogoColorElement)frontColors[expected.FrontColorIndex]).OnClicked();
                ((LogoSpriteElement)backs[expected.BackIndex]).OnClicked();
                ((LogoColorElement)backColors[expected.BackColorIndex]).OnClicked();
                // With all four parts picked, the dialog's done button is enabled.
                Assert.True(GuiSteps.Get<UnityEngine.UI.Button>(logoDialog, "_button").interactable);
                logoDialog.OnDoneClicked();

                GuiSteps.Click(settings, "OnUpdateClicked");
                // The button label turns to "Saved" only when the server has accepted the update,
                // so the test waits on it.
                game.RunUntil(() => GuiSteps.Get<UnityEngine.UI.Text>(settings, "_buttonLabel").text == "Saved");
                Assert.Equal("Changes saved", GuiSteps.Get<UnityEngine.UI.Text>(game.GuiManager.TryGet<ScreenMessage>(), "_alertText").text);
                Assert.Equal("Hold the line", game.Logic.Clan.description);
                Assert.False(game.Logic.Clan.open);
                // The logo is compared in its packed int form.
                Assert.Equal(expected.ToInt(), game.Logic.Clan.logo);
            }
            using (var member = new StartedGame(_server, player: _server.Host.GetPlayer(memberId)))
            {
                var info = GuiSteps.Get<ClanInfoElement>(ClanSteps.ShowOwnClan(member), "_clanInfo");
                Assert.Equal("Hold the line", GuiSteps.Get<UnityEngine.UI.Text>(info, "_descriptionValue").text);
                Assert.Equal("By request", GuiSteps.Get<UnityEngine.UI.Text>(info, "_typeValue").text);
                // The member sees the level limit as the "5" the leader typed.
                Assert.Equal("5", GuiSteps.Get<UnityEngine.UI.Text>(info, "_levelRestrictionValue").text);
                Assert.Equal("100", GuiSteps.Get<UnityEngine.UI.Text>(info, "_ratingRestrictionValue").text);
                Assert.Equal(expected.ToInt(), member.Logic.Clan.logo);
            }
            // A new player's search finds the clan with its new limits, beyond the player's reach.
            using (var game = new StartedGame(_server))
            {
                var found = (ClanElement)ClanSteps.Search(game, name).Single();
                // The search item carries the stored values: closed, minLevel 4 for the "5" typed,
                // minRating 100 and the new logo.
                Assert.Equal(new object[] { false, 4, 100, expected.ToInt() }, new object[] { found.Data.open, found.Data.minLevel, found.Data.minRating, found.Data.logo });
                // A new player is below these limits, so the item reads "Not for you yet".
                Assert.Equal("Not for you yet", GuiSteps.Get<UnityEngine.UI.Text>(found, "_statusText").text);
            }
        }
    }
}
