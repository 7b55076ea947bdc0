/*
 * Chooses how a thought's attachments are summarized in a preview. GetPreviewInfo loads the
 * thought's attachments and visible link count from the context, then derives a notes flag, a
 * position-ordered visible list, and URL, file and other subsets from that one list. It then walks
 * a fixed chain of cases to pick a preview kind and a location string: a tag with nothing visible,
 * nothing visible, an icon, a single URL, a single file, URLs only, files sharing one extension,
 * and everything else. FindPreviewImage serves the file cases by picking a file whose extension is
 * in the __x_x______x_xxxxxx__x_x set. Every preview built carries the same counters, flags and
 * specialPath computed before the first branch.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio.___xx_x_x__x_x___x_xx_xx_xxxxx;
using _x__xx_x_x_x_xxx_x______ = WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______;
using _x_xx__x___x_x_x_x____x_ = WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_;
using _____xxxx___xx_xxxx_x = WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.___xxxxx_xx___x__xx___xx._____xxxx___xx_xxxx_x;
namespace WelreLio._xxxx__x__xxx_xx_xx_x_x_
{
    public partial class __xxxx_x_x_xx_x_xx_x___
    {
        private ___xxx_x__xx__xxxx__x__x.LogicGenericResponse<_____xxxx___xx_xxxx_x> GetPreviewInfo(__xx____xxx___x_x__x_x_ context, __xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx thought)
        {
            // When this context flag is false, nothing is computed and the response comes from
            // CreateSuccessResponse rather than CreateSuccessWithItem, so callers get no preview
            // item on this path.
            if (!context.___xxxx__xx___xx_____x_x._xxx__xx_xxxxxxx_x_x__x_)
            {
                return ___xxx_x__xx__xxxx__x__x.LogicResponse<___xxx_x__xx__xxxx__x__x.LogicGenericResponse<_____xxxx___xx_xxxx_x>>.CreateSuccessResponse();
            }
            // The attachments are fetched once, and every later filter works on this in-memory
            // list. The notes lookup and the special-entry lookup search the full list, not the
            // visible subset.
            List<_x__xx_x_x_x_xxx_x______> attachments = context.__x_x_xx__xxxxx_____xx_x.____x_x_x_xxx__xxx_x__x_(thought.Id);
            bool hasNotes = false;
            // Only the most recently modified flagged entry decides hasNotes. If that newest entry
            // has DataLength 0, hasNotes stays false even when an older flagged entry has data.
            _x__xx_x_x_x_xxx_x______ latestNotes = attachments.Where((_x__xx_x_x_x_xxx_x______ entry) => entry._x__xx____x_xx_xxx___x_).OrderByDescending((_x__xx_x_x_x_xxx_x______ entry) => entry.ModificationDateTime).FirstOrDefault();
            if (latestNotes != null && latestNotes.DataLength > 0)
            {
                hasNotes = true;
            }
            // Count() enumerates the links returned with considerOnlyVisible set, so this is the
            // number of visible links only.
            int linkCount = context.__x_x_xx__xxxxx_____xx_x.___xx__xxx_x_x_xxx_x(thought.Id, considerOnlyVisible: true).Count();
            // Flagged entries and three types are dropped, and the rest are sorted by Position.
            // This makes visible[0], files[0] and FindPreviewImage's scan follow position order,
            // and the stable OrderBy keeps loading order for equal positions.
            List<_x__xx_x_x_x_xxx_x______> visible = attachments.Where((_x__xx_x_x_x_xxx_x______ entry) => !entry._x__xx____x_xx_xxx___x_ && entry.Type != _x_xx__x___x_x_x_x____x_.__xxxx_xx_xx___x__xx_xxx && entry.Type != _x_xx__x___x_x_x_x____x_._x__x__x_x_____xx_xx_x__ && entry.Type != _x_xx__x___x_x_x_x____x_._xx_xxxxx________xx_xx__).OrderBy((_x__xx_x_x_x_xxx_x______ entry) => entry.Position).ToList();
            _x__xx_x_x_x_xxx_x______ icon = visible.FirstOrDefault((_x__xx_x_x_x_xxx_x______ entry) => entry.IsIcon);
            // The icon is not counted. For example, three visible entries including an icon give
            // attachmentCount 2.
            int attachmentCount = visible.Count;
            if (icon != null)
            {
                attachmentCount--;
            }
            List<_x__xx_x_x_x_xxx_x______> urls = visible.Where((_x__xx_x_x_x_xxx_x______ entry) => entry.Type == _x_xx__x___x_x_x_x____x_.__x_x__xx___x_x___xx).ToList();
            List<_x__xx_x_x_x_xxx_x______> files = visible.Where((_x__xx_x_x_x_xxx_x______ entry) => entry.Type == _x_xx__x___x_x_x_x____x_._x_xxxxx_xx_x__x_xxxx__x || entry.Type == _x_xx__x___x_x_x_x____x_.__x__xxx__x_x_xx_x).ToList();
            // This list excludes only two types, so it can overlap with urls and files.
            List<_x__xx_x_x_x_xxx_x______> others = visible.Where((_x__xx_x_x_x_xxx_x______ entry) => entry.Type != _x_xx__x___x_x_x_x____x_._x_xx___xx____xx__xxxxx_ && entry.Type != _x_xx__x___x_x_x_x____x_.___xxx__x___xxxx_____x_x).ToList();
            // Extensions come from the location converted with isDb false and isKey true,
            // lowercased and deduplicated. For example, "a.PDF" and "b.pdf" yield the single entry
            // ".pdf", which satisfies the one-extension branch below. A file with no extension
            // contributes "".
            string[] extensions = Enumerable.ToArray(Enumerable.Distinct(Enumerable.Select(files, (_x__xx_x_x_x_xxx_x______ entry) => Path.GetExtension(___x_xxx_x__x_x_____xxx.__x_x_xx__x_x_xxxxx___x_._x__xxxx_x_xx____xxxx_x_(entry.Location, isDb: false, isKey: true)).ToLower())));
            bool hasViewable = false;
            // The two types tested here are the first file type and a type that the single-other
            // branch also checks.
            hasViewable = visible.Where((_x__xx_x_x_x_xxx_x______ entry) => entry.Type == _x_xx__x___x_x_x_x____x_._x_xxxxx_xx_x__x_xxxx__x || entry.Type == _x_xx__x___x_x_x_x____x_.____xxx_____xx__xx____xx).ToList().Count > 0;
            string specialPath = null;
            // The search covers the full list because visible excludes this type. When no such
            // entry exists, specialPath stays null in every preview.
            _x__xx_x_x_x_xxx_x______ special = attachments.FirstOrDefault((_x__xx_x_x_x_xxx_x______ entry) => entry.Type == _x_xx__x___x_x_x_x____x_._xx_xxxxx________xx_xx__);
            if (special != null)
            {
                // The path concatenates the thought Id, two values returned by
                // ___x___x____xxx_xxxxx__x, a separator constant and the entry's Location.
                specialPath = $"{thought.Id}" + ___x___x____xxx_xxxxx__x("\u0011", "") + _x_xx__x__xx___x_x_x_xx_._x___xx_x__xxx__xxxxxx.___xxx_x__xxx_x_xx__xxxx + ___x___x____xxx_xxxxx__x("\u0086", "\u0008QØwx/\u008DeÔ") + special.Location;
            }
            // Every branch below assigns preview before returning, so this default is never
            // returned.
            _____xxxx___xx_xxxx_x preview = default(_____xxxx___xx_xxxx_x);
            // The tag check must come before the general empty case. In this branch
            // attachmentCount is also 0, because an empty visible list leaves icon null.
            if (thought.Kind == __xx_xxxxx___xxxx_x__x_._xxx_xxxxxx_x__xx_x_x_x.Tag && visible.Count == 0)
            {
                preview = new _____xxxx___xx_xxxx_x(__xx_xxxxx___xxxx_x__x_.___x_x_xx___xxx__x___.__x__xxxx___x__x_xxx___, "", attachmentCount, hasNotes, hasViewable, linkCount, specialPath);
            }
            else if (visible.Count == 0)
            {
                preview = new _____xxxx___xx_xxxx_x(__xx_xxxxx___xxxx_x__x_.___x_x_xx___xxx__x___.__xxxxxxxx_____xx__xx__, "", 0, hasNotes, hasViewable, linkCount, specialPath);
            }
            else if (icon != null)
            {
                if (icon.Type == _x_xx__x___x_x_x_x____x_._xx____x_xxxx_x_xx_x_xx_)
                {
                    preview = new _____xxxx___xx_xxxx_x(__xx_xxxxx___xxxx_x__x_.___x_x_xx___xxx__x___.___x_x_x_x__xx_x___xxxx_, "", attachmentCount, hasNotes, hasViewable, linkCount, specialPath);
                }
                else
                {
                    preview = new _____xxxx___xx_xxxx_x(__xx_xxxxx___xxxx_x__x_.___x_x_xx___xxx__x___._xxxxxx_________xx_xxx__, icon.Location, attachmentCount, hasNotes, hasViewable, linkCount, specialPath);
                }
            }
            else if (visible.Count == 1 && visible[0].Type == _x_xx__x___x_x_x_x____x_.__x_x__xx___x_x___xx)
            {
                // The prefix comes from a ___x___x____xxx_xxxxx__x call and is compared
                // case-insensitively. A match produces a preview with an empty location, and
                // otherwise the URL's host is extracted.
                if (visible[0].Location.StartsWith(___x___x____xxx_xxxxx__x("|yvJY[\u0001", "\u00AD¶P\\.+®\r1"), StringComparison.InvariantCultureIgnoreCase))
                {
                    preview = new _____xxxx___xx_xxxx_x(__xx_xxxxx___xxxx_x__x_.___x_x_xx___xxx__x___._x_xx_x__x__x_xx___x_x_x, "", attachmentCount, hasNotes, hasViewable, linkCount, specialPath);
                }
                else
                {
                    string host = ___x_xxx_x__x_x_____xxx.__x_x_xx__x_x_xxxxx___x_.__xx__x__xxxx_xxx_xx__x_(visible[0].Location);
                    preview = new _____xxxx___xx_xxxx_x(__xx_xxxxx___xxxx_x__x_.___x_x_xx___xxx__x___._xx_xx_x_x_xxx__xxx__xx, host, attachmentCount, hasNotes, hasViewable, linkCount, specialPath);
                }
            }
            else
            {
                if (visible.Count == 1)
                {
                    // A single visible file returns immediately, so it never reaches the URL or
                    // extension rules. A single visible entry of any other type falls through to
                    // the chain below.
                    if (visible[0].Type == _x_xx__x___x_x_x_x____x_._x_xxxxx_xx_x__x_xxxx__x || visible[0].Type == _x_xx__x___x_x_x_x____x_.__x__xxx__x_x_xx_x)
                    {
                        string extension = Path.GetExtension(___x_xxx_x__x_x_____xxx.__x_x_xx__x_x_xxxxx___x_._x__xxxx_x_xx____xxxx_x_(visible[0].Location, isDb: false, isKey: true)).ToLower();
                        // Unlike FindPreviewImage, this check uses the converted location's
                        // extension, but the preview still stores the raw Location.
                        if (__x_x______x_xxxxxx__x_x.Contains(extension))
                        {
                            preview = new _____xxxx___xx_xxxx_x(__xx_xxxxx___xxxx_x__x_.___x_x_xx___xxx__x___._xxxxxx_________xx_xxx__, visible[0].Location, attachmentCount, hasNotes, hasViewable, linkCount, specialPath);
                            return ___xxx_x__xx__xxxx__x__x.LogicGenericResponse<_____xxxx___xx_xxxx_x>.CreateSuccessWithItem(preview);
                        }
                        preview = new _____xxxx___xx_xxxx_x(__xx_xxxxx___xxxx_x__x_.___x_x_xx___xxx__x___.___x__x_x___xx_x_x_xxx__, visible[0].Location, attachmentCount, hasNotes, hasViewable, linkCount, specialPath);
                        return ___xxx_x__xx__xxxx__x__x.LogicGenericResponse<_____xxxx___xx_xxxx_x>.CreateSuccessWithItem(preview);
                    }
                }
                // This branch requires no files, though other entries may still be present.
                if (urls.Count > 0 && files.Count == 0)
                {
                    string firstHost = ___x_xxx_x__x_x_____xxx.__x_x_xx__x_x_xxxxx___x_.__xx__x__xxxx_xxx_xx__x_(urls[0].Location);
                    bool sameHost = true;
                    foreach (_x__xx_x_x_x_xxx_x______ url in urls)
                    {
                        // Each host is compared with the first one, and the loop stops at the
                        // first mismatch. For example, hosts a, a, b set sameHost false, which
                        // gives the kind with an empty location.
                        if (___x_xxx_x__x_x_____xxx.__x_x_xx__x_x_xxxxx___x_.__xx__x__xxxx_xxx_xx__x_(url.Location) != firstHost)
                        {
                            sameHost = false;
                            break;
                        }
                    }
                    if (sameHost)
                    {
                        preview = new _____xxxx___xx_xxxx_x(__xx_xxxxx___xxxx_x__x_.___x_x_xx___xxx__x___._xx_xx_x_x_xxx__xxx__xx, firstHost, attachmentCount, hasNotes, hasViewable, linkCount, specialPath);
                    }
                    else
                    {
                        preview = new _____xxxx___xx_xxxx_x(__xx_xxxxx___xxxx_x__x_.___x_x_xx___xxx__x___.__x_x_x_x__xxx__xxxxx__x, "", attachmentCount, hasNotes, hasViewable, linkCount, specialPath);
                    }
                }
                else if (files.Count > 0 && urls.Count == 0 && extensions.Length == 1)
                {
                    // The image search runs over all visible entries, not only files. The
                    // fallback, files[0], is the lowest-position file.
                    _x__xx_x_x_x_xxx_x______ image = FindPreviewImage(visible);
                    if (image != null)
                    {
                        preview = new _____xxxx___xx_xxxx_x(__xx_xxxxx___xxxx_x__x_.___x_x_xx___xxx__x___._xxxxxx_________xx_xxx__, image.Location, attachmentCount, hasNotes, hasViewable, linkCount, specialPath);
                    }
                    else
                    {
                        preview = new _____xxxx___xx_xxxx_x(__xx_xxxxx___xxxx_x__x_.___x_x_xx___xxx__x___.___x__x_x___xx_x_x_xxx__, files[0].Location, attachmentCount, hasNotes, hasViewable, linkCount, specialPath);
                    }
                }
                else
                {
                    // A lone other entry of either of these two types returns here with its
                    // Location, before any image search.
                    if (others.Count == 1)
                    {
                        _x__xx_x_x_x_xxx_x______ single = others[0];
                        if (single.Type == _x_xx__x___x_x_x_x____x_.____xxx_____xx__xx____xx || single.Type == _x_xx__x___x_x_x_x____x_._xxxx_xx___x_x__x__xxxx_)
                        {
                            preview = new _____xxxx___xx_xxxx_x(__xx_xxxxx___xxxx_x__x_.___x_x_xx___xxx__x___.__x___x_xx______x_xx__x, others[0].Location, attachmentCount, hasNotes, hasViewable, linkCount, specialPath);
                            return ___xxx_x__xx__xxxx__x__x.LogicGenericResponse<_____xxxx___xx_xxxx_x>.CreateSuccessWithItem(preview);
                        }
                    }
                    _x__xx_x_x_x_xxx_x______ image = FindPreviewImage(visible);
                    if (image != null)
                    {
                        preview = new _____xxxx___xx_xxxx_x(__xx_xxxxx___xxxx_x__x_.___x_x_xx___xxx__x___._xxxxxx_________xx_xxx__, image.Location, attachmentCount, hasNotes, hasViewable, linkCount, specialPath);
                    }
                    else
                    {
                        // When no entry qualifies as an image, the preview carries an empty
                        // location.
                        preview = new _____xxxx___xx_xxxx_x(__xx_xxxxx___xxxx_x__x_.___x_x_xx___xxx__x___._x_xx____x_xxx__x_x__x_x, "", attachmentCount, hasNotes, hasViewable, linkCount, specialPath);
                    }
                }
            }
            return ___xxx_x__xx__xxxx__x__x.LogicGenericResponse<_____xxxx___xx_xxxx_x>.CreateSuccessWithItem(preview);
        }

        /// <summary>
        /// The scan follows list order, so callers pass a position-sorted list. A match is returned
        /// at once when its Position is non-zero. Matches at Position 0 are only remembered, so a
        /// later match replaces them. For example, matches at positions 0, 0 and 2 return the
        /// third, and matches at 0 and 0 return the second.
        /// </summary>
        private _x__xx_x_x_x_xxx_x______ FindPreviewImage(List<_x__xx_x_x_x_xxx_x______> attachments)
        {
            _x__xx_x_x_x_xxx_x______ found = null;
            foreach (_x__xx_x_x_x_xxx_x______ attachment in attachments)
            {
                // This test uses the raw Location's extension, not the converted path that the
                // extension list and the single-file branch use.
                if ((attachment.Type == _x_xx__x___x_x_x_x____x_._x_xxxxx_xx_x__x_xxxx__x || attachment.Type == _x_xx__x___x_x_x_x____x_.__x__xxx__x_x_xx_x) && __x_x______x_xxxxxx__x_x.Contains(Path.GetExtension(attachment.Location).ToLower()))
                {
                    found = attachment;
                    if (found.Position != 0.0)
                    {
                        break;
                    }
                }
            }
            return found;
        }
    }
}
