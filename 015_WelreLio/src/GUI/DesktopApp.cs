/*
 * Moves the application's data to a folder the user picks, or switches to brain data already
 * stored there, and then relaunches. ChangeDataFolderAsync runs a chain of guards: path length,
 * confirmation for an unsupported location, and a check of what the target already holds. Any of
 * these can end the call after a message. An empty target receives the current folder's contents
 * from a background task shown behind a wait window. A target with readable brain data is adopted
 * instead, after the registered brains are dropped. Settings.DataFolder is rewritten once either
 * path completes, followed by a relaunch or a restart.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using WelreLio.Common;
using WelreLio.Common.Logging;
using WelreLio.Core;
using WelreLio.Core.Brains;
using WelreLio.Shared;

namespace WelreLio.Gui
{
    public partial class DesktopApp : WelreLio.Shared.IAllowProProvider
    {
        /// <summary>
        /// allowWithOpenBrains lets the switch to an existing brain folder go ahead while brains
        /// are open. It has no effect on the empty-folder move or on a folder without brain data.
        /// </summary>
        private static async Task ChangeDataFolderAsync(string newFolder, bool allowWithOpenBrains)
        {
            // Captured once and reused as the source of the move, the folder scanned for leftover
            // entries, and the destination when a failed move is copied back.
            var defaultFolder = GetDefaultDataFolder();
            Log.Info(LogText.Format(string.Concat(DecodeText("`BPVX/#3{ \u001B\u0011\u001E\u0010ö¬÷óÓÍÌÂÒ¶²ò¿\u0092\u0088\u0083ÏÜ#", ""), defaultFolder, DecodeText("\u009Eà³¡ïû", "\"403Î_U^%\u0007Î"), newFolder, DecodeText("/!83", ";?¯Ý\u001A¹Ð*9Àåu4")), Array.Empty<object>()), 1232);

            // Over-long paths are rejected before any filesystem access, and the message shows the
            // allowed maximum.
            if (newFolder.Length > MaxDataFolderPathLength)
            {
                Log.Warning(LogText.Format(string.Concat(DecodeText("æÍÝÔ®¼ïµµ\u0085\u0085\u0095\u009C!J}wtJX\u0012})5+6(\u000C\u0018\u0008V_¡", "kú8\u00076"), newFolder, DecodeText("¥©ùä¾ÑÃÜ\u009A\u00AD§¡±ó", "")), Array.Empty<object>()), 1235);
                Dialogs.ShowMessage(
                    Localization.GetText(DecodeText("ÍâýæýÄÏ\u009FûÞ¨£»¯¡\u0081\u0091\u0099\u0099cOfzKGCsW7)0.\u000E\u001A\u0016", "\u00077ÍtÌ"), 0, false),
                    Localization.GetText(DecodeText("", "jVö\u0012àDî\u0008"), new string[] { MaxDataFolderPathLength.ToString() }),
                    new string[] { Localization.GetText(DecodeText("ìÀÈ·¥¿ö\u0090\u00AD", ""), 0, false) });
                return;
            }

            // An unsupported location needs two confirmations. The first answer must not be the
            // declining choice, and FolderWarningDialog must return the expected label. Any other
            // result ends the call with nothing changed.
            if (Services.Get<INativeClientUtilities>().IsUnsupportedLocation(newFolder))
            {
                Log.Warning(LogText.Format(string.Concat(DecodeText("", "aVM\u0015\u0011#iç¬"), newFolder, DecodeText("«³éÄÍÂÅ\u009D°¤ò»\u0085Ç\u008FÕ\u0092a\u007FevRL\u000EYS +%10\u0008C", ";³k2\u009F©äZZr")), Array.Empty<object>()), 1241);

                var answer = Dialogs.Ask(
                    Localization.GetText(DecodeText("\u009A»\u0096\u009F\u0092\u009Dg'SvpKCGy))!18&\u0019\u0013\u0010îôÊüîÆÉÅ×Í¿", "ê¸÷<A\u0004\u009F"), 0, false),
                    Localization.GetText(DecodeText("", "Bè¤\u0087¤"), 0, false),
                    new string[]
                    {
                        Localization.GetText(DecodeText("", "L\u0085²)P=\u0018(×_\\3E@\u0016"), 0, false),
                        Localization.GetText(DecodeText("zJ29;5L&\u0006\u0012\u000C÷å÷ÿ", ""), 0, false)
                    });
                if (answer == Localization.GetText(DecodeText("mCI0$<w#\u0006\0\u0016\u0019ï", "\u0088¤t\u008D"), 0, false))
                    return;

                var warningDialog = new FolderWarningDialog();
                if (warningDialog.ShowDialog(WindowManager.MainWindow) != Localization.GetText(DecodeText("", ""), 0, false))
                    return;

                // Reaching this point means both confirmations were given, so the flow goes on to
                // inspect the folder's contents.
                Log.Warning(LogText.Format(string.Concat(DecodeText("9\u000BáùàöÄÂ\u008EÇÙ\u00A0¥¼µº\u0088\u0089\u0095\u008Fje\u007F8qIY\u0014O-i %1\u0006\t\u0016\u001E¡éáò½ÍØ\u0092Ê´¦¼¡ü\u0097\u0085Ñ\u008Dsb.2", "ùPDçêrôE"), newFolder, DecodeText("", "\u001CIüÞX\"\u000B**¾")), Array.Empty<object>()), 1252);
            }

            bool newFolderIsEmpty;
            List<BrainEntry> brainEntries = null;
            List<BrainLink> brainLinks = null;

            // Three cases are possible. An empty folder becomes a move target. A folder whose
            // registry reads with at least one brain entry and at least one link is adopted as
            // existing data. Anything else, including a failed read or an empty entry or link
            // list, is refused.
            if (FolderHelper.IsEmpty(newFolder))
            {
                newFolderIsEmpty = true;
            }
            else if (BrainRegistry.TryReadBrains(newFolder, ref brainEntries, ref brainLinks) && brainEntries.Count > 0 && brainLinks.Count > 0)
            {
                // Adopting existing data while brains are open is blocked unless the caller
                // allowed it.
                if (!allowWithOpenBrains && BrainRegistry.OpenBrains.Count > 0)
                {
                    Log.Warning(LogText.Format(DecodeText("ÉðöñÉÙ\u0094Øª¨¾°»Å®\u0081\u009Bkgc7ZL^VY5'=/sD?\u001A\u001Còâ®ôîÆ\u008AóÊÞ¯£§û\u0080\u0086\u0084\u009FÞoc4oJL\u0010XR!l55\r\u000C\n\u0004]ååö¹ÔÏË\u0095Ò¦½ñ¾°\u008A\u0089\u0091\u0089-*F}?ELZU-=p:;\u0017\u000B\u0016Zõàêåø\u0084ßÅÖà£§§¹\u0080\u009E\u009E\u008Aib};", "ÝÙaqBE<Fc"), Array.Empty<object>()), 1278);
                    Dialogs.ShowMessage(
                        Localization.GetText(DecodeText("÷¤»¼·º\u0081Å±\u0098of`b^LJ\\^%\u0005<45\r\u00195\u0011\rãîàôÐÐ", "û6å¢«Õ\u0084ø"), 0, false),
                        Localization.GetText(DecodeText("", "GÒ;\u001C|ñ!b\u001B"), 0, false),
                        new string[] { Localization.GetText(DecodeText("àÜÄÃÑ«â\u009C\u0091", "¥ê«f"), 0, false) });
                    return;
                }

                Log.Info(LogText.Format(DecodeText("", "n\u0087+\tvSu¿µ»`"), Array.Empty<object>()), 1282);
                newFolderIsEmpty = false;
            }
            else
            {
                Log.Warning(LogText.Format(string.Concat(DecodeText("Do{rL^\u0011[W'#3>B+\u0002\u0016\u0017ëÿ³ÞÈÚÊÕÉ«¹«÷ÀÀ", "BÓFªcx¡\u008Dp\u008A("), newFolder, DecodeText("ÍÑ\u0091s'`puWBTJ\u001F# $/\u001BI\u001E\u0018\u000C¥ïüôÕÉÆØÎäª¼\u00A0À\u0082\u0096\u009C\u008Fpb|~\0E\\TU-9", "")), Array.Empty<object>()), 1288);

                // Both branches end the call; open brains only decide which message is shown.
                if (BrainRegistry.OpenBrains.Count > 0)
                {
                    Dialogs.ShowMessage(
                        Localization.GetText(DecodeText("!\u0016\tòéèó³çÊÜ×¯³\u008D½½\u008D\u008D\u0094ºrfg{ogCC]\\2\"&\"", "\u00967ÒË\u0017VX"), 0, false),
                        Localization.GetText(DecodeText("", ";¥~mõÌ=í"), 0, false),
                        new string[] { Localization.GetText(DecodeText("ÁÿåìðÈ\u0083ûð", ""), 0, false) });
                    return;
                }

                Dialogs.ShowMessage(
                    Localization.GetText(DecodeText("", "ÔD\u0015#mÁ¹y2tÜ"), 0, false),
                    Localization.GetText(DecodeText("", "Â»©I\u009E\u0097"), 0, false),
                    new string[] { Localization.GetText(DecodeText("MciPD\\\u0017\u000F\u000C", "\u0002K\u0097*'9"), 0, false) });
                return;
            }

            var title = Localization.GetText(DecodeText("¯\u009B\u0098mgh8^LJ\\^%\u0005<45\r\u00195\u0011\rãîàôÐÐ\u009EôÖ¤¢´³\u008F\u008F\u00AD\u0084\u009Clb`^HZJUI+9+", ""), 0, false);
            // The message names both folders, and the prompt placed in front of it depends on the
            // case chosen above.
            var message = Localization.GetText(DecodeText("", "jå´R\u00A0Uã\u0018\u001F"), new string[] { GetDefaultDataFolder(), newFolder });
            var movePrompt = Localization.GetText(DecodeText("z,-?5\u0006F,\u001E\u001Cêì÷ÛÒÆÇÛÏ\u0087££½¼\u0092\u0082\u0086\u0082-G~nvHJ}U$&", ""), 0, false);
            var usePrompt = Localization.GetText(DecodeText("ñÕ¢¦¾¿ñ¥\u0085\u0095\u0095doSj~OCG\u007F+;54*\n\u001E\nTÒÿæâþÌÂÜÞ\u0089©¨º", "T\u000E\u0012AQ\nQ"), 0, false);

            string text;
            string confirmButton;
            // The prompt and the confirm label are paired per case, so the comparison after Ask
            // matches only the label shown for this case.
            if (newFolderIsEmpty)
            {
                text = string.Concat(movePrompt, DecodeText("ÅÜ", "V\nS\u001C\u000C¿¢Ê"), message);
                confirmButton = Localization.GetText(DecodeText("1\u0015âæþÿ±åÅÕÕ¥¬\u0092¥¿\u008C\u0082\u0080¾k{utjJ^J\u0014\u000C'93", "xí\u0095y\u0010%ø3"), 0, false);
            }
            else
            {
                text = string.Concat(usePrompt, DecodeText("I@", "S@4{O;\u009EDØbtó¢û"), message);
                confirmButton = Localization.GetText(DecodeText("", "Ú\u00A0aï®ÔwEÍ#·Xã"), 0, false);
            }

            // Only that confirm label continues; the cancel choice or any other result ends the
            // call.
            if (Dialogs.Ask(title, text, new string[] { confirmButton, Localization.GetText(DecodeText("F~fmOI\0v]-)44", ""), 0, false) }) != confirmButton)
                return;

            // The query is lazy and reads the directory only when Any runs below. Names starting
            // with the given prefix and the lock file are filtered out, so they never count as
            // other content.
            var defaultFolderEntries = Directory.EnumerateFileSystemEntries(defaultFolder, DecodeText("D", "{´ß^\u0008n\u0019~"), SearchOption.TopDirectoryOnly)
                .Where(path => !Path.GetFileName(path).StartsWith(DecodeText("Y", "´ÉÄ4\u0014\u0011&ºÃhtÍ"), StringComparison.Ordinal)
                             & !Path.GetFileName(path).Equals(FileSystemHelper.Instance.LockFileName, StringComparison.Ordinal));

            var brainFolders = new List<string>();
            // Builds the full path of each registered brain's folder under the current folder,
            // iterating a copy of the registry list.
            foreach (BrainInfo brain in new List<BrainInfo>(BrainRegistry.Brains))
                brainFolders.Add(Path.Combine(defaultFolder, brain.FolderName));

            // Except compares full path strings, so a brain folder is excluded only when its
            // combined path matches the enumerated path exactly. Example: with brain folders A and
            // B plus a file notes.txt, notes.txt remains and hasOtherEntries is true. With only A
            // and B, it is false.
            var hasOtherEntries = defaultFolderEntries.Except(brainFolders).Any();

            if (newFolderIsEmpty)
            {
                // The target was checked empty above, so the non-recursive delete applies to it.
                // MoveDataFolderContents is then given that path.
                Directory.Delete(newFolder);
                // All windows close before the move starts; the failure branch below shows the
                // main window again.
                WindowManager.CloseAll(true);

                var waitWindow = new PleaseWaitWindow(Localization.GetText(DecodeText(",\u0006\u0017\u0011ëì¼ÔÏÑÇÛÛ\u0081¸°±±\u00A0\u0084\u0098\u009Ep$\\}lULS^", ""), 0, false));
                waitWindow.Show(null);

                // WhenAll waits for both tasks, so the wait window stays up for at least one
                // second even when the move finishes sooner.
                var minimumDelay = Task.Delay(1000);
                var moveTask = Task.Run(() => MoveDataFolderContents(defaultFolder, newFolder, hasOtherEntries));
                // If moveTask faults, awaiting WhenAll rethrows its exception, and the result
                // check below is not reached.
                TaskExtensions.EnableExceptionLogging(moveTask);

                await Task.WhenAll(moveTask, minimumDelay);

                // A false result means the move did not complete. Settings is not changed on this
                // path, so the current folder stays in use.
                if (!moveTask.Result)
                {
                    // When the current folder held more than brain folders, every top-level entry
                    // now in newFolder is copied back into defaultFolder. Otherwise only a message
                    // is shown.
                    if (hasOtherEntries)
                    {
                        bool allCopied = true;
                        // The file watcher stays suspended until the using block disposes the
                        // handle that Suspend returned.
                        using (Services.Get<IFileWatcherService>().Suspend((Tuple<Guid, Guid>)null))
                        {
                            foreach (var entry in Directory.EnumerateFileSystemEntries(newFolder, DecodeText("×", "}òå§\rNßÌü"), SearchOption.TopDirectoryOnly))
                            {
                                bool copied = FileSystemHelper.Instance.Copy(entry, Path.Combine(defaultFolder, Path.GetFileName(entry)), true, false, false);
                                // The &= records a failure but keeps copying, so one failed entry
                                // does not stop the rest. Example: results true, false, true leave
                                // allCopied false and select the error message.
                                allCopied &= copied;
                            }
                        }

                        // The choice between the two messages depends only on whether every copy
                        // reported success.
                        if (!allCopied)
                        {
                            Dialogs.ShowMessage(
                                Localization.GetText(DecodeText("\u009D²\u00AD\u0096\u008D\u0094\u009F,JqypJXpR &(3\u001F\u0016\n\u001B\u0017óÃççùÀÞÞÊÆ", ""), 0, false),
                                string.Concat(
                                    Localization.GetText(DecodeText("", "/DnnÕs}]\u0017r"), 0, false),
                                    Environment.NewLine,
                                    Environment.NewLine,
                                    Localization.GetText(DecodeText("ÉîáêÁÀË\u009Búª¦´\u0095°\u0090\u0088±\u0089qec[pK@[U\u0001(%$;\u0016", "àåüÀ\u0013}¬¾Ô¢"), 0, false)),
                                new string[] { Localization.GetText(DecodeText("F~fmOI\0zw", "°\u0098Çò'ü\u0017"), 0, false) });
                        }
                        else
                        {
                            Dialogs.ShowMessage(
                                Localization.GetText(DecodeText("", ""), 0, false),
                                string.Concat(
                                    Localization.GetText(DecodeText("ÍâýæýÄÏ\u009FëÐ«¨\u00A0³\u008B\u0087\u0097§\u008Cc{quV@^Ps*:6", "\u001En\u009FTIøµr"), 0, false),
                                    Environment.NewLine,
                                    Environment.NewLine,
                                    Localization.GetText(DecodeText("", "HKF~neîÚ"), 0, false)),
                                new string[] { Localization.GetText(DecodeText("ÞÖÞÅ×Ñè\u0082\u009F", "ms;\u0080\u008D "), 0, false) });
                        }
                    }
                    else
                    {
                        Dialogs.ShowMessage(
                            Localization.GetText(DecodeText("Mb}f}DO\u001F{^(#;/!\u0001\u0011\u0019\u0019àÎáûÈÆÜòÔ¶®±\u00AD\u008F\u0095\u0097", "\"iF.S\u001FþQè"), 0, false),
                            string.Concat(
                                Localization.GetText(DecodeText("Nobk~AH\u001Ah-$5#6\u000C\u0002\u0014*óíùóóÐÂÜÞ\u008D¨¸°", "\u00A0/þ4É°u{ÜÏ\u0011\u008A"), 0, false),
                                Environment.NewLine,
                                Environment.NewLine,
                                Localization.GetText(DecodeText("ÊëæïÂÍÔ\u0096ù¯¡±\u0096\u008D\u009F\u0095²\u008CtbfXMD]XP\u0006-&)\u0004\u001B", "\u00961äÚ¸!NjÃ\u001FÁ\\¢/1-\u0095J"), 0, false)),
                            new string[] { Localization.GetText(DecodeText("YW]DXPk\u0003\u0018", ""), 0, false) });
                    }

                    Log.Warning(LogText.Format(DecodeText("", "AÈ(\u0007zÅ\u0017ZPU"), Array.Empty<object>()), 1389);
                    // Restores the interface: the wait window closes, the main window is shown
                    // again, and the menu is refreshed against the current state. The call then
                    // returns without touching Settings.
                    waitWindow.Close();
                    ((Xwt.WindowFrame)WindowManager.GetMainWindow(null)).Show();
                    AppMenu.Current.Refresh(ApplicationState.Current);
                    return;
                }

                // The success path only closes the wait window here; settings and relaunch follow
                // below.
                waitWindow.Close();
            }
            else
            {
                // Removal works through a copy of the list, so Remove never alters the collection
                // being enumerated.
                foreach (BrainInfo brain in new List<BrainInfo>(BrainRegistry.Brains))
                    BrainRegistry.Remove(brain);

                // The current folder is deleted only when it held nothing beyond brain folders and
                // filtered items. Otherwise it is left in place.
                if (!hasOtherEntries)
                    FileSystemHelper.Instance.DeleteDirectory(defaultFolder, true);
            }

            // Persisting the new folder happens after both the move path and the adopt path.
            Settings.DataFolder = newFolder;
            Log.Info(LogText.Format(DecodeText("b@NXZ-%5y\"\u0015\u000F\u001C\u0012ðªõñíÃÎÀÔ°°ð\u00A0¿\u0096Ì\u0090\u0095oy|rj@H\u0013I4+,3.\u0002\u001E\u001E\u0015ù©", "($/¥ç²yèzº\u008E"), Array.Empty<object>()), 1412);

            if (!newFolderIsEmpty)
            {
                Log.Info(LogText.Format(DecodeText("\u0001<\u0014\u0013\u0007\u001B\u001B£ÙòðúËÌâÞ°º¹¸°Å\u0098\u009CÚ2)dx>CCAY$h\"?:\u0016\n\u0006\u0010ïé®úú\u0083ÎÐÌÞæ¬\u00A0û\u008C\u008C\u0087×\u0092inuoKF^\u0019", "¿ÖÍíúÜ"), Array.Empty<object>()), 1416);
                // An adopted folder brings its own brain list, so the active selection is reset to
                // index 0.
                Settings.ActiveBrainIndex = 0;
            }

            // Restart is the fallback used when TryRelaunch reports failure.
            if (!Relauncher.TryRelaunch(true))
                Restart(true, true, true, true, false);
        }
    }
}
