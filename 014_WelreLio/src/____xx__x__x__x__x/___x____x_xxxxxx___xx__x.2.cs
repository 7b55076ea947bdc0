/*
 * Creates links from one thought to a list of targets, and loads single thoughts with a session
 * check. The linking method first checks two session flags. It then walks each target: it skips
 * self-links, reuses or updates an existing link depending on a check and on includeReverseLinks,
 * or builds a new link entity. A new link gets settings and attachments from a matching template,
 * is recorded on the context's change object and is stored through the repository, and links with
 * certain meanings also set the type of their B thought. After the loop it hands all link and
 * thought ids to the context and returns the first link id, while the lookup overloads share one
 * path that returns a result wrapping the thought or a failure.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x;
using WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___;
using WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_;
using WelreLio.____xx__x__x__x__x.___xxx_x___xxx_x__x_x_;
using WelreLio.____xx__x__x__x__x._x___x_x_x_____xxxx__x_x;

namespace WelreLio.____xx__x__x__x__x
{
    public partial class ___x____x_xxxxxx___xx__x
    {
        /// <summary>
        /// Links a thought to each of the given thoughts
        /// </summary>
        private __x_xxxxx_xxx___x_x_xxxx ___xx______x___x_xxx_xx(
            _xxxxxxx_x____x__xxx___ context,
            ___x______x_xx__x__x__ sourceThought,
            List<___x______x_xx__x__x__> targetThoughts,
            _______x___x_xx____x_x_ linkOptions,
            bool includeReverseLinks,
            Dictionary<_xx___xxxxxxxx_xx__x__xx, List<AttachmentEntity>> linkAttachments = null,
            Dictionary<Guid, List<___xxx___xx_x_x____x_x_>> linkItems = null,
            Dictionary<Guid, string> linkNotes = null,
            Dictionary<Guid, List<string>> linkFiles = null,
            Func<Guid, string> resolvePath = null)
        {
            // When this session flag is false nothing is linked, and the early result is returned
            // before any context state is touched.
            if (!context._x_x_____xxx__x_________._xxxx_xx_xx___xx___x_x__)
                return ___xx_xx___x_x_x_x__xxxx<__x_xxxxx_xxx___x_x_xxxx>._x______xxxx______x__xx_();

            // If the second session flag is false, the request is refused when the source or any
            // target has Type or Tag kind; the TypesAndTags value is passed to a static call
            // before the refusal is returned.
            if (!context._x_x_____xxx__x_________._x__xx__x____x_____x_xx)
            {
                if (sourceThought.Kind == _xxx_x_xx__x__xxx____x_.Type
                    || sourceThought.Kind == _xxx_x_xx__x__xxx____x_.Tag
                    || targetThoughts.Where(t => t.Kind == _xxx_x_xx__x__xxx____x_.Type
                    || t.Kind == _xxx_x_xx__x__xxx____x_.Tag).Count() > 0
                    )
                {
                    __x_xxx___x_x_x____x__x_._xxxx________xxxx_x_x_(_x_x_x__x_x___x___x_x___.TypesAndTags);
                    return ___xx_xx___x_x_x_x__xxxx<__x_xxxxx_xxx___x_x_xxxx>._xx__x__x_x________xx__();
                }
            }

            // Taken before the context call that follows, so it reflects whether the context had
            // this object on entry; it later limits the extra single-target call to that case.
            bool withoutBatch = context.____x______xx__xx_xxx_ == null;

            // One of three strings is passed to the context, and a Tag source takes precedence
            // over the target count, so a Tag source with many targets still uses the first
            // string.
            if (sourceThought.Kind == _xxx_x_xx__x__xxx____x_.Tag)
            {
                context.__x_xx__x__xxx_x____xx__(_xxxxx___________xxxxx_("AuFF\u001Ed[1\u00182=", "¥lWªBM"));
            }
            else if (targetThoughts.Count > 1)
            {
                context.__x_xx__x__xxx_x____xx__(_xxxxx___________xxxxx_("±\u0085\u0096\u0096/DfxvwN^\\#3':2", "ú\u007F\u008EÛ"));
            }
            else
            {
                context.__x_xx__x__xxx_x____xx__(_xxxxx___________xxxxx_("!\u0015ææ¾ÔìÀÍÇß\u008D¡¡½", "ð?\u0001CBÚ}¢¯"));
            }

            // The source id is recorded once before the loop; each target that gets a new link has
            // its own id recorded inside the loop.
            context.____x______xx__xx_xxx_._x__x_x_____x_x_x_xxx_xx._xxx__xx_xx____xx_____x_(_xxxxxx___xx_x__xx_xx._xx_x_xxx_xx_xx__x___x_(sourceThought.Id));

            // Ends of the links created in this call; each set is reduced to ids and handed to the
            // context after the loop.
            HashSet<___x______x_xx__x__x__> thoughtsA =
                new HashSet<___x______x_xx__x__x__>();

            HashSet<___x______x_xx__x__x__> thoughtsB =
                new HashSet<___x______x_xx__x__x__>();

            // Ids of links created or updated, in target order; its first entry becomes the
            // returned id.
            List<Guid> linkIds = new List<Guid>();

            foreach (___x______x_xx__x__x__ thought in targetThoughts)
            {
                _xx___xxxxxxxx_xx__x__xx link = null;

                // A thought is never linked to itself; such a target is logged and skipped.
                if (sourceThought.Id == thought.Id)
                {
                    __x_xx_x____x__xxxxx_xxx._xx_x___xx__xxx____x(_x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(_xxxxx___________xxxxx_("", "") + $"{sourceThought.Id}" + _xxxxx___________xxxxx_("", "\u009C(\tô#p\u001F")), 2261);
                    continue;
                }
                else
                {
                    _xx___xxxxxxxx_xx__x__xx existing;
                    _xxx_xx____xx____xxx_x_x meaning;

                    // When this check holds, a link in either direction is looked up and updated
                    // through the options instead of a new one being created; a failed update
                    // skips the target, and a successful one counts its id.
                    if (___xx______xx___xxxx_x_(context, sourceThought, thought))
                    {
                        existing = context.__________xx__xxxxxx___x._xxx____xx_xxxx__xx____(sourceThought.Id, thought.Id) ??
                            context.__________xx__xxxxxx___x._xxx____xx_xxxx__xx____(thought.Id, sourceThought.Id);

                        if (!_x___xx______x_xx_xx_(context, existing.Id, sourceThought.Id, thought.Id,
                            linkOptions)._x_xx_x__xx_xxx__xx_x())
                        {
                            __x_xx_x____x__xxxxx_xxx._xx_x___xx__xxx____x(_x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(_xxxxx___________xxxxx_("", "Ú\u008F6'\u0014\u0093ñïÔ³4H+èyNw") + $"{existing.Id}"), 2280);
                            continue;
                        }
                        else
                            linkIds.Add(existing.Id);
                    }
                    else
                    {
                        // Without that check, a link already running from source to target is left
                        // as it is and the target is skipped.
                        existing = context.__________xx__xxxxxx___x._xxx____xx_xxxx__xx____(sourceThought.Id, thought.Id);

                        if (existing != null)
                        {
                            __x_xx_x____x__xxxxx_xxx._xx_x___xx__xxx____x(_x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(_xxxxx___________xxxxx_("", "") + $"{existing.Id}"), 2290);
                            continue;
                        }
                        else
                        {
                            // A link in the opposite direction is updated only when
                            // includeReverseLinks is set; otherwise it is logged and skipped.
                            existing = context.__________xx__xxxxxx___x._xxx____xx_xxxx__xx____(thought.Id, sourceThought.Id);

                            if (existing != null)
                            {
                                if (includeReverseLinks)
                                {
                                    if (!_x___xx______x_xx_xx_(context, existing.Id, sourceThought.Id, thought.Id,
                                        linkOptions)._x_xx_x__xx_xxx__xx_x())
                                    {
                                        __x_xx_x____x__xxxxx_xxx._xx_x___xx__xxx____x(_x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(_xxxxx___________xxxxx_("¬\u0097\u0093\"x3wN^J\u0016Q-%9y", "â2ñèG\u0098òSöS\u0005") + $"{existing.Id}"), 2299);
                                        continue;
                                    }
                                    else
                                        linkIds.Add(existing.Id);
                                }
                                else
                                {
                                    __x_xx_x____x__xxxxx_xxx._xx_x___xx__xxx____x(_x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(_xxxxx___________xxxxx_("", "\u0007<bæLÚcK") + $"{existing.Id}"), 2305);
                                    continue;
                                }
                            }
                            else
                            {
                                // Only targets that will receive a new link reach this point.
                                context.____x______xx__xx_xxx_._x__x_x_____x_x_x_xxx_xx._xxx__xx_xx____xx_____x_(_xxxxxx___xx_x__xx_xx._xx_x_xxx_xx_xx__x___x_(thought.Id));

                                meaning = _xxx_xx____xx____xxx_x_x.__xxx_xx_xxx_xx_xx_xx_x_;
                                // Type ids are read before the helper call so the values written
                                // back afterwards are the ones on entry; when swapped is set,
                                // thoughtA takes the target's value and thoughtB the source's.
                                Guid? sourceTypeId = sourceThought.TypeId;
                                Guid? targetTypeId = thought.TypeId;

                                // The helper picks which thought becomes end A and which end B,
                                // along with the relation and the meaning; the code uses swapped
                                // to tell whether those ends are reversed relative to source and
                                // target.
                                ___x__xxx__xx___xx__x_ result = _x_xxx_x__xxxx___xxx____(context,
                                    sourceThought, thought, linkOptions, out ___x______x_xx__x__x__ thoughtA,
                                    out ___x______x_xx__x__x__ thoughtB, out _______x___x_xx____x_x_ relation, out meaning, out bool swapped, true);

                                // A failed decision logs only the first error and moves on to the
                                // next target.
                                if (!result._x_xx_x__xx_xxx__xx_x())
                                {
                                    __x_xx_x____x__xxxxx_xxx._xx_x___xx__xxx____x(_x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(_xxxxx___________xxxxx_("", "") + result.Errors[0]), 2318);
                                    continue;
                                }

                                thoughtA.TypeId = swapped ? targetTypeId : sourceTypeId;
                                thoughtB.TypeId = swapped ? sourceTypeId : targetTypeId;

                                // This extra call happens only for a single target when the
                                // context had no such object on entry, and only for these two
                                // meanings.
                                if (withoutBatch && targetThoughts.Count == 1)
                                {
                                    if (meaning == _xxx_xx____xx____xxx_x_x.__xxxx____x_xxx__x__xx__ ||
                                        meaning == _xxx_xx____xx____xxx_x_x._xxxx___x_xxxxx__x_x_xx_)
                                    {
                                        context._x__x__xxxx_xx_x_____x__(_xxxxx___________xxxxx_("", "àð\u0011@\u00925ór"));
                                    }
                                }

                                thoughtsA.Add(thoughtA);
                                thoughtsB.Add(thoughtB);

                                // The new link takes its brain id from the context and its ends,
                                // relation and meaning from the helper's outputs.
                                link = _xx___xxxxxxxx_xx__x__xx.__xxxx___xxx___xx_x_();
                                link.BrainId = context._x____x_xx___xxx_x_xx_x;
                                link.ThoughtIdA = thoughtA.Id;
                                link.ThoughtIdB = thoughtB.Id;
                                link.Relation = relation;
                                link.Meaning = meaning;

                                if (linkAttachments != null)
                                {
                                    // The template is the first key that has the target thought at
                                    // either end; the source id is not compared, so with several
                                    // templates for one target the dictionary's key order decides
                                    // which is used.
                                    _xx___xxxxxxxx_xx__x__xx template = linkAttachments.Keys.FirstOrDefault(l => l.ThoughtIdA == thought.Id || l.ThoughtIdB == thought.Id);

                                    if (template != null)
                                    {
                                        link.Name = template.Name;
                                        link.TypeId = template.TypeId;
                                        link.Thickness = template.Thickness;
                                        link._xxx_x_x_xxxxxxx_x_x__x_ = template._xxx_x_x_xxxxxxx_x_x__x_;

                                        // The new link's current attachment list is read and
                                        // passed, together with the template's attachments and
                                        // items, to the copy call, which also receives both link
                                        // ids.
                                        List<AttachmentEntity> attachments = _x__xx_xx_xx______x__x_(context._x_x_____xxx__x_________, link.Id, link.__xxxxx____x__xx_xx_xxx).Data.Attachments;

                                        // Indexing assumes linkItems, linkNotes and linkFiles are
                                        // not null and hold template.Id whenever linkAttachments
                                        // has that template; a missing entry throws.
                                        _xx_xxxx____x(context, template.Id, link.Id, template.__xxxxx____x__xx_xx_xxx, link.__xxxxx____x__xx_xx_xxx,
                                            linkAttachments[template], linkItems[template.Id], attachments, resolvePath,
                                            linkNotes[template.Id], linkFiles[template.Id], true);
                                    }
                                }

                                // The link is registered on the context's change object with
                                // Delete and then Insert before the repository stores it; a
                                // creation event carrying the link name follows.
                                context.____x______xx__xx_xxx_._xxxx__xx_x_xxxxxx__x_xx(link, _x_____xxx___xxxx__x__xx.Delete);
                                context.____x______xx__xx_xxx_.___x___x_xxxxxxx_x___xx_(link, _x_____xxx___xxxx__x__xx.Insert);
                                context.__________xx__xxxxxx___x.___xx_xxx_xx__xxx____xx(link);

                                ___x_______x__xxxx_xx(context, link,
                                    _x__xxx_xxxx____x_xxx__x._x_xx__x_x__x_xxxxx_x_.Created,
                                    null, link.Name);

                                linkIds.Add(link.Id);

                                // When the new link's A end is a Type thought and the meaning is
                                // one of the two values above, thoughtB gets thoughtA as its type.
                                // Update is registered before and after the change so both states
                                // of thoughtB are recorded, and the save runs between them.
                                if (thoughtA.Kind == _xxx_x_xx__x__xxx____x_.Type)
                                {
                                    if (meaning == _xxx_xx____xx____xxx_x_x.__xxxx____x_xxx__x__xx__ ||
                                        meaning == _xxx_xx____xx____xxx_x_x._xxxx___x_xxxxx__x_x_xx_)
                                    {
                                        context.____x______xx__xx_xxx_._xxxx__xx_x_xxxxxx__x_xx(thoughtB, _x_____xxx___xxxx__x__xx.Update);
                                        thoughtB.TypeId = thoughtA.Id;
                                        context.__________xx__xxxxxx___x.__x____x___xx___x_x_xxx_(thoughtB, true, true);
                                        ___x_______x__xxxx_xx(context, thoughtB,
                                            _x__xxx_xxxx____x_xxx__x._x_xx__x_x__x_xxxxx_x_.SetType,
                                            null, thoughtA.Name);
                                        context.____x______xx__xx_xxx_.___x___x_xxxxxxx_x___xx_(thoughtB, _x_____xxx___xxxx__x__xx.Update);
                                        context.____x______xx__xx_xxx_._x__x_x_____x_x_x_xxx_xx._xxx__xx_xx____xx_____x_(_xxxxxx___xx_x__xx_xx._xx_x_xxx_xx_xx__x___x_(thoughtB.Id));
                                        context.__xx_x_xxx_x__x_xxxxx_xx._x_x_xx_x__x___x_x__x_x(new Guid[] { thoughtB.Id });
                                    }
                                }

                                // Each of these two meanings triggers its own pair of further
                                // context calls; the other meanings trigger none here.
                                if (meaning == _xxx_xx____xx____xxx_x_x._xxxx___x_xxxxx__x_x_xx_)
                                {
                                    context.__xx_x_xxx_x__x_xxxxx_xx.____xx_x_x_x___x___x_x_x();
                                    context.____x______xx__xx_xxx_._x__x_x_____x_x_x_xxx_xx._x_xx_xx___x_xxx__xx_xxx();
                                }

                                if (meaning == _xxx_xx____xx____xxx_x_x._xxx__xxx________xxx_)
                                {
                                    context.__xx_x_xxx_x__x_xxxxx_xx._xx___x_x_x_x__xx___xx();
                                    context.____x______xx__xx_xxx_._x__x_x_____x_x_x_xxx_xx._x__xxxxx_______x__x___();
                                }
                            }
                        }
                    }
                }
            }

            // All link ids, then A ids, then B ids are handed over once after the loop rather than
            // per target; when every target was skipped these arrays are empty, but the calls
            // still run.
            context.__xx_x_xxx_x__x_xxxxx_xx.____xxx____xx_x_xx_x___x(linkIds.ToArray());
            context.__xx_x_xxx_x__x_xxxxx_xx._x_x_xx_x__x___x_x__x_x(thoughtsA.Select(t => t.Id).ToArray());
            context.__xx_x_xxx_x__x_xxxxx_xx._x_x_xx_x__x___x_x__x_x(thoughtsB.Select(t => t.Id).ToArray());

            // Example: with targets X, the source itself and Y, where X gets new link L1 and Y has
            // only a reverse link with includeReverseLinks off, linkIds is [L1] and L1 is
            // returned; if every target is skipped, Guid.Empty is returned with the same true
            // flag.
            if (linkIds.Count() > 0)
            {
                return __x_xxxxx_xxx___x_x_xxxx.___x__x__xx_x_xx__xxx__(linkIds[0], true);
            }
            else
            {
                return __x_xxxxx_xxx___x_x_xxxx.___x__x__xx_x_xx__xxx__(Guid.Empty, true);
            }
        }

        private _x_xxxxxxxx_xxxx_xxx_x _____xx_x_xxx______x__x(_xxxxxxx_x____x__xxx___ context, Guid thoughtId)
        {
            // Forwards to the overload below with the context's session and repository.
            return _____xx_x_xxx______x__x(context._x_x_____xxx__x_________, context.__________xx__xxxxxx___x, thoughtId);
        }

        private _x_xxxxxxxx_xxxx_xxx_x _____xx_x_xxx______x__x(_xx_xxx_xx_xx__xxxxx___ session, __x__xx___x_xx__x_x_x_x repository, Guid thoughtId)
        {
            try
            {
                // The thought is loaded by id through the repository's generic call.
                ___x______x_xx__x__x__ thought = repository._x_x__xx____xx__xx__<___x______x_xx__x__x__>(thoughtId);

                // An unknown id gives a failure carrying one message.
                if (thought == null)
                    return ___xx_xx___x_x_x_x__xxxx<_x_xxxxxxxx_xxxx_xxx_x>._xx_x__x__x__x_x_____xxx(new string[] { _xxxxx___________xxxxx_("âÕ«¾µ±\u0094Ç\u0080\u009A\u0088$m}lNC", "§ò<ß\u0088-") });

                // A PublicReader session cannot read a thought whose ACType is 1; it gets the same
                // early result that the linking method returns when its first session flag is
                // false.
                if (session.__xx__xx_x____xx_xx_x == ___x___x____x___xx.PublicReader && thought.ACType == 1)
                    return ___xx_xx___x_x_x_x__xxxx<_x_xxxxxxxx_xxxx_xxx_x>._x______xxxx______x__xx_();

                return _x_xxxxxxxx_xxxx_xxx_x._x__xxx___xx_x_________x(thought);
            }
            catch (Exception ex)
            {
                // Any exception is logged, and it is rethrown only under an attached debugger;
                // otherwise control falls through to the failure below with a null message list.
                __x_xx_x____x__xxxxx_xxx._xxxx________x_x_xxxxxx_(_x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(_xxxxx___________xxxxx_("\u0096Ä\u0086", "A¥\u008Exd\u0088©."), ex), 2414);

                if (Debugger.IsAttached)
                    throw;
            }

            return ___xx_xx___x_x_x_x__xxxx<_x_xxxxxxxx_xxxx_xxx_x>._xx_x__x__x__x_x_____xxx((List<string>)null);
        }
    }
}
