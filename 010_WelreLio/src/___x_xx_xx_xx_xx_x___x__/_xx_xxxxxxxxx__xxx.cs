/*
 * Tracks running client instances in a concurrent map keyed by Guid, along with one usage context
 * collection per session key and the latest heartbeat time per session key. Adding or removing an
 * instance also triggers a throttled report, written at most every ten minutes, that sums up the
 * instances grouped two ways. Removing a session's last instance can ask that instance to close,
 * releases the session through the session service and registry, and disposes the session's usage
 * context collection. The get-or-create method builds collections lazily, and the refresh method
 * rebuilds them, running the same two setup calls in the same order.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using WelreLio._xxx_____xx_x_x_xx__x;
using WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_;

namespace WelreLio.___x_xx_xx_xx_xx_x___x__
{
    /// <summary>
    /// Keeps track of the client instances that are currently running
    /// </summary>
    public class _xx_xxxxxxxxx__xxx
    {
        /// <summary>
        /// Its _x__xx_x___xx__xx_x__xx call releases a session once the last instance of that
        /// session is removed.
        /// </summary>
        private readonly WelreLio._xxx_____xx_x_x_xx__x._xx__xx___x__xx__x____._xx_x__x__xxxx_xx_xxx_xx _sessionService;

        /// <summary>
        /// Receives the __x_x__x_x___xxx_x_____x call for a session right after the session service
        /// call, in the same last-instance case.
        /// </summary>
        private readonly WelreLio._xxx_____xx_x_x_xx__x.__xx__x_x_xx_x____x__x__._xx_xx__xx____x___xxxxx _sessionRegistry;

        /// <summary>
        /// Builds new usage context collections on demand.
        /// </summary>
        private readonly IDependencyResolver _resolver;

        /// <summary>
        /// Keyed by each instance's ____x__x_xx___x_xx__x_x_ Guid, so a second instance with the
        /// same Guid is not stored.
        /// </summary>
        private readonly ConcurrentDictionary<Guid, _x_x_xx__x_____xxx_xx_> _instances = new();

        /// <summary>
        /// Keyed by the session's _xxx__xxxxx_x___x_x__xxx value; removing a session's last
        /// instance disposes the entry and drops it.
        /// </summary>
        private readonly ConcurrentDictionary<string, __xx_x__x____xxxxxx__xx> _usageContextCollections = new();

        /// <summary>
        /// Last heartbeat time in UTC per session key; each new heartbeat overwrites the previous
        /// one.
        /// </summary>
        private readonly ConcurrentDictionary<string, DateTime> _heartbeats = new();

        private static readonly TimeSpan InstanceLogInterval = TimeSpan.FromMinutes(10);

        /// <summary>
        /// One logger is shared by every tracker, named from a DecodeString result.
        /// </summary>
        private static readonly WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_.ILogger _logger =
            WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_.__xxxx__xxx__xx____xxx_.GetLogger(DecodeString("JMIqH !!x\u001E\u000B\u0019\u0017WÂõïüòçËÅÙò§£µ¼\u0087\u009B", ""));

        /// <summary>
        /// Starts at construction time, so the first report waits a full interval and then appears
        /// only on the next add or remove.
        /// </summary>
        private DateTime _lastInstanceLog = DateTime.UtcNow;

        public _xx_xxxxxxxxx__xxx(IDependencyResolver resolver, WelreLio._xxx_____xx_x_x_xx__x._xx__xx___x__xx__x____._xx_x__x__xxxx_xx_xxx_xx sessionService,
            WelreLio._xxx_____xx_x_x_xx__x.__xx__x_x_xx_x____x__x__._xx_xx__xx____x___xxxxx sessionRegistry)
        {
            _resolver = resolver;
            _sessionService = sessionService;
            _sessionRegistry = sessionRegistry;
        }

        /// <summary>
        /// The report check runs before the add, so a report triggered here leaves out the new
        /// instance; TryAdd returns false and keeps the existing entry when the Guid is already
        /// present, and that result is discarded.
        /// </summary>
        public void ___xx_x__x_x_x_xxx_xx__x(_x_x_xx__x_____xxx_xx_ instance)
        {
            LogInstancesIfDue();
            _instances.TryAdd(instance.____x__x_xx___x_xx__x_x_, instance);
        }

        private void LogInstancesIfDue()
        {
            // If the last report was nine minutes ago the method returns here; at ten minutes or
            // more it builds a new one.
            if (DateTime.UtcNow - _lastInstanceLog < InstanceLogInterval) return;

            var builder = new StringBuilder();
            builder.Append(DecodeString("?6`ir{|ENWX¡ª³´½\u0086\u008F\u0090\u009A\u0082½½¤¸\u008A\u009FÒ»sifx^KEF\\83=ut", "")                    +
                           $"{_instances.Count}" +
                           DecodeString("", ""));

            // This counter caps the per-instance list, and it is reset before the brain list
            // reuses it.
            var count = 0;
            foreach (var item in _instances)
            {
                // Each line holds the instance's __x_xxx__xxx_xx_x__x___ value, the
                // _xxxx_x_x_xx_xxx_x_xx_xx of its __x__x_xxxxxx___xxx___x (empty when that is
                // null, through ?.) and its _xx_x_xxxxx_xxxx_xxx__.
                builder.Append(DecodeString("", ")\u0083»ûà\u0087y") +
                               $"{item.Value.__x_xxx__xxx_xx_x__x___}" +
                               DecodeString("", "") + item.Value.__x__x_xxxxxx___xxx___x?._xxxx_x_x_xx_xxx_x_xx_xx +
                               DecodeString("\u000CO\u001A\u0014;.18'\u0004\u001C\råÿú¯¼", ":\tl|ÌV\u000E") +
                               item.Value._xx_x_xxxxx_xxxx_xxx__                                                                                                     +
                               DecodeString("©", "\tghÊmÕ\u0011Ç+È!"));
                count++;
                // After the tenth entry a note with the count is appended and the loop stops, so
                // with 25 instances only 10 are listed while the header still shows 25.
                if (count == 10)
                {
                    builder.Append(DecodeString("dJ*<#?\u0005H\u000E\u0010\táù²ÿÉÕÝÁ\u009C", "c\u0084\u008DÁ\u0017FAÇ1Ðá7ÁÈ;") +
                                   $"{count}"                                      +
                                   DecodeString("üÓ", "#x=ù¶\u0004Yw\u008AT"));
                    break;
                }
            }

            builder.Append(DecodeString("½", "\u009B~l1¦|B"));
            builder.Append(DecodeString("", ""));
            builder.Append(DecodeString("", ""));

            // Counts instances per _xx_x_xxxxx_xxxx_xxx__ value, largest group first, with no cap
            // on this list; for example, values A, A, B give A with 2 and then B with 1.
            foreach (var context in _instances.Values.GroupBy(instance =>
                                                                  instance._xx_x_xxxxx_xxxx_xxx__)
                                              .Select(group => new
                                              {
                                                  UsageContext = group.Key, Count = group.Count()
                                              })
                                              .OrderByDescending(usage =>
                                                                     usage.Count)
                                              .ToList())
                builder.Append(DecodeString("*õìóþáÆÞÃÛ½¸éú", "¥ñìú\t") +
                               context.UsageContext                                 +
                               DecodeString("", "mªûÛ") +
                               $"{context.Count}"             +
                               DecodeString("¨", "\u009Ex¾Ì¤×ÐS"));


            builder.Append(DecodeString("Ô", "\u000Cê7°\u0017¾\u0016D9ì£"));

            builder.Append(DecodeString("kAU48*2}\u0006\u0012R;òæçû¼äÿøü\u0085Ì", "¦FÕi|S\u0005ÁC"));
            builder.Append(DecodeString("xqng\\URK@¹¶¯¤\u009D\u009A\u0093\u0088\u0081þ÷ìåÕ", ""));

            // Groups instances by __x_xxx__xxx_xx_x__x___, takes each group's name from its first
            // instance and counts distinct ____xxxxx_xx_xx_xxxx_x_ values; instances whose
            // __x__x_xxxxxx___xxx___x is null add a single shared null to that distinct count.
            var grouped = _instances.Values
                                    .GroupBy(instance => instance.__x_xxx__xxx_xx_x__x___)
                                    .Select(g => new
                                    {
                                        BrainId            = g.Key,
                                        Name               = g.First().__x__x_xxxxxx___xxx___x?._xxxx_x_x_xx_xxx_x_xx_xx,
                                        DistinctUserCount = g.Select(c => c.__x__x_xxxxxx___xxx___x?.____xxxxx_xx_xx_xxxx_x_).Distinct().Count(),
                                        Count             = g.Count()
                                    })
                                    .OrderByDescending(brain => brain.Count)
                                    .ToList();

            // Resetting the shared counter gives the brain list its own cap of ten.
            count = 0;
            foreach (var item in grouped)
            {
                builder.Append(DecodeString("", "¥*\u009Fì\u009A>xu")                                      +
                               $"{item.BrainId}"                                                                     +
                               DecodeString("", "") + item.Name                                                +
                               DecodeString("_ú\u00AD×ô×ÇÄ\u008D\u009E", "") + $"{item.Count}"                   +
                               DecodeString("m({&\0\u0003\u0003\u0017ëïçºôÛÊÄÎþë", "4ÊÎ\u007F") + $"{item.DistinctUserCount}" +
                               DecodeString("}", "8²\n\u0082¸í\u009DÙ"));
                count++;
                if (count == 10)
                {
                    builder.Append(DecodeString("", "f®\\\u000B\u0019^") +
                                   $"{count}"                                         +
                                   DecodeString("\u009F²", "ÁÖÕC¬\u0092Åù"));
                    break;
                }
            }

            builder.Append(DecodeString("]T", "õ\u0085<\u009F¶"));

            // The whole report goes out as one log message with an empty argument array.
            _logger.___x_x__x_xx__x_xx_____x(____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(builder.ToString(), Array.Empty<object>()));

            // Updated only after the message is logged, so an exception while building or logging
            // leaves the report due on the next call.
            _lastInstanceLog = DateTime.UtcNow;
        }

        /// <summary>
        /// Removes an instance from the list of known instances. When it was the last instance of its brain,
        /// welrelio's session is released and, if notifyClose is true, the instance is told to close it
        /// </summary>
        public void _x____x_x__xx________x_(_x_x_xx__x_____xxx_xx_ instance, bool notifyClose)
        {
            // A null argument is only logged, and nothing is removed or released.
            if (instance == null)
                _logger.___x_x__x_xx__x_xx_____x(____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(DecodeString("\u001F?*:\u0001\u0004\u0007\u000FçûÒåÿÌÂðÕ¯¼ª®©ÄÆßÙczn\u007FsgD\\M%?:u5\u0010J\u001F\r\u0013ê¡´õÍÝØÞÐ¢ì§µÁ\u008C\u0080", ""), Array.Empty<object>()));
            else
            {
                // The out argument overwrites the parameter: when the Guid is absent TryRemove
                // sets it to null, and when it is present it holds the stored instance rather than
                // the caller's object.
                _instances.TryRemove(instance.____x__x_xx___x_xx__x_x_, out instance);
                // Runs after the removal, so a report triggered here already leaves out the
                // removed instance.
                LogInstancesIfDue();

                // The branches run in this order: not found, no __x__x_xxxxxx___xxx___x, last
                // instance of its session, and other instances still present.
                if (instance == null)
                    _logger.___x_x__x_xx__x_xx_____x(
                                                     ____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(
                                                                                                      DecodeString(
                                                                                                                   "4\u0006\u001D\u0013\u001AíøæüÒåÜÔÕ\u00AD\u0089¾¶«\u0083\u0095\u0080Û.'1zmGDZx-'$2&\u0011L\u001A\t¡æúúñ",
                                                                                                                   "\u007FSd*\u001C"),
                                                                                                      Array.Empty<object>()));
                else if (instance.__x__x_xxxxxx___xxx___x == null)
                    _logger.___x_x__x_xx__x_xx_____x(
                                                     ____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(
                                                                                                      DecodeString("",
                                                                                                                   "´Ò}]¡~ì"),
                                                                                                      Array.Empty<object>()));
                else if (_xxx_x_______x_xx_x_(instance.__x__x_xxxxxx___xxx___x._x_xx___x_xx_x_xxx___xx).Count() ==
                         0)
                {
                    // Reached when the deferred query, which reads _instances only now and so
                    // after the removal, finds no other instance of this session; the removed
                    // instance cannot count itself.
                    _logger.___x_x__x_xx__x_xx_____x(____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(
                                                                                                      DecodeString(
                                                                                                                   "ËÅÊÁÃÕ\u00AD\u00ADñ\u00AD±\u0093\u009E\u0091\u009F#HcyvHjFZ2!p11\u0017L1\u0008àááßù\u009E\u008BÉ\u0089½ëî\u0080¯\u0086\u0098¸\u009C:'u$a",
                                                                                                                   "\u0081¯@(%õPå\u0013"),
                                                                                                      new object[]
                                                                                                      {
                                                                                                          instance.__x__x_xxxxxx___xxx___x._xxx_xx__xxxxxx_xx_xx_xx,
                                                                                                          instance.__x__x_xxxxxx___xxx___x.____xxxxx_xx_xx_xxxx_x_
                                                                                                      }));

                    // The instance is asked to close only when the caller passes notifyClose and
                    // the ____x__x__xx_x____x__x_x flag of its __x__x_xxxxxx___xxx___x is false;
                    // the release steps below run either way.
                    if (notifyClose && !instance.__x__x_xxxxxx___xxx___x.____x__x__xx_x____x__x_x)
                        instance.____x_____x_xx_xx_xx_xx();

                    // The session service call comes first and the registry call second, both on
                    // the same session object.
                    _sessionService._x__xx_x___xx__xx_x__xx(instance.__x__x_xxxxxx___xxx___x._x_xx___x_xx_x_xxx___xx);
                    _sessionRegistry.__x_x__x_x___xxx_x_____x(instance.__x__x_xxxxxx___xxx___x._x_xx___x_xx_x_xxx___xx);
                    // TryRemove decides, not the ContainsKey check: if the entry is already gone,
                    // nothing is disposed here, and because removal comes before Dispose, later
                    // lookups in this map never return the disposed collection.
                    if (_usageContextCollections.ContainsKey(instance.__x__x_xxxxxx___xxx___x._x_xx___x_xx_x_xxx___xx._xxx__xxxxx_x___x_x__xxx))
                    {
                        if (_usageContextCollections.TryRemove(instance.__x__x_xxxxxx___xxx___x._x_xx___x_xx_x_xxx___xx._xxx__xxxxx_x___x_x__xxx,
                                                               out var usageContextCollection))
                            usageContextCollection.Dispose();
                    }
                }
                else
                    _logger.___x_x__x_xx__x_xx_____x(
                                                     ____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(
                                                                                                      DecodeString(".\t\u0016\nèæè¶ßÖÊÛ×\u0087µ¯¥´Ã\u008C\u009E\u008A E|tuMcU\u0002\u001F=})wB<\u0003\u0012\u000CÌè©ºÚ\u0099Ò",
                                                                                                                   "\u008FÔÃ=\t"),
                                                                                                      new object[]
                                                                                                      {
                                                                                                          instance.__x__x_xxxxxx___xxx___x._xxx_xx__xxxxxx_xx_xx_xx,
                                                                                                          instance.__x__x_xxxxxx___xxx___x.____xxxxx_xx_xx_xxxx_x_
                                                                                                      }));
            }
        }

        /// <summary>
        /// Gets the existing UsageContextCollection for the given brain or makes a new one and returns it
        /// </summary>
        public __xx_x__x____xxxxxx__xx ___x__xxxx_xx_xxx__xx_(___xx_xxxxx__x____xx_xx brain)
        {
            // Check-then-add: when two callers race, both may build a collection, but TryAdd
            // stores only the first and the final indexer read returns whichever one is stored.
            if (!_usageContextCollections.ContainsKey(brain._x_xx___x_xx_x_xxx___xx._xxx__xxxxx_x___x_x__xxx))
            {
                // A fresh collection is bound to the brain and then set up by two calls in this
                // order; refresh repeats the same two after its own first call.
                var usageContextCollection = _resolver.__x_xxx___xxxx__x__x_xx<__xx_x__x____xxxxxx__xx>();

                usageContextCollection.__xxx__x___x_x_xxxx_xxx_(brain);
                usageContextCollection._xxx_x_x__xxxxxxxx__x__x();
                usageContextCollection._xx___x_x_xx_xx______x_x();

                _usageContextCollections.TryAdd(brain._x_xx___x_xx_x_xxx___xx._xxx__xxxxx_x___x_x__xxx,
                                                usageContextCollection);
            }

            // Reads back from the map instead of returning the local, so each caller gets the
            // stored collection.
            return _usageContextCollections[brain._x_xx___x_xx_x_xxx___xx._xxx__xxxxx_x___x_x__xxx];
        }

        /// <summary>
        /// Returns a thread-safe IEnumberable of the currently known instances
        /// </summary>
        public IEnumerable<_x_x_xx__x_____xxx_xx_> __x_x__xx______xxxx__xxx() { return _instances.Values; }

        /// <summary>
        /// Gets all the instances that belong to the given brain session
        /// </summary>
        public IEnumerable<_x_x_xx__x_____xxx_xx_> _xxx_x_______x_xx_x_(__x__x_xxxxxx_x__xx____
                                                                            session)
        {
            // The query is deferred and reads _instances again each time it is enumerated; an
            // instance matches only when its __x_xxx__xxx_xx_x__x___ equals the session's
            // _______xxx__xx_______x_ and the _xxx__xxxxx_x___x_x__xxx reached through
            // _x_x_xxx__xx__xx__x_xxx_._____xxx______xx_x__x___ equals the session's own.
            return _instances.Select(pair => pair.Value).Where(instance =>
                                                                   instance.__x_xxx__xxx_xx_x__x___ ==
                                                                   session.
                                                                       _______xxx__xx_______x_ &&
                                                                   instance.
                                                                       _x_x_xxx__xx__xx__x_xxx_._____xxx______xx_x__x___.
                                                                       _xxx__xxxxx_x___x_x__xxx ==
                                                                   session.
                                                                       _xxx__xxxxx_x___x_x__xxx);
        }

        /// <summary>
        /// Refreshes the usage context collection of the given brain, if there is one
        /// </summary>
        public void __xxxxx_____xx_xxx_xx__x(___xx_xxxxx__x____xx_xx
                                             brain)
        {
            // Sessions without a collection are skipped, because this method does not create one.
            if (!_usageContextCollections.ContainsKey(brain._x_xx___x_xx_x_xxx___xx._xxx__xxxxx_x___x_x__xxx)) return;
            var usageContextCollection =
                _usageContextCollections[brain._x_xx___x_xx_x_xxx___xx._xxx__xxxxx_x___x_x__xxx];
            // Unlike creation, the refresh starts with _x__x____x______xx___x_ and then makes the
            // two setup calls.
            usageContextCollection._x__x____x______xx___x_();
            usageContextCollection._xxx_x_x__xxxxxxxx__x__x();
            usageContextCollection._xx___x_x_xx_xx______x_x();
        }

        /// <summary>
        /// Records a heartbeat for the given brain session
        /// </summary>
        public void ____x___xxx__x__x_x_x__x(__x__x_xxxxxx_x__xx____ session)
        {
            // The indexer adds the key or replaces its time, so only the latest heartbeat is kept.
            _heartbeats[session._xxx__xxxxx_x___x_x__xxx] = DateTime.UtcNow;
        }

        /// <summary>
        /// Sums the first four key characters, truncated to a char, into an offset, then XORs the
        /// character at position i with (offset + 7·i) % 255; for example, an offset of 300 gives
        /// 45 at position 0 and 52 at position 1.
        /// </summary>
        private static string DecodeString(string encoded,
                                           string key)
        {
            var asb = (char)(key[0] + key[1] +
                             key[2] + key[3]);
            var ichar = encoded.ToCharArray();
            // Because % binds tighter than ^, the modulo is applied before the XOR, and running
            // the method twice with the same key gives back the input.
            for (var ib = 0; ib < ichar.Length; ib++) ichar[ib] = (char)(ichar[ib] ^ (asb + ib * 7) % 255);
            return new string(ichar);
        }

        public DateTime? __xx__xxxx__x_x_x_xxxx__(__x__x_xxxxxx_x__xx____ session)
        {
            // Returns null for a session that has not yet sent a heartbeat.
            if (_heartbeats.ContainsKey(session._xxx__xxxxx_x___x_x__xxx)) return _heartbeats[session._xxx__xxxxx_x___x_x__xxx];
            return null;
        }
    }
}
