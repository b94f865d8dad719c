/*
 * Serializable description of one mesh flipbook clip: its id, type, pick weight, loop and
 * no-repeat flags, and frame lists for high and low detail. Meshes stays null until SwitchToLow
 * selects one of the two lists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Rambo.Battle.Visualization
{
    [Serializable]
    public class AnimationItem
    {      
        public string Id;
        
        public AnimationType AnimationType;
        
        public float Weight;

        public bool Loop = true;

        public bool DontPlayTwice;

        private List<Mesh> _currentMeshes;

        public List<Mesh> HiLodMeshes;

        public List<Mesh> LowLodMeshes;

        public List<Mesh> Meshes
        {
            get { return _currentMeshes; }
        }

        public void SwitchToLow (bool low)
        {
            if (low)
            {
                _currentMeshes = LowLodMeshes;
            }
            else
            {
                _currentMeshes = HiLodMeshes;
            }
        }
    }
}
