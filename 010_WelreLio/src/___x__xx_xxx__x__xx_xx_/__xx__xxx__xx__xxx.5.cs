/*
 * Declares part of an abstract class whose main entry point is an abstract overload left to
 * subclasses, with two public overloads that wrap an IAttachmentSource in a __xxx_xx_x____xxxxx_
 * and forward to it. A protected helper handles a single source. It rejects paths that match a
 * pattern, passes everything else to ___xx_x___x__x__x_xxxx__ on _xxxx__x________xx___, and turns
 * the outcome into a __x_x_x_xx_x__x___xx. Depending on what the returned data holds, it wraps an
 * existing item, shows a message, or obtains one of four option strings and acts on it. The
 * instance member ____x____x_xx_xx_x_xxx__ is the first argument to every call on
 * _xxxx__x________xx___, and the static flag _xxxx__x__x__xxxx_x_x_ gates each follow-up call to
 * __x_x___x_x_xxx__xxx__xx.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using WelreLio._x_x___xxx_xx___xxx__x_;
using WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x;
using WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_;
using WelreLio.___x__xx_xxx__x__xx_xx_._x___x__xx_x_xxx_xxxxx_;


namespace WelreLio.___x__xx_xxx__x__xx_xx_ {
    public abstract partial class __xx__xxx__xx__xxx {
        /// <summary>
        /// Abstract core overload that subclasses implement; the two overloads at the end of the
        /// class build their arguments and delegate here, and path may arrive as null.
        /// </summary>
        public
            abstract
            __x_x_x_xx_x__x___xx _x_x_xxxxx_x_xx_x__x_x_(string path, __xxx_xx_x____xxxxx_
            item, Dictionary<string, __xx___x_xx____xx_xxxx> thoughts, ___x_x_x_xx__xxxx_xxx_x
            printStyle, bool flag,
            params string[] names);
        /// <summary>
        /// Orders its checks strictly: pattern rejection, then a non-null member of the returned
        /// data, then the first flag, then the second flag, and finally passing on the returned
        /// Errors; the first check that applies decides the result.
        /// </summary>
        protected __x_x_x_xx_x__x___xx
            _xxxxx_xxxx_xxx__x_xxx_x(string displayName, string path, _xxx__x_x_xxx__x__xxx_x._xxx_x___x_x__xxxx_xx_
            attachmentType, Guid thoughtId, __xxx_x__x_____x_x_xx_xx
            sourceKind, bool firstFlag, bool secondFlag, __xxx_x__xx_x__x__xx_x__._xxx_xxxxxx_x_x__x___
            options) {
            // A new Regex is built from decoded text on each call; a matching path is rejected
            // before _xxxx__x________xx___ is ever called.
            Regex pattern=new Regex(_xxx___xx_xxxx__xxxx___("ØÖÕ¶øô\u008Aëâá", ""));
            if (pattern.IsMatch(path)) {
                __xxxx_x__xx_x__xx__x___._x______xx_xxx_x__x(__xx_xx_x_x_xx__x___xx__.GetText(_xxx___xx_xxxx__xxxx___("fZA] \"<=1\u0012C&\u0014íýßñÚ×ÅÅß\u0080¼»·¾\u008C\u008E\u0096", ""), 0, false), __xx_xx_x_x_xx__x___xx__.GetText(_xxx___xx_xxxx__xxxx___("NbiEHZT%):{\u000E\u000C\u0005\u00057\u0019ÂÿýíÇèÄÃß¦¤¶¾", "Èõ\u009Aµp\u0003?"), 1, false), new string[]{__xx_xx_x_x_xx__x___xx__.GetText(_xxx___xx_xxxx__xxxx___("3\r\u000Bòâúµíâ", "$$XÐ)"), 0, false)});
                // Rejection still returns a value, built by the same string-array factory that
                // passes on the returned Errors at the end, so callers get a result instead of an
                // exception.
                return __xx_x_xxx_xx__x__xxxx<__x_x_x_xx_x__x___xx>.__xx_x____xx___xx_x__xx_(new string[]{_xxx___xx_xxxx__xxxx___("", "g´ñ¿ÜWç`÷;¦1À]")});
            }
            // Every input except path is forwarded unchanged; path goes through too, and the
            // result's Data fields decide which branch below runs.
            _xx___x___xxxx__x_x__x result=_xxxx__x________xx___.___xx_x___x__x__x_xxxx__(____x____x_xx_xx_x_xxx__, attachmentType, thoughtId, displayName, path, sourceKind, firstFlag, secondFlag, options);
            // This member takes precedence over both flags below; when it is non-null, nothing
            // else in Data is consulted.
            if (result.Data.__xxxxx____xxx_xxx__x___ is not null) {
                if (__x__xxxxx___xx___xx._xxxx__x__x__xxxx_x_x_) {
                    // The follow-up with its SourceId, true and a null source runs only while the
                    // static flag is true; the wrapped result is returned either way.
                    __x_x___x_x_xxx__xxx__xx(result.Data.__xxxxx____xxx_xxx__x___.SourceId, true, null);
                }
                return __x_x_x_xx_x__x___xx.__x_xx__xx___xx_x__x____(result.Data.__xxxxx____xxx_xxx__x___);
            }
            // This flag only produces a message and a result; the message text depends on
            // sourceKind, with displayName inserted for File and Folder and path for any other
            // kind.
            if (result.Data._x_x_xx_xxxxxxx_x____x_x) {
                if (sourceKind==__xxx_x__x_____x_x_xx_xx.File) {
                    __xxxx_x__xx_x__xx__x___._x______xx_xxx_x__x(__xx_xx_x_x_xx__x___xx__.GetText(_xxx___xx_xxxx__xxxx___("IksR\\FXZ\u0005?&8\u0003\u000F\u0003\u0010\u0012÷¤×ñóÃìÀÏ£ª¸²º±\u0083§\u0092m|w\u007Fj", ""), 0, false), __xx_xx_x_x_xx__x___xx__.GetText(_xxx___xx_xxxx__xxxx___("", "F?\u0082î$t"), 1, new string[]{displayName}), new string[]{__xx_xx_x_x_xx__x___xx__.GetText(_xxx___xx_xxxx__xxxx___("x4<;93J$9", "\u0092i\u0019%i¼"), 0, false)});
                } else if (sourceKind==__xxx_x__x_____x_x_xx_xx.Folder) {
                    __xxxx_x__xx_x__xx__x___._x______xx_xxx_x__x(__xx_xx_x_x_xx__x___xx__.GetText(_xxx___xx_xxxx__xxxx___("ÛÝÅÀÎ¨¦¨\u0097©\u0090\u008A\u0091\u0091lmab3bD^]%5\u000F!(\u0002\t\u0019\u001D\u001BÒâÀóÍÜ×ßÊ", ""), 0, false), __xx_xx_x_x_xx__x___xx__.GetText(_xxx___xx_xxxx__xxxx___("", "t\u008EÖü(BÈ"), 1, new string[]{displayName}), new string[]{__xx_xx_x_x_xx__x___xx__.GetText(_xxx___xx_xxxx__xxxx___("", ""), 0, false)});
                } else {
                    __xxxx_x__xx_x__xx__x___._x______xx_xxx_x__x(__xx_xx_x_x_xx__x___xx__.GetText(_xxx___xx_xxxx__xxxx___("ÏéñìÒÄÚÜ\u0083½¤¶½\u008D\u0081\u0096\u0094v'EerdXG[\" *2\t\u000B?\u001A\u0016õàæá", "º®d¼"), 0, false), __xx_xx_x_x_xx__x___xx__.GetText(_xxx___xx_xxxx__xxxx___("8üâáíÉÉÉôÈ·«²°²\u0083\u0083\u0080ÕVx}YkRLWS'-\u00048\n\r\u0003\u0006\u001Déü", "\u0081?¶\u0006RR¬"), 1, new string[]{path}), new string[]{__xx_xx_x_x_xx__x___xx__.GetText(_xxx___xx_xxxx__xxxx___("", "ÅB\u0096*ÔH\u0091"), 0, false)});
                }
                return __xx_x_xxx_xx__x__xxxx<__x_x_x_xx_x__x___xx>.__xx_x____xx___xx_x__xx_(new string[]{_xxx___xx_xxxx__xxxx___("", "X\u000Eù:")});
            }
            // This flag leads to a four-option prompt whose title and texts also vary by
            // sourceKind; the returned choice string selects one of three actions below.
            if (result.Data._xxx___x_xxxxxx_xx___) {
                string choice;
                if (sourceKind==__xxx_x__x_____x_x_xx_xx.File) {
                    choice=__xxxx_x__xx_x__xx__x___.__x_xx_x___xxx_xx_xx_xxx(__xx_xx_x_x_xx__x___xx__.GetText(_xxx___xx_xxxx__xxxx___("\u00013;*\u0014\u000E\0\u0012=÷þðû÷ËÈÚÏì\u008F¹»»¤\u0098\u0087\u009BaausJJnA[(&", "åØe \u001Aî¼0\u0080s"), 0, false), __xx_xx_x_x_xx__x___xx__.GetText(_xxx___xx_xxxx__xxxx___("", "-\u008Eý6¸p(%9>0"), 1, new string[]{displayName}), new string[]{__xx_xx_x_x_xx__x___xx__.GetText(_xxx___xx_xxxx__xxxx___("", "4\u0019)i[ßô"), 0, false), __xx_xx_x_x_xx__x___xx__.GetText(_xxx___xx_xxxx__xxxx___("", "\u009B*³\u001C"), 0, false), __xx_xx_x_x_xx__x___xx__.GetText(_xxx___xx_xxxx__xxxx___("ÜØÎÝÁÕ\u00AD\u00AD\u0090¬«\u0087\u008E\u009C\u0096fde6QG[]\\#=5", "ù\u0097¤cõBî²ÕE"), 0, false), __xx_xx_x_x_xx__x___xx__.GetText(_xxx___xx_xxxx__xxxx___("", "²\u009F?ÎÏn@6Ä"), 0, false)});
                } else if (sourceKind==__xxx_x__x_____x_x_xx_xx.Folder) {
                    choice=__xxxx_x__xx_x__xx__x___.__x_xx_x___xxx_xx_xx_xxx(__xx_xx_x_x_xx__x___xx__.GetText(_xxx___xx_xxxx__xxxx___("", "\u0088ø^\u000B"), 0, false), __xx_xx_x_x_xx__x___xx__.GetText(_xxx___xx_xxxx__xxxx___("rF,?'3\u000F\u000F.\u0002\tåèúôÅÉÚ\u009Bú¬¦µ½\u00AD§\u0099\u0080\u009A`bt|KIoFZ+'", "Á\u008Equ\u00077õoÝ"), 1, new string[]{displayName}), new string[]{__xx_xx_x_x_xx__x___xx__.GetText(_xxx___xx_xxxx__xxxx___("JzbiKE\u001Cz!)-00", "à\tñ,µÂPrßX"), 0, false), __xx_xx_x_x_xx__x___xx__.GetText(_xxx___xx_xxxx__xxxx___("ÛÝÅÀÎ¨¦¨\u0097©\u0090\u008A\u0091\u0091lmab3eOV", "ý\u0013l!\"\u00141!Èù\u0084Uí¡k"), 0, false), __xx_xx_x_x_xx__x___xx__.GetText(_xxx___xx_xxxx__xxxx___("¬\u0088\u009E\u008Drdz|c]DV]-!64\u0015F!\u0017\u000BíìóíÅ", "·\u009CZ;OV¨¬ñ;\u0014R"), 0, false), __xx_xx_x_x_xx__x___xx__.GetText(_xxx___xx_xxxx__xxxx___("", "µ»;\u0017Ã"), 0, false)});
                } else {
                    choice=__xxxx_x__xx_x__xx__x___.__x_xx_x___xxx_xx_xx_xxx(__xx_xx_x_x_xx__x___xx__.GetText(_xxx___xx_xxxx__xxxx___("", "ã\u0005è\u00ADS\u00AD¼"), 0, false), __xx_xx_x_x_xx__x___xx__.GetText(_xxx___xx_xxxx__xxxx___("OiqlRDZ\\\u0003=$6=\r\u0001\u0016\u0014õ¦ÚäñåßÆØ£¯«±\u0088\u008C¨\u0083\u0099ii", "ï\u00930V8\u0086cZ4"), 1, new string[]{path}), new string[]{__xx_xx_x_x_xx__x___xx__.GetText(_xxx___xx_xxxx__xxxx___("", "\u0016z¦\u00966§\u001BÎ\u0018?Jí¾"), 0, false), __xx_xx_x_x_xx__x___xx__.GetText(_xxx___xx_xxxx__xxxx___("_YA\\BT*,\u0013-\u0014\u0006\r\u001D\u0011æäå¶ÞÂÉ", "èÈ\u0085â¯qÙ7"), 0, false), __xx_xx_x_x_xx__x___xx__.GetText(_xxx___xx_xxxx__xxxx___("", "¢¬a¤þ\u009C¾Â"), 0, false), __xx_xx_x_x_xx__x___xx__.GetText(_xxx___xx_xxxx__xxxx___("", ""), 0, false)});
                }
                // The choice is matched by ordinary string equality against text from GetText, so
                // the option labels and these comparison texts must agree exactly for a branch to
                // run.
                if (choice==__xx_xx_x_x_xx__x___xx__.GetText(_xxx___xx_xxxx__xxxx___("}G/> 2\u000C\u000E1\u0003\näïû÷ÄÆÛ\u0098ü\u00A0¯", "0]{/aÅÊâöfÍ"), 0, false)) {
                    // Reloads the item by the identifier in result.Data instead of adding anything
                    // new.
                    __x_x_x_xx_x__x___xx
                        existing=
                        _xxxx__x________xx___.__x_xx__x_x_x__x_x___x(____x____x_xx_xx_x_xxx__, result.Data._x____xxxxxx___xx___x_xx);
                    // The cast exposes the base result method whose true return, together with the
                    // static flag, allows the follow-up on the first attachment's SourceId.
                    if (((__xx_x_xxx_xx__x__xxxx<__x_x_x_xx_x__x___xx>)existing)._xxx__x_xxxx__xxxxxx_xx()&&__x__xxxxx___xx___xx._xxxx__x__x__xxxx_x_x_) {
                        __x_x___x_x_xxx__xxx__xx(((IEnumerable<_xxx__x_x_xxx__x__xxx_x>)existing.Data.Attachments).FirstOrDefault().SourceId, true, null);
                    }
                    return existing;
                }
                if (choice==__xx_xx_x_x_xx__x___xx__.GetText(_xxx___xx_xxxx__xxxx___("»~dgoKGWvJ1-02\u000C\r\u0001\u0002SÊêäðÇÆÚÐ", "<M£Ñb$Ór³ê"), 0, false)) {
                    // The kind is nullable, so a null value matches neither New nor FromSource and
                    // neither follow-up runs, but the navigation result below is still returned.
                    _xxx__x_x_xxx__x__xxx_x._xxx_x___x_x__xxxx_xx_? kind=result.Data._xxxx_xxxx___xx__x__xx_;
                    if (kind==_xxx__x_x_xxx__x__xxx_x._xxx_x___x_x__xxxx_xx_.New) {
                        __x_x___x_x_xxx__xxx__xx(result.Data.___x__x_x_x__xx___x_x.Value, true, null);
                    } else {
                        kind=result.Data._xxxx_xxxx___xx__x__xx_;
                        if (kind==_xxx__x_x_xxx__x__xxx_x._xxx_x___x_x__xxxx_xx_.FromSource) {
                            // For FromSource, the link is looked up from the same identifier, and
                            // a new source is built from the link's Id with kind FromSource.
                            __x_x__xx_xx___x_xx_x link=_xxx_x__x__x__x_xx_x__(result.Data.___x__x_x_x__xx___x_x.Value, true).Link;
                            __xxx_xx_x____xxxxx_ linkSource=new __xxx_xx_x____xxxxx_(((_xx_x_x_xxxx__x_______x)link).Id, _xxx__x_x_xxx__x__xxx_x._xxx_x___x_x__xxxx_xx_.FromSource, __xx__xx__x_x_xxx_x_xxx_._xxx_xxxx_x__xx_x_x___x_);
                            // The new source is handed to _x___xxx_xxxx_x_x_x__x before the
                            // follow-up, which receives ThoughtIdA together with that same source
                            // object.
                            _xxxxxx_xxx_xxxxxx_x__xx._x___xxx_xxxx_x_x_x__x(linkSource);
                            __x_x___x_x_xxx__xxx__xx(link.ThoughtIdA, true, linkSource);
                        }
                    }
                    __x_x_x_xx_x__x___xx
                        navigated=__xx_x_xxx_xx__x__xxxx<__x_x_x_xx_x__x___xx>.__xx_x____xx___xx_x__xx_(new string[]{_xxx___xx_xxxx__xxxx___("íÇÎ\u00A0«§»¸\u008A\u009FÒ\u0098mzjwy]\u000BWA)4:&|\n\u0004Q\u001A\rçäúµ\u0082üÃÒÌå\u00AD\u00A0±\u0084\u008CÏ\u0082\u0092%brlHONBXd?=y\u0014\u000F\u0007\u0006\\÷âþíøÎÙ\u009A", "½Û\u000F\u0004r-")});
                    // Data is replaced by a fresh object with DidNavigate set, so callers can tell
                    // this outcome apart from the other message-only results that come from the
                    // same factory.
                    navigated.Data=new __xx__x_x_x_xx______x();
                    navigated.Data.DidNavigate=true;
                    return navigated;
                }
                if (choice==__xx_xx_x_x_xx__x___xx__.GetText(_xxx___xx_xxxx__xxxx___("", ""), 0, false)) {
                    // Runs _x_x_xxx__x__x__x__xxx__ with the raw result, path and attachmentType
                    // first; the reload and follow-up then match the first choice branch.
                    _x_x_xxx__x__x__x__xxx__(result, path, attachmentType);
                    __x_x_x_xx_x__x___xx
                        attached=
                        _xxxx__x________xx___.__x_xx__x_x_x__x_x___x(____x____x_xx_xx_x_xxx__, result.Data._x____xxxxxx___xx___x_xx);
                    if (((__xx_x_xxx_xx__x__xxxx<__x_x_x_xx_x__x___xx>)attached)._xxx__x_xxxx__xxxxxx_xx()&&__x__xxxxx___xx___xx._xxxx__x__x__xxxx_x_x_) {
                        __x_x___x_x_xxx__xxx__xx(((IEnumerable<_xxx__x_x_xxx__x__xxx_x>)attached.Data.Attachments).FirstOrDefault().SourceId, true, null);
                    }
                    return attached;
                }
                // Reached when the choice string equals none of the three compared texts.
                return __xx_x_xxx_xx__x__xxxx<__x_x_x_xx_x__x___xx>.__xx_x____xx___xx_x__xx_(new string[]{_xxx___xx_xxxx__xxxx___("¨\u0084\u0083\u009Feey~L]\u0010VR7)2>\u0018H\n\u000E\u0014÷ÿá¹ÉÉ\u008E×Î¢£¿öÿ³\u009E\u0091\u0089#nt{sOCQ_b=?w?\u0001\u0008", "$\tcY\u0086¢")});
            }
            // None of the checks above applied, so the Errors of the returned result are copied
            // into a result of the outer type.
            return __xx_x_xxx_xx__x__xxxx<__x_x_x_xx_x__x___xx>.__xx_x____xx___xx_x__xx_(((__xx_x_xxx_xx__x__xxxx<_xx___x___xxxx__x_x__x>)result).Errors);
        }
        public __x_x_x_xx_x__x___xx _x_x_xxxxx_x_xx_x__x_x_(IAttachmentSource source, Dictionary<string, __xx___x_xx____xx_xxxx> thoughts, ___x_x_x_xx__xxxx_xxx_x printStyle, bool flag, params string[] names) {
            // Passes null as path and pairs the source with a fixed __xx__xx__x_x_xxx_x_xxx_
            // member, leaving any handling of the missing path to the core overload.
            return _x_x_xxxxx_x_xx_x__x_x_(null, new __xxx_xx_x____xxxxx_(source, __xx__xx__x_x_xxx_x_xxx_.__xx_xx_xx_____x_xxx___x), thoughts, printStyle, flag, names);
        }
        public
            __x_x_x_xx_x__x___xx _xxxxxxxx__xx_x_xxxx___x(string path, IAttachmentSource source, __xx___x_xx____xx_xxxx thought, ___x_x_x_xx__xxxx_xxx_x printStyle, bool flag, string name) {
            // Builds the thoughts dictionary from the single thought and name using
            // _x___x_x_x__xxxxxx_xxxxx, and passes that same name again as the only element of
            // names.
            return _x_x_xxxxx_x_xx_x__x_x_(path, new __xxx_xx_x____xxxxx_(source, __xx__xx__x_x_xxx_x_xxx_.__xx_xx_xx_____x_xxx___x), _x___x_x_x__xxxxxx_xxxxx(thought, new string[]{name}), printStyle, flag, new string[]{name});
        }
    }
}
