/*
 * Validates a proposed link between two thoughts and works out what it means, creates links from a
 * thought id and a list of other ids, and tests whether an existing link between two thoughts has
 * a type on the relevant end. ValidateLink checks the pair, turns a Parent request into a Child
 * link with the ends swapped, and picks a LinkMeaning from the source kind, target kind and
 * relation. It then rejects sub-type and sub-tag links whose source is already an ancestor of the
 * target. When asked to replace a type parent, it removes the target's current type link during
 * validation, so a call can change the repository even though no link has been created yet.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Core.Model;
using WelreLio.Core.Outcomes;

namespace WelreLio.Core
{
    public partial class ThoughtGraph
    {
        // Called in this class and defined nowhere: joined to the project decoder.
        private static string DecodeString(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);

        /// <summary>
        /// Every out parameter is set on every return path; callers should read finalRelation and
        /// swapped, because a Parent request comes back as Child with source and target exchanged.
        /// </summary>
        private OperationResult ValidateLink(BrainContext context, Thought sourceThought, Thought targetThought, LinkRelation relation, out Thought source, out Thought target, out LinkRelation finalRelation, out LinkMeaning meaning, out bool swapped, bool replaceTypeParent)
        {
            // C# requires each out value to be assigned before any return, so the defaults are set
            // before the first early failure.
            meaning = LinkMeaning.None;
            swapped = false;
            source = sourceThought;
            target = targetThought;
            finalRelation = relation;
            // A thought cannot link to itself; this is checked by id, so two distinct objects with
            // the same Id are also rejected.
            if (source.Id == target.Id)
            {
                return ResultFactory<OperationResult>.Fail(new string[]
                {
                    DecodeString("\u009B»½\u0081\u0086\u0094Øth.yuMA\u0011LPf9<>B\u001A\u0011\u001A\u001B¥øûõÔÏÇÂ", "ÔÛ\u007F\u009EÄd,")
                });
            }
            if (finalRelation == LinkRelation.Unknown || finalRelation == LinkRelation.None)
            {
                return ResultFactory<OperationResult>.Fail(new string[]
                {
                    DecodeString("°\u009Blg\u007Fc>IE]Qa", "#Þ3¾S\u009E\u001Bú3")
                });
            }
            // Normalising Parent to Child lets the rules below handle only Child and Jump. For
            // example, A Parent of B becomes source B, target A, relation Child.
            if (finalRelation == LinkRelation.Parent)
            {
                Thought swap = source;
                source = target;
                target = swap;
                finalRelation = LinkRelation.Child;
                swapped = true;
            }
            ThoughtKind sourceKind = source.Kind;
            ThoughtKind targetKind = target.Kind;
            // Any link with an Event thought at either end is rejected before a meaning is chosen.
            if (sourceKind == ThoughtKind.Event || targetKind == ThoughtKind.Event)
            {
                return ResultFactory<OperationResult>.Fail(new string[]
                {
                    DecodeString(" \u0006O\u0017\tðîÿéÔ\u0087ÚÚ\u009C\u00A0¸´¹«\u0083Í\u009D\u0095uk}q{\u0006A]U)i'6-E\u001E\u0016\u000BôíüâøÀ\u008B\u009F\u0099¥±«»¨Ã\u009E\u0099\u0097u`fa<HC_\\Lf,&>B\u0005\u0015\u0010\u001Fæõ³õÏÄÖ", "Û2Þt.\u00A0M")
                });
            }
            // Fallback message, used at the meaning check below when no rule assigned a meaning.
            string errorMessage = DecodeString("±\u0099Þgy`~OYD\u0017J*l0(\u0004\t\u001B\u0013]íåäøÌÎÊ\u0095Ðª¤ºø¨\u0087\u009EÔ\u0089f{d}lRHP\u001Boi%95\u000B\u0003\u0004\u0014¡øýùÿÈÎß", "");
            // Normal and System sources get their meaning from the source kind alone, whatever the
            // relation or target kind is.
            if (sourceKind == ThoughtKind.Normal)
            {
                meaning = LinkMeaning.Normal;
            }
            else if (sourceKind == ThoughtKind.System)
            {
                meaning = LinkMeaning.System;
            }
            else if (sourceKind == ThoughtKind.Tag)
            {
                // A Tag source with a Child relation only succeeds toward Normal, Type or Tag
                // targets. A System or Event target, or any relation other than Child or Jump,
                // leaves meaning at None.
                if (finalRelation == LinkRelation.Child)
                {
                    if (targetKind == ThoughtKind.Normal || targetKind == ThoughtKind.Type)
                    {
                        meaning = LinkMeaning.Tagged;
                    }
                    else if (targetKind == ThoughtKind.Tag)
                    {
                        meaning = LinkMeaning.SubTag;
                    }
                }
                else if (finalRelation == LinkRelation.Jump)
                {
                    meaning = LinkMeaning.Normal;
                }
            }
            else if (sourceKind == ThoughtKind.Type)
            {
                // A Type source that is a Child parent of anything other than Normal or Type keeps
                // meaning None and so fails at the check below.
                if (finalRelation == LinkRelation.Child)
                {
                    if (targetKind == ThoughtKind.Normal)
                    {
                        meaning = LinkMeaning.TypeInstance;
                    }
                    else if (targetKind == ThoughtKind.Type)
                    {
                        meaning = LinkMeaning.SubType;
                    }
                    else
                    {
                        errorMessage = DecodeString("", "ø\u0011¶\u0015p");
                    }
                }
                else if (finalRelation == LinkRelation.Jump)
                {
                    meaning = LinkMeaning.Normal;
                }
            }
            if (meaning == LinkMeaning.None)
            {
                return ResultFactory<OperationResult>.Fail(new string[]
                {
                    errorMessage
                });
            }
            // Asks the type hierarchy for the target's ancestors and fails if the source is
            // already among them.
            if (meaning == LinkMeaning.SubType && GetHierarchy(context.Brain, ThoughtKind.Type).Item.GetAncestors(target.Id).Contains(source.Id))
            {
                return ResultFactory<OperationResult>.Fail(new string[]
                {
                    DecodeString("\u0082¤ñ¹«\u0092\u0088\u0099\u008Bw*ew?E_QZ6,p>0\u0013\r\u001F\u0013å¨ãÿóÏ\u008BÅØ³ç¼°\u00AD\u0096\u008F\u0082\u008Cec.8<@SRTV%m \"\u0012\u000C\u0003", "¤=\n×\u001A\u0017")
                });
            }
            // Same ancestor test as above, run against the tag hierarchy for sub-tag links.
            if (meaning == LinkMeaning.SubTag && GetHierarchy(context.Brain, ThoughtKind.Tag).Item.GetAncestors(target.Id).Contains(source.Id))
            {
                return ResultFactory<OperationResult>.Fail(new string[]
                {
                    DecodeString("®\u0098Ýdxg\u007FLX[\u0016I+k1+\u0005\u0006\u001A\u0010\\êäçùóÏÉ\u0094×«§»÷©\u0084\u009FÓ\u0088gxermQIW\u001Alh,/>\u0008\u0002\u0011Yôæéæ", "")
                });
            }
            // Replacement applies only to type-parent meanings. For Tagged, SubTag, Normal and
            // System links, this flag does nothing.
            if (replaceTypeParent)
            {
                if (meaning == LinkMeaning.SubType || meaning == LinkMeaning.TypeInstance)
                {
                    // Collects the target's existing links to Type thoughts that mark it as an
                    // instance or sub-type, meaning its current type parents.
                    List<Link> typeLinks = context.Repository.GetLinksByKind(target.Id, ThoughtKind.Type)
                        .Where(link => link.Meaning == LinkMeaning.TypeInstance || link.Meaning == LinkMeaning.SubType)
                        .ToList();
                    if (typeLinks.Count > 0)
                    {
                        // Only the first of these links is considered and removed; if there are
                        // more, the rest stay.
                        Link existing = typeLinks[0];
                        // The requested parent is already the target's type parent, so the request
                        // fails instead of removing and recreating the same link.
                        if (existing.ThoughtIdA == source.Id)
                        {
                            return ResultFactory<OperationResult>.Fail(new string[]
                            {
                                DecodeString("\u00050:F\u001F\u0011\n÷ìããûÁ\u008CßÓ¯£ï·±\u0096\u008E\u0093\u009Dx(jntW_A", "")
                            });
                        }
                        // This removal happens inside validation. It has already taken effect when
                        // this method returns success, before the caller creates the new link.
                        OperationResult removal = RemoveLinks(context, new List<Guid>
                        {
                            existing.Id
                        });
                        if (!removal.IsSuccess())
                        {
                            // Errors from the removal are passed on unchanged.
                            return ResultFactory<OperationResult>.Fail(removal.Errors);
                        }
                    }
                }
            }
            return OperationResult.Success(null);
        }

        /// <summary>
        /// Requires an open brain. It takes the thought from the repository cache, or loads it when
        /// it is not cached. It then fetches the other thoughts and hands everything to the
        /// overload that takes Thought objects.
        /// </summary>
        private LinkResult CreateLinks(BrainContext context, Guid thoughtId, List<Guid> otherIds, LinkRelation relation, bool replaceExisting, Dictionary<Link, List<LinkProperty>> linkProperties = null, Dictionary<Guid, List<Attachment>> attachments = null, Dictionary<Guid, string> labels = null, Dictionary<Guid, List<string>> aliases = null, Func<Guid, string> nameResolver = null)
        {
            if (!context.Brain.IsOpen)
            {
                return ResultFactory<LinkResult>.NotOpen();
            }
            _ = context.Session;
            Thought thought = context.Repository.FindCached<Thought>(thoughtId);
            if (thought == null)
            {
                thought = context.Repository.Load<Thought>(thoughtId);
            }
            List<Thought> others = context.Repository.GetThoughts(otherIds, true);
            return CreateLinks(context, thought, others, relation, replaceExisting, linkProperties, attachments, labels, aliases, nameResolver);
        }

        /// <summary>
        /// The link may be stored in either direction, so both orders are looked up.
        /// </summary>
        private bool IsTypeLink(BrainContext context, Thought first, Thought second)
        {
            Link link = context.Repository.FindLink(first.Id, second.Id) ?? context.Repository.FindLink(second.Id, first.Id);
            if (link == null)
            {
                return false;
            }
            // After this swap, first is the thought on the link's A end, so the relation is read
            // from A's side.
            if (link.ThoughtIdA != first.Id)
            {
                Thought swap = second;
                second = first;
                first = swap;
            }
            // A Jump link counts as a type link when either end is a Type.
            if (link.Relation == LinkRelation.Jump)
            {
                if (first.Kind == ThoughtKind.Type || second.Kind == ThoughtKind.Type)
                {
                    return true;
                }
            }
            else if ((link.Relation == LinkRelation.Child ? second : first).Kind == ThoughtKind.Type)
            {
                return true;
            }
            return false;
        }
    }
}
