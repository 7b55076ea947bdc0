/*
 * Changes one thought's Kind among Normal, Type and Tag, then rewires the links and the thoughts
 * around it to match the new kind. A flag on the context is checked first, and a thought that
 * already has the requested kind is returned untouched. Otherwise _xxx__x_xxxx_xx__x_xxxxx gathers
 * neighbour data into res. Its link set and neighbour lists drive every later step: setting
 * relations on links, clearing or assigning TypeId on other thoughts, and finally saving the
 * thought itself. Each saved entity is bracketed by paired Update calls on
 * context._xxxx____x__xx_xxxxxxx_, and an exception in the main body becomes a result from
 * _xxx_x_x___xxxx__x__xx unless a debugger is attached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;

namespace WelreLio._xxx_x__xx_x_x_xx_xxxxx_
{
    public partial class _x___xxxxxx__x_x_x___x
    {
        public WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._x__xx____xxxxx_________ ___xxx_x_x_xxxx__x(_x_x____x___xxx_xxx__xx_ context, System.Guid thoughtId, WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.____x_x_xxxxxxx__x__xx_x newKind)
        {
            // When this context flag is false, nothing is loaded or changed and the result from
            // _xxxx___xx_____x____x__x is returned straight away.
            if (!context.__x_x_x_xxxxxx__x_x_.__xx__x_xxx_xxx_xxxxxxx_)
            {
                return WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_.__xxxx_xx_x_x_x_xx__x__x<WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._x__xx____xxxxx_________>._xxxx___xx_____x____x__x();
            }
            // No null check follows, so the rest of the method relies on this lookup returning an
            // object for thoughtId.
            var thought = context._x_xxx_x_xxx_xxx_xx__x_x.___x__xxxx___xxx_x_xxx<WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x_x__xx_x__xxx_x_x____>(thoughtId);
            // Asking for the current kind is a no-op: the unchanged thought is wrapped and
            // returned without gathering data, changing links or making any bracketing calls.
            if (thought.Kind == newKind)
            {
                return WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._x__xx____xxxxx_________._xx__x__xx___xxx_xx__xxx(thought);
            }
            // The old kind is captured here because thought.Kind is overwritten near the end,
            // while every branch below compares oldKind with newKind.
            WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.____x_x_xxxxxxx__x__xx_x oldKind = thought.Kind;
            // res.Data is used in several ways. Its ______xx____xxxx__x____x collection is the
            // link set searched by __xxxx___x________x____. The ____xx__x________x_x___x thoughts
            // are paired with this thought as the first id, and the ___x_____x_x___xxx_xxxx
            // thoughts are paired with it as the second id. The _xxx_xx_x_xx___x_xxx_x thoughts
            // are filtered by Kind at the end.
            var res = _xxx__x_xxxx_xx__x_xxxxx(context.__x_x_x_xxxxxx__x_x_, thoughtId, false, true, false, false);
            // If gathering fails, a result carrying a single message is returned, and nothing has
            // been modified yet.
            if (!res._x_xx__x_x__x_xx____x())
            {
                return WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_.__xxxx_xx_x_x_x_xx__x__x<WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._x__xx____xxxxx_________>._xxx_x_x___xxxx__x__xx(new string[] { _x___xxxx_xx_x_xxxx____("cMZV$,o\"2D\u000C\u0017\r\u00A0óæúéÄÂÅ\u0098Ø´¬¤³", "") });
            }
            // Nids holds only thoughtId and is read only in the branch for a thought becoming a
            // Tag.
            var Nids = new List<Guid>() { thoughtId };
            // This call and the calls in the two blocks below run before the try block, so an
            // exception they raise is not caught by the handler at the end.
            context.____xxxx_xxx___x_x____(_x___xxxx_xx_x_xxxx____("", "R\\zý\u0092Lé%{cÓ\u0094ÐêÔ"), Array.Empty<string>());
            // Either side being Type triggers this block and either side being Tag triggers the
            // next one, so a Type to Tag change runs both.
            if ((oldKind == WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.____x_x_xxxxxxx__x__xx_x.Type) || (newKind == WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.____x_x_xxxxxxx__x__xx_x.Type))
            {
                context._xxxxx_x_x__x_xxx_x_xx_.__x_xx__xx_x_x_x_x____x();
                context._xxxx____x__xx_xxxxxxx_._xx_x___x_x_x_xxx_xxxx_x._x_x_x_x_xx__x_xx_x__xx_();
            }
            if ((oldKind == WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.____x_x_xxxxxxx__x__xx_x.Tag) || (newKind == WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.____x_x_xxxxxxx__x__xx_x.Tag))
            {
                context._xxxxx_x_x__x_xxx_x_xx_._xx__xxx_x___xxx_xxx___();
                context._xxxx____x__xx_xxxxxxx_._xx_x___x_x_x_xxx_xxxx_x._x__xx_x___xx_xxx__xx___();
            }
            try
            {
                // link is reused by several branches and always read through .Value at once; if
                // the lookup returns null, that read throws InvalidOperationException, which the
                // catch below logs.
                Guid? link;
                // Only a direct Normal to Type or Type to Normal change re-labels the link between
                // the thought's own type (TypeId as first id) and the thought itself.
                if ((oldKind == WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.____x_x_xxxxxxx__x__xx_x.Normal && newKind == WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.____x_x_xxxxxxx__x__xx_x.Type) || (oldKind == WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.____x_x_xxxxxxx__x__xx_x.Type && newKind == WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.____x_x_xxxxxxx__x__xx_x.Normal))
                {
                    if (thought.TypeId.HasValue)
                    {
                        WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x_xx_xxxx_x____x__x__ relation;
                        if (newKind == WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.____x_x_xxxxxxx__x__xx_x.Type)
                        {
                            relation = WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x_xx_xxxx_x____x__x__._xx_x_xxxx__xx__xx_xx_x;
                        }
                        else if (newKind == WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.____x_x_xxxxxxx__x__xx_x.Normal)
                        {
                            relation = WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x_xx_xxxx_x____x__x__._x__xx____xx_x__xx_x;
                        }
                        else
                        {
                            // Given the condition above, newKind is always Type or Normal here, so
                            // this throw can be reached only if that condition is changed.
                            throw new System.Exception(_x___xxxx_xx_x_xxxx____("`\\](+.:}\u0001\u0019\0\u0016ò", "5*`l,÷M\t¾*ß´T"));
                        }
                        link = __xxxx___x________x____(res.Data.______xx____xxxx__x____x, thought.TypeId.Value, thoughtId);
                        _x_x__xx_xx___xx_xxxx_x(context, link.Value, relation);
                    }
                }
                // When leaving Type, every thought listed in ____xx__x________x_x___x loses its
                // TypeId. Each one is fetched again by id rather than edited from res.Data, then
                // saved, and a SetType record is written with this thought's ___x_xxx_x_xx__x__x_x
                // as the old value and null as the new value.
                if (oldKind == WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.____x_x_xxxxxxx__x__xx_x.Type)
                {
                    _xx_xxx_xx_x__xx___xx_x(context, thought.Id, null);
                    foreach (WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x_x__xx_x__xxx_x_x____ a in context._x_xxx_x_xxx_xxx_xx__x_x.__xxxx______xx_xx_xx__x_<WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x_x__xx_x__xxx_x_x____>(res.Data.____xx__x________x_x___x.Select(x => x.Id)))
                    {
                        context._xxxx____x__xx_xxxxxxx_._xx_x___x_x_x_xxx_xxxx_x._x_xx_xxxxxx__x_xx__(WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_x_x_xxxxxxx___x____x.__xx_x_xxx__x__x_xxx_x._x__x__x____xxxxx_x__x(a.Id));
                        // The two calls with Update bracket the TypeId change and the save for
                        // this entity; the same pattern is used for l_ below and for the thought
                        // itself at the end.
                        context._xxxx____x__xx_xxxxxxx_._xxxxxx_xxx__xxxx__xx___(a, WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x_x_xxxxx___x___x_x_x.Update);
                        a.TypeId = null;
                        context._x_xxx_x_xxx_xxx_xx__x_x._xxx____x___x_xx__x__(a, true, false, false);
                        _xxxxx_xxxxx_x____x_xx__(context, (WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._xxx_x____xxxx_xxxxxxxx)a, WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x___xx__xx___x__xx_xxx_._xx_x__x_xxx__xx_xxx__xx.SetType, thought.___x_xxx_x_xx__x__x_x, (string)null);
                        context._xxxx____x__xx_xxxxxxx_.__x__xx__x___xxxxx__x_x_(a, WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x_x_xxxxx___x___x_x_x.Update);
                        context._xxxxx_x_x__x_xxx_x_xx_.__x___x__x__x_x_xxx_x__(new Guid[] { a.Id });
                    }
                }
                // When becoming Type, each listed thought is linked from this thought and, unless
                // it is a Tag, gets TypeId set to thoughtId.
                if (newKind == WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.____x_x_xxxxxxx__x__xx_x.Type)
                {
                    foreach (WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x_x__xx_x__xxx_x_x____ l in res.Data.____xx__x________x_x___x)
                    {
                        WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x_x__xx_x__xxx_x_x____ l_ = l;
                        string previousTypeName = null;
                        Guid aid2;
                        // A thought that already has a different type first has the link from that
                        // old type passed to _x__x____x__x_xx_x_xxx_. Its old type's
                        // ___x_xxx_x_xx__x__x_x is kept for the SetType record, and l_ is reloaded
                        // so later edits work on a fresh copy. If TypeId already equals thoughtId,
                        // none of this runs and previousTypeName stays null.
                        if (l_.TypeId.HasValue)
                        {
                            if (l_.TypeId.Value != thoughtId)
                            {
                                var typeLink = context._x_xxx_x_xxx_xxx_xx__x_x.__x___xx___x__xx_x_xx_x_(l_.TypeId.Value, l_.Id);
                                _x__x____x__x_xx_x_xxx_(context, new List<Guid>() { typeLink.Id });
                                previousTypeName = _xxxxxx__x___xx_x___x_x_(context.__x_x_x_xxxxxx__x_x_, l_.TypeId.Value).Thought.___x_xxx_x_xx__x__x_x;
                                l_ = context._x_xxx_x_xxx_xxx_xx__x_x.___x__xxxx___xxx_x_xxx<WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x_x__xx_x__xxx_x_x____>(l_.Id);
                            }
                        }
                        // The link is looked up with thoughtId as the first id and the listed
                        // thought as the second.
                        aid2 = __xxxx___x________x____(res.Data.______xx____xxxx__x____x, thoughtId, l_.Id).Value;
                        // Tag thoughts keep their TypeId; only their link gets
                        // _x_x_xx___x__xx_x___xxx with ____xxxxxx_xx__x___x_x_x.
                        if (l_.Kind == WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.____x_x_xxxxxxx__x__xx_x.Tag)
                        {
                            _x_x_xx___x__xx_x___xxx(context, aid2, WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x_xxx__xxx_xx__xxxxx_.____xxxxxx_xx__x___x_x_x);
                        }
                        else
                        {
                            // The relation is a cast integer: a Normal thought gives (relation)2,
                            // and any other non-Tag kind gives (relation)3.
                            _x_x__xx_xx___xx_xxxx_x(context, aid2, (WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x_xx_xxxx_x____x__x__)(l_.Kind == WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.____x_x_xxxxxxx__x__xx_x.Normal ? 2 : 3));
                            context._xxxx____x__xx_xxxxxxx_._xx_x___x_x_x_xxx_xxxx_x._x_xx_xxxxxx__x_xx__(WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_x_x_xxxxxxx___x____x.__xx_x_xxx__x__x_xxx_x._x__x__x____xxxxx_x__x(l_.Id));
                            context._xxxx____x__xx_xxxxxxx_._xxxxxx_xxx__xxxx__xx___(l_, WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x_x_xxxxx___x___x_x_x.Update);
                            l_.TypeId = thoughtId;
                            context._x_xxx_x_xxx_xxx_xx__x_x._xxx____x___x_xx__x__(l_, true, false, false);
                            _xxxxx_xxxxx_x____x_xx__(context, (WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._xxx_x____xxxx_xxxxxxxx)l_, WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x___xx__xx___x__xx_xxx_._xx_x__x_xxx__xx_xxx__xx.SetType, previousTypeName, thought.___x_xxx_x_xx__x__x_x);
                            context._xxxx____x__xx_xxxxxxx_.__x__xx__x___xxxxx__x_x_(l_, WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x_x_xxxxx___x___x_x_x.Update);
                        }
                        // This per-id call runs for every listed thought, Tag or not.
                        context._xxxxx_x_x__x_xxx_x_xx_.__x___x__x__x_x_xxx_x__(new Guid[] { l_.Id });
                    }
                }
                // When becoming Tag, Nids is passed to __x_xx_xx__xxxx_xx__xxxx only if the
                // thought has a TypeId. Links from this thought get relation 7 toward Tag thoughts
                // and 5 toward others, and links into it from the ___x_____x_x___xxx_xxxx thoughts
                // get _x_xx_xx_xxx_x_xx_____xx.
                if (newKind == WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.____x_x_xxxxxxx__x__xx_x.Tag)
                {
                    if (thought.TypeId.HasValue)
                    {
                        __x_xx_xx__xxxx_xx__xxxx(context, Nids);
                    }
                    foreach (var l_ in res.Data.____xx__x________x_x___x)
                    {
                        link = __xxxx___x________x____(res.Data.______xx____xxxx__x____x, thoughtId, l_.Id);
                        _x_x__xx_xx___xx_xxxx_x(context, link.Value, (WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x_xx_xxxx_x____x__x__)(l_.Kind == WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.____x_x_xxxxxxx__x__xx_x.Tag ? 7 : 5));
                    }
                    foreach (var l_ in res.Data.___x_____x_x___xxx_xxxx)
                    {
                        link = __xxxx___x________x____(res.Data.______xx____xxxx__x____x, l_.Id, thoughtId);
                        _x_x__xx_xx___xx_xxxx_x(context, link.Value, WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x_xx_xxxx_x____x__x__._x_xx_xx_xxx_x_xx_____xx);
                    }
                }
                // When becoming Normal, every link from this thought to a ____xx__x________x_x___x
                // thought gets the same relation, whatever the neighbour's kind.
                if (newKind == WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.____x_x_xxxxxxx__x__xx_x.Normal)
                {
                    foreach (var l_ in res.Data.____xx__x________x_x___x)
                    {
                        link = __xxxx___x________x____(res.Data.______xx____xxxx__x____x, thoughtId, l_.Id);
                        _x_x__xx_xx___xx_xxxx_x(context, link.Value, WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x_xx_xxxx_x____x__x__._x__x__xxxxx____x_x__x_);
                    }
                }
                // This check runs after the newKind branches, so a Tag to Normal change updates
                // links in both directions: outgoing links above and incoming links here.
                if (oldKind == WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.____x_x_xxxxxxx__x__xx_x.Tag)
                {
                    foreach (var l_ in res.Data.___x_____x_x___xxx_xxxx)
                    {
                        link = __xxxx___x________x____(res.Data.______xx____xxxx__x____x, l_.Id, thoughtId);
                        _x_x__xx_xx___xx_xxxx_x(context, link.Value, WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x_xx_xxxx_x____x__x__._x____xx_x____xxx);
                    }
                }
                // The thought's own Kind, Label and _xxx__x______xx_x__xxx_ edits happen between
                // this call and the matching Update call after the save.
                context._xxxx____x__xx_xxxxxxx_._xx_x___x_x_x_xxx_xxxx_x._x_xx_xxxxxx__x_xx__(WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_x_x_xxxxxxx___x____x.__xx_x_xxx__x__x_xxx_x._x__x__x____xxxxx_x__x(thoughtId));
                context._xxxx____x__xx_xxxxxxx_._xxxxxx_xxx__xxxx__xx___(thought, WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x_x_xxxxx___x___x_x_x.Update);
                thought.Kind = newKind;
                // The label follows ___x_xxx_x_xx__x__x_x only as a default. For example, with
                // ___x_xxx_x_xx__x__x_x "Car" and an empty Label, becoming Type sets Label to
                // "Car", and a later change away from Type clears it because the two still match.
                // A custom label is left alone in both directions.
                if (newKind == WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.____x_x_xxxxxxx__x__xx_x.Type && string.IsNullOrEmpty(thought.Label))
                {
                    thought.Label = thought.___x_xxx_x_xx__x__x_x;
                }
                else if (oldKind == WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.____x_x_xxxxxxx__x__xx_x.Type && thought.___x_xxx_x_xx__x__x_x == thought.Label)
                {
                    thought.Label = null;
                }
                // When Tag is on either side, the value from __x__x_x_xxx_xx_x_x_x_ is stored only
                // on success. On failure its first error, or an empty string if there is none, is
                // logged and the kind change still goes ahead.
                if ((newKind == WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.____x_x_xxxxxxx__x__xx_x.Tag) || (oldKind == WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.____x_x_xxxxxxx__x__xx_x.Tag))
                {
                    WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._xx_xx____x_xx_x_xxx___x<WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x_x___xxx______xx_xx._x__x_____xxx_xxx___xxx> insertResult = __x__x_x_xxx_xx_x_x_x_(context, thought);
                    if (insertResult._x_xx__x_x__x_xx____x())
                    {
                        thought._xxx__x______xx_x__xxx_ = insertResult.Item;
                    }
                    else
                    {
                        ____xx___xx___x_xxxxx_xx.__x_xxxx__xxx___x__x____(WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(_x___xxxx_xx_x_xxxx____("\u000B52\u000E\u000C\u0014W\nê¬ðûÍËÚÚÜ°®ò\u00AD\u0088\u0088\u009B\u0092\u0094p+{zOI\u000E", "") + (insertResult.Errors.FirstOrDefault() ?? ""), Array.Empty<object>()), 3434);
                    }
                }
                // The ChangedKind record stores the enum names from ToString, for example "Normal"
                // and "Type".
                context._x_xxx_x_xxx_xxx_xx__x_x._xxx____x___x_xx__x__(thought, true, false, false);
                _xxxxx_xxxxx_x____x_xx__(context, (WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._xxx_x____xxxx_xxxxxxxx)thought, WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x___xx__xx___x__xx_xxx_._xx_x__x_xxx__xx_xxx__xx.ChangedKind, oldKind.ToString(), newKind.ToString());
                context._xxxx____x__xx_xxxxxxx_.__x__xx__x___xxxxx__x_x_(thought, WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x_x_xxxxx___x___x_x_x.Update);
                context._xxxxx_x_x__x_xxx_x_xx_.__x___x__x__x_x_xxx_x__(new Guid[] { thoughtId });
                // This extra pass runs only for Type or Tag targets and only when
                // ________xxx_x__xx_x_x_ returns true for the saved thought.
                if ((newKind == WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.____x_x_xxxxxxx__x__xx_x.Type) || (newKind == WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.____x_x_xxxxxxx__x__xx_x.Tag))
                {
                    if (________xxx_x__xx_x_x_(context.__x_x_x_xxxxxx__x_x_, thought))
                    {
                        ____xx___xx___x_xxxxx_xx._xxx__x__x____xxx__x__(WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(_x___xxxx_xx_x_xxxx____("g\rWB!%5w6\u0004\u001FS\u0018äíá¶ùÁß×Ú´¢ªõ½\u0085\u009E\u0094\u008A dftrDC__\u001F", "liÍ\u0082\u0093") + thought.___x_xxx_x_xx__x__x_x + _x___xxxx_xx_x_xxxx____("\u0087ÚÚ\u009C", "") + $"{newKind}" + _x___xxxx_xx_x_xxxx____("¢³ÊÀÚÊØÉ·ë½¿À\u0093\u0097\u0085\u0099$", "ÕÄÛ\u0016ÖVï$\"¬g") + $"{newKind}" + _x___xxxx_xx_x_xxxx____("æº½·\u008EÉ\u0092\u0092ÞeeuuELT\u0017J*l9/\u000C\u0018\u001CX", "Èy\u0010tççÅX"), Array.Empty<object>()), 3450);
                        if (newKind == WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.____x_x_xxxxxxx__x__xx_x.Type)
                        {
                            // For a new Type, only neighbours whose Kind is Type have their link
                            // into this thought passed to _x_xxx_x____xx______x_xx. For a new Tag,
                            // every ___x_____x_x___xxx_xxxx thought is handled the same way.
                            foreach (var _xxxx_ in res.Data._xxx_xx_x_xx___x_xxx_x.Where((x) => x.Kind == WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.____x_x_xxxxxxx__x__xx_x.Type))
                            {
                                link = __xxxx___x________x____(res.Data.______xx____xxxx__x____x, _xxxx_.Id, thoughtId);
                                _x_xxx_x____xx______x_xx(context, link.Value, _xxxx_.Id, thoughtId, WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x_xxx__xxx_xx__xxxxx_.____xxxxxx_xx__x___x_x_x);
                            }
                        }
                        else
                        {
                            foreach (var nt in res.Data.___x_____x_x___xxx_xxxx)
                            {
                                link = __xxxx___x________x____(res.Data.______xx____xxxx__x____x, nt.Id, thoughtId);
                                _x_xxx_x____xx______x_xx(context, link.Value, nt.Id, thoughtId, WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x_xxx__xxx_xx__xxxxx_.____xxxxxx_xx__x___x_x_x);
                            }
                        }
                    }
                }
                // On success the updated thought is wrapped in the same kind of result as the
                // no-op case above.
                return WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._x__xx____xxxxx_________._xx__x__xx___xxx_xx__xxx(thought);
            }
            catch (System.Exception ex)
            {
                // The exception is logged, and a bare throw rethrows it with its stack only while
                // a debugger is attached. Edits already saved before the exception are not undone
                // in this handler.
                ____xx___xx___x_xxxxx_xx._x_______x_xx__x_xxx____(WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(_x___xxxx_xx_x_xxxx____("Í\u008D¹", ""), new object[] { ex }), 3466);
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    throw;
                }
            }
            // Reached only when an exception was caught and not rethrown; the result is built with
            // a null message list.
            return WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_.__xxxx_xx_x_x_x_xx__x__x<WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._x__xx____xxxxx_________>._xxx_x_x___xxxx__x__xx((List<string>)null);
        }
    }
}
