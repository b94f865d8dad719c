/*
 * Option enums for mesh baking: lightmap UV2 handling, output targets, texture packing algorithm,
 * a second output target set, and renderer type.
 */
using UnityEngine;
using DigitalOpus.MB.Core;

namespace DigitalOpus.MB.Core{
	public enum MB2_LightmapOptions{
		preserve_current_lightmapping,
		ignore_UV2,
		copy_UV2_unchanged,
		generate_new_UV2_layout
	}

	public enum MB2_OutputOptions{
		bakeIntoSceneObject,
		bakeMeshAssetsInPlace,
		bakeIntoPrefab
	}

	public enum MB2_PackingAlgorithmEnum{
		UnitysPackTextures,
		MeshBakerTexturePacker
	}

	/// <summary>
	/// This is separate from MB2_OutputOptions and adds a texture-atlas-only choice, with a
	/// different member order.
	/// </summary>
	public enum MB_OutputOptions{
		bakeIntoPrefab,
		bakeMeshsInPlace,
		bakeTextureAtlasesOnly,
		bakeIntoSceneObject
	}

	public enum MB_RenderType{		
		meshRenderer,
		skinnedMeshRenderer		
	}
}
