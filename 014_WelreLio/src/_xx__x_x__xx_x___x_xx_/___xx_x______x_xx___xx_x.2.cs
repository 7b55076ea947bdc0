/*
 * Checks a proposed link between two thought entities and works out its meaning. It also turns
 * thought ids into entities before calling an entity-based overload, and tests whether an existing
 * link between two thoughts has a Type thought in the role its relation checks. The link check can
 * reverse one relation by swapping the endpoints. It then takes the meaning from the source kind,
 * the relation and the target kind, and rejects bad cases with failure results. Before reporting
 * success it can remove one conflicting type link. All three methods read the store on the
 * context, and the link check's out values are filled even when it fails.
 */
namespace WelreLio._xx__x_x__xx_x___x_xx_
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public partial class ___xx_x______x_xx___xx_x
    {
        /// <summary>
        /// Returns a failure at the first rule that rejects the link, otherwise a success with a
        /// null payload. thoughtA, thoughtB, linkRelation and swapped are set before any check, so
        /// callers see the reversed direction even when the call fails.
        /// </summary>
        private ___xx_xxxxxxxxx____xx__x.__x_x_x_xxxxxxx_x_xxx_xx _xx_xxxxx__xx_x__x_x_x__(___x_xx_x_xxx___xxxxx_x_ context, __xx___x_x_xx_xxx_______.____x_xxx_x_xxxxxx_x_x_ source, __xx___x_x_xx_xxx_______.____x_xxx_x_xxxxxx_x_x_ target, __xx___x_x_xx_xxx_______.___x_xx__xxxxxxx_x__x relation, out __xx___x_x_xx_xxx_______.____x_xxx_x_xxxxxx_x_x_ thoughtA, out __xx___x_x_xx_xxx_______.____x_xxx_x_xxxxxx_x_x_ thoughtB, out __xx___x_x_xx_xxx_______.___x_xx__xxxxxxx_x__x linkRelation, out __xx___x_x_xx_xxx_______.___xxxxxxx____x___xxxx_ meaning, out bool swapped, bool removeConflictingTypeLinks)
        {
            // meaning starts at this default member and only changes when one of the kind and
            // relation combinations below matches.
            meaning = __xx___x_x_xx_xxx_______.___xxxxxxx____x___xxxx_._xx_x_x_____xx___x____x;
            swapped = false;
            thoughtA = source;
            thoughtB = target;
            linkRelation = relation;

            // A thought cannot be linked to itself; the ids are compared after the out values have
            // been set.
            if (thoughtA.Id == thoughtB.Id)
            {
                return ___xx_xxxxxxxxx____xx__x.__xxx_xxxx_____xxx_xxxx_<___xx_xxxxxxxxx____xx__x.__x_x_x_xxxxxxx_x_xxx_xx>._xx__x__x_xx___x_x____xx(new string[] { _x_xxx_xx_____x__x__xxxx("÷ÇÑÕÒ\u00A0ì§µÁ\u0084\u0086\u0098\u0096%x|:U@J\u0016N%&7y\u0014\u000F\u0001\0\u001Bëþ", "²µ½|I\u0083\u008EUº") });
            }

            // Relation zero, the unset enum value, is rejected along with the named member.
            if (linkRelation == __xx___x_x_xx_xxx_______.___x_xx__xxxxxxx_x__x._x____xx_x__xxxx__xxxx ||
                linkRelation == 0)
            {
                return ___xx_xxxxxxxxx____xx__x.__xxx_xxxx_____xxx_xxxx_<___xx_xxxxxxxxx____xx__x.__x_x_x_xxxxxxx_x_xxx_xx>._xx__x__x_xx___x_x____xx(new string[] { _x_xxx_xx_____x__x__xxxx("ÜÇÃÚÔ¶é¼¾°\u008EÌ", "Ð}þRrù\u0007") });
            }

            // This relation is stored reversed: a link from S to T becomes T to S with the other
            // relation, and swapped tells the caller. Every later check sees only the reversed
            // form, and the kinds read next belong to the swapped pair.
            if (linkRelation == __xx___x_x_xx_xxx_______.___x_xx__xxxxxxx_x__x.__x_x_x_x_xx___________x)
            {
                var temp = thoughtA;
                thoughtA = thoughtB;
                thoughtB = temp;
                linkRelation = __xx___x_x_xx_xxx_______.___x_xx__xxxxxxx_x__x._x____x__xxxx_______x___;
                swapped = true;
            }

            var sourceKind = thoughtA.Kind;
            var targetKind = thoughtB.Kind;

            // An Event thought on either end is refused before any meaning is worked out.
            if (sourceKind == __xx___x_x_xx_xxx_______._x__x__x_x__x__xxx__x.Event ||
                targetKind == __xx___x_x_xx_xxx_______._x__x__x_x__x__xxx__x.Event)
            {
                return ___xx_xxxxxxxxx____xx__x.__xxx_xxxx_____xxx_xxxx_<___xx_xxxxxxxxx____xx__x.__x_x_x_xxxxxxx_x_xxx_xx>._xx__x__x_xx___x_x____xx(new string[] { _x_xxx_xx_____x__x__xxxx("", "") });
            }

            // Message used when no branch sets a meaning; only the branch for a Type source with
            // another target kind replaces it.
            var error = _x_xxx_xx_____x__x__xxxx("", "");
            // Normal and System sources get a fixed meaning whatever the relation or target kind.
            if (sourceKind == __xx___x_x_xx_xxx_______._x__x__x_x__x__xxx__x.Normal)
            {
                meaning = __xx___x_x_xx_xxx_______.___xxxxxxx____x___xxxx_._xxxx___x_x_xxxxx_x_x;
            }
            else if (sourceKind == __xx___x_x_xx_xxx_______._x__x__x_x__x__xxx__x.System)
            {
                meaning = __xx___x_x_xx_xxx_______.___xxxxxxx____x___xxxx_._____xxxxxxx__x_xxx_x___;
            }
            else if (sourceKind == __xx___x_x_xx_xxx_______._x__x__x_x__x__xxx__x.Tag)
            {
                // A Tag source with the reversed-form relation takes its meaning from the target.
                // Normal or Type targets give one value and a Tag target gives another. Any other
                // target kind leaves meaning unchanged.
                if (linkRelation == __xx___x_x_xx_xxx_______.___x_xx__xxxxxxx_x__x._x____x__xxxx_______x___)
                {
                    if (targetKind == __xx___x_x_xx_xxx_______._x__x__x_x__x__xxx__x.Normal ||
                        targetKind == __xx___x_x_xx_xxx_______._x__x__x_x__x__xxx__x.Type)
                    {
                        meaning = __xx___x_x_xx_xxx_______.___xxxxxxx____x___xxxx_._xxx_x__xx_x__xxx_x_xxx;
                    }
                    else if (targetKind == __xx___x_x_xx_xxx_______._x__x__x_x__x__xxx__x.Tag)
                    {
                        meaning = __xx___x_x_xx_xxx_______.___xxxxxxx____x___xxxx_._xxxx_x__xxx_x__x_x____;
                    }
                }
                else if (linkRelation == __xx___x_x_xx_xxx_______.___x_xx__xxxxxxx_x__x.____xxx_x_____x_xxxx_xx)
                {
                    // With the other relation, a Tag source gets the same meaning as a Normal
                    // source.
                    meaning = __xx___x_x_xx_xxx_______.___xxxxxxx____x___xxxx_._xxxx___x_x_xxxxx_x_x;
                }
            }
            else if (sourceKind == __xx___x_x_xx_xxx_______._x__x__x_x__x__xxx__x.Type)
            {
                // A Type source with the reversed-form relation gives distinct meanings for Normal
                // and Type targets. Any other target kind records a specific error, which the zero
                // check below returns.
                if (linkRelation == __xx___x_x_xx_xxx_______.___x_xx__xxxxxxx_x__x._x____x__xxxx_______x___)
                {
                    if (targetKind == __xx___x_x_xx_xxx_______._x__x__x_x__x__xxx__x.Normal)
                    {
                        meaning = __xx___x_x_xx_xxx_______.___xxxxxxx____x___xxxx_._xxx__x_x_xx_x_____xx_xx;
                    }
                    else if (targetKind == __xx___x_x_xx_xxx_______._x__x__x_x__x__xxx__x.Type)
                    {
                        meaning = __xx___x_x_xx_xxx_______.___xxxxxxx____x___xxxx_._____x__xx__x___x_xx;
                    }
                    else
                    {
                        error = _x_xxx_xx_____x__x__xxxx("Lz;C]DRS58s.\u000EH\u000C\u0004\u0018åÿ÷¹ÉÉØÔÐª®ñ´¶\u0088\u0086Ô\u008Cby1jzWXQH6,4wsE\u0018\u0012\u001D¡ëîøóËß\u0092Û¥ç¯õ¿\u008B\u0083\u009D\u009C hh5}\u0003^HHZ", "Ûá\u0094º\u001AÆe");
                    }
                }
                else if (linkRelation == __xx___x_x_xx_xxx_______.___x_xx__xxxxxxx_x__x.____xxx_x_____x_xxxx_xx)
                {
                    // As with Tag, the other relation maps to the Normal-source meaning.
                    meaning = __xx___x_x_xx_xxx_______.___xxxxxxx____x___xxxx_._xxxx___x_x_xxxxx_x_x;
                }
            }

            // A combination that set no meaning keeps the starting member. If the meaning is zero,
            // the call fails with error, which holds the specific message only in the
            // Type-to-other-kind case.
            if (meaning == 0)
            {
                return ___xx_xxxxxxxxx____xx__x.__xxx_xxxx_____xxx_xxxx_<___xx_xxxxxxxxx____xx__x.__x_x_x_xxxxxxx_x_xxx_xx>._xx__x__x_xx___x_x____xx(new string[] { error });
            }

            // For the Type-to-Type meaning, a context list looked up by Type kind is queried with
            // thoughtB's id and the result is tested for thoughtA's id. A true result rejects the
            // link.
            if (meaning == __xx___x_x_xx_xxx_______.___xxxxxxx____x___xxxx_._____x__xx__x___x_xx &&
                _xx____x_x__x_x_xxxx___(context._xx_xxx_x____x_x_xx_x__x, __xx___x_x_xx_xxx_______._x__x__x_x__x__xxx__x.Type).Item!.
                __x_x_x____xxx__xxxx_xx(thoughtB.Id).
                _xx_xx___x_xxxxxxx_xxxx(thoughtA.Id))
            {
                return ___xx_xxxxxxxxx____xx__x.__xxx_xxxx_____xxx_xxxx_<___xx_xxxxxxxxx____xx__x.__x_x_x_xxxxxxx_x_xxx_xx>._xx__x__x_xx___x_x____xx(new string[] { _x_xxx_xx_____x__x__xxxx(">è\u00ADõïÖÌÝÇÊå¸¼ú\u0082\u009A\u008A\u0097\u0089`,ztWIC_Yd';7\u000BG\u0019\u0014\u000F£øôéêÃÞÀÞ¦éý÷½\u009C\u008F\u009F\u0093a)dnn@_", "SK°0F\u0095\u0097Ì0´*") });
            }

            // The same test applies to Tag-to-Tag links, using the list looked up by Tag kind.
            if (meaning == __xx___x_x_xx_xxx_______.___xxxxxxx____x___xxxx_._xxxx_x__xxx_x__x_x____ &&
                _xx____x_x__x_x_xxxx___(context._xx_xxx_x____x_x_xx_x__x, __xx___x_x_xx_xxx_______._x__x__x_x__x__xxx__x.Tag).Item!.
                __x_x_x____xxx__xxxx_xx(thoughtB.Id).
                _xx_xx___x_xxxxxxx_xxxx(thoughtA.Id))
            {
                return ___xx_xxxxxxxxx____xx__x.__xxx_xxxx_____xxx_xxxx_<___xx_xxxxxxxxx____xx__x.__x_x_x_xxxxxxx_x_xxx_xx>._xx__x__x_xx___x_x____xx(new string[] { _x_xxx_xx_____x__x__xxxx("Uu\u0002HDC[(<'z\u0015\u0007O\u0015\u000Fáêæü\u0080ÎÀÃÝ¯£µø³\u008F\u0083\u009FÛtkb8mC\\A^1=53~HL\u0010\u0003âäæõ½ÐÊÕÊ", "ÔbýÞ>\u0007Ï¾") });
            }

            // Only when the flag is set, and only for the two Type-target meanings, an existing
            // type link on thoughtB is replaced.
            if (removeConflictingTypeLinks)
            {
                if (meaning == __xx___x_x_xx_xxx_______.___xxxxxxx____x___xxxx_._____x__xx__x___x_xx ||
                    meaning == __xx___x_x_xx_xxx_______.___xxxxxxx____x___xxxx_._xxx__x_x_xx_x_____xx_xx)
                {
                    // Collects thoughtB's links looked up by Type kind whose meaning is either
                    // Type-target value. ToList makes a list so it can be counted and indexed.
                    var typeLinks = context.__xxxx__x_x_x_xxxxxx___x.___x_x____x_xxx_x_xx_x__(thoughtB.Id, __xx___x_x_xx_xxx_______._x__x__x_x__x__xxx__x.Type)
                        .AsEnumerable()
                        .Where(link =>
                            link.Meaning == __xx___x_x_xx_xxx_______.___xxxxxxx____x___xxxx_._xxx__x_x_xx_x_____xx_xx ||
                            link.Meaning == __xx___x_x_xx_xxx_______.___xxxxxxx____x___xxxx_._____x__xx__x___x_xx)
                        .ToList();

                    if (typeLinks.Count > 0)
                    {
                        // Only the first match is checked and removed; any further matches stay.
                        var existingLink = typeLinks[0];

                        // If that link already starts at thoughtA, the call fails and nothing is
                        // removed.
                        if (existingLink.ThoughtIdA == thoughtA.Id)
                        {
                            return ___xx_xxxxxxxxx____xx__x.__xxx_xxxx_____xxx_xxxx_<___xx_xxxxxxxxx____xx__x.__x_x_x_xxxxxxx_x_xxx_xx>._xx__x__x_xx___x_x____xx(new string[] { _x_xxx_xx_____x__x__xxxx("", "\u0094wÆU*îÝ¾Ï\u009EKc\u0091") });
                        }

                        // Removal goes through the delete method with a one-item id list, and its
                        // errors are passed back unchanged.
                        var removeResult = __x___xxxx_x___xx_xxxxxx(context, new List<Guid>() { existingLink.Id });
                        if (!removeResult._x___x_x__x___xxxxx_x())
                        {
                            return ___xx_xxxxxxxxx____xx__x.__xxx_xxxx_____xxx_xxxx_<___xx_xxxxxxxxx____xx__x.__x_x_x_xxxxxxx_x_xxx_xx>._xx__x__x_xx___x_x____xx(removeResult.Errors);
                        }
                    }
                }
            }

            // Success carries no value; callers read the results from the out parameters.
            return ___xx_xxxxxxxxx____xx__x.__x_x_x_xxxxxxx_x_xxx_xx._x_______x_xxxx_xxxxxx__(null);
        }

        /// <summary>
        /// Turns ids into entities and passes them to the entity-based overload, with every
        /// optional argument passed on unchanged. It returns a failure from a no-argument factory
        /// when a flag on the context member is false.
        /// </summary>
        private ___xx_xxxxxxxxx____xx__x.__x_xxx__xxx_x_xx__x_x __xxx__x__x_xx_x_xxx___x(___x_xx_x_xxx___xxxxx_x_ context, Guid thoughtId, List<Guid> otherThoughtIds, __xx___x_x_xx_xxx_______.___x_xx__xxxxxxx_x__x relation, bool flag, Dictionary<__xx___x_x_xx_xxx_______.__xx_x_x__xx_xxxx__xxx, List<__xx___x_x_xx_xxx_______.__xx___x___x___xx_>>? linkItems = null, Dictionary<Guid, List<__xx___x_x_xx_xxx_______.____x_xx_x__x__x_x___x>>? thoughtItems = null, Dictionary<Guid, string>? texts = null, Dictionary<Guid, List<string>>? textLists = null, Func<Guid, string>? textSelector = null)
        {
            if (!context._xx_xxx_x____x_x_xx_x__x.____x_xx___xxx___x_x__xx)
            {
                return ___xx_xxxxxxxxx____xx__x.__xxx_xxxx_____xxx_xxxx_<___xx_xxxxxxxxx____xx__x.__x_xxx__xxx_x_xx__x_x>._x_xxxxxx_x___xxx___x__();
            }

            _ = context._____xx_xx____x____xxxx;
            // The thought is looked up by one method and, if that gives null, by a second one. It
            // can still be null when passed on.
            var thought = context.__xxxx__x_x_x_xxxxxx___x._xx___xx__xxxxxx____xx__<__xx___x_x_xx_xxx_______.____x_xxx_x_xxxxxx_x_x_>(thoughtId);
            if (thought == null)
            {
                thought = context.__xxxx__x_x_x_xxxxxx___x._xx__xxxx_x_x___xx__x_<__xx___x_x_xx_xxx_______.____x_xxx_x_xxxxxx_x_x_>(thoughtId);
            }

            // The other thoughts are loaded in one call with the true argument and passed to the
            // overload as returned.
            var otherThoughts = context.__xxxx__x_x_x_xxxxxx___x._x_xxxx_____x___x_______(otherThoughtIds, true);

            return this.__xxx__x__x_xx_x_xxx___x(
                context,
                thought,
                otherThoughts,
                relation,
                flag,
                linkItems,
                thoughtItems,
                texts,
                textLists,
                textSelector);
        }

        /// <summary>
        /// Returns true when a link exists between the two thoughts in either direction and a Type
        /// thought is in the role its relation checks. Returns false when there is no link.
        /// </summary>
        private bool _x___xx_xx_x___x_x_x_(___x_xx_x_xxx___xxxxx_x_ context, __xx___x_x_xx_xxx_______.____x_xxx_x_xxxxxx_x_x_ first, __xx___x_x_xx_xxx_______.____x_xxx_x_xxxxxx_x_x_ second)
        {
            // Tries first-to-second, then second-to-first, so a link stored either way is found.
            var e = context.__xxxx__x_x_x_xxxxxx___x._x__x_xxxx_x____x_x__xxx(first.Id, second.Id) ?? context.__xxxx__x_x_x_xxxxxx___x._x__x_xxxx_x____x_x__xxx(second.Id, first.Id);
            if (e == null)
            {
                return false;
            }
            // Swaps the pair so that first is the link's ThoughtIdA, and the role checks below
            // follow the stored direction.
            if (e.ThoughtIdA != first.Id)
            {
                var t = second;
                second = first;
                first = t;
            }
            // For this relation, either end being Type is enough.
            if (e.Relation == __xx___x_x_xx_xxx_______.___x_xx__xxxxxxx_x__x.____xxx_x_____x_xxxx_xx)
            {
                if (first.Kind == __xx___x_x_xx_xxx_______._x__x__x_x__x__xxx__x.Type ||
                    second.Kind == __xx___x_x_xx_xxx_______._x__x__x_x__x__xxx__x.Type)
                {
                    return true;
                }
            }
            else if ((e.Relation == __xx___x_x_xx_xxx_______.___x_xx__xxxxxxx_x__x._x____x__xxxx_______x___ ?
                        second :
                        first).Kind == __xx___x_x_xx_xxx_______._x__x__x_x__x__xxx__x.Type)
            {
                // For the reversed-form relation only second counts; for every other relation only
                // first counts. For example, a Type first linked to a Normal second returns true
                // for every relation except the reversed-form one.
                return true;
            }
            return false;
        }
    }
}
