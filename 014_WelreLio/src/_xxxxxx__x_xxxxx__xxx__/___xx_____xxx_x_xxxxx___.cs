/*
 * Serves thought and attachment lookups and thought creation for a client context. Each public
 * method first checks an access flag on the context, or on the request's context. If the check
 * fails, it returns the generic result helper's early-exit result. Otherwise it opens a disposable
 * connection from the context and hands the work to it. The creation method splits a names string
 * into entries, rewrites each name by marker prefixes and suffixes relative to a parent thought,
 * and creates one thought per entry.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using WelreLio._xxxxxx__x_xxxxx__xxx__._x___x__x_x__xx_____x___;
using WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_;
using WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x;
using WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx;
using WelreLio._x_xxxx___xx_xx_xx_x_;


namespace WelreLio._xxxxxx__x_xxxxx__xxx__
{
    public partial class ___xx_____xxx_x_xxxxx___
    {
        /// <summary>
        /// Access for the brain and kind is checked before any connection is opened. Lookup
        /// exceptions are logged and turned into an error result rather than rethrown, so every
        /// branch returns an already completed task.
        /// </summary>
        public Task<ClientThoughtResult> _xxx___x__xxxx_xx__x_x_(_x_xxx_xxx_x_xx__xx____ context, Guid brainId, ___xx__xxx____x_x_x_xx_.______x___x_x__x__x__x kind, string name)
        {
            if (!_xxx___xx___xxx_x__xxx__(context, brainId, kind))
            {
                return Task.FromResult(__x_______xxx___xx_xxx_<ClientThoughtResult>._x___xxxxxx_xxx_xxxxx__x());
            }

            List<___xx__xxx____x_x_x_xx_> matches = new();
            try
            {
                using _x__xxx____xxxx_____x_ connection = ____xx_xx___x_xx_xxxxxx_.__xxxx_x__x___x_____xx__(context);
                matches = connection.___x_x___x__x_x_xxxxx_(brainId, name);
            }
            catch (Exception ex)
            {
                ___x___x____xxxxxx__x__x.___xx_____xx__xx_x_xx_x_(__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(__x___xx____x___xx_xxx_x("", "m\u00168\u0018Y") + $"{ex}", Array.Empty<object>()), 538);
                return Task.FromResult(__x_______xxx___xx_xxx_<ClientThoughtResult>.__x_xxx_x_______x_x_x_xx(new List<string>() { ex.Data.ToString() }));
            }
            return Task.FromResult(ClientThoughtResult.FromAttachments(matches));
        }

        /// <summary>
        /// Succeeds only when the connection yields a non-null payload for the thought and date. A
        /// null payload becomes an error result built from the code and message below.
        /// </summary>
        public ClientValueResult<string> _x__xxxxxxx__x___xxx___x(_x_xxx_xxx_x_xx__xx____ context, Guid thoughtId, DateTime date)
        {
            if (!context.___x_xx_xxxxx_xxxx_xx___)
            {
                return __x_______xxx___xx_xxx_<ClientValueResult<string>>._x___xxxxxx_xxx_xxxxx__x();
            }
            using _x__xxx____xxxx_____x_ connection = ____xx_xx___x_xx_xxxxxx_.__xxxx_x__x___x_____xx__(context);

            var payload = connection._x____xxx______x__xx____(thoughtId, date);

            return payload is not null
                ? ClientValueResult<string>.Success(payload)
                : __x_______xxx___xx_xxx_<ClientValueResult<string>>.__x_xxx_x_______x_x_x_xx(__xxxx_xxx_x_xx_xxx_x.__xxx___x__xxxxx_x_xx__, __x___xx____x___xx_xxx_x("D~l?@BAU&", ""));
        }

        /// <summary>
        /// Unlike the payload lookup, a null date is still wrapped as a success, so callers must
        /// read a null value as no date rather than as a failure.
        /// </summary>
        public ClientValueResult<DateTime?> _xxxxx___x_______xxxx_x_(_x_xxx_xxx_x_xx__xx____ context, Guid thoughtId)
        {
            if (!context.___x_xx_xxxxx_xxxx_xx___)
            {
                return __x_______xxx___xx_xxx_<ClientValueResult<DateTime?>>._x___xxxxxx_xxx_xxxxx__x();
            }
            using _x__xxx____xxxx_____x_ connection = ____xx_xx___x_xx_xxxxxx_.__xxxx_x__x___x_____xx__(context);
            return ClientValueResult<DateTime?>.Success(connection._xxxx_xxx_xx___xx_____x(thoughtId));
        }

        /// <summary>
        /// Delegates to the private overload that takes an already open connection. The connection
        /// opened here is disposed when this method returns.
        /// </summary>
        public ThoughtRecord ___xxx__x______xx_xx_xxx(_x_xxx_xxx_x_xx__xx____ context, Guid thoughtId)
        {
            if (!context.___x_xx_xxxxx_xxxx_xx___)
            {
                return __x_______xxx___xx_xxx_<ThoughtRecord>._x___xxxxxx_xxx_xxxxx__x();
            }
            using _x__xxx____xxxx_____x_ connection = ____xx_xx___x_xx_xxxxxx_.__xxxx_x__x___x_____xx__(context);
            return _x__x___x__xxx___x__(context, connection, thoughtId);
        }

        public _xx__x__x_xxx_xxxxx_ _xx__x___x_xx___x_x__(_xx_xxxx___xx_x_xxxxxx_x request, string names, ____xx_xxxxx__x__xx_.___xxx__x___x_xx__xxxxx kind, ____xx_xxxxx__x__xx_.___xxxxxx__xx_x_xx_x___ accessType, Guid? parentId, Guid? relatedId, bool transformNames, bool allowMultiple)
        {
            new _xx__x__x_xxx_xxxxx_();

            // Blank input is rejected before the access check, so it yields an error result even
            // for a context without access.
            if (string.IsNullOrWhiteSpace(names))
            {
                return __x_______xxx___xx_xxx_<_xx__x__x_xxx_xxxxx_>.__x_xxx_x_______x_x_x_xx(__xxxx_xxx_x_xx_xxx_x.__xxx___x__xxxxx_x_xx__, _x___x_xx____xxx_x_xxx__.GetText(__x___xx____x___xx_xxx_x("", "\nH\u007F\u0084\r¨"), 0, false));
            }
            if (!request._________xxx_x__x_xx__xx.___x_x___xx__xx__xxxx_)
            {
                return __x_______xxx___xx_xxx_<_xx__x__x_xxx_xxxxx_>._x___xxxxxx_xxx_xxxxx__x();
            }

            List<__x___x_x_xxx_x_xx_x> thoughts = new();

            List<string> errors = new();
            string[] entries;
            // With allowMultiple, entries are separated by ';' and each may carry a label after
            // '|'; for example "a|x;b" gives name "a" with label "x", then "b" with no label.
            // Otherwise the whole string is one entry and any '|' stays in the name.
            if (allowMultiple)
            {
                entries = names.Split(';');
            }
            else
            {
                entries = new[] { names };
            }

            foreach (string entry in entries)
            {
                if (!string.IsNullOrWhiteSpace(entry))
                {
                    string[] parts = allowMultiple ? entry.Split('|', StringSplitOptions.RemoveEmptyEntries) : new[] { entry };
                    string name, label;

                    // With a single part, the name comes from the whole trimmed entry, not from
                    // parts[0]. For example, "|b" splits into just "b" because empty entries are
                    // removed, so the name becomes "|b".
                    if (parts.Length > 1)
                    {
                        name = parts[0].Trim();
                        label = parts[1].Trim();
                    }
                    else
                    {
                        name = entry.Trim();
                        label = null;
                    }

                    // Names that trim to empty are skipped silently and add neither a thought nor
                    // an error.
                    if (name.Length != 0)
                    {
                        // The leading marker is removed and a fixed prefix is put in its place.
                        // Only the remainder goes through the transform, so the prefix is never
                        // transformed.
                        if (name.StartsWith(__x___xx____x___xx_xxx_x("«", "\u009Fí%ÔQ")))
                        {
                            name = __x___xx____x___xx_xxx_x("¶", "Ý\u0082Cö®ð55(e") + (transformNames
                                ? _x_x__xx_xx_____xxx___x_.___xxx_xx_xx___x_x_____x(name.Substring(startIndex: 1).Trim())
                                : name[1..].Trim());
                        }
                        else
                        {
                            name = transformNames ? _x_x__xx_xx_____xxx___x_.___xxx_xx_xx___x_x_____x(name) : name;
                        }

                        // Parent-relative rewriting applies only to a non-empty parent id. Each
                        // branch loads the parent through the thought lookup above, which opens
                        // its own connection.
                        if (parentId.HasValue && parentId.Value != Guid.Empty)
                        {
                            if (name.StartsWith(__x___xx____x___xx_xxx_x("Ï", "v\u0017\u0015AÕCH¶")))
                            {
                                // A leading marker is replaced by the parent's
                                // ___xx_x__xxxxxx_xxxxxxx value followed by a separator and the
                                // trimmed rest of the name.
                                name = ___xxx__x______xx_xx_xxx(request._________xxx_x__x_xx__xx, parentId.Value).Thought.___xx_x__xxxxxx_xxxxxxx + __x___xx____x___xx_xxx_x("cv", "\u0096'2_j") + name.Substring(startIndex: 1).Trim();
                            }
                            else if (name.EndsWith(__x___xx____x___xx_xxx_x("\u0093", "\u0087\u0082íÇJ")))
                            {
                                __x___x_x_xxx_x_xx_x parent = ___xxx__x______xx_xx_xxx(request._________xxx_x__x_xx__xx, parentId.Value).Thought;
                                // A trailing marker is dropped with name[..^1], and the parent's
                                // value is appended after a separator, mirroring the prefix case.
                                name = name[..^1].Trim() + __x___xx____x___xx_xxx_x("\u0082\u0095", "$°\u0011È:=p\u001C¢7") + parent.___xx_x__xxxxxx_xxxxxxx;
                            }
                        }

                        // This normalization runs after all marker rewrites, so its output is the
                        // name actually passed to creation.
                        name = _x_x__xx_xx_____xxx___x_._xxxx_x_xxxx___x__x____x(name);

                        var result = __x____xxx__xx___x_xx__(request, name, label, kind, accessType, parentId, relatedId);

                        // A failed entry does not stop the loop, and later entries are still
                        // processed.
                        if (result.__x_xxxx_xx_xx_x___xx__x())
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

            // One successful entry makes the whole call succeed, and the collected errors are then
            // dropped. Errors are returned only when nothing was created, and that list is empty
            // if every entry was blank.
            if (thoughts.Count != 0)
            {
                return _xx__x__x_xxx_xxxxx_._xxxxx__xxxxxx_xx_____xx(thoughts);
            }
            return __x_______xxx___xx_xxx_<_xx__x__x_xxx_xxxxx_>.__x_xxx_x_______x_x_x_xx(errors);
        }

        /// <summary>
        /// This method only gates access on the request's context, then calls the shared linking
        /// routine with false as its final argument.
        /// </summary>
        public _x_xxx_x__x____x___xxx _xx_x____x_xxx_xx__x__xx(_xx_xxxx___xx_x_xxxxxx_x request, Guid thoughtId, List<Guid> linkedIds, ____xx_xxxxx__x__xx_.___xxx__x___x_xx__xxxxx kind)
        {
            if (!request._________xxx_x__x_xx__xx.___x_x___xx__xx__xxxx_)
            {
                return __x_______xxx___xx_xxx_<_x_xxx_x__x____x___xxx>._x___xxxxxx_xxx_xxxxx__x();
            }
            return _xx_x_x_x__x__xxx_xx__x_(request, thoughtId, linkedIds, kind, false);
        }

    }
}
