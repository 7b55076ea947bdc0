/*
 * Default paste action: it is visible, enabled and labelled from the current GetPasteData result,
 * and when executed it runs the callback in plex mode.
 */
using System;
using WelreLio.Application.PluginCore.Actions;
using WelreLio.Core;
using WelreLio.Core.Application;

namespace WelreLio.Desktop.ApplicationActions.Action.Actions.NavigateActions.PasteActions
{
    [GUITransientAction( "Edit.PasteOnPlex" )]
    public class PasteOnPlexAction : PasteActionBase
    {
        public override bool IsVisibleForContext( Context context )
        {
            return GetPasteData( CurrentAttachmentSource ) != null;
        }

        public override bool IsEnabled( Context context )
        {
            return GetPasteData( CurrentAttachmentSource ) != null;
        }

        public override string GetDefaultText( Context context )
        {
            PasteData actionData = GetPasteData( CurrentAttachmentSource );
            if ( actionData != null )
                return actionData.Text;
            // Used only when the clipboard has nothing pasteable; the key is built from
            // ActionName.
            return Localizer.GetText( "<unreadable:15>" + ActionName, 0, false );
        }

        protected override void OnExecute( Context context )
        {
            // The clipboard is read again here rather than reusing the data behind the menu label,
            // so the paste reflects the clipboard at execution time.
            PasteData actionData = GetPasteData( CurrentAttachmentSource );
            if ( actionData != null )
                actionData.PasteAction( PasteData.PasteActionType.PasteOnPlex );
        }
    }
}
