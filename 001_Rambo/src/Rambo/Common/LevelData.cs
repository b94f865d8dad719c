/*
 * Extends the fog setup with a level-wide ground texture, tiling value and light compensation,
 * published as global shader properties. It also holds named slot containers and a boat reference.
 * Initialize applies the base fog settings first, then the globals, and runs from the inherited
 * Awake, in edit mode as well.
 */
using Assets.Scripts.Rambo.Common;
using System.Collections.Generic;
using UnityEngine;
using Rambo.Views;

namespace Rambo.Common
{
	[ExecuteInEditMode]
	public class LevelData : FogData
	{
		#pragma warning disable 649
		[SerializeField]
		private Texture _baseGroundTexture;
		[SerializeField]
		private float _baseGroundTextureTile = 0.1f;
		[SerializeField]
		private Color _baseGroundLightCompensation = Color.gray;
		[SerializeField]
		private List<SlotData> _slots;

		[SerializeField]
		public SportingBoat SportingBoat;

		#pragma warning restore 649

		[System.Serializable]
		public class SlotData
		{
			public string Name;
			public Transform Container;
		}

		public override void Initialize()
		{
			base.Initialize();
			Shader.SetGlobalTexture("_BaseGroundTexture", _baseGroundTexture);
			Shader.SetGlobalFloat("_baseGroundTextureTile", _baseGroundTextureTile);
			Shader.SetGlobalColor("_BaseGroundLightCompensation", _baseGroundLightCompensation);
		}

		public Transform GetSlotPosition(string slotId)
		{
			if (_slots != null)
			{
				foreach (var slot in _slots)
				{
					// Linear search: the first slot with a matching name wins. Null is returned
					// when nothing matches or the list is unset.
					if (slot.Name == slotId)
					{
						return slot.Container;
					}
				}
			}
			return null;
		}
    }
}
