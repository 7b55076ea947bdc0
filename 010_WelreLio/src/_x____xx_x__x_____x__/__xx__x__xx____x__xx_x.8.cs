/*
 * Attaches a named location to a target and settles any conflict the attach step reports, plus
 * three public entry points that forward to other overloads. The protected method first screens
 * the location with a pattern and stops early on a match. It then calls the static attach helper
 * with the shared field _x_x_xxxxx_xx___x_x_____. The helper's result picks one outcome: return
 * the new object, report a blocking condition, ask for a choice among options and act on it, or
 * pass the errors through. The public methods add no logic of their own: they build a destination
 * or id and delegate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using WelreLio._xx_xx_x___xxx_x_xx__;

namespace WelreLio._x____xx_x__x_____x__
{
    public abstract partial class __xx__x__xx____x__xx_x
    {
        /// <summary>
        /// Forwards text and key to EncodedStringTable.Decode and returns its result; every literal
        /// string in this file goes through it before use.
        /// </summary>
        private static string __x_xxxx____xxxxxx____x_(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);


        /// <summary>
        /// Only the first successful branch returns a result wrapping a new object; the choice
        /// branch can return the result of a second call. Every other path builds its return value
        /// with the same static factory that receives the errors at the end.
        /// </summary>
        protected _x__x___x_xxxx_xxx_xx.__xx____xx__xxxxx_x___xx __xxx_xxxxx__x__x_xxx__x(string name, string location, ____x_xx_xx__xxxx___x_.__x__xx___xx_xx_x_x_____.____x_xxx___xxx_xxx_xx__ attachmentType, Guid targetId, ____x_xx_xx__xxxx___x_.___xx__xxx__xxx_x_x___x sourceKind, bool firstFlag, bool secondFlag, ____x_xx_xx__xxxx___x_._xxx_xxxxx__xxx__xxxx___.__x_x_xx_x__x___xx__xx checkMode)
        {

            // A new Regex is built on every call. A null location makes IsMatch throw
            // ArgumentNullException before any attach work happens.
            var pattern = new Regex(__x_xxxx____xxxxxx____x_("©¥G NF\u0018ul\u0013", "/R\u0091ä%o  !6Ý\u0083¤\u000B"));
            if (pattern.IsMatch(location))
            {
                // Passes two GetText texts and a one-element array of a third to the static
                // member, then leaves at once, so nothing is attached for a matching location.
                __xx___xxxx_x__x___xxx.__xxx__xxx_x_____xxxxx__(___x__xx_x___xxx_x__xxx_.GetText(__x_xxxx____xxxxxx____x_("åßÆØ£¯£°²\u0097Ä£\u0097osAsXQCG]~2958\n\u000C\u0014", "T~\u00A01¡\u0087ûÙ¾¬"), 0, false), ___x__xx_x___xxx_x__xxx_.GetText(__x_xxxx____xxxxxx____x_("Aszt\u007FKGTVKh\u001F;4\u0016&\u00163\u000CìúöÛÕÜÎÕÕ¡¯", "¯Wx\u0080\u00AD\u000CÍ¶Ô"), 1, false), new[] { ___x__xx_x___xxx_x__xxx_.GetText(__x_xxxx____xxxxxx____x_("úÊ²¹»µÌ¦»", "ãiµµÜò;"), 0, false) });
                // Builds the return value from a one-string array through the same generic factory
                // that wraps result.Errors at the end of the method.
                return _x__x___x_xxxx_xxx_xx.__x___xx_x_xx___x___x_x_<_x__x___x_xxxx_xxx_xx.__xx____xx__xxxxx_x___xx>._x_xxx_x__xx____xx_xxx__(new[] { __x_xxxx____xxxxxx____x_("Do{rL^\u0011YK2,73B\u001D\u0018\u0012^÷ãüî\u0081ÌÆÄØ§¿½«\u0099Ç\u0081\u0093Üe+zxRC\u000EQN*<4", "¿kðê¹÷2å§e") });
            }

            // The three Data members tested below are checked in a fixed order: the object, then
            // the first flag, then the second. Only the first one that holds is acted on.
            _x__x___x_xxxx_xxx_xx.__xxxxxxxx__x_xxx_xxx_ result = __x__x_x____x__x__x_xx_x.__x___x_x__x_x_xx_xx_(_x_x_xxxxx_xx___x_x_____, attachmentType, targetId, name, location, sourceKind, firstFlag, secondFlag, checkMode);
            // Non-null object test: the attach step produced something.
            if (result.Data._x___x_xx_x_xxx_xxx_x_x_ is object)
            {
                // The static flag gates the follow-up call; when it is off, the object is returned
                // without that call.
                if (_xxxx_xxxxxxx_x__x__x_x_._________xx__x_x___x__x_)
                {
                    __xxx__x_______x_x___xx_(result.Data._x___x_xx_x_xxx_xxx_x_x_.SourceId, true, null);
                }

                // Wraps the produced object directly as the method's result.
                return _x__x___x_xxxx_xxx_xx.__xx____xx__xxxxx_x___xx._x_xx__________xx______(result.Data._x___x_xx_x_xxx_xxx_x_x_);
            }
            else if (result.Data._____x_____xx__x__x_xxxx)
            {

                // Kinds 0 and 1 each get their own texts and pass the name as an argument. Any
                // other kind falls to the else branch, which passes the location instead.
                if (sourceKind == (____x_xx_xx__xxxx___x_.___xx__xxx__xxx_x_x___x)0)
                {
                    // The second GetText call receives the name in an argument array instead of
                    // the false flag.
                    __xx___xxxx_x__x___xxx.__xxx__xxx_x_____xxxxx__(___x__xx_x___xxx_x__xxx_.GetText(__x_xxxx____xxxxxx____x_("", "Y8ãI¶\u001A\u00139S"), 0, false), ___x__xx_x___xxx_x__xxx_.GetText(__x_xxxx____xxxxxx____x_("", ""), 1, new[] { name }), new[] { ___x__xx_x___xxx_x__xxx_.GetText(__x_xxxx____xxxxxx____x_("ù·½¤¸°Ë£¸", "\u0007C>3³+YN"), 0, false) });
                }
                else if (sourceKind == (____x_xx_xx__xxxx___x_.___xx__xxx__xxx_x_x___x)1)
                {
                    __xx___xxxx_x__x___xxx.__xxx__xxx_x_____xxxxx__(___x__xx_x___xxx_x__xxx_.GetText(__x_xxxx____xxxxxx____x_("OiqlRDZ\\\u0003=$6=\r\u0001\u0016\u0014õ¦ÉùñÀÎÀø´³¯¶´\u0086\u008E¥\u0097Toa`{K^", "ú\u001Bé\n÷Ø¶\u0081\u000Fc@}"), 0, false), ___x__xx_x___xxx_x__xxx_.GetText(__x_xxxx____xxxxxx____x_("\u0083µ½¨\u0096\u0080\u009E\u0090¿ryuxJDUYJk\n<6\u0005\r\u001D7\tðêññÅÃúÚè«¥¤¿·\u0092", ""), 1, new[] { name }), new[] { ___x__xx_x___xxx_x__xxx_.GetText(__x_xxxx____xxxxxx____x_(">öþå÷ñ\u0088âÿ", "Î£\u0091x©ÂH§m"), 0, false) });
                }
                else
                {
                    // Unlike the two branches above, the argument here is the location rather than
                    // the name.
                    __xx___xxxx_x__x___xxx.__xxx__xxx_x_____xxxxx__(___x__xx_x___xxx_x__xxx_.GetText(__x_xxxx____xxxxxx____x_("", ""), 0, false), ___x__xx_x___xxx_x__xxx_.GetText(__x_xxxx____xxxxxx____x_("", "lïã¹\u009D£"), 1, new[] { location }), new[] { ___x__xx_x___xxx_x__xxx_.GetText(__x_xxxx____xxxxxx____x_("", "as>> \u0093¤\u0087"), 0, false) });
                }

                // Every kind reaches this return, so the message choice above does not change the
                // result.
                return _x__x___x_xxxx_xxx_xx.__x___xx_x_xx___x___x_x_<_x__x___x_xxxx_xxx_xx.__xx____xx__xxxxx_x___xx>._x_xxx_x__xx____xx_xxx__(new[] { __x_xxxx____xxxxxx____x_("", "æÃª\u0002 \u00A0ô\u0090oø2{°") });
            }
            else if (result.Data.__xx_x__xxx_xxx_x_xx_)
            {

                // Assigned in each of the three kind branches below. Each branch offers four
                // option texts, while only three texts are compared afterwards.
                string choice;
                if (sourceKind == (____x_xx_xx__xxxx___x_.___xx__xxx__xxx_x_x___x)0)
                {
                    choice = __xx___xxxx_x__x___xxx.__x__xx_xxxx_x___x_x(___x__xx_x___xxx_x__xxx_.GetText(__x_xxxx____xxxxxx____x_("\u00040&%)\r\u0005\u00158ôóïöôÎÏßÌ\u0091\u0080¤¸¾£\u009D\u0084\u0096\u009DnhpOMkBVW+", "l%¢\r×k\u000B\u009Ce$"), 0, false), ___x__xx_x___xxx_x__xxx_.GetText(__x_xxxx____xxxxxx____x_("~: ##7\u000B\u000B2\u000EõéìþðÁÅÆ\u0097\u0086®¢°\u009D\u0097\u009E\u0090\u009BhbjAsaXPQQ", "a\t/¡IL¿\u0094åµ,"), 1, new[] { name }), new[] { ___x__xx_x___xxx_x__xxx_.GetText(__x_xxxx____xxxxxx____x_("", "ízÏgº"), 0, false), ___x__xx_x___xxx_x__xxx_.GetText(__x_xxxx____xxxxxx____x_("þº\u00A0££·\u008B\u008B²\u008Evhs\u007Fs@BG\u0014\0,+", ""), 0, false), ___x__xx_x___xxx_x__xxx_.GetText(__x_xxxx____xxxxxx____x_("", ""), 0, false), ___x__xx_x___xxx_x__xxx_.GetText(__x_xxxx____xxxxxx____x_("", "3YF\u000Eúý4¢"), 0, false) });
                }
                else if (sourceKind == (____x_xx_xx__xxxx___x_.___xx__xxx__xxx_x_x___x)1)
                {
                    choice = __xx___xxxx_x__x___xxx.__x__xx_xxxx_x___x_x(___x__xx_x___xxx_x__xxx_.GetText(__x_xxxx____xxxxxx____x_("Z^DGO+'7\u0016*\u0011\r\u0010\u0012ìíáâ³âÄÞÝ¥µ\u008F¡¨\u0082\u0089\u0099\u009DdSaWnBC_", ""), 0, false), ___x__xx_x___xxx_x__xxx_.GetText(__x_xxxx____xxxxxx____x_("Z^DGO+'7\u0016*\u0011\r\u0010\u0012ìíáâ³âÄÞÝ¥µ\u008F¡¨\u0082\u0089\u0099\u009DdSaWnBC_", "Öî[ýO©qK(\u0008Ä"), 1, new[] { name }), new[] { ___x__xx_x___xxx_x__xxx_.GetText(__x_xxxx____xxxxxx____x_("9÷ýäøð\u008BïÒÔ¢\u00AD£", "bâ\\Ùèý\u008F\u009BPÖY\u0084Øf\rè"), 0, false), ___x__xx_x___xxx_x__xxx_.GetText(__x_xxxx____xxxxxx____x_("", "#DæØTfÙ\r&R*"), 0, false), ___x__xx_x___xxx_x__xxx_.GetText(__x_xxxx____xxxxxx____x_("¸}e`nHFHwI0*11\r\u0002\0\u0001RÍëçñøÇÙÑ", ""), 0, false), ___x__xx_x___xxx_x__xxx_.GetText(__x_xxxx____xxxxxx____x_(";ýåàîÈÆÈ÷É°ª±±\u008D\u0082\u0080\u0081ÒVnbuADK", "\rµ¦\u0015\u00882ú"), 0, false) });
                }
                else
                {
                    choice = __xx___xxxx_x__x___xxx.__x__xx_xxxx_x___x_x(___x__xx_x___xxx_x__xxx_.GetText(__x_xxxx____xxxxxx____x_("¤\u0090\u0086\u0085\u0089lbt[U\\NUU).<-N2\u001C\u0019=÷þðû÷ÃÉàÔ\u0080»±¾°", "D?Ï\u008E\u0014ü:½w×%Ôn "), 0, false), ___x__xx_x___xxx_x__xxx_.GetText(__x_xxxx____xxxxxx____x_("\u009A\u009E\u0084\u0087\u008FjdvYkRLWS/,>#p0\u001E\u001F;õüîõõÁÏæÖ\u0082µ¯¼²", "Ù\u000Ez})\u000B's]É\u009E,"), 1, new[] { location }), new[] { ___x__xx_x___xxx_x__xxx_.GetText(__x_xxxx____xxxxxx____x_("ÄøàïÍÇ\u009Eôß«¯¶¶", "\u0002Û©þ{ø\u0004Ç`"), 0, false), ___x__xx_x___xxx_x__xxx_.GetText(__x_xxxx____xxxxxx____x_("÷Á©´º¼²\u0084«\u0085\u008CadfxyM^\u001Fy[\"", "\u009Cà\u001B\u001A5ë¡Ò«öô"), 0, false), ___x__xx_x___xxx_x__xxx_.GetText(__x_xxxx____xxxxxx____x_("", ""), 0, false), ___x__xx_x___xxx_x__xxx_.GetText(__x_xxxx____xxxxxx____x_("NjpSSG[[\u0002>%9<\u000E\0\u0011\u0015ö§ÂòîÉÍÐß", ""), 0, false) });
                }

                // Plain string equality against texts fetched the same way as the options. A
                // choice that matches none of the three falls to the final else.
                if (choice == ___x__xx_x___xxx_x__xxx_.GetText(__x_xxxx____xxxxxx____x_("", "3³Òlk\u009AìZo"), 0, false))
                {
                    // Calls a different static helper with the shared field and the Data member
                    // from the first result. The result of this call, not the original, is what
                    // the method returns.
                    _x__x___x_xxxx_xxx_xx.__xx____xx__xxxxx_x___xx openResult = __x__x_x____x__x__x_xx_x._x___xxxxxx____xx_xxxx_x(_x_x_xxxxx_xx___x_x_____, result.Data.____x______xxx___x___x);
                    // The && short-circuits, so Attachments is read only when the result's own
                    // check returns true.
                    if (openResult.___x__x____x__x_xxx_x___() && _xxxx_xxxxxxx_x__x__x_x_._________xx__x_x___x__x_)
                    {
                        __xxx__x_______x_x___xx_(openResult.Data.Attachments.FirstOrDefault().SourceId, true, null);
                    }

                    return openResult;
                }
                else if (choice == ___x__xx_x___xxx_x__xxx_.GetText(__x_xxxx____xxxxxx____x_("îÊÐ³³§»»¢\u009E\u0085\u0099cocprW\u0004\u007FYI/*5/\u0007", "µH\u0019\u0094mùoØS5Ñ"), 0, false))
                {
                    // Only attachment types 2 and 3 trigger a follow-up here. Any other type skips
                    // straight to building the result.
                    if (result.Data.____x__x_______xxx__x__ == (____x_xx_xx__xxxx___x_.__x__xx___xx_xx_x_x_____.____x_xxx___xxx_xxx_xx__)2)
                    {
                        __xxx__x_______x_x___xx_(result.Data._xx_xx____xx___x___xx_x.Value, true, null);
                    }
                    else if (result.Data.____x__x_______xxx__x__ == (____x_xx_xx__xxxx___x_.__x__xx___xx_xx_x_x_____.____x_xxx___xxx_xxx_xx__)3)
                    {
                        // Looks up the item by the Data value and takes its Link. The link's Id
                        // and ThoughtIdA are used below.
                        ____x_xx_xx__xxxx___x_.___xxxxxxx__x__xxxxxxx_x link = _xx_x_xxxxx_xxx_xxxxxxx(result.Data._xx_xx____xx___x___xx_x.Value, true).Link;
                        // The destination combines the link's Id, attachment type 3 and a fixed
                        // enum member.
                        var destination = new __x__xxxx_x_xx__x_xxxxx_.__x___x__x_________xxx_x(((____x_xx_xx__xxxx___x_.__x_x_x________x__x____)link).Id, (____x_xx_xx__xxxx___x_.__x__xx___xx_xx_x_x_____.____x_xxx___xxx_xxx_xx__)3, __x__xxxx_x_xx__x_xxxxx_.__xx__x_____xxxx_xx__x__._x____xxx__xx__x_xxxx___);
                        // The destination goes to this static member first and is then passed
                        // again as the third argument of the call below.
                        __x_xxx_x__x_x__x_x_.___xxx__x_x__xx_xx_____(destination);
                        __xxx__x_______x_x___xx_(link.ThoughtIdA, true, destination);
                    }

                    // Built by the same one-string factory; Data is then replaced so the caller
                    // sees DidNavigate = true alongside that string.
                    var navigateResult = _x__x___x_xxxx_xxx_xx.__x___xx_x_xx___x___x_x_<_x__x___x_xxxx_xxx_xx.__xx____xx__xxxxx_x___xx>._x_xxx_x__xx____xx_xxx__(new[] { __x_xxxx____xxxxxx____x_("\u0095¯\u0096\u0088\u0093\u009F\u0093cc`;CEBR_!5s?\u0019\u0001\u001C\u0002\u000E¤âü¹ÂÕÏÜÒíê\u0084«º\u0094Í\u0095\u0088hou8kI\rZZ4 76*\0L\u0007\u0015¡üçÿî\u0084ßÚÖµ\u00A0¦¡ò", "") });
                    navigateResult.Data = new _x__x___x_xxxx_xxx_xx.__xxxxx_xx____xx_x_x_xxx();
                    navigateResult.Data.DidNavigate = true;
                    return navigateResult;
                }
                else if (choice == ___x__xx_x___xxx_x__xxx_.GetText(__x_xxxx____xxxxxx____x_("Mw\u007FnPB\\^\u00013:4?\u000B\u0007\u0014\u0016\u000B¨ßñëÎÈÓÒ", "+øùéõÜÐßG\u001Bù"), 0, false))
                {
                    ___xx__x_x___xx_xxx(result, location, attachmentType);

                    _x__x___x_xxxx_xxx_xx.__xx____xx__xxxxx_x___xx replaceResult = __x__x_x____x__x__x_xx_x._x___xxxxxx____xx_xxxx_x(_x_x_xxxxx_xx___x_x_____, result.Data.____x______xxx___x___x);
                    if (replaceResult.___x__x____x__x_xxx_x___() && _xxxx_xxxxxxx_x__x__x_x_._________xx__x_x___x__x_)
                    {
                        __xxx__x_______x_x___xx_(replaceResult.Data.Attachments.FirstOrDefault().SourceId, true, null);
                    }

                    return replaceResult;
                }
                else
                {
                    // Any unmatched choice ends here with a one-string result and no further
                    // calls.
                    return _x__x___x_xxxx_xxx_xx.__x___xx_x_xx___x___x_x_<_x__x___x_xxxx_xxx_xx.__xx____xx__xxxxx_x___xx>._x_xxx_x__xx____xx_xxx__(new[] { __x_xxxx____xxxxxx____x_("%\u001F\u0006\u0018ãïãðò×\u008AÐÔÍ£¬°¢Â\u008C\u0088\u009E\u008Dr~4rL\tRE_,\"}z4\u001B\n\u0004]àîñõÉÉËÑ\u009C·¥ñ¹»\u0082", "ËQ%\"") });
                }

            }

            // Reached only when Data has no object and neither flag is set; the helper's errors
            // are passed through unchanged.
            return _x__x___x_xxxx_xxx_xx.__x___xx_x_xx___x___x_x_<_x__x___x_xxxx_xxx_xx.__xx____xx__xxxxx_x___xx>._x_xxx_x__xx____xx_xxx__(result.Errors);
        }

        /// <summary>
        /// Passes a null name and a destination built from the source with a fixed enum member. The
        /// properties, context, flag and names reach the other overload unchanged.
        /// </summary>
        public _x__x___x_xxxx_xxx_xx.__xx____xx__xxxxx_x___xx _x__x__x_xx_xx_xx___x_x(____x_xx_xx__xxxx___x_.IAttachmentSource source, Dictionary<string, ____x_xx_xx__xxxx___x_._xxxxxxxx___xxxxx_xx_x_> properties, _x__x___xx_x_xxxxxx__xx context, bool flag, params string[] names)
        {
            // The forwarding target is an overload with a name first and a destination second.
            return this._x__x__x_xx_xx_xx___x_x(null, new __x__xxxx_x_xx__x_xxxxx_.__x___x__x_________xxx_x(source, __x__xxxx_x_xx__x_xxxxx_.__xx__x_____xxxx_xx__x__.___x_x__xx__x_x__xx_x_x), properties, context, flag, names);
        }

        /// <summary>
        /// The single key is used twice: once to turn the one property into the properties
        /// argument, and once as the names array.
        /// </summary>
        public _x__x___x_xxxx_xxx_xx.__xx____xx__xxxxx_x___xx __xx_xx_xx____x_x___x_(string name, ____x_xx_xx__xxxx___x_.IAttachmentSource source, ____x_xx_xx__xxxx___x_._xxxxxxxx___xxxxx_xx_x_ property, _x__x___xx_x_xxxxxx__xx context, bool flag, string key)
        {
            return this._x__x__x_xx_xx_xx___x_x(name, new __x__xxxx_x_xx__x_xxxxx_.__x___x__x_________xxx_x(source, __x__xxxx_x_xx__x_xxxxx_.__xx__x_____xxxx_xx__x__.___x_x__xx__x_x__xx_x_x), ____xxxxxxxxxxxx_x_x_xx(property, new[] { key }), context, flag, new[] { key });
        }

        /// <summary>
        /// The properties and names are passed on unchanged. useEmptyId only decides which
        /// destination id the factory below returns.
        /// </summary>
        public _x__x___x_xxxx_xxx_xx.__xx____xx__xxxxx_x___xx __xxxxxxx____x__xx_x_xxx(Dictionary<string, ____x_xx_xx__xxxx___x_._xxxxxxxx___xxxxx_xx_x_> properties, _x__x___xx_x_xxxxxx__xx context, bool useEmptyId, bool flag, params string[] names)
        {
            Guid destinationId;
            // With useEmptyId true, the fields are not read at all.
            if (useEmptyId)
            {
                destinationId = Guid.Empty;
            }
            else
            {
                // Casting a null field gives null, so ?. falls through to the fallback field. A
                // non-null value of another type would throw InvalidCastException at the cast.
                destinationId = ((____x_xx_xx__xxxx___x_.__x_x_x________x__x____)__x_xxx_x__x_x__x_x_._____x_x_xxx__xx__xxx)?.Id ?? __x_xxx_x__x_x__x_x_._x_xx____x____x___xx_x__;
            }

            // Bundles the names, properties, context, two instance fields, an id factory, mode 2,
            // null and the flag into one object for _x__xxx_____x_xx__xxxx.
            return this._x__xxx_____x_xx__xxxx(new _xxxx_________x_x__x_xx.__x__x__x____x____x__x_(names, properties, context, ____x__x_x___x_xx_xxx_xx, __xx___xxxx_x__x___xxx, () =>
                 {
                     // The lambda captures the destinationId computed above and creates a new
                     // object each time it is invoked.
                     return new _xxxx_________x_x__x_xx._xxx_x__xx_____x__xx_x__(destinationId);
                 }, (____x_xx_xx__xxxx___x_._xxx_xxxxx__xxx__xxxx___.__x_x_xx_x__x___xx__xx)2, null, flag));
        }

    }

}
