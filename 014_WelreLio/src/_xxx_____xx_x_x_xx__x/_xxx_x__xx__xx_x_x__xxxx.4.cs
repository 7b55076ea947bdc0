/*
 * Links a source thought to each thought in a list within one brain. Links that already exist are
 * updated or reported, and new links are created where none exist, optionally copying name, type,
 * thickness and attachments from a link that touches the loaded thought. The main method walks the
 * loaded thoughts once and collects three id sets: affected link ids, thoughts placed first in new
 * links, and thoughts placed second. After the loop it passes each set to the same handler member
 * and returns a result built from the first collected link id. A small wrapper forwards a thought
 * id, with two of the handler's members, to an overload of the same name.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace WelreLio._xxx_____xx_x_x_xx__x
{

    public partial class _xxx_x__xx__xx_x_x__xxxx
    {
        /// <summary>
        /// The optional dictionaries are used only while building a new link. When linkAttachments
        /// is given and holds a link that touches the loaded thought, linkItemsById, linkTextById
        /// and linkTagsById must be non-null and hold that link's Id, or the indexers throw
        /// KeyNotFoundException. reuseReverseLink decides whether a link found only in the
        /// thought-to-source direction is updated with the requested relation or just reported.
        /// </summary>
        private __xx___xx_x_x_x____x._xx______x_xx_x_xx_xxxxx _x__x___x__xx____x_x_x_x(__xx_____x_xxx_xxxx_x___ brainHandler, __xxx_xx_x____x_xxxx__x_._x__x_xx____xx_xxxxx_ sourceThought, List<__xxx_xx_x____x_xxxx__x_._x__x_xx____xx_xxxxx_> loadedThoughts, __xxx_xx_x____x_xxxx__x_._xx_xxx_xx______xx___xx relation, bool reuseReverseLink, Dictionary<__xxx_xx_x____x_xxxx__x_._xx___xx___xx___x__x__xx, List<__xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x>> linkAttachments = null, Dictionary<Guid, List<__xxx_xx_x____x_xxxx__x_.____xxxx______x_____xx__>> linkItemsById = null, Dictionary<Guid, string> linkTextById = null, Dictionary<Guid, List<string>> linkTagsById = null, Func<Guid, string> lookupName = null)
        {
            // Returns before any state is touched when the first handler flag is off.
            if (!brainHandler.__xxxx___x___x_x_x__xxx_.__x______xx_x___xx_xx__) return __xx___xx_x_x_x____x._xxx___xxxx__xx_xx_x__x_<__xx___xx_x_x_x____x._xx______x_xx_x_xx_xxxxx>._x_xxxxxx____xx___xxxxx_();

            // When the second flag is off, the method stops if the source or any loaded thought is
            // a Type or Tag. It passes TypesAndTags to a reporting call and returns a different
            // result kind than the early exit above.
            if (!brainHandler.__xxxx___x___x_x_x__xxx_._x_____x_x_x__x__xxxxx) { if (sourceThought.Kind == __xxx_xx_x____x_xxxx__x_._xx_x_xx_x_xxx__x______x.Type || sourceThought.Kind == __xxx_xx_x____x_xxxx__x_._xx_x_xx_x_xxx__x______x.Tag || loadedThoughts.Where(item => item.Kind == __xxx_xx_x____x_xxxx__x_._xx_x_xx_x_xxx__x______x.Type || item.Kind == __xxx_xx_x____x_xxxx__x_._xx_x_xx_x_xxx__x______x.Tag).Count() > 0) { _xx_xxx__x__x____xx__x_.__xx__xxx___x_xxx_xx_x__(__xxx_xx_x____x_xxxx__x_._x__xxx__xxx___x____x__x.TypesAndTags); return __xx___xx_x_x_x____x._xxx___xxxx__xx_xx_x__x_<__xx___xx_x_x_x____x._xx______x_xx_x_xx_xxxxx>._xxx_x___xx_x__xxx__xx(); } }

            // Read before the call below on the same handler, so it reflects whether this member
            // was null on entry. It gates a call that is made only for a single loaded thought.
            bool lGenerateBelleRens = brainHandler.____xx__xx_xx__x_xxx__x_ == null;

            // The string passed to the handler depends on the input: one for a Tag source, one for
            // more than one loaded thought, and one for a single non-Tag link.
            if (sourceThought.Kind == __xxx_xx_x____x_xxxx__x_._xx_x_xx_x_xxx__x______x.Tag) brainHandler.__xx___xx_x__x_x_xx_x(__xx_x_x_x_xx__xxx__xxx_("", "\u008C\u0012·nç²Ï"));

            else if (loadedThoughts.Count > 1) brainHandler.__xx___xx_x__x_x_xx_x(__xx_x_x_x_xx__xxx__xxx_("\u00020\u0001\u0003]6èæäÅøÈÎÑÍ©¨\u00A0", "Ên\u00A0}\u0092^"));

            else brainHandler.__xx___xx_x__x_x_xx_x(__xx_x_x_x_xx__xxx__xxx_("", "\u0089\u0086}\"VELÂeì"));

            brainHandler.____xx__xx_xx__x_xxx__x_.__x_x_x_x___xxx_xx_xxxx_._x____x____xxxx_x_____xx(_xxxx_xxxx_xx___xx_xx_xx.___xxx___x_x____xxx_x_xx._____xxx__x__x__xxx_xx__(sourceThought.Id));

            // Both thought sets are HashSets, so a thought object reached more than once is sent
            // only once when the ids are handed over after the loop.
            HashSet<__xxx_xx_x____x_xxxx__x_._x__x_xx____xx_xxxxx_> lNewThoughtList = new();

            HashSet<__xxx_xx_x____x_xxxx__x_._x__x_xx____xx_xxxxx_> lUpdateThoughtList = new();

            // Collects the id of every link that was updated or created, in loop order. Its first
            // entry becomes the returned id.
            List<Guid> lThoughtGuidList = new();

            foreach (var thought in loadedThoughts)
            {
                // A thought identical to the source is reported with its id and skipped. No link
                // to itself is ever built.
                if (sourceThought.Id == thought.Id) _xx_xx_xxx__xx__xx_xx__x.__xxxx__x__xxxxx__xxx(WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_.____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(__xx_x_x_x_xx__xxx__xxx_("", "{\u00A0ã\u008Eò¶ Ñ#") + $"{sourceThought.Id}" + __xx_x_x_x_xx__xxx__xxx_("Ùug/\u007FiWN^_", "@Öf|ô.b\u008F*×")), 2254);

                else
                {
                    // When this check passes, the link is looked up in both directions,
                    // source-to-thought first. It is then updated to the requested relation, and
                    // its id is kept only when the update succeeds.
                    if (__xx__xx___x_____x__xxx(brainHandler, sourceThought, thought))
                    {
                        __xxx_xx_x____x_xxxx__x_._xx___xx___xx___x__x__xx existingLink = brainHandler._xx_xx__x_xxxxx__xx_x._x_x_x_x_x___x_____x_xxx(sourceThought.Id, thought.Id) ?? brainHandler._xx_xx__x_xxxxx__xx_x._x_x_x_x_x___x_____x_xxx(thought.Id, sourceThought.Id);

                        if (!___xxxx__xx__x_x__(brainHandler, existingLink.Id, sourceThought.Id, thought.Id, relation)._xxx___x_x__x_x__x_x__x_()) _xx_xx_xxx__xx__xx_xx__x.__xxxx__x__xxxxx__xxx(WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_.____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(__xx_x_x_x_xx__xxx__xxx_(":áé©á¼ÎÅÇÝ\u009Fª¤º°Â", "\u0012&Hø") + $"{existingLink.Id}"), 2273);

                        else lThoughtGuidList.Add(existingLink.Id);
                    }
                    else
                    {
                        // On this branch, an existing forward link is only reported and left
                        // unchanged.
                        __xxx_xx_x____x_xxxx__x_._xx___xx___xx___x__x__xx lNewSourceNeuroLink2 = brainHandler._xx_xx__x_xxxxx__xx_x._x_x_x_x_x___x_____x_xxx(sourceThought.Id, thought.Id);

                        if (lNewSourceNeuroLink2 != null) _xx_xx_xxx__xx__xx_xx__x.__xxxx__x__xxxxx__xxx(WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_.____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(__xx_x_x_x_xx__xxx__xxx_("nUUe=p:1\u0001\u0005\u0015\u0003¡í÷ÿîÐÂÜÞà«§»·Ã", "") + $"{lNewSourceNeuroLink2.Id}"), 2283);

                        else
                        {
                            // With no forward link, a reverse link is looked for next. It is
                            // changed only when reuseReverseLink is true; otherwise it is just
                            // reported.
                            lNewSourceNeuroLink2 = brainHandler._xx_xx__x_xxxxx__xx_x._x_x_x_x_x___x_____x_xxx(thought.Id, sourceThought.Id);

                            if (lNewSourceNeuroLink2 != null)
                            {
                                if (reuseReverseLink)
                                {
                                    if (!___xxxx__xx__x_x__(brainHandler, lNewSourceNeuroLink2.Id, sourceThought.Id, thought.Id, relation)._xxx___x_x__x_x__x_x__x_()) _xx_xx_xxx__xx__xx_xx__x.__xxxx__x__xxxxx__xxx(WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_.____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(__xx_x_x_x_xx__xxx__xxx_("", "å4ú5/\u009A¡Û") + $"{lNewSourceNeuroLink2.Id}"), 2292);

                                    else lThoughtGuidList.Add(lNewSourceNeuroLink2.Id);
                                }

                                else _xx_xx_xxx__xx__xx_xx__x.__xxxx__x__xxxxx__xxx(WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_.____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(__xx_x_x_x_xx__xxx__xxx_("]DB\u0014Na% 24\u0002\u0012R\u000BåñëçïÆ\u008AÝÑÑ\u00ADí", "ÄÙf\u0019;}%\r\u0098/") + $"{lNewSourceNeuroLink2.Id}"), 2298);
                            }

                            else
                            {
                                // Neither direction has a link, so a new one is built. Both
                                // thoughts' TypeIds are read before the creation call so each can
                                // be put back on the right side afterwards.
                                brainHandler.____xx__xx_xx__x_xxx__x_.__x_x_x_x___xxx_xx_xxxx_._x____x____xxxx_x_____xx(_xxxx_xxxx_xx___xx_xx_xx.___xxx___x_x____xxx_x_xx._____xxx__x__x__xxx_xx__(thought.Id));
                                Guid? sourceTypeId = sourceThought.TypeId; Guid? loadedTypeId = thought.TypeId;

                                // The call may return the pair swapped. isSwapped tells which of
                                // the first and fallback thoughts came from the source. It also
                                // yields the relation and the meaning used for the new link.
                                __xx___xx_x_x_x____x._x_x______x___xx_xxx__xx lNewBelleRen = _xx___x_____x_xx_xx_x__x(brainHandler, sourceThought, thought, relation, out var lNewFirstThought, out var lNewFallbackThought, out var lNewRelation, out var lSourceMeaning, out bool isSwapped, true);

                                // On failure only the first error is reported. continue then skips
                                // this thought entirely, so nothing is added to any of the three
                                // id collections for it.
                                if (!lNewBelleRen._xxx___x_x__x_x__x_x__x_())
                                {
                                    _xx_xx_xxx__xx__xx_xx__x.__xxxx__x__xxxxx__xxx(WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_.____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(__xx_x_x_x_xx__xxx__xxx_("UelJ^\u0013M)-!v+\u0005\u0007\u001B\u001Dáóçûû\u0083ÆØÖÔæ", "b\u0003Áè÷üenL\u0005îû#") + lNewBelleRen.Errors[0]), 2311);

                                    continue;
                                }

                                // Keeps each thought's TypeId with its own thought. For example,
                                // if isSwapped is true, the first thought is the loaded one and
                                // takes loadedTypeId, while the fallback takes sourceTypeId.
                                lNewFirstThought.TypeId = isSwapped ? loadedTypeId : sourceTypeId;

                                lNewFallbackThought.TypeId = isSwapped ? sourceTypeId : loadedTypeId;

                                // Runs only when the handler member was null on entry and exactly
                                // one thought was loaded, and only for two of the meanings.
                                if (lGenerateBelleRens && loadedThoughts.Count == 1)
                                {
                                    if (lSourceMeaning == __xxx_xx_x____x_xxxx__x_.__xxx__x______xxx_x_._xxxxx___xx__xx__x_x_ || lSourceMeaning == __xxx_xx_x____x_xxxx__x_.__xxx__x______xxx_x_._x_x__xxx_xx____x__x__) brainHandler.______xxx__x_x_(__xx_x_x_x_xx__xxx__xxx_("", "^)¨k÷"));
                                }

                                lNewThoughtList.Add(lNewFirstThought);

                                lUpdateThoughtList.Add(lNewFallbackThought);

                                // The new link always runs from the first thought (A) to the
                                // fallback thought (B), matching the possibly swapped order from
                                // the creation call.
                                __xxx_xx_x____x_xxxx__x_._xx___xx___xx___x__x__xx lNewLink = __xxx_xx_x____x_xxxx__x_._xx___xx___xx___x__x__xx.___xx__xx__xx__x_xx__x();
                                lNewLink.BrainId = brainHandler._x_x_xxxx_xx__xxxxxxxxxx;
                                lNewLink.ThoughtIdA = lNewFirstThought.Id;
                                lNewLink.ThoughtIdB = lNewFallbackThought.Id;
                                lNewLink.Relation = lNewRelation;
                                lNewLink.Meaning = lSourceMeaning;

                                if (linkAttachments != null)
                                {
                                    // Takes the first dictionary key, in the dictionary's
                                    // enumeration order, that has the loaded thought at either
                                    // end. Its look and attachments become the template for the
                                    // new link.
                                    __xxx_xx_x____x_xxxx__x_._xx___xx___xx___x__x__xx lFirstNameLink = linkAttachments.Keys.FirstOrDefault(link => link.ThoughtIdA == thought.Id || link.ThoughtIdB == thought.Id);

                                    if (lFirstNameLink != null)
                                    {
                                        lNewLink.Name = lFirstNameLink.Name;

                                        lNewLink.TypeId = lFirstNameLink.TypeId;

                                        lNewLink.Thickness = lFirstNameLink.Thickness;

                                        lNewLink._x_x_xxxxx_________x = lFirstNameLink._x_x_xxxxx_________x;

                                        // Attachments for the new link are fetched by its own id
                                        // before the copy call. That call then receives the old
                                        // and new lists together with the old link's items, text
                                        // and tags.
                                        List<__xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x> lNewAttachmentList = ___x___x_xx_x__x_xxx__x(brainHandler.__xxxx___x___x_x_x__xxx_, lNewLink.Id, lNewLink.____xx_xx___xxxxx__xx__x).Data.Attachments;

                                        ____xxxx_xx___x_xx(brainHandler, lFirstNameLink.Id, lNewLink.Id, lFirstNameLink.____xx_xx___xxxxx__xx__x, lNewLink.____xx_xx___xxxxx__xx__x, linkAttachments[lFirstNameLink], linkItemsById[lFirstNameLink.Id], lNewAttachmentList, lookupName, linkTextById[lFirstNameLink.Id], linkTagsById[lFirstNameLink.Id], true);
                                    }
                                }

                                // The same pair of handler members brackets each change in this
                                // method. The first takes the object before the change, here with
                                // Delete, and the second takes it afterwards, here with Insert.
                                brainHandler.____xx__xx_xx__x_xxx__x_._x_x___x_xxx__x___x__x_x<__xxx_xx_x____x_xxxx__x_._xx___xx___xx___x__x__xx>(lNewLink, __xxx_xx_x____x_xxxx__x_.__x__xxx_x___xxx_x_xxx.Delete);

                                brainHandler.____xx__xx_xx__x_xxx__x_.__xx_x__x__xxx_xxxxxxx<__xxx_xx_x____x_xxxx__x_._xx___xx___xx___x__x__xx>(lNewLink, __xxx_xx_x____x_xxxx__x_.__x__xxx_x___xxx_x_xxx.Insert);

                                // Adds the link to the handler's store; the link is then logged as
                                // Created under its possibly copied name.
                                brainHandler._xx_xx__x_xxxxx__xx_x.__xx__xxx_x_x_x_x_x___<__xxx_xx_x____x_xxxx__x_._xx___xx___xx___x__x__xx>(lNewLink);

                                _xxx__xxxxxx_xx_x___x_x(brainHandler, (__xxx_xx_x____x_xxxx__x_._x__x__x_x__x_x___x____)lNewLink, __xxx_xx_x____x_xxxx__x_._x____x_xxx_x_x_______._xx__x_x_x__x_xx____x__x.Created, null, lNewLink.Name);

                                lThoughtGuidList.Add(lNewLink.Id);

                                // When the first thought is a Type and the meaning is one of the
                                // two checked above, the fallback thought is made an instance of
                                // it. This overwrites the TypeId assigned just after creation.
                                if (lNewFirstThought.Kind == __xxx_xx_x____x_xxxx__x_._xx_x_xx_x_xxx__x______x.Type)
                                {
                                    if (lSourceMeaning == __xxx_xx_x____x_xxxx__x_.__xxx__x______xxx_x_._xxxxx___xx__xx__x_x_ || lSourceMeaning == __xxx_xx_x____x_xxxx__x_.__xxx__x______xxx_x_._x_x__xxx_xx____x__x__)
                                    {
                                        // Passed before the TypeId change with Update, and again
                                        // afterwards with Update. This follows the same
                                        // before-and-after order used for the new link.
                                        brainHandler.____xx__xx_xx__x_xxx__x_._x_x___x_xxx__x___x__x_x<__xxx_xx_x____x_xxxx__x_._x__x_xx____xx_xxxxx_>(lNewFallbackThought, __xxx_xx_x____x_xxxx__x_.__x__xxx_x___xxx_x_xxx.Update);

                                        lNewFallbackThought.TypeId = new System.Nullable<System.Guid>(lNewFirstThought.Id);

                                        brainHandler._xx_xx__x_xxxxx__xx_x._xxx__xxx__x__xxxx_x__x_<__xxx_xx_x____x_xxxx__x_._x__x_xx____xx_xxxxx_>(lNewFallbackThought, true, true);

                                        _xxx__xxxxxx_xx_x___x_x(brainHandler, (__xxx_xx_x____x_xxxx__x_._x__x__x_x__x_x___x____)lNewFallbackThought, __xxx_xx_x____x_xxxx__x_._x____x_xxx_x_x_______._xx__x_x_x__x_xx____x__x.SetType, null, lNewFirstThought.Name);

                                        brainHandler.____xx__xx_xx__x_xxx__x_.__xx_x__x__xxx_xxxxxxx<__xxx_xx_x____x_xxxx__x_._x__x_xx____xx_xxxxx_>(lNewFallbackThought, __xxx_xx_x____x_xxxx__x_.__x__xxx_x___xxx_x_xxx.Update);

                                        brainHandler.____xx__xx_xx__x_xxx__x_.__x_x_x_x___xxx_xx_xxxx_._x____x____xxxx_x_____xx(_xxxx_xxxx_xx___xx_xx_xx.___xxx___x_x____xxx_x_xx._____xxx__x__x__xxx_xx__(lNewFallbackThought.Id));

                                        // Handed over at once for this thought, and again within
                                        // the update set after the loop.
                                        brainHandler._x_x_x________xxxx___x__.___x_xx_xx_x_xx_xx(new Guid[] { lNewFallbackThought.Id });
                                    }
                                }

                                // Each of the two meanings checked here triggers its own pair of
                                // handler calls after the link is stored.
                                if (lSourceMeaning == __xxx_xx_x____x_xxxx__x_.__xxx__x______xxx_x_._x_x__xxx_xx____x__x__)
                                {
                                    brainHandler._x_x_x________xxxx___x__._x__x__xxx___x__x_xx_xx();

                                    brainHandler.____xx__xx_xx__x_xxx__x_.__x_x_x_x___xxx_xx_xxxx_._x_x_xx_____xxx_x___x_();
                                }

                                if (lSourceMeaning == __xxx_xx_x____x_xxxx__x_.__xxx__x______xxx_x_.__x_xxx___x___xx___xxxx)
                                {
                                    brainHandler._x_x_x________xxxx___x__.___xx__xx_x_x___x_x_xx();

                                    brainHandler.____xx__xx_xx__x_xxx__x_.__x_x_x_x___xxx_xx_xxxx_.__xxxxxx__xxxxxxx__x__();
                                }
                            }
                        }
                    }
                }
            }

            // Hands over the ids in one call each after the loop rather than per thought. If every
            // thought was skipped, all three arrays are empty.
            brainHandler._x_x_x________xxxx___x__._xx_x____xx____x_xx_xx(lThoughtGuidList.ToArray());

            brainHandler._x_x_x________xxxx___x__.___x_xx_xx_x_xx_xx(lNewThoughtList.Select(item => item.Id).ToArray());

            brainHandler._x_x_x________xxxx___x__.___x_xx_xx_x_xx_xx(lUpdateThoughtList.Select(item => item.Id).ToArray());

            // For example, if the loaded list is [source, linked thought, new thought], the source
            // is skipped, and the existing link id and then the new link id are collected. The
            // existing link's id is returned.
            if (lThoughtGuidList.Count() > 0) return __xx___xx_x_x_x____x._xx______x_xx_x_xx_xxxxx.__xxxx____xxxx__x____(lThoughtGuidList[0], true);

            // Reached when no link was updated or created; Guid.Empty stands in for the id, with
            // the same true flag.
            return __xx___xx_x_x_x____x._xx______x_xx_x_xx_xxxxx.__xxxx____xxxx__x____(Guid.Empty, true);
        }

        /// <summary>
        /// Gives callers that hold only the handler access to the overload, which takes two of the
        /// handler's members directly.
        /// </summary>
        private __xx___xx_x_x_x____x._xxx_x___xxx_xxx___x_ _x_x_xx_xx__xxx_xx__x__x(__xx_____x_xxx_xxxx_x___ brainHandler, Guid thoughtId)
        {
            return _x_x_xx_xx__xxx_xx__x__x(brainHandler.__xxxx___x___x_x_x__xxx_, brainHandler._xx_xx__x_xxxxx__xx_x, thoughtId);
        }
    }
}
