using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
    /// <summary>
    /// Sits beside a button that must not be pressed twice (a share whose post awaits its reply):
    /// Disable turns the button off.
    /// </summary>
    [RequireComponent(typeof(Button))]
    public class ButtonDisabler : MonoBehaviour
    {
        public void Disable()
        {
            GetComponent<Button>().interactable = false;
        }
    }
}
