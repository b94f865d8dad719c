/*
 * Manages battle visuals: it pools scripted effects, launches projectiles and plays delayed impact
 * effects where projectiles land. Prefabs come either from directly serialized links or by name
 * through ResourceStorage, which must already hold them, and resolved prefabs are cached per type.
 * Start must run before any other call because it builds the pools. LaunchProjectile queues an
 * impact record, and Update plays it once its hit time is reached, using an inactive pooled object
 * or creating a new one. Pooled objects count as free whenever their GameObject is inactive, and
 * OnDestroy destroys the pooled and cached instances.
 */
using Rambo.Battle.Fx;
using Rambo.Battle.View;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Elravan.Resources;

namespace Rambo.Battle
{
    public class BattleEffectManager : MonoBehaviour 
    {
		/// <summary>
		/// One queued impact: the projectile and target kind it belongs to, when it should appear
		/// in Time.time seconds, where it appears, and the unit direction from the hit point back
		/// toward the launch point.
		/// </summary>
		private class DamageEffectData
		{
			public BattleProjectileType _attackType;
			public BattleEffectDamageType _damageType;
			public float _hitTime;
			public Vector3 _hitPoint;
			public Vector3 _dir;

			public DamageEffectData(BattleProjectileType attackType, BattleEffectDamageType damageType, float hitTime, 
				Vector3 hitPoint, Vector3 dir)
			{
				_attackType = attackType;
				_damageType = damageType;
				_hitTime = hitTime;
				_hitPoint = hitPoint;
				_dir = dir;
			}
		}

		public const string PrefabName = "BattleEffectManager";

        [SerializeField]
        private BattleProjectileSoftLink[] _projectileEffects;

        [SerializeField]
        private BattleEffectLink[] _baseEffects;

        [SerializeField]
        private BattleEffectSoftLink[] _loadingEffects;

        /// <summary>
        /// Effect prefabs by type. Start seeds this from _baseEffects, and a _loadingEffects type
        /// is added the first time an instance of it is needed.
        /// </summary>
        private Dictionary<BattleEffectType, BattleEffect> _effects = new Dictionary<BattleEffectType, BattleEffect>();
        /// <summary>
        /// Pools of created scripted effects per type; an entry whose GameObject is inactive is
        /// reused by CreateBattleEffect.
        /// </summary>
        private Dictionary<BattleEffectType, List<BattleEffect>> _effectsInstance;

        /// <summary>
        /// Resolved prefab bundles per projectile type, filled on first use by CreateProjectile or
        /// AddDamageEffect.
        /// </summary>
        private Dictionary<BattleProjectileType, BattleProjectile> _projectiles = new Dictionary<BattleProjectileType, BattleProjectile>();
        /// <summary>
        /// One live projectile per type, kept only for prefabs whose Reuse flag is set.
        /// </summary>
        private Dictionary<BattleProjectileType, ProjectileBase> _reusedProjectiles;
        /// <summary>
        /// One particle system instance per projectile type, handed to every projectile of that
        /// type at launch.
        /// </summary>
        private Dictionary<BattleProjectileType, ProjectileParticleSystem> _particleSystems;


        /// <summary>
        /// Impact-effect pool, keyed first by target kind and then by projectile type. Start
        /// creates the Unit, Building and Ground buckets, and lookups with any other kind throw.
        /// </summary>
        private Dictionary<BattleEffectDamageType, Dictionary<BattleProjectileType, List<GameObject>>> _damageEffects;
		/// <summary>
		/// Impacts waiting for their hit time; Update removes each entry once it has been played.
		/// </summary>
		private List<DamageEffectData> _damageData;

        /// <summary>
        /// Passed to every scripted effect created by CreateBattleEffect.
        /// </summary>
        private string _locationId;

        public void Start()
        {
            // Replaces the initializer's empty dictionary; ToDictionary throws ArgumentException
            // if two base links share a Type.
            _effects = _baseEffects.ToDictionary(link => link.Type, link => link.Effect);

			if (_effects.Count == 0)
			{
				Debug.Log("no effect data");
			}

            _damageEffects = new Dictionary<BattleEffectDamageType, Dictionary<BattleProjectileType, List<GameObject>>>();
            _damageEffects.Add(BattleEffectDamageType.Unit, new Dictionary<BattleProjectileType, List<GameObject>>());
			_damageEffects.Add(BattleEffectDamageType.Building, new Dictionary<BattleProjectileType, List<GameObject>>());
			_damageEffects.Add(BattleEffectDamageType.Ground, new Dictionary<BattleProjectileType, List<GameObject>>());

            _effectsInstance = new Dictionary<BattleEffectType, List<BattleEffect>>();
            _reusedProjectiles = new Dictionary<BattleProjectileType, ProjectileBase>();
            _particleSystems = new Dictionary<BattleProjectileType, ProjectileParticleSystem>();
			_damageData = new List<DamageEffectData>();
        }

        public string GetEffectPrefab(BattleEffectType type)
        {
            // Returns the resource name from the first loading link with this type, or null when
            // there is none; base effects are not searched.
            var linkedEffect = _loadingEffects.FirstOrDefault(effect => effect.Type == type);
            if (linkedEffect != null)
            {
                return linkedEffect.Effect;
            }
            return null;
        }

        public BattleProjectileSoftLink GetProjectilePrefabs(BattleProjectileType type)
        {
            // First projectile link with the given type, or null.
            return _projectileEffects.FirstOrDefault(projectile => projectile.Type == type);
        }

        /// <summary>
        /// True when no pooled effect is still running, including when no effects have been created
        /// yet.
        /// </summary>
        public bool AllEffectsComplete()
        {
            foreach (var effectList in _effectsInstance.Values)
            {
                foreach (var effect in effectList)
                {
                    if (!effect.IsComplete)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

		public void Update()
		{
			// Fired entries are collected and removed after the loop because removing from
			// _damageData while enumerating it would throw.
			var effectsToRemove = new List<DamageEffectData>();
			foreach (var damageData in _damageData)
			{
				// Example: a launch at Time.time 10.0 with hitDelay 250 gives _hitTime 10.25, so
				// the impact plays on the first frame at or after 10.25 s.
				if (Time.time >= damageData._hitTime)
				{
					MakeDamageEffect(damageData);
					effectsToRemove.Add(damageData);
				}
			}
			foreach (var effectData in effectsToRemove)
			{
				_damageData.Remove(effectData);
			}

			effectsToRemove.Clear();
		}

        public void OnDestroy()
        {
            Uninit();
        }

        public void SetLocation(string locationId)
        {
            _locationId = locationId;
        }

        /// <summary>
        /// Searches every pool, so all running effects with this id stop, whatever their type.
        /// </summary>
        public void StopEffect(int id)
        {
            foreach (var effectList in _effectsInstance.Values)
            {
                foreach (var effect in effectList)
                {
                    if (!effect.IsComplete && effect.Id == id)
                    {
                        effect.StopEffect();
                    }
                }
            }
        }

        /// <summary>
        /// Returns a pooled or new effect that is already positioned and initialized, or null if
        /// its prefab cannot be found or loaded.
        /// </summary>
        public BattleEffect CreateBattleEffect(BattleEffectType effectType, 
            Vector3 position, rambo.battle.State state, Dictionary<int, MapItem> mapItems, Dictionary<int, UnitView> units, 
            haxe.root.Array args)
        {
            if (!_effectsInstance.ContainsKey(effectType))
            {
                _effectsInstance.Add(effectType, new List<BattleEffect>());
            }

			BattleEffect effectObj = null;
			// The first inactive instance is recycled; active ones are treated as busy.
			foreach (var effect in _effectsInstance[effectType])
			{
				if (!effect.gameObject.activeSelf)
				{
					effectObj = effect;
					break;
				}
			}
            if (effectObj == null)
            {
                // A new instance is added to the pool only when creation succeeded.
                effectObj = InstantiateBattleEffect(effectType);
                if (effectObj != null)
                {
                    _effectsInstance[effectType].Add(effectObj);
                }
                else
                {
                    return null;
                }
            }

            effectObj.transform.position = position;
            effectObj.SetMapItems(mapItems);
            effectObj.SetUnits(units);
            effectObj.SetLocation(_locationId);
            // Init also runs on recycled instances, after map items, units and location are set,
            // so it sees the data from this call.
            effectObj.Init(state, args);

            return effectObj;
        }

		/// <summary>
		/// Instantiates one effect under the manager. Prefabs missing from _effects are resolved by
		/// name from _loadingEffects and cached.
		/// </summary>
		private BattleEffect InstantiateBattleEffect(BattleEffectType effectType)
		{
            if (!_effects.ContainsKey(effectType))
            {
                var effectLink = _loadingEffects.FirstOrDefault(softLink => softLink.Type == effectType);
                if (effectLink != null)
                {
                    // ResourceStorage must already hold the asset; a null asset is reported as not
                    // preloaded.
                    var effectResource = ResourceStorage.Instance.Get<GameObject>(effectLink.Effect);
                    var effectPrefab = effectResource.Asset;
                    if (effectPrefab != null)
                    {
                        _effects.Add(effectType, effectPrefab.GetComponent<BattleEffect>());
                    }
                    else
                    {
                        Debug.LogError(String.Format("effect {0} was not preloaded", effectType));
                        return null;
                    }
                }
                else
                {
                    Debug.LogError("no effect in setup for: " + effectType);
                    return null;
                }
            }

            var effectObj = Instantiate(_effects[effectType]) as BattleEffect;
            if (effectObj == null)
            {
                Debug.LogError("Cant create effect object:" + effectType);
                return null;
            }
            effectObj.transform.parent = transform;
			return effectObj;
		}

        /// <summary>
        /// Resolves all five named prefabs of a projectile link through ResourceStorage. Each part
        /// is optional, and null is returned when the link is missing or none of the five parts is
        /// found.
        /// </summary>
        private BattleProjectile GetProjectile(BattleProjectileType projectileType)
        {
            var projectileLink = _projectileEffects.FirstOrDefault(softLink => softLink.Type == projectileType);
            if (projectileLink != null)
            {
                var resourceManager = ResourceStorage.Instance;
                ProjectileBase projectileObj = null;
                var resource = resourceManager.Get<GameObject>(projectileLink.Projectile);
                if (resource != null && resource.Asset != null)
                {
                    projectileObj = resource.Asset.GetComponent<ProjectileBase>();
                }

                ProjectileParticleSystem particlesObj = null;
                resource = resourceManager.Get<GameObject>(projectileLink.ProjectileParticles);
                if (resource != null && resource.Asset != null)
                {
                    particlesObj = resource.Asset.GetComponent<ProjectileParticleSystem>();
                }

                BattleEffect groundObj = null;
                resource = resourceManager.Get<GameObject>(projectileLink.GroundCollision);
                if (resource != null && resource.Asset != null)
                {
                    groundObj = resource.Asset.GetComponent<BattleEffect>();
                }

                BattleEffect unitObj = null;
                resource = resourceManager.Get<GameObject>(projectileLink.UnitCollision);
                if (resource != null && resource.Asset != null)
                {
                    unitObj = resource.Asset.GetComponent<BattleEffect>();
                }

                BattleEffect buildingObj = null;
                resource = resourceManager.Get<GameObject>(projectileLink.BuildingCollision);
                if (resource != null && resource.Asset != null)
                {
                    buildingObj = resource.Asset.GetComponent<BattleEffect>();
                }

                if (projectileObj == null && particlesObj == null && groundObj == null && unitObj == null && buildingObj == null)
                {
                    Debug.LogError(String.Format("battle particle {0} was not preloaded", projectileType));
                    return null;
                }

                return new BattleProjectile(projectileObj, particlesObj, groundObj, unitObj, buildingObj);
            }

            return null;
        }

		/// <summary>
		/// Returns a new inactive impact object for this projectile and target kind. Returns null
		/// for None, for an unresolvable projectile, or for a bundle with no prefab for that target
		/// kind.
		/// </summary>
		private GameObject AddDamageEffect(BattleProjectileType projectileType, BattleEffectDamageType damageType)
		{
			if (projectileType == BattleProjectileType.None)
			{
				return null;
			}

			if (!_projectiles.ContainsKey(projectileType))
			{
				var deathParticles = GetProjectile(projectileType);
                if (deathParticles != null)
				{
					_projectiles.Add(projectileType, deathParticles);
				}
				else
				{
					Debug.LogWarning("No BattleEffectAttackData for : " + projectileType);
					return null;
				}
			}

			GameObject particleCreated = null;

			var battleProjectile = _projectiles[projectileType];
			// Only the branch for the given damageType can match. For example, a Building hit on a
			// projectile whose BuildingCollision is null yields null, even if ground or unit
			// effects exist.
			if (damageType == BattleEffectDamageType.Unit && battleProjectile.UnitCollision != null)
			{
				particleCreated = AddDamageEffect(damageType, projectileType, battleProjectile.UnitCollision);
			}
			if (damageType == BattleEffectDamageType.Building && battleProjectile.BuildingCollision != null)
			{
				particleCreated = AddDamageEffect(damageType, projectileType, battleProjectile.BuildingCollision);
			}
			if (damageType == BattleEffectDamageType.Ground && battleProjectile.GroundCollision != null)
			{
				particleCreated = AddDamageEffect(damageType, projectileType, battleProjectile.GroundCollision);
			}

			return particleCreated;
		}

		/// <summary>
		/// Creates an inactive copy of the collision prefab and appends it to the pool list for
		/// this target kind and projectile type, creating the list on first use.
		/// </summary>
		private GameObject AddDamageEffect(BattleEffectDamageType damageType, BattleProjectileType projectileType, 
            BattleEffect collisionEffect)
		{
			var newParticle = CreateDamageEffectObject(collisionEffect);

			var damagesParticles = _damageEffects[damageType];

			List<GameObject> particlesList;
			if (damagesParticles.TryGetValue(projectileType, out particlesList))
			{
				particlesList.Add(newParticle);
			}
			else
			{
				var particles = new List<GameObject>();
				particles.Add(newParticle);
				particlesList = particles;
				damagesParticles.Add(projectileType, particlesList);
			}
			return newParticle;
		}

        /// <summary>
        /// hitDelay is in milliseconds. The damage record is queued even when no projectile object
        /// could be created, so impacts still play for types that have only collision effects.
        /// </summary>
        public void LaunchProjectile(Vector3 startPoint, Vector3 targetPoint, int hitDelay, 
            BattleProjectileType attackType, BattleEffectDamageType damageType)
        {
            // A null pool means Start has not run yet.
            if (_reusedProjectiles == null)
            {
                Debug.LogError("Call BattleEffectManager.LaunchProjectile defore BattleEffectManager.Start");
                return;
                
            }

            ProjectileBase projectile;
            // A type with a cached reusable projectile uses that one instance for every launch;
            // other types get a newly created object on each call.
            if (!_reusedProjectiles.TryGetValue(attackType, out projectile))
            {
                projectile = CreateProjectile(attackType);
            }

            if (projectile != null)
            {
                ProjectileParticleSystem particles;
                if (_particleSystems.TryGetValue(attackType, out particles))
                {
                    projectile.SetParticles(particles);
                }
                projectile.Init(startPoint, targetPoint, hitDelay);
                projectile.Launch();
            }

            // The direction points from target back to start: start (0,0,10) and target (0,0,0)
            // give (0,0,1). A hitDelay of 500 sets the hit 0.5 s after now.
            _damageData.Add(new DamageEffectData(attackType, damageType, 
				Time.time + hitDelay / 1000f, targetPoint, (startPoint - targetPoint).normalized));
        }

		/// <summary>
		/// Destroys the pooled projectiles, particle systems, scripted effects and impact objects,
		/// then empties those collections. _projectiles holds prefab components rather than
		/// instances and is not cleared here.
		/// </summary>
		private void Uninit()
		{
            foreach (var projectile in _reusedProjectiles.Values)
			{
				if (projectile != null)
				{
					Destroy(projectile.gameObject);
				}
			}
            foreach (var particle in _particleSystems.Values)
			{
				if (particle != null)
				{
					Destroy(particle.gameObject);
				}
			}
            foreach (var effectList in _effectsInstance.Values)
            {
                foreach (var effectObj in effectList)
                {
                    if (effectObj != null)
                    {
                        Destroy(effectObj.gameObject);
                    }
                }
            }

			// Impact pools store GameObjects directly, so the object itself is destroyed.
			foreach (var damagesParticles in _damageEffects.Values)
			{
				foreach (var particlesList in damagesParticles.Values)
				{
					foreach (var particle in particlesList)
					{
						if (particle != null)
						{
							Destroy(particle);
						}
					}
				}
			}

            _reusedProjectiles.Clear();
            _particleSystems.Clear();
            _damageEffects.Clear();
            _effectsInstance.Clear();
		}

        /// <summary>
        /// Creates the projectile and, once per type, its particle system under the manager.
        /// Returns the projectile, or null for None, for an unresolvable type, or for a bundle
        /// without a projectile prefab.
        /// </summary>
        private ProjectileBase CreateProjectile(BattleProjectileType projectileType)
        {
            if (projectileType == BattleProjectileType.None)
            {
                return null;
            }

            if (!_projectiles.ContainsKey(projectileType))
            {
                var effectData = GetProjectile(projectileType);
                if (effectData != null)
                {
                    _projectiles.Add(projectileType, effectData);
                }
                else
                {
                    Debug.LogWarning("BattleEffectManager has not effect data for projectileType : " + projectileType);
                    return null;
                }
            }

            var particle = _projectiles[projectileType];
            
			ProjectileBase projectileObj = null;
			if (particle.Projectile != null)
            {
                // If the cast to ProjectileBase fails, this throws rather than returning null.
                projectileObj = Instantiate(particle.Projectile, new Vector3(100, 100, 100), Quaternion.identity) as ProjectileBase;
                if (projectileObj == null)
                {
                    throw new Exception("ProjectileBase Instantiate Fail");
                }
                projectileObj.transform.SetParent(transform);
				// Only reusable projectiles are cached; the others are returned to the caller
				// without being recorded.
				if (projectileObj.Reuse)
				{
					_reusedProjectiles.Add(projectileType, projectileObj);
				}
			}

            // The particle system is created once per type, even when the projectile prefab is
            // missing or not reusable.
            if (particle.ProjectileParticles != null && !_particleSystems.ContainsKey(projectileType))
            {
                var projectileParticles = Instantiate(particle.ProjectileParticles, 
                    new Vector3(200, 200, 200), Quaternion.identity) as ProjectileParticleSystem;
                projectileParticles.transform.SetParent(transform);
                _particleSystems.Add(projectileType, projectileParticles);
            }

			return projectileObj;
		}
        
        /// <summary>
        /// Returns an inactive pooled impact object, or creates one. The search runs from the end,
        /// so the most recently added free object is taken first.
        /// </summary>
        private GameObject GetFreeBattleEffect(BattleProjectileType attackType, BattleEffectDamageType damageType)
        {
			var particls = GetBattleEffects(attackType, damageType);
			if (particls != null)
			{
				for (var i = particls.Count - 1; i >= 0; i--)
				{
					if (!particls[i].activeSelf)
					{
						return particls[i];
					}
				}
			}

			return AddDamageEffect(attackType, damageType);
        }

		/// <summary>
		/// Null when no pool list exists yet for this pair.
		/// </summary>
		private List<GameObject> GetBattleEffects(BattleProjectileType attackType, BattleEffectDamageType damageType)
		{
			if (_damageEffects.ContainsKey(damageType) && _damageEffects[damageType].ContainsKey(attackType))
			{
				return _damageEffects[damageType][attackType];
            }

			return null;
		}

        /// <summary>
        /// Instantiates the prefab under the manager, initializes it with null state and args, and
        /// deactivates it so it waits in the pool as free. Returns null if the instance is not a
        /// BattleEffect.
        /// </summary>
        private GameObject CreateDamageEffectObject(BattleEffect protoEffect)
        {
			var effectParticle = Instantiate(protoEffect) as BattleEffect;
			GameObject effectObj = null;
			if (effectParticle != null)
            {
				effectParticle.Init(null, null);

                effectParticle.transform.parent = transform;
                effectObj = effectParticle.gameObject;
				effectObj.SetActive(false);
            }
			return effectObj;
        }

        /// <summary>
        /// Plays one queued impact: it takes a free object, activates it, orients it along _dir
        /// when the effect uses direction, moves it to the hit point and starts it.
        /// </summary>
        private void MakeDamageEffect(DamageEffectData effectData)
        {
			if (effectData == null || effectData._attackType == BattleProjectileType.None)
			{
				return;
			}

            var battleEffectObj = GetFreeBattleEffect(effectData._attackType, effectData._damageType);
			if (battleEffectObj == null)
			{
				return;
			}

			var battleEffect = battleEffectObj.GetComponent<BattleEffect>();
			if (battleEffect == null)
			{
				return;
			}

            // Activating the object marks it busy for pool searches until the effect deactivates
            // itself.
            battleEffectObj.SetActive(true);

			if (battleEffect._useDir)
			{
				battleEffect.transform.forward = effectData._dir;
			}

			battleEffect.transform.position = effectData._hitPoint;

			battleEffect.StartEffect();
        }

        /// <summary>
        /// Collects the sounds of the base effects into one set; the HashSet drops names listed by
        /// more than one effect. Loading effects are not included.
        /// </summary>
        public HashSet<string> GetSoundsList()
        {
			var result = new HashSet<string>();
            foreach (var effect in _baseEffects)
            {
                foreach (var sound in effect.Effect.GetSoundsList())
                {
                    result.Add(sound);
                }
            }
            return result;
		}
	}
}
