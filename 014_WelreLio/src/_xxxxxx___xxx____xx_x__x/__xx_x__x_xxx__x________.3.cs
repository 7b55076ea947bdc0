/*
 * Decides whether two thoughts may be joined by a given relation and, if so, which link meaning
 * the link gets, and adds two helpers that read thoughts and links through the same context. The
 * validator first normalizes direction, swapping the pair for one relation value. It then picks a
 * meaning from source kind, relation and target kind, and runs lookups for the Type-to-Type and
 * Tag-to-Tag meanings. When asked to replace, it deletes one conflicting link before reporting
 * success. The helpers resolve ids into thought objects for an overload, and test a stored link
 * between two thoughts for a Type end.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace WelreLio._xxxxxx___xxx____xx_x__x;

public partial class __xx_x__x_xxx__x________
{
    /// <summary>
    /// The out parameters are assigned before any check, so callers get defined values even on
    /// early error returns. On success they hold the possibly swapped source and target, the
    /// normalized relation, the chosen meaning and whether a swap happened. The only side effect is
    /// the delete under replaceExisting.
    /// </summary>
    private BrainLogicResponses.__xxxxx___xxx_xxx_xxx_x_ _xxx_x_xxxx___xx_x_xx_x(__xxxxxxx_x_x__x___x__xx context, ___x_xx_x___xxx_x__xxxx_._xxxx_____xx____xxx thoughtA, ___x_xx_x___xxx_x__xxxx_._xxxx_____xx____xxx thoughtB, ___x_xx_x___xxx_x__xxxx_._xx_x__x__xx__xx____xxx_ relation, out ___x_xx_x___xxx_x__xxxx_._xxxx_____xx____xxx source, out ___x_xx_x___xxx_x__xxxx_._xxxx_____xx____xxx target, out ___x_xx_x___xxx_x__xxxx_._xx_x__x__xx__xx____xxx_ resolvedRelation, out ___x_xx_x___xxx_x__xxxx_._xxx__xxx____x_x___x____ meaning, out bool isReversed, bool replaceExisting)
    {
        meaning = ___x_xx_x___xxx_x__xxxx_._xxx__xxx____x_x___x____._xx__xx__x__x_xx_x_x_x_x;
        isReversed = false;
        source = thoughtA;
        target = thoughtB;
        resolvedRelation = relation;
        // Linking a thought to itself is refused, compared by Id rather than by reference.
        if (source.Id == target.Id)
        {
            return BrainLogicResponses.ResponseBase<BrainLogicResponses.__xxxxx___xxx_xxx_xxx_x_>.CreateError(new string[] { _xx___xxx_xxx_x_x_xx_("", "") });
        }

        // This relation member and the enum's zero value cannot form a link at all.
        if (resolvedRelation == ___x_xx_x___xxx_x__xxxx_._xx_x__x__xx__xx____xxx_._____x_xx_xx__xx_______x || resolvedRelation == default)
        {
            return BrainLogicResponses.ResponseBase<BrainLogicResponses.__xxxxx___xxx_xxx_xxx_x_>.CreateError(new string[] { _xx___xxx_xxx_x_x_xx_("", "hÖë\u001B¦7À") });
        }

        ___x_xx_x___xxx_x__xxxx_._xxxx_____xx____xxx temp;
        // This relation is stored in its counterpart form: A with this relation to B continues as
        // B to A with the counterpart relation and isReversed true. Every later check then sees
        // only the normalized direction.
        if (resolvedRelation == ___x_xx_x___xxx_x__xxxx_._xx_x__x__xx__xx____xxx_._x_xx_x_x____xx_x__xx)
        {
            temp = source;
            source = target;
            target = temp;
            resolvedRelation = ___x_xx_x___xxx_x__xxxx_._xx_x__x__xx__xx____xxx_.__xxxx__xx_xxx_x_xx_____;
            isReversed = true;
        }

        // Kinds are read after the swap, so they belong to the normalized source and target.
        ___x_xx_x___xxx_x__xxxx_.__x_xx__x_xx__xx___x_xx_ sourceKind = source.Kind;
        ___x_xx_x___xxx_x__xxxx_.__x_xx__x_xx__xx___x_xx_ targetKind = target.Kind;
        // An Event thought at either end is refused before any meaning is chosen.
        if (sourceKind == ___x_xx_x___xxx_x__xxxx_.__x_xx__x_xx__xx___x_xx_.Event || targetKind == ___x_xx_x___xxx_x__xxxx_.__x_xx__x_xx__xx___x_xx_.Event)
        {
            return BrainLogicResponses.ResponseBase<BrainLogicResponses.__xxxxx___xxx_xxx_xxx_x_>.CreateError(new string[] { _xx___xxx_xxx_x_x_xx_("Âä±ùëÒÈÙË¶é¤¸þ\u0086\u009E\u0096\u009Bvl0~pSM_S%h#?3\u000FK\u0005\u0018ó§üðíÖÏÂÌÚ¢íùû\u0087\u009F\u0095\u0099\u008A&y|tWNXC\u001E.%=>\u0012H\u000E\u0004\u0018¤ç÷þÁÄ×\u0095Ó\u00AD¦¨", "ã\u0010í¡Å\u00025") });
        }

        // Fallback message for combinations no branch below accepts; only a Type source with an
        // unmatched target replaces it.
        string errorMessage = _xx___xxx_xxx_x_x_xx_("¥\u0085Ò\u0098u|j{mP\u000BFV`$<0=\u0017\u000FQ\u0011\u0011ðìøòÆ\u0089ÜÞÐ®ì¤»\u0092È\u009D\u0093\u008Cpi`nDL\u000F\u001B\u001D1%97\u000F\u0010\0U\u000CñåóôúË",
            "");
        // Normal and System sources get a fixed meaning regardless of relation or target kind.
        if (sourceKind == ___x_xx_x___xxx_x__xxxx_.__x_xx__x_xx__xx___x_xx_.Normal)
        {
            meaning = ___x_xx_x___xxx_x__xxxx_._xxx__xxx____x_x___x____.___xxx_xx_xxx_xx_xx_xxxx;
        }
        else if (sourceKind == ___x_xx_x___xxx_x__xxxx_.__x_xx__x_xx__xx___x_xx_.System)
        {
            meaning = ___x_xx_x___xxx_x__xxxx_._xxx__xxx____x_x___x____._xxx__x_xx_xxx__x_xxx_x_;
        }
        else if (sourceKind == ___x_xx_x___xxx_x__xxxx_.__x_xx__x_xx__xx___x_xx_.Tag)
        {
            // A Tag source with the counterpart relation gets a meaning only for Normal, Type or
            // Tag targets. Other targets, such as System, leave meaning at its initial value.
            if (resolvedRelation == ___x_xx_x___xxx_x__xxxx_._xx_x__x__xx__xx____xxx_.__xxxx__xx_xxx_x_xx_____)
            {
                if (targetKind == ___x_xx_x___xxx_x__xxxx_.__x_xx__x_xx__xx___x_xx_.Normal || targetKind == ___x_xx_x___xxx_x__xxxx_.__x_xx__x_xx__xx___x_xx_.Type)
                {
                    meaning = ___x_xx_x___xxx_x__xxxx_._xxx__xxx____x_x___x____._xx______x_x__x____x__x;
                }
                else if (targetKind == ___x_xx_x___xxx_x__xxxx_.__x_xx__x_xx__xx___x_xx_.Tag)
                {
                    meaning = ___x_xx_x___xxx_x__xxxx_._xxx__xxx____x_x___x____._xxxx__xx__x_x__xx_x_xxx;
                }
            }
            else if (resolvedRelation == ___x_xx_x___xxx_x__xxxx_._xx_x__x__xx__xx____xxx_._xxxxxx__xxxxxx_x_xxxxxx)
            {
                meaning = ___x_xx_x___xxx_x__xxxx_._xxx__xxx____x_x___x____.___xxx_xx_xxx_xx_xx_xxxx;
            }
        }
        else if (sourceKind == ___x_xx_x___xxx_x__xxxx_.__x_xx__x_xx__xx___x_xx_.Type)
        {
            // A Type source with the counterpart relation separates Normal from Type targets. Tag
            // or System targets fall to the else branch.
            if (resolvedRelation == ___x_xx_x___xxx_x__xxxx_._xx_x__x__xx__xx____xxx_.__xxxx__xx_xxx_x_xx_____)
            {
                if (targetKind == ___x_xx_x___xxx_x__xxxx_.__x_xx__x_xx__xx___x_xx_.Normal)
                {
                    meaning = ___x_xx_x___xxx_x__xxxx_._xxx__xxx____x_x___x____._xxxxxx___x_x_x___x___x_;
                }
                else if (targetKind == ___x_xx_x___xxx_x__xxxx_.__x_xx__x_xx__xx___x_xx_.Type)
                {
                    meaning = ___x_xx_x___xxx_x__xxxx_._xxx__xxx____x_x___x____._xx____x_xxx_xxxx___xxx_;
                }
                else
                {
                    // This only swaps the message text; whether the call is refused still depends
                    // on the default check below.
                    errorMessage = _xx___xxx_xxx_x_x_xx_("", "E_ôA·è");
                }
            }
            else if (resolvedRelation == ___x_xx_x___xxx_x__xxxx_._xx_x__x__xx__xx____xxx_._xxxxxx__xxxxxx_x_xxxxxx)
            {
                meaning = ___x_xx_x___xxx_x__xxxx_._xxx__xxx____x_x___x____.___xxx_xx_xxx_xx_xx_xxxx;
            }
        }

        // Rejects only when meaning is the enum's zero value, returning whichever errorMessage is
        // current. Unmatched combinations keep the value set at the top, so they reach this return
        // only if that value is the zero value.
        if (meaning == default)
        {
            return BrainLogicResponses.ResponseBase<BrainLogicResponses.__xxxxx___xxx_xxx_xxx_x_>.CreateError(new string[] { errorMessage });
        }

        // For the Type-to-Type meaning, a lookup built from the context with the Type kind is
        // queried with the target's Id, and the result is tested against the source's Id. A hit
        // refuses the link.
        if (meaning == ___x_xx_x___xxx_x__xxxx_._xxx__xxx____x_x___x____._xx____x_xxx_xxxx___xxx_ && _____xx__xx__x_x_xx_xx__(context._xxx__x__x_xxx_x_xxxx__x,
                ___x_xx_x___xxx_x__xxxx_.__x_xx__x_xx__xx___x_xx_.Type).Item.____x_xx_x_x___x__xxxx__(target.Id).__xxx_xxxxx__x__x___xx_(source.Id))
        {
            return BrainLogicResponses.ResponseBase<BrainLogicResponses.__xxxxx___xxx_xxx_xxx_x_>.CreateError
            (new string[] { _xx___xxx_xxx_x_x_xx_("Uu\u0002HDC[(<'z\u0015\u0007O\u0015\u000Fáêæü\u0080ÎÀÃÝ¯£µø³\u008F\u0083\u009FÛtkb8mC\\A^1=53~HL\u0010\u0003âäæõ½ÐÒÂÜ³", "\u0085óå´ZN\u009BöX\u00AD#") });
        }

        // The same test for the Tag-to-Tag meaning, using a lookup built with the Tag kind.
        if (meaning == ___x_xx_x___xxx_x__xxxx_._xxx__xxx____x_x___x____._xxxx__xx__x_x__xx_x_xxx && _____xx__xx__x_x_xx_xx__(context._xxx__x__x_xxx_x_xxxx__x,
                ___x_xx_x___xxx_x__xxxx_.__x_xx__x_xx__xx___x_xx_.Tag).Item.____x_xx_x_x___x__xxxx__(target.Id).__xxx_xxxxx__x__x___xx_(source.Id))
        {
            return BrainLogicResponses.ResponseBase<BrainLogicResponses.__xxxxx___xxx_xxx_xxx_x_>.CreateError(new string[]
                { _xx___xxx_xxx_x_x_xx_("", "Ñ'$¹Û\u001DÚ®") });
        }

        // Replacement applies only to the two meanings produced by a Type source with the
        // counterpart relation.
        if (replaceExisting)
        {
            if (meaning == ___x_xx_x___xxx_x__xxxx_._xxx__xxx____x_x___x____._xx____x_xxx_xxxx___xxx_ ||
                meaning == ___x_xx_x___xxx_x__xxxx_._xxx__xxx____x_x___x____._xxxxxx___x_x_x___x___x_)
            {
                // Collects the target's links fetched with the Type kind whose meaning is one of
                // those two.
                List<___x_xx_x___xxx_x__xxxx_.___xx_xxxx_xxxx___x_> existingLinks = context._xxx__x_xxx_xx___xxx_x__._x__x_xx__xx_xxxxxxxxxx(target.Id,
                        ___x_xx_x___xxx_x__xxxx_.__x_xx__x_xx__xx___x_xx_.Type).Where(link => link.Meaning == ___x_xx_x___xxx_x__xxxx_._xxx__xxx____x_x___x____._xxxxxx___x_x_x___x___x_ ||
                                                                                     link.Meaning == ___x_xx_x___xxx_x__xxxx_._xxx__xxx____x_x___x____._xx____x_xxx_xxxx___xxx_).ToList();
                if (existingLinks.Count > 0)
                {
                    // Only the first matching link is handled; any further matches are left in
                    // place.
                    ___x_xx_x___xxx_x__xxxx_.___xx_xxxx_xxxx___x_ existingLink = existingLinks[0];
                    // If that link already starts at this source, an error is returned instead of
                    // deleting it.
                    if (existingLink.ThoughtIdA == source.Id)
                    {
                        return BrainLogicResponses.ResponseBase<BrainLogicResponses.__xxxxx___xxx_xxx_xxx_x_>.CreateError(new string[] { _xx___xxx_xxx_x_x_xx_("Y|~\u0002[UFK ?'?\u0005H\u0003\u001F\u0013ï«óõÒÂÏÑÅã¯©±¬\u0092\u009E", "mûm6²D\u0018¹") });
                    }

                    // Deletion happens inside validation, so success means the conflicting link is
                    // already gone. Delete errors are passed through unchanged.
                    BrainLogicResponses.__xxxxx___xxx_xxx_xxx_x_ deleteResult = ___x_____x__xxxxx_x__(context,
                        new List<Guid>() { existingLink.Id });
                    if (!deleteResult.Succeeded())
                    {
                        return BrainLogicResponses.ResponseBase<BrainLogicResponses.__xxxxx___xxx_xxx_xxx_x_>.CreateError(deleteResult.Errors);
                    }
                }
            }
        }

        // The success response carries a null payload; the link details travel in the out
        // parameters.
        return BrainLogicResponses.__xxxxx___xxx_xxx_xxx_x_.___x__x_x_xxxxxxxx_x____(null);
    }

    /// <summary>
    /// Id-based overload: it loads the thought and the thought list, then delegates every option
    /// and optional dictionary unchanged.
    /// </summary>
    private BrainLogicResponses._xx_x_xx_x__xxxxx____ _xx_xx___xx_xxx_xx(__xxxxxxx_x_x__x___x__xx context, Guid thoughtId, List<Guid> thoughtIds,
        ___x_xx_x___xxx_x__xxxx_._xx_x__x__xx__xx____xxx_ relation, bool option, Dictionary<___x_xx_x___xxx_x__xxxx_.___xx_xxxx_xxxx___x_, List<___x_xx_x___xxx_x__xxxx_.__xx___xxxx__xx__xxxxxx>> linkItems = null,
        Dictionary<Guid, List<___x_xx_x___xxx_x__xxxx_.____x_xxx__x_xx_x___x__>> thoughtItems = null, Dictionary<Guid, string> thoughtTexts = null, Dictionary<Guid, List<string>> thoughtTextLists = null,
        Func<Guid, string> textResolver = null)
    {
        // When this context flag is false, a fixed response comes back before anything is loaded.
        if (!context._xxx__x__x_xxx_x_xxxx__x.__xx__x___xx_xxx_xx)
        {
            return BrainLogicResponses.ResponseBase<BrainLogicResponses._xx_x_xx_x__xxxxx____>._x__________x_x__xxx_x();
        }

        // Evaluates the property getter only for its effect and discards the value.
        _ = context.__xx__xxx___xxx_x__x___x;
        ___x_xx_x___xxx_x__xxxx_._xxxx_____xx____xxx thought = context._xxx__x_xxx_xx___xxx_x__.__xx_x_______x___xxx__xx<___x_xx_x___xxx_x__xxxx_._xxxx_____xx____xxx>(thoughtId);
        // Falls back to a second lookup when the first returns null. The thought may still be null
        // and is forwarded as is.
        if (thought == null)
            thought = context._xxx__x_xxx_xx___xxx_x__._xxxxx_xx_x____xxxx__x_<___x_xx_x___xxx_x__xxxx_._xxxx_____xx____xxx>(
                thoughtId);
        // Bulk lookup of the listed ids, with true passed as the second argument.
        List<___x_xx_x___xxx_x__xxxx_._xxxx_____xx____xxx> thoughts =
            context._xxx__x_xxx_xx___xxx_x__.___xxx_x_____x_x__x___(thoughtIds, true);
        return _xx_xx___xx_xxx_xx(context, thought, thoughts, relation, option, linkItems, thoughtItems, thoughtTexts, thoughtTextLists,
            textResolver);
    }

    /// <summary>
    /// Returns false when no stored link exists between the two thoughts in either direction.
    /// Otherwise it reports whether a Type thought sits at the end that the link's relation points
    /// to.
    /// </summary>
    private bool __xx_xx__x_x_x_x__x_x(__xxxxxxx_x_x__x___x__xx context, ___x_xx_x___xxx_x__xxxx_._xxxx_____xx____xxx first, ___x_xx_x___xxx_x__xxxx_._xxxx_____xx____xxx second)
    {
        // Tries both id orders, so argument order does not matter to the search.
        ___x_xx_x___xxx_x__xxxx_.___xx_xxxx_xxxx___x_ link = context._xxx__x_xxx_xx___xxx_x__.______xxxx_xx_x_x__xxx(first.Id, second.Id) ??
                                                          context._xxx__x_xxx_xx___xxx_x__.______xxxx_xx_x_x__xxx(second.Id, first.Id);
        if (link == null)
        {
            return false;
        }

        // Swaps the pair so that first is always the link's ThoughtIdA end.
        if (link.ThoughtIdA != first.Id)
        {
            ___x_xx_x___xxx_x__xxxx_._xxxx_____xx____xxx temp = second;
            second = first;
            first = temp;
        }

        // For this relation a Type thought at either end is enough.
        if (link.Relation == ___x_xx_x___xxx_x__xxxx_._xx_x__x__xx__xx____xxx_._xxxxxx__xxxxxx_x_xxxxxx)
        {
            if (first.Kind == ___x_xx_x___xxx_x__xxxx_.__x_xx__x_xx__xx___x_xx_.Type ||
                second.Kind == ___x_xx_x___xxx_x__xxxx_.__x_xx__x_xx__xx___x_xx_.Type)
            {
                return true;
            }
        }
        else if ((link.Relation == ___x_xx_x___xxx_x__xxxx_._xx_x__x__xx__xx____xxx_.__xxxx__xx_xxx_x_xx_____
                     ? second
                     : first).Kind == ___x_xx_x___xxx_x__xxxx_.__x_xx__x_xx__xx___x_xx_.Type)
        {
            return true;
        }
        
        return false;
    }
}
