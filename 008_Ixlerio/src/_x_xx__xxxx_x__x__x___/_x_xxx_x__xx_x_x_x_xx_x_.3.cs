/*
 * Builds, edits and renders lists of parsed line parts for a region of the document. A region is
 * either parsed line by line or, when a static check on its start and end returns true, re-parsed
 * through a temporary inner organizer built from the extracted text with start and end markers
 * inserted. Each part carries a number, a metadata object and a list of items, some of which are
 * marks. _x__x__x_x___x_x__x_x___ produces parts, and ___x__xxx_xx_x_xxx_xxx__ splits or annotates
 * one of them before handing the whole list to _x_x_xx___xxx_xxxx_. That method renders lines,
 * shifts part numbers in place and records three positions. Edits go back into an organizer
 * through ____x____x_x___xxx_x_xx, which ends by notifying the instance's own organizer field.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using static Ixlerio._xx__xx___x___xx__x_xx_x.KeMdMidParser;
using static Ixlerio._xx__xx___x___xx__x_xx_x.KeMdSplitHelper;
using Ixlerio.HtmlRenderer;
using Ixlerio.IxlerioExtensions;
using static IxlerioCommons.StringExt;
using static IxlerioCommons.CSharpCommons;
using WelreLio.SkiaCommon;
using IxleRio;
using IxleRio.API;
using HtmlToMd;
using static IxlerioCommon._x__xx__xx_xx__x__x_.KeApiJsonXmlManager;
using IxlerioCommon;
using static IxlerioCommon.IxlerioMdPipeline;
using static IxlerioCommon._x_xxxxxxxxxxx____xx_x_xx._xx____xxxxx_xxx.KeMdFile;
using Ixlerio._xx__xx___x___xx__x_xx_x;
using Ixlerio.DataModel;

namespace Ixlerio._x_xx__xxxx_x__x__x___
{
    public partial class _x_xxx_x__xx_x_x_x_xx_x_
    {
        /// <summary>
        /// copies the parts from the first marked part on, until the third mark is reached
        /// </summary>
        internal List<_xx___x__x_xx_xx___x__x_> _xx_xx_x__x__x_x_xxxx_x(List<_xx___x__x_xx_xx___x__x_> parts, bool includeMarks = false)
        {
            List<_xx___x__x_xx_xx___x__x_> result = new();
            // Counts the mark items met inside flagged parts: zero means copying has not started,
            // and three ends it.
            int markCount = 0;

            foreach (_xx___x__x_xx_xx___x__x_ part in parts)
            {
                // A part is copied when it is flagged or once the first mark has been met, so
                // unflagged parts before that are skipped entirely.
                if (part.___xx_xx_xxxx_xx_xxxx_x || markCount != 0)
                {
                    // The copy gets its own metadata instance built from the original's and keeps
                    // the part's number. It is added to the result even if nothing ends up inside
                    // it, for example a flagged part that holds no mark.
                    _xx___x__x_xx_xx___x__x_ copy = new _xx___x__x_xx_xx___x__x_(new _xxxxx____xxxxx_x_x_xx_(part.___x_xx_xx___x___x__xxx), part.__x___xx_____xx_____xxx_);
                    result.Add(copy);

                    // An unflagged part reached after a mark is copied whole, and any marks it
                    // holds are not counted toward the three.
                    if (!part.___xx_xx_xxxx_xx_xxxx_x)
                    {
                        if (markCount > 0)
                        {
                            copy._xx__xxx___xx__x_xxx_xx_(0, part.___x_x____xx___xx____x_);
                        }
                        else
                        {
                            throw new Exception();
                        }
                    }
                    else
                    {
                        // In a flagged part, items are scanned one by one. Items before the first
                        // mark are dropped, later non-mark items are kept, and the third mark
                        // stops the scan without copying what follows it.
                        foreach (_xx__xx_xxxx__xxx_xxx__x item in part.___x_x____xx___xx____x_)
                        {
                            if (item._x__xxxx__x__x_____x__xx)
                            {
                                markCount++;
                                if (includeMarks)
                                {
                                    // Each counted mark, the third included, is copied only when
                                    // includeMarks is set.
                                    copy.__xxxxxxx_______x_xx(item);
                                }
                                if (markCount != 3)
                                {
                                    continue;
                                }
                                break;
                            }
                            if (markCount > 0)
                            {
                                copy.__xxxxxxx_______x_xx(item);
                            }
                        }
                    }

                    // Example: A flagged [x, M, y], B unflagged [z], C flagged [M, q, M, r] gives
                    // [y], [z], [q], or [M, y], [z], [M, q, M] with includeMarks. A part after C
                    // is never visited.
                    if (markCount == 3)
                    {
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Re-parses a region through a temporary organizer. The region's text is extracted and
        /// wrapped in start and end markers, then given to a new organizer whose callback runs
        /// build. The organizer's resulting text is spliced back into the full text, from which a
        /// new region and an output string are derived.
        /// </summary>
        private string _xx___xx_xx_xx____x____x(
                                                _xx__xxx_xx_x___xx_xxx__ region,

                                                out _xx__xxx_xx_x___xx_xxx__ resultRegion,
                                                Func<
                                                        Ixlerio._xx__xx___x___xx__x_xx_x.
                                                        IIxlerioOrganizer,
                                                        _x_xxx_x__xx_x_x_x_xx_x_.
                                                        _x___xxx__xxx__xx_x__>
                                                build,
                                                bool mapPositions = false)
        {
            // The helper reports where the extracted text begins (offset) and a string that is
            // later stripped from the marked text.
            var text = __xxxxx_x_x_xxxx__xx_.
                    _________x_xx___xxx_____(
                                                region.
                                                _x______x___x_x__x_x___x,
                                                true,
                                                out int offset,
                                                out string removed);
            // Marker positions are made relative to the extracted text by subtracting offset. For
            // example, region values 120 and 150 with offset 100 put the markers at 20 and 50.
            int startInsert = region.
                        _x______x___x_x__x_x___x.
                        _x__x__xxx__x__xx__xx_x_ -
                        offset;
            int endInsert = region.__x___x___x_x_xx_x_x____.
                        _x__x__xxx__x__xx__xx_x_ - offset;
            // The end marker is inserted first so that startInsert, when it lies at or before
            // endInsert, stays valid; inserting the start marker first would shift the end
            // position by the marker's length. Every occurrence of removed is then deleted from
            // the marked text.
            var organizer = ___xx_xx___xx_xx__x_xxx.
                        _xx_x___xxx_x_x_x_xx_xx_(text.
                                                        Insert(endInsert, ____xx___xx_xx__xxxx_x__.___xx__xx__xx__x_xx_____).
                                                        Insert(startInsert, ____xx___xx_xx__xxxx_x__._x__xxxx_x___x_xxxx_xx__).
                                                        Replace(removed, ""),

                                                true,
                                                delegate (IIxlerioOrganizer inner)
                                                {
                                                    // Before build runs, the inner organizer takes this
                                                    // property's value from the instance's own
                                                    // organizer.
                                                    inner.______xxx___x_xxx_x__x_x =
                                                        ___xxx_x_x_xxx_xxxxxxx__.______xxx___x_xxx_x__x_x;
                                                    var built = build(inner);
                                                    #region building
                                                    // Text is written back only when build returned
                                                    // text. From and to default to the inner organizer's
                                                    // selected start and end lines.
                                                    if (built._xx_x_____xxxxxxx_x____x != null)
                                                    {
                                                        int from = inner.
                                                                    __x___xx__x______xxx_.
                                                                    _x______x___x_x__x_x___x.
                                                                    __x_xxx__x____xxx_x_xxx;
                                                        int to = inner.
                                                                    __x___xx__x______xxx_.
                                                                    __x___x___x_x_xx_x_x____.
                                                                    __x_xxx__x____xxx_x_xxx;
                                                        if (mapPositions)
                                                        {
                                                            #region in case we need to map parsed positions
                                                            from =
                                                                inner._xx_xxx__xx__x_x_______x.
                                                                __x_xx__________x_x__x_(
                                                                    inner.__x___xx__x______xxx_._x______x___x_x__x_x___x.__x_xxx__x____xxx_x_xxx - 1,
                                                                    false) ?
                                                                    from :
                                                                    inner.__x___xx__x______xxx_.
                                                                    _x______x___x_x__x_x___x.
                                                                    __x_xxx__x____xxx_x_xxx - 1;
                                                            to =
                                                                inner._xx_xxx__xx__x_x_______x.
                                                                __x_xx__________x_x__x_(
                                                                    inner.__x___xx__x______xxx_.
                                                                    __x___x___x_x_xx_x_x____.__x_xxx__x____xxx_x_xxx + 1,
                                                                    false) ?
                                                                    to :
                                                                    inner.__x___xx__x______xxx_.
                                                                    __x___x___x_x_xx_x_x____.__x_xxx__x____xxx_x_xxx + 1;
                                                            #endregion
                                                        }

                                                        // Writes the built text into the inner organizer
                                                        // between from and to and restores the built region
                                                        // as its selection.
                                                        ____x____x_x___xxx_x_xx(
                                                                                   inner,
                                                                                   built._xx_x_____xxxxxxx_x____x,
                                                                                   built._xx___xx_x_x__xxx____xx,
                                                                                   from,
                                                                                   to);
                                                    }
                                                    // Runs whether or not a replacement happened, on the
                                                    // inner organizer's current selection.
                                                    inner.
                                                        _xx_xxx__xx__x_x_______x.
                                                        ____xx___xx__xxxx____x_(
                                                                                inner.
                                                                                __x___xx__x______xxx_);
                                                    #endregion
                                                });
            // Reads the inner organizer's text back. Each ß in it is then replaced by a constant
            // before splicing.
            string parsed = organizer._xx_xxx__xx__x_x_______x.
                            _xxxxxx_xx_x__xxxxx_xx__(
                                                        organizer._xx_xxx__xx__x_x_______x.
                                                        ______xx_x_____xx_____);
            parsed =
                parsed.Replace("ß",
                                                __xxx___xxx_xx___xx_x__.
                                                ____x_xxxxxx_____x_x__x_);
            // The full text for the region's start line has the extracted span removed. The length
            // used is that of the unmarked text, not the marked one, and the parsed text is
            // inserted at the same offset.
            string fullText = __xxxxx_x_x_xxxx__xx_.
                            ___xx_x__xx_xx_xxxx_x_xx(
                                                        region.
                                                        _x______x___x_x__x_x___x.
                                                        __x_xxx__x____xxx_x_xxx).
                            Remove(offset, text.Length);

            fullText = fullText.Insert(offset, parsed);

            string output;
            // The new region and the returned output both come from the spliced text and the
            // region's start line.
            resultRegion =
                ___xx_xx___xx_xx__x_xxx.
                ____xx_xxxxxxx__x_xxxx_x(
                                            fullText,
                                            region.
                                            _x______x___x_x__x_x___x.
                                            __x_xxx__x____xxx_x_xxx,
                                            out output);
            return output;
        }
        /// <summary>
        /// parses the lines of the given region
        /// </summary>
        internal List<_xx___x__x_xx_xx___x__x_>
            _x__x__x_x___x_x__x_x___(
                                    _xx__xxx_xx_x___xx_xxx__ region,

                                    bool includePrevious = false,
                                    bool includeNext = false,

                                    bool option = false)
        {
            // The list is filled inside the callback when the temporary organizer path is taken,
            // because the callback itself has to return a build result.
            List<_xx___x__x_xx_xx___x__x_> result = new();
            if (__xxxxx_x_x_xxxx__xx_._xx__x_xx_xxx_xx__x__(
                    region._x______x___x_x__x_x___x,
                    region.__x___x___x_x_xx_x_x____)
             )
            {
                // Regions that pass the static check are parsed by the inner organizer's own
                // _x__x__x_x___x_x__x_x___ over its selection. The callback returns a default
                // result, so the write-back step runs only if that default carries text. The list
                // captured through the closure is returned, and the spliced output is discarded.
                _xx___xx_xx_xx____x____x(
                                            region,
                                            out _,
                                            inner =>
                                            {
                                                result =
                                            inner.
                                                ___xxx_xx_x__xx_x___.
                                                _x__x__x_x___x_x__x_x___(
                                                                            inner.__x___xx__x______xxx_,
                                                                            includePrevious,
                                                                            includeNext,
                                                                            option);

                                                return new();
                                            });
                return result;
            }
            var N = includePrevious ?
                region._x______x___x_x__x_x___x.
                __x_xxx__x____xxx_x_xxx - 1 :
                region._x______x___x_x__x_x___x.
                __x_xxx__x____xxx_x_xxx;
            int maxN =
                includeNext ?
                region.__x___x___x_x_xx_x_x____.
                __x_xxx__x____xxx_x_xxx + 1 :
                region.__x___x___x_x_xx_x_x____.
                __x_xxx__x____xxx_x_xxx;

            for (int i = N; i <= maxN; i++)
            {
                // Each part comes from ___x_x__xxx___x_xxx__xxx for one line number, with the
                // region and option passed through.
                var v = ___x_x__xxx___x_xxx__xxx(i, 0,
                                                 region, option);
                result.Add(v);
            }

            return result;
        }
        /// <summary>
        /// turns the given parts into output lines, adding section marks where
        /// needed, and reports the resulting positions
        /// </summary>
        internal List<string> _x_x_xx___xxx_xxxx_(
                                                    List<_xx___x__x_xx_xx___x__x_>
                                                        parts,
                                                    out _xx__xxx_xx_x___xx_xxx__
                                                        positions)
        {
            // Parts must be non-empty, because the first and last are read before the loop. Part
            // numbers are changed in place, so callers see the shifted numbers afterwards.
            List<string> lines = new List<string>();

            // Each of these holds the position from the last part reporting the matching value. A
            // null means no part reported it, and the fallback at the end is used.
            _x______x_xx____x_x_x_xx first = null;
            _x______x_xx____x_x_x_xx second = null;
            _x______x_xx____x_x_x_xx third = null;

            // Section state at both ends is decided by a static predicate on the first and last
            // part numbers.
            bool startsInSection =
                __xxxxx_x_x_xxxx__xx_.
                _xxx_x_____xx_x_x_x_x_x(
                    parts[0].__x___xx_____xx_____xxx_);

            bool endsInSection =
                __xxxxx_x_x_xxxx__xx_.
                _xxx_x_____xx_x_x_x_x_x(
                    parts[parts.Count - 1]
                        .__x___xx_____xx_____xxx_);

            // The end counts as closed when the last part holds an item with
            // __x_x_______x__x___x_x__ set, or when the text at its number passes a static check.
            // A closed end never gets the trailing marker line.
            bool endsClosed =
                parts[parts.Count - 1].
                    ___x_x____xx___xx____x_.
                    Any(item =>
                            item.
                            __x_x_______x__x___x_x__)
                ||
                __xxx___xxx_xx___xx_x__._x___x_xx__xxx_xx_xx(
                    __xxxxx_x_x_xxxx__xx_.
                        ___xx_x__xx_xx_xxxx_x_xx(
                            parts[
                                parts.Count - 1].
                            __x___xx_____xx_____xxx_));

            // Tracks the flag state of the lines written so far, starting from the first part's
            // section state.
            bool current = startsInSection;
            // If any part is flagged, every rendered SZ! line is dropped, not only those between
            // equally flagged neighbours.
            bool anyFlagged = parts.Any(
                                            p =>
                                            p.
                                            ___x_xx_xx___x___x__xxx.
                                                __xx__x_xx_xxxx_xx__xx);

            for (int i = 0; i < parts.Count; i++)
            {
                var part = parts[i];

                #region writing marks in front of sections
                // Whenever a part's flag differs from current, a marker line is written before it.
                // The numbers of this part and all later parts then rise by one to account for the
                // extra line. Example: numbers 10, 11 and 12 with flags false, false, true and
                // current false put a marker before the third part, whose number becomes 13.
                if (
                        part.___x_xx_xx___x___x__xxx.__xx__x_xx_xxxx_xx__xx !=
                        current)
                {
                    lines.Add("`~`$");

                    for (int j = i; j < parts.Count;
                         j++)
                    {
                        parts[j].__x___xx_____xx_____xxx_++;
                    }
                    current = part.___x_xx_xx___x___x__xxx.__xx__x_xx_xxxx_xx__xx;
                }
                #endregion
                int? @new = null;
                int? old = null;
                int? label = null;
                // Renders the part and reports up to three optional values for it.
                string line = __xx___xx_x_xx___x___x__(
                                                    part,
                                                    out @new,
                                                    out old,
                                                    out label);
                // True only for an inner part whose two neighbours share the same flag. The first
                // and last parts are never sandwiched.
                bool sandwiched =
                    i > 0 &&
                    i < parts.Count - 1
                    &&
                    parts[i - 1]
                        .___x_xx_xx___x___x__xxx.__xx__x_xx_xxxx_xx__xx ==
                    parts[i + 1]
                        .___x_xx_xx___x___x__xxx.__xx__x_xx_xxxx_xx__xx;
                // A dropped line lowers the numbers of this part and all later parts by one, so
                // they match the lines actually written.
                if (!(
                        line == "SZ!"
                        &&
                        (
                            anyFlagged
                            ||
                            sandwiched
                        )
                    )
                    )
                {
                    lines.Add(line);
                }
                else
                {
                    for (int j = i; j < parts.Count;
                         j++)
                    {
                        parts[j].__x___xx_____xx_____xxx_--;
                    }
                }
                // Each recorded position pairs the part's adjusted number with the reported value,
                // and a later part overwrites an earlier one.
                if (@new.HasValue)
                {
                    first = new _x______x_xx____x_x_x_xx(
                                                        part.__x___xx_____xx_____xxx_,
                                                        @new.Value);
                }
                if (old.HasValue)
                {
                    second = new _x______x_xx____x_x_x_xx(
                                                        part.__x___xx_____xx_____xxx_,
                                                        old.Value);
                }
                if (label.HasValue)
                {
                    third = new _x______x_xx____x_x_x_xx(
                                                        part.__x___xx_____xx_____xxx_,
                                                        label.Value);
                }
            }
            // The closing marker line is added only when the end is not closed and the final state
            // differs from the last part's section state.
            if (!endsClosed && endsInSection != current)
            {
                lines.Add("ÉÐ×");
            }

            // Fallback position: the last part's number and its last item index, which is −1 when
            // that part has no items.
            _x______x_xx____x_x_x_xx last =
                new(parts.Last().__x___xx_____xx_____xxx_,
                    parts.Last()
                    .___x_x____xx___xx____x_.Count - 1);

            ___xx_x_x_x__xx__xxx__xx marks =
                new()
                {
                    _xxxx________x_x_xxx__xx =
                    first != null ? first : last,
                    _x__x_xxx__x_xxx___x_xx_ =
                    second != null ? second : last,
                    _xxx_xx_x_x_x___xx_xx_x_ =
                    third != null ? third : last
                };
            positions
            = new _xx__xxx_xx_x___xx_xxx__(marks);
            return lines;
        }
        /// <summary>
        /// replaces the text between the given lines and restores the selection
        /// </summary>
        private void ____x____x_x___xxx_x_xx(string text,
                                              _xx__xxx_xx_x___xx_xxx__ selection,
                                              int? fromLine = null,
                                              int? toLine = null,
                                              bool compact = false)
        {
            // Edits the instance's own organizer; the internal overload does the work.
            ____x____x_x___xxx_x_xx(___xxx_x_x_xxx_xxxxxxx__,
                                    text,
                                    selection, fromLine,
                                    toLine, compact);
        }

        /// <summary>
        /// replaces the text between the given lines of the given organizer and
        /// restores the selection
        /// </summary>
        internal void ____x____x_x___xxx_x_xx(
                                                IIxlerioOrganizer
                                                    organizer,
                                                string
                                                    text,
                                                _xx__xxx_xx_x___xx_xxx__
                                                    selection,
                                                int? fromLine = null,
                                                int? toLine = null,
                                                bool compact = false
                                             )
        {
            // Missing bounds fall back to the organizer's current selection start and end lines.
            int from = 
                    fromLine.HasValue ?
                        fromLine.Value :
                        organizer.
                            __x___xx__x______xxx_.
                            _x______x___x_x__x_x___x.
                            __x_xxx__x____xxx_x_xxx;
            int to =
                    toLine.HasValue ?
                        toLine.Value :
                        organizer.
                            __x___xx__x______xxx_.
                            __x___x___x_x_xx_x_x____.
                            __x_xxx__x____xxx_x_xxx;
            // The start and end lines are turned into positions by two different organizer methods
            // before the text between them is replaced.
            var start
            = organizer.
                _xx_xxx__xx__x_x_______x.
                _x_xx__xxxxxx___x_xxx_(from);
            var end
            = organizer.
                _xx_xxx__xx__x_x_______x.
                ___xx___x____x__xxx__x(to);
            organizer.
                _x_x_xxxxxxx_x__x_x_xxxx(text,
                                        start, end, out _, compact);
            // A null selection leaves whatever selection the replacement produced.
            if (selection != null)
            {
                organizer.
                    _x_x_____x_xx__x_x_x__x_(selection,
                                            false);
            }
            // This notification always goes to the instance's own organizer field, even when
            // another organizer was edited, such as the inner one from _xx___xx_xx_xx____x____x.
            ___xxx_x_x_xxx_xxxxxxx__.
                _xxx_xx_xxx_xx_x__x_x__(_xx_________xx_x_x_x_x
                                        .__x__xxxxx___x_xxx_);
        }
        /// <summary>
        /// inserts the given mark into the given region and returns the
        /// resulting lines joined by commas
        /// </summary>
        internal string ___x__xxx_xx_x_xxx_xxx__(
                                                    string
                                                        input,
                                                    _xx__xxx_xx_x___xx_xxx__
                                                        region,
                                                    out _xx__xxx_xx_x___xx_xxx__
                                                        resultRegion) {
            // Regions that pass the static check run through a temporary organizer, whose own
            // ___x__xxx_xx_x_xxx_xxx__ is called with a fixed string in place of input and with
            // the inner selection. Its result text and region become the built result that is
            // written back, and the spliced output is returned.
            if (__xxxxx_x_x_xxxx__xx_._xx__x_xx_xxx_xx__x__(
                    region._x______x___x_x__x_x___x,
                    region.__x___x___x_x_xx_x_x____))
            {
                return _xx___xx_xx_xx____x____x(region,
                                                out resultRegion,
                                                inner =>
                                                {
                                                    string
                                                        np =
                                                        inner.
                                                        ___xxx_xx_x__xx_x___.
                                                        ___x__xxx_xx_x_xxx_xxx__(
                                                            "\u0002",
                                                            inner.__x___xx__x______xxx_,
                                                            out _xx__xxx_xx_x___xx_xxx__ innerRegion);
                                                    return
                                                            new()
                                                            {
                                                                _xx_x_____xxxxxxx_x____x
                                                                = np,
                                                                _xx___xx_x_x__xxx____xx =
                                                                innerRegion
                                                            };
                                            }
                                             );
            }
            // Otherwise the region is parsed without neighbouring lines, and
            // _xxxxx__x_x__xx__x__x__ picks the target part and the item index to work at.
            List<_xx___x__x_xx_xx___x__x_> parts =
                _x__x__x_x___x_x__x_x___(
                                            region,
                                            false, false, false);
            _xx___x__x_xx_xx___x__x_ target;
            int index;
            _xx___x__x_xx_xx___x__x_ other;
            int otherIndex;
            _xxxxx__x_x__xx__x__x__(parts, out target, out other, out index, out otherIndex);

            #region if the input is a/the solo current mark
            // When input matches one of the two constants, a single new item is inserted at index
            // in target and no part is split.
            if (input ==
                    __xxx___xxx_xx___xx_x__.___xxx___x__xx__xx_xx___ ||
                input ==
                    __xxx___xxx_xx___xx_x__.____x_xxxxxx_____x_x__x_
               )
            {
                // The item is created with null and false, and only the flag matching the constant
                // that input equals is set.
                var npaos =
                    new _xx__xx_xxxx__xxx_xxx__x(null, false)
                    {
                        _x____xx__xxxx_x_xx__x_x =
                    input == __xxx___xxx_xx___xx_x__.
                        ___xxx___x__xx__xx_xx___,
                        _x_xxx_x_x_x___xxx____xx =
                    input == __xxx___xxx_xx___xx_x__.
                        ____x_xxxxxx_____x_x__x_
                    };
                target._xx__xxx___xx__x_xxx_xx_(
                    index,
                    new List<_xx__xx_xxxx__xxx_xxx__x>()
                    { npaos });
            }
            #endregion
            else if (target.___x_xx_xx___x___x__xxx.__x_xx_x___xxx__x_xx__ ||
                     target.___x_xx_xx___x___x__xxx._x__x_xxxx___x__xx__x ||
                     target.___x_xx_xx___x___x__xxx.____x___xx__xx_xx_x_xxxx
                )
            {
                if (!target._xxxx__x___x__x___x__x__)
                {
                    // Split: items from index to the end move into a new part numbered one after
                    // target, with copied metadata. Target keeps the items before index; for
                    // example, five items and index 2 leave two in target and move three.
                    _xx___x__x_xx_xx___x__x_ npm = new(new _xxxxx____xxxxx_x_x_xx_(target.___x_xx_xx___x___x__xxx), target.__x___xx_____xx_____xxx_ + 1);
                    npm._xx__xxx___xx__x_xxx_xx_(0, target.___x_x____xx___xx____x_.GetRange(index, target.___x_x____xx___xx____x_.Count() - index));
                    target.__x_xxx__x_xx_x___x___(index, target.___x_x____xx___xx____x_.Count() - index);
                    // The new part is appended at the end of parts, so _x_x_xx___xxx_xxxx_ renders
                    // it after every other part.
                    parts.Add(npm);
                }
                else
                {
                    // The new metadata object is built from the old one, with one flag cleared, an
                    // enum value set and two integer properties zeroed.
                    target.___x_xx_xx___x___x__xxx
                        = new(target.___x_xx_xx___x___x__xxx)
                        {
                            __x_xx_x___xxx__x_xx__ = false,
                            ____x_xxx__x__xxxx_x__ =
                        __x__x___x__xx_x_xxxx_x._x___x_xx_____xx_x___x__,
                            _xx____xx___xxx_x__x_xxx = 0,
                            _xx_____x_xxx_x_xx__x_xx = 0
                        };
                }
            }
            else
            {
                #region appending to the end
                _xxxxx____xxxxx_x_x_xx_ nptrans;
                // When every item from index on is a mark, which includes the case where none
                // remain, the new part's metadata copies only three properties.
                if (
                    !target.___x_x____xx___xx____x_.
                         GetRange(index, target.___x_x____xx___xx____x_.Count() - index).
                        Any(piece =>
                                !piece._x__xxxx__x__x_____x__xx
                        )
                    )
                {
                    nptrans =
                        new()
                        {
                            ___xxx_xx_x_x_x____x_x =
                            target.___x_xx_xx___x___x__xxx.___xxx_xx_x_x_x____x_x,
                            __xxxxx_x___xxx__xxxxxx_ =
                            target.___x_xx_xx___x___x__xxx.__xxxxx_x___xxx__xxxxxx_,
                            __xx__x_xx_xxxx_xx__xx =
                            target.___x_xx_xx___x___x__xxx.__xx__x_xx_xxxx_xx__xx
                        };
                }
                else
                {
                    // Otherwise the new part takes a full copy of target's metadata.
                    nptrans = new(target.___x_xx_xx___x___x__xxx);
                }
                // The tail from index moves to a new part numbered target + 1, and target is cut
                // at index so it keeps only the items before it.
                _xx___x__x_xx_xx___x__x_ newpansidemetaparts =
                    new(nptrans, target.__x___xx_____xx_____xxx_ + 1);
                newpansidemetaparts._xx__xxx___xx__x_xxx_xx_(0, target.___x_x____xx___xx____x_.GetRange(index, target.___x_x____xx___xx____x_.Count() - index));
                target.__x_xxx__x_xx_x___x___(index, target.___x_x____xx___xx____x_.Count() - index);
                #region executing marks
                // The scan stops at the first moved item that decides. A mark without
                // _x_x_xxxx_____xx__xx_ stops it, while marks with it are passed over. The first
                // non-mark sets marksmodifylines only if it lacks that flag. Example: [mark(set),
                // mark(unset), x] gives false; [mark(set), x(unset)] gives true.
                bool marksmodifylines = false;
                foreach (var item in newpansidemetaparts.___x_x____xx___xx____x_)
                {
                    if (!item._x__xxxx__x__x_____x__xx)
                    {
                        if (item._x_x_xxxx_____xx__xx_)
                        {
                            break;
                        }
                        else
                        {
                            marksmodifylines = true;
                            break;
                        }
                    }
                    else if (!item._x_x_xxxx_____xx__xx_)
                    {
                        break;
                    }
                }
                // When set, _xx__xx__xxxxx__xx_xx is cleared on each leading mark, up to the first
                // non-mark item.
                if (marksmodifylines)
                {
                    foreach (var item in newpansidemetaparts.___x_x____xx___xx____x_)
                    {
                        if (!item._x__xxxx__x__x_____x__xx)
                        {
                            break;
                        }
                        else
                        {
                            item._xx__xx__xxxxx__xx_xx = null;
                        }
                    }
                }
                #endregion
                parts.Add(newpansidemetaparts);
                #endregion

            }

            // Rendering shifts part numbers and reports the positions as resultRegion. The lines
            // are joined with commas, not newlines.
            return string.Join(",",
                                _x_x_xx___xxx_xxxx_(parts, out resultRegion)
                             );
        }
        /// <summary>
        /// given links
        /// completes them
        /// </summary>
        internal void __xx_x_xxx_xxxxxx_x_x_x(
                                                List<_xx___x__x_xx_xx___x__x_>
                                                    parts,
                                                string baseFolder)
        {
            // Only items with _xx___x_x_xxxx_xxxx___xx set are examined.
            foreach (var part in parts)
            {
                foreach (var item in part.___x_x____xx___xx____x_)
                {
                    if (item._xx___x_x_xxxx_xxxx___xx)
                    {
                        // Value requires the nullable link on such an item to be set; otherwise it
                        // throws InvalidOperationException.
                        string url =
                                    item._____x__xx____xxxxx_x_xx.Value.
                                        ___x___xxx__xx___xx__x__;
                        // Any fragment from the first # onward is cut off before the checks, so
                        // img/a.png#top is checked as img/a.png.
                        int index = url.IndexOf('#');
                        string url2 = index == -1 ? url : url.Remove(index);
                        // A link is rewritten only when three conditions hold. The static
                        // predicate must reject it, no file may exist at the path as given (a
                        // relative path resolves against the current directory), and a file must
                        // exist under baseFolder joined with a backslash.
                        if (
                                !___xx_xx___xx_xx__x_xxx.
                                    __x_xxxxx__xx_x__xx_xx_x(url2)
                                && !File.Exists(url2)
                                &&
                                File.Exists(baseFolder + "\\" +
                                            url2)
                        )
                        {
                            // The new value prefixes the full original link, fragment included,
                            // and keeps the other field. With baseFolder docs, img/a.png#top
                            // becomes docs\img/a.png#top.
                            item._____x__xx____xxxxx_x_xx =
                                new ________x__xx_x_x___x__x()
                                {
                                    ___x___xxx__xx___xx__x__
                                    =
                                    baseFolder + "\\" +
                                    url,
                                    _xxx__x__x_xxx____xxxx_x
                                    =
                                    item._____x__xx____xxxxx_x_xx.Value
                                        ._xxx__x__x_xxx____xxxx_x
                                };
                        }
                    }
                }
            }
        }
    }
}
