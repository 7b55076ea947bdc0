/*
 * Immutable result of a clipboard inspection: the menu label, the callback that performs the paste
 * in a chosen mode, and the AddToDate flag that PasteOnItemAction uses to disable itself.
 */
using System;

namespace WelreLio.Desktop.Application.Action.Actions.NavigateActions.PasteActions
{
    public class PasteData
    {
        public string Text { get; private set; }

        public Action<PasteActionType> PasteAction { get; private set; }

        public bool AddToDate { get; private set; }

        public PasteData( string text, Action<PasteActionType> pasteAction, bool addToDate = false )
        {
            Text = text;
            PasteAction = pasteAction;
            AddToDate = addToDate;
        }

        public enum PasteActionType
        {
            PasteOnPlex = 0,
            PasteOnItem = 1,
        }
    }
}
