/*
 * Moves the application's data to another folder, or switches to brains that already exist in that
 * folder, then restarts the application. The method first rejects paths over the length limit and,
 * for synced folders, requires two confirmations. It then sorts the target into one of three
 * cases: empty (copy the current data), holding brains with records (adopt them), or anything else
 * (refuse). After the user confirms, the empty case copies on a background task with sync paused
 * and a progress window shown, while the adopt case drops the current brains from the registry.
 * Only after either path succeeds is the new folder stored in settings and a restart requested.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using WelreLio.Desktop.Navigation;
using WelreLio.Diagnostics;
using WelreLio.Diagnostics.Logging;
using static WelreLio.Platform;
using WelreLio.Shared;
using WelreLio.Shared.IO;
using Xwt;

namespace WelreLio.Desktop;

public partial class DesktopApp : IAllowProProvider
{
    /// <summary>
    /// When ignoreOpenBrains is true, open brains do not block adopting an existing folder; the
    /// refusal branch still checks open brains regardless of this flag.
    /// </summary>
    public static async Task ChangeDataFolderAsync(string newFolder, bool ignoreOpenBrains = false)
    {
        // Captured once so that the entry listing, brain folder paths, deletion and rollback all
        // refer to the same old folder, even though settings change later.
        var currentFolder = GetDataFolder();
        Log.Info(LogMessage.Create(DecodeString("ÄæôòÄÃßß\u009F\u0084¿µ²\u008C\u009AÐ\u0093\u0097thwoM[I\u0017X7#>`AO", "@îÏ\u0088:Æ±ÖII\u008C") + currentFolder + DecodeString("p~\u0011\u0003I]", "\u009C\u0018f<ÖBs") + newFolder + DecodeString("%'>9", "\u0013Ð<á¬h"), System.Array.Empty<object>()), 1268);
        // Checked before any file system inspection; on failure the user sees the limit as a
        // formatted argument and nothing changes.
        if (newFolder.Length > MaxDataFolderPathLength)
        {
            Log.Warning(LogMessage.Create(DecodeString("^EE\\V4g-==\r\r\u0014X=ôìýõÑ\u0089ôÞÌ\u00A0¯§µ\u0093\u0091ÁÖÚ", "") + newFolder + DecodeString("ÌÒ\u0090r({yr\u0004G]W'i", "Ü\u0018øýÀ~\u000C\u0089ÀP3"), System.Array.Empty<object>()), 1271);
            Dialogs.ShowMessage(Localizer.GetText(DecodeString("1æùâùøÃ\u0083÷Ú¬§¿£\u009D\u008D\u008D\u009D\u009DgKbvwK_wS3-,\"2\u0016\u0012", "È&/^{\u001C"), 0, false), Localizer.GetText(DecodeString("}RM6-4?O<\0\u00191ëåõÉÁÓÆåÎ¦¼´¶«\u008F\u0083\u0093¸kk\u007F\u007Fz", ""), new string[1]
            {
                MaxDataFolderPathLength.ToString()
            }), new string[1]
            {
                Localizer.GetText(DecodeString("", "^R\u0091\u0011ïé"), 0, false)
            });
            return;
        }
        if (Services.Get<INativeClientUtilities>().IsInSyncedFolder(newFolder))
        {
            Log.Warning(LogMessage.Create(DecodeString("", "4®b\u0017Y") + newFolder + DecodeString("^\u00A0ôëðñÐ\u008AÅ×\u009F¤¨ôºÂ\u0087\u0095\u0083\u0089i\u007F\u007F;NFSVJ,#=t", "\u009BIÍÆhp¯Y"), System.Array.Empty<object>()), 1277);
            // The answer is compared with a localized button label, so Ask must return the label
            // of the button pressed; a matching answer ends the method.
            if (Dialogs.Ask(Localizer.GetText(DecodeString("ýÒÍ¶\u00AD´¿Ï«\u008E\u0098\u0093jxPr@FHS\u007F6*;7\u0013#\u0007\u0007\u0019àþþêæ", "Þ\u000EûÇ\u0001¬vý,\u0085+¥\u00A0ßx´8"), 0, false), Localizer.GetText(DecodeString("", "«ã\u0011´«í´ñ"), 0, false), new string[2]
            {
                Localizer.GetText(DecodeString("9÷ýäøð\u008BïÒÔ¢\u00AD£", "\u0090Z\u009FðÄ\u000B\t!"), 0, false),
                Localizer.GetText(DecodeString("®\u0086\u008Evf~9QSIAH(,*", "Â6k\u0088¦ðEµjWa"), 0, false)
            }) == Localizer.GetText(DecodeString("ÂòúáóÍ\u0084òÙÑ¥¨¸", "\u0001Q\u0003+"), 0, false))
                return;
            // A second, separate confirmation; any result other than the expected localized label
            // aborts before anything is touched.
            var syncWarningDialog = new SyncWarningDialog();
            if (syncWarningDialog.Run(AppWindows.MainWindow) != Localizer.GetText(DecodeString("y7=$80K#\u0005\u001Fóúæòø", "\u0095-\u0012fÎiIhzÓºl¯W\u0085Û¡B "), 0, false))
                return;
            Log.Warning(LogMessage.Create(DecodeString(" \0\u0018öùýýÅ\u0087ÜÐß¬§¼½±\u0082\u008C\u0080\u0092ld1vpR\r@Tb9\"8=\0\t\u0017Zàæë¶ô×\u008BÁÍ¡µºõ¨\u008CÊ\u0084\u008Be')", "\u000Cc\u001Fà¿I\u009F|") + newFolder + DecodeString("IU\u0018æùáñëÃ\u008DÝÏâ«µ¾°\u0082Ì\u0092Úlld`qWG\u0013V.+.\"4\u000B\u0005\\", "\u00020\u00075Úé"), System.Array.Empty<object>()), 1288);
        }
        bool targetIsEmpty;
        List<BrainInfo> foundBrains;
        List<BrainRecord> foundRecords;
        string confirmTitle;
        string moveDetails;
        string copyIntro;
        string useIntro;
        string confirmMessage;
        string confirmButton;
        IEnumerable<string> existingEntries;
        List<string> knownBrainFolders;
        // An empty folder takes priority over brain detection, so an empty target is always
        // treated as a copy destination.
        if (FolderInspector.IsEmptyFolder(newFolder))
        {
            targetIsEmpty = true;
        }
        else if (BrainRegistry.TryFindBrains(newFolder, out foundBrains, out foundRecords) && foundBrains.Count > 0 && foundRecords.Count > 0)
        {
            // Adopting another folder's brains while some are open is refused unless the caller
            // opted out, and nothing has been changed at this point.
            if (!ignoreOpenBrains && BrainRegistry.OpenBrains.Count > 0)
            {
                Log.Warning(LogMessage.Create(DecodeString("", ""), System.Array.Empty<object>()), 1314);
                Dialogs.ShowMessage(Localizer.GetText(DecodeString("", "Ö\"cî!\u0096L&Æ"), 0, false), Localizer.GetText(DecodeString("WD[\\WZ!e\u00118\u000E\t\u0001\u00015îúþêëñÄÀÓ\u008E¦³¶²§\u009E\u0092\u0093lz", ""), 0, false), new string[1]
                {
                    Localizer.GetText(DecodeString("ßÑßÆÖ®é\u0081\u009E", ""), 0, false)
                });
                return;
            }
            Log.Info(LogMessage.Create(DecodeString("z]Yc%#18\u000F\u0003\u0015\u0017¢Ëâö÷Ëß\u0093Ü®¤«³¯Ä\u0082\u0081Ùde\u007Fbd\n\u000BfQ%g 0+C\u0019\u0014\u0014\u001Aåùñÿ\u0082ëÂÖ×«¿ó¼\u008E\u0084\u008B\u0093\u008F%e`:II\\\u0016N+&7y\"\u0015\u000F\u001C\u0012£ãÿþðÔÌÙÏ«¦¾÷ª\u008D\u008D\u0087Úu`|{>GI\u0013O2-+x", "¨\u0086ô\n%CïáFzÉ¾T!"), System.Array.Empty<object>()), 1318);
            targetIsEmpty = false;
        }
        else
        {
            Log.Warning(LogMessage.Create(DecodeString("¶\u009Dje}m\0DFTR$/q\u001A-\u0007\u0004\u001A\u0008¢ÍùåûÆØÜÈ¸æïñ", "\u00A0\u0011»\u0088|") + newFolder + DecodeString("¿¿ÏÞ\u0094Õ§\u00A0¤¿»\u0097Ì\u0096\u0097r}i7pJ^\u0013Y.&;74\n\u0018R\u0018îþ®ðäÊÙÅÑÑ¡í¶©\u0083\u0080\u009E\u0084", ""), System.Array.Empty<object>()), 1324);
            // Neither empty nor a recognised brain folder, so no data is moved; the message shown
            // depends only on whether brains are open.
            if (BrainRegistry.OpenBrains.Count > 0)
            {
                Dialogs.ShowMessage(Localizer.GetText(DecodeString("uZ5>5<\u0007G3\u0016\u0010ëãçÙÉÉÁÑØ\u0086¹³°\u008E\u0094ª\u009C\u008EahfvR^", ""), 0, false), Localizer.GetText(DecodeString("", "ã+V0"), 0, false), new string[1]
                {
                    Localizer.GetText(DecodeString("]SY@T,g\u001F\u001C", "r©e\u009DD\u0092\u008FÙx¬H$¸0"), 0, false)
                });
                return;
            }
            Dialogs.ShowMessage(Localizer.GetText(DecodeString("èÉÀÉ\u00A0¯ªø\u009E\u0085\u0085\u009C\u0096uKgwsCNpK!. &\u0018\n\u0018\u0014\u001B\u000Béÿí", "6mÛ&µÚt"), 0, false), Localizer.GetText(DecodeString("\t.!*\u0001\0\u000B[9ûãâìöÈÊòÒ®¬\u0080¥»\u0093\u0089\u009D\u008EkgwTvDBT_", "\u009Da\n;©"), 0, false), new string[1]
            {
                Localizer.GetText(DecodeString("ÇùçîÎÆ\u0081ùö", "+Êw\u0018òØ"), 0, false)
            });
            return;
        }
        confirmTitle = Localizer.GetText(DecodeString("", ""), 0, false);
        // GetDataFolder is called again here rather than using currentFolder; both are read before
        // settings change, so they name the same folder.
        moveDetails = Localizer.GetText(DecodeString("bDUW-.~\u00146\u0004\u0002\u0014\u001FÃúîÿó×ïÛË¥¤ºº®\u009AÄ¶\u009Dnb|tpjDWW", "RÖÇ5\u0004p1~"), new string[2]
        {
            GetDataFolder(),
            newFolder
        });
        copyIntro = Localizer.GetText(DecodeString("\u008F»¸\u008C\u0088\u0089Û¿lj|~Ee\\TU-9\u00151-\u0003\u000E\0\u0014ðð¾ÚñÓÅÝÝ\u0088¦©¹", "öØ¤WB\u0096¶º6ô"), 0, false);
        useIntro = Localizer.GetText(DecodeString("ÏûøÌÈÉ\u009Bÿ««¿¿º¤\u009F\u0095\u0092myUqmCN@T00~\u0004)\u000C\u0018\u0010\u0012èæèßóÂÄ", "H©¥ó\u0001\u0098ñ%K"), 0, false);
        // The same details text is shared; only the intro and the confirm button label depend on
        // whether data will be copied or adopted.
        if (targetIsEmpty)
        {
            confirmMessage = copyIntro + DecodeString("\u0085\u009C", "\u009C^\u00A0óq\u009EDï)") + moveDetails;
            confirmButton = Localizer.GetText(DecodeString("\u0095±¾\u008A\u0082\u0093Õ@bpvxCoFZ+'#\u00137\u0017\t\u0010\u000Eîúö¸ÐËÝ×", "\u0002_{ôêÆt"), 0, false);
        }
        else
        {
            confirmMessage = useIntro + DecodeString("BE", "(Q+£Ìà¼") + moveDetails;
            confirmButton = Localizer.GetText(DecodeString("", "«Ï}\u0084C%*Hí'\""), 0, false);
        }
        // Cancel or closing the dialog returns something other than the confirm label, which ends
        // the method with no changes.
        if (Dialogs.Ask(confirmTitle, confirmMessage, new string[2]
        {
            confirmButton,
            Localizer.GetText(DecodeString("", "v²¶ÊëL]\u008C\u0084cØu"), 0, false)
        }) != confirmButton)
            return;
        // Lazy query over the old folder's top-level entries, leaving out names with the given
        // prefix and the lock file; it runs only when Except/Any evaluates it.
        existingEntries = Directory.EnumerateFileSystemEntries(currentFolder, DecodeString("\u0090", "\u0094Y»\u0011!õs¸#"), SearchOption.TopDirectoryOnly).Where(entry =>
        {
            if (!Path.GetFileName(entry).StartsWith(DecodeString("I", "Lá¬\u008Cß\u008Cåu"), StringComparison.Ordinal))
            {
                return !Path.GetFileName(entry).Equals(FileOperations.LockFileName, StringComparison.Ordinal);
            }
            return false;
        });
        // Full paths of the folders that belong to registered brains, built from the same
        // currentFolder so the string comparison in Except can match the enumerated entries.
        knownBrainFolders = new List<string>();
        foreach (var brain in BrainRegistry.Brains.ToList())
        {
            knownBrainFolders.Add(Path.Combine(currentFolder, brain.FolderName));
        }
        // Except compares strings with default (ordinal, case-sensitive) equality, so a brain
        // folder matches only if its path is spelled exactly like the enumerated entry. True means
        // the old folder also holds unrelated items, which changes both the copy strategy and
        // whether the old folder may be deleted.
        bool hasOtherEntries = existingEntries.Except(knownBrainFolders).Any();
        if (targetIsEmpty)
        {
            // Non-recursive Directory.Delete throws if the folder gained content since the
            // emptiness check.
            Directory.Delete(newFolder);
            AppWindows.CloseAll(true);
            var progressWindow = new ProgressWindow(Localizer.GetText(DecodeString("I}zNFW\u0019s*::4\u0006*\u001D\u0017\u0014êÍûõÅÔ\u0080øÙ°¹°¿º", "Gð×ü\u0005âv÷"), 0, false));
            progressWindow.Show(null);
            // Awaited together with the copy, so the progress window stays up for at least one
            // second even when the copy finishes instantly.
            Task minimumDelay = Task.Delay(1000);
            Task<bool> copyTask = Task.Run(() =>
            {
                // Sync stays paused for the whole copy and resumes when the using block disposes
                // the returned handle, including on an early return false.
                using (Services.Get<IBrainSyncService>().PauseSync(null))
                {
                    // With unrelated items present, only brain folders are copied so those items
                    // stay behind; otherwise the whole folder is copied in one call.
                    if (hasOtherEntries && BrainRegistry.Brains.Count > 0)
                    {
                        foreach (var brain in BrainRegistry.Brains.ToList())
                        {
                            // Stops at the first failed brain copy; brains already copied remain
                            // in the new folder for the rollback below.
                            if (!FileOperations.CopyEntry(Path.Combine(currentFolder, brain.FolderName), Path.Combine(newFolder, brain.FolderName), true, false, false))
                                return false;
                        }
                        return true;
                    }
                    return FileOperations.CopyEntry(currentFolder, newFolder, true, false, false);
                }
            });
            // Attaches exception logging to the task; if the task throws, the await below rethrows
            // and the failure handling below is skipped.
            TaskLogging.EnableExceptionLogging(copyTask);
            await Task.WhenAll(copyTask, minimumDelay);
            // Result does not block here because WhenAll has completed both tasks.
            if (!copyTask.Result)
            {
                // Rollback only happens for the per-brain copy, copying whatever reached the new
                // folder back into the old one; the whole-folder case only shows a message.
                if (hasOtherEntries)
                {
                    bool allRestored = true;
                    using (Services.Get<IBrainSyncService>().PauseSync(null))
                    {
                        foreach (string entry in Directory.EnumerateFileSystemEntries(newFolder, DecodeString("ï", "3\u001DV\u001F}Ðô"), SearchOption.TopDirectoryOnly))
                        {
                            bool restored = FileOperations.CopyEntry(entry, Path.Combine(currentFolder, Path.GetFileName(entry)), true, false, false);
                            // &= keeps trying every entry after a failure while remembering that
                            // at least one failed, so one bad entry does not stop the rest from
                            // being restored.
                            allRestored &= restored;
                        }
                    }
                    if (!allRestored)
                    {
                        Dialogs.ShowMessage(Localizer.GetText(DecodeString("", ""), 0, false), Localizer.GetText(DecodeString("¼\u009Dstory\rz]]^5(\u00194\u0014\u000C=\u0016\u0010ðíÿöØ", "û\u000BM\u009D\u0086³M6;\u000B"), 0, false) + Environment.NewLine + Environment.NewLine + Localizer.GetText(DecodeString("RC^GZ%,~\u00117\t\t>\u0015÷íÊäïËÙñÖ\u00ADª¡»\u009F\u0082\u009F\u0082\u009Ds", ""), 0, false), new string[1]
                        {
                            Localizer.GetText(DecodeString("|08'5\u000FF =", "¦!\u0088í"), 0, false)
                        });
                    }
                    else
                    {
                        Dialogs.ShowMessage(Localizer.GetText(DecodeString("úÛ¶¿²½\u0084Æ¬\u0097\u0093kcgYIIAQX\u0006930\u000E\u0014*\u001C\u000Eæéå÷íß", ""), 0, false), Localizer.GetText(DecodeString("ò£¾§º\u0085\u008CÞ¤\u0091kh`sKGWgL :64\u0015\u0001\u0001\u00110ëý÷", "®3þÞ"), 0, false) + Environment.NewLine + Environment.NewLine + Localizer.GetText(DecodeString("ÕúÕÞÕÜ§ç\u0096¾²\u0080¡\u009C\u008CgLbeqWo\\W,'!\u0015<\u0011\u0018\u0017\n", "B<\u008D\u008Cô"), 0, false), new string[1]
                        {
                            Localizer.GetText(DecodeString("\u007F1?&6\u000EI!>", ""), 0, false)
                        });
                    }
                }
                else
                {
                    Dialogs.ShowMessage(Localizer.GetText(DecodeString("\"\u0013\u000E÷êõü\u008EäÏÛÒ¬¾\u0092°¾\u0088\u008A\u0091¹qkxvlbDF^!=?%'", "l¨Û~Ê\u0087´"), 0, false), Localizer.GetText(DecodeString("", ""), 0, false) + Environment.NewLine + Environment.NewLine + Localizer.GetText(DecodeString("\u00045$-\u0004\u000B\u0016TÇáãóÐËÝ×ü²µ¡§\u009F\u008C\u0087\u009C\u0097nDo`oFY", "¤$\u001Beç\u009E\u001B"), 0, false), new string[1]
                    {
                        Localizer.GetText(DecodeString("ÛÕÓÚÚÒí\u0085\u009A", "m©p\u0012ìE"), 0, false)
                    });
                }
                Log.Warning(LogMessage.Create(DecodeString("KbbrLN\u0010uL$%=)A\u000C\u0006\u0004\u0018çÿýëÙ\u0087ÈÔÕ¯¯µö", "¦\u0080;£Hq&\u0083"), System.Array.Empty<object>()), 1425);
                // Windows were all closed before the copy, so a window is reopened and the home
                // destination shown; DataFolder is left unchanged.
                progressWindow.Close();
                ((WindowFrame)AppWindows.OpenWindow(null)).Show();
                Router.Navigate(Destination.Home);
                return;
            }
            progressWindow.Close();
        }
        else
        {
            // Iterates a snapshot because Remove changes the registry's collection. Adopting means
            // the new folder's brains replace these entries.
            foreach (var brain in BrainRegistry.Brains.ToList())
            {
                BrainRegistry.Remove(brain);
            }
            // The old folder is deleted recursively only when it held nothing but brain folders
            // and the excluded entries; the copy path never deletes the old folder here.
            if (!hasOtherEntries)
                FileOperations.DeleteDirectory(currentFolder, true);
        }
        // Set only after the copy succeeded or the old brains were removed; every earlier return
        // leaves the previous folder in effect.
        AppSettings.DataFolder = newFolder;
        Log.Info(LogMessage.Create(DecodeString("8êèþð÷ËË\u0093ø³©¦¸®Ä\u008F\u009B\u008Bdk{yo]\u000BEX3g-:1\u0013\u0006\u0014\u000C\u001Aâ\u00ADçîÁÊÕÄØ°\u00A0¿£Ï", ""), System.Array.Empty<object>()), 1448);
        if (!targetIsEmpty)
        {
            Log.Info(LogMessage.Create(DecodeString("¦\u0099p\u007F{wG\u0007}VT&'0\u000E:\u0014\u001E\u001D\u0014ì©äø¾\u0095\u008CÇÕá®\u00A0¤¾\u0081Ë\u009F\u0090fznbtKE\u0012V&g*4(\u0002J\u0010\u000C_èèã»ÎÆÓÖÊ¬£½ô", "zJ\u009B\u0095xuÁ"), System.Array.Empty<object>()), 1452);
            // Reset when existing brains were adopted, so a stored index chosen for the old
            // folder's brain list is not applied to the new one.
            AppSettings.LastBrainIndex = 0;
        }
        // A restart is requested only when CheckPendingWork(true) returns false; a true result
        // skips the restart here.
        if (!AppLifecycle.CheckPendingWork(true))
            RestartApplication(true, true, true, true, false);
    }
}
