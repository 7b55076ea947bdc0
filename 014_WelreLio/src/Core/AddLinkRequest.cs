/*
 * Checks and prepares links between two thoughts held in a store reached through a database
 * context. AddLink refuses read-only brains, loads thought A (falling back to a deleted copy) and
 * the listed B thoughts, then passes them to the overload that takes entities. ValidateLink turns
 * a requested relation into parent-first form, derives the link meaning from both thought kinds,
 * and refuses loops in the type and tag hierarchies. It can also remove the child's existing type
 * link so a new one can take its place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Core.Models;
using WelreLio.Core.Response;

namespace WelreLio.Core
{
    public partial class AddLinkRequest
    {
        // Called in this class and defined nowhere: joined to the project decoder.
        private static string DecodeString(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);

        /// <summary>
        /// The out values are set before the first check, so callers get them even on failure;
        /// swapped tells the caller whether A and B changed roles.
        /// </summary>
        Result ValidateLink(WelreLioDBContext tdb, Thought thoughtA, Thought thoughtB, BelleRenRelation relation, out Thought parent, out Thought child, out BelleRenRelation linkRelation, out BelleRenMeaning meaning, out bool swapped, bool replaceTypeLink)
        {
            meaning = BelleRenMeaning.NotSet;
            swapped = false;
            parent = thoughtA;
            child = thoughtB;
            linkRelation = relation;
            // A thought cannot link to itself.
            if (parent.Id == child.Id)
            {
                return ResultFactory<Result>.CreateInstanceFromErrors(new string[] { DecodeString("\u0096¤°º³\u0083Í\u0080\u0094#fxvt\u0006Y[\u001B6!5w-\u0004\u0001\u0016ZõààãúÌß", "^\tbù\u008A\u0094") });
            }
            // Sibling relations and the unset enum default are refused outright.
            if (linkRelation == BelleRenRelation.Sibling || linkRelation == default(BelleRenRelation))
            {
                return ResultFactory<Result>.CreateInstanceFromErrors(new string[] { DecodeString("", "") });
            }
            // A Parent request becomes a Child link in the other direction: A=Normal, B=Tag with
            // Parent gives parent=B, child=A, relation Child, and the Tag branch below then
            // assigns HasTag.
            if (linkRelation == BelleRenRelation.Parent)
            {
                Thought a = parent;
                parent = child;
                child = a;
                linkRelation = BelleRenRelation.Child;
                swapped = true;
            }
            ThoughtKind kindA = parent.Kind;
            ThoughtKind kindB = child.Kind;
            // An Event at either end rules the link out.
            if (kindA == ThoughtKind.Event || kindB == ThoughtKind.Event)
            {
                return ResultFactory<Result>.CreateInstanceFromErrors(new string[] { DecodeString("", "#µF¹Æí\u001C") });
            }
            // Error used when no branch below assigns a meaning.
            string error = DecodeString("", "ã\rròÞÐ0Ü\u0016©");
            // Normal and System parents fix the meaning whatever the relation or child kind; only
            // Tag and Type parents look further.
            if (kindA == ThoughtKind.Normal)
            {
                meaning = BelleRenMeaning.Normal;
            }
            else if (kindA == ThoughtKind.System)
            {
                meaning = BelleRenMeaning.System;
            }
            else if (kindA == ThoughtKind.Tag)
            {
                // Under a Tag parent, Child to a Normal or Type thought tags it and Child to a Tag
                // nests it; other child kinds, and relations other than Child or Jump, leave
                // meaning unassigned.
                if (linkRelation == BelleRenRelation.Child)
                {
                    if (kindB == ThoughtKind.Normal || kindB == ThoughtKind.Type)
                    {
                        meaning = BelleRenMeaning.HasTag;
                    }
                    else if (kindB == ThoughtKind.Tag)
                    {
                        meaning = BelleRenMeaning.SubTagOf;
                    }
                }
                else if (linkRelation == BelleRenRelation.Jump)
                {
                    meaning = BelleRenMeaning.Normal;
                }
            }
            else if (kindA == ThoughtKind.Type)
            {
                // Under a Type parent, Child makes a Normal child an instance and a Type child a
                // subtype; any other child kind gets its own error.
                if (linkRelation == BelleRenRelation.Child)
                {
                    if (kindB == ThoughtKind.Normal)
                    {
                        meaning = BelleRenMeaning.InstanceOf;
                    }
                    else if (kindB == ThoughtKind.Type)
                    {
                        meaning = BelleRenMeaning.TypeOf;
                    }
                    else
                    {
                        error = DecodeString("õÕâ¨¤£»\u0088\u009C\u0087Úvf0tl@MG_a!! <\u0008\u0002\u0016Yìîàþ¼ÔËÂ\u0098Í£¼¡¾\u0091\u009D\u0095\u0093Þ+-`zE\tSVP+#'z\u0003\rO\u0017]çãûõÄ\u0087ÁÓ\u009C¢ê¥¡¯\u0083", "");
                    }
                }
                else if (linkRelation == BelleRenRelation.Jump)
                {
                    meaning = BelleRenMeaning.Normal;
                }
            }
            // Any combination left without a meaning fails here with the error picked for it.
            if (meaning == default(BelleRenMeaning))
            {
                return ResultFactory<Result>.CreateInstanceFromErrors(new string[] { error });
            }
            // If the parent already lies below the child in the type hierarchy, a TypeOf link
            // would close a loop.
            if (meaning == BelleRenMeaning.TypeOf && GetHierarchy(tdb.Brain, ThoughtKind.Type).Item.GetNode(child.Id).HasDescendant(parent.Id))
            {
                return ResultFactory<Result>.CreateInstanceFromErrors(new string[] { DecodeString("H~7\u007FQXVW1<o\"2D\u0008\0\u001CáóëµõÍÜÐÔÖ¢í¸²\u008C\u0082Ð\u0080\u009Fu-f~S\\UDJ (swA\u000B\u0016\u0015\u0011íè²íÙ×ËÆ", "*Ö\u0091v") });
            }
            // The same loop check for nested tags in the tag hierarchy.
            if (meaning == BelleRenMeaning.SubTagOf && GetHierarchy(tdb.Brain, ThoughtKind.Tag).Item.GetNode(child.Id).HasDescendant(parent.Id))
            {
                return ResultFactory<Result>.CreateInstanceFromErrors(new string[] { DecodeString("¬\u009AÛb~e}rVY\u0014O-i3%;\u0004\u0018\u0016Zèæù÷ñÍÏ\u0092Õ©©¥õ«\u0082\u0099Ñ\u008Aev{poWOU\u0018\u0012f.-8\u000E\0\u0013W\näëà", "\u00808©\u008BD\\Ì´") });
            }
            // With replaceTypeLink set, the child's first InstanceOf or TypeOf link from a Type
            // thought is removed before the new type link is made.
            if (replaceTypeLink)
            {
                if (meaning == BelleRenMeaning.TypeOf || meaning == BelleRenMeaning.InstanceOf)
                {
                    List<BelleRen> typeLinks = tdb.Store.GetLinksToKind(child.Id, ThoughtKind.Type).Where(_ => _.Meaning == BelleRenMeaning.InstanceOf || _.Meaning == BelleRenMeaning.TypeOf).ToList();
                    if (typeLinks.Count > 0)
                    {
                        BelleRen typeLink = typeLinks[0];
                        // Linking again to the type the child already has is an error rather than
                        // a remove and re-add of the same link.
                        if (typeLink.ThoughtIdA == parent.Id)
                        {
                            return ResultFactory<Result>.CreateInstanceFromErrors(new string[] { DecodeString("", "U0D\u0083Ö\u000C") });
                        }
                        // The removal takes effect during validation, before any new link exists.
                        Result removeResult = RemoveLinks(tdb, new List<Guid>() { typeLink.Id });
                        if (!removeResult.Succeeded())
                        {
                            return ResultFactory<Result>.CreateInstanceFromErrors(removeResult.Errors);
                        }
                    }
                }
            }
            // A null error list yields a Result carrying no errors.
            return Result.FromErrors(null);
        }

        AddLinksResult AddLink(WelreLioDBContext tdb, Guid thoughtIdA, List<Guid> thoughtIdBs, BelleRenRelation relation, bool linkAtTop, Dictionary<BelleRen, List<LinkAttachment>> attachmentsByLink = null, Dictionary<Guid, List<ThoughtAttachment>> attachmentsByThoughtIdB = null, Dictionary<Guid, string> aliasesB = null, Dictionary<Guid, List<string>> bAboutMeThoughtsLowerCased = null, Func<Guid, string> addErrorsA = null)
        {
            if (!tdb.Brain.IsWritable)
            {
                return ResultFactory<AddLinksResult>.CreateReadOnlyError();
            }
            _ = tdb.Session;
            // A deleted thought A is still accepted; if neither lookup finds it, null is passed
            // on.
            Thought thoughtA = tdb.Store.GetEntity<Thought>(thoughtIdA);
            if (thoughtA == null)
            {
                thoughtA = tdb.Store.GetDeletedEntity<Thought>(thoughtIdA);
            }
            List<Thought> thoughtsB = tdb.Store.GetThoughts(thoughtIdBs, true);
            return AddLink(tdb, thoughtA, thoughtsB, relation, linkAtTop, attachmentsByLink, attachmentsByThoughtIdB, aliasesB, bAboutMeThoughtsLowerCased, addErrorsA);
        }

        /// <summary>
        /// Finds the link in either direction and reports whether it is a type link; false when no
        /// link exists.
        /// </summary>
        bool IsTypeLink(WelreLioDBContext tdb, Thought thoughtA, Thought thoughtB)
        {
            BelleRen link = tdb.Store.GetLink(thoughtA.Id, thoughtB.Id) ?? tdb.Store.GetLink(thoughtB.Id, thoughtA.Id);
            if (link == null)
            {
                return false;
            }
            // After this swap thoughtA is the link's A end, so the relation is read from that end.
            if (link.ThoughtIdA != thoughtA.Id)
            {
                Thought other = thoughtB;
                thoughtB = thoughtA;
                thoughtA = other;
            }
            // A Jump counts when either end is a Type; a Child link counts when the B end is a
            // Type, and any other relation when the A end is.
            if (link.Relation == BelleRenRelation.Jump)
            {
                if (thoughtA.Kind == ThoughtKind.Type || thoughtB.Kind == ThoughtKind.Type)
                {
                    return true;
                }
            }
            else if ((link.Relation == BelleRenRelation.Child ? thoughtB : thoughtA).Kind == ThoughtKind.Type)
            {
                return true;
            }
            return false;
        }
    }
}
