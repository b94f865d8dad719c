/*
 * Shows one pending request to join a clan: the requester's name, league icon, level, rating and a
 * message icon, with Accept and Decline events and an optional "Visit" button in a tooltip. Init
 * decides whether the tooltip is enabled from the Visit subscribers present at that moment, so
 * listeners must attach before Init. The tooltip's content is built when the tooltip is created,
 * and the buttons are re-evaluated at that point. OnDestroy drops all subscribers.
 */
using System;
using System.Collections.Generic;
using Elravan.Locale;
using Rambo.Utils;
using Rambo.Utils.GuiEffect;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Clans
{
  public class ClanRequestElement : MonoBehaviour
  {
    public event Action<ClanRequestElement> Accept;
    public event Action<ClanRequestElement> Decline;
    public event Action<string> Visit;

    [SerializeField] private Text _name;
    [SerializeField] private Text _level;
    [SerializeField] private Text _rating;
    [SerializeField] private Image _league;
    [SerializeField] private Button _acceptButton;
    [SerializeField] private Image _messageIcon;
    [SerializeField] private Sprite[] _leagueIcons;
    [SerializeField] private ButtonHelpTooltip _tooltip;

    /// <summary>
    /// Starts true to match an enabled button. The setter ignores a repeated value, so the effects
    /// apply only on a real change.
    /// </summary>
    private bool _acceptable = true;

    public RectTransform Rect { get { return transform as RectTransform; } }

    public Rambo.Clans.Data.ClanRequesterData Data { get; private set; }

    /// <summary>
    /// Write-only. False disables and desaturates the accept button, and true resets its look.
    /// OnAcceptClicked also checks the flag.
    /// </summary>
    public bool Acceptable
    {
      set
      {
        if (value == _acceptable)
        {
          return;
        }
        
        _acceptable = value;

        _acceptButton.interactable = _acceptable;

        if (_acceptable)
        {
          GuiEffect.Reset(_acceptButton.gameObject);
        }
        else
        {
          GuiEffect.Desaturate(_acceptButton.gameObject, true);
        }
      }
    }

    public void Init(Rambo.Clans.Data.ClanRequesterData data)
    {
      Data = data;
      _name.text = data.PlayerData.Name;
      _messageIcon.gameObject.SetActive(!string.IsNullOrEmpty(data.Message));
      // The league number is used directly as the sprite index. An out-of-range league logs an
      // error and leaves the sprite unchanged.
      if (data.PlayerData.League < _leagueIcons.Length)
      {
        _league.sprite = _leagueIcons[data.PlayerData.League];
      }
      else
      {
        Debug.LogError("image not found for league: " + data.PlayerData.League);
      }

      _league.SetNativeSize();
      // The stored level is shown plus one, so a stored 0 displays as 1.
      _level.text = Locale.TryGet("lvl_formatted", data.PlayerData.Level + 1);
      _rating.text = Formatter.SplitNumber(data.PlayerData.Rating);
      CreateButtons();
    }

    public void Clear()
    {
    }

    public void OnDeclineClicked()
    {
      if (Decline != null)
      {
        Decline(this);
      }
    }

    public void OnAcceptClicked()
    {
      if (_acceptable && Accept != null)
      {
        Accept(this);
      }
    }

    private void OnDestroy()
    {
      Accept = null;
      Decline = null;
      Visit = null;
    }

    private void CreateButtons()
    {
      var buttons = GetTooltipButtons();
      // The tooltip is enabled only if at least one button exists. Otherwise it is switched off.
      if (buttons.Count > 0)
      {
        _tooltip.OnTooltipCreated += OnTooltipCreated;
      }
      else
      {
        _tooltip.enabled = false;
      }
    }

    private List<Gui.Data.ButtonCallbackEntry> GetTooltipButtons()
    {
      var list = new List<Gui.Data.ButtonCallbackEntry>();
      // A Visit button is offered only when something listens to Visit and the requester has a map
      // id. Its callback closes the tooltip and checks Visit again, because OnDestroy may have
      // cleared the subscribers.
      if (Visit != null && !string.IsNullOrEmpty(Data.PlayerData.MapId))
      {
        list.Add(new Gui.Data.ButtonCallbackEntry(Locale.TryGet("chat_button_visit"),
          () =>
          {
            _tooltip.Close();
            if (Visit != null)
            {
              Visit(Data.PlayerData.MapId);
            }
          }));
      }

      return list;
    }

    private void OnTooltipCreated(HelpTooltip tooltip)
    {
      // Rebuilds the button list at creation time instead of reusing the one from Init.
      tooltip.GetTooltipBehaviour<ClanMemberTooltip>().Init(Data.PlayerData.Name, Data.Message, GetTooltipButtons());
    }
  }
}
