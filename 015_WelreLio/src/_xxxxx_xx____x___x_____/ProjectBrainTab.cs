/*
 * Hosts one of three contents for a brain id inside a widget: a frame, a brain tab view or a
 * search view, swapped by assigning Content. ShowFrame builds the frame once and reuses it, while
 * ShowBrainTabView and ShowSearch build a new view on each call and then hand the tab to
 * SynchronizeTab, which can report progress through notices and the log. The class tracks the
 * current BrainId, which content kind is shown and the three view properties. Updates that touch
 * the parent are posted through Xwt.Application.Invoke, and every such path requires Parent to be
 * castable to _xxx_x___xxxx_xx_xxxxx__.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using WelreLio.Core.Models;
using WelreLio.Data;
using Clipboard = Xwt.Clipboard;
using Color = Xwt.Drawing.Color;
using Colors = Xwt.Drawing.Colors;
using Alignment = Xwt.Alignment;
using Font = Xwt.Drawing.Font;

using WelreLio._xxxxxx__x_xxxxx__xxx__;
using WelreLio.Desktop.Ui;
using WelreLio.Ui.Windows.Note;
using WelreLio.Utils;
using WelreLio._xxxxx_xx____x___x_____;
using WelreLio.___xxxx____x___x___xx_x_;
using WelreLio.Ui.Controls;
using WelreLio.Ui.Elements;
using WelreLio.Ui.Layout.Canvas;
using WelreLio.Ui.Shapes;
using WelreLio.Ui.Utils;
using WelreLio.Core.Helpers;
using WelreLio.Search;
using System.Threading;
using Xwt;
using WelreLio.Ui.Dialogs;
using Thread = System.Threading.Thread;
using WelreLio.Ui.ZipImport;
using ValviDex;
using Path = System.IO.Path;


namespace WelreLio._xxxxx_xx____x___x_____
{
    public class ProjectBrainTab : Xwt.Widget
    {
        /// <summary>
        /// Set by ShowBrainTabView and cleared only by ReleaseViews; while non-null, SwitchBrain
        /// does nothing and RefreshView and UpdateTabTitle act on this view.
        /// </summary>
        public __x__xx__x__xxx____xxx BrainTabView { get; private set; }
        /// <summary>
        /// Created lazily by ShowFrame and dropped by OpenTab, so the next ShowFrame after OpenTab
        /// builds a fresh frame and assigns its handler again.
        /// </summary>
        public __xx_x_xx_x___x__x__x___ TabFrame { get; private set; }
        public _x_xx__xxx_xx_xxxxx_xx_ SearchView { get; private set; }

        /// <summary>
        /// Turns text back into a string by XOR-ing each character with a mask derived from the
        /// key. The key must hold at least four characters, since indexes 0 to 3 are read.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            // The sum of the first four key characters becomes a char, so it wraps modulo 65536.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // The % binds tighter than ^, so the mask is (seed + i * 7) % 255 and always lies
                // in 0 to 254; for i = 3 it is (seed + 21) % 255.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Set to true by ShowFrame, ShowSearch and ShowBrainTabView; nothing here sets it back to
        /// false.
        /// </summary>
        public bool HasContent { get; private set; }

        public System.Guid BrainId { get; private set; }

        /// <summary>
        /// Starts true, so ShowsView is false until a view replaces the frame.
        /// </summary>
        private bool showsFrame = true;

        /// <summary>
        /// With showFrame false, Content stays empty until OpenTab, ShowFrame, ShowSearch or
        /// ShowBrainTabView is called.
        /// </summary>
        public ProjectBrainTab(System.Guid brainId, bool showFrame, bool reload = false)
        {
            BrainId = brainId;
            BackgroundColor = ___xxx__x___x___x_xx_.__xx_x___xxxx_x__xx___xx;
            if (showFrame)
                ShowFrame(brainId, reload);
        }

        /// <summary>
        /// Content is detached before disposal so the widget never keeps a reference to a disposed
        /// child.
        /// </summary>
        private void ClearContent()
        {
            if (Content is not null)
            {
                var oldcontent = Content;
                Content = null;
                oldcontent.Dispose();
            }
        }
        /// <summary>
        /// Disposes the current content and forgets the frame before building a view for the tab.
        /// The title is updated after the view exists, because UpdateTabTitle returns early while
        /// BrainTabView is null.
        /// </summary>
        public void OpenTab(OpenBrainInfo tab, bool reload)
        {
            ClearContent();
            TabFrame = null;
            ShowBrainTabView(tab, null, reload);
            UpdateTabTitle();
            UpdateBrainStatus(tab);
            AppController._xxxx__xx_xxx____x_x_x__(ParentWindow as _xx_x___xxx__x_x_x_xx_x_);
        }

        /// <summary>
        /// Ignored while a brain tab view is shown. Otherwise TabFrame must already exist, since it
        /// is used without a null check.
        /// </summary>
        public void SwitchBrain(System.Guid brainId)
        {
            if (BrainTabView is not null)
            {
                return;
            }
            BrainId = brainId;
            _xx_x___xxx__x_x_x_xx_x_.__xx_xxx___xxx_xxxx_x_xx(BrainId);
            TabFrame.____xx__x_x__x___xxxx_x(true);
        }

        /// <summary>
        /// Show a PbTabFrame.
        /// </summary>
        public void ShowFrame(System.Guid brainId, bool reload = false)
        {
            // Marks the frame as shown before anything else, so ShowsView reads false from here
            // on.
            showsFrame = true;
            BrainId = brainId;
            _xx_x___xxx__x_x_x_xx_x_.__xx_xxx___xxx_xxxx_x_xx(BrainId);
            ClearContent();
            // The handler is attached only when the frame is first built; a reused frame keeps its
            // handler.
            if (TabFrame is null)
            {
                TabFrame = new __xx_x_xx_x___x__x__x___(this);
                TabFrame._xx________xx____x_x = (tab) =>
                {
                    // A shared tab that meets the second condition gets a dialog and is not
                    // opened.
                    if (tab._x____x_xxx_xxx_x_xxxx_x == ___xxx_xxx__x_xxx_xxx__x.Shared
                    && _x_xxx____x___x__x_____x._x_xx_xx_x_x___xx__x_x_.__xx__xx___xxx____x_x___(tab))
                    {
                        _x_xxx____x___x__x_____x.Dialogs.__x__xxx_xx___xx___x____(
                            _x___x_xx____xxx_x_xxx__.GetText("Gallery", 0, false),
                            _x___x_xx____xxx_x_xxx__.GetText(DecodeString("ôíùú×÷þ", "\u008CHn&¶ü,"), 1, false));
                        return;
                    }

                    // BrainTile's static slot holds the tab only for the duration of the command
                    // call and is reset right after.
                    BrainTile.__x_xx_x_x_xx__xxx_x_xx = tab;
                    // Holding Command when the AppDescription flag is set, or Control otherwise,
                    // selects the second command type; without the modifier the other one runs.
                    if (Keyboard.CurrentModifiers.HasFlag(AppDescription._x_x___xx__x_xxx_____x_ ? ModifierKeys.Command : ModifierKeys.Control))
                        AppController.__xx_x__xx__xxxx_xx_xxx_<_x_xx_x_x__xx_xxx_xx__._xx_xx___xx_____x_xxx_xx>().__xx___x__x_x____x_xx_x_(new _xx_xx___x_xxxxx_xx__x__(__x_x__x_xxxxx__x__xx_._x____xx_x_x____x_xxxx__));
                    else
                        AppController.__xx_x__xx__xxxx_xx_xxx_<_x_xx_x_x__xx_xxx_xx__.__xx____x_xx______xxx__x>().__xx___x__x_x____x_xx_x_(new _xx_xx___x_xxxxx_xx__x__(__x_x__x_xxxxx__x__xx_._x____xx_x_x____x_xxxx__));

                    BrainTile.__x_xx_x_x_xx__xxx_x_xx = null;
                };
            }

            TabFrame.____xx__x_x__x___xxxx_x(reload);
            Content = TabFrame;

            HasContent = true;

            // Runs after Content has been replaced, so the brain tab and search views are released
            // and nulled only once they are no longer shown.
            ReleaseViews();
            Xwt.Application.Invoke(() =>
            {
                ((_xxx_x___xxxx_xx_xxxxx__)Parent)._xxx____x__xx_xxxx_xxxx_._______x____x___xx_xx_xx =
                    _x___x_xx____xxx_x_xxx__.GetText(DecodeString("", "\u000F\u0012\u001BãåÛ"), 0, false);

            }, true);

            // Passing null clears the tab held by the parent's status.
            UpdateBrainStatus(null);
        }
        /// <summary>
        /// Refreshes the brain tab view when present, otherwise the frame; with neither it does
        /// nothing.
        /// </summary>
        public void RefreshView()
        {
            if (BrainTabView is not null)
            {
                BrainTabView.___x___x________x___xxx.___x_x______x_x_x__x___x();
            }
            else
            {
                if (TabFrame is not null)
                {
                    TabFrame._x__xx_x_xx_x_____xx_xx_.___x_x______x_x_x__x___x();
                }
            }
        }
        /// <summary>
        /// Show the PbSearchTab
        /// </summary>
        public void ShowSearch(System.Guid brainId)
        {
            // Content is replaced without calling ClearContent or ReleaseViews.
            showsFrame = false;
            BrainId = brainId;
            SearchView = new _x_xx__xxx_xx_xxxxx_xx_(brainId);
            Content = SearchView;
            HasContent = true;
            // Progress is off, so SynchronizeTab passes null for all four callbacks.
            SynchronizeTab(SearchView.____xxxx___xxxx_xx_x____.__xx_xxx_x_______xx__x._xxxxx_xxx__x___x__xx_x_, false);
        }

        /// <summary>
        /// Deal all types of tabs
        /// </summary>
        public void ShowBrainTabView(OpenBrainInfo tab, ___x_x_xxxx_x__xx__xxxx_.__xxx__x__x__xxxxx state = null, bool reload = false)
        {
            showsFrame = false;
            _x__x__xx_xxx_x_xx__x_xx._x_xx___xxxx_x__x_xxx__x orientation;
            // A zero width or height means the widget has no layout size yet, and the second
            // orientation value is used.
            if (Size.Width == 0 || Size.Height == 0)
                orientation = _x__x__xx_xxx_x_xx__x_xx._x_xx___xxxx_x__x_xxx__x._xxxx__x___xxx_xx__xxxxx;
            else
                orientation = (Size.Width * 0.8 > Size.Height ? _x__x__xx_xxx_x_xx__x_xx._x_xx___xxxx_x__x_xxx__x.__xxxxx____x____xxx_____x_x_x__x__ : _x__x__xx_xxx_x_xx__x_xx._x_xx___xxxx_x__x_xxx__x._xxxx__x___xxx_xx__xxxxx);

            // The Count is read and discarded.
            _ = _xx_x___xxx__x_x_x_xx_x_._x__x_xx_x__xxxx_x_xx__x(tab.Id).Count;

            BrainTabView = new __x__xx__x__xxx____xxx(tab, BrainId, state, orientation);
            // Both callbacks are wired before the view is loaded, so name and status changes
            // raised during loading reach this tab.
            BrainTabView._x_xx__x__x___xxxx_x___x._xx_xx__xxxx_xx_xxxx_x = OnTabNameChanged;
            BrainTabView._x_xx__x__x___xxxx_x___x._xxx_x___xx_x_xxxx_x_x_x = UpdateBrainStatus;
            Content = BrainTabView;

            // The view is loaded only after it has become Content.
            BrainTabView._xx_xx__xx_xx_____xxxx__(reload);
            if (_x_xxx____x___x__x_____x.__xxxxx____x____xx___xx.____x__xxxx_xx_xx_xxxx<ClientCoordinator>().___xxxx_xxxx_x___xxxxxxx(BrainId))
            {
                BrainTabView.__xx_x___xx__xxxx_xxx___ = true;
            }
            HasContent = true;

            SynchronizeTab(tab, true);
        }


        /// <summary>
        /// Without progress the sync call gets null callbacks. With progress it gets four: one
        /// shows a persistent Info notice, one marks it Error and posts a warning with log, error
        /// and backlog counts, one updates the percentage, and one marks it Error, logs the error
        /// and posts a warning with the tab name.
        /// </summary>
        private void SynchronizeTab(OpenBrainInfo tab, bool showProgress)
        {
            var tabId = tab.UserId;

            var nodeId = tab.Id;

            if (!showProgress)
            {
                _x_xxx____x___x__x_____x._xx_x_xx_xxxxx__xx_xxxx_.__xxxx_x_xxxx_xxx___x(tabId, nodeId, null, null, null, null);
            }
            else
            {
                // This total is the denominator for every later progress update.
                long total = WelreLio.__xx_xx_xxxx___xxx_x_x__.SearchIndexer.__xx___x_____xx_xxxx__(tab);
                string name = tab.Name;
                // All four callbacks capture this interface together with the single status
                // notice, so each update reposts the same notice.
                IUserInteraction statusBar = _x_xxx____x___x__x_____x.Dialogs;

                Notice status = Notice.___x__x_x__x__xxx_x__x_x(
                    string.Format(_x___x_xx____xxx_x_xxx__.GetText(DecodeString("ÒåÿÌÂàß\u00A0º¬¾¸\u0096Å°\u008B`aa_s@NJP. ", ""), 0, false), name),
                    nodeId,
                    tabId,
                    Notice.NoticeKind.Info,
                    NoticeOptions.Persistent);

                _x_xxx____x___x__x_____x._xx_x_xx_xxxxx__xx_xxxx_.__xxxx_x_xxxx_xxx___x(

                    tabId,
                    nodeId,

                    (id) =>
                    {
                        statusBar.ShowNotification(status);
                    },

                    (id, logCount, errorCount, backlogCount) =>
                    {
                        status._x_xx____x_x__xxxx___ = Notice.NoticeKind.Error;
                        statusBar.ShowNotification(status);

                        var message = string.Format(
                            _x___x_xx____xxx_x_xxx__.GetText(DecodeString("¨\u0083\u0099ii]p}QIY]Mh\u000F&:\u000B\u00079\u0019\u001AàôÁÿÒÝÃÂ", "´\u0008#\u000B¥öÑ\u0087{ýTq"), 0, false),
                            logCount, errorCount, backlogCount);

                        statusBar.ShowNotification(Notice.___x__x_x__x__xxx_x__x_x(
                            message,
                            nodeId,
                            tabId,
                            Notice.NoticeKind.Warning,
                            NoticeOptions.Transient));
                    },


                    (id, updated, added, compacted) =>
                    {
                        // Floating-point division, so a zero total gives infinity or NaN instead
                        // of an exception. For updated 10, added 5, compacted 5 and total 40,
                        // percent is 50.00.
                        var percent = (updated + added + compacted) * 100.0 / total;

                        log._x__xxx___xx_xxx_x__xx_x(_x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(
                            DecodeString("QqBHL\u001B2;?0,\0\u001F\0@¡Êý÷ôÊ\u008B", "") + $"{nodeId}"
                            + DecodeString("kl", "»Ç¦\u001B\u009A\u0092") + $"{updated}"
                            + DecodeString("\u0083ÞÙ×Ê¡¥\u00A0¨ÎÉ", "X\u008D³\n\tw7(ë\u0098") + $"{added}"
                            + DecodeString("", ".´»D\u0001U¨4;ÕKSD") + $"{compacted}"
                            + DecodeString("\u0010VJ1-02\u000C\u0006\n\u0018\t÷¥²±", "^éG\u00A0Òæç¦È*Oz") + $"{percent:N2}"
                            + DecodeString("\u0004\u0001", "\u0017Z\u000E¡¤\rCäu¯Ä´\u0018"),
                            Array.Empty<object>()), 186);

                        // Capped at 99 and truncated, so 49.9 shows as 49 and this callback never
                        // shows 100.
                        status._xx___x___x_xxxxxx_xxxxx = (int)System.Math.Min(percent, 99);
                        statusBar.ShowNotification(status);
                    },



                    (id, error) =>
                    {
                        status._x_xx____x_x__xxxx___ = Notice.NoticeKind.Error;
                        statusBar.ShowNotification(status);

                        log.___xx_____xx__xx_x_xx_x_(_x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(
                            DecodeString(":¢ùâøüÉÉÞ\u009A®«¬£¯\u0096\u008E\u0096Ù`fk6iLN\u0012P.#+-|\u000E\u000B\u0008X\u0011éù´óÃßÕ\u0097Ýª¡£¶\u0084\u009C\u008A\u0092Ó%IkyDX[_R*qr", "°Áû\rì,ß") + error + DecodeString("Y", ""),
                            Array.Empty<object>()), 192);

                        var message = string.Format(
                            _x___x_xx____xxx_x_xxx__.GetText(DecodeString("ÎáûÈÆüÓÜ¶¨º¼\u0092É¬\u0087\u009Dme[wDBV|R %<(3\u0003\u0019\u0011", "Õ;µÅÑ.\u000C"), 0, false),
                            name);

                        statusBar.ShowNotification(Notice.___x__x_x__x__xxx_x__x_x(
                            message,
                            nodeId,
                            tabId,
                            Notice.NoticeKind.Warning,
                            NoticeOptions.Transient));
                    }
                    );
            }
            // Runs on both paths; the null-conditional skips it when that member is null.
            _x_xxx____x___x__x_____x._x__xxxx_x____xxxx_x_xx_?._x___xxxx__x_xx_xx_xxx_x(tab);
        }

        /// <summary>
        /// Does nothing unless a brain tab view is shown. When the flag is set, the type value
        /// becomes the title and the brain name becomes the tooltip; otherwise the title is the
        /// name, a decoded separator and the type value joined together.
        /// </summary>
        public void UpdateTabTitle()
        {
            if (BrainTabView is null)
            {
                return;
            }
            var state = BrainTabView._x_xx__x__x___xxxx_x___x;
            var owner = ((_xxx_x___xxxx_xx_xxxxx__)Parent)._xxx____x__xx_xxxx_xxxx_;
            var text = state.Brain.Name;

            var type = state.__x_____x__x__x__xxx_xx_;


            if (_x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x_xx_x______x__x_xxx_)
            {
                text = type.___xx_x__xxxxxx_xxxxxxx;


                owner.TooltipText = state.Brain.Name;
            }

            else
            {
                text = text + DecodeString("[", "Ó¢\u0082X\u008C}>") + type.___xx_x__xxxxxx_xxxxxxx;

            }
            owner._______x____x___xx_xx_xx = text;
        }

        /// <summary>
        /// Applies the new name and refreshes the title through Application.Invoke. The final call
        /// runs directly on the calling thread and may run before that block.
        /// </summary>
        private void OnTabNameChanged(string name)
        {
            Xwt.Application.Invoke(() =>
            {
                BrainTabView._x_xx__x__x___xxxx_x___x.Brain.Name = name;
                UpdateTabTitle();
            }, true);
            __x__xx_x_xx_x__x_xx_xx._xxxx__xx___x_____x_xx_();
        }

        /// <summary>
        /// The parent is updated through Application.Invoke, so this can be called from the view's
        /// callbacks on any thread; null clears the status.
        /// </summary>
        private void UpdateBrainStatus(OpenBrainInfo tab)
        {
            Xwt.Application.Invoke(() =>
            {
                ((_xxx_x___xxxx_xx_xxxxx__)Parent)._xxx____x__xx_xxxx_xxxx_._x_xx_x_xxxx_xx____xx_x_ = tab;
            }, true);
        }

        /// <summary>
        /// Each view is announced through the optional member, told to release, then nulled, so a
        /// second call does nothing.
        /// </summary>
        public void ReleaseViews()
        {
            if (BrainTabView is not null)
            {
                _x_xxx____x___x__x_____x._x__xxxx_x____xxxx_x_xx_?._xxxxxx_xx__x_xx__xxx_x(BrainTabView._x_xx__x__x___xxxx_x___x.Brain);
                BrainTabView.___x_x__x__xxxx_x___x_x_();
                BrainTabView = null;
            }
            if (SearchView is not null)
            {
                _x_xxx____x___x__x_____x._x__xxxx_x____xxxx_x_xx_?._xxxxxx_xx__x_xx__xxx_x(SearchView.____xxxx___xxxx_xx_x____.__xx_xxx_x_______xx__x._xxxxx_xxx__x___x__xx_x_);
                SearchView.___xxxx_xx__xxx_x___xx_();
                SearchView = null;
            }
        }

        /// <summary>
        /// True after ShowSearch, ShowBrainTabView or OpenTab, and false initially and after
        /// ShowFrame.
        /// </summary>
        public bool ShowsView => !showsFrame;
        /// <summary>
        /// One static logger is shared by all instances; the progress and error callbacks in
        /// SynchronizeTab write to it.
        /// </summary>
        private static readonly _x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x.ILogger log = _x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x.______xx_x__x___xxxx_xxx.GetLogger(DecodeString("¨lnPkAN@\u001Bx&9:,0\u0016C6\tãàþÃÿÇïÜÔµ\u00AD¡¢", "Iz\u008A®£$\u009EHk¯¹"));
    }
}
