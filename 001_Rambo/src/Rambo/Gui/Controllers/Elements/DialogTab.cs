/*
 * A dialog tab that swaps between selected and deselected views and can be disabled. Disabling
 * deselects it through the virtual Selected setter, desaturates the deselected view and makes its
 * button non-interactive, while enabling resets that effect but leaves the selection unchanged.
 */
using UnityEngine;
using UnityEngine.UI;
using Rambo.Utils.GuiEffect;

namespace Rambo.Gui.Controllers.Elements
{
    public class DialogTab : MonoBehaviour
    {
        [SerializeField] protected string _id;
		[SerializeField] protected Button _button;

        [SerializeField] protected GameObject _selectedView;
		[SerializeField] protected GameObject _deselectedView;

        protected bool _selected;
		protected bool _enabled = true;

		public Button Button { get { return _button; } }
		public string Id { get { return _id; } }

		public virtual bool Selected
		{
			get { return _selected; }
			set
			{
                _selected = value;
				_selectedView.SetActive(_selected);
				_deselectedView.SetActive(!_selected);
			}
		}

		public virtual bool Enabled
		{
			get { return _enabled; }
			set
			{
				_enabled = value;
				if (!_enabled)
				{
					Selected = false;
					GuiEffect.Desaturate(_deselectedView, true);
				}
				else
				{
					GuiEffect.Reset(_deselectedView);
				}

				_button.interactable = _enabled;
			}
		}
    }
}
