/*
 * Shows the clan leaderboard in a carousel with a global and a regional tab, and opens a clan's
 * info dialog when a row is clicked. Init stores its environment and, only the first time, groups
 * the two tab buttons and listens for tab changes. Each tab change clears the list, stops
 * outstanding requests and starts a new top request, whose completion numbers the entries and
 * builds a fresh carousel. One top request and one clan info request are tracked at a time, and
 * Dispose stops both and detaches from the group.
 */
using Elravan.Gui;
using lanvetor.rambo.clanData;
using lanvetor.rambo.defData;
using Rambo;
using Rambo.Clans;
using Rambo.Clans.Data;
using Rambo.Gui;
using Rambo.Gui.Carousel;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Elravan.Server;
using Rambo.Models;

namespace Rambo.Gui.Controllers.Clans
{
    public class ClansRatingList : MonoBehaviour, IDisposable, ICarouselFactory<TopClanData>
    {
        [SerializeField]
        private TopClanElement _clanFramePrefab;

        [SerializeField]
        private CarouselVerticalScroller _scroller;

        [SerializeField]
        private TopButton _globalTopButton;

        [SerializeField]
        private TopButton _regionalTopButton;

        private Carousel<TopClanData> _carousel;

        private ClansTopRequest _clansTopRequest;

        private string _clanInfoRequestClanId;

        private bool _showRatingChanges;

        private ClanDef _defs;

        private GuiManager _guiManager;

        private string _clanId;

        private string _region;

        private SelectableGroup _group;

        private DataCenter _dataCenter;

        public ClansRatingList()
        {
        }

        public ICarouselItem<TopClanData> Create()
        {
            TopClanElement topClanElement = this._clanFramePrefab.gameObject.InstantiateInParent<TopClanElement>(this._scroller.Content, false);
            // Every row shares the viewer's clan id, the definitions and the rating-change flag
            // set in Init, and reports clicks to OnClanClicked.
            topClanElement.InitEnvironment(this._clanId, this._defs, this._showRatingChanges, new Action<ClanDataBase>(this.OnClanClicked));
            return topClanElement;
        }

        public void Dispose()
        {
            this.DisposeClanInfoRequest();
            this.DisposeClanListRequest();
            this._defs = null;
            if (this._group != null)
            {
                this._group.Changed -= new Action<ISelectable>(this.OnRegionChanged);
                this._group = null;
            }
        }

        public void Init(string clanId, string region, ClanDef defs, List<ClanDataBase> top, bool showRatingChanges, DataCenter dataCenter, GuiManager guiManager)
        {
            this._clanId = clanId;
            this._defs = defs;
            this._guiManager = guiManager;
            this._showRatingChanges = showRatingChanges;
            // The region code "ZZ" is shown as N/A, and that same text is what the regional
            // request later sends.
            this._region = (!(region == "ZZ") ? region : "N/A");
            this._dataCenter = dataCenter;
            this._regionalTopButton.SetText(Elravan.Locale.Locale.TryGet("top_regional_button", new object[] { this._region }));
            // The group is built once, so a second Init neither adds the buttons again nor
            // attaches a second handler.
            if (this._group == null)
            {
                this._group = new SelectableGroup();
                this._group.Add(new ISelectable[] { this._globalTopButton, this._regionalTopButton });
                this._group.Changed += new Action<ISelectable>(this.OnRegionChanged);
            }
            this._group.Select(0);
        }

        private void DisposeClanListRequest()
        {
            if (this._clansTopRequest != null)
            {
                this._clansTopRequest.Stop();
                this._clansTopRequest = null;
            }
        }

        private void DisposeClanInfoRequest()
        {
            if (this._clanInfoRequestClanId != null)
            {
                this._dataCenter.ClanManager.StopRequestClanInfo(this._clanInfoRequestClanId);
                this._clanInfoRequestClanId = null;
            }
        }

        private void OnRegionChanged(ISelectable topButton)
        {
            this._scroller.Clear();
            this.DisposeClanInfoRequest();
            this.DisposeClanListRequest();
            // Only the regional button passes the region; the global one passes null.
            this._clansTopRequest = new ClansTopRequest((topButton != this._regionalTopButton ? null : this._region));
            ClansTopRequest request = this._clansTopRequest;
            // Entries are read before DisposeClanListRequest, which nulls the field they come
            // from.
            request.Complete = (Action<HttpRequest>)Delegate.Combine(request.Complete, new Action<HttpRequest>((HttpRequest _) => {
                List<ClanDataBase> entries = this._clansTopRequest.Entries;
                this.DisposeClanListRequest();
                this.OnClansReceived(entries);
            }));
            this._clansTopRequest.Start();
        }

        private void OnClansReceived(List<ClanDataBase> entries)
        {
            List<TopClanData> topClanDatas = new List<TopClanData>();
            for (int i = 0; i < entries.Count; i++)
            {
                // Ranks are one-based: the first entry gets 1.
                topClanDatas.Add(new TopClanData(entries[i], i + 1));
            }
            // A new carousel is built for each load, over the scroller cleared when the tab
            // changed.
            this._carousel = new Carousel<TopClanData>(this._scroller, this, null);
            this._carousel.Init(topClanDatas);
        }

        private void OnClanClicked(ClanDataBase clan)
        {
            // Any earlier info request is stopped, so only the clan clicked last is tracked.
            this.DisposeClanInfoRequest();
            this._clanInfoRequestClanId = clan.id;
            // The id is cleared before the dialog opens, so a later click starts cleanly.
            this._dataCenter.ClanManager.GetClanInfo(this._clanInfoRequestClanId, false, (ClanInfoManager.ClanInfo info) => {
                this.DisposeClanInfoRequest();
                this.OnClanInfoReceived(info.clanData);
            }, false);
        }

        private void OnClanInfoReceived(ClanDataBase clan)
        {
            // Null clan data is treated as a removed clan and shows an error dialog instead.
            if (clan != null)
            {
                ClanInfoDialog clanInfoDialog = this._guiManager.Show<ClanInfoDialog>(DisplayMode.ClanInfo, true);
                // The info dialog's callback reopens the clans top and then closes the info
                // dialog.
                clanInfoDialog.Init(clan, () => {
                    TopDialog.ShowClansTop(this._guiManager);
                    clanInfoDialog.Close();
                }, 0);
                return;
            }
            SimpleDialog simpleDialog = this._guiManager.Show<SimpleDialog>(DisplayMode.Independent, true);
            simpleDialog.InitOkDialog("error_title", "clan_command_error_ClanRemoved", "close_button");
        }
    }
}
