/*
 * Enumerates four back button kinds used under the preview screens namespace.
 */
using UnityEngine;
using Rambo;


namespace Assets.Scripts.Rambo.Gui.Controllers.PreviewScreens
{
    public enum BackButtonType
    {
        Home,
        GlobalMap,
        Carrier,
        ClanWar
    }
}
