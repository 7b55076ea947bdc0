/*
 * Adds link and thought-picking behaviour to a notes editor view that works on a brain held in a
 * shared field. ShowLinkDialog reads the link under a position and opens a browse dialog. The
 * dialog is pre-filled with the linked thought's name or the raw link, and the link text is
 * rewritten from whatever the user picks. ChooseThought collects thoughts whose search name equals
 * the current thought's name and either lists them in a popup or reports the current thought at
 * once; LinkImageToThought builds on it to wrap an image in a link. GetPopupLocation turns a
 * document position into a screen point and places the dialog, the chooser popup and the point
 * that FindLinkLocation returns.
 */
namespace WelreLio.__x_xxxx____xx_xxx_xx
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public partial class _x___xxx_xxxx_xxx_x_x__x : Xwt.VBox, Ixlerio._____xx__xx_xxxxxx__x_xx.IIxlerioNotesEditor
    {
        /// <summary>
        /// Shows the browse thoughts dialog for the link at the specified position.
        /// </summary>
        internal void ShowLinkDialog(Ixlerio._x_xxxx___x____x__xx_x__._x_xxxx_xx_xxx__x_xxx___ position)
        {
            string name, link;
            Ixlerio._x_xxxx___x____x__xx_x__._x_xxxx_xx_xxx__x_xxx___ start, id;
            bool flag;
            // Only name, link and start are used afterwards. When the position holds no link there
            // is nothing to edit, so the method returns before any dialog is created.
            ___xxx_xxx_xxx_x_xx_x_x_.____x______xxxxx__xx___(position, out name, out link, out start, out id, out flag);
            if (link == null)
                return;

            var brain = (WelreLio.___x_xx_xx_xx_xx_x___x__._x_x_xx__x_____xxx_xx_)__xxx_xxxxxx_x__x_xxxx_x;
            // go stays empty unless the link resolves to a thought in the open brain; an empty go
            // makes the dialog fall back to the raw link text.
            string go = "";
            // Only links that begin with this prefix, compared case-insensitively, are parsed into
            // a brain ID and a thought ID. Any other link is shown as plain text.
            if (link.StartsWith(WelreLio._xxx_____xx_x_x_xx__x._x____xxx_______x_xx_x__._x__xxxx_xx_xxx_xx_x_x_, StringComparison.OrdinalIgnoreCase))
            {
                WelreLio._xxx_____xx_x_x_xx__x._x____xxx_______x_xx_x__._xx_____xxx____x__x_x_xx(link, out Guid brainId, out Guid linkedId);

                // An empty brain ID counts as the open brain. A link whose brain ID is another
                // brain's leaves go empty.
                if (brainId == Guid.Empty || brainId == brain.__x_xxx__xxx_xx_x__x___)
                {
                    WelreLio._xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x._xxx_x___xxx_xxx___x_ result = brain.__x___xx_x_xxx_xx_x_xx(linkedId);
                    // The lookup result is cast to a generic type, and its boolean member must be
                    // true before Thought is read; otherwise go stays empty.
                    if (((WelreLio._xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x._xxx___xxxx__xx_xx_x__x_<WelreLio._xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x._xxx_x___xxx_xxx___x_>)result)._xxx___x_x__x_x__x_x__x_())
                        go = result.Thought.____x_xxxxxx_x__x_xx_xxx;
                }
            }

            var dialog = new ___xxx_xx_______x__x(_x___x__x_xxx_xxx__x__xx._x_x_x_xx______xx__x__x_, true, true, true);
            // Passing false places the dialog under the bottom edge of the link's first character
            // rather than over it.
            dialog._xx___x_x__xx___xxx_x_x(GetPopupLocation(start, false));

            if (go != "")
                dialog.__xxxxxxxxx_x__xx___xx_x.____xx_xx_x_x__xxxx = go;
            else
                dialog.__xxxxxxxxx_x__xx___xx_x.____xx_xx_x_x__xxxx = link;
            dialog.__xxxxxxxxx_x__xx___xx_x._x___xxxx_x_xxxxx__x();

            // The handler tries three cases in order: exactly one selected item, then a non-null
            // search value, then the dialog's text fields. Each case that writes the link returns
            // at once, so a later case never overwrites an earlier one.
            dialog._xx_xxx_xxxxx__x_xxxx_ += (sender, args) =>
            {
                // With exactly one selection, the selected thought's link text replaces the link
                // while the name is kept. Zero or several selections fall through to the search
                // case.
                if (dialog._xx____x__xx__x__x__x___.Count == 1)
                {
                    var thought = brain.__x___xx_x_xxx_xx_x_xx(dialog._xx____x__xx__x__x__x___[0]._x__x_x_x_x__xx___xxx__).Thought;
                    string text = _xxxx_x__xx_xx__x_x_____(thought);
                    ___xxx_xxx_xxx_x_xx_x_x_._x__xxx__x___x_x_xxxx_x(position, name, text);
                    return;
                }
                if (dialog._______x_x__x__x_xx____ != null)
                {
                    // Searches the brain for the dialog's value and takes the first thought
                    // returned. When the search finds nothing, the handler ends and the link stays
                    // as it was.
                    WelreLio._xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x.__xxxxx_xxx_xxx_x___x__ found = brain._xx_____x_x_x_xx_xxxx__(
                        ((WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.EntityBase)brain._x_xxx__xx_x_xx__xx__x__).Id,
                        WelreLio.__x_xxxx____xx_xxx_xx.___x__xxxxxx__xx_____._xx_x_xx______xxx__x_x_._x_xxx__x__x__xxxx_____(),
                        dialog._______x_x__x__x_xx____,
                        (WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xx_x_xx_x_xxx__x______x)1,
                        null,
                        __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.____x_x_____xxx_x_x__x_x,
                        false,
                        __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.___xxxx_xxx_xxxx_x__x_);
                    if (found.Thoughts.Count > 0)
                    {
                        string text = _xxxx_x__xx_xx__x_x_____(found.Thoughts[0]);
                        ___xxx_xxx_xxx_x_xx_x_x_._x__xxx__x___x_x_xxxx_x(position, name, text);
                        return;
                    }
                }
                else
                {
                    // A non-empty value from the dialog is written as the new link target without
                    // any lookup.
                    if (!string.IsNullOrEmpty(dialog._xxxxxxx___xx__xx_xx_xx))
                    {
                        ___xxx_xxx_xxx_x_xx_x_x_._x__xxx__x___x_x_xxxx_x(position, name, dialog._xxxxxxx___xx__xx_xx_xx);
                        return;
                    }
                    // The link target is cleared only when both text values are empty. If only the
                    // second one holds text, nothing is changed.
                    if (string.IsNullOrEmpty(dialog._xxx_x_xx__x_x__xxx_xxx))
                    {
                        ___xxx_xxx_xxx_x_xx_x_x_._x__xxx__x___x_x_xxxx_x(position, name, (string)null);
                    }
                }
            };

            ((Xwt.WindowFrame)dialog).Show();
        }

        /// <summary>
        /// Calculates the screen point for a popup placed at the specified position: the top or
        /// bottom of that position's bounds, offset by the screen bounds and moved onto the line
        /// it falls on.
        /// </summary>
        private Xwt.Point GetPopupLocation(Ixlerio._x_xxxx___x____x__xx_x__._x_xxxx_xx_xxx__x_xxx___ position,
                                           bool atTop)
        {
            SkiaSharp.SKRect bounds = ___xxx_xxx_xxx_x_xx_x_x_._x_xx__xxx_x_xxxx_xxxx_(position);
            Xwt.Rectangle screen = __xx_x___xx_xxx_x____x._xxx_xxxxx_x__x___xxx_x_._xxxxxx__xx__xxxxx__x__x(__xx_x_x__x__x_xxx_x_x_x);
            // y starts as the top or bottom of the position's bounds, shifted by the screen's top
            // and by a constant.
            double y = (atTop ? bounds.Top : bounds.Bottom) + screen.Top -
                       ______x_xx_x_x_x___xx_x.___xx_x___x__x_____xx__x;
            List<SkiaSharp.SKRect> lines = ___xxx_xxx_xxx_x_xx_x_x_._x__x__xx_xxx_xx__x_x__x();
            int line = 0;
            // While y lies below the screen's bottom, one screen height is subtracted and the line
            // count goes up. For example, with Top 0, Bottom 600, Height 600 and y 1450, the loop
            // gives 850 and then 250, so line is 2.
            while (y > screen.Bottom)
            {
                y -= screen.Height;
                line++;
            }

            // The count is used as an index into lines, so lines must hold at least line + 1
            // entries. That line's left edge is added to the x offset.
            return new Xwt.Point(bounds.Left + screen.Left + lines[line].Left, y);
        }

        /// <summary>
        /// Lets the user choose a thought with the same name as the current thought.  When there
        /// is more than one match a popup lists them; otherwise the current thought is used.
        /// </summary>
        /// <param name="selected">Notified with the ID of the chosen thought.</param>
        internal void ChooseThought(Action<Guid> selected)
        {
            Guid thoughtId;
            Ixlerio._x_xxxx___x____x__xx_x__._x_xxxx_xx_xxx__x_xxx___ start;
            // When the field is null, the thought ID and start come from the item the editor looks
            // up; otherwise they are read straight from the field.
            if (__xxxxxxxxx_____x____xx is null)
            {
                Ixlerio._____xx__xx_xxxxxx__x_xx._xx__x_x_x_x_xxx_xx_xx__ item = ___xxx_xxx_xxx_x_xx_x_x_.____xx_x____x_xxx___xxxx(__x__x___xxxx_______xxx);
                thoughtId = (Guid)(object)item._xxxxx__x____x_x_xxx_xxx;
                start = item._____x______xxxx_x__x;
            }
            else
            {
                thoughtId = (Guid)(object)__xxxxxxxxx_____x____xx._xxxxx__x____x_x_xxx_xxx;
                start = __xxxxxxxxx_____x____xx._____x______xxxx_x__x;
            }

            var brain = (WelreLio.___x_xx_xx_xx_xx_x___x__._x_x_xx__x_____xxx_xx_)__xxx_xxxxxx_x__x_xxxx_x;
            WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._x__x_xx____xx_xxxxx_ thought = brain.__x___xx_x_xxx_xx_x_xx(thoughtId).Thought;
            int minWidth = 250;
            // If the ID resolves to no thought, selected is never invoked.
            if (thought is not null)
            {
                // Searches on the thought's name with a limit of 100 results and waits on Result,
                // so the call holds up this method until the search finishes.
                List<WelreLio._xxx_____xx_x_x_xx__x.__xxx_xxxxx______xxxx_x_> results = __xxx_xxxxxx_x__x_xxxx_x.____x__xx_xxx_xxxx__xxxx(
                    thought.____x_xxxxxx_x__x_xx_xxx,
                    100,
                    (WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xx_x_xx____xx__x__xx__x)1,
                    (Action<List<WelreLio._xxx_____xx_x_x_xx__x.__xxx_xxxxx______xxxx_x_>>)null,
                    (System.Threading.CancellationTokenSource)null).Result;
                // Keeps only results whose search name equals the thought's name exactly, with
                // ordinal string equality.
                var matches = results.Where(r => r.___xx__x__x_xx_xx_xxxx_x.NameForSearch ==
                                                 thought.____x_xxxxxx_x__x_xx_xxx).ToList();
                if (matches.Count > 1)
                {
                    var bounds = new Xwt.Rectangle
                                 {
                                     Location = GetPopupLocation(start, false),
                                 };
                    // width is the length of the longest match string. For example, lengths 40,
                    // 300 and 120 give 300, which is over 250, so the popup is 300 wide unless the
                    // current window is narrower; a window 280 wide caps it at 280.
                    int width = matches.Find(r => r._xxxx_xxxxx__x_____x_x__.Length ==
                                                  matches.Max(m => m._xxxx_xxxxx__x_____x_x__.Length))
                                       ._xxxx_xxxxx__x_____x_x__.Length;
                    bounds.Width = minWidth;

                    if (width > minWidth)
                    {
                        bounds.Width = width <= ((Xwt.WindowFrame)_x___x__x_xxx_xxx__x__xx.Current).Width
                                           ? width
                                           : ((Xwt.WindowFrame)_x___x__x_xxx_xxx__x__xx.Current).Width;
                    }

                    // The popup is kept in a field so that the Disposed handler below can clear
                    // it.
                    ____x_xx_x__xx____xx___ = new _x__x_x__x_x___x__xxxxx(this, this, false, bounds, ParentWindow,
                        __xxx_xxxxxx_x__x_xxxx_x, null, true);
                    ____x_xx_x__xx____xx___._x__xxxxxx__xx_x____xx_x(((Xwt.WindowFrame)_x___x__x_xxx_xxx__x__xx.Current).Screen);
                    var items = new List<_xxxxxxx___xx___xx_xx_xx>();
                    items.AddRange(_x___x__x_xxx_xxx__x__xx._x_x_x_xx______xx__x__x_.___x_x_____xx_x__xx._x_x___x_xxx_x_x_x_xx_xx(matches, false));
                    ____x_xx_x__xx____xx___.__xx_xx__x_xxx_x_x_xx__(items);

                    ____x_xx_x__xx____xx___._x_x_xx_x_x_x______x_x_ += (sender, e) =>
                    {
                        // The event's item is stored before it is checked, so the field is updated
                        // even when nothing is chosen.
                        _x_x_x__xx_______x_xxx_x = e._x_xxxx_x___x_x_x_xxx;
                        // A choice counts only when the item wraps a thought and the event's
                        // number is above zero. The popup is disposed only then, and its Disposed
                        // handler clears the field.
                        if (e._x_xxxx_x___x_x_x_xxx.__x_xxxxx__x___x_xxx_xxx is WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._x__x_xx____xx_xxxxx_ chosen && e._xx_xxxxx_xx_xxx__x_xxx > 0)
                        {
                            Guid id = ((WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.EntityBase)chosen).Id;
                            selected.Invoke(id);
                            ((System.ComponentModel.Component)____x_xx_x__xx____xx___).Dispose();
                        }
                    };

                    ((System.ComponentModel.Component)____x_xx_x__xx____xx___).Disposed += (sender, e) =>
                    {
                        ____x_xx_x__xx____xx___ = null;
                    };

                    return;
                }

                selected.Invoke(thoughtId);
            }
        }

        /// <summary>
        /// Returns the screen location of the link to the specified thought in the notes, or null
        /// when there is none.
        /// </summary>
        internal Xwt.Point? FindLinkLocation(Guid thoughtId)
        {
            // Both flags must be true; otherwise no location is looked up.
            if (!__xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x__xx___x___xxx_xxx___ || !_xx__x_xxx_xxx_xxxx__xx_._x_x_xxxx__xxx_x__xxx___)
                return null;
            Ixlerio._x_xxxx___x____x__xx_x__._x_xxxx_xx_xxx__x_xxx___ start, end;
            _x___xx__xxxxxx_xxxxxx.___xxxxxxx____xxxx_x_x_x(_x___xx_xxx_xx___x_x_x__, false, out start, out end);
            // Searches the text of the thought ID between start and end; the sentinel value
            // compared next means no match.
            Ixlerio._x_xxxx___x____x__xx_x__._x_xxxx_xx_xxx__x_xxx___ position = _x___xx__xxxxxx_xxxxxx._________x___xx_xx__xxxx(thoughtId.ToString(), start, end);
            if (position == Ixlerio._x_xxxx___x____x__xx_x__._x_xxxx_xx_xxx__x_xxx___.___x_x_x_x________x__xx_)
                return null;

            // Searches backward from the match's offset within the same paragraph's text for an
            // encoded marker string.
            int index = _x___xx__xxxxxx_xxxxxx.__x_xxxx_xxx_xxxxxxxx__x(position._x_x_x___xx___xx_x__x__x)
                .LastIndexOf(__xxxx___x_x_x___x___xxx("ø\u008Bêå\u0097", ""), position._xxx_______xxxxx________);
            // When the marker is missing, a message holding the thought ID is logged with code
            // 2366, and the popup point is taken from the unchanged match position.
            if (index == -1)
            {
                ___xxxx_xxxx_x______xxxx._x_xxx_xx__x__x____x___x(
                    WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_.____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(
                        __xxxx___x_x_x___x___xxx("ú¯²¢±ü\u008D\u0085\u0085ØchcepF^T\u0018Y/#02\u000C\u000EP\u0004\näþçºÍÇÌ×É\u00AD¤¼ù\u008F\u0081Î\u0094\u0088pjqqMB@A\u001C", "\t\u008Cyªå·4") + $"{thoughtId}",
                        Array.Empty<object>()),
                    2366);
            }
            else
            {
                // Otherwise the position moves to the marker's index within the same paragraph.
                position = new Ixlerio._x_xxxx___x____x__xx_x__._x_xxxx_xx_xxx__x_xxx___(position._x_x_x___xx___xx_x__x__x, index);
            }

            // true places the point at the top of the position's bounds.
            return GetPopupLocation(position, true);
        }

        /// <summary>
        /// Turns the image at the current position into a link to a chosen thought.
        /// </summary>
        internal void LinkImageToThought()
        {
            Ixlerio._____xx__xx_xxxxxx__x_xx._xx__x_x_x_x_xxx_xx_xx__ item = ___xxx_xxx_xxx_x_xx_x_x_.____xx_x____x_xxx___xxxx(___xxx_xxx_xxx_x_xx_x_x_._x_x__xx_x__xxxx_xxx___x._x___xxx_xx_xxx__xxxx__);
            // With no item of this kind at the current position, a method is called only when the
            // field is set and its state value equals 1; either way nothing is linked.
            if (item is null)
            {
                if (__x_xxxx_x__x_xx_xx_xx_ is not null && __x_xxxx_x__x_xx_xx_xx_.__x_x_x_xx_xxx_xxx_ == (WelreLio.___x_xx_xx_xx_xx_x___x__._x__x_xxxx_____x_x__x_x_._xxx__xxx_xx_____x__xx__)1)
                    _xx__x____xx_xx___xxxx_(__x_xxxx_x__x_xx_xx_xx_);
                return;
            }

            // When this check on the item's range fails, a titled message is shown and no thought
            // is chosen.
            if (!___xxx_xxx_xxx_x_xx_x_x_._xx____x___x_x__x__xxx__(item._____x______xxxx_x__x, item._x______x_x__xx_x___x_x_))
            {
                string title = WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(__xxxx___x_x_x___x___xxx("PJXVI\u0004,&\"2\u0016E;\u0017öæâüøðÏÝÝÜ²¤»µ¤\u0086\u0082»\u0097hf", "\u0001¼\u0007YïwÌI"), 0, false);
                string message = WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(__xxxx___x_x_x___x___xxx("", ""), 1, false);
                __xx_x___xx_xxx_x____x.___x_x__x_x__xx____.___xx__x____xx_xx__x__(title, message);
                return;
            }

            // The callback runs either right away or when a popup choice is made. It rebuilds the
            // item's range from its current source text, the chosen thought's link text and
            // encoded pieces, so the image becomes wrapped in a link.
            ChooseThought(id =>
            {
                string source = _x___xx__xxxxxx_xxxxxx._______x__x_x_xxx__x_xxx(item._____x______xxxx_x__x, item._x______x_x__xx_x___x_x_, false);
                var brain = (WelreLio.___x_xx_xx_xx_xx_x___x__._x_x_xx__x_____xxx_xx_)__xxx_xxxxxx_x__x_xxxx_x;
                var thought = brain.__x___xx_x_xxx_xx_x_xx(id).Thought;
                string target = _xxxx_x__xx_xx__x_x_____(thought);
                ___xxx_xxx_xxx_x_xx_x_x_._xx_x_____xxx_xx__x__xx_(
                    __xxxx___x_x_x___x___xxx("u", "A\u0012úß¹({LW") + source + __xxxx___x_x_x___x___xxx("Ê¶", "\u0016:äb\u0092") + target + __xxxx___x_x_x___x___xxx("ä", ""),
                    item._____x______xxxx_x__x,
                    item._x______x_x__xx_x___x_x_,
                    out _,
                    false);
            });
        }
    }
}
