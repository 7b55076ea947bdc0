/*
 * Static helpers that drive the desktop UI from events and commands: gathering the distinct brains
 * shown in open windows, updating views or presenting a thought when an event arrives, running
 * work behind a progress window that appears only after a delay, opening brains, and copying
 * folders from the install location. Event handlers move onto the application thread with
 * Application.ExecuteOnApplicationThread before touching any window or view. The static flag
 * declared below is set around the dialog shown when a brain is opened, and other steps of that
 * method check it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xwt;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;
using WelreLio._x_____x_xxxxxx__xx___x;
using WelreLio._x_____x_xxxxxx__xx___x.____xx_x_x_xxx_x_x______;
using WelreLio._xxxx_xxx__xxxx_xxxxxx_;
using WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_._xx__________x_x____xx_;

namespace WelreLio._xxx__xx_x_xx__xx___x_x
{
    public partial class ___xx__xx__xx___xxx_x_x
    {
        /// <summary>
        /// Shared logger used by the handlers below; it is built from the result of the same string
        /// helper the other fields use.
        /// </summary>
        private static readonly ILogger _xx_x_x__x__x_xx____x_xx = _xx_x_xxx_xxxx__x_xx_.___xx_xx_xx_x_x_xx_xxx__(__xxxx___xx_x_x_xxxxxxx("@sGkBVW+b\u0017?\u0012\u0003\u001B\u0019\rªÉàøÉÉêÐÏ¨¾¾¨", "?\u008F¤\u00A0\u001A¦Ëîk"));
        /// <summary>
        /// Platform-dependent value: 50 on Windows and 100 on every other platform.
        /// </summary>
        private static readonly int _xx_xx___xxxxxx_x___x__ = WelreLio.Common.ClientInfo.IsWindows ? 50 : 100;
        static Version ___x______x__x_x_xxx__ = new Version(10, 0, 56, 0);
        public static readonly string _____x__xxxx_xx_xxx__xxx = __xxxx___xx_x_x_xxxxxxx("9);=MµԓҐӟҎԕәӑԗӓҡաэӝԓӛӅӻԭ԰Ӳӓӱ.1', );.+.1#,6#);#)$,8!?-1!7", "\u07f4ǷʸʼϺȨȭϮӺɬȴȴӾڸӤסڸϻܻעץӿٷ=>'\"!='\u001c3##&$&.&1'$.~&4!&~6&.!6,0\"#)9~9");
        /// <summary>
        /// DateTime.MaxValue compares later than any real timestamp.
        /// </summary>
        private static readonly DateTime __x__xx__xxx_x_xxxxx___x = DateTime.MaxValue;
        public static readonly string __xxx___xxx_xxx_x__xxxxx = __xxxx___xx_x_x_xxxxxxx("qgtsᡬൽ꒑ቪѦбôͲƶɫͯʻϺ؃ԁƇم܄܆̈́؂򘐕ڏ۟тⶲၷɶ۳뵷Դ", "\u001A\u008Fm¾+ þÁW");
        public static readonly string _x_x_xx_x_xx_____x_xxx_x = __xxxx___xx_x_x_xxxxxxx("cdLfedO`zt;@=:=49c{wP_]T[ЎҔ֜ԉӊҎԈԄҌӀӆĈĎŜÏΥйϰС˲ȻϽ˷βȽʹɍƜϐҡѣ֠Ȏ̿ ˡ˺ˡ", "k&M89:#\";\"(»ݻٻ؟ֿϽԽؾ־ݿܷ̺\t_ztn~o aq+5.32380PshtYxil_w{Ǩ½Կ¿ƫq|Ǖözɣz˳мЫ");
        /// <summary>
        /// Built from the string fields above. C# runs static initializers in textual order within
        /// a file, so moving these two lines above those fields would pass null to FromId.
        /// </summary>
        public readonly static TransferDataType _xxxxxxxx__x__x___x_xx = TransferDataType.FromId(___xx__xx__xx___xxx_x_x.__xxx___xxx_xxx_x__xxxxx);
        public readonly static TransferDataType __xx_x_x_xxxx_x_xxxxxx = TransferDataType.FromId(___xx__xx__xx___xxx_x_x._x_x_xx_x_xx_____x_xxx_x);
        private static readonly string __x_xx_x_xx_x__xxxx__x_ = __xxxx___xx_x_x_xxxxxxx("&$IaW.,O*qoe", "ٸڶ̿ξϱݸ٨ۼ *");
        /// <summary>
        /// True only while the dialog in the brain-opening method below is shown; while set, that
        /// method skips showing the window and skips opening the dialog again.
        /// </summary>
        static bool _xx_x___x_x_x__x___xx_ = false;
        /// <summary>
        /// Walks every view of every open window, keeps only the brain views, and maps each one to
        /// its entry in the shared brain collection by id. The result holds each brain once, in the
        /// order its first view was found, and brains with no matching entry are left out.
        /// </summary>
        private static List<_xxxx__xxx____xx___xxx_x> _x_x__xx_xxx_x_x_xx__x()
        {
            List<_xxxx__xxx____xx___xxx_x> openBrains = new List<_xxxx__xxx____xx___xxx_x>();
            foreach (__x_xx__xx__xxxx_x_x__xx window in __x_xx__xx__xxxx_x_x__xx.___x_x_xxx_xxx_xxxxx_)
            {
                foreach (__x___x___xxx__x__x_xx_x view in window._xxxxxxx__x___xxx__x_x_.___xx_x_xx__xx__xx_x___._xxxx_x__x__xxxxxxxx_x__)
                {
                    __x_x_x__x____xx__xx brainView = view.___x_x_xx_____x__xxxx_x as __x_x_x__x____xx__xx;
                    // Several views can show the same brain; without this id check the brain would
                    // be added once per view.
                    if (brainView != null && !openBrains.Any(brain => brain._x_x__x_xxxxxx_x__xxx_xx == brainView._xx_xxx_xx___xxx__x_xx))
                    {
                        // SingleOrDefault throws InvalidOperationException if two entries in the
                        // collection share this id, and yields null if none does.
                        _xxxx__xxx____xx___xxx_x match = __xx_x___xx_x__x_xxxx___._x_xx_xxxxx_x__x_x_x.SingleOrDefault(brain => brain._x_x__x_xxxxxx_x__xxx_xx == brainView._xx_xxx_xx___xxx__x_xx);
                        if (match != null)
                        {
                            openBrains.Add(match);
                        }
                    }
                }
            }
            return openBrains;
        }
        private static void __x_xx_x_xx___xx_xx_x__x(object sender, _x_x___xxx__x__xx__xx_x_ args)
        {
            // Logs the event's identifier and value on the calling thread, before the switch to
            // the UI thread.
            _xx_x_x__x__x_xx____x_xx._xxx__x__x____xxx__x__(__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(__xxxx___xx_x_x_xxxxxxx("", "U\u0015á\u0017»«ÉaU}É>âÅ") + args._xxx___x___x___x___xxxx_.____x_x_xxx_x_____x__ + __xxxx___xx_x_x_xxxxxxx("¾", "Hü\u000BNM\u0015k") + $"{args._xxx_xxxx_xxxxx_x_xx___x}"), 958);
            Application.ExecuteOnApplicationThread(() =>
            {
                // All views are first copied into this separate list, so the update loop below
                // does not enumerate the live window collections.
                List<__x___x___xxx__x__x_xx_x> views = new List<__x___x___xxx__x__x_xx_x>();
                foreach (__x_xx__xx__xxxx_x_x__xx window in __x_xx__xx__xxxx_x_x__xx.___x_x_xxx_xxx_xxxxx_)
                {
                    foreach (__x___x___xxx__x__x_xx_x view in window._xxxxxxx__x___xxx__x_x_.___xx_x_xx__xx__xx_x___._xxxx_x__x__xxxxxxxx_x__)
                    {
                        views.Add(view);
                    }
                }
                foreach (__x___x___xxx__x__x_xx_x view in views)
                {
                    __x_x_x__x____xx__xx brainView = view.___x_x_xx_____x__xxxx_x as __x_x_x__x____xx__xx;
                    // A view is updated only when all four checks pass: it is a brain view, its
                    // flag is set, its child object exists, and its id equals the id carried by
                    // the event.
                    if (brainView != null && brainView.___x__x_x__xx_x__xxx_xxx && brainView.__xxx__x__xxxx_x__xx_x != null && brainView._xx_xxx_xx___xxx__x_xx == args._xxx___x___x___x___xxxx_._x_x__x_xxxxxx_x__xxx_xx)
                    {
                        brainView.__xxx__x__xxxx_x__xx_x.__x_x___x__x_x___x____ = args._xxx_xxxx_xxxxx_x_xx___x;
                    }
                }
            }, true);
        }
        /// <summary>
        /// Looks up the single thought whose id and brain id both match the event. When there is a
        /// main window it is brought forward and either refreshed with the thought, if that thought
        /// is already active, or moved to it. Without a main window the thought is opened through
        /// the static fallback. If no thought matches, nothing happens.
        /// </summary>
        private static void _xx_x_xxxx_x_x__x_xx_x_x(object sender, __x_____xx_x__x_xxx_x_x_ e)
        {
            Application.ExecuteOnApplicationThread(() =>
            {
                __x_xx___x_x_xx_xx_____ thought = __xx_x___xx_x__x_xxxx___._xx_xxx_x_xxxxxxx__(_xx_xxxxx__x_x__x_xxx_x, true, true, false).SingleOrDefault(candidate => candidate._x__xxx__x_x_xxxxx_x__xx == e.______xxxx___xxx_xxx__x && candidate.__x__xxx__xxx__xxxx___x == e._x_x__x_xx_x_x__x_x__);
                if (thought != null)
                {
                    __x_xx__xx__xxxx_x_x__xx window = __x_xx__xx__xxxx_x_x__xx._xx_x___x_xxxxx__xx__xx;
                    if (window != null)
                    {
                        window.Present();
                        // Any null along this chain makes activeId null, which never equals the
                        // thought's id, so the else branch runs.
                        Guid? activeId = window.____xxx_xx__x_x__xxx_xxx?.___x_x____x___x_xxxxx_x_._x_xxx___xxx_xx_xx_x___._x__xxx__x_x_xxxxx_x__xx;
                        if (activeId == thought._x__xxx__x_x_xxxxx_x__xx)
                        {
                            window.__xx_x___xxx___x__x__xxx(thought);
                        }
                        else
                        {
                            window._x_xx_xx____x_x__x_xx(thought, null, thought.__x__xxx__xxx__xxxx___x, true);
                        }
                        // Applies the event's value to the window's active entry whichever branch
                        // ran above.
                        __x_xx__xx__xxxx_x_x__xx._x__x_x___xx_xx_x__x____(window.____xxx_xx__x_x__xxx_xxx.___x_x____x___x_xxxxx_x_, e.___x___x_xxx_____x_xx__x, true);
                        return;
                    }
                    // Reached only when there is no main window.
                    __x_xx__xx__xxxx_x_x__xx.__xx_x_xxx_x__xxx______x(thought, e.___x___x_xxx_____x_xx__x, null);
                }
            }, true);
        }
        /// <summary>
        /// Runs action on the thread pool and shows a progress window only if the work outlasts
        /// delay milliseconds. Example: with delay 500, an action taking 200 ms shows no window,
        /// while one taking 2 s shows the window after about 500 ms, and the worker closes it when
        /// the action ends. An exception from action is logged with the title and message and
        /// rethrown, so awaiting the task passes it to the caller.
        /// </summary>
        public static async Task __x____x__xx_xxxx_xx__xx(Action action,
            int delay, string title, string message)
        {
            _x___xxxxxxx__xx__xx__x progressWindow = null;
            Task work = Task.Run(() =>
            {
                try
                {
                    action.Invoke();
                }
                catch (Exception ex)
                {
                    _xx_x_x__x__x_xx____x_xx._x_______x_xx__x_xxx____(__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(__xxxx___xx_x_x_xxxxxxx("?ùëêæéÍÄÜ\u0099¤²¼¼²\u0084Ê", "w^ÊÙ\u009E\u0080å×M^") + title + __xxxx___xx_x_x_xxxxxxx("¨¢¶", "\u008DP£\u0007") + message + __xxxx___xx_x_x_xxxxxxx("c^", "\u0015ñuÐN\u0012®Ô") + $"{ex}"), 1005);
                    throw;
                }
                // Close and Dispose run on the UI thread, and only when the window was created,
                // that is, when the delay finished first.
                Application.Invoke(() =>
                {
                    if (progressWindow != null)
                    {
                        progressWindow._xx__xx_x__x_xxx____x__ = true;
                        progressWindow.Close();
                        progressWindow.Dispose();
                    }
                }, true);
            });
            // WhenAny completes with the first finished task; any result other than work means the
            // delay elapsed first.
            if (await Task.WhenAny(work, Task.Delay(delay)) != work)
            {
                progressWindow = new _x___xxxxxxx__xx__xx__x();
                progressWindow.Title = title;
                Label label = new _x_xx__xx_x__xxx_xx_x_x(message) { Margin = 10, Wrap = WrapMode.Word, WidthRequest = 300, TextAlignment = Alignment.Center };
                progressWindow.Content = label;
                progressWindow._x__xx_x__x___x_xxxxxxx(__x_xx__xx__xxxx_x_x__xx._xx_x___x_xxxxx__xx__xx);
            }
            await work;
            if (work.IsFaulted)
            {
                throw work.Exception;
            }
        }
        /// <summary>
        /// Opens the brain carried by the event on the UI thread, with the dialog requested.
        /// </summary>
        public static void _xx_xxxx___xxx_xxx___x_x(object sender, _xx__x_xxxxx___x_x_x_xx_ e)
        {
            Application.ExecuteOnApplicationThread(() =>
            {
                _xx_xxx_______xxx__(e._x_xx___xxxx__xxxxx__x_x, true);
            }, true);
        }
        /// <summary>
        /// Passes the same value from the event to two separate services, in this order.
        /// </summary>
        public static void __xx___x_____xx_x__x___x(object sender, __xxxx_x_xxxxx____x_xxxx e)
        {
            __x_x__x_x___x__xxx__x__.__xxx_xx_xxx_x_xx___(e._xxxx__xx__xx_xx_x__xxxx);
            _xx_x_xx_xx_x__xx_xx.__xxxx___xx___________x(e._xxxx__xx__xx_xx_x__xxxx);
        }
        /// <summary>
        /// Uses the current brain info when there is one, otherwise creates a new one. The window
        /// is flagged as new only when the info was just created and markAsNew is true. On macOS a
        /// menu is attached to the window before it is shown with the main window as parent.
        /// </summary>
        public static void _xx_xx_xxx_x_____xxxx___(bool markAsNew)
        {
            __xx_xx_x___x___xxxx___ brainInfo = __xx_xx_x___x___xxxx___._xx____xxx_x__xxxx_____;
            bool isNew = false;
            if (brainInfo == null)
            {
                brainInfo = __xx_x___xx_x__x_xxxx___._xx____xxxxxx__x___xxxx_();
                isNew = markAsNew;
            }
            _x_xxx___x___x__xx__xxx_ window = new _x_xxx___x___x__xx__xxx_(brainInfo);
            if (WelreLio.Common.ClientInfo.IsMacOS)
            {
                Menu menu = _xxx__x_xx__x_x_x__xx_x_._xx___xx__xxxx_x_xxx(null);
                window.MainMenu = menu;
            }
            window._x___x__xxxx_x__x_x = isNew;
            window._x__xx_x__x___x_xxxxxxx(__x_xx__xx__xxxx_x_x__xx._xx_x___x_xxxxx__xx__xx);
        }
        /// <summary>
        /// Chooses the first other brain whose flag is set and records its id, or a fallback
        /// constant when there is none. It then applies the brain's id to the main window, shows a
        /// window unless a dialog is already open, and passes the brain's key to the collection.
        /// When asked, it opens a dialog while the static flag is set, then calls a service.
        /// </summary>
        public static void _xx_xxx_______xxx__(_xxxx__xxx____xx___xxx_x brain, bool showDialog)
        {
            List<_xxxx__xxx____xx___xxx_x> others = __xx_x___xx_x__x_xxxx___._x_xx_xxxxx_x__x_x_x.Where(other => other.__xxx_xxx__x_x____x_x___ != brain.__xxx_xxx__x_x____x_x___ && other._xx_x__x_xxx_xxxxxxx__x).ToList();
            _xx_xxxxx__x_x__x_xxx_x = others.Count > 0 ? others.First()._x_x__x_xxxxxx_x__xxx_xx : _xxxx__xxx____xx___xxx_x._xx____x_x_xxx_x_xxxxx;
            __x_xx__xx__xxxx_x_x__xx.__x_x__x_xxxxxxx_x__xx__(brain._x_x__x_xxxxxx_x__xxx_xx);
            if (!_xx_x___x_x_x__x___xx_)
            {
                __x_xx__xx__xxxx_x_x__xx.__xxxxx_x___x_xxx_x_xx__(null).Show();
            }
            __xx_x___xx_x__x_xxxx___.___xx_xxxx__x___xxxxxx_x(brain.__xxx_xxx__x_x____x_x___);
            if (showDialog && !_xx_x___x_x_x__x___xx_)
            {
                _xx_x___x_x_x__x___xx_ = true;
                // First throws InvalidOperationException if no info matches the brain, so the
                // dialog needs a matching entry.
                new _x_xxx___x___x__xx__xxx_(__xx_x___xx_x__x_xxxx___._xxx__x__x___x_x_x_x__xx().First(info => info.__xxx_xxx__x_x____x_x___ == brain._x_xxx__xxx___x___xx___), brain.____x_x_xxx_x_____x__)
                {
                    _______x__x__x____x___x_ = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(__xxxx___xx_x_x_xxxxxxx("áÅÒÖ®¯á\u009A²\u0083\u0082\u009C×Mgh\u007FsvNCL)5+1", "M´UN)a7C"), 0, false)
                }._x__xx_x__x___x_xxxxxxx(__x_xx__xx__xxxx_x_x__xx._xx_x___x_xxxxx__xx__xx);
                _xx_x___x_x_x__x___xx_ = false;
            }
            __xx_____xxxxx_x_x__x___._______x_____x__x__x__x_<_xxxx___x____xxx__x__x_x>()._x_xxx_xx___x__xxx();
        }
        /// <summary>
        /// Copies content from the install folder into targetFolder. Nothing is copied unless the
        /// installer-reference property is false; if the instance is null, the ?. operator yields
        /// null and null == false is false, so the copy is skipped too. The marker folder and the
        /// file-system object checked below must also exist.
        /// </summary>
        public static async Task _x_x__xxx___xx___xx____x(string targetFolder,
            bool perBrain = false)
        {
            if (___zzz___zz_z_xx_.__xxx_x__xx___?.ReferencedFromInstaller == false)
            {
                // A 32-bit process (IntPtr.Size 4) uses the base folder as it is; a 64-bit process
                // appends a subfolder.
                string installFolder = IntPtr.Size == 4 ? __x_xx_x_xx_x__xxxx__x_ : Path.Combine(__x_xx_x_xx_x__xxxx__x_, ___x__x_xx_x__xxxx__x_.___xxx_x_x___xx_x__xxx_x_xx);
                string sourceFolder = Path.Combine(installFolder, ___x__x_xx_x__xxxx__x_.__xxxx_xxx_xxx_xxx_);
                string markerFolder = Path.Combine(sourceFolder, ___x__x_xx_x__xxxx__x_.___xxx__x____xx_x_x__xx);
                if (Directory.Exists(markerFolder))
                {
                    if (___xx__xx__xx___xxx_x_x.___xx_xxx___x___x__xx__xxx != null && ___xx__xx__xx___xxx_x_x.___xx_xxx___x___x__xx__xxx.Exists)
                    {
                        await Task.Run(() =>
                        {
                            // The disposable from the service stays alive for the whole copy and
                            // is disposed when it ends, even on failure.
                            using (__xx_____xxxxx_x_x__x___._______x_____x__x__x__x_<___x___x__xxx_xxxxx___xx>()._xxxxx_x_xxxx___x_x(null))
                            {
                                // With perBrain set but an empty brain collection, the whole
                                // source folder is copied instead.
                                if (perBrain && ___xx__xx__xx___xxx_x_x.__xx_x___xx_x__x_xxxx___._x_xx_xxxxx_x__x_x_x.Count > 0)
                                {
                                    // Iterates over a copy of the collection, so changes to the
                                    // collection during the copy do not break the loop; the loop
                                    // stops at the first subfolder that fails to copy.
                                    foreach (var brain in new List<_xxxx__xxx____xx___xxx_x>(___xx__xx__xx___xxx_x_x.__xx_x___xx_x__x_xxxx___._x_xx_xxxxx_x__x_x_x))
                                    {
                                        if (!WelreLio._xxx_x__xx_x_x_xx_xxxxx_._xxx_x__x_xxx__xx_._x_xx__xxx____xxx_xx_x.__x___x___xxx_xx___x__x(Path.Combine(sourceFolder, brain.___x__x__xx_xx__x_xx___x), Path.Combine(targetFolder, brain.___x__x__xx_xx__x_xx___x), true, false, false))
                                        {
                                            return false;
                                        }
                                    }
                                    return true;
                                }
                                return WelreLio._xxx_x__xx_x_x_xx_xxxxx_._xxx_x__x_xxx__xx_._x_xx__xxx____xxx_xx_x.__x___x___xxx_xx___x__x(sourceFolder, targetFolder, true, false, false);
                            }
                        });
                    }
                }
            }
        }
    }
}
