/*
 * Runs actions on a list of items in an editor sheet and rewrites text with three string helpers.
 * The entry method passes the list and one selected element to a shared component. It then does
 * one of four things: hands the work to a callback, runs one built command, starts a background
 * task that builds content from the first item's text, or makes a direct fallback call. Two
 * helpers scan text through callbacks from a static scanner, collect edits and apply them in one
 * pass. The third collapses a bracketed label whose target matches it.
 */
using Ixlerio._xxxxx____x_x____xxxxx;
using Ixlerio._xxxxx_____x_x_x_xx_____;
using System;
using System.Threading.Tasks;
using WelreLio;
using System.Collections.Generic;
using System.Linq;
using WelreLio._x__x_xx___x___xxx__xxx_;

namespace Ixlerio._x_xx_x____x_x_x_xx__xx
{
    public partial class _______x_xx___x____x_x__ : IIxlerioSheet, IDisposable
    {
        /// <summary>
        /// The branches are tried in order and each one returns, so at most one path runs. The list
        /// must hold at least one item, because element 0 is read before any count check.
        /// </summary>
        public void __xx_xx__xx_xx_xxx___xx_(List<_____xx__x__xx__xxxxxx> __xxx_x_x_x___xxx_____x)
        {
            // First() throws if the call yields nothing. From that first result, the first element
            // whose boolean property is true is taken, or the type's default if none is.
            __x_x__x_xx___x_x_x_ __xxx__x_x_xxx____x = ___xxx__xxx__xx______xxx.______x_x__x_x_x_xx_x_.___x_xx___x_xx__x__x__xx(__xx_xxxx______xx______x, false, false, false).First().__x____x_x_xx_x__xxx_xx_.FirstOrDefault(_x__xxx__x__x_x___x____ => _x__xxx__x__x_x___x____._xx__xx___xxxxx__xx__xxx);
            ___xxx__xxx__xx______xxx.______x_x__x_x_x_xx_x_.__xx_x___xx_x______x_x_x(__xxx_x_x_x___xxx_____x, __xxx__x_x_xxx____x);
            // When this flag is set, the callback's first argument supplies its own component and
            // object, so the rest of the method is skipped.
            if (___xxx__xxx__xx______xxx._x___xxxx__x__x__xxxxx_x)
            {
                __x___xx_x_x___xxxx_xx__(default(___xxx_xx_xxxxxx__x_xxx?), (_____x_x_xx_xx___x_x____, _x__xx____xx_xxx_x__xx_) =>
                {
                    _____x_x_xx_xx___x_x____.______x_x__x_x_x_xx_x_.__xx_xx_xx_x_____x__xxx_(__xxx_x_x_x___xxx_____x, _____x_x_xx_xx___x_x____.___xxxx_x_x___x___xx);
                }
                );
                return;
            }
            // The first item's string is the target used by both later special branches.
            var _x_x_____x_______x__xxx_ = __xxx_x_x_x___xxx_____x[0]._xx_xx__x_x___xxx___x_x_(false, false);
            // All five conditions must hold, including a list of exactly one item. The handled
            // flag returned by the run call is ignored.
            if (__xx_x__xx_xxx_x__xxx.__x_____xx_x___x && ___xxx__xxx__xx______xxx.___xxxx_x_x___x___xx._x__xxxx____xxxx_xxx_ && __x_xx_x__x_xx____x___._x___xx__xxx_x_xx___xx(_x_x_____x_______x__xxx_) && ___xxx__xxx__xx______xxx._xxx_xx_xxxx_x_x_____x_x(___xxx__xxx__xx______xxx.___xxxx_x_x___x___xx.___xxxxxx___x___xx__x_x_, ___xxx__xxx__xx______xxx.___xxxx_x_x___x___xx.__x_x_xxx_x_xxx__x_x_) && __xxx_x_x_x___xxx_____x.Count == 1)
            {
                string location = __xx_x__xx_xxx_x__xxx._x_x_x______x_x____xxxxx(___xxx__xxx__xx______xxx.___xxxx_x_x___x___xx.___xxxxxx___x___xx__x_x_, ___xxx__xxx__xx______xxx.___xxxx_x_x___x___xx.__x_x_xxx_x_xxx__x_x_, false);
                string target = _x_x_____x_______x__xxx_;
                // The command is an encoded prefix, then the location, an encoded separator, the
                // target and an encoded suffix.
                string command = _x_xx_xxx__x_xxxx___x_x("O", "°«{<U\u00ADLq")
                             + location + _x_xx_xxx__x_xxxx___x_x("\nv", "") + target + _x_xx_xxx__x_xxxx___x_x("\u008B", "\u0004\u0086\u000B\r¨Ã");
                ___xxx__xxx__xx______xxx._x___x____xxxx_x__xx_x(command, out bool handled);
                return;
            }
            // This differs from the previous branch by requiring that property to be false and
            // another static flag to be set.
            if (__xx_x__xx_xxx_x__xxx.__x_____xx_x___x && !___xxx__xxx__xx______xxx.___xxxx_x_x___x___xx._x__xxxx____xxxx_xxx_ && __x_xx_x__x_xx____x___._x___xx__xxx_x_xx___xx(_x_x_____x_______x__xxx_) && _xx__x_xx_xx__x_xx_x_x__.__x_x_xxxxxx_xxxxx___xxx && __xxx_x_x_x___xxx_____x.Count == 1)
            {
                // The object is captured before the task starts, so the task keeps using it even
                // if the property later refers to another object.
                _xx__xx_x__x__xx_xx___xx _x__x_x____x_x_x_xxxxx_x = ___xxx__xxx__xx______xxx.___xxxx_x_x___x___xx;
                // Both outputs are ignored, and the background step below runs whatever they
                // report.
                ___xxxx_____xx_x_x__x_x_(_x_x_____x_______x__xxx_, out bool handled, out bool opened);
                Task.Run((Action)(() =>
                {
                    try
                    {
                        string _xx_x_x__xxxxx_x___x___x = WelreLio._x__x_xx___x___xxx__xxx_._x_xx__x_xxx_x_xx_x_xx__.___x_xxxx_xx___x____xxxx(_x_x_____x_______x__xxx_, 1000);
                        // A null or empty result ends the task without writing anything.
                        if (!string.IsNullOrEmpty(_xx_x_x__xxxxx_x___x___x))
                        {
                            _xx_x_x__xxxxx_x___x___x = _xx_x_x__xx__xx_x_xx_(_xx_x_x__xxxxx_x___x___x);
                            string content = _x_xx_xxx__x_xxxx___x_x("Ä", "Æ\u009CæU88g7H1")
                                         + _xx_x_x__xxxxx_x___x___x + _x_xx_xxx__x_xxxx___x_x("¸Ä", "")
                                         + _x_x_____x_______x__xxx_ + _x_xx_xxx__x_xxxx___x_x("\u008A", "Öë³Sä´c2õÏ");
                            string resolved = WelreLio._x__x_xx___x___xxx__xxx_._x_xx__x_xxx_x_xx_x_xx__._xx__xx__x_xxxx__x___x_(_x_x_____x_______x__xxx_, out string kind);
                            // The content is rebuilt only when resolution returns non-null and the
                            // kind equals one of two values. The rebuilt content puts the
                            // converted form between the fetched text and the target.
                            if (resolved != null
                                && (kind == _x_xx_xxx__x_xxxx___x_x("È×Ê²¸ú¹\u0087", "´\u0090¯¼Ì2©Ei\u0017]")
                                || kind == _x_xx_xxx__x_xxxx___x_x("Ôù¬", "Îàë\u0002\u0082Cc")))
                            {
                                string converted = __x_xx_x__x_xx____x___._xx__x_______x_x_x_x(resolved);
                                content = _x_xx_xxx__x_xxxx___x_x("+V%", "|³[ä_j\u008DVwÂjOs\u001Bd \u0087")
                                     + _xx_x_x__xxxxx_x___x___x + _x_xx_xxx__x_xxxx___x_x("\u0005w", "WxÕ²JQ\u0086Î")
                                     + converted + _x_xx_xxx__x_xxxx___x_x("¬Ñ»", "ß¦È6Æ³]\u0092")
                                     + _x_x_____x_______x__xxx_ + _x_xx_xxx__x_xxxx___x_x("\u0007", "w\u0088HåOGÈ\u0014£·o\u009FÛsÛ");
                            }
                            // The content is written using two values from the captured object's
                            // property, keyed by the target.
                            _xx___xxx_xx__xx__xxx_xx(_x__x_x____x_x_x_xxxxx_x.___xxxxxx___x___xx__x_x_.___xxxxxxxx__xx__xx__x__, _x__x_x____x_x_x_xxxxx_x.___xxxxxx___x___xx__x_x_.___x_x___xx_x_xxxxxx__x_, _x_x_____x_______x__xxx_, content);
                        }
                    }
                    catch (Exception ex)
                    {
                        // The task is not awaited, so exceptions are logged here with their text
                        // and the number 6846 rather than reaching the caller.
                        __xx____x_xx___xxx___x_x._xx_x___xx_xxxx_xx_x__x(WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(_x_xx_xxx__x_xxxx___x_x("\u0015/=\0\u001C\u0007\u0013îæ¯äøÔÇÓÚ©©©õ\u0089±¦Ñ\u008Fisf5hJ^]]\u0005f", "\u0017~+\u008F") + string.Format("{0}", ex), new object[0]), 6846);
                    }
                }));
                return;
            }
            // The same call as in the callback above, but using this instance's own object.
            ___xxx__xxx__xx______xxx.______x_x__x_x_x_xx_x_.__xx_xx_xx_x_____x__xxx_(__xxx_x_x_x___xxx_____x, ___xxx__xxx__xx______xxx.___xxxx_x_x___x___xx);
        }
        /// <summary>
        /// Each scanned match is either a link, detected by three checks, or plain text that is
        /// trimmed and split. A replacement is computed for each match, and only matches whose text
        /// changes are queued.
        /// </summary>
        private string ___xxx_____x_xx__xxxx_(string _xx_x_x__xxxxx_x___x___x, __xxx__xx______x_____ _____x___x__xxx_______xx)
        {
            List<_x____x__xx___x__x__xxx_> ____xx_x_xxxx______xxxx_ = new List<_x____x__xx___x__x__xxx_>();
            _________x_xx_xx_x____x_._xx_xx_xxx_xx__xxx_x__(_xx_x_x__xxxxx_x___x___x, (_xx__x_x_xxxx__x_x___x__, __xx_____x_x_xx____x___x) =>
            {
                // Short-circuit evaluation runs a later check only when the earlier ones fail, so
                // the out value comes from the last check tried.
                bool isLink = __x_xx_x__x_xx____x___.__x_xxxxxx_x___xxxxx___x(__xx_____x_x_xx____x___x, out string _x_xxxxx_x_x___x_x_) || __x_xx_x__x_xx____x___._xx_x_xx__x____xx__x_(__xx_____x_x_xx____x___x, out _x_xxxxx_x_x___x_x_) || __x_xx_x__x_xx____x___._______x_xx_x__xxx_x_x_(__xx_____x_x_xx____x___x, 1000, out _x_xxxxx_x_x___x_x_);
                if (!isLink)
                {
                    int index;
                    // Everything from the first marker onward is cut from the match.
                    if ((index = __xx_____x_x_xx____x___x.IndexOf(_x_xx_xxx__x_xxxx___x_x("H", "\u009E¦ÞG£+G\u001FÆ)ÈéT"))) != -1)
                    {
                        __xx_____x_x_xx____x___x = __xx_____x_x_xx____x___x.Remove(index);
                    }
                    // The suffix starts at the last marker and includes it, overwriting whatever
                    // the failed link checks left in the out value.
                    if ((index = __xx_____x_x_xx____x___x.LastIndexOf(_x_xx_xxx__x_xxxx___x_x("\u0014", "{Bçñ!w\\è¯Õ\u000f·[ò"))) != -1)
                    {
                        _x_xxxxx_x_x___x_x_ = __xx_____x_x_xx____x___x.Substring(index);
                    }
                }
                string _xx_x_x__xx__xxx_ = _x_xx_xxxxx_xx_______xxx(__xx_____x_x_xx____x___x, _____x___x__xxx_______xx, isLink, _x_xxxxx_x_x___x_x_, out string _x_xxx__x_x_x__x__x, _x___x_x_x_xxxxx_x_____);
                if (_xx_x_x__xx__xxx_ != __xx_____x_x_xx____x___x)
                {
                    // The recorded length is that of the possibly trimmed match, so any tail cut
                    // off above stays in the text unchanged.
                    ____xx_x_xxxx______xxxx_.Add(new _x____x__xx___x__x__xxx_(_xx__x_x_xxxx__x_x___x__, __xx_____x_x_xx____x___x.Length, _xx_x_x__xx__xxx_));
                }
            }
            );
            // Edits are gathered first and applied together, so every recorded position still
            // refers to the unmodified string.
            _xx_x_x__xxxxx_x___x___x = _x____x__xx___x__x__xxx_._____xx_x_xx__x_x__xxxxx(_xx_x_x__xxxxx_x___x___x, ____xx_x_xxxx______xxxx_);
            return _xx_x_x__xxxxx_x___x___x;
        }
        /// <summary>
        /// Every match the scanner reports is queued with an empty replacement, which removes it
        /// from the returned text.
        /// </summary>
        private string _xxx_xx__xx__xxxx____x__(string _x_xxxx___x_x_x___xx_x__)
        {
            List<_x____x__xx___x__x__xxx_> _x____xx_x_x_______x_x = new List<_x____x__xx___x__x__xxx_>();
            _________x_xx_xx_x____x_.__xxxx__xx_x_x___xxx_x_(_x_xxxx___x_x_x___xx_x__, (_xx__x_x_xxxx__x_x___x__, _xx__xxxx_x___x___xx__x) =>
            {
                _x____xx_x_x_______x_x.Add(new _x____x__xx___x__x__xxx_(_xx__x_x_xxxx__x_x___x__, _xx__xxxx_x___x___xx__x.Length, ""));
            }
            );
            _x_xxxx___x_x_x___xx_x__ = _x____x__xx___x__x__xxx_._____xx_x_xx__x_x__xxxxx(_x_xxxx___x_x_x___xx_x__, _x____xx_x_x_______x_x);
            return _x_xxxx___x_x_x___xx_x__;
        }
        private string ___x______x_x___xxxxxx_x(string ____x_xxx__xx_x_x_xxxxx_)
        {
            // Example: "[abcd](abcd)" has length 12, giving length 4 and targetStart 7. The
            // brackets sit at 0, 5, 6 and 11, and both substrings are "abcd", which is returned.
            // Inputs of length 8 or less are never collapsed, so two-character labels stay as they
            // are.
            if (____x_xxx__xx_x_x_xxxxx_.Length > 8 && ____x_xxx__xx_x_x_xxxxx_.Length % 2 == 0)
            {
                int length = ____x_xxx__xx_x_x_xxxxx_.Length / 2 - 2;
                int labelStart = 1;
                int targetStart = ____x_xxx__xx_x_x_xxxxx_.Length / 2 + 1;
                if (____x_xxx__xx_x_x_xxxxx_[labelStart - 1] == '[' && ____x_xxx__xx_x_x_xxxxx_[targetStart - 1] == '(' && ____x_xxx__xx_x_x_xxxxx_[labelStart + length] == ']' && ____x_xxx__xx_x_x_xxxxx_[targetStart + length] == ')')
                {
                    string label = ____x_xxx__xx_x_x_xxxxx_.Substring(labelStart, length);
                    string target = ____x_xxx__xx_x_x_xxxxx_.Substring(targetStart, length);
                    if (label == target)
                    {
                        return label;
                    }
                }
            }
            // Odd lengths, mismatched brackets and differing halves all return the input
            // unchanged.
            return ____x_xxx__xx_x_x_xxxxx_;
        }
    }
}
