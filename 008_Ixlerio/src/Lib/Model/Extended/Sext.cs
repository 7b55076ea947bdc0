/*
 * Turns one source line of the editor buffer into a flat list of SimpleChar cells, with zero-width
 * caret and selection markers placed between them. _BuildSextLine is the entry point: it asks
 * _pDetectSext how the line is classified, then either copies the raw characters or lays the line
 * out through the organizer and passes each run to _SimpleSextDivide. That method decides which
 * leading characters of a run are dropped and which runs collapse into a single cell.
 * _pWriteAutoCharsFab inserts the cursor markers at every position, and _pApplyRunStyle copies run
 * formatting onto each cell.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixlerio.Lib.Model;

namespace Ixlerio.Lib.Model.Extended
{
    /// <summary>
    /// extended sext object
    /// </summary>
    public partial class Sext
    {
        private static string DecodeString(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);
        private readonly IIxlerioOrganizer _organizer;

        /// <summary>
        /// Reads the organizer's environment on every access rather than caching it, so it always
        /// reflects whatever Env the organizer currently holds.
        /// </summary>
        private EnvContext Env
        {
            get
            {
                return _organizer.Env;
            }
        }

        /// <summary>
        /// These delimiter strings are read from EnvUtil once, when each instance is constructed.
        /// </summary>
        private readonly string _boldMark = EnvUtil.Bold.Open;
        private readonly string _italicMark = EnvUtil.Italic.Open;
        private readonly string _strikeMark = EnvUtil.Strike.Open;
        private readonly string _linkOpen = EnvUtil.Link.Open;
        private readonly string _linkClose = EnvUtil.Link.Close;
        private readonly string _mathOpen = EnvUtil.Math.Open;
        private readonly string _mathClose = EnvUtil.Math.Close;
        private readonly string _highlightMark = EnvUtil.Highlight.Open;
        private readonly string _underlineMark = EnvUtil.Underline.Open;
        private readonly string _tagPrefix = EnvUtil.TagPrefix;

        internal Sext(IIxlerioOrganizer organizer)
        {
            _organizer = organizer;
        }

        /// <summary>
        /// detect sext
        /// </summary>
        private SextArcheProp _pDetectSext(string src, int top)
        {
            // A line with no detected structure returns a prop carrying only IsNotFound, so none
            // of the bullet or kind fields are set.
            bool notFound = Env.IsNotFound(top);
            if (notFound)
            {
                return new()
                {
                    IsNotFound = true,
                };
            }

            // notFound is always false at this point, because the true case has already returned.
            Bullet bullet = EnvUtil.LocateBulletType(
                src, notFound, out var alignment, out var start, out var bulletLength, out var depth, null);
            SextArcheProp prop = new();
            prop.BulletStart = start;
            prop.Depth = depth;
            prop.Alignment = alignment;
            // The bullet prefix is stripped so that list level or sext kind is judged on the
            // remaining text only.
            var toDetect = src.Substring(bulletLength);
            // Fencing takes precedence: a fenced line is never classified by its bullet or kind,
            // even if it starts with bullet text.
            if (Env.IsFenced(top))
            {
                prop.IsFenced = true;
            }
            else if (bullet == Bullet.BulletOrdered)
            {
                prop.ListOrdered = EnvUtil.GetListLevel(toDetect);
            }
            else if (bullet == Bullet.BulletTodo)
            {
                prop.ListJson = UnchazedStringId.SimpleTodo;
            }
            else if (bullet == Bullet.BulletDone)
            {
                prop.ListJson = UnchazedStringId.SimpleDone;
            }
            else if (bullet == Bullet.BulletUnordered)
            {
                prop.ListUnordered = true;
            }
            else
            {
                // Only lines with no recognised bullet fall through to kind detection, whose
                // integer result is cast straight to SEXT_KIND.
                prop.SextKind = (SEXT_KIND)EnvUtil.DetectSextKind(toDetect);
            }
            return prop;
        }

        private void _pApplyRunStyle(SimpleChar c, TextRun run, CharMode mode, bool hidden)
        {
            // Mode is always set; with a null run the cell keeps every other style default, which
            // is what marker cells placed outside any run get.
            c.Mode = mode;

            if (run == null)
                return;

            c.Bold = run.Bold;
            c.Italic = run.Italic;
            c.Underline = run.Underline;
            c.Strikethrough = run.Strikethrough;
            c.Superscript = run.Superscript;
            c.Subscript = run.Subscript;
            c.Code = run.Code;
            c.Highlight = run.Highlight;
            c.Hidden = hidden;
            c.HeadingLevel = run.HeadingLevel;
            c.Color = run.Color;
            c.Background = run.Background;
            c.FontSize = run.FontSize;
            // Content flags such as math, rule, marker, image and link apply only to Text cells,
            // so caret and selection markers never carry them even inside such a run.
            c.IsMath = mode == CharMode.Text && run.IsMath;
            c.IsRule = mode == CharMode.Text && run.Text == EnvUtil.RuleText;
            c.IsMarkerText = mode == CharMode.Text && EnvUtil.IsMarker(run.Text);
            c.IsImage = mode == CharMode.Text && run.IsImage;
            c.IsLink = mode == CharMode.Text && run.IsLink && !run.IsImage;

            if (mode == CharMode.Text)
            {
                if (run.IsTag)
                {
                    c.Tag = run.Text;
                }
                else if (run.IsWikiLink)
                {
                    // Wiki links get an empty label, while named links take their label from the
                    // run text.
                    c.Link = new LinkTarget() { Target = run.Url, Label = "" };
                }
                else if (run.IsNamedLink)
                {
                    // The label is the text between the first '[' and the first ']'; for
                    // "[abc](x)" IndexOf gives 0 and 4, so Substring(1, 3) yields "abc".
                    c.Link = new LinkTarget()
                    {
                        Target = run.Url,
                        Label = run.Text.Substring(
                            run.Text.IndexOf('[') + 1,
                            run.Text.IndexOf(']') - (run.Text.IndexOf('[') + 1))
                    };
                }
            }

            // An anchor id is attached only at the anchor's start, never on the run that closes
            // it.
            if (run.HasAnchor && !run.IsAnchorEnd)
            {
                c.AnchorId = run.AnchorId;
            }
        }

        private SextArcheProperty _BuildSextLine(int line, int maxWidth, CursorState cursor, bool insertBreak)
        {
            string text = Env.GetLineText(line);
            // Detection runs on the text before any break character is inserted, so the insertion
            // cannot change the line's classification.
            var lineProp = new SextArcheProperty(_pDetectSext(text, line), line);
            if (insertBreak)
            {
                // The private-use character is placed at the cursor column; _SimpleSextDivide
                // skips it when emitting characters, while marker positions still count it.
                text = text.Insert(cursor.Position.Column, '\uF409'.ToString());
            }

            if (lineProp.Detection.IsNotFound)
            {
                // Unstructured lines bypass layout: every character is copied unstyled, with
                // cursor markers checked before each index and once more at text.Length so a caret
                // at line end is kept.
                var chars = new List<SimpleChar>();
                for (int i = 0; i < text.Length; i++)
                {
                    char ch = text[i];
                    _pWriteAutoCharsFab(chars, new FrazLink(line, i), cursor, null);
                    var simple = new SimpleChar(ch, false);
                    simple.Hidden = false;
                    chars.Add(simple);
                }
                _pWriteAutoCharsFab(chars, new FrazLink(line, text.Length), cursor, null);
                lineProp.AddChars(chars);
            }
            else
            {
                // Structured lines are laid out by the organizer, and each resulting run is split
                // into cells in layout order.
                var layoutLines = _organizer.LayoutText(text, "", "", int.MaxValue, line, 0, 0, TextAlign.Left, true, maxWidth);
                foreach (var layoutLine in layoutLines)
                {
                    var runs = layoutLine.GetRuns().ToList();
                    foreach (var run in runs)
                    {
                        var chars = _SimpleSextDivide(run, cursor, line, lineProp.Detection);
                        lineProp.AddChars(chars);
                    }
                    // Only after the final layout line are markers written at the last run's End
                    // position, covering a caret or selection boundary after the last character.
                    if (ReferenceEquals(layoutLine, layoutLines[layoutLines.Count - 1]))
                    {
                        var tail = new List<SimpleChar>();
                        var lastRun = runs.Last();
                        _pWriteAutoCharsFab(tail, lastRun.End, cursor, lastRun);
                        if (tail.Count > 0)
                        {
                            lineProp.AddChars(tail);
                        }
                    }
                }
            }

            // More than three cells reporting IsCaret on one line makes this throw, with the line
            // number placed in the message.
            if (lineProp.Chars.Count(c => c.IsCaret) > 3)
            {
                throw new Exception(string.Concat(DecodeString("", "\u009DôfâL·yÕ]\u009Aú"), $"{lineProp.Line}", DecodeString("S", "Ú3N!")));
            }
            return lineProp;
        }

        private List<SimpleChar> _SimpleSextDivide(TextRun run, CursorState cursor, int line, SextArcheProp detection)
        {
            string src = run.Text;
            int column = run.Start.Column;
            List<SimpleChar> arry = new();

            // termPoint is the number of leading run characters to drop; -1 keeps them all, and
            // Text.Length drops the whole run.
            int termPoint = -1;

            if (run.IsBlock)
            {
                // Certain block runs are hidden entirely, but only when their parent's text does
                // not match the decoded value checked here.
                if (run.Parent?.Text != DecodeString("e", "Pu±Áß¢©â@"))
                {
                    if (src == DecodeString("¢", "IZº*Gñ") || src == DecodeString("¡", "'\u001B¦£P\u0004Ã\u0083\u000C*#XI\u001C") || src == DecodeString("°", "Õ¥\u0083\u009C5G\u00A0µþ\u0013§\\_ð"))
                    {
                        termPoint = run.Text.Length;
                    }
                }
            }

            if (run.IsMarker || run.IsBullet || run.IsOrderedBullet)
            {
                // Marker and bullet runs vanish unless they are flagged KeepVisible or their text
                // is itself recognised as marker text.
                if (!run.KeepVisible && !EnvUtil.IsMarker(run.Text))
                {
                    termPoint = run.Text.Length;
                }
            }

            // This check runs after the block and bullet checks and overrides them, dropping just
            // the single leading space.
            if (_IsIndentedListContinuation(run, detection))
            {
                termPoint = 1;
            }

            // Numbered lines drop the number prefix only if no earlier rule set termPoint: number
            // 12, indent 0 and run column 0 give 2 + 2 + 0 - 0 = 4 dropped characters, and a run
            // starting at column 4 or later gives 0 or less, so nothing is dropped.
            if (termPoint == -1 && detection.IsNumbered)
            {
                EnvUtil.ParseNumbering(Env.GetSourceLine(run.Start.Line), out _, out var number, out var indent, out _);
                int prefixLength = number.ToString().Length + 2 + indent - run.Start.Column;
                if (prefixLength > 0)
                    termPoint = prefixLength;
            }

            bool isRule = run.Text == EnvUtil.RuleText;

            if (!string.IsNullOrEmpty(run.Text))
            {
                // Links, tags, math, images, rules and marker text become one atomic cell: cursor
                // markers are still written for every covered column, then one styled cell with no
                // character stands for the whole run.
                if (run.IsNamedLink || run.IsTag || run.IsMath ||
                    isRule ||
                    run.IsLink || run.IsImage ||
                    EnvUtil.IsMarker(run.Text))
                {
                    for (var qar = 0; qar < run.Text.Length; ++qar)
                    {
                        _pWriteAutoCharsFab(arry, new FrazLink(line, column + qar), cursor, run);
                    }

                    var sorter = new SimpleChar(default, false);
                    _pApplyRunStyle(sorter, run, CharMode.Text, false);

                    // is a sext block, we are done
                    arry.Add(sorter);
                    return arry;
                }
            }

            for (int i = 0; i < src.Length; ++i)
            {
                // Markers inside a marker run take their style from the parent run, but the
                // emitted characters keep the marker run's own style.
                var styleRun = run;
                if (run.IsMarker && run.Parent != null)
                {
                    styleRun = run.Parent;
                }
                // Cursor markers are written for every index, including dropped ones, so a caret
                // inside hidden prefix text still appears.
                _pWriteAutoCharsFab(arry, new FrazLink(line, column + i), cursor, styleRun);
                if (i >= termPoint && src[i] != '\uF409')
                {
                    // Characters rendered for a cursor other than the organizer's active one are
                    // flagged inactive.
                    bool inactive = _organizer.ActiveCursor != cursor;
                    SimpleChar sorterOriginal = new(src[i], inactive);
                    bool hidden = false;
                    // Hiding is never applied on fenced or verbatim lines or to verbatim runs;
                    // elsewhere the first character is hidden when its parent is a marker with the
                    // text checked here.
                    if (!Env.IsFenced(line) && !EnvUtil.IsVerbatimLine(Env.GetSourceLine(line)) && !run.IsVerbatim)
                    {
                        hidden = sorterOriginal.Hidden ||
                                 i == 0 && run.Parent != null && run.Parent.Text == DecodeString("¦", "") && run.Parent.IsMarker;
                    }
                    _pApplyRunStyle(sorterOriginal, run, CharMode.Text, hidden);
                    arry.Add(sorterOriginal);
                }
            }

            return arry;
        }

        private bool _pWriteAutoCharsFab(List<SimpleChar> arry, FrazLink couple, CursorState cursor, TextRun run)
        {
            bool written = false;
            // A position can match several cursor points at once, and their markers are then
            // appended in caret, selection start, selection end order; the return value reports
            // whether any was written.
            if (couple == cursor.Caret)
            {
                var marker = new SimpleChar(default(char?), false);
                _pApplyRunStyle(marker, run, CharMode.Caret, false);
                arry.Add(marker);
                written = true;
            }
            if (couple == cursor.SelectionStart)
            {
                var marker = new SimpleChar(default(char?), false);
                _pApplyRunStyle(marker, run, CharMode.SelectionStart, false);
                arry.Add(marker);
                written = true;
            }
            if (couple == cursor.SelectionEnd)
            {
                var marker = new SimpleChar(default(char?), false);
                _pApplyRunStyle(marker, run, CharMode.SelectionEnd, false);
                arry.Add(marker);
                written = true;
            }
            return written;
        }

        private bool _IsIndentedListContinuation(TextRun run, SextArcheProp detection)
        {
            // A run counts as an indented continuation only if it starts with a space, the line is
            // an ordered or unordered list, and its parent is a block whose text matches one of
            // three decoded values.
            if (!string.IsNullOrEmpty(run.Text) && run.Text[0] == ' ')
            {
                if (detection.IsOrderedList || detection.ListUnordered)
                {
                    return run.Parent != null && run.Parent.IsBlock &&
                           (run.Parent.Text == DecodeString(":", "") ||
                            run.Parent.Text == DecodeString("\u0087", "") ||
                            run.Parent.Text == DecodeString("³", ""));
                }
            }
            return false;
        }
    }
}
