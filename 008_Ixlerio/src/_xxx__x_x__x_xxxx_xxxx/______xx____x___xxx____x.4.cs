/*
 * Implements deletion and text extraction over a list of line records made of items. The editing
 * method either runs __x___x_x_x__x______xxxx on the lines or deletes one item beside the caret;
 * at a line boundary it instead strips one piece of line formatting or merges the neighbouring
 * line, and it can hand nested content to an organizer callback that reruns the same edit. A
 * wrapper decides which neighbour lines may take part, runs the edit and passes the text, new
 * selection and affected line span on to __xxx_x______xx_x__xx__x. The extraction method renders a
 * selection to text and recurses through organizer callbacks for nested parts. Before rendering a
 * line, it normalises runs of items that match a predicate, either by resetting them or by giving
 * them the attributes their neighbours share.
 */
using Ixlerio._xxxxxxxxxx_xxx___x_;
using Ixlerio.___x_x_xxxx_x_xxxx___;
using Ixlerio.__xxxxx_x_x______x_____;
using Ixlerio.__xxxxxx_x_xx_x___x_xxx;

namespace Ixlerio._xxx__x_x__x_xxxx_xxxx {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;

    public partial class ______xx____x___xxx____x {
        /// <summary>
        /// Thin wrapper over WelreLio.EncodedStringTable.Decode taking an encoded literal and its
        /// key; every string literal in this file goes through it.
        /// </summary>
        private static string _xx__xxxxxxx_x_x_x_x___x(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);
        /// <summary>
        /// Edits the lines spanned by selection and returns their rebuilt text, with the resulting
        /// selection in newSelection. The towardsStart argument picks whether the item before or
        /// after the caret is deleted, and joinPrevious and joinNext allow a merge with the
        /// neighbouring line at a boundary.
        /// </summary>
        internal string _xx_xx_____x_x_x_____x__(
            __x_x_xxxx___x_xx____xxx selection,
            out __x_x_xxxx___x_xx____xxx newSelection,
            bool joinPrevious,
            bool joinNext,
            bool towardsStart
        ) {
            // When the static check on the selection's two ends holds, the edit is delegated to
            // _x___x___x___x__x__xx, whose callback reruns this method on the organizer's own
            // object and inner selection; joinPrevious and joinNext are overwritten inside it, so
            // the caller's values do not reach the inner edit.
            if (__xx__xxx_x__x_x_____xxx._x__xx_x_x_xx__xx_xx__x(
                    selection._xx_x_x_xx_xx_x___xx_,
                    selection._x_xxx__xx___xxxx__x__x
                )) {
                return _x___x___x___x__x__xx(
                    selection,
                    out newSelection,
                    organizer => {
                        // A neighbour is joinable only when _xxx_x_x___xx_____xxx_x(index, false)
                        // fails for the line before the inner start or after the inner end; unlike
                        // the outer wrapper, _____xx____x______x__x_x is not consulted here.
                        joinPrevious = !organizer.___x_x_x_x_x_xxx__xxx_xx._xxx_x_x___xx_____xxx_x(
                            organizer.___x_xxxx__xx_xx_xxx_x._xx_x_x_xx_xx_x___xx_.__xx__xxx___x__x_x_____ - 1,
                            false
                        );
                        joinNext = !organizer.___x_x_x_x_x_xxx__xxx_xx._xxx_x_x___xx_____xxx_x(
                            organizer.___x_xxxx__xx_xx_xxx_x._x_xxx__xx___xxxx__x__x.__xx__xxx___x__x_x_____ + 1,
                            false
                        );
                        string text = organizer._x_xx__x_xx__xx_x_xx_xx_._xx_xx_____x_x_x_____x__(
                            organizer.___x_xxxx__xx_xx_xxx_x,
                            out var innerSelection,
                            joinPrevious,
                            joinNext,
                            towardsStart
                        );

                        return new _xxxxxx__xxxx_xxx___ {
                            _x___x_____x___x__x_x__x = text,
                            _x_xx_x__xxx___x__xx__x = innerSelection
                        };
                    }, true
                );
            }

            // The later lookups lines[IndexOf(current) - 1] and + 1 rely on the neighbour records
            // being present in this list whenever the matching join flag is set.
            var lines = __x_x_xxx_xx_____x_xx___(selection, joinPrevious, joinNext, false);
            ___valleren_x current;
            int firstIndex, lastIndex;
            ___valleren_x other;

            // Finds the record holding the caret (current) and the item indices firstIndex and
            // lastIndex inside it; this call is repeated after any merge that changes the list,
            // since indices into the old list would be stale.
            _xxxx_xx___xx_________x(lines, out current, out other, out firstIndex, out lastIndex);

            if (selection._xxx_x_x__xxxxx___xx__) {
                // When the static selection start's _xx___x__x___x__x_x_____ is zero and
                // ____xxx__xx___x_x__xxx is not set, current's format is replaced by a new one of
                // kind __x_x_x_xx__x___x__xx__, the same kind used when formatting is stripped
                // below.
                if (_x_x_x___x_x_xxxxx_x__.___x_xxxx__xx_xx_xxx_x._xx_x_x_xx_xx_x___xx_._xx___x__x___x__x_x_____ == 0 &&
                    !_x_x_x___x_x_xxxxx_x__.____xxx__xx___x_x__xxx) {
                    current._xx_xx__xxxxx_x__xxx__ = new _xx______x_x__xx_xx_x__ {
                        _xx____xxx_xxx_x_xx_ = __xxx_____x__x_x__x_x__x.__x_x_x_xx__x___x__xx__
                    };
                }

                lines = __x___x_x_x__x______xxxx(lines);
            } else {
                // By default one item beside the caret is deleted at the end; the boundary
                // branches clear this flag when they handle the call themselves, and set it again
                // after a merge that recomputed the positions.
                var removeItem = true;

                // Caret before the first item while moving towards the start: only the first
                // matching step of the chain below runs, per call. Example: with
                // __x_xxxx__xx___x_x_x___ at 2 and every earlier condition false, two calls bring
                // it to 0 and only a third call reaches the later branches. The & here evaluates
                // both operands.
                if (firstIndex == 0 & towardsStart) {
                    removeItem = false;

                    if (current._xx_xx__xxxxx_x__xxx__._x_xxx_______xxxxxxxx_x) {
                        current._xx_xx__xxxxx_x__xxx__._x_x___x__x_x_x_xx__x =
                            _xx___xxx_xxx_xxxxxx___.___x___x__x___xx______x;
                    } else if (current._xx_xx__xxxxx_x__xxx__.__xxxxx____x_x_x_x___x_) {
                        current._xx_xx__xxxxx_x__xxx__.__xxxxx_xx_xx_xxxx_x_xxx = 0;
                    } else if (current._xx_xx__xxxxx_x__xxx__._xxxxx_x_xx_xx_x___x__x) {
                        current._xx_xx__xxxxx_x__xxx__._xxxxx_x_xx_xx_x___x__x = false;
                    } else if (current._xx_xx__xxxxx_x__xxx__._xxxx_xxx__xx_xxx_xx_x__ !=
                               _x__x__xxxxxx_x__xxxx___.Default) {
                        current._xx_xx__xxxxx_x__xxx__._xxxx_xxx__xx_xxx_xx_x__ =
                            _x__x__xxxxxx_x__xxxx___.Default;
                    } else if (current._xx_xx__xxxxx_x__xxx__.__x_xxxx__xx___x_x_x___ != 0) {
                        current._xx_xx__xxxxx_x__xxx__.__x_xxxx__xx___x_x_x___--;
                    } else if (current._xx_xx__xxxxx_x__xxx__._xxx__x_xx__x___xxxx__x != 0) {
                        current._xx_xx__xxxxx_x__xxx__._xxx__x_xx__x___xxxx__x--;
                    } else {
                        // Once no earlier step applies, a kind other than default and
                        // _xxxxxxx____x___x_x_x_x on a line with _____xxxx_x_x__x_x_x_xxx is reset
                        // to __x_x_x_xx__x___x__xx__; only otherwise is a merge with the previous
                        // line attempted.
                        var kind = current._xx_xx__xxxxx_x__xxx__._xx____xxx_xxx_x_xx_;

                        if (kind != default &&
                            kind != __xxx_____x__x_x__x_x__x._xxxxxxx____x___x_x_x_x &&
                            current._____xxxx_x_x__x_x_x_xxx) {
                            current._xx_xx__xxxxx_x__xxx__._xx____xxx_xxx_x_xx_ =
                                __xxx_____x__x_x__x_x__x.__x_x_x_xx__x___x__xx__;
                        } else if (joinPrevious) {
                            var previous = lines[lines.IndexOf(current) - 1];
                            var previousHasFirstKind = previous.___x_xx_xx______x_x____.Any(
                                item => item._xx__xxxx_x_x__xx__xx__
                            );
                            var previousIsEmpty = previous.___x_xx_xx______x_x____.Count == 0;
                            var currentHasFirstKind = current.___x_xx_xx______x_x____.Any(
                                item => item._xx__xxxx_x_x__xx__xx__
                            );
                            var previousHasSecondKind = previous.___x_xx_xx______x_x____.Any(
                                item => item.___x_x_x__xxx_x__x_xxx_x
                            );
                            var previousHasThirdKind = previous.___x_xx_xx______x_x____.Any(
                                item => item.__x_xx___x_x____xx__x_xx
                            );

                            // No merge when the current format has __xx_xx_______xx_x__x and the
                            // previous line holds an item with _xx__xxxx_x_x__xx__xx__. In the
                            // next test && binds tighter than ||: current lacks such an item, or
                            // the previous format lacks __xx_xx_______xx_x__x and the previous
                            // line is empty.
                            if (!(current._xx_xx__xxxxx_x__xxx__.__xx_xx_______xx_x__x & previousHasFirstKind)) {
                                if (!currentHasFirstKind ||
                                    !previous._xx_xx__xxxxx_x__xxx__.__xx_xx_______xx_x__x &&
                                    previousIsEmpty != false) {
                                    var currentHasSecondKind = current.___x_xx_xx______x_x____.Any(
                                        item => item.___x_x_x__xxx_x__x_xxx_x
                                    );
                                    var currentHasThirdKind = current.___x_xx_xx______x_x____.Any(
                                        item => item.__x_xx___x_x____xx__x_xx
                                    );

                                    // Since | binds tighter than &&, this reads (second or third
                                    // kind present) and previous not empty; the first second-kind
                                    // item is removed, or failing that the first third-kind one,
                                    // so at most one item is dropped.
                                    if (currentHasSecondKind | currentHasThirdKind && !previousIsEmpty) {
                                        if (currentHasSecondKind) {
                                            current.___x_xx_xx______x_x____.Remove(
                                                current.___x_xx_xx______x_x____.First(
                                                    item => item.___x_x_x__xxx_x__x_xxx_x
                                                )
                                            );
                                        } else {
                                            current.___x_xx_xx______x_x____.Remove(
                                                current.___x_xx_xx______x_x____.First(
                                                    item => item.__x_xx___x_x____xx__x_xx
                                                )
                                            );
                                        }
                                    }

                                    // A previous line holding a first-kind item is never appended
                                    // to. An empty previous line first takes a copy of the current
                                    // format; then all current items go to the end of previous and
                                    // current leaves the list.
                                    if (!previousHasFirstKind) {
                                        if (previous.___x_xx_xx______x_x____.Count == 0) {
                                            previous._xx_xx__xxxxx_x__xxx__ = new _xx______x_x__xx_xx_x__(
                                                current._xx_xx__xxxxx_x__xxx__
                                            );
                                        }

                                        previous.____xxx_xxx_xx__x_xxxxx_(
                                            previous.___x_xx_xx______x_x____.Count,
                                            current.___x_xx_xx______x_x____
                                        );
                                        lines.Remove(current);
                                    }
                                }
                            }

                            // When current was merged away and the previous line had second- or
                            // third-kind items, positions are recomputed and an item is deleted
                            // after all. Example: a recomputed firstIndex of 4 removes index 3.
                            if ((previousHasSecondKind | previousHasThirdKind) && !lines.Contains(current)) {
                                removeItem = true;
                                _xxxx_xx___xx_________x(
                                    lines,
                                    out current,
                                    out other,
                                    out firstIndex,
                                    out lastIndex
                                );
                            }
                        }
                    }
                }

                // Forward deletion; removeItem is still true here because the backward branch
                // above only runs when towardsStart is true.
                if (!towardsStart) {
                    var currentHasFirstKind = current.___x_xx_xx______x_x____.Any(
                        item => item._xx__xxxx_x_x__xx__xx__
                    );

                    // == binds tighter than |, so deletion is suppressed when lastIndex is the
                    // last item or the line has a first-kind item. Example: with 5 items and
                    // lastIndex 4, the join path runs instead of RemoveAt(5).
                    if (current.___x_xx_xx______x_x____.Count - 1 == lastIndex | currentHasFirstKind) {
                        removeItem = false;

                        if (joinNext) {
                            var next = lines[lines.IndexOf(current) + 1];
                            var nextHasFirstKind = next.___x_xx_xx______x_x____.Any(
                                item => item._xx__xxxx_x_x__xx__xx__
                            );

                            // The merge is skipped when the next line holds a first-kind item and
                            // either the current format has __xx_xx_______xx_x__x or current lacks
                            // _____xxxx_x_x__x_x_x_xxx.
                            if (!((current._xx_xx__xxxxx_x__xxx__.__xx_xx_______xx_x__x ||
                                   !current._____xxxx_x_x__x_x_x_xxx) & nextHasFirstKind)) {
                                // Mirrors the backward rule: current has no first-kind item, or
                                // the next format lacks __xx_xx_______xx_x__x and the next line is
                                // empty. A current line with _____xxxx_x_x__x_x_x_xxx adopts a
                                // copy of the next format, then takes all next items, and next
                                // leaves the list.
                                if (!currentHasFirstKind ||
                                    !next._xx_xx__xxxxx_x__xxx__.__xx_xx_______xx_x__x &&
                                    next.___x_xx_xx______x_x____.Count <= 0) {
                                    if (current._____xxxx_x_x__x_x_x_xxx) {
                                        current._xx_xx__xxxxx_x__xxx__ = new _xx______x_x__xx_xx_x__(
                                            next._xx_xx__xxxxx_x__xxx__
                                        );
                                    }

                                    current.____xxx_xxx_xx__x_xxxxx_(
                                        current.___x_xx_xx______x_x____.Count,
                                        next.___x_xx_xx______x_x____
                                    );
                                    lines.Remove(next);
                                }
                            }

                            // These checks run whether or not the merge happened; second- or
                            // third-kind items in the next line cause a recompute and deletion of
                            // the item after the new lastIndex.
                            var nextHasSecondKind = next.___x_xx_xx______x_x____.Any(
                                item => item.___x_x_x__xxx_x__x_xxx_x
                            );
                            var nextHasThirdKind = next.___x_xx_xx______x_x____.Any(
                                item => item.__x_xx___x_x____xx__x_xx
                            );

                            if (nextHasSecondKind | nextHasThirdKind) {
                                removeItem = true;
                                _xxxx_xx___xx_________x(
                                    lines,
                                    out current,
                                    out other,
                                    out firstIndex,
                                    out lastIndex
                                );
                            }
                        }
                    }
                }

                // Example: firstIndex 3 towards the start removes index 2; lastIndex 3 forwards
                // removes index 4.
                if (removeItem) {
                    if (towardsStart) {
                        current.___x_xx_xx______x_x____.RemoveAt(firstIndex - 1);
                    } else {
                        current.___x_xx_xx______x_x____.RemoveAt(lastIndex + 1);
                    }
                }
            }

            // Rendering the edited lines also produces newSelection; the strings are joined with a
            // decoded separator.
            return string.Join(
                _xx__xxxxxxx_x_x_x_x___x("ô", ""),
                _x___xxx__x__x_xxxxxx_x_(lines, out newSelection)
            );
        }

        /// <summary>
        /// Deletion entry point, moving towards the start unless told otherwise; force is only
        /// passed through to __xxx_x______xx_x__xx__x.
        /// </summary>
        internal void _x_xxx____xxxx__xxxx__x_(
            __x_x_xxxx___x_xx____xxx selection,
            bool towardsStart = true,
            bool force = false
        ) {
            // A neighbour line can join only when both _xxx_x_x___xx_____xxx_x(index, false) and
            // _____xx____x______x__x_x(index) fail for it.
            var joinPrevious =
                !__xx__xxx_x__x_x_____xxx._xxx_x_x___xx_____xxx_x(
                    selection._xx_x_x_xx_xx_x___xx_.__xx__xxx___x__x_x_____ - 1,
                    false
                ) &&
                !__xx__xxx_x__x_x_____xxx._____xx____x______x__x_x(
                    selection._xx_x_x_xx_xx_x___xx_.__xx__xxx___x__x_x_____ - 1
                );
            var joinNext =
                !__xx__xxx_x__x_x_____xxx._xxx_x_x___xx_____xxx_x(
                    selection._x_xxx__xx___xxxx__x__x.__xx__xxx___x__x_x_____ + 1,
                    false
                ) &&
                !__xx__xxx_x__x_x_____xxx._____xx____x______x__x_x(
                    selection._x_xxx__xx___xxxx__x__x.__xx__xxx___x__x_x_____ + 1
                );

            var text = _xx_xx_____x_x_x_____x__(
                selection,
                out var newSelection,
                joinPrevious,
                joinNext,
                towardsStart
            );

            int firstLine, lastLine;
            if (__xx__xxx_x__x_x_____xxx._x__xx_x_x_xx__xx_xx__x(
                    selection._xx_x_x_xx_xx_x___xx_,
                    selection._x_xxx__xx___xxxx__x__x
                )) {
                firstLine = lastLine = selection._xx_x_x_xx_xx_x___xx_.__xx__xxx___x__x_x_____;
            } else {
                firstLine = joinPrevious
                    ? selection._xx_x_x_xx_xx_x___xx_.__xx__xxx___x__x_x_____ - 1
                    : selection._xx_x_x_xx_xx_x___xx_.__xx__xxx___x__x_x_____;

                lastLine = joinNext
                    ? selection._x_xxx__xx___xxxx__x__x.__xx__xxx___x__x_x_____ + 1
                    : selection._x_xxx__xx___xxxx__x__x.__xx__xxx___x__x_x_____;
            }

            __xxx_x______xx_x__xx__x(
                text,
                newSelection,
                firstLine,
                lastLine,
                force
            );
        }

        /// <summary>
        /// Renders selection to text, either from the start line's stored content split into parts,
        /// or record by record joined with '\n'.
        /// </summary>
        internal string _____xxxxx_x__xxx__xxxx(__x_x_xxxx___x_xx____xxx selection) {
            StringBuilder builder;

            if (__xx__xxx_x__x_x_____xxx._____xx____x______x__x_x(
                    selection._xx_x_x_xx_xx_x___xx_.__xx__xxx___x__x_x_____)) {
                // Every part except the last is converted, rendered through the organizer
                // callback, has a decoded substring replaced by __x___xx_x__xxx__xxxx and is
                // written back; the last part is kept as split.
                var parts = _xxxxx_x___xx___xx_____x.__x_x_xxx_x_xxxx___xx_x_(
                    __xx__xxx_x__x_x_____xxx.____x_xx_x____xxx__xxxx_(
                        selection._xx_x_x_xx_xx_x___xx_.__xx__xxx___x__x_x_____
                    ),
                    false
                );

                for (var index = 0; index < parts.Length - 1; index++) {
                    var part = _xxxxx_x___xx___xx_____x.__xx___xxx_____xx__xxxxx(parts[index], null);

                    // part is captured by the lambda, so the assignment inside the callback is
                    // what carries the rendered text out; without a call it stays the converted
                    // value.
                    __x___xx_x_x_xxx__x_xxx._____xx_xxxxxxx_xxxx_x(
                        part,
                        false,
                        organizer => {
                            part = organizer._x_xx__x_xx__xx_x_xx_xx_.
                                _____xxxxx_x__xxx__xxxx(organizer.___x_xxxx__xx_xx_xxx_x);
                        }
                    );

                    part = part.Replace(
                        _xx__xxxxxxx_x_x_x_x___x("ù", "õ¶4\u0013%\u0010(\u00A0¤T*Ú4"),
                        _xxxxx_x___xx___xx_____x.__x___xx_x__xxx__xxxx
                    );

                    parts[index] = part;
                }

                return string.Join(_xx__xxxxxxx_x_x_x_x___x("U", "Â\u0001òrn\u0097"), parts);
            }

            var lines = __x_x_xxx_xx_____x_xx___(selection, false, false, false);
            builder = new StringBuilder();

            foreach (var line in lines) {
                // Records with _____xxxx_x_x__x_x_x_xxx are copied from the static text for their
                // line index; a newline precedes every record but the first.
                if (line._____xxxx_x_x__x_x_x_xxx) {
                    if (builder.Length > 0) {
                        builder.Append('\n');
                    }

                    builder.Append(
                        __xx__xxx_x__x_x_____xxx.____x_xx_x____xxx__xxxx_(line.__xx_x_x_x__xxx__x__x___)
                    );
                } else {
                    // Collects runs of items whose __x_xxxx_xxxx_x_______x value passes the
                    // WelreLio predicate; before keeps the item just ahead of a run's first
                    // member, null when the run starts the line.
                    _xxxx___x__x___xx_x_____ before = null;
                    _xxxx___x__x___xx_x_____ previous = null;
                    var group = new List<_xxxx___x__x___xx_x_____>();

                    foreach (var item in line.___x_xx_xx______x_x____) {
                        if (item.__x_xxxx_xxxx_x_______x.HasValue &&
                            WelreLio._x__xx_________xxx___x_._x________xxx_xx_x_xx_x_.____xxxx_xxxxxxxxx_xxxx_(
                                item.__x_xxxx_xxxx_x_______x.Value
                            )) {
                            if (group.Count == 0) {
                                before = previous;
                            }

                            group.Add(item);
                        } else if (group.Count > 0 && !group[0]._xxxx___x__xxxx_xxx_x_x) {
                            var after = item;

                            // A run missing a neighbour is reset. If either neighbour disagrees
                            // with the run end beside it, or the run's ends disagree, each member
                            // gets the attributes shared by before and after; a run that already
                            // agrees is left alone.
                            if (before == null || after == null) {
                                foreach (var member in group) {
                                    member._x_xx__x_xxx___xx_xxxxx();
                                }
                            } else if (!before.____xxx_xxxx_xxx_x_x____(group[0]) ||
                                       !after.____xxx_xxxx_xxx_x_x____(group[group.Count - 1]) ||
                                       !group[0].____xxx_xxxx_xxx_x_x____(group[group.Count - 1])) {
                                foreach (var member in group) {
                                    _x___x___x_xx_xxxx__xx__(member, before, after);
                                }
                            }

                            group.Clear();
                        }

                        previous = item;
                    }

                    // A run still open at the end of the line has no following item, so its
                    // members are reset.
                    if (group.Count > 0 && !group[0]._xxxx___x__xxxx_xxx_x_x) {
                        foreach (var member in group) {
                            member._x_xx__x_xxx___xx_xxxxx();
                        }
                    }

                    if (builder.Length > 0) {
                        builder.Append('\n');
                    }

                    // Uses the same renderer as the edit path on a one-record list, discarding the
                    // selection, and appends its first string.
                    var texts = _x___xxx__x__x_xxxxxx_x_(
                        new List<___valleren_x> { line },
                        out __x_x_xxxx___x_xx____xxx _
                    );
                    builder.Append(texts[0]);
                }
            }

            return builder.ToString();
        }

        /// <summary>
        /// Gives target only what before and after have in common: it throws when any argument is
        /// null, resets target, then copies shared values, so attributes the neighbours differ on
        /// keep their reset state.
        /// </summary>
        private void _x___x___x_xx_xxxx__xx__(
            _xxxx___x__x___xx_x_____ target,
            _xxxx___x__x___xx_x_____ before,
            _xxxx___x__x___xx_x_____ after
        ) {
            if (target == null ||
                before == null ||
                after == null) {
                throw new Exception(_xx__xxxxxxx_x_x_x_x___x("", ":ß\u00AD\u0086äB\u0011"));
            }

            target._x_xx__x_xxx___xx_xxxxx();
            // Each flag ends up true only when both neighbours have it.
            target.__xxxxx_xx________x__ = before.
                __xxxxx_xx________x__ && after.__xxxxx_xx________x__;
            target._xxx_xx____xxxxx___xxx = before.
                _xxx_xx____xxxxx___xxx && after._xxx_xx____xxxxx___xxx;
            target._xxxx_x_____xx_________ = before.
                _xxxx_x_____xx_________ && after._xxxx_x_____xx_________;
            target._____x__x_xxx_x__x__xxx_ = before.
                _____x__x_xxx_x__x__xxx_ && after._____x__x_xxx_x__x__xxx_;
            target._xxx_xxx___x___xx__xxxx = before.
                _xxx_xxx___x___xx__xxxx && after._xxx_xxx___x___xx__xxxx;
            // Gets a decoded value when both neighbours have _xxxx___x__xxxx_xxx_x_x, otherwise
            // null.
            target.____xx____xx_x_x_x____ = before.
                _xxxx___x__xxxx_xxx_x_x && after._xxxx___x__xxxx_xxx_x_x
                ? _xx__xxxxxxx_x_x_x_x___x("õ", "")
                : null;
            target.____x_x_x__x_xx_xx_xxxxx = before.
                ____x_x_x__x_xx_xx_xxxxx && after.____x_x_x__x_xx_xx_xxxxx;
            target.____xxx_________xxxx_x__ = before.
                ____xxx_________xxxx_x__ && after.____xxx_________xxxx_x__;
            target.___x_x_x__xxx_x__x_xxx_x = before.
                ___x_x_x__xxx_x__x_xxx_x && after.___x_x_x__xxx_x__x_xxx_x;
            target.__x_xx___x_x____xx__x_xx = before.
                __x_xx___x_x____xx__x_xx && after.__x_xx___x_x____xx__x_xx;
            target._xx__xxxx_x_x__xx__xx__ = before.
                _xx__xxxx_x_x__xx__xx__ && after._xx__xxxx_x_x__xx__xx__;

            // Value attributes are copied from before only when both neighbours hold equal values.
            if (before._xxxxxx___x__xx_xxxxx__x ==
                after._xxxxxx___x__xx_xxxxx__x) {
                target._xxxxxx___x__xx_xxxxx__x =
                    before._xxxxxx___x__xx_xxxxx__x;
            }

            // Copied only when both neighbours have a value and their __xx_______xx_xxxx____x
            // members are equal; the whole value of before is taken.
            if (before._x_x_xx__x_x____x__xx__x.HasValue &&
                after._x_x_xx__x_x____x__xx__x.HasValue &&
                before._x_x_xx__x_x____x__xx__x.Value.
                __xx_______xx_xxxx____x ==
                    after._x_x_xx__x_x____x__xx__x.Value.
                    __xx_______xx_xxxx____x) {
                target._x_x_xx__x_x____x__xx__x = before.
                    _x_x_xx__x_x____x__xx__x;
            }

            if (before.____xx___x_xx___x_xxxx ==
                after.____xx___x_xx___x_xxxx) {
                target.____xx___x_xx___x_xxxx =
                    before.____xx___x_xx___x_xxxx;
            }

            if (before.__xxxx__x____x_xx_x_xx_x ==
                after.__xxxx__x____x_xx_x_xx_x) {
                target.__xxxx__x____x_xx_x_xx_x =
                    before.__xxxx__x____x_xx_x_xx_x;
            }

            if (before.___xxx______xx_x____xx ==
                after.___xxx______xx_x____xx) {
                target.___xxx______xx_x____xx =
                    before.___xxx______xx_x____xx;
            }

            if (before.__x__xx__x_x_xxxxxx_x_x ==
                after.__x__xx__x_x_xxxxxx_x_x) {
                target.__x__xx__x_x_xxxxxx_x_x =
                    before.__x__xx__x_x_xxxxxx_x_x;
            }

            if (before._x_x__x_x_xxxx__xx__x_ ==
                after._x_x__x_x_xxxx__xx__x_) {
                target._x_x__x_x_xxxx__xx__x_ =
                    before._x_x__x_x_xxxx__xx__x_;
            }
        }
    }
}
