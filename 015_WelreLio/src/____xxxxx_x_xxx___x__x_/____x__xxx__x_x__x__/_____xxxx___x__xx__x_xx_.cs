/*
 * Paste handling tagged "Edit.Paste": it decides whether a paste may run, builds the two texts the
 * base class asks for, and carries the paste out. Execution tries each route in turn until one
 * applies. First come structured clipboard bytes, attached to the current source. Next come the
 * entries of WindowManager._x_x___x_____x__x___xxx_(), attached one by one. Then comes a link
 * built from clipboard text and inserted through the object held in _x__x_xx__x_____x_x_xxx. Last
 * comes WindowManager's own fallback. The structured bytes are always read under one clipboard
 * format and decoded by __x__xx__x___xxx_.____xxx___xxx_x_x_x_x, and several public static helpers
 * repeat that read and decode for callers outside this class. Every string literal goes through
 * __x_xx____xx_x__x_xxxx before use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Xwt;

using Ixlerio._x__x__x_x_xx_x_xxxx___;

using WelreLio._______x____xxxxx_x_xxxx;
using WelreLio.__xx__x__x_x__xxxxxx_x_x;
using WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_;
using WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_;
using WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__xx_x_x_x_xx___xx_x_x;
using WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx;

namespace WelreLio.____xxxxx_x_xxx___x__x_.____x__xxx__x_x__x__ {
    /// <summary>
    /// The overrides below are called by the base class for availability and display text, and
    /// execution goes through ____x________xxxx__x__xx; the static members can be used without an
    /// instance.
    /// </summary>
    [_xxxxx__xx_x_xx__x_____ ("Edit.Paste")]
    public class _____xxxx___x__xx__x_xx_ : _xx__x____xx____xxxxxx
    {
        /// <summary>
        /// One logger shared by the instance and static methods; they log through it when clipboard
        /// bytes are missing or cannot be decoded, or when clipboard text cannot be read.
        /// </summary>
        private static readonly ILogger _xx___xx__x_xx__x_x__xx = _xx_x_xxxxxxxx__x__x.GetLogger (__x_xx____xx_x__x_xxxx ("@sGkBVW+b\u0017?\u0012\u0003\u001B\u0019\rªÈýôÍÆÀÑÏí\u009A°««\u0083®\u009B\u0096nk\u007F|", ""));

        /// <summary>
        /// True only when _x__x_xx__x_____x_x_xxx exists and its _x_____xx_xx__xxxx_x___x flag is
        /// set; execution checks it before trying the structured-data and attachment routes.
        /// </summary>
        private bool _xx_xxxx_xxx___x___x__
        {
            get{ return _x__x_xx__x_____x_x_xxx != null
                    && _x__x_xx__x_____x_x_xxx._x_____xx_xx__xxxx_x___x; }
        }
        /// <summary>
        /// True only when _x__x_xx__x_____x_x_xxx exists and __xxx____x_x___x_x___x_ is set;
        /// execution checks it before trying the clipboard-link route.
        /// </summary>
        private bool ____x__x_____x_xxx_x
        {
            get{ return _x__x_xx__x_____x_x_xxx != null
                    && _x__x_xx__x_____x_x_xxx.__xxx____x_x___x_x___x_; }
        }

        /// <summary>
        /// Always false, whatever the state of the instance.
        /// </summary>
        public override bool _xx___xxxx__xx_x__x_x_x_
        {
            get{ return false; }
        }

        /// <summary>
        /// Because &amp;&amp; binds tighter than ||, the first test reads (focused widget exists
        /// and has focus) or (the nested chain exists and its last flag is set), and either case
        /// returns _x____x____x_x_x__xx_x__ unchanged.
        /// </summary>
        public override bool __x___xxxxxxx_xxx___(_xxxx_xx_xx_xx___x_x __x_x____xx__xxxxx_x)
        {
            if (_xx___xx_xx____x_x___._x__x________x_xx___x != null
                && _xx___xx_xx____x_x___._x__x________x_xx___x.HasFocus
                || (_x__x_xx__x_____x_x_xxx != null
                    && _x__x_xx__x_____x_x_xxx._x_xxx_x_xx____xx__x_x__ != null
                    && _x__x_xx__x_____x_x_xxx._x_xxx_x_xx____xx__x_x__._x_x_x_xxx_xx__x_x__xxx._x__xxx_x__x_xx_x__xxx))
            {
                return _x____x____x_x_x__xx_x__;
            }
            // Otherwise the command is disabled when the link flag is set while
            // _x____x____x_x_x__xx_x__ is false, or when _x_xxx_____xx___xx__xx exists with its
            // flag set; in every other case it is enabled, including when both objects are null.
            return !(_x__x_xx__x_____x_x_xxx != null
                && _x__x_xx__x_____x_x_xxx.__xxx____x_x___x_x___x_
                && !_x____x____x_x_x__xx_x__
                || _x_xxx_____xx___xx__xx != null
                    && _x_xxx_____xx___xx__xx._x_x__x_xxxx__xx_xx___x);
        }

        /// <summary>
        /// True only when three things hold: the clipboard offers the custom format, its bytes can
        /// be read, and the decoded result holds at least one element. An empty decoded list
        /// therefore counts as no structured data.
        /// </summary>
        protected bool __x___xxx__xxx______x___ ()
        {
            // Checking the format first avoids reading and casting data that isn't there.
            if (!Clipboard.ContainsData (___x__x___xxx__xxxx_____.__x__xx___x_x_x__xxx__xx))
            {
                return false;
            }
            var __x_xxxx__xx_x_x_xx_x_ = (byte[])_xxx_xx____xx_xxx_xxxx_.__x_xx_x_xx_x_x_x___xxxx (___x__x___xxx__xxxx_____.__x__xx___x_x_x__xxx__xx);
            if (__x_xxxx__xx_x_x_xx_x_ == null)
            {
                return false;
            }
            return __x__xx__x___xxx_.____xxx___xxx_x_x_x_x (__x_xxxx__xx_x_x_xx_x_).______xx___xxxxx_xx_xxx.Count () > 0;
        }

        /// <summary>
        /// Reports WindowManager's flag; callers check it only after the clipboard check fails, so
        /// structured clipboard data always wins over it.
        /// </summary>
        protected bool ____xx___xxx___x__x___x ()
        {
            return ___x__x___xxx__xxxx_____.WindowManager._x_x_xx_xx_x____xxxx_x;
        }

        /// <summary>
        /// When _xx_________x_xxxxx__ is set, the text comes from the structured-data summary, or
        /// from the attachment count if only WindowManager's flag holds; otherwise the base text is
        /// used.
        /// </summary>
        public override string ____xx___x_xxx_xx__x_ (_xxxx_xx_xx_xx___x_x ___xx_xxx___xxxx_x___x_)
        {
            var __xx_x____xx_xx___xx_ = _xx_________x_xxxxx__;
            if (__xx_x____xx_xx___xx_) {
                if (__x___xxx__xxx______x___())
                {
                    return _xx_x_x___xxx_xxx_x_xx__();
                }
                else if (____xx___xxx___x__x___x ())
                {
                    return _x_xxxx__x_xxx__xx_x___x();
                }
            }
            return base.____xx___x_xxx_xx__x_(___xx_xxx___xxxx_x___x_);
        }

        /// <summary>
        /// Builds count-aware text from the same sources as the method above, but with different
        /// keys and the argument 1 instead of 0.
        /// </summary>
        public override string _x___xxx____x_xx___xxx_x (_xxxx_xx_xx_xx___x_x _x__x__xxxxx__x_xxx____)
        {
            var __xx_x____xx_xx___xx_ = _xx_________x_xxxxx__;
            if (__xx_x____xx_xx___xx_) {
                if (__x___xxx__xxx______x___()) {
                    // The clipboard is read and decoded again here rather than reusing the result
                    // of the check above.
                    var __xxxx_x____xx_xxx_x_ = __x__xx__x___xxx_.____xxx___xxx_x_x_x_x (
                        (byte[])_xxx_xx____xx_xxx_xxxx_.__x_xx_x_xx_x_x_x___xxxx (___x__x___xxx__xxxx_____.__x__xx___x_x_x__xxx__xx));
                    // Count() walks the decoded sequence once; the value is kept so the three
                    // branches below agree.
                    var _xx_x_____xx_ = __xxxx_x____xx_xxx_x_.______xx___xxxxx_xx_xxx.Count();
                    // With one element the text ends in a separator and that element's name; with
                    // two or more, the count is passed as a string, e.g. 3 becomes "3".
                    if (_xx_x_____xx_ == 1)
                    {
                        return _xxx__x__x__x_x_xx_x_x__.GetText (_x__xx_x_xx_x___x__x_x__ (1, __x_xx____xx_x__x_xxxx ("»©2|,Rbk^\u0001\u00032\u001BC\u0006", "¬\u0084\u0003*cp")), 1, false)
                                  + __x_xx____xx_x__x_xxxx ("÷", "\u008DÁc¨¥Ø\u0097·\u0007") + __xxxx_x____xx_xxx_x_.______xx___xxxxx_xx_xxx.First ().__xxxx_xx_xxxx__xx__x_;
                    }
                    else if (_xx_x_____xx_ > 1)
                    {
                        return _xxx__x__x__x_x_xx_x_x__.GetText (_x__xx_x_xx_x___x__x_x__ (_xx_x_____xx_, __x_xx____xx_x__x_xxxx ("\u00881¡ÈÑ¥\u0097\tºJX", "÷rÍkÐM\u00AD-û©")), 1, _xx_x_____xx_.ToString ());
                    }
                    // A decoded but empty list only logs; control then falls through to the base
                    // text below.
                    _xx___xx__x_xx__x_x__xx._xxx_xx_x_xx_xxx_xxxx_x_ (_xx_xxxx__x_xxx__x______.FormatMessage (__x_xx____xx_x__x_xxxx ("£\u0096ixssVj\\^N'#2(\u0005*\u001A\u0018\u0019èî²úÏÉÚÔÕ\u00AD¹ñèÿ\u0092\u0085\u009B\u008Edbek1", "»§®å¡gZóÀ"), new object[] { }), 74);
                }
                else if (____xx___xxx___x__x___x ())
                {
                    // Only a count of exactly one picks the first key; zero and every higher count
                    // share the second.
                    if (___x__x___xxx__xxxx_____.WindowManager._x_x___x_____x__x___xxx_().____xx__xxxxx_xx__x____x.Count == 1)
                    {
                        return _xxx__x__x__x_x_xx_x_x__.GetText (__x_xx____xx_x__x_xxxx ("XzÐ« ¹VZh\b\u008EÀ¸\u009D","¬\u0084\u0003*cp"), 1, false);
                    }
                    else
                    {
                        return _xxx__x__x__x_x_xx_x_x__.GetText (__x_xx____xx_x__x_xxxx ("ª¹Ú¯ª\u00ADèÞ£.\u00ADæºñg\u008C=,©\u001Dî<]M", "5úÝ+À\u008B5·"), 1, false);
                    }
                }
            }
            return base._x___xxx____x_xx___xxx_x (_x__x__xxxxx__x_xxx____);
        }

        /// <summary>
        /// Tries to insert clipboard content into the object reached through
        /// _x__x_xx__x_____x_x_xxx and reports whether it did. Structured data is handled first,
        /// and the method always returns true in that case, even when nothing matched. Plain text
        /// is then handled in order as a parsed thought link, a local thought link, and a generic
        /// path whose last segment becomes the shown name.
        /// </summary>
        private bool __x_xxxx__xx_x_x_xx____ ()
        {
            // Filled by reference when the clipboard text is parsed; it stays default if no text
            // link is reached.
            Guid thoughtId = default;
            _x__xxx__xx__xxx__xx_x_x __x_xxx___xx___xxx_ = _x__x_xx__x_____x_x_xxx;
            bool _xx__x___xx__x__xxxxx;
            if (__x___xxx__xxx______x___ ())
            {
                __x__xx__x___xxx_ _xxx_x_____ = __x__xx__x___xxx_.____xxx___xxx_x_x_x_x (
                    (byte[])_xxx_xx____xx_xxx_xxxx_.__x_xx_x_xx_x_x_x___xxxx (___x__x___xxx__xxxx_____.__x__xx___x_x_x__xxx__xx));
                // This flag picks how each element is written: converted through
                // _x__x____x_x_xx_x__x_x, or as its plain name.
                if (__x_xxx___xx___xxx_.__xx__xxx__x_xx_x_xxxx.__xx__xxxxx_x__xx___xxx_.____xx___xx_x_xxx___xx__.__xx_xx__xx__xx_____x_xx)
                {
                    var __xx_x_x____xx_x_xxx_ = new StringBuilder ();
                    // Output follows the order of the id list, not the element list; an id with no
                    // matching element is skipped, and a duplicate id appends the same element
                    // twice.
                    foreach (var thtId in _xxx_x_____.____x_x___x___x_________)
                    {
                        var _xx____xxx_x___________x = _xxx_x_____.______xx___xxxxx_xx_xxx.FirstOrDefault (
                            thought => ((__xxxx___xxx_xx_xxx_xx__)thought).Id == thtId);
                        if (_xx____xxx_x___________x != null)
                        {
                            __xx_x_x____xx_x_xxx_.Append (__x_xxx___xx___xxx_.__xx__xxx__x_xx_x_xxxx._x__x____x_x_xx_x__x_x (_xx____xxx_x___________x) + __x_xx____xx_x__x_xxxx ("Ë", "Úí·A\u0014lÌtþl"));
                        }
                    }
                    // Each appended piece ends in the same separator, so two matches give
                    // "A<sep>B<sep>"; the out flag is not checked.
                    __x_xxx___xx___xxx_.__xx__xxx__x_xx_x_xxxx.__xx__xxxxx_x__xx___xxx_._x_xxx___xx_xxxx__xxx (__xx_x_x____xx_x_xxx_.ToString (), out _xx__x___xx__x__xxxxx, false);
                    return true;
                }
                else
                {
                    var _xx_x_x_xx_____xx_x__x = new StringBuilder ();
                    foreach (var thtId in _xxx_x_____.____x_x___x___x_________)
                    {
                        var _xx____xxx_x___________x = _xxx_x_____.______xx___xxxxx_xx_xxx.FirstOrDefault (
                            thought => ((__xxxx___xxx_xx_xxx_xx__)thought).Id == thtId);
                        if (_xx____xxx_x___________x != null)
                        {
                            _xx_x_x_xx_____xx_x__x.Append (_xx____xxx_x___________x.__xxxx_xx_xxxx__xx__x_ + __x_xx____xx_x__x_xxxx ("!", "R´í6*\u009B\u0094Õ5ã¦N\u007F"));
                        }
                    }
                    __x_xxx___xx___xxx_.__xx__xxx__x_xx_x_xxxx.__xx__xxxxx_x__xx___xxx_._x_xxx___xx_xxxx__xxx (_xx_x_x_xx_____xx_x__x.ToString (), out _xx__x___xx__x__xxxxx, false);
                    return true;
                }
            }

            // Stays null if reading fails, so the blank test below covers both a failed read and
            // empty text.
            string clipboardText = null;
            try
            {
                clipboardText = Clipboard.GetText ();
            }
            catch (Exception exception)
            {
                ILogger logger = _xx___xx__x_xx__x_x__xx;
                // A read failure is only logged, never rethrown, so the paste keeps going with no
                // text.
                logger.__xx_xx_xxxxxx_x_____xxx (_xx_xxxx__x_xxx__x______.FormatMessage (__x_xx____xx_x__x_xxxx ("", "?\u0099¹=òI\u008F\\Î\u0088cïÊ") + $"{exception}", new object[] { }), 126);
            }

            // Blank text, and text without the expected prefix below, both go to
            // __xx__xxx_x__x___xxxxxx_ on the same object, whose result becomes this method's
            // result.
            if (string.IsNullOrWhiteSpace (clipboardText))
            {
                return __x_xxx___xx___xxx_.__xx__xxx__x_xx_x_xxxx.__xx__xxx_x__x___xxxxxx_ ();
            }

            if (!clipboardText.StartsWith (_____x_xx__x_xx_xxxxx___._xxxxx__x__xxx_x__x____))
            {
                return __x_xxx___xx___xxx_.__xx__xxx__x_xx_x_xxxx.__xx__xxx_x__x___xxxxxx_ ();
            }

            // Parsing fills this Guid and thoughtId by reference and returns the link kind.
            Guid _xxxxx_xxx_xx___xxxx_x_x = default;
            // For any kind other than BrainThought and LocalThought, control goes straight to the
            // generic path.
            var linkKind = _____x_xx__x_xx_xxxxx___.____x_xxxxx__xxx___x__x (clipboardText, ref _xxxxx_xxx_xx___xxxx_x_x, ref thoughtId);
            if (linkKind == _xxxx__x__xxxxxxxxxxxx.BrainThought)
            {
                // A link whose Guid matches the currently open object is looked up there directly;
                // a failed lookup falls through to the generic path.
                if (_x__xxxxx_xxx__xx__ != null
                    && ((_xxx_xxxxxxxx____xx___x)_x__xxxxx_xxx__xx__).___x___xxxx___xx_xx____ == _xxxxx_xxx_xx___xxxx_x_x)
                {
                    var thoughtResult = ((_xxx_xxxxxxxx____xx___x)_x__xxxxx_xxx__xx__)._x__xxx_x_x__x_xxxx_xx_ (thoughtId);
                    if (thoughtResult._xxx__xx__x____x_x_ ())
                    {
                        var thoughtName = thoughtResult.Thought.__xxxx_xx_xxxx__xx__x_;
                        // Each thought link is inserted as prefix, processed thought name, middle
                        // piece, original clipboard text and suffix; the same shape recurs below.
                        __x_xxx___xx___xxx_.__xx__xxx__x_xx_x_xxxx.__xx__xxxxx_x__xx___xxx_._x_xxx___xx_xxxx__xxx (
                            __x_xx____xx_x__x_xxxx ("Ì", "")
                            + _xx_x__xx_x_xxxxx__x_xx.___x_xx___x_x___x_xx____ (thoughtName, true)
                            + __x_xx____xx_x__x_xxxx ("¶Ú", "Î¡c\u0018\u0005¢¤>?ùç}î")
                            + clipboardText
                            + __x_xx____xx_x__x_xxxx ("C{", "mzÌµBÆÙ«\u009CÍ\rg"), out _xx__x___xx__x__xxxxx, false);
                        return true;
                    }
                }
                else
                {
                    // Candidates are the main id first, then every other listed entry with its
                    // flag set; the main id is filtered out of the rest so it is not tried twice.
                    var brainIds = new List<Guid> { ___x__x___xxx__xxxx_____.___xxxx_________xxxxx___ };
                    brainIds.AddRange (___x__x___xxx__xxxx_____._xxx_xxxx_x_xx_xxxxxxxx._x__x_xx____xxxx_xx_x_xx
                        .Where (entry => entry._xx___xxx_x__x_x___xxxxx != ___x__x___xxx__xxxx_____.___xxxx_________xxxxx___ && entry.___xxxxx_xxxxxxx_xx___xx)
                        .Select (entry => entry._xx___xxx_x__x_x___xxxxx));
                    foreach (var brainId in brainIds)
                    {
                        // SingleOrDefault yields null when no result has the parsed Guid and
                        // throws if more than one does.
                        var brain = ___x__x___xxx__xxxx_____._xxx_xxxx_x_xx_xxxxxxxx.____xx__x_xxxxx__x_x_x__ (brainId, true, true, false)
                            .SingleOrDefault (candidate => candidate._x_x_xx______xxxx_xxx_x == _xxxxx_xxx_xx___xxxx_x_x);
                        if (brain != null)
                        {
                            // The first candidate whose lookup succeeds wins; if none does, the
                            // loop ends and the generic path runs.
                            var thoughtResult = brain._x_xxx_x_xx_x_____x_xx_x._x___xx_____x__x_x_xxxxx (_xxxxx_xxx_xx___xxxx_x_x, thoughtId);
                            if (thoughtResult._xxx__xx__x____x_x_ ())
                            {
                                var thoughtName = thoughtResult.Thought.__xxxx_xx_xxxx__xx__x_;
                                __x_xxx___xx___xxx_.__xx__xxx__x_xx_x_xxxx.__xx__xxxxx_x__xx___xxx_._x_xxx___xx_xxxx__xxx (
                                    __x_xx____xx_x__x_xxxx ("A", "W\nåÒþ2\u001EL\u008A")
                                    + _xx_x__xx_x_xxxxx__x_xx.___x_xx___x_x___x_xx____ (thoughtName, true)
                                    + __x_xx____xx_x__x_xxxx ("\u008Fñ", "\u009D\"b°û1g")
                                    + clipboardText
                                    + __x_xx____xx_x__x_xxxx ("Úð", "\u0092r¼2;R¡\u00A0^©u\u0010C"), out _xx__x___xx__x__xxxxx, false);
                                return true;
                            }
                        }
                    }
                }
            }
            else if (linkKind == _xxxx__x__xxxxxxxxxxxx.LocalThought)
            {
                // LocalThought links are always looked up in the current object through the cast,
                // with no Guid comparison.
                var thoughtResult = ((_xxx_xxxxxxxx____xx___x)_x__xxxxx_xxx__xx__)._x__xxx_x_x__x_xxxx_xx_ (thoughtId);
                if (thoughtResult._xxx__xx__x____x_x_ ())
                {
                    var thoughtName = thoughtResult.Thought.__xxxx_xx_xxxx__xx__x_;
                    __x_xxx___xx___xxx_.__xx__xxx__x_xx_x_xxxx.__xx__xxxxx_x__xx___xxx_._x_xxx___xx_xxxx__xxx (
                        __x_xx____xx_x__x_xxxx ("~", "%î×9¤Ã\u0082")
                        + _xx_x__xx_x_xxxxx__x_xx.___x_xx___x_x___x_xx____ (thoughtName, true)
                        + __x_xx____xx_x__x_xxxx ("\ts", "«\u001FHA\\ÑNÆwÒ")
                        + clipboardText
                        + __x_xx____xx_x__x_xxxx ("Íá", "û_~\u000B¢ÊZØ"), out _xx__x___xx__x__xxxxx, false);
                    return true;
                }
            }

            // The generic path names the link after the text's last '/' segment: "a/b/c" gives
            // "c", while "a/b/" gives an empty name.
            var segments = clipboardText.Split ('/');
            if (segments.Length != 0)
            {
                var lastSegment = segments [segments.Length - 1];
                var link = __x_xx____xx_x__x_xxxx ("õ", "x6Ú%\u008FÒv\u0017:A")
                    + _xx_x__xx_x_xxxxx__x_xx.___x_xx___x_x___x_xx____ (lastSegment, true)
                    + __x_xx____xx_x__x_xxxx ("Á\u008B", "?\u008DT{[")
                    + clipboardText
                    + __x_xx____xx_x__x_xxxx ("éÍ", "");
                __x_xxx___xx___xxx_.__xx__xxx__x_xx_x_xxxx.__xx__xxxxx_x__xx___xxx_._x_xxx___xx_xxxx__xxx (link, out _xx__x___xx__x__xxxxx, false);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Each route returns as soon as it runs, so at most one route acts per call.
        /// </summary>
        protected override void ____x________xxxx__x__xx (_xxxx_xx_xx_xx___x_x _____x__xx_x_xx_________)
        {
            // Structured clipboard data takes precedence over WindowManager's flag when both hold.
            if (_xx_xxxx_xxx___x___x__)
            {
                if (__x___xxx__xxx______x___())
                {
                    __xxx______x___x______x (_xx____x__xx__xx___xx___);
                    return;
                }
                else if (____xx___xxx___x__x___x())
                {
                    // Every entry is attached to the same source, and the follow-up call after the
                    // loop runs once, even when the collection is empty.
                    foreach (_x_______xxx____x_xxxx attachment in ___x__x___xxx__xxxx_____.WindowManager._x_x___x_____x__x___xxx_().____xx__xxxxx_xx__x____x)
                    {
                        ___x__x___xxx__xxxx_____._xxx_x__x_xx__xx___xx___._x__x_xxx____xxxxxxxxxx_ (_xx____x__xx__xx___xx___, attachment);
                    }
                    ___x__x___xxx__xxxx_____._xxx_x__x_xx__xx___xx___.__x_______x_xxx___xx_xxx ();
                    return;
                }
            }
            // The && short-circuits, so the link route runs only when the flag is set; a false
            // result falls through to the WindowManager fallback.
            if (____x__x_____x_xxx_x && __x_xxxx__xx_x_x_xx____ ())
            {
                return;
            }
            ___x__x___xxx__xxxx_____.WindowManager._xx_x_x__xxx__x_xx__ ();
        }

        /// <summary>
        /// Summary text for the clipboard's structured data. It returns "" after logging when the
        /// bytes are missing, do not decode, or decode to an empty list. One element gives text, a
        /// separator and its name; more gives text with the count.
        /// </summary>
        public static string _xx_x_x___xxx_xxx_x_xx__ ()
        {
            var __x_xxxx__xx_x_x_xx_x_ = (byte[])_xxx_xx____xx_xxx_xxxx_.__x_xx_x_xx_x_x_x___xxxx (___x__x___xxx__xxxx_____.__x__xx___x_x_x__xxx__xx);
            if (__x_xxxx__xx_x_x_xx_x_ == null)
            {
                _xx___xx__x_xx__x_x__xx._xxx_xx_x_xx_xxx_xxxx_x_ (_xx_xxxx__x_xxx__x______.FormatMessage (__x_xx____xx_x__x_xxxx ("ÄÿñÐËÛÎ\u0082¤¦¦¿\u008B\u008A\u0080\u009DC}arqA\u000BQV.3/<2\u0010JAX\u000BîâáüÊÝÃ\u0099", "µ\u007fC\fT'9"), new object[] { }), 213);
                return "";
            }
            var __xxxx_x____xx_xxx_x_ = __x__xx__x___xxx_.____xxx___xxx_x_x_x_x (__x_xxxx__xx_x_x_xx_x_);
            if (__xxxx_x____xx_xxx_x_ == null)
            {
                _xx___xx__x_xx__x_x__xx._xxx_xx_x_xx_xxx_xxxx_x_ (_xx_xxxx__x_xxx__x______.FormatMessage (__x_xx____xx_x__x_xxxx ("", "ëà+O\ràâm\u0012+©Ùþ"), new object[] { }), 218);
                return "";
            }
            // Count() is evaluated again in the next test and in the message, so the sequence may
            // be walked up to three times.
            if (__xxxx_x____xx_xxx_x_.______xx___xxxxx_xx_xxx.Count() == 1)
            {
                return _xxx__x__x__x_x_xx_x_x__.GetText (__x_xx____xx_x__x_xxxx ("µ©Á\u009AÂ¦¯¢İ¼¸£üÎ®£k¿)Ü¿8+7", "#3í?}\nVvs\u00942"), 0, false)
                          + __x_xx____xx_x__x_xxxx ("Ê", "\u0094xÒåjZÛ©Bõ²Ò©Ý") + __xxxx_x____xx_xxx_x_.______xx___xxxxx_xx_xxx.First ().__xxxx_xx_xxxx__xx__x_;
            }
            else if (__xxxx_x____xx_xxx_x_.______xx___xxxxx_xx_xxx.Count() > 1)
            {
                return _xxx__x__x__x_x_xx_x_x__.GetText (__x_xx____xx_x__x_xxxx ("ÌÏÖÒÖµÊÔÉ¥§îÂ9é¿gÊ¸åÈõ", "\u0086A^±Ä#×ri\u001B"), __xxxx_x____xx_xxx_x_.______xx___xxxxx_xx_xxx.Count().ToString ());
            }
            _xx___xx__x_xx__x_x__xx._xxx_xx_x_xx_xxx_xxxx_x_ (_xx_xxxx__x_xxx__x______.FormatMessage (__x_xx____xx_x__x_xxxx ("\u009Aå", "ã-WA·²$[Ú¦"), new object[] { }), 227);
            return "";
        }

        /// <summary>
        /// Text for the collection from WindowManager._x_x___x_____x__x___xxx_(): a count of one
        /// uses the first key with no arguments, and any other count, zero included, passes the
        /// count as a string.
        /// </summary>
        public static string _x_xxxx__x_xxx__xx_x___x ()
        {
            int ___x_x_xxxx_xxxxxx = ___x__x___xxx__xxxx_____.WindowManager._x_x___x_____x__x___xxx_().____xx__xxxxx_xx__x____x.Count;
            if (___x_x_xxxx_xxxxxx == 1)
            {
                return _xxx__x__x__x_x_xx_x_x__.GetText (__x_xx____xx_x__x_xxxx ("\u0086··\u0095É¾\u0094\u008FpnSmTFM]Q&$%", "\u0082ßÎ\u009AÁZ"), 0, false);
            }
            else
            {
                return _xxx__x__x__x_x_xx_x_x__.GetText (__x_xx____xx_x__x_xxxx ("", "\u001Dj5ýºËæV"), ___x_x_xxxx_xxxxxx.ToString ());
            }
        }

        /// <summary>
        /// Returns the first decoded element and, through the out parameter, the decoded object's
        /// _x___x___xxxxxx_x__xx_x. It returns null after logging when bytes are missing, decoding
        /// fails, or the list is empty.
        /// </summary>
        public static _____xxxxx______xx_x___ _x_x___xx___xx_xx___xx_ (out string __xx__xxxx__x___xxxx____)
        {
            // Set first so every return path leaves the out value assigned, and null on every
            // failure.
            __xx__xxxx__x___xxxx____ = null;
            var ___x_xxxx__xx_x_x_xx_x_ = (byte[])_xxx_xx____xx_xxx_xxxx_.__x_xx_x_xx_x_x_x___xxxx (___x__x___xxx__xxxx_____.__x__xx___x_x_x__xxx__xx);
            if (___x_xxxx__xx_x_x_xx_x_ == null)
            {
                _xx___xx__x_xx__x_x__xx._xxx_xx_x_xx_xxx_xxxx_x_ (_xx_xxxx__x_xxx__x______.FormatMessage (__x_xx____xx_x__x_xxxx ("Qd|oF@[uQ-;06\u0001\u0015\n7\tíîýý¿ÅÂÚÏ£\u00A0¾¤þÕÌ\u0087\u0092m|w\u007FjV\u0002", "ÙÌ­\u0011~¯\u0096çåÇç±¥¢¬"), new object[] { }), 246);
                return null;
            }
            var ___x_xx_x_x___xxx_xxx_x = __x__xx__x___xxx_.____xxx___xxx_x_x_x_x (___x_xxxx__xx_x_x_xx_x_);
            if (___x_xx_x_x___xxx_xxx_x == null)
            {
                _xx___xx__x_xx__x_x__xx._xxx_xx_x_xx_xxx_xxxx_x_ (_xx_xxxx__x_xxx__x______.FormatMessage (__x_xx____xx_x__x_xxxx ("÷÷¸ÉÎÀà¾f^_¦¥¼¦ÀÃØýÌé$?Ü·A>[X__","Çó\u009Dâ§\u009Fã³Ï"), new object[] { }), 251);
                return null;
            }
            if (___x_xx_x_x___xxx_xxx_x.______xx___xxxxx_xx_xxx.Count() >= 1)
            {
                __xx__xxxx__x___xxxx____ = ___x_xx_x_x___xxx_xxx_x._x___x___xxxxxx_x__xx_x;
                return ___x_xx_x_x___xxx_xxx_x.______xx___xxxxx_xx_xxx.First ();
            }
            _xx___xx__x_xx__x_x__xx._xxx_xx_x_xx_xxx_xxxx_x_ (_xx_xxxx__x_xxx__x______.FormatMessage (__x_xx____xx_x__x_xxxx ("óÆÚÉ¤¢¥\u009B³\u008F\u009D\u0096\u0094bxuZjHIX^b*?9*\u0004\u0005\u001D\t¡¸¯âõËÞÕÑ´´à", "¿Ä¿££ÛÉ±\u00A6ÀÀËñ"), new object[] { }), 259);
            return null;
        }

        /// <summary>
        /// XORs each character of the first argument with a value built from the sum of the key's
        /// first four characters, cast to char so the sum wraps at 65536. Since % binds tighter
        /// than ^, the mask is (base + 7·i) % 255. For base 300 and i = 2 that is 314 % 255 = 59,
        /// so only the low eight bits of a character can change.
        /// </summary>
        private static string __x_xx____xx_x__x_xxxx (string _x_xxx_x__x_x__xx__xx_xx, string _x__xx___x_xxxxx__xx_xx)
        {
            char _xx_xx_x___x_xx_x_x = (char)(_x__xx___x_xxxxx__xx_xx[0] + _x__xx___x_xxxxx__xx_xx[1] + _x__xx___x_xxxxx__xx_xx[2] + _x__xx___x_xxxxx__xx_xx[3]);
            char[] _x___xxx_x_xx___x___xx = _x_xxx_x__x_x__xx__xx_xx.ToCharArray();
            for (int i = 0; i < _x___xxx_x_xx___x___xx.Length; i++)
            {
                _x___xxx_x_xx___x___xx[i] = (char)(_x___xxx_x_xx___x___xx[i] ^ (_xx_xx_x___x_xx_x_x + i * 7) % 255);
            }
            return new string(_x___xxx_x_xx___x___xx);
        }
        /// <summary>
        /// Reads the clipboard bytes and passes them on; missing bytes end the call silently, with
        /// no log or message.
        /// </summary>
        public static void __xxx______x___x______x (IAttachmentSource
            _xxx_x__x__x__x_xxx___xx)
        {
            byte[] _x____x_xxxx_xx___xxxx__ =
                (byte[])_xxx_xx____xx_xxx_xxxx_.__x_xx_x_xx_x_x_x___xxxx (___x__x___xxx__xxxx_____.__x__xx___x_x_x__xxx__xx);
            if (_x____x_xxxx_xx___xxxx__ == null)
            {
                return;
            }
            __xxx______x___x______x (_xxx_x__x__x__x_xxx___xx, _x____x_xxxx_xx___xxxx__);
        }

        /// <summary>
        /// Attaches decoded clipboard content to the given source. It stops with a message when
        /// ___x__x___xxx__xxxx_____._x__x_xxxx__xxx_xx_x_x_ is false. It stops silently when
        /// decoding fails, or when the content's id is neither the fixed constant nor an entry that
        /// is listed and flagged. On success it may run a second step through a wrapper built from
        /// the attached item.
        /// </summary>
        public static void __xxx______x___x______x (IAttachmentSource
            _xxx_x__x__x__x_xxx___xx,
            byte[] _x____x_xxxx_xx___xxxx__,
            bool _xx_xxxx__xxxx____x_x = false)
        {
            // The check comes before decoding, so an unavailable state is reported even for
            // unreadable data.
            if (!___x__x___xxx__xxxx_____._x__x_xxxx__xxx_xx_x_x_)
            {
                ___x__x___xxx__xxxx_____._x__x____x_xxx__x__x_xxx.___x_xx_x______xxx__xxx_ (
                    _xxx__x__x__x_x_xx_x_x__.GetText (__x_xx____xx_x__x_xxxx ("^mCHq_+=980K9\u0003\u001DóéëóÉËûÀÖ", "ºÆ\u0002OW§"), 0, false),
                    _xxx__x__x__x_x_xx_x_x__.GetText (__x_xx____xx_x__x_xxxx ("ÅøôýÚÂÄÀÒ\u00AD§þ\u0094±\u0095\u0095²\u0094fYqdj@x[U4/'\".-\u0005\"\u000Bï", "\u001B|Ü\u000Fiì"), 0, false));
                return;
            }
            var _x_xxx_x_x_xxx_xx_x_xx_x = __x__xx__x___xxx_.____xxx___xxx_x_x_x_x (_x____x_xxxx_xx___xxxx__);
            if (_x_xxx_x_x_xxx_xx_x_xx_x == null) {
                return;
            }

            // Content stays only if its id equals that constant or matches a listed entry whose
            // flag is set; anything else returns with no message.
            if (_x_xxx_x_x_xxx_xx_x_xx_x._____xxx_xx_x____x__xxx.___xxxx_x_xx___xx_xxx_x != __xx___x___xxxx_x__x__.___x_xxx_xxxx_x_x__x_xxx._x__x_xxx_x_____x_xxxx &&
                !___x__x___xxx__xxxx_____._xxx_xxxx_x_xx_xxxxxxxx._x__x_xx____xxxx_xx_x_xx.Any (
                    _x__xxx_x__xx_x__x__x_ => _x__xxx_x__xx_x__x__x_._xx___xxx_x__x_x___xxxxx == _x_xxx_x_x_xxx_xx_x_xx_x._____xxx_xx_x____x__xxx.___xxxx_x_xx___xx_xxx_x &&
                    _x__xxx_x__xx_x__x__x_.___xxxxx_xxxxxxx_xx___xx))
            {
                return;
            }
            // The last argument is the optional flag, false unless the caller passes true.
            var _x_xxx_x_x_xxx_xx_x_xx_x2 = ((_xxx_xxxxxxxx____xx___x)_x__xxxxx_xxx__xx__).___xxxx___x_x_xxxx_____ (_xxx_x__x__x__x_xxx___xx.Id, _x_xxx_x_x_xxx_xx_x_xx_x, false, _xx_xxxx__xxxx____x_x);
            if (_x_xxx_x_x_xxx_xx_x_xx_x2.__x_xx_x___xxx_xxx_xxxx ()) {
                // On failure only the first error is shown, so the result must hold at least one
                // error whenever it reports failure.
                ___x__x___xxx__xxxx_____._x__x____x_xxx__x__x_xxx.___x_xx_x______xxx__xxx_ (_xxx__x__x__x_x_xx_x_x__.GetText (__x_xx____xx_x__x_xxxx ("FwjSFIP\u0012\u0006.8,q6\u000C\u0007\u000FçÝøøëÂÄÇ", "Å\u008B\u0006³Óò"), 0, false), _x_xxx_x_x_xxx_xx_x_xx_x2.Errors [0]);
                return;
            }
            if (_x_xxx_x_x_xxx_xx_x_xx_x2.Item._xxxx_____x_xxx_x___x__) {
                // The follow-up runs only when the attached item's flag is set; it builds a
                // wrapper, calls ___xx_x_x__x_x__xxxx___x on it, and uses its property if that is
                // non-null.
                ___x_xx_x_x___xxx_xxx_x __x___xxx_x_xxxx_xx__ = new (_x_xxx_x_x_xxx_xx_x_xx_x2.Item);
                __x___xxx_x_xxxx_xx__.___xx_x_x__x_x__xxxx___x (_x_xx__x_xx_xxx___x__x_x);
                if (__x___xxx_x_xxxx_xx__._______x__xxx_x_xxxx__xx != null) {
                    // The decoded object's _xxxx__xxx______x__x___x and the wrapper's property go
                    // to a second call; its first error is shown on failure, and nothing reverses
                    // the attachment above.
                    var _xxxxxx_xx___xx______xx_ = ((_xxx_xxxxxxxx____xx___x)_x__xxxxx_xxx__xx__).__x_xx_xx_xxxxxxxxxx_x__ (_x_xxx_x_x_xxx_xx_x_xx_x._xxxx__xxx______x__x___x,
                                             __x___xxx_x_xxxx_xx__._______x__xxx_x_xxxx__xx, false);
                    if (_xxxxxx_xx___xx______xx_.__x_xx_x___xxx_xxx_xxxx ()) {
                        ___x__x___xxx__xxxx_____._x__x____x_xxx__x__x_xxx.___x_xx_x______xxx__xxx_ (_xxx__x__x__x_x_xx_x_x__.GetText (__x_xx____xx_x__x_xxxx ("eyw}\u007f_GV+RJ\u0005\u0001\u0002do3\u0015M\u0019P\u001FfE.>)M \u001C", "aù4Ná\u0093\"\u0084ë5$"), 0, false), _xxxxxx_xx___xx______xx_.Errors [0]);
                    }
                }
            }
        }
    }
}
