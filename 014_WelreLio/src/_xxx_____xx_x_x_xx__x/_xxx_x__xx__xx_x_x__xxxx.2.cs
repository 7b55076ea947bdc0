/*
 * Methods of a partial class that read, create and remove Guid-identified items; each first checks
 * a permission flag on the context or session and returns a generic failure result when it is
 * false. The two single-item readers and the set reader open a connection from the context in a
 * using block and wrap what it returns. The creator splits a text input into entries, reshapes
 * each name and passes it to a one-item creation helper, collecting created items and error
 * messages. The remover walks link ids, clearing calendar event sources, recording changes on the
 * session and finishing with one bulk call over all ids.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using WelreLio._xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x;
using WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_;
using WelreLio._xxx_____xx_x_x_xx__x._xxxxxxx______x_xx__x_x;
using WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_;

namespace WelreLio._xxx_____xx_x_x_xx__x
{
    public partial class _xxx_x__xx__xx_x_x__xxxx
    {
        /// <summary>
        /// Returns a nullable date for one id; when the context flag is false it returns the
        /// failure result without opening a connection.
        /// </summary>
        public _x____x___x_xx____x_x_xx<DateTime?> ____xxxxxx_x___x__x__x(__x__x_xxxxxx_x__xx____ context, Guid thoughtId)
        {
            if (!context.____xxxxxx_x__xxx_xx___)
                return _xxx___xxxx__xx_xx_x__x_<_x____x___x_xx____x_x_xx<DateTime?>>._x_xxxxxx____xx___xxxxx_();

            // The using block disposes the connection even though the result is returned from
            // inside it.
            using (var connection = _x______x_xx_x__xxxxx__._xxx__x_xx___xxx__x___(context))
            {
                return _x____x___x_xx____x_x_xx<DateTime?>._x_x_xx__x__xx__x_____xx(connection.__x_xx_____xxxxx_______(thoughtId));
            }
        }

        /// <summary>
        /// Same guard and connection pattern, but the context and the open connection are both
        /// handed to a helper that builds the result.
        /// </summary>
        public _xxx_x___xxx_xxx___x_ _xx__x_x__xx_x_____xxx(__x__x_xxxxxx_x__xx____ context, Guid thoughtId)
        {
            if (!context.____xxxxxx_x__xxx_xx___)
                return _xxx___xxxx__xx_xx_x__x_<_xxx_x___xxx_xxx___x_>._x_xxxxxx____xx___xxxxx_();

            using (var connection = _x______x_xx_x__xxxxx__._xxx__x_xx___xxx__x___(context))
            {
                return _x_x_xx_xx__xxx_xx__x__x(context, connection, thoughtId);
            }
        }

        /// <summary>
        /// Example with allowMultiple true: "a|x;b" gives the entries "a|x" and "b", which produce
        /// name "a" with label "x" and name "b" with no label. With allowMultiple false the whole
        /// string is one entry, is never split on '|', and has a null label. Blank input fails
        /// before the permission check.
        /// </summary>
        public __xxxxx_xxx_xxx_x___x__ _xxxxx___xx_x_x_xx__xx_(__xx_____x_xxx_xxxx_x___ session, string names, _xx_xxx_xx______xx___xx thoughtType, _xx_x_xx_x_xxx__x______x relationType, Guid? parentThoughtId, Guid? relatedThoughtId, bool normalize, bool allowMultiple)
        {
            if (string.IsNullOrWhiteSpace(names))
                return _xxx___xxxx__xx_xx_x__x_<__xxxxx_xxx_xxx_x___x__>.__x____x__x__xx__xx_xxx_(___xxx___x_x_xxx_xx_xxxx.__x_x_x__xx_x_xx___x, _xxxxx__xxxxxxx_xx____xx.GetText(__xx_x_x_x_xx__xxx__xxx_("", "ÎZÆnò\u0002vÇ"), 0, false));
            if (!session.__xxxx___x___x_x_x__xxx_.__x______xx_x___xx_xx__)
                return _xxx___xxxx__xx_xx_x__x_<__xxxxx_xxx_xxx_x___x__>._x_xxxxxx____xx___xxxxx_();

            var created = new List<_x__x_xx____xx_xxxxx_>();
            var errors = new List<string>();
            string[] entries;
            // Split keeps empty pieces such as the one after a trailing ';', and the whitespace
            // check below skips them.
            if (allowMultiple)
                entries = names.Split(';');
            else
                entries = new[] { names };
            foreach (string entry in entries)
            {
                if (!string.IsNullOrWhiteSpace(entry))
                {
                    string[] parts;
                    if (allowMultiple)
                        parts = entry.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                    else
                        parts = new[] { entry };
                    string name;
                    string label;
                    // Only the first two parts are used, so "a|b|c" gives name "a" and label "b",
                    // and "c" is dropped.
                    if (parts.Length > 1)
                    {
                        name = parts[0].Trim();
                        label = parts[1].Trim();
                    }
                    else
                    {
                        // With a single part the name comes from the whole trimmed entry rather
                        // than from parts[0].
                        name = entry.Trim();
                        label = null;
                    }
                    // A name that is empty after trimming is skipped without adding any error.
                    if (name.Length != 0)
                    {
                        // A name starting with this marker loses its first character, is trimmed
                        // and, when normalize is set, normalized; then a prefix from the string
                        // helper is put in front. Any other name is normalized only when normalize
                        // is set.
                        if (name.StartsWith(__xx_x_x_x_xx__xxx__xxx_("É", "ÈÒë^c\u0001Ãx")))
                            name = __xx_x_x_x_xx__xxx__xxx_("&", "¡\u000Bãy\u0011\u001D»M?aÎ") + (normalize ? __xx___xx_xxxxxx_xx_.____x_x_xxxx__x___x___x(name.Substring(1).Trim()) : name.Substring(1).Trim());
                        else
                            name = normalize ? __xx___xx_xxxxxx_xx_.____x_x_xxxx__x___x___x(name) : name;
                        _xxx_x___xxx_xxx___x_ result;
                        // Only with a non-empty parent id can the name be joined to the parent's
                        // name. A leading marker is replaced by the parent name plus a separator,
                        // and a trailing marker by a separator plus the parent name. Each branch
                        // fetches the parent again through the lookup helper.
                        if (parentThoughtId.HasValue && parentThoughtId.Value != Guid.Empty)
                        {
                            if (name.StartsWith(__xx_x_x_x_xx__xxx__xxx_("Ü", "\u0089\u0006÷i6")))
                                name = _xx__x_x__xx_x_____xxx(session.__xxxx___x___x_x_x__xxx_, parentThoughtId.Value).Thought.____x_xxxxxx_x__x_xx_xxx + __xx_x_x_x_xx__xxx__xxx_("0\u0003", "B@>[\u0006TD¤\u0081") + name.Substring(1).Trim();
                            else if (name.EndsWith(__xx_x_x_x_xx__xxx__xxx_("¾", "ï5\"K!óÁÏ")))
                            {
                                _x__x_xx____xx_xxxxx_ parent = _xx__x_x__xx_x_____xxx(session.__xxxx___x___x_x_x__xxx_, parentThoughtId.Value).Thought;
                                name = name.Substring(0, name.Length - 1).Trim() + __xx_x_x_x_xx__xxx__xxx_("\u0012e", "") + parent.____x_xxxxxx_x__x_xx_xxx;
                            }
                        }
                        // This final pass runs on every name, whatever the normalize flag.
                        name = __xx___xx_xxxxxx_xx_._x_x_x_xxxx____x__x___x(name);
                        // Each entry is created on its own, so one failure does not stop the
                        // others.
                        result = ___x_x_____x________x_x(session, name, label, thoughtType, relationType, parentThoughtId, relatedThoughtId);
                        if (result._xxx___x_x__x_x__x_x__x_())
                            created.Add(result.Thought);
                        else
                            errors.AddRange(result.Errors);
                    }
                }
            }
            // If at least one item was created, the result holds only those items and the errors
            // from failed entries are dropped. Example: two entries with one failing returns
            // success with one item. Errors are returned only when nothing was created.
            if (created.Count != 0)
                return __xxxxx_xxx_xxx_x___x__.__x__xx_x______x_x__x(created);
            return _xxx___xxxx__xx_xx_x__x_<__xxxxx_xxx_xxx_x___x__>.__x____x__x__xx__xx_xxx_(errors);
        }

        /// <summary>
        /// After the permission check it delegates to the general helper with false and null for
        /// every remaining option.
        /// </summary>
        public _xx______x_xx_x_xx_xxxxx __xx____xx_xx_xxx_xx__x_(__xx_____x_xxx_xxxx_x___ session, Guid thoughtId, List<Guid> relatedIds, _xx_xxx_xx______xx___xx thoughtType)
        {
            if (!session.__xxxx___x___x_x_x__xxx_.__x______xx_x___xx_xx__)
                return _xxx___xxxx__xx_xx_x__x_<_xx______x_xx_x_xx_xxxxx>._x_xxxxxx____xx___xxxxx_();
            return _x__x___x__xx____x_x_x_x(session, thoughtId, relatedIds, thoughtType, false, null, null, null, null, null);
        }

        public _x_x______x___xx_xxx__xx _xx__x__x__x_xxxxx___x(__xx_____x_xxx_xxxx_x___ session, List<Guid> linkIds)
        {
            __x__x_xxxxxx_x__xx____ context = session.__xxxx___x___x_x_x__xxx_;
            // This method reads the flag from the session's context, which is the same flag the
            // create method checks.
            if (!context.__x______xx_x___xx_xx__)
                return _xxx___xxxx__xx_xx_x__x_<_x_x______x___xx_xxx__xx>._x_xxxxxx____xx___xxxxx_();

            // An empty list succeeds immediately, without the session call or the bulk call below.
            if (linkIds.Count() == 0)
                return _x_x______x___xx_xxx__xx._xxxxx____xxxx_x____x_(null);

            try
            {

                // One session call before the loop, with a text chosen by whether one or several
                // ids were given.
                if (linkIds.Count == 1)
                    session.__xx___xx_x__x_x_xx_x(__xx_x_x_x_xx__xxx__xxx_("", "À_ü\u0005\u00914í}Í"), Array.Empty<string>());
                else
                    session.__xx___xx_x__x_x_xx_x(__xx_x_x_x_xx__xxx__xxx_("", "\u0007s\u0015,óJ0^"), Array.Empty<string>());
                foreach (Guid linkId in linkIds)
                {
                    // Ids for which the store check returns true are skipped without error, but
                    // they are still part of the bulk call after the loop.
                    if (session._xx_xx__x_xxxxx__xx_x.__x__x_x___xx_xx___xxx<_xx___xx___xx___x__x__xx>(linkId))
                        continue;
                    _xx___xx___xx___x__x__xx thought = session._xx_xx__x_xxxxx__xx_x._x__xxx____xxx_______xx<_xx___xx___xx___x__x__xx>(linkId);
                    // A missing link stops the method with an error naming the id. Links handled
                    // earlier in the loop are not reverted here.
                    if (thought == null)
                        return _xxx___xxxx__xx_xx_x__x_<_x_x______x___xx_xxx__xx>.__x____x__x__xx__xx_xxx_(new[] { (__xx_x_x_x_xx__xxx__xxx_(":\u0014êà²÷ÏÓ\u008EÓÓ¶¤µøåÆ", "") + linkId.ToString()) });

                    // Each tag of the link goes to a helper with true, and the first failing tag
                    // aborts the method with that helper's errors.
                    foreach (___x_xx__x_x__xxx_x__x_x thoughtTag in session._xx_xx__x_xxxxx__xx_x._xx__x_xxx____x_x_x__xx(thought.Id))
                    {
                        _x_xx_xxxxxxx__x__xx_xxx tagResult = __xxx__xxxx_xx__xxx_x__(session, thoughtTag.Id, true);
                        if (!tagResult._xxx___x_x__x_x__x_x__x_())
                            return _xxx___xxxx__xx_xx_x__x_<_x_x______x___xx_xxx__xx>.__x____x__x__xx__xx_xxx_(tagResult.Errors);
                    }
                    // Each calendar event found for the link has its source id cleared and its
                    // source type reset before being passed to the update helper.
                    foreach (____xxxx______x_____xx__ calendarEvent in __x________xxx_xx_xxxx_(session.__xxxx___x___x_x_x__xxx_, thought.Id, false).CalendarEvents)
                    {
                        calendarEvent.SourceId = null;
                        calendarEvent.SourceType = ____xxxx______x_____xx__.______x_xx___x_xx_x__._____x_xx___xx_xx_xxx__;
                        _xx_xx_x_xx_x__x___xxx__(session, calendarEvent.Id, _xx_x_xx___x__xxxxxxxx_x._xx____xxxx___xx, null);
                    }
                    // Order per link: a helper call on the id, removal from the store, a Deleted
                    // record carrying the link's name, then conversion and a store call with the
                    // converted object.
                    __xxxx__xx__xxxx_xxxxx_x.____xxxx__xx_xxxx___(session.__xxxx___x___x_x_x__xxx_, thought.Id);
                    session._xx_xx__x_xxxxx__xx_x.__x__x_____x_x___x_xxx_(thought);
                    _xxx__xxxxxx_xx_x___x_x(session, thought, _x____x_xxx_x_x_______._xx__x_x_x__x_xx____x__x.Deleted, thought.Name, null);
                    __x_xxx__xxx_x_x___ converted = __x_xxx__xxx_x_x___._x___x___x_xxx_x_x__x__(thought);
                    session._xx_xx__x_xxxxx__xx_x.__xx__xxx_x_x_x_x_x___(converted);

                    // Both endpoints, A and B, are passed to the same registry call.
                    session.____xx__xx_xx__x_xxx__x_.__x_x_x_x___xxx_xx_xxxx_._x____x____xxxx_x_____xx(_xxxx_xxxx_xx___xx_xx_xx.___xxx___x_x____xxx_x_xx._____xxx__x__x__xxx_xx__(thought.ThoughtIdA));
                    session.____xx__xx_xx__x_xxx__x_.__x_x_x_x___xxx_xx_xxxx_._x____x____xxxx_x_____xx(_xxxx_xxxx_xx___xx_xx_xx.___xxx___x_x____xxx_x_xx._____xxx__x__x__xxx_xx__(thought.ThoughtIdB));

                    // The converted object and the original link get mirrored registrations:
                    // Delete and Insert in the first call, then Insert and Delete in the second.
                    session.____xx__xx_xx__x_xxx__x_._x_x___x_xxx__x___x__x_x(converted, __x__xxx_x___xxx_x_xxx.Delete);
                    session.____xx__xx_xx__x_xxx__x_._x_x___x_xxx__x___x__x_x(thought, __x__xxx_x___xxx_x_xxx.Insert);
                    session.____xx__xx_xx__x_xxx__x_.__xx_x__x__xxx_xxxxxxx(converted, __x__xxx_x___xxx_x_xxx.Insert);
                    session.____xx__xx_xx__x_xxx__x_.__xx_x__x__xxx_xxxxxxx(thought, __x__xxx_x___xxx_x_xxx.Delete);

                    // For these two meanings, endpoint B has its TypeId cleared between two Update
                    // registrations, and a SetType record naming endpoint A is written.
                    if (thought.Meaning == __xxx__x______xxx_x_._xxxxx___xx__xx__x_x_ || thought.Meaning == __xxx__x______xxx_x_._x_x__xxx_xx____x__x__)
                    {
                        _x__x_xx____xx_xxxxx_ target = session._xx_xx__x_xxxxx__xx_x._x__xxx____xxx_______xx<_x__x_xx____xx_xxxxx_>(thought.ThoughtIdB);
                        _x__x_xx____xx_xxxxx_ source = session._xx_xx__x_xxxxx__xx_x._x__xxx____xxx_______xx<_x__x_xx____xx_xxxxx_>(thought.ThoughtIdA);
                        session.____xx__xx_xx__x_xxx__x_._x_x___x_xxx__x___x__x_x(target, __x__xxx_x___xxx_x_xxx.Update);
                        target.TypeId = null;
                        session._xx_xx__x_xxxxx__xx_x._xxx__xxx__x__xxxx_x__x_(target, true, false);
                        _xxx__xxxxxx_xx_x___x_x(session, target, _x____x_xxx_x_x_______._xx__x_x_x__x_xx____x__x.SetType, source.Name, null);
                        session.____xx__xx_xx__x_xxx__x_.__xx_x__x__xxx_xxxxxxx(target, __x__xxx_x___xxx_x_xxx.Update);
                    }
                    // The second meaning tested above also reaches this block, so such links get
                    // both sets of calls.
                    if (thought.Meaning == __xxx__x______xxx_x_._x_x__xxx_xx____x__x__)
                    {
                        session._x_x_x________xxxx___x__._x__x__xxx___x__x_xx_xx();
                        session.____xx__xx_xx__x_xxx__x_.__x_x_x_x___xxx_xx_xxxx_._x_x_xx_____xxx_x___x_();
                    }
                    if (thought.Meaning == __xxx__x______xxx_x_.__x_xxx___x___xx___xxxx)
                    {
                        session._x_x_x________xxxx___x__.___xx__xx_x_x___x_x_xx();
                        session.____xx__xx_xx__x_xxx__x_.__x_x_x_x___xxx_xx_xxxx_.__xxxxxx__xxxxxxx__x__();
                    }
                    // Both endpoint ids are passed to the session after every link, whatever its
                    // meaning.
                    session._x_x_x________xxxx___x__.___x_xx_xx_x_xx_xx(new[] { thought.ThoughtIdA, thought.ThoughtIdB });
                }
                // After the loop all ids, including the skipped ones, go to one bulk call.
                session._x_x_x________xxxx___x__.__x_________xx_x_xx__xx(linkIds.ToArray());
                return _x_x______x___xx_xxx__xx._xxxxx____xxxx_x____x_(null);
            }
            catch (Exception ex)
            {
                // Any exception is logged with code 765 and falls through to a failure with a null
                // error list, and work already done in the loop stays in place.
                _xx_xx_xxx__xx__xx_xx__x._x_xxx_xx__x__x____x___x(____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(ex.ToString(), Array.Empty<object>()), 765);
            }
            return _xxx___xxxx__xx_xx_x__x_<_x_x______x___xx_xxx__xx>.__x____x__x__xx__xx_xxx_((List<string>)null);
        }

        /// <summary>
        /// Loads the items for the set of ids, passing the flag through to the connection query.
        /// </summary>
        public __xxxxx_xxx_xxx_x___x__ _____x_x___x__x_x__xxx_x(__x__x_xxxxxx_x__xx____ context, HashSet<Guid> thoughtIds, bool flag)
        {
            if (!context.____xxxxxx_x__xxx_xx___)
                return _xxx___xxxx__xx_xx_x__x_<__xxxxx_xxx_xxx_x___x__>._x_xxxxxx____xx___xxxxx_();

            using (var connection = _x______x_xx_x__xxxxx__._xxx__x_xx___xxx__x___(context))
            {
                try
                {
                    List<_x__x_xx____xx_xxxxx_> thoughts = connection.___xxxx_xxx_x_x____xx_(thoughtIds, flag);
                    // For the PublicReader role, items with ACType 1 are removed before the list
                    // is returned.
                    if (context._xx____xx_x_x__xxxxxx_x == __xxxxx_xx__xxx_x_x___.PublicReader)
                        thoughts.RemoveAll((_x__x_xx____xx_xxxxx_ item) => item.ACType == 1);
                    return __xxxxx_xxx_xxx_x___x__.__x__xx_x______x_x__x(thoughts);
                }
                catch (Exception ex)
                {
                    // The exception is logged with code 787.
                    _xx_xx_xxx__xx__xx_xx__x._x_xxx_xx__x__x____x___x(____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(__xx_x_x_x_xx__xxx__xxx_("å\u0095Ñ", ""), new object[] { ex }), 787);
                    // With a debugger attached the exception is rethrown with its stack trace
                    // kept; otherwise the caller gets a failure with a null error list.
                    if (Debugger.IsAttached)
                        throw;
                    return _xxx___xxxx__xx_xx_x__x_<__xxxxx_xxx_xxx_x___x__>.__x____x__x__xx__xx_xxx_((List<string>)null);
                }
            }
        }
    }
}
