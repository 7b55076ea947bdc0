/*
 * Handles file references in a content string, attachment ordering, path-length checks and search
 * results, using a stored identifier and static helpers. The ref-content method walks the paths
 * found in the text, sends missing files to a helper or copies outside files into the identifier's
 * folder, and rewrites each handled reference so its prefix becomes a marker token. A final pass
 * then turns every marker into a replacement path. Moving attachments computes new evenly spaced
 * positions between unmoved neighbours and saves each one through the single-position setter.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using WelreLio.garvabex;
using WelreLio.garvabex.__x_xxx__x_x__xxx___xxxx;
using WelreLio.garvabex._x____x___x__x__xx_xx__;
using WelreLio._x__x____xx___x__x_xx_x_;
using WelreLio.___xx__xxx_xx.___xxxx_x____x_x_x_x;
using WelreLio._x_xx__xxx_____x__x_x______xx.____x_xxxx_x__xx_xx;

namespace WelreLio.___xx__xxx____xx_xxx___ {
    public abstract partial class _x____xx_x_xx_xx_xxx_xx_ {
        /// <summary>
        /// Returns true only when the content text was rewritten; missing files that are under the
        /// folder, and files already in it, leave the text unchanged. Rewritten references first
        /// get a marker token. The last two steps then replace every marker in the whole text,
        /// whether set here or already there, with the given replacement, or with one built from
        /// the folder when that argument is null.
        /// </summary>
        private bool _x__x_xx_xxx_x_xx_x_(Guid __xx_xx___xxxx_x__x___x_, ____x_______xxx_x_x__xxx._____x_xxxxxx__xxx_x__ _xx_xxx__x_xx_xxxx_x__, ref string _x______xxx_x_________x_, bool _x__x__xx_xx__xxx_____xx, bool __xx_x_xxxx_x___x_x___xx, string ____x_xxx__xxx_x____xx_) {
            bool changed = false;
            string folder = _xx_xx_xxx____xx__xx_xxx(__xx_xx___xxxx_x__x___x_);
            HashSet<string> paths = _______xx_x_xxxxxx_x_x_x(_x______xxx_x_________x_, folder);
            HashSet<string> other = _xxx__x___x_x___xxx_x_x_(__xx_xx___xxxx_x__x___x_);
            // Paths in the other set are dropped, so the loop never handles them.
            paths.ExceptWith(other);
            // The folder is changed here, after it was used to gather paths, so the StartsWith
            // checks below compare against this form of it.
            folder = _xx_____xxxx__x______xxx(folder);
            foreach (string path in paths)
            {
                if (path.StartsWith(_xx__x___x_xxx_x_x_xxx("\u009F\u008Ar}.", "sÒbOIÀÚ")) || path.StartsWith(_xx__x___x_xxx_x_x_xxx("xcjU_\t", "ÃÜ+Dp\u0015.G(")))
                {
                    continue;
                }
                bool exists = File.Exists(path);
                string fileName = null;
                // Path.GetFileNameWithoutExtension can throw ArgumentException for malformed
                // paths; such entries are skipped and not allowed to fail the whole scan.
                try
                {
                    fileName = Path.GetFileNameWithoutExtension(path);
                }
                catch (ArgumentException)
                {
                    continue;
                }
                // Only files whose base name parses as a Guid are handled; the Guid is later used
                // both to find the reference in the text and as the identifier given to the
                // helper.
                if (Guid.TryParse(fileName, out var _))
                {
                    // Uses the first occurrence of the Guid text in the content.
                    int guidIndex = _x______xxx_x_________x_.IndexOf(fileName);
                    // The largest of the three LastIndexOf results is the nearest prefix marker
                    // before the Guid. If none of them occurs, all three are -1 and the path is
                    // skipped below.
                    int prefixIndex = Math.Max(Math.Max(_x______xxx_x_________x_.LastIndexOf(__x____x__x_xxxx_x_x_x_x, guidIndex), _x______xxx_x_________x_.LastIndexOf(_____x_xxxxxx_xxxx_x__, guidIndex)), _x______xxx_x_________x_.LastIndexOf(WelreLio.garvabex._x____x___x__x__xx_xx__.____x_______xxx_x_x__xxx._____x__xxx___x__xxxxxx_, guidIndex));
                    if (prefixIndex < 0)
                    {
                        continue;
                    }
                    // Splits the content into the text before the prefix, the prefix itself, and
                    // everything from the Guid onward. For example, with a prefix at 10 and the
                    // Guid at 25, before is 0..9, prefix is 10..24 and after starts at 25.
                    string before = _x______xxx_x_________x_.Substring(0, prefixIndex);
                    string after = _x______xxx_x_________x_.Substring(guidIndex);
                    string prefix = _x______xxx_x_________x_.Substring(prefixIndex, guidIndex - prefixIndex);
                    // A prefix over 260 characters, or one that holds a newline or a quote, is
                    // logged and left alone, so the reference is not rewritten.
                    if (prefix.Length > 260 || prefix.Contains('\n') || prefix.Contains('"') || prefix.Contains('\''))
                    {
                        _x___x__xxx_x___xx_xx_._x_x__xxx_x___x_x______x(WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx._x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(string.Concat(_xx__x___x_xxx_x_x_xxx("ÒâýáóÑÏüÑÌµ¤º¼¬\u0086\u0084\u0092\u008DG~g~VhDC_&$>?\u000F\u001C\u001CV\u0014ãåýëÉÉÉ\u0095\u009E", "¥ƒÇ¢¬¸¯¼DD\u008724\u001C8ò"), path, _xx__x___x_xxx_x_x_xxx("ÔÝlb3tN\\JE\u001D\"$ y", "#§iÂö"), $"{__xx_xx___xxxx_x__x___x_}"), Array.Empty<object>()));
                        continue;
                    }
                    if (!exists)
                    {
                        // A missing file under the folder is passed to the helper, but the text is
                        // not changed and changed stays false whatever the result.
                        if (path.StartsWith(folder))
                        {
                            _x___x__xxx_x___xx_xx_._xx_x_x__xx_xx___xxx___x(WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx._x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(_xx__x___x_xxx_x_x_xxx("õËÆÈ¬¸´\u0095¶\u0095\u009E\u009D\u0095dD~lzUlGH'=\u0011#*\u0004\u000F\u001B\u0017äæûå½\u0087\u009A\u0092ë¥´ºº®\u008A\u0084\u0096Øfuax<WXPKW|m", "ùóæÂßÅÊ·") + path, Array.Empty<object>()));
                            __x__xxxxx__x___x_xx_x_x._xxx__x__xxx___x__x_x__(_______x__xxx__xx_x_x__, __xx_xx___xxxx_x__x___x_, _xx_xxx__x_xx_xxxx_x__, path, new Guid(fileName), WelreLio.garvabex._x____x___x__x__xx_xx__.___xx__xxx_x_x_x___xxxxx.NotesAsset);
                        }
                        else
                        {
                            _x___x__xxx_x___xx_xx_._xx_x_x__xx_xx___xxx___x(WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx._x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(_xx__x___x_xxx_x_x_xxx("?\u0011\u0008öæâòÓÌßÀÓ¯¯\u0081¹©\u0081\u0098³\u008Arm{WiPJQQ-\" !/CICX-ãþàôÐÀÞÐ\u009E£¾¼·Á\u009C\u009D\u0097\u008Em63", "ókãç¤òöï½") + path, Array.Empty<object>()));
                            // A missing file outside the folder causes a rewrite only when the
                            // helper reports success, so a failed call leaves the original
                            // reference in place.
                            if (__x__xxxxx__x___x_xx_x_x._xxx__x__xxx___x__x_x__(_______x__xxx__xx_x_x__, __xx_xx___xxxx_x__x___x_, _xx_xxx__x_xx_xxxx_x__, path, new Guid(fileName), WelreLio.garvabex._x____x___x__x__xx_xx__.___xx__xxx_x_x_x___xxxxx.NotesAsset)._xx_x_xxxx__x_x_xxx_x__())
                            {
                                // The prefix becomes the marker token plus a fixed piece, and the
                                // Guid and the rest of the text stay as they were. The marker is
                                // replaced again at the end of the method.
                                _x______xxx_x_________x_ = before + WelreLio.garvabex._x____x___x__x__xx_xx__.____x_______xxx_x_x__xxx._____x__xxx___x__xxxxxx_ + _xx__x___x_xxx_x_x_xxx("0", "XHÄ¹é.\nH\u0092\u0089´Ê\u0086j") + after;
                                changed = true;
                            }
                        }
                    }
                    else if (!path.StartsWith(folder))
                    {
                        _x___x__xxx_x___xx_xx_._xx_x_x__xx_xx___xxx___x(WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx._x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(_xx__x___x_xxx_x_x_xxx("\u000C\0\u001F\u0007\u0015óíÂÿî×ÂÜÞ\u008E¨º°¯¢\u0099\u0082\u009DtFza}@B\\]Q2>txQI3\u0018\u000Eüåýý\u0081ÎÝÙÐþë", "<G\u000CÎ\u0083s") + path, Array.Empty<object>()));
                        // An existing file outside the folder is copied in under a new Guid, so
                        // the original file is not touched.
                        Guid guid = Guid.NewGuid();
                        // Only the Guid part of the file name is swapped, so the extension is kept
                        // in the copy's name.
                        string copyPath = Path.Combine(_xx_xx_xxx____xx__xx_xxx(__xx_xx___xxxx_x__x___x_), Path.GetFileName(path).Replace(fileName, guid.ToString()));
                        File.Copy(path, copyPath);
                        _x___xx__xxx___x___xxx_(copyPath, __xx_xx___xxxx_x__x___x_, _xx_xxx__x_xx_xxxx_x__);
                        // after.Replace changes every occurrence of the old Guid in the rest of
                        // the text, not only the one at guidIndex.
                        _x______xxx_x_________x_ = before + WelreLio.garvabex._x____x___x__x__xx_xx__.____x_______xxx_x_x__xxx._____x__xxx___x__xxxxxx_ + _xx__x___x_xxx_x_x_xxx("H", "M\u0004<Ùè5wÇ") + after.Replace(fileName, guid.ToString());
                        changed = true;
                    }
                    else
                    {
                        // An existing file already inside the folder needs no copy or rewrite; it
                        // is only logged.
                        _x___x__xxx_x___xx_xx_._x_x__xxx_x___x_x______x(WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx._x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(_xx__x___x_xxx_x_x_xxx("gY0>>*:+\u0004\u0007\u0008ëç÷ÙñÑÉÀû²»ª¢\u009C\u0090\u009F\u0093\u009AiejxiW\u000B\u0011\r`\u0001'99C\u000F\t\u0011\u000Còþ´ìËÝØØË±ì²®\u0095\u0089\u008C\u009E\u0090`bg:SMLYO khy", "à³â½\u0019") + path, Array.Empty<object>()));
                    }
                }
            }
            string replacement = ____x_xxx__xxx_x____xx_ ?? _xx__xx_xx_x___x_x______(_xx_xx_xxx____xx__xx_xxx(__xx_xx___xxxx_x__x___x_), _x__x__xx_xx__xxx_____xx);
            _x______xxx_x_________x_ = _x__xxx____x_x__x___x__x(_x______xxx_x_________x_, replacement, _x__x__xx_xx__xxx_____xx, __xx_x_xxxx_x___x_x___xx);
            return changed;
        }
        public bool __x___xx_xxx____x_xxx_(Guid ___xxxx_x_xx__x__xxx_x__, Guid _x_x___x__x_x_xxxxxx_x_)
        {
            // True only when the stored identifier equals the first argument and the current
            // object's Id equals the second.
            return __xx_x_xx_x_xxxxxxxx__x_._xx_x___xxxx________xx__ == ___xxxx_x_xx__x__xxx_x__ && __x___xx_xxx____x_xxx_(_x_x___x__x_x_xxxxxx_x_);
        }
        private bool __x___xx_xxx____x_xxx_(Guid _x_x___x__x_x_xxxxxx_x_)
        {
            // With no current object the answer is false, not an exception.
            if (____xxxx____xx_x___x__ != null)
            {
                return ____xxxx____xx_x___x__.Id == _x_x___x__x_x_xxxxxx_x_;
            }
            return false;
        }
        protected __x_x_x_xxxxxxx_x_xxx_x _x_xxxx_x_x______xx(string ___xx____________x_x__xx, Guid __x_____xxx___x_x___x__x, bool _xxx_xx__xx_x_x_x___xx)
        {
            _x___x__xxx_x___xx_xx_._xx_x_x__xx_xx___xxx___x(WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx._x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(_xx__x___x_xxx_x_x_xxx("\u0014+!|\"\u001E\u0005\u0019\u001CîàñõÖ\u0089þÖÓ\u00A0ì§µÁ\u0093ß\u008BÝcca:@\\[W^,&77\u0014G'1\\ø»ì", "¡¬4ÄÑwaÚÐ>"), ___xx____________x_x__xx, __x_____xxx___x_x___x__x));
            // The call runs inside a scope opened with a null argument, and the scope is disposed
            // even if the call throws.
            using (_x__x____xx___x_x____x_x._xx_x_x_x___x____x_x____(null))
            {
                return __x__xxxxx__x___x_xx_x_x._xxx__x_x__xx__xx_x____(__xx_x_xx_x_xxxxxxxx__x_._xx_x___xxxx________xx__, __x_____xxx___x_x___x__x, ___xx____________x_x__xx, _xxx_xx__xx_x_x_x___xx);
            }
        }
        protected __x_x_x_xxxxxxx_x_xxx_x _xxxx_xx__x___x___x_xx__(double _x_____xxxxxx_x___xxxx_x, Guid ____xxxx__x_x_xxx_xxx__x)
        {
            _x___x__xxx_x___xx_xx_._xx_x_x__xx_xx___xxx___x(WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx._x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(_xx__x___x_xxx_x_x_xxx("’Óø[”“\t‘’Ú÷£ÁžèÚÀ·jª™³Ð¬¢³¹´ûÁÆ·³ºÃb>$ŸÂ£—˜§¥’ŠžŽ¼½·<*Ï", "y\u00A0\u00133r@\u001B"), _x_____xxxxxx_x___xxxx_x, ____xxxx__x_x_xxx_xxx__x));
            __x_x_x_xxxxxxx_x_xxx_x result = __x__xxxxx__x___x_xx_x_x.__xx__xx_xx__xx__x_x_(__xx_x_xx_x_xxxxxxxx__x_._xx_x___xxxx________xx__, ____xxxx__x_x_xxx_xxx__x, _x_____xxxxxx_x___xxxx_x);
            // On success the first attachment of the result, if there is one, is passed on.
            if (result._xx_x_xxxx__x_x_xxx_x__() && result.Data.Attachments != null && result.Data.Attachments.Count > 0)
            {
                ____x_xxx__x___xx_xx____.______xxxxx_x_xx_xx_xxxx(result.Data.Attachments.FirstOrDefault());
            }
            return result;
        }
        public void __x_xxxxx___xx_xxx____xx(int _xx__x___x___x_xxxx_xx_x, Guid __xx___xx__x____xxxx__x)
        {
            // Wraps one attachment in a list so that single and batch moves share the same
            // placement logic.
            ____x_______xxx_x_x__xxx attachment = __xx_xxx_xxxxx__x_xxx___(__xx___xx__x____xxxx__x);
            List<____x_______xxx_x_x__xxx> attachments = new List<____x_______xxx_x_x__xxx>();
            attachments.Add(attachment);
            __x_xxxxx___xx_xxx____xx(_xx__x___x___x_xxxx_xx_x, attachments);
        }
        public void __x_xxxxx___xx_xxx____xx(int _xx__x___x___x_xxxx_xx_x, List<____x_______xxx_x_x__xxx> _x_____xxxxxxx__xx___x__)
        {
            // Requires a non-empty list, because its first element supplies the source that
            // selects the sibling list. All siblings are reloaded so positions can be compared by
            // index.
            List<____x_______xxx_x_x__xxx> locations = _xxx__x_xx_xxxxxxx_____(_x_____xxxxxxx__xx___x__[0].SourceId, _x_____xxxxxxx__xx___x__[0].SourceType, false).Item;
            List<Guid> locationIds = locations.Select((____x_______xxx_x_x__xxx _xxxxxxxxx_x___x_xxx_x_) => _xxxxxxxxx_x___x_xxx_x_.Id).ToList();
            List<Guid> movedIds = _x_____xxxxxxx__xx___x__.Select((____x_______xxx_x_x__xxx _xxxxxxxxx_x___x_xxx_x_) => _xxxxxxxxx_x___x_xxx_x_.Id).ToList();
            int startIndex = locationIds.IndexOf(_x_____xxxxxxx__xx___x__[0].Id);
            bool contiguous = true;
            int previous = startIndex;
            // The moved items count as contiguous only if each comes exactly one index after the
            // one before it in the sibling order. A single item is always contiguous.
            for (int i = 1; i < _x_____xxxxxxx__xx___x__.Count; i++)
            {
                int index = locationIds.IndexOf(_x_____xxxxxxx__xx___x__[i].Id);
                if (index != previous + 1)
                {
                    contiguous = false;
                    break;
                }
                previous = index;
            }
            // Dropping a contiguous block at its own start or just past its end does not change
            // the order. For example, items at indexes 3 and 4 dropped at target 3, 4 or 5 return
            // early.
            if (contiguous && _xx__x___x___x_xxxx_xx_x >= startIndex && _xx__x___x___x_xxxx_xx_x <= startIndex + _x_____xxxxxxx__xx___x__.Count)
            {
                return;
            }
            ____x_______xxx_x_x__xxx before = null;
            ____x_______xxx_x_x__xxx after = null;
            // Skipping moved items, before is the last sibling with an index below the target and
            // after is the first sibling at or past it. Indexes count the moved items too.
            for (int j = 0; j < locations.Count; j++)
            {
                if (movedIds.Contains(locations[j].Id))
                {
                    continue;
                }
                if (j < _xx__x___x___x_xxxx_xx_x)
                {
                    before = locations[j];
                    continue;
                }
                after = locations[j];
                break;
            }
            double low;
            double high;
            // With no unmoved neighbour on either side there is nothing to place against, so
            // nothing is changed.
            if (after == null)
            {
                if (before == null)
                {
                    return;
                }
                low = before.Position;
                // At the end of the list the new positions fill a span of 2.0 after the last
                // unmoved sibling; at the start, a span of 2.0 before the first.
                high = before.Position + 2.0;
            }
            else if (before == null)
            {
                low = after.Position - 2.0;
                high = after.Position;
            }
            else
            {
                low = before.Position;
                high = after.Position;
            }
            // The gap is split into Count + 1 equal parts so no moved item lands on a neighbour's
            // position. For example, between 1.0 and 2.0 with three items the step is 0.25, giving
            // 1.25, 1.5 and 1.75.
            double step = (high - low) / (_x_____xxxxxxx__xx___x__.Count + 1);
            for (int k = 0; k < _x_____xxxxxxx__xx___x__.Count; k++)
            {
                // Each item is saved one by one through the single-position setter, which also
                // passes on the first attachment of each successful result.
                _xxxx_xx__x___x___x_xx__(low + (k + 1) * step, _x_____xxxxxxx__xx___x__[k].Id);
            }
        }
        public _xxx_xx____xx_x__xxxx___ __x__xx_____xx_x___xxxx_(string ___x___xx___x_x___x__x, WelreLio.garvabex._x____x___x__x__xx_xx__.___xx__xxx_x_x_x___xxxxx _x_x_x_xxx_xxx_xx____x, Guid ___xx_____x_xx_xxx__x_xx)
        {
            _x___x__xxx_x___xx_xx_._xx_x_x__xx_xx___xxx___x(WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx._x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(_xx__x___x_xxx_x_x_xxx("ó˜›­‚‹‰¡…ÀÐêéúý¡Ç±Ö§oVw»»ý©Š¥Êßä޶‘ ªÄÎÁq?¦qŒq‹–yà‡Ë@", "îù\u009Bf×^°\u0096"), ___x___xx___x_x___x__x, ___xx_____x_xx_xxx__x_xx));
            // Same scope-wrapped pattern as above: log, then delegate with the stored identifier.
            using (_x__x____xx___x_x____x_x._xx_x_x_x___x____x_x____(null))
            {
                return __x__xxxxx__x___x_xx_x_x.__x___xx_x_xxxx_x_xx__(__xx_x_xx_x_xxxxxxxx__x_._xx_x___xxxx________xx__, ___xx_____x_xx_xxx__x_xx, _x_x_x_xxx_xxx_xx____x, ___x___xx___x_x___x__x);
            }
        }
        protected static bool ____xxxx_xx__x_xx__xx__x(WelreLio.garvabex._x____x___x__x__xx_xx__.___xx__xxx_x_x_x___xxxxx _x__xx_x_x_x_xx___xx__xx, string _x__x_xx_x__xxxxxx_x_x_, out string _x______x__x______xx_)
        {
            // For a directory, a breadth-first walk checks every file and subdirectory against a
            // 150-character limit. Lengths are measured from the root folder's own name. For
            // example, with root C:\data\Notes the prefix length is 8, so C:\data\Notes\a.txt
            // counts as Notes\a.txt, which is 11 characters.
            if (_x__xx_x_x_x_xx___xx__xx == WelreLio.garvabex._x____x___x__x__xx_xx__.___xx__xxx_x_x_x___xxxxx.Directory)
            {
                string folderName = new DirectoryInfo(_x__x_xx_x__xxxxxx_x_x_).Name;
                int prefixLength = _x__x_xx_x__xxxxxx_x_x_.Length - folderName.Length;
                List<string> pending = new List<string>();
                List<string> tooLong = new List<string>();
                pending.Add(_x__x_xx_x__xxxxxx_x_x_);
                while (pending.Count > 0)
                {
                    // Takes the first pending entry and removes it, so pending works as a queue.
                    string current = pending.ElementAt(0);
                    pending.Remove(current);
                    // A directory that is already too long is recorded and not descended into.
                    if (current.Length - prefixLength > 150)
                    {
                        tooLong.Add(current);
                    }
                    else
                    {
                        string[] files = Directory.GetFiles(current);
                        foreach (string file in files)
                        {
                            if (file.Length - prefixLength > 150)
                            {
                                tooLong.Add(file);
                                // The walk stops once more than ten long paths are found, so the
                                // message lists at most eleven.
                                if (tooLong.Count > 10)
                                {
                                    break;
                                }
                            }
                        }
                        string[] directories = Directory.GetDirectories(current);
                        foreach (string directory in directories)
                        {
                            pending.Add(directory);
                        }
                    }
                    if (tooLong.Count > 10)
                    {
                        break;
                    }
                }
                if (tooLong.Count > 0)
                {
                    StringBuilder builder = new StringBuilder();
                    foreach (string path in tooLong)
                    {
                        // Each long path is listed relative to the root's parent, with a separator
                        // after each one.
                        builder.Append(path.Substring(prefixLength) + _xx__x___x_xxx_x_x_xxx("9", "\u0087Äòó(d7\u0014ï"));
                    }
                    _x______x__x______xx_ = WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(_xx__x___x_xxx_x_x_xxx("²\u0017-\u0018Eíè?}à’", "[¡öºÌ\u008A}Õ2"), 0, 150.ToString()) + _xx__x___x_xxx_x_x_xxx("\u000F\u0006", "SbG\u0008¿eLÊ¦") + builder.ToString();
                    return false;
                }
            }
            else
            {
                // A single file is checked by its name alone, not by its full path.
                string fileName = Path.GetFileName(_x__x_xx_x__xxxxxx_x_x_);
                if (fileName.Length > 150)
                {
                    _x______x__x______xx_ = WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(_xx__x___x_xxx_x_x_xxx("iAH.:a\u00104\u0008\u000E4\u0016ìãëçÒÂÇÔËú¾®±¾\u0086¤\u0091\u008F", "ÁG\u0099\u0089¡"), 0, 150.ToString()) + _xx__x___x_xxx_x_x_xxx("\u000C\u0007", "¢ÙY0áyYFñT") + fileName;
                    return false;
                }
            }
            // On success the message is set to null and the result is true.
            _x______x__x______xx_ = null;
            return true;
        }
        private static string _x__xxx____x_x__x___x__x(string ___xxx__x_x___xx_xxx__, string ___xxxx_____xx_x___xxxx_, bool ______x_xx_xxx_xx_xx___x, bool __x_____xxxxxxx_xxx__xxx)
        {
            // Every marker token in the text becomes the replacement path. The last flag decides
            // whether the text is then run through a further transform.
            ___xxx__x_x___xx_xxx__ = ___xxx__x_x___xx_xxx__.Replace(WelreLio.garvabex._x____x___x__x__xx_xx__.____x_______xxx_x_x__xxx._____x__xxx___x__xxxxxx_, ___xxxx_____xx_x___xxxx_);
            if (__x_____xxxxxxx_xxx__xxx)
            {
                ___xxx__x_x___xx_xxx__ = WelreLio._x__x____xx___x__x_xx_x_.___xx___xx_xxx_x__xxx__._x__xxx__x_____xx__xxx_(___xxx__x_x___xx_xxx__);
            }
            return ___xxx__x_x___xx_xxx__;
        }
        public void _x__xx_x__xxx__xxxxxx_x_(ISearchableEntity _xxx_x_xx_xx_x__x___)
        {
            // A RelationalEntity hit acts on its own Id. A BelleRen hit is first turned into the
            // link with that Id and acts on both of the link's endpoint ids. Any other type does
            // nothing.
            if (_xxx_x_xx_xx_x__x___.SearchableEntityType == _x__x_____x_x_x____xx_x.RelationalEntity)
            {
                _xxxx_xxx_xxx_xxxxx.__x_xx_x_xxxxx__xxx__xx_(new Guid[1] { _xxx_x_xx_xx_x__x___.Id }, false, true);
            }
            else if (_xxx_x_xx_xx_x__x___.SearchableEntityType == _x__x_____x_x_x____xx_x.BelleRen)
            {
                ___xx_____x_xxxx__xxxx__ link = __xx_x_xx__x__x_xx_x____(_xxx_x_xx_xx_x__x___.Id, true).Link;
                if (link != null)
                {
                    _xxxx_xxx_xxx_xxxxx.__x_xx_x_xxxxx__xxx__xx_(new Guid[2] { link.ThoughtIdA, link.ThoughtIdB }, false, true);
                }
                else
                {
                    // If no link is found for the hit, it is only logged and no ids are passed on.
                    _x___x__xxx_x___xx_xx_._x_x__xxx_x___x_x______x(WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx._x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(string.Concat(_xx__x___x_xxx_x_x_xxx("tH7/<(+\u000F\u0003\u0013[öæ°äûÉÉÐÎá¤¦¸¶Ä\u009F\u009A\u0098u(fe=J^^Uzg", "°¶Æ\u0007\u008Cð»ÖR\u0080ÄÈÂ"), $"{_xxx_x_xx_xx_x__x___.Id}"), Array.Empty<object>()));
                }
            }
        }
    }
}
