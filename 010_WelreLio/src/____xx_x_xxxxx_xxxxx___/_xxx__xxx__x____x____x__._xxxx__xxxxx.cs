/*
 * Manages a thought's notes: it reads and converts the newest notes attachment, rewrites folder
 * paths in note text to a placeholder, imports local files that the notes reference as assets, and
 * deletes stored attachments the notes no longer reference. ImportLocalFiles uses
 * FindLocalFileReferences to get file names and then rewrites each reference to point at the new
 * asset. RemoveUnusedAttachments checks ShouldSkipCleanup first, then compares stored names
 * against the paths from CollectReferencedFiles, all normalized by NormalizePath. ReadNotes takes
 * the location and modification time from GetLatestAttachment.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using WelreLio._xx_x__x__x_x__x_x_xx;
using WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___;
using WelreLio._xxxxxx___xxx____xx_x__x;
using WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses;
using WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_;
using static WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xx___xxxx__xx__xxxxxx;

namespace WelreLio.____xx_x_xxxxx_xxxxx___;

public abstract partial class _xxx__xxx__x____x____x__
{
    /// <summary>
    /// Picks one of two base prefixes and appends the path after a character replacement.
    /// NormalizeNotesPaths searches for the result as exact text, so the prefix and the replacement
    /// must match how the folder path appears in the notes.
    /// </summary>
    private static string BuildPathPrefix(string path, bool useAlternatePrefix)
    {
        if (useAlternatePrefix)
        {
            return __x____xx_x_x_xx__xxxxx + path.Replace(_xx__x_xxxxx_x_x_____x_x("Ë", ""), _xx__x_xxxxx_x_x_____x_x("¥", ""));
        }

        return _x_xxx________x____xxxx + path.Replace(_xx__x_xxxxx_x_x_____x_x("\"", ""), _xx__x_xxxxx_x_x_____x_x("\r", ""));
    }

    /// <summary>
    /// The folder path is swapped for the placeholder before the two later passes run, so those
    /// passes see the placeholder and not the raw folder path. CollectReferencedFiles later turns
    /// this same placeholder back into a base path.
    /// </summary>
    protected static string NormalizeNotesPaths(string notes, string folder, bool useAlternatePrefix)
    {
        notes = notes.Replace(BuildPathPrefix(folder, useAlternatePrefix), _xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xx___xxxx__xx__xxxxxx._x___x_x___xx___xxx_x_);
        notes = _x_xx____xxxxxxx__x___xx(notes);
        notes = _xx_x__x__x_x__x_x_xx._x___xx_xx_xx______x____._xx_xx_x_____x___xx(notes);
        return notes;
    }

    /// <summary>
    /// Splits the text into lines on two separators and counts marker lines. When a marker opens a
    /// pair (odd count) and the next line is a specific value, both lines are dropped. Example:
    /// lines A, M, X, B give A and B. Every kept line is appended with a line break, so the output
    /// ends with one.
    /// </summary>
    protected string StripMarkerPairs(string text)
    {
        string[] lines = text.Split(new string[2]
        {
            _xx__x_xxxxx_x_x_____x_x("îà", ";Xò]Áô\u0005"),
            _xx__x_xxxxx_x_x_____x_x("d", "")
        }, StringSplitOptions.None);
        StringBuilder result = new StringBuilder();
        int markerCount = 0;
        for (int index = 0; index < lines.Length; index++)
        {
            string line = lines[index];
            if (line == _xx__x_xxxxx_x_x_____x_x("Y '", ""))
            {
                markerCount++;
                if (markerCount % 2 == 1 && index + 1 < lines.Length && lines[index + 1] == _xx__x_xxxxx_x_x_____x_x("³º\u0081", ".\u009F\tü½È§"))
                {
                    // Skipping the following line and lowering the count undoes this marker, so
                    // later markers still pair in the same order.
                    index++;
                    markerCount--;
                    continue;
                }
            }

            result.AppendLine(line);
            // Runs only after the final line is appended. An odd count here means one marker has
            // no partner, so its last occurrence is removed.
            if (index == lines.Length - 1 && markerCount % 2 == 1)
            {
                result = RemoveTrailingMarker(result);
            }
        }

        return result.ToString();
    }

    /// <summary>
    /// Finds the last occurrence of a fixed string and removes five characters starting there. If
    /// the string is absent, the builder is returned unchanged.
    /// </summary>
    private StringBuilder RemoveTrailingMarker(StringBuilder builder)
    {
        int index = builder.ToString().LastIndexOf(_xx__x_xxxxx_x_x_____x_x("\u00ad", "H\u009C*çXÈ\u0013Õ"));
        if (index >= 0)
        {
            builder = builder.Remove(index, 5);
        }

        return builder;
    }

    /// <summary>
    /// For each distinct referenced file, the out call gives the file's directory and the exact
    /// reference text used in the notes. An existing file is stored as an asset stamped with its
    /// last write time, the local copy is deleted, and every occurrence of the reference is
    /// replaced with an asset reference ending in the new name. References to missing files stay as
    /// they are.
    /// </summary>
    protected string ImportLocalFiles(Guid thoughtId, _____x__x__x_xx__x___x_x entryType, string notes, string folder)
    {
        foreach (string fileName in FindLocalFileReferences(notes, folder))
        {
            string extension = Path.GetExtension(fileName);
            ___x____x__x__xx__x_x_x(thoughtId, fileName, out var directory, out var reference);
            string filePath = Path.Combine(directory, fileName);
            // The new name is a fresh GUID plus the original extension. RemoveUnusedAttachments
            // relies on this, because it parses the name without its extension back into a GUID to
            // find the attachment to delete.
            string assetName = Guid.NewGuid().ToString() + extension;
            if (File.Exists(filePath))
            {
                FileInfo fileInfo = new FileInfo(filePath);
                // The using block closes the stream before File.Delete runs, so the file is not
                // deleted while it is still open for reading.
                using (Stream stream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                {
                    _x________x___xx_xxx_x_(stream, fileInfo.LastWriteTimeUtc, assetName, thoughtId, entryType, _xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x___x__xx_x_xx_xx_xxxx.Assets);
                }

                File.Delete(filePath);
                notes = notes.Replace(reference, _xx__x_xxxxx_x_x_____x_x("õ", "NÏ\u00887#") + _x___x_x_xxx__xxx__x_x__.___x_____x__x__xxxxx__xx._xxxxxxx_xx__xx___x__x_ + _xx__x_xxxxx_x_x_____x_x("\u0016", "â$ü5¬·ÙÌíÌ\u009CfÝ\\\u000F") + _x___x_x_xxx__xxx__x_x__.___x_____x__x__xxxxx__xx._xx_xx____xx_xxxx__xxxx_ + _xx__x_xxxxx_x_x_____x_x("Ï", ";||¬)\u000CÔð÷\u0010xä\u009Aá«") + assetName);
            }
        }

        return notes;
    }

    /// <summary>
    /// Folder is passed through Regex.Escape, so characters such as dots or backslashes in it match
    /// literally. Group 1 of each match is taken as the file name. The set removes duplicates, so a
    /// file referenced several times is imported once, and notes.Replace then rewrites all of its
    /// occurrences.
    /// </summary>
    private HashSet<string> FindLocalFileReferences(string notes, string folder)
    {
        HashSet<string> fileNames = new HashSet<string>();
        Regex pattern = new Regex(_xx__x_xxxxx_x_x_____x_x("x\u0003", "") + Regex.Escape(folder) + _xx__x_xxxxx_x_x_____x_x("\"æn\u008dß³ý19e\u009f\b", "Bê\u0013ë¨qååË\u0008"));
        foreach (object match in pattern.Matches(notes))
        {
            string fileName = ((Match)match).Groups[1].Value;
            fileNames.Add(fileName);
        }

        return fileNames;
    }

    /// <summary>
    /// Keeps only attachments whose boolean flag is set and orders them by ModificationDateTime,
    /// newest first. Returns null when the lookup fails or nothing qualifies.
    /// </summary>
    public _xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xx___xxxx__xx__xxxxxx GetLatestAttachment(Guid thoughtId, _____x__x__x_xx__x___x_x entryType)
    {
        _____xx_xxx__x__x_xx_x<List<_xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xx___xxxx__xx__xxxxxx>> result = _x_xxxx_x____xxxx_____x(thoughtId, entryType, true);
        if (result.Succeeded())
        {
            List<_xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xx___xxxx__xx__xxxxxx> attachments = result.Item.FindAll((_xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xx___xxxx__xx__xxxxxx attachment) => attachment._xx__x____x__xxxxx__xx_).OrderByDescending((_xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xx___xxxx__xx__xxxxxx attachment) => attachment.ModificationDateTime).ToList();
            if (attachments.Count > 0)
            {
                return attachments[0];
            }
        }

        return null;
    }

    /// <summary>
    /// The defaults (empty notes, DateTime.MinValue) are returned when there is no attachment. The
    /// modified time stays MinValue when the attachment has no file time. Content is loaded without
    /// creating it and not as a partial read.
    /// </summary>
    public string ReadNotes(Guid thoughtId, _____x__x__x_xx__x___x_x entryType, out string location, out DateTime modified, bool refresh)
    {
        _xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xx___xxxx__xx__xxxxxx attachment = GetLatestAttachment(thoughtId, entryType);
        string notes = "";
        modified = DateTime.MinValue;
        if (attachment != null)
        {
            if (attachment.FileModificationDateTime.HasValue)
            {
                modified = attachment.FileModificationDateTime.Value;
            }

            ___xx_xx____xxxx_xx_xxx_ content = _x_xxx_x_x_x_xxxx_x___(thoughtId, entryType, create: false, onlyPartial: false, refresh, _xx__x_xxxxx_x_x_____x_x("ÑÉÙÑÈ", "kD±>Èt$Û¾"));
            // When content is empty or the load fails, conversion is skipped and the notes stay
            // empty.
            if (content.Succeeded() && content.Notes != "")
            {
                _xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.____x____xx_xxxxxx____ noteType = content.NoteType;
                // TextileNormal is handled exactly like Html.
                if (noteType == _xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.____x____xx_xxxxxx____.TextileNormal)
                {
                    noteType = _xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.____x____xx_xxxxxx____.Html;
                }

                if (noteType == _xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.____x____xx_xxxxxx____.Textile || noteType == _xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.____x____xx_xxxxxx____.Html)
                {
                    // Textile and Html share one converter, and the second argument tells it
                    // whether the input is Textile.
                    notes = Ixlerio._x_x_x__x__x_x___x_xx_.___xx__x_xxxx_xx_xx__x_.__x_xxx___xx_xxxxxx_x_xx(content.Notes, noteType == _xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.____x____xx_xxxxxx____.Textile, true, false);
                }
                else
                {
                    // PlainText is returned as stored. RichText and every other type throw, each
                    // with its own message.
                    if (noteType != _xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.____x____xx_xxxxxx____.PlainText)
                    {
                        if (noteType == _xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.____x____xx_xxxxxx____.RichText)
                        {
                            throw new Exception(_xx__x_xxxxx_x_x_____x_x("\0;?\u000C\u0002\u0007\u001Fùü¯øòÐÎÁ\u0099¡µ«õ²\u008C\u009EÑ\u008Buw~znWOU", ""));
                        }

                        throw new Exception(_xx__x_xxxxx_x_x_____x_x("\u0089Þ\u009aâïëá·³´%&µ\u008d¤", "£¹\u0080½") + $"{noteType}");
                    }

                    notes = content.Notes;
                }
            }
        }

        // With no attachment, the location falls back to the default location derived for
        // PlainText.
        location = ((attachment != null) ? attachment.Location : _x___x_x_xxx__xxx__x_x__.___x_____x__x__xxxxx__xx._xx__x_x_x_x_xx___x__xx(_xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.____x____xx_xxxxxx____.PlainText));
        return notes;
    }

    /// <summary>
    /// Only the Close action does anything, and it passes change: false. Every other action is
    /// ignored.
    /// </summary>
    public void HandleNotesAction(Guid thoughtId, _xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxx_x__x__xx_xxxx_x__x action)
    {
        if (action == _xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxx_x__x__xx_xxxx_x__x.Close)
        {
            ____x_x___x___xx___x____._xx_____x_____xx__x_x_xx(_xxxxxx_x__xxxxxxxx_xxx_.__x_x__x_xx____x_x__x_xx, thoughtId, change: false);
        }
    }

    public void SetNotesStatus(Guid thoughtId, int status)
    {
        ____x_x___x___xx___x____.______x__x__x_xx__xxx_xx(_xxxxxx_x__xxxxxxxx_xxx_.__x_x__x_xx____x_x__x_xx, thoughtId, status);
    }

    /// <summary>
    /// A failed lookup returns null instead of an error result.
    /// </summary>
    public _xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx___xx_xxxxxxxxxx_ GetEntry(Guid entryId)
    {
        _____xx_xxx__x__x_xx_x<_xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx___xx_xxxxxxxxxx_> result = ____x_x___x___xx___x____._xxxx_x____x____xx_x_xx(__xx_xx_xxxxx___xx_xxx__, entryId);
        if (!result.Succeeded())
        {
            return null;
        }

        return result.Item;
    }

    protected void SaveEntry(_xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx___xx_xxxxxxxxxx_ entry)
    {
        ____x_x___x___xx___x____._____x_xx_x_____x____x_(entry);
    }

    /// <summary>
    /// Starts from the thought's stored file names and removes those the notes reference.
    /// ExceptWith compares exact strings, and referenced entries are lowercase with forward
    /// slashes, so stored names only drop out when they use that same form.
    /// </summary>
    protected void RemoveUnusedAttachments(Guid thoughtId, string notes)
    {
        if (ShouldSkipCleanup(notes))
        {
            return;
        }

        HashSet<string> unused = __x_xxxxx___x__x___x_xx(thoughtId);
        HashSet<string> referenced = CollectReferencedFiles(notes, _x_x__x_x__xx_x_x_xxx___(thoughtId));
        unused.ExceptWith(referenced);
        foreach (string fileName in unused)
        {
            // A name that parses as a GUID identifies the attachment to delete. Any other name is
            // logged with code 807 and left in place.
            if (Guid.TryParse(Path.GetFileNameWithoutExtension(fileName), out var attachmentId))
            {
                ____x_x___x___xx___x____._________xx_x__x_____xxx(__xx_xx_xxxxx___xx_xxx__, attachmentId);
            }
            else
            {
                _xxx___x___x____x_xx_x__.____xxxxx___xx__xx_x__x_(_x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(_xx__x_xxxxx_x_x_____x_x("\u007F_]G6(7/\u0007\rP\u0011\u0017éé³ÿÏËÀÃÓ°®\u00A0¼\u0084Ç\u0087\u009BÜ@n~|TB{[I0/5\u00160\u0012\u0008\u0007:ñúõãßÑØÒÙ©¥ª¸©\u0097Ë\u0085\u0090md/tx\u0004BUW/5+1fC", "") + fileName, Array.Empty<object>()), 807);
            }
        }
    }

    /// <summary>
    /// Returns true when the notes contain either of two fixed strings, which stops attachment
    /// cleanup entirely.
    /// </summary>
    private static bool ShouldSkipCleanup(string notes)
    {
        if (notes.IndexOf(_xx__x_xxxxx_x_x_____x_x("s{\u007FV_\u000E\u001D#:.?3I\u001B\0\u0016ãâýæõÍÍ\u0096", "")) > -1)
        {
            return true;
        }

        return notes.IndexOf(_xx__x_xxxxx_x_x_____x_x("ÐÖ\u00A0»¼ëÿ\u0086\u0099\u0093\u0090o%\u007FdrGNAJ)))w", "è\u0001\u009C-½ø:")) > -1;
    }

    /// <summary>
    /// First rewrites the primary prefix to the alternate one, so the later cleanup only has to
    /// strip a single prefix. The pattern is matched ignoring case.
    /// </summary>
    private static HashSet<string> CollectReferencedFiles(string notes, string basePath)
    {
        HashSet<string> references = new HashSet<string>();
        notes = notes.Replace(_x_xxx________x____xxxx, __x____xx_x_x_xx__xxxxx);
        Regex pattern = new Regex(_xx__x_xxxxx_x_x_____x_x("¡uSF<_'ç\u0012²¥°|p~3D", "sl\n°/U\u009D`bo\u0006\u001Amô"), RegexOptions.IgnoreCase);
        foreach (object match in pattern.Matches(notes))
        {
            foreach (Group group in ((Match)match).Groups)
            {
                // Every group of at least four characters is used, including group 0, the whole
                // match. Shorter and unmatched empty groups are skipped.
                if (group.Length >= 4)
                {
                    string reference = group.Value;
                    reference = reference.Replace(_xx__x_xxxxx_x_x_____x_x("³µ\u00ADèþ", "\";éy\u0014"), "");
                    reference = reference.Replace(_xx__x_xxxxx_x_x_____x_x("\u0008ðê\u00AD°", "m,êöKö\u0086bÚý"), "");
                    reference = reference.Replace(_xx__x_xxxxx_x_x_____x_x("£", "+\u0010Ê~]ßá"), "");
                    reference = reference.Replace(_xx__x_xxxxx_x_x_____x_x("í", ""), "");
                    reference = reference.Replace(__x____xx_x_x_xx__xxxxx, "");
                    // Reverses the placeholder substitution from NormalizeNotesPaths by putting
                    // the base path back.
                    reference = reference.Replace(_xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xx___xxxx__xx__xxxxxx._x___x_x___xx___xxx_x_, basePath);
                    references.Add(NormalizePath(reference));
                }
            }
        }

        return references;
    }

    /// <summary>
    /// For example, "C:\Notes\A.PNG" becomes "c:/notes/a.png". Both sides of a comparison must pass
    /// through here to match.
    /// </summary>
    protected static string NormalizePath(string path)
    {
        path = path.Replace('\\', '/');
        return path.ToLowerInvariant();
    }
}
