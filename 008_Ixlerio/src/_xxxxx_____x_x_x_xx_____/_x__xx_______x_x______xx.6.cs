using NLog;
using System;

using System.Collections.Generic;
using System.Text.RegularExpressions;

using HtmlAgilityPack;


namespace Ixlerio._xxxxx_____x_x_x_xx_____ {
    public partial class _x__xx_______x_x______xx {
        /// <summary>
        /// Runs once before any static member is used; every string here goes through the XOR
        /// helper, so the literals are kept in encoded form.
        /// </summary>
        static _x__xx_______x_x______xx() {
            // The logger name is decoded first and then handed to the logger factory member.
            _xx_xx__x___x_x_____xxx_ =
                WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___._x___xxxx_x_____xxx.GetLogger(__xxxxx_x__x_x__x_x_xx_("æÑÁ£ç\u009D¸º\u0080\u0080Ý¾mjez{KX", "6ë¸Òw\u0083ö\u008F"));
            _x_xxx_xx__xx_x_x____x_ =
                __xxxxx_x__x_x__x_x_xx_(".S÷åò·Â", "\u001F\u008BÓöh\u00A04ªe°");
            _x_xxxxx___xx___x___x___ =
                __xxxxx_x__x_x__x_x_xx_("", "");
            ___xx_xx_xxx_xx___x__x_ =
                __xxxxx_x__x_x__x_x_xx_("", "$Ì\u00AD4IJ\u0095á|");
            ___xxx_x_xxxx_xxxxxxx =
                __xxxxx_x__x_x__x_x_xx_("\u0094%13FRY]BFiz/", "m\u008C½F¹\u009E~æ>");
            // Assigned null explicitly, so readers of this field must cope with null.
            ____xx___xx_xxxxxx_x__x = null;
            _xxxx__xx_xxx__xx____xxx =
                __xxxxx_x__x_x__x_x_xx_("N", "Uë8Ê.þ\u008DCA>");
            // Guid.Empty.ToString() uses the 36-character hyphenated format, so this value is 1 +
            // 36 = 37.
            __xxxx__________xxxxxxx_ =
                1 + Guid.Empty.ToString().Length;
            __xx_x__xx_x_x___xx =
                __xxxxx_x__x_x__x_x_xx_("\u0018", "\u0018t\u008A#`ÆõT±Ý");
            _x_x_xxxx__x__xxx__xxx_ =
                __xxxxx_x__x_x__x_x_xx_("KP\u000Còôøþ\u009F\u008BÖØÐ±á\u00A0³\u009B\u008DÕÂÍ .: ", "");
            __x_xx______xxxx___ =
                __xxxxx_x__x_x__x_x_xx_("¶âèþÈ\u008DÝßÿë»²¤\u0084Á\u0090\u008Fpz\u007Fe3DBPR.:mhaK\u0018\u0002\u0018î¹", "ÏP\u009EË8÷\u000B\"w\u0015");
            __xxxx_x___x_______ =
                __xxxxx_x__x_x__x_x_xx_("", "");
            __x__x_x__x_x_xxx____x =
                __xxxxx_x__x_x__x_x_xx_("#U]UUb 4j|\u000E\t\t\u001B¬äæøøÊÞß\u0094", " ÎÐ_L\u0006º");
            _xx_x__xxx_x__xxxxx__x__ =
                __xxxxx_x__x_x__x_x_xx_("¯ª§\u008DÚÀÖÐû", "");
            _xx_xx___xxxxxx_____xx =
                __xxxxx_x__x_x__x_x_xx_("", "");
            ___xx_x__x_xx__x__xx_xx =
                __xxxxx_x__x_x__x_x_xx_("/#C\u0011Q#1ÆÓÚÔåíáâ\u009C¼êª¤", "");
            _xxx_xx_xx___xxx_xx__x_ =
                __xxxxx_x__x_x__x_x_xx_("", "+D\u00A0¶¶4ðVZ");
            // Must stay after the assignment of its pattern field above; moved earlier, the regex
            // would be built from an unset field. Compiled trades a slower start for faster
            // matching.
            _x_____xx__x__xxxx__xxx =
                new Regex(_xxx_xx_xx___xxx_xx__x_, RegexOptions.Compiled);
        }

        /// <summary>
        /// Returns one block type for the lines from start to end and sets format to their shared
        /// format, or Unknown where they disagree. An empty range, with the start line past the end
        /// line, yields Normal with format Default.
        /// </summary>
        public __x__xxxxx___x___xxx_xx_ ___x__xx_____x_____xx__(__xxx__xx______x_____ start, __xxx__xx______x_____ end, out _xxx_xx_xxxx_xxx_xxxx_x format, bool viaOrganizer = false) {
            if (viaOrganizer) {
                int lineEnd;
                string lineText;
                // In organizer mode only the text at start is used; the end position plays no
                // part.
                string text = _x_x__xxxx_x_xxxxx_xxx_x(start, true, out lineEnd, out lineText);
                __x__xxxxx___x___xxx_xx_ organizerType = __x__xxxxx___x___xxx_xx_.Unknown;
                _xxx_xx_xxxx_xxx_xxxx_x organizerFormat = _xxx_xx_xxxx_xxx_xxxx_x.Unknown;
                // The callback runs the same classification on the organizer's own start and end
                // positions and passes viaOrganizer through unchanged. Each invocation overwrites
                // the captured type and format, so the values from the last call win. If the
                // callback never runs, both stay Unknown.
                __x_xx_x__x_xx____x___.__x__xxx__xx___x_____x_x(text, false, delegate (Ixlerio.IIxlerioOrganizer organizer) {
                    organizerType = organizer.__xxx_x_____xx__xx___x_.___x__xx_____x_____xx__(organizer.___xxxx_x_x___x___xx.___xxxxxx___x___xx__x_x_, organizer.___xxxx_x_x___x___xx.__x_x_xxx_x_xxx__x_x_, out organizerFormat, viaOrganizer);
                });
                format = organizerFormat;
                return organizerType;
            } else {
                // Only the line index of start is used; its column is ignored here.
                int lineIndex = start.___xxxxxxxx__xx__xx__x__;
                __x__xxxxx___x___xxx_xx_ resultType = __x__xxxxx___x___xxx_xx_.Normal;
                bool hasType = false;
                bool hasFormat = false;
                format = _xxx_xx_xxxx_xxx_xxxx_x.Unknown;
                while (lineIndex <= end.___xxxxxxxx__xx__xx__x__) {
                    // A line accepted by this predicate counts as Code with Default format. It
                    // ends the whole classification as Unknown if an earlier line produced a
                    // different type.
                    if (_x____xxxx__xxx_x_x_x_(lineIndex) && !viaOrganizer) {
                        __x__xxxxx___x___xxx_xx_ codeType = __x__xxxxx___x___xxx_xx_.Code;
                        format = _xxx_xx_xxxx_xxx_xxxx_x.Default;
                        hasFormat = true;
                        if (hasType && codeType != resultType) {
                            return __x__xxxxx___x___xxx_xx_.Unknown;
                        }
                        resultType = codeType;
                        hasType = true;
                        lineIndex++;
                    } else if (_xxx_x__x__x______x_xx_(lineIndex) && !viaOrganizer) {
                        int blockStart;
                        int blockEnd;
                        int blockOffset;
                        string blockText;
                        Ixlerio._x_xx_x____x_x_x_xx__xx._x_xx_xxxxx_x___xxx_x___._____x__x_x_x___xxx_xx_x(this, lineIndex, out blockStart, out blockEnd, out blockOffset);
                        _________x_xx_xx_x____x_._x_____x_xx__xxxx_xxxx_(_xx_____xxx_x_x_x_x____x(lineIndex), false);
                        // The format from the block's start line replaces any format seen so far
                        // rather than being merged with it.
                        _xxx_xx_xxxx_xxx_xxxx_x blockFormat = _________x_xx_xx_x____x_.__x___xxx_x___xxxx_x_x__(_xx_____xxx_x_x_x_x____x(blockStart), out blockText);
                        __x__xxxxx___x___xxx_xx_ blockType = __x__xxxxx___x___xxx_xx_.Normal;
                        format = blockFormat;
                        hasFormat = true;
                        if (hasType && blockType != resultType) {
                            return __x__xxxxx___x___xxx_xx_.Unknown;
                        }
                        resultType = blockType;
                        hasType = true;
                        lineIndex++;
                    } else {
                        int nextLine;
                        // Reads a group of lines beginning at lineIndex. Only the first line of
                        // the group decides the type and format.
                        List<string> lines = _xx_x__x__x_________xxx(lineIndex, out nextLine);
                        string firstLine = lines[0];
                        // lineIndex is moved here, before the classifier call, so the predicate
                        // passed into it tests the following line rather than this one.
                        lineIndex = nextLine;
                        // An empty first line leaves both type and format as they were.
                        if (firstLine.Length > 0) {
                            _xxx_xx_xxxx_xxx_xxxx_x lineFormat;
                            int markerStart;
                            int markerEnd;
                            int level;
                            __x__xxxxx___x___xxx_xx_ lineType = _________x_xx_xx_x____x_.__x__x__x_____x___x_x_(firstLine, _xxx_x__x__x______x_xx_(lineIndex), out lineFormat, out markerStart, out markerEnd, out level, new Func<__x__xxxxx___x___xxx_xx_, _xxx_xx_xxxx_xxx_xxxx_x>(__xx___x___x___x__x_____));
                            // The first line seen sets the format. Any later line with a different
                            // format turns it into Unknown, and it stays Unknown because no real
                            // format equals Unknown.
                            if (!hasFormat) {
                                format = lineFormat;
                            } else if (lineFormat != format) {
                                format = _xxx_xx_xxxx_xxx_xxxx_x.Unknown;
                            }
                            hasFormat = true;
                            // Once a type is set, lines of other kinds never change or invalidate
                            // it. The exception is two different bullet kinds, which combine to
                            // BulletTodo. For example, BulletDone then BulletTodo gives
                            // BulletTodo, while Normal then BulletTodo stays Normal.
                            if (hasType) {
                                if (lineType != resultType && (lineType == __x__xxxxx___x___xxx_xx_.BulletTodo || lineType == __x__xxxxx___x___xxx_xx_.BulletDone) && (resultType == __x__xxxxx___x___xxx_xx_.BulletTodo || resultType == __x__xxxxx___x___xxx_xx_.BulletDone)) {
                                    resultType = __x__xxxxx___x___xxx_xx_.BulletTodo;
                                }
                            } else {
                                resultType = lineType;
                            }
                            hasType = true;
                            hasFormat = true;
                        }
                        // The index moves past the group by the number of lines returned, counted
                        // from the next-line position reported above.
                        lineIndex += lines.Count;
                    }
                }
                // Reached only when every line was empty, or none was examined, so the format
                // falls back to Default.
                if (!hasFormat) {
                    format = _xxx_xx_xxxx_xxx_xxxx_x.Default;
                }
                return resultType;
            }
        }

        /// <summary>
        /// Stores the text on the item found by id, then rewrites the item's last line so the
        /// stored text appears there straight away.
        /// </summary>
        public void __xxx__xx__x_xx_xx_xxxxx(Guid itemId, string text) {
            ____x_x_x_x__x_xx____x[itemId].__x_x_xxxx_xxx_x_xxxxx_x = text;
            ____xxxxxx_x_x_x_xxx_x(itemId);
        }

        /// <summary>
        /// Returns the text last stored for the item, which starts as an empty string for new
        /// items.
        /// </summary>
        public string ____x_x_xx__xx_x___x_x(Guid itemId) {
            return ____x_x_x_x__x_xx____x[itemId].__x_x_xxxx_xxx_x_xxxxx_x;
        }

        /// <summary>
        /// Holds the lock for the whole read-modify-write of the item's last line, so two updates
        /// cannot interleave on the same line.
        /// </summary>
        private void ____xxxxxx_x_x_x_xxx_x(Guid itemId) {
            lock (_xxxxx____x_xxxxx____x_) {
                __xxx__xx______x_____ itemStart, itemEnd;
                ___xxxxxx_x_xxxx_xxx_xx_(itemId, false, out itemStart, out itemEnd);
                string lastLine = _xx_____xxx_x_x_x_x____x(itemEnd.___xxxxxxxx__xx__xx__x__);
                lastLine = __xxx_x__x_xx_x____xx_x(lastLine);
                if (!string.IsNullOrEmpty(____x_x_x_x__x_xx____x[itemId].__x_x_xxxx_xxx_x_xxxxx_x)) {
                    // Two substitutions are applied to the stored text before it is placed on the
                    // line.
                    string extraText = ____x_x_x_x__x_xx____x[itemId].__x_x_xxxx_xxx_x_xxxxx_x.Replace(__xxxxx_x__x_x__x_x_xx_("\u0084", ""), __xxxxx_x__x_x__x_x_xx_("T", "DSG\u0095`©½f\u0099"));
                    extraText = extraText.Replace(__xxxxx_x__x_x__x_x_xx_("Ó", ""), "");
                    lastLine = string.Format("{0}{1}{2}{3}", lastLine, '\uF406', extraText, '\uF406');
                    // The line is written back only when the item has text.
                    __xxx_xx__x___x__x__x_x(itemEnd.___xxxxxxxx__xx__xx__x__, lastLine);
                }
                // The change on the last line is always recorded with a fresh undo group, whether
                // or not the line text was rewritten.
                __x_x__x__xx__________x_(itemEnd.___xxxxxxxx__xx__xx__x__, __xx_x___xxxxxxxxxxx___._xxxxxxx_xx____x__xxx__, new _xx__xx_x__x__xx_xx___xx(new _____xx__xx_xx__xx_x__x_()));
            }
        }

        private string _x___xx__xx_x__xx___x_x_(string text) {
            if (text == null || WelreLio._x__x_xx___x___xxx__xxx_.____x_x_xx_xxx_x_x_xx.Contains(text, '\uF403') || WelreLio._x__x_xx___x___xxx__xxx_.____x_x_xx_xxx_x_x_xx.Contains(text, '\uF405')) {
                return null;
            }
            text = __xxx_x__x_xx_x____xx_x(text);
            text = _x________xxx_xxxx_xxxxx._xxx_xxx___x_xx_xxx_xxx(text);
            return text;
        }

        private string __xxx_x__x_xx_x____xx_x(string text) {
            int markerIndex = text.IndexOf('\uF406');
            if (markerIndex != -1) {
                text = text.Remove(markerIndex);
            }
            return text;
        }

        /// <summary>
        /// Maps the line to the id of the item that contains it, then returns a flag stored on that
        /// item.
        /// </summary>
        internal bool ____xxxx____x_x______(int lineIndex) {
            Guid itemId = ___x_x_x______xxx__xxx_(lineIndex);
            return ____x_x_x_x__x_xx____x[itemId].___x__xx___xx_xxxx__x;
        }

        /// <summary>
        /// Sets attribute group/name/value on the text from start to end. Multi-line ranges are
        /// split into one nested call per line, all under one undo label. A single-line range is
        /// first wrapped in the opener and closer tokens when it covers only part of its line.
        /// </summary>
        internal void ____x___x___x_x___xx(__xxx__xx______x_____ start, __xxx__xx______x_____ end, string group, string name, string value, _xx__xx_x__x__xx_xx___xx undoGroup, bool isNested = false) {
            bool firstFlag, secondFlag;

            if (start.___xxxxxxxx__xx__xx__x__ < end.___xxxxxxxx__xx__xx__x__) {
                ____xxx________x___xxxxx(undoGroup, __xxxxx_x__x_x__x_x_xx_("ÖîÕÀÊûµ¼½¿¿\u0091\u009F\u0097\u00ADnZnxzA", ""), false);
                ____x___x___x_x___xx(start, new __xxx__xx______x_____(start.___xxxxxxxx__xx__xx__x__, _xx_____xxx_x_x_x_x____x(start.___xxxxxxxx__xx__xx__x__).Length), group, name, value, undoGroup, true);
                for (int line = start.___xxxxxxxx__xx__xx__x__ + 1; line <= end.___xxxxxxxx__xx__xx__x__ - 1; line++) {
                    ____x___x___x_x___xx(new __xxx__xx______x_____(line, 0), new __xxx__xx______x_____(line, _xx_____xxx_x_x_x_x____x(line).Length), group, name, value, undoGroup, true);
                }
                ____x___x___x_x___xx(new __xxx__xx______x_____(end.___xxxxxxxx__xx__xx__x__, 0), end, group, name, value, undoGroup, true);
                _xx_x_x__x_x__x___x__xx(undoGroup, __xxxxx_x__x_x__x_x_xx_("5\u000BòåéÖêÑÞÚØ´¼ª\u0082²¶\u008A\u009C\u009Ed", "\u0013xâ\u0006"));
            } else {
                // Nested calls skip empty pieces, such as a range ending at column 0 of its last
                // line. A top-level empty range is handled below by widening it to the whole line.
                if (isNested && start == end) {
                    return;
                }
                string lineText = _xx_____xxx_x_x_x_x____x(start.___xxxxxxxx__xx__xx__x__);
                if (WelreLio._x__x_xx___x___xxx__xxx_.____x_x_xx_xxx_x_x_xx.Contains(lineText, '\uF408')) {
                    return;
                }
                ____xxx________x___xxxxx(undoGroup, __xxxxx_x__x_x__x_x_xx_("", "¨Ö9\u00A0Å"), false);
                // Only a top-level call reaches here with start equal to end. It then acts on the
                // whole line, which means no wrapping.
                if (start == end) {
                    start = new __xxx__xx______x_____(start.___xxxxxxxx__xx__xx__x__, 0);
                    end = new __xxx__xx______x_____(start.___xxxxxxxx__xx__xx__x__, lineText.Length);
                }
                // Wrapping is needed only when the range covers part of the line, meaning it
                // starts after column 0 or ends before the line's end.
                bool wrapRange = start != end && (start.___x_x___xx_x_xxxxxx__x_ != 0 || !(end.___x_x___xx_x_xxxxxx__x_ == lineText.Length));
                if (wrapRange) {
                    MatchCollection matches = _________x_xx_xx_x____x_.___xx__xxx_xx_x__x_xx__x.Matches(lineText);
                    bool changed = true;
                    // Each pass pulls start back over a regex match that ends exactly at it and
                    // pushes end out over a match that starts exactly at it. The passes repeat
                    // until nothing moves, so runs of adjacent matches are all absorbed. The
                    // matches are computed once, which holds because the line is not edited during
                    // the loop.
                    while (changed) {
                        changed = false;
                        foreach (Match match in matches) {
                            if (match.Index + match.Length == start.___x_x___xx_x_xxxxxx__x_) {
                                start = new __xxx__xx______x_____(start.___xxxxxxxx__xx__xx__x__, match.Index);
                                changed = true;
                            }
                            if (match.Index == end.___x_x___xx_x_xxxxxx__x_) {
                                end = new __xxx__xx______x_____(end.___xxxxxxxx__xx__xx__x__, match.Index + match.Length);
                                changed = true;
                            }
                        }
                    }
                    // Probes for the opener at start and at one and two characters before it; the
                    // next line probes for the closer in the same way around end.
                    bool openerAtStart = _________x_xx_xx_x____x_._x_x___x_xxxx___x_x_x__x(lineText, _________x_xx_xx_x____x_.__xxx__xx_xxxxx_x__xxx, start.___x_x___xx_x_xxxxxx__x_) || _________x_xx_xx_x____x_._x_x___x_xxxx___x_x_x__x(lineText, _________x_xx_xx_x____x_.__xxx__xx_xxxxx_x__xxx, start.___x_x___xx_x_xxxxxx__x_ - 1) || _________x_xx_xx_x____x_._x_x___x_xxxx___x_x_x__x(lineText, _________x_xx_xx_x____x_.__xxx__xx_xxxxx_x__xxx, start.___x_x___xx_x_xxxxxx__x_ - 2);
                    bool closerAtEnd = _________x_xx_xx_x____x_._x_x___x_xxxx___x_x_x__x(lineText, _________x_xx_xx_x____x_.__xx__x__xx__xx_xxx____x, end.___x_x___xx_x_xxxxxx__x_) || _________x_xx_xx_x____x_._x_x___x_xxxx___x_x_x__x(lineText, _________x_xx_xx_x____x_.__xx__x__xx__xx_xxx____x, end.___x_x___xx_x_xxxxxx__x_ - 1) || _________x_xx_xx_x____x_._x_x___x_xxxx___x_x_x__x(lineText, _________x_xx_xx_x____x_.__xx__x__xx__xx_xxx____x, end.___x_x___xx_x_xxxxxx__x_ - 2);
                    // When an opener already sits at the start and a closer at the end, the range
                    // is treated as already wrapped and nothing is inserted.
                    if (openerAtStart & closerAtEnd) {
                        wrapRange = false;
                    }
                }
                {
                    if (wrapRange) {
                        // Inserts the opener at start. End is shifted by that insertion before
                        // start is, because both shifts are measured from the original start
                        // position.
                        _x___x_x____x____x_xx___(start, _________x_xx_xx_x____x_.__xxx__xx_xxxxx_x__xxx, undoGroup, out firstFlag, out secondFlag, false);
                        end = end._xx_xxx_x____xx__x_xxx_x(start, _________x_xx_xx_x____x_.__xxx__xx_xxxxx_x__xxx);
                        start = start._xx_xxx_x____xx__x_xxx_x(start, _________x_xx_xx_x____x_.__xxx__xx_xxxxx_x__xxx);
                        // The closer goes at the end position after that shift, so it lands after
                        // the same characters as before.
                        _x___x_x____x____x_xx___(end, _________x_xx_xx_x____x_.__xx__x__xx__xx_xxx____x, undoGroup, out secondFlag, out firstFlag, false);
                    }
                    // The line is read again because the inserts above changed its text.
                    lineText = _xx_____xxx_x_x_x_x____x(start.___xxxxxxxx__xx__xx__x__);
                    int attributesOffset;
                    int attributesLength;
                    _x_xxx_xx_____x____xxx_ attributes = _________x_xx_xx_x____x_.__x__xxx___x_xx_x_x_xxxx(lineText.Substring(start.___x_x___xx_x_xxxxxx__x_, end.___x_x___xx_x_xxxxxx__x_ - start.___x_x___xx_x_xxxxxx__x_), out attributesOffset, out attributesLength);
                    if (attributes == null) {
                        attributes = new _x_xxx_xx_____x____xxx_();
                    } else {
                        _x_xxx_xx_____x____xxx_ nextAttributes = attributes;
                        // Every attributes block found inside the range is deleted from the line,
                        // and end shrinks by each deleted length. Only the object from the first
                        // parse is kept and updated. Parsing repeats until no further block is
                        // found.
                        while (nextAttributes != null) {
                            __xxx__xx______x_____ attributesStart = __xxx__xx______x_____.______xxxxx_x__xx____x__(start, attributesOffset);
                            _xxxx_x____x_x_xxxx__xx_(attributesStart, attributesLength, undoGroup, out firstFlag);
                            end = end.__xxxx_x_xxxx___x_xxxx(attributesStart, attributesLength);
                            lineText = _xx_____xxx_x_x_x_x____x(start.___xxxxxxxx__xx__xx__x__);
                            nextAttributes = _________x_xx_xx_x____x_.__x__xxx___x_xx_x_x_xxxx(lineText.Substring(start.___x_x___xx_x_xxxxxx__x_, end.___x_x___xx_x_xxxxxx__x_ - start.___x_x___xx_x_xxxxxx__x_), out attributesOffset, out attributesLength);
                        }
                    }
                    // The attribute is set on the kept or new object. Its text form is inserted at
                    // the range end only if it is non-empty.
                    attributes.__xxx______xx_x__x__xx_(group, name, value);
                    string attributesText = attributes.ToString();
                    if (attributesText.Length != 0) {
                        _x___x_x____x____x_xx___(end, attributesText, undoGroup, out firstFlag, out secondFlag, false);
                    }
                    _xx_x_x__x_x__x___x__xx(undoGroup, __xxxxx_x__x_x__x_x_xx_("3\tðë÷Ôè×ØØÚÊ²¨\u0080´°\u0088\u009E\u0090\u009B4", ""));
                }
            }
        }

        /// <summary>
        /// The seed is the sum of the key's first four characters, held in a 16-bit char. Each
        /// character is XORed with (seed + 7 × index) mod 255, since % binds tighter than ^.
        /// Running the output through again with the same key gives back the input, and an empty
        /// text gives an empty string.
        /// </summary>
        private static string __xxxxx_x__x_x__x_x_xx_(string text, string key) {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int index = 0; index < chars.Length; index++) {
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Immutable pair of a character and an integer position. Its constructor is internal, so
        /// only code in this assembly can create one.
        /// </summary>
        public struct _xxx_x____x___xxxx_xx {
            public readonly int _x__xx__xxx__xx_x_x__x_;
            public readonly char __xx_____x_x_x___x_xx_x;
            internal _xxx_x____x___xxxx_xx(char character, int position) {
                __xx_____x_x_x___x_xx_x = character;
                _x__xx__xxx__xx_x_x__x_ = position;
            }
        }

        /// <summary>
        /// Per-item record. New items start with an empty stored text, so they add no suffix to
        /// their line. The line index is set from the constructor argument, and the three boolean
        /// fields start as true.
        /// </summary>
        private class __xx_x_x__x___x_____x__ {
            public readonly System.Guid _x_x_____xxxx_x_x_x_xx_x;
            public bool _xxxx_x__xx__x_x_x___x__;
            public string _xx__xxxx_xx___xx_x_xx_x;
            public int ____x_x_xxx__x_xx_x_x_xx;
            public int _xxx_xxx_xxx_xxxx__x__x;
            public string __x_x_xxxx_xxx_x_xxxxx_x;
            public int _x___xx_xx_xx___xx_x_;
            public double ___xx__x_xx_x_xx__xxxx_x;
            public bool ___x__xx___xx_xxxx__x;
            public bool __x_x__x_xxxx_x_____xx_;
            public bool __xxx_xxxxx_x_xx_x_xx_xx;
            public __xx_x_x__x___x_____x__(int lineIndex, System.Nullable<System.Guid> id) {
                // Keeps a supplied id, which lets existing items be rebuilt with the same id;
                // otherwise it generates a new one.
                _x_x_____xxxx_x_x_x_xx_x = id.HasValue ? id.Value : System.Guid.NewGuid();
                _xxxx_x__xx__x_x_x___x__ = false;
                _xx__xxxx_xx___xx_x_xx_x = "";
                _xxx_xxx_xxx_xxxx__x__x = 0;
                ____x_x_xxx__x_xx_x_x_xx = 0;
                __x_x_xxxx_xxx_x_xxxxx_x = "";
                _x___xx_xx_xx___xx_x_ = lineIndex;
                ___xx__x_xx_x_xx__xxxx_x = 0d;
                ___x__xx___xx_xxxx__x = true;
                __x_x__x_xxxx_x_____xx_ = true;
                __xxx_xxxxx_x_xx_x_xx_xx = true;
            }
        }

        /// <summary>
        /// Describes a span by kind, start index and length. Its fourth field always starts at the
        /// same fixed value of its enum.
        /// </summary>
        private class _______x_xxx___xx_xxx_ {
            public _x__xx_______x_x______xx._x__x_x______x_x__x_xx_ _x_x______x____xx_______;
            public int ___xx____xx_xx___xxx_x;
            public int _x_______x_xx_x_xx__x__x;
            public _x__xx_______x_x______xx.__x_x_x___xxx____x__xx _x_x_x_xxxxxx__x_x__x_;
            public _______x_xxx___xx_xxx_(_x__xx_______x_x______xx._x__x_x______x_x__x_xx_ kind, int startIndex, int length) {
                _x_x______x____xx_______ = kind;
                ___xx____xx_xx___xxx_x = startIndex;
                _x_______x_xx_x_xx__x__x = length;
                _x_x_x_xxxxxx__x_x__x_ = _x__xx_______x_x______xx.__x_x_x___xxx____x__xx._xxxx_x____xx_x__xx_xx__;
            }
        }
        /// <summary>
        /// Immutable record of one edit: an action, a line and offset, two flags, a change kind and
        /// the undo group it belongs to. Every field is set once from the constructor arguments.
        /// </summary>
        private class ___xxxxxxxxx_xxxxxxxxxx_ {
            public readonly _x__xx_______x_x______xx.__x__x_xx___x_xx__x_x_x _xxx___x_xxxxx_x_xx___x_;
            public readonly int _xx_x_x_xxx_x_xx___xx_xx;
            public readonly int _x___x_x___x____xx;
            public readonly bool __xx_______xx__x_x__xx__;
            public readonly bool ____x____x___xx_____x_x_;
            public readonly __xx_x___xxxxxxxxxxx___ ____x_____xxx_x_xx____;
            public readonly _xx__xx_x__x__xx_xx___xx _xxxxx____x__x__xx____x_;
            public ___xxxxxxxxx_xxxxxxxxxx_(_x__xx_______x_x______xx.__x__x_xx___x_xx__x_x_x action, int lineIndex, int offset, bool firstFlag, bool secondFlag, __xx_x___xxxxxxxxxxx___ changeKind, _xx__xx_x__x__xx_xx___xx undoGroup) {
                _xxx___x_xxxxx_x_xx___x_ = action;
                _xx_x_x_xxx_x_xx___xx_xx = lineIndex;
                _x___x_x___x____xx = offset;
                __xx_______xx__x_x__xx__ = firstFlag;
                ____x____x___xx_____x_x_ = secondFlag;
                ____x_____xxx_x_xx____ = changeKind;
                _xxxxx____x__x__xx____x_ = undoGroup;
            }
        }
        private partial class _x_x___xx__x_xxxxxxxx__ {
            public _x__xx_______x_x______xx._x_xxxxx_x__x______xx_x _x___xx__xx__x_____x_x_;
            public int ______xx___xxx__x__xxx__;
            public int ____xx_xx__x_x__xx__x_x;
        }
    }
}
