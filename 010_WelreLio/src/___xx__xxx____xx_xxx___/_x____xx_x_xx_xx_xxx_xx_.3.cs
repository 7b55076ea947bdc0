/*
 * Turns a requested attachment into an AgentSkill result, in a partial abstract class whose
 * derived side supplies the main entry method. The protected method rejects a location that
 * matches a pattern, then passes its other arguments to an attach call and branches on what that
 * call reports. A returned item is wrapped and returned. One flag leads to a message and a message
 * result. The other flag leads to a question whose answer decides between adding, moving to the
 * existing source, or adding after a preparatory step. The two public overloads wrap an
 * IAttachmentSource in a SkillTarget and delegate to the abstract method.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using AgentSkill = WelreLio.garvabex.__x_xxx__x_x__xxx___xxxx.__x_x_x_xxxxxxx_x_xxx_x;
using SkillResult = WelreLio.garvabex.__x_xxx__x_x__xxx___xxxx.________x______xxx__x__<WelreLio.garvabex.__x_xxx__x_x__xxx___xxxx.__x_x_x_xxxxxxx_x_xxx_x>;
using AttachmentResult = WelreLio.garvabex.__x_xxx__x_x__xxx___xxxx._x___x_x_x__x___x_xxxx_;
using SkillData = WelreLio.garvabex.__x_xxx__x_x__xxx___xxxx._xx____x_x____x_x_xxxxxx;
using Texts = WelreLio.garvabex._xx__xxx_xx_______xx__xx;
using AttachmentSourceType = WelreLio.garvabex._x____x___x__x__xx_xx__.____x_______xxx_x_x__xxx._____x_xxxxxx__xxx_x__;
using ThoughtRelation = WelreLio.garvabex._x____x___x__x__xx_xx__.__x__x_x_xx_xx_x_x___;
using BelleRen = WelreLio.garvabex._x____x___x__x__xx_xx__.___xx_____x_xxxx__xxxx__;
using Placement = WelreLio.garvabex._x____x___x__x__xx_xx__.__xx_xxxx_x_x__xxxxxx__;
using FieldValue = WelreLio.garvabex._x____x___x__x__xx_xx__.__x_x_xx_x_x_x_xxx_;
using ResolveMode = WelreLio.garvabex._x____x___x__x__xx_xx__.__xxx_x_____x___x__xx_xx.__xx_xxx_x_x_x__x_____x_;
using IAttachmentSource = WelreLio.garvabex._x____x___x__x__xx_xx__.IAttachmentSource;
using SkillTarget = WelreLio.___xx__xxx____xx_xxx___.__x_x__x_x_xxx___xx_xxx._xx__x_x__xx____xxxx_x_x;
using TargetKind = WelreLio.___xx__xxx____xx_xxx___.__x_x__x_x_xxx___xx_xxx.__xxx_x__x____x___x___x;

namespace WelreLio.___xx__xxx____xx_xxx___ {
    public abstract partial class _x____xx_x_xx_xx_xxx_xx_ {
        /// <summary>
        /// Abstract entry point that both public overloads at the end funnel into; a derived class
        /// decides how title, target, fields, context, flag and arguments produce the AgentSkill.
        /// </summary>
        public abstract AgentSkill ___x__x__xxxxx__x_xx_xxx(String title, SkillTarget target, Dictionary<String, FieldValue> fields, _xxxxx_x_x__xx_x_xxxxx context, Boolean flag, params String[] arguments);

        /// <summary>
        /// Every path returns an AgentSkill: a wrapped item, an add result, or one built by
        /// SkillResult from message strings. Placement only selects which texts are shown, and name
        /// or location is inserted into them.
        /// </summary>
        protected AgentSkill __xxx__xx_xx_xx_x__xx_x_(String name,
            String location,
            AttachmentSourceType sourceType,
            Guid thoughtId,
            Placement placement,
            Boolean firstOption,
            Boolean secondOption,
            ResolveMode mode) {
            // A new Regex is built on each call from the string the helper returns for these two
            // arguments.
            Regex regex = new Regex(_xx__x___x_xxx_x_x_xxx("<21Z$Ø¶ÏÆ\u0085", "þáN3-Ó\u0015Rsé¤!x "));
            // A match ends the method before the attach call runs, so nothing is attached for such
            // a location.
            if (regex.IsMatch(location)) {
                // The user is shown a message before the rejection result is returned: text index
                // 0 as the heading, index 1 as the body, and one button text.
                ___x_xx_xxxx_xxx______xx.__x_xxxxx___xx__xxx__x__(Texts._x_x_x_xx_xxxxx__x__x__x(_xx__x___x_xxx_x_x_xxx("", ""), 0, false),
                    Texts._x_x_x_xx_xxxxx__x__x__x(_xx__x___x_xxx_x_x_xxx("", "¤fÚvèPD"), 1, false),
                    new String[] { Texts._x_x_x_xx_xxxxx__x__x__x(_xx__x___x_xxx_x_x_xxx("+\u0005\u0003\nêâ½Õê", "Àä\u0012±h."), 0, false) });
                // The rejection result carries a single message string rather than outcome errors,
                // because no attach call has run yet.
                return SkillResult._xx__x_____x__xxx_____x_(new String[] { _xx__x___x_xxx_x_x_xxx("°\u009Blg\u007Fc>DXG[\" o\"5\u0001K\0\u0016ïó®ñõÑÏÒÌÐ´´ô´\u0084É\u0091×\u0096g\u007Fp;F[YA[", "") });
            }

            // The field _______x__xxx__xx_x_x__ goes first, then every parameter of this method in
            // order. The three Data members checked below decide the rest of the flow.
            AttachmentResult outcome = __x__xxxxx__x___x_xx_x_x.__xx_xx__x___xxxx__x__(_______x__xxx__xx_x_x__,
                sourceType,
                thoughtId,
                name,
                location,
                placement,
                firstOption,
                secondOption,
                mode);

            // This check comes before both flags below, so a returned item is used even when those
            // flags are also set.
            if (outcome.Data._xxxx_x_xx__x_x_xx_____x != null) {
                // The _xxx__xxxx_x_x_xx__x_ setting decides whether the view moves to the new
                // item; the same setting is checked after both add branches below.
                if (_xxx__xxxx_x_x_xx__x_.__xxxxx_xxxx___x__x___) {
                    ______xx_x_x____x__x___(outcome.Data._xxxx_x_xx__x_x_xx_____x.SourceId, true, null);
                }

                // The setting above only affects the move; the returned result is the same either
                // way.
                return AgentSkill._x_____xx_x__xx____xx__(outcome.Data._xxxx_x_xx__x_x_xx_____x);
            }

            // The texts differ only by placement. The two named placements insert name into the
            // body, and every other placement inserts location.
            if (outcome.Data.__x__xxx_xxxx_xx_x_x__) {
                if (placement == Placement.ReplaceEmptyOrSelection) {
                    ___x_xx_xxxx_xxx______xx.__x_xxxxx___xx__xxx__x__(Texts._x_x_x_xx_xxxxx__x__x__x(_xx__x___x_xxx_x_x_xxx("¸}e`nHFHwI0*11\r\u0002\0\u0001RÅãýýÞÒÙÕØª¬´\u0083±±\u0084\u009C\u008Fead", "ýs\u0091ú\u009AË"), 0,
                        false),
                        Texts._x_x_x_xx_xxxxx__x__x__x(_xx__x___x_xxx_x_x_xxx("x<\"!-\t\t\t4\u0008÷ëòðòÃÃÀ\u0095\u0084\u00A0¼²\u009F\u0091\u0098\u0092\u0099jltCqqD\\O& ;", "\u00A0v\u0083¢+\u0088\u0013¦aåæ3Ë"), 1,
                            new String[] { name }),
                        new String[] { Texts._x_x_x_xx_xxxxx__x__x__x(_xx__x___x_xxx_x_x_xxx("ðÌ´³¡»ò¬¡", "¤4\u0013ÆY\u0097sÉ0"), 0, false) });
                } else if (placement == Placement.ThisThought) {
                    ___x_xx_xxxx_xxx______xx.__x_xxxxx___xx__xxx__x__(Texts._x_x_x_xx_xxxxx__x__x__x(_xx__x___x_xxx_x_x_xxx("¢\u0096\u009C\u008Fpb|~aSZT_+'46+H+\u001B\u0017æìâÖêÑÍÐÒ¤¬\u009B¹\u0089\u008C\u0084\u0087\u009Ei|", "\u007Fí5E\u0086ã¡\u009F^§F)¶"), 0, false),
                        Texts._x_x_x_xx_xxxxx__x__x__x(_xx__x___x_xxx_x_x_xxx("", "C¸Õ\u00802¦ï\u00942iÖ-×"), 1, new String[] { name }),
                        new String[] { Texts._x_x_x_xx_xxxxx__x__x__x(_xx__x___x_xxx_x_x_xxx("ÄøàïÍÇ\u009Eøõ", "\u008AêS½<*uX)¤ä"), 0, false) });
                } else {
                    ___x_xx_xxxx_xxx______xx.__x_xxxxx___xx__xxx__x__(Texts._x_x_x_xx_xxxxx__x__x__x(_xx__x___x_xxx_x_x_xxx("\u0017!\t\u0014\u001A\u001C\u0012äËåìþÅÅÙÞ¬½þ\u0082¬\u0089\u00AD\u0087\u008EcjxrzqCgR.=(>)", ""), 0, false),
                        Texts._x_x_x_xx_xxxxx__x__x__x(_xx__x___x_xxx_x_x_xxx("\u0095¯·\u0096\u0098\u009A\u0094eHdc\u007FFD^_/<a\u0003/\u0008*\u0006\ráäæðø÷ÅåÐÐ³ª¼¯", "³ýKÓ;q(ö¿\u0091"), 1, new String[] { location }),
                        new String[] { Texts._x_x_x_xx_xxxxx__x__x__x(_xx__x___x_xxx_x_x_xxx("", "s\u0087æk\u00A0@J\u0094#%h"), 0, false) });
                }

                // After the message, the method ends with a single-message result and makes no
                // change in this branch.
                return SkillResult._xx__x_____x__xxx_____x_(new String[] { _xx__x___x_xxx_x_x_xxx("Iqf\u0011YS4(5?\u001BI\u0015\u000F\u0017öøàºÎÆ\u008FÅÒ±¹±¼", "\u0001!U¤A,") });
            }

            // This branch asks the user and acts on the returned String. The three comparisons
            // below are checked in order, and a response that matches none of them reaches the
            // closing message result.
            if (outcome.Data._x_x_x____x__x___xx) {
                String response;
                if (placement ==
                    Placement.ReplaceEmptyOrSelection) {
                    // The question call returns the chosen text. Four option texts are offered,
                    // with the same name-or-location split as the message branch above.
                    response = ___x_xx_xxxx_xxx______xx.__x_x______xxx_xxx_xx_x_(Texts._x_x_x_xx_xxxxx__x__x__x(_xx__x___x_xxx_x_x_xxx("\04:)\u0015\u0001\u0001\u0011<ðÿóúÈÊËÛÈí\u008C¸´º§\u0099\u0080\u009A`bt|KIoFZ+'", ""), 0, false),
                        Texts._x_x_x_xx_xxxxx__x__x__x(_xx__x___x_xxx_x_x_xxx("ëÍÕ°¾¸¶¸§\u0099\u0080\u009A`b|}qR\u0003rR.,\u0011#*\u0004\u000F\u001B\u001FåÜàÔïÅÂÜ", "mûSñ©ÆùrA\u0005"), 1, new String[] { name }),
                        new String[] { Texts._x_x_x_xx_xxxxx__x__x__x(_xx__x___x_xxx_x_x_xxx("MciPD\\\u0017\u0003& 69\u000F", "ëÚ\u00108\t<²´ª"), 0, false),
                            Texts._x_x_x_xx_xxxxx__x__x__x(_xx__x___x_xxx_x_x_xxx("ÌèþíÑÅÝÝ\u0080¼»·¾\u008C\u0086\u0097\u0097u&Nry", ""), 0, false),
                            Texts._x_x_x_xx_xxxxx__x__x__x(_xx__x___x_xxx_x_x_xxx("", ""), 0, false),
                            Texts._x_x_x_xx_xxxxx__x__x__x(_xx__x___x_xxx_x_x_xxx("", ""), 0, false) });
                } else if (placement == Placement.ThisThought) {
                    response = ___x_xx_xxxx_xxx______xx.__x_x______xxx_xxx_xx_x_(Texts._x_x_x_xx_xxxxx__x__x__x(_xx__x___x_xxx_x_x_xxx("1\u0003ëúäþðÂíÇÎ\u00A0«§»¸\u008A\u009FÜ¿ndksoe_FX#/+1\u0008\u000C(\u0003\u0019\u0016è", "08ý\u000Eee\u0096ß"), 0, false),
                        Texts._x_x_x_xx_xxxxx__x__x__x(_xx__x___x_xxx_x_x_xxx("", "\u000C±DÛ\u0097Û\tè"), 1, new String[] { name }),

                        new String[] { Texts._x_x_x_xx_xxxxx__x__x__x(_xx__x___x_xxx_x_x_xxx("", "o$a4Y"), 0, false),
                            Texts._x_x_x_xx_xxxxx__x__x__x(_xx__x___x_xxx_x_x_xxx("¹|bamIIItH7+202\u0003\u0003\0UÃíô", ""), 0, false),
                            Texts._x_x_x_xx_xxxxx__x__x__x(_xx__x___x_xxx_x_x_xxx("", "&un¹RQ¯ì9jõ"), 0, false),
                            Texts._x_x_x_xx_xxxxx__x__x__x(_xx__x___x_xxx_x_x_xxx("sE-8&0\u000E\0/\u0001\u0008âéùõúÈÙ\u009Aé§¹¼¶½\u0080", "g®o°í\u0087yJtf7\u0008"), 0, false) });
                } else {
                    response = ___x_xx_xxxx_xxx______xx.__x_x______xxx_xxx_xx_x_(Texts._x_x_x_xx_xxxxx__x__x__x(_xx__x___x_xxx_x_x_xxx("", "Lû\u009D@=\u008D~=\""), 0, false),
                        Texts._x_x_x_xx_xxxxx__x__x__x(_xx__x___x_xxx_x_x_xxx("\n.4\u0017\u001F\u001B\u0017çÆúáýÀÂÜÝÑ²ã\u0081©\u008E¨\u0084\u0083\u009Feeq\u007FvFrE_,\"", "}\"o@ÏhTªîÑ"), 1, new String[] { location }),

                        new String[] { Texts._x_x_x_xx_xxxxx__x__x__x(_xx__x___x_xxx_x_x_xxx("ý³¹\u00A0´\u008CÇ³\u0096\u0090ehx", "\u0082Á&UÃFr\u0010c"), 0, false),
                            Texts._x_x_x_xx_xxxxx__x__x__x(_xx__x___x_xxx_x_x_xxx("²\u0086o~`rLNqCJ$/;7\u0004\u0006\u001BX<àï", "§ûuÞ\u0086Þî"), 0, false),
                            Texts._x_x_x_xx_xxxxx__x__x__x(_xx__x___x_xxx_x_x_xxx("ðÄª¹¥±±\u0081¬\u0080\u008FbiyuzHY\u001Au#?90?\u0011\t", "£Jâä×<®\u009Cy±Ï"), 0, false),
                            Texts._x_x_x_xx_xxxxx__x__x__x(_xx__x___x_xxx_x_x_xxx("vB(;;?3\u0003*\u0006\ráäæøùÍÞ\u009FêÚ¶¡µ¸\u0087", "{.K>´\u0003óÙ2"), 0, false) });
                }

                // In C#, String == compares contents, so the response matches when it has the same
                // characters as this looked-up text.
                if (response == Texts._x_x_x_xx_xxxxx__x__x__x(_xx__x___x_xxx_x_x_xxx("\u0087±¹¤ª\u008C\u0082\u0094»v}qtvHI]No\t+2", "\tý\u0010«"), 0, false)) {
                    // Adds using outcome.Data.____xx_xxx___xxx___xx__ as returned by the attach
                    // call, without the preparatory step that the third answer runs.
                    AgentSkill add = __x__xxxxx__x___x_xx_x_x._xxx___x___x__x_x____x_(_______x__xxx__xx_x_x__, outcome.Data.____xx_xxx___xxx___xx__);
                    // The move happens only when add's check returns true and the setting is on;
                    // the id comes from the first entry in add.Data.Attachments.
                    if (add._xx_x_xxxx__x_x_xxx_x__() &&
                        _xxx__xxxx_x_x_xx__x_.__xxxxx_xxxx___x__x___) {
                        ______xx_x_x____x__x___(add.Data.Attachments.FirstOrDefault().SourceId, true, null);
                    }

                    return add;
                }

                // This answer moves to the existing source instead of adding anything.
                if (response == Texts._x_x_x_xx_xxxxx__x__x__x(_xx__x___x_xxx_x_x_xxx("", "Zü\u001DÚ\u0094 Oãñ"), 0, false)) {
                    // Only Thought and Link sources are handled. For any other source type no move
                    // call is made, yet the result below still sets DidNavigate.
                    switch (outcome.Data._x_x___x_x___x_____x_x__) {
                        case AttachmentSourceType.Thought: {
                            ______xx_x_x____x__x___(outcome.Data._x___x___x_x__xx_x_xx__x.Value, true, null);
                            break;
                        }
                        case AttachmentSourceType.Link: {
                            // The link is looked up from the nullable id in
                            // outcome.Data._x___x___x_x__xx_x_xx__x, whose Value is read directly,
                            // as in the Thought case.
                            BelleRen link = __xx_x_xx__x__x_xx_x____(outcome.Data._x___x___x_x__xx_x_xx__x.Value, true).Link;

                            // The link's id comes from casting it to ThoughtRelation, and the
                            // target is marked as a Link source of kind _x__xx_xxxx__xxxxxx__.
                            SkillTarget target = new SkillTarget(((ThoughtRelation)link).Id,
                                AttachmentSourceType.Link,
                                TargetKind._x__xx_xxxx__xxxxxx__);
                            // The target is handed to _xxxx_xxx_xxx_xxxxx first. The same target
                            // then goes with ThoughtIdA to the move call, so the thought on the
                            // link's A side is the one opened.
                            _xxxx_xxx_xxx_xxxxx.__xx_x_x__xxxx_xx_x_xx_(target);
                            ______xx_x_x____x__x___(link.ThoughtIdA, true, target);
                            break;
                        }
                    }

                    AgentSkill navigated =
                        SkillResult._xx__x_____x__xxx_____x_(new String[] { _xx__x___x_xxx_x_x_xxx("\u001B\u0015\u001C\u000E\u0015\u0015éîüí\u0080ÆÂÇÙ¢®¨øº\u009E\u0084\u0087\u008Fp*xv?D_UR,gp\u0002-\0\u001ES\u001Bòãêò½ÐÄ\u0092×¡±§²½\u0097\u008FÑ\u008Co'z}uP\nEPP3*</L", "\u0013Aó\u0012") });
                    // A fresh SkillData replaces whatever the factory set, so a caller can tell
                    // this outcome apart from an add by DidNavigate.
                    navigated.Data = new SkillData();
                    navigated.Data.DidNavigate = true;
                    return navigated;
                }

                if (response == Texts._x_x_x_xx_xxxxx__x__x__x(_xx__x___x_xxx_x_x_xxx("öÂ¨»»¿³\u0083ª\u0086\u008D`kg{xJ_\u001Ck%7\"4?\u0006", "@\u000B\u008FØ¼àáá)"), 0, false))
                {
                    // This answer first runs _x_xxx__x_x_xx_x__xx_x with the outcome, location and
                    // source type, then adds and moves exactly as the first answer does.
                    _x_xxx__x_x_xx_x__xx_x(outcome, location, sourceType);
                    AgentSkill add = __x__xxxxx__x___x_xx_x_x._xxx___x___x__x_x____x_(_______x__xxx__xx_x_x__, outcome.Data.____xx_xxx___xxx___xx__);
                    if (add._xx_x_xxxx__x_x_xxx_x__() &&
                        _xxx__xxxx_x_x_xx__x_.__xxxxx_xxxx___x__x___) {
                        ______xx_x_x____x__x___(add.Data.Attachments.FirstOrDefault().SourceId, true, null);
                    }

                    return add;
                }

                // Reached when the response matches none of the three texts; it returns a
                // one-message result without changing anything.
                return SkillResult._xx__x_____x__xxx_____x_(new String[] { _xx__x___x_xxx_x_x_xxx(",\0\u000FãêøúûËØ\u0093Û\u00ADºª·¹\u009DË\u0097\u0081h{{e=ME\u0012[2&';rC?\u0002\u001D\r¦éñøÎÀÞÒÚå¸¼ú\u0080\u008C\u008B", "}ÌJØ\u0094~fh\u000E?") });
            }

            // When the attach call reports no item and neither flag is set, its own Errors become
            // the result's messages.
            return SkillResult._xx__x_____x__xxx_____x_(outcome.Errors);
        }

        /// <summary>
        /// Overload with no title: the source is wrapped in a SkillTarget of kind
        /// _x_____xx_xx_x__x__x_x_, and the other arguments pass through unchanged.
        /// </summary>
        public AgentSkill ___x__x__xxxxx__x_xx_xxx(IAttachmentSource source,
            Dictionary<String, FieldValue> fields,
            _xxxxx_x_x__xx_x_xxxxx context,
            Boolean flag,
            params String[] arguments) {
            return ___x__x__xxxxx__x_xx_xxx(null, new SkillTarget(source,
                TargetKind._x_____xx_xx_x__x__x_x_), fields,
                context, flag, arguments);
        }
        /// <summary>
        /// Single-value overload: _x___x_______x_x_x_x_x builds the fields dictionary from value
        /// and argument. The argument is also passed as the only element of the params array, so
        /// the abstract method receives it in both places.
        /// </summary>
        public AgentSkill _xxx__x____xxxxxxxx_(String title,
            IAttachmentSource source,
            FieldValue value,
            _xxxxx_x_x__xx_x_xxxxx context,
            Boolean flag,
            String argument) {
            return ___x__x__xxxxx__x_xx_xxx(title,
                new SkillTarget(source,
                    TargetKind._x_____xx_xx_x__x__x_x_), _x___x_______x_x_x_x_x(value, new String[] { argument }),
                context, flag, new String[] { argument });
        }
    }
}
