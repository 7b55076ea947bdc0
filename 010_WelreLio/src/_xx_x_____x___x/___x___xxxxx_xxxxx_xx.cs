/*
 * Tracks registered items by their Guid and keeps one handler per source key string, which the
 * dependency resolver creates on first request. Unregistering an item removes it first. It then
 * uses the source filter to check whether any other registered item still matches the same source.
 * Only when none does it optionally release the item, notify the source service and cache, and
 * dispose and drop the handler for that source's key. A third map records the last UTC access time
 * per source key, and all three maps are concurrent dictionaries shared by every method.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using WelreLio._____x__x__x__xxx_______;
using WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx;
using WelreLio._xx_x_____x___x;


namespace WelreLio._xx_x_____x___x
{

    public class ___x___xxxxx_xxxxx_xx
    {
        static readonly ILogger _logger = __x__xx_x_xxxx__x_x_x__x.GetLogger(DecodeString("", "ýØ%@¶·"));

        readonly IDependencyResolver _resolver;
        readonly WelreLio._____x__x__x__xxx_______._xxx_x__x___xxxx__x_xx_._xx_x_xxxxxx____x____xx_ _sourceService;
        readonly WelreLio._____x__x__x__xxx_______.___x_____xx_x_x_xxxx___._xxx__xx_xxxxx__xxx_x_ _sourceCache;
        /// <summary>
        /// Keyed by each item's Guid property; both the unregister path and the source filter read
        /// from it.
        /// </summary>
        readonly ConcurrentDictionary<Guid, _xx_xx_x_xxx_xxxxxxxxxx> _registeredItems = new ConcurrentDictionary<Guid, _xx_xx_x_xxx_xxxxxxxxxx>();

        /// <summary>
        /// Holds one handler per source key string; handlers are added in the get-or-create method
        /// and disposed only when the last matching item is unregistered.
        /// </summary>
        readonly ConcurrentDictionary<string, _____xx_x_xxxxx_xxxxxx_> _handlersByKey = new ConcurrentDictionary<string, _____xx_x_xxxxx_xxxxxx_>();

        /// <summary>
        /// Holds the most recent UtcNow stamp per source key; entries are overwritten but never
        /// removed by this class.
        /// </summary>
        readonly ConcurrentDictionary<string, DateTime> _lastAccessTimes = new ConcurrentDictionary<string, DateTime>();




        public ___x___xxxxx_xxxxx_xx(IDependencyResolver resolver,
                                     WelreLio._____x__x__x__xxx_______._xxx_x__x___xxxx__x_xx_._xx_x_xxxxxx____x____xx_ sourceService,
                                     WelreLio._____x__x__x__xxx_______.___x_____xx_x_x_xxxx___._xxx__xx_xxxxx__xxx_x_ sourceCache)
        {
            _resolver = resolver;
            _sourceService = sourceService;
            _sourceCache = sourceCache;
        }

        public void __xxx_xxx______x_x___xx_(_xx_xx_x_xxx_xxxxxxxxxx item)
        {
            // TryAdd ignores an item whose Guid is already present, so the first registration for
            // an id wins and a duplicate call leaves the map unchanged.
            _registeredItems.TryAdd(item.__x__xxxxxx_x_xx____x___, item);
        }

        public void _x___x_x__xxxxxx_xx_xx__(_xx_xx_x_xxx_xxxxxxxxxx item, bool release)
        {

            if (item == null)
            {
                _logger._xxxxxx__xx_xxx_xxxx___x(__x__xx_x_xxxx__x_x_x__x.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(
                                                     DecodeString("(êù÷þÉÔÚÐÎ\u0081¸°±±¥\u0082\u009A\u008Ffre82\u000B\rVI# >\u00141\u000B\u0018\u0016\u0002õ¨æå½ÊÞÞÕìç\u00A0º¨\u008B\u0083\u009F\u009F sa5xL", "¸uåiL°¨°¢\u009E:b\u001Fd")), 39);

                return;
            }

            // The out argument overwrites the parameter: if the Guid was not registered, item
            // becomes null, and the next check turns that into a logged early return.
            _registeredItems.TryRemove(item.__x__xxxxxx_x_xx____x___, out item);

            if (item == null)
            {
                _logger._xxxxxx__xx_xxx_xxxx___x(__x__xx_x_xxxx__x_x_x__x.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(
                                                     DecodeString("", "")), 46);

                return;
            }

            // The item has already been removed, so this counts only other registered items that
            // still match its source; zero means this was the last one.
            if (_____xxx_xxx_x_____x_xx(item._xx_x_xx___xx____xxxxx._xxxx__x__x_x_x_______x_).Count() == 0)
            {
                _logger._xxxxxx__xx_xxx_xxxx___x(__x__xx_x_xxxx__x_x_x__x.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(
                                                     DecodeString("\u0010,=8(\u000C\u0002\u0014ZôæúåøÀ\u008BðË¡®\u00A0\u0092®\u0082\u009A\u0099Øfh|5^QKXVv\"wt R\u0014\\W+öéáÓÅ\u0092\u008FÍ\u008C¹", ""),
                                                     item._xx_x_xx___xx____xxxxx.____xxx______x_xx______x, item._xx_x_xx___xx____xxxxx.UserId), 52);

                // The release call happens only when the caller asks for it and the flag on the
                // item's property is false.
                if (release && !item._xx_x_xx___xx____xxxxx._xx_x________x___x)
                {
                    item.__xx_xx___xx___x_x___();
                }

                _sourceService._xx__xx______xx__xx__xx_(item._xx_x_xx___xx____xxxxx._xxxx__x__x_x_x_______x_);

                _sourceCache.__xx__xx__xxxxxx_x_x_x(item._xx_x_xx___xx____xxxxx._xxxx__x__x_x_x_______x_);





                // The ContainsKey test is followed by TryRemove, so if another thread removes the
                // handler in between, TryRemove returns false and nothing is disposed here.
                if (_handlersByKey.ContainsKey(item._xx_x_xx___xx____xxxxx._xxxx__x__x_x_x_______x_._xx__x_xx_xxxxxx_x__))
                {

                    _____xx_x_xxxxx_xxxxxx_ handler;

                    if (_handlersByKey.TryRemove(item._xx_x_xx___xx____xxxxx._xxxx__x__x_x_x_______x_._xx__x_xx_xxxxxx_x__, out handler))
                    {
                        handler.Dispose();
                    }
                }
            }
            else
            {
                _logger._xxxxxx__xx_xxx_xxxx___x(__x__xx_x_xxxx__x_x_x__x.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(
                                                     DecodeString("ÙüÅ×ÇÛÛã\u0088£¹¶\u0088ª\u0086\u009Asb1~pT\rvI# >\u001E:_L\u0008Jü¤¯ÃîÁÙûÝúçµä¡", "õpµvÎ"),
                                                     item._xx_x_xx___xx____xxxxx.____xxx______x_xx______x, item._xx_x_xx___xx____xxxxx.UserId), 70);
            }
        }

        public _____xx_x_xxxxx_xxxxxx_ _xxxx_x___xxx_xxx_xxx_x(__x_xxxxx_x_x____x_xxxx_ context)
        {

            // A new handler gets its three setup calls in order before it is stored; if another
            // thread adds one first, TryAdd fails and the lookup below returns the handler already
            // stored.
            if (!_handlersByKey.ContainsKey(context._xxxx__x__x_x_x_______x_._xx__x_xx_xxxxxx_x__))
            {
                _____xx_x_xxxxx_xxxxxx_ handler = _resolver.____x_x_xx__xxxxxx_x__xx<_____xx_x_xxxxx_xxxxxx_>();

                handler._xx____xxx__x_____x_x_x_(context);

                handler.__xx_xxxxxxx_x_xx____xxx();

                handler._xxx_xxx_____x_x_x_xxx_x();

                _handlersByKey.TryAdd(context._xxxx__x__x_x_x_______x_._xx__x_xx_xxxxxx_x__, handler);
            }

            return _handlersByKey[context._xxxx__x__x_x_x_______x_._xx__x_xx_xxxxxx_x__];
        }

        public IEnumerable<_xx_xx_x_xxx_xxxxxxxxxx> _____xxx_xxx_x_____x_xx(__x___x_x__x_x_xx_x_x_ source)
        {
            // The query is evaluated lazily, so each enumeration reflects the registrations
            // present at that moment; an item matches only when both compared properties equal the
            // source's.
            return _registeredItems.Select(pair => pair.Value)
                .Where(entry => entry.___x__x_xxxx__x__xxx__x_ == source.__xx_xxx__xx_xxx__xxx_ &&
                                entry.__x____x__xxx__xx_x__x_._____x_xx_xxxx_x_x____x_.___xxx__xx_xx__x__x___x_ ==
                                source.___xxx__xx_xx__x__x___x_);
        }

        public void _x__xx_xx__xx__xxxxx_x__(__x_xxxxx_x_x____x_xxxx_ context)
        {

            // Does nothing when no handler exists for the key; otherwise it makes one extra call,
            // then repeats the two calls used after creation.
            if (_handlersByKey.ContainsKey(context._xxxx__x__x_x_x_______x_._xx__x_xx_xxxxxx_x__))
            {
                _____xx_x_xxxxx_xxxxxx_ handler = _handlersByKey[context._xxxx__x__x_x_x_______x_._xx__x_xx_xxxxxx_x__];
                handler.__x___xx_xxx__xx_xx__xx_();
                handler.__xx_xxxxxxx_x_xx____xxx();
                handler._xxx_xxx_____x_x_x_xxx_x();
            }
        }

        public void ___x_x_____xx____x_xx_x_(__x___x_x__x_x_xx_x_x_ source)
        {
            _lastAccessTimes[source._xx__x_xx_xxxxxx_x__] = DateTime.UtcNow;
        }

        public DateTime? _xx______x_x___x_xxxx_x(__x___x_x__x_x_xx_x_x_ source)
        {
            // Returns null for a source key that the method above has never stamped.
            if (_lastAccessTimes.ContainsKey(source._xx__x_xx_xxxxxx_x__))
            {
                return _lastAccessTimes[source._xx__x_xx_xxxxxx_x__];
            }

            return null;
        }

        /// <summary>
        /// Each character is XORed with a mask built from seed, the sum of the key's first four
        /// characters, plus seven times the index. For seed 100, index 2 uses (100 + 14) % 255 =
        /// 114. The mask depends only on the key and the index, so running the method twice with
        /// the same key gives back the input.
        /// </summary>
        static string DecodeString(string encoded, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = encoded.ToCharArray();

            for (var i = 0; i < chars.Length; i++)
            {
                // The % operator binds tighter than ^, so the mask is reduced to the range 0–254
                // before the XOR.
                chars[i] = (char)(chars[i] ^ (seed + (i * 7)) % 255);
            }

            return new string(chars);
        }

    }
}
