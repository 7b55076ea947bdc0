/*
 * Turns each selected inbox attachment into an item under the inbox command's TargetThought by
 * calling App.Brain.ImportAttachment. It picks the location and format from the attachment type,
 * and optionally activates the result. Enabling and visibility come directly from the inbox state
 * flags on InboxAttachmentCommand.
 */
using System;
using System.Linq;
using Xwt;
using WelreLio.Data;
using WelreLio.Logic;
using WelreLio.Logic.Attachments;
using WelreLio.Utils;

namespace WelreLio.Redesign.Commands
{
    [ContributionCommand("Attachment.MoveFromInboxToActionItem")]
    public class MoveFromInboxToActionItemCommand : InboxAttachmentCommand
    {
        #region GetTitle

        public override string GetTitle(CommandContext context)
        {
            // The count only chooses the localized key; the text argument is the target thought's
            // name.
            return LocalizationStrings.Get(GetStringKey(SelectedAttachments.Count, null), new string[] { InboxAttachmentCommand.TargetThought.Name });
        }

        #endregion

        #region GetDescription

        public override string GetDescription(CommandContext context)
        {
            // Same count-based key as the title, looked up with 1 and without arguments.
            return LocalizationStrings.Get(GetStringKey(SelectedAttachments.Count, null), 1, false);
        }

        #endregion

        #region IsEnabled

        public override bool IsEnabled(CommandContext context)
        {
            return InboxAttachmentCommand.IsInboxAvailable;
        }

        #endregion

        #region IsVisible

        public override bool IsVisible(CommandContext context)
        {
            return InboxAttachmentCommand.IsInboxVisible;
        }

        #endregion

        #region ToolTipKey

        public override string ToolTipKey
        {
            get
            {
                // Extends the base tooltip key with a fixed suffix.
                return base.ToolTipKey + DecodeString("", "¢Ômx~\u0003ÙùF\u0010");
            }
        }

        #endregion

        #region OnExecute

        protected override void OnExecute(CommandContext context)
        {
            // Ends up holding only the result of the last import, so only that thought can be
            // activated below.
            BrainModel.Thought createdThought = null;
            foreach (Attachment attachment in SelectedAttachments)
            {
                string location;
                ItemFormat format;
                ResolveLink(attachment, true, out location, out format);
                // Web links and FAQ entries are imported by Location as BrainLink, and file links
                // by FullPath as Plain. Both branches replace the values ResolveLink produced.
                if (attachment.Type == AttachmentType.WebLink || attachment.Type == AttachmentType.Faq)
                {
                    location = attachment.Location;
                    format = ItemFormat.BrainLink;
                }
                else if (attachment.Type == AttachmentType.FileLink)
                {
                    location = attachment.FullPath;
                    format = ItemFormat.Plain;
                }
                else {
                    // Any other attachment type stops the loop with an exception. Attachments
                    // earlier in the selection have already been imported by then.
                    throw new Exception(DecodeString("}ASE4.1-\u0005\u0003N\u0014\u0008÷ëòðòÃÃÀ\u009B¶°\u00A0²äÅ", "£a3ï\u0007\u007F(") + string.Format("{0}", attachment.Type));
                }
                createdThought = App.Brain.ImportAttachment(attachment.Id, InboxAttachmentCommand.TargetThought, format, SourceType.File, false, location);
            }
            // Activation happens only when at least one import ran and the user setting asks for
            // new thoughts to be selected.
            if (createdThought != null && Workspace.Settings.SelectNewThought)
            {
                App.Navigator.Activate(createdThought);
            }
        }

        #endregion

        #region DecodeString

        /// <summary>
        /// The same character-XOR routine as in ImportAttachmentsCommand: the first four key
        /// characters seed it, and each character is XORed with (seed + index*7) % 255.
        /// </summary>
        private static string DecodeString(string data, string key)
        {
            char seed = (char) (key[0] + key[1] + key[2] + key[3]);
            char[] chars = data.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
            {
                chars[index] = (char) (chars[index] ^ (seed + index*7) % 255);
            }
            return new string(chars);
        }

        #endregion
    }
}
