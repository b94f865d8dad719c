using Elravan.Locale;
using Rambo.SharedLogic;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
	/// <summary>
	/// The advice line of the task list: the description of the first advice whose condition the player has
	/// still to meet (the logic's ChooseAdvice), checked again after each command, and hidden while there is
	/// none. The tutorial highlights it.
	/// </summary>
	public class AdviceMediator : MonoBehaviour
	{
		[SerializeField]
		Text _text;
		[SerializeField]
		GameObject _highlight;

		ISharedLogic _logic;

		public void Init(DataCenter dataCenter, ISharedLogic logic, GuiManager guiManager)
		{
			_logic = logic;
			_logic.CommandExecuted -= UpdateAdvice;
			_logic.CommandExecuted += UpdateAdvice;
			UpdateAdvice();
		}

		public void Higlight(bool on)
		{
			_highlight.SetActive(on);
		}

		void UpdateAdvice()
		{
			int? adviceId = _logic.Queries.ChooseAdvice();
			gameObject.SetActive(adviceId != null);
			if (adviceId != null)
			{
				_text.text = Locale.TryGet(_logic.Defs.advices[adviceId.Value].desc);
			}
		}

		void OnDestroy()
		{
			if (_logic != null)
			{
				_logic.CommandExecuted -= UpdateAdvice;
			}
		}
	}
}
