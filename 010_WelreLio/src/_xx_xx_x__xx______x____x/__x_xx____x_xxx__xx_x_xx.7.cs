/*
 * Adds an attachment of a given type, name and location to a thought through a service held in a
 * field, and turns the service's outcome into a response, showing dialogs along the way. A
 * location that matches a regex is rejected before the service is ever called. If the service
 * reports one flag, a mode-specific message is shown and an error comes back. If it reports a
 * second flag, the user picks from four options, and the answer decides whether the add is
 * repeated through a second service call, a navigation happens, or a matching existing entry is
 * acted on before repeating. The public overload at the end only forwards to another overload.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_;
using WelreLio._xx_xx_x__xx______x____x.____x___x___xxxxxx_x_x_;

namespace WelreLio._xx_xx_x__xx______x____x {
    public partial class __x_xx____x_xxx__xx_x_xx {
        /// <summary>
        /// The order of checks matters: rejection by pattern, then a returned attachment, then the
        /// first flag, then the second flag, and finally the service's own errors. defaultResult is
        /// not read here; it is passed straight to the service call.
        /// </summary>
        private __xx_xxxxx_x___x_xx__x__ _xxxx_x_xx_x__xx_xx__x_(string name, string location, _x__xx_x_x_x_xxx_x______._x__x_x__x___x__xxxx___ attachmentType, Guid thoughtId, __xx__x__xxx__xxxx_ mode, bool firstOption, bool secondOption, ___xxxxx_xx___x__xx___xx.______xxx_x_x_xx_xxxxxx_ defaultResult = ___xxxxx_xx___x__xx___xx.______xxx_x_x_xx_xxxxxx_.Success) {
            // The regex is rebuilt on every call from a decoded pattern. Regex.IsMatch throws
            // ArgumentNullException for a null location, so callers must pass a non-null string.
            Regex pattern = new Regex(___x__xx_x_x_x_x___x___x("\u0089\u0085¤Á©§8UL3", ""));
            // A matching location ends the method here, before anything reaches the service.
            if(pattern.IsMatch(location)) {
                // The dialog takes a title, a body and an array holding a single button label, all
                // looked up through GetText.
                this._x_xx_x___x_x_xx_x_x_x.__xxx__x__x___xxxx_x_x_(_x___xx__x_____x__xxxxxx.GetText(___x__xx_x_x_x_x___x___x("<ðÿóúÈÊËÛÈí\u0098¾·«©\u008B°\u0089j|tYkRLWS'-", "\nùÂ¶u"), 0, false), _x___xx__x_____x__xxxxxx.GetText(___x__xx_x_x_x_x___x___x("", ""), 1, false), new string[] {_x___xx__x_____x__xxxxxx.GetText(___x__xx_x_x_x_x___x___x("kECJ*\"}\u0015*", "(×»my5º<Zù\u008A"), 0, false)});
                return LogicResponse<__xx_xxxxx_x___x_xx__x__>.CreateErrorResponse(new string[] {___x__xx_x_x_x_x___x___x("ÂéáøòÐ\u008BÓÍ´¦\u00AD½ü\u0097\u0082\u0094Ørhaa<GCC]\\2\"&\"B\u0006\u0016W\u001F¥äòèÅ\u0088ËÄÔ²®", "")});
            }
            // All inputs, including the mode, both booleans and defaultResult, go to the service
            // together with a field of this class. Everything below branches on addResult.Data.
            _xx_x_xxxxxx_xxxx_x___x addResult = this._xxxx_xx___x_xxxx___x___._xxx____xx_xxxxxxx__xx__(this.____x_xxxx_____xxx_xxxx_, attachmentType, thoughtId, name, location, mode, firstOption, secondOption, defaultResult);
            // The cast to object makes this a plain reference null check, so no overloaded ==
            // operator on the attachment type is involved. A non-null attachment means the add
            // produced one, and the flags below are not examined.
            if((object)addResult.Data._x__xxxxx__x_x_x_x___xxx != null) {
                // The follow-up call with the new attachment's SourceId runs only while this
                // setting is on. The success result is returned either way.
                if(this.__x_xx_x______x_xxxx_._xxx_xxxx_xx_xxxx_x_) {
                    this._x______xxx__xxxx______x(addResult.Data._x__xxxxx__x_x_x_x___xxx.SourceId, true, null);
                }
                return __xx_xxxxx_x___x_xx__x__._____xxxxxxxxxxx___x____(addResult.Data._x__xxxxx__x_x_x_x___xxx);
            }
            // This flag produces a message and an error with no retry. The Normal and WikiPin
            // messages put the name into the body, and every other mode puts the location there
            // instead.
            if(addResult.Data._x_xx__xx_x__x_x_____xx_) {
                if(mode == __xx__x__xxx__xxxx_.Normal) {
                    this._x_xx_x___x_x_xx_x_x_x.__xxx__x__x___xxxx_x_x_(_x___xx__x_____x__xxxxxx.GetText(___x__xx_x_x_x_x___x___x("As{jTN@R}7>0;7\u000B\u0008\u001A\u000F¬ÏùûûäØÇÛ¢\u00A0ª²\u0089\u008B¿\u009A\u0096togb", ""), 0, false), _x___xx__x_____x__xxxxxx.GetText(___x__xx_x_x_x_x___x___x("ÑÞÌÐëëèê", ""), 1, new string[] {name}), new string[] {_x___xx__x_____x__xxxxxx.GetText(___x__xx_x_x_x_x___x___x("ìÀÈ·¥¿ö\u0090\u00AD", ""), 0, false)});
                } else if(mode == __xx__x__xxx__xxxx_.WikiPin) {
                    this._x_xx_x___x_x_xx_x_x_x.__xxx__x__x___xxxx_x_x_(_x___xx__x_____x__xxxxxx.GetText(___x__xx_x_x_x_x___x___x("øÐÂÀæÑµ\u00B3½º\u0099®¸º²\u009A\u009F¬Î;9=(ÚÝÝÜøÀ¿¿ÅÀ{|z~®±´¿º£¹¼", "ñ\u00A0\u00A0\u001F#(ä«"), 0, false), _x___xx__x_____x__xxxxxx.GetText(___x__xx_x_x_x_x___x___x("Êîô×ßÛ×§\u0086º¡½\u0080\u0082\u009C\u009Dns SsONTJ~2958\n\u000C\u0014#\u0011ÑäüïÆÀÛ", ""), 1, new string[] {name}), new string[] {_x___xx__x_____x__xxxxxx.GetText(___x__xx_x_x_x_x___x___x(";õóúúò\u008Dåú", ""), 0, false)});
                } else {
                    this._x_xx_x___x_x_xx_x_x_x.__xxx__x__x___xxxx_x_x_(_x___xx__x_____x__xxxxxx.GetText(___x__xx_x_x_x_x___x___x("\u000719$*\u000C\u0002\u0014;õüîõõÉÎÜÍî\u0092¼¹\u009D\u0097\u009E\u0090\u009BhbjAswB^MX.9", "^\u001AóÕ\u001F\n"), 0, false), _x___xx__x_____x__xxxxxx.GetText(___x__xx_x_x_x_x___x___x("RfL_GS//\u000E\")\u0005\u0008\u001A\u0014åéú»ÉÑÆðÌË§®¼¾\u0086½\u009F£\u0096ixssV", "À³ÚÇ}ªÉt;"), 1, new string[] {location}), new string[] {_x___xx__x_____x__xxxxxx.GetText(___x__xx_x_x_x_x___x___x("PlTSA[\u0012\u000C\u0001", "¡w¸@¦§1\u0088"), 0, false)});
                }
                return LogicResponse<__xx_xxxxx_x___x_xx__x__>.CreateErrorResponse(new string[] {___x__xx_x_x_x_x___x___x("+×À³ûÍÚÊ×Ù½ë·¡\u0089\u0094\u009A\u0086Üke2jOR\\VY", "")});
            }
            // This flag leads to a question with four button labels, picked per mode in the same
            // three-way split as above. The body again carries the name for Normal and WikiPin and
            // the location otherwise.
            if(addResult.Data._____x__xxx_x_x_x___x___) {
                string answer;
                if(mode == __xx__x__xxx__xxxx_.Normal) {
                    answer = this._x_xx_x___x_x_xx_x_x_x.__xxxx__x_xx__xx__(_x___xx__x_____x__xxxxxx.GetText(___x__xx_x_x_x_x___x___x("9ûãâìöÈÊõÏ¶¨³¿³\u0080\u0082\u0087ÔD`|r_QXRY)-+\u00022&\u0019\u0013\u0010î", "\u001F5CäÅ\u0015"), 0, false), _x___xx__x_____x__xxxxxx.GetText(___x__xx_x_x_x_x___x___x("\u00035=(\u0016\0\u001E\u0010?ñøòùÉÅÊØÉê\u008D»µ\u0085¦\u009A\u0081\u009Dgcw}tHlG]*$", "\u008Di\u0089Åú"), 1, new string[] {name}), new string[] {
                        _x___xx__x_____x__xxxxxx.GetText(___x__xx_x_x_x_x___x___x("TSQNZRZ[ZHKPHVWWKMPV\\KQDS[ZI", ""), 0, false),
                        _x___xx__x_____x__xxxxxx.GetText(___x__xx_x_x_x_x___x___x("¥\u009F\u0087\u0086\u0088meuXTSOVT./?,q'\t\u0010", ""), 0, false),
                        _x___xx__x_____x__xxxxxx.GetText(___x__xx_x_x_x_x___x___x("{×¿Ì¬Ì½½í½\u00B2¤¬¤¬tml}ho", "Ú?-\u008DÂJ/û"), 0, false),
                        _x___xx__x_____x__xxxxxx.GetText(___x__xx_x_x_x_x___x___x("0\u0004êùåññÁìÀÏ£ª¸º»\u008B\u0098Ý¨gy|v}@", "\u0091÷²9¥\u008C"), 0, false)
                    });
                } else if(mode == __xx__x__xxx__xxxx_.WikiPin) {
                    answer = this._x_xx_x___x_x_xx_x_x_x.__xxxx__x_xx__xx__(_x___xx__x_____x__xxxxxx.GetText(___x__xx_x_x_x_x___x___x("\u0081³»ª\u0094\u008E\u0080\u0092½p\u007FszHJK[Hm\u000C>4;\u0003\u001F5\u000FöèóÿûÁøÜø³©¦¸", ""), 0, false), _x___xx__x_____x__xxxxxx.GetText(___x__xx_x_x_x_x___x___x("ØÜÂÁÍ©©©\u0094¨\u0097\u008B\u0092\u0090mb`a2eE]\\Z4\u000C /\u0003\n\u0018\u0012\u001AÑãÑèÀÁÁ", "\u001Bâ8g\u0086\u000Cûþ"), 1, new string[] {name}), new string[] {
                        _x___xx__x_____x__xxxxxx.GetText(___x__xx_x_x_x_x___x___x("]SY@T,g\u001360\u0006\t\u001F", "ãY\u0016Ë=\u000C¶â\r_\u009Cu"), 0, false),
                        _x___xx__x_____x__xxxxxx.GetText(___x__xx_x_x_x_x___x___x("ðÄª¹¥±±\u0081¬\u0080\u008FbiyuzHY\u001Az&-", "§KÛæ$/"), 0, false),
                        _x___xx__x_____x__xxxxxx.GetText(___x__xx_x_x_x_x___x___x(";ýåàîÈÆÈ÷É°ª±±\u008D\u0082\u0080\u0081ÒJjdpGFZP", ""), 0, false),
                        _x___xx__x_____x__xxxxxx.GetText(___x__xx_x_x_x_x___x___x("ãäàßæÛÜÔÖÏÑÁÓäÙÁµÂ\u0091\u009B\u0091ÝÝãËÇÎÐĸ¹¹«¾ªù§\u00ADü\u009A\u009Cñ\u0089\u0096\u008A\u0098¡\u00A0ÊµÔ¬¿¾¾¡", "Áò{ò¦ö\u0094A0"), 0, false)
                    });
                } else {
                    answer = this._x_xx_x___x_x_xx_x_x_x.__xxxx__x_xx__xx__(_x___xx__x_____x__xxxxxx.GetText(___x__xx_x_x_x_x___x___x("¿¿µÀÀ´ñªÂºÇðãèÕû÷È×âøØ¦ª¸¸Ïí¦¬±¨³hIÙÑËÆÈ", "\u0014;xú8\u0006"), 0, false), _x___xx__x_____x__xxxxxx.GetText(___x__xx_x_x_x_x___x___x("=\u0007ïþàòÌÎñÃÊ¤¯»·\u0084\u0086\u009BØ¨w`RnUIL^X \u001F=\u001B\u0012\u0006\u0007\u001B", ""), 1, new string[] {location}), new string[] {
                        _x___xx__x_____x__xxxxxx.GetText(___x__xx_x_x_x_x___x___x("åæâåÿ§¸¬U»ùõÆú÷ÊÌÒÑÖFϨ³\u00A2\u00B1W\u007F\u007ff¤°\u00A3l´\u00A8³¯¯ÍðȺ", "a¡7n¼-\u0089"), 0, false),
                        _x___xx__x_____x__xxxxxx.GetText(___x__xx_x_x_x_x___x___x("àçïèÔÖâîäÉËÐÎȪÛÄÔ´Ëâå^\u0083\u008Bo²½¸W³Íáïã\u0086Ïá±â\u0080Ç»ÉÞÏÈÑËÍı×\u0094ºÙ\u00BE¾ÔìòÔ¼ÙìáêàÂø", "\u009C:\u0098+pÍa¹"), 0, false),
                        _x___xx__x_____x__xxxxxx.GetText(___x__xx_x_x_x_x___x___x("RfL_GS//\u000E\")\u0005\u0008\u001A\u0014åéú»ÒÂÜØßÞ²¨", " \n3¹ØÖ"), 0, false),
                        _x___xx__x_____x__xxxxxx.GetText(___x__xx_x_x_x_x___x___x("³ÃÉëѶµïµ¸·\u008E¿ÈÐÒ£²ç³±±©±Ì\u0099\u009B\u0091ÒÞЩð¸ä\u00B0åÀ\u0081³\u009BÆÀÖΦ´Ì°±äÏÊÐÐãÐìáæÛþõìáì¼ÌÊÑÔÀÎÜЬÏÝÊÍÍÙ", "ól\"[@\u00A0\u0017&"), 0, false)
                    });
                }
                // The answer is compared by ordinary string equality with localized texts, so each
                // compared text has to match exactly what the dialog returns for the intended
                // button.
                if(answer == _x___xx__x_____x__xxxxxx.GetText(___x__xx_x_x_x_x___x___x("x<\"!-\t\t\t4\u0008÷ëòðòÃÃÀ\u0095\u0083\u00AD´", "Uçô\u000B\rh\u009D±´CfX"), 0, false)) {
                    // This answer repeats the add through a different service method, using a
                    // value from the first result's data. The result is returned whether or not it
                    // succeeded.
                    __xx_xxxxx_x___x_xx__x__ forcedResult = this._xxxx_xx___x_xxxx___x___.___xx_xx_x__xxx_xx____x_(this.____x_xxxx_____xxx_xxxx_, addResult.Data.__x_xx__x_xxxxx_xxxx__xx);
                    if(forcedResult.Succeeded() && this.__x_xx_x______x_xxxx_._xxx_xxxx_xx_xxxx_x_) {
                        this._x______xxx__xxxx______x(forcedResult.Data.Attachments.FirstOrDefault<_x__xx_x_x_x_xxx_x______>().SourceId, true, null);
                    }
                    return forcedResult;
                }
                // This answer performs no add. What it does depends on the attachment type stored
                // in the first result: Thought and LinkSingle each trigger a navigation, and other
                // types skip straight to the return.
                if(answer == _x___xx__x_____x__xxxxxx.GetText(___x__xx_x_x_x_x___x___x("UowVXZT&\t;\"<\u0007\u0003\u001F\u001Cîó\u00A0ÛýÕÃÖÙË£", "\u000CS¬\u0004Cè\u0018p@"), 0, false)) {
                    if(addResult.Data.______xx_xx__xx_x_x____ == _x__xx_x_x_x_xxx_x______._x__x_x__x___x__xxxx___.Thought) {
                        this._x______xxx__xxxx______x(addResult.Data.__xx__xx_x_x_xxx_xx_x__.Value, true, null);
                    } else if(addResult.Data.______xx_xx__xx_x_x____ == _x__xx_x_x_x_xxx_x______._x__x_x__x___x__xxxx___.LinkSingle) {
                        // For a LinkSingle, the link is looked up from the stored id. A target is
                        // built from the link's Id with the LinkSingle type and a fixed enum
                        // member, and it is handed to another field before the call that uses the
                        // link's ThoughtIdA.
                        __x_xxxx__x_xx_x_xx___x link = this._x_xxxxxxx_xx_xx__xx__(addResult.Data.__xx__xx_x_x_xxx_xx_x__.Value).Link;
                        __x__xx_xx___xxxx_xx____ target = new __x__xx_xx___xxxx_xx____(((__xxx__xx_xxxxxxxxx_____) link).Id, _x__xx_x_x_x_xxx_x______._x__x_x__x___x__xxxx___.LinkSingle, __xx_xx_x__x__xxxx___x_x._x_xx_x_x_x___x__);
                        this.__x_x__x_x_xxx_x_x_xx_x_.__x___xxxxxxxxx__x___xx(target);
                        this._x______xxx__xxxx______x(link.ThoughtIdA, true, target);
                    }
                    // The response is deliberately an error response, but its Data is replaced and
                    // DidNavigate is set to true. A caller can therefore tell this outcome apart
                    // from a real failure.
                    __xx_xxxxx_x___x_xx__x__ navigated = LogicResponse<__xx_xxxxx_x___x_xx__x__>.CreateErrorResponse(new string[] {___x__xx_x_x_x_x___x___x("@|{w~LFWW4g/9.\u0006\u000B\u0015\u0001_ãõýèÖÚ\u0090ÞÐå®¡»\u0088\u0086ÁÖ¨via:@[DSYd?=y\u000E\u0006\u0018\u001C\u001Bâþô¸ëÉ\u008DÀÓ«ºð£¶\u008A\u0099\u0094\u0092v'", "³ó<\u001DòÈY´k")});
                    navigated.Data = new _x____xxxx__x___x();
                    navigated.Data.DidNavigate = true;
                    return navigated;
                }
                if(answer == _x___xx__x_____x__xxxxxx.GetText(___x__xx_x_x_x_x___x___x("ñÃ«º¤¾°\u0082\u00AD\u0087\u008Ecjxz{KX\u001Dh$8#7>\u0001", "¯CD}-<"), 0, false)) {
                    // This answer first looks up existing entries for the stored id and attachment
                    // type. Only if that lookup succeeds, the first entry whose field equals
                    // location under an invariant, case-insensitive comparison is passed on with
                    // true. The break stops after that first match.
                    LogicGenericResponse<List<_xxxxxx_xx_xxx_xx___x_xx>> entries = this._x_xx_x___xxxx_x_xxx(addResult.Data.__xx__xx_x_x_xxx_xx_x__.Value, attachmentType);
                    if(entries.Succeeded()) {
                        foreach(_xxxxxx_xx_xxx_xx___x_xx entry in entries.Item) {
                            if(entry._x______x____x__xxx__xx_.Equals(location, StringComparison.InvariantCultureIgnoreCase)) {
                                this._xxx____xx_____x___x(entry._x_xxxx____xx_x__xx_x___, true);
                                break;
                            }
                        }
                    }
                    // After the optional entry step, the add is repeated exactly as for the
                    // earlier answer. The step itself does not affect the outcome, because it runs
                    // even if no entry matched or the lookup failed.
                    __xx_xxxxx_x___x_xx__x__ result = this._xxxx_xx___x_xxxx___x___.___xx_xx_x__xxx_xx____x_(this.____x_xxxx_____xxx_xxxx_, addResult.Data.__x_xx__x_xxxxx_xxxx__xx);
                    if(result.Succeeded() && this.__x_xx_x______x_xxxx_._xxx_xxxx_xx_xxxx_x_) {
                        this._x______xxx__xxxx______x(result.Data.Attachments.FirstOrDefault<_x__xx_x_x_x_xxx_x______>().SourceId, true, null);
                    }
                    return result;
                }
                // Any answer that matches none of the three texts, such as closing the dialog,
                // ends in an error.
                return LogicResponse<__xx_xxxxx_x___x_xx__x__>.CreateErrorResponse(new string[] {___x__xx_x_x_x_x___x___x("0\u000C\u000BçîüöÇÇÄ\u0097ß©¾¶»\u0085\u0091Ï\u0093\u0085l\u007Fgi\u0001AA\u0016_6*;7NG;\u0006\u0019ñªõýüÊÄÚÞ¦é¤¸þ\u0084\u0088\u0097", "P\u000B¾W\u0015$ÊÀd«")});
            }
            // This is reached when the service returned no attachment and neither flag is set. The
            // service's own errors are passed through unchanged.
            return LogicResponse<__xx_xxxxx_x___x_xx__x__>.CreateErrorResponse(addResult.Errors);
        }

        /// <summary>
        /// Forwards to another overload, passing a null string and a new wrapper built from the
        /// given source with a fixed enum member. The dictionary, the options object, the boolean
        /// and the params array are handed on as given.
        /// </summary>
        public __xx_xxxxx_x___x_xx__x__ _x__x_x___x_xxxxx_xx____(IAttachmentSource ___x_x_xxxx__x_xxx_xxxx_, Dictionary<string, _x__xx__x__x_x___xx_x___> _x___x__xxxxx__x_x__xx__, ____x___xx__xxx_x__xxx _x___xxx_xxx_x_xxx____x, bool _xxx__xx_x___xx_xxx__, params string[] __xx__x_x_____x_x_xxx_x) {
            return this._x__x_x___x_xxxxx_xx____((string)null, new __x__xx_xx___xxxx_xx____(___x_x_xxxx__x_xxx_xxxx_, __xx_xx_x__x__xxxx___x_x._xxxxx_xxxx_xxxxxxxx_xx), _x___x__xxxxx__x_x__xx__, _x___xxx_xxx_x_xxx____x, _xxx__xx_x___xx_xxx__, __xx__x_x_____x_x_xxx_x);
        }
    }
}
