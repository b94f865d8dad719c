/*
 * Caches cloned materials so that each source material is cloned at most once per shader: one
 * plain clone, plus one clone for each distinct replacement shader. Get returns a cached clone or
 * makes one through CreateCopy, which swaps the shader on the clone only. GetExisting lists the
 * clones already made without creating any. Remove forgets every cached clone of a source, so the
 * next Get for that source clones it again.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Rambo.Fx
{
    public class MaterialCopyCollection
    {
        /// <summary>
        /// Plain clones keyed by source material, used when Get receives no shader.
        /// </summary>
        private readonly Dictionary<Material, Material> _defaultShaderCopies = new Dictionary<Material, Material>();
        /// <summary>
        /// Per-source inner maps from replacement shader to clone. The inner map is created on the
        /// first custom-shader request for a source.
        /// </summary>
        private readonly Dictionary<Material, Dictionary<Shader, Material>> _customShaderCopies = new Dictionary<Material, Dictionary<Shader, Material>>();

        /// <summary>
        /// Repeated calls with the same source and shader return the same instance, so every caller
        /// shares changes made to it. For example, Get(m) twice yields one clone, while Get(m, s)
        /// yields a second, separate clone.
        /// </summary>
        public Material Get(Material baseMaterial, Shader customShader = null)
        {
            if (customShader == null)
            {
                if (_defaultShaderCopies.ContainsKey(baseMaterial))
                {
                    return _defaultShaderCopies[baseMaterial];
                }
                else
                {
                    var copy = CreateCopy(baseMaterial, null);
                    _defaultShaderCopies[baseMaterial] = copy;
                    return copy;
                }
            }
            else
            {
                if (!_customShaderCopies.ContainsKey(baseMaterial))
                {
                    _customShaderCopies[baseMaterial] = new Dictionary<Shader, Material>();
                }

                if (!_customShaderCopies[baseMaterial].ContainsKey(customShader))
                {
                    var copy = CreateCopy(baseMaterial, customShader);
                    _customShaderCopies[baseMaterial][customShader] = copy;
                    return copy;
                }
                else
                {
                    return _customShaderCopies[baseMaterial][customShader];
                }
            }
        }

        /// <summary>
        /// Builds a new list with the plain clone first and then the shader clones in dictionary
        /// order. The list is empty when nothing is cached for the source.
        /// </summary>
        public IEnumerable<Material> GetExisting(Material baseMaterial)
        {
            var res = new List<Material>();

            if (_defaultShaderCopies.ContainsKey(baseMaterial))
            {
                res.Add(_defaultShaderCopies[baseMaterial]);
            }

            if (_customShaderCopies.ContainsKey(baseMaterial))
            {
                res.AddRange(_customShaderCopies[baseMaterial].Values);
            }

            return res;
        }

        private Material CreateCopy(Material baseMaterial, Shader customShader)
        {
            // Only the clone is altered below; the source material keeps its own shader.
            var copy = Object.Instantiate(baseMaterial) as Material;
            copy.name = baseMaterial.name + "-COPY";
            
            if (customShader != null)
            {
                copy.shader = customShader;
            }

            return copy;
        }

        public void Remove(Material baseMaterial)
        {
            // Dictionary lookups throw on a null key, so a null source is ignored instead of
            // reaching ContainsKey.
            if (baseMaterial == null)
            {
                return;
            }

            if (_defaultShaderCopies.ContainsKey(baseMaterial))
            {
                _defaultShaderCopies.Remove(baseMaterial);
            }

            if (_customShaderCopies.ContainsKey(baseMaterial))
            {
                _customShaderCopies.Remove(baseMaterial);
            }
        }
    }
}
