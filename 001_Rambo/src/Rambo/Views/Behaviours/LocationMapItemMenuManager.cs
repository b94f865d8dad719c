/*
 * Builds and removes the UI that floats over one location map item, using two containers. A
 * persistent container holds the timer, health bar, user name and tooltip while the menu is
 * closed. A temporary container holds the menu buttons, plus a vertical layout of labels and the
 * timer, while the menu is open. Get methods create containers lazily, Release methods destroy
 * them once empty, and the component stays enabled only while one exists. UpdateShowMenu switches
 * between the two states on the inherited _menuShown flag and moves the timer across, while button
 * settings live in ButtonInfo entries that outlast rebuilds of the button prefab.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

using Rambo.Common;
using Rambo.Gui.Controllers.Elements;
using Rambo.Models;
using Rambo.Tutorial;
using Rambo.Utils;

namespace Rambo.Views.Behaviours
{
  public sealed class LocationMapItemMenuManager : MapItemMenuManager
  {
    /// <summary>
    /// Extra factor applied to the persistent container and the label layout; at scale 2 the
    /// persistent container gets localScale 0.2.
    /// </summary>
    const float _baseContainersScale = 0.1f;
    /// <summary>
    /// Base settings cast to this type; this is null if the assigned settings are of another type,
    /// and every prefab lookup below goes through it.
    /// </summary>
    private LocationMapItemSettings Settings { get { return _settings as LocationMapItemSettings; } }

    RectTransform _persistentContainer = null;
    RectTransform _temporaryContainer = null;
    RectTransform _temporaryLayout = null;
    CanvasGroup _temporaryLayoutCanvasGroup = null;
    RectTransform _timeProgressBar;
    RectTransform _healthProgressBar;
    RectTransform _userName;
    
    MapItemMenuLabels _labels;
    /// <summary>
    /// Reused for every labels instance, so text stored by SetupLabels before the menu opens is
    /// applied when CreateLabels runs.
    /// </summary>
    readonly MapItemMenuLabels.LabelsData _labelsData = new MapItemMenuLabels.LabelsData();
    
    readonly Dictionary<CanvasButtonType, MapItemMenuButton.ButtonInfo> _buttonData = new Dictionary<CanvasButtonType, MapItemMenuButton.ButtonInfo>();
    /// <summary>
    /// Entries made through GetButtonInfo for a button that InitButtons has not registered yet;
    /// InitButtons folds them into _buttonData and then empties this.
    /// </summary>
    readonly Dictionary<CanvasButtonType, MapItemMenuButton.ButtonInfo> _delayedButtonData = new Dictionary<CanvasButtonType, MapItemMenuButton.ButtonInfo>();
    /// <summary>
    /// Passed to the buttons prefab and also used as the user name text.
    /// </summary>
    string _buttonsText;
    MapItemMenuButtons _buttons;
    
    MapItemTooltip _tooltip;
    
    /// <summary>
    /// Last scale given to UpdateTemporaryContainer, kept so that newly created buttons can be
    /// placed straight away.
    /// </summary>
    float _oldScale = 1;
    
    /// <summary>
    /// Only stores the data and shows nothing until CreateLabels, whereas SetStats also refreshes
    /// labels already on screen.
    /// </summary>
    public void SetupLabels(string captionText, string levelText, string bonusText, string buttonsText,
                            Dictionary<MapItemMenuLabels.StatKey, float> stats)
    {
      _labelsData.CaptionText = captionText;
      _labelsData.BonusText = bonusText;
      _labelsData.LevelText = levelText;
      _labelsData.Stats = stats;
      _buttonsText = buttonsText;
    }

    public void SetStats(Dictionary<MapItemMenuLabels.StatKey, float> stats)
    {
      _labelsData.Stats = stats;
      if (_labels != null)
        _labels.SetData(_labelsData);
    }
    
    /// <summary>
    /// Rebuilds the button table from the callbacks, reusing any pending ButtonInfo for the same
    /// key so its gray-out, enable and extra text carry over; keys absent from the callbacks are
    /// dropped, and buttons on screen are recreated.
    /// </summary>
    public override void InitButtons(Dictionary<CanvasButtonType, UnityEngine.Events.UnityAction> buttonCallbacks)
    {
      _buttonData.Clear();

      foreach (var pair in buttonCallbacks)
      {
        MapItemMenuButton.ButtonInfo info;
        if (!_delayedButtonData.TryGetValue(pair.Key, out info))
          info = new MapItemMenuButton.ButtonInfo();
        info.Action = pair.Value;
        _buttonData[pair.Key] = info;
      }
      _delayedButtonData.Clear();
      
      if (_buttons != null)
        CreateButtons();
    }
    
    public override int ButtonsCount()
    {
      return _buttonData.Count;
    }

    /// <summary>
    /// Creates the container lazily and turns the component on so the per-frame updates run; each
    /// method here that adds a persistent child goes through this.
    /// </summary>
    private RectTransform GetPersistentContainer()
    {
      if (_persistentContainer == null)
      {
        _persistentContainer = CreateContainerObject("MapItemUI_" + _parentName, PersistentContainerRoot);
        ClearCameraCache();
      }
      enabled = true;

      return _persistentContainer;
    }

    /// <summary>
    /// Destroys the container only once its last child is gone; callers detach their child first so
    /// childCount already reflects the removal, since Destroy only takes effect at the end of the
    /// frame.
    /// </summary>
    private void ReleasePersistentContainer()
    {
      if (_persistentContainer == null || _persistentContainer.childCount > 0)
        return;

      DestroyObject(_persistentContainer.gameObject);
      _persistentContainer = null;

      UpdateEnabled();
    }

    private RectTransform GetTemporaryContainer()
    {
      if (_temporaryContainer == null)
      {
        _temporaryContainer = CreateContainerObject("MapItemUI_" + _parentName, TemporaryContainerRoot);
        ClearCameraCache();
      }
      enabled = true;

      return _temporaryContainer;
    }

    private void ReleaseTemporaryContainer()
    {
      if (_temporaryContainer == null || _temporaryContainer.childCount > 0)
        return;

      DestroyObject(_temporaryContainer.gameObject);
      _temporaryContainer = null;
      UpdateEnabled();
    }

    /// <summary>
    /// The layout is anchored to the top center of the temporary container with a bottom pivot, so
    /// growing its height extends it upward from that point; the CanvasGroup lets OnMenuInitialized
    /// reveal it.
    /// </summary>
    private RectTransform GetTemporaryLayout()
    {
      if (_temporaryLayout == null)
      {
        _temporaryLayout = CreateContainerObject("Layout", GetTemporaryContainer());
        _temporaryLayout.anchorMax = _temporaryLayout.anchorMin = new Vector2(0.5f, 1);
        _temporaryLayout.pivot = new Vector2(0.5f, 0);

        var vLayout = _temporaryLayout.gameObject.AddComponent<VerticalLayoutGroup>();
        vLayout.childAlignment = TextAnchor.UpperCenter;
        vLayout.childForceExpandHeight = vLayout.childForceExpandWidth = false;

        _temporaryLayoutCanvasGroup = _temporaryLayout.gameObject.AddComponent<CanvasGroup>();
      }

      return _temporaryLayout;
    }
    
    /// <summary>
    /// Removing the layout also tries to release the temporary container, which goes away only if
    /// no buttons are left in it.
    /// </summary>
    private void ReleaseTemporaryLayout()
    {
      if (_temporaryLayout == null || _temporaryLayout.childCount > 0)
        return;

      _temporaryLayout.SetParent(null);
      DestroyObject(_temporaryLayout.gameObject);
      ReleaseTemporaryContainer();
      _temporaryLayout = null;
      _temporaryLayoutCanvasGroup = null;
    }
    
    /// <summary>
    /// Keeps the component enabled only while at least one container exists.
    /// </summary>
    private void UpdateEnabled()
    {
      enabled = _temporaryContainer != null || _persistentContainer != null;
    }
    
    /// <summary>
    /// Zero anchors make anchoredPosition measured from the parent's bottom-left corner.
    /// </summary>
    private RectTransform CreateContainerObject(string containerName, Transform parent)
    {
      var obj = new GameObject(containerName, typeof (RectTransform));
      obj.transform.InitializeParent(parent);
      var rt = (RectTransform) obj.transform;
      rt.anchorMax = rt.anchorMin = Vector2.zero;
      return rt;
    }
    
    protected override RectTransform TemporaryContainerRoot { get { return _dynamicCanvas.TemporaryContainer; } }
    protected override RectTransform PersistentContainerRoot { get { return _dynamicCanvas.PersistentContainer; } }
    protected override CameraType CameraType { get { return CameraType.LocalIsland; } }

    //------------- ProgressBar -----------------------------
    public void AddTimeProgressBar(long duration, long elapsedTime, string iconKey)
    {
      // A second call restarts the existing bar instead of creating another.
      if (_timeProgressBar != null)
      {
        UpdateTimeProgressBar(duration, elapsedTime, iconKey);
        return;
      }

      var obj = Instantiate(Settings.ProgressBarPrefab) as GameObject;
      _timeProgressBar = obj.transform as RectTransform;

      _timeProgressBar.gameObject.SetActive(true);
      var bar = _timeProgressBar.GetComponent<TimeProgressBar>();

      // The bar goes into the temporary layout while the menu is open and into the persistent
      // container otherwise.
      if (_menuShown)
        MoveTimeProgressBarToTemporaryContainer();
      else
        MoveTimeProgressBarToPersistentContainer();

      bar.SetIcon(iconKey);
      bar.StartTick(duration, elapsedTime);
    }

    /// <summary>
    /// Expects a bar already created by AddTimeProgressBar; StartTick restarts it from elapsedTime.
    /// </summary>
    public void UpdateTimeProgressBar(long duration, long elapsedTime, string iconKey)
    {
      var bar = _timeProgressBar.GetComponent<TimeProgressBar>();
      bar.SetIcon(iconKey);
      bar.StartTick(duration, elapsedTime);
    }

    public void RemoveTimeProgressBar()
    {
      if (_timeProgressBar != null)
      {
        _timeProgressBar.transform.SetParent(null);

        DestroyObject(_timeProgressBar.gameObject);
        _timeProgressBar = null;
        
        ReleasePersistentContainer();
      }
    }

    private void MoveTimeProgressBarToTemporaryContainer()
    {
      if (_timeProgressBar != null)
      {
        // Moving the bar out may leave the persistent container empty, in which case it is
        // destroyed.
        _timeProgressBar.InitializeParent(GetTemporaryLayout());
        ReleasePersistentContainer();
      }
    }

    private void MoveTimeProgressBarToPersistentContainer()
    {
      if (_timeProgressBar != null)
      {
        _timeProgressBar.InitializeParent(GetPersistentContainer());
        // Releasing the layout cascades to the temporary container when nothing else is left in
        // it.
        ReleaseTemporaryLayout();
      }
    }

    //------------- HealthBar -----------------------------
    public void AddHealthProgressBar(IMapItemModel model)
    {
      // Only one health bar per item; later calls with another model are ignored.
      if (_healthProgressBar != null)
        return;

      var healthBar = Settings.HealthBarPrefab.InstantiateInParent<HealthProgressBar>(GetPersistentContainer());
      _healthProgressBar = (RectTransform) healthBar.transform;
      healthBar.Init(model);
    }

    public void RemoveHealthProgressBar()
    {
      if (_healthProgressBar == null)
        return;

      _healthProgressBar.transform.SetParent(null);

      DestroyObject(_healthProgressBar.gameObject);
      _healthProgressBar = null;
      
      ReleasePersistentContainer();
    }

    //------------- UserName -----------------------------

    public void AddUserName()
    {
      // The label shows _buttonsText, so SetupLabels has to run first for it to have text.
      if (_userName != null)
        return;

      var obj = Settings.UserNamePrefab.InstantiateInParent(GetPersistentContainer());
      var txt = obj.GetComponentInChildren<Text>();

      _userName = (RectTransform)obj.transform;
      txt.text = _buttonsText;
    }

    public void RemoveUserName()
    {
      if (_userName == null)
        return;

      _userName.transform.SetParent(null);

      DestroyObject(_userName.gameObject);
      _userName = null;
      
      ReleasePersistentContainer();
    }

    protected override void UpdateShowMenu()
    {

      // Runs the frame update first, then builds either the shown or the hidden state.
      LateUpdate();

      if (_menuShown)
      {
        CreateButtons();
        // Labels are created before the timer moves in, so in the vertical layout they sit above
        // it.
        CreateLabels();
        MoveTimeProgressBarToTemporaryContainer();

        // The layout starts invisible and OnMenuInitialized shows it after the frame ends, so its
        // first frame is not drawn.
        if (_temporaryLayoutCanvasGroup != null)
          _temporaryLayoutCanvasGroup.alpha = 0.0f;

        StartCoroutine(OnMenuInitialized());
      }
      else
      {
        DestroyButtons();
        DestroyLabels();
        MoveTimeProgressBarToPersistentContainer();
      }
    }

    /// <summary>
    /// A nonzero speedupValue prices that many units and shows valueString, or the
    /// MsToFormatedString text when it is empty, as the button value; zero uses the full speed-up
    /// cost and sets no value; either way the extra text is the cost's "real" resource.
    /// </summary>
    public void SetupButton(ITickingStateInfo tickInfo, CanvasButtonType button, long speedupValue = 0L, string valueString = null)
    {
      PlayerResources cost;
      if (speedupValue != 0L)
      {
        cost = tickInfo.GetSpeedUpCostByTime(speedupValue);
        SetButtonValue(button, string.IsNullOrEmpty(valueString) ? speedupValue.MsToFormatedString(false) : valueString);
      }
      else
      {
        cost = tickInfo.GetSpeedUpCost();
      }

      SetExtraButtonInfo(button, cost.GetResource("real").ToString());
    }
    
    /// <summary>
    /// Always replaces any existing buttons, picks the prefab by button count, and applies the last
    /// known scale before the show animation.
    /// </summary>
    private void CreateButtons()
    {
      if (_buttons != null)
        DestroyObject(_buttons.gameObject);
      
      if (_buttonData.Count == 0)
        return;

      // With three buttons this takes the third menu prefab; a count above the number of prefabs
      // yields null.
      var prefab = Settings.GetMenuPrefab(_buttonData.Count);
      _buttons = prefab.InstantiateInParent<MapItemMenuButtons>(GetTemporaryContainer());
      _buttons.Init(Settings, _buttonData, _buttonsText);

      UpdateTemporaryContainer(_oldScale);
      _buttons.AnimateShow();
    }
    
    /// <summary>
    /// _buttons is cleared before the hide animation so a reopen can build new buttons while the
    /// old ones fade; afterwards the temporary container is released only if the menu is still
    /// closed.
    /// </summary>
    private void DestroyButtons()
    {
      if (_buttons == null)
        return;

      var toDestroy = _buttons;
      _buttons = null;
      toDestroy.AnimateHide(() =>
        {
          toDestroy.transform.SetParent(null);
          Destroy(toDestroy.gameObject);
          
          if (!_menuShown)
            ReleaseTemporaryContainer();
        });
    }
    
    private void CreateLabels()
    {
      _labels = Settings.LabelsPrefab.InstantiateInParent<MapItemMenuLabels>(GetTemporaryLayout());
      _labels.SetData(_labelsData);
    }
    
    private void DestroyLabels()
    {
      if (_labels != null)
      {
        _labels.transform.SetParent(null);
        Destroy(_labels.gameObject);
        ReleaseTemporaryLayout();
        _labels = null;
      }
    }

    /// <summary>
    /// Waits for the end of the frame, then shows the layout and clears the camera cache.
    /// </summary>
    IEnumerator OnMenuInitialized()
    {
      yield return new WaitForEndOfFrame();
      if (_temporaryLayoutCanvasGroup != null)
        _temporaryLayoutCanvasGroup.alpha = 1.0f;

      ClearCameraCache();
    }
    
    /// <summary>
    /// Checks registered buttons first, then pending ones; an unknown type gets a new pending entry
    /// that the next InitButtons picks up, and because ButtonInfo is a class callers edit the
    /// stored entry directly.
    /// </summary>
    private MapItemMenuButton.ButtonInfo GetButtonInfo(CanvasButtonType type)
    {
      MapItemMenuButton.ButtonInfo data;
      if (_buttonData.TryGetValue(type, out data))
        return data;
      
      if (_delayedButtonData.TryGetValue(type, out data))
        return data;
      
      Debug.LogWarning("Trying to change button settings of button " + type + " when it doesn't exist (InitButtons is not called, or called without this button). Refactor this please!");
      data = new MapItemMenuButton.ButtonInfo();
      _delayedButtonData[type] = data;
      return data;
    }

    /// <summary>
    /// Counts pending entries too, so a button configured before InitButtons reports true.
    /// </summary>
    public bool HasButton(CanvasButtonType type)
    {
      return _buttonData.ContainsKey(type) || _delayedButtonData.ContainsKey(type);
    }

    public void GrayOutButton(CanvasButtonType type, bool grayOut)
    {
      var info = GetButtonInfo(type);
      info.GrayOut = grayOut;

      if (_buttons != null)
        _buttons.SetButtonInfo(type, info);
    }
    
    public void EnableButton(CanvasButtonType type, bool enable)
    {
      var info = GetButtonInfo(type);
      info.Enable = enable;

      if (_buttons != null)
        _buttons.SetButtonInfo(type, info);
    }

    public void SetExtraButtonInfo(CanvasButtonType type, string text)
    {
      var info = GetButtonInfo(type);
      info.ExtraText = text;

      if (_buttons != null)
        _buttons.SetButtonInfo(type, info);
    }

    /// <summary>
    /// The value and plus icon affect only the buttons on screen; nothing is kept in _buttonData,
    /// so they have to be set again after the buttons are rebuilt.
    /// </summary>
    public void SetButtonValue(CanvasButtonType type, string value)
    {
      if (_buttons != null)
        _buttons.SetButtonValue(type, value);
    }

    public void ShowPlusButtonIcon(CanvasButtonType type)
    {
      if (_buttons != null)
        _buttons.ShowPlusButtonIcon(type);
    }

    /// <summary>
    /// The scale is stored even when nothing is shown, so CreateButtons can reuse it.
    /// </summary>
    protected override void UpdateTemporaryContainer(float scale)
    {
      _oldScale = scale;
      if (_temporaryContainer == null || _menuShown == false)
        return;
      
      // The container sits at the follow point on the canvas, and buttons and layout are then
      // offset to the bottom anchor relative to it.
      _temporaryContainer.anchoredPosition = _cameraManager.GetCanvasPosition(_camera, FollowPoint);

      var baseScale = Vector3.one*scale;
      var topGui = _cameraManager.GetCanvasPosition(_camera, FollowPoint + _topGuiAnchor);
      var bottomGui = _cameraManager.GetCanvasPosition(_camera, FollowPoint + _bottomGuiAnchor);
    
      if (_buttons != null)
      {
        ((RectTransform) _buttons.transform).anchoredPosition = bottomGui - _temporaryContainer.anchoredPosition;
        _buttons.transform.localScale = baseScale;
      }
      
      // Scale 2 gives 1 + 1/1 = 2 and scale 3 gives 1.5; the layout then gets localScale scale *
      // layoutScale * 0.1, which is 0.4 at scale 2.
      var layoutScale = 1 + 1f / (scale - 1);

      // Canvas gap between top and bottom anchors, less the label height below the caption and
      // never negative; e.g. top y 300, bottom y 100, labels 50 gives 150, which the timer takes
      // as its preferred height or which is otherwise added to the layout height.
      var layoutMarginTop = topGui.y - bottomGui.y;
      if (_labels != null)
      layoutMarginTop = Mathf.Max(0, layoutMarginTop - _labels.HeightExceptCaption);

      if (_timeProgressBar != null)
      {
        _timeProgressBar.GetComponent<LayoutElement>().preferredHeight = layoutMarginTop;
        _timeProgressBar.localScale = Vector3.one * layoutScale;
        layoutMarginTop = 0;
      }

			if (_temporaryLayout != null)
			{
				_temporaryLayout.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, _temporaryLayout.GetComponent<VerticalLayoutGroup>().preferredHeight + layoutMarginTop);
				_temporaryLayout.anchoredPosition = bottomGui - _temporaryContainer.anchoredPosition;
				_temporaryLayout.localScale = baseScale * layoutScale * _baseContainersScale;
			}
    }
    
    /// <summary>
    /// Places the container at the top anchor using the LocalIsland camera looked up directly,
    /// scaled by scale times 0.1.
    /// </summary>
    protected override void UpdatePersistentContainer(float scale)
    {
      if (_persistentContainer == null)
        return;

      _persistentContainer.anchoredPosition =
        CameraManager.Instance.GetCanvasPosition(CameraManager.Instance.GetCamera(CameraType.LocalIsland).camera, FollowPoint + _topGuiAnchor);
      _persistentContainer.localScale = Vector3.one * scale * _baseContainersScale;
    }

    /// <summary>
    /// Destroying each container takes its children with it, so the child fields are only nulled.
    /// </summary>
    public override void Dispose()
    {
      base.Dispose();
      
      if (_temporaryContainer != null)
      {
        Destroy(_temporaryContainer.gameObject);
        _temporaryContainer = null;
      }
      
      if (_persistentContainer != null)
      {
        Destroy(_persistentContainer.gameObject);
        _persistentContainer = null;
      }

      _temporaryLayoutCanvasGroup = null;
      _temporaryLayout = null;
      _labels = null;
      _buttons = null;
      _tooltip = null;
      _timeProgressBar = null;
      _healthProgressBar = null;
    }
    
    /// <summary>
    /// Creates the tooltip once, then only changes its text.
    /// </summary>
    public void ShowTooltip(string text)
    {
      if (_tooltip == null)
        _tooltip = Settings.TooltipPrefab.InstantiateInParent<MapItemTooltip>(GetPersistentContainer());
      _tooltip.SetText(text);
    }

    public void HideTooltip()
    {
      if (_tooltip != null)
      {
        _tooltip.transform.SetParent(null);
        Destroy(_tooltip.gameObject);
        ReleasePersistentContainer();
        _tooltip = null;
      }
    }
  }
}
