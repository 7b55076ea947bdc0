/*
 * Checks a changed link of kind Normal and repairs it or removes it, inside the lock that the
 * caller passes in through ALock. Changed runs up to four checks in order: links from a thought to
 * itself, links whose endpoint thoughts cannot both be loaded or whose type reference disagrees,
 * duplicate links between the same two thoughts, and a step that rewrites the link's meaning to
 * match the kinds of its endpoints. Each check sets one of three local flags, and a later check
 * runs only while the earlier flags are clear. The flags then choose one outcome: delete the link
 * and record it as deleted, save the changed meaning and publish change notices, or delete the
 * duplicate. Log text and sync message text are built at run time by the private Decrypt helper.
 */
namespace WelreLio.Client.Data
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using WelreLio.Common.Logging;
    using WelreLio.Model;
    using WelreLio.Model.Entities;


    /// <summary>
    /// Handles links for the RecursiveStorage base through the Changed override. It keeps no state
    /// of its own between calls, apart from the two injected services and the static logger.
    /// </summary>
    internal sealed class Storage : RecursiveStorage<Link>
    {
        /// <summary>
        /// Used only when a duplicate link is found, to resolve a fresh IHandleCache for that one
        /// call.
        /// </summary>
        private readonly IDependencyResolver _host;
        /// <summary>
        /// Receives the duplicate-link question. No other check in Changed calls it.
        /// </summary>
        private readonly IQuestionHandler _questionHandler;

        /// <summary>
        /// Stores both services as given, without null checks. A null host fails only later, at the
        /// first duplicate link.
        /// </summary>
        public Storage(IQuestionHandler questionHandler, IDependencyResolver host)
        {
            _host = host;
            _questionHandler = questionHandler;
        }

        /// <summary>
        /// Only links of kind Normal are examined. For any other kind all three flags stay false
        /// and the method returns without touching the database. When a flag is set, found1 means
        /// delete as invalid, adjusted means save the new meaning, and found2 means delete as a
        /// duplicate. The final checks are tried in that order, so found1 wins over the others.
        /// adjusted and found2 can never both be true, because the step that rewrites the meaning
        /// runs only while found2 is false.
        /// </summary>
        public override void Changed(ALock locked, Link link)
        {
            var found1 = false;
            var adjusted = false;
            var found2 = false;
            if (link.Kind == LinkKind.Normal)
            {
                // A link whose two ends are the same thought is always treated as invalid. found1
                // is still false at this point, so only the id comparison decides.
                if (!found1 && link.ThoughtIdA == link.ThoughtIdB)
                {
                    found1 = true;
                    Logger.Log(LogMessage.Format(
                        Decrypt("¡\u009D\u0095h*", "\u0099Ò\rt") + link.Id +
                        Decrypt("Zöáûþ½ÉÎÓ×©©©õ", "»\u0015ãÅ°\\íå\u00A0Ü") + link.Meaning +
                        Decrypt("Ä\u0088\u009D\u0097omlbn\u0004_ZV5 &!|", "") + link.ThoughtIdA +
                        Decrypt("U\u0008ìªøììÃÁÒ\u0095â\u0080¤÷©\u008C\u0080\u009FÚ`l0s{IIG_%f", ""),
                        Array.Empty<object>()), 40);
                    // The thought is notified at once because the link deletion at the end of the
                    // method sends no link notice of its own.
                    locked.Changes.ThoughtsChanged(new[] { link.ThoughtIdA });
                }

                if (!found1)
                {
                    // The set holds two distinct ids here, since a self-link has already set
                    // found1. The lookup result can therefore be compared with a count of two.
                    var allThoughts = new HashSet<Guid>();
                    allThoughts.Add(link.ThoughtIdA);
                    allThoughts.Add(link.ThoughtIdB);
                    var relations = locked.Database.GetThoughts(allThoughts, true);
                    // canSwap and canAdd record whether thought A and thought B came back from the
                    // lookup. They are used below and are written into the log text.
                    var canSwap = relations.Any(a => a.Id == link.ThoughtIdA);
                    var canAdd = relations.Any(a => a.Id == link.ThoughtIdB);
                    Thought found3;
                    // If the lookup does not return exactly two thoughts, the link is deleted. The
                    // exceptions are links whose meaning is System or HasEvent, which are kept and
                    // go on to the duplicate check. For example, if A is missing but B is present,
                    // Count is 1 and a TypeOf link is deleted.
                    if (relations.Count != 2 && link.Meaning != LinkMeaning.System &&
                        link.Meaning != LinkMeaning.HasEvent)
                    {
                        found1 = true;
                        Logger.Log(LogMessage.Format(
                            Decrypt("°mey9", "Ëx\u000Eªpìß") + link.Id +
                            Decrypt("'y|hK\n\\]^($:<B", "ªã'Q±Ö1") + link.Meaning +
                            Decrypt("", "") + link.ThoughtIdA +
                            Decrypt("<FRXKK5wt", "") + canSwap +
                            Decrypt("W7çÎ©º", "8hÅ\u0011W²i\u0001\u000C(") + link.ThoughtIdB +
                            Decrypt("¹ÅßÇÆÈ°ðñ", "\"\u0095§:O") + canAdd,
                            Array.Empty<object>()), 60);
                        // Before such a TypeOf link is dropped, thought B may still hold thought A
                        // as its TypeId. That reference is cleared so B does not point at a type
                        // that failed to load.
                        if (link.Meaning == LinkMeaning.TypeOf && canAdd)
                        {
                            found3 = relations.Single(a => a.Id == link.ThoughtIdB);
                            if (found3.TypeId == link.ThoughtIdA)
                            {
                                Logger.Log(LogMessage.Format(
                                    Decrypt("øÛÕ´¯§¢ý", "hm!µH´\u008E.") + link.ThoughtIdA +
                                    Decrypt("äã", "§Ï\u009B±weµ") + found3.Name +
                                    Decrypt("\u0008\u0008GWYd*<y\t\t\u0018\u0014\u0010êî±ëêÖÈÆÏ»¹µ÷", "") + link.ThoughtIdA +
                                    Decrypt("", "ïJÓ\u0099ckj\u0002ËXã"),
                                    Array.Empty<object>()), 66);
                                found3.TypeId = null;
                                locked.Database.Update<Thought>(found3, true, false);
                                locked.Changes.ThoughtsChanged(new[] { found3.Id });
                                // This commit happens inside the branch, before the link itself is
                                // deleted at the end of the method. The thought's change is
                                // therefore committed separately from the link deletion.
                                locked.Changes.Commit();
                            }
                        }
                    }
                    else if (relations.Count == 2)
                    {
                        // With both thoughts present, a TypeOf or InstanceOf link must agree with
                        // B's TypeId. For example, if B.TypeId is null or names a third thought,
                        // the link is marked for deletion. If it equals A, the link passes to the
                        // duplicate check.
                        if (
                                (link.Meaning == LinkMeaning.TypeOf || link.Meaning == LinkMeaning.InstanceOf) &&
                                canSwap &&
                                canAdd
                                )
                        {
                            found3 = relations.Single(a => a.Id == link.ThoughtIdB);
                            if (found3.TypeId != link.ThoughtIdA)
                            {
                                found1 = true;
                                Logger.Log(LogMessage.Format(
                                    Decrypt("ýÑÑ\u00ADí", "") + link.Id +
                                    Decrypt("", "¥\u0003·x\u0080(ç´|5öU\u0084Ùí") + link.Meaning +
                                    Decrypt("c)>61\u0003\u000E\0\u0008¢è°ÃöÊÙÔÒµè»¹ý\u0085Ë¦\u0080qm/thP\u000BFQ%g\u001A,,\u0006J8\u001C_ââñè\u0082ÇßÃ\u009E¨\u00AD§¹\u0089ÆÏ¿\u0089%{zvM\u0008MS\u001D .><\u0014\u0002\n[\\×óáýÖÂï\u008E\u009B", "\tçº\u0097\u008BS") + found3.TypeId +
                                    Decrypt("×\u009Aihg;LFD\u0017S$802A!\u000B7G¤", "\t£\u00129ê¸\u001A") + link.ThoughtIdA,
                                    Array.Empty<object>()), 78);
                            }
                        }
                    }
                }

                if (!found1)
                {
                    // All links between the two thoughts are loaded. Links already marked deleted
                    // are removed from the list, so a link that was deleted earlier does not count
                    // as a duplicate.
                    var links = locked.Database.GetLinks(link.ThoughtIdA, link.ThoughtIdB);
                    links.RemoveAll(a => locked.Database.IsDeleted<Link>(a.Id));
                    // The list includes the changed link itself. A count of two or more therefore
                    // means at least one other live link joins the same pair.
                    if (links.Count > 1)
                    {
                        // idValue is the first id in the list that differs from the changed link's
                        // id. It is the id shown to the user as the other copy.
                        var idValue = links.Select(a => a.Id).ToList().FirstOrDefault(id => id != link.Id);
                        Logger.Log(LogMessage.Format(
                            Decrypt("»\u0081\u0092%ca:LG]S\u001D(\"<2\u0013G\u000B\r\u0015ðþ±úúÒÚÑÞ¬é¤¿±\u0090\u008B\u009B\u008EC30", "") + link.ThoughtIdA +
                            Decrypt("", "") + link.ThoughtIdB +
                            Decrypt("ng\u0002<2\u0008PQ", "p\u0090]á}\u0081?C^ÓÔ?<") + link.Id +
                            Decrypt("", "") + idValue +
                            Decrypt("R", "NìJö(Ã\u0096N|"),
                            Array.Empty<object>()), 91);
                        // The cache is opened on the lock's connection before the question is
                        // asked, because the name callback passed to AskDuplicateLink reads names
                        // from it. It is destroyed as soon as the call returns, so the callback
                        // must not be kept for later use.
                        IHandleCache handleCache = _host.Resolve<IHandleCache>();
                        handleCache.Open(locked.Connection, null, false);
                        _questionHandler.AskDuplicateLink(locked.BrainId, link.Id, idValue, false, id => handleCache.GetName(id));
                        handleCache.Destroy(false);
                        // found2 is set no matter what AskDuplicateLink does. The changed link is
                        // deleted at the end without waiting for any answer.
                        found2 = true;
                    }
                }

                if (!found1 && !found2)
                {
                    // The link is reloaded from the database and replaces the parameter. Every
                    // meaning change below is made to the stored copy and saved with it. Both ids
                    // are read again because the stored values are the ones that count.
                    link = locked.Database.GetById<Link>(link.Id);
                    HashSet<Guid> allThoughts = new HashSet<Guid>();
                    allThoughts.Add(link.ThoughtIdA);
                    allThoughts.Add(link.ThoughtIdB);
                    var relations = locked.Database.GetThoughts(allThoughts, true);
                    var relationA = relations.FirstOrDefault(a => a.Id == link.ThoughtIdA);
                    var relationB = relations.FirstOrDefault(a => a.Id == link.ThoughtIdB);
                    // If either endpoint is missing after the reload, nothing is adjusted. This
                    // can happen for System or HasEvent links that passed the earlier check.
                    if (relationA != null && relationB != null)
                    {
                        if (link.Meaning == LinkMeaning.TypeOf)
                        {
                            // For TypeOf, both itemType flags test for the Type kind. In the
                            // SubTagOf and HasTag branches below, the same names test for the Tag
                            // kind.
                            var itemTypeA = relationA.Kind == ThoughtKind.Type;
                            var itemTypeB = relationB.Kind == ThoughtKind.Type;
                            // Because && binds tighter than ||, this reads (relation is neither
                            // Parent nor Child) or A is not a Type or B is not a Type. The only
                            // TypeOf link left alone is a Parent or Child link between two Type
                            // thoughts. For example, Type to Type with Child skips the block and
                            // adjusted stays false.
                            if (link.Relation != LinkRelation.Parent && link.Relation != LinkRelation.Child || !itemTypeA || !itemTypeB)
                            {
                                // Two Type thoughts joined by a Jump relation cannot form a type
                                // hierarchy, so the link becomes Normal.
                                if (itemTypeA && itemTypeB && link.Relation == LinkRelation.Jump)
                                {
                                    link.Meaning = LinkMeaning.Normal;

                                    Logger.Log(LogMessage.Format(
                                        Decrypt("øÒ¬¢ð", "") + link.Id +
                                        Decrypt("b>9#6E\u0001\u0016\u001Bïááñ½", "ó^Ì#Wy\u0006") + link.Meaning +
                                        Decrypt("", "¹±\u0083¾}\u0097") + link.Relation +
                                        Decrypt("\u007F\u0005\u0002\u001A\u0015çêää¾ÑÛÜ\u009A\u0095±¿³®ÊË¾\u0090oc/{xEE[W'g9<0\u000FJ\u0013\u001D_õèà»ÖÆ\u0090ùÑ·¡²¶Ï", "è\u001Aùbç6Àm¡\u000E"),
                                        Array.Empty<object>()), 126);
                                }
                                else if (!(itemTypeA && itemTypeB))
                                {
                                    // With a Child relation, a non-Type thought A makes the link
                                    // Normal. If A is a Type and only B is not, the link becomes
                                    // InstanceOf.
                                    if (link.Relation == LinkRelation.Child)
                                    {
                                        if (!itemTypeA)
                                        {
                                            link.Meaning = LinkMeaning.Normal;
                                            Logger.Log(LogMessage.Format(
                                                Decrypt("\u0084¦¸¶Ä", "") + link.Id +
                                                Decrypt("", "+ùr¼í\u0098jZ\u0098Ýí") + link.Meaning +
                                                Decrypt("?GCP\u001B0,<6*\u000C\u0003\u001D\téáÿ¶", "¡#É\u0090\u009DX") + link.Relation +
                                                Decrypt("êí·´\u008C\u0087\u0095\u0094\u008Au-{uG\t_E\u001E(#!?A\u001C\u0007\u0019\u0008ããæê\u0080ÓÆÔÈã£¢ø±\u0089\u0099Ô\u009A#^hhz\u0008\rxR,\"p:;\u0004\u0002\u001A\u0014æ¨øÿñÈ\u008BÐÜà´«¡ü\u0097\u0085Ñ¶ouctp\r\nx\\~|m", "><iâ[4¨\u0002\u0081^") + link.ThoughtIdA +
                                                Decrypt("~\u000C\u001FS.øøê¬½", "") + itemTypeA +
                                                Decrypt("ªØúÝ\u009C\u008D", "g\u001B4ÓÜcé7r©gé\u001C") + link.ThoughtIdB +
                                                Decrypt("", "ÔS$w×âêÐ\rÍé") + itemTypeB,
                                                Array.Empty<object>()), 132);
                                        }
                                        else if (!itemTypeB)
                                        {
                                            link.Meaning = LinkMeaning.InstanceOf;
                                            Logger.Log(LogMessage.Format(
                                                Decrypt("ÙõÍÁ\u0091", "") + link.Id +
                                                Decrypt("", "×;\u000C\u0013%&/\u0094\u008D²h×T") + link.Meaning +
                                                Decrypt("î´²\u0087Ê\u0083\u009Dlfz|sMYYQOf", "") + link.Relation +
                                                Decrypt("\u0014\u001F%\":5\u0007\n\u0004\u0004^êâöºÎÚ\u008FÛÒ¶®ò\u00AD\u0088\u0088\u009B\u0092\u0094px2mHFZ\u0015U0j?7+F\u000CT/ûùõ¹¾éÅÝÑá¥ª·³\u008D\u0085\u0095Ùvacz=FN\u0012J%3n!3C#\u001F\u000B\u000Bçã÷þíÏ\u009E\u0097÷¡\u008Déú", "\u009Cöë¸âzF+rZÃ\u0080") + link.ThoughtIdA +
                                                Decrypt("", "¿µ@/4") + itemTypeA +
                                                Decrypt("Ä¢\u0090»;(", "") + link.ThoughtIdB +
                                                Decrypt("", "u\u009C@÷îµP\u0099>Å") + itemTypeB,
                                                Array.Empty<object>()), 135);
                                        }
                                    }
                                    else if (link.Relation == LinkRelation.Parent)
                                    {
                                        // Parent mirrors the Child case. For example, A Normal and
                                        // B Type gives InstanceOf, while A Type and B Normal, or
                                        // neither a Type, gives Normal.
                                        if (!itemTypeA && itemTypeB)
                                        {
                                            link.Meaning = LinkMeaning.InstanceOf;
                                            Logger.Log(LogMessage.Format(
                                                Decrypt("`ZT*h", "bú*¤î¡") + link.Id +
                                                Decrypt("v*\r\u001F\u001AYíâïûõÍÍ\u0091", "") + link.Meaning +
                                                Decrypt("è®¸¹Ä\u0099\u0097\u0095`|fysWC[I`", "\u0096möÍTt") + link.Relation +
                                                Decrypt("/*rwqHHWO1i?9;E\u0003\u0001Zìçýó½ÐÃÝÌ§¯º¦ü\u0097\u0082\u0090\u008C n}5rL^\u0011Y\u001F\u00124$>LI<\u001E\u0010î¬þÿÀÆÆØÚä¼»µ\u008CÇ\u008C\u0090Üwnf9TH\u000E|R0>06<\u0003\"\u0012U¢ÀôÖ¤\u0085", "õ_äÈ\u001E") + link.ThoughtIdA +
                                                Decrypt("°þí\u0085øÊÊ¤òï", "è\tQM«î\u0089K\u0001±²-¬") + itemTypeA +
                                                Decrypt("\u0086äÖùøé", "y,¼D\u00A0Ý") + link.ThoughtIdB +
                                                Decrypt("", "\u001C;<\u0017") + itemTypeB,
                                                Array.Empty<object>()), 140);
                                        }
                                        else if (!itemTypeB)
                                        {
                                            link.Meaning = LinkMeaning.Normal;
                                            Logger.Log(LogMessage.Format(
                                                Decrypt("·jdz8", "") + link.Id +
                                                Decrypt("â¾¹£¶Å\u0081\u0096\u009Bl`~p>", "\u009A\u000BÆV¤ûºX") + link.Meaning +
                                                Decrypt("", "Ùâ\u009FÆ©Ð\u0081\u0084Ú¨Ýz!") + link.Relation +
                                                Decrypt("", "tÙ\u0006õë%ç") + link.ThoughtIdA +
                                                Decrypt("", "\u00851x7v^<\u009AeÐ") + itemTypeA +
                                                Decrypt("3SCj\u0015\u0016", "\u000B\rb\u0098&[\u00150I*²\u008F«$\u0088\u000B°") + link.ThoughtIdB +
                                                Decrypt("", "«³\u007FóÃ") + itemTypeB,
                                                Array.Empty<object>()), 143);
                                        }
                                    }
                                    else if (link.Relation == LinkRelation.Jump)
                                    {
                                        // Any Jump link where not both ends are Types becomes
                                        // Normal, whatever the kinds of its ends are.
                                        link.Meaning = LinkMeaning.Normal;
                                        Logger.Log(LogMessage.Format(
                                            Decrypt("Åùùõ\u0085", "\u001Bqz\u0082Ç|d'\u008Fö¨\u0013e") + link.Id +
                                            Decrypt("", "") + link.Meaning +
                                            Decrypt("Ì\u0092\u0094f)brrDXZU/;'?-D", "qÀ¿ú_\u0085lò<\u0085X") + link.Relation +
                                            Decrypt("\u009A\u009D§¤¼·\u0085\u0084\u009A\u0086Ükew9OU\u000EXS1/q,7\t\u0018\u0013\u0013öú°ãöÄØ\u0093Ó²è¡¹©Ä\u008AÒ\u00ADxxj8=hB\\R`*+42\n\u0004\u0016X\u0008ïáø»ÀÌ\u0090ÄÛ±ì§µÁ¦\u0080\u0084\u0090d`=:hLn\u000C\u001D", "SA\t\u0019iÌ|mj") + link.ThoughtIdA +
                                            Decrypt("6tW\u000Bf@0\"tu", "") + itemTypeA +
                                            Decrypt("×·dO.;", "&ù}ZÕè\u0094µ") + link.ThoughtIdB +
                                            Decrypt("î¼¯Ã¾\u0088\u0088e=.", "\nT\u000Cd\u00AD\u0087&GF+") + itemTypeB,
                                            Array.Empty<object>()), 147);
                                    }
                                }

                                // adjusted is set for every case that enters the block, even when
                                // no branch changed the meaning. One example is two Types with a
                                // relation other than Parent, Child or Jump, which is saved
                                // unchanged.
                                adjusted = true;
                            }
                        }
                        else if (link.Meaning == LinkMeaning.SubTagOf)
                        {
                            // This check mirrors the TypeOf case, with the Tag kind in place of
                            // Type and HasTag in place of InstanceOf. A SubTagOf link is left
                            // alone only when it is Parent or Child between two Tag thoughts.
                            var itemTypeA = relationA.Kind == ThoughtKind.Tag;
                            var itemTypeB = relationB.Kind == ThoughtKind.Tag;
                            if (link.Relation != LinkRelation.Parent && link.Relation != LinkRelation.Child || !itemTypeA || !itemTypeB)
                            {
                                if (itemTypeA && itemTypeB && link.Relation == LinkRelation.Jump)
                                {
                                    link.Meaning = LinkMeaning.Normal;
                                    Logger.Log(LogMessage.Format(
                                        Decrypt("QMEY\u0019", "kÆóö{") + link.Id +
                                        Decrypt("Ô\u008Cj~y8rCLZR,.p", "Ú\u0088k&¼K0»\u0088c") + link.Meaning +
                                        Decrypt("", "") + link.Relation +
                                        Decrypt("g-:2\r\u000F\u0012\u000C\u000C¦ùãô\u0082ýÑÐÍëì\u009F³\u008F\u0083Ï\u009B\u0098dbztF\u0008X_Q(k0<@\u0014\u000B\u0001\\÷å±ÖðÔÀÕ×ì", ""),
                                        Array.Empty<object>()), 166);
                                }
                                else if (!(itemTypeA && itemTypeB))
                                {
                                    // With a Child relation, a non-Tag A makes the link Normal. A
                                    // Tag A with a non-Tag B makes it HasTag.
                                    if (link.Relation == LinkRelation.Child)
                                    {
                                        if (!itemTypeA)
                                        {
                                            link.Meaning = LinkMeaning.Normal;
                                            Logger.Log(LogMessage.Format(
                                                Decrypt("6èæä¶", "") + link.Id +
                                                Decrypt("^òåçò\u0081ÅÊ×Ó\u00AD¥µù", "\u0099ûÉ\u001Fª5ù§") + link.Meaning +
                                                Decrypt("", "¿cFÇ©ô½P943\u0099\u009B") + link.Relation +
                                                Decrypt("ìç\u00ADº²\u008D\u008F\u0092\u008Cs'a{y\u0003EC\u0018R)?1{\u0016\u0001\u001F\u0002\u0019íøàºÕÀÎÂ\u009D\u00AD¸ò·\u008F\u0093Î\u0094ÜPju7\0kG[Wc'491\u000F\u0003\u0013[õàüû¾ÇÉ\u0093É¤¼ï¢²Ä¥\u009D\u008Blic8=mOs\u0003`", "¢Ö\u00143ÙÃ¯ÕFP") + link.ThoughtIdA +
                                                Decrypt("\nXK\u001F\u0012,3aB", "«ÁÞÝVë\u0002²\u0085(`") + itemTypeA +
                                                Decrypt("Ö´gN):", "×J/¥§%ð\u008BWKÊ\u001A\u0093p") + link.ThoughtIdB +
                                                Decrypt("j8+\u007F2\u000C\u0013A¢", "óûrçïHÜ5]ð²!\u0090") + itemTypeB,
                                                Array.Empty<object>()), 172);
                                        }
                                        else if (!itemTypeB)
                                        {
                                            link.Meaning = LinkMeaning.HasTag;
                                            Logger.Log(LogMessage.Format(
                                                Decrypt("Äæøö\u0084", "\u001E~È#«ºY\u0004") + link.Id +
                                                Decrypt("i'>*\rL\u001E\u001Fàææøú\u0084", "W¯PñW\t¢®\u001B4-") + link.Meaning +
                                                Decrypt("", "") + link.Relation +
                                                Decrypt("¹¼ÀÅßÖÚ¥¹§û\u008D\u0087\u0095×\u0091t-ytPL\u0010CV*942\u0015\u001BO\u0002\u0015åÿ²ðÓ\u0087ÀÚÈã«ñ\u008C¾\u0081ÃÔ·jdz8rCLZR,.p 7\t\0S\u0018ä¨üóé\u0084ßÝ\u0099\u0088¦½\u0081½\u0084ÄÑ±dF45", "") + link.ThoughtIdA +
                                                Decrypt("\u0013S2h\u001B7:^K", "a½z\u0099") + itemTypeA +
                                                Decrypt("¨Æôß\u009E\u008B", "?\u000B\u000B3\u0096ýË,Ññ\u000B") + link.ThoughtIdB +
                                                Decrypt("n</C>\u0010\u001FE¦", "") + itemTypeB,
                                                Array.Empty<object>()), 175);
                                        }
                                    }
                                    else if (link.Relation == LinkRelation.Parent)
                                    {
                                        // With a Parent relation, a non-Tag A and a Tag B gives
                                        // HasTag. Otherwise, a non-Tag B gives Normal.
                                        if (!itemTypeA && itemTypeB)
                                        {
                                            link.Meaning = LinkMeaning.HasTag;
                                            Logger.Log(LogMessage.Format(
                                                Decrypt("»\u0097hf4", "Ñ\u0010¥pª\u00A0") + link.Id +
                                                Decrypt("_ñäàó\u0082ÄÕÖÐ¬¢´ú", "") + link.Meaning +
                                                Decrypt("N\u0014\u0012çªãýóÇÙÝÔ¬º¸¾®Å", "Ë?\u0095ÍöÒ") + link.Relation +
                                                Decrypt("il05\u000F\u0006\n\u0015\t÷«ý÷Å\u0087ÁÇ\u009C®¥£½ÿ\u0092\u0085\u009B\u008Edbek?REUOb #w0\n\u0018S\u001B¡Üîñ³\u0084çÛ×«ç£°½\u008D\u0083\u009F\u009F pgyp\u0003HT\u0018L#9t/\rI8\u0016\rÑíô´\u0081áË÷\u0087ä", "") + link.ThoughtIdA +
                                                Decrypt("", "sË:¼-Å\u009A\u0098\u0010°?Lww") + itemTypeA +
                                                Decrypt("§Ç÷Þ\u0099\u008A", "") + link.ThoughtIdB +
                                                Decrypt("Ùh{/B|C\u0011\u0012", "") + itemTypeB,
                                                Array.Empty<object>()), 180);
                                        }
                                        else if (!itemTypeB)
                                        {
                                            link.Meaning = LinkMeaning.Normal;
                                            Logger.Log(LogMessage.Format(
                                                Decrypt("", "ç(Ö\u0083¦ðÖ7±Æ") + link.Id +
                                                Decrypt("", "_iv\u0014©\u0011.N") + link.Meaning +
                                                Decrypt("", "(\u0083\u008D^y") + link.Relation +
                                                Decrypt("-(lysJNQM3g!;9C\u0005\u0003X\u0012éÿñ»ÖÁßÂÙ\u00AD¸\u00A0ú\u0095\u0080\u008E\u0082Ýl\u007F3tN\\\u000FW\u001D\u0010*5w@+\u0007\u001B\u0017£çôùñÏÃÓ\u009Bµ\u00A0¼»þ\u0087\u0089Ó\u0089g}0cq\u0005b\\H,)#x}-\u000F3C\u00A0", "Þ¾\u0008[ncVôØ.£") + link.ThoughtIdA +
                                                Decrypt("f$'{6\u0008\u0017M^", "") + itemTypeA +
                                                Decrypt("0^|g\u0016\u0013", "") + link.ThoughtIdB +
                                                Decrypt("A\u0001\u001CV)åì¨¹", "®É÷ð\u000CXF2\u001C\u0007") + itemTypeB,
                                                Array.Empty<object>()), 183);
                                        }
                                    }
                                    else if (link.Relation == LinkRelation.Jump)
                                    {
                                        // A Jump SubTagOf link where not both ends are Tags always
                                        // becomes Normal.
                                        link.Meaning = LinkMeaning.Normal;
                                        Logger.Log(LogMessage.Format(
                                            Decrypt("UIIE\u0015", "#4iXþõ[") + link.Id +
                                            Decrypt("", "\u000CúH]\u000B\u000Bö?1àÌ") + link.Meaning +
                                            Decrypt("^äâ÷ºÓÍÃ×É\u00AD¤¼ª\u0088\u008E\u009EÕ", "^Ç)/") + link.Relation +
                                            Decrypt("", "") + link.ThoughtIdA +
                                            Decrypt("6tW\u000BfX'}n", "") + itemTypeA +
                                            Decrypt("û«\u008B²ÍÞ", "W~·N¬\u008C\u0001") + link.ThoughtIdB +
                                            Decrypt("\u00A0îýµÈÂÍ\u008B\u0098", "lßEî\u0098í¯ôc]") + itemTypeB,
                                            Array.Empty<object>()), 187);
                                    }
                                }

                                // As in the TypeOf branch, the link is saved even when no branch
                                // changed its meaning.
                                adjusted = true;
                            }
                        }
                        else if (link.Meaning == LinkMeaning.HasTag)
                        {
                            var itemTypeA = relationA.Kind == ThoughtKind.Tag;
                            var itemTypeB = relationB.Kind == ThoughtKind.Tag;
                            // A HasTag link from a Type thought to a Tag thought with a Child
                            // relation is not repaired. The method logs it and throws, so none of
                            // the three final outcomes runs and nothing further is written by this
                            // call.
                            if (relationA.Kind == ThoughtKind.Type && relationB.Kind == ThoughtKind.Tag && link.Relation == LinkRelation.Child)
                            {
                                Logger.Log(LogMessage.Format(
                                    Decrypt("\u009D±±\u008DÍ", "") + link.Id +
                                    Decrypt("", "") + link.Meaning +
                                    Decrypt("û\u0083\u0087\u0094×\u008CcauoKF^DV,<s", "·2\u009ES¾æ\u0003\":") + link.Relation +
                                    Decrypt("\t\u000CPU/&*5)\u0017K\u0013Y", "ÉÀð©\u0086\u0011ÍiN,") + relationA.Kind +
                                    Decrypt("Ô¯ked\u007FwR\r@Tb(p", "\u001C°ÛLd<\u0082") + relationB.Kind +
                                    Decrypt(",GrN]H^Id<;-\u0008G\u000FU?ëãýü¿ÊÄÚÐâäð£¶\u008C\u009FÓ\u0089jfe{z\u0005B\\Na**v-\u000B\u0018\u0001\u0010âëë»¼êÎð\u0082\u009F", "\u0003ª¸¥c:ç") + link.ThoughtIdA +
                                    Decrypt("ªøë¿òÌÓ\u0081â", "") + itemTypeA +
                                    Decrypt("A!\r4G¤", "ù`?ÇìÙc×") + link.ThoughtIdB +
                                    Decrypt("Ô\u0092p*Eyx\u001C\r", "}6Ñocé\u0015") + itemTypeB,
                                    Array.Empty<object>()), 205);
                                throw new Exception(
                                    Decrypt("%\u0019\u0018¦äç»ÎÀÞÜÛ¡ì²©Á\u008B\u0087\u009F\u0091a,||\u0001I\u000FbD4.~y\u0017\u000F\u0007\u0016\u0014£ùù÷êÊÉ\u0094Õ\u00AD½ðµ»Å\u009C\u009C\u0089q`r{{\u001F\u000CgR.=(>)D*RQ", "NÃføzí¦ëú.'\u009CÊ\u008Bí") + relationA.Id +
                                    Decrypt("$4rQ\tQ\u0017j<<6z\0\u0006\u000BV)ìäçþÈÓ\u008E÷\u009Cë", "\u0091M¾oÙ_Ò") + relationB.Id +
                                    Decrypt("P\u00A0îýµý\u0083þÐß", "2Ê§Ôð÷&ô\n\n{5"));
                            }

                            // Any other HasTag link with a Jump relation becomes Normal, whatever
                            // its endpoint kinds are.
                            if (link.Relation == LinkRelation.Jump)
                            {
                                Logger.Log(LogMessage.Format(
                                    Decrypt("yU-!q", "eî\u0013Í{?Ä3") + link.Id +
                                    Decrypt("", "\u0096âï3\u000FµY") + link.Meaning +
                                    Decrypt("", "ÓË´ÕÁüFÂå\u0089#J") + link.Relation +
                                    Decrypt("", "ö¡\u009Fi¬\u0013") + relationA.Kind +
                                    Decrypt("", "\u008B×K£2:") + relationB.Kind +
                                    Decrypt("â\u009D¸¸«\u0082\u0084\u0087Úu`d\u007F>D\u000CyO,8o:4\n\0\\YÌîàþ¼ÎÏÐÖÖ¨ªô¬\u008B\u0085\u009C×\u009Cc-g~V\tDX\u001E\u000B#!7\0\u0004AV4àÊ¨¹", "¥\u0012\u00A0j\u0080") + link.ThoughtIdA +
                                    Decrypt("J\u0018\u000B_Òìó¡\u0082", "") + itemTypeA +
                                    Decrypt("\u0094ò\u00A0\u008Bê÷", "") + link.ThoughtIdB +
                                    Decrypt("<JY\u0011l^!wt", "'eIF#i¾\u00812\u008Cã") + itemTypeB,
                                    Array.Empty<object>()), 210);
                                link.Meaning = LinkMeaning.Normal;
                                adjusted = true;
                            }
                            else if (relationA.Kind != ThoughtKind.Tag)
                            {
                                if (relationA.Kind == ThoughtKind.Normal)
                                {
                                    Logger.Log(LogMessage.Format(
                                        Decrypt(">\u0010îì®", "") + link.Id +
                                        Decrypt("", "+\n\u0093`´\u007FØÍ:ò") + link.Meaning +
                                        Decrypt("", "}À°R\u001B\u0014-È³") + link.Relation +
                                        Decrypt("³\u0086ÎÛÕ¬¬³£\u00ADÅ\u008DÓ´m{}vr\u0005x[U4/'\"}\u0005\u0018R)áõëûè\u0083ÞÞ\u0098Þæ", ".$µ\u0097\u000BÑÉ\u0085") + relationB.Kind +
                                        Decrypt("\u00A0ÓæúéÄÂÅ\u0098Þµí\u0097³\u008B\u0085\u0094ÙÞJdzp\u0002DUVP,\"4z\u0016\u0001\u0003\u001A]æî²êÅÓ\u008EÁÓã\u0084¾ª²\u0087\u0081ÚÛJnP\"?", "×ÃÅ\u001F!k=c±Õ2í\u001B<á¦\u0087Ú²") + link.ThoughtIdA +
                                        Decrypt("c#\"x\u000B\u0007\nN[", "\u0087y¡\u00A0ò\u0082") + itemTypeA +
                                        Decrypt("ÛJhS\"?", ";a\u0086Ø^\u0001â") + link.ThoughtIdB +
                                        Decrypt("", "") + itemTypeB,
                                        Array.Empty<object>()), 218);
                                    link.Meaning = LinkMeaning.Normal;
                                }
                                else if (relationA.Kind == ThoughtKind.Type)
                                {
                                    if (relationB.Kind == ThoughtKind.Normal)
                                    {
                                        Logger.Log(LogMessage.Format(
                                            Decrypt("\u001B7\u000B\u0007S", "") + link.Id +
                                            Decrypt("", "\u008DZ\u0083Í") + link.Meaning +
                                            Decrypt("", "ñ?j\u0014¹\u009C\u001B{¯#Þ\u0094r") + link.Relation +
                                            Decrypt("", "") + link.ThoughtIdA +
                                            Decrypt("", "7ÀÐ©\u0010×|\u0014V%") + itemTypeA +
                                            Decrypt("A!\r4G¤", "-¸\u0081ù\u008F\u000Bûw") + link.ThoughtIdB +
                                            Decrypt("", "") + itemTypeB,
                                            Array.Empty<object>()), 223);
                                        link.Meaning = LinkMeaning.InstanceOf;
                                        relationB.TypeId = relationA.Id;
                                        // The thought update is saved here. The thought change
                                        // notice is sent only later, in the adjusted branch, after
                                        // Refresh.
                                        locked.Database.Update<Thought>(relationB, true, false);
                                    }
                                    else if (relationB.Kind == ThoughtKind.Type)
                                    {
                                        Logger.Log(LogMessage.Format(
                                            Decrypt("kG[Wc", "©Îz4ªU\\") + link.Id +
                                            Decrypt("", "ÍG+\u0011Ú\u001B\u0082¶æ") + link.Meaning +
                                            Decrypt("", " W¥¨NI\u0017\u008F`") + link.Relation +
                                            Decrypt("\u0005\u0010TQ+\"69\u0015\u001BO\u0017]Ðòâü\u0080óÆÚÉ¤¢¥ø¾\u0095Í¤\u009Aqo\u007Fl?RB\u0014Zb\u001D)';E8\u001B\u0015ôïçâ½ÅØ\u0092ú¨®¢±òÃ¦\u0098\u0096k'cp}MC__\u001F1$87B\u000B\u0015W\ràø³îÎ\u0088ûÏÍ¡\u0084´÷À®\u008A´Æ$", "\\Óâ\u0016ü") + link.ThoughtIdA +
                                            Decrypt("å¥\u00A0úµ\u0089\u0088ÌÝ", "ô\u0004\u0092:Ì") + itemTypeA +
                                            Decrypt("5UAh\u000B\u0018", "êG¶,") + link.ThoughtIdB +
                                            Decrypt("", "í´QÃê'ò\"O_TNêi") + itemTypeB,
                                            Array.Empty<object>()), 228);
                                        link.Meaning = LinkMeaning.TypeOf;
                                        relationB.TypeId = relationA.Id;
                                        locked.Database.Update<Thought>(relationB, true, false);
                                    }
                                }

                                // adjusted is set even when A is a Type and B is a Tag with a
                                // Parent relation. That link keeps HasTag and is saved unchanged.
                                adjusted = true;
                            }
                            else if (relationB.Kind == ThoughtKind.Tag)
                            {
                                Logger.Log(LogMessage.Format(
                                    Decrypt("2ìâøº", "") + link.Id +
                                    Decrypt("<TCEP\u001F+(55\u000B\u0007\u0017W", "\u0011^ÐÛ\u0088Q") + link.Meaning +
                                    Decrypt("", "") + link.Relation +
                                    Decrypt("\u0093æ®»µ\u008C\u008C\u0093\u0083\u008D&l4OCN\u0010cV*942\u0015H\u000E\u0005]ÔêàüÎÓ\u008EÁÓã«ñ\u008C¾\u0081Í\u00A0\u0093l\u007Fvpk\u0006LG\u001B\u0001!9;:KL?\u0013ïã¯ûøÅÅÛ×§ç¹¼°\u008FÊ\u0093\u009D tka<WE\u0011kJ$\u00195<-\u000F^W7áÍ©º", "I\u001B-.\rÙ") + link.ThoughtIdA +
                                    Decrypt("¹ÉÔ\u008EáÝ¤ðñ", "") + itemTypeA +
                                    Decrypt("k\u001B;\"]N", "") + link.ThoughtIdB +
                                    Decrypt("", "<\u0097ýÒ") + itemTypeB,
                                    Array.Empty<object>()), 239);
                                link.Meaning = LinkMeaning.SubTagOf;
                                adjusted = true;
                            }
                        }
                    }
                }
            }

            // An invalid link is deleted, and a DeletedEntity made from it is inserted as a record
            // of the deletion. Then a sync message is queued. No LinksDeleted notice is sent here,
            // unlike the duplicate branch below.
            if (found1)
            {
                locked.Database.Delete<Link>(link);
                var deleted = DeletedEntity.From(link);
                locked.Database.Insert<DeletedEntity>(deleted);
                locked.Messages.Add(SyncMessage.Create(
                    Decrypt("ÿ£½±\u009E°\u0091\u0089\u0094\u0088k}i9RLBXl $&24\u0010\u00126\u001Cóäüüì×ÃÞÖ", ""), 0, false));
                return;
            }

            if (adjusted)
            {
                // The saved link is the reloaded copy with its new meaning. Changes are committed
                // and refreshed before both endpoint thoughts are reported, so those notices
                // follow the refreshed state.
                locked.Database.Update<Link>(link, true, false);
                locked.Changes.LinksChanged(new[] { link.Id });
                locked.Changes.Commit();
                locked.Changes.Refresh();
                locked.Changes.ThoughtsChanged(new[] { link.ThoughtIdA, link.ThoughtIdB });
                locked.Messages.Add(SyncMessage.Create(Decrypt("", ""), 0, false));
                return;
            }

            // The link deleted here is the changed link passed in, not the one named by idValue.
            // The reload step was skipped, so this is still the caller's object.
            if (found2)
            {
                locked.Database.Delete<Link>(link);
                var deleted = DeletedEntity.From(link);
                locked.Database.Insert<DeletedEntity>(deleted);
                locked.Changes.LinksDeleted(new[] { link.Id });
                locked.Messages.Add(SyncMessage.Create(
                    Decrypt("½`|n_sPNUK)37{\u0010\n\u0004\u001A5\u001AôêñßÇÚÓÅ×µ¸ºµ\u008F", "}®\u0006Ç©"), 0, false));
            }
        }

        /// <summary>
        /// Each character is XORed with (seed + i * 7) % 255. The % operator binds tighter than ^,
        /// so the modulus applies to the mask and not to the result. The seed is the sum of the
        /// first four key characters, cut to a 16-bit char. For example, with a seed of 100 the
        /// character at index 2 is XORed with 114. XOR undoes itself, so calling the method again
        /// with the same key restores the input.
        /// </summary>
        private static string Decrypt(string text, string key)
        {
            var seed = (char) (key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (char) (chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(chars);
        }

        /// <summary>
        /// The logger is created once, during type initialization, with a name produced by Decrypt.
        /// All log calls in Changed share it.
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetLogger(
            Decrypt("î©\u00AD\u008D¤¼\u008D\u0085Üºnzj8YE_Sp.3+2.\n\u001E\u0008V+çþÿè\u008CåÙÙÕ\u0093\u00AD¿³\u0085\u0081\u009B\u008F¹dxrSO\\JQO-?+\r\u0001\u0014\u0005", "\u0013Tçkõ`(õ"));
    }
}
