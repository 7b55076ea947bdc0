/*
 * Partial class whose public methods read, look up and create thought records, each opening its
 * own connection from the caller's credentials through a factory and disposing it with a using
 * block before returning. Every method first runs a guard (a permission check on the credentials
 * or on the credentials inside the format data) and returns a failure-shaped result without
 * touching the connection when it fails. The create method parses one or many entries from a
 * single text and hands each to a creation helper. Along the way it may call the lookup method
 * here to read a parent's name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using WelreLio._xx_xx__xx__xxxxx_x_xx__;
using WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx;
using WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_;
using WelreLio._xx_xx_x___xxx_x_xx__._x_x_xx_xx____x_x_x_xx__;
using WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx;

namespace WelreLio._xx_xx_x___xxx_x_xx__
{
    public partial class __xx_x_x_x_xx_____x__xx
    {
        /// <summary>
        /// Runs synchronously and wraps its outcome in a completed Task. Only the connection query
        /// sits inside the try block, so an exception thrown by the guard is not caught here.
        /// </summary>
        public Task<_x__x___x_xxxx_xxx_xx.__xx____xx__xxxxx_x___xx> ___xxxx_x_x_xxxxxxx(_xxxxxxxxxxxx__xx__xxx_ credentials, Guid brainId,
        WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__x__xx___xx_xx_x_x_____.____x_xxx___xxx_xxx_xx__ thoughtKind, string filter)
        {
            if (!__xx_xxxx__x_x__xxx_xx(credentials, brainId, thoughtKind))
            {
                return Task.FromResult(_x__x___x_xxxx_xxx_xx.__x___xx_x_xx___x___x_x_<_x__x___x_xxxx_xxx_xx.__xx____xx__xxxxx_x___xx>._xx__xx_xxxx__x_xx_xx_());
            }

            // The empty list is only a starting value; a successful query replaces it, and the
            // catch path returns before it is used.
            List<WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__x__xx___xx_xx_x_x_____> thoughts = new List<WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__x__xx___xx_xx_x_x_____>();
            try
            {
                using (var connection = __x___xxx_x_xx_x_x_x_xx_.___x__x__xxxxx_xxx_x_x__(credentials))
                {
                    thoughts = connection.__xxxx_xxxx_xxx____x_x__(brainId, filter);
                }
            }
            catch (Exception ex)
            {
                // Logs the exception's full text (stack trace included) joined to a decoded
                // prefix, while the caller gets only the message.
                ___x_xxxx_x___x_xxxxxxx.__x_xxx______x____xxxxx_(_x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(_xxx____x___xxxx___xx_xx("\\G]qCJ$/;7\u0004\u0006\u001B\u0005?ýÅóôÅ\u0087ËÍß¦º¥±°\u0088×Ô", "") +
                    $"{ex}"));

                return Task.FromResult(_x__x___x_xxxx_xxx_xx.__x___xx_x_xx___x___x_x_<_x__x___x_xxxx_xxx_xx.__xx____xx__xxxxx_x___xx>._x_xxx_x__xx____xx_xxx__
                    (new List<string>() { ex.Message }));
            }

            return Task.FromResult(_x__x___x_xxxx_xxx_xx.__xx____xx__xxxxx_x___xx._x_xx__________xx______(thoughts));
        }


        /// <summary>
        /// Unlike the first method, this has no try block, so exceptions from opening or querying
        /// the connection reach the caller.
        /// </summary>
        public _x__x___x_xxxx_xxx_xx._xx__x_x__x___x____x<string> ___xxxxx__xx__x__xx_xx_x(_xxxxxxxxxxxx__xx__xxx_ credentials, Guid thoughtId, DateTime timestamp)
        {
            if (!credentials._xxxx_xx_xx_xx_xxxxx)
            {
                return _x__x___x_xxxx_xxx_xx.__x___xx_x_xx___x___x_x_<_x__x___x_xxxx_xxx_xx._xx__x_x__x___x____x<string>>._xx__xx_xxxx__x_xx_xx_();
            }

            using (var connection = __x___xxx_x_xx_x_x_x_xx_.___x__x__xxxxx_xxx_x_x__(credentials))
            {
                string? circleText = connection.___xx_______xxxx_xxx_(thoughtId, timestamp);

                // A null text means nothing matched the id and timestamp, so it becomes a failure
                // carrying an error code and message rather than a success with null.
                if (circleText != null)
                {
                    return _x__x___x_xxxx_xxx_xx._xx__x_x__x___x____x<string>._x_xx__xxx___xx________(circleText);
                }

                return _x__x___x_xxxx_xxx_xx.__x___xx_x_xx___x___x_x_<_x__x___x_xxxx_xxx_xx._xx__x_x__x___x____x<string>>._x_xxx_x__xx____xx_xxx__
                    (WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._x____x_____xxx___xx_x.__x__x_xxx___x_x_xx__x_x, _xxx____x___xxxx___xx_xx("Thoughts.GetCyrcle Error --> Thought ID not found!", ""));
            }
        }

        /// <summary>
        /// Whatever the connection returns, null included, is wrapped as success, so a missing
        /// value shows up as a successful null DateTime.
        /// </summary>
        public _x__x___x_xxxx_xxx_xx._xx__x_x__x___x____x<DateTime?> __xxxxx_xx_x__x____x__(_xxxxxxxxxxxx__xx__xxx_ credentials, Guid thoughtId)
        {
            if (!credentials._xxxx_xx_xx_xx_xxxxx)
            {
                return _x__x___x_xxxx_xxx_xx.__x___xx_x_xx___x___x_x_<_x__x___x_xxxx_xxx_xx._xx__x_x__x___x____x<DateTime?>>._xx__xx_xxxx__x_xx_xx_();
            }

            using (var connection = __x___xxx_x_xx_x_x_x_xx_.___x__x__xxxxx_xxx_x_x__(credentials))
            {
                return _x__x___x_xxxx_xxx_xx._xx__x_x__x___x____x<DateTime?>._x_xx__xxx___xx________(connection.__x___x___x___x__xx___x(thoughtId));
            }
        }

        public _x__x___x_xxxx_xxx_xx._xx__x_xxxx_x_xx_x_xxxxx ___x_____x_xx___x___xxxx(_xxxxxxxxxxxx__xx__xxx_ credentials, Guid thoughtId)
        {
            if (!credentials._xxxx_xx_xx_xx_xxxxx)
            {
                return _x__x___x_xxxx_xxx_xx.__x___xx_x_xx___x___x_x_<_x__x___x_xxxx_xxx_xx._xx__x_xxxx_x_xx_x_xxxxx>._xx__xx_xxxx__x_xx_xx_();
            }

            using (var connection = __x___xxx_x_xx_x_x_x_xx_.___x__x__xxxxx_xxx_x_x__(credentials))
            {
                // The helper gets this open connection, which is disposed as soon as the helper
                // returns, so it must finish all work on it first.
                return ______x_x_xxxxx__xxxxx_(credentials, connection, thoughtId);
            }
        }

        public _x__x___x_xxxx_xxx_xx.___xxx__x_xxxx_xxx_xxxx __x_xx___x_x_x__x_x_xxx_(__x__xxx_x__xxxx___x___x fmtData,
            string thoughtText, WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._x_x_______xxx_xx_____ createSetting, WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._xx_x__xx__xxxx_x_x__xxx thoughtOptions, Guid? parentThoughtId, Guid? linkedThoughtId, bool applyFormatting, bool isMultiple)
        {
            new _x__x___x_xxxx_xxx_xx.___xxx__x_xxxx_xxx_xxxx();
            // Blank text is rejected before the permission check, so even a caller without
            // permission gets this text error.
            if (string.IsNullOrWhiteSpace(thoughtText))
            {
                return WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx.__x___xx_x_xx___x___x_x_<WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx.___xxx__x_xxxx_xxx_xxxx>._x_xxx_x__xx____xx_xxx__(WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._x____x_____xxx___xx_x.__x__x_xxx___x_x_xx__x_x, ___x__xx_x___xxx_x__xxx_.GetText(_xxx____x___xxxx___xx_xx("\u0084º½¹¯Ê¿\u009A\u0096togX|IN`\\12''9\u0007", ""), 0, false));
            }

            if (!fmtData._xx____x__x_xx_x_xx_.__x_x__xxx_____x___x_xx_)
            {
                return WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx.__x___xx_x_xx___x___x_x_<WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx.___xxx__x_xxxx_xxx_xxxx>._xx__xx_xxxx__x_xx_xx_();
            }

            List<WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.______x_x_x_xxxxx_x__x_x> createdThoughts = new List<WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.______x_x_x_xxxxx_x__x_x>();
            List<string> errors = new List<string>();

            string[] entries;
            if (isMultiple)
            {
                // Empty pieces are kept here and dropped by the whitespace check inside the loop.
                // Example: "a|x; ;b" gives "a|x", " " and "b", and " " is skipped.
                entries = thoughtText.Split(';', StringSplitOptions.None);
            }
            else
            {
                entries = new string[] { thoughtText };
            }

            foreach (string xid in entries)
            {
                if (!string.IsNullOrWhiteSpace(xid))
                {
                    string?[] parts;
                    if (isMultiple)
                    {
                        // Only the first two pipe-separated parts are used as thought and label,
                        // and any further parts are ignored. Empty parts are removed, so "|x"
                        // yields the single part "x" and falls to the else branch, where the
                        // thought becomes "|x" with the pipe kept.
                        parts = xid.Split(new char[] { '|' },
                        System.StringSplitOptions.RemoveEmptyEntries);
                    }
                    else
                    {
                        parts = new string?[] { xid };
                    }

                    string xthought;
                    string? label;
                    if (parts.Length > 1)
                    {
                        xthought = parts[0]!.Trim();
                        label = parts[1]!.Trim();
                    }
                    else
                    {
                        xthought = xid.Trim();
                        label = null;
                    }

                    // Catches a blank first part such as " |x": the whitespace part survives
                    // RemoveEmptyEntries and trims to an empty string.
                    if (xthought.Length == 0)
                    {
                        continue;
                    }

                    // The first character is dropped and replaced by another decoded string, and
                    // only the rest is formatted, so the formatter never sees the leading marker.
                    if (xthought.StartsWith(_xxx____x___xxxx___xx_xx("\u009B", "\u00876F³;sØ+\u008A`\u00A0")))
                    {
                        xthought = _xxx____x___xxxx___xx_xx("Á", "Ï-X\u0098\n(÷ô\u0002¾9") + (applyFormatting ? __xxx___x__xx____x_xx___._x_x___xx__xxxx___x__x_x(xthought.Substring(1).Trim()) : xthought.Substring(1).Trim());
                    }
                    else
                    {
                        xthought = applyFormatting ? __xxx___x__xx____x_xx___._x_x___xx__xxxx___x__x_x(xthought) : xthought;
                    }

                    // Parent rewriting needs a parent id that is both present and not Guid.Empty.
                    // Only one branch applies, and the leading-marker check wins when both markers
                    // are present.
                    if (parentThoughtId.HasValue && parentThoughtId.Value != Guid.Empty)
                    {
                        if (xthought.StartsWith(_xxx____x___xxxx___xx_xx("\u0087", "\u0006½J\u009D\u00AD¢¾")))
                        {
                            // Each matching entry looks up the parent again through the public
                            // lookup method, which opens a fresh connection every time.
                            string parentName = ___x_____x_xx___x___xxxx(fmtData._xx____x__x_xx_x_xx_, parentThoughtId.Value).Thought._xxxxxxxx___x__x__xx___;
                            xthought = parentName + _xxx____x___xxxx___xx_xx("úý", "K/ß|¿") + xthought.Substring(1).Trim();
                        }
                        else if (xthought.EndsWith(_xxx____x___xxxx___xx_xx("*", "|h\u0006\u001B\u0091$")))
                        {
                            var parentThought = ___x_____x_xx___x___xxxx(fmtData._xx____x__x_xx_x_xx_, parentThoughtId.Value).Thought;
                            // Strips the trailing marker and appends the parent's name after a
                            // separator, while the leading-marker branch puts the name before the
                            // text.
                            xthought = xthought.Substring(0, xthought.Length - 1).Trim() + _xxx____x___xxxx___xx_xx("\u008E\u0089", "Z\u00946}\u008D") + parentThought._xxxxxxxx___x__x__xx___;
                        }
                    }

                    // Runs on every entry whatever the value of applyFormatting.
                    xthought = __xxx___x__xx____x_xx___._x____x_xxxxxxxx_xx_x_xx(xthought);

                    // All entries share the same settings, options, parent id and linked id; only
                    // the text and label change per entry.
                    _x__x___x_xxxx_xxx_xx._xx__x_xxxx_x_xx_x_xxxxx xthink = __x_xxx____xxxx_xxx___xx(fmtData,
                        xthought, label, createSetting, thoughtOptions, parentThoughtId, linkedThoughtId);

                    // A failed entry does not stop the loop, so later entries are still created
                    // and the result can succeed in part.
                    if (xthink.___x__x____x__x_xxx_x___())
                    {
                        createdThoughts.Add(xthink.Thought);
                    }
                    else
                    {
                        errors.AddRange(xthink.Errors);
                    }
                }
            }

            // Failure is returned only when nothing was created, and the collected errors are then
            // dropped whenever at least one entry succeeded. Text such as ";;" with isMultiple
            // skips every entry and gives a failure with an empty error list.
            if (createdThoughts.Count() == 0)
            {
                return _x__x___x_xxxx_xxx_xx.__x___xx_x_xx___x___x_x_<_x__x___x_xxxx_xxx_xx.___xxx__x_xxxx_xxx_xxxx>._x_xxx_x__xx____xx_xxx__(errors);
            }

            return _x__x___x_xxxx_xxx_xx.___xxx__x_xxxx_xxx_xxxx.__x___xx_x_xxxx__x_x___(createdThoughts);
        }


        public _x__x___x_xxxx_xxx_xx._xx_xx___x___xxx_x_xx_x_ ___xx________x__xx_x____
            (__x__xxx_x__xxxx___x___x fmtData, Guid thoughtId, List<Guid> ignoreThoughtIds,
            WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._x_x_______xxx_xx_____ createSetting)
        {
            if (!fmtData._xx____x__x_xx_x_xx_.__x_x__xxx_____x___x_xx_)
            {
                return _x__x___x_xxxx_xxx_xx.__x___xx_x_xx___x___x_x_<WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx._xx_xx___x___xxx_x_xx_x_>._xx__xx_xxxx__x_xx_xx_();
            }

            // Forwards with a false flag and five nulls for the helper's optional arguments, after
            // the same permission guard on the format data's credentials.
            return _x__xxxx_xx__xx_xx_x__x(fmtData, thoughtId, ignoreThoughtIds, createSetting, false, null, null, null, null, null);
        }
    }

}
