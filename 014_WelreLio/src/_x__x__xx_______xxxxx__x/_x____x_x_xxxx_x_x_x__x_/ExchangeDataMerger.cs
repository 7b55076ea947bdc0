/*
 * Merges entity data for one context by pairing records from a base file and an incoming file per
 * entity type, then appending the chosen incoming records to files in an output directory. Merge
 * resolves the three directories and appends a JSON object holding the context's BrainId. It then
 * runs MergeEntities for a fixed list of entity types. Each run reads the ids changed locally
 * since the new sync point, walks both files together by Id through EntityFilePair, and asks
 * ShouldWrite whether to keep each incoming record. For each attachment record that is written,
 * the matching file is moved or copied from the incoming location to the output location.
 */
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using WelreLio._x__x__xx_______xxxxx__x;
using WelreLio._x__x__xx_______xxxxx__x.__x_x__x__x_x_x__xx_x_x_;
using WelreLio._x__x__xx_______xxxxx__x.___xxx_x__xx_xx___x_x_;

namespace WelreLio._x__x__xx_______xxxxx__x._x____x_x_xxxx_x_x_x__x_
{
    public class ExchangeDataMerger

    {
        public static readonly TimeSpan MergeTimeout = TimeSpan.FromMinutes(2.0);

        private readonly ____x_xx_x_x_x___x___xx _directoryProvider;

        private readonly IBrainDataConnectionManager _dataConnectionManager;

        private readonly IDataExchangeLogger _logger;

        private readonly _xxxxx_x_x_x___x__xx__xx _ignoredIdsProvider;

        private readonly IBrainFilePathResolverFactory _filePathResolverFactory;

        public ExchangeDataMerger(
          ____x_xx_x_x_x___x___xx directoryProvider,
          IBrainFilePathResolverFactory filePathResolverFactory,
          IBrainDataConnectionManager dataConnectionManager,
          _xxxxx_x_x_x___x__xx__xx ignoredIdsProvider,
          IDataExchangeLoggerProvider loggerProvider)
        {
            _directoryProvider = directoryProvider;
            _filePathResolverFactory = filePathResolverFactory;
            _ignoredIdsProvider = ignoredIdsProvider;
            _dataConnectionManager = dataConnectionManager;
            // The logger is fetched once from the provider, under a name produced by DecodeString,
            // and is shared by every Merge call made on this instance.
            _logger = loggerProvider._xxxxx_xx_x_x_xxxxxx___(DecodeString("úÝÙ\u0081¸°±±È®\u009B\u0089f$UykGhLX*(>0;K?\n\u0014âÅêäúÁÙ", "\u000C{WÏ¦2{\""));
        }

        public void Merge(___xxx_____x_xxxx__x_x__ context)
        {
            _logger._xxxxx__xxxxx_x_x_x___x(_x_x_____x_xx_xx___x_x_._xxx__x_x___x_xx_x_xxx.Info, context, DecodeString("÷ßÓË´®\u00A0²ü®\u008F\u0083\u009Fe", "%uÙ0ô\u0013¾7\u008B\u008CÒoUS"), 33);
            // All three directories come from the same context property, so base, incoming and
            // output always belong to the same exchange; MergeEntities resolves them again per
            // entity type the same way.
            string baseDirectory = _directoryProvider.__xx_x_x_xx____xx_x___xx(context._xxxx____xxx_x_xxx__x_xx);
            string incomingDirectory = _directoryProvider.___xxx__xx__xx_x___xx(context._xxxx____xxx_x_xxx__x_xx);
            string outputDirectory = _directoryProvider._xxx_xxx__xx___x_x_x_(context._xxxx____xxx_x_xxx__x_xx);
            // The output directory must exist before the marker file below and the per-type output
            // files are opened for appending.
            Directory.CreateDirectory(outputDirectory);
            // The StreamWriter is opened with append set to true, so repeated merges into the same
            // output directory add further JSON objects after the existing content rather than
            // replacing it.
            using (StreamWriter writer = new StreamWriter(System.IO.Path.Combine(outputDirectory, ____xxx__xx_xx_x_xxx_x_x.__xxx__xxxxxx__x__x__x_), true))
            {
                string str = Newtonsoft.Json.JsonConvert.SerializeObject(new
                ____xxx_xxxxxx_xx_xxx()
                {
                    BrainId = context._x__xxxx____x__x__x__x__
                });
                writer.Write(str);
            }
            // Two resolvers are built, one per directory, so the same attachment record maps to a
            // source path under the incoming directory and a target path under the output
            // directory.
            ___x______xx_x_xx_______ incomingResolver = _filePathResolverFactory.___x__x__x____xxxx_x_xxx(incomingDirectory);
            ___x______xx_x_xx_______ outputResolver = _filePathResolverFactory.___x__x__x____xxxx_x_xxx(outputDirectory);
            // The ignored ids are passed only to the first entity type's merge; every other type
            // gets an empty set from the overloads, so ShouldWrite's ignored-id checks can only
            // match for that first type.
            HashSet<Guid> ignoredIds = _ignoredIdsProvider.___x_xx_xx___x_x__xxxxxx(context);
            this.MergeEntities<_x_x_____x_xx_xx___x_x_._x_x_____x_x___xxx_x___>(context, ____xxx__xx_xx_x_xxx_x_x.__x____x_xx_x___xxx_x_x, ignoredIds);
            this.MergeEntities<_x_x_____x_xx_xx___x_x_.__xx_____x_xx___x___xx_>(context, ____xxx__xx_xx_x_xxx_x_x.___xxx_____xxx___x_x_xxx);
            this.MergeEntities<_x_x_____x_xx_xx___x_x_.___x________xxxxx__xx>(context, ____xxx__xx_xx_x_xxx_x_x._xx_xx_x_x___x_xx_xxxxx);
            // The callback runs only after an attachment record has been written to the output, so
            // files are moved or copied just for records that ShouldWrite accepted.
            this.MergeEntities<_x_x_____x_xx_xx___x_x_.__x__xx_x__xx__xx__xx___>(context, ____xxx__xx_xx_x_xxx_x_x.__xx__xxxx_xx_x_xxxx_, attachment =>
                {
                    // Attachments of the three listed types still have their records written, but
                    // no file is moved or copied for them.
                    if (attachment.Type != _x_x_____x_xx_xx___x_x_._xxx__xx_x____x___xx_xxx._xxx_xx__xxxx_____xx_xx_ && attachment.Type != _x_x_____x_xx_xx___x_x_._xxx__xx_x____x___xx_xxx._xxx___xx_x__xxxx___x_ && attachment.Type != _x_x_____x_xx_xx___x_x_._xxx__xx_x____x___xx_xxx._xx_x______xxx_xx_xxx__)
                    {
                        try
                        {
                            // The combined path is discarded; the call matters only for whether it
                            // raises an ArgumentException, which is logged as an error, after
                            // which the attachment is still processed.
                            System.IO.Path.Combine(new string[1] { attachment.Location });
                        }
                        catch (ArgumentException ex)
                        {
                            _logger._xxxxx__xxxxx_x_x_x___x(_x_x_____x_xx_xx___x_x_._xxx__x_x___x_xx_x_xxx.Error, context, DecodeString("!\u0015\t\0\u0011æäåÝçÅÈÄÏ«¦¾íþ", "") + ex.Message + DecodeString("\u008EåÝ·¢ëø", "=Q2íd") + attachment.Location, 67);
                        }
                        string sourcePath = incomingResolver.___x_x_x__xxxxxx__x__xxx(attachment);
                        string targetPath = outputResolver.___x_x_x__xxxxxx__x__xxx(attachment);
                        if (!File.Exists(sourcePath))
                        {
                            _logger._xxxxx__xxxxx_x_x_x___x(_x_x_____x_xx_xx___x_x_._xxx__x_x___x_xx_x_xxx.Error, context, DecodeString("\u0095º\u0094\u008A\u0091\u009F#kel~EEY^,=p17\t\tS\u001EîíüøºÐ\u008B×Á©´ºûü\u00A0\u008B\u009F\u0096os.vsSS\u0011LPf!;8\u0003\u0005^W;ýüöùÕÍË\u0096Î«¾\u00A0º\u0085Ç\u009E\u0094\u0088l12", ";2òx\u0096K\u0085") + sourcePath, 74);
                            // This return leaves only the callback for the current attachment, so
                            // the remaining attachments and the later entity types are still
                            // merged.
                            return;
                        }
                        // The target's parent directory is created first because the resolved
                        // target path may sit in a subdirectory that does not yet exist in the
                        // output.
                        Directory.CreateDirectory(System.IO.Path.GetDirectoryName(targetPath));
                        // Only a source reported as Ready is moved; otherwise it is copied,
                        // leaving the incoming file in place.
                        if (_x_x_xxxxxx__xx_x__x_xx.__xx__x_x__x___x__x_xx__(sourcePath) == _x_x_____x_xx_xx___x_x_.__xx__xxxxxxxxxxxxx_____.Ready)
                        {
                            try
                            {
                                // If the move fails for any reason the file is copied instead, so
                                // the target is still produced, and the source remains in the
                                // incoming directory.
                                File.Move(sourcePath, targetPath);
                            }
                            catch (Exception)
                            {
                                File.Copy(sourcePath, targetPath);
                            }
                        }
                        else
                        {
                            File.Copy(sourcePath, targetPath);
                        }
                    }
                });
            this.MergeEntities<_x_x_____x_xx_xx___x_x_._____x_xxx_x_xxxx_x_x__x>(context, ____xxx__xx_xx_x_xxx_x_x.___xx__x__x_xxx_x_x_x_);
            this.MergeEntities<_x_x_____x_xx_xx___x_x_.__x_x_xx__x_x__xxx_xx_>(context, ____xxx__xx_xx_x_xxx_x_x.___xx___x___x__x____xx_);
            this.MergeEntities<_x_x_____x_xx_xx___x_x_.__xx_x_x__xx__x_x_xx_x__>(context, ____xxx__xx_xx_x_xxx_x_x._x_x_x__x__x_xxxx__x__);
            this.MergeEntities<_x_x_____x_xx_xx___x_x_.___xx_x_x___xxx__xx_xx>(context, ____xxx__xx_xx_x_xxx_x_x.__x__x__x__x____x__xxxx_);
            this.MergeEntities<_x_x_____x_xx_xx___x_x_.____xxxx_x_x___xx_x__xx>(context, ____xxx__xx_xx_x_xxx_x_x.__x__x_x_x_x__xx_xxx___);
            this.MergeEntities<_x_x_____x_xx_xx___x_x_.___x__xx___xx_x_x__xxxx>(context, ____xxx__xx_xx_x_xxx_x_x._x_x____xxx_x__x____x___);
            this.MergeEntities<_x_x_____x_xx_xx___x_x_.___xx_x_xx____x________x>(context, ____xxx__xx_xx_x_xxx_x_x._xx__xxxx_x__xx_xx___xx_);
            // When this static flag is false, the same helper is called with true on both the base
            // and the incoming directory, after every entity type has been merged.
            if (!____xxx__xx_xx_x_xxx_x_x._x__x_xx_x__x_xx____)
            {
                ___xxx_x_xxxxx_xx_x___xx.____xx_xxxx_xx_x___x_xx(baseDirectory, true);
                ___xxx_x_xxxxx_xx_x___xx.____xx_xxxx_xx_x___x_xx(incomingDirectory, true);
            }
        }

        /// <summary>
        /// Convenience overload that supplies an empty ignored-id set and a callback that does
        /// nothing.
        /// </summary>
        private void MergeEntities<T>(___xxx_____x_xxxx__x_x__ context, string fileName) where T : _x_x_____x_xx_xx___x_x_.__xx_x_____x_xx___x__x_, new()
        {
            this.MergeEntities<T>(context, fileName, new HashSet<Guid>(),
                (T item) =>
                {
                }
            );
        }

        /// <summary>
        /// Overload that keeps the caller's ignored ids but supplies a callback that does nothing.
        /// </summary>
        private void MergeEntities<T>(___xxx_____x_xxxx__x_x__ context, string fileName, HashSet<Guid> ignoredIds) where T : _x_x_____x_xx_xx___x_x_.__xx_x_____x_xx___x__x_, new()
        {
            this.MergeEntities<T>(context, fileName, ignoredIds,
                (T item) =>
                {
                }
            );
        }

        /// <summary>
        /// Overload that keeps the caller's callback but supplies an empty ignored-id set.
        /// </summary>
        private void MergeEntities<T>(___xxx_____x_xxxx__x_x__ context, string fileName, Action<T> onWritten) where T : _x_x_____x_xx_xx___x_x_.__xx_x_____x_xx___x__x_, new()
        {
            this.MergeEntities<T>(context, fileName, new HashSet<Guid>(), onWritten);
        }

        /// <summary>
        /// Merges one entity type: the base and incoming files with the given name are read in Id
        /// order, and each incoming record that ShouldWrite accepts is appended to the output file
        /// of the same name, then handed to onWritten.
        /// </summary>
        private void MergeEntities<T>(___xxx_____x_xxxx__x_x__ context, string fileName, HashSet<Guid> ignoredIds, Action<T> onWritten) where T : _x_x_____x_xx_xx___x_x_.__xx_x_____x_xx___x__x_, new()
        {
            HashSet<Guid> locallyChangedIds;
            // The connection is opened and disposed only around reading the locally changed ids,
            // so it is closed before any file is read or written.
            using (__x__x_____x_x_xx_xx_x__ connection = _dataConnectionManager._x__xx_xx_x_xxxx_xx___x_(context._xx__xxxx___xx_x_x___xx))
            {
                // The ids are those changed locally since the context's new sync point;
                // ShouldWrite uses them to keep local edits from being overwritten by incoming
                // records that have no base counterpart.
                locallyChangedIds = connection._x_x_x__xxxxx_xxxxxx__x_<T>(context.___xx___xxx_x___xx_x_xx.NewSyncPointDateTime);
            }
            string basePath = System.IO.Path.Combine(_directoryProvider.__xx_x_x_xx____xx_x___xx(context._xxxx____xxx_x_xxx__x_xx), fileName);
            string incomingPath = System.IO.Path.Combine(_directoryProvider.___xxx__xx__xx_x___xx(context._xxxx____xxx_x_xxx__x_xx), fileName);
            string outputPath = System.IO.Path.Combine(_directoryProvider._xxx_xxx__xx___x_x_x_(context._xxxx____xxx_x_xxx__x_xx), fileName);
            // The output file is opened in append mode, so merging the same type twice into one
            // output directory adds records after the earlier ones.
            using (StreamWriter writer = new StreamWriter(outputPath, true))
            {
                using (EntityFilePair<T> filePair = EntityFilePair<T>.Open(basePath, incomingPath))
                {
                    filePair.Process(delegate(T baseItem, T incomingItem)
                    {
                        // The pair callback receives null for the side that has no record with
                        // that Id, and ShouldWrite decides from which side is present.
                        if (this.ShouldWrite(context, baseItem, incomingItem, locallyChangedIds, ignoredIds))
                        {
                            _x_xxxx_____x_xxx_x__x_x._x__xx___x____xx_xxxx__x(incomingItem, writer);
                            // onWritten runs after the serializer has written the record, so a
                            // failure inside it leaves that record already in the output.
                            onWritten(incomingItem);
                        }
                    });
                }
            }
        }

        /// <summary>
        /// Returns true when the incoming record should reach the output. When both sides are
        /// present, a record written here is either newer or un-forgotten. When only incoming is
        /// present, it is kept unless ignored or changed locally. When incoming is absent, nothing
        /// is written.
        /// </summary>
        private bool ShouldWrite<T>(___xxx_____x_xxxx__x_x__ context, T baseItem, T incomingItem, HashSet<Guid> locallyChangedIds, HashSet<Guid> ignoredIds) where T : _x_x_____x_xx_xx___x_x_.__xx_x_____x_xx___x__x_
        {
            if (baseItem != null && incomingItem != null)
            {
                // Only this entity type is checked against the ignored ids; for it, an ignored id
                // is dropped even when a base record exists.
                if (typeof(T) == typeof(_x_x_____x_xx_xx___x_x_._x_x_____x_x___xxx_x___))
                {
                    _x_x_____x_xx_xx___x_x_._x_x_____x_x___xxx_x___ typedItem = incomingItem as _x_x_____x_xx_xx___x_x_._x_x_____x_x___xxx_x___;
                    if (ignoredIds.Contains(typedItem.Id))
                    {
                        _logger._xxxxx__xxxxx_x_x_x___x(_x_x_____x_xx_xx___x_x_._xxx__x_x___x_xx_x_xxx.Info, context, DecodeString("}*\"56\u0008\u000B\u001BL]", "") + string.Format("{0}", typedItem.Type) + DecodeString("3", "$ê/ÔÖo\u0091ìi") + string.Format("{0}", typedItem.Id) + DecodeString("", "h\u000CÙÄÑ"), 163);
                        return false;
                    }
                }
                if (typeof(T) == typeof(_x_x_____x_xx_xx___x_x_.__xx_____x_xx___x___xx_))
                {
                    _x_x_____x_xx_xx___x_x_.__xx_____x_xx___x___xx_ baseEntry = baseItem as _x_x_____x_xx_xx___x_x_.__xx_____x_xx___x___xx_;
                    _x_x_____x_xx_xx___x_x_.__xx_____x_xx___x___xx_ incomingEntry = incomingItem as _x_x_____x_xx_xx___x_x_.__xx_____x_xx___x___xx_;
                    // For this entity type, an incoming record that sets ForgottenDateTime while
                    // the base record has none is never written, whatever the modification times
                    // are.
                    if (incomingEntry.ForgottenDateTime.HasValue && !baseEntry.ForgottenDateTime.HasValue)
                    {
                        _logger._xxxxx__xxxxx_x_x_x___x(_x_x_____x_xx_xx___x_x_._xxx__x_x___x_xx_x_xxx.Info, context, DecodeString(".\u001B\u0015äåùôê\u009F\u008CçÒ®½¨¾©Ä", "âéí²\u0086\u00AD*²") + string.Format("{0}", incomingEntry.Id) + DecodeString("", "9\u00A0²Ú\u0092\u0012@îóz"), 175);
                        return false;
                    }
                    // When the incoming record has no ForgottenDateTime but the base record has
                    // one, the incoming record is written at once, before and regardless of the
                    // timestamp comparison below.
                    if (!incomingEntry.ForgottenDateTime.HasValue && baseEntry.ForgottenDateTime.HasValue)
                    {
                        _logger._xxxxx__xxxxx_x_x_x___x(_x_x_____x_xx_xx___x_x_._xxx__x_x___x_xx_x_xxx.Info, context, DecodeString("ÿ¬¤·´¶\u0085\u0099ÎÛWb~mxNY\u0014", "") + string.Format("{0}", incomingEntry.Id) + DecodeString("Ï\u0081\u009Cv,~uEAI_X k <\r\u0008\u001A\u0010\u0010úªðöû\u0086ËÛÉ¥¦¤£»\u008BÌ\u009F\u0095ah|{g\u000B\u000Ca_,';3}\u0007\u0003\u0013\u0017çâ®âõÏÆ\u0091×É£¿£©\u008B\u009D\u0095×\u0092inuw\u0002JXVP\")}", "4ÇQ¢\u0001Ä&]}\u0010bå<m\u0087P\u0091"), 180);
                        return true;
                    }
                }
                // The incoming record must be strictly newer. For example, with a base time of
                // 10:00 and an incoming time of 10:00, the record is skipped; with an incoming
                // time of 10:01, it is written.
                if (incomingItem.ModificationDateTime <= baseItem.ModificationDateTime)
                {
                    _logger._xxxxx__xxxxx_x_x_x___x(_x_x_____x_xx_xx___x_x_._xxx__x_x___x_xx_x_xxx.Info, context, DecodeString("èÝ×¦«§¶¨ÙÊ", ",>\u000E3¦\u0095") + typeof(T).Name + DecodeString("\u0019", "¼e5áAkÎ\u0092") + string.Format("{0}", incomingItem.Id) + DecodeString("", "p²\t!ø &\u001AÍd>") + string.Format("{0}", baseItem.ModificationDateTime) + DecodeString("B\u0008\u001E\u0013^÷éþõÕÍÃÏ\u009D¥¿ò", "") + string.Format("{0}", incomingItem.ModificationDateTime) + DecodeString("!6OAF]M%g-==\r\r\u0014X\u0008ïáø»ÀÌ\u0090ÅÛ¯©°®\u0084\u008CÁ", "EKÌ±\u008Cþ§\u0015:"), 192);
                    return false;
                }
                _logger._xxxxx__xxxxx_x_x_x___x(_x_x_____x_xx_xx___x_x_._xxx__x_x___x_xx_x_xxx.Info, context, DecodeString("", "çÑªö\u008D\u009Esúc") + typeof(T).Name + DecodeString("ì", "wxµ'¥\u000Bâ\u000C\u007F") + string.Format("{0}", incomingItem.Id) + DecodeString("¿ÑÌÇ\u009B¯¦´¾¸\u008C\u0089\u0097ÚnfsvrIU\u0013[5h", "Ê\t\u0017´Q\r`ê\u008AÔ") + string.Format("{0}", baseItem.ModificationDateTime) + DecodeString("\u001B#'4w,\0\u0001\u001C\u000Eääö¶üÐ\u008B", "0iû¥'\u0087") + string.Format("{0}", incomingItem.ModificationDateTime) + DecodeString("¹¾÷ÉÞÕµ\u00ADïµµ\u0085\u0085\u0095\u009C!\u007Ffzq\u0004DD\\20<<(\u0006J\u001D\u0017\u001Cçá´øÊÈÞÐÛë", "ÇÊG½jå;õK\u0015\u008D"), 187);
                return true;
            }
            // Reached when at least one side is null. Only an incoming record with no base
            // counterpart can be written from here.
            if (incomingItem != null)
            {
                if (typeof(T) == typeof(_x_x_____x_xx_xx___x_x_._x_x_____x_x___xxx_x___))
                {
                    _x_x_____x_xx_xx___x_x_._x_x_____x_x___xxx_x___ typedItem = incomingItem as _x_x_____x_xx_xx___x_x_._x_x_____x_x___xxx_x___;
                    if (ignoredIds.Contains(typedItem.Id))
                    {
                        _logger._xxxxx__xxxxx_x_x_x___x(_x_x_____x_xx_xx___x_x_._xxx__x_x___x_xx_x_xxx.Info, context, DecodeString("O|tGDFUI~k", "µaöýkê") + string.Format("{0}", typedItem.Type) + DecodeString("½", "") + string.Format("{0}", typedItem.Id) + DecodeString("Üsja9MHJ\\Z*/5x3\t\u000E\u0015\u0017îð°öðÁ\u008C×ß\u00AD\u00AD»³¹Ä\u0099\u0097\u0094n|jzd\n\u000B`\\-(:0|\0\u0002\u0010\u0016\u0018ã\u00ADãòÎÅ\u0090ÕÛå¾¶°\u0084\u008B\u009B\u0093\u0099+", "\rä8Ò"), 206);
                        return false;
                    }
                }
                // A new incoming record is dropped if the same Id was changed locally since the
                // new sync point, so the local change takes precedence over it.
                if (locallyChangedIds.Contains(incomingItem.Id))
                {
                    _logger._xxxxx__xxxxx_x_x_x___x(_x_x_____x_xx_xx___x_x_._xxx__x_x___x_xx_x_xxx.Info, context, DecodeString("ò×Ñ\u00A0¡½¸\u0096ÓÐ", "CYâ24n") + typeof(T).Name + DecodeString("ö", "") + string.Format("{0}", incomingItem.Id) + DecodeString("", "?·&)Æõ|¥ß¡K0\u000E") + string.Format("{0}", incomingItem.ModificationDateTime) + DecodeString("]X\u001Dóù´ìÃÚ\u0090ÚÑ¡¥µ³\u0084\u008CÏ\u009A\u0092fm\u007FvX\u0008\\_S'.r*\u0019\t\rU\u000F÷ëãìúÂ\u0083\u0094é§¤¿£»Å\u008F\u009B\u009Blnu7iL@_\u001A#-o$8\u000E\u000E\u0011\råã\u00A0", "«Èû\u0001½w"), 213);
                    return false;
                }
                return true;
            }
            // Only the base record exists: the output receives nothing for that Id.
            return false;
        }

        /// <summary>
        /// Each character is XORed with a mask that grows by 7 per position, modulo 255, starting
        /// from the sum of the key's first four characters. For example, with a seed of 100, the
        /// character at index 2 is XORed with (100 + 14) % 255 = 114. Applying the same key twice
        /// restores the input.
        /// </summary>
        private static string DecodeString(string encoded, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }

        /// <summary>
        /// Walks two files of TEntity records in step, like a merge join. This relies on both files
        /// being sorted ascending by Id under the same comparison the Step method uses, and on each
        /// line holding one JSON object.
        /// </summary>
        private class EntityFilePair<TEntity> : IDisposable where TEntity : _x_x_____x_xx_xx___x_x_.__xxx____x__xxx_xxx____x
        {
            private EntityLineReader _baseReader;

            private EntityLineReader _incomingReader;

            /// <summary>
            /// Both readers are opened at once. EntityLineReader.Open returns null for a path whose
            /// file does not exist.
            /// </summary>
            public static EntityFilePair<TEntity> Open(string basePath, string incomingPath)
            {
                return new EntityFilePair<TEntity>(EntityLineReader.Open(basePath), EntityLineReader.Open(incomingPath));
            }

            private EntityFilePair(EntityLineReader baseReader, EntityLineReader incomingReader)
            {
                _baseReader = baseReader;
                _incomingReader = incomingReader;
            }

            /// <summary>
            /// Both readers are primed with their first record before stepping; Step returns false
            /// once either side has been fully drained, which ends the loop.
            /// </summary>
            public void Process(Action<TEntity, TEntity> action)
            {
                _baseReader.ReadNext();
                _incomingReader.ReadNext();
                while (Step(action))
                {
                }
            }

            /// <summary>
            /// Each call makes progress on at least one reader. For example, with base Ids [1, 3]
            /// and incoming Ids [2, 3], the action sees (1, null), then (null, 2), then (3, 3), and
            /// then both readers are exhausted.
            /// </summary>
            private bool Step(Action<TEntity, TEntity> action)
            {
                // Incoming has run out, so every remaining base record is reported without a
                // partner, and processing stops.
                if (_baseReader.Current != null && _incomingReader.Current == null)
                {
                    do
                    {
                        action(_baseReader.Current, default(TEntity));
                        _baseReader.ReadNext();
                    }
                    while (_baseReader.Current != null);
                    return false;
                }
                // Base has run out, so every remaining incoming record is reported without a
                // partner, and processing stops.
                if (_baseReader.Current == null && _incomingReader.Current != null)
                {
                    do
                    {
                        action(default(TEntity), _incomingReader.Current);
                        _incomingReader.ReadNext();
                    }
                    while (_incomingReader.Current != null);
                    return false;
                }
                if (_baseReader.Current != null && _incomingReader.Current != null)
                {
                    int num = _baseReader.Current.Id.CompareTo(_incomingReader.Current.Id);
                    // Equal Ids are reported as a pair, and both readers advance together.
                    if (num == 0)
                    {
                        action(_baseReader.Current, _incomingReader.Current);
                        _baseReader.ReadNext();
                        _incomingReader.ReadNext();
                    }
                    else if (num < 0)
                    {
                        // Base is behind, so base records are reported alone until base reaches or
                        // passes the incoming Id, or runs out. Returning true lets the next Step
                        // re-evaluate both readers.
                        while (num < 0)
                        {
                            action(_baseReader.Current, default(TEntity));
                            _baseReader.ReadNext();
                            if (_baseReader.Current == null)
                            {
                                break;
                            }
                            num = _baseReader.Current.Id.CompareTo(_incomingReader.Current.Id);
                        }
                    }
                    else if (num > 0)
                    {
                        // Incoming is behind, so incoming records are reported alone until
                        // incoming reaches or passes the base Id, or runs out.
                        while (num > 0)
                        {
                            action(default(TEntity), _incomingReader.Current);
                            _incomingReader.ReadNext();
                            if (_incomingReader.Current == null)
                            {
                                break;
                            }
                            num = _baseReader.Current.Id.CompareTo(_incomingReader.Current.Id);
                        }
                    }
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Disposes both readers in turn, which closes both underlying StreamReaders.
            /// </summary>
            public void Dispose()
            {
                _baseReader.Dispose();
                _incomingReader.Dispose();
            }

            /// <summary>
            /// Reads one JSON-encoded TEntity per line and exposes the most recently read record as
            /// Current.
            /// </summary>
            private class EntityLineReader : IDisposable
            {
                private readonly StreamReader _reader;

                /// <summary>
                /// Current is null before the first ReadNext call and again after the end of the
                /// stream, which is how the pair detects that a side is exhausted.
                /// </summary>
                public TEntity Current { get; private set; }

                public static EntityLineReader Open(string path)
                {
                    if (System.IO.File.Exists(path))
                    {
                        return new EntityLineReader(new StreamReader(path));
                    }
                    return null;
                }

                public TEntity ReadNext()
                {
                    string text = _reader.ReadLine();
                    // A null line means the end of the stream, so Current becomes null rather than
                    // holding the last record.
                    Current = ((text == null) ? null : Newtonsoft.Json.JsonConvert.DeserializeObject<TEntity>(text));
                    return Current;
                }

                private EntityLineReader(StreamReader reader)
                {
                    _reader = reader;
                }

                public void Dispose()
                {
                    _reader.Dispose();
                }
            }
        }
    }
}
