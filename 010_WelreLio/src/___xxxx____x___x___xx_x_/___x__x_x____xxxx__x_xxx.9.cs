/*
 * Applies one change argument to the loaded brain and its view, then re-reads the brain's own
 * record. When the argument fails its opening check nothing happens. When its reload flag is set,
 * only the graph is reloaded and notes are pushed for each listed id. Otherwise the view is told
 * which entries changed, and while a current thought exists the plexes are re-read, the graph gets
 * import targets and the active thought is kept or moved. ThoughtSelection, View and Brain are the
 * shared state these steps read and change.
 */
namespace WelreLio.___xxxx____x___x___xx_x_
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using WelreLio._xxxxxx__x_xxxxx__xxx__;
    using WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_;
    using WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_x_xxx_x__xxx__xx;
    using WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx;
    using WelreLio.___xxxx____x___x___xx_x_.___x_x_xxxx_x__xx__xxxx_;

    public abstract partial class ___x__x_x____xxxx__x_xxx
    {
        /// <summary>
        /// The argument's two dictionaries drive most steps: the first (__x______xx____x___x___)
        /// marks changed entries, and the second (________x__x____x_______) supplies the removal
        /// set and the event kinds.
        /// </summary>
        public void __x___xx_xxxxxx_xx___xx(_xx_xxxxxx_xx_x_xxx___x_ __x_xxx__xx_xx__x__x_xxx)
        {
            // Stops before any state is touched, so a failing argument leaves the view, selection
            // and brain as they were.
            if (!__x_xxx__xx_xx__x__x_xxx.___xxxx____x___x____xx__())
            {
                return;
            }

            // This branch always returns, so none of the selection or plex handling below runs on
            // a reload.
            if (__x_xxx__xx_xx__x__x_xxx._x_xxxx_x__x__x_x__xx_xx)
            {
                if (View != null)
                {
                    View.Graph?.Reload(__x_xxx__xx_xx__x__x_xxx.__xxxxxxx_x___x_x___xx, __x_xxx__xx_xx__x__x_xxx._x_x_x__xx__x___xx_x_x__);

                    // For each listed id the thought is read and a note lookup is made; notes are
                    // only passed on when the lookup passes its check, so failed lookups are
                    // skipped quietly.
                    foreach (Guid id in __x_xxx__xx_xx__x__x_xxx._x_x_x__xx__x___xx_x_x__)
                    {
                        ___xx__xxx____x_x_x_xx_.______x___x_x__x__x__x thought = _x_x__xxxx___x_x____x__(id);
                        NoteResult argumentReference = ___xx___x_xxxx_x__xxx___(id, thought, false, false, false, __xxxx___x_x_x_x_x__x_x_("6\u0010òèç", ""));

                        if (argumentReference.__x_xxxx_xx_xx_x___xx__x())
                        {
                            ___x_x__xx_x__x_xxx_x_x_.__x_____x__xxxx_xx_x__.__x_x_______xxxxxx_x___x(BrainId, id, thought, argumentReference.Notes);
                        }
                    }
                }

                return;
            }

            // Only entries whose value has a Changed value are reported to the view; entries
            // present without one are left out here.
            var changed = __x_xxx__xx_xx__x__x_xxx.__x______xx____x___x___
                .Where(kvp => kvp.Value.Changed.HasValue)
                .Select(kvp => kvp.Key);
            View.__xx_____xx_x__xxxx__(changed, false, true);

            // Selects entries whose nested Id has a value equal to Components.BrainId; a null Id
            // never matches.
            var oldWithArguments = __x_xxx__xx_xx__x__x_xxx.__x______xx____x___x___
                .Where(kvp => kvp.Value._x_x__xxxx___x_x____x__.Id.HasValue && kvp.Value._x_x__xxxx___x_x____x__.Id == Components.BrainId)
                .Select(kvp => kvp.Key);
            View._x_xx__xxxx_x_xx_xxxxx(oldWithArguments);

            if (__x_xxx__xx_xx__x__x_xxx.____xxx_x___x__x_xx_xx_x)
            {
                View.RefreshNote(true);
            }

            // Everything after this needs a current thought; with none, only the view updates
            // above take effect.
            var current = __x_____x__x__x__xxx_xx_;

            if (current != null)
            {
                // The two id sets are merged with duplicates dropped, and the result is passed as
                // the ids to leave out when thoughts are selected.
                var disregardedNeurons = ThoughtSelection._xxx_xxx____x__xx_xx_xx().Union(_x___xx_xx_xx_xxxx_x_x_x._xx____xx_xx___xx_xx_x__())
                .ToList();
                _xx__x__x_xxx_xxxxx_ initialAddition = SelectThoughts(disregardedNeurons, _x___xxxxxxxxxx_x_xx_xxx);
                Session.KeepAttachment(initialAddition.Thoughts);

                __xx___xx___x____x__xx._x___x__xx_____x__x__xx_ filter = _x_x___xxx_xxxx_xxx__xx_;

                // ToArray takes a snapshot of the keys before GetPlex runs, and the current
                // thought is skipped because it is re-read with different flags in the final
                // branch.
                foreach (Guid id in __x_xxx__xx_xx__x__x_xxx.__x______xx____x___x___
                    .Where(kvp => kvp.Key != current.Id)
                    .Select(kvp => kvp.Key)
                    .ToArray())
                {
                    // With no filter every changed id is re-read; with one, only ids it accepts.
                    if (filter == null || filter.__xxx_x_____xx____x__(new[] { id }))
                    {
                        // One exception type from GetPlex is swallowed, so a single failing id
                        // does not stop the remaining ids from being re-read.
                        try
                        {
                            GetPlex(id, false, false);
                        }
                        catch (_xxx_x__xx____xxx_x_xx)
                        {
                        }
                    }
                }

                var removed = __x_xxx__xx_xx__x__x_xxx.________x__x____x_______
                    .Where(kvp => kvp.Value.Changed.HasValue)
                    .Select(kvp => kvp.Key);
                _x__xxxxx_x__xxxxxxx_x_x(removed);

                // The new name is set on Brain before the follow-up call, which runs only when the
                // flag is set.
                if (__x_xxx__xx_xx__x__x_xxx.__x_xx__x________x_x__)
                {
                    Brain.Name = ________xxx_xx__x_xxx_xx._x______xx__x_x_x_x_x_x_;
                    _xx__x__xx_x__xxx__xxxxx();
                }

                // The view is only updated here when it has an active id that differs from the
                // current thought.
                if (View._x_x_x_x___xx__xx______.HasValue &&
                View._x_x_x_x___xx__xx______ != current.Id)
                {
                    // True when the home thought is among the changed keys and the argument's kind
                    // equals the one enum value also used for activeChanged.
                    var isInSystemTypes = __x_xxx__xx_xx__x__x_xxx.__x______xx____x___x___
                        .Count(kvp => kvp.Key == Brain.HomeThoughtId) != 0 &&
                        __x_xxx__xx_xx__x__x_xxx._xx_________xx__xx_xx_x_ == __xxx_______x_______xxx_._xx__xx__x_x__x__xx_x__x;
                    var isInLanguages = __x_xxx__xx_xx__x__x_xxx.__x______xx____x___x___
                        .Count(kvp => kvp.Key == Brain.__xx__x_____x__x__xx_x) != 0;

                    if (isInSystemTypes || isInLanguages)
                    {
                        View.____x____xx_x______xx_xx(current);
                    }
                }

                var activeChanged = __x_xxx__xx_xx__x__x_xxx.__x______xx____x___x___
                    .Any(kvp => kvp.Key == View._x_x_x_x___xx__xx______) &&
                    __x_xxx__xx_xx__x__x_xxx._xx_________xx__xx_xx_x_ == __xxx_______x_______xxx_._xx__xx__x_x__x__xx_x__x;
                // activeRemoved wins over activeChanged below, so an active thought that is both
                // changed and carries a Changed value takes the removal path.
                var activeRemoved = __x_xxx__xx_xx__x__x_xxx.__x______xx____x___x___
                    .Any(kvp => kvp.Key == View._x_x_x_x___xx__xx______ && kvp.Value.Changed.HasValue);

                List<Guid> events = __x_xxx__xx_xx__x__x_xxx.________x__x____x_______
                    .Where(kvp => kvp.Value.Kind == ___xx__xxx____x_x_x_xx_.______x___x_x__x__x__x.Event)
                    .Select(kvp => kvp.Key)
                    .ToList();
                List<Guid> types = __x_xxx__xx_xx__x__x_xxx.__x______xx____x___x___
                    .Where(kvp => kvp.Value.Kind == ___xx__xxx____x_x_x_xx_.______x___x_x__x__x__x.Type)
                    .Select(kvp => kvp.Key)
                    .ToList();

                // Types are added before events; for example two changed types and one event give
                // three targets in that order.
                if (events.Any() || types.Any())
                {
                    var updates = new List<ImportTarget>();
                    foreach (Guid id in types)
                    {
                        updates.Add(new ImportTarget(id, ___xx__xxx____x_x_x_xx_.______x___x_x__x__x__x.Type, _x___xx_x__xxx_x__xxx___._xxxxxx_x_x____x_x____x));
                    }

                    foreach (Guid id in events)
                    {
                        updates.Add(new ImportTarget(id, ___xx__xxx____x_x_x_xx_.______x___x_x__x__x__x.Event, _x___xx_x__xxx_x__xxx___._xxxxxx_x_x____x_x____x));
                    }

                    View.Graph?.__xx_xx__x_x_xx_x__x_x__(updates);
                }

                if (activeRemoved)
                {
                    // Calls the selection step and reads the active id again, repeating while the
                    // id fails its thought check or is still a changed key; a null id ends the
                    // loop and the home thought is used.
                    Guid? previous;
                    do
                    {
                        ThoughtSelection._xxx___x_x__x_xxxx___x__();
                        previous = ThoughtSelection.GetActiveId();
                    }
                    while (previous.HasValue &&
                        (!GetThought(previous.Value).__x_xxxx_xx_xx_x___xx__x() ||
                        __x_xxx__xx_xx__x__x_xxx.__x______xx____x___x___.Count(kvp => kvp.Key == previous.Value) != 0));

                    _xx_xx_______xx_____x_x_(previous ?? Brain.HomeThoughtId, true, null);
                }
                else if (activeChanged && !_x___xxxxxxxxxx_x_xx_xxx)
                {
                    // Runs only when the flag read for SelectThoughts is false; ids whose thought
                    // fails its check or has a ForgottenDateTime are skipped, and a null id again
                    // falls back to the home thought.
                    Guid? previous;
                    do
                    {
                        ThoughtSelection._xxx___x_x__x_xxxx___x__();
                        previous = ThoughtSelection.GetActiveId();
                    }
                    while (previous.HasValue &&
                        (!GetThought(previous.Value).__x_xxxx_xx_xx_x___xx__x() ||
                        GetThought(previous.Value).Thought.ForgottenDateTime.HasValue));

                    _xx_xx_______xx_____x_x_(previous ?? Brain.HomeThoughtId, true, null);
                }
                else
                {
                    // In this branch the active thought is not moved, so the current plex is
                    // re-read with its second flag set to true.
                    PlexResult brainResult = GetPlex(current.Id, true, false);

                    // Calls the argument's update with false for the current id only when a filter
                    // exists, the re-read passed its check, the filter rejects its data, and the
                    // argument's own check on that id returns false.
                    if (!__x_xxx__xx_xx__x__x_xxx._x___x__xxxxx___x_xx_xx_(current.Id) &&
                        filter != null &&
                        brainResult.__x_xxxx_xx_xx_x___xx__x() &&
                        !filter.__x_x_xxx__xx______x_x_(brainResult.Data))
                    {
                        __x_xxx__xx_xx__x__x_xxx.___xx___xxxx___x_x__xx_x(current.Id, false);
                    }

                    if (View != null)
                    {
                        var refreshed = false;
                        // The refreshed flag makes sure only one of the two graph refresh calls
                        // runs: the full Reload when the argument asks for it, the lighter call
                        // otherwise.
                        if (__x_xxx__xx_xx__x__x_xxx._x_x_x__xx_xxxx___xx_x__)
                        {
                            View.Graph?.Reload(__x_xxx__xx_xx__x__x_xxx.__xxxxxxx_x___x_x___xx, __x_xxx__xx_xx__x__x_xxx._x_x_x__xx__x___xx_x_x__);
                            refreshed = true;
                        }

                        View._xxxxxx__xxx_x_____x_x();

                        if (!refreshed)
                        {
                            View.Graph?._xxx_xxx_xx__x__x_x_x_x_();
                        }
                    }
                }

                // Runs after whichever selection branch was taken, but only when there is a
                // current thought.
                _xxx__x__xx_x__xx__xx_(false);
            }
        }

        /// <summary>
        /// Looks up the brain by its Id through BrainOperations and returns the lookup's Item.
        /// </summary>
        public WelreLio._xxxxxx__x_xxxxx__xxx__.___xxxx____xx___x_______.___xx__x____xx__xxxx_xx_ ____xxxxx__x_xxxx___xxxx()
        {
            return BrainOperations._xxxx____xxxx_x___x_(Brain.Id).Item;
        }
    }
}
