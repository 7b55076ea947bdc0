/*
 * Checks a proposed link between two items and picks its meaning. It also holds a helper that
 * tells whether an existing link between two items should be skipped, and a loader that finds an
 * item and a list of items by Guid before passing them to an overload. The checker first
 * normalises its input: it rejects identical Ids and some relation values, and for one relation
 * value it swaps A and B so that later branches handle a single direction. It then takes the
 * meaning from A's Kind, the relation and B's Kind. Each rejection returns a failed result with
 * one message, and success returns a result built from null.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace WelreLio.garvabex
{
    public partial class _xxx_x__xx__xxx_xx____x
    {
        /// <summary>
        /// All out values are assigned before the first return, so the caller sees the normalised
        /// pair, relation, meaning and swap flag even when a failed result comes back. The last
        /// flag turns on the extra check of B's existing Type relations near the end.
        /// </summary>
        private __x_xxx__x_x__xxx___xxxx._xxx_xx____xx_x__xxxx___ _x___xxx_xxx_xxx_x__x___(_xx__x_x__x___x_xx_x__xx _xx___x__xxxx__xxxx___, _x____x___x__x__xx_xx__._xxxx__xxx__xxxxxxx_x __xx__x___xx__xxx___xxx_, _x____x___x__x__xx_xx__._xxxx__xxx__xxxxxxx_x _xxx___xxx_x__x_xx_xxxx_, _x____x___x__x__xx_xx__._xxx__x_x_xx_x__x____x_ __xxx_x_xxxx_x__x, out _x____x___x__x__xx_xx__._xxxx__xxx__xxxxxxx_x _xxx___x_xxxxx_xx_xx___x, out _x____x___x__x__xx_xx__._xxxx__xxx__xxxxxxx_x _xx_xxx__x_xx___x__x_, out _x____x___x__x__xx_xx__._xxx__x_x_xx_x__x____x_ ___xx_xx_xx_x_xx_xx_xx, out _x____x___x__x__xx_xx__._xxxx____xx___x___xxxx_x _x_xxx__x_xx_xx_x____xx, out bool __xxxxx__x____x_____x_, bool __xx_x__xxxx__xx_____xxx)
        {
            // This start value is kept for any Kind combination that no branch below handles. Only
            // a meaning equal to the enum's default is rejected at the meaning check further down.
            _x_xxx__x_xx_xx_x____xx = _x____x___x__x__xx_xx__._xxxx____xx___x___xxxx_x.____xx_xxx_xx_____xxx__x;
            __xxxxx__x____x_____x_ = false;

            // The outputs start as copies of the inputs, so the later swap and checks work on the
            // outputs and leave the parameters unchanged.
            _xxx___x_xxxxx_xx_xx___x = __xx__x___xx__xxx___xxx_;
            _xx_xxx__x_xx___x__x_ = _xxx___xxx_x__x_xx_xxxx_;
            ___xx_xx_xx_x_xx_xx_xx = __xxx_x_xxxx_x__x;

            // Linking an item to itself is rejected before anything else, so the Kind logic never
            // sees A and B with the same Id.
            if (_xxx___x_xxxxx_xx_xx___x.Id == _xx_xxx__x_xx___x__x_.Id)
            {
                return __x_xxx__x_x__xxx___xxxx.________x______xxx__x__<__x_xxx__x_x__xxx___xxxx._xxx_xx____xx_x__xxxx___>._xx__x_____x__xxx_____x_(new string[] {
                    _xxx____xxx__x_x_x_x_x_x("(êêðõÅ\u0087ÚÚ\u009C¯£¿³ÿ\u0092\u0082Ô\u008Fko1k~KH\u0014O*&%06\u0011", " uÇ á\u0001\u009CR")
                });
            }

            // Both this named relation value and the enum's default value stop the check here.
            if (___xx_xx_xx_x_xx_xx_xx == _x____x___x__x__xx_xx__._xxx__x_x_xx_x__x____x_._x__x________x_xx____x__ || ___xx_xx_xx_x_xx_xx_xx == default(_x____x___x__x__xx_xx__._xxx__x_x_xx_x__x____x_))
            {
                return __x_xxx__x_x__xxx___xxxx.________x______xxx__x__<__x_xxx__x_x__xxx___xxxx._xxx_xx____xx_x__xxxx___>._xx__x_____x__xxx_____x_(new string[] {
                    _xxx____xxx__x_x_x_x_x_x("=äâýõÕ\u0088ÃßÓ¯ë", "B\"è1çÂ\r,Hð\u000CHS|ºn")
                });
            }


            // For this relation value, A and B trade places and the relation becomes
            // _xx__x_____x_____x______. The swap flag tells the caller that the order changed. For
            // example, a Normal A and a Type B under this relation become A=Type and B=Normal, and
            // the Type branch then gives _xxx____x___xx_xx__.
            if (___xx_xx_xx_x_xx_xx_xx == _x____x___x__x__xx_xx__._xxx__x_x_xx_x__x____x_.____xx_x_x_xx_xx__x__x)
            {
                var temp = _xxx___x_xxxxx_xx_xx___x;
                _xxx___x_xxxxx_xx_xx___x = _xx_xxx__x_xx___x__x_;
                _xx_xxx__x_xx___x__x_ = temp;
                ___xx_xx_xx_x_xx_xx_xx = _x____x___x__x__xx_xx__._xxx__x_x_xx_x__x____x_._xx__x_____x_____x______;

                __xxxxx__x____x_____x_ = true;
            }

            // The Kinds are read after the possible swap, so they describe the normalised
            // direction.
            var oKindOfA = _xxx___x_xxxxx_xx_xx___x.Kind;
            var oKindOfB = _xx_xxx__x_xx___x__x_.Kind;


            // An Event on either side is rejected, whatever the relation or the other Kind.
            if (oKindOfA == _x____x___x__x__xx_xx__.__x______x___xxxx__x_x_x.Event ||
                oKindOfB == _x____x___x__x__xx_xx__.__x______x___xxxx__x_x_x.Event)
            {
                return __x_xxx__x_x__xxx___xxxx.________x______xxx__x__<__x_xxx__x_x__xxx___xxxx._xxx_xx____xx_x__xxxx___>._xx__x_____x__xxx_____x_(new string[] {
                    _xxx____xxx__x_x_x_x_x_x("", "")
                });
            }

            // This general message is returned if no branch below sets a meaning. Only the
            // Type-to-other case puts a message of its own in its place.
            string? oMessage = _xxx____xxx__x_x_x_x_x_x("Ai.thWO\\HKf9;{\u0001\u001B\u0015\u0016\nà¬úô×ÉÃßÙä§»·\u008BÇ\u0099\u0094\u008F$ywhUB]AY'j|x*\u0008\u0006\u001A\u0014õç°çìÊÎßß¬", "");

            // A's Kind picks the branch. Normal and System A map straight to a meaning, while Tag
            // and Type A also depend on the relation and on B's Kind.
            if (oKindOfA == _x____x___x__x__xx_xx__.__x______x___xxxx__x_x_x.Normal)
            { // ======== NORMAL -> ? ========
                _x_xxx__x_xx_xx_x____xx = _x____x___x__x__xx_xx__._xxxx____xx___x___xxxx_x._xxxxx________xxxxx_x___;
            }
            else if (oKindOfA == _x____x___x__x__xx_xx__.__x______x___xxxx__x_x_x.System)
            { // ======== SYSTEM -> ? ========
                _x_xxx__x_xx_xx_x____xx = _x____x___x__x__xx_xx__._xxxx____xx___x___xxxx_x._xx_xx_xx_xxx_xxx__xx__x;
            }
            else if (oKindOfA == _x____x___x__x__xx_xx__.__x______x___xxxx__x_x_x.Tag)
            { // ======== TAG -> ? ========
                // Under _xx__x_____x_____x______, a Tag A gets __xx__x______xx___x____x for a
                // Normal or Type B and _x_xxxx_xx_xxx__xxx__xx for a Tag B. A System or Event B
                // leaves the meaning unchanged.
                if (___xx_xx_xx_x_xx_xx_xx == _x____x___x__x__xx_xx__._xxx__x_x_xx_x__x____x_._xx__x_____x_____x______)
                { // ======== TAG -> X(MEANING/MODE) ========
                    if (oKindOfB == _x____x___x__x__xx_xx__.__x______x___xxxx__x_x_x.Normal ||
                        oKindOfB == _x____x___x__x__xx_xx__.__x______x___xxxx__x_x_x.Type)
                    {
                        _x_xxx__x_xx_xx_x____xx = _x____x___x__x__xx_xx__._xxxx____xx___x___xxxx_x.__xx__x______xx___x____x;
                    }
                    else if (oKindOfB == _x____x___x__x__xx_xx__.__x______x___xxxx__x_x_x.Tag)
                    {
                        _x_xxx__x_xx_xx_x____xx = _x____x___x__x__xx_xx__._xxxx____xx___x___xxxx_x._x_xxxx_xx_xxx__xxx__xx;
                    }
                }
                else if (___xx_xx_xx_x_xx_xx_xx == _x____x___x__x__xx_xx__._xxx__x_x_xx_x__x____x_.__x_xx_x_x_x_x___x____)
                { // ======== TAG -> Relation ========
                    _x_xxx__x_xx_xx_x____xx = _x____x___x__x__xx_xx__._xxxx____xx___x___xxxx_x._xxxxx________xxxxx_x___;
                }
            }
            else if (oKindOfA == _x____x___x__x__xx_xx__.__x______x___xxxx__x_x_x.Type)
            {// ======== TYPE -> ? ========
                // Under _xx__x_____x_____x______, a Type A accepts only a Normal or Type B. Any
                // other B Kind replaces the message and leaves the meaning unset.
                if (___xx_xx_xx_x_xx_xx_xx == _x____x___x__x__xx_xx__._xxx__x_x_xx_x__x____x_._xx__x_____x_____x______)
                {// ======== TYPE -> X(MEANING/MODE) ========
                    if (oKindOfB == _x____x___x__x__xx_xx__.__x______x___xxxx__x_x_x.Normal)
                    {
                        _x_xxx__x_xx_xx_x____xx = _x____x___x__x__xx_xx__._xxxx____xx___x___xxxx_x._xxx____x___xx_xx__;
                    }
                    else if (oKindOfB == _x____x___x__x__xx_xx__.__x______x___xxxx__x_x_x.Type)
                    {
                        _x_xxx__x_xx_xx_x____xx = _x____x___x__x__xx_xx__._xxxx____xx___x___xxxx_x.____xx_xxxx__xx_xxxx__x;
                    }
                    else
                    {
                        oMessage = _xxx____xxx__x_x_x_x_x_x("", "6\u0095}üKç~¯");
                    }

                }
                else if (___xx_xx_xx_x_xx_xx_xx == _x____x___x__x__xx_xx__._xxx__x_x_xx_x__x____x_.__x_xx_x_x_x_x___x____)
                {// ======== TYPE -> Relation ========
                    _x_xxx__x_xx_xx_x____xx = _x____x___x__x__xx_xx__._xxxx____xx___x___xxxx_x._xxxxx________xxxxx_x___;
                }
            }


            // This rejects every combination whose meaning still equals the enum's default and
            // returns the message chosen above.
            if (_x_xxx__x_xx_xx_x____xx == default(_x____x___x__x__xx_xx__._xxxx____xx___x___xxxx_x))
            {
                return __x_xxx__x_x__xxx___xxxx.________x______xxx__x__<__x_xxx__x_x__xxx___xxxx._xxx_xx____xx_x__xxxx___>._xx__x_____x__xxx_____x_(new string[] {
                        oMessage
                         });
            }



            // For a Type-to-Type meaning, the Type structure on the context is queried from B's Id
            // and then tested for A's Id. A true result rejects the link.
            if (_x_xxx__x_xx_xx_x____xx == _x____x___x__x__xx_xx__._xxxx____xx___x___xxxx_x.____xx_xxxx__xx_xxxx__x && _x______xxx____x____xxx(_xx___x__xxxx__xxxx___.____xx___x_xxxx_xx_xx_x_, _x____x___x__x__xx_xx__.__x______x___xxxx__x_x_x.Type).Item.__x_xxx___xx_xxxx_x_x___(_xx_xxx__x_xx___x__x_.Id)._____xxx___x___x_xx_x_xx(_xxx___x_xxxxx_xx_xx___x.Id))
            {
                return __x_xxx__x_x__xxx___xxxx.________x______xxx__x__<__x_xxx__x_x__xxx___xxxx._xxx_xx____xx_x__xxxx___>._xx__x_____x__xxx_____x_(new string[] {
                        _xxx____xxx__x_x_x_x_x_x("", "")
                         });
            }

            // This is the same test for the Tag-to-Tag meaning, against the Tag structure.
            if (_x_xxx__x_xx_xx_x____xx == _x____x___x__x__xx_xx__._xxxx____xx___x___xxxx_x._x_xxxx_xx_xxx__xxx__xx && _x______xxx____x____xxx(_xx___x__xxxx__xxxx___.____xx___x_xxxx_xx_xx_x_, _x____x___x__x__xx_xx__.__x______x___xxxx__x_x_x.Tag).Item.__x_xxx___xx_xxxx_x_x___(_xx_xxx__x_xx___x__x_.Id)._____xxx___x___x_xx_x_xx(_xxx___x_xxxxx_xx_xx___x.Id))
            {
                return __x_xxx__x_x__xxx___xxxx.________x______xxx__x__<__x_xxx__x_x__xxx___xxxx._xxx_xx____xx_x__xxxx___>._xx__x_____x__xxx_____x_(new string[] {
                    _xxx____xxx__x_x_x_x_x_x("", "e6\u0090%KêÖîÓ@Äç\u0091")
                });
            }


            // This runs only when the caller asks for it, and only for the two meanings a Type B
            // can take from a Type or Normal A.
            if (__xx_x__xxxx__xx_____xxx)
            {
                if (_x_xxx__x_xx_xx_x____xx == _x____x___x__x__xx_xx__._xxxx____xx___x___xxxx_x.____xx_xxxx__xx_xxxx__x ||
                    _x_xxx__x_xx_xx_x____xx == _x____x___x__x__xx_xx__._xxxx____xx___x___xxxx_x._xxx____x___xx_xx__)
                {
                    // Check if it has already an acceptable LEARN
                    var oTryThoughts = _xx___x__xxxx__xxxx___.____xx_x_xx__xxx___xx_x.____x_x___xxx_x_xxx_x_x(
                        _xx_xxx__x_xx___x__x_.Id, _x____x___x__x__xx_xx__.__x______x___xxxx__x_x_x.Type).Where(oRelation =>
                            oRelation.Meaning == _x____x___x__x__xx_xx__._xxxx____xx___x___xxxx_x._xxx____x___xx_xx__ ||
                            oRelation.Meaning == _x____x___x__x__xx_xx__._xxxx____xx___x___xxxx_x.____xx_xxxx__xx_xxxx__x).ToList();

                    // Only the first matching relation is looked at, even when there are several.
                    if (oTryThoughts.Count > 0)
                    {
                        var oExisting = oTryThoughts[0];

                        // If that relation already starts at A, the same link exists and the call
                        // fails.
                        if (oExisting.ThoughtIdA == _xxx___x_xxxxx_xx_xx___x.Id)
                        {
                            return __x_xxx__x_x__xxx___xxxx.________x______xxx__x__<__x_xxx__x_x__xxx___xxxx._xxx_xx____xx_x__xxxx___>._xx__x_____x__xxx_____x_(new string[] {
                            _xxx____xxx__x_x_x_x_x_x("_z|\0UKDI&9%=;F\u0001\u001D\u0015é©ñûìÀÍ×Ãá\u00AD·¿®\u0090\u0098", "Ë\u009FMR|\u0085×\u001AÖV%¼N")
                        });
                        }

                        // A matching relation from another item is passed, as a one-element list
                        // of its Id, to _x_xxx_xx__xx___xxx_xx__. Its errors are returned if that
                        // call does not succeed.
                        var oResult = _x_xxx_xx__xx___xxx_xx__(
                                _xx___x__xxxx__xxxx___, new List<Guid> { oExisting.Id });

                        if (!oResult._xx_x_xxxx__x_x_xxx_x__())
                        {
                            return __x_xxx__x_x__xxx___xxxx.________x______xxx__x__<__x_xxx__x_x__xxx___xxxx._xxx_xx____xx_x__xxxx___>._xx__x_____x__xxx_____x_(
                                oResult.Errors
                        );
                        }
                    }
                }
            }

            // Reaching this point means every check passed. The success result carries null.
            return __x_xxx__x_x__xxx___xxxx._xxx_xx____xx_x__xxxx___._x_xx___xxx__xx___x_x___(null);
        }

        /// <summary>
        /// Returns true when a relation already exists between the two items in either direction
        /// and its shape involves a Type in a way that should be skipped. It returns false when
        /// there is no relation or when the Kinds do not match.
        /// </summary>
        private bool _xxxxxxxx__x__x_x_x_xx(_xx__x_x__x___x_xx_x__xx _xxx______x___xx_xx____, _x____x___x__x__xx_xx__._xxxx__xxx__xxxxxxx_x __xxx_xx_xxxx_x__x_xxxx_, _x____x___x__x__xx_xx__._xxxx__xxx__xxxxxxx_x __x_____xx_x__x___x__xx)
        {
            // The lookup is tried with A's Id first and B's second, then the other way round, so a
            // relation stored in either direction is found.
            var oRelation = _xxx______x___xx_xx____.____xx_x_xx__xxx___xx_x.__xx_x____xxxx_x__xxxxx_(__xxx_xx_xxxx_x__x_xxxx_.Id, __x_____xx_x__x___x__xx.Id) ?? // Check A -> Relate
                _xxx______x___xx_xx____.____xx_x_xx__xxx___xx_x.__xx_x____xxxx_x__xxxxx_(__x_____xx_x__x___x__xx.Id, __xxx_xx_xxxx_x__x_xxxx_.Id); // Check B -> Relate

            // With no relation between the two items there is nothing to skip.
            if (oRelation == null) return false;

            // ===============================
            // CHECK DIRECTION REL <--> THOUGHTS.
            // ===============================
            if (oRelation.ThoughtIdA != __xxx_xx_xxxx_x__x_xxxx_.Id)
            {
                // The local A and B are swapped so that A is always the relation's ThoughtIdA
                // side, which the Kind tests below depend on.
                var temp = __x_____xx_x__x___x__xx;

                __x_____xx_x__x___x__xx = __xxx_xx_xxxx_x__x_xxxx_;
                __xxx_xx_xxxx_x__x_xxxx_ = temp;
            }


            // ===============================
            // #1 CHANGE RELATION IF POSSIBLE
            // ===============================
            if (oRelation.Relation == _x____x___x__x__xx_xx__._xxx__x_x_xx_x__x____x_.__x_xx_x_x_x_x___x____)
            {
                // A relation involving a type is not an actual relation
                if (__xxx_xx_xxxx_x__x_xxxx_.Kind == _x____x___x__x__xx_xx__.__x______x___xxxx__x_x_x.Type ||
                    __x_____xx_x__x___x__xx.Kind == _x____x___x__x__xx_xx__.__x______x___xxxx__x_x_x.Type)
                    return true; // Skip this.
            }

            // ===============================
            // #2 CHANGE MEANING IF POSSIBLE
            // ===============================
            else if ((oRelation.Relation == _x____x___x__x__xx_xx__._xxx__x_x_xx_x__x____x_._xx__x_____x_____x______ ? __x_____xx_x__x___x__xx : __xxx_xx_xxxx_x__x_xxxx_).Kind == _x____x___x__x__xx_xx__.__x______x___xxxx__x_x_x.Type)
            {
                // Under _xx__x_____x_____x______ the B side is tested, and under any other
                // relation apart from __x_xx_x_x_x_x___x____ the A side is. For example, a
                // relation whose B side is a Type returns true here. A __x_xx_x_x_x_x___x____
                // relation with no Type side skips this test and returns false.
                return true; // Skip this.
            }

            // This is reached when the relation exists but no Type test matched.
            return false;
        }

        /// <summary>
        /// Every optional dictionary and the name function are passed unchanged to the overload at
        /// the end.
        /// </summary>
        private __x_xxx__x_x__xxx___xxxx._x_xxx__x__x_xxxx_x_x ___x__xx___xx_____xxx___(_xx__x_x__x___x_xx_x__xx ____x__x_xx_x___x_x__x__, Guid ___x______x_xx_x_xxxxxxx, List<Guid> __x___x___xxx__xxxxxx_x,
            _x____x___x__x__xx_xx__._xxx__x_x_xx_x__x____x_ __xx_xx_x_x__xx__x__x_x, bool __x_xxx__xx_x_x__xxx_, Dictionary<_x____x___x__x__xx_xx__.___xx_____x_xxxx__xxxx__, List<_x____x___x__x__xx_xx__.____x_______xxx_x_x__xxx>> __xx_xxx_______xx_____x = null,
            Dictionary<Guid, List<_x____x___x__x__xx_xx__._x_x_x_x___x_x_x__xxx_xx>> _x_x__xx_xxxx_x____x = null, Dictionary<Guid, string> __xx_xxx______x___x_ = null, Dictionary<Guid, List<string>> __x_x_xx_x__x_xxx_xxx = null, Func<Guid, string>? _xxx_xxxx____x__xxx_xx_x = null)
        {
            // When this flag on the context is off, the method returns the generic result from
            // _x____x_x_x___x____xx__ and loads nothing.
            if (!____x__x_xx_x___x_x__x__.____xx___x_xxxx_xx_xx_x_.__x_xx_xx_________x____x)
            {
                return __x_xxx__x_x__xxx___xxxx.________x______xxx__x__<__x_xxx__x_x__xxx___xxxx._x_xxx__x__x_xxxx_x_x>._x____x_x_x___x____xx__();
            }

            // The value is thrown away, so only the work done by reading this property counts.
            // Removing the line would skip that work before the lookups below.
            _ = ____x__x_xx_x___x_x__x__.___xxx_xxx_________x_x_; // SIDE EFFECT

            // The item is looked up by its Guid through a first lookup method.
            var oArt = ____x__x_xx_x___x_x__x__.____xx_x_xx__xxx___xx_x.__x_x_xx_____xx_x____x<_x____x___x__x__xx_xx__._xxxx__xxx__xxxxxxx_x>(___x______x_xx_x_xxxxxxx);

            if (oArt == null)
            {
                // If the first lookup finds nothing, the second lookup method is tried with the
                // same Guid. oArt can still be null when it reaches the overload.
                oArt = ____x__x_xx_x___x_x__x__.____xx_x_xx__xxx___xx_x.__xx_xx___x_____x_<_x____x___x__x__xx_xx__._xxxx__xxx__xxxxxxx_x>(___x______x_xx_x_xxxxxxx);
            }

            // The Guid list is turned into a list of items, passing true as the second argument.
            List<_x____x___x__x__xx_xx__._xxxx__xxx__xxxxxxx_x> oFormula = ____x__x_xx_x___x_x__x__.____xx_x_xx__xxx___xx_x._xxx_x_x_________xxxxx_(__x___x___xxx__xxxxxx_x, true);


            // The loaded item and list replace the Guids, and everything else is passed through
            // unchanged to the overload that does the work.
            return ___x__xx___xx_____xxx___(____x__x_xx_x___x_x__x__, oArt, oFormula, __xx_xx_x_x__xx__x__x_x, __x_xxx__xx_x_x__xxx_, __xx_xxx_______xx_____x, _x_x__xx_xxxx_x____x, __xx_xxx______x___x_, __x_x_xx_x__x_xxx_xxx, _xxx_xxxx____x__xxx_xx_x);
        }
    }
}
