/*
 * Shows a collapsible summary of a clan war between the player's clan and an enemy clan: weighted
 * war points with a proportional bar, the stage header and remaining-time countdown, names and
 * logos, attacks left, and points each side can still win. Init must run first; it stores the
 * clans and logic, hooks the roller's expand and collapse events, and fills every view in one
 * pass, so nothing updates until Init runs again. The roller events switch the content's
 * visibility, input blocking, logo visibility and the roll icon's flip. Clicking the enemy clan
 * opens a tooltip. The panel keeps that tooltip in a field so that the tooltip's close callback or
 * Dispose can destroy it. GotoClick and EnemyWatch hand the remaining actions to subscribers.
 */
using System;
using System.Linq;
using Elravan.Locale;
using Rambo.Clans;
using Rambo.Gui.Controllers.Clans;
using Rambo.SharedLogic;
using Rambo.Utils;
using lanvetor.rambo.clanData;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
  public class ClanWarPanel : MonoBehaviour, IDisposable
  {
    [SerializeField]
    private int _collapsedHeight;
    [SerializeField]
    private PanelRoller _roller;
    [SerializeField]
    private Text _header;
    [SerializeField]
    private Text _subheader;
    [SerializeField]
    private GameObject _progressBar;
    [SerializeField]
    private Text _ownWarPoints;
    [SerializeField]
    private Text _enemyWarPoints;
    [SerializeField]
    private RectTransform _barFront;
    [SerializeField]
    private RectTransform _barBack;
    [SerializeField]
    private Text _ownClanName;
    [SerializeField]
    private Text _enemyClanName;
    [SerializeField]
    private ClanLogoRenderer _ownClanLogo;
    [SerializeField]
    private ClanLogoRenderer _enemyClanLogo;
    [SerializeField]
    private GameObject _attacksRemainRow;
    [SerializeField]
    private Text _ownAttacksRemain;
    [SerializeField]
    private Text _enemyAttacksRemain;
    [SerializeField]
    private GameObject _winsAvailableRow;
    [SerializeField]
    private Text _ownWinsAvailable;
    [SerializeField]
    private Text _enemyWinsAvailable;
    [SerializeField]
    private RectTransform _rollButtonIcon;
    [SerializeField]
    private VerticalLayoutGroup _content;
    [SerializeField]
    private CanvasGroup _contentCanvasGroup;
    [SerializeField]
    private Text _gotoButtonLabel;
    [SerializeField]
    private ButtonHelpTooltip _enemyClanTooltip;
    private ClanData _ownClan;
    private ClanDataBase _enemyClan;
    private ISharedLogic _logic;
    [SerializeField]
    private TimeProgressBar _remainingTimeProgress;
    private HelpTooltip _tooltip;

    public event Action GotoClick;
    public event Action EnemyWatch;

    #region Render

    public void Init(ClanData ownClan,
      ClanDataBase enemyClan,
      ISharedLogic logic)
    {
      _logic = logic;
      // The collapsed height is the serialized value. The expanded height is recomputed from the
      // content's preferred height on each request, so it follows rows that are shown or hidden.
      _roller.Init(() => _collapsedHeight, () =>
      {
        _content.CalculateLayoutInputVertical();
        return _content.preferredHeight;
      });
      _roller.Expanding += OnExpanding;
      _roller.Expanded += OnExpanded;
      _roller.Collapsing += OnCollapsing;
      _roller.Collapsed += OnCollapsed;

      _ownClan = ownClan;
      _enemyClan = enemyClan;

      // Shown points are raw points times the multiplier, truncated by the int cast. For example,
      // 37 × 1.5 = 55.5 is shown as 55.
      var ownWinPoints = (int) (_ownClan.war.points * _ownClan.war.multiplier);
      var enWinPoints = (int) (enemyClan.war.points * enemyClan.war.multiplier);
      _ownWarPoints.text = ownWinPoints.ToString();
      _enemyWarPoints.text = enWinPoints.ToString();

      // This is the own clan's share of the combined points. For example, 30 against 10 gives
      // 0.75. When both sides have zero it is 0.5, which fills the bar halfway and avoids dividing
      // 0 by 0.
      var winsFraction = ownWinPoints == 0 && enWinPoints == 0 ? 0.5f : (float) (ownWinPoints) / (ownWinPoints + enWinPoints);
      // The back bar's width counts as the full bar, and the front bar is scaled to that fraction
      // of it.
      _barFront.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, _barBack.sizeDelta.x * winsFraction);

      _header.text = Locale.TryGet("clan_war_day_header", Locale.TryGet(_ownClan.war.stage));
      // During the scout stage only the subheader is shown. The points bar, the attacks row and
      // the wins row are hidden.
      var isScout = _ownClan.war.IsScout();
      _subheader.gameObject.SetActive(isScout);
      _progressBar.SetActive(!isScout);
      _attacksRemainRow.SetActive(!isScout);
      _winsAvailableRow.SetActive(!isScout);
      // The stage duration is read for the stage of _logic.Clan rather than _ownClan. Elapsed time
      // is the duration minus the time left. For example, a duration of 100 with 30 remaining
      // starts the tick at 70.
      var remainningTime = _ownClan.war.stageEndTime - _logic.TimeProvider.GetTime();
      var curStage = _logic.Clan.war.stage;
      var curStageTime = _logic.Defs.clan.war.stages[curStage].duration;
      _remainingTimeProgress.SetFormat(Locale.TryGet("clan_war_time_remain"));
      _remainingTimeProgress.StartTick((long)curStageTime, (long)(curStageTime - remainningTime));

      _ownClanName.text = _ownClan.name;
      _ownClanLogo.Init(new ClanLogo(_ownClan.logo), _logic.Defs.clan);
      // Sums each member's attacks left at the current stage index. A member with no attacksLeft
      // collection counts as 0.
      _ownAttacksRemain.text = _ownClan.war.members.Values.Sum(member => member.attacksLeft == null ? 0 : member.attacksLeft[logic.Clan.war.stage]).ToString();
      _enemyAttacksRemain.text = enemyClan.war.members.Values.Sum(member => member.attacksLeft == null ? 0 : member.attacksLeft[logic.Clan.war.stage]).ToString();
      _enemyClanName.text = enemyClan.name;
      _enemyClanLogo.Init(new ClanLogo(enemyClan.logo), _logic.Defs.clan);

      var winPoints = _logic.Defs.clan.war.winPoints;
      // A member is worth the winPoints entries from index winsCount onward, and a null winsCount
      // counts as 0. For example, winPoints [3, 2, 1] with winsCount 1 gives 2 + 1 = 3.
      Func<ClanWarMember, int> pointsForWins = member => winPoints.Skip(member.winsCount ?? 0).Sum();
      // The own side can still win points from enemy members, plus carrier points for the enemy
      // carrier health divided by 100 and truncated (2550 becomes 25). The enemy total mirrors
      // this.
      int ownWinsAvailable = enemyClan.war.members.Values.Sum(pointsForWins)
                             + _logic.Queries.CalcPointsForCarrierDamage((int) (_ownClan.war.enemyCarrierHealth / 100f));
      int enWinsAvailable = _ownClan.war.members.Values.Sum(pointsForWins)
                            + _logic.Queries.CalcPointsForCarrierDamage((int) (enemyClan.war.enemyCarrierHealth / 100f));
      _ownWinsAvailable.text = ownWinsAvailable.ToString();
      _enemyWinsAvailable.text = enWinsAvailable.ToString();

      // Logo visibility starts out matching the roller's current state, since the roller events
      // only fire on later changes.
      ShowLogos(_roller.IsExpanded);

      _enemyClanTooltip.OnTooltipCreated += OnEnemyClanClicked;
    }

    public void SetGotoButtonLabel(string label) { _gotoButtonLabel.text = label; }

    public void OnGotoCarrierClicked()
    {
      if (GotoClick != null) {
        GotoClick();
      }
    }

    /// <summary>
    /// The tooltip is stored so it can be destroyed later. The level shown is GetClanLevel of the
    /// enemy's exp plus one.
    /// </summary>
    public void OnEnemyClanClicked(HelpTooltip tooltip)
    {
      _tooltip = tooltip;

      tooltip.
        GetTooltipBehaviour<WarClanTooltip>().
        Init(_logic.Queries.GetClanLevel(_enemyClan.exp) + 1,
        _enemyClan.members.Count,
        _enemyClan.rating,
        () =>
        {
          if (_tooltip != null) {
            Destroy(_tooltip.gameObject);
          }
          // Clearing the field after destruction stops Dispose from destroying the same tooltip a
          // second time.
          _tooltip = null;
          if (EnemyWatch != null) {
            EnemyWatch();
          }
        });
    }

    #endregion

    #region Roller

    /// <summary>
    /// Expanding passes 1, which flips the icon vertically. Collapsing passes -1, which restores
    /// the normal scale.
    /// </summary>
    private void OnExpanding() { SetRollButtonDirection(1); }
    private void OnExpanded()
    {
      ShowLogos(true);
      _contentCanvasGroup.alpha = 1f;
      _contentCanvasGroup.blocksRaycasts = true;
    }

    /// <summary>
    /// On collapse the content is hidden and stops taking input at once. On expand it reappears
    /// only after expansion finishes.
    /// </summary>
    private void OnCollapsing()
    {
      SetRollButtonDirection(-1);
      _contentCanvasGroup.alpha = 0f;
      _contentCanvasGroup.blocksRaycasts = false;
      ShowLogos(false);
    }

    private void OnCollapsed()
    {
      SetRollButtonDirection(-1);
    }

    private void ShowLogos(bool show)
    {
      _ownClanLogo.gameObject.SetActive(show);
      _enemyClanLogo.gameObject.SetActive(show);
    }

    private void SetRollButtonDirection(int direction)
    {
      _rollButtonIcon.localScale = new Vector3(1f, -direction, 1f);
    }
    #endregion

    /// <summary>
    /// Only an open enemy-clan tooltip is destroyed here.
    /// </summary>
    public void Dispose()
    {
      if (_tooltip != null) {
        Destroy(_tooltip.gameObject);
      }
    }
  }
}
