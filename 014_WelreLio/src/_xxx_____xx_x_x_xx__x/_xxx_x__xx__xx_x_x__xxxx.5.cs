/*
 * Changes the Kind of one stored item, picked by Guid, to the requested kind and rewires the links
 * around it to match. The method takes a snapshot of the item's neighbourhood first, resets caches
 * tied to Type or Tag, then runs one block per direction of the change: leaving or entering Type,
 * entering Tag or Normal, and leaving Tag. Each block edits links or child records. Only after
 * these blocks does it write the new Kind, adjust Label, save and notify. Every store mutation
 * sits inside one try block whose catch logs the exception and returns a failure result.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using WelreLio.Sys;

namespace WelreLio._xxx_____xx_x_x_xx__x
{
    public partial class _xxx_x__xx__xx_x_x__xxxx
    {
        /// <summary>
        /// Takes a context object, the id of the item to change and the target kind, and returns a
        /// result wrapper. Children and parents come from the graph loaded at the start, so later
        /// steps see that snapshot and not links this method has already edited.
        /// </summary>
        public __xx___xx_x_x_x____x._xxx_x___xxx_xxx___x_ _____x_xx__xxxx_x_x_x_x(__xx_____x_xxx_xxxx_x___ _xxx_x_x__x_x_x_xxx__x_, Guid _x_x_xxxx_x_xx_____xxx_, __xxx_xx_x____x_xxxx__x_._xx_x_xx_x_xxx__x______x _x_xxx__x_xxx__x_xx__x_)
        {
            // When the flag read from the context's member is false, nothing is loaded or changed
            // and the parameterless factory result is returned.
            if (!_xxx_x_x__x_x_x_xxx__x_.__xxxx___x___x_x_x__xxx_.__x______xx_x___xx_xx__) return __xx___xx_x_x_x____x._xxx___xxxx__xx_xx_x__x_<__xx___xx_x_x_x____x._xxx_x___xxx_xxx___x_>._x_xxxxxx____xx___xxxxx_();

            // p is the stored record for the given id, and everything later reads or mutates it.
            var p = _xxx_x_x__x_x_x_xxx__x_._xx_xx__x_xxxxx__xx_x._x__xxx____xxx_______xx<__xxx_xx_x____x_xxxx__x_._x__x_xx____xx_xxxxx_>(_x_x_xxxx_x_xx_____xxx_);
            // Asking for the kind p already has changes nothing and returns the same wrapper used
            // on success.
            if (p.Kind == _x_xxx__x_xxx__x_xx__x_) return __xx___xx_x_x_x____x._xxx_x___xxx_xxx___x_._______xx_xxx___x_xx_x_(p);

            // The old kind is captured before p.Kind is overwritten near the end, because every
            // branch below compares the old kind with the target.
            var oldKind = p.Kind;
            // The snapshot supplies the child, parent and related lists and the link collection
            // that the lookups below search by endpoint ids.
            var graph = __xx___x_xx____x____x(_xxx_x_x__x_x_x_xxx__x_.__xxxx___x___x_x_x__xxx_, _x_x_xxxx_x_xx_____xxx_, false, true, false, false);
            // If the neighbourhood cannot be loaded, a failure holding one message is returned
            // before any cache or link is touched.
            if (!graph._xxx___x_x__x_x__x_x__x_()) return __xx___xx_x_x_x____x._xxx___xxxx__xx_xx_x__x_<__xx___xx_x_x_x____x._xxx_x___xxx_xxx___x_>.__x____x__x__xx__xx_xxx_(new string[] { __xx_x_x_x_xx__xxx__xxx_(@"", @"") });
            // This one-element list holds only the changed item's id and is used only in the Tag
            // branch.
            var thoughtIds = new List<Guid> { _x_x_xxxx_x_xx_____xxx_ };

            _ = _xxx_x_x__x_x_x_xxx__x_.__xx___xx_x__x_x_xx_x(__xx_x_x_x_xx__xxx__xxx_(@"", "\u0018¹¼P)äÔtl(8"));
            // A change to or from Type resets two cache members of the context. A change that
            // involves both Type and Tag runs this block and the next one.
            if (oldKind == __xxx_xx_x____x_xxxx__x_._xx_x_xx_x_xxx__x______x.Type || _x_xxx__x_xxx__x_xx__x_ == __xxx_xx_x____x_xxxx__x_._xx_x_xx_x_xxx__x______x.Type)
            {
                _ = _xxx_x_x__x_x_x_xxx__x_._x_x_x________xxxx___x__._x__x__xxx___x__x_xx_xx();
                _ = _xxx_x_x__x_x_x_xxx__x_.____xx__xx_xx__x_xxx__x_.__x_x_x_x___xxx_xx_xxxx_._x_x_xx_____xxx_x___x_();
            }

            if (oldKind == __xxx_xx_x____x_xxxx__x_._xx_x_xx_x_xxx__x______x.Tag || _x_xxx__x_xxx__x_xx__x_ == __xxx_xx_x____x_xxxx__x_._xx_x_xx_x_xxx__x______x.Tag)
            {
                _ = _xxx_x_x__x_x_x_xxx__x_._x_x_x________xxxx___x__.___xx__xx_x_x___x_x_xx();
                _ = _xxx_x_x__x_x_x_xxx__x_.____xx__xx_xx__x_xxx__x_.__x_x_x_x___xxx_xx_xxxx_.__xxxxxx__xxxxxxx__x__();
            }

            // Everything from here that writes to the store is guarded, so an exception from any
            // step, including a failed link lookup, ends in the catch below.
            try
            {
                // Because && binds tighter than ||, this reads as Normal to Type or Type to
                // Normal. Only then is the existing link from p's own type to p re-kinded, and
                // only if p has a TypeId.
                if (oldKind == __xxx_xx_x____x_xxxx__x_._xx_x_xx_x_xxx__x______x.Normal && _x_xxx__x_xxx__x_xx__x_ == __xxx_xx_x____x_xxxx__x_._xx_x_xx_x_xxx__x______x.Type ||
                    oldKind == __xxx_xx_x____x_xxxx__x_._xx_x_xx_x_xxx__x______x.Type && _x_xxx__x_xxx__x_xx__x_ == __xxx_xx_x____x_xxxx__x_._xx_x_xx_x_xxx__x______x.Normal)
                {
                    if (p.TypeId is not null)
                    {
                        // The link kind follows the target kind; with the condition above the
                        // target is always Type or Normal here.
                        var linkKind = _x_xxx__x_xxx__x_xx__x_ == __xxx_xx_x____x_xxxx__x_._xx_x_xx_x_xxx__x______x.Type ? __xxx_xx_x____x_xxxx__x_.__xxx__x______xxx_x_._x_x__xxx_xx____x__x__ :
                            _x_xxx__x_xxx__x_xx__x_ == __xxx_xx_x____x_xxxx__x_._xx_x_xx_x_xxx__x______x.Normal ? __xxx_xx_x____x_xxxx__x_.__xxx__x______xxx_x_._xxxxx___xx__xx__x_x_ : throw new Exception(__xx_x_x_x_xx__xxx__xxx_("÷\u00AD®¹´¿\u0089Ì\u0096\u0088pfb", "\u0090)Á@upð"));

                        // The link is found by its two endpoints (type id, then p's id). If none
                        // exists, the null-forgiving .Value throws and the catch handles it.
                        _ = _x___xxx_____x_x__x_xx_(
                            _xxx_x_x__x_x_x_xxx__x_,
                            ___x_x__xxxx___xx__xx_x_(graph.Data.__xx_x___xxxxx__x__xx_x_, (Guid)p.TypeId!, _x_x_xxxx_x_xx_____xxx_)!.Value,
                            linkKind
                        );
                    }
                }

                // When p stops being a Type, every child that pointed at it as its type loses that
                // TypeId.
                if (oldKind == __xxx_xx_x____x_xxxx__x_._xx_x_xx_x_xxx__x______x.Type)
                {
                    // A call made with p's id and null before the children are edited.
                    _ = _x_x_x_x_xxx_xxxx___xxx_(_xxx_x_x__x_x_x_xxx__x_, p.Id, null);
                    // Children are reloaded from the store by the snapshot's ids, so the edits
                    // apply to current records and not to the graph's copies.
                    foreach (var child in _xxx_x_x__x_x_x_xxx__x_._xx_xx__x_xxxxx__xx_x._x_____xxx___x___x_x<__xxx_xx_x____x_xxxx__x_._x__x_xx____xx_xxxxx_>(graph.Data.__xxx___x_x____x___xx_.Select(thought => thought.Id)))
                    {
                        // Each child edit runs the same sequence: cache invalidation for the
                        // child's key, a pre-update call, the field change, a save, a SetType
                        // record, a post-update call and a notification. The final block applies
                        // the same sequence to p.
                        _ = _xxx_x_x__x_x_x_xxx__x_.____xx__xx_xx__x_xxx__x_.__x_x_x_x___xxx_xx_xxxx_._x____x____xxxx_x_____xx(_xxxx_xxxx_xx___xx_xx_xx.___xxx___x_x____xxx_x_xx._____xxx__x__x__xxx_xx__(child.Id));
                        _ = _xxx_x_x__x_x_x_xxx__x_.____xx__xx_xx__x_xxx__x_._x_x___x_xxx__x___x__x_x(child, __xxx_xx_x____x_xxxx__x_.__x__xxx_x___xxx_x_xxx.Update);
                        // The child keeps its links but no longer names a type, because p is no
                        // longer one.
                        child.TypeId = null;
                        _ = _xxx_x_x__x_x_x_xxx__x_._xx_xx__x_xxxxx__xx_x._xxx__xxx__x__xxxx_x__x_(child, true);
                        // The SetType record carries p's property that is copied into Label when p
                        // becomes a Type.
                        _ = _xxx__xxxxxx_xx_x___x_x(_xxx_x_x__x_x_x_xxx__x_, child, __xxx_xx_x____x_xxxx__x_._x____x_xxx_x_x_______
                            ._xx__x_x_x__x_xx____x__x.SetType, p.____x_xxxxxx_x__x_xx_xxx);

                        _ = _xxx_x_x__x_x_x_xxx__x_.____xx__xx_xx__x_xxx__x_.__xx_x__x__xxx_xxxxxxx(child, __xxx_xx_x____x_xxxx__x_.__x__xxx_x___xxx_x_xxx.Update);
                        _ = _xxx_x_x__x_x_x_xxx__x_._x_x_x________xxxx___x__.___x_xx_xx_x_xx_xx(new Guid[] { child.Id });
                    }
                }

                // When p becomes a Type, each of its children is retyped to p.
                if (_x_xxx__x_xxx__x_xx__x_ == __xxx_xx_x____x_xxxx__x_._xx_x_xx_x_xxx__x______x.Type)
                {
                    foreach (var childItem in graph.Data.__xxx___x_x____x___xx_)
                    {
                        var child = childItem;
                        string? oldTypeName = null;

                        // A child that already names a different type first loses the link to that
                        // old type. A child with no type, or already typed to p, skips this step
                        // and oldTypeName stays null.
                        if (child.TypeId is not null && child.TypeId != _x_x_xxxx_x_xx_____xxx_)
                        {
                            var typeLink = _xxx_x_x__x_x_x_xxx__x_._xx_xx__x_xxxxx__xx_x._x_x_x_x_x___x_____x_xxx(
                                child.TypeId!.Value,
                                child.Id);

                            // The old type link is removed through a list holding just its id.
                            _ = _xx__x__x__x_xxxxx___x(_xxx_x_x__x_x_x_xxx__x_, new List<Guid> { typeLink.Id });
                            // The old type's name is read before the child is retyped, so the
                            // SetType record can show both old and new names.
                            oldTypeName = _xx__x_x__xx_x_____xxx(_xxx_x_x__x_x_x_xxx__x_.__xxxx___x___x_x_x__xxx_,
                                child.TypeId!.Value).Thought.____x_xxxxxx_x__x_xx_xxx;

                            // The child is reloaded because the link removal may have changed the
                            // stored record, which would leave the snapshot copy stale.
                            child = _xxx_x_x__x_x_x_xxx__x_
                                ._xx_xx__x_xxxxx__xx_x._x__xxx____xxx_______xx<__xxx_xx_x____x_xxxx__x_._x__x_xx____xx_xxxxx_>(
                                    child.Id);
                        }

                        // Locates the link from p to this child; a missing link throws into the
                        // catch.
                        var linkId = ___x_x__xxxx___xx__xx_x_(graph.Data.__xx_x___xxxxx__x__xx_x_, _x_x_xxxx_x_xx_____xxx_,
                            child.Id)!.Value;

                        // Tag children are not retyped. Only their link from p is changed with a
                        // fixed value, and they still get the notification below.
                        if (child.Kind == __xxx_xx_x____x_xxxx__x_._xx_x_xx_x_xxx__x______x.Tag)
                        {
                            _ = _xxx_xx_x___x__x_xx_x(_xxx_x_x__x_x_x_xxx__x_, linkId,
                                __xxx_xx_x____x_xxxx__x_._xx_xxx_xx______xx___xx.____x___xx_xx_x__x__xx_x);
                        }
                        else
                        {
                            // The link kind depends on the child: Normal children get one kind,
                            // and any other non-Tag child, such as a Type, gets the other.
                            _ = _x___xxx_____x_x__x_xx_(_xxx_x_x__x_x_x_xxx__x_, linkId,
                                child.Kind == __xxx_xx_x____x_xxxx__x_._xx_x_xx_x_xxx__x______x.Normal ? __xxx_xx_x____x_xxxx__x_.__xxx__x______xxx_x_._xx__xxxxx_xx___x_xx____ : __xxx_xx_x____x_xxxx__x_.__xxx__x______xxx_x_._x_x__xxx_xx____x__x__);
                            _ = _xxx_x_x__x_x_x_xxx__x_.____xx__xx_xx__x_xxx__x_.__x_x_x_x___xxx_xx_xxxx_._x____x____xxxx_x_____xx(_xxxx_xxxx_xx___xx_xx_xx.___xxx___x_x____xxx_x_xx._____xxx__x__x__xxx_xx__(child.Id));
                            _ = _xxx_x_x__x_x_x_xxx__x_.____xx__xx_xx__x_xxx__x_._x_x___x_xxx__x___x__x_x(child, __xxx_xx_x____x_xxxx__x_.__x__xxx_x___xxx_x_xxx.Update);
                            // The child now names p as its type.
                            child.TypeId = _x_x_xxxx_x_xx_____xxx_;
                            _ = _xxx_x_x__x_x_x_xxx__x_._xx_xx__x_xxxxx__xx_x._xxx__xxx__x__xxxx_x__x_(child, true);
                            // Unlike the leaving-Type case, this record passes the old type's name
                            // (null when there was none) and then p's name.
                            _ = _xxx__xxxxxx_xx_x___x_x(_xxx_x_x__x_x_x_xxx__x_, child, __xxx_xx_x____x_xxxx__x_._x____x_xxx_x_x_______
                                ._xx__x_x_x__x_xx____x__x.SetType, oldTypeName, p.____x_xxxxxx_x__x_xx_xxx);
                            _ = _xxx_x_x__x_x_x_xxx__x_.____xx__xx_xx__x_xxx__x_.__xx_x__x__xxx_xxxxxxx(child, __xxx_xx_x____x_xxxx__x_.__x__xxx_x___xxx_x_xxx.Update);
                        }
                        _ = _xxx_x_x__x_x_x_xxx__x_._x_x_x________xxxx___x__.___x_xx_xx_x_xx_xx(new Guid[] { child.Id });
                    }
                }

                // When p becomes a Tag, a p that had a type gets a call with the list holding only
                // its id. Then child links and parent links are re-kinded.
                if (_x_xxx__x_xxx__x_xx__x_ == __xxx_xx_x____x_xxxx__x_._xx_x_xx_x_xxx__x______x.Tag)
                {
                    if (p.TypeId is not null) _ = _x_x____x_xx_______x__xx(_xxx_x_x__x_x_x_xxx__x_, thoughtIds);

                    foreach (var child in graph.Data.__xxx___x_x____x___xx_)
                    {
                        // A child link's kind depends on whether the child is itself a Tag.
                        _ = _x___xxx_____x_x__x_xx_(
                            _xxx_x_x__x_x_x_xxx__x_,
                            ___x_x__xxxx___xx__xx_x_(graph.Data.__xx_x___xxxxx__x__xx_x_, _x_x_xxxx_x_xx_____xxx_,
                            child.Id)!.Value,
                            child.Kind == __xxx_xx_x____x_xxxx__x_._xx_x_xx_x_xxx__x______x.Tag ? __xxx_xx_x____x_xxxx__x_.__xxx__x______xxx_x_.____x___xx___x__xx :
                            __xxx_xx_x____x_xxxx__x_.__xxx__x______xxx_x_._______x_xx_xx_x_xx);
                    }

                    // Every parent link into p gets one fixed kind when p becomes a Tag.
                    foreach (var parent in graph.Data._x_xxx_x__x_x_x_x_x___)
                    {
                        _ = _x___xxx_____x_x__x_xx_(
                            _xxx_x_x__x_x_x_xxx__x_,
                            ___x_x__xxxx___xx__xx_x_(graph.Data.__xx_x___xxxxx__x__xx_x_, parent.Id, _x_x_xxxx_x_xx_____xxx_)!.Value,
                            __xxx_xx_x____x_xxxx__x_.__xxx__x______xxx_x_.__x_xxx___x___xx___xxxx);
                    }
                }

                // When p becomes Normal, every child link from p is set to one kind whatever the
                // child's own kind.
                if (_x_xxx__x_xxx__x_xx__x_ == __xxx_xx_x____x_xxxx__x_._xx_x_xx_x_xxx__x______x.Normal)
                {
                    foreach (var child in graph.Data.__xxx___x_x____x___xx_)
                    {
                        _ = _x___xxx_____x_x__x_xx_(
                            _xxx_x_x__x_x_x_xxx__x_,
                            ___x_x__xxxx___xx__xx_x_(graph.Data.__xx_x___xxxxx__x__xx_x_, _x_x_xxxx_x_xx_____xxx_,
                            child.Id)!.Value,
                            __xxx_xx_x____x_xxxx__x_.__xxx__x______xxx_x_._xx__xxxxx_xx___x_xx____);
                    }
                }

                // When p stops being a Tag, parent links into p are switched to a different kind
                // from the one used on entry.
                if (oldKind == __xxx_xx_x____x_xxxx__x_._xx_x_xx_x_xxx__x______x.Tag)
                {
                    foreach (var parent in graph.Data._x_xxx_x__x_x_x_x_x___)
                    {
                        _ = _x___xxx_____x_x__x_xx_(
                            _xxx_x_x__x_x_x_xxx__x_,
                            ___x_x__xxxx___xx__xx_x_(graph.Data.__xx_x___xxxxx__x__xx_x_, parent.Id, _x_x_xxxx_x_xx_____xxx_)!.Value,
                            __xxx_xx_x____x_xxxx__x_.__xxx__x______xxx_x_._xx___x_xxx_x__xxx);
                    }
                }

                // p itself now goes through the same invalidate, pre-update, change, save and
                // post-update sequence used for the children.
                _ = _xxx_x_x__x_x_x_xxx__x_.____xx__xx_xx__x_xxx__x_.__x_x_x_x___xxx_xx_xxxx_._x____x____xxxx_x_____xx(_xxxx_xxxx_xx___xx_xx_xx.___xxx___x_x____xxx_x_xx._____xxx__x__x__xxx_xx__(_x_x_xxxx_x_xx_____xxx_));
                _ = _xxx_x_x__x_x_x_xxx__x_.____xx__xx_xx__x_xxx__x_._x_x___x_xxx__x___x__x_x(p, __xxx_xx_x____x_xxxx__x_.__x__xxx_x___xxx_x_xxx.Update);
                // The new kind is written only after all link work, since those branches depend on
                // the stored kind still being oldKind.
                p.Kind = _x_xxx__x_xxx__x_xx__x_;

                // Label follows the kind. With Label empty and the property "Alpha", becoming a
                // Type sets Label to "Alpha". Going back from Type clears Label only if it still
                // equals "Alpha"; a Label edited to "Beta" is kept.
                if (_x_xxx__x_xxx__x_xx__x_ == __xxx_xx_x____x_xxxx__x_._xx_x_xx_x_xxx__x______x.Type && string.IsNullOrEmpty(p.Label))
                {
                    p.Label = p.____x_xxxxxx_x__x_xx_xxx;
                }
                else if (oldKind == __xxx_xx_x____x_xxxx__x_._xx_x_xx_x_xxx__x______x.Type && p.____x_xxxxxx_x__x_xx_xxx == p.Label)
                {
                    p.Label = null;
                }

                // Whenever Tag is the old or new kind, a value is recomputed for p. On success it
                // is stored on p. On failure a warning with code 3447 is logged with the first
                // error, or an empty string if there is none, and the change still goes on.
                if (_x_xxx__x_xxx__x_xx__x_ == __xxx_xx_x____x_xxxx__x_._xx_x_xx_x_xxx__x______x.Tag || oldKind == __xxx_xx_x____x_xxxx__x_._xx_x_xx_x_xxx__x______x.Tag)
                {
                    var result = _xxx_xxxxxx__xx__xxxx_xx(_xxx_x_x__x_x_x_xxx__x_, p);
                    if (result._xxx___x_x__x_x__x_x__x_())
                    {
                        p._x__xxx_xx_xxxxx_x_x__ = result.Item!;
                    }
                    else
                    {
                        _xx_xx_xxx__xx__xx_xx__x.__xxxx__x__xxxxx__xxx(__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_.____xx__xxx_xxxxxx_xx_xx
                            ._x__xxxxx___x_x__x_x_xx(__xx_x_x_x_xx__xxx__xxx_("eKXTZ\"m 4B\n\u0011\u001B\u001DðàòîÄ\u0088ÛÞÒ±¬º\u00ADÀ\u008E\u008D\u009A\u0092$", "dý>\u0082B.\u000B\u009E´ò_ô") + (result.Errors.FirstOrDefault() ?? "")), 3447);
                    }
                }

                // p is saved and a ChangedKind record is written with the old and new kind names
                // as strings.
                _ = _xxx_x_x__x_x_x_xxx__x_._xx_xx__x_xxxxx__xx_x._xxx__xxx__x__xxxx_x__x_(p, true);
                _ = _xxx__xxxxxx_xx_x___x_x(_xxx_x_x__x_x_x_xxx__x_, p, __xxx_xx_x____x_xxxx__x_._x____x_xxx_x_x_______
                    ._xx__x_x_x__x_xx____x__x.ChangedKind, oldKind.ToString(), _x_xxx__x_xxx__x_xx__x_.ToString());
                _ = _xxx_x_x__x_x_x_xxx__x_.____xx__xx_xx__x_xxx__x_.__xx_x__x__xxx_xxxxxxx(p, __xxx_xx_x____x_xxxx__x_.__x__xxx_x___xxx_x_xxx.Update);
                // The notification for p comes after its post-update call, as it does for the
                // children.
                _ = _xxx_x_x__x_x_x_xxx__x_._x_x_x________xxxx___x__.___x_xx_xx_x_xx_xx(new Guid[] { _x_x_xxxx_x_xx_____xxx_ });

                // For a new Type or Tag, the extra pass below runs only when this check on p
                // passes; it first logs a message with code 3463.
                if (_x_xxx__x_xxx__x_xx__x_ == __xxx_xx_x____x_xxxx__x_._xx_x_xx_x_xxx__x______x.Type || _x_xxx__x_xxx__x_xx__x_ == __xxx_xx_x____x_xxxx__x_._xx_x_xx_x_xxx__x______x.Tag)
                {
                    if (__x__x_xxxxx_xxxx_xxx__(_xxx_x_x__x_x_x_xxx__x_.__xxxx___x___x_x_x__xxx_, p))
                    {
                        _xx_xx_xxx__xx__xx_xx__x.__xxxx__x_x_x_xxx_x_x_x_(__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_.____xx__xxx_xxxxxx_xx_xx
                            ._x__xxxxx___x_x__x_x_xx(__xx_x_x_x_xx__xxx__xxx_("[\u0001KVUQ!k:8\u0013G\u000C\u0010\u0019íªõýëÃÎÀÞ¦é±±ª\u0080\u009EÓ\u0099jh~pwKK\u0013", "")
                                + p.____x_xxxxxx_x__x_xx_xxx
                                + __xx_x_x_x_xx__xxx__xxx_("ªå÷¿", "½P§Ô\u00027ª!®L")
                                + $"{_x_xxx__x_xxx__x_xx__x_}"
                                + __xx_x_x_x_xx__xxx__xxx_("", "")
                                + $"{_x_xxx__x_xxx__x_xx__x_}"
                                + __xx_x_x_x_xx__xxx__xxx_("", "")), 3463);

                        if (_x_xxx__x_xxx__x_xx__x_ == __xxx_xx_x____x_xxxx__x_._xx_x_xx_x_xxx__x______x.Type)
                        {
                            // For a new Type, each related item that is also a Type gets a call
                            // with its link to p, its own id, p's id and a fixed value.
                            foreach (var related in graph.Data._x_x_xxx__xxx_____xx.Where(thought => thought.Kind == __xxx_xx_x____x_xxxx__x_._xx_x_xx_x_xxx__x______x.Type))
                            {
                                ___xxxx__xx__x_x__(
                                    _xxx_x_x__x_x_x_xxx__x_,
                                    ___x_x__xxxx___xx__xx_x_(graph.Data.__xx_x___xxxxx__x__xx_x_, related.Id, _x_x_xxxx_x_xx_____xxx_)!.Value,
                                    related.Id,
                                    _x_x_xxxx_x_xx_____xxx_,
                                    __xxx_xx_x____x_xxxx__x_._xx_xxx_xx______xx___xx.____x___xx_xx_x__x__xx_x);
                            }
                        }
                        else
                        {
                            // For a new Tag, the same call is made for each parent, using the link
                            // from the parent to p.
                            foreach (var parent in graph.Data._x_xxx_x__x_x_x_x_x___)
                            {
                                ___xxxx__xx__x_x__(
                                    _xxx_x_x__x_x_x_xxx__x_,
                                    ___x_x__xxxx___xx__xx_x_(graph.Data.__xx_x___xxxxx__x__xx_x_, parent.Id, _x_x_xxxx_x_xx_____xxx_)!.Value,
                                    parent.Id,
                                    _x_x_xxxx_x_xx_____xxx_,
                                    __xxx_xx_x____x_xxxx__x_._xx_xxx_xx______xx___xx.____x___xx_xx_x__x__xx_x);
                            }
                        }
                    }

                }

                // Success returns the wrapper around the updated p.
                return __xx___xx_x_x_x____x._xxx_x___xxx_xxx___x_._______xx_xxx___x_xx_x_(p);
            }
            catch (Exception ex)
            {
                // Any exception in the guarded steps is logged with code 3479. Under an attached
                // debugger it is rethrown so it shows there.
                _xx_xx_xxx__xx__xx_xx__x._x_xxx_xx__x__x____x___x(__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_.____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(__xx_x_x_x_xx__xxx__xxx_("x:l", "háoI"), ex), 3479);
                if (Debugger.IsAttached) throw;
            }

            // Without a debugger the method returns a failure built from a null message list, so
            // the caller gets no error text. Steps completed before the exception are not undone
            // here.
            return __xx___xx_x_x_x____x._xxx___xxxx__xx_xx_x__x_<__xx___xx_x_x_x____x._xxx_x___xxx_xxx___x_>.__x____x__x__xx__xx_xxx_((List<string>)null!);
        }
    }
}
