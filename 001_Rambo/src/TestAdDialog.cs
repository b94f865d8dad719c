/*
 * An ad dialog that closes itself, then raises an event for either dismissal or a completed watch.
 */
using Elravan.Common;
using Elravan.Gui;
using Elravan.Locale;
using Elravan.Rambo.Resources;
using Elravan.Resources;
using lanvetor.rambo.gameData;
using UnityEngine;
using UnityEngine.UI;
using System;

public class TestAdDialog : Rambo.Gui.GuiController
{

    /// <summary>
    /// Both events start with empty handlers, so raising them without subscribers does not throw.
    /// </summary>
    public event Action OnCloseEvent = () => { };

    public event Action OnAdWatchedEvent = () => { };

    public void onAdClose()
    {
        Close();
        OnCloseEvent();
    }

    public void onAdWached()
    {
        Close();
        OnAdWatchedEvent();
    }

}
