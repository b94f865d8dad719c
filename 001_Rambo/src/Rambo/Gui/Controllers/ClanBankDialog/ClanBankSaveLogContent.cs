/*
 * Donation log panel. Init requests the clan donate top, and the history tab lists every donate
 * log entry newest first. Each entry becomes one DonateHistoryElement, instantiated directly into
 * the container rather than through a carousel. A row shows the donor's name from the loaded top
 * list, the time since the entry and its resources, padded to a fixed set of four.
 */
using Elravan.Common;
using Rambo.Clans.Data;
using Rambo.Models;
using Rambo.SharedLogic;
using Rambo.Social;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Rambo.Gui.Controllers.ClanBankDialog
{
    public class ClanBankSaveLogContent : ClanBankLogContent
    {
        [SerializeField]
        DonateHistoryElement _historyElementPrefab;

        public override void Init(ISharedLogic sharedLogic, DataCenter dataCenter, PlayerInfoManager playerInfoManager)
        {
            base.Init(sharedLogic, dataCenter, playerInfoManager);

            // Must run after base.Init, which stores the player info manager used here;
            // OnDataLoaded receives the result.
            _taskQueue = _playerInfoManager.GetClanDonateTop(dataCenter.ClanManager.ConsumeNeedUpdateDonateTop(), OnDataLoaded);
        }

        [EventHandler]
        protected override void OnHistoryTab()
        {
            CleanUp();

            if (_logic.Clan.donateLogs == null)
                return;

            List<lanvetor.rambo.clanData.DonateLog> logs = _logic.Clan.donateLogs.ToList();
            // Newest first: larger time sorts earlier. Times are compared directly, so any gap
            // between two entries is ordered correctly.
            logs.Sort((a, b) => b.time.CompareTo(a.time));

            foreach (lanvetor.rambo.clanData.DonateLog log in logs)
            {
                // Names come from the loaded top list; a log user missing from it is logged and
                // gets no row.
                ClanBankTopMemberData data = _topListData.FirstOrDefault(topData => topData.UserId == log.userId);
                if (data == null)
                {
                    Debug.LogWarning("no data for user" + log.userId);
                    continue;
                }

                DonateHistoryElement element = _historyElementPrefab.gameObject.InstantiateInParent<DonateHistoryElement>(_container);
                // The elapsed time is the provider's current time minus the entry time.
                element.Init(data.Name, (long)(_logic.TimeProvider.GetTime() - log.time), GetResources(log));
            }
        }

        PlayerResources GetResources(lanvetor.rambo.clanData.DonateLog log)
        {
            // Missing keys are added to the log's own dictionary, not a copy, so the log keeps
            // them afterward: {wood: 5} becomes bucks 0, wood 5, stone 0, iron 0.
            Dictionary<string, int> data = log.resources;

            // if not all resources in the logs
            string[] allResources = new[] { "bucks", "wood", "stone", "iron" };
            foreach (string resource in allResources)
            {
                if (data.ContainsKey(resource) == false)
                {
                    data[resource] = 0;
                }
            }

            return PlayerResources.Create(data);
        }
    }
}
