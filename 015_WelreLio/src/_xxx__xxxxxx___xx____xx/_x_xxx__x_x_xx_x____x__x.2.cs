/*
 * Handles user interaction with rendered notes and produces cached previews of a thought's notes.
 * Link clicks are routed by URL prefix and link kind to a context menu, a popup or window, a
 * calendar event, thought selection or a general link handler. Right-clicks pick a context menu
 * from the caret, the selection and any link under the click. Both handlers share the
 * _x__x_x__x_xxxx_x__xx__x property, which the menu code later reads. Comment insertion rewrites a
 * thought's markdown only when its modification time still matches the one carried in the link.
 */
using System;
using System.Collections.Generic;
using Xwt;

namespace WelreLio._xxx__xxxxxx___xx____xx
{
    /// <summary>
    ///Special VBox thatsupports editing markdown freely as if it were just a freeform text area.
    /// </summary>
    public partial class _x_xxx__x_x_xx_x____x__x : VBox, Ixlerio.Notes.IIxlerioNotesEditor
    {
        /// <summary>
        /// Tests the clicked URL against four conditions in order, and the first match wins. At the
        /// end, after any branch that does not throw, it sets the ___x_x_x______xxx__x_xxx__ flag
        /// on args.
        /// </summary>
        private void OnLinkClicked(object sender, Ixlerio.__xxxxxx_x_xx_x___x_xxx._x__x__x___x_xxxxxx__xxx args)
        {
            // URLs with the menu-link prefix become a link object that carries the click position.
            // The object's kind then decides which action runs.
            if (args._x_x_x_x__x_xxx__x_xx.StartsWith(WelreLio._xxxx__xxx_x___x__xx_xx.__x__x___x____xxxxxxx__.___xx____x___x__x_xx_xxx.__x_xx_x____x__x__x_xx__))
            {
                ___x_xxxxxxxx_xx_x___x_.__x__x____x_x____xx__xx_ = null;
                _x__x_x__x_xxxx_x__xx__x = new WelreLio._xxxx__xxx_x___x__xx_xx.__x__x___x____xxxxxxx__.___xx____x___x__x_xx_xxx(args._x_x_x_x__x_xxx__x_xx)
                {
                    _xxxx_x______x____x_xxxx = args.___xx__x_xx__x_x_x___x_x
                };
                // The link is stored in _x__x_x__x_xxxx_x__xx__x before the switch, so whatever
                // opens from here can read it.
                switch (_x__x_x__x_xxxx_x__xx__x._xxx__xxx_x_x_xx_xx__xx)
                {
                    case WelreLio._xxxx__xxx_x___x__xx_xx.__x__x___x____xxxxxxx__.__xx_xx_xxx_xxxx_xxxx_.__xx___xxxxxxxx_x_x__x:
                        __xx_xxx____xx___xxxxx_(_x_xxx__x_x_xx_x____x__x.__xx___xxxxxxxx_x_x__x.__xx_xx___x__x__x__x_xx, args._x__x__xx_x__x_x___xxx_, args.__xxxx__x__x__x_xxxxx__x, null);
                        break;
                    case WelreLio._xxxx__xxx_x___x__xx_xx.__x__x___x____xxxxxxx__.__xx_xx_xxx_xxxx_xxxx_.__x_____xxx_____x_x___:
                        // The setting is only the starting value. When it is off, the popup route
                        // can still be forced below.
                        var openInPopup = __x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___.__xx__xxx_xxx___x_x__;
                        if (!openInPopup)
                        {
                            var linkedThought = ((WelreLio._xxxx__xxx_x___x__xx_xx._x_x___xxxxx_x_x___x_xxx)_x__x___xxx__x__x____x_).____x_x_x_x_xxx_xx_x____(_x__x_x__x_xxxx_x__xx__x._xxxx__xxxx_xxx__xx_x.Value);
                            var thought = _x__x___xxx__x__x____x_._x_x____xxxx__xx___x__x(linkedThought);
                            // The popup is forced only when the call returns 0 and
                            // IsSupportedThought rejects the thought. Otherwise the second window
                            // type opens.
                            if (___x_xxxxxxxx_xx_x___x_._xx___x_x_xx_xxxxxx_x_x_(thought, ___x_xxxxxxxx_xx_x___x_.__x__xxxx___xxxxxx__xxx) == 0 && !IsSupportedThought(thought))
                            {
                                openInPopup = true;
                            }
                        }
                        if (openInPopup)
                        {
                            // The popup and non-popup routes show two different window types,
                            // built with the same argument.
                            _x_xxxxxxxxx_xxx_x_xx_x.___x__x___x_x___xx_xx__x<WelreLio._xxx__xxxxxx___xx____xx._x____x__xx_xx__xxxxxx_.__x_xxxxxx___x_________x>()._xxxx__x__xx_xxxx(new _x_xxxx_xxxx_xx_xxxx__xx(_x___xx__x_x__x_x__x_x_x._x__xx___x____xxx___xx_));
                            break;
                        }
                        _x_xxxxxxxxx_xxx_x_xx_x.___x__x___x_x___xx_xx__x<WelreLio._xxx__xxxxxx___xx____xx._x____x__xx_xx__xxxxxx_.__xx_x_______xxx_xx_xxxx>()._xxxx__x__xx_xxxx(new _x_xxxx_xxxx_xx_xxxx__xx(_x___xx__x_x__x_x__x_x_x._x__xx___x____xxx___xx_));
                        break;
                    case WelreLio._xxxx__xxx_x___x__xx_xx.__x__x___x____xxxxxxx__.__xx_xx_xxx_xxxx_xxxx_.__xx_xx___xxxxx__:
                        // Looks up the event by the link's Value. If the calendar is null, the
                        // click does nothing here.
                        var calendarEvent = ((WelreLio._xxxx__xxx_x___x__xx_xx._x_x___xxxxx_x_x___x_xxx)_x__x___xxx__x__x____x_)._x___xxxx_xxx_xxx_x_xx_x(_x__x_x__x_xxxx_x__xx__x.___x_xxxxx__xx__x_x_x_x_.Value).CalendarEvent;
                        var calendar = ______x_xxx____xx__xx_xx._x_xx_x_xx_x_xxxx_x___x_;
                        if (calendar != null)
                        {
                            calendar._x____xxx_x___x_xxx___xx(calendarEvent);
                        }
                        break;
                    default:
                        // Any link kind without a case above throws. The message includes the
                        // kind.
                        throw new Exception("Unsupported MenuClick: " + _x__x_x__x_xxxx_x__xx__x._xxx__xxx_x_x_xx_xx__xx);
                }
            }
            else if (args._x_x_x_x__x_xxx__x_xx.StartsWith(_x___x_x_xx_____xx__xx_("n", "")))
            {
                // Only the text after the URL's first character is passed on.
                _xxx___x_x____x____x_xx_._xx__xxx__x_x_xxxxxx_xxx(args._x_x_x_x__x_xxx__x_xx.Substring(1));
            }
            else if (args._xxxx___x_xx_xx___x_xx)
            {
                // One parse returns the link kind, plus the brain and thought ids through out
                // parameters.
                var linkType = WelreLio._x_xxx__xx_xxx___._xx__xx_xxx__x__xxx__xx.____xx__xx___x___x_xxxxx(args._x_x_x_x__x_xxx__x_xx, out var brainId, out var thoughtId);
                switch (linkType)
                {
                    case WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xxx____xxx_x_xxx_xxx__.__x__xxxx_xx_xx_xxx_xx___x_x_:
                        // For this kind, the thought is selected only when brainId equals the id
                        // held by the cast object. For any other brain nothing happens, and the
                        // general handler is not called either.
                        if (brainId == ((WelreLio._xxxx__xxx_x___x__xx_xx._x_x___xxxxx_x_x___x_xxx)_x__x___xxx__x__x____x_).__xx_xxxx__xxxx_x__xxx_)
                        {
                            ((WelreLio._xxxx__xxx_x___x__xx_xx._x_x___xxxxx_x_x___x_xxx)_x__x___xxx__x__x____x_)._x_x__xxxx___x_____xxx_x._x__x__xxx____x_x__xx_xx(new List<Guid> { thoughtId }, true);
                        }
                        break;
                    // This kind selects the thought whatever its brain id is.
                    case WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xxx____xxx_x_xxx_xxx__.__xx_x_x_x__xxx_xxx_:
                        ((WelreLio._xxxx__xxx_x___x__xx_xx._x_x___xxxxx_x_x___x_xxx)_x__x___xxx__x__x____x_)._x_x__xxxx___x_____xxx_x._x__x__xxx____x_x__xx_xx(new List<Guid> { thoughtId }, true);
                        break;
                    default:
                        // Links of any other kind go to the general handler with true.
                        _x____xxx_x_x_xxxxxx__._xxxxx_xxxx___xx___xx(args._x_x_x_x__x_xxx__x_xx, true);
                        break;
                }
            }
            else if (WelreLio._x_x_xxx__xx__x_xxx_x___.____x__x__x___x_xx____xx._xx___x_xx_xx_x__x_xxx_x(args._x_x_x_x__x_xxx__x_xx) && __x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___._______x__xx_______x && ___x_xxxxxxxx_xx_x___x_ != null && !WelreLio._x_xxx__xx_xxx___._xxxx__xx_xx_x_xx__x___.____xx__xxxx_xxxxxxx__xx(args._x_x_x_x__x_xxx__x_xx))
            {
                // Runs only when all four conditions hold. The last condition is negated, so URLs
                // it accepts fall through to the final branch.
                ___x_xxxxxxxx_xx_x___x_._x___xxxxxx_xx_x___xxxx_(args._x_x_x_x__x_xxx__x_xx);
            }
            else
            {
                // Same parse as above, but here a matching thought is only recorded as a pending
                // target. The general handler still receives the URL in every case.
                var linkType = WelreLio._x_xxx__xx_xxx___._xx__xx_xxx__x__xxx__xx.____xx__xx___x___x_xxxxx(args._x_x_x_x__x_xxx__x_xx, out var brainId, out var thoughtId);
                Guid? targetThoughtId = null;
                switch (linkType)
                {
                    case WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xxx____xxx_x_xxx_xxx__.__x__xxxx_xx_xx_xxx_xx___x_x_:
                        if (brainId == ((WelreLio._xxxx__xxx_x___x__xx_xx._x_x___xxxxx_x_x___x_xxx)_x__x___xxx__x__x____x_).__xx_xxxx__xxxx_x__xxx_)
                        {
                            targetThoughtId = thoughtId;
                        }
                        break;
                    case WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xxx____xxx_x_xxx_xxx__.__xx_x_x_x__xxx_xxx_:
                        targetThoughtId = thoughtId;
                        break;
                }
                if (targetThoughtId.HasValue)
                {
                    // The pending target keeps the thought id together with the two values from
                    // args that also go to the menu call above.
                    _x_xx___x_xx__x_x___x_ = new _x_xxx__x_x_xx_x____x__x._xxx__x____x__x_____x__(targetThoughtId.Value, args._x__x__xx_x__x_x___xxx_, args.__xxxx__x__x__x_xxxxx__x);
                }
                _x____xxx_x_x_xxxxxx__._xxxxx_xxxx___xx___xx(args._x_x_x_x__x_xxx__x_xx, true);
            }
            args._x_x_x______xxx__x_xxx__ = true;
        }

        /// <summary>
        /// Returns true only when running on Windows, the setting is enabled, and the thought's
        /// kind is one of the three listed values. Anything else returns false.
        /// </summary>
        private bool IsSupportedThought(WelreLio._x_xxx__xx_xxx___._x__xx_x_x_xx_x_x____xxx thought)
        {
            if (!global::WelreLio.Common.RuntimeOptions.IsWindows || !__x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___.___x__x__xxxx_x_x_xx__)
            {
                return false;
            }
            if (thought._x_xx__xxxxxx_x_xxx_xxx_ != WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_xxxx___x_x_____x_.Type
                && thought._x_xx__xxxxxx_x_xxx_xxx_ != WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_xxxx___x_x_____x_.__xx_x_______xxx_xx_xxxx
                && thought._x_xx__xxxxxx_x_xxx_xxx_ != WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_xxxx___x_x_____x_.Tag)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the HTML string built at the top whether or not a render happens. The cache,
        /// keyed by (thoughtId, width), holds the render time and the height. A render runs when
        /// there is no entry, or when the entry's time is earlier than the notes' modified time.
        /// Example: a first call with (id, 300) misses, renders and stores (now, h). A repeat call
        /// with unchanged notes hits, so rendered is false and height is h. A call with width 400
        /// is a new key and renders again.
        /// </summary>
        public string _xx_x____x_xxxx__x___xxx(Guid thoughtId, int width, out int height, out bool rendered)
        {
            var html = __x__x_xx__x_x_xx___x_x._____x__xxxx__x___xx_x_.__xxx_xxx_x___x_____(string.Concat(new string[]
            {
                _x___x_x_xx_____xx__xx_("çßÃÛè", "ü½Ó\u001B¶.>è\u0084º9Ê{\u0007"),
                $"{width}",
                _x___x_x_xx_____xx__xx_("ö", "Âù¨vî"),
                $"{thoughtId}",
                _x___x_x_xx_____xx__xx_("v/\u0008\n", "")
            }));
            // maxWidth is always equal to width here, so the render call gets the same value for
            // both.
            var maxWidth = width;
            var markdown = __xx_xx_____x__x_x__x(thoughtId, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__._xx__x___xxxxxxx_xx__xx_.Markdown, out var modified);
            var cacheKey = new Tuple<Guid, int>(thoughtId, width);
            if (!_x__xx__x__xxx_____x_x.TryGetValue(cacheKey, out var cached) || cached.Item1 < modified)
            {
                // The render call also writes height, but height is overwritten from the cache
                // entry below. On this path that entry was just filled with the same value.
                __x_x_x_x___xxx_xxx____x(markdown, _x__x___xxx__x__x____x_.__xx__xxxx___x_x_x_x_xx_(thoughtId), html, width, maxWidth, 10, 216, out height, 1.2f, _x_xx_xx_xxx__xxxx___x());
                // The entry's time is the moment of rendering (UtcNow), not the notes' modified
                // time. A later save with a newer modified time makes the next call render again.
                cached = new Tuple<DateTime, int>(DateTime.UtcNow, height);
                _x__xx__x__xxx_____x_x[cacheKey] = cached;
                rendered = true;
            }
            else
            {
                rendered = false;
            }
            // On a cache hit this is the only place height gets a value.
            height = cached.Item2;
            return html;
        }

        /// <summary>
        /// The cache is used from a static method, so it is shared by every instance. Clearing it
        /// forces every key to render again on its next request.
        /// </summary>
        public static void _x__xxx_x__x_x__xx_x_x_x()
        {
            _x__xx__x__xxx_____x_x.Clear();
        }

        /// <summary>
        /// Builds the text to render from the thought's notes: it cuts long notes short, then adds
        /// optional icon, due and modified prefixes and adjusts the ending.
        /// </summary>
        public string __xx_xx_____x__x_x__x(Guid thoughtId, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__._xx__x___xxxxxxx_xx__xx_ notesType, out DateTime modified)
        {
            var html = ((WelreLio._xxxx__xxx_x___x__xx_xx._x_x___xxxxx_x_x___x_xxx)_x__x___xxx__x__x____x_)._x___x_x____xxx_xxxxxx__(thoughtId, notesType, out string _, out modified, false);

            // don't render nodes that are too long
            var numNewlines = 0;
            // The loop stops one character early, so a newline in the last position is never
            // counted. When the count passes 100, the text is cut just after that 101st newline,
            // keeping the first 101 lines.
            for (var i = 0; i < html.Length - 1; i++)
            {
                if (html[i] == '\n')
                {
                    numNewlines++;
                    if (numNewlines > 100)
                    {
                        html = html.Remove(i + 1);
                        break;
                    }
                }
            }

            var icon = "";
            // The icon prefix is added only when this flag is set.
            if (_x____x_xxx_x____x___x__)
                icon = __xxx____x_xxx___xxx__x_.__xx_x__xxx___xx__x__(thoughtId, notesType) + _x___x_x_xx_____xx__xx_("#", "");

            var due = "";
            // The due prefix needs both the flag and a non-empty value from the cast object for
            // this thought and notes type.
            if (____x_x_x__x__x_x___xx_x && !string.IsNullOrEmpty(((WelreLio._xxxx__xxx_x___x__xx_xx._x_x___xxxxx_x_x___x_xxx)_x__x___xxx__x__x____x_)._______xx_x_xxx__xx_____(thoughtId, notesType)))
                due = __xxx____x_xxx___xxx__x_.____x_xx____x_x_xx__xxx_(thoughtId, notesType) + _x___x_x_xx_____xx__xx_("\u000B", "");

            var modifiedStr = __xxx____x_xxx___xxx__x_._x___xxxx__xxx_xxx_xxx_(thoughtId, notesType);
            // The suffix is appended only to a non-empty modified string. When it is empty,
            // nothing is added for it.
            if (modifiedStr.Length > 0)
                modifiedStr += _x___x_x_xx_____xx__xx_("·", "}¡<b");

            // If the text ends with the first marker, its last character is removed. Otherwise the
            // second marker is appended, unless the text already ends with it.
            if (html.EndsWith(_x___x_x_xx_____xx__xx_("\u0090«", "\nJ[ê\u00892ÁG\u0002I¯")))
            {
                html = html.Remove(html.Length - 1);
            }
            else if (!html.EndsWith(_x___x_x_xx_____xx__xx_("®", ".\u0083\u0088j7)Î")))
            {
                html += _x___x_x_xx_____xx__xx_("ÿ", "ç÷Ø=¬");
            }
            // The prefixes always come in this order before the body: icon, due, modified.
            return icon + due + modifiedStr + html;
        }

        /// <summary>
        /// Set only by the right-click handler, from the element found at the clicked position.
        /// </summary>
        public Ixlerio.__xxxxxx_x_xx_x___x_xxx.__xx_x_x_x_x__x_xxxx_xx_ ___xx_x_x_x_x_xx_x______ { get; private set; }

        /// <summary>
        /// The link the current menu acts on. Each right-click sets it to null, and menu-prefixed
        /// link clicks or right-clicks replace it.
        /// </summary>
        public WelreLio._xxxx__xxx_x___x__xx_xx.__x__x___x____xxxxxxx__.___xx____x___x__x_xx_xxx _x__x_x__x_xxxx_x__xx__x { get; set; }

        /// <summary>
        /// Records the caret position and element, then resolves any menu link under the click. It
        /// then chooses which context menu to open.
        /// </summary>
        public void _x___xxx__xx_x__x_x__(float x, float y, Ixlerio._xxx__x_x__x_xxxx_xxxx.__xx_x____xxxxxx_xx___x_ position)
        {
            _x_____xxxx__xx_xx_____x = position;
            ___xx_x_x_x_x_xx_x______ = _xxx___x_x____x____x_xx_.___xx_x_xxx___x_xx_x_(position);
            _x__x_x__x_xxxx_x__xx__x = null;
            // Only the link URL is used from this lookup. The other out values are discarded.
            _xxx___x_x____x____x_xx_.___x___xx___xx_xxx____xx(position, out _, out var linkUrl, out _, out _, out _);
            if (linkUrl != null && linkUrl.StartsWith(WelreLio._xxxx__xxx_x___x__xx_xx.__x__x___x____xxxxxxx__.___xx____x___x__x_xx_xxx.__x_xx_x____x__x__x_xx__))
            {
                ___x_xxxxxxxx_xx_x___x_.__x__x____x_x____xx__xx_ = null;
                _x__x_x__x_xxxx_x__xx__x = new WelreLio._xxxx__xxx_x___x__xx_xx.__x__x___x____xxxxxxx__.___xx____x___x__x_xx_xxx(linkUrl) { _xxxx_x______x____x_xxxx = position };
            }

            // When this call, given the click position for both of its first two arguments,
            // returns false, a selection-aware menu opens and the method returns.
            if (!_xxx__xxx____xx__xxxxxxx._xx__xx___xxxx__x_xx_x(_x_____xxxx__xx_xx_____x, _x_____xxxx__xx_xx_____x, false, false))
            {
                // The two calls take the selection start from the first field and the selection
                // end from the second field.
                _xxx__xxx____xx__xxxxxxx._xx_x_xxx__x_x_x_xx____(__x_xxx_xxx__x___xxx__, false, out var selectionStart, out _);
                _xxx__xxx____xx__xxxxxxx._xx_x_xxx__x_x_x_xx____(_x____xxx____xxx___xxxx_, false, out _, out var selectionEnd);
                List<MenuItem> menuItems = _x_xxxxxxxxx_xxx_x_xx_x._xxx_xx_xxx__xx_x_x__x(position, _xxx___x_x____x____x_xx_);
                // Both bounds are inclusive, so a click exactly at the selection end counts as
                // inside the selection.
                if (_x_____xxxx__xx_xx_____x >= selectionStart && _x_____xxxx__xx_xx_____x <= selectionEnd)
                {
                    __xx_xxx____xx___xxxxx_(_x_xxx__x_x_xx_x____x__x.__xx___xxxxxxxx_x_x__x._x__xx_xx___x_xxx_x_xxxx, x, y, menuItems);
                    return;
                }
                __xx_xxx____xx___xxxxx_(_x_xxx__x_x_xx_x____x__x.__xx___xxxxxxxx_x_x__x._x_xxxxx___xx_x___x____x, x, y, menuItems);
                return;
            }
            else if (_x__x_x__x_xxxx_x__xx__x != null)
            {
                // There is no default case. Link kinds not listed here open no menu at all.
                switch (_x__x_x__x_xxxx_x__xx__x._xxx__xxx_x_x_xx_xx__xx)
                {
                    case WelreLio._xxxx__xxx_x___x__xx_xx.__x__x___x____xxxxxxx__.__xx_xx_xxx_xxxx_xxxx_.__x_____xxx_____x_x___:
                        // For this kind, no menu is opened from here. Only this call runs.
                        _x_xxxxxxxxx_xxx_x_xx_x.___x___x___xxx__xxx_x__x(null, false);
                        break;
                    case WelreLio._xxxx__xxx_x___x__xx_xx.__x__x___x____xxxxxxx__.__xx_xx_xxx_xxxx_xxxx_.__xx_xx___xxxxx__:
                        // Copies the link's id into the calendar's property before opening the
                        // menu.
                        ______x_xxx____xx__xx_xx._x_xx_x_xx_x_xxxx_x___x_.__xx_____x_xxx__xx_x_x_._xx_xxxxx_x_xx_____xx__x._x_xx_x_x______xx_x__xxx = _x__x_x__x_xxxx_x__xx__x.___x_xxxxx__xx__x_x_x_x_;
                        __xx_xxx____xx___xxxxx_(_x_xxx__x_x_xx_x____x__x.__xx___xxxxxxxx_x_x__x._x_x_xxxxxxxx__x__xxx_x_, x, y, null);
                        break;
                    case WelreLio._xxxx__xxx_x___x__xx_xx.__x__x___x____xxxxxxx__.__xx_xx_xxx_xxxx_xxxx_.__xx___xxxxxxxx_x_x__x:
                        __xx_xxx____xx___xxxxx_(_x_xxx__x_x_xx_x____x__x.__xx___xxxxxxxx_x_x__x.__xx_xx___x__x__x__x_xx, x, y, null);
                        break;
                }
            }
            else
            {
                // Runs when the check above passed and no menu link was found under the click.
                __xx_xxx____xx___xxxxx_(_x_xxx__x_x_xx_x____x__x.__xx___xxxxxxxx_x_x__x.__xx_____xxx_____x_x___, x, y, null);
            }
        }

        /// <summary>
        /// Acts only on elements of the one tested type, storing the element before showing its
        /// menu. Other elements are ignored.
        /// </summary>
        public void _xx_x_xx____x__x__xxxxxx(float x, float y, Ixlerio.__xxxxxx_x_xx_x___x_xxx.__x_xx_xx_x_x__x_xxx_x element)
        {
            if (element is Ixlerio.__xxxxxx_x_xx_x___x_xxx._xxx_xxxx_x__xxx_xxxxx)
            {
                _x__x__xx__x_xxxxxx_x_ = element;
                __xx_xxx____xx___xxxxx_(_x_xxx__x_x_xx_x____x__x.__xx___xxxxxxxx_x_x__x.__xxxx____x_xxx_____x___, x, y, null);
            }
        }

        /// <summary>
        /// Flips the flag on each call. The coordinates and the element are not used.
        /// </summary>
        public void _x_x___xx__x_x_xxx___xx(float x, float y, Ixlerio.__xxxxxx_x_xx_x___x_xxx.__x_xx_xx_x_x__x_xxx_x element)
        {
            _xx_xxx____xxxxx_xxx__xx._xx___xxx__x_xx__x_xxxxx = !_xx_xxx____xxxxx_xxx__xx._xx___xxx__x_xx__x_xxxxx;
        }

        /// <summary>
        /// The link carries six string fields, read by index: two Guids, three ints and a tick
        /// count. Any field that does not parse makes Guid.Parse, int.Parse or long.Parse throw.
        /// </summary>
        private void InsertComment(WelreLio._xxxx__xxx_x___x__xx_xx.__x__x___x____xxxxxxx__.___xx____x___x__x_xx_xxx link)
        {
            var commentThoughtId = Guid.Parse(link._____xx__x____x___x_x_xx[0]);
            var thoughtId = Guid.Parse(link._____xx__x____x___x_x_xx[1]);
            var lineIndex = int.Parse(link._____xx__x____x___x_x_xx[2]);
            var charIndex = int.Parse(link._____xx__x____x___x_x_xx[3]);
            var length = int.Parse(link._____xx__x____x___x_x_xx[4]);
            var localModified = new DateTime(long.Parse(link._____xx__x____x___x_x_xx[5]));

            var markdown = ((WelreLio._xxxx__xxx_x___x__xx_xx._x_x___xxxxx_x_x___x_xxx)_x__x___xxx__x__x____x_)._x___x_x____xxx_xxxxxx__(thoughtId, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__._xx__x___xxxxxxx_xx__xx_.Markdown, out string _,
                out var remoteModified, false);

            // The line and character indices refer to the markdown as it was at localModified. If
            // the stored time differs, the method logs, shows a message and returns without
            // editing, because the positions may no longer match the text.
            if (localModified != remoteModified)
            {
                ___xxxx__xx_x___x__x_x._x____xxx__xx_xxxx_x(WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(string.Concat(_x___x_x_xx_____xx__xx_("9\u0011ñéàºÇÇÝ\u0096", ""), $"{thoughtId}", _x___x_x_xx_____xx__xx_("\x03ce©®ºÎÚÎÏÓþÉÏÓ«÷ûúÿüéÏëÏøêû§á÷£ßñð¥üÞïð®áøðúØÝÃÒä", "Ôßòóßü")), Array.Empty<object>()), 1119);
                var title = WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(_x___x_x_xx_____xx__xx_("ò¬¾´«\u009A\u0082\u0084\u0080\u0094q$RyqHB@w+';\u001A;\u000B\u0018\u001A\u0015ïÆàâøéÄÖÐ¦®«±", ";>óO"), 0, false);
                var message = WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(_x___x_x_xx_____xx__xx_("", ""), 1, false);
                __x__x_xx__x_x_xx___x_x._x__x______x__x__xxxx__._x_x_x_xx_x__xxxxxxxx_xx(title, message);
                return;
            }

            // Replace the markdown and save it
            var sourceLines = markdown.Split('\n');
            // The comment text comes from the thought stored under commentThoughtId.
            var commentThought = ((WelreLio._xxxx__xxx_x___x__xx_xx._x_x___xxxxx_x_x___x_xxx)_x__x___xxx__x__x____x_).____x_x_xxxxxx____xx_(commentThoughtId).Thought;
            var comment = __xx_x_xxxxxxx_x_xxx_x(commentThought);
            var oldLine = sourceLines[lineIndex];
            var oldText = oldLine.Substring(charIndex, length);
            // The selected text and the comment are wrapped together between three helper strings.
            // The result replaces the original span in the line.
            var newText = _x___x_x_xx_____xx__xx_("^", "") + oldText + _x___x_x_xx_____xx__xx_("\u008Aö", "Ïãí6!\u008B\u0091äå") + comment + _x___x_x_xx_____xx__xx_("\u0006", "");
            var lineStart = oldLine.Remove(charIndex);
            var lineEnd = oldLine.Substring(charIndex + length);
            oldLine = lineStart + newText + lineEnd;
            sourceLines[lineIndex] = oldLine;
            // The lines are rejoined with a helper string, not the '\n' used to split them.
            markdown = string.Join(_x___x_x_xx_____xx__xx_("\u000C", "\u0081f¿^Ð6Z"), sourceLines);
            ((WelreLio._xxxx__xxx_x___x__xx_xx._x_x___xxxxx_x_x___x_xxx)_x__x___xxx__x__x____x_)._x___xx__x__x___x__xx___(thoughtId, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__._xx__x___xxxxxxx_xx__xx_.Markdown, markdown, false,
                WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xxx_____xxx_xxx_x_x___.Edit);
            // Runs after the save is issued, using the same two fields that OnNotesSaved passes
            // along.
            __xx__xxxx___xx___x__xxx(___xxx_x_xxx_x_x___xxx__, _xxxx_x_x_xx_x__xxxxxx, false);
        }

        /// <summary>
        /// Forwards the saved notes when the flag is set, or when the thought's kind equals the one
        /// listed value. Otherwise the event is ignored.
        /// </summary>
        private void OnNotesSaved(object sender, Ixlerio.__xxxxxx_x_xx_x___x_xxx._xxxx___x_xx_xx___xxx args)
        {
            if (_____x__xx_x___xx_x_x__x || _xx___xxxxx_xx__x_xx___x._x_xx__xxxxxx_x_xxx_xxx_ == WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_xxxx___x_x_____x_.__xx_x_______xxx_xx_xxxx)
            {
                ((WelreLio._xxxx__xxx_x___x__xx_xx._x_x___xxxxx_x_x___x_xxx)_x__x___xxx__x__x____x_).___xx___xxxx__x___xxxx(args._xx_xxxxx_xxxxxx_xx____, ___xxx_x_xxx_x_x___xxx__, _xxxx_x_x_xx_x__xxxxxx);
            }
        }
    }
}
