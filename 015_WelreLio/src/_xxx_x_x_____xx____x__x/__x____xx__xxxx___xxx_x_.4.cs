/*
 * Handles links in a notes editor. It edits an existing link through a dialog that can point it at
 * an existing thought, at a newly created thought or at a typed address, and it turns the current
 * selection into a link to a thought. It also finds the screen point of a thought id's occurrence
 * in the text. Every screen point comes from __x__xxxxx_x____xx__xx, which adds the editor's
 * bounds to the text bounds at a position. Choosing a thought goes through
 * _x_x__xx_xx___x_xx______, which either calls back at once or waits for a pick from a popup, so
 * callers act only inside their callback.
 */
using Ixlerio;
using Ixlerio._x_x_xxxx______xx___x__x;
using Ixlerio.______x__xx_xxxxx_xx_x;
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio;
using WelreLio._____x_xx_xx_x__x_x__x;
using WelreLio.___xx__xxx____xx_xxx___;
using WelreLio.garvabex;
using WelreLio._x__x____xx___x__x_xx_x_;
using Xwt;
using static Ixlerio.______x__xx_xxxxx_xx_x.__xxxx_xx__x___xx___x.__xxxxx_xx____x_x_xx___;
using static WelreLio.garvabex.__x_____xxxx__xxxx_xxxx_;
using static WelreLio.garvabex.__x_xxx__x_x__xxx___xxxx;
using static WelreLio.garvabex._x____x___x__x__xx_xx__;
using static WelreLio.garvabex._xx__xx_x______x_xxxxxxx;
using Point = Xwt.Point;
using Rectangle = Xwt.Rectangle;

namespace WelreLio._xxx_x_x_____xx____x__x
{
    public partial class __x____xx__xxxx___xxx_x_ : VBox, IIxlerioNotesEditor
    {
        #region Methods

        /// <summary>
        /// Reads the link at position and does nothing when it has no address. The dialog opens
        /// below the link start. It is prefilled with the linked thought's name when the address
        /// has the thought-link prefix, points at no brain or the current one, and the lookup
        /// succeeds; otherwise it shows the raw address. The link is rewritten later, in the
        /// dialog's event handler, not in this method.
        /// </summary>
        internal void ___x_x__xx__x__x____xx_x(___xxx__xx_x____x_xxx_xx position)
        {
            // The out values give the link's name, address and start; linkStart places the dialog
            // and name is kept when the link is rewritten.
            _xx_x_x_x__x_xxx__x__._xxx_xxx__x________x(position, out var name, out var url, out var linkStart, out var linkEnd, out var isLink);
            if (url == null)
            {
                return;
            }

            var thoughtName = "";
            if (url.StartsWith(__x_____xxxx__xxxx_xxxx_._x_xx__x_xx___xxx_xxx_, StringComparison.OrdinalIgnoreCase))
            {
                _xxxx___xx__xxxx_x_x(url, out var brainId, out var thoughtId);
                // An empty brain id counts as the current brain, so only links into another brain
                // skip the name lookup.
                if (brainId == Guid.Empty || brainId == ((_x____xx_x_xx_xx_xxx_xx_)_x___x__x_____x_xxxx__xx)._______x__xxx__xx_x_x__)
                {
                    var result = ((_x____xx_x_xx_xx_xxx_xx_)_x___x__x_____x_xxxx__xx).___x_xxxx____x_x_xxx_xx(thoughtId);
                    if (result._xx_x_xxxx__x_x_xxx_x__())
                    {
                        thoughtName = result.Thought.___xx_xxxxx_xx_x_xxxx_x_;
                    }
                }
            }

            var linkDialog = new _xx_x_xxxxxxxxx__x_xxxxx(__xx____x_x_xxx_x_x__xx_._xxx___xxx___x_xxxxx__x_, true, true, true);
            linkDialog._xxx_x__x_xx_xx_x_x__xxx(__x__xxxxx_x____xx__xx(linkStart, false));
            // thoughtName stays empty unless the lookup above succeeded, which makes the raw
            // address the fallback text.
            if (thoughtName != "")
            {
                linkDialog._xxxx___x_xxx_x__x_x___x.__x_x__x__x__x_x_xx_xxx_ = thoughtName;
            }
            else
            {
                linkDialog._xxxx___x_xxx_x__x_x___x.__x_x__x__x__x_x_xx_xxx_ = url;
            }
            linkDialog._xxxx___x_xxx_x__x_x___x._x___x_x__x_xx__xx__xx__();
            // The branches are tried in order: exactly one chosen item wins, then a non-null value
            // for creating a thought, then a typed address. When none applies and the other text
            // is also empty, the link's address is set to null; when that text is non-empty
            // nothing is changed.
            linkDialog._x_xxxxxx_x___xx_xx_xx_x += (sender, args) =>
            {
                if (linkDialog.__x_x__x___x__x_x__x__xx.Count == 1)
                {
                    // Looks up the single chosen item's thought and rewrites the link at the
                    // original position, keeping its original name.
                    var thought = ((_x____xx_x_xx_xx_xxx_xx_)_x___x__x_____x_xxxx__xx).___x_xxxx____x_x_xxx_xx(linkDialog.__x_x__x___x__x_x__x__xx[0]._xx_xxxx___xxxxx__xx_x__).Thought;
                    var newUrl = _xx_x_________x_xxx_xx_(thought);
                    _xx_x_x_x__x_xxx__x__._xx__xx_xxx__xx_xx(position, name, newUrl);
                }
                else if (linkDialog._x_x_xxx_x_x_xxx_xxx_x != null)
                {
                    // Creates a thought under the Id of the cast property using the dialog's
                    // value; the link is rewritten only if the call returns at least one thought,
                    // and the first one is used.
                    var created = ((_x____xx_x_xx_xx_xxx_xx_)_x___x__x_____x_xxxx__xx).__x_x___x_x__x___x_xx_x(((__x__x_x_xx_xx_x_x___)((_x____xx_x_xx_xx_xxx_xx_)_x___x__x_____x_xxxx__xx).____xxxx____xx_x___x__).Id, ___x_xxxx_xx__x_xx__xx.____x_xxx______x___xx_x._x____xxx_x__x_x_x_xx(), linkDialog._x_x_xxx_x_x_xxx_xxx_x, __x______x___xxxx__x_x_x._x__x_x_x_xxxxx_xxxxx___x, default, __x_x_____xx___x___xx_xx.____x_x_xxxx_x_x_x______._xx__x_xxxx_xx_, false, __x_x_____xx___x___xx_xx.____x_x_xxxx_x_x_x______.__xxxxx_xxxx___x__x___);
                    if (created.Thoughts.Count > 0)
                    {
                        var newUrl = _xx_x_________x_xxx_xx_(created.Thoughts[0]);
                        _xx_x_x_x__x_xxx__x__._xx__xx_xxx__xx_xx(position, name, newUrl);
                    }
                }
                else
                {
                    if (!string.IsNullOrEmpty(linkDialog.__xx_xx_x___x__xxxx__xxx))
                    {
                        _xx_x_x_x__x_xxx__x__._xx__xx_xxx__xx_xx(position, name, linkDialog.__xx_xx_x___x__xxxx__xxx);
                    }
                    else if (string.IsNullOrEmpty(linkDialog._x___x___xx_x___x___x__))
                    {
                        _xx_x_x_x__x_xxx__x__._xx__xx_xxx__xx_xx(position, name, (string)null);
                    }
                }
            };
            ((WindowFrame)linkDialog).Show();
        }

        /// <summary>
        /// Offsets the text bounds at position by the editor's bounds, using the top edge when
        /// above is true and the bottom edge otherwise, then subtracts a fixed constant from Y. For
        /// example, text Left 10 and Bottom 40 inside editor bounds Left 100 and Top 200 give X 110
        /// and Y 240 minus that constant.
        /// </summary>
        private Point __x__xxxxx_x____xx__xx(___xxx__xx_x____x_xxx_xx position, bool above)
        {
            var textBounds = _xx_x_x_x__x_xxx__x__._x_x_xxx_xxx___xxxxx_xx_(position);
            var editorBounds = __x_x_____xx___x___xx_xx.__xx__x___x_x_x_xxxx_x_.___xx___x___xx_____xxx_x(__xx__x_xx____x_xx___xx);
            return new Point((textBounds.Left + editorBounds.Left), ((above ? textBounds.Top : textBounds.Bottom) + editorBounds.Top) - __x_x_xxx_x__x_xxx____x._xx__xxxxx__x___x_x__x_x);
        }




        /// <summary>
        /// Resolves the thought at the stored reference, or at the current location when that
        /// reference is default, and passes an id to onChosen. With at most one search result whose
        /// name equals the thought's, onChosen gets that id at once. With several, a popup lists
        /// them and onChosen runs only when one is picked. If no thought is found, onChosen is
        /// never called.
        /// </summary>
        internal void _x_x__xx_xx___x_xx______(Action<Guid> onChosen)
        {
            Guid thoughtId;
            ___xxx__xx_x____x_xxx_xx position;
            // The position comes from the same source as the id, so the popup opens below that
            // location.
            if (__x_____x_x_xx___xx___xx == default)
            {
                var current = _xx_x_x_x__x_xxx__x__.__xxxx__x_x__x_____xxxxx(_xxxxxx__x____xxxxxx__x_);
                thoughtId = (Guid)current.___xx_xxx__xxx_x_xxx__;
                position = current._x____xxxx_xxxx_xxx___x_;
            }
            else
            {
                thoughtId = (Guid)__x_____x_x_xx___xx___xx.___xx_xxx__xxx_x_xxx__;
                position = __x_____x_x_xx___xx___xx._x____xxxx_xxxx_xxx___x_;
            }
            var thought = ((_x____xx_x_xx_xx_xxx_xx_)_x___x__x_____x_xxxx__xx).___x_xxxx____x_x_xxx_xx(thoughtId).Thought;
            // The popup is at least 250 wide and at most as wide as the window frame, and it is
            // sized by the longest string among the matches.
            var minWidth = 250;
            if (thought != default)
            {
                var results = _x___x__x_____x_xxxx__xx._xx__xxxx____x_x_xx_xxx(thought.___xx_xxxxx_xx_x_xxxx_x_).Result;

                var sameName = results.Where(match => match.______xx_x_x___xx__x_xx.NameForSearch == thought.___xx_xxxxx_xx_x_xxxx_x_).ToList();
                if (sameName.Count > 1)
                {
                    Rectangle bounds = default;
                    bounds.Location = __x__xxxxx_x____xx__xx(position, false);
                    // maxWidth is the character count of the longest string among the matches,
                    // used directly as the width. For example, lengths 40 and 300 with a frame 800
                    // wide give 300; a frame 200 wide gives 200; if all lengths are at most 250,
                    // the width stays 250.
                    var maxWidth = sameName.Find(match => match._x__x__xxxx____xx__xx___.Length == sameName.Max(other => other._x__x__xxxx____xx__xx___.Length))._x__x__xxxx____xx__xx___.Length;
                    bounds.Width = minWidth;
                    if (maxWidth > minWidth)
                    {
                        bounds.Width = maxWidth <= ((WindowFrame)__xx____x_x_xxx_x_x__xx_.__x_xx_xx_x__x_x_xx_x_xx).Width ? maxWidth : ((WindowFrame)__xx____x_x_xxx_x_x__xx_.__x_xx_xx_x__x_x_xx_x_xx).Width;
                    }
                    _x____xx_x_x_x_x_xx_x_xx = new __x__x_xxx_____x_x__x___(this, this, false, bounds, ParentWindow, _x___x__x_____x_xxxx__xx, default, true);
                    _x____xx_x_x_x_x_xx_x_xx.____x_xx_x_xxx_____xx_x(((WindowFrame)__xx____x_x_xxx_x_x__xx_.__x_xx_xx_x__x_x_xx_x_xx).Screen);

                    var items = new List<_xx_x__xx_x_x_x__xx__xxx>();
                    items.AddRange(__xx____x_x_xxx_x_x__xx_._xxx___xxx___x_xxxxx__x_._xx_xxxxxxxx___xxx_xxxxx.____xxx_x_x_x_x___xx__(sameName, false));
                    _x____xx_x_x_x_x_xx_x_xx._x________xxx_x__x_x__xx(items);
                    // Each selection event stores the chosen entry. Only an entry of the expected
                    // type with a positive count reports its Id and disposes the popup, after
                    // which the Disposed handler clears the field.
                    _x____xx_x_x_x_x_xx_x_xx._x_x___x_x_x__x__x___xx += (sender, e) =>
                    {
                        _x_xx_x__x__x__xxx_____ = e._x__xxxx________xxxxx__;
                        if (e._x__xxxx________xxxxx__.__x____xx__x_x__xx____x is _xxxx__xxx__xxxxxxx_x chosen && e._xx_x__xx_xx_x___x_xx__x > 0)
                        {
                            var chosenId = ((__x__x_x_xx_xx_x_x___)chosen).Id;
                            onChosen(chosenId);
                            _x____xx_x_x_x_x_xx_x_xx.Dispose();
                        }
                    };
                    _x____xx_x_x_x_x_xx_x_xx.Disposed += (sender, e) =>
                    {
                        _x____xx_x_x_x_x_xx_x_xx = default;
                    };
                }
                else
                {
                    // With zero or one same-name match there is nothing to choose, so the original
                    // id is reported.
                    onChosen(thoughtId);
                }
            }

        }




        /// <summary>
        /// Returns null unless both flags are set. Otherwise it finds thoughtId's text within the
        /// range from __x_x__x___xxxx__xxx__xx and returns the point just above it. The column is
        /// first moved back to the last occurrence of a marker string at or before that spot in the
        /// same text.
        /// </summary>
        internal Point? _xxx__x_xxx_x___xxxx____(Guid thoughtId)
        {
            if (!__x_x_____xx___x___xx_xx.____x_x_xxxx_x_x_x______._x__x_x__x_x_x_xx_x_xx_ || !__xxxx_x_____x_xx____xx_._x______x_xx__xxx__x__x_)
            {
                return default;
            }

            _x__x___xxx_x__x____x_.__x_x__x___xxxx__xxx__xx(__x_____xxxx_xx__xxx_xxx, false, out var start, out var end);
            var position = _x__x___xxx_x__x____x_.______x_____x____x_x__(thoughtId.ToString(), start, end);
            // The sentinel means the id text was not found in the range, so there is no point to
            // return.
            if (position == Ixlerio._x_x_xxxx______xx___x__x.___xxx__xx_x____x_xxx_xx._xxxx___xx__xx_x____xx_)
            {
                return default;
            }

            var index = _x__x___xxx_x__x____x_.__x_x___xxxxxxx_x__xxxxx(position.____x____xxxxx_xxx__xxxx).LastIndexOf(_xx___x__x__x_xxxx_x__x("ë\u0096å\u0098ä", ""), position._x_x_xx__xxx_x___x_xx__x);
            // When the marker is missing, the id is logged and the point is taken at the id's own
            // position.
            if (index == -1)
            {
                _x__x_x_x__xx__x_x.__xxx__xx_x____xx__x_xx(WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx._x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(_xx___x__x__x_xxxx_x__x("", "Zù\":Çd%ð\u0094H©\u0006") + $"{thoughtId}"));
            }
            else
            {
                position = new(position.____x____xxxxx_xxx__xxxx, index);
            }

            return __x__xxxxx_x____xx__xx(position, true);
        }

        /// <summary>
        /// Turns the current selection into a link to a chosen thought. With no selection, it only
        /// acts on the stored object when that object's state matches one enum value. A selection
        /// that fails the check on its start and end positions shows a message and stops.
        /// </summary>
        internal void __x_xx_x_x_xxx_x_x__xx_()
        {
            var selection = _xx_x_x_x__x_xxx__x__.__xxxx__x_x__x_____xxxxx(_xx_x_x_x__x_xxx__x__.___x__xx__x_xx_xxxx_xxx._xxx__x_x_xxxxx_x_____xx);
            if (selection == default)
            {
                if (__x__x___xxxxxxx__x_x__ != default && __x__x___xxxxxxx__x_x__._xxx_x___x____xx_xxxxxxx == WelreLio.___xx__xxx____xx_xxx___._____x___xxx_x_x_x____x._xxx_x_x_xx______xxxx_x.____x__x_xx_x___xx_xxx_)
                {
                    ____x__x_x_xxx__x__xx(__x__x___xxxxxxx__x_x__);
                }
                return;
            }
            if (!_xx_x_x_x__x_xxx__x__.___xx_____xxxxx____x__xx(selection._x____xxxx_xxxx_xxx___x_, selection._xxx__x_x_x____xx__xx_x))
            {
                var title = _xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(_xx___x__x__x_xxxx_x__x("ØòÐÎÁü¤®ºº®Í£\u009F\u008EakgqOFFT[K/\":\u001D\r\u001B<\u001E\u0010î", "°\u0093ïbûíÇ¬á2;¬\u001E§k"), 0, false);
                var message = _xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(_xx___x__x__x_xxxx_x__x(".\u0008\u001A\u0010\u000FÆîøìðÔ\u0083ýÕ´¨¼¾º¶\u0089\u009F\u009Fa}yxpcCAv(&$", ""), 1, false);
                __x_x_____xx___x___xx_xx.__x___xxxx_x_x_x_x_x_x_x.__x_xxxxx___xx__xxx__x__(title, message);
                return;
            }
            // The replacement runs inside the callback, so it happens only once a thought id is
            // chosen, possibly after the popup closes; it uses the selection captured here, not
            // one read again at that time.
            _x_x__xx_xx___x_xx______((thoughtId) =>
            {
                var text = _x__x___xxx_x__x____x_.______x__x_x__xx_xx_____(selection._x____xxxx_xxxx_xxx___x_, selection._xxx__x_x_x____xx__xx_x, false);
                var thought = ((_x____xx_x_xx_xx_xxx_xx_)_x___x__x_____x_xxxx__xx).___x_xxxx____x_x_xxx_xx(thoughtId).Thought;
                var url = _xx_x_________x_xxx_xx_(thought);
                // Wraps the selected text and the thought's address in decoded literal pieces and
                // writes the result over the captured selection range.
                _xx_x_x_x__x_xxx__x__.______xxxxx_x_xx_x_xxx_(
                    _xx___x__x__x_xxxx_x__x("Ï", "ú¨Ô\u001C2\u0092(") + text + _xx___x__x__x_xxxx_x__x("B\u000E", "") + url + _xx___x__x__x_xxxx_x__x("\u0094", "´íDÖØ\u0086Ûçg"),
                    selection._x____xxxx_xxxx_xxx___x_,
                    selection._xxx__x_x_x____xx__xx_x,
                    out var replaced,
                    false);
            });
        }
        #endregion
    }
}
