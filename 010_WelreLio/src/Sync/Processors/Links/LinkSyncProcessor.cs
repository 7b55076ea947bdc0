/*
 * Checks one synced link, then repairs it by deleting it, changing its meaning, or merging it with
 * a duplicate. Process runs up to four stages in order, and each later stage runs only while no
 * earlier stage has decided to delete or merge. The stages are: a self-loop check, a check that
 * both endpoint thoughts exist and agree on type, a duplicate search among live links between the
 * same thoughts, and a rewrite of the meaning from the relation direction and the thought kinds.
 * Three local flags carry the outcome to one closing block that deletes, saves or merges. All data
 * goes through the SyncContext repository and notifier; the class keeps no state between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Sys.Logging;

namespace WelreLio.Sync.Processors.Links {
    /// <summary>
    /// Handles a single Link per Process call. The only instance state is the two injected
    /// collaborators, so repeated calls do not affect each other.
    /// </summary>
    internal sealed class LinkSyncProcessor : SyncProcessor<Link> {
        /// <summary>
        /// One logger shared by all instances; its name string is built by Decode when the type is
        /// first initialized.
        /// </summary>
        private static readonly ILogger Log = LogManager.GetLogger(Decode("§\u0092gKbvwK\u0002pU3-a\u0012<\u0010\n;\u0017ôâéçõ×Ó\u009FìÞµ¦§õ®\u0080\u009E\u009C¨ga}\u007FK]Is_1-\u001A4\u0015\r\u0008\u0004\u0014ðòÆøÓÌ", "õÆCóç\u0005¶_í"));

        /// <summary>
        /// Used only in the duplicate stage, to get a new BrainReader for each duplicate found.
        /// </summary>
        private readonly IDependencyResolver _dependencyResolver;
        /// <summary>
        /// Receives the ids of the current link and its duplicate and does the merge work; this
        /// class then deletes the current link itself.
        /// </summary>
        private readonly LinkConflictHandler _conflictHandler;

        /// <summary>
        /// Both collaborators are stored as given; nothing here checks them for null.
        /// </summary>
        public LinkSyncProcessor(LinkConflictHandler conflictHandler, IDependencyResolver dependencyResolver) {
            _dependencyResolver = dependencyResolver;
            _conflictHandler = conflictHandler;
        }

        /// <summary>
        /// Works out at most one outcome for the link. If delete is set, the link is tombstoned;
        /// otherwise if save is set, the rewritten link is saved; otherwise if merged is set, the
        /// link is tombstoned and reported as deleted. When none is set, nothing is written. Any
        /// link whose Kind is not Normal skips every stage and so leaves unchanged.
        /// </summary>
        public override void Process(SyncContext context, Link link) {
            // Each stage below tests !delete (and the last also tests !merged) so that the first
            // decisive stage wins. The closing block checks delete, then save, then merged, and
            // returns after the first one that is true.
            bool delete = false;
            bool save = false;
            bool merged = false;
            if (link.Kind == LinkKind.Normal) {
                // A link whose two ends point to the same thought is always removed. Its one
                // thought is reported as changed so views that show the link refresh.
                if (!delete && link.ThoughtIdA == link.ThoughtIdB) {
                    delete = true;
                    Log.Info(LogFormatter.Format(Decode("jDZPb", "2Ì~¨òÉ\u0097ÏL") + link.Id + Decode("", "xPzp\u00ADF\u0002jyîÙ¬TÚ") + link.Meaning + Decode("", "") + link.ThoughtIdA + Decode("\u008EÁÓã£¥«º\u008A\u008BÚÛJ~1ovJA\u0014Y'i422\0\u0018\u0016\u001E¯", "]D\u0095w\u001Dº")), 40);
                    context.Notifier.ThoughtsChanged(new Guid[] { link.ThoughtIdA });
                }
                if (!delete) {
                    // The set removes a repeated id, so a self-link would ask for one thought.
                    // This path only runs for distinct ids, so finding both thoughts means exactly
                    // two results.
                    HashSet<Guid> thoughtIds = new HashSet<Guid>();
                    thoughtIds.Add(link.ThoughtIdA);
                    thoughtIds.Add(link.ThoughtIdB);
                    List<Thought> thoughts = context.Repository.GetThoughts(thoughtIds, true);
                    bool hasThoughtA = thoughts.Any(thought => thought.Id == link.ThoughtIdA);
                    bool hasThoughtB = thoughts.Any(thought => thought.Id == link.ThoughtIdB);
                    // A count other than two means at least one endpoint thought was not returned.
                    // Links with the System or HasEvent meaning are kept even then. Because the
                    // else-if needs a count of exactly two, such links also skip the
                    // type-agreement check.
                    if (thoughts.Count != 2 && link.Meaning != LinkMeaning.System && link.Meaning != LinkMeaning.HasEvent) {
                        delete = true;
                        Log.Info(LogFormatter.Format(Decode(">\u0010îì®", "") + link.Id + Decode("", "à\u001BÞW\nå") + link.Meaning + Decode("", "") + link.ThoughtIdA + Decode("¾ÀÔÚÉµ»õö", "Yf\u0086Xô+$") + hasThoughtA + Decode("¢ÀòÕ¤\u0085", "") + link.ThoughtIdB + Decode("6x\\BAM3}n", "E<W=±¨") + hasThoughtB), 60);
                        // Before a dangling TypeOf link goes, this undoes what it implied. If
                        // thought B survives and still names thought A as its type, that TypeId is
                        // cleared. The non-short-circuit & evaluates both operands, which here are
                        // plain bools with no side effects.
                        if (link.Meaning == LinkMeaning.TypeOf & hasThoughtB) {
                            Thought thoughtB = thoughts.Single(thought => thought.Id == link.ThoughtIdB);
                            if (thoughtB.TypeId == link.ThoughtIdA) {
                                Log.Info(LogFormatter.Format(Decode("ÁôÌßÖÐËæ", "ðèÛßþÉÌ\"ù¬") + link.ThoughtIdA + Decode("\u0001\0", "") + thoughtB.Name + Decode("", "") + link.ThoughtIdA + Decode("1\u0006d@Hb:%';\u0017\u0018\n\nä¨øÿñÈ\u008BÐÜà´«¡ü\u0097\u0085Ñ\u0096ukb;", "Dk¬ÂâsÇò<")), 66);
                                thoughtB.TypeId = null;
                                // Thought B is saved and the change is flushed at once, inside the
                                // stage, because the link's own outcome is only applied at the end
                                // of Process.
                                context.Repository.Save<Thought>(thoughtB, true, false);
                                context.Notifier.ThoughtsChanged(new Guid[] { thoughtB.Id });
                                context.Notifier.Flush();
                            }
                        }
                    } else if (thoughts.Count == 2) {
                        // A TypeOf or InstanceOf link means B's TypeId should equal A's id.
                        // Example: A is id 1, B's TypeId is 2, so the link contradicts the thought
                        // and is deleted. If the TypeId is null it also differs from A, so the
                        // link is deleted too.
                        if ((link.Meaning == LinkMeaning.TypeOf || link.Meaning == LinkMeaning.InstanceOf) & hasThoughtA & hasThoughtB) {
                            Thought thoughtB = thoughts.Single(thought => thought.Id == link.ThoughtIdB);
                            if (thoughtB.TypeId != link.ThoughtIdA) {
                                delete = true;
                                Log.Info(LogFormatter.Format(Decode("", "") + link.Id + Decode("¥ûúîÉ\u0088ÂÓÜª¢¼¾À", "ß\u008CZ¾ú\u001Di") + link.Meaning + Decode("»ÁÆÞÙÛ¦¸\u00A0ú\u0080È»\u009E\u0092pk{n\u0001\\@\u0016\\d\u001F+)\u0005G\u000C\0\u0008£þùý¿òÔÄÞâ\u0080´÷º\u008A\u0089\u0080Úlfd7sDXPRoh\u0006\"}\u0013\u0002\u001E\u0015\u00A0åëµøÆÆÔÌÚ¢ãô\u008F\u009B\u0099\u0095¾\u009AD74", "Ù\u0014í¿Í½`\u0017") + thoughtB.TypeId + Decode("\tTX[6l=5\u0015H\u0002\u0017\tçã²ÐÄæ\u0094\u0095", "FîD¯JÚÂÊ(\u0095") + link.ThoughtIdA), 78);
                            }
                        }
                    }
                }
                if (!delete) {
                    // The duplicate check counts live links between the two thoughts. The current
                    // link is normally among them, so more than one means at least one other link
                    // connects the same pair.
                    List<Link> links = context.Repository.GetLinksBetween(link.ThoughtIdA, link.ThoughtIdB);
                    // Links already marked deleted in the repository are dropped first, so that
                    // earlier tombstoned duplicates do not trigger another merge.
                    links.RemoveAll(other => context.Repository.IsDeleted<Link>(other.Id));
                    if (links.Count > 1) {
                        // Takes the first listed id that differs from the current link's id.
                        // Example: the list holds ids X (this link), Y and Z, so Y is chosen. Only
                        // one duplicate is merged per call.
                        Guid otherLinkId = links.Select(other => other.Id).ToList().FirstOrDefault(id => id != link.Id);
                        Log.Info(LogFormatter.Format(Decode(";\u0001\u0012¤äà¹ÍÈÜÐ\u009C¯£¿³¬Æ\u0088\u008C\u0092p~1zzRZQ^,i$?1\u0010\u000B\u001B\u000EÀ²¯", "") + link.ThoughtIdA + Decode("]ååö¹ÔÏÁÀÛ«¾\u0093âÿ", "") + link.ThoughtIdB + Decode("ÌÉ¼\u009E\u0090m74", "^ôà®\u0096Ã") + link.Id + Decode("0`wI@\u0013X$h\"3/\u0003\u000E\u0016Yééúú¼ÏÃßÓ\u0085æ", "") + otherLinkId + Decode("ð", "")), 91);
                        // A new reader is resolved and opened on the context's brain for each
                        // merge. It is used only to supply thought names to the conflict handler
                        // through the lambda, and is closed right after the handler returns.
                        BrainReader reader = _dependencyResolver.Resolve<BrainReader>();
                        reader.Open(context.Brain, null, false);
                        _conflictHandler.HandleDuplicateLink(context.BrainId, link.Id, otherLinkId, false, thoughtId => reader.GetThoughtName(thoughtId));
                        reader.Close(false);
                        // Setting merged stops the normalization stage. The closing block later
                        // deletes the current link, since the handler was given it as one side of
                        // the duplicate.
                        merged = true;
                    }
                }
                // Normalization only sees links that survived every earlier stage.
                if (!delete && !merged) {
                    // The link is read again from the repository, so the rewrite works on the
                    // stored copy and not on the incoming object. Every later reference to link,
                    // including the save, uses this reloaded instance.
                    link = context.Repository.Get<Link>(link.Id);
                    HashSet<Guid> thoughtIds = new HashSet<Guid>();
                    thoughtIds.Add(link.ThoughtIdA);
                    thoughtIds.Add(link.ThoughtIdB);
                    // Thoughts are loaded again here because the earlier list exists only inside
                    // the previous block. FirstOrDefault returns null for a missing endpoint, and
                    // that case is skipped without a change.
                    List<Thought> thoughts = context.Repository.GetThoughts(thoughtIds, true);
                    Thought thoughtA = thoughts.FirstOrDefault(thought => thought.Id == link.ThoughtIdA);
                    Thought thoughtB = thoughts.FirstOrDefault(thought => thought.Id == link.ThoughtIdB);
                    if (thoughtA != null && thoughtB != null) {
                        if (link.Meaning == LinkMeaning.TypeOf) {
                            bool aIsType = thoughtA.Kind == ThoughtKind.Type;
                            bool bIsType = thoughtB.Kind == ThoughtKind.Type;
                            // A well-formed TypeOf link joins two Type thoughts through a Parent
                            // or Child relation. Any other shape enters this block, and save is
                            // set whether or not a branch below changes the meaning.
                            if (link.Relation != LinkRelation.Parent && link.Relation != LinkRelation.Child || !aIsType || !bIsType) {
                                // Two Type thoughts joined by a Jump relation cannot express a
                                // type hierarchy, so the link becomes Normal.
                                if (aIsType & bIsType && link.Relation == LinkRelation.Jump) {
                                    link.Meaning = LinkMeaning.Normal;
                                    Log.Info(LogFormatter.Format(Decode("RLBX\u001A", "n¨5Ñý\u0089_#tº") + link.Id + Decode("±ïöÒÅ\u0094Ö§¨¾¾°\u0082Ì", "") + link.Meaning + Decode("û\u0083\u0087\u0094×\u008CcauoKF^DV,<s", "") + link.Relation + Decode("÷½\u008A\u0082\u009D\u009Fa}c7jRC\u0013n88*%sD'\u001B\u0017ë§ãðýÍÃßß\u009F±¤¸·Â\u008B\u0095×\u008Dcy4oM\t~XL(-?t", "\u0092\u0081NujÙVªZZ")), 126);
                                } else if (!(aIsType & bIsType)) {
                                    // With Child, A is on the typed side. If A is not a type, the
                                    // link becomes Normal; if A is a type but B is not, B is an
                                    // instance of A. Example: A has Kind Type and B has Kind
                                    // Normal, so the link becomes InstanceOf.
                                    if (link.Relation == LinkRelation.Child) {
                                        if (!aIsType) {
                                            link.Meaning = LinkMeaning.Normal;
                                            Log.Info(LogFormatter.Format(Decode("A}uI\t", "í2N\u009Eº\u009D") + link.Id + Decode(" pgat\u0003GTYQ/#3{", "%\u0014Ìùu\u0002\u0014Zîç|9Ps") + link.Meaning + Decode("p60\u0001L\u0001\u001FíéûÿòÊØÚÐ°ç", "^^°â\u008BÖñæ6h^éla") + link.Relation + Decode("ÁÔ\u0098ld\u007F}|R^\u0014T,,p8,E\u0001\u001C\u0008ä¨ûþòÑÌÚÍ³çº½½\u0097Ê\u0098\u008B iaa<B\neAO#ct\u0017\u000B\u0007\u001BW\u0013àíýóÏÏ\u008FÁÔ¨§ò»\u0085Ç\u009D\u0090\u0088$\u007F}9nH\\X]/dq\u0011;'WT", "") + link.ThoughtIdA + Decode("", "") + aIsType + Decode("W7çÎ©º", "à¡ûø\u0083\u008F*\\ós£î") + link.ThoughtIdB + Decode("", "¶e\u009E¨Aï\u0019L0") + bIsType), 132);
                                        } else if (!bIsType) {
                                            link.Meaning = LinkMeaning.InstanceOf;
                                            Log.Info(LogFormatter.Format(Decode("Fxvt\u0006", "vîºéÒ3dãÈ") + link.Id + Decode("V\níÿú¹ÍÂÏÛÕ\u00AD\u00ADñ", "Î0yý/") + link.Meaning + Decode("Ç\u008F\u009B\u0098$ywuASGZR0\"8(\u007F", "¨Ô@*\"\u0092Ö&\u009F°e") + link.Relation + Decode("X[áæþùûÆØÀ\u009A®¦ªö²\u0096Ë\u009F\u0096sm/buK^UQ44n!4\u0002\u001EQ\u0011\u000C¦ãûï\u0082È\u0090ãÇµ©ýú\u00AD\u0081\u0081\u009DÝhirtHFH\u0016J-'>y\u0002\u0002N\u0006\u0019÷ªå÷¿ïÃÇÏ£§³²\u0091\u0083ÂÓ³fH*7", "óñ\u008Fþïvö ") + link.ThoughtIdA + Decode("", "1ª`u`Òå") + aIsType + Decode("\u0012p\"\u0005tu", "\u001Fês´Íè\u0013,üîÖ¼æ") + link.ThoughtIdB + Decode("", "R\u0091Ú\n7z^@=") + bIsType), 135);
                                        }
                                    } else if (link.Relation == LinkRelation.Parent) {
                                        // Parent flips the sides compared with Child. If A is not
                                        // a type, the link becomes InstanceOf; if A is a type and
                                        // B is not, the link becomes Normal.
                                        if (!aIsType) {
                                            link.Meaning = LinkMeaning.InstanceOf;
                                            Log.Info(LogFormatter.Format(Decode("\u0001=5\tI", "") + link.Id + Decode("3mH\\G\u0016P!*<0\u000E\0N", "\u0095JÒ`ÛM)OV5") + link.Meaning + Decode("", "®\u008B\u0098ÈV") + link.Relation + Decode("BU\u001FìäÿýüÒÞ\u0094Ô¬¬ð¸¬Å\u0081\u009C\u0088g)d\u007FqPK[N2h;><\u0010K\u001B\n\u00A0éáá¼Â\u008AåÁÏ£ãô\u0097\u008B\u0087\u009B×\u0093clzrLN\u0010@W) s8\u0004H\u001C\u0013\t¤ÿý¹éÉÝÁÝ\u00AD©´\u0097¹ÈÍ½\u009FB01", "¥þÛíä\u0001*Á®\u0081") + link.ThoughtIdA + Decode("y\t\u0014N!\u0005óï«¸", "") + aIsType + Decode("ÜMiP#\0", "") + link.ThoughtIdB + Decode("", "ÆÕ\u009F¶9EC\u009D") + bIsType), 140);
                                        } else if (!bIsType) {
                                            link.Meaning = LinkMeaning.Normal;
                                            Log.Info(LogFormatter.Format(Decode("¶kg{7", "v\u008A\u0085tM-¿Ô¶") + link.Id + Decode("N\u0002\u0015÷â±õúÇÃÝÕ¥é", "") + link.Meaning + Decode("", "") + link.Relation + Decode("¨«ñöÎÉËÖÈ°ê¾¶ºÆ\u0082\u0086Ûnec}?RE[N%!$$~\u0011\u0004\u0012\u000E¡áü¶óËß\u0092Øà\u0093·¥¹ÍÊ½\u0091nl.xyBDXVXf:=7\u000EI\u0012\u0012^öéçºÕÇ\u008FøÒ¶¦³µÎÇ§\u0091½>+", "Aø\u0094µ`ÎÑ#") + link.ThoughtIdA + Decode("", "") + aIsType + Decode("<jHs\u0002\u001F", "") + link.ThoughtIdB + Decode("", "áx\u0081×ED¨") + bIsType), 143);
                                        }
                                    } else if (link.Relation == LinkRelation.Jump) {
                                        // A Jump between thoughts that are not both types always
                                        // becomes Normal.
                                        link.Meaning = LinkMeaning.Normal;
                                        Log.Info(LogFormatter.Format(Decode("ðª¤ºø", "") + link.Id + Decode("", "ý\u0007·^") + link.Meaning + Decode("", "\u0089©B&\u0089x") + link.Relation + Decode("\u001B\u001E&#=4\u0004\u000B\u001B\u0005]ëå÷¹ÏÕ\u008EØÓ±¯ñ¬·\u0089\u0098\u0093\u0093wy1lwGY\u0014R1i>8*E\rS.øøê¸½èÂÜÒàª«´²\u008A\u0084\u0096Øwnby<AO\u0011KZ2m 4B'\u001F\u0005\u0013äà½ºèÌî\u008C\u009D", "\u001F\u0084b1ë¾") + link.ThoughtIdA + Decode("5uP\neAO#wt", "") + aIsType + Decode("ÕµfI(9", "") + link.ThoughtIdB + Decode("ÿ\u008F\u009EÔ¯zzt\"?", "+4Ä»\u0015LvÂ") + bIsType), 147);
                                    }
                                }
                                // This is also reached when both thoughts are types and the
                                // relation is not Parent, Child or Jump. In that case the meaning
                                // is unchanged but the link is still saved.
                                save = true;
                            }
                        } else if (link.Meaning == LinkMeaning.SubTagOf) {
                            bool aIsTag = thoughtA.Kind == ThoughtKind.Tag;
                            bool bIsTag = thoughtB.Kind == ThoughtKind.Tag;
                            // Applies the TypeOf rules with Tag in place of Type. A valid SubTagOf
                            // link joins two Tag thoughts through Parent or Child.
                            if (link.Relation != LinkRelation.Parent && link.Relation != LinkRelation.Child || !aIsTag || !bIsTag) {
                                if (aIsTag & bIsTag && link.Relation == LinkRelation.Jump) {
                                    link.Meaning = LinkMeaning.Normal;
                                    Log.Info(LogFormatter.Format(Decode("1íåù¹", "") + link.Id + Decode("F\u001A\u001D\u000Fê©ýòÿËÅÝÝá", "") + link.Meaning + Decode("]ååö¹ÒÂÂÔÈª¥¿«·\u008F\u009DÔ", "") + link.Relation + Decode("\u0080ÄÁÛÒ¦©¥«ÿ\u0092\u009A\u009BÛWkvk1\u0006a]U)i=2?\u000B\u0005\u001D\u001D¡ÿæúñ\u0084É×\u0099³¢ºõ¨\u008CÊ¿\u0097rjoy2", "G\\S©'Z\u0086\u009D")), 166);
                                } else if (!(aIsTag & bIsTag)) {
                                    // With Child, if A is not a tag the link becomes Normal; if A
                                    // is a tag and B is not, the link becomes Tag. With Parent the
                                    // two outcomes swap.
                                    if (link.Relation == LinkRelation.Child) {
                                        if (!aIsTag) {
                                            link.Meaning = LinkMeaning.Normal;
                                            Log.Info(LogFormatter.Format(Decode("ÿÓ¯£ï", "«z\u009Eî¿ûO\u0003'\u00A0>Ða\u0096E\u0084ÞÆ") + link.Id + Decode("", "") + link.Meaning + Decode("", "Ç\u0095ìw\u0012Ð") + link.Relation + Decode("¶\u0081ËÀØÓ¡¨¦ªÀ\u0088\u0080\u0090Üky2tOUK\u0015H+%$?7\u0012\u001ET\u000Fêèä·÷Ö\u008CÝÕµè®ö\u0089\u0085\u008CÜÙMaa}=INSW)))u+\n\u0006\u001DX\u001Dã\u00ADçþÖ\u0089ÄØ\u009E\u008B£¡·\u0080\u0084ÁÖ´aM):", "\\ß¥¸\u0014#\u001E") + link.ThoughtIdA + Decode("\u000F_Nd\u001F3>ZG", "ë^:ª\u0014x") + aIsTag + Decode("É¹\u0095¼<-", "í_#yï") + link.ThoughtIdB + Decode("°þí\u0085øÒÝûè", "\u00A0\u0094´¦¿\nýÛ\u001Ey") + bIsTag), 172);
                                        } else if (!bIsTag) {
                                            link.Meaning = LinkMeaning.Tag;
                                            Log.Info(LogFormatter.Format(Decode("Äæøö\u0084", "4áuü{\u000B\u0007b%S") + link.Id + Decode("", "ÃE0 SÚ§èöÃ\u0016ù") + link.Meaning + Decode("è®¸¹Ä\u0099\u0097\u0095`|fysWC[I`", "B%µ«\u000E\u0006Î¢ü") + link.Relation + Decode("Y\\àåÿöúÅÙÇ\u009B\u00AD§µ÷±\u0097Ì\u009E\u0095pl0cvJYTR5;o\"5\u0005\u001FR\u0010ó§àúè\u0083Ë\u0091ìÞ¡ãô\u0097\u008B\u0087\u009B×\u0093clzrLN\u0010@W) s8\u0004H\u001C\u0013\t¤ÿý¹èÆÝáÝ¤äñ\u0091»§×Ô", "?ÑiúCù¤_|xVë") + link.ThoughtIdA + Decode("®üï\u0083þÐß\u0085æ", "QÆB4à\u0016I") + aIsTag + Decode("·×Çî\u0089\u009A", "Ï|G\u0004%çÒ\u000E\u0082äÞÆ#") + link.ThoughtIdB + Decode("m=(B=\u0011\u0010D¥", "c\u0098içé\u009BÜý?ðÛ\u001Aäð%") + bIsTag), 175);
                                        }
                                    } else if (link.Relation == LinkRelation.Parent) {
                                        if (!aIsTag) {
                                            link.Meaning = LinkMeaning.Tag;
                                            Log.Info(LogFormatter.Format(Decode(",\u000E\0\u001E\\", "Ì¢Z\u0096y½") + link.Id + Decode("", "#Æ\u00A0\u0010dhW") + link.Meaning + Decode("", "qdÛæ23") + link.Relation + Decode("×#i~vqCN@Hb&>2~\n\u001ES\u0017îúê¶éÌÄÇÞ¨³½õ¨\u008B\u008B\u0085Øit.{sW\nP\u0018k'*z{.\0\u001E\u001C^èéòôÈÆÈ\u0096Ê\u00AD§¾ù\u0082\u0082Î\u0086\u0099p+fv\0oOFh\"-\u007Fx\u0016\u0002,N[", "R©7ÈûÜ\u0019yVRs") + link.ThoughtIdA + Decode("", "^yÌF0\u009E!") + aIsTag + Decode("\u007F/\u000F6A¢", "¿>¡¿Ü*¦") + link.ThoughtIdB + Decode("", "%(\u00A0e\\÷") + bIsTag), 180);
                                        } else if (!bIsTag) {
                                            link.Meaning = LinkMeaning.Normal;
                                            Log.Info(LogFormatter.Format(Decode("äÆØÖä", "~7C¯îÔHPN\u008CM") + link.Id + Decode("î¢µ\u0097\u0082Ñ\u0095ef`|rD\n", "GC¸\u008B\u0002>2") + link.Meaning + Decode("", "{H\u0003P") + link.Relation + Decode("âõ¿\u008C\u0084\u009F\u009Dcs}5sMO\u0011WMf ;)\u0007I\u0004\u001F\u0011ðëûîÒ\u0088ÛÞÜ°ë»ªÀ\u0089\u0081\u0081Üe+FxG\t\u000EyU-!q5:\u0007\u0003\u001D\u0015å©çþòÉ\u008CÑßá»ª¢ý\u0090\u0084Ò·nzbwq\n\u000B{]\u0001}n", "") + link.ThoughtIdA + Decode("a!<v\t\u0005\u000CHY", "±44'#ó") + aIsTag + Decode("ù©\u0085¬ÏÜ", "ø¡tÊêb.½\u0017\u0082ä[") + link.ThoughtIdB + Decode("1ql\u0006yU\\xi", "UúUk\u008B?\u0005") + bIsTag), 183);
                                        }
                                    } else if (link.Relation == LinkRelation.Jump) {
                                        // A Jump between thoughts that are not both tags becomes
                                        // Normal.
                                        link.Meaning = LinkMeaning.Normal;
                                        Log.Info(LogFormatter.Format(Decode("", "\u008E\u0015Êk") + link.Id + Decode("Ð\u0080\u0097re4vGH^^P\"l", "³Qxs\u0016\u00A0´") + link.Meaning + Decode("ú\u0080\u0086\u008BÖ\u008F``rnHGAEU-;r", "ú\u0014uVS\u0095¾") + link.Relation + Decode("", "") + link.ThoughtIdA + Decode("", "íÔ\u008A#}uØx\u0097CÙ}Ï\u001C") + aIsTag + Decode("Â\u00A0\u0092µÄ&", "\r\u0097Oîfy¤ü=") + link.ThoughtIdB + Decode("\u0091ÑÌæ\u0099µ¼ØÉ", "") + bIsTag), 187);
                                    }
                                }
                                // As in the TypeOf branch, save is set for every shape that
                                // entered the outer condition, even if the meaning did not change.
                                save = true;
                            }
                        } else if (link.Meaning == LinkMeaning.Tag) {
                            bool aIsTag = thoughtA.Kind == ThoughtKind.Tag;
                            bool bIsTag = thoughtB.Kind == ThoughtKind.Tag;
                            // A Type thought linked as Child to a Tag thought under the Tag
                            // meaning is treated as impossible. It is logged and an exception ends
                            // Process before any write in this stage, so the link is neither saved
                            // nor deleted.
                            if (thoughtA.Kind == ThoughtKind.Type && thoughtB.Kind == ThoughtKind.Tag && link.Relation == LinkRelation.Child) {
                                Log.Info(LogFormatter.Format(Decode("A}uI\t", "") + link.Id + Decode("", "") + link.Meaning + Decode("", "") + link.Relation + Decode(";>FC]T$+;%}\u0005K", ">x±®®Ka") + thoughtA.Kind + Decode("^ÑäüïÆÀÛ\u0096É«ë³ù", "ãXtÍ»Ý\u0089F\u0081HE") + thoughtB.Kind + Decode("¥ØûõÔÏÇÂ\u009D³¢¦±À\u0086Î¶\u0094mgv9LN@^\u001Cnj%06\u0015M\u0007\u0013íüüó¾ËÃÇ\u009A£\u00ADï¦²\u0097\u0098\u009B\u009Bmm!6T@j\u0008\u0019", "Ì[;\"9r") + link.ThoughtIdA + Decode("", "ÍK\u0006X¥") + aIsTag + Decode("", "4Àk[\u0016:c\\\u0008)-") + link.ThoughtIdB + Decode("A\u0001\u001CV)åì¨¹", "") + bIsTag), 205);
                                throw new Exception(Decode("î\u00A0¯ï¿®Ä\u0087\u009B\u0097jmk6|W\u000BQQ)+*u3\u0005J\u0010X+ÿýñ·\u0082ÞØÞÝ\u00ADì\u00A0²\u008E\u009D\u0083\u0092Ýkcg:CM\u000FFR78;;\u000C\u0002TU(ëåäÿ÷Ò\u008Dõ\u009Bê", "") + thoughtA.Id + Decode("", "") + thoughtB.Id + Decode("ÁÏ\u009F\u008E%m3N@O", ""));
                            }
                            // A Tag link over a Jump relation becomes Normal, whatever the thought
                            // kinds are.
                            if (link.Relation == LinkRelation.Jump) {
                                Log.Info(LogFormatter.Format(Decode("\u0004&86D", "±/\u000C[0x\u001Eâb3¨\u000E\n") + link.Id + Decode("$|{mH\u0007CP]-#??\u007F", "~H\u007F½ù") + link.Meaning + Decode("Í\u0095\u0095g*c}sGY]T,:8>.E", "\u0081\rL\u0013\\+ï^") + link.Relation + Decode("Y\\àåÿöúÅÙÇ\u009B£é", "") + thoughtA.Kind + Decode("", "Ê\u0098â\u0096É") + thoughtB.Kind + Decode("]ÐãýìÇÏÚ\u0095Ëª¾¹ø¾Æ§\u0081\u0096s*}qqM\u0003\u0014w+';w3\0\r\u001D\u0013ïï¯áôÈÇ\u0092Û¥ç½°¨Ã\u009E\u009EØNh|x}O\u0004\u0011q[\u0007wt", "") + link.ThoughtIdA + Decode("k;*@3\u000F\u0012F£", "9IceÌ\u0080Ç,\u007F×\u001B¬") + aIsTag + Decode("Q1\u001DÄ·´", "çlÇUï{\u0084¨ruCýé%") + link.ThoughtIdB + Decode("", "") + bIsTag), 210);
                                link.Meaning = LinkMeaning.Normal;
                                save = true;
                            } else if (thoughtA.Kind != ThoughtKind.Tag) {
                                // With a Normal thought on side A, the link loses the Tag meaning.
                                // With a Type thought on side A, the link becomes a type link and
                                // B's TypeId is set to A on the loaded thought.
                                if (thoughtA.Kind == ThoughtKind.Normal) {
                                    Log.Info(LogFormatter.Format(Decode("Eyyu\u0005", "\u0099³Tgå\u009D:_") + link.Id + Decode("Y÷îúý¼ÎÏÐÖÖ¨ªô", "¤Äeª\u0080Së") + link.Meaning + Decode("", "1ìÑWD_Øè\u0081") + link.Relation + Decode("£¶þËÅÜÜ£³½õ½Ã¤\u009E\u008Amfb5HKED_W2m5(B9\u0011\u0005\u001Bëø³îÎ\u0088Î\u0096", "B3ÑH8\u009D") + thoughtB.Kind + Decode("\u0086ùÜÔ·®¸£þ\u0084\u009FÓ¹j`|s0\u0005`ZT*h\"3<\n\u0002\u001C\u001E\u00A0ðçùð\u0083ÈÔ\u0098Ì£¹ô¯\u008DÉ¾\u0098\u008Cklx5\u0002`Tv\u0004e", "") + link.ThoughtIdA + Decode("", "ÝIb°À+*") + aIsTag + Decode("ñ\u0091½¤×Ô", "") + link.ThoughtIdB + Decode("½ÍØ\u0092í¡\u00A0ôõ", "") + bIsTag), 218);
                                    link.Meaning = LinkMeaning.Normal;
                                } else if (thoughtA.Kind == ThoughtKind.Type) {
                                    if (thoughtB.Kind == ThoughtKind.Normal) {
                                        Log.Info(LogFormatter.Format(Decode("VHFD\u0016", ";1êÂ\u0004\u0017rJÄ°·") + link.Id + Decode("", "¼ãz\u009A)\u009CÐ÷") + link.Meaning + Decode("", "\u001B)ñV\u0084") + link.Relation + Decode("", "´ô³Ñ ¬øcÆöR") + link.ThoughtIdA + Decode("1ql\u0006yU\\xi", "") + aIsTag + Decode("ä\u0082°\u009BÚÇ", "\u0016öàÖÁ¦Èf9\u0005õ¥\u008A") + link.ThoughtIdB + Decode("{\u000B\u001AP#\u001Fâ¶³", "®%e\"ó®Ò") + bIsTag), 223);
                                        // A Type A over a Normal B becomes InstanceOf; over a Type
                                        // B it becomes TypeOf. For any other B kind, such as Tag,
                                        // only save is set and the meaning stays Tag.
                                        link.Meaning = LinkMeaning.InstanceOf;
                                        thoughtB.TypeId = thoughtA.Id;
                                    } else if (thoughtB.Kind == ThoughtKind.Type) {
                                        Log.Info(LogFormatter.Format(Decode("ÂüòÈ\u008A", "") + link.Id + Decode("H\u0018\u001F\tì«ÿüÁÉÇÛÛã", "") + link.Meaning + Decode("", "ðé\u0093Â®ý#\u0087Gä¦Ðbñ") + link.Relation + Decode("", "\u0098chåS") + link.ThoughtIdA + Decode("©ùä¾ñÍÔ\u0080á", "tjò·®\u0095\u000FðÍäX") + aIsTag + Decode("y)\u0005,O\\", "") + link.ThoughtIdB + Decode("¸öÕ\u008DàÚ¥óð", "F)\u0002'\u0015ï") + bIsTag), 228);
                                        link.Meaning = LinkMeaning.TypeOf;
                                        thoughtB.TypeId = thoughtA.Id;
                                    }
                                }
                                save = true;
                            } else if (thoughtB.Kind == ThoughtKind.Tag) {
                                // Two Tag thoughts under the Tag meaning become SubTagOf. If A is
                                // a Tag but B is not, no branch matches and save stays false, so
                                // the link is left as it is.
                                Log.Info(LogFormatter.Format(Decode("\u0006864F", "") + link.Id + Decode("Æ\u009A\u009D\u008Fk*|}~HDZ\\b", "-\n\u0083,Ò\u00AD/u\u00815kß¿") + link.Meaning + Decode("", "ï±í¢±{º") + link.Relation + Decode("gr:\u000F\t\0\u0010\u001F÷ù±ù¿òÌÓ\u009B\u0096¡¿¢¹\u008D\u0098Ó\u009Bq)@vl@BG\u001A5'o7}0\n\u0015YÔïáàûËÞ\u0091ÙÌæ\u008E¼²\u008E\u008DÞ×²oc\u007F;OLQYW++s-\u0008\u0004\u0003V\u001Fá«áüÔ\u0087ÚÚ\u009C\u0090¿³\u008C¾\u0081¢\u0092Õ#CuY%\u0006", "Ëe¿ZÌû»\u00AD(¼") + link.ThoughtIdA + Decode("õµ\u0090Ê¥\u0099g=.", "") + aIsTag + Decode("D\"\u0010;º§", "") + link.ThoughtIdB + Decode("", "R\u0092e£°Åª") + bIsTag), 239);
                                link.Meaning = LinkMeaning.SubTagOf;
                                save = true;
                            }
                        }
                    }
                }
            }
            // When delete is set, the link object used is the one passed in, because the reload
            // only happens when nothing was deleted or merged. A tombstone is inserted after the
            // delete so the removal can itself be synced.
            if (delete) {
                context.Repository.Delete<Link>(link);
                Tombstone tombstone = Tombstone.FromEntity(link);
                context.Repository.Insert<Tombstone>(tombstone);
                context.Messages.Add(SyncMessage.Create(Decode("cOA]\n$%=8\u0014\u0004\0\u0002¬ÅùùõóÍßÓ¥¡»¯\u0099\u0081\u0098\u0091\u008Bhx{\u007FrJ", ""), 0, false));
                // Returning here means a deleted link is never saved or merged, even if another
                // flag were set.
                return;
            }
            if (save) {
                // Notifications follow the save in a fixed order: the link change, a flush, a full
                // refresh, then both endpoint thoughts. The thoughts come last because a rewrite
                // can change how each one is shown.
                context.Repository.Save<Link>(link, true, false);
                context.Notifier.LinksChanged(new Guid[] { link.Id });
                context.Notifier.Flush();
                context.Notifier.RefreshAll();
                context.Notifier.ThoughtsChanged(new Guid[] { link.ThoughtIdA, link.ThoughtIdB });
                context.Messages.Add(SyncMessage.Create(Decode("ØÂÞÐñÑ²¨³©\u008B\u009D\u0089Ù²oc\u007FVGH^^P\"\u001A26\u0008\u000C\u0006\u0002\u0004ÀîáúÒÎÞÁÕ¬¤", "åú¡\u001A#Ù\u00959Åp"), 0, false));
                return;
            }
            if (merged) {
                // A merged link is deleted and tombstoned the same way as a deleted one. This path
                // also reports LinksDeleted for its id, which the delete path does not.
                context.Repository.Delete<Link>(link);
                Tombstone tombstone = Tombstone.FromEntity(link);
                context.Repository.Insert<Tombstone>(tombstone);
                context.Notifier.LinksDeleted(new Guid[] { link.Id });
                context.Messages.Add(SyncMessage.Create(Decode("", "8Ç£\u0095ßm\u00012;,"), 0, false));
            }
        }

        /// <summary>
        /// Turns an encoded string back into text by XOR-ing each character with a mask taken from
        /// the key. It reads key[0] through key[3], so the key must hold at least four characters.
        /// Applying it twice with the same key returns the original text.
        /// </summary>
        private static string Decode(string text, string key) {
            // The four key characters are summed as ints, and the cast keeps the low 16 bits of
            // that sum as the seed.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                // The modulo applies before the XOR, so each mask falls in 0 to 254 and grows by 7
                // per position. Example: a seed of 100 gives masks of 100, 107 and 114 for the
                // first three characters.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
