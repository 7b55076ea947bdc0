/*
 * Provides a menu command that moves attachment files between internal and external storage in a
 * direction each subclass sets in its constructor. Visibility, enablement and label depend on how
 * many attachments are selected and whether they are all internal or all external. With one
 * selection, Execute exports an internal item to a folder the user picks, or imports an external
 * one, then refreshes that owner's views and lists on success. With several, TransferAll runs the
 * batch on a background task and reports progress through a busy marker and notifications. Display
 * strings are decoded at runtime by Decrypt.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

using WelreLio.Core;
using WelreLio.Core.Attachments;
using WelreLio.Core.Results;
using WelreLio.Diagnostics;

namespace WelreLio.Desktop.AttachmentHelper
{
    public abstract class FileCopyMoverBase : MenuWorkerBase
    {
        /// <summary>
        /// Transfer direction passed to every export and import call and appended to the label;
        /// subclass constructors set it.
        /// </summary>
        protected TransferDirection ServiceProvider;

        /// <summary>
        /// LINQ All is true for an empty selection, so both this and AllInternal hold when nothing
        /// is selected.
        /// </summary>
        private bool AllExternal
        {
            get
            {
                return SelectedItems.All(item => item.Attachment.Type == AttachmentType.ExternalFile || item.Attachment.Type == AttachmentType.ExternalFolder);
            }
        }

        private bool AllInternal
        {
            get
            {
                return SelectedItems.All(item => item.Attachment.Type == AttachmentType.InternalFile || item.Attachment.Type == AttachmentType.InternalFolder);
            }
        }

        /// <summary>
        /// With several items this defers to IsEnabled; with one it needs CanRun, an idle state and
        /// exactly one item, so an empty selection hides the command.
        /// </summary>
        public override bool IsVisible(MenuContext context)
        {
            if (SelectedItems.Count > 1)
            {
                return IsEnabled(context);
            }

            return CanRun && IsIdle && SelectedItems.Count == 1;
        }

        /// <summary>
        /// A batch is enabled only when no operation is pending and the selection is uniformly
        /// internal or uniformly external, which is what TransferAll's folder choice relies on.
        /// </summary>
        public override bool IsEnabled(MenuContext context)
        {
            if (SelectedItems.Count > 1)
            {
                return PendingOperation == null && (AllExternal || AllInternal);
            }

            return CanRun;
        }

        /// <summary>
        /// Uses the base label, not the overridden one, so the tooltip stays free of the direction
        /// and item-kind text.
        /// </summary>
        public override string Tooltip { get { return base.Label; } }

        public override string Label
        {
            get
            {
                if (SelectedItems.Count == 0)
                {
                    return base.Label;
                }

                // Every non-empty label starts with a decoded prefix followed by the direction
                // name, and then a suffix chosen below.
                String prefix = Decrypt("(\u001D\u0014íæàñ²âÞÅÙÜ®\u00A0±µ\u0096Ç", "5¿î\u0087S._T") + ServiceProvider.ToString();

                if (SelectedItems.Count > 1)
                {
                    if (AllExternal)
                    {
                        return prefix + Decrypt("&\u0019ïïòìöÉÃýÕ¶¦\u0092¥¿\u008C\u0082", "é\u0089â\u001FØc>B+³ú");
                    }
                    
                    if (AllInternal)
                    {
                        return prefix + Decrypt("3ÌÒî¯Ã", "%0¹\x0010");
                    }
                    // A mixed internal and external selection has no label and throws.
                    throw new Exception(Decrypt("'ßÛÝð\x0016", "ÿÂä³ÌÆ\x0018ÃÿÖÏðÕÇ\x0010í¢®í\x00;Õ\x00®\x001Öå¥¿~\x009"));
                }

                // The single-item path tests the item's own Type, while the batch checks test
                // item.Attachment.Type.
                SelectedAttachment item = SelectedItems[0];
                if (item.Type == AttachmentType.InternalFile)
                {
                    return prefix + Decrypt("ôÔìá", "`änüJL*");
                }
                
                if (item.Type == AttachmentType.ExternalFile)
                {
                    return prefix + Decrypt("!*!´", "´\u0098âò(");
                }
                
                if (item.Type == AttachmentType.InternalFolder)
                {
                    return prefix + Decrypt("?ü¡ÿ", "7+PÇ›¿ß)");
                }
                
                if (item.Type == AttachmentType.ExternalFolder)
                {
                    return prefix + Decrypt("\u000F?;:\0\u001E:\u0014õçÍäüÍÅ", "7Å»å,:}†R_8/8)S7+h|");
                }

                // Any attachment type outside the four handled kinds throws, with the item's text
                // passed as the key.
                throw new Exception(Decrypt("n,,(';\u0006\u0018\u0016\u001E¡éûâüÇÃßÜ®³î¡¥\u0093\u008F", item.ToString()));
            }
        }

        protected override void Execute(MenuContext context)
        {
            if (SelectedItems.Count > 1)
            {
                // An empty folder means import; TransferAll treats a non-empty folder as an export
                // target.
                String folder = "";
                if (AllInternal)
                {
                    // A cancelled dialog returns null and aborts the whole batch before anything
                    // is transferred.
                    folder = SelectFolder();

                    if (folder == null)
                    {
                        return;
                    }

                    foreach (SelectedAttachment item in SelectedItems)
                    {
                        List<AttachmentViewWatcher> views = AttachmentViewWatcher.FindFor(item.Owner);

                        List<AttachmentListWatcher> lists = AttachmentListWatcher.CollectFor(item.Owner);
                    }
                    
                }

                // Reached with the chosen folder for an internal batch, or with the empty string
                // for an external one.
                TransferAll(folder);
            }
            else
            {
                var attachment = SelectedItems[0].Attachment;
                List<AttachmentViewWatcher> views;
                List<AttachmentListWatcher> lists;
                Result<string> result;

                // Internal items are exported out to a folder on disk; anything else goes to the
                // import branch.
                if (attachment.Type == AttachmentType.InternalFile ||
                    attachment.Type == AttachmentType.InternalFolder)
                {
                    var targetFolder = SelectFolder();
                    if (targetFolder == null)
                    {
                        return;
                    }

                    // Views and lists are gathered before the transfer so they can be refreshed
                    // afterwards, and only when the result succeeds.
                    views = AttachmentViewWatcher.FindFor(SelectedItems[0].Owner);

                    lists = AttachmentListWatcher.CollectFor(SelectedItems[0].Owner);

                    // Path.Combine returns Location by itself when Location is rooted; otherwise
                    // the file lands inside the chosen folder.
                    String targetPath = Path.Combine(targetFolder, attachment.Location);

                    result = MainWorker.FileTransfer.ExportTo(attachment, targetPath, ServiceProvider);
                }
                else
                {
                    views = AttachmentViewWatcher.FindFor(SelectedItems[0].Owner);

                    lists = AttachmentListWatcher.CollectFor(SelectedItems[0].Owner);

                    result = MainWorker.FileTransfer.Import(attachment, ServiceProvider);
                }

                if (result.Succeeded())
                {
                    foreach (AttachmentViewWatcher view in views)
                    {
                        view.Refresh(SelectedItems[0].Owner);
                    }

                    foreach (AttachmentListWatcher list in lists)
                    {
                        list.Reload(SelectedItems[0].Owner);
                    }
                }
            }
        }

        /// <summary>
        /// Each character is XORed with (seed + index * 7) % 255, so the mask stays in 0 to 254;
        /// applying it twice with the same key gives the input back. Only the first four key
        /// characters matter. For example, with a seed of 10, index 2 uses (10 + 14) % 255 = 24.
        /// </summary>
        private static String Decrypt(String text, string key)
        {
            // Adding chars yields an int, and the cast to char keeps its low 16 bits.
            char seed = (char)(key[0] + key[1] +
                                     key[2] + key[3]);

            char[] chars = text.ToCharArray();

            for (int index = 0; index < chars.Length; index++)
            {
                chars[index] =
                        (char)(chars[index] ^ ((seed + index * 7)%255));
            }

            return new string(chars);
        }

        private void TransferAll(string folder)
        {
            int done = 0;
            int total = SelectedItems.Count;
            // A snapshot list is taken on the calling thread, so later selection changes cannot
            // alter the batch running in the background.
            List<Attachment> attachments = SelectedItems.Select(item => item.Attachment).ToList();

            // The whole batch runs off the UI thread, and exceptions from the task are passed to
            // the logging extension.
            TaskLoggingExtensions.EnableExceptionLogging(Task.Run(() =>
            {
                // The operation text is chosen from the direction and reused in every progress,
                // busy and result message.
                string operation = ServiceProvider == TransferDirection.OutOfBrain
                    ? Localizer.GetText(Decrypt("QuBF^_\u0011\u000B\"\">-\u001B3\u0018\u000EüÊúöÄÛæØÉ«\u0089\u00A0¸\u0089\u0089À¶\u0093tbw}", "N\u0084dÝ%s\u0099¦Nc"), 0, false)
                    : Localizer.GetText(Decrypt("DnoysD\u0004|WI#\u0002&\u0018\r\u0019\t1\u0017ééàÓÏÜÀôÏ¥¢¼÷\u00AD\u0088\u0098\u0090\u0098", "×}u5kJÒSG"), 0, false);

                // The busy marker is opened with done at 0 and closed by End with this token once
                // the notifications have been posted.
                Guid busyToken = App.BusyTracker.Begin(string.Format(Localizer.GetText(Decrypt("Uq~JBS\u0015\u000F&&2\u0011\u0017/\u001C\nøÎæúø×âÜÍ¯\u0085¼´µ\u008DÄ¡\u008Ao`|poP", "\u0098UHÚ\\\u008B"), 0, false), done, total, operation));

                NotificationCenter notifications = App.Notifications;
                Notification notification = Notification.Create(
                    string.Format(Localizer.GetText(Decrypt("Ó÷ÄÀÜÝï\u0085\u00A0\u00A0¸«\u0099±\u0096qqI\u007FqAX{W4(\u000C'=\n\u0004_(\réêæþÑÚ", ""), 0, false), done, total, operation),
                    MainWorker.FileTransfer.NotificationCategory,
                    MainWorker.FileTransfer.Icons.Attachment,
                    Notification.NotificationState.InProgress,
                    NotificationPriority.Normal);
                notifications.Post(notification);

                if (!string.IsNullOrEmpty(folder))
                {
                    // The callback receives the running success count. Progress truncates, so 3 of
                    // 8 gives 37.5 and shows 37; the same notification object is updated and
                    // posted again.
                    MainWorker.FileTransfer.ExportAllTo(attachments, folder, ServiceProvider, new Action<int>(count =>
                    {
                        done = count;
                        notification.Progress = (int)((float)done / (float)total * 100f);
                        notification.Message = string.Format(Localizer.GetText(Decrypt("", "j\u0098¨©QM=\u009ESh"), 0, false), done, total, operation);
                        notifications.Post(notification);
                    }));
                }
                else
                {
                    MainWorker.FileTransfer.ImportAll(attachments, ServiceProvider, new Action<int>(count =>
                    {
                        done = count;
                        notification.Progress = (int)((float)done / (float)total * 100f);
                        notification.Message = string.Format(Localizer.GetText(Decrypt("", "å¶>{íÅö_Î"), 0, false), done, total, operation);
                        notifications.Post(notification);
                    }));
                }

                // Posted as done before the summary so the progress entry stops showing
                // in-progress whatever the outcome.
                notification.State = Notification.NotificationState.Done;
                notifications.Post(notification);

                string message = "";
                // done holds the last count the callback reported and stays 0 if it never ran, so
                // 8 selected with 6 reported gives 2 failed, and no callbacks counts all 8 as
                // failed.
                int failed = total - done;
                if (failed > 0)
                {
                    // The error text joins two formatted parts: the success count and the failure
                    // count, each with the operation.
                    message = string.Format(Localizer.GetText(Decrypt("nXYS)*z\u0016\r\u001F\u00158\u000CÆãããçÁÃÓÎ\u008D¥¦¶¢\u0095\u008F\u009C\u0092*CwxDB\\", "Ík\"ÎÎ["), 0, false), done, operation)
                        + Decrypt("\u001A", "Ä\u0088\u0086f·÷")
                        + string.Format(Localizer.GetText(Decrypt("{/,84\u0005G=\u0018\u0008àÃáÙÎØÖðÔ¨®¡\u0090\u008E\u0093\u0081·\u008Eeb|7eU\\ZN", "1:¶\u001Dý¿pF\u0006ÖõÃ"), 0, false), failed, operation);

                    notifications.ShowError(
                        Localizer.GetText(Decrypt("ÙÍÊÞÖ§é\u0083ºª\u0086¥\u0083»owwSuOOBqQ2\"\u0016)\u0003\0\u001EY", "¼Ä\u0087\u0094Í") + ServiceProvider.ToString() + Decrypt("-éóâð", "\u001Dä\u0016a\ta®A>\u00ADÞ"), 0, false),
                        message);
                }
                else
                {
                    // With no failures, a separate success notification carries the count.
                    message = string.Format(Localizer.GetText(Decrypt("", "è\u0001¢êÐÞeïù"), 0, false), done, operation);
                    notifications.Post(Notification.Create(
                        message,
                        MainWorker.FileTransfer.NotificationCategory,
                        MainWorker.FileTransfer.Icons.Attachment,
                        Notification.NotificationState.Success,
                        NotificationPriority.Normal));
                }

                App.BusyTracker.End(busyToken);
            }));
        }

        /// <summary>
        /// Returns the picked folder and remembers it as the next starting folder, or returns null
        /// on cancel, which both callers treat as abort.
        /// </summary>
        private string SelectFolder()
        {
            // The dialog title is decoded text followed by the menu title, passed through the
            // localizer.
            Xwt.SelectFolderDialog dialog = new Xwt.SelectFolderDialog(Localizer.GetText(Decrypt("xY090?:H", "\u0097pkÁV\u0096¿$") + MenuTitle, 0, false));
            dialog.CurrentFolder = App.Settings.LastAttachmentFolder;
            dialog.Multiselect = false;
            dialog.CanCreateFolders = true;

            if (dialog.Run())
            {
                App.Settings.LastAttachmentFolder = dialog.Folder;
                return dialog.Folder;
            }

            return null;
        }
    }
}
