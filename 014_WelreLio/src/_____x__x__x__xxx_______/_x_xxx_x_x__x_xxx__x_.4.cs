/*
 * Creates a new thought of a given kind in the request's brain and returns it wrapped in a result.
 * It can also link the thought to an existing linked thought and a type thought. The method builds
 * the thought from the name and sets its brain, kind and label. It looks up both optional thoughts
 * through __xx_x_x__x__xx_xxxxx__x, then records a message key that depends on the kind. Next it
 * registers the thought with the request's collaborators in a fixed order, delete then insert, and
 * reports a Created event. Links are made last, and any failing lookup or link ends the method
 * with an error result.
 */
using System;
using WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_;
using WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_;
using WelreLio._____x__x__x__xxx_______._xx_x_xx__x_x_x_x___xx_x;
namespace WelreLio._____x__x__x__xxx_______
{
    public partial class _x_xxx_x_x__x_xxx__x_
    {
        //##################################################
        /////// Private non-static methods
        //##################################################
        private _x__x___x_x_x___xx_x__x _x___xx___xxxxx_xx_x_x_x(_xx_xx_xxxxxx_x_x_x_x_x request, string name, string label, ___x_xxxxxx__x_x_x_x__ relation, __xxx_xx_x______x____x__ kind, Guid? linkedThoughtId = null, Guid? typeThoughtId = null)
        {
            var session = request._xx_xx___x_x_x_x_x___x_x;

            // When this session flag is false the method returns at once, before any thought is
            // built or registered.
            if (!session._xx___x______xxx_x_xx__x)
            {
                return ServiceResult<_x__x___x_x_x___xx_x__x>.__xxx_xxx___x______xx_();
            }

            var thought = _xx_xxxx_x___x__x_x_xx__.___xxx__x__x_x__x__xxx__(name);
            thought.BrainId = request.___x__x_x_xxxxxxx_x_x__;
            thought.Kind = kind;

            // Type thoughts get their name as the default label, and a non-null label overrides it
            // for any kind. For example, kind Type with name "A" and label "B" ends with Label
            // "B".
            if (kind == __xxx_xx_x______x____x__.Type)
            {
                thought.Label = name;
            }

            if (label is not null)
            {
                thought.Label = label;
            }

            // Only the first argument varies: one value for Tag kinds and another for every other
            // kind. The remaining arguments are fixed defaults.
            thought.___x__x__x_x_xxxxxxx__x = new(kind == __xxx_xx_x______x____x__.Tag ? _x____x_x___x___xxxxx_x_.__xxxxxx_x____x_x_x_xx : _x____x_x___x___xxxxx_x_.__x__x___x_xxxxxxxxx, "", 0, false, false, 0, null);

            _xx_xxxx_x___x__x_x_xx__ linkedThought = null;

            // An empty Guid counts as no linked thought, so no lookup and no linking happen for
            // it.
            if (linkedThoughtId == System.Guid.Empty)
            {
                linkedThoughtId = null;
            }

            if (linkedThoughtId is not null)
            {
                // A failed lookup is returned as it is, because it already has this method's
                // result type.
                var linkedResult = __xx_x_x__x__xx_xxxxx__x(request, linkedThoughtId.Value);

                if(!linkedResult.IsSuccess())
                {
                    return linkedResult;
                }

                linkedThought = linkedResult.Thought;

                // ACType is inherited only when the lookup actually produced a thought.
                if(linkedThought is not null)
                {
                    thought.ACType = linkedThought.ACType;
                }
            }

            _xx_xxxx_x___x__x_x_xx__ typeThought = null;

            // As with the linked id, an empty type id is treated as absent.
            if (typeThoughtId == System.Guid.Empty)
            {
                typeThoughtId = null;
            }

            if (typeThoughtId is not null)
            {
                var typeResult = __xx_x_x__x__xx_xxxxx__x(request, typeThoughtId.Value);

                if (!typeResult.IsSuccess())
                {
                    return typeResult;
                }

                typeThought = typeResult.Thought;
            }

            // Any kind other than Type or Tag records only the encoded key. Tag and Type each
            // record their own key and also call two further methods.
            if (kind != __xxx_xx_x______x____x__.Type
                && kind != __xxx_xx_x______x____x__.Tag)
            {
                request.__xx_xx_____xx__x___xxx(_x____xx_x__xx_xx__xxx_("\u0096¤µ·ñ¥\u009F\u0091\u009AwoEppSJ\\O", ">ÈÆõÑì¨"));
            }
            else if (kind == __xxx_xx_x______x____x__.Tag)
            {
                request.__xx_xx_____xx__x___xxx("TagReferenceKindCannotBeTagWhenModifyingBrain");
                request._x_xx_xx_xxx_x_xxx_xxxx_._x__xxxxxxxxx______xxx_();
                request._x_x__xx__x_x_xxxxx___xx.___x_xxxx_xxxxxx___xxx_x._x_xx_x_xxxx_x___xxxxx_();
            }
            else
            {
                request.__xx_xx_____xx__x___xxx("TagReferenceKindMustBeSetBrainName");
                request._x_xx_xx_xxx_x_xxx_xxxx_._xxx_x_x______xx__xxxxx_();
                request._x_x__xx__x_x_xxxxx___xx.___x_xxxx_xxxxxx___xxx_x._xxxxxxx_xxxxx_xx__xx();
            }

            // The thought is first removed and then inserted, and this happens before the Created
            // event and before any linking.
            request._x_x__xx__x_x_xxxxx___xx.___x_xxxx_xxxxxx___xxx_x.___x___x__xxx_x_xxx_x(_x__x_x_xxx_xxx_xxxx____._______xxx_xxxxx_xx_xxx(thought.Id));
            request._x_x__xx__x_x_xxxxx___xx._x___xx__x__x___xx___<_xx_xxxx_x___x__x_x_xx__>(thought, __x__xxx__x_xxxx__x__xxx.Delete);
            request._x_x__xx__x_x_xxxxx___xx._x_xx_xx_x_x_____x_x__x<_xx_xxxx_x___x__x_x_xx__>(thought, __x__xxx__x_xxxx__x__xxx.Insert);
            request._xx_____x___xx__xx_x_x__._xx_xx_xx_x_x_x_xx_x____<_xx_xxxx_x___x__x_x_xx__>(thought);
            _xx____x_xxxxx__x_____x_(request, (___x__x_x_xxx___xx___x_x)thought, __x_x_x_x____x_x_____.__xxx__xx__xxxxxx_xxxxxx.Created, null, thought.Name);

            if (linkedThoughtId is not null && relation != default)
            {
                if (linkedThought is not null)
                {
                    var linkResult = ___xx___x___xxxx__xxx_x_(request, linkedThought, new() { thought }, relation, bypassSameZoomingBrainIdCheck: false, null, null, null, null, null);

                    // On failure, only the errors are carried over, and the registration steps
                    // above have already run by then.
                    if (!linkResult.IsSuccess())
                    {
                        return ServiceResult<_x__x___x_x_x___xx_x__x>.__xxxx_xx_xxxxx_xx_x__(linkResult.Errors);
                    }
                }

                request._x_xx_xx_xxx_x_xxx_xxxx_._x_x___x_xx__xx__xx___(new Guid[] { linkedThoughtId.Value });
            }

            // The type link is skipped when the type id equals the linked id, so one thought is
            // not linked to it twice.
            if (typeThoughtId is not null && typeThoughtId != linkedThoughtId)
            {
                var typeLinkResult = ___xx___x___xxxx__xxx_x_(request, typeThought, new() { thought }, ___x_xxxxxx__x_x_x_x__._xx___x_xx_xxxxxx__xx_, bypassSameZoomingBrainIdCheck: false, null, null, null, null, null);

                if (!typeLinkResult.IsSuccess())
                {
                    return ServiceResult<_x__x___x_x_x___xx_x__x>.__xxxx_xx_xxxxx_xx_x__(typeLinkResult.Errors);
                }

                request._x_xx_xx_xxx_x_xxx_xxxx_._x_x___x_xx__xx__xx___(new Guid[] { typeThoughtId.Value });
            }

            // The result reaches this point only after every requested link has succeeded.
            return _x__x___x_x_x___xx_x__x.___xx_x__x_x__xxxx_x_xx(thought);

        }
    }
}
