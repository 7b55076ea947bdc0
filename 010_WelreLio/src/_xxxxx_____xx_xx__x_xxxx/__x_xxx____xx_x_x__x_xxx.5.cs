/*
 * Part of a partial class covering two areas: finding and filtering entities, and managing files
 * stored as attachments at fixed locations. On the search side, a raw search result is timed and
 * then filtered: each result's entity is looked up by id, first as a Thought and then as a link.
 * Results are then dropped for forgotten or Concept endpoints and for matching query terms. On the
 * file side, a single lookup of attachments filtered by Location is shared by the read, remove and
 * store paths. Storing either creates a new upload or writes a stream, depending on whether a file
 * is already found at that location.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio.___xx_xxx_________xx_x__;
using WelreLio._xxx__xxx__xx__x__x_xxxx;
using WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_;
using System.Diagnostics;
using Ixlerio._xx_xxx__x_x____x__xx_xx;
using WelreLio._xxxxx_____xx_xx__x_xxxx.__xx_xx_x__x___xx___x__x;

namespace WelreLio._xxxxx_____xx_xx__x_xxxx
{
    public partial class __x_xxx____xx_x_x__x_xxx
    {
        #region Filter

        /// <summary>
        /// Starts from the current selection and intersects, across every selected id, the
        /// related-id sets returned by the traversal call (same flags each time, a fresh visited
        /// set per id). With selections A and B returning {1,2,3} and {2,3,4}, the result is {2,3}.
        /// An empty selection gives an empty set, and the loop stops early once the running
        /// intersection is empty, since it can't grow again.
        /// </summary>
        public HashSet<Guid> ___x_xxxxx_xx_x_xx_____x(int _x_x__xxx_x__xx__x___x__)
        {
            var selectedIds = _x__x__xxxx__xx__xx____x._______x___x___xxxx_xx_x;
            var result = new HashSet<Guid>();
            if (selectedIds.Count > 0)
            {
                var index = 0;
                foreach (var selectedId in selectedIds)
                {
                    // A new visited set per id keeps one traversal's marks from cutting short the
                    // next.
                    var visited = new HashSet<Guid>();
                    var related = ____x____xxx___x__xx_x__(selectedId,
                    true, false, false, false, _x_x__xxx_x__xx__x___x__,
                    visited);
                    // The first set seeds the result; intersecting with an empty initial result
                    // would always give nothing.
                    if (index == 0)
                    {
                        result.UnionWith(related);
                    }
                    else
                    {
                        var intersection = new HashSet<Guid>();
                        intersection.UnionWith(
                            result.Intersect(related)
                        );
                        result = intersection;
                    }

                    if (result.Count == 0)
                    {
                        break;
                    }
                    index += 1;
                }
            }
            return result;
        }

        /// <summary>
        /// Widens the typed list to ISearchableEntity so the shared converter below can take it;
        /// the query string is passed on but not used there.
        /// </summary>
        public List<__xxxx_x__x__x__x__x_xx_> _x__x_xx__x___xxx_x_x_xx(string ____x___xxx_xx_xx__x___,
            List<_xx_xxxx___xx_x____xxx_._xxx_x__x_x_x_____xx__x> ____xxx_x__xx___xx__x__)
        {
            var entities = new List<_xx_xxxx___xx_x____xxx_.ISearchableEntity>();
            entities.AddRange(____xxx_x__xx___xx__x__);
            return _x_xxx_x_xxxxx___x_x_xxx(____x___xxx_xx_xx__x___, entities);
        }

        /// <summary>
        /// Returns one result per entity, in input order. LinkDetails entities are first passed to
        /// a handler on a shared static member before conversion.
        /// </summary>
        private List<__xxxx_x__x__x__x__x_xx_> _x_xxx_x_xxxxx___x_x_xxx(string query,
          List<_xx_xxxx___xx_x____xxx_.ISearchableEntity> entities)
        {
            var results = new List<__xxxx_x__x__x__x__x_xx_>();

            for (int i = 0;
            i < entities.Count; i++)
            {
                var entity = entities[i];
                // Only LinkDetails entities may take this cast; any other type reaching it would
                // throw InvalidCastException.
                if (entity.SearchableEntityType
                    ==
                    _x_x_x_xxx____x__x_x__x_.LinkDetails)
                {
                    ((_xx_xxxx___xx_x____xxx_._x_x_xxx__xx__xxx____x_.____x__x__x___x_xx_xxxxx<___xxxx___x_x_xxx_x__x__>)__x__x___xxxxxxx____xxxx.__xx__xxx_x_x__xx__xx_x)
                        ._xxxx____x__xx________x((___xxxx___x_x_xxx_x__x__)entity);
                }

                results.Add(
                    __xxxx_x__x__x__x__x_xx_._xx_xx_xxx___x___x__x_x_(entity)
                );
            }
            return results;
        }

        /// <summary>
        /// Runs the search with the two flags, then filters the hits against the same query.
        /// </summary>
        public List<__xxxx_x__x__x__x__x_xx_> _xxxxxxxxxxx____x_xx_x__(string _xx__xx____xx_x_x___x_x_,
            bool _xxx___xx_xxx__xx__x_x__,
            bool _xx____x_xx___x_x_x____)
        {
            var stopwatch = new Stopwatch();
            stopwatch.Start();
            var searchResult = ____xx_xxxx_x_x_x_____xx._xx___xxxx_xxxxx___x__xx(
                _xxx_x_____xxxx_x__xx_xx._x_x__x____xx_xx__xx_xxx,
                _xx__xx____xx_x_x___x_x_, _xxx___xx_xxx__xx__x_x__, _xx____x_xx___x_x_x____);
            // Logs the time spent on the search alone.
            ___xxx____xx_x_xxx____.___xxx__xxxx__xxx____xxx($"{___xx_xx_xx__xx_xxxxx_("rN5),>0\u0001\u0005\u0006*åæüöô\u0083ÉÙÝÜ\u00AD½»²\u008C\u009DÐÆÞF-", "")}{stopwatch.ElapsedMilliseconds}");

            var candidates = new List<__xxxx_x__x__x__x__x_xx_>(searchResult.Item);
            var filtered = __xx__xxx_xx_xxxxx_x__xx(candidates, _xx__xx____xx_x_x___x_x_);

            stopwatch.Stop();
            // The stopwatch was never reset, so this figure covers search plus filtering, not
            // filtering alone.
            ___xxx____xx_x_xxx____.___xxx__xxxx__xxx____xxx($"{___xx_xx_xx__xx_xxxxx_("[U\\NUU).<-3\u0002\u000F\u0007\u001FëªòðúÅÆÄÔ«§¤÷íÅ¬Ó", "")}{stopwatch.ElapsedMilliseconds}");
            return filtered;
        }

        /// <summary>
        /// Resolves each result's entity, drops hidden ones, fills in link names and removes name
        /// matches. If the Thought lookup fails, the whole result is empty rather than partly
        /// filtered.
        /// </summary>
        public List<__xxxx_x__x__x__x__x_xx_> __xx__xxx_xx_xxxxx_x__xx(
            List<__xxxx_x__x__x__x__x_xx_> ____x_xxx__x_xxxxx_x_x_x,
            string __x_x_xxxxxxxxxxxxx_xxxx)
        {
            var entitiesById = new Dictionary<Guid, _xx_xxxx___xx_x____xxx_.ISearchableEntity>();
            // Distinct ids so each entity is fetched once even if several results share it.
            var ids = ____x_xxx__x_xxxxx_x_x_x.Select(result => result.___x__xx___x__xx_x_xxxx_).Distinct().ToList();
            var thoughtsResult = __xx___x__xx_x__xxxx_xx_(ids, true);
            if (!thoughtsResult.___x_x_x_______x_x_x_x__())
            {
                return new List<__xxxx_x__x__x__x__x_xx_>();
            }
            foreach (var thought in thoughtsResult.Thoughts)
            {
                entitiesById[thought.Id] = thought;
            }
            // Ids that aren't Thoughts are taken to be links. After this loop every id has a
            // dictionary entry, so the indexer below can't throw, though the value may be null.
            foreach (var id in ids)
            {
                if (!entitiesById.ContainsKey(id))
                {
                    var link = _xx____xx_x__x_x_____x_x(id).Link;
                    entitiesById[id] = link;
                }
            }
            List<__xxxx_x__x__x__x__x_xx_> filtered = new List<__xxxx_x__x__x__x__x_xx_>();
            foreach (var item in ____x_xxx__x_xxxxx_x_x_x)
            {
                // Overwrites whatever entity the result held with the one just resolved.
                item.__x_xxx__xx__x_xx_xx___x = entitiesById[item.___x__xx___x__xx_x_xxxx_];

                if (item.__x_xxx__xx__x_xx_xx___x != null)
                {
                    var itemThought = item.__x_xxx__xx__x_xx_xx___x as _xx_xxxx___xx_x____xxx_._xxx_x__x_x_x_____xx__x;
                    var itemLink = item.__x_xxx__xx__x_xx_xx___x as _xx_xxxx___xx_x____xxx_.___xxxx___x_x_xxx_x__x__;

                    if (itemThought != null)
                    {
                        // Unless that field is set, results whose Thought has a ForgottenDateTime
                        // are skipped.
                        if (!__x___x__xxxx__x____x_xx)
                        {
                            if (itemThought.ForgottenDateTime.HasValue)
                            {
                                continue;
                            }
                        }

                        // When that field is set, Thoughts of the Concept type are skipped.
                        if (__xxxxx_x_xx_x_x______xx
                            && itemThought.ACType == _xxxxx___x_xx__xx__x__.___x_x___xxxxx__xx_____(_xxxx_xxx__xxx_x_x__x__.Concept))
                        {
                            continue;
                        }
                    }
                    else if (itemLink != null)
                    {
                        // Links are judged by both endpoints: forgotten or Concept status on
                        // either one removes the link.
                        var thoughtA =
                        _xx__x_xxxxx___x_x_x(itemLink.ThoughtIdA).Thought;
                        var thoughtB = _xx__x_xxxxx___x_x_x(itemLink.ThoughtIdB).Thought;

                        if (!__x___x__xxxx__x____x_xx)
                        {
                            if (thoughtA.ForgottenDateTime.HasValue)
                                continue;
                            if (thoughtB.ForgottenDateTime.HasValue)
                                continue;
                        }

                        if (__xxxxx_x_xx_x_x______xx)
                        {
                            if (thoughtA.ACType == _xxxxx___x_xx__xx__x__.___x_x___xxxxx__xx_____(_xxxx_xxx__xxx_x_x__x__.Concept)
                            || thoughtB.ACType == _xxxxx___x_xx__xx__x__.___x_x___xxxxx__xx_____(_xxxx_xxx__xxx_x_x__x__.Concept))
                                continue;
                        }

                        // An unnamed link gets a name built from both endpoint names joined by a
                        // fixed separator. This matters because the term check below compares
                        // against this name.
                        if (string.IsNullOrEmpty(itemLink.__x_x_xxx___x_x___x__x__))
                        {
                            item.__xx_____x_x__x____x =
                            thoughtA.__x_x_xxx___x_x___x__x__ + ___xx_xx_xx__xx_xxxxx_("ÉÎ×", "h\u0001¥Ú @].")
                            + thoughtB.__x_x_xxx___x_x___x__x__;
                        }
                        else
                        {
                            item.__xx_____x_x__x____x =
                            itemLink.__x_x_xxx___x_x___x__x__;
                        }
                    }

                    // Both the item name and the query go through the same normalization before
                    // comparing, so the check sees them in one form.
                    string normalizedName = __xxxx_xx____xx_xx_xxx_.____xxx_x__xx___x_x__x_(item.__xx_____x_x__x____x);
                    _____x_xx_____x_x_xx___.___x_xx____xxxx_xxxx___(__xxxx_xx____xx_xx_xxx_.____xxx_x__xx___x_x__x_
                    (__x_x_xxxxxxxxxxxxx_xxxx)
                    , false, out var terms);

                    bool excluded = false;
                    // One matching term is enough to drop the item, so the loop stops at the
                    // first.
                    foreach (string term in terms)
                    {
                        if (_____x_xx_____x_x_xx___._x__xx__x______x___xx__x(normalizedName, term))
                        {
                            excluded = true;
                            break;
                        }
                    }

                    if (!excluded)
                    {
                        filtered.Add(item);
                    }
                }
                else
                {
                    // A result whose id resolved to null is logged with its id and left out of the
                    // output.
                    ___xxx____xx_x_xxx____.__xx_xxxxxxxx___xxxxx_xx($"{___xx_xx_xx__xx_xxxxx_("QbygnLBT\u001A2-.$>\u000CK\0\u001Cóòâá¼", "\u0096\u0013¶¡î=9Þ")}{string.Format("{0}", item.___x__xx___x__xx_x_xxxx_)}{___xx_xx_xx__xx_xxxxx_("","{m\u008Ag]")}");
                }
            }

            return filtered;
        }


        #endregion

        #region Blob

        /// <summary>
        /// With the flag set and a cached value present, returns the cache without any lookup.
        /// Otherwise resolves the path of the attachment at the first fixed location, which may be
        /// null.
        /// </summary>
        public string __xxxx_x__x_x___x__x____
            (bool ___xx__x___x__x_x_x_x___ = false)
        {
            if (___xx__x___x__x_x_x_x___
                && !string.IsNullOrEmpty(_x__x_x__xx_x_xx_x__x_)
                )
            {
                return _x__x_x__xx_x_xx_x__x_;
            }
            else
            {
                return ____xx___xxxx__x_xx_xxxx(_xx_xxxx___xx_x____xxx_._x____x____x_xx_x___x_xx
                    .__x_x_____x_xxxxx_x_x);
            }
        }

        /// <summary>
        /// Removes every attachment stored at the first fixed location, along with its file.
        /// </summary>
        public void _xxx_x__xx__x__x__xxxx__()
        {
            _x_xxx_xxxx__xx____xxxx_(
            _xx_xxxx___xx_x____xxx_._x____x____x_xx_x___x_xx
                    .__x_x_____x_xxxxx_x_x);
        }

        /// <summary>
        /// Stores the given file at the first fixed location.
        /// </summary>
        public void _x__x___x__x_xx___x_x_x(string ______xxx__x_x_xxx___x)
        {
            _____x____x_xxx______x__(______xxx__x_x_xxx___x,
             _xx_xxxx___xx_x____xxx_._x____x____x_xx_x___x_xx
                    .__x_x_____x_xxxxx_x_x);
        }

        /// <summary>
        /// Only on success does it act: it passes on a returned non-empty string, then calls the
        /// follow-up with true. On failure nothing happens.
        /// </summary>
        public void __xx__xx__x_x_x_x_xx_x__(Guid __xxxx_xx_xxx____xxx_x_, string _x_xx_x__x__xx___x__xx__)
        {
            var result = ____xx_xxxx_x_x_x_____xx._x_x_x__x_xxxxxxxxxxx_x_
                (_xxx_x_____xxxx_x__xx_xx._x_x__x____xx_xx__xx_xxx, __xxxx_xx_xxx____xxx_x_, _x_xx_x__x__xx___x__xx__);
            if (result.___x_x_x_______x_x_x_x__())
            {
                if (!string.IsNullOrEmpty(result.String))
                {
                    _x__x__xxxx__xx__xx____x.____x___x___xxxx_x__xxx_._x___xxx___xx__xx__xx_xx(
                        result.String);
                }
                _x__x_xx_____xx_xxxx___(true);
            }
        }

        /// <summary>
        /// Path of the attachment at the second fixed location, or null when none exists.
        /// </summary>
        public string _xx__xx_x_xxxx_xxx___xx()
        {
            var path = ____xx___xxxx__x_xx_xxxx(_xx_xxxx___xx_x____xxx_._x____x____x_xx_x___x_xx
                    .__xxx_xxx____x_xx_x);
            return path;
        }

        public string __xxx____xx__xxxx_xx_x__()
        {
            return Directory.GetParent(__x__x___xxxxxxx____xxxx.__xx___x_x_x_x___x_xxx._x__xxxxx__x__xx__x____
            (_xxx_x_____xxxx_x__xx_xx._x_x__x____xx_xx__xx_xxx)).FullName;
        }


        /// <summary>
        /// After removal at the second location, the static refresh call runs so dependent state
        /// sees the change.
        /// </summary>
        public void __x_x__xx_xxxxx___xxx__()
        {

            _x_xxx_xxxx__xx____xxxx_(
_xx_xxxx___xx_x____xxx_._x____x____x_xx_x___x_xx
                    .__xxx_xxx____x_xx_x);
            __x__x_x_xx_____x____x.__xx___x_xxx__xx_x_x__x();
        }

        /// <summary>
        /// Stores at the second location and then runs the same static refresh as removal.
        /// </summary>
        public void ___x____x_x_x_x__xxx__xx(string __x__x_xxx_____xx__xxxxx)
        {
            _____x____x_xxx______x__(__x__x_xxx_____xx__xxxxx,
                        _xx_xxxx___xx_x____xxx_._x____x____x_xx_x___x_xx.__xxx_xxx____x_xx_x);
            __x__x_x_xx_____x____x.__xx___x_xxx__xx_x_x__x();
        }


        /// <summary>
        /// Returns null when the flag field is set, when the attachment query fails or when no
        /// attachment has this Location. Otherwise returns the path built for the first match.
        /// </summary>
        private string ____xx___xxxx__x_xx_xxxx(string location)
        {
            if (!_xxx_x_____xxxx_x__xx_xx.__x_x_x__x_x__xxx_x___x_)
            {
                // The same field is passed for both of the first two arguments.
                var attachmentsResult = ____xx_xxxx_x_x_x_____xx.__x_x_xx__x____x_____x__(
                    _xxx_x_____xxxx_x__xx_xx._x_x__x____xx_xx__xx_xxx,
                    _xxx_x_____xxxx_x__xx_xx._x_x__x____xx_xx__xx_xxx,
                    _xx_xxxx___xx_x____xxx_._x____x____x_xx_x___x_xx._xxx_x_xx_x__x___x_x_.FileAssociation);
                if (attachmentsResult.___x_x_x_______x_x_x_x__())
                {

                    var attachment = attachmentsResult.Data.Attachments
                        .FirstOrDefault(candidate => candidate.Location == location);

                    if (attachment == null)
                    {
                        return null;
                    }
                    return __x__x___xxxxxxx____xxxx.__xx___x_x_x_x___x_xxx._xxxx__x_x__x_x_x____x_x(attachment);
                }
            }
            return null;
        }

        /// <summary>
        /// Every attachment at the location is removed, not just the first, so duplicates are
        /// cleared too.
        /// </summary>
        private void _x_xxx_xxxx__xx____xxxx_(string location)
        {
            var attachmentsResult = ____xx_xxxx_x_x_x_____xx.__x_x_xx__x____x_____x__(
                        _xxx_x_____xxxx_x__xx_xx._x_x__x____xx_xx__xx_xxx,
                        _xxx_x_____xxxx_x__xx_xx._x_x__x____xx_xx__xx_xxx,
                        _xx_xxxx___xx_x____xxx_._x____x____x_xx_x___x_xx._xxx_x_xx_x__x___x_x_.FileAssociation);
            if (attachmentsResult.___x_x_x_______x_x_x_x__())
            {
                foreach (var attachment in attachmentsResult.Data.Attachments
                    .Where(candidate => candidate.Location == location))
                {
                    // The attachment is removed by id before its path is handed to the file
                    // clean-up below.
                    _xxxx__xx_____xxxxx_x_xx(attachment.Id, true);
                    string path = __x__x___xxxxxxx____xxxx.__xx___x_x_x_x___x_xxx._xxxx__x_x__x_x_x____x_x(attachment);
                    ______x_xxx______x__x___(path);
                }
            }
        }

        /// <summary>
        /// Path clean-up shared by removal and by the stream write for the first location.
        /// </summary>
        private void ______x_xxx______x__x___(string path)
        {
            _x__x__xxxx__xx__xx____x.____x___x___xxxx_x__xxx_._x___xxx___xx__xx__xx_xx(path);
            __xx_xxxx__x___x_xxx__.______x_x_x____x__xx_xxx.__x_xx__xx__x____xx_xxx_(path);
        }

        /// <summary>
        /// With no file yet at the location, it builds and submits a new upload. Otherwise it
        /// writes the file's contents through the call for that location; any other location
        /// throws.
        /// </summary>
        private void _____x____x_xxx______x__
       (string filePath, string location)
        {

            if (string.IsNullOrEmpty(____xx___xxxx__x_xx_xxxx(location)))
            {
                // The upload is built from a single file path, so exactly one entry is expected.
                var upload = new _xxxxx_____xx_xx__x_xxxx.__xx_xx_x__x___xx___x__x._x_x_x_xx_xxxxxx_xx_xx
                  (new string[] { filePath },
                  
                  __x_xxxx_xxx_x_x____x_(_xx_xxxx___xx_x____xxx_._x__x__x_x_x_x__x_xxx_.FileAssociation, new string[] { filePath }), 

                  _xx_xx__x_x_x____x__xxx_.__xxxx__x____xx_x_x_xxxx,
                  __xx____xxx__xxx_____x,
                  ____xxxx__x_x_x__x___x,
                  () => new _xxxxx_____xx_xx__x_xxxx.__xx_xx_x__x___xx___x__x._x__x_xx_x_x__x_xxx___(__x_x_xxxx_xxx_xx__x_xx, _xx_xxxx___xx_x____xxx_._x____x____x_xx_x___x_xx._xxx_x_xx_x__x___x_x_.FileAssociation),
                  _xx_xxxx___xx_x____xxx_._x_x_xxx__xx__xxx____x_._x_xxxxx____xxxx_xxx.Attachments
                  );

                // Single() throws unless the upload holds exactly one entry. Both properties are
                // set to the location so the later lookup by Location finds it.
                upload.__x__x___xxxxx__x_xx_x_x.Single()._xx__x__x__xx_xx_x__xxx = location;
                upload.__x__x___xxxxx__x_xx_x_x.Single()._x__xxxx__xx_xx__xx_xx_x = location;

                _____xxxx___xx__xxxx__xx(upload);

            }
            else
            {
                // The using block disposes the stream on every exit, including the return paths
                // and the throw.
                using (var stream = File.OpenRead(filePath))
                {
                    if (location ==
                        _xx_xxxx___xx_x____xxx_._x____x____x_xx_x___x_xx
                        .__x_x_____x_xxxxx_x_x)
                    {
                        ____xx_xxxx_x_x_x_____xx.____x_x_x_x_xx_x__xx__x(
                        _xxx_x_____xxxx_x__xx_xx._x_x__x____xx_xx__xx_xxx,
                        stream);
                        // After writing, the path under the directory derived from the field is
                        // passed to the shared clean-up.
                        string path = Path.Combine(
                            __x__x___xxxxxxx____xxxx.__xx___x_x_x_x___x_xxx._x__xxxxx__x__xx__x____(_xxx_x_____xxxx_x__xx_xx._x_x__x____xx_xx__xx_xxx),
                            location);
                        ______x_xxx______x__x___(path);
                        return;
                    }
                    else if (location ==
                        _xx_xxxx___xx_x____xxx_._x____x____x_xx_x___x_xx
                        .__xxx_xxx____x_xx_x)
                    {
                        ____xx_xxxx_x_x_x_____xx._xx_xx_x_____x____xx__x_(
                        _xxx_x_____xxxx_x__xx_xx._x_x__x____xx_xx__xx_xxx,
                        stream);
                        return;
                    }
                    // Any location other than the two fixed ones falls through to here.
                    throw new Exception($"{___xx_xx_xx__xx_xxxxx_("\u001B;9\u001B\u001A\u0014\u001B\u000Bãé´ýËÅÕüÛ¼", "ðøß\u0084Ib")}");
                }
            }
        }

        /// <summary>
        /// Never passes a failed result on: on failure the caller gets a result built from an empty
        /// list instead.
        /// </summary>
        public _____xxxxx____x_x_____x_.___x_xxxx__x_x_xx_x_xx_x ___xxxx___xx__x__xxx__xx(
            )
        {
            var result = ____xx_xxxx_x_x_x_____xx
                ._xxxxx_xx__xx_xx(_xxx_x_____xxxx_x__xx_xx._x_x__x____xx_xx__xx_xxx);

            if (result.___x_x_x_______x_x_x_x__())
            {
                return result;
            }

            return _____xxxxx____x_x_____x_.___x_xxxx__x_x_xx_x_xx_x.__xx___xx_xx_x_x_xxx_x_(new List<_xx_xxxx___xx_x____xxx_.__xxxxxxx_xx__xx_x_xxx>());
        }
        #endregion
    }
}
