/*
 * Keeps note text and attachment records in step. It scans note text for file paths that are not
 * yet known for a source. Depending on whether each file exists and where it lies, it logs, passes
 * it to a backend call, or copies it into the source's folder, then swaps the folder prefix for a
 * marker. It also reorders attachments by giving moved items evenly spaced positions between their
 * new neighbours, checks path lengths before an attachment is added, and forwards search hits by
 * thought id. Most calls log a formatted message with a numeric code before they act.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using WelreLio._xxxxx_xx____x__xx_x_x_;
using WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___;
using WelreLio._xxxxx_xx____x__xx_x_x_._x_____x___xx___x_____xx;

namespace WelreLio._xx__x_x_x_x__x___x__xxx {
   public abstract partial class _xxxx__xx_xx___x__x_xxx {
       /// <summary>
       /// Passes both arguments to the shared decode table; every literal message and prefix in
       /// this class goes through it.
       /// </summary>
       private static string _x_x_x_x_xxx__xxxx_xxx__(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);


      /// <summary>
      /// Returns true only when the loop rewrote noteText; the final marker-to-folder substitution
      /// does not affect the result.
      /// </summary>
      private bool _x_xx__xxxxxx____x_____(Guid sourceId, _xx_x___x_______xxx__._x_x__x_xxxx___x_x__x__x sourceType, ref string noteText, bool forDisplay, bool transformText, string folderReplacement) {
         bool changed = false;
         string attachmentFolder = __xxx_x_x_x_x___x___x_(sourceId);
         HashSet<string> referencedPaths = _x__xx__xx_xx_x_xxxx_xxx(noteText, attachmentFolder);
         HashSet<string> knownPaths = _xx___x_x__x___x___xxxx_(sourceId);
         // Leaves only paths that appear in the text but are absent from the source's known set,
         // so already-recorded files are never processed again.
         referencedPaths.ExceptWith(knownPaths);
         // Normalised only after the referenced paths are collected, so the StartsWith checks
         // below compare against this adjusted form.
         attachmentFolder = _x___xxxx__xxx___xxxx_xx(attachmentFolder);
         string folder;
         foreach(string path in referencedPaths) {
            if (false == path.StartsWith(_x_x_x_x_xxx__xxxx_xxx__("\u0092v}`-", "\u0010\u0001\u00124<7l\u000Eh")) && false == path.StartsWith(_x_x_x_x_xxx__xxxx_xxx__("\0\u001B\u0002\r÷±", "_\u0007s\u0016 D"))) {
               bool exists = System.IO.File.Exists(path);
               string fileName = null;
               // A path with invalid characters makes GetFileNameWithoutExtension throw, and that
               // path is skipped without logging.
               try {
                  fileName = System.IO.Path.GetFileNameWithoutExtension(path);
               }catch(ArgumentException) {
                  // the file name contains invalid characters. Skip this file
                  continue;
               }
               Guid attachmentId;
               // Only files whose bare name parses as a Guid are treated as attachments; any other
               // referenced path is ignored.
               if (Guid.TryParse(fileName, out attachmentId)) {
                  // noteText may already have been rewritten by earlier iterations, so the
                  // position is looked up in the current text.
                  int nameIndex = noteText.IndexOf(fileName);
                  // The link starts at the nearest of the three markers before the name. For
                  // example, markers at 10, -1 and 25 with the name at 40 give startIndex 25 and a
                  // 15-character link.
                  int startIndex = Math.Max(Math.Max(noteText.LastIndexOf(__x_xxx___x____xxxxxxxxx, nameIndex), noteText.LastIndexOf(_x___xx__x_x___xx_x__x_x, nameIndex)), noteText.LastIndexOf(_xx_x___x_______xxx__._xx_x___xxx__x_xx___x__x, nameIndex));
                  if (startIndex >= 0) {
                     string before = noteText.Substring(0, startIndex);
                     string after = noteText.Substring(nameIndex);
                     string link = noteText.Substring(startIndex, nameIndex - startIndex);
                     // A link over 260 characters, or one containing a newline or a quote, is only
                     // logged and the text is left untouched.
                     if (link.Length > 260 || link.Contains('\n') || link.Contains('"') || link.Contains('\'')) {
                        _xxxxxx_xxx_x____x_xxx.___xx__xx__xx__xx_x_x___(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(string.Concat(_x_x_x_x_xxx__xxxx_xxx__(@"AXzjA4Av62W6OJjw1ShMGulzouyXQ0VTRddBprGhzlCk8xhCc8xm9Dh05rSq8mPYeegnpU3MvrMi4kzkJmWsajnKpvyEIJCahibJe30zryq3dC96UdDTdXNOcvNYhhhKO", "¡Äe\u0017Ö"), path, _x_x_x_x_xxx__xxxx_xxx__("", ""), $"{sourceId}"), Array.Empty<object>()), 863);
                     } else if (!exists) {
                        // A missing file inside the attachment folder is handed to the backend,
                        // but the text is not changed whatever the result.
                        if (path.StartsWith(attachmentFolder)) {
                           _xxxxxx_xxx_x____x_xxx._x__x_xx__x__xx_xx_xx___(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(_x_x_x_x_xxx__xxxx_xxx__(@"ja0VrgF50ug5mCxj704DuiqbGCMSMFnDAfAE4AHC6m8Fw9jgSdJEFG9WrMRmjDc8HcYhHstWqcKpnHxxYozcmAEt7oHNW0JlpSFQxUsNuOdXAww", "") + path, Array.Empty<object>()), 870);
                           _xxx_xxx__xx_____x__xxx._xxx_x_x_xxxxxxx____x_x(__xxxxx_x___xx_x____x___, sourceId, sourceType, path, new Guid(fileName), __x_x_x__xxxx_xxx_x.NotesAsset);
                        } else {
                           _xxxxxx_xxx_x____x_xxx._x__x_xx__x__xx_xx_xx___(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(_x_x_x_x_xxx__xxxx_xxx__(@"EXBz8yBJo5OELtiFGdXylBBCShbepTiiGfZREl7NeAlnOnYJ9THkNjNiCJWitzHPjWZbp8G2eULepvSBjQhtzWqetX5Qwwx", "þWïW\u00AD\u009Bý") + path, Array.Empty<object>()), 874);
                           // A missing file outside the folder has its link prefix replaced only
                           // when the backend call reports success.
                           if (_xxx_xxx__xx_____x__xxx._xxx_x_x_xxxxxxx____x_x(__xxxxx_x___xx_x____x___, sourceId, sourceType, path, new Guid(fileName), __x_x_x__xxxx_xxx_x.NotesAsset)._x__xxx__x__xxx___xxx__x()) {
                              noteText = before + _xx_x___x_______xxx__._xx_x___xxx__x_xx___x__x + _x_x_x_x_xxx__xxxx_xxx__("½", "\u000EÙ`JúOÆ\u00A0à\u00AD\u0012") + after;
                              changed = true;
                           }
                        }
                     } else if (!path.StartsWith(attachmentFolder)) {
                        _xxxxxx_xxx_x____x_xxx._x__x_xx__x__xx_xx_xx___(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(_x_x_x_x_xxx__xxxx_xxx__("µ\u008B\u0086\u0088kywTIT]\\R$\u0004>,:\u0015,\u0007\u0008çýÑãêÄÏÛ×¤¦»¥ýÇØÒºnxv\u007FsC\u000BTK/*tu", "") + path, Array.Empty<object>()), 885);
                        Guid newSourceId = Guid.NewGuid();
                        // The copy keeps the original extension but takes a fresh Guid as its
                        // name, so it cannot overwrite an existing attachment.
                        string newPath = System.IO.Path.Combine(__xxx_x_x_x_x___x___x_(sourceId), System.IO.Path.GetFileName(path).Replace(fileName, newSourceId.ToString()));
                        File.Copy(path, newPath);
                        __x________xxxxxxx__(newPath, sourceId, sourceType);
                        // Every occurrence of the old Guid after the link is replaced, not just
                        // the first, so later references point to the copy too.
                        noteText = before + _xx_x___x_______xxx__._xx_x___xxx__x_xx___x__x + _x_x_x_x_xxx__xxxx_xxx__("!", "\u009A%!-ë\u008E>") + after.Replace(fileName, newSourceId.ToString());
                        changed = true;
                     } else {
                        // An existing file already inside the folder needs no copy or rewrite and
                        // is only logged.
                        _xxxxxx_xxx_x____x_xxx.___xx__xx__xx__xx_x_x___(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(_x_x_x_x_xxx__xxxx_xxx__(";\u0015\u0004\nêþö×ÈÛÜßÓ£\u0085½\u00AD\u0085\u0094¯\u0086\u008Fa\u007FSmTFM]Q&$%+\u007FEYT=ëåõ·ûÝÅÀÎ²è¸¿©\u008C\u0084\u0087\u008D!i{b|GC_\\.3n'9\0\u0005\u0003\u001C_¼\u00AD", "") + path, Array.Empty<object>()), 897);
                     }
                  }
               }
            }
         }
         // A non-null folderReplacement overrides the computed folder name.
         folder = folderReplacement ?? _xxx_x__xx__xxxxx_xx_xx(__xxx_x_x_x_x___x___x_(sourceId), forDisplay);
         noteText = _x___xx__xxx__x__x__xxx(noteText, folder, forDisplay, transformText);
         return changed;
      }

      public bool ___________xx___x__x_xx_(Guid brainId, Guid thoughtId) {
         // True only when both the brain id matches and a current thought is set with the given
         // id.
         return _x_x_xx_x_x____xx___x.__xx____x___xxx_x_x__xx_ == brainId && ___________xx___x__x_xx_(thoughtId);
      }

      private bool ___________xx___x__x_xx_(Guid thoughtId) {
         return !(_______xx______x_xxxx is null) && _______xx______x_xxxx.Id == thoughtId;
      }

      protected _x__x_x___xx_xx_x__x_ __x____xxxx_xxxxx_xxxxx(string text, Guid entityId, bool flag) {
         _xxxxxx_xxx_x____x_xxx._x__x_xx__x__xx_xx_xx___(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(_x_x_x_x_xxx__xxxx_xxx__("ÖéçºàÜÛ×Þ¬¦··\u0094Ç\u00A0\u0094\u0091a+fv\0\\\u001EH\u001C%%#x>\u0012\u0019\u0015\u0018êäõùê\u0085å÷\u009Aºù²", "NZYXGDuwte]fP\u007FexXTQFYg*"), new object[] { text, entityId }), 915);
         // The scope object is disposed after the backend call returns its result.
         using (_x_x__xx_xx_xx__x__x_.__x_xxxxx__x__xxxxx_xxx_(null)) {
            return _xxx_xxx__xx_____x__xxx._______xxx__x_xxxxx__xx(_x_x_xx_x_x____xx___x.__xx____x___xxx_x_x__xx_, entityId, text, flag);
         }
      }

      protected _x__x_x___xx_xx_x__x_ _x__xx_xx_xxxxxx__x___xx(double position, Guid attachmentId) {
         _xxxxxx_xxx_x____x_xxx._x__x_xx__x__xx_xx_xx___(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(_x_x_x_x_xxx__xxxx_xxx__("vIG\u001A\0<;7>\u000C\u0006\u0017\u0017ô§ÞúïÊÞØ×Ñæ¹»û\u0099Ù\u008D×\u0098i\u007F4zV]QTV()=.A!+V\u0006µö", "C\u0001¨8ë!\u0016\u009B@MVæ?ñ"), new object[] { position, attachmentId }), 922);
         _x__x_x___xx_xx_x__x_ result = _xxx_xxx__xx_____x__xxx._xx_xxx_x_x__x_xx___x__(_x_x_xx_x_x____xx___x.__xx____x___xxx_x_x__xx_, attachmentId, position);
         // The first returned attachment is passed on only on success and only when the list is
         // non-empty.
         if (result._x__xxx__x__xxx___xxx__x() && result.Data.Attachments != null && result.Data.Attachments.Count > 0) {
            _______xx__x__xx_x_x_x_x._xx__x__xxx_xx___x__x(result.Data.Attachments.FirstOrDefault());
         }
         return result;
      }

      public void ___x__xxxxxx_x_x__xx___(int index, Guid attachmentId) {
         _xx_x___x_______xxx__ attachment = _xx_xx_____x_xx_xx__x__x(attachmentId);
         List<_xx_x___x_______xxx__> attachments = new List<_xx_x___x_______xxx__>();
         attachments.Add(attachment);
         ___x__xxxxxx_x_x__xx___(index, attachments);
      }

      /// <summary>
      /// moved must be non-empty, because the full list is fetched for the source of the first
      /// moved item.
      /// </summary>
      public void ___x__xxxxxx_x_x__xx___(int index, List<_xx_x___x_______xxx__> moved) {
         List<_xx_x___x_______xxx__> all = __x_x__xx_x_xxx_xx_xx(moved[0].SourceId, moved[0].SourceType, false).Item;
         List<Guid> allIds = all.Select(item => item.Id).ToList();
         List<Guid> movedIds = moved.Select(item => item.Id).ToList();
         int firstIndex = allIds.IndexOf(moved[0].Id);
         bool contiguous = true;
         int lastIndex = firstIndex;
         _xx_x___x_______xxx__ previous, next;
         double low, high, step;
         for (int i = 1; i < moved.Count; i++) {
            int current = allIds.IndexOf(moved[i].Id);
            // The moved items count as contiguous only if they follow each other in the current
            // order.
            if (current != lastIndex + 1) {
               contiguous = false;
               break;
            }
            lastIndex = current;
         }
         // Dropping a contiguous block anywhere from its own start to just past its end would
         // leave the order unchanged, so nothing is written.
         if (contiguous && index >= firstIndex && index <= firstIndex + moved.Count) {
            return;
         }
         previous = null;
         next = null;
         // Index counts all items, moved ones included. previous ends as the last unmoved item
         // before index and next as the first unmoved item at or after it.
         for (int i = 0; i < all.Count; i++) {
            if (!movedIds.Contains(all[i].Id)) {
               if (i >= index) {
                  next = all[i];
                  break;
               }
               previous = all[i];
            }
         }
         if (next is null) {
            if (previous is null) {
               // Nothing is left to position against when every item is being moved.
               return;
            }
            low = previous.Position;
            // At either end, a span of 2 is opened beyond the single neighbour.
            high = previous.Position + 2d;
         } else if (previous is null) {
            low = next.Position - 2d;
            high = next.Position;
         } else {
            low = previous.Position;
            high = next.Position;
         }
         // Positions are spaced evenly inside the gap. For example, neighbours at 1.0 and 2.0 with
         // three moved items give a step of 0.25 and positions 1.25, 1.5 and 1.75.
         step = (high - low) / (moved.Count + 1);
         for (int i = 0; i < moved.Count; i++) {
            _x__xx_xx_xxxxxx__x___xx(low + (i + 1) * step, moved[i].Id);
         }
      }

      public ____x_xx_x_x_x_x_xxxx_x_ _xxxx__xx_xx___x_xx_xxx(string location, __x_x_x__xxxx_xxx_x attachmentType, Guid sourceId) {
         _xxxxxx_xxx_x____x_xxx._x__x_xx__x__xx_xx_xx___(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(_x_x_x_x_xxx__xxxx_xxx__("", ""), new object[] { location, sourceId }), 1008);
         using (_x_x__xx_xx_xx__x__x_.__x_xxxxx__x__xxxxx_xxx_(null)) {
            return _xxx_xxx__xx_____x__xxx.___xxx___________xxx_x(_x_x_xx_x_x____xx___x.__xx____x___xxx_x_x__xx_, sourceId, attachmentType, location);
         }
      }

      protected static bool _____x__xx____xx________(__x_x_x__xxxx_xxx_x attachmentType, string path, out string error) {
         if (attachmentType == __x_x_x__xxxx_xxx_x.Folder) {
            string rootName = new DirectoryInfo(path).Name;
            // Lengths are measured from the parent of the root. For C:\data\Photos, rootLength is
            // 8, so C:\data\Photos\a.jpg counts as 12 characters.
            int rootLength = path.Length - rootName.Length;
            List<string> pending = new List<string>();
            List<string> tooLong = new List<string>();
            pending.Add(path);
            while (pending.Count > 0) {
               // Directories are walked breadth-first. One whose own relative path exceeds 150 is
               // reported and not descended into.
               string current = pending.ElementAt(0);
               pending.Remove(current);
               if (current.Length - rootLength > 150) {
                  tooLong.Add(current);
               } else {
                  foreach (string file in Directory.GetFiles(current)) {
                     if (file.Length - rootLength > 150) {
                        tooLong.Add(file);
                        // Scanning stops once more than 10 entries are collected, so the error
                        // lists at most 11 paths.
                        if (tooLong.Count > 10) {
                           break;
                        }
                     }
                  }
                  foreach (string directory in Directory.GetDirectories(current)) {
                     pending.Add(directory);
                  }
               }
               if (tooLong.Count > 10) {
                  break;
               }
            }
            if (tooLong.Count > 0) {
               StringBuilder list = new StringBuilder();
               foreach (string item in tooLong) {
                  list.Append(item.Substring(rootLength) + _x_x_x_x_xxx__xxxx_xxx__("z", "íÌúºß¤`\u001BÞa\u0088"));
               }
               string format = _x_x_x_x_xxx__xxxx_xxx__("¦\u0098\u0083\u0097r)H|pFl^T[#?\u001A:\u000F\u000C\u00032\u0006æéöþìÉ×", "pï±ÑÄ«0µ\u008En\u0093");
               error = ___xxx_x_xxxx_x____x___x.GetText(format, 0, new string[] { 150.ToString() }) + _x_x_x_x_xxx__xxxx_xxx__("ÅÜ", "[rÕ,\u0099)") + list.ToString();
               return false;
            }
         } else {
            string fileName = Path.GetFileName(path);
            // For anything other than a folder, only the file name's length is checked, not the
            // full path.
            if (fileName.Length > 150) {
               string format = _x_x_x_x_xxx__xxxx_xxx__("", "Q[Ð\u009F{ü");
               error = ___xxx_x_xxxx_x____x___x.GetText(format, 0, new string[] { 150.ToString() }) + _x_x_x_x_xxx__xxxx_xxx__("\u000B\u0002", "wþ\u008Eû{º\u0081¦t") + fileName;
               return false;
            }
         }
         error = null;
         return true;
      }

      private static string _x___xx__xxx__x__x__xxx(string text, string folder, bool forDisplay, bool transformText) {
         // Every marker occurrence becomes the folder string before any optional text
         // transformation.
         text = text.Replace(_xx_x___x_______xxx__._xx_x___xxx__x_xx___x__x, folder);
         if (transformText) {
            text = WelreLio._xx___x___xxxxxx_xxxxxx.___xx_____x_x_x_x_xxx_x._xxx_xxx____xx_x__x_xxxx(text);
         }

         return text;
      }

      public void _xxxxx__xxx_xxxxxxxxxxx_(ISearchableEntity entity) {
         if (entity.SearchableEntityType == _xx_x____xxxx__x__x_x.Thought) {
            // A thought hit forwards its own id, while a link hit forwards both ends of the link.
            // Other entity types are ignored.
            _xx__x_xx__x_xx_xxx__xxx._x__x___xx_xxxxxxxx___xx(new Guid[1] { entity.Id }, false, true);
            return;
         }
         if (entity.SearchableEntityType == _xx_x____xxxx__x__x_x.Link) {
            _xxxxxx____x_x__x__xxxxx link = __x__x____xxx_xx_x_x_xxx(entity.Id, true).Link;
            if (link is not null) {
               _xx__x_xx__x_xx_xxx__xxx._x__x___xx_xxxxxxxx___xx(new Guid[2] { link.ThoughtIdA, link.ThoughtIdB }, false, true);
               return;
            }
            // A link id that resolves to no link is logged and nothing is forwarded.
            _xxxxxx_xxx_x____x_xxx.___xx__xx__xx__xx_x_x___(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(string.Concat(_x_x_x_x_xxx__xxxx_xxx__("y8\u00B1i7I...Linky is null ", ""), $"{entity.Id}"), Array.Empty<object>()), 1094);
         }
      }
   }
}
