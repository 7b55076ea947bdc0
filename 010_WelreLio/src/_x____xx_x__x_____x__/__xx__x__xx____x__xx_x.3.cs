/*
 * Imports files referenced from a thought's notes and manages the thought's attachments inside
 * this abstract partial class. ImportReferencedFiles collects paths from the notes and drops those
 * already known for the thought. For each remaining path whose base name parses as a Guid, it
 * either registers the file again or copies it into the thought's folder under a new Guid,
 * rewriting the notes to point at it through a token. A final pass replaces that token with a
 * concrete path. Other members reorder attachments by computing fractional positions between
 * unmoved neighbours, check name lengths against a 150-character limit, and refresh search entries
 * for a thought or both ends of a link.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using WelreLio._xx_xx__xx__xxxxx_x_xx__;
using WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx;
using WelreLio._xx_xx_x___xxx_x_xx__;
using WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_;
using WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx;

namespace WelreLio._x____xx_x__x_____x__
{
    public abstract partial class __xx__x__xx____x__xx_x
    {
        /// <summary>
        /// Returns true only when a missing file was registered again or an outside file was copied
        /// in, and the notes were rewritten for it. The token replacement at the end runs in every
        /// case. Because notes is passed by ref, each rewrite reaches the caller at once, even if a
        /// later step throws. notes must not be null, since IndexOf is called on it.
        /// </summary>
        private bool ImportReferencedFiles(Guid thoughtId, __x__xx___xx_xx_x_x_____.____x_xxx___xxx_xxx_xx__ sourceType, ref string notes, bool relativePaths, bool normalize, string assetsPath)
        {
            var imported = false;
            string assetsFolder = ___x_xx__x___xxxxxxxx(thoughtId);
            // The reference scan receives the folder before the transformation below. The
            // StartsWith prefix tests further down use the transformed value.
            HashSet<string> referencedFiles = __xxxxx__x_xxxxx_xxxx_x_(notes, assetsFolder);
            HashSet<string> knownFiles = ____xxxx_xxxx____x__x__(thoughtId);
            // Removes files already known for the thought, so only new references are handled.
            referencedFiles.ExceptWith(knownFiles);
            assetsFolder = _xx_x__xxx__xxxx_xxx____(assetsFolder);
            foreach (string filePath in referencedFiles)
            {
                // Paths starting with either of the two prefixes produced by the string helper are
                // ignored.
                if (!filePath.StartsWith(__x_xxxx____xxxxxx____x_("\u009A\u008Dux5", "Ç\u00A0L>Ó\u0095ö÷e½")) && !filePath.StartsWith(__x_xxxx____xxxxxx____x_("i|{fn\u001E", "\u0019Fý£=\u00A0R\u009C")))
                {
                    // Existence is read once per path, and the branches below choose their action
                    // from it.
                    bool exists = File.Exists(filePath);
                    string fileName = null;
                    try
                    {
                        fileName = Path.GetFileNameWithoutExtension(filePath);
                    }
                    catch (ArgumentException)
                    {
                        // A path that GetFileNameWithoutExtension rejects is skipped rather than
                        // stopping the whole import.
                        continue;
                    }

                    // Only files named by a Guid are handled. For example,
                    // "3f2504e0-4f89-11d3-9a0c-0305e82c3301.png" qualifies, while "photo.png" is
                    // skipped without logging.
                    if (Guid.TryParse(fileName, out _))
                    {
                        int nameIndex = notes.IndexOf(fileName);
                        // Picks the latest of three markers that appears before the file name. The
                        // result is -1 when none of them occurs there.
                        int folderStart = Math.Max(Math.Max(notes.LastIndexOf(___xx_______xx___xxxxx__, nameIndex), notes.LastIndexOf(_x_xxx____x__xxx______, nameIndex)), notes.LastIndexOf(__x__xx___xx_xx_x_x_____._x_xx_xxx__x_xxxxx_x_x, nameIndex));
                        if (folderStart >= 0)
                        {
                            // Splits the notes around the marker. With the marker at index 4 and
                            // the name at index 9, before holds characters 0–3, folderPart holds
                            // 4–8, and after starts at 9 with the name.
                            var before = notes.Substring(0, folderStart);
                            var after = notes.Substring(nameIndex);
                            var folderPart = notes.Substring(folderStart, nameIndex - folderStart);
                            // A folder part over 260 characters, or one spanning a line break or
                            // quote, is taken as not being this file's path. It is logged and left
                            // untouched.
                            if (folderPart.Length > 260 || folderPart.Contains('\n') || folderPart.Contains('"') || folderPart.Contains('\''))
                            {
                                ___xx_xxxxx_x____xx___xx._x_x__xxx_x_xxx_____xxxx(_x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(__x_xxxx____xxxxxx____x_("㱑㰟㰠㰂㱔㱌㲆㱊㰁㰘㰍㱐㰈㱒\u17e0힐초촊춠츂\ud819\ud85d 㱑㱓㰍㰜㰟㰑㱜㰗㰝", "pÅì«\u008AKß(\u0019±8xù") + filePath + __x_xxxx____xxxxxx____x_("ÊÏ\u009F\u0093%b|nD[\u000FPR6k", "¬ å6ßöÀþCL") + $"{thoughtId}", Array.Empty<object>()), 863);
                                continue;
                            }

                            if (!exists)
                            {
                                // The file is missing but lies under the thought's assets folder.
                                // It is registered again, but the result is not checked, the notes
                                // are not rewritten and imported stays false.
                                if (filePath.StartsWith(assetsFolder))
                                {
                                    ___xx_xxxxx_x____xx___xx._x____xxx__xxxxxxxx_x(_x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(__x_xxxx____xxxxxx____x_("KETZZN&\u00078+,\u000F\u0003\u00135íýõäßÖßÖÎ\u0080¼»·¾\u008C\u0086\u0097\u0097u{/5,\u0004yWJ4(<<2\u0004J\u0017\n\u0010ë\u00ADàéÃÚØ\u008D\u009E", "ͤͤͤͤͤͤ彐彞彜彍彰彧彷彂彧彥彰彨彰彣彑彯彰彶彰归彮彯彣彧ࣦࣦࣦࣦࣦࣦ\x1a\t\u001b\u001f\t\u0010\u0018Ẃྺ↡Ṧ☬੤\u2e32\u2e36\x1f%\"%trv%\\X]ZV ,෣෿ლ□⚫⚫────") + filePath, Array.Empty<object>()), 870);
                                    __x__x_x____x__x__x_xx_x._x__x__x__x_xxxx__x_x_(_x_x_xxxxx_xx___x_x_____, thoughtId, sourceType, filePath, new Guid(fileName), __xxx_xx_x_x_xx_x____x_x.NotesAsset);
                                }
                                else
                                {
                                    ___xx_xxxxx_x____xx___xx._x____xxx__xxxxxxxx_x(_x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(__x_xxxx____xxxxxx____x_("¤\u0098vx|hDeFEN-%5\u0017\u000F\u0013\u000B\u0006=ðùôìÞÒÙÕØª¤µ¹ª\u0096ÌÐÈ\"[udjJ^ZT&h)$2\tK\u0006\u000Báôæ¯¼", "¼e\u0005Ï.}\u001BpÕì_)") + filePath, Array.Empty<object>()), 874);
                                    // The file is missing and lies outside the folder. The notes
                                    // are rewritten only when the registration reports success.
                                    if (__x__x_x____x__x__x_xx_x._x__x__x__x_xxxx__x_x_(_x_x_xxxxx_xx___x_x_____, thoughtId, sourceType, filePath, new Guid(fileName), __xxx_xx_x_x_xx_x____x_x.NotesAsset).___x__x____x__x_xxx_x___())
                                    {
                                        // Swaps the folder part for the token plus a helper string
                                        // and keeps the name and the rest of the text unchanged.
                                        notes = before + __x__xx___xx_xx_x_x_____._x_xx_xxx__x_xxxxx_x_x + __x_xxxx____xxxxxx____x_("³", "💬➗➗➗➗_q{␒␑☜∤⟬☞☠☩☟☞☝⬢\u2166\u2168\u216bDJGKHJIHKJ☂☂☕？﹏﹏﹏༷༷ــﭾﭼﻯﻯߌ߀\x84\u001e\b\u0012jz(,<\x01K&/^\\1ᗳ⊸⊸`>YZIJ\u0019βββββ󰀀󰀀:⦷⩺☟☭\u2756999༶\u241c\u241f\u2418\u247aXZ\\<>❛") + after;
                                        imported = true;
                                    }
                                }
                            }
                            else if (!filePath.StartsWith(assetsFolder))
                            {
                                ___xx_xxxxx_x____xx___xx._x____xxx__xxxxxxxx_x(_x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(__x_xxxx____xxxxxx____x_("ÃýìÒÂÆÞ\u008F\u00A0£¤·\u008B\u008B½\u0095vlcVmVIG{5<.55\t\u000E\u001C\ró§\u00AD¦¼àÅÁÁÖ¨ªô½\u0090\u0086\u009DÍÞ", ":1\u0080¥Ê5¾ÆWÐäD®") + filePath, Array.Empty<object>()), 885);
                                Guid newId = Guid.NewGuid();
                                // Keeps the original extension and replaces only the Guid. For
                                // example, "<old>.png" becomes "<new>.png" inside the thought's
                                // folder.
                                string targetPath = Path.Combine(___x_xx__x___xxxxxxxx(thoughtId), Path.GetFileName(filePath).Replace(fileName, newId.ToString()));
                                // File.Copy is called without overwrite, so an existing target
                                // throws. Nothing here catches that exception, so it ends the
                                // loop.
                                File.Copy(filePath, targetPath);
                                ___xx_x_xxx_x___xx____(targetPath, thoughtId, sourceType);
                                // after.Replace swaps every later occurrence of the old Guid, not
                                // only this reference.
                                notes = before + __x__xx___xx_xx_x_x_____._x_xx_xxx__x_xxxxx_x_x + __x_xxxx____xxxxxx____x_("%", "LæD\u0092 ¼ãC\u000BÌÎ\u000E×") + after.Replace(fileName, newId.ToString());
                                imported = true;
                            }
                            else
                            {
                                // The file exists inside the assets folder but is unknown for the
                                // thought, so it is only logged.
                                ___xx_xxxxx_x____xx___xx._x_x__xxx_x_xxx_____xxxx(_x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(__x_xxxx____xxxxxx____x_("㯙㮅㯊㮫㯏㮋겤궀굞굸궛궉阠陜找杆袌覢覆覬踗碃쨤춄\u0606\u0612䄸䄙䅉䅉䆂䆂䅅䅊全", "Ä\u0095\u0099´k") + filePath, Array.Empty<object>()), 897);
                            }
                        }
                    }
                }
            }

            // A supplied assetsPath takes precedence. Only when it is null is a path built from
            // the thought's folder and relativePaths.
            string replacement = assetsPath ?? _xx____x__xx__xxx_xx__x_(___x_xx__x___xxxxxxxx(thoughtId), relativePaths);
            notes = ReplaceAssetsToken(notes, replacement, relativePaths, normalize);
            return imported;
        }

        public bool _x__x____x___xxxx___x_x(Guid brainId, Guid thoughtId)
        {
            // True only when brainId matches the current value and the thought is the active one.
            return __x_x_x_x_x_x___x_xx.__x__xx_____xx_x___x__x_ == brainId && IsActiveThought(thoughtId);
        }

        private bool IsActiveThought(Guid thoughtId)
        {
            // Returns false when there is no active thought, instead of throwing.
            return __x_xx_x________xx__x_x_ != null && __x_xx_x________xx__x_x_.Id == thoughtId;
        }

        protected __xx____xx__xxxxx_x___xx _xxxxxx_x___xx__x_x_x_xx(string location, Guid thoughtId, bool flag)
        {
            ___xx_xxxxx_x____xx___xx._x____xxx__xxxxxxxx_x(_x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(__x_xxxx____xxxxxx____x_("\ue332\ue30e\ue333\ue31f", "ﭕﮡﭔフ↺ⶻ\u2d7e⼸"), new object[]{location, thoughtId}), 915);
            // The store call runs inside the scope that this using block opens and disposes.
            using (____x___x__xx___x__xx_x.____x_x__xx_______xxxx_x(null))
            {
                return __x__x_x____x__x__x_xx_x._xxx_xx_xxxx_x_xxxx_xx(__x_x_x_x_x_x___x_xx.__x__xx_____xx_x___x__x_, thoughtId, location, flag);
            }
        }

        protected __xx____xx__xxxxx_x___xx _xx____xx_x__xx__xx__x(double position, Guid attachmentId)
        {
            ___xx_xxxxx_x____xx___xx._x____xxx__xxxxxxxx_x(_x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(__x_xxxx____xxxxxx____x_("ÀÿÕ\u0088îÂÉ¥¨º´\u0085\u0089\u009AÕ¬kx{mIH@\u0015H,j*h\"F\u000B\u001B\t¢èäãÿÆÄÞß¯¼ï\u009F\u0099Ä\u0090Ã\u0084", ",\"$%++ vtusvk"), new object[]{position, attachmentId}), 922);
            __xx____xx__xxxxx_x___xx result = __x__x_x____x__x__x_xx_x.__x_x_xxx_xxxx__xx_____(__x_x_x_x_x_x___x_xx.__x__xx_____xx_x___x__x_, attachmentId, position);
            // The property pattern also rejects a null Attachments list. On success, only the
            // first attachment is passed on.
            if (result.___x__x____x__x_xxx_x___() && result.Data.Attachments is { Count: > 0 })
            {
                __xx_x__xxx_x__xx_xxx_x.__xx_________x___xxxx_xx(result.Data.Attachments.FirstOrDefault());
            }

            return result;
        }

        public void __xxxxxxxxx___xxxx___(int index, Guid attachmentId)
        {
            // Wraps a single attachment so that the list overload does the reordering.
            __x__xx___xx_xx_x_x_____ attachment = ___xxxxx___x_xxxx__xx_(attachmentId);
            List<__x__xx___xx_xx_x_x_____> attachments = new List<__x__xx___xx_xx_x_x_____>();
            attachments.Add(attachment);
            __xxxxxxxxx___xxxx___(index, attachments);
        }

        /// <summary>
        /// index counts positions in the full list, moved items included. attachments must be
        /// non-empty, and all of them are looked up in the list of the first item's source.
        /// </summary>
        public void __xxxxxxxxx___xxxx___(int index, List<__x__xx___xx_xx_x_x_____> attachments)
        {
            List<__x__xx___xx_xx_x_x_____> allAttachments = __xxx_xx_x__x___xxx__(attachments[0].SourceId, attachments[0].SourceType, false).Item;

            List<Guid> allIds = allAttachments.Select((__x__xx___xx_xx_x_x_____ item) => item.Id).ToList();
            List<Guid> movedIds = attachments.Select((__x__xx___xx_xx_x_x_____ item) => item.Id).ToList();
            // Checks whether the moved items already sit next to each other, in the given order,
            // in the full list.
            int startIndex = allIds.IndexOf(attachments[0].Id);
            bool contiguous = true;
            int lastIndex = startIndex;
            for (int i = 1; i < attachments.Count; i++)
            {
                int currentIndex = allIds.IndexOf(attachments[i].Id);
                if (currentIndex != lastIndex + 1)
                {
                    contiguous = false;
                    break;
                }

                lastIndex = currentIndex;
            }

            // No-op when the block is contiguous and the target lies inside it or directly after
            // it. For example, with items at indices 2 and 3, any index from 2 to 4 leaves the
            // order unchanged.
            if (contiguous && index >= startIndex && index <= startIndex + attachments.Count)
            {
                return;
            }

            __x__xx___xx_xx_x_x_____ previous = null;
            __x__xx___xx_xx_x_x_____ next = null;
            // Finds the nearest unmoved items on each side. previous is the last unmoved item
            // before index, and next is the first unmoved item at or after it.
            for (int i = 0; i < allAttachments.Count; i++)
            {
                if (!movedIds.Contains(allAttachments[i].Id))
                {
                    if (i >= index)
                    {
                        next = allAttachments[i];
                        break;
                    }

                    previous = allAttachments[i];
                }
            }

            double lower;
            double upper;
            if (next == null)
            {
                if (previous == null)
                {
                    // Every attachment is being moved, so there is no neighbour to place them
                    // against.
                    return;
                }

                lower = previous.Position;
                // Placing after the last item uses a gap of 2 above it. The branch below mirrors
                // this for placing before the first item.
                upper = previous.Position + 2d;
            }
            else if (previous == null)
            {
                lower = next.Position - 2d;
                upper = next.Position;
            }
            else
            {
                lower = previous.Position;
                upper = next.Position;
            }

            // Splits the gap into Count+1 parts so every new position falls strictly between the
            // bounds. With bounds 1 and 2 and three items, the step is 0.25, giving positions
            // 1.25, 1.5 and 1.75.
            double step = (upper - lower) / (attachments.Count + 1);
            for (int i = 0; i < attachments.Count; i++)
            {
                // Each item is repositioned by a separate call, so each call logs and may trigger
                // the first-attachment handling.
                _xx____xx_x__xx__xx__x(lower + ((i + 1) * step), attachments[i].Id);
            }
        }

        public __xxx_xx_x__x_x______xx_ _xx_x_x___xx_x_____x_x_x(string location, __xxx_xx_x_x_xx_x____x_x type, Guid thoughtId)
        {
            ___xx_xxxxx_x____xx___xx._x____xxx__xxxxxxxx_x(_x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(__x_xxxx____xxxxxx____x_("ↄ↋ↆↇ↊↍ↈ↍↎↖↍↏↊↞↊↝↋↚↟↋↘↢↌↘↓", "£\u009C¢öåN¬ÉQWUs"), new object[]{location, thoughtId}), 1008);
            using (____x___x__xx___x__xx_x.____x_x__xx_______xxxx_x(null))
            {
                return __x__x_x____x__x__x_xx_x._x_xx__x__x_xxx___x__(__x_x_x_x_x_x___x_xx.__x__xx_____xx_x___x__x_, thoughtId, type, location);
            }
        }

        /// <summary>
        /// Returns false with a message when a name is over 150 characters, otherwise returns true
        /// with a null message.
        /// </summary>
        protected static bool __xx_xx______xxxxxx__x_x(__xxx_xx_x_x_xx_x____x_x type, string path, out string message)
        {
            if (type == __xxx_xx_x_x_xx_x____x_x.ExternalDirectory)
            {
                var folderName = new DirectoryInfo(path).Name;
                // Lengths are measured from the folder's own name. For the path "C:\data\Photos"
                // the prefix is 8, so "C:\data\Photos\a.jpg" counts as 12.
                int prefixLength = path.Length - folderName.Length;
                var pending = new List<string>();
                var tooLong = new List<string>();
                pending.Add(path);
                // Breadth-first walk that uses the list as a queue, taking its first element each
                // time.
                while (pending.Count > 0)
                {
                    string current = pending.ElementAt(0);
                    pending.Remove(current);
                    // A directory whose name is already too long is recorded and not descended
                    // into.
                    if (current.Length - prefixLength > 150)
                    {
                        tooLong.Add(current);
                    }
                    else
                    {
                        foreach (string file in Directory.GetFiles(current))
                        {
                            if (file.Length - prefixLength > 150)
                            {
                                tooLong.Add(file);
                                // Both breaks fire once more than 10 entries are found, so at most
                                // 11 are reported.
                                if (tooLong.Count > 10)
                                {
                                    break;
                                }
                            }
                        }

                        foreach (string directory in Directory.GetDirectories(current))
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
                    StringBuilder list = new StringBuilder();
                    foreach (string item in tooLong)
                    {
                        // Each entry is listed relative to the parent folder and followed by a
                        // helper-supplied separator.
                        list.Append(item.Substring(prefixLength) + __x_xxxx____xxxxxx____x_("\u0082", "\u0094NãÁ\n)m©\u0096"));
                    }

                    string format = __x_xxxx____xxxxxx____x_("°\u008Evd`7fNBPz,&5=-(\u000C\u0019\u001EñÌèôûÀÈþÛ¹", "þ³Å}ÁCê");
                    // The localized format receives 150 as its single argument, and the list is
                    // appended after it.
                    message = ___x__xx_x___xxx_x__xxx_.GetText(format, 0, new string[] { 150.ToString() }) + __x_xxxx____xxxxxx____x_("u\u008C", "z3½\u0014\u00A0z%\u0082tnN") + list.ToString();
                    return false;
                }
            }
            else
            {
                // For any type other than an external directory, only the file name is checked,
                // not the full path.
                string fileName = Path.GetFileName(path);
                if (fileName.Length > 150)
                {
                    string format = __x_xxxx____xxxxxx____x_("ᔸᔾᔽᔼᔰᔷᔵᔩᔴᔠᔻᔴᔸᔷ헾퀂휂뵗볉", "\u0015P\u0094Xq\t¿");
                    message = ___x__xx_x___xxx_x__xxx_.GetText(format, 0, new string[] { 150.ToString() }) + __x_xxxx____xxxxxx____x_("ØÓ", "Ï6\u000CÀ0ê\u0002¿{") + fileName;
                    return false;
                }
            }

            message = null;
            return true;
        }

        private static string ReplaceAssetsToken(string notes, string replacement, bool relativePaths, bool normalize)
        {
            notes = notes.Replace(__x__xx___xx_xx_x_x_____._x_xx_xxx__x_xxxxx_x_x, replacement);
            if (normalize)
            {
                // Normalization runs only after the token has been replaced.
                notes = _x_xx_xxx_xx_x__x__x___x.____xxx___x______xxxx__(notes);
            }

            return notes;
        }

        /// <summary>
        /// A thought refreshes itself, and a link refreshes both of its thoughts. Other entity
        /// types are ignored.
        /// </summary>
        public void ____________x__x__x_xx_x(ISearchableEntity entity)
        {
            if (entity.SearchableEntityType == _x__x_____x_x_xx___xxx_x.Thought)
            {
                __x_xxx_x__x_x__x_x_.__x___x_x__xxx_________(new Guid[] { entity.Id }, false, true);
                return;
            }

            if (entity.SearchableEntityType == _x__x_____x_x_xx___xxx_x.Link)
            {
                var link = _xx_x_xxxxx_xxx_xxxxxxx(entity.Id, true).Link;
                if (link != null)
                {
                    __x_xxx_x__x_x__x_x_.__x___x_x__xxx_________(new Guid[] { link.ThoughtIdA, link.ThoughtIdB }, false, true);
                    return;
                }

                // The link lookup found nothing, so the id is logged and nothing is refreshed.
                ___xx_xxxxx_x____xx___xx._x_x__xxx_x_xxx_____xxxx(_x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(__x_xxxx____xxxxxx____x_("c]DRS58:4\u0006H\u001B\u0019]÷îþüÃÓ\u008EÙÕ\u00AD¡ñ¬·\u0087\u0099Ô\u0092p*\u007FmsJ\u0017\u0014", "ÞÏ$O~\u0082ß^\u0081ÖF[0\u009C5") + $"{entity.Id}", Array.Empty<object>()), 1094);
            }
        }
    }
}
