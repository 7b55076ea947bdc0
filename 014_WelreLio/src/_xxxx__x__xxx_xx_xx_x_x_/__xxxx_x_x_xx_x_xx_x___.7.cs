/*
 * Imports a set of thoughts and links into a brain under a target thought, either applying it at
 * once or returning a report of the items the brain already holds. The first public method may
 * remap the imported ids using the brain's __xx_x____xxxxx_xxx_x__, then looks those ids up in the
 * brain. With no match it calls __x_xx__x___xxxxxxx____x with an empty action set; otherwise it
 * fills a __x__x_xx_x___xx_______x with the names of the clashing items and passes the import data
 * to _xxxxxx_x_x_x_xx___xxxxx. The second public method reads import data back from that same
 * object by id and calls __x_xx__x___xxxxxxx____x with conflict actions chosen by the caller. Both
 * return success at once, doing nothing, when the brain's _xxx__xx_xxxxxxx_x_x__x_ flag is false.
 */
using System;
using System.Collections.Generic;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x;
using WelreLio.___x_xxx_x__x_x_____xxx;
using System.Linq;

namespace WelreLio._xxxx__x__xxx_xx_xx_x_x_
{
    public partial class __xxxx_x_x_xx_x_xx_x___
    {
        /// <summary>
        /// Returns an empty result after a completed import, or a filled result listing clashes, in
        /// which case nothing is imported here; errors from __x_xx__x___xxxxxxx____x come back as
        /// an error response.
        /// </summary>
        public LogicGenericResponse<__x__x_xx_x___xx_______x> __x__x__xx__xx__x___xxx_(__xx____xxx___x_x__x_x_ brain, Guid targetThoughtId, __xx_xxxxx___xxxx_x__x_.___xxxxx_xx___x__xx___xx._xx_xx__xxxx________xxxx importData, bool skipConflictCheck, bool secondaryFlag)
        {
            // Validation
            _x_x______x_x__xx_xxx__ brainInfo = brain.___xxxx__xx___xx_____x_x;
            if (!brainInfo._xxx__xx_xxxxxxx_x_x__x_)
            {
                return LogicResponse<LogicGenericResponse<__x__x_xx_x___xx_______x>>.CreateSuccessResponse();
            }

            if (!skipConflictCheck)
            {
                // brainInfo now holds the import data's info rather than the brain's, and is
                // compared against the brain itself below.
                brainInfo = importData._x__x_x_____x_xx_xxx_x;
                // When the import's __xxx_xxxx_x_x_xxxxxxxx equals this brain's id, the import is
                // applied straight away with fixed actions instead of a conflict report: Tag and
                // Type thoughts get ___xx_x_xx____x____x_x, other thoughts _x__xxxx__x__x_x____x_,
                // and links in _x_x_x_x__xxxxxx___xx ___xx_x_xx____x____x_x. Links in
                // __x__x____x____x_x_xx__ get no entry.
                if (brainInfo.__xxx_xxxx_x_x_xxxxxxxx == brain.__xx_x____xxxxx_xxx_x__)
                {
                    var conflictActions = new ___xxxxxxxxx__xxxx_____x();

                    foreach (var thought in importData.__x__xxxx__xx_xxxxx)
                    {
                        if (thought.Kind == __xx_xxxxx___xxxx_x__x_._xxx_xxxxxx_x__xx_x_x_x.Tag
                            || thought.Kind == __xx_xxxxx___xxxx_x__x_._xxx_xxxxxx_x__xx_x_x_x.Type)
                        {
                            conflictActions._x__x___xx__x___x_______.Add(thought.Id, __xx_xxxxx___xxxx_x__x_.___x___xx_x___x___x_x_x_.___xx_x_xx____x____x_x);
                        }
                        else
                        {
                            conflictActions._x__x___xx__x___x_______.Add(thought.Id, __xx_xxxxx___xxxx_x__x_.___x___xx_x___x___x_x_x_._x__xxxx__x__x_x____x_);
                        }
                    }

                    foreach (var link in importData._x_x_x_x__xxxxxx___xx)
                    {
                        conflictActions.__xx_x_x_xx_x_x__x_xxxx_.Add(link.Id, __xx_xxxxx___xxxx_x__x_.___x___xx_x___x___x_x_x_.___xx_x_xx____x____x_x);
                    }

                    // This branch returns before the id remapping below, so the import is applied
                    // with its ids unchanged.
                    var nestedResult = __x_xx__x___xxxxxxx____x(brain, targetThoughtId, importData, conflictActions, skipConflictCheck, secondaryFlag);
                    if (nestedResult.HasAnyErrors())
                    {
                        return LogicResponse<LogicGenericResponse<__x__x_xx_x___xx_______x>>.CreateErrorResponse(nestedResult.Errors);
                    }
                    return LogicGenericResponse<__x__x_xx_x___xx_______x>.CreateSuccessWithItem(new __x__x_xx_x___xx_______x());
                }
            }

            // Ids are remapped only when conflict checking is on; with skipConflictCheck true, the
            // lookups below use the ids exactly as given.
            if (!skipConflictCheck)
            {
                foreach (var thought in importData.__x__xxxx__xx_xxxxx)
                {
                    // Each thought id becomes _xx_xxx_x_x___xx___x_xx_ of the brain's id and the
                    // old id as text. Type ids and, below, link endpoints and type ids go through
                    // the same call, so references inside the import are converted the same way as
                    // the ids they point at.
                    thought.Id = _xx_x__xx__xxx_x__x_x_x_._xx_xxx_x_x___xx___x_xx_(brain.__xx_x____xxxxx_xxx_x__, thought.Id.ToString());
                    if (thought.TypeId.HasValue)
                    {
                        thought.TypeId = _xx_x__xx__xxx_x__x_x_x_._xx_xxx_x_x___xx___x_xx_(brain.__xx_x____xxxxx_xxx_x__, thought.TypeId.Value.ToString());
                    }
                }

                // Regenerate new Ids for links to ensure they won't conflict.
                _xx__x_x_xx__xxx_xxxx___._____x_x__x_x__xxx__x_xx(_x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(___x___x____xxx_xxxxx__x("¯£¿³S=", "³Ó¸É¿Á¦")), 5103);
                foreach (var link in importData.__x__x____x____x_x_xx__)
                {
                    // Links in this collection get a fresh random Guid rather than a mapped one.
                    link.Id = Guid.NewGuid();
                    // An endpoint equal to targetThoughtId is left unmapped, so the link keeps
                    // pointing at the target thought itself.
                    if (link.ThoughtIdA != targetThoughtId)
                    {
                        link.ThoughtIdA = _xx_x__xx__xxx_x__x_x_x_._xx_xxx_x_x___xx___x_xx_(brain.__xx_x____xxxxx_xxx_x__, link.ThoughtIdA.ToString());
                    }
                    if (link.ThoughtIdB != targetThoughtId)
                    {
                        link.ThoughtIdB = _xx_x__xx__xxx_x__x_x_x_._xx_xxx_x_x___xx___x_xx_(brain.__xx_x____xxxxx_xxx_x__, link.ThoughtIdB.ToString());
                    }
                    if (link.TypeId.HasValue)
                    {
                        link.TypeId = _xx_x__xx__xxx_x__x_x_x_._xx_xxx_x_x___xx___x_xx_(brain.__xx_x____xxxxx_xxx_x__, link.TypeId.Value.ToString());
                    }
                }

                // These links keep a mapped id, not a random one.
                foreach (var link in importData._x_x_x_x__xxxxxx___xx)
                {
                    link.Id = _xx_x__xx__xxx_x__x_x_x_._xx_xxx_x_x___xx___x_xx_(brain.__xx_x____xxxxx_xxx_x__, link.Id.ToString());
                }
            }

            // Looks up brain thoughts matching the imported thought ids and brain links matching
            // each imported link collection; a single hit in any of the three switches to the
            // conflict report.
            var existingThoughts = brain.__x_x_xx__xxxxx_____xx_x._x_xxx_xx__x__xx_x_xxx_(new HashSet<Guid>(importData.__x__xxxx__xx_xxxxx.Select(thought => thought.Id)), true);
            var existingLinks = brain.__x_x_xx__xxxxx_____xx_x._____xxx__xx___xx_xx_x<__xx_xxxxx___xxxx_x__x_.__x_xxxx__x_xx_x_xx___x>(new HashSet<Guid>(importData.__x__x____x____x_x_xx__.Select(link => link.Id)));
            var existingOtherLinks = brain.__x_x_xx__xxxxx_____xx_x._____xxx__xx___xx_xx_x<__xx_xxxxx___xxxx_x__x_.__x_xxxx__x_xx_x_xx___x>(new HashSet<Guid>(importData._x_x_x_x__xxxxxx___xx.Select(link => link.Id)));
            if (existingThoughts.Count > 0 || existingLinks.Count > 0 || existingOtherLinks.Count > 0)
            {
                var result = new __x__x_xx_x___xx_______x();
                // The report carries importData.___xx__xx__xx__x__x_xx__ alongside the clash
                // lists.
                result._xx__xx____xxx_xx_xx___ = importData.___xx__xx__xx__x__x_xx__;

                // Thoughts.
                foreach (var existingThought in existingThoughts)
                {
                    // Single requires exactly one imported thought with this id, so a duplicate id
                    // in the import throws here.
                    var importedThought = importData.__x__xxxx__xx_xxxxx.Single(thought => thought.Id == existingThought.Id);
                    // Normal thoughts are split by whether the brain's copy has a
                    // ForgottenDateTime; Type and Tag thoughts get their own dictionaries, and
                    // thoughts of any other kind are not reported.
                    if (importedThought.Kind == __xx_xxxxx___xxxx_x__x_._xxx_xxxxxx_x__xx_x_x_x.Normal)
                    {
                        if (existingThought.ForgottenDateTime.HasValue)
                        {
                            result.__x___xxx_____xxx_x_xx__.Add(importedThought.Id, importedThought.Name);
                        }
                        else
                        {
                            result.__x_xx__x____xx___x.Add(importedThought.Id, importedThought.Name);
                        }
                    }
                    else if (importedThought.Kind == __xx_xxxxx___xxxx_x__x_._xxx_xxxxxx_x__xx_x_x_x.Type)
                    {
                        result._x__x_____xxxxx__xxx___x.Add(importedThought.Id, importedThought.Name);
                    }
                    else if (importedThought.Kind == __xx_xxxxx___xxxx_x__x_._xxx_xxxxxx_x__xx_x_x_x.Tag)
                    {
                        result._xxxx_x__xx__x_x_xx_x_x.Add(importedThought.Id, importedThought.Name);
                    }
                }

                // Links.
                if (existingLinks.Count > 0)
                {
                    // Gathers both endpoints of every imported link so that one brain lookup
                    // supplies the names and forgotten state used below.
                    var linkedThoughtIds = new HashSet<Guid>();
                    foreach (var link in importData.__x__x____x____x_x_xx__)
                    {
                        linkedThoughtIds.Add(link.ThoughtIdA);
                        linkedThoughtIds.Add(link.ThoughtIdB);
                    }
                    var linkedThoughts = brain.__x_x_xx__xxxxx_____xx_x._x_xxx_xx__x__xx_x_xxx_(linkedThoughtIds, true);

                    var nameA = "";
                    var nameB = "";

                    foreach (var existingLink in existingLinks)
                    {
                        nameA = "";
                        nameB = "";

                        // The imported thought's name wins; the brain's copy supplies the name
                        // only when the endpoint is not among the imported thoughts.
                        var importedA = importData.__x__xxxx__xx_xxxxx.SingleOrDefault(thought => thought.Id == existingLink.ThoughtIdA);
                        if (importedA != null)
                        {
                            nameA = importedA.Name;
                        }
                        else
                        {
                            nameA = linkedThoughts.Single(thought => thought.Id == existingLink.ThoughtIdA).Name;
                        }

                        var importedB = importData.__x__xxxx__xx_xxxxx.SingleOrDefault(thought => thought.Id == existingLink.ThoughtIdB);
                        if (importedB != null)
                        {
                            nameB = importedB.Name;
                        }
                        else
                        {
                            nameB = linkedThoughts.Single(thought => thought.Id == existingLink.ThoughtIdB).Name;
                        }

                        // Single throws unless this endpoint is among linkedThoughts, which were
                        // fetched from the imported links' endpoints, not from the existing
                        // link's.
                        var thoughtA = linkedThoughts.Single(thought => thought.Id == existingLink.ThoughtIdA);

                        var thoughtB = linkedThoughts.Single(thought => thought.Id == existingLink.ThoughtIdB);

                        // A link with either end forgotten is listed apart from live links; each
                        // entry's text is nameA and nameB joined by a fixed separator string.
                        if (thoughtA.ForgottenDateTime.HasValue || thoughtB.ForgottenDateTime.HasValue)
                        {
                            result.__x_xxx___x_x_x______x_x.Add(existingLink.Id, nameA + ___x___x____xxx_xxxxx__x("\u0014\u0016owp", "õÂ¨Ò\u00ADKHÛ") + nameB);
                        }
                        else
                        {
                            result.__x__xxx__xx_x__x_xx__.Add(existingLink.Id, nameA + ___x___x____xxx_xxxxx__x("K_T¾§", "²4ûó") + nameB);
                        }
                    }
                }

                if (existingOtherLinks.Count > 0)
                {
                    foreach (var link in existingOtherLinks)
                    {
                        // These links are reported by their own Name, not by endpoint names.
                        result.__xx__xx__x__xxx___x_x_x.Add(link.Id, link.Name);
                    }
                }

                // Before the report is returned, the import data is handed to
                // _xxxxxx_x_x_x_xx___xxxxx, the same object _x_x____xx__x___xxx_x_xx reads import
                // data from by id.
                _xxxxxx_x_x_x_xx___xxxxx._xxxxxxx_xx____xx_x_x_(importData);
                return LogicGenericResponse<__x__x_xx_x___xx_______x>.CreateSuccessWithItem(result);
            }
            else
            {
                // No clashes were found, so the import runs with no conflict actions.
                var importResult = __x_xx__x___xxxxxxx____x(brain, targetThoughtId, importData, new ___xxxxxxxxx__xxxx_____x(), skipConflictCheck, secondaryFlag);
                if (importResult.HasAnyErrors())
                {
                    return LogicResponse<LogicGenericResponse<__x__x_xx_x___xx_______x>>.CreateErrorResponse(importResult.Errors);
                }
            }


            // An empty result, unlike the filled report above, lists no clashing items.
            return LogicGenericResponse<__x__x_xx_x___xx_______x>.CreateSuccessWithItem(new __x__x_xx_x___xx_______x());
        }

        /// <summary>
        /// Applies import data fetched by importId using the caller's conflict actions, with no id
        /// remapping or clash lookup of its own; secondaryFlag is always passed as false.
        /// </summary>
        public LogicBasicResponse _x_x____xx__x___xxx_x_xx(__xx____xxx___x_x__x_x_ brain, Guid targetThoughtId, Guid importId, ___xxxxxxxxx__xxxx_____x conflictActions, bool skipConflictCheck)
        {
            // Validation.
            if (!brain.___xxxx__xx___xx_____x_x._xxx__xx_xxxxxxx_x_x__x_)
            {
                return LogicResponse<LogicBasicResponse>.CreateSuccessResponse();
            }

            var importData = _xxxxxx_x_x_x_xx___xxxxx.__xxx_x_xxx___x_xxxxx_x_(importId);
            return __x_xx__x___xxxxxxx____x(brain, targetThoughtId, importData, conflictActions, skipConflictCheck, false);
        }
    }
}
