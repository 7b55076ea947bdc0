/*
 * Merges local and remote copies of per-type data files into a local temp directory, keeping one
 * JSON object per line. The public entry method first writes an exchange info record, then runs
 * MergeFile once per type in a fixed order. Each MergeFile loads a set of sync-point ids from the
 * repository and walks the local and remote files side by side by Id through PairedReader.
 * ShouldWrite decides for each pair whether the remote record is appended to the temp file. For
 * attachments, a callback then moves or copies each written attachment's file from the remote
 * location to the temp location.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_;
using WelreLio._____x__x__x__xxx_______.___x_____xx_x_x_xxxx___;
using WelreLio._____x__x__x__xxx_______._x__xxx_x_x_____x___xx_;

namespace WelreLio._____x__x__x__xxx_______._x_xx__x_x_x_xx_______x_ {
  public class ___xxxxx_xxxxxx {
    public static readonly TimeSpan __xxx_x_xx_x_xxxx_x__x_x = TimeSpan.FromMinutes(2.0);

    private readonly _x_____x_xx___xxx__x____ pathProvider;
    private readonly IBrainFilePathResolverFactory filePathResolverFactory;
    private readonly IBrainDataConnectionManager dataConnectionManager;
    private readonly ___xxx_x__xx___x_x excludedIdProvider;
    private readonly IDataExchangeLogger logger;

    public ___xxxxx_xxxxxx(
      _x_____x_xx___xxx__x____ pathProvider,
      IBrainFilePathResolverFactory filePathResolverFactory,
      IBrainDataConnectionManager dataConnectionManager,
      ___xxx_x__xx___x_x excludedIdProvider,
      IDataExchangeLoggerProvider loggerProvider) {
      this.pathProvider = pathProvider;
      this.filePathResolverFactory = filePathResolverFactory;
      this.dataConnectionManager = dataConnectionManager;
      this.excludedIdProvider = excludedIdProvider;
      // The logger name is stored scrambled and recovered by Unscramble when the object is built.
      logger = loggerProvider._xx___xxxxxxxxx_xx_xx___x(Unscramble("ÀóÇëÂÖ×«â\u0090µ\u0093\u008DÁ²\u009CqmVbB@NXZ!e\u0001 \u000E\u0004#\u0010\u000Eäïã", "¼\u0087Yö£ \u0085ð"));
    }

    /// <summary>
    /// Every directory comes from pathProvider keyed by the same context value, so all MergeFile
    /// calls read from and write to one local, remote and temp triple.
    /// </summary>
    public void __xx___xx_xx_x_xx___xxx(SyncContext context) {
      logger._x____xx_xxx__x_x__x_x_(_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx__xxxx_x__xx___x_xxx_.Info, context, Unscramble("\u00133/'(\n\u0004\u0016X2ãÿóþ", "å&Äo\u00871ÎE-<Î"), 33);
      string locLocalPath = pathProvider._x_xxxx____x____x__xx_xx(context._xx_xx___xx___x___x_____);
      string locRemotePath = pathProvider.__xx____xxxxxxxx__xx__xx(context._xx_xx___xx___x___x_____);
      string locLocalTempPath = pathProvider.___xxxxxx_x_x___x_xxxxx(context._xx_xx___xx___x___x_____);
      // The temp directory must exist before any StreamWriter here or in MergeFile opens a file
      // inside it.
      Directory.CreateDirectory(locLocalTempPath);
      // The writer appends, so a second run against the same temp directory adds another JSON
      // record after the first.
      using (var writer = new StreamWriter(Path.Combine(locLocalTempPath, ____xx_xxx____x__xxxxx__.__xx__xxx_x_xxx__x_x___x), true))
      {
        string str = JsonConvert.SerializeObject((object) new WelreLio.Synchronization.DataExchange.BrainExchangeInfo()
        {
          BrainId = context._x_x___xxxxxx_x__xx_
        });
        writer.Write(str);
      }

      var remoteFilePathResolver =
        filePathResolverFactory.___xx_x_xx__x_x_xx_x___(locRemotePath);
      var localTempFilePathResolver =
        filePathResolverFactory.___xx_x_xx__x_x_xx_x___(locLocalTempPath);
      // Only the first merged type receives these ids; the other calls get an empty set through
      // the shorter overloads.
      var excludedIds = excludedIdProvider._xxx_xxxxxx_xxx__xx____(context);

      MergeFile<____x_xx_xx_x____x______>(context,
        ____xx_xxx____x__xxxxx__.__x_xxx___x__xx_xxx_xx__, excludedIds);
      MergeFile<_xx_xxxx_x___x__x_x_xx__>(context,
        ____xx_xxx____x__xxxxx__._x_x_x_x_x_x____xxxx);
      MergeFile<ThoughtLink>(context,
        ____xx_xxx____x__xxxxx__._xxx__xxx__xx_________x_);
      // The callback runs only for attachments whose records were written, so a file is
      // transferred only when its record went into the temp file.
      MergeFile<___x_____xxx__x_x_______>(context,
        ____xx_xxx____x__xxxxx__.__x____x__xxxx___x_xxxx_, attachment =>
        {
          // Attachments of these three types have their record merged but no file transferred.
          if (attachment.Type != _xxxx_x_x__xxx___xx___.__xxx_xxxx_xxxx__xxxxxx &&
              attachment.Type != _xxxx_x_x__xxx___xx___.___x__xx___xx_xxx_xxx__x &&
              attachment.Type != _xxxx_x_x__xxx___xx___.___x__xxxx___x__x__xxx_)
          {
            string sourceFilePath, targetFilePath;
            try
            {
              Path.Combine(attachment.Location);
            }
            catch (ArgumentException ex)
            {
              logger._x____xx_xxx__x_x__x_x_(_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx__xxxx_x__xx___x_xxx_.Error, context, Unscramble("", "") + ex.Message + Unscramble("\u001B\u0012($?dE", "´\u008ET£+Ä\u001AÛ") +
                                                          attachment.Location);
            }

            sourceFilePath =
              remoteFilePathResolver._xx_x_xxxx_xx____x______(attachment);
            targetFilePath =
              localTempFilePathResolver._xx_x_xxxx_xx____x______(attachment);

            if (!File.Exists(sourceFilePath))
            {
              logger._x____xx_xxx__x_x__x_x_(_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx__xxxx_x__xx___x_xxx_.Error, context, Unscramble(":\u001B÷ëöþ\u0081ÉÛÂÜ§£¿¼\u008E\u0093Î\u0093\u0095hn2}OB][\u001B7j4 6\u0015\u0019Z[ÁèþùñÑ\u008CÐÕ±±ï¢²Ä\u0087\u009D\u009A`d!6X\\[WZ4\"*u/\u000C\u001F\u0003\u001B\u001A¦ýõïÊ\u0093\u0090", "\u0014*\u0081·") + sourceFilePath);
              // This return leaves only the lambda, so the merge goes on with the next attachment
              // record.
              return;
            }

            // Creates the target's parent directory first, because File.Move and File.Copy need it
            // to exist.
            Directory.CreateDirectory(Path.GetDirectoryName(targetFilePath));

            // When the check reports Ready the file is moved, falling back to a copy if the move
            // throws; in every other state it is copied and the source stays.
            if (_x_x_x_______x____x__xx.____x_x_xx___x_xxxx_xx_x(sourceFilePath) == __x_x_x_x_x_xxxx__x_x.Ready)
              try
              {
                File.Move(sourceFilePath, targetFilePath);
              }
              catch (Exception)
              {
                File.Copy(sourceFilePath, targetFilePath);
              }
            else
              File.Copy(sourceFilePath, targetFilePath);
          }
        });

      MergeFile<_x___x_xx_xx___xxx__xx_>(context, ____xx_xxx____x__xxxxx__._x__x____xx_x__xxxx_xxxx);
      MergeFile<__x_x_x_x____x_x_____>(context, ____xx_xxx____x__xxxxx__._xxxx__x_xx__xx_xx____x_);
      MergeFile<___x_xx___xxxx__x_x_x_>(context, ____xx_xxx____x__xxxxx__._x__x____x__x_xxxx___xx);
      MergeFile<___x___xxxx_x_xxx_xx____>(context, ____xx_xxx____x__xxxxx__._x_xx__xxx__xx_x__xx__x);
      MergeFile<_x______xx_____x_x___x_x>(context, ____xx_xxx____x__xxxxx__.__xxx___xx_xxxxxx__x___x);
      MergeFile<_x_xx_x_xx_xx_x_x__xxxx_>(context, ____xx_xxx____x__xxxxx__._x_x_xxx_x__xxx_xxx_x_xx);
      MergeFile<___xx_xxxxxxxxxx___x>(context, ____xx_xxx____x__xxxxx__.__xxxx__x_x_x_xxx_______);

      if (!____xx_xxx____x__xxxxx__.__xxxx_x_x_xx_x_xx___xx)
      {
        _xxx__xx_xxxxx__xxx_x_._xx_x_x______x__x__x___(locLocalPath, true);
        _xxx__xx_xxxxx__xxx_x_._xx_x_x______x__x__x___(locRemotePath, true);
      }
    }

    /// <summary>
    /// This overload and the next two fill in an empty excluded set and a callback that does
    /// nothing, then call the full MergeFile.
    /// </summary>
    private void MergeFile<T>(SyncContext context, string fileName)
      where T : ___x__x_x_xxx___xx___x_x, new() {
      MergeFile<T>(context, fileName, new HashSet<Guid>(), (_) => { });
    }

    private void MergeFile<T>(SyncContext context,
      string fileName, HashSet<Guid> excludedIds) where T : ___x__x_x_xxx___xx___x_x, new() {
      MergeFile<T>(context, fileName, excludedIds, (_) => { });
    }

    private void MergeFile<T>(SyncContext context,
      string fileName, Action<T> onWritten) where T : ___x__x_x_xxx___xx___x_x, new() {
      MergeFile<T>(context, fileName, new HashSet<Guid>(),
        onWritten);
    }

    /// <summary>
    /// The temp file for fileName is appended to, holding only remote records that ShouldWrite
    /// accepts, in Id order.
    /// </summary>
    private void MergeFile<T>(SyncContext context, string fileName,
      HashSet<Guid> excludedIds, Action<T> onWritten) where T : ___x__x_x_xxx___xx___x_x, new() {
      HashSet<Guid> locSyncPoint;
      // The repository is disposed before any file is opened; the sync-point ids are loaded once
      // and used for every record of this file.
      using (var repository =
        dataConnectionManager
          ._xxxxxx____xxx__x_xx_xxx(context.____xx_x_x_x___x_xx_xx))
      {
        locSyncPoint =
          repository._x_xx______x___xxxxx_xxx<T>(context._xxxxx____xxxx_xxxx_x_x
            .NewSyncPointDateTime);
      }

      string pLocLocalFilePath = Path.Combine(
        pathProvider._x_xxxx____x____x__xx_xx(context._xx_xx___xx___x___x_____),
        fileName);
      string pLocRemoteFilePath = Path.Combine(
        pathProvider.__xx____xxxxxxxx__xx__xx(context._xx_xx___xx___x___x_____),
        fileName);
      string pLocLocalTempFilePath = Path.Combine(
        pathProvider.___xxxxxx_x_x___x_xxxxx(context._xx_xx___xx___x___x_____),
        fileName);

      using (var writer = new StreamWriter(pLocLocalTempFilePath, true))
      {
        using (var reader =
          PairedReader<T>.Open(pLocLocalFilePath, pLocRemoteFilePath))
        {
          // The local file is passed as the first reader, so firstItem is the local record and
          // secondItem the remote one.
          reader.ForEachPair((firstItem, secondItem) =>
          {
            if (ShouldWrite(context, firstItem, secondItem,
              locSyncPoint,
              excludedIds))
            {
              // Only the remote record is ever written; a record present only locally is never
              // copied into the temp file.
              _x_x__xx_xx_xxxxxxx_x_xx.________x__xx__x__xxxxxx((object) secondItem, writer);

              onWritten(secondItem);
            }
          });
        }
      }
    }

    /// <summary>
    /// Decides for each pair whether the remote record (secondItem) is written; a null on either
    /// side means that Id exists in only one file.
    /// </summary>
    private bool ShouldWrite<T>(SyncContext context, T firstItem,
      T secondItem, HashSet<Guid> syncPointIds, HashSet<Guid> excludedIds)
      where T : ___x__x_x_xxx___xx___x_x {
      if (firstItem != null && secondItem != null)
      {
        // The exclusion check comes before the timestamp test, so an excluded record is skipped
        // even when the remote copy is newer.
        if (typeof(T) == typeof(____x_xx_xx_x____x______))
        {
          var d = (object) secondItem as ____x_xx_xx_x____x______;
          if (excludedIds.Contains(d.Id))
          {
            logger._x____xx_xxx__x_x__x_x_(_xx__xxxx_x__xx___x_xxx_.Info, context,
              Unscramble("PuONC_^0qr", "½FÙ5áÇ¯ÞrÂlM\u0091Aë") + $"{d.Type}" + Unscramble("É", "") +
              $"{d.Id}" + Unscramble("", "K3\u0012üêfÝ"));
            return false;
          }
        }
        else if (typeof(T) == typeof(_xx_xxxx_x___x__x_x_xx__))
        {
          var x = (object) firstItem as _xx_xxxx_x___x__x_x_xx__;
          var z = (object) secondItem as _xx_xxxx_x___x__x_x_xx__;

          // A remote record that has a ForgottenDateTime while the local one has none is skipped,
          // whatever the timestamps.
          if (z.ForgottenDateTime.HasValue && !x.ForgottenDateTime.HasValue)
          {
            logger._x____xx_xxx__x_x__x_x_(_xx__xxxx_x__xx___x_xxx_.Info, context,
              Unscramble("Rwq@A]X6sp\u00036\n\u0019\u0014\u0012õ¨", "\u0090:\u009C©") + $"{z.Id}" + Unscramble("\u008DÃÚ±é½¸º\u008C\u008A\u009A\u009Ff)|x}D@_Ca)!2}\u0002\u0004\0\u001Eïóúðò\u0083ØÔÕÐ²¨¸¢ÌÉ¢\u0092\u0093iyq;AAQYY l$3\r\u0004O\u0014\u0018¤ù÷óÅÄÚÐØí", "i¹Î»%®<¤ã¡Ò"));
            return false;
          }

          // A local record with a ForgottenDateTime and a remote one without it is written without
          // comparing modification times.
          if (!z.ForgottenDateTime.HasValue && x.ForgottenDateTime.HasValue)
          {
            logger._x____xx_xxx__x_x__x_x_(_xx__xxxx_x__xx___x_xxx_.Info, context,
              Unscramble("5\u0012êíþðÃÓ\u0094\u0095è«¥¤¿·\u0092Í", "") + $"{z.Id}" + Unscramble("\u0011O^5m94\u0006\0\u0016\u001E\u001Bá¬áÿÌÇÛÓÑ½ë³·\u0084Ç\u0088\u009A\u008EcdfmEI\u000EYS +=4&HM&\u001Eïæäò¾ÆÄÒÔ¦\u00ADï¡´\u0088\u0087Ò\u0096wm}aoM_W\u0019,(-40C\t\u0019\u0019\u0011áèº", ":¯.\u0019\u0084 ÀÕÙ\"½"));
            return true;
          }
        }

        // The comparison is strict: a local record at 10:00 with a remote one at 10:05 is written,
        // while equal times at 10:00 are not.
        if (secondItem.ModificationDateTime > firstItem.ModificationDateTime)
        {
          logger._x____xx_xxx__x_x__x_x_(_xx__xxxx_x__xx___x_xxx_.Info, context,
            Unscramble("", "Lnö\u0011â\r") + typeof(T).Name + Unscramble("\u0095", "\"Ñe\\è9\u009DÖ1¨") +
            $"{secondItem.Id}" + Unscramble("1o~U\rYT& 6>;\u0001L\u001F\u0015âéãúä\u0084ÊÆ\u0099", "") +
            $"{firstItem.ModificationDateTime}" + Unscramble("{\u0003\u0007\u0014W\u000CàáüîÄÄÖ\u0096Ü°ë", "\u0088xñhwfÙ?M") +
            $"{secondItem.ModificationDateTime}" + Unscramble("", "\u0093åB\tEOL3JNÔô"));
          return true;
        }

        logger._x____xx_xxx__x_x__x_x_(_xx__xxxx_x__xx___x_xxx_.Info, context,
          Unscramble("ëÀØÛ¨¢±\u00ADÚÇ", "¿¥Wë=") + typeof(T).Name + Unscramble("ö", "S\u008FV\u009Dú#îöA\r") +
          $"{secondItem.Id}" + Unscramble("\u0005[RIa% 24\u0002\u0002\u0017\u001D\u00A0ëáöýÏÆÈ\u0098Þ²í", "â\u009AFaKé¼öa©í") +
          $"{firstItem.ModificationDateTime}" + Unscramble("", "½3,ªN<©ÃØ\u000C\u0083óã") +
          $"{secondItem.ModificationDateTime}" + Unscramble("", "Ú¾ÁRã\u001D\u0002`¯º"));
        return false;
      }

      // Remote-only record: it is written unless its Id is excluded or listed among the sync-point
      // ids.
      if (secondItem != null)
      {
        if (typeof(T) == typeof(____x_xx_xx_x____x______))
        {
          var d = (object) secondItem as ____x_xx_xx_x____x______;
          if (excludedIds.Contains(d.Id))
          {
            logger._x____xx_xxx__x_x__x_x_(_xx__xxxx_x__xx___x_xxx_.Info, context,
              Unscramble("N{uDEYTJ\u007Fl", "") + $"{d.Type}" + Unscramble("·", "ê\u0007dA") +
              $"{d.Id}" + Unscramble("¹×ÆÝ\u0095Ñ¬®¸¾¶\u0083\u0089Ô\u0097lipts_\rUU&i422\0\u0018\u0016\u001E¡úêûòÐÎÞÀîç\u009C°±\u008C\u009E\u0094Øcoo{{F\nFQS*m6>B\u001B\u0015\u001D\u001Bæøöþ\u008F", "\u00A0\u0094P\u0014@H^"));
            return false;
          }
        }

        if (syncPointIds.Contains(secondItem.Id))
        {
          logger._x____xx_xxx__x_x__x_x_(_xx__xxxx_x__xx___x_xxx_.Info, context,
            Unscramble("ÅâúýÎÀÓÃ\u0084å", "") + typeof(T).Name + Unscramble("\u0004", "") +
            $"{secondItem.Id}" + Unscramble("\u009C´«¢ø²\u0089\u0089\u009D\u009Djou8mC@[O'%)w?\u0011L", "\u00943¡SÓ~kd") +
            $"{secondItem.ModificationDateTime}" + Unscramble("<7|PX\u0013M ;o;2\0\u0002\u0014\u0010åã®ùóÀËÝÔÆæ¾½µ\u0081\u008CÐ\u0084\u0087hn4hVHBC[!bs\u0008\u0004\u0005\0\u0002\u0018¤èúøÎÀË\u0095Ëª¦½ø½\u0083Í\u0086\u009EiorlzB\u0003",
              "a\r\u0018\u0089¿Í0°£"));
          return false;
        }

        return true;
      }

      // Reached when only the local record exists, so nothing is written.
      return false;
    }

    /// <summary>
    /// Builds a seed from the sum of the key's first four characters and XORs each character with
    /// (seed + index * 7) % 255; for seed 200, index 1 uses mask 207.
    /// </summary>
    private static string Unscramble(string text, string key)
    {
      var seed = (char) (key[0] + key[1] +
                         key[2] + key[3]);
      var chArray = text.ToCharArray();
      for (var index = 0; index < chArray.Length; ++index)
        chArray[index] = (char) (chArray[index] ^ (seed + index * 7) % (int) byte.MaxValue);
      return new string(chArray);
    }

    /// <summary>
    /// Walks two files in step by Id, matching records that share an Id; pairing is correct only
    /// when both files are sorted by Id in ascending order.
    /// </summary>
    private class PairedReader<TItem> : IDisposable
      where TItem : _x_x___xxxx__xxx__xx__x
    {
      private LineReader firstReader;
      private LineReader secondReader;

      public static PairedReader<TItem> Open(
        string firstPath, string secondPath)
      {
        return new PairedReader<TItem>(
          LineReader.Open(firstPath),
          LineReader.Open(secondPath));
      }

      private PairedReader(LineReader firstReader,
        LineReader secondReader)
      {
        this.firstReader = firstReader;
        this.secondReader = secondReader;
      }

      /// <summary>
      /// Both readers are primed with their first record before the loop, and Step runs until it
      /// reports that both files are used up.
      /// </summary>
      public void ForEachPair(Action<TItem, TItem> action)
      {
        firstReader.ReadNext();
        secondReader.ReadNext();
        bool more;
        do
        {
          more = Step(action);
        } while (more);
      }

      /// <summary>
      /// For first ids [1, 3] and second ids [2, 3], the calls go (1, null), (null, 2), (3, 3),
      /// then both readers are empty and false is returned.
      /// </summary>
      private bool Step(
        Action<TItem, TItem> action)
      {
        // Once either side is used up, the rest of the other side is passed with default for the
        // missing record.
        if (firstReader.Current == null || secondReader.Current == null)
        {
          while (firstReader.Current != null)
          {
            action(firstReader.Current, default(TItem));
            firstReader.ReadNext();
          }

          while (secondReader.Current != null)
          {
            action(default(TItem), secondReader.Current);
            secondReader.ReadNext();
          }

          return false;
        }

        // Guid.CompareTo orders the two current ids, which tells which side is behind and must
        // advance alone.
        var num = firstReader.Current.Id.CompareTo(secondReader.Current.Id);
        if (num == 0)
        {
          action(firstReader.Current, secondReader.Current);
          firstReader.ReadNext();
          secondReader.ReadNext();
        }
        else if (num < 0)
          for (; num < 0; num = firstReader.Current.Id
                 .CompareTo(
                   secondReader
                     .Current.Id))
          {
            // The loop stops when the first file runs out, so CompareTo is not called on a null
            // Current; the remaining second records are drained on the next Step.
            action(firstReader.Current, default);
            firstReader.ReadNext();
            if (firstReader.Current == null)
              break;
          }
        else if (num > 0)
          for (; num > 0; num = firstReader.Current.Id
                 .CompareTo(
                   secondReader
                     .Current.Id))
          {
            // Mirrors the loop above for the second file, leaving any first-file records for the
            // next Step once this side runs out.
            action(default(TItem), secondReader.Current);
            secondReader.ReadNext();
            if (secondReader.Current == null)
              break;
          }

        return true;
      }

      public void Dispose()
      {
        firstReader.Dispose();
        secondReader.Dispose();
      }

      private class LineReader : IDisposable
      {
        private readonly StreamReader reader;

        public TItem Current { get; private set; }

        /// <summary>
        /// Returns null instead of a reader when no file exists at the path.
        /// </summary>
        public static LineReader Open(string path)
        {
          return File.Exists(path)
            ? new LineReader(new StreamReader(path))
            : null;
        }

        /// <summary>
        /// Each line is read as one JSON object of TItem; at end of file Current becomes default,
        /// which is how the caller sees that the file is used up.
        /// </summary>
        public TItem ReadNext()
        {
          var str = reader.ReadLine();
          Current = str != null ? JsonConvert.DeserializeObject<TItem>(str) : default;

          return Current;
        }

        private LineReader(StreamReader reader)
        {
          this.reader = reader;
        }

        public void Dispose()
        {
          reader.Dispose();
        }
      }
    }
  }
}
