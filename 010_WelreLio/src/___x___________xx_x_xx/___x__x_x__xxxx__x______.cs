/*
 * Keeps a registry of open tabs keyed by Guid, plus a per-entry session cache and last-activity
 * timestamps, both keyed by the entry's string identifier. Registering or removing a tab first may
 * write a throttled diagnostics summary of the registry to the log. When a removed tab was the
 * last one matching its entry, the entry is handed to the service and then the store, and its
 * cached session is removed and disposed. Sessions are created lazily through the dependency
 * resolver and initialised with three calls in a fixed order before caching. Log texts are held
 * encoded and rebuilt at runtime by Decode.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using WelreLio._x_______xxx_xxx__x_x_;
using WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___;
using WelreLio._xx__x_x__xx_x___x_xx_;
using WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______;
using WelreLio._xx__x_x__xx_x___x_xx_.____x_x___xx_xx_x__x_xxx;
using WelreLio._xx__x_x__xx_x___x_xx_.__xxxx__x_xx__xxx_xx__xx;
using WelreLio._xxxxx___xxxxx_x___x;
using WelreLio.Client._x__xx_x_x____xxxxx_x;
using WelreLio.Client._xxx_x_____x_xx____x;

namespace WelreLio.___x___________xx_x_xx
{
    public class ___x__x_x__xxxx__x______
    {
        private static readonly ILogger Log = _xx___x_xx__x___x_x_x_x.GetLogger(Decode("þÙÝý´¬½µÌª\u009F\u0085\u009B(OfzKGtVJ$\u000124\0\u000F\n\u0004", "ÐÉò\u001D1JZ1"));
        /// <summary>
        /// Registered tabs keyed by each tab's Guid property; concurrent so tabs can be added and
        /// removed from several threads.
        /// </summary>
        private readonly ConcurrentDictionary<Guid, _x____x_xx_____xx_xx_x_> _tabs = new ConcurrentDictionary<Guid, _x____x_xx_____xx_xx_x_>();
        /// <summary>
        /// Cached sessions keyed by the entry's string identifier; an entry is removed and disposed
        /// once its last matching tab closes.
        /// </summary>
        private readonly ConcurrentDictionary<string, __x_xx_xxxx_x_x__xx_xxx> _brainSessions = new ConcurrentDictionary<string, __x_xx_xxxx_x_x__xx_xxx>();
        /// <summary>
        /// Last recorded activity time per entry identifier, in UTC; entries are overwritten, never
        /// removed here.
        /// </summary>
        private readonly ConcurrentDictionary<string, DateTime> _lastActivity = new ConcurrentDictionary<string, DateTime>();
        private readonly IDependencyResolver _resolver;
        private static readonly TimeSpan DiagnosticsInterval = TimeSpan.FromMinutes(10);
        private readonly _x__x__x_x___x_xxxxxxx_x _brainService;
        private readonly ___xxxxx___xx____xxxx_x_ _brainStore;
        /// <summary>
        /// Starts at construction time, so the first diagnostics summary can only appear ten
        /// minutes after the object is created.
        /// </summary>
        private DateTime _lastDiagnosticsLog = DateTime.UtcNow;

        public ___x__x_x__xxxx__x______(IDependencyResolver resolver,
                                        _x__x__x_x___x_xxxxxxx_x brainService,
                                        ___xxxxx___xx____xxxx_x_ brainStore)
        {
            _resolver = resolver;
            _brainService = brainService;
            _brainStore = brainStore;
        }
        public void _x__xxxx_xxxxxxx____x__(_x____x_xx_____xx_xx_x_ tab)
        {
            LogDiagnosticsIfDue();
            // TryAdd keeps the first tab registered under a Guid; registering a second tab with
            // the same Guid leaves the earlier one in place.
            _tabs.TryAdd(tab.___x_______x__x__xxxx___, tab);
        }
        private void LogDiagnosticsIfDue()
        {
            // Throttle: returns early unless at least DiagnosticsInterval has passed since the
            // last summary was written.
            if (DateTime.UtcNow - _lastDiagnosticsLog < DiagnosticsInterval)
            {
                return;
            }
            var builder = new StringBuilder();
            builder.Append(Decode("ÖéÉÒÛ#$-6?\0\t\u0012\u001B\u001CenwxB*\u0005\u0005\u000CàâçºãÚÎßÓ\u0087¤¼\u00AD\u0085\u009F\u009A\u0086Ü,", "ÈAÌ\u0006\u0086_ìm") + $"{_tabs.Count}" + Decode("OM=\u0015ëýùöòÌÖÖÞûèìõþÇÈÑÚ\"+,5>\u0007\u0008\u0011\u001AcdD", "»æ\u00930{´¢Õ£u\u0094"));
            int count = 0;
            foreach (var entry in _tabs)
            {
                builder.Append(Decode("", "VËRô\u0004ñ\u0017\u009Eýµ\n66") + $"{entry.Value.__x__xxx__xx_x_xx____}" + Decode("", "\\A|\u0012!ì´\u0087") + entry.Value._x__x_x__x___x_______x_x?._x___x_x_xxxxx__xx__xx_ + Decode("Ò\u0085!]|wzAh]W4\"6!fC", "bWôDÚ\u0010\n") + entry.Value._xxx__x_x_x____xxxxxxx_ + Decode("_", ""));
                count++;
                // Only the first ten tabs from the dictionary enumeration are listed, in no
                // guaranteed order, followed by a line carrying the count.
                if (count == 10)
                {
                    builder.Append(Decode("", "") + $"{count}" + Decode("?\u0012", ""));
                    break;
                }
            }
            builder.Append(Decode("B", ""));
            builder.Append(Decode("hDR1;7=@\u0005\u0017U)ðëöýÜÉÃÀÞº½êÝ", "\u0088EG\u001Ay%"));
            builder.Append(Decode("", "{@qq\u0012"));
            // Groups all tabs by one property and lists each group with its size, largest group
            // first.
            foreach (var usage in _tabs.Values.GroupBy(tab => tab._xxx__x_x_x____xxxxxxx_).Select(group => new { UsageContext = group.Key, Count = group.Count() }).OrderByDescending(item => item.Count).ToList())
            {
                builder.Append(Decode("", "") + usage.UsageContext + Decode("", "¶à\u0004Õ0\u0094M\u009Ex\u00A0,ÑQ") + $"{usage.Count}" + Decode("\u000F", "|\u00934À©{"));
            }
            builder.Append(Decode("¬", ""));
            builder.Append(Decode("ª\u0086\u0094vzt|?DT\u0014y0(99~\"9:>»\u0082", "èª©°("));
            builder.Append(Decode("éæßÔÍÊÃ;0)&\u001F\u0014\r\n\u0003xqng\\Ue", "èßN½\u008Aó\u0096Ø"));
            // Groups tabs by another key; each group reports the first tab's name, its tab count
            // and how many distinct values of the nested property its tabs hold, sorted by tab
            // count descending.
            var brains = _tabs.Values.GroupBy(tab => tab.__x__xxx__xx_x_xx____).Select(group => new { BrainId = group.Key, Name = group.First()._x__x_x__x___x_______x_x?._x___x_x_xxxxx__xx__xx_, Count = group.Count(), DistinctUserCount = group.Select(tab => tab._x__x_x__x___x_______x_x?.__xxx___x_x___xxx_xxxx__).Distinct().Count() }).OrderByDescending(item => item.Count).ToList();
            count = 0;
            foreach (var brain in brains)
            {
                builder.Append(Decode("\u0082µ¯¼²ª\u008EËØ", "/Ô×ä1¢:äDË&") + $"{brain.BrainId}" + Decode("v!D%\u0013\u0014å½®", "") + brain.Name + Decode("À\u009BÎ¶\u0093qef#\0", "\u0017©þ!üÙ<\u0086Z") + $"{brain.Count}" + Decode("³æ\u0081ìÆÅÉ\u00AD¥±\u00ADÀ²\u009D\u0090\u008Ew12", "") + $"{brain.DistinctUserCount}" + Decode("\u0018", "i,\u0016fñ$ã"));
                count++;
                if (count == 10)
                {
                    builder.Append(Decode("\u00168<*\u0011\r\u000BV\u001Câÿ÷ë\u0080ÁÇÇÏ·ê", "cÑIÆ\u008BÛóÐÈ") + $"{count}" + Decode("âÙ", ""));
                    break;
                }
            }
            builder.Append(Decode("ÎÁ", "r\u0099|<5Ú\u0096åõãB"));
            Log._x__xx_x_xx__xxx_x___(_x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(builder.ToString()));
            // The timestamp is reset only after the summary is logged, so a throw while building
            // the text leaves the throttle open for the next call.
            _lastDiagnosticsLog = DateTime.UtcNow;
        }
        public void _x_xxx__xxxx_x_xxxx_x_(_x____x_xx_____xx_xx_x_ tab, bool shouldClose)
        {
            if (tab == null)
            {
                Log._x__xx_x_xx__xxx_x___(_x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(Decode("\u0098º©\u0087\u008E\u0099\u0084\u008Ac\u007FViC@^tQ+86\"\u0015HB[]æùóðÎäÁÛÈ¦²¥ø¶\u0095Í\u009A\u008Eof=8qIY\\R,.p#1E\u0008\u001C", "")));
                return;
            }
            // TryRemove overwrites the tab parameter with the stored value, or with null when the
            // Guid was not registered; the null check below relies on this.
            _tabs.TryRemove(tab.___x_______x__x__xxxx___, out tab);
            LogDiagnosticsIfDue();
            if (tab == null)
            {
                Log._x__xx_x_xx__xxx_x___(_x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(Decode("dVM#*=(\u0016\u000C\u00025\u000CäåýÙÎÆÛÓÅ°ëÿôÀ\u0085\u009C\u0094\u0095jH}wTBVA\u001C*9q6*\n\u0001", "NºÉ^y2y$ØK[")));
                return;
            }
            if (tab._x__x_x__x___x_______x_x == null)
            {
                Log._x__xx_x_xx__xxx_x___(_x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(Decode("åÙÌ\u00A0«º©\u0095\u008D\u009D´\u008Fde}YNF[SE0k\u007Ft@\u0005\u001C\u0014\u0015íÉþöëÃÕÀù°¨¹¹þ\u008C\u009FÓ\u0094we|", "H\u0080pw=Øù")));
                return;
            }
            // Zero means no other registered tab still matches this entry, so the entry's
            // resources are released; otherwise only a log line is written.
            if (_xxxxx___x__x__xxxx___x(tab._x__x_x__x___x_______x_x._xxxxx_x___xxx_xx__xxxx_).Count() == 0)
            {
                Log._x__xx_x_xx__xxx_x___(_x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(Decode("", ""), tab._x__x_x__x___x_______x_x.__xx_x_xxxx_x_xxx_x_x__x, tab._x__x_x__x___x_______x_x.__xxx___x_x___xxx_xxxx__));
                // The close call runs only when the caller asks for it and the flag on the member
                // is false.
                if (shouldClose && !tab._x__x_x__x___x_______x_x._xx____xx___x_xxxxx_____)
                {
                    tab._x_xx_x__x_xxxxx_x__x();
                }
                // The service call runs before the store call, and both run before the cached
                // session is disposed.
                _brainService.____x_x_x_x___xx_xxx_(tab._x__x_x__x___x_______x_x._xxxxx_x___xxx_xx__xxxx_);
                _brainStore._x_xxxxxxxxx_x_x__xxx__(tab._x__x_x__x___x_______x_x._xxxxx_x___xxx_xx__xxxx_);
                // Disposes the session only when this call removed it, so a session is never
                // disposed twice here.
                if (_brainSessions.ContainsKey(tab._x__x_x__x___x_______x_x._xxxxx_x___xxx_xx__xxxx_.__xxx_x___x_________x) && _brainSessions.TryRemove(tab._x__x_x__x___x_______x_x._xxxxx_x___xxx_xx__xxxx_.__xxx_x___x_________x, out __x_xx_xxxx_x_x__xx_xxx session))
                {
                    session.Dispose();
                }
                return;
            }
            Log._x__xx_x_xx__xxx_x___(_x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(Decode("5àéãóÏÏ\u008FôÏ¥¢¼\u009E\u0092\u0086\u009E\u009DÜbd`9bUO\\R\n.kx$V\u0010X[×úõå×Á\u0096\u0093Áðµ", "Úv&\u0007U%8\u008FsÐVúÞ"), tab._x__x_x__x___x_______x_x.__xx_x_xxxx_x_xxx_x_x__x, tab._x__x_x__x___x_______x_x.__xxx___x_x___xxx_xxxx__));
        }
        /// <summary>
        /// Returns the cached session for the entry, creating it through the resolver on first
        /// request and running its three setup calls in order before caching it.
        /// </summary>
        public __x_xx_xxxx_x_x__xx_xxx _xx_x___x__xxx____x_(_xxxx_x__xxx__xxx____xx_ brain)
        {
            if (!_brainSessions.ContainsKey(brain._xxxxx_x___xxx_xx__xxxx_.__xxx_x___x_________x))
            {
                var session = _resolver._xx__x__x_xxx_x___xxxx_x<__x_xx_xxxx_x_x__xx_xxx>();
                session._xxxxx__x__x___x_x_xxx(brain);
                session.__x_x_x_xx_xx_xx_x_x___x();
                session._x_xx_xxxxx___x__xx__x_x();
                // If another thread cached a session first, TryAdd fails and the indexer below
                // returns the stored session, not the one just built.
                _brainSessions.TryAdd(brain._xxxxx_x___xxx_xx__xxxx_.__xxx_x___x_________x, session);
            }
            return _brainSessions[brain._xxxxx_x___xxx_xx__xxxx_.__xxx_x___x_________x];
        }
        public IEnumerable<_x____x_xx_____xx_xx_x_> ___x_xxxx_x_x_x__x______() =>
            _tabs.Values;
        /// <summary>
        /// Matches tabs whose property equals the entry's and whose nested identifier equals the
        /// entry's identifier; evaluated lazily on each enumeration.
        /// </summary>
        public IEnumerable<_x____x_xx_____xx_xx_x_> _xxxxx___x__x__xxxx___x(_x_x_x_____xxxxxxxxx__xx brainEntry) =>
            _tabs.Select(entry => entry.Value).Where(tab => tab.__x__xxx__xx_x_xx____ == brainEntry._xx___x_xx____x___ && tab.__xx_xx_x__xxx_x___x.__xxx____x_x_xx_x_xxxx_x.__xxx_x___x_________x == brainEntry.__xxx_x___x_________x);
        /// <summary>
        /// Re-runs setup on an already cached session: one extra call first, then the same two
        /// calls used at creation; does nothing if no session exists.
        /// </summary>
        public void _x_xx_x_x_x__xx_xx_xxx(_xxxx_x__xxx__xxx____xx_ brain)
        {
            if (_brainSessions.ContainsKey(brain._xxxxx_x___xxx_xx__xxxx_.__xxx_x___x_________x))
            {
                var session = _brainSessions[brain._xxxxx_x___xxx_xx__xxxx_.__xxx_x___x_________x];
                session.__xx___x_xx__x___x_xx_x_();
                session.__x_x_x_xx_xx_xx_x_x___x();
                session._x_xx_xxxxx___x__xx__x_x();
            }
        }
        public void _xx_xxxxx_xxxxxx___xxxx_(_x_x_x_____xxxxxxxxx__xx brainEntry)
        {
            _lastActivity[brainEntry.__xxx_x___x_________x] = DateTime.UtcNow;
        }
        /// <summary>
        /// Returns null when no activity was ever recorded for the entry's identifier.
        /// </summary>
        public DateTime? ______x_x_x__x_____xx_(_x_x_x_____xxxxxxxxx__xx brainEntry)
        {
            if (_lastActivity.ContainsKey(brainEntry.__xxx_x___x_________x))
            {
                return _lastActivity[brainEntry.__xxx_x___x_________x];
            }
            return null;
        }
        /// <summary>
        /// XORs each character with (seed + index * 7) % 255, where seed is the char sum of the
        /// first four key characters, so key needs at least four; for example key characters
        /// summing to 300 give masks 45 at index 0 and 52 at index 1.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
            {
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            }
            return new string(chars);
        }
    }
}
