/*
 * Holds the state shared by progress widgets: a current value, a capacity, a format string for the
 * label, and the label and image they draw into. Subclasses override the setters to redraw.
 */
using UnityEngine;
using UnityEngine.UI;


namespace Rambo.Gui.Controllers.Elements
{
    public class ProgresBase : MonoBehaviour
    {
        [SerializeField]
        protected Text _valueText;
        [SerializeField]
        protected Image _valueImage;
        [SerializeField]
        protected string _format = "{0}";

        /// <summary>
        /// Both numbers start at -1 and Reset returns them there, so the first SetValue or
        /// SetCapacity with a non-negative number differs from the stored one and makes ProgressBar
        /// recalculate.
        /// </summary>
        protected long _capacity = -1;
        protected long _currentValue = -1;

        public Text Text { get { return _valueText; } }

        public void SetFormat(string format)
        {
            _format = format;
        }

        public virtual void SetValue(long value, bool immediate = false)
        {
            _currentValue = value;
        }

        public virtual void SetCapacity(long value)
        {
            _capacity = value;
        }

        public virtual void Reset()
        {
            _currentValue = _capacity = -1;
        }
    }
}
