/*
 * Maps document positions to items and handles inline links, exposed as a sheet that can be
 * disposed. It hit-tests items at a position, reads the link under a position, decides whether a
 * selection may become a link, and inserts or edits links by replacing text spans. Link lookups
 * first scan the paragraph's text through a callback that visits each link match, then fall back
 * to ranges carried by the items returned for that paragraph. Every link edit is one or more
 * replace calls wrapped in a pair of bracketing calls, and link creation runs the linking check
 * first. Geometry queries are passed straight to another object, and Dispose releases resources
 * and detaches the event handlers the class holds.
 */
using Ixlerio._x_x___xx_x_x_x__x_____;
using Ixlerio.__xxxx__xx__x_xxxxxx___;
using SkiaSharp;
using System;
using System.Linq;
using WelreLio;
using WelreLio._x___xx___xx__x__x__x;
using WelreLio.___x_xx_x___xx__x__x;
using WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x;

namespace Ixlerio._x____x_x_xx_xxxx__xxxx 
{
    public partial class __xxx_x_x___x__x__x___x_ : IIxlerioSheet, IDisposable
    {
        /// <summary>
        /// Static logger shared by every instance of the class.
        /// </summary>
        private static readonly ILogger _xx_x___x_x__xx___x_ = _x_xxxx_xxxxxxxxx_x__x_x.GetLogger("MindmapExtensions");
        /// <summary>
        /// Returns the first non-null hit for the position, or null when the flag is off, the field
        /// is null, or no group yields a hit.
        /// </summary>
        internal ____xx_x___x_x__xxxx_xx __x_xx__xx_x_xx____xx___(__xxx_x___x__xxx__x_x_xx position)
        {
            // Both the flag and the field must be set before any lookup runs; otherwise the method
            // gives up at once.
            if (!_xx_x_xxx__xxxx_____x__x || _xxx_x_x__xx_x_x_x_xxxx_ == null)
            {
                return null;
            }

            // Fetches the item groups for the position's paragraph; the call may return null, so
            // it is checked before the loop.
            var groups = __x_______x_x__xxx_____x.___xxx_xxxx_xx__xxx__x(position.___x____x__x__x_x_xx__x_, true);
            if (groups != null)
            {
                foreach (var group in groups)
                {
                    // Empty groups are skipped, so group[0] below is never indexed on an empty
                    // group.
                    if (group.___xx_x_x_xx_xxx_x___xx_ > 0)
                    {
                        ____xx_x___x_x__xxxx_xx hit = null;

                        // When this check on the collapsed range (position, position) passes,
                        // every item in the group is tried in order and the first hit returns at
                        // once; otherwise only the group's first item is asked.
                        if (__x_xxxxx_x_xxx_xxxxxxxx.___xx_xx_x_xx_xxx_xx___(position, position))
                        {
                            foreach (var item in group)
                            {
                                // The items are cast to the item type to reach the hit method; an
                                // element of any other type would throw here.
                                hit = ((____xxxxx___xxx_x)item).__x_xxx__xxx_x_xx_xxx__x(position);
                                if (hit != null)
                                {
                                    return hit;
                                }
                            }
                        }
                        else
                        {
                            hit = group[0].__x_xxx__xxx_x_xx_xxx__x(position);
                        }

                        // A hit from the first-item branch returns here; a null hit moves on to
                        // the next group.
                        if (hit != null)
                        {
                            return hit;
                        }
                    }
                }
            }

            return null;
        }
        /// <summary>
        /// Returns the first item, in group and item order, whose compared position is at or after
        /// the given position, and throws when there is none. The linking check relies on this
        /// throw for positions past the last item.
        /// </summary>
        private ____xxxxx___xxx_x _x_xxxxx__x___xx___xx_x(__xxx_x___x__xxx__x_x_xx position)
        {
            foreach (var group in _x_xx__xx_xx___x_xx_(position.___x____x__x__x_x_xx__x_, ______x______x_x__xxxxxx, -1))
            {
                foreach (____xxxxx___xxx_x item in group)
                {
                    if (item.__xx_x_xx_x__xxx_x__x_x >= position)
                    {
                        return item;
                    }
                }
            }

            // The exception message is a decoded string with the position appended.
            throw new Exception(_xx_xx_xx__x______xx_("8ãç·ã¾ÂÉÇ\u009A\u00A0è\u009B³¥\u0090§\u009B\u0097d(iyo\u0004", "U)A»¬ºL\u0019¶\u000B\u0083") + position);
        }
        /// <summary>
        /// Reverses a per-character XOR. The seed is the sum of the key's first four characters, so
        /// the key must hold at least four. Character i is XORed with (seed + 7*i) % 255, because %
        /// binds tighter than ^. For example, with a seed of 300 and i = 2, the mask is (300 + 14)
        /// % 255 = 59. Applying the same key twice restores the input.
        /// </summary>
        private static string _xx_xx_xx__x______xx_(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
        /// <summary>
        /// First of four static value tables: six entries here, six in the next, then three and
        /// three.
        /// </summary>
        private static readonly _x_xx__xxxx__x____xxx[] _x__xx_xx_x_x_xx______x = new _x_xx__xxxx__x____xxx[]
        {
            _x_xx__xxxx__x____xxx._x_x_x_x_xxx___x_x_x__x_,
            _x_xx__xxxx__x____xxx._x__x_xxx__xx_xx_x_xx__,
            _x_xx__xxxx__x____xxx._x_x__xxxx_x_xxxx__x_,
            _x_xx__xxxx__x____xxx.__xx___x____x__xxxxxxxx_,
            _x_xx__xxxx__x____xxx._xxxx_xx__xxx_xxx___x_xx,
            _x_xx__xxxx__x____xxx._x_x__xx_x_xxxx_____x_x
        };
        private static readonly _x_xx__xxxx__x____xxx[] _x_x___x__x_xxxxx_x_x__ = new _x_xx__xxxx__x____xxx[]
        {
            _x_xx__xxxx__x____xxx._____x__xx_x___x_x____x_,
            _x_xx__xxxx__x____xxx.___xx_x_x_xx__x_x__xxxxx,
            _x_xx__xxxx__x____xxx.__xx___x____xxxx_xxx_xx_,
            _x_xx__xxxx__x____xxx._xx__xxxxx___x__x_xx__x,
            _x_xx__xxxx__x____xxx._xxx__x__x__xx__xxx_xxx,
            _x_xx__xxxx__x____xxx.__xxxxx_x____xx_xxx_xxx
        };
        private static readonly _x_xx__xxxx__x____xxx[] __x____xxxxx_xx____xx_ = new _x_xx__xxxx__x____xxx[]
        {
            _x_xx__xxxx__x____xxx._xx____xx_x____x__x_xxx,
            _x_xx__xxxx__x____xxx.___xx__xxxxx___x_x___x_,
            _x_xx__xxxx__x____xxx._x__xxx___x___x___xxxxx
        };
        private static readonly _x_xx__xxxx__x____xxx[] __xx_x_xx_xx____xxx___ = new _x_xx__xxxx__x____xxx[]
        {
            _x_xx__xxxx__x____xxx._xxx_xxxx___x_x__x____xx,
            _x_xx__xxxx__x____xxx.__xx_xx_xxxxxxx_____xxx_,
            _x_xx__xxxx__x____xxx._x_x__xxx__xxx__x_x__x__
        };
        /// <summary>
        /// These decoded strings are computed once, when the class is initialised.
        /// </summary>
        private static readonly string __x___x___x__x_xxx_xx_ = _xx_xx_xx__x______xx_("Ó\u009F\u0090b,pv@[\\\u000B\u001F)*&1BG\u001D\u0007\u001Fðïå¥½\u008Eöê\u0099\u009Fãù÷ì\u009DÎÓ\u0095lj|~}N\u0011\u0011W :$22\u0013\u00057\u001DéóáçÀ\u008DÏÕÑË\u008B¬\u00A0³¾Á«©×['H2\0\u0017",
            "");
        private static readonly string ___x_x_____x_xx_x____x_ = _xx_xx_xx__x______xx_(@"ï÷öè™Ä¤Š¨ûÁÖ’šÔ¹©¥_‘˜˜˜ú˜…Éßãý¹·×¶ò¬òpîojpͳhÖájùc»Õʲʭ®¦“§3;<ÞÞÝħöÆÒ3<9¬3»˜Ђ±³ª°«¬«ª¬´¼Ä®ïÞ½¯¯¦¯±£¨¯­©®³ª}Â|§{}srnQ[Ud\\_±´¬·±´´³´µ²³³³³¼¼½½¾¾º÷ú¾øû½½¾µÜØæ×Ø×ÒÖÒÕÜÒÔÒÕÐß¶Ê×ÉÑÙ̬Ó΢ÓÛ¶³¯³¶°±²·µÞÓßØÎÖÍÞ¬ÑÙ½ÖÙË̵…Áò¬ÔÙÙÕÓÑÒÏÍÍÌÜÍ¿ÇÆÈÆÊ¿Ä^QrºÂÆÊÑβÂÄËÆÀµÁÅÆÅ›""IÌÑÄÊÅÏͼÇÉÌÉ»¨Î²¦É¿ÉÏ¿Ê½¹²²°±±º¨·\0\0\n\u0007\0\0\0 ""!",
            "");
        private static readonly string _xx___x_x___x_xxx_x_xxx_ = _xx_xx_xx__x______xx_("c$+2wJ;\0]T¼´¿²ÃÈ\u0084\u009E\u0084ë©°·ú",
            "'hãÉr*\u0090\u0017\u0010Oâ)Ëi");
        private static readonly string _x_xxxxx__xx_x_x_x_x__ = _xx_xx_xx__x______xx_(@"na`ddce\§”²­£Ò¹³³¼ Ï¸¿¿¿¿½»-£º°Ãt»»…ˆÑʼ®¿³¾Zaa‚ƒƒƒ|_^^_aecyx.A+<9+——S»ÖÖмñÑÅÀ·ôÀ¼½²²²±°¯¬¬¬\u009f¥¢ÀÂÃ*¶ÀÍܑ”œœó¼¿ì†h,><""»ºÜÜÛ=©¼À½ˆ©‚â⸋ÌâÂÏàÈãÜÜÞÖÃÄÄ×ÏÙ´¶Ä◻ݗd†|:LCF[\r- ¾ßÜÝ⥞¥Ö”ארแ♂50\u0085”ߠ׬ÞíŽîÀÕÕÐúÇÃ♀±½Ë¨§á»ÂÄýÚ®DD@4,#\nLöì‡¼£Í¨ÛÊïÜÕ¨¦°ÙÊÊÇÆÇÕ‚Ñÿ¯ã® ×ÒÑß?^yz~¤Ïù†]Îí┐∟≥уܰª²¯¬˜´ó¥¬ôīOn¨V_TQLJ«Í³┬óÑÍGNÅèôðEL[<76:<75è³”÷éØ×ØÙÙØØØÙÙèÙ♁ª½▄Ü♥1áJJK@>Aî8![]]\\[Z[Z¥¥¥kjhhm✪¤èyT¸¹¦¦¥K.¬»¬¬«

CÕO#%8777§¤¢¥¥£ë ♠♂777¥¤§£Ÿ¤\u2077¤£§¥¦¤ˆƒü¦¤¢‘‘ôôÁ",
            "#´\u000B:");
        /// <summary>
        /// Pairs one item with a bool flag that starts false and can be set later; the item itself
        /// can only be set in the constructor.
        /// </summary>
        private class __x_x_x___xx_x_x_x____xx
        {
            internal _xx___x___xxx_xx_xx_xx_ __x___xxx_xx_xx_xx_xxxxx { get; private set; }
            internal bool _x_xx_x_x____x____x__ { get; set; }
            internal __x_x_x___xx_x_x_x____xx(_xx___x___xxx_xx_xx_xx_ item)
            {
                __x___xxx_xx_xx_xx_xxxxx = item;
                _x_xx_x_x____x____x__ = false;
            }
        }

        /// <summary>
        /// Rewrites the link under the position so that it shows the given text and target, or adds
        /// a target to an inline range when there is no such link.
        /// </summary>
        public void _x_x____xx__xx___x___x_x(__xxx_x___x__xxx__x_x_xx position, string text, string target)
        {
            // The position's offset within its paragraph is compared against link spans below.
            int offset = position._x_x__x__xx__xxxxx__xx__;

            __xxxx__x___xxxx_x__x_x_._xxx_xx_____x____xxxxxx_ foundLink = null;
            // Visits each link match in the paragraph's text. Spans are inclusive at both ends, so
            // an offset just past a link's end still counts. When several links match, the last
            // one visited wins.
            __x__x__xxxx__x_xxxx__._xx_x_x_____x_x__xx____x(__x_xxxxx_x_xxx_xxxxxxxx._____x_x___x_xx_xxxxxx__(position.___x____x__x__x_x_xx__x_), link =>
            {
                if (link.___xx___x____x___ <= offset && link.___xx___x____x___ + link._x_xx__xxx___xxxx__xx__ >= offset)
                {
                    foundLink = link;
                }
            });

            if (foundLink != null)
            {
                // Nothing is changed when both the text and the target already match, so an
                // unchanged edit records no bracketed step.
                if (foundLink._____x__x_x_x____xxxx_x_[1]._x_xxx_x__x__x_x__xx_xx != text || foundLink._____x__x_x_x____xxxx_x_[2]._x_xxx_x__x__x_x__xx_xx != target)
                {
                    __x_____x_xx_x_x_____x_(_xx_xx_xx__x______xx_("", "ëÌFÐ:Ý\u0018.\u009F\u0014\u001Bô¸"), false);

                    // A null target means the whole link span, from its start to start plus
                    // length, is replaced by the plain text alone.
                    if (target == null)
                    {
                        ___x__x_x_xx___xx___x(text, new __xxx_x___x__xxx__x_x_xx(position.___x____x__x__x_x_xx__x_, foundLink.___xx___x____x___), new __xxx_x___x__xxx__x_x_xx(position.___x____x__x__x_x_xx__x_, foundLink.___xx___x____x___ + foundLink._x_xx__xxx___xxxx__xx__), out bool replacedWhole, false);
                    }
                    else
                    {
                        // The target group is replaced before the text group, and both spans were
                        // measured before either edit. If the text appears before the target in
                        // the line, changing the target first leaves the text offsets still valid.
                        if (foundLink._____x__x_x_x____xxxx_x_[2]._x_xxx_x__x__x_x__xx_xx != target)
                        {
                            ___x__x_x_xx___xx___x(target, new __xxx_x___x__xxx__x_x_xx(position.___x____x__x__x_x_xx__x_, foundLink._____x__x_x_x____xxxx_x_[2]._xxxx_____xx_x__x_x_x), new __xxx_x___x__xxx__x_x_xx(position.___x____x__x__x_x_xx__x_, foundLink._____x__x_x_x____xxxx_x_[2]._xxxx_____xx_x__x_x_x + foundLink._____x__x_x_x____xxxx_x_[2].__x_x_xx__x_x_xxx__x_x__), out bool replacedTarget, false);
                        }

                        if (foundLink._____x__x_x_x____xxxx_x_[1]._x_xxx_x__x__x_x__xx_xx != text)
                        {
                            ___x__x_x_xx___xx___x(text, new __xxx_x___x__xxx__x_x_xx(position.___x____x__x__x_x_xx__x_, foundLink._____x__x_x_x____xxxx_x_[1]._xxxx_____xx_x__x_x_x), new __xxx_x___x__xxx__x_x_xx(position.___x____x__x__x_x_xx__x_, foundLink._____x__x_x_x____xxxx_x_[1]._xxxx_____xx_x__x_x_x + foundLink._____x__x_x_x____xxxx_x_[1].__x_x_xx__x_x_xxx__x_x__), out bool replacedText, false);
                        }
                    }

                    // Closes the bracket opened before the replacements, then returns so the
                    // fallback branch is not also run.
                    __xx_xxxxx___x_xx___(_xx_xx_xx__x______xx_("", "Ò┴²"));
                    return;
                }
            }
            else
            {
                // With no link under the position, only a non-null target can have any effect.
                if (target == null)
                {
                    return;
                }
                var groups = __x_______x_x__xxx_____x.___xxx_xxxx_xx__xxx__x(position.___x____x__x__x_x_xx__x_, true);
                if (groups != null)
                {
                    foreach (var group in groups)
                    {
                        foreach (____xxxxx___xxx_x item in group)
                        {
                            // Every range that contains the position and has a non-null property
                            // is replaced with the target. There is no break, so several matching
                            // ranges each get their own bracketed replace.
                            foreach (__xx____x_x_xxxxxxxx range in item._xxxxxxx_____x___x_x____())
                            {
                                if (range.___xx_x____x__x__x_x_xx <= position && range.__x__x__x_x_xxxx____xx >= position && range.____xx__x_x_x_x_xx____xx != null)
                                {
                                    __x_____x_xx_x_x_____x_(_xx_xx_xx__x______xx_("gY3&0;:*\u0004\u001A\u0010Ãý¢", ""), false);

                                    ___x__x_x_xx___xx___x(target, range.___xx_x____x__x__x_x_xx, range.__x__x__x_x_xxxx____xx, out bool replacedRange, false);

                                    __xx_xxxxx___x_xx___(_xx_xx_xx__x______xx_("ÈÄØÃ×Þ¡\u0087»·\u008B¦\u009AÇ", ""));
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reports the link at a position: its text, target, start and end, and whether it came
        /// from an item range rather than from the paragraph's link text. All outputs stay null, or
        /// false, when nothing is found.
        /// </summary>
        public void _xx___xx___xxxxx__x_x___(__xxx_x___x__xxx__x_x_xx position, out string text, out string target, out __xxx_x___x__xxx__x_x_xx start, out __xxx_x___x__xxx__x_x_xx end, out bool isInline)
        {
            isInline = false;

            if (position == null)
            {
                // A null position falls back to a static default position.
                position = __x_x__xx____xxx__x_x_x_.__x__xxx__x_____x_xx_x._xx_x_xx___x_xxxxxx__xxx;
            }

            int offset = position._x_x__x__xx__xxxxx__xx__;

            string linkText = null;
            string linkTarget = null;

            __xxx_x___x__xxx__x_x_xx linkStart = null;

            int linkLength = 0;

            // Scans the transformed paragraph text with the same inclusive span test as the
            // editing method. The last matching link fills the text, target, start and length.
            __x__x__xxxx__x_xxxx__._xx_x_x_____x_x__xx____x(__x_xxxxx_x_xxx_xxxxxxxx._______x__x__x_xxxxx(__x_xxxxx_x_xxx_xxxxxxxx._____x_x___x_xx_xxxxxx__(position.___x____x__x__x_x_xx__x_), position.___x____x__x__x_x_xx__x_), link =>
            {
                if (link.___xx___x____x___ <= offset && link.___xx___x____x___ + link._x_xx__xxx___xxxx__xx__ >= offset)
                {
                    linkText = link._____x__x_x_x____xxxx_x_[1]._x_xxx_x__x__x_x__xx_xx;
                    linkTarget = link._____x__x_x_x____xxxx_x_[2]._x_xxx_x__x__x_x__xx_xx;
                    linkStart = new __xxx_x___x__xxx__x_x_xx(position.___x____x__x__x_x_xx__x_, link.___xx___x____x___);
                    linkLength = link._x_xx__xxx___xxxx__xx__;
                }
            });

            // The item ranges are searched only when the text scan found neither a text nor a
            // target.
            if (linkText == null && linkTarget == null)
            {
                var groups = __x_______x_x__xxx_____x.___xxx_xxxx_xx__xxx__x(position.___x____x__x__x_x_xx__x_, true);
                if (groups != null)
                {
                    foreach (var group in groups)
                    {
                        foreach (____xxxxx___xxx_x item in group)
                        {
                            foreach (__xx____x_x_xxxxxxxx range in item._xxxxxxx_____x___x_x____())
                            {
                                // Only ranges flagged by the bool property count. These ranges
                                // yield a target with a null text and set isInline to true.
                                if (range.___xx_x____x__x__x_x_xx <= position && range.__x__x__x_x_xxxx____xx >= position && range._x__xxx_x_______xxx___xx)
                                {
                                    linkTarget = range.__x______xxxx_x__x____x_;
                                    linkText = null;
                                    linkStart = range.___xx_x____x__x__x_x_xx;
                                    isInline = true;

                                    // For targets with either decoded prefix, only the part after
                                    // the first ':' counts towards the length. For example,
                                    // "ab:cdef" has the colon at index 2, so Substring(3) gives
                                    // "cdef" and a length of 4. Other targets use their full
                                    // length.
                                    if (linkTarget.StartsWith(_xx_xx_xx__x______xx_("YQWx", "å\u000ErÆ\u0088Nö\\a")) || linkTarget.StartsWith(_xx_xx_xx__x______xx_("", "Ép\u000E\u0086})T")))
                                    {
                                        linkLength = linkTarget.Substring(linkTarget.IndexOf(':') + 1).Length;
                                    }
                                    else
                                    {
                                        linkLength = linkTarget.Length;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            text = linkText;
            target = linkTarget;
            start = linkStart;
            // End is the start advanced by the length, and stays null when no link start was
            // found.
            end = linkStart == null ? null : __xxx_x___x__xxx__x_x_xx.__x____x___x____xxxxx__x(linkStart, linkLength);
        }

        /// <summary>
        /// Decides whether the range from..to may become a new link. Each test below returns false,
        /// and only a range that passes all of them returns true.
        /// </summary>
        public bool _xx___x_x_xx_xxxx__x_x_x(__xxx_x___x__xxx__x_x_xx from, __xxx_x___x__xxx__x_x_xx to)
        {
            // When the range is collapsed, a link already at that point rules it out.
            if (from == to)
            {
                _xx___xx___xxxxx__x_x___(from, out string linkText, out string linkTarget, out __xxx_x___x__xxx__x_x_xx linkStart, out __xxx_x___x__xxx__x_x_xx linkEnd, out bool isInline);

                if (linkTarget != null)
                {
                    return false;
                }
            }

            if (from.___x____x__x__x_x_xx__x_ != to.___x____x__x__x_x_xx__x_)
            {
                return false;
            }

            // Both ends must resolve to items with the same value of this property. A position
            // past every item makes the lookup throw rather than return false.
            if (_x_xxxxx__x___xx___xx_x(from)._x_xxxxx_______x_x____x_ != _x_xxxxx__x___xx___xx_x(to)._x_xxxxx_______x_x____x_)
            {
                return false;
            }

            string selectedText = __x_xxxxx_x_xxx_xxxxxxxx.____xxx___x____x______xx(from, to, false);

            // A selection that contains either constant cannot be linked.
            if (selectedText.Contains(__x__x__xxxx__x_xxxx__._xxx__xx___x_xx_x_xxx__)
                || selectedText.Contains(__x__x__xxxx__x_xxxx__._xx_x_x__xx___xx__xx__x_))
            {
                return false;
            }

            bool canLink = true;

            __x__x__xxxx__x_xxxx__._xx_x_x_____x_x__xx____x(__x_xxxxx_x_xxx_xxxxxxxx._____x_x___x_xx_xxxxxx__(from.___x____x__x__x_x_xx__x_), link =>
            {
                // && binds tighter than ||, so this tests three cases: a link covering from, a
                // link covering to, or a link lying wholly between them. For example, a link at
                // index 10 with length 5 covers 10..15, so from = 12 blocks linking.
                if (link.___xx___x____x___ <= from._x_x__x__xx__xxxxx__xx__ && link.___xx___x____x___ + link._x_xx__xxx___xxxx__xx__ >= from._x_x__x__xx__xxxxx__xx__ || (link.___xx___x____x___ <= to._x_x__x__xx__xxxxx__xx__ && link.___xx___x____x___ + link._x_xx__xxx___xxxx__xx__ >= to._x_x__x__xx__xxxxx__xx__ || link.___xx___x____x___ >= from._x_x__x__xx__xxxxx__xx__ && link.___xx___x____x___ + link._x_xx__xxx___xxxx__xx__ <= to._x_x__x__xx__xxxxx__xx__))
                {
                    canLink = false;
                }
            });

            return canLink;
        }


        /// <summary>
        /// Inserts a link by replacing from..to with decoded pieces joined around the text and the
        /// target. The method does nothing when the linking check fails.
        /// </summary>
        public void _x_x_xx_x_xx__x__xx_(__xxx_x___x__xxx__x_x_xx from, __xxx_x___x__xxx__x_x_xx to, string text, string target)
        {
            if (!_xx___x_x_xx_xxxx__x_x_x(from, to))
            {
                return;
            }

            ___x__x_x_xx___xx___x(_xx_xx_xx__x______xx_("o", "ÂM\u0010\u0014©ÎSMG") + text + _xx_xx_xx__x______xx_("\u0006J", "") + target + _xx_xx_xx__x______xx_("}", "\u009Eª¹Q^ÊÃ1\u0081"), from, to, out bool replaced, false);
        }

        /// <summary>
        /// This and the next three geometry queries pass straight through to the same object and
        /// return its results unchanged.
        /// </summary>
        public SKRect _xxxx__x__x_x_xxx___xxxx(__xxx_x___x__xxx__x_x_xx position)
        {
            return __x_xxxxx_xxxx___xx_x___.__x___x__x___x_xx__x_(position);
        }

        public SKPoint _x_x__xxx__xx__x_xxx_xx_(__xxx_x___x__xxx__x_x_xx position, out float left, out float top, out float right, out float bottom, out ____xxxxx___xxx_x item)
        {
            return __x_xxxxx_xxxx___xx_x___.________xx___xx__x___(position, out left, out top, out right, out bottom, out item);
        }

        public SKRect _xx_____x_xx___x_x____(__xxx_x___x__xxx__x_x_xx position)
        {
            return __x_xxxxx_xxxx___xx_x___.__x_x__x_xx_xxx_xxx__xx_(position);
        }

        public __xxx_x___x__xxx__x_x_xx __x___xxx__xxx_xx__xxx_(float x, float y, bool snap)
        {
            return __x_xxxxx_xxxx___xx_x___._x_x___xxxxxx_x_x_x_xxx_(x, y, snap);
        }
        /// <summary>
        /// Releases two resources, detaches the handlers from the events they were attached to, and
        /// finally passes this instance and its field to a last call.
        /// </summary>
        public void Dispose()
        {
            _xx_xx__x_x_xxxxxxx_xxxx._____xx___xxxxxx_xx___x(__x__xx__xxxxxx_x_xxx_xx);
            _xx_xx__x_x_xxxxxxx_xxxx._____xx___xxxxxx_xx___x(____x____xx_______x_x__);

            ____x___x_____xxxx_____._x__x_x_xxx___x_x___xx_(___x_xx_xxxx_x_x_x_x___);
            _x_xxx_xx_xx___xxx__x__.__x_x_x__xxxxxx_xx____x(_xxx___xx____x__xx_);
            // Three events share one handler, so each of the three must be removed separately.
            __x_xxxxx_x_xxx_xxxxxxxx.____xx_xx_x___xx_x_xxx -= __x_x_xxxxxx___xx__x__xx;
            __x_xxxxx_x_xxx_xxxxxxxx._________xxxx______x__x_ -= __x_x_xxxxxx___xx__x__xx;
            __x_xxxxx_x_xxx_xxxxxxxx._x_x_xxx_x_x_x_xx_xxx___ -= __x_x_xxxxxx___xx__x__xx;
            __x_xxxxx_x_xxx_xxxxxxxx.__x_x_xxx__xx_xx___xx_x -= _x__xxxx__xx_x__x_;
            __x_xxxxx_x_xxx_xxxxxxxx._xx_xxx_x_xx___x_x_x_x_x -= _x_xx___xx_____x_xxxx_x_;
            _xx_xx__x_x_xxxxxxx_xxxx._xxxx__x_xx_xxx_xxx_x_ -= _xx_x_x_x_xxxxxxxxx__x_x;

            ____xxxxx__x_x__xxx_x__x.___x_x__xx_x_xxxx____xx._x_x_x_x_x_xxx__x_xxxx(this, __x_______x_x__xxx_____x);
        }
    }
}
