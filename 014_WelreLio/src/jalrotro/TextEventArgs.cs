/*
 * Event argument that carries one read-only string, set once by the constructor.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace WelreLio.jalrotro
{
    [SuppressMessage("ReSharper", "IdentifierTypo")]
    public class TextEventArgs : EventArgs
    {
        public string Text { get; }

        public TextEventArgs(string text)
        {
            Text = text;
        }
    }
}
