/*
 * Builds a borderless, non-resizable, fixed-width popup window that lists entries of type
 * __x__x_xxxx_x_xx___x__x_ and lets the user act on them. The constructor builds the whole widget
 * tree once, in this order: a header, an optional section for the entry chosen by the Guid
 * argument, a pinned section, an unpinned section, and one row for each item from
 * _x_x_x____xxx__x_xx_x_xx(). The static _xx__xxx_xxxx__xx__ builds the entry rows and records
 * each row's label in a shared dictionary, so that ___x_x___x_xx_x____x___ can later rewrite those
 * texts and fill in version lines from a background task. Most click handlers dispose the window
 * first and then call into shared static objects, and selection ends with a redraw request to the
 * widget passed to the constructor. Display strings pass through _xxx_x_x_x_x_xx_xx_x_x, which
 * XOR-transforms its first argument.
 */
using Xwt;
using Xwt.Drawing;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using WelreLio;
using WelreLio._xxx_x___xx_xxx___;
using WelreLio._xxx_x___xx_xxx___._xxx_x___x_x__x_;
using WelreLio.____x_x___x___x_xxxx._xx___x_x_x___x_xxx___;
using WelreLio.____xx_x_xxxxx_xxxxx___;
using WelreLio.____xx_x_xxxxx_xxxxx___._x__x_x___x___x_____xx_x;
using WelreLio._xxxxxx___xxx____xx_x__x;

namespace WelreLio.____x_xxx__xxx___x_x_
{
    public sealed class ____xx_x_xxx_xx__xx___ : __xx__x___xxxx__xxx_x_xx
    {
        /// <summary>
        /// Also sets the size of the delete image in each entry row, and is subtracted from the row
        /// label width there.
        /// </summary>
        private const int _xxx__xx___xxxxx_xxx_xx = 25;//button size

        /// <summary>
        /// Fixed window width, also passed to _xx__xxx_xxxx__xx__ as the row width from which the
        /// label width is derived.
        /// </summary>
        private const int _xx__x__xx_xxxx___xx_xx_ = 350;

        /// <summary>
        /// Set in the constructor through an 'as' cast, so it is null when the source object is of
        /// another type; the filter and the selection handler dereference it.
        /// </summary>
        private __x_x______x_xxx_xxx_x__ ______xxx__x__xxx_x__;
        /// <summary>
        /// Guid given to the constructor; the value
        /// __x__x_xxxx_x_xx___x__x_._______x_xx___x__x_____ means no entry is selected, which skips
        /// the selected-entry section and the refresh work in ___x_x___x_xx_x____x___.
        /// </summary>
        private Guid _xxx_xx_x____x_____x_xxx;
        /// <summary>
        /// Entry resolved from that Guid, or null when the Guid is the special value or no entry
        /// matches it.
        /// </summary>
        private __x__x_xxxx_x_xx___x__x_ _xxx_xx___xx_______xxx__;
        /// <summary>
        /// Bold header label; ___x_x___x_xx_x____x___ replaces its text with the selected entry's
        /// fields.
        /// </summary>
        private Label _x__xx_xxxx__x_xx_x_x___;
        /// <summary>
        /// Created for every window but packed only when a selected entry exists.
        /// </summary>
        private Label _x_xxx__xxx_x_x____x_x_;
        /// <summary>
        /// Created only inside the selected-entry section; the background fetch in
        /// ___x_x___x_xx_x____x___ fills it under the same condition.
        /// </summary>
        private Label ___x____x__xx___xxxxxxx_;
        /// <summary>
        /// Also created only for the selected entry; it shows a placeholder text while the fetch
        /// runs and then either the fetched value or a fallback text.
        /// </summary>
        private Label __x___xx_xx_____xx___x;
        /// <summary>
        /// Maps each row's entry to its label so that the refresh can rewrite row texts;
        /// _xx__xxx_xxxx__xx__ fills it through its dictionary argument.
        /// </summary>
        private Dictionary<__x__x_xxxx_x_xx___x__x_, Label> _xxx___x__x_x____xxx__xx;
        /// <summary>
        /// Widget passed to the constructor (also handed to the base); QueueDraw is called on it
        /// after a successful selection.
        /// </summary>
        private __xx_x_x_x_x_x__x_xx_x_ _x_x__x_xx_x_x_x______x_;
        /// <summary>
        /// Column of the selected-entry section; the refresh task appends version lines to it.
        /// </summary>
        private VBox _xxx___x_x__x__xxx____x_;
        /// <summary>
        /// Outer column holding every section; its 1-unit margin lets contentBox's background show
        /// around it as a frame.
        /// </summary>
        private VBox _xx__x_xx_x_x__xxxxx_x_x;

        public ____xx_x_xxx_xx__xx___(__xx_x_x_x_x_x__x_xx_x_ _xx_x_xx_xx__x__x_x_xx, Guid _x_xx_x___xxx__x__x_xxx)
                : base(_xx_x_xx_xx__x__x_x_xx)
        {
            _x_x__x_xx_x_x_x______x_ = _xx_x_xx_xx__x__x_x_xx;

            // Turns off the title bar and window border, keeps the size fixed and hides the window
            // from the taskbar.
            Decorated = false;
            Resizable = false;
            ShowInTaskbar = false;
            Padding = 0;
            Width = _xx__x__xx_xxxx___xx_xx_;

            _xxx_xx_x____x_____x_xxx = _x_xx_x___xxx__x__x_xxx;
            // Resolved before any widget is built, because both the info label and the
            // selected-entry section depend on a non-null result.
            _xxx_xx___xx_______xxx__ = _xxx__xx_xx_xx_xxxx___(_x_xx_x___xxx__x__x_xxx);
            ______xxx__x__xxx_x__ = ___xx____xxxxxx_xx_x__x._x_x_x_xx_xxxx_xxxx_xx_.___xxxx_____x__x__x_x_x_.
                ___x__x_xx_x_xxx__x__xxx.__x_x_xxxx__x_xx_xx_x___ as __x_x______x_xxx_xxx_x__;

            _xx__x_xx_x_x__xxxxx_x_x = new VBox
            {
                Margin = 1,
                BackgroundColor = ___xx_xx_____x_x__x_x._________x__xxxx_xxx_x__
            };

            //header
            var headerAlign = Alignment.Start;
            // Initial header text; it stays unless an entry is selected and
            // ___x_x___x_xx_x____x___ runs.
            _x__xx_xxxx__x_xx_x_x___ = new _x____xxx__x_x__x__x_xx(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(
                _xxx_x_x_x_x_xx_xx_x_x("O{xLHI\u001B} )>-1\u0012C8\u0014áèüØðÉÕ", "»Ñé\u0093\u0087ì&¸ù¤`"), 0, false))
            {
                TextAlignment = Alignment.Center,
                Margin = 5
            };
            // WithWeight returns a new font, so the result has to be assigned back for the bold
            // weight to take effect.
            _x__xx_xxxx__x_xx_x_x___.Font = _x__xx_xxxx__x_xx_x_x___.Font.WithWeight(FontWeight.Bold);

            var headerBox = new VBox
            {
                BackgroundColor = ___xx_xx_____x_x__x_x._xxx__x__x___xx_____xxx,
                Margin = 0,
                Spacing = 0
            };
            headerBox.PackStart(_x__xx_xxxx__x_xx_x_x___, true, true);

            //Info message. Eg new version available
            _x_xxx__xxx_x_x____x_x_ = new _x____xxx__x_x__x__x_xx
            {
                TextAlignment = Alignment.Center,
                MarginBottom = 5
            };
            // Same test as the selected-entry section below; when it holds, the header loses its
            // bottom margin so the info label sits directly under it.
            if (_x_xx_x___xxx__x__x_xxx != __x__x_xxxx_x_xx___x__x_._______x_xx___x__x_____ &&
                _xxx_xx___xx_______xxx__ != null)
            {
                _x_xxx__xxx_x_x____x_x_.Text = _xxx_xx___xx_______xxx__._xx__x_x_____xx__xx___x_;
                _x__xx_xxxx__x_xx_x_x___.MarginBottom = 0;

                headerBox.PackStart(_x_xxx__xxx_x_x____x_x_, true, true);
            }

            var headerBorder = new VBox
            {
                BackgroundColor = ___xx_xx_____x_x__x_x.__x_x_x_x__x_xxx__x_xx_x
            };
            headerBorder.PackStart(headerBox, true, true);
            _xx__x_xx_x_x__xxxxx_x_x.PackStart(headerBorder);

            // Declared here but assigned only after the selected-entry section, from the filtered
            // entry list.
            List<__x__x_xxxx_x_xx___x__x_> pinnedChangelogs, unpinnedChangelogs;

            // Reused: first it holds the pinned body, then it is reassigned to the unpinned body,
            // which also receives the item rows.
            VBox changelogsBody;
            //current version changelog
            if (_x_xx_x___xxx__x__x_xxx != __x__x_xxxx_x_xx___x__x_._______x_xx___x__x_____ &&
                _xxx_xx___xx_______xxx__ != null)
            {
                // The two labels packed first start empty and are filled later by
                // ___x_x___x_xx_x____x___; the version line below is filled immediately.
                _xxx___x_x__x__xxx____x_ = new VBox { Spacing = 2, MarginRight = 5 };
                ___x____x__xx___xxxxxxx_ = new _x____xxx__x_x__x__x_xx { TextAlignment = headerAlign, MarginLeft = 5 };
                _xxx___x_x__x__xxx____x_.PackStart(___x____x__xx___xxxxxxx_);
                __x___xx_xx_____xx___x = new _x____xxx__x_x__x__x_xx { TextAlignment = headerAlign, MarginLeft = 5 };
                _xxx___x_x__x__xxx____x_.PackStart(__x___xx_xx_____xx___x);
                // _xx__xx___x___x_x__xx___ uses First, so it throws InvalidOperationException when
                // no item carries this entry's ___x__x_x_x_x__xxx_xx_ Guid.
                var modInfo = _xx__xx___x___x_x__xx___(_xxx_xx___xx_______xxx__.___x__x_x_x_x__xxx_xx_);
                // GetText is given the two modInfo values as its format arguments.
                var clientVersionLabel = new _x____xxx__x_x__x__x_xx(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(
                    _xxx_x_x_x_x_xx_xx_x_x("", "bÖÅjStj´¼¨G.Å"),
                    new string[] { modInfo._xx__xx___x_x_xx_x____, modInfo._____x_xx______xxx_xxx_ }))
                {
                    TextAlignment = headerAlign,
                    MarginLeft = 5
                };
                _xxx___x_x__x__xxx____x_.PackStart(clientVersionLabel);

                _xx__x_xx_x_x__xxxxx_x_x.PackStart(_xxx___x_x__x__xxx____x_);

                //restart link
                var link = new LinkLabel
                {
                    Text = WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(
                        _xxx_x_x_x_x_xx_xx_x_x("y-*>6\u0007I/\u0016\u001Fìÿÿì±åÂÚÝ«®¥¥»±\u009B\u009C¼cjdxldYGR", "\u0008À²Á\u008EÅ÷"), 0, false),
                    MarginLeft = 5
                };
                // Builds the target from a static string plus a decoded suffix and passes true as
                // the second argument.
                link.NavigateToUrl += (sender, args) =>
                {
                    _xx__x_x__xx_x_____x_x_.___x__x_____xx__xxxxx_xx(_x___xx__xx___x_xx_x_xxx._xx__x_x__x__x_xx_xxx__x +
                        _xxx_x_x_x_x_xx_xx_x_x("\\\u001BâëàãóÐ\u0084ÆÎ¯ê¨´¿\u0097\u0085\u0083Õarz}", "Y\u007F)qågþÐçK´\u0092A8"), true);
                };

                _xx__x_xx_x_x__xxxxx_x_x.PackStart(link);

                //view current modified link
                var viewModifiedLink = new LinkLabel
                {
                    Text = WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(
                        _xxx_x_x_x_x_xx_xx_x_x("\u008A¼½\u008F\u0085\u0096ÖMf`t{FoILZ4#57#\n\u0013\u0018\u000Bëøà´õÁÛÚØ", "\u0014}øD´Õõ\u009F-ÀAs"), 0, false),
                    MarginLeft = 5
                };
                viewModifiedLink.NavigateToUrl += (sender, args) =>
                {
                    // Calls _x_xx__xxx__xxx_xx__xx_(false) first, then creates ________x__x_x_xxx_
                    // for the same Guid and runs it against the shared static object.
                    _x_xx__xxx__xxx_xx__xx_(false);
                    var attemptMod = new ________x__x_x_xxx_(_x_xx_x___xxx__x__x_xxx);
                    attemptMod._xx_xxxxxxx_x__xxxxx__(___xx____xxxxxx_xx_x__x._x_x_x_xx_xxxx_xxxx_xx_);
                };

                _xx__x_xx_x_x__xxxxx_x_x.PackStart(viewModifiedLink);

                //close button is put in its separate hbox to get the right alignment
                var closeBox = new HBox { Spacing = 0 };
                // The right margin comes from _x__x_xx___x____xx_x_x_, which is 0 or 5 depending
                // on a ClientInfo flag.
                Button closeButton = new _x____x__x_x__xxx____x_(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(
                    _xxx_x_x_x_x_xx_xx_x_x("\u0088º»\u008D\u0087\u0088Ø¼fo|oO\\\u0001zR#$'-", "¢Ñ\u0017Aä("), 0, false))
                { MarginRight = _x__x_xx___x____xx_x_x_ };
                closeButton.MarginLeft = 5;
                closeButton.Clicked += delegate
                {
                    // Unlike the other handlers, this one does not dispose the window; it passes
                    // the selected entry and false to the static method.
                    ___xx__x_x__x_______x.____xx__xxx_xxxxxx__x___(_xxx_xx___xx_______xxx__, false);
                };
                // headerAlign is set to Start above, so the button is packed at the start; setting
                // headerAlign to End moves it to the far edge.
                if (headerAlign == Alignment.End)
                {
                    closeBox.PackEnd(closeButton);
                }
                else
                {
                    closeBox.PackStart(closeButton);
                }
                _xx__x_xx_x_x__xxxxx_x_x.PackStart(closeBox);
            }


            // changelogs --------------------------------------------

            var otherChangelogs = ___xx__x_x__x_______x._x_x__x__xxx_x__x_____xx.__x_x_xxx_xxxxx__xxx__xx
                .Where(changelog => changelog.__x_x_x_xx_xxx_x__xxxxx != ______xxx__x__xxx_x__.___xxxxxx__x__x_x__xx___).ToList();
            // Entries whose id equals ______xxx__x__xxx_x__.___xxxxxx__x__x_x__xx___ were left out
            // above; the rest are split by the _x____xx_x_x__x_xx___x_ flag into two disjoint
            // lists.
            pinnedChangelogs = otherChangelogs
                .Where(changelog => changelog._x____xx_x_x__x_xx___x_).ToList();
            unpinnedChangelogs = otherChangelogs
                .Where(changelog => !changelog._x____xx_x_x__x_xx___x_).ToList();
            //sort alphabetically
            pinnedChangelogs.Sort();
            // Each list is sorted by the element type's default comparison, and each list is
            // sorted on its own, so pinned entries always come before unpinned ones.
            unpinnedChangelogs.Sort();

            // Created before any rows are built, so that each call to _xx__xxx_xxxx__xx__ can
            // register its label here.
            _xxx___x__x_x____xxx__xx = new Dictionary<__x__x_xxxx_x_xx___x__x_, Label>();

            //display pinned and unpinned differently
            if (pinnedChangelogs.Count > 0)
            {
                //add pinned changelogs header
                var headerPinned = _xxx__x_xxxx____xxx_xxxx(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(
                    _xxx_x_x_x_x_xx_xx_x_x("", "¹bhQ\u0082\u007FH Õr:."), 0, false));
                // The pinned header and body are added only when at least one pinned entry exists;
                // the header for the other entries further down is always added.
                _xx__x_xx_x_x__xxxxx_x_x.PackStart(headerPinned);

                changelogsBody = new VBox { MarginLeft = 5, MarginBottom = 5 };
                _xx__x_xx_x_x__xxxxx_x_x.PackStart(changelogsBody);

                foreach (var changelog in pinnedChangelogs)
                {
                    // Every row gets the window width, a shared row height, the label dictionary,
                    // and two callbacks: a click selects the entry through
                    // __xxxx_xx__x_____xx____, and the delete button removes it through
                    // __xx__x____xx__x__xxx__x.
                    var tempTransientWindow = _xx__xxx_xxxx__xx__(
                        changelog, _xx__x__xx_xxxx___xx_xx_, _x____x_x_xx____xx_xxx__.__xx__x___xx_x____x, _xxx___x__x_x____xxx__xx,
                        _xxx_x_____x_xx__xx___: clicked => __xxxx_xx__x_____xx____(clicked),
                         __xxxxx___x_x_xx_x__xx: removed => __xx__x____xx__x__xxx__x(removed)
                    );

                    changelogsBody.PackStart(tempTransientWindow);
                }
            }

            //add changelogs header (all of them)
            {
                var headerUnpinned = _xxx__x_xxxx____xxx_xxxx(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(
                    _xxx_x_x_x_x_xx_xx_x_x("", "ò!SÐö\u0085b"), 0, false));
                _xx__x_xx_x_x__xxxxx_x_x.PackStart(headerUnpinned);

                // From here on changelogsBody is the unpinned body, which receives both the
                // unpinned entry rows and the item rows.
                changelogsBody = new VBox { MarginLeft = 5, MarginBottom = 5 };
                _xx__x_xx_x_x__xxxxx_x_x.PackStart(changelogsBody);
                Image buttonImage;

                foreach (var changelog in unpinnedChangelogs)
                {
                    var tempTransientWindow = _xx__xxx_xxxx__xx__(
                    changelog, _xx__x__xx_xxxx___xx_xx_, _x____x_x_xx____xx_xxx__.__xx__x___xx_x____x, _xxx___x__x_x____xxx__xx,
                     _xxx_x_____x_xx__xx___: clicked => __xxxx_xx__x_____xx____(clicked),
                      __xxxxx___x_x_xx_x__xx: removed => __xx__x____xx__x__xxx__x(removed)
                    );

                    changelogsBody.PackStart(tempTransientWindow);
                }

                {
                    // Loaded once and shared by the remove button of every item row.
                    buttonImage = _xx__x_x__xx_x_____x_x_._x_______xx_____x_xxxx__(
                        _xxx_x_x_x_x_xx_xx_x_x("ÓæðÞÑËØÖ\u0091\u0082¨§°\u0096\u0086\u0080Ù·kls~Q\u0007qSZ\u0004/05\u0014\u0006\u001BX\rêì", "ifÜÚïì\u0080fúà"), true);

                    // One row for each item from the same sequence that _xx__xx___x___x_x__xx___
                    // searches.
                    foreach (var changelog in ___xx__x_x__x_______x._x_x__x__xxx_x__x_____xx._x_x_x____xxx__x_xx_x_xx())
                    {
                        // The handlers below capture this local, so each row acts on its own item.
                        var nonClosedChangelog = changelog;
                        var hbox = new HBox();
                        hbox.HeightRequest = _x____x_x_xx____xx_xxx__.__xx__x___xx_x____x; //room to fit the button comfortably

                        var changelogRemoveButton = new __xxx__xxxxxx___x_______(buttonImage, ButtonStyle.AlwaysBorderless);
                        changelogRemoveButton._xx__x_xx__xx___xx_x___x += (sender, args) =>
                        {
                            // The window is disposed before _x_x_x____xxx_____x_x_ runs, so it
                            // closes whatever that call does.
                            Dispose();
                            ___xx____xxxxxx_xx_x__x._x_x_x____xxx_____x_x_(nonClosedChangelog);
                        };
                        //center the button vertically
                        changelogRemoveButton.MarginLeft = changelogRemoveButton.MarginRight = (_x____x_x_xx____xx_xxx__.__xx__x___xx_x____x - buttonImage.Width) * 0.5;
                        hbox.PackStart(changelogRemoveButton);

                        // The text is the localized string, then a decoded separator, then the
                        // item's _xx__xx___x_x_xx_x____.
                        Label button = new _x____xxx__x_x__x__x_xx(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(
                            _xxx_x_x_x_x_xx_xx_x_x("\0\"35\u000F\0@4\u001Fàåäöë\u0088áÛÜ«§\u0084¸", ""), 0, false)
                            + _xxx_x_x_x_x_xx_xx_x_x("õ", "¥wñÆÈ4×¾Òi\u0090®\u0085") + nonClosedChangelog._xx__xx___x_x_xx_x____);
                        hbox.PackStart(button);

                        // Setting Handled keeps the press from being processed further; otherwise
                        // it does the same as the remove button.
                        button.ButtonPressed += (s, v) => { v.Handled = true; Dispose(); ___xx____xxxxxx_xx_x__x._x_x_x____xxx_____x_x_(nonClosedChangelog); };

                        // The cast exposes the item's Guid, and the row is disabled only when that
                        // Guid equals the static ___xxxx__xxxx_xx____xxx and the static flag
                        // _x_xxxxxx___x_xx___x___ is set; both controls then stop taking input and
                        // the label is greyed with a different color.
                        if (((___x___x_xxxx__x)nonClosedChangelog).__x__xxxx_x_xx__x_x__x == _x___xx__xx___x_xx_x_xxx.___xxxx__xxxx_xx____xxx &&
                            _x___xx__xx___x_xx_x_xxx._x_xxxxxx___x_xx___x___)
                        {
                            changelogRemoveButton.Sensitive = false;
                            button.Sensitive = false;
                            button.TextColor = ___xx_xx_____x_x__x_x.__x__x___xxxx__x_xx__;
                        }

                        changelogsBody.PackStart(hbox);
                    }
                }
            }

            // This background shows through the 1-unit margin of the outer column and forms the
            // window's frame.
            var contentBox = new VBox { BackgroundColor = ___xx_xx_____x_x__x_x.__x_x_x_x__x_xxx__x_xx_x };
            contentBox.PackStart(_xx__x_xx_x_x__xxxxx_x_x);

            // Content is assigned only once the whole tree has been built.
            Content = contentBox;
        }

        /// <summary>
        /// Builds a section heading: a colored row holding a centered label, wrapped in a box of
        /// the border color; the 1-unit top and bottom margins let the border color show above and
        /// below the label.
        /// </summary>
        private Widget _xxx__x_xxxx____xxx_xxxx(string _xxxx_xx_xx_x_x____x_xx_)
        {
            var internalHbox = new HBox
            {
                BackgroundColor = ___xx_xx_____x_x__x_x._xxx__x__x___xx_____xxx,
                MarginTop = 1,
                MarginBottom = 1,
                MarginRight = 0
            };
            internalHbox.PackStart(new _x____xxx__x_x__x__x_xx(_xxxx_xx_xx_x_x____x_xx_)
            { TextAlignment = Alignment.Center, Margin = 5, }, true, true);


            var borderBox = new VBox
            {
                BackgroundColor = ___xx_xx_____x_x__x_x.__x_x_x_x__x_xxx__x_xx_x
            }; //the border

            borderBox.PackStart(internalHbox, true, true);
            return borderBox;
        }

        /// <summary>
        /// Builds one entry row for any caller: an icon, a truncating label and, under certain
        /// conditions, a delete button at the far end. Clicks go through the two callbacks, and the
        /// label is registered in the given dictionary for later text updates.
        /// </summary>
        public static Widget _xx__xxx_xxxx__xx__(__x__x_xxxx_x_xx___x__x_ _x__x_xxxx_xx_____x__x, int ____x___x___xxxx_xxx_, int _x__xx_x____xxx_xx___x_x,
                Dictionary<__x__x_xxxx_x_xx___x__x_, Label> ___xxx_x___xxx_x___xxx__,
            Action<__x__x_xxxx_x_xx___x__x_> _xxx_x_____x_xx__xx___, Action<__x__x_xxxx_x_xx___x__x_> __xxxxx___x_x_xx_x__xx
        )
        {
            var hbox = new HBox { Spacing = 5 }; //the spacing between the XButton and the rest
            // A button release anywhere on the row reports the entry through the click callback.
            hbox.ButtonReleased += delegate
            {
                _xxx_x_____x_xx__xx___(_x__x_xxxx_xx_____x__x);
            };

            // The icon comes from a static lookup keyed by the entry's id and the row height; the
            // widget receives half the row height as its second argument.
            hbox.PackStart(new __x_xx__xx__x____x__x_xx(___xx__x_x__x_______x.______xx_xxxx_xx_xxxx_xx._xxx___xx__x_xxxxx_x____(
                _x__x_xxxx_xx_____x__x.__x_x_x_xx_xxx_x__xxxxx, _x__xx_x____xxx_xx___x_x, null), _x__xx_x____xxx_xx___x_x * 0.5));

            // The label width leaves room for the icon, the button and 20 units of slack; with
            // width 350 and a row height of 30, the label gets 350 - (30 + 25 + 20) = 275.
            Label label = new _x____xxx__x_x__x__x_xx(_x__x_xxxx_xx_____x__x._xx__x_x_____xx__xx___x_)
            {
                Ellipsize = EllipsizeMode.End,
                WidthRequest = ____x___x___xxxx_xxx_ - (_x__xx_x____xxx_xx___x_x + _xxx__xx___xxxxx_xxx_xx + 20)
            };

            // Only entries with _x_xx___xxx_xx_xx_xxxx set get the composed text; all others keep
            // _xx__x_x_____xx__xx___x_.
            if (_x__x_xxxx_xx_____x__x._x_xx___xxx_xx_xx_xxxx != null)
            {
                // First throws InvalidOperationException if no item matches the entry's
                // ___x__x_x_x_x__xxx_xx_.
                var modInfo = _xx__xx___x___x_x__xx___(_x__x_xxxx_xx_____x__x.___x__x_x_x_x__xxx_xx_);
                label.Text = _x__x_xxxx_xx_____x__x.____xx____xxx__xx__x_x + _xxx_x_x_x_x_xx_xx_x_x("\u001C", "")
                    + _x__x_xxxx_xx_____x__x.__xxx_xx__x_xx_x__xxxx_x + _xxx_x_x_x_x_xx_xx_x_x("Ø(", "")
                    + _x__x_xxxx_xx_____x__x._x_xx___xxx_xx_xx_xxxx + _xxx_x_x_x_x_xx_xx_x_x("V", "äë³ú²\u008F§\u008Fì<³¿%ì");

                // The modInfo value is appended only when the entry's Guid differs from the static
                // ___xxxx__xxxx_xx____xxx.
                if (_x__x_xxxx_xx_____x__x.___x__x_x_x_x__xxx_xx_ != _x___xx__xx___x_xx_x_xxx.___xxxx__xxxx_xx____xxx)
                {
                    label.Text += _xxx_x_x_x_x_xx_xx_x_x("", "") + modInfo._xx__xx___x_x_xx_x____;
                }
            }

            // A null dictionary skips registration; Dictionary.Add throws ArgumentException if the
            // same entry is registered twice in one dictionary.
            ___xxx_x___xxx_x___xxx__?.Add(_x__x_xxxx_xx_____x__x, label);

            hbox.PackStart(label);

            //Only create the delete button if list isn't pinned, and is in primary list
            if (!_x__x_xxxx_xx_____x__x._x____xx_x_x__x_xx___x_ &&
                ___xx__x_x__x_______x._x_x__x__xxx_x__x_____xx._x_xxx_xx_x_x___xxx__xx_(
                    _x__x_xxxx_xx_____x__x.__x_x_x_xx_xxx_x__xxxxx, false, true, false).Count == 0)
            {
                // Built only when the entry is not flagged and the query with (id, false, true,
                // false) returns an empty list; the image is resized to _xxx__xx___xxxxx_xxx_xx.
                var closeButton = new __xxx__xxxxxx___x_______(_xx__x_x__xx_x_____x_x_._x_______xx_____x_xxxx__(
                    _xxx_x_x_x_x_xx_xx_x_x("", "Ü\u00ADø]+ÓT\u00A01O"), true).WithSize(_xxx__xx___xxxxx_xxx_xx), ButtonStyle.AlwaysBorderless);

                closeButton._xx__x_xx__xx___xx_x___x += (sender, args) =>
                {
                    // Invoke needs a non-null callback; both calls in the constructor pass
                    // lambdas.
                    __xxxxx___x_x_xx_x__xx.Invoke(_x__x_xxxx_xx_____x__x);
                };

                hbox.PackEnd(closeButton);
            }

            return hbox;
        }

        /// <summary>
        /// Finds the item whose Guid, reached by casting to ___x___x_xxxx__x, equals the argument;
        /// First throws InvalidOperationException when none matches.
        /// </summary>
        private static _x___xx__xx___x_xx_x_xxx _xx__xx___x___x_x__xx___(Guid ____xxxxxxxxxxxx_x___x__)
        {
            return ___xx__x_x__x_______x._x_x__x__xxx_x__x_____xx._x_x_x____xxx__x_xx_x_xx()
                .First(info => ((___x___x_xxxx__x)info).__x__xxxx_x_xx__x_x__x == ____xxxxxxxxxxxx_x___x__);
        }

        /// <summary>
        /// Returns null for the special no-selection Guid; SingleOrDefault returns null when no
        /// entry matches and throws InvalidOperationException when more than one entry does.
        /// </summary>
        private __x__x_xxxx_x_xx___x__x_ _xxx__xx_xx_xx_xxxx___(Guid __x_xxx_xxx_x_xx_xxx__xx)
        {
            if (__x_xxx_xxx_x_xx_xxx__xx == __x__x_xxxx_x_xx___x__x_._______x_xx___x__x_____) return null;

            var changelog = ___xx__x_x__x_______x._x_x__x__xxx_x__x_____xx.__x_x_xxx_xxxxx__xxx__xx
                .SingleOrDefault(entry => entry.__x_x_x_xx_xxx_x__xxxxx == __x_xxx_xxx_x_xx_xxx__xx);

            // A missing entry is logged with the Guid as the format argument and code 255, and
            // null is still returned.
            if (changelog == null)
                _x_xx__x_xxxxxxx__xx__.____xxxxx___xx__xx_x__x_(
                    WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(
                        _xxx_x_x_x_x_xx_xx_x_x("", "b\u0082,××mç¬`ô\u0010Þ\u0012"), new object[] { __x_xxx_xxx_x_xx_xxx__xx }), 255);

            return changelog;
        }

        /// <summary>
        /// Closes the window, then asks the shared static object to remove the given entry.
        /// </summary>
        private void __xx__x____xx__x__xxx__x(__x__x_xxxx_x_xx___x__x_ _xx__xxx____x_x_x_x_xx_x)
        {
            Dispose(); //close whole screen

            ___xx__x_x__x_______x._x_x__x__xxx_x__x_____xx._xxx_x___xxxx_xx_xx_xx_(_xx__xxx____x_x_x_x_xx_x);
        }

        /// <summary>
        /// Closes the window, then selects the entry: a flagged entry is selected directly by its
        /// id, any other entry goes through ___x_xx_x__x_x__xxxxx_, and selection happens only if
        /// that yields a Guid.
        /// </summary>
        private void __xxxx_xx__x_____xx____(__x__x_xxxx_x_xx___x__x_ _x_xxx_xxx__xxx_____x__)
        {
            Dispose(); //close whole screen

            if (_x_xxx_xxx__xxx_____x__._x____xx_x_x__x_xx___x_)
            {
                ___xx__x_x__x_______x.__x_x____xxxxxx__xx_xx_ = _x_xxx_xxx__xxx_____x__.__x_x_x_xx_xxx_x__xxxxx;

                // The target method depends on whether _x___x__x__xx_xxxx_x_xx is null; the other
                // path passes the id together with false.
                if (______xxx__x__xxx_x__._x___x__x__xx_xxxx_x_xx != null)
                {
                    ______xxx__x__xxx_x__.____xxx____xx_xxxx_x_x_x(_x_xxx_xxx__xxx_____x__.__x_x_x_xx_xxx_x__xxxxx);
                }
                else
                {
                    ______xxx__x__xxx_x__._xx_x_xxxxxxx_xx____x___(_x_xxx_xxx__xxx_____x__.__x_x_x_xx_xxx_x__xxxxx, false);
                }

                // Asks the widget passed to the constructor to redraw so that it shows the new
                // selection.
                _x_x__x_xx_x_x_x______x_.QueueDraw();
            }
            else
            {
                // The helper is built from the matching item and the entry's text; after
                // _xx_xxxxxxx_x__xxxxx__ its __x__x_x_xxx_x_x_x____ holds the result.
                var attemptMod = new ___x_xx_x__x_x__xxxxx_(_xx__xx___x___x_x__xx___(_x_xxx_xxx__xxx_____x__.___x__x_x_x_x__xxx_xx_), _x_xxx_xxx__xxx_____x__._xx__x_x_____xx__xx___x_);
                attemptMod._xx_xxxxxxx_x__xxxxx__(___xx____xxxxxx_xx_x__x._x_x_x_xx_xxxx_xxxx_xx_);

                // An empty Guid means nothing is selected; the window is already disposed, but no
                // redraw is requested.
                if (attemptMod.__x__x_x_xxx_x_x_x____ != System.Guid.Empty)
                {
                    ___xx__x_x__x_______x.__x_x____xxxxxx__xx_xx_ = attemptMod.__x__x_x_xxx_x_x_x____;

                    if (______xxx__x__xxx_x__._x___x__x__xx_xxxx_x_xx != null)
                    {
                        ______xxx__x__xxx_x__.____xxx____xx_xxxx_x_x_x(attemptMod.__x__x_x_xxx_x_x_x____);
                    }
                    else
                    {
                        ______xxx__x__xxx_x__._xx_x_xxxxxxx_xx____x___(_x_xxx_xxx__xxx_____x__.__x_x_x_xx_xxx_x__xxxxx, false);
                    }

                    _x_x__x_xx_x_x_x______x_.QueueDraw();
                }
            }
        }

        /// <summary>
        /// Update existing data.
        /// </summary>
        public void ___x_x___x_xx_x____x___()
        {
            // Same test as in the constructor, which guarantees that the selected-entry labels and
            // box exist.
            if (_xxx_xx_x____x_____x_xxx != __x__x_xxxx_x_xx___x__x_._______x_xx___x__x_____ && _xxx_xx___xx_______xxx__ != null)
            {
                // The header becomes the entry's three fields joined by decoded separators.
                _x__xx_xxxx__x_xx_x_x___.Text = _xxx_xx___xx_______xxx__.____xx____xxx__xx__x_x + _xxx_x_x_x_x_xx_xx_x_x("*", "çÜ/\u00166ç\u009AúìÌ")
                    + _xxx_xx___xx_______xxx__.__xxx_xx__x_xx_x__xxxx_x + _xxx_x_x_x_x_xx_xx_x_x("}L", "")
                    + _xxx_xx___xx_______xxx__._x_xx___xxx_xx_xx_xxxx + _xxx_x_x_x_x_xx_xx_x_x("l", "èê]\u00147+ßdø\u009C");

                _x_xxx__xxx_x_x____x_x_.Text = _xxx_xx___xx_______xxx__
                    ._xx__x_x_____xx__xx___x_;

                // Placeholder text that stays until the background fetch completes.
                __x___xx_xx_____xx___x.Text = WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.
                    GetText(_xxx_x_x_x_x_xx_xx_x_x("¿jk}wx\u0008lWX-<>#p&\u0003\u001D\u000EàëûÿóÃø×Ë¶¢¼", "ÓÕÞs(¯'Ûf"), 0, false);

                // The fetch and its .Data read run on the thread pool; the continuation runs on
                // the synchronization context that is current at this call, so this method must be
                // called where one exists (FromCurrentSynchronizationContext throws
                // InvalidOperationException otherwise).
                System.Threading.Tasks.Task.Run(() =>
                     ___xx__x_x__x_______x._x_x__x__xxx_x__x_____xx._x__x___x_xxx_x_x_x__x(_xxx_xx_x____x_____x_xxx)._x___x_xx___xx_xx_xx_x_x()
                    .Data).ContinueWith(task =>
                   {
                       // A failure is logged with the full exception text and code 319, and the
                       // placeholder text stays.
                       if (task.IsFaulted)
                       {
                           _x_xx__x_xxxxxxx__xx__.__xx__x_xxxxx_x_xxx__x_(
                               WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(task.Exception.ToString(), System.Array.Empty<object>())
                               , 319);
                           return;
                       }

                       var versionInfo = task.Result;
                       if (versionInfo != null)
                       {
                           ___x____x__xx___xxxxxxx_.Text = versionInfo.___x___x_x_x__x__x__xxx_;

                           __x___xx_xx_____xx___x.Text = versionInfo
                               .__x__xx_x__xxxx_x_x__xx_;

                           // A heading and then one line for each version entry are appended, each
                           // line indented 20 units.
                           if (versionInfo._x_____x___x_x_x__xxxxxx.Count > 0)
                           {
                               _xxx___x_x__x__xxx____x_.PackStart(new _x____xxx__x_x__x__x_xx
                               {
                                   Text = WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.
                                    GetText(_xxx_x_x_x_x_xx_xx_x_x("", ""), 0, false)
                                    + _xxx_x_x_x_x_xx_xx_x_x("º", "\u0086\u0092 Gü#L"),
                                   MarginLeft = 5
                               });

                               foreach (var versionEntry in versionInfo._x_____x___x_x_x__xxxxxx)
                               {
                                   // Each line is the entry's number, a decoded separator, and its
                                   // text.
                                   _xxx___x_x__x__xxx____x_.PackStart(new _x____xxx__x_x__x__x_xx
                                   {
                                       Text = string.Concat(
                                           $"{versionEntry.__xx__x__xxx_x_xx__x___x}",
                                           _xxx_x_x_x_x_xx_xx_x_x("\u0002\u001F", "Î«ëÑ·÷\u008F\u000CËÒ"),
                                           versionEntry.___x_xx_xx_xx_xxx_x_xx_x),
                                       MarginLeft = 20
                                   });
                               }

                           }

                       }
                       else
                       {
                           // A null result replaces the placeholder with a different text.
                           __x___xx_xx_____xx___x.Text = WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(
                               _xxx_x_x_x_x_xx_xx_x_x("", "\u0018Öä%S"), 0, false);
                       }

                   }, System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());
            }

            // Rewrites every registered row label with the same composition as
            // _xx__xxx_xxxx__xx__, but without checking _x_xx___xxx_xx_xx_xxxx; modInfo is looked
            // up again for each row.
            foreach (var pair in _xxx___x__x_x____xxx__xx)
            {
                var modInfo = _xx__xx___x___x_x__xx___(pair.Key.___x__x_x_x_x__xxx_xx_);
                pair.Value.Text = pair.Key.____xx____xxx__xx__x_x + _xxx_x_x_x_x_xx_xx_x_x("e", "çÝ¨ÖùH*Öã")
                    + pair.Key.__xxx_xx__x_xx_x__xxxx_x + _xxx_x_x_x_x_xx_xx_x_x("XW", "\u008F>ì½ì4y¿S¤X")
                    + pair.Key._x_xx___xxx_xx_xx_xxxx + _xxx_x_x_x_x_xx_xx_x_x("^", "û +0");

                // As in the row builder, the modInfo value is appended only when the Guid differs
                // from the static ___xxxx__xxxx_xx____xxx.
                if (pair.Key.___x__x_x_x_x__xxx_xx_ != _x___xx__xx___x_xx_x_xxx.___xxxx__xxxx_xx____xxx)
                {
                    pair.Value.Text += _xxx_x_x_x_x_xx_xx_x_x("[¯©", "\u009Eq\u0087ã³è\u000EÝ=(À\u00883c²ª\"") + modInfo._xx__xx___x_x_xx_x____;
                }
            }
        }

        /// <summary>
        /// Writes a fixed decoded message to the logger with code 359.
        /// </summary>
        private void _xx__xxx_x_x_x__xx_x__x()
        {
            _x_xx__x_xxxxxxx__xx__.____xxxxx___xx__xx_x__x_(
                WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(
                    _xxx_x_x_x_x_xx_xx_x_x("ÈíÉËÝ×§é´¾¿\u0089\u0083\u0094Úkz0yqQ\u000CZW1$*;8\n\u001F\u0017\u001D®", ""),
                 System.Array.Empty<object>()), 359);
        }

        /// <summary>
        /// Transforms the first argument one character at a time, using a key derived from the
        /// first four characters of the second argument.
        /// </summary>
        private static string _xxx_x_x_x_x_xx_xx_x_x(string ___xxx_x__xx_x___xx___x, string _xxxx___xx_x___x_x_x__)
        {
            // The seed is the sum of the first four character codes of the second argument; the
            // cast to char keeps the sum modulo 65536.
            char seed = (char)(
              _xxxx___xx_x___x_x_x__[0]
            + _xxxx___xx_x___x_x_x__[1]
            + _xxxx___xx_x___x_x_x__[2]
            + _xxxx___xx_x___x_x_x__[3]
            );
            char[] chars = ___xxx_x__xx_x___xx___x.ToCharArray();

            // Because % binds tighter than ^, the key at position i is (seed + 7i) % 255, which is
            // between 0 and 254, so only the low 8 bits of each character change; for example, a
            // seed of 300 gives keys 45, 52 and 59 for positions 0, 1 and 2. Running the result
            // through again with the same second argument restores the input.
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);

            return new string(chars);
        }

        /// <summary>
        /// A single logger shared by all instances, with its name taken from the transformed
        /// string.
        /// </summary>
        private static readonly WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.ILogger _x_xx__x_xxxxxxx__xx__ = WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.
            __x__x__x_xxx_xxxx_x_x__.GetLogger(_xxx_x_x_x_x_xx_xx_x_x("", ""));

        /// <summary>
        /// Evaluated once when the class is initialized: 0 when the ClientInfo flag is set,
        /// otherwise 5; it is used as the close button's right margin.
        /// </summary>
        private static readonly double _x__x_xx___x____xx_x_x_ =
            WelreLio._xxxxxx___xxx____xx_x__x.ClientInfo._x___x__x_x___xx__x_x___ ? 0 : 5;
    }
}
