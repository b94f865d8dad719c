/*
 * A general dialog with OK, yes/no, timer and resource-cost variants, built from two control
 * blocks: a plain one and one with a resources layout. Exactly one Init* call sets the type and
 * text, and InitResView, InitCostCheck and InitOptionalButton must come after it. Confirm buttons
 * first check the player's resources against the cost set by InitCostCheck. If resources are
 * short, a second SimpleDialog offers the shop and this one stays open. Each callback fires at
 * most once because it is cleared after it runs, and Close fires _onClose.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Rambo.Tools;
using Rambo.Models;
using lanvetor.rambo.gameData;

namespace Rambo.Gui.Controllers
{
    public class SimpleDialog : GuiController
    {
        [SerializeField]
        private Text _title = null;
        [SerializeField]
        private SimpleDialogControlsBlock _commonBlock = null;
        [SerializeField]
        private SimpleDialogControlsBlock _resourcesBlock = null;

        /// <summary>
        /// Stays None until an Init* call; the Init methods throw if it is already set, so each
        /// instance is set up once.
        /// </summary>
        private SimpleDialogType _type;
        private string _text = string.Empty;
        /// <summary>
        /// Cost to verify before a confirm callback runs; null means no check.
        /// </summary>
        private PlayerResources _resForCheck;
        /// <summary>
        /// Set by the Init* methods; InitResView and InitCostCheck throw while it is false.
        /// </summary>
        private bool _inited = false;
        private string _timerText;
        /// <summary>
        /// Positive only for timer dialogs; Update counts it down and Close sets it to zero.
        /// </summary>
        private float _timeLeft;
        private Action _onFinish;

        private event Action _onShopEntered;
        private event Action _onClose;
        public event Action OnShopEntered
        {
            add { _onShopEntered += value; }
            remove { _onShopEntered -= value; }
        }

        public event Action OnCloseCallback
        {
            add { _onClose += value; }
            remove { _onClose -= value; }
        }

        private event Action _onOk;
        public event Action OnOkCallback
        {
            add { _onOk += value; }
            remove { _onOk -= value; }
        }

        private event Action _onOptional;
        public event Action OnOptionalCallback
        {
            add { _onOptional += value; }
            remove { _onOptional -= value; }
        }

        private event Action _onYes;
        public event Action OnYesCallback
        {
            add { _onYes += value; }
            remove { _onYes -= value; }
        }

        private event Action _onNo;
        public event Action OnNoCallback
        {
            add { _onNo += value; }
            remove { _onNo -= value; }
        }

        private event Action _onNotEnougthReal;
        public event Action OnNotEnougthRealCallback
        {
            add { _onNotEnougthReal += value; }
            remove { _onNotEnougthReal -= value; }
        }

        public override void Dispose()
        {
            _onOk = null;
            _onOptional = null;
            _onYes = null;
            _onNo = null;

            base.Dispose();
        }

        public void InitOkDialog(string label, string text, string okText)
        {
            InitOkDialogWithArgs(label, text, okText);
        }

        /// <summary>
        /// Both blocks get the same text, so either can be shown later by InitResView or
        /// InitCostCheck without setting it again. The plain block is shown first.
        /// </summary>
        public void InitOkDialogWithArgs(string label, string text, string okText, params object[] args)
        {
            if (_type != SimpleDialogType.None)
                throw new Exception("SimpleDialog already inited like " + _type);

            _title.text = Elravan.Locale.Locale.TryGet(label).ToUpper();
            _text = Elravan.Locale.Locale.TryGet(text, args);
            SetType(SimpleDialogType.Ok);

            _commonBlock.SetBaseData(_text, okText);
            _resourcesBlock.SetBaseData(_text, okText);
            _commonBlock.gameObject.SetActive(true);
            _resourcesBlock.gameObject.SetActive(false);

            _inited = true;
        }

        /// <summary>
        /// Delegates to InitOkDialogWithArgs, so a second init still throws; the type is then
        /// switched to Timer.
        /// </summary>
        public void InitOkDialogWithTimer(string label, string text, string okText, float timeLeft, Action onFinish)
        {
            InitOkDialogWithArgs(label, text, okText);
            SetType(SimpleDialogType.Timer);

            // The localised text is kept as a format string. Update fills {0} with the remaining
            // time on every frame.
            _timerText = Elravan.Locale.Locale.TryGet(text);
            _timeLeft = timeLeft;
            _onFinish = onFinish;
        }

        public void InitYesNoDialog(string label, string text, string yesText, string noText)
        {
            InitYesNoDialogWithArgs(label, text, yesText, noText);
        }

        public void InitYesNoDialogWithArgs(string label, string text, string yesText, string noText, params object[] args)
        {
            if (_type != SimpleDialogType.None)
                throw new Exception("SimpleDialog already inited like " + _type);

            _title.text = Elravan.Locale.Locale.TryGet(label).ToUpper();
            _text = Elravan.Locale.Locale.TryGet(text, args);
            SetType(SimpleDialogType.YesNo);

            _commonBlock.SetBaseData(_text, yesText, noText);
            _resourcesBlock.SetBaseData(_text, yesText, noText);
            _commonBlock.gameObject.SetActive(true);
            _resourcesBlock.gameObject.SetActive(false);

            _inited = true;
        }

        /// <summary>
        /// text2 is appended after the formatted text without being localised.
        /// </summary>
        public void InitYesNoDialogWithArgs2(string label, string text, string text2, string yesText, string noText, params object[] args)
        {
            if (_type != SimpleDialogType.None)
                throw new Exception("SimpleDialog already inited like " + _type);

            _title.text = Elravan.Locale.Locale.TryGet(label).ToUpper();
            _text = Elravan.Locale.Locale.TryGet(text, args);
            _text += text2;
            SetType(SimpleDialogType.YesNo);

            _commonBlock.SetBaseData(_text, yesText, noText);
            _resourcesBlock.SetBaseData(_text, yesText, noText);
            _commonBlock.gameObject.SetActive(true);
            _resourcesBlock.gameObject.SetActive(false);

            _inited = true;
        }

        public void InitResView(PlayerResources res, string okButtonResource = "real")
        {
            if (!_inited)
                throw new Exception("Call Init before!");

            _commonBlock.gameObject.SetActive(false);
            _resourcesBlock.gameObject.SetActive(true);
            _resourcesBlock.SetResData(res, okButtonResource);
        }

        public void InitCostCheck(PlayerResources res)
        {
            if (!_inited)
                throw new Exception("Call Init before!");

            if (_resForCheck != null)
            {
                Debug.LogWarning("Try to init cost check multiple times");
            }

            _commonBlock.gameObject.SetActive(false);
            _resourcesBlock.gameObject.SetActive(true);
            _resForCheck = res;
        }

        /// <summary>
        /// The optional button sits in the resources block, so it is visible only when that block
        /// is active, for example after InitCostCheck or InitResView. Each call adds another
        /// handler to _onOptional.
        /// </summary>
        public void InitOptionalButton(string text, string spriteMapId, Action onAction)
        {
            _resourcesBlock.SetOptionalButton(text, spriteMapId);
            _onOptional += onAction;
        }
         
        public void Update()
        {
            // The float.Epsilon guard runs the countdown only while time remains. Once _timeLeft
            // reaches zero, later frames skip this block, so onFinish fires once.
            if (_timeLeft > float.Epsilon)
            {
                _timeLeft -= Time.deltaTime;
                if (_timeLeft <= 0)
                {
                    _timeLeft = 0;
                    if (_onFinish != null)
                        _onFinish();
                }

                // The cast applies to _timeLeft before the multiplication, so 12.7 s becomes 12
                // and then 12000 ms.
                _text = string.Format(_timerText, Rambo.Utils.Converter.MsToFormatedString((long)_timeLeft * 1000, false, false));
                _commonBlock.SetMiddleText(_text);
            }
        }

        /// <summary>
        /// When resources are short the callback is kept, so a later successful confirm can still
        /// fire it.
        /// </summary>
        private void ValidateResourcesAndConfirmCallback(ref Action cb)
        {
            if (ValidateResources())
            {
                InvokeCallbackOnce(ref cb);
                Close();
            }
        }

        /// <summary>
        /// Passing the field by ref lets it be set to null, so a repeated click or a second Close
        /// does not call it again.
        /// </summary>
        private void InvokeCallbackOnce(ref Action cb)
        {
            if (cb != null)
            {
                cb();
                cb = null;
            }
        }

        public void OnOk()
        {
            ValidateResourcesAndConfirmCallback(ref _onOk);
        }

        public void OnOptional()
        {
            ValidateResourcesAndConfirmCallback(ref _onOptional);
        }

        public void OnYes()
        {
            ValidateResourcesAndConfirmCallback(ref _onYes);
        }

        public void OnNo()
        {
            // The negative answer skips the resource check.
            InvokeCallbackOnce(ref _onNo);
            Close();
        }

        public void OnClose()
        {
            Close();
        }

        /// <summary>
        /// Setting _timeLeft to zero stops the countdown, so onFinish cannot fire after the dialog
        /// closes.
        /// </summary>
        public override void Close()
        {
            _timeLeft = 0;
            InvokeCallbackOnce(ref _onClose);
            base.Close();
        }

        /// <summary>
        /// Example: a cost of real 50 with 30 available gives a diff of -20, so the entry is listed
        /// and the shop prompt appears.
        /// </summary>
        private bool ValidateResources()
        {
            if (_resForCheck == null)
                return true;

            var lessResourcesList = new List<KeyValuePair<string, int>>();

            foreach (var pair in _resForCheck)
            {
                var available = _dataCenter.PlayerModel.GetResource(pair.Key);
                var diff = available - pair.Value;

                if (diff < 0)
                    lessResourcesList.Add(new KeyValuePair<string, int>(pair.Key, diff));
            }

            if (lessResourcesList.Count > 0)
            {
                // The prompt is a new SimpleDialog whose private events are set from here, which
                // C# allows within the same class. Its OK leads to OnEnterShop and its close
                // closes this dialog.
                var screen = _guiManager.Show<SimpleDialog>(Elravan.Gui.DisplayMode.Dialog, true);
                if (screen != null)
                {
                    if (_onNotEnougthReal != null)
                        _onNotEnougthReal();

                    screen.InitOkDialog("not_enougth_real_dialog_label", "not_enougth_real_dialog_question", "enter_shop_button");
                    screen._onOk += OnEnterShop;
                    screen._onClose += OnClose;
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Closing first fires this dialog's _onClose; then the premium market opens and
        /// _onShopEntered fires once.
        /// </summary>
        private void OnEnterShop()
        {
            Close();
            _guiManager.TryGetOrCreate<ScreenPlayerMarket>(Elravan.Gui.DisplayMode.Screen, true).Init(MarketType.Premium, "real", true, false);
            InvokeCallbackOnce(ref _onShopEntered);
        }

        private void SetType(SimpleDialogType type)
        {
            _type = type;

        }
    }
}
