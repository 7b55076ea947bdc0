/*
 * Lets the user edit and follow links in the note text. One path parses a link span, opens a
 * dialog at that link filled with the target's thought name or raw resource, and writes the
 * dialog's outcome back into the link through __x_x_x__xxxx__x__x_xxx. Another path finds all
 * thoughts whose search name matches a link's target and, when there are several, shows them in a
 * popup before passing the chosen id to a callback; __x__x__x_xxxx_x_xx_x___ uses it for the link
 * at the current selection. Both place their windows with __x____xxx___x__x, which turns a span's
 * canvas rectangle into a screen point. The popup lives in a field that its own Disposed handler
 * sets back to null.
 */
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio;
using WelreLio._x__xx_____x____xx_xx_x_;
using WelreLio._x__xx_____x____xx_xx_x_.LinkMatching;
using WelreLio.__x_x___xx_x_x_x___xx__x;
using WelreLio._xxxxx_xxxx__x_xx____x;
using WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x;
using WelreLio._xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx;
using WelreLio._x_x_xxx__x____x_xx_xx._x_xxx__xxxxxx_xxx._x___x___x__xx__x;
using WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__;
using Xwt;

namespace WelreLio.__x_x___xx_x_x_x___xx__x {
    public partial class _xx_____x____x_xxx__x_x : VBox, Ixlerio.Notes.IIxlerioNotesEditor {

        /// <summary>
        /// Splits the link into name, resource, anchor and end spans, then opens the dialog just
        /// below the anchor span; the resulting caption is written back to linkSpan only from the
        /// dialog's event handler.
        /// </summary>
        internal void __x_xxx_x_xx_x_x_x_xxx__(Ixlerio._xxx_x__xxx___x___x_xxx.__xx___xxxx____x_x_xx_x_ linkSpan) {
            _x_xxx_xxx_x__x_xx_x_x._xx__x__x___x_xx_____x_x(linkSpan, out string name, out string resource, out Ixlerio._xxx_x__xxx___x___x_xxx.__xx___xxxx____x_x_xx_x_ anchorSpan, out Ixlerio._xxx_x__xxx___x___x_xxx.__xx___xxxx____x_x_xx_x_ endSpan, out bool hasCaption);

            // A link with no resource has nothing to look up or edit, so no dialog opens.
            if (resource == null) {
                return;
            }

            // Convert thought unique resource to thought name
            string thoughtName = "";
            // The name lookup runs only for resources that start with this prefix, compared
            // case-insensitively; other resources are shown in the dialog as their raw text.
            if (resource.StartsWith(_xxx__x_xx____x__x___xxx._x_x___xxx_____x_x__xxx, StringComparison.OrdinalIgnoreCase)) {
                _xxx__x_xx____x__x___xxx.____x___xxx_x__x_x_x_x_(resource, out Guid brainId, out Guid thoughtId);
                // The id is resolved only when the resource gives no brain id or the current
                // brain's id, and only if the lookup succeeds; otherwise thoughtName stays empty
                // and the raw resource is shown.
                if ((brainId == Guid.Empty) || (brainId == ((____x_____xx_x_x_xx___xx)_xx___xx_x_x_x_xx_x_x).__x___xxxx__x_x______x__)) {
                    _xx__xxxxxx__x_xxx_x__x lookup = ((____x_____xx_x_x_xx___xx)_xx___xx_x_x_x_xx_x_x).____x__xxxxxx___x_xxx(thoughtId);
                    if (lookup._x___xxx_x_x__x_x_x__x_()) {
                        thoughtName = lookup.Thought.__x_xx_x___xxxx_xx_x;
                    }
                }
            }

            var linkDialog = new _____xx_xxxx_x_x_xx(__xx__x_xx_x_xx_xx_x__x_.____xxx_xx___xx_x_x_x_x_, true, true, true);

            // Passing false anchors the dialog at the bottom edge of the anchor span.
            linkDialog._x___xxx___xxxxx__x(__x____xxx___x__x(anchorSpan, false));

            if (thoughtName != "") {
                linkDialog.___xx_______x____xx____._xx_x___x_____x__x__xx_x = thoughtName;
            } else {
                linkDialog.___xx_______x____xx____._xx_x___x_____x__x__xx_x = resource;
            }

            linkDialog.___xx_______x____xx____._xx_xx____xx____x__xxx();

            linkDialog.___x___xxxx_x_x___xx_xx_ += (sender, args) => {
                // One selected entry links to that existing thought and uses the caption built
                // from it.
                if (linkDialog._____xx_xxx___x____x_xx_.Count == 1) {
                    var selectedThought = ((____x_____xx_x_x_xx___xx)_xx___xx_x_x_x_xx_x_x).____x__xxxxxx___x_xxx(linkDialog._____xx_xxx___x____x_xx_[0]._x_x_x_____x________xxx).Thought;
                    string caption = _xx_xx___xx_xxx__xx_xx__(selectedThought);

                    _x_xxx_xxx_x__x_xx_x_x.__x_x_x__xxxx__x__x_xxx(linkSpan, name, caption);

                } else if (linkDialog._x_xx_xxxxxxxxxx_____x != null) {
                    // Otherwise, when this value is set, a thought is created from it; the caption
                    // is applied only if the call returned at least one thought, and the first one
                    // is used.
                    var created = ((____x_____xx_x_x_xx___xx)_xx___xx_x_x_x_xx_x_x).__xxx_x____x_xxxxx_(((_x___xx___x___x_x_x___x_)((____x_____xx_x_x_xx___xx)_xx___xx_x_x_x_xx_x_x)._xx__xx_xxxxx__x_xxx__x).Id, _xxxx__x__xxx_x_x__x_x_x._xxxxxxxx__x_xx___x_____._x_x__xx_xx__xxxx_xx_x__(), linkDialog._x_xx_xxxxxxxxxx_____x, ___x_x____xxxxx__x_x_x_x.Normal, null, __x_xx___x__xxx____xx_._x__x_xxxx_xx_xx_____xx_.___xxx____xxxx__xx___x_, false, __x_xx___x__xxx____xx_._x__x_xxxx_xx_xx_____xx_._xx_xx_x__x__xxxxx__x___);

                    if (created.Thoughts.Count > 0) {
                        string caption = _xx_xx___xx_xxx__xx_xx__(created.Thoughts[0]);

                        _x_xxx_xxx_x__x_xx_x_x.__x_x_x__xxxx__x__x_xxx(linkSpan, name, caption);
                    }
                } else {
                    // When nothing was chosen or created, a non-empty text from the dialog becomes
                    // the caption; if that is empty and the second text is also empty, a null
                    // caption is passed, and if the second text is not empty, the link is left as
                    // it was.
                    if (!string.IsNullOrEmpty(linkDialog._xxxxxxx__xxxxx_xxxxx__)) {
                        _x_xxx_xxx_x__x_xx_x_x.__x_x_x__xxxx__x__x_xxx(linkSpan, name, linkDialog._xxxxxxx__xxxxx_xxxxx__);
                    } else if (string.IsNullOrEmpty(linkDialog.__x___xx_xx__xx___xx__x_)) {
                        _x_xxx_xxx_x__x_xx_x_x.__x_x_x__xxxx__x__x_xxx(linkSpan, name, null);
                    }
                }
            };

            // The handler is attached before Show so no event from the dialog is missed.
            linkDialog.Show();
        }

        /// <summary>
        /// Returns the screen point for a popup at the top or bottom edge of span, counted from the
        /// left edge of the page that the span falls on.
        /// </summary>
        private Point __x____xxx___x__x(Ixlerio._xxx_x__xxx___x___x_xxx.__xx___xxxx____x_x_xx_x_ span, bool atTop) {

            // where is the ixlerio rect thought located on the window canvas
            SKRect spanRect = _x_xxx_xxx_x__x_xx_x_x._x___x__xxxx_xxx__xx__x(span);

            // where is the xwt window placed? exclusing border/titlebar
            Rectangle windowBounds = __x_xx___x__xxx____xx_._xxx_xxx_x_xxxx___xxxx_.__xxx_xxxxxx__x_x_x__xxx(__xx_x_x_xxx__x__xxx__);

            // The vertical offset is the span edge, moved down by the window's top and up by a
            // fixed constant.
            double top = (atTop ? spanRect.Top : spanRect.Bottom) + windowBounds.Top - ______xxx__xxx__x_xxx_._xx_x__xx__x___x_xxx__xx;

            // final popup location, account for overlong windows
            List<SKRect> pageRects = _x_xxx_xxx_x__x_xx_x_x.__xx____x__x_x_x_x_x__xx();
            int pageIndex = 0;

            // Positions past the window bottom are folded back one window height at a time, and
            // each fold moves to the next page rectangle. With a window top of 100 and height 600
            // (bottom 700), top 1500 becomes 900 and then 300, giving page index 2.
            while (top > windowBounds.Bottom) {
                top -= windowBounds.Height;
                pageIndex++;
            }
            return new Point(spanRect.Left + windowBounds.Left + pageRects[pageIndex].Left, top);
        }

        /// <summary>
        /// Works out the thought and span from the stored link if that field is set, or from the
        /// link found at __xxx___xx__x_xxxx_xx__. If the thought is not found, onThoughtChosen is
        /// never called.
        /// </summary>
        internal void ____x_xxx_______x_______(Action<Guid> onThoughtChosen) {
            Guid thoughtId;
            Ixlerio._xxx_x__xxx___x___x_xxx.__xx___xxxx____x_x_xx_x_ span;

            if (_xx_x_x_x__x_x___x__xx_ == null) {
                Ixlerio.__xxxxx__x______x____xx.___xx___x__x_xxx_x_xxxx_ link = _x_xxx_xxx_x__x_xx_x_x.__xxx_x_xxxxx_xx_x_xx_(__xxx___xx__x_xxxx_xx__);
                thoughtId = ((Guid)link.___x__xx__x_x__x_xx_xx);
                span = link._xx_x___x_xxxx_xx_x_x;
            } else {
                thoughtId = ((Guid)_xx_x_x_x__x_x___x__xx_.___x__xx__x_x__x_xx_xx);
                span = _xx_x_x_x__x_x___x__xx_._xx_x___x_xxxx_xx_x_x;
            }

            var thought = ((____x_____xx_x_x_xx___xx)_xx___xx_x_x_x_xx_x_x).____x__xxxxxx___x_xxx(thoughtId).Thought;

            int minWidth = 250;

            if (thought != null) {
                // Blocks on the asynchronous search with .Result, asking for at most 100 results.
                List<___x___xxxx_______xx_x> searchResults = _xx___xx_x_x_x_xx_x_x.________x__xx__xxxx___x(thought.__x_xx_x___xxxx_xx_x, 100).Result;

                // Keeps only results whose search name equals the thought's name exactly, so
                // different thoughts with the same name are collected here.
                List<___x___xxxx_______xx_x> matches = (searchResults.Where(result => result.___xx_x__xxxxx__x____.NameForSearch == thought.__x_xx_x___xxxx_xx_x)).ToList<___x___xxxx_______xx_x>();

                // With zero or one match no choice is needed, and the original id goes to the
                // callback in the else branch.
                if (matches.Count > 1) {
                    Rectangle popupBounds;

                    popupBounds = new Rectangle();
                    popupBounds.Location = __x____xxx___x__x(span, false);
                    // The popup width is the character length of the longest match name. It stays
                    // at 250 unless that length is greater, and it is capped at the width of this
                    // object. For example, a length of 300 with a width of 1920 gives 300.
                    int longestName = matches.Find(result => result._x_xxx_xx_x__x_x_x_xx_.Length == matches.Max(other => other._x_xxx_xx_x__x_x_x_xx_.Length))._x_xxx_xx_x__x_x_x_xx_.Length;
                    popupBounds.Width = minWidth;
                    if (longestName > minWidth) {
                        popupBounds.Width = longestName <= __xx__x_xx_x_xx_xx_x__x_._x__xx_____xxx__xxxxx_x_.Width ? longestName : __xx__x_xx_x_xx_xx_x__x_._x__xx_____xxx__xxxxx_x_.Width;
                    }

                    ___x__xx__xx_xxxxx = new ____xxxxxxx_xx_xx_x___x(this, this, false, popupBounds, ParentWindow, _xx___xx_x_x_x_xx_x_x, null, true);
                    ___x__xx__xx_xxxxx._xxxxx__x_xx__xx_x_x____(__xx__x_xx_x_xx_xx_x__x_._x__xx_____xxx__xxxxx_x_.Screen);

                    List<__x_xx_xxx___x_xx_xxx___> items = new List<__x_xx_xxx___x_xx_xxx___>();
                    items.AddRange(__xx__x_xx_x_xx_xx_x__x_.____xxx_xx___xx_x_x_x_x_._x________xx_x_xxx____x.__xx___x_______xxx_x_xx_(matches, false));
                    ___x__xx__xx_xxxxx._x_xx_xx_x__x__xxx___x_(items);

                    ___x__xx__xx_xxxxx.___xxxx_x____x____xxxx += (sender, args) => {
                        _x__x____x___x_xx___x_xx = args.__xxx_xx_x__x_xxxxx_xx_;
                        // The callback runs only when the chosen item holds a thought and the
                        // count in args is above zero; it then disposes the popup, which sets the
                        // field to null through the Disposed handler.
                        if (args.__xxx_xx_x__x_xxxxx_xx_.____xxxxx_x__xx_xx___xxx is _x_x__xxxx_xxxx_____x chosenThought && args.__xx_______xx___x__xx__x > 0) {
                            Guid chosenId = chosenThought.Id;
                            onThoughtChosen.Invoke(chosenId);
                            ___x__xx__xx_xxxxx.Dispose();
                        }
                    };

                    ___x__xx__xx_xxxxx.Disposed += (sender, args) => {
                        ___x__xx__xx_xxxxx = null;
                    };
                } else {
                    // Not enough to warrant opening a window so simply open the thought
                    onThoughtChosen.Invoke(thoughtId);
                }
            }
        }

        /// <summary>
        /// Returns null when either flag is off or no span for the thought id is found between the
        /// spans before and after the current position. Otherwise it gives the popup point at the
        /// top of the chosen span.
        /// </summary>
        internal Point? _x__x_x_x__x___x__x___x_(Guid thoughtId) {
            if (!__x_xx___x__xxx____xx_._x__x_xxxx_xx_xx_____xx_._xx__x__x__x__xx_xxxx___) {
                return null;
            }

            if (!___x___x_xx__xxx__xx.____xxxx_x_xx_xxxx_x_) {
                return null;
            }

            __x_x_xxxx_xxx___xx__x__._x_xx__x_x__xx_xx_xxx_x(_x____xx__x_xxx_____x_xx, false, out Ixlerio._xxx_x__xxx___x___x_xxx.__xx___xxxx____x_x_xx_x_ prevSpan, out Ixlerio._xxx_x__xxx___x___x_xxx.__xx___xxxx____x_x_xx_x_ post);

            Ixlerio._xxx_x__xxx___x___x_xxx.__xx___xxxx____x_x_xx_x_ next = __x_x_xxxx_xxx___xx__x__.___x_xx_xx___x_xx__x__(thoughtId.ToString(), prevSpan, post);
            if (next == Ixlerio._xxx_x__xxx___x___x_xxx.__xx___xxxx____x_x_xx_x_._xx_____xx_xxxxxx__xxxx) {
                return null;
            }

            // Searches backwards from the found span's offset within its text for the marker. When
            // the marker is found, the span is moved to its position in the same block; when it is
            // not, a message with the thought id is logged and the original span is used.
            int i = __x_x_xxxx_xxx___xx__x__.__x_xxxx_xx_xxx__x_x___(next._xxx_x_x_x_x_xxx____xx).LastIndexOf(__xxx_x_x_x_x__x_x_xx_x("],OF\n", "Ó°×©2;¦"), next._x____xx_xx___x___x__xxx);
            if (i == -1) {
                _____x_xx_______x__x__._xx___x__x_x__x___x_x__(_xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(string.Concat(__xxx_x_x_x_x__x_x_xx_x("", ""), $"{thoughtId}")));
            } else {
                next = new Ixlerio._xxx_x__xxx___x___x_xxx.__xx___xxxx____x_x_xx_x_(next._xxx_x_x_x_x_xxx____xx, i);
            }

            return __x____xxx___x__x(next, true);
        }

        /// <summary>
        /// Acts on the link at the current selection. With no link there, it only hides the
        /// dropdown, and only when the dropdown is in the state checked below.
        /// </summary>
        internal void __x__x__x_xxxx_x_xx_x___() {
            Ixlerio.__xxxxx__x______x____xx.___xx___x__x_xxx_x_xxxx_ selectedLink = _x_xxx_xxx_x__x_xx_x_x.__xxx_x_xxxxx_xx_x_xx_(_x_xxx_xxx_x__x_xx_x_x._x_x__xxxxxxx_x__xx__x__._xx_x_xx____xx_____x__x_);

            if (selectedLink == null) {

                // Still need to hide dropdown
                if (____x_____x_x_xx_xxxxx__ != null && ____x_____x_x_xx_xxxxx__._x__xxx_x_xxx______xxxx_ == _xx_xxxx_xx__x_x_x.__x_x_x_x_xx_xx_xxxx) {
                    _x_x_xx_____x_xx____xxx(____x_____x_x_xx_xxxxx__);
                }

            } else {

                // When this check on the link's two values fails, two texts are read and passed
                // on, and no chooser opens.
                if (!_x_xxx_xxx_x__x_xx_x_x._x___xx_xx_xxxxxxx_x(selectedLink._xx_x___x_xxxx_xx_x_x, selectedLink._xx_x_x____x____xx__x)) {

                    string dxId = _xxx_xx_x_x__xx__x_____x.GetText(__xxx_x_x_x_x__x_x_xx_x("", "!óä\u0008\u008D%Q¶Ô¹¿"), 0, false);
                    string newRawRelt = _xxx_xx_x_x__xx__x_____x.GetText(__xxx_x_x_x_x__x_x_xx_x("\u0091\u0089\u0099\u0091\u0088FnxlpT\u0003}U4(<>:6\t\u001F\u001FâüæùóâÄÀõ©©¥", "\t\u00973\u000C%Î«\u0085ÊX"), 1, false);

                    __x_xx___x__xxx____xx_._xx_xxx_______x____x__._xxxxxxxx__x_x_x_x___x_x(dxId, newRawRelt);

                    return;
                }

                // Open dropdown to selected link
                ____x_xxx_______x_______(chosenThoughtId => {
                    // The link text is read when a thought is chosen in the chooser, not when the
                    // chooser opens.
                    string linkText = __x_x_xxxx_xxx___xx__x__.__xx___x_xx____xxxxx___x(selectedLink._xx_x___x_xxxx_xx_x_x, selectedLink._xx_x_x____x____xx__x, false);

                    var chosenThought = ((____x_____xx_x_x_xx___xx)_xx___xx_x_x_x_xx_x_x).____x__xxxxxx___x_xxx(chosenThoughtId).Thought;
                    string thoughtName = _xx_xx___xx_xxx__xx_xx__(chosenThought);

                    // Builds a message from the link text and the chosen thought's name and
                    // applies it to the link's range; the confirmed result is not used afterwards.
                    _x_xxx_xxx_x__x_xx_x_x.__x_xx_xxxx__xx_xx_x___(__xxx_x_x_x_x__x_x_xx_x("å", "øn½\u0099\u000FaGÀN²hv") + linkText + __xxx_x_x_x_x__x_x_xx_x("®Ò", "") + thoughtName + __xxx_x_x_x_x__x_x_xx_x("ü", "\u000B»\u0007\u0008J\u00ADôÕÀU¨"), selectedLink._xx_x___x_xxxx_xx_x_x, selectedLink._xx_x_x____x____xx__x, out bool confirmed, false);
                });
            }
        }
    }
}
