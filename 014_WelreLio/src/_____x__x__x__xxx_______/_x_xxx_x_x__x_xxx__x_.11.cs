/*
 * Imports a change set of thoughts, links and a third entity collection under a root, first
 * checking which of their ids already exist in the context's store. The first method checks an
 * access flag, can re-key every incoming id, queries for collisions, and then either returns a
 * conflict report grouped by kind or applies the changes through the shared apply routine. When
 * the change set carries the same value as the context, ids are mapped instead of re-keyed and the
 * changes are applied with no collision check. The second method loads stored changes by id and
 * sends them through the same apply routine with force off.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio._____x__x__x_xx___x_x_;
using WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx;

namespace WelreLio._____x__x__x__xxx_______
{
    public partial class _x_xxx_x_x__x_xxx__x_
    {
        /// <summary>
        /// Every path returns a result holding a conflict object; that object is only filled when
        /// stored records already use the incoming ids, and is returned empty after a successful
        /// apply.
        /// </summary>
        public _xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<_______x_____xx_xxxx> __xxx__xxxxxx___xxx__x_(_xx_xx_xxxxxx_x_x_x_x_x context, Guid rootId, __xxxx___x_xx___x_xx_xx_.________xxx_xx_x_xxx__xx._xxx_____xx_____xx____x changes, bool keepIds, bool force)
		{
            __x___x_x__x_x_xx_x_x_ access = context._xx_xx___x_x_x_x_x___x_x;
            // A false access flag ends the call at once, before the change set is read or changed.
            if (!access._xx___x______xxx_x_xx__x)
            {
                return _xxxxxxxxxxx__x__x_x_x_.ServiceResult<_xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<_______x_____xx_xxxx>>.__xxx_xxx___x______xx_();
            }

            _xxxxxxxxxxx__x__x_x_x_._x__x__xxx______xx____xx idMap;
            _xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx mappingResult;
            // With keepIds set, both this mapping branch and the later re-keying are skipped, and
            // the ids are checked against the store as they stand.
            if (!keepIds)
            {
                access = changes.__x____xx____xxxxx_x___x;
                // The access variable is reused here to hold the change set's own object; only a
                // match with the context's value takes this shortcut, otherwise control falls
                // through to the re-keying below.
                if (access.__xx_xxx__xx_xxx__xxx_ == context.___x__x_x_xxxxxxx_x_x__)
                {
                    idMap = new _xxxxxxxxxxx__x__x_x_x_._x__x__xxx______xx____xx();
                    foreach (var thought in changes._x_x_____xxxx_x__xxxx___)
                    {
                        // Tag and Type thoughts get one mapping value and all other kinds get the
                        // second, so each thought id gets exactly one entry; a repeated id would
                        // make Dictionary.Add throw.
                        if (thought.Kind == __xxxx___x_xx___x_xx_xx_.__xxx_xx_x______x____x__.Tag || thought.Kind == __xxxx___x_xx___x_xx_xx_.__xxx_xx_x______x____x__.Type)
                        {
                            idMap._x______x_x__xxxxx_xxxx.Add(thought.Id, __xxxx___x_xx___x_xx_xx_.__xxxx__x__x_xxxxx_xx__x.___xxx_x____xxx__x_xxxx_);
                        }
                        else
                        {
                            idMap._x______x_x__xxxxx_xxxx.Add(thought.Id, __xxxx___x_xx___x_xx_xx_.__xxxx__x__x_xxxxx_xx__x._xx___xx___x_x_xxx__xxx_);
                        }
                    }
                    // This loop reads the same collection that is later re-keyed and queried as
                    // items, and gives every entry the same mapping value as tags and types.
                    foreach (var link in changes._xxxxx_x_xx__xx__xx___xx)
                    {
                        idMap.__x_xx_x___xx___xx___x_x.Add(link.Id, __xxxx___x_xx___x_xx_xx_.__xxxx__x__x_xxxxx_xx__x.___xxx_x____xxx__x_xxxx_);
                    }
                    // The map built above is passed in and keepIds is false here; the apply
                    // routine's errors are returned instead of a conflict report.
                    mappingResult = __xxxxxx__xxxxxxxxxx___x(context, rootId, changes, idMap, keepIds, force);
                    if (mappingResult._x_xx_x______xxxxx__x___())
                    {
                        return _xxxxxxxxxxx__x__x_x_x_.ServiceResult<_xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<_______x_____xx_xxxx>>.__xxxx_xx_xxxxx_xx_x__(mappingResult.Errors);
                    }
                    return _xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<_______x_____xx_xxxx>.__xxxxxxx____xx___x____x(new _______x_____xx_xxxx());
                }
            }

            if (!keepIds)
            {
                foreach (var thought in changes._x_x_____xxxx_x__xxxx___)
                {
                    // Each new thought id comes from the helper, given the context's value and the
                    // old id's text; type references go through the same helper, so they match the
                    // new thought ids whenever the helper gives the same output for the same
                    // input.
                    thought.Id = _____xxxx_xx___xxx____.__x_x_x_x_xxxx______xxx_(context.___x__x_x_xxxxxxx_x_x__, thought.Id.ToString());
                    if (thought.TypeId != null)
                    {
                        thought.TypeId = _____xxxx_xx___xxx____.__x_x_x_x_xxxx______xxx_(context.___x__x_x_xxxxxxx_x_x__, thought.TypeId.Value.ToString());
                    }
                }
                __x__xx_xxx__xx__xx_x__._xxxxxx__xx_xxx_xxxx___x(__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(_x____xx_x__xx_xx__xxx_("", "")), 5103);

                foreach (var link in changes.___x_xxxxxxx___x_x_xx)
                {
                    // Link ids are replaced with fresh random Guids rather than derived from the
                    // old ones.
                    link.Id = Guid.NewGuid();
                    // An endpoint equal to rootId is left alone so the link still points at the
                    // existing root; any other endpoint is re-keyed the same way as the thoughts.
                    if (link.ThoughtIdA != rootId)
                    {
                        link.ThoughtIdA = _____xxxx_xx___xxx____.__x_x_x_x_xxxx______xxx_(context.___x__x_x_xxxxxxx_x_x__, link.ThoughtIdA.ToString());
                    }
                    if (link.ThoughtIdB != rootId)
                    {
                        link.ThoughtIdB = _____xxxx_xx___xxx____.__x_x_x_x_xxxx______xxx_(context.___x__x_x_xxxxxxx_x_x__, link.ThoughtIdB.ToString());
                    }
                    if (link.TypeId != null)
                    {
                        link.TypeId = _____xxxx_xx___xxx____.__x_x_x_x_xxxx______xxx_(context.___x__x_x_xxxxxxx_x_x__, link.TypeId.Value.ToString());
                    }
                }

                // Item ids are re-keyed with the same helper and context value as the thoughts.
                foreach (var item in changes._xxxxx_x_xx__xx__xx___xx)
                {
                    item.Id = _____xxxx_xx___xxx____.__x_x_x_x_xxxx______xxx_(context.___x__x_x_xxxxxxx_x_x__, item.Id.ToString());
                }
            }

            // These three lookups use the ids after any re-keying; items are queried as
            // ThoughtLink records, like the links.
            var existingThoughts = context._xx_____x___xx__xx_x_x__._x__xx_xx_x____xx__xx___(
                new HashSet<Guid>(from t in changes._x_x_____xxxx_x__xxxx___ select t.Id), true);
            var existingLinks = context._xx_____x___xx__xx_x_x__._x__xxxx_xxx_xxx__xxxx_x<__xxxx___x_xx___x_xx_xx_.ThoughtLink>(
                new HashSet<Guid>(from l in changes.___x_xxxxxxx___x_x_xx select l.Id));
            var existingItems = context._xx_____x___xx__xx_x_x__._x__xxxx_xxx_xxx__xxxx_x<__xxxx___x_xx___x_xx_xx_.ThoughtLink>(
                new HashSet<Guid>(from l in changes._xxxxx_x_xx__xx__xx___xx select l.Id));

            // A single hit in any of the three lookups turns the whole call into a conflict
            // report, and nothing is applied.
            if (existingThoughts.Count > 0 || existingLinks.Count > 0 || existingItems.Count > 0)
            {
                var conflicts = new _______x_____xx_xxxx();
                conflicts._x__xxx_xx_x_xx_____xx__ = changes.__x_x_xxx_x____xxxx___;
                foreach (var existingThought in existingThoughts)
                {
                    // Single throws unless exactly one incoming thought has the stored id.
                    var thought = changes._x_x_____xxxx_x__xxxx___.Single(t => t.Id == existingThought.Id);
                    // Normal thoughts are split by whether the stored copy has a
                    // ForgottenDateTime; stored thoughts of any other kind than Normal, Type or
                    // Tag add no entry.
                    if (thought.Kind == __xxxx___x_xx___x_xx_xx_.__xxx_xx_x______x____x__.Normal)
                    {
                        if (existingThought.ForgottenDateTime != null)
                        {
                            conflicts._x___xx_xxx_xxxxx__xx_.Add(thought.Id, thought.Name);
                        }
                        else
                        {
                            conflicts.___x______xxx_xx_____x_.Add(thought.Id, thought.Name);
                        }
                    }
                    else if (thought.Kind == __xxxx___x_xx___x_xx_xx_.__xxx_xx_x______x____x__.Type)
                    {
                        conflicts._______x_x_x_xx_x__xx_x.Add(thought.Id, thought.Name);
                    }
                    else if (thought.Kind == __xxxx___x_xx___x_xx_xx_.__xxx_xx_x______x____x__.Tag)
                    {
                        conflicts._x_x__xx_xx_x_xxxx__xxxx.Add(thought.Id, thought.Name);
                    }
                }

                if (existingLinks.Count > 0)
                {
                    var thoughtIds = new HashSet<Guid>();
                    // Endpoint ids are collected from every incoming link, not just the colliding
                    // ones, so both ends of each existing link can be found in one query.
                    foreach (var existingLink in changes.___x_xxxxxxx___x_x_xx)
                    {
                        thoughtIds.Add(existingLink.ThoughtIdA);
                        thoughtIds.Add(existingLink.ThoughtIdB);
                    }
                    var queriedThoughts = context._xx_____x___xx__xx_x_x__._x__xx_xx_x____xx__xx___(thoughtIds, true);

                    foreach (var existingLink in existingLinks)
                    {
                        // The display name joins the endpoint names with a space, taking each from
                        // the incoming thoughts first and from the store otherwise; with A "Alpha"
                        // incoming and B stored as "Beta", it is "Alpha Beta".
                        var linkName = "";
                        var aThought = changes._x_x_____xxxx_x__xxxx___.SingleOrDefault(t => t.Id == existingLink.ThoughtIdA);
                        if (aThought != null)
                        {
                            linkName = aThought.Name;
                        }
                        else
                        {
                            linkName = queriedThoughts.Single(t => t.Id == existingLink.ThoughtIdA).Name;
                        }

                        var bThought = changes._x_x_____xxxx_x__xxxx___.SingleOrDefault(t => t.Id == existingLink.ThoughtIdB);
                        if (bThought != null)
                        {
                            linkName += " " + bThought.Name;
                        }
                        else
                        {
                            linkName += " " + queriedThoughts.Single(t => t.Id == existingLink.ThoughtIdB).Name;
                        }

                        // The forgotten check uses only stored thoughts, so both endpoints must
                        // already exist in the store or Single throws.
                        var aaThought = queriedThoughts.Single(t => t.Id == existingLink.ThoughtIdA);
                        var bbThought = queriedThoughts.Single(t => t.Id == existingLink.ThoughtIdB);
                        if (aaThought.ForgottenDateTime != null || bbThought.ForgottenDateTime != null)
                        {
                            conflicts._x_____x_xx__x____xxx_xx.Add(existingLink.Id, linkName);
                        }
                        else
                        {
                            conflicts.__xx_x___x_x__x_x___x__x.Add(existingLink.Id, linkName);
                        }
                    }
                }

                if (existingItems.Count > 0)
                {
                    foreach (var el in existingItems)
                    {
                        conflicts._x____xxx_xxx___x______x.Add(el.Id, el.Name);
                    }
                }

                // This call on the change set happens only on the conflict path, just before the
                // report is returned.
                ____xxxx__x_x_xxxxx__x_.__xx_xxxx_x__xx____xx_xx(changes);

                return _xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<_______x_____xx_xxxx>.__xxxxxxx____xx___x____x(conflicts);
            }

            // With no collisions the changes are applied with an empty id map.
            var applyResult = __xxxxxx__xxxxxxxxxx___x(context, rootId, changes, new _xxxxxxxxxxx__x__x_x_x_._x__x__xxx______xx____xx(), keepIds, force);

            if (applyResult._x_xx_x______xxxxx__x___())
            {
                return _xxxxxxxxxxx__x__x_x_x_.ServiceResult<_xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<_______x_____xx_xxxx>>.__xxxx_xx_xxxxx_xx_x__(applyResult.Errors);
            }

            return _xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<_______x_____xx_xxxx>.__xxxxxxx____xx___x____x(new _______x_____xx_xxxx());
        }

        public _xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx _xxxxxxxx_xxx_xx(_xx_xx_xxxxxx_x_x_x_x_x context, Guid rootId, Guid changesId, _xxxxxxxxxxx__x__x_x_x_._x__x__xxx______xx____xx idMap, bool keepIds)
        {
            if (!context._xx_xx___x_x_x_x_x___x_x._xx___x______xxx_x_xx__x)
            {
                return _xxxxxxxxxxx__x__x_x_x_.ServiceResult<
                    _xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx>.__xxx_xxx___x______xx_();
            }

            // The stored change set is looked up by changesId, and force is always passed as
            // false; the apply routine's result is returned unchanged.
            var aName = ____xxxx__x_x_xxxxx__x_.__x____x___xxx_x_x_x___(changesId);
            var result = __xxxxxx__xxxxxxxxxx___x(
                context, rootId, aName, idMap, keepIds, false);
            return result;
        }
    }
}
