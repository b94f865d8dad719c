/*
 * Turns changes to the player's inviter list into Mellano request-taken events. The constructor
 * subscribes to the shared logic's DataInited. Once data arrives, it listens for invitersChanged,
 * looks up the current user's FB link, and starts a player-info request for the inviters. When
 * that request completes, the inviters' FB ids are collected and sent together with the current
 * user's FB id. Dispose detaches both handlers.
 */
using System;
using System.Collections.Generic;
using Elravan.Auth;
using Elravan.Server;
using UnityEngine;

namespace Rambo.Mellano {
    public class InvitersMellanoWatcher : IDisposable {
        private readonly Rambo.SharedLogic.ISharedLogic _logic;
        private readonly IAuthManager _authManager;

        private string _fbId;
        private Elravan.Server.PlayerInfoRequest<Rambo.Server.PlayerInfoResult> _request;

        public InvitersMellanoWatcher(Rambo.SharedLogic.ISharedLogic sharedLogic, IAuthManager authManager) {
            _logic = sharedLogic;
            _authManager = authManager;

            // The inviters hook is attached later, in DataInited, which reads
            // _logic.Data.self.invites when it fires.
            _logic.DataInited += this.DataInited;
        }

        private void DataInited(lanvetor.rambo.gameData.GameData gameData) {
            if (_logic.Data.self.invites != null) {
                _logic.Data.self.invites.invitersChanged += this.OnInvitersChanged;
            }
        }

        private void OnInvitersChanged(String[] invitersUserId) {
            if (invitersUserId == null || invitersUserId.Length == 0) {
                return;
            }

            Dictionary<string, string> links = _authManager.AuthData.Links;
            if (links == null || !links.ContainsKey("FB")) {
                Debug.LogWarning("Can't send invite taken event. Current user has no FB id associated");
                return;
            }

            // _fbId is stored here so that OnPlayerInfoRequestComplete can use it as the
            // TakenAppUserId.
            _fbId = _authManager.AuthData.Links["FB"];

            _request = new PlayerInfoRequest<Rambo.Server.PlayerInfoResult>(invitersUserId);
            _request.Complete += this.OnPlayerInfoRequestComplete;
            _request.Start();
        }

        private void OnPlayerInfoRequestComplete(HttpRequest request) {
            List<String> fbIds = new List<string>();
            // Players without an FB link are skipped, and if none of them has one, no event is
            // sent.
            for (var iter = _request.PlayerInfos.GetEnumerator(); iter.MoveNext(); ) {
                var kvp = iter.Current;
                Dictionary<string, string> playerAuthData = kvp.Value.Links;
                if (playerAuthData == null || !playerAuthData.ContainsKey("FB")) {
                    continue;
                }
                fbIds.Add(playerAuthData["FB"]);
            }

            if (fbIds.Count == 0) {
                return;
            }

            Rambo.Mellano.Events.RequestTakenEvent evt = MellanoStats.CreateEvent<Rambo.Mellano.Events.RequestTakenEvent>(false);
            evt.SetInviterIds(fbIds.ToArray());
            evt.TakenAppUserId = _fbId;
            MellanoStats.SendEvent(evt, null);
        }

        public void Dispose() {
            _logic.DataInited -= this.DataInited;

            // The Data and invites checks let Dispose run even before any game data exists.
            if (_logic.Data != null && _logic.Data.self.invites != null) {
                _logic.Data.self.invites.invitersChanged -= this.OnInvitersChanged;
            }
        }
    }
}
