/*
 * Serializable record that names, for one projectile type, the resources of the flying projectile,
 * its particles and its ground, unit and building impact effects. BattleEffectManager resolves
 * these names through ResourceStorage, and GetResources lists the names that are set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Rambo.Battle
{
    [Serializable]
    public class BattleProjectileSoftLink
    {
        [SerializeField]
        private BattleProjectileType _type;
        public BattleProjectileType Type { get { return _type; } }

        [SerializeField]
        private String _projectile;
        public String Projectile { get { return _projectile; } }

        [SerializeField]
        private String _particles;
        public String ProjectileParticles { get { return _particles; } }

        [SerializeField]
        private String _groundCollision;
        public String GroundCollision { get { return _groundCollision; } }

        [SerializeField]
        private String _unitCollision;
        public String UnitCollision { get { return _unitCollision; } }

        [SerializeField]
        private String _buildingCollision;
        public String BuildingCollision { get { return _buildingCollision; } }

        [SerializeField]
        [HideInInspector]
        private bool _foldout;

        /// <summary>
        /// Names come back in a fixed order (projectile, particles, ground, unit, building),
        /// skipping null and empty ones. For example, a link with only a projectile and a ground
        /// effect yields two names. Duplicate names are kept.
        /// </summary>
        public IEnumerable<string> GetResources()
        {
            List<String> resources = new List<string>();
            if (!String.IsNullOrEmpty(_projectile))
            {
                resources.Add(_projectile);
            }
            if (!String.IsNullOrEmpty(_particles))
            {
                resources.Add(_particles);
            }
            if (!String.IsNullOrEmpty(_groundCollision))
            {
                resources.Add(_groundCollision);
            }
            if (!String.IsNullOrEmpty(_unitCollision))
            {
                resources.Add(_unitCollision);
            }
            if (!String.IsNullOrEmpty(_buildingCollision))
            {
                resources.Add(_buildingCollision);
            }

            return resources;
        }

    }
}
