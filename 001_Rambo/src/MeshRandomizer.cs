/*
 * On Awake, picks a random mesh (integer Random.Range excludes the max), assigns it, then destroys
 * this component.
 */
using UnityEngine;

public class MeshRandomizer : MonoBehaviour
{
	[SerializeField] private Mesh[]       _Mesh;
	[SerializeField] private MeshFilter   _MeshFilter;

	private void Awake()
	{
		int tID = Random.Range(0, _Mesh.Length);
        _MeshFilter.mesh = _Mesh[tID];
        Destroy(this);
	}
}
