/*
 * Adds attachment content as an item by first preparing it and then choosing an outcome from what
 * the preparation reports. AddAttachment applies its checks in a fixed order: the pattern test on
 * the raw content, then an existing item found during preparation, then the first preparation flag
 * (a message only), then the second flag (a four-option choice). It falls back to the
 * preparation's own errors when none of these applies. The public ProcessAttachment overloads wrap
 * a source, and optionally one summary, into the target and dictionary form that the abstract
 * ProcessAttachment takes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using WelreLio.___x_xx_xx_xx_xx_x___x__._xxxx_xx_x_x_xx_xxxxxx;
using WelreLio._xxx_____xx_x_x_xx__x;
using WelreLio._xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x;
using WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_;

namespace WelreLio.___x_xx_xx_xx_xx_x___x__
{
    public abstract partial class _x_x_xx__x_____xxx_xx_
    {
        /// <summary>
        /// Abstract entry point: each derived class decides how a named target, its summaries keyed
        /// by string, progress reporting and the batch flag become a result.
        /// </summary>
        public abstract _x_xx_xxxxxxx__x__xx_xxx ProcessAttachment(string name, _xxxxx____xx______x__x target, Dictionary<string, _____xx___x_x__x_xxxxxx> summaries, _xx___x_x__x_x__xx_x_x progress, bool isBatch, params string[] args);

        /// <summary>
        /// Every argument except the first three is passed unchanged to the preparation step, so
        /// their meaning is settled there; this method only acts on the flags and data the
        /// preparation returns.
        /// </summary>
        protected _x_xx_xxxxxxx__x__xx_xxx AddAttachment(string name, string content, ___x_xx__x_x__xxx_x__x_x._xx____x_x___x__xxx____x sourceType, Guid sourceId, _xxx_xxxxxxxx_x_x_xxx_xx mode, bool firstFlag, bool secondFlag, WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._x_x_xxx_xxx___xx__x_x.__xx_xxx_xxxxxxx_x_xxxxx options)
        {
            // The Regex is rebuilt on every call. Content that matches it is turned away before
            // any preparation is done.
            var placeholderPattern = new Regex(___xx_x_xxx_xx__xx______("]QP5E{\u0017hgf", ""));

            if (placeholderPattern.IsMatch(content))
            {
                ___x__x_x___x__xxx_x.___xx__x____xx_xx__x__(_xxxxx__xxxxxxx_xx____xx.GetText(___xx_x_xxx_xx__xx______("", "ô\u001D¬¤Ë"), 0, false), _xxxxx__xxxxxxx_xx____xx.GetText(___xx_x_xxx_xx__xx______("µ\u008FwkrprCC@\u0015\u0010&?#\u0011\u0003(\u0001\u0013÷íÎâéÅÈÚÜ¤", ""), 1, false), new string[] { _xxxxx__xxxxxxx_xx____xx.GetText(___xx_x_xxx_xx__xx______("OaoVF^\u0019q\u000E", ""), 0, false) });
                return _xxx___xxxx__xx_xx_x__x_<_x_xx_xxxxxxx__x__xx_xxx>.__x____x__x__xx__xx_xxx_(new string[] { ___xx_x_xxx_xx__xx______("", "¢|c·nÚ") });
            }

            // The instance field and all the caller's arguments go into one preparation call;
            // every later branch reads only prepared.Data.
            __xx_xxxxxx__xx__x__x___ prepared = __xxxxxxx____x___xxx.__xx_xx___xxxxx__xxxx(__x_xxx__xxx_xx_x__x___, sourceType, sourceId, name, content, mode, firstFlag, secondFlag, options);
            // Casting to object makes this a plain reference null check that bypasses any ==
            // overload on that type. A non-null value means an existing item is reused instead of
            // creating one.
            if ((object)prepared.Data.___x_x____x__xx__xx___xx != null)
            {
                // The static flag only gates the call to ___xxxx__x_xx_x_xxxx_x; the existing item
                // is returned whether or not the flag is set.
                if (__x_x___xx___x_xx_xx_xx.___xxxx_xxx_xxxx_x__x_)
                {
                    ___xxxx__x_xx_x_xxxx_x(prepared.Data.___x_x____x__xx__xx___xx.SourceId, true, null);
                }
                return _x_xx_xxxxxxx__x__xx_xxx._x_x___x_x__xxx__xx___x(prepared.Data.___x_x____x__xx__xx___xx);
            }

            if (prepared.Data.__x___x_xx_x_xxxxx_xxx_x)
            {
                // The Thought and Neuron messages format the item name into their text, while
                // every other mode formats the content itself.
                if (mode == _xxx_xxxxxxxx_x_x_xxx_xx.Thought)
                {
                    ___x__x_x___x__xxx_x.___xx__x____xx_xx__x__(_xxxxx__xxxxxxx_xx____xx.GetText(___xx_x_xxx_xx__xx______("Z^DGO+'7\u0016*\u0011\r\u0010\u0012ìíáâ³âÂÞÜ\u0081³º´¿\u008B\u008F\u0095¬oSfziDBE", "çægèU\u008EgX\u0081"), 0, false), _xxxxx__xxxxxxx_xx____xx.GetText(___xx_x_xxx_xx__xx______("WaITZ\\R$\u000B%,>\u0005\u0005\u0019\u001Eìý¾Ñ÷ÉÉòÎµ©¬¾¸\u0080¿\u009D\u00ADigzquP", ""), 1, new string[] { name }), new string[] { _xxxxx__xxxxxxx_xx____xx.GetText(___xx_x_xxx_xx__xx______("", "¤\u001Aü\u009Fö>Ã\u000Cñ"), 0, false) });
                }
                else if (mode == _xxx_xxxxxxxx_x_x_xxx_xx.Neuron)
                {
                    ___x__x_x___x__xxx_x.___xx__x____xx_xx__x__(_xxxxx__xxxxxxx_xx____xx.GetText(___xx_x_xxx_xx__xx______("KmuP^XVX\u00079 :\u0001\u0001\u001D\u0012\u0010ñ¢ÕõÍÌÊÄü°¿³º\u0088\u0082\u008A¡\u0093Pc}lGOZ", "ÆZòù?l\u0083`Õ=s\u001Bã"), 0, false), _xxxxx__xxxxxxx_xx____xx.GetText(___xx_x_xxx_xx__xx______(")\u000B\u0013òüæøúåßÆØ£¯£°²\u0097Ä·\u0097lckg]W^P[W#)\046\u0001\u001F\u0002\u0019íø", ":Ê)>ô"), 1, new string[] { name }), new string[] { _xxxxx__xxxxxxx_xx____xx.GetText(___xx_x_xxx_xx__xx______("°\u008Cu|`x3k`", "¼eØ÷\u008Faõ"), 0, false) });
                }
                else
                {
                    ___x__x_x___x__xxx_x.___xx__x____xx_xx__x__(_xxxxx__xxxxxxx_xx____xx.GetText(___xx_x_xxx_xx__xx______(")\u000B\u0013òüæøúåßÆØ£¯£°²\u0097Ä¤\u008AlFza}@BT\\k)\u0019<4\u0017\u000E\u0018\u0003", "°y²\u008F|Ø±\u0092ß"), 0, false), _xxxxx__xxxxxxx_xx____xx.GetText(___xx_x_xxx_xx__xx______("uOW68:4\u0006)\u001B\u0002\u001CçãÿüÎÓ\u0080àÎ¯\u008B¥¬¾\u0085\u0085\u0091\u009FWeEppSJ\\O", ""), 1, new string[] { content }), new string[] { _xxxxx__xxxxxxx_xx____xx.GetText(___xx_x_xxx_xx__xx______("", "\u000C\u009Bõ'ù"), 0, false) });
                }
                // Returns a message result after the notice, with nothing created.
                return _xxx___xxxx__xx_xx_x__x_<_x_xx_xxxxxxx__x__xx_xxx>.__x____x__x__xx__xx_xxx_(new string[] { ___xx_x_xxx_xx__xx______("ÒÜÙ¼ÂÆÃÝÞ¢´ô¾\u009A\u0080\u0083\u0083\u008D&bz;QFEE] ", "") });
            }

            if (prepared.Data.__x__xx__x__x_xx____x___)
            {
                // Holds the text of the chosen option. The comparisons below match only when they
                // use the same GetText keys as the offered options.
                string action;
                if (mode == _xxx_xxxxxxxx_x_x_xxx_xx.Thought)
                {
                    action = ___x__x_x___x__xxx_x._x_xx__xx___xxx_xx__x_x_(_xxxxx__xxxxxxx_xx____xx.GetText(___xx_x_xxx_xx__xx______("", "âñ°.Cî¬\u0097n"), 0, false), _xxxxx__xxxxxxx_xx____xx.GetText(___xx_x_xxx_xx__xx______("\u0093¥\u008D\u0098\u0086\u0090ooNbiEHZT%):{\u001A\n\u0006\u00149\u000Bòì÷óÇÍäØü·\u00ADº´", ""), 1, new string[] { name }), new string[] { _xxxxx__xxxxxxx_xx____xx.GetText(___xx_x_xxx_xx__xx______("", "W\u000FòxµuA\u000FO^"), 0, false), _xxxxx__xxxxxxx_xx____xx.GetText(___xx_x_xxx_xx__xx______("¯\u0089\u0091ssg{{b^EY\\. 15\u0016G1\u0013\u001A", "Tµáþ\u0086"), 0, false), _xxxxx__xxxxxxx_xx____xx.GetText(___xx_x_xxx_xx__xx______("Õï÷ÖØÚÔ¦\u0089»¢¼\u0087\u0083\u009F\u009Co|!X|RBUX4\"", "à\u0091ç6½\u0011ï"), 0, false), _xxxxx__xxxxxxx_xx____xx.GetText(___xx_x_xxx_xx__xx______("", "ìF{¨µ\u00AD\u0095\u008E"), 0, false) });
                }
                else if (mode == _xxx_xxxxxxxx_x_x_xxx_xx.Neuron)
                {
                    action = ___x__x_x___x__xxx_x._x_xx__xx___xxx_xx__x_x_(_xxxxx__xxxxxxx_xx____xx.GetText(___xx_x_xxx_xx__xx______("", ""), 0, false), _xxxxx__xxxxxxx_xx____xx.GetText(___xx_x_xxx_xx__xx______("<øîýáõÍÍðÌË§®¼¶\u0087\u0087\u0084Ù¸iap~PhDC_&$6>5\u0007-\u0004\u001Cíå", ""), 1, new string[] { name }), new string[] { _xxxxx__xxxxxxx_xx____xx.GetText(___xx_x_xxx_xx__xx______("±\u008Fv}\u007Fy0fM]Y$$", ""), 0, false), _xxxxx__xxxxxxx_xx____xx.GetText(___xx_x_xxx_xx__xx______("", "¨\u0003\u001DÌà~lÎPg}"), 0, false), _xxxxx__xxxxxxx_xx____xx.GetText(___xx_x_xxx_xx__xx______("ÆòøëëÏÃÓú¶½±´¶\u0088\u0089\u009D\u008E,GqawBMG_", ""), 0, false), _xxxxx__xxxxxxx_xx____xx.GetText(___xx_x_xxx_xx__xx______("¶\u0082kzd~pBmGN +';8\n\u001F\\+å÷âôÿÆ", "_[-\u000Cg+ø\u0086Â"), 0, false) });
                }
                else
                {
                    action = ___x__x_x___x__xxx_x._x_xx__xx___xxx_xx__x_x_(_xxxxx__xxxxxxx_xx____xx.GetText(___xx_x_xxx_xx__xx______("åßÇÆÈª¤¶\u0099«\u0092\u008C\u0097\u0093no\u007Fl1s_Xz6=146\0\u0008'\u0015Ãúîÿó", "'\u000BÉ¤vC"), 0, false), _xxxxx__xxxxxxx_xx____xx.GetText(___xx_x_xxx_xx__xx______("1\u0003ëúäþðÂíÇÎ\u00A0«§»¸\u008A\u009FÜ¬sdNbiEHZ\\$\u0013!\u0017.\u0002\u0003\u001F", "þ¯mXÒa\u0006\u0017\t"), 1, new string[] { content }), new string[] { _xxxxx__xxxxxxx_xx____xx.GetText(___xx_x_xxx_xx__xx______("OaoVF^\u0019}$\"0?\r", "×Ã÷yÕ®x²KÞ"), 0, false), _xxxxx__xxxxxxx_xx____xx.GetText(___xx_x_xxx_xx__xx______("", "¦ÒK\u000F\u008D´·Ø"), 0, false), _xxxxx__xxxxxxx_xx____xx.GetText(___xx_x_xxx_xx__xx______("¬\u0088\u009E\u008Drdz|c]DV]-!64\u0015F!\u0017\u000BíìóíÅ", "Ùa¾ïø"), 0, false), _xxxxx__xxxxxxx_xx____xx.GetText(___xx_x_xxx_xx__xx______("Cu}hV@^P\u007F1829\t\u0005\n\u0018\tªÙ÷éÌÆÍÐ", "H\u0085ZÝxY\u0004Ë\u0008r1àå"), 0, false) });
                }

                // First choice: create from the prepared value ____x__x_x_xx_x____xx__ as it
                // stands, without changing the prepared data.
                if (action == _xxxxx__xxxxxxx_xx____xx.GetText(___xx_x_xxx_xx__xx______("", "/àû\u0095\u0085±"), 0, false))
                {
                    _x_xx_xxxxxxx__x__xx_xxx created = __xxxxxxx____x___xxx.__x_x__x_x__xx____x_xxx_(__x_xxx__xxx_xx_x__x___, prepared.Data.____x__x_x_xx_x____xx__);
                    // The cast reaches the check defined on the generic result base. Only when
                    // that check passes and the static flag is set does the first attachment's
                    // SourceId go to ___xxxx__x_xx_x_xxxx_x.
                    if (((_xxx___xxxx__xx_xx_x__x_<_x_xx_xxxxxxx__x__xx_xxx>)created)._xxx___x_x__x_x__x_x__x_() && __x_x___xx___x_xx_xx_xx.___xxxx_xxx_xxxx_x__x_)
                    {
                        ___xxxx__x_xx_x_xxxx_x(created.Data.Attachments.FirstOrDefault<___x_xx__x_x__xxx_x__x_x>().SourceId, true, null);
                    }
                    return created;
                }

                // Second choice: nothing is created; the existing source is reached by its stored
                // id instead. Both branches read .Value, so that id must be set whenever the
                // source type is Thought or Link.
                if (action == _xxxxx__xxxxxxx_xx____xx.GetText(___xx_x_xxx_xx__xx______("¾{cblvHJuO6(3?3\0\u0002\u0007TÏéùÿúÅß×", "\u001Dëï\u0003Õ7ÄV<ë· ÷À"), 0, false))
                {
                    if (prepared.Data._xxx_x___xxxxxxx_xxx___ == ___x_xx__x_x__xxx_x__x_x._xx____x_x___x__xxx____x.Thought)
                    {
                        ___xxxx__x_xx_x_xxxx_x(prepared.Data._xx____x_x_xxx___x_xx___.Value, true, null);
                    }
                    else if (prepared.Data._xxx_x___xxxxxxx_xxx___ == ___x_xx__x_x__xxx_x__x_x._xx____x_x___x__xxx____x.Link)
                    {
                        // A Link source is resolved to its link first. The link's own Id goes into
                        // the message, which is published and then passed along with ThoughtIdA.
                        _xx___xx___xx___x__x__xx link = ___x____xxxxx_x__x_xxxxx(prepared.Data._xx____x_x_xxx___x_xx___.Value, true).Link;
                        EntityBase linkedItem = link;

                        var message = new _xxxxx____xx______x__x(linkedItem.Id, ___x_xx__x_x__xxx_x__x_x._xx____x_x___x__xxx____x.Link, ______xxxx__x_x_x_xxx__._xxxx__xx_xx_x_x__x_x);

                        _xx_x_x___x_xxxx__xxx__._xxxxxx_x______xx_x__x(message);
                        ___xxxx__x_xx_x_xxxx_x(link.ThoughtIdA, true, message);
                    }

                    // DidNavigate is set to true for every source type that reaches here,
                    // including types that match neither branch above and so make no call.
                    var result = _xxx___xxxx__xx_xx_x__x_<_x_xx_xxxxxxx__x__xx_xxx>.__x____x__x__xx__xx_xxx_(new string[] { ___xx_x_xxx_xx__xx______("", "%i1\u0001-&&»¤E=") });
                    result.Data = new __xx___x_x__x__xxx__xx_();
                    result.Data.DidNavigate = true;
                    return result;
                }

                if (action == _xxxxx__xxxxxxx_xx____xx.GetText(___xx_x_xxx_xx__xx______("gQYDJ,\"4\u001B\u0015\u001C\u000E\u0015\u0015éîüí\u008EõËÅÐ¢©´", ""), 0, false))
                {
                    // Third choice: the prepared data is first adjusted with the original content
                    // and source type, then the item is created and handled the same way as the
                    // first choice.
                    _x__x___x_________xxxxxx(prepared, content, sourceType);
                    _x_xx_xxxxxxx__x__xx_xxx replaced = __xxxxxxx____x___xxx.__x_x__x_x__xx____x_xxx_(__x_xxx__xxx_xx_x__x___, prepared.Data.____x__x_x_xx_x____xx__);
                    if (((_xxx___xxxx__xx_xx_x__x_<_x_xx_xxxxxxx__x__xx_xxx>)replaced)._xxx___x_x__x_x__x_x__x_() && __x_x___xx___x_xx_xx_xx.___xxxx_xxx_xxxx_x__x_)
                    {
                        ___xxxx__x_xx_x_xxxx_x(replaced.Data.Attachments.FirstOrDefault<___x_xx__x_x__xxx_x__x_x>().SourceId, true, null);
                    }
                    return replaced;
                }

                // Any other option text, including one matching none of the comparisons above,
                // ends in a message result with nothing created.
                return _xxx___xxxx__xx_xx_x__x_<_x_xx_xxxxxxx__x__xx_xxx>.__x____x__x__xx__xx_xxx_(new string[] { ___xx_x_xxx_xx__xx______("\u0019+\u0012\u000C\u0017\u0013ïìþã¾ÄÀÁß\u00A0¬¶ö¸\u009C\u0082\u0081\u008Dr(fx=FYSP.in\0/\u0006\u0018Q\u001C\u001AåáýõÇÍ\u0090ÃÑå\u00AD·¾", "") });
            }

            // Reached when no existing item was found and neither flag is set; the preparation's
            // own Errors, reached through the generic base cast, become this result's errors.
            return _xxx___xxxx__xx_xx_x__x_<_x_xx_xxxxxxx__x__xx_xxx>.__x____x__x__xx__xx_xxx_(((_xxx___xxxx__xx_xx_x__x_<__xx_xxxxxx__xx__x__x___>)prepared).Errors);
        }

        public _x_xx_xxxxxxx__x__xx_xxx ProcessAttachment(IAttachmentSource source, Dictionary<string, _____xx___x_x__x_xxxxxx> summaries, _xx___x_x__x_x__xx_x_x progress, bool isBatch, params string[] args)
        {
            // Passes a null name and wraps the source in a target with a fixed kind, so the
            // abstract overload receives a target instead of a bare source.
            return ProcessAttachment((string)null, new _xxxxx____xx______x__x(source, ______xxxx__x_x_x_xxx__._xxxx____xxx________x___), summaries, progress, isBatch, args);
        }

        public _x_xx_xxxxxxx__x__xx_xxx ProcessSingleAttachment(string name, IAttachmentSource source, _____xx___x_x__x_xxxxxx summary, _xx___x_x__x_x__xx_x_x progress, bool isBatch, string arg)
        {
            // The single summary and arg are combined into the dictionary the abstract overload
            // expects, and arg is also passed as the only element of args.
            return ProcessAttachment(name, new _xxxxx____xx______x__x(source, ______xxxx__x_x_x_xxx__._xxxx____xxx________x___), ___xxxx_xxx__xx_x_xx_x__(summary, new string[] { arg }), progress, isBatch, new string[] { arg });
        }
    }
}
