/*
 * Validates a requested link between two thoughts and derives its stored direction and meaning
 * from the kinds of the two ends, answers whether two thoughts are linked in a way that involves a
 * Type thought, and resolves ids before delegating to an object-based overload. The validator
 * first normalises the direction, swapping ends for one relation so that later checks see a single
 * canonical form. It then rejects meanings that the kind combination does not allow and, on
 * request, replaces a target's existing type link before reporting success. Callers read the
 * normalised ends, relation, meaning and swap flag from its out parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_;
using WelreLio._x_xxx__xx_xxx___.ServiceResults;

namespace WelreLio._x_xxx__xx_xxx___
{
    public partial class ___xx_x_x_x_x_xxxxxx__x_
    {
        /// <summary>
        /// Returns an error result for each rejected request and otherwise a success result with a
        /// null item; the out values are assigned before the first return, so callers can read them
        /// on every path. Example: thoughtA is Normal, thoughtB is Tag and the relation is
        /// _xx____xx_xx__x___x_. The ends are swapped so that source is thoughtB, and the relation
        /// becomes ___xxxxx__xxx_xx__x____x. A Tag source with a Normal target then gives meaning
        /// __xxx_x__x__xxx_x_xxxx_x, with swapped true.
        /// </summary>
        private __xx____x__xxxx_xx_xxxx __xx___x__xx__xxx_x_xx_(___x_____x_xxxx__xxxxxxx context, ___xxxxx_x_xx___xx__xx_ thoughtA, ___xxxxx_x_xx___xx__xx_ thoughtB, __x_xx____x_xx__x_xx_ requestedRelation, out ___xxxxx_x_xx___xx__xx_ source, out ___xxxxx_x_xx___xx__xx_ target, out __x_xx____x_xx__x_xx_ relation, out _xxx__xxx__x_____x__xx__ meaning, out bool swapped, bool replaceExistingType)
        {
            // If no kind branch below assigns a meaning, this initial value remains, and the later
            // numeric-zero check decides whether the request fails.
            meaning = _xxx__xxx__x_____x__xx__.____x_xx___xxxx_xx_xxx_x;
            swapped = false;
            source = thoughtA;
            target = thoughtB;
            relation = requestedRelation;

            // A thought cannot be linked to itself; only the Ids are compared.
            if (source.Id == target.Id)
            {
                return ServiceResultBase<__xx____x__xxxx_xx_xxxx>.CreateError(new string[] { ___x_xx_x___x_x___xx_xx_("ùÝÛ£¤ªö©\u008BË\u009E\u0090oc/br\u0004_Z\\`4/89C\u001E\u0019\u0017\náåà", "\u0008}\u0006!5") });
            }
            // Rejects this relation member and also an unset relation whose numeric value is 0.
            if (relation == __x_xx____x_xx__x_xx_._x_xx_x______x__xxxx__xx || (int)relation == 0)
            {
                return ServiceResultBase<__xx____x__xxxx_xx_xxxx>.CreateError(new string[] { ___x_xx_x___x_x___xx_xx_("kNXS+?r5\t\t\u0005U", "ÃË¸ß=ãáK+¼") });
            }
            // This relation is stored reversed: the ends trade places and the relation becomes
            // ___xxxxx__xxx_xx__x____x, so every kind check below sees only the canonical
            // direction.
            if (relation == __x_xx____x_xx__x_xx_._xx____xx_xx__x___x_)
            {
                ___xxxxx_x_xx___xx__xx_ previousSource = source;
                source = target;
                target = previousSource;
                relation = __x_xx____x_xx__x_xx_.___xxxxx__xxx_xx__x____x;
                swapped = true;
            }
            _xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_____x___xx_x____x sourceKind = source.Kind;
            _xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_____x___xx_x____x targetKind = target.Kind;
            // A link fails if either end is an Event, before any meaning is derived.
            if (sourceKind == _xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_____x___xx_x____x.Event || targetKind == _xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_____x___xx_x____x.Event)
            {
                return ServiceResultBase<__xx____x__xxxx_xx_xxxx>.CreateError(new string[] { ___x_xx_x___x_x___xx_xx_("", "\u009EÌ¶=Gq]") });
            }
            // Default error for kind combinations that leave meaning unset; only a Type source
            // with a target that is neither Normal nor Type replaces it with a more specific
            // message.
            var errorMessage = ___x_xx_x___x_x___xx_xx_("Ïû¼ÂÞÅÝÒ¶¹ô¯\u008DÉ\u0093\u0085\u009Bgyq;KGFVR,(s6\u0008\u0006\u0004V\nåø²ëÅÖÛÐÏ·¯µøòÆ\u0098\u009A\u0090mefv?V_[Y.,=", "\"q\u00A0Z\u0082\u0095");
            // A Normal or System source decides the meaning on its own, whatever the relation or
            // target kind.
            if (sourceKind == _xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_____x___xx_x____x.Normal)
            {
                meaning = _xxx__xxx__x_____x__xx__._xx_x_____x__x_xxx__x__;
            }
            else if (sourceKind == _xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_____x___xx_x____x.System)
            {
                meaning = _xxx__xxx__x_____x__xx__.___x_x__x____x______;
            }
            else if (sourceKind == _xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_____x___xx_x____x.Tag)
            {
                if (relation == __x_xx____x_xx__x_xx_.___xxxxx__xxx_xx__x____x)
                {
                    // Tag to Normal and Tag to Type share one meaning; any other target kind
                    // leaves meaning unset.
                    if (targetKind == _xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_____x___xx_x____x.Normal || targetKind == _xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_____x___xx_x____x.Type)
                    {
                        meaning = _xxx__xxx__x_____x__xx__.__xxx_x__x__xxx_x_xxxx_x;
                    }
                    else if (targetKind == _xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_____x___xx_x____x.Tag)
                    {
                        meaning = _xxx__xxx__x_____x__xx__.___xx__x_x_xxxx_x_____x;
                    }
                }
                else if (relation == __x_xx____x_xx__x_xx_.____x__x___xxxxx__x__x_)
                {
                    meaning = _xxx__xxx__x_____x__xx__._xx_x_____x__x_xxx__x__;
                }
            }
            else if (sourceKind == _xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_____x___xx_x____x.Type)
            {
                if (relation == __x_xx____x_xx__x_xx_.___xxxxx__xxx_xx__x____x)
                {
                    if (targetKind == _xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_____x___xx_x____x.Normal)
                    {
                        meaning = _xxx__xxx__x_____x__xx__._xx_xxx__x__xx__x_x_xx_x;
                    }
                    else if (targetKind == _xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_____x___xx_x____x.Type)
                    {
                        meaning = _xxx__xxx__x_____x__xx__.___xxx_xxxxxx____xxx_xx;
                    }
                    else
                    {
                        errorMessage = ___x_xx_x___x_x___xx_xx_(";ï¨îâéÁÆÂÍà³¡õ¿\u0091\u008F\u0090\u008Ce'g{jBFX\\\u001F*$:0B\u001E\u0011\u0004^÷éâïÄÛÛÓÙäæò\u00AD\u0081\u0080Î\u0096\u009Dje}m\0EK\u0015]c)913\u0002M\u001B\u001D¢è°ãçÕÉ", "KöRå#¦\u0094¾ïr°U\u0002");
                    }
                }
                else if (relation == __x_xx____x_xx__x_xx_.____x__x___xxxxx__x__x_)
                {
                    meaning = _xxx__xxx__x_____x__xx__._xx_x_____x__x_xxx__x__;
                }
            }

            // Any combination not matched above ends here with the current errorMessage.
            if ((int)meaning == 0)
            {
                return ServiceResultBase<__xx____x__xxxx_xx_xxxx>.CreateError(new string[] { errorMessage });
            }

            // For Type-to-Type links, the Type-kind lookup is queried for target and then for
            // source, and a true result rejects the link. The Tag-to-Tag check below uses the same
            // pattern with the Tag kind.
            if (meaning == _xxx__xxx__x_____x__xx__.___xxx_xxxxxx____xxx_xx && _xx_xx_xx___xxxxxxxx__x_(context.__x_xx_x__xxxxxx_xxx_xx, _xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_____x___xx_x____x.Type).Item.___x___xx_x__x_xxx___x__(target.Id).____xxx__x___xxxxxxx_xx_(source.Id))
            {
                return ServiceResultBase<__xx____x__xxxx_xx_xxxx>.CreateError(new string[] { ___x_xx_x___x_x___xx_xx_("èÞ\u0097ß±¸¶·\u0091\u009CÏ\u0082\u0092%oa\u007F@\\J\u0016T*=35\t\u0003N\u0019\u0015íá±ïþÕ\u008DÆÞ³¼µ¤ª\u0080\u0088Ó×\"jitrLO\u0013N88*%", "E\u001Dç_U¸³\u009FB4ë\u00010<") });
            }
            if (meaning == _xxx__xxx__x_____x__xx__.___xx__x_x_xxxx_x_____x && _xx_xx_xx___xxxxxxxx__x_(context.__x_xx_x__xxxxxx_xxx_xx, _xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_____x___xx_x____x.Tag).Item.___x___xx_x__x_xxx___x__(target.Id).____xxx__x___xxxxxxx_xx_(source.Id))
            {
                return ServiceResultBase<__xx____x__xxxx_xx_xxxx>.CreateError(new string[] { ___x_xx_x___x_x___xx_xx_("dB\u0013[5<*;-\u0010K\u0006\u0016\u00A0äüðý×Ï\u0091ÑÑ°¬¸²\u0086É\u009C\u009E\u0090m-czQ\tBRO0) .\u0004\u000CO[]çòñõÉÄ\u008EÁÝ¤¹", "£g\u000F\u000B9ÓB") });
            }
            // Only the two type meanings are replaced; other meanings skip this block entirely.
            if (replaceExistingType)
            {
                if (meaning == _xxx__xxx__x_____x__xx__.___xxx_xxxxxx____xxx_xx || meaning == _xxx__xxx__x_____x__xx__._xx_xxx__x__xx__x_x_xx_x)
                {
                    // Collects target's Type-kind links that carry either type meaning.
                    var typeLinks = context._xxx__xx_x_x_x___x._xx__x_x_xxx_x__xx_x_x_x(target.Id, _xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_____x___xx_x____x.Type).Where(candidate => candidate.Meaning == _xxx__xxx__x_____x__xx__._xx_xxx__x__xx__x_x_xx_x || candidate.Meaning == _xxx__xxx__x_____x__xx__.___xxx_xxxxxx____xxx_xx).ToList();
                    if (typeLinks.Count > 0)
                    {
                        // Only the first matching link is considered, even if several exist.
                        var existingLink = typeLinks[0];
                        // If that link already starts at the same source, the request fails
                        // instead of being replaced.
                        if (existingLink.ThoughtIdA == source.Id)
                        {
                            return ServiceResultBase<__xx____x__xxxx_xx_xxxx>.CreateError(new string[] { ___x_xx_x___x_x___xx_xx_("±\u0084\u0096Úplab{VXV^a$&86D\n\u001E\u000Båæêì¼ÆÒØËËµ", "\u0001l\u001B]\r+Ï¼") });
                        }

                        // The existing link's Id is passed to _xxx_xxx__x____xxx___xx before the
                        // new link is accepted; if that call fails, its errors are returned
                        // unchanged.
                        __xx____x__xxxx_xx_xxxx id = _xxx_xxx__x____xxx___xx(context, new() { existingLink.Id });
                        if (!id.Succeeded())
                        {
                            return ServiceResultBase<__xx____x__xxxx_xx_xxxx>.CreateError(id.Errors);
                        }
                    }
                }
            }
            return __xx____x__xxxx_xx_xxxx.___xx_x___xx______xx__(null);
        }
        /// <summary>
        /// Resolves Guid ids to thought objects and forwards all optional dictionaries and the text
        /// provider unchanged to the object-based overload.
        /// </summary>
        private __x_xx___x__x____x_x___ _xxx_x___xxxxx_x_xx_x__(___x_____x_xxxx__xxxxxxx context, System.Guid thoughtId, List<System.Guid> thoughtIds, __x_xx____x_xx__x_xx_ relation, bool option, Dictionary<_xxx_x_x_xxx_xxxxxxxx_x_.___xxx__xx_x_x_x_xxxx_x, List<_xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__>>? linkData = null, Dictionary<System.Guid, List<_xxx_x_x_xxx_xxxxxxxx_x_._x___xx_x_xx_xx_x____x_x>>? thoughtData = null, Dictionary<System.Guid, string>? thoughtTexts = null, Dictionary<System.Guid, List<string>>? thoughtLabels = null, Func<System.Guid, string>? textProvider = null)
        {
            // When this context flag is false, returns the _xxx_x_xx_xx_x_xx_x___x result without
            // loading any thoughts.
            if (!context.__x_xx_x__xxxxxx_xxx_xx.__xx____x_xx_xxx__xxx___)
            {
                return ServiceResultBase<__x_xx___x__x____x_x___>._xxx_x_xx_xx_x_xx_x___x();
            }

            // The property value is discarded; only the property access itself runs here.
            _ = context.___x_x__xxxxx_x_x__xxx_;
            var thought = context._xxx__xx_x_x_x___x._xx___xx_x______xxxx_x<___xxxxx_x_xx___xx__xx_>(thoughtId);
            // Falls back to the second lookup when the first finds nothing; a thought that is
            // still null is forwarded as is.
            if (thought == null)
            {
                thought = context._xxx__xx_x_x_x___x._xx___xxxx__x_x_<___xxxxx_x_xx___xx__xx_>(thoughtId);
            }
            var thoughts = context._xxx__xx_x_x_x___x._xx_____xx_xxxxxxxxxx___(thoughtIds, true);
            return _xxx_x___xxxxx_x_xx_x__(context, thought, thoughts, relation, option, linkData, thoughtData, thoughtTexts, thoughtLabels, textProvider);
        }
        /// <summary>
        /// Returns true only when a link exists between the two thoughts in either direction and
        /// its relation and direction place a Type thought in the deciding position.
        /// </summary>
        private bool _xxxxxxxx_x_x__x___xx__(___x_____x_xxxx__xxxxxxx context, ___xxxxx_x_xx___xx__xx_ first, ___xxxxx_x_xx___xx__xx_ second)
        {
            // Tries the first-to-second direction and, only if that finds nothing, the reverse
            // direction.
            var link = context._xxx__xx_x_x_x___x._x___x_x___x__xx_x_xx_x_(first.Id, second.Id) ?? context._xxx__xx_x_x_x___x._x___x_x___x__xx_x_xx_x_(second.Id, first.Id);
            if (link == null)
            {
                return false;
            }

            // Reorders the locals so that first is always the link's ThoughtIdA, whichever order
            // the caller used.
            if (link.ThoughtIdA != first.Id)
            {
                var previousSecond = second;
                second = first;
                first = previousSecond;
            }

            // For this relation, a Type thought at either end is enough.
            if (link.Relation == _xxx_x_x_xxx_xxxxxxxx_x_.__x_xx____x_xx__x_xx_.____x__x___xxxxx__x__x_)
            {
                if (first.Kind == _xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_____x___xx_x____x.Type || second.Kind == _xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_____x___xx_x____x.Type)
                {
                    return true;
                }
            }
            else if ((link.Relation == _xxx_x_x_xxx_xxxxxxxx_x_.__x_xx____x_xx__x_xx_.___xxxxx__xxx_xx__x____x ? second : first).Kind == _xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_____x___xx_x____x.Type)
            {
                return true;
            }

            return false;
        }
    }
}
