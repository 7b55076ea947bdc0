/*
 * Takes text or a list of items given to this sheet, reshapes them and submits the result through
 * one send method. The public text entry runs in stages. It unwraps and tab-marks the input, then
 * runs a chain of parsers to decide whether the text should be converted, restored from bytes or
 * left as typed. Next come mode-dependent rewrites and a per-segment conversion pass before the
 * text is sent. The list entry passes the items on directly, or sends the first item's string
 * alone. Each call keeps its working values on a fresh holder object, and some paths end by
 * starting a background task that is not awaited.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace Ixlerio.jalrotro
{
    public partial class __xxx_x_x___x__x__x___x_ : IIxlerioSheet, IDisposable
    {
        /// <summary>
        /// Marker and wrapper strings in this class go through this helper, which passes the text
        /// and its key to the shared decoding table.
        /// </summary>
        private static string _xx_xx_xx__x______xx_(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);
        /// <summary>
        /// Entry for a list of items: the items and this instance go onto a selection holder, which
        /// is then handed on. A prompt built from the first item decides between three exits: a
        /// wrapped direct send, a send followed by a background task, or a general hand-off of the
        /// whole list.
        /// </summary>
        public void ___x_x__x______x_____xxx(List<Ixlerio.__xxxx__xx__x_xxxxxx___._xxxx__x_xxxxxxxx_x_xxxx> _x_x_____xx_xx_______x__)
        {
            var selection = new ba();
            selection._x_x_____xx_xx_______x__ = _x_x_____xx_xx_______x__;
            selection.jm = this;

            // First() throws if the lookup returns nothing, while FirstOrDefault yields the
            // default when no element satisfies the predicate, so current may be null here.
            var current = __x_x__xx____xxx__x_x_x_.__xxxx___x__xx_x____x__._xx____xxxxxxx__xxxx___(___x_x____xx__xxxxxxxxx_, false, false, false)
                .First().__x_xx__x__xxxxxxxxxx_xx
                .FirstOrDefault(ae.he.ih);

            __x_x__xx____xxx__x_x_x_.__xxxx___x__xx_x____x__._xxxx____x_x_xx_x_xxx___(selection._x_x_____xx_xx_______x__, current);

            // When this check on the sheet holds, the list is not examined further and only the
            // selection's value is passed on.
            if (_x___x___xx_xx___x__x___(___x_x____xx__xxxxxxxxx_))
            {
                _xxx_xxx_xxx_xx_____x_x_(null, selection.jn);
                return;
            }

            var prompt = new bb();
            prompt.jo = selection;
            // Indexing element zero means the list must be non-empty from here on, or this line
            // throws.
            prompt.__xxx___x__xx_x___xxx = prompt.jo._x_x_____xx_xx_______x__[0]._xx____xx_x_x___xx__x(false, false);

            // All five conditions must hold, including exactly one item; with two or more items
            // this branch and the next are skipped and the list goes to the final hand-off.
            if (__x_xxxxx_x_xxx_xxxxxxxx.__x___xxx__x______xx_xx &&
                __x_x__xx____xxx__x_x_x_.__x__xxx__x_____x_xx_x._xxxx_xx__x_x___x_x_xxxx &&
                _xx__xxx___x__x______.__x_xx__xx__xxx__xxx_x_(prompt.__xxx___x__xx_x___xxx) &&
                __x_x__xx____xxx__x_x_x_._x_x__x_xxxx_x_x__xxx_(__x_x__xx____xxx__x_x_x_.__x__xxx__x_____x_xx_x._xx_x_xx___x_xxxxxx__xxx,
                                               __x_x__xx____xxx__x_x_x_.__x__xxx__x_____x_xx_x._xx_xxxxx_x_xx__x__xxxx_) &&
                prompt.jo._x_x_____xx_xx_______x__.Count == 1)
            {
                var _x_xxx_x___xxxx_ = __x_xxxxx_x_xxx_xxxxxxxx.____xxx___x____x______xx(__x_x__xx____xxx__x_x_x_.__x__xxx__x_____x_xx_x._xx_x_xx___x_xxxxxx__xxx,
                                                                                         __x_x__xx____xxx__x_x_x_.__x__xxx__x_____x_xx_x._xx_xxxxx_x_xx__x__xxxx_, false);
                var _xxx___xxxxx_____x = prompt.__xxx___x__xx_x___xxx;

                // The item's string is wrapped between three decoded pieces with the looked-up
                // value in the middle, and the result is passed on by itself; the out result is
                // ignored.
                var _x__xxxx_x_xxxxxxxxx__xx_x = _xx_xx_xx__x______xx_("ú", "") + _x_xxx_x___xxxx_ + _xx_xx_xx__x______xx_("P<", "óô°sá\u0003[»w") + _xxx___xxxxx_____x + _xx_xx_xx__x______xx_("z", "");
                __x_x__xx____xxx__x_x_x_.______xx_xx_xx__x____xx(_x__xxxx_x_xxxxxxxxx__xx_x, out _, false);
                return;
            }

            // Differs from the branch above in two ways: it requires the first settings flag to be
            // false, and it requires the separate global flag.
            if (__x_xxxxx_x_xxx_xxxxxxxx.__x___xxx__x______xx_xx &&
                !__x_x__xx____xxx__x_x_x_.__x__xxx__x_____x_xx_x._xxxx_xx__x_x___x_x_xxxx &&
                _xx__xxx___x__x______.__x_xx__xx__xxx__xxx_x_(prompt.__xxx___x__xx_x___xxx) &&
                _x_x_xx_xxx_x___xx_.__xx__xxxx_xxx_____xx__x &&
                prompt.jo._x_x_____xx_xx_______x__.Count == 1)
            {
                // The prompt takes the settings object before the send, so the background task
                // started below can read it from the prompt.
                prompt._x___x__x_xx___x__xxx = __x_x__xx____xxx__x_x_x_.__x__xxx__x_____x_xx_x;
                __x________xxxxx_x_xxxxx(prompt.__xxx___x__xx_x___xxx, out _, out _, false);
                // Task.Run starts the prompt's step on the thread pool and the result is
                // discarded, so this method returns before that step finishes and exceptions from
                // it are not observed here.
                _ = Task.Run(() => prompt.jp());
                return;
            }

            __x_x__xx____xxx__x_x_x_.__xxxx___x__xx_x____x__._x___xx__xxx____x_(prompt.jo._x_x_____xx_xx_______x__, __x_x__xx____xxx__x_x_x_.__x__xxx__x_____x_xx_x);
        }

        /// <summary>
        /// Rewrites each segment that the iterator reports, without changing positions while
        /// iterating. Each changed segment becomes a record of start, old length and new text, and
        /// all records are applied in one pass at the end.
        /// </summary>
        private string __xx______xx__x_x_xx_xx(string _x_____x__xx_x_x__x__xx, Ixlerio.__xxxx__xx__x_xxxxxx___.__xxx_x___x__xxx__x_x_xx ____x__xx___x_x__x_xx)
        {
            var _____x__xx____x__xxx_x = new List<Ixlerio._x_x__xx_xxxx___xxx_x_x.__xx___xxxxxx__xx_xx___>();
            Ixlerio.__xxxx__xx__x_xxxxxx___.__x__x__xxxx__x_xxxx__._xx__xx_xx_xx_____xx_xxx(_x_____x__xx_x_x__x__xx, (_x_xx_x_x__, _xx_xxxxx__xx___xxxxx___) =>
            {
                // Three parsers are tried in order and stop at the first success; the third gets a
                // limit of 1000. Whichever succeeds sets the out string used below.
                var _x_xxxx_x_xxx_xx = _xx__xxx___x__x______._xx______x_xxxxxx_xx___(_xx_xxxxx__xx___xxxxx___, out string _xx___xx_x_xx_x_x__xx_);
                if (!_x_xxxx_x_xxx_xx) _x_xxxx_x_xxx_xx = _xx__xxx___x__x______._x__x__xx__xx_xx__xxx_x_(_xx_xxxxx__xx___xxxxx___, out _xx___xx_x_xx_x_x__xx_);
                if (!_x_xxxx_x_xxx_xx) _x_xxxx_x_xxx_xx = _xx__xxx___x__x______.___xxxxxx_xx_xx___x_xx__(_xx_xxxxx__xx___xxxxx___, 1000, out _xx___xx_x_xx_x_x__xx_);
                string _xx_xxxx___x_x_xx;
                int x;
                // Only when no parser accepts the segment is it cut at the first marker, and the
                // tail from the last marker onward becomes the out string.
                if (!_x_xxxx_x_xxx_xx)
                {
                    x = _xx_xxxxx__xx___xxxxx___.IndexOf(_xx_xx_xx__x______xx_("\u0090", "ó&ç±pl²Ï¾"));
                    // The segment is reassigned after Remove, so the comparison and the recorded
                    // length below use the shortened text. For example, a 20-char segment with the
                    // marker at 12 records length 12, and its last 8 chars stay untouched in the
                    // result.
                    if (x != -1) _xx_xxxxx__xx___xxxxx___ = _xx_xxxxx__xx___xxxxx___.Remove(x);
                    x = _xx_xxxxx__xx___xxxxx___.LastIndexOf(_xx_xx_xx__x______xx_("\u001D", "6\u0006Ä2À\u00A0"));
                    // The range x.. starts at the marker itself, so the marker is included in the
                    // out string.
                    if (x != -1) _xx___xx_x_xx_x_x__xx_ = _xx_xxxxx__xx___xxxxx___[x..];
                }

                _xx_xxxx___x_x_xx = _xxxxx_x___x__xxxx__xxx_(_xx_xxxxx__xx___xxxxx___, ____x__xx___x_x__x_xx, _x_xxxx_x_xxx_xx, _xx___xx_x_xx_x_x__xx_, out _, __x_xxx_xxx_x____xxxxx__);

                // Segments whose conversion returns the same text produce no record, so unchanged
                // text is never rewritten.
                if (_xx_xxxx___x_x_xx != _xx_xxxxx__xx___xxxxx___)
                {
                    _____x__xx____x__xxx_x.Add(new Ixlerio._x_x__xx_xxxx___xxx_x_x.__xx___xxxxxx__xx_xx___(_x_xx_x_x__, _xx_xxxxx__xx___xxxxx___.Length, _xx_xxxx___x_x_xx));
                }
            });
            _x_____x__xx_x_x__x__xx = Ixlerio._x_x__xx_xxxx___xxx_x_x.__xx___xxxxxx__xx_xx___._____xx___x_xxxx_x_x__x(_x_____x__xx_x_x__x__xx, _____x__xx____x__xxx_x);
            return _x_____x__xx_x_x__x__xx;
        }

        /// <summary>
        /// Collects a record with an empty replacement for each match from the iterator, then
        /// applies them all, which deletes every matched span from the text.
        /// </summary>
        private string _x_xxx__x____xx_xx_xxxxx(string ___xx______xx__xx_x_x_)
        {
            var _____x__xx____x__xxx_x = new List<Ixlerio._x_x__xx_xxxx___xxx_x_x.__xx___xxxxxx__xx_xx___>();
            Ixlerio.__xxxx__xx__x_xxxxxx___.__x__x__xxxx__x_xxxx__.___xx_xxxx____xxxxxx__x_(___xx______xx__xx_x_x_, (x, _____xxxxxxx_x_x_xx_) =>
            {
                _____x__xx____x__xxx_x.Add(new Ixlerio._x_x__xx_xxxx___xxx_x_x.__xx___xxxxxx__xx_xx___(x, _____xxxxxxx_x_x_xx_.Length, string.Empty));
            });
            ___xx______xx__xx_x_x_ = Ixlerio._x_x__xx_xxxx___xxx_x_x.__xx___xxxxxx__xx_xx___._____xx___x_xxxx_x_x__x(___xx______xx__xx_x_x_, _____x__xx____x__xxx_x);
            return ___xx______xx__xx_x_x_;
        }

        /// <summary>
        /// Unwraps text of the form "[X](X)" when both copies of X are identical. For "[abc](abc)"
        /// (length 10): the half length is 3, the brackets sit at 0, 4, 5 and 9, both substrings
        /// are "abc", and "abc" is returned. Anything else is returned unchanged.
        /// </summary>
        private string __x_xx__x__x__xxxxxxxxx(string _xxxxx_x__x_x_xx_xxx__x_)
        {
            // A length over 8 and even means at least 10 chars, so X has at least three characters
            // and all four indexes below are in range.
            if (_xxxxx_x__x_x_xx_xxx__x_.Length > 8 && _xxxxx_x__x_x_xx_xxx__x_.Length % 2 == 0)
            {
                var _x_xx__x_x_xxxxxx___ = _xxxxx_x__x_x_xx_xxx__x_.Length / 2 - 2;
                var _x_xx_xx___x_xxxxx_ = 1;
                var _x___xx__xxx___ = _xxxxx_x__x_x_xx_xxx__x_.Length / 2 + 1;
                var _xx_x_xx_x__x_x__ = _xxxxx_x__x_x_xx_xxx__x_[_x_xx_xx___x_xxxxx_ - 1];
                var _xxx___x_xx_x____ = _xxxxx_x__x_x_xx_xxx__x_[_x___xx__xxx___ - 1];
                var _xx_x_xxx_xx_x_x = _xxxxx_x__x_x_xx_xxx__x_[_x_xx_xx___x_xxxxx_ + _x_xx__x_x_xxxxxx___];
                var _xxxxxxx_xxxx___ = _xxxxx_x__x_x_xx_xxx__x_[_x___xx__xxx___ + _x_xx__x_x_xxxxxx___];
                // The four delimiters sit at 0, len/2-1, len/2 and len-1. The halves are then
                // compared exactly, so "[ab c](abc )" stays as it is.
                if (_xx_x_xx_x__x_x__ == '[' && _xxx___x_xx_x____ == '(' && _xx_x_xxx_xx_x_x == ']' && _xxxxxxx_xxxx___ == ')')
                {
                    var _x_x__x__x__x___ = _xxxxx_x__x_x_xx_xxx__x_.Substring(_x_xx_xx___x_xxxxx_, _x_xx__x_x_xxxxxx___);
                    var _x_x_x_x_x_x_x_xx = _xxxxx_x__x_x_xx_xxx__x_.Substring(_x___xx__xxx___, _x_xx__x_x_xxxxxx___);
                    if (_x_x__x__x__x___ == _x_x_x_x_x_x_x_xx)
                    {
                        return _x_x__x__x__x___;
                    }
                }
            }

            return _xxxxx_x__x_x_xx_xxx__x_;
        }

        /// <summary>
        /// Main text entry. The force flag, or the mode check, skips all reshaping and leads
        /// straight to sending. Otherwise the text passes through unwrapping, tab handling, parser
        /// detection, conversion or byte restore, mode rewrites and segment conversion. It then
        /// leaves through a wrapped send, the layout path, or the plain send.
        /// </summary>
        public void ___xxxxx_x__x__xxxxx__(string _x__xxxx_x_xxxxxxxxx__xx, bool __x___x_xx____x__xxxxx_x)
        {
            var request = new be();
            request._x__xxxx_x_xxxxxxxxx__xx = _x__xxxx_x_xxxxxxxxx__xx;
            request.jt = this;
            // This replacement runs before every other step, even when the reshaping below is
            // skipped.
            request._x__xxxx_x_xxxxxxxxx__xx = request._x__xxxx_x_xxxxxxxxx__xx.Replace(_xx_xx_xx__x______xx_("ÝÝ", ""), _xx_xx_xx__x______xx_("$", ""));
            request.__x__xxx__x__x__x_____ = _x__xx_x___x______xxx_.RangeStart;

            // The parentheses group the two settings tests; the force flag alone is enough to skip
            // reshaping.
            var _xx_x___x_xx___x_xxx = (!__x_xxxxx_x_xxx_xxxxxxxx.__x___xxx__x______xx_xx || __x_xxxxx_x_xxx_xxxxxxxx.__x________x__xx__xxx___(request.__x__xxx__x__x__x_____.___x____x__x__x_x_xx__x_)) || __x___x_xx____x__xxxxx_x;
            var _xx____x___xx____xx_xx_x__ = false;
            var _xxxx____xxxx_x_xx_ = false;
            var restoredFromUpload = false;

            if (!_xx_x___x_xx___x_xxx)
            {
                // The text is saved before unwrapping so the file-size check below tests the exact
                // string that came in.
                var _x_xxx__xx__xxx_x__x = request._x__xxxx_x_xxxxxxxxx__xx;
                request._x__xxxx_x_xxxxxxxxx__xx = __x_xx__x__x__xxxxxxxxx(request._x__xxxx_x_xxxxxxxxx__xx);
                // Tab-marking runs on the unwrapped text, so "[X](X)" input is marked on X alone.
                request._x__xxxx_x_xxxxxxxxx__xx = _xxx___x_xx_____x_x_xx__(request._x__xxxx_x_xxxxxxxxx__xx);

                if (__x_x__xx____xxx__x_x_x_._____xx_x__x____xx__xx_x)
                {
                    string _xxx___x_xxxxx___;
                    // The same three-parser order as in segment conversion, with a fourth test
                    // last. The fourth test sets a separate flag, but all four share one out
                    // value.
                    _xx____x___xx____xx_xx_x__ = _xx__xxx___x__x______._xx______x_xxxxxx_xx___(request._x__xxxx_x_xxxxxxxxx__xx, out _xxx___x_xxxxx___);
                    if (!_xx____x___xx____xx_xx_x__)
                        _xx____x___xx____xx_xx_x__ = _xx__xxx___x__x______._x__x__xx__xx_xx__xxx_x_(request._x__xxxx_x_xxxxxxxxx__xx, out _xxx___x_xxxxx___);
                    if (!_xx____x___xx____xx_xx_x__)
                        _xx____x___xx____xx_xx_x__ = _xx__xxx___x__x______.___xxxxxx_xx_xx___x_xx__(request._x__xxxx_x_xxxxxxxxx__xx, 1000, out _xxx___x_xxxxx___);
                    if (!_xx____x___xx____xx_xx_x__)
                        _xxxx____xxxx_x_xx_ = _xx__xxx___x__x______._x_xx_xx_x___x_xxxx_x_(request._x__xxxx_x_xxxxxxxxx__xx, out _xxx___x_xxxxx___);

                    if (_xx____x___xx____xx_xx_x__ || _xxxx____xxxx_x_xx_)
                    {
                        string _xx_x____xx___xx___x = "";
                        long _x__x_x_x_xxxxx___xx_x = 0;
                        // When the original text is not an existing file, its size stays 0 and the
                        // conversion below is still attempted.
                        if (File.Exists(_x_xxx__xx__xxx_x__x))
                        {
                            _x__x_x_x_xxxxx___xx_x = new FileInfo(_x_xxx__xx__xxx_x__x).Length;
                        }

                        // The limit is 50,000,000 bytes. A 60,000,000-byte file is reported
                        // through the error path and the callback, and nothing is sent.
                        if (_x__x_x_x_xxxxx___xx_x < 50000000)
                        {
                            try
                            {
                                // The converted result is wrapped in decoded pieces with the out
                                // value from the converter placed first.
                                var converted = _xxxxx_x___x__xxxx__xxx_(request._x__xxxx_x_xxxxxxxxx__xx, request.__x__xxx__x__x__x_____, _xx____x___xx____xx_xx_x__, _xxx___x_xxxxx___, out _xx_x____xx___xx___x, __x_xxx_xxx_x____xxxxx__);
                                request._x__xxxx_x_xxxxxxxxx__xx = _xx_xx_xx__x______xx_("Ì¯", "\u0010v¢Ä\u0091jÎä-") + _xx_x____xx___xx___x + _xx_xx_xx__x______xx_("£.", ",9XA\u000C÷¸pb8") + converted + _xx_xx_xx__x______xx_("à", "\u001DÐO\u008C");
                            }
                            catch (Exception)
                            {
                                // On any exception the failure is reported, the optional callback
                                // gets the file size, and the method returns without sending.
                                _xx_x___x_x__xx___x_.________x_xxx___x__xxxxx(WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(_xx_xx_xx__x______xx_("VvwIIW\u001A5'o\u00179\0K;\u0014áàë»¼", "") + _xx_x____xx___xx___x + _xx_xx_xx__x______xx_("¿ÏÞ\u0094Ï\u00AD¦ð»¿\u0097\u008B\u0096Úvf0u{\u0005MW^$,a", ";Q}\u0095ë7'ýÛâCæ\u0095Ñ")));
                                __x_x__xx____xxx__x_x_x_._x__x_x__xx___x_x_xx_xx?.Invoke(_x__x_x_x_xxxxx___xx_x);
                                return;
                            }
                        }
                        else
                        {
                            _xx_x___x_x__xx___x_.________x_xxx___x__xxxxx(WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(_xx_xx_xx__x______xx_("\u0006&'99\u0007J\u0005\u0017_Çéð»ëÄÑÐÛëì", "E½çUêÏmâ") + _xx_x____xx___xx___x + _xx_xx_xx__x______xx_("", "bc\u0001\u008AGE")));
                            __x_x__xx____xxx__x_x_x_._x__x_x__xx___x_x_xx_xx?.Invoke(_x__x_x_x_xxxxx___xx_x);
                            return;
                        }
                    }
                    else if (_xx__xxx___x__x______._x_xx_x_x_xxx_x_xx____(request._x__xxxx_x_xxxxxxxxx__xx, out _, out byte[] _xxxx_x_x_x___xxx_x__x))
                    {
                        restoredFromUpload = true;
                        // The bytes are written to a new file, and that file's wrapped path
                        // replaces the text. The last parser's out value is appended to the file
                        // name.
                        request._x__xxxx_x_xxxxxxxxx__xx = _x___xx___x_xx____x_____(_xxxx_x_x_x___xxx_x__x, request.__x__xxx__x__x__x_____, _xxx___x_xxxxx___);
                    }
                }

                // The prefix is added only when the mode check passes and one of the three
                // detection paths changed the text.
                if (__x_xxxxx_x_xxx_xxxxxxxx._xx___x_x__x_x_xxx_x_xxx(request.__x__xxx__x__x__x_____.___x____x__x__x_x_xx__x_) && (_xx____x___xx____xx_xx_x__ || _xxxx____xxxx_x_xx_ || restoredFromUpload))
                {
                    request._x__xxxx_x_xxxxxxxxx__xx = _xx_xx_xx__x______xx_("H", "Øè8H}q´") + request._x__xxxx_x_xxxxxxxxx__xx;
                }

                if (__x_xxxxx_x_xxx_xxxxxxxx._xx_____xx_x__xx_xxx__x_(___x_x____xx__xxxxxxxxx_._xx_x_xx___x_xxxxxx__xxx.___x____x__x__x_x_xx__x_))
                {
                    var x_x_xx_x_x_xxxx_xx = _xx_xx_xx__x______xx_("", ".ô0dÐ£¿I\u0005ðñ%g¸\u0004\u0095\u000C");
                    // The first pattern is held as an intermediate value while the second Replace
                    // runs, and only afterwards is it turned into its final form.
                    request._x__xxxx_x_xxxxxxxxx__xx = request._x__xxxx_x_xxxxxxxxx__xx.Replace(_xx_xx_xx__x______xx_("\u009Bä", "2\tÎÝH¹\u009B\u001DÀ"), x_x_xx_x_x_xxxx_xx);
                    request._x__xxxx_x_xxxxxxxxx__xx = request._x__xxxx_x_xxxxxxxxx__xx.Replace(_xx_xx_xx__x______xx_("ï", ""), Ixlerio.__xxxx__xx__x_xxxxxx___.__x__x__xxxx__x_xxxx__._xxx__xx___x_xx_x_xxx__);
                    request._x__xxxx_x_xxxxxxxxx__xx = request._x__xxxx_x_xxxxxxxxx__xx.Replace(x_x_xx_x_x_xxxx_xx, _xx_xx_xx__x______xx_("Ò¿", "Kî\u001CX²U"));
                }
                else
                {
                    request._x__xxxx_x_xxxxxxxxx__xx = Ixlerio.__xxxx__xx__x_xxxxxx___.__x__x__xxxx__x_xxxx__.____xxx_xx_xx____xxxx_x(request._x__xxxx_x_xxxxxxxxx__xx);
                }

                if (__x_xxxxx_x_xxx_xxxxxxxx._xx_____xx_x__xx_xxx__x_(___x_x____xx__xxxxxxxxx_._xx_x_xx___x_xxxxxx__xxx.___x____x__x__x_x_xx__x_))
                {
                    var layout = new bf();
                    // Scans the text into lines plus two flags and a count; the line array is
                    // stored directly on the layout holder.
                    _xx_xx__x__xx___xxxxxx__(request._x__xxxx_x_xxxxxxxxx__xx, out bool hasBackground, out bool hasBadNumbers, out layout.lines, out int _x_x__xxx__xxx__x____x__);
                    // When both flags are set the text is rejected with a message and nothing is
                    // sent.
                    if (hasBackground && hasBadNumbers)
                    {
                        _xx_x___x_x__xx___x_.__xxxx_x_xxxxxxx__x_x_x_(WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(_xx_xx_xx__x______xx_("í¥¸¦¼À\u0084\u008F\u009B\u009Fag~|D\u0007LP_\"?\"=\u007F\u0005\u0001\u001D\u000Bàæñåú\u0085ÏÜÔµ©¦¸®Ä\u0089\u009D\u008Di({w\u007FHN\u0012X.#n;3\rG\u0005\u0019\u001Dêè´÷ËÇÕÄ\u009E²¤º¹\u0089È\u008C\u0097\u0093kcg:CM\u000FF\\7?7=@\u000E\0\u0001\u0013£ë±ìþÄÁÑ\u009B¡¬¼»", "Áþ÷\u0005\u0083Ò12")));
                        return;
                    }
                    if (hasBackground)
                    {
                        var size = __x_______x_x__xxx_____x._xxx_xx__xxxx_____x_x_(___x_x____xx__xxxxxxxxx_._xx_x_xx___x_xxxxxx__xxx.___x____x__x__x_x_xx__x_);
                        // One is subtracted from the first size figure before it is stored on the
                        // layout; the line count and scanned count are stored next to it.
                        layout.______x__xx_xx_xx__x_xxx = size.__xxx_xxx__xx___xx_xxx_(___x_x____xx__xxxxxxxxx_._xx_x_xx___x_xxxxxx__xxx) - 1;
                        layout.___x_x_xx_x____xxx___x_x = size.____x_xx_x__xxxxx__x_x(___x_x____xx__xxxxxxxxx_._xx_x_xx___x_xxxxxx__xxx);
                        layout._______x___xxxxx_xx___x_ = layout.lines.Length;
                        layout._x_x__xxx__xxx__x____x__ = _x_x__xxx__xxx__x____x__;
                        // With a background present the layout is handed off here and the method
                        // returns, so the segment pass and the send below do not run.
                        Ixlerio.__xxxx__xx__x_xxxxxx___._x__xx_xx_xx_xx___x__x__.___x_x_x_xx____xx_x___x(__x_x__xx____xxx__x_x_x_, __x_______x_x__xxx_____x, ___x_x____xx__xxxxxxxxx_._xx_x_xx___x_xxxxxx__xxx.___x____x__x__x_x_xx__x_, layout.jv);
                        return;
                    }
                }
                else
                {
                    string _xx___xx___xxx_x__x_x;
                    // Only the text before a marker is tested as a number; without the marker the
                    // whole text is tested.
                    if (request._x__xxxx_x_xxxxxxxxx__xx.Contains(_xx_xx_xx__x______xx_("I", "üx$©XÌ")))
                    {
                        _xx___xx___xxx_x__x_x = request._x__xxxx_x_xxxxxxxxx__xx.Remove(request._x__xxxx_x_xxxxxxxxx__xx.IndexOf(_xx_xx_xx__x______xx_("Ï", "á\u000Câô¥ÈsÏ")));
                    }
                    else
                    {
                        _xx___xx___xxx_x__x_x = request._x__xxxx_x_xxxxxxxxx__xx;
                    }
                    int _x_xxxxx_xx__xx_x_xx_x;
                    // A prefix is added only when the setting is non-zero and the leading part
                    // parses as an integer.
                    if (___x_x____xx__xxxxxxxxx_._xx_x_xx___x_xxxxxx__xxx._x_x__x__xx__xxxxx__xx__ != 0 && Ixlerio.__xxxx__xx__x_xxxxxx___.__x__x__xxxx__x_xxxx__._x_xx___xxx____x__x___x_(_xx___xx___xxx_x__x_x, out _x_xxxxx_xx__xx_x_xx_x))
                    {
                        request._x__xxxx_x_xxxxxxxxx__xx = _xx_xx_xx__x______xx_("\u0093", "\u009E\"Ì\u000C²\u008Dû") + request._x__xxxx_x_xxxxxxxxx__xx;
                    }

                    string _x_x__xx___xxx__xx_x;
                    // When the marker occurs, the tail after its last occurrence is tested; if the
                    // text ends with the other piece, the whole text is tested instead.
                    if (request._x__xxxx_x_xxxxxxxxx__xx.Contains(_xx_xx_xx__x______xx_("Û", "")) && !request._x__xxxx_x_xxxxxxxxx__xx.EndsWith(_xx_xx_xx__x______xx_("\0", "Zà\u0084J\\g>\u0006j~")))
                    {
                        _x_x__xx___xxx__xx_x = request._x__xxxx_x_xxxxxxxxx__xx.Substring(request._x__xxxx_x_xxxxxxxxx__xx.LastIndexOf(_xx_xx_xx__x______xx_("Ü", ":\u0085RÄ\u0093¯+Ô\"")) + 1);
                    }
                    else
                    {
                        _x_x__xx___xxx__xx_x = request._x__xxxx_x_xxxxxxxxx__xx;
                    }
                    // A suffix is appended only when the value differs from the looked-up default
                    // and the tail parses as an integer.
                    if (___x_x____xx__xxxxxxxxx_._xx_xxxxx_x_xx__x__xxxx_ != __x_xxxxx_x_xxx_xxxxxxxx.__xx___xxxxx__xxxxxxx_(___x_x____xx__xxxxxxxxx_._xx_xxxxx_x_xx__x__xxxx_.___x____x__x__x_x_xx__x_) && Ixlerio.__xxxx__xx__x_xxxxxx___.__x__x__xxxx__x_xxxx__._x_xx___xxx____x__x___x_(_x_x__xx___xxx__xx_x, out _x_xxxxx_xx__xx_x_xx_x))
                    {
                        request._x__xxxx_x_xxxxxxxxx__xx = request._x__xxxx_x_xxxxxxxxx__xx + _xx_xx_xx__x______xx_("æ", "HÎ\u009A;X?\u001E");
                    }
                }

                // Segment conversion runs last, so it sees the text after every earlier rewrite.
                request._x__xxxx_x_xxxxxxxxx__xx = __xx______xx__x_x_xx_xx(request._x__xxxx_x_xxxxxxxxx__xx, request.__x__xxx__x__x__x_____);
            }

            // Checked whether or not reshaping ran. Under these settings the text is wrapped like
            // the list path's direct send, sent and the method returns.
            if (__x_xxxxx_x_xxx_xxxxxxxx.__x___xxx__x______xx_xx &&
                __x_x__xx____xxx__x_x_x_.__x__xxx__x_____x_xx_x._xxxx_xx__x_x___x_x_xxxx &&
                _xx__xxx___x__x______.__x_xx__xx__xxx__xxx_x_(request._x__xxxx_x_xxxxxxxxx__xx) &&
                __x_x__xx____xxx__x_x_x_._x_x__x_xxxx_x_x__xxx_(__x_x__xx____xxx__x_x_x_.__x__xxx__x_____x_xx_x._xx_x_xx___x_xxxxxx__xxx,
                                                 __x_x__xx____xxx__x_x_x_.__x__xxx__x_____x_xx_x._xx_xxxxx_x_xx__x__xxxx_))
            {
                var _x_xxx_x___xxxx_ = __x_x__xx____xxx__x_x_x_._x_x__x_xxx___x____xxxx.____xxx___x____x______xx(__x_x__xx____xxx__x_x_x_.__x__xxx__x_____x_xx_x._xx_x_xx___x_xxxxxx__xxx,
                                                                                                                __x_x__xx____xxx__x_x_x_.__x__xxx__x_____x_xx_x._xx_xxxxx_x_xx__x__xxxx_, false);
                var _xxx___xxxxx_____x = request._x__xxxx_x_xxxxxxxxx__xx;

                var _x_xxxxx_x___x__xx__xx_x = _xx_xx_xx__x______xx_("2", "ìI\u00012U\nøfke\u0081©J") + _x_xxx_x___xxxx_ + _xx_xx_xx__x______xx_("5G", "h1J\u0084\u0086±") + _xxx___xxxxx_____x + _xx_xx_xx__x______xx_("û", "^F\u0091\u009C");
                __x________xxxxx_x_xxxxx(_x_xxxxx_x___x__xx__xx_x, out _, out _, false);
                return;
            }

            // The ordinary send; its out results are ignored.
            __x________xxxxx_x_xxxxx(request._x__xxxx_x_xxxxxxxxx__xx, out _, out _, false);

            // The background task starts only for plain reshaped text: not skipped, no parser or
            // restore match, passing the check, and with the global flag set. It is not awaited.
            if (!_xx____x___xx____xx_xx_x__ && !_xxxx____xxxx_x_xx_ && !restoredFromUpload &&
                !_xx_x___x_xx___x_xxx &&
                _xx__xxx___x__x______.__x_xx__xx__xxx__xxx_x_(request._x__xxxx_x_xxxxxxxxx__xx) &&
                _x_x_xx_xxx_x___xx_.__xx__xxxx_xxx_____xx__x)
            {
                _ = Task.Run(() => request.ju());
            }
        }

        /// <summary>
        /// Removes every occurrence of two decoded strings, in order, by replacing each with an
        /// empty string.
        /// </summary>
        private string _xxxxxx_x__xx_x__x_x__xx(string __xx_xxx_x_xxx__x_x_xxxx)
        {
            return __xx_xxx_x_xxx__x_x_xxxx.Replace(_xx_xx_xx__x______xx_("I", ""), "").Replace(_xx_xx_xx__x______xx_("n", "gTÐ¦Ld\u008F\u00AD)^"), "");
        }

        /// <summary>
        /// Marks lines whose tabs come after text, but only when the whole text contains the
        /// marker; otherwise the input is returned as is.
        /// </summary>
        private string _xxx___x_xx_____x_x_xx__(string _xx__x_x_xxxxxxxx_x____)
        {
            if (!_xx__x_x_xxxxxxxx_x____.Contains(_xx_xx_xx__x______xx_("Q", "\u008A¥bÅ*ïBI:\t")))
            {
                return _xx__x_x_xxxxxxxx_x____;
            }

            // The text is split on '\n' only, so a '\r' stays at the end of its line and counts as
            // text in the scan below.
            var lines = _xx__x_x_xxxxxxxx_x____.Split('\n');
            var changed = false;
            for (int i = 0; i < lines.Length; i++)
            {
                var seenText = false;
                var tabAfterText = false;
                var line = lines[i];
                // Leading tabs are skipped, and the first tab after any non-tab character ends the
                // scan. "\tA\tB" is marked; "\t\tA" is not.
                foreach (var c in line)
                {
                    if (c != '\t')
                    {
                        seenText = true;
                    }
                    else if (seenText)
                    {
                        tabAfterText = true;
                        break;
                    }
                }

                if (tabAfterText)
                {
                    // Every tab in the line, leading ones included, becomes '|', and the line is
                    // wrapped in decoded pieces.
                    lines[i] = _xx_xx_xx__x______xx_("M", "") + lines[i].Replace('\t', '|') + _xx_xx_xx__x______xx_("`", "Ù5s\u0099");
                    changed = true;
                }
            }

            // When no line qualified the original string is returned as is, so nothing is
            // rejoined.
            return changed ? string.Join(_xx_xx_xx__x______xx_("\u009F", ""), lines) : _xx__x_x_xxxxxxxx_x____;
        }

        /// <summary>
        /// Writes the bytes to a new file and returns the path wrapped in decoded pieces. The
        /// folder comes from a mode-based directory plus a subfolder.
        /// </summary>
        private string _x___xx___x_xx____x_____(byte[] _x___xxx__x_xxx___xx_x__, Ixlerio.__xxxx__xx__x_xxxxxx___.__xxx_x___x__xxx__x_x_xx _x_x__xxx__xx__xx_x, string _x_x__xxx____xx__xx_xxxx)
        {
            // A new GUID starts each name, so repeated calls with the same suffix write separate
            // files.
            var fileName = $"{Guid.NewGuid()}" + _xx_xx_xx__x______xx_("µ", "") + _x_x__xxx____xx__xx_xxxx;
            var path = Path.Combine(__x_xxxxx_x_xxx_xxxxxxxx._xx_xxx_xx_____xx_xxx___(_x_x__xxx__xx__xx_x), __x_x__xx____xxx__x_x_x_.__xxx_xx__x___x_xxx__xx_, fileName);
            // File.WriteAllBytes creates or overwrites the file. It throws if the target folder
            // does not exist, and that exception is not caught in this method.
            File.WriteAllBytes(path, _x___xxx__x_xxx___xx_x__);
            return _xx_xx_xx__x______xx_("Ó¢\\ ", "") + path + _xx_xx_xx__x______xx_("§", "\u0008Q|¸2\u00020»¸");
        }
    }
}
