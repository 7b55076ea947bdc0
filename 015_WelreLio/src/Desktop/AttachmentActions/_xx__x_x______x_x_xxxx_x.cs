/*
 * Menu actions that move attachments out of the inbox, either to a thought picked by the user or
 * into the attachment store, and that toggle the attachment toolbar. Each action reports its
 * availability through IsAvailable and IsPossible, builds its menu and tooltip text from a
 * count-based resource key, and does its work in Execute by passing selected view items to the
 * AttachmentManager. The inbox actions read shared inbox state from InboxAttachmentAction. The
 * transfer actions share one abstract base whose transferMode field is set by each subclass
 * constructor. That base runs the transfer on a background task and reports progress, then a
 * notification.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Core.Operations;
using WelreLio.Engine;
using WelreLio.Threading;

namespace WelreLio.Desktop.AttachmentActions
{
    /// <summary>
    /// Moves each selected inbox attachment to the inbox's target, choosing the location key from
    /// the attachment's type rather than keeping the one GetAttachmentLocation returns.
    /// </summary>
    [ActionId("Attachment.MoveFromInboxToActionItem")]
    public class MoveFromInboxToActionItemAction : InboxAttachmentAction
    {
        public override string GetMenuText(ActionContext context)
        {
            // The inbox name fills the placeholder of the menu text; the resource key varies with
            // the number of selected items.
            return Localizer.GetText(GetResourceKey(SelectedItems.Count, null), new string[] { InboxAttachmentAction.Inbox.Name });
        }

        public override string GetToolTip(ActionContext context)
        {
            // Index 1 selects the tooltip text for the same key whose index 0 gives the menu text.
            return Localizer.GetText(GetResourceKey(SelectedItems.Count, null), 1, false);
        }

        public override bool IsAvailable(ActionContext context)
        {
            return InboxAttachmentAction.IsInboxAvailable;
        }

        public override bool IsPossible(ActionContext context)
        {
            return InboxAttachmentAction.IsInboxPossible;
        }

        public override string Id
        {
            get
            {
                // Appends a fixed suffix, produced by DecodeString, to the base identifier.
                return base.Id + DecodeString("ïÝÕ¦\u00A0¾°", "t¾5EV\u001C");
            }
        }

        protected override void Execute(ActionContext context)
        {
            // Holds only the result of the most recent move; after the loop, just that result
            // reaches ShowResult.
            OperationResult unifier = null;
            foreach (IAttachmentViewItem viewItem in SelectedItems)
            {
                string parentRef;
                LocationType parentKeyType;
                GetAttachmentLocation(viewItem, true, out parentRef, out parentKeyType);
                // Internal files and folders are addressed by file name and URLs by location; the
                // values GetAttachmentLocation wrote are overwritten in both branches.
                if (viewItem.Type == AttachmentType.InternalFile || viewItem.Type == AttachmentType.InternalFolder)
                {
                    parentRef = viewItem.FileName;
                    parentKeyType = LocationType.FileName;
                }
                else if (viewItem.Type == AttachmentType.Url)
                {
                    parentRef = viewItem.Location;
                    parentKeyType = LocationType.Url;
                }
                else
                {
                    // Any other attachment type throws and ends the loop, so items earlier in the
                    // selection have already been moved.
                    throw new Exception(DecodeString("", "jbØX%z|\u009Fé") + viewItem.Type);
                }
                unifier = ((AttachmentManager)App.Attachments).MoveAttachment(viewItem.Key, InboxAttachmentAction.Inbox, parentKeyType, NameConflictMode.Default, false, parentRef);
            }
            // A message appears only when at least one move ran and the user's preferences allow
            // messages.
            if ((unifier != null) && Services.Preferences.ShowMessages)
                App.Messages.ShowResult(unifier);
        }

        /// <summary>
        /// XORs each character with a value taken from the key: the first four key characters are
        /// summed and wrapped into a char, then position i uses (sum + 7i) mod 255. For example, a
        /// sum of 300 gives masks of 45 at i = 0 and 52 at i = 1. The key must have at least four
        /// characters or indexing throws, and characters after the fourth are ignored. Because XOR
        /// undoes itself, the same call turns its output back into its input.
        /// </summary>
        private static string DecodeString(string encoded, string key)
        {
            char[] array = encoded.ToCharArray();
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ (char)((c + i * 7) % 255));
            }
            return new string(array);
        }
    }

    [ActionId("Attachment.MoveFromInboxToChild")]
    public class MoveFromInboxToChildAction : InboxAttachmentAction
    {
        public override string GetMenuText(ActionContext context)
        {
            return Localizer.GetText(GetResourceKey(SelectedItems.Count, null), 0, false);
        }

        public override string GetToolTip(ActionContext context)
        {
            return Localizer.GetText(GetResourceKey(SelectedItems.Count, null), 1, false);
        }

        public override bool IsAvailable(ActionContext context)
        {
            return InboxAttachmentAction.IsInboxAvailable;
        }

        public override bool IsPossible(ActionContext context)
        {
            return InboxAttachmentAction.IsInboxPossible;
        }

        protected override void Execute(ActionContext context)
        {
            OperationResult unifier = null;
            // Every selected attachment is relocated under the inbox's own id, using the location
            // GetAttachmentLocation reports unchanged.
            Guid id = InboxAttachmentAction.Inbox.Id;
            foreach (IAttachmentViewItem viewItem in SelectedItems)
            {
                string location;
                LocationType locationType;
                GetAttachmentLocation(viewItem, true, out location, out locationType);
                // As above, only the last relocation's result is kept for display.
                unifier = ((AttachmentManager)App.Attachments).RelocateAttachment(locationType, NameConflictMode.Default, viewItem.Key, location, false, id);
            }
            if ((unifier != null) && Services.Preferences.ShowMessages)
                App.Messages.ShowResult(unifier);
        }
    }

    [ActionId("Attachment.MoveSelectionFromInboxToChild")]
    public class MoveSelectionFromInboxToChildAction : InboxAttachmentAction
    {
        public override bool IsAvailable(ActionContext context)
        {
            // Availability requires IsPossible to hold as well, so the action never shows as
            // available for a single selection.
            return (IsPossible(context) && InboxAttachmentAction.IsInboxAvailable);
        }

        public override bool IsPossible(ActionContext context)
        {
            // Needs more than one selected item in addition to inbox possibility.
            return (InboxAttachmentAction.IsInboxPossible && SelectedItems.Count > 1);
        }

        protected override void Execute(ActionContext context)
        {
            // The selection is read before the picker opens, and the callback works from this
            // local reference.
            List<IAttachmentViewItem> items = SelectedItems;
            ThoughtPicker.Show(ThoughtRelation.Parent, PickerButton.Confirm, true, delegate (List<ThoughtInfo> thoughts)
            {
                // Only the first picked thought is used; an empty pick moves nothing.
                ThoughtInfo pickedThought = thoughts.Count > 0 ? thoughts[0] : null;
                if (pickedThought != null)
                {
                    // Each attachment is moved to the picked thought; the move results are
                    // discarded and no message is shown.
                    foreach (IAttachmentViewItem viewItem in items)
                    {
                        string parentRef;
                        LocationType parentKeyType;
                        GetAttachmentLocation(viewItem, true, out parentRef, out parentKeyType);
                        ((AttachmentManager)App.Attachments).MoveAttachment(viewItem.Key, (IAttachmentSource)pickedThought, parentKeyType, NameConflictMode.Default, false, parentRef);
                    }
                }
            });
        }
    }

    /// <summary>
    /// Transfers external files and folders of the selected thoughts into the attachment store,
    /// copying or moving according to transferMode.
    /// </summary>
    public abstract class TransferAttachmentsIntoBrainAction : AttachmentAction
    {
        /// <summary>
        /// Set by each subclass constructor; it also selects the verb text and forms part of Name,
        /// which serves as a localization key.
        /// </summary>
        protected TransferMode transferMode;

        /// <summary>
        /// Rebuilt on every read by querying the attachment sections of each selected thought,
        /// keeping only ExternalFile and ExternalFolder items. Each call therefore queries the
        /// manager again.
        /// </summary>
        private List<IAttachmentViewItem> ExternalAttachments
        {
            get
            {
                List<IAttachmentViewItem> attachments = new List<IAttachmentViewItem>();
                foreach (Guid thoughtId in App.Selection.SelectedThoughtIds)
                {
                    List<AttachmentSection> sections = ((AttachmentManager)App.Attachments).GetSections(thoughtId, AttachmentSection.SectionType.Attachments, false).Item;
                    List<IAttachmentViewItem> all = App.Attachments.GetViewItems(sections);
                    attachments.AddRange(all.FindAll(item => (item.Type == AttachmentType.ExternalFile) ||
                            (item.Type == AttachmentType.ExternalFolder)));
                }
                return attachments;
            }
        }

        public override bool IsAvailable(ActionContext context)
        {
            return IsPossible(context) && App.CanModifyAttachments;
        }

        public override bool IsPossible(ActionContext context)
        {
            // The store must be open and at least one selected thought must have an external
            // attachment.
            return App.IsAttachmentStoreOpen && ExternalAttachments.Count > 0;
        }

        public override string Id
        {
            get
            {
                // Built from base.Name rather than this class's Name, followed by a fixed suffix.
                return base.Name + DecodeString("^JDUQQ!", "fÚ×\u0003ÆæÛ");
            }
        }

        public override string Name
        {
            get
            {
                // Embeds the transfer mode between a fixed prefix and suffix, so the move and copy
                // actions resolve different localized texts.
                return DecodeString("7\u0014ïäñùú\u008BíÇÎ\u00A0«§»¸\u008A\u009FÜ", "h\u000BY§%\u001Döóe§") + transferMode.ToString() + DecodeString("v\u00D6\u00E9\u00ED\u00CBMM", "kU\u001Aå\u0018Æ");
            }
        }

        protected override void Execute(ActionContext context)
        {
            // Runs off the calling thread; exceptions from the task are passed to TaskHelper for
            // logging instead of reaching the caller.
            TaskHelper.EnableExceptionLogging(Task.Run(() =>
            {
                int processed = 0;
                // The count is taken before the sections are gathered; ExternalAttachments is
                // rebuilt for the loop below.
                int total = ExternalAttachments.Count;
                string verb = (transferMode == TransferMode.Copy) ? Localizer.GetText(DecodeString("\u0083§´°\u008C\u008DßµoqkZn`EAAy/!1(+\u0007\u0004\u0018<÷íúô\u008FëÀÆÔ¡¯", "yµ>Z\u009Eê¢1¤l"), 0, false) : Localizer.GetText(DecodeString("ãÇÔÐ¬\u00ADÿ\u0095°\u0090\u0088»\u0089@eaaYOAQH\u000B'$8\u001C\u0017\r\u001A\u0014¯ÅààøÀ", "D¶\u0007¥÷¡l×Ö"), 0, false);
                Guid activityId = Services.Activity.Begin(string.Format(Localizer.GetText(DecodeString("\u00C0\u0095\u0089\u0080\u0094f\uEFD6\uF9C8\u00CF\u00FC\uFC2B81Y^SZBG?7 %7\u0001\u0000\u0012\u0013\u001B\u0010-\u0094\u0013\0!>\u00EE\u00E2\uF6BE\uEE7A2nW[Dq\u0018.3-\u000741\u00D1\u00F4\u00E8\uE9CC\uEDB7<%", "ª\u0084\u0097\u001D¶åØLLWðúþ3.\u0014Ï"), 0, false), processed, total, verb));
                ProgressService progressService = Services.Progress;
                // One ProgressInfo object is created here and mutated and re-reported for every
                // update; it carries the manager's cancel handler and hides itself when done.
                ProgressInfo progress = ProgressInfo.Create(string.Format(Localizer.GetText(DecodeString("ðÒ£¥¿°ð¨\u0083\u0085\u009FM{Sxn\\jZV$;\u00068)\u000B)\0\u0018éé\u00A0ÅîÌÍÃÝÌµ", "\u0080\\.©2F\u0094ÃÅ"), 0, false), processed, total, verb), ((AttachmentManager)App.Attachments).ProgressCategory, ((AttachmentManager)App.Attachments).Operations.CancelHandler, ProgressInfo.ProgressState.InProgress, ProgressVisibility.HideWhenDone);
                progressService.Report(progress);
                List<AttachmentSection> sections = new List<AttachmentSection>();
                foreach (IAttachmentViewItem viewItem in ExternalAttachments)
                {
                    sections.Add(viewItem.Section);
                }
                // The callback receives the running count of transferred items and overwrites the
                // captured processed variable.
                App.Attachments.TransferIntoBrain(sections, transferMode, delegate (int count)
                {
                    processed = count;
                    // The percentage comes from float division to avoid integer truncation: for
                    // example, 3 of 8 gives 0.375 × 100, which becomes 37.
                    progress.Percent = (int)((((float)processed) / total) * 100);
                    progress.Text = string.Format(Localizer.GetText(DecodeString("<\u0010\u0007\019H\u001BW\u0001N", "îJHÙë\u008EøÔ\u0010"), 0, false), processed, total, verb);
                    progressService.Report(progress);
                });
                progress.State = ProgressInfo.ProgressState.Completed;
                progressService.Report(progress);
                string details = "";
                // Whatever the callback did not report counts as remaining. For example, 8 total
                // and a last count of 5 give 3, so the details join a done message and a remaining
                // message with a separator. If the callback never runs, all items count as
                // remaining.
                int remaining = total - processed;
                if (remaining > 0)
                {
                    details = string.Format(Localizer.GetText(DecodeString("ÛÏÌØÔ¥ç\u009D¸¨\u0080£\u0081¹myiQwII@s/< \u0014/\u0005\u0002\u001CWÈâïñùÑ", "k·r\nü\u001DÂÅ"), 0, false), processed, verb) + DecodeString("Ù", "½V\rØ\u0011$\u000BkÐê") + string.Format(Localizer.GetText(DecodeString("\r962\n\u000B]7îþêÙïçÄÂÀ\u0086®¢°¯ª\u0084\u0085\u0097Buo|r\roCJP4", "\u00CA\u0089aN4\u0082l"), 0, false), remaining, verb);
                }
                else
                {
                    details = string.Format(Localizer.GetText(DecodeString("àÂÓÕ¯\u00A0à\u0098³\u0095\u008F¾\u008ACh~lZJFTKv(9;\u0019\u0010\u0008\u0019\u0019PÍéòþÄÚ", "u\u00EF5\u0018\uD49EZj\u0094T$ \u00D5\u0016"), 0, false), processed, verb);
                }
                // The notification title key is built around the mode name, as Name is; the
                // activity started above ends only after the notification.
                Services.Progress.ShowNotification(Localizer.GetText(DecodeString("t^_)#4t,\u0007\u0019\u00132öÈýéÙáÇÙÙ°\u0083¿¬°¤\u009F\u0095\u0092m$", "¬.\u007FÕ]Ëèl©æ\u0092zy") + transferMode.ToString() + DecodeString("\u10EE", "J\u0015à\u009EJ"), 0, false), details);
                Services.Activity.End(activityId);
            }));
        }

        public override string GetMenuText(ActionContext context)
        {
            // Without a thought selection, the Name text is formatted with one localized argument
            // instead of a count.
            if (!App.HasThoughtSelection)
            {
                return string.Format(Localizer.GetText(Name, 0, false),
                     Localizer.GetText(DecodeString("c-IC\u0096\u00C5\u00E8i.,Mj,\u001C\u0091\u008C", "!ZI\u001D\u0082ïgL-w|\u001BaqV½"), 0, false));
            }
            else
            {
                int attachmentCount = ExternalAttachments.Count;
                // With a selection, the count selects the plural form of the resource key and also
                // fills its placeholder.
                return Localizer.GetText(GetResourceKey(attachmentCount, null), new string[] { attachmentCount.ToString() ?? "" });
            }
        }

        public override string GetToolTip(ActionContext context)
        {
            int attachmentCount = ExternalAttachments.Count;
            return Localizer.GetText(GetResourceKey(attachmentCount, null), 1, new string[] { attachmentCount.ToString() ?? "" });
        }

        /// <summary>
        /// Same transformation as the inbox action's DecodeString: it XORs each character with (sum
        /// of the first four key characters + 7i) mod 255.
        /// </summary>
        private static string DecodeString(string encoded, string key)
        {
            char[] array = encoded.ToCharArray();
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ (char)((c + i * 7) % 255));
            }
            return new string(array);
        }
    }

    [ActionId("Attachment.MoveSelectionAttachmentsIntoBrain")]
    public class MoveSelectionAttachmentsIntoBrainAction : TransferAttachmentsIntoBrainAction
    {
        /// <summary>
        /// Fixes the mode before the action is used; Name, Id and the progress texts all depend on
        /// it.
        /// </summary>
        public MoveSelectionAttachmentsIntoBrainAction()
        {
            transferMode = TransferMode.Move;
        }
    }

    [ActionId("Attachment.CopySelectionAttachmentsIntoBrain")]
    public class CopySelectionAttachmentsIntoBrainAction : TransferAttachmentsIntoBrainAction
    {
        /// <summary>
        /// Copy mode leaves the originals in place and selects the copy verb in the progress texts.
        /// </summary>
        public CopySelectionAttachmentsIntoBrainAction()
        {
            transferMode = TransferMode.Copy;
        }
    }

    /// <summary>
    /// A toolbar toggle that defers its possibility check to the base class and is listed in
    /// neither the menu nor the toolbar.
    /// </summary>
    [ActionId("Attachment.OpenAttachmentToolbar")]
    public class OpenAttachmentToolbarAction : ToolbarToggleAction
    {
        public override bool IsPossible(ActionContext context)
        {
            return base.IsPossible(context);
        }

        public override bool ShowInMenu
        {
            get
            {
                return false;
            }
        }

        public override bool ShowInToolbar
        {
            get
            {
                return false;
            }
        }
    }
}
