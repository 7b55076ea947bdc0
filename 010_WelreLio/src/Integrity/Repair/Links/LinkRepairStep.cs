using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Sys.Logging;

namespace WelreLio.Integrity.Repair.Links
{
    internal sealed class LinkRepairStep : RepairStep<Link>
    {
        private readonly IDependencyResolver _resolver;

        private readonly ILinkMerger _linkMerger;

        public LinkRepairStep(ILinkMerger linkMerger, IDependencyResolver resolver)
        {
            _resolver = resolver;
            _linkMerger = linkMerger;
        }

        public override void Repair(RepairSession session, Link link)
        {
            var handled = false;
            var changed = false;
            var merged = false;
            if (link.Kind == LinkKind.Idea)
            {
                if (!handled && link.ThoughtIdA == link.ThoughtIdB)
                {
                    handled = true;
                    Logger.Log(LogFormat.Create(Decode("¿\u0093lb0", ")5\\9¼ÖÙÃQ$\u0089") + $"{((IEntity)link).Id}" + Decode("", "éøÏ¥\u007F¸¯ª5\u001CÙÅ9") + $"{link.Meaning}" + Decode("\u0094Ø\u00AD§¾²½\u0091\u009FÓ\u008EjfepvQ\u000C", "") + $"{link.ThoughtIdA}" + Decode("R\rï§çáïÆÆ×\u0096\u009F\u008F¹ô¬\u008B\u0085\u009C×\u009Cc-p~NLDRZk", " p\u001AÇxòèåùa\u0014wþ¥Ô"), Array.Empty<object>()), 40);
                    session.LinkMutationService.FixHierarchiesOf(new[] { link.ThoughtIdA });
                }

                if (!handled)
                {
                    var ids = new HashSet<Guid> { link.ThoughtIdA, link.ThoughtIdB };
                    var thoughts = session.ThoughtRepository.EnumerateByIdsInverseRelations(ids, true);
                    var hasA = thoughts.Any(t => ((IEntity)t).Id == link.ThoughtIdA);
                    var hasB = thoughts.Any(t => ((IEntity)t).Id == link.ThoughtIdB);
                    if (thoughts.Count != 2 && link.Meaning != LinkMeaning.Sibling && link.Meaning != LinkMeaning.Jump)
                    {
                        handled = true;
                        Logger.Log(LogFormat.Create(Decode("Eyyu\u0005", "o¦ú÷4\u008Fz") + $"{((IEntity)link).Id}" + Decode("¨øÿéÌ\u008BßÜ¡©§»»Ã", "") + $"{link.Meaning}" + Decode("Ç\u008D\u009A\u0092jnqmS\u0007A[Yc%#x2\t\u001F\u0011[öáÿâùÍØÀ\u009Aµ\u00A0®¢ý\u0080\u0084Ò\u0097n|/seMXF\u0017`\u000E:u+\n\u0006\u001DX\u001Dã\u00ADðþÎÌÄÒÚëì\u009A¾\u00A0ÒÏ", "W6Ä\u0095ã!q:0\u0014\u001B") + $"{link.ThoughtIdA}" + Decode("", "") + $"{hasA}" + Decode("\u0004bP{zg", "Â\u000FF\u000Cxµ") + $"{link.ThoughtIdB}" + Decode("l6\"\u0008\u001B\u001B\u0005G¤", "ér¬Cmu|±#õ6\u0093 ") + $"{hasB}", Array.Empty<object>()), 60);
                        if (link.Meaning == LinkMeaning.Direction & hasB)
                        {
                            var existingB = thoughts.Single(t => ((IEntity)t).Id == link.ThoughtIdB);
                            if (existingB.TypeId == link.ThoughtIdA)
                            {
                                Logger.Log(LogFormat.Create(Decode("Y|tWNXC\u001E", "9_\u0099ÚQ\u007FÞe") + $"{link.ThoughtIdA}" + Decode(",;", "ÀM½@") + $"{existingB.Name}" + Decode("", "") + $"{link.ThoughtIdA}" + Decode("?8VR^\u0014H795%*\u001C\u001C\u0016Zöáãú½ÆÎ\u0092Ê¥³î¡³Ã\u0084\u0084\u0094l)", "d¾Î\u001F¿Ô"), Array.Empty<object>()), 66);
                                existingB.TypeId = null;
                                session.ThoughtRepository.Upsert(existingB, true, true, false);
                                session.LinkMutationService.FixHierarchiesOf(new[] { ((IEntity)existingB).Id });
                                session.LinkMutationService.Save();
                            }
                        }
                    }
                    else if (thoughts.Count == 2)
                    {
                        if ((link.Meaning == LinkMeaning.Direction || link.Meaning == LinkMeaning.Composition) & hasA & hasB)
                        {
                            var target = thoughts.Single(t => ((IEntity)t).Id == link.ThoughtIdB);
                            if (target.TypeId != link.ThoughtIdA)
                            {
                                handled = true;
                                Logger.Log(LogFormat.Create(Decode("", "") + $"{((IEntity)link).Id}" + Decode("É\u0087\u009E\u008An-y~CGYYYe", "") + $"{link.Meaning}" + Decode("à¤¡»²\u0086\u0089\u0085\u008B f.AtL_VPKf9;{\u0003I$\u000E\u000Eà¬ñïÕ\u0088ÛÞØä\u009F«©\u0085Ç§\u0091Ü`dwj\0IAA\u001C.+%;7HM=\u000F¢þùûò\u0085ÎÖ\u009A¥\u00AD£³©\u0081\u008FÜÙUq\u007FsT@i\u0008\u0019", "") + $"{target.TypeId}" + Decode("#n~}l\u0006C[Ob$1#=\rL:\u001EÀ²¯", "Q@À°\u0010J") + $"{link.ThoughtIdA}", Array.Empty<object>()), 78);
                            }
                        }
                    }
                }

                if (!handled)
                {
                    var links = session.ThoughtRepository.GetLinks(link.ThoughtIdA, link.ThoughtIdB);
                    links.RemoveAll(l => session.ThoughtRepository.IsDeleted<Link>(((IEntity)l).Id));

                    if (links.Count > 1)
                    {
                        var otherLinkId = links.Select(l => ((IEntity)l).Id).ToList().FirstOrDefault(id => id != ((IEntity)link).Id);
                        Logger.Log(LogFormat.Create(Decode("n6'o9/D\u0006\u001D\u000Bå§âüòÈÙ\u0091ÝÇ¯¾\u00A0û\u0080\u008C\u0084\u0080\u009Bcc4oJFEPV1\riz", "á¥±\u0001\u0097") + $"{link.ThoughtIdA}" + Decode("", ">Ádá3\u0097\u00941z") + $"{link.ThoughtIdB}" + Decode("W\u00A0Ëçû÷\u0099\u008A", "") + $"{((IEntity)link).Id}" + Decode("", "") + $"{otherLinkId}" + Decode("_", "ó£z_4\u0012Å¼"), Array.Empty<object>()), 91);
                        var tracker = _resolver.Resolve<MergeProgress>();
                        tracker.Begin(session.Context);
                        _linkMerger.Merge(session.Database, ((IEntity)link).Id, otherLinkId, false, id => tracker.Describe(id));
                        tracker.End(false);
                        merged = true;
                    }
                }

                if (!handled && !merged)
                {
                    link = session.ThoughtRepository.Get<Link>(((IEntity)link).Id);
                    var ids = new HashSet<Guid> { link.ThoughtIdA, link.ThoughtIdB };
                    var thoughts = session.ThoughtRepository.EnumerateByIdsInverseRelations(ids, true);
                    var thoughtA = thoughts.FirstOrDefault(t => ((IEntity)t).Id == link.ThoughtIdA);
                    var thoughtB = thoughts.FirstOrDefault(t => ((IEntity)t).Id == link.ThoughtIdB);
                    if (thoughtA != null && thoughtB != null)
                    {
                        if (link.Meaning == LinkMeaning.Direction)
                        {
                            var isAttributeA = thoughtA.Kind == ThoughtKind.Attribute;
                            var isAttributeB = thoughtB.Kind == ThoughtKind.Attribute;
                            if ((link.Relation != LinkRelation.SpecializationGeneralization && link.Relation != LinkRelation.GeneralizationSpecialization) || !isAttributeA || !isAttributeB)
                            {
                                if (isAttributeA & isAttributeB && link.Relation == LinkRelation.Composition)
                                {
                                    link.Meaning = LinkMeaning.Related;
                                    Logger.Log(LogFormat.Create(Decode("7ëçû·", "") + $"{((IEntity)link).Id}" + Decode("¯áôÐÃ\u0092Ô¥¦\u00A0¼²\u0084Ê", "ûÁ\u0012¿z5t\u00AD\u000B\u00AD\u009B") + $"{link.Meaning}" + Decode("", "W\u001F@\u000CAÜ¬¼\u009C\u0005m\u001BÊuºÃÝ") + $"{link.Relation}" + Decode("", ""), Array.Empty<object>()), 126);
                                }
                                else if (!(isAttributeA & isAttributeB))
                                {
                                    if (link.Relation == LinkRelation.GeneralizationSpecialization)
                                    {
                                        if (!isAttributeA)
                                        {
                                            link.Meaning = LinkMeaning.Related;
                                            Logger.Log(LogFormat.Create(Decode("jDZPb", "FÃJÑ#\u00023") + $"{((IEntity)link).Id}" + Decode(".buWB\u0011UZ'#=5\u0005I", "ú¼kêeë\u0086YÂ:Q6Ñ³]") + $"{link.Meaning}" + Decode("]ååö¹ÒÂÂÔÈª¥¿«·\u008F\u009DÔ", "") + $"{link.Relation}" + Decode("\u001A\u001D'$<7\u0005\u0004\u001A\u0006\\ìäô¸ðÔ\u008DÙÔ°¬ð£¶\u008A\u0099\u0094\u0092vz0cvDX\u0013S2h!9)D\nR-ù÷ë»¼ïÃßÓ\u009F«¨µµ\u008B\u0087\u0097×\u0089oax;@L\u0010D[1l'5A&\0\u0004\u0010åç¼¹éÃï\u008F\u009C", "") + $"{link.ThoughtIdA}" + Decode("", "-òdÚ\u0090D\u000C±ôxJ") + $"{isAttributeA}" + Decode("2PBe\u0014\u0015", "¡·éÎ,<æ9îÐcÙ.\u0010") + $"{link.ThoughtIdB}" + Decode("", "") + $"{isAttributeB}", Array.Empty<object>()), 132);
                                        }
                                        else if (!isAttributeB)
                                        {
                                            link.Meaning = LinkMeaning.Composition;
                                            Logger.Log(LogFormat.Create(Decode("yU-!q", "Þ¡aSX\u0096Ç\u0084\"") + $"{((IEntity)link).Id}" + Decode("2nISF\u0015Q&+?11\u0001M", "Oê\u0084SIÝ") + $"{link.Meaning}" + Decode("i19:E\u001E\u0016\u0016àüæùó×ÃÛÉà", "=\u009A\u000Bfr\u0093¢") + $"{link.Relation}" + Decode("\u0094\u009F¥¢ºµ\u0087\u008A\u0084\u0084Þicq;M[\u0010ZQ7)s.\t\u0007\u001A\u0011\u0015ðø²íÈÆÚ\u0095Õ°ê¿·«Æ\u008CÔ¯zzt6?jDZPb$560\u000C\u0002\u0014Zöáãú½ÆÎ\u0092Ê¥³î¡³Ã£\u009F\u008Btf`vylL\u001F\u0018v\"\u000Cn{", "0G£\u009D\u001C,\t") + $"{link.ThoughtIdA}" + Decode("\u008CÚÉá\u009C¶¦¸ÞË", "Ë,\u0087-(×È{¢w3Q®ýA\u000E") + $"{isAttributeA}" + Decode("\u0093ó£\u008Aõö", "5\u009Dc}") + $"{link.ThoughtIdB}" + Decode("", "") + $"{isAttributeB}", Array.Empty<object>()), 135);
                                        }
                                    }
                                    else if (link.Relation == LinkRelation.SpecializationGeneralization)
                                    {
                                        if (!isAttributeA)
                                        {
                                            link.Meaning = LinkMeaning.Composition;
                                            Logger.Log(LogFormat.Create(Decode("\u0004&86D", "Ê\r|ó¶ï99w") + $"{((IEntity)link).Id}" + Decode("", "QÃßYê¥£Öú|") + $"{link.Meaning}" + Decode("", "") + $"{link.Relation}" + Decode("JM\u0017\u0014ìçõôêÖ\u008CÜÔ¤è\u00A0¤ý\u0089\u0084\u0080\u009C!|gyhCCFJ`3&4(C\u0003\u0002X\u0011éù´ú\u0082ýÉÇÛëì\u009F³\u008F\u0083Ï\u009B\u0098dbztF\u0008X_Q(k0<@\u0014\u000B\u0001\\÷å±ÑñÕÙÕÕ¡¬\u009F±ðÅ¥\u0097»8)", "") + $"{link.ThoughtIdA}" + Decode("", "") + $"{isAttributeA}" + Decode("ÕµfI(9", "N}\r\u001DÙùíß") + $"{link.ThoughtIdB}" + Decode("", "") + $"{isAttributeB}", Array.Empty<object>()), 140);
                                        }
                                        else if (!isAttributeB)
                                        {
                                            link.Meaning = LinkMeaning.Related;
                                            Logger.Log(LogFormat.Create(Decode("îÀÞÜ\u009E", "â\rÇê;") + $"{((IEntity)link).Id}" + Decode("", "\u0018?ÒyÍø") + $"{link.Meaning}" + Decode("Ò\u0098ol/dxHJFP/)==5\u0013J", "\rR¨êÆÓ/") + $"{link.Relation}" + Decode("ÁÔ\u0098ld\u007F}|R^\u0014T,,p8,E\u0001\u001C\u0008ä¨ûþòÑÌÚÍ³çº½½\u0097Ê\u0098\u008B iaa<B\neAO#ct\u0017\u000B\u0007\u001BW\u0013àíýóÏÏ\u008FÁÔ¨§ò»\u0085Ç\u009D\u0090\u0088$\u007F}9nH\\X]/dq\u0011;'WT", "") + $"{link.ThoughtIdA}" + Decode("", "\u000BJ\u001FSm\u000CF\u0088S\u008Cà\nA") + $"{isAttributeA}" + Decode("è\u0086´\u009FÞË", "ÞÞ\u0082\u0088\u001Bj") + $"{link.ThoughtIdB}" + Decode("", ".\u00ADÑ\u00A0ÏÑ¸þµÀ§\u008D") + $"{isAttributeB}", Array.Empty<object>()), 143);
                                        }
                                    }
                                    else if (link.Relation == LinkRelation.Composition)
                                    {
                                        link.Meaning = LinkMeaning.Related;
                                        Logger.Log(LogFormat.Create(Decode("'\u001B\u0017ë§", "úzä\u0011â") + $"{((IEntity)link).Id}" + Decode("", "4ôx¿3Ó") + $"{link.Meaning}" + Decode("O\u0017\u0013à«àüÌÆÚÜÓ\u00AD¹¹±¯Æ", "") + $"{link.Relation}" + Decode("\u009A\u009D§¤¼·\u0085\u0084\u009A\u0086Ükew9OU\u000EXS1/q,7\t\u0018\u0013\u0013öú°ãöÄØ\u0093Ó²è¡¹©Ä\u008AÒ\u00ADxxj8=hB\\R`*+42\n\u0004\u0016X\u0008ïáø»ÀÌ\u0090ÄÛ±ì§µÁ¦\u0080\u0084\u0090d`=:hLn\u000C\u001D", ">ÉLboX÷xº¿ó}\u0003Ä") + $"{link.ThoughtIdA}" + Decode("", "") + $"{isAttributeA}" + Decode("¤ÂðÛ\u009A\u0087", "ð¹lmi¥Mô8\u001B\u0006") + $"{link.ThoughtIdB}" + Decode("", "") + $"{isAttributeB}", Array.Empty<object>()), 147);
                                    }
                                }
                                else if (!isAttributeA && !isAttributeB)
                                {
                                    link.Meaning = LinkMeaning.Related;
                                    Logger.Log(LogFormat.Create(Decode("Æøöô\u0086", "") + $"{((IEntity)link).Id}" + Decode("U\u000Bêþù¸òÃÌÚÒ¬®ð", "") + $"{link.Meaning}" + Decode("", "/ÉÑv÷áÉyJ\u0082ÐÎ'åá") + $"{link.Relation}" + Decode("»¾ÆÃÝÔ¤«»¥ý\u008B\u0085\u0097Ùnz/{rVN\u0012M((;24\u0017\u0019Q\u000C\u0017çù´òÑ\u0089ÞØÊå\u00ADó\u008E\u0098\u0098\u008AØÝIe}q\u0001EJWS-%5y\u0017\u000E\u0002\u0019\\áï±ëúÒ\u008DÀÔâ\u0087¿¥³\u0084\u0080ÝÚKmQ->", "") + $"{link.ThoughtIdA}" + Decode("", "(ÆÛjÓ\u0088n") + $"{isAttributeA}" + Decode("^ÌîÑ\u00A0\u0081", "ÌÛ§.8\u0004é\n^") + $"{link.ThoughtIdB}" + Decode("®üï\u0083þÈÈÚüí", "»âJ¥Â\u000FË\u007FËÌÖ") + $"{isAttributeB}", Array.Empty<object>()), 152);
                                }

                                changed = true;
                            }
                        }
                        else if (link.Meaning == LinkMeaning.Fact)
                        {
                            var isTruthA = thoughtA.Kind == ThoughtKind.Truth;
                            var isTruthB = thoughtB.Kind == ThoughtKind.Truth;
                            if ((link.Relation != LinkRelation.SpecializationGeneralization && link.Relation != LinkRelation.GeneralizationSpecialization) || !isTruthA || !isTruthB)
                            {
                                if (isTruthA & isTruthB && link.Relation == LinkRelation.Composition)
                                {
                                    link.Meaning = LinkMeaning.Related;
                                    Logger.Log(LogFormat.Create(Decode("Kg{w\u0003", "Èi\u0098<\u000B") + $"{((IEntity)link).Id}" + Decode("", "") + $"{link.Meaning}" + Decode("", "\u008B'e~éd±") + $"{link.Relation}" + Decode("E\u000F\u001C\u0014ïíìâî\u0084ßÅÖà\u0093¯²¯ÍÊ½\u0091nl.xyBDXVXf:=7\u000EI\u0012\u0012^öéçºÕÇ\u008FøÒ¶¦³µÎ", ""), Array.Empty<object>()), 166);
                                }
                                else if (!(isTruthA & isTruthB))
                                {
                                    if (link.Relation == LinkRelation.GeneralizationSpecialization)
                                    {
                                        if (!isTruthA)
                                        {
                                            link.Meaning = LinkMeaning.Related;
                                            Logger.Log(LogFormat.Create(Decode("Hb|r\0", "") + $"{((IEntity)link).Id}" + Decode("i'>*\rL\u001E\u001Fàææøú\u0084", "\u008E\u00132u¶t\u000C") + $"{link.Meaning}" + Decode("G\u000F\u001B\u0018£øôôþÒÄÛÕ±¡¹§þ", "") + $"{link.Relation}" + Decode("¢µÿÌÄßÝÜ²¾ô´\u008C\u008CÐ\u0098\u008C&`{iG\tD_Q0+;.\u0012H\u001B\u001E\u001Cð«ûê\u0080ÉÁÁ\u009C¢ê\u0085¹¸ÈÍ¸\u0092ma1uzGC]U%i'>2\tL\u0011\u001F¡ûêâ½ÐÄ\u0092÷¯µ£´°ÍÊ¸\u009CA=.", "LC6È\u0094~ûÀ\u0012±¤\u000C\u0083") + $"{link.ThoughtIdA}" + Decode("", "") + $"{isTruthA}" + Decode("ªØúÝ\u009C\u008D", "\u0003ÈuI\u0011ÚI") + $"{link.ThoughtIdB}" + Decode("¤âá¹ôÆÉ\u008F\u009C", "©P¬Ýj»ú\u0003Ò[") + $"{isTruthB}", Array.Empty<object>()), 172);
                                        }
                                        else if (!isTruthB)
                                        {
                                            link.Meaning = LinkMeaning.Class;
                                            Logger.Log(LogFormat.Create(Decode("ñ\u00AD¥¹ù", "hé+@(&¨ò") + $"{((IEntity)link).Id}" + Decode("", "\u0010¤\u001FÒjªÔ?e") + $"{link.Meaning}" + Decode("", "") + $"{link.Relation}" + Decode("äïµ²\u008A\u0085\u0097\u009Au{/ysA\u000B]K`*!'9C\u001E\u0019\u0017\náåàè\u0082ÝØÖÊå¥\u00A0ú\u008F\u0087\u009BÖ\u009C%Xr}\u000F\u0008c_S/k?<\u0001\t\u0007\u001B\u001B£ýøôó\u0086ÏÑ\u009B±¬¤÷ª\u008AÌ»\u009Bq]qp0\u0005eW{{h", "") + $"{link.ThoughtIdA}" + Decode("", "\u00A0]®'ñF%1ðr") + $"{isTruthA}" + Decode("+[{b\u001D\u000E", "") + $"{link.ThoughtIdB}" + Decode("", "6ThÅmy7") + $"{isTruthB}", Array.Empty<object>()), 175);
                                        }
                                    }
                                    else if (link.Relation == LinkRelation.SpecializationGeneralization)
                                    {
                                        if (!isTruthA)
                                        {
                                            link.Meaning = LinkMeaning.Class;
                                            Logger.Log(LogFormat.Create(Decode("2ìâøº", "\u0086z\u0089óQ\u0092MËjÕ°¼ßSë<") + $"{((IEntity)link).Id}" + Decode("(x\u007FiL\u000B_\\!)';;C", "") + $"{link.Meaning}" + Decode("Á\u0089\u0081\u0092Ýwi\u007F{UA@XN,\"\"y", "\u000C\\\u0096âÊ¾7èÀÀKí\u0097") + $"{link.Relation}" + Decode("¬§íúòÍÏÒÌÌæ¢º¾Â\u0086\u0082×\u0093i\u007Fq;VA_BY-8 z\u0015\0\u000E\u0002]íø²÷ÏÓ\u008EÔ\u009C\u0097«¶öÿª\u0084\u009A\u0090#gtyqOCS\u001B5 <;~\u0007\tS\täü¯âò\u0084ãÓÊ\u0094¦©ûüª\u008E°Â ", "Õr¾yõÓntu") + $"{link.ThoughtIdA}" + Decode("", "lg©k\\@¸") + $"{isTruthA}" + Decode("ø\u0096\u0084¯ÎÛ", "\u0013Ý\u0081fñ") + $"{link.ThoughtIdB}" + Decode("", "\u001AJ\u001DëêLGN\u001B¸À\u0012 ¼/") + $"{isTruthB}", Array.Empty<object>()), 180);
                                        }
                                        else if (!isTruthB)
                                        {
                                            link.Meaning = LinkMeaning.Related;
                                            Logger.Log(LogFormat.Create(Decode("ö¨¦¤ö", "l\u008DýÂ\t\u008F") + $"{((IEntity)link).Id}" + Decode("E\u001B\u001A\u000Eé¨âóüÊÂÜÞà", "§zÜf\u0018") + $"{link.Meaning}" + Decode("Ýdbw:SMCWI-$<*\u0008\u000E\u001EU", "%|?\u001Db\u0087!ÁË") + $"{link.Relation}" + Decode("$/urJEWZ44n:2\u0006J\u001E\n_ëâæþ\u0082ÝØØË¢¤§©Á\u009C\u0087\u0097\u0089%e`:OG[\u0016\\d\u001F3>NG\"\u001C\u0012èªüýþÈÄÚÜâ¾¹»²Å\u008E\u0096Úqld7jJ\u000C}U3%.:sD\"\u00168º§", "\u009E ðXV\u009F") + $"{link.ThoughtIdA}" + Decode("", "\u00848Óßq¼;") + $"{isTruthA}" + Decode("K;\u001BÂ½®", "~É/óB\\\u0010") + $"{link.ThoughtIdB}" + Decode("=MX\u0012m! tu", "") + $"{isTruthB}", Array.Empty<object>()), 183);
                                        }
                                    }
                                    else if (link.Relation == LinkRelation.Composition)
                                    {
                                        link.Meaning = LinkMeaning.Related;
                                        Logger.Log(LogFormat.Create(Decode("Äæøö\u0084", "") + $"{((IEntity)link).Id}" + Decode("", "ÉòEÖ") + $"{link.Meaning}" + Decode("T\u001Aìí°åûÉÍÇÓ®¦¼¾´\u0094Ë", "©F#aWpû<\u000F") + $"{link.Relation}" + Decode("", "]×\u008A!?\u0007\u000B@") + $"{link.ThoughtIdA}" + Decode("Þo~4OCN\n\u0017", "\u0084\u0011¼¬\u000Bsª0") + $"{isTruthA}" + Decode("î\u009C¾¡ÐÑ", "ö¯>ér\u0096Cý%¶Û") + $"{link.ThoughtIdB}" + Decode("õµ\u0090Ê¥\u0099g=.", "") + $"{isTruthB}", Array.Empty<object>()), 187);
                                    }
                                }
                                else if (!isTruthA && !isTruthB)
                                {
                                    link.Meaning = LinkMeaning.Related;
                                    Logger.Log(LogFormat.Create(Decode("²oc\u007F;", "&\u000CüÏ+ÈÓþ§ãú\u0010") + $"{((IEntity)link).Id}" + Decode("Y÷îúý¼ÎÏÐÖÖ¨ªô", "") + $"{link.Meaning}" + Decode("£ëÿü¿ÔÈØÚ¶\u00A0¿¹\u00AD\u008D\u0085\u0083Ú", "") + $"{link.Relation}" + Decode("", "") + $"{link.ThoughtIdA}" + Decode("", "7\u0091³+\u001CgÀ÷þî") + $"{isTruthA}" + Decode("4R@k\n\u0017", "¶¿j33ó") + $"{link.ThoughtIdB}" + Decode("w7\u0016L'\u001Bæ²¯", "[XaB") + $"{isTruthB}", Array.Empty<object>()), 192);
                                }

                                changed = true;
                            }
                        }
                        else if (link.Meaning == LinkMeaning.Class)
                        {
                            var isTruthA = thoughtA.Kind == ThoughtKind.Truth;
                            var isTruthB = thoughtB.Kind == ThoughtKind.Truth;
                            if (thoughtA.Kind == ThoughtKind.Attribute && thoughtB.Kind == ThoughtKind.Truth && link.Relation == LinkRelation.GeneralizationSpecialization)
                            {
                                Logger.Log(LogFormat.Create(Decode("QMEY\u0019", "(g³Ù\u00047¬îw\u0084{e\u0086òÇi\u0093") + $"{((IEntity)link).Id}" + Decode("", "") + $"{link.Meaning}" + Decode("0vpA\u000CA_-);?2\n\u0018\u001A\u0010ð§", "Ç¤ÅÝ\u001B\t\u0095\u008F") + $"{link.Relation}" + Decode("", "ÝuË\u0083ß[Ò\"Ö") + $"{thoughtA.Kind}" + Decode("[ÖáÿâùÍØ\u0093Î®è®ö", "") + $"{thoughtB.Kind}" + Decode("", "¿ì¼úm\u001A\u0084Ë") + $"{link.ThoughtIdA}" + Decode("±ñì\u0086ùÕÜøé", "") + $"{isTruthA}" + Decode("F$\u00169¸©", "") + $"{link.ThoughtIdB}" + Decode("", "Â\u0012åë") + $"{isTruthB}", Array.Empty<object>()), 205);
                                throw new Exception(Decode("j$+s3\u0012H\u0003\u001F\u0013ïîö¹ÁÔ\u008EÖÔª¦µø°\u0080Í\u0095ÛWsa}3\u0006Z\\R!!p$6\n\u0019\u001F\u001E¡æàâ½ÆÎ\u0092É¯´½¼¾\u008F\u008FËØToa`{K^\u0011y\u001Fn", "\u000C\u0088aH") + $"{((IEntity)thoughtA).Id}" + Decode("::H[\u000FW\u001D\u00102\"<@\u0006\0\u0011\\×âþíøÎÙ\u0094ùâá", "\u001Fc\u001Bu]\u000Eb®") + $"{((IEntity)thoughtB).Id}" + Decode("", ""));
                            }

                            if (link.Relation == LinkRelation.Composition)
                            {
                                Logger.Log(LogFormat.Create(Decode("6èæä¶", "") + $"{((IEntity)link).Id}" + Decode("¥ûúîÉ\u0088ÂÓÜª¢¼¾À", "Xt};\u0004y!") + $"{link.Meaning}" + Decode("", "¬ÀPk»~") + $"{link.Relation}" + Decode("", "å<\u008D1\u0003h") + $"{thoughtA.Kind}" + Decode("\0sFZI$\"%x+\tM\u0015[", "\u008EBÙuÍQ«ãÈ\u0089") + $"{thoughtB.Kind}" + Decode("", "") + $"{link.ThoughtIdA}" + Decode("9IT\u000Ea]$pq", "\u0094Ä±\u000En") + $"{isTruthA}" + Decode("´ÒÀë\u008A\u0097", "ïÇõæ\u001CnÈ}V") + $"{link.ThoughtIdB}" + Decode("", "U½\u008DW4\u0087") + $"{isTruthB}", Array.Empty<object>()), 210);
                                link.Meaning = LinkMeaning.Related;
                                changed = true;
                            }
                            else if (thoughtA.Kind != ThoughtKind.Truth)
                            {
                                if (thoughtA.Kind == ThoughtKind.Concept)
                                {
                                    Logger.Log(LogFormat.Create(Decode("üÞÐ®ì", "") + $"{((IEntity)link).Id}" + Decode("_ñäàó\u0082ÄÕÖÐ¬¢´ú", "¸\u00168xÍ") + $"{link.Meaning}" + Decode("", "") + $"{link.Relation}" + Decode("\u009F\u009A¢§¡¸¸\u0087\u009F\u0081Ù`(AyoIJ^\u0019\u0014/! ;\u000B\u001EQ\u0019\u000C¦ÝõéÇÇÄ\u0097Êªì²ú", "¢\u0080ÊÅi¢\u0097Es\u000Cf") + $"{thoughtB.Kind}" + Decode("i\u0004?1\u0010\u000B\u001B\u000E¡éü¶ÞÌÂÞÝîç\u0082¼²\u0088Ê\u009C\u009Daig{{\u0003]XTSf/1{\u0011\u000C\u0004W\nê¬ÝõÓÅÎÚ\u0093ä\u0082¶\u0098ÚÇ", "P#Y|\u0084w2É;øU\u009B") + $"{link.ThoughtIdA}" + Decode("@\u000E\u001DU(âí«¸", "\u008Ap{éÂgõÁ«\u001D:\u0001¿µ") + $"{isTruthA}" + Decode("^ÌîÑ\u00A0\u0081", "dJÞð\u001F") + $"{link.ThoughtIdB}" + Decode("Yéô®ÁýÄ\u0090\u0091", "") + $"{isTruthB}", Array.Empty<object>()), 218);
                                    link.Meaning = LinkMeaning.Related;
                                }
                                else if (thoughtA.Kind == ThoughtKind.Attribute)
                                {
                                    if (thoughtB.Kind == ThoughtKind.Concept)
                                    {
                                        Logger.Log(LogFormat.Create(Decode("q-%9y", "") + $"{((IEntity)link).Id}" + Decode("^òåçò\u0081ÅÊ×Ó\u00AD¥µù", "") + $"{link.Meaning}" + Decode("1yqB\rF^.($>1\u000B\u001F\u001B\u0013ñ¨", "") + $"{link.Relation}" + Decode("", "ñ\u0010Fx\u008AB") + $"{link.ThoughtIdA}" + Decode("*xk?rLS\u0001b", "") + $"{isTruthA}" + Decode("$Bp[\u001A\u0007", "<Vº¶:") + $"{link.ThoughtIdB}" + Decode("©ùä¾ñÍÔ\u0080á", "+?MÑ/\u001A\u0088") + $"{isTruthB}", Array.Empty<object>()), 223);
                                        link.Meaning = LinkMeaning.Composition;
                                        thoughtB.TypeId = ((IEntity)thoughtA).Id;
                                    }
                                    else if (thoughtB.Kind == ThoughtKind.Attribute)
                                    {
                                        Logger.Log(LogFormat.Create(Decode("\u001B7\u000B\u0007S", "ü[¡]ã\u0085h\u0083iÍoI³") + $"{((IEntity)link).Id}" + Decode("", "") + $"{link.Meaning}" + Decode("w?\u000B\u0008S\u0008ääîâôËÅÁÑ©·î", "`ÇÔZ¬~") + $"{link.Relation}" + Decode("8;AF^Y[&8 z\0H;\u000F\rá«ÆñÏÒÉÝÈã«¢ø\u008F\u0087\u009F\u0091\u0095w*ew?G\r`B2,p\u00036\n\u0019\u0014\u0012õ¨îå½çÃÛÕ¤éî\u0099µ\u008D\u0081Ñ\u0095ef`|rD\nFQS*m6>B\u001A\u0015\u0003^ñã³ÎØØÊùÛêë\u009B½¡ÝÎ", "Õ¾¥Ù") + $"{link.ThoughtIdA}" + Decode("", "Ëad*·OÃ/,") + $"{isTruthA}" + Decode("Å¥\u0091¸8)", "^Q»z\u0085âAþ:ã\u0015\u0090Y") + $"{link.ThoughtIdB}" + Decode("6tW\u000BfX'}n", "\u0003¥ûqó×\u001C\u000C*Ï¶>6¯ã1\u0094-") + $"{isTruthB}", Array.Empty<object>()), 228);
                                        link.Meaning = LinkMeaning.Direction;
                                        thoughtB.TypeId = ((IEntity)thoughtA).Id;
                                    }
                                }

                                changed = true;
                            }
                            else if (thoughtB.Kind == ThoughtKind.Truth)
                            {
                                Logger.Log(LogFormat.Create(Decode("\"\u001C\u0012èª", "\u008Aï½6_ÙVö_sJ") + $"{((IEntity)link).Id}" + Decode("", "´(/\u008FÚ¥Nqsªì") + $"{link.Meaning}" + Decode("u=\r\u000EQ\n\u001AêìàòÍÇÃß×µì", "ô?ÐP®½\u0093\u0097,vÓ") + $"{link.Relation}" + Decode("\u008F\u008AÒ×Ñ¨¨·¯\u0091É\u0091×ªgj4OJFEPV1l2)A8\u000E\u0004\u0018êÿ²íÏ\u0087Ï\u0095è¢\u00ADñ\u008C·\u0089\u0098\u0093\u0093w*pk?eE]W&gp\u001B7\u000B\u0007S\u0017äéáÿóÃ\u008BÅÐ¬«î·¹Ã\u0099\u0094\u008C sa5OVHeYX\t+z{+\r1M^", "") + $"{link.ThoughtIdA}" + Decode("ð¾\u00ADÅ¸\u0092\u009D8)", "") + $"{isTruthA}" + Decode("=mIp\u0003`", "-¨Wï°\tx3D\u0017¼") + $"{link.ThoughtIdB}" + Decode("Ñ\u0091s'Zt{\u0019\n", "%ÕI\u00ADý4ÅÐ.î\u00A0K!x") + $"{isTruthB}", Array.Empty<object>()), 239);
                                link.Meaning = LinkMeaning.Fact;
                                changed = true;
                            }
                        }
                    }
                }
            }

            if (handled)
            {
                session.ThoughtRepository.Update(link);
                var selection = LinkSelection.Create((ISelectable)link);
                session.ThoughtRepository.Insert(selection);
                session.Notifications.Add(Notification.Create(Decode("÷Ûµ©\u0086¸©\u0081\u008C\u0080\u0090uq!ZtJ@dX,.*<(\u001A.\u0014\u000B\u001CôääïËÆÞ", "\u0015Þ*\u0095²/Z-"), 0, false));
            }
            else if (changed)
            {
                session.ThoughtRepository.Upsert(link, true, true, false);
                session.LinkMutationService.RecomputeTags(new[] { ((IEntity)link).Id });
                session.LinkMutationService.Save();
                session.LinkMutationService.Refresh();
                session.LinkMutationService.FixHierarchiesOf(new[] { link.ThoughtIdA, link.ThoughtIdB });
                session.Notifications.Add(Notification.Create(Decode("tVJ$\u0005=.\u0004\u000F\u001D\u001F\tý¥ÞðÎÌãÐÝ\u00AD£¿¿\u0089\u0087\u0081\u009D\u009Fj~h\\zUNFR2=980", "Èr\u0006î\u0097êB¶>"), 0, false));
            }
            else if (merged)
            {
                session.ThoughtRepository.Update(link);
                var selection = LinkSelection.Create((ISelectable)link);
                session.ThoughtRepository.Insert(selection);
                session.LinkMutationService.MergeDuplicatesOf(new[] { ((IEntity)link).Id });
                session.Notifications.Add(Notification.Create(Decode("", "ò+|\u0098"), 0, false));
            }
        }

        private static string Decode(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }

            return new string(chars);
        }

        private static readonly ILogger Logger = LogManager.GetLogger(Decode("Ðã÷ÛÒÆÇÛ\u0092\u0080¥£½ñ¢\u008C\u0080\u009AJde}xTD@Bl\u001D1$5\u0016B?\u0013ïãÙ÷ñÍÏÛÍ¹\u0083¯¡½ª\u0084\u0085\u009DgugaewKBS", ""));
    }
}
