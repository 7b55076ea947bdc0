/*
 * Links one source thought to a list of targets inside an editing session and reports the first
 * link id it produced or reused. The main method first checks two session flags, then handles each
 * target in turn. A self-link is logged and skipped. An existing link is either handed to an
 * update helper or refused, depending on its direction and on allowReverse. Otherwise a new link
 * is built, optionally styled from a template, stored and logged. After the loop, the collected
 * link ids and both sets of link ends go to the session in one batch. A one-line overload at the
 * end forwards a thought id, together with two session members, to a three-argument method.
 */
using System.Linq;
using Newtonsoft.Json;
using WelreLio._xx__xx__x_x_x___x__xxx_.__x__xxxxx___x_xx_____;
using WelreLio.__x__x_xx_xx_xx___x__x_;
using WelreLio.__x_x___x_xxxx___x_xx;
using WelreLio.__x_x___x_xxxx___x_xx.__x_____x__xx_xx_x;
using WelreLio._xx__xx__x_x_x___x__xxx_;
using WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx;
using WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._____x_____xx_x__x_xxxx;
using WelreLio._xx__xx__x_x_x___x__xxx_._xx_x_xx__xx_xxxx_x___;

namespace WelreLio._xx__xx__x_x_x___x__xxx_ {
    public partial class __xxxx_x_x__xxxx__x_____ {
        /// <summary>
        /// Only the source, targets and linkOptions are required; the last five parameters default
        /// to null. When templateAttachments is given, templateItems, templateTexts and
        /// templateLabels are indexed directly by the template link's Id, so they must be non-null
        /// and hold that key. Failures for a single target are logged with a numeric code and do
        /// not stop the other targets.
        /// </summary>
        private WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_._xxxxx_xxx___xx_____x__x _xx__x_x_xxxxxx_xx_xx(__x_xxx_x_x___xx_xxxx___ session, WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx_xx_x__x_x_xx_xx_xxx_ source, System.Collections.Generic.List<WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx_xx_x__x_x_xx_xx_xxx_> targets, WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx_xxxxx__xxx_xx_x_xx_x linkOptions, bool allowReverse, System.Collections.Generic.Dictionary<WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx__x____x__xx_xxxx___x, System.Collections.Generic.List<WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xxx_x_x_xx___xxx____>> templateAttachments = null, System.Collections.Generic.Dictionary<System.Guid, System.Collections.Generic.List<WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._x__xxx____xx_xxx_x_x___>> templateItems = null, System.Collections.Generic.Dictionary<System.Guid, string> templateTexts = null, System.Collections.Generic.Dictionary<System.Guid, System.Collections.Generic.List<string>> templateLabels = null, System.Func<System.Guid, string> pathResolver = null) {
            // If the first session flag is off, nothing is linked and a result from the generic
            // helper's static factory is returned at once.
            if (!session._x___x__x_x_xx___xxx._____xx_x___x_x_x_x_x__) return WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_.__xx_x_xx__x_xxx_x_x____<WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_._xxxxx_xxx___xx_____x__x>.____x_xxxx____x_xx_xx__();
            // When the second flag is off, Type and Tag thoughts may not be linked at all: one
            // such thought, as the source or among the targets, rejects the whole call before any
            // change.
            if (!session._x___x__x_x_xx___xxx._xx_x________x_____x___x) {
                if (
                    source.Kind == WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx__x__x__x_xxx___xxxx_.Type ||
                    source.Kind == WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx__x__x__x_xxx___xxxx_.Tag ||
                    targets.Where(
                        thought => (thought.Kind == WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx__x__x__x_xxx___xxxx_.Type || thought.Kind == WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx__x__x__x_xxx___xxxx_.Tag)).Count() > 0
                   ) {
                    ___x____xxx_x_xxxxx__x__._xxxx____xx__x_x___xxx__(WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__x___x___x_x____xxx__xx.TypesAndTags);
                    return WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_.__xx_x_xx__x_xxx_x_x____<WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_._xxxxx_xxx___xx_____x__x>.__x__xxxxx__________xxx();
                }
            }
            // Standalone means the session's history object is null; together with a single
            // target, this later enables an extra session call for two meanings.
            bool isStandalone = session._xx__x___xx__xx__xx_x_xx == null;
            // The source kind and the target count choose which of three labels is passed to the
            // session; Tag is tested before the count, so a Tag source with several targets still
            // gets the first label.
            if (source.Kind == WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx__x__x__x_xxx___xxxx_.Tag) {
                session.__x___x__x_x_x__x___x_x(_xx_x_x_xxxxx____xx__xx("Ýáòò\u008Aø×Í\u0094¦©", "`÷\u008B¤ \u009B\u0084©þ!þÇfFu2"));
            }
            else if (targets.Count > 1) {
                session.__x___x__x_x_x__x___x_x(_xx_x_x_xxxxx____xx__xx("èª¯½÷¬\u008E\u0080\u009E¯agwzTNA[", "\u0013þ3x²Üá¶ì[AÅ\u007F¼\u009B"));
            }
            else {
                session.__x___x__x_x_x__x___x_x(_xx_x_x_xxxxx____xx__xx("(êïý·ãÕËÔÈ¦\u0086¸¶´", "ñ1²§\u009E\u001Fw\\"));
            }
            // The source id is recorded before the loop, so it is recorded even when every target
            // is skipped.
            session._xx__x___xx__xx__xx_x_xx._x_____xxx__x_x__x_xxxxx._x__xxx_x_x_x_xxxx__x__x(_x_x_x_xx__xxxx_xxxx_._xx_x__x__xxxx_xx_x_xx_.____xx_x_x_x__xx_x_x__x(source.Id));
            // These sets hold the ends of newly created links only; reused links add nothing to
            // them. Repeated thoughts collapse according to the thought type's equality.
            System.Collections.Generic.HashSet<WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx_xx_x__x_x_xx_xx_xxx_> firstEnds = new System.Collections.Generic.HashSet<WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx_xx_x__x_x_xx_xx_xxx_>();
            System.Collections.Generic.HashSet<WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx_xx_x__x_x_xx_xx_xxx_> secondEnds = new System.Collections.Generic.HashSet<WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx_xx_x__x_x_xx_xx_xxx_>();
            System.Collections.Generic.List<System.Guid> linkIds = new System.Collections.Generic.List<System.Guid>();
            foreach (var target in targets) {
                // A target with the source's own id is skipped with code 2261.
                if (source.Id == target.Id) { __xxxx_x_x___x____x___x_._x_______xx_____x___xx(WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__._xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(_xx_x_x_xxxxx____xx__xx("^EE\u0015M`+';7C\u001E\u0019\u0017\náåà»", "") + source.Id + _xx_x_x_xxxxx____xx__xx("", "cça\u0017ås")), 2261); continue; }
                // When this check on the pair passes, the link is looked up in both directions and
                // passed to the update helper with linkOptions. The check applies before any
                // direction test, so even a reverse link is updated here regardless of
                // allowReverse.
                if (__xxx_xxx__x_xx_x_xxxxx(session, source, target)) {
                    var existingLink = session._x_x_______x_x___xx_xx_.___x_x_xx__xxx_x___(source.Id, target.Id) ?? session._x_x_______x_x___xx_xx_.___x_x_xx__xxx_x___(target.Id, source.Id);
                    if (!__xx_x__xxx_xxxx__xxxxx(session, existingLink.Id, source.Id, target.Id, linkOptions).__xx_x__x____xx__x_x__xx())
                        __xxxx_x_x___x____x___x_._x_______xx_____x___xx(WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__._xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(_xx_x_x_xxxxx____xx__xx("\"\t\u0001Q\t¤æýïÅ\u0087ÂÜÒ¨ê", "") + $"{existingLink.Id}"), 2280);
                    else
                        linkIds.Add(existingLink.Id);
                    continue;
                }
                // A link already running from source to target is never modified or duplicated; it
                // is logged with code 2290 and skipped.
                var existing = session._x_x_______x_x___xx_xx_.___x_x_xx__xxx_x___(source.Id, target.Id);
                if (existing != null) {
                    __xxxx_x_x___x____x___x_._x_______xx_____x___xx(WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__._xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(_xx_x_x_xxxxx____xx__xx("¹cg7c>HCWS'1o3%\r\u0018\u0006\u0010îà®ùõÍÁ\u0091", "å\u0014)×,urN\u0012Àg") + $"{existing.Id}"), 2290);
                    continue;
                }
                // A link running from target to source is reused only when allowReverse is true;
                // otherwise it is logged with code 2305 and left unchanged.
                existing = session._x_x_______x_x___xx_xx_.___x_x_xx__xxx_x___(target.Id, source.Id);
                if (existing != null) {
                    if (allowReverse) {
                        if (!__xx_x__xxx_xxxx__xxxxx(session, existing.Id, source.Id, target.Id, linkOptions).__xx_x__x____xx__x_x__xx())
                            __xxxx_x_x___x____x___x_._x_______xx_____x___xx(WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__._xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(_xx_x_x_xxxxx____xx__xx("Ipv8R\rYT4,p;7\u000B\u0007S", "§±@p\u008D\u0012") + $"{existing.Id}"), 2299);
                        else
                            linkIds.Add(existing.Id);
                    }
                    else {
                        __xxxx_x_x___x____x___x_._x_______xx_____x___xx(WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__._xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(_xx_x_x_xxxxx____xx__xx("", "IÔ\u001E\u0012dk") + $"{existing.Id}"), 2305);
                    }
                    continue;
                }
                // The target id is recorded only once the target has reached the creation path.
                session._xx__x___xx__xx__xx_x_xx._x_____xxx__x_x__x_xxxxx._x__xxx_x_x_x_xxxx__x__x(_x_x_x_xx__xxxx_xxxx_._xx_x__x__xxxx_xx_x_xx_.____xx_x_x_x__xx_x_x__x(target.Id));
                // This default is always replaced, because the call below writes meaning through
                // an out parameter.
                var meaning = WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._____x_____xx_x__x_xxxx.____x_x_xxx___x__xxxxxxx;
                // Both type ids are read before the call below, because that call may return the
                // ends in swapped order.
                var sourceTypeId = source.TypeId;
                var targetTypeId = target.TypeId;
                var result = ___x_x__xx_xx__x__xxx_(session, source, target, linkOptions, out var thoughtA, out var thoughtB, out var relation, out meaning, out var swapped, true);
                if (!result.__xx_x__x____xx__x_x__xx()) { __xxxx_x_x___x____x___x_._x_______xx_____x___xx(WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__._xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(_xx_x_x_xxxxx____xx__xx("", "") + result.Errors[0]), 2318); continue; }
                // Type ids are put back on whichever object ended up at each end. Example: source
                // TypeId S, target TypeId T, swapped true gives thoughtA.TypeId = T and
                // thoughtB.TypeId = S.
                thoughtA.TypeId = swapped ? targetTypeId : sourceTypeId; thoughtB.TypeId = swapped ? sourceTypeId : targetTypeId;
                // The extra session call happens only for a standalone session with exactly one
                // target and one of the two listed meanings.
                if (isStandalone && targets.Count == 1) {
                    if (meaning == WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._____x_____xx_x__x_xxxx.___xx_xxxxx_x_xxx__xx__x || meaning == WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._____x_____xx_x__x_xxxx.___x__x_xx_x_xx__x___xx_)
                        session._____xxxxx______x_x_x_x(_xx_x_x_xxxxx____xx__xx("", ""));
                }
                // The ends are recorded before the link is built, so they stay recorded even if a
                // later step for this target throws.
                firstEnds.Add(thoughtA); secondEnds.Add(thoughtB);
                var newLink = WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx__x____x__xx_xxxx___x.____xxx_xx___x____x__xx_();
                // The new link's ends follow the possibly swapped order from the call above, not
                // the source/target order.
                newLink.BrainId = session.__x___xx_xxx_x_xx_x_____; newLink.ThoughtIdA = thoughtA.Id; newLink.ThoughtIdB = thoughtB.Id; newLink.Relation = relation; newLink.Meaning = meaning;
                if (templateAttachments != null) {
                    // The template is the first key link with the target's id at either end; when
                    // no key matches, the new link keeps its defaults. Attachments are then
                    // fetched for the new link's own id and filled from the template's data.
                    var template = templateAttachments.Keys.FirstOrDefault(link => link.ThoughtIdA == target.Id || link.ThoughtIdB == target.Id);
                    if (template != null) { newLink.Name = template.Name; newLink.TypeId = template.TypeId; newLink.Thickness = template.Thickness; newLink._xx_xxxxxx______x_x = template._xx_xxxxxx______x_x; var attachments = ______xxx_x_xxx_x_x____x(session._x___x__x_x_xx___xxx, newLink.Id, newLink.__xx__x__xxxxxx______xx).Data.Attachments; __xx_xxx__x___xxx_xx_xxx(session, template.Id, newLink.Id, template.__xx__x__xxxxxx______xx, newLink.__xx__x__xxxxxx______xx, templateAttachments[template], templateItems[template.Id], attachments, pathResolver, templateTexts[template.Id], templateLabels[template.Id], true); }
                }
                // The same new link is registered twice with the session's history object, first
                // with Delete and then with Insert, before it is added to the store.
                session._xx__x___xx__xx__xx_x_xx.___x__x__xxx_xxxx____xx<WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx__x____x__xx_xxxx___x>(newLink, WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.___xx_xx___x_x____x_x___.Delete);
                session._xx__x___xx__xx__xx_x_xx.______xxxxx__x_xxxxx____<WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx__x____x__xx_xxxx___x>(newLink, WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.___xx_xx___x_x____x_x___.Insert);
                session._x_x_______x_x___xx_xx_._x__xx_xxxx_xxxxxx_x_x<WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx__x____x__xx_xxxx___x>(newLink);
                // The Created event carries the link name after any template copy, so a templated
                // link logs the template's name.
                _x_xx___xx_x___xx_xx_xx_(session, newLink, WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xxx__xx_xx_____xxx___xx.___x__xxxxx__xx___xx__x.Created, null, newLink.Name);
                linkIds.Add(newLink.Id);
                // When the first end is a Type and the meaning is one of the two listed values,
                // the second end's type is set to that Type thought. The change is registered with
                // Update both before and after the assignment, and is then saved, logged as
                // SetType with the Type's name, and recorded.
                if (thoughtA.Kind == WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx__x__x__x_xxx___xxxx_.Type && (meaning == WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._____x_____xx_x__x_xxxx.___xx_xxxxx_x_xxx__xx__x || meaning == WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._____x_____xx_x__x_xxxx.___x__x_xx_x_xx__x___xx_)) {
                    session._xx__x___xx__xx__xx_x_xx.___x__x__xxx_xxxx____xx<WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx_xx_x__x_x_xx_xx_xxx_>(thoughtB, WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.___xx_xx___x_x____x_x___.Update);
                    thoughtB.TypeId = thoughtA.Id;
                    session._x_x_______x_x___xx_xx_._xxx_xxx_xxx__x___xx_xxx(thoughtB, true, true);
                    _x_xx___xx_x___xx_xx_xx_(session, thoughtB, WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xxx__xx_xx_____xxx___xx.___x__xxxxx__xx___xx__x.SetType, null, thoughtA.Name);
                    session._xx__x___xx__xx__xx_x_xx.______xxxxx__x_xxxxx____<WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx_xx_x__x_x_xx_xx_xxx_>(thoughtB, WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.___xx_xx___x_x____x_x___.Update);
                    session._xx__x___xx__xx__xx_x_xx._x_____xxx__x_x__x_xxxxx._x__xxx_x_x_x_xxxx__x__x(_x_x_x_xx__xxxx_xxxx_._xx_x__x__xxxx_xx_x_xx_.____xx_x_x_x__xx_x_x__x(thoughtB.Id));
                    session._x_xx__xxx___xx__x___x.____xxxxxx_xxxxxx__x__x_(new[] { thoughtB.Id });
                }
                // Each of these two meanings triggers its own pair of calls, one on the session's
                // refresh object and one on its history object; other meanings trigger neither.
                if (meaning == WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._____x_____xx_x__x_xxxx.___x__x_xx_x_xx__x___xx_) { session._x_xx__xxx___xx__x___x._xx_xxxxx___xx_______xx(); session._xx__x___xx__xx__xx_x_xx._x_____xxx__x_x__x_xxxxx._xx__x_x____xx_xxxx____x(); }
                if (meaning == WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._____x_____xx_x__x_xxxx._x__x___x___x_x__x_x) { session._x_xx__xxx___xx__x___x._x__x___x__x___xxx___xx_(); session._xx__x___xx__xx__xx_x_xx._x_____xxx__x_x__x_xxxxx.__x_x__xx_x_x__xx___xx__(); }
            }
            // Link ids include both reused and new links, in target order; the first-end and
            // second-end ids are passed in two separate calls.
            session._x_xx__xxx___xx__x___x.____xx__xxx_x____x___(linkIds.ToArray());
            session._x_xx__xxx___xx__x___x.____xxxxxx_xxxxxx__x__x_(firstEnds.Select(thought => thought.Id).ToArray());
            session._x_xx__xxx___xx__x___x.____xxxxxx_xxxxxx__x__x_(secondEnds.Select(thought => thought.Id).ToArray());
            // The result carries the first link id collected, whether reused or new. When no id
            // was collected, for example because every target was skipped, it carries Guid.Empty;
            // the second argument is true on both paths.
            if (linkIds.Count() > 0)
                return WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_._xxxxx_xxx___xx_____x__x._xx__xx_x_xxxx__xx__x_x_(linkIds[0], true);
            return WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_._xxxxx_xxx___xx_____x__x._xx__xx_x_xxxx__xx__x_x_(System.Guid.Empty, true);
        }
        /// <summary>
        /// Forwards the thought id, together with the session's first flag object and its store, to
        /// the three-argument method of the same name.
        /// </summary>
        private WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_.__xxx_x___x______x_x_xx_ __xxx__xxxx_x__x_xxx__(__x_xxx_x_x___xx_xxxx___ session, System.Guid thoughtId) => __xxx__xxxx_x__x_xxx__(session._x___x__x_x_xx___xxx, session._x_x_______x_x___xx_xx_, thoughtId);
    }
}
