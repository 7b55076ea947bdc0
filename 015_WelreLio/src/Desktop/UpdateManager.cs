/*
 * Applies an update by bringing files from the directory returned by GetSourceDirectory into
 * targetDirectory, after a chain of checks and user prompts. Control runs through a path-length
 * check, an in-use check with an optional process-lock dialog, and then a choice between a
 * prefetched cache and an update pack loaded by UpdatePack.TryLoad. After a confirmation prompt, a
 * prefetched update is copied on a background task, while a pack update is applied file by file
 * through UpdatePack.ApplyFile. If the prefetched copy fails, it tries to copy the target's
 * entries back to the source, reports the outcome and relaunches the previous version directory.
 * On success it records the target in UpdateSettings and then restarts or exits, relying
 * throughout on the static lists UpdatePack.PackFiles and UpdatePack.MissingFiles.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using WelreLio.Client;
using WelreLio.Core;
using WelreLio.Desktop.Startup;
using WelreLio.Sys;
using WelreLio.Sys.Text;

namespace WelreLio.Desktop
{
    public partial class UpdateManager : IAllowProProvider
    {
        public static async Task ApplyUpdateAsync(string targetDirectory, bool ignoreMissingPackFiles = false)
        {
            var sourceDirectory = GetSourceDirectory();
            
            Log.Info(StringFormatter.Format(DecryptString("¿lj|~III\u0015~1+86,F\t\u001D\tçêäøìÜ\u008CÕÈ®¥õöú", "\u009FÇ£ñW\u008B/)ÓÒ¬") + sourceDirectory + DecryptString("Ü#~~\"8", "ý\u0006¤S¸") + targetDirectory + DecryptString("ÄÄßÖ", "\u009BöwÙî\u001F\u00A0"), Array.Empty<object>()), 1232);
            
            // This check comes before any prompt or file operation, so an over-long target ends
            // the method with nothing changed; MaxPathLength is also passed as a string argument
            // to the message text.
            if (targetDirectory.Length > MaxPathLength)
            {
                Log.Warn(StringFormatter.Format(DecryptString("(\u0013\u0017îèúµÿËËßßÚæ\u008F¦º\u008B\u0087\u0083×ºo\u007FqxVFBN\u0010ek", "{þ\u009DS¼Å") + targetDirectory + DecryptString("8\u0006DG\u001B6&?w2\n\u0002\u0014T", ""), Array.Empty<object>()), 1235);
                Dialogs.ShowMessage(Strings.Get(DecryptString("ÕúÕÞÕÜ§ç\u0093¶°\u008B\u0083\u0087¹jh~p{g^RS/;\u000B?/\u0001\u0008\u0006\u0016òþ", "\u001A\u0008I-Æ½"), 0, false),
                    Strings.Get(DecryptString("2ãþçúÅÌ\u009EãÑª\u0080¼´\u0086¸\u008E\u0082\u0095U~vlDF[_S#\u0008:8\u000E\0\u000B", "j?Ç\u000EL3éÅL"), new[] {MaxPathLength.ToString()}),
                    new[] {Strings.Get(DecryptString("ÈäìëÉÃ\u009Aô\u0089", "ï³Ã#ÌÖ\u0004\u0085"), 0, false)});
                return;
            }
            
            if (ServiceLocator.Get<INativeClientUtilities>().IsDirectoryInUse(targetDirectory))
            {
                Log.Warn(StringFormatter.Format("Update is already available, skipping: " + targetDirectory + DecryptString("²¼ÐÏÔÕÌæ¹»û\u0080\u008CÐ\u0096Þhh`lM[[\u0017R*/2.\u0008\u0007\u0001X", "Ð?¬Ø[\u0005¥"), Array.Empty<object>()), 1241);
                
                // AskQuestion returns the label of the chosen button, and that label is compared
                // with a localized string. The outcome therefore depends on both sides coming from
                // the same Strings.Get lookup.
                if (Dialogs.AskQuestion(Strings.Get(DecryptString("ð¡¸¡¸\u0087\u0082À¶\u009Dje}mcOO[[&\u0008#96\u0008\u001E0\u0012ðìóãñ×Õ", "×îÖ Çù\u009C\u0095¾y6ø\u0004"), 0, false),
                        Strings.Get(DecryptString("cPO0+6=q4\u0008\u0019\u0014öìÀöêÍüÁß·\u00AD¡¢´\u008A\u008C±\u0091`fhs", ""), 0, false),
                        new[] {Strings.Get(DecryptString("", "\u001AäN\u0015"), 0, false), Strings.Get(DecryptString("", ""), 0, false)})
                    == Strings.Get(DecryptString("\u0081¿¥¬°\u0088Ã·\u009Amitt", "©#\u0016àü^"), 0, false))
                {
                    return;
                }
                var lockDialog = new ProcessLockDialog();
                // Any answer other than the one expected localized label, including closing the
                // dialog, cancels the update.
                if (lockDialog.Ask(DesktopApp.MainWindow) != Strings.Get(DecryptString("\u00048 /\r\u0007^8\u0008àþáóÅÍ", "Ã\u0080ø\t³°Á"), 0, false))
                {
                    return;
                }
                Log.Warn(StringFormatter.Format(DecryptString("±phfiMMU\u0017L /<7\u000C\r\u0001\u0012\u001Cðâý÷\u0080ÉÁÁ\u009C·¥ñ¨\u00AD\u0089\u008E\u0091\u009Eg*pv{\u0006DG\u001B1=1%*E\u0018\u001CZôûê¶º", "ê¬b\u0005±¬Â¤") + targetDirectory + DecryptString("IU\u0018æùáñëÃ\u008DÝÏâ«µ¾°\u0082Ì\u0092Úlld`qWG\u0013V.+.\"4\u000B\u0005\\", "i;A\u0088)Átzf"), Array.Empty<object>()), 1252);
            }

            bool isPrefetched;
            List<UpdatePackFile> packFiles;
            List<UpdatePackExclude> packExcludes;
            // A prefetched cache takes priority. TryLoad is not called on this path, so the code
            // below uses UpdatePack.PackFiles without loading it here.
            if (UpdateCache.IsPrefetched(targetDirectory))
            {
                isPrefetched = true;
            }
            else if (UpdatePack.TryLoad(targetDirectory, out packFiles, out packExcludes) && packFiles.Count > 0 && packExcludes.Count > 0)
            {
                // Reaching this point requires that both the file list and the exclude list are
                // non-empty, so a pack with files but no excludes falls through to the else
                // branch. Missing files block the update unless the caller passed
                // ignoreMissingPackFiles.
                if (!ignoreMissingPackFiles && UpdatePack.MissingFiles.Count > 0)
                {
                    Log.Warn(StringFormatter.Format(DecryptString("\u0004/;2\u000C\u001EQ\u001B\u0017çãóþ\u0082ëÂÖ×«¿ó\u009E\u0088\u009A\u008A\u0095\u0089j~j4\u0001|GSO!k3+\u0005G,\u0007\u001Dêäâ¸ýÉÙÜ\u009B«§ð£¶\u0080Ì\u009C\u0096f)vxrAIA\u001A &+v)\u000C\u000ER\u0017åð®óóÏÎÔÊ\u0091æ\u009A±û\u0081\u0088\u009E\u0099\u0091r-y~PNU\u0017J-) ?A\u001C\u0018\u0019]àâàüÃÓÁÇÕ¦¹ÿ", "<Y´üó \n"), Array.Empty<object>()), 1278);
                    Dialogs.ShowMessage(Strings.Get(DecryptString("]rmVMT_o\u000B.83\u000B\u001F1\u0011áééðÞÑËØÖÌ\u0082¤¦¾\u0081\u009D\u009F\u0085\u0087", "h\u0011j,5"), 0, false),
                        Strings.Get(DecryptString("]rmVMT_o\u000B.83\u000B\u001F;\u0014ðèüáËÊÞÙôÐ¥¬¸\u0099\u0090\u0088\u0099\u0099\u008D", "0k4@\u0095\u0091«¿¥"), 0, false),
                        new[] {Strings.Get(DecryptString("úÊ²¹»µÌ¦»", "GlÖ."), 0, false)});
                    return;
                }
                
                Log.Info(StringFormatter.Format(DecryptString("Äÿû\u0085ÃÁÓ¦¡¡·±Ä©\u0080\u0098hf|6{KGV\\2g'&|\u0006\u0007\u0001\u000C\u0006¨\u00ADÀóÇ\u0089ÞÒÉå¿¶¶\u0084\u008B\u009B\u0093\u0099%Na{HF\\\u0016[+'6<\u0012G\u0007\u0006\\ëëâ¸ìÉÀÑ\u009B\u0080»±¾°Å\u0085\u009D\u009Cm{qzjLC]\u001A5 .\"}\u0013\u0002\u001E\u0015\u00A0åëµéÐÏÕ\u0096", ""), Array.Empty<object>()), 1282);
                isPrefetched = false;
            }
            else
            {
                // This branch is reached when there is no prefetched cache and no usable pack. One
                // of two messages is shown, depending on whether MissingFiles has entries, and
                // both cases return.
                Log.Warn(StringFormatter.Format(DecryptString("", "") + targetDirectory + DecryptString("OO\u001F\u000E¤å÷ðÔÏËÇ\u009C¦§¡¬¦Æ\u0083\u009B\u0089#i~vkGDZHb(>.~\0\u0014\u001A\tõááñ½ÆÙÓÐ®´", ""), Array.Empty<object>()), 1288);
                if (UpdatePack.MissingFiles.Count > 0)
                {
                    Dialogs.ShowMessage(Strings.Get(DecryptString("1æùâùøÃ\u0083÷Ú¬§¿£\u009D\u008D\u008D\u009D\u009DgKbvwK_wS3-,\"2\u0016\u0012", ""), 0, false),
                        Strings.Get(DecryptString("", "\u0018\u008D×Ð>\u000BCnÆ "), 0, false),
                        new[] {Strings.Get(DecryptString("úÊ²¹»µÌ¦»", "\".\u0098ÏÌsOY«Z"), 0, false)});
                    return;
                }
                Dialogs.ShowMessage(Strings.Get(DecryptString("p!8!8\u0007\u0002@6\u001DíäþìÜÎÌÚÜ§\u008B¢¶·\u008B\u009F·\u0093plscqWU", "[%}?¿î\u00A0¤\u0018\u001A+"), 0, false),
                    Strings.Get(DecryptString("", "\u0004È\u0013)@"), 0, false),
                    new[] {Strings.Get(DecryptString("kECJ*\"}\u0015*", "\u0017\\ÙÛde"), 0, false)});
                return;
            }

            // The confirmation message joins either the prefetched text or the pack text with the
            // version text, using a short separator between them. The accept button's label also
            // differs by mode.
            var confirmTitle = Strings.Get(DecryptString("<\u0016çáûü\u008CêØÖÐ¢©\u0091¨\u0080\u0081\u0081\u0085¹l~vyUG]O\u0013\u0007#37\u0007\u000E\0\u0012>ñëøöìâÄÆÞ¡½¿¥§", "\u0080'Ã\ró\u007F&@Ä"), 0, false);
            var versionText = Strings.Get(DecryptString("", "58\u008Eì*ï\u0089j6"), new[] {GetSourceDirectory(), targetDirectory});
            var prefetchedText = Strings.Get(DecryptString("ÏûøÌÈÉ\u009Bÿ««¿¿º¤\u009F\u0095\u0092myUqmCN@T00~\u001A1\u0013\u0005\u001D\u001DÈæéù", "\u00ADu.:0P'º\u009Dó\u001B\u009B\u0014"), 0, false);
            var packText = Strings.Get(DecryptString("", "×í\"{\u0093/"), 0, false);
            string confirmMessage, confirmButton;
            if (isPrefetched)
            {
                confirmMessage = prefetchedText + DecryptString("\n\r", "ßöÔTèÓ\u0010ôi'7Ä") + versionText;
                confirmButton = Strings.Get(DecryptString("O{xLHI\u001B\u007F++??:$\u001F\u0015\u0012ìúÔþìÀÏÇÕ³±á\u009B²\u0092\u008E", "\u0007ÜÖP°ÐØê"), 0, false);
            }
            else
            {
                confirmMessage = packText + DecryptString("\u000B\u0002", "èmQYó\u0096") + versionText;
                confirmButton = Strings.Get(DecryptString("", ""), 0, false);
            }

            // The update continues only when the returned label equals confirmButton; choosing the
            // second button or dismissing the dialog returns.
            if (Dialogs.AskQuestion(confirmTitle, confirmMessage, new[] {confirmButton, Strings.Get(DecryptString("", "ûì$\u0087\\"), 0, false)}) != confirmButton)
            {
                return;
            }

            var sourceEntries = Directory.EnumerateFileSystemEntries(sourceDirectory, DecryptString("c", "@\rÚ!³\u001D\u0094dn¥"), SearchOption.TopDirectoryOnly)
                .Where(entry => !Path.GetFileName(entry).StartsWith(DecryptString("ä", ""), StringComparison.Ordinal)
                                && !Path.GetFileName(entry).Equals(Storage.FileSystem.ReservedFileName, StringComparison.Ordinal));
            // Pack paths are built with Path.Combine so that the exact string comparison done by
            // Except can match them against the enumerated entries.
            var packFilePaths = UpdatePack.PackFiles.Select(file => Path.Combine(sourceDirectory, file.RelativePath)).ToList();
            // This is true when the source holds any top-level entry that is not a pack file path.
            // For example, with a source of C:\s, a pack file a.dll gives C:\s\a.dll, and an extra
            // entry C:\s\readme.txt makes it true. A RelativePath that contains a subfolder never
            // equals a top-level entry.
            var hasExtraEntries = sourceEntries.Except(packFilePaths).Any();

            if (isPrefetched)
            {
                // The non-recursive overload of Directory.Delete removes only an empty directory
                // and throws otherwise, so this path expects the target to be empty. CopyPath then
                // recreates the target.
                Directory.Delete(targetDirectory);
                DesktopApp.HideWindows(true);

                var progressWindow = new ProgressWindow(Strings.Get(DecryptString("ÊüýÏÅÖ\u0096ò©»½µ\u0085«\u0082\u0096\u0097hK}wGZ\u001Ez[6?2=\u0004", ""), 0, false));
                progressWindow.Show(null);
                // Awaiting this delay together with the copy keeps the progress window on screen
                // for at least one second, even when the copy finishes quickly.
                var minimumDelay = Task.Delay(1000);
                var copyTask = Task.Run(() =>
                {
                    // Change tracking is suspended for the whole copy and resumes when the using
                    // block disposes the returned handle.
                    using (ServiceLocator.Get<IFileChangeTracker>().Suspend(default(Tuple<Guid, Guid>)))
                    {
                        // When extra entries exist, only the pack files are copied, one at a time,
                        // and the first failed copy ends the task with false. Otherwise the whole
                        // source directory is copied in one call.
                        if (hasExtraEntries && UpdatePack.PackFiles.Count > 0)
                        {
                            foreach (var file in UpdatePack.PackFiles.ToList())
                            {
                                if (!Storage.FileSystem.CopyPath(Path.Combine(sourceDirectory, file.RelativePath), Path.Combine(targetDirectory, file.RelativePath), true, false, false))
                                {
                                    return false;
                                }
                            }
                            
                            return true;
                        }

                        return Storage.FileSystem.CopyPath(sourceDirectory, targetDirectory, true, false, false);
                    }
                });
                
                TaskUtilities.EnableExceptionLogging(copyTask);
                
                // If the copy task throws, awaiting WhenAll rethrows that exception. In that case
                // the Result check and the recovery below never run.
                await Task.WhenAll(copyTask, minimumDelay);
                
                if (!copyTask.Result)
                {
                    // Recovery copies each top-level entry of the target back into the source.
                    // Because the results are combined with &=, every entry is still attempted
                    // after a failure, and restored ends true only if all copies succeeded.
                    if (hasExtraEntries)
                    {
                        var restored = true;
                        using (ServiceLocator.Get<IFileChangeTracker>().Suspend(default(Tuple<Guid, Guid>)))
                        {
                            foreach (var entry in Directory.EnumerateFileSystemEntries(targetDirectory, DecryptString("ö", "ð¨º\u0088ô"), SearchOption.TopDirectoryOnly))
                            {
                                var copied = Storage.FileSystem.CopyPath(entry, Path.Combine(sourceDirectory, Path.GetFileName(entry)), true, false, false);
                                restored &= copied;
                            }
                        }

                        // The message shown depends on whether the copy back to the source fully
                        // succeeded.
                        if (!restored)
                        {
                            Dialogs.ShowMessage(Strings.Get(DecryptString("]rmVMT_o\u000B.83\u000B\u001F1\u0011áééðÞÑËØÖÌ\u0082¤¦¾\u0081\u009D\u009F\u0085\u0087", "\n©ëp@<Ç\u0096_"), 0, false),
                                Strings.Get(DecryptString("\u008F¬£¤¿\u0082\u0089Ýªnlqd{hCE_\u000C)!#<\u0008\u0007\u000B", "ýÌ\\\u009B\u0019óÈ"), 0, false) +
                                Environment.NewLine + Environment.NewLine + Strings.Get(DecryptString("bSN7*5<N!\u0007\u0019\u0019ÎåçýÚÔßÛÉ\u0081¦½º±\u008B¯\u0092\u008Fqlc", "fº9Ôà,nª\u008DÛ\u0094â"), 0, false),
                                new[] {Strings.Get(DecryptString("ðÌ´³¡»ò¬¡", "\u009D\rN¹dúB"), 0, false)});
                        }
                        else
                        {
                            Dialogs.ShowMessage(Strings.Get(DecryptString("p!8!8\u0007\u0002@6\u001DíäþìÜÎÌÚÜ§\u008B¢¶·\u008B\u009F·\u0093plscqWU", "â\u008CöÖ Qß\u000EÌV£"), 0, false),
                                Strings.Get(DecryptString("Mb}f}DO\u001FkP+( 3\u000B\u0007\u0017'\u000CàúöôÕÁÁÑð«½·", "ÉýBõ_¢\u001E\u008E"), 0, false) +
                                Environment.NewLine + Environment.NewLine + Strings.Get(DecryptString("÷¤»¼·º\u0081Å´\u0090mmBykAn@K/5\r:1\u000E\u0005\u001F;\u001Eóþñè", "óþ\u00AD\u001A7\u001Bð"), 0, false),
                                new[] {Strings.Get(DecryptString("ñÏµ¼\u00A0¸ó«\u00A0", ""), 0, false)});
                        }
                    }
                    else
                    {
                        Dialogs.ShowMessage(Strings.Get(DecryptString("", "6mq¶«ã6%\t\u000B\u0089ý"), 0, false),
                            Strings.Get(DecryptString("ýÒÍ¶\u00AD´¿Ï»\u0080\u009B\u0098qdztFx]SK!%&0\u000E\0#\u001A\næ", "\u0095Q)\u00A0|S6"), 0, false) +
                            Environment.NewLine + Environment.NewLine + Strings.Get(DecryptString("Z{V_R]$f\t?1\u0001&\u001D\u000FåÂüçóÑéÞÕÒ©£\u0097º\u0097\u009A\u0095\u0084", ":Ð\u0090{ \u00A0ø\u0012Ë"), 0, false),
                            new[] {Strings.Get(DecryptString("", ""), 0, false)});
                    }

                    // After reporting the failure, the method restores the main window and
                    // relaunches the previous version directory. It returns without setting
                    // PendingTargetDirectory, so no pending update is recorded.
                    Log.Warn(StringFormatter.Format(DecryptString("\u0084¿¡·\u008B\u008BÓ¸phyym\u0005HZH$+;9/\u001DK\u0014\u0018éëëñ²", "Üy§Ë4ËG"), Array.Empty<object>()), 1389);
                    progressWindow.Close();
                    DesktopApp.GetMainWindow(null).Show();
                    Relauncher.Launch(UpdateState.PreviousVersionDirectory);
                    return;
                }

                progressWindow.Close();
            }
            else
            {
                // The loop runs over a ToList snapshot, so changes to PackFiles during ApplyFile
                // do not disturb the enumeration.
                foreach (var file in UpdatePack.PackFiles.ToList())
                {
                    UpdatePack.ApplyFile(file);
                }

                // The source is deleted recursively only when it held nothing beyond the pack
                // files. Otherwise it is left in place along with its extra entries.
                if (!hasExtraEntries)
                {
                    Storage.FileSystem.DeleteDirectory(sourceDirectory, true);
                }
            }

            // Both the prefetched path and the pack path reach this point only after their copy or
            // apply step has completed.
            UpdateSettings.PendingTargetDirectory = targetDirectory;

            Log.Info(StringFormatter.Format(DecryptString("YIIAQT*,r\u001B\u0012\u0006\u0007\u001B\u000F£îøêúÅÙÛÉ»é§¶\u00ADÅ\u008F\u009C\u0097reuc{A\u000C@O\"+*%;\u0011\u0007\u001E\0®", "*>T]\u0016tH~hé"), Array.Empty<object>()), 1412);

            if (!isPrefetched)
            {
                Log.Info(StringFormatter.Format(DecryptString("\u0095¨\u00A0¯\u008B\u0087\u0097×\u00ADeeqvC\u007FUEM,#=z\u0015\u0007OF]ðä²ÿÏÕÍÐ\u009C®£¶ª¾\u0092\u0084\u009B\u0095#ew8{GYU\u001B#=p9;\u0012L\u001F\u0015âéûÿòÊ\u0085", "\u001E\u007Fé?êj"), Array.Empty<object>()), 1416);
                // The failure counter is reset only after a pack update; a prefetched update
                // leaves it unchanged.
                UpdateSettings.FailedUpdateCount = 0;
            }

            // If a restart cannot be arranged, the application exits instead, so both outcomes end
            // the current process's use of the old files.
            if (!RestartCoordinator.TryRestart(true))
            {
                ExitApplication(true, true, true, true, false);
            }
        }
    }
}
