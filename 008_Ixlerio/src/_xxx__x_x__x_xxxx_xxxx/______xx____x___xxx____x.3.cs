/*
 * Runs edits on a selection inside a separate nested organizer, and converts between a selection
 * and a list of per-line items. The private method at the top cuts the selected region out of the
 * surrounding text and marks its bounds with two marker strings. It hands that region to a
 * callback organizer, writes the edited result back, and derives the new selection from the
 * rebuilt text. Item lists come either from that nested route or one per line. The list-to-lines
 * converter rebuilds text from items, tracking start, end and caret positions and shifting item
 * line numbers as it adds or drops lines. Other members split an item at a position, or rebase
 * link targets onto a directory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ixlerio.__xxxxxx_x_xx_x___x_xxx;

namespace Ixlerio._xxx__x_x__x_xxxx_xxxx {
    public partial class ______xx____x___xxx____x {

        #region Inputs
        /// <summary>
        /// Returns the edited region's text and, through newSelection, the selection recomputed
        /// from the full rebuilt text; edit decides what the nested organizer changes.
        /// </summary>
        private string _x___x___x___x__x__xx(
            __x_x_xxxx___x_xx____xxx selection,
            out __x_x_xxxx___x_xx____xxx newSelection,
            Func<IIxlerioOrganizer, _xxxxxx__xxxx_xxx___> edit,
            bool extendLines = false) {

            // The helper returns the surrounding region plus the offset where it starts and a
            // string that is later stripped from it.
            var text = __xx__xxx_x__x_x_____xxx.__x____xxxxxxxxxxx_xxxx(selection._xx_x_x_xx_xx_x___xx_, true, out int offset, out string removed);

            // Converts the selection bounds into indices relative to the extracted region.
            int startIndex = selection._xx_x_x_xx_xx_x___xx_._xx___x__x___x__x_x_____ - offset;
            int endIndex = selection._x_xxx__xx___xxxx__x__x._xx___x__x___x__x_x_____ - offset;

            // The end marker goes in before the start marker so startIndex stays valid; with start
            // 3 and end 7, inserting at 3 first would push the end position right by the start
            // marker's length.
            var organizer = __x___xx_x_x_xxx__x_xxx._____xx_xxxxxxx_xxxx_x(
                text.Insert(endIndex, _xx__xxxxxx___x_x_x_xxx._xxxx__x_xx_xxxx__xx__x_)
                .Insert(startIndex, _xx__xxxxxx___x_x_x_xxx.__xxx_xx___xx______x__x_)
                .Replace(removed, ""),
                true,
                inner => {
                    // The nested organizer takes this property from the class's own organizer
                    // before the edit runs.
                    inner.____xxx__xx___x_x__xxx = _x_x_x___x_x_xxxxx_x__.____xxx__xx___x_x__xxx;

                    var result = edit(inner);
                    // A result without text leaves the nested organizer untouched, so callers that
                    // only read state can return an empty result.
                    if (result._x___x_____x___x__x_x__x != null) {
                        
                        var first = inner.___x_xxxx__xx_xx_xxx_x._xx_x_x_xx_xx_x___xx_.__xx__xxx___x__x_x_____;
                        var last = inner.___x_xxxx__xx_xx_xxx_x._x_xxx__xx___xxxx__x__x.__xx__xxx___x__x_x_____;
                        if (extendLines) {
                            first = inner.___x_x_x_x_x_xxx__xxx_xx._xxx_x_x___xx_____xxx_x(inner.___x_xxxx__xx_xx_xxx_x._xx_x_x_xx_xx_x___xx_.__xx__xxx___x__x_x_____ - 1, false) ? first : inner.___x_xxxx__xx_xx_xxx_x._xx_x_x_xx_xx_x___xx_.__xx__xxx___x__x_x_____ - 1;
                            last = inner.___x_x_x_x_x_xxx__xxx_xx._xxx_x_x___xx_____xxx_x(inner.___x_xxxx__xx_xx_xxx_x._x_xxx__xx___xxxx__x__x.__xx__xxx___x__x_x_____ + 1, false) ? last : inner.___x_xxxx__xx_xx_xxx_x._x_xxx__xx___xxxx__x__x.__xx__xxx___x__x_x_____ + 1;
                        } 

                        // Replaces lines first through last of the nested organizer with the
                        // result text and applies the result's selection; preserve is false here.
                        __xxx_x______xx_x__xx__x(inner, result._x___x_____x___x__x_x__x, result._x_xx_x__xxx___x__xx__x, first, last, false);
                    }

                    // Runs on every callback, whether or not text was replaced.
                    inner.___x_x_x_x_x_xxx__xxx_xx._xx_____x______x__xx_xx_(inner.___x_xxxx__xx_xx_xxx_x);
                }
            );

            // Reads back the nested organizer's final text, and each "F" in it is then swapped for
            // a constant.
            var output = organizer.___x_x_x_x_x_xxx__xxx_xx._xx_xx____xx_x_______x(organizer.___x_x_x_x_x_xxx__xxx_xx._x___x_xxx_x__x_x____x__);
            output = output.Replace("F", _xxxxx_x___xx___xx_____x.__x___xx_x__xxx__xxxx);

            // Fetches the text again at the selection's start line and puts the edited output
            // where the original region was, using the same offset and the original region's
            // length.
            var fullText = __xx__xxx_x__x_x_____xxx.____x_xx_x____xxx__xxxx_(selection._xx_x_x_xx_xx_x___xx_.__xx__xxx___x__x_x_____).Remove(offset, text.Length);
            fullText = fullText.Insert(offset, output);

            // Recomputes the selection from the rebuilt text; the text this call produces is what
            // the method returns.
            newSelection = __x___xx_x_x_xxx__x_xxx.__xx____x__x_xx__x_x_xx(fullText, selection._xx_x_x_xx_xx_x___xx_.__xx__xxx___x__x_x_____, out string resultText);
            return resultText;
        }
        #endregion

        #region Outputs
        /// <summary>
        /// Builds one item per selected line, optionally widened by one line above and below; when
        /// the check on the selection bounds passes, items come from the nested organizer instead.
        /// </summary>
        internal List<___valleren_x> __x_x_xxx_xx_____x_xx___(
            __x_x_xxxx___x_xx____xxx selection,
            bool includePrevious = false,
            bool includeNext = false,
            bool keepMarkup = false) {

            var items = new List<___valleren_x>();
            // The lambda only captures items and returns a result with no fields set, so nothing
            // is written back.
            if (__xx__xxx_x__x_x_____xxx._x__xx_x_x_xx__xx_xx__x(selection._xx_x_x_xx_xx_x___xx_, selection._x_xxx__xx___xxxx__x__x)) {
                _x___x___x___x__x__xx(
                    selection, out _,
                    inner => {
                        items = inner._x_xx__x_xx__xx_x_xx_xx_.__x_x_xxx_xx_____x_xx___(inner.___x_xxxx__xx_xx_xxx_x, includePrevious, includeNext, keepMarkup);
                        return new _xxxxxx__xxxx_xxx___();
                    }
                );

                return items;
            }

            int first = includePrevious ? selection._xx_x_x_xx_xx_x___xx_.__xx__xxx___x__x_x_____ - 1 : selection._xx_x_x_xx_xx_x___xx_.__xx__xxx___x__x_x_____;
            int last = includeNext ? selection._x_xxx__xx___xxxx__x__x.__xx__xxx___x__x_x_____ + 1 : selection._x_xxx__xx___xxxx__x__x.__xx__xxx___x__x_x_____;
            for (int lineIndex = first; lineIndex <= last; lineIndex++) {
                var item = __xxx_xx_____x___x_xxxx_(lineIndex, 0, selection, keepMarkup);
                items.Add(item);
            }
            return items;
        }

        /// <summary>
        /// Turns items back into lines and reports the start, end and caret positions found in
        /// them. It needs at least one item, because items[0] and the last item are read before the
        /// loop. Item line numbers are changed in place.
        /// </summary>
        internal List<string> _x___xxx__x__x_xxxxxx_x_(List<___valleren_x> items, out __x_x_xxxx___x_xx____xxx newSelection) {
            var lines = new List<string>();
            __xx_x____xxxxxx_xx___x_? startPos = null;
            __xx_x____xxxxxx_xx___x_? endPos = null;
            __xx_x____xxxxxx_xx___x_? caretPos = null;

            // The flag state at the first and last items' lines decides whether an opening or
            // closing line is needed.
            bool startState = __xx__xxx_x__x_x_____xxx.____x_xxxxxxx___x____x__(items[0].__xx_x_x_x__xxx__x__x___);
            bool endState = __xx__xxx_x__x_x_____xxx.____x_xxxxxxx___x____x__(items[items.Count - 1].__xx_x_x_x__xxx__x__x___);
            // The end counts as closed if any element of the last item has this flag, or if the
            // constant check accepts the last item's line text.
            bool endsClosed = items[items.Count - 1].___x_xx_xx______x_x____.Any(c => c._xx__xxxx_x_x__xx__xx__) || _xxxxx_x___xx___xx_____x._xxx_xx_x_x__xxxxx__x_x_(__xx__xxx_x__x_x_____xxx.____x_xx_x____xxx__xxxx_(items[items.Count - 1].__xx_x_x_x__xxx__x__x___));

            bool state = startState;
            // An empty line is kept only when no item has the flag and the line is not sandwiched
            // between two items with equal flags.
            bool anyFlagged = items.Any(it => it._xx_xx__xxxxx_x__xxx__.__xx_xx_______xx_x__x);

            __xx_x____xxxxxx_xx___x_ fallback;
            _xx___xx_xxx____x___ range;
            for (int i = 0; i < items.Count; i++) {
                var item = items[i];
                // A change in the flag inserts a separator line. With flags false, true, true and
                // startState false, "% **" goes before item 1, and items 1 and 2 each move down
                // one line.
                if (item._xx_xx__xxxxx_x__xxx__.__xx_xx_______xx_x__x != state) {
                    lines.Add("% **");
                    for (int j = i; j < items.Count; j++) {
                        items[j].__xx_x_x_x__xxx__x__x___++;
                    }
                    state = item._xx_xx__xxxxx_x__xxx__.__xx_xx_______xx_x__x;
                }

                int? startCol = null, endCol = null, caretCol = null;
                var line = ___x__x____xx_x_xx_x__x(item, out startCol, out endCol, out caretCol);
                // True only for interior items whose two neighbours share the same flag value.
                bool between = i > 0 && i < items.Count - 1 && items[i - 1]._xx_xx__xxxxx_x__xxx__.__xx_xx_______xx_x__x == items[i + 1]._xx_xx__xxxxx_x__xxx__.__xx_xx_______xx_x__x;

                // A dropped empty line pulls this item and every later item up by one line, so
                // recorded positions keep matching the output.
                if (line != "" || !(anyFlagged || between)) {
                    lines.Add(line);
                } else {
                    for (int j = i; j < items.Count; j++) {
                        items[j].__xx_x_x_x__xxx__x__x___--;
                    }
                }

                if (startCol != null)
                    startPos = new __xx_x____xxxxxx_xx___x_(item.__xx_x_x_x__xxx__x__x___, startCol.Value);
                if (endCol != null)
                    endPos = new __xx_x____xxxxxx_xx___x_(item.__xx_x_x_x__xxx__x__x___, endCol.Value);
                if (caretCol != null)
                    caretPos = new __xx_x____xxxxxx_xx___x_(item.__xx_x_x_x__xxx__x__x___, caretCol.Value);
            }

            // Closes the last state change unless the end is already closed or the state matches
            // the last line's state.
            if (!endsClosed && endState != state)
                lines.Add("**  %");

            // A position that no item reported falls back to the last item's line at its final
            // element index.
            fallback = new __xx_x____xxxxxx_xx___x_(items.Last().__xx_x_x_x__xxx__x__x___, items.Last().___x_xx_xx______x_x____.Count - 1);
            range = new _xx___xx_xxx____x___ {
                _x___xx_x_xx_xx__x_x____ = startPos != null ? startPos : fallback,
                _xxx___xxx__x___x_x____ = endPos != null ? endPos : fallback,
                __x___x_x_x_x_xx____x_ = caretPos != null ? caretPos : fallback
            };

            newSelection = new __x_x_xxxx___x_xx____xxx(range);
            return lines;
        }
        #endregion

        /// <summary>
        /// Forwards to the overload below using the class's own organizer.
        /// </summary>
        private void __xxx_x______xx_x__xx__x(
            string text,
            __x_x_xxxx___x_xx____xxx selection,
            int? startLine = null,
            int? endLine = null,
            bool preserve = false) {

            __xxx_x______xx_x__xx__x(
                _x_x_x___x_x_xxxxx_x__,
                text,
                selection,
                startLine,
                endLine,
                preserve);
        }

        /// <summary>
        /// Replaces the text from the start of line first to the end of line last, then optionally
        /// applies the selection. Null line arguments default to the organizer's current selection
        /// lines.
        /// </summary>
        internal void __xxx_x______xx_x__xx__x(
            IIxlerioOrganizer organizer,
            string text,
            __x_x_xxxx___x_xx____xxx selection,
            int? startLine = null,
            int? endLine = null,
            bool preserve = false) {

            int first = startLine is not null ? startLine.Value : organizer.___x_xxxx__xx_xx_xxx_x._xx_x_x_xx_xx_x___xx_.__xx__xxx___x__x_x_____;
            int last = endLine is not null ? endLine.Value : organizer.___x_xxxx__xx_xx_xxx_x._x_xxx__xx___xxxx__x__x.__xx__xxx___x__x_x_____;
            __xx_x____xxxxxx_xx___x_ startPos = organizer.___x_x_x_x_x_xxx__xxx_xx.__x__xx__xxxx___xxxxxx__(first);
            __xx_x____xxxxxx_xx___x_ endPos = organizer.___x_x_x_x_x_xxx__xxx_xx.___x__x_xx__x_xxx_xxxxx(last);
            // The changed value from the replace call is not used.
            organizer.___x_xxx____xxx_xx_xxxxx(text, startPos, endPos, out var changed, preserve);

            // With a null selection the organizer keeps whatever selection the replace left.
            if (selection != null)
                organizer.____x__x_x______xx__x__(selection, false);

            _x_x_x___x_x_xxxxx_x__._x_xxx_xxxx___xxx___x_xx(SnapMode.__x____x____xx__x__x_x__);
        }

        /// <summary>
        /// Breaks the item at the selection into two, or inserts a marker character there. It
        /// returns the rebuilt lines joined with "*" and the new selection through newSelection.
        /// </summary>
        internal string __x_________xxx____x_(string marker, __x_x_xxxx___x_xx____xxx selection, out __x_x_xxxx___x_xx____xxx newSelection) {
            // Takes the nested route, calling the same operation on the inner organizer with a
            // fixed literal and writing back its text and selection.
            if (__xx__xxx_x__x_x_____xxx._x__xx_x_x_xx__xx_xx__x(selection._xx_x_x_xx_xx_x___xx_, selection._x_xxx__xx___xxxx__x__x))
                return _x___x___x___x__x__xx(selection, out newSelection,
                    inner => {
                        var innerText = inner._x_xx__x_xx__xx_x_xx_xx_.__x_________xxx____x_("ö", inner.___x_xxxx__xx_xx_xxx_x, out var innerSelection);
                        return new _xxxxxx__xxxx_xxx___ { _x___x_____x___x__x_x__x = innerText, _x_xx_x__xxx___x__xx__x = innerSelection };
                    });

            List<___valleren_x> items = __x_x_xxx_xx_____x_xx___(selection);
            // Finds the item holding the selection and the element index inside it; the two
            // discarded outputs are unused here.
            _xxxx_xx___xx_________x(items, out ___valleren_x item, out _, out int index, out _);

            // Each of the two marker constants sets its own flag on a single inserted character;
            // the item is not split.
            if (marker == _xxxxx_x___xx___xx_____x._x__xxx__xxxx_x_x____xxx || marker == _xxxxx_x___xx___xx_____x.__x___xx_x__xxx__xxxx) {
                _xxxx___x__x___xx_x_____ character = new _xxxx___x__x___xx_x_____
                {
                    ___xx_xxx_xxx_xx_x___x__ = marker == _xxxxx_x___xx___xx_____x._x__xxx__xxxx_x_x____xxx,
                    _x_xx_x___xx___xx___x_ = marker == _xxxxx_x___xx___xx_____x.__x___xx_x__xxx__xxxx
                };

                item.____xxx_xxx_xx__x_xxxxx_(index, new List<_xxxx___x__x___xx_x_____>() { character } );
            }
            else if (item._xx_xx__xxxxx_x__xxx__._xxxxx_x_xx_xx_x___x__x || item._xx_xx__xxxxx_x__xxx__._x_xxx_______xxxxxxxx_x || item._xx_xx__xxxxx_x__xxx__.__xxxxx____x_x_x_x___x_) {
                // Moves the elements from index onward into a new item on the next line, with
                // copied properties.
                if (!item._____xxxx_x_x__x_x_x_xxx) {
                    ___valleren_x split = new(new _xx______x_x__xx_xx_x__(item._xx_xx__xxxxx_x__xxx__), item.__xx_x_x_x__xxx__x__x___ + 1);
                    split.____xxx_xxx_xx__x_xxxxx_(0, item.___x_xx_xx______x_x____.GetRange(index, item.___x_xx_xx______x_x____.Count() - index));

                    item.____x__xx_x_xxx_______(index, item.___x_xx_xx______x_x____.Count() - index);

                    items.Add(split);
                } else {
                    // Copies the properties, turns off one flag, sets an enum value and zeroes two
                    // numbers, leaving the elements as they are.
                    item._xx_xx__xxxxx_x__xxx__ = new _xx______x_x__xx_xx_x__(item._xx_xx__xxxxx_x__xxx__) { _xxxxx_x_xx_xx_x___x__x = false, _x_x___x__x_x_x_xx__x = _xx___xxx_xxx_xxxxxx___.___x___x__x___xx______x, __xxxxx_xx_xx_xxxx_x_xxx = 0, __x_xxxx__xx___x_x_x___ = 0 };
                }
            } else {
                _xx______x_x__xx_xx_x__ props;
                // When every remaining element has this flag, the new item inherits only three
                // properties instead of a full copy.
                if (!item.___x_xx_xx______x_x____.GetRange(index, item.___x_xx_xx______x_x____.Count - index).Any(c => !c.___xxxxxxx_xxxxx_____xx)) {
                    props = new _xx______x_x__xx_xx_x__ { _xxxx_xxx__xx_xxx_xx_x__ = item._xx_xx__xxxxx_x__xxx__._xxxx_xxx__xx_xxx_xx_x__, _xxx__x_xx__x___xxxx__x = item._xx_xx__xxxxx_x__xxx__._xxx__x_xx__x___xxxx__x, __xx_xx_______xx_x__x = item._xx_xx__xxxxx_x__xxx__.__xx_xx_______xx_x__x };
                } else {
                    props = new _xx______x_x__xx_xx_x__(item._xx_xx__xxxxx_x__xxx__);
                }
                ___valleren_x split = new(props, item.__xx_x_x_x__xxx__x__x___ + 1);
                split.____xxx_xxx_xx__x_xxxxx_(0, item.___x_xx_xx______x_x____.GetRange(index, item.___x_xx_xx______x_x____.Count() - index));

                item.____x__xx_x_xxx_______(index, item.___x_xx_xx______x_x____.Count() - index);

                // keep becomes true only when a leading run of elements with both flags ends at an
                // element that has neither. A run that ends another way, or covers every element,
                // leaves it false.
                bool keep = false;
                foreach (var line in split.___x_xx_xx______x_x____) {
                    if (!line.___xxxxxxx_xxxxx_____xx) {
                        if (!line._xxxx___x__xxxx_xxx_x_x)
                            keep = true;

                        break;
                    }
                    if (!line._xxxx___x__xxxx_xxx_x_x)
                        break;
                }

                // Clears a property on the leading elements that have the first flag, stopping at
                // the first one without it.
                if (keep) {
                    foreach (var line in split.___x_xx_xx______x_x____) {
                        if (!line.___xxxxxxx_xxxxx_____xx)
                            break;

                        line.____xx____xx_x_x_x____ = null;
                    }
                }

                items.Add(split);
            }

            // Re-indexes line numbers and builds the selection through the converter; the appended
            // split item keeps the line number it was given.
            return string.Join("*", _x___xxx__x__x_xxxxxx_x_(items, out newSelection));
        }

        /// <summary>
        /// Rewrites link targets that exist only relative to directory so they start with that
        /// directory.
        /// </summary>
        internal void _x__xx___xx__xxx_xxx_(List<___valleren_x> items, string directory) {
            foreach (var item in items) {
                foreach (var line2 in item.___x_xx_xx______x_x____) {
                    if (line2._xx_x__x_xxx_xx_xxxx__x) {
                        string link = line2._x_x_xx__x_x____x__xx__x.Value.__xx_______xx_xxxx____x;
                        // The fragment from '#' onward is dropped for the existence checks only.
                        // The rewritten target keeps it, so "a.md#x" is checked as "a.md" and
                        // becomes directory + "/a.md#x".
                        int index = link.IndexOf('#');
                        if (index != -1)
                            link = link.Remove(index);

                        // Targets that the static check accepts, or that already exist as given,
                        // are left alone.
                        if (!__x___xx_x_x_xxx__x_xxx._x____x_xxx_xxx_x___xx(link) && !File.Exists(link)) {
                            if (File.Exists(directory + "/" + link)) {
                                line2._x_x_xx__x_x____x__xx__x = new()
                                {
                                    __xx_______xx_xxxx____x = directory + "/" + line2._x_x_xx__x_x____x__xx__x.Value.__xx_______xx_xxxx____x,
                                    _x__x____xxxxxxx_____ = line2._x_x_xx__x_x____x__xx__x.Value._x__x____xxxxxxx_____
                                };
                            }
                        }
                    }
                }
            }
        }
    }
}
