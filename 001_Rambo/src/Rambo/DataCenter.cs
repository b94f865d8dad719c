using Elravan.Server;
using Elravan.Social;
using Rambo.Chat;
using Rambo.Clans;
using Rambo.Configuration;
using Rambo.GlobalMap;
using Rambo.Gui;
using Rambo.Models;
using Rambo.SharedLogic;
using Rambo.Social;
using Rambo.Tutorial;
using Rambo.Views.Common;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;

namespace Rambo
{
    /// <summary>
    /// Holds the client models and map views built over the shared logic. Created by
    /// InitDataCenterTask; InitWorldTask brackets the logic's Init with BeforeSharedLogicInited and
    /// AfterSharedLogicInited, and GameStateManager calls OnInitializerDone last.
    /// </summary>
    public class DataCenter
    {
        private readonly ISharedLogic _logic;
        private readonly GuiManager _guiManager;

        public DataCenter(ISharedLogic logic, GuiManager guiManager)
        {
            _logic = logic;
            _guiManager = guiManager;

            // Models first, in the order their constructors read each other: the views below read
            // the models, and RestrictionManager reads the player, map and world map models.
            ResearchModel = new ResearchModel(_logic);
            BuffModel = new BuffModel(_logic);
            Missions = new MissionsModel(_logic);
            Achievements = new AchievementsModel(_logic);
            BattleReportsManager = new BattleReportsManager(_logic);
            InboxModel = new InboxModel(_logic, _guiManager);
            HeroesModel = new HeroesModel(_logic, this);
            SquadsModel = new SquadsModel(_logic, this);
            MapModel = new MapModel(_logic, this);
            PlayerModel = new PlayerModel(_logic, this);
            // The map model takes the state's location ahead of the world map model, whose cells'
            // views read the location's terrain as they are made.
            MapModel.Init(null);
            GlobalMapModel = new GlobalMapModel(_logic, this);
            RestrictionManager = new RestrictionManager(PlayerModel, MapModel, GlobalMapModel);
            Tournament = new TournamentModel(this, _logic);
            Tutorial = new TutorialModel(_logic, _guiManager, this);
            ClanManager = new ClanManager(_logic, this, _guiManager, _logic.GlobalTicks, BattleReportsManager);
            // Blocks the screen while a clan command runs on the server and says its refusal.
            ServerCommandsManager = new ServerCommandsManager(_logic, this, _guiManager);
            Chat = new ChatModel(_logic, Config.Instance.ChatHost, Config.Instance.ChatPort);

            LocationView = new LocationView(MapModel);
            MapView = new MapView(this, _guiManager, _logic.MapTicks);
            GlobalMapView = new GlobalMapView(this, _guiManager, _logic.GlobalTicks);
            ClanGlobalMapView = new ClanGlobalMapView(_logic, this, _guiManager);
        }

        public DefData Defs
        {
            get { return _logic.Defs; }
        }

        public GameData Data
        {
            get { return _logic.Data; }
        }

        public MapModel MapModel { get; private set; }
        public PlayerModel PlayerModel { get; private set; }
        public ClanManager ClanManager { get; private set; }
        public ServerCommandsManager ServerCommandsManager { get; private set; }
        public HeroesModel HeroesModel { get; private set; }
        public SquadsModel SquadsModel { get; private set; }
        public ResearchModel ResearchModel { get; private set; }
        public BuffModel BuffModel { get; private set; }
        public GlobalMapModel GlobalMapModel { get; private set; }
        public RestrictionManager RestrictionManager { get; private set; }
        public BattleReportsManager BattleReportsManager { get; private set; }
        public InboxModel InboxModel { get; private set; }
        public MissionsModel Missions { get; private set; }
        public AchievementsModel Achievements { get; private set; }
        public TournamentModel Tournament { get; private set; }
        public TutorialModel Tutorial { get; private set; }
        public ChatModel Chat { get; private set; }
        public FacebookReward FacebookReward { get; private set; }

        public LocationView LocationView { get; private set; }
        public MapView MapView { get; private set; }
        public GlobalMapView GlobalMapView { get; private set; }
        public ClanGlobalMapView ClanGlobalMapView { get; private set; }

        /// <summary>
        /// Runs before the logic gets its state: the location view and the map view subscribe here
        /// (the map model when it is made), so the map items and the location the state brings are built as it
        /// arrives (the player's primary location).
        /// </summary>
        public void BeforeSharedLogicInited()
        {
            LocationView.Init(this, _guiManager);
            MapView.Init();
        }

        /// <summary>
        /// Runs once the logic holds the player's state: the models that read it at once start
        /// here.
        /// </summary>
        public void AfterSharedLogicInited()
        {
            BuffModel.Init();
            BattleReportsManager.Init();
            Missions.Start();
            InboxModel.Init();
        }

        /// <summary>
        /// Runs last, once the base is shown and every handler of GameStateManager is attached:
        /// deferred war-end reports, clan checks and the tutorial start now, and the base's tribute
        /// transports set out.
        /// </summary>
        public void OnInitializerDone(string sessionId, ProcessingQueue processingQueue)
        {
            MapView.UpdateTribute();
            BattleReportsManager.OnInitializerDone();
            ClanManager.OnInitializationComplete();
            Chat.Init(sessionId);
            Tutorial.Init();
            // The reward for the first Facebook login; SocialManager drops its handler on reload.
            FacebookReward = new FacebookReward(_logic, SocialManager.Instance);
        }
    }
}
