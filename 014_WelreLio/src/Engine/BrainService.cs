/*
 * Checks whether a link between two thoughts is allowed, and works out what the link means from
 * the two thoughts' kinds and the relation. A Parent relation is turned into a Child relation by
 * swapping the two ends. Links that would make a loop in the Type or Tag hierarchy are refused.
 * With replaceExistingType, ValidateLink can also delete the target's current type link before the
 * new link is made. The CreateLinks overload shown here turns ids into thoughts and passes them
 * on, and IsTypeLink finds the stored link in either direction and checks which end is a Type.
 */
using WelreLio.Engine.Model;
using WelreLio.Engine.Results;

namespace WelreLio.Engine
{
    public partial class BrainService
    {
        // Called in this class and defined nowhere: joined to the project decoder.
        private static string DecodeString(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);

        /// <summary>
        /// The out values are set first, so callers get usable values even on failure. Example:
        /// relation Parent, A Normal, B Type swaps the ends to source B and target A, relation
        /// Child, reversed true and meaning InstanceOf.
        /// </summary>
        private Result ValidateLink(BrainContext context, Thought thoughtA, Thought thoughtB, LinkRelation relation, out Thought source, out Thought target, out LinkRelation effectiveRelation, out LinkMeaning meaning, out bool reversed, bool replaceExistingType)
        {
            meaning = LinkMeaning.None;
            reversed = false;
            source = thoughtA;
            target = thoughtB;
            effectiveRelation = relation;
            // A thought cannot link to itself.
            if (source.Id == target.Id)
            {
                return Results<Result>.Failure(new string[] { DecodeString("äÖÞ¤¡±û\u0096\u0086Ð\u009B\u0097hf4oM\tD_[e?27\u0004H\u001B\u001E\u0012ñìúí", "") });
            }
            // Sibling and None are refused before the swap, so only Parent, Child and Jump reach
            // the kind checks.
            if (effectiveRelation == LinkRelation.Sibling || effectiveRelation == LinkRelation.None)
            {
                return Results<Result>.Failure(new string[] { DecodeString("5\u001Cêåýí\u0080ËÇÛ×ã", "r}Ðµ;IÅ8") });
            }
            Thought swap;
            // From here on Parent is stored only as Child with the ends swapped, and reversed
            // tells the caller this happened.
            if (effectiveRelation == LinkRelation.Parent)
            {
                swap = source;
                source = target;
                target = swap;
                effectiveRelation = LinkRelation.Child;
                reversed = true;
            }
            ThoughtKind sourceKind = source.Kind;
            ThoughtKind targetKind = target.Kind;
            // Event thoughts cannot be at either end of a link, whatever the relation.
            if (sourceKind == ThoughtKind.Event || targetKind == ThoughtKind.Event)
            {
                return Results<Result>.Failure(new string[] { DecodeString("¼k,rnUMBFId?=y\u0003\u0015\u000B\u0014\u0008æªøöéÇÁÝßâ¥¹¹µÅ\u009B\u0092\u0089\"{ufk@_G_%hbv8\u0012\u000E\u001C\r\u00A0óæúéÄÂÅ\u0098Ô¯£°¨Â\u0088\u0082\u0092ÞjhszAP\u0010XP)5", "æNj^EI£õ") });
            }
            // Every refused case below that sets no message of its own ends with this message.
            string error = DecodeString("", "=©¿0ÓÔ\nC");
            // Normal and System sources give their own meaning for any relation that got this far,
            // Child or Jump.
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
                // A Tag source under Child gives a meaning only when the target is Normal, Type or
                // Tag, so any other target leaves meaning at None.
                if (effectiveRelation == LinkRelation.Child)
                {
                    if (targetKind == ThoughtKind.Normal || targetKind == ThoughtKind.Type)
                    {
                        meaning = LinkMeaning.TagOf;
                    }
                    else if (targetKind == ThoughtKind.Tag)
                    {
                        meaning = LinkMeaning.SubTagOf;
                    }
                }
                else if (effectiveRelation == LinkRelation.Jump)
                {
                    meaning = LinkMeaning.Normal;
                }
            }
            else if (sourceKind == ThoughtKind.Type)
            {
                // A Type source under Child accepts only Normal or Type targets, and sets its own
                // message for any other target.
                if (effectiveRelation == LinkRelation.Child)
                {
                    if (targetKind == ThoughtKind.Normal)
                    {
                        meaning = LinkMeaning.InstanceOf;
                    }
                    else if (targetKind == ThoughtKind.Type)
                    {
                        meaning = LinkMeaning.SubTypeOf;
                    }
                    else
                    {
                        error = DecodeString("bD\u0011YK2(9+\u0016I\u0004\u0018^æþöûÕÍ\u008FßÓ²ª¾°\u0084Ç\u0082\u009C\u0092o+exS\u0007\\PM6/\",:\u0002MY[öè÷·ýÄÂÝÕµè\u00AD³ý\u0085Ë\u0091\u0091hdk6rB\u000BS\u00194>>0", "5Á¡\u008Ag\u0080ôÝë");
                    }
                }
                else if (effectiveRelation == LinkRelation.Jump)
                {
                    meaning = LinkMeaning.Normal;
                }
            }
            // No kind rule matched, for example a Tag source with a System target, so the link is
            // refused.
            if (meaning == LinkMeaning.None)
            {
                return Results<Result>.Failure(new string[] { error });
            }
            // If the source is already a descendant of the target in the Type hierarchy, making it
            // the target's parent would create a loop.
            if (meaning == LinkMeaning.SubTypeOf && GetHierarchy(context.Brain, ThoughtKind.Type).Item.GetDescendantIds(target.Id).ContainsId(source.Id))
            {
                return Results<Result>.Failure(new string[] { DecodeString("¸o(nbiAFBM`3!u?\u0011\u000F\u0010\u000C\u001A¦äúíÃÅÙÓ\u009E©¥½±Á\u009F\u008E\u0085ÝwiboD[[SYdfr:\u0019\u0004\u0002\u001C\u001F£þèèúÕ", "\n¤öT\ri") });
            }
            // Same loop check as above, using the Tag hierarchy.
            if (meaning == LinkMeaning.SubTagOf && GetHierarchy(context.Brain, ThoughtKind.Tag).Item.GetDescendantIds(target.Id).ContainsId(source.Id))
            {
                return Results<Result>.Failure(new string[] { DecodeString("[O\u0008NBI!&\"-@\u0013\u0001U\u001Fñïðìú\u0086ÄÚÍ£¥¹³þ\u0089\u0085\u009D\u0091\"~qd>WIBO$;;39DFR\u001Aùäâüÿ\u0083ÞÐßÌ", "") });
            }
            // These links are deleted during validation, before any new link exists, so a later
            // failure in creation leaves the target without its old type link.
            if (replaceExistingType)
            {
                if (meaning == LinkMeaning.SubTypeOf || meaning == LinkMeaning.InstanceOf)
                {
                    // Collects InstanceOf or SubTypeOf links that reach the target from Type
                    // thoughts.
                    System.Collections.Generic.List<Link> existing = System.Linq.Enumerable.ToList<Link>(System.Linq.Enumerable.Where<Link>((System.Collections.Generic.IEnumerable<Link>)context.Store.GetLinksToKind(target.Id, ThoughtKind.Type), link =>
                    {
                        return link.Meaning == LinkMeaning.InstanceOf || link.Meaning == LinkMeaning.SubTypeOf;
                    }));
                    if (existing.Count > 0)
                    {
                        // Only the first match is handled, even if there are several.
                        Link existingLink = existing[0];
                        // The source is already linked to the target this way, so the request is
                        // refused instead of deleting and re-adding the same link.
                        if (existingLink.ThoughtIdA == source.Id)
                        {
                            return Results<Result>.Failure(new string[] { DecodeString("\u008B\u008E\u0088Ô\u0089f{d}lRHP\u001B. ><~\u0004\0\u0001\u001Fàìö¶øÜÂÁÍ³", "»©¦Ó¨y¥\u0017{") });
                        }
                        // A failed delete stops validation, and its errors are passed back
                        // unchanged.
                        Result deleteResult = DeleteLinks(context, new System.Collections.Generic.List<System.Guid>() { existingLink.Id });
                        if (!deleteResult.IsSuccess())
                        {
                            return Results<Result>.Failure(deleteResult.Errors);
                        }
                    }
                }
            }
            return Result.Success(null);
        }

        private LinkResult CreateLinks(BrainContext context, System.Guid thoughtId, System.Collections.Generic.List<System.Guid> otherThoughtIds, LinkRelation relation, bool replaceExistingType, System.Collections.Generic.Dictionary<Link, System.Collections.Generic.List<LinkAttachment>> linkAttachments = null, System.Collections.Generic.Dictionary<System.Guid, System.Collections.Generic.List<ThoughtAttachment>> thoughtAttachments = null, System.Collections.Generic.Dictionary<System.Guid, string> labels = null, System.Collections.Generic.Dictionary<System.Guid, System.Collections.Generic.List<string>> tags = null, System.Func<System.Guid, string> nameResolver = null)
        {
            // Writing to a read-only brain returns the ReadOnly result before anything is loaded.
            if (!context.Brain.IsWritable)
            {
                return Results<LinkResult>.ReadOnly();
            }
            _ = context.Session;
            // Find may return null, and Load is then used to get the thought.
            Thought thought = context.Store.Find<Thought>(thoughtId);
            if (thought == null)
            {
                thought = context.Store.Load<Thought>(thoughtId);
            }
            // The other ids are resolved in one call, and the overload that takes Thought objects
            // does the linking.
            System.Collections.Generic.List<Thought> otherThoughts = context.Store.GetThoughts(otherThoughtIds, true);
            return CreateLinks(context, thought, otherThoughts, relation, replaceExistingType, linkAttachments, thoughtAttachments, labels, tags, nameResolver);
        }

        private bool IsTypeLink(BrainContext context, Thought thoughtA, Thought thoughtB)
        {
            // The stored link may be in either direction, so both orders are looked up.
            Link link = context.Store.FindLink(thoughtA.Id, thoughtB.Id) ?? context.Store.FindLink(thoughtB.Id, thoughtA.Id);
            if (link == null)
            {
                return false;
            }
            // Swapping makes thoughtA the link's A side, so the relation checks below read the
            // ends as they are stored.
            if (link.ThoughtIdA != thoughtA.Id)
            {
                Thought swap = thoughtB;
                thoughtB = thoughtA;
                thoughtA = swap;
            }
            // A Jump counts if either end is a Type. For Child the B side is checked, for other
            // relations the A side. Example: a stored Child link from a Normal to a Type returns
            // true.
            if (link.Relation == LinkRelation.Jump)
            {
                if (thoughtA.Kind == ThoughtKind.Type || thoughtB.Kind == ThoughtKind.Type)
                {
                    return true;
                }
            }
            else if ((link.Relation == LinkRelation.Child ? thoughtB : thoughtA).Kind == ThoughtKind.Type)
            {
                return true;
            }
            return false;
        }
    }
}
