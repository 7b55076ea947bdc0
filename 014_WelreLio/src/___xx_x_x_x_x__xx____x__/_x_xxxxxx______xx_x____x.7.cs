/*
 * Ranks searchable entities against a free-text query in ordered tiers, and wraps several asset
 * operations in guarded calls that return result objects. The ranking method splits the query into
 * words and excluded words, drops entities whose normalized name or extra text matches an excluded
 * word, then fills the result list tier by tier. The tiers run from exact name matches through
 * prefix and substring matches to all-words matches, and each tier is sorted with one shared
 * comparer before it is appended. The public methods first check a boolean flag on their context
 * argument and return an early result when it is false. Otherwise they load, change or query
 * assets through the context or a connection opened from it, and turn exceptions into error
 * results that carry the exception message.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using WelreLio.___xx_x_x_x_x__xx____x__.EntityFramework;
using WelreLio._xx_____x__x_xxx___x_xx;
using WelreLio._xxxxx__x___xx__x_xx_x;
using WelreLio._xxxxxx__xx__xx_xxxxxx;
using WelreLio.___xx_x_x_x_x__xx____x__;
using WelreLio.___xxxx_x_xx_x_xxx__x__._xxx_x__xx__x_xx_x_xxx;
using WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__;
using static WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.___x_x__x___x_xx_xxxx_x;
using WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_;
using WelreLio.___xx_x_x_x_x__xx____x__.__xxx__xxx_x__xx;
using _xx_x_x__x_xxxxxxxx_.___x_xx__xxx_x__xx_xxx_;

namespace WelreLio.___xx_x_x_x_x__xx____x__
{
    public partial class _x_xxxxxx______xx_x____x
    {
        /// <summary>
        /// Returns the entities ordered by match tier, and leaves out any entity that matches no
        /// tier. Each entity appears at most once, because every tier skips anything already in
        /// results or in the current batch. The input list must not hold the same entity twice,
        /// because the name dictionaries below are filled with Dictionary.Add, which throws on a
        /// repeated key.
        /// </summary>
        private List<ISearchableEntity> _x_xx_xx_xx_xxx_xxx_xxx(List<ISearchableEntity> entities, string query)
        {
            // The elapsed time is used only by the log call near the end of the method.
            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();
            string[] excludedWords;
            // words feeds the two all-words tiers. excludedWords receives the terms that remove
            // entities from the candidate list before any tier runs.
            string[] words =
                ___xxxx_xx_x_x___xx_xx_x(query, false, out excludedWords);
            string searchText = query;
            // Each excluded word is cut out of the query together with the text built around it by
            // the helper calls. The exact-match and prefix tiers then compare only against what
            // remains.
            foreach (string mi in excludedWords)
            {
                searchText = searchText.Replace(___xxx__x___x__xx_x_x(
                        "\u0018\u0012",
                        "å!ØXáÊ\u0012Ç\n\u001EBë")
                    + mi + ___xxx__x___x__xx_x_x("ì", "\u0086\u0015y·x¾\u0004\r@&Bg©"), "");
                if (searchText.StartsWith(___xxx__x___x__xx_x_x(
                        "À",
                        "õlå¥y¯\u000CëÊ/\u0087*ó²é") + mi + ___xxx__x___x__xx_x_x("\u000B",
                        "\u0018Ý\u008D§¯ïèP")))
                {
                    // Cuts mi.Length + 2 characters from the front. For a four-character excluded
                    // word, the first six characters are removed.
                    searchText = searchText.Substring(mi.Length + 2);
                }

                if (searchText.StartsWith(___xxx__x___x__xx_x_x("£§", "véý%»") + mi))
                {
                    searchText =
                        searchText.Substring(0, searchText.Length - (mi.Length + 2));
                }
            }

            // The text is trimmed after the removals so that leftover spaces do not defeat the
            // Equals and StartsWith tests below.
            searchText = searchText.Trim();
            List<ISearchableEntity> results = new List<ISearchableEntity>();
            List<ISearchableEntity> batch = new List<ISearchableEntity>();
            // One comparer instance serves every tier's Sort. It therefore decides order only
            // within a tier, while the order between tiers is fixed by the sequence of loops.
            __xx__xxx__xxx__xxx__ comparer =
                new __xx__xxx__xxx__xxx__();
            // Each name is normalized once here, so every tier loop reads the same stored text
            // instead of normalizing again.
            Dictionary<ISearchableEntity, string> normalizedNames = new Dictionary<ISearchableEntity, string>();
            foreach (ISearchableEntity searchableEntity in entities)
            {
                normalizedNames.Add(searchableEntity,
                    __x__xxx_xxxxxx_x__xx__x._xx_x_xx__x__xx__x_x_xx(searchableEntity.NameForSearch));
            }

            // The alternate names are read only by the fourth tier.
            Dictionary<ISearchableEntity, string> alternateNames = new Dictionary<ISearchableEntity, string>();
            foreach (ISearchableEntity entity in entities)
            {
                string alternateName = ___x_x__x___x_xx_xxxx_x.______xxx__xx___x__x_(entity
                    .NameForSearch);
                alternateNames.Add(entity, alternateName);
            }

            List<ISearchableEntity> excluded = new List<ISearchableEntity>();
            foreach (ISearchableEntity entity in entities)
            {
                // Only the two entity types tested below supply extra text (Label or Description).
                // For every other type, otherText stays null and is passed to the matcher as null.
                string otherText = null;
                if (entity is ____xx__xx_x___x_xxxx_x_)
                {
                    otherText = ((____xx__xx_x___x_xxxx_x_)entity).Label;
                    if (otherText != null)
                    {
                        otherText = __x__xxx_xxxxxx_x__xx__x._xx_x_xx__x__xx__x_x_xx(otherText);
                    }
                }
                else if (entity is _xxxxx___xxx_x_xx___x__x)
                {
                    otherText = ((_xxxxx___xxx_x_xx___x__x)entity).Description;
                    if (otherText != null)
                    {
                        otherText = __x__xxx_xxxxxx_x__xx__x._xx_x_xx__x__xx__x_x_xx(otherText);
                    }
                }

                foreach (string excludedWord in excludedWords)
                {
                    if (_xx_xxxxxx_x__xx___xx_x_(normalizedNames[entity], excludedWord) ||
                        _xx_xxxxxx_x__xx___xx_x_(otherText, excludedWord))
                    {
                        excluded.Add(entity);
                        // One matching excluded word is enough to exclude the entity, and the
                        // break keeps it from being added to excluded twice.
                        break;
                    }
                }
            }

            // Every tier below iterates this filtered list. Except also collapses repeated
            // elements, because it uses set semantics.
            entities =
                entities.Except(excluded).ToList();
            // Tier 1: the normalized name equals the trimmed search text, using the ordinal
            // comparison of string.Equals.
            foreach (ISearchableEntity entity in entities)
            {
                if (normalizedNames[entity].Equals(searchText) &&
                    !results.Contains(entity) &&
                    !batch.Contains(entity))
                {
                    batch.Add(entity);
                }
            }

            // The same sort, append and clear step follows every tier. Because each batch is
            // sorted on its own, any entity from an earlier tier always precedes every entity from
            // a later one.
            batch.Sort(comparer);
            results.AddRange(batch);
            batch.Clear();
            // Tier 2: the name starts with the search text and the single character right after it
            // matches the pattern. The Substring call cannot run past the end of the name. A name
            // equal to the search text is already in results from tier 1, and the && chain stops
            // at results.Contains before reaching Substring. For example, with search text "ab",
            // the name "ab" is skipped, while "abc" tests "c".
            foreach (ISearchableEntity entity in entities)
            {
                if (normalizedNames[entity].StartsWith(searchText) &&
                    !results.Contains(entity) &&
                    !batch.Contains(entity) &&
                    Regex.Match(
                        normalizedNames[entity].Substring(searchText.Length, 1),
                        ___xxx__x___x__xx_x_x(
                            "\u0091\u008F¹ò\u009C¬Ù¡_nMk%{",
                            "")).Success)
                {
                    batch.Add(entity);
                }
            }

            batch.Sort(comparer);
            results.AddRange(batch);
            batch.Clear();
            // Tier 3: any remaining prefix match. This catches the names whose next character
            // failed the tier 2 pattern.
            foreach (ISearchableEntity entity in entities)
            {
                if (normalizedNames[entity].StartsWith(searchText) &&
                    !results.Contains(entity) &&
                    !batch.Contains(entity))
                {
                    batch.Add(entity);
                }
            }

            batch.Sort(comparer);
            results.AddRange(batch);
            batch.Clear();
            // Tier 4: prefix match against the alternate name instead of the normalized name.
            foreach (ISearchableEntity entity in entities)
            {
                if (alternateNames[entity].StartsWith(searchText) &&
                    !results.Contains(entity) &&
                    !batch.Contains(entity))
                {
                    batch.Add(entity);
                }
            }

            batch.Sort(comparer);
            results.AddRange(batch);
            batch.Clear();
            // Tier 5: the search text appears anywhere in the normalized name.
            foreach (ISearchableEntity entity in entities)
            {
                if (normalizedNames[entity].Contains(searchText) &&
                    !results.Contains(entity) &&
                    !batch.Contains(entity))
                {
                    batch.Add(entity);
                }
            }

            batch.Sort(comparer);
            results.AddRange(batch);
            batch.Clear();
            // Tier 6: every query word appears somewhere in the normalized name, in any order, so
            // words ["b","a"] match the name "a b". If words is empty, allWordsFound stays true
            // and every remaining entity joins this tier.
            foreach (ISearchableEntity entity in entities)
            {
                if (!results.Contains(entity) &&
                    !batch.Contains(entity))
                {
                    bool allWordsFound = true;
                    string name = normalizedNames[entity];
                    foreach (string word in words)
                    {
                        if (!name.Contains(word))
                        {
                            allWordsFound = false;
                            break;
                        }
                    }

                    if (allWordsFound)
                    {
                        batch.Add(entity);
                    }
                }
            }

            batch.Sort(comparer);
            results.AddRange(batch);
            batch.Clear();
            // Tier 7 repeats tier 6's test on wider text. It adds Label for one type, or
            // Description and Location for CalendarEvent, joined by helper-built separators, so
            // the words may be spread across fields. Entities that already matched on the name
            // alone were taken by tier 6.
            foreach (ISearchableEntity entity in entities)
            {
                if (!results.Contains(entity) &&
                    !batch.Contains(entity))
                {
                    bool allWordsFound = true;
                    string searchableText = normalizedNames[entity];
                    // The cast expects every entity reporting this SearchableEntityType to be a
                    // ____xx__xx_x___x_xxxx_x_. Any other class reporting it would cause an
                    // InvalidCastException.
                    if (entity.SearchableEntityType == _x_x_xx_xx__x_x_x____x__._x_xx___xxx____xx___)
                    {
                        searchableText = searchableText + ___xxx__x___x__xx_x_x(
                            "i",
                            "ÅÑ\u008F\"\u009ACåxvâ") + __x__xxx_xxxxxx_x__xx__x._xx_x_xx__x__xx__x_x_xx(
                            ((____xx__xx_x___x_xxxx_x_)entity).Label);
                    }
                    else if (entity.SearchableEntityType ==
                             _x_x_xx_xx__x_x_x____x__.CalendarEvent)
                    {
                        searchableText = searchableText + ___xxx__x___x__xx_x_x(
                            "$",
                            "FÎP\u009EÜru2") + __x__xxx_xxxxxx_x__xx__x._xx_x_xx__x__xx__x_x_xx(
                            ((_xxxxx___xxx_x_xx___x__x)entity).Description);
                        searchableText = searchableText + ___xxx__x___x__xx_x_x(
                            "=",
                            "\u000CÃØtû7\u00192PûéÒ\u0015") + __x__xxx_xxxxxx_x__xx__x._xx_x_xx__x__xx__x_x_xx(
                            ((_xxxxx___xxx_x_xx___x__x)entity).Location);
                    }

                    foreach (string word in words)
                    {
                        if (!searchableText.Contains(word))
                        {
                            allWordsFound = false;
                            break;
                        }
                    }

                    if (allWordsFound)
                    {
                        batch.Add(entity);
                    }
                }
            }

            // Logs the search text and the elapsed milliseconds under code 7945. The time is read
            // before the last tier is sorted and appended, so it excludes that work.
            ____xxxx___x__xx_x_xxxxx.____xx_xxxx___xxxx_xxx(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(___xxx__x___x__xx_x_x(
                                                                                                            "",
                                                                                                            "\u0090\u001Dààk")
                                                                                                        + searchText +
                                                                                                        ___xxx__x___x__xx_x_x(
                                                                                                            "",
                                                                                                            "^éÀ£ú")
                                                                                                        + string.Format("{0}",
                                                                                                            stopwatch
                                                                                                                .ElapsedMilliseconds)),
                7945);
            batch.Sort(comparer);
            results.AddRange(batch);
            batch.Clear();
            return results;
        }

        /// <summary>
        /// When the flag _xxxxxx_xx______xx_x_xx_ on the first argument is false, returns the
        /// __x_x__x_x____x_x_xxxxx result without forwarding anything. Otherwise all four arguments
        /// go unchanged to ___xxx______xxxx_xxx_x__, and its list is wrapped by ______belretec_.
        /// </summary>
        public _xx_x_xxxx__xx_____x___<List<_x__xx__x_x_x___xx__x___>> ___x_______x_xx__x_x_x_(
            _x___x__xxxx___xx__x___x __x__xx___xxxxx_x_x_x__x, string _xxxxxx_xxxxxx_xxxxxx_,
            bool _x__x_x___x_xx___xx_xxx_,
            bool ____xx_x____x_________x)
        {
            if (!__x__xx___xxxxx_x_x_x__x._xxxxxx_xx______xx_x_xx_) return __xxx__xxx_x__xx.___xxx__xxx_x__xxx_x_xxx<_xx_x_xxxx__xx_____x___<List<_x__xx__x_x_x___xx__x___>>>.__x_x__x_x____x_x_xxxxx();
            return _xx_x_xxxx__xx_____x___<List<_x__xx__x_x_x___xx__x___>>.______belretec_(
                _x_x_x_x_x_xxx_xxxx_xxxx.___xxx______xxxx_xxx_x__(__x__xx___xxxxx_x_x_x__x, _xxxxxx_xxxxxx_xxxxxx_,
                    _x__x_x___x_xx___xx_xxx_, ____xx_x____x_________x));
        }

        /// <summary>
        /// Loads one __xx__xxx_xx___xxxxx___x by id over a connection opened from the context. The
        /// using block disposes the connection on every exit, including the exception path.
        /// </summary>
        public _x_xx______x_xx_xx_x_x__ _xxxxxx_xx_______xx_x_(_x___x__xxxx___xx__x___x _x____xx_x_x___xxx_xx,
            Guid _xxx__xx__x_xxx_xxx_xx)
        {
            if (!_x____xx_x_x___xxx_xx._xxxxxx_xx______xx_x_xx_)
                return __xxx__xxx_x__xx.___xxx__xxx_x__xxx_x_xxx<_x_xx______x_xx_xx_x_x__>.__x_x__x_x____x_x_xxxxx();
            using (_x_xx_x_xx_xx_xx__xx_x connection = _xx__xx_____x__x____xx__.__x_xx_xxx_xxx_xx__xx_xx(_x____xx_x_x___xxx_xx))
            {
                try
                {
                    __xx__xxx_xx___xxxxx___x asset =
                        connection.__x_xxxx_x_xx_xx___x_xx_<__xx__xxx_xx___xxxxx___x>(_xxx__xx__x_xxx_xxx_xx);
                    // A found asset that fails the ______xxx_xxx_x_xx_x_xxx check on its SourceId
                    // and SourceType gets the same early result as a false flag. A missing asset
                    // is not rejected here and is wrapped as null.
                    if (asset != null &&
                        !______xxx_xxx_x_xx_x_xxx(_x____xx_x_x___xxx_xx, asset.SourceId,
                            asset.SourceType))
                        return __xxx__xxx_x__xx.___xxx__xxx_x__xxx_x_xxx<_x_xx______x_xx_xx_x_x__>.__x_x__x_x____x_x_xxxxx();
                    return _x_xx______x_xx_xx_x_x__.__x_x__x__xxxx__xxxxxx__(asset);
                }
                catch (Exception ex)
                {
                    ____xxxx___x__xx_x_xxxxx._xxxxxx_xxx____________x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(
                            ___xxx__x___x__xx_x_x("\u007F;o",
                                "Õ¥^*-\u008B'\u000F"), ex), 7981);
                    // When a debugger is attached, the exception is rethrown after logging, so the
                    // caller sees it. Otherwise it becomes an error result holding its message.
                    if (Debugger.IsAttached)
                    {
                        throw;
                    }

                    return __xxx__xxx_x__xx.___xxx__xxx_x__xxx_x_xxx<_x_xx______x_xx_xx_x_x__>
                        .__xxx___xx_x_xx_xxx_x(new string[] { ex.Message });
                }
            }
        }

        /// <summary>
        /// Loads the asset by id through the context's __xx_xxx_____x_x____x_ and, if it exists,
        /// passes it through a fixed sequence of calls. The method returns the success result with
        /// an empty list whether or not the asset was found.
        /// </summary>
        public _x_xx______x_xx_xx_x_x__ ___xx_x_xxx_xxx_xx_____x(
            _x_xxx_xxxxxx__x_x_xxx _xx_____x__xxx_____x____, Guid _____xx______xxxxx_x_xx)
        {
            if (!_xx_____x__xxx_____x____.___x__x_xx__xxx______xxx.__x__xxx_______x_x__x)
                return __xxx__xxx_x__xx.___xxx__xxx_x__xxx_x_xxx<_x_xx______x_xx_xx_x_x__>.__x_x__x_x____x_x_xxxxx();
            try
            {
                __xx__xxx_xx___xxxxx___x asset = _xx_____x__xxx_____x____.__xx_xxx_____x_x____x_
                    .__x_xxxx_x_xx_xx___x_xx_<__xx__xxx_xx___xxxxx___x>(_____xx______xxxxx_x_xx);
                // A missing id is only logged under code 8003 and is not reported as an error. A
                // repeated call with the same id therefore still succeeds.
                if (asset == null)
                {
                    ____xxxx___x__xx_x_xxxxx._x___x_x_xxx_xxx_xxx_x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(
                            ___xxx__x___x__xx_x_x("",
                                "") + string.Format("{0}", _____xx______xxxxx_x_xx) + ___xxx__x___x__xx_x_x(
                                "FO?\u001AêäàðÎÀ\u0080\u0095ø¦¦´¬ºÆ\u0099\u009C\u0092p*wqsC\rYZ,<1;2\u001CL\u0007\u0015¡ûûùí\u0084ßÚÐ³ç£°¯\u0090\u008B\u0096\u009D.",
                                "\"òH\u000B<Ò4Ø²´e")), 8003);
                }
                else
                {
                    // The record is built from the asset and handed to the context first. The
                    // helper call with the id and the generic call on the asset come after it.
                    _xxx_xxxxx_xx___x_xxxx_ record =
                        _xxx_xxxxx_xx___x_xxxx_._xx_x__x_x__x_xxxxx__(asset);
                    _xx_____x__xxx_____x____.__xx_xxx_____x_x____x_._x_x_x___x_xx__xxx__xx_x<_xxx_xxxxx_xx___x_xxxx_>(
                        record);
                    Guid assetId = _____xx______xxxxx_x_xx;
                    ___xxxx_xxxxxx_x_x_x_xx_._xx______x_xxxxx__x(_xx_____x__xxx_____x____.___x__x_xx__xxx______xxx,
                        asset, assetId);
                    _xx_____x__xxx_____x____.__xx_xxx_____x_x____x_._xxxxx__xxxx___x__x__xxx<__xx__xxx_xx___xxxxx___x>(
                        asset);
                    // Passes DeletedNoteAsset with asset.Name as the fourth argument and null as
                    // the fifth. The save method passes these two arguments in the opposite order.
                    ____xxxxx_xxxx_xxxx_(_xx_____x__xxx_____x____,
                        (_x__x__xxxxxx_x__x_x)asset,
                        _xx_xx_xx_x_xxxx_xxx_xx._xxx_x_xx_x_____xx__x__
                            .DeletedNoteAsset, asset.Name, null);
                }
            }
            catch (Exception ex)
            {
                // Logs the message under code 8015 and returns it as an error. This handler does
                // not reverse any call that already completed in the try block.
                ____xxxx___x__xx_x_xxxxx._x___x_x_xxx_xxx_xxx_x(
                    _xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(ex.Message), 8015);
                return __xxx__xxx_x__xx.___xxx__xxx_x__xxx_x_xxx<_x_xx______x_xx_xx_x_x__>
                    .__xxx___xx_x_xx_xxx_x(new List<string> { ex.Message });
            }

            return _x_xx______x_xx_xx_x_x__.__x_x__x__xxxx__xxxxxx__(
                new List<__xx__xxx_xx___xxxxx___x>());
        }

        /// <summary>
        /// Passes the ids, kind, mode and string to _xxxxx_x_x_xx__x____xx_. On success it hands
        /// the item to the context, records an event, and then handles the record found by the
        /// second Guid.
        /// </summary>
        public _x_xx______x_xx_xx_x_x__ __x_x_x____x_x_x_x_x___(_x_xxx_xxxxxx__x_x_xxx _xx__xx_xx_x_x_xxx_xx_x_,
            Guid __xxxx__x____xxx____x_, __xx__xxx_xx___xxxxx___x.__x________x__xxxxx____ _x__x_xxxx___x_xx____xxx,
            string _x_x__x__xx_x_x__xx, Guid __xxxx_xxxx_x__xxx__xxxx,
            _xx_xx__xxxxx_x_xxxxx_x __x____x_xx_____x_x___xx)
        {
            if (!_xx__xx_xx_x_x_xxx_xx_x_.___x__x_xx__xxx______xxx.__x__xxx_______x_x__x)
                return __xxx__xxx_x__xx.___xxx__xxx_x__xxx_x_xxx<_x_xx______x_xx_xx_x_x__>.__x_x__x_x____x_x_xxxxx();
            __xx__xxx_xx___xxxxx___x asset = null;
            try
            {
                _xx_x_xxxx__xx_____x___<__xx__xxx_xx___xxxxx___x> result =
                    ___xxxx_xxxxxx_x_x_x_xx_._xxxxx_x_x_xx__x____xx_(_xx__xx_xx_x_x_xxx_xx_x_.___x__x_xx__xxx______xxx,
                        __xxxx__x____xxx____x_, _x__x_xxxx___x_xx____xxx, __xxxx_xxxx_x__xxx__xxxx,
                        __x____x_xx_____x_x___xx, _x_x__x__xx_x_x__xx);
                // On failure, the helper's Errors are returned unchanged and no event is recorded.
                if (result._x_x__xx_____x__x__x_x__())
                {
                    asset = result.Item;
                    _xx__xx_xx_x_x_xxx_xx_x_.__xx_xxx_____x_x____x_._x_x_x___x_xx__xxx__xx_x<__xx__xxx_xx___xxxxx___x>(
                        asset);
                    // The mode value ___xx_____xxx_xx__xxxx_ selects AssetCreated, and any other
                    // value selects AssetUpdated. Here asset.Name goes last, after null.
                    ____xxxxx_xxxx_xxxx_(_xx__xx_xx_x_x_xxx_xx_x_,
                        (_x__x__xxxxxx_x__x_x)asset,
                        (__x____x_xx_____x_x___xx ==
                         _xx_xx__xxxxx_x_xxxxx_x.___xx_____xxx_xx__xxxx_
                            ? _xx_xx_xx_x_xxxx_xxx_xx._xxx_x_xx_x_____xx__x__.AssetCreated
                            : _xx_xx_xx_x_xxxx_xxx_xx._xxx_x_xx_x_____xx__x__.AssetUpdated),
                        null,
                        asset.Name);
                    // The record is looked up by __xxxx_xxxx_x__xxx__xxxx. If none exists, the
                    // call on it is skipped and the method still succeeds.
                    _xxx_xxxxx_xx___x_xxxx_ record =
                        _xx__xx_xx_x_x_xxx_xx_x_.__xx_xxx_____x_x____x_.__x_xxxx_x_xx_xx___x_xx_<_xxx_xxxxx_xx___x_xxxx_>(
                            __xxxx_xxxx_x__xxx__xxxx);
                    if (record != null)
                    {
                        _xx__xx_xx_x_x_xxx_xx_x_.__xx_xxx_____x_x____x_._xxxxx__xxxx___x__x__xxx<_xxx_xxxxx_xx___x_xxxx_>(
                            record);
                    }
                }
                else
                {
                    return __xxx__xxx_x__xx.___xxx__xxx_x__xxx_x_xxx<_x_xx______x_xx_xx_x_x__>
                        .__xxx___xx_x_xx_xxx_x(result.Errors);
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one thrown after the item was handed to the context, is
                // logged under code 8051 and returned as an error holding its message.
                ____xxxx___x__xx_x_xxxxx._x___x_x_xxx_xxx_xxx_x(
                    _xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(ex.Message), 8051);
                return __xxx__xxx_x__xx.___xxx__xxx_x__xxx_x_xxx<_x_xx______x_xx_xx_x_x__>
                    .__xxx___xx_x_xx_xxx_x(new List<string> { ex.Message });
            }

            // asset is non-null here, because only the success branch reaches this return.
            return _x_xx______x_xx_xx_x_x__.__x_x__x__xxxx__xxxxxx__(asset);
        }

        /// <summary>
        /// Returns the int produced by _xx__xxx_xx___x_x__x___x on a fresh connection, wrapped by
        /// ______belretec_. The return sits inside the using block, so the connection is disposed
        /// once the value has been obtained.
        /// </summary>
        public _xx_x_xxxx__xx_____x___<int> ____x___xx_xxx__x_xx_(
            _x___x__xxxx___xx__x___x __xx__x_x_x_x_x_x_xxxx_x)
        {
            if (!__xx__x_x_x_x_x_x_xxxx_x._xxxxxx_xx______xx_x_xx_)
                return __xxx__xxx_x__xx.___xxx__xxx_x__xxx_x_xxx<_xx_x_xxxx__xx_____x___<int>>
                    .__x_x__x_x____x_x_xxxxx();
            using (_x_xx_x_xx_xx_xx__xx_x connection = _xx__xx_____x__x____xx__.__x_xx_xxx_xxx_xx__xx_xx(
                       __xx__x_x_x_x_x_x_xxxx_x)) return _xx_x_xxxx__xx_____x___<int>.______belretec_(
                connection._xx__xxx_xx___x_x__x___x());
        }
    }
}
