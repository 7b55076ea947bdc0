/*
 * Validates an attachment location and resolves the request by branching on what a lookup reports,
 * and adds two public overloads that feed an abstract entry point. The protected helper first
 * rejects a location matched by a pattern. It then calls the lookup and checks three fields of its
 * Data in a fixed order: an item that is already present, a case that is only reported to the
 * user, and a case where the user picks from a dialog. Each branch ends in a returned result. The
 * overloads wrap an IAttachmentSource into a target and forward to the abstract method, which
 * subclasses implement.
 */
namespace WelreLio._xxxx__xxx_x___x__xx_xx {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using ServiceResults = WelreLio._x_xxx__xx_xxx___.ServiceResults;
    using _xxx_x_x_xxx_xxxxxxxx_x_ = WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_;
    using _xx___x_xx__x__xx_xxxxx_ = WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_;
    public abstract partial class _x_x___xxxxx_x_x___x_xxx {
        /// <summary>
        /// Subclasses implement this entry point; both overloads below forward to it. One passes a
        /// null parentKey, and the other builds a one-entry properties dictionary.
        /// </summary>
        public abstract ServiceResults._xx_xx_______xx___xx_x__ ____xx_xxx___x__x__xx_xx(string parentKey, _x__x_xxxxx___xx_x_x____.__x__x_xxx_x_x_xx__x___x target, Dictionary<string, _xxx_x_x_xxx_xxxxxxxx_x_.________x__x_x____x_x_x> properties, __x__xx_x__xx_x____x__x options, bool silent, params string[] tags);
        /// <summary>
        /// Returns either a success that wraps an item already present, or an error result. A
        /// navigation choice also returns an error result, but it carries a data object with
        /// DidNavigate set so callers can tell it apart. When the static flag on
        /// _xxxxx______x___xxxxxx is set, a found, opened or added item also triggers
        /// _xxxx____xxxxx_xx_xxxxx with its SourceId.
        /// </summary>
        protected ServiceResults._xx_xx_______xx___xx_x__ _x_x__x__x_x_____xx__x(
    string name,
    string location,
    _xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__._xx__x___xxxxxxx_xx__xx_ attachmentType,
    Guid sourceId,
    _xxx_x_x_xxx_xxxxxxxx_x_.__xxx_x_xxxx_x_xx_xx_xx_ messageLevel,
    bool firstFlag,
    bool secondFlag,
    _xxx_x_x_xxx_xxxxxxxx_x_.__x__x_xxxxx_x__x__x_xx._x__xxxxxxx__x__xx_x__ origin) {
            // The pattern comes from the two-string helper and is rebuilt as a new Regex on every
            // call.
            System.Text.RegularExpressions.Regex invalidPattern = new System.Text.RegularExpressions.Regex(__xx__xxx__xxxxx__xx_x_("\u0008\u0006%F($ºÛÒ±", "xí·81\u00A0·n"));
            // Regex.IsMatch throws ArgumentNullException for a null input, so location must be
            // non-null here. A match stops the method before any lookup is made.
            if (invalidPattern.IsMatch(location)) {
                // The rejection is shown to the user through GetText strings for the title and
                // text and a single-button array, and then an error is returned.
                ___xx_xxx___xxxxxxxxx__._x_x_x_xx_x__xxxxxxxx_xx(_xx___x_xx__x__xx_xxxxx_.GetText(__xx__xxx__xxxxx__xx_x_("ëÅÌÞ¥¥¹¾\u008C\u009DÞ¥\u0091iy[}f[YA[\u00048';\u0002\0\n\u0012", ""), 0, false), _xx___x_xx__x__xx_xxxxx_.GetText(__xx__xxx__xxxxx__xx_x_("Hdc\u007FFD^_/<a\u00042\u000B\u001F=\u001FÄõçãùâÞÅÙÜ®¨°", "ã~K[\u001DÛwËßÉq\u0008óO\u0005"), 1, false), new string[] { _xx___x_xx__x__xx_xxxxx_.GetText(__xx__xxx__xxxxx__xx_x_("ðÌ´³¡»ò¬¡", ""), 0, false) });
                return ServiceResults.ServiceResultBase<ServiceResults._xx_xx_______xx___xx_x__>.CreateError(new string[] { __xx__xxx__xxxxx__xx_x_("MtrMEE\u0018^2958\nI\u0004\u001F\u001B¥þüõÕ\u0088ËßÏ¡¨¦¶\u0092\u009EÎ\u009A\u009A$j2qAUJ\u0015X1#'=", "") });
            }
            // The lookup gets the instance field and every parameter unchanged. The three checks
            // that follow test its Data in order, and the first one that holds returns. An item
            // that is present therefore wins over both flags, and the first flag wins over the
            // second.
            ServiceResults._xx____x_x__x_xxxx____xx result = _x_x___xx__x__xx___xxxxx.__xx_xxxxxxxxxxxxx__x__x(__xx_xxxx__xxxx_x__xxx_, attachmentType, sourceId, name, location, messageLevel, firstFlag, secondFlag, origin);

            if (result.Data._______xx_xxx___x_xxx is not null) {
                // The follow-up call depends on the static flag. It receives the found item's
                // SourceId, true, and a null third argument.
                if (_xxxxx______x___xxxxxx._xx___x__xx_x__x_xxx_xx)
                    _xxxx____xxxxx_xx_xxxxx(result.Data._______xx_xxx___x_xxx.SourceId, true, null);
                return ServiceResults._xx_xx_______xx___xx_x__.____x_x__x_x_xx_x__x__xx(result.Data._______xx_xxx___x_xxx);
            }

            // This case only informs the user and then fails. The message text depends on
            // messageLevel: INFO and WARN fill their format argument with name, and any other
            // level fills it with location. Every path through this block returns an error.
            if (result.Data.__xxx_________xx_xx___xx) {
                if (messageLevel == _xxx_x_x_xxx_xxxxxxxx_x_.__xxx_x_xxxx_x_xx_xx_xx_.INFO)
                    ___xx_xxx___xxxxxxxxx__._x_x_x_xx_x__xxxxxxxx_xx(_xx___x_xx__x__xx_xxxxx_.GetText(__xx__xxx__xxxxx__xx_x_("ÄðæåéÍÅÕø´³¯¶´\u008E\u008F\u009F\u008C.Agyyb^EY\\.(0\u000F\r=\u0018\u0018\u000Bâäç", "{¾tÒ\u0008²ä"), 0, false), _xx___x_xx__x__xx_xxxxx_.GetText(__xx__xxx__xxxxx__xx_x_("¿z`ccwKKrN5),>0\u0001\u0005\u0006WÆîâðÝ×ÞÐÛ×£©\u0080´¶\u0081\u009F\u0082\u0099ny", ""), 1, new string[] { name }), new string[] { _xx___x_xx__x__xx_xxxxx_.GetText(__xx__xxx__xxxxx__xx_x_("çÙÇÎ®¦á\u0099\u0096", ""), 0, false) });
                else if (messageLevel == _xxx_x_x_xxx_xxxxxxxx_x_.__xxx_x_xxxx_x_xx_xx_xx_.WARN)
                    ___xx_xxx___xxxxxxxxx__._x_x_x_xx_x__xxxxxxxx_xx(_xx___x_xx__x__xx_xxxxx_.GetText(__xx__xxx__xxxxx__xx_x_("", ""), 0, false), _xx___x_xx__x__xx_xxxxx_.GetText(__xx__xxx__xxxxx__xx_x_("", "\u0090Ýôüôº\u000B\u00A0K^¬Üi¥Ò|$þ\u001A9"), 1, new string[] { name }), new string[] { _xx___x_xx__x__xx_xxxxx_.GetText(__xx__xxx__xxxxx__xx_x_("NfnUGA\u0018r\u000F", "§Ï6^ÙAÞ¤ywJ"), 0, false) });
                else
                    ___xx_xxx___xxxxxxxxx__._x_x_x_xx_x__xxxxxxxx_xx(_xx___x_xx__x__xx_xxxxx_.GetText(__xx__xxx__xxxxx__xx_x_("\u0099\u009B\u0083\u0082\u008CiiiThWKRPR## u7\u001B\u001C6\nñíðòÄÌûÙé¬¤§¾\u0088\u0093", ""), 0, false), _xx___x_xx__x__xx_xxxxx_.GetText(__xx__xxx__xxxxx__xx_x_("\u0094\u00A0¶\u0095\u0099\u009D\u0095dKel~EEY^,=~\u0002,\t-\u0007\u000EàëçóùðÄæÑ¯²©½¨", "§\u0016z\u0099\u00A0/{í"), 1, new string[] { location }), new string[] { _xx___x_xx__x__xx_xxxxx_.GetText(__xx__xxx__xxxxx__xx_x_("bRZAS-d\u001E\u0013", ""), 0, false) });
                return ServiceResults.ServiceResultBase<ServiceResults._xx_xx_______xx___xx_x__>.CreateError(new string[] { __xx__xxx__xxxxx__xx_x_("", "{ß¨¡y\u001C{#\u008C") });
            }
            if (result.Data.___x_x_x_xx______xxx___x) {
                // choice stays null unless the dialog returns a string. Each level offers four
                // option texts, and the INFO and WARN prompts format name while any other level
                // formats location. The result is compared by string equality against GetText
                // values below, so a reply that matches none of the three texts, null included,
                // reaches the final error of this block.
                string choice = null;
                if (messageLevel == _xxx_x_x_xxx_xxxxxxxx_x_.__xxx_x_xxxx_x_xx_xx_xx_.INFO)
                    choice = ___xx_xxx___xxxxxxxxx__._xxxxx__xx_xxx___xxx__(_xx___x_xx__x__xx_xxxxx_.GetText(__xx__xxx__xxxxx__xx_x_("ÚÞÄÇÏ«§·\u0096ª\u0091\u008D\u0090\u0092ol~c0cE__\0<;7>\u000C\u000E\u0016-ïÅüôõÍ", ""), 0, false),
                        _xx___x_xx__x__xx_xxxxx_.GetText(__xx__xxx__xxxxx__xx_x_(";ýåàîÈÆÈ÷É°ª±±\u008D\u0082\u0080\u0081ÒBb~|aSZT_+/5\u000C0$\u001F\u0015\u0012ì", "µÑË+\u0013\u000C,\u0007"), 1, new string[] { name }),
                        new string[] {
                            _xx___x_xx__x__xx_xxxxx_.GetText(__xx__xxx__xxxxx__xx_x_("SmkRBZ\u0015\u0001(>4;\t", "ÊÓ\u000Edæì"), 0, false),
                            _xx___x_xx__x__xx_xxxxx_.GetText(__xx__xxx__xxxxx__xx_x_("JntW_[W'\u0006:!=\0\u0002\u001C\u001D\u0011ò£ÕÿÆ", "8ä«F\u0017éÀjö\u001E¾ÏNQ^"), 0, false),
                            _xx___x_xx__x__xx_xxxxx_.GetText(__xx__xxx__xxxxx__xx_x_("ÌèþíÑÅÝÝ\u0080¼»·¾\u008C\u0086\u0097\u0097u&AwkMLSM%", "öÏÎóÒ²9,jUtq"), 0, false),
                            _xx___x_xx__x__xx_xxxxx_.GetText(__xx__xxx__xxxxx__xx_x_("", ""), 0, false) });
                else if (messageLevel == _xxx_x_x_xxx_xxxxxxxx_x_.__xxx_x_xxxx_x_xx_xx_xx_.WARN)
                    choice = ___xx_xxx___xxxxxxxxx__._xxxxx__xx_xxx___xxx__(_xx___x_xx__x__xx_xxxxx_.GetText(__xx__xxx__xxxxx__xx_x_("sE-8&0\u000E\0/\u0001\u0008âéùõúÈÙ\u009Aý\u00AD¥´²¬¤\u0098\u0087\u009BaausJJnA[(&", ""), 0, false),
                        _xx___x_xx__x__xx_xxxxx_.GetText(__xx__xxx__xxxxx__xx_x_("hLR1=999$\u0018\u0007\u001BâàâóóÐ\u0085ôÖ¬£«§\u009D\u0097\u009E\u0090\u009BhbjAsaXPQQ", "·\u0003\u001AX×@c\\"), 1, new string[] { name }),
                        new string[] {
                            _xx___x_xx__x__xx_xxxxx_.GetText(__xx__xxx__xxxxx__xx_x_("", "¼ìYÞ}r(¹\u00825Ûl"), 0, false),
                            _xx___x_xx__x__xx_xxxxx_.GetText(__xx__xxx__xxxxx__xx_x_("RfL_GS//\u000E\")\u0005\u0008\u001A\u0014åéú»ÝÇÎ", ""), 0, false),
                            _xx___x_xx__x__xx_xxxxx_.GetText(__xx__xxx__xxxxx__xx_x_("\u007F9!<\"4\n\u000C3\rôæíýñÆÄÅ\u0096ñ§»½¼\u0083\u009D\u0095", ""), 0, false),
                            _xx___x_xx__x__xx_xxxxx_.GetText(__xx__xxx__xxxxx__xx_x_("X\\BAM)))\u0014(\u0017\u000B\u0012\u0010\u0012ããàµðÌÀÛß¦©", "\u0007yy#Wãv×8\u008E"), 0, false) });
                else
                    choice = ___xx_xxx___xxxxxxxxx__._xxxxx__xx_xxx___xxx__(_xx___x_xx__x__xx_xxxxx_.GetText(__xx__xxx__xxxxx__xx_x_("gQYDJ,\"4\u001B\u0015\u001C\u000E\u0015\u0015éîüí\u008EòÜÙý·¾°»·\u0083\u0089\u00A0\u0094Axpqq", "ËcÐ\"÷|\u008F"), 0, false),
                        _xx___x_xx__x__xx_xxxxx_.GetText(__xx__xxx__xxxxx__xx_x_("OiqlRDZ\\\u0003=$6=\r\u0001\u0016\u0014õ¦ÚäñåßÆØ£¯«±\u0088\u008C¨\u0083\u0099ii", "M3L="), 1, new string[] { location }),
                        new string[] {
                            _xx___x_xx__x__xx_xxxxx_.GetText(__xx__xxx__xxxxx__xx_x_("(\u0004\u000C\u000BéãºØÃÇÓÒÒ", ""), 0, false),
                            _xx___x_xx__x__xx_xxxxx_.GetText(__xx__xxx__xxxxx__xx_x_("!\u0013\u001B\nôîàòÝ×ÞÐÛ×«¨º¯Ì¨\u0094\u0093", ""), 0, false),
                            _xx___x_xx__x__xx_xxxxx_.GetText(__xx__xxx__xxxxx__xx_x_("àÔÚÉµ¡¡±\u009C\u0090\u009F\u0093\u009Aiejxi\neSO) /!9", "û)x\u0008\nÄÎ7n\u0012GÑ×2"), 0, false),
                            _xx___x_xx__x__xx_xxxxx_.GetText(__xx__xxx__xxxxx__xx_x_("", "?Z6î6(A%¨"), 0, false) });

                // The open branch passes the lookup's ___x__x_x___xx______xx_ field straight to
                // _____x___x___xx___x_xx and returns its result whether it succeeded or not.
                if (choice == _xx___x_xx__x__xx_xxxxx_.GetText(__xx__xxx__xxxxx__xx_x_("îÊÐ³³§»»¢\u009E\u0085\u0099cocprW\u0004p\\[", "³£iêVjÚ6"), 0, false)) {
                    ServiceResults._xx_xx_______xx___xx_x__ openResult = _x_x___xx__x__xx___xxxxx._____x___x___xx___x_xx(__xx_xxxx__xxxx_x__xxx_, result.Data.___x__x_x___xx______xx_);
                    // Succeeded is reached through the ServiceResultBase cast. The follow-up uses
                    // the SourceId of the first attachment, and it runs only when the call
                    // succeeded and the static flag is set.
                    if (((ServiceResults.ServiceResultBase<ServiceResults._xx_xx_______xx___xx_x__>)openResult).Succeeded() && _xxxxx______x___xxxxxx._xx___x__xx_x__x_xxx_xx)
                        _xxxx____xxxxx_xx_xxxxx(openResult.Data.Attachments.FirstOrDefault().SourceId, true, null);
                    return openResult;
                }
                // The navigate branch acts on the kind stored in __xxx__x__xx_xxxxx_x_xx_. AddNode
                // sends the stored id straight to the follow-up call. AddLink first resolves the
                // link behind that id.
                if (choice == _xx___x_xx__x__xx_xxxxx_.GetText(__xx__xxx__xxxxx__xx_x_("=\u0007ïþàòÌÎñÃÊ¤¯»·\u0084\u0086\u009BØ³dzz}@\\J", ""), 0, false)) {
                    if (result.Data.__xxx__x__xx_xxxxx_x_xx_.GetValueOrDefault() == _xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__._xx__x___xxxxxxx_xx__xx_.AddNode)
                        _xxxx____xxxxx_xx_xxxxx(result.Data._xx_xx___x___xxxx__xx.Value, true, null);
                    else if (result.Data.__xxx__x__xx_xxxxx_x_xx_.GetValueOrDefault() == _xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__._xx__x___xxxxxxx_xx__xx_.AddLink) {
                        // The link is fetched with the stored id and true, and a target is built
                        // from the link's Id, the AddLink kind and a fixed member of
                        // __xxxx___xxxxxxx_x__x_.
                        _xxx_x_x_xxx_xxxxxxxx_x_.___xxx__xx_x_x_x_xxxx_x link = ____x_xx__x__xx____x_x_x(result.Data._xx_xx___x___xxxx__xx.Value, true).Link;
                        _xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____.__x__x_xxx_x_x_xx__x___x target = new _xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____.__x__x_xxx_x_x_xx__x___x(
                            ((_xxx_x_x_xxx_xxxxxxxx_x_.EntityBase)link).Id,
                            _xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__._xx__x___xxxxxxx_xx__xx_.AddLink,
                            _xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____.__xxxx___xxxxxxx_x__x_.___x_xx__x_x__x___xxx__x);
                        // The target is handed to _x____xxxx__xx__x__xxx_ first. It is then passed
                        // as the third argument of the follow-up together with link.ThoughtIdA,
                        // which is the only call in this method that passes a non-null target.
                        _x_x__xxxx___x_____xxx_x._x____xxxx__xx__x__xxx_(target);
                        _xxxx____xxxxx_xx_xxxxx(link.ThoughtIdA, true, target);
                    }
                    // The result is built through CreateError, and its Data is replaced with a new
                    // data object whose DidNavigate is true. Callers must check DidNavigate,
                    // because Succeeded alone would treat a navigation as a failure.
                    ServiceResults._xx_xx_______xx___xx_x__ navigated = ServiceResults.ServiceResultBase<ServiceResults._xx_xx_______xx___xx_x__>.CreateError(new string[] { __xx__xxx__xxxxx__xx_x_("", "") });
                    navigated.Data = new ServiceResults._xxxxx_x_xxxx_xx_x_x__xx();
                    navigated.Data.DidNavigate = true;
                    return navigated;
                }
                // The add branch runs ____x__x___x_x___xx_x_ with the lookup result, location and
                // attachmentType first. It then makes the same call as the open branch, so that
                // preliminary step is the only difference between the two branches.
                if (choice == _xx___x_xx__x__xx_xxxxx_.GetText(__xx__xxx__xxxxx__xx_x_("gQYDJ,\"4\u001B\u0015\u001C\u000E\u0015\u0015éîüí\u008EõËÅÐ¢©´", ""), 0, false)) {
                    ____x__x___x_x___xx_x_(result, location, attachmentType);
                    ServiceResults._xx_xx_______xx___xx_x__ addResult = _x_x___xx__x__xx___xxxxx._____x___x___xx___x_xx(__xx_xxxx__xxxx_x__xxx_, result.Data.___x__x_x___xx______xx_);
                    if (((ServiceResults.ServiceResultBase<ServiceResults._xx_xx_______xx___xx_x__>)addResult).Succeeded() && _xxxxx______x___xxxxxx._xx___x__xx_x__x_xxx_xx)
                        _xxxx____xxxxx_xx_xxxxx(addResult.Data.Attachments.FirstOrDefault().SourceId, true, null);
                    return addResult;
                }
                // This is reached when the dialog reply matches none of the three option texts.
                return ServiceResults.ServiceResultBase<ServiceResults._xx_xx_______xx___xx_x__>.CreateError(new string[] { __xx__xxx__xxxxx__xx_x_("ÒîÕÉÌÞÐ¡¥¦ù\u0081\u008B\u009C\u0090\u009D`r2|XN]AOc#?x=\u0014\u000C\u001D\u0015¬©Åäû×\u008C×ß¢¤¦¸¸\u0080Ë\u0086\u0096!ikr", "l£\u009DåK³Î\u0094¥7") });
            }
            // None of the three outcome fields held, so the lookup's own Errors are passed
            // through. The cast to ServiceResultBase is needed to reach Errors.
            return ServiceResults.ServiceResultBase<ServiceResults._xx_xx_______xx___xx_x__>.CreateError(((ServiceResults.ServiceResultBase<ServiceResults._xx____x_x__x_xxxx____xx>)result).Errors);
        }
        /// <summary>
        /// Forwards with a null parentKey and a target that wraps source with the fixed
        /// __x_x_x_x__xxxx__xxx_xxx kind. properties, options, silent and tags are passed through
        /// unchanged.
        /// </summary>
        public ServiceResults._xx_xx_______xx___xx_x__ ____xx_xxx___x__x__xx_xx(_xxx_x_x_xxx_xxxxxxxx_x_.IAttachmentSource source,
            Dictionary<string, _xxx_x_x_xxx_xxxxxxxx_x_.________x__x_x____x_x_x> properties, __x__xx_x__xx_x____x__x options, bool silent, params string[] tags) {
            return ____xx_xxx___x__x__xx_xx(null, new _xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____.__x__x_xxx_x_x_xx__x___x(source, _xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____.__xxxx___xxxxxxx_x__x_.__x_x_x_x__xxxx__xxx_xxx), properties, options, silent, tags);
        }
        /// <summary>
        /// A convenience overload for a single property. ___x____x_x_x__x____xxx_ builds the
        /// properties dictionary from property and a one-element label array, the same label
        /// becomes the only tag, and the target uses the same fixed kind as the overload above.
        /// </summary>
        public ServiceResults._xx_xx_______xx___xx_x__ _x_____xxx__x__x__xxxx_(string parentKey, _xxx_x_x_xxx_xxxxxxxx_x_.IAttachmentSource source,
            _xxx_x_x_xxx_xxxxxxxx_x_.________x__x_x____x_x_x property, __x__xx_x__xx_x____x__x options, bool silent, string label) {
            return ____xx_xxx___x__x__xx_xx(parentKey, new _xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____.__x__x_xxx_x_x_xx__x___x(source, _xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____.__xxxx___xxxxxxx_x__x_.__x_x_x_x__xxxx__xxx_xxx),
                ___x____x_x_x__x____xxx_(property, new string[] { label }),
                options, silent, new string[] { label });
        }
    }
}
