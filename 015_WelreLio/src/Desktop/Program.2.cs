/*
 * Changes the folder that holds the app's brains. The new path is checked first: too long, or a
 * synced folder the user does not confirm twice. The target is then sorted into one of three
 * cases: empty (move the current contents there), already holding brains (switch to them), or
 * anything else (refuse). After a confirmation dialog, a move runs on a background task behind a
 * progress window, while a switch closes the catalogued brains and may delete the old folder. A
 * successful change stores the new folder in settings and reopens the last brain or shows the
 * chooser. A failed move tries to bring entries back and resumes startup at the brain-choosing
 * step.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using WelreLio.Common;
using WelreLio.Common.IO;
using WelreLio.Diagnostics;
using WelreLio.Diagnostics.Logging;
using static WelreLio.Platform;

namespace WelreLio.Desktop {
    public partial class DesktopApp : IAllowProProvider {
        /// <summary>
        /// Every refusal or cancelled dialog returns before anything on disk or in settings
        /// changes. When allowOpenBrains is false, switching to a folder that already has brains is
        /// refused while any brain is open.
        /// </summary>
        private static async Task ChangeBrainsFolderAsync(string newFolder, bool allowOpenBrains) {
            // Read once and reused as the move source, the folder scanned for extra entries, the
            // restore destination and the folder deleted after a switch.
            string currentFolder = GetBrainsFolder();
            // Filled through ref by TryReadFolder; the && chain reads their counts only after that
            // call has returned true.
            List<BrainLocation> locations = null;
            List<BrainFile> brainFiles = null;
            // Assigned on both branches that can reach the dialog step: true means move into an
            // empty target, false means adopt the brains already in the target.
            bool moveBrains;

            Logger.Info(LogMessage.Create(string.Concat(new string[] { Decode("N|zLNYYYe\u000E!;\u0008\u0006\u001CV\u0019íù÷úÔÈÜÌ\u009C¥¸¾µåÆÊ", "ü5ãö"), currentFolder, Decode("íñ¬°ÜÊ", "ÉÐþ1ìk¹|"), newFolder, Decode("\u009Eîéà", "]ö^\u0007\u0006") })), 1207);

            // Rejected before any disk access; the message text is formatted with the
            // MaxPathLength value.
            if (newFolder.Length > MaxPathLength) {
                Logger.Warn(LogMessage.Create(string.Concat(Decode("¨\u0093\u0097og{6~LJ\\^%g\u000C'=\n\u0004\u0002X;ïÿñøÖÆÂÎ\u0090åë", ""), newFolder, Decode("", "IEJËÄµÇ"))), 1210);
                Dialogs.ShowMessage(Strings.Get(Decode("TET]T[&d\u001291\u0008\u0002\08êèþðûçÞÒÓ¯»\u008B¿¯\u0081\u0088\u0086\u0096sq", "¿§¨\tK¸\u0099ñ"), 0, false), Strings.Get(Decode("ÐÁØÁØ§¢à\u0081³\u008C¦\u009E\u0096gWoatsXTNZ(9=5\u0005*\u0018\u0016\u0010âé", "Ñ5ÏÆ7^\u000FÂ"), new string[] { MaxPathLength.ToString() }), new string[] { Strings.Get(Decode("pL43!;r,!", "¶&qãß\u0016fb"), 0, false) });
                return;
            }

            // A synced target needs two confirmations. Ask returns the label of the clicked
            // button, so one answer label aborts; the ConfirmationDialog must then return one
            // exact label to go on. Only then is the warning logged and the checks continue.
            if (Services.Get<INativeClientUtilities>().IsSyncedFolder(newFolder)) {
                Logger.Warn(LogMessage.Create(string.Concat(Decode("Q~jsOO\u000FBRd(:8\u000E\0\u000BU>ñëøöì\u0086éÝÉ§ª¤¸¬\u009CÂÓÝ", "sN\u008F³[\u0089"), newFolder, Decode("\u008B\u0093É¤\u00AD¢¥ý\u0090\u0084Ò\u009Bd(n6sA_EV2,n93\0\u000B\u0005\u0011\u0010è£", "á\n\t·v\u008E¹Á©ù"))), 1216);
                if (Dialogs.Ask(Strings.Get(Decode("t%4=4;\u0006D2\u0019\u0011èâàØÊÈÞÐÛ\u0087¾²³\u008F\u009B«\u009F\u008F`oguSQ", "ù\u0080RlhÌU±"), 0, false), Strings.Get(Decode("Lm|e|CN\u001Ck%*!!93\u000B\u0005\u0010/ôèâþÌÝÙÙÙ\u0086¤²´\u0086\u008D", "·úÝpý"), 0, false), new string[] { Strings.Get(Decode("", "\u0094¿;ÃÜ"), 0, false), Strings.Get(Decode("", "¾\u00A0Ð«íø\u0090z"), 0, false) }) == Strings.Get(Decode("", "-kØj¯\"K&ð\u009D-"), 0, false)) {
                    return;
                }
                ConfirmationDialog confirmation = new ConfirmationDialog();
                if (confirmation.Run(AppWindows.MainWindow) != Strings.Get(Decode("", " \u008D\u0014]ï8"), 0, false)) {
                    return;
                }
                Logger.Warn(LogMessage.Create(string.Concat(Decode("l\\TJM))1{\u0010\u000C\u0013\u0018\u0013èéýþÀÜÆÙÓä¥½\u00ADÀ\u0093\u0081Õ\u008Cvdq|EC\u000ETR'j8+\u007F\u0015\u0019\u0015\tö©äø¾ÐßÖ\u009Aæ", ""), newFolder, Decode("\u0001\rP^199#;E\u0005\u0007Zãíæøú\u0084Ê\u0092×¥³¹º®\u0088Ê\u009D\u0097cfz|sM\u0004", "Ü\u0081I~:±Hµ\u000C"))), 1227);
            }

            // Example: an empty target goes to the move path. A target whose read yields at least
            // one location and at least one brain file goes to the switch path. An unreadable
            // target, or one with either list empty, is refused.
            if (DirectoryHelper.IsEmpty(newFolder)) {
                moveBrains = true;
            } else if (Brains.TryReadFolder(newFolder, ref locations, ref brainFiles) && locations.Count > 0 && brainFiles.Count > 0) {
                // A switch drops the brains of the current folder, so it is refused while any are
                // open unless the caller allowed it.
                if (!allowOpenBrains && Brains.OpenBrains.Count > 0) {
                    Logger.Warn(LogMessage.Create(Decode("ÛþÈÃÛÏâª¸¶°\u0082\u0089Ó¸phyym\u0005hZH$+;9/\u001DER-èâüð¼ÂØÔ\u0098ý´¬½µ\u0091É\u0092\u0098\u008An-}u\u0002]XR\u001E* 7z\u0007\u0007\u0003\u0012\u0018ö«ó÷Ä\u0087ÚÝÙã¤´¯ÿ\u0080\u0082\u0098\u009Ffx?8HC\rWZ,'?#~\u0008\t\u0001\u001Dä¨ûþø×Î\u0092Í·¨î±µ\u0091\u008F\u0092\u008Cougpo\r", "mzÌã")), 1253);
                    Dialogs.ShowMessage(Strings.Get(Decode("-\u0002\u001D\u0006\u001Däï¿ÛþÈÃÛÏ\u0081¡±¹¹\u0080®\u0081\u009BkgcSwWIPN.:6", "§ùyEèÕ©i"), 0, false), Strings.Get(Decode("", ";×7/\u0018a!"), 0, false), new string[] { Strings.Get(Decode("y7=$80K#8", "îë\u000FQ\u000Bü"), 0, false) });
                    return;
                }
                Logger.Info(LogMessage.Create(Decode("\u009D¸²þ\u008A\u009E\u009A\u009Dkgq{>g^RS/;o02\u0008\u000F\u0017\u000B\u00A0îýµùÎÚÅÁ\u0091æ\u0099¼¾Â\u0087\u0095\u0080Þuhx~A]US\u001E\u0007>23\u000F\u001BO\u0010\u0012èï÷ë\u0080ÎÝ\u0095Ô¢¹ñ«°\u008B\u0088Ô¹qkxv?OCRT0(=#7\n\u0002S\u000Eééû¶êÍÇÞ\u0099¢¢î\u00A0¯\u0086\u008Eß", "")), 1257);
                moveBrains = false;
            } else {
                Logger.Warn(LogMessage.Create(string.Concat(Decode("ãÆÀÛÓ·ê²°¾\u0088\u008A\u0091ÛAxpqqU\rpR0,3#1\u0017\u0015]Z¦", ""), newFolder, Decode("", ""))), 1263);
                // Both outcomes of this branch return; the only difference is which message is
                // shown when brains are open.
                if (Brains.OpenBrains.Count > 0) {
                    Dialogs.ShowMessage(Strings.Get(Decode("", "¢µcßVp/¥é["), 0, false), Strings.Get(Decode("JkfoBMT\u0016r);=5\u0005,\u0008\u001E\rñåýýãÚÎßÓ·\u0099·¨\u0095\u008E\u009C\u0090\u008FAfbmYcGGY >>*&", ""), 0, false), new string[] { Strings.Get(Decode("", "¡t\u0004²Ó"), 0, false) });
                    return;
                }
                Dialogs.ShowMessage(Strings.Get(Decode("}RM6-4?O+\u000E\u0018\u0013ëÿÑñÁÉÉÐþ±«¸¶¬¢\u0084\u0086\u009E`~~jf", ""), 0, false), Strings.Get(Decode("*\u000B\u0006\u000Fâíô¶ÚÞÄÇÏ«§·\u0091·\u0089\u0089£\u0088g\u007FuyjLBTy))!18", "ÔÁ5\u009BºX"), 0, false), new string[] { Strings.Get(Decode("6\u000Eöýÿù°êç", "Úbz¼zÔ\u001D\u00AD[\u001B«(2\u001B\u0010"), 0, false) });
                return;
            }

            // The details string is formatted with the current folder (read again) and the target.
            // It is appended after the move or switch text chosen below.
            string title = Strings.Get(Decode("SwD@\\]o\u000B'73\u0003\u000E0\u000BáîàæØÊØÔÛË©¿\u00ADõ¡\u0081\u0091\u0099\u0099ocsYPHYYM\u0001%!?\u0002\u001C\0\u0004\u0004", "\u0097U£\u0086®,~"), 0, false);
            string details = Strings.Get(Decode("", ""), new string[] { GetBrainsFolder(), newFolder });
            string moveText = Strings.Get(Decode("", "æ°\u000EÔU!+e"), 0, false);
            string switchText = Strings.Get(Decode("o[X,(){\u001F\u000B\u000B\u001F\u001F\u001AÄÿõòÌÚôÞÌ\u00A0¯§µ\u0093\u0091Á¥\u008AlxprHFH\u007FS\"$", "\u0094?M\nÚ"), 0, false);
            string message;
            string confirmButton;
            if (moveBrains) {
                message = string.Concat(moveText, Decode("|w", ""), details);
                confirmButton = Strings.Get(Decode("ïÛØ¬¨©û\u009F\u008B\u008B\u009F\u009FeE|tuMYuQM#. 4\u0010\u0010^:\u0011óé", "¦£Ú\u0086"), 0, false);
            } else {
                message = string.Concat(switchText, Decode("·Î", "«º\u0004SnìÅ8Vè\u0005"), details);
                confirmButton = Strings.Get(Decode("ÒôÅÇÝÞî\u0084¦´²\u0084\u008F³\u008Aan`fXJXT[K)?-u1\u001E\u0019\u0003\u001Dí", "ütM×£ñ\u008B2!ç"), 0, false);
            }
            // Continues only if the returned label equals the confirm label chosen for this case;
            // any other answer cancels.
            if (Dialogs.Ask(title, message, new string[] { confirmButton, Strings.Get(Decode("", "ï¾\u0097x"), 0, false) }) != confirmButton) {
                return;
            }

            // Top-level entries of the current folder, leaving out names that start with the given
            // prefix and the lock file.
            IEnumerable<string> existingEntries = Directory.EnumerateFileSystemEntries(currentFolder, Decode("æ", ""), SearchOption.TopDirectoryOnly).Where(entry => !Path.GetFileName(entry).StartsWith(Decode("\u00A0", ""), StringComparison.Ordinal) & !Path.GetFileName(entry).Equals(FileUtils.LockFileName, StringComparison.Ordinal));
            List<string> brainFolders = new List<string>();
            // Full paths of the catalogued brain folders, built from a copy of Brains.Entries.
            foreach (BrainCatalog.Entry entry in new List<BrainCatalog.Entry>(Brains.Entries)) {
                brainFolders.Add(Path.Combine(currentFolder, entry.FolderName));
            }
            // Example: the current folder holds brain folders A and B plus notes.txt. Except
            // removes A and B by exact string match and leaves notes.txt, so this is true. That
            // true value later changes the move call, enables restoring after a failure and keeps
            // the old folder after a switch.
            bool hasOtherEntries = existingEntries.Except(brainFolders).Any();

            if (moveBrains) {
                // The target was found empty above, so the non-recursive Directory.Delete removes
                // it before MoveBrainsFolder runs.
                Directory.Delete(newFolder);
                AppWindows.CloseAll(true);
                ProgressWindow progress = new ProgressWindow(Strings.Get(Decode("", "3¿;yk"), 0, false));
                progress.Show(null);
                // Awaiting the move together with a one-second delay keeps the progress window up
                // for at least that long. Example: a 200 ms move still waits about 1 s.
                Task minimumDelay = Task.Delay(1000);
                // Runs on the thread pool and reports success as a bool. If it throws, the await
                // rethrows and none of the handling below runs.
                Task<bool> moveTask = Task.Run(() => MoveBrainsFolder(currentFolder, newFolder, hasOtherEntries));
                TaskLogging.EnableExceptionLogging(moveTask);
                await Task.WhenAll(moveTask, minimumDelay);
                // On failure, entries are moved back only when the old folder held more than brain
                // folders. Settings are not changed, and control returns to the startup flow.
                if (!moveTask.Result) {
                    if (hasOtherEntries) {
                        bool restored = true;
                        // File watching stays suspended until the using block disposes the handle,
                        // covering every move back.
                        using (Services.Get<IFileWatcher>().Suspend((Tuple<Guid, Guid>)null)) {
                            foreach (string entry in Directory.EnumerateFileSystemEntries(newFolder, Decode("\u009E", "¸I¼õ\u001F\u000B"), SearchOption.TopDirectoryOnly)) {
                                // restored is combined with &=, so a single failed move marks the
                                // whole restore as failed while the loop still tries the rest.
                                restored &= FileUtils.Move(entry, Path.Combine(currentFolder, Path.GetFileName(entry)), true, false, false);
                            }
                        }
                        if (!restored) {
                            Dialogs.ShowMessage(Strings.Get(Decode("µet}t{F\u0004rYQ(\" \u0018\n\u0008\u001E\u0010\u001BÇþòóÏÛëßÏ¡¨¦¶\u0092\u009E", "6Ó\u0080n\u0085W#ñ¼fØ9"), 0, false), string.Concat(Strings.Get(Decode("©\u008E\u0081\u008A`oj8MHNSJ%\n!#9.\u000B\u001F\r\u001Eêáí", ""), 0, false), Environment.NewLine, Environment.NewLine, Strings.Get(Decode("ô¥´½´»\u0086Ä·\u0091lbCzjFoCJP4\u000E;6\u000F\u0006\u001E4\u001Fðÿöé", ""), 0, false)), new string[] { Strings.Get(Decode("E{ahLD\u001Fwt", "¸\u0095\u0014¤Ø"), 0, false) });
                        } else {
                            Dialogs.ShowMessage(Strings.Get(Decode("¾\u009Fqzqp{\u000BoRT/';\u00155\u0005\u0005\u0015\u001CÂõïüòÐîØÊÚ¥¹»©\u009B", "\\\u0092Ë9s\nö«8f,\u0098I"), 0, false), string.Concat(Strings.Get(Decode("", "Þ\u0091Ä'f«ù1"), 0, false), Environment.NewLine, Environment.NewLine, Strings.Get(Decode("Hi`i@OJ\u0018{-'7\u0014\u000F\u0011\u000B0\u000EñåãÛðËÀÛÕ\u0081¨¥¤»\u0096", ""), 0, false)), new string[] { Strings.Get(Decode("{53::2M%:", "?F-\u0086§íê½,"), 0, false) });
                        }
                    } else {
                        Dialogs.ShowMessage(Strings.Get(Decode("\u0089®¡ª\u0081\u0080\u008BÛ¿ee|vTdFTR$/\u0013*>\u000F\u0003\u0007?ëûõôêÊÞÊ", ""), 0, false), string.Concat(Strings.Get(Decode("", "C@º\u0008ÈÛ"), 0, false), Environment.NewLine, Environment.NewLine, Strings.Get(Decode("8\u0019ðùðÿú\u0088ëÝ×§\u0084¿¡»\u00A0\u009E\u0081\u0095pJ\u007FzsJBp[4;*%", "GÊ\u0097ËÌ/\u0014Z²"), 0, false)), new string[] { Strings.Get(Decode("\u0080¼¤£±\u008BÂ¼±", "\"\u0002m1â\u007F"), 0, false) });
                    }
                    Logger.Warn(LogMessage.Create(Decode("", "jc®0MJc\u009A\u000Bî\u0088ým")), 1364);
                    progress.Close();
                    ((Xwt.WindowFrame)AppWindows.Open(null)).Show();
                    // Restarts the startup sequence at the brain-choosing step after a window is
                    // opened.
                    StartupFlow.Steps.Continue(StartupStep.ChooseBrain);
                    return;
                }
                progress.Close();
            } else {
                // Iterates a copy, so the loop stays valid even if Close changes Entries.
                foreach (BrainCatalog.Entry entry in new List<BrainCatalog.Entry>(Brains.Entries)) {
                    Brains.Close(entry);
                }
                // The old folder is deleted recursively only when nothing besides catalogued brain
                // folders and excluded entries was found in it.
                if (!hasOtherEntries) {
                    FileUtils.DeleteDirectory(currentFolder, true);
                }
            }

            // Reached only after a successful move or a switch.
            AppSettings.BrainsFolder = newFolder;
            Logger.Info(LogMessage.Create(Decode("", "è©ªâ±\u0097®")), 1387);
            // After a switch the last-brain index is reset to 0; after a move it is kept.
            if (!moveBrains) {
                Logger.Info(LogMessage.Create(Decode("CrjQE]]a\u001B,>8\t\n$\u001Còôçúò\u0083ÞÞ\u0098\u008Fæ¹»û\u0084\u0086\u0082\u0094\u009B&`}|PHD^Q+l<<A\u000C\u000E\u0002\u001C¤êæ¹ÎÂÙ\u0095Ð¬©°¬¶\u0089\u0083Ú", "")), 1391);
                AppSettings.LastBrainIndex = 0;
            }
            // If the last brain cannot be opened from the new folder, the chooser is shown
            // instead.
            if (!BrainSelector.TryOpenLast(true)) {
                ShowBrainChooser(true, true, true, true, false);
            }
        }
    }
}
