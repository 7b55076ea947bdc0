/*
 * Creates or reuses links from one source thought to each of several target thoughts, then reports
 * the affected ids in batches. The main method first checks two flags on the context. For each
 * target it then does one of three things: reuses an existing link through the update helper,
 * skips the target with a logged code, or builds a new link through an ordering helper that may
 * swap the two ends. A new link can copy its name, type, thickness and attachments from a template
 * link that touches the target. Link ids and the first and second thoughts are gathered across the
 * loop and handed to the context only after it ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace WelreLio.___xx_xxx_________xx_x__
{
    public partial class _____x_xx_____x_x_xx___
    {
        /// <summary>
        /// Links source to each entry of targets with the given relation. Returns a result holding
        /// the id of the first link that was reused or created, or Guid.Empty when there was none.
        /// Rejected targets are logged and skipped, so one bad target does not fail the whole call.
        /// The dictionaries and resolveById are read only when attachmentsByLink holds a template
        /// link for the current target. In that case entriesByLinkId, textByLinkId and
        /// valuesByLinkId must also be non-null, because they are read by indexer.
        /// </summary>
        private _____xxxxx____x_x_____x_._xxxx___x____x_xx_x_x_ _x_xxx_x____xx_x_xxx_x__(___xxxxx__xxx___x_x___xx context,
            _xx_xxxx___xx_x____xxx_._xxx_x__x_x_x_____xx__x source, List<_xx_xxxx___xx_x____xxx_._xxx_x__x_x_x_____xx__x> targets, _xx_xxxx___xx_x____xxx_._x_xxx__xxxx__xx__x_x__x relation,
            bool updateExisting,
            Dictionary<_xx_xxxx___xx_x____xxx_.___xxxx___x_x_xxx_x__x__, List<_xx_xxxx___xx_x____xxx_._x____x____x_xx_x___x_xx>> attachmentsByLink = null,
            Dictionary<Guid, List<_xx_xxxx___xx_x____xxx_.__x_xxx_x____xx_xx_x_x>> entriesByLinkId = null,
            Dictionary<Guid, string> textByLinkId = null,
            Dictionary<Guid, List<string>> valuesByLinkId = null,
            Func<Guid, string> resolveById = null)
        {
            // When this context flag is false, nothing is done and a generic result of the return
            // type comes back straight away.
            if (!context._xx___xxx_x_x__xxx__x_x_._____x__xxxxx__x____)
                return _____xxxxx____x_x_____x_._____xx_xxxxxxx__x__xx<_____xxxxx____x_x_____x_._xxxx___x____x_xx_x_x_>._xx_xx__x_x_x_xxx_x__xx_();

            // Type and Tag thoughts are allowed only when this second flag is set. Otherwise a
            // single such thought, as the source or as any target, rejects the whole call before
            // any link is touched.
            if (!context._xx___xxx_x_x__xxx__x_x_._xxxx___x____xx_xxxx_)
            {
                if (source.Kind == _xx_xxxx___xx_x____xxx_._x_xxx_x_x__x_xx_x_x_xx.Type ||
                    source.Kind == _xx_xxxx___xx_x____xxx_._x_xxx_x_x__x_xx_x_x_xx.Tag ||
                   targets.Where(delegate (_xx_xxxx___xx_x____xxx_._xxx_x__x_x_x_____xx__x candidate)
                                                    {
                                                        return candidate.Kind == _xx_xxxx___xx_x____xxx_._x_xxx_x_x__x_xx_x_x_xx.Type ||
                                                               candidate.Kind == _xx_xxxx___xx_x____xxx_._x_xxx_x_x__x_xx_x_x_xx.Tag;
                                                    }).Count() > 0)
                {
                    // Reports the TypesAndTags case before returning the early result.
                    __x_xxxxxxxxx__xx_xx___x._xx___x_x_x__xx_x_x____x(_xx_xxxx___xx_x____xxx_.__xx__xx__xx_xxx__x__.TypesAndTags);
                    return _____xxxxx____x_x_____x_._____xx_xxxxxxx__x__xx<_____xxxxx____x_x_____x_._xxxx___x____x_xx_x_x_>.__x_____x_x___x____x_xx_();
                }
            }

            // Captured once before the loop. It matters only for the single-target check made on
            // new links further down.
            bool serviceMissing = context.__xxx____x_xxxx__x__x__ == null;
            // Picks one of three labels for the context call, checked in this order: a Tag source,
            // then a call with more than one target, then the single-target case.
            if (source.Kind == _xx_xxxx___xx_x____xxx_._x_xxx_x_x__x_xx_x_x_xx.Tag)
            {
                context.____x_x__x_x_x__x_x___x(__x_xxxx___x_xxxxx_xx__x("Õéêú²ðÏÅìÞ¡", ""));
            }
            else if (targets.Count > 1)
            {
                context.____x_x__x_x_x__x_x___x(__x_xxxx___x_xxxxx_xx__x("zXY+e\u001E0\u000E\u000C=\u0010\u0010æéåñðÈ", ""));
            }
            else
            {
                context.____x_x__x_x_x__x_x___x(__x_xxxx___x_xxxxx_xx__x("\u0080²\u0087\u0085ß»rboayoC_S", "\u00044ú¢\u0088Xq"));
            }

            // Made with the source id before any target is handled. The same call is made with
            // each target id before a new link is built for it.
            context.__xxx____x_xxxx__x__x__.__xx_xx___x_x_x_._xx___xxx_x______x_xxxx_(__x___xx_x_x_____x_xx._x_xx__x__xxx_x____xx___._xx_x_x_x_x_x_xx_x_x___x(source.Id));

            // These are sets, so a thought that becomes the first or second end for several
            // targets is reported once. linkIds is a list and keeps the order in which links were
            // found or made.
            HashSet<_xx_xxxx___xx_x____xxx_._xxx_x__x_x_x_____xx__x> firstThoughts = new HashSet<_xx_xxxx___xx_x____xxx_._xxx_x__x_x_x_____xx__x>();
            HashSet<_xx_xxxx___xx_x____xxx_._xxx_x__x_x_x_____xx__x> secondThoughts = new HashSet<_xx_xxxx___xx_x____xxx_._xxx_x__x_x_x_____xx__x>();
            List<Guid> linkIds = new List<Guid>();

            foreach (_xx_xxxx___xx_x____xxx_._xxx_x__x_x_x_____xx__x target in targets)
            {
                if (source.Id == target.Id)
                {
                    // The thought can't relate to itself
                    ___x_xx_xx__xxxxxx___.__xx_xxxxxxxx___xxxxx_xx(_xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(__x_xxxx___x_xxxxx_xx__x("", "ÞÃÊ+\u000E") + string.Format("{0}", source.Id) + __x_xxxx___x_xxxxx_xx__x("²íÏ\u0087ÇÁÏ¦¦·", "\u008B '¿ ")), 2256);
                    continue;
                }

                // When this check passes, the link between the pair is looked up in both
                // directions and handed to the update helper whatever its direction.
                // updateExisting plays no part in this branch.
                if (_____x_x___x__x__x_x___(context, source, target))
                {
                    _xx_xxxx___xx_x____xxx_.___xxxx___x_x_xxx_x__x__ existingLink = context.__xxxx___x___xx_xxx_x___.___xxx_x_xxxxx__xx___xx(source.Id, target.Id) ??
                                                                        context.__xxxx___x___xx_xxx_x___.___xxx_x_xxxxx__xx___xx(target.Id, source.Id);

                    // On success the existing link's id is added. On failure the link id is logged
                    // with code 2275 and the loop moves on to the next target.
                    if (__x___x_______x_x_xxxx_x(context,
                        existingLink.Id, source.Id, target.Id, relation).___x_x_x_______x_x_x_x__())
                    {
                        linkIds.Add(existingLink.Id);
                    }
                    else
                    {
                        ___x_xx_xx__xxxxxx___.__xx_xxxxxxxx___xxxxx_xx(_xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(__x_xxxx___x_xxxxx_xx__x("", "±XRkÚN1¥é\u009D") + string.Format("{0}", existingLink.Id)), 2275);
                        continue;
                    }
                }
                else
                {
                    // Here direction matters. A link already running from source to target is
                    // never updated; it is logged with code 2285 and the target is skipped.
                    var forwardLink = context.__xxxx___x___xx_xxx_x___.___xxx_x_xxxxx__xx___xx(
                        source.Id,
                        target.Id);

                    if (forwardLink != null)
                    {
                        ___x_xx_xx__xxxxxx___.__xx_xxxxxxxx___xxxxx_xx(_xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(__x_xxxx___x_xxxxx_xx__x("x#'w#~\u0008\u0003\u0017\u0013çñ¯óåÍØÆÐ®\u00A0î¹µ\u008D\u0081Ñ", ",mg:Ç\u00056\u009Eè") + string.Format("{0}", forwardLink.Id)), 2285);
                        continue;
                    }

                    var backwardLink = context.__xxxx___x___xx_xxx_x___.___xxx_x_xxxxx__xx___xx(
                        target.Id,
                        source.Id);

                    // A link running from target to source is updated only when updateExisting is
                    // true. Without it the target is skipped with code 2300.
                    if (backwardLink != null)
                    {
                        if (updateExisting)
                        {
                            if (__x___x_______x_x_xxxx_x(context,
                                backwardLink.Id, source.Id, target.Id, relation).___x_x_x_______x_x_x_x__())
                            {
                                linkIds.Add(backwardLink.Id);
                            }
                            else
                            {
                                ___x_xx_xx__xxxxxx___.__xx_xxxxxxxx___xxxxx_xx(_xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(__x_xxxx___x_xxxxx_xx__x("", "´ü\u0089T¥þyÅ") + string.Format("{0}", backwardLink.Id)), 2294);
                                continue;
                            }
                        }
                        else
                        {
                            ___x_xx_xx__xxxxxx___.__xx_xxxxxxxx___xxxxx_xx(_xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(__x_xxxx___x_xxxxx_xx__x("\u008A±¹ù\u0091Ì\u009E\u0095f`vn>WIE_3;*v1\r\u0005\u0019Y", "*`Îph\u0086Ö»¸\u001B\u0085") + string.Format("{0}", backwardLink.Id)), 2300);
                            continue;
                        }
                    }
                    else
                    {
                        // Only targets with no link in either direction reach this point.
                        context.__xxx____x_xxxx__x__x__.__xx_xx___x_x_x_._xx___xxx_x______x_xxxx_(__x___xx_x_x_____x_xx._x_xx__x__xxx_x____xx___._xx_x_x_x_x_x_xx_x_x___x(target.Id));

                        // The type ids are read before the ordering helper runs, so each end keeps
                        // its own type id whatever order the helper chooses.
                        Guid? sourceTypeId = source.TypeId;
                        Guid? targetTypeId = target.TypeId;

                        // The helper returns the two ends in link order, plus the relation and
                        // meaning to store. swapped tells whether source and target traded places.
                        _____xxxxx____x_x_____x_._x__x__xx__xxxx___xxx result = _x___x_xxx_xx____xx__x_(context,
                            source, target, relation,
                            out _xx_xxxx___xx_x____xxx_._xxx_x__x_x_x_____xx__x first,
                            out _xx_xxxx___xx_x____xxx_._xxx_x__x_x_x_____xx__x second,
                            out _xx_xxxx___xx_x____xxx_._x_xxx__xxxx__xx__x_x__x linkRelation,
                            out _xx_xxxx___xx_x____xxx_.____x________xx____xx meaning,
                            out bool swapped,
                            true);

                        // On failure only the first error text is logged, with code 2313.
                        if (!result.___x_x_x_______x_x_x_x__())
                        {
                            ___x_xx_xx__xxxxxx___.__xx_xxxxxxxx___xxxxx_xx(_xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(__x_xxxx___x_xxxxx_xx__x("öÈ³§½öª\u008C\u008E\u009CÙwic\u007FyE_[W'g\"<2\u0008J", "åÇq\u0094T\u008F.") + result.Errors[0]), 2313);
                            continue;
                        }

                        // For example, when swapped is true, first is the target, so first gets
                        // targetTypeId and second gets sourceTypeId.
                        first.TypeId = swapped ? targetTypeId : sourceTypeId;
                        second.TypeId = swapped ? sourceTypeId : targetTypeId;

                        // This call happens only when serviceMissing is true and there is a single
                        // target. Even then it happens only for the two meanings that are checked
                        // again below.
                        if (serviceMissing && targets.Count == 1)
                        {
                            if (meaning == _xx_xxxx___xx_x____xxx_.____x________xx____xx._xxx_xxxxx_x_x_x_x_xx___ ||
                                    meaning == _xx_xxxx___xx_x____xxx_.____x________xx____xx.___xx______xxxx_____)
                            {
                                context.__x___x__x__xxx_x_xxxx_x(__x_xxxx___x_xxxxx_xx__x("", " *å®í\u001C\u0007\""));
                            }
                        }

                        firstThoughts.Add(first);
                        secondThoughts.Add(second);

                        // The new link takes BrainId from the context and its ends from first and
                        // second, not from source and target. ThoughtIdA and ThoughtIdB therefore
                        // follow the helper's order.
                        _xx_xxxx___xx_x____xxx_.___xxxx___x_x_xxx_x__x__ link = _xx_xxxx___xx_x____xxx_.___xxxx___x_x_xxx_x__x__._xx___x____xx__xxx_x_x__();
                        link.BrainId = context.___xxxx__xxx___xx_xx_x;
                        link.ThoughtIdA = first.Id;
                        link.ThoughtIdB = second.Id;
                        link.Relation = linkRelation;
                        link.Meaning = meaning;

                        // Copy link settings from an existing link
                        if (attachmentsByLink != null)
                        {
                            // The template is the first key in attachmentsByLink that touches the
                            // target at either end. With no match, the new link keeps its factory
                            // defaults.
                            _xx_xxxx___xx_x____xxx_.___xxxx___x_x_xxx_x__x__ template = attachmentsByLink.Keys.FirstOrDefault(
                                delegate (_xx_xxxx___xx_x____xxx_.___xxxx___x_x_xxx_x__x__ candidate)
                                {
                                    return candidate.ThoughtIdA == target.Id ||
                                           candidate.ThoughtIdB == target.Id;
                                });

                            if (template != null)
                            {
                                link.Name = template.Name;
                                link.TypeId = template.TypeId;
                                link.Thickness = template.Thickness;
                                link.___xxx_x_x____x___xx_ = template.___xxx_x_x____x___xx_;

                                // Fetches the new link's own attachment list so the copy helper
                                // can fill it from the template's lists.
                                List<_xx_xxxx___xx_x____xxx_._x____x____x_xx_x___x_xx> attachments = __x___xxx______xx___xxx(context._xx___xxx_x_x__xxx__x_x_, link.Id, link.__xx___x______x_xxx___x).Data.Attachments;

                                // Each of the three indexers throws KeyNotFoundException if
                                // template.Id is missing from its dictionary.
                                _xxxx___x_x_xxx___xxxx_x(context, template.Id, link.Id, template.__xx___x______x_xxx___x, link.__xx___x______x_xxx___x,
                                    attachmentsByLink[template], entriesByLinkId[template.Id],
                                    attachments, resolveById, textByLinkId[template.Id], valuesByLinkId[template.Id], true);
                            }
                        }

                        // The link is registered with Delete, then with Insert, and only then
                        // stored, in this order.
                        context.__xxx____x_xxxx__x__x__._xxx______x_xxx_x_xx_xx(link, _xx_xxxx___xx_x____xxx_.__xxx_____xxxx_xx_x___x.Delete);
                        context.__xxx____x_xxxx__x__x__._xxxxx__xxx__xx___xxxxxx(link, _xx_xxxx___xx_x____xxx_.__xxx_____xxxx_xx_x___x.Insert);
                        context.__xxxx___x___xx_xxx_x___._______x_xxxx_xx__x__(link);

                        // Records a Created entry for the link, passing null and the link name.
                        _x_xxxxx_xx__xx_____x_xx(context, link, _xx_xxxx___xx_x____xxx_._xx__x_x_xxx___xx_xx_x__._x_xxxxx____xx_xx____xx.Created, null, link.Name);

                        linkIds.Add(link.Id);

                        // This applies when a Type thought is the first end and the meaning is one
                        // of the two checked values. The second end is then retyped to that Type
                        // thought, overriding the type id set just after the ordering helper.
                        if (first.Kind == _xx_xxxx___xx_x____xxx_._x_xxx_x_x__x_xx_x_x_xx.Type)
                        {
                            if (meaning == _xx_xxxx___xx_x____xxx_.____x________xx____xx._xxx_xxxxx_x_x_x_x_xx___ ||
                                    meaning == _xx_xxxx___xx_x____xxx_.____x________xx____xx.___xx______xxxx_____)
                            {
                                // The two Update calls bracket the change to second.TypeId. The
                                // thought is then saved, a SetType entry with the type's name is
                                // logged, and its id is reported at once instead of waiting for
                                // the batch after the loop.
                                context.__xxx____x_xxxx__x__x__._xxx______x_xxx_x_xx_xx(second, _xx_xxxx___xx_x____xxx_.__xxx_____xxxx_xx_x___x.Update);
                                second.TypeId = first.Id;
                                context.__xxxx___x___xx_xxx_x___.__________x__xx_xxxxxxx(second, true, false, true);
                                _x_xxxxx_xx__xx_____x_xx(context, second, _xx_xxxx___xx_x____xxx_._xx__x_x_xxx___xx_xx_x__._x_xxxxx____xx_xx____xx.SetType, null, first.Name);
                                context.__xxx____x_xxxx__x__x__._xxxxx__xxx__xx___xxxxxx(second, _xx_xxxx___xx_x____xxx_.__xxx_____xxxx_xx_x___x.Update);
                                context.__xxx____x_xxxx__x__x__.__xx_xx___x_x_x_._xx___xxx_x______x_xxxx_(__x___xx_x_x_____x_xx._x_xx__x__xxx_x____xx___._xx_x_x_x_x_x_xx_x_x___x(second.Id));
                                context.__xx____x___xx__xx_x___._xx_xx_x_xx___x_xx_xx_(new Guid[] { second.Id });
                            }
                        }

                        // Each of these two meanings triggers its own pair of context calls. The
                        // pair runs once for every new link that carries that meaning.
                        if (meaning == _xx_xxxx___xx_x____xxx_.____x________xx____xx.___xx______xxxx_____)
                        {
                            context.__xx____x___xx__xx_x___.___xx__xx_xxxx__xx_x();
                            context.__xxx____x_xxxx__x__x__.__xx_xx___x_x_x_.___x_xxx_________xx_xxxx();
                        }

                        if (meaning == _xx_xxxx___xx_x____xxx_.____x________xx____xx._x_xx_xx_xxx_xxx___x___)
                        {
                            context.__xx____x___xx__xx_x___._xx_x_x_x___xxx_x_xxx_xx();
                            context.__xxx____x_xxxx__x__x__.__xx_xx___x_x_x_._x_x_xx__x__x___x__x__x();
                        }
                    }
                }
            }

            // Ids are reported in three batches after the loop: all link ids, then the first-end
            // ids, then the second-end ids.
            context.__xx____x___xx__xx_x___._x___x__x_xxx__x_xx__(linkIds.ToArray());
            context.__xx____x___xx__xx_x___._xx_xx_x_xx___x_xx_xx_(firstThoughts.Select(thought => thought.Id).ToArray());
            context.__xx____x___xx__xx_x___._xx_xx_x_xx___x_xx_xx_(secondThoughts.Select(thought => thought.Id).ToArray());

            // Only linkIds[0] is returned, even when several targets were linked. Skipped targets
            // add nothing, so a call where every target was skipped returns Guid.Empty.
            if (linkIds.Count() > 0)
                return _____xxxxx____x_x_____x_._xxxx___x____x_xx_x_x_._xxx_xx__xx_x__xxx___x(linkIds[0], true);
            else
                return _____xxxxx____x_x_____x_._xxxx___x____x_xx_x_x_._xxx_xx__xx_x__xxx___x(Guid.Empty, true);
        }

        /// <summary>
        /// Overload that takes the two members it needs from context and forwards them together
        /// with id.
        /// </summary>
        private _____xxxxx____x_x_____x_._x_x_______xx_xxx_____x _xxx_xx_x___x__x______x_(___xxxxx__xxx___x_x___xx context, Guid id)
        {
            return _xxx_xx_x___x__x______x_(context._xx___xxx_x_x__xxx__x_x_, context.__xxxx___x___xx_xxx_x___, id);
        }
    }
}
