/*
 * Bottom menu of training actions: a strengthen-squads button and a speed-up-training button that
 * shows its price. SetEnvironment must run first; it stores the data center and GUI manager and
 * records whether the shown map belongs to the user. TrySetUnitsMenuVisible inspects the training
 * grounds and passes the result to each button setter. Each setter toggles its named button and
 * then decides whether the whole menu is shown. The speed-up action opens a confirmation dialog
 * whose callback speeds up training and refreshes the units menu.
 */
using Elravan.Locale;
using Rambo.Gui;
using Rambo.Gui.Controllers;
using Rambo.Gui.Data;
using Rambo.Models;
using Rambo.SharedLogic;
using Rambo.Utils;
using UnityEngine;
using System.Linq;


namespace Rambo.Gui.Controllers
{	
	public class TrainSquadsMenu : MonoBehaviour
	{
		[SerializeField]
		private GameObject[] _buttons;
		[SerializeField]
		private UnityEngine.UI.Text _speedupTrainingPrice;

		private DataCenter _dataCenter;
		private GuiManager _guiManager;

		private bool _isOwnState;

		public void SetEnvironment(DataCenter dataCenter, ISharedLogic logic, GuiManager guiManager)
		{
			_guiManager = guiManager;
			_dataCenter = dataCenter;
			
			// The map counts as the user's own when it has no owner or when the owner's userId
			// matches self; otherwise TrySetUnitsMenuVisible always hides the menu.
			_isOwnState = logic.Data.owner == null || logic.Data.owner.userId == logic.Data.self.userId;
		}

		/// <summary>
		/// Finds a button by its GameObject name, so the setters depend on buttons named exactly
		/// "StrengthenSquadsButton" and "SpeedupTrainingButton".
		/// </summary>
		private GameObject GetBottomMenuButton(string name)
		{
			return _buttons.FirstOrDefault(button => button.name == name);
		}
		
		private bool IsAllBottomMenuButtonsHidden()
		{
			return _buttons.All(button => !button.activeSelf);
		}

		public void SetVisible(bool visible)
		{
			gameObject.SetActive(visible);
		}

		/// <summary>
		/// Showing any button shows the menu, but hiding one hides the menu only when every button
		/// is now inactive. For example, hiding strengthen while speed-up is active leaves the menu
		/// visible.
		/// </summary>
		private void TestBottomMenuVisible(bool elementVisibleChanged)
		{
			if (elementVisibleChanged)
			{
				SetVisible(true);
			}
			else if (IsAllBottomMenuButtonsHidden())
			{
				SetVisible(false);
			}
		}
		
		public void SetStrengthenSquadsButtonVisible(bool visible)
		{
			GetBottomMenuButton("StrengthenSquadsButton").SetActive(visible);

			TestBottomMenuVisible(visible);
		}

		public void SetSpeedupTrainingButtonVisible(bool visible)
		{
			GetBottomMenuButton("SpeedupTrainingButton").SetActive(visible);

			TestBottomMenuVisible(visible);
			
			if (visible)
			{
				UpdateSpeedUpAllCost();
			}
		}

		public void OnStrengthenSquads()
		{
            _guiManager.Show<StrengthenSquadsDialog>().Init();
		}

		public void OnSpeedupTraining()
		{
			var speedupTrainingCosts = _dataCenter.MapModel.GetSpeedupTrainingCost();
			var trainings = _dataCenter.MapModel.GetMapItems<TrainingGroundModel>();

			var deadHeroesCount = 0;
			var trainingSquadsCount = 0;

			// Counts grounds in training and grounds holding a dead hero separately, so one ground
			// can add to both counts.
			foreach (var training in trainings)
			{
				if (training.State.IsTraining())
				{
					trainingSquadsCount ++;
				}

				if (training.Hero != null && training.Hero.Dead)
				{
					deadHeroesCount++;
				}
			}

			var speedUpDialogLabel = "speed_up_dialog_label";
			var speedUpDialogQuestion = "training_speed_up_dialog_question";

			string subject;
			// Both kinds present selects the combined text key, only dead heroes selects the hero
			// key, and everything else selects the squad key.
			if (deadHeroesCount > 0 && trainingSquadsCount > 0)
			{
				subject = "speedup_all_training_dialog_text";
			}
			else
			{
				subject = deadHeroesCount > 0 ? "hero_genitive" : "squad_genitive";
			}

			// The plural form follows the total count; for example, 2 dead heroes and 3 training
			// squads give 5 with the combined key.
			var units = Locale.GetPluralForm(subject, string.Empty, deadHeroesCount + trainingSquadsCount).ToLower();
			
			SpeedupDialog.Show(_guiManager, speedUpDialogLabel, speedUpDialogQuestion, speedupTrainingCosts, units, () =>
			{
				_dataCenter.MapModel.SpeedupTraining();
				
				_guiManager.TryGet<ScreenGlobal>(screen => screen.UpdateUnitsMenu());
			});
		}
		
		public void TrySetUnitsMenuVisible(bool visible)
		{
			if (visible && _isOwnState)
			{
				// Runs only for the user's own map; each setter shows or hides its button and
				// updates the menu's visibility.
				SetStrengthenSquadsButtonVisible(HasEmptyUnitFreeSpace());
				SetSpeedupTrainingButtonVisible(HasTrainingSquads());
			}
			else
			{
				SetVisible(false);
			}
		}

		/// <summary>
		/// Displays only the "real" resource part of the speed-up cost.
		/// </summary>
		public void UpdateSpeedUpAllCost()
		{
			var cost = _dataCenter.MapModel.GetSpeedupTrainingCost();
			var realCost = cost.GetResource("real");
			_speedupTrainingPrice.text = realCost.ToString();
		}

		private bool HasEmptyUnitFreeSpace()
		{
			var trainings = _dataCenter.MapModel.GetMapItems<TrainingGroundModel>();
			
			foreach (var training in trainings)
			{
				// Only idle grounds with free unit space make strengthening available.
				if (training.State.stateId == "idle" && training.EmptyUnitFreeSpace() > 0)
				{
					return true;
				}
			}

			return false;
		}
		
		private bool HasTrainingSquads()
		{
			var trainings = _dataCenter.MapModel.GetMapItems<TrainingGroundModel>();
			
			foreach (var training in trainings)
			{
				// Returns true at the first ground that is in the "training" state or holds a dead
				// hero.
				if (training.State.stateId == "training")
				{
					return true;
				}
				
				if (training.Hero != null && training.Hero.Dead)
				{
					return true;
				}
			}

			return false;
		}
	}
}
