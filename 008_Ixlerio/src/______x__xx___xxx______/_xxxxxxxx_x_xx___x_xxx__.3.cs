/*
 * Turns an inclusive range of numbered lines into one HTML-style string, built up in a single
 * StringBuilder. Each line is fetched, optionally rewritten and classified into a type, alignment
 * and depth, then emitted in one of three ways: as part of a block that a helper handles, as an
 * encoded code line, or as a tagged element whose characters are written group by group alongside
 * the line's tokens. Nesting state is carried from line to line: the previous type, the previous
 * list type, the list depth and the general depth. That state lets wrappers open and close only
 * when it changes, and anything still open is closed after the loop. An optional position object
 * can place up to two markers inside the text, and the private helper pairs an opening bracket
 * token with the token that precedes its matching close.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx;
using Ixlerio.______x_xx____xxx_xx_x_;

namespace Ixlerio.______x__xx___xxx______
{
    public partial class _xxxxxxxx_x_xx___x_xxx__
    {
        ///PUBLIC
        public string __x___x__x__x____xxx_xxx(int ___xxx__x__xxx_x____x_xx, int _x__x__x__x_xxxxxx_x__xx, bool _xxxxx_xx__x_x__x_x_x, _xxxxx__x___xxx_x____x_ _x_x__x_x____x__xxxxxx_, Dictionary<string, string> _x_xxxxx__x____x_____xx_ = null, bool ____x_xx__x__xx_x__x__xx = false)
        {
            // Set once either marker from the optional position object has been written; after the
            // loop, a false value here triggers the static call that is passed the object's text.
            bool __xx__xx__x_x__xxx___ = false;
            // The helper gets this instance and is disposed when the method returns; inside the
            // loop it is asked, per line index, whether that line begins a block it renders.
            using (var _______xx__x_xx__x________ = new __xx_xx__x___x_xxx_xxx__(null, this))
            {
                var __xxx_x___xxxxx___ = new StringBuilder();
                __x__x_xxx____x___xxxx_? listType = null, ___x_xx__x__x_x_x___xx__ = null;
                // Starts as Unknown so the first Code line still counts as a transition and opens
                // the code wrapper.
                __x__x_xxx____x___xxxx_ __x_x_x__x__x_x___x = __x__x_xxx____x___xxxx_.Unknown;
                // The current line's list nesting, taken from the classifier, and kept at 0 for
                // lines that are not list items.
                var _x__xx_x_x_x_x___x_xxx__ = 0;
                var _xxx__xxx___x__x_xxx_ = 0;
                // The general depth reported by the classifier, and beside it the depth currently
                // open in the output.
                var ________x_xxxxxxx_x___ = 0;
                var __xx_x_xxx_x_x___xxx_x = 0;
                // Written by the classifier's out parameter; a block line compares it with Default
                // to decide whether to add an alignment wrapper.
                _xxx_____x_xxxxx___xxx_x _x_x__x__xx_____x____x_ = _xxx_____x_xxxxx___xxx_x.Unknown;
                // Records that an alignment wrapper was written before a block, so that the
                // closing string follows the block's output.
                var ____xx____x_x_____x____ = false;
                for (int _xx_x_xxxx_x___xx__x__x_ = ___xxx__x__xxx_x____x_xx; _xx_x_xxxx_x___xx__x__x_ <= _x__x__x__x_xxxxxx_x__xx; _xx_x_xxxx_x___xx__x__x_ = _xx_x_xxxx_x___xx__x__x_ + 1)
                {
                    string _xxx_x_____x_____xx_xx__x = __x_x__xx_xxxxxxx__xxx(_xx_x_xxxx_x___xx__x__x_);
                    // Only applies when the marker flag is off; the predicate's lines are either
                    // dropped or rewritten with two placeholder replacements.
                    if (!_xxxxx_xx__x_x__x_x_x && _xx_x_x_x_x__x_xxxx_x(_xxx_x_____x_____xx_xx__x))
                    {
                        if (____x_xx__x__xx_x__x__xx) _xxx_x_____x_____xx_xx__x = null;
                        else
                        {
                            _xxx_x_____x_____xx_xx__x = _________x___x_xxxxxx_(_xxx_x_____x_____xx_xx__x, _xx_x_xxxx_x___xx__x__x_);
                            _xxx_x_____x_____xx_xx__x = _xxx_x_____x_____xx_xx__x.Replace(__xx__xx_xxxxx_x_x_x_x__._xx_xxxxxxx_x_x___x_xx, _xxxx_x_xxxxx_____xxxxx_);
                            _xxx_x_____x_____xx_xx__x = _xxx_x_____x_____xx_xx__x.Replace(_xxx_xxxx_xx_______xxxxx("g@", "!m!©\u001E¤"), __xx____x___xx_x__x____x);
                        }
                    }
                    _xxx_x_____x_____xx_xx__x = _xx_x__x_x_____xxx_x_xx_(_xxx_x_____x_____xx_xx__x);
                    // Skipped lines still emit the index marker when the marker flag is on, so
                    // every index in the range gets one.
                    if (_xxx_x_____x_____xx_xx__x == null || __xx__xx_xxxxx_x_x_x_x__.________x_xx____x_____(_xxx_x_____x_____xx_xx__x))
                    {
                        if (_xxxxx_xx__x_x__x_x_x)
                        {
                            __xxx_x___xxxxx___.Append(string.Format("{0}{1}{2}", _xxx_x_x_x__x_xx_x_xxxxx, _xx_x_xxxx_x___xx__x__x_, ____x_xxx_x_x__x_xx__));
                        }
                        ///Do nothing, keep going
                        continue;
                    }
                    bool __x____xxx_xxxx____x_x_x = _xxx_______xx__x_x_xxxxx(_xx_x_xxxx_x___xx__x__x_);
                    if (!__x____xxx_xxxx____x_x_x && _x_xxxxx__x____x_____xx_ != null)
                    {
                        // Replacements run in dictionary enumeration order, each on the output of
                        // the one before. For example, with a→b then b→c, an "a" ends up as "c".
                        foreach (var _xx_x__xx_x_________ in _x_xxxxx__x____x_____xx_)
                        {
                            _xxx_x_____x_____xx_xx__x = _xxx_x_____x_____xx_xx__x.Replace(_xx_x__xx_x_________.Key, _xx_x__xx_x_________.Value);
                        }
                    }
                    var ___x__x_x__x___xx_x_x_ = 0;
                    var __x__xx__xx_x_x____xx_ = 0;
                    var _______x_x___x_xx__x = _______xx__x_xx__x________._xx_x__x_____xx____x___x(_xx_x_xxxx_x___xx__x__x_);
                    // The classifier also fills alignment, depth and two counts through out
                    // parameters; Code lines keep those at their earlier values.
                    __x__x_xxx____x___xxxx_ _x_x__x__x_x_x_x_____x = __x____xxx_xxxx____x_x_x ? __x__x_xxx____x___xxxx_.Code : __xx__xx_xxxxx_x_x_x_x__._xx_xx___x_x__x____xx_(_xxx_x_____x_____xx_xx__x, ___x_x_x__x_xxx_x__(_xx_x_xxxx_x___xx__x__x_), out _x_x__x__xx_____x____x_, out ________x_xxxxxxx_x___, out ___x__x_x__x___xx_x_x_, out __x__xx__xx_x_x____xx_, _xxxxx_x_x___xx__x__x_x);
                    // Tokens for the line, used to count links, match brackets and decide which
                    // tokens are written before each character group.
                    var ____xxxx_x_xx__xxx_x___ = __xx__xx_xxxxx_x_x_x_x__.__xx_xxx___xx____xxx___x(_xxx_x_____x_____xx_xx__x, _x_x__x__x_x_x_x_____x, ________x_xxxxxxx_x___, ___x__x_x__x___xx_x_x_, __x_xx___x_x___xxx_x_, true, true, -1);

                    // The block branch does not update the previous type or the list state, so the
                    // next ordinary line compares against the line before the block.
                    if (_______x_x___x_xx__x != null)
                    {
                        if (_x_x__x__xx_____x____x_ != _xxx_____x_xxxxx___xxx_x.Default)
                        {
                            __xxx_x___xxxxx___.Append(_xxx_xxxx_xx_______xxxxx("", "") + __xx__xx_xxxxx_x_x_x_x__.__xx_x__x_x_x__xx______x(_x_x__x__xx_____x____x_) + _xxx_xxxx_xx_______xxxxx("%REWN)r)?)I\b\u001D\u0017ôâàá§\u0084\u0094", ""));
                            ____xx____x_x_____x____ = true;
                        }
                        _x_x_x_____x_x__x_x_xx_(__xxx_x___xxxxx___, _xxxxx_xx__x_x__x_x_x, _xxx_x_____x_____xx_xx__x, _______x_x___x_xx__x, null);
                        if (____xx____x_x_____x____)
                        {
                            __xxx_x___xxxxx___.Append(_xxx_xxxx_xx_______xxxxx("?%uqi\u0018", ""));
                        }
                        // Jumps to the block's end index; the loop increment then resumes on the
                        // line after it.
                        _xx_x_xxxx_x___xx__x__x_ = _______x_x___x_xx__x.___x__x__x_x_xx______xx_;
                        continue;
                    }

                    ///Close list if depth is different to the previous one
                    if (________x_xxxxxxx_x___ != __xx_x_xxx_x_x___xxx_x)
                    {
                        while (________x_xxxxxxx_x___ < __xx_x_xxx_x_x___xxx_x)
                        {
                            __xxx_x___xxxxx___.Append(_xxx_xxxx_xx_______xxxxx("", "¦÷dÀE\u001F\u001EHÕQ") + ________xxxxx_xx__xxxx);
                            __xx_x_xxx_x_x___xxx_x -= 1;
                        }
                        while (________x_xxxxxxx_x___ > __xx_x_xxx_x_x___xxx_x)
                        {
                            __xxx_x___xxxxx___.Append(_xxx_xxxx_xx_______xxxxx("{,93\0\u0001\0\r\u0010òèª", "") + ________xxxxx_xx__xxxx);
                            __xx_x_xxx_x_x___xxx_x += 1;
                        }
                    }

                    // A non-null list type marks the line as a list item.
                    listType = _x____xx__x_xx_x_xx_xx_(_x_x__x__x_x_x_x_____x);
                    if (listType != null)
                    {
                        _x__xx_x_x_x_x___x_xxx__ = __x__xx__xx_x_x____xx_;
                        __x__xx__xx_x_x____xx_ = 0;
                    }
                    else
                    {
                        _x__xx_x_x_x_x___x_xxx__ = 0;
                    }

                    // On a change of list type, the previous list is closed and the new one
                    // opened; the text is passed when opening.
                    if (listType != ___x_xx__x__x_x_x___xx__)
                    {
                        ///Close previous listType and Set new one
                        if (___x_xx__x__x_x_x___xx__ != null)
                        {
                            __xxx_x___xxxxx___.Append(_xxx_xxxx_xx_______xxxxx("`L", "\u0019\u009DYL4E@&ÈO ¦") + __x_____xxx______x_x_xx_(___x_xx__x__x_x_x___xx__.Value, null) + _xxx_xxxx_xx_______xxxxx("\u0015", "ç0ËG\u0018=£Ä`\u0018ËÀ\")\t") + ________xxxxx_xx__xxxx);
                        }
                        if (listType != null)
                        {
                            __xxx_x___xxxxx___.Append(_xxx_xxxx_xx_______xxxxx("l", "\u0096\u009A/ïæC[dùSÀ") + __x_____xxx______x_x_xx_(listType.Value, _xxx_x_____x_____xx_xx__x) + _xxx_xxxx_xx_______xxxxx("\u0091", "U½k1\u001B\u0095\u0017í") + ________xxxxx_xx__xxxx);
                        }
                    }

                    ///Close previous ul/ol depth
                    if (_x__xx_x_x_x_x___x_xxx__ != _xxx__xxx___x__x_xxx_)
                    {
                        while (_x__xx_x_x_x_x___x_xxx__ < _xxx__xxx___x__x_xxx_)
                        {
                            __xxx_x___xxxxx___.Append(_xxx_xxxx_xx_______xxxxx("\n\u0012", "") + __x_____xxx______x_x_xx_(___x_xx__x__x_x_x___xx__.Value, null) + _xxx_xxxx_xx_______xxxxx("\u007F", "") + ________xxxxx_xx__xxxx);
                            _xxx__xxx___x__x_xxx_ -= 1;
                        }
                        while (_x__xx_x_x_x_x___x_xxx__ > _xxx__xxx___x__x_xxx_)
                        {
                            __xxx_x___xxxxx___.Append(_xxx_xxxx_xx_______xxxxx("5", "cq\u008A©Å¨rÝ\u009D \u00ADÝëÈ")
                                + __x_____xxx______x_x_xx_(listType.Value, _xxx_x_____x_____xx_xx__x) + _xxx_xxxx_xx_______xxxxx("\u0081", "V\u00808°=\u0097Ì`") + ________xxxxx_xx__xxxx);
                            _xxx__xxx___x__x_xxx_ += 1;
                        }
                    }

                    // Saved before the type comparison so the next line sees this line's list
                    // state.
                    ___x_xx__x__x_x_x___xx__ = listType;
                    _xxx__xxx___x__x_xxx_ = _x__xx_x_x_x_x___x_xxx__;
                    ///Close pre tag if mardownType is different than previous one
                    if (__x_x_x__x__x_x___x != _x_x__x__x_x_x_x_____x)
                    {
                        if (_x_x__x__x_x_x_x_____x == __x__x_xxx____x___xxxx_.Code)
                        {
                            __xxx_x___xxxxx___.Append(_xxx_xxxx_xx_______xxxxx("ã\u0082\u0084\u0082Û`fpkl\u001B\u000FWT&,}52\n\u000F\u0018X¡ûÿóñÈÈÚÜ£¬ó÷º\u0082\u0086\u0082\u009D\"9", "\u0084<«s¤"));
                        }
                        if (__x_x_x__x__x_x___x == __x__x_xxx____x___xxxx_.Code)
                        {
                            __xxx_x___xxxxx___.Append(_xxx_xxxx_xx_______xxxxx("-7{O[\n", ""));
                        }
                    }

                    // Code lines get only HTML encoding; no tokens or character groups are
                    // processed.
                    if (_x_x__x__x_x_x_x_____x == __x__x_xxx____x___xxxx_.Code)
                    {
                        ///If it's a code, only the html encode is applied
                        __xxx_x___xxxxx___.Append(_xxx_xxxx_xx_______xxxxx("¼ãçã¢", "") + HttpUtility.HtmlEncode(_xxx_x_____x_____xx_xx__x));
                        if (_xxxxx_xx__x_x__x_x_x)
                        {
                            __xxx_x___xxxxx___.Append(string.Format("{0}{1}{2}", _xxx_x_x_x__x_xx_x_xxxxx, _xx_x_xxxx_x___xx__x__x_, ____x_xxx_x_x__x_xx__));
                        }
                        __xxx_x___xxxxx___.Append(_xxx_xxxx_xx_______xxxxx("ZB\u0010\u0012ô·", ""));
                    }
                    else
                    {
                        // Shared by every group record in this line through its kx field; it
                        // carries the previous group's position from one group to the next.
                        var _xx_x__xxx__x_ = new _xxxxxxxx_x_xx___x_xxx__.ca();

                        var _____xxxx_xx__x___ = _____x__x_x_xx_xx___x___(_x_x__x__x_x_x_x_____x, out var _xxxxxx_x__x_x_xx_x, out var _x__xx_x__xx___x_x_x__);
                        _xxxxxx_x__x_x_xx_x = _xxxxxx_x__x_x_xx_x != null ? _xxx_xxxx_xx_______xxxxx("ªòôþÕÞ\u0089\u0099", "") + _xxxxxx_x__x_x_xx_x + _xxx_xxxx_xx_______xxxxx("\\", "\\#§W\u000C") : "";

                        string attributes;
                        // The extended attribute form is used only when the marker flag is on and
                        // the second out value equals one of two specific strings.
                        if ((_x__xx_x__xx___x_x_x__ == _xxx_xxxx_xx_______xxxxx("ÖÖ®¢", "±¡yåÜ\u0011\u008CÇqu\u0093éÌ¶(É") || _x__xx_x__xx___x_x_x__ == _xxx_xxxx_xx_______xxxxx("¾¾¼°", "xTù\u0004KñGÌoz0")) && _xxxxx_xx__x_x__x_x_x)
                        {
                            var _x_xxxx_x__x_xxxx__x_x = _x__xx_x__xx___x_x_x__ == _xxx_xxxx_xx_______xxxxx("°¤¶¶", "") ? _xxx_xxxx_xx_______xxxxx("", "") : _xxx_xxxx_xx_______xxxxx(">>\n\u001E\u0011", "");
                            attributes = _x__xx_x__xx___x_x_x__ != null ? _xxx_xxxx_xx_______xxxxx("£ÕÝÕÕâª¼¶\u00AD\u0096ÑÑ", "¤2^jIJº|") + _x__xx_x__xx___x_x_x__ + _xxx_xxxx_xx_______xxxxx("qz\u000E\u0006\f\u001A\u0014çà¯»ÓÂÚöÔ¦©ºº°\u009EÅ", "\u0016x,\u0098\tµÞocr") + _x_xxxx_x__x_xxxx__x_x + _xxx_xxxx_xx_______xxxxx("÷ÇÒÏÕqyqy ", "") : "";
                        }
                        else
                        {
                            attributes = _x__xx_x__xx___x_x_x__ != null ? _xxx_xxxx_xx_______xxxxx("Æqyqy>F@RI2um", "SFño<U") + _x__xx_x__xx___x_x_x__ + _xxx_xxxx_xx_______xxxxx(")0'\u001C\u0008]E]-t", "") : "";
                        }

                        string style;
                        // Only Center and Right add a style; every other alignment leaves it
                        // empty.
                        if (_x_x__x__xx_____x____x_ == _xxx_____x_xxxxx___xxx_x.Center)
                            style = _xxx_xxxx_xx_______xxxxx("", "K\u001FXóeâ\u0091&¼ô");
                        else if (_x_x__x__xx_____x____x_ == _xxx_____x_xxxxx___xxx_x.Right)
                            style = _xxx_xxxx_xx_______xxxxx("5}OCVV\u0002d?=<\n\u001DR", "é\u0005HÝ<M");
                        else
                            style = "";
                        __xxx_x___xxxxx___.Append(_xxx_xxxx_xx_______xxxxx("¼", "") + _____xxxx_xx__x___ + style + _xxxxxx_x__x_x_xx_x + _xxx_xxxx_xx_______xxxxx("©", "²ÛBÆúîtiX\u000E"));

                        if (attributes != null)
                            __xxx_x___xxxxx___.Append(attributes);

                        // Repeats the appended piece once per unit of the count that the
                        // classifier wrote into its out variable.
                        for (int _____xx_x__x_x__xx___x = 0; _____xx_x__x_x__xx___x < __x__xx__xx_x_x____xx_; _____xx_x__x_x__xx___x++)
                        {
                            __xxx_x___xxxxx___.Append(_xxx_xxxx_xx_______xxxxx("", ""));
                        }

                        ///Calculate number of links
                        var _xx_xx__xxx_x___xxx = 0;
                        foreach (var _x__xx_x_x_x_x_x___xx___x in ____xxxx_x_xx__xxx_x___)
                        {
                            if (_x__xx_x_x_x_x_x___xx___x._xxx_x___x_x_____x_xxx_x == __xx__x_xxx__x___x_xx._x_x_xxx_x_x_x_x_xxxx_x_ && _x__xx_x_x_x_x_x___xx___x._xx_xx__x__xxxx___xxxxx_)
                            {
                                _xx_xx__xxx_x___xxx += 1;
                            }
                        }
                        bool _x_xx____xx_x__x__x_____x_ = false;
                        if (_xx_xx__xxx_x___xxx > 1)
                        {
                            __xxx_x___xxxxx___.Append(_xxx_xxxx_xx_______xxxxx("", "ª\u00102ê@\"ßHWð"));
                            _x_xx____xx_x__x__x_____x_ = true;
                        }

                        ///Get character groups
                        var ___x_xx____x____xx__xx___ = ____xx_xx__xx_x___xx__xx(_xxx_x_____x_____xx_xx__x, _x_x__x__x_x_x_x_____x, ____xxxx_x_xx__xxx_x___);

                        bool ___x____x___xx___x_x_ = false;
                        // Starting at -1 makes the first group's window, (previous, current],
                        // include position 0.
                        _xx_x__xxx__x_.__x__x__x_x____x_x__xx__ = -1;
                        // True when the last thing written was a plain space; used to alternate
                        // the two kinds of space output.
                        bool _x_xxx_x_xx_xxxx__x = false;
                        for (int _xxxxxxx_x__xx_x_x___ = 0; _xxxxxxx_x__xx_x_x___ < ___x_xx____x____xx__xx___.Count; _xxxxxxx_x__xx_x_x___++)
                        {
                            var _xx_x__xxx__x_xx = new _xxxxxxxx_x_xx___x_xxx__.cb();
                            _xx_x__xxx__x_xx.kx = _xx_x__xxx__x_;
                            var _xx_xx____x_xx_xx_x_xx = ___x_xx____x____xx__xx___[_xxxxxxx_x__xx_x_x___];
                            _xx_x__xxx__x_xx._xxxxx___x__xx__xx_xx_x_ = _xx_xx____x_xx_xx_x_xx.________xxxx_x_x_xxxxx_;
                            if (_x_x__x__x_x_x_x_____x == __x__x_xxx____x___xxxx_.HR)
                            {
                                break;
                            }

                            // Tokens are chosen by the record's ky predicate, which sees both the
                            // shared context and this group's position. ToList takes a snapshot of
                            // the selection before the tokens are written.
                            foreach (var __x_xx_x__x_x_____xxxxx in ____xxxx_x_xx__xxx_x___.Where(_xx_x__xxx__x_xx.ky).ToList())
                            {
                                __xx_x_xx_x_xx__xxxx__x? _x__xx_xxxx____xx_x_xx = null;
                                // For a flagged opening bracket, the helper below supplies the
                                // paired token, which is passed to the token renderer.
                                if (__x_xx_x__x_x_____xxxxx._xxx_x___x_x_____x_xxx_x == __xx__x_xxx__x___x_xx._xx_xx_x______xxx____x__ && __x_xx_x__x_x_____xxxxx._xx_xx__x__xxxx___xxxxx_)
                                {
                                    _x__xx_xxxx____xx_x_xx = __x_xxxx_x_xxxx_x_x__(__x_xx_x__x_x_____xxxxx, ____xxxx_x_xx__xxx_x___);
                                }
                                __xxx_x___xxxxx___.Append(___x_xxxxx_xxxxx_xx_x_x_(__x_xx_x__x_x_____xxxxx, _x__xx_xxxx____xx_x_xx, _xx_x_xxxx_x___xx__x__x_));

                                ///Is a link
                                if (__x_xx_x__x_x_____xxxxx._xxx_x___x_x_____x_xxx_x == __xx__x_xxx__x___x_xx._x_x_xxx_x_x_x_x_xxxx_x_)
                                {
                                    ___x____x___xx___x_x_ = true;
                                }
                            }
                            if (_x_x__x_x____x__xxxxxx_ != null)
                            {
                                // The first marker is written only if the object's first position
                                // is on this line and its column lies in (previous position, this
                                // group's position]. For example, with previous 3 and current 5,
                                // columns 4 and 5 qualify.
                                if (_x_x__x_x____x__xxxxxx_.__x_x_______x_x___x____.__xxx_x_xxx_xxx_x_____xx == _xx_x_xxxx_x___xx__x__x_ && _x_x__x_x____x__xxxxxx_.__x_x_______x_x___x____.__xx____x___x___x_xx_xx > _xx_x__xxx__x_xx.kx.__x__x__x_x____x_x__xx__ && _x_x__x_x____x__xxxxxx_.__x_x_______x_x___x____.__xx____x___x___x_xx_xx <= _xx_x__xxx__x_xx._xxxxx___x__xx__xx_xx_x_
                                )
                                {
                                    __xxx_x___xxxxx___.Append(_x_xx___x___x_x_x__xx___);
                                    __xx__xx__x_x__xxx___ = true;
                                }
                                // The second marker uses the same window test, but only when the
                                // object's flag is set.
                                if (_x_x__x_x____x__xxxxxx_.__x____xxx_xxxx____x_x_x)
                                {
                                    if (_x_x__x_x____x__xxxxxx_._x_x_xx__x___xx_x__xx_.__xxx_x_xxx_xxx_x_____xx == _xx_x_xxxx_x___xx__x__x_ && _x_x__x_x____x__xxxxxx_._x_x_xx__x___xx_x__xx_.__xx____x___x___x_xx_xx > _xx_x__xxx__x_xx.kx.__x__x__x_x____x_x__xx__ && _x_x__x_x____x__xxxxxx_._x_x_xx__x___xx_x__xx_.__xx____x___x___x_xx_xx <= _xx_x__xxx__x_xx._xxxxx___x__xx__xx_xx_x_
                                    )
                                    {
                                        __xxx_x___xxxxx___.Append(_xxxxx____xxxx___xx);
                                        __xx__xx__x_x__xxx___ = true;
                                    }
                                }
                            }
                            // Moves the window forward, so the next group checks only the
                            // positions after this one.
                            _xx_x__xxx__x_xx.kx.__x__x__x_x____x_x__xx__ = _xx_x__xxx__x_xx._xxxxx___x__xx__xx_xx_x_;

                            // A zero character ends the line's output at once.
                            if (_xx_xx____x_xx_xx_x_xx._xxx_x__x_xxxxxxxxxxx___ == 0) break;
                            // A space becomes the special string at the first group, at the
                            // second-to-last group, or right after a plain space; otherwise it
                            // becomes " ". So three inner spaces come out as plain, special,
                            // plain.
                            if (_xx_xx____x_xx_xx_x_xx._xxx_x__x_xxxxxxxxxxx___ == ' ')
                            {
                                if (_xxxxxxx_x__xx_x_x___ == 0 || _xxxxxxx_x__xx_x_x___ == ___x_xx____x____xx__xx___.Count - 2 || _x_xxx_x_xx_xxxx__x)
                                {
                                    __xxx_x___xxxxx___.Append(_xxx_xxxx_xx_______xxxxx("á\u00A0·¯\u0093Ñ", "|9\u007F\u0092:ÙÑÅÑë`¤"));
                                    _x_xxx_x_xx_xxxx__x = false;
                                }
                                else
                                {
                                    __xxx_x___xxxxx___.Append(" ");
                                    _x_xxx_x_xx_xxxx__x = true;
                                }
                            }
                            else
                            {
                                // Characters the predicate accepts for this position are written
                                // unchanged; all others are HTML-encoded.
                                if (__xx__xx_xxxxx_x_x_x_x__.__xx_xxxxxx_x__xxxxx_xxx(__xx__x_xxx__x___x_xx._xx_xxxx_xxxx__xxx__x_x_, _xx_xx____x_xx_xx_x_xx.________xxxx_x_x_xxxxx_, ____xxxx_x_xx__xxx_x___))
                                {
                                    __xxx_x___xxxxx___.Append(_xx_xx____x_xx_xx_x_xx._xxx_x__x_xxxxxxxxxxx___.ToString());
                                }
                                else
                                {
                                    __xxx_x___xxxxx___.Append(HttpUtility.HtmlEncode(_xx_xx____x_xx_xx_x_xx._xxx_x__x_xxxxxxxxxxx___.ToString()));
                                }
                                _x_xxx_x_xx_xxxx__x = false;
                            }
                            ___x____x___xx___x_x_ = true;
                        }
                        if (_x_xx____xx_x__x__x_____x_)
                        {
                            __xxx_x___xxxxx___.Append(_xxx_xxxx_xx_______xxxxx("", "\fFÉ·±nr"));
                        }

                        // A line with no written content gets filler text, so the element is not
                        // left empty.
                        if (!___x____x___xx___x_x_ && _x_x__x__x_x_x_x_____x != __x__x_xxx____x___xxxx_.HR)
                        {
                            __xxx_x___xxxxx___.Append(_xxx_xxxx_xx_______xxxxx("¥ÂÕ\u0081\u008B", "Òñ\u009E6Öz^\u001B2#XU\u0007"));
                        }

                        if (_xxxxx_xx__x_x__x_x_x)
                        {
                            __xxx_x___xxxxx___.Append(string.Format("{0}{1}{2}", _xxx_x_x_x__x_xx_x_xxxxx, _xx_x_xxxx_x___xx__x__x_, ____x_xxx_x_x__x_xx__));
                        }
                        __xxx_x___xxxxx___.Append(_xxx_xxxx_xx_______xxxxx("@¬", "ó\u0080Y®ºÕÔ") + _____xxxx_xx__x___ + _xxx_xxxx_xx_______xxxxx("H", "ìlHÔ¼\u00AD¼\u0099ùIu\u0001\u0094") + ________xxxxx_xx__xxxx);
                    }
                    // Only ordinary and Code lines reach here, so block lines never become the
                    // previous type.
                    __x_x_x__x__x_x___x = _x_x__x__x_x_x_x_____x;
                }
                // Closes whatever is still open after the last line, in the reverse order of
                // opening: the code wrapper, then list depths, then the list, then general depths.
                if (__x_x_x__x__x_x___x == __x__x_xxx____x___xxxx_.Code)
                {
                    __xxx_x___xxxxx___.Append(_xxx_xxxx_xx_______xxxxx("-7{O[\n", ""));
                }
                while (_xxx__xxx___x__x_xxx_ > 0)
                {
                    __xxx_x___xxxxx___.Append(_xxx_xxxx_xx_______xxxxx("\n\u0012", "") + __x_____xxx______x_x_xx_(___x_xx__x__x_x_x___xx__.Value, null) + _xxx_xxxx_xx_______xxxxx("\u007F", "") + ________xxxxx_xx__xxxx);
                    _xxx__xxx___x__x_xxx_ -= 1;
                }
                if (___x_xx__x__x_x_x___xx__ != null)
                {
                    __xxx_x___xxxxx___.Append(_xxx_xxxx_xx_______xxxxx("`L", "\u0019\u009DYL4E@&ÈO ¦") + __x_____xxx______x_x_xx_(___x_xx__x__x_x_x___xx__.Value, null) + _xxx_xxxx_xx_______xxxxx("\u0015", "ç0ËG\u0018=£Ä`\u0018ËÀ\")\t") + ________xxxxx_xx__xxxx);
                }
                while (__xx_x_xxx_x_x___xxx_x > 0)
                {
                    __xxx_x___xxxxx___.Append(_xxx_xxxx_xx_______xxxxx("", "¦÷dÀE\u001F\u001EHÕQ") + ________xxxxx_xx__xxxx);
                    __xx_x_xxx_x_x___xxx_x -= 1;
                }
                // Runs only when a position object was given but neither marker fell within any
                // emitted group.
                if (_x_x__x_x____x__xxxxxx_ != null && __xx__xx__x_x__xxx___ == false)
                {
                    _xx__xx__xx_____x_xx__x_.__xx_xx_xx_x__xxxx__x(__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(_xxx_xxxx_xx_______xxxxx("", "") + string.Format("{0}", _x_x__x_x____x__xxxxxx_), System.Array.Empty<object>()), 2776);
                }
                if (!_xxxxx_xx__x_x__x_x_x)
                {
                    return __xxx_x___xxxxx___.ToString()
                        .Replace(_xxx_xx_x__xxxx_xxxxxxx_, _xxxx_xxxxx__x__x_x_xx__)
                        .Replace(___x_x_x____x_____xx_x__, __xxx_x_x_xxx____xxx__x_)
                        .Replace(_xxxx_xxxxx__x__x_x_xx__, _xxx__x___x_xx_x__xxx__)
                        .Replace(_xxxx_x_xxxxx_____xxxxx_, _xxx_xxxx_xx_______xxxxx("÷°«ÏÙ", "þ/^?Ì}/î\u000EZÛ\u0004"))
                        .Replace(__xx____x___xx_x__x____x, _xxx_xxxx_xx_______xxxxx("\u0092ÆÌ¢¤ñ»³\u0087\u009E\u0087Æ!~pz=\u0018\u0011\u001BH2(>i", "\u0093ê\u0080¯úæ"));
                }
                return __xxx_x___xxxxx___.ToString();
            }
        }
        //========= PRIVATE METHODS =========
        private __xx_x_xx_x_xx__xxxx__x? __x_xxxx_x_xxxx_x_x__(__xx_x_xx_x_xx__xxxx__x ___x__xxxx______xx__xx_, List<__xx_x_xx_x_xx__xxxx__x> _x_xx_x_xxxx__x_x_xxxxxx)
        {
            // Finds the closing bracket that matches the target opening bracket, then returns the
            // nearest flagged token of another kind that comes before that closing bracket.
            __xx_x_xx_x_xx__xxxx__x? __xx_x___xxxxx_x_x = null;
            int _x_x__x_x_xx_xxx_x___x = 0;
            // The nesting level at which the target opened; -1 until the target is seen.
            var _x_xx__x_xx__x__x_x = -1;
            // Flagged bracket tokens raise the level and unflagged ones lower it. For example,
            // with open, open (target at level 2), close, close, the first close drops the level
            // to 1, which is below 2, so it is the match.
            for (int _xx_x_xxxx_x___xx__x__x_ = 0; _xx_x_xxxx_x___xx__x__x_ < _x_xx_x_xxxx__x_x_xxxxxx.Count; _xx_x_xxxx_x___xx__x__x_++)
            {
                var __xx_xxxx_xxx_x___x = _x_xx_x_xxxx__x_x_xxxxxx[_xx_x_xxxx_x___xx__x__x_];

                // Track opening brackets
                if (__xx_xxxx_xxx_x___x._xxx_x___x_x_____x_xxx_x == __xx__x_xxx__x___x_xx._xx_xx_x______xxx____x__)
                {
                    if (__xx_xxxx_xxx_x___x._xx_xx__x__xxxx___xxxxx_)
                    {
                        _x_x__x_x_xx_xxx_x___x++;
                        // Check if this is our target
                        if (__xx_xxxx_xxx_x___x.Equals(___x__xxxx______xx__xx_))
                        {
                            _x_xx__x_xx__x__x_x = _x_x__x_x_xx_xxx_x___x;
                        }
                    }
                    else
                    {
                        // Closing bracket - decrement first
                        _x_x__x_x_xx_xxx_x___x--;
                        // If our target was opened and we've closed down to the target's level, this is its match
                        if ((_x_x__x_x_xx_xxx_x___x) < _x_xx__x_xx__x__x_x)
                        {
                            __xx_x___xxxxx_x_x = __xx_xxxx_xxx_x___x;
                            break;
                        }
                    }
                }
            }

            // Throws when no closing bracket brings the level below the target's level, for
            // example when the target never closes.
            if (!__xx_x___xxxxx_x_x.HasValue)
                throw new Exception(_xxx_xxxx_xx_______xxxxx("", "Ù¬X\u0083=âa"));

            // Scans backwards from just before the matching close, so the nearest qualifying token
            // wins, even one before the target opening bracket.
            for (int __x____x_xx_x___x_xxx___x = _x_xx_x_xxxx__x_x_xxxxxx.IndexOf(__xx_x___xxxxx_x_x.Value) - 1; __x____x_xx_x___x_xxx___x >= 0; __x____x_xx_x___x_xxx___x--)
            {
                if (_x_xx_x_xxxx__x_x_xxxxxx[__x____x_xx_x___x_xxx___x]._xxx_x___x_x_____x_xxx_x == __xx__x_xxx__x___x_xx._xx_x__xx_x__xx__x__x_x_
                    && _x_xx_x_xxxx__x_x_xxxxxx[__x____x_xx_x___x_xxx___x]._xx_xx__x__xxxx___xxxxx_)
                {
                    return _x_xx_x_xxxx__x_x_xxxxxx[__x____x_xx_x___x_xxx___x];
                }
            }

            // Throws if no flagged token of that kind comes before the closing bracket.
            throw new Exception(_xxx_xxxx_xx_______xxxxx("", "d°ú\u0096\u0092a"));
        }
    }
}
