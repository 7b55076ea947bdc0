/*
 * Forwards commands to the abstract _xxx__x_x__x__xx__x_ and turns a lookup driven by query and
 * text into a _x__x_x___xx_xx_x__x_ result. The two public wrappers build a
 * ____x____xxxx___x_____x_ target from an IAttachmentSource and forward to the abstract member,
 * which a subclass implements. __xxxx___xxxx__x_xx_____ first checks text against a pattern. It
 * then calls _xxx_xxx__xx_____x__xxx._x___x_xxxxxx_xx_x_xx with the field __xxxxx_x___xx_x____x___
 * and all its own parameters, and branches on markers in the returned data. When the lookup sets
 * the marker that needs a decision, a choice among four option texts is obtained from
 * ____x___x_xxx___x_xxxxxx. That choice leads to an attach, an attach after a preparatory step, a
 * navigation, or a plain message result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio;
using System.Text.RegularExpressions;
using Resources = WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x;

namespace WelreLio._xx__x_x_x_x__x___x__xxx {
    public abstract partial class _xxxx__xx_xx___x__x_xxx {
        #region Methods

        /// <summary>
        /// Abstract, so a subclass supplies the work. Both wrappers below route into it with a
        /// target built from an IAttachmentSource.
        /// </summary>
        public abstract WelreLio._xxxxx_xx____x__xx_x_x_._x_____x___xx___x_____xx._x__x_x___xx_xx_x__x_ _xxx__x_x__x__xx__x_(string command, WelreLio._xx__x_x_x_x__x___x__xxx.____xx__xxxxx_xx__xx_xx.____x____xxxx___x_____x_ target, Dictionary<string, WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xx____x___x__xxxxxxx> attachments, _xxxxxxx_x_xx_xx____x__ format, bool silent, params string[] arguments);

        /// <summary>
        /// Passes a null command, so the implementation receives null as the command name. The
        /// target pairs the source with the ___xx_x_x_xx_______x__x._xx___xx__xxxx_xx____x_ mode,
        /// the same mode used by _x_xx___xx_x_x_xx_xxx_x.
        /// </summary>
        public WelreLio._xxxxx_xx____x__xx_x_x_._x_____x___xx___x_____xx._x__x_x___xx_xx_x__x_ _xxx__x_x__x__xx__x_(WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___.IAttachmentSource source, Dictionary<string, WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xx____x___x__xxxxxxx> attachments, _xxxxxxx_x_xx_xx____x__ format, bool silent, params string[] arguments)
            => _xxx__x_x__x__xx__x_(
                null,
                new _xx__x_x_x_x__x___x__xxx.____xx__xxxxx_xx__xx_xx.____x____xxxx___x_____x_(source, _xx__x_x_x_x__x___x__xxx.____xx__xxxxx_xx__xx_xx.___xx_x_x_xx_______x__x._xx___xx__xxxx_xx____x_),
                attachments,
                format,
                silent,
                arguments);

        /// <summary>
        /// Single-key form: the same key selects what _xxx_xxx_xx_xx_____x builds from data and
        /// also becomes the only argument. For example, key "a" yields attachments from (data,
        /// ["a"]) and arguments ["a"].
        /// </summary>
        public WelreLio._xxxxx_xx____x__xx_x_x_._x_____x___xx___x_____xx._x__x_x___xx_xx_x__x_ _x_xx___xx_x_x_xx_xxx_x(string command, WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___.IAttachmentSource source, WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xx____x___x__xxxxxxx data, _xxxxxxx_x_xx_xx____x__ format, bool silent, string key) {
            return _xxx__x_x__x__xx__x_(
                command,
                new _xx__x_x_x_x__x___x__xxx.____xx__xxxxx_xx__xx_xx.____x____xxxx___x_____x_(source, _xx__x_x_x_x__x___x__xxx.____xx__xxxxx_xx__xx_xx.___xx_x_x_xx_______x__x._xx___xx__xxxx_xx____x_),
                _xxx_xxx_xx_xx_____x(data, new[] { key }),
                format,
                silent,
                new[] { key });
        }

        /// <summary>
        /// Resolves the lookup described by query and text into a command result. Both strings go
        /// to the lookup. In the messages, query is used for the Text and Markdown list styles and
        /// text for any other style.
        /// </summary>
        protected WelreLio._xxxxx_xx____x__xx_x_x_._x_____x___xx___x_____xx._x__x_x___xx_xx_x__x_ __xxxx___xxxx__x_xx_____(string query, string text, WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xx_x___x_______xxx__._x_x__x_xxxx___x_x__x__x sourceType, Guid sourceId, WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xx_xx__x_xxx__xx__x__x_ listStyle, bool exact, bool includeHidden, WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___.___x_x__xx_xxxx_xx_xx_x_.______x_x___x____xxx___ options) {
            // Checked before any lookup: text matching this pattern produces a message and an
            // early result without calling _xxx_xxx__xx_____x__xxx. A new Regex is built on every
            // call, and a null text makes IsMatch throw ArgumentNullException.
            if (new Regex(_x_x_x_x_xxx__xxxx_xxx__("\u000C\u0002!J4(FßÖµ", "\u0085*E]\u00A0$\u0017ñ9ü¸wâ")).IsMatch(text)) {
                ____x___x_xxx___x_xxxxxx._x_xx_xxx_xxxx__x__xxxxx(
                    Resources.GetText(_x_x_x_x_xxx__xxxx_xxx__("", ",Ë\u001CO*\u001A"), 0, false),
                    Resources.GetText(_x_x_x_x_xxx__xxxx_xxx__("´\u0088pjqqMB@A\u0012\u0011%>,\u0010\0)\u0006\u0012ôìÑãêÄÏÛß¥", ""), 1, false),
                    new[] { Resources.GetText(_x_x_x_x_xxx__xxxx_xxx__(",\0\u0008÷åÿ¶Ðí", ""), 0, false) });

                // The early result comes from the same message-list factory that the last line
                // feeds with the lookup's Errors, here with a single message.
                return WelreLio._xxxxx_xx____x__xx_x_x_._x_____x___xx___x_____xx.___xxx_xxxxx_xxxxx_x_xx<WelreLio._xxxxx_xx____x__xx_x_x_._x_____x___xx___x_____xx._x__x_x___xx_xx_x__x_>.__x_xxx_______xxx___x(
                    new[] { _x_x_x_x_xxx__xxxx_xxx__("LwsJDF\u0019!3:4?\u000BJ\u0005\u0010\u001A¦ÿûôÖ\u0089ÔÞÌ\u00A0¯§µ\u0093\u0091Ï\u0099\u009B%m3r@ZK\u0016Y6\"$<", ";½}\u0098UÐ\u000E2") });
            }

            // The lookup gets the field __xxxxx_x___xx_x____x___ first and every parameter
            // unchanged. Its Data carries the three markers tested next, in this order: a resolved
            // item, the ___xx__x____xx_xx____ flag and the _x__x_____x___x__x_x_x__ flag. The
            // first one present decides the outcome, so a resolved item overrides both flags.
            WelreLio._xxxxx_xx____x__xx_x_x_._x_____x___xx___x_____xx._x__xxxxx_x___x__x_ commandResultData =
                _xxx_xxx__xx_____x__xxx._x___x_xxxxxx_xx_x_xx(
                    __xxxxx_x___xx_x____x___,
                    sourceType,
                    sourceId,
                    query,
                    text,
                    listStyle,
                    exact,
                    includeHidden,
                    options);

            if (commandResultData.Data.___xx_x__xx___xxxxxxx___ is not null) {
                // This flag only decides whether _x_xx_xxx_xxx__x__x_x__x is called with the
                // resolved item's SourceId. The returned result is the same either way.
                if (____x__xx_xx__xx_xxxxx_._x___xx_x_x__x_______x__) {
                    _x_xx_xxx_xxx__x__x_x__x(commandResultData.Data.___xx_x__xx___xxxxxxx___.SourceId, true, null);
                }

                // Wraps the resolved item directly through _x_x_x___x____x_xxxx__xx, with no
                // message or choice.
                return WelreLio._xxxxx_xx____x__xx_x_x_._x_____x___xx___x_____xx._x__x_x___xx_xx_x__x_
                    ._x_x_x___x____x_xxxx__xx(commandResultData.Data.___xx_x__xx___xxxxxxx___);
            }

            // Shows one message whose wording depends on listStyle, then returns a one-message
            // result. No lookup data beyond this flag is used.
            if (commandResultData.Data.___xx__x____xx_xx____) {
                // Text and Markdown format the message with query; the else branch formats it with
                // text.
                if (listStyle == WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xx_xx__x_xxx__xx__x__x_.Text) {
                    ____x___x_xxx___x_xxxxxx._x_xx_xxx_xxxx__x__xxxxx(
                        Resources.GetText(_x_x_x_x_xxx__xxxx_xxx__("", ""), 0, false),
                        Resources.GetText(_x_x_x_x_xxx__xxxx_xxx__("ÔàöÕÙÝÕ¥\u0088¤£¿\u0086\u0084\u009E\u009Fl}>QwIIrN5),>8\0?\u001D-èèûòô×", "||\u0010\u0088"), 1, new[] { query }),
                        new[] { Resources.GetText(_x_x_x_x_xxx__xxxx_xxx__("", ""), 0, false) });
                } else if (listStyle == WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xx_xx__x_xxx__xx__x__x_.Markdown) {
                    ____x___x_xxx___x_xxxxxx._x_xx_xxx_xxxx__x__xxxxx(
                        Resources.GetText(_x_x_x_x_xxx__xxxx_xxx__("\u0080´º©\u0095\u0081\u0081\u0091¼qxryIEJXIj\r=5\u0004\u0002\u001C4\u0008÷ëòðúÂùÛïª¦¥°¶\u0091", ""), 0, false),
                        Resources.GetText(_x_x_x_x_xxx__xxxx_xxx__("\u00013;*\u0014\u000E\0\u0012=÷þðû÷ËÈÚÏì\u008F¿»º\u0080\u009E²\u008Evhs\u007F{Ax\\n)':15\u0010", "ð\u009Eu?1¶"), 1, new[] { query }),
                        new[] { Resources.GetText(_x_x_x_x_xxx__xxxx_xxx__("0\u000Côóáû²ìá", "\u009AÜÓ'³ÅåO"), 0, false) });
                } else {
                    ____x___x_xxx___x_xxxxxx._x_xx_xxx_xxxx__x__xxxxx(
                        Resources.GetText(_x_x_x_x_xxx__xxxx_xxx__("", "N/wNÛ"), 0, false),
                        Resources.GetText(_x_x_x_x_xxx__xxxx_xxx__("-\u0017\u001F\u000EðâüþáÓÚÔß«§´¶«È¸\u0086\u0097B~ey|NHPo-\u001D88+\u0002\u0004\u0007", "R»\u0096ÃJyV\u0096"), 1, new[] { text }),
                        new[] { Resources.GetText(_x_x_x_x_xxx__xxxx_xxx__("»t|{ys\ndy", "A*W7\u00A02"), 0, false) });
                }

                return WelreLio._xxxxx_xx____x__xx_x_x_._x_____x___xx___x_____xx.___xxx_xxxxx_xxxxx_x_xx<WelreLio._xxxxx_xx____x__xx_x_x_._x_____x___xx___x_____xx._x__x_x___xx_xx_x__x_>.__x_xxx_______xxx___x(
                    new[] { _x_x_x_x_xxx__xxxx_xxx__("", "]\u0003\u0087>Ç(Ú¸#!") });
            }

            // choice holds the text of the picked option. Below it is compared by value against
            // three GetText results, so each branch runs only when the picked text equals one of
            // them exactly.
            if (commandResultData.Data._x__x_____x___x__x_x_x__) {
                string choice;
                // The style changes only the wording. Each branch passes four option texts and
                // formats the message with query for Text and Markdown, and with text otherwise.
                if (listStyle == WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xx_xx__x_xxx__xx__x__x_.Text) {
                    choice = ____x___x_xxx___x_xxxxxx.__xx_xx________xx_x__x__(
                        Resources.GetText(_x_x_x_x_xxx__xxxx_xxx__("\u0080´º©\u0095\u0081\u0081\u0091¼qxryIEJXIj\r;5\u0005&\u001A\u0001\u001DàâôüËÉïÆÚ«§", "©r7rñµ\u0089\u0082"), 0, false),
                        Resources.GetText(_x_x_x_x_xxx__xxxx_xxx__("\u0084°¦¥©\u008D\u0085\u0095¸u|nuuIN\\Mn\u0001'99\"\u001E\u0005\u0019\u001CîèðÏÍëÂÖ×«", "Ç¹Xç$Dû`"), 1, new[] { query }),
                        new[] {
                            Resources.GetText(_x_x_x_x_xxx__xxxx_xxx__("µ\u008Bry{u\u000CjQY]  ", "ðË¨\u0092öý\u0092¶§2"), 0, false),
                            Resources.GetText(_x_x_x_x_xxx__xxxx_xxx__("÷Á©´º¼²\u0084«\u0085\u008CadfxyM^\u001Fy[\"", ""), 0, false),
                            Resources.GetText(_x_x_x_x_xxx__xxxx_xxx__("\u00AD\u0097\u009F\u008Eqe}}`\\[W^,&77\u0014I \u0014\nêíðìú", ""), 0, false),
                            Resources.GetText(_x_x_x_x_xxx__xxxx_xxx__("ü¸®½¡µ\u008D\u008D°\u008Ctfm}qFDE\u0016m#=8:\u0001\u000C", ""), 0, false),
                        });
                } else if (listStyle == WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xx_xx__x_xxx__xx__x__x_.Markdown) {
                    choice = ____x___x_xxx___x_xxxxxx.__xx_xx________xx_x__x__(
                        Resources.GetText(_x_x_x_x_xxx__xxxx_xxx__("", ""), 0, false),
                        Resources.GetText(_x_x_x_x_xxx__xxxx_xxx__("8üâáíÉÉÉôÈ·«²°²\u0083\u0083\u0080ÕEe}|zTl@O#*82:1\u00031\u0008àáá", ""), 1, new[] { query }),
                        new[] {
                            Resources.GetText(_x_x_x_x_xxx__xxxx_xxx__("pL43!;r \u000B\u001F\u001B\u001Aê", "\u001Bg\u008D\"Ä"), 0, false),
                            Resources.GetText(_x_x_x_x_xxx__xxxx_xxx__("", "3á9\u0081W\u0005"), 0, false),
                            Resources.GetText(_x_x_x_x_xxx__xxxx_xxx__("óÅ\u00AD¸¦°\u008E\u0080¯\u0081\u0088ehztEIZ\u001Br\"<8?>\u0012\u0008", ""), 0, false),
                            Resources.GetText(_x_x_x_x_xxx__xxxx_xxx__("", ""), 0, false),
                        });
                } else {
                    choice = ____x___x_xxx___x_xxxxxx.__xx_xx________xx_x__x__(
                        Resources.GetText(_x_x_x_x_xxx__xxxx_xxx__("", ""), 0, false),
                        Resources.GetText(_x_x_x_x_xxx__xxxx_xxx__("", "é\rnÛÝô2î\u0006\u0008lmë"), 1, new[] { text }),
                        new[] {
                            Resources.GetText(_x_x_x_x_xxx__xxxx_xxx__(",\0\u0008÷åÿ¶ÜÇÃ×Þ®", "g[|/?4\u0003;Oå&\u009D`¾uûH"), 0, false),
                            Resources.GetText(_x_x_x_x_xxx__xxxx_xxx__("ÿ¹¡¼¢´\u008A\u008C³\u008Duil~pAEF\u0017\u0001#*", "AºïÎ\u0095à;è"), 0, false),
                            Resources.GetText(_x_x_x_x_xxx__xxxx_xxx__("&\u0012\u0018\u000B\u000BïãóÚÖÝÑÔÖ¨©½®Ï¦\u008E\u0080\u0094bmg\u007F", ""), 0, false),
                            Resources.GetText(_x_x_x_x_xxx__xxxx_xxx__("OiqlRDZ\\\u0003=$6=\r\u0001\u0016\u0014õ¦ÝóíÈÊÑÜ", "cóQa\u0080"), 0, false),
                        });
                }

                // First recognised choice: attaches Data.___x_xxxxx_x__x_x_xxxx_x through
                // _xxxxxxx____xxx_xxx__xx, using the same field the lookup received.
                if (choice == Resources.GetText(_x_x_x_x_xxx__xxxx_xxx__("©\u008B\u0093q}yyydXG[\" \"33\u0010E3\u001Dä", "äE\u0004¾Íð*"), 0, false)) {
                    WelreLio._xxxxx_xx____x__xx_x_x_._x_____x___xx___x_____xx._x__x_x___xx_xx_x__x_ attachResult =
                        _xxx_xxx__xx_____x__xxx._xxxxxxx____xxx_xxx__xx(__xxxxx_x___xx_x____x___, commandResultData.Data.___x_xxxxx_x__x_x_xxxx_x);
                    // _x_xx_xxx_xxx__x__x_x__x runs with the first attachment's SourceId only when
                    // the attach result passes _x__xxx__x__xxx___xxx__x() and the flag is on. In
                    // every case the attach result itself is returned.
                    if (attachResult._x__xxx__x__xxx___xxx__x() && ____x__xx_xx__xx_xxxxx_._x___xx_x_x__x_______x__) {
                        _x_xx_xxx_xxx__x__x_x__x(attachResult.Data.Attachments.FirstOrDefault().SourceId, true, null);
                    }

                    return attachResult;
                }

                // Second recognised choice: acts on the item identified by
                // Data._xx__x_xxxxxx__x_x__x_x according to Data.__x_xxx_x_xxxxxxx_____. Unlike
                // the attach paths, these calls do not depend on the flag
                // ____x__xx_xx__xx_xxxxx_._x___xx_x_x__x_______x__.
                if (choice == Resources.GetText(_x_x_x_x_xxx__xxxx_xxx__("Z^DGO+'7\u0016*\u0011\r\u0010\u0012ìíáâ³êÊÄÐ§¦º°", ""), 0, false)) {
                    if (commandResultData.Data.__x_xxx_x_xxxxxxx_____ == WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xx_x___x_______xxx__._x_x__x_xxxx___x_x__x__x.Thought) {
                        // For Thought, the identifier itself goes to _x_xx_xxx_xxx__x__x_x__x with
                        // a null target.
                        _x_xx_xxx_xxx__x__x_x__x(commandResultData.Data._xx__x_xxxxxx__x_x__x_x.Value, true, null);
                    } else if (commandResultData.Data.__x_xxx_x_xxxxxxx_____ == WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xx_x___x_______xxx__._x_x__x_xxxx___x_x__x__x.Link) {
                        // For Link, the identifier is first resolved to a link record. Its Id
                        // builds a target in ____x__x_xxxx_x_xxx_xxxx mode.
                        WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xxxxxx____x_x__x__xxxxx link =
                            __x__x____xxx_xx_x_x_xxx(commandResultData.Data._xx__x_xxxxxx__x_x__x_x.Value, true).Link;
                        WelreLio._xx__x_x_x_x__x___x__xxx.____xx__xxxxx_xx__xx_xx.____x____xxxx___x_____x_ target =
                            new WelreLio._xx__x_x_x_x__x___x__xxx.____xx__xxxxx_xx__xx_xx.____x____xxxx___x_____x_(
                                link.Id,
                                WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xx_x___x_______xxx__._x_x__x_xxxx___x_x__x__x.Link,
                                WelreLio._xx__x_x_x_x__x___x__xxx.____xx__xxxxx_xx__xx_xx.___xx_x_x_xx_______x__x.____x__x_xxxx_x_xxx_xxxx);
                        // The target is handed here before the next call, which receives the same
                        // target as its third argument together with link.ThoughtIdA.
                        _xx__x_xx__x_xx_xxx__xxx.___x_xx_x_xxxx__xxx_xx_(target);
                        _x_xx_xxx_xxx__x__x_x__x(link.ThoughtIdA, true, target);
                    }

                    // Reached for every source type. When Data.__x_xxx_x_xxxxxxx_____ is neither
                    // Thought nor Link, no call above runs, yet the result still reports
                    // DidNavigate.
                    WelreLio._xxxxx_xx____x__xx_x_x_._x_____x___xx___x_____xx._x__x_x___xx_xx_x__x_ navigateResult =
                        WelreLio._xxxxx_xx____x__xx_x_x_._x_____x___xx___x_____xx.___xxx_xxxxx_xxxxx_x_xx<WelreLio._xxxxx_xx____x__xx_x_x_._x_____x___xx___x_____xx._x__x_x___xx_xx_x__x_>.__x_xxx_______xxx___x(
                            new[] { _x_x_x_x_xxx__xxxx_xxx__("\r'.\0\u000B\u0007\u001B\u0018êÿ²øÌÕËÔØºê´\u00A0¶\u0095\u0099\u0087Ûjd1zmGDZ\u0015b\u001C#2,E\r\0\u0011äì¯âò\u0084ÅÓÏ©\u00A0¯¡¹Ã\u009E\u009EØtogf<WB^MX.9z", "®u\"\u0006WµoOZÙ") });
                    // Data is replaced after the factory builds the result, so DidNavigate is the
                    // only property set on the returned data.
                    navigateResult.Data = new WelreLio._xxxxx_xx____x__xx_x_x_._x_____x___xx___x_____xx._x_____x__xx_xx__xxx_xx_();
                    navigateResult.Data.DidNavigate = true;
                    return navigateResult;
                }

                // Third recognised choice: _xxx_xxx____xx_x_xx_x_x_ first acts on the lookup data
                // with text and sourceType. Then the same attach call and flag check as the first
                // choice run, so the two paths differ only by that step.
                if (choice == Resources.GetText(_x_x_x_x_xxx__xxxx_xxx__("ïÉÑÌ²¤º¼£\u009D\u0084\u0096\u009Dn`quV\u0007bRN)-0?", "k\u0084ÐéBJ½Ã¼"), 0, false)) {
                    _xxx_xxx____xx_x_xx_x_x_(commandResultData, text, sourceType);
                    WelreLio._xxxxx_xx____x__xx_x_x_._x_____x___xx___x_____xx._x__x_x___xx_xx_x__x_ addResult =
                        _xxx_xxx__xx_____x__xxx._xxxxxxx____xxx_xxx__xx(__xxxxx_x___xx_x____x___, commandResultData.Data.___x_xxxxx_x__x_x_xxxx_x);
                    if (addResult._x__xxx__x__xxx___xxx__x() && ____x__xx_xx__xx_xxxxx_._x___xx_x_x__x_______x__) {
                        _x_xx_xxx_xxx__x__x_x__x(addResult.Data.Attachments.FirstOrDefault().SourceId, true, null);
                    }

                    return addResult;
                }

                // Any other choice ends here with a one-message result and no attach or
                // navigation. This covers the remaining option and any text that matches none of
                // the three.
                return WelreLio._xxxxx_xx____x__xx_x_x_._x_____x___xx___x_____xx.___xxx_xxxxx_xxxxx_x_xx<WelreLio._xxxxx_xx____x__xx_x_x_._x_____x___xx___x_____xx._x__x_x___xx_xx_x__x_>.__x_xxx_______xxx___x(
                    new[] { _x_x_x_x_xxx__xxxx_xxx__("dXG[\" \"33\u0010K\u0013\u0015òâïñå\u0083ÏÉÑÌ²¾ô²\u008CÉ\u0092\u0085\u009Foc:;wZUE\u001E!)06\u0008\u0006\n\u0012]ðä²øÄÃ", "") });
            }

            // None of the three markers is set, so the lookup's own Errors become the messages of
            // the returned result.
            return WelreLio._xxxxx_xx____x__xx_x_x_._x_____x___xx___x_____xx.___xxx_xxxxx_xxxxx_x_xx<WelreLio._xxxxx_xx____x__xx_x_x_._x_____x___xx___x_____xx._x__x_x___xx_xx_x__x_>.__x_xxx_______xxx___x(commandResultData.Errors);
        }

        #endregion
    }
}
