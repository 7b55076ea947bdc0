/*
 * Pastes clipboard content onto the current attachment source instead of the plex, reusing the
 * visibility and label logic of PasteOnPlexAction.
 */
using System;
using WelreLio.Application.PluginCore.Actions;
using WelreLio.Core.Application;
using WelreLio.Core.Symt;
using WelreLio.Core.Utility;
using WelreLio.Core.Utility.Logging;
using Xwt;

namespace WelreLio.Desktop.ApplicationActions.Action.Actions.NavigateActions.PasteActions
{
    [GUITransientAction( "Edit.PasteOnItem" )]
    public class PasteOnItemAction : PasteOnPlexAction
    {
        public override bool IsEnabled( Context context )
        {
            PasteData actionData = GetPasteData( CurrentAttachmentSource );
            // Rich content flagged AddToDate ignores the paste mode, so this action is disabled
            // for it and only the plex action applies.
            return ( actionData != null && !actionData.AddToDate );
        }

        protected override void OnExecute( Context context )
        {
            PasteData actionData = GetPasteData( CurrentAttachmentSource );
            if ( actionData != null )
                actionData.PasteAction( PasteData.PasteActionType.PasteOnItem );
        }
    }
}
