/*
 * Changes a thought's Kind among Normal, Type and Tag and rewrites the links and children around
 * it to match. A flag on api is checked first, the thought is loaded, and an unchanged kind
 * returns at once with no further work. Otherwise a graph of the thought's links, children and
 * parents is fetched once, and every later branch reads its lists instead of querying again.
 * Inside one try block the branches run in a fixed order, keyed on oldKind and newKind: first the
 * links and children, then the thought's own Kind, Label and tag data, then persistence and
 * records. Any exception there becomes an error result unless a debugger is attached.
 */
using System.Collections.Generic;
using System.Linq;
namespace WelreLio._x_xxx__xx_xxx___;
using System;
using WelreLio._x_xxx__xx_xxx___.ServiceResults;
using WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_;
public partial class ___xx_x_x_x_x_xxxxxx__x_ {
    public WelreLio._x_xxx__xx_xxx___.ServiceResults.__x_x_xx_x_x__x_xxxx_x_x _xxxxx_x_x__xxxxx_____x_(___x_____x_xxxx__xxxxxxx api, Guid thoughtId, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_____x___xx_x____x newKind)
      {
        if (!api.__x_xx_x__xxxxxx_xxx_xx.__xx____x_xx_xxx__xxx___) {
            // When the flag on api is false, nothing is loaded or changed and the caller gets the
            // parameterless factory result of ServiceResultBase.
            return WelreLio._x_xxx__xx_xxx___.ServiceResults.ServiceResultBase<WelreLio._x_xxx__xx_xxx___.ServiceResults.__x_x_xx_x_x__x_xxxx_x_x>._xxx_x_xx_xx_x_xx_x___x();
        }
        ___xxxxx_x_xx___xx__xx_ thought = api._xxx__xx_x_x_x___x._xx___xx_x______xxxx_x<___xxxxx_x_xx___xx__xx_>(thoughtId);
        // Setting the same kind again raises no events and writes nothing, and it returns the same
        // factory result that the method's normal end uses.
        if (thought.Kind == newKind) {
            return WelreLio._x_xxx__xx_xxx___.ServiceResults.__x_x_xx_x_x__x_xxxx_x_x._xxxx____x_x______x_(thought);
        }
        // oldKind is captured now because thought.Kind is overwritten further down, and every
        // branch compares the old value with the new one.
        __x_xx_____x___xx_x____x oldKind = thought.Kind;
        // The graph's Data supplies three things: the link collection searched for link ids, a
        // child list (links from thoughtId to child.Id) and parent lists (links from parent.Id to
        // thoughtId).
        __xxxxx_xxxxxxx_xx_xxx_ graph = ___xx_x_x__x___x__x_xxx_(
            api.__x_xx_x__xxxxxx_xxx_xx,
            thoughtId, false, true, false, false);
        // If the graph cannot be loaded, the method returns an error with a single message before
        // anything has been modified.
        if (!graph.Succeeded()) {
            return WelreLio._x_xxx__xx_xxx___.ServiceResults.ServiceResultBase<WelreLio._x_xxx__xx_xxx___.ServiceResults.__x_x_xx_x_x__x_xxxx_x_x>.CreateError(new string[] { ___x_xx_x___x_x___xx_xx_("5\u001Bèäêò½ÐÄ\u0092Þ¥³î¡´\u008C\u009F\u0096\u0090t'ig}SB", "") });
        }
        // This one-element list is used only when the thought becomes a Tag and already has a
        // TypeId.
        List<Guid> thoughtIds = new List<Guid> { thoughtId };
        api._x_____xxxxxx_x___xxx___(___x_xx_x___x_x___xx_xx_("", ""), Array.Empty<string>());
        // The Type and Tag checks are independent, so a Type to Tag or Tag to Type change runs
        // both pairs of calls.
        if (oldKind == __x_xx_____x___xx_x____x.Type || newKind == __x_xx_____x___xx_x____x.Type) {
            api.____xxxx__x__x____x_x_x.__xx__xxx_xx_x_xxx_xx();
            api.__x__xx__x_______xxx__xx._x_xxxx___xx_xx_xx_xxx_x.__xx_xxx__xx___xx_xxx_x_();
        }
        if (oldKind == __x_xx_____x___xx_x____x.Tag || newKind == __x_xx_____x___xx_x____x.Tag) {
            api.____xxxx__x__x____x_x_x.___xxx__xx_x___x__xx___();
            api.__x__xx__x_______xxx__xx._x_xxxx___xx_xx_xx_xxx_x._xxx______x___x__x____xx();
        }
        try {
            // Because && binds tighter than ||, this reads as (Normal to Type) or (Type to
            // Normal); only then is the thought's own link from its current type given a new kind.
            if (oldKind == __x_xx_____x___xx_x____x.Normal && newKind == __x_xx_____x___xx_x____x.Type || oldKind == __x_xx_____x___xx_x____x.Type && newKind == __x_xx_____x___xx_x____x.Normal) {
                if (thought.TypeId.HasValue) {
                    _xxx__xxx__x_____x__xx__ linkKind;
                    if (newKind == __x_xx_____x___xx_x____x.Type) {
                        linkKind = _xxx__xxx__x_____x__xx__.___xxx_xxxxxx____xxx_xx;
                    } else if (newKind == __x_xx_____x___xx_x____x.Normal) {
                        linkKind = _xxx__xxx__x_____x__xx__._xx_xxx__x__xx__x_x_xx_x;
                    } else {
                        throw new Exception(___x_xx_x___x_x___xx_xx_("ÿÕ¦¡¬·±Ä\u008E\u0080\u008Bnz", "y\u0089êÅM"));
                    }
                    // The link is looked up as (TypeId, thoughtId) in the graph's links; if the
                    // helper finds none, .Value throws and the catch below handles it.
                    Guid? typeLinkId = ___xxx__x____xx__xx_x_x_(graph.Data.___x_x__xxxx___xxx__xx_x, thought.TypeId.Value, thoughtId);
                    __xxx_xxx_x_xxxx__x___x(api, typeLinkId.Value, linkKind);
                }
            }
            // Leaving Type detaches every child: each is re-read by id from the child list, its
            // TypeId is cleared and a SetType record goes from this thought's name to null.
            if (oldKind == __x_xx_____x___xx_x____x.Type) {
                ___xx___xx_x_______x_xxx(api, thought.Id, null);
                foreach (___xxxxx_x_xx___xx__xx_ child in api._xxx__xx_x_x_x___x.__x_x__xx__xxx_x___x___x<___xxxxx_x_xx___xx__xx_>(graph.Data._xxxx_xx__xxxx__xxx___x.Select((___xxxxx_x_xx___xx__xx_ x) => {
                    return x.Id;
                }))) {
                    // Each child goes through the same sequence: a call with a key built from its
                    // id, the Update-tagged call before the change, the save with (true, false),
                    // the SetType record, the Update-tagged call after, and finally a call with
                    // its id array.
                    api.__x__xx__x_______xxx__xx._x_xxxx___xx_xx_xx_xxx_x.___x__x___xxx___xx_xxx__(
                        __x_x_x____x_x____xx_xx.___xxx__x__x____xxxxxx_x._x_xxx__x__xxxxx_xxxx(child.Id));
                    api.__x__xx__x_______xxx__xx.__xxx_xx__xxxx______xxxx<___xxxxx_x_xx___xx__xx_>(child, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xx_____x__x_xx__x_xx__.Update);
                    child.TypeId = null;
                    api._xxx__xx_x_x_x___x.__x_x__x__xxxx_xxxxx_<___xxxxx_x_xx___xx__xx_>(child, true, false);
                    ___xxxxx_xxx___x__xxx(api, child, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xxx_xx_xxxxx____x___x.____x__x____x__x_x__x.SetType, thought._xxx___x_x___x__x_xxxx_x, null);
                    api.__x__xx__x_______xxx__xx._xxxx_xxxxx__xxx_xx_____<___xxxxx_x_xx___xx__xx_>(child, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xx_____x__x_xx__x_xx__.Update);
                    api.____xxxx__x__x____x_x_x.__xxxxx_____xx_x_x__xxx(new Guid[] { child.Id });
                }
            }
            // Becoming Type attaches every child to this thought. A child that already belongs to
            // another type first has that type link removed and that type's name kept for the
            // SetType record.
            if (newKind == __x_xx_____x___xx_x____x.Type) {
                foreach (___xxxxx_x_xx___xx__xx_ item in graph.Data._xxxx_xx__xxxx__xxx___x) {
                    ___xxxxx_x_xx___xx__xx_ child = item;
                    string previousTypeName = null;
                    if (child.TypeId.HasValue) {
                        if (child.TypeId.Value != thoughtId) {
                            ___xxx__xx_x_x_x_xxxx_x typeLink = api._xxx__xx_x_x_x___x._x___x_x___x__xx_x_xx_x_(child.TypeId.Value, child.Id);
                            _xxx_xxx__x____xxx___xx(api, new List<Guid> { typeLink.Id });
                            previousTypeName = _x_xxx_xx__x_x_x____xx_(api.__x_xx_x__xxxxxx_xxx_xx, child.TypeId.Value).Thought._xxx___x_x___x__x_xxxx_x;
                            // The child reference is replaced with a fresh load after the old type
                            // link is removed, so the edits below act on the reloaded object and
                            // not on the graph's copy.
                            child = api._xxx__xx_x_x_x___x._xx___xx_x______xxxx_x<___xxxxx_x_xx___xx__xx_>(child.Id);
                        }
                    }
                    // For a child whose TypeId was already thoughtId, or was empty,
                    // previousTypeName stays null and the record starts from null.
                    Guid linkId = ___xxx__x____xx__xx_x_x_(graph.Data.___x_x__xxxx___xxx__xx_x, thoughtId, child.Id).Value;
                    // A Tag child gets only a different helper call on its link and keeps its
                    // TypeId. Other children get link kind 2 when Normal and 3 otherwise, for
                    // example a Type child gives 3.
                    if (child.Kind == __x_xx_____x___xx_x____x.Tag) {
                        __xx__x__x__x_x___x_x_x(
                            api,
                            linkId,
                            __x_xx____x_xx__x_xx_.____x__x___xxxxx__x__x_);
                    } else {
                        __xxx_xxx_x_xxxx__x___x(api, linkId, (_xxx__xxx__x_____x__xx__)(child.Kind == __x_xx_____x___xx_x____x.Normal ? 2 : 3));
                        api.__x__xx__x_______xxx__xx._x_xxxx___xx_xx_xx_xxx_x.___x__x___xxx___xx_xxx__(
                            __x_x_x____x_x____xx_xx.___xxx__x__x____xxxxxx_x._x_xxx__x__xxxxx_xxxx(child.Id));
                        api.__x__xx__x_______xxx__xx.__xxx_xx__xxxx______xxxx<___xxxxx_x_xx___xx__xx_>(child, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xx_____x__x_xx__x_xx__.Update);
                        child.TypeId = thoughtId;
                        api._xxx__xx_x_x_x___x.__x_x__x__xxxx_xxxxx_<___xxxxx_x_xx___xx__xx_>(child, true, false);
                        ___xxxxx_xxx___x__xxx(
                            api,
                            child,
                            WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xxx_xx_xxxxx____x___x.____x__x____x__x_x__x.SetType,
                            previousTypeName,
                            thought._xxx___x_x___x__x_xxxx_x);
                        api.__x__xx__x_______xxx__xx._xxxx_xxxxx__xxx_xx_____<___xxxxx_x_xx___xx__xx_>(child, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xx_____x__x_xx__x_xx__.Update);
                    }
                    // This call runs for every child, Tag children included, even though their own
                    // data was not changed.
                    api.____xxxx__x__x____x_x_x.__xxxxx_____xx_x_x__xxx(new Guid[] { child.Id });
                }
            }
            // Becoming Tag first passes the thought's id list to a helper when it has a TypeId.
            // Then child links become kind 7 for Tag children and 5 otherwise, and every parent
            // link gets one fixed kind.
            if (newKind == __x_xx_____x___xx_x____x.Tag) {
                if (thought.TypeId.HasValue) {
                    __x_x___x__x______x_xx_x(api, thoughtIds);
                }
                foreach (___xxxxx_x_xx___xx__xx_ child in graph.Data._xxxx_xx__xxxx__xxx___x) {
                    __xxx_xxx_x_xxxx__x___x(
                        api,
                        ___xxx__x____xx__xx_x_x_(graph.Data.___x_x__xxxx___xxx__xx_x, thoughtId, child.Id).Value,
                        (_xxx__xxx__x_____x__xx__)(child.Kind == __x_xx_____x___xx_x____x.Tag ? 7 : 5));
                }
                foreach (___xxxxx_x_xx___xx__xx_ parent in graph.Data._xx_x__x__xxxx__x__x____) {
                    __xxx_xxx_x_xxxx__x___x(
                        api,
                        ___xxx__x____xx__xx_x_x_(graph.Data.___x_x__xxxx___xxx__xx_x, parent.Id, thoughtId).Value,
                        _xxx__xxx__x_____x__xx__.___xx__x_x_xxxx_x_____x);
                }
            }
            // Becoming Normal resets every child link to one kind. A Type to Normal change runs
            // both this loop and the type-link change above.
            if (newKind == __x_xx_____x___xx_x____x.Normal) {
                foreach (___xxxxx_x_xx___xx__xx_ child in graph.Data._xxxx_xx__xxxx__xxx___x) {
                    __xxx_xxx_x_xxxx__x___x(
                        api,
                        ___xxx__x____xx__xx_x_x_(graph.Data.___x_x__xxxx___xxx__xx_x, thoughtId, child.Id).Value,
                        _xxx__xxx__x_____x__xx__._xx_x_____x__x_xxx__x__);
                }
            }
            // Leaving Tag resets every parent link to another fixed kind; this can run after the
            // newKind branches above have already changed the same links.
            if (oldKind == __x_xx_____x___xx_x____x.Tag) {
                foreach (___xxxxx_x_xx___xx__xx_ parent in graph.Data._xx_x__x__xxxx__x__x____) {
                    __xxx_xxx_x_xxxx__x___x(
                        api,
                        ___xxx__x____xx__xx_x_x_(graph.Data.___x_x__xxxx___xxx__xx_x, parent.Id, thoughtId).Value,
                        _xxx__xxx__x_____x__xx__.__xxx_x__x__xxx_x_xxxx_x);
                }
            }
            // The thought itself now goes through the same key call and Update-tagged bracket used
            // for the children.
            api.__x__xx__x_______xxx__xx._x_xxxx___xx_xx_xx_xxx_x.___x__x___xxx___xx_xxx__(
                __x_x_x____x_x____xx_xx.___xxx__x__x____xxxxxx_x._x_xxx__x__xxxxx_xxxx(thoughtId));
            api.__x__xx__x_______xxx__xx.__xxx_xx__xxxx______xxxx<___xxxxx_x_xx___xx__xx_>(thought, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xx_____x__x_xx__x_xx__.Update);
            thought.Kind = newKind;
            // The Label rule: becoming Type with an empty label copies the name property into it.
            // Leaving Type clears the label only if it still equals that name, so with name "A",
            // label "A" becomes null while label "B" is kept.
            if (newKind == __x_xx_____x___xx_x____x.Type && string.IsNullOrEmpty(thought.Label)) {
                thought.Label = thought._xxx___x_x___x__x_xxxx_x;
            } else if (oldKind == __x_xx_____x___xx_x____x.Type && thought._xxx___x_x___x__x_xxxx_x == thought.Label) {
                thought.Label = null;
            }
            // Tag data is recomputed whenever Tag is on either side. On failure, only a log entry
            // with the first error, or an empty string, is written, the old value stays and the
            // method goes on.
            if (newKind == __x_xx_____x___xx_x____x.Tag || oldKind == __x_xx_____x___xx_x____x.Tag) {
                WelreLio._x_xxx__xx_xxx___.ServiceResults._x_xxx_x_x__xxx_x_xx____<__x__x_xxxxx_x__x__x_xx._x___x____xx_x_xxxx_xxxx> tagResult = _xxx__xxxx_xxxx__xxx(api, thought);
                if (tagResult.Succeeded()) {
                    thought._x_xxx_xxxx___xxx_xxx_xx = tagResult.Item;
                } else {
                    __xx_x_xxx_xxx___xx_x__x.__xxx__xxxxxxx_x___x____(WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(___x_xx_x___x_x___xx_xx_("`L]W'-p#1E\u000F\u0012\u0016âýã÷éÁ\u008BÆÑ¯²©½¨Ã\u0083\u0092\u0097n'", "\u0014èJÞÞîj\u008B") + (tagResult.Errors.FirstOrDefault() ?? "")));
                }
            }
            // The thought is saved before the ChangedKind record, whose old and new values are
            // enum names such as "Normal" and "Type".
            api._xxx__xx_x_x_x___x.__x_x__x__xxxx_xxxxx_<___xxxxx_x_xx___xx__xx_>(thought, true, false);
            ___xxxxx_xxx___x__xxx(api, thought, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xxx_xx_xxxxx____x___x.____x__x____x__x_x__x.ChangedKind, oldKind.ToString(), newKind.ToString());
            api.__x__xx__x_______xxx__xx._xxxx_xxxxx__xxx_xx_____<___xxxxx_x_xx___xx__xx_>(thought, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xx_____x__x_xx__x_xx__.Update);
            api.____xxxx__x__x____x_x_x.__xxxxx_____xx_x_x__xxx(new Guid[] { thoughtId });
            // For a new Type or Tag, a check on the thought can trigger a logged message and a
            // helper call on each affected parent link: for Type only parents whose Kind is Type,
            // for Tag every parent in the parent list.
            if (newKind == __x_xx_____x___xx_x____x.Type || newKind == __x_xx_____x___xx_x____x.Tag) {
                if (___xxx_x_x____x_xxxxxx__(api.__x_xx_x__xxxxxx_xxx_xx, thought)) {
                    __xx_x_xxx_xxx___xx_x__x.__xx_x_x_x_xx_xx____x__(WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(
                    string.Concat(new string[] {
                        ___x_xx_x___x_x___xx_xx_("r\u001A\"1,:8D\u0003\u0013\n\u00A0åëðò\u0083ÎÔÌÚ¥¹±¿Â\u0088\u0096\u0083\u009Bt-wsCGW^P\"l", ""),
                        thought._xxx___x_x___x__x_xxxx_x,
                        ___x_xx_x___x_x___xx_xx_("a< v", "¾\u0005\u0011l"), $"{newKind}",
                        ___x_xx_x___x_x___xx_xx_("¯¨ß÷ïÁÅÆÊà¨¨õ¨\u009A\u009A\u0094Ø", "[\u0005õ+\r\u0003°^¶²O.¬d"),
                        $"{newKind}",
                        ___x_xx_x___x_x___xx_xx_("", "")})));
                    if (newKind == __x_xx_____x___xx_x____x.Type) {
                        foreach (___xxxxx_x_xx___xx__xx_ parent in graph.Data.__x_xx_xx_x___xxxxxxxxxx.Where((x => x.Kind == __x_xx_____x___xx_x____x.Type))) {
                            __x_____xx_xx_x_xx_xxx(
                                api,
                                ___xxx__x____xx__xx_x_x_(graph.Data.___x_x__xxxx___xxx__xx_x, parent.Id, thoughtId).Value,
                                parent.Id,
                                thoughtId,
                                __x_xx____x_xx__x_xx_.____x__x___xxxxx__x__x_);
                        }
                    } else {
                        foreach (___xxxxx_x_xx___xx__xx_ parent in graph.Data._xx_x__x__xxxx__x__x____) {
                            __x_____xx_xx_x_xx_xxx(
                                api,
                                ___xxx__x____xx__xx_x_x_(graph.Data.___x_x__xxxx___xxx__xx_x, parent.Id, thoughtId).Value,
                                parent.Id,
                                thoughtId,
                                __x_xx____x_xx__x_xx_.____x__x___xxxxx__x__x_);
                        }
                    }
                }
            }
            // The result is built from the thought object as changed in memory above.
            return WelreLio._x_xxx__xx_xxx___.ServiceResults.__x_x_xx_x_x__x_xxxx_x_x._xxxx____x_x______x_(thought);
        } catch (Exception ex) {
            // Any exception from the try block, including a missing link id from .Value, is logged
            // with the exception. It is rethrown with its stack only when a debugger is attached.
            __xx_x_xxx_xxx___xx_x__x._x____xxx__xx_xxxx_x(WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(___x_xx_x___x_x___xx_xx_(":x2", "öë\u0089ÔÂt\u00A0®[Cß"), ex));
            if (System.Diagnostics.Debugger.IsAttached) {
                throw;
            }
        }
        // Reached only after a caught exception; the error is created with a null message list,
        // and changes already saved before the failure are not undone here.
        return WelreLio._x_xxx__xx_xxx___.ServiceResults.ServiceResultBase<WelreLio._x_xxx__xx_xxx___.ServiceResults.__x_x_xx_x_x__x_xxxx_x_x>.CreateError((List<string>)null);
      }
}
