/*
 * Builds and shows the clan war map. Init loads the map prefab once under a scene container and
 * hides it. CreateView then queues asynchronous steps that request clan info and build a fleet
 * from it, for the own clan and, if a war exists, for the enemy clan. A fleet is one heavy ship
 * for the clan plus one light ship per war member, each loaded asynchronously, and a shared
 * countdown fires the fleet's callback after the last ship reports. Camera zoom fades the items of
 * every created ship; Init must run before CreateView, Clear or FogData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Rambo.Common;
using Elravan.Common;
using Rambo.Battle;
using Rambo.Gui;
using static Rambo.Models.ClanInfoManager;
using Rambo.SharedLogic;
using Rambo.Common;
using Rambo.Views.ClanGlobalMap;
using lanvetor.rambo.clanData;
using UnityEngine;

namespace Rambo.Clans
{
    public class ClanGlobalMapView : IClickEventListener
    {
        private const string _containerName = "ClanGlobalMap";
        private const string _prefabName = "ClanBattleLevel/ClanBattleLevel";
        
        private readonly DataCenter _dataCenter;
  
        private readonly ISharedLogic _sharedLogic;
        private readonly GuiManager _guiManager;
        
        /// <summary>
        /// Ships from every fleet built since the last Clear; OnZoomChanged walks this list.
        /// </summary>
        private LinkedList<ClanShip> _clanShips;
        private ClanBattleLevel _globalMap;
        private GameObject _globalMapContainer;
        private GameCamera _globalClanCamera;
        
        /// <summary>
        /// Callback and countdown for the fleet being built; CreateFleet overwrites both, so one
        /// fleet must finish before the next starts.
        /// </summary>
        private Action _onCreateFleetDone;
        private int _creationFleetCounter;


        public ClanGlobalMapView(ISharedLogic sharedLogic, DataCenter dataCenter, GuiManager guiManager)
        {
            _sharedLogic = sharedLogic;
            _dataCenter = dataCenter;
            _guiManager = guiManager;
        }

        public FogData FogData
        {
            get { return _globalMap.Fog; }
        }

        public void Init()
        {
            if (_globalMap != null)
            {
                return;
            }

            _clanShips = new LinkedList<ClanShip>();
            _globalMapContainer = GameObject.Find(_containerName);
           
            var mapPrefab = Resources.Load<GameObject>(_prefabName);
            _globalMap = GameObjectExtensions.InstantiateInParent<ClanBattleLevel>(mapPrefab, _globalMapContainer);
            _globalClanCamera = CameraManager.Instance.GetCamera(Rambo.Common.CameraType.ClanGlobalMap);
            
            // The container and ship list are already set when this throws, but _globalMap stays
            // null, so a later Init tries again.
            if (_globalMap == null)
            {
                throw new Exception("Error initializing clan global map. Object is null");
            }
            
            SetEnabled(false);
        }

        public void CreateView(Action onDone)
        {
            // Empties both placements and the ship list before rebuilding; this relies on Init
            // having run.
            Clear();
            if (_sharedLogic.Clan == null)
            {
                Debug.LogError("no clan data");
                return;
            }
                    
            var queue = new TaskQueue<ICommonTask>(1, false, TaskQueueMode.Async);
            var clanInfoTask = new RequestClanInfoTask(_dataCenter, _sharedLogic.Clan.id);
            queue.Add(clanInfoTask);
           
            // Each CreateFleetTask reads ClanInfo from the request task queued just before it.
            var createOwnClanFleet = new CreateFleetTask(this, clanInfoTask, _globalMap.OwnClanPlacement);
            queue.Add(createOwnClanFleet);
           
            if (_sharedLogic.Clan.war != null)
            {
                var enemyClanInfoTask = new RequestClanInfoTask(_dataCenter, _sharedLogic.Clan.war.enemyClanId);
                queue.Add(enemyClanInfoTask);
                

                var createEnemyClanFleet = new CreateFleetTask(this, enemyClanInfoTask, _globalMap.EnemyClanPlacement);
                queue.Add(createEnemyClanFleet);
            }

            if (_globalClanCamera != null)
            {
                // Any earlier subscription is removed first, so repeated calls keep a single handler.
                _globalClanCamera.ZoomChanged -= OnZoomChanged;
                _globalClanCamera.ZoomChanged += OnZoomChanged;
            }

            // A failed task sends the game back to the carrier for the own clan; onDone runs when
            // the queue completes.
            queue.Error += OnQueueError;
            queue.Complete += (task => onDone());
            queue.Start();
        }

        private void OnQueueError(ICommonTask task)
        {
            GameStateManager.GoToCarrier(_sharedLogic.Clan.id);
        }

        public bool CreateFleet(ClanInfo clanInfo, ClanGlobalMapPlacement itemsPlacement, Action onDone)
        {
            List<string> memberIds;
            // With no war in the clan data nothing is built and false is returned, which makes
            // CreateFleetTask raise Error.
            if (clanInfo.clanData.war != null)
            {
                memberIds = clanInfo.clanData.war.members.Keys.ToList();
            }
            else
            {
                return false;
            }

            // Members are sorted by warMember.orderId ascending and the i-th one takes
            // ItemPositions[i], so ItemPositions needs at least as many entries as there are war
            // members.
            memberIds.Sort((a, b) => clanInfo.memberInfos[a].warMember.orderId - clanInfo.memberInfos[b].warMember.orderId);
            
            // One report for the clan ship plus one per member: five members give 6, and onDone
            // runs when the sixth report arrives.
            _creationFleetCounter = 1 + memberIds.Count;
            _onCreateFleetDone = onDone;
            
            // A clan whose id differs from the own clan's is built as an enemy.
            bool isEnemy = clanInfo.id != _sharedLogic.Clan.id;
            CreateClanBattleItem(clanInfo.clanData, itemsPlacement.MainItemPosition, isEnemy, ReleaseCreationFleetCounter);
            var orderId = 0;
            foreach (string playerId in memberIds)
            {
                var memberInfo = clanInfo.memberInfos[playerId];
                CreateMemberBattleItem(memberInfo, itemsPlacement.ItemPositions[orderId], isEnemy,
                                       ReleaseCreationFleetCounter);
                orderId++;
            }

            return true;
        }

        private void OnZoomChanged()
        {
            float zoomNormalized = _globalClanCamera.GetDistanceNormalized();
            // Up to a normalized distance of 0.4, items are fully shown. Beyond it the value is
            // 0.8 minus the distance, clamped, so 0.5 gives 0.3 and 0.8 or more gives 0.
            float showProgress = Mathf.Clamp(zoomNormalized > 0.4f ? 0.8f - zoomNormalized : 1f, 0f, 1f);
            
            foreach (ClanShip clanShip in _clanShips)
            {
                clanShip.UpdateItemsOpacity(showProgress);
            }
        }

        /// <summary>
        /// A null ship from a failed load is not added to the list but still counts down, so the
        /// fleet always completes.
        /// </summary>
        private void ReleaseCreationFleetCounter(ClanShip clanShip)
        {
            if (clanShip != null)
            {
                _clanShips.AddLast(clanShip);
            }
            ReleaseCreationFleetCounter();
        }

        private void ReleaseCreationFleetCounter()
        {
            _creationFleetCounter--;
            // The callback is cleared after it runs, so releases past zero never invoke it again.
            if (_creationFleetCounter <= 0)
            {
                if (_onCreateFleetDone != null)
                {
                    _onCreateFleetDone();
                }
                _onCreateFleetDone = null;
            }
        }

        /// <summary>
        /// If the resource is missing, the error is logged and null is reported at once. Otherwise
        /// the asset loads asynchronously and the callback gets an instance created under position.
        /// </summary>
        private void CreateBattleItem<T>(string prefabId, Transform position, Action<T> doneCallback)
            where T: ClanShip
        {
            var resource = Elravan.Resources.ResourceStorage.Instance.Get<GameObject>(prefabId);
            if (resource != null)
            {
                resource.GetAsset(asset =>
                {
                    doneCallback(asset.InstantiateInParent<T>(position));
                });
            }
            else
            {
                Debug.LogError("No battle item: " + prefabId);
                doneCallback(null);
            }
        }

        private void CreateClanBattleItem(ClanDataBase clanData, Transform position, bool isEnemy, Action<ClanShip> onDone)
        {
            // Uses the first main prefab. Init runs only on a created ship, but onDone is called
            // either way so the countdown still falls.
            CreateBattleItem<ClanHeavyShip>(_globalMap.MainBattleItemPrefabs[0].Name, position, item =>
            {
                if (item != null)
                {
                    item.Init(_dataCenter, _guiManager, isEnemy, clanData);
                }
                onDone(item);
            });
        }

        private void CreateMemberBattleItem(ClanMemberInfo memberInfo, Transform position, bool isEnemy, Action<ClanShip> onDone)
        {
            // Member ships use the first entry of BattleItemPrefabs and are given the member's
            // info.
            CreateBattleItem<ClanLightShip>(_globalMap.BattleItemPrefabs[0].Name, position, item =>
            {
                if (item != null)
                {
                    item.Init(_dataCenter, _guiManager, isEnemy, memberInfo);
                }
                onDone(item);
            });
        }

        private void Clear()
        {
            _globalMap.OwnClanPlacement.Clear();
            _globalMap.EnemyClanPlacement.Clear();
            _clanShips.Clear();
        }

        public void SetEnabled(bool enabled)
        {
            // Nothing happens if the map isn't built or the container already has the requested
            // state. That early return also skips _globalMap.SetEnabled, so the map's own state
            // changes only together with the container's.
            if (_globalMap == null || _globalMapContainer.activeSelf == enabled)
            {
                return;
            }

            _globalMap.SetEnabled(enabled);
            _globalMapContainer.SetActive(enabled);
        }

        public void OnClick(Vector2 coords)
        {
        }

        public void OnDispose()
        {
            if (_globalClanCamera != null)
            {
                _globalClanCamera.ZoomChanged -= OnZoomChanged;    
            }
        }

        /// <summary>
        /// Adapts CreateFleet to the task queue: Start builds the fleet and signals Complete
        /// through OnDone once every ship has reported, or raises Error at once if CreateFleet
        /// returns false.
        /// </summary>
        private class CreateFleetTask: ICommonTask
        {
            private readonly ClanGlobalMapView _globalMap;
            private readonly RequestClanInfoTask _clanInfoTask;
            private readonly ClanGlobalMapPlacement _itemsPlacement;

            public CreateFleetTask(ClanGlobalMapView globalMap, RequestClanInfoTask clanInfoTask,
                ClanGlobalMapPlacement itemsPlacement)
            {
                _globalMap = globalMap;
                _clanInfoTask = clanInfoTask;
                _itemsPlacement = itemsPlacement;
            }
            
            public void Start()
            {
                var createFleetDone = _globalMap.CreateFleet(_clanInfoTask.ClanInfo, _itemsPlacement, OnDone);
                if (!createFleetDone && Error != null)
                {
                    Error(this);
                }
            }

            private void OnDone()
            {
                Complete(this);
            }

            public void Stop()
            {
            }

            public Action<ICommonTask> Complete { get; set; }
            public Action<ICommonTask> Error { get; set; }
            public int Priority { get { return 0; } }
        }
    }
}
