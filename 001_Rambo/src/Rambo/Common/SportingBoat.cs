using Elravan.Gui;
using Rambo.Gui;
using UnityEngine;

namespace Rambo.Common
{
	/// <summary>
	/// The sports boat that sails round the island, from waypoint to waypoint and back to the
	/// first. It sets off when the location is loaded and waits while a window covers the island.
	/// </summary>
	public class SportingBoat : MonoBehaviour
	{
		[SerializeField]
		private Transform[] _waypoints = new Transform[0];
		[SerializeField]
		private float _speed = 3f;

		private GuiManager _guiManager;
		private int _openWindows;
		private int _target;
		private bool _sailing;

		public void Init(GuiManager guiManager)
		{
			if (_guiManager != null)
			{
				_guiManager.OnGuiStackChanged -= OnGuiStackChanged;
			}
			_guiManager = guiManager;
			_guiManager.OnGuiStackChanged += OnGuiStackChanged;
			_openWindows = 0;
			_sailing = _waypoints.Length > 0;
		}

		private void OnGuiStackChanged(GuiControllerBase controller, bool shown)
		{
			_openWindows = Mathf.Max(0, _openWindows + (shown ? 1 : -1));
		}

		private void Update()
		{
			if (!_sailing || _openWindows > 0)
			{
				return;
			}
			var target = _waypoints[_target].position;
			transform.LookAt(target);
			var step = _speed * Time.deltaTime;
			var distance = Vector3.Distance(transform.position, target);
			transform.position = distance <= step ? target : transform.position + (target - transform.position) * (step / distance);
			if (transform.position == target)
			{
				_target = (_target + 1) % _waypoints.Length;
			}
		}

		private void OnDestroy()
		{
			if (_guiManager != null)
			{
				_guiManager.OnGuiStackChanged -= OnGuiStackChanged;
			}
		}
	}
}
