// Stands in for the AppsFlyer Unity plugin's AppsFlyerTrackerCallbacks: the component that would receive conversion
// data, which the AppsFlyer stand-in never sends.
using UnityEngine;

public class AppsFlyerTrackerCallbacks : MonoBehaviour
{
}
