/*
 * Declares an empty component that is marked to run in edit mode.
 */
using UnityEngine;

namespace Rambo.Views.Behaviours
{
	[ExecuteInEditMode]
	public class GizmoCube : MonoBehaviour {
	}
}
