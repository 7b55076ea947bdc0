/*
 * Answers the base class's lookup hooks from in-memory concurrent dictionaries that the caller
 * supplies and may share. These hold thoughts, links and entries by id, plus per-thought sets of
 * link ids and entry ids. Link and entry lookups go from a thought's id set to the object
 * dictionaries, and the child-link query is built on the link lookup. The source object supplies
 * the base constructor's argument, answers the flag query and provides the store used for the key
 * check.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using WelreLio._____x__x__x__xxx_______;
using WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_;
using WelreLio._____x__x__x__xxx_______._xxx_x__x___xxxx__x_xx_;
using WelreLio._____x__x__x_xx___x_x_;

namespace WelreLio._xx_x_____x___x
{
    public class _x_x_x_x_xx__x_x_x_xx___ : ___x_xxx___x__xxxx_xx___
    {
        private static string Decode(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);

        readonly _____xx_x_xxxxx_xxxxxx_ _source;

        /// <summary>
        /// The constructor replaces each initialized dictionary with the caller's, so these initial
        /// instances are discarded.
        /// </summary>
        readonly ConcurrentDictionary<Guid, _xx_xxxx_x___x__x_x_xx__> _thoughts
            = new ConcurrentDictionary<Guid, _xx_xxxx_x___x__x_x_xx__>();

        readonly ConcurrentDictionary<Guid, ThoughtLink> _links
            = new ConcurrentDictionary<Guid, ThoughtLink>();

        readonly ConcurrentDictionary<Guid, _xxxx__x_x____xx_____> _entries
            = new ConcurrentDictionary<Guid, _xxxx__x_x____xx_____>();

        /// <summary>
        /// Holds only ids; the objects live in _links and _entries, so an id here may have no
        /// matching object.
        /// </summary>
        readonly ConcurrentDictionary<Guid, __xx___xxxx_xx_x______xx<Guid>>
            _linkIdsByThought = new ConcurrentDictionary<Guid, __xx___xxxx_xx_x______xx<Guid>>();
        readonly ConcurrentDictionary<Guid, __xx___xxxx_xx_x______xx<Guid>>
            _entryIdsByThought = new ConcurrentDictionary<Guid, __xx___xxxx_xx_x______xx<Guid>>();


        public _x_x_x_x_xx__x_x_x_xx___(
            ConcurrentDictionary<Guid, _xx_xxxx_x___x__x_x_xx__> thoughts,
            ConcurrentDictionary<Guid, ThoughtLink> links,
            ConcurrentDictionary<Guid, _xxxx__x_x____xx_____> entries,
            ConcurrentDictionary<Guid, __xx___xxxx_xx_x______xx<Guid>>
                linkIdsByThought,
            ConcurrentDictionary<Guid, __xx___xxxx_xx_x______xx<Guid>> entryIdsByThought,
            _____xx_x_xxxxx_xxxxxx_ source
            ) : base(source.___xxxx_x__xx__x_xx__xx.____xxx______x_xx______x)
        {
            _source = source;

            _thoughts = thoughts;
            _links = links;
            _entries = entries;
            _linkIdsByThought = linkIdsByThought;
            _entryIdsByThought = entryIdsByThought;
        }

        /// <summary>
        /// Keeps, for each thought in the set, its Normal, Type or SubTagOf links with Child
        /// relation whose A side is also in the set. A link listed under two thoughts in the set is
        /// added once for each. ignoreMissing is passed through, so missing links throw when it is
        /// false.
        /// </summary>
        protected override List<ThoughtLink> __x_xxx_xx__x__x_x_____x(HashSet<Guid> thoughtIds, bool ignoreMissing)
        {
            var childLinks = new List<ThoughtLink>();
            foreach (var thoughtId in thoughtIds)
            {
                var matching = __x_x_x___xxx___xx__x___(thoughtId, ignoreMissing)
                    .Where(link => (link.Meaning == _x_x_x___x_xx_x__x__x___.Normal
                                    || link.Meaning == _x_x_x___x_xx_x__x__x___.Type
                                    || link.Meaning == _x_x_x___x_xx_x__x__x___.SubTagOf)
                                   && link.Relation == ___x_xxxxxx__x_x_x_x__.Child
                                   && thoughtIds.Contains(link.ThoughtIdA))
                    .ToList();
                childLinks.AddRange(matching);
            }
            return childLinks;
        }

        /// <summary>
        /// Passes straight through to the source.
        /// </summary>
        protected override Boolean __xxxxxxx_____x_xx__(Guid thoughtId, Boolean flag)
        {
            return _source._x_xxx__x_xx_xx_xxxxxx__(thoughtId, flag);
        }


        /// <summary>
        /// Ids with no stored thought are skipped without error, and the order follows the
        /// HashSet's enumeration.
        /// </summary>
        protected override List<_xx_xxxx_x___x__x_x_xx__> _x__xxx_xx__x___x____xxx(HashSet<Guid> thoughtIds)
        {
            var thoughts = new List<_xx_xxxx_x___x__x_x_xx__>();
            foreach (var id in thoughtIds)
            {
                _xx_xxxx_x___x__x_x_xx__ thought;
                if (_thoughts.TryGetValue(id, out thought))
                {
                    thoughts.Add(thought);
                }
            }
            return thoughts;
        }
        /// <summary>
        /// A thought with no entry-id set gives an empty list whatever ignoreMissing is. Each found
        /// entry adds its inner member, not the stored object.
        /// </summary>
        protected override List<___x_____xxx__x_x_______> ___x_x__x__xx_x__xx___x_(
            Guid thoughtId, bool ignoreMissing)
        {            
            var entries = new List<___x_____xxx__x_x_______>();
            __xx___xxxx_xx_x______xx<Guid> entryIds;
            if(!_entryIdsByThought.TryGetValue(thoughtId, out entryIds))
            {
                return entries;
            }
            foreach (var id in entryIds)
            {
                _xxxx__x_x____xx_____ idInfo = null;
                if (_entries.TryGetValue(id, out idInfo))
                {
                    entries.Add(idInfo.___xx____xxxx_xx______x);
                } else if (!ignoreMissing)
                {
                    // Throws at the first id missing from _entries, and entries gathered so far
                    // are discarded with the exception.
                    throw new Exception(Decode("'\u0011\0\u0012\u001Dñé÷ºàÜÛ×Þ¬¦··\u0094Ç\u0099\u009C\u0088l+[]\0|"
                        , "") + id + Decode(".Zõç¯ôø\u0084ÂÜ\u0099£¦\u00AD½¹Í", "¼Mnú\u00ADíC~Ô\u0080Î\"ê"
                    ));
                }
            }
            return entries;
        }


        protected override List<ThoughtLink> __x_x_x___xxx___xx__x___(
            Guid thoughtId, Boolean ignoreMissing)
        {
            var links = new List<ThoughtLink>();
            // GetOrAdd stores an empty set for an unknown thought, so reading links adds a key as
            // a side effect. The new empty set is built on every call, even when the key exists.
            __xx___xxxx_xx_x______xx<Guid> ids = _linkIdsByThought.GetOrAdd(thoughtId, new __xx___xxxx_xx_x______xx<Guid>());
            var loopComplete = false;
            // If enumerating the id set throws InvalidOperationException, as enumerators do when
            // their collection changes mid-pass, the partial list is cleared and the pass restarts
            // until one completes. The missing-link Exception is a different type, so it is not
            // retried.
            while (loopComplete == false)
            {
                try
                {
                    foreach (var id in ids)
                    {
                        ThoughtLink result = null;
                        if (_links.TryGetValue(id, out result))
                        {
                            links.Add(result);
                        }
                        else if (!ignoreMissing)
                        {
                            throw new Exception(Decode(
                                "ÏéèúÅÙÑßâ\u0085¹¹µÅ\u009B\u009A\u008Ej)YS>~"
                                , "\u0015}Ì+C^þºuV\u000C") + id
                                + Decode(
                                "", "ä<\u0017qÑuX\u000Fi"
                                ));
                        }
                    }
                    loopComplete = true;
                }
                catch (InvalidOperationException)
                {
                    links.Clear();
                    continue;
                }
            }
            return links;

        }

        /// <summary>
        /// Same seed-and-XOR scheme as the class's other Decode overload.
        /// </summary>
        static String Decode(
            String text, String key)
        {
            var seed = (Char)(key[0] + key[1] + key[2] + key[3]);
            var array = text.ToCharArray();
            for (var i = 0; i < array.Length; i++)
            {
                array[i] = (Char)(array[i] ^ (seed + i * 7) % 255);
            }
            return new String(array);
        }

        /// <summary>
        /// Returns true only when the thought exists and holds a value under the ____xxx__ key
        /// whose DecimalValue is exactly 1. A missing key or any other value gives false.
        /// </summary>
        protected override bool ____xx___xxx_xxx_xxxx_(Guid thoughtId)
        {
            // The explicit cast throws InvalidCastException if the source's store is some other
            // type.
            _xx_xxxx_x___x__x_x_xx__ thought = ((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.________xxx_xx_x_xxx__xx._xxx_xxxx___xx__x_____xx<_xx_xxxx_x___x__x_x_xx__>)_source.____x__x____xx__x_x_)._xxxxxxx_x__x_x___xxxxx_(thoughtId);
            if (thought != null)
            {
                if (thought._xxxx__xxxxx_xx__x_xxxxx
                    .ContainsKey(____xxx__x____xx____xx__)
                    && thought
                        ._xxxx__xxxxx_xx__x_xxxxx[____xxx__x____xx____xx__]
                        .DecimalValue == Decimal.One)
                {
                    return true;
                }
            }
            else
            {
                // A missing thought is only logged with its id, and the method then returns false.
                Log.__xx_xx_xx_x__xxxx__x(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.
                    __x_xx_xx_xxx_x_xxxx_x_x(
                        Decode(
                        "\u00115#?A\u0006\0\u0002]íå²ÍÈÈÛÒÔ·\u009E¨¨º²\u009F\u0091\u009E9*"
                        , "~\u0088Øe\u0010Þò(<;z½") + String.Format("{0}", thoughtId), new object[0]));
            }
            return false;
        }

        /// <summary>
        /// One logger is shared by all instances and created when the class is first used.
        /// </summary>
        static readonly WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.ILogger Log = WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__xx_x_xxxx__x_x_x__x.GetLogger(
            Decode("\u008C·\u0083¯\u0086\u009Ajd?[pTH\u001Ax#*82\n\r\u0003\u0006\u001DéüÈäüÔÃðÌ©«ª°®",
            "\nÅ\u0002\u0007@ö"));
    }
}
