/*
 * Checks and prepares a directed link between two memes, then creates links or tests an existing
 * link for a Type endpoint. PrepareLinking turns a Parent request into a Child one by swapping the
 * ends. It derives a MEANING from the two kinds and the relation, and rejects same-meme, Event,
 * Sibling and hierarchy-cycle cases. When asked, it removes the target's current type link so the
 * new one can take its place. The id-based CreateLinks resolves the memes and hands them to the
 * overload taking Meme objects, while IsTypeLink inspects a stored link in either direction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.SharedCore.Entities;
using WelreLio.SharedCore.Results;

namespace WelreLio.SharedCore
{
    public partial class MemeUseCases
    {
        // Called in this class and defined nowhere: joined to the project decoder.
        private static string DecodeString(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);

        /// <summary>
        /// The out values are set before any early return, so callers always see the starting pair
        /// and relation even when an Error result comes back; swapped tells the caller whether
        /// thoughtA and thoughtB were exchanged.
        /// </summary>
        private Result PrepareLinking(InnerProductContext _db, Meme conceptA, Meme conceptB, LinkRelation relation, out Meme thoughtA, out Meme thoughtB, out LinkRelation finalRelation, out MEANING meaning, out bool swapped, bool replaceExisting)
        {
            meaning = MEANING.Undefined;
            swapped = false;
            thoughtA = conceptA;
            thoughtB = conceptB;
            finalRelation = relation;

            //Same Thought
            if (thoughtA.Id == thoughtB.Id)
            {
                return ResultFactory<Result>.Error(new string[] { DecodeString("ðÂÒØ\u00AD\u00ADï¢²Ä\u0087\u009B\u0097j({y=PCW\u00193&#0|\u0017\u0002\u001E\r\u0018îù", "") });
            }

            // A default relation counts as unset and is rejected together with Sibling, so only
            // Parent, Child and Jump go on.
            if (finalRelation == LinkRelation.Sibling || finalRelation == default)
            {
                return ResultFactory<Result>.Error(new string[] { DecodeString("LwsJDF\u0019,. >|", "×\u000F¶qi\u0080{Ô\u00ADù") });
            }

            Meme swap;
            // Parent is stored as the reverse Child link: asking for X Parent of Y gives thoughtA
            // = Y, thoughtB = X, relation Child, swapped = true, so every later check assumes
            // thoughtA is the parent side.
            if (finalRelation == LinkRelation.Parent)
            {
                swap = thoughtA;
                thoughtA = thoughtB;
                thoughtB = swap;
                finalRelation = LinkRelation.Child;
                swapped = true;
            }

            var kindA = thoughtA.Kind;
            var kindB = thoughtB.Kind;

            if (kindA == MemeKind.Event || kindB == MemeKind.Event)
            {
                return ResultFactory<Result>.Error(new string[] { DecodeString("ßË\u008CÒÎµ\u00AD¢¦©Ä\u009F\u009DÙbzjwiA\u000B[W6&\"<8C\u0006\u0018\u0016\u0014¦úõè\u0082ÛÕÆË\u00A0¿§¿\u0085ÈÂÖ\u0098si}n\u0001\\GYH##&y\u000B\u000E\0\u0011\u000F£ëãý¿ÊÈÓÚ¡°ð¸°\u0089\u0095", "") });
            }

            // This message is the fallback error when none of the kind and relation branches below
            // assigns a meaning.
            var noMeaningMessage = DecodeString("Yq\u0006L@O'$ #~\u0011\u0003S\u0019óíîâø\u0084ÂÜÏ¡«§±ü\u008F\u0083\u009F\u0093 pof<QO@MZ591?BDP\u0002\u0010îâüíÏ\u0088ßÄÒ¦§·´", "\u00811xì+Ð/§Ù");

            // The meaning depends on the parent's kind: Normal and System parents take their own
            // meaning for any relation, while Tag and Type parents need a Child or Jump relation
            // and, for Child, a matching child kind. For example, a Type parent with a Type child
            // gives SubType, and a Tag parent with a Normal child gives Tag.
            if (kindA == MemeKind.Normal)
            {
                meaning = MEANING.Normal;
            }
            else if (kindA == MemeKind.System)
            {
                meaning = MEANING.System;
            }
            else if (kindA == MemeKind.Tag)
            {
                if (finalRelation == LinkRelation.Child)
                {
                    if (kindB == MemeKind.Normal || kindB == MemeKind.Type)
                    {
                        meaning = MEANING.Tag;
                    }
                    else if (kindB == MemeKind.Tag)
                    {
                        meaning = MEANING.SubTag;
                    }
                }
                else if (finalRelation == LinkRelation.Jump)
                {
                    meaning = MEANING.Normal;
                }
            }
            else if (kindA == MemeKind.Type)
            {
                if (finalRelation == LinkRelation.Child)
                {
                    if (kindB == MemeKind.Normal)
                    {
                        meaning = MEANING.TypeOf;
                    }
                    else if (kindB == MemeKind.Type)
                    {
                        meaning = MEANING.SubType;
                    }
                    else
                    {
                        noMeaningMessage = DecodeString("", "");
                    }
                }
                else if (finalRelation == LinkRelation.Jump)
                {
                    meaning = MEANING.Normal;
                }
            }

            // Any combination left out above, such as a System child under a Tag parent, leaves
            // meaning at Undefined and fails here.
            if (meaning == default)
            {
                return ResultFactory<Result>.Error(new string[] { noMeaningMessage });
            }

            // If the new parent already lies among the child's descendants in the Type hierarchy,
            // the link would close a cycle, so it is refused.
            if (meaning == MEANING.SubType && GetHierarchy(_db.Session, MemeKind.Type).Item.DescendantsOf(thoughtB.Id).Includes(thoughtA.Id))
            {
                return ResultFactory<Result>.Error(new string[] { DecodeString("\u00AD\u009DÚc}drsUX\u0013N.h,$8\u0005\u001F\u0017YééøôðÊÎ\u0091ÔÖ¨¦ô¬\u0083\u009AÐ\u0085\u009BwxqhVLT\u0017\u0013e/*9\r\u0001\u000CV\týû÷ê", "ê0éçØt§\u0096&Í¥EV!æÇ") });
            }

            // This is the same cycle check applied to the Tag hierarchy for SubTag links.
            if (meaning == MEANING.SubTag && GetHierarchy(_db.Session, MemeKind.Tag).Item.DescendantsOf(thoughtB.Id).Includes(thoughtA.Id))
            {
                return ResultFactory<Result>.Error(new string[] { DecodeString("", "") });
            }

            if (replaceExisting)
            {
                if (meaning == MEANING.SubType || meaning == MEANING.TypeOf)
                {
                    // With replaceExisting, the child's current TypeOf or SubType links are
                    // fetched, and only the first one found is examined and replaced.
                    var existingTypeLinks = _db.Store.GetLinks(thoughtB.Id, MemeKind.Type)
                        .Where(r => r.Meaning == MEANING.TypeOf || r.Meaning == MEANING.SubType)
                        .ToList();
                    if (existingTypeLinks.Count > 0)
                    {
                        var existingLink = existingTypeLinks[0];
                        // If that link already comes from the same parent, nothing would change,
                        // so an error is returned rather than deleting and recreating it.
                        if (existingLink.ThoughtIdA == thoughtA.Id)
                        {
                            return ResultFactory<Result>.Error(new string[] { DecodeString("FqE\u0007\\PM6/\",:\u0002M\u0018\u0012ìâ°öò×ÉÒÞ¸èª®´\u0097\u009F\u0081", "Ú\r-ü¢<\u0084mw\u0012") });
                        }

                        // The old link is deleted before the new one is created, and a failed
                        // delete stops the preparation with the delete's own errors.
                        var deleteResult = DeleteLinks(_db, new List<Guid>() { existingLink.Id });
                        if (!deleteResult.IsSuccess())
                        {
                            return ResultFactory<Result>.Error(deleteResult.Errors);
                        }
                    }
                }
            }

            return Result.Ok(null);
        }

        private CreateLinksResult CreateLinks(InnerProductContext _db, Guid thoughtId, List<Guid> otherThoughtIds, LinkRelation relation, bool replaceExisting, Dictionary<Link, List<LinkDetail>> linkDetails = null, Dictionary<Guid, List<MemeDetail>> memeDetails = null, Dictionary<Guid, string> labels = null, Dictionary<Guid, List<string>> aliases = null, Func<Guid, string> labelResolver = null)
        {
            if (!_db.Session.IsAuthenticated)
            {
                return ResultFactory<CreateLinksResult>.Unauthorized();
            }

            _ = _db.User;

            // The cached lookup is tried first, and Load is used only when Find returns null.
            var thought = _db.Store.Find<Meme>(thoughtId);
            if (thought == null)
            {
                thought = _db.Store.Load<Meme>(thoughtId);
            }

            // The other memes are fetched in one call; the meaning of the true argument is not
            // visible from here.
            var otherThoughts = _db.Store.GetMemes(otherThoughtIds, true);
            return CreateLinks(_db, thought, otherThoughts, relation, replaceExisting, linkDetails, memeDetails, labels, aliases, labelResolver);
        }

        private bool IsTypeLink(InnerProductContext _db, Meme thoughtA, Meme thoughtB)
        {
            // The link may be stored in either direction, so both orders are looked up.
            var link = _db.Store.FindLink(thoughtA.Id, thoughtB.Id) ?? _db.Store.FindLink(thoughtB.Id, thoughtA.Id);
            if (link == null)
            {
                return false;
            }

            // After this swap thoughtA is the link's A side, so the Child test below reads the
            // right end.
            if (link.ThoughtIdA != thoughtA.Id)
            {
                var swap = thoughtB;
                thoughtB = thoughtA;
                thoughtA = swap;
            }

            // A Jump link counts if either end is a Type. A Child link counts only when its B end,
            // the child, is a Type, and any other relation checks the A end. For example, a Child
            // link from a Normal meme to a Type meme returns true.
            if (link.Relation == LinkRelation.Jump)
            {
                if (thoughtA.Kind == MemeKind.Type || thoughtB.Kind == MemeKind.Type)
                {
                    return true;
                }
            }
            else if ((link.Relation == LinkRelation.Child ? thoughtB : thoughtA).Kind == MemeKind.Type)
            {
                return true;
            }

            return false;
        }
    }
}
