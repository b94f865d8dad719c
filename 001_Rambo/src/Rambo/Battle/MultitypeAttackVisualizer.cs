/*
 * Wraps several AttackVisualizer instances and forwards calls to the one whose ProjectileType
 * matches the type last assigned to this wrapper. Init reaches every wrapped visualizer, but
 * EffectPos and both VisualizeShot overloads use only the selected one, so ProjectileType has to
 * be set before shots are drawn. Until a match is selected, shots are dropped with an error log
 * and EffectPos falls back to the first visualizer.
 */
using System.Linq;
using UnityEngine;

namespace Rambo.Battle
{
    /// <summary>
    /// Represents multiple variations of projectile visualization for different projectile types
    /// </summary>
    public class MultitypeAttackVisualizer : IAttackVisualizer
    {
        /// <summary>
        /// Order matters: the first entry is the EffectPos fallback, and when several entries share
        /// a projectile type the first match wins.
        /// </summary>
        private AttackVisualizer[] _attackVisualizers;
        private BattleProjectileType _attackType;
        /// <summary>
        /// Null until ProjectileType is set to a type present in the array, and reset to null when
        /// a later assignment finds no match.
        /// </summary>
        private AttackVisualizer _currentVisualizer;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="visualizers">Different types of projectile visualization</param>
        public MultitypeAttackVisualizer(AttackVisualizer[] visualizers)
        {
            _attackVisualizers = visualizers;
        }

        /// <summary>
        /// <inheritdoc cref="IAttackVisualizer.EffectPos"/>
        /// </summary>
        public Vector3 EffectPos
        { 
            get
            {
                if(_currentVisualizer != null)
                    return _currentVisualizer.EffectPos;
                Debug.LogError("Concrete visualizer isn't defined");
                // Enumerable.First throws on an empty sequence, so this fallback needs at least
                // one visualizer in the array.
                return _attackVisualizers.First().EffectPos;
            }
        }

        /// <summary>
        /// <inheritdoc cref="IAttackVisualizer.ProjectileType"/>
        /// </summary>
        public BattleProjectileType ProjectileType
        {
            get
            {
                return _attackType;
            }
            set
            {
                _attackType = value;
                // Re-selected on every assignment; FirstOrDefault yields null when no visualizer
                // has this type.
                _currentVisualizer = _attackVisualizers.FirstOrDefault(vis => vis.ProjectileType == _attackType);
            }
        }

        /// <summary>
        /// <inheritdoc cref="IAttackVisualizer.Init"/>
        /// </summary>
        /// <param name="effectManager"></param>
        public void Init(BattleEffectManager effectManager)
        {
            // All visualizers are initialized, not only the current one, so changing
            // ProjectileType later needs no further Init.
            foreach(var attackVis in _attackVisualizers)
            {
                attackVis.Init(effectManager);
            }
        }

        /// <summary>
        /// <inheritdoc cref="IAttackVisualizer.VisualizeShot(GameObject, int,BattleEffectDamageType)"/>
        /// </summary>
        /// <param name="target"></param>
        /// <param name="hitDelay"></param>
        public void VisualizeShot(GameObject target, int hitDelay, BattleEffectDamageType damageType)
        {
            if(_currentVisualizer != null)
            {
                _currentVisualizer.VisualizeShot(target, hitDelay, damageType);
            }
            else
            {
                // The shot is skipped, not redirected to a default visualizer.
                Debug.LogError("Concrete visualizer isn't defined");
            }
        }

        /// <summary>
        /// <inheritdoc cref="IAttackVisualizer.VisualizeShot(Vector3, int, BattleEffectDamageType)" />
        /// </summary>
        /// <param name="targetPoint"></param>
        /// <param name="hitDelay"></param>
        public void VisualizeShot(Vector3 targetPoint, int hitDelay, BattleEffectDamageType damageType)
        {
            if (_currentVisualizer != null)
            {
                _currentVisualizer.VisualizeShot(targetPoint, hitDelay, damageType);
            }
            else
            {
                Debug.LogError("Concrete visualizer isn't defined");
            }
        }
    }
}
