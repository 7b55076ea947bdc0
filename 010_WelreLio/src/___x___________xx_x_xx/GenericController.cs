using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Ixlerio;

namespace WelreLio.___x___________xx_x_xx;

public abstract partial class GenericController
{
    private static string __xx_x_xxx__x_x__xx__x_(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);

    /// <summary>
    /// Opens the thought the provided name anywahere in the short name or full path.
    /// </summary>
    /// <param name="name">The name of the thought to open.</param>
    /// <param name="isSharp">If we're running with sharp support.</param>
    /// <param name="includeUnresolved">If results without a resolved entity are kept.</param>
    /// <param name="resultLimit">How many results to pull.</param>
    /// <returns>A list of found thoughts with the provided string.</returns>
    public List<_xx__x_x__xx_x___x_xx_.___x__xxx_xx___xx_xx_x> SearchThoughts(string name, bool isSharp, bool includeUnresolved, int resultLimit = 100)
    {
        Stopwatch stopwatch = Stopwatch.StartNew();
        // We need a special sharp-only search description for pagination
        string query = isSharp ? ____xxx__x_x__xx___xx__x.__x_xxxx_xxx__xxxxxx_x__(name) : name;
        // Back in our typical search
        var results = ____xxx__x_x__xx___xx__x._xxxxx__x_xx_x_xx_xxxxx(query, resultLimit, this, null, null, _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__x____xxx_x_x__xxxxxx__.Descending, null).Result._xx___xx_xxxx_xxx__x_x_;
        results = (results.Where(result => result._xx________xx_____xx_xx_ == _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xxx_xxxxx_xxxxxxxxxx__.Name)).ToList();
        __xxxxx_xx_xx_xx__x_xxxx._x__xx_x_xx__xxx_x___(_x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(__xx_x_xxx__x_x__xx__x_("i[B\\'#?<\u000E\u0013=\u0010\u001Dñéù¸üÎÈ×Ð²¦¹¹ªÅÝÓº\"", "") + stopwatch.ElapsedMilliseconds.ToString()));
        var resolved = ResolveSearchResults(results, includeUnresolved);
        __xxxxx_xx_xx_xx__x_xxxx._x__xx_x_xx__xxx_x___(_x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(__xx_x_xxx__x_x__xx__x_("", "v1\u0005 !HìãlN\u0081&") + stopwatch.ElapsedMilliseconds.ToString()));
        return resolved;
    }

    /// <summary>
    /// Count the total found items in the provided brain name.
    /// </summary>
    /// <param name="name">The name of the thought to open.</param>
    /// <param name="resultLimit">How many results to pull.</param>
    /// <returns>A count of found thoughts with the provided string.</returns>
    public int CountExactMatches(string name, int resultLimit = 100)
    {
        var count = 0;

        var results = ____xxx__x_x__xx___xx__x._xxxxx__x_xx_x_xx_xxxxx(____xxx__x_x__xx___xx__x.__x_xxxx_xxx__xxxxxx_x__(name), resultLimit, this, null, null, _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__x____xxx_x_x__xxxxxx__.Ascending, null).Result._xx___xx_xxxx_xxx__x_x_;

        foreach (var result in results)
        {
            if (result.___x_x__xx_xx_xx_x_x_x_x == _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.____x_________xxx____xxx.Thought)
            {
                if (result._______xxx_x__x______x_x != null)
                {
                    if (result._______xxx_x__x______x_x is _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.____x_xxx_x_xxxxxx_x_x_ thought)
                    {
                        // we must match name or search text exactly to be eligilbe.
                        if (thought.__x_xx__x____xx_xxx__x_.ToLower() == name.ToLower())
                        {
                            count++;
                        }
                    }
                }
            }
        }
        // Use the returned information.
        return count;
    }

    public List<_xx__x_x__xx_x___x_xx_.___x__xxx_xx___xx_xx_x> ResolveSearchResults(List<_xx__x_x__xx_x___x_xx_.___x__xxx_xx___xx_xx_x> results, bool includeUnresolved)
    {
        Dictionary<Guid, _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.ISearchableEntity> entities = new Dictionary<Guid, _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.ISearchableEntity>();

        List<Guid> ids = (
            from result in results
            where result._xx________xx_____xx_xx_ == _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xxx_xxxxx_xxxxxxxxxx__.Name && !result._x_x__xxx__xxxxx____xx_
            select result._xx_x__x_____xx_xxx__xx
        ).Distinct().ToList();

        // Now, we need to build the the Ids
        var loaded = _x_xxx_x_____x_xxxx____x(ids, true);

        // If this is unsuccessful or no data, don't continue.
        if (!loaded._x___x_x__x___xxxxx_x())
        {
            return new List<_xx__x_x__xx_x___x_xx_.___x__xxx_xx___xx_xx_x>();
        }

        foreach (var thought in loaded.Thoughts)
        {
            entities[((_xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.____xx__x_x_x_x__xxxxx_)thought).Id] = (_xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.ISearchableEntity)thought;
        }

        foreach (var id in ids)
        {
            if (!entities.ContainsKey(id))
            {
                // We need to find ones the search controller was unaware of.
                var link = _xxxxx_x__xxx___xxxxx__(id, true).Link;
                entities[id] = link;
            }
        }

        var resolved = new List<_xx__x_x__xx_x___x_xx_.___x__xxx_xx___xx_xx_x>();
        foreach (var result in results)
        {
            _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.ISearchableEntity found;
            // Link the searched data, if possible.
            // This is done, incase certain elements (like search) are missing
            if (result._______xxx_x__x______x_x == null)
            {
                result._______xxx_x__x______x_x = (entities.TryGetValue(result._xx_x__x_____xx_xxx__xx, out found) ? found : null);
            }
            if (result._______xxx_x__x______x_x != null)
            {
                if (result._______xxx_x__x______x_x is _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.____x_xxx_x_xxxxxx_x_x_ thought)
                {
                    if (!____xx__xx___x_xx_xxxx && thought.ForgottenDateTime != null)
                    {
                        continue;
                    }
                    if (___xxx_x_x_xxxxxxx_x && thought.ACType == _x_______xxx_xxx__x_x_._x_x___x__xxx_xxx_x__x._xx_xx_____x__xx_xxxx__(_xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._x_________x_xxx___xx__x.Private))
                    {
                        continue;
                    }
                }
                else if (result._______xxx_x__x______x_x is _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__xx_x_x__xx_xxxx__xxx trail)
                {
                    var thoughtA = ___xx_xxx___xx_______xxx(trail.ThoughtIdA).Thought;
                    var thoughtB = ___xx_xxx___xx_______xxx(trail.ThoughtIdB).Thought;
                    if (!____xx__xx___x_xx_xxxx && (thoughtA.ForgottenDateTime != null || thoughtB.ForgottenDateTime != null))
                    {
                        continue;
                    }
                    if (___xxx_x_x_xxxxxxx_x && (thoughtA.ACType == _x_______xxx_xxx__x_x_._x_x___x__xxx_xxx_x__x._xx_xx_____x__xx_xxxx__(_xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._x_________x_xxx___xx__x.Private) || thoughtB.ACType == _x_______xxx_xxx__x_x_._x_x___x__xxx_xxx_x__x._xx_xx_____x__xx_xxxx__(_xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._x_________x_xxx___xx__x.Private)))
                    {
                        continue;
                    }
                    if (string.IsNullOrEmpty(trail.__x_xx__x____xx_xxx__x_))
                    {
                        result.__xx____xx_xxxxx___x__x = $"{thoughtA.__x_xx__x____xx_xxx__x_}{__xx_x_xxx__x_x__xx__x_("(16", "ð¨#K\u0003r")}{thoughtB.__x_xx__x____xx_xxx__x_}";
                    }
                    else
                    {
                        result.__xx____xx_xxxxx___x__x = trail.__x_xx__x____xx_xxx__x_;
                    }
                }
                resolved.Add(result);
            }
            else if (result._x_x__xxx__xxxxx____xx_ || includeUnresolved)
            {
                resolved.Add(result);
            }
            else
            {
                __xxxxx_xx_xx_xx__x_xxxx.___x_____xx_x__x____xx__(_x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(__xx_x_xxx__x_x__xx__x_("\u0093¬§¥¬\u008A\u0084\u0096Øsbog\u007FK\nC]L3! {", "\u0096\u000C{¢") + $"{result._xx_x__x_____xx_xxx__xx}" + __xx_x_xxx__x_x__xx__x_("c(4;>\u0013\u001E\u0011[ìæ°öíÖÃÐÓ\u00A0¼ª²ý\u0090\u0083\u009D\u008Cf`{6rV\u000B^P.,n0$\n\u0019\u0005\u000BQ", "NÒé8t°&á~")));
            }
        }
        return resolved;
    }

    /// <summary>
    /// Provides access to welrelio.
    /// </summary>
    public _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__xx___x___x___xx_ GetBrain(bool useCached, out bool fromCache)
    {
        fromCache = false;
        if (useCached && ____xxxxx_x___xx_xxx_x_x != null)
        {
            fromCache = true;
            return ____xxxxx_x___xx_xxx_x_x;
        }
        return FindAttachment(_xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__xx___x___x___xx_.__x_x__xxx_x_x_xxxxxxx_);
    }

    /// <summary>
    /// Refreshes welrelio.
    /// </summary>
    public void RefreshBrain()
    {
        ____x__xxx__xx_x_x_xxxx(_xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__xx___x___x___xx_.__x_x__xxx_x_x_xxxxxxx_);
    }

    public void OpenFile(string path)
    {
        StoreFile(path, _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__xx___x___x___xx_.__x_x__xxx_x_x_xxxxxxx_);
    }

    public void AttachHookFile(Guid brainId, string path)
    {
        var result = _xxx_xx_x_____x_xx____.__xxx_xx_________(_x__x_x__x___x_______x_x.__xx_x_xxxx_x_xxx_x_x__x, brainId, path);

        if (result._x___x_x__x___xxxxx_x())
        {
            if (!string.IsNullOrEmpty(result.String))
            {
                ______xxxxxx_x_xx_x_x_x_.__x___xx__x_xx_xx___x__x._x_x_x__x__xxxx_x__x_xx(result.String);
            }
            ___xxx_xxxxx__x_xx__x__(true);
        }
    }

    /// <summary>
    /// Creates a brains and opens it.
    /// </summary>
    public void CreateBrain()
    {
        ____x__xxx__xx_x_x_xxxx(_xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__xx___x___x___xx_._xx__xx__x_x_x__x_xx_xx_);

        // We always use what was created
        _xx__x_x__xx_x___x_xx_.__xx__xx_x_xxx_x_x_x_xx._xxxxxx___xxx____xxx_x_(
            new _xx__x_x__xx_x___x_xx_.___xx___xxxx_x_x_xxxxx_(
                _x__x_x__x___x_______x_x._xxxxx_x___xxx_xx__xxxx_._x__x_x__x__xx___xx_x_,
                __x__xxx__xx_x_xx____,
                false
            )
        );
    }

    /// <summary>
    /// Used to create a rich link path
    /// </summary>
    public void CreateRichLink(string path)
    {
        StoreFile(path, _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__xx___x___x___xx_._xx__xx__x_x_x__x_xx_xx_);

        _xx__x_x__xx_x___x_xx_.__xx__xx_x_xxx_x_x_x_xx._xxxxxx___xxx____xxx_x_(
            new _xx__x_x__xx_x___x_xx_.___xx___xxxx_x_x_xxxxx_(
                _x__x_x__x___x_______x_x._xxxxx_x___xxx_xx__xxxx_._x__x_x__x__xx___xx_x_,
                __x__xxx__xx_x_xx____,
                false
            )
        );
    }

    protected _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__xx___x___x___xx_ FindAttachment(string location)
    {
        if (!_x__x_x__x___x_______x_x._xx____xx___x_xxxxx_____)
        {
            var attachments = _xxx_xx_x_____x_xx____.___xxxx__xxxx__x__x_xx_x(_x__x_x__x___x_______x_x.__xx_x_xxxx_x_xxx_x_x__x, _x__x_x__x___x_______x_x.__xx_x_xxxx_x_xxx_x_x__x, _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__xx___x___x___xx_.__xx_x_x_xx_xx_x_x__.InternalFile);

            if (attachments._x___x_x__x___xxxxx_x())
            {
                return attachments.Data.Attachments.FirstOrDefault(attachment => attachment.Location == location);
            }
        }
        return null;
    }

    public string GetRichLinkLocation()
    {
        return ____xxx_x____xxxxxx__x_(_xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__xx___x___x___xx_._xx__xx__x_x_x__x_xx_xx_);
    }

    /// <summary>
    /// Each open puts the file in the same spot, so we don't create more than needed.
    /// </summary>
    /// <param name="path">The file to store.</param>
    /// <param name="location">The location the file is stored under.</param>
    /// <exception cref="Exception"></exception>
    private void StoreFile(string path, string location)
    {
        string existing = ____xxx_x____xxxxxx__x_(location);
        if (string.IsNullOrEmpty(existing))
        {
            __xx___xx_x____x_xxxx.__x__x_xxx____x_x_x_ request = new __xx___xx_x____x_xxxx.__x__x_xxx____x_x_x_(
                new[] { path },
                ___x___xxxx___x_x_x_x___(_xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_xxx_xxx____xx_x__xxx.File, new[] { path }),
                ________x_xx_x_x_x__x__x.____xx__x__x__x_x___xxx_,
                __x_xxxx___x__x__x_x_xx,
                _____x__xxx_xx_______,
                () => new __xx___xx_x____x_xxxx.__xxx__xx_x_____x__(__x__xxx__xx_x_xx____, _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__xx___x___x___xx_.__xx_x_x_xx_xx_x_x__.InternalFile),
                _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_x___xxx__xx___x__._x___xxx_x____x___xx_xx.Copy,
                null,
                false
            );

            request.__x_____x__x___x__x___.Single()._xx_xx__xxx_xx_xxx_xxxx = location;
            request.__x_____x__x___x__x___.Single().___x_xx__xx_xxxx______x = location;
            __xxx_xx_xx___x___xx____(request);
        }
        else
        {
            using (var stream = File.OpenRead(path))
            {
                // Don't need to write any extra information. We can reference the file info or move the file.
                if (location == _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__xx___x___x___xx_.__x_x__xxx_x_x_xxxxxxx_)
                {
                    _xxx_xx_x_____x_xx____.___xxx__xx_xxxx__x_xxx__(_x__x_x__x___x_______x_x.__xx_x_xxxx_x_xxx_x_x__x, stream);

                    // Open the file if applicable.
                    OpenWithDefaultProgram(existing);

                    return;
                }
                if (location == _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__xx___x___x___xx_._xx__xx__x_x_x__x_xx_xx_)
                {
                    _xxx_xx_x_____x_xx____._xx___x______xxxx___x_x(_x__x_x__x___x_______x_x.__xx_x_xxxx_x_xxx_x_x__x, stream);
                    return;
                }
                throw new Exception(__xx_x_xxx__x_x__xx__x_("\u001C>2&\u0015\t\u0010\u000Eäì¯ðôÈÎùÜ¹", "a·¤\u008BM`\u0085a"));
            }
        }
    }

    /// <summary>
    /// Used for opening a file.
    /// </summary>
    /// <param name="path"></param>
    protected void OpenWithDefaultProgram(string path)
    {
        if (path == null)
        {
            return;
        }
        // We should open the file with its normal program

        ______xxxxxx_x_xx_x_x_x_.__x___xx__x_xx_xx___x__x._x_x_x__x__xxxx_x__x_xx(path);
        ____x_xx____xxxxxx___x._______xx____x_xxx_xx_x_.____x_xxxx___xx_x___x.__x___x__xxx_xxx_xx_x_xx(path, (string)null);
    }

    /// <summary>
    /// Gets the current brain -OR-
    /// Generates a new one.
    /// </summary>
    protected _xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.__x____x__x_x__x_xxx___ GetBrainOrEmpty()
    {
        var result = _xxx_xx_x_____x_xx____._xx_xx__xxx_x_x_x___x___(_x__x_x__x___x_______x_x.__xx_x_xxxx_x_xxx_x_x__x);
        if (!result._x___x_x__x___xxxxx_x())
        {
            return _xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.__x____x__x_x__x_xxx___._xxxxx__xx__xx_xx_x_____(
                new List<_xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.___xx_xxx_xx_xx_____x__>()
            );
        }
        return result;
    }

    /// <summary>
    /// Used for getting a brain -OR-
    /// If welrelio thinks, its in memory, then it tries to get it there to save time. Best for when we're adding and need to know what the order is in memory.
    /// </summary>
    /// <param name="id">The Id of welrelio and brain thought.</param>
    /// <param name="useMemory">If the in-memory copy may be used.</param>
    /// <returns></returns>
    public _xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.__x__xxx_x_x_x_xx_xxxx_x GetThought(Guid id, bool useMemory)
    {
        using (_x__xxxx___xxx________x_.__x_xx__x__x_x__x_x_xxx(null))
        {
            return _xxx_xx_x_____x_xx____._x_____xx_x__xxxxxx_xxxx(_x__x_x__x___x_______x_x.__xx_x_xxxx_x_xxx_x_x__x, id, useMemory);
        }
    }

    public _xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.__x__xxx_x_x_x_xx_xxxx_x GetThoughts(List<Guid> ids, bool useMemory, Action<int> progress)
    {

        using (_x__xxxx___xxx________x_.__x_xx__x__x_x__x_x_xxx(null))
        {
            return _xxx_xx_x_____x_xx____.__x_x_xx_x_x__x_xx_x_xxx(_x__x_x__x___x_______x_x.__xx_x_xxxx_x_xxx_x_x__x, ids, useMemory, progress);
        }
    }
}
