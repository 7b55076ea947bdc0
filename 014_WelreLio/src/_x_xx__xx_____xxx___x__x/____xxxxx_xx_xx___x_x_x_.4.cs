/*
 * Changes the kind of one thought between Normal, Type and Tag, then rewrites the links, children,
 * label and tag list that depend on that kind. The thought and a single snapshot of its relations
 * are loaded first. Inside one try block, the branch chosen by the pair of old and new kind
 * re-kinds links, or detaches and adopts children. The thought itself is updated last. Every
 * modified thought goes through the same steps: a call on a nested session member, a before-Update
 * notification, the change, a save, a logged change, an after-Update notification and a cache
 * invalidation for its id. A failed relations lookup, or any exception that is not rethrown, gives
 * a failure result.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace WelreLio._x_xx__xx_____xxx___x__x {
    
    public partial class ____xxxxx_xx_xx___x_x_x_ {
        /// <summary>
        /// Returns the result produced by the same factory on every completed path, wrapping the
        /// thought, or a result built from an error list. The session supplies the brain, the
        /// repository, the notifier and the cache used throughout. Callers get the updated thought
        /// back, not a fresh copy from the repository.
        /// </summary>
        public _xxx_x__xxx___x__x_xx._x__x_xx__xx_xx_xxxx_x_ _xxx_____xx_xxxxxx_xx_x(__xxxxx__x_xxxx_____x___ __x___x_x__x___x__xx_xxx, Guid ___x_x__xxx__xxx_x__xxx, ____xx__xxxx__x__x_xx_x.___xx___xxx_xxxx__xxxx_x _xxx_x_x__x_x___xx_____x) {
            // When this flag on the session's brain is false, the method returns the result of a
            // parameterless factory before any lookup or change.
            if (!__x___x_x__x___x__xx_xxx.__xxx_xx_xxxxxx_xx_x__x_.___xxx___x___x_xxxxx_xx) {
                return _xxx_x__xxx___x__x_xx.__x_xx_x_xxx__xx_x_xx_xx<_xxx_x__xxx___x__x_xx._x__x_xx__xx_xx_xxxx_x_>._xxx_xx__xxxxxx_x_x___xx();
            }
            ____xx__xxxx__x__x_xx_x._xxx_xxx__xxx___xx_x___x thought = __x___x_x__x___x__xx_xxx._xxx_xxx_x_xx____xx_x_x.__x_xx__xxx_xx_x__x_xxx_<____xx__xxxx__x__x_xx_x._xxx_xxx__xxx___xx_x___x>(___x_x__xxx__xxx_x__xxx);
            // Asking for the kind the thought already has changes nothing: the loaded thought is
            // returned through the same factory as a completed change, with no log and no
            // notification.
            if (thought.Kind == _xxx_x_x__x_x___xx_____x) {
                return _xxx_x__xxx___x__x_xx._x__x_xx__xx_xx_xxxx_x_.__x_xxx___x___x__x___x__(thought);
            }
            // The original kind is kept because thought.Kind is overwritten near the end, and
            // every branch below is chosen from the pair of old and new kind.
            ____xx__xxxx__x__x_xx_x.___xx___xxx_xxxx__xxxx_x oldKind = thought.Kind;
            // The relations are fetched once, before any change. All loops below iterate this
            // snapshot, so a child retyped in one branch still appears with its snapshot data to
            // later branches and to the link lookups.
            _xxx_x__xxx___x__x_xx._xx__x__xx___xx_x__x__xx relations = ____xx_x_x_x___xx__x__x(__x___x_x__x___x__xx_xxx.__xxx_xx_xxxxxx_xx_x__x_, ___x_x__xxx__xxx_x__xxx, false, true, false, false);
            if (!relations.___xxx_xxxxx___x_xxx_xxx()) {
                return _xxx_x__xxx___x__x_xx.__x_xx_x_xxx__xx_x_xx_xx<_xxx_x__xxx___x__x_xx._x__x_xx__xx_xx_xxxx_x_>._x__x______xxxxx_xx__x__(new[] { __x_____x__xx_x__xx_xx("u[($*2}\u0010\u0004R\u001Eåó®áôÌßÖÐËæª¦º\u0092\u0081", "") });
            }
            List<Guid> thoughtIds = new List<Guid> { ___x_x__xxx__xxx_x__xxx };
            __x___x_x__x___x__xx_xxx.__x___xxxx__x__xxxxxx_(__x_____x__xx_x__xx_xx("", ",ÀÆ\u0085Æ-<\u007F÷"));
            // Entering or leaving Type triggers two calls, one on a brain member and one on a
            // nested object. The Tag test below does the same for tags. A Type→Tag change
            // therefore runs all four calls.
            if (oldKind == ____xx__xxxx__x__x_xx_x.___xx___xxx_xxxx__xxxx_x.Type || _xxx_x_x__x_x___xx_____x == ____xx__xxxx__x__x_xx_x.___xx___xxx_xxxx__xxxx_x.Type) {
                __x___x_x__x___x__xx_xxx._xxxxx___xx_x__x__xx___.___x_x___x_xx__xxx___xxx();
                __x___x_x__x___x__xx_xxx._x___xx___x__xx_x___xx_x.__x_______x_xxx__x_xx__x._x__xxx_x_x___xx__xx();
            }
            if (oldKind == ____xx__xxxx__x__x_xx_x.___xx___xxx_xxxx__xxxx_x.Tag || _xxx_x_x__x_x___xx_____x == ____xx__xxxx__x__x_xx_x.___xx___xxx_xxxx__xxxx_x.Tag) {
                __x___x_x__x___x__xx_xxx._xxxxx___xx_x__x__xx___.__x_xxx_x___xx_xxxx_xxxx();
                __x___x_x__x___x__xx_xxx._x___xx___x__xx_x___xx_x.__x_______x_xxx__x_xx__x._x______xxxx__x_xx_x_x_x();
            }
            try {
                // Only Normal→Type and Type→Normal keep the thought's own TypeId link, and that
                // link is re-kinded to match the new kind. Because && binds tighter than ||, the
                // condition reads as (Normal and Type) or (Type and Normal).
                if (oldKind == ____xx__xxxx__x__x_xx_x.___xx___xxx_xxxx__xxxx_x.Normal && _xxx_x_x__x_x___xx_____x == ____xx__xxxx__x__x_xx_x.___xx___xxx_xxxx__xxxx_x.Type || oldKind == ____xx__xxxx__x__x_xx_x.___xx___xxx_xxxx__xxxx_x.Type && _xxx_x_x__x_x___xx_____x == ____xx__xxxx__x__x_xx_x.___xx___xxx_xxxx__xxxx_x.Normal) {
                    Guid? linkId = thought.TypeId;
                    if (linkId.HasValue) {
                        ____xx__xxxx__x__x_xx_x._x___xxx__x__x_xxx_xxx linkKind;
                        if (_xxx_x_x__x_x___xx_____x == ____xx__xxxx__x__x_xx_x.___xx___xxx_xxxx__xxxx_x.Type) {
                            linkKind = ____xx__xxxx__x__x_xx_x._x___xxx__x__x_xxx_xxx.__xx___xxxx__xx_____x_x;
                        }
                        else if (_xxx_x_x__x_x___xx_____x == ____xx__xxxx__x__x_xx_x.___xx___xxx_xxxx__xxxx_x.Normal) {
                            linkKind = ____xx__xxxx__x__x_xx_x._x___xxx__x__x_xxx_xxx._x___x____xxx_xxx_xxx__;
                        }
                        else {
                            // The outer condition leaves only Type or Normal as the new kind, so
                            // this branch is not reached. If it were, the exception would be
                            // caught by the handler below.
                            throw new Exception(__x_____x__xx_x__xx_xx("2êëúùÀÄ\u008FÓÏ¶¤\u00A0", "JBÌ%(X"));
                        }
                        // linkId is reused. It first holds the type's id, then the id of the link
                        // from that type down to this thought, which is found in the snapshot's
                        // link list. The lookup takes the parent-side id first and the child-side
                        // id second.
                        linkId = ___x__x_x__x_xxxx_xx_x_x(relations.Data._xx__xx_x_x_x__x____x_x_, linkId.Value, ___x_x__xxx__xxx_x__xxx);
                        _xx_xx__x_xx_xxxx___xxx(__x___x_x__x___x__xx_xxx, linkId.Value, linkKind);
                    }
                }
                // A thought that stops being a Type no longer types anything. The call with null
                // runs first, then each child is fetched by id through the repository's generic
                // lookup and has its TypeId cleared.
                if (oldKind == ____xx__xxxx__x__x_xx_x.___xx___xxx_xxxx__xxxx_x.Type) {
                    __xxx_x_x_x_x__x___xx_x(__x___x_x__x___x__xx_xxx, thought.Id, null);
                    foreach (var child in __x___x_x__x___x__xx_xxx._xxx_xxx_x_xx____xx_x_x._x_xx___xxx_xxx__xxxxx<____xx__xxxx__x__x_xx_x._xxx_xxx__xxx___xx_x___x>(relations.Data._x_x_x_xxx_____xxx_xx_x_.Select(c => c.Id))) {
                        __x___x_x__x___x__xx_xxx._x___xx___x__xx_x___xx_x.__x_______x_xxx__x_xx__x._x_x_xxxxxx___xxxx__xx__(_x_____x__x____xx__x__x_.____x_xx_xxx____xxxxxxx_.__x_x_____x_xx______xxx(child.Id));
                        __x___x_x__x___x__xx_xxx._x___xx___x__xx_x___xx_x._xx___x__xx_x__xxx_xxx_x(child, ____xx__xxxx__x__x_xx_x._x____x__xx_xxx_x_x__xx_.Update);
                        child.TypeId = null;
                        __x___x_x__x___x__xx_xxx._xxx_xxx_x_xx____xx_x_x._x_xxxxx__x__xxx_xxxx_x_(child, true, false);
                        // The SetType entry records this thought's __xxxxx_____x_x_x_x__x_ value
                        // as the previous type and null as the new one.
                        _x_xx____xxxx________xx_(__x___x_x__x___x__xx_xxx, child, ____xx__xxxx__x__x_xx_x.___xx_x_x__x__x_x_____xx._x____x_x______xxxx_x_xx.SetType, thought.__xxxxx_____x_x_x_x__x_, null);
                        __x___x_x__x___x__xx_xxx._x___xx___x__xx_x___xx_x.___xx____xx_xx________(child, ____xx__xxxx__x__x_xx_x._x____x__xx_xxx_x_x__xx_.Update);
                        // The cache entry is dropped after the after-Update notification, once per
                        // child.
                        __x___x_x__x___x__xx_xxx._xxxxx___xx_x__x__xx___._x_x_x_xx____x__x_x___x(child.Id);
                    }
                }
                // Becoming a Type adopts every child in the snapshot. A child typed by another
                // thought first loses that old link, which is deleted by id. The old type's value
                // is then kept for the log, and the child is reloaded so the code below works on
                // its state after the deletion.
                if (_xxx_x_x__x_x___xx_____x == ____xx__xxxx__x__x_xx_x.___xx___xxx_xxxx__xxxx_x.Type) {
                    foreach (var listed in relations.Data._x_x_x_xxx_____xxx_xx_x_) {
                        var child = listed;
                        string? previousTypeName = null;
                        // Children with no TypeId, or already typed by this thought, skip the
                        // detach step and keep previousTypeName as null.
                        if (child.TypeId.HasValue && child.TypeId.Value != ___x_x__xxx__xxx_x__xxx) {
                            __xxx_xx________xx_xxx__._x____xxxx___x_xx_x_xxx repository = __x___x_x__x___x__xx_xxx._xxx_xxx_x_xx____xx_x_x;
                            ____xx__xxxx__x__x_xx_x._xx_xxx_xx_xxxxxxxxxx_xx link = repository._x____x__x___xx_xxxx___x(child.TypeId.Value, child.Id);
                            _x_xxxx_xxx__x__xxx__x_(__x___x_x__x___x__xx_xxx, new List<Guid>
                            {
                            link.Id});
                            var brain = __x___x_x__x___x__xx_xxx.__xxx_xx_xxxxxx_xx_x__x_;
                            // The null-forgiving operators assume both the old type lookup and the
                            // reload return an object.
                            previousTypeName = ___x_x_x__x__x______x___(brain, child.TypeId.Value)!.Thought.__xxxxx_____x_x_x_x__x_;
                            child = __x___x_x__x___x__xx_xxx._xxx_xxx_x_xx____xx_x_x.__x_xx__xxx_xx_x__x_xxx_<____xx__xxxx__x__x_xx_x._xxx_xxx__xxx___xx_x___x>(child.Id)!;
                        }
                        // linkId.Value throws InvalidOperationException when the snapshot holds no
                        // link from this thought to the child. Inside the try block that is logged
                        // and becomes the failure result, unless a debugger is attached.
                        Guid? linkId = ___x__x_x__x_xxxx_xx_x_x(relations.Data._xx__xx_x_x_x__x____x_x_, ___x_x__xxx__xxx_x__xxx, child.Id);
                        Guid childLinkId = linkId.Value;
                        // Tag children only get the direction call on their link; their TypeId is
                        // not set. Other children get a link kind picked by their own kind: Normal
                        // gets one value, and anything else, including a Type child, gets the
                        // other.
                        if (child.Kind == ____xx__xxxx__x__x_xx_x.___xx___xxx_xxxx__xxxx_x.Tag) {
                            __x_x___x_x____x_xxx___x(__x___x_x__x___x__xx_xxx, childLinkId, ____xx__xxxx__x__x_xx_x._xx_x__x___x__x_x___x_x.___xxx__xxxxxx_x__xx__);
                        }
                        else {
                            _xx_xx__x_xx_xxxx___xxx(__x___x_x__x___x__xx_xxx, childLinkId, child.Kind == ____xx__xxxx__x__x_xx_x.___xx___xxx_xxxx__xxxx_x.Normal ? ____xx__xxxx__x__x_xx_x._x___xxx__x__x_xxx_xxx._x___x____xxx_xxx_xxx__ : ____xx__xxxx__x__x_xx_x._x___xxx__x__x_xxx_xxx.__xx___xxxx__xx_____x_x);
                            __x___x_x__x___x__xx_xxx._x___xx___x__xx_x___xx_x.__x_______x_xxx__x_xx__x._x_x_xxxxxx___xxxx__xx__(_x_____x__x____xx__x__x_.____x_xx_xxx____xxxxxxx_.__x_x_____x_xx______xxx(child.Id));
                            __x___x_x__x___x__xx_xxx._x___xx___x__xx_x___xx_x._xx___x__xx_x__xxx_xxx_x(child, ____xx__xxxx__x__x_xx_x._x____x__xx_xxx_x_x__xx_.Update);
                            // The child is assigned this thought as its type. The following log
                            // entry records the old type's value, or null, and this thought's
                            // value.
                            child.TypeId = ___x_x__xxx__xxx_x__xxx;
                            __x___x_x__x___x__xx_xxx._xxx_xxx_x_xx____xx_x_x._x_xxxxx__x__xxx_xxxx_x_(child, true, false);
                            _x_xx____xxxx________xx_(__x___x_x__x___x__xx_xxx, child, ____xx__xxxx__x__x_xx_x.___xx_x_x__x__x_x_____xx._x____x_x______xxxx_x_xx.SetType, previousTypeName, thought.__xxxxx_____x_x_x_x__x_);
                            __x___x_x__x___x__xx_xxx._x___xx___x__xx_x___xx_x.___xx____xx_xx________(child, ____xx__xxxx__x__x_xx_x._x____x__xx_xxx_x_x__xx_.Update);
                        }
                        __x___x_x__x___x__xx_xxx._xxxxx___xx_x__x__xx___._x_x_x_xx____x__x_x___x(child.Id);
                    }
                }
                // Becoming a Tag: the call with thoughtIds, a list holding only this id, runs only
                // when the thought currently has a TypeId. Each child link then gets one of two
                // kinds, depending on whether the child is itself a Tag, and each parent link gets
                // the kind that Tag children get.
                if (_xxx_x_x__x_x___xx_____x == ____xx__xxxx__x__x_xx_x.___xx___xxx_xxxx__xxxx_x.Tag) {
                    if (thought.TypeId.HasValue) {
                        _x_x__x_x_x__xxx_xx___x_(__x___x_x__x___x__xx_xxx, thoughtIds);
                    }
                    foreach (var child in relations.Data._x_x_x_xxx_____xxx_xx_x_) {
                        __xxxxx__x_xxxx_____x___ session = __x___x_x__x___x__xx_xxx;
                        Guid? linkId = ___x__x_x__x_xxxx_xx_x_x(relations.Data._xx__xx_x_x_x__x____x_x_, ___x_x__xxx__xxx_x__xxx, child.Id);
                        _xx_xx__x_xx_xxxx___xxx(session, linkId!.Value, child.Kind == ____xx__xxxx__x__x_xx_x.___xx___xxx_xxxx__xxxx_x.Tag ? ____xx__xxxx__x__x_xx_x._x___xxx__x__x_xxx_xxx.__x___x_____x__xxx_xx__ : ____xx__xxxx__x__x_xx_x._x___xxx__x__x_xxx_xxx.__x__xx___xx_x___x_x_x__);
                    }
                    foreach (var parent in relations.Data._x_____xxx__xx_x_x_x___) {
                        Guid? linkId = ___x__x_x__x_xxxx_xx_x_x(relations.Data._xx__xx_x_x_x__x____x_x_, parent.Id, ___x_x__xxx__xxx_x__xxx);
                        _xx_xx__x_xx_xxxx___xxx(__x___x_x__x___x__xx_xxx, linkId!.Value, ____xx__xxxx__x__x_xx_x._x___xxx__x__x_xxx_xxx.__x___x_____x__xxx_xx__);
                    }
                }
                // Becoming Normal gives every child link the same fixed kind, whatever the child's
                // own kind.
                if (_xxx_x_x__x_x___xx_____x == ____xx__xxxx__x__x_xx_x.___xx___xxx_xxxx__xxxx_x.Normal) {
                    foreach (var child in relations.Data._x_x_x_xxx_____xxx_xx_x_) {
                        __xxxxx__x_xxxx_____x___ session = __x___x_x__x___x__xx_xxx;
                        Guid? linkId = ___x__x_x__x_xxxx_xx_x_x(relations.Data._xx__xx_x_x_x__x____x_x_, ___x_x__xxx__xxx_x__xxx, child.Id);
                        _xx_xx__x_xx_xxxx___xxx(session, linkId!.Value, ____xx__xxxx__x__x_xx_x._x___xxx__x__x_xxx_xxx._x_xxxxxxxx_xx___x__xx);
                    }
                }
                // Leaving Tag resets every parent link to one fixed kind. For Tag→Type this runs
                // after the Type branch above has already adopted the children.
                if (oldKind == ____xx__xxxx__x__x_xx_x.___xx___xxx_xxxx__xxxx_x.Tag) {
                    foreach (var parent in relations.Data._x_____xxx__xx_x_x_x___) {
                        __xxxxx__x_xxxx_____x___ session = __x___x_x__x___x__xx_xxx;
                        Guid? linkId = ___x__x_x__x_xxxx_xx_x_x(relations.Data._xx__xx_x_x_x__x____x_x_, parent.Id, ___x_x__xxx__xxx_x__xxx);
                        _xx_xx__x_xx_xxxx___xxx(session, linkId!.Value, ____xx__xxxx__x__x_xx_x._x___xxx__x__x_xxx_xxx._x_x__xxxx_xxx__xx_x___);
                    }
                }
                // The thought itself is handled last, after all related links and children, and
                // uses the same step sequence as the children.
                __x___x_x__x___x__xx_xxx._x___xx___x__xx_x___xx_x.__x_______x_xxx__x_xx__x._x_x_xxxxxx___xxxx__xx__(_x_____x__x____xx__x__x_.____x_xx_xxx____xxxxxxx_.__x_x_____x_xx______xxx(___x_x__xxx__xxx_x__xxx));
                __x___x_x__x___x__xx_xxx._x___xx___x__xx_x___xx_x._xx___x__xx_x__xxx_xxx_x(thought, ____xx__xxxx__x__x_xx_x._x____x__xx_xxx_x_x__xx_.Update);
                thought.Kind = _xxx_x_x__x_x___xx_____x;
                // Example: becoming a Type with an empty or null Label copies the
                // __xxxxx_____x_x_x_x__x_ value into Label. Going back from Type clears Label only
                // while it still equals that value, so a label edited in between survives.
                if (_xxx_x_x__x_x___xx_____x == ____xx__xxxx__x__x_xx_x.___xx___xxx_xxxx__xxxx_x.Type && string.IsNullOrEmpty(thought.Label)) {
                    thought.Label = thought.__xxxxx_____x_x_x_x__x_;
                }
                else if (oldKind == ____xx__xxxx__x__x_xx_x.___xx___xxx_xxxx__xxxx_x.Type && thought.__xxxxx_____x_x_x_x__x_ == thought.Label) {
                    thought.Label = null;
                }
                // The tag list is recomputed whenever Tag is entered or left. On failure only the
                // first error is logged, or an empty string when there is none; the previous tag
                // list stays and the kind change still proceeds.
                if (_xxx_x_x__x_x___xx_____x == ____xx__xxxx__x__x_xx_x.___xx___xxx_xxxx__xxxx_x.Tag || oldKind == ____xx__xxxx__x__x_xx_x.___xx___xxx_xxxx__xxxx_x.Tag) {
                    _xxx_x__xxx___x__x_xx.__x_xxx___x_x_xxxxx__xx<____xx__xxxx__x__x_xx_x._x__x_x____xx____xx_xx_._xx__x_xxxx_x_xx_xx__x__> tagsResult = __xxx_x___xxx__x__x_xx__(__x___x_x__x___x__xx_xxx, thought);
                    if (tagsResult.___xxx_xxxxx___x_xxx_xxx()) {
                        thought._x____x_xx_xxx__x__x_x_ = tagsResult.Item;
                    }
                    else {
                        _xx_x_xxx_xxxx__x_x__xx._x___xxx__xxxxxxx____xx_(WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(__x_____x__xx_x__xx_xx("WyvJHP\u001B6&p4?\t\u000F\u0006\u0016àüê¶éÌÄÇÞ¨³î¼¿\u008C\u0084Ñ", "Â@#ê\u000F") + (tagsResult.Errors.FirstOrDefault() ?? "")));
                    }
                }
                __x___x_x__x___x__xx_xxx._xxx_xxx_x_xx____xx_x_x._x_xxxxx__x__xxx_xxxx_x_(thought, true, false);
                // The ChangedKind entry stores both kinds as their enum names, for example
                // "Normal" and "Type".
                _x_xx____xxxx________xx_(__x___x_x__x___x__xx_xxx, thought, ____xx__xxxx__x__x_xx_x.___xx_x_x__x__x_x_____xx._x____x_x______xxxx_x_xx.ChangedKind, oldKind.ToString(), _xxx_x_x__x_x___xx_____x.ToString());
                __x___x_x__x___x__xx_xxx._x___xx___x__xx_x___xx_x.___xx____xx_xx________(thought, ____xx__xxxx__x__x_xx_x._x____x__xx_xxx_x_x__xx_.Update);
                // Invalidation follows the save and the after-Update notification, matching the
                // order used for children.
                __x___x_x__x___x__xx_xxx._xxxxx___xx_x__x__xx___._x_x_x_xx____x__x_x___x(___x_x__xxx__xxx_x__xxx);
                // After the thought is saved, a check on the brain and the thought decides whether
                // parent links also need the direction call, and a message is logged first. For a
                // new Type only parents of kind Type from a separate relations list are walked;
                // for a Tag all parents from the snapshot are walked.
                if (_xxx_x_x__x_x___xx_____x == ____xx__xxxx__x__x_xx_x.___xx___xxx_xxxx__xxxx_x.Type || _xxx_x_x__x_x___xx_____x == ____xx__xxxx__x__x_xx_x.___xx___xxx_xxxx__xxxx_x.Tag) {
                    if (_xxx_xx_xx_xx__xx_xxxx__(__x___x_x__x___x__xx_xxx.__xxx_xx_xxxxxx_xx_x__x_, thought)) {
                        _xx_x_xxx_xxxx__x_x__xx.______x_x_xxxx__xxx__(WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(__x_____x__xx_x__xx_xx("Ü\u0084ÈËÚ¬¢î½½\u0090Ê\u0093\u009Dei.qyWORLZ\"m5=\u0016\u000C\u0002W\u001DííýýÈÆÈ\u0096", "Àq K·öZ!\u001Cßæ") + thought.__xxxxx_____x_x_x_x__x_ + __x_____x__xx_x__xx_xx("^ñã³", "º\u0003Iw¯\"PÚ©") + $"{_xxx_x_x__x_x___xx_____x}" + __x_____x__xx_x__xx_xx("", "") + $"{_xxx_x_x__x_x___xx_____x}" + __x_____x__xx_x__xx_xx("\u0008X_Q(k0<@\u0004\u0006\u0014\u0012äïõ¸ëÉ\u008DÞÎ¯¹£ù", "uhí\\ò°")));
                        if (_xxx_x_x__x_x___xx_____x == ____xx__xxxx__x__x_xx_x.___xx___xxx_xxxx__xxxx_x.Type) {
                            foreach (var parent in relations.Data.__x__x____xx___xx_xx.Where(p => p.Kind == ____xx__xxxx__x__x_xx_x.___xx___xxx_xxxx__xxxx_x.Type)) {
                                __xxxxx__x_xxxx_____x___ session = __x___x_x__x___x__xx_xxx;
                                Guid? linkId = ___x__x_x__x_xxxx_xx_x_x(relations.Data._xx__xx_x_x_x__x____x_x_, parent.Id, ___x_x__xxx__xxx_x__xxx);
                                // linkId! asserts that a link from each walked parent to this
                                // thought exists in the snapshot; a missing one throws inside the
                                // try block.
                                ___x_____xxxx__xx_xxx(session, linkId!.Value, parent.Id, ___x_x__xxx__xxx_x__xxx, ____xx__xxxx__x__x_xx_x._xx_x__x___x__x_x___x_x.___xxx__xxxxxx_x__xx__);
                            }
                        }
                        else {
                            foreach (var parent in relations.Data._x_____xxx__xx_x_x_x___) {
                                __xxxxx__x_xxxx_____x___ session = __x___x_x__x___x__xx_xxx;
                                Guid? linkId = ___x__x_x__x_xxxx_xx_x_x(relations.Data._xx__xx_x_x_x__x____x_x_, parent.Id, ___x_x__xxx__xxx_x__xxx);
                                ___x_____xxxx__xx_xxx(session, linkId!.Value, parent.Id, ___x_x__xxx__xxx_x__xxx, ____xx__xxxx__x__x_xx_x._xx_x__x___x__x_x___x_x.___xxx__xxxxxx_x__xx__);
                            }
                        }
                    }
                }
                return _xxx_x__xxx___x__x_xx._x__x_xx__xx_xx_xxxx_x_.__x_xxx___x___x__x___x__(thought);
            }
            catch (Exception ex) {
                // The exception is logged together with a message. With a debugger attached it is
                // rethrown, keeping its stack. Otherwise control falls through to the failure
                // result, and nothing here undoes the saves, logs and notifications already made
                // before the exception.
                _xx_x_xxx_xxxx__x_x__xx.__x__xx_xx_xx__x__xxx__(WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(__x_____x__xx_x__xx_xx("É\u0089½", "ñv0\u001A,"), ex));
                if (Debugger.IsAttached) {
                    throw;
                }
            }
            // Reached only after a caught exception; the cast selects the overload taking a list
            // of strings and passes null as the error list.
            return _xxx_x__xxx___x__x_xx.__x_xx_x_xxx__xx_x_xx_xx<_xxx_x__xxx___x__x_xx._x__x_xx__xx_xx_xxxx_x_>._x__x______xxxxx_xx__x__((List<string>)null);
        }
    }
    
}
