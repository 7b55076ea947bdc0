/*
 * Provides thought operations that share one pattern: check a permission flag on the context or
 * scope, return the shared no-permission result if it fails, and otherwise open a connection from
 * the context through a factory. Each method does its query on that connection and wraps the
 * outcome in a result type that holds either a value or error strings. Connections are opened per
 * call and disposed by using statements, so no connection state is shared between methods. The
 * creation method parses free text into several names, may rewrite each relative to a parent
 * thought, and creates them one at a time.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x;
using WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x;
using WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx;

namespace WelreLio._x_xx__xx_____xxx___x__x
{
    public partial class ____xxxxx_xx_xx___x_x_x_
    {
        /// <summary>
        /// Access is decided by a helper from the context, brain id and access type, not by the
        /// context flag the other methods use. All work runs synchronously, and each outcome is
        /// returned as an already-completed task.
        /// </summary>
        public Task<_x___x__xx___xx__x_xxxx_> ___x_xxx_xxxx_xxxxx_xxx_(
            ________x__xxx_x____x_ context,
            Guid brainId,
            __x___x_xxxx_xx_xx____x_._____x__xx___x_x_x___x accessType,
            string query)
        {
            if (!_xxx__x___xxx_x_x__xxx(context, brainId, accessType))
            {
                return Task.FromResult<_x___x__xx___xx__x_xxxx_>(__x_xx_x_xxx__xx_x_xx_xx<_x___x__xx___xx__x_xxxx_>._xxx_xx__xxxxxx_x_x___xx());
            }
            List<__x___x_xxxx_xx_xx____x_> thoughts = new List<__x___x_xxxx_xx_xx____x_>();
            try
            {
                using __xxx_xx________xx_xxx__._x____xxxx___x_xx_x_xxx connection = __xx___x_____xxx___x__._x__x_xxx_xx_xx___x_xxx(context);
                // Any exception from opening the connection or running the query is caught below,
                // so callers see a failure result rather than a thrown exception.
                thoughts = connection.__x_x_x_xxx_xx_x_x_(brainId, query);
            }
            catch (Exception ex)
            {
                // The log text is a fixed prefix joined with the exception's full string form, and
                // 538 is passed as the second argument. Only the exception message goes into the
                // returned failure.
                _xx_x_xxx_xxxx__x_x__xx.__x__xx_xx_xx__x__xxx__(_xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(string.Concat(__x_____x__xx_x__xx_xx("bIG{5<.55\t\u000E\u001C\róÅ÷ÛýÎÏ\u0091ÝÇ¥¨¤¯\u008B\u0086\u009EÍÞ", "øU«+3×\u0095\u000E"), $"{ex}"), Array.Empty<object>()), 538);
                return Task.FromResult<_x___x__xx___xx__x_xxxx_>(__x_xx_x_xxx__xx_x_xx_xx<_x___x__xx___xx__x_xxxx_>._x__x______xxxxx_xx__x__(new List<string>() { ex.Message }));
            }
            return Task.FromResult<_x___x__xx___xx__x_xxxx_>(_x___x__xx___xx__x_xxxx_.__xx_x_x_x___xx__x_____x(thoughts));
        }

        /// <summary>
        /// Looks up a string value for one thought at a given timestamp.
        /// </summary>
        public __x_xxx___x_x_xxxxx__xx<string> ______x__xx___xx___x_xxx(________x__xxx_x____x_ context, Guid thoughtId, DateTime timestamp)
        {
            if (!context.____x__xxxxxxxx_xx_x_x_)
            {
                return __x_xx_x_xxx__xx_x_xx_xx<__x_xxx___x_x_xxxxx__xx<string>>._xxx_xx__xxxxxx_x_x___xx();
            }
            using __xxx_xx________xx_xxx__._x____xxxx___x_xx_x_xxx connection = __xx___x_____xxx___x__._x__x_xxx_xx_xx___x_xxx(context);
            string value = connection.___x___xxx__xx_x_____(thoughtId, timestamp);
            // A null from the connection is reported as a failure with an error code and a fixed
            // message, not as an empty success.
            if (value != null)
            {
                return __x_xxx___x_x_xxxxx__xx<string>._xx____xx__x__xx______x_(value);
            }
            return __x_xx_x_xxx__xx_x_xx_xx<__x_xxx___x_x_xxxxx__xx<string>>._x__x______xxxxx_xx__x__(_x_____x____xxxx_____x_x._xxx_xx_xx__xxxxxxxx_x_x, __x_____x__xx_x__xx_xx("îÈÚ\u0095Ú¬¿¿¼", ""));
        }

        public __x_xxx___x_x_xxxxx__xx<DateTime?> __xxx_xxxxx__x___x__xxx(________x__xxx_x____x_ context, Guid thoughtId)
        {
            if (!context.____x__xxxxxxxx_xx_x_x_)
            {
                return __x_xx_x_xxx__xx_x_xx_xx<__x_xxx___x_x_xxxxx__xx<DateTime?>>._xxx_xx__xxxxxx_x_x___xx();
            }
            using __xxx_xx________xx_xxx__._x____xxxx___x_xx_x_xxx connection = __xx___x_____xxx___x__._x__x_xxx_xx_xx___x_xxx(context);
            // Unlike the string lookup above, a null date is still wrapped as success, so callers
            // must check the value itself.
            return __x_xxx___x_x_xxxxx__xx<DateTime?>._xx____xx__x__xx______x_(connection._x__x__x__x___x_xx___x(thoughtId));
        }

        public _x__x_xx__xx_xx_xxxx_x_ ___x_x_x__x__x______x___(________x__xxx_x____x_ context, Guid thoughtId)
        {
            if (!context.____x__xxxxxxxx_xx_x_x_)
            {
                return __x_xx_x_xxx__xx_x_xx_xx<_x__x_xx__xx_xx_xxxx_x_>._xxx_xx__xxxxxx_x_x___xx();
            }
            using (__xxx_xx________xx_xxx__._x____xxxx___x_xx_x_xxx connection = __xx___x_____xxx___x__._x__x_xxx_xx_xx___x_xxx(context))
            {
                // The helper gets this connection, so the connection stays open until the helper
                // returns and is disposed afterwards.
                return _xx__xxx___x__xxxxx_xxx_(context, connection, thoughtId);
            }
        }

        /// <summary>
        /// Creates one or more thoughts from text. Empty or whitespace text fails before the
        /// permission check is reached.
        /// </summary>
        public _x____xx_xxx_____xxx__x _xxx_x_x__x_xx_x__xxxxxx(
            __xxxxx__x_xxxx_____x___ scope,
            string text,
            _xx_x__x___x__x_x___x_x kind,
            ___xx___xxx_xxxx__xxxx_x accessType,
            Guid? parentId,
            Guid? brainId,
            bool normalize,
            bool allowMultiple)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return __x_xx_x_xxx__xx_x_xx_xx<_x____xx_xxx_____xxx__x>._x__x______xxxxx_xx__x__(_x_____x____xxxx_____x_x._xxx_xx_xx__xxxxxxxx_x_x, ______x_x__xxxx_x_xx__.GetText(__x_____x__xx_x__xx_xx("»t\u007F{i\u000C}XXK\"$\u001D;\u000C\r=\u0013\u000CñâàüÄ", ""), 0, false));
            }
            if (!scope.__xxx_xx_xxxxxx_xx_x__x_.___xxx___x___x_xxxxx_xx)
            {
                return __x_xx_x_xxx__xx_x_xx_xx<_x____xx_xxx_____xxx__x>._xxx_xx__xxxxxx_x_x___xx();
            }
            List<_xxx_xxx__xxx___xx_x___x> thoughts = new List<_xxx_xxx__xxx___xx_x___x>();
            List<string> errors = new List<string>();
            string[] entries;
            if (allowMultiple)
            {
                // With allowMultiple, ';' separates entries and '|' separates a name from a label.
                // For example, "a|b;c" gives name "a" with label "b", and name "c" with a null
                // label. Parts after the second are ignored.
                entries = text.Split(';');
            }
            else
            {
                entries = new string[] { text };
            }
            foreach (string entry in entries)
            {
                if (!string.IsNullOrWhiteSpace(entry))
                {
                    string[] parts;
                    if (allowMultiple)
                    {
                        parts = entry.Split('|', StringSplitOptions.RemoveEmptyEntries);
                    }
                    else
                    {
                        parts = new string[] { entry };
                    }
                    // When an entry has no label part, the whole trimmed entry becomes the name.
                    string name = parts.Length > 1 ? parts[0].Trim() : entry.Trim();
                    string label = parts.Length > 1 ? parts[1].Trim() : null;
                    // Names that trim to empty are skipped without adding an error.
                    if (name.Length != 0)
                    {
                        // A leading marker character is swapped for a different single character.
                        // Only the rest of the name is trimmed and, if normalize is set,
                        // normalized, so the marker itself is kept out of normalization.
                        if (name.StartsWith(__x_____x__xx_x__xx_xx("ª", "")))
                        {
                            name = __x_____x__xx_x__xx_xx("\u0095", "") + (normalize ? _xx_xx___xx_x__xx_x_xx._xxx_x_____xx__x___x_x(name.Substring(1).Trim()) : name.Substring(1).Trim());
                        }
                        else
                        {
                            name = normalize ? _xx_xx___xx_x__xx_x_xx._xxx_x_____xx__x___x_x(name) : name;
                        }
                        // Parent-relative forms apply only when a non-empty parent id is given. A
                        // leading marker gives the parent's value, a separator, then the rest of
                        // the name. A trailing marker gives the rest, a separator, then the
                        // parent's value.
                        if (parentId.HasValue && parentId.Value != Guid.Empty)
                        {
                            if (name.StartsWith(__x_____x__xx_x__xx_xx("Ø", "")))
                            {
                                // Each lookup goes through the method above and opens its own
                                // connection for every entry that uses a marker.
                                name = ___x_x_x__x__x______x___(scope.__xxx_xx_xxxxxx_xx_x__x_, parentId.Value).Thought.__xxxxx_____x_x_x_x__x_ + __x_____x__xx_x__xx_xx("\u001E\u0019", "ZNT5¦«¢%") + name.Substring(1).Trim();
                            }
                            else if (name.EndsWith(__x_____x__xx_x__xx_xx("µ", "m\u0005CãÈð±\u0001")))
                            {
                                _xxx_xxx__xxx___xx_x___x parent = ___x_x_x__x__x______x___(scope.__xxx_xx_xxxxxx_xx_x__x_, parentId.Value).Thought;
                                name = name.Substring(0, name.Length - 1).Trim() + __x_____x__xx_x__xx_xx("|w", "$5Y\u009Dô") + parent.__xxxxx_____x_x_x_x__x_;
                            }
                        }
                        // This transform runs on every name, whatever the normalize flag is.
                        name = _xx_xx___xx_x__xx_x_xx.__xx__xxxx_____xxxxxxxx(name);
                        // Entries are created independently. One failure does not stop the loop;
                        // its errors are collected instead.
                        _x__x_xx__xx_xx_xxxx_x_ result = ______x_xx_____xxxxx___x(scope, name, label, kind, accessType, parentId, brainId);
                        if (result.___xxx_xxxxx___x_xxx_xxx())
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
            // If at least one thought was created, the whole call succeeds and the collected
            // errors of failed entries are not returned.
            if (thoughts.Count != 0)
            {
                return _x____xx_xxx_____xxx__x._xx_xx____x__x__x____x(thoughts);
            }
            // If no entry was created, the call fails with the collected errors. That list is
            // empty when every entry was skipped.
            return __x_xx_x_xxx__xx_x_xx_xx<_x____xx_xxx_____xxx__x>._x__x______xxxxx_xx__x__(errors);
        }

        public _x___xxx_____xxxxxxx ___x____x_xxxxx_x_x__(
            __xxxxx__x_xxxx_____x___ scope,
            Guid thoughtId,
            List<Guid> thoughtIds,
            _xx_x__x___x__x_x___x_x kind)
        {
            if (!scope.__xxx_xx_xxxxxx_xx_x__x_.___xxx___x___x_xxxxx_xx)
            {
                return __x_xx_x_xxx__xx_x_xx_xx<_x___xxx_____xxxxxxx>._xxx_xx__xxxxxx_x_x___xx();
            }
            // After the permission check, everything is delegated to the wider helper with false
            // and null for all of its remaining optional arguments.
            return __x__x_x___x_x____xxx(scope, thoughtId, thoughtIds, kind, false, null, null, null, null, null);
        }
    }
}
