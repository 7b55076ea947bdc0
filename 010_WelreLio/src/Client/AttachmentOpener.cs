/*
 * Opens attachment files for one user, first refreshing the local copy from the cloud when it may
 * be out of date. A nested Factory holds the shared interface, database and graphics services and
 * builds one opener per user with that user's open-file and open-link callbacks. HandleEvent
 * dispatches attachment events; an open event runs OpenAttachmentAsync in the background, which
 * checks the remote modification time, downloads a newer copy if needed, writes it to the
 * attachment path and then opens it. When a cloud call fails, the user is asked whether to open
 * the existing local file, or is shown a message if there is none. A progress notification appears
 * only when a network call is slow.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Ixlerio.Platform;
using WelreLio.Client.Cloud;
using WelreLio.Client.Models;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Core.Results;
using WelreLio.Graphics;
using WelreLio.Sys;
using WelreLio.Sys.Logging;

namespace WelreLio.Client {
    /// <summary>
    /// Instances can only be built through the nested Factory, because the constructor is private.
    /// </summary>
    public sealed class AttachmentOpener {
        
        #region Constants
        /// <summary>
        /// One logger is shared by every instance, and its name is produced by Unscramble when the
        /// type is initialized.
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetLogger(Unscramble("ÍÈÂìÇÝª¤ÿ\u009B³\u008F\u0088\u009A\u008F-G~zvJHuO6(3?3\0\u0002\u00072ääÿóï", "Ï\u0090\u008A®óËpç"));
        #endregion

        #region Constructors
        /// <summary>
        /// The cloud client is looked up once here for userId, so each opener stays bound to the
        /// single user it was created for.
        /// </summary>
        private AttachmentOpener(
            UserInterface userInterface, 
            ClientDatabase database, 
            IGraphicsManager graphicsManager, 
            Guid userId, 
            System.Action<string> openFile, 
            System.Action<string> openLink) {
            this.userInterface = userInterface;
            this.database = database;
            this.graphicsManager = graphicsManager;
            this.userId = userId;
            this.openFile = openFile;
            this.openLink = openLink;
            this.cloudClient = database.GetCloudClient(userId);
        }

        #endregion

        #region Methods
        /// <summary>
        /// Runs the blocking Ask call on a thread-pool thread so the async open flow can await it.
        /// The task's result is the chosen button text, which callers compare with the label they
        /// passed in.
        /// </summary>
        private Task<string> AskAsync(
            string title, 
            string message, 
            params string[] buttons) {
            return (Task.Run(delegate {
                return (this.userInterface.Ask(title, message, buttons));
            }
            ));
        }

        /// <summary>
        /// The notification local is null until a cloud call runs past the delay. Each exit path
        /// marks it Done, shows it and clears it, so the finally block only handles what is still
        /// open.
        /// </summary>
        private async Task OpenAttachmentAsync(AttachmentEvent attachmentEvent) {
            // This label is used both as a button and as the value compared with the answer, so
            // both uses must be the same text.
            string openAnyway = Localization.GetText(Unscramble("a_ELP(c\u001B+\u0007\u0007", "î¢=TåK\u008Foð-²ø"), 0, false);
            Notification notification = null;
            try {
                System.IO.FileInfo localFile = new System.IO.FileInfo(attachmentEvent.FilePath);
                // Single throws if there is no matching brain-user row or more than one, and the
                // catch block below turns that into an error message.
                BrainUser brainUser = this.database.BrainUsers.Single(user => {
                    return (user.BrainId == ((Attachment)attachmentEvent.Attachment).BrainId && user.UserId == this.userId);
                }
                );
                // The cloud is consulted only when there is no local file, or when the attachment
                // was created before the user's last sync. Otherwise the local file is opened at
                // once.
                if ((((!localFile.Exists) || (((Attachment)attachmentEvent.Attachment).CreationDateTime < brainUser.LastSyncDateTime)))) {
                    // One 500 ms timer serves both the time query and the download, so it measures
                    // time since the whole check began.
                    Task timeout = Task.Delay(500);
                    Task<Result<DateTime>> modifiedTask = this.cloudClient.GetModifiedTimeAsync(((Attachment)attachmentEvent.Attachment).BrainId, attachmentEvent.AttachmentId);
                    bool download;
                    if ((await Task.WhenAny(modifiedTask, timeout) != modifiedTask)) {
                        notification = Notification.Create(Localization.GetText(Unscramble("", "{õÖõ\u0018"), 0, false), Notification.Phase.Running, NotificationStyle.Progress);
                        this.userInterface.ShowNotification(notification);
                    }
                    Result<DateTime> modified = await modifiedTask;
                    if (((IResult<Result<DateTime>>)modified).HasFailed()) {
                        if ((null != notification)) {
                            notification.State = Notification.Phase.Done;
                            this.userInterface.ShowNotification(notification);
                            notification = null;
                        }
                        if (localFile.Exists) {
                            // Opening the stale local copy happens only if the user picks the
                            // open-anyway button; any other answer falls through to return.
                            if ((await this.AskAsync(Localization.GetText(Unscramble("d_UW))\u0012.\u0015\t\u000C\u001E\u0010áåæÑÅËÞÐÎí\u0082´¹»\u0095¸\u0084", "@é\u0010îm±þ\u0081}ÌÊ"), 0, false), Localization.GetText(Unscramble("NesqsCl@O#*8:;\u000B\u0018;\u001Fíøêä³áÙÀÖ²\u0084¦°¿\u0088\u0083\u009F\u009F", "\u0019ÍÎM"), 0, false), new string[] { openAnyway, Localization.GetText(Unscramble("", ""), 0, false) }) == openAnyway)) {
                                this.openFile(attachmentEvent.FilePath);
                                return;
                            }
                        }
                        else {
                            this.userInterface.ShowMessage(Localization.GetText(Unscramble("", ""), 0, false), Localization.GetText(Unscramble("\u008F¦²¾²\u0080\u00AD\u0087\u008Ecjxz{KX{_-8*$s'\u0004\u0007\u0015äÉááØÌÝßÔÐ§©", "ºæ¦zÜ5ðúü"), 0, false));
                        }
                        return;
                    }
                    DateTime remoteModified = modified.Item;
                    if ((!localFile.Exists)) {
                        download = true;
                    }
                    else {
                        // Both times are normalized before comparing. A local file is replaced
                        // only when the remote time is strictly later, so equal times keep the
                        // local copy.
                        download = Util.NormalizeTime(remoteModified) > Util.NormalizeTime(localFile.LastWriteTimeUtc);
                    }
                    if (download) {
                        Task<DownloadResult> downloadTask = this.cloudClient.DownloadAsync(((Attachment)attachmentEvent.Attachment).BrainId, attachmentEvent.AttachmentId);
                        // This reuses the timer already started. For example, if the time query
                        // took 300 ms, the download has only 200 ms left before the notification
                        // shows, and if it took over 500 ms the notification shows at once.
                        if ((await Task.WhenAny(downloadTask, timeout) != downloadTask)) {
                            if ((null == notification)) {
                                // The notification already exists if the time query was slow, so
                                // only its message is changed here.
                                notification = Notification.Create("", Notification.Phase.Running, NotificationStyle.Progress);
                            }
                            notification.Message = Localization.GetText(Unscramble(" \u001B\u0019ëåõÖêÑÍÐÒ¬\u00AD¡¢\u0095\u0081\u0087\u0082\u009Cs&KyjJG]X$. 2\u0010\u0002\u001E\u0014\u000B\u000BÐèæèËÆÞ", "\u0099Î¦^jB¸ª´Ô"), 0, false);
                            this.userInterface.ShowNotification(notification);
                        }
                        DownloadResult downloaded = await downloadTask;
                        if (((IResult<DownloadResult>)downloaded).HasFailed()) {
                            if ((null != notification)) {
                                notification.State = Notification.Phase.Done;
                                this.userInterface.ShowNotification(notification);
                                notification = null;
                            }
                            if (localFile.Exists) {
                                if ((await this.AskAsync(Localization.GetText(Unscramble("", "-1\u0091ï=\u009BJÉuÑ\u00ADBÚ"), 0, false), Localization.GetText(Unscramble("", "¼à)â´\u009D¿«"), 0, false), new string[] { openAnyway, Localization.GetText(Unscramble("E{ahLD\u001F{^(.17", ""), 0, false) }) == openAnyway)) {
                                    this.openFile(attachmentEvent.FilePath);
                                    return;
                                }
                            }
                            else {
                                this.userInterface.ShowMessage(Localization.GetText(Unscramble("«\u0082\u0096\u0092ooPlkGN\\V''$\u001F;\t\u001C\u0016\u0008¯Àê÷ù×þÂ", ""), 0, false), Localization.GetText(Unscramble("", "\u001EÜg\u0008Ç"), 0, false));
                            }
                            return;
                        }
                        // This creates the attachment's folder if it is missing; File.Create would
                        // fail without it.
                        Directory.CreateDirectory(Path.GetDirectoryName(attachmentEvent.FilePath));
                        // Both streams are disposed before the write time is set, so no later
                        // write can overwrite the timestamp.
                        using (downloaded.Content) {
                            using (Stream output = File.Create(attachmentEvent.FilePath)) {
                                await downloaded.Content.CopyToAsync(output);
                            }
                        }
                        // The path's cached image and file-change listeners are cleared or
                        // notified, so nothing keeps showing the old content under the same path.
                        this.graphicsManager.ImageCache.Remove(attachmentEvent.FilePath);
                        FileSystem.Current.NotifyChanged(attachmentEvent.FilePath, null);
                        // The file's time is set to the remote modification time, so the next
                        // comparison finds the times equal and skips the download.
                        File.SetLastWriteTimeUtc(attachmentEvent.FilePath, remoteModified);
                    }
                }
                // This is reached when the local copy was current, was just downloaded, or no
                // check was needed.
                this.openFile(attachmentEvent.FilePath);
                return;
            } catch (Exception exception) {
                Logger.Error(LogText.Format(Unscramble("¹|hwiTNA[\u001C,:466\u0008\nT:öýñôöÈÉÝÎá", "aA\u0094ÅGó¢\u008C") + string.Format("{0}", attachmentEvent.AttachmentId) + Unscramble(" \u0001", "\u0010ëy¤Öéæó") + string.Format("{0}", exception)), 226);
                if ((null != notification)) {
                    notification.State = Notification.Phase.Done;
                    this.userInterface.ShowNotification(notification);
                    notification = null;
                }
                this.userInterface.ShowMessage(Localization.GetText(Unscramble("ÀûùËÅÕöÊ±\u00AD°²\u008C\u008D\u0081\u0082µ``c\u007FS\u0006gS\\ 8\u0007)", "\\¼í\u0086\u009FBm¼¼Ó¶TÓÂ\"ù"), 0, false), Localization.GetText(Unscramble("", "\u0085Hiýõã|Âæ"), 0, false), new string[] { Localization.GetText(Unscramble("²\u0082\u008Arbz5mb", "óþ\u0089t\u0095k"), 0, false) });
                return;
            }
            finally {
                // This covers the success path and any return that left a notification open.
                if ((null != notification)) {
                    notification.State = Notification.Phase.Done;
                    this.userInterface.ShowNotification(notification);
                    notification = null;
                }
            }
        }

        /// <summary>
        /// Only an open event starts async work, and the method returns without waiting for it. The
        /// other kinds act at once or are ignored.
        /// </summary>
        public void HandleEvent(AttachmentEvent attachmentEvent) {
            switch (attachmentEvent.Kind) {
                case AttachmentEventKind.Open:
                    // The task is handed to Util.EnableExceptionLogging rather than awaited, so
                    // HandleEvent returns before the open finishes.
                    Util.EnableExceptionLogging(this.OpenAttachmentAsync(attachmentEvent));
                    break;
                case AttachmentEventKind.Unavailable:
                case AttachmentEventKind.Unsupported:
                    // Unavailable and Unsupported share one informational notification.
                    this.userInterface.ShowNotification(Notification.Create(Localization.GetText(Unscramble("", ""), 0, false), Notification.Phase.Info, NotificationStyle.Plain));
                    break;
                case AttachmentEventKind.Oversized:
                    this.userInterface.ShowNotification(Notification.Create(Localization.GetText(Unscramble("w$;<7:\u0001E;\u0017ôâüûýÏîØÊÚ¥¹»©\u009B¨\u0084\u0083\u009Feey~L]s[W&'6>", "b\u0087F\n\\"), 0, false), Notification.Phase.Info, NotificationStyle.Plain));
                    break;
                case AttachmentEventKind.Link:
                    // Argument is passed unchanged to the link callback supplied at creation.
                    this.openLink(attachmentEvent.Argument);
                    break;
                case AttachmentEventKind.Select:
                case AttachmentEventKind.Hover:
                case AttachmentEventKind.Close:
                default:
                    break;
            }
        }

        /// <summary>
        /// The seed is the sum of the key's first four characters, cut to 16 bits. Each character
        /// is XORed with a value that depends on the seed and the character's position. XOR undoes
        /// itself, so applying the method twice with the same key returns the input.
        /// </summary>
        private static string Unscramble(string text, string key) {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int index = 0; index < chars.Length; index++) {
                // The % binds tighter than ^, so the mask is (seed + index * 7) % 255. For
                // example, with seed 100 the character at index 3 is XORed with 121.
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            }
            return new string(chars);
        }

        #endregion

        #region Instance Fields
        /// <summary>
        /// This client is bound to userId and is used for both the modification-time query and the
        /// download.
        /// </summary>
        private readonly CloudClient cloudClient;

        private readonly UserInterface userInterface;

        private readonly ClientDatabase database;

        private readonly IGraphicsManager graphicsManager;

        private readonly Guid userId;

        /// <summary>
        /// This callback receives the local attachment path after any refresh, and also when the
        /// user picks open-anyway.
        /// </summary>
        private readonly System.Action<string> openFile;

        private readonly System.Action<string> openLink;
        #endregion

        #region Nested Types
        /// <summary>
        /// Holds the services shared by all users and binds the per-user values in Create, so
        /// callers never touch the private constructor.
        /// </summary>
        public sealed class Factory {
            private readonly UserInterface userInterface;

            private readonly ClientDatabase database;

            private readonly IGraphicsManager graphicsManager;

            public Factory(UserInterface userInterface, ClientDatabase database, IGraphicsManager graphicsManager) {
                this.userInterface = userInterface;
                this.database = database;
                this.graphicsManager = graphicsManager;
            }

            public AttachmentOpener Create(Guid userId, System.Action<string> openFile, System.Action<string> openLink) {
                return (new AttachmentOpener(this.userInterface, this.database, this.graphicsManager, userId, openFile, openLink));
            }
        }
        #endregion
    }
}
