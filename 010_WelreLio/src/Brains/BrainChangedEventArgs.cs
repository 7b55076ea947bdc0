/*
 * Event data for a brain change: the change kind and a local flag.
 */
using System;

namespace WelreLio.Brains;

public class BrainChangedEventArgs : EventArgs
{
    public WelreLio.Model.BrainSession.ChangeKind Kind;
    public bool IsLocal;
}
