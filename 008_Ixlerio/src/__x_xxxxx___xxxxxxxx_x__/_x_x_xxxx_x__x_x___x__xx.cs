/*
 * Turns one line of the organizer's text into a ____x___x___xx_x_x______ that holds a list of
 * character objects for display. BuildLine fetches the line text through Lines and runs
 * AnalyzeLine on it to read the prefix (bullet kind, level, indent, alignment). Special lines are
 * then copied char by char. All other lines are split by the organizer into paragraphs of
 * elements, and ConvertElement turns each element into characters. ApplyFormatting copies an
 * element's style onto each character, and AddSpecialMarks adds marker entries wherever a position
 * equals one of the three positions held by the context. The analysis must exist before
 * conversion, because ConvertElement reads its flags to decide how many leading chars to skip.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixlerio._x_xxx__xxx___x_x;
using SkiaSharp;

namespace Ixlerio.__x_xxxxx___xxxxxxxx_x__
{
    public partial class _x_x_xxxx_x__x_x___x__xx
    {
        /// <summary>
        /// The only injected dependency; every line lookup in this class goes through it.
        /// </summary>
        private readonly IIxlerioOrganizer _organizer;
        /// <summary>
        /// Expression-bodied, so each access reads the organizer's property again instead of
        /// keeping a copy of the reference.
        /// </summary>
        private _x_x___xxx_xx_xxx_xx____ Lines => _organizer._x___xxxxxx_xx_xxx_x_x;
        // handle hash mark.
        private readonly string _hashMark = _x_xxxx_x_x__x__xx___.___x_xx_xx_x___x_x____x_.______x__xx_x___x__xxxx;
        // handle plus mark.
        private readonly string _plusMark = _x_xxxx_x_x__x__xx___._x__xx__xxx__xxxxx__x_xx.______x__xx_x___x__xxxx;
        // handle dash mark.
        private readonly string _dashMark = _x_xxxx_x_x__x__xx___._xxxxx__x__x__x_x_x__.______x__xx_x___x__xxxx;
        // extra from MarkdownConverter class.
        private readonly string _converterMark1 = _x_xxxx_x_x__x__xx___._____x______x_xx___xx_x.______x__xx_x___x__xxxx;
        // extra from MarkdownConverter class.
        private readonly string _converterMark2 = _x_xxxx_x_x__x__xx___._____x______x_xx___xx_x.____xx_______x__xx_xx_xx;
        // extra from MarkdownConverter class.
        private readonly string _converterMark3 = _x_xxxx_x_x__x__xx___.___xx_x_xxxxxxx____x_x_x.______x__xx_x___x__xxxx;
        // extra from MarkdownConverter class.
        private readonly string _converterMark4 = _x_xxxx_x_x__x__xx___.___xx_x_xxxxxxx____x_x_x.____xx_______x__xx_xx_xx;
        // extra from MarkdownConverter class.
        private readonly string _converterMark5 = _x_xxxx_x_x__x__xx___._xxx___xx_x____x__xx__.______x__xx_x___x__xxxx;
        // extra from MarkdownConverter class.
        private readonly string _converterMark6 = _x_xxxx_x_x__x__xx___.__x___x_x_x___x__xx_xx.______x__xx_x___x__xxxx;
        // our symbols:
        private readonly string _ownSymbols = _x_xxxx_x_x__x__xx___.__x__xxxxxxx_x_x__x_xxx;


        /// <summary>
        /// The organizer is stored without a check, so a null argument only fails later, at the
        /// first access to Lines.
        /// </summary>
        internal _x_x_xxxx_x__x_x___x__xx(IIxlerioOrganizer organizer)
        {
            _organizer = organizer;
        }


        // this method returns an object that might eventually be used to update our 
        //   live preview:
        private __xx_x_x_xx_x_x__xx___xx AnalyzeLine(string lineText, int lineIndex)
        {
            // declarations: 
            __xx_x_x_xx_x_x__xx___xx analysis = new __xx_x_x_xx_x_x__xx___xx();
            // Special lines return at once with just the flag set; no prefix parsing is done and
            // every other field keeps its default.
            bool isSpecial = Lines.________x__xx___xxxxx___(lineIndex); 
            if (isSpecial)
            {
                analysis._x_xx_x_x__xxx___xxx_xx_ = true;
                return analysis;
            }
            __x_xxxx_xx__x bulletType;
            _xx_x_xxx___xx____xxxxxx alignment; 
            int level, prefixLength, indent; 
            // isSpecial is always false at this point because the true case returned above; the
            // out values describe the line prefix and prefixLength marks where the content starts.
            bulletType = _x_xxxx_x_x__x__xx___.__x___x_xx_xx_x__x_x__x_(lineText, isSpecial, out alignment, out level, out prefixLength, out indent, null); 
            analysis.___x_xxx__xxx_xxxx__xx = level;
            analysis._x_x__xxxxx___xxx_x__ = indent;
            analysis.___x_xxxx___x_xxx___xx__ = alignment;
            // Content is everything after the prefix, e.g. prefixLength 3 on "abcdef" gives "def";
            // prefixLength must not exceed the line length or Substring throws.
            string content = lineText.Substring(prefixLength);
            // This line check wins over the bullet kind: when it is true, none of the bullet
            // branches below run.
            if (Lines._______xxxxxx__xxxxxxxx_(lineIndex))
            {
                analysis._x_xxxx_x_xx_x_xxx_xx_xx = true;
            }
            else if (bulletType == __x_xxxx_xx__x.BulletOrdered)
            {
                // Only ordered bullets get this value, computed from the content after the prefix.
                analysis.__x_x_xxx___x___xxxxxx_x = _x_xxxx_x_x__x__xx___._x__xx____xxx_xx_x__x__(content);
            }
            else if (bulletType == __x_xxxx_xx__x.BulletTodo)
            {
                analysis._x_xxxxxx_xx_x_xxxxxx_x = ___xx___x_x__x_x_x___x__.__xx__x_xx__x_____xx___x;
            }
            else if (bulletType == __x_xxxx_xx__x.BulletDone)
            {
                analysis._x_xxxxxx_xx_x_xxxxxx_x = ___xx___x_x__x_x_x___x__.___x_xxxxx_x__xx___x_x__;
            }
            else if (bulletType == __x_xxxx_xx__x.BulletUnordered)
            {
                // Unordered bullets only set a flag and store no value derived from the content.
                analysis.___xxx____x__x___xx_ = true;
            }
            else
            {
                // Any other bullet kind falls through here and stores the converted result of
                // parsing the content.
                analysis._x_xxx___xxxxxxx_x__xxx = (___x_xxxxx_xxx__xxxxx_xx)_x_xxxx_x_x__x__xx___._x_x_x__xxx_x_x_xx_(content);
            }
            return analysis;
        }


        /// <summary>
        /// Copies style data from a source element onto a target character. The kind is always
        /// written, even when source is null, so marker entries with no element carry only their
        /// kind.
        /// </summary>
        private void ApplyFormatting(__xxxxxxxx_xx_xxx_x_x_x_ target, Ixlerio._x_xxx__xxx___x_x.____xx___xxxxxx__x_x___x source, _xx_____x__x_x__xx__x_ kind, bool highlight)
        {
            target.__________x_____x___ = kind;
            if (source == null) return;
            target.__x_x__xxxxx_x____xx____ = source.____xx_xx__x_x__x_xx____;
            target.___xxx_x_x_____xx_x___x = source.___x_x_xx_____x_x_xx___x;
            target.____xxxxxx__xxxxxxxxx_xx = source.__xxx___x___xxx_xxx_x_xx;
            target.__xx_xx_x__xxxxxxxx_x_ = source._x_xxx__x_xxxx__xxx___xx;
            target._xxxx_xx__xx_x_______x = source._x_xx_x_xx_xx__xxxxx_;
            target._xx_x__x__x_x__x_xx__xx_ = source._x__x__xx_xx_x__x__x;
            target.___xx_xx___x______x__xx_ = source._xxx__xxx_xxx_xxx___x___;
            target.___x______xx_xx_x_x_xxx = source.__xxx_xxx___x_x_____xxx_;
            // Highlight comes from the caller's argument, not from the source element.
            target._x__xxxxxxxx_x__x__ = highlight;
            target.___x_x_x___xx_xxx___x___ = source._x___x___xxx___xx__xxx__;
            target._xx__x_x_x___x____x = source.___x____x__xxx________xx;
            target.__x__x_x__x_xxx___x__xx_ = source._x_x_x__x_x_______xx_;
            target._xx_xx__xxxxxxx__xx__ = source._xxxx_xx_xxx_x____x_x_;
            // This and the next four flags can only be true when kind is the zero member; for any
            // other kind they are forced to false.
            target._xx_x_xx_xxx__xxxxxxx__x = (int)kind == 0 && source._xx_xxxx_x__x___x___xxx_;
            target._xxxx_xxxx___x__x_______ = (int)kind == 0 && source._x_x___xx_x_x_x__x_x == _x_xxxx_x_x__x__xx___.______x_x_xxxx__x_x_x__;
            // Uses the same text check that ConvertElement uses when it decides to replace an
            // element with a single placeholder.
            target._xxxxx__x__xx_xxxx_ = (int)kind == 0 && _x_xxxx_x_x__x__xx___.__x_xxx__x__x__xx___x_x_(source._x_x___xx_x_x_x__x_x);
            target._x__x_x_xxx____xx___xxxx = (int)kind == 0 && source._xxx__xxx__xx_xx__xx___x;
            // indentation
            target._xxx_xx_x_xxx_x_xxxx_x_x = (int)kind == 0 && source._______x_xxx__xx_x_x_ && !source._xxx__xxx__xx_xx__xx___x;
            // Bullet data is attached only for zero-kind characters; marker kinds never carry it.
            if ((int)kind == 0)
            {
                // use bullet tags:
                if (source._xxx_xxx_xxxxxx___x_x_)
                {
                    // simplify toDo marks - use ___xx___x_x__x_x_x___x__ class:
                    target.__x_x_x__x______x___xxxx = source._x_x___xx_x_x_x__x_x;
                }
                else if (source.__x_x_xx________xx_)
                {
                    // This branch stores an empty string as the second field.
                    target.__x_x_xx___xx__x___x__ = new ____x_x__x__xx__xx_x__xx {_xxxxx_x_x_xx_xxxxxx_xx
                        = source._x_x__x___xxxx_xx_xxxx, _x__xxx____xxxxxx__xx = ""};
                }
                else if (source.___x_xxx_x_xx_xxxx_____x)
                {
                    // Takes the text between the first '[' and the first ']': for "a[bc]d", start
                    // is 1+1=2 and length is 4-2=2, giving "bc". The text must have a '[' before a
                    // ']', or the length goes negative and Substring throws.
                    target.__x_x_xx___xx__x___x__ = new ____x_x__x__xx__xx_x__xx
                    {
                        _xxxxx_x_x_xx_xxxxxx_xx = source._x_x__x___xxxx_xx_xxxx,
                        _x__xxx____xxxxxx__xx
                    = source._x_x___xx_x_x_x__x_x.Substring(source._x_x___xx_x_x_x__x_x.IndexOf('[') + 1,
                        source._x_x___xx_x_x_x__x_x.IndexOf(']') - (source._x_x___xx_x_x_x__x_x.IndexOf('[') + 1))
                    };
                }
            }
            // indentation:
            if (source._xxx_x___xxxxx__x_xx__x && !source._xxx__xx_x_xx_xxx_x__xx_)
            {
                // The indent value is copied only when the first flag is set and the second is
                // not.
                target._xxx__xx_x_xxx_xx__xx_x_ = source._xxxxxx_xxx__xx_xx__x_xx;
            }
        }


        /// <summary>
        /// Reverses a simple XOR scheme. Because XOR undoes itself, running the same routine twice
        /// returns the input.
        /// </summary>
        private static string Decode(string encoded, string key)
        {
            // The seed is the sum of the first four key characters, cast back to char, so the key
            // must have at least four characters and larger sums wrap.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            return new string(chars);

        }


        /// <summary>
        /// Builds the render line for lineIndex. The analysis is computed from the text before the
        /// marker is inserted, so prefix parsing never sees that marker.
        /// </summary>
        private ____x___x___xx_x_x______ BuildLine(int lineIndex, int width, _x_x___x_x____x_xxxxx_x context, bool insertMarker)
        {
            // declarations: 
            string text = Lines._xxx__xxx_xx_xxx_x__x_xx(lineIndex);
            ____x___x___xx_x_x______ line = new ____x___x___xx_x_x______(AnalyzeLine(text, lineIndex), lineIndex);
            if (insertMarker) text = text.Insert(context.__xxx___x_x____xxxx__.__xxxx__xx___x___xx____, '\uF409'.ToString());
            // Special lines skip paragraph splitting: each char is kept as-is with highlight off,
            // and marks are checked before each char.
            if (line.______x_xx_xx_x__xxx____._x_xx_x_x__xxx___xxx_xx_)
            {
                List<__xxxxxxxx_xx_xxx_x_x_x_> chars = new List<__xxxxxxxx_xx_xxx_x_x_x_>();
                for (int index = 0; index < text.Length; index++)
                {
                    char character = text[index];
                    AddSpecialMarks(chars,
                        new _x__xxx_xxx_xx____xx___(lineIndex, index),
                        context, null);
                    __xxxxxxxx_xx_xxx_x_x_x_ plain = new __xxxxxxxx_xx_xxx_x_x_x_(character, false);
                    plain._x__xxxxxxxx_x__x__ = false;
                    chars.Add(plain);
                }
                // A final check at text.Length catches marks placed just past the last character.
                AddSpecialMarks(chars,
                    new _x__xxx_xxx_xx____xx___(lineIndex, text.Length),
                    context, null);
                line.___x_x_xx_x_x_xx_x_x_x_(chars);
            }
            else
            {
                // Splits the text into paragraphs of elements; ConvertElement then reads each
                // element's text and offset.
                Ixlerio._x_xxx__xxx___x_x.___x_x__x_xx_x__xxxxx_xx<__xxxx_xxxxxxxx_x_xxx>
                    paragraphs = _organizer._xxx_x_x_x_x_x______x(text, "", "", int.MaxValue,
                    lineIndex, 0, 0, _xx_x_xxx___xx____xxxxxx.Left, true,
                    width);
                foreach (__xxxx_xxxxxxxx_x_xxx paragraph in paragraphs)
                {
                    List<Ixlerio._x_xxx__xxx___x_x.____xx___xxxxxx__x_x___x> elements =
                        paragraph.___xx_x_x__x_xx_x__x_xxx().ToList();
                    foreach (Ixlerio._x_xxx__xxx___x_x.____xx___xxxxxx__x_x___x element in elements)
                    {
                        // write the content of the extended char:
                        List<__xxxxxxxx_xx_xxx_x_x_x_> converted = ConvertElement(element,
                        context, lineIndex, line.______x_xx_xx_x__xxx____);
                        line.___x_x_xx_x_x_xx_x_x_x_(converted);
                    }
                    // Only after the last paragraph are trailing marks checked, at the position
                    // held by its last element. That paragraph must have at least one element or
                    // Last() throws.
                    if (paragraph == paragraphs[paragraphs._xxx_x_xx_x_x__xxx_x_x_x - 1]) // we reached the end.
                    {
                        List<__xxxxxxxx_xx_xxx_x_x_x_> tail = new List<__xxxxxxxx_xx_xxx_x_x_x_>();
                        Ixlerio._x_xxx__xxx___x_x.____xx___xxxxxx__x_x___x last = elements.Last();
                        AddSpecialMarks(tail, last.___x___x___xxx_x___xxx_,
                            context, last);
                        // The tail is appended only when a mark was actually found, so lines
                        // without end marks gain nothing.
                        if(tail.Count > 0) line.___x_x_xx_x_x_xx_x_x_x_(tail);
                    }
                }
            }
            // Guard against invalid elements:
            if (line.__x___xx_x_x_x___xxxxxx_.Where(character => character._x_xx___xxxx___x_x__x_x).Count() > 3)
            {
                throw new Exception(Decode("sM4\"#%(\n\u0004\u0016X\u000Bé\u00ADõÿÆ\u0089ÝØÌ\u00A0ì§²\u0080\u0086ÏÅÝfyaiNZ\u000FY_..1-\u0013G\u001A\u001A\\âªâññÁÁÑ\u009B¤¦¢º¿\u0091\u0098\u0096\u009E\"}uoj\u0005@ZT$h.\"}\u0008\u0004\u0015\u0010ãæâµðÊÄÔ\u0098Ñ³\u00A0¶¾\u0090ÓÐ", "é°W@t\u008F\u000BA\u00AD\u008E¥")
                    + $"{line._xx___x_xxxx___x_xxx__x}" + Decode("\u0017", "ÞöN\u0015®\u008D"));
            }
            return line;
        }    


        // convert the element's text to a range of its chars and update the context:
        private List<__xxxxxxxx_xx_xxx_x_x_x_> ConvertElement(
            Ixlerio._x_xxx__xxx___x_x.____xx___xxxxxx__x_x___x element,
            _x_x___x_x____x_xxxxx_x context,
            int lineIndex,
            __xx_x_x_xx_x_x__xx___xx analysis
            )
        {
            // skip is the first index that is kept; -1 keeps all chars. Later assignments override
            // earlier ones, so the hash-size rule below runs only if no earlier rule set skip.
            string text = element._x_x___xx_x_x_x__x_x;
            int offset = element.__x__x____x__________x_x.__xxxx__xx___x___xx____;
            List<__xxxxxxxx_xx_xxx_x_x_x_> result = new List<__xxxxxxxx_xx_xxx_x_x_x_>();
            int skip = -1;
            // Under this flag, a one-char text that matches any of three values is hidden in full,
            // unless the parent's text equals a further value.
            if (element._x____x__x_____x_xx____x)
            {
                if (element.__x_x_x_xx_x_x_xx_x___x_?._x_x___xx_x_x_x__x_x
                    != Decode("\u0086", "úùZ\u008B]é9¢ÐX5¿J"))
                {
                    if (text == Decode("Í", "\u001FQ:=Û}\u0080ög¼") 
                        || text == Decode("\u009C", "Q\u0016\u0084ÅÉ½Gö§3\u009C,^Dfà")
                        || text == Decode("º", "É½L½Rîj\u001F\\/\u0008"))
                    {
                        skip = element._x_x___xx_x_x_x__x_x.Length;
                    }
                }
            }
            // handling hash, plus or dash:
            if (element._x_xxx___xxxxxx_x_x_xx_x
             || element.__x_x_x__xxxx_x_x_x_xxx
             || element.___x_x______xxxx_x_
                )
            {
                // Hash, plus or dash elements hide their whole text unless one of two conditions
                // holds.
                if (!element._x_xxx__x_x__xxxxxxx__x
                    && !_x_xxxx_x_x__x__xx___.__x_xxx__x__x__xx___x_x_(element._x_x___xx_x_x_x__x_x))
                {
                    // don't do this if it's only todo/done:
                    skip = element._x_x___xx_x_x_x__x_x.Length;
                }
            }

            // A leading space is hidden as one char, and this overrides both rules above.
            if (HasLeadingCellSpace(element, analysis))
            {
                skip = 1;
            }

            bool matchesMark;
            // Parses the line at the element's position and skips digits + 2 + start - offset
            // chars; e.g. up_level 12, start 5, offset 3 gives 2+2+5-3 = 6. The skip is used only
            // when the result is positive.
            if (skip == -1 && analysis._xx_xx_xx_xxxx__x_xx___x) {
                _x_xxxx_x_x__x__xx___._x____x____xxx___xxx_(Lines.__x___x_x___xx_x_x_x_xxx(element.__x__x____x__________x_x._xxx_x__x_xx_xx_x_x_x_), out _, out int up_level, out int start, out _);
                int hash_size = up_level.ToString().Length + 2 + start - element.__x__x____x__________x_x.__xxxx__xx___x___xx____;
                if (hash_size > 0)  skip = hash_size;
            }

            matchesMark = element._x_x___xx_x_x_x__x_x == _x_xxxx_x_x__x__xx___.______x_x_xxxx__x_x_x__;
            // Elements with any of these flags show none of their text: marks are still checked at
            // every char position, and then a single placeholder with a null char stands for the
            // whole element.
            if (!string.IsNullOrEmpty(element._x_x___xx_x_x_x__x_x)
                     && (element.___x_xxx_x_xx_xxxx_____x
                     || element._xxx_xxx_xxxxxx___x_x_
                     || element._xx_xxxx_x__x___x___xxx_
                     || matchesMark
                     || element._______x_xxx__xx_x_x_
                     || element._xxx__xxx__xx_xx__xx___x
                     || _x_xxxx_x_x__x__xx___.__x_xxx__x__x__xx___x_x_(element._x_x___xx_x_x_x__x_x)))
            {
                for (int index = 0; index < element._x_x___xx_x_x_x__x_x.Length; index++)
                {
                    AddSpecialMarks(result, new _x__xxx_xxx_xx____xx___(lineIndex, offset + index), context, element);
                }
                var placeholder = new __xxxxxxxx_xx_xxx_x_x_x_(null, false);
                ApplyFormatting(placeholder, element, _xx_____x__x_x__xx__x_._x_xx__xx_xxxx_xxx_x___x, false);
                result.Add(placeholder);
                return result;
            }
            for (int index = 0; index < text.Length; index++)
            {
                // Hash elements that have a parent pass the parent to the marks, so marker styling
                // follows the parent rather than the element.
                Ixlerio._x_xxx__xxx___x_x.____xx___xxxxxx__x_x___x source = element;
                if (element._x_xxx___xxxxxx_x_x_xx_x
                     && element.__x_x_x_xx_x_x_xx_x___x_ != null)
                {
                    source = element.__x_x_x_xx_x_x_xx_x___x_;
                }
                AddSpecialMarks(result, new _x__xxx_xxx_xx____xx___(lineIndex, offset + index), context, source);
                // skips the chars we don't need:
                if (index >= skip && text[index] != 62473)
                {
                    // The flag records whether the context passed in differs from the organizer's
                    // own context property.
                    bool otherContext = _organizer.____x__xxxxxx__x__x__xx_ != context;
                    var character = new __xxxxxxxx_xx_xxx_x_x_x_(new char?(text[index]), otherContext);
                    // condition specifies turning on for todo or done:
                    bool highlight = false;
                    // Highlighting is considered only when all three conditions hold; otherwise it
                    // stays false. It is true if the character already has the flag, or if this is
                    // the first char of an element whose flagged parent's text matches a fixed
                    // value.
                    if (!Lines._______xxxxxx__xxxxxxxx_(lineIndex)
                        && !_x_xxxx_x_x__x__xx___._xxxxx____x_xxxxx_xx_xx_
                            (Lines.__x___x_x___xx_x_x_x_xxx(lineIndex))
                        && !element._xxx___x_x_xxx_xx_x_xxxx
                        )
                        highlight = character._x__xxxxxxxx_x__x__ || (index == 0
                            && element.__x_x_x_xx_x_x_xx_x___x_ != null
                            && element.__x_x_x_xx_x_x_xx_x___x_._x_x___xx_x_x_x__x_x
                                == Decode("%", "§R¡ÝM")
                            && element.__x_x_x_xx_x_x_xx_x___x_._x_xxx___xxxxxx_x_x_xx_x);
                    // ApplyFormatting writes the computed highlight over the character's flag, so
                    // the value read just above is replaced.
                    ApplyFormatting(character, element, _xx_____x__x_x__xx__x_._x_xx__xx_xxxx_xxx_x___x, highlight);
                    result.Add(character);
                }
            }
            return result;
        }


        private bool AddSpecialMarks(List<__xxxxxxxx_xx_xxx_x_x_x_> marks, _x__xxx_xxx_xx____xx___ position, _x_x___x_x____x_xxxxx_x context, Ixlerio._x_xxx__xxx___x_x.____xx___xxxxxx__x_x___x element)
        {
            bool added = false;
            if (position == context._xx___xx_x__x__x_x_x__x) // todo
            {
                __xxxxxxxx_xx_xxx_x_x_x_ todo = new __xxxxxxxx_xx_xxx_x_x_x_(null, false);
                ApplyFormatting(todo, element, _xx_____x__x_x__xx__x_.__xxx_x___x___x__x_x__, false);
                marks.Add(todo);
                added = true;
            }
            if (position == context._x____xxxx_xx_xxx_x___x_) // done
            {
                __xxxxxxxx_xx_xxx_x_x_x_ done = new __xxxxxxxx_xx_xxx_x_x_x_(null, false);
                ApplyFormatting(done, element, _xx_____x__x_x__xx__x_._x___xx____xx_xx_x______, false);
                marks.Add(done);
                added = true;
            }
            if (position == context._xxxxxxx_xx______) // line break
            {
                __xxxxxxxx_xx_xxx_x_x_x_ lineBreak = new __xxxxxxxx_xx_xxx_x_x_x_(null, false);
                ApplyFormatting(lineBreak, element, _xx_____x__x_x__xx__x_._xxxxxxxx_xx__xxxx_____, false);
                marks.Add(lineBreak);
                added = true;
            }

            // Returns true if at least one marker was added.
            return added;
        }


        /// <summary>
        /// True only when the text starts with a space, the analysis has one of two flags, and a
        /// flagged parent's text equals one of three fixed values; in every other case it returns
        /// false.
        /// </summary>
        private bool HasLeadingCellSpace(Ixlerio._x_xxx__xxx___x_x.____xx___xxxxxx__x_x___x element, __xx_x_x_xx_x_x__xx___xx analysis)
        {
            if (!string.IsNullOrEmpty(element._x_x___xx_x_x_x__x_x)
                && element._x_x___xx_x_x_x__x_x[0] == ' ')
            {
                if (analysis.___xxx_x______x___x__x_ || analysis.___xxx____x__x___xx_)
                {
                    return
                        element.__x_x_x_xx_x_x_xx_x___x_ != null
                            && element.__x_x_x_xx_x_x_xx_x___x_._x____x__x_____x_xx____x
                            && (element.__x_x_x_xx_x_x_xx_x___x_._x_x___xx_x_x_x__x_x
                                   == Decode("Ä", "¸ú\u0087³«¬jûR")
                                || element.__x_x_x_xx_x_x_xx_x___x_._x_x___xx_x_x_x__x_x == Decode("è", "")
                                || element.__x_x_x_xx_x_x_xx_x___x_._x_x___xx_x_x_x__x_x
                                      == Decode("S", "áA\u0096¾×e\u0099"));
                }
            }

            return false;
        }

    }
}
