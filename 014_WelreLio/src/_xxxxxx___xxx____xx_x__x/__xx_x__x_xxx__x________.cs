/*
 * Exposes partial-class entry points that each check a permission or access flag on the caller's
 * brain access or session before doing any work, and return the failure response from ResponseBase
 * when that check fails. The read methods open a context from the brain access inside a using
 * block, run one query, and wrap the value in a response, so each context lives only for that
 * call. The multi-entry creation method parses free text into names and optional labels, may
 * rewrite names against an active thought, and hands each one to a single-creation helper,
 * collecting created thoughts and error messages.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using WelreLio._x_xx_xxx_x_x_;
using WelreLio._xx_x__x_xx__xx_x_x__;
using WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___;
using WelreLio._xxxxxx___xxx____xx_x__x.__x_x__xxx_x__xx_x___;
using WelreLio._xxxxxx___xxx____xx_x__x.__xxxxxx__xx_______x___;
using WelreLio._xxxxxx___xxx____xx_x__x.__xxxxxx__xx______x___;
using WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses;
using WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_;
using WelreLio._xxxxxx___xxx____xx_x__x.Data.Dao;

namespace WelreLio._xxxxxx___xxx____xx_x__x
{
    public partial class __xx_x__x_xxx__x________
    {
        /// <summary>
        /// Runs synchronously and wraps its outcome in an already completed Task. The permission
        /// check runs before any context is opened, and a query exception is logged and turned into
        /// an error response instead of propagating to the caller.
        /// </summary>
        public Task<___xxx_xx_x__xxx_____x_> _x___x__x____x____x_x__x(
            ___x_xx_xx__x__x_x_xxx_ brainAccess,
            Guid userId,
            __xx___xxxx__xx__xxxxxx._____x__x__x_xx__x___x_x options,
            string filterText)
        {
            if (!_x____x_xxx__xxx__x___x(brainAccess, userId, options))
            {
                return Task.FromResult(ResponseBase<___xxx_xx_x__xxx_____x_>._x__________x_x__xxx_x());
            }

            var result = new List<__xx___xxxx__xx__xxxxxx>();
            try
            {
                // The context is disposed when this block ends, including when the query throws,
                // so it is already closed by the time the catch branch logs.
                using (var context = __xxx___xx_xxx_xx__x._xx__x____x___xxx__x_x__(brainAccess))
                {
                    result = context.______xxxxxxx_xx_x_xxxx_(userId, filterText);
                }
            }
            catch (Exception ex)
            {
                // The log message is the string returned by the two-argument helper followed by
                // the full exception text.
                _xx__x_xxx__x__x___x__xx.__xx__x_xxxxx_x_xxx__x_(
                    __xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(
                        _xx___xxx_xxx_x_x_xx_(@"N·ÖÓúÖđÆ", "若牠れ羆纋偀荬")
                        + $@"{ex}"),
                    538);

                return Task.FromResult(ResponseBase<___xxx_xx_x__xxx_____x_>.CreateError(
                        new List<string> { ex.Data.ToString() }));

            }
            return Task.FromResult(___xxx_xx_x__xxx_____x_.
                    ___xx___x_xx__xxxx_xxxxx(result));
        }

        /// <summary>
        /// A null string from the context becomes an error response with a fixed code rather than a
        /// success holding null.
        /// </summary>
        public _____xx_xxx__x__x_xx_x<string> _xx_x___x__xx_____x_xx(
            ___x_xx_xx__x__x_x_xxx_ brainAccess,
            Guid thoughtId,
            DateTime dateTime)
        {
            if (!brainAccess.__x__xx_______xxx_x_xxxx)
            {
                return ResponseBase<_____xx_xxx__x__x_xx_x<string>>._x__________x_x__xxx_x();
            }

            using (var context = __xxx___xx_xxx_xx__x._xx__x____x___xxx__x_x__(brainAccess))
            {
                string value = context._x_xx__xx_x__x__x_x_x__(thoughtId, dateTime);
                if (value != null)
                {
                    return _____xx_xxx__x__x_xx_x<string>._xx__x__x_____xx_xx__xx_(value);
                }
                return ResponseBase<_____xx_xxx__x__x_xx_x<string>>.CreateError(
                    ___x_x__x_x_xxxxxx_xx_x_._xxxx___x___x__x_xx__xxx,
                    _xx___xxx_xxx_x_x_xx_("8\u0012ð«ôöÕÉÊ", ""));
            }
        }

        /// <summary>
        /// Unlike the string lookup, a null DateTime from the context is still wrapped as a
        /// success, so callers must inspect the value to detect a missing date.
        /// </summary>
        public _____xx_xxx__x__x_xx_x<DateTime?> __xxxx___x___xxxx_x_x_x(
    ___x_xx_xx__x__x_x_xxx_ brainAccess,
    Guid thoughtId)
        {
            if (!brainAccess.__x__xx_______xxx_x_xxxx)
            {
                return ResponseBase<_____xx_xxx__x__x_xx_x<DateTime?>>._x__________x_x__xxx_x();
            }

            using (var context = __xxx___xx_xxx_xx__x._xx__x____x___xxx__x_x__(brainAccess))
            {
                var user = context._x__xx___xx_____x_x_xx_(thoughtId);
                return _____xx_xxx__x__x_xx_x<DateTime?>._xx__x__x_____xx_xx__xx_(user);
            }
        }

        /// <summary>
        /// The context is disposed as soon as the helper returns, so the helper must finish all its
        /// work with it before returning.
        /// </summary>
        public _x_x____x__xxxxx_xx___x_ __x_____xxxxxxxx__x___x_(___x_xx_xx__x__x_x_xxx_ brainAccess, Guid thoughtId)
        {
            if (!brainAccess.__x__xx_______xxx_x_xxxx)
            {
                return ResponseBase<_x_x____x__xxxxx_xx___x_>._x__________x_x__xxx_x();
            }
            using (var context = __xxx___xx_xxx_xx__x._xx__x____x___xxx__x_x__(brainAccess))
            {
                return _xxx__x___x__x___x__xx_x(brainAccess, context, thoughtId);
            }
        }

        /// <summary>
        /// Input is validated before the session's access flag is checked, so blank input yields
        /// the text error even for a caller without access.
        /// </summary>
        public ___x__xx__x________xx__x _x_x____x___xx_____x__(
            __xxxxxxx_x_x__x___x__xx brainSession,
            string input,
            _xx_x__x__xx__xx____xxx_
            thoughtKind,
            __x_xx__x_xx__xx___x_xx_
            accessType,
            Guid? activeThoughtId,
            Guid? linkedThoughtId,
            bool normalizeNames,
            bool allowMultiple)
        {
            if (string.IsNullOrWhiteSpace(input))
            {
                return ResponseBase<___x__xx__x________xx__x>.
                    CreateError(
                        ___x_x__x_x_xxxxxx_xx_x_._xxxx___x___x__x_xx__xxx,
                        __x____x____x___xxx__x_x.
                                GetText(_xx___xxx_xxx_x_x_xx_("~0;?%p1\u0004\u001C\u000FæàÁ÷ðÁù×Èµ®¼°¸", "\u001D´Ø\u0090"), 0, false));
            }
            if (!brainSession._xxx__x__x_xxx_x_xxxx__x.__xx__x___xx_xxx_xx)
            {
                return ResponseBase<___x__xx__x________xx__x>._x__________x_x__xxx_x();

            }
            var thoughts = new List<_xxxx_____xx____xxx>();

            var errors = new List<string>();

            string[] entries;

            // With allowMultiple, ';' separates entries and empty pieces are kept here but skipped
            // by the loop; otherwise the whole input is one entry, even if it contains ';' or '|'.
            if (allowMultiple)
            {
                entries = input.Split(';', StringSplitOptions.None);
            }
            else
            {
                entries = new string[] { input };
            }

            foreach (var entry in entries)
            {
                if (string.IsNullOrWhiteSpace(entry))
                {
                    continue;
                }

                string[] parts;
                // Within an entry, '|' separates name from label and empty pieces are dropped, so
                // 'Alpha | Beta' gives name 'Alpha' and label 'Beta', while 'Alpha|' gives a
                // single part.
                if (allowMultiple)
                {
                    parts =
                    entry.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                }
                else
                {
                    parts = new string[] { entry };
                }

                string name;
                string label;
                // Only the first two parts are used and any third is ignored. With one part the
                // whole trimmed entry becomes the name, so '|Beta' becomes the name '|Beta' with
                // no label.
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
                // Entries that trim to nothing are skipped without adding an error.
                if (name.Length == 0) continue;

                // When the name starts with this marker, its first character is cut off, the rest
                // is trimmed and optionally normalized, and another helper-produced prefix is put
                // in front; that prefix is never normalized.
                if (name.StartsWith(_xx___xxx_xxx_x_x_xx_("\"", "kËP\u0086\u008Cc")))
                {
                    name = _xx___xxx_xxx_x_x_xx_("*", @"±ĂÍ$") + (normalizeNames ?
                            __xx_x_x_____xxxx____xx_._x_xxxxx_x________x_xx_x
                                (name.
                                    Substring(1).Trim()) : name
                                    .Substring(1).Trim());
                }
                else
                {
                    name = normalizeNames ?
                        __xx_x_x_____xxxx____xx_._x_xxxxx_x________x_xx_x(name) : name;
                }

                _x_x____x__xxxxx_xx___x_ outcome;
                // Rewriting against the active thought only happens for a non-null id that is not
                // Guid.Empty; each rewrite loads that thought again through the single-lookup
                // method, which opens its own context.
                if (activeThoughtId != null && activeThoughtId != Guid.Empty)
                {
                    // A leading marker is replaced by the active thought's text property plus a
                    // separator before the rest, while a trailing marker puts that property after
                    // the rest instead.
                    if (name.StartsWith(_xx___xxx_xxx_x_x_xx_("¼", "¶\u009BEøäÏ~")))
                    {
                        name = __x_____xxxxxxxx__x___x_(brainSession._xxx__x__x_xxx_x_xxxx__x, activeThoughtId.Value).Thought.
                               ___x__xx____xxxxx_xxxx + _xx___xxx_xxx_x_x_xx_("\u0087\u0092", "½É\u00ADv") + name.Substring(1).Trim();
                    }
                    else if (name.EndsWith(_xx___xxx_xxx_x_x_xx_("7", "")))
                    {
                        _xxxx_____xx____xxx activeThought = __x_____xxxxxxxx__x___x_(brainSession._xxx__x__x_xxx_x_xxxx__x, activeThoughtId.Value).Thought;
                        name = name.
                            Substring(0, (name.Length - 1)).Trim() + _xx___xxx_xxx_x_x_xx_("ðÃ", "ÌI»\u000BP\\") + activeThought.___x__xx____xxxxx_xxxx;
                    }
                }

                // This helper runs on every name, whether or not normalizeNames is set or a
                // rewrite happened.
                name = __xx_x_x_____xxxx____xx_.
                            __xxxxxx__xx_xxxx__x__x_(name);

                // Each entry is created on its own, so one failure does not stop later entries.
                outcome =
                        _x_x_x__xx___xx___xxxxxx(brainSession, name,
                    label, thoughtKind, accessType, activeThoughtId, linkedThoughtId);

                if (outcome.
                    Succeeded())
                {
                    thoughts.Add(outcome.Thought);
                }
                else
                {
                    errors.AddRange(outcome.Errors);
                }
            }

            // If at least one thought was created the response is a success holding them, and
            // errors from other entries are dropped. If none was created, including when every
            // entry was blank, the collected errors are returned, and that list can be empty.
            if (thoughts.Count > 0)
            {
                return ___x__xx__x________xx__x.____xxxxx__x_xxxx___xx__(thoughts);
            }

            return ResponseBase<___x__xx__x________xx__x>.
                    CreateError(errors);

        }
        /// <summary>
        /// Checks the session's access flag, then passes every argument unchanged to the helper
        /// that does the work.
        /// </summary>
        public _xx_x_xx_x__xxxxx____ __xx___x__x_____xxxx___(
            __xxxxxxx_x_x__x___x__xx brainSession,
            Guid activeThoughtId,
            List<Guid> baseThoughtIds,
            _xx_x__x__xx__xx____xxx_ thoughtKind)
        {
            if (!brainSession._xxx__x__x_xxx_x_xxxx__x.__xx__x___xx_xxx_xx)
            {
                return ResponseBase<_xx_x_xx_x__xxxxx____>._x__________x_x__xxx_x();
            }
            return _xx_xx___xx_xxx_xx(brainSession, activeThoughtId, baseThoughtIds, thoughtKind);
        }
    }

}
