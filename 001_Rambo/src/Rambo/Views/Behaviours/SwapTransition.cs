/*
 * Animates one map item hopping to a new cell during a swap preview. Launch records the start and
 * destination, detaches and hides the item's ground plane, and schedules the ground to reappear at
 * the destination. Update moves the item along an arc and starts levitation on arrival. Finish
 * keeps the destination as the view position while Cancel restores the model coords; both stop the
 * ground fade and re-dock the ground under the view.
 */
using Elravan.Common;
using Rambo.Gui.Canvases;
using Rambo.Utils;
using UnityEngine;
using Rambo.Views.Common;

namespace Rambo.Views.Behaviours
{
	public class SwapTransition : MonoBehaviour
	{
		public bool IsFinished { get; private set; }

		private IMapItemView _view;
		private float _startTime;
		private Vector3 _startPos;
		private Vector3 _destPos;
		private MapItemGroundPlane _ground;
		private Timer _showGroundTimer;

		[SerializeField] private float _yMax = 3;
		[SerializeField] private float _transitionTime = 0.35f;

		public void Launch(IMapItemView view, Vector2 destination)
		{
			_view = view;
			_startPos = _view.CurrentPosition.Vector2ToVector3();
			_destPos = destination.Vector2ToVector3();
			_startTime = Time.time;

            if (_view.ViewData != null && _view.ViewData.GroundPlane != null)
            {
                _ground = _view.ViewData.GroundPlane.GetComponent<MapItemGroundPlane>();
            }
            if (_ground == null)
            {
                return;
            }
			HideGround();
			// The delay is the transition time minus the ground's own fade time, so the ground
			// finishes appearing as the item lands.
			_showGroundTimer = Timer.Create(_transitionTime - _ground.TransitionTime, ShowGround, false);
		}

		void Update()
		{
			if (IsFinished)
			{
				return;
			}

			var dt = Time.time - _startTime;

			if (dt < _transitionTime)
			{
				var newPos = Vector3.Lerp(_startPos, _destPos, dt / _transitionTime);
				// Height follows a half sine: with the defaults, dt 0.175 of 0.35 gives sin(pi/2)
				// = 1, so y is 3, falling back to 0 at the end.
				var yPos = _yMax * Mathf.Sin(dt * Mathf.PI / _transitionTime);
				// Replaces the lerped y, so the arc height alone sets y.
				newPos.y = yPos; 
				gameObject.transform.position = newPos;
			}
			else
			{
				IsFinished = true;
				gameObject.transform.position = _destPos;
				_view.StartLevitation();
			}
		}

		public void Redirect(Vector2 newDestination)
		{
			_destPos = newDestination.Vector2ToVector3();

			if (IsFinished)
			{
				gameObject.transform.position = _destPos;
			}

			// A null timer with a ground present means the ground is already shown, so it is moved
			// to follow the new target.
			if (_showGroundTimer == null && _ground != null)
			{
				_ground.transform.position = _destPos;
			}
		}

		public void Finish()
		{
			IsFinished = true;
			_view.CurrentPosition = _destPos.Vector3ToVector2();
			_view.StopLevitation();

			StopGroundAlphaTransition();
			DockGround();
		}

		public void Cancel()
		{
			IsFinished = true;
			_view.CurrentPosition = _view.Model.Coords;
			_view.StopLevitation();

			StopGroundAlphaTransition();
			DockGround();
		}

		private void HideGround()
		{
			// Unparented so the ground stays in place while the item flies.
			_ground.transform.parent = null;
			_ground.HideGround();
		}

		private void ShowGround()
		{
			Timer.DestroyTimer(ref _showGroundTimer);
			_showGroundTimer = null;
			_ground.transform.position = _destPos;
			_ground.ShowGround();
		}

		private void DockGround()
		{
			if (_ground == null
				|| _view.ViewData == null)
			{
				return;
			}

			_ground.transform.parent = _view.ViewData.transform;
			_ground.transform.localPosition = Vector3.zero;

			// Cleared so a later Finish or Cancel skips docking.
			_ground = null;
		}

		private void StopGroundAlphaTransition()
		{
			Timer.DestroyTimer(ref _showGroundTimer);
			_showGroundTimer = null;

			if (_ground != null)
			{
				_ground.CancelTransition();
			}
		}
	}
}
