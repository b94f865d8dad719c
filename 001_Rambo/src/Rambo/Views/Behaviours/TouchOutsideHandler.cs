/*
 * Reports primary-button presses and releases that land outside a set of host objects. Each frame,
 * Update asks the extended input module which object is under the pointer and ignores it if it is
 * a host or inside one. Otherwise it raises the down, up and outside-click events. An outside
 * click fires only when the release is within 10 pixels of the recorded press.
 */
using System;
using System.Collections.Generic;
using Elravan.EventSystems;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Rambo.Views.Behaviours
{
	using Input = UnityEngine.Input;

	public class TouchOutsideHandler : MonoBehaviour
	{
		public List<GameObject> _hosts = new List<GameObject>();

		const int _clickMaxOffset = 10;
		private Vector3 _positionDown;

		/// <summary>
		/// Backing fields for the explicit events below, so Update can test whether anyone is
		/// subscribed.
		/// </summary>
		private Action<GameObject> _onPointerDown;
		private Action<GameObject> _onPointerUp;


        public event Action<GameObject> OnPointerDown
        {
            add
            {
                _onPointerDown += value;
            }
            remove
            {
                _onPointerDown -= value;
            }
        }
        public event Action<GameObject> OnPointerUp
        {
            add
            {
                _onPointerUp += value;
            }
            remove
            {
                _onPointerUp -= value;
            }
        }

		public event Action<GameObject> OnPointerOutsideClick;


		private void Update()
		{
			// Work happens only when a relevant subscriber exists.
			var up = Input.GetMouseButtonUp(0)
				&& (_onPointerUp != null || OnPointerOutsideClick != null);
			var down = Input.GetMouseButtonDown(0)
				&& (_onPointerDown != null || OnPointerOutsideClick != null);

			if (up || down)
			{
				// The current input module must implement IExtendedInputModule, or this cast
				// throws.
				var gameObject = ((IExtendedInputModule) EventSystem.current.currentInputModule).GetPointerCurrentRaycastObject();

				if (!IsChildObject(gameObject))
				{
					if (down)
					{
						_positionDown = Input.mousePosition;

						if (_onPointerDown != null)
						{
							_onPointerDown(gameObject);
						}
					}

					if (up)
					{
						if (_onPointerUp != null)
						{
							_onPointerUp(gameObject);
						}

						if (OnPointerOutsideClick != null)
						{
							var delta = Input.mousePosition - _positionDown;

							// Example: a press at (100,100) and a release at (106,108) are 10
							// pixels apart, which still counts as a click.
							if (delta.magnitude <= _clickMaxOffset)
							{
								OnPointerOutsideClick(gameObject);
							}
						}
					}
				}
			}

		}

		public void AddHost(GameObject host)
		{
			if (host == null)
			{
				Debug.LogError("adding null host");
				return;
			}

			_hosts.Add(host);
		}

		public void RemoveHost(GameObject host)
		{
			_hosts.Remove(host);
		}

		private bool IsChildObject(GameObject gameObject)
		{
			// Nothing under the pointer counts as outside.
			if (gameObject == null)
			{
				return false;
			}

			foreach (var host in _hosts)
			{
				// IsChildOf is also true for the host itself.
				if (gameObject.transform.IsChildOf(host.transform))
				{
					return true;
				}
			}

			return false;
		}
	}
}
