/*
 * Connects a Haxe game-logic context to Unity client code. Defs and state arrive as JSON, are
 * parsed into Haxe structures and handed to the context. Commands run locally through Execute,
 * which queues each one as a batch item and turns the returned change list into path dispatches on
 * GameData and client events into C# events. A command that yields an ExecuteServerCommand change
 * sends the batch at once, with both tick schedulers paused until it completes or fails. Room
 * switches from the processing queue pause the ticks and block commands. SetDefs must run before
 * Init, and Init before any command.
 */
using haxe;
using haxe.lang;
using haxe.root;
using JsonFx.Json;
using elravan.core;
using Elravan.Common;
using Elravan.Server;
using Elravan.SharedLogic;
using Rambo.Mellano;
using Rambo.Utils;
using rambo.battle;
using rambo.battle.skills;
using lanvetor;
using lanvetor.rambo.clanData;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using System;
using System.Collections.Generic;
using UnityEngine;
using Array = haxe.root.Array;
using Enum = haxe.lang.Enum;

namespace Rambo.SharedLogic
{
    internal class NativeSharedLogic : ISharedLogicBase<GameCommandAPI, QueryAPI, DefData, GameData>, IServices, ISharedLogic
    {
        /// <summary>
        /// Patched defs object built by SetDefs; Init later passes this same object to the context.
        /// </summary>
        private object _defData;

        private readonly rambo.Context _context;
        private readonly ProcessingQueue _processingQueue;
        /// <summary>
        /// True from a room-switch start until its completion; while set, Execute logs a warning
        /// and returns null instead of running the command.
        /// </summary>
        private bool _disabled;

        public event Action CommandExecuted;
        public event Action<ClanData> ClanChanged;
        public event Action<ServerCommandTask> ClanCommandExecute;
        public event Action<ServerCommandTask> ClanCommandComplete;
        public event Action<ServerCommandTask> ClanCommandError;
        public event Action<ClanData, bool, int[]> ClanRemoved;
        public event Action<string> ClanCreateError;
        public event Action ClanRequestRejected;
        public event Action<int> ClanDonateLevelReached;
        public event Action<string> ClanJoined;
        public event Action<string, List<AddConsumablesResult>> OfferConsumablesAdded;
        public event Action<string, OpenChestResult> OfferHeroAdded;
        public event Action<string, int, rambo.ChestAddReason> ChestAdded;
        public event Action<string, int, int, int> OpponentChanged;
        public event Action<GameData> DataInited;

        /// <summary>
        /// Both schedulers are components on the one GameObject built in the constructor, and both
        /// are driven by the same TimeProvider.
        /// </summary>
        public ITickScheduler GlobalTicks { get; private set; }
        /// <summary>
        /// Map ticks are also cleared when a room switch starts, not only paused.
        /// </summary>
        public ITickScheduler MapTicks { get; private set; }
        public TimeProvider TimeProvider { get; private set; }
        public GameCommandAPI Commands { get; private set; }
        public QueryAPI Queries { get; private set; }
        public ServerCommandAPI<ServerCommandTask> ServerCommands { get; private set; }
        public DefData Defs { get; private set; }
        public GameData Data { get; private set; }
        public ClanData Clan { get; private set; }

        public NativeSharedLogic(ProcessingQueue processingQueue)
        {
            TimeProvider = new TimeProvider();
            _processingQueue = processingQueue;

            _context = new rambo.Context(Debugging.Tracer.SafeLog);

            // Every game command goes through Execute, so it gets the disabled check, a command id
            // and batching.
            Commands = new GameCommandAPI(Execute, _processingQueue);
            Queries = new QueryAPI(new rambo.Queries(_context));
            // Server commands bypass Execute and the local context and go straight to the
            // processing queue.
            ServerCommands = new ServerCommandAPI<ServerCommandTask>((name, args) => ServerExecute(name, args));

            GameObject go = new GameObject("TickScheduler");
            GlobalTicks = go.AddComponent<TickScheduler>();
            GlobalTicks.Init(TimeProvider);

            MapTicks = go.AddComponent<TickScheduler>();
            MapTicks.Init(TimeProvider);

            // Dispose removes these two handlers.
            _processingQueue.SwitchRoomTaskStarted += OnSwitchStarted;
            _processingQueue.SwitchRoomTaskComplete += OnSwitchComplete;
        }

        public void SetDefs(string defs, string[] groups)
        {
            object jsonDefs = Json.parse(defs);

            // The raw defs are patched by the context using the given groups before anything else
            // sees them.
            _defData = _context.getPatchedDefs(jsonDefs, groups);

            _context.setDefs(_defData);

            // These are static fields, so each SetDefs call replaces them for all code that reads
            // ChildClassFactory.
            ChildClassFactory.defIdToData = Reflect.field(_defData, "_defIdToData");
            ChildClassFactory.typeToDef = Reflect.field(_defData, "_typeToDef");

            Defs = new DefData(_defData);
        }

        public void Init(string stateJson, string servicesJson)
        {
            object parsedState = Json.parse(stateJson);
            // A null or empty services string gives an empty Array, so Init works without
            // services.
            Array services = string.IsNullOrEmpty(servicesJson) ? new Array() :
                 (Array)Json.parse(servicesJson);
            // Uses _defData from SetDefs, so SetDefs has to be called first.
            _context.init(parsedState, _defData, services);

            // GameData wraps the same parsed state object that the context received; later Set and
            // Delete changes are dispatched into it.
            Data = new GameData(parsedState);

            // Raised only after Data is assigned, so handlers can read it.
            if (DataInited != null)
            {
                DataInited(Data);
            }
        }

        public void AddServices(string servicesJson)
        {
            _context.addServices((Array)Json.parse(servicesJson));
        }

        public string GetBuildId()
        {
            return rambo.Context.getBuildId();
        }

        /// <summary>
        /// Runs one command in the context, queues it for the server, applies its changes and
        /// returns the context's result value.
        /// </summary>
        private object Execute(string name, Array args)
        {
            if (_disabled)
            {
                Debug.LogWarning(string.Format("Can't execute {0} with args {1}. Executing commands disabled", name, args));
                return null;
            }

            // The id is one past the last id stored in state, e.g. lastCommandId 41 gives 42;
            // because Data is read here, calling this before Init throws a NullReferenceException.
            int commandId = LastCommandId + 1;
            long commandTime = TimeProvider.GetTime();

            Debug.Log("Executing command " + name + " with args " + args + " and time " + commandTime);

            // The returned object carries the fields hash, changesDescription, changes and result,
            // each read below by name.
            object result = _context.execute(commandId, commandTime, name, args);

            // The command is stored with its id, time, JSON arguments and the hash and description
            // the context returned, so the batch can be sent later.
            _processingQueue.AddBatchItem(new BatchItem(commandId, commandTime, name, Json.stringify(args, null, null),
                Convert.ToInt32(Reflect.field(result, "hash")),
                (string) Reflect.field(result, "changesDescription")));

            // Changes are dispatched before CommandExecuted fires, so its handlers see the updated
            // Data.
            bool sendServerCommand = DispatchChanges((Array)Reflect.field(result, "changes"));

            if (CommandExecuted != null)
            {
                CommandExecuted();
            }

            if (sendServerCommand)
            {
                Debug.Log("Sending batch with a command that executed server command");
                // Ticks stay paused until the Complete or Error handler below unpauses them.
                PauseTicks();
                
                if (ClanCommandExecute != null)
                {
                    // Null is passed because this path has no ServerCommandTask, unlike
                    // ServerExecute.
                    ClanCommandExecute(null);
                }

                _processingQueue.SendBatch(true, t =>
                {
                    t.Complete += _ =>
                    {
                        UnpauseTicks();

                        if (ClanCommandComplete != null)
                        {
                            ClanCommandComplete(null);
                        }
                    };
                    t.Error += _ =>
                    {
                        UnpauseTicks();

                        if (ClanCommandError != null)
                        {
                            ClanCommandError(null);
                        }
                    };
                });
            }

            // The command's own return value, separate from the state changes already applied.
            return Reflect.field(result, "result");
        }

        /// <summary>
        /// Returns true if any change is ExecuteServerCommand. Set and Delete become path
        /// dispatches, ClientEvent becomes a C# event, the service and stat changes are skipped,
        /// and an unknown tag throws.
        /// </summary>
        private bool DispatchChanges(Array changes)
        {
            bool sendServerCommand = false;

            for (int i = 0; i < changes.length; i++)
            {
                Change change = (Change)changes[i];

                Array path;
                object value;

                switch (change.getTag())
                {
                    case "Set":
                        // Set carries the path array first and the new value second.
                        path = (Array)((ParamEnum)change).@params[0];
                        value = ((ParamEnum)change).@params[1];
                        break;
                    case "Delete":
                        path = (Array)((ParamEnum)change).@params[0];
                        // Delete is dispatched as the path with a null value.
                        value = null;
                        break;
                    case "UseService":
                        continue;
                    case "CreateService":
                        continue;
                    case "Stat":
                        continue;
                    case "ExecuteServerCommand":
                        sendServerCommand = true;
                        continue;
                    case "ClientEvent":
                        ProcessClientEvent(((ParamEnum)change).@params[0]);
                        continue;
                    default:
                        throw new Exception("Invalid change");
                }

                // Pushing from the last element down leaves the first path element on top, e.g.
                // ["heroes","h1","level"] pops as "heroes" first.
                Stack<string> pathStack = new Stack<string>(path.length);
                for (int j = path.length; j-- > 0; )
                {
                    pathStack.Push((string)path[j]);
                }
                DispatchChange(pathStack, value);
            }

            return sendServerCommand;
        }

        /// <summary>
        /// Blocks commands and stops both schedulers for the room switch; map ticks are cleared
        /// because they belong to the room being left.
        /// </summary>
        private void OnSwitchStarted(IProcessingTask processingTask)
        {
            MapTicks.Clear();
            MapTicks.Pause(true);
            GlobalTicks.Pause(true);
            
            _disabled = true;
        }

        /// <summary>
        /// Only GlobalTicks resumes here; MapTicks stays paused until SwitchToSelf unpauses it.
        /// </summary>
        private void OnSwitchComplete(IProcessingTask processingTask)
        {
            _disabled = false;
            GlobalTicks.Pause(false);
            
            GameStateManager.UseNotifications(processingTask);
        }

        public void UseServiceResult(string id)
        {
            Commands.UseServiceResult(id);
        }

        public void StoreServices()
        {
            Commands.StoreServices();
        }

        private void DispatchChange(Stack<string> path, object value)
        {
            Data.Dispatch(path, value);
        }

        /// <summary>
        /// Read from the player state, so it reflects the id of the last command applied to Data.
        /// </summary>
        private int LastCommandId
        {
            get
            {
                return Data.self.options.lastCommandId;
            }
        }

        /// <summary>
        /// Turns a Haxe client-event enum into the matching C# event. Most cases read parameters
        /// only if the event has subscribers; ClanCreated and ClanRemoved always update Clan first.
        /// </summary>
        private void ProcessClientEvent(object data)
        {
            Enum e = (Enum)data;
            switch (e.getTag())
            {
                case "OfferHeroAdded":
                    if (OfferHeroAdded != null)
                    {
                        Array parameters = e.getParams();
                        var result = new OpenChestResult(parameters[1]);

                        OfferHeroAdded((string)parameters[0], result);
                    }
                    break;
                case "OfferConsumablesAdded":
                    if (OfferConsumablesAdded != null)
                    {
                        Array parameters = e.getParams();

                        List<AddConsumablesResult> itemsInfo = new List<AddConsumablesResult>();
                        Array items = parameters[1] as Array;
                        for (int i = 0; i < items.length; i++)
                        {
                            // Count comes back from the Haxe side as a double and is cast down,
                            // e.g. 3.0 becomes 3.
                            itemsInfo.Add(new AddConsumablesResult((string)Reflect.field(items[i], "id"), (int)(double)Reflect.field(items[i], "count")));
                        }
                        OfferConsumablesAdded((string)parameters[0], itemsInfo);
                    }
                    break;
                case "ChestAdded":
                    if (ChestAdded != null)
                    {
                        Array parameters = e.getParams();
                        ChestAdded((string)parameters[0], (int)parameters[1], (rambo.ChestAddReason)(int)parameters[2]);
                    }
                    break;
                case "OpponentChanged":
                    if (OpponentChanged != null)
                    {
                        Array parameters = e.getParams();
                        OpponentChanged((string)parameters[0], (int)parameters[1], (int)parameters[2], (int)parameters[3]);
                    }
                    break;
                case "ClanCreated":
                {
                        Array parameters = e.getParams();
                        // Clan is set whether or not ClanJoined fires; the second parameter
                        // decides only whether the join is reported.
                        SetClanData(parameters[0]);

                        if (ClanJoined != null && (bool)parameters[1])
                            ClanJoined(Clan.id);
                        break;
                    }
                case "ClanRemoved":
                {
                        // Captured before clearing, so ClanRemoved handlers still receive the
                        // removed clan.
                        ClanData removedClan = Clan;
                        SetClanData(null);
                        if (ClanRemoved != null)
                        {
                            Array parameters = e.getParams();
                            Array members = parameters[1] as Array;
                            List<int> accountsList = new List<int>();
                            if (members != null)
                                for (int i = 0; i < members.length; i++)
                                {
                                    // Member entries are turned into account ids through their
                                    // string form.
                                    accountsList.Add(int.Parse(members[i].ToString()));
                                }

                            ClanRemoved(removedClan, (bool)parameters[0], accountsList.ToArray());
                        }
                        break;
                    }
                case "ClanCreateError":
                    if (ClanCreateError != null)
                    {
                        Array parameters = e.getParams();
                        ClanCreateError((string)parameters[0]);
                    }
                    break;
                case "ClanRequestRejected":
                    if (ClanRequestRejected != null)
                    {
                        ClanRequestRejected();
                    }
                    break;
                case "ClanDonateLevelReached":
                    if (ClanDonateLevelReached != null)
                    {
                        Array parameters = e.getParams();
                        ClanDonateLevelReached((int)parameters[0]);
                    }
                    break;
                default:
                    // Unknown events are logged and ignored instead of thrown, unlike unknown
                    // changes in DispatchChanges.
                    Debug.LogWarning("Unknown client event " + e);
                    break;
            }
        }

        public SkillDef GetBattleHeroSkillDef(string skillId)
        {
            return _context.getBattleHeroSkillDef(skillId);
        }

        /// <summary>
        /// Resumes map ticks that the switch start paused; the DispatchChanges result is ignored,
        /// so no batch send is started here.
        /// </summary>
        public void SwitchToSelf(string stateJson)
        {
            MapTicks.Pause(false);
            DispatchChanges(_context.switchToSelf(Json.parse(stateJson)));
        }

        /// <summary>
        /// Leaves MapTicks paused, so map ticks do not run while another player's state is shown.
        /// </summary>
        public void SwitchToOther(string stateJson)
        {
            DispatchChanges(_context.switchToOther(Json.parse(stateJson)));
        }

        /// <summary>
        /// Null clears the clan; ClanChanged fires in both cases, with null when cleared.
        /// </summary>
        public void SetClanData(object clanData)
        {
            if (clanData == null)
                Clan = null;
            else Clan = new ClanData(clanData);

            if (ClanChanged != null)
            {
                ClanChanged(Clan);
            }
        }

        /// <summary>
        /// Hooks the task's lifecycle so ticks pause on start and resume on completion or error;
        /// ClanCommandExecute fires at once with the new task, before it has started.
        /// </summary>
        private ServerCommandTask ServerExecute(string name, Array args)
        {
            ServerCommandTask result = _processingQueue.SendServerCommand(GetServerCommandParams, name, Json.stringify(args, null, null), t =>
            {
                t.Started += OnServerExecuteStarted;
                t.Complete += OnServerExecuteComplete;
                t.Error += OnServerExecuteError;
            });

            if (ClanCommandExecute != null)
            {
                ClanCommandExecute(result);
            }

            return result;
        }

        /// <summary>
        /// Called by the processing queue to stamp the server command with the same id rule as
        /// Execute.
        /// </summary>
        private void GetServerCommandParams(out int commandId, out long commandTime)
        {
            commandId = LastCommandId + 1;
            commandTime = TimeProvider.GetTime();
        }

        private void PauseTicks()
        {
            Debug.Log("Pausing ticks");
            GlobalTicks.Pause(true);
            MapTicks.Pause(true);
        }

        private void UnpauseTicks()
        {
            Debug.Log("Unpausing ticks");
            GlobalTicks.Pause(false);
            MapTicks.Pause(false);
        }

        private void OnServerExecuteStarted(IProcessingTask task)
        {
            PauseTicks();
        }

        private void OnServerExecuteComplete(IProcessingTask task)
        {
            UnpauseTicks();
            ServerCommandTask serverCommandTask = task as ServerCommandTask;

            object clanVersion;
            // If the server reports a clan state version newer than the local one, the app is
            // asked to reload instead of continuing on stale clan data.
            if (Clan != null && task.Response.TryGetValue("clanStateVersion", out clanVersion) && (int)clanVersion > Clan.version)
            {
                GameStateManager.ReloadAppDialog(new ComplexErrorCode(GameErrorCode.ClanStateVersionError));
            }

            if (ClanCommandComplete != null)
            {
                ClanCommandComplete(serverCommandTask);
            }
        }

        private void OnServerExecuteError(IProcessingTask task)
        {
            UnpauseTicks();
            ServerCommandTask serverCommandTask = task as ServerCommandTask;

            object clanChanges;
            // An error response may carry clan changes, which are applied so the local clan
            // catches up with the server.
            if (serverCommandTask.Response != null && serverCommandTask.Response.TryGetValue("clanChanges", out clanChanges))
            {
                ApplyClanChanges(clanChanges);
            }

            if (ClanCommandError != null)
            {
                ClanCommandError(serverCommandTask);
            }
        }

        public void ApplyChanges(object changes)
        {
            // The object is written to JSON with JsonFx and parsed back so the context receives
            // Haxe structures; it returns the change list that is then dispatched.
            Array parsedChanges = _context.applyChanges((Array)Json.parse(JsonWriter.Serialize(changes)));
            DispatchChanges(parsedChanges);
        }

        /// <summary>
        /// Applies versioned clan change sets in ascending version order. A set is applied only
        /// when its version equals Clan.version at that moment; e.g. with a local version 5 and
        /// sets 6 and 5, set 5 runs first and set 6 runs only if Clan.version is then 6, otherwise
        /// it is skipped with a warning. Does nothing when there is no clan.
        /// </summary>
        public void ApplyClanChanges(object clanChanges)
        {
            if (Clan == null)
                return;

            Array parsedChanges = (Array)Json.parse(JsonWriter.Serialize(clanChanges));
            List<ClanChange> sortedChanges = new List<ClanChange>();

            for (int i = 0; i < parsedChanges.length; i++)
            {
                object change = parsedChanges[i];
                sortedChanges.Add(new ClanChange
                {
                    HxChange = change,
                    Version = (int)Reflect.field(change, "version"),
                    Changes = (Array)Reflect.field(change, "changes"),
                });
            }

            sortedChanges.Sort((ClanChange c1, ClanChange c2) => c1.Version.CompareTo(c2.Version));

            foreach(var change in sortedChanges)
            {
                if (Clan.version != change.Version)
                {
                    Debug.LogWarning("Got clan change for wrong clan version. Clan.version=" + Clan.version + ", change=" + change.HxChange);
                    continue;
                }

                for (int i = 0; i < change.Changes.length; i++)
                {
                    object item = change.Changes[i];
                    Array path = (Array)Reflect.field(item, "path");
                    object value = Reflect.field(item, "value");

                    Stack<string> pathStack = new Stack<string>(path.length);
                    // Same reversal as in DispatchChanges, so the first path element is popped
                    // first.
                    for (int j = path.length; j-- > 0;)
                    {
                        pathStack.Push((string)path[j]);
                    }
                    Clan.Dispatch(pathStack, value);
                }
            }
        }

        public Defs ConvertDefs()
        {
            return _context.convertDefs();
        }

        public InitState ConvertState()
        {
            return _context.convertState();
        }

        /// <summary>
        /// Only detaches the room-switch handlers from the processing queue.
        /// </summary>
        public void Dispose()
        {
            _processingQueue.SwitchRoomTaskStarted -= OnSwitchStarted;
            _processingQueue.SwitchRoomTaskComplete -= OnSwitchComplete;
        }

        /// <summary>
        /// One parsed clan change set, kept with its raw object for the warning message.
        /// </summary>
        private class ClanChange
        {
            public int Version { get; set; }
            public Array Changes { get; set; }
            public object HxChange { get; set; }
        }
    }
}
