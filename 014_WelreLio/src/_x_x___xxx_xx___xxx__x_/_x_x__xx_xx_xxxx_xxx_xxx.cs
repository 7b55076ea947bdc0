/*
 * Reads, creates and deletes thoughts and links for a brain, and each public method first checks a
 * flag on the brain (or the session's brain) and returns the result type's early factory value
 * when it is unset. The read methods open a BrainDatabaseContext for the brain, query it, and wrap
 * the value or an error code in a typed result, disposing the context before returning. Creation
 * parses a name string into entries, rewrites each name against an optional parent, and hands it
 * to a shared creation routine, collecting thoughts or errors. Link deletion works through each
 * link in order: children, calendar events, removal, history and type resets.
 */
using WelreLio.___x_xx_x___xx__x__x;
using WelreLio._x_x___xxx_xx___xxx__x_;
using WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x;
using WelreLio._x_x___xxx_xx___xxx__x_.___x__x_x____xxx__x___xx;
using WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_;
using static WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__x__x___x____xxxx_xxx;
using static WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__x_x__xx_xx___x_xx_x;
using static WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__x_xxxx_____x_xxx__xx__;
using static WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxx_xxx_xxx_x_xxx_x_x_;
using static WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xx__xx____xx_x___x_;
using Newtonsoft.Json;

namespace WelreLio._x_x___xxx_xx___xxx__x_;

public partial class _x_x__xx_xx_xxxx_xxx_xxx
{
    /// <summary>
    /// Returns the string the context holds for the thought at the given timestamp. A null from the
    /// context becomes a failure with an error code and message, so a success result always carries
    /// a non-null string.
    /// </summary>
    public ____x_____x_x_x__xx___xx<string> ___xxxx_xx__x___x_xxxx_x(_xx_x__x_xxx______xxx__x brain, Guid thoughtId, DateTime timestamp)
    {
        // When the flag is unset, no database context is opened at all.
        if (!brain._xxx___xxx_x_____xx__x_)
        {
            return ____x_____x_x_x__xx___xx<string>.___x____xxx_x_x_x___xx();
        }

        using (BrainDatabaseContext context = _xxx__x__xx_xxxx_xxxx__x._xxx_xxx___xx__x___x_xx(brain))
        {
            string? value = context._xx___x_x__xxx_x_xx_____(thoughtId, timestamp);

            if (value != null)
            {
                return ____x_____x_x_x__xx___xx<string>._x____x_xx_xxx_x__xx__xx(value);
            }

            return ____x_____x_x_x__xx___xx<string>.__xx_x____xx___xx_x__xx_(_xx__x_xx_xxx__xx__xxx__.__x_x_xx____x_x_x_xxxx_x, _x__x___xxxx__xx___xx_xx("¸\u0092q,uuTFK", "Ô%\u0018ä\u001E"));
        }
    }

    /// <summary>
    /// Unlike the string lookup, a null date from the context is wrapped as a success, so callers
    /// must treat a successful null as "no date" rather than as an error.
    /// </summary>
    public ____x_____x_x_x__xx___xx<DateTime?> ___xx_x_x______xx______x(_xx_x__x_xxx______xxx__x brain, Guid thoughtId)
    {
        if (!brain._xxx___xxx_x_____xx__x_)
        {
            return ____x_____x_x_x__xx___xx<DateTime?>.___x____xxx_x_x_x___xx();
        }

        using (BrainDatabaseContext context = _xxx__x__xx_xxxx_xxxx__x._xxx_xxx___xx__x___x_xx(brain))
        {
            DateTime? date = context._xx____xx_xxx___x_xx_xx(thoughtId);
            return ____x_____x_x_x__xx___xx<DateTime?>._x____x_xx_xxx_x__xx__xx(date);
        }
    }


    /// <summary>
    /// Opens a context only for the duration of the call to the overload that takes brain, context
    /// and id, for callers that have no context of their own.
    /// </summary>
    public _xxx_x_xxx__x__xx_____xx __x_x_xxxxx_____x___x___(_xx_x__x_xxx______xxx__x brain, Guid thoughtId)
    {
        if (!brain._xxx___xxx_x_____xx__x_)
        {
            return _xxx_x_xxx__x__xx_____xx.___x____xxx_x_x_x___xx();
        }

        using (BrainDatabaseContext context = _xxx__x__xx_xxxx_xxxx__x._xxx_xxx___xx__x___x_xx(brain))
        {
            return ___xxxxxxx__xxx__xx_xxx(brain, context, thoughtId);
        }
    }


    /// <summary>
    /// With multiple set, names is split on ';' into entries and each entry on '|' into name and
    /// label. For example "A|x; B" gives name "A" with label "x" and name "B" with no label.
    /// Without multiple, the whole string is one name with no label. Per-entry failures are
    /// collected and do not stop the loop.
    /// </summary>
    public _x__xx_xx__x__x_xx_x_xx_ _x_xxxxxxxx____x__x___x_(_x_x___xx__xx___x_x_xx_ session, string names, _x_x______xx_x_xxxx_xxx_ kind, __xxxx_xx___xxxx_xxxxx__ access, Guid? parentId, Guid? otherId, bool normalize, bool multiple)
    {
        new _x__xx_xx__x__x_xx_x_xx_();

        // The blank check runs before the flag check, so blank input reports this error even when
        // the flag is unset.
        if (string.IsNullOrWhiteSpace(names))
        {
            return _x__xx_xx__x__x_xx_x_xx_.__xx_x____xx___xx_x__xx_(_xx__x_xx_xxx__xx__xxx__.__x_x_xx____x_x_x_xxxx_x, __xx_xx_x_x_xx__x___xx__.GetText(_x__x___xxxx__xx___xx_xx("", "\u008F\u000FiVß·£ùX"), 0, false));
        }

        if (!session._x_xxxx______________x._xx_x_x_xx____x_xx__xx__)
        {
            return _x__xx_xx__x__x_xx_x_xx_.___x____xxx_x_x_x___xx();
        }

        List<___xxx_x_____xxxxx_xxx_> thoughts = [];
        List<string> errors = [];
        string[] entries;

        if (multiple)
        {
            // Split keeps empty pieces such as the one after a trailing ';'; the whitespace check
            // below skips them.
            entries = names.Split(';');
        }
        else
        {
            entries = [names];
        }

        foreach (string id in entries)
        {
            if (!string.IsNullOrWhiteSpace(id))
            {
                string[] parts;

                if (multiple)
                {
                    // RemoveEmptyEntries changes how entries are read: "A||x" still yields name
                    // "A" and label "x", but "|x" yields a single part, so the name becomes the
                    // whole trimmed entry "|x".
                    parts = id.Split(['|'], StringSplitOptions.RemoveEmptyEntries);
                }
                else
                {
                    parts = [id];
                }

                string name;
                string? label;

                // Only the first two parts are used; anything after a second '|' is ignored.
                if (parts.Length > 1)
                {
                    name = parts[0].Trim();
                    label = parts[1].Trim();
                }
                else
                {
                    name = id.Trim();
                    label = null;
                }

                // A name that trims to empty is skipped silently without adding an error, as in "
                // |x", which splits into " " and "x".
                if (name.Length != 0)
                {
                    // For a name with this prefix, the first character is dropped and the rest is
                    // trimmed and optionally normalized. A replacement prefix is then prepended,
                    // so normalization never touches the prefix itself.
                    if (name.StartsWith(_x__x___xxxx__xx___xx_xx("h", "{¾ì\u001DØ{")))
                    {
                        name = _x__x___xxxx__xx___xx_xx("É", "\u0082°gKµ") + (normalize ? __x__x_x__x_x_xx_x__x_x_._x_x_xxx____xxx__x_x__x_(name[1..].Trim()) : name[1..].Trim());
                    }
                    else
                    {
                        name = normalize ? __x__x_x__x_x_xx_x__x_x_._x_x_xxx____xxx__x_x__x_(name) : name;
                    }

                    // Parent-relative rewriting happens only for a non-null, non-empty parent id;
                    // otherwise the markers checked below stay in the name.
                    if (parentId != null && parentId != Guid.Empty)
                    {
                        // A leading marker is replaced by the parent's member value plus a
                        // separator. A trailing marker is removed and the separator plus the
                        // parent value is appended instead. Each branch looks the parent up
                        // through the context-opening overload, which opens its own database
                        // context.
                        if (name.StartsWith(_x__x___xxxx__xx___xx_xx("ð", "Á¸\u001FC\u0008Ì")))
                        {
                            name = __x_x_xxxxx_____x___x___(session._x_xxxx______________x, parentId.Value).Thought.__x_xx_x__x_x_xx__x___x + _x__x___xxxx__xx___xx_xx("\u009E\u0099", "") + name[1..].Trim();
                        }
                        else if (name.EndsWith(_x__x___xxxx__xx___xx_xx("Ð", "\u0085\u008Co{\u00A0÷×ÕfU")))
                        {
                            ___xxx_x_____xxxxx_xxx_ parent = __x_x_xxxxx_____x___x___(session._x_xxxx______________x, parentId.Value).Thought;
                            name = name[..^1].Trim() + _x__x___xxxx__xx___xx_xx("\u008D\u0088", "RP¬R\u0096\u0098âÙ") + parent.__x_xx_x__x_x_xx__x___x;
                        }
                    }

                    // This final transformation applies to every name, after any parent rewriting,
                    // just before the creation call.
                    name = __x__x_x__x_x_xx_x__x_x_.___x_x_xx_x___xx_x__x__(name);
                    _xxx_x_xxx__x__xx_____xx result = ____x__xxx__x_x_xxx__xx_(session, name, label, kind, access, parentId, otherId);

                    if (result._xxx__x_xxxx__xxxxxx_xx())
                    {
                        thoughts.Add(result.Thought);
                    }
                    else
                    {
                        errors.AddRange(result.Errors);
                    }
                }
            }
        }

        // If at least one thought was created, the result is a success and any collected errors
        // are dropped.
        if (thoughts.Count != 0)
        {
            return _x__xx_xx__x__x_xx_x_xx_.__x______x_xxx__xx__xx_x(thoughts);
        }

        return _x__xx_xx__x__x_xx_x_xx_.__xx_x____xx___xx_x__xx_(errors);
    }

    #region deleting



    /// <summary>
    /// The flag check is done here; the actual removal is delegated with the same arguments.
    /// </summary>
    public __xxx____xxxx___xxxx__ _xxxx____xx___xx_x__x(_x_x___xx__xx___x_x_xx_ session, Guid id, List<Guid> ids, _x_x______xx_x_xxxx_xxx_ kind)
    {
        if (!session._x_xxxx______________x._xx_x_x_xx____x_xx__xx__)
        {
            return __xxx____xxxx___xxxx__.___x____xxx_x_x_x___xx();
        }

        return ____x__xxx__xxx_x(session, id, ids, kind);
    }

    public _xx___xxx_______x_x_x_xx _xxxx_x__xxxx____xx_x__x(_x_x___xx__xx___x_x_xx_ session, List<Guid> linkIds)
    {
        _xx_x__x_xxx______xxx__x brain = session._x_xxxx______________x;

        if (!brain._xx_x_x_xx____x_xx__xx__)
        {
            return _xx___xxx_______x_x_x_xx.___x____xxx_x_x_x___xx();
        }

        // An empty list succeeds at once without any session calls; this check comes after the
        // flag check.
        if (linkIds.Count() == 0)
        {
            return _xx___xxx_______x_x_x_xx._xxxxx__x_xx___________x(null);
        }

        try
        {
            // A single link and several links pass different strings to the same session call
            // before any deletion work starts.
            if (linkIds.Count == 1)
            {
                session.__x__xxx_xxxxxxxx_x_x(_x__x___xxxx__xx___xx_xx("", " äþ-"));
            }
            else
            {
                session.__x__xxx_xxxxxxxx_x_x(_x__x___xxxx__xx___xx_xx("", "ýnÚ0Û%×¢P\tÆ"));
            }

            foreach (Guid linkId in linkIds)
            {
                // Ids for which this check is true are skipped entirely, yet they are still
                // included in the final call after the loop.
                if (!session.__x_x_x___xx_xxx_xx_xx_x._x_xx__x___xxxxxxxx__x_<__x_x__xx_xx___x_xx_x>(linkId))
                {
                    __x_x__xx_xx___x_xx_x? link = session.__x_x_x___xx_xxx_xx_xx_x.____xxx_____x__xx_x____<__x_x__xx_xx___x_xx_x>(linkId);

                    // A missing link returns at once with the id in the message; calls already
                    // made for earlier links in the list are not reversed here.
                    if (link == null)
                    {
                        return _xx___xxx_______x_x_x_xx.__xx_x____xx___xx_x__xx_(new string[] { _x__x___xxxx__xx___xx_xx("", "{øN\u0081Ã»m¼") + linkId.ToString() });
                    }

                    // Child items of the link are handled first with the flag set to true, and the
                    // first failure ends the whole operation with that child's errors.
                    foreach (_xxx__x_x_xxx__x__xxx_x child in session.__x_x_x___xx_xxx_xx_xx_x.___xx_x_xx__xx_xxx_x_xx(link.Id))
                    {
                        __x_x_x_xx_x__x___xx childResult = _x___x___x___x_x_xx_x__(session, child.Id, true);

                        if (!childResult._xxx__x_xxxx__xxxxxx_xx())
                        {
                            return _xx___xxx_______x_x_x_xx.__xx_x____xx___xx_x__xx_(childResult.Errors);
                        }
                    }

                    // Calendar events tied to this link have their source cleared and their source
                    // type reset, and each is then updated through the helper with a null
                    // argument.
                    foreach (__x_xxxx_____x_xxx__xx__ calendarEvent in ____xx___xx___x_xx__x_xx(session._x_xxxx______________x, link.Id, false).CalendarEvents)
                    {
                        calendarEvent.SourceId = null;
                        calendarEvent.SourceType = ____x_xxxxxxx_x___xx___._xx__xx______xx_xx__x__;
                        _x_x____x___xxxxxx__x__x(session, calendarEvent.Id, _xx__xx____xx_x___x_._xx_xx___x____xxx_x_x_xx, null);
                    }

                    __xx___x___x_____xx__.______x_xx_x_x__xx_xxx_(session._x_xxxx______________x, link.Id);
                    session.__x_x_x___xx_xxx_xx_xx_x.__xx__x_xxx_x_xxxxxx___<__x_x__xx_xx___x_xx_x>(link);
                    ____xx__x____xxx__xx__x(session, (__x__x___x____xxxx_xxx)link, _xx_x__x___xxx__x_xx___._xx_x__x_xxx_x_________x.Deleted, link.Name, null);

                    // The record is built from the link after its history entry is written and is
                    // used in the paired calls below.
                    _x__xxxxxx_x_x__xx____x_ record = _x__xxxxxx_x_x__xx____x_.___xx_x_xx_x_xx_x_x_x(link);

                    session.__x_x_x___xx_xxx_xx_xx_x._____x____xxxx_x__xxxxx_<_x__xxxxxx_x_x__xx____x_>(record);
                    session._____x_xx_xx_____xx_xx__.___x___xx_xxx_x______xx.__x_xxx____xx_xxx_x_x__x(_xxx_x_xx__xxx____x_xxxx.__x_xxxxx_xx__x_x_x__xxx._xx_xx___x_xxxx_x_x(link.ThoughtIdA));
                    session._____x_xx_xx_____xx_xx__.___x___xx_xxx_x______xx.__x_xxx____xx_xxx_x_x__x(_xxx_x_xx__xxx____x_xxxx.__x_xxxxx_xx__x_x_x__xxx._xx_xx___x_xxxx_x_x(link.ThoughtIdB));
                    // These four calls pair the record and the link with mirrored operations:
                    // Delete and Insert on one member, then Insert and Delete on another. Keep
                    // them in this order when changing them.
                    session._____x_xx_xx_____xx_xx__.__x__x_xx_x_xx_xxxxx_<_x__xxxxxx_x_x__xx____x_>(record, ____x__x_x__x___x____xx_.Delete);
                    session._____x_xx_xx_____xx_xx__.__x__x_xx_x_xx_xxxxx_<__x_x__xx_xx___x_xx_x>(link, ____x__x_x__x___x____xx_.Insert);
                    session._____x_xx_xx_____xx_xx__.__xx___xx_x_x_x___x_x__x<_x__xxxxxx_x_x__xx____x_>(record, ____x__x_x__x___x____xx_.Insert);
                    session._____x_xx_xx_____xx_xx__.__xx___xx_x_x_x___x_x__x<__x_x__xx_xx___x_xx_x>(link, ____x__x_x__x___x____xx_.Delete);

                    // For these two meanings, thought B loses its type. The Update calls before
                    // and after the change bracket it, and the history entry on B records A's
                    // name.
                    if (link.Meaning == __xxx_xxx_xxx_x_xxx_x_x_._x___x_x_x_x_x__xx___xxx || link.Meaning == __xxx_xxx_xxx_x_xxx_x_x_.___xxx__x__xxx____x_x__x)
                    {
                        ___xxx_x_____xxxxx_xxx_ target = session.__x_x_x___xx_xxx_xx_xx_x.____xxx_____x__xx_x____<___xxx_x_____xxxxx_xxx_>(link.ThoughtIdB);
                        ___xxx_x_____xxxxx_xxx_ source = session.__x_x_x___xx_xxx_xx_xx_x.____xxx_____x__xx_x____<___xxx_x_____xxxxx_xxx_>(link.ThoughtIdA);
                        session._____x_xx_xx_____xx_xx__.__x__x_xx_x_xx_xxxxx_<___xxx_x_____xxxxx_xxx_>(target, ____x__x_x__x___x____xx_.Update);
                        target.TypeId = null;
                        session.__x_x_x___xx_xxx_xx_xx_x._xxx_x_xx__xxxx_x_xx__<___xxx_x_____xxxxx_xxx_>(target, true, false);
                        ____xx__x____xxx__xx__x(session, (__x__x___x____xxxx_xxx)target, _xx_x__x___xxx__x_xx___._xx_x__x_xxx_x_________x.SetType, source.Name, null);
                        session._____x_xx_xx_____xx_xx__.__xx___xx_x_x_x___x_x__x<___xxx_x_____xxxxx_xxx_>(target, ____x__x_x__x___x____xx_.Update);
                    }

                    // Only one of the two meanings also needs these extra session calls after the
                    // type reset.
                    if (link.Meaning == __xxx_xxx_xxx_x_xxx_x_x_.___xxx__x__xxx____x_x__x)
                    {
                        session._x____x_____xxxx_xxxx__.__x_x_x__x__xx__xxx___x();
                        session._____x_xx_xx_____xx_xx__.___x___xx_xxx_x______xx._xxxxxxxx_xxxxx_xxx_xx_();
                    }

                    if (link.Meaning == __xxx_xxx_xxx_x_xxx_x_x_._xxxx_xxxx_x_xx_xx__xxx_)
                    {
                        session._x____x_____xxxx_xxxx__._xxxx___xxxxx__xx__x__();
                        session._____x_xx_xx_____xx_xx__.___x___xx_xxx_x______xx.____xxx___x___x_xx_xx_xx();
                    }

                    // Both endpoint thought ids are passed on for every deleted link, so a thought
                    // shared by several links appears more than once.
                    session._x____x_____xxxx_xxxx__._x_xxxxxx____x____x_____([link.ThoughtIdA, link.ThoughtIdB]);
                }
            }

            // Receives every requested id, including those skipped by the check at the top of the
            // loop.
            session._x____x_____xxxx_xxxx__._____x_x_x__x___xx___x_(linkIds.ToArray());
            return _xx___xxx_______x_x_x_xx._xxxxx__x_xx___________x(null);
        }
        catch (Exception ex)
        {
            // Any exception is logged as a string and the method falls through to a failure whose
            // error list is null.
            _x__x____xxx__x_x_x___x_.________x_xxx___x__xxxxx(WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(ex.ToString()));
        }

        return _xx___xxx_______x_x_x_xx.__xx_x____xx___xx_x__xx_((List<string>?)null);
    }




    #endregion
}
