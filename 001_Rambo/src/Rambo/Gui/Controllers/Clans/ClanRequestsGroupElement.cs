using System;
using System.Collections;
using System.Collections.Generic;

using Elravan.Locale;
using Rambo.Clans.Data;
using Rambo.Models;

using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Clans
{
  /// <summary>
  /// Foldout listing join requests; each accept or decline goes to the clan manager and removes its
  /// row.
  /// </summary>
  public class ClanRequestsGroupElement : MonoBehaviour
  {
    public event Action Expand;
    public event Action Collapse;

    [SerializeField] private ClanRequestElement _clanRequestPrefab;
    [SerializeField] private float _topPadding = 10;
    [SerializeField] private float _bottomPadding = 10;
    [SerializeField] private Text _requestsFoldoutLabel;
    [SerializeField] private RectTransform _arrow;
    [SerializeField] private VerticalLayoutGroup _requestsContainer;
    [SerializeField] private LayoutElement _layoutElement;

    private readonly List<ClanRequestElement> _requests = new List<ClanRequestElement>();

    private ClanManager _clanManager;

    private bool _canAcceptRequests = true;
    private bool _opened;
    private Action<string> _visitCallback;

    /// <summary>
    /// Pushed to every row so accept buttons disable together, for example while the clan is full.
    /// </summary>
    public bool CanAcceptRequests
    {
      set
      {
        if (_canAcceptRequests == value)
          return;
        
        _canAcceptRequests = value;
        foreach (var request in _requests)
        {
          request.Acceptable = _canAcceptRequests; 
        }
      }
    }

    public Vector2 GetSize()
    {
      return new Vector2(_layoutElement.preferredWidth, _layoutElement.preferredHeight);
    }
    
    public void Init(Dictionary<string, ClanRequesterData> requests, ClanManager clanManager, Action<string> visitCallback)
    {
      _visitCallback = visitCallback;
      // Rows from an earlier Init are only dropped from the list here, not destroyed.
      _requests.Clear();
      _clanManager = clanManager;
      _requestsFoldoutLabel.text = Locale.TryGet("clan_requests", requests.Count);
      foreach (var kvp in requests)
      {
        var request = _clanRequestPrefab.gameObject.InstantiateInParent<ClanRequestElement>(_requestsContainer.transform, false);
        // Visit must be hooked before the row's Init, which decides whether to offer the visit
        // button.
        request.Visit += OnVisit;
        request.Init(kvp.Value);
        // Set after Init so the row shows the group's current accept state.
        request.Acceptable = _canAcceptRequests;
        request.Accept += OnAccepted;
        request.Decline += OnDeclined;
        _requests.Add(request);
      }
      
      (_requestsContainer.transform as RectTransform).anchoredPosition = new Vector2(0, -_topPadding);
      // Keeps the current fold state, so a refill while open stays visible.
      _requestsContainer.gameObject.SetActive(_opened);
    }

    public void OnRequestsFoldoutClicked()
    {
      _opened = !_opened;

      _requestsContainer.gameObject.SetActive(_opened);
      _arrow.localScale = new Vector3(1, _opened ? -1 : 1, 1);

      if (!_opened)
      {
        _layoutElement.preferredHeight = _layoutElement.minHeight;
        if (Collapse != null)
        {
          Collapse();
        }
      }
      else
      {
        StartCoroutine(OnFrameEnded(true));
      }
    }

    private IEnumerator OnFrameEnded(bool afterExpand = false)
    {
      yield return new WaitForEndOfFrame();

      // Measured after the frame ends so the layout group has recalculated its preferred height.
      _layoutElement.preferredHeight = _requestsContainer.preferredHeight + _topPadding + _bottomPadding;
      
      if (afterExpand && Expand != null)
      {
        Expand();
      }
    }

    private void OnAccepted(ClanRequestElement item)
    {
      _clanManager.AcceptClanRequest(item.Data.PlayerData.UserId);
      RemoveRequestView(item);
    }

    private void OnDeclined(ClanRequestElement item)
    {
      _clanManager.RejectClanRequest(item.Data.PlayerData.UserId);
      RemoveRequestView(item);
    }

    private void OnVisit(string mapId)
    {
      if (_visitCallback != null)
      {
        _visitCallback(mapId);
      }
    }

    private void RemoveRequestView(ClanRequestElement item)
    {
      // Removing the last remaining row destroys the whole group instead of leaving an empty
      // foldout.
      if (_requestsContainer.transform.childCount <= 1)
      {
        Destroy(gameObject);
      }
      else
      { 
        _requests.Remove(item);
        _requestsFoldoutLabel.text = Locale.TryGet("clan_requests", _requests.Count);
        Destroy(item.gameObject);
        // No Expand event here; the height only shrinks to fit the remaining rows.
        StartCoroutine(OnFrameEnded(false));
      }
    }

    void OnDestroy()
    { 
      Expand = null;
      Collapse = null;
      _clanManager = null;
      _visitCallback = null;
    }
  }
}
