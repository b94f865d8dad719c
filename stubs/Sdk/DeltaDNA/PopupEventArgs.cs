// Stands in for the DeltaDNA Unity SDK's PopupEventArgs: what a popup's Dismiss and Action events carry.
using System;

namespace DeltaDNA
{
    public class PopupEventArgs : EventArgs
    {
    }
}
