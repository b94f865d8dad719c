/*
 * Gathers private account info for the accounts in a link conflict before a subclass shows its
 * choice dialog. Prepare queues one PrivateInfoRequest per present account. Each completion stores
 * a ConflictResolverPlayerData and removes its request from _requests, and ShowDialog runs once
 * that list is empty. A failed request instead opens the reload-app dialog with a PrivateInfoError
 * code. The request for the other account also records, through VersionDialogResponseHandler,
 * whether the server reported a bad client version.
 */
using System.Collections.Generic;
using Elravan.Auth;
using Elravan.Gui;
using Elravan.Server;
using Rambo.Server;
using Rambo.Utils;
using UnityEngine;

namespace Rambo.Auth
{
    public abstract class RelinkDialogPresenter : LinkConflictResolverBase
    {
        /// <summary>
        /// Set only in Prepare and only when _other is present, so it stays null when there is no
        /// other account.
        /// </summary>
        protected VersionDialogResponseHandler _versionHandler;
        protected ConflictResolverPlayerData _currentPlayerData = new ConflictResolverPlayerData();
        protected ConflictResolverPlayerData _otherPlayerData = new ConflictResolverPlayerData();

        /// <summary>
        /// Requests still pending. An empty list means every queued player data object has been
        /// filled and the dialog may be shown.
        /// </summary>
        private readonly List<PrivateInfoRequest<PrivateInfoResult>> _requests = new List<PrivateInfoRequest<PrivateInfoResult>>();

        protected override void Prepare(AuthData current, AuthData other)
        {
            if (_current != null)
            {
                var request = new PrivateInfoRequest<PrivateInfoResult>(_current.UserId, _current.AuthKey);
                // The lambda writes the built player data straight into the _currentPlayerData
                // field through the out parameter.
                request.Complete += r => HandleRequest(r, _current, out _currentPlayerData);
                request.Error += r => GameStateManager.ReloadAppDialog(new ComplexErrorCode(GameErrorCode.PrivateInfoError, r.ErrorCode));
                _requests.Add(request);
            }

            if (_other != null)
            {
                var request = new PrivateInfoRequest<PrivateInfoResult>(_other.UserId, _other.AuthKey);
                _versionHandler = new VersionDialogResponseHandler();
                request.SetHandler(_versionHandler);
                request.Complete += r => HandleRequest(r, _other, out _otherPlayerData);
                request.Error += r => GameStateManager.ReloadAppDialog(new ComplexErrorCode(GameErrorCode.PrivateInfoError, r.ErrorCode));
                _requests.Add(request);
            }

            // With no accounts present nothing was queued, so the dialog is shown at once and no
            // request starts. Otherwise requests start only after all are queued, so an early
            // completion cannot empty the list before the second request is added.
            if (TryShowDialog())
            {
                return;
            }

            foreach (var request in _requests)
            {
                request.Start();
            }
        }



        /// <summary>
        /// Builds player data from the finished request's private info, removes that request, then
        /// tries to show the dialog. The last request to finish is the one that shows it.
        /// </summary>
        private void HandleRequest(HttpRequest request, AuthData authData, out ConflictResolverPlayerData data)
        {
            var privateRequest = request as PrivateInfoRequest<PrivateInfoResult>;

            var playerData = new ConflictResolverPlayerData();
            playerData.AuthData = authData;
            playerData.InfoData = privateRequest.PrivateInfo;

            data = playerData;

            _requests.Remove(privateRequest);

            TryShowDialog();
        }

        private bool TryShowDialog()
        {
            if (_requests.Count != 0)
            {
                return false;
            }

            ShowDialog();

            return true;
        }


        protected class VersionDialogResponseHandler : global::Server.ResponseHandler
        {
            public VersionDialogResponseHandler()
            {
            }

            public bool IsUpdatedVersion { get; private set; }

            protected override void ProcessAction(HttpRequest request)
            {
                // Flags the response only when both keys exist and hold exactly "commonError" and
                // "bad client version!". ProcessDoneEvent(true) is called in every case.
                if (request.JsonBody.ContainsKey("error") && request.JsonBody.ContainsKey("message") && (request.JsonBody["error"] as string == "commonError") && (request.JsonBody["message"] as string == "bad client version!"))
                {
                    IsUpdatedVersion = true;
                }

                ProcessDoneEvent(true);
            }
        }
    }
}
