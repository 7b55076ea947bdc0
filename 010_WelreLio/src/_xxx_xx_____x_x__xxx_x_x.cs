/*
 * Checks one link between two thoughts and repairs it in one of three ways: the link is deleted,
 * merged into another link between the same two thoughts, or has its Meaning rewritten to fit the
 * kinds of the thoughts it joins. The entry method runs three phases in a fixed order: removal
 * checks, then the duplicate merge, then the Meaning rules. Each phase is guarded by flags set in
 * the earlier ones, so a deleted link is never merged and a merged link is never rewritten. All
 * reads and writes go through the context passed in, while the merger and resolver given to the
 * constructor are used only on the duplicate path. At the end at most one outcome is applied, and
 * a localized message for it is added to a list on the context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__;
using WelreLio.___xx_x_x_x_x__xx____x__;
using WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_;

namespace WelreLio
{
    namespace _x______xxxx_x_x__x_xx_._xxxxx_x___xx_x______xx_._xxxxxxx___xx_xxx_x__xx
    {

        /// <summary>
        /// Sealed class that specializes the generic base for the link type and overrides its
        /// processing method. Its two constructor dependencies are kept in readonly fields, so they
        /// stay the same for the life of the instance.
        /// </summary>
        sealed class _xxx_xx_____x_x__xxx_x_x : _xx__x__x__x_xx__xx_xx_x<_x___________x_x__x__xxx>
        {
            /// <summary>
            /// One logger shared by all instances, obtained once from the factory under a name
            /// produced by Decode. Every log call in the processing method goes through it.
            /// </summary>
            private static readonly ILogger Logger = __x_xx__x_x____x____x_x_.GetLogger(Decode("ÎÉÍíÄÜ\u00AD¥ü\u009A\u008F\u0095\u008BÛ¸e\u007FsPNSKRN*>(v\u000B\u0007\u001E\u001F\u0008¬ÅùùõóÍßÓ¥¡»¯\u0099\u0085\u009F\u0093°o|jqoM_Km!4%", "Öì.¨~\u000E"));
            /// <summary>
            /// Used only to create the batch object that the duplicate merge needs.
            /// </summary>
            private readonly IDependencyResolver _resolver;
            /// <summary>
            /// Performs the merge of this link with its duplicate in phase two.
            /// </summary>
            private readonly _x_xxxxxx______xx_x____x _linkMerger;
            /// <summary>
            /// Both dependencies are stored as given, with no null checks. A null merger or
            /// resolver therefore only fails later, when a duplicate is actually found.
            /// </summary>
            public _xxx_xx_____x_x__xxx_x_x(_x_xxxxxx______xx_x____x linkMerger, IDependencyResolver resolver)
            {
                _resolver = resolver;
                _linkMerger = linkMerger;
            }
            /// <summary>
            /// Acts only on links whose Kind is Normal. For any other Kind all three flags stay
            /// false, so the method returns without touching the context. It throws when a HasTag
            /// link runs from a Type thought to a Tag thought with a Child relation, and in that
            /// case nothing is saved or deleted.
            /// </summary>
            public override void __xx____x_x_x_x___xx_xx_(_x_x_x__xx____xxxx_ context, _x___________x_x__x__xxx link)
            {
                // Outcome flags, checked at the end in the order remove, modified, merged, each
                // with its own return, so only the first true one takes effect. Phase two runs
                // only while removeLink is false, and phase three only while both removeLink and
                // merged are false.
                bool removeLink = false;
                bool modified = false;
                bool merged = false;
                if (link.Kind == ___xx_xx____x__x_____xx.Normal)
                {
                    // First rule: a link from a thought to itself is always deleted. removeLink is
                    // still false at this point, so only the id comparison decides. The id of that
                    // single thought is then passed, in a one-element array, to a member of the
                    // context.
                    if (!removeLink && link.ThoughtIdA == link.ThoughtIdB)
                    {
                        removeLink = true;
                        Logger._x___x_x_xxx_xxx_xxx_x(_xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(Decode("'\u001B\u0017ë§", "\u00876^OÙµ") + string.Format("{0}", ((_xx__xx_xxxxx___xxxx_x)link).Id) + Decode("Ö\u008Alx{:LMNXT*,r", "°Óß\u0092T") + string.Format("{0}", link.Meaning) + Decode("|\0\u0005\u001F\u0016\u001Aåùç»ÖÁßÂÙ\u00AD¸ó", "") + string.Format("{0}", link.ThoughtIdA) + Decode("\u000BFV`.:&9\u000F\u000C_X6ò\u00ADãòÎÅ\u0090ÕÛå¨¶¶\u0084\u009C\u008A\u0092Ó", "×dé\u0005=¾N"), new object[0]), 40);
                        context.___xxxxxxx___xxxxx_____x._x_xx_xxx_xxxx_xx_xx__(new Guid[1]
                        {link.ThoughtIdA});
                    }
                    if (!removeLink)
                    {
                        // Once self-links are excluded, the set holds two distinct ids, so a
                        // result with both endpoints present has a count of exactly 2. The fetched
                        // list shows which endpoints still exist.
                        HashSet<Guid> thoughtIds = new HashSet<Guid>();
                        thoughtIds.Add(link.ThoughtIdA);
                        thoughtIds.Add(link.ThoughtIdB);
                        List<____xx__xx_x___x_xxxx_x_> thoughts = context.____xx__x_x_____xx_x__x.____x_x____xxxx____x___x(thoughtIds, true);
                        // These flags record which endpoint was found. They feed the log message
                        // and the TypeOf cleanup below.
                        bool hasThoughtA = thoughts.Any((____xx__xx_x___x_xxxx_x_ thought) => {
                            return ((_xx__xx_xxxxx___xxxx_x)thought).Id == link.ThoughtIdA;
                        });
                        bool hasThoughtB = thoughts.Any((____xx__xx_x___x_xxxx_x_ thought) => {
                            return ((_xx__xx_xxxxx___xxxx_x)thought).Id == link.ThoughtIdB;
                        });
                        // If either endpoint is missing (count not 2), the link is deleted unless
                        // its Meaning is System or HasEvent. Those two meanings survive with a
                        // missing end: they also skip the else-if below, because the count is not
                        // 2, and phase three later finds a null thought and leaves them as they
                        // are.
                        if (thoughts.Count != 2 && link.Meaning != __xxxxxx_xx_x__xx__.System && link.Meaning != __xxxxxx_xx_x__xx__.HasEvent)
                        {
                            removeLink = true;
                            Logger._x___x_x_xxx_xxx_xxx_x(_xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(Decode("_sOC\u000F", "") + string.Format("{0}", ((_xx__xx_xxxxx___xxxx_x)link).Id) + Decode("", "ÙÕ¹Ò1°ô-") + string.Format("{0}", link.Meaning) + Decode("ñ»°\u0088\u0083\u0091\u0098wy1wqC\r[Ib$?%;E\u0018\u001B\u0015ôïçâî\u0084ßÚØ´çªºü\u008D\u0085\u0085Øe\u007Fgfh\r\nxL\u001F1$87B\u000B\u0015W\u001AààöîÄÌ\u0081\u0096ô\u00A0\u008Aèù", "g*xÇ[vI=Ð\u009F«å") + string.Format("{0}", link.ThoughtIdA) + Decode("F\u0008\u000C\u0012ñýã\u00AD¾", "a?2\u0093÷[") + string.Format("{0}", hasThoughtA) + Decode("Ê¸\u009AB=.", "Ñõ¥}ëú") + string.Format("{0}", link.ThoughtIdB) + Decode("»ÇÑÙÄÊ¶öó", "") + string.Format("{0}", hasThoughtB), new object[0]), 60);
                            // Cleanup for a TypeOf link deleted because its A end is gone but its
                            // B end remains. If B's TypeId still points at the missing A, that
                            // dangling reference is cleared.
                            if (link.Meaning == __xxxxxx_xx_x__xx__.TypeOf & hasThoughtB)
                            {
                                ____xx__xx_x___x_xxxx_x_ thoughtB = thoughts.Single((____xx__xx_x___x_xxxx_x_ thought) => {
                                    return ((_xx__xx_xxxxx___xxxx_x)thought).Id == link.ThoughtIdB;
                                });
                                // TypeId is nullable, so this comparison is true only when it
                                // holds exactly ThoughtIdA. A null TypeId, or one pointing
                                // elsewhere, leaves thoughtB untouched.
                                if (thoughtB.TypeId == link.ThoughtIdA)
                                {
                                    Logger._x___x_x_xxx_xxx_xxx_x(_xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(Decode("*íãæýÉÜ\u008F", "") + string.Format("{0}", link.ThoughtIdA) + Decode("èç", "") + thoughtB.Name + Decode("þþ\u008D\u008D\u0097Úcg0~pSM_S%h<#-\u0001\u0019\u0006\0ðâ®", "\u000Eò\u0012Ä~") + string.Format("{0}", link.ThoughtIdA) + Decode("", ""), new object[0]), 66);
                                    // thoughtB is saved right away with its TypeId cleared. Its id
                                    // is then passed to a context member and a parameterless
                                    // context call follows. The link itself is deleted later, in
                                    // the removal outcome.
                                    thoughtB.TypeId = null;
                                    context.____xx__x_x_____xx_x__x._xx_x____xxxxxxx__x__xx<____xx__xx_x___x_xxxx_x_>(thoughtB, true, true, false);
                                    context.___xxxxxxx___xxxxx_____x._x_xx_xxx_xxxx_xx_xx__(new Guid[1]
                                    {((_xx__xx_xxxxx___xxxx_x)thoughtB).Id});
                                    context.___xxxxxxx___xxxxx_____x._xx___x_x__xxxxxxxx__x_x();
                                }
                            }
                        }
                        else if (thoughts.Count == 2)
                        {
                            // When both ends exist, a TypeOf or InstanceOf link must agree with
                            // B's TypeId. Example: A has id X; if B.TypeId is Y or null the link
                            // is deleted, and if it is X the link passes on to the next phases.
                            if ((link.Meaning == __xxxxxx_xx_x__xx__.TypeOf || link.Meaning == __xxxxxx_xx_x__xx__.InstanceOf) & hasThoughtA & hasThoughtB)
                            {
                                ____xx__xx_x___x_xxxx_x_ thoughtB = thoughts.Single((____xx__xx_x___x_xxxx_x_ thought) => {
                                    return ((_xx__xx_xxxxx___xxxx_x)thought).Id == link.ThoughtIdB;
                                });
                                if (thoughtB.TypeId != link.ThoughtIdA)
                                {
                                    removeLink = true;
                                    Logger._x___x_x_xxx_xxx_xxx_x(_xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(Decode("", "") + string.Format("{0}", ((_xx__xx_xxxxx___xxxx_x)link).Id) + Decode("", "") + string.Format("{0}", link.Meaning) + Decode("", "") + string.Format("{0}", thoughtB.TypeId) + Decode("H\u000B\u0019\u0018÷«üöÔ\u0087ÃÔÈ\u00A0¢ñ\u0091»§×Ô", "e{=J*(Vï\u0087\u0099") + string.Format("{0}", link.ThoughtIdA), new object[0]), 78);
                                }
                            }
                        }
                    }
                    if (!removeLink)
                    {
                        // Phase two fetches every link between A and B, then drops each one for
                        // which the context's check on its id returns true. Only the links that
                        // remain count here, and more than one remaining link sends this link into
                        // the merge.
                        List<_x___________x_x__x__xxx> duplicateLinks = context.____xx__x_x_____xx_x__x._____x_xx_xx_x___xxx__xx(link.ThoughtIdA, link.ThoughtIdB);
                        duplicateLinks.RemoveAll((_x___________x_x__x__xxx candidate) => {
                            return context.____xx__x_x_____xx_x__x.__x__x_xx__xx___xx_xxx<_x___________x_x__x__xxx>(((_xx__xx_xxxxx___xxxx_x)candidate).Id);
                        });
                        if (duplicateLinks.Count > 1)
                        {
                            // Picks the first remaining id that differs from this link's id. If
                            // every remaining id equals this link's, FirstOrDefault yields
                            // Guid.Empty.
                            Guid otherLinkId = duplicateLinks.Select((_x___________x_x__x__xxx candidate) => ((_xx__xx_xxxxx___xxxx_x)candidate).Id).ToList().FirstOrDefault((Guid id) => id != ((_xx__xx_xxxxx___xxxx_x)link).Id);
                            Logger._x___x_x_xxx_xxx_xxx_x(_xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(Decode("\u0083©\u008AÌ\u009C\u0088\"d\u007Fe{\u0005@ZT*;o3%\r\u0018\u0006YââúâùÆÄ\u0091Ì×©¸³³\u0096¨Ê×", "Õl|\u0019\u001FI") + string.Format("{0}", link.ThoughtIdA) + Decode("", "$ìÈ\u0008") + string.Format("{0}", link.ThoughtIdB) + Decode("LI<\u001E\u0010î¶³", "¸µöü\u0080HÞ7³") + string.Format("{0}", ((_xx__xx_xxxxx___xxxx_x)link).Id) + Decode("", "\u0098×\u0008è") + string.Format("{0}", otherLinkId) + Decode("¡", ""), new object[0]), 91);
                            // A batch is resolved and initialized with a value from the context.
                            // Its lookup is handed to the merger as the callback for turning ids
                            // into objects, and after the merge the batch is called once with
                            // false. Setting merged makes phase three skip and sends this link to
                            // the merged outcome, where it is deleted.
                            _x___xx_x__xx__x_xx_xx batch = _resolver.___xxxxxx_x__x__x_x_x__x<_x___xx_x__xx__x_xx_xx>();
                            batch.____xx__xxx____xx_x__x(context._xx_x_x_____x____xx___);
                            // The ids are passed with this link first and the other link second.
                            // This link is deleted only later, in the merged outcome, after the
                            // merger has already worked with its id.
                            _linkMerger._xxxxx________xxxxx_x_x_(context.__x_xxx_x__xxxx_xx_x_x, ((_xx__xx_xxxxx___xxxx_x)link).Id, otherLinkId, false, (Guid id) => {
                                return batch.___xx__x_x_xx_x_xx_x___(id);
                            });
                            batch.___xx__x_xxx_xxx_x__x__(false);
                            merged = true;
                        }
                    }
                    if (!removeLink && !merged)
                    {
                        // Phase three re-reads the link by id from the context and re-fetches its
                        // endpoints. The rules below edit that returned instance, and it is the
                        // one saved in the modified outcome.
                        link = context.____xx__x_x_____xx_x__x.__x_xxxx_x_xx_xx___x_xx_<_x___________x_x__x__xxx>(((_xx__xx_xxxxx___xxxx_x)link).Id);
                        HashSet<Guid> linkedIds = new HashSet<Guid>();
                        linkedIds.Add(link.ThoughtIdA);
                        linkedIds.Add(link.ThoughtIdB);
                        List<____xx__xx_x___x_xxxx_x_> linkedThoughts = context.____xx__x_x_____xx_x__x.____x_x____xxxx____x___x(linkedIds, true);
                        ____xx__xx_x___x_xxxx_x_ thoughtA = linkedThoughts.FirstOrDefault((____xx__xx_x___x_xxxx_x_ thought) => ((_xx__xx_xxxxx___xxxx_x)thought).Id == link.ThoughtIdA);
                        ____xx__xx_x___x_xxxx_x_ thoughtB = linkedThoughts.FirstOrDefault((____xx__xx_x___x_xxxx_x_ thought) => ((_xx__xx_xxxxx___xxxx_x)thought).Id == link.ThoughtIdB);
                        // If either endpoint is missing, for example on a System or HasEvent link
                        // that survived phase one, no rule applies and the link is left as it is.
                        if (thoughtA != null && thoughtB != null)
                        {
                            if (link.Meaning == __xxxxxx_xx_x__xx__.TypeOf)
                            {
                                bool isTypeA = thoughtA.Kind == __xx___xxx___xxx____.Type;
                                bool isTypeB = thoughtB.Kind == __xx___xxx___xxx____.Type;
                                // Only one TypeOf shape passes untouched: a Parent or Child
                                // relation between two Type thoughts. Any other relation, or any
                                // end that is not a Type, enters the block and ends with modified
                                // set, even when no inner branch changes Meaning.
                                if (link.Relation != _xxxx_x__xx__x_x_x___x_x.Parent && link.Relation != _xxxx_x__xx__x_x_x___x_x.Child || (!isTypeA || !isTypeB))
                                {
                                    // Two Type thoughts joined by a Jump lose the TypeOf meaning
                                    // and become Normal.
                                    if (isTypeA & isTypeB && link.Relation == _xxxx_x__xx__x_x_x___x_x.Jump)
                                    {
                                        link.Meaning = __xxxxxx_xx_x__xx__.Normal;
                                        Logger._x___x_x_xxx_xxx_xxx_x(_xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(Decode("7ëçû·", "z,²\"¸\u009D\u0010") + string.Format("{0}", ((_xx__xx_xxxxx___xxxx_x)link).Id) + Decode("c=8,7F\0\u0011\u001Aìàþð¾", "³Â\u0006Æs\u009F}") + string.Format("{0}", link.Meaning) + Decode("", "") + string.Format("{0}", link.Relation) + Decode("", "4²3V"), new object[0]), 126);
                                    }
                                    else if (!(isTypeA & isTypeB))
                                    {
                                        // When at most one end is a Type, the new Meaning depends
                                        // on the relation and on which end is the Type. For Child:
                                        // if A is not a Type the link becomes Normal, and if A is
                                        // a Type but B is not it becomes InstanceOf. Example: A
                                        // Type, B Normal, Child gives InstanceOf.
                                        if (link.Relation == _xxxx_x__xx__x_x_x___x_x.Child)
                                        {
                                            if (!isTypeA)
                                            {
                                                link.Meaning = __xxxxxx_xx_x__xx__.Normal;
                                                Logger._x___x_x_xxx_xxx_xxx_x(_xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(Decode("Æøöô\u0086", "¶Hþ\u008C") + string.Format("{0}", ((_xx__xx_xxxxx___xxxx_x)link).Id) + Decode("", "") + string.Format("{0}", link.Meaning) + Decode("M\u0015\u0015æ©âòòÄØÚÕ¯»§¿\u00ADÄ", "o\u0016d\u0083}ÖÂF") + string.Format("{0}", link.Relation) + Decode("", "") + string.Format("{0}", link.ThoughtIdA) + Decode("", ")Æ¼\u0018é&úÃû") + string.Format("{0}", isTypeA) + Decode("-]y`\u0013\u0010", "q\u0008/d46ä¼") + string.Format("{0}", link.ThoughtIdB) + Decode("~\u000C\u001FS.øøê¬½", "") + string.Format("{0}", isTypeB), new object[0]), 132);
                                            }
                                            else if (!isTypeB)
                                            {
                                                link.Meaning = __xxxxxx_xx_x__xx__.InstanceOf;
                                                Logger._x___x_x_xxx_xxx_xxx_x(_xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(Decode("Éåýñ\u0081", "·HªÚÂ\u0007íh") + string.Format("{0}", ((_xx__xx_xxxxx___xxxx_x)link).Id) + Decode("", "") + string.Format("{0}", link.Meaning) + Decode("", "$Ú\u0010õ\u008F»íé") + string.Format("{0}", link.Relation) + Decode("", "") + string.Format("{0}", link.ThoughtIdA) + Decode("_ïþ´ÏÛÙÕ\u008D\u009E", ">ÞI\u0019%N¸\u000EDùP÷") + string.Format("{0}", isTypeA) + Decode("ú¨\u008A\u00ADÌÝ", "") + string.Format("{0}", link.ThoughtIdB) + Decode("", "Þ^ÃÄÑ\u0014#") + string.Format("{0}", isTypeB), new object[0]), 135);
                                            }
                                        }
                                        else if (link.Relation == _xxxx_x__xx__x_x_x___x_x.Parent)
                                        {
                                            // Parent mirrors Child with the results swapped: if A
                                            // is not a Type the link becomes InstanceOf, and if A
                                            // is a Type and B is not it becomes Normal. Example: A
                                            // Normal, B Type, Parent gives InstanceOf.
                                            if (!isTypeA)
                                            {
                                                link.Meaning = __xxxxxx_xx_x__xx__.InstanceOf;
                                                Logger._x___x_x_xxx_xxx_xxx_x(_xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(Decode("WKG[\u0017", "") + string.Format("{0}", ((_xx__xx_xxxxx___xxxx_x)link).Id) + Decode("", "û8Ã\\þÔt\u001C\u0089") + string.Format("{0}", link.Meaning) + Decode("", "\u001Aúw\u00176x\"") + string.Format("{0}", link.Relation) + Decode(">9CH@[Y >\"x0\u0008\u0008T\u0014ð©ýøìÀ\u008CÇÒ®½¨¾©\u0097Ë\u0086\u0091`|/\u007Fn\u0004E]M`&n\u0001%\u0013\u000F_X3ïãÿ»ÏÌÑÙ×««ó\u00AD\u0088\u0084\u0083Ö\u009F`,`\u007FU\u0008[Y\u001D\r%!-\u0001\t\r\u00103å¤±Ñûç\u0097\u0094", "î\u0086ËÐþÓè$vñQz") + string.Format("{0}", link.ThoughtIdA) + Decode("Úkz0CgUI\t\u001A", "") + string.Format("{0}", isTypeA) + Decode("í\u009D¹\u00A0ÓÐ", "") + string.Format("{0}", link.ThoughtIdB) + Decode("\u0006DG\u001B\u00160 2dE", "©CðH]ß¬dFï¢\u0092$\u000Bû") + string.Format("{0}", isTypeB), new object[0]), 140);
                                            }
                                            else if (!isTypeB)
                                            {
                                                link.Meaning = __xxxxxx_xx_x__xx__.Normal;
                                                Logger._x___x_x_xxx_xxx_xxx_x(_xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(Decode("", "[\u0086Í$") + string.Format("{0}", ((_xx__xx_xxxxx___xxxx_x)link).Id) + Decode("", "¶ï_âì\u008AÔb.DñäÑP") + string.Format("{0}", link.Meaning) + Decode("", "") + string.Format("{0}", link.Relation) + Decode("«®öóÍÄÔÛËµí»µ\u0087É\u009F\u0085Þkbf~\u0002]XXK\"$')A\u001C\u0007\u0017\t¤âá¹ÎÈÚ\u0095Ýã\u009E¨¨ºÈÍ¸\u0092ma1uzGC]U%i'>2\tL\u0011\u001F¡ûêâ½ÐÄ\u0092÷¯µ£´°ÍÊ¸\u009CA=.", "\u0097µ'\u0013±O") + string.Format("{0}", link.ThoughtIdA) + Decode("<JY\u0011lF6(n{", "¾¹°òìÑ\"¸í<ÀSy\u00834`") + string.Format("{0}", isTypeA) + Decode("®Üþá\u0090\u0091", "@\u008DÅúÓ\u009BþîÀ") + string.Format("{0}", link.ThoughtIdB) + Decode("", "ð\u008EñÓ\u009A6¼ó²\u0097+µ´*D\u0006ñ") + string.Format("{0}", isTypeB), new object[0]), 143);
                                            }
                                        }
                                        else if (link.Relation == _xxxx_x__xx__x_x_x___x_x.Jump)
                                        {
                                            // A Jump with at least one non-Type end becomes
                                            // Normal, whichever end that is.
                                            link.Meaning = __xxxxxx_xx_x__xx__.Normal;
                                            Logger._x___x_x_xxx_xxx_xxx_x(_xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(Decode("\u0087»·\u008BÇ", "\u008DwYm") + string.Format("{0}", ((_xx__xx_xxxxx___xxxx_x)link).Id) + Decode("", "âª¢}¸¾") + string.Format("{0}", link.Meaning) + Decode("", "ï®\u0012uwmáÉÐ\u0007_") + string.Format("{0}", link.Relation) + Decode("%0tqKBVY5;o93\u0001K\u001D\u000B\u00A0êáçù\u0083ÞÙ×Ê¡¥\u00A0¨Â\u009D\u0098\u0096\u008A&dg;LFD\u0017_e\u0018**\u0004FO:\u0014êà²ôÅÆÀÜÒ¤ê¦±³\u008AÍ\u0096\u009E#ytl?RB\u0014u-;=62KL:\u001EÀ²¯", "") + string.Format("{0}", link.ThoughtIdA) + Decode("?O^\u0014o;95m~", "ÂE4âV\u000CP") + string.Format("{0}", isTypeA) + Decode("\u000B{[\u0002}n", "\u000B¯Ä«\u0095c\u0001ù_") + string.Format("{0}", link.ThoughtIdB) + Decode("\u0080ÎÝ\u0095èºº´âÿ", "\u000C*Á¨¬Âp") + string.Format("{0}", isTypeB), new object[0]), 147);
                                        }
                                    }
                                    else if (!isTypeA && !isTypeB)
                                    {
                                        link.Meaning = __xxxxxx_xx_x__xx__.Normal;
                                        Logger._x___x_x_xxx_xxx_xxx_x(_xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(Decode("|^P.l", "v\u0008x9\rÞ\n\u009EÄ°") + string.Format("{0}", ((_xx__xx_xxxxx___xxxx_x)link).Id) + Decode("b>9#6E\u0001\u0016\u001Bïááñ½", "\u009FÀà\u0001\u00A0") + string.Format("{0}", link.Meaning) + Decode("Ýdbw:SMCWI-$<*\u0008\u000E\u001EU", "") + string.Format("{0}", link.Relation) + Decode(",'mzrMORLLf\":>B\u0006\u0002W\u0013êþöºÕÀÀÃÚ¬¿¡ù\u0094\u008F\u008F\u0081Ümx2wOS\u000ET\u001C\u00173!=qF!\u001D\u0015é©ýòÿËÅÝÝá¿¦º±Ä\u0089\u0097Ùrm{6iK\u000B|V2*/9rC#\u00159E¦", "") + string.Format("{0}", link.ThoughtIdA) + Decode("", "") + string.Format("{0}", isTypeA) + Decode("5UAh\u000B\u0018", "") + string.Format("{0}", link.ThoughtIdB) + Decode("B\0\u0003W*üüö\u00A0\u0081", "") + string.Format("{0}", isTypeB), new object[0]), 152);
                                    }
                                    // Set for every link that entered the block, so the link is
                                    // saved and the notifications are sent even when Meaning ended
                                    // unchanged.
                                    modified = true;
                                }
                            }
                            else if (link.Meaning == __xxxxxx_xx_x__xx__.SubTagOf)
                            {
                                // SubTagOf rules mirror the TypeOf rules, with Tag in place of
                                // Type and HasTag in place of InstanceOf.
                                bool isTagA = thoughtA.Kind == __xx___xxx___xxx____.Tag;
                                bool isTagB = thoughtB.Kind == __xx___xxx___xxx____.Tag;
                                // Only a Parent or Child relation between two Tag thoughts passes
                                // unchanged. Every other shape enters the block and ends with
                                // modified set.
                                if (link.Relation != _xxxx_x__xx__x_x_x___x_x.Parent && link.Relation != _xxxx_x__xx__x_x_x___x_x.Child || (!isTagA || !isTagB))
                                {
                                    if (isTagA & isTagB && link.Relation == _xxxx_x__xx__x_x_x___x_x.Jump)
                                    {
                                        link.Meaning = __xxxxxx_xx_x__xx__.Normal;
                                        Logger._x___x_x_xxx_xxx_xxx_x(_xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(Decode("\u0007;7\u000BG", "À:qÞù,¯") + string.Format("{0}", ((_xx__xx_xxxxx___xxxx_x)link).Id) + Decode("I\u0007\u001E\ní¬þÿÀÆÆØÚä", "t%Å\nc\u008C¶&Êc") + string.Format("{0}", link.Meaning) + Decode("", "") + string.Format("{0}", link.Relation) + Decode("9CH@[Y >\"x+\u0011\u0002T/ãîã¹¾éÅÝÑá¥ª·³\u008D\u0085\u0095Ùvacz=FN\u0012J%3n!3C$\u001E\n\u0012çáº", "yXýI0\u0086\u0005¡ìâ"), new object[0]), 166);
                                    }
                                    else if (!(isTagA & isTagB))
                                    {
                                        // For Child: if A is not a Tag the link becomes Normal,
                                        // and if A is a Tag but B is not it becomes HasTag.
                                        // Example: A Tag, B Type, Child gives HasTag.
                                        if (link.Relation == _xxxx_x__xx__x_x_x___x_x.Child)
                                        {
                                            if (!isTagA)
                                            {
                                                link.Meaning = __xxxxxx_xx_x__xx__.Normal;
                                                Logger._x___x_x_xxx_xxx_xxx_x(_xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(Decode("VHFD\u0016", "") + string.Format("{0}", ((_xx__xx_xxxxx___xxxx_x)link).Id) + Decode("", "Ë]¶ô\u001BE\u0007æ") + string.Format("{0}", link.Meaning) + Decode("Ô\u009Amn1jzJL@R-'#?7\u0015L", "") + string.Format("{0}", link.Relation) + Decode("´¿ÅÂÚÕ§ª¤¤þ\u008A\u0082\u0096Úm{0zqWI\u0013N)':15\u0010\u0018R\rèæúµõÐ\u008Aß×Ëæ¬ô\u008F\u0083\u008EÞ×²oc\u007F;OLQYW++s-\u0008\u0004\u0003V\u001Fá«áüÔ\u0087ÚÚ\u009C\u008D¥£µ¾\u008AÃÔ²gK+8", "") + string.Format("{0}", link.ThoughtIdA) + Decode("$ba9tFI\u000F\u001C", "") + string.Format("{0}", isTagA) + Decode("\u0014r \u000Bjw", "") + string.Format("{0}", link.ThoughtIdB) + Decode("F\u0004\u0007[Öè÷\u00AD¾", "NÐuÑ\u0004ú®") + string.Format("{0}", isTagB), new object[0]), 172);
                                            }
                                            else if (!isTagB)
                                            {
                                                link.Meaning = __xxxxxx_xx_x__xx__.HasTag;
                                                Logger._x___x_x_xxx_xxx_xxx_x(_xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(Decode("v(&$v", "*Ä\u0096´\u0015ñó®g") + string.Format("{0}", ((_xx__xx_xxxxx___xxxx_x)link).Id) + Decode("", "") + string.Format("{0}", link.Meaning) + Decode("x>\u0008\tT\tçåñã÷ÊÂÀÒ¨¸ï", "~Ui\u001Bø\u0088K%") + string.Format("{0}", link.Relation) + Decode("¬§íúòÍÏÒÌÌæ¢º¾Â\u0086\u0082×\u0093i\u007Fq;VA_BY-8 z\u0015\0\u000E\u0002]íø²÷ÏÓ\u008EÔ\u009C\u0097«¶öÿª\u0084\u009A\u0090#gtyqOCS\u001B5 <;~\u0007\tS\täü¯âò\u0084ãÓÊ\u0094¦©ûüª\u008E°Â ", "¬³¬sPÐ?³\u0089\n") + string.Format("{0}", link.ThoughtIdA) + Decode("¼ÊÙ\u0091ìÞ¡÷ô", "Ê7\u0086\u0014;Ã¥Û_") + string.Format("{0}", isTagA) + Decode("Ó³`K*7", "") + string.Format("{0}", link.ThoughtIdB) + Decode("", "¶\u001AÍÖþæóóå") + string.Format("{0}", isTagB), new object[0]), 175);
                                            }
                                        }
                                        else if (link.Relation == _xxxx_x__xx__x_x_x___x_x.Parent)
                                        {
                                            // For Parent: if A is not a Tag the link becomes
                                            // HasTag, and if A is a Tag but B is not it becomes
                                            // Normal.
                                            if (!isTagA)
                                            {
                                                link.Meaning = __xxxxxx_xx_x__xx__.HasTag;
                                                Logger._x___x_x_xxx_xxx_xxx_x(_xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(Decode("", "v\u0010E\nÑãZ\u0019^C)ài?ê\u00A0¢") + string.Format("{0}", ((_xx__xx_xxxxx___xxxx_x)link).Id) + Decode("", "yëkÔñÏ\u001AZd") + string.Format("{0}", link.Meaning) + Decode("]ååö¹ÒÂÂÔÈª¥¿«·\u008F\u009DÔ", "") + string.Format("{0}", link.Relation) + Decode("-(lysJNQM3g!;9C\u0005\u0003X\u0012éÿñ»ÖÁßÂÙ\u00AD¸\u00A0ú\u0095\u0080\u008E\u0082Ýl\u007F3tN\\\u000FW\u001D\u0010*5w@+\u0007\u001B\u0017£çôùñÏÃÓ\u009Bµ\u00A0¼»þ\u0087\u0089Ó\u0089g}0cq\u0005dRI\u0015)(x}-\u000F3C\u00A0", "") + string.Format("{0}", link.ThoughtIdA) + Decode("ï¿®Ä¿\u0093\u009E;(", "ú\\q\u0007Ü") + string.Format("{0}", isTagA) + Decode("M=\u0019À³°", "ä\u0083/Õ·\u0080¥èÑ,Ôb") + string.Format("{0}", link.ThoughtIdB) + Decode("\u008CÚÉá\u009C®±çÄ", "c¯ñ§qe\u0012teéc\u0097\u0007") + string.Format("{0}", isTagB), new object[0]), 180);
                                            }
                                            else if (!isTagB)
                                            {
                                                link.Meaning = __xxxxxx_xx_x__xx__.Normal;
                                                Logger._x___x_x_xxx_xxx_xxx_x(_xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(Decode("ÐÊÄÚ\u0098", "") + string.Format("{0}", ((_xx__xx_xxxxx___xxxx_x)link).Id) + Decode("", "¿qÒÑÈ\u000C\u0081^±") + string.Format("{0}", link.Meaning) + Decode("", "\u008BßnÛ\u001BÀøþá\u008D") + string.Format("{0}", link.Relation) + Decode("\r\u0008LYS*.1-\u0013G\u0001\u001B\u0019£åã¸òÉßÑ\u009B¶¡¿¢¹\u008D\u0098\u0080Úvaqc>L_\u0013T.<o7}0\n\u0015W\u00A0Ëçû÷\u0083ÇÔÙÑ¯£³û\u0095\u0080\u009C\u009BÞdh4hG]\u0010CQe\u0002<(\u000C\t\u0003X]ÍïÓ£\u0080", "ÖNJ±\u0090\u001E") + string.Format("{0}", link.ThoughtIdA) + Decode("\u000CZIa\u001C.1gD", "\u0017\u001Dº=M¢") + string.Format("{0}", isTagA) + Decode("r\u0010\u0002%TU", "") + string.Format("{0}", link.ThoughtIdB) + Decode("", "ð\u0080C¿²ëBv\u001C") + string.Format("{0}", isTagB), new object[0]), 183);
                                            }
                                        }
                                        else if (link.Relation == _xxxx_x__xx__x_x_x___x_x.Jump)
                                        {
                                            // A Jump with a non-Tag end becomes Normal.
                                            link.Meaning = __xxxxxx_xx_x__xx__.Normal;
                                            Logger._x___x_x_xxx_xxx_xxx_x(_xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(Decode("¾\u0090oc/", "líNJ\u001EÂ") + string.Format("{0}", ((_xx__xx_xxxxx___xxxx_x)link).Id) + Decode("", "\u008E\u0007÷Ï´") + string.Format("{0}", link.Meaning) + Decode("", "£×\u001A\u00ADÅ3G¶") + string.Format("{0}", link.Relation) + Decode("_ZâçáøøÇßÁ\u0099¯©«õ³\u0091Ê\u009C\u0097rb.atL_VPK5m 3\u0003\u001DP\u001E\r¥âüî\u0081É\u008FâÜ£åò\u0095\u0089\u0089\u0085Õ\u0091aj|pN@\u000EBU/&q::F\u001E\u0011\u000F¢ýÿ·ÐÊÞÞÛ\u00ADæï\u009F¹¥ÑÒ", ".z!©;Êæ") + string.Format("{0}", link.ThoughtIdA) + Decode("\u0013S2h\u001B7:^K", "ÇhC¿\u0005&Ûp") + string.Format("{0}", isTagA) + Decode("c\u00033\u001AeF", "0>?\u0095+ùQ·\u0004B") + string.Format("{0}", link.ThoughtIdB) + Decode("E\u0005\0ZÕéè¬½", "Wü6Ú²jOé.\u000Eu¢") + string.Format("{0}", isTagB), new object[0]), 187);
                                        }
                                    }
                                    else if (!isTagA && !isTagB)
                                    {
                                        link.Meaning = __xxxxxx_xx_x__xx__.Normal;
                                        Logger._x___x_x_xxx_xxx_xxx_x(_xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(Decode("ö¨¦¤ö", "") + string.Format("{0}", ((_xx__xx_xxxxx___xxxx_x)link).Id) + Decode("¶êÍßÚ\u0099\u00AD¢¯»µ\u008D\u008DÑ", "í\u0016¨éµ¦Ur»ºb¾") + string.Format("{0}", link.Meaning) + Decode("", "") + string.Format("{0}", link.Relation) + Decode("}x<\t\u0003\u001A\u001Eáýã·ñËÉ\u0093Õ³è¢¹¯\u0081Ë\u0086\u0091n}h~iW\u000BFQ!3n</C\u0004\u001E\u000C_ç\u00ADÀúÅ\u0087\u0090û×«§ó·\u0084\u0089\u0081\u009F\u0093b,dsMD\u000FTXd87-@\u0013\u0001U2ìøüùó\u0088\u008Dýß\u0083óð", "") + string.Format("{0}", link.ThoughtIdA) + Decode("v4\u0017K&\u0018ç½®", "\u009CQòuÏ\u00AD¾ñ]Ä*\u0087\u0018ù") + string.Format("{0}", isTagA) + Decode("V4æÉ¨¹", "¡^\u0094á\u0018ÉFe") + string.Format("{0}", link.ThoughtIdB) + Decode("ö´\u0097Ë¦\u0098f2/", "|®õµÌ\u001F") + string.Format("{0}", isTagB), new object[0]), 192);
                                    }
                                    // As in the TypeOf rules, this is set even when no branch
                                    // changed Meaning.
                                    modified = true;
                                }
                            }
                            else if (link.Meaning == __xxxxxx_xx_x__xx__.HasTag)
                            {
                                // HasTag rules are decided first by the relation and the kind of
                                // A, then by the kind of B.
                                bool isTagA = thoughtA.Kind == __xx___xxx___xxx____.Tag;
                                bool isTagB = thoughtB.Kind == __xx___xxx___xxx____.Tag;
                                // This one shape, a Type A and a Tag B with a Child relation, is
                                // treated as an error. It is logged and thrown, leaving the method
                                // before any save or delete, so the caller gets the exception and
                                // the link stays as stored.
                                if (thoughtA.Kind == __xx___xxx___xxx____.Type && thoughtB.Kind == __xx___xxx___xxx____.Tag && link.Relation == _xxxx_x__xx__x_x_x___x_x.Child)
                                {
                                    Logger._x___x_x_xxx_xxx_xxx_x(_xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(Decode("ÔöÈÆ\u0094", "W\u008A÷¾h\u0015o{hÕ") + string.Format("{0}", ((_xx__xx_xxxxx___xxxx_x)link).Id) + Decode("", "") + string.Format("{0}", link.Meaning) + Decode("", "çÝN\u008E71zRºØ") + string.Format("{0}", link.Relation) + Decode("", "") + string.Format("{0}", thoughtA.Kind) + Decode("Ä¿\u009A\u0096togb=PD\u0012X`", "¦TÄ%H¦") + string.Format("{0}", thoughtB.Kind) + Decode("\u0092í¨¨»²´\u0097Ê\u0086\u0091to.t<`BXT[f!=5\tI]W\níåàºÒÀÀÃÑ\u00A0ë¼¶\u0094Ç\u008C\u0090ÜtdajIEBP\u0012c\u00035\u0019eF", "") + string.Format("{0}", link.ThoughtIdA) + Decode("2pS\u0007zT[yj", "\u009F+sÓKuUÐ") + string.Format("{0}", isTagA) + Decode("\u0015u!\u0008kx", "übÔ\u0001²") + string.Format("{0}", link.ThoughtIdB) + Decode("Å\u0085\u0080ÚVhw->", "@»³6·îK\u001Er") + string.Format("{0}", isTagB), new object[0]), 205);
                                    throw new Exception(Decode("\u009B·ºÄ\u0082\u0081Ùmaa}x@\u000BSJ`$&<0\u0007J\u001E\u001E_ç\u00ADÀâÒÌ\u009C\u0097É\u00AD¥°²Á\u009B\u0087\u0099\u0088ih3tN\\\u000FTXd;=*\u0013\u000E\u000C\u0019\u0019¹ªÅððÓÊÜÏâ\u0088ðÿ", "") + string.Format("{0}", ((_xx__xx_xxxxx___xxxx_x)thoughtA).Id) + Decode("((fe=E\u000Bf@0\"n42\u0007J%\u0010\u0010óêüï\u0082ë\u0090\u009F", "") + string.Format("{0}", ((_xx__xx_xxxxx___xxxx_x)thoughtB).Id) + Decode("", "¿ÇpÃ\u0016l«\u008E"));
                                }
                                // A HasTag link over a Jump relation becomes Normal, whatever the
                                // kinds of its ends.
                                if (link.Relation == _xxxx_x__xx__x_x_x___x_x.Jump)
                                {
                                    Logger._x___x_x_xxx_xxx_xxx_x(_xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(Decode("\u000E ><~", "Ä¡Í\u000EÂ\u00A0vÄ\u009F¤¹") + string.Format("{0}", ((_xx__xx_xxxxx___xxxx_x)link).Id) + Decode("¿ÑÄÀÓâ¤µ¶°\u008C\u0082\u0094Ú", "\u008Aö¯nê´¾") + string.Format("{0}", link.Meaning) + Decode(">DBW\u001A3-#7)\r\u0004\u001C\nèîþµ", "ð\u001B:×ë¦0§Â»\u000Cå^") + string.Format("{0}", link.Relation) + Decode("º½ÇÄÜ×¥¤º¦ü\u0082Ê", "Rô]ñ\u0094") + string.Format("{0}", thoughtA.Kind) + Decode("ÝQd|oF@[\u0016I+k3y", "\u0086\u0011E!vV") + string.Format("{0}", thoughtB.Kind) + Decode("\u0011lW)833\u0016I\u0007\u001E\ní¬òºëÝÂÆ\u009D¨¢¼²ÎÇ¢\u009C\u0092o+\u007F|AIG[[c=843F\u000F\u0011[ñìä·êÊ\u008CýÕ³¥®ºóÄ¢\u0096¸;(", "") + string.Format("{0}", link.ThoughtIdA) + Decode("k;*@3\u000F\u0012F£", "#?å\u0003ý\u0081Ý,") + string.Format("{0}", isTagA) + Decode("\u0097÷§\u008Eéú", "êA«ß±\u0091\u001B³V") + string.Format("{0}", link.ThoughtIdB) + Decode("¶Ë\x009Cíí\x0086¢³", "ÖJÌ¸ñ") + string.Format("{0}", isTagB), new object[0]), 210);
                                    link.Meaning = __xxxxxx_xx_x__xx__.Normal;
                                    modified = true;
                                }
                                else if (thoughtA.Kind != __xx___xxx___xxx____.Tag)
                                {
                                    // When A is not a Tag and A is a Normal thought, the link
                                    // becomes Normal and its relation is kept.
                                    if (thoughtA.Kind == __xx___xxx___xxx____.Normal)
                                    {
                                        Logger._x___x_x_xxx_xxx_xxx_x(_xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(Decode("{W+'s", "VFc7\u009E") + string.Format("{0}", ((_xx__xx_xxxxx___xxxx_x)link).Id) + Decode("*fqkN\rY^#'999E", "Ù*å R") + string.Format("{0}", link.Meaning) + Decode("", "ÜÃû\u00A0Ýk\u008Ew") + string.Format("{0}", link.Relation) + Decode("", "") + string.Format("{0}", thoughtB.Kind) + Decode("Ê¥\u0090ori}h\u0003KB\u0018|.$8?LI<\u001E\u0010î¬þÿÀÆÆØÚä¼»µ\u008CÇ\u008C\u0090Üwnf9TH\u000E{S1'04qF$\u0010:¸©", "") + string.Format("{0}", link.ThoughtIdA) + Decode("è¦¥ý°\u008A\u0095Ã!", "ÒØ¶f.0^v\u0011") + string.Format("{0}", isTagA) + Decode("Ê¸\u009AB=.", "ÔAlh\u0014{H\u001E") + string.Format("{0}", link.ThoughtIdB) + Decode("ý\u008D\u0098Ò\u00AD`o56", "") + string.Format("{0}", isTagB), new object[0]), 218);
                                        link.Meaning = __xxxxxx_xx_x__xx__.Normal;
                                    }
                                    else if (thoughtA.Kind == __xx___xxx___xxx____.Type)
                                    {
                                        // When A is a Type, the new Meaning follows B's kind, and
                                        // B's TypeId is set to A's id. A Normal B gives InstanceOf
                                        // and a Type B gives TypeOf. Example: A is a Type with id
                                        // X and B is Normal, so Meaning becomes InstanceOf and
                                        // B.TypeId becomes X.
                                        if (thoughtB.Kind == __xx___xxx___xxx____.Normal)
                                        {
                                            Logger._x___x_x_xxx_xxx_xxx_x(_xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(Decode("Jdzp\u0002", "wl\u0088\u0099éªæ5") + string.Format("{0}", ((_xx__xx_xxxxx___xxxx_x)link).Id) + Decode("¿ÑÄÀÓâ¤µ¶°\u008C\u0082\u0094Ú", "") + string.Format("{0}", link.Meaning) + Decode("", "û%{\u0088Ìç\u0007\u001BíÛº\u0094×8") + string.Format("{0}", link.Relation) + Decode("", "É@cR\u007F]") + string.Format("{0}", link.ThoughtIdA) + Decode("p>-E8\u0012\u001D»¨", "Ìna³\u0091\u0003\\-ªõ<") + string.Format("{0}", isTagA) + Decode("J8\u001A=¼\u00AD", "@Fòð\u0004R") + string.Format("{0}", link.ThoughtIdB) + Decode("ö´\u0097Ë¦\u0098f2/", "\u001B×R\u0091»n&Ì¡¥\u0012YùAx\u008F¤Ì") + string.Format("{0}", isTagB), new object[0]), 223);
                                            link.Meaning = __xxxxxx_xx_x__xx__.InstanceOf;
                                            thoughtB.TypeId = new Guid?(((_xx__xx_xxxxx___xxxx_x)thoughtA).Id);
                                        }
                                        else if (thoughtB.Kind == __xx___xxx___xxx____.Type)
                                        {
                                            Logger._x___x_x_xxx_xxx_xxx_x(_xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(Decode("{W+'s", "\u001F\u009D»¾\\Ds?«Ú") + string.Format("{0}", ((_xx__xx_xxxxx___xxxx_x)link).Id) + Decode("!\u007Ffbu\u0004FWX.. 2|", "") + string.Format("{0}", link.Meaning) + Decode("b(>3~\u0017\t\u001F\u001BõáàøîÌÂÂ\u0099", "") + string.Format("{0}", link.Relation) + Decode("\u0089\u008CÐÕ¯¦ªµ©\u0097Ë\u0093ÙUq\u007Fs=pC]L'/:u=\u0010J!\u0019\rããà»ÖÆ\u0090Ö\u009E\u0091µ£¿Á¼\u0087\u0099\u0088bdg:@[\u000FuU-'6w@+\u0007\u001B\u0017£çôùñÏÃÓ\u009Bµ\u00A0¼»þ\u0087\u0089Ó\u0089g}0cq\u0005xJJ$\u0007)x}-\u000F3C\u00A0", "Ô\u008FBþ@÷") + string.Format("{0}", link.ThoughtIdA) + Decode("\u000F_Nd\u001F3>ZG", "") + string.Format("{0}", isTagA) + Decode("ÕµfI(9", ">È³;0äú\u0095òµª") + string.Format("{0}", link.ThoughtIdB) + Decode("{\u000B\u001AP#\u001Fâ¶³", "") + string.Format("{0}", isTagB), new object[0]), 228);
                                            link.Meaning = __xxxxxx_xx_x__xx__.TypeOf;
                                            thoughtB.TypeId = new Guid?(((_xx__xx_xxxxx___xxxx_x)thoughtA).Id);
                                        }
                                    }
                                    // Set for every non-Tag A that reaches here. That includes a
                                    // Type A with a Tag B over a Parent relation, where no branch
                                    // changes anything.
                                    modified = true;
                                }
                                else if (thoughtB.Kind == __xx___xxx___xxx____.Tag)
                                {
                                    // When both ends are Tags and the relation is not Jump, the
                                    // link becomes SubTagOf. When A is a Tag and B is not, no
                                    // branch applies and modified stays false.
                                    Logger._x___x_x_xxx_xxx_xxx_x(_xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(Decode("=\u0011\u0011í\u00AD", "oµfå\u001E\u0015%î") + string.Format("{0}", ((_xx__xx_xxxxx___xxxx_x)link).Id) + Decode("", "Ï\u009EyJOÁ\u0087") + string.Format("{0}", link.Meaning) + Decode("", "oÎ;>") + string.Format("{0}", link.Relation) + Decode("ëî¶³\u008D\u0084\u0094\u009Btt.t<wKV\u0018k.\"!<\n\u001DP\u0016\r¥ÜòèÄÆÛ\u0096É«ë³ù´\u0086\u0089Õ¨ldg~HS\u000ETOc\t913\u0002CT7ëçû·óÀÍÝÓ¯¯ï¡´\u0088\u0087Ò\u009Bd(|si\u0004_]\u0019\u00132,\u0001=\u0004%\u0017V_ÏéÕ¡\u0082", "MqDÄY\u009Fl") + string.Format("{0}", link.ThoughtIdA) + Decode("", "Ý4\u0080\u0012xrA¦") + string.Format("{0}", isTagA) + Decode("H&\u0014?¾«", "\u008B0[Q@\u0096Ñ¢øµ4") + string.Format("{0}", link.ThoughtIdB) + Decode("A\u0001\u001CV)åì¨¹", "\u0094¹ÏC4%[k¹È\u0010>") + string.Format("{0}", isTagB), new object[0]), 239);
                                    link.Meaning = __xxxxxx_xx_x__xx__.SubTagOf;
                                    modified = true;
                                }
                            }
                        }
                    }
                }
                // Removal outcome: the link is deleted through the context, an entry built from
                // the link by a static factory is handed to the context, and a localized message
                // is added. The return stops the later outcomes from also applying.
                if (removeLink)
                {
                    context.____xx__x_x_____xx_x__x._xxxxx__xxxx___x__x__xxx<_x___________x_x__x__xxx>(link);
                    _xxx_xxxxx_xx___x_xxxx_ removedEntry = _xxx_xxxxx_xx___x_xxxx_._xx_x__x_x__x_xxxxx__((_x__x__xxxxxx_x__x_x)link);
                    context.____xx__x_x_____xx_x__x._x_x_x___x_xx__xxx__xx_x<_xxx_xxxxx_xx___x_xxxx_>(removedEntry);
                    context._xxxxxx__x_x_xxx_xx____.Add(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("òÜ°ª\u009B·\u0094\u0082\u0089\u0087\u0095pr<UIIEc]/#51+\u001F)\u0011\u0008áûùçêÌÃÝ", "¥G¾\u000B\u0083¼ä"), 0, false));
                    return;
                }
                // Modified outcome: the link is saved and its id passed to a context member. Two
                // parameterless context calls follow, then both endpoint ids are passed on, and a
                // localized message is added.
                if (modified)
                {
                    context.____xx__x_x_____xx_x__x._xx_x____xxxxxxx__x__xx<_x___________x_x__x__xxx>(link, true, true, false);
                    context.___xxxxxxx___xxxxx_____x.__xx__x____xxxx_xxx(new Guid[1]
                    {((_xx__xx_xxxxx___xxxx_x)link).Id});
                    context.___xxxxxxx___xxxxx_____x._xx___x_x__xxxxxxxx__x_x();
                    context.___xxxxxxx___xxxxx_____x.__xxx_x__xxxxx_______();
                    context.___xxxxxxx___xxxxx_____x._x_xx_xxx_xxxx_xx_xx__(new Guid[2]
                    {link.ThoughtIdA, link.ThoughtIdB});
                    context._xxxxxx__x_x_xxx_xx____.Add(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", "è_\u0094\u0008q"), 0, false));
                    return;
                }
                // Merged outcome: deletes the link and records an entry exactly as the removal
                // outcome does, and also passes the link's id to another context member. The merge
                // itself already ran during phase two.
                if (merged)
                {
                    context.____xx__x_x_____xx_x__x._xxxxx__xxxx___x__x__xxx<_x___________x_x__x__xxx>(link);
                    _xxx_xxxxx_xx___x_xxxx_ mergedEntry = _xxx_xxxxx_xx___x_xxxx_._xx_x__x_x__x_xxxxx__((_x__x__xxxxxx_x__x_x)link);
                    context.____xx__x_x_____xx_x__x._x_x_x___x_xx__xxx__xx_x<_xxx_xxxxx_xx___x_xxxx_>(mergedEntry);
                    context.___xxxxxxx___xxxxx_____x._xxxx__x__xxx______xx_x(new Guid[1]
                    {((_xx__xx_xxxxx___xxxx_x)link).Id});
                    context._xxxxxx__x_x_xxx_xx____.Add(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", ":ÃÝs¥*-,Ì"), 0, false));
                }
            }

            /// <summary>
            /// Turns a scrambled string back into text by XOR with a mask derived from the key. XOR
            /// is its own inverse, so the same call both scrambles and unscrambles.
            /// </summary>
            static string Decode(string value, string key)
            {
                // The seed is the sum of the key's first four characters, cut to 16 bits by the
                // char cast. The key therefore needs at least four characters, or the indexing
                // throws.
                char seed = (char)(key[0] + key[1] + key[2] + key[3]);
                char[] chars = value.ToCharArray();
                for (int i = 0; i < chars.Length; i++)
                {
                    // The % operator binds tighter than ^, so each character is XORed with (seed +
                    // 7 * i) % 255. That mask lies in 0..254, so only the low eight bits of a
                    // character change. Example: seed 400 at i = 2 gives (400 + 14) % 255 = 159.
                    chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
                }
                return new string(chars);
            }
        }

    }
}
