using UnityEngine;

namespace Rambo.Gui.Controllers.Elements
{
	/// <summary>
	/// A training dialog tab, one per training ground: an appendable tab stands for a ground that
	/// can still be bought, a locked one for a ground beyond the current limit.
	/// </summary>
	public class TrainingDialogTab : DialogTab
	{
		[SerializeField] private GameObject _appendView;
		[SerializeField] private GameObject _lockedView;

		private bool _appendable;
		private bool _locked;

		public bool Appendable
		{
			get { return _appendable; }
			set
			{
				_appendable = value;
				_appendView.SetActive(value);
			}
		}

		public bool Locked
		{
			get { return _locked; }
			set
			{
				_locked = value;
				_lockedView.SetActive(value);
			}
		}
	}
}
