/*
 * Pastes clipboard content in two ways: data in the application's own clipboard format is
 * deserialized into an exchange object, and plain text is inserted into the active editor or
 * handed to the platform layer. The execute override picks the route. When IsEditorFocused holds,
 * it receives internal-format data into the current attachment source or hands each
 * platform-copied item to a method. Otherwise TryPasteIntoEditor tries internal data, then link
 * text, then the editor's own handler, and the platform fallback runs last. The two string
 * overrides check in the same order: internal format first, then the platform flag. Members work
 * on static state of the base class and the platform object, and most text comes from Decode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x;
using WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x;
using WelreLio._xx_xx_x__xx______x____x;
using WelreLio;
using Xwt;
using ThoughtExchange = WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.___xxxxx_xx___x__xx___xx._xx_xx__xxxx________xxxx;
using ExchangedThought = WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx;
using TransferLinkType = WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x_____xx_xxx____xxxx_xx;
using TransferLinks = WelreLio._xxxx__x__xxx_xx_xx_x_x_._x_xxx___xxx___x_x_xx_x_;
// using Localizer = WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx; (joined: the global alias Localizer names the built class WelreLio.___xx_xxx_________xx_x__.Localization)
using ConnectionInfo = WelreLio._xx_xx_x__xx______x____x._x__x_x_xxxxx___x_xxxxxx._xx_xx__x_x__x_xx_x___;
using LogText = WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x;
using LoggerFactory = WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x._xx_x_x__xxx____x_x__;

namespace WelreLio.___x____x_x__x_x_x__xxx_.___x__xxx___x_x___x__x_x
{
    [__xx_____xx____x__xx__xx("Edit.Paste")]
    public class ___xx__x_xx____x___xxx_x : _xxxxxxx_x__xxxx___xx
    {
        /// <summary>
        /// One static logger shared by every method here, including the static helpers that have no
        /// instance.
        /// </summary>
        private static readonly ILogger Logger = LoggerFactory.GetLogger(Decode("", ""));

        /// <summary>
        /// True only when the base class's static member is set and its flag is on; a null member
        /// gives false instead of throwing.
        /// </summary>
        private bool IsEditorFocused
        {
            get
            {
                var w = _xxxxxxx_x__xxxx___xx._xxx__xx__x_x____xx_____;
                return w != null && w.__x_xx___xx____xx_x_xx_x;
            }
        }

        /// <summary>
        /// Same null guard as IsEditorFocused, but reads a different flag of the same member, so
        /// the two can differ.
        /// </summary>
        private bool IsEditorActive
        {
            get
            {
                var w = _xxxxxxx_x__xxxx___xx._xxx__xx__x_x____xx_____;
                return w != null && w.____x__x_xx_xx_xxx_x_x_x;
            }
        }

        /// <summary>
        /// If the current window has focus, or the member chain below is fully non-null with its
        /// final flag set, the answer is the base's static flag. Otherwise the result is true when
        /// there is no member, when it is not active, or when that same flag is set.
        /// </summary>
        public override bool __x__x_x_____x____x_xxx_(WelreLio._xx___xxxx_xx_x___x____ ____x_xxx_x______xxxx___)
        {
            var curWindow = _x_xxxx__x_xx_xx______x_.___xxx_xx_xxx_xx_xxx_xx_;
            // Each link in the chain is null-checked before the next is read; && binds tighter
            // than ||, so the whole chain forms the second alternative.
            if ((curWindow != null && curWindow.HasFocus)
                || _xxxxxxx_x__xxxx___xx._xxx__xx__x_x____xx_____ != null
                  && _xxxxxxx_x__xxxx___xx._xxx__xx__x_x____xx_____._xxxxx_____x_x__x_x_x_xx != null
                  && _xxxxxxx_x__xxxx___xx._xxx__xx__x_x____xx_____._xxxxx_____x_x__x_x_x_xx._x_x_x_x_x__x_x_xx_xx_xx
                      .___x____xx__xx_xxxx__xxx)
            {
                return _xxxxxxx_x__xxxx___xx.___x_xx_xxxxxx_xx___xx__;
            }

            // A null member short-circuits to true here before any of its properties are read.
            return _xxxxxxx_x__xxxx___xx._xxx__xx__x_x____xx_____ == null
                   || !_xxxxxxx_x__xxxx___xx._xxx__xx__x_x____xx_____.____x__x_xx_xx_xxx_x_x_x
                   || _xxxxxxx_x__xxxx___xx.___x_xx_xxxxxx_xx___xx__;
        }

        /// <summary>
        /// XORs each character with a mask made from the seed and the position. Applying it twice
        /// with the same seed restores the input.
        /// </summary>
        private static string Decode(string encoded, string seed)
        {
            // Reads the first four seed characters; their code values are summed and truncated to
            // a char. For example, four characters summing to 400 give key 400.
            var key = (char)(seed[0] + seed[1] +
                            seed[2] + seed[3]);
            var chars = encoded.ToCharArray();

            for (var i = 0; i < chars.Length; i++)
            {
                // With key 400 the mask is 400 % 255 = 145 at index 0 and 407 % 255 = 152 at index
                // 1. Because of % 255 the mask stays in 0..254, so only the low eight bits of each
                // character change.
                chars[i] = (char)(chars[i] ^ ((key + i * 7) % 255));
            }

            return new string(chars);
        }

        /// <summary>
        /// True only if the clipboard holds the internal format, its bytes are readable, and they
        /// deserialize into an exchange with at least one entry. Every internal-format branch below
        /// calls this first.
        /// </summary>
        protected bool ____xx_xx__x__xxxx__xx_x()
        {
            if (!Clipboard.ContainsData(_xxxxx_____x_xxxx___x.__xx__x_x_xx_xx_x__x_x_x)) return false;

            // get the value from our clipboad
            var raw = (byte[]) _x_x_x__xxx__x___x_x_.___xxxx_xxxxxxx__xxx_x__(_xxxxx_____x_xxxx___x.__xx__x_x_xx_xx_x__x_x_x);
            if (raw == null) return false;

            var exchangeObj = ThoughtExchange.___xx_x_x_xxxxxxx_xxxxx(raw);
            // An exchange that deserializes but holds no entries counts as no internal data.
            return exchangeObj != null && exchangeObj.___xxxxxx___x_xxxx_xxx_.Count() > 0;
        }

        /// <summary>
        /// Reports the platform's flag; the caption, execute and TryPasteIntoEditor branches
        /// consult it only after the internal format check fails.
        /// </summary>
        protected bool _x_x_xx_xxx__x_x_x_x___()
        {
            return _xxxxx_____x_xxxx___x.Platform.__xx___x_x____xxxx_x__xx;
        }

        /// <summary>
        /// Only when the base flag is set does it try the internal format, then the platform flag.
        /// Either value comes from the static helpers below; every other case defers to the base.
        /// </summary>
        public override string ___x_xxxx___x_x_xxxx__x(WelreLio._xx___xxxx_xx_x___x____ __xxxx_xx_xx___x____xxx_)
        {
            if (_xxxxxxx_x__xxxx___xx._xx________xx_xx_xx_xxxx)
            {
                if (____xx_xx__x__xxxx__xx_x())
                {
                    return _x___x_xxxx_xx__x_x__xx_();
                }

                if (_x_x_xx_xxx__x_x_x_x___())
                {
                    return _x____xx_x__x_______xx__();
                }
            }

            return base.___x_xxxx___x_x_xxxx__x(__xxxx_xx_xx___x____xxx_);
        }

        /// <summary>
        /// Builds the caption by counting exchange entries. One entry gives localized text, a
        /// separator and the first entry's property; several give localized text with the count;
        /// zero entries are logged and fall through to the base.
        /// </summary>
        public override string __x__x____xx_xxxx_xxx_x(WelreLio._xx___xxxx_xx_x___x____ __xxxxx_x__x_xx_xx_xx)
        {
            if (_xxxxxxx_x__xxxx___xx._xx________xx_xx_xx_xxxx)
            {
                if (____xx_xx__x__xxxx__xx_x())
                {
                    var exchangeObject = ThoughtExchange.___xx_x_x_xxxxxxx_xxxxx(
                        (byte[]) _x_x_x__xxx__x___x_x_.___xxxx_xxxxxxx__xxx_x__(
                            _xxxxx_____x_xxxx___x.__xx__x_x_xx_xx_x__x_x_x));
                    // The clipboard was deserialized again here rather than reusing the check's
                    // result, so the count reflects the current clipboard bytes.
                    var cThts = exchangeObject.___xxxxxx___x_xxxx_xxx_.Count();

                    if (cThts == 1)
                    {
                        return Localizer.GetText(
                                   __xxxxx_x__x_______xx_(1, Decode("", "ãõ\"Í\u001C³\u0093×ï]fiJG!1")), 1, false) +
                               Decode("ú", "V\u009DÍ\u0019M¡_2") +
                               exchangeObject.___xxxxxx___x_xxxx_xxx_.First()._xx___x_xx_xxx__xxx_xx__;
                    }

                    // The count is passed both as the numeric argument and as the string parameter
                    // of the localized text.
                    if (cThts > 1)
                    {
                        return Localizer.GetText(
                            __xxxxx_x__x_______xx_(cThts, Decode("", "")), 1, new[] { cThts.ToString() });
                    }
                    // Reached only when the exchange has no entries, which the earlier check
                    // should already have excluded, so control continues to the base caption.
                    Logger.__x_xx____xx__xx____x_xx(
                        LogText._____x__xxx_xx_xxxx_xx__(
                            Decode("ÃöÊÙÔÒµ\u008B£¿\u00AD\u0086\u0084\u0093\u008BeJzxyHN\u0012Z/):45\r\u0019QH_òåûîÅÁÄÄ\u0090", ".¼£\t\u001D_ª"),
                            Array.Empty<object>()));
                }
                else if (_x_x_xx_xxx__x_x_x_x___())
                {
                    // Exactly one platform-copied item selects the singular text; any other count,
                    // zero included, selects the second text.
                    if (_xxxxx_____x_xxxx___x.Platform.___x_x__x_x_xxxx_x__x__x().____x_xxxxxx_xxx_x_x__.Count == 1)
                    {
                        return Localizer.GetText(Decode("", ""), 1, false);
                    }

                    return Localizer.GetText(Decode("", "\u008E:¾A5"), 1, false);
                }
            }

            return base.__x__x____xx_xxxx_xxx_x(__xxxxx_x__x_xx_xx_xx);
        }

        /// <summary>
        /// Returns true as soon as one route inserts or handles something, and false when none
        /// applies, letting the caller run the platform fallback.
        /// </summary>
        private bool TryPasteIntoEditor()
        {
            // Filled by the link parser through ref below; only the link branches read it.
            var curThtId = new Guid();
            var attManager = _xxxxxxx_x__xxxx___xx._xxx__xx__x_x____xx_____;

            if (____xx_xx__x__xxxx__xx_x())
            {
                var exchangeObject = ThoughtExchange.___xx_x_x_xxxxxxx_xxxxx(
                    (byte[]) _x_x_x__xxx__x___x_x_.___xxxx_xxxxxxx__xxx_x__(_xxxxx_____x_xxxx___x.__xx__x_x_xx_xx_x__x_x_x));

                // When this editor flag is set, each entry is converted by an editor method
                // instead of using its property directly.
                if (attManager._xxx_xxxxx___xx_____x_x_._xxxxx_x__x__xxx_xxx_x_x.__x___garvabex_x
                    ._xxxxx__xxx_x____xx_xx_x)
                {
                    var s = new StringBuilder();

                    // Entries are emitted in the order of the id list, not the entry collection;
                    // ids with no matching entry are skipped silently.
                    foreach (var thtId in exchangeObject.___xx_x_xx__xxxxx___x)
                    {
                        var capturedId = thtId;
                        var thought = exchangeObject.___xxxxxx___x_xxxx_xxx_.FirstOrDefault(t => t.Id == capturedId);

                        if (thought != null)
                        {
                            s.Append(attManager._xxx_xxxxx___xx_____x_x_.__xx___x______x___xxx_xx(thought) +
                                     Decode("\u008C", ""));
                        }
                    }

                    var handled = false;
                    // The handled flag is ignored; reaching this point always reports success.
                    attManager._xxx_xxxxx___xx_____x_x_._xxxxx_x__x__xxx_xxx_x_x.____xx_xx___xxx_x__xx_xx(s.ToString(), out handled);
                    return true;
                }

                // Same loop as above, but appends each entry's property with a separator.
                var ss = new StringBuilder();

                foreach (var thtId in exchangeObject.___xx_x_xx__xxxxx___x)
                {
                    var capturedId = thtId;
                    var tht = exchangeObject.___xxxxxx___x_xxxx_xxx_.FirstOrDefault(t => t.Id == capturedId);

                    if (tht != null)
                    {
                        ss.Append(tht._xx___x_xx_xxx__xxx_xx__ + Decode("É", "\u008BÌ¬¾\u0005h"));
                    }
                }

                var ssHandled = false;
                attManager._xxx_xxxxx___xx_____x_x_._xxxxx_x__x__xxx_xxx_x_x.____xx_xx___xxx_x__xx_xx(ss.ToString(), out ssHandled);
                return true;
            }


            // Stays null if reading text fails, which sends control to the editor's own handler at
            // the end.
            string data = null;

            try
            {
                data = Clipboard.GetText();
            }
            catch (Exception e)
            {
                // A clipboard read failure is logged with the exception text and is not rethrown.
                Logger._____xx___xx_x_x_xx_x_x_(
                    LogText._____x__xxx_xx_xxxx_xx__(
                        Decode("ºeb~|D\u0007ZZ\u001C1/%*6\u0003\u001B\u0011[áåùçüÊÍÁÞá¼ª®©ÊË·\u0081bm\u007FbtKE\u0008\u0019", "") +
                        string.Format("{0}", e),
                        Array.Empty<object>()));
            }

            // Null, empty or whitespace text skips link parsing entirely.
            if (!string.IsNullOrWhiteSpace(data))
            {
                // Text with the link prefix is parsed; other text goes to the editor's own
                // handler.
                if (data.StartsWith(TransferLinks.__x___xxx_____x__xx_x_xx))
                {
                    var brainId = new Guid();
                    // The parser fills both ids through ref and reports which link type it found.
                    var transferLinkType = TransferLinks._x___x__x_xx____x__xx_x(data, ref brainId, ref curThtId);

                    // For this link type the thought is looked up locally when the link's id
                    // matches the current one, or else through the connections.
                    if (transferLinkType == TransferLinkType._x_xxx_xx_x_xx_xx___x_x_x___)
                    {
                        // The current member must be non-null and its id must equal the parsed
                        // brainId; otherwise the connection search below runs.
                        if (_xxxxxxx_x__xxxx___xx._x_xx____xxx__xx___x__xx != null
                            && _xxxxxxx_x__xxxx___xx._x_xx____xxx__xx___x__xx.____x_xxxx_____xxx_xxxx_ ==
                            brainId)
                        {
                            var fThtRes = _xxxxxxx_x__xxxx___xx._x_xx____xxx__xx___x__xx._x______x__xx__x_x_xxxxx(curThtId);

                            if (fThtRes.Succeeded())
                            {
                                var thought = fThtRes.Thought._xx___x_xx_xxx__xxx_xx__;
                                attManager
                                    ._xxx_xxxxx___xx_____x_x_._xxxxx_x__x__xxx_xxx_x_x.____xx_xx___xxx_x__xx_xx(
                                        Decode("j", "") +
                                        Ixlerio._x_x_xx__x__x_xxxxx___.____xxx_xx_____x_x_x_x__.__x___xx_____xxx_x(thought, true) + Decode("ú\u0086", "Îqb\u0005!Mt/") + data +
                                        Decode("\u000B#", "³\u001B¦¬\u0007ÖêÐ\u0092·\u000CÒx\u0004"), out bool _);
                                return true;
                            }
                        }
                        else
                        {
                            // Candidates are the base id followed by each enabled connection's id
                            // that differs from it, so the base id is never listed twice.
                            var relevantThts = new List<Guid>
                                                {
                                                    _xxxxx_____x_xxxx___x._x____xx___x______x_____
                                                };
                            // Order matters: the first candidate whose lookup succeeds wins and
                            // the loop returns.
                            relevantThts.AddRange(
                                _xxxxx_____x_xxxx___x._xx_xx___xx__xxx__xxx_x._xx_x_x_x___xx___xx_xx__.Where(
                                                       connection => connection._x_x_____xx______x_____ !=
                                                                     _xxxxx_____x_xxxx___x._x____xx___x______x_____
                                                                     && connection._x___x_x__xxx___x_xxx_x_)
                                                   .Select(connection => connection._x_x_____xx______x_____));

                            foreach (var tid in relevantThts)
                            {
                                var rtId = tid;
                                // SingleOrDefault throws if more than one link carries the same
                                // id, and gives null when none does.
                                var fThtRes = _xxxxx_____x_xxxx___x._xx_xx___xx__xxx__xxx_x.___xxxx_xxxx______x_xxxx(
                                    rtId, true, true, false).SingleOrDefault(
                                    link =>
                                        link.___xxx_xx_______xx___x__ == brainId);

                                // A candidate without a matching link is skipped, and the loop
                                // moves on.
                                if (fThtRes != null)
                                {
                                    var fRes = fThtRes._xxx_____xx_xx_xxxx__xxx
                                        .____x_xx_x__xx__xx_x___(
                                            brainId, curThtId);
                                    if (fRes.Succeeded())
                                    {
                                        var thought = fRes.Thought._xx___x_xx_xxx__xxx_xx__;
                                        attManager
                                            ._xxx_xxxxx___xx_____x_x_._xxxxx_x__x__xxx_xxx_x_x.____xx_xx___xxx_x__xx_xx(
                                                Decode("W", "ºñA\u001Emñ¤") +
                                                Ixlerio._x_x_xx__x__x_xxxxx___.____xxx_xx_____x_x_x_x__.__x___xx_____xxx_x(thought, true) + Decode("Ï±", "") + data +
                                                Decode("qU", ""), out bool _);
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                    else if (transferLinkType == TransferLinkType._x____xx___x______x____x)
                    {
                        // This link type always looks up in the current member, without comparing
                        // ids first; a null member here would throw.
                        var fThtRes = _xxxxxxx_x__xxxx___xx._x_xx____xxx__xx___x__xx._x______x__xx__x_x_xxxxx(curThtId);
                        if (fThtRes.Succeeded())
                        {
                            var thought = fThtRes.Thought._xx___x_xx_xxx__xxx_xx__;
                            attManager
                                ._xxx_xxxxx___xx_____x_x_._xxxxx_x__x__xxx_xxx_x_x.____xx_xx___xxx_x__xx_xx(
                                    Decode("Ç", "!úÐ¯;ykm") +
                                    Ixlerio._x_x_xx__x__x_xxxxx___.____xxx_xx_____x_x_x_x__.__x___xx_____xxx_x(thought, true) + Decode("[%", "à¤Y'÷§Ã4Ü\u009B\u0010¥Ï") +
                                    data + Decode("aE", ""), out bool _);
                            return true;
                        }
                    }

                    // Reached when no lookup succeeded. The last '/'-separated segment becomes the
                    // label: "a/b/c" gives "c", and text without '/' gives the whole text.
                    var comPos = data.Split('/');

                    if (comPos.Length != 0)
                    {
                        // The segment is passed to the same formatting helper that the thought
                        // names go through above, with the full link text kept after it.
                        var sThtId = comPos[comPos.Length - 1];

                        var s = Decode("ã", "\u0015öUWg/\u009EÌ·") +
                                Ixlerio._x_x_xx__x__x_xxxxx___.____xxx_xx_____x_x_x_x__.__x___xx_____xxx_x(sThtId, true) + Decode("cm", "\u008AÞ¢2³\u0001B+") + data +
                                Decode("£\u009B", "");

                        attManager._xxx_xxxxx___xx_____x_x_._xxxxx_x__x__xxx_xxx_x_x.____xx_xx___xxx_x__xx_xx(s, out bool _);

                        return true;
                    }
                }
                else
                {
                    // Plain text without the link prefix is left to the editor's handler; its
                    // result decides success.
                    if (attManager._xxx_xxxxx___xx_____x_x_._x__x_x__x_x____x_x___xx())
                    {
                        return true;
                    }
                }
            }
            else if (attManager._xxx_xxxxx___xx_____x_x_._x__x_x__x_x____x_x___xx())
            {
                return true;
            }
            // Reached when the editor's handler declines, or when the link branch produces
            // nothing.
            return false;
        }

        /// <summary>
        /// Order of tries: focused internal data, then focused platform items, then editor
        /// insertion, then the platform fallback. Each earlier success returns before the later
        /// ones run.
        /// </summary>
        protected override void _x__xxx___xxx_xx_xxx_x_(WelreLio._xx___xxxx_xx_x___x____ __xxxx_x___xx___x_xx____)
        {
            // The focused branch returns only when one of the two formats is present; otherwise
            // execution continues to the active check.
            if (IsEditorFocused)
            {
                // a shortcut so we can use our internal format too
                if (____xx_xx__x__xxxx__xx_x())
                {
                    // Receives the internal data into the base's current attachment source.
                    _x_x_xx_xxx__xxx_xxxx_xx(_xxxxxxx_x__xxxx___xx._x__x____x____x_xx___x);
                    return;
                }

                // Each platform-copied item is passed with the same attachment source, then a
                // single final call follows the loop.
                if (_x_x_xx_xxx__x_x_x_x___())
                {
                    foreach (var item in _xxxxx_____x_xxxx___x.Platform.___x_x__x_x_xxxx_x__x__x()
                                           .____x_xxxxxx_xxx_x_x__)
                    {
                        _xxxxx_____x_xxxx___x._xxx_xxxxx_x_xx___xxxx.__xxxxx__xxx_____xx__x__(
                            _xxxxxxx_x__xxxx___xx._x__x____x____x_xx___x, item);
                    }

                    _xxxxx_____x_xxxx___x._xxx_xxxxx_x_xx___xxxx._x_x_xx___x_x___xxxx_xx_();

                    return;
                }
            }

            // A failed or empty editor insertion falls through to the platform fallback below.
            if (IsEditorActive)
            {
                var pastedSomething = TryPasteIntoEditor();
                if (pastedSomething)
                    return;
            }

            // Runs whenever no earlier branch returned.
            _xxxxx_____x_xxxx___x.Platform._x__x_x____x_xxxx___x_();
        }

        /// <summary>
        /// Static caption for internal-format data that returns "" and logs on missing bytes,
        /// failed deserialization or zero entries. One entry adds a separator and the first entry's
        /// property; several use the count.
        /// </summary>
        public static string _x___x_xxxx_xx__x_x__xx_()
        {
            var raw = (byte[]) _x_x_x__xxx__x___x_x_.___xxxx_xxxxxxx__xxx_x__(_xxxxx_____x_xxxx___x.__xx__x_x_xx_xx_x__x_x_x);

            if (raw == null)
            {
                Logger.__x_xx____xx__xx____x_xx(
                    LogText._____x__xxx_xx_xxxx_xx__(
                        Decode("Z}sVMYL|*$$9\r\u0008\u0002\u0013<ðâ÷öÄ\u0088ÌÙÓ°ª»·\u0093ÇÞÕ\u0088ldg~HS]\u001B", "ó\u008Bs\u001Bç\u0007"),
                        Array.Empty<object>()));
                return "";
            }
            var exchangeObject = ThoughtExchange.___xx_x_x_xxxxxxx_xxxxx(raw);

            if (exchangeObject == null)
            {
                Logger.__x_xx____xx__xx____x_xx(
                    LogText._____x__xxx_xx_xxxx_xx__(
                        Decode("Qd|oF@[uQ-;06\u0001\u0015\n7\tíîýý¿ÅÂÚÏ£\u00A0¾¤þÕÌ\u0087\u0092m|w\u007FjV\u0002", ""),
                        Array.Empty<object>()));
                return "";
            }

            // The entries are counted once and reused for both the singular and plural checks.
            var cThoughts = exchangeObject.___xxxxxx___x_xxxx_xxx_.Count();

            if (cThoughts == 1)
            {
                return Localizer.GetText(Decode("\u0085¢¹¶\u0083\u0087\u0094Ù»bd`5rHCC[\u0011$</\u0006\0\u001B", ""), 0, false) + Decode("/", "") +
                       exchangeObject.___xxxxxx___x_xxxx_xxx_.First()._xx___x_xx_xxx__xxx_xx__;
            }

            if (cThoughts > 1)
            {
                return Localizer.GetText(
                    Decode("/\u001C\u0017ìéáò³áÏÛÍî\u0097¯¦¨\u0086¾\u0099\u0097u`faCsFDJ^*", ""),
                    new[] { cThoughts.ToString() });
            }

            // Only the zero-entry case reaches here.
            Logger.__x_xx____xx__xx____x_xx(
                LogText._____x__xxx_xx_xxxx_xx__(
                    Decode("lW)833\u0016*\u001C\u001E\u000EçãòèÅêÚØÙ¨®òº\u008F\u0089\u009A\u0094\u0095jx2)\0SFZI$\"%+q", "T#kU|¯Ñ\u000F"),
                    Array.Empty<object>()));
            return "";
        }

        /// <summary>
        /// Static caption for platform-copied items: one item gives the singular text; any other
        /// count, zero included, gives text parameterized by the count.
        /// </summary>
        public static string _x____xx_x__x_______xx__()
        {
            var cCopiedThts = _xxxxx_____x_xxxx___x.Platform.___x_x__x_x_xxxx_x__x__x()
                             .____x_xxxxxx_xxx_x_x__.Count;

            if (cCopiedThts == 1)
            {
                return Localizer.GetText(Decode("", "YäãI\u0086\u009E\u0094ÞÀyûâµ"), 0, false);
            }

            // This overload takes string parameters instead of the numeric and boolean arguments
            // used above.
            return Localizer.GetText(Decode("", ""), new[] { cCopiedThts.ToString() });
        }

        /// <summary>
        /// Returns the first entry of the clipboard's internal data and also returns a string from
        /// the exchange through the out parameter. On any failure it returns null with the out
        /// value null.
        /// </summary>
        public static ExchangedThought _x_x_x_x_xxxxxx____x_x_x(
            out string _xx__x_x__xx___x_x_x__xx)
        {
            // Set first so every early return leaves the out parameter assigned, as C# requires.
            _xx__x_x__xx___x_x_x__xx = null;
            
            // get the value from our clipboad
            var raw = (byte[]) _x_x_x__xxx__x___x_x_.___xxxx_xxxxxxx__xxx_x__(_xxxxx_____x_xxxx___x.__xx__x_x_xx_xx_x__x_x_x);

            if (raw == null)
            {
                Logger.__x_xx____xx__xx____x_xx(
                    LogText._____x__xxx_xx_xxxx_xx__(
                        Decode("CvJYTR5\u000B#?-\u0006\u0004\u0013\u000BäÅûûøÏÏ\u0091ÛÐ¨¹µ²\u008C\u009AÐÇÞre{nEADD\u0010", "À;£wX\u001Ad"),
                        Array.Empty<object>()));
                return null;
            }

            var exchangeObject = ThoughtExchange.___xx_x_x_xxxxxxx_xxxxx(raw);
            if (exchangeObject == null)
            {
                Logger.__x_xx____xx__xx____x_xx(
                    LogText._____x__xxx_xx_xxxx_xx__(
                        Decode("Pc}lGOZvP*:37>\u0014\t6\u000Eìíüò¾ÆÃÝÎ\u00A0¡¡¥ýÔË\u0086\u0091n}h~iW\u0005", "Àò¯\u00A0«í<½"),
                        Array.Empty<object>()));
                return null;
            }

            // Any entry count of one or more yields the first entry; the remaining entries are
            // ignored.
            if (exchangeObject.___xxxxxx___x_xxxx_xxx_.Count() >= 1)
            {
                _xx__x_x__xx___x_x_x__xx = exchangeObject._xx__xxxxxxxxx__xxx___;
                return exchangeObject.___xxxxxx___x_xxxx_xxx_.First();
            }
            else
            {
                Logger.__x_xx____xx__xx____x_xx(
                    LogText._____x__xxx_xx_xxxx_xx__(Decode("", "¹Í±£\u0006v"), Array.Empty<object>()));
            }

            return null;
        }

        /// <summary>
        /// Reads the internal clipboard bytes and delegates to the overload below; missing bytes
        /// end the call silently.
        /// </summary>
        public static void _x_x_xx_xxx__xxx_xxxx_xx(_xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.
                                                  IAttachmentSource _x_____xxxxxxxxxxxx__x__)
        {
            var raw = (byte[]) _x_x_x__xxx__x___x_x_.___xxxx_xxxxxxx__xxx_x__(
                _xxxxx_____x_xxxx___x.__xx__x_x_xx_xx_x__x_x_x);
            if (raw == null) return;

            _x_x_xx_xxx__xxx_xxxx_xx(_x_____xxxxxxxxxxxx__x__, raw);
        }

        /// <summary>
        /// Steps run in order, and each failure stops the rest: the base flag check with a message,
        /// deserialization, the connection check, receiving, then an optional creation step. The
        /// last parameter is passed straight to the receive call.
        /// </summary>
        public static void _x_x_xx_xxx__xxx_xxxx_xx(_xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.
                                                  IAttachmentSource _x_____xxxxxxxxxxxx__x__, byte[] _x_xx_x____xx_x_x__xxx__,
                                                  bool ___x__x_x___x_x_x_x___xx = false)
        {
            // With the base flag off, the user sees a localized title and message and nothing is
            // received.
            if (!_xxxxx_____x_xxxx___x._x_x____xx_x_xx_xxxxx_x_)
            {
                _xxxxx_____x_xxxx___x.__x___xx___x_xx___x_x__.__xxx__x__x___xxxx_x_x_(
                    Localizer.GetText(Decode("hGY&\u000F51+\u000F\u0002\u001AU×ù÷åÿÁÉçÕ\u0091º\u00A0", "mÞË\u0016Ý5\u0087«"), 0, false),
                    Localizer.GetText(Decode("$\u001B\u0015\u0012;áåçóÎÆ\u0081õÒ´²\u0093·\u0084·\u008F\u0086\u0088a_zvU@FAO\n$\u0001*0", ""), 0, false));
                return;
            }

            // Bytes that do not deserialize end the call silently.
            var exchange = ThoughtExchange.___xx_x_x_xxxxxxx_xxxxx(_x_xx_x____xx_x_x__xxx__);

            if (exchange == null)
                return;

            // Data tagged with a connection id other than the constant must match an enabled
            // connection; otherwise it is dropped silently.
            if (exchange._x__x_x_____x_xx_xxx_x.__x_xx_x__xx__xxxxxx___x != ConnectionInfo._x_xx__xx_xx__xxxxxx_x__ &&
                !_xxxxx_____x_xxxx___x._xx_xx___xx__xxx__xxx_x._xx_x_x_x___xx___xx_xx__.Any(
                    connection => connection._x_x_____xx______x_____ ==
                                  exchange._x__x_x_____x_xx_xxx_x.__x_xx_x__xx__xxxxxx___x &&
                                  connection._x___x_x__xxx___x_xxx_x_))
            {
                return;
            }

            // Receives into the source's id with the fixed false argument and the caller's flag.
            var receiveResult = _xxxxxxx_x__xxxx___xx._x_xx____xxx__xx___x__xx._x___x_xxxxxxxxx_x_xx_x_(_x_____xxxxxxxxxxxx__x__.Id, exchange,
                false, ___x__x_x___x_x_x_x___xx);

            // Only the first error is shown, under a localized title.
            if (receiveResult.HasAnyErrors())
            {
                _xxxxx_____x_xxxx___x.__x___xx___x_xx___x_x__.__xxx__x__x___xxxx_x_x_(
                    Localizer.GetText(Decode("", "+\u001Aa,ò,½H"), 0, false),
                    receiveResult.Errors[0]);
                return;
            }

            // The follow-up step runs only when the received item's flag is set.
            if (receiveResult.Item._xxx_xx_xxxx__x_x___x_xx)
            {
                // Built from the received item, then given the base's static member before its
                // result is read.
                var rr = new _xx_xxx__xxx_xx_x_x_xx__(receiveResult.Item);
                rr.______x____x_xx___xxx_x(_xxxxxxx_x__xxxx___xx._xxxx_xxxx_xxxxxxxxx___x);

                // A null result skips creation without any message.
                if (rr.____xxxxx__x_x____x____ != null)
                {
                    var createResult = _xxxxxxx_x__xxxx___xx._x_xx____xxx__xx___x__xx.__xx_xxx__xxxxxxxxxxxx__(
                        exchange.___xx__xx__xx__x__x_xx__, rr.____xxxxx__x_x____x____, false);

                    // As with receiving, only the first creation error is shown.
                    if (createResult.HasAnyErrors())
                    {
                        _xxxxx_____x_xxxx___x.__x___xx___x_xx___x_x__.__xxx__x__x___xxxx_x_x_(
                            Localizer.GetText(Decode("v':#69\0B6\u001Eèü¡Æü×ß×í¨¨»²´\u0097", ""), 0, false),
                            createResult.Errors[0]);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Overrides the base property with a constant, so it is false for every instance of this
        /// command.
        /// </summary>
        public override bool _________xxxx__xx_xxx
        {
            get { return false; }
        }
    }
}
