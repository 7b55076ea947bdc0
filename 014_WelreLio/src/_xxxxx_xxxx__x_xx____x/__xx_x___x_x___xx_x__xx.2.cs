/*
 * Checks and classifies a proposed relation between two thoughts, resolves a thought by id before
 * handing off to an overload, and tests whether an existing link between two thoughts has a
 * Type-kind thought on a particular side. The classifier first rejects invalid pairs, then
 * rewrites the ___xx__x_xx__xx relation into its mirror by swapping the two thoughts. It then
 * picks a meaning from the kind of the first thought, the relation and sometimes the kind of the
 * second. Last come two lookups in data that brain holds per Kind, and, if asked, the removal of
 * an older conflicting Type link. Every failure is returned as a result built from an array of
 * error strings, not thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio._xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx;
using WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x;
using WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_x__x_x___x_x_xxxx_;
using WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_x__xxxx_xxxx_____x;
using static WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_x__x_x___x_x_xxxx_;

namespace WelreLio._xxxxx_xxxx__x_xx____x
{
    public partial class __xx_x___x_x___xx_x__xx
    {
        /// <summary>
        /// Classifies the pair (thoughtA, thoughtB, relation) into a meaning and reports the
        /// normalized pair through the out parameters. Every out value is assigned before the first
        /// return, so a caller reads defined values even when a failure comes back. When
        /// replaceExisting is true and the meaning is one of the two Type-link meanings, this
        /// method can also remove an existing link through _____xx_x_xxx____xx__x__ before it
        /// returns. So it is not always free of side effects.
        /// </summary>
        private WelreLio._xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx.____x_xxxxx_xxx_x__x__ ___xxxxx_xxxxx___x__x_(__x_xx___x____xxx_x_x brain, WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_x__xxxx_xxxx_____x thoughtA, WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_x__xxxx_xxxx_____x thoughtB, WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_x__x_x___x_x_xxxx_ relation, out WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_x__xxxx_xxxx_____x resultA, out WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_x__xxxx_xxxx_____x resultB, out WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_x__x_x___x_x_xxxx_ resultRelation, out WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.___x_xxxxx__x_x_x_x_x_x meaning, out bool swapped, bool replaceExisting)
        {
            meaning = WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.___x_xxxxx__x_x_x_x_x_x.___x__x__xxxxxxx_xxx_xxx;
            swapped = false;
            resultA = thoughtA;
            resultB = thoughtB;
            resultRelation = relation;
            // A thought cannot be related to itself, so two thoughts with equal Id values are
            // rejected before any kind is read.
            if (resultA.Id == resultB.Id)
            {
                return WelreLio._xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx._xxx__x__x_x_xxxx_x__x<WelreLio._xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx.____x_xxxxx_xxx_x__x__>._xxx_______x____x_x_xxxx(new string[]{__x_x___x_______x____("", "a\u0002\u00AD}#1v@\u0001F½")});
            }
            // Both the _xx____xxx____xxx____xxx member and the default value of the relation type
            // are refused here, so none of the branches below ever sees them.
            if (resultRelation == WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_x__x_x___x_x_xxxx_._xx____xxx____xxx____xxx || resultRelation == default)
            {
                return WelreLio._xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx._xxx__x__x_x_xxxx_x__x<WelreLio._xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx.____x_xxxxx_xxx_x__x__>._xxx_______x____x_x_xxxx(new string[]{__x_x___x_______x____("", "1\u0087\u0091m")});
            }
            WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_x__xxxx_xxxx_____x temp;
            // The ___xx__x_xx__xx relation is only handled as its mirror. Swapping A and B and
            // switching to ___xx__x_x__x_xx___xx_xx means the later branches need one direction
            // only, and swapped tells the caller that resultA and resultB are reversed. Example:
            // relation ___xx__x_xx__xx with A of kind Normal and B of kind Type becomes A Type, B
            // Normal, which gives ___x_x__xx_x_x___x______ below.
            if (resultRelation == WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_x__x_x___x_x_xxxx_.___xx__x_xx__xx)
            {
                temp = resultA;
                resultA = resultB;
                resultB = temp;
                resultRelation = WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_x__x_x___x_x_xxxx_.___xx__x_x__x_xx___xx_xx;
                swapped = true;
            }
            WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.___x_x____xxxxx__x_x_x_x kindA = resultA.Kind;
            WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.___x_x____xxxxx__x_x_x_x kindB = resultB.Kind;
            // The kinds are read after the swap, so kindA always belongs to resultA. An Event
            // thought on either side stops the call, whatever the relation is.
            if (kindA == WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.___x_x____xxxxx__x_x_x_x.Event || kindB == WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.___x_x____xxxxx__x_x_x_x.Event)
            {
                return WelreLio._xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx._xxx__x__x_x_xxxx_x__x<WelreLio._xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx.____x_xxxxx_xxx_x__x__>._xxx_______x____x_x_xxxx(new string[]{__x_x___x_______x____("Ñù¾ÄØÇß¬¸»ö©\u008BË\u0091\u008Bdi{s=MEDX,.*u0\n\u0004\u001AX\u0008çþ´éÇØÅÒÍ±©·úÌÈ\u008A\u0080\u0098kx3nIGZQU0k90\u000E\u0003\u001DU\u001Dñï±ôúÁÌ×Ââ¦¾»§", "û¾\u0085PmdýÛO-ê_È~")});
            }
            // Fallback message, returned when no branch below sets a meaning. Only the Type branch
            // with an unsupported kindB replaces it.
            string error = __x_x___x_______x____("Èþ·ÿÑØÖ×±¼ï¢²Ä\u0088\u0080\u009C`|j6tJ]SU)#n95\r\u0001Q\u000F\u001Eõ\u00ADæþÓÜÕÄÊ\u00A0¨ó÷Á\u009D\u0081\u009D\u0093j{}:QZ@TQ!&", "");
            // For a Normal first thought, the meaning depends on neither the relation nor kindB.
            if (kindA == WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.___x_x____xxxxx__x_x_x_x.Normal)
            {
                meaning = WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.___x_xxxxx__x_x_x_x_x_x._xx__xx_xx_xx__x_x_x;
            }
            else if (kindA == WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.___x_x____xxxxx__x_x_x_x.System)
            {
                // A System first thought also gets one fixed meaning, whatever the relation and
                // kindB are.
                meaning = WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.___x_xxxxx__x_x_x_x_x_x._xxx_x_x_xxx__x__x_xxx;
            }
            else if (kindA == WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.___x_x____xxxxx__x_x_x_x.Tag)
            {
                // A Tag first thought with ___xx__x_x__x_xx___xx_xx toward a Normal or Type
                // thought gets one meaning, and toward another Tag it gets a second one. Any other
                // kindB leaves meaning as it was, so the call fails further down.
                if (resultRelation == WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_x__x_x___x_x_xxxx_.___xx__x_x__x_xx___xx_xx)
                {
                    if (kindB == WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.___x_x____xxxxx__x_x_x_x.Normal || kindB == WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.___x_x____xxxxx__x_x_x_x.Type)
                    {
                        meaning = WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.___x_xxxxx__x_x_x_x_x_x._x__x_xxx__x__x__xx_x_;
                    }
                    else if (kindB == WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.___x_x____xxxxx__x_x_x_x.Tag)
                    {
                        meaning = WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.___x_xxxxx__x_x_x_x_x_x._x__x_xx_xx_xx__x_x__;
                    }
                }
                else if (resultRelation == WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_x__x_x___x_x_xxxx_._xx_xxxx___xxx_x_x_xx)
                {
                    // With the _xx_xxxx___xxx_x_x_xx relation, Tag, Type and Normal first thoughts
                    // all end up with this same meaning.
                    meaning = WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.___x_xxxxx__x_x_x_x_x_x._xx__xx_xx_xx__x_x_x;
                }
            }
            else if (kindA == WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.___x_x____xxxxx__x_x_x_x.Type)
            {
                // For a Type first thought, ___xx__x_x__x_xx___xx_xx toward Normal and toward Type
                // give two different meanings. Any other kindB also selects a more specific error
                // message.
                if (resultRelation == WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_x__x_x___x_x_xxxx_.___xx__x_x__x_xx___xx_xx)
                {
                    if (kindB == WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.___x_x____xxxxx__x_x_x_x.Normal)
                    {
                        meaning = WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.___x_xxxxx__x_x_x_x_x_x.___x_x__xx_x_x___x______;
                    }
                    else if (kindB == WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.___x_x____xxxxx__x_x_x_x.Type)
                    {
                        meaning = WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.___x_xxxxx__x_x_x_x_x_x._x___xx_x_xxxx_x_xxx_x;
                    }
                    else
                    {
                        error = __x_x___x_______x____("ðÖ\u009F§¹\u00A0¾\u008F\u0099\u0084×\u008Ai-wiGHDR\u001E,\"%;\r\u0001\u000BV\u0011íåù¹×ÆÝ\u0095Î¦»¤½¬\u0092\u0088\u0090Û.*eyx\u0006NUU,&$w<\0L\u0012Zâàæúù\u0084ÄÔ\u0099¡çº¬¬\u0086", "*)\u0088ÕMÈpÎã");
                    }
                }
                else if (resultRelation == WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_x__x_x___x_x_xxxx_._xx_xxxx___xxx_x_x_xx)
                {
                    meaning = WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.___x_xxxxx__x_x_x_x_x_x._xx__xx_xx_xx__x_x_x;
                }
            }
            // The check is against the meaning type's default. Any combination that no branch
            // above handles, such as a Tag first thought with a relation other than the two
            // tested, lands here and returns the stored error.
            if (meaning == default)
            {
                return WelreLio._xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx._xxx__x__x_x_xxxx_x__x<WelreLio._xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx.____x_xxxxx_xxx_x__x__>._xxx_______x____x_x_xxxx(new string[]{error});
            }
            // For a Type-to-Type link, brain's Type-kind data is queried with resultB.Id and then
            // resultA.Id. A true answer rejects the link before anything is changed.
            if (meaning == WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.___x_xxxxx__x_x_x_x_x_x._x___xx_x_xxxx_x_xxx_x && _xxxxx__x_____xx___xx_x(brain._x_x__xxxx_x__x___xxx_xx, WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.___x_x____xxxxx__x_x_x_x.Type).Item._xx_x_xxx__xx_xxx__x__x(resultB.Id)._x__xx__xxx_xx_x____xxx_(resultA.Id))
            {
                return WelreLio._xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx._xxx__x__x_x_xxxx_x__x<WelreLio._xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx.____x_xxxxx_xxx_x__x__>._xxx_______x____x_x_xxxx(new string[]{__x_x___x_______x____("ãÇ\u0090ÖÊ±©¾ª\u0095È\u009B\u0099Ýf~v{UM\u000F_S2*>0\u0004G\u0002\u001C\u0012èªæùì\u0086ßÑÊ·¬££»\u0081ÌÞÚaps{wF\u000CGC1-<", "")});
            }
            // The same test runs for a Tag-to-Tag link, using the Tag-kind data instead.
            if (meaning == WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.___x_xxxxx__x_x_x_x_x_x._x__x_xx_xx_xx__x_x__ && _xxxxx__x_____xx___xx_x(brain._x_x__xxxx_x__x___xxx_xx, WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.___x_x____xxxxx__x_x_x_x.Tag).Item._xx_x_xxx__xx_xxx__x__x(resultB.Id)._x__xx__xxx_xx_x____xxx_(resultA.Id))
            {
                return WelreLio._xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx._xxx__x__x_x_xxxx_x__x<WelreLio._xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx.____x_xxxxx_xxx_x__x__>._xxx_______x____x_x_xxxx(new string[]{__x_x___x_______x____("Ëÿ¸þÒÙÑÖ²½ð£±Å\u008F\u0081\u009Fc}u7wKZRV(,o:4\n\0R\u000Eáô®çùÒßÔËË£©ôöÂ\u008A\u0089\u0094\u0092on4oCNC", "é,l\u0008\u0003Y1\t`¥q")});
            }
            // Replacement runs only after every check has passed, so a rejected call never removes
            // a link.
            if (replaceExisting)
            {
                if (meaning == WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.___x_xxxxx__x_x_x_x_x_x._x___xx_x_xxxx_x_xxx_x || meaning == WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.___x_xxxxx__x_x_x_x_x_x.___x_x__xx_x_x___x______)
                {
                    // Gathers the links that brain returns for resultB as Type and keeps only
                    // those with either Type-link meaning. Only the first match is looked at, even
                    // if there are several.
                    List<WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.__xxxx__xxx__xx_xxx_xx_x> existingLinks = brain._xxxxxx___x___x___x___._x__xx__x__xxx_x_x__x__(resultB.Id, WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.___x_x____xxxxx__x_x_x_x.Type).Where(link => link.Meaning == WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.___x_xxxxx__x_x_x_x_x_x.___x_x__xx_x_x___x______ || link.Meaning == WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.___x_xxxxx__x_x_x_x_x_x._x___xx_x_xxxx_x_xxx_x).ToList();
                    if (existingLinks.Count > 0)
                    {
                        WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.__xxxx__xxx__xx_xxx_xx_x existingLink = existingLinks[0];
                        // If that link already starts at resultA, the request duplicates it and
                        // fails instead of deleting it and adding it again.
                        if (existingLink.ThoughtIdA == resultA.Id)
                        {
                            return WelreLio._xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx._xxx__x__x_x_xxxx_x__x<WelreLio._xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx.____x_xxxxx_xxx_x__x__>._xxx_______x____x_x_xxxx(new string[]{__x_x___x_______x____("Ì÷Ã\u008DÆÞ³¼µ¤ª\u0080\u0088Ó\u0096kg{7\u007FI^V[%1o3%\r\u0018\u0006\n", "")});
                        }
                        // Otherwise the older link is removed. If the removal reports failure, its
                        // own Errors are passed on unchanged.
                        WelreLio._xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx.____x_xxxxx_xxx_x__x__ result = _____xx_x_xxx____xx__x__(brain, new List<Guid>(){existingLink.Id});
                        if (!result._x___xxx_x_x__x_x_x__x_())
                        {
                            return WelreLio._xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx._xxx__x__x_x_xxxx_x__x<WelreLio._xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx.____x_xxxxx_xxx_x__x__>._xxx_______x____x_x_xxxx(result.Errors);
                        }
                    }
                }
            }
            // This is the one exit that carries no error message. The computed meaning reaches the
            // caller only through the out parameter.
            return WelreLio._xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx.____x_xxxxx_xxx_x__x__.__xx__xx__x__xx_x_xx_x__(null);
        }
        /// <summary>
        /// Resolves thoughtId and thoughtIds to thought objects and hands everything to the
        /// overload that takes objects. The optional dictionaries and nameResolver are forwarded as
        /// given, including null. If brain's flag is false, nothing is looked up and an
        /// argument-free result from the generic helper is returned.
        /// </summary>
        private WelreLio._xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx._xxx_x___xx_x__x__xxx_x _xx_xxx__x____x______x_x(__x_xx___x____xxx_x_x brain, Guid thoughtId, List<Guid> thoughtIds, WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_x__x_x___x_x_xxxx_ relation, bool option, Dictionary<WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.__xxxx__xxx__xx_xxx_xx_x, List<WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x__x_xx__x_x_xxx_xx_x>> linkData = null, Dictionary<Guid, List<WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.__x___xx_xxxxxx__xx___x_>> thoughtData = null, Dictionary<Guid, string> names = null, Dictionary<Guid, List<string>> nameLists = null, Func<Guid, string> nameResolver = null)
        {
            if (!brain._x_x__xxxx_x__x___xxx_xx.____xx_x___xx_x__x_x____)
            {
                return WelreLio._xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx._xxx__x__x_x_xxxx_x__x<WelreLio._xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx._xxx_x___xx_x__x__xxx_x>.___xx_x_xxxx_x__x_x__x__();
            }
            // Reads this member of brain and discards the value, so only whatever its getter does
            // has any effect.
            _ = brain._____x___xx__xx___x____;
            // Two lookups are tried in turn. If both give null, thought is passed on as null.
            WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_x__xxxx_xxxx_____x thought = brain._xxxxxx___x___x___x___._x__x___xxxxx__x_x__xx__<WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_x__xxxx_xxxx_____x>(thoughtId);
            if (thought == null)
            {
                thought = brain._xxxxxx___x___x___x___._xx_x_x___x_xx_xx_____x_<WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_x__xxxx_xxxx_____x>(thoughtId);
            }
            // The true argument is passed with the whole id list, and the list is not checked
            // here.
            List<WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_x__xxxx_xxxx_____x> thoughts = brain._xxxxxx___x___x___x___.__x__xx_xxx_xxx_x_xx_xxx(thoughtIds, true);
            return _xx_xxx__x____x______x_x(brain, thought, thoughts, relation, option, linkData, thoughtData, names, nameLists, nameResolver);
        }
        /// <summary>
        /// Looks for a link between the two thoughts in either order and reports whether a Type
        /// thought sits on the side its relation singles out.
        /// </summary>
        private bool ____xxxx__x_x_xx_xx_x_xx(__x_xx___x____xxx_x_x brain, WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_x__xxxx_xxxx_____x first, WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_x__xxxx_xxxx_____x second)
        {
            // The lookup is tried with the ids in both orders, so the caller does not need to know
            // which thought the link starts from.
            WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.__xxxx__xxx__xx_xxx_xx_x link = brain._xxxxxx___x___x___x___._x___xx__x__xx_xxxxx_x_x(first.Id, second.Id) ?? brain._xxxxxx___x___x___x___._x___xx__x__xx_xxxxx_x_x(second.Id, first.Id);
            if (link == null)
            {
                return false;
            }
            // After this swap, first is the thought whose Id equals the link's ThoughtIdA, so the
            // checks below read the link in its stored direction.
            if (link.ThoughtIdA != first.Id)
            {
                WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_x__xxxx_xxxx_____x temp = second;
                second = first;
                first = temp;
            }
            // For _xx_xxxx___xxx_x_x_xx a Type on either side is enough. For
            // ___xx__x_x__x_xx___xx_xx only second is checked, and for any other relation only
            // first. Example: a stored link from a Tag to a Type with ___xx__x_x__x_xx___xx_xx
            // returns true.
            if (link.Relation == WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_x__x_x___x_x_xxxx_._xx_xxxx___xxx_x_x_xx)
            {
                if (first.Kind == WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.___x_x____xxxxx__x_x_x_x.Type || second.Kind == WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.___x_x____xxxxx__x_x_x_x.Type)
                {
                    return true;
                }
            }
            else if ((link.Relation == WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_x__x_x___x_x_xxxx_.___xx__x_x__x_xx___xx_xx ? second : first).Kind == WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.___x_x____xxxxx__x_x_x_x.Type)
            {
                return true;
            }
            // Reached when no link was found or when the side that was checked is not of kind
            // Type.
            return false;
        }
    }
}
