/*
 * Builds and caches per-clan snapshots that join clan members, clan war participants and,
 * optionally, player profiles, all keyed by user id. GetClanInfo returns a cached snapshot unless
 * a refresh is forced or full data was asked for and the cached one has no member entries.
 * Otherwise RequestClanInfo gets the clan data, either by HTTP or from the shared logic's own
 * clan, and passes it to CreateClanInfo, which builds the snapshot, caches it and calls back.
 * In-flight HTTP requests are tracked per clan in _clanInfoRequests so StopRequestClanInfo can
 * stop them. RequestClanInfoTask wraps a forced fetch as a task, and request errors open a reload
 * dialog instead of calling back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Common;
using Elravan.Server;
using Rambo.Clans;
using Rambo.Server;
using Rambo.SharedLogic;
using Rambo.Utils;
using lanvetor.rambo.clanData;

namespace Rambo.Models
{
    public class ClanInfoManager
    {
        /// <summary>
        /// One clan's snapshot; memberInfos merges entries from the member list, the war roster and
        /// player info results under each user id.
        /// </summary>
        public class ClanInfo
        {
            public string id;
            public ClanDataBase clanData;
            public Dictionary<string, ClanMemberInfo> memberInfos = new Dictionary<string, ClanMemberInfo>();
        }

        /// <summary>
        /// Any of member, warMember or playerInfo may be null, because a user can appear only in
        /// the war roster or only in player info results.
        /// </summary>
        public class ClanMemberInfo
        {
            public string userId;

            public ClanMember member;
            public ClanWarMember warMember;

            public PlayerInfoResult playerInfo;

            public ClanMemberInfo(string userId)
            {
                this.userId = userId;
            }
        }

        private readonly ISharedLogic _sharedLogic;

        /// <summary>
        /// Searched linearly by id, and lookups return the first match.
        /// </summary>
        private List<ClanInfo> _cachedClanInfos = new List<ClanInfo>();

        /// <summary>
        /// Pending requests per clan id; RequestClanInfo replaces the list each time it starts, and
        /// the entry is removed once a snapshot is delivered or the requests are stopped.
        /// </summary>
        private Dictionary<string, List<HttpRequest>> _clanInfoRequests =
            new Dictionary<string, List<HttpRequest>>();

        public ClanInfoManager(ISharedLogic sharedLogic)
        {
            _sharedLogic = sharedLogic;
        }

        /// <summary>
        /// Example: a cached entry with zero member infos, asked for with requestFullData true,
        /// falls through, is removed and is requested again; with forceRequest true any cached
        /// entry is dropped. A cache hit calls onDone synchronously.
        /// </summary>
        public void GetClanInfo(string clanId, bool requestFullData, Action<ClanInfo> onDone, bool forceRequest)
        {
            ClanInfo cachedInfo = _cachedClanInfos.Find(x => x.id == clanId);
            if (cachedInfo != null)
            {
                //если просили с полной инф то проверим есть ли у нас полная инф, иначе  не подходит данная кэшерованная инф, так как объект не переиспользуемый
                if (!requestFullData || cachedInfo.memberInfos.Count > 0)
                {
                    if (!forceRequest)
                    {
                        onDone.Invoke(cachedInfo);
                        return;
                    }
                }

                _cachedClanInfos.Remove(cachedInfo);
            }

            RequestClanInfo(clanId, requestFullData, onDone);
        }

        public ClanInfo GetCachedClanInfo(string clanId)
        {
            return _cachedClanInfos.FirstOrDefault(x => x.id == clanId);
        }

        /// <summary>
        /// When the requested id matches the shared logic's own clan, no HTTP request is made and
        /// CreateClanInfo runs synchronously with that data.
        /// </summary>
        private void RequestClanInfo(string clanId, bool requestFullData, Action<ClanInfo> onDone)
        {
            _clanInfoRequests[clanId] = new List<HttpRequest>();

            if (_sharedLogic.Clan == null || _sharedLogic.Clan.id != clanId)
            {
                ClanInfoRequest infoRequest = new ClanInfoRequest(clanId);
                _clanInfoRequests[clanId].Add(infoRequest);

                infoRequest.Complete += requestIn =>
                {
                    var info = ((ClanInfoRequest) requestIn).Info;
                    CreateClanInfo(info, clanId, onDone, requestFullData);
                };

                // On failure onDone is not invoked, and the clan's list stays in
                // _clanInfoRequests.
                infoRequest.Error += requestIn =>
                {
                    GameStateManager.ReloadAppDialog(new ComplexErrorCode(GameErrorCode.PlayerInfoError));
                };

                infoRequest.Start();
            }
            else
            {
                CreateClanInfo(_sharedLogic.Clan, clanId, onDone, requestFullData);
            }
        }

        /// <summary>
        /// Members are added first, then war members fill warMember on existing entries or create
        /// new ones. Example: members {a, b} and war {b, c} give three entries, where c has a null
        /// member.
        /// </summary>
        private void CreateClanInfo(ClanDataBase clanData, string clanId, Action<ClanInfo> onDone, bool requestFullData = true)
        {
            ClanInfo clanInfo = new ClanInfo();
            clanInfo.id = clanId;
            clanInfo.clanData = clanData;

            foreach (var clanMember in clanInfo.clanData.members.Values)
            {
                clanInfo.memberInfos[clanMember.userId] = new ClanMemberInfo(clanMember.userId);
                clanInfo.memberInfos[clanMember.userId].member = clanMember;
            }

            if (clanInfo.clanData.war != null)
            {
                foreach (var clanWarMember in clanData.war.members.Values)
                {
                    if (!clanInfo.memberInfos.ContainsKey(clanWarMember.userId))
                    {
                        clanInfo.memberInfos[clanWarMember.userId] = new ClanMemberInfo(clanWarMember.userId);
                    }

                    clanInfo.memberInfos[clanWarMember.userId].warMember = clanWarMember;
                }
            }

            // With full data, the cache and the callback are updated only when the player info
            // request completes; that request is tracked under clanId so it can be stopped.
            if (requestFullData)
            {
                var playerInfos = RequestPlayerInfos(clanInfo.memberInfos.Keys.ToArray(),
                    results =>
                    {
                        foreach (var playerInfoPair in results)
                        {
                            // Results for users not already present get their own entry that holds
                            // only playerInfo.
                            if (!clanInfo.memberInfos.ContainsKey(playerInfoPair.Key))
                            {
                                clanInfo.memberInfos[playerInfoPair.Key] = new ClanMemberInfo(playerInfoPair.Key);
                            }

                            clanInfo.memberInfos[playerInfoPair.Key].playerInfo = playerInfoPair.Value;
                        }

                        _clanInfoRequests.Remove(clanId);
                        // Clears any snapshot cached for this clan in the meantime, so this path
                        // leaves a single entry per id.
                        _cachedClanInfos.RemoveAll(x => x.id == clanId);
                        _cachedClanInfos.Add(clanInfo);
                        onDone.Invoke(clanInfo);
                    });
                
                // The clan's list may already have been removed by a completed request, so it is
                // created again when missing.
                List<HttpRequest> requests;
                if (!_clanInfoRequests.TryGetValue(clanId, out requests))
                {
                    requests = new List<HttpRequest>();
                    _clanInfoRequests[clanId] = requests;
                }
                requests.Add(playerInfos);
            }
            else
            {
                // Without full data the snapshot is cached and delivered at once, with only member
                // and war entries filled.
                _clanInfoRequests.Remove(clanId);
                _cachedClanInfos.Add(clanInfo);
                onDone.Invoke(clanInfo);
            }
        }

        /// <summary>
        /// Does nothing when no requests are tracked for the id.
        /// </summary>
        public void StopRequestClanInfo(string clanId)
        {
            if (!_clanInfoRequests.ContainsKey(clanId)) return;

            List<HttpRequest> clanInfoRequests = _clanInfoRequests[clanId];

            foreach (HttpRequest httpRequest in clanInfoRequests)
            {
                httpRequest.Stop();
            }

            _clanInfoRequests.Remove(clanId);
        }

        /// <summary>
        /// Returns the started request so the caller can track it for stopping; on completion the
        /// response's PlayerInfos dictionary, keyed by user id, goes to onDone.
        /// </summary>
        private PlayerInfoRequest<PlayerInfoResult> RequestPlayerInfos(string[] users, Action<Dictionary<string, PlayerInfoResult>> onDone)
        {
            PlayerInfoRequest<PlayerInfoResult> request = new PlayerInfoRequest<PlayerInfoResult>(users);

            request.Complete += requestIn =>
            {
                Dictionary<string, PlayerInfoResult> playerInfos = ((PlayerInfoRequest<PlayerInfoResult>) requestIn).PlayerInfos;
                onDone.Invoke(playerInfos);
            };

            request.Error += requestIn =>
            {
                GameStateManager.ReloadAppDialog(new ComplexErrorCode(GameErrorCode.PlayerInfoError));
            };

            request.Start();

            return request;
        }

        /// <summary>
        /// Always forces a fresh fetch through the DataCenter's ClanManager and stores the result
        /// in ClanInfo before raising Complete. This class never raises Error, and its Priority is
        /// fixed at 0.
        /// </summary>
        public class RequestClanInfoTask : ICommonTask, ITask<ICommonTask>
        {
            private readonly bool _requestFullData;
            private readonly DataCenter _dataCenter;
            private readonly string _clanId;

            public ClanInfo ClanInfo { get; private set; }

            public RequestClanInfoTask(DataCenter dataCenter, string clanId, bool requestFullData = true)
            {
                _dataCenter = dataCenter;
                _clanId = clanId;
                _requestFullData = requestFullData;
            }

            public void Start()
            {
                _dataCenter.ClanManager.GetClanInfo(_clanId, _requestFullData, OnDone, true);
            }

            private void OnDone(ClanInfo clanInfo)
            {
                ClanInfo = clanInfo;
                // Complete must be assigned before Start: for the shared logic's own clan without
                // full data, OnDone runs synchronously inside Start.
                Complete.Invoke(this);
            }

            public void Stop()
            {
                _dataCenter.ClanManager.StopRequestClanInfo(_clanId);
            }

            public Action<ICommonTask> Complete { get; set; }
            public Action<ICommonTask> Error { get; set; }
            public int Priority { get { return 0; } }
        }
    }
}
