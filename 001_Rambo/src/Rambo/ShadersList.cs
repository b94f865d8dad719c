/*
 * Holds a serialized array of shaders set on the component.
 */
namespace Rambo
{
    using UnityEngine;

    public class ShadersList : MonoBehaviour
    {
        [SerializeField]
        private Shader[] _list;
    }
}
