/*
 * Reads a single thought record under a session check, marks a set of thoughts as forgotten, and
 * merges comma-separated value lists. The reader looks a record up by id in a store. The forget
 * method builds a graph from the requested ids and keeps only thoughts not yet forgotten. For each
 * one it issues calls on the context's nested members before and after stamping and saving it.
 * Both methods that catch exceptions log them, rethrow only when a debugger is attached, and
 * otherwise return the error-list result with a null list.
 */
using WelreLio;
using WelreLio._____x__x__x__xxx_______;
using WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_;
using WelreLio._____x__x__x__xxx_______._x__xxx_x_x_____x___xx_;
using WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_;
using WelreLio._____x__x__x__x_xx___x_x_;
using WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace WelreLio._____x__x__x__xxx_______
{
    public partial class _x_xxx_x_x__x_xxx__x_
    {
        /// <summary>
        /// Returns an error result when the store has no record for thoughtId. It returns the
        /// parameterless result when the session's value is PublicReader and the record's ACType is
        /// 1. Any other ACType, or any other session value, gets the record wrapped in a result.
        /// </summary>
        private  _xxxxxxxxxxx__x__x_x_x_._x__x___x_x_x___xx_x__x __xx_x_x__x__xx_xxxxx__x(__x___x_x__x_x_xx_x_x_ session, _x__xxx_x_x_____x___xx_.__xx___x_xxx__x__x_x__ store, Guid thoughtId)             
        {
            try
            {
                var oSyncInfo = store.__xx________x_x_x___x_<__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__>(thoughtId);
                if (oSyncInfo == null)
                {
                    return _xxxxxxxxxxx__x__x_x_x_.ServiceResult<_xxxxxxxxxxx__x__x_x_x_._x__x___x_x_x___xx_x__x>.__xxxx_xx_xxxxx_xx_x__(new[] { _x____xx_x__xx_xx__xxx_("õÀÀÃÚ¬¿ò·\u008F\u0093Î\u0093\u0093qev", "j]W\u0082 \u008FË") });
                }
                if (session._x_______x_x_x__x__x_ == __xxxx___x_xx___x_xx_xx_._x_xxxxxxx__x_x_x___xxx_.PublicReader &&
                    oSyncInfo.ACType == 1)
                {
                    return _xxxxxxxxxxx__x__x_x_x_.ServiceResult<_xxxxxxxxxxx__x__x_x_x_._x__x___x_x_x___xx_x__x>.__xxx_xxx___x______xx_();
                }
                return _xxxxxxxxxxx__x__x_x_x_._x__x___x_x_x___xx_x__x.___xx_x__x_x__xxxx_x_xx(oSyncInfo);
            }
            catch (Exception oEx)
            {
                // Outside a debugger the exception is logged and swallowed, so control falls to
                // the final return; with a debugger attached, throw rethrows it with its original
                // stack.
                __x__xx_xxx__xx__xx_x__.__x__x__xx__x_xx_x_xx_x_(__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(_x____xx_x__xx_xx__xxx_("s?k", "¯}\u0091ICI£"), new object[] { oEx }));
                if (Debugger.IsAttached)
                {
                    throw;
                }
            }
            // Reached only after a caught exception; the error-list factory gets a null list
            // rather than messages.
            return _xxxxxxxxxxx__x__x_x_x_.ServiceResult<_xxxxxxxxxxx__x__x_x_x_._x__x___x_x_x___xx_x__x>.__xxxx_xx_xxxxx_xx_x__((List<string>)null);
        }

        public _xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx _x___xxx_____xxx_xxx_x_(_xx_xx_xxxxxx_x_x_x_x_x context, List<Guid> thoughtIds)
        {
            // When this context flag is false, nothing is read or changed, and the same
            // parameterless result as the reader's ACType case is returned.
            if (!context._xx_xx___x_x_x_x_x___x_x._xx___x______xxx_x_xx__x)
            {
                return _xxxxxxxxxxx__x__x_x_x_.ServiceResult<_xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx>.__xxx_xxx___x______xx_();
            }

            // The ids go through a HashSet, so a duplicated id is looked up once.
            var oGraph = _x_x_xx_x___xxxxxx__x__x(context._xx_xx___x_x_x_x_x___x_x, new HashSet<Guid>(thoughtIds), false);

            if (!oGraph.IsSuccess())
            {
                return _xxxxxxxxxxx__x__x_x_x_.ServiceResult<_xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx>.__xxxx_xx_xxxxx_xx_x__(oGraph.Errors);
            }

            // Where is deferred, so Count, ElementAt and the foreach each re-run the filter. Each
            // thought is tested before the loop sets its ForgottenDateTime, so every one counted
            // here is still visited.
            var oLinks = oGraph.Thoughts.Where(oThought => !oThought.ForgottenDateTime.HasValue);
            // With zero unforgotten thoughts the method returns at once, skipping the final call
            // that receives all thoughtIds. With one, the message gets that thought's Name as its
            // argument; with two or more, a different message takes no arguments.
            switch (oLinks.Count())
            {
                case 0: return _xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx._xx_______xx__x__x______(null);

                case 1: context.__xx_xx_____xx__x___xxx(_x____xx_x__xx_xx__xxx_("³\u0083\u0090\u0094-L~jxCY`S-<7?*", ""), new[] { oLinks.ElementAt(0).Name }); break;

                default: context.__xx_xx_____xx__x___xxx(_x____xx_x__xx_xx__xxx_("\u000B\u000B\u0008\u001CTÇçýñøÐø×Õ¥¤º¼³\u008D", "®V\u000FJ\u0005Ñ"), Array.Empty<string>()); break;
            }

            try
            {
                foreach (var oLink in oLinks)
                {
                    context._x_x__xx__x_x_xxxxx___xx.___x_xxxx_xxxxxx___xxx_x.___x___x__xxx_x_xxx_x(_xx_x_xx__x_x_x_x___xx_x._x__x_x_xxx_xxx_xxxx____.___x__xxxxxxx_x____x_x(oLink.Id)._xx_x_x_x_xx_x_x_____x());

                    context._x_x__xx__x_x_xxxxx___xx.___x_xxxx_xxxxxx___xxx_x.___x___x__xxx_x_xxx_x(_xx_x_xx__x_x_x_x___xx_x._x__x_x_xxx_xxx_xxxx____._x_xxxxxxx_x__xxxx____x_(oLink)._x__x__xxxx__xx______());

                    // The three true flags make this return a collection of ids in Item, and each
                    // id gets its own call on the same nested member as the two calls above. On
                    // failure only a log line with the link id is written, and the link is still
                    // stamped and saved.
                    var oResult = _xxx___xxx_xx__xx__xxx(context._xx_xx___x_x_x_x_x___x_x, oLink.Id, true, true, true);
                    if (oResult.IsSuccess())
                    {
                        foreach (var oId in oResult.Item)
                        {
                            context._x_x__xx__x_x_xxxxx___xx.___x_xxxx_xxxxxx___xxx_x.___x___x__xxx_x_xxx_x(_xx_x_xx__x_x_x_x___xx_x._x__x_x_xxx_xxx_xxxx____.___x__xxxxxxx_x____x_x(oId)._x__x__xxxx__xx______());
                        }
                    }
                    else
                    {
                        __x__xx_xxx__xx__xx_x__.__xx_xx_xx_x__xxxx__x(__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(_x____xx_x__xx_xx__xxx_("p\\-'7=@\u0013\u0001U\u001Bæþ±êúÊÌÀÞ¦é¤¿±\u0090\u008B\u009B\u008E\"`td>\u0008\u000CfT%'o9;D\r\u001D\u000Bçâúµ", "Ùà\u001D^£\u0089\u0004¸NP»×á") + string.Format("{0}", oLink.Id) + _x____xx_x__xx_xx__xxx_("ˆ˜›ìíÄÎ¯å»…‰©\u00ad؉‰†á¥¬¢óþ«x", "/o\u0092ù1rµ4\u00ADÇÙ\u000EË"), Array.Empty<object>()));
                    }

                    // This call and the one after the Forgot step bracket the field changes and
                    // the save, both with the Update kind.
                    context._x_x__xx__x_x_xxxxx___xx._x___xx__x__x___xx___<__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__>(oLink, __xxxx___x_xx___x_xx_xx_.__x__xxx__x_xxxx__x__xxx.Update);

                    // DateTime.UtcNow is read twice, so the two stamps can differ slightly; both
                    // sync ids are reset to their default values.
                    oLink.ForgottenDateTime = DateTime.UtcNow;
                    oLink.SyncUpdateDateTime = DateTime.UtcNow;
                    oLink.SyncReceivedId = default;
                    oLink.SyncSentId = default;
                    context._xx_____x___xx__xx_x_x__.___xx_xxxxx_xx_x_x_x<__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__>(oLink, false, true, false);

                    _xx____x_xxxxx__x_____x_(context, oLink, __xxxx___x_xx___x_xx_xx_.__x_x_x_x____x_x_____.__xxx__xx__xxxxxx_xxxxxx.Forgot, null, null);

                    context._x_x__xx__x_x_xxxxx___xx._x_xx_xx_x_x_____x_x__x<__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__>(oLink, __xxxx___x_xx___x_xx_xx_.__x__xxx__x_xxxx__x__xxx.Update);
                }
                // Receives every id the caller passed, including duplicates and thoughts that were
                // already forgotten and skipped by the loop.
                context._x_xx_xx_xxx_x_xxx_xxxx_._x_x___x_xx__xx__xx___(thoughtIds.ToArray());
                return _xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx._xx_______xx__x__x______(null);
            }
            catch (Exception oEx)
            {
                // If an exception escapes partway through the loop, links handled before it keep
                // the changes set on them, and the call receiving all thoughtIds is never reached.
                __x__xx_xxx__xx__xx_x__.__x__x__xx__x_xx_x_xx_x_(__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(_x____xx_x__xx_xx__xxx_("\u0095Å\u0081", "î\u009B;)©<L÷ë"), new object[] { oEx }));
                if (Debugger.IsAttached)
                {
                    throw;
                }
            }
            return _xxxxxxxxxxx__x__x_x_x_.ServiceResult<_xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx>.__xxxx_xx_xxxxx_xx_x__((List<string>)null);
        }
        /// <summary>
        /// Appends to existing each comma-separated entry of added that it does not already hold,
        /// compared trimmed and case-insensitively. The text, casing and spacing of existing are
        /// returned unchanged.
        /// </summary>
        private static string _x__xx__x_xx__x_xxx_x_xx(string existing, string added)
        {
            if (existing == null) { return added; }
            if (added == null) { return existing; }
            // Only this comparison list is lowercased; each added entry is trimmed but keeps its
            // own case when appended.
            List<string> oPermittedValues = existing.ToLower().Split(new char[] { ',' }).ToList();
            for (int oIndex = 0; oIndex <= (oPermittedValues.Count - 1); oIndex++)
            {
                oPermittedValues[oIndex] = oPermittedValues[oIndex].Trim();
            }
            var oTextSplit = added.Split(new char[] { ',' });
            for (int oIndex = 0; oIndex <= (oTextSplit.Length - 1); oIndex++)
            {
                oTextSplit[oIndex] = oTextSplit[oIndex].Trim();
            }
            foreach (var oTextValue in oTextSplit)
            {
                // no duplicates
                if ((!oPermittedValues.Contains(oTextValue.ToLower())))
                {
                    // For existing "A, b" and added "B,c", the list holds "a" and "b", so "B" is
                    // skipped and "c" is appended after the separator string. Adding the
                    // lowercased entry to the list also skips a repeat later in added. An empty
                    // but non-null added yields one empty entry, which is appended unless existing
                    // already holds one.
                    existing = existing + _x____xx_x__xx_xx__xxx_("vA", "") + oTextValue;
                    oPermittedValues.Add(oTextValue.ToLower());
                }
            }
            return existing;
        }
    }
}
