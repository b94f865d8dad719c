/*
 * Shows a searchable, filterable list of clans in a carousel and opens a clan's details when one
 * is clicked. Init sets the labels, hooks the input handler, sets _isInited and fires the first
 * RequestClanList. A search click, clearing the field and either toggle also call RequestClanList.
 * Each request first clears the scroller and stops any pending list or clan-info request, so only
 * the newest of each is tracked in _clanListRequest and _clanInfoRequestClanId. On completion the
 * results may be cut to clans with free slots, the player's requested clan is put first and the
 * rest are sorted by exp, and a new Carousel is built with this object as its item factory.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Elravan.Locale;
using Elravan.Gui;
using Elravan.Server;
using Elravan.SharedLogic;
using Elravan.Utils;

using Rambo.Clans;
using Rambo.Gui.Carousel;
using Rambo.Gui.Controllers.Clans;
using Rambo.Gui.Controllers.Elements;
using Rambo.Models;
using Rambo.SharedLogic;

using lanvetor;
using lanvetor.rambo.clanData;
using lanvetor.rambo.gameData;

using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui
{
  class ClanSearchContent : MonoBehaviour, IDisposable, ICarouselFactory<ClanDataBase>
  {
    [SerializeField] private ClanElement _allianceItemPrefab;

    [SerializeField] private CustomInputField _allianceField;
    [SerializeField] private Button _searchButton;

    [SerializeField] private Text _searchButtonLabel;
    [SerializeField] private Text _bottomText;

    [SerializeField] private Toggle _onlyOpenToggle;
    [SerializeField] private Text _toggleOpenLabel;

    [SerializeField] private Toggle _onlyAvailableToggle;
    [SerializeField] private Text _toggleAvailableLabel;

    [SerializeField] private Text _noClansLabels;

    [SerializeField] private CarouselVerticalScroller _scroller;
    
    private Carousel<ClanDataBase> _carousel;

    private ISharedLogic _logic;
    private DataCenter _dataCenter;
    private GuiManager _guiManager;

    private ClanListRequest _clanListRequest;

    private string _clanInfoRequestClanId;

    private bool _isInited;

    /// <summary>
    /// Carousel factory callback: each item is instantiated under the scroller content and receives
    /// the player's current clan request id, the player model, the defs and OnClanClicked, so item
    /// clicks come back here.
    /// </summary>
    public ICarouselItem<ClanDataBase> Create()
    {
      var item = _allianceItemPrefab.gameObject.InstantiateInParent<ClanElement>(_scroller.Content, false);

      item.InitEnvironment(_logic.Data.self.clanRequestId, _dataCenter.PlayerModel, _logic.Defs, OnClanClicked);

      return item;
    }

    /// <summary>
    /// Only sets the toggle states; this method sends no request itself.
    /// </summary>
    public void SetDefaultFilters(bool showOnlyOpen, bool showOnlyAvailable)
    {
      _onlyOpenToggle.isOn = showOnlyOpen;
      _onlyAvailableToggle.isOn = showOnlyAvailable;
    }

    public void Init(ISharedLogic logic, DataCenter dataCenter, GuiManager guiManager)
    {
      _logic = logic;
      _dataCenter = dataCenter;
      _guiManager = guiManager;

      _bottomText.text = Locale.TryGet("clan_search_hint");

      _allianceField.Placeholder = Locale.TryGet("clan_placeholder");
      // Removing before adding keeps repeated Init calls from subscribing OnChanged twice.
      _allianceField.Changed -= OnChanged;
      _allianceField.Changed += OnChanged;

      _searchButtonLabel.text = Locale.TryGet("search_button");
      _searchButton.interactable = false;

      _allianceField.Text = string.Empty;

      _toggleOpenLabel.text = Locale.TryGet("clan_onlyopen_toggle");
      _toggleAvailableLabel.text = Locale.TryGet("clan_onlyavailable_toggle");

      // Until this flag is set, RequestClanList returns at once, so toggle or field callbacks that
      // arrive before Init do nothing.
      _isInited = true;

      RequestClanList();
    }

    /// <summary>
    /// showHints only matters when the result is empty: OnClansReceived then pulses whichever
    /// filter toggles are on.
    /// </summary>
    private void RequestClanList(bool showHints = false)
    {
      if (!_isInited)
        return;

      // Stops earlier list and clan-info requests so only this query is tracked.
      _scroller.Clear();
      DisposeClanInfoRequest();
      DisposeClanListRequest();

      int? clanLevel = null;
      int? clanRating = null;
      // Level and rating are sent only when "only available" is on; otherwise both stay null.
      if (_onlyAvailableToggle.isOn)
      {
        clanLevel = _logic.Queries.GetLevel(_logic.Data.self.player.exp.Value);
        clanRating = _logic.Data.self.player.rating;
      }

      _clanListRequest = new ClanListRequest(ClanName,
        _onlyOpenToggle.isOn,
        clanLevel,
        clanRating,
        _logic.Data.self.player.region);

      _clanListRequest.Complete += delegate
      {
        List<ClanDataBase> entries = _clanListRequest.Entries;

        // The free-slot check runs locally on the reply and reads the toggle at completion time;
        // with maxMembers 30, a clan with 30 members is dropped and one with 29 is kept.
        if (_onlyAvailableToggle.isOn)
        {
          entries = entries.Where(clan => clan.members.Count < _logic.Defs.clan.maxMembers)
            .ToList();
        }

        DisposeClanListRequest();
        OnClansReceived(entries, showHints);
      };

      _clanListRequest.Start();
    }

    private void DisposeClanListRequest()
    {
      if (_clanListRequest != null)
      {
        _clanListRequest.Stop();
        _clanListRequest = null;
      }
    }

    private void DisposeClanInfoRequest()
    {
      if (_clanInfoRequestClanId != null)
      {
        _dataCenter.ClanManager.StopRequestClanInfo(_clanInfoRequestClanId);
        _clanInfoRequestClanId = null;
      }
    }

    /// <summary>
    /// Lower-cases and trims non-empty text, so "  Wolves " becomes "wolves". Null or empty text is
    /// returned unchanged.
    /// </summary>
    private string ClanName
    {
      get
      {
        string name = _allianceField.Text;
        if (!string.IsNullOrEmpty(name))
        {
          name = name.ToLower().Trim();
        }
        return name;
      }
    }

    /// <summary>
    /// The toggle states are captured now, so the ClanDialog reopened after the info dialog uses
    /// the filters as they were at the click. The id is stored so RequestClanList or Dispose can
    /// stop this request.
    /// </summary>
    private void OnClanClicked(ClanDataBase clan)
    {
      bool onlyOpen = _onlyOpenToggle.isOn;
      bool onlyAvailable = _onlyAvailableToggle.isOn;

      _clanInfoRequestClanId = clan.id;

      _dataCenter.ClanManager.GetClanInfo(
        _clanInfoRequestClanId, 
        false, 
        (ClanInfoManager.ClanInfo info) =>
        {
          DisposeClanInfoRequest();

          OnClanInfoReceived(info.clanData, onlyOpen, onlyAvailable);
        },
        true);
    }

    private void OnClanInfoReceived(ClanDataBase clan, bool onlyOpen, bool onlyAvailable)
    {
      var clanInfoDialog = _guiManager.Show<ClanInfoDialog>(DisplayMode.Fullscreen);

      // Closing the info dialog reopens ClanDialog with the filters captured at click time.
      clanInfoDialog.Init(clan, delegate
        {
          _guiManager.Close(clanInfoDialog);
          _guiManager.Show<ClanDialog>(DisplayMode.Fixed).Init(0, onlyOpen, onlyAvailable);
        });
    }

    public void OnSearchClicked()
    {
      // Whitespace-only input such as "   " trims to "" in ClanName and returns here without
      // searching.
      if (string.IsNullOrEmpty(ClanName))
      {
        return;
      }

      StopAllCoroutines();

      RequestClanList(true);
    }

    /// <summary>
    /// Remembers whether the field held text, so clearing it reloads the unfiltered list once, on
    /// the change from text to empty.
    /// </summary>
    private bool _isSearchNameEmpty = true;
    public void OnChanged(string text)
    {
      // Only leading spaces are stripped: "  ab" becomes "ab" and is written back into the field,
      // and "   " counts as empty.
      string str = text.TrimStart(' ');

      if (!string.IsNullOrEmpty(str))
      {
        _searchButton.interactable = true;
        _isSearchNameEmpty = false;
      }
      else
      {
        if(!_isSearchNameEmpty)
          RequestClanList();
        
        _isSearchNameEmpty = true;
        _searchButton.interactable = false;
      }

      _allianceField.Text = str;
    }

    public void OnOnlyOpenToggleChanged()
    {
      RequestClanList();
    }

    public void OnOnlyAvailableToggleChanged()
    {
      RequestClanList();
    }

    /// <summary>
    /// The "no clans" label is shown exactly when the list is empty.
    /// </summary>
    private void OnClansReceived(List<ClanDataBase> entries, bool showHints)
    {
      _noClansLabels.gameObject.SetActive(entries.Count == 0);

      if(entries.Count > 0)
      {
        var sortedEntries = new List<ClanDataBase>();
        // At most one entry, the clan the player has requested to join, is moved to the front. For
        // example, with request id B and entries A(exp 5), B(exp 1), C(exp 9), the result is B, C,
        // A.
        foreach(ClanDataBase entry in entries)
        {
          if(entry.id == _logic.Data.self.clanRequestId)
          {
            sortedEntries.Add(entry);
            entries.Remove(entry);
            break;
          }
        }

        // List.Sort is not stable, so clans with equal exp have no guaranteed order.
        entries.Sort(CompareClans);
        sortedEntries.AddRange(entries);

        // A new Carousel is built for every non-empty result, using Create above for its items.
        _carousel = new Carousel<ClanDataBase>(_scroller, this);
        _carousel.Init(sortedEntries);
      }
      else if (showHints)
      {
        // Pulses only the toggles that are on, since those are the filters that can hide results.
        if (_onlyOpenToggle.isOn)
          Pulse(_onlyOpenToggle.gameObject);

        if (_onlyAvailableToggle.isOn)
          Pulse(_onlyAvailableToggle.gameObject);
      }
    }

    /// <summary>
    /// Orders by exp descending: the clan with higher exp gets -1 and so comes first.
    /// </summary>
    private int CompareClans(ClanDataBase clan1, ClanDataBase clan2)
    {
      if (clan1.exp > clan2.exp)
      {
        return -1;
      }
      if (clan1.exp < clan2.exp)
      {
        return 1;
      }
      return 0;
    }

    private void Pulse(GameObject go)
    {
      // Looks on the toggle and its children for an Animator and plays its "Exclaim" state. A
      // missing Animator only logs a warning.
      var anim = go.GetComponentInChildren<Animator>();
      if (anim != null)
      {
        anim.Play("Exclaim");  
      }
      else
      {
        Debug.LogWarning("Animator should be defined to play animation");
      }
    }

    public void Dispose()
    {
      DisposeClanInfoRequest();
      DisposeClanListRequest(); 
    }
  }
}
