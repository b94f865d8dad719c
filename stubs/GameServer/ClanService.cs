// Part of the stand-in for the game's server: the clan server commands (join requests, members, roles,
// leaving), run on the clans the server keeps. The acting player's own state changes come back as
// "changes"; a clan's changes reach every member as versioned "clanChanges" with their next batch or
// server-command reply, the answers the client reads them from (a sign-in brings the clan whole); a
// player who joins is sent the joinClanSuccess service, answered by getClan with the clan.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public class ClanService
    {
        private readonly Dictionary<string, JsonObject> _clans;
        private readonly Func<string, ServerPlayer> _player;
        private readonly Func<ServerPlayer, string> _nextServiceId;

        public ClanService(Dictionary<string, JsonObject> clans, Func<string, ServerPlayer> player, Func<ServerPlayer, string> nextServiceId)
        {
            _clans = clans;
            _player = player;
            _nextServiceId = nextServiceId;
        }

        /// <summary>
        /// Runs a clan command for the player; the player's own changes go into the reply. Returns
        /// the error code when the command is refused, null when it is carried out or is not a clan command.
        /// </summary>
        public string Execute(ServerPlayer player, string name, JsonArray args, JsonObject reply)
        {
            var changes = new JsonArray();
            var self = player.State["self"].AsObject();
            var clan = Clan((string)self["clanId"]);
            switch (name)
            {
                case "changeClan":
                {
                    // The leader's settings (description, open, minLevel, minRating, logo) for every member and the clan search.
                    if (clan == null) return "NotAMember";
                    if ((string)clan["members"][player.UserId]?["role"] != "leader") return "PermissionDenied";
                    var keys = new[] { "description", "open", "minLevel", "minRating", "logo" };
                    for (int i = 0; i < keys.Length; i++)
                    {
                        Change(clan, new JsonArray(keys[i]), args[i]);
                    }
                    break;
                }
                case "joinClan":
                {
                    var target = Clan((string)args[0]);
                    if (target == null) return "UnknownError";
                    if (target["members"].AsObject().Count >= MaxMembers(player)) return "MaxMembers";
                    if ((bool?)target["open"] == true)
                    {
                        Join(target, player);
                        break;
                    }
                    Change(target, new JsonArray("requests", player.UserId), new JsonObject { ["userName"] = player.Name, ["message"] = (string)args[1] ?? "" });
                    Set(player, changes, new JsonArray("self", "clanRequestId"), (string)target["id"]);
                    break;
                }
                case "withdrawClanRequest":
                {
                    var target = Clan((string)self["clanRequestId"]);
                    if (target != null && target["requests"]?[player.UserId] != null)
                    {
                        Change(target, new JsonArray("requests", player.UserId), null);
                    }
                    if (self["clanRequestId"] != null)
                    {
                        Set(player, changes, new JsonArray("self", "clanRequestId"), null);
                    }
                    break;
                }
                case "acceptClanRequest":
                case "rejectClanRequest":
                {
                    var userId = (string)args[0];
                    if (clan == null || clan["requests"]?[userId] == null) return "UnknownError";
                    Change(clan, new JsonArray("requests", userId), null);
                    var requester = _player(userId);
                    if (name == "acceptClanRequest" && requester != null)
                    {
                        Join(clan, requester);
                    }
                    else if (requester != null)
                    {
                        Leave(requester, (string)clan["id"]);
                    }
                    break;
                }
                case "changeClanMemberRole":
                    if (clan == null || clan["members"][(string)args[0]] == null) return "UnknownError";
                    Change(clan, new JsonArray("members", (string)args[0], "role"), (string)args[1]);
                    break;
                case "changeClanLeader":
                    if (clan == null || clan["members"][(string)args[0]] == null) return "UnknownError";
                    Change(clan, new JsonArray("members", (string)args[0], "role"), "leader");
                    Change(clan, new JsonArray("members", player.UserId, "role"), "officer");
                    break;
                case "removeClanMember":
                case "leaveClan":
                {
                    var userId = name == "leaveClan" ? player.UserId : (string)args[0];
                    if (clan == null || clan["members"][userId] == null) return "UnknownError";
                    Change(clan, new JsonArray("members", userId), null);
                    var member = _player(userId);
                    if (member != null)
                    {
                        Leave(member, (string)clan["id"]);
                    }
                    break;
                }
                case "removeClan":
                    if (clan == null) return "UnknownError";
                    _clans.Remove((string)clan["id"]);
                    Leave(player, (string)clan["id"]);
                    break;
                case "donateResources":
                {
                    // The player's resources go to the clan, within the player's donation allowance (the
                    // level's limitResources) and the clan's storage; the player gains donation experience.
                    if (clan == null) return "NotAMember";
                    var resources = args[0].AsObject();
                    var level = player.Logic.modules.player.clanDonateExpToLevelDef((int?)self["player"]["clanDonateExp"] ?? 0);
                    foreach (var res in resources)
                    {
                        var donated = (int?)self["clanDonateResources"]?[res.Key] ?? 0;
                        var limit = haxe.lang.Runtime.toInt(haxe.root.Reflect.field(haxe.root.Reflect.field(level, "limitResources"), res.Key) ?? 0);
                        if (donated + (int)res.Value > limit) return "DonateLimitReached";
                        if (((int?)clan["resources"]?[res.Key] ?? 0) + (int)res.Value > ((int?)clan["resourceLimits"]?[res.Key] ?? 0)) return "ResourcesLimitReached";
                    }
                    try
                    {
                        Run(player, changes, logic =>
                        {
                            var donation = haxe.Json.parse(resources.ToJsonString());
                            var exp = logic.modules.player.clanDonateResourcesToExp(donation);
                            logic.modules.player.spendResources(donation, rambo.ResourceChangeReason.ClanDonate, (bool?)args[1] == true);
                            foreach (var res in resources)
                            {
                                Add(logic, new object[] { "self", "clanDonateResources", res.Key }, (int)res.Value);
                            }
                            Add(logic, new object[] { "self", "player", "clanDonateExp" }, exp);
                            if (self["clanDonateTime"] == null)
                            {
                                logic.storage._set(new haxe.root.Array<object>(new object[] { "self", "clanDonateTime" }), (double)DateTimeOffset.UtcNow.ToUnixTimeMilliseconds());
                            }
                        });
                    }
                    catch (haxe.lang.HaxeException)
                    {
                        return "NotEnoughResources";
                    }
                    foreach (var res in resources)
                    {
                        Change(clan, new JsonArray("resources", res.Key), ((int?)clan["resources"]?[res.Key] ?? 0) + (int)res.Value);
                    }
                    var logs = clan["donateLogs"] as JsonArray ?? new JsonArray();
                    logs.Add(new JsonObject { ["userId"] = player.UserId, ["time"] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(), ["resources"] = resources.DeepClone() });
                    Change(clan, new JsonArray("donateLogs"), logs.DeepClone());
                    break;
                }
                case "createCarrier":
                {
                    // The clan pays clan.carrierCreationCost from its bank and gets its carrier: the
                    // definitions' clanMap, as the clan's own map.
                    if (clan == null) return "NotAMember";
                    if (clan["map"] != null) return "UnknownError";
                    var cost = Defs(player, "clan", "carrierCreationCost").AsObject();
                    if (cost.Any(res => ((int?)clan["resources"]?[res.Key] ?? 0) < (int)res.Value)) return "NotEnoughResources";
                    foreach (var res in cost)
                    {
                        Change(clan, new JsonArray("resources", res.Key), (int)clan["resources"][res.Key] - (int)res.Value);
                    }
                    var map = Defs(player, "clanMap").AsObject();
                    map["id"] = (string)clan["id"];
                    map["owner"] = (string)clan["id"];
                    map["clanId"] = (string)clan["id"];
                    Change(clan, new JsonArray("map"), map);
                    break;
                }
                case "buyCarrierMapItem":
                case "buyCarrierMapItemInSlot":
                {
                    // The clan's bank pays the item's buildCost; the item is building for its buildDuration.
                    var defId = (string)args[0];
                    var slotId = name == "buyCarrierMapItemInSlot" ? (string)args[1] : null;
                    var error = CarrierMap(player, clan, changes, (logic, map, now) => map.createItem(now, defId, slotId == null ? (int)args[1] : 0, slotId == null ? (int)args[2] : 0,
                        logic.defs._get(new haxe.root.Array(new object[] { "mapItems", defId, "buildCost" })), false, ClanSpend(clan, logic), Restrictions(logic), 0, slotId));
                    if (error != null) return error;
                    break;
                }
                case "upgradeCarrierMapItem":
                {
                    // The clan's bank pays the level's upgrade cost; the item is upgrading for its duration.
                    var error = CarrierMap(player, clan, changes, (logic, map, now) => map.setUpgradeState(now, (int)args[0], (bool)args[1], false, ClanSpend(clan, logic),
                        ClanMapStorage.Function(a => null), Restrictions(logic)));
                    if (error != null) return error;
                    break;
                }
                case "finishCarrierMapItemBuilding":
                case "finishCarrierMapItemUpgrade":
                {
                    var error = CarrierMap(player, clan, changes, (logic, map, now) => FinishCarrierState(player, clan, map, (int)args[0],
                        name == "finishCarrierMapItemBuilding" ? "building" : "upgrade", now));
                    if (error != null) return error;
                    break;
                }
                case "abortCarrierMapItemBuilding":
                {
                    // The item goes, and half of its buildCost is back in the clan's bank.
                    var item = clan?["map"]?["items"]?[args[0].ToString()];
                    var error = CarrierMap(player, clan, changes, (logic, map, now) => map.abortCreateItem(now, (int)args[0]));
                    if (error != null) return error;
                    var refund = JsonNode.Parse(haxe.Json.stringify(rambo.ResourceTools.mul(player.Logic.defs._get(new haxe.root.Array(new object[] { "mapItems", (string)item["defId"], "buildCost" })), 0.5), null, null)).AsObject();
                    foreach (var res in refund)
                    {
                        Change(clan, new JsonArray("resources", res.Key), ((int?)clan["resources"]?[res.Key] ?? 0) + (int)Number(res.Value));
                    }
                    break;
                }
                case "speedupClanMapItemState":
                {
                    // The player pays "real" for the time taken off a building or an upgrade, priced on its whole
                    // duration as the client shows it; at its end it is done. The clan's speed-up log keeps it.
                    var item = clan?["map"]?["items"]?[args[0].ToString()];
                    var stateId = (string)item?["state"]?["stateId"];
                    if (stateId != "building" && stateId != "upgrade") return "UnknownError";
                    var defId = (string)item["defId"];
                    var speedup = Number(args[1]);
                    var duration = stateId == "building" ? Number(Defs(player, "mapItems", defId)["buildDuration"])
                        : Number(Defs(player, "mapItems", defId)["levels"][(int)item["level"]]["upgrade"]["duration"]);
                    var error = CarrierMap(player, clan, changes, (logic, map, now) =>
                    {
                        try
                        {
                            logic.modules.player.spendResources(new rambo.Queries(logic).getSpeedUpCost(speedup, duration),
                                stateId == "building" ? rambo.ResourceChangeReason.MapItemBuildSpeedup(defId) : rambo.ResourceChangeReason.MapItemUpgradeSpeedup(defId), false);
                        }
                        catch (haxe.lang.HaxeException)
                        {
                            throw haxe.lang.HaxeException.wrap("NotEnoughResources");
                        }
                        map._set(new haxe.root.Array(new object[] { "items", args[0].ToString(), "state", "endTime" }), Number(item["state"]["endTime"]) - speedup);
                        if (Number(item["state"]["endTime"]) <= now)
                        {
                            FinishCarrierState(player, clan, map, (int)args[0], stateId, now);
                        }
                    });
                    if (error != null) return error;
                    SpeedupLog(clan, player, stateId == "building" ? "MapItemBuilding" : "MapItemUpgrade", defId, speedup);
                    break;
                }
                case "moveCarrierMapItem":
                {
                    var error = CarrierMap(player, clan, changes, (logic, map, now) => logic.modules.map.moveItem(map, (int)args[0], (int)args[1], (int)args[2]));
                    if (error != null) return error;
                    break;
                }
                case "swapCarrierMapItems":
                {
                    var error = CarrierMap(player, clan, changes, (logic, map, now) => logic.modules.map.swapItems(map, (int)args[0], (int)args[1], (int)args[2], (int)args[3], (int)args[4], (int)args[5]));
                    if (error != null) return error;
                    break;
                }
                case "collectFactoryResources":
                {
                    // The carrier's idle factories make their level's rate of ammo an hour, paid out for each whole
                    // clan.factoryTickTimeout since the last collection (the first one starts the count).
                    if (clan == null) return "NotAMember";
                    var now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
                    if (clan["lastFactoryTime"] == null)
                    {
                        Change(clan, new JsonArray("lastFactoryTime"), now);
                        break;
                    }
                    var tick = Number(Defs(player, "clan", "factoryTickTimeout"));
                    // The client asks at its own clock's tick, which may run a little ahead of the server's: a second's leeway.
                    var ticks = Math.Floor((now + 1000 - Number(clan["lastFactoryTime"])) / tick);
                    if (ticks < 1) break;
                    var factories = (clan["map"]?["items"] as JsonObject ?? new JsonObject()).Select(i => i.Value)
                        .Where(i => (string)Defs(player, "mapItems", (string)i["defId"])["type"] == "clanFactory" && (string)i["state"]["stateId"] == "idle");
                    AddAmmo(clan, factories.Sum(i => (int)(FactoryRate(player, i) * ticks * tick / 3600000)));
                    Change(clan, new JsonArray("lastFactoryTime"), Number(clan["lastFactoryTime"]) + ticks * tick);
                    break;
                }
                case "speedUpFactory":
                {
                    // The player pays "real" for clan.factorySpeedUpCounts[idx] ticks of the factory's work (times its
                    // level's speedUpCostMultiplier), and the clan has their ammo at once.
                    var item = clan?["map"]?["items"]?[args[0].ToString()];
                    if (item == null) return "UnknownError";
                    var time = Number(Defs(player, "clan", "factorySpeedUpCounts")[(int)args[1]]) * Number(Defs(player, "clan", "factoryTickTimeout"));
                    var multiplier = Number(Defs(player, "mapItems", (string)item["defId"])["levels"][(int)item["level"]]["speedUpCostMultiplier"]);
                    try
                    {
                        Run(player, changes, logic => logic.modules.player.spendResources(haxe.root._DynamicObject.DynamicObject_Impl_.make("real",
                            (int)(haxe.lang.Runtime.toInt(haxe.root.Reflect.field(new rambo.Queries(logic).getSpeedUpCost(time, time), "real")) * multiplier)), rambo.ResourceChangeReason.ClanFactorySpeedup, false));
                    }
                    catch (haxe.lang.HaxeException)
                    {
                        return "NotEnoughResources";
                    }
                    AddAmmo(clan, (int)(FactoryRate(player, item) * time / 3600000));
                    SpeedupLog(clan, player, "Produce", (string)item["defId"], time);
                    break;
                }
                case "tryToCleanDonateLogs":
                case "tryToCleanSpeedupLogs":
                {
                    // The logs up to the time given (the week's start) are dropped.
                    var key = name == "tryToCleanDonateLogs" ? "donateLogs" : "speedupLogs";
                    var logs = clan?[key] as JsonArray;
                    if (logs == null) break;
                    var kept = new JsonArray(logs.Where(log => Number(log["time"]) > Number(args[0])).Select(log => log.DeepClone()).ToArray());
                    if (kept.Count < logs.Count) Change(clan, new JsonArray(key), kept);
                    break;
                }
                case "startClanMatchmaking":
                    // The clan looks for an enemy for clan.war.findEnemyDuration.
                    if (clan == null) return "NotAMember";
                    if (clan["war"] != null || !CanManageWar(clan, player)) return "PermissionDenied";
                    // A clan already looking for an enemy is found, and the war between the two begins.
                    var enemy = _clans.Values.FirstOrDefault(c => c != clan && c["findingEnemy"] != null
                        && Number(c["findingEnemy"]) > DateTimeOffset.UtcNow.ToUnixTimeMilliseconds());
                    if (enemy != null)
                    {
                        var warId = _clans.Values.Max(c => (int?)c["lastWarResultInfo"]?["warId"] ?? (int?)c["war"]?["warId"] ?? 0) + 1;
                        StartWar(player, enemy, clan, warId);
                        StartWar(player, clan, enemy, warId);
                        break;
                    }
                    Change(clan, new JsonArray("findingEnemy"), DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() + Number(Defs(player, "clan", "war", "findEnemyDuration")));
                    break;
                case "stopClanMatchmaking":
                    if (clan == null) return "NotAMember";
                    if (!CanManageWar(clan, player)) return "PermissionDenied";
                    if (clan["findingEnemy"] != null) Change(clan, new JsonArray("findingEnemy"), null);
                    break;
                case "researchPerkPackNextGrade":
                {
                    // The clan's laboratory researches the pack's next grade, paid from the clan's bank;
                    // it is done after the grade's researchTime.
                    if (clan == null) return "NotAMember";
                    if (!CanManageWar(clan, player)) return "PermissionDenied";
                    if (clan["perkGradeResearch"] != null) return "UnknownError";
                    string treeId = (string)args[0], packId = (string)args[1];
                    var gradeIndex = ((int?)clan["perksTrees"]?[treeId]?[packId] ?? -1) + 1;
                    var grade = Defs(player, "clanPerksTrees", treeId, "packs", packId, "grades")?[gradeIndex];
                    if (grade == null || !player.Logic.modules.clanPerks.isPackAvailable(treeId, packId, haxe.Json.parse((clan["perksTrees"] ?? new JsonObject()).ToJsonString()))) return "UnknownError";
                    var cost = grade["cost"].AsObject();
                    if (cost.Any(res => ((int?)clan["resources"]?[res.Key] ?? 0) < (int)res.Value)) return "NotEnoughResources";
                    foreach (var res in cost)
                    {
                        Change(clan, new JsonArray("resources", res.Key), (int)clan["resources"][res.Key] - (int)res.Value);
                    }
                    Change(clan, new JsonArray("perkGradeResearch"), new JsonObject { ["treeId"] = treeId, ["packId"] = packId, ["gradeIndex"] = gradeIndex,
                        ["endTime"] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() + Number(grade["researchTime"]) });
                    break;
                }
                case "speedupPerkResearch":
                {
                    // The player pays "real" to bring the research's end nearer; at its end it is done.
                    var research = clan?["perkGradeResearch"];
                    if (research == null) return "UnknownError";
                    var speedup = Number(args[0]);
                    var grade = Defs(player, "clanPerksTrees", (string)research["treeId"], "packs", (string)research["packId"], "grades")[(int)research["gradeIndex"]];
                    try
                    {
                        Run(player, changes, logic => logic.modules.player.spendResources(
                            new rambo.Queries(logic).getSpeedUpCost(speedup, Number(grade["researchTime"])), rambo.ResourceChangeReason.ClanPerkResearchSpeedup, false));
                    }
                    catch (haxe.lang.HaxeException)
                    {
                        return "NotEnoughResources";
                    }
                    Change(clan, new JsonArray("perkGradeResearch", "endTime"), Number(research["endTime"]) - speedup);
                    FinalizeResearch(clan, player, changes);
                    break;
                }
                case "finalizeResearchPerkGrade":
                    if (clan == null) return "NotAMember";
                    FinalizeResearch(clan, player, changes);
                    break;
                case "placeCarrierHero":
                {
                    // The member's hero, free as the logic checks it, stands on a hero place of the carrier that the
                    // member owns (one a member): the clan holds the hero as the member has it, and the member's hero
                    // is placed there (its mapItemId, with no map id, and its placeTime), as the client reads it.
                    var heroId = (int)args[0];
                    if (clan?["map"] == null || clan["heroes"]?[player.UserId] != null) return "UnknownError";
                    var itemId = (int)clan["map"]["lastItemId"] + 1;
                    var time = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
                    try
                    {
                        Run(player, changes, logic =>
                        {
                            logic.modules.heroes.checkHeroAvailability(heroId);
                            logic.storage._set(new haxe.root.Array<object>(new object[] { "self", "heroes", heroId.ToString(), "mapItemId" }), itemId);
                            logic.storage._set(new haxe.root.Array<object>(new object[] { "self", "heroes", heroId.ToString(), "placeTime" }), (double)time);
                        });
                    }
                    catch (haxe.lang.HaxeException)
                    {
                        return "UnknownError";
                    }
                    // The clan's hero comes before its place, which the client's hero place reads it from.
                    Change(clan, new JsonArray("heroes", player.UserId), player.State["self"]["heroes"][heroId.ToString()]);
                    var error = CarrierMap(player, clan, changes, (logic, map, now) => map.createHeroPlace(time, itemId, heroId, (int)args[1], (int)args[2], player.UserId));
                    if (error != null) return error;
                    break;
                }
                case "removeCarrierHero":
                {
                    // A hero place leaves the carrier with its hero, taken off by its owner or the leader: the owner's
                    // hero is free again, the player's own at once, another member's by the removeHeroFromCarrier service.
                    var item = clan?["map"]?["items"]?[((int)args[0]).ToString()];
                    if (item == null || (string)item["defId"] != "heroPlace") return "UnknownError";
                    var ownerId = (string)item["ownerId"];
                    var heroId = (int)item["heroId"];
                    if (ownerId != player.UserId && (string)clan["members"][player.UserId]["role"] != "leader") return "PermissionDenied";
                    var error = CarrierMap(player, clan, changes, (logic, map, now) => map.deleteItem((int)args[0]));
                    if (error != null) return error;
                    Change(clan, new JsonArray("heroes", ownerId), null);
                    var owner = _player(ownerId);
                    if (owner != player && owner != null)
                    {
                        owner.Services.Add(new JsonObject { ["id"] = _nextServiceId(owner), ["type"] = "removeHeroFromCarrier", ["data"] = new JsonObject { ["heroId"] = heroId } });
                    }
                    else if (self["heroes"]?[heroId.ToString()]?["mapItemId"] != null)
                    {
                        // (A hero the logic's moveHeroToStorage took off, whose command this is, is free already.)
                        Run(player, changes, logic =>
                        {
                            logic.storage._delete(new haxe.root.Array<object>(new object[] { "self", "heroes", heroId.ToString(), "mapItemId" }));
                            logic.storage._delete(new haxe.root.Array<object>(new object[] { "self", "heroes", heroId.ToString(), "placeTime" }));
                        });
                    }
                    break;
                }
                case "useClanWarReward":
                {
                    // The war reward's resource goes into the clan's storage, as far as the storage takes it; the
                    // rest stays unused on the carrier.
                    var resType = (string)args[0];
                    var unused = (int?)clan?["unusedReward"]?[resType] ?? 0;
                    if (unused <= 0) return "UnknownError";
                    var stored = (int?)clan["resources"]?[resType] ?? 0;
                    var amount = Math.Min(unused, ((int?)clan["resourceLimits"]?[resType] ?? 0) - stored);
                    if (amount <= 0) return "ResourcesLimitReached";
                    Change(clan, new JsonArray("resources", resType), stored + amount);
                    Change(clan, new JsonArray("unusedReward", resType), unused > amount ? (JsonNode)(unused - amount) : null);
                    break;
                }
                case "tickClanWar":
                {
                    // A war stage whose end has come gives way to the next; after the last, the war ends
                    // for both clans, won by the clan with more points.
                    var war = clan?["war"];
                    if (war == null || Number(war["stageEndTime"]) > DateTimeOffset.UtcNow.ToUnixTimeMilliseconds()) break;
                    var enemyClan = Clan((string)war["enemyClanId"]);
                    var next = WarStages.IndexOf((string)war["stage"]) + 1;
                    var sides = new[] { clan, enemyClan }.Where(c => c?["war"] != null).ToList();
                    foreach (var side in sides)
                    {
                        if (next < WarStages.Count)
                        {
                            Change(side, new JsonArray("war", "stage"), WarStages[next]);
                            Change(side, new JsonArray("war", "stageEndTime"), DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() + Number(Defs(player, "clan", "war", "stages", WarStages[next], "duration")));
                            continue;
                        }
                        var other = side == clan ? enemyClan : clan;
                        var points = (int)side["war"]["points"];
                        var otherPoints = (int?)other?["war"]?["points"] ?? 0;
                        var result = new JsonObject { ["warId"] = (int)side["war"]["warId"], ["win"] = points > otherPoints, ["reward"] = new JsonObject(),
                            ["clanWarInfo1"] = WarInfo(player, side, other), ["clanWarInfo2"] = WarInfo(player, other, side) };
                        if (points > otherPoints) result["clanReward"] = AddWarReward(player, side);
                        Change(side, new JsonArray("lastWarResultInfo"), result);
                    }
                    // The wars end once both sides' results are made, each against the other's points.
                    for (int i = 0; next == WarStages.Count && i < sides.Count; i++)
                    {
                        Change(sides[i], new JsonArray("war"), null);
                    }
                    break;
                }
                case "attackEnemyClanMember":
                {
                    // The player attacks an enemy member's base (the player's map, switched to for it) in a
                    // stage with attacks left, with the war squads of the attack (the stages' attacks before,
                    // then the stage's used ones, as the client's ClanManager.GetAttackNumber counts); the
                    // attack is used, and the battle is the base as the logic converts it.
                    var war = clan?["war"];
                    var stage = (string)war?["stage"];
                    var member = war?["members"]?[player.UserId];
                    if (member == null || stage == WarStages[0] || (int)member["attacksLeft"][stage] <= 0) return "UnknownError";
                    var left = (int)member["attacksLeft"][stage];
                    var attackIdx = WarStages.TakeWhile(s => s != stage).Sum(s => (int)Defs(player, "clan", "war", "stages", s, "attacks"))
                        + (int)Defs(player, "clan", "war", "stages", stage, "attacks") - left;
                    Run(player, changes, logic => SetWarBattle(logic, logic, rambo.BattleConverter.getCurrentLocation(logic), attackIdx, "clanMember", new JsonObject
                    {
                        ["attackIdx"] = attackIdx, ["attackStage"] = stage, ["attackTime"] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(),
                        ["clanId"] = (string)war["enemyClanId"], ["enemyId"] = (string)args[0], ["battleReward"] = new JsonObject()
                    }));
                    Change(clan, new JsonArray("war", "members", player.UserId, "attacksLeft", stage), left - 1);
                    break;
                }
                case "endClanMemberBattle":
                {
                    // The end of the player's battle on an enemy member's base, the battleEnd command's own
                    // server command (enemyId, battle, reward, victory, damage, damage dealt / 100, report, time):
                    // a win is worth the member's next win points (clan.war.winPoints, by the wins taken against
                    // the member, as the war panel counts what is left to win) to the attacker and the clan, a
                    // loss is the member's successful defence; the attacker's war damage grows by the damage dealt.
                    var war = clan?["war"];
                    var enemyClan = Clan((string)war?["enemyClanId"]);
                    var enemyId = (string)args[0];
                    var defender = enemyClan?["war"]?["members"]?[enemyId];
                    if (defender == null) return "UnknownError";
                    var attacker = war["members"][player.UserId];
                    if ((bool)args[3])
                    {
                        var wins = (int?)defender["winsCount"] ?? 0;
                        var winPoints = Defs(player, "clan", "war", "winPoints").AsArray();
                        var points = wins < winPoints.Count ? (int)winPoints[wins] : 0;
                        Change(enemyClan, new JsonArray("war", "members", enemyId, "winsCount"), wins + 1);
                        Change(clan, new JsonArray("war", "points"), (int)war["points"] + points);
                        Change(clan, new JsonArray("war", "members", player.UserId, "points"), ((int?)attacker["points"] ?? 0) + points);
                    }
                    else
                    {
                        Change(enemyClan, new JsonArray("war", "members", enemyId, "successfullDefenceCount"), ((int?)defender["successfullDefenceCount"] ?? 0) + 1);
                    }
                    Change(clan, new JsonArray("war", "members", player.UserId, "warDamage"), ((int?)attacker["warDamage"] ?? 0) + (int)Number(args[5]));
                    break;
                }
                case "attackEnemyCarrier":
                {
                    // The player attacks the enemy clan's carrier, as an enemy member's base is attacked (a stage
                    // after the scout one, an attack left, the war squads of the attack; the attack is used): the
                    // battle is the carrier's map in its location, with the heroes the enemy clan placed on it, as
                    // the logic converts it, and the carrier's level is the enemy clan's.
                    var war = clan?["war"];
                    var stage = (string)war?["stage"];
                    var member = war?["members"]?[player.UserId];
                    var enemyClan = Clan((string)war?["enemyClanId"]);
                    if (member == null || enemyClan?["map"] == null || stage == WarStages[0] || (int)member["attacksLeft"][stage] <= 0) return "UnknownError";
                    var left = (int)member["attacksLeft"][stage];
                    var attackIdx = WarStages.TakeWhile(s => s != stage).Sum(s => (int)Defs(player, "clan", "war", "stages", s, "attacks"))
                        + (int)Defs(player, "clan", "war", "stages", stage, "attacks") - left;
                    var carrier = new rambo.Context(message => { });
                    carrier.init(haxe.Json.parse(new JsonObject { ["self"] = self.DeepClone(), ["map"] = enemyClan["map"].DeepClone(),
                        ["owner"] = new JsonObject { ["heroes"] = enemyClan["heroes"]?.DeepClone() ?? new JsonObject() } }.ToJsonString()), player.Logic.defs.data, new haxe.root.Array<object>());
                    Run(player, changes, logic => SetWarBattle(logic, carrier, (string)enemyClan["clanBaseLocation"], attackIdx, "carrier", new JsonObject
                    {
                        ["attackIdx"] = attackIdx, ["attackStage"] = stage, ["attackTime"] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(),
                        ["clanId"] = (string)enemyClan["id"], ["carrierId"] = (string)enemyClan["map"]["id"], ["level"] = logic.modules.clan.getLevel((int?)enemyClan["exp"] ?? 0),
                        ["battleReward"] = new JsonObject()
                    }));
                    Change(clan, new JsonArray("war", "members", player.UserId, "attacksLeft", stage), left - 1);
                    break;
                }
                case "endClanCarrierBattle":
                {
                    // The end of the player's battle on the enemy carrier, the battleEnd command's own server command
                    // (battle, reward, victory, damage, damage dealt / 100, defender hero losses, report, time): the
                    // carrier's buildings keep the health the battle left them (the damage, by item id, in
                    // ten-thousandths, the health a next battle starts from), and its own item's is the enemy
                    // carrier's health in the war; the health lost is worth its war points (clan.war.carrierWarPoints,
                    // by percent) to the attacker and the clan, as the war panel counts what is left to win, and the
                    // attacker's war damage grows by the damage dealt. A carrier with no health left is destroyed.
                    var war = clan?["war"];
                    var enemyClan = Clan((string)war?["enemyClanId"]);
                    if (enemyClan?["war"] == null) return "UnknownError";
                    var now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
                    foreach (var item in args[3].AsObject())
                    {
                        Change(enemyClan, new JsonArray("map", "items", item.Key, "damageState"), new JsonObject { ["startTime"] = now, ["endTime"] = now, ["startPercent"] = (int)item.Value });
                    }
                    var health = (int)war["enemyCarrierHealth"];
                    var left = (int?)args[3][CarrierItem] ?? health;
                    var points = player.Logic.modules.battle.calcPointsForCarrierDamage(health / 100, left / 100);
                    var attacker = war["members"][player.UserId];
                    Change(clan, new JsonArray("war", "enemyCarrierHealth"), left);
                    Change(clan, new JsonArray("war", "points"), (int)war["points"] + points);
                    Change(clan, new JsonArray("war", "members", player.UserId, "points"), ((int?)attacker["points"] ?? 0) + points);
                    Change(clan, new JsonArray("war", "members", player.UserId, "warDamage"), ((int?)attacker["warDamage"] ?? 0) + (int)Number(args[4]));
                    if (left == 0) Change(enemyClan, new JsonArray("war", "ownCarrierDestroyed"), true);
                    break;
                }
                case "applyLastWarResult":
                {
                    // The player learns the end of the clan's last war: its report comes among the player's battle reports.
                    var result = clan?["lastWarResultInfo"];
                    if (result == null || (int?)self["lastClanWarId"] == (int)result["warId"]) break;
                    var reports = self["battleReports"] as JsonObject;
                    var id = reports == null || reports.Count == 0 ? 1 : reports.Max(r => int.Parse(r.Key)) + 1;
                    Run(player, changes, logic =>
                    {
                        logic.storage._set(new haxe.root.Array<object>(new object[] { "self", "lastClanWarId" }), (int)result["warId"]);
                        logic.storage._set(new haxe.root.Array<object>(new object[] { "self", "battleReports", id.ToString() }), haxe.Json.parse(new JsonObject
                        {
                            ["id"] = id, ["type"] = "clanWarEnd", ["time"] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(), ["success"] = (bool)result["win"],
                            ["viewed"] = false, ["canRevenge"] = false, ["aggressorId"] = player.UserId, ["aggressorName"] = player.Name, ["aggressorLevel"] = 0,
                            ["aggressorRating"] = 0, ["aggressorMapId"] = "", ["targetLevel"] = 0, ["targetMapId"] = "", ["targetType"] = "clan",
                            ["clanWarInfo1"] = result["clanWarInfo1"].DeepClone(), ["clanWarInfo2"] = result["clanWarInfo2"].DeepClone(),
                            ["achieveResources"] = result["reward"].DeepClone(), ["clanAchieveResources"] = result["clanReward"]?.DeepClone() ?? new JsonObject(), ["squads"] = new JsonArray()
                        }.ToJsonString()));
                    });
                    break;
                }
                default:
                    return null;
            }
            if (changes.Count > 0)
            {
                reply["changes"] = changes;
            }
            return null;
        }

        /// <summary>The clan changes waiting for the player, for the player's next reply.</summary>
        public void AddClanChanges(ServerPlayer player, JsonObject reply)
        {
            if (player.ClanChanges.Count > 0)
            {
                reply["clanChanges"] = new JsonArray(player.ClanChanges.ToArray());
                player.ClanChanges.Clear();
            }
        }

        /// <summary>The getClan service's answer: the clan, for the purpose the client named.</summary>
        public JsonObject GetClan(JsonObject args)
        {
            var clan = Clan((string)args["clanId"]);
            return new JsonObject { ["purpose"] = args["purpose"]?.DeepClone(), ["data"] = clan?.DeepClone() ?? new JsonObject { ["removed"] = true } };
        }

        /// <summary>
        /// A research whose end has come gives the clan its grade (and the grade's experience); the
        /// player's own copy of the clan's trees follows, and the player holds the grade's perk.
        /// </summary>
        private void FinalizeResearch(JsonObject clan, ServerPlayer player, JsonArray changes)
        {
            var research = clan["perkGradeResearch"];
            if (research == null || Number(research["endTime"]) > DateTimeOffset.UtcNow.ToUnixTimeMilliseconds())
            {
                return;
            }
            string treeId = (string)research["treeId"], packId = (string)research["packId"];
            var gradeIndex = (int)research["gradeIndex"];
            Change(clan, new JsonArray("perksTrees", treeId, packId), gradeIndex);
            Change(clan, new JsonArray("exp"), ((int?)clan["exp"] ?? 0) + (int)Defs(player, "clanPerksTrees", treeId, "packs", packId, "grades")[gradeIndex]["exp"]);
            Change(clan, new JsonArray("perkGradeResearch"), null);
            var perkId = (string)Defs(player, "clanPerksTrees", treeId, "packs", packId, "grades")[gradeIndex]["perkId"];
            Run(player, changes, logic =>
            {
                logic.modules.clanPerks.addGrade(treeId, packId, gradeIndex);
                Add(logic, new object[] { "self", "perks", perkId }, 1);
            });
        }

        private static readonly List<string> WarStages = new List<string> { "scout", "firstPeriod", "secondPeriod" };

        /// <summary>
        /// Runs a change of the clan's carrier on the shared logic's map rules (the carrier is the
        /// clan's, not the player's map), the player's logic paying what the player pays; the carrier's
        /// writes reach every member. Returns the error code when the rules refuse it.
        /// </summary>
        private string CarrierMap(ServerPlayer player, JsonObject clan, JsonArray changes, Action<rambo.Context, ClanMapStorage, double> action)
        {
            if (clan?["map"] == null) return "NotAMember";
            try
            {
                Run(player, changes, logic =>
                {
                    logic.validateStorageModification = false;
                    try
                    {
                        action(logic, new ClanMapStorage(logic, clan["map"], (path, value) => Change(clan, path, value)), DateTimeOffset.UtcNow.ToUnixTimeMilliseconds());
                    }
                    finally
                    {
                        logic.validateStorageModification = true;
                    }
                });
            }
            catch (haxe.lang.HaxeException e)
            {
                return e.Message == "NotEnoughResources" ? e.Message : "UnknownError";
            }
            return null;
        }

        /// <summary>The map rules' payment on the carrier: the clan's bank pays; an instant one is the player's "real".</summary>
        private haxe.lang.Function ClanSpend(JsonObject clan, rambo.Context logic)
        {
            return ClanMapStorage.Function(args =>
            {
                if (haxe.lang.Runtime.toBool(args.__get(3)))
                {
                    logic.modules.map.spendCost(args.__get(0), (rambo.ResourceChangeReason)args.__get(1), haxe.lang.Runtime.toInt(args.__get(2)), true, haxe.lang.Runtime.toBool(args.__get(4)));
                    return null;
                }
                var cost = JsonNode.Parse(haxe.Json.stringify(args.__get(0), null, null)).AsObject();
                if (cost.Any(res => ((int?)clan["resources"]?[res.Key] ?? 0) < Number(res.Value))) throw haxe.lang.HaxeException.wrap("NotEnoughResources");
                foreach (var res in cost)
                {
                    Change(clan, new JsonArray("resources", res.Key), (int)clan["resources"][res.Key] - (int)Number(res.Value));
                }
                return null;
            });
        }

        /// <summary>The map rules' check of an item's restriction: the player's, by the logic's restrictions module.</summary>
        private static haxe.lang.Function Restrictions(rambo.Context logic)
        {
            return new haxe.lang.Closure(logic.modules.restrictions, "ensureRestrictionsMet", 607808855);
        }

        /// <summary>
        /// A building or an upgrade of the carrier whose end has come is done: the item is idle, an
        /// upgraded one a level higher; the clan headquarters' new level sets the bank's limits.
        /// </summary>
        private void FinishCarrierState(ServerPlayer player, JsonObject clan, ClanMapStorage map, int itemId, string stateId, double now)
        {
            var item = map._get(new haxe.root.Array(new object[] { "items", itemId.ToString() }));
            var state = haxe.root.Reflect.field(item, "state");
            if (haxe.lang.Runtime.toString(haxe.root.Reflect.field(state, "stateId")) != stateId) throw haxe.lang.HaxeException.wrap("not in " + stateId + " state");
            var endTime = haxe.lang.Runtime.toDouble(haxe.root.Reflect.field(state, "endTime"));
            if (endTime > now) throw haxe.lang.HaxeException.wrap("wrong time to finish");
            if (stateId == "building")
            {
                map.setMapItemState(item, new haxe.lang.DynamicObject(new int[] { 912399436 }, new object[] { "idle" }, new int[] { 99632527, 790726024 }, new double[] { endTime, 0 }));
                return;
            }
            map.completeUpgradeItem(endTime, item);
            var def = Defs(player, "mapItems", haxe.lang.Runtime.toString(haxe.root.Reflect.field(item, "defId")));
            if ((string)def["type"] == "clanHeadquarters")
            {
                Change(clan, new JsonArray("resourceLimits"), def["levels"][haxe.lang.Runtime.toInt(haxe.root.Reflect.field(item, "level"))]["capacity"]);
            }
        }

        /// <summary>A factory's ammo an hour: its level's rate, and the player's perks' share on top (as the client shows it).</summary>
        private static int FactoryRate(ServerPlayer player, JsonNode item)
        {
            var rate = (int)Defs(player, "mapItems", (string)item["defId"])["levels"][(int)item["level"]]["rate"]["ammo"];
            return rate + (int)(rate * new rambo.Queries(player.Logic).getPerksValue("BuildingProduce", "ammo"));
        }

        /// <summary>Ammo for the clan's bank, up to its limit.</summary>
        private void AddAmmo(JsonObject clan, int amount)
        {
            var ammo = (int?)clan["resources"]?["ammo"] ?? 0;
            var total = Math.Min(ammo + amount, Math.Max(ammo, (int?)clan["resourceLimits"]?["ammo"] ?? 0));
            if (total != ammo) Change(clan, new JsonArray("resources", "ammo"), total);
        }

        /// <summary>The clan's speed-up log keeps a member's speed-up: its type, what was sped up and by how long.</summary>
        private void SpeedupLog(JsonObject clan, ServerPlayer player, string type, string target, double amount)
        {
            var logs = clan["speedupLogs"] as JsonArray ?? new JsonArray();
            logs.Add(new JsonObject { ["userId"] = player.UserId, ["type"] = type, ["time"] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(), ["target"] = target, ["amount"] = amount });
            Change(clan, new JsonArray("speedupLogs"), logs.DeepClone());
        }

        /// <summary>The clan's war against the enemy: each member has the attacks of each stage (clan.war.stages).</summary>
        private void StartWar(ServerPlayer player, JsonObject clan, JsonObject enemy, int warId)
        {
            var attacks = new JsonObject();
            foreach (var stage in WarStages)
            {
                attacks[stage] = (int)Defs(player, "clan", "war", "stages", stage, "attacks");
            }
            var members = new JsonObject();
            foreach (var member in clan["members"].AsObject())
            {
                members[member.Key] = new JsonObject { ["userId"] = member.Key, ["attacksLeft"] = attacks.DeepClone(), ["winsCount"] = 0, ["successfullDefenceCount"] = 0 };
            }
            if (clan["findingEnemy"] != null) Change(clan, new JsonArray("findingEnemy"), null);
            Change(clan, new JsonArray("war"), new JsonObject
            {
                ["warId"] = warId, ["uniqueId"] = "war" + warId + "-" + (string)clan["id"], ["enemyClanId"] = (string)enemy["id"], ["stage"] = WarStages[0],
                ["stageEndTime"] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() + Number(Defs(player, "clan", "war", "stages", WarStages[0], "duration")),
                ["points"] = 0, ["multiplier"] = 1, ["enemyCarrierHealth"] = 10000, ["ownCarrierDestroyed"] = false, ["members"] = members
            });
        }

        /// <summary>
        /// A won war's reward, the clan headquarters level's clanWarReward, waits on the clan's carrier (its
        /// unusedReward, with what is left of earlier ones) for its trucks to be collected; the war's report shows it.
        /// </summary>
        private JsonNode AddWarReward(ServerPlayer player, JsonObject clan)
        {
            var headquarters = clan["map"]["items"].AsObject().Select(i => i.Value).First(i => (string)i["defId"] == "clanHeadquarters");
            var reward = Defs(player, "mapItems", "clanHeadquarters", "levels")[(int)headquarters["level"]]["clanWarReward"];
            foreach (var res in reward.AsObject())
            {
                Change(clan, new JsonArray("unusedReward", res.Key), ((int?)clan["unusedReward"]?[res.Key] ?? 0) + (int)res.Value);
            }
            return reward.DeepClone();
        }

        /// <summary>
        /// A clan's side of a war's end: its points, the attacks its members used, their wins (the wins taken against
        /// the other's members) and the damage its own carrier took (the other's enemyCarrierHealth lost).
        /// </summary>
        private static JsonObject WarInfo(ServerPlayer player, JsonObject clan, JsonObject other)
        {
            var attacks = WarStages.Sum(stage => (int)Defs(player, "clan", "war", "stages", stage, "attacks"));
            var members = (clan?["war"]?["members"] as JsonObject ?? new JsonObject()).Select(m => m.Value);
            var enemies = (other?["war"]?["members"] as JsonObject ?? new JsonObject()).Select(m => m.Value);
            return new JsonObject { ["name"] = (string)clan?["name"], ["logo"] = (int?)clan?["logo"] ?? 0, ["warPoint"] = (int?)clan?["war"]?["points"] ?? 0,
                ["attackUsed"] = members.Sum(m => attacks - m["attacksLeft"].AsObject().Sum(left => (int)left.Value)),
                ["winRate"] = enemies.Sum(m => (int?)m["winsCount"] ?? 0), ["carrierDamage"] = 10000 - ((int?)other?["war"]?["enemyCarrierHealth"] ?? 10000) };
        }

        /// <summary>
        /// The player's current war battle (kind "clanMember" or "carrier"): the map of <paramref name="map"/> in the
        /// location, with the player's war squads of the attack, as the logic converts them, and the battle's info.
        /// </summary>
        private static void SetWarBattle(rambo.Context logic, rambo.Context map, string location, int attackIdx, string kind, JsonObject info)
        {
            var mapItems = map.storage._get(new haxe.root.Array<object>(new object[] { "map", "items" }));
            var squads = logic.storage._get(new haxe.root.Array<object>(new object[] { "self", "clanWarSquads", attackIdx.ToString() }));
            var defs = rambo.BattleConverter.doConvertDefs(map, mapItems, new rambo.BattleConverter_convertBattleReplay_112__Fun_0(mapItems, map), location, squads);
            var state = rambo.BattleConverter.doConvertState(map, mapItems, new rambo.BattleConverter_convertBattleReplay_112__Fun(mapItems, map), location, squads, true);
            var hxBattle = haxe.Json.parse(info.ToJsonString());
            haxe.root.Reflect.setField(hxBattle, "defs", haxe.Serializer.run(defs));
            haxe.root.Reflect.setField(hxBattle, "state", haxe.Serializer.run(state));
            haxe.root.Reflect.setField(hxBattle, "squads", elravan.core.CopyObject.copyObjectDynamic(squads));
            var currentBattle = haxe.Json.parse("{}");
            haxe.root.Reflect.setField(currentBattle, kind, hxBattle);
            logic.storage._set(new haxe.root.Array<object>(new object[] { "self", "currentBattle" }), currentBattle);
        }

        /// <summary>The carrier's own item on its map, whose health is the carrier's (the client's MapPosition.ClanShip).</summary>
        private const string CarrierItem = "1";

        /// <summary>
        /// Brings the end of the current stage of the clan's war to now (a test's own call); the clan's
        /// members learn it with their next reply.
        /// </summary>
        public void EndWarStage(string clanId)
        {
            var clan = Clan(clanId);
            if (clan?["war"] != null)
            {
                Change(clan, new JsonArray("war", "stageEndTime"), DateTimeOffset.UtcNow.ToUnixTimeMilliseconds());
            }
        }

        /// <summary>
        /// Brings the clan factory's last collection a tick (clan.factoryTickTimeout) earlier, as if the
        /// tick had passed (a test's own call); the clan's members learn it with their next reply.
        /// </summary>
        public void PassFactoryTick(string clanId)
        {
            var clan = Clan(clanId);
            var player = _player((string)clan["members"].AsObject().First().Key);
            Change(clan, new JsonArray("lastFactoryTime"), Number(clan["lastFactoryTime"]) - Number(Defs(player, "clan", "factoryTickTimeout")));
        }

        /// <summary>The clan's war is declared and called off by its leader and officers.</summary>
        private static bool CanManageWar(JsonObject clan, ServerPlayer player)
        {
            var role = (string)clan["members"][player.UserId]?["role"];
            return role == "leader" || role == "officer";
        }

        /// <summary>A number of the JSON, whether written as an integer or not.</summary>
        private static double Number(JsonNode node)
        {
            return double.Parse(node.ToJsonString(), System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>A part of the definitions the player's logic runs on.</summary>
        private static JsonNode Defs(ServerPlayer player, params string[] path)
        {
            return JsonNode.Parse(haxe.Json.stringify(player.Logic.defs._get(new haxe.root.Array<object>(path)), null, null));
        }

        private JsonObject Clan(string clanId)
        {
            JsonObject clan;
            return clanId != null && _clans.TryGetValue(clanId, out clan) ? clan : null;
        }

        private static int MaxMembers(ServerPlayer player)
        {
            return haxe.lang.Runtime.toInt(player.Logic.defs._get(new haxe.root.Array<object>(new object[] { "clan", "maxMembers" })));
        }

        private void Join(JsonObject clan, ServerPlayer player)
        {
            Change(clan, new JsonArray("members", player.UserId), new JsonObject { ["userId"] = player.UserId, ["role"] = "soldier", ["rating"] = player.Rating });
            player.Services.Add(new JsonObject { ["id"] = _nextServiceId(player), ["type"] = "joinClanSuccess", ["data"] = new JsonObject { ["clanId"] = (string)clan["id"] } });
        }

        /// <summary>
        /// The player is out of the clan, or the player's request to it is dropped: the leaveClan
        /// service tells the player's client.
        /// </summary>
        private void Leave(ServerPlayer player, string clanId)
        {
            player.ClanChanges.Clear();
            player.Services.Add(new JsonObject { ["id"] = _nextServiceId(player), ["type"] = "leaveClan",
                ["data"] = new JsonObject { ["clanId"] = clanId, ["time"] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() } });
        }

        /// <summary>
        /// Sets (or, with a null value, deletes) a path of the clan, as one versioned change that
        /// every member gets.
        /// </summary>
        private void Change(JsonObject clan, JsonArray path, JsonNode value)
        {
            var version = (int?)clan["version"] ?? 0;
            JsonObject node = clan;
            // A map the clan does not have yet is sent whole, as the client has nothing to set a key in.
            JsonArray sentPath = null;
            for (int i = 0; i < path.Count - 1; i++)
            {
                var key = (string)path[i];
                if (node[key] == null && value != null && sentPath == null)
                {
                    sentPath = new JsonArray(path.Take(i + 1).Select(k => (JsonNode)(string)k).ToArray());
                }
                node[key] = node[key] as JsonObject ?? new JsonObject();
                node = node[key].AsObject();
            }
            if (value == null) node.Remove((string)path[path.Count - 1]);
            else node[(string)path[path.Count - 1]] = value.DeepClone();
            if (sentPath != null)
            {
                value = clan[(string)path[0]];
                for (int i = 1; i < sentPath.Count; i++) value = value[(string)sentPath[i]];
                path = sentPath;
            }
            clan["version"] = version + 1;
            var group = new JsonObject
            {
                ["version"] = version,
                ["changes"] = new JsonArray(
                    new JsonObject { ["path"] = path.DeepClone(), ["value"] = value?.DeepClone() },
                    new JsonObject { ["path"] = new JsonArray("version"), ["value"] = version + 1 })
            };
            foreach (var memberId in clan["members"].AsObject().Select(m => m.Key))
            {
                _player(memberId)?.ClanChanges.Add(group.DeepClone().AsObject());
            }
        }

        /// <summary>
        /// Runs a part of a command on the server's logic of the player, with a change list of its
        /// own (a write inside an object that an earlier Set of the list carries is not recorded);
        /// the changes it makes to the player's state are sent to the client.
        /// </summary>
        private static void Run(ServerPlayer player, JsonArray changes, Action<rambo.Context> action)
        {
            var storage = player.Logic.storage;
            storage.changes = new haxe.root.Array<object>();
            try
            {
                action(player.Logic);
            }
            finally
            {
                for (int i = 0; i < storage.changes.length; i++)
                {
                    var change = (elravan.core.Change)storage.changes.__get(i);
                    if (change.getTag() == "Set" || change.getTag() == "Delete")
                    {
                        changes.Add(new JsonObject
                        {
                            ["path"] = JsonNode.Parse(haxe.Json.stringify(change.@params.__get(0), null, null)),
                            ["value"] = change.getTag() == "Set" ? JsonNode.Parse(haxe.Json.stringify(change.@params.__get(1), null, null)) : null
                        });
                    }
                }
                player.State = JsonNode.Parse(haxe.Json.stringify(storage.data, null, null)).AsObject();
            }
        }

        /// <summary>Adds an amount to a number of the player's state (missing counts as 0).</summary>
        private static void Add(rambo.Context logic, object[] path, int amount)
        {
            var hxPath = new haxe.root.Array<object>(path);
            var value = logic.storage._get(hxPath);
            logic.storage._set(hxPath, (value == null ? 0 : haxe.lang.Runtime.toInt(value)) + amount);
        }

        /// <summary>A change of the player's own state, made on the server's logic and sent to the client.</summary>
        internal static void Set(ServerPlayer player, JsonArray changes, JsonArray path, JsonNode value)
        {
            var hxPath = (haxe.root.Array)haxe.Json.parse(path.ToJsonString());
            if (value == null) player.Logic.storage._delete(hxPath);
            else player.Logic.storage._set(hxPath, haxe.Json.parse(value.ToJsonString()));
            player.State = JsonNode.Parse(haxe.Json.stringify(player.Logic.storage.data, null, null)).AsObject();
            changes.Add(new JsonObject { ["path"] = path.DeepClone(), ["value"] = value?.DeepClone() });
        }
    }
}
