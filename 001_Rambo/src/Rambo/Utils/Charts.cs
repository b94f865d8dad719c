using Elravan.Native.DeviceInfo;
using UnityEngine;

namespace Rambo.Utils
{
    /// <summary>
    /// Debug overlay (the "showDebugInfo" setting): the frame rate of the FPS meter and the
    /// device's memory use, written in the screen's top left corner.
    /// </summary>
    public class Charts : MonoBehaviour
    {
        private IDeviceInfoProvider _deviceInfo;
        private FpsMeter _fpsMeter;

        public void Setup(IDeviceInfoProvider deviceInfo, FpsMeter fpsMeter)
        {
            _deviceInfo = deviceInfo;
            _fpsMeter = fpsMeter;
        }

        private void OnGUI()
        {
            if (_fpsMeter != null)
            {
                GUI.Label(new Rect(10, 10, 300, 20), string.Format("FPS {0} (avg {1}, min {2}, max {3})",
                    _fpsMeter.CurFps, _fpsMeter.AverageFps, _fpsMeter.MinFps, _fpsMeter.MaxFps));
            }

            if (_deviceInfo != null)
            {
                GUI.Label(new Rect(10, 30, 300, 20), string.Format("Memory {0:0} / {1:0} MB",
                    _deviceInfo.GetUsedMemoryMb(), _deviceInfo.GetTotalMemoryMb()));
            }
        }
    }
}
