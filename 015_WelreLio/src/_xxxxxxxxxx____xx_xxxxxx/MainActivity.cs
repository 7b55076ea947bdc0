/*
 * Runs the whole desktop startup sequence from one async method, LaunchAsync, on the partial
 * MainActivity class. It logs a version banner and stores resolved services in static fields, then
 * checks the search index and the stored versions, either of which can stop the launch early. Next
 * it records launch-state flags, shows a splash window, loads and checks entries, verifies the
 * lock file, and chooses the selected entry by account kind. Last it schedules delayed callbacks
 * and background tasks. Later steps read the fields filled at the start, so the order of steps
 * matters, and any exception thrown directly in the body goes to one final handler.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using TextFormat = WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x._x____xx__x_xx_x_xx___xx;
using Strings = WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x;
using BrainEntry = WelreLio._x_x___x_xx_xx_xx______x._xx_x___x_xxxx__xx_x__x.___x_xx_xxxx__x_x_xx_;
using RuntimeFlags = WelreLio.____xx__x__x__x__x._x_______x________x___;
using AccountKind = WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.______xx_xxxx__xx____x;

namespace WelreLio._xxxxxxxxxx____xx_xxxxxx
{
    public partial class MainActivity : WelreLio.Core.IAllowProProvider
    {
        /// <summary>
        /// The resolver is used both in the body and inside lambdas that run later, so it must stay
        /// usable after this method returns. onStarted is optional because it is invoked with a
        /// null-conditional call. It fires after the delayed background task is started but without
        /// waiting for it.
        /// </summary>
        public static async Task LaunchAsync(___x___x____x____xxxx_x app, WelreLio.Core.IDependencyResolver resolver, Action onStarted)
        {
            // The banner is the entry assembly's version number between two fixed pieces of text,
            // so its length changes with the version string.
            string versionBanner = __x__x____xxxxxxxx_xx__("", "") + $"{Assembly.GetEntryAssembly().GetName().Version}" + __x__x____xxxxxxxx_xx__("¿\u0085", "oâ%(\u000FÆ");
            var bannerBar = new System.Text.StringBuilder();
            // One fixed piece is appended per character of the banner, so the bar grows with the
            // banner. For example, a banner of 20 characters gets 20 pieces above and below it.
            for (int i = 0; i < versionBanner.Length; i++)
            {
                bannerBar.Append(__x__x____xxxxxxxx_xx__("á", "\u0006\n\u0008ª"));
            }
            // The banner is logged between two copies of the same bar. The numeric last argument
            // is passed as given here and in each later logging call.
            _x__x__x_xx_x_x_x___x_xx._xx_xxx_xxx__x__xx____x(TextFormat.__xxx__xxx_xx______xx__(__x__x____xxxxxxxx_xx__("·ÎÁ", "") + bannerBar.ToString() + __x__x____xxxxxxxx_xx__("Z", "") + versionBanner + __x__x____xxxxxxxx_xx__("ÿ", "\u0002ü¼:äùï") + bannerBar.ToString() + __x__x____xxxxxxxx_xx__("i", ""), Array.Empty<object>()), 669);
            // These four locals are overwritten from the settings object before they are read.
            // Their initial values only give them a definite assignment.
            bool launchStartedBefore = false;
            bool launchCompletedBefore = true;
            bool storedOption = true;
            int storedCount = 0;
            // Declared outside the try so that callbacks scheduled later can capture it. It stays
            // null until the splash window is created.
            __xxx__x__xx_xx__xx__ splashWindow = null;
            bool openWelcome = false;
            try
            {
                // Every service the rest of startup and the event handlers use is stored here
                // first. This block must run before any later step that reads these fields.
                _x_xxxxxx_x__x___xxx_xxx = app;
                ___xx_x__xxxx__x___x_xxx = resolver._xx____x_x____xx___xxxx_<INativeDesktopUtilities>();
                __x____x__x_xx_xxx_x_x_x = resolver._xx____x_x____xx___xxxx_<WelreLio.____xx__x__x__x__x._xx_x__x_xxx_xx_xxx_.__xx_x__xxx_x_xx__x__xx_>();
                __xx_xx__xx_xx_xxx___ = resolver._xx____x_x____xx___xxxx_<WelreLio._x_x___x_xx_xx_xx______x._xxx__x_x_xx_x_xx__xxx_x>();
                _x_xxxxx_xx_xx___xx____ = resolver._xx____x_x____xx___xxxx_<WelreLio._xxxxxxxxxx____xx_xxxxxx._xxxxx_xx__xxxxxx_xxx.____x________x_x_xxx__xx>();
                _x__xx_x_xxx_x_x_xxx_xxx = resolver._xx____x_x____xx___xxxx_<____xxxx__x_xx_x_xxxxx__>();
                // Built from a value on a freshly resolved RuntimeFlags instance. The same type is
                // resolved again a few statements below and stored in a field.
                __x___x_xx_xxxx_xxx_x_ = new WelreLio.____xx__x__x__x__x.______x___x___xx______(resolver._xx____x_x____xx___xxxx_<RuntimeFlags>().____x_x_xxx__x__x_xxx___);
                _xxx_xxxxx__xxx_xx_ = resolver._xx____x_x____xx___xxxx_<WelreLio.Client.IClientLogic>();
                ___xx__xx__xx__x_x_xxx_ = new _x___xx_x___xxxx_x___xxx();
                _____xx_x__x_x___xx_____ = new __x__x_xxxx_x___x_xxxx__();
                _x___x_x__xxx_x_x_x_ = resolver._xx____x_x____xx___xxxx_<WelreLio.Client.ClientSync.IClientSyncOrchestrator>();
                _xxx_xxxxxx_xxx_x_x___xx = resolver._xx____x_x____xx___xxxx_<___xx___x_xx_x_x_x_x_x_>();
                ___x_xx_x__x_xx_xx__xxx = resolver._xx____x_x____xx___xxxx_<WelreLio._x_x___x_xx_xx_xx______x.___x__xxx_x____x__>();
                _xx__x_xxx__xx__xx___x = resolver._xx____x_x____xx___xxxx_<WelreLio.____xx__x__x__x__x._x_xx___x_x_xx__xx__x__>();
                __x_x_xxxx_x_xx___x_x___ = new __x_x_x_x_____x_____xxxx();
                _x_x___x___xxxx_x__xx_x = new _x___xxxxx__xxx__xxx_x();
                ___x__xxxxxx__x_xxx__x = new ____xx___xxx__x__x__x_xx();
                _xxxx__x_x_xxx__x_xx_x__ = resolver._xx____x_x____xx___xxxx_<WelreLio._x_x___x_xx_xx_xx______x._xxx______xxx_x_xx_x>();
                _x_xxx_x_x___xxx_x__xx_x = resolver._xx____x_x____xx___xxxx_<WelreLio._x_x___x_xx_xx_xx______x._x_____xxx______xx____x>();
                _x__x_xxx__x__x_xxxx__ = resolver._xx____x_x____xx___xxxx_<WelreLio.____xx__x__x__x__x._xxx___x__xxxxxx_xx__x__>();
                ___x____xxxx_xx_xx__x_x = resolver._xx____x_x____xx___xxxx_<WelreLio._x_x___x_xx_xx_xx______x._______x_x___x_xxxx_xxxx>();
                __x__________xxx_xxx__ = resolver._xx____x_x____xx___xxxx_<RuntimeFlags>();
                // The same handler is attached to two events of this service. Handlers are added
                // with +=, so they pile up if LaunchAsync runs more than once.
                _xx__x_xxx__xx__xx___x.___xx__xx__x_xx____xx_ += ___x____xxx____x__x____x;
                _xx__x_xxx__xx__xx___x._x__xxxxx__xx___x_xx____ += ___x____xxx____x__x____x;
                _x___x_x__xxx_x_x_x_.__x___xx__x_______x___xx += _xx___xx_xx_xxx_xx_x_;
                // Any exception during search setup, including a failed date parse below, is
                // caught by this inner catch. That catch ends the launch through the exit path.
                try
                {
                    _x_x__xxxx_x_______x_xx = resolver._xx____x_x____xx___xxxx_<WelreLio._xxxx_x_xx__xxx_xx__xx_x.__xxxxxxx__xx_x___x_xx__>();
                    _xx__xx__x_x_xxxxx_x_ = resolver._xx____x_x____xx___xxxx_<WelreLio._xxxx_x_xx__xxx_xx__xx_x.ISearcher>();
                    var searchWatcher = resolver._xx____x_x____xx___xxxx_<WelreLio._xxxx_x_xx__xxx_xx__xx_x.__x__x___xx_x__xxx_xx_>();
                    // The watcher is handed to the searcher before the awaited check, so the check
                    // runs with the watcher attached.
                    _xx__xx__x_x_xxxxx_x_._x__x_xx_xx_xxx_x_x__x_x(searchWatcher);
                    // The user is asked about the index only when this awaited check returns true.
                    if (await _xx__xx__x_x_xxxxx_x_._x__x__xxx_xx_x_xx_xxxxx())
                    {
                        // The label is kept in a local because the dialog returns the chosen
                        // button's text, which is compared with this string to see which button
                        // was picked.
                        string upgradeChoice = Strings.GetText(__x__x____xxxxxxxx_xx__("", "»ki»k"), 0, false);
                        if (_xx__x_xxx__xx__xx___x.__x_x_xxx_xxxx_xx___xx_x(Strings.GetText(__x__x____xxxxxxxx_xx__("\\RUAG\u0012\0%#**\u0016\u0019=\u0015æìè", "\\©EÍøeñN\u0017"), 0, false), Strings.GetText(__x__x____xxxxxxxx_xx__("ú´¿»©Ìª\u009F\u0085\u008Cs}`RLMUO", ""), 1, false), new string[] { upgradeChoice, Strings.GetText(__x__x____xxxxxxxx_xx__("", "þ\u0091ä]\u0014äMÖ¨~"), 0, false) }) == upgradeChoice)
                        {
                            // The search returns candidate index paths. The loop keeps the first
                            // path whose async check returns true, and break stops it there, so
                            // later paths are never checked once one passes.
                            List<string> indexPaths = await _xx__xx__x_x_xxxxx_x_._x_xxx__xxxx_xxx_x_x__x(true);
                            string validIndexPath = "";
                            foreach (string path in indexPaths)
                            {
                                if (await _xx__xx__x_x_xxxxx_x_.____x_xxx_x___xx__x___x(path))
                                {
                                    validIndexPath = path;
                                    break;
                                }
                            }
                            // An empty result means no candidate passed the check, and the user is
                            // offered a reset instead.
                            if (!string.IsNullOrEmpty(validIndexPath))
                            {
                                // The file name of the chosen path is parsed as a date in an exact
                                // format using the invariant culture. A name that does not fit
                                // throws FormatException, which reaches the inner catch and ends
                                // startup.
                                DateTime indexDate = DateTime.ParseExact(Path.GetFileName(validIndexPath), __x__x____xxxxxxxx_xx__("\u0083{pi:Sh\u0001W^l\0\u0007{0\t", "fRèY÷t"), CultureInfo.InvariantCulture);
                                _xx__x_xxx__xx__xx___x.__x__xxxxxxx_xxx_xx_x_xx(Strings.GetText(__x__x____xxxxxxxx_xx__("", "_½õg\u0096²p"), 0, false), string.Format(Strings.GetText(__x__x____xxxxxxxx_xx__("", ""), 1, false), indexDate));
                            }
                            else
                            {
                                // The reset is offered only when no valid index path was found.
                                // Declining it, like confirming it, lets startup go on.
                                string resetChoice = Strings.GetText(__x__x____xxxxxxxx_xx__("ø´¼»¹³Ê¹\u0097\u008Ad|", "«\u0097.I\u0007UÌ{²"), 0, false);
                                if (_xx__x_xxx__xx__xx___x.__x_x_xxx_xxxx_xx___xx_x(Strings.GetText(__x__x____xxxxxxxx_xx__("", ""), 0, false), Strings.GetText(__x__x____xxxxxxxx_xx__("\u0094ª\u00AD\u0089\u009FÚ²mnt`MCN[M';)\u0011?\u000C\0\u0016\u001E", "3\u0091;Ñ;µ\u008FýµÀÏØ¸"), 1, false), new string[] { resetChoice, Strings.GetText(__x__x____xxxxxxxx_xx__("ÍãéÐÄÜ\u0097\u0089\u00A0\u00A0º®\u0086", "pcÅõp¤ÄØ4Õ¶"), 0, false) }) == resetChoice)
                                {
                                    // The index directory is deleted recursively only if it
                                    // exists, then the exit path is called. No return follows, so
                                    // execution carries on to the version checks.
                                    string indexDirectory = await _xx__xx__x_x_xxxxx_x_.__x__x_x_x__xxx__xx_x_x();
                                    if (Directory.Exists(indexDirectory))
                                    {
                                        Directory.Delete(indexDirectory, true);
                                    }
                                    _x_x_x___xxx_x___x___x(false, true, false, false, false);
                                }
                            }
                        }
                    }
                }
                catch (Exception searchError)
                {
                    // The full exception text is logged before the user sees the message. The
                    // launch then stops through the exit path.
                    _x__x__x_xx_x_x_x___x_xx._xxxx________x_x_xxxxxx_(TextFormat.__xxx__xxx_xx______xx__(__x__x____xxxxxxxx_xx__("\u0080¬½·\u0087\u008DÐ\u0083\u0091&dzrV@Q[W?)s)\u0004\t\u001D\u0015\u0015ª«×áÃÂÞÁÕ¬¤ëø", "") + $"{searchError}", Array.Empty<object>()), 744);
                    _xx__x_xxx__xx__xx___x.__x__xxxxxxx_xxx_xx_x_xx(Strings.GetText(__x__x____xxxxxxxx_xx__("²\u008Ctbf5dHY[[!\u0018<\u0013\u000F\u0001\u001B\u001F\u001CèâèüéÉÊÐÄ¦¸", "X=Ý\u0084DJ9IB9"), 0, false), Strings.GetText(__x__x____xxxxxxxx_xx__("", ""), 1, false));
                    _x_x_x___xxx_x___x___x(false, true, false, false, false);
                    return;
                }
                // If the stored text does not parse, TryParse leaves latestVersion null and the
                // newer-version check is skipped. Because Version compares undefined parts as
                // lower, a stored "2.1" counts as older than a running 2.1.0.0.
                Version.TryParse(_x__xx_x_xxx_x_x_xxx_xxx._xx_x___x_xxx__x__xxx_, out Version latestVersion);
                Version currentVersion = Assembly.GetEntryAssembly().GetName().Version;
                if (latestVersion != null && latestVersion > currentVersion)
                {
                    _x__x__x_xx_x_x_x___x_xx._xxxx________x_x_xxxxxx_(TextFormat.__xxx__xxx_xx______xx__(__x__x____xxxxxxxx_xx__("LdkN@SVJ,#=z\u0008\u001BO\u0018\u0012ð«áíÁÕÚÜÒ¤äñ\u0095¶\u0088Í\u0082\u009Eqyxwq\u0006KFT/i=2*\u0004L\u0017\u001Bõéí÷îÁ\u0091\u0092", "Y\u0085\u0089¤Ðuvè") + $"{latestVersion}" + __x__x____xxxxxxxx_xx__("", ".^©£¿â") + $"{currentVersion}", Array.Empty<object>()), 753);
                    _xx__x_xxx__xx__xx___x.__x_x_xxx_xxxx_xx___xx_x(Strings.GetText(__x__x____xxxxxxxx_xx__("", ""), new string[] { latestVersion.ToString() }), Strings.GetText(__x__x____xxxxxxxx_xx__("PnQEC\u0016r/#=6\u0017\u0004&\u0012\u000CöåüôóÍÞÃÔ¶®¶", ""), 1, new string[] { currentVersion.ToString(), latestVersion.ToString() }), new string[] { Strings.GetText(__x__x____xxxxxxxx_xx__("", "Ý\u0007¢\u000E"), 0, false) });
                    _x_x_x___xxx_x___x___x(false, true, false, false, false);
                    return;
                }
                // The stored value is replaced only after the comparison above has read the old
                // one.
                _x__xx_x_xxx_x_x_xxx_xxx._xx_x___x_xxx__x__xxx_ = ___xx_____x__xxxx_x_xx_x.ToString();
                // The previous version is read and cleared before the prompt, whatever the user
                // answers. The prompt therefore appears at most once for a given recorded value.
                Version previousVersion = _x__xx_x_xxx_x_x_xxx_xxx._xx_xx_x__xx_x_xx_x_x__;
                _x__xx_x_xxx_x_x_xxx_xxx._xx_xx_x__xx_x_xx_x_x__ = null;
                // The prompt needs a recorded previous version that differs from the running one.
                // A null or equal value skips it.
                if (previousVersion != null && previousVersion != currentVersion)
                {
                    _x__x__x_xx_x_x_x___x_xx._xxxx________x_x_xxxxxx_(TextFormat.__xxx__xxx_xx______xx__(__x__x____xxxxxxxx_xx__("ÔìÓÆØÛÞ²¤»µÂ\u009E\u0091\u0084Þlxgo\u0002\\@S_1)7z\u0003\u001D\u001BV\u0019ííôüÒÂÀÁ\u009Cµ¯£«¶\u0089\u0083Ô\u009Ff~t{kCI\u0014N2&>w,\0\u001F\u0007\u001Bóü¡¶ÑÅØÆ\u0099¶¢¼¦µ\u008C\u0084Ñ\u008DpcoayG\nEW\u0005f", "") + $"{previousVersion}" + __x__x____xxxxxxxx_xx__("óÄ¨\u0087\u008Bsmab=RN@J)( o|", "_\u0015æ\u0082É4") + $"{currentVersion}", Array.Empty<object>()), 764);
                    string reinstallChoice = Strings.GetText(__x__x____xxxxxxxx_xx__("", ""), 0, false);
                    if (_xx__x_xxx__xx__xx___x.__x_x_xxx_xxxx_xx___xx_x(Strings.GetText(__x__x____xxxxxxxx_xx__("¯\u0083\u008Aou S}JFT\\k)\u0018$?\u0003\u001D\u0015#\u0011ËéäÌÄÚÜßÒª", "{ð#[\u0004e("), 0, false), Strings.GetText(__x__x____xxxxxxxx_xx__("", "a\u0082Á(Y\u008F,I"), 1, false), new string[] { reinstallChoice, Strings.GetText(__x__x____xxxxxxxx_xx__("vN6=?9p&\r\u001D\u0019ää", "¤Ég^.É¾]\rë"), 0, false) }) == reinstallChoice)
                    {
                        // The work is queued on the UI thread, and the method returns right away.
                        // The queued work picks one of two texts by a RuntimeFlags flag, appends
                        // the previous version, and passes the result on with true before calling
                        // the exit path.
                        Xwt.Application.ExecuteOnApplicationThread(() =>
                        {
                            if (RuntimeFlags._____xxx___x_______xx___)
                            {
                                _x__xxx_x_x__xxxx__xxx__._____xxx_xxx_xx___x___xx(__x__x____xxxxxxxx_xx__("mxgjR\u0012\0\u0019I,.0+\u0001\u000E\0[\u001Fìç¾üðÑÃØÔ£\u00ADýº¿\u0086Á\u0086\u008Afhdr!S\u0011", "") + previousVersion.ToString(), true);
                            }
                            else
                            {
                                _x__xxx_x_x__xxxx__xxx__._____xxx_xxx_xx___x___xx(__x__x____xxxxxxxx_xx__("T7>!+eIB\0\u0013çëâö÷Ë\u0082ÐÕ¬ç«¹ª\u008A\u0087\u009D\u0098e%x\u007Fs@DEJm2>1=\u0017\u000FN\u000EB", "Õlê\u000F!Ìôé\u0016") + previousVersion.ToString(), true);
                            }
                            _x_x_x___xxx_x___x___x(false, true, false, false, false);
                        }, true);
                        return;
                    }
                }
                // The stored value is copied to another service only when one is recorded. It is
                // logged as a format argument.
                if (_x__xx_x_xxx_x_x_xxx_xxx._xx_x_x_x_xxx_x_xx_ != null)
                {
                    _x__x_xxx__x__x_xxxx__._x_xx__x_xx__x__x_x___x = _x__xx_x_xxx_x_x_xxx_xxx._xx_x_x_x_xxx_x_xx_;
                    _x__x__x_xx_x_x_x___x_xx._xx_x___xx__xxx____x(TextFormat.__xxx__xxx_xx______xx__(__x__x____xxxxxxxx_xx__("\u000C><\n\u000C\u0017\u001D\u00A0ðáç÷ÊÄÖ\u0098Û¯¿±¸\u0096\u0086\u0082\u008EÞrb4@Y\u0019Mj", ""), new object[] { _x__xx_x_xxx_x_x_xxx_xxx._xx_x_x_x_xxx_x_xx_ }), 782);
                }
                // Filled from the desktop utilities before it is logged below and used in the
                // later message.
                _x__xxx_x_x__xxxx__xxx__.__x__xx__xxxx_x_x_xx__x = ___xx_x__xxxx__x___x_xxx.______x_x___x_xx__xxx__();
                // The flag chooses between two label texts that prefix the logged value.
                string buildLabel = RuntimeFlags._x_x_xx_xxxx___x_x____xx ? __x__x____xxxxxxxx_xx__("", "0Lw]\u0001\r23ù\u0007") : __x__x____xxxxxxxx_xx__("\u0090do\\I", "õBãáù¸ûÛ¶u\u009C");
                _x__x__x_xx_x_x_x___x_xx._xx_xxx_xxx__x__xx____x(TextFormat.__xxx__xxx_xx______xx__(buildLabel + __x__x____xxxxxxxx_xx__("\u001Dik", "n\u0090ãZ5èx]") + _x__xxx_x_x__xxxx__xxx__.__x__xx__xxxx_x_x_xx__x, Array.Empty<object>()), 788);
                _x__x__x_xx_x_x_x___x_xx._xx_xxx_xxx__x__xx____x(TextFormat.__xxx__xxx_xx______xx__(__x__x____xxxxxxxx_xx__("ó£»´\u00A0¿\u0097\u0089Ó\u0088ggtrlLBT\u001A%!<7?\u0008\u000E\u0016C\u00A0", "\u0086\u0082×ÚñOAl") + $"{_x__xx_x_xxx_x_x_xxx_xxx.__x___x_x_x_xxx___xx__x_}", Array.Empty<object>()), 789);
                // When this flag is set, the user is shown a message with the value from above,
                // and the same value is logged between two fixed texts.
                if (__x__________xxx_xxx__._x___xx_xx_xxx___x_x__xx)
                {
                    _xx__x_xxx__xx__xx___x.__x__xxxxxxx_xxx_xx_x_xx(Strings.GetText(__x__x____xxxxxxxx_xx__("C\u007FftP\u0007eYM0<#5\u0013\u001C\n\u00122ôîàøÔÎÀÒïº¹¥½²", "ÞA\u001AË\u0006"), 0, false), Strings.GetText(__x__x____xxxxxxxx_xx__("", "\u008D°0ZslòÂÌ\u0092-"), 1, new string[] { _x__xxx_x_x__xxxx__xxx__.__x__xx__xxxx_x_x_xx__x }));
                    _x__x__x_xx_x_x_x___x_xx._xx_x___xx__xxx____x(TextFormat.__xxx__xxx_xx______xx__(__x__x____xxxxxxxx_xx__("ìçÞÑ) ;25\u000C\u0007\u001E\u0011hcz}tOFYP«¢¥¼·\u008E\u0081\u0098\u0093êíäÿöÉÀÛòUI]@Lseclz\u0002m\u001B\u000B';1#7ËË³Éøûûóðä\u008F\u0097\u008D¥¤º°¸\u000E", "\u0018ÔÏ*Î\u000C\u008A") + _x__xxx_x_x__xxxx__xxx__.__x__xx__xxxx_x_x_xx__x + __x__x____xxxxxxxx_xx__("¿\u0096éàûòõÌÇÞÑ) ;25\u000C\u0007\u001E\u0011hcz}tOFYP«¢¥¼·\u008E\u0081\u0098\u0093Ê", "\u0018ú¡\u0001Ø5»³B"), Array.Empty<object>()), 793);
                }
                // Logs a note only when the flag and the desktop-utility check are both true.
                if (RuntimeFlags._x_x_xx_xxxx___x_x____xx && ___xx_x__xxxx__x___x_xxx.__x___xx_xx_xx_______x())
                {
                    _x__x__x_xx_x_x_x___x_xx._xx_xxx_xxx__x__xx____x(TextFormat.__xxx__xxx_xx______xx__(__x__x____xxxxxxxx_xx__("XF^T[K#)t(\u0016\u0008\u0002\u0003\u000Bõ¬òé\u0081ÉËÛÔª¢¡\u00AD\u0092\u0086\u009A\u009A\u008E*+[~NH\\\\R$d", "0¤\u0002E&?ùôS\u0015"), Array.Empty<object>()), 798);
                }
                // The user directory is computed once here for the checks that follow. Later steps
                // call the same method again instead of reusing this local.
                string userDirectory = __x_____xx_xx_x_________();
                _x__x__x_xx_x_x_x___x_xx._xx_xxx_xxx__x__xx____x(TextFormat.__xxx__xxx_xx______xx__(__x__x____xxxxxxxx_xx__("", "") + userDirectory, Array.Empty<object>()), 803);
                // When the native client utility returns true for the user directory, only a log
                // entry is written and startup continues.
                if (_x_xxxxxx_x__x___xxx_xxx.__xxx_x____xxxxxx__x_xxx<WelreLio._x_x___x_xx_xx_xx______x.INativeClientUtilities>().___xxx_x_x_xxxxxxx____x_(userDirectory))
                {
                    _x__x__x_xx_x_x_x___x_xx._xx_x___xx__xxx____x(TextFormat.__xxx__xxx_xx______xx__(__x__x____xxxxxxxx_xx__("", "#Or+Ø«") + userDirectory + __x__x____xxxxxxxx_xx__("", ""), Array.Empty<object>()), 805);
                }
                // These two calls run only under the same flag that chose the build label, and the
                // second receives the stored setting.
                if (RuntimeFlags._x_x_xx_xxxx___x_x____xx)
                {
                    _xx_xxxx__x_____xx_x__x._xxx___xxx__x_____xx_xx();
                    ___xx_x__xxxx__x___x_xxx.__x____x_x_x__xxxx___x__(_x__xx_x_xxx_x_x_xxx_xxx.__x___x_x_x_xxx___xx__x_);
                }
                // The field starts from the stored setting. It is forced to true when a second
                // stored setting and a desktop check both hold.
                _xx_____________xxxx_x_x = _x__xx_x_xxx_x_x_xxx_xxx._xxxxx_x_____xx__x___xxx;
                if (_x__xx_x_xxx_x_x_xxx_xxx.__x_xx__x___x_x___x_xx__ && ___xx_x__xxxx__x___x_xxx._____xx________x__xxx_x())
                {
                    _xx_____________xxxx_x_x = true;
                }
                // Either the desktop check or the field set above triggers the two calls that
                // follow.
                if (___xx_x__xxxx__x___x_xxx.__xx___xx___x_x_xxx_x_() || _xx_____________xxxx_x_x)
                {
                    _xx_xxxx__x_____xx_x__x._x_xx_xx__xx_x___xx___();
                    WelreLio._x_x___x_xx_xx_xx______x._xxxx_xx_x___xxxx___x.___x_x_x_______xx_xx____.__x_x_xxxxxx___x_xxxx_xx();
                }
                // The launch-state values are copied into locals before being overwritten. The
                // notice decision further down needs the previous run's values.
                _x_xx__xx__xxx__x__xx_xx = _x__xx_x_xxx_x_x_xxx_xxx._xxxxx______xx_x_xxx_x_;
                launchStartedBefore = _x__xx_x_xxx_x_x_xxx_xxx.___xxx_x_xx_xx_xx__x____;
                launchCompletedBefore = _x__xx_x_xxx_x_x_xxx_xxx._xxx_xx____x_x__xx_;
                storedOption = _x__xx_x_xxx_x_x_xxx_xxx.__x___xxxxx_xxxxx_x__xx_;
                storedCount = _x__xx_x_xxx_x_x_xxx_xxx.____x_xxx_x_xx__xx_x__;
                // Started is set to true and completed to false here. A delayed callback later
                // sets completed back to true, so if the process ends before that, the next launch
                // reads started true and completed false.
                _x__xx_x_xxx_x_x_xxx_xxx.___xxx_x_xx_xx_xx__x____ = true;
                _x__xx_x_xxx_x_x_xxx_xxx._xxx_xx____x_x__xx_ = false;
                _x__x__x_xx_x_x_x___x_xx._xx_xxx_xxx__x__xx____x(TextFormat.__xxx__xxx_xx______xx__(__x__x____xxxxxxxx_xx__("ÙýÉØÀÿ«¨¼¸¹", "°÷f\u0089îDql\u0016"), Array.Empty<object>()), 832);
                // The same resolved service decides the splash caption. The negated value is
                // passed as the splash window's last argument.
                bool isSpecialMode = resolver._xx____x_x____xx___xxxx_<WelreLio._x_x___x_xx_xx_xx______x._x___xxx_xxx_x__x_x____._xx_xxxxxx___xxx__xxx___>()._xx__xx_x_xxxx_x_______x();
                string splashCaption = isSpecialMode ? Strings.GetText(__x__x____xxxxxxxx_xx__("InajA@K\u001Bn6$?11\u0001 \u001D\u001CðèäþñË", "õ03ª\u001Fz\u0018"), 0, false) : Strings.GetText(__x__x____xxxxxxxx_xx__("", ""), 0, false);
                splashWindow = new __xxx__x__xx_xx__xx__(__x___x_xxxx__xxx___x_xx, _x__xx_x_xxx_x_x_xxx_xxx.__xx_xx______xx__x___xx, true, splashCaption, !isSpecialMode);
                splashWindow.Show();
                _x__x__x_xx_x_x_x___x_xx._xx_xxx_xxx__x__xx____x(TextFormat.__xxx__xxx_xx______xx__(__x__x____xxxxxxxx_xx__("", "?rª\u0088´®~"), Array.Empty<object>()), 841);
                resolver._xx____x_x____xx___xxxx_<WelreLio._x_x___x_xx_xx_xx______x._x___xxx_xxx_x__x_x____._xx_xxxxxx___xxx__xxx___>().__xx_xx___x___xx_xxxx_();
                _x__x__x_xx_x_x_x___x_xx._xx_xxx_xxx__x__xx____x(TextFormat.__xxx__xxx_xx______xx__(__x__x____xxxxxxxx_xx__("", "_Ö5Õ\u0015Ö\u0092Ãø"), Array.Empty<object>()), 846);
                // When this check fails, startup ends through the exit path before any entries are
                // counted or loaded.
                if (!_xxx_xxxxx__xxx_xx_.______x_xxxxxx_xxxx_xxx_())
                {
                    _x_x_x___xxx_x___x___x(false, true, false, false, false);
                    return;
                }
                // The count is read before further loading. A count of zero later forces the
                // welcome screen.
                int brainCount = _xxx_xxxxx__xxx_xx_.___x___xxxx_x__x_xx_x();
                _x__x__x_xx_x_x_x___x_xx._xx_xxx_xxx__x__xx____x(TextFormat.__xxx__xxx_xx______xx__(__x__x____xxxxxxxx_xx__("", ""), Array.Empty<object>()), 855);
                _xxx_xxxxx__xxx_xx_._x___x______x__x__xx___();
                // The load runs on a worker thread while the UI thread awaits. A load exception is
                // logged and swallowed, so startup continues with whatever was loaded.
                await Task.Run(() =>
                {
                    _x__x__x_xx_x_x_x___x_xx._xx_xxx_xxx__x__xx____x(TextFormat.__xxx__xxx_xx______xx__(__x__x____xxxxxxxx_xx__("\\b|V_[W'g\u0003<;\u0011\u000B\u0005\u001D/çÿà©", "ì-;¹²\u00081\u0002f"), Array.Empty<object>()), 862);
                    try
                    {
                        resolver._xx____x_x____xx___xxxx_<WelreLio._x_x___x_xx_xx_xx______x._x___xxx_xxx_x__x_x____._xx_xxxxxx___xxx__xxx___>().____xxxx___xxxxx_____xx();
                    }
                    catch (Exception loadError)
                    {
                        _x__x__x_xx_x_x_x___x_xx._xxxx________x_x_xxxxxx_(TextFormat.__xxx__xxx_xx______xx__(__x__x____xxxxxxxx_xx__("8üè÷éÔÎÁÛ\u009C\u00A0«¤¿·\u0092Í\u0083\u0093jft8~RYQV2=999E\u0018\u001CZóýá¶ðÍÌÀØ´¨¼ïü", "é{v¡´\u008B") + $"{loadError}", Array.Empty<object>()), 866);
                    }
                });
                _x__x__x_xx_x_x_x___x_xx._xx_xxx_xxx__x__xx____x(TextFormat.__xxx__xxx_xx______xx__(__x__x____xxxxxxxx_xx__("@|FUKFT\0&8=1\u0012/\u0006\u001Aëçã", ""), Array.Empty<object>()), 870);
                _xxx_xxxxx__xxx_xx_._x_x_x_x__xx__xxx__xx();
                _x__x__x_xx_x_x_x___x_xx._xx_xxx_xxx__x__xx____x(TextFormat.__xxx__xxx_xx______xx__(__x__x____xxxxxxxx_xx__("", "ÎQ\u008F£ëÀè"), Array.Empty<object>()), 873);
                _x_xxx_xx_xx_x_x___x__x_._x_x__x_x__x_______();
                _x__x__x_xx_x_x_x___x_xx._xx_xxx_xxx__x__xx____x(TextFormat.__xxx__xxx_xx______xx__(__x__x____xxxxxxxx_xx__("[F^sY[\u0004?52\u000C-\u0011\u0003\u001FÁåáÿÂÜÀÄÔ¡¸", "û5\u009ELz\u001B\u009F"), Array.Empty<object>()), 876);
                // Items reported as unavailable after loading. An empty list skips this whole
                // block.
                List<string> unavailableItems = _xxx_xxxxx__xxx_xx_._xx___xxxxx_x_x__xxxx_();
                if (unavailableItems.Count > 0)
                {
                    _x__x__x_xx_x_x_x___x_xx._xx_xxx_xxx__x__xx____x(TextFormat.__xxx__xxx_xx______xx__(__x__x____xxxxxxxx_xx__("®\u0095\u0083¼giViC@^s_1-\u00173\u0013\r\u000C\u0002\u0012öâ÷ê\u0080ÁÁÀÒ§ê", "") + $"{unavailableItems.Count}" + __x__x____xxxxxxxx_xx__("\u0002KQS", ""), Array.Empty<object>()), 880);
                    splashWindow.__x__x___x_xx_x___xxxx_();
                    // A full match, such as 3 of 3 unavailable, asks the user to choose a folder
                    // or another action. A partial one, such as 1 of 3, only lists the unavailable
                    // names.
                    if (unavailableItems.Count == _xxx_xxxxx__xxx_xx_._xxx_x_x__xxx___x_x__xx.Count)
                    {
                        _x__x__x_xx_x_x_x___x_xx._xxxx________x_x_xxxxxx_(TextFormat.__xxx__xxx_xx______xx__(__x__x____xxxxxxxx_xx__("\r\u0012w8\u000C\0\u0016\t¡ëçóþÏ\u008BÁÌ\u00ADª¯§¥ÙÊ²\u0097ukj{;W\nWQQ\"m55\u001BI\u0006\u0016\u0012ìè³øÓÉÆØ\u0090\u00A0©ò¿\u0089\u008B\u008BÕ\u0095j+i)]\t\u000EtO(#??\u007F\u0012\u0005\u0011[÷úõå¾ÑÃ\u0093É¤¤ªµ©Ä\u009F\u009A\u009C!J}wtJX\u0012U/$/!5\u000C\u0004_VQ", "\u0003)ÖF"), new object[] { __x_____xx_xx_x_________() }), 887);
                        // The returned button text is compared with texts fetched again from
                        // Strings. If neither comparison matches, neither branch runs and startup
                        // continues.
                        string choice = _xx__x_xxx__xx__xx___x.__x_x_xxx_xxxx_xx___xx_x(Strings.GetText(__x__x____xxxxxxxx_xx__("þ±«¸¶¬\u00A0\u0082\u0098\u009FfxRpzEF\u001Ao+=<2", ""), 0, false), Strings.GetText(__x__x____xxxxxxxx_xx__("y0(99-#\u0003\u001F\u001EäúÌþøÇÀ\u009Cü®³§§¹¥\u0085\u009D\u009CeuC|oPC__", ""), new string[] { __x_____xx_xx_x_________() }), new string[] { Strings.GetText(__x__x____xxxxxxxx_xx__("", ""), 0, false), Strings.GetText(__x__x____xxxxxxxx_xx__("ÀûñþðÖêÜÖ¥\u00AD½\u0095µ\u0081\u0088\u0099×Rmcs~Pi@X))=\u00133\u000F\u000E\u0014\n", "Ýéý¼Uzþ\u0095°MÝÜ¢|:"), 0, false) });
                        if (choice == Strings.GetText(__x__x____xxxxxxxx_xx__("\u009D\u0094\u008C\u009D\u0095pL~t{C_wS'*;y\r\0\0\u0016\u0019õÊý÷ôÊØôÖ¬£«§", ""), 0, false))
                        {
                            var folderDialog = new Xwt.SelectFolderDialog(Strings.GetText(__x__x____xxxxxxxx_xx__("", "z]Y\u008Dº½ytÌ\\ïÑ÷½(\u0013ÒF¹"), 0, false));
                            // Cancelling the folder dialog returns from LaunchAsync without
                            // calling the exit path.
                            if (!folderDialog.Run(__x_xx____xxx_x__xx___x.__x__x_xx_xx______xx___x))
                            {
                                return;
                            }
                            // The chosen folder is awaited with true, and startup then continues
                            // with the steps below.
                            await __x____x__xx_x_x__xxxxx_(folderDialog.Folder, true);
                        }
                        else if (choice == Strings.GetText(__x__x____xxxxxxxx_xx__("ïÜ×¬©¡²ó¥\u009B\u0082\u0095hknbtKE\u001Ch5.:", "^ái\u0003»Y"), 0, false))
                        {
                            // This choice calls the exit path with a different set of flags from
                            // the other early exits, but startup still continues afterwards.
                            _x_x_x___xxx_x___x___x(true, true, true, true, false);
                        }
                    }
                    else
                    {
                        // The log passes the unavailable count and the total count as format
                        // arguments. The user sees the names joined by a fixed separator.
                        _x__x__x_xx_x_x_x___x_xx._xxxx________x_x_xxxxxx_(TextFormat.__xxx__xxx_xx______xx__(__x__x____xxxxxxxx_xx__("ÄÅ®óõÏÏÂ\u0098Ü®¨·°Â\u009A\u0085\u009A\u0093g\u007Fm!\u0002R\0J\u001E*9'z\u000E\u000EO\rLù«ðëÁÎÀ\u0095Ø¡ê·±³\u0083\u009EÔ\u009Aqo1uvU^]U%i?%~\u000B\u0003\u0007Z÷éãÿù\u008A", ""), new object[] { unavailableItems.Count, _xxx_xxxxx__xxx_xx_._xxx_x_x__xxx___x_x__xx.Count }), 901);
                        _xx__x_xxx__xx__xx___x.__x__xxxxxxx_xxx_xx_x_xx(Strings.GetText(__x__x____xxxxxxxx_xx__("i@X))=\u00133\u000F\u000E\u0014\n<îè÷ð\u008CýÙÃÒ\u00A0", "×ÛÄ²òLq\u0094\u0008«("), 0, false), Strings.GetText(__x__x____xxxxxxxx_xx__("\u008D¤¼\u008D\u0085\u0081¿ndksogCWZ+i\r:)\u000F\u000E\u001F\u000C9ïãðßÃÝÑñÑ©¨¶¨\u0092", "Ö\u0087i\u0008ûV"), new string[] { string.Join(__x__x____xxxxxxxx_xx__("Çùû", "Ø¦OþðûM\u0002"), unavailableItems) }), new string[] { Strings.GetText(__x__x____xxxxxxxx_xx__("¼sz`d3gD\\M));0", "ïX\u0095\u001C\u000CÊ¶´2"), 0, false) });
                    }
                }
                _x__x__x_xx_x_x_x___x_xx._xx_xxx_xxx__x__xx____x(TextFormat.__xxx__xxx_xx______xx__(__x__x____xxxxxxxx_xx__("", "eD\u00040#M"), Array.Empty<object>()), 906);
                // Works on the user directory by calling the directory method again. The resolve
                // call that follows discards its result.
                resolver._xx____x_x____xx___xxxx_<WelreLio._x_x___x_xx_xx_xx______x.INativeClientUtilities>()._x_xx_xxxxx__xx_x_x_x_xx(__x_____xx_xx_x_________());
                resolver._xx____x_x____xx___xxxx_<WelreLio._x_x___x_xx_xx_xx______x._xxxxxx_x_____x_x_x_x_xx>();
                _x___x__x_x___x__x_x___();
                _x__x__x_xx_x_x_x___x_xx._xx_xxx_xxx__x__xx____x(TextFormat.__xxx__xxx_xx______xx__(__x__x____xxxxxxxx_xx__("", ""), Array.Empty<object>()), 914);
                _x___x_x_x_xxxxxxx_x__x_();
                // Any directory returned here is deleted recursively. A failure is only logged, so
                // startup does not depend on the delete succeeding.
                string staleDirectory = __x____x__x_xx_xxx_x_x_x.__x__xx_x___();
                if (Directory.Exists(staleDirectory))
                {
                    _x__x__x_xx_x_x_x___x_xx._xx_xxx_xxx__x__xx____x(TextFormat.__xxx__xxx_xx______xx__(__x__x____xxxxxxxx_xx__("ÅíãóéÍÅÕ\u0099´¢£¥ü\u0085\u0085\u009D\u009Ceu.", "à\u0090\u001Fð\u000C%") + staleDirectory, Array.Empty<object>()), 920);
                    try
                    {
                        Directory.Delete(staleDirectory, true);
                    }
                    catch (Exception deleteError)
                    {
                        _x__x__x_xx_x_x_x___x_xx._xx_x___xx__xxx____x(TextFormat.__xxx__xxx_xx______xx__(__x__x____xxxxxxxx_xx__("%\u001F\r\u0010\u000C÷ãþö¿ÑÅÝ×§é´²²\u0080\u0098\u009A\u0094e)drsU\u000CWS3-,\"2\u0016\u0012R\"", "BC-\u00AD\u0012\u009AÏ÷ÔçïE2Ës") + staleDirectory + __x__x____xxxxxxxx_xx__("T*7", "´§¡\u000BàwÄ") + $"{deleteError}", Array.Empty<object>()), 924);
                    }
                }
                _x__x__x_xx_x_x_x___x_xx._xx_xxx_xxx__x__xx____x(TextFormat.__xxx__xxx_xx______xx__(__x__x____xxxxxxxx_xx__("WFPP\u0018v($ ", ""), Array.Empty<object>()), 928);
                // These static settings on Ixlerio are set before the call that follows, and the
                // first one is the inverse of a stored setting.
                Ixlerio.___x_xxx__x__x_xx_x___x._xx__x_xx_xx_xx_xxxxxx = !_x__xx_x_xxx_x_x_xxx_xxx.__x___x_x_x_xxx___xx__x_;
                Ixlerio.___x_xxx__x__x_xx_x___x.__xxx__xxxxxx__xxxxxxxx = __xx_xx__xx_xx_xxx___.__xx_________xx_xx_xx__x();
                Ixlerio.___x_xxx__x__x_xx_x___x._x__xxxxx___x_xx___x_xx = __xx_xx__xx_xx_xxx___._xx______x___xxx_x_x__();
                Ixlerio.___x_xxx__x__x_xx_x___x.___xx_xxx_xx__xx___x_x_ = true;
                Ixlerio._x__x__x_x_xx_xxxx._xx_x_x_xx__x__x___x___._xxxx_x__x___xxx_x_x_xxx();
                // && binds tighter than ||, so the test is (first value 0 to 7) or (flag set and
                // second value 0 to 7). For example, a first value of 3 gives 5000 ms for both
                // delays, while 8 with the flag off gives 200 ms and 3500 ms.
                bool useLongDelay = _x_x______xx_______xx_x_ < 8 && _x_x______xx_______xx_x_ > -1 || __x___x__x_x____xx_xx && __xx__x____xxx___xx_xxxx < 8 && __xx__x____xxx___xx_xxxx > -1;
                int initialDelay = useLongDelay ? 5000 : 200;
                int splashDelay = useLongDelay ? 5000 : 3500;
                var loadHandler = resolver._xx____x_x____xx___xxxx_<WelreLio._x_x___x_xx_xx_xx______x.____xxxxx_xx___xxxx__>();
                _x__x__x_xx_x_x_x___x_xx._xx_xxx_xxx__x__xx____x(TextFormat.__xxx__xxx_xx______xx__(__x__x____xxxxxxxx_xx__("", "\u0008OÙ©£¼Lv¾Ó\u0098"), Array.Empty<object>()), 940);
                // Pending items are processed on a worker thread with the load handler.
                // initialDelay is waited only when there are none.
                List<WelreLio._x_x___x_xx_xx_xx______x._xx_x___x_xxxx__xx_x__x._x______x___xx_x___xxxx_> pendingItems = _xxx_xxxxx__xxx_xx_.__x__xxxxx__xxxx_xx_x_x();
                if (pendingItems.Count > 0)
                {
                    _x__x__x_xx_x_x_x___x_xx._xx_xxx_xxx__x__xx____x(TextFormat.__xxx__xxx_xx______xx__(__x__x____xxxxxxxx_xx__("-\u0019\u0019âäÒ÷íÔØÄÏ§\u00AD\u0092¥¿\u008C\u0082\u0080Ú/)sxkKX\t\u001A", "") + $"{pendingItems.Count}", Array.Empty<object>()), 943);
                    await Task.Run(() =>
                    {
                        _xxx_xxxxx__xxx_xx_._xxx_____x_x__xx_xx__(pendingItems, loadHandler);
                    });
                }
                else
                {
                    await Task.Delay(initialDelay);
                }
                // After splashDelay milliseconds the splash window is acted on. If the checked
                // field is set, the user is told, a text with the running major version is passed
                // on, and the exit path is called. The callback always returns false.
                _x__xxx_x_x__xxxx__xxx__._x_xxx_xx_xxxx___xxxx_x_(splashDelay, () =>
                {
                    splashWindow.__x__x___x_xx_x___xxxx_();
                    if (_x_x__________x___xx___x)
                    {
                        _xx__x_xxx__xx__xx___x.__x__xxxxxxx_xxx_xx_x_xx(Strings.GetText(__x__x____xxxxxxxx_xx__("", "JÚU\u0012Ã[¢"), 0, false), Strings.GetText(__x__x____xxxxxxxx_xx__("\u001C=,\u0015\u000C\u0013\u001E¬ËõãÿàÔÃÓ³\u00AD«", "BFÖñ\u000B"), 1, false), new string[] { Strings.GetText(__x__x____xxxxxxxx_xx__("éÇÍ´¨\u00A0û\u0093¨", "\u008EVB\u0084¡î"), 0, false) });
                        _x__xxx_x_x__xxxx__xxx__._____xxx_xxx_xx___x___xx(__x__x____xxxxxxxx_xx__("ª½¤§\u00ADßÃÜ\u008Du~>cv@NA[(&a52\tD\u0006\u0011ååüôõÍ", "*\u0001ÖÀÈóBäwQ\u008Cßø") + $"{currentVersion.Major}", true);
                        _x_x_x___xxx_x___x___x(false, true, false, true, false);
                    }
                    return false;
                });
                _x__x__x_xx_x_x_x___x_xx._xx_xxx_xxx__x__xx____x(TextFormat.__xxx__xxx_xx______xx__(__x__x____xxxxxxxx_xx__("", "\u0096u3\u0001ùò") + __x_____xx_xx_x_________() + __x__x____xxxxxxxx_xx__("è", ""), Array.Empty<object>()), 963);
                // File.Open with this overload opens without sharing, and the empty using block
                // closes the file at once. If another process holds it, the open fails, the user
                // is told, and the application exits. A missing file skips the check.
                try
                {
                    string lockFilePath = Path.Combine(__x_____xx_xx_x_________(), WelreLio.____xx__x__x__x__x._xx_x__x_xxx_xx_xxx_.__xx___xx___xxxx__x____._x_xx____x_xxx__x_xxxx__);
                    if (File.Exists(lockFilePath))
                    {
                        using (File.Open(lockFilePath, FileMode.Open, FileAccess.ReadWrite))
                        {
                        }
                    }
                }
                catch (Exception lockError)
                {
                    _x__x__x_xx_x_x_x___x_xx._xxxx________x_x_xxxxxx_(TextFormat.__xxx__xxx_xx______xx__(__x__x____xxxxxxxx_xx__("", "m,iKù\u0007\u009C\u001B|'") + __x_____xx_xx_x_________() + __x__x____xxxxxxxx_xx__("@U9ûéôèëÏÂÚ\u0081â", "$ .û%u") + $"{lockError}", Array.Empty<object>()), 973);
                    // The RuntimeFlags flag picks which message key is used, and the user
                    // directory is passed in as the message argument.
                    string messageKey = RuntimeFlags._____xxx___x_______xx___ ? __x__x____xxxxxxxx_xx__("", "mÍ|\u001CÆ1,è ") : __x__x____xxxxxxxx_xx__("2\u000C÷ãá´çÉÆÚØ\u00A0\u009F½\u0098\u0083\u0084\u008B\u0086\u008FFyspNThZP'/#", "");
                    _xx__x_xxx__xx__xx___x.__x__xxxxxxx_xxx_xx_x_xx(Strings.GetText(__x__x____xxxxxxxx_xx__("", ":/m0 Î\".Q`Í"), 0, false), Strings.GetText(messageKey, new string[] { __x_____xx_xx_x_________() }));
                    Xwt.Application.Exit();
                    return;
                }
                // The welcome screen opens when no entries were counted or the stored setting is
                // off.
                openWelcome = brainCount == 0 || !_x__xx_x_xxx_x_x_xxx_xxx.__x_xxxx_x___xx_xx_x_x_x;
                _x__x__x_xx_x_x_x___x_xx._xx_xxx_xxx__x__xx____x(TextFormat.__xxx__xxx_xx______xx__(__x__x____xxxxxxxx_xx__("´¦º©\u008F\u008E¢\u0090opO`hKO_LV%, 2\r\u00074\u001E\u001Féãôº", "Ûq\u00A0Ù\u0007è\u009F") + $"{openWelcome}", Array.Empty<object>()), 981);
                // Called only when neither the flag nor the welcome condition holds.
                if (!__x___x__x_x____xx_xx && !openWelcome)
                {
                    ________x_xx_xx___x_x_x_(null, false);
                }
                if (openWelcome)
                {
                    // After 100 ms the splash window is acted on, and the welcome call is made
                    // unless the checked flag is already set.
                    _x__xxx_x_x__xxxx__xxx__._x_xxx_xx_xxxx___xxxx_x_(100, () =>
                    {
                        splashWindow.__x__x___x_xx_x___xxxx_();
                        if (!_xxx___xxx_x__x__x_x_xx._xxxx_xx_xxxxxx_x__x_)
                        {
                            ___x_x_x_xx_x__x_xx_x_x(true);
                        }
                        return false;
                    });
                }
                // The stored selected id is kept only if exactly one entry has that id with the
                // flag set. With no match it is reset. More than one match makes SingleOrDefault
                // throw, which reaches the outer catch.
                if (_xxx_xxxxx__xxx_xx_.__x_x___x___xxxx__xxxxx_.SingleOrDefault(entry => entry.___xx_________x_xx == _x__xx_x_xxx_x_x_xxx_xxx._x___x_x_xx_x__xx____x && entry._xx____x_xxxx__xxx_x_xx) is null)
                {
                    _x__xx_x_xxx_x_x_xxx_xxx._x___x_x_xx_x__xx____x = BrainEntry._x__xx_x_xx__x_xx_____;
                }
                // The fallback takes the first flagged entry of kind Premium, then Standard, then
                // Basic, then any flagged entry. For example, flagged entries [Basic A, Premium B]
                // select B. With no flagged entries the reset value stays.
                if (_x__xx_x_xxx_x_x_xxx_xxx._x___x_x_xx_x__xx____x == BrainEntry._x__xx_x_xx__x_xx_____)
                {
                    List<BrainEntry> candidates = _xxx_xxxxx__xxx_xx_.__x_x___x___xxxx__xxxxx_.Where(entry => entry._xx____x_xxxx__xxx_x_xx).ToList();
                    BrainEntry preferred = candidates.FirstOrDefault(entry => _x_xx_____xxx_xxxx_(entry) == AccountKind.Premium);
                    if (preferred is null)
                    {
                        preferred = candidates.FirstOrDefault(entry => _x_xx_____xxx_xxxx_(entry) == AccountKind.Standard);
                    }
                    if (preferred is null)
                    {
                        preferred = candidates.FirstOrDefault(entry => _x_xx_____xxx_xxxx_(entry) == AccountKind.Basic);
                    }
                    if (preferred is null)
                    {
                        preferred = candidates.FirstOrDefault();
                    }
                    if (preferred is not null)
                    {
                        _x__xx_x_xxx_x_x_xxx_xxx._x___x_x_xx_x__xx____x = preferred.___xx_________x_xx;
                    }
                }
                _x__x__x_xx_x_x_x___x_xx._xx_xxx_xxx__x__xx____x(TextFormat.__xxx__xxx_xx______xx__(__x__x____xxxxxxxx_xx__("", ""), Array.Empty<object>()), 1025);
                // The orchestrator gets a getter for a field and a callback for each brain id. The
                // callback is marshalled to the UI thread before it uses the id and sends a new
                // component.
                resolver._xx____x_x____xx___xxxx_<WelreLio.Client.ClientSync.IClientSyncOrchestrator>()._xx__xx_x__xx_xx_x____xx(() => _xxxxx_xxxx_x_xx___x, (Guid brainId) =>
                {
                    Xwt.Application.ExecuteOnApplicationThread(() =>
                    {
                        __x_xx____xxx_x__xx___x.__x_x__xxxxx_xxxx_xxxxx_(brainId, default(Guid?), out WelreLio._x_x___x_xx_xx_xx______x.___x__x_x_xx__x___x _);
                        _x_xxx_xx_xx_x_x___x__x_._xxx_xxxxx_xxx___xx____<WelreLio._xxxxxxxxxx____xx_xxxxxx.____x_x__x______________._xx__xxxxxx__x_xxx_xx___>()._x____xx_xx__x__xxxxx(new ___xx__x__xxx_xx_xx___xx(_xxx_xx__xx_x__x_xx__x.___x___x_xxxx__x____xx));
                    }, true);
                });
                _xx___xxxxxxxx__xxxx_ = resolver._xx____x_x____xx___xxxx_<WelreLio._xxxx_x_xx__xxx_xx__xx_x.___x_x_x_xx__x______xxx_>();
                _xx___xxxxxxxx__xxxx_._______xxx__xx_x_xx_x_x_();
                // A copy of the selected id that the delayed background task compares against.
                __x_x_x__x_x_x_xx_xxxxx = _x__xx_x_xxx_x_x_xxx_xxx._x___x_x_xx_x__xx____x;
                WelreLio._x_x___x_xx_xx_xx______x._xx_xxx_x__xxx_x___x_xx_._xx___x__x_x____x_xxxx += __x_xx__x__xxx_x_xx_xx__;
                // The test is (started and not completed) or (option off and count under 5). For
                // example, with the option off and a count of 2 the notice is shown even after a
                // clean previous run.
                bool showStartupNotice = launchStartedBefore && !launchCompletedBefore || !storedOption && storedCount < 5;
                _x__x__x_xx_x_x_x___x_xx._xx_xxx_xxx__x__xx____x(TextFormat.__xxx__xxx_xx______xx__(string.Concat(new string[] { __x__x____xxxxxxxx_xx__("", "äÂhÐZI"), $"{showStartupNotice}", __x__x____xxxxxxxx_xx__("", "\u0005\nÛð½í\u0005wGó¥j"), $"{launchStartedBefore}", __x__x____xxxxxxxx_xx__("Ð\u0096\u008Eva}xC]YXP\u00169!,\u0008\u001E\n\u00120íåûôÁËúÜÑ¦ðñ", "\\Ú\u00AD\u000C}-Ì\u008B"), $"{launchCompletedBefore}", __x__x____xxxxxxxx_xx__("", ""), $"{storedOption}", __x__x____xxxxxxxx_xx__("", ""), $"{storedCount}" }), Array.Empty<object>()), 1040);
                if (showStartupNotice)
                {
                    splashWindow.__x__x___x_xx_x___xxxx_();
                }
                _xx___x_____x_x__x__.__x____x____x___xxx__xxx(showStartupNotice, openWelcome);
                _xx_x_xxx_xxx______xxxx_();
                // The completed flag is set back to true only after this delay. A run that ends
                // earlier leaves it false for the next launch to see.
                _x__xxx_x_x__xxxx__xxx__._x_xxx_xx_xxxx___xxxx_x_(_xx_xx_xx__xx_x_xx______, () =>
                {
                    _x__xx_x_xxx_x_x_xxx_xxx._xxx_xx____x_x__xx_ = true;
                    return false;
                });
                // Fire-and-forget work on the thread pool. It is wrapped so its exceptions are
                // logged rather than lost.
                WelreLio._xxx_x_x_xxx__xxxx__x_xx._xxx_x__x___xxxxx____x__.EnableExceptionLogging(Task.Run(() =>
                {
                    ___xxx_x_xxxxx_______x__.___xx_x___x_xxx__xxx__();
                }));
                // Invoked after the background work has been started but not finished. The task
                // below is still in its 10-second sleep.
                onStarted?.Invoke();
                WelreLio.____xx__x__x__x__x.___x___xx_xxxx___xx___x_.__x_xx_xxx___xxx_____x += ___xxx_x_____xx__x_xx_xx;
                // Runs on the thread pool, not the UI thread. After 10 seconds it resolves and
                // starts the account monitor and attaches a handler, then marks each linked entry
                // with a non-empty id.
                WelreLio._xxx_x_x_xxx__xxxx__x_xx._xxx_x__x___xxxxx____x__.EnableExceptionLogging(Task.Run(() =>
                {
                    Thread.Sleep(TimeSpan.FromSeconds(10d));
                    ___xx____x__xxx_x__x_x_x = resolver._xx____x_x____xx___xxxx_<WelreLio._x_x___x_xx_xx_xx______x.________x__x__xxx__x_x__.__x__xxxx_x_x_x_xxx___>();
                    ___xx____x__xxx_x__x_x_x._x__xx_xx__x__x___x_x_x_(true);
                    var accountMonitor = resolver._xx____x_x____xx___xxxx_<WelreLio._x_x___x_xx_xx_xx______x._x____x_x__xxxx_x_x_>();
                    accountMonitor.__xxx__x__x_xx_xx_xx_xx(new WelreLio._x_x___x_xx_xx_xx______x._x____x_x__xxxx_x_x_.GetAccountsInUse(_xxx_xxxx_xx_____xxxx___));
                    accountMonitor.______xx_x___xxx_x___x_x += _xx_____xx____xxx_xxxx;
                    List<BrainEntry> linkedAccounts = _xxx_xxxxx__xxx_xx_.__x_x___x___xxxx__xxxxx_.Where(entry => entry._xxx_x____xxxx__xxx_xx != Guid.Empty).ToList();
                    if (linkedAccounts.Count > 0)
                    {
                        // The stored selected id is kept if any linked entry has it. Otherwise the
                        // first linked entry becomes selected, so one entry is passed as selected
                        // when the ids are distinct.
                        Guid selectedId = __x_x_x__x_x_x_xx_xxxxx;
                        if (!linkedAccounts.Any(entry => entry.___xx_________x_xx == __x_x_x__x_x_x_xx_xxxxx))
                        {
                            selectedId = linkedAccounts[0].___xx_________x_xx;
                        }
                        foreach (BrainEntry linked in linkedAccounts)
                        {
                            bool isSelected = linked.___xx_________x_xx == selectedId;
                            _x__x_xx_____xxxx____xx_(linked, false, isSelected);
                        }
                    }
                }));
                _xx__x_xx_xxx_x____x = true;
                // The component is created and disposed at once. Any effect comes from its
                // constructor and Dispose.
                var startupComponent = new _xx_xx___x__xxx__xx__x_x(__xx_x______x_____x_____._x_xxxxx_______xxxxx_xx_, null);
                startupComponent.Dispose();
                _x__x__x_xx_x_x_x___x_xx._xx_xxx_xxx__x__xx____x(TextFormat.__xxx__xxx_xx______xx__(__x__x____xxxxxxxx_xx__("", "Ñªb®¯\u0015¿£Ñ"), Array.Empty<object>()), 1099);
            }
            catch (Exception startupError)
            {
                // Catches exceptions raised directly in the body, outside the inner catches. Work
                // inside scheduled callbacks and background tasks runs later and is not covered by
                // it.
                _x__xxx_x_x__xxxx__xxx__.__xx__x_xx_xx____xxxx__(__x__x____xxxxxxxx_xx__("þÀÚ°½", "ó< ]²m\u0084"), startupError, true);
            }
        }
    }
}
