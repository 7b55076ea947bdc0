/*
 * Resolves how a list of entries is handled, and rewrites or deletes text spans reported by
 * scanners. The entry method first applies a default item to the entries, then takes exactly one
 * of four exits: a deferred callback, a single-entry command, a single-entry background task, or a
 * general call at the end. The text helpers collect position, length and replacement edits in a
 * list and apply them together in one pass, so the scanner callbacks never change the text while
 * it is being scanned. A separate helper collapses a bracketed value whose two halves match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ixlerio.__x_xxxxx___xxxxxxxx_x__;
using Ixlerio.______xx___xx_____x;
using WelreLio.__xxxx_x__xx_x_xx_x_x___;
using WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__;

namespace Ixlerio._x_xxx__xxx___x_x {
    public partial class _xxx__x_x___x___x__xxx__ : IIxlerioSheet, IDisposable {
        /// <summary>
        /// Each branch returns after its own work, so the entries are handled by exactly one path.
        /// The two single-entry paths require exactly one entry, and with more entries the code
        /// falls through to the general call.
        /// </summary>
        public void __x__x_x_x__xx__x_x__xx(List<____x___x___xx_x_x______> entries) {
            // The default is the first item whose flag is set, taken from the first lookup result.
            // FirstOrDefault yields null when no item matches, while First throws if the lookup
            // returns nothing.
            __xxxxxxxx_xx_xxx_x_x_x_ defaultItem = this._______xxxx_x_x____x___._xx_x_x_xxx__xxxxxxxxx_x._x_xxx___xxx_____xx_x_(this.___x_x_xx___xxxxxxx_x_, false, false, false).First().__x___xx_x_x_x___xxxxxx_.FirstOrDefault(delegate (__xxxxxxxx_xx_xxx_x_x_x_ item) {
                return item._x_xx___xxxx___x_x__x_x;
            });
            // This runs before any branch, so every path sees the entries after they have been
            // processed with the default.
            this._______xxxx_x_x____x___._xx_x_x_xxx__xxxxxxxxx_x.__xxxxxx_xx__x_x_xx_x(entries, defaultItem);
            if (this._______xxxx_x_x____x___.___x_x_xx__x__xx___xx_x) {
                // The callback uses the organizer it is handed rather than the current one, and
                // the method returns without waiting for it.
                __xx_xx_xx______x_x_x_x_(null, delegate (IIxlerioOrganizer organizer, bool? result) {
                    organizer._xx_x_x_xxx__xxxxxxxxx_x._____xxx____xxx_x_xx_x(entries, organizer.____x__xxxxxx__x__x__xx_);
                });
                return;
            }
            // Only the first entry supplies the source. From here on, an empty list throws
            // ArgumentOutOfRangeException.
            string source = entries[0].__xx_xxx_xxx_xx__xx_xx(false, false);
            bool handled;
            // This path needs all of the following: the static flag and the current object's flag
            // are both set, the source passes the predicate, the two current members pass the
            // check, and there is exactly one entry.
            if (___x__x_x_x__xx_xxx_x__x._x_____xx_x__xx____x_xxx && this._______xxxx_x_x____x___.____x__xxxxxx__x__x__xx_.______x__xx_xx__x____xx && __x_x_x_xx__x_xx__xxx.___x_x_xx_x__x__xx_x__xx(source) && this._______xxxx_x_x____x___._xx_xxx____xxx_xx_x__x(this._______xxxx_x_x____x___.____x__xxxxxx__x__x__xx_.__xxx___x_x____xxxx__, this._______xxxx_x_x____x___.____x__xxxxxx__x__x__xx_._x__x__x_x__x_x__x__xxx_) && entries.Count == 1)
            {
                string location = ___x__x_x_x__xx_xxx_x__x.__x_x_x__xxxx_x___xx_x_(this._______xxxx_x_x____x___.____x__xxxxxx__x__x__xx_.__xxx___x_x____xxxx__, this._______xxxx_x_x____x___.____x__xxxxxx__x__x__xx_._x__x__x_x__x_x__x__xxx_, false);
                string target = source;
                // The location comes before the source, and each is wrapped by fixed pieces
                // returned by the string helper.
                string command = __xxxxxxxx__xxxx__x_x__("¢", "TÚ©!\u0083jK!½Õ") + location + __xxxxxxxx__xxxx__x_x__("fj", "éP_¡©÷\nÎ*n\u0007") + target + __xxxxxxxx__xxxx__x_x__("ö", "\u008EÕþ|º÷\u00103%7ý");
                this._______xxxx_x_x____x___.____xx_x__xxxx_xx_xx_xx(command, out handled);
                return;
            }
            // This uses the same source test as above but applies when the current object's flag
            // is clear, and it is gated by a second static flag.
            if (___x__x_x_x__xx_xxx_x__x._x_____xx_x__xx____x_xxx && !this._______xxxx_x_x____x___.____x__xxxxxx__x__x__xx_.______x__xx_xx__x____xx && __x_x_x_xx__x_xx__xxx.___x_x_xx_x__x__xx_x__xx(source) && _xxx____xxx______x__x_x._x_x___x__x_xx___xx___x_ && entries.Count == 1)
            {
                // The current object is captured before Task.Run so the background work uses the
                // object current at call time, even if it changes afterwards.
                _x_x___x_x____x_xxxxx_x current = this._______xxxx_x_x____x___.____x__xxxxxx__x__x__xx_;
                bool mayLink;
                // This runs on the calling thread before the background task starts.
                ___x_xxx__x____xxxx_x__x(source, out handled, out mayLink);
                Task.Run(delegate ()
                {
                    try
                    {
                        // A null or empty key ends the task without any further call.
                        string key = ____x_xxxxxx_x____xx____._x_xx__x__xxxxx__xxxx___(source, 1000);
                        if (!string.IsNullOrEmpty(key))
                        {
                            key = _x_x__x___x__x____x_xxx(key);
                            string url = __xxxxxxxx__xxxx__x_x__("Ð", "¾fþgûØc¯") + key + __xxxxxxxx__xxxx__x_x__("I3", "Â\u007F©(úÁè²®") + source + __xxxxxxxx__xxxx__x_x__("Ù", "");
                            string kind;
                            // When a server comes back with one of the two accepted kinds, the URL
                            // is rebuilt with the server part between the key and the source.
                            // Otherwise the first form is kept.
                            string server = ____x_xxxxxx_x____xx____._x____x_xx_xxxxxxxx_xx__(source, out kind);
                            if (server != null && (kind == __xxxxxxxx__xxxx__x_x__("", "¡\u0013\u001B\tu8±\u001B\\Y") || kind == __xxxxxxxx__xxxx__x_x__("enW\tWZI7?3=q\u0005\u0002\u0019", "Øth\\«Þï")))
                            {
                                string serverPart = __x_x_x_xx__x_xx__xxx._x_xxxx____x_xx_xxxxx_xx(server);
                                url = __xxxxxxxx__xxxx__x_x__("\u0088ûº", "\u00A0a~SÊô\u0086\u0011") + key + __xxxxxxxx__xxxx__x_x__("X$", "ËÍªÀg") + serverPart + __xxxxxxxx__xxxx__x_x__("ú\u0087É", "") + source + __xxxxxxxx__xxxx__x_x__("\u0010", "$&>°l\u0088");
                            }
                            // This call runs on a pool thread, not on the caller's thread.
                            _xxx_xxx_____x_x__xx__x_(current.__xxx___x_x____xxxx__._xxx_x__x_xx_xx_x_x_x_, current.__xxx___x_x____xxxx__.__xxxx__xx___x___xx____, source, url);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any failure in the background work is logged with the exception text and
                        // code 6844 instead of escaping the task.
                        _x_x_x_x___x_x_xxx______.____x____x__xx___xx_x_x_(___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(__xxxxxxxx__xxxx__x_x__("6\u0002âíÿâôËÅ\u0092Ë¥·¢´¿\u008A\u0084\u0096ØUUB5kJ^Y\u0018K/98>XI", "åÝ\u001A\u0095\u00ADÀló_àÞ¸") + string.Format("{0}", ex), Array.Empty<object>()), 6844);
                    }
                });
                return;
            }
            // This is the general path for every case not returned above, including lists with
            // more than one entry.
            this._______xxxx_x_x____x___._xx_x_x_xxx__xxxxxxxxx_x._____xxx____xxx_x_xx_x(entries, this._______xxxx_x_x____x___.____x__xxxxxx__x__x__xx_);
        }

        private string _x____x__x__xxx_x_xxx__(string text, _x__xxx_xxx_xx____xx___ options)
        {
            List<__xxx___xx_xx___x_x_xxxx> list = new List<__xxx___xx_xx___x_x_xxxx>();
            _x_xxxx_x_x__x__xx___._xxx_x_xxx_x__x__x___x__(text, delegate (int index, string match)
            {
                string link;
                // The three lookups are tried in order, and the first one that succeeds supplies
                // the link.
                bool found = __x_x_x_xx__x_xx__xxx._xxx__xx_xxx_xxx__x_(match, out link);
                if (!found)
                {
                    found = __x_x_x_xx__x_xx__xxx._x____xxx_x___xx_xxx__x_(match, out link);
                }
                if (!found)
                {
                    found = __x_x_x_xx__x_xx__xxx._xxxx_xxx_xxxx_x__xx_xxx(match, 1000, out link);
                }
                if (!found)
                {
                    // When no lookup succeeds, the match is cut at the first separator and the
                    // link falls back to the tail starting at the last occurrence of another
                    // separator. If that separator is absent, the link keeps whatever the last
                    // lookup set through its out parameter.
                    int position = match.IndexOf(__xxxxxxxx__xxxx__x_x__("\u0087", ""));
                    if (position != -1)
                    {
                        match = match.Remove(position);
                    }
                    position = match.LastIndexOf(__xxxxxxxx__xxxx__x_x__("'", "¶\u0092Iv×HQ(TÌ"));
                    if (position != -1)
                    {
                        link = match.Substring(position);
                    }
                }
                string title;
                string replacement = _x_x_x_xxxxx_xx_x_xx_xx_(match, options, found, link, out title, new Action<string>(__xxx__x_xxxxx_x_xxxxx_));
                if (replacement != match)
                {
                    // The edit covers match.Length after any truncation above, so it spans only
                    // the kept part. Spans whose replacement is unchanged add no edit.
                    list.Add(new __xxx___xx_xx___x_x_xxxx(index, match.Length, replacement));
                }
            });
            text = __xxx___xx_xx___x_x_xxxx.__xxxxx____xxx___x_xx_(text, list);
            return text;
        }

        /// <summary>
        /// Every span the scanner reports is deleted by queuing an empty replacement for it and
        /// applying all of them together.
        /// </summary>
        private string __xxx___x_xx_xxx__x_____(string text)
        {
            List<__xxx___xx_xx___x_x_xxxx> list = new List<__xxx___xx_xx___x_x_xxxx>();
            _x_xxxx_x_x__x__xx___.___xxxx_x__xxx___x_xx_xx(text, delegate (int index, string match)
            {
                list.Add(new __xxx___xx_xx___x_x_xxxx(index, match.Length, ""));
            });
            text = __xxx___xx_xx___x_x_xxxx.__xxxxx____xxx___x_xx_(text, list);
            return text;
        }

        /// <summary>
        /// A value shaped as [X](X) with identical halves collapses to X. For "[abcd](abcd)", the
        /// length 12 gives length 4, first 1 and second 7; the brackets sit at 0, 5, 6 and 11, and
        /// both parts are abcd, so abcd is returned.
        /// </summary>
        private string _xx__x_x_xxx__xxx_xxxx_(string value)
        {
            // Values of length 8 or less, or of odd length, are returned unchanged, so X always
            // has at least 3 characters.
            if (value.Length > 8 && value.Length % 2 == 0)
            {
                int length = value.Length / 2 - 2;
                int first = 1;
                int second = value.Length / 2 + 1;
                if (value[first - 1] == '[' && value[second - 1] == '(' && value[first + length] == ']' && value[second + length] == ')')
                {
                    string text = value.Substring(first, length);
                    string b = value.Substring(second, length);
                    // If the halves differ, the code falls through and returns the value as it is.
                    if (text == b)
                    {
                        return text;
                    }
                }
            }
            return value;
        }
    }
}
