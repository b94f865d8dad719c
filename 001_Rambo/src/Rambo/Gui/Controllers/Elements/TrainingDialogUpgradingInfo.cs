using Elravan.Locale;
using Rambo.Models;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
	/// <summary>
	/// Shown in the training dialog in place of the squad while the ground is upgraded: the level
	/// it is going to and the time left.
	/// </summary>
	public class TrainingDialogUpgradingInfo : MonoBehaviour
	{
		[SerializeField] private Text _label;
		[SerializeField] private CountdownLabel _timer;

		public void Init(TrainingGroundModel trainingGround, TimeProvider timeProvider)
		{
			// Levels are zero-based: a ground at Level 1 is being upgraded to level 3 as shown.
			_label.text = Locale.TryGet("training_ground_upgrading", trainingGround.Level + 2);
			_timer.Init(timeProvider);
			_timer.SetEndTime(trainingGround.State.endTime);
		}
	}
}
