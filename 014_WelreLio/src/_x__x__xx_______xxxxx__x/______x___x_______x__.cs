/*
 * Checks a proposed link between two thoughts and works out its meaning, resolves thoughts by id
 * before handing them to the overload that takes objects, and tests whether an existing link
 * between two thoughts has a Type thought on the side its relation selects. The validator works on
 * out copies of its inputs. It may swap the two ends so that one relation value is always
 * rewritten as the other. It derives a meaning from the two kinds and the relation and, when asked
 * to replace, deletes a conflicting link already attached to the B end before it reports success.
 * Failures come back as result objects carrying message strings instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace WelreLio._x__x__xx_______xxxxx__x
{
    public partial class ______x___x_______x__
    {

        /// <summary>
        /// Returns a failed result at the first rule that is broken, and otherwise a success
        /// carrying null. The out values are set before any check, so even on failure callers get
        /// the possibly swapped ends, the relation and whatever meaning has been reached. The
        /// meaning is decided by kindA first, then by the relation and kindB.
        /// </summary>
        private WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxxx_xxxx_x_x__x_xxx_x _x__x_____xx__x__x_xx_x_(__xxxx_xxx___x__x_xx__x brain, WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__xx_____x_xx___x___xx_ thoughtA, WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__xx_____x_xx___x___xx_ thoughtB, WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._xxx___x_xx_xx__x__x_x_x relation, out WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__xx_____x_xx___x___xx_ resultA, out WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__xx_____x_xx___x___xx_ resultB, out WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._xxx___x_xx_xx__x__x_x_x resultRelation, out WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._____x____xx_xx_x__xx___ meaning, out bool swapped, bool replaceExisting)
        {
            // Every out parameter is assigned up front because C# requires each one to be set on
            // every return path, and the method returns early in many places.
            meaning = WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._____x____xx_xx_x__xx___.___x_xxx_____x_xx____xx_;
            swapped = false;
            resultA = thoughtA;
            resultB = thoughtB;
            resultRelation = relation;


            // A thought cannot be linked to itself. Ids are compared, so two distinct objects with
            // the same id also fail.
            if (resultA.Id == resultB.Id)
            {
                return WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx.__x__x_x_x___x__xx_x_xx_<WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxxx_xxxx_x_x__x_xxx_x>.__xx__x___x_xx_xxxx_x__(new string[]{_xx___xx___xxxxx_____xx_("", "b5¡w±*^½\u001C¢\u008F-c")});
            }
            // Rejects the relation value compared here as well as the enum's zero value, which is
            // what default(enum) gives an unset relation.
            if (resultRelation == WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._xxx___x_xx_xx__x__x_x_x._x_xx__x_x__x___x_xx_x__ || resultRelation == 0)
            {
                return WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx.__x__x_x_x___x__xx_x_xx_<WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxxx_xxxx_x_x__x_xxx_x>.__xx__x___x_xx_xxxx_x__(new string[]{_xx___xx___xxxxx_____xx_(":áéàúè\u0083ÆØÖÔæ", "")});
            }
            // Normalizes direction: a link given with this relation is rewritten with its ends
            // exchanged and the other relation, so the rules below only handle that form. For
            // example, A=Tag, B=Normal with this relation becomes A=Normal, B=Tag, and swapped
            // tells the caller the ends were exchanged.
            if (resultRelation == WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._xxx___x_xx_xx__x__x_x_x._xxx__xxxxx____x_xx__xxx)
            {
                WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__xx_____x_xx___x___xx_ temp = resultA;
                resultA = resultB;
                resultB = temp;
                resultRelation = WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._xxx___x_xx_xx__x__x_x_x._x_xxx______x_x_x____xx;
                swapped = true;
            }


            // Kinds are read after the swap, so kindA belongs to whichever thought ended up on the
            // A side.
            WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._xx____x__xxx____x______ kindA = resultA.Kind;
            WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._xx____x__xxx____x______ kindB = resultB.Kind;
            // Event thoughts are refused on either end, whatever the relation.
            if (kindA == WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._xx____x__xxx____x______.Event || kindB == WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._xx____x__xxx____x______.Event)
            {
                return WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx.__x__x_x_x___x__xx_x_xx_<WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxxx_xxxx_x_x__x_xxx_x>.__xx__x___x_xx_xxxx_x__(new string[]{_xx___xx___xxxxx_____xx_("eE\u0012X43+8,\u0017J\u0005\u0017_åÿñúÖÌ\u0090ÞÐ³\u00AD¿³\u0085È\u0083\u009F\u0093n,d{R\u0008]SL1.!-\u0005\u0003NX\\æüôöë\u0086ÙÜÔ·®¸£þ\u008E\u0085\u009D\u009Eq)qe{\u0005@V] +6v2\n\u0007\u000B", "cÝª8C\u0007'$\u0018p")});
            }
            // Default message for combinations that no branch below accepts. Only the Type-on-A
            // case with an unsupported B kind replaces it with a more specific message.
            string errorMessage = _xx___xx___xxxxx_____xx_("«\u009FØaszpqS^\u0011LPf.&>\u0003\u001D\u0015W\u0017ëúòöÈÌ\u008FÚÔª\u00A0ò®\u0081\u0094Î\u0087\u0099u~wjTBJ\u0015\u0011c??31\t\u001A\u001A[òûÿõòÀÁ", "ïË\u0085©9+8ê");
            // Normal and System thoughts on the A side get a fixed meaning whatever the relation
            // or kindB. Tag and Type on the A side accept only two relation values, and for one of
            // them only certain kinds on the B side.
            if (kindA == WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._xx____x__xxx____x______.Normal)
            {
                meaning = WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._____x____xx_xx_x__xx___.____x__xx__x_x_x___x_;
            }
            else if (kindA == WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._xx____x__xxx____x______.System)
            {
                meaning = WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._____x____xx_xx_x__xx___._x___x___xx__xx____x__x_;
            }
            else if (kindA == WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._xx____x__xxx____x______.Tag)
            {
                // A Tag on A under the normalized relation accepts a Normal or Type B (one
                // meaning) or a Tag B (a separate meaning that is checked again further down). Any
                // other kindB leaves meaning unassigned.
                if (resultRelation == WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._xxx___x_xx_xx__x__x_x_x._x_xxx______x_x_x____xx)
                {
                    if (kindB == WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._xx____x__xxx____x______.Normal || kindB == WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._xx____x__xxx____x______.Type)
                    {
                        meaning = WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._____x____xx_xx_x__xx___.___x_xx_xxx_x_xx__x____x;
                    }
                    else if (kindB == WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._xx____x__xxx____x______.Tag)
                    {
                        meaning = WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._____x____xx_xx_x__xx___._xx_x_xxxx__xx_x__x__;
                    }
                }
                else if (resultRelation == WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._xxx___x_xx_xx__x__x_x_x.__xxx_xx___xxxx_x_xxxx)
                {
                    // Under this relation a Tag on A gets the same meaning that a Normal A gets.
                    meaning = WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._____x____xx_xx_x__xx___.____x__xx__x_x_x___x_;
                }
            }
            else if (kindA == WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._xx____x__xxx____x______.Type)
            {
                // A Type on A under the normalized relation gives a Normal B and a Type B their
                // own meanings, and rejects any other B kind with its own message. Under the other
                // relation it falls back to the meaning Normal gets.
                if (resultRelation == WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._xxx___x_xx_xx__x__x_x_x._x_xxx______x_x_x____xx)
                {
                    if (kindB == WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._xx____x__xxx____x______.Normal)
                    {
                        meaning = WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._____x____xx_xx_x__xx___.__x_xx_xxx__x__x__xxxx_x;
                    }
                    else if (kindB == WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._xx____x__xxx____x______.Type)
                    {
                        meaning = WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._____x____xx_xx_x__xx___._x__xx____xxx_xx_x_xx__x;
                    }
                    else
                    {
                        errorMessage = _xx___xx___xxxxx_____xx_("Yq\u0006L@O'$ #~\u0011\u0003S\u0019óíîâø\u0084ÂÜÏ¡«§±ü\u008F\u0083\u009F\u0093 pof<QO@MZ591?BDP\u0003\u001Fâ¬ðûÏÆÀÂ\u009D¦®ò¸À\u0084\u0086\u009C\u0090`+}\u007F\0F\u000EAE3/", "");
                    }
                }
                else if (resultRelation == WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._xxx___x_xx_xx__x__x_x_x.__xxx_xx___xxxx_x_xxxx)
                {
                    meaning = WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._____x____xx_xx_x__xx___.____x__xx__x_x_x___x_;
                }
            }
            // Fails with errorMessage when meaning equals zero. Combinations that no branch
            // matched keep the value assigned at the top.
            if (meaning == 0)
            {
                return WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx.__x__x_x_x___x__xx_x_xx_<WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxxx_xxxx_x_x__x_xxx_x>.__xx__x___x_xx_xxxx_x__(new string[]{errorMessage});
            }
            // For the Type-to-Type meaning, a helper built over Type thoughts is queried with
            // resultB.Id and then with resultA.Id, and the link is refused if that returns true.
            // The Tag-to-Tag check below repeats the same test over Tag thoughts. Both use the ids
            // in their post-swap order.
            if (meaning == WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._____x____xx_xx_x__xx___._x__xx____xxx_xx_x_xx__x && _xx___xxx___xxx_xxxxx___(brain._x____x___xx____xxxxxxx_, WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._xx____x__xxx____x______.Type).Item.____x__x_x_x_x__xxx_x_x_(resultB.Id)._xxxx_x_xx_xxxx__x_xx_x(resultA.Id))
            {
                return WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx.__x__x_x_x___x__xx_x_xx_<WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxxx_xxxx_x_x__x_xxx_x>.__xx__x___x_xx_xxxx_x__(new string[]{_xx___xx___xxxxx_____xx_(";ï¨îâéÁÆÂÍà³¡õ¿\u0091\u008F\u0090\u008Ce'g{jBFX\\\u001F*$:0B\u001E\u0011\u0004^÷éâïÄÛÛÓÙäæòº\u0099\u0084\u0082\u009C\u009F$\u007FkiET", "ú\u000Bõ~\u0011")});
            }
            if (meaning == WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._____x____xx_xx_x__xx___._xx_x_xxxx__xx_x__x__ && _xx___xxx___xxx_xxxxx___(brain._x____x___xx____xxxxxxx_, WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._xx____x__xxx____x______.Tag).Item.____x__x_x_x_x__xxx_x_x_(resultB.Id)._xxxx_x_xx_xxxx__x_xx_x(resultA.Id))
            {
                return WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx.__x__x_x_x___x__xx_x_xx_<WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxxx_xxxx_x_x__x_xxx_x>.__xx__x___x_xx_xxxx_x__(new string[]{_xx___xx___xxxxx_____xx_("Ia6|P_WT03n!3C\t\u0003\u001D\u001Eòè´òÌßÑÛ×¡ì¿³\u008F\u0083Ï\u0081\u009Cv,a\u007FP]JEI!/rt@\u0004\u0017\u0016\u0010êé±ìþÁÞ", "Í\\8¥ù@Ñ")});
            }
            // Replacement applies only to the two meanings produced by a Type on the A side with
            // the normalized relation and a Normal or Type B.
            if (replaceExisting)
            {
                if (meaning == WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._____x____xx_xx_x__xx___._x__xx____xxx_xx_x_xx__x || meaning == WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._____x____xx_xx_x__xx___.__x_xx_xxx__x__x__xxxx_x)
                {
                    // Collects the links found for B's id with kind Type, keeping those whose
                    // meaning is one of those two. Only the first match is considered afterwards.
                    List<WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.___x________xxxxx__xx> existingLinks = System.Linq.Enumerable.ToList<WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.___x________xxxxx__xx>(System.Linq.Enumerable.Where<WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.___x________xxxxx__xx>(brain.___xxxx_xx_x_x_x____x_x_._xx___xxxxx__xxx_xx_xx_x(resultB.Id, WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._xx____x__xxx____x______.Type), new Func<WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.___x________xxxxx__xx, bool>((WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.___x________xxxxx__xx link) => {
                        return link.Meaning == WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._____x____xx_xx_x__xx___.__x_xx_xxx__x__x__xxxx_x || link.Meaning == WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._____x____xx_xx_x__xx___._x__xx____xxx_xx_x_xx__x;
                    })));
                    if (existingLinks.Count > 0)
                    {
                        WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.___x________xxxxx__xx existingLink = existingLinks[0];
                        // If the found link already has A as its ThoughtIdA, the call fails
                        // instead of deleting it.
                        if (existingLink.ThoughtIdA == resultA.Id)
                        {
                            return WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx.__x__x_x_x___x__xx_x_xx_<WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxxx_xxxx_x_x__x_xxx_x>.__xx__x___x_xx_xxxx_x__(new string[]{_xx___xx___xxxxx_____xx_("$\u001F\u001B¥þöëÔÍÜÂØ\u00A0ë¾°\u008E\u008CÎ\u0094\u0090vns}Y\u0007KMU0>\"", "")});
                        }
                        // Otherwise the existing link is deleted here, inside the check, so the
                        // deletion has already taken effect by the time the success result is
                        // returned.
                        WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxxx_xxxx_x_x__x_xxx_x deleteResult = ____x_xx_xx__xxx_xx_xx_x(brain, new System.Collections.Generic.List<System.Guid>(){existingLink.Id});
                        // A failed deletion ends the check and passes on the delete result's own
                        // errors.
                        if (!deleteResult._x_x___xxxxx__xxxx___x__())
                        {
                            return WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx.__x__x_x_x___x__xx_x_xx_<WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxxx_xxxx_x_x__x_xxx_x>.__xx__x___x_xx_xxxx_x__(deleteResult.Errors);
                        }
                    }
                }
            }
            // Success carries no value; the useful output is in the out parameters.
            return WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxxx_xxxx_x_x__x_xxx_x.___x____x__xxx_x__xx_x_(null);
        }

        /// <summary>
        /// Resolves ids into thought objects and forwards them to the overload that takes objects,
        /// passing every optional argument through unchanged. When the flag read from brain's
        /// member is false, it returns a failure built by the parameterless factory before doing
        /// any lookup.
        /// </summary>
        private WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx.__x__x__xx__xxxxxx_x__ ___xx_xx_xxxx_x___xxxx_(__xxxx_xxx___x__x_xx__x brain, System.Guid thoughtId, System.Collections.Generic.List<System.Guid> thoughtIds, WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._xxx___x_xx_xx__x__x_x_x relation, bool option, System.Collections.Generic.Dictionary<WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.___x________xxxxx__xx, System.Collections.Generic.List<WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x__xx_x__xx__xx__xx___>> linkItems = null, System.Collections.Generic.Dictionary<System.Guid, System.Collections.Generic.List<WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.____xxxx_x_x___xx_x__xx>> thoughtItems = null, System.Collections.Generic.Dictionary<System.Guid, string> names = null, System.Collections.Generic.Dictionary<System.Guid, System.Collections.Generic.List<string>> nameLists = null, System.Func<System.Guid, string> nameProvider = null)
        {
            if (!brain._x____x___xx____xxxxxxx_._x_xxx_xx_x_xxx_x_x___)
            {
                return WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx.__x__x_x_x___x__xx_x_xx_<WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx.__x__x__xx__xxxxxx_x__>.__xxxxx_x_x_x_x_x_xx();
            }
            _ = brain._xxx__x_x__xxxx__x_xx___;
            WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__xx_____x_xx___x___xx_ thought = brain.___xxxx_xx_x_x_x____x_x_.___x_x_x_xx___xxx_x___xx<WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__xx_____x_xx___x___xx_>(thoughtId);
            // Tries a second lookup when the first finds nothing. If both return null, null is
            // forwarded as it is.
            if (thought == null)
            {
                thought = brain.___xxxx_xx_x_x_x____x_x_.________x_xx_xxx_x_x____<WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__xx_____x_xx___x___xx_>(thoughtId);
            }
            List<WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__xx_____x_xx___x___xx_> thoughts = brain.___xxxx_xx_x_x_x____x_x_._x__xxx___xxxx______xx_x(thoughtIds, true);
            return ___xx_xx_xxxx_x___xxxx_(brain, thought, thoughts, relation, option, linkItems, thoughtItems, names, nameLists, nameProvider);
        }

        /// <summary>
        /// Finds the link between the two thoughts in either direction and reports whether the side
        /// chosen by the link's relation is a Type thought. Returns false when no link exists.
        /// </summary>
        private bool __xxxx_x__x_x__xxx_x_xxx(__xxxx_xxx___x__x_xx__x brain, WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__xx_____x_xx___x___xx_ first, WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__xx_____x_xx___x___xx_ second)
        {
            // Trying the ids in reverse order as well lets callers pass the pair in either order.
            WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.___x________xxxxx__xx link = brain.___xxxx_xx_x_x_x____x_x_._xx_xx__xxxxx_xx__xxxx_(first.Id, second.Id) ?? brain.___xxxx_xx_x_x_x____x_x_._xx_xx__xxxxx_xx__xxxx_(second.Id, first.Id);
            if (link == null)
            {
                return false;
            }
            // Aligns first with the link's ThoughtIdA so that the relation below is read from the
            // link's own orientation.
            if (link.ThoughtIdA != first.Id)
            {
                WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__xx_____x_xx___x___xx_ temp = second;
                second = first;
                first = temp;
            }
            // Under this relation it is enough for either side to be a Type.
            if (link.Relation == WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._xxx___x_xx_xx__x__x_x_x.__xxx_xx___xxxx_x_xxxx)
            {
                if (first.Kind == WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._xx____x__xxx____x______.Type || second.Kind == WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._xx____x__xxx____x______.Type)
                {
                    return true;
                }
            }
            else if ((link.Relation == WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._xxx___x_xx_xx__x__x_x_x._x_xxx______x_x_x____xx ? second : first).Kind == WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._xx____x__xxx____x______.Type)
            {
                // Under the normalized relation the second side decides, and under any other
                // relation the first side does. For example, a link with that relation from a
                // Normal first to a Type second returns true, while the same pair under a third
                // relation checks first, which is Normal, and returns false.
                return true;
            }
            return false;
        }
    }
}
