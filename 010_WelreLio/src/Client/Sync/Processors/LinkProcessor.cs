/*
 * Validates and repairs one link during sync processing, deciding whether it is deleted, merged
 * into a duplicate, rewritten and saved, or left alone. Process runs a fixed sequence of checks on
 * Normal-kind links, guarded by three flags so that once a link is marked for deletion or merged
 * no later check touches it. Self-links and links whose two thoughts don't both load are dropped,
 * duplicate links between the same pair are merged, and TypeOf, SubTagOf and HasTag meanings are
 * reconciled with the kinds of the two thoughts. The chosen outcome is applied in one place at the
 * end through the context's repository, change tracker and message list. Log texts, messages and
 * the logger name are XOR-scrambled literals that Decode turns back into text at run time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Sys.Logging;

namespace WelreLio.Client.Sync.Processors
{
    /// <summary>
    /// Processor for Link entities; all the work happens in Process, which uses the processing
    /// context for the repository, change notifications, brain and message list.
    /// </summary>
    internal sealed class LinkProcessor : EntityProcessor<Link>
    {
        /// <summary>
        /// Used only to obtain a fresh MergeSession each time a duplicate link is merged.
        /// </summary>
        private readonly IDependencyResolver _resolver;
        /// <summary>
        /// Performs the merge of two links between the same thoughts; called only from the
        /// duplicate-link step of Process.
        /// </summary>
        private readonly LinkMerger _linkMerger;

        /// <summary>
        /// Both dependencies are stored as given; neither is used unless Process finds a duplicate
        /// link.
        /// </summary>
        public LinkProcessor(LinkMerger linkMerger, IDependencyResolver resolver)
        {
            _resolver = resolver;
            _linkMerger = linkMerger;
        }

        /// <summary>
        /// Reverses the scrambling used for every literal in this class: each character is XORed
        /// with a mask that starts from a seed and grows by 7 per position, reduced modulo 255.
        /// Because XOR is its own inverse, the same function with the same key both scrambles and
        /// restores text. For example, if the first four key characters sum to 300, the mask is 300
        /// % 255 = 45 at index 0, 307 % 255 = 52 at index 1 and 314 % 255 = 59 at index 2.
        /// </summary>
        private static string Decode(string text, string key)
        {
            // Only the first four key characters contribute to the seed, and the cast to char
            // wraps their sum at 65536.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            // The mask is computed in int arithmetic and the modulo keeps it between 0 and 254, so
            // only the low eight bits of each character are flipped and the upper bits pass
            // through unchanged.
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char) (chars[i] ^ ((seed + i * 7) % 255));
            // The result always has exactly as many characters as the input.
            return new string(chars);
        }

        /// <summary>
        /// The checks run in a fixed order: self-link, missing thoughts and type consistency,
        /// duplicates, then meaning repair. Each is skipped once an earlier one has decided the
        /// link's fate, and that decision is carried out only after all checks.
        /// </summary>
        public override void Process(ProcessingContext context, Link link)
        {
            // Set when the link should be removed and tombstoned; it is tested first at the end,
            // so it takes precedence over the other outcomes.
            bool deleteLink = false;
            // Set only in the meaning-repair step, after the link has been reloaded and possibly
            // given a new meaning.
            bool saveLink = false;
            // Set when the link was merged with another link between the same two thoughts; the
            // final step then removes this link.
            bool mergedLink = false;
            // Links of any other kind skip every check; all three flags stay false, so the end of
            // Process does nothing for them.
            if (link.Kind == LinkKind.Normal)
            {
                // A link from a thought to itself is always dropped; only thought A is reported as
                // changed because both ends are the same thought.
                if (!deleteLink && link.ThoughtIdA == link.ThoughtIdB)
                {
                    deleteLink = true;
                    _log.Write(LogText.Create(Decode("TvHF\u0014", "ò\u0014OÁA0\u001F§\u0084Ù¦Å8¥") + string.Format("{0}", ((Entity)link).Id) + Decode("", "¶Ã~¹\u0003ç") + string.Format("{0}", link.Meaning) + Decode("\u001B!&>9;\u0006\u0018\0ZõààãúÌß\u0092", "ãÛë\u008F~aÂ\u007F¶Æ") + string.Format("{0}", link.ThoughtIdA) + Decode("", "Î¼.\u0080£Óß)¥Ö")), 50);
                    context.Changes.NotifyThoughtsChanged(new Guid[] {link.ThoughtIdA});
                }
                // Reached only when the link isn't a self-link, so from here on the two endpoint
                // ids differ and the set below always holds two ids.
                if (!deleteLink)
                {
                    HashSet<Guid> thoughtIds = new HashSet<Guid>();
                    thoughtIds.Add(link.ThoughtIdA);
                    thoughtIds.Add(link.ThoughtIdB);
                    List<Thought> thoughts = context.Repository.GetThoughts(thoughtIds, true);
                    // Presence of each endpoint is recorded separately, for the log text and for
                    // the TypeOf cleanup below.
                    bool hasThoughtA = thoughts.Any((Thought thought) => ((Entity)thought).Id == link.ThoughtIdA);
                    bool hasThoughtB = thoughts.Any((Thought thought) => ((Entity)thought).Id == link.ThoughtIdB);
                    // When the result doesn't hold exactly two thoughts the link is deleted,
                    // except for System and HasEvent meanings, which are kept and go on to the
                    // later steps. For example, a Normal link whose thought B is absent from the
                    // result is deleted here.
                    if (thoughts.Count != 2 && link.Meaning != LinkMeaning.System && link.Meaning != LinkMeaning.HasEvent)
                    {
                        deleteLink = true;
                        _log.Write(LogText.Create(Decode("\u0017\u000B\u0007\u001BW", "ðiÆ:\u001A") + string.Format("{0}", ((Entity)link).Id) + Decode("", "") + string.Format("{0}", link.Meaning) + Decode("¡ëàøóÁÈÆÊà¨\u00A0°ü\u008C\u0098Ñ\u0095ouk5hKED_W2>t/\n\u0008\u0004W\u001Aê¬ýõÕ\u0088ÊÎÔ·¿üù©\u0093Î\u0082\u0095hg2{E\u0007JPP&>4<qF$\u0010:¸©", "ÔcA\u0008X\u001A") + string.Format("{0}", link.ThoughtIdA) + Decode(")uowVX@\0a", "DËÇ1qG3\u008B\u000B$\u000B") + string.Format("{0}", hasThoughtA) + Decode("\u0005eQx{h", ";FÅÝiÆÒ") + string.Format("{0}", link.ThoughtIdB) + Decode("©õï÷ÖØÀ\u0080á", "ÃÒÎ$\u0094+(^_V\u0085ê") + string.Format("{0}", hasThoughtB)), 70);
                        // Before a TypeOf link is dropped, a type assignment on thought B that
                        // points at thought A is cleared so it doesn't outlive the link. The &
                        // operator evaluates both sides, which makes no difference here because
                        // both are plain booleans.
                        if (link.Meaning == LinkMeaning.TypeOf & hasThoughtB)
                        {
                            // hasThoughtB guarantees that thought B is in the list, so Single
                            // finds it.
                            Thought thoughtB = thoughts.Single((Thought thought) => ((Entity)thought).Id == link.ThoughtIdB);
                            if (thoughtB.TypeId == link.ThoughtIdA)
                            {
                                _log.Write(LogText.Create(Decode(".éçúñõÐ\u008B", "ÇÃT\u009AEWê.×\u0015") + string.Format("{0}", link.ThoughtIdA) + Decode("ÈÇ", "") + thoughtB.Name + Decode("<<KKU\u0018^(m=5\u0014\u0008\u001C\u001E\u001A¥ÿæêÄÚÛÏÍ¡ë", "5dÉ±qÖ\u00102e") + string.Format("{0}", link.ThoughtIdA) + Decode("~w\u0017\u0011\u001FS\tôøêäéÝÛ×\u0099·®¢¹ü\u0081\u008FÑ\u008Bes.as\u0003DDTSh", "")), 76);
                                // Clearing TypeId leaves thought B untyped; it is not given
                                // another type.
                                thoughtB.TypeId = null;
                                // This thought change is saved and committed immediately,
                                // separately from the link deletion applied at the end of Process.
                                context.Repository.Save<Thought>(thoughtB, true, true, false);
                                context.Changes.NotifyThoughtsChanged(new Guid[] {((Entity)thoughtB).Id});
                                context.Changes.Commit();
                            }
                        }
                    }
                    else
                     if (thoughts.Count == 2)
                    {
                        // With both thoughts present, TypeOf and InstanceOf links must agree with
                        // thought B's TypeId; if B isn't typed as thought A the link is deleted
                        // rather than repaired. For example, an InstanceOf link from type T to
                        // thought X is kept only when X.TypeId equals T's id, and a null TypeId
                        // also fails the test.
                        if ((link.Meaning == LinkMeaning.TypeOf || link.Meaning == LinkMeaning.InstanceOf) & hasThoughtA & hasThoughtB)
                        {
                            Thought thoughtB = thoughts.Single((Thought thought) => ((Entity)thought).Id == link.ThoughtIdB);
                            if (thoughtB.TypeId != link.ThoughtIdA)
                            {
                                deleteLink = true;
                                _log.Write(LogText.Create(Decode("\u0084¦¸¶Ä", "çp¡Îó<ê\u00992\u008DÛ") + string.Format("{0}", ((Entity)link).Id) + Decode("", "Ê¸*¦©\u0095GM") + string.Format("{0}", link.Meaning) + Decode("", "æT+7`ÐV«Y") + string.Format("{0}", thoughtB.TypeId) + Decode("?BBQHb'?#~\u0008\r\u0007\u0019é¨ÆòÜ\u009E\u008B", "S\u009BÔ[¥_\u009Es!\u001Cw%¢j") + string.Format("{0}", link.ThoughtIdA)), 88);
                            }
                        }
                    }
                }
                // The duplicate check also runs for System and HasEvent links whose thoughts were
                // missing, since those weren't marked for deletion.
                if (!deleteLink)
                {
                    // Collects the links between the two thoughts and drops any the repository
                    // already marks as deleted, so only live links are counted.
                    List<Link> links = context.Repository.GetLinksBetween(link.ThoughtIdA, link.ThoughtIdB);
                    links.RemoveAll((Link other) => context.Repository.IsDeleted<Link>(((Entity)other).Id));
                    // More than one live link between the pair means a duplicate exists.
                    if (links.Count > 1)
                    {
                        // Takes the first live link whose id differs from this link's id; if every
                        // remaining entry carried this link's id, FirstOrDefault would yield
                        // Guid.Empty.
                        Guid otherLinkId = links.Select((Link other) => ((Entity)other).Id).ToList().FirstOrDefault((Guid id) => id != ((Entity)link).Id);
                        _log.Write(LogText.Create(Decode("Þæ÷¿Éß\u0094Ö\u00AD»µ÷²\u008C\u0082\u0098\u0089\"lh~mQ\u000CQ_5?*33D\u001F\u001A\u0016õàæáÝ\u0099\u008A", "TpLyÁ±l¬\u001D\u0011Æå") + string.Format("{0}", link.ThoughtIdA) + Decode("¯÷óÀ\u008BÆÑ¯²©½¨¡ÐÑ", "pøIÜñÉHa\\") + string.Format("{0}", link.ThoughtIdB) + Decode("0\u0005`ZT*ro", "9º\t!V") + string.Format("{0}", ((Entity)link).Id) + Decode("x(\u000F\u0001\u0018[àì°úû×ËÖÞá¡¡¢²Ä\u0087\u009B\u0097j2/", "Û\u001Døf¼L") + string.Format("{0}", otherLinkId) + Decode("ª", "³ç¦BþÝ")), 101);
                        // The session is initialized with the brain before the merge and completed
                        // after it; the merger gets a callback that looks thought names up through
                        // this session.
                        MergeSession mergeSession = _resolver.Resolve<MergeSession>();
                        mergeSession.Initialize(context.Brain);
                        // This link's id is passed first and the duplicate's id second, together
                        // with the brain id.
                        _linkMerger.Merge(context.BrainId, ((Entity)link).Id, otherLinkId, false, (Guid id) => mergeSession.GetThoughtName(id));
                        mergeSession.Complete(false);
                        // Marking the merge makes the final step delete and tombstone this link
                        // and report it as removed.
                        mergedLink = true;
                    }
                }
                // Meaning repair runs only for links that survived every earlier step.
                if (!deleteLink && !mergedLink)
                {
                    // The link is reloaded by id so the repair works on the repository's current
                    // copy, not the instance passed in; the save at the end uses this reloaded
                    // object.
                    link = context.Repository.Get<Link>(((Entity)link).Id);
                    HashSet<Guid> ids = new HashSet<Guid>();
                    ids.Add(link.ThoughtIdA);
                    ids.Add(link.ThoughtIdB);
                    // Thoughts are loaded again rather than reused from the earlier step.
                    // FirstOrDefault leaves either one null when it is absent, which can be the
                    // case for System and HasEvent links kept by the missing-thought check.
                    List<Thought> loaded = context.Repository.GetThoughts(ids, true);
                    Thought thoughtA = loaded.FirstOrDefault((Thought thought) => ((Entity)thought).Id == link.ThoughtIdA);
                    Thought thoughtB = loaded.FirstOrDefault((Thought thought) => ((Entity)thought).Id == link.ThoughtIdB);
                    // Without both thoughts no meaning is changed and saveLink stays false, so
                    // such a link is left as it is.
                    if (thoughtA != null && thoughtB != null)
                    {
                        // A TypeOf link is left as it is only when both thoughts are Types and the
                        // relation is Parent or Child; other combinations get the meaning that
                        // fits the kinds at each end.
                        if (link.Meaning == LinkMeaning.TypeOf)
                        {
                            bool aIsType = thoughtA.Kind == ThoughtKind.Type;
                            bool bIsType = thoughtB.Kind == ThoughtKind.Type;
                            // This condition is the negation of Parent or Child between two Types.
                            // Any link passing it ends with saveLink set, even when no branch
                            // below changes its meaning, such as a TypeOf link between two Types
                            // whose relation is none of Parent, Child or Jump.
                            if ((link.Relation != LinkRelation.Parent && link.Relation != LinkRelation.Child || !aIsType || !bIsType))
                            {
                                // A Jump between two Types is downgraded to a Normal meaning.
                                if (aIsType & bIsType && link.Relation == LinkRelation.Jump)
                                {
                                    link.Meaning = LinkMeaning.Normal;
                                    _log.Write(LogText.Create(Decode("QMEY\u0019", "") + string.Format("{0}", ((Entity)link).Id) + Decode("", "") + string.Format("{0}", link.Meaning) + Decode(".trG\nC]S'9=4\u000C\u001A\u0018\u001E\u000E¥", "") + string.Format("{0}", link.Relation) + Decode("", "ÖïL\u008A6\u0090tEA*\u0091Áx¾3")), 136);
                                }
                                else if (!(aIsType & bIsType))
                                {
                                    // Here at most one end is a Type, and the relation decides the
                                    // mapping.
                                    if (link.Relation == LinkRelation.Child)
                                    {
                                        // For Child, a non-Type A always gives Normal, whatever B
                                        // is.
                                        if (!aIsType)
                                        {
                                            link.Meaning = LinkMeaning.Normal;
                                            _log.Write(LogText.Create(Decode("\u0002<2\u0008J", "À4\u0097Á\u008C<}RÒ") + string.Format("{0}", ((Entity)link).Id) + Decode("×\u0089oy|;OLQYW++s", "") + string.Format("{0}", link.Meaning) + Decode("-uuF\tBRR$8:5\u000F\u001B\u0007\u001F\r¤", "|ª}h2ù\"x0«·") + string.Format("{0}", link.Relation) + Decode("\"5\u007FLD_]\\2>t4\u000C\u000CP\u0018\u000C¥áüèÄ\u0088ÛÞÒ±¬º\u00AD\u0093Ç\u009A\u009D\u009Dp+{j\0IAA\u001C\"j\u0005!/\u0003CT7ëçû·óÀÍÝÓ¯¯ï¡´\u0088\u0087Ò\u009Bd(|si\u0004_]\u0019\u000E(<8=\u000FDQ1\u001BÇ·´", "Róµ\u0012Ä\u0003bk¶%TB") + string.Format("{0}", link.ThoughtIdA) + Decode("À\u008E\u009DÕ¨}{w#\0", "iDæL") + string.Format("{0}", aIsType) + Decode("A!\r4G¤", "\u009E\u001B[LÑ¾") + string.Format("{0}", link.ThoughtIdB) + Decode("", "\u0095®ïsò¼¶l") + string.Format("{0}", bIsType)), 142);
                                        }
                                        else
                                         if (!bIsType)
                                        {
                                            // A is a Type and B isn't, so a Child TypeOf becomes
                                            // InstanceOf; for example, type T as Child to plain
                                            // thought X.
                                            link.Meaning = LinkMeaning.InstanceOf;
                                            _log.Write(LogText.Create(Decode("", "") + string.Format("{0}", ((Entity)link).Id) + Decode("", "") + string.Format("{0}", link.Meaning) + Decode("", "\u009B\u001E\u000Cã\"ÌÊU") + string.Format("{0}", link.Relation) + Decode("cv>\u000B\u0005\u001C\u001CãóýµóÍÏ\u0091×Íæ\u00A0»©\u0087É\u0084\u009F\u0091sj|oQ\tD__1l:)A\u0006\0\u0002]å«ÆàÐÂ\u0080\u0095ðª¤ºø²\u0083\u008C\u009A\u0092mm1ovJA\u0014Y'i#2*E\u0018\u001CZÈæüâüÊÈ×ö¦éî\u009C¸¢ÐÑ", "Ãz¼T.\u0097") + string.Format("{0}", link.ThoughtIdA) + Decode("", "") + string.Format("{0}", aIsType) + Decode("\u008DýÙ\u0080óð", "\u0012\\qÍõq\u00906") + string.Format("{0}", link.ThoughtIdB) + Decode("", "") + string.Format("{0}", bIsType)), 145);
                                        }
                                    }
                                    else
                                     if (link.Relation == LinkRelation.Parent)
                                    {
                                        // Parent mirrors Child: a non-Type A gives InstanceOf, and
                                        // a Type A with a non-Type B gives Normal.
                                        if (!aIsType)
                                        {
                                            link.Meaning = LinkMeaning.InstanceOf;
                                            _log.Write(LogText.Create(Decode("ÁýõÉ\u0089", "") + string.Format("{0}", ((Entity)link).Id) + Decode("", "Öþ;\u00967Ú$q") + string.Format("{0}", link.Meaning) + Decode("[ãçô·ìÀÀÒÎ¨§¡¥µ\u008D\u009BÒ", "") + string.Format("{0}", link.Relation) + Decode("óÆ\u008E\u009B\u0095morll\u0006BZ^b&\"w3\n\u001E\u0016ZõààãúÌßÁ\u0099´¯¯¡ü\u008A\u0099Ñ\u0096os.t<wSA]\u0011f\u0001=5\tI\u001D\u0012\u001Fëåýý\u0081ßÆÚÑä©·ù\u0093\u0082\u009AÕ\u0088k+[wSSO[_&\u00057v\u007F/\t5A¢", "¶7'ÊbÂ»\u008E\u001F²9") + string.Format("{0}", link.ThoughtIdA) + Decode("", "ÑqN,Èü°r\u0091¢\u0080\u001B") + string.Format("{0}", aIsType) + Decode("[ËëÒ\u00AD¾", "¬4ÊÏ¤õ") + string.Format("{0}", link.ThoughtIdB) + Decode("a!<v\t\u001D\u001B\u0017C\u00A0", "") + string.Format("{0}", bIsType)), 150);
                                        }
                                        else
                                         if (!bIsType)
                                        {
                                            link.Meaning = LinkMeaning.Normal;
                                            _log.Write(LogText.Create(Decode("èÂÜÒà", "") + string.Format("{0}", ((Entity)link).Id) + Decode("©çþêÍ\u008CÞß\u00A0¦¦¸ºÄ", "Fïõ]<\u0017\u0015") + string.Format("{0}", link.Meaning) + Decode("v<\n\u000FR\u000BåëïáõÌÄÂÐÖ¶í", "") + string.Format("{0}", link.Relation) + Decode("ÊÍ\u0097\u0094mdt{kU\r[U'i?%~\u0008\u0003\u0001\u001F¡üçùèÃÃÆÊà³¦´¨Ã\u0083\u0082Ønhz5}\u0003~HHZhm\u00182\u000C\u0002P\u001A\u001BäâúôÆ\u0088ØßÑ¨ë°¼À\u0094\u008B\u0081Üpd2WOUCTPmj\u0018<\u001E\\M", "Uø\u000F\u0089\\¯¥æ") + string.Format("{0}", link.ThoughtIdA) + Decode("?O^\u0014o;95m~", ":F\\B1®]ÇF\u009Bk") + string.Format("{0}", aIsType) + Decode("Ã£\u0093º:'", "0ô\u008C2Ú]%") + string.Format("{0}", link.ThoughtIdB) + Decode("f$'{6\u0010\0\u0012D¥", "U\u009Fåk\u0007a·\t") + string.Format("{0}", bIsType)), 153);
                                        }
                                    }
                                    else
                                     if (link.Relation == LinkRelation.Jump)
                                    {
                                        // Jump without two Types always becomes Normal; relations
                                        // other than Child, Parent and Jump keep TypeOf.
                                        link.Meaning = LinkMeaning.Normal;
                                        _log.Write(LogText.Create(Decode("", "\u0018\u000B[åô¦b\u0015") + string.Format("{0}", ((Entity)link).Id) + Decode("", "·¸4\u0094\u0018EíÔ»Ûº¾µ") + string.Format("{0}", link.Meaning) + Decode("ù\u0081\u0089\u008AÕ\u008EagsmIH@FT*:q", "") + string.Format("{0}", link.Relation) + Decode("ßÚaf~y{FX@\u001A.&*v2\u0016K\u001F\u0016òâ®áôÌßÖÐËµí\u00A0³\u0083\u009DÐ\u009E\u008D&c{o\u0002H\u0010cG5)}z-\u0001\u0001\u001D]éîó÷ÉÉÉ\u0095Ëª¦½ø½\u0083Í\u0087\u009Ew*ew?hBFV#%~w\u0017\u0001-IZ", "u=~Â6Ç\u0001\u0099") + string.Format("{0}", link.ThoughtIdA) + Decode("", "") + string.Format("{0}", aIsType) + Decode("Ó³`K*7", "E%_*!qñü)\u0096½_é\u009B") + string.Format("{0}", link.ThoughtIdB) + Decode("´òÑ\u0089äÎÎ\u00A0öó", "\u008D²(,Ëî¢S") + string.Format("{0}", bIsType)), 157);
                                    }
                                }
                                else
                                 if (!aIsType && !bIsType)
                                {
                                    link.Meaning = LinkMeaning.Normal;
                                    _log.Write(LogText.Create(Decode("\u0082¼²\u0088Ê", "") + string.Format("{0}", ((Entity)link).Id) + Decode("O\u0001\u0014ðã²ôÅÆÀÜÒ¤ê", "\\üm¨\u000CIÎB") + string.Format("{0}", link.Meaning) + Decode("", "") + string.Format("{0}", link.Relation) + Decode("W¢êÿùðÀÏÇÉá§¡³ý\u008B\u0099Ò\u0094nzj6iLDG^(3=u(\u000B\u000B\u0005X\u0016õ\u00ADúôÖ\u0089Ñ\u0097ê¼¼¶ôÁ¤\u0086\u0098\u0096%av{OAAQ\u001D3\">5@\u0005\u000BU\u000Fæþ±ìð\u0086ãÛÉ¯¨¼ùþ¬\u0088²À\"", "}\u0092M\u001ELW¬Å_") + string.Format("{0}", link.ThoughtIdA) + Decode("", "G;\u0002É\u0006\rt¶\u0090Â\\áÕ©ý") + string.Format("{0}", aIsType) + Decode("\u0083ãÓú\u0085æ", "c{A\u0083\u0002ÖSØÄi") + string.Format("{0}", link.ThoughtIdB) + Decode("", "ÃS_sÏEfÓ0\u001C\u0001\u009C&0ä") + string.Format("{0}", bIsType)), 162);
                                }
                                // Reached for every link that passed the outer condition, so the
                                // link is saved even if no branch changed it.
                                saveLink = true;
                            }
                        }
                        else
                         if (link.Meaning == LinkMeaning.SubTagOf)
                        {
                            // SubTagOf follows the same decision table as TypeOf, with Tag in
                            // place of Type and HasTag in place of InstanceOf.
                            bool aIsTag = thoughtA.Kind == ThoughtKind.Tag;
                            bool bIsTag = thoughtB.Kind == ThoughtKind.Tag;
                            // Left as it is only when both thoughts are Tags joined by Parent or
                            // Child.
                            if ((link.Relation != LinkRelation.Parent && link.Relation != LinkRelation.Child || !aIsTag || !bIsTag))
                            {
                                // Two Tags joined by Jump become Normal.
                                if (aIsTag & bIsTag && link.Relation == LinkRelation.Jump)
                                {
                                    link.Meaning = LinkMeaning.Normal;
                                    _log.Write(LogText.Create(Decode("fXVTf", "") + string.Format("{0}", ((Entity)link).Id) + Decode("\"~ycv\u0005AV[/!!1}", "¬,`ÈâCt~") + string.Format("{0}", link.Meaning) + Decode("", "") + string.Format("{0}", link.Relation) + Decode("Ö\u009Ejb}\u007FB\\\\\u0016I3$r\r\u0001\0\u001D[\\Ïãÿó¿ËÈÕÕ«§·÷©\u008C\u0080\u009FÚ`l0d{Q\u000CGUa\u0006 $0\u0005\u0007\\", "")), 176);
                                }
                                else
                                 if (!(aIsTag & bIsTag))
                                {
                                    // For Child, a non-Tag A gives Normal; a Tag A with a non-Tag
                                    // B gives HasTag, for example tag G as Child to plain thought
                                    // X.
                                    if (link.Relation == LinkRelation.Child)
                                    {
                                        if (!aIsTag)
                                        {
                                            link.Meaning = LinkMeaning.Normal;
                                            _log.Write(LogText.Create(Decode("[wKG\u0013", "\u0095\u00824Ê°äw") + string.Format("{0}", ((Entity)link).Id) + Decode("3mH\\G\u0016P!*<0\u000E\0N", "õH\u0088L\u0083") + string.Format("{0}", link.Meaning) + Decode("", "") + string.Format("{0}", link.Relation) + Decode("òÅ\u008F\u009C\u0094llscm\u0005C]_a'=v0\u000B\u0019\u0017YôïáàûËÞÂ\u0098Ë®¬\u00A0û\u008B\u009AÐ\u0099\u0091r-u;vHW\u0019\u001E\t%=1A\u0005\n\u0017\u0013íåõ¹×ÎÂÙ\u009C¡¯ñ«º\u0092Í\u0080\u0094#D~jrGA\u001A\u001B\u000B-\u0011m~", "a»yH\u0087\u0018ÃE=u3(\u0097") + string.Format("{0}", link.ThoughtIdA) + Decode("", "9ÖøÑh[") + string.Format("{0}", aIsTag) + Decode("´ÒÀë\u008A\u0097", "@¹ÄÕ£") + string.Format("{0}", link.ThoughtIdB) + Decode("¯ÿî\u0084ÿÓÞúç", "\n\u001FW\u000F®í-0Ö") + string.Format("{0}", bIsTag)), 182);
                                        }
                                        else
                                         if (!bIsTag)
                                        {
                                            link.Meaning = LinkMeaning.HasTag;
                                            _log.Write(LogText.Create(Decode("ìÎÀÞ\u009C", "Ú\u000F\u0015¡>(«fµ¤") + string.Format("{0}", ((Entity)link).Id) + Decode("\\ôãåð¿ËÈÕÕ«§·÷", "ÕãsO\u0004\u0093") + string.Format("{0}", link.Meaning) + Decode("/ws@\u000B@\\,&:<3\r\u0019\u0019\u0011\u000F¦", "") + string.Format("{0}", link.Relation) + Decode("", "w2£\u0089!") + string.Format("{0}", link.ThoughtIdA) + Decode("w7\u0016L'\u001Bæ²¯", "") + string.Format("{0}", aIsTag) + Decode("g\u00077\u001EYJ", "\u000C0\u008D}FñPñ¡") + string.Format("{0}", link.ThoughtIdB) + Decode("", "(Ñõ\u0006\u0090È") + string.Format("{0}", bIsTag)), 185);
                                        }
                                    }
                                    else
                                     if (link.Relation == LinkRelation.Parent)
                                    {
                                        // Parent mirrors Child: a non-Tag A gives HasTag, and a
                                        // Tag A with a non-Tag B gives Normal.
                                        if (!aIsTag)
                                        {
                                            link.Meaning = LinkMeaning.HasTag;
                                            _log.Write(LogText.Create(Decode("äÆØÖä", "~zËãÕ") + string.Format("{0}", ((Entity)link).Id) + Decode("", "Ø2¼_Â") + string.Format("{0}", link.Meaning) + Decode("", "È\\ì\u0085Ãe\u0088Aq") + string.Format("{0}", link.Relation) + Decode("·\u0082ÊßÙÐ\u00A0¯§©Á\u0087\u0081\u0093Ýj~3wNZJ\u0016I,$'>\u0008\u0013\u001DU\u0008ëëå¸öÕ\u008DÚÔ¶é±÷\u008A\u0084\u008BÝÚN`~|>HIRT(&(v*\r\u0007\u001EYââ®æù×\u008AÅ×\u009F\u008E¬§\u008F\u0083\u008EÞ×·bL.;", "¹+ëÊÔÇ3lQ·\u0092\u0016W\u0004") + string.Format("{0}", link.ThoughtIdA) + Decode("Yéô®ÁýÄ\u0090\u0091", "") + string.Format("{0}", aIsTag) + Decode("\u0002`Ru\u0004e", "\u000E´\u008EÐKyñÛ4â") + string.Format("{0}", link.ThoughtIdB) + Decode("\u0006DG\u001B\u0016(7m~", "") + string.Format("{0}", bIsTag)), 190);
                                        }
                                        else
                                         if (!bIsTag)
                                        {
                                            link.Meaning = LinkMeaning.Normal;
                                            _log.Write(LogText.Create(Decode("èÂÜÒà", "~Ã²¯°ú-¹U\r") + string.Format("{0}", ((Entity)link).Id) + Decode("", "\n\u000C\u000B2j¾ùøÈ\u0097") + string.Format("{0}", link.Meaning) + Decode("", "") + string.Format("{0}", link.Relation) + Decode("", "ëÉ]@8\u008B") + string.Format("{0}", link.ThoughtIdA) + Decode("Ûjy1L~A\u0017\u0014", "\u008A·\u0092'R") + string.Format("{0}", aIsTag) + Decode("á\u0081\u00AD\u0094çÄ", "") + string.Format("{0}", link.ThoughtIdB) + Decode("", "h©u5\u0015 \u0014") + string.Format("{0}", bIsTag)), 193);
                                        }
                                    }
                                    else
                                     if (link.Relation == LinkRelation.Jump)
                                    {
                                        // Jump without two Tags becomes Normal.
                                        link.Meaning = LinkMeaning.Normal;
                                        _log.Write(LogText.Create(Decode("\u000F#?3\u007F", "Á\u0088T¤w\u000BÓ") + string.Format("{0}", ((Entity)link).Id) + Decode("", "ËhVÆÛÇâæàÔâà") + string.Format("{0}", link.Meaning) + Decode("T\u001Aìí°åûÉÍÇÓ®¦¼¾´\u0094Ë", "u2|P!JÝå\u0016") + string.Format("{0}", link.Relation) + Decode("¢µÿÌÄßÝÜ²¾ô´\u008C\u008CÐ\u0098\u008C&`{iG\tD_Q0+;.\u0012H\u001B\u001E\u001Cð«ûê\u0080ÉÁÁ\u009C¢ê\u0085¹¸ÈÍ¸\u0092ma1uzGC]U%i'>2\tL\u0011\u001F¡ûêâ½ÐÄ\u0092÷¯µ£´°ÍÊ¸\u009CA=.", "B\u0017Ás/õ") + string.Format("{0}", link.ThoughtIdA) + Decode("{\u000B\u001AP#\u001Fâ¶³", "cHý±\r\u0094¹SY") + string.Format("{0}", aIsTag) + Decode("n\u001C>!PQ", "-7F£#NG\u0015¾") + string.Format("{0}", link.ThoughtIdB) + Decode(";KZ\u0010c_\"vs", "5\u001AøÒ\u0099µßÀkb") + string.Format("{0}", bIsTag)), 197);
                                    }
                                }
                                else
                                 if (!aIsTag && !bIsTag)
                                {
                                    link.Meaning = LinkMeaning.Normal;
                                    _log.Write(LogText.Create(Decode("", "") + string.Format("{0}", ((Entity)link).Id) + Decode("î¢µ\u0097\u0082Ñ\u0095ef`|rD\n", "\u0093ªR>Ë¸M0P\u000F") + string.Format("{0}", link.Meaning) + Decode("o73\0K\0\u001CìæúüóÍÙÙÑÏæ", "") + string.Format("{0}", link.Relation) + Decode("", "\u0095¢\u0095bî^") + string.Format("{0}", link.ThoughtIdA) + Decode("Ã\u0083\u0082ØTfi/<", "\u0088\rB\u000CØ") + string.Format("{0}", aIsTag) + Decode("Å¥\u0091¸8)", "ÍÈTú\u0002") + string.Format("{0}", link.ThoughtIdB) + Decode(")yd>qMT\0a", "") + string.Format("{0}", bIsTag)), 202);
                                }
                                // As in the TypeOf branch, every link reaching this point is
                                // saved.
                                saveLink = true;
                            }
                        }
                        else
                         if (link.Meaning == LinkMeaning.HasTag)
                        {
                            // For HasTag the kinds of both thoughts and the relation decide the
                            // outcome; these two flags only feed the log text.
                            bool aIsTag = thoughtA.Kind == ThoughtKind.Tag;
                            bool bIsTag = thoughtB.Kind == ThoughtKind.Tag;
                            // A Type thought A with a Tag thought B as Child under HasTag is not
                            // repaired; it is logged and Process ends by throwing, so none of the
                            // final steps run for this link.
                            if (thoughtA.Kind == ThoughtKind.Type && thoughtB.Kind == ThoughtKind.Tag && link.Relation == LinkRelation.Child)
                            {
                                _log.Write(LogText.Create(Decode("áÝÕ©é", "") + string.Format("{0}", ((Entity)link).Id) + Decode("\u0008X_I,k?<\u0001\t\u0007\u001B\u001B£", "Ô2ÕK7") + string.Format("{0}", link.Meaning) + Decode("Ì\u0092\u0094f)brrDXZU/;'?-D", "þc1Yu\u0097G\u001B\u001Bx´") + string.Format("{0}", link.Relation) + Decode("jm74\u000C\u0007\u0015\u0014\nö¬òº", "") + string.Format("{0}", thoughtA.Kind) + Decode("", "") + string.Format("{0}", thoughtB.Kind) + Decode("½ðÃÝÌ§¯ºõ«\u008A\u009E\u0099Øa'M}uON\u0011TV(&tvB\u001D\u0018\u001E\r¥ÿûõÔÄË\u0096Ó«¿ò»\u0085Ç\u009E\u009A\u008FwbpuE\t\u000E|X\u0002pq", "¡\u009C\u0011Nöm") + string.Format("{0}", link.ThoughtIdA) + Decode("0~m\u0005xR]{h", "çÓÖ}ÅàN") + string.Format("{0}", aIsTag) + Decode("¡ÁíÔ§\u0084", "©\u008CqÙ\u009CÆì") + string.Format("{0}", link.ThoughtIdB) + Decode("C\u0003\u0002X+çê®»", "ecÓÆ®\u0012}_Ýí¯") + string.Format("{0}", bIsTag)), 215);
                                throw new Exception(Decode("", "\u0017è\u0096äó") + string.Format("{0}", ((Entity)thoughtA).Id) + Decode("S¡áü¶ü\u0084ÿËÉ¥ç¯»¸Ã¾\u0099\u0097u`fa<a\n\u0019", "¼\"BYéVm;") + string.Format("{0}", ((Entity)thoughtB).Id) + Decode("", "*ÆÕyÚÎ¬ëScn*&Ft\u0092Ð\u0081W"));
                            }
                            // Once that case is ruled out, a Jump relation always turns HasTag
                            // into Normal, whatever the kinds.
                            if (link.Relation == LinkRelation.Jump)
                            {
                                _log.Write(LogText.Create(Decode("\u000E ><~", "-²H\u001Aæß") + string.Format("{0}", ((Entity)link).Id) + Decode("", "\u000FTð\\Æ§") + string.Format("{0}", link.Meaning) + Decode("", "\u009F[!|`°\u0087l") + string.Format("{0}", link.Relation) + Decode("", "%Mðò\u0008tq{@ã") + string.Format("{0}", thoughtA.Kind) + Decode("", "±Rqì\u0096") + string.Format("{0}", thoughtB.Kind) + Decode("\u0095è«¥¤¿·\u0092Í\u0083\u0092wb1y?lXYKb%995KL?\u0013ïã¯ûøÅÅÛ×§ç¹¼°\u008FÊ\u0093\u009D tka<WE\u0011vP4 57LI9\u0013?¿¬", "³ê`¶\u000C=4\u0086ÀÅ=") + string.Format("{0}", link.ThoughtIdA) + Decode("", "") + string.Format("{0}", aIsTag) + Decode("T2àËª·", "") + string.Format("{0}", link.ThoughtIdB) + Decode("?O^\u0014o#.jw", "¡\u008F Íd") + string.Format("{0}", bIsTag)), 220);
                                link.Meaning = LinkMeaning.Normal;
                                saveLink = true;
                            }
                            else
                             if (thoughtA.Kind != ThoughtKind.Tag)
                            {
                                // A isn't a Tag. A Normal A gives Normal; a Type A points B's type
                                // at A and picks InstanceOf for a Normal B or TypeOf for a Type B.
                                // Other kinds of A keep HasTag.
                                if (thoughtA.Kind == ThoughtKind.Normal)
                                {
                                    _log.Write(LogText.Create(Decode("\u0087»·\u008BÇ", "") + string.Format("{0}", ((Entity)link).Id) + Decode("¢þùãö\u0085ÁÖÛ¯¡¡±ý", "öÏ0\u008BÇ\u009AV") + string.Format("{0}", link.Meaning) + Decode("ï·³\u0080Ë\u0080\u009Cmi{\u007FrJXZP0g", "") + string.Format("{0}", link.Relation) + Decode("", "lì@,\u008EÄð³") + string.Format("{0}", thoughtB.Kind) + Decode("Ë¦\u0091n}h~i\u0004JA\u0019\u0003/'98MJ=\u0011\u0011í\u00ADùþÃÇÙÙÙå»º¶\u008DÈ\u008D\u0093Ývig:UG\u000FxR6&35NG'\u0011=¹ª", "%\u008E~¹\u0002") + string.Format("{0}", link.ThoughtIdA) + Decode("ê¸«ÿ²\u008C\u0093Á#", "ó¯²tés¨xØ") + string.Format("{0}", aIsTag) + Decode("¥ÅñØ\u009B\u0088", "\u001B\u00ADZb\u009Fï\u0084") + string.Format("{0}", link.ThoughtIdB) + Decode("", "A°/\u0085\u0095\\") + string.Format("{0}", bIsTag)), 228);
                                    link.Meaning = LinkMeaning.Normal;
                                }
                                else
                                 if (thoughtA.Kind == ThoughtKind.Type)
                                {
                                    if (thoughtB.Kind == ThoughtKind.Normal)
                                    {
                                        _log.Write(LogText.Create(Decode("jDZPb", "b\u0080Òp") + string.Format("{0}", ((Entity)link).Id) + Decode("", "\u0085\u0083Ó|½ü") + string.Format("{0}", link.Meaning) + Decode("e-=>A\u001A\n\u001A\u001Cðâý÷ÓÏÇÅ\u009C", "vòÀ\u001BQO\u000F") + string.Format("{0}", link.Relation) + Decode("º½ÇÄÜ×¥¤º¦ü\u0082Ê¥\u0081pb.AtL_VPKf,'{2\u0008\u0002\u0012\u0010ñ¬çõ\u0081É\u008FøÒ¶¦³µÀ³\u0086\u009A\u0089ccf9AT\u000EvT*&5v\u007F*\u0004\u001A\u0010¢äõöðÌÂÔ\u009A¶¡£ºý\u0086\u008EÒ\u008Ad|/br\u0004b\\J4& 69,\u000C_X6âÌ®»", "YäýZ\u008C¯Æ*#?<aÊcë") + string.Format("{0}", link.ThoughtIdA) + Decode("»ËÚ\u0090ãß¢öó", "") + string.Format("{0}", aIsTag) + Decode("¤ÂðÛ\u009A\u0087", "-£\u000E¥·õ\u0089") + string.Format("{0}", link.ThoughtIdB) + Decode("\u0010^Me\u00182=[H", "Dr¡×ÖòÈÐNÓ0¶\u00122x·") + string.Format("{0}", bIsTag)), 233);
                                        link.Meaning = LinkMeaning.InstanceOf;
                                        // B's TypeId is pointed at A so it matches the new
                                        // InstanceOf meaning, the same relation the
                                        // type-consistency check earlier in Process tests for.
                                        thoughtB.TypeId = new Guid?(((Entity)thoughtA).Id);
                                    }
                                    else
                                     if (thoughtB.Kind == ThoughtKind.Type)
                                    {
                                        _log.Write(LogText.Create(Decode("ýÑÑ\u00ADí", "") + string.Format("{0}", ((Entity)link).Id) + Decode(" pgat\u0003GTYQ/#3{", "ûu4Z?\u007F") + string.Format("{0}", link.Meaning) + Decode("", "NÒc¨'}îÙ\u0095ï") + string.Format("{0}", link.Relation) + Decode("ni380\u000B\t\u0010\u000Eò¨î¶ÉÝÛ×\u0099\u0094¯¡\u00A0»\u008B\u009EÑ\u0099s'^tnFDE\u0018K)m5{6\u0010\0\u0012^ÑäüïÆÀÛ\u0096Ü·ë\u0091±\u0089\u008B\u008AÛÜHb|r\0JKTR*$6x(\u000F\u0001\u0018[àì°äûÑ\u008CÇÕá\u009C¶¦¸«\u008DÜÙHlN,=", "]¡Þd)") + string.Format("{0}", link.ThoughtIdA) + Decode("", "È\u009FìO") + string.Format("{0}", aIsTag) + Decode("i\u00195\u001C_L", "Õ¬\u001D©zRI") + string.Format("{0}", link.ThoughtIdB) + Decode("\u001C*9q\u000C>\u0001WT", "") + string.Format("{0}", bIsTag)), 238);
                                        link.Meaning = LinkMeaning.TypeOf;
                                        // As with InstanceOf, B's TypeId is set to A to match the
                                        // TypeOf meaning.
                                        thoughtB.TypeId = new Guid?(((Entity)thoughtA).Id);
                                    }
                                }
                                // Set for every link whose A isn't a Tag, including cases where
                                // the meaning stayed HasTag.
                                saveLink = true;
                            }
                            else
                             if (thoughtB.Kind == ThoughtKind.Tag)
                            {
                                // Both ends are Tags, so HasTag becomes SubTagOf. When A is a Tag
                                // and B isn't, nothing changes and the link isn't saved.
                                _log.Write(LogText.Create(Decode("YuMA\u0011", "æF\u008A]µTÇË\u0010") + string.Format("{0}", ((Entity)link).Id) + Decode("", "") + string.Format("{0}", link.Meaning) + Decode("", "") + string.Format("{0}", link.Relation) + Decode("\u0090ã©¾¶±\u0083\u008E\u0080\u0088#k1L~A\r`S-<7?*E\r\0ZÑéýóóÐ\u008BÆÖà¦î\u0081½\u0084Ê¥\u0090ori}h\u0003KB\u0018|.$8?LI<\u001E\u0010î¬þÿÀÆÆØÚä¼»µ\u008CÇ\u008C\u0090Üwnf9TH\u000EfI!\u001E0?\u0010\0CT2æÈª·", "©øm¬¢¾£ª") + string.Format("{0}", link.ThoughtIdA) + Decode("", "") + string.Format("{0}", aIsTag) + Decode("O?\u001FÆ±²", "KÈjð\u0098äÝ\u001AA") + string.Format("{0}", link.ThoughtIdB) + Decode("", "°\u0001Skpf\n\u001Ap") + string.Format("{0}", bIsTag)), 249);
                                link.Meaning = LinkMeaning.SubTagOf;
                                saveLink = true;
                            }
                        }
                    }
                }
            }
            // Deletion is checked first and returns early, so a link marked for deletion is never
            // saved or treated as merged.
            if (deleteLink)
            {
                context.Repository.Delete<Link>(link);
                // The tombstone is built from the link object passed to Process, because deletion
                // is always decided before the reload step.
                Tombstone tombstone = Tombstone.FromEntity(link);
                context.Repository.Insert<Tombstone>(tombstone);
                context.Messages.Add(ProcessingMessage.Create(Decode("kWI%\u0002<-\u0005\0\u001C\u001C\u0008ú¤ÝññÍûÕ×«\u00AD¹£§¡\u0089\u0080\u0099p``cwJB", "\t\u0087ÁÜv&æ¿+rõÕ"), 0, false));
                return;
            }
            if (saveLink)
            {
                // The saved object is the reloaded copy, so whatever meaning the repair step set
                // is what gets stored; afterwards the link change is committed and both endpoint
                // thoughts are reported as changed.
                context.Repository.Save<Link>(link, true, true, false);
                context.Changes.NotifyLinksChanged(new Guid[] {((Entity)link).Id});
                context.Changes.Commit();
                context.Changes.Refresh();
                context.Changes.NotifyThoughtsChanged(new Guid[] {link.ThoughtIdA, link.ThoughtIdB});
                context.Messages.Add(ProcessingMessage.Create(Decode(">àüîßóÐÎÕË©³·û\u0090\u008A\u0084\u009Aµef`|rD|PTV\"$ \"&\u000C\u0003\u0014\u000CìüçóÎÆ", ""), 0, false));
                return;
            }
            // A merged link is deleted and tombstoned like a deleted one and is also reported
            // through NotifyLinksRemoved.
            if (mergedLink)
            {
                context.Repository.Delete<Link>(link);
                Tombstone tombstone = Tombstone.FromEntity(link);
                context.Repository.Insert<Tombstone>(tombstone);
                context.Changes.NotifyLinksRemoved(new Guid[] {((Entity)link).Id});
                context.Messages.Add(ProcessingMessage.Create(Decode("_C]Q~P1)4(\u0008\u001C\u0016X1íåùÔÅÕÉÐø¦¹²ª¶\u0096\u0099\u009D\u0094m", "\u00AD´NjK\u00A0\u001F¸A½ñ(I"), 0, false));
            }
        }
        /// <summary>
        /// Static logger shared by all instances; its name is itself a scrambled literal, so Decode
        /// runs when the type's static fields are initialized.
        /// </summary>
        private static readonly ILogger _log = LogManager.GetLogger(Decode("§\u0092gKbvwK\u0002pU3-a\u0012<\u0010\n;\u0017ôâéçõ×Ó\u009FìÞµ¦§õ®\u0080\u009E\u009C¨ga}\u007FK]Is_1-\u001A4\u0015\r\u0008\u0004\u0014ðòÆøÓÌ", "Rò\u0081-¢á"));
    }
}
