/*
 * Ranks searchable entities against a query string in ordered tiers, and offers gated operations
 * that read, count, update or remove items through a store opened from, or carried by, a context.
 * The ranking method splits the query into words and a second token list, removes those tokens
 * from the text, and drops every entity whose name or secondary field matches a token. It then
 * fills the result tier by tier: exact, prefix, normalized prefix, substring, then all-words
 * matches. Each public method first checks a flag on its context and, when the flag is false,
 * returns the result built by `_xx_xx__x_x_x_xxx_x__xx_` instead of doing any work. Failures
 * inside the try blocks are logged with a numeric code and returned as an error result that
 * carries the exception message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Text.RegularExpressions;
using WelreLio._xxx__xxx__xx__x__x_xxxx;
using WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_;
using WelreLio.___xx_xxx_________xx_x__._xx_x__x_x_xx_xxx____xx;
using WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_;
using WelreLio.___xx_xxx_________xx_x__._____xxxxx____x_x_____x_;

namespace WelreLio.___xx_xxx_________xx_x__
{
    public partial class _____x_xx_____x_x_xx___
    {
        /// <summary>
        /// Returns the input entities reordered into tiers, each tier sorted by the nested
        /// comparer. An entity appears at most once, in the first tier it qualifies for. Entities
        /// that match no tier are left out. Entities that match any token from the out list are
        /// removed before ranking starts.
        /// </summary>
        private List<ISearchableEntity> _x_x_x__xx___x_x___xxx_(List<ISearchableEntity> _x__xx_xx__xx__x_xxx__, string __xx__x_xxx__x_x_x_xx)
        {
            // The elapsed time is read only once, in the log call near the end, so the figure
            // excludes the sort and append of the last tier.
            Stopwatch sw = new Stopwatch();

            sw.Start();

            // The returned collection holds the words that the all-words tiers require. The out
            // collection holds tokens that are both cut from the query text and used below to
            // exclude entities.
            var _x_xxx_x__x_x_xx___x_xxx = ___x_xx____xxxx_xxxx___(__xx__x_xxx__x_x_x_xx, false, out var ___xx__x_xx_x_x__x_xxx);

            var ___xxx_x_______x____xx__ = __xx__x_xxx__x_x_x_xx;

            // Each token is removed from the query text in up to three ways. Every occurrence
            // wrapped in the built strings is replaced with nothing. The token is then stripped
            // from the start and from the end by cutting its length plus 2 characters.
            foreach (var ____xx_x_xx_xx_x__xx in ___xx__x_xx_x_x__x_xxx)
            {
                ___xxx_x_______x____xx__ = ___xxx_x_______x____xx__.Replace(__x_xxxx___x_xxxxx_xx__x("]©", "\u0082¦\u0080Ó\u0018È[/XLòÊ09") + ____xx_x_xx_xx_x__xx + __x_xxxx___x_xxxxx_xx__x("¿", ""), "");

                // For a 3-character token, the first 5 characters are cut, so this assumes the
                // prefix built around the token is 2 characters long in total.
                if (___xxx_x_______x____xx__.StartsWith(__x_xxxx___x_xxxxx_xx__x("\u00A0", "®ê\tê¦%") + ____xx_x_xx_xx_x__xx + __x_xxxx___x_xxxxx_xx__x("x", "Ýù/QÍ8\u009B!2\u008E7")))
                {
                    ___xxx_x_______x____xx__ = ___xxx_x_______x____xx__.Substring(____xx_x_xx_xx_x__xx.Length + 2);
                }

                // Cuts the token length plus 2 from the end, matching the two-character lead that
                // the built string places before the token.
                if (___xxx_x_______x____xx__.EndsWith(__x_xxxx___x_xxxxx_xx__x("\u000F\u001B", "") + ____xx_x_xx_xx_x__xx))
                {
                    ___xxx_x_______x____xx__ = ___xxx_x_______x____xx__.Substring(0, ___xxx_x_______x____xx__.Length - (____xx_x_xx_xx_x__xx.Length + 2));
                }
            }

            // The trimmed text is the needle for the exact, prefix and substring tiers. The tiers
            // do not re-trim it.
            ___xxx_x_______x____xx__ = ___xxx_x_______x____xx__.Trim();

            var ___x_x_xx__xx__x_x_ = new List<ISearchableEntity>();

            var _xxx_____x_x__xx__x_x = new List<ISearchableEntity>();

            // A single comparer instance sorts every tier's bucket. The order inside each tier
            // therefore comes from it, while the order between tiers comes from the sequence
            // below.
            var x___x___xx__x_x_x_xx__x = new _____x_xx_____x_x_xx___._x______x_x_xxx__xxxxx();

            // Maps each entity to its transformed NameForSearch. Dictionary.Add throws if the
            // input holds the same entity twice, so the input must have no duplicates by the
            // entity's equality.
            var _xxxx_x_x___xx__ = new Dictionary<ISearchableEntity, string>();

            foreach (var x_x_x___xx__x_x_x__x in _x__xx_xx__xx__x_xxx__)
            {
                _xxxx_x_x___xx__.Add(x_x_x___xx__x_x_x__x, __xxxx_xx____xx_xx_xxx_.____xxx_x__xx___x_x__x_(x_x_x___xx__x_x_x__x.NameForSearch));
            }

            // A second map, built with a different transform, is used only by the normalized
            // prefix tier.
            var _x_xx__x_x_x____x___ = new Dictionary<ISearchableEntity, string>();

            foreach (var x__x_x______x_xx_x_ in _x__xx_xx__xx__x_xxx__)
            {
                var ____x_x_x__x_xx_x___xx_ = _x_x_x_xx____xxxx__x__._xx_x_x_x___xxx_x__xxxx_(x__x_x______x_xx_x_.NameForSearch);

                _x_xx__x_x_x____x___.Add(x__x_x______x_xx_x_, ____x_x_x__x_xx_x___xx_);
            }

            // Collects entities to drop: those where `_x__xx__x______x___xx__x` is true for any
            // token, tested against either the transformed name or the secondary text.
            var ___xx_xxxx__x_x_xx____ = new List<ISearchableEntity>();

            foreach (var x__x__x_x_x__x___x in _x__xx_xx__xx__x_xxx__)
            {
                string __x_x_x_xx__xx_x_x_x = null;

                // The secondary text is the Label for one entity type and the Description for
                // another. It stays null for other types and when the field is null, and that null
                // is still passed to the match test.
                switch (x__x__x_x_x__x___x)
                {
                    case _xxx_x__x_x_x_____xx__x x____x_x_xxx__x_x:
                        __x_x_x_xx__xx_x_x_x = x____x_x_xxx__x_x.Label;

                        if (__x_x_x_xx__xx_x_x_x != null)
                        {
                            __x_x_x_xx__xx_x_x_x = __xxxx_xx____xx_xx_xxx_.____xxx_x__xx___x_x__x_(__x_x_x_xx__xx_x_x_x);
                        }

                        break;
                    case __x_xxx_x____xx_xx_x_x x__x_x_xxxx_xx_:
                        __x_x_x_xx__xx_x_x_x = x__x_x_xxxx_xx_.Description;

                        if (__x_x_x_xx__xx_x_x_x != null)
                        {
                            __x_x_x_xx__xx_x_x_x = __xxxx_xx____xx_xx_xxx_.____xxx_x__xx___x_x__x_(__x_x_x_xx__xx_x_x_x);
                        }

                        break;
                }

                // The break stops after the first matching token, so each entity is added to the
                // drop list at most once.
                foreach (var _x_xx_x___x_x___xx_ in ___xx__x_xx_x_x__x_xxx)
                {
                    if (_x__xx__x______x___xx__x(_xxxx_x_x___xx__[x__x__x_x_x__x___x], _x_xx_x___x_x___xx_) || _x__xx__x______x___xx__x(__x_x_x_xx__xx_x_x_x, _x_xx_x___x_x___xx_))
                    {
                        ___xx_xxxx__x_x_xx____.Add(x__x__x_x_x__x___x);

                        break;
                    }
                }
            }

            // LINQ Except also removes duplicates from the remaining sequence. All later tiers
            // iterate this filtered list.
            _x__xx_xx__xx__x_xxx__ = _x__xx_xx__xx__x_xxx__.Except(___xx_xxxx__x_x_xx____).ToList();

            // start with an exact match

            foreach (var ____x___xx_x_xxx_ in _x__xx_xx__xx__x_xxx__)
            {
                // Tier 1 must run before tier 2. A name equal to the query would otherwise reach
                // the Substring call there, where Substring(query.Length, 1) on a string of
                // exactly that length throws.
                if (_xxxx_x_x___xx__[____x___xx_x_xxx_].Equals(___xxx_x_______x____xx__))
                {
                    if (!___x_x_xx__xx__x_x_.Contains(____x___xx_x_xxx_))
                    {
                        if (!_xxx_____x_x__xx__x_x.Contains(____x___xx_x_xxx_))
                        {
                            _xxx_____x_x__xx__x_x.Add(____x___xx_x_xxx_);
                        }
                    }
                }
            }

            // The sorted bucket is appended and then cleared so the next tier starts empty. The
            // Contains checks against the result list keep later tiers from adding the same entity
            // again.
            _xxx_____x_x__xx__x_x.Sort(x___x___xx__x_x_x_xx__x);

            ___x_x_xx__xx__x_x_.AddRange(_xxx_____x_x__xx__x_x);

            _xxx_____x_x__xx__x_x.Clear();

            // starts with

            foreach (var _x_x__x_xxx_x____ in _x__xx_xx__xx__x_xxx__)
            {
                // Prefix matches are split in two. This pass keeps only names whose next character
                // after the query matches the built pattern. The following pass takes the
                // remaining prefix matches, so pattern matches rank higher.
                if (_xxxx_x_x___xx__[_x_x__x_xxx_x____].StartsWith(___xxx_x_______x____xx__))
                {
                    if (!___x_x_xx__xx__x_x_.Contains(_x_x__x_xxx_x____))
                    {
                        if (!_xxx_____x_x__xx__x_x.Contains(_x_x__x_xxx_x____))
                        {
                            // Takes exactly one character at index query.Length. The name is
                            // longer than the query here, because equal names were already taken
                            // in tier 1.
                            if (Regex.Match(_xxxx_x_x___xx__[_x_x__x_xxx_x____].Substring(___xxx_x_______x____xx__.Length, 1), __x_xxxx___x_xxxxx_xx__x("I", "")).Success)
                            {
                                _xxx_____x_x__xx__x_x.Add(_x_x__x_xxx_x____);
                            }
                        }
                    }
                }
            }

            _xxx_____x_x__xx__x_x.Sort(x___x___xx__x_x_x_xx__x);

            ___x_x_xx__xx__x_x_.AddRange(_xxx_____x_x__xx__x_x);

            _xxx_____x_x__xx__x_x.Clear();

            // Catches prefix matches whose next character failed the pattern test. The
            // already-added entities are skipped by the result-list check.
            foreach (var x__xxx___x__xx_____xx in _x__xx_xx__xx__x_xxx__)
            {
                if (_xxxx_x_x___xx__[x__xxx___x__xx_____xx].StartsWith(___xxx_x_______x____xx__))
                {
                    if (!___x_x_xx__xx__x_x_.Contains(x__xxx___x__xx_____xx))
                    {
                        if (!_xxx_____x_x__xx__x_x.Contains(x__xxx___x__xx_____xx))
                        {
                            _xxx_____x_x__xx__x_x.Add(x__xxx___x__xx_____xx);
                        }
                    }
                }
            }

            _xxx_____x_x__xx__x_x.Sort(x___x___xx__x_x_x_xx__x);

            ___x_x_xx__xx__x_x_.AddRange(_xxx_____x_x__xx__x_x);

            _xxx_____x_x__xx__x_x.Clear();

            // starts with normalized

            foreach (var _x_xx_x______xx___xx_x in _x__xx_xx__xx__x_xxx__)
            {
                // Same prefix test against the second transform. It can match entities whose
                // first-transform name did not start with the query.
                if (_x_xx__x_x_x____x___[_x_xx_x______xx___xx_x].StartsWith(___xxx_x_______x____xx__))
                {
                    if (!___x_x_xx__xx__x_x_.Contains(_x_xx_x______xx___xx_x))
                    {
                        if (!_xxx_____x_x__xx__x_x.Contains(_x_xx_x______xx___xx_x))
                        {
                            _xxx_____x_x__xx__x_x.Add(_x_xx_x______xx___xx_x);
                        }
                    }
                }
            }

            _xxx_____x_x__xx__x_x.Sort(x___x___xx__x_x_x_xx__x);

            ___x_x_xx__xx__x_x_.AddRange(_xxx_____x_x__xx__x_x);

            _xxx_____x_x__xx__x_x.Clear();

            // contains

            foreach (var ___xx__xx_x_xx___x___ in _x__xx_xx__xx__x_xxx__)
            {
                // Substring anywhere in the transformed name. Prefix matches are already placed
                // and are skipped.
                if (_xxxx_x_x___xx__[___xx__xx_x_xx___x___].Contains(___xxx_x_______x____xx__))
                {
                    if (!___x_x_xx__xx__x_x_.Contains(___xx__xx_x_xx___x___))
                    {
                        if (!_xxx_____x_x__xx__x_x.Contains(___xx__xx_x_xx___x___))
                        {
                            _xxx_____x_x__xx__x_x.Add(___xx__xx_x_xx___x___);
                        }
                    }
                }
            }

            _xxx_____x_x__xx__x_x.Sort(x___x___xx__x_x_x_xx__x);

            ___x_x_xx__xx__x_x_.AddRange(_xxx_____x_x__xx__x_x);

            _xxx_____x_x__xx__x_x.Clear();

            // all words exist

            foreach (var _x_xxx__xxx__xx__x_x_____ in _x__xx_xx__xx__x_xxx__)
            {
                // All-words tier: every word from the first parse must occur in the transformed
                // name, in any order. With an empty word collection the test is true, so every
                // remaining entity lands here and the next tier adds nothing.
                if (!___x_x_xx__xx__x_x_.Contains(_x_xxx__xxx__xx__x_x_____))
                {
                    if (!_xxx_____x_x__xx__x_x.Contains(_x_xxx__xxx__xx__x_x_____))
                    {
                        // Starts true and turns false on the first missing word. For example,
                        // words "ab" and "cd" against the name "cd x ab" both occur, so the entity
                        // is added.
                        var x_xxxxxx_x_xx__x__x_ = true;

                        string ___x_xx__xxx__x_xxx_xx;

                        ___x_xx__xxx__x_xxx_xx = _xxxx_x_x___xx__[_x_xxx__xxx__xx__x_x_____];

                        foreach (var _x____xxxx_x____xxx_x in _x_xxx_x__x_x_xx___x_xxx)
                        {
                            if (___x_xx__xxx__x_xxx_xx.Contains(_x____xxxx_x____xxx_x) == false)
                            {
                                x_xxxxxx_x_xx__x__x_ = false;

                                break;
                            }
                        }

                        if (x_xxxxxx_x_xx__x__x_)
                        {
                            _xxx_____x_x__xx__x_x.Add(_x_xxx__xxx__xx__x_x_____);
                        }
                    }
                }
            }

            _xxx_____x_x__xx__x_x.Sort(x___x___xx__x_x_x_xx__x);

            ___x_x_xx__xx__x_x_.AddRange(_xxx_____x_x__xx__x_x);

            _xxx_____x_x__xx__x_x.Clear();

            // all in different fields this time

            foreach (var x_x_xx___xxx_x____xx in _x__xx_xx__xx__x_xxx__)
            {
                if (!___x_x_xx__xx__x_x_.Contains(x_x_xx___xxx_x____xx))
                {
                    if (!_xxx_____x_x__xx__x_x.Contains(x_x_xx___xxx_x____xx))
                    {
                        var _xxx_xx_x__xxx______x = true;

                        // Same all-words test, but the words may now be spread over the name plus
                        // extra fields appended with built separator strings.
                        string x___xxx_xx___xx______ = _xxxx_x_x___xx__[x_x_xx___xxx_x____xx];

                        // The type tag selects the cast. For one type the Label is appended; for
                        // CalendarEvent the Description and Location are appended. Any other type
                        // is tested on its name alone.
                        if (x_x_xx___xxx_x____xx.SearchableEntityType == _x_x_x_xxx____x__x_x__x_.__x_xx_x____xxxxx__x__xx)
                        {
                            x___xxx_xx___xx______ += __x_xxxx___x_xxxxx_xx__x("$", "\u009Dú\u0085å") + __xxxx_xx____xx_xx_xxx_.____xxx_x__xx___x_x__x_(((_xxx_x__x_x_x_____xx__x)x_x_xx___xxx_x____xx).Label);
                        }
                        else if (x_x_xx___xxx_x____xx.SearchableEntityType == _x_x_x_xxx____x__x_x__x_.CalendarEvent)
                        {
                            x___xxx_xx___xx______ += __x_xxxx___x_xxxxx_xx__x("Ç", "\u001Evåms3áD") + __xxxx_xx____xx_xx_xxx_.____xxx_x__xx___x_x__x_(((__x_xxx_x____xx_xx_x_x)x_x_xx___xxx_x____xx).Description);

                            x___xxx_xx___xx______ += __x_xxxx___x_xxxxx_xx__x("Ú", "") + __xxxx_xx____xx_xx_xxx_.____xxx_x__xx___x_x__x_(((__x_xxx_x____xx_xx_x_x)x_x_xx___xxx_x____xx).Location);
                        }

                        foreach (var __x__x_x_x___xxx_xx_xx_x in _x_xxx_x__x_x_xx___x_xxx)
                        {
                            if (x___xxx_xx___xx______.Contains(__x__x_x_x___xxx_xx_xx_x) == false)
                            {
                                _xxx_xx_x__xxx______x = false;

                                break;
                            }
                        }

                        if (_xxx_xx_x__xxx______x)
                        {
                            _xxx_____x_x__xx__x_x.Add(x_x_xx___xxx_x____xx);
                        }
                    }
                }
            }

            // Logs the trimmed query and the elapsed milliseconds with code 7977, after the last
            // tier is collected but before it is sorted.
            ___x_xx_xx__xxxxxx___.___xxx__xxxx__xxx____xxx(_xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(__x_xxxx___x_xxxxx_xx__x("", "Tåd\u0084X") + ___xxx_x_______x____xx__ + __x_xxxx___x_xxxxx_xx__x("", "ß\u0012·\u000B\u00A0Å½") + $"{sw.ElapsedMilliseconds}", new object[] { }), 7977);

            // The final tier is sorted and appended like the others. The combined list is then
            // returned.
            _xxx_____x_x__xx__x_x.Sort(x___x___xx__x_x_x_xx__x);

            ___x_x_xx__xx__x_x_.AddRange(_xxx_____x_x__xx__x_x);

            _xxx_____x_x__xx__x_x.Clear();

            return ___x_x_xx__xx__x_x_;
        }

        public ____xx_x_x_xxxx___xxx<List<__xxxx_x__x__x__x__x_xx_>> _xx___x_xxxxx______xx___(____xxxxx_xxxx_____xxx __xx__x__xxxx_x_xx______, string _xxx____x_xx___x_xx__xx, bool ___xx__x___x__xxxxxxx__, bool _x____xx_xxx___xxxx_xx)
        {
            // When the context flag is false, returns the gate result and does no query.
            if (!__xx__x__xxxx_x_xx______._xx_xx__x_xxxx_xxx_xxxxx)
            {
                return _____xx_xxxxxxx__x__xx<____xx_x_x_xxxx___xxx<List<__xxxx_x__x__x__x__x_xx_>>>._xx_xx__x_x_x_xxx_x__xx_();
            }

            // The four arguments are passed through unchanged. The returned list is wrapped as a
            // success without being inspected.
            var _xx___xx_xx_x_xx__xxx =
                _x_x__xxxxxxx_____xxxxx_.____xx_xxx__xx_xxx_xxxxx(
                    __xx__x__xxxx_x_xx______,
                    _xxx____x_xx___x_xx__xx,
                    ___xx__x___x__xxxxxxx__,
                    _x____xx_xxx___xxxx_xx);

            return ____xx_x_x_xxxx___xxx<List<__xxxx_x__x__x__x__x_xx_>>.__x_xx_x____xx_xx____xxx(_xx___xx_xx_x_xx__xxx);
        }

        public __x_x____xxx_x______xxx ___x_x_xx__xxx_x_x_xxx__(____xxxxx_xxxx_____xxx _x_x___xx__x____x_xxxxxx, Guid _x_____x__x_x_xxx_x_xx_x)
        {
            if (!_x_x___xx__x____x_xxxxxx._xx_xx__x_xxxx_xxx_xxxxx)
            {
                return _____xx_xxxxxxx__x__xx<__x_x____xxx_x______xxx>._xx_xx__x_x_x_xxx_x__xx_();
            }

            // The store is created from the context and disposed by the using block, whether the
            // method returns or throws.
            using (var __xxxxxx_x_x_xxxx_xxx___ = _x_x_x_x_x_______x_x___._x_x_x_xx___xx_xx_xx__x_(_x_x___xx__x____x_xxxxxx))
            {
                try
                {
                    var _x_x__x__xx_xx_____xx = __xxxxxx_x_x_xxxx_xxx___.___xxx_xx_x_x_xx__x_x_x_<_x____x____x_xx_x___x_xx>(_x_____x__x_x_xxx_x_xx_x);

                    // A loaded item whose source does not pass the `__xxxx__xxxxxx_xxx__x_xx`
                    // check gets the same result as a failed gate. A missing item skips this
                    // check.
                    if (_x_x__x__xx_xx_____xx != null && !__xxxx__xxxxxx_xxx__x_xx(_x_x___xx__x____x_xxxxxx, _x_x__x__xx_xx_____xx.SourceId, _x_x__x__xx_xx_____xx.SourceType))
                    {
                        return _____xx_xxxxxxx__x__xx<__x_x____xxx_x______xxx>._xx_xx__x_x_x_xxx_x__xx_();
                    }

                    // A null item, when the id is not found, is still wrapped as a success here.
                    return __x_x____xxx_x______xxx._x__x__xx__x_x_x_x_xxxx(_x_x__x__xx_xx_____xx);
                }
                catch (Exception x_xx_x___x__xxx____)
                {
                    ___x_xx_xx__xxxxxx___._xxxxx_xx__x_xx_xx__xxx_(_xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(__x_xxxx___x_xxxxx_xx__x("\u008DÍx", "µU\u001BÐ!KB£¹<8\u001BÛN"), new object[] { x_xx_x___x__xxx____ }), 8013);

                    // With a debugger attached the exception is rethrown after logging. Otherwise
                    // it becomes an error result holding the message.
                    if (System.Diagnostics.Debugger.IsAttached)
                    {
                        throw;
                    }

                    return _____xx_xxxxxxx__x__xx<__x_x____xxx_x______xxx>.__xx_xx_xx___x_x_xx_x_(new string[] { x_xx_x___x__xxx____.Message });
                }
            }
        }

        public __x_x____xxx_x______xxx __xxx__x______x__xx_x_xx(___xxxxx__xxx___x_x___xx _xx____x_x___x_xx____x_, Guid _x_xx_______xxx___x___x)
        {
            if (!_xx____x_x___x_xx____x_._xx___xxx_x_x__xxx__x_x_._____x__xxxxx__x____)
            {
                return _____xx_xxxxxxx__x__xx<__x_x____xxx_x______xxx>._xx_xx__x_x_x_xxx_x__xx_();
            }

            try
            {
                var _x_x__x__xx_xx_____xx = _xx____x_x___x_xx____x_.__xxxx___x___xx_xxx_x___.___xxx_xx_x_x_xx__x_x_x_<_x____x____x_xx_x___x_xx>(_x_xx_______xxx___x___x);

                // A missing id is only logged with code 8035. Control then falls through to the
                // empty success result, not to an error.
                if (_x_x__x__xx_xx_____xx == null)
                {
                    ___x_xx_xx__xxxxxx___.__xx_xxxxxxxx___xxxxx_xx(_xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(__x_xxxx___x_xxxxx_xx__x("¬\u0086Ð\u0096\u008ArlwsOL^C\u001E7)05\u0013\u000CO\u0010\u0012ñåö¹×ÏÇÙÙã«¥¬º\u008B\u009D\u0080\u0092mm1lp\u0006_QV-?5w0\n\u0018\u0016\t¡éüåøÐ\u008B", "J\u0097¨X\u0003m`=") + $"{_x_xx_______xxx___x___x}" + __x_xxxx___x_xxxxx_xx__x("", "Õ¢@¢\u0084Dp"), new object[] { }), 8035);
                }
                else
                {
                    // The linked item is derived from the loaded entity before the entity is
                    // passed to the later store call.
                    var linkedItem = _x_xx_x_x____xxxxx___xx_._x___x_xx_x_x____xx__(_x_x__x__xx_xx_____xx);

                    _xx____x_x___x_xx____x_.__xxxx___x___xx_xxx_x___._______x_xxxx_xx__x__<_x_xx_x_x____xxxxx___xx_>(linkedItem);

                    __x____xx_xx___xx__xx_.___x____xxx____x_xx_x___(_xx____x_x___x_xx____x_._xx___xxx_x_x__xxx__x_x_, _x_x__x__xx_xx_____xx, _x_xx_______xxx___x___x);

                    _xx____x_x___x_xx____x_.__xxxx___x___xx_xxx_x___._x__xxxx_xx___x_xx__x__x<_x____x____x_xx_x___x_xx>(_x_x__x__xx_xx_____xx);

                    // Records the change as DeletedNoteAsset with the entity's Name as the first
                    // text and null as the second, after the store calls have run.
                    _x_xxxxx_xx__xx_____x_xx(_xx____x_x___x_xx____x_, (_x___xxxxx________x_x__x)_x_x__x__xx_xx_____xx, _xx__x_x_xxx___xx_xx_x__._x_xxxxx____xx_xx____xx.DeletedNoteAsset, _x_x__x__xx_xx_____xx.Name, null);
                }
            }
            catch (Exception x_x_xxxxxx_x____xxx)
            {
                ___x_xx_xx__xxxxxx___.__xx_xxxxxxxx___xxxxx_xx(_xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(x_x_xxxxxx_x____xxx.Message, new object[] { }), 8047);

                return _____xx_xxxxxxx__x__xx<__x_x____xxx_x______xxx>.__xx_xx_xx___x_x_xx_x_(new List<string> { x_x_xxxxxx_x____xxx.Message });
            }

            // Success carries an empty list, not the processed item.
            return __x_x____xxx_x______xxx._x__x__xx__x_x_x_x_xxxx(new List<_x____x____x_xx_x___x_xx>());
        }

        public __x_x____xxx_x______xxx __xxx___xx_x_xxx__xx_(___xxxxx__xxx___x_x___xx __xxxx_x____xx___x___x, Guid ____xx_x_xxx_x______xxx, _x____x____x_xx_x___x_xx._xxx_x_xx_x__x___x_x_ ___x__xxxxxx___x_x____xx, string __xx__xxx_x_____xxxx____, Guid _xx___xxxxx__xxxx_x_x_x_, _x__xxxxx___x____x___xxx ___xxx_x__xx___xxxxxxx_x)
        {
            if (!__xxxx_x____xx___x___x._xx___xxx_x_x__xxx__x_x_._____x__xxxxx__x____)
            {
                return _____xx_xxxxxxx__x__xx<__x_x____xxx_x______xxx>._xx_xx__x_x_x_xxx_x__xx_();
            }

            _x____x____x_xx_x___x_xx _xxx_x_x_x__xxxx_x__ = null;

            try
            {
                // Delegates the change. Its result reports success, an Item and an Errors list,
                // which is returned directly on failure.
                var x__xxx__x___x___x_ = __x____xx_xx___xx__xx_.__xxx_xxxxx_xxxx____x_x_(__xxxx_x____xx___x___x._xx___xxx_x_x__xxx__x_x_, ____xx_x_xxx_x______xxx, ___x__xxxxxx___x_x____xx, _xx___xxxxx__xxxx_x_x_x_, ___xxx_x__xx___xxxxxxx_x, __xx__xxx_x_____xxxx____);

                if (x__xxx__x___x___x_.___x_x_x_______x_x_x_x__())
                {
                    _xxx_x_x_x__xxxx_x__ = x__xxx__x___x___x_.Item;

                    __xxxx_x____xx___x___x.__xxxx___x___xx_xxx_x___._______x_xxxx_xx__x__<_x____x____x_xx_x___x_xx>(_xxx_x_x_x__xxxx_x__);

                    // The change kind depends on the last argument: UpdatedNote for one value and
                    // UpdatedFileName for any other. The new Name is passed as the second text.
                    _x_xxxxx_xx__xx_____x_xx(__xxxx_x____xx___x___x, (_x___xxxxx________x_x__x)_xxx_x_x_x__xxxx_x__, ___xxx_x__xx___xxxxxxx_x == _x__xxxxx___x____x___xxx._xxxxxxxx_xxx_______xxx_ ? _xx__x_x_xxx___xx_xx_x__._x_xxxxx____xx_xx____xx.UpdatedNote : _xx__x_x_xxx___xx_xx_x__._x_xxxxx____xx_xx____xx.UpdatedFileName, null, _xxx_x_x_x__xxxx_x__.Name);

                    // Looks up the second id as a linked-item record. When one is found it goes
                    // through the store call; when none is found nothing more happens.
                    var __xxxx___x___xx_xxx_x___ = __xxxx_x____xx___x___x.__xxxx___x___xx_xxx_x___.___xxx_xx_x_x_xx__x_x_x_<_x_xx_x_x____xxxxx___xx_>(_xx___xxxxx__xxxx_x_x_x_);

                    if (__xxxx___x___xx_xxx_x___ != null)
                    {
                        __xxxx_x____xx___x___x.__xxxx___x___xx_xxx_x___._x__xxxx_xx___x_xx__x__x<_x_xx_x_x____xxxxx___xx_>(__xxxx___x___xx_xxx_x___);
                    }
                }
                else
                {
                    return _____xx_xxxxxxx__x__xx<__x_x____xxx_x______xxx>.__xx_xx_xx___x_x_xx_x_(x__xxx__x___x___x_.Errors);
                }
            }
            catch (Exception x___x_x__x____xxxxxx_)
            {
                ___x_xx_xx__xxxxxx___.__xx_xxxxxxxx___xxxxx_xx(_xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(x___x_x__x____xxxxxx_.Message, new object[] { }), 8083);

                return _____xx_xxxxxxx__x__xx<__x_x____xxx_x______xxx>.__xx_xx_xx___x_x_xx_x_(new List<string> { x___x_x__x____xxxxxx_.Message });
            }

            // On success returns the updated item. It stays null only if the success path was
            // never reached, which the early returns prevent.
            return __x_x____xxx_x______xxx._x__x__xx__x_x_x_x_xxxx(_xxx_x_x_x__xxxx_x__);
        }

        public ____xx_x_x_xxxx___xxx<int> __xxx_xxx__xx__x_xx__x__(____xxxxx_xxxx_____xxx _x__xx__xxxxx_xx_xxx__xx)
        {
            if (!_x__xx__xxxxx_xx_xxx__xx._xx_xx__x_xxxx_xxx_xxxxx)
            {
                return _____xx_xxxxxxx__x__xx<____xx_x_x_xxxx___xxx<int>>._xx_xx__x_x_x_xxx_x__xx_();
            }

            using (var __xxxxxx_x_x_xxxx_xxx___ = _x_x_x_x_x_______x_x___._x_x_x_xx___xx_xx_xx__x_(_x__xx__xxxxx_xx_xxx__xx))
            {
                // Wraps the store's integer result as a success while the store is still open. The
                // using block disposes the store afterwards.
                return ____xx_x_x_xxxx___xxx<int>.__x_xx_x____xx_xx____xxx(__xxxxxx_x_x_xxxx_xxx___.__x_xx___x_x__x____x____());
            }
        }
    }
}
