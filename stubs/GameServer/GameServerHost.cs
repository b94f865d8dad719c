// Stand-in for the game's server (not rebuilt): plain HTTP on 127.0.0.1 only. It answers the
// client's requests from its own in-memory players (kept in a file when SavePath is set), runs their commands on the shared logic as
// the client does, and serves the client's data files (the definitions
// 001_Rambo/Assets/Defs/defs.json, the locales, the manifests). Errors come back as
// {"error": name, "message": text}.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;

namespace GameServer
{
    public class GameServerHost : IDisposable
    {
        private readonly object _sync = new object();
        private readonly HttpListener _listener = new HttpListener();
        private readonly string _root;
        private readonly Dictionary<string, ServerPlayer> _players = new Dictionary<string, ServerPlayer>();
        private readonly Dictionary<string, ServerPlayer> _sessions = new Dictionary<string, ServerPlayer>();
        private Thread _thread;
        private int _nextUserId = 1;
        private int _nextClanId = 1;
        private int _nextServiceId = 1;
        private readonly Dictionary<string, JsonObject> _clans = new Dictionary<string, JsonObject>();
        /// <summary>The mines' maps by their owner's user id and map id ("userId mapId"), as their owners left them.</summary>
        private readonly Dictionary<string, JsonNode> _mineMaps = new Dictionary<string, JsonNode>();
        private readonly ClanService _clanService;
        private object _defs;
        private readonly List<KeyValuePair<string, string>> _reports = new List<KeyValuePair<string, string>>();
        private readonly Dictionary<string, string> _distinctIds = new Dictionary<string, string>();
        /// <summary>The battles' replays by battle id.</summary>
        private readonly Dictionary<string, string> _replays = new Dictionary<string, string>();
        private int _nextBattleId = 1;
        /// <summary>The invite rewards given, as "type inviterId friendId".</summary>
        private readonly HashSet<string> _inviteRewards = new HashSet<string>();

        public GameServerHost(int port, string root)
        {
            Port = port;
            _root = root;
            BaseUrl = "http://127.0.0.1:" + port;
            _listener.Prefixes.Add(BaseUrl + "/");
            _clanService = new ClanService(_clans, userId => { ServerPlayer p; return _players.TryGetValue(userId, out p) ? p : null; }, ServiceId);
        }

        public int Port { get; }

        /// <summary>When set, shapes each new player's state ({self, map}) before the player gets it (a test's own setup).</summary>
        public Action<JsonObject> ShapeNewPlayer { get; set; }

        public string BaseUrl { get; }

        /// <summary>The folder holding Rambo.sln at or above the given one, or null.</summary>
        public static string FindRoot(string from)
        {
            for (var dir = new DirectoryInfo(from); dir != null; dir = dir.Parent)
            {
                if (File.Exists(Path.Combine(dir.FullName, "Rambo.sln")))
                {
                    return dir.FullName;
                }
            }
            return null;
        }

        /// <summary>
        /// When set, the server keeps its players and clans in this file across runs, as the game's
        /// server keeps them: read at the start, written after each request.
        /// </summary>
        public string SavePath { get; set; }

        public void Start()
        {
            if (SavePath != null && File.Exists(SavePath))
            {
                Load();
            }
            _listener.Start();
            _thread = new Thread(Listen) { IsBackground = true, Name = "GameServer" };
            _thread.Start();
        }

        public void Stop()
        {
            if (_listener.IsListening)
            {
                _listener.Stop();
            }
        }

        public void Dispose()
        {
            Stop();
            _listener.Close();
        }

        public ServerPlayer GetPlayer(string userId)
        {
            lock (_sync)
            {
                ServerPlayer player;
                return _players.TryGetValue(userId, out player) ? player : null;
            }
        }

        /// <summary>The id of the clan whose members hold the player, or null.</summary>
        public string ClanOf(string userId)
        {
            lock (_sync)
            {
                return _clans.Values.Where(c => c["members"]?[userId] != null).Select(c => (string)c["id"]).FirstOrDefault();
            }
        }

        /// <summary>
        /// Another member's operation holds the player's clan: the player's next server commands
        /// (as many as given) find it locked.
        /// </summary>
        public void HoldClanLock(string userId, int commands)
        {
            lock (_sync)
            {
                _players[userId].ClanLockedFor = commands;
            }
        }

        /// <summary>Ends the current stage of the clan's war now (a test's own call).</summary>
        public void EndClanWarStage(string clanId)
        {
            _clanService.EndWarStage(clanId);
        }

        /// <summary>Passes a tick of the clan factory's work (a test's own call).</summary>
        public void PassClanFactoryTick(string clanId)
        {
            _clanService.PassFactoryTick(clanId);
        }

        /// <summary>
        /// The bodies posted so far to a reporting endpoint ("mellano" statistics events, "crashReport" logs),
        /// oldest first, each with its query string before a newline.
        /// </summary>
        public List<string> Reports(string path)
        {
            lock (_sync)
            {
                return _reports.Where(r => r.Key == path).Select(r => r.Value).ToList();
            }
        }

        /// <summary>
        /// Records a report; a statistics request for the player's distinct id gets one, the same for each app user id.
        /// </summary>
        private JsonNode Report(string path, string query, string report)
        {
            lock (_sync)
            {
                _reports.Add(new KeyValuePair<string, string>(path, query + "\n" + report));
                var request = path == "mellano" ? JsonNode.Parse(report) as JsonObject : null;
                if (request == null || !request.ContainsKey("get_distinct_id"))
                {
                    return new JsonObject();
                }
                var userId = (string)request["get_distinct_id"]["app_user_id"] ?? string.Empty;
                string distinctId;
                if (!_distinctIds.TryGetValue(userId, out distinctId))
                {
                    distinctId = Guid.NewGuid().ToString("N");
                    _distinctIds[userId] = distinctId;
                }
                return new JsonObject { ["distinct_id"] = distinctId };
            }
        }

        /// <summary>A dialog the server sends with its next reply to the player's session.</summary>
        public void QueueDialog(string userId, string dialogJson)
        {
            lock (_sync)
            {
                _players[userId].Dialogs.Enqueue(JsonNode.Parse(dialogJson).AsObject());
            }
        }

        private void Listen()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(_ => Serve(context));
            }
        }

        private void Serve(HttpListenerContext context)
        {
            byte[] body;
            string contentType = "application/json";
            int status = 200;
            try
            {
                var path = context.Request.Url.AbsolutePath.Trim('/');
                JsonNode answer = null;
                if (path == "mellano" || path == "crashReport")
                {
                    using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                    {
                        answer = Report(path, context.Request.Url.Query.TrimStart('?'), reader.ReadToEnd());
                    }
                }
                var fields = ReadFields(context.Request);
                byte[] file;
                if (answer != null)
                {
                    body = Encoding.UTF8.GetBytes(answer.ToJsonString());
                }
                else if (path == "getReplay" && TryGetReplay(Field(fields, "battleId"), out file))
                {
                    // The reply body is the replay itself.
                    body = file;
                }
                else if (TryServeFile(path, out file))
                {
                    body = file;
                    if (file == null)
                    {
                        status = 404;
                        body = Encoding.UTF8.GetBytes(Error("commonError", "no such file: " + path).ToJsonString());
                    }
                }
                else
                {
                    JsonNode reply;
                    lock (_sync)
                    {
                        reply = Answer(path, fields);
                        Save();
                    }
                    if (reply == null)
                    {
                        status = 404;
                        reply = Error("commonError", "unknown request: " + path);
                    }
                    body = Encoding.UTF8.GetBytes(reply.ToJsonString());
                }
            }
            catch (Exception e)
            {
                status = 500;
                contentType = "text/plain";
                body = Encoding.UTF8.GetBytes(e.ToString());
            }

            try
            {
                // One request a connection: the listener does not take a second one reliably.
                context.Response.KeepAlive = false;
                context.Response.StatusCode = status;
                context.Response.ContentType = contentType;
                context.Response.ContentLength64 = body.Length;
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
            catch (Exception)
            {
                // The client went away.
            }
        }

        private static Dictionary<string, string> ReadFields(HttpListenerRequest request)
        {
            var fields = new Dictionary<string, string>();
            ParseForm(request.Url.Query.TrimStart('?'), fields);
            if (request.HasEntityBody)
            {
                using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
                {
                    ParseForm(reader.ReadToEnd(), fields);
                }
            }
            return fields;
        }

        private static void ParseForm(string form, Dictionary<string, string> fields)
        {
            foreach (var pair in form.Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                var at = pair.IndexOf('=');
                var name = Uri.UnescapeDataString((at < 0 ? pair : pair.Substring(0, at)).Replace('+', ' '));
                var value = at < 0 ? string.Empty : Uri.UnescapeDataString(pair.Substring(at + 1).Replace('+', ' '));
                fields[name] = value;
            }
        }

        /// <summary>
        /// The static files: defs.&lt;version&gt;.json, locale/&lt;lang&gt;.json, manifest and assetsManifest.
        /// Returns false for other paths; a known file that is not there gives null.
        /// </summary>
        private bool TryServeFile(string path, out byte[] file)
        {
            string source = null;
            if (path.StartsWith("defs.") && path.EndsWith(".json"))
            {
                source = DefsPath;
            }
            else if (path.StartsWith("locale/"))
            {
                var lang = Path.GetFileNameWithoutExtension(path);
                source = new[]
                {
                    Path.Combine(_root, "001_Rambo", "Assets", "Resources", "Locales", lang + ".json"),
                    Path.Combine(_root, "001_Rambo", "Assets", "Resources", "Locales", lang + ".txt"),
                    Path.Combine(_root, "001_Rambo", "Assets", "Locales", lang + ".json")
                }.FirstOrDefault(File.Exists);
            }
            else if (path.StartsWith("inbox/"))
            {
                // The CDN's inbox files: a message's locale (by language) and icon.
                source = Path.Combine(_root, "stubs", "GameServer", "Data", path);
            }
            else if (path == "manifest" || path == "assetsManifest")
            {
                source = Path.Combine(_root, "stubs", "GameServer", "Data", path + ".json");
            }
            else
            {
                file = null;
                return false;
            }
            file = source != null && File.Exists(source) ? File.ReadAllBytes(source) : null;
            return true;
        }

        private void Save()
        {
            if (SavePath == null)
            {
                return;
            }
            var players = new JsonObject();
            foreach (var player in _players.Values)
            {
                players[player.UserId] = new JsonObject
                {
                    ["authKey"] = player.AuthKey,
                    ["key"] = player.Key,
                    ["state"] = player.State.DeepClone(),
                    ["baseMap"] = player.BaseMap?.DeepClone(),
                    ["links"] = Links(player)["links"].DeepClone(),
                    ["lastCommandId"] = player.LastCommandId
                };
            }
            var clans = new JsonObject();
            foreach (var clan in _clans)
            {
                clans[clan.Key] = clan.Value.DeepClone();
            }
            var saved = new JsonObject { ["nextUserId"] = _nextUserId, ["nextClanId"] = _nextClanId, ["nextServiceId"] = _nextServiceId, ["players"] = players, ["clans"] = clans };
            File.WriteAllText(SavePath, saved.ToJsonString());
        }

        private void Load()
        {
            var saved = JsonNode.Parse(File.ReadAllText(SavePath)).AsObject();
            _nextUserId = (int)saved["nextUserId"];
            _nextClanId = (int)saved["nextClanId"];
            _nextServiceId = (int)saved["nextServiceId"];
            foreach (var kvp in saved["players"].AsObject())
            {
                var player = new ServerPlayer(kvp.Key, (string)kvp.Value["authKey"], (string)kvp.Value["key"], kvp.Value["state"].DeepClone().AsObject());
                player.BaseMap = kvp.Value["baseMap"]?.DeepClone().AsObject();
                foreach (var link in kvp.Value["links"].AsObject())
                {
                    player.Links[link.Key] = (string)link.Value;
                }
                player.LastCommandId = (int)kvp.Value["lastCommandId"];
                TakeProfile(player);
                player.Logic = new rambo.Context(message => { });
                player.Logic.init(haxe.Json.parse(player.State.ToJsonString()), Defs, new haxe.root.Array<object>());
                _players[player.UserId] = player;
            }
            foreach (var clan in saved["clans"].AsObject())
            {
                _clans[clan.Key] = clan.Value.DeepClone().AsObject();
            }
        }

        private bool TryGetReplay(string battleId, out byte[] replay)
        {
            lock (_sync)
            {
                string text;
                replay = battleId != null && _replays.TryGetValue(battleId, out text) ? Encoding.UTF8.GetBytes(text) : null;
                return replay != null;
            }
        }

        private string DefsPath
        {
            get { return Path.Combine(_root, "001_Rambo", "Assets", "Defs", "defs.json"); }
        }

        /// <summary>The definitions as the shared logic reads them, for players in no A/B group.</summary>
        private object Defs
        {
            get
            {
                if (_defs == null)
                {
                    _defs = new rambo.Context(message => { }).getPatchedDefs(haxe.Json.parse(File.ReadAllText(DefsPath)), new string[0]);
                    lanvetor.ChildClassFactory.defIdToData = haxe.root.Reflect.field(_defs, "_defIdToData");
                    lanvetor.ChildClassFactory.typeToDef = haxe.root.Reflect.field(_defs, "_typeToDef");
                }
                return _defs;
            }
        }

        private JsonNode Answer(string path, Dictionary<string, string> f)
        {
            switch (path)
            {
                case "status": return Status();
                case "register": return Register(f);
                case "init": return Init(f);
                case "batch": return WithSession(f, p => Batch(p, f));
                case "switchRoom": return WithSession(f, p => Switch(p, f));
                case "serverCommand": return WithSession(f, p => ServerCommand(p, f));
                case "payment": return WithSession(f, p => Error("paymentError", "the receipt is not signed by the store"));
                case "rating": return new JsonArray(RatingOrder().Select(Info).ToArray());
                case "tournamentRating": return WithSession(f, p => new JsonArray(RatingOrder().Select(q => (JsonNode)q.UserId).ToArray()));
                case "getClans": return Clans(f);
                case "getClansTop":
                case "clanTop": return new JsonArray(_clans.Values.OrderByDescending(c => (int)c["rating"]).Select(c => c.DeepClone()).ToArray());
                case "clanInfo":
                    JsonObject clan;
                    return _clans.TryGetValue(Field(f, "clanId") ?? "", out clan) ? clan.DeepClone() : Error("commonError", "no clan " + Field(f, "clanId"));
                case "playerInfo": return PlayerInfo(f);
                case "privateInfo": return WithCredentials(f, p => PrivateInfo(p));
                case "linkUsers": return LinkUsers(f);
                case "checkLink": return CheckLink(f);
                case "createLink": return WithCredentials(f, p => CreateLink(p, f));
                case "getLinks": return WithCredentials(f, p => Links(p));
                case "getReplay": return Error("commonError", "no replay " + Field(f, "battleId"));
                default: return null;
            }
        }

        private JsonNode Status()
        {
            var routes = new JsonObject();
            foreach (var name in new[] { "batch", "init", "register", "createLink", "checkLink", "getLinks", "playerInfo", "privateInfo",
                "rating", "manifest", "assetsManifest", "status", "switchRoom", "payment", "linkUsers", "getReplay", "tournamentRating",
                "getClans", "getClansTop", "clanInfo", "clanTop", "serverCommand", "mellano", "crashReport" })
            {
                routes[name + "Url"] = BaseUrl + "/" + name;
            }
            var version = File.Exists(DefsPath) ? Convert.ToHexString(SHA1.HashData(File.ReadAllBytes(DefsPath))).Substring(0, 8).ToLowerInvariant() : "none";
            routes["defsUrl"] = BaseUrl + "/defs." + version + ".json";
            routes["localeUrl"] = BaseUrl + "/locale/{0}.json";
            return new JsonObject
            {
                ["version"] = "standin-1",
                ["params"] = new JsonObject(),
                ["routes"] = routes,
                ["strings"] = new JsonObject()
            };
        }

        private JsonNode Register(Dictionary<string, string> f)
        {
            var key = Field(f, "key");
            if (string.IsNullOrEmpty(key) || Field(f, "sig") != Sha1(key))
            {
                return Error("authError", "bad signature");
            }
            var userId = (_nextUserId++).ToString();
            var player = new ServerPlayer(userId, Guid.NewGuid().ToString("N"), key, NewState(userId));
            TakeProfile(player);
            player.Logic = new rambo.Context(message => { });
            player.Logic.init(haxe.Json.parse(player.State.ToJsonString()), Defs, new haxe.root.Array<object>());
            // The new player's own cells (the base) name the player, as the logic fills them in.
            player.Logic.modules.globalMap.initOwnCellsPlayerId();
            player.State = JsonNode.Parse(haxe.Json.stringify(player.Logic.storage.data, null, null)).AsObject();
            _players[userId] = player;
            return new JsonObject { ["userId"] = userId, ["authKey"] = player.AuthKey };
        }

        private JsonNode Init(Dictionary<string, string> f)
        {
            return WithCredentials(f, player =>
            {
                if (player.SessionId != null)
                {
                    _sessions.Remove(player.SessionId);
                }
                player.SessionId = Guid.NewGuid().ToString("N");
                _sessions[player.SessionId] = player;
                var reply = new JsonObject
                {
                    ["sessionId"] = player.SessionId,
                    ["state"] = player.State.DeepClone(),
                    ["time"] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds()
                };
                // The player's clan comes with the sign-in; its changes from then on come with the replies.
                JsonObject clan;
                if (_clans.TryGetValue((string)player.State["self"]?["clanId"] ?? "", out clan))
                {
                    reply["clan"] = clan.DeepClone();
                }
                // The results of battles fought on the player's base meanwhile, and the services that
                // wait for the player (an invited friend's rewards), come with the sign-in.
                player.Services.InsertRange(0, player.BattleResults);
                player.BattleResults.Clear();
                AddServices(player, reply);
                return Reply(player, reply);
            });
        }

        /// <summary>
        /// Runs the commands the client ran, in order, on the player's state, and compares the
        /// state hash of each with the client's. A command that does not follow the last one taken,
        /// or whose hash differs, was run on a state the server does not have: the batch stops
        /// there with hashMismatch unless it is forced, which makes the server take the rest as it
        /// is. Commands taken before (a batch sent again) are skipped.
        /// </summary>
        private JsonNode Batch(ServerPlayer player, Dictionary<string, string> f)
        {
            var batch = JsonNode.Parse(Field(f, "batch") ?? "[]").AsArray();
            var force = Field(f, "force") == "true";
            var taken = 0;
            try
            {
                foreach (var item in batch)
                {
                    var id = (int)item["id"];
                    var name = (string)item["name"];
                    if (id <= player.LastCommandId)
                    {
                        continue;
                    }
                    if (id != player.LastCommandId + 1 && !force)
                    {
                        return Error("hashMismatch", string.Format("command {0} ({1}) follows command {2}, the server's last is {3}",
                            id, name, id - 1, player.LastCommandId));
                    }

                    object result;
                    try
                    {
                        var args = haxe.Json.parse(item["params"] != null ? item["params"].ToJsonString() : "[]") as haxe.root.Array;
                        result = player.Logic.execute(id, (double)item["time"], name, args);
                    }
                    catch (Exception e)
                    {
                        return Error("processError", string.Format("command {0} ({1}): {2}", id, name, e.Message));
                    }
                    player.LastCommandId = id;
                    player.Commands.Add(name);
                    taken++;
                    CarryOutServices(player, (haxe.root.Array)haxe.root.Reflect.field(result, "changes"));

                    var hash = haxe.lang.Runtime.toInt(haxe.root.Reflect.field(result, "hash"));
                    if (hash != (int)item["hash"] && !force)
                    {
                        return Error("hashMismatch", string.Format("command {0} ({1}) gives the state hash {2}, the client's is {3}; the server's changes: {4}",
                            id, name, hash, (int)item["hash"], haxe.root.Reflect.field(result, "changesDescription")));
                    }
                }
            }
            finally
            {
                player.State = JsonNode.Parse(haxe.Json.stringify(player.Logic.storage.data, null, null)).AsObject();
                // The name, rating and experience others see (profile, tops) follow the player's own state.
                TakeProfile(player);
                if (player.Logic.modules.player.getLevel(player.Experience) >= haxe.lang.Runtime.toInt(player.Logic.defs._get(new haxe.root.Array<object>(new object[] { "invites", "rewardLevel" }))))
                {
                    RewardInviters(player, "inviteLevelReward");
                }
            }
            var reply = new JsonObject { ["commands"] = taken };
            // A mine just taken from an NPC (the logic's capture leaves its cell no map id: the last
            // captured mine) is the battle's map, now the player's: the cell gets its map id and its holder's name, the map its cell.
            var captured = player.Logic.modules.globalMap.getLastCapturedCell("mine");
            if (captured != null)
            {
                var changes = new JsonArray();
                ClanService.Set(player, changes, new JsonArray("self", "globalMap", "openCells", captured, "playerMapId"), (string)player.State["map"]["id"]);
                ClanService.Set(player, changes, new JsonArray("self", "globalMap", "openCells", captured, "name"), player.Name);
                ClanService.Set(player, changes, new JsonArray("map", "cellId"), captured);
                reply["changes"] = changes;
            }
            AddServices(player, reply);
            return Reply(player, reply);
        }

        /// <summary>Takes the player's name, rating and experience from the player's state.</summary>
        private static void TakeProfile(ServerPlayer player)
        {
            var profile = player.State["self"]?["player"] as JsonObject;
            if (profile != null)
            {
                player.Name = (string)profile["name"] ?? player.Name;
                player.Rating = profile["rating"] != null ? (int)profile["rating"] : 0;
                player.Experience = profile["exp"] != null ? (int)profile["exp"] : 0;
            }
        }

        private static void AddServices(ServerPlayer player, JsonObject reply)
        {
            if (player.Services.Count > 0)
            {
                var services = new JsonArray(player.Services.ToArray());
                player.Services.Clear();
                // The results the client stores with its next commands are handed to the server's
                // logic as well, so that both run those commands on the same pending results.
                player.Logic.addServices((haxe.root.Array)haxe.Json.parse(services.ToJsonString()));
                reply["services"] = services;
            }
        }

        /// <summary>
        /// Carries out the services a command asked for (its CreateService changes) and keeps their
        /// results for the player's batch reply, as {id, type, data}: a battle's result keeps its replay
        /// and waits for the player whose base it was; matchmaking finds the cell a new
        /// opponent; getClan answers a clan's data; tournamentStart starts the season of the player's league; tournamentEnd places the player (from 0) among all players by rating; createClan gives the clan its id and keeps it, or, when its name is taken, the
        /// result is an error.
        /// </summary>
        private void CarryOutServices(ServerPlayer player, haxe.root.Array changes)
        {
            for (int i = 0; changes != null && i < changes.length; i++)
            {
                var change = (elravan.core.Change)changes.__get(i);
                if (change.getTag() == "ExecuteServerCommand")
                {
                    // A command's own server command (a clan battle's end) runs as the clan commands do.
                    _clanService.Execute(player, (string)change.@params.__get(0), JsonNode.Parse(haxe.Json.stringify(change.@params.__get(1), null, null)).AsArray(), new JsonObject());
                    continue;
                }
                if (change.getTag() != "CreateService")
                {
                    continue;
                }
                var args = JsonNode.Parse(haxe.Json.stringify(change.@params.__get(3), null, null)).AsObject();
                if ((string)change.@params.__get(0) == "matchmaking")
                {
                    player.Services.Add(new JsonObject { ["id"] = ServiceId(player), ["type"] = "matchmaking", ["data"] = Matchmaking(player, args) });
                    continue;
                }
                if ((string)change.@params.__get(0) == "battleResult")
                {
                    // The replay is kept under a battle id, which the report carries instead; the
                    // result waits for its player's next sign-in.
                    var report = args["battleReport"].AsObject();
                    var battleId = "battle" + _nextBattleId++;
                    _replays[battleId] = (string)report["replay"];
                    report.Remove("replay");
                    report["battleId"] = battleId;
                    ServerPlayer target;
                    if (_players.TryGetValue(haxe.lang.Runtime.toString(change.@params.__get(2)), out target))
                    {
                        target.BattleResults.Add(new JsonObject { ["id"] = ServiceId(target), ["type"] = "battleResult", ["data"] = args });
                    }
                    continue;
                }
                if ((string)change.@params.__get(0) == "getClan")
                {
                    player.Services.Add(new JsonObject { ["id"] = ServiceId(player), ["type"] = "getClan", ["data"] = _clanService.GetClan(args) });
                    continue;
                }
                if ((string)change.@params.__get(0) == "tournamentStart")
                {
                    // The season of the player's league that ends when the request says (the week's end), one for all its players.
                    var start = new JsonObject { ["tournamentId"] = "league" + args["league"] + "_" + args["endTime"], ["endTime"] = args["endTime"]?.DeepClone() };
                    player.Services.Add(new JsonObject { ["id"] = ServiceId(player), ["type"] = "tournamentStart", ["data"] = start });
                    continue;
                }
                if ((string)change.@params.__get(0) == "tournamentEnd")
                {
                    var order = RatingOrder().ToList();
                    var end = new JsonObject { ["tournamentId"] = args["tournamentId"]?.DeepClone(), ["position"] = order.IndexOf(player), ["total"] = order.Count };
                    player.Services.Add(new JsonObject { ["id"] = ServiceId(player), ["type"] = "tournamentEnd", ["data"] = end });
                    continue;
                }
                if ((string)change.@params.__get(0) != "createClan")
                {
                    continue;
                }
                var clan = args["clan"].AsObject();
                JsonObject data;
                if (_clans.Values.Any(c => string.Equals((string)c["name"], (string)clan["name"], StringComparison.OrdinalIgnoreCase)))
                {
                    data = new JsonObject { ["error"] = "clanNameTaken" };
                }
                else
                {
                    clan["id"] = "clan" + _nextClanId++;
                    _clans[(string)clan["id"]] = clan;
                    data = new JsonObject { ["result"] = new JsonObject { ["clan"] = clan.DeepClone(), ["spendReal"] = args["spendReal"]?.DeepClone() } };
                }
                player.Services.Add(new JsonObject { ["id"] = ServiceId(player), ["type"] = "createClan", ["data"] = data });
            }
        }

        /// <summary>
        /// A new opponent for a world map cell: the first other player, by user id, that the
        /// request does not exclude and whose experience lies in its bounds; with none, "-1" (the
        /// cell gets an NPC base).
        /// </summary>
        private JsonObject Matchmaking(ServerPlayer player, JsonObject request)
        {
            var excludes = (request["excludes"] as JsonArray ?? new JsonArray()).Select(id => (string)id).ToList();
            var minExp = request["minExp"] != null ? (int)request["minExp"] : int.MinValue;
            var maxExp = request["maxExp"] != null ? (int)request["maxExp"] : int.MaxValue;
            var opponent = _players.Values.OrderBy(p => int.Parse(p.UserId)).FirstOrDefault(p => p != player
                && !excludes.Contains(p.UserId) && !excludes.Contains(MapId(p.UserId)) && MapId(p.UserId) != (string)request["prevMapId"]
                && p.Experience >= minExp && p.Experience <= maxExp);
            var answer = new JsonObject
            {
                ["sectorId"] = request["sectorId"]?.DeepClone(),
                ["newRequest"] = request["newRequest"]?.DeepClone(),
                ["opponentId"] = opponent != null ? opponent.UserId : "-1"
            };
            if (opponent != null)
            {
                answer["mapId"] = MapId(opponent.UserId);
                answer["name"] = opponent.Name;
                answer["xp"] = opponent.Experience;
            }
            return answer;
        }

        /// <summary>
        /// The clans that pass the client's filters: a part of the name, open only (the client always
        /// sends the open toggle; off means any clan), and the player's
        /// level and rating reaching the clan's minimums.
        /// </summary>
        private JsonNode Clans(Dictionary<string, string> f)
        {
            var filters = JsonNode.Parse(Field(f, "filters") ?? "{}").AsObject();
            var name = (string)filters["name"];
            return new JsonArray(_clans.Values
                .Where(c => name == null || ((string)c["name"]).IndexOf(name, StringComparison.OrdinalIgnoreCase) >= 0)
                .Where(c => filters["open"] == null || !(bool)filters["open"] || (bool)c["open"])
                .Where(c => filters["level"] == null || (int)c["minLevel"] <= (int)filters["level"])
                .Where(c => filters["rating"] == null || (int)c["minRating"] <= (int)filters["rating"])
                .Select(c => c.DeepClone()).ToArray());
        }

        private JsonNode Switch(ServerPlayer player, Dictionary<string, string> f)
        {
            // A mine the player leaves (a map of the player's other than the base, one just taken in
            // battle too) keeps what the player did there.
            var leaving = (string)player.State["map"]?["id"];
            if (leaving != null && leaving != MapId(player.UserId) && player.State["map"]["owner"]?.ToString() == player.UserId)
            {
                _mineMaps[player.UserId + " " + leaving] = player.State["map"].DeepClone();
            }
            JsonNode map;
            JsonNode ownerData = null;
            var npcId = Field(f, "npcId");
            if (npcId != null)
            {
                map = NpcMap(npcId);
                // An NPC's base comes with an owner too, one with no heroes.
                ownerData = new JsonObject { ["heroes"] = new JsonObject() };
            }
            else
            {
                var mapId = Field(f, "mapId");
                var owner = _players.Values.FirstOrDefault(p => MapId(p.UserId) == mapId);
                if (owner != null)
                {
                    map = (owner.BaseMap ?? owner.State["map"]).DeepClone();
                    // Another player's base comes with its owner's data (the defending heroes, the name).
                    ownerData = owner != player ? owner.State["self"].DeepClone() : null;
                }
                else if (!_mineMaps.TryGetValue(player.UserId + " " + mapId, out map))
                {
                    // A mine's map, first reached by the player whose world map cell holds it.
                    var cells = player.State["self"]?["globalMap"]?["openCells"] as JsonObject;
                    var cell = cells?.Select(c => c.Value).FirstOrDefault(c => (string)c?["playerMapId"] == mapId && (string)c["playerId"] == player.UserId);
                    if (cell == null)
                    {
                        return Error("commonError", "no map " + mapId);
                    }
                    map = NpcMap(mapId);
                    map["owner"] = player.UserId;
                    map["cellId"] = (string)cell["cellId"];
                    _mineMaps[player.UserId + " " + mapId] = map;
                }
            }
            // The player's commands run on the map switched to from now on, as on the client; the
            // base is kept until the player comes back to it.
            var home = (string)map["id"] == MapId(player.UserId);
            if (!home && player.BaseMap == null)
            {
                player.BaseMap = player.State["map"].AsObject();
            }
            player.State = new JsonObject { ["self"] = player.State["self"].DeepClone(), ["map"] = map.DeepClone() };
            if (ownerData != null)
            {
                player.State["owner"] = ownerData.DeepClone();
            }
            if (home)
            {
                player.BaseMap = null;
            }
            player.Logic.init(haxe.Json.parse(player.State.ToJsonString()), Defs, new haxe.root.Array<object>());
            // The client reads no clan changes from a switch: they wait for the next batch or server command.
            return Reply(player, new JsonObject { ["state"] = player.State.DeepClone() }, false);
        }

        /// <summary>An NPC's base or a mine from the server's npcMaps file (by map id), or an empty map.</summary>
        private JsonNode NpcMap(string npcId)
        {
            var path = Path.Combine(_root, "stubs", "GameServer", "Data", "npcMaps.json");
            var maps = File.Exists(path) ? JsonNode.Parse(File.ReadAllText(path)) : null;
            var map = maps?[npcId]?.DeepClone() as JsonObject ?? new JsonObject();
            map["id"] = npcId;
            map["owner"] = -1;
            return map;
        }

        private JsonNode ServerCommand(ServerPlayer player, Dictionary<string, string> f)
        {
            if (player.ClanLockedFor > 0)
            {
                player.ClanLockedFor--;
                return Error("clanLocked", "the clan is busy with another member's operation");
            }
            var command = JsonNode.Parse(Field(f, "command") ?? "{}");
            player.Commands.Add((string)command["name"]);
            var reply = new JsonObject { ["command"] = (string)command["name"] };
            var error = _clanService.Execute(player, (string)command["name"], command["params"] as JsonArray ?? new JsonArray(), reply);
            if (error != null)
            {
                return Error("clanCommandError", error);
            }
            AddServices(player, reply);
            return Reply(player, reply);
        }

        private JsonNode PlayerInfo(Dictionary<string, string> f)
        {
            var reply = new JsonObject();
            foreach (var id in JsonNode.Parse(Field(f, "users") ?? "null") as JsonArray ?? new JsonArray())
            {
                ServerPlayer player;
                if (_players.TryGetValue((string)id, out player))
                {
                    reply[player.UserId] = Info(player);
                }
            }
            return reply;
        }

        private JsonNode PrivateInfo(ServerPlayer player)
        {
            var info = Info(player).AsObject();
            var self = player.State["self"] as JsonObject;
            var resources = self != null ? self["resources"] as JsonObject : null;
            info["real"] = resources != null && resources["real"] != null ? resources["real"].DeepClone() : 0;
            return info;
        }

        private JsonNode LinkUsers(Dictionary<string, string> f)
        {
            var reply = new JsonObject();
            foreach (var code in JsonNode.Parse(Field(f, "users") ?? "null") as JsonObject ?? new JsonObject())
            {
                var ids = new JsonObject();
                foreach (var socialId in code.Value.AsArray())
                {
                    var player = _players.Values.FirstOrDefault(p => p.Links.TryGetValue(code.Key, out var linked) && linked == (string)socialId);
                    if (player != null)
                    {
                        ids[(string)socialId] = player.UserId;
                    }
                }
                reply[code.Key] = ids;
            }
            return reply;
        }

        private JsonNode CheckLink(Dictionary<string, string> f)
        {
            var player = LinkedPlayer(Field(f, "code"), Field(f, "socialId"));
            return player == null ? new JsonObject() : new JsonObject { ["userId"] = player.UserId, ["authKey"] = player.AuthKey };
        }

        private JsonNode CreateLink(ServerPlayer player, Dictionary<string, string> f)
        {
            var code = Field(f, "code");
            var socialId = Field(f, "socialId");
            var linked = LinkedPlayer(code, socialId);
            if (linked != null && linked != player)
            {
                if (Field(f, "force") != "true")
                {
                    return Error("commonError", "the account is linked to another player");
                }
                linked.Links.Remove(code);
            }
            player.Links[code] = socialId;
            RewardInviters(player, "inviteRegisterReward");
            return Links(player);
        }

        private JsonNode Links(ServerPlayer player)
        {
            var links = new JsonObject();
            foreach (var kvp in player.Links)
            {
                links[kvp.Key] = kvp.Value;
            }
            return new JsonObject { ["links"] = links };
        }

        /// <summary>
        /// A new id of a service for the player, in the form the logic reads the player's stored
        /// services in at a session start (user_&lt;userId&gt;_&lt;number&gt;).
        /// </summary>
        private string ServiceId(ServerPlayer player)
        {
            return "user_" + player.UserId + "_" + _nextServiceId++;
        }

        /// <summary>
        /// Tells each player who invited the player's Facebook id (self.invites.sent), once: with
        /// inviteRegisterReward when the player links it, with inviteLevelReward when the player reaches invites.rewardLevel.
        /// </summary>
        private void RewardInviters(ServerPlayer friend, string type)
        {
            string socialId;
            if (!friend.Links.TryGetValue("FB", out socialId))
            {
                return;
            }
            foreach (var inviter in _players.Values.Where(p => p != friend && p.State["self"]?["invites"]?["sent"]?[socialId] != null))
            {
                if (_inviteRewards.Add(type + " " + inviter.UserId + " " + friend.UserId))
                {
                    inviter.Services.Add(new JsonObject { ["id"] = ServiceId(inviter), ["type"] = type, ["data"] = new JsonObject { ["userId"] = friend.UserId } });
                }
            }
        }

        private ServerPlayer LinkedPlayer(string code, string socialId)
        {
            return _players.Values.FirstOrDefault(p => code != null && p.Links.TryGetValue(code, out var id) && id == socialId);
        }

        private IEnumerable<ServerPlayer> RatingOrder()
        {
            return _players.Values.OrderByDescending(p => p.Rating).ThenBy(p => int.Parse(p.UserId));
        }

        private static JsonNode Info(ServerPlayer player)
        {
            var links = new JsonObject();
            foreach (var kvp in player.Links)
            {
                links[kvp.Key] = kvp.Value;
            }
            return new JsonObject
            {
                ["name"] = player.Name,
                ["rating"] = player.Rating,
                ["xp"] = player.Experience,
                ["mapId"] = MapId(player.UserId),
                ["links"] = links,
                ["league"] = player.State["self"]?["tournament"]?["league"]?.DeepClone() ?? 0,
                ["clanDonateExp"] = player.State["self"]?["player"]?["clanDonateExp"]?.DeepClone() ?? 0
            };
        }

        private JsonNode WithSession(Dictionary<string, string> f, Func<ServerPlayer, JsonNode> answer)
        {
            ServerPlayer player;
            var sessionId = Field(f, "sessionId");
            if (sessionId == null || !_sessions.TryGetValue(sessionId, out player))
            {
                return Error("authError", "no such session");
            }
            player.LastSeen = DateTime.UtcNow;
            return answer(player);
        }

        private JsonNode WithCredentials(Dictionary<string, string> f, Func<ServerPlayer, JsonNode> answer)
        {
            ServerPlayer player;
            var userId = Field(f, "userId");
            if (userId == null || !_players.TryGetValue(userId, out player))
            {
                return Error("unknownUser", "no user " + userId);
            }
            if (player.AuthKey != Field(f, "authKey"))
            {
                return Error("passwordMismatch", "wrong auth key");
            }
            return answer(player);
        }

        /// <summary>Adds the player's clan changes (unless told not to) and next waiting dialog to a reply.</summary>
        private JsonNode Reply(ServerPlayer player, JsonObject reply, bool clanChanges = true)
        {
            if (clanChanges)
            {
                _clanService.AddClanChanges(player, reply);
            }
            if (player.Dialogs.Count > 0)
            {
                reply["dialog"] = player.Dialogs.Dequeue();
            }
            return reply;
        }

        /// <summary>
        /// A new player's state: the client's new-player state file, saved as {data, maps} and
        /// turned into the server's shape as the client's local mode does (the first map becomes
        /// "map", "data" becomes "self"), owned by the player, or an empty base when there is none. The player's base is the map "base_&lt;userId&gt;".
        /// </summary>
        /// <summary>
        /// Whether a new player starts in the tutorial, as the new-player state says; when off, new
        /// players start as players past it (no tutorial stage).
        /// </summary>
        public bool NewPlayersInTutorial { get; set; } = true;

        private JsonObject NewState(string userId)
        {
            var path = Path.Combine(_root, "001_Rambo", "Assets", "States", "state", "state.json");
            JsonObject self = null;
            JsonObject map = null;
            if (File.Exists(path))
            {
                var saved = JsonNode.Parse(File.ReadAllText(path), documentOptions: new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true }).AsObject();
                self = saved["data"]?.DeepClone() as JsonObject;
                var maps = saved["maps"] as JsonArray;
                map = (maps != null && maps.Count > 0 ? maps[0] : null)?.DeepClone() as JsonObject;
            }
            self = self ?? new JsonObject();
            map = map ?? new JsonObject();
            var mapId = MapId(userId);
            if (!NewPlayersInTutorial)
            {
                self.Remove("tutorialStage");
            }
            self["userId"] = userId;
            self["primaryMap"] = mapId;
            if (!(self["options"] is JsonObject))
            {
                self["options"] = new JsonObject();
            }
            self["options"]["lastCommandId"] = 0;
            // The starter packs are the new player's local offer, from its first session on, for the first duration.
            var offer = JsonNode.Parse(File.ReadAllText(DefsPath))["offerSettings"]["local"];
            if (offer["starterPacks"].AsArray().Count > 0 && self["offers"] is JsonObject offers)
            {
                offers["local"] = new JsonObject
                {
                    ["packs"] = offer["starterPacks"].DeepClone(), ["startSession"] = self["sessionNumber"]?.DeepClone() ?? 0,
                    ["endTime"] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() + (long)offer["durations"][0], ["algorithms"] = new JsonArray()
                };
            }
            map["id"] = mapId;
            map["owner"] = userId;
            var state = new JsonObject { ["self"] = self, ["map"] = map };
            ShapeNewPlayer?.Invoke(state);
            return state;
        }

        private static string MapId(string userId)
        {
            return "base_" + userId;
        }

        private static string Field(Dictionary<string, string> f, string name)
        {
            string value;
            return f.TryGetValue(name, out value) ? value : null;
        }

        private static JsonObject Error(string error, string message)
        {
            return new JsonObject { ["error"] = error, ["message"] = message };
        }

        private static string Sha1(string text)
        {
            return Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(text))).ToLowerInvariant();
        }
    }
}
