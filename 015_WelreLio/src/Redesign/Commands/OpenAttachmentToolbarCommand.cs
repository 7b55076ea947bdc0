/*
 * Toolbar copy of OpenAttachmentCommand. It keeps the same enabling and execution, but stays out
 * of menus and takes no keyboard shortcut.
 */
using Xwt;
using WelreLio.Data;
using WelreLio.Logic;
using WelreLio.Utils;

namespace WelreLio.Redesign.Commands
{
    [ContributionCommand("Attachment.OpenAttachmentToolbar")]
    public class OpenAttachmentToolbarCommand : OpenAttachmentCommand
    {
        #region IsVisible

        public override bool IsVisible(CommandContext context)
        {
            return base.IsVisible(context);
        }

        #endregion

        #region ShowInMenu

        /// <summary>
        /// Returning false keeps this toolbar variant out of menus, where the base command already
        /// appears.
        /// </summary>
        public override bool ShowInMenu
        {
            get
            {
                return false;
            }
        }

        #endregion

        #region AllowShortcut

        /// <summary>
        /// Shortcuts are disallowed here, so a shortcut does not trigger both this command and the
        /// base command.
        /// </summary>
        public override bool AllowShortcut
        {
            get
            {
                return false;
            }
        }

        #endregion
    }
}
