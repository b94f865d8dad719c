/*
 * At startup, sets the mesh's bounds to the configured center and size, then removes this
 * component.
 */
using UnityEngine;

public class CustomBound : MonoBehaviour
{

	public Bounds m_bounds;

	void Start()
	{
		Mesh mesh = GetComponent< MeshFilter >().mesh;
		mesh.bounds = new Bounds( m_bounds.center, m_bounds.size );
		m_bounds = mesh.bounds;
		renderer.material = renderer.material;
        Destroy(this);
	}
}
