// Stands in for Unity's Standard Assets script CombineChildren (combines the child meshes of an
// object into one per material). Nothing is drawn here, so the children are left as they are.
using UnityEngine;

[AddComponentMenu("Mesh/Combine Children")]
public class CombineChildren : MonoBehaviour
{
	public int frameToWait = 0;
	public bool generateTriangleStrips = true;
}
