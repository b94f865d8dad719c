/*
 * Filter choices for the objects to combine: prefabs only, scene objects only, or either.
 */
using UnityEngine;

public enum MB_ObjsToCombineTypes
{
	prefabOnly,
	sceneObjOnly,
	dontCare
}
