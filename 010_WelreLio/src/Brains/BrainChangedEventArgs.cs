using System;

namespace WelreLio.Brains;

public class BrainChangedEventArgs : EventArgs
{
    public WelreLio.Brains.BrainSession.ChangeKind Kind;
    public bool IsLocal;
}
