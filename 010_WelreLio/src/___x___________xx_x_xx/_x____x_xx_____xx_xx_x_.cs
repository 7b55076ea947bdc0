/*
 * Rewrites stored text and manages the files it refers to. One helper swaps a folder-derived
 * string for a placeholder constant, and CollectReferencedFiles swaps that placeholder back for a
 * real folder. Attachment references are found by a prefix-based pattern, and each file found is
 * handed on and deleted. Stored files that the text no longer references are removed. Entry
 * lookups pick the most recently modified matching entry and turn its notes into a string
 * according to their note type.
 */
using WelreLio.___x___________xx_x_xx.____x_xx____xx_;
using WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___;
using WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______;
using WelreLio._xx__x_x__xx_x___x_xx_.__xxxx__x_xx__xxx_xx__xx;
using Ixlerio._x_xx_xxxx__xxx___xxx_;
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Text;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using static WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__xx___x___x___xx_;
using Newtonsoft.Json.Linq;
using System.Data.Common;

namespace WelreLio.___x___________xx_x_xx {

    public abstract partial class _x____x_xx_____xx_xx_x_ {

        /// <summary>
        /// Order matters: the folder-derived string is swapped for the placeholder constant before
        /// the two further transforms run, so those transforms see the placeholder rather than a
        /// concrete folder.
        /// </summary>
        protected static string ____x___x_x___x___xx_xx(string text, string folder, bool flag) {
            text = text.Replace(_x__x___x__x_____xxx_x(folder, flag), _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__xx___x___x___xx_.____x_xx_______________);
            text = __xx__xx_x_xxx___x_xx(text);
            text = _x_______xxx_xxx__x_x_._xx__x_xxxx___xx_x_xxx_x._x_xxx_x__x___x_x_x__x_x(text);
            return text;
        }

        /// <summary>
        /// Splits on two separators and tracks how many lines equal a marker line. For lines [x, A,
        /// B, y], where A is the marker and B is the line it must pair with, reaching A makes the
        /// count 1. The next line is B, so both are skipped and the count drops back to 0, giving
        /// "x\ny\n". An A with no following B is kept, and the count stays odd.
        /// </summary>
        protected string _x_xxxxx_xx_xxx_x__x_xx_(string input) {
            var lines =
            input.Split(new string[] { __xx_x_xxx__x_x__xx__x_("îà", "!n^õ\u000ErÉå"), __xx_x_xxx__x_x__xx__x_(">", "!c\u0089&¨Gª¼5\u0008") }, StringSplitOptions.None);
            var builder = new StringBuilder();

            var binOdd = 0;
            for (var index = 0; index < lines.Length; index++) {
                var line = lines[index];

                if (line == __xx_x_xxx__x_x__xx__x_("\u0098`g", "®¯\u009Dü[\"s*R>")) {
                    binOdd += 1;
                    // The count is decremented after the skip so that a removed pair leaves the
                    // parity as it was before that pair.
                    if (binOdd % 2 == 1 && index + 1 < lines.Length && lines[index + 1] == __xx_x_xxx__x_x__xx__x_("ëòù", "")) {
                        index += 1;
                        binOdd -= 1;
                        continue;
                    }
                }

                // AppendLine adds a newline after every kept line, including the last, so a
                // non-empty result always ends with a newline.
                builder.AppendLine(line);

                // This runs only when the last line is actually appended. An unmatched marker left
                // an odd count, so one trailing marker string is stripped from the output.
                if (index == lines.Length - 1 && binOdd % 2 == 1) {
                    builder = RemoveTrailingMarker(builder);
                }
            }
            return builder.ToString();
        }

        /// <summary>
        /// Removes five characters starting at the last occurrence of the search string and leaves
        /// the builder unchanged when it is not found. StringBuilder.Remove changes the same
        /// instance and returns it.
        /// </summary>
        private StringBuilder RemoveTrailingMarker(StringBuilder builder) {
            var markerIndex = builder.ToString().LastIndexOf((__xx_x_xxx__x_x__xx__x_("LSZLB", "S¤ÐcdM")));
            if (markerIndex >= 0) {
                builder = builder.Remove(markerIndex, 5);
            }
            return builder;
        }
        /// <summary>
        /// For each distinct attachment name in the text, the folder and the exact reference text
        /// are resolved. If the file exists, it is passed on, deleted, and every occurrence of the
        /// reference is rewritten to point to a new container name. Names whose file is missing
        /// leave the text untouched.
        /// </summary>
        protected string __x___xx_x_xx______xxx__(Guid ownerId, _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__xx___x___x___xx_.__xx_x_x_xx_xx_x_x__ kind, string text, string prefix) {
            foreach (var fileName in FindAttachmentNames(text, prefix)) {
                var extension = Path.GetExtension(fileName);
                _xxx__x_xx__xx__xx___x_(ownerId, fileName, out var folder, out var reference);
                var filePath = Path.Combine(folder, fileName);
                // The new container name is a fresh GUID plus the original extension, for example
                // "3f2a…-….png" for "photo.png". This keeps the file type while making the name
                // unique.
                string? container = Guid.NewGuid().ToString() + extension;
                if (File.Exists(filePath)) {
                    var fileInfo = new FileInfo(filePath);
                    using (var stream = new FileStream(filePath, FileMode.Open, FileAccess.Read)) {
                        // The file's last write time in UTC is passed along. The using block
                        // closes the stream before File.Delete below, which fails on an open file
                        // on Windows.
                        __x_x__xx_xx_______xxx(stream, fileInfo.LastWriteTimeUtc, container, ownerId, kind, (_xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__x__xx__x__x_x_x_x_x_)12);
                    }
                    File.Delete(filePath);
                    // Replace swaps every occurrence of the reference, not just the first.
                    text = text.Replace(reference, __xx_x_xxx__x_x__xx__x_("¶", "_`5©)«ó") + _xx__x_x__xx_x___x_xx_.__xxxx__x_xx__xxx_xx__xx.___xxxxx___xx____xxxx_x_.____x__xx_x_xxx_x_x___x_ + __xx_x_xxx__x_x__xx__x_(" ", "") + _xx__x_x__xx_x___x_xx_.__xxxx__x_xx__xxx_xx__xx.___xxxxx___xx____xxxx_x_._x___xx__xx_xx_____xx_x + __xx_x_xxx__x_x__xx__x_("p", "p\tJ\u009Bì¥\u000Bõß0\u000F") + container);
                }
            }
            return text;
        }
        /// <summary>
        /// The HashSet collapses repeated references, so each name is processed once by the caller.
        /// </summary>
        private HashSet<string> FindAttachmentNames(string text, string prefix) {
            var containers = new HashSet<string>();
            // Regex.Escape makes the prefix match literally even if it contains characters such as
            // "." or "(". Group 1 of each match is taken as the name.
            var pattern = new Regex(__xx_x_xxx__x_x__xx__x_("] ", "\rÛó$n[") + Regex.Escape(prefix) + __xx_x_xxx__x_x__xx__x_("çíá\u008BçóÜ\u00ADÞ¼c$vJe\u001DQ\u001Eaqev\u0017p\"\n_\u001FÝüºè±ø\u009A\u009C\u0081þë\u008Bµö\u0084´\u008BÃ\u0083+V$6\u001Bh\u001Dq_h*\u000E!U\u0015B-M©²Ó´æÆ\u0083Óá¸ûã¥\u0083ÈÅ\u0084\u0095dvf}}VQ^K%5#!9\u0019\u000B\u001A\u001C¨¡¡¼Á\u008D", ""));
            foreach (Match match in pattern.Matches(text)) {
                var name = match.Groups[1].Value;
                containers.Add(name);
            }
            return containers;
        }
        /// <summary>
        /// Returns the entry with the newest ModificationDateTime among those whose flag is set. It
        /// returns null when the lookup is unsuccessful or no entry has the flag.
        /// </summary>
        public _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__xx___x___x___xx_ ____xx_xxxx__xx_x__xxx_(Guid id, _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__xx___x___x___xx_.__xx_x_x_xx_xx_x_x__ kind) {
            var result = _____xx_____xx_x__xx___x(id, kind, true);
            if (((_xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.__xxx_xxxx_____xxx_xxxx_<_xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x._xxxx_xx_x_xxxx_xx_xx<List<_xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__xx___x___x___xx_>>>)result)._x___x_x__x___xxxxx_x()) {
                var sorted = result.Item.FindAll((entry) => entry._____x_x_x_x_xxx_x__x).OrderByDescending((entry) => ((_xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xxx___x____x_)entry).ModificationDateTime).ToList();
                if (sorted.Count > 0) {
                    return sorted[0];
                }
            }
            return null;
        }
        /// <summary>
        /// Both out values always get a value. fileModified defaults to DateTime.MinValue when
        /// there is no entry or no file date. location falls back to a value derived from note type
        /// 4 when no entry exists. The notes are empty unless details load successfully and are
        /// non-empty.
        /// </summary>
        public string __xxx_xx___x___x_xx__x_(Guid id, _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__xx___x___x___xx_.__xx_x_x_xx_xx_x_x__ kind, out string location, out DateTime fileModified, bool flag) {
            var entry = ____xx_xxxx__xx_x__xxx_(id, kind);
            var notes = "";
            fileModified = DateTime.MinValue;
            if (entry is not null) {
                if (entry.FileModificationDateTime != null) {
                    fileModified = (DateTime)entry.FileModificationDateTime!;
                }
                var details = _xxx_xx__x_____x_____x_(id, kind, false, false, flag, __xx_x_xxx__x_x__xx__x_("ÄþìúÕ", "·l\u000FW$dî\u0007H\u0001ÕåC"));
                if (((_xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.__xxx_xxxx_____xxx_xxxx_<_xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x._xxxx__x_x_____xx___x___>)details)._x___x_x__x___xxxxx_x() && details.Notes != "") {
                    var noteType = details.NoteType;
                    // A note type of 0 is handled as type 2.
                    if (noteType == (_xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.___xx__x___xx_x_)0) {
                        noteType = (_xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.___xx__x___xx_x_)2;
                    }
                    // Types 1 and 2 share one conversion, with a boolean telling them apart. Type
                    // 4 is returned unchanged, type 3 throws, and any other value throws with the
                    // value appended to the message.
                    if (noteType == (_xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.___xx__x___xx_x_)1 || noteType == (_xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.___xx__x___xx_x_)2) {
                        notes = ___xx__xxxxxx_xxx__x__x.___xxx_xx_x______xx_xx_(details.Notes, noteType == (_xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.___xx__x___xx_x_)1, true, false);
                    } else if (noteType == (_xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.___xx__x___xx_x_)4) {
                        notes = details.Notes;
                    } else if (noteType == (_xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.___xx__x___xx_x_)3) {
                        throw new Exception(__xx_x_xxx__x_x__xx__x_("At~OC@^:=p91\u0011\t\0Zàúê¶óËß\u0092Êµ·¾º®\u0097\u008F\u0095", "É;1ÚåÁ¥g"));
                    } else {
                        throw new Exception(__xx_x_xxx__x_x__xx__x_("¬omwfxG_W]`)!!9C\u001E\u0008\u0008\u001A¼\u00AD", "") + $"{noteType}");
                    }
                }
            }
            location = entry is not null ? entry.Location : _xx__x_x__xx_x___x_xx_.__xxxx__x_xx__xxx_xx__xx.___xxxxx___xx____xxxx_x_._xx___x__x__xx___x__x((_xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.___xx__x___xx_x_)4);
            return notes;
        }
        /// <summary>
        /// Only state 2 triggers the call; every other state does nothing.
        /// </summary>
        public void _x_xx__x_x__x_x___x_x_x(Guid id, _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xxx_xxxxx_xxxxxxxxxx__ state) {
            if (state == (_xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xxx_xxxxx_xxxxxxxxxx__)2) {
                _xxx_xx_x_____x_xx____._xxxx___xx__xxxx____x___(_x__x_x__x___x_______x_x.__xx_x_xxxx_x_xxx_x_x__x, id, false);
            }
        }
        public void _xxx_xxxxx_xx_____xxx___(Guid id, int value) {
            _xxx_xx_x_____x_xx____._x____x_x_x______x_x____(_x__x_x__x___x_______x_x.__xx_x_xxxx_x_xxx_x_x__x, id, value);
        }
        /// <summary>
        /// Returns null rather than an unsuccessful result, so callers only need a null check.
        /// </summary>
        public _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_x___xxx___x__x_____x _x_____x_xx_xx__x_x_xx(Guid id) {
            var result = _xxx_xx_x_____x_xx____.__xx____xx___x_xx__xx_x(__x__xxx__xx_x_xx____, id);
            if (!((_xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.__xxx_xxxx_____xxx_xxxx_<_xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x._xxxx_xx_x_xxxx_xx_xx<_xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_x___xxx___x__x_____x>>)result)._x___x_x__x___xxxxx_x()) {
                return null;
            }
            return result.Item;
        }
        protected void __xxxx_x__xxx__x___xxx_(_xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_x___xxx___x__x_____x record) {
            _xxx_xx_x_____x_xx____.__x__x_____x__x__xx_xxx(record);
        }

        /// <summary>
        /// Returns true if either search string occurs anywhere in the text. The cleanup caller
        /// then leaves all stored files in place.
        /// </summary>
        private static bool HasSkipMarker(string text) {
            return
                text.IndexOf(__xx_x_xxx__x_x__xx__x_("", "Ü%liÚ\u000B_9Ð)k")) > -1 ||
                text.IndexOf(__xx_x_xxx__x_x__xx__x_("AEQDMxn1(\0\u0001\u0001[\röäñüÓÔÇÛÛá", "w 4VÍüTÑüÛTD")) > -1;
        }

        /// <summary>
        /// Builds the set of file paths the text references, in the same normalized form as
        /// _x__x_x_x_x__x___x___x_x. The placeholder constant is resolved back to the given folder.
        /// </summary>
        private static HashSet<string> CollectReferencedFiles(string text, string folder) {
            var references = new HashSet<string>();
            text = text.Replace(____xx___xxx_xxxx_x_x_xx, _xxxxx_xx_x_xxxx__xx__xx);
            var pattern = new Regex(__xx_x_xxx__x_x__xx__x_("\u0014082e}NC^D««¹ë¶ÖÞÐ\u0087æàáüâÍÌÛ", "ÇÏ¥þL>àÃã\u0085b\u0001Y"), RegexOptions.IgnoreCase);
            foreach (Match match in pattern.Matches(text)) {
                // Every group is visited, including group 0, the whole match. Groups shorter than
                // four characters are skipped.
                foreach (Group group in match.Groups) {
                    if (group.Length < 4) { continue; }
                    string value = group.Value;
                    value = value.Replace(__xx_x_xxx__x_x__xx__x_("·¹±äÂ", "®\u0008ç&ò"), "");
                    value = value.Replace(__xx_x_xxx__x_x__xx__x_("q{s*9", "àÃº¢\u0017\to"), "");
                    value = value.Replace(__xx_x_xxx__x_x__xx__x_("C", "\u0006ï>0%\u0082"), "");
                    value = value.Replace(__xx_x_xxx__x_x__xx__x_("2", "x\\¥\u0095Pí"), "");
                    value = value.Replace(_xxxxx_xx_x_xxxx__xx__xx, "");
                    value = value.Replace(_xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__xx___x___x___xx_.____x_xx_______________, folder);
                    // The set collapses duplicates, such as the same path found in two groups.
                    references.Add(_x__x_x_x_x__x___x___x_x(value));
                }
            }
            return references;
        }
        /// <summary>
        /// Deletes stored files for an id that the text no longer references. ExceptWith compares
        /// strings case-sensitively, so stored names must already be lowercased with forward
        /// slashes to be kept.
        /// </summary>
        protected void ___xxxx_xxx_____x__xxxx(Guid id, string text) {
            if (HasSkipMarker(text)) {
                return;
            }
            var storedFiles = _____x__xx_xx__x_x(id);
            var referencedFiles = CollectReferencedFiles(text, _xx______x_x____x__x_xxx(id));
            storedFiles.ExceptWith(referencedFiles);

            foreach (var fileName in storedFiles) {
                // A name whose part before the extension parses as a GUID is removed by that GUID.
                // Any other name is not deleted; it is logged together with the name and the
                // number 816.
                if (Guid.TryParse(Path.GetFileNameWithoutExtension(fileName), out var attachmentId)) {
                    _xxx_xx_x_____x_xx____._xx_xx__xxxxx_____xx___x(__x__xxx__xx_x_xx____, attachmentId);
                } else {
                    __xxxxx_xx_xx_xx__x_xxxx.___x_____xx_x__x____xx__(_x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(__xx_x_xxx__x_x__xx__x_("ËËÉËÊ¤«»³¹Ä\u008D\u009B\u0095d(jx~K^\\M%5+1|\n\u0004Q<\u001Aêèàþ÷ÇÅÄÛ¡\u0082¼®\u0084\u009B®\u0085\u008E`xRnUIL^P!%&*@\u0010\u0007\u0019\u0010£èô¸öÁÃÛÉ§\u00ADê÷", "\u00ADÛð$\u0091¾¶Ñ¦") + fileName), 816);
                }
            }
        }

        /// <summary>
        /// Converts backslashes to forward slashes and lowercases invariantly, so "Dir\\Photo.PNG"
        /// becomes "dir/photo.png".
        /// </summary>
        protected static string _x__x_x_x_x__x___x___x_x(string path) {
            path = path.Replace('\\', '/');
            return path.ToLowerInvariant();
        }
    }
}
