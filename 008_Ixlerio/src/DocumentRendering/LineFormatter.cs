/*
 * Reports and changes per-line formatting for a range given as a CellReference. GetFlagStates
 * reports seven on/off text flags, either for the row at the reference or, when there is a
 * selection, across every selected row. Indent and IndentItems hand ranges that
 * __x_x_x____x_x_x__x_xx_ reports as embedded to ApplyToEmbedded. Otherwise they fetch blocks from
 * _xxx__x___xxx_xx.Formatter, change each block's State in place, and have the same formatter
 * render the blocks into one joined string. Indent forwards to IndentItems when every block is a
 * quote, bulleted or numbered, and literal text comes from Decode at run time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixlerio.Formatting;
using Ixlerio.Sheets;

namespace DocumentRendering
{
    public partial class LineFormatter
    {
        /// <summary>
        /// Returns the on or off state of each flag for the given lines
        /// </summary>
        internal Dictionary<FlagKind, bool> GetFlagStates(List<SheetBlock> blocks, CellReference reference, bool? value = null)
        {
            var flags = new Dictionary<FlagKind, bool>();
            // A supplied value short-circuits the lookup: all seven flags get that same value and
            // no row is read.
            if (value != null)
            {
                flags.Add(FlagKind.Bold, value.Value);
                flags.Add(FlagKind.Italic, value.Value);
                flags.Add(FlagKind.Underline, value.Value);
                flags.Add(FlagKind.Strikethrough, value.Value);
                flags.Add(FlagKind.Highlight, value.Value);
                flags.Add(FlagKind.Superscript, value.Value);
                flags.Add(FlagKind.Subscript, value.Value);
                return flags;
            }

            SheetRow row;
            bool bold, italic, underline, strikethrough, highlight, superscript, subscript;
            LineState state;
            // GetStateAt supplies the row used when there is no selection; with a selection the
            // blocks list decides instead.
            GetStateAt(reference, out state, out row);

            // With a selection a flag is on only when no row in any block lacks it, so one plain
            // row among bold ones gives false, and an empty blocks list gives true for every flag.
            bold = !reference.HasSelection ? row.Bold : !blocks.Any(block => block.Rows.Any(item => !item.Bold));
            italic = !reference.HasSelection ? row.Italic : !blocks.Any(block => block.Rows.Any(item => !item.Italic));
            underline = !reference.HasSelection ? row.Underline : !blocks.Any(block => block.Rows.Any(item => !item.Underline));
            strikethrough = !reference.HasSelection ? row.Strikethrough : !blocks.Any(block => block.Rows.Any(item => !item.Strikethrough));
            highlight = !reference.HasSelection ? row.Highlight : !blocks.Any(block => block.Rows.Any(item => !item.Highlight));
            superscript = !reference.HasSelection ? row.Superscript : !blocks.Any(block => block.Rows.Any(item => !item.Superscript));
            subscript = !reference.HasSelection ? row.Subscript : !blocks.Any(block => block.Rows.Any(item => !item.Subscript));

            flags.Add(FlagKind.Bold, bold);
            flags.Add(FlagKind.Italic, italic);
            flags.Add(FlagKind.Underline, underline);
            flags.Add(FlagKind.Strikethrough, strikethrough);
            flags.Add(FlagKind.Highlight, highlight);
            flags.Add(FlagKind.Superscript, superscript);
            flags.Add(FlagKind.Subscript, subscript);
            return flags;
        }

        /// <summary>
        /// Indents (1) or outdents (-1) the lines in the given range
        /// </summary>
        internal string Indent(CellReference reference, out CellReference result, int direction)
        {
            // Only single steps are accepted; any other direction throws with the rejected value
            // appended to the message.
            if (!(direction == 1 || direction == -1))
            {
                throw new Exception(Decode("v(;57\u000B\rP\u0013\u001Béøòº×ÉÃÃØä", "0\u0015º?)ºPÑÒi") + $"{direction}");
            }

            // Embedded ranges are handled by the embedded organizer's own formatter, whose text
            // and resulting reference come back through a ReadResult.
            if (__x_x_x____x_x_x__x_xx_.IsEmbeddedRange(reference.Start, reference.End))
                return ApplyToEmbedded(reference, out result, organizer =>
                {
                    string text = organizer.Formatter.Indent(organizer.Reference, out var embeddedResult, direction);
                    return new ReadResult { Text = text, Reference = embeddedResult };
                }, false);

            List<SheetBlock> blocks = _xxx__x___xxx_xx.Formatter.GetBlocks(reference, false, false, false);

            // All is true for an empty list, so no blocks also takes the IndentItems route;
            // direction -1 becomes outdent there.
            if (blocks.All(block => (block.State.IsQuote || block.State.IsBulleted || block.State.IsNumbered)))
                return IndentItems(reference, out result, direction == -1);

            foreach (SheetBlock block in blocks)
            {
                // Levels are clamped at zero, so outdenting a level-0 block leaves it at 0 rather
                // than -1.
                block.State.Level += direction;
                if (block.State.Level < 0)
                {
                    block.State.Level = 0;
                }
            }

            // RenderBlocks also sets result, which is passed straight out to the caller.
            return string.Join(Decode("~", "\u000BKIÔÚÁ"), _xxx__x___xxx_xx.Formatter.RenderBlocks(blocks, out result));
        }

        /// <summary>
        /// Changes the list nesting or tab count of each non-blank line in the range, with outdent
        /// choosing the direction; embedded ranges are delegated the same way as in Indent.
        /// </summary>
        internal string IndentItems(CellReference reference, out CellReference result, bool outdent)
        {
            if (__x_x_x____x_x_x__x_xx_.IsEmbeddedRange(reference.Start, reference.End))
                return ApplyToEmbedded(reference, out result, organizer =>
                {
                    string text = organizer.Formatter.IndentItems(organizer.Reference, out var embeddedResult, outdent);
                    return new ReadResult { Text = text, Reference = embeddedResult };
                }, false);

            List<SheetBlock> blocks = _xxx__x___xxx_xx.Formatter.GetBlocks(reference, false, false, false);
            foreach (SheetBlock block in blocks)
            {
                string lineText = __x_x_x____x_x_x__x_xx_.GetLineText(block.LineIndex);
                // Blank lines are left untouched.
                if (!AddressHelper.IsBlank(lineText))
                {
                    // Column just past the line prefix: two characters per level plus the marker
                    // length, so level 1 with a two-character marker gives column 4.
                    CellPosition position = new CellPosition(
                        block.LineIndex,
                        (block.State.Level * 2) +
                        AddressHelper.GetMarker(block.State.Prefix).Length
                    );
                    // Lines with a positive ListIndent change that value instead of tabs, and only
                    // when there is no selection; a selected range leaves it as it is.
                    if (block.State.ListIndent > 0)
                    {
                        if (!reference.HasSelection)
                        {
                            if (outdent)
                            {
                                // Stepping stops at IndentKind.Lowest and IndentKind.Highest, so
                                // repeated calls never move past either end.
                                if (block.State.ListIndent != IndentKind.Lowest)
                                {
                                    block.State.ListIndent--;
                                }
                            }
                            else if (block.State.ListIndent != IndentKind.Highest)
                            {
                                block.State.ListIndent++;
                            }
                        }
                    }
                    else
                    {
                        if (outdent)
                        {
                            // A tab is removed only when one actually sits at the computed column;
                            // the length check keeps short lines from throwing.
                            if (lineText.Length > position.Column && lineText[position.Column] == '\t')
                            {
                                block.State.TabCount--;
                            }
                        }
                        else if (block.State.IsBulleted)
                        {
                            block.State.TabCount++;
                        }
                        else if (block.State.IsChecklist)
                        {
                            block.State.TabCount++;
                        }
                        else
                        {
                            block.State.TabCount++;
                        }
                    }
                }
            }

            return string.Join(Decode("¯", ""), _xxx__x___xxx_xx.Formatter.RenderBlocks(blocks, out result));
        }

        /// <summary>
        /// Each character is XORed with (seed + 7 × index) mod 255, where seed is the sum of the
        /// key's first four characters, so the key needs at least four. With a seed of 300, index 0
        /// uses 45 and index 1 uses 52. Running the output through again with the same key gives
        /// back the input.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255));
            }

            return new string(chars);
        }

        /// <summary>
        /// Carries the text and resulting reference back from an ApplyToEmbedded callback.
        /// </summary>
        private struct ReadResult
        {
            internal string Text;
            internal CellReference Reference;
        }
    }
}
