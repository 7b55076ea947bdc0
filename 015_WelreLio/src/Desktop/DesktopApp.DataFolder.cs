/*
 * Moves the data folder's contents to a new folder or switches to a folder that already holds
 * brains, then restarts the app. It rejects targets that are too long, asks for two confirmations
 * for cloud-synced targets, and classifies the target as empty, holding brains, or anything else,
 * which is refused. For an empty target the windows are closed and the contents moved on a
 * background task behind a progress window; if the move fails, entries are moved back where
 * possible and the old folder stays in use. For a target that already holds brains, the brain list
 * is cleared and the old folder is deleted when it held only brain folders. AppSettings.DataFolder
 * changes only on the success paths, just before the restart.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using WelreLio.Client;
using WelreLio.Client.Brains;
using WelreLio.Common;
using WelreLio.Common.Logging;
using WelreLio.Core;
using WelreLio.Localizations;
using Xwt;
using AppWindows = WelreLio._xxxx__x_xxx_x_x_x___x__.DesktopMainWindow;
using IFileChangeMonitor = WelreLio.Client.IFileSystemEventProcessor;

namespace WelreLio.Desktop;

public partial class DesktopApp : IAllowProProvider
{
    /// <summary>
    /// ignoreOpenBrains affects only the target-with-brains case; a target that is neither empty
    /// nor holds brains is refused regardless.
    /// </summary>
    public static async Task ChangeDataFolderAsync(string newFolder, bool ignoreOpenBrains)
    {
        // The old folder is read once here, so every later step works on the folder in use before
        // the change.
        string oldFolder = GetDataFolder();
        Log.Info(LogMessage.Format(
            Decode("rP^(*=5\u0005I2\u0005\u001FìâàºÅÁÝÓÞ°¤\u00A0\u00A0À\u0081\u009C\u009A\u0091>+5", "ü\u009Aq(¤Þæ/.jkr\u0097") + oldFolder +
            Decode("Ù&y{!\u0005", "àøZÊ1\n\u001B-") + newFolder +
            Decode("\u0010\u0010kb", "")), 1207);

        // Paths longer than MaxDataFolderPathLength are refused with a message that shows the
        // limit.
        if (newFolder.Length > MaxDataFolderPathLength)
        {
            Log.Warning(LogMessage.Format(
                Decode("ÖýÍÄÞÌ\u009F¥¥µµ\u0085\u008CÐµ\u008Cgdzh\u0002mYE[&8<(\u0018FOQ", "qÇ#9ßG15") + newFolder +
                Decode("P^ìÿ³îÎÇ\u008FÚÒª¬ü", "")), 1210);
            Dialogs.ShowMessage(
                Strings.Get(Decode("³c~gzEL\u001Et_+\"<.\"\0\u000E\u0018\u001AáÉàøÉÉÝñÕ±¯²¬°\u0094\u0094", "³2!÷to"), 0, false),
                Strings.Get(Decode("", ""), new string[] { MaxDataFolderPathLength.ToString() }),
                new string[] { Strings.Get(Decode("", ""), 0, false) });
            return;
        }

        if (Services.Get<INativeClientUtilities>().IsCloudSyncedFolder(newFolder))
        {
            Log.Warning(LogMessage.Format(
                Decode("n31&8:D\u001F\u001DYãïïûûÆ\u008AóÊÞ¯£§û¦\u0080\u0082\u0092\u009Drbfb\u000C\t\u0017", "") + newFolder +
                Decode("\u0081\u008DÇÞ§¤£÷ª\u008AÌ\u0091\u009F\"h0y{Q[\\H*h#9>\u0005\u001F\u001B\u0016î©", "Ùª¿bó°")), 1216);
            // The first Ask returns the chosen label, and a match with the string fetched here
            // cancels; a second dialog must then return its confirm label, or the change is
            // cancelled.
            if (Dialogs.AskQuestion(
                    Strings.Get(Decode("-\u0002\u001D\u0006\u001Däï¿ÛþÈÃÛÏ\u0081¡±¹¹\u0080®\u0081\u009BkgcSwWIPN.:6", "»Ç\u0003Ù%®° R"), 0, false),
                    Strings.Get(Decode("v':#69\0B!\u001FìçûóÍÅßÚé²¢¸°²\u0097\u0083\u009F\u009FCoo{{F", "-\n«XË\u0018²C£"), 0, false),
                    new string[]
                    {
                        Strings.Get(Decode("", ""), 0, false),
                        Strings.Get(Decode("®\u0086\u008Evf~9QSIAH(,*", "\u008Eén\u0006Éú"), 0, false)
                    }) == Strings.Get(Decode("", "Àð\u001A\u0015ætl³~Ì"), 0, false))
            {
                return;
            }

            var confirmation = new CloudFolderConfirmationDialog();
            if (confirmation.Run(AppWindows.MainWindow) != Strings.Get(Decode("6\u000Eöýÿù°êÚÖÈ³¡«³", ""), 0, false))
            {
                return;
            }

            Log.Warning(LogMessage.Format(
                Decode("", "4¯s\u001AF¢") + newFolder +
                Decode("", "yGoù\u008Af¯C¸")), 1227);
        }

        // Both lists start null and are filled through ref by TryFindBrains. The target counts as
        // holding brains only if it has at least one brain folder and at least one brain file;
        // otherwise it is refused below, even when TryFindBrains succeeds.
        bool newFolderIsEmpty;
        List<BrainFolderInfo> foundFolders = null;
        List<BrainFileInfo> foundFiles = null;
        if (FolderUtil.IsEmptyFolder(newFolder))
        {
            newFolderIsEmpty = true;
        }
        else if (BrainList.TryFindBrains(newFolder, ref foundFolders, ref foundFiles) && foundFolders.Count > 0 && foundFiles.Count > 0)
        {
            // Switching to another set of brains is refused while any brain is open, unless the
            // caller passed ignoreOpenBrains.
            if (!ignoreOpenBrains && BrainList.OpenBrains.Count > 0)
            {
                Log.Warning(LogMessage.Format(
                    Decode("\u000837\u000E\u0008\u001AU\u001Fëëÿÿú\u0086ïÆÚ«§£÷\u009A\u008C\u009E\u0096\u0099vfbn0\u0005x[_3-o7/\u0001K0\u000Báîàæ¼ÁÅÅÐ\u009F¯£ô¯\u008A\u008CÐ\u0098\u0092b-rtNMUE\u001E$\"7z\u0015\0\nV\u0013áü²ÿÏËÊÐÎíê\u0086½ÿ\u0085\u008C\u009A\u0095l~1uzTJQ\u001B6!5$;E\u0018\u0004\u0015¡ìæäøÇßÝË©¢½û", "°îÇã\u008DÞq¦»")), 1253);
                Dialogs.ShowMessage(
                    Strings.Get(Decode("ËèçèÃÎÕ\u0099ý¤¢½µ\u0095«\u0087\u0097\u0093biQh@AAEy-97:\u0014\u0008\u001C\u000C", ""), 0, false),
                    Strings.Get(Decode("bSN7*5<N$\u000F\u001B\u0012ìþØõïÉßÀì«½¸\u009B±\u0086\u008D\u009F¸phyym", ""), 0, false),
                    new string[] { Strings.Get(Decode("3\r\u000Bòâúµíâ", "\u009B°ÑSdÂ½\u001F"), 0, false) });
                return;
            }

            Log.Info(LogMessage.Format(
                Decode("-èâ®úîÊÍØÖÞªí\u0096©\u0083\u0080\u009E\u0084Þ`bx\u007FG[\u0010^Me)>*\u0015\u0011AV)ìî²÷ÅÐ\u008EÆÙ¯¯²¬º\u0082Í¶\u0089bc\u007Fk?@BX_';p>-E\u0004\u0012\t¡ûàûø\u0084éÀØ©©î¼²\u0085\u0085\u0083\u0099msgzr\u0003^YYKf:=7\u000EI\u0012\u0012^ðÿöþ\u008F", "]té½f\u0007è:7Å")), 1257);
            newFolderIsEmpty = false;
        }
        else
        {
            Log.Warning(LogMessage.Format(
                Decode("OrtOG[\u0016^,*<>\u0005G,\u0007\u001Dêäâ¸ÛÏßÑØ¶¦¢®ðÅË", "ªÃ(uø\u001AÝàÉ") + newFolder +
                Decode("^\u00A0îýµòÆÃÅÐÚ´í±¶\u0092\u009D\u0089×\u0090i\u007F4xMGDVW+?s;\u000F\u0011O\u0013\u0005íøæðÎÀ\u008E×Î¢£¿«", "")), 1263);
            // The refusal message depends on whether brains are open.
            if (BrainList.OpenBrains.Count > 0)
            {
                Dialogs.ShowMessage(
                    Strings.Get(Decode("z[6?2=\u0004F,\u0017\u0013êäæÚÈÆÀÒÙ\u0081¸°±±\u0095©\u009D\u0089fiewm_", "\r§!aý\u0097r«"), 0, false),
                    Strings.Get(Decode("", "wÇlõ\u0018\u0013s\u0019Ä33´¨ê\r"), 0, false),
                    new string[] { Strings.Get(Decode("ù·½¤¸°Ë£¸", "§õ\\Á\u0080"), 0, false) });
                return;
            }

            Dialogs.ShowMessage(
                Strings.Get(Decode("", ""), 0, false),
                Strings.Get(Decode("ÓÀßÀÛ¦\u00ADá\u0093¥\u008D\u0098\u0086\u0090ooI\u007FqA{@\\6\" !5\r\r2\u0010\u001Eèêñ", "\u001AÇVf\u0007»="), 0, false),
                new string[] { Strings.Get(Decode("", "¯0Þ\u0017¹Q\\}\u0006}Ü"), 0, false) });
            return;
        }

        string title = Strings.Get(Decode("eANZR#e\u00111\u0001\t\t\u0010>ñëøöìâÄÆÞ¡½¿¥§Ë¯\u009B\u009Blnyyyg^RS/;\u000B?/\u0001\u0008\u0006\u0016òþ", "\u0096÷\u0089\t+"), 0, false);
        // folderText names both the current and the new folder, and it is placed after the move or
        // switch wording chosen below.
        string folderText = Strings.Get(Decode("\r962\n\u000B]9ééáñøæÙÓÐ®´\u008A¼®\u0086\u0089\u0085\u0097r~ RyMOCYS\u000F#24", "\u0091©9Ô'æÐÖ³Ap"), new string[] { GetDataFolder(), newFolder });
        string moveText = Strings.Get(Decode("", "DÎÌ°c,\u0096ªS"), 0, false);
        string switchText = Strings.Get(Decode("ú¬\u00AD¿µ\u0086Æ¬\u009E\u009CkkvXSIFXN\0\" <\u0003\u0013\u0001\u0007\u0005\u00ADÙæñëÅÅÝÕ¥\u0080¾±±", "u° x7p"), 0, false);
        string message;
        string confirmButton;
        if (newFolderIsEmpty)
        {
            message = moveText + Decode("\u0007\u001E", "thÍbÂ¡¾wiÓË") + folderText;
            confirmButton = Strings.Get(Decode("ôÞß©£´ô¢\u0080\u008E\u0098\u009A`Na{HF\\rT6.1-\u000F\u0015\u0017[1ìüô", ""), 0, false);
        }
        else
        {
            message = switchText + Decode("Sj", "Keõ²ô½µ\u0019\u009B") + folderText;
            confirmButton = Strings.Get(Decode("¢\u0084\u0095\u0097lm?[wGCS^\0;1>0\u0016(\u001A\u0008äëûùïÝ\u0085áÎ©³\u00AD½", ""), 0, false);
        }

        // Any result other than confirmButton, including closing the dialog, cancels before
        // anything is changed.
        if (Dialogs.AskQuestion(title, message, new string[]
            {
                confirmButton,
                Strings.Get(Decode("ÓíëÒÂÚ\u0095\u0081¨¾´»\u0089", "\u0004èä¿iô"), 0, false)
            }) != confirmButton)
        {
            return;
        }

        // The top-level entries of the old folder are filtered lazily, leaving out names that
        // start with the Decrypt prefix and the settings file; they are enumerated only when
        // hasOtherEntries is computed.
        IEnumerable<string> entries = Directory
            .EnumerateFileSystemEntries(oldFolder, Decode("ü", "uz\u0001åëÂØbÙò"), SearchOption.TopDirectoryOnly)
            .Where(path => !Path.GetFileName(path).StartsWith(Decode("Q", ""), StringComparison.Ordinal)
                           & !Path.GetFileName(path).Equals(FileOps.Current.SettingsFileName, StringComparison.Ordinal));
        List<string> brainFolders = new List<string>();
        // A copy of BrainList.Entries is iterated, and each brain's folder path is built the same
        // way as the entry paths so that Except can match them as strings.
        foreach (BrainEntry brain in new List<BrainEntry>(BrainList.Entries))
        {
            brainFolders.Add(Path.Combine(oldFolder, brain.FolderName));
        }

        // This is true when the old folder holds anything besides brain folders; for example, one
        // brain folder plus a loose file gives true.
        bool hasOtherEntries = entries.Except(brainFolders).Any();

        if (newFolderIsEmpty)
        {
            // The target is removed without recursion, which works because it was found empty. All
            // windows are closed before the move begins.
            Directory.Delete(newFolder);
            AppWindows.CloseAll(true);
            var progress = new ProgressWindow(Strings.Get(Decode("/\u001B\u0018ìèé»ÑÌÜØÖØ\u0084¿µ²\u008C¯\u0099\u009B\u009Bu#Y~QZQP[", ""), 0, false));
            progress.Present(null);
            // Waiting for both the move and a 1-second delay keeps the progress window up for at
            // least one second.
            Task minimumDelay = Task.Delay(1000);
            Task<bool> moveTask = Task.Run(() => MoveDataFolderContents(oldFolder, newFolder));
            TaskLogging.EnableExceptionLogging(moveTask);
            await Task.WhenAll(moveTask, minimumDelay);

            // If the move fails, the setting is left unchanged, the main window is recreated and
            // the failure is tracked.
            if (!moveTask.Result)
            {
                // Moving back is tried only when the old folder held entries other than brain
                // folders.
                if (hasOtherEntries)
                {
                    bool movedBack = true;
                    // Each top-level entry in the new folder is moved back while the SetPending
                    // scope is active. The &= still tries every entry, and movedBack stays true
                    // only if all of them succeed.
                    using (Services.Get<IFileChangeMonitor>().SetPending(null))
                    {
                        foreach (string entry in Directory.EnumerateFileSystemEntries(newFolder, Decode("·", "\u0086þß8\u009BÚ"), SearchOption.TopDirectoryOnly))
                        {
                            bool moved = FileOps.Current.Move(entry, Path.Combine(oldFolder, Path.GetFileName(entry)), true, false, false);
                            movedBack &= moved;
                        }
                    }

                    if (!movedBack)
                    {
                        Dialogs.ShowMessage(
                            Strings.Get(Decode("\u009A»\u0096\u009F\u0092\u009Dg'SvpKCGy))!18&\u0019\u0013\u0010îôÊüîÆÉÅ×Í¿", "éJßÃ="), 0, false),
                            Strings.Get(Decode("", "s\u00AD³\u0089d¦\rN"), 0, false) + Environment.NewLine + Environment.NewLine +
                            Strings.Get(Decode("kHGH#.5y\u0018\u000C\0\u00167îþêÓïÖÄÀú¯ª£º²\u00A0\u008B\u0084\u008Bet", ""), 0, false),
                            new string[] { Strings.Get(Decode("\u0081¿¥¬°\u0088Ã»°", "tÇ\u000FxLCå.\u0090"), 0, false) });
                    }
                    else
                    {
                        Dialogs.ShowMessage(
                            Strings.Get(Decode("", ""), 0, false),
                            Strings.Get(Decode("£\u0090\u008Fwju|\u000EtAXY7\"8686\u001F\u0011\rççäþðÂáÜÌ¤", "P\u0095\u008B}¤Åá"), 0, false) + Environment.NewLine + Environment.NewLine +
                            Strings.Get(Decode("ð¡¸¡¸\u0087\u0082À³\u0095hn_vVBkGN,8\u001272\u000B\u0002\u001A8ãüãòí", "kPy\u0088[\u0096ßm"), 0, false),
                            new string[] { Strings.Get(Decode("", "Ö$¸\u009A¨¾ApÃ"), 0, false) });
                    }
                }
                else
                {
                    Dialogs.ShowMessage(
                        Strings.Get(Decode("&\u0017\nóæéð²àËßÖÐ²\u008E¼º\u008C\u008E\u0095µ\u008Cgdzhf@BR]1#!#", ""), 0, false),
                        Strings.Get(Decode("jKFO\"-4v\u000C\t\0\u0011\u000FêàþðÎ×ÉÅß¯¼¦¸º©\u0084\u0084\u009C", ""), 0, false) + Environment.NewLine + Environment.NewLine +
                        Strings.Get(Decode("", ""), 0, false),
                        new string[] { Strings.Get(Decode("", "9b¢è\u001CeV"), 0, false) });
                }

                Log.Warning(LogMessage.Format(
                    Decode("ãÚÊª¤¶ø\u009D\u0094\u008C\u009D\u0095p*uqmCN@T00p1?\u000C\0\u0016\u001E¯", "\u00869zt\u0089!¥þ]^¥Ñr")), 1364);
                progress.Close();
                AppWindows.CreateMainWindow(null).Show();
                UsageTracker.Current.Track(UsageEvent.DataFolderMoveFailed);
                return;
            }

            progress.Close();
        }
        else
        {
            // The copy is iterated because Remove changes BrainList.Entries.
            foreach (BrainEntry brain in new List<BrainEntry>(BrainList.Entries))
            {
                BrainList.Remove(brain);
            }

            // The old folder is deleted recursively only when it held nothing but brain folders
            // and the excluded names.
            if (!hasOtherEntries)
            {
                FileOps.Current.DeleteDirectory(oldFolder, true);
            }
        }

        // Both success paths save the new folder. Only a switch resets the selected brain index,
        // because the brains found there differ from the ones before.
        AppSettings.DataFolder = newFolder;
        Log.Info(LogMessage.Format(Decode("", "")), 1387);
        if (!newFolderIsEmpty)
        {
            Log.Info(LogMessage.Format(
                Decode("âÝË²¤º¼Âº\u0093\u009F\u009BklB~PZYXPe8<zQH\u001B\u0019]âäàúÅ\u0087ÃÜÛ±«¥±°\u0088Í\u009B\u009D#npl~\u0006L@\u001B,,'w2\n\u000F\u0012\u000Eèçá¸", "Ùaüyh;U\u0084~\u009B")), 1391);
            AppSettings.SelectedBrainIndex = 0;
        }

        // If the restart cannot be started, the app shuts down instead.
        if (!Restarter.TryRestart(true))
        {
            Shutdown(true, true, true, true, false);
        }
    }
}
