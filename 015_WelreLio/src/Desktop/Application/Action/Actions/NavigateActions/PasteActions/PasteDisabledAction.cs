/*
 * Hidden paste action that is enabled only when GetPasteData finds nothing and the clipboard text
 * is not a web URL.
 */
using System;
using Xwt;
using WelreLio.Application.PluginCore.Actions;
using WelreLio.Core;
using WelreLio.Core.Application;
using WelreLio.Data.Interfaces;
using WelreLio.Core.Symt;
using WelreLio.Core.Utility;
using WelreLio.Core.Utility.Logging;

namespace WelreLio.Desktop.ApplicationActions.Action.Actions.NavigateActions.PasteActions
{
    [GUITransientAction("Edit.PasteDisabled")]
    public class PasteDisabledAction : PasteOnPlexAction
    {
        public override string TextKey { get { return "Paste"; } }

        public override string GetDefaultText(Context context) { return Localizer.GetText(TextKey, 0, false);}

        public override bool IsEnabled(Context context)
        {
            // Execution is inherited from PasteOnPlexAction, which pastes only if GetPasteData
            // returns data at the moment of execution.
            return (GetPasteData(CurrentAttachmentSource) == null) && !StringUtils.IsWebUrl( Clipboard.GetText());
        }

        public override bool IsVisible { get { return false; } }

        public override bool IsExecutableDuringResolving { get { return false; } }

        public override bool IsVisibleForContext(Context context)
        {
            return false;
        }
    }
}
