/*
 * A headquarters building whose gun can be knocked out. Setting Health checks _curHealth against
 * Definition.gunHealth / 100, and the first time it falls below, the death animation plays and an
 * explosion effect is loaded and spawned. Init sets the flag beforehand, so a headquarters that
 * starts below the threshold or has no definition never plays this. Both MakeShot overrides are
 * empty, so it plays no fire animation and draws no shot.
 */
using Rambo.Fx;
using UnityEngine;
using Elravan.Common.Resources;
using Elravan.Resources;
using Rambo.Battle.Visualization;

namespace Rambo.Battle.View
{
    public class Headquarters : DefenseMapItem
    {
        /// <summary>
        /// Makes the gun destruction happen only once.
        /// </summary>
        private bool _isGunDestroyed = false;

        /// <summary>
        /// Handle of the last requested effect resource, disposed in OnDestroy.
        /// </summary>
        private IResource<GameObject> _resource;

        public override float Health
        {
            get
            {
                return base.Health;
            }
            set
            {
                base.Health = value;
                // E.g. a gunHealth of 30 gives a threshold of 0.3, compared after the base setter
                // has updated _curHealth.
                if (!_isGunDestroyed && _curHealth < Definition.gunHealth / 100f)
                {
                    _isGunDestroyed = true;
                    _animator.PlayAnimation(AnimationType.Death);
                    CreateEffect(EffectType.Explosion);
                }
            }
        }

        public override void Init(BattleEffectManager effectManager, HealthBar healthBar, rambo.battle.MapObjectDef def, int level, string stateId, bool battle = false)
        {
            base.Init(effectManager, healthBar, def, level, stateId, battle);
            // Set before any Health change, so a headquarters loaded below the threshold does not
            // explode on its first update.
            _isGunDestroyed = Definition == null || _curHealth < Definition.gunHealth / 100f;
        }

        protected void CreateEffect(EffectType effect)
        {
            var effectName = ViewData.GetPrefabName(effect);
            if (string.IsNullOrEmpty(effectName))
            {
                Debug.LogWarning("No settings for " + effect + " in " + gameObject.name);
                return;
            }

            // The prefab arrives through the GetAsset callback; the handle is kept so OnDestroy
            // can dispose it.
            _resource = ResourceStorage.Instance.Get<GameObject>(effectName);
            _resource.GetAsset(
                go =>
                {
                    //если уже сдохли то плевать
                    if (go == null)
                    {
                        Debug.LogWarning("Prefab " + effectName + " for effect " + effect + " is not loaded");
                        return;
                    }
                    CreateEffect(go, effect);
                });
        }

        private void CreateEffect(GameObject prefab, EffectType type)
        {
            if (prefab != null)
            {
                // Spawns at the effect point linked for this effect type, or under the
                // headquarters itself when there is no link.
                Transform parent = ViewData.Links.ContainsKey(type) ? ViewData.Links[type].EffectPoint.transform : transform;
                prefab.InstantiateInParent(parent);
            }
        }

        public override void MakeShot(GameObject target, BattleEffectDamageType type, int hitDelay)
        {
            // none
        }

        public override void MakeShot(Vector3 pos, BattleEffectDamageType type, int hitDelay)
        {
            // none
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            if (_resource != null)
            {
                _resource.Dispose();
                _resource = null;
            }
        }
    }
}
