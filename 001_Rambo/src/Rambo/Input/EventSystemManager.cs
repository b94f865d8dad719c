/*
 * Sets up scene input. It ensures a RamboTouchInputModule is on this object, publishes it through
 * a static accessor, and converts the event system's drag threshold from centimetres to pixels for
 * the screen's density.
 */
using Elravan.EventSystems;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Rambo.Input {
public class EventSystemManager : MonoBehaviour {
    private const float _inchToCm = 2.54f;
    [SerializeField]
    private EventSystem _eventSystem;
    /// <summary>
    /// Static, so every caller shares the module stored by the most recent Awake.
    /// </summary>
    private static IExtendedInputModule _inputModule;

    [SerializeField]
    private float _dragThresholdCm = 0.5f;

    private void Awake() {
        RamboTouchInputModule module = gameObject.GetComponent<RamboTouchInputModule>();
        if (module == null)
            module = gameObject.AddComponent<RamboTouchInputModule>();
        _inputModule = module;
														    
        if (_eventSystem == null) {
            _eventSystem = GetComponent<EventSystem>();
        }
														    
        SetDragThreshold();
    }
														    
    private void SetDragThreshold() {
        // Unity reports dpi 0 when unknown, and 200 is used then. Example: 0.5 cm at 200 dpi gives
        // 0.5 * 200 / 2.54 = 39.37, truncated to 39 pixels.
        float dpi = Screen.dpi < 1 ? 200 : Screen.dpi;
        int scaledDragThreshold = (int)(_dragThresholdCm*dpi/_inchToCm);

        Debug.Log("dpi = " + dpi + " (" + Screen.dpi + ")");
        Debug.Log("threshold = " + scaledDragThreshold);
														    
        _eventSystem.pixelDragThreshold = scaledDragThreshold;
    }

    public static IExtendedInputModule ExtendedInputModule
    {
        get { return _inputModule; }
    }

    /// <summary>
    /// Does nothing until some manager's Awake has stored a module.
    /// </summary>
    public static void SetClickedObject(GameObject clickedObject)
    {
        if (_inputModule != null)
        {
            _inputModule.SetClickedObject(clickedObject);
        }
    }
}
}
