/*
 * Commands that move attachments out of the inbox onto a thing, and that copy or move external
 * file and folder attachments of the selected things into the brain's storage. The inbox commands
 * resolve each selected attachment's location and kind, then call the AttachmentStore move
 * methods; the first two submit a resulting change to the change tracker only when sync is
 * enabled. The transfer base class runs on a background task, reporting progress to both the
 * status bar and the task monitor, and shows a summary message at the end. Subclasses differ only
 * in the TransferMode they set in their constructors.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using WelreLio.Core;
using WelreLio.Core.Changes;
using WelreLio.Core.Model;
using WelreLio.Data;
using WelreLio.Sys;

namespace WelreLio.Desktop.Commands
{
    /// <summary>
    /// Moves the selected inbox attachments to the target thing
    /// </summary>
    [Command("Attachment.MoveFromInboxToActionItem")]
    public class MoveFromInboxToActionItemCommand : AttachmentCommandBase
    {
        /// <summary>
        /// The title text comes from a key chosen by the selection count, with the target thing's
        /// name as its format argument.
        /// </summary>
        public override string GetTitle(CommandContext context)
        {
            return Localizer.GetText(GetCountResourceKey(SelectedAttachments.Count, null), new[] { TargetThing.Name });
        }

        /// <summary>
        /// Same count-based key as the title, but with index 1 instead of a name argument.
        /// </summary>
        public override string GetDescription(CommandContext context) =>
            Localizer.GetText(GetCountResourceKey(SelectedAttachments.Count, null), 1, false);

        public override bool IsEnabled(CommandContext context) =>
            IsTargetAvailable;

        public override bool IsVisible(CommandContext context) =>
            IsInboxSelected;

        public override string IconName => base.IconName + Decode("<ìâ÷óÏÏ", "G¡=XU)\u009F|");

        /// <summary>
        /// Only the change returned by the last move is kept, so a single change is submitted after
        /// the loop.
        /// </summary>
        protected override void ExecuteCore(CommandContext context)
        {
            ThingChange change = null;

            foreach (AttachmentItem item in SelectedAttachments)
            {
                string location;
                LocationKind kind;
                // The kind and location resolved here are replaced by the type branch below for
                // the three handled kinds; any other kind throws before storage is touched,
                // although earlier items in the loop stay moved.
                ResolveAttachmentLocation(item, true, out location, out kind);

                if (item.Type == AttachmentKind.InternalFile || item.Type == AttachmentKind.InternalFolder)
                {
                    location = item.FilePath;
                    kind = LocationKind.File;
                }
                else if (item.Type == AttachmentKind.WebLink)
                {
                    location = item.Url;
                    kind = LocationKind.Web;
                }
                else
                {
                    throw new Exception(string.Concat(Decode("ÜþòæÕÉÐÎ¤¬ï·©\u0090\u008A\u0091\u0091lmab=PRB\\zg", "9è'@pf}ú³\u008C\u001E"), $"{item.Type}"));
                }

                change = ((AttachmentStore)BrainSession.Storage).MoveAttachment(item.Identifier, TargetThing, kind, AttachmentOrigin.Inbox, false, location);
            }

            if (change != null && AppServices.Options.SyncEnabled)
                BrainSession.ChangeTracker.Submit(change);
        }

        /// <summary>
        /// The seed is the sum of the key's first four characters, cut to 16 bits. Each character
        /// is XORed with (seed + i * 7) % 255, because % binds tighter than ^. For example, with
        /// seed 300 at i = 2, the character is XORed with 314 % 255 = 59.
        /// </summary>
        private static string Decode(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }
    }

    [Command("Attachment.MoveFromInboxToChild")]
    public class MoveFromInboxToChildCommand : AttachmentCommandBase
    {
        public override string GetTitle(CommandContext context)
        {
            return Localizer.GetText(GetCountResourceKey(SelectedAttachments.Count, null), 0, false);
        }

        public override string GetDescription(CommandContext context) =>
            Localizer.GetText(GetCountResourceKey(SelectedAttachments.Count, null), 1, false);

        public override bool IsEnabled(CommandContext context) =>
            IsTargetAvailable;

        public override bool IsVisible(CommandContext context) =>
            IsInboxSelected;

        protected override void ExecuteCore(CommandContext context)
        {
            ThingChange change = null;
            // The target id is read once before the loop, so every item goes to the same thing.
            var targetId = TargetThing.Id;
            foreach (AttachmentItem item in SelectedAttachments)
            {
                string location; LocationKind kind;
                ResolveAttachmentLocation(item, true, out location, out kind);
                // Unlike the previous command, this one keeps the resolved kind and location as
                // they are and moves by target id.
                change = ((AttachmentStore)BrainSession.Storage).MoveAttachmentToThing(kind, AttachmentOrigin.Inbox, item.Identifier, location, false, targetId);
            }

            if (change != null && AppServices.Options.SyncEnabled)
                BrainSession.ChangeTracker.Submit(change);
        }
    }

    [Command("Attachment.MoveSelectionFromInboxToChild")]
    public class MoveSelectionFromInboxToChildCommand : AttachmentCommandBase
    {
        /// <summary>
        /// Enabled only when visible, so at least two attachments must be selected and a target
        /// must be available.
        /// </summary>
        public override bool IsEnabled(CommandContext context) =>
            IsVisible(context) && IsTargetAvailable;

        public override bool IsVisible(CommandContext context) =>
            IsInboxSelected && SelectedAttachments.Count > 1;

        protected override void ExecuteCore(CommandContext context)
        {
            // The picker callback runs later, and it uses the reference captured here rather than
            // reading SelectedAttachments again.
            var attachments = SelectedAttachments;
            ThingPicker.Show(PickerPurpose.Target, PickerMode.Single, true, (List<Thing> things) =>
            {
                // An empty pick list yields a null target, and nothing is moved.
                Thing target = things.Count > 0 ? things[0] : null;
                if (target != null)
                {
                    foreach (AttachmentItem item in attachments)
                    {
                        string location;
                        LocationKind kind;
                        ResolveAttachmentLocation(item, true, out location, out kind);

                        ((AttachmentStore)BrainSession.Storage).MoveAttachment(item.Identifier, target, kind, AttachmentOrigin.Inbox, false, location);
                    }
                }
            });
        }
    }

    public abstract class AttachmentTransferCommandBase : BrainCommandBase
    {
        /// <summary>
        /// Set by each subclass constructor; it selects both the resource key text and the storage
        /// transfer mode.
        /// </summary>
        protected TransferMode Mode;

        /// <summary>
        /// Rebuilt on every read by querying storage for each selected thing, keeping only external
        /// files and folders. Reads during one command can therefore run the queries more than
        /// once.
        /// </summary>
        private List<AttachmentItem> ExternalAttachments
        {
            get
            {
                List<AttachmentItem> result = new List<AttachmentItem>();
                foreach (Guid thingId in BrainSession.Selection.ThingIds)
                {
                    List<Attachment> attachments = ((AttachmentStore)BrainSession.Storage).GetAttachments(thingId, Attachment.OwnerKind.Thing, false).Item;
                    List<AttachmentItem> items = BrainSession.Storage.ToAttachmentItems(attachments);
                    result.AddRange(items.FindAll(delegate (AttachmentItem item)
                    {
                        return item.Type == AttachmentKind.ExternalFile || item.Type == AttachmentKind.ExternalFolder;
                    }));
                }
                return result;
            }
        }

        public override bool IsEnabled(CommandContext context) =>
            IsVisible(context) && BrainSession.IsEditable;

        /// <summary>
        /// Hidden unless a brain is open and at least one selected thing has an external
        /// attachment; enabling also requires the session to be editable.
        /// </summary>
        public override bool IsVisible(CommandContext context) =>
            BrainSession.IsOpen && ExternalAttachments.Count > 0;

        public override string IconName => base.ResourceKey + Decode(":\u0016èéýõÅ", "\u0014`¥^\u0099Ôl");

        /// <summary>
        /// Mode is placed between two fixed pieces, so the Move and Copy subclasses resolve
        /// different keys.
        /// </summary>
        public override string ResourceKey => $"{Decode(",\u0019\u0010éêüý\u008EæÚÁÝ\u00A0¢¼½±\u0092Ã", "")}{Mode}{Decode("%\u0018èîñíÉÈÀôÈ·«²°²\u0083\u0083\u0080\u0088Jdew]TL]U", "Ãd»\u0092¿]NÏ`IÅ\u00A0R\u009A")}";

        public override string GetTitle(CommandContext context)
        {
            // Before the session is ready, the mode-specific text is formatted instead of the
            // count-based one, which avoids querying attachments.
            if (!BrainSession.IsReady)
                return string.Format(Localizer.GetText(ResourceKey, 0, false), Localizer.GetText(Decode("", ""), 0, false));
            int count = ExternalAttachments.Count;
            return Localizer.GetText(GetCountResourceKey(count, null), new[] { count.ToString() });
        }

        public override string GetDescription(CommandContext context)
        {
            int count = ExternalAttachments.Count;
            return Localizer.GetText(GetCountResourceKey(count, null), 1, new[] { count.ToString() });
        }

        private static string Decode(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }

        protected override void ExecuteCore(CommandContext context)
        {
            // The work runs on the thread pool, and the task goes to
            // TaskLogging.EnableExceptionLogging rather than being awaited, so ExecuteCore returns
            // immediately.
            TaskLogging.EnableExceptionLogging(Task.Run(delegate () {
                int processed = 0;
                // The total is counted from one read of ExternalAttachments, and the loop below
                // builds the list from another read.
                int total = ExternalAttachments.Count;
                string verb = Mode == TransferMode.Copy
                    ? Localizer.GetText(Decode("ÃçôðÌÍ\u009FõÐ°¨\u009B©¡\u0086\u0080\u008E¸oaqhkGDX|7-:4O+\0\u0006\u0014áï", "\u001Bâ²Ö\u0084\u0002ÙJN\u0094Ú\u001BCò"), 0, false)
                    : Localizer.GetText(Decode("~()#9:J&\u001D\u000FåÈüÖóÓÓ÷ÑÓ£¾\u009Dµ\u0096\u0086²\u0085\u009Foc:VM_US", "ßËFH«ï\u0089"), 0, false);
                // The status entry id is kept so the same entry can be ended after the summary is
                // shown.
                Guid statusId = AppServices.StatusBar.Begin(string.Format(Localizer.GetText(Decode("\u001Cd", "ý}ÌÇ\u0011§®"), 0, false), processed, total, verb));

                TaskMonitor monitor = AppServices.TaskMonitor;
                BackgroundTask task = BackgroundTask.Create(string.Format(Localizer.GetText(Decode("\u0000\\u000Rcm\u0012xu", "½\u009Dà/\u007F;"), 0, false), processed, total, verb), ((AttachmentStore)BrainSession.Storage).StoreId, ((AttachmentStore)BrainSession.Storage).Settings.DisplayName, BackgroundTask.TaskState.Running, TaskCategory.Attachments);

                // The task is reported once in the Running state before any progress arrives.
                monitor.Report(task);

                List<Attachment> attachments = new List<Attachment>();
                foreach (AttachmentItem item in ExternalAttachments)
                {
                    attachments.Add(item.Attachment);
                }

                // Storage calls back with the number done so far. Each call updates the percentage
                // and status text and reports the task again.
                BrainSession.Storage.TransferAttachments(attachments, Mode, delegate (int done) {
                    processed = done;
                    // Done 3 of total 4 gives (3 / 4) * 100 = 75. The division is in float, so 1
                    // of 3 gives 33 after truncation.
                    task.Percent = (int)(((float)processed / (float)total) * 100);
                    task.StatusText = string.Format(Localizer.GetText(Decode("\u000E893\t\nZ6íÿõØìæÃÃÃ\u0087¡£³®\u00AD\u0085\u0086\u0096Czn\u007Fs\n{@V'5+&/", "´W\u00AD\u0090Fz´GJ"), 0, false), processed, total, verb);

                    monitor.Report(task);
                });

                // The task is marked Completed once TransferAttachments returns, whatever the
                // final count.
                task.State = BackgroundTask.TaskState.Completed;
                monitor.Report(task);

                string message = "";
                // Items the callback never reached count as failed. For example, total 5 with last
                // callback 3 gives 2, and the message joins a success part and a failure part.
                int failed = total - processed;
                if (failed > 0)
                    message = string.Format(Localizer.GetText(Decode("BduwMN\u001EzQ3)\u001C(\"\u0007\u001F\u000F;íç÷êéÉÚÚþ±«¸¶ñ®\u0088\u0095\u009Ffx", "RPB×¼Æ¥ýÎî¦Â'"), 0, false), processed, verb) + Decode("'", "~dÇ\\¡]") + string.Format(Localizer.GetText(Decode("PrCE_P\u0010\u0008#%?.\u001A,\u0019\rýÍûõÅÔçÛÈ¬\u0088£¹¶\u0088Ã±\u0089qec", "½§\",É"), 0, false), failed, verb);
                else
                    message = string.Format(Localizer.GetText(Decode("})&\":;M'\u001E\u000E\u001AÉÿ×ôÒÐöÞÒ\u00A0¿\u009A´\u0095\u0087\u00AD\u0084\u009Clb=RDIKSO", "R,ÐéIª\u0094ÎJ'B"), 0, false), processed, verb);

                // The message title key also embeds Mode, so each subclass shows its own heading.
                AppServices.TaskMonitor.ShowMessage(Localizer.GetText(Decode("\u0086\u00A0±»±\u0082Â¾\u0095tl_e]J\\J|($*%\u0014\n\u001F\u001D;òæçû²", "þÁ\u0018é-A¶") + Mode.ToString() + Decode("@rVEU", "`\u009E\u0017ý"), 0, false), message);

                AppServices.StatusBar.End(statusId);
            }));
        }
    }

    [Command("Attachment.MoveSelectionAttachmentsIntoBrain")]
    public class MoveSelectionAttachmentsIntoBrainCommand : AttachmentTransferCommandBase
    {
        /// <summary>
        /// Mode must be set here because the base class reads it in ResourceKey and ExecuteCore.
        /// </summary>
        public MoveSelectionAttachmentsIntoBrainCommand() {
            Mode = TransferMode.Move;
        }
    }

    [Command("Attachment.CopySelectionAttachmentsIntoBrain")]
    public class CopySelectionAttachmentsIntoBrainCommand : AttachmentTransferCommandBase
    {
        public CopySelectionAttachmentsIntoBrainCommand() {
            Mode = TransferMode.Copy;
        }
    }

    [Command("Attachment.OpenAttachmentToolbar")]
    public class OpenAttachmentToolbarCommand : ToolbarCommandBase
    {
        /// <summary>
        /// Visibility defers entirely to the base class; the command never acts as a toggle and
        /// never reports itself checked.
        /// </summary>
        public override bool IsVisible(CommandContext context)
        {
            return base.IsVisible(context);
        }

        public override bool IsToggle => false;
        public override bool IsChecked => false;
    }
}
