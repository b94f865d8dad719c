// Stands in for the Fyber (SponsorPay) Unity plugin's SponsorPayPluginMonoBehaviour: the component that creates the
// plugin instance.
using SponsorPay;
using UnityEngine;

public class SponsorPayPluginMonoBehaviour : MonoBehaviour
{
    public static SponsorPayPlugin PluginInstance { get; private set; }

    void Awake()
    {
        PluginInstance = new SponsorPayPlugin();
    }
}
