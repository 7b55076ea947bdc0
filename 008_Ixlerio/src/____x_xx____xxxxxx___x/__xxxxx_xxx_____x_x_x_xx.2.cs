/*
 * Deletes one run next to a collapsed caret, or the selected span, from a list of paragraphs, and
 * renders a selection as text. The core deletion method rebuilds the paragraphs for the selection,
 * edits them in place and serializes them back to newline-joined lines with a new selection. The
 * second method works out whether the lines above and below may be merged, runs the deletion and
 * applies the result to the covered line range. When the selection lies in a nested context, both
 * the deletion and the text rendering rerun themselves on an inner organizer. The text rendering
 * also rewrites the formatting of some runs before serializing them.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
namespace Ixlerio.____x_xx____xxxxxx___x {
    public partial class __xxxxx_xxx_____x_x_x_xx {
        /// <summary>
        /// Returns the rebuilt text for the affected paragraphs and passes out the caret or
        /// selection that results. mergeBefore and mergeAfter say whether the paragraph before or
        /// after may be folded in. isBackspace picks the run before the caret rather than the one
        /// after it.
        /// </summary>
        internal string _______xxxxx__x_x_xx_(__x____x_x__x__x_xxx_x__ selection, out __x____x_x__x__x_xxx_x__ newSelection, bool mergeBefore, bool mergeAfter, bool isBackspace) {
            // When this check on the selection's start and end holds, the whole edit is handed to
            // an inner organizer, and the code below does not run.
            if (__x_xx_x_x_xxxxx_xx_.__x____xxxxx__xxx_____x(selection._xx__xx____x_x__x__x___, selection.__xx__xx___x_x_xx__xx_x_)) {
                return _x_x_xx_____xxxx__x_x__(selection, out newSelection, (Ixlerio.IIxlerioOrganizer organizer) =>
            {
                // The caller's merge flags are replaced, because merging is judged against the
                // inner organizer's own lines, one above its start and one below its end.
                mergeBefore = !organizer.___xxx__xx_xx_x__xx_xx._x_xx_x__x_xx__xx___(organizer._x_x_xx__x_x_x_xxxx____._xx__xx____x_x__x__x___._____xxxx__x___x___x_xxx - 1, false);
                mergeAfter = !organizer.___xxx__xx_xx_x__xx_xx._x_xx_x__x_xx__xx___(organizer._x_x_xx__x_x_x_xxxx____.__xx__xx___x_x_xx__xx_x_._____xxxx__x___x___x_xxx + 1, false);
                // Recursive call on the inner selection; its text and selection are wrapped so the
                // helper can map them back.
                string result = organizer._xxx_xx_xx__x__x____x._______xxxxx__x_x_xx_(organizer._x_x_xx__x_x_x_xxxx____, out __x____x_x__x__x_xxx_x__ innerSelection, mergeBefore, mergeAfter, isBackspace);
                return new _x_xxx_x_x__xxxxxxx__xx_(){_x_xx__x_x_xxxx_ = result,___xx_xx_xxxxxxx______xx = innerSelection};
            }, true);
            }
            // The merge flags are passed on so that the list can include the neighbouring
            // paragraphs that a merge may touch.
            List<_x______xx__xx__xxxxx> paragraphs = this.___x__x__x_x_x___x___x(selection, mergeBefore, mergeAfter, false);
            _x______xx__xx__xxxxx paragraph;
            int startRunIndex, endRunIndex;
            _x______xx__xx__xxxxx endParagraph;
            // Locates the paragraphs and run indexes at the selection's start and end; it is
            // called again further down after a merge changes the list.
            this.____xxxx_xxx___xxxxx_xxx(paragraphs, out paragraph, out endParagraph, out startRunIndex, out endRunIndex);
            if (selection.______xx___x_x___x_x__x) {
                // Only when the selection starts at offset zero and the organizer flag is clear
                // does the start paragraph get a fresh format of the default kind, so a span that
                // begins a paragraph does not keep its old paragraph attributes.
                if (this._x__x_xx__x_x____xx_xx_x._x_x_xx__x_x_x_xxxx____._xx__xx____x_x__x__x___.__x__xxxxx_xxxx_x__x_xx == 0 && !this._x__x_xx__x_x____xx_xx_x.___xx__x___xxx_____x_xx_) {
                    paragraph.___x__xxx_xx__x__xxxx___ = new _xxx___xxxx_xx___x__x___(){_x_x_____xx_xxxxxx__x___ = _x_x_x_xxxxx_xxxxx_xxx_.__xx__xx__xxx_xx___x___};
                }
                // The selected span itself is removed by this transform of the list.
                paragraphs = this._x_x__x__x_x____x__x_x__(paragraphs);
            } else {
                // Collapsed caret: a single run is removed unless a paragraph edit or merge below
                // takes the place of the deletion.
                bool removeRun = true;
                // Backspace at the very start of a paragraph never deletes a run directly. Each
                // press undoes only the first paragraph attribute found set in this order, so
                // repeated presses strip them one by one before any merge happens.
                if (startRunIndex == 0 & isBackspace) {
                    removeRun = false;
                    if (paragraph.___x__xxx_xx__x__xxxx___._xxxxxx_xx_xxx____xxxxx) {
                        paragraph.___x__xxx_xx__x__xxxx___._x_xx_xx___x___x_xx_____ = __xxx__xxx_xxxxxxxxx__xx.___xx____xxx__xxx_;
                    } else if (paragraph.___x__xxx_xx__x__xxxx___._x_xx_xxx__xxxxxx___x_x) {
                        paragraph.___x__xxx_xx__x__xxxx___.__x_x_______x_x_x_x_x__ = 0;
                    } else if (paragraph.___x__xxx_xx__x__xxxx___.__xx_xxxxx_x___xx_xx_x__) {
                        paragraph.___x__xxx_xx__x__xxxx___.__xx_xxxxx_x___xx_xx_x__ = false;
                    } else if (paragraph.___x__xxx_xx__x__xxxx___.__x____x____x_x_xxx___ != __x___x__x__x_____xx_xx_.Default) {
                        paragraph.___x__xxx_xx__x__xxxx___.__x____x____x_x_xxx___ = __x___x__x__x_____xx_xx_.Default;
                    } else if (paragraph.___x__xxx_xx__x__xxxx___._x_x_x_xxx_xx__xxxxxxx_x != 0) {
                        // Counters step down by one per press, so a value of 2 takes two presses
                        // to reach zero and fall through to the next case.
                        paragraph.___x__xxx_xx__x__xxxx___._x_x_x_xxx_xx__xxxxxxx_x--;
                    } else if (paragraph.___x__xxx_xx__x__xxxx___.__x_______x___x_xxxx_xxx != 0) {
                        paragraph.___x__xxx_xx__x__xxxx___.__x_______x___x_xxxx_xxx--;
                    } else {
                        _x_x_x_xxxxx_xxxxx_xxx_ paragraphKind = paragraph.___x__xxx_xx__x__xxxx___._x_x_____xx_xxxxxx__x___;
                        // A kind other than zero or the excluded kind is reset to the default
                        // kind, but only for paragraphs with this flag. Otherwise the press falls
                        // through to merging with the previous paragraph.
                        if (paragraphKind != 0 && paragraphKind != _x_x_x_xxxxx_xxxxx_xxx_._xx___x___x__xx_xxx_ && paragraph._________x_xx_x_x_______) {
                            paragraph.___x__xxx_xx__x__xxxx___._x_x_____xx_xxxxxx__x___ = _x_x_x_xxxxx_xxxxx_xxx_.__xx__xx__xxx_xx___x___;
                        } else if (mergeBefore) {
                            // The lookup assumes the list built with mergeBefore holds a paragraph
                            // before this one; at index 0 it would throw.
                            _x______xx__xx__xxxxx previous = paragraphs[paragraphs.IndexOf(paragraph) - 1];
                            bool previousHasBreak = previous.__x__x_x_____x_xx_xx__.Any((_x_xxx___x_xxxxx__xxx run) =>
                            {
                                return run._xx__x_xxxx__xx__x___x_x;
                            });
                            bool previousIsEmpty = previous.__x__x_x_____x_xx_xx__.Count == 0;
                            bool currentHasBreak = paragraph.__x__x_x_____x_xx_xx__.Any((_x_xxx___x_xxxxx__xxx run) =>
                            {
                                return run._xx__x_xxxx__xx__x___x_x;
                            });
                            bool previousHasFirstMarker = previous.__x__x_x_____x_xx_xx__.Any((_x_xxx___x_xxxxx__xxx run) =>
                            {
                                return run.___x_x_____xxxxxxxxx_xxx;
                            });
                            bool previousHasSecondMarker = previous.__x__x_x_____x_xx_xx__.Any((_x_xxx___x_xxxxx__xxx run) =>
                            {
                                return run.____xxxx_x_x_xxxxx_xx__;
                            });
                            // Merging is blocked only when the current format flag is set and the
                            // previous paragraph holds a break run.
                            if (!(paragraph.___x__xxx_xx__x__xxxx___._x___xx_xx_x_xxxxxxx_xx & previousHasBreak)) {
                                // Because && binds tighter than ||, this reads as !currentHasBreak
                                // || (!previousFlag && previousIsEmpty). For example, a current
                                // break with an empty previous paragraph that lacks the flag still
                                // merges.
                                if (!currentHasBreak || !previous.___x__xxx_xx__x__xxxx___._x___xx_xx_x_xxxxxxx_xx && previousIsEmpty != false) {
                                    bool currentHasFirstMarker = paragraph.__x__x_x_____x_xx_xx__.Any((_x_xxx___x_xxxxx__xxx run) =>
                                    {
                                        return run.___x_x_____xxxxxxxxx_xxx;
                                    });
                                    bool currentHasSecondMarker = paragraph.__x__x_x_____x_xx_xx__.Any((_x_xxx___x_xxxxx__xxx run) =>
                                    {
                                        return run.____xxxx_x_x_xxxxx_xx__;
                                    });
                                    // When the current paragraph joins a non-empty one, one marker
                                    // run is dropped: the first run with the first marker if there
                                    // is one, otherwise the first with the second marker.
                                    if ((currentHasFirstMarker || currentHasSecondMarker) && !previousIsEmpty) {
                                        if (currentHasFirstMarker) {
                                            paragraph.__x__x_x_____x_xx_xx__.Remove(paragraph.__x__x_x_____x_xx_xx__.First((_x_xxx___x_xxxxx__xxx run) =>
                                            {
                                                return run.___x_x_____xxxxxxxxx_xxx;
                                            }));
                                        } else {
                                            paragraph.__x__x_x_____x_xx_xx__.Remove(paragraph.__x__x_x_____x_xx_xx__.First((_x_xxx___x_xxxxx__xxx run) =>
                                            {
                                                return run.____xxxx_x_x_xxxxx_xx__;
                                            }));
                                        }
                                    }
                                    // The actual merge happens only when the previous paragraph
                                    // has no break run. Otherwise nothing is joined, and because
                                    // removeRun stays false nothing is deleted either.
                                    if (!previousHasBreak) {
                                        // An empty previous paragraph takes a copy of the current
                                        // paragraph's format, so the merged result keeps the lower
                                        // paragraph's attributes.
                                        if (previous.__x__x_x_____x_xx_xx__.Count == 0) {
                                            previous.___x__xxx_xx__x__xxxx___ = new _xxx___xxxx_xx___x__x___(paragraph.___x__xxx_xx__x__xxxx___);
                                        }
                                        // The current runs are appended at the previous
                                        // paragraph's end, and the current paragraph then leaves
                                        // the list.
                                        previous._x__xx_x_xx_x_xxx__(previous.__x__x_x_____x_xx_xx__.Count, paragraph.__x__x_x_____x_xx_xx__);
                                        paragraphs.Remove(paragraph);
                                    }
                                }
                            }
                            // After a merge into a paragraph that carries a marker run, a run is
                            // deleted after all. Positions are found again because the caret's
                            // paragraph is gone from the list, and startRunIndex now refers to the
                            // merged paragraph.
                            if ((previousHasFirstMarker | previousHasSecondMarker) && !paragraphs.Contains(paragraph)) {
                                removeRun = true;
                                this.____xxxx_xxx___xxxxx_xxx(paragraphs, out paragraph, out endParagraph, out startRunIndex, out endRunIndex);
                            }
                        }
                    }
                }
                // Forward delete: when the caret is on the last run, or the paragraph holds a
                // break run, no run is removed here and the next paragraph may be merged instead.
                if (!isBackspace) {
                    bool currentHasBreak = paragraph.__x__x_x_____x_xx_xx__.Any((_x_xxx___x_xxxxx__xxx run) =>
                    {
                        return run._xx__x_xxxx__xx__x___x_x;
                    });
                    if (paragraph.__x__x_x_____x_xx_xx__.Count - 1 == endRunIndex | currentHasBreak) {
                        removeRun = false;
                        if (mergeAfter) {
                            // As with the previous paragraph, the index assumes mergeAfter
                            // guarantees a following paragraph in the list.
                            _x______xx__xx__xxxxx next = paragraphs[paragraphs.IndexOf(paragraph) + 1];
                            bool nextHasBreak = next.__x__x_x_____x_xx_xx__.Any((_x_xxx___x_xxxxx__xxx run) =>
                            {
                                return run._xx__x_xxxx__xx__x___x_x;
                            });
                            // Merging is skipped when the next paragraph has a break run and
                            // either the format flag is set or the paragraph flag is clear. For
                            // example, a paragraph without the flag never absorbs a next paragraph
                            // that has a break.
                            if (!((paragraph.___x__xxx_xx__x__xxxx___._x___xx_xx_x_xxxxxxx_xx || !paragraph._________x_xx_x_x_______) & nextHasBreak)) {
                                if (!currentHasBreak || !next.___x__xxx_xx__x__xxxx___._x___xx_xx_x_xxxxxxx_xx && next.__x__x_x_____x_xx_xx__.Count <= 0) {
                                    // Only paragraphs with this flag adopt a copy of the next
                                    // paragraph's format before its runs are appended.
                                    if (paragraph._________x_xx_x_x_______) {
                                        paragraph.___x__xxx_xx__x__xxxx___ = new _xxx___xxxx_xx___x__x___(next.___x__xxx_xx__x__xxxx___);
                                    }
                                    paragraph._x__xx_x_xx_x_xxx__(paragraph.__x__x_x_____x_xx_xx__.Count, next.__x__x_x_____x_xx_xx__);
                                    paragraphs.Remove(next);
                                }
                            }
                            // The marker test reads next's run list after the append and removal
                            // above; a hit turns the action back into a run deletion at freshly
                            // located positions.
                            bool nextHasFirstMarker = next.__x__x_x_____x_xx_xx__.Any((_x_xxx___x_xxxxx__xxx run) =>
                            {
                                return run.___x_x_____xxxxxxxxx_xxx;
                            });
                            bool nextHasSecondMarker = next.__x__x_x_____x_xx_xx__.Any((_x_xxx___x_xxxxx__xxx run) =>
                            {
                                return run.____xxxx_x_x_xxxxx_xx__;
                            });
                            if (nextHasFirstMarker || nextHasSecondMarker) {
                                removeRun = true;
                                this.____xxxx_xxx___xxxxx_xxx(paragraphs, out paragraph, out endParagraph, out startRunIndex, out endRunIndex);
                            }
                        }
                    }
                }
                // Backspace removes the run just before the start index, and forward delete
                // removes the one just after the end index.
                if (removeRun) {
                    if (isBackspace) {
                        paragraph.__x__x_x_____x_xx_xx__.RemoveAt(startRunIndex - 1);
                    } else {
                        paragraph.__x__x_x_____x_xx_xx__.RemoveAt(endRunIndex + 1);
                    }
                }
            }
            // The edited paragraphs are serialized back to lines, which also yields the new
            // selection.
            return string.Join("\n", this.___xxxx_x_x_x_xxx_xxx_(paragraphs, out newSelection));
        }
        /// <summary>
        /// Entry point for a deletion key: it computes the merge permissions, runs the edit and
        /// applies the text to the lines it replaces. It defaults to backspace without keeping the
        /// caret.
        /// </summary>
        internal void _xxxx_____x_xxxx__x__xx_(__x____x_x__x__x_xxx_x__ selection, bool isBackspace = true, bool keepCaret = false) {
            // A neighbour line can be merged only if it fails both checks. The same rule is
            // applied to the line below the end.
            bool canMergeBefore = !__x_xx_x_x_xxxxx_xx_._x_xx_x__x_xx__xx___(selection._xx__xx____x_x__x__x___._____xxxx__x___x___x_xxx - 1, false) && !__x_xx_x_x_xxxxx_xx_._x_xxx_x_xx_x__x(selection._xx__xx____x_x__x__x___._____xxxx__x___x___x_xxx - 1);
            bool canMergeAfter = !__x_xx_x_x_xxxxx_xx_._x_xx_x__x_xx__xx___(selection.__xx__xx___x_x_xx__xx_x_._____xxxx__x___x___x_xxx + 1, false) && !__x_xx_x_x_xxxxx_xx_._x_xxx_x_xx_x__x(selection.__xx__xx___x_x_xx__xx_x_._____xxxx__x___x___x_xxx + 1);
            string result = this._______xxxxx__x_x_xx_(selection, out var newSelection, canMergeBefore, canMergeAfter, isBackspace);
            int firstLine, lastLine;
            // For a nested selection only the start line is replaced, matching the delegated edit.
            if (__x_xx_x_x_xxxxx_xx_.__x____xxxxx__xxx_____x(selection._xx__xx____x_x__x__x___, selection.__xx__xx___x_x_xx__xx_x_)) {
                firstLine = lastLine = selection._xx__xx____x_x__x__x___._____xxxx__x___x___x_xxx;
            } else {
                firstLine = canMergeBefore ? selection._xx__xx____x_x__x__x___._____xxxx__x___x___x_xxx - 1 : selection._xx__xx____x_x__x__x___._____xxxx__x___x___x_xxx;
                lastLine = canMergeAfter ? selection.__xx__xx___x_x_xx__xx_x_._____xxxx__x___x___x_xxx + 1 : selection.__xx__xx___x_x_xx__xx_x_._____xxxx__x___x___x_xxx;
            }
            this.__xxxx_xx_xxxx_xx_____(result, newSelection, firstLine, lastLine, keepCaret);
        }
        /// <summary>
        /// Renders the selection as a single string, with one line per paragraph.
        /// </summary>
        internal string _xxx_xxxxxxxxxx_x__x_xx(__x____x_x__x__x_xxx_x__ selection) {
            // Lines passing this check are split into cells, and each cell is rendered on its own.
            if (__x_xx_x_x_xxxxx_xx_._x_xxx_x_xx_x__x(selection._xx__xx____x_x__x__x___._____xxxx__x___x___x_xxx)) {
                string[] cells = __x_x_x___x__xxx_xx_x_x_._____xxx_xxx_xxxxxx_xx__(__x_xx_x_x_xxxxx_xx_._x___xxx__x_xx___x______(selection._xx__xx____x_x__x__x___._____xxxx__x___x___x_xxx), false);
                // The loop stops before the last element of the split, which is kept unchanged.
                for (int cellIndex = 0; cellIndex < cells.Length - 1; cellIndex++) {
                    string cellText = __x_x_x___x__xxx_xx_x_x_.__xxx__x_______x___x__x_(cells[cellIndex], null);
                    // Each cell is loaded into a temporary organizer, and the callback replaces
                    // cellText with that organizer's rendering of its own selection.
                    __xxxxx___xxxx__xx_x_x_x.__x__xxxxx_xx_x_xx____x(cellText, false, (organizer) =>
                    {
                        cellText = organizer._xxx_xx_xx__x__x____x._xxx_xxxxxxxxxx_x__x_xx(organizer._x_x_xx__x_x_x_xxxx____);
                    });
                    // Pipe characters inside a cell are swapped for the escape constant so they
                    // cannot be read as cell separators.
                    cellText = cellText.Replace("|", __x_x_x___x__xxx_xx_x_x_.____xx__xx_xx_xxxxxx_x_x);
                    cells[cellIndex] = cellText;
                }
                return string.Join("=", cells);
            }
            // No merge neighbours are requested, so only the selected paragraphs are rendered.
            List<_x______xx__xx__xxxxx> paragraphs = this.___x__x__x_x_x___x___x(selection, false, false, false);
            StringBuilder builder = new StringBuilder();
            foreach (_x______xx__xx__xxxxx paragraph in paragraphs) {
                // Paragraphs with this flag are emitted from a stored field instead of from their
                // runs.
                if (paragraph._________x_xx_x_x_______) {
                    if (builder.Length > 0) {
                        builder.Append('\n');
                    }
                    builder.Append(__x_xx_x_x_xxxxx_xx_._x___xxx__x_xx___x______(paragraph.__xxxxxx__xxx_xxxx__xx_x));
                } else {
                    // Consecutive runs that satisfy the external predicate are gathered as a
                    // group, and runBefore remembers the run just ahead of the group's first
                    // member.
                    _x_xxx___x_xxxxx__xxx runBefore = null;
                    _x_xxx___x_xxxxx__xxx previousRun = null;
                    List<_x_xxx___x_xxxxx__xxx> pendingRuns = new List<_x_xxx___x_xxxxx__xxx>();
                    foreach (_x_xxx___x_xxxxx__xxx run in paragraph.__x__x_x_____x_xx_xx__) {
                        if (run._xx______xx_____x___xx_x.HasValue ? WelreLio._____x___xxxx_xxx_xx_xx._x_xx__xxx_x__xxx___x__x.___xx___x_xxx__xx_x(run._xx______xx_____x___xx_x.Value) : false) {
                            if (pendingRuns.Count == 0) {
                                runBefore = previousRun;
                            }
                            pendingRuns.Add(run);
                        } else if (pendingRuns.Count > 0 && !pendingRuns[0]._x_x_x_x_x_x_x__xx____x) {
                            _x_xxx___x_xxxxx__xxx runAfter = run;
                            // runAfter is the current run and is never null here, so this branch
                            // covers a group at the paragraph start with no run before it.
                            if (runBefore == null || runAfter == null) {
                                foreach (_x_xxx___x_xxxxx__xxx pendingRun in pendingRuns) {
                                    pendingRun._x_x___x_x_x____x___xxx();
                                }
                            } else if (!runBefore._x___xx_x_xx____x_xxx___(pendingRuns[0]) || !runAfter._x___xx_x_xx____x_xxx___(pendingRuns[pendingRuns.Count - 1]) || !pendingRuns[0]._x___xx_x_xx____x_xxx___(pendingRuns[pendingRuns.Count - 1])) {
                                foreach (_x_xxx___x_xxxxx__xxx pendingRun in pendingRuns) {
                                    this.CopySharedFormatting(pendingRun, runBefore, runAfter);
                                }
                            }
                            pendingRuns.Clear();
                        }
                        previousRun = run;
                    }
                    // A group still open at the paragraph end has no run after it and is handled
                    // like one at the start.
                    if (pendingRuns.Count > 0 && !pendingRuns[0]._x_x_x_x_x_x_x__xx____x) {
                        foreach (_x_xxx___x_xxxxx__xxx pendingRun in pendingRuns) {
                            pendingRun._x_x___x_x_x____x___xxx();
                        }
                    }
                    if (builder.Length > 0) {
                        builder.Append('\n');
                    }
                    // The paragraph, with its runs adjusted above, is serialized alone, and only
                    // its first line is kept; the selection it produces is discarded.
                    List<string> lines = this.___xxxx_x_x_x_xxx_xxx_(new List<_x______xx__xx__xxxxx>{
                        paragraph
                    }, out var unusedSelection);
                    builder.Append(lines[0]);
                }
            }
            return builder.ToString();
        }
        /// <summary>
        /// Gives target only the formatting that before and after share, so a run between two
        /// others matches both.
        /// </summary>
        private void CopySharedFormatting(_x_xxx___x_xxxxx__xxx target, _x_xxx___x_xxxxx__xxx before, _x_xxx___x_xxxxx__xxx after) {
            if (target == null || before == null || after == null) {
                throw new System.Exception("");
            }
            // Target is first passed through this call, so anything not set below comes from it
            // rather than from its old values.
            target._x_x___x_x_x____x___xxx();
            // Each flag is set only if both neighbours have it. For example, before true and after
            // false gives false.
            target.__xxxxx_x________xxx_x = before.__xxxxx_x________xxx_x && after.__xxxxx_x________xxx_x;
            target.___x_____xx___xx___xx__x = before.___x_____xx___xx___xx__x && after.___x_____xx___xx___xx__x;
            target._x__xxxx_xxx____x__xxx_ = before._x__xxxx_xxx____x__xxx_ && after._x__xxxx_xxx____x__xxx_;
            target.__x_xx_xxxxx_xxxxx_xx_ = before.__x_xx_xxxxx_xxxxx_xx_ && after.__x_xx_xxxxx_xxxxx_xx_;
            target._xx_x____xx_x__xxx__xxx_ = before._xx_x____xx_x__xxx__xxx_ && after._xx_x____xx_x__xxx__xxx_;
            // This string is ";" only when both neighbours carry the flag, and null otherwise.
            target.______x_x__xx_x__x__xxxx = before._x_x_x_x_x_x_x__xx____x && after._x_x_x_x_x_x_x__xx____x ? ";" : null;
            target._x_xx_x_x__xxx____xx___ = before._x_xx_x_x__xxx____xx___ && after._x_xx_x_x__xxx____xx___;
            target._xx_xxxxxxxx__x_xx__x__x = before._xx_xxxxxxxx__x_xx__x__x && after._xx_xxxxxxxx__x_xx__x__x;
            target.___x_x_____xxxxxxxxx_xxx = before.___x_x_____xxxxxxxxx_xxx && after.___x_x_____xxxxxxxxx_xxx;
            target.____xxxx_x_x_xxxxx_xx__ = before.____xxxx_x_x_xxxxx_xx__ && after.____xxxx_x_x_xxxxx_xx__;
            target._xx__x_xxxx__xx__x___x_x = before._xx__x_xxxx__xx__x___x_x && after._xx__x_xxxx__xx__x___x_x;
            // Value attributes are copied from before only when both neighbours agree; otherwise
            // target keeps what the earlier call left.
            if (before.__xxxxxx_x____x____xx_xx == after.__xxxxxx_x____x____xx_xx) {
                target.__xxxxxx_x____x____xx_xx = before.__xxxxxx_x____x____xx_xx;
            }
            // The optional value is copied only when both neighbours have one and their inner
            // members are equal.
            if (before.____x__x__xx_xxx_xxxx__.HasValue && after.____x__x__xx_xxx_xxxx__.HasValue && before.____x__x__xx_xxx_xxxx__.Value._x__x____xx_x_xx_xx__x_ == after.____x__x__xx_xxx_xxxx__.Value._x__x____xx_x_xx_xx__x_) {
                target.____x__x__xx_xxx_xxxx__ = before.____x__x__xx_xxx_xxxx__;
            }
            if (before._x____x______xxxx_x_x_ == after._x____x______xxxx_x_x_) {
                target._x____x______xxxx_x_x_ = before._x____x______xxxx_x_x_;
            }
            if (before.___x__xxx_xx_xxx__x_xxx_ == after.___x__xxx_xx_xxx__x_xxx_) {
                target.___x__xxx_xx_xxx__x_xxx_ = before.___x__xxx_xx_xxx__x_xxx_;
            }
            if (before.__xxx_x____xxxxxxx_xx_ == after.__xxx_x____xxxxxxx_xx_) {
                target.__xxx_x____xxxxxxx_xx_ = before.__xxx_x____xxxxxxx_xx_;
            }
            if (before.__x_xx____xxx__xxxx__x_x == after.__x_xx____xxx__xxxx__x_x) {
                target.__x_xx____xxx__xxxx__x_x = before.__x_xx____xxx__xxxx__x_x;
            }
            if (before.___x_____xx_x_x_xx__xx == after.___x_____xx_x_x_xx__xx) {
                target.___x_____xx_x_x_xx__xx = before.___x_____xx_x_x_xx__xx;
            }
        }
    }
}
