/*
 * Changes where the app keeps its data, either by moving the current data into an empty folder or
 * by switching to a folder that already holds brains. The target is checked for path length, for
 * being a network path and for what it contains, with a dialog and early return at each refusal.
 * After the user confirms, the move path closes all windows and runs DataContext.MoveData on a
 * worker task behind a progress window, while the switch path unregisters the current brains. On
 * success the new folder is saved to Settings and the app is closed or restarted. A failed move
 * restores entries, reopens a brain window and raises DataLocationRestored.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using WelreLio.Common;
using WelreLio.Common.IO;
using WelreLio.Native;
using WelreLio.Native.Brains;
using WelreLio.Tools;
using WelreLio.Tools.Text;
using Xwt;

namespace WelreLio.Desktop
{
    public partial class DesktopApp : IAllowProProvider
    {
        /// <summary>
        /// ignoreActiveBrains only matters when the target already holds brains; true lets the
        /// switch proceed while brains are active. Returns without changing anything on any refusal
        /// or cancel.
        /// </summary>
        internal static async Task ChangeDataLocationAsync(string newLocation, bool ignoreActiveBrains)
        {
            List<BrainDescriptor> existingBrains = null;
            List<BrainFileInfo> brainFiles = null;
            bool moveData;

            // The context carries both folders and later HasForeignEntries into MoveData and the
            // failure handling, so all three must be set before the move task starts.
            DataMoveContext context = new DataMoveContext();
            context.NewLocation = newLocation;
            context.CurrentLocation = GetDataFolder();
            Log.Info(StringFormat.Format(string.Concat(new string[]
            {
                Decode("", "i\u0082½\u0096Ù5øKië"), context.CurrentLocation,
                Decode("", "Ö8¶Õò\u0089"), context.NewLocation,
                Decode("", "")
            }), Array.Empty<object>()), 1241);

            // A target longer than MaxPathLength is refused before any disk access, and the dialog
            // text gets the limit as its argument.
            if (context.NewLocation.Length > MaxPathLength)
            {
                Log.Warn(StringFormat.Format(string.Concat(
                    Decode("x#'>8*E\u000F\u001B\u001Bïïê¶ßÖÊÛ×³ç\u008A¼®\u0086\u0089\u0085\u0097r~ 5;", "©¨[\u008D\u009Fc7\u000BÌü¿\u000EKhA"),
                    context.NewLocation,
                    Decode("", "±\u0016¸QT®ï")), Array.Empty<object>()), 1244);
                Dialogs.ShowMessage(
                    Localization.GetText(Decode("", "ÓáÄz5ùè(\\"), 0, false),
                    Localization.GetText(Decode("ÔÅÔÝÔÛ¦ä\u0085·°ª\u0082\u009A\u009CSkepOTHB^,=999&\u0004\u0012\u0014æí", ".T\u0091\u00858q¡á~"), new string[] { MaxPathLength.ToString() }),
                    new string[] { Localization.GetText(Decode("]SY@T,g\u001F\u001C", ""), 0, false) });
                return;
            }

            // Network paths are allowed only after two confirmations: the first dialog must not
            // return the cancelling label, and NetworkDriveDialog must return the accepting label.
            if (Services.Get<INativeClientUtilities>().IsNetworkPath(context.NewLocation))
            {
                Log.Warn(StringFormat.Format(string.Concat(
                    Decode("", "ünð\u0084F¢\u001E'"),
                    context.NewLocation,
                    Decode("VX\u000Cãèùè\u0082Ýß\u0097Ü\u00A0ì²ú\u008F\u008D\u009B\u0081\u0092wg3vNKNBT+%|", "")), Array.Empty<object>()), 1250);

                // Dialogs.Ask returns the label of the button the user pressed, so the choice is
                // made by comparing localized texts.
                if (Dialogs.Ask(
                        Localization.GetText(Decode("", "\u0082ó\rØÙ\u000B8ÍÊ\u0098Õ\u008F¼^¡CW\u0081i."), 0, false),
                        Localization.GetText(Decode("oLCD_\")}\u0008\u0004\u0005\0\u0002\u0018ÔêæñðÕËÃÙ\u00AD¾¸¶¸¥\u0085\u0095\u0095do", "EvÊ\u009B·%ÉiÐÆÙ"), 0, false),
                        new string[]
                        {
                            Localization.GetText(Decode("¼sy`tL\u0007sVP&)?", "6<9SÕ~"), 0, false),
                            Localization.GetText(Decode("ÿ±¿¦¶\u008EÉ¡\u0083\u0099vy{}E", ""), 0, false)
                        }) == Localization.GetText(Decode("UkQX\\To\u000B.8>\u0001\u0007", "T;\u0098î"), 0, false))
                    return;

                NetworkDriveDialog networkDialog = new NetworkDriveDialog();
                if (networkDialog.Show(WindowManager.MainWindow) != Localization.GetText(Decode("sMK2\":u-\u001F\u0015\u0005\u000Cìèö", "½â·ØëÞo"), 0, false))
                    return;

                Log.Warn(StringFormat.Format(string.Concat(
                    Decode("", "Kô=\u008AØ¼\u000B\u0094å¹"),
                    context.NewLocation,
                    Decode("", "}\u0019H>,ÆÕ\u0015Q²")), Array.Empty<object>()), 1261);
            }

            // An empty target means a move. A target where ScanFolder finds at least one brain and
            // at least one brain file means a switch. Anything else is refused.
            if (PathChecks.IsEmptyDirectory(context.NewLocation))
            {
                moveData = true;
            }
            else if (BrainList.ScanFolder(context.NewLocation, ref existingBrains, ref brainFiles) && existingBrains.Count > 0 && brainFiles.Count > 0)
            {
                // Switching while brains are active is refused unless the caller passed
                // ignoreActiveBrains.
                if (!ignoreActiveBrains && BrainList.ActiveBrains.Count > 0)
                {
                    Log.Warn(StringFormat.Format(Decode("¢\u0089\u0081\u0098\u0092q,pr@FHS\u001D\u0006930\u000E\u0014N1\u0015ñïòìðÔÔ\u009A\u009B\u0096¡µ¥»Å\u008D\u0081\u009F\"KbvwK_\u0013X.<'v4\nK\u0006\u0011å§áùø\u0083ÌÞÔÛ£¿ôº\u008C\u008DÐ\u0083\u0096c-z~U\tVXR!)!tA?\nV\u001EååüöÔ\u0087ÃÐÎ¤¯ñ¬·\u0083\u009E\u0091Ûw}~8{O_QX6&\">;\u0016B", ""), Array.Empty<object>()), 1287);
                    Dialogs.ShowMessage(
                        Localization.GetText(Decode("ÍâýæýÄÏ\u009FûÞ¨£»¯¡\u0081\u0091\u0099\u0099cOfzKGCsW7)0.\u000E\u001A\u0016", "Fo@\u008Aú\u007FÝ×"), 0, false),
                        Localization.GetText(Decode("", "ús®Þ"), 0, false),
                        new string[] { Localization.GetText(Decode("dX@O-'~\u0018\u0015", ""), 0, false) });
                    return;
                }

                Log.Info(StringFormat.Format(Decode("sFP\u001C,88?6\u0008\u000C\u0018[ÀûñþðÖ\u008CÕÕ\u00AD¬ª¤ý\u008D\u0098Ò\u009Clx{o3\u0004\u007FZ\\`)+\"|\u0010\u000F\u001D\u001D\u001Còèð»àÛÑÞÐ¶ìµµ\u008D\u008C\u008A\u0084Ýl\u007F3r@[\u000FER).r\u001B\u0012\u0006\u0007\u001B\\êä÷÷íÇÀÀÒ\u00AD§ð£¶\u0084\u0098Ó\u008Dke|7|@\u000CFI$,a", "×g\u001BÌ7a\u00116Wøå\u008D¦"), Array.Empty<object>()), 1291);
                // moveData false selects the switch path: current brains are unregistered and
                // nothing is copied.
                moveData = false;
            }
            else
            {
                Log.Warn(StringFormat.Format(string.Concat(
                    Decode("`K_VP2m73\u0003\u0007\u0017\u0012^ÇþòóÏÛ\u008FòÔ¶®±\u00AD\u008F\u0095\u0097ÛÜ#", "%\u001EöèªSÄö"),
                    context.NewLocation,
                    Decode("øÆ\u0084\u0087ÛmoxlwC_\u0014^/9$.~\u000B\u0003\u0001ZâçáâüÍÅÁ\u0099¡©·õ¹\u009B\u0083\u0082\u008Ciii5~QKXVL", "w\u0011K\u000CÂ\u008Aj.¶%")), Array.Empty<object>()), 1297);

                // The target is neither empty nor a valid data folder. Both branches below show a
                // message and return, and the text depends only on whether brains are active.
                if (BrainList.ActiveBrains.Count > 0)
                {
                    Dialogs.ShowMessage(
                        Localization.GetText(Decode("#\u0010\u000Fðëöý±åÌÚÕ\u00AD½\u0093¿¿\u008B\u008B\u0096¸phyymaEA_\"< $$", "a¿\u007FÍÈõ\u0084q"), 0, false),
                        Localization.GetText(Decode("DudmDKV\u0014\u000C'9?3\u0003.\n\u0010óóçûûáØÐÑÑµ\u009F±ª\u0097\u0080\u0082\u0092\u008DC`do[mYE[&8<(\u0018", "b>å\u0082ÅI¥"), 0, false),
                        new string[] { Localization.GetText(Decode("F~fmOI\0zw", "l\u001Df\u0014rM"), 0, false) });
                    return;
                }

                Dialogs.ShowMessage(
                    Localization.GetText(Decode("", "k\\\u008BÏòþÊ"), 0, false),
                    Localization.GetText(Decode("WD[\\WZ!e\u0017!\t\u0014\u001A\u001C\u0012äÌøôúößÑÍ§§¤¾°\u0082¯\u009B\u009Blnu", ""), 0, false),
                    new string[] { Localization.GetText(Decode("öÎ¶½¿¹ðª§", ""), 0, false) });
                return;
            }

            string title = Localization.GetText(Decode("2\u0014åçýþ\u008EäÆÔÒ¤¯\u0093ª¾\u008F\u0083\u0087¿jxt{kI_M\u0015\u0001!199\u000C\u0002\u00148óéæøîàÂÀÜ£³¡§¥", "Ô\u0083\u001B\u0003=pè\u000C-\u000C®C"), 0, false);
            // The localized text gets the current and new folders as its two format arguments, and
            // it is shared by the move and switch messages.
            string locations = Localization.GetText(Decode("", ""), new string[] { GetDataFolder(), context.NewLocation });
            string moveText = Localization.GetText(Decode("ÿ«¨¼¸¹Ë¯\u009B\u009BlnuUlDE]I\u0005!=3>\u0010\u0004\0\0®ÊáãõÍÍøÖÙ©", "oK3Í| ¡¡õ.\"/"), 0, false);
            string switchText = Localization.GetText(Decode("", "\u0084¼vÁ}1\u000E"), 0, false);
            string message;
            string confirm;
            if (moveData)
            {
                message = string.Concat(moveText, Decode("Ñè", "¥\u001A\t\u0013¥ê&"), locations);
                confirm = Localization.GetText(Decode("õÑÞª¢³õ¡\u0081\u0091\u0099\u0099cOfzKGCsW7)0.\u000E\u001A\u0016X0ëý÷", ""), 0, false);
            }
            else
            {
                message = string.Concat(switchText, Decode("ô\u000C", "u\u009A~p;"), locations);
                confirm = Localization.GetText(Decode("", "9Ê\u001A±\u000EMàÈ¨"), 0, false);
            }

            // The operation goes ahead only when the pressed button is the move or switch label
            // chosen above; any other answer returns.
            if (Dialogs.Ask(title, message, new string[]
                {
                    confirm,
                    Localization.GetText(Decode("4\u0008ðÿý÷\u008EäÏÛß¦¦", "Ê¶Â2f8L\u0006/+¨ê"), 0, false)
                }) != confirm)
                return;

            // Lists top-level entries of the current folder, leaving out names with the given
            // prefix and the lock file. The & evaluates both tests for every entry, which only
            // costs time.
            IEnumerable<string> currentEntries = Directory
                .EnumerateFileSystemEntries(context.CurrentLocation, Decode(";", "²ê7<NKÕ%l\r"), SearchOption.TopDirectoryOnly)
                .Where(entry => !Path.GetFileName(entry).StartsWith(Decode("|", "Vf:[â²q\u001BA2\u009B"), StringComparison.Ordinal) &
                                !Path.GetFileName(entry).Equals(FileUtils.LockFileName, StringComparison.Ordinal));

            // The expected full path of each registered brain folder is built the same way
            // EnumerateFileSystemEntries builds paths, so the string comparison in Except can
            // match them.
            List<string> brainEntries = new List<string>();
            foreach (BrainRecord brain in new List<BrainRecord>(BrainList.Brains))
                brainEntries.Add(Path.Combine(context.CurrentLocation, brain.FolderName));

            // True when the current folder holds anything besides registered brain folders.
            // Example: brain folders A and B plus a file X leave X after Except, so the flag is
            // true. The flag decides between copying back and deleting below.
            context.HasForeignEntries = currentEntries.Except(brainEntries).Any();

            if (moveData)
            {
                // The non-recursive Directory.Delete succeeds only if the target is still empty
                // and throws otherwise, which ends the method before any window is closed.
                Directory.Delete(context.NewLocation);
                // All windows are closed before data is touched, so no open window keeps using the
                // old folder during the move.
                WindowManager.CloseAll(true);
                ProgressWindow progress = new ProgressWindow(Localization.GetText(Decode("ÚÌÍßÕ¦æ\u0082¹«\u008D\u0085\u0095»sifx[MGWJn\n+&/\u0002\r\u0014", "ÔwcîÎÃS÷R"), 0, false));
                progress.SetProgress(null);

                // Waiting on both tasks keeps the progress window up for at least one second, even
                // when MoveData finishes at once.
                Task delay = Task.Delay(1000);
                // MoveData runs off the UI thread. An exception from it is rethrown by the await
                // and skips the rest of the method.
                Task<bool> moveTask = Task.Run(() => context.MoveData());
                TaskHelper.EnableExceptionLogging(moveTask);
                await Task.WhenAll(moveTask, delay);

                // Both tasks have finished here, so reading Result does not block.
                if (!moveTask.Result)
                {
                    if (context.HasForeignEntries)
                    {
                        // copied becomes false if any single copy fails, and the remaining entries
                        // are still attempted.
                        bool copied = true;
                        // Sync stays suspended only while entries from the new folder are copied
                        // back into the current one, with overwrite enabled.
                        using (Services.Get<INativeSyncUtilities>().SuspendSync(null))
                        {
                            foreach (string file in Directory.EnumerateFileSystemEntries(context.NewLocation, Decode("=", ""), SearchOption.TopDirectoryOnly))
                            {
                                bool fileCopied = FileUtils.CopyFile(file, Path.Combine(context.CurrentLocation, Path.GetFileName(file)), true, false, false);
                                copied &= fileCopied;
                            }
                        }

                        // The message shown depends on whether every entry was copied back.
                        if (!copied)
                            Dialogs.ShowMessage(
                                Localization.GetText(Decode("¯\u008C\u0083\u0084\u009Fah:XCG^XJ\u0006$24\u0006\r-\u0004\u001CíåáÝÉÕËÖÈ¬¸¨", "mìû\u008CTåþd7Í"), 0, false),
                                string.Concat(
                                    Localization.GetText(Decode("", "D\u0092§Ç\u0083"), 0, false),
                                    Environment.NewLine,
                                    Environment.NewLine,
                                    Localization.GetText(Decode("£\u0090\u008Fwju|\u000EaGYY\u000E%'=\u001A\u0014\u001F\u001B\tÁæýúñËïÒÏ²\u00AD¼", "\u0007å\u008FrYycJrêwà*Y"), 0, false)),
                                new string[] { Localization.GetText(Decode("»t|{ys\ndy", ""), 0, false) });
                        else
                            Dialogs.ShowMessage(
                                Localization.GetText(Decode("q&9\"98\u0003C7\u001AìçÿãÝÍÍÝÝ¤\u008A½·´\u008A\u0098¶\u0090smlbrVR", "r¬ç5ig"), 0, false),
                                string.Concat(
                                    Localization.GetText(Decode("", "\u008A\u0097×ÙBøxÇ\"Ý"), 0, false),
                                    Environment.NewLine,
                                    Environment.NewLine,
                                    Localization.GetText(Decode("5\u001AõþõüÇ\u0087öÞÒ\u00A0\u0081¼¬\u0084\u00AD\u009D\u0084\u0092wO|wLGAu\\187*", "·!\u0015\u008Aã"), 0, false)),
                                new string[] { Localization.GetText(Decode("", "1\u0090v+\u001Fq¨hdª<\u000BfWë¿»Q"), 0, false) });
                    }
                    else
                    {
                        // Without foreign entries nothing is copied back, and only a message is
                        // shown.
                        Dialogs.ShowMessage(
                            Localization.GetText(Decode("\u0098¹\u0090\u0099\u0090\u009Fe)MtrMEE{W'#3> \u001B\u0011\u001E\u0010öÈúèÄËÛÙÏ½", ""), 0, false),
                            string.Concat(
                                Localization.GetText(Decode("aVI2)(3s7\u0004\u001F\u001CôïçûûóØÔÎÚ¨¹½µ\u0085¤\u009F\u0081\u009B", "P\u0019Óî¨ô\u0003¾5"), 0, false),
                                Environment.NewLine,
                                Environment.NewLine,
                                Localization.GetText(Decode("q&9\"98\u0003C2\u0012îìÝøèÀéÁÈ®º\u008C¹°\u0089\u0084\u009Cº`}|sn", ""), 0, false)),
                            new string[] { Localization.GetText(Decode("ÁÿåìðÈ\u0083ûð", "rçû-ÜøÚ\u009C"), 0, false) });
                    }

                    Log.Warn(StringFormat.Format(Decode("\u008C§¹¿³\u0083Ë°\u008B`aae=@B@\\#3!'%C\u000C\u0010\u0011\u0013ãéº", ""), Array.Empty<object>()), 1398);
                    progress.Close();
                    // The brain window is recreated after the message because all windows were
                    // closed before the move.
                    WindowFrame brainWindow = (WindowFrame)WindowManager.CreateBrainWindow(null);
                    brainWindow.Show();
                    // Subscribers learn that the old location is still in use. The return skips
                    // saving the new path.
                    AppEvents.Notifier.Raise(AppEventKind.DataLocationRestored);
                    return;
                }

                // Reached only after a successful move; the code below then records the new
                // folder.
                progress.Close();
            }
            else
            {
                // The loop runs over a copy because BrainList.Remove changes BrainList.Brains
                // while it runs.
                foreach (BrainRecord brain in new List<BrainRecord>(BrainList.Brains))
                    BrainList.Remove(brain);

                // The old folder is deleted recursively only when it held nothing but brain
                // folders and filtered entries, so unrelated files are never removed.
                if (!context.HasForeignEntries)
                    FileUtils.DeleteDirectory(context.CurrentLocation, true);
            }

            // The new folder is saved only after a successful move or after the switch cleanup.
            Settings.DataFolderPath = context.NewLocation;
            Log.Info(StringFormat.Format(Decode("°\u0092cgw~pB\u000CqH !!%}\0\u0002\0\u001Cãóáçå\u0083ÝÐË\u009F¥¢¹«\u008E\u008C\u0084\u0092\u009A&~axALCQK) *t", "&Õ\u0099^[øB2ð\u0090à"), Array.Empty<object>()), 1421);
            if (!moveData)
            {
                Log.Info(StringFormat.Format(Decode("òÍÛÂÔª¬ò\u008A\u0083\u008F\u008B\u0098\u009DRn`jIH@\u0015H,jax+\tM\u0012\u0014ðêõ·óÌËÁÛµ¡\u00A0¸ý\u008B\u008DÒ\u009D`|n6|P\u000B\\\\7g\":?\u0002\u001E\u0018\u0017\u0011¨", ",u×(\u007F¨\u0099"), Array.Empty<object>()), 1425);
                // StorageRevision is reset to 0 only when switching to an existing data set, not
                // after a move.
                Settings.StorageRevision = 0;
            }

            // RestartApplication is called only when Lifecycle.TryCloseAll returns false.
            if (!Lifecycle.TryCloseAll(true))
                RestartApplication(true, true, true, true, false);
        }
    }
}
