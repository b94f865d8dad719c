/*
 * Builds the collect buttons of a resource generator's menu. Each produced resource with a
 * positive amount and a known button type gets a button. Its handler plays the grab effects and
 * the collect sound, collects through the model, and rebuilds the menu. The button map is static,
 * shared by every instance, and resources missing from it are never offered.
 */
using System.Collections.Generic;
using Elravan.Audio;
using Rambo.Fx;
using Rambo.Models;
using Rambo.Views.Behaviours;
using Rambo.Views.Common;
using UnityEngine.Events;

namespace Rambo.Views
{
    /// <summary>
    /// Resource generator: while idle on the player's own base, offers one collect button for each
    /// resource it has produced.
    /// </summary>
    public class ResGeneratorView : MapItemView<ResGeneratorModel>
    {
        /// <summary>
        /// Each resource maps to a different button type, so this loop never adds the same key to
        /// buttons twice.
        /// </summary>
        private static readonly Dictionary<string, CanvasButtonType> _collectButtons = new Dictionary<string, CanvasButtonType>
        {
            { PlayerResources.Bucks, CanvasButtonType.CollectBucks },
            { PlayerResources.Wood, CanvasButtonType.CollectWood },
            { PlayerResources.Iron, CanvasButtonType.CollectIron },
            { PlayerResources.Stone, CanvasButtonType.CollectStone },
            { PlayerResources.Product, CanvasButtonType.CollectProduct },
        };

        protected override void AddMenuButtons(Dictionary<CanvasButtonType, UnityAction> buttons)
        {
            base.AddMenuButtons(buttons);
            if (!_model.State.IsIdle() || !_dataCenter.MapModel.IsPrimaryOwnedMap())
                return;

            foreach (var produced in _model.GetProducedResources())
            {
                CanvasButtonType buttonType;
                // Nothing to collect yet, or a resource with no collect button, adds no button.
                if (produced.Value > 0 && _collectButtons.TryGetValue(produced.Key, out buttonType))
                {
                    // These are captured by the lambda, so the amount shown by the effect is the
                    // one produced when the menu was built, not when the button is pressed.
                    var resType = produced.Key;
                    var amount = produced.Value;
                    buttons.Add(buttonType, () => OnCollect(resType, amount));
                }
            }
        }

        private void OnCollect(string resType, int amount)
        {
            CreateEffect(EffectType.GrabResource);
            CreateEffect(EffectType.GrabResourceGui, go =>
                ResourceEffectsController.PlayGrabResourceGuiEffect(go, resType, amount));

            var sound = AudioSystem.Instance.GetCollectResourceSoundFromLibrary(resType);
            AudioSystem.Instance.PlaySound(sound, 1, false, false, 0, false);

            _model.CollectResource();
            // The menu is rebuilt after collecting, so its buttons follow the model's produced
            // amounts again.
            InitAndShowMenu();
        }
    }
}
