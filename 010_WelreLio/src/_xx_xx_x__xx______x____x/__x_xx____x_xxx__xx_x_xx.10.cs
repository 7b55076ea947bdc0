/*
 * Applies the results carried by a context object to this class's state and chooses one of two
 * paths. When the context's second flag is set, it only forwards two context values to a nested
 * member and, for each listed thought id, records every successful versioned result along with its
 * notes. Otherwise it pushes filtered thought sets to the same collaborator. If a foreground
 * thought is set, it then handles failed and ignored ids and queues requests for the ids it
 * gathers. After that it either moves to an anchor thought, skips forgotten thoughts or refreshes
 * the current one, and it ends with a call that passes false. A second member returns the item
 * stored under a fixed key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_;

namespace WelreLio._xx_xx_x__xx______x____x
{
    public partial class __x_xx____x_xxx__xx_x_xx
    {
        public void _x__xxx____xx___x_xxxx__(__x_xxxxxxx_x_x_xx_x__x_ context)
        {
            // A false result from the context's check ends the call before any state is touched.
            if (!context._xx_x__x__x_xx_x___x__xx())
            {
                return;
            }

            // This branch is exclusive: it always returns at its end, so none of the foreground
            // handling below runs.
            if (context.__xxxxxx____x__xxxx__x_)
            {
                if (__x_x__x_x_xxx_x_x_xx_x_ != null)
                {
                    // Because of the null-conditional, only this first call is skipped when the
                    // nested member is null; the per-id loop below still runs.
                    __x_x__x_x_xxx_x_x_xx_x_
                        .___x_xxxxxxx_xxx_xx__x?
                        ._xx_xxxxx_xxx_xx_xx_x_x_(
                            context._x_____x_____xx____x_x,
                            context._x___x__xx_x___x____x);

                    foreach (var thoughtId in context._x___x__xx_x___x____x)
                    {
                        // The version fetched here goes both to the call below and to the record
                        // step, so both see the same value for the id.
                        var expectedVersion = _x__xxx_xxxxx__xx_xx_x_x(thoughtId);

                        var est = __xx__x____xxxxx__x___(
                                    thoughtId,
                                    expectedVersion,
                                    false,
                                    false,
                                    false,
                                    ___x__xx_x_x_x_x___x___x("ó«¿·ª", "Ý©¹||m\u009A\u009A"));

                        // Only successful results are recorded; a failed one is skipped and the
                        // loop moves on to the next id.
                        if (est.Succeeded()) {
                            __x_xx__xx__x_x_xxxxx___.____x_x__xxx____x_x_xx__
                                ._x_x_____xxx__x__xx_xxx(
                                     ____x_xxxx_____xxx_xxxx_,
                                     thoughtId,
                                     expectedVersion,
                                     est.Notes);
                        }
                    }
                }
                return;
            }

            // Each of the three collaborator calls below is skipped without error when the
            // collaborator field is null.
            var localThoughts = context
                .____xxx___xxxx___x___x__
                .Where(i => i.uo(__xxxx___xx_xxx____x__x))
                .Select(i => i.sd);
            __x_x__x_x_xxx_x_x_xx_x_?
                ._xx__xxxx__x_xxx_x_xxx_(localThoughts, false, true);

            var unknownThoughts = context
                .____xxx___xxxx___x___x__
                .Where(i => i.se)
                .Select(i => i.sf);
            __x_x__x_x_xxx_x_x_xx_x_?
                ._____x_xxx___xx_x__x_xxx(unknownThoughts);

            if (context._x___xxxx__x__xx_xxxx_x)
            {
                __x_x__x_x_xxx_x_x_xx_x_?
                    .__xx____x________xx__xx_(true);
            }

            // Everything from here down, including the closing call with false, runs only when the
            // field holds a non-null foreground thought.
            var foregroundThought = __xxxx___xx_xxx____x__x;

            if (foregroundThought != null)
            {
                // Union drops duplicates, so an id reported by both sources appears once in the
                // list.
                var permanentlyFailedThoughtIds = _x_xx_x___xxxx_x_xx_x__
                    .__xx_xx__xxx_x____xx_x_x()
                    .Union(_xx_x_x__xxxx_x__xx__x_x.__x_x_xxxxxxxx___xxx_x__())
                    .ToList();

                var addBrainData = _xx_xx__x_xxxx__x____xx(permanentlyFailedThoughtIds, _x_x___xx__x_xxx____x_x_);

                _xx_x____xx__x__x___x___
                    ._____xx_x_x_x_x_x_xxx_(addBrainData.Thoughts);

                var attributeToIgnore = _x_xxx_xx__x__x_x___xxx_;
                var failedThoughtIds = context
                    .____xxx___xxxx___x___x__
                    .Where(i => i.up(foregroundThought))
                    .Select(i => i.sg)
                    .ToArray();

                // An id is removed only when attributeToIgnore exists and accepts that id as a
                // one-element array; with a null attributeToIgnore the loop does nothing.
                foreach (var failedThoughtId in failedThoughtIds)
                {
                    if (attributeToIgnore != null &&
                        attributeToIgnore
                            .____x_xx___xxx__x_x___xx(new[] { failedThoughtId }))
                    {
                        // Only the caught exception type is swallowed, so a failure for one id
                        // does not stop the others; any other exception type ends the whole
                        // method.
                        try
                        {
                            _____xxxxx_x_xx_xxx____(
                                failedThoughtId,
                                false,
                                false);
                        }
                        catch (_____x_x_xx__x_xxx___x_)
                        {
                        }
                    }
                }

                // Unlike the filters above, this reads the context's second collection, which is
                // the same one uuIdsToGenerate is built from.
                var unknownOrFailedThoughts = context
                     .__xx_x__x___xx__xxxx___x
                    .Where(i => i.sh)
                    .Select(i => i.si);

                _xx__xxxxxx__xxx_xxx_(unknownOrFailedThoughts);

                if (context.___xxxxxx__x_x_xxx_x_x__)
                {
                    _x_x___xx__x__x__xxx__x
                        .__xx_xxx_xx_x__x___xxx_x = __xxxx__xx___xx__x__xx_x._x___x_xxx___xxxxx_x_xx;
                    this
                        .__xxxxx___xxxx__x_xx_xx_();
                }

                // The null-conditional makes this check false when the collaborator is null, so
                // the casts below run only with a non-null collaborator whose current id differs;
                // a cast throws InvalidCastException if the foreground thought is not of that
                // type.
                if (__x_x__x_x_xxx_x_x_xx_x_?.___x_xxxx__x__x_xxxxxx_x != null)
                {
                    if (
                        __x_x__x_x_xxx_x_x_xx_x_.___x_xxxx__x__x_xxxxxx_x !=
                        ((__xxx__xx_xxxxxxxxx_____)foregroundThought).Id)
                    {
                        // A cold mark needs both a matching item and the context mode set to the
                        // compared value, while a hot mark needs only a matching item; either one
                        // triggers the call below.
                        var thoughtMarkedAsCold = context
                                .____xxx___xxxx___x___x__
                                .Count(i => i.uq(foregroundThought
                                   )) > 0 && context.__x__xxxxx_x__xxx___xxx_ == ___x____xxx_x_x_x_x___xx._x___xx_x_x_x__xxx___xx_;
                        var thoughtMarkedAsHot = context
                                .____xxx___xxxx___x___x__
                                .Count(i => i.ur(foregroundThought)) > 0;

                        if (thoughtMarkedAsCold || thoughtMarkedAsHot)
                        {
                             __x_x__x_x_xxx_x_x_xx_x_._xx_x__xx__x_xxx___xxx_x(foregroundThought);
                        }
                    }
                }

                // This uses the same mode comparison as the cold check, so stale embeddings count
                // only in that mode.
                var hasStaleEmbeddings = context
                        .____xxx___xxxx___x___x__
                        .Any(i => i.us(foregroundThought
                            )) &&
                            context.__x__xxxxx_x__xxx___xxx_ == ___x____xxx_x_x_x_x___xx._x___xx_x_x_x__xxx___xx_;

                var hasNewUnembeddedThoughts = context
                        .____xxx___xxxx___x___x__
                        .Any(i => i.ut(foregroundThought));

                // The two lists come from different context collections and are filtered and
                // projected by different members.
                var uuIdsToGenerate = 
                    context.__xx_x__x___xx__xxxx___x
                            .Where(i => i.sj)
                            .Select(i => i.sk)
                            .ToList();
                var uuIdsToGeneratePersistent = 
                    context
                        .____xxx___xxxx___x___x__
                        .Where(i => i.sl)
                        .Select(i => i.sm)
                        .ToList();

                // Persistent ids are queued first with Version2, then the others with Version3. If
                // __x_x__x_x_xxx_x_x_xx_x_ or ___x_xxxxxxx_xxx_xx__x is null, the built list is dropped
                // without being sent.
                if (
                    uuIdsToGenerate.Count() > 0 ||
                    uuIdsToGeneratePersistent.Count() > 0)
                {
                    var requests = new List<____x___x___xxxxxx_x_x_.__x__xx_xx___xxxx_xx____>();

                    foreach (var id in uuIdsToGeneratePersistent)
                    {
                        requests
                            .Add(new ____x___x___xxxxxx_x_x_.__x__xx_xx___xxxx_xx____(
                                id,
                                _x__xx_x_x_x_xxx_x______._x__x_x__x___x__xxxx___.Version2,
                                ____x___x___xxxxxx_x_x_.__xx_xx_x__x__xxxx___x_x
                                    ._xxxxx_xxxx_xxxxxxxx_xx));
                    }
                    
                    foreach (var id in uuIdsToGenerate)
                    {
                        // Every request, whichever list it came from, carries the same third
                        // argument.
                        requests
                            .Add(new ____x___x___xxxxxx_x_x_.__x__xx_xx___xxxx_xx____(
                                id,
                                _x__xx_x_x_x_xxx_x______._x__x_x__x___x__xxxx___.Version3,
                                ____x___x___xxxxxx_x_x_.__xx_xx_x__x__xxxx___x_x
                                    ._xxxxx_xxxx_xxxxxxxx_xx));
                    }

                     __x_x__x_x_xxx_x_x_xx_x_?
                        .___x_xxxxxxx_xxx_xx__x?
                        .____x_x_xx_x___x____x_(requests);
                }
                
                // The three branches are tried in order and only one runs. New unembedded thoughts
                // take precedence over stale embeddings. The last branch runs when neither
                // applies, or when stale embeddings exist but the field checked in the second
                // condition is true.
                if (hasNewUnembeddedThoughts)
                {
                    Guid? anchor;

                    // Each pass calls the first method before reading the next candidate. The loop
                    // ends when there is no candidate, or when the candidate's lookup succeeds and
                    // no context item matches it. A candidate whose lookup fails, or that some
                    // item matches, leads to another pass.
                    while (true)
                    {
                        _x_xx_x___xxxx_x_xx_x__.__x_x_x_x_xxx_xx__xx_x();
                        anchor =
                            _x_xx_x___xxxx_x_xx_x__
                                ._xxxxxxxx__x___x_x__xxx_();

                        if (anchor.HasValue &&
                            !_x______x__xx__x_x_xxxxx(anchor.Value)
                                .Succeeded())
                        {
                            continue;
                        }

                        if (
                            !anchor.HasValue ||
                            context
                                    .____xxx___xxxx___x___x__
                                    .Count(i =>
                                        i.uu(anchor.Value)) ==
                                0)
                        {
                            break;
                        }
                    }

                    // If the loop ended without a candidate, the fallback id from the other object
                    // is used; for example, a null anchor passes that fallback along with true and
                    // null.
                    _x______xxx__xxxx______x(
                        anchor ??
                            _x_x___xx__x__x__xxx__x.__x___xx__x_xx___x____x,
                        true,
                        null);
                }
                else if (hasStaleEmbeddings && !_x_x___xx__x_xxx____x_x_)
                {
                    Guid? nextForeground;

                    // As in the first loop, a candidate whose lookup fails starts another pass.
                    while (true)
                    {
                        _x_xx_x___xxxx_x_xx_x__.__x_x_x_x_xxx_xx__xx_x();
                        nextForeground = _x_xx_x___xxxx_x_xx_x__
                                   ._xxxxxxxx__x___x_x__xxx_();

                        if (nextForeground.HasValue &&
                             !_x______x__xx__x_x_xxxxx(nextForeground.Value)
                                .Succeeded())
                        {
                            continue;
                        }

                        // The lookup runs a second time here. A found thought with a non-null
                        // ForgottenDateTime keeps the loop going, so only a thought with no
                        // forgotten time, or no candidate at all, ends it.
                        if (
                            nextForeground == null ||
                            _x______x__xx__x_x_xxxxx(nextForeground.Value).Thought
                                .ForgottenDateTime == null)
                        {
                            break;
                        }
                    }

                     _x______xxx__xxxx______x(
                        nextForeground ?? _x_x___xx__x__x__xxx__x.__x___xx__x_xx___x____x,
                        true,
                        null);
                }
                else
                {
                    // The foreground id is looked up with the first flag true, unlike the removal
                    // calls above, which pass false twice.
                    var foregroundThoughtExpectedVersion = 
                        _____xxxxx_x_xx_xxx____(
                             ((__xxx__xx_xxxxxxxxx_____)foregroundThought).Id,
                            true,
                            false);

                    // The context call with false runs only when all four conditions hold: the
                    // context check on the id is false, attributeToIgnore exists, the lookup
                    // succeeded, and attributeToIgnore's check on the looked-up data is false.
                    if (!context._xx_xx_____x_x__x___x__(
                             ((__xxx__xx_xxxxxxxxx_____)foregroundThought).Id) &&
                        attributeToIgnore != null &&
                        foregroundThoughtExpectedVersion
                            .Succeeded() &&
                        !attributeToIgnore.___xxx__x__xxx__x______x(
                            foregroundThoughtExpectedVersion.Data))
                    {
                         context._x__x_x__x__xxx__x__x_x(
                            ((__xxx__xx_xxxxxxxxx_____)foregroundThought)
                                .Id,
                            false);
                    }

                    if (__x_x__x_x_xxx_x_x_xx_x_ != null)
                    {
                        var isImporting = false;

                        // When the context flag is set, the same two context values as in the
                        // early branch are forwarded and isImporting becomes true, which
                        // suppresses the final nested call.
                        if (context
                            .___xx__x____xx______xxxx)
                        {
                            __x_x__x_x_xxx_x_x_xx_x_
                                .___x_xxxxxxx_xxx_xx__x?
                                ._xx_xxxxx_xxx_xx_xx_x_x_(
                                     context._x_____x_____xx____x_x,
                                     context._x___x__xx_x___x____x);

                            isImporting = true;
                        }
                        
                        // This call runs every time this block is reached, whether importing or
                        // not, between the forward and the final nested call.
                        __x_x__x_x_xxx_x_x_xx_x_
                            ._x_x_x___x__x__x__xx_xx();

                        if (!isImporting)
                        {
                            __x_x__x_x_xxx_x_x_xx_x_
                                .___x_xxxxxxx_xxx_xx__x?
                                ._x___xxx_xxxxxxx__xx_xx();
                        }
                    }
                }

                 // This is reached after whichever of the three branches ran, and always passes
                 // false.
                 __xx_xxx_x_____x_xxx_xx_(false);
            }
        }
 
        /// <summary>
        /// Looks up the entry under a key held by another object and returns that entry's Item.
        /// </summary>
        public _xxxx__x__xxx_xx_xx_x_x_.__xxxx___x_x_x_xxxx__xx_._xxxxx___x_x_xxx__xx_ _x___xx_x__xx____x___xx_()
        {
            return _xxxx_xx___x_xxxx___x___
                .___xx_xxx____xx__x_xxx_(
                    _x_x___xx__x__x__xxx__x.___xxx_xx_______xx___x__)
                .Item;
        }
    }
}
