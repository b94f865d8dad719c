/*
 * Holds an inspector-serialized texture array on a scene component.
 */
using UnityEngine;

namespace Rambo {
	public class TexturesList : MonoBehaviour {
		[SerializeField] Texture[] _list;
	}
}
