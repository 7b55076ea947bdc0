/*
 * Hosts one of three content widgets inside a docking tab (HomeView, BrainView or RemoteView) by
 * replacing the widget's Content, and keeps the parent tab's title, tooltip and status in step
 * with what is shown. ShowHome builds its view only when HomeView is null and wires an item
 * handler once; ShowBrain and OpenRemoteView build a new view each time and then call
 * LoadBrainContent, which hands the brain to shared services and, when progress is wanted, reports
 * start, progress and failure through status messages. Tab updates cast Parent to one specific
 * type, so the tab must already be parented when they run.
 */
using System;
using Xwt;

namespace WelreLio.____xxxxx_x_xxx___x__x_
{
    /// <summary>
    /// Holds the tab id and the currently shown view; isHomeShown decides what IsBrainTab reports.
    /// </summary>
    public class DockingTab : Widget
    {
        /// <summary>
        /// Set by ShowBrain and cleared by CloseBrainViews; while it is non-null, RefreshHome does
        /// nothing, FocusContent focuses it and UpdateTabTitle has a title to compute.
        /// </summary>
        public _x__xxx__xx__xxx__xx_x_x BrainView { get; private set; }

        /// <summary>
        /// Created by ShowHome only when null and set to null by OpenBrain, so the next ShowHome
        /// builds a fresh one.
        /// </summary>
        public _x_x__x______x__xx____x_ HomeView { get; private set; }

        /// <summary>
        /// Created by OpenRemoteView and released and cleared by CloseBrainViews.
        /// </summary>
        public __xx_xx_xx_x__xx___xxxxx RemoteView { get; private set; }

        /// <summary>
        /// Becomes true once ShowHome, ShowBrain or OpenRemoteView has assigned Content; nothing in
        /// this class sets it back to false.
        /// </summary>
        public bool IsInitialized { get; private set; }

        /// <summary>
        /// Overwritten by every show method and passed on to the brain view and the service
        /// lookups, so it reflects the last view shown.
        /// </summary>
        public Guid TabId { get; private set; }

        /// <summary>
        /// Starts true, so a tab constructed with showHome false still reports IsBrainTab false
        /// until ShowBrain or OpenRemoteView runs.
        /// </summary>
        private bool isHomeShown = true;

        /// <summary>
        /// With showHome false, the tab is left with no Content and IsInitialized stays false until
        /// a later show call.
        /// </summary>
        public DockingTab(Guid tabId, bool showHome,
            bool reloadHome = false)
        {
            TabId = tabId;
            BackgroundColor = ___xxxxxx____x_x__xx_xxx._x_xxx__x__xx_x_x____xx_;

            if (showHome)
            {
                ShowHome(tabId, reloadHome);
            }
        }

        /// <summary>
        /// Content is detached before being disposed, so the widget never keeps a disposed child;
        /// when there is no content, nothing happens.
        /// </summary>
        private void DisposeContent()
        {
            if (Content != null)
            {
                var oldContent = Content;
                Content = null;
                oldContent.Dispose();
            }
        }

        /// <summary>
        /// The order matters: old content is disposed and HomeView dropped, ShowBrain sets
        /// BrainView, and only then can UpdateTabTitle compute a title, because it returns early
        /// while BrainView is null.
        /// </summary>
        public void OpenBrain(WelreLio._______x____xxxxx_x_xxxx._xx___x_xxx_x_x_x_x_xxx brain, bool focus)
        {
            DisposeContent();
            HomeView = null;
            ShowBrain(brain, null, focus);
            UpdateTabTitle();
            UpdateTabBrainStatus(brain);
            __x_x____xx_x_x_____x._xxx__x_xx__xx____x__x_x(ParentWindow as _xx__x_xx_x_____x_x_xxx);
        }

        /// <summary>
        /// The seed is the sum of the key's first four characters, cast to char; each text
        /// character is XORed with (seed + index * 7) % 255, so the mask changes with position. For
        /// example, a seed of 300 gives masks 45, 52 and 59 for indexes 0, 1 and 2. Applying the
        /// same key twice restores the input, because XOR undoes itself.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
            {
                chars[index] = (char)(chars[index] ^ ((seed + index * 7) % 255));
            }
            return new string(chars);
        }

        /// <summary>
        /// Expects ShowHome to have created HomeView already; it passes true to reload it.
        /// </summary>
        public void RefreshHome(Guid tabId)
        {
            if (BrainView != null)
            {
                return;
            }

            TabId = tabId;
            _xx__x_xx_x_____x_x_xxx.__xx_x____xxxx___xx__x__(TabId);
            HomeView._x_x__xxx____x____x___(true);
        }

        public void ShowHome(Guid tabId,
            bool reload = false)
        {
            // The flag and the id are updated before the content swap, so IsBrainTab and TabId are
            // already correct for code reached from the calls below.
            isHomeShown = true;
            TabId = tabId;
            _xx__x_xx_x_____x_x_xxx.__xx_x____xxxx___xx__x__(TabId);
            DisposeContent();
            // The item handler is attached only when the view is first built, so repeated ShowHome
            // calls don't stack handlers.
            if (HomeView == null)
            {
                HomeView = new _x_x__x______x__xx____x_(this);
                HomeView.__xx_____xxxx_x_xx__x_xx = item =>
                {
                    // Cloud items that pass the service check get a message built from two text
                    // lookups, and the handler returns without running either command.
                    if (item._xxxxxxxxx_x___xx == WelreLio._______x____xxxxx_x_xxxx._x_xxxx_x__x__xxx_x_xxx_.Cloud &&
                        ___x__x___xxx__xxxx_____.__x_xx__x__x_____x___x._x____xx_xxx_xx_xx__x___(item))
                    {
                        ___x__x___xxx__xxxx_____._x__x____x_xxx__x__x_xxx.___x_xx_x______xxx__xxx_(
                            WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(
                                DecodeString("ÜýìÕÌÓÞì\u008B¢¶·\u008B¥\u0080¸g`~pL@XAS$>*2",
                                    "×BÅ±\u00154,\u0004sñ·\u000C"), 0, false),
                            WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(
                                DecodeString("", "LÐþ\u001A\u0094\u00ADØ"), 1, false));
                        return;
                    }

                    // The static field holds the item only for the duration of the command call
                    // and is reset to null after it.
                    ___xxxx____xxxx__xxx_xx._x_x__x___xx__xx__x_x__ = item;
                    // The modifier checked is Command when the platform flag is true and Control
                    // otherwise; holding it picks the first command type instead of the second.
                    if (Keyboard.CurrentModifiers.HasFlag(
                            WelreLio.__xx__x__x_x__xxxxxx_x_x.__x__xx____xx_xxxx__xx_x._xxxx__xx______x_xx_xxx_
                                ? ModifierKeys.Command
                                : ModifierKeys.Control))
                    {
                        __x_x____xx_x_x_____x.__x_____xx_x_x_x_xxx_x_<WelreLio.____xxxxx_x_xxx___x__x_.____x__xxx__x_x__x__._xxxx_xx_x_x_xxx_x_x_xx_>()
                            .___x_x__x_____x__xxx__x_(new _xxxx_xx_xx_xx___x_x(_xx_x__x___x_x_______x_._xxxxx_xxxxx_x___xx_x));
                    }
                    else
                    {
                        __x_x____xx_x_x_____x.__x_____xx_x_x_x_xxx_x_<WelreLio.____xxxxx_x_xxx___x__x_.____x__xxx__x_x__x__._x___x__x_x___x____>()
                            .___x_x__x_____x__xxx__x_(new _xxxx_xx_xx_xx___x_x(_xx_x__x___x_x_______x_._xxxxx_xxxxx_x___xx_x));
                    }
                    ___xxxx____xxxx__xxx_xx._x_x__x___xx__xx__x_x__ = null;
                };
            }
            // Reload defaults to false, so a plain ShowHome reuses what the home view already has.
            HomeView._x_x__xxx____x____x___(reload);
            Content = HomeView;
            IsInitialized = true;
            // Brain and remote views are closed only after home has become Content, so the tab
            // never shows a closed view.
            CloseBrainViews();
            // The parent tab's title is set through Application.Invoke, keeping the widget update
            // on the UI thread.
            Application.Invoke(() =>
            {
                ((__xx_xx___xx_x_xx____xxx)Parent).__xxxxx___xxxx____x_x._xx_xx_x__x_x___xx__x_x_ =
                    WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(
                        DecodeString("ðË¡®\u00A0\u0099µ\u0090\u009Eßºrfg{o",
                            "§!¦C\u008DÆn\u0091"), 0, false);
            }, true);
            // Passing null clears the brain status on the parent tab.
            UpdateTabBrainStatus(null);
        }

        /// <summary>
        /// The brain view wins when both exist; with only a remote view, nothing gets focus.
        /// </summary>
        public void FocusContent()
        {
            if (BrainView != null)
            {
                BrainView.__x____xx__x_xx_xx__._x____xx_______x__xx_xx();
                return;
            }
            if (HomeView != null)
            {
                HomeView._xx_x_x_xx_x__xxxx_x__x_._x____xx_______x__xx_xx();
            }
        }

        /// <summary>
        /// The remote view becomes Content directly, and the brain it exposes is loaded with
        /// showProgress false, so no status callbacks are registered.
        /// </summary>
        public void OpenRemoteView(Guid tabId)
        {
            isHomeShown = false;
            TabId = tabId;

            RemoteView = new __xx_xx_xx_x__xx___xxxxx(tabId);
            Content = RemoteView;

            IsInitialized = true;

            LoadBrainContent(
                RemoteView._x__xx________x__xx_xxx_._xx_xxxxxxxxxxxx___xxx__._x_xx_x_x______x_xxx__x,
                false);
        }

        public void ShowBrain(WelreLio._______x____xxxxx_x_xxxx._xx___x_xxx_x_x_x_x_xxx brain,
            WelreLio._______x____xxxxx_x_xxxx.___x__x_xx_xx_xxxx.___xxxx__x_xxx_____x_x_x options =
                null, bool focus = false)
        {
            // Cleared before the view is built, so IsBrainTab already reads true while the
            // handlers below fire.
            isHomeShown = false;

            _ = _xx__x_xx_x_____x_x_xxx._x_xxx_x___x__xxx_x___xx(brain._x_x_xx______xxxx_xxx_x)
                    .Count;

            __xxxx_x__xxxxxxx______x.____x__xxx__x_x____xx__x layout;
            // A zero size means no layout has happened yet, so the second layout value is used.
            // Otherwise, with 1000x700, 800 > 700 picks the first value; with 800x700, 640 is not
            // above 700, so the second is used.
            if (Size.Width == 0 || Size.Height == 0)
                layout =
                    __xxxx_x__xxxxxxx______x.____x__xxx__x_x____xx__x._____xxxx_x_xxx__xxx_x_;
            else
                layout =
                    Size.Width * 0.8 > Size.Height
                        ? __xxxx_x__xxxxxxx______x.____x__xxx__x_x____xx__x._xxx__xxxx_xxx_x_x__
                        : __xxxx_x__xxxxxxx______x.____x__xxx__x_x____xx__x._____xxxx_x_xxx__xxx_x_;
            BrainView
                =
                new
                    _x__xxx__xx__xxx__xx_x_x(brain,
                        TabId,
                        options, layout);
            // Both handlers are wired before the view becomes Content, so name and status changes
            // raised by the view reach this tab.
            BrainView._xxxxx_xxx_xx__xx__x_x_.__xxxx__x_x_x_x___x_xx_x =
                OnTabNameChanged;
            BrainView._xxxxx_xxx_xx__xx__x_x_.__x____xxx_xx___x____x__ =
                UpdateTabBrainStatus;
            Content = BrainView;
            // Runs after the view is in Content, with focus passed through from the caller.
            BrainView._x_____x_x____xxxxxx(
                focus);
            // The flag on the view is set only when the service reports a match for this TabId;
            // otherwise the view keeps its own default.
            if (___x__x___xxx__xxxx_____.Services._xx_xx_xxx__x_xx_x_x<WelreLio._______x____xxxxx_x_xxxx.__xx__xx_xxx_x_x___x_x_>()
                    .___xxx_x__x_xx_x____x_x_(TabId))
                BrainView._xx____xxx___xxxxxxx_xx_ = true;
            IsInitialized = true;

            // Brains shown here always load with progress reporting.
            LoadBrainContent(brain, true);
        }

        /// <summary>
        /// Without progress, the load service gets four null callbacks. With progress, it gets four
        /// callbacks that share one status message: the first posts it, the second marks it Done
        /// and posts a separate Error message with offset, current and limit, the third updates the
        /// percentage, and the fourth marks it Done, logs the url and posts an Error message with
        /// the brain name.
        /// </summary>
        private void LoadBrainContent(WelreLio._______x____xxxxx_x_xxxx._xx___x_xxx_x_x_x_x_xxx brain,
            bool showProgress)
        {
            WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_x____x_x_xxxxx__x_x statusTarget;
            WelreLio.__xx__x__x_x__xxxxxx_x_x._xxxx______xxxxxx_x statusMessage;
            long totalSize;
            string brainName;
            Guid brainId = brain._xx_______x____x_xxx__xx;
            Guid itemId = brain._x_x_xx______xxxx_xxx_x;
            if (!showProgress)
            {
                ___x__x___xxx__xxxx_____._xxx___xx_____x___x_x_x._xx_x___xxx___x_xxxx_xxx(brainId, itemId,
                    null, null, null, null);
            }
            else
            {
                // Computed once and used as the denominator for every progress update below.
                totalSize = WelreLio._xxx_x_x__xxxx_x__xx_x.__x_xxxxxxxxx_x__xx_xx_._xx___xxxxx_x____xx___x(brain);
                brainName = brain._x_x_x_xx___xx_x___xxxxx;
                statusTarget =
                    ___x__x___xxx__xxxx_____._x__x____x_xxx__x__x_xxx;
                statusMessage = WelreLio.__xx__x__x_x__xxxxxx_x_x._xxxx______xxxxxx_x.___x____x_x__xxx_xxxxxxx(
                    string.Format(
                        WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(
                            DecodeString("ZmGDZh'(\"46\0\u001E]8óéæøÔÊÏ×Á©©©",
                                "\u0098AúChe\u009B|òVÜ7\u0086"), 0, false), brainName),
                    itemId, brainId,
                    WelreLio.__xx__x__x_x__xxxxxx_x_x._xxxx______xxxxxx_x.__x_xxxx_xxx__x_x__x_xx_.Loading,
                    WelreLio.__xx__x__x_x__xxxxxx_x_x._x___xx_x_x_x_x___x_xxx.Progress);
                ___x__x___xxx__xxxx_____._xxx___xx_____x___x_x_x._xx_x___xxx___x_xxxx_xxx(brainId,
                    itemId,
                    id => { statusTarget.__xx_x___x_x_xxxxxx_x__x(statusMessage); },
                    (id, offset, current, limit) =>
                    {
                        statusMessage._x______x__xx_xx_x__xx_ =
                            WelreLio.__xx__x__x_x__xxxxxx_x_x._xxxx______xxxxxx_x.__x_xxxx_xxx__x_x__x_xx_.Done;
                        statusTarget.__xx_x___x_x_xxxxxx_x__x(statusMessage);
                        var limitText = string.Format(
                            WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(
                                DecodeString("<÷íúôòÍÎÄÞ¬®\u00A0÷¢\u0095\u008F\u009C\u0092Mev|XuKFI/>",
                                    ""), 0, false), offset, current, limit);
                        ___x__x___xxx__xxxx_____._x__x____x_xxx__x__x_xxx.__xx_x___x_x_xxxxxx_x__x(
                            WelreLio.__xx__x__x_x__xxxxxx_x_x._xxxx______xxxxxx_x.___x____x_x__xxx_xxxxxxx(
                                limitText, itemId, brainId,
                                WelreLio.__xx__x__x_x__xxxxxx_x_x._xxxx______xxxxxx_x.__x_xxxx_xxx__x_x__x_xx_.Error,
                                WelreLio.__xx__x__x_x__xxxxxx_x_x._x___xx_x_x_x_x___x_xxx.None));
                    },
                    (id, offset, current, length) =>
                    {
                        // The percentage counts offset, current and length against the total; for
                        // example, offset 200, current 100, length 200 and totalSize 1000 give 50.
                        var progress = (offset + current + length) * 100d / totalSize;
                        Log._x__xxx_xx_______x_xxxx_(
                            WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_xxxx__x_xxx__x______.FormatMessage(
                                DecodeString("",
                                    "çKÈá°ÒIN(") +
                                $"{itemId}" +
                                DecodeString("\u0010e",
                                    "Ò'ã`") +
                                $"{offset}" +
                                DecodeString("\u0082ÝØØË¢¤§©ÍÈ",
                                    "") +
                                $"{current}" +
                                DecodeString("\u0085ÀÚÔª»ãö",
                                    "") +
                                $"{length}" +
                                DecodeString("",
                                    "Â7vf\u0004à\u0013") +
                                $"{progress:N2}" +
                                DecodeString("OX",
                                    "Ö6ùc¼")), 195);

                        // Capped at 99, so this callback never reports a finished load.
                        statusMessage._____xx___xx___xxxxxx__ = (int)Math.Min(progress, 99);
                        ___x__x___xxx__xxxx_____._x__x____x_xxx__x__x_xxx.__xx_x___x_x_xxxxxx_x__x(statusMessage);
                    },
                    (id, url) =>
                    {
                        statusMessage._x______x__xx_xx_x__xx_ =
                            WelreLio.__xx__x__x_x__xxxxxx_x_x._xxxx______xxxxxx_x.__x_xxxx_xxx__x_x__x_xx_.Done;
                        statusTarget.__xx_x___x_x_xxxxxx_x__x(statusMessage);
                        Log.__xx_xx_xxxxxx_x_____xxx(
                            WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_xxxx__x_xxx__x______.FormatMessage(
                                DecodeString(">¦ýæôÀÅÕÚ\u009Eª¯°¯\u0093\u009A\u008A\u0092Ýdbw:U@J\u0016T*/7!@\n\u000F\u000C\\íåå¸÷ÇÛÑ\u009B¡¦½§²\u0080\u0098\u0096\u009E,)Uo}@\\GS.&uv",
                                    ">¦ýæôÀÅÕÚ\u009Eª¯°¯\u0093\u009A\u008A\u0092Ýdbw:U@J\u0016T*/7!@\n\u000F\u000C\\íåå¸÷ÇÛÑ\u009B¡¦½§²\u0080\u0098\u0096\u009E,)Uo}@\\GS.&uv") +
                                url + DecodeString("\u0082",
                                    "ï\u00AD©eä\u009CÀAS¨Ó\u009F!p")), 201);
                        var errorText = string.Format(
                            WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(
                                DecodeString("",
                                    "yÖtêÈ:¸\u0019"), 0, false), brainName);
                        ___x__x___xxx__xxxx_____._x__x____x_xxx__x__x_xxx.__xx_x___x_x_xxxxxx_x__x(
                            WelreLio.__xx__x__x_x__xxxxxx_x_x._xxxx______xxxxxx_x.___x____x_x__xxx_xxxxxxx(
                                errorText, itemId, brainId,
                                WelreLio.__xx__x__x_x__xxxxxx_x_x._xxxx______xxxxxx_x.__x_xxxx_xxx__x_x__x_xx_.Error,
                                WelreLio.__xx__x__x_x__xxxxxx_x_x._x___xx_x_x_x_x___x_xxx.None));
                    });
            }
            // Runs in both branches after the load call; it is skipped when the service member is
            // null.
            ___x__x___xxx__xxxx_____._xxxxxx_xxxx_x________?.___xxxxx_x__x_xxx____(brain);
        }

        /// <summary>
        /// When the service flag is set, the tab shows the active item's value with the brain name
        /// as tooltip; otherwise it shows the name, then the decoded separator, then that value.
        /// </summary>
        public void UpdateTabTitle()
        {
            if (BrainView == null)
            {
                return;
            }

            WelreLio._______x____xxxxx_x_xxxx._xxx_xxxxxxxx____xx___x brainState =
                BrainView._xxxxx_xxx_xx__xx__x_x_;
            ___x_x____x_x_xxxx_xxx tab =
                ((__xx_xx___xx_x_xx____xxx)Parent).
                __xxxxx___xxxx____x_x;
            string title = brainState._xxxx____x__x_xxx_x_x__._x_x_x_xx___xx_x___xxxxx;
            WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._____xxxxx______xx_x___ activeThought =
                brainState._x_x_x_xx_xx_____xxx_xxx;

            if (___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx.___xx__xxx_x____xxx_xx__)
            {
                title = activeThought.__xxxx_xx_xxxx__xx__x_;
                tab.TooltipText = brainState._xxxx____x__x_xxx_x_x__._x_x_x_xx___xx_x___xxxxx;
            }
            else
            {
                title += DecodeString("\u000C", "") +
                         activeThought.__xxxx_xx_xxxx__xx__x_;
            }

            tab._xx_xx_x__x_x___xx__x_x_ = title;
        }

        /// <summary>
        /// Raised by the brain view; the name is stored and the title recomputed on the UI thread,
        /// and the static call at the end is made after the work has been handed to
        /// Application.Invoke.
        /// </summary>
        private void OnTabNameChanged(string name)
        {
            Application.Invoke(() =>
            {
                BrainView._xxxxx_xxx_xx__xx__x_x_._xxxx____x__x_xxx_x_x__._x_x_x_xx___xx_x___xxxxx = name;
                UpdateTabTitle();
            }, true);
            __xxxxxx_xx_xxx__xxx_x_x._xxxx_x__xx_xxx_xxx_x__x();
        }

        /// <summary>
        /// For each view, the service is told first, using the view's state, then the view's own
        /// close method runs, and the reference is cleared, so a second call does nothing.
        /// </summary>
        public void CloseBrainViews()
        {
            if (BrainView != null)
            {
                ___x__x___xxx__xxxx_____._xxxxxx_xxxx_x________?._xxx_xx_xx_xxxx_xxxxxx_(
                    BrainView._xxxxx_xxx_xx__xx__x_x_._xxxx____x__x_xxx_x_x__);
                BrainView.__xxxx_____x___x_x__x_x();
                BrainView = null;
            }

            if (RemoteView != null)
            {
                ___x__x___xxx__xxxx_____._xxxxxx_xxxx_x________?._xxx_xx_xx_xxxx_xxxxxx_(
                    RemoteView._x__xx________x__xx_xxx_._xx_xxxxxxxxxxxx___xxx__._x_xx_x_x______x_xxx__x);
                RemoteView._x__x_x__xx_xxxx_x_xxxxx();
                RemoteView = null;
            }
        }

        /// <summary>
        /// Runs on the UI thread; a null brain clears the status shown on the parent tab.
        /// </summary>
        private void UpdateTabBrainStatus(WelreLio._______x____xxxxx_x_xxxx._xx___x_xxx_x_x_x_x_xxx brain)
        {
            Application.Invoke(() =>
            {
                ((__xx_xx___xx_x_xx____xxx)Parent).__xxxxx___xxxx____x_x.____x__x__xxxx_xxxxxx_x = brain;
            }, true);
        }

        /// <summary>
        /// True after ShowBrain or OpenRemoteView and false initially and after ShowHome, whatever
        /// Content currently holds.
        /// </summary>
        public bool IsBrainTab =>
            !isHomeShown;

        /// <summary>
        /// A static logger shared by every tab; the log calls in LoadBrainContent pass numeric
        /// codes along with their messages.
        /// </summary>
        private static readonly WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx.ILogger Log =
            WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_x_xxxxxxxx__x__x.GetLogger(
                DecodeString("", "µÐH\\Þ.W"));
    }
}
