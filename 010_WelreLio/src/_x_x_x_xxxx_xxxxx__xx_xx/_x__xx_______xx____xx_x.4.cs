/*
 * Copies stored file and folder entries to local disk paths, one at a time or in batches, asking
 * the user how to settle each name clash before the copy itself is handed to a static helper
 * together with a shared instance field. It also rewrites the local files returned by a query on
 * the FILE type and the Secret value so that each one starts with a fixed header, finds the newest
 * flagged local record for an id, and selects the thoughts behind a search hit. Both copy methods
 * run their helper calls inside a disposable scope and finish with a follow-up call for each
 * folder entry.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using WelreLio._x__x__xx_______xxxxx__x;
using WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx;
using WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_;
using WelreLio._x__x__xx_______xxxxx__x.___xxx_x__xx_xx___x_x_;
using WelreLio._x__x_xx___x___xxx__xxx_;
using WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___;

namespace WelreLio._x_x_x_xxxx_xxxxx__xx_xx
{
    public partial class _x__xx_______xx____xx_x
    {
        /// <summary>
        /// Every literal text in this class goes through here, forwarding the text and its key
        /// unchanged to EncodedStringTable.Decode.
        /// </summary>
        private static string _xx__xxxx_x_xxx_x_x_(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);

        /// <summary>
        /// Copies one entry to destinationPath and returns a success result that carries the path
        /// really used, which may differ from the argument after the keep-both choice. A skip is
        /// reported as a success carrying an empty string, and each problem is reported as a
        /// failure result.
        /// </summary>
        public _xxx_x__x_x__x_xx_______<string> _xx__xx_____xx_x__x___x_(__x__xx_x__xx__xx__xx___ source, string destinationPath,
            __x___xx__xx_____x__xxxx localSyncMap)
        {
            // The scope returned by this call with null is disposed on every return below,
            // including the early failure and skip returns.
            using (_xx_x_xx__x_xxx__x__xxx_.__xxxx____xxx__xx_x__x_(null))
            {
                if ((source.Type == _xxx__xx_x____x___xx_xxx.FILE) || (source.Type == _xxx__xx_x____x___xx_xxx.FOLDER))
                {
                    var folderPath = _x_x_xx_x_xx____________.___x___x______xx_x_x.___x_x_x__xxxxxx__x__xxx(source);
                    // Only an OK status lets the copy go ahead. Any other status returns a failure
                    // built from a null list before the destination is even looked at.
                    var exists     = ________xx__xx__xxxx__x(folderPath, true, true);
                    if (exists != __xx__xxxxxxxxxxxxx_____.OK)
                    {
                        return
                            __x__x_x_x___x__xx_x_xx_<_xxx_x__x_x__x_xx_______<string>>.__xx__x___x_xx_xxxx_x__(
                                (List<string>)null);
                    }
                }

                // A clash counts whether the existing entry is a file or a directory, whatever the
                // source type is.
                if (File.Exists(destinationPath) || Directory.Exists(destinationPath))
                {
                    var localTitle     = Translator.GetText(_xx__xxxx_x_xxx_x_x_("þ¨©£¹ºÊ\u00AD\u009B\u0095dMw\u007FnPh]W&+'6(M>\u0018\u000C\u0013ã", "ýh;\u0019ÔP¦GNß"), 0, false);
                    var localMessage   = Translator.GetText(_xx__xxxx_x_xxx_x_x_("´\u009E\u009Fjbs5d@\\R{=% .\"\u0007\u0001\u0010\u0011íèæ·ôÂÖÁ", "¿]«(ß"), new[] {source.Name});
                    var localReplace   = Translator.GetText(_xx__xxxx_x_xxx_x_x_("sW$ <=O.\u0006\u001A\u0018ÁóûêÔäÁÛÚ¯£²¬ñ´\u0088\u0084\u0097bit", ""), 0, false);
                    var localSkip      = Translator.GetText(_xx__xxxx_x_xxx_x_x_("£\u0087\u0094\u0090kl<_IKKpD*9%\u001B0\u0008\u000B\u0018\u0012áý¾ÄêÊÜ", "\u0013%ÔÚð{ôðZ'ß('"), 0, false);
                    var localKeepBoth  = Translator.GetText(_xx__xxxx_x_xxx_x_x_("", ""), 0, false);
                    // The dialog returns the label the user picked, so the branches below compare
                    // it by string value against these same translated labels. The checks run in
                    // order, replace first, then keep both, and an answer that matches neither
                    // falls through to the final else.
                    var localAction    = __xx__x___xxx___xxxxx___.____xx_xxx_x___x_xx_xx__(localTitle, localMessage, new[] {localSkip, localKeepBoth, localReplace});
                    if (localAction == localReplace)
                    {
                        bool deleted;
                        // The source type, not the kind of entry found on disk, decides whether
                        // the file delete or the directory delete (called with true) is used.
                        if (source.Type == _xxx__xx_x____x___xx_xxx.FILE)
                        {
                            deleted = ___xxx_x_xxxxx_xx_x___xx._x_x___x__xxx__x_xxxx_x_(destinationPath);
                        }
                        else
                        {
                            deleted = ___xxx_x_xxxxx_xx_x___xx.____xx_xxxx_xx_x___x_xx(destinationPath, true);
                        }

                        // If the delete fails, the copy is abandoned and the failure message
                        // includes the destination path.
                        if (!deleted)
                        {
                            return
                                __x__x_x_x___x__xx_x_xx_<_xxx_x__x_x__x_xx_______<string>>.__xx__x___x_xx_xxxx_x__(
                                    new[]
                                    {
                                        _xx__xxxx_x_xxx_x_x_("\u008B®¸ú\u0090Ë\u0080\u009Cqdnux\u0004NJP3.=!5\r\rQ\u0019\u000Bòì÷óÏÌÞÃ\u009E", "î\u0002~Y>u$±©´") + destinationPath +
                                        _xx__xxxx_x_xxx_x_x_("e", "(kZ]ºM®MhÇ¸\u008D")
                                    });
                        }
                    }
                    else if (localAction == localKeepBoth)
                    {
                        // From here on, the path returned by this helper replaces the clashing
                        // one. It is the path the copy writes to and the one reported on success.
                        destinationPath = ___xxx_x_xxxxx_xx_x___xx.__xxx__x__xxxx____x____(destinationPath);
                    }
                    else
                    {
                        return _xxx_x__x_x__x_xx_______<string>.___xx__x___x_x_xx__x__x_("");
                    }
                }

                // This name is computed for every type but is only used by the FILE/FOLDER branch.
                var folderName = _xxx___x__x___xxxxxxxx_x.___x_x___xxx______xx__.___x_x_x__xxxxxx__x__xxx(source);
                if ((source.Type == _xxx__xx_x____x___xx_xxx.FILE) || (source.Type == _xxx__xx_x____x___xx_xxx.FOLDER))
                {
                    // The copy goes through the static helper together with the shared field, the
                    // source id, the computed name and the sync map.
                    ___x_____xxx__x_x______._x_xx_xx_x______x__x_x__(_x_xx______xx_x_x_xxxx_, source.Id, folderName,
                        destinationPath, localSyncMap);
                    if (source.Type == _xxx__xx_x____x___xx_xxx.FOLDER)
                    {
                        // The follow-up for folders runs only after the copy call has returned.
                        ___x__x_xx_xx__xx__xxxx(source.SourceId, source.SourceType);
                    }
                }
                else
                {
                    // Unsupported types are rejected here, after the existence check and any
                    // prompt have already run. The error text is formatted from the type value.
                    return
                        __x__x_x_x___x__xx_x_xx_<_xxx_x__x_x__x_xx_______<string>>.__xx__x___x_xx_xxxx_x__(
                            new[]
                            {
                                string.Format(
                                    _xx__xxxx_x_xxx_x_x_("\u0005=,\0\u0004\u0006\u0012]åÿæøÃÏÃÐÒ·ê¥¡¯\u0083Í\u008FË~", "JË\u007F¶Qi\u0092È"),
                                    source.Type)
                            });
                }

                return _xxx_x__x_x__x_xx_______<string>.___xx__x___x_x_xx__x__x_(destinationPath);
            }
        }


        /// <summary>
        /// Batch version of the single copy. Each item is checked and its clash resolved on its
        /// own, then all accepted items are copied in one helper call, and callback is passed
        /// straight through to that call.
        /// </summary>
        public _xxx_x__x_x__x_xx_______<string> _xxx_xxxx_x_xxx_x____(List<__x__xx_x__xx__xx__xx___> sourceItems, string destinationPath,
            __x___xx__xx_____x__xxxx localSyncMap, Action<int> callback)
        {
            // Ids and the two dictionaries are filled together, keyed by the same item Id. Ids
            // keeps the order of sourceItems.
            var         results    = new _xxx_x__x_x__x_xx_______<string>();
            var         Ids        = new List<Guid>();
            Dictionary<Guid, string> localSourceNames = new Dictionary<Guid, string>();
            Dictionary<Guid, string> localSourceIds   = new Dictionary<Guid, string>();

            foreach (__x__xx_x__xx__xx__xx___ sourceFile in sourceItems)
            {
                // Each item lands directly under destinationPath, under its own Name.
                var      destFilePath  = Path.Combine(destinationPath, sourceFile.Name);
                var      canSync       = true;

                if (sourceFile.Type == _xxx__xx_x____x___xx_xxx.FILE || sourceFile.Type == _xxx__xx_x____x___xx_xxx.FOLDER)
                {
                    var sourceFolderPath = _x_x_xx_x_xx____________.___x___x______xx_x_x.___x_x_x__xxxxxx__x__xxx(sourceFile);

                    // A failed check records an error and clears canSync. The item still goes
                    // through the clash prompt below, but it is never queued.
                    if (________xx__xx__xxxx__x(sourceFolderPath, true, true) != __xx__xxxxxxxxxxxxx_____.OK)
                    {
                        results.Errors.Add(_xx__xxxx_x_xxx_x_x_("\u0005Vîë¥± ë¢¼Î)T-@FÕù6¥ø6",
                                "\u0093C£.iv_ã^K\u0019§T")
                                                                +
                                            sourceFolderPath);
                        canSync = false;
                    }
                }

                if (File.Exists(destFilePath) || Directory.Exists(destFilePath))
                {
                    var destTitle       = Translator.GetText(_xx__xxxx_x_xxx_x_x_("êÜÝ¯¥¶ö\u0099\u008F\u0081\u0091¾{cbl\\ICRW+*$y\n\u000C\u0018\u001F\u001F",
                        "Æbï\u0095YC\u0097"), 0, false);
                    var destMessage     = Translator.GetText(_xx__xxxx_x_xxx_x_x_("", ""), new[] {sourceFile.Name});
                    var destReplaceExt  = Translator.GetText(_xx__xxxx_x_xxx_x_x_("À©²£³ £æôòÌñÛ¿ÞÏÕâÜðàã", "yrc\u008B"), 0, false);
                    var destCancelExt   = Translator.GetText(_xx__xxxx_x_xxx_x_x_("ôÞß©£´ô§\u0081\u0083\u0093¸}e`nbGAPQ-(&w3\u000C\u0007\u0005", "\u001BÉ\u0083÷\u009Fï"), 0, false);
                    var destCopyExt     = Translator.GetText(_xx__xxxx_x_xxx_x_x_(";ïìøôÅ\u0087öÞÒ\u00A0\u0089«³\u0092\u009C¬\u0099\u0093c`zyU\u0006dSX4\t=-\u0008", "\u0083¼bÜ!»Ù"), 0, false);
                    // The buttons are listed as cancel, copy and replace. Any answer other than
                    // replace or copy skips the item without recording an error.
                    var destAction      = __xx__x___xxx___xxxxx___.____xx_xxx_x___x_xx_xx__(destTitle, destMessage, new[] {destCancelExt, destCopyExt, destReplaceExt});

                    if (destAction == destReplaceExt)
                    {
                        bool deleted;
                        if (sourceFile.Type == _xxx__xx_x____x___xx_xxx.FILE)
                        {
                            deleted = ___xxx_x_xxxxx_xx_x___xx._x_x___x__xxx__x_xxxx_x_(destFilePath);
                        }
                        else
                        {
                            deleted = ___xxx_x_xxxxx_xx_x___xx.____xx_xxxx_xx_x___x_xx(destFilePath, true);
                        }

                        // When the delete fails, the item is logged and skipped with continue, so
                        // nothing is queued for it.
                        if (!deleted)
                        {
                            _x_xx_xxx_xx___xx_x_xx._xx_x___xx_xxxx_xx_x__x(
                                ___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(
                                    _xx__xxxx_x_xxx_x_x_(">ååµí\u0080ÕËÅÐ¢©´øº\u009E\u0084\u0087\u008Fjdv8~RYUX*$59*E", "c$}x\u0010¢}ð\u00991") + destFilePath +
                                    _xx__xxxx_x_xxx_x_x_("\u0080", "\u0083%§^\u008DÃsß")));
                            continue;
                        }
                    }
                    else if (destAction == destCopyExt)
                    {
                        // The renamed path is what gets stored in localSourceNames for this Id.
                        destFilePath = ___xxx_x_xxxxx_xx_x___xx.__xxx__x__xxxx____x____(destFilePath);
                    }
                    else
                    {
                        continue;
                    }
                }

                // Unsupported types only add an error. They never reach the queue, whatever
                // canSync says.
                if (sourceFile.Type != _xxx__xx_x____x___xx_xxx.FILE && sourceFile.Type != _xxx__xx_x____x___xx_xxx.FOLDER)
                {
                    results.Errors.Add(_xx__xxxx_x_xxx_x_x_("ïÃÂÚ®\u00A0´÷¿\u0091\u0098\u0092\u0099jduyj\u0005XJJ$ro", "Ø§ÐU") + $"{sourceFile.Type}");
                }
                else if (canSync)
                {
                    Ids.Add(sourceFile.Id);
                    // Dictionary.Add throws if the same Id appears twice in sourceItems, which
                    // ends the whole batch before anything is copied.
                    localSourceNames.Add(sourceFile.Id, destFilePath);
                    localSourceIds.Add(sourceFile.Id, _xxx___x__x___xxxxxxxx_x.___x_x___xxx______xx__.___x_x_x__xxxxxx__x__xxx(sourceFile));
                }
            }

            using (_xx_x_xx__x_xxx__x__xxx_.__xxxx____xxx__xx_x__x_(null))
            {
                // The helper runs once even if nothing was queued, in which case it gets empty
                // collections.
                var localCopyOperation = ___x_____xxx__x_x______.___x_xx__x_x_xxxxxxx_x_x(_x_xx______xx_x_x_xxxx_, Ids, localSourceNames, localSourceIds, localSyncMap, true, callback);
                // When this check on the copy result returns true, only its first error is
                // formatted into the translated message and added to results.
                if (localCopyOperation.__xx_xx_xx__x___x_____x_())
                {
                    results.Errors.AddRange(
                        __x__x_x_x___x__xx_x_xx_<_xxx_x__x_x__x_xx_______<string>>.__xx__x___x_xx_xxxx_x__(
                            new[]
                            {
                                string.Format(
                                    Translator.GetText(
                                        _xx__xxxx_x_xxx_x_x_("\u0091©\u0090\u0086\u0082Ù«hhlkGJDRZ\0>!5\u0013", ""), 0, false),
                                    localCopyOperation.Errors[0])
                            }).Errors);
                }

                // The folder follow-up runs for every FOLDER item in the input, including items
                // that were skipped or rejected above.
                foreach (var sourceFile in sourceItems)
                {
                    if (sourceFile.Type == _xxx__xx_x____x___xx_xxx.FOLDER)
                    {
                        ___x__x_xx_xx__xx__xxxx(sourceFile.SourceId, sourceFile.SourceType);
                    }
                }

                // The success value is the destination folder that was passed in, not the per-item
                // paths.
                return _xxx_x__x_x__x_xx_______<string>.___xx__x___x_x_xx__x__x_(destinationPath);
            }
        }
        
        /// <summary>
        /// Swaps the placeholder constant in pathName for userPath, then optionally converts
        /// separators. For example, a path that starts with the placeholder comes back starting
        /// with userPath.
        /// </summary>
        public static string ___xx_xx__x__x__x_x___x(string pathName, string userPath, bool isRoot, bool toUnixSeparator)
        {
            // Every occurrence of the placeholder is replaced, not just a leading one.
            pathName = pathName.Replace(__x__xx_x__xx__xx__xx___.__x__xx_x_x_x_x____xxx_x, userPath);
            if (toUnixSeparator)
            {
                pathName = _xxx__xx_x__xxxxx__x_x__._xxx_x_x_x______x__xxx_x(pathName);
            }

            return pathName;
        }
        
        /// <summary>
        /// Hands the thought ids behind a search hit to the static call with false and true. Entity
        /// types other than Thought and Link are ignored.
        /// </summary>
        public void _x_______xx_xx__xx_xxxx_(ISearchableEntity searchableEntity)
        {
            if (searchableEntity.SearchableEntityType == _x___x_xx_x_xxxxx_x_xx__.Thought)
            {
                __x_x_xxx___xx___x_xxxx_._xxx_xxx_xx___x__xxx__xx(new[] {searchableEntity.Id}, false, true);
            }
            else if (searchableEntity.SearchableEntityType == _x___x_xx_x_xxxxx_x_xx__.Link)
            {
                // For a link, both of its end thoughts are passed together.
                var link = _xxx_xxx___x_x___x__x__x(searchableEntity.Id).Link;
                if (link != null)
                {
                    __x_x_xxx___xx___x_xxxx_._xxx_xxx_xx___x__xxx__xx(new[] {link.ThoughtIdA, link.ThoughtIdB}, false, true);
                }
                else
                {
                    // A link id that yields no link is only logged with its id, and nothing is
                    // selected.
                    _x_xx_xxx_xx___xx_x_xx.__x__xx__xx___xxxx_xxxx(
                        ___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(
                            _xx__xxxx_x_xxx_x_x_("<ãåëûà§¯î-ì", "æÃ¦\u008Fiü\u001Eá(Q") +
                            $"{searchableEntity.Id}"));
                }
            }
        }

        /// <summary>
        /// Makes sure each queried local file starts with the header array. iCount is the number of
        /// entries returned, and cryptedFileCount is the number of files that were rewritten. Both
        /// stay 0 when the query check fails.
        /// </summary>
        public void ___x__xx_x___x__x_x__xx_(out int iCount, out int cryptedFileCount)
        {
            iCount = 0;
            cryptedFileCount = 0;

            var localKeysResult = ___xxxxxx__xxx_x___x_xx_();

            if (localKeysResult._x_x___xxxxx__xxxx___x__())
            {
                iCount = localKeysResult.Item.Count;
                
                foreach (var localKeys in localKeysResult.Item)
                {
                    var localFullPath = localKeys.__xx__xxx__x_______xx__;

                    // Entries whose file is missing are skipped silently and are still counted in
                    // iCount.
                    if (File.Exists(localFullPath))
                    {
                        try
                        {
                            int b;
                            using (var stream = new FileStream(localFullPath, FileMode.Open))
                            {
                                // ReadByte returns -1 on an empty file. Since -1 never equals a
                                // byte value, empty files also get the header.
                                b = stream.ReadByte();
                            }
                            
                            // Only the first byte is compared, so a file whose first byte already
                            // matches is left as it is.
                            if (b != ___x__xx_xxx__xx____xx[0])
                            {
                                byte[] encryptBytes = File.ReadAllBytes(localFullPath);                                
                                // Writing from position 0 the header followed by the whole
                                // original content overwrites every old byte, because the new data
                                // is longer than the file was.
                                using (var stream = new FileStream(localFullPath, FileMode.Open))
                                {
                                    stream.Write(___x__xx_xxx__xx____xx, 0, ___x__xx_xxx__xx____xx.Length);
                                    stream.Write(encryptBytes, 0, encryptBytes.Length);
                                }

                                cryptedFileCount++;

                                var localFileInfo = new FileInfo(localFullPath);
                                // The new write time and length are recorded for the entry after
                                // the rewrite, so stored metadata matches the file that now has
                                // the header.
                                ___x_____xxx__x_x______.__x__xx__x_x____xxxx_x__(_x_xx______xx_x_x_xxxx_, localKeys._xxxx_____x__x__x__x___, localFileInfo.LastWriteTimeUtc, localFileInfo.Length);
                            }
                        }
                        catch (Exception e)
                        {
                            // A failure on one file is logged with its path and the exception
                            // message, and the loop moves on to the next file.
                            _x_xx_xxx_xx___xx_x_xx._xx_x___xx_xxxx_xx_x__x(
                                ___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(
                                    _xx__xxxx_x_xxx_x_x_("^¬Ò¼Ñ¶Ò³ÐïûÄý", "î6ÏÐ¸È÷") + localFullPath +
                                    _xx__xxxx_x_xxx_x_x_("I\u0014\u0002\u001B¥øüº", "\u001D^ç\u0006?¬®Ó0\\") + e.Message));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Queries FILE-type entries with a value derived from Secret through the shared field,
        /// then passes the raw result to a converter to get the typed list.
        /// </summary>
        public _xxx_x__x_x__x_xx_______<List<___xx_x___x_x_xx_xx_x_x>> ___xxxxxx__xxx_x___x_xx_()
        {
            var dbResult =
                ___x_____xxx__x_x______._xxxx_x_xx_xxxxxxxx_(_x_xx______xx_x_x_xxxx_, _xxx__xx_x____x___xx_xxx.FILE,
                    ___xxx_x_xxxxx_xx_x___xx.__x__xxx_xxxxxx___xx_x_(_x_xx_xxx___x__x_xx_x__x.Secret));

            return ____x__x__xxx_______xx(dbResult);
        }
        
        /// <summary>
        /// Returns the newest flagged entry for the file, or null when the lookup's check fails or
        /// no entry is flagged.
        /// </summary>
        public __x__xx_x__xx__xx__xx___ _xxx__x__xx_xxxx_xx__xx_(Guid brainId, __x__xx_x__xx__xx__xx___._x_x______x_x_xxxxxxxx__ localFileId)
        {
            var result = __x_x_____xxxxx_x__xx_x(brainId, localFileId, true, false);
            
            if(result._x_x___xxxxx__xxxx___x__()) 
            {
                // Entries are filtered by their boolean flag and sorted newest first by
                // ModificationDateTime. On equal times the sort is stable, so the earlier entry in
                // the lookup result wins.
                var data = result.Item.FindAll((entry) => entry.__xxx__x_xx__xxx_x_x_xx_)
                    .OrderByDescending((entry) => entry.__x___x____xxx_x__x_x_.ModificationDateTime).ToList();

                if (data.Count > 0)
                {
                    return data[0].__x___x____xxx_x__x_x_;
                }
            }
            
            return null;
        }

    }
}
