/*
 * Manages the materials and visual effects of one renderer. It keeps a cached array of the
 * renderer's materials, starting from a base material, and can add or remove extra materials by
 * name. It cycles a colour between two values every frame. It plays a timed selection effect that
 * adds a glow material and a clip to a child object and removes them when the clip ends. It also
 * pushes a disable factor into every material it knows about. The material copies used for colour
 * animation come from one static collection shared by all instances, and entries are removed from
 * it when an instance is destroyed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Rambo.Fx;
using Rambo.Views.Behaviours;
using UnityEngine;

namespace Rambo.Fx
{
    public class RenderHelper:MonoBehaviour
    {
		[SerializeField] private Renderer _renderer;
        [SerializeField] private Material _baseMaterial;
		[SerializeField] private GameObject _scalableParent;
        
        /// <summary>
        /// Static, so every RenderHelper shares it; entries are keyed by base material and released
        /// in OnDestroy.
        /// </summary>
        private static readonly MaterialCopyCollection _copyCollection = new MaterialCopyCollection();
		
        public void Init(Renderer renderer, Material material)
		{
            _renderer = renderer;
            _baseMaterial = material;
		}

		public Renderer GetRenderer()
        {
            return _renderer;
        }
		
        public void SetRenderMaterial(Material material)
		{
            // Assigns the renderer's single material but leaves the cached _materials array as it
            // was.
            _renderer.material = material;
			_baseMaterial = material;
		}

		#region Extra materials

        /// <summary>
        /// Adding is skipped when a material with a matching name is already present. Removal drops
        /// every material whose name contains the given name. For example, passing a material named
        /// "Glow" also removes "Glow-COPY".
        /// </summary>
        public void UseExtraMaterial(Material extraMaterial, bool use)
		{
			if(use)
			{
				if (!IsMaterialExist(extraMaterial))
				{
					// The array grows by one, so the extra material lands after all current ones;
					// slot 0 stays the base or animated material.
					var newMaterials = new Material[Materials.Length + 1];
					_materials.CopyTo(newMaterials, 0);
					newMaterials[Materials.Length] = extraMaterial;
					Materials = newMaterials;
				}
			}
			else
			{
				if(IsMaterialExist(extraMaterial))
				{
					var tmpList = new List<Material>();
					for (var i = 0; i < Materials.Length; i++)
					{
						if (!_materials[i].name.Contains(extraMaterial.name))
						{
							tmpList.Add(Materials[i]);
						}
					}
					Materials = tmpList.ToArray();
				}
			}
		}

		private Material[] Materials
		{
			get
			{
				// Built lazily from _baseMaterial, so the first access after Init or
				// SetRenderMaterial reflects that material.
				if (_materials == null)
				{
					_materials = new[] {_baseMaterial};
				}
				return _materials;
			}
			set
			{
				// Updates the cache and the renderer together so later name checks see the same
				// list the renderer draws.
				_renderer.materials = _materials = value;
			}
		}

		private Material Material
		{
			get { return Materials[0]; }
			// Replaces slot 0 in the cached array and also sets the renderer's material, keeping
			// the other slots in place.
			set { _renderer.material = Materials[0] = value; }
		}

		private bool IsMaterialExist(Material material)
		{
			// This is a substring match, not an identity check: a material counts as present when
			// any existing name contains its name.
			return Materials.Any(mat => mat.name.Contains(material.name));
		}
		#endregion
		
		#region Base color machanics

		private Color _color1;
        private Color _color2;
        private float _t;
		/// <summary>
		/// Rate at which _t advances per unscaled second. At 0.7 a full colour round trip (_t
		/// advancing by 2) takes about 2.9 s.
		/// </summary>
		private float _changePerSecond = 0.7f;
		/// <summary>
		/// Once set, colour animation stays off for this instance; nothing here clears it.
		/// </summary>
		private bool _wasFailed;
		private Material[] _materials;
		
        public void SetDefaultMaterial()
        {
            Material = _baseMaterial;
            // _t = 0 is the "not animating" state that Update checks.
            _t = 0;
        }

        public virtual void AnimateColors(Color color1, Color color2, float speed, bool tintOn = false, Shader customShader = null)
		{
			_color1 = color1;
		    _color2 = color2;
		    _changePerSecond = speed;
		    // Swaps slot 0 for the material the shared collection returns for this base material
		    // and optional shader, before the keyword is toggled on it.
		    Material = _copyCollection.Get(_baseMaterial, customShader);
		    
		    if (tintOn)
		    {
		        Material.EnableKeyword("TINT_ON");
		    }
            else
            {
                Material.DisableKeyword("TINT_ON");
            }

			// The smallest positive value makes Update's _t > 0 test pass, so animation starts
			// from the first colour on the next frame.
			_t = Single.Epsilon;
		}

        private void Update()
        {            
            if (_t > 0 && !_wasFailed)
            {
				// PingPong maps _t into 0..1..0, so the colour moves from _color1 to _color2 and
				// back. For example, _t = 1.5 gives 0.5, the midpoint.
				var currentColor = Color.Lerp(_color1, _color2, Mathf.PingPong(_t, 1));
                SetMaterialColor(currentColor);
                // Unscaled time keeps the colour moving while Time.timeScale is 0.
                _t += Time.unscaledDeltaTime*_changePerSecond;
            }
        }

        void SetMaterialColor(Color color)
        {
            if (_renderer == null)
            {
                Debug.LogWarning("RenderHelper has no assigned _renderer for object : " + name);
                _wasFailed = true;
                return;
            }
            // Missing _Color disables further animation. _Transparency is optional and receives
            // the colour's alpha.
            if (_renderer.sharedMaterial.HasProperty("_Color"))
            {
                _renderer.sharedMaterial.SetColor("_Color", color);
            }
            else
            {
                _wasFailed = true;
                Debug.LogWarning("RenderHelper has no property _Color for : " + _renderer.gameObject.name);
            }
            if (_renderer.sharedMaterial.HasProperty("_Transparency"))
            {
                _renderer.sharedMaterial.SetFloat("_Transparency", color.a);
            }
        }

        void OnDestroy()
        {
            _copyCollection.Remove(_baseMaterial);
        }

		#endregion

        #region Selected machanics

        private Animation SelectAnimation
        {
            get
            {
                // Returns null without a scalable parent; otherwise adds the Animation component
                // on first use, with autoplay off so it plays only on request.
                if (_scalableParent == null)
                {
                    return null;
                }
                if (_selectAnimation == null)
                {
                    _selectAnimation = _scalableParent.AddComponent<Animation>();
                    _selectAnimation.playAutomatically = false;
                }
                return _selectAnimation;
            }
        }

        public BuildingGlowFactor BuildingGlow
        {
            get
            {
                if (_scalableParent == null)
                {
                    return null;
                }
                // Added to the scalable parent on first access; callers must check for null when
                // there is no parent.
                if (_buildingGlow == null)
                {
                    _buildingGlow = _scalableParent.AddComponent<BuildingGlowFactor>();
                }
                return _buildingGlow;
            }
        }

        private Animation _selectAnimation;
        private BuildingGlowFactor _buildingGlow;
        private IEnumerator _disableAnimation;

        /// <summary>
        /// A new call stops the pending cleanup coroutine, so only the latest selection's timer
        /// clears the effect.
        /// </summary>
        public void PlaySelectAnimation(CommonMapItemSettings settings)
        {
            if (settings == null)
            {
                return;
            }

            if (_scalableParent == null)
            {
                return;
            }

            SetSelectMaterial(settings);
            SetSelectClip(settings);

            if (_disableAnimation != null)
            {
                StopCoroutine(_disableAnimation);
            }

            _disableAnimation = DisableAnimation(settings);
            StartCoroutine(_disableAnimation);
        }

        private void SetSelectClip(CommonMapItemSettings settings)
        {
            SelectAnimation.enabled = true;

            // The clip is registered once under a fixed name; later calls reuse the first
            // registered clip, while the timer still uses settings.SelectAnimation.length.
            var clip = SelectAnimation.GetClip("SelectAnimation");

            if (clip == null)
            {
                clip = settings.SelectAnimation;
                SelectAnimation.AddClip(clip, "SelectAnimation");
            }

            SelectAnimation.Stop();
            SelectAnimation.Play("SelectAnimation");
        }

        private void SetSelectMaterial(CommonMapItemSettings settings)
        {
            var currentCount = Materials.Length;
            // Each call makes a fresh instance named "<name>-COPY". If an earlier copy is still
            // attached, the name check rejects this one and the warning branch runs.
            var materialCopy = Instantiate(settings.SelectMaterial) as Material;
            materialCopy.name = settings.SelectMaterial.name + "-COPY";
            UseExtraMaterial(materialCopy, true);

            // A longer array is the only signal that UseExtraMaterial really appended the copy, so
            // the glow is bound only in that case.
            if (currentCount < Materials.Length)
            {
                if (materialCopy.HasProperty("_SelectFactor"))
                {
                    BuildingGlow.enabled = true;
                    BuildingGlow.Init(materialCopy, "_SelectFactor");
                }
                else
                {
                    Debug.LogWarning("no _SelectFactor in SelectMaterial");
                }
            }
            else
            {
                Debug.LogWarning(string.Format("Material {0} was not added with UseExtraMaterial", materialCopy));
            }
        }

        private IEnumerator DisableAnimation(CommonMapItemSettings settings)
        {
            yield return new WaitForSeconds(settings.SelectAnimation.length);

            SelectAnimation.enabled = false;
            BuildingGlow.enabled = false;
            // Passing the original material removes the "-COPY" instance too, because removal
            // matches names that contain the original's name.
            UseExtraMaterial(settings.SelectMaterial, false);
            // Clearing the handle tells PlaySelectAnimation there is no pending cleanup to stop.
            _disableAnimation = null;
        }

		#endregion

        #region EndlessPreview
        public void SetDisableFactor(float value)
        {
            const string f = "_DisableFactor";

            // Writes the factor into the current renderer materials, the base material and every
            // copy the shared collection holds for it, so any material swapped in later already
            // carries the value.
            foreach (var mat in Materials)
            {
                if (mat.HasProperty(f))
                {
                    mat.SetFloat(f, value);
                }
            }

            if (_baseMaterial.HasProperty(f))
            {
                _baseMaterial.SetFloat(f, value);
            }

            var materialsCopies = _copyCollection.GetExisting(_baseMaterial);
            foreach (var mat in materialsCopies)
            {
                if (mat.HasProperty(f))
                {
                    mat.SetFloat(f, value);
                }
            }
        }

        public void SetActiveRendererObject(bool value)
        {
            _renderer.gameObject.SetActive(value);
        }

        public bool IsActiveRendererObject()
        {
            return _renderer.gameObject.activeSelf;
        }
        #endregion
    }
}
