/*
 * Builds the scrollable content of a clan view: a clan header, then either a group of pending join
 * requests (own clan) or a join-request form (a clanless viewer of another clan), then a ranked
 * list of member rows. Init runs CleanUp, wires change handlers only for the viewer's own clan,
 * then calls InitClanInfo and InitClanRequests in that order. Requesters' profiles are loaded
 * first when needed, and the member load starts only after that request succeeds or fails; the
 * load's result goes to ShowMembers. Join, withdraw, role-change and remove actions send server
 * commands, react through clanRequestIdChanged or task callbacks, and route failures to
 * OnClanCommandError. Update animates the forced scroll that follows expanding the requests group.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using lanvetor.rambo.clanData;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using UnityEngine.UI;
using Elravan.Common;
using Elravan.EventSystems;
using Elravan.Gui;
using Elravan.Social;
using Elravan.Server;
using Rambo;
using Rambo.Clan;
using Rambo.Gui;
using Rambo.Server;
using Rambo.SharedLogic;
using Rambo.Social;
using Rambo.Utils;
using Rambo.Clans.Data;
using static Rambo.Models.ClanInfoManager;

namespace Rambo.Gui.Controllers.Clans
{
    public partial class ClanMembersContent : MonoBehaviour
    {
        /// <summary>
        /// Distance in content anchored units that Update moves the content each frame toward
        /// _targetScrollPosition; it is also the threshold at which Update snaps.
        /// </summary>
        private const int _forceScrollStep = 15;

        [SerializeField] private ClanMemberElement _clanMemberPrefab = null;
        [SerializeField] private ClanInfoElement _clanInfoPrefab = null;
        [SerializeField] private ClanRequestsGroupElement _clanRequestsGroupPrefab = null;
        [SerializeField] private ClanRequestFormElement _clanRequestFormPrefab = null;
        [SerializeField] private ScrollRect _scroller = null;

        /// <summary>
        /// Created only when viewing another clan while the viewer's clanId is null or empty.
        /// </summary>
        private ClanRequestFormElement _requestForm;
        /// <summary>
        /// Created only for the own clan when requests exist and the role can manage them;
        /// ClearContent resets it to null.
        /// </summary>
        private ClanRequestsGroupElement _requestsGroup;

        /// <summary>
        /// Rows currently on screen; ShowMembers destroys and replaces them all on every call.
        /// </summary>
        private readonly List<ClanMemberElement> _members = new List<ClanMemberElement>();
        /// <summary>
        /// Non-null only while requesters' profiles are loading; both completion handlers clear it
        /// so CleanUp does not stop a finished request.
        /// </summary>
        private PlayerInfoRequest<PlayerInfoResult> _infoRequest;

        private ISharedLogic _logic;
        private DataCenter _dataCenter;
        private GuiManager _guiManager;

        private ClanDataBase _clan;
        private ClanInfoElement _clanInfo;

        /// <summary>
        /// Target y of the content's anchoredPosition for the forced scroll; null means no scroll
        /// is running.
        /// </summary>
        private float? _targetScrollPosition;

        private PlayerInfoManager _playerInfoManager;

        /// <summary>
        /// Kept so a newer LoadMembers call or CleanUp can stop a load that is still running.
        /// </summary>
        private TaskQueue<PlayerInfoManager.IRatingTask> _taskQueue;

        /// <summary>
        /// Set by Init and UpdateContent, cleared by ShowMembers, and passed as the forceUpdate
        /// argument of the member load.
        /// </summary>
        private bool _forceUpdateMembers;


        /// <summary>
        /// When the viewer is not in the members map, TryGetValue leaves member null and
        /// ClanMemberRole.Create receives null; the property does a fresh lookup on every read.
        /// </summary>
        private ClanMemberRole Role
        {
            get
            {
                ClanMember member;
                _clan.members.TryGetValue(OwnUserId, out member);
                return ClanMemberRole.Create(member);
            }
        }

        private bool IsOwnClan { get { return _clan.id == _logic.Data.self.clanId; } }

        private string OwnUserId { get { return _logic.Data.self.userId; } }

        /// <summary>
        /// Must be given a clan whose members map is non-null, since the own-clan branch and later
        /// steps read it directly.
        /// </summary>
        public void Init(ClanDataBase clan, ISharedLogic logic, DataCenter dataCenter, GuiManager guiManager, PlayerInfoManager playerInfoManager)
        {
            // Drops handlers, content and loads left from an earlier Init on the same component
            // before any field is replaced.
            CleanUp();

            _logic = logic;
            _clan = clan;
            _forceUpdateMembers = true;

            // Only the own clan gets live updates: a change to the members map or to a member's
            // role rebuilds through UpdateContent. Role handlers attach only to members present at
            // this moment.
            if(_clan.id == _logic.Data.self.clanId)
            {
                _clan.members.ItemChanged += OnMemberChanged;
                foreach(KeyValuePair<string, ClanMember> member in _clan.members)
                {
                    member.Value.roleChanged += OnClanMemberRoleChanged;
                }                
            }
            else if(_logic.Data.self.clanId == null && _clan.members.ContainsKey(_logic.Data.self.userId))
            {
                // refresh clanId value from server
                GameStateManager.SendBatch(true);
            }

            _dataCenter = dataCenter;
            _guiManager = guiManager;
            _playerInfoManager = playerInfoManager;
            // Whenever another GUI becomes the top one, OnTopChanged closes every open role
            // dropdown.
            _guiManager.TopChanged += OnTopChanged;
            // The header is created before anything InitClanInfo's successor adds under the same
            // content parent.
            InitClanInfo();
            InitClanRequests();
        }

        private void InitClanInfo()
        {
            _clanInfo = _clanInfoPrefab.gameObject.InstantiateInParent<ClanInfoElement>(_scroller.content, false);
            _clanInfo.Init(
                _clan,
                _logic.Defs.clan,
                x => _dataCenter.ClanManager.GetLevel(x)
            );

            // Stays null when the clan has no map; otherwise it closes the clan dialog and goes to
            // the clan's carrier.
            Action onMapVisit = null;

            if (_clan.map != null)
            {
                onMapVisit = delegate ()
                {
                    _guiManager.TryGet<ClanInfoDialog>(delegate (ClanInfoDialog d)
                    {
                        d.Close();
                    });

                    // Reassigns the field itself, so GoToCarrier and everything later in this
                    // component use the clan object held by _logic.
                    if (_logic.Clan != null && _clan.id == _logic.Clan.id)
                    {
                        _clan = _logic.Clan;
                    }

                    GameStateManager.GoToCarrier(_clan);
                };
            }

            // For the own clan, the button is set only when not already on a carrier; with no map
            // it opens RestoreCarrierDialog instead.
            if (IsOwnClan)
            {
                if (!GameStateManager.GameState.IsCarrier)
                {
                    if (onMapVisit == null)
                    {
                        onMapVisit = delegate ()
                        {
                            this._guiManager.Show<RestoreCarrierDialog>(DisplayMode.Dialog).Init();
                        };
                    }

                    _clanInfo.SetButtonCallback(onMapVisit);
                }
            }
            else if (_clan.map == null || _dataCenter.MapModel.ClanMapId != _clan.map.clanId)
            {
                // Reached for another clan that has no map, with a null callback, or whose map is
                // not the clan map loaded in MapModel.
                _clanInfo.SetButtonCallback(onMapVisit);
            }
        }

        /// <summary>
        /// Three paths: own clan with requests (load requesters, then members), own clan without
        /// requests (members only), other clan (optional form, then members).
        /// </summary>
        private void InitClanRequests()
        {
            if (IsOwnClan)
            {
                ClanData ownClan = _clan as ClanData;

                ClanMemberRole ownRole = Role;

                // Null unless the role can manage requests and the clan carries a requests
                // dictionary; otherwise it holds the requesters' user ids.
                string[] requesterIds = (IsOwnClan && ownRole.CanManageRequests() && ownClan != null && ownClan.requests != null) ? ownClan.requests.Select(item => item.Key).ToArray() : null;
                if (requesterIds != null && requesterIds.Length > 0)
                {
                    _requestsGroup = _clanRequestsGroupPrefab.gameObject.InstantiateInParent<ClanRequestsGroupElement>(_scroller.content, false);
                    // Kept hidden until OnRequestersLoaded fills it.
                    _requestsGroup.gameObject.SetActive(false);
                    _infoRequest = new PlayerInfoRequest<PlayerInfoResult>(requesterIds);
                    _infoRequest.Complete += OnRequestersLoaded;
                    _infoRequest.Error += OnRequestersError;
                    // LoadMembers is not called on this path; OnRequestersLoaded or
                    // OnRequestersError calls it once the request ends.
                    _infoRequest.Start();
                }
                else
                {
                    // Inside the own-clan branch !IsOwnClan is false, so this passes
                    // _forceUpdateMembers, which is true right after Init.
                    LoadMembers(!IsOwnClan || _forceUpdateMembers);
                }
            }
            else
            {
                // The form is built only for a viewer without a clan id.
                if (string.IsNullOrEmpty(_logic.Data.self.clanId))
                {
                    bool isRequestSent = IsRequestSent;
                    // Null when joining is allowed, otherwise a locale key that the form receives.
                    string unavailableReason = GetUnavailableJoinReason();

                    _requestForm = _clanRequestFormPrefab.gameObject.InstantiateInParent<ClanRequestFormElement>(_scroller.content, false);
                    _requestForm.Init(_clan.open, isRequestSent, unavailableReason);
                    if (isRequestSent)
                    {
                        // A request to this clan is already pending, so the button withdraws it
                        // with no follow-up action.
                        _requestForm.InitButton(s => OnRequestWithdrawed(null), "clan_cancel_request", "cancel");
                    }
                    else if (_logic.Data.self.clanId != null && _logic.Data.self.clanId != _clan.id)
                    {
                        _requestForm.InitButton(s => _guiManager.Show<SimpleDialog>(DisplayMode.Popup).InitOkDialog("error_title", "clan_another_already_joined", "close_button"),
                            _clan.open ? "clan_join" : "clan_send_request"
                            , "disabled");
                    }
                    else
                    {
                        Action<string> onClanJoinClicked = null;
                        // With an unavailable reason the button gets a null callback.
                        if (string.IsNullOrEmpty(unavailableReason))
                        {
                            onClanJoinClicked = OnClanJoinClicked;
                        }
                        _requestForm.InitButton(onClanJoinClicked, _clan.open ? "clan_join" : "clan_send_request", "normal");
                    }
                }

                // For another clan !IsOwnClan is true, so the load is always forced here.
                LoadMembers(!IsOwnClan || _forceUpdateMembers);
            }
        }

        /// <summary>
        /// Checks level, then rating, then capacity, and returns the first failing key. Example:
        /// level 5 with minLevel 10 returns the low-level key even if the rating is also too low.
        /// </summary>
        private string GetUnavailableJoinReason()
        {
            if (_logic.Queries.GetLevel(_logic.Data.self.player.exp.Value) < _clan.minLevel)
            {
                return "clan_join_unavailable_low_level";
            }
            else if (_logic.Data.self.player.rating.Value < _clan.minRating)
            {
                return "clan_join_unavailable_low_rating";
            }
            else if (_clan.members.Count >= _logic.Defs.clan.maxMembers)
            {
                return "clan_join_unavailable_max_members";
            }
            return null;
        }

        private bool IsRequestSent { get { return _logic.Data.self.clanRequestId == _clan.id; } }

        /// <summary>
        /// GetClanMemberTop turns each member into ClanMemberData through the delegate and then
        /// hands the list to ShowMembers.
        /// </summary>
        private void LoadMembers(bool forceUpdate)
        {
            // A load still running is stopped first: its late result would rebuild the list over
            // this one, or run after CleanUp on a closed dialog.
            if (_taskQueue != null)
            {
                _taskQueue.StopImmediately();
            }
            _taskQueue = _playerInfoManager.GetClanMemberTop<ClanMember, ClanMemberData>(_clan.id, _clan.members, forceUpdate, delegate (PlayerGameData data, ClanMember clanMember)
            {
                return new ClanMemberData(data, ClanMemberRole.Create(clanMember));
            }, ShowMembers);
        }

        /// <summary>
        /// Destroys every child of the content, including the header, form and group. _members is
        /// not cleared here, so ShowMembers later meets destroyed entries, which Unity's null
        /// comparison reports as null.
        /// </summary>
        private void ClearContent()
        {
            for (int i = _scroller.content.childCount - 1; i >= 0; i--)
            {
                Transform t = _scroller.content.GetChild(i);
                if (t != null && t.gameObject != null)
                {
                    Destroy(t.gameObject);
                }
            }
            _requestsGroup = null;
        }

        /// <summary>
        /// Gates run in order: dock first, then the rejoin cooldown, then any pending request to
        /// another clan; each failing gate shows a popup and stops.
        /// </summary>
        private void OnClanJoinClicked(string message)
        {
            // Without a dock, the popup names the dock item; on OK it closes the clan dialog and
            // opens the support market.
            if (!_dataCenter.ClanManager.HasDock())
            {
                SimpleDialog dialog = _guiManager.Show<SimpleDialog>(DisplayMode.Popup);
                dialog.InitOkDialogWithArgs
                (
                    "error_title",
                    "clan_restore_dock_before_join",
                    "continue_button",
                    Elravan.Locale.Locale.TryGet(_logic.Defs.mapItems["dock"].name)
                );
                dialog.OnOkCallback += delegate()
                {
                    _guiManager.TryGet<ClanInfoDialog>(delegate (ClanInfoDialog d)
                    {
                        d.Close();
                    });

                    Action goToMarket = delegate ()
                    {
                        _guiManager.TryGetOrCreate<ScreenPlayerMarket>(DisplayMode.Screen)
                        .Init(MarketType.Support, true);
                    };

                    if(GameStateManager.GameState.IsCarrier)
                    {
                        // goToMarket is passed as a continuation, so the market opens only after
                        // the return home.
                        GameStateManager.ReturnHome(goToMarket);
                    }
                    else
                    {
                        goToMarket();
                    }
                };

                return;
            }

            // The cooldown is stored per clan id. Example: a stored value of 1000 with the time at
            // 900 shows the message; at 1000 the check passes.
            if (_logic.Data.self.clanJoinCooldowns != null && _logic.Data.self.clanJoinCooldowns.ContainsKey(_clan.id))
            {
                double time = _logic.Data.self.clanJoinCooldowns[_clan.id];
                if (_logic.TimeProvider.GetTime() < time)
                {
                    _guiManager.Show<SimpleDialog>(DisplayMode.Popup).InitOkDialog(
                        "error_title", "clan_rejoin_cooldown_message", "ok_button"
                    );

                    return;
                }
            }

            // With a pending request to another clan, a yes answer withdraws it first and sends
            // the join only from the withdraw's Complete callback.
            if (!string.IsNullOrEmpty(_logic.Data.self.clanRequestId) && _logic.Data.self.clanRequestId != _clan.id)
            {
                SimpleDialog dialog = _guiManager.Show<SimpleDialog>(DisplayMode.Popup);
                dialog.InitYesNoDialog("clan_request_title", "clan_second_resuest_confirm", "yes_button", "no_button");
                dialog.OnYesCallback += delegate ()
                {
                    OnRequestWithdrawed(delegate ()
                    {
                        OnClanJoinConfirmed(message);
                    });
                };
            }
            else
            {
                OnClanJoinConfirmed(message);
            }
        }

        /// <summary>
        /// Removing first means repeated clicks leave exactly one subscription, because removing an
        /// absent handler is a no-op. The outcome arrives through clanRequestIdChanged; failures go
        /// to OnClanCommandError.
        /// </summary>
        private void OnClanJoinConfirmed(string message)
        {
            _logic.Data.self.clanRequestIdChanged -= OnClanRequestIdChangedWhileJoining;
            _logic.Data.self.clanRequestIdChanged += OnClanRequestIdChangedWhileJoining;
            ServerCommandTask joinTask = _logic.ServerCommands.JoinClan(_clan.id, message);
            joinTask.Error += OnClanCommandError;
        }

        /// <summary>
        /// One-shot handler: it unsubscribes itself before doing anything else.
        /// </summary>
        private void OnClanRequestIdChangedWhileJoining(string requestId)
        {
            _logic.Data.self.clanRequestIdChanged -= OnClanRequestIdChangedWhileJoining;

            // For an open clan with a non-empty request id, the clan info is fetched again and the
            // dialog is re-initialised with it.
            if (_clan.open && !string.IsNullOrEmpty(requestId))
            {
                _dataCenter.ClanManager.GetClanInfo(_clan.id, false, delegate (ClanInfo info)
                {
                    _guiManager.TryGet<ClanInfoDialog>(delegate (ClanInfoDialog d)
                    {
                        d.Init(info.clanData, null, 0);
                    });

                }, true);
            }

            // The form switches to the withdraw button.
            if (_requestForm != null)
            {
                _requestForm.Init(_clan.open, IsRequestSent);
                _requestForm.InitButton(s => OnRequestWithdrawed(null), "clan_cancel_request", "cancel");
            }
        }

        /// <summary>
        /// One-shot handler that restores the form with the current join availability and a send
        /// button bound straight to OnClanJoinConfirmed.
        /// </summary>
        private void OnClanRequestIdChangedWhileWithdrawing(string requestId)
        {
            _logic.Data.self.clanRequestIdChanged -= OnClanRequestIdChangedWhileWithdrawing;

            if (_requestForm != null)
            {
                _requestForm.Init(_clan.open, IsRequestSent, GetUnavailableJoinReason());
                _requestForm.InitButton(OnClanJoinConfirmed, "clan_send_request", "normal");
            }
        }

        /// <summary>
        /// doneCallback runs only on Complete; on error only OnClanCommandError runs.
        /// </summary>
        private void OnRequestWithdrawed(Action doneCallback)
        {
            _logic.Data.self.clanRequestIdChanged -= OnClanRequestIdChangedWhileWithdrawing;
            _logic.Data.self.clanRequestIdChanged += OnClanRequestIdChangedWhileWithdrawing;
            ServerCommandTask withdrawTask = _logic.ServerCommands.WithdrawClanRequest();
            if(doneCallback != null)
            {
                withdrawTask.Complete += delegate (IProcessingTask processingTask)
                {
                    doneCallback();
                };
            }
            withdrawTask.Error += OnClanCommandError;
        }

        private void OnMemberChanged(string userId, ClanMember member)
        {
            UpdateContent();
        }

        private void OnClanMemberRoleChanged(string role)
        {
            UpdateContent();
        }

        /// <summary>
        /// Refreshes the header, recomputes request acceptance, and forces a fresh member load.
        /// </summary>
        private void UpdateContent()
        {
            _clanInfo.Init(_clan, _logic.Defs.clan, x => _dataCenter.ClanManager.GetLevel(x));
            if (_requestsGroup != null)
            {
                // Example: with maxMembers 30 and 30 members this becomes false.
                _requestsGroup.CanAcceptRequests = _clan.members.Count < _logic.Defs.clan.maxMembers;
            }
            _forceUpdateMembers = true;
            LoadMembers(true);
        }

        /// <summary>
        /// Scrolls only when the group's height exceeds the viewport height plus the group's
        /// anchored y. Example: viewport 800, group y -200 and height 700 give 700 &gt; 600, so it
        /// scrolls.
        /// </summary>
        private void OnRequestsExpanded()
        {
            RectTransform scrollerTransform = _scroller.transform as RectTransform;
            float requestsGroupPosition  = (_requestsGroup.transform as RectTransform).anchoredPosition.y;
            Vector2 requestsGroupSize = _requestsGroup.GetSize();
            if(requestsGroupSize.y > scrollerTransform.sizeDelta.y + requestsGroupPosition)
            {
                StartCoroutine(OnFrameEnded(scrollerTransform, requestsGroupPosition));
            }
        }

        private IEnumerator OnFrameEnded(RectTransform scrollerTransform, float requestsGroupPosition)
        {
            // Waiting for the end of the frame lets layout pick up the expanded group before sizes
            // are read.
            yield return new WaitForEndOfFrame();
            // Unrestricted lets Update move the content freely; Update puts Elastic back on
            // arrival.
            _scroller.movementType = ScrollRect.MovementType.Unrestricted;
            // Example: viewport 800, content 500, group y -200 give offset max(0, 800 - 500 + 200)
            // = 500 and a target of -500 + 200 = -300.
            float offset = Mathf.Max(0, scrollerTransform.sizeDelta.y - (_scroller.content.transform as RectTransform).sizeDelta.y - requestsGroupPosition);
            _targetScrollPosition = -offset - requestsGroupPosition;
        }

        private void Update()
        {
            if(_targetScrollPosition != null)
            {
                RectTransform scrollerContentTransform = _scroller.content.transform as RectTransform;
                // Moves the content toward the target by _forceScrollStep units per frame and snaps once within
                // one step; e.g. a gap of 40 takes two steps of 15 then a snap of 10.
                if(Mathf.Abs(scrollerContentTransform.anchoredPosition.y - _targetScrollPosition.Value) < _forceScrollStep)
                {
                    // On arrival the target is cleared, so Update stops acting until the next
                    // expand.
                    scrollerContentTransform.anchoredPosition = new Vector2(scrollerContentTransform.anchoredPosition.x, _targetScrollPosition.Value);
                    _targetScrollPosition = null;
                    _scroller.movementType = ScrollRect.MovementType.Elastic;
                }
                else
                {
                    scrollerContentTransform.anchoredPosition = new Vector2(scrollerContentTransform.anchoredPosition.x, Mathf.MoveTowards(scrollerContentTransform.anchoredPosition.y, _targetScrollPosition.Value, _forceScrollStep));
                }
            }
        }

        /// <summary>
        /// Fills the requests group with each requester's profile and message, shows it, then loads the
        /// members below it.
        /// </summary>
        private void OnRequestersLoaded(HttpRequest task)
        {
            // Direct cast: this handler is subscribed only after InitClanRequests found _clan to
            // be a ClanData with requests.
            var ownClan = (ClanData)_clan;
            var requests = new Dictionary<string, ClanRequesterData>();
            foreach (var pair in _infoRequest.PlayerInfos)
            {
                // The message is found under the same key, since the requested ids came from the
                // requests' keys.
                requests[pair.Key] = new ClanRequesterData(new PlayerGameData(pair.Key, pair.Value), ownClan.requests[pair.Key].message);
            }
            _infoRequest = null;

            _requestsGroup.Init(requests, _dataCenter.ClanManager, OnVisitMember);
            _requestsGroup.CanAcceptRequests = _clan.members.Count < _logic.Defs.clan.maxMembers;
            // Expand is subscribed after Init, so later expansions can trigger the forced scroll.
            _requestsGroup.Expand += OnRequestsExpanded;
            _requestsGroup.gameObject.SetActive(true);
            LoadMembers(_forceUpdateMembers);
        }

        private void OnRequestersError(HttpRequest task)
        {
            // On failure the group stays hidden, but the member list still loads.
            _infoRequest = null;
            LoadMembers(!IsOwnClan || _forceUpdateMembers);
        }

        private void OnTopChanged(GuiControllerBase guiControllerBase)
        {
            foreach (ClanMemberElement member in _members)
            {
                member.HideRoleDropdownList();
            }
        }

        private void ShowMembers(List<ClanMemberData> members)
        {
            _forceUpdateMembers = false;

            foreach (ClanMemberElement member in _members)
            {
                if (member != null && member.gameObject != null)
                {
                    Destroy(member.gameObject);
                }
            }
            _members.Clear();

            string ownUserId = OwnUserId;

            // The comparer is negated, so members sort in descending CompareTo order and the first
            // one gets Place 0.
            members.Sort((ClanMemberData m1, ClanMemberData m2) => -m1.CompareTo(m2));
            for(int index = 0; index < members.Count; index++)
            {
                members[index].Place = index;
            }

            for (int index = 0; index < members.Count; index++)
            {
                ClanMemberData member = members[index];
                ClanMemberElement element = _clanMemberPrefab.gameObject.InstantiateInParent<ClanMemberElement>(_scroller.content, false);
                element.SetEnvironment(ownUserId, Role);
                element.SetCanVisit(OnVisitMember);
                element.SetPlaceVisible(false);
                element.SetCanChangeRoles(member.Role, OnMemberRoleChanged);
                // A remove action is offered only when the viewer's role can remove that member's
                // role.
                if (Role.CanRemove(member.Role))
                {
                    element.SetCanRemove(OnRemoveMember);
                }
                // The second argument is true only for the last row.
                element.Init(member, (index >= members.Count - 1));
                _members.Add(element);
            }
        }

        /// <summary>
        /// Does nothing when the user is not in the clan or the role would not change.
        /// </summary>
        private void OnMemberRoleChanged(string userId, ClanMemberRole newRole)
        {
            ClanMember currentMember;
            _clan.members.TryGetValue(userId, out currentMember);
            ClanMemberRole oldRole = ClanMemberRole.Create(currentMember);

            if (_clan.members.ContainsKey(userId) && oldRole != newRole)
            {
                string changingRole = newRole.ToString();
                int maxRoleCount;
                // A cap applies only to roles listed in maxRoles, counted by matching role
                // strings. Example: with a cap of 2 and two holders already, the dialog shows and
                // the row is reset.
                if(_logic.Defs.clan.maxRoles.TryGetValue(changingRole, out maxRoleCount))
                {
                    int existCount = _clan.members.Values.Count(member => member.role == changingRole);
                    if(existCount >= maxRoleCount)
                    {
                        SimpleDialog dialog = _guiManager.Show<SimpleDialog>(DisplayMode.Popup);
                        dialog.InitOkDialogWithArgs("clan_change_role_title", "clan_change_role_text", "close_button", maxRoleCount, Elravan.Locale.Locale.TryGet(changingRole));
                        for(int index = 0; index < _members.Count; index++)
                        {
                            ClanMemberElement element = _members[index];
                            if(element.Data.PlayerData.UserId == userId)
                            {
                                // Re-initialising the row with its existing data brings its
                                // displayed role back to the current one.
                                element.Init(element.Data, (index >= _members.Count - 1));
                                break;
                            }
                        }
                        return;
                    }
                }

                // During a war that is not a scout war, a member listed in heroes cannot get a
                // role for which CanRemoveCarrierHeroes(true) is false.
                if(_clan.war != null && !_clan.war.IsScout() && _clan.heroes != null && _clan.heroes.ContainsKey(userId) && !newRole.CanRemoveCarrierHeroes(true))
                {
                    SimpleDialog dialog = _guiManager.Show<SimpleDialog>(DisplayMode.Popup);
                    dialog.InitOkDialog("clan_change_role_title", "clan_change_role_unavailable_war", "close_button");
                    return;
                }

                // Only failures are handled here; no local data is changed before the server
                // answers.
                ServerCommandTask changeRoleTask = _logic.ServerCommands.ChangeClanMemberRole(userId, newRole.ToString());
                changeRoleTask.Error += OnClanCommandError;
            }
        }

        /// <summary>
        /// The clan dialog is closed before the map preview starts.
        /// </summary>
        private void OnVisitMember(string mapId)
        {
            CloseParentDialog();
            GameStateManager.MapVisitPreview(mapId);
        }

        /// <summary>
        /// After confirmation, a successful removal rebuilds the content through OnMemberChanged,
        /// whatever the member-map events do.
        /// </summary>
        private void OnRemoveMember(string userId)
        {
            SimpleDialog dialog = _guiManager.Show<SimpleDialog>(DisplayMode.Popup);
            dialog.InitYesNoDialog("clan_remove_member_warring_title", "clan_remove_member_warring_text", "yes_button", "no_button");
            dialog.OnYesCallback += delegate ()
            {
                ServerCommandTask removeTask = _logic.ServerCommands.RemoveClanMember(userId);
                removeTask.Complete += delegate (IProcessingTask processingTask)
                {
                    OnMemberChanged(userId, null);
                };
                removeTask.Error += OnClanCommandError;
            };
        }

        /// <summary>
        /// Reacts by message: ClanRemoved closes the dialog. The three requirement errors refetch
        /// the clan, re-initialise the dialog with a callback that opens the clans top, and switch
        /// to members. Any other message is ignored.
        /// </summary>
        private void OnClanCommandError(IProcessingTask task)
        {
            string errorMessage = task.Result.Message;
            if(errorMessage == "ClanRemoved")
            {
                CloseParentDialog();
            }
            else if(errorMessage == "MinLevel" || errorMessage == "MinRating" || errorMessage == "MaxMembers")
            {
                _dataCenter.ClanManager.GetClanInfo(_clan.id, false, delegate (ClanInfo info)
                {
                    _guiManager.TryGet<ClanInfoDialog>(delegate (ClanInfoDialog d)
                    {
                        d.Init(info.clanData, delegate ()
                        {
                            d.Close();
                            TopDialog.ShowClansTop(_guiManager);
                        }, 0);
                        d.OnMembersClicked();
                    });
                }, true);
            }
        }

        private void CloseParentDialog()
        {
            _guiManager.TryGet<ClanInfoDialog>(delegate (ClanInfoDialog d)
            {
                d.Close();
            });
        }

        private void OnDestroy()
        {
            CleanUp();
        }

        /// <summary>
        /// Each step checks for null, so it can run before the first Init, on re-init and again on
        /// destroy. _clan and _guiManager keep their values, so a second run repeats their
        /// removals, which are no-ops.
        /// </summary>
        private void CleanUp()
        {
            // Destroys every content child and resets _requestsGroup before the loads are stopped.
            ClearContent();

            if (_infoRequest != null)
            {
                _infoRequest.Stop();
                _infoRequest = null;
            }

            if (_taskQueue != null)
            {
                _taskQueue.StopImmediately();
                _taskQueue = null;
            }

            if (_logic != null)
            {
                _logic.Data.self.clanRequestIdChanged -= OnClanRequestIdChangedWhileJoining;
                _logic.Data.self.clanRequestIdChanged -= OnClanRequestIdChangedWhileWithdrawing;
                _logic = null;
            }

            if (_clan != null)
            {
                _clan.members.ItemChanged -= this.OnMemberChanged;
                foreach (KeyValuePair<string, ClanMember> member in _clan.members)
                {
                    member.Value.roleChanged -= OnClanMemberRoleChanged;
                }
            }

            if (_guiManager != null)
            {
                this._guiManager.TopChanged -= OnTopChanged;
            }
        }
    }
}
