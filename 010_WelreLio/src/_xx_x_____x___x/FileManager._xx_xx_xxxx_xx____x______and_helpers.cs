/*
 * Imports notes into the file system and maintains the local note files on disk. The single-item
 * and batch import methods check each note's searchable text, ask the user how to resolve a name
 * clash at the target path, then pass note ids, target paths and searchable text to the import
 * service. After a PdfNote is imported, both methods make a follow-up call with its source id and
 * type. The other members fill a text template, select search hits in the selection, write a
 * header back into existing note files, and look up the newest note path for an entity.
 */
using Newtonsoft.Json.Linq;
using System;
using WelreLio._____x__x__x__xxx_______;
using WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_;
using WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_;
using WelreLio._____x__x__x__xxx_______.___x_____xx_x_x_xxxx___;
using WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
namespace WelreLio._xx_x_____x___x
{
    public partial class _xx_xx_x_xxx_xxxxxxxxxx 
    {
        /// <summary>
        /// Imports one Note or PdfNote to the given path and returns that path, possibly changed,
        /// as the success result. A clash at the path is settled by a three-way prompt to delete,
        /// rename or cancel. Any other entity type gets an error result.
        /// </summary>
        public _____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<string> __x_xxxxx_____x___x_xxx(___x_____xxx__x_x_______ ___xxxxx_xx_xx_x__x__x, string _x__x___x_xx_x_x_xxxx_x_, _xxxx_xx______x_xxxx_x _x_x___xx_x___xxx__x_)
        {
            // The disposable scope covers the whole import, so whatever it returns is disposed on
            // every return path, including early error returns.
            using (__x_x__xx_xx_xx___xxx_.__x__xxx___x__xx_x__x_x_(null))
            {
                if (___xxxxx_xx_xx_x__x__x.Type == _xxxx_x_x__xxx___xx___.Note || ___xxxxx_xx_xx_x__x__x.Type == _xxxx_x_x__xxx___xx___.PdfNote)
                {
                    string searchForText = __x____x__xxx__xx_x__x_.___x_____xxx__xxxxxxx__._xx_x_xxxx_xx____x______(___xxxxx_xx_xx_x__x__x);
                    // The import is refused unless this check on the note's text returns the value
                    // 1.
                    if (_xx_x___xx_x_xxxxxxx_xxx(searchForText, true, true) != ((__x_x_x_x_x_xxxx__x_x)1))
                    {
                        return _____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.ServiceResult<_____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<string>>.__xxxx_xx_xxxxx_xx_x__((List<string>)null);
                    }
                }
                if (System.IO.File.Exists(_x__x___x_xx_x_x_xxxx_x_) || System.IO.Directory.Exists(_x__x___x_xx_x_x_xxxx_x_))
                {
                    string stagingFilename = __xx__x___x__x__x_x____x.GetText(___xxx_xxx____xxxxx____("\u008A¼½\u008F\u0085\u0096ÖFnbpY[CBL|)#27\u000B\n\u0004Y*ìøÿÿ", "\u0001é\u0004ßM¸AÍBbêÕ\u0099¢n"), 0, false);
                    string description1 = __xx__x___x__x__x_x____x.GetText(___xxx_xxx____xxxxx____("ØÊËÝ×Øè\u008B½·\u0087¬\u0088\u009E\u008DrN{uDEYTJk\u00186\"\u0015", ""), new string[] { ___xxxxx_xx_xx_x__x__x.Name });
                    string description2 = __xx__x___x__x__x_x____x.GetText(___xxx_xxx____xxxxx____("", "Zî¥\"\u001Aþ0m("), 0, false);
                    string description3 = __xx__x___x__x__x_x____x.GetText(___xxx_xxx____xxxxx____("\u0094¾¿\u0089\u0083\u0094ÔD`|r[]E@N\u0002'!01\r\u0008\u0006WÓóáå", "ã.\u0012¬©¹(o\u0019Zðð\u009D"), 0, false);
                    string description4 = __xx__x___x__x__x_x____x.GetText(___xxx_xxx____xxxxx____("pR#%?0p#\u0005\u001F\u001FÄðæåéçÄÜß¬®\u00AD¡ò¨\u008F\u0094\u0088Bhz}", ""), 0, false);

                    // The options are offered as description3, description4 and description2, and
                    // the answer is matched back to them by string equality.
                    string overwrite = ___xx___x____x___xx__x__.Ask(stagingFilename, description1, new string[] { description3, description4, description2 });
                    if (overwrite == description2)
                    {
                        // A Note target and a PdfNote target are deleted by different helpers, and
                        // only the PdfNote call passes the extra flag true.
                        if (___xxxxx_xx_xx_x__x__x.Type == _xxxx_x_x__xxx___xx___.Note)
                        {
                            if (!_xxx__xx_xxxxx__xxx_x_._____xxx___xx___x_x__xx(_x__x___x_xx_x_x_xxxx_x_))
                            {
                                // The error message includes the target path so the user can see
                                // which file could not be removed.
                                return _____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.ServiceResult<_____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<string>>.__xxxx_xx_xxxxx_xx_x__(new string[] { ___xxx_xxx____xxxxx____("", "") + _x__x___x_xx_x_x_xxxx_x_ + ___xxx_xxx____xxxxx____("ý", "") });
                            }
                        }
                        else
                        {
                            if (!_xxx__xx_xxxxx__xxx_x_._xx_x_x______x__x__x___(_x__x___x_xx_x_x_xxxx_x_, true))
                            {
                                return _____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.ServiceResult<_____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<string>>.__xxxx_xx_xxxxx_xx_x__(new string[] { ___xxx_xxx____xxxxx____("", "") + _x__x___x_xx_x_x_xxxx_x_ + ___xxx_xxx____xxxxx____("ý", "") });
                            }
                        }
                    }
                    else if (overwrite == description4)
                    {
                        // The requested path is swapped for one derived from it, and the import
                        // goes on to that new path without removing anything.
                        _x__x___x_xx_x_x_xxxx_x_ = _xxx__xx_xxxxx__xxx_x_.__xx___x___xxxx_xxxxx__(_x__x___x_xx_x_x_xxxx_x_);
                    }
                    else
                    {
                        // Any other answer cancels the import as a success result, so no note is
                        // written.
                        return _____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<string>.__xxxxxxx____xx___x____x(___xxx_xxx____xxxxx____("", ""));
                    }
                }
                // The text is worked out after the clash is resolved but before the type check, so
                // it is also computed for types that are then rejected.
                string searchableText = _xx_x_xx___xx____xxxxx.____x_xxxxx_____xx_x_xx_._xx_x_xxxx_xx____x______(___xxxxx_xx_xx_x__x__x);

                if (___xxxxx_xx_xx_x__x__x.Type == _xxxx_x_x__xxx___xx___.Note || ___xxxxx_xx_xx_x__x__x.Type == _xxxx_x_x__xxx___xx___.PdfNote)
                {
                    // The note id, searchable text, final target path and caller's argument all go
                    // to the import service in one call.
                    _x_x___xxxx_xxxx_xx___.__x_xxxx___x_xx___xxxxxx(___x__x_xxxx__x__xxx__x_, ((_x_x___xxxx__xxx__xx__x)___xxxxx_xx_xx_x__x__x).Id, searchableText, _x__x___x_xx_x_x_xxxx_x_, _x_x___xx_x___xxx__x_);
                    if (___xxxxx_xx_xx_x__x__x.Type == _xxxx_x_x__xxx___xx___.PdfNote)
                    {
                        // This step runs only for PdfNote, after its note has been imported, and
                        // uses the entity's source id and source type.
                        ___xx_x____xx__x_x__(___xxxxx_xx_xx_x__x__x.SourceId, ___xxxxx_xx_xx_x__x__x.SourceType);
                    }
                }
                else
                {
                    return _____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.ServiceResult<_____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<string>>.__xxxx_xx_xxxxx_xx_x__(new string[] { string.Format(___xxx_xxx____xxxxx____("", ""), ___xxxxx_xx_xx_x__x__x.Type) });
                }

                // Returns the final path, which differs from the requested one when the user chose
                // the rename option.
                return _____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<string>.__xxxxxxx____xx___x____x(_x__x___x_xx_x_x_xxxx_x_);
            }
        }

        /// <summary>
        /// Batch version of the single import. Each file is first checked and its clash settled one
        /// at a time; the surviving notes are then imported in a single service call that receives
        /// the progress callback.
        /// </summary>
        public _____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<string> ___x_xxx_xx_xx__x__xx_(
            List<___x_____xxx__x_x_______> ____xx__xx_x__x__x_x_xx, string _x__x__x___xxx_x___x___x,
             _xxxx_xx______x_xxxx_x _x__x__x_xxx__xxxx__xx, System.Action<int> _x__xxxxxxxxxxx_x_xx_xx_)
        {
            // Collects per-file messages from the checks below, plus the batch service's error
            // when it fails.
            var result = new _____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<string>();

            // The list and the two dictionaries are keyed by the same note id and are filled
            // together, so they stay in step for the batch call.
            List<Guid> noteIds = new List<Guid>();
            Dictionary<Guid, string> targetPaths = new Dictionary<Guid, string>();
            Dictionary<Guid, string> searchableTexts = new Dictionary<Guid, string>();

            foreach (var file in ____xx__xx_x__x__x_x_xx)
            {
                // The target is the folder joined with the entity name, so two entities with the
                // same name map to the same path.
                string targetPath = Path.Combine(_x__x__x___xxx_x___x___x, file.Name);

                bool canImport = true;
                if (file.Type == _xxxx_x_x__xxx___xx___.Note || file.Type == _xxxx_x_x__xxx___xx___.PdfNote)
                {
                    string searchForText = __x____x__xxx__xx_x__x_.___x_____xxx__xxxxxxx__._xx_x_xxxx_xx____x______(file);
                    if (_xx_x___xx_x_xxxxxxx_xxx(searchForText, true, true) != ((__x_x_x_x_x_xxxx__x_x)1))
                    {
                        result.Errors.Add(___xxx_xxx____xxxxx____("", "") + searchForText);
                        // A file that fails the text check is flagged here but not skipped yet, so
                        // it still reaches the clash prompt below.
                        canImport = false;
                    }
                }

                if (System.IO.File.Exists(targetPath) || System.IO.Directory.Exists(targetPath))
                {
                    string stagingFilename = __xx__x___x__x__x_x____x.GetText(___xxx_xxx____xxxxx____("\u0005!.:2\u0003E4\u0010ìâËíõÐÞò×Ñ\u00A0¡½¸\u0096Ç¤\u009E\u008Ajh", "ãyóï$"), 0, false);
                    string description1 = __xx__x___x__x__x_x____x.GetText(___xxx_xxx____xxxxx____("", "OÉ\u0092·F0ó6Û\u0004\u000C»qå\u0008\u0099¹Ä"), new string[] { file.Name });
                    string description2 = __xx__x___x__x__x_x____x.GetText(___xxx_xxx____xxxxx____("\n<=\u000F\u0005\u0016V9ïáñÞÚÀÃÃýª¢µ¶\u0088\u008B\u009BØ¯`|\u007F{BM", "ÄùFIOób¢0d"), 0, false);
                    string description3 = __xx__x___x__x__x_x____x.GetText(___xxx_xxx____xxxxx____("\u0004./93\u0004D7\u0011\u0013ãÈìòÑÝóØÐ£\u00A0º¹\u0095Æ¼\u009D\u0094u", ""), 0, false);
                    string description4 = __xx__x___x__x__x_x____x.GetText(___xxx_xxx____xxxxx____("²\u0094d`|}\u000FnFZX\u00013;*\u0014$\u0001\u001B\u001Aïãòì±íÈÑË\u0080¦¤¿", "ÁÞØ}æaò"), 0, false);

                    // Same three-option prompt as the single import, shown once for each clashing
                    // file.
                    string overwrite = ___xx___x____x___xx__x__.Ask(stagingFilename, description1, new string[] { description3, description4, description2 });
                    if (overwrite == description2)
                    {
                        bool deleted;
                        if (file.Type == _xxxx_x_x__xxx___xx___.Note)
                        {
                            deleted = _xxx__xx_xxxxx__xxx_x_._____xxx___xx___x_x__xx(targetPath);
                        }
                        else
                        {
                            deleted = _xxx__xx_xxxxx__xxx_x_._xx_x_x______x__x__x___(targetPath, true);
                        }
                        // When deletion fails, the failure is logged with code 1452 and the file
                        // is left out of the batch.
                        if (!deleted)
                        {
                            __x__x_______x_x_xx_x___.__x__x__xx__x_xx_x_xx_x_(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(___xxx_xxx____xxxxx____("\u001360B\u0018S\u0008äøã÷þÁ\u008B×Á©´º¼²\u0084Ê\u0090\u008Ctfm}qFDE\u0018", "<h\"\u00896N\u001C\u0081ÜÂÈ¹Þå") + targetPath + ___xxx_xxx____xxxxx____("A", "ipMH¾i\u008A\u0096o"), new object[] { }), 1452);
                            continue;
                        }
                    }
                    else if (overwrite == description4)
                    {
                        // Renaming keeps the file in the batch under the derived path.
                        targetPath = _xxx__xx_xxxxx__xxx_x_.__xx___x___xxxx_xxxxx__(targetPath);
                    }
                    else
                    {
                        // Cancel skips only this file, and the loop goes on with the rest.
                        continue;
                    }
                }

                if (file.Type != _xxxx_x_x__xxx___xx___.Note && file.Type != _xxxx_x_x__xxx___xx___.PdfNote)
                {
                    // Types other than Note and PdfNote produce an error that includes the type,
                    // and they are never added to the batch.
                    result.Errors.Add(___xxx_xxx____xxxxx____("kGFVR,(s;\u0015\u001C\u000E\u0015\u0015éîüí\u0080Ó×ÅÙùê", "") + string.Format("{0}", file.Type));
                    continue;
                }
                else
                {
                    if (!canImport)
                    {
                        continue;
                    }
                    // Dictionary.Add throws on a repeated key, so two entries with the same note
                    // id in the input would abort the loop here.
                    noteIds.Add(((_x_x___xxxx__xxx__xx__x)file).Id);
                    targetPaths.Add(((_x_x___xxxx__xxx__xx__x)file).Id, targetPath);
                    searchableTexts.Add(((_x_x___xxxx__xxx__xx__x)file).Id, _xx_x_xx___xx____xxxxx.____x_xxxxx_____xx_x_xx_._xx_x_xxxx_xx____x______(file));
                }
            }

            using (__x_x__xx_xx_xx___xxx_.__x__xxx___x__xx_x__x_x_(null))
            {
                // The true argument and the progress callback are passed straight to the service,
                // and the whole batch runs inside one disposable scope.
                var notesRes = _x_x___xxxx_xxxx_xx___.__xx_xx_x_x_x__x_x_xxx_x(___x__x_xxxx__x__xxx__x_, noteIds,
                     targetPaths, searchableTexts, _x__x__x_xxx__xxxx__xx, true, _x__xxxxxxxxxxx_x_xx_xx_);
                if (notesRes._x_xx_x______xxxxx__x___())
                {
                    // Only the first error from the batch result goes into the formatted message.
                    result.Errors.AddRange(_____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.ServiceResult<_____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<string>>.__xxxx_xx_xxxxx_xx_x__(new string[] { string.Format(__xx__x___x__x__x_x____x.GetText(___xxx_xxx____xxxxx____("ß¬®\u0099\u0097¤ø×àÚÚ¡°\u00B7\u00B11>;9-#!~qd\u0016\u0019\u001C\u0015\u0010c", "qäÇò\u0081\u0080î¹Ú\u00ADâóæ\u00854\t\\ZL¯\u00AF\u00B6¿\u008C"), 0, false), notesRes.Errors[0]) }).Errors);
                }

                // This pass goes over the full input list, not just the imported ids, so it makes
                // the follow-up call for every PdfNote entity it contains.
                foreach (var item in ____xx__xx_x__x__x_x_xx)
                {
                    if (item.Type == _xxxx_x_x__xxx___xx___.PdfNote)
                    {
                        ___xx_x____xx__x_x__(item.SourceId, item.SourceType);
                    }
                }

                // The success value is the target folder rather than any single file path.
                return _____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<string>.__xxxxxxx____xx___x____x(_x__x__x___xxx_x___x___x);
            }
        }

        /// <summary>
        /// Replaces every occurrence of the entity type's placeholder constant in the template with
        /// the given value. When the last flag is set, the result is also passed through the helper
        /// before it is returned. The third parameter is not read in this method.
        /// </summary>
        public static string ____xxxxx__x____x__xxxxx(string __x__xx_xx_xxx_____xxx,
            string __x_x_x_____xxxx__x__, bool _xx_____x_x_x____x__xxx_, bool __xx__________x__xxx__xx)
        {
            __x__xx_xx_xxx_____xxx = __x__xx_xx_xxx_____xxx.Replace(___x_____xxx__x_x_______.__xx_xxx___x_xxxx_xx_x_, __x_x_x_____xxxx__x__);
            if (__xx__________x__xxx__xx)
            {
                __x__xx_xx_xxx_____xxx = WelreLio._____x__x__x_xx___x_x_._x_xx__x___xx__xx_xxx_.__xxxx____x_x_x___x__x_(__x__xx_xx_xxx_____xxx);
            }
            return __x__xx_xx_xxx_____xxx;
        }

        /// <summary>
        /// Selects what a search hit points to. A thought is selected by its own id, and a link by
        /// the ids of both thoughts it joins; other entity types are ignored.
        /// </summary>
        public void _x__xxxx_xxx___xx_x_xx__(ISearchableEntity ___xx_x__x_xx_xx__x)
        {
            if (___xx_x__x_xx_xx__x.SearchableEntityType == _xxx_x____x__xx__xxxxx_.Thought)
            {
                Selection.Select(new Guid[] { ___xx_x__x_xx_xx__x.Id }, false, true);
            }
            else if (___xx_x__x_xx_xx__x.SearchableEntityType == _xxx_x____x__xx__xxxxx_.Link)
            {
                ThoughtLink link = _x_x_x_xx_xx_xx_xx__(___xx_x__x_xx_xx__x.Id).Link;
                // Casting to object makes this a plain reference check, skipping any overloaded
                // equality operator on ThoughtLink.
                if ((object)link != null)
                {
                    Selection.Select(new Guid[] { link.ThoughtIdA, link.ThoughtIdB }, false, true);
                }
                else
                {
                    // When the id resolves to no link, the id is logged with code 1510 and the
                    // selection is left unchanged.
                    __x__x_______x_x_xx_x___.__xx_xx_xx_x__xxxx__x(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(___xxx_xxx____xxxxx____("", "^úF\u0011A+2") + string.Format("{0}", ___xx_x__x_xx_xx__x.Id), new object[] { }), 1510);
                }
            }
        }

        /// <summary>
        /// Returns two counts: how many local note paths the query found, and how many files on
        /// disk were given the header. A file is repaired when its first byte differs from the
        /// header's first byte; only that one byte is compared.
        /// </summary>
        public void _x_xxxx__x__xxx__xx_x__x(out int _xxxx_xx_xx__x__xxx__, out int _x__x_xxx_x_____xx______)
        {
            // Both outputs start at zero, so a failed query returns 0 and 0.
            _xxxx_xx_xx__x__xxx__ = 0;
            _x__x_xxx_x_____xx______ = 0;

            var res = __x___xxx__xxxx__x_xx__();
            if (res.IsSuccess())
            {
                // The first count includes paths whose files do not exist and so are never opened.
                _xxxx_xx_xx__x__xxx__ = res.Item.Count;
                foreach (_xxxx__x_x____xx_____ notePath in res.Item)
                {
                    string file = notePath._xxx__x__x_xxx___x_x__xx;
                    if (System.IO.File.Exists(file))
                    {
                        try
                        {
                            int firstByteOfFile = 0;
                            using (var fs = new FileStream(file, FileMode.Open))
                            {
                                // ReadByte returns -1 for an empty file, and -1 never equals a
                                // byte value, so an empty file always gets the header.
                                firstByteOfFile = fs.ReadByte();
                            }
                            if (firstByteOfFile != __x_x_x_xx____x_xxx_[0]) // prepend the header if it is missing
                            {
                                // The original content is read in full before the stream is
                                // reopened, because the header is written at offset 0 over the
                                // start of the file.
                                var fileBytes = System.IO.File.ReadAllBytes(file);
                                using (var fs = new FileStream(file, FileMode.Open))
                                {
                                    // FileMode.Open starts writing at offset 0, and writing the
                                    // header and then the old bytes extends the file. For example,
                                    // a 4-byte header in front of a 100-byte file gives a 104-byte
                                    // file.
                                    fs.Write(__x_x_x_xx____x_xxx_, 0, __x_x_x_xx____x_xxx_.Length);
                                    fs.Write(fileBytes, 0, fileBytes.Length);
                                }

                                _x__x_xxx_x_____xx______++;

                                var fi = new FileInfo(file);
                                // The stored record for this note is updated with the file's new
                                // write time and length, so it matches the rewritten file.
                                _x_x___xxxx_xxxx_xx___._xx_x_______xx___xxx____(___x__x_xxxx__x__xxx__x_, notePath.__x__x_xxxxx__xx_xxxx___, fi.LastWriteTimeUtc, fi.Length);
                            }
                        }
                        catch (Exception ex)
                        {
                            // Errors are logged with code 1543 for each file, so one unreadable
                            // file does not stop the rest from being processed.
                            __x__x_______x_x_xx_x___.__x__x__xx__x_xx_x_xx_x_(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(___xxx_xxx____xxxxx____("", "") + file + ___xxx_xxx____xxxxx____("", "") + ex.Message, new object[] { }), 1543);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Asks the service for all note-type paths under the local location, then converts the raw
        /// result into a typed list result.
        /// </summary>
        public _____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<List<_xxxx__x_x____xx_____>> __x___xxx__xxxx__x_xx__()
        {
            _____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.___xx__x_xx___x__x_xx___ res = _x_x___xxxx_xxxx_xx___._xxx_x_x_x_xx___xxx__x__(___x__x_xxxx__x__xxx__x_, _xxxx_x_x__xxx___xx___.Note, _xxx__xx_xxxxx__xxx_x_.____x____x__xx_____x__(_x___x_xx___xxxx__xx__.Local));
            return _xxx___xxxx__xx__xxxxx__(res);
        }

        /// <summary>
        /// Returns the most recently modified entity among the paths found for the given id and
        /// type, or null when the lookup fails or no path passes the filter.
        /// </summary>
        public ___x_____xxx__x_x_______ _x___xxx____x_x_(Guid _______xxx_x_xxxx__xxxxx, ___x_____xxx__x_x_______.__xxx__xx_xx__x_xxxxxxx_ _xxxx___xx__x__xx_______)
        {
            _____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<List<_xxxx__x_x____xx_____>> res = _x_xxxxx_xx_x_xx__xx_xx_(_______xxx_x_xxxx__xxxxx, _xxxx___xx__x__xx_______, true, false);
            if (res.IsSuccess())
            {
                // Keeps the paths whose flag is true and sorts them newest first by
                // ModificationDateTime. Index 0 is then the latest, so with dates of Monday and
                // Wednesday, the Wednesday one is chosen.
                List<_xxxx__x_x____xx_____> notePathsSorted = res.Item.FindAll((_xxxx__x_x____xx_____ notePath) => { return notePath._xx_x___x___x_xxx____x; }).OrderByDescending((_xxxx__x_x____xx_____ notePath) => { return ((___x__x_x_xxx___xx___x_x)notePath.___xx____xxxx_xx______x).ModificationDateTime; }).ToList();
                if (notePathsSorted.Count > 0)
                {
                    return notePathsSorted[0].___xx____xxxx_xx______x;
                }
            }
            return null;
        }
    }
}
