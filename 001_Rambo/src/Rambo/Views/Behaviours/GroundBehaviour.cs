/*
 * Declares a component with only an empty public constructor.
 */
using UnityEngine;

namespace Rambo.Views.Behaviours
{
    public class GroundBehaviour : MonoBehaviour {
        public GroundBehaviour()
        {
        }
    }
}
