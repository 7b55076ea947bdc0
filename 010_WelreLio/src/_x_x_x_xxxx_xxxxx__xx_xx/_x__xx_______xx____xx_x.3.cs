/*
 * Copies attachments into a folder obtained for their source, either one at a time with a prompt
 * when a name clashes, or as a batch handed to a single call with no prompts. Both paths check
 * that the location exists, check the image type in some cases, and limit name lengths to 150
 * characters through IsPathLengthValid. Both then look up the source's boxes for a File or
 * ChatFile entry whose name matches the attachment's name, ignoring case. The single path lets the
 * user remove that entry, reuse its file name, or cancel; the batch path always reuses the name.
 * After a stored folder is copied singly, ___x__x_xx_xx__xx__xxxx is called for its source.
 */
namespace WelreLio._x_x_x_xxxx_xxxxx__xx_xx {
    using Attachment = WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x__xx_x__xx__xx__xx___;
    using AttachmentType = WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._xxx__xx_x____x___xx_xxx;
    using ImageType = WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__xx__xxxxxxxxxxxxx_____;
    using ConflictOption = WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x___xx__xx_____x__xxxx;
    using Box = WelreLio._x__x__xx_______xxxxx__x.___xx_x___x_x_xx_xx_x_x;
    using Strings = WelreLio._x__x__xx_______xxxxx__x.Translator;
    using PathTools = WelreLio._x__x__xx_______xxxxx__x.___xxx_x__xx_xx___x_x_.___xxx_x_xxxxx_xx_x___xx;
    using ApiResult = WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxx_xx_x_x_x____xx_x__;
    using StringResult = WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxx_x__x_x__x_xx_______<string>;
    using BoxListResult = WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxx_x__x_x__x_xx_______<System.Collections.Generic.List<WelreLio._x__x__xx_______xxxxx__x.___xx_x___x_x_xx_xx_x_x>>;
    using StringResultFactory = WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx.__x__x_x_x___x__xx_x_xx_<WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxx_x__x_x__x_xx_______<string>>;
    using IntResultFactory = WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx.__x__x_x_x___x__xx_x_xx_<WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxx_x__x_x__x_xx_______<int>>;

    public partial class _x__xx_______xx____xx_x {
        /// <summary>
        /// Returns a StringResult holding the destination path on success, an empty string when the
        /// user cancels a name clash, or errors when a check fails; the checks run in order and the
        /// first failure ends the method.
        /// </summary>
        public StringResult __xx__x__x_x_x__xxx_x_x(Attachment attachment, ConflictOption conflictOption) {
            // A location may be a file or a folder, so both existence checks must fail before the
            // attachment is rejected; in that case a dialog is shown as well as the error being
            // returned.
            if (!System.IO.File.Exists(attachment.Location) && !System.IO.Directory.Exists(attachment.Location)) {
                __xx__x___xxx___xxxxx___._xxx_x_xxxxx_x_xxxx_xx__(Strings.GetText(_xx__xxxx_x_xxx_x_x_("", ""), 0, false), Strings.GetText(_xx__xxxx_x_xxx_x_x_("ö§º£¶¹\u0080Â²\u008Evhs\u007Fs@BG\u0014\u0002)!82\u0010$\u0002\u001CîÊçæïÊÄÖþÖª¨", "\u0088\u008BFa@#ré\u0094¦_Ç;#"), 1, false));
                return StringResultFactory.__xx__x___x_xx_xxxx_x__(new string[]{ Strings.GetText(_xx__xxxx_x_xxx_x_x_("\u0088¦©\u008D\u009BÞ±\u0097jhZtVo_BP!", "ÆÄ*\u0018ÉÝf=¤\u0085"), 0, false) });
            }
            string location, validationError, fileName;
            BoxListResult boxes;
            Box existingBox;
            string destinationPath;
            // Only File and ChatFile attachments face the image check; stored types skip it.
            if (attachment.Type == AttachmentType.File || attachment.Type == AttachmentType.ChatFile) {
                string filePath = _x_x_xx_x_xx____________.___x___x______xx_x_x.___x_x_x__xxxxxx__x__xxx(attachment);
                if (________xx__xx__xxxx__x(filePath, true, true) != ImageType.ImageFile) {
                    // A non-image file ends here with the factory given a null list rather than a
                    // message, and unlike the missing-path case no dialog is shown.
                    return StringResultFactory.__xx__x___x_xx_xxxx_x__((System.Collections.Generic.List<string>) null);
                }
            }
            location = attachment.Location;
            if (!IsPathLengthValid(attachment.Type, location, out validationError)) {
                return StringResultFactory.__xx__x___x_xx_xxxx_x__(new string[]{ validationError });
            }
            // DirectoryInfo.Name returns the last path segment, so for a file path it yields the
            // file name, the same value Path.GetFileName would give.
            fileName = "";
            if (attachment.Type == AttachmentType.StoredFolder) {
                fileName = System.IO.Path.GetFileName(location);
            } else {
                fileName = new System.IO.DirectoryInfo(location).Name;
            }
            // The existing boxes for the source are fetched so a name clash can be found before
            // anything is copied; if this lookup fails, its errors are returned as they are.
            boxes = __x_x_____xxxxx_x__xx_x(attachment.SourceId, attachment.SourceType, false, false);
            if (boxes.__xx_xx_xx__x___x_____x_()) {
                return StringResultFactory.__xx__x___x_xx_xxxx_x__(boxes.Errors);
            }
            // SingleOrDefault throws if more than one box matches, so at most one File or ChatFile
            // box per name is expected; ToLower on both sides makes "Photo.JPG" match "photo.jpg".
            existingBox = System.Linq.Enumerable.SingleOrDefault(boxes.Item, box => {
                return (box.___xxx___xx_xxxxxx__xx_ == AttachmentType.File || box.___xxx___xx_xxxxxx__xx_ == AttachmentType.ChatFile) && box.____xx___x_xx_x__xx_xx_.ToLower() == attachment.Name.ToLower();
            });
            if (existingBox != null) {
                string title = Strings.GetText(_xx__xxxx_x_xxx_x_x_("ÇãðôðÁ\u0083òÒ®¬\u0095¯·\u0096\u0098°\u0095lo|~}Q\u0002gS5$*", "M¥¸×Ná@7\\ó\u0088\u0003Èð\r\u0005N-"), 0, false);
                string message = Strings.GetText(_xx__xxxx_x_xxx_x_x_("¼ifbz{\rlXTZ\u00035=(\u0016*\u001F\u0019\u0018éåðî\u008FüÊÎÉ", "ø\u0001Å9\u007FZjt"), new string[]{ attachment.Name });
                string replaceOption = Strings.GetText(_xx__xxxx_x_xxx_x_x_("z,-?5\u0006F)\u001F\u0011áÎêðÓÓíÚÒ¥¦¸»«È¿\u0091\u008Bokr}", "?è\u009Ew\u0006yb\t"), 0, false);
                string cancelOption = Strings.GetText(_xx__xxxx_x_xxx_x_x_("ìÆ×Ñ«¬ü\u009F\u0089\u008B\u008B°\u0084mxfZOIHYU >\u007F\u000B+\t\u001D", "É3\u0013\u0098Sæö¯A"), 0, false);
                string overwriteOption = Strings.GetText(_xx__xxxx_x_xxx_x_x_("\u0094¾¿\u0089\u0083\u0094ÔD`|r[]E@N\u0002'!01\r\u0008\u0006WËâëåÞÌÞÙ", "\u0082£ÃæíS÷{"), 0, false);
                // The returned text is compared against the three option texts, so the option
                // strings passed here must be the same instances checked below.
                string choice = __xx__x___xxx___xxxxx___.____xx_xxx_x___x_xx_xx__(title, message, new string[]{ cancelOption, overwriteOption, replaceOption });
                if (choice == replaceOption) {
                    // Replace deletes the old box by its id before copying; if that fails, nothing
                    // is copied and its errors are returned.
                    ApiResult removeResult = _xxxxxxxx_x__x__xxxxxxx(existingBox._xxxx_____x__x__x__x___, true);
                    if (removeResult.__xx_xx_xx__x___x_____x_()) {
                        return StringResultFactory.__xx__x___x_xx_xxxx_x__(removeResult.Errors);
                    }
                } else if (choice == overwriteOption) {
                    // Overwrite keeps the old entry's file name, so the copy lands at the
                    // saveFolder path under that name instead of the attachment's own.
                    fileName = System.IO.Path.GetFileName(PathTools.__xxx__x__xxxx____x____(existingBox.__xx__xxx__x_______xx__));
                } else {
                    // Cancel, or any answer that matches neither option, returns success with an
                    // empty string and copies nothing.
                    return StringResult.___xx__x___x_x_xx__x__x_("");
                }
            }
            destinationPath = null;
            // The folder lookup, directory creation and copy run inside this using scope, so its
            // object is disposed when the block ends, including on the early return for
            // unsupported types.
            using (_xx_x_xx__x_xxx__x__xxx_.__xxxx____xxx__xx_x__x_(null)) {
                string saveFolder = _xxx___x__x___xxxxxxxx_x.___x_x___xxx______xx__.__x_x_xx_____x_x__xx__x_(attachment.SourceId);
                // CreateDirectory does nothing when the folder already exists, so it is safe to
                // call on every save.
                System.IO.Directory.CreateDirectory(saveFolder);
                if (attachment.Type == AttachmentType.StoredFile || attachment.Type == AttachmentType.StoredFolder) {
                    destinationPath = System.IO.Path.Combine(saveFolder, fileName);
                    // The copy is given the attachment's Id, its current location, the combined
                    // destination and the caller's conflict option.
                    ApiResult copyResult = ___x_____xxx__x_x______._x_xx_xx_x______x__x_x__(_x_xx______xx_x_x_xxxx_, attachment.Id, location, destinationPath, conflictOption);
                    if (copyResult._x_x___xxxxx__xxxx___x__()) {
                        if (attachment.Type == AttachmentType.StoredFolder) {
                            // Only after a successful copy of a stored folder is the source passed
                            // on to ___x__x_xx_xx__xx__xxxx; stored files skip this.
                            ___x__x_xx_xx__xx__xxxx(attachment.SourceId, attachment.SourceType);
                        }
                    } else if (copyResult.__xx_xx_xx__x___x_____x_()) {
                        // A failed copy shows only the first error in a dialog and does not return
                        // early.
                        __xx__x___xxx___xxxxx___._xxx_x_xxxxx_x_xxxx_xx__(Strings.GetText(_xx__xxxx_x_xxx_x_x_("", ""), 0, false), copyResult.Errors[0], new string[]{ Strings.GetText(_xx__xxxx_x_xxx_x_x_("ZjRY[Ul\u0006\u001B", "³ä?@\u001F\u007FIä¹f^Ù"), 0, false) });
                    }
                } else {
                    // Any type other than StoredFile or StoredFolder reaches this branch and gets
                    // an error whose text includes the type.
                    return StringResultFactory.__xx__x___x_xx_xxxx_x__(new string[]{ string.Format(_xx__xxxx_x_xxx_x_x_("\u0084º\u00AD\u0083\u0085\u0099\u0093Þgy`zAA]RP1l'#\u0011\rO\rMù", "¤²¼¹«"), attachment.Type) });
                }
            }
            return StringResult.___xx__x___x_x_xx__x__x_(destinationPath);
        }

        /// <summary>
        /// Validates every attachment, collects errors in one StringResult, and passes only the
        /// valid ones to a single call, with progress forwarded to it; the result's errors gather
        /// across all attachments.
        /// </summary>
        public StringResult __x_xxxxx______xxx____(System.Collections.Generic.List<Attachment> attachments, ConflictOption conflictOption, System.Action<int> progress) {
            StringResult result = new StringResult();
            System.Collections.Generic.List<System.Guid> ids = new System.Collections.Generic.List<System.Guid>();
            System.Collections.Generic.Dictionary<System.Guid, string> names = new System.Collections.Generic.Dictionary<System.Guid, string>();
            System.Collections.Generic.Dictionary<System.Guid, string> locations = new System.Collections.Generic.Dictionary<System.Guid, string>();
            // A failing check marks the attachment invalid, but the remaining checks still run and
            // add their own errors, so one attachment can add several entries.
            foreach (Attachment attachment in attachments) {
                bool isValid = true;
                if (!System.IO.File.Exists(attachment.Location) && !System.IO.Directory.Exists(attachment.Location)) {
                    result.Errors.AddRange(IntResultFactory.__xx__x___x_xx_xxxx_x__(new string[]{ Strings.GetText(_xx__xxxx_x_xxx_x_x_(" \u001E\u0001\u0015ó¦ÉÿñÁåÝÍ\u0086¨»»¸", "ÑÍ¼\tðeB"), 0, false) }).Errors);
                    isValid = false;
                }
                // The image check here depends on the conflict option rather than the attachment
                // type, and passes false as its third argument where the single path passes true.
                if (conflictOption == ConflictOption.ApplyExsisting) {
                    string filePath = _x_x_xx_x_xx____________.___x___x______xx_x_x.___x_x_x__xxxxxx__x__xxx(attachment);
                    if (________xx__xx__xxxx__x(filePath, true, false) != ImageType.ImageFile) {
                        result.Errors.AddRange(IntResultFactory.__xx__x___x_xx_xxxx_x__((System.Collections.Generic.List<string>) null).Errors);
                        isValid = false;
                    }
                }
                string location = attachment.Location;
                string error;
                if (!IsPathLengthValid(attachment.Type, location, out error)) {
                    result.Errors.Add(error);
                    isValid = false;
                }
                string name = "";
                if (attachment.Type == AttachmentType.StoredFolder) {
                    name = System.IO.Path.GetFileName(location);
                } else {
                    name = new System.IO.DirectoryInfo(location).Name;
                }
                // The box lookup runs once per attachment and its errors are not checked;
                // SingleOrDefault throws if two boxes share the name.
                Box existingBox = System.Linq.Enumerable.SingleOrDefault(__x_x_____xxxxx_x__xx_x(attachment.SourceId, attachment.SourceType, false, false).Item, box => {
                    return (box.___xxx___xx_xxxxxx__xx_ == AttachmentType.File || box.___xxx___xx_xxxxxx__xx_ == AttachmentType.ChatFile) && box.____xx___x_xx_x__xx_xx_.ToLower() == attachment.Name.ToLower();
                });
                if (existingBox != null) {
                    // A clash always reuses the existing entry's file name, matching the overwrite
                    // choice of the single path, with no prompt.
                    name = System.IO.Path.GetFileName(PathTools.__xxx__x__xxxx____x____(existingBox.__xx__xxx__x_______xx__));
                }
                // The three collections stay keyed by the same Ids; Dictionary.Add throws on a
                // repeated key, so two valid attachments with the same Id would stop the loop.
                if (isValid) {
                    ids.Add(attachment.Id);
                    names.Add(attachment.Id, name);
                    locations.Add(attachment.Id, location);
                }
            }
            using (_xx_x_xx__x_xxx__x__xxx_.__xxxx____xxx__xx_x__x_(null)) {
                // One call handles all valid attachments; a failure adds a single error built from
                // its first message, so later messages are dropped.
                ApiResult backupResult = ___x_____xxx__x_x______.___x_xx__x_x_xxxxxxx_x_x(_x_xx______xx_x_x_xxxx_, ids, names, locations, conflictOption, false, progress);
                if (backupResult.__xx_xx_xx__x___x_____x_()) {
                    result.Errors.AddRange(IntResultFactory.__xx__x___x_xx_xxxx_x__(new string[]{ string.Format(Strings.GetText(_xx__xxxx_x_xxx_x_x_("wK2(<{\t\r\u000F\t\u0008\u001AåùñÿçÛÂØÌ", "i\u001Dp;Ê'\u0080ÉS."), 0, false), backupResult.Errors[0]) }).Errors);
                }
            }
            return result;
        }

        /// <summary>
        /// Returns true with error null when the path passes; otherwise false with error built from
        /// a localized text, the limit and the offending names.
        /// </summary>
        private bool IsPathLengthValid(AttachmentType type, string path, out string error) {
            int maxLength = 150;
            if (type == AttachmentType.StoredFolder) {
                // Collection stops once the list grows past this count, so at most 11 entries are
                // reported.
                int maxReported = 10;
                string rootName = new System.IO.DirectoryInfo(path).Name;
                // Lengths are counted from the start of the root folder's name, so the root name
                // itself is included. For example, with a path of length 14 whose folder name has
                // length 6, the prefix is 8, and a file path of length 20 counts as 12.
                int prefixLength = path.Length - rootName.Length;
                System.Collections.Generic.List<string> pending = new System.Collections.Generic.List<string>();
                System.Collections.Generic.List<string> tooLong = new System.Collections.Generic.List<string>();
                pending.Add(path);
                // The pending list acts as a queue, so folders are walked breadth first, one level
                // at a time.
                while (pending.Count > 0) {
                    string current = pending[0];
                    pending.Remove(current);
                    // A folder whose own relative path is too long is reported and not entered, so
                    // its contents are neither listed nor counted.
                    if (current.Length - prefixLength > maxLength) {
                        tooLong.Add(current);
                    } else {
                        foreach (string file in System.IO.Directory.GetFiles(current)) {
                            if (file.Length - prefixLength > maxLength) {
                                tooLong.Add(file);
                                if (tooLong.Count > maxReported) {
                                    // This only leaves the file loop; the check after the
                                    // subfolder loop then ends the whole walk.
                                    break;
                                }
                            }
                        }
                        foreach (string directory in System.IO.Directory.GetDirectories(current)) {
                            pending.Add(directory);
                        }
                    }
                    if (tooLong.Count > maxReported) {
                        break;
                    }
                }
                if (tooLong.Count > 0) {
                    System.Text.StringBuilder list = new System.Text.StringBuilder();
                    foreach (string item in tooLong) {
                        // Each entry is shown relative to the prefix, so it starts with the root
                        // folder name.
                        list.Append(item.Substring(prefixLength) + _xx__xxxx_x_xxx_x_x_("º", ""));
                    }
                    error = Strings.GetText(_xx__xxxx_x_xxx_x_x_("", ""), 0, new string[]{ maxLength.ToString() }) + _xx__xxxx_x_xxx_x_x_("\u0019\u0010", "\u000BÒEïõtq\u000B|Ê \u0087\\*") + list.ToString();
                    return false;
                }
            } else {
                // For every type other than StoredFolder only the final name is measured, not the
                // full path, so a long parent folder does not fail the check.
                string fileName = System.IO.Path.GetFileName(path);
                if (fileName.Length > maxLength) {
                    error = Strings.GetText(_xx__xxxx_x_xxx_x_x_("çÛÂØÌë\u008Aº¶\u0084®\u0080\u009A\u0099`~]{LM\\sE'.7=-\u0006\u0016", "Ä\u0089\u0005OFÈ"), 0, new string[]{ maxLength.ToString() }) + _xx__xxxx_x_xxx_x_x_("'>", "«FKï½¤ðh\u0086") + fileName;
                    return false;
                }
            }
            error = null;
            return true;
        }

        /// <summary>
        /// Passes the source Id and type, together with a value from _xxx___x__x___xxxxxxxx_x, to
        /// _x_xx___xx__x__xx_xx_xx; the single save path calls this after copying a stored folder.
        /// </summary>
        public void ___x__x_xx_xx__xx__xxxx(System.Guid sourceId, Attachment._x_x______x_x_xxxxxxxx__ sourceType) {
            _x_xx___xx__x__xx_xx_xx._xxxxxx__x____xxxxx__x__(sourceId, sourceType, _xxx___x__x___xxxxxxxx_x._xx_x__x_x_x______x__xx_);
        }
    }
}
