/*
 * Runs a text search, keeps only entity results, attaches each result's entity and drops forgotten
 * or private ones according to two class-level flags, logging elapsed time along the way. A
 * counting method repeats the search in exact-match mode and counts results whose thought name
 * equals the input, ignoring case. Other members work with files kept as attachments under one of
 * two constant locations. Importing either builds a new attachment record when no value exists for
 * that location, or streams the file into a location-specific routine. Lookups find an attachment
 * by its Location. Most calls pass the same id, __x_xx__xxxxx__xxxx_xx__._x___xxx_xx_xxx_x____xx,
 * to methods of __xx_____xx______xx_x_.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio._x__xx_____x____xx_xx_x_;
using WelreLio._xxxxx_xxxx__x_xx____x;
using WelreLio._xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx;
using System.Diagnostics;
using WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x;
using WelreLio._x__xx_____x____xx_xx_x_._xxxxx__x__x_xxxx___x__x;

namespace WelreLio._x__xx_____x____xx_xx_x_
{
    public abstract partial class ____x_____xx_x_x_xx___xx
    {
        /// <summary>
        /// Searches for the given text, keeps the results whose type is Entity, then hands them to
        /// __x_________x_____x_xxx_ with the second flag. The first flag decides whether the query
        /// is first passed through __xxx_xx____xxxxxx__x__x.
        /// </summary>
        public List<___x___xxxx_______xx_x> _x_xx__x_x__x_x______xx_(string _xxx_x_xxxxxxxx__xxxx_, bool _xxxxx_xx_xxx_x_x_x_____, bool ___x_x__xxxx____x_xx_x_, int _xxxxx_xx__xx_x_x__x_ = 100)
        {
            // One stopwatch covers the whole call and is never reset, so the second log entry
            // reports the search and filtering time together.
            var search = Stopwatch.StartNew();

            string query = _xxxxx_xx_xxx_x_x_x_____ ? _x_x____xx_xxxxxx__xxxx.__xxx_xx____xxxxxx__x__x(_xxx_x_xxxxxxxx__xxxx_) : _xxx_x_xxxxxxxx__xxxx_;

            // Blocking on Result makes this method synchronous; the calling thread waits until the
            // search task finishes.
            var searchResult = _x_x____xx_xxxxxx__xxxx.__x_x__x_____xxxxx(query,
                100,
                this
            ).Result;

            // Filter to include only Thoughts
            List<___x___xxxx_______xx_x> allResults = searchResult.__xx_x_xx_x_xxxxx_x_xx__.Where(___xxx_x___x_xx__xx_xxxx => ___xxx_x___x_xx__xx_xxxx.___x__x__xxxx_x__xxxxxx_ == __xxx___xxxxxxxx_x__x_xx.Entity).ToList();

            _x__xx__x_xx___xxx__xxxx._x_____xx______xx_x__x_x(WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(_____x_x__x__x_x__x__xxx("ª¯¶³ÿ®\u0093\u0096®ÿÝ", "§M¡2.¨\u001F") + search.ElapsedMilliseconds.ToString()));

            // The second flag decides whether results whose entity could not be resolved are still
            // returned.
            List<___x___xxxx_______xx_x> filtered = __x_________x_____x_xxx_(allResults, ___x_x__xxxx____x_xx_x_);
            _x__xx__x_xx___xxx__xxxx._x_____xx______xx_x__x_x(WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(_____x_x__x__x_x__x__xxx("\u008D¼þÁÍéꨜòÌ", ",\u0006¾m>\u0007Û") + search.ElapsedMilliseconds.ToString()));
            return filtered;
        }

        /// <summary>
        /// Counts how many exact-match results are thoughts named exactly like the input, ignoring
        /// case. The query is transformed before searching, but each name is compared against the
        /// raw input.
        /// </summary>
        public int ____xx______xx__x______(string __x____xx__x__x__x_x____, int _x_x______x__x_xx__xx_xx = 100)
        {
            int count = 0;
            var result = _x_x____xx_xxxxxx__xxxx.__x_x__x_____xxxxx(_x_x____xx_xxxxxx__xxxx.__xxx_xx____xxxxxx__x__x(__x____xx__x__x__x_x____), 100, this, null, null, _x_x____x_xxx_xxxxx_x_xx.ExactMatch);

            // Filter to include only Thoughts
            foreach (var result0 in result.Result.__xx_x_xx_x_xxxxx_x_xx__)
            {
                if (result0._xx_x__xxx___xxxx__x_xx_ == ___x__xx_xxxxxxxxxxxx_x.Entity)
                {
                    if (result0.___xx_x__xxxxx__x____ != null && result0.___xx_x__xxxxx__x____ is _x_x__xxxx_xxxx_____x thought)
                    {
                        // ToLower on both sides makes the match case-insensitive, so a thought
                        // named "Paris" counts for the input "PARIS".
                        if (thought.__x_xx_x___xxxx_xx_x.ToLower() == __x____xx__x__x__x_x____.ToLower())
                        {
                            count++;
                        }
                    }
                }
            }

            return count;
        }

        /// <summary>
        /// Resolves entities for the results and filters them. Ids are fetched in one batch, any
        /// misses are fetched one by one, each result without an entity gets the one found for its
        /// id, and then forgotten and private items are removed. The output keeps the input order.
        /// </summary>
        public List<___x___xxxx_______xx_x> __x_________x_____x_xxx_(List<___x___xxxx_______xx_x> _x_x__x_xxxx__x__x___, bool _x_x__x___xxxxxx_xxx___x)
        {
            // Maps each id to its resolved entity, whether a thought or a link, so every result
            // with that id can share one lookup.
            Dictionary<Guid, ISearchableEntity> thoughts = new Dictionary<Guid, ISearchableEntity>();

            // Only Entity results without the _x___x_x_x_____xx_xx___ mark are looked up. Distinct
            // keeps repeated ids from being fetched twice, so three results where two share an id
            // yield two ids.
            List<Guid> thoughtIds = _x_x__x_xxxx__x__x___.Where(___xxx_x___x_xx__xx_xxxx => ___xxx_x___x_xx__xx_xxxx.___x__x__xxxx_x__xxxxxx_ == __xxx___xxxxxxxx_x__x_xx.Entity && !___xxx_x___x_xx__xx_xxxx._x___x_x_x_____xx_xx___)
                .Select(___xxx_x___x_xx__xx_xxxx => ___xxx_x___x_xx__xx_xxxx._____x_xxxxxxx__xxxx_xx)
                .Distinct()
                .ToList();

            WelreLio._xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx._xxxxx_x_xxx___xxxxxx___ _x_x____x__x_xx__xxxxxx____x_ = _xxxxxx_x___xxxx_xxxxxx(thoughtIds, true);
            // If the batch fetch fails, the whole call returns an empty list, including results
            // that already carried an entity.
            if (!_x_x____x__x_xx__xxxxxx____x_._x___xxx_x_x__x_x_x__x_())
            {
                return new List<___x___xxxx_______xx_x>();
            }

            foreach (
                var ___x_____xx_____x_x__xx_ in
                _x_x____x__x_xx__xxxxxx____x_.Thoughts)
            {
                // Indexer assignment means a later entry with the same Id replaces an earlier one
                // instead of throwing.
                thoughts[___x_____xx_____x_x__xx_.Id] = ___x_____xx_____x_x__xx_;
            }

            // Ids the batch did not return are fetched one at a time, and the Link of each answer
            // is stored, so these misses are resolved as links.
            foreach (Guid _x_xxx_______xxx_xx_xx in thoughtIds.Where(_x_xxx_______xxx_xx_xx => !thoughts.ContainsKey(_x_xxx_______xxx_xx_xx)))
            {
                var _xx___xx_x_x_x_x_x_ = _x_x__x_xx___x__xx___xxx(_x_xxx_______xxx_xx_xx, true);
                thoughts[_x_xxx_______xxx_xx_xx] = _xx___xx_x_x_x_x_x_.Link;
            }

            List<___x___xxxx_______xx_x> _x___xxxx_xxxxx_x_xx =
                new List<___x___xxxx_______xx_x>();
            foreach (var ___xx____xx___x_xx__xxxx in _x_x__x_xxxx__x__x___)
            {
                // An entity the result already carries is kept. Only missing ones are filled, and
                // they stay null when the id has no entry in the map.
                if (___xx____xx___x_xx__xxxx.___xx_x__xxxxx__x____ == null)
                {
                    ___xx____xx___x_xx__xxxx.___xx_x__xxxxx__x____ = (thoughts.TryGetValue(
                                                                          ___xx____xx___x_xx__xxxx
                                                                             ._____x_xxxxxxx__xxxx_xx,
                                                                          out var _xx__xx_xx_x_x_x_x_) ? _xx__xx_xx_x_x_x_x_ : null);
                }

                if (___xx____xx___x_xx__xxxx.___xx_x__xxxxx__x____ != null)
                {
                    var ___x_____xxxxx_______ = ___xx____xx___x_xx__xxxx.___xx_x__xxxxx__x____;
                    if (___x_____xxxxx_______ is _x_x__xxxx_xxxx_____x thought)
                    {
                        // When _x___xxxxxxxx_xxxxx_x___ is false, any thought with a
                        // ForgottenDateTime is left out.
                        if (!_x___xxxxxxxx_xxxxx_x___ && thought.ForgottenDateTime.HasValue)  // Skip deleted
                        {
                            continue;
                        }

                        // When _x__x__xxx_x_x__x_xx_xx_ is true, thoughts whose ACType equals the
                        // converted Private value are left out.
                        if (_x__x__xxx_x_x__x_xx_xx_ &&
                            thought.ACType == WelreLio._x_x_xxx__x____x_xx_xx.__x___xx__x__xxxx_xx_x._xxx_x__xxx_xxx_x_xx__(__xxxx_xx__xxx__xx__x_x.Private))
                        {
                            continue;
                        }

                        // Add thought to the result list
                        _x___xxxx_xxxxx_x_xx.Add(___xx____xx___x_xx__xxxx);
                        continue;
                    }
                    else if (___x_____xxxxx_______ is _xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.__xxxx__xxx__xx_xxx_xx_x link)
                    {
                        // A link is judged by both of its endpoint thoughts, so both are loaded
                        // here.
                        var _xx___xx_x_x_x_x_x_ = ____x__xxxxxx___x_xxx(link.ThoughtIdA);
                        var thoughtB = ____x__xxxxxx___x_xxx(link.ThoughtIdB);

                        // The link is dropped if either endpoint is forgotten, unless forgotten
                        // items are allowed.
                        if (!_x___xxxxxxxx_xxxxx_x___ && (_xx___xx_x_x_x_x_x_.Thought.ForgottenDateTime.HasValue || thoughtB.Thought.ForgottenDateTime.HasValue))  // Skip deleted
                        {
                            continue;
                        }

                        // The link is dropped if either endpoint is private while the private
                        // filter is on.
                        if (_x__x__xxx_x_x__x_xx_xx_ &&
                            (_xx___xx_x_x_x_x_x_.Thought.ACType == WelreLio._x_x_xxx__x____x_xx_xx.__x___xx__x__xxxx_xx_x._xxx_x__xxx_xxx_x_xx__(__xxxx_xx__xxx__xx__x_x.Private) ||
                             thoughtB.Thought.ACType == WelreLio._x_x_xxx__x____x_xx_xx.__x___xx__x__xxxx_xx_x._xxx_x__xxx_xxx_x_xx__(__xxxx_xx__xxx__xx__x_x.Private)))
                        {
                            continue;
                        }

                        // If we have an override, use it
                        if (string.IsNullOrEmpty(link.__x_xx_x___xxxx_xx_x))
                        {
                            // With no name of its own, the link shows both endpoint names joined
                            // by a separator, so endpoints named A and B give A, the separator,
                            // then B.
                            ___xx____xx___x_xx__xxxx._x_xxx_xx_x__x_x_x_xx_ = _xx___xx_x_x_x_x_x_.Thought.__x_xx_x___xxxx_xx_x + _____x_x__x__x_x__x__xxx("\u00ADª»", "¿¬ÇÜ±·¯¨¾\u0093\u0082\u0091") + thoughtB.Thought.__x_xx_x___xxxx_xx_x;
                        }
                        else
                        {
                            // A non-empty name on the link is used as its display text unchanged.
                            ___xx____xx___x_xx__xxxx._x_xxx_xx_x__x_x_x_xx_ = link.__x_xx_x___xxxx_xx_x;
                        }

                        _x___xxxx_xxxxx_x_xx.Add(___xx____xx___x_xx__xxxx);
                    }
                    else
                    {
                        // Entities that are neither thoughts nor links pass through with no
                        // forgotten or private check.
                        _x___xxxx_xxxxx_x_xx.Add(___xx____xx___x_xx__xxxx);
                    }
                }
                else if (___xx____xx___x_xx__xxxx._x___x_x_x_____xx_xx___ || _x_x__x___xxxxxx_xxx___x)
                {
                    _x___xxxx_xxxxx_x_xx.Add(___xx____xx___x_xx__xxxx);
                }
                else
                {
                    // Any other unresolved result is dropped, and its id goes into the warning
                    // log.
                    var ___x____xxxxxxxxx__xx_ = $"{___xx____xx___x_xx__xxxx._____x_xxxxxxx__xxxx_xx}";
                    _x__xx__x_xx___xxx__xxxx.___x__xx___xxxxxxx_x____(WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(_____x_x__x__x_x__x__xxx("ùÚÑÏ¶¤º¼Â\u009A\u0095\u0096\u008Cee4iGZE[Je", "ÁÜÅFø\u009B<\tÙ©") + ___x____xxxxxxxxx__xx_ + _____x_x__x__x_x__x__xxx("", "ü\u000Eí~")));
                }
            }

            return _x___xxxx_xxxxx_x_xx;
        }

        /// <summary>
        /// Returns the cached value __xx______x__xx_x___ when the first flag is set and the cache
        /// is not null, and sets the out flag to show the cache was used. Otherwise it looks the
        /// attachment up by the first constant location, and that result may be null.
        /// </summary>
        public WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x__x_xx__x_x_xxx_xx_x __xxxx_xx_x_x_x_______x_(bool _xxxx_x_x_____x___x_xx__, out bool ___xx_x____x__xxxxxx_x)
        {
            // The out parameter must be assigned on every path, so it starts as false and is set
            // to true only on the cached path.
            ___xx_x____x__xxxxxx_x = false;

            if (_xxxx_x_x_____x___x_xx__ && __xx______x__xx_x___ != null)
            {
                ___xx_x____x__xxxxxx_x = true;
                return __xx______x__xx_x___;
            }

            return _x_xxxxxxx_xxx__xx_xx_(WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x__x_xx__x_x_xxx_xx_x._____x_xx__x___xxxx__x_x);
        }

        public void ______x___x__xx___x_xx__()
        {
            _x_xxx__x__x_x__xx___x_(WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x__x_xx__x_x_xxx_xx_x._____x_xx__x___xxxx__x_x);
        }

        public void __xxx__xxx_xxxxx_xxxx(string _xx_xxxxx__xxxxxxx__x)
        {
            __x__x__xxx__xxxx_xxxxx_(_xx_xxxxx__xxxxxxx__x, WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x__x_xx__x_x_xxx_xx_x._____x_xx__x___xxxx__x_x);
        }

        /// <summary>
        /// Passes the id and the text to ____x_x_xxx____x______xx. Only on success does it forward
        /// any non-empty String result and then call _xxxx___x___xx_____x_x_x with true. A failure
        /// does nothing.
        /// </summary>
        public void _xx_xxxxx_xxx_xx__x_xxxx(Guid _x_xxxx_________xx___x_, string __xx___x_x_xx___x_x_x_x_)
        {
            var thoughtResult = __xx_____xx______xx_x_.____x_x_xxx____x______xx(__x_xx__xxxxx__xxxx_xx__._x___xxx_xx_xxx_x____xx, _x_xxxx_________xx___x_, __xx___x_x_xx___x_x_x_x_);

            if (thoughtResult._x___xxx_x_x__x_x_x__x_())
            {
                if (!string.IsNullOrEmpty(thoughtResult.String))
                {
                    __xx__x_x___xxx_x__xxxx_.___x_____x__x___xx____._x__xx___x_x_xx__xxxxx(thoughtResult.String);
                }

                _xxxx___x___xx_____x_x_x(true);
            }
        }

        /// <summary>
        /// After calling _x_xxx__x__x_x__xx___x_ for the second location, it passes a new object
        /// built from the shared id's __x_xxxx_x____x__x___xx_ value and __x___xxxx__x_x______x__
        /// to the static __x___x__x__xx_xxxx_xxx_. _xxxxx_x____x__xx__x___ makes the same call
        /// after importing.
        /// </summary>
        public void _xxxxxx__x____x_xx__xx_x()
        {
            _x_xxx__x__x_x__xx___x_(WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x__x_xx__x_x_xxx_xx_x.__xx_xx_xx_xx_x_xxx);

            WelreLio._xxxxx_xxxx__x_xx____x.___x_xxx___xx_x_x______x.__x___x__x__xx_xxxx_xxx_(new WelreLio._xxxxx_xxxx__x_xx____x.___xxx_______x_x__xx_x__(__x_xx__xxxxx__xxxx_xx__.__x_xxxx_x____x__x___xx_.______xxxx_x_x_x_____xx_, __x___xxxx__x_x______x__, false));
        }

        public void _xxxxx_x____x__xx__x___(string _xx____x__x_xx_x_x_xxx_)
        {
            __x__x__xxx__xxxx_xxxxx_(_xx____x__x_xx_x_x_xxx_, WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x__x_xx__x_x_xxx_xx_x.__xx_xx_xx_xx_x_xxx);

            WelreLio._xxxxx_xxxx__x_xx____x.___x_xxx___xx_x_x______x.__x___x__x__xx_xxxx_xxx_(new WelreLio._xxxxx_xxxx__x_xx____x.___xxx_______x_x__xx_x__(__x_xx__xxxxx__xxxx_xx__.__x_xxxx_x____x__x___xx_.______xxxx_x_x_x_____xx_, __x___xxxx__x_x______x__, false));
        }

        /// <summary>
        /// Returns null without any lookup when __xxx_____x__xx_xxx__xx is set. Otherwise it reads
        /// the InternalFile attachments for the shared id and returns the first one whose Location
        /// equals the argument. It also returns null when the read fails or nothing matches.
        /// </summary>
        protected WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x__x_xx__x_x_xxx_xx_x _x_xxxxxxx_xxx__xx_xx_(string ___x____xxxxxxxxx__xx_)
        {
            if (!__x_xx__xxxxx__xxxx_xx__.__xxx_____x__xx_xxx__xx)
            {
                var _x_xx____xx_xxx_ = __xx_____xx______xx_x_.___xxx__xx_xx___x_xxxxx(__x_xx__xxxxx__xxxx_xx__._x___xxx_xx_xxx_x____xx, __x_xx__xxxxx__xxxx_xx__._x___xxx_xx_xxx_x____xx, WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x__x_xx__x_x_xxx_xx_x.____xx_x__x_xx__xx______.InternalFile);

                if (_x_xx____xx_xxx_._x___xxx_x_x__x_x_x__x_())
                {
                    return _x_xx____xx_xxx_.Data.Attachments.FirstOrDefault(__x_xx_xxxx_x_____x_ => __x_xx_xxxx_x_____x_.Location == ___x____xxxxxxxxx__xx_);
                }
            }

            return null;
        }

        public string _x_____xx__xxxx__xx___xx()
        {
            return ___xxxx_xxxx_x_x____(WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x__x_xx__x_x_xxx_xx_x.__xx_xx_xx_xx_x_xxx);
        }

        /// <summary>
        /// Imports a file for one of two location constants. When ___xxxx_xxxx_x_x____ returns null
        /// or empty for that location, a new record is built and handed to
        /// _xxx_xx____x_x__x____xx_. Otherwise the file is streamed into the routine for that
        /// location.
        /// </summary>
        private void __x__x__xxx__xxxx_xxxxx_(string __xxx__xx__x__xxx____, string _xxxx___xxxxxxx_xxxx_xx_)
        {
            string database = ___xxxx_xxxx_x_x____(_xxxx___xxxxxxx_xxxx_xx_);

            if (string.IsNullOrEmpty(database))
            {
                var _xxxxxx___xx__________xx__ = new _x__xx_____x____xx_xx_x_._xxxxx__x__x_xxxx___x__x._x____xxxxxxxxxxx___xx__(
                    new string[] { __xxx__xx__x__xxx____ },
                    __xx_xx__xx_xxx_x__x_xx_(WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_xxxxxx____xx____xxx__.String, new string[] { __xxx__xx__x__xxx____ }),
                    ___xxxxx____xx_x__xx_xx_._xxx_x_x_x____x_xx__x__x,
                    _xxxxxx__xx__x__xx____,
                    _x__x___xxxxx_x_xx___xxx,
                    () => { return new ____x__xxxxx__x_xx_xx__(__x___xxxx__x_x______x__, WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x__x_xx__x_x_xxx_xx_x.____xx_x__x_xx__xx______.InternalFile); },
                    WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x___x_x_x__x___x_xxxxx.___xxx____xxxxxxx_xxx_xx.Private,
                    null,
                    false);

                // Single requires exactly one entry; the record is built from a one-element path
                // array. Both properties get the location constant.
                _xxxxxx___xx__________xx__.____x_x_x_xxxxxxxxx__x_.Single().___xxxx__x_____xx__xxx = _xxxx___xxxxxxx_xxxx_xx_;
                _xxxxxx___xx__________xx__.____x_x_x_xxxxxxxxx__x_.Single()._xxx_x_x__xx___xx_x_xx_x = _xxxx___xxxxxxx_xxxx_xx_;

                _xxx_xx____x_x__x____xx_(_xxxxxx___xx__________xx__);
                return;
            }

            // The stream is disposed when the using block ends, so the routine that receives it
            // must finish reading before this method returns.
            using (var sourceStream = File.OpenRead(__xxx__xx__x__xxx____))
            {
                if (_xxxx___xxxxxxx_xxxx_xx_ == WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x__x_xx__x_x_xxx_xx_x._____x_xx__x___xxxx__x_x)
                {
                    __xx_____xx______xx_x_.__x__x_x__xx_x_xxxx__xx(__x_xx__xxxxx__xxxx_xx__._x___xxx_xx_xxx_x____xx, sourceStream);

                    // Only the first location runs this follow-up with the value read earlier; the
                    // second location does not.
                    _____xx______xxx_x_xxx(database);
                }
                else if (_xxxx___xxxxxxx_xxxx_xx_ == WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x__x_xx__x_x_xxx_xx_x.__xx_xx_xx_xx_x_xxx)
                {
                    __xx_____xx______xx_x_.__x_____x_xx_xxx______x(__x_xx__xxxxx__xxxx_xx__._x___xxx_xx_xxx_x____xx, sourceStream);
                }
                else
                {
                    // Any location other than the two constants throws. The callers shown in this
                    // file pass only those two.
                    throw new Exception(_____x_x__x__x_x__x__xxx("*èèìëÇÊÄÒÚåªº¶\u0084£\u008A\u008F", "\u0098ÿæèç§ï÷ñ\u0099\u0087\u0086ÿÿ\u008C\u0082\u0081\u008C\u0088\u008F\u0080\u0086\u007F"));
                }
            }
        }

        /// <summary>
        /// A null argument does nothing. Any other value, including an empty string, is passed on
        /// to both calls in order.
        /// </summary>
        protected void _____xx______xxx_x_xxx(string _x______x__x____x____xxx)
        {
            if (_x______x__x____x____xxx == null)
            {
                return;
            }

            __xx__x_x___xxx_x__xxxx_.___x_____x__x___xx____._x__xx___x_x_xx__xxxxx(_x______x__x____x____xxx);

            Ixlerio._xxx_x__xxx___x___x_xxx._xxx_x_xxxx__xxx_xxxx___.__xx_x_x_x_xxx_xxx_xxxx_._x_xxx__xx_____x____x__(_x______x__x____x____xxx);
        }

        protected WelreLio._xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx.__x__x__xxx_____x_x_xx_x __x_x_xxx____xxxx_xxx_()
        {
            var _xx__ = __xx_____xx______xx_x_.___x___xxxxx__x_x_x_x_(__x_xx__xxxxx__xxxx_xx__._x___xxx_xx_xxx_x____xx);

            // A failed read is replaced by a result built from an empty list, so callers get an
            // empty result instead of the failure.
            if (!_xx__._x___xxx_x_x__x_x_x__x_())
            {
                return WelreLio._xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx.__x__x__xxx_____x_x_xx_x._xxxx_x_xxxx_xxxxx_xx_xx(new List<__xxx__x____xxxx_xxx__>());
            }

            return _xx__;
        }

        public WelreLio._xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx.___x__xx_xx__xx_x_x_x__ _____xxxxxxx__x_x__x__x(Guid _x____xxxxx_x_xxxx_x__x_, bool _x_____x___xx_____x_x___)
        {
            // The scope object from ___x____xxx_xxx_xxx___x(null) is disposed when the call
            // returns or throws, so it covers exactly this one call.
            using (_xxx__x_xx_x_x__xx_xxx_x.___x____xxx_xxx_xxx___x(null))
            {
                return __xx_____xx______xx_x_._____xx__xx_xxx_x__xxx(__x_xx__xxxxx__xxxx_xx__._x___xxx_xx_xxx_x____xx, _x____xxxxx_x_xxxx_x__x_, _x_____x___xx_____x_x___);
            }
        }

        /// <summary>
        /// Does the same scoped work for a list of ids and forwards the Action&lt;int&gt; callback,
        /// which receives int values during the call.
        /// </summary>
        public WelreLio._xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx.___x__xx_xx__xx_x_x_x__ _x___x_xx_x__x_x_x_x___x(List<Guid> __x__x__x_xxxxxxx_xxxxxx, bool _xx_xxxxx_xxx_x_x_xxxxx, Action<int> ___x___xxx_x_xx_x_x__xx_)
        {
            using (_xxx__x_xx_x_x__xx_xxx_x.___x____xxx_xxx_xxx___x(null))
            {
                var result = __xx_____xx______xx_x_._garvabex_x_xxx_(__x_xx__xxxxx__xxxx_xx__._x___xxx_xx_xxx_x____xx, __x__x__x_xxxxxxx_xxxxxx, _xx_xxxxx_xxx_x_x_xxxxx, ___x___xxx_x_xx_x_x__xx_);
                return result;
            }
        }
    }
}
