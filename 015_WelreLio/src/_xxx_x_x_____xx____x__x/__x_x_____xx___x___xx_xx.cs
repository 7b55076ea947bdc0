/*
 * Handles copying a file into a folder, showing incoming messages on the UI thread, reading
 * licence status and shutting the application down. RequestExit is the entry point for shutdown:
 * it runs two optional calls, asks for confirmation through ConfirmExit, then calls SaveState,
 * logs a banner and calls Application.Exit. SaveState may copy licence fields from the current
 * brain into static settings, using GetLicenseStatus, before it flushes, may sync and then calls
 * CompleteShutdown. A static flag set in SaveState lets a repeated save, when a second condition
 * also holds, go straight to CompleteShutdown.
 */
using System;
using WelreLio._xxx__x__x_xxxx_____x_xx;
using System.Reflection;
using Xwt;
using WelreLio._x_x_xx______x_x___x__xxx;
using WelreLio;
using System.Text;
using System.Linq;
using System.IO;
using WelreLio.garvabex;
using WelreLio._x_xxxx_x__x_xxx_x___x;
using WelreLio._x__x____xx___x__x_xx_x_;
using WelreLio._x__x____xx___x__x_xx_x_._x_x_x_xx_xxxxx__x__x__x;
using WelreLio._xxx__x__x_xxxx_____x_xx._______x_x_x__xxx;
using WelreLio.___xx__xxx____xx_xxx___;

namespace WelreLio._xxx_x_x_____xx____x__x
{
    public partial class __x_x_____xx___x___xx_xx : IAllowProProvider
    {
        /// <summary>
        /// Keeps an empty marker file beside the copy, named after the source file plus a suffix,
        /// and skips the copy while the marker is newer than the source. A null source is logged
        /// and nothing is copied, but the target folder is still created first.
        /// </summary>
        private static void CopyFileToFolder(string targetFolder, string sourceFile)
        {
            // Directory.CreateDirectory also creates any missing parent folders and does nothing
            // if the folder already exists.
            DirectoryInfo directoryInfo = Directory.CreateDirectory(targetFolder);
            if (sourceFile == null)
            {
                _x___xx__xx_x__xx___xx_.__xxx__xx_x____xx__x_xx(__xxx__x____xxxx_x_x_xx._x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(_xx__x_x_xxx_____x____("89<0Þ6055068 õóìÕÝÓÅÃûýøùü¯!$\u0005\u0004÷-0üý", "") + targetFolder, Array.Empty<object>()), 430);
                return;
            }
            // For a source "C:\a\b.txt" and target "D:\t" the marker path is "D:\t\b.txt" followed
            // by the suffix field's value.
            string text = Path.Combine(targetFolder, Path.GetFileName(sourceFile) + ___x_x__xx_x_x____xx_x__);
            if (File.Exists(text))
            {
                // The comparison is strict, so a marker whose time equals the source's time does
                // not stop the copy.
                if (File.GetLastWriteTime(text) > File.GetLastWriteTime(sourceFile))
                {
                    return;
                }
                // The old marker is deleted before copying, so if the copy then fails no marker is
                // left and the next call tries again.
                File.Delete(text);
            }
            if (File.Exists(sourceFile))
            {
                try
                {
                    _xx___x_xxxx_xx_x_xx____.__x____x_xxxx_x__x__xxxx(sourceFile, targetFolder, true);
                    // The stream is disposed at once so no handle stays open, and the marker's
                    // write time becomes the current time, later than the source's, so later calls
                    // skip the copy until the source changes.
                    File.Create(text).Dispose();
                    _x___xx__xx_x__xx___xx_._x_xxxx_____xx_xxxx_xx_(__xxx__x____xxxx_x_x_xx._x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(_xx__x_x_xxx_____x____("q\\ST[6?5/\r\u0004\u0016V\u0018üÿàøÃÓËÑ\u009C", "ô¶-I\u008Eæ÷^Ï") + sourceFile + _xx__x_x_xxx_____x____("\u000BFV`", "\u008CWlÚÆ") + targetFolder, Array.Empty<object>()), 450);
                }
                catch (Exception ex)
                {
                    // Source, target and exception message are passed as format arguments. No
                    // marker is created on this path.
                    _x___xx__xx_x__xx___xx_.__xxx__xx_x____xx__x_xx(__xxx__x____xxxx_x_x_xx._x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(_xx__x_x_xxx_____x____("½j+WaCB^AU,$q7<\u0005\u0018\u0006\tçí°àöÌÀÖ\u009A³\u00AD¼¢²\u0096\u0082\u009C\u009E!|gs=_\u001BO\u00194(n.m\u001EPQ\u0003Mû", "ÌáI\u0005\u0003Ñð "), new object[]
                    {
                        sourceFile,
                        targetFolder,
                        ex.Message
                    }), 453);
                }
            }
            else
            {
                _x___xx__xx_x__xx___xx_._x_x__xxx_x___x_x______x(__xxx__x____xxxx_x_x_xx._x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(_xx__x_x_xxx_____x____("¯\u0081\u0095gft8yOAQ\u001B&&5$~\u000B\u0003\u0007Zäðæåé\u008A\u008B÷Á°¢\u00AD¡¹\u0087Ê\u0090\u008C |>h", ""), new object[]
                {
                    sourceFile
                }), 457);
            }
        }

        /// <summary>
        /// The body runs through Application.Invoke so that the dialog is built on the UI thread.
        /// When the title matches one localized string, only the message text is passed on with
        /// false. Any other title gets a word-wrapped dialog.
        /// </summary>
        private static void OnMessageReceived(object sender, _xx_xxxxx_xx_xxx_xxxxxxx e)
        {
            Application.Invoke(delegate
            {
                if (e._xxxx_xx__x__x_xx______x == _xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(_xx__x_x_xxx_____x____("0\u000Fáî×ýÉÓÇÚÒí\u009F¡¿\u00AD\u0087\u0089\u0091¯lZcw", "ëÞäÆ\u0084ªF¹"), 0, false))
                {
                    _x__x_____xxxx_xx___xx__(e._xxxxx_x_xxxxxx___x_x, false);
                }
                else
                {
                    using ____x_xx_xxx_x_xxx__ ____x_xx_xxx_x_xxx__ = new ____x_xx_xxx_x_xxx__();
                    ____x_xx_xxx_x_xxx__.Title = e._xxxx_xx__x__x_xx______x;
                    ____x_xx_xxx_x_xxx__.Content = new __x__x______x_xxxx_(e._xxxxx_x_xxxxxx___x_x)
                    {
                        Margin = 10.0,
                        Wrap = WrapMode.Word,
                        WidthRequest = 500.0
                    };
                    // The first array element is handled apart from the rest, so the array must
                    // have at least one element or this indexing throws inside the UI callback.
                    string source = e._x__xxx_xxxx_x___x_x__[0];
                    ____x_xx_xxx_x_xxx__._xx_x_x__xx_xx_xxxx_xx_(source, e._x__xxx_xxxx_x___x_x__.Skip(1).ToArray());
                    // The dialog's result is stored back on the event arguments, where the sender
                    // can read it.
                    e.___x_x_xxxx__xxx__x__xx_ = ____x_xx_xxx_x_xxx__.__x___xxx_x__xxxxx__(__xx____x_x_xxx_x_x__xx_.__x_xx_xx_x__x_x_xx_x_xx);
                }
            }, false);
        }

        /// <summary>
        /// The saving flag is set before any work, so a later call while the second condition holds
        /// skips licence capture, cache clearing and flushing and only completes shutdown.
        /// </summary>
        public static void SaveState(bool clearCaches, bool isExit, bool closeBrains, bool saveBrainState, bool syncOnExit)
        {
            if (_x__xxxxx__xx____x_xx_x && __xxx_xx___x__x_xx_xxx__._x__xx_xx_xx_xx____x__x_)
            {
                CompleteShutdown(isExit, closeBrains);
                return;
            }
            _x__xxxxx__xx____x_xx_x = true;
            if (saveBrainState && _xxxxxxx_x___xxxxx____x_.__x_x_xxx____xx___x != null)
            {
                // The current id is written to settings before the lookup, even if no matching
                // brain is found.
                ____x_x_xxxx_x_x_x______.___xxxxxx_xxx_xxx_xx_x__ = ___xx_xx_x_xx_xxxx_;
                // The first brain that has the current id and whose boolean flag is true is taken,
                // and any others are ignored.
                _x__x__x_x__xxxx_x___x__._x_xx_xxx_xx_x__xx_x_xx_ currentBrain = _xxxxxxx_x___xxxxx____x_.__x_x_xxx____xx___x.FirstOrDefault((_x__x__x_x__xxxx_x___x__._x_xx_xxx_xx_x__xx_x_xx_ brain) => brain._x__x__x_x__xx_____x__ == ___xx_xx_x_xx_xxxx_ && brain.____x___x___x___xx_x_xx);
                if (currentBrain != null)
                {
                    // A null status leaves the stored licence fields as they were, because
                    // GetLicenseStatus returns null on a null brain, on an exception or on an
                    // unsuccessful result.
                    _x____x___x__x__xx_xx__.__xxx_x_____x___x__xx_xx._xx_xxx__xxx___xx_xxxxxx status = GetLicenseStatus(currentBrain);
                    if (status != null)
                    {
                        ____x_x_xxxx_x_x_x______._x__xxx__xx___xx_x_ = status.LVer;
                        ____x_x_xxxx_x_x_x______.____xxx_____x_xx_xx_xx = status.LVUntil;
                        ____x_x_xxxx_x_x_x______.______xxxx__x___xx___xx = status.LHCheck;
                        ____x_x_xxxx_x_x_x______._x_xxx_x_x____xx_x_xxx_ = status.ServicesExpiration;
                        ____x_x_xxxx_x_x_x______.___xx_x_xxx_x__xx__x_ = status.AccountType;
                        ____x_x_xxxx_x_x_x______._xx_x_x_xx_x_x_xx__xxx = status.Message;
                    }
                }
            }
            if (clearCaches)
            {
                _xxx__xxxxx____x__xx___._xx_x_xxx__xx____xxxxxxx();
            }
            // This runs on every path that passes the guard, whether or not licence fields were
            // captured.
            __xx____x_x_xxx_x_x__xx_.___x__x_xxx__xx_x_x_xx(true);
            // Sync runs only when all three conditions hold: an exit, a sync request and the
            // static flag.
            if (isExit && syncOnExit && _x____x__x___x_xx__x___)
            {
                __xxx_xx___x__x_xx_xxx__._x_x____x__x_xx________x();
            }
            CompleteShutdown(isExit, closeBrains);
        }

        /// <summary>
        /// One flag is always reset to false, and a second is set to markExited, so a false
        /// argument also clears it. Brains are closed only on request.
        /// </summary>
        public static void CompleteShutdown(bool markExited, bool closeBrains)
        {
            ___xx_x_x_x__xxx_x_xxxx_._xx_x_x_x__xxx_x_xx_xxx<__x_x_x_x___xxxx_x____xx>()._xx_x_xx____x_x_xx_x_x__();
            ____x_x_xxxx_x_x_x______._xx___xx_x_x_x_xxxxx__xx = false;
            ____x_x_xxxx_x_x_x______._xxxx_xxxx__x_x__x_xx = markExited;
            if (closeBrains)
            {
                _xxxxxxx_x___xxxxx____x_.__xxx_xx_xx_______x___x_();
            }
        }

        /// <summary>
        /// Returns true without asking when the first check is false. Otherwise it shows a dialog
        /// with two options and returns true only when the returned choice equals the first option,
        /// so any other return value cancels the exit.
        /// </summary>
        public static bool ConfirmExit()
        {
            if (__x_xxxxx_xx__x_x_xxx_x._x__xxx___xx_xx___xxxx_())
            {
                string str = _xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(_xx__x_x_xxx_____x____("", "p©¬\u0093Þ}ËüË"), 0, false);
                string text = __x_xxxxx_xx__x_x_xxx_x._xx__x___x__xxxx();
                string title = _xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(_xx__x_x_xxx_____x____("", "Á\u0085Ã_ì"), 0, false);
                string message = string.Format(_xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(_xx__x_x_xxx_____x____("", "b\u001F\u000FHRöFºåpÛ*æà\u008B\u009Fä"), 0, false), text);
                string other = _xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(_xx__x_x_xxx_____x____("ÀüäãñË\u0082ðÛ¯«ªº", "Å×½'mnKÊ"), 0, false);
                if (__x___xxxx_x_x_x_x_x_x_x.__x_x______xxx_xxx_xx_x_(title, message, new string[] { str, other }) != str)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The two null-conditional calls run before confirmation, so they take effect even when
        /// the exit is then cancelled and false is returned.
        /// </summary>
        public static bool RequestExit(bool clearCaches, bool isExit, bool closeBrains, bool saveBrainState = true, bool syncOnExit = false)
        {
            _x_x_x_x___xxx__xxx____x?.__x___x_xxx__x_xxx_xxxx_();
            ___xxxxx_x__x_x_xxx_x__?.__xxx_____xxxx__xx_x__();
            if (!ConfirmExit())
            {
                return false;
            }
            __xx__x___x_x_x_xxxx_x_._x__xxx_x__xxxxxx__xxx_x();
            SaveState(clearCaches, isExit, closeBrains, saveBrainState, syncOnExit);
            // The extra banner text is added only when isExit is false, and it is empty on an
            // actual exit.
            string str = (isExit ? "" : _xx__x_x_xxx_____x____("\nWY\\#)t:\u000CI\u0015\u0005\u000Cêþ¿ºÉÉË\u0096É«ë°¼À\u0084\u0082\u009A\u008Fao2xNC", @"Ñ"));
            // The banner includes the entry assembly's version from
            // Assembly.GetEntryAssembly().GetName().Version.
            string text = _xx__x_x_xxx_____x____("t;{kÒÌ÷Û«ÛéýößåÚ.", @"ŒÀŸájŸ") + $"{Assembly.GetEntryAssembly().GetName().Version}" + _xx__x_x_xxx_____x____("R", "Ô²¾5¢·©\u0004Íw") + str + _xx__x_x_xxx_____x____("S\ràû¯åèÇÈ×Ê³¡»¹°\u009AÊ\u0092\u0094otkq2", "`\u0001ªg9ð\u000BÀÒ»Ü\u0014");
            StringBuilder stringBuilder = new StringBuilder();
            // One copy of the piece is appended per character of the banner, so a banner of 20
            // characters gives 20 copies, keeping the line below it as long as the banner.
            for (int i = 0; i < text.Length; i++)
            {
                stringBuilder.Append(_xx__x_x_xxx_____x____("D", "Æe\u001B ~"));
            }
            _x___xx__xx_x__xx___xx_._x_xxxx_____xx_xxxx_xx_(__xxx__x____xxxx_x_x_xx._x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(_xx__x_x_xxx_____x____("D", "") + text + _xx__x_x_xxx_____x____("'", "\u000B1á\u000Fïd") + stringBuilder.ToString() + _xx__x_x_xxx_____x____("\u000C\u0007\u001E", "`·&Ç:»"), Array.Empty<object>()), 566);
            // Application.Exit is called whatever isExit is, because isExit only changes the
            // banner, the sync check and the value passed to CompleteShutdown.
            Application.Exit();
            return true;
        }

        public static bool IsExiting { get; private set; }

        /// <summary>
        /// Falls back to ProLocal whenever GetLicenseStatus returns null.
        /// </summary>
        public static _x____x___x__x__xx_xx__.__x_x_x__x_x___x__x__xx_ GetAccountType(_x__x__x_x__xxxx_x___x__._x_xx_xxx_xx_x__xx_x_xx_ brainInfo)
        {
            return GetLicenseStatus(brainInfo)?.AccountType ?? _x____x___x__x__xx_xx__.__x_x_x__x_x___x__x__xx_.ProLocal;
        }

        /// <summary>
        /// Looks up the brain by its id and returns the item only when the result's check succeeds.
        /// Exceptions are logged with the brain id and the full exception text rather than passed
        /// on, and null is returned for them.
        /// </summary>
        private static _x____x___x__x__xx_xx__.__xxx_x_____x___x__xx_xx._xx_xxx__xxx___xx_xxxxxx GetLicenseStatus(_x__x__x_x__xxxx_x___x__._x_xx_xxx_xx_x__xx_x_xx_ brainInfo)
        {
            if (brainInfo == null)
            {
                return null;
            }
            try
            {
                __x_xxx__x_x__xxx___xxxx.__x__x_x__xxxxxxx_xx_xx<_x____x___x__x__xx_xx__.__xxx_x_____x___x__xx_xx._xx_xxx__xxx___xx_xxxxxx> result = _xxxxxxx_x___xxxxx____x_._x_x____xx_xx__x__xx_xxx(brainInfo._x__x__x_x__xx_____x__)._x_x_xxx__xx___x___xx__(_x__x_____xxx_x____xxx_.____xx___xxxx_x_x_x_xx_);
                if (result._xx_x_xxxx__x_x_xxx_x__())
                {
                    return result.Item;
                }
            }
            catch (Exception arg)
            {
                _x___xx__xx_x__xx___xx_.__xxx__xx_x____xx__x_xx(__xxx__x____xxxx_x_x_xx._x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(_xx__x_x_xxx_____x____("{=/6*\u0015\u0001\0\u0018]çêçþÈÓ\u008EÂÔª¦´ø«\u0094\u0094\u009D\u0095d*ew?S]PZ6,p6=\u0006\u0003\u0006\u0014õ¨æøûË\u008BÔÖ²ç»¦¹\u0091Ê¸¼ ", @"º") + $"{brainInfo._x__x__x_x__xx_____x__}" + _xx__x_x_xxx_____x____("ðñ", "ýù^tuB\u0090") + $"{arg}", Array.Empty<object>()), 604);
            }
            return null;
        }

        /// <summary>
        /// The status query runs even when applyStatus is false, but its result is only applied
        /// when applyStatus is true and the result's check succeeds. Exceptions are logged with the
        /// brain id and not rethrown.
        /// </summary>
        public static void RefreshLicenseStatus(_x__x__x_x__xxxx_x___x__._x_xx_xxx_xx_x__xx_x_xx_ brainInfo, bool showMessages = false, bool applyStatus = false)
        {
            try
            {
                __x_xxx__x_x__xxx___xxxx.__x__x_x__xxxxxxx_xx_xx<_x____x___x__x__xx_xx__.__xxx_x_____x___x__xx_xx._xx_xxx__xxx___xx_xxxxxx> result = _xxxxxxx_x___xxxxx____x_._x_x____xx_xx__x__xx_xxx(brainInfo._x__x__x_x__xx_____x__)._x_x_xxx__xx___x___xx__(_x__x_____xxx_x____xxx_.____xx___xxxx_x_x_x_xx_);
                if (applyStatus && result._xx_x_xxxx__x_x_xxx_x__())
                {
                    __x_x_x_x___x_xxx___xxx.__xxxx__x___xx___xx(result.Item, brainInfo._x____x_xxx___xx_xx__x_, showMessages);
                }
            }
            catch (Exception arg)
            {
                _x___xx__xx_x__xx___xx_.__xxx__xx_x____xx__x_xx(__xxx__x____xxxx_x_x_xx._x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(_xx__x_x_xxx_____x____("Ýæà", "ZQ\\F¿úÊçx\u0084Wø'") + $"{brainInfo._x__x__x_x__xx_____x__}" + _xx__x_x_xxx_____x____("{h", "\u0006³X/Æl|è@¦ò") + $"{arg}", Array.Empty<object>()), 625);
            }
        }
    }
}
