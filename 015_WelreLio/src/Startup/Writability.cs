/*
 * Moves the application's depot to a folder the user picked, through a chain of checks and
 * confirmations. The target path is first checked for length and, if it is a network path,
 * confirmed twice. Then one of two branches is chosen: a full update when the target is empty,
 * which copies the current contents into it, or a relocation onto a depot already at the target
 * that passes verification. A rejected check, a declined dialog or a failed copy returns early
 * without saving the new path. On success the path is saved to Settings and the session is
 * reopened, or the application restarts if that fails.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using WelreLio.Client;
using WelreLio.Client.Storage;
using WelreLio.Common;
using WelreLio.Common.Logging;
using WelreLio.Desktop;
using WelreLio.Desktop.IO;
using Xwt;

namespace WelreLio.Startup
{
    public partial class Writability
    {
        static async Task RunWritablilityUpdateStepAsync(string updatedDepotPath, bool forceUpdate)
        {
            // Computed once and reused for logging, the scan for untracked entries, the copy
            // source and the deletion after a relocation.
            var applicationFolder = GetApplicationFolder();
            // Becomes true when the application folder holds top-level entries that the catalog
            // does not know about. It decides whether a failed copy is rolled back and whether the
            // old folder is deleted after a relocation.
            var hasExtraFiles = false;
            Log.Info(LogMessage.Format(Unscramble("ÔöÄÂÔÓ¯¯ï\u0094¯\u0085\u0082\u009C\u008A!lfdxG_]K9g('3\u000EPQ_", "Ý\u000B°ý1ó") + applicationFolder + Unscramble("ck&6Z@", "Zsr\u0004àÒ\u0013\u00ADø") + updatedDepotPath + Unscramble("9\u000B\u0002\u001D", "6b6O\u0014g,\u001E"), Array.Empty<object>()), 1100);

            // Over-long paths are rejected before any file work; the limit is passed to the
            // localized message as text.
            if (updatedDepotPath.Length > MaxDepotPathLength)
            {
                Log.Warning(LogMessage.Format(Unscramble("", "") + updatedDepotPath + Unscramble("ck;*@\u0013\u0001\u001A\\ïåÿÿ±", ""), Array.Empty<object>()), 1103);
                Dialogs.ShowMessage(Localizer.GetText(Unscramble("", "^\u0018p\"ZR\u0092"), 0, false), Localizer.GetText(Unscramble("", "pR\u000C\u0090\u0087"), new[] { MaxDepotPathLength.ToString() }), new[] { Localizer.GetText(Unscramble("", "Y\u000Bl\u0016´\"+ù$6û"), 0, false) });
                return;
            }

            // A network target needs two confirmations in a row, and declining either one returns
            // with nothing changed.
            if (Services.Get<INativeClientUtilities>().IsNetworkPath(updatedDepotPath))
            {
                Log.Warning(LogMessage.Format(Unscramble("", "\u0006\u00ADÛ6\u001BÖ\u000C\u009B|`Ö") + updatedDepotPath + Unscramble("¥©ãòûÈß\u0093Î®è\u00AD³ý\u0085Ë\u009C\u009Cu\u007F`dv\u0004G]Z!3':2M", ""), Array.Empty<object>()), 1109);

                // The answer is compared to the localized button label, so matching that label is
                // what cancels.
                if (Dialogs.Ask(Localizer.GetText(Unscramble("uZ5>5<\u0007G3\u0016\u0010ëãçÙÉÉÁÑØ\u0086¹³°\u008E\u0094ª\u009C\u008EahfvR^", "!)yt\u0087"), 0, false), Localizer.GetText(Unscramble("", ""), 0, false), new[] { Localizer.GetText(Unscramble("ÊúâéËÅ\u009Cú¡©\u00AD°°", "_.¸B\u0084wé"), 0, false), Localizer.GetText(Unscramble("", "«÷'c4±8ÒD\u0082!\u008C"), 0, false) }) == Localizer.GetText(Unscramble("JzbiKE\u001Cz!)-00", ""), 0, false))
                    return;

                // Only a result equal to the expected localized text lets the move go on.
                if (new ConfirmationDialog().Run(DesktopApp.MainWindow) != Localizer.GetText(Unscramble("", ""), 0, false))
                    return;

                // Logged only after both confirmations have passed.
                Log.Warning(LogMessage.Format(Unscramble("\u000F1+'.\u000C\u000E\u0014X\rãîûöÏÌÞÓß±¥¼´Á\u0086\u0080\u0082Ýqc3jSGLSX k37\u0004G\u0007\u0006\\ðþðêë\u0086ÙÛ\u009B·ºµ÷ù", "ÜÆ&v") + updatedDepotPath + Unscramble("", ""), Array.Empty<object>()), 1120);
            }

            // True means the application folder's contents are copied into the target; false means
            // an existing depot at the target is adopted as it is.
            bool needsFullUpdate;
            // Both lists are filled by DepotCatalog.Verify through ref parameters, which is why
            // they start as null.
            List<MissingDepotFile> missingFiles = null;
            List<UnverifiedDepotFile> unverifiedFiles = null;

            if (DepotLocation.IsEmpty(updatedDepotPath))
            {
                // An empty target gets a full copy, so no verification is done here.
                needsFullUpdate = true;
            }
            else if (DepotCatalog.Verify(updatedDepotPath, ref missingFiles, ref unverifiedFiles) && missingFiles.Count > 0 && unverifiedFiles.Count > 0)
            {
                // forceUpdate skips the open-session check only in this branch; the refusal branch
                // below checks OpenSessions whether or not the update is forced.
                if (!forceUpdate && DepotCatalog.OpenSessions.Count > 0)
                {
                    Log.Warning(LogMessage.Format(Unscramble("OrtOG[\u0016^,*<>\u0005G,\u0007\u001Dêäâ¸ÛÏßÑØ¶¦¢®ðÅ¸\u009B\u009Fpl0vl@\u000CqH !!%}\u0006\u0004\u0006\u0011\u00A0îàµèËÏ\u0091×Ó¢í²´\u008E\u008D\u0095\u0085Þgcp;VAU\u0017P ;s<\u000E\u0004\u000B\u0013\u000Fª«Åü\u0080ÄÏÛÒ¬¾ñµº\u0094\u008A\u0091Ûwbtkz\u0006YCTb-9%;\u0006\u0018\u001C\u0008èíü¸", ""), Array.Empty<object>()), 1146);
                    Dialogs.ShowMessage(Localizer.GetText(Unscramble("·gzcvy@\u0002p[/& \"\u001E\u000C\n\u001C\u001EåÅüôõÍÙõÑÍ£®\u00A0´\u0090\u0090", "\u008Dß½Ï'"), 0, false), Localizer.GetText(Unscramble("´d{|wzA\u0005qX.)!!\u0015\u000E\u001A\u001E\n\u000BÑäàóîÆÓÖÒ\u0087¾²³\u008F\u009B", "\u00A0\\Ö&Õ§´{Üºº"), 0, false), new[] { Localizer.GetText(Unscramble("", ""), 0, false) });
                    return;
                }

                Log.Info(LogMessage.Format(Unscramble("ÇòÄ\u0088ÀÄÔ£¢¼¸\u008CÇ¬\u0087\u009Dmea9FHBQY1j8+\u007F\u0003\0\u0004\u000Fû§°ÃöÀ\u008CÝß¶è¼³±\u0081\u0088\u0086\u009Ce(Md|MEA\u0019&(\"19\u0011J\u0018\u000B_îìç»ÑÆÝÒ\u009E\u0087¾²³\u008FÈ\u0086\u0098\u009Bj~rwUA@X\u001D0#3-@\u0010\u0007\u0019\u0010£èô¸êÕÈÐ\u0095", "ÌN¡ÖÙÜ\u009D^5Fo$\u0017"), Array.Empty<object>()), 1150);
                // Adopting the existing depot means no copying later; only the catalog items are
                // released and the old folder may be removed.
                needsFullUpdate = false;
            }
            else
            {
                // Any other outcome means the target is neither empty nor accepted by
                // verification, so the move is refused in both sub-cases, with a message that
                // depends on open sessions.
                Log.Warning(LogMessage.Format(Unscramble("", "") + updatedDepotPath + Unscramble("\u0013\u001B+:p9;\u000C\u0018\u001B\u001Fó¨êûíÐÒ\u0092×¯µî¶³\u008D\u009E\u0090\u0091nt.trZ\nT@V59=5\u0005I\u0012\u0005\u001Fìâà", "þê\u008D¼"), Array.Empty<object>()), 1156);

                if (DepotCatalog.OpenSessions.Count > 0)
                {
                    Dialogs.ShowMessage(Localizer.GetText(Unscramble("Mb}f}DO\u001F{^(#;/!\u0001\u0011\u0019\u0019àÎáûÈÆÜòÔ¶®±\u00AD\u008F\u0095\u0097", "\u000FT5g\u000E*í3Þ¬e÷\u001B"), 0, false), Localizer.GetText(Unscramble("·gzcvy@\u0002~U7!!1\u0018\u001C\u0002\u0001\rééé×îÂÃßËí£¼¡²\u0090\u008C\u0083²\u0093vym_K[UTJ*>*", ""), 0, false), new[] { Localizer.GetText(Unscramble("", ""), 0, false) });
                    return;
                }

                Dialogs.ShowMessage(Localizer.GetText(Unscramble("Nobk~AH\u001Ax#'>8*&\u0004\u0012\u0014æíÍäüÍÅÁý©µ«¶¨\u008C\u0098\u0088", "\u0086vÎ7¦<"), 0, false), Localizer.GetText(Unscramble("éÎÁÊ¡\u00A0«û\u0099\u009B\u0083\u0082\u008CiiiSuOOaJZ0(:/\u000B\u0007\u00174\u0016äâôÿ", ""), 0, false), new[] { Localizer.GetText(Unscramble("[USZZRm\u0005\u001A", "V\u0016gE''³"), 0, false) });
                return;
            }

            // The question joins the branch-specific intro, a separator and the details filled
            // with the application folder and target path.
            var title = Localizer.GetText(Unscramble("", "PÀR*\u0003\u007FI"), 0, false);
            var details = Localizer.GetText(Unscramble("\u000E893\t\nZ8êèþðûçÞÒÓ¯»\u008B¿¯\u0081\u0088\u0086\u0096sq!QxJN@X,\u000E 33", "Ä3¤\u00ADq®"), new[] { GetApplicationFolder(), updatedDepotPath });
            var fullUpdateIntro = Localizer.GetText(Unscramble("]IFBZ[m\t991\u0001\u00086\tãàþäÚÌÞÖÙµ§½¯ó©\u0084\u0084\u0090ooFx{K", "\u0080I\u009D±"), 0, false);
            var relocationIntro = Localizer.GetText(Unscramble("", ""), 0, false);
            string question;
            string confirmButton;

            if (needsFullUpdate)
            {
                question = fullUpdateIntro + Unscramble("»²", "=µÍð?æÑjpËeÜ\u009E") + details;
                confirmButton = Localizer.GetText(Unscramble("`BSU/ `\u00164\u0002\u0004\u0016\u001D=ôìýõÑíÙÅÛ¦¸¼¨\u0098Æ¢\u0099\u008B`", "/P¥þYVÏñ"), 0, false);
            }
            else
            {
                question = relocationIntro + Unscramble("ó\u000B", "ÓÊímÒv°õTN") + details;
                confirmButton = Localizer.GetText(Unscramble("æÀÑÛÑ¢â\u0090²\u0080\u0086\u0088\u0093¿wmztRlFDX'?=+\u0019I=\u0002\u0015÷éù", ""), 0, false);
            }

            // Any answer other than the confirm label cancels, including the second button.
            if (Dialogs.Ask(title, question, new[] { confirmButton, Localizer.GetText(Unscramble("ÁÿåìðÈ\u0083÷Ú¬ªµ»", ""), 0, false) }) != confirmButton)
                return;

            // Lists top-level entries of the application folder, leaving out names that start with
            // the given prefix and the lock file.
            var existingEntries = Directory.EnumerateFileSystemEntries(applicationFolder, Unscramble("u", "ù°¹úø\u0015"), SearchOption.TopDirectoryOnly)
                .Where(entry => !Path.GetFileName(entry).StartsWith(Unscramble("v", ""), StringComparison.Ordinal) & !Path.GetFileName(entry).Equals(FileUtilities.LockFileName, StringComparison.Ordinal));
            var knownEntries = new List<string>();

            // Builds full paths under the application folder for each catalog item, iterating over
            // a copy of Items.
            foreach (var item in new List<DepotItem>(DepotCatalog.Items))
                knownEntries.Add(Path.Combine(applicationFolder, item.Name));

            // Except compares whole path strings. For example, with folder entries A and B and
            // catalog items A, B and C there are no extras; an extra entry D makes this true.
            hasExtraFiles = existingEntries.Except(knownEntries).Any();

            if (needsFullUpdate)
            {
                // Directory.Delete without recursion removes only an empty folder and throws
                // otherwise. The target is removed before the copy starts.
                Directory.Delete(updatedDepotPath);
                DesktopApp.SetBusy(true);
                var progressWindow = new ProgressWindow(Localizer.GetText(Unscramble("", "¼,Òq\u0008¾"), 0, false));
                progressWindow.Show(null);
                // Awaiting this one-second delay together with the copy keeps the progress window
                // up for at least that long, even when the copy finishes at once.
                var minimumDelay = Task.Delay(1000);
                // The copy runs on the thread pool so the UI stays responsive; its bool result
                // reports success.
                var copyTask = Task.Run(() => CopyDepotContents(applicationFolder, updatedDepotPath, hasExtraFiles));
                TaskLogging.EnableExceptionLogging(copyTask);
                // If the copy throws, awaiting WhenAll rethrows that exception here.
                await Task.WhenAll(copyTask, minimumDelay);

                if (!copyTask.Result)
                {
                    // When untracked entries existed, whatever already reached the target is moved
                    // back into the application folder.
                    if (hasExtraFiles)
                    {
                        var success = true;

                        using (Services.Get<ICoreClient>().EnterClientLifecyleSection(null))
                        {
                            // success is combined with &=, so every move is still attempted after
                            // one fails, and any single failure marks the whole rollback as
                            // failed.
                            foreach (var entry in Directory.EnumerateFileSystemEntries(updatedDepotPath, Unscramble("£", "\u00969ÌìâåqÊ/\u0090C\u0080Äs"), SearchOption.TopDirectoryOnly))
                                success &= FileUtilities.Move(entry, Path.Combine(applicationFolder, Path.GetFileName(entry)), true, false, false);
                        }

                        // The two messages differ only in whether the rollback moves all
                        // succeeded.
                        if (!success)
                            Dialogs.ShowMessage(Localizer.GetText(Unscramble("", "µ&qG"), 0, false), Localizer.GetText(Unscramble("", "\u0005b\u0087gYù"), 0, false) + Environment.NewLine + Environment.NewLine + Localizer.GetText(Unscramble("ÈéàéÀÏÊ\u0098û\u00AD§·\u0094\u008F\u0091\u008B°\u008Evd`ZOJCZR\0+$+:\u0015", "0JµUÖj"), 0, false), new[] { Localizer.GetText(Unscramble("?ñÿæöÎ\u0089áþ", "Pz¿ò£k8_¯\u000F"), 0, false) });
                        else
                            Dialogs.ShowMessage(Localizer.GetText(Unscramble("", ""), 0, false), Localizer.GetText(Unscramble("", "ÑèEGÜ-"), 0, false) + Environment.NewLine + Environment.NewLine + Localizer.GetText(Unscramble("\u009A»\u0096\u009F\u0092\u009Dg'V~r@a\\L$\r=$2\u0016(\u001D\u0014íèàÖýÖÙÔË", "ÓGµ\u0007®É\u0088"), 0, false), new[] { Localizer.GetText(Unscramble("a_ELP(c\u001B\u0010", "¥\u0094 È"), 0, false) });
                    }
                    else
                    {
                        Dialogs.ShowMessage(Localizer.GetText(Unscramble("TET]T[&d\u001291\u0008\u0002\08êèþðûçÞÒÓ¯»\u008B¿¯\u0081\u0088\u0086\u0096sq", "V\u000C9}ä5"), 0, false), Localizer.GetText(Unscramble("ûØ·¸³¾\u0085É½\u009A\u0091a\u007FzpN@~GY5/?,6\u0008\n9\u0014ôì", "Uµ\r\u009E÷`"), 0, false) + Environment.NewLine + Environment.NewLine + Localizer.GetText(Unscramble("ûØ·¸³¾\u0085É¨\u009C\u0090aF}oEb\\GS1\t>52\t\u00037\u001A÷úõä", "t»²ÓÝïÌ"), 0, false), new[] { Localizer.GetText(Unscramble("ThP_]Wn\u0008\u0005", "\u008E*¡»µ\"ô"), 0, false) });
                    }

                    // The failure path closes the progress window, recreates the main window and
                    // reports DepotUpdateFailed, then returns before DepotPath is changed.
                    Log.Warning(LogMessage.Format(Unscramble("", "Gf\u001B\u0092"), Array.Empty<object>()), 1257);
                    progressWindow.Close();
                    ((WindowFrame)DesktopApp.CreateMainWindow(null)).Show();
                    StartupSequence.Instance.Report(StartupResult.DepotUpdateFailed);
                    return;
                }

                progressWindow.Close();
            }
            else
            {
                // Releases every catalog item, working from a snapshot so that changes to Items
                // during Release do not break the loop.
                foreach (var item in new List<DepotItem>(DepotCatalog.Items))
                    DepotCatalog.Release(item);

                // The old application folder is deleted recursively only when it held no untracked
                // entries; otherwise it is left in place.
                if (!hasExtraFiles)
                    FileUtilities.DeleteDirectory(applicationFolder, true);
            }

            // Reached only after a successful copy or a completed relocation, so the saved path
            // always points at usable content.
            Settings.DepotPath = updatedDepotPath;
            Log.Info(LogMessage.Format(Unscramble("", "\u009C4ÙªÙ"), Array.Empty<object>()), 1280);

            if (!needsFullUpdate)
            {
                Log.Info(LogMessage.Format(Unscramble("xWM4. 2|0\t\u0019\u001D\u0012çÛñéÑÀßÙ\u009E±£óêÁ\u009C\u0080Ö\u009Bj~p\u007F\u0001EFQO%?;6\u000EG\u0001\u0013\\çëåù¿ÇÙ\u0094Õ§¾ð»±\u0086\u008D\u0087\u0093mg>", "\u0097\u009B\u00ADJÑª"), Array.Empty<object>()), 1284);
                // An adopted depot's revision is unknown, so it is reset to 0; a full copy keeps
                // the current revision.
                Settings.DepotRevision = 0;
            }

            // If the session cannot be reopened at the new location, the application is restarted
            // instead.
            if (!Session.TryReopen(true))
                Restart(true, true, true, true, false);
        }
    }
}
