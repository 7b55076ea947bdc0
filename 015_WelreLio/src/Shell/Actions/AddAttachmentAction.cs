/*
 * Handles the Attachment.AddAttachment action by reusing the toolbar's attachment button: when a
 * brain is open, executing the action pops up that button's menu at the button's own anchor and
 * menu position instead of building a menu of its own.
 */
using System;
using WelreLio.Core;
using WelreLio.Client;
using WelreLio.Windows;
using WelreLio.Interface;
using WelreLio.Dialogs;
using WelreLio.Controls.Toolbars;
using Xwt;

namespace WelreLio.Shell.Actions
{
    [Action("Attachment.AddAttachment")]
    public class AddAttachmentAction : BrainAction
    {
        public override bool CanExecute(ActionContext context)
        {
            return BrainAction.IsBrainOpen;
        }

        protected override void Execute(ActionContext context)
        {
            AttachmentButton attachmentAddition = BrainAction.Toolbar.AttachmentButton;
            attachmentAddition.ShowMenu(attachmentAddition.Anchor, attachmentAddition.MenuPosition);
        }
    }
}
