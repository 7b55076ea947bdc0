/*
 * Copies attachment sources (files or directory trees) into a per-source target directory, either
 * one at a time with an interactive prompt when a same-named entry exists, or as a batch that
 * reports progress. Both paths follow the same order: check the location exists, check access for
 * some modes or types, validate name or path lengths, resolve the target file name, then copy. The
 * shared length check returns its error text through an out parameter so callers can collect it.
 * The single path returns the copied target path, while the batch path only accumulates error
 * texts in its result.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using WelreLio.___x_xx____xx___xxxx_x___;
using WelreLio.____x___xxxxx_x_xx_xxxx;
using WelreLio.____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x;
using WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx;
using WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxxx__xx____x_x;
using WelreLio.____x___xxxxx_x_xx_xxxx._xxxx_x___xx_x_xx;
using WelreLio.____x___xxxxx_x_xx_xxxx._xxxx_x__xxx_xx_x___xx_;
using WelreLio.____x___xxxxx_x_xx_xxxx.__xxx_x__x__;
using WelreLio.__xx__x___x_xxxx____x_x;

namespace WelreLio.__xx__x___x_xxxx____x_x
{
    public partial class _xxxx_x__x_xx___x_xx____
    {
        /// <summary>
        /// Returns a failure result holding error texts, a success with an empty string when the
        /// user cancels, or a success holding the target path. Only DocumentAttachment and DirEntry
        /// types reach the copy; every other type fails after the earlier checks.
        /// </summary>
        public _x_xx__xxx_x_x_____xx_x<string> ___xx__xx__xx_x_x_xxx(_xxx____x_xx_xx___x__xxx._xx____xxx_x___x______x __xx_x_xx_xx_x__xx___x__, _xxx____x_xx_xx___x__xxx.__xxx_xx__xxxx__xxx_x __x__x_x_xxxx_x_xxxx_x__)
        {
            #region validation

            // A location that is neither a file nor a directory is both shown to the user and
            // returned as an error.
            if (!File.Exists(__xx_x_xx_xx_x__xx___x__.Location) && !Directory.Exists(__xx_x_xx_xx_x__xx___x__.Location))
            {
                ___xx_xx_xxxxxxxx_x_____._xx_xx_x_xxx_x__x_xx__x(_x_xxxx____xxx_x__x_x__x.GetText(___x___xxxxxx_xx_x_xxxx_("8\u0019ðùðÿú\u0088ìÀÏ£ª¸º»\u008B\u0098Ý¼keuYqQj\\O/,", ""), 0, false), _x_xxxx____xxx_x__x_x__x.GetText(___x___xxxxxx_xx_x_xxxx_("ÓÀßÀÛ¦\u00ADá\u0097©\u0090\u008A\u0091\u0091lmab3gJ\\W/3\u0001%9\r'\u0018\u000B\u000CïãóÝËÅÕ", ""), 1, false));
                return _x_xx__xxx_x_x_____xx_x<string>.__xxxx__xx___x__x__x_x_x(new[]
                {
                    _x_xxxx____xxx_x__x_x__x.GetText(___x___xxxxxx_xx_x_xxxx_("wK2(<{\u001A\n\u0006\u00146\u0010òËûîÌÍ", "ÕÈ¢ðxÊt\u0092\u000Fz"), 0, false)
                });
            }

            #endregion

            string location, error, fileName;

            // Only these two types need an access decision, and it uses the flags (true, true),
            // whereas the batch method passes (true, false).
            if (__xx_x_xx_xx_x__xx___x__.Type == _xxx____x_xx_xx___x__xxx.___xx___xx_xxxx__x____x.WorkEffortAttachment || __xx_x_xx_xx_x__xx___x__.Type == _xxx____x_xx_xx___x__xxx.___xx___xx_xxxx__x____x.PaymentRequestAttachment)
            {
                string accessKey;

                accessKey = __xx_xxxx_xx___x_x_x_xx.________xx____xx_x___x__._x____x_x_xxx_x______x__(__xx_x_xx_xx_x__xx___x__);

                // Any decision other than Allow returns a failure built from a null list, so no
                // error text is added here.
                if (_____x_xxx_xxxx________(accessKey, true, true) != _xxx____x_xx_xx___x__xxx._xx_x__x_xxxx_x_x___x_xx.Allow)
                    return _x_xx__xxx_x_x_____xx_x<string>.__xxxx__xx___x__x__x_x_x((List<string>) null);
            }

            location = __xx_x_xx_xx_x__xx___x__.Location;

            // On failure the out parameter carries the formatted text, which becomes the single
            // error returned.
            if (!__x_xx_xx____x_xx__x_xx_(__xx_x_xx_xx_x__xx___x__.Type, location, out error))
                return _x_xx__xxx_x_x_____xx_x<string>.__xxxx__xx___x__x__x_x_x(new[]
                {
                    error
                });

            // Both branches take the last path segment; for a path without a trailing separator,
            // such as "C:\data\report.pdf", each gives "report.pdf".
            fileName = "";
            if (__xx_x_xx_xx_x__xx___x__.Type == _xxx____x_xx_xx___x__xxx.___xx___xx_xxxx__x____x.DirEntry)
                fileName = Path.GetFileName(location);
            else
                fileName = new DirectoryInfo(location).Name;

            // The existing entries of the same source are needed to detect a name clash; any
            // lookup error ends the method with those errors.
            var attachments = _xxx_x__x_x_xxxx_xx__xx_(__xx_x_xx_xx_x__xx___x__.SourceId, __xx_x_xx_xx_x__xx___x__.SourceType, false, false);

            if (attachments.__x__xx_x_xxx___xx____xx())
                return _x_xx__xxx_x_x_____xx_x<string>.__xxxx__xx___x__x__x_x_x(attachments.Errors);

            // The name match ignores case and only considers the two attachment types;
            // SingleOrDefault throws if two entries match.
            var existing = attachments.Item.SingleOrDefault(entry => (entry._xx__x_x_xxx__x_x_xx_x_ == _xxx____x_xx_xx___x__xxx.___xx___xx_xxxx__x____x.WorkEffortAttachment || entry._xx__x_x_xxx__x_x_xx_x_ == _xxx____x_xx_xx___x__xxx.___xx___xx_xxxx__x____x.PaymentRequestAttachment)
                                                                     && entry._x___xxxxxx_xx_xxxx_x___.ToLower() == __xx_x_xx_xx_x__xx___x__.Name.ToLower());
            if (existing != null)
            {
                var title = _x_xxxx____xxx_x__x_x__x.GetText(___x___xxxxxx_xx_x_xxxx_("ú¬\u00AD¿µ\u0086Æ©\u009F\u0091`IksR\\lYS\"';:\u0014I:\u001C\u0008ïï", "1ß*\u0083n"), 0, false);
                var message = _x_xxxx____xxx_x__x_x__x.GetText(___x___xxxxxx_xx_x_xxxx_("0\u0012ãåÿð°ãÅßß\u0084°¦¥©§\u0084\u009C\u009Fmalb3pNJM", "Mí¦\u0092\u0091"), new[]
                {
                    __xx_x_xx_xx_x__xx___x__.Name
                });
                var replaceOption = _x_xxxx____xxx_x__x_x__x.GetText(___x___xxxxxx_xx_x_xxxx_("", "Rvü\u0019ÝÜîf4"), 0, false);
                var cancelOption = _x_xxxx____xxx_x__x_x__x.GetText(___x___xxxxxx_xx_x_xxxx_("k_\\($5w&\u000E\u0002\u00109ûãâìÜÉÃÒ×«ª¤ù\u008D\u0091\u0083\u0083", ""), 0, false);
                var overwriteOption = _x_xxxx____xxx_x__x_x__x.GetText(___x___xxxxxx_xx_x_xxxx_("¾kh|xy\u000BjZV$\r7?.\u0010(\u001D\u0017æëçöè\u008DáÔÝÏ\u0084¢\u00A0³", "(£PÞ\u0014×NÏi"), 0, false);
                // The choice is compared by its text against the option strings, so the three
                // option texts must differ from each other.
                var choice = ___xx_xx_xxxxxxxx_x_____.__xxxx_x___x__x___xx_xxx(title, message, new[]
                {
                    cancelOption,
                    overwriteOption,
                    replaceOption
                });
                // Replace deletes the old entry before copying; if the delete fails, no copy is
                // attempted.
                if (choice == replaceOption)
                {
                    var deleteResult = _xxx_x_xx_x_______xx____(existing._xx_xx___x_xx___xx___x_x, true);
                    if (deleteResult.__x__xx_x_xxx___xx____xx())
                        return _x_xx__xxx_x_x_____xx_x<string>.__xxxx__xx___x__x__x_x_x(deleteResult.Errors);
                }
                else if (choice == overwriteOption)
                {
                    // Overwrite reuses the existing entry's file name, so the copy below writes to
                    // that entry's file.
                    fileName = Path.GetFileName(_xxxx_x__xxx_xx_x___xx_._xx___x_xx_x_x_xx_xxxx_._xxxxxxxxxxxx____x__xx(existing.___x__x_________x___x_x_));
                }
                else
                {
                    // Cancel, or any choice matching neither option, ends with success and an
                    // empty path, so callers can tell it apart from a failure.
                    return _x_xx__xxx_x_x_____xx_x<string>._xx_x_xxxx_____xxx_x("");
                }
            }

            string targetPath;
            using (_xx_x_xx_x__xxxx_xx_____.__xxxx_xxx__x_xxx__xx_xx(null))
            {
                // The directory is derived from the source id alone; CreateDirectory does nothing
                // if it already exists.
                var targetDirectory = ___x__x______x_____xx___.__x___xx_x__xx_x___xx_.__x_x__x_x___xxxx__xx___(__xx_x_xx_xx_x__xx___x__.SourceId);
                Directory.CreateDirectory(targetDirectory);

                targetPath = null;
                if (__xx_x_xx_xx_x__xx___x__.Type == _xxx____x_xx_xx___x__xxx.___xx___xx_xxxx__x____x.DocumentAttachment || __xx_x_xx_xx_x__xx___x__.Type == _xxx____x_xx_xx___x__xxx.___xx___xx_xxxx__x____x.DirEntry)
                {
                    targetPath = Path.Combine(targetDirectory, fileName);

                    // The attachment is cast to read its Id, which the copy call needs along with
                    // the source and target paths and the mode.
                    var copyResult = __xx_x______x__xx___x_x_.___x_x_______xxx_x_x__xx(__xxx____x_xx___x_xx_xx_, ((_xxx____x_xx_xx___x__xxx.____xx_x___xx_x__xxxxx_x) __xx_x_xx_xx_x__xx___x__).Id, location, targetPath, __x__x_x_xxxx_x_xxxx_x__);
                    if (copyResult._x__xxxx___x_xxx__xxx__())
                    {
                        // The follow-up call for the source runs only after a successful DirEntry
                        // copy.
                        if (__xx_x_xx_xx_x__xx___x__.Type == _xxx____x_xx_xx___x__xxx.___xx___xx_xxxx__x____x.DirEntry)
                            _x__xx_xxx__xxxx__xx__(__xx_x_xx_xx_x__xx___x__.SourceId, __xx_x_xx_xx_x__xx___x__.SourceType);
                    }
                    else if (copyResult.__x__xx_x_xxx___xx____xx())
                    {
                        // A copy error is shown to the user with only its first error text; this
                        // branch adds nothing to the returned result.
                        ___xx_xx_xxxxxxxx_x_____._xx_xx_x_xxx_x__x_xx__x(_x_xxxx____xxx_x__x_x__x.GetText(___x___xxxxxx_xx_x_xxxx_("¸w~|h\u000F}ASE4.1-\u0005\u0003+\u0007\u000Eìø", "j2gùËü±ü¸e\u0098"), 0, false), copyResult.Errors[0], new[]
                        {
                            _x_xxxx____xxx_x__x_x__x.GetText(___x___xxxxxx_xx_x_xxxx_("ÅûáèÌÄ\u009F÷ô", "z7bs¾8j£K"), 0, false)
                        });
                    }
                }
                else
                {
                    // Types that cannot be copied fail with a message formatted with the type
                    // value.
                    return _x_xx__xxx_x_x_____xx_x<string>.__xxxx__xx___x__x__x_x_x(new[]
                    {
                        string.Format(___x___xxxxxx_xx_x_xxxx_("ÙùèÄÀÚÞá©»¢¼\u0087\u0083\u009F\u009Co|/bdTN\u0012Bp:", "é\u008Bö$Fä"), __xx_x_xx_xx_x__xx___x__.Type)
                    });
                }
            }

            return _x_xx__xxx_x_x_____xx_x<string>._xx_x_xxxx_____xxx_x(targetPath);
        }
        
        /// <summary>
        /// Unlike the single method, it never prompts: a name clash always reuses the existing file
        /// name. Invalid attachments are skipped, not fatal, and their errors accumulate in one
        /// result returned at the end.
        /// </summary>
        public _x_xx__xxx_x_x_____xx_x<string> _x__x_xxxx__x_x___x__x(List<_xxx____x_xx_xx___x__xxx._xx____xxx_x___x______x> _x__x___xx_x_x__x_xx_xx_, _xxx____x_xx_xx___x__xxx.__xxx_xx__xxxx__xxx_x _xx_xxx_xxx_x___x__x___x, Action<int> _x___x_x___x_x_____x_x)
        {
            var result = new _x_xx__xxx_x_x_____xx_x<string>();

            var ids = new List<Guid>();
            var fileNames = new Dictionary<Guid, string>();
            var locations = new Dictionary<Guid, string>();

            foreach (var attachment in _x__x___xx_x_x__x_xx_xx_)
            {
                var valid = true;
                if (!File.Exists(attachment.Location) && !Directory.Exists(attachment.Location))
                {
                    // A failure result of int is built only to take its Errors list.
                    result.Errors.AddRange(_x_xx__xxx_x_x_____xx_x<int>.__xxxx__xx___x__x__x_x_x(new[]
                    {
                        _x_xxxx____xxx_x__x_x__x.GetText(___x___xxxxxx_xx_x_xxxx_("m]DR6e\u00140\u000C\u0002 \u001A\u0008Ååäöû", "²À¯\u0005&*Í\u0095µ<l"), 0, false)
                    }).Errors);
                    // The loop keeps going after an invalid attachment, so later checks still run
                    // and may add more errors for it.
                    valid = false;
                }

                // The access check applies only in this one mode, whatever the attachment type.
                if (_xx_xxx_xxx_x___x__x___x == _xxx____x_xx_xx___x__xxx.__xxx_xx__xxxx__xxx_x._xx____x_x_xxx_x______x__)
                {
                    var accessKey = __xx_xxxx_xx___x_x_x_xx.________xx____xx_x___x__._x____x_x_xxx_x______x__(attachment);

                    if (_____x_xxx_xxxx________(accessKey, true, false) != _xxx____x_xx_xx___x__xxx._xx_x__x_xxxx_x_x___x_xx.Allow)
                    {
                        result.Errors.AddRange(_x_xx__xxx_x_x_____xx_x<int>.__xxxx__xx___x__x__x_x_x((List<string>) null).Errors);
                        valid = false;
                    }
                }

                var location = attachment.Location;
                if (!__x_xx_xx____x_xx__x_xx_(attachment.Type, location, out var error))
                {
                    result.Errors.Add(error);
                    valid = false;
                }

                var fileName = "";
                if (attachment.Type == _xxx____x_xx_xx___x__xxx.___xx___xx_xxxx__x____x.DirEntry)
                {
                    fileName = Path.GetFileName(location);
                }
                else
                {
                    fileName = new DirectoryInfo(location).Name;
                }
                
                // The lookup's Item is used directly, without checking its errors first.
                var existing = _xxx_x__x_x_xxxx_xx__xx_(attachment.SourceId, attachment.SourceType, false, false).Item.SingleOrDefault(entry => (entry._xx__x_x_xxx__x_x_xx_x_ == _xxx____x_xx_xx___x__xxx.___xx___xx_xxxx__x____x.WorkEffortAttachment || entry._xx__x_x_xxx__x_x_xx_x_ == _xxx____x_xx_xx___x__xxx.___xx___xx_xxxx__x____x.PaymentRequestAttachment)
                                                                                                                                       && entry._x___xxxxxx_xx_xxxx_x___.ToLower() == attachment.Name.ToLower());
                if (existing != null)
                    fileName = Path.GetFileName(_xxxx_x__xxx_xx_x___xx_._xx___x_xx_x_x_xx_xxxx_._xxxxxxxxxxxx____x__xx(existing.___x__x_________x___x_x_));

                // Only attachments that passed every check are copied; Dictionary.Add throws if
                // two attachments share an Id.
                if (valid)
                {
                    ids.Add(((_xxx____x_xx_xx___x__xxx.____xx_x___xx_x__xxxxx_x) attachment).Id);
                    fileNames.Add(((_xxx____x_xx_xx___x__xxx.____xx_x___xx_x__xxxxx_x) attachment).Id, fileName);
                    locations.Add(((_xxx____x_xx_xx___x__xxx.____xx_x___xx_x__xxxxx_x) attachment).Id, location);
                }
            }

            using (_xx_x_xx_x__xxxx_xx_____.__xxxx_xxx__x_xxx__xx_xx(null))
            {
                // One batch copy takes all three collections keyed by Id, and the callback
                // receives progress values as an int.
                var copyResult = __xx_x______x__xx___x_x_._____x_xxxxx_xx__x__xx_x(__xxx____x_xx___x_xx_xx_, ids, fileNames, locations, _xx_xxx_xxx_x___x__x___x, false, _x___x_x___x_x_____x_x);
                if (copyResult.__x__xx_x_xxx___xx____xx())
                {
                    // Only the first copy error is formatted into the result.
                    result.Errors.AddRange(_x_xx__xxx_x_x_____xx_x<int>.__xxxx__xx___x__x__x_x_x(new[]
                    {
                        string.Format(_x_xxxx____xxx_x__x_x__x.GetText(___x___xxxxxx_xx_x_xxxx_("±\u0089qec6JHHLK'*$2: \u001E\u0001\u0015ó", "T\u008C/ä\u0004I"), 0, false), copyResult.Errors[0])
                    }).Errors);
                }
            }

            // The result carries errors only; this method never sets an item on it.
            return result;
        }

        /// <summary>
        /// Returns true with error set to null when the limit of 150 characters holds. DirEntry
        /// paths are measured relative to the parent of the root directory; other types are
        /// measured by file name only.
        /// </summary>
        private bool __x_xx_xx____x_xx__x_xx_(_xxx____x_xx_xx___x__xxx.___xx___xx_xxxx__x____x type, string path, out string error)
        {
            if (type == _xxx____x_xx_xx___x__xxx.___xx___xx_xxxx__x____x.DirEntry)
            {
                //1. check the total length of all subsequent dirs & files; <150
                var maxReported = 10;
                var rootName = new DirectoryInfo(path).Name;
                // Example: for "C:\data\Proj" (12 characters) with root name "Proj" (4), the
                // prefix is 8, so "C:\data\Proj\a.txt" (18) counts as 10, root name included.
                var prefixLength = path.Length - rootName.Length;
                var pending = new List<string>();
                var tooLong = new List<string>();

                pending.Add(path);
                // Taking the first element and adding subdirectories at the end walks the tree
                // breadth-first.
                while (pending.Count > 0)
                {
                    var current = pending.ElementAt(0);
                    pending.Remove(current);

                    // A directory that is already too long is reported, and its contents are not
                    // examined.
                    if (current.Length - prefixLength > 150)
                    {
                        tooLong.Add(current);
                    }
                    else
                    {
                        foreach (var file in Directory.GetFiles(current))
                        {
                            if (file.Length - prefixLength > 150)
                            {
                                tooLong.Add(file);
                                // Breaking out of the file loop still queues the current
                                // subdirectories, and the outer check then stops the walk.
                                if (tooLong.Count > maxReported)
                                    break;
                            }
                        }
                        foreach (var directory in Directory.GetDirectories(current))
                        {
                            pending.Add(directory);
                        }
                    }

                    // With a limit of 10, the walk stops at the 11th long entry, so at most 11 are
                    // listed.
                    if (tooLong.Count > maxReported)
                        break;
                }
                if (tooLong.Count > 0)
                {
                    var list = new StringBuilder();
                    foreach (var entry in tooLong)
                    {
                        // Each entry is shown relative to the prefix, so it starts with the root
                        // directory's name.
                        list.Append(entry.Substring(prefixLength) + ___x___xxxxxx_xx_x_xxxx_("ì", "÷üöú\\f\u0095§"));
                    }
                    var format = ___x___xxxxxx_xx_x_xxxx_("RlWCA\u0014\u0007!#3\u001B\u000B\u0007\u0016\u001CòÉïøùÐïÉÛÚ£©\u0099º\u009A", "");
                    var index = 0;
                    // The localized message is filled with the limit of 150, then followed by a
                    // separator and the list.
                    error = _x_xxxx____xxx_x__x_x__x.GetText(format, index, new[]
                        {
                            150.ToString()
                        }) + ___x___xxxxxx_xx_x_xxxx_("ÒÕ", "\u0016ú[lö") + list.ToString();

                    return false;
                }
            }
            else
            {
                //2. otherwise check the length of the filename; <150
                var fileName = Path.GetFileName(path);

                // For non-directory types, only the final name segment is measured, not the full
                // path.
                if (fileName.Length > 150)
                {
                    var format = ___x___xxxxxx_xx_x_xxxx_("", "Z,?\u009A·£Û§ì");
                    var index = 0;
                    error = _x_xxxx____xxx_x__x_x__x.GetText(format, index, new[]
                        {
                            150.ToString()
                        }) + ___x___xxxxxx_xx_x_xxxx_("ÆÙ", "") + fileName;

                    return false;
                }
            }

            // The out parameter must be assigned on every return, so success sets it to null.
            error = null;
            return true;
        }
    }
}
