/*
 * Base behaviour for market list entries: fades them in through a named show animation and shows a
 * status badge chosen by the market manager of the main screen. Subclasses identify their item by
 * overriding the name and market type lookups. Init must supply the GuiManager before
 * UpdateContent runs.
 */
using System;
using Rambo.Gui;
using Rambo.Models;
using Rambo.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
    public class MarketElementBase : MonoBehaviour
    {
        protected GuiManager _guiManager;

        [SerializeField] protected SpritesMap _icons;
        [SerializeField] protected Image _statusIcon;
        [SerializeField] protected GentleAnimation _animation;
        [SerializeField] protected CanvasGroup _canvasGroup;

        public void Init(GuiManager guiManager)
        {
            _guiManager = guiManager;
        }

        public void PrepareToShowAnimation()
        {
            _canvasGroup.alpha = 0f;
        }
        
        public void ResetAnimationState()
        {
            _canvasGroup.alpha = 1f;
        }

        /// <summary>
        /// onFinish fires when the animation reaches the given played fraction, which may come
        /// before the animation ends.
        /// </summary>
        public void PlayShowAnimation(Action onFinish, float percent)
        {
            _animation.SetOnPercentPlayed(s =>
            {
                onFinish();
            }, percent);
            _animation.Play("MarketItemShow", null);
        }

        /// <summary>
        /// Base entries return null and None; subclasses override both to name their item.
        /// </summary>
        protected virtual string GetMarketManagerName()
        {
            return null;
        }

        protected virtual MarketType GetMarketManagerType()
        {
            return MarketType.None;
        }

        protected virtual void UpdateStatusIcon()
        {
            MarketManager marketManager = null;
            // The null check below relies on TryGet running the callback synchronously when the
            // main screen exists.
            _guiManager.TryGet<ScreenMain>(screen =>
            {
                marketManager = screen.MarketManager;
            });

            // Without a main screen the badge is left as it was.
            if (marketManager == null)
                return;

            // Limited-time takes priority: an item that is both limited and new shows only the
            // limited badge.
            if (marketManager.IsItemLimitedTime(GetMarketManagerType(), GetMarketManagerName()))
            {
                _statusIcon.enabled = true;
                _statusIcon.sprite = _icons.GetSprite("status_limited");
            }
            else if (marketManager.IsItemNew(GetMarketManagerType(), GetMarketManagerName()))
            {
                _statusIcon.enabled = true;
                _statusIcon.sprite = _icons.GetSprite("status_new");
            }
            else
            {
                _statusIcon.enabled = false;
            }
        }

        public void UpdateContent()
        {
            UpdateStatusIcon();
        }
    }
}
