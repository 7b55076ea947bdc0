/*
 * Keeps the archive's search index and its folder of timed backups in order. FilterDocuments drops
 * documents already covered by backup records and attachments whose parent is a container. The
 * public async methods change the index and then call CommitChanges before returning. Scheduled
 * backups write into one folder per minute under RootPath, and each run then prunes older folders.
 * CancelIndexingAsync clears an id from the shared tracking collections.
 */
using Lucene.Net.Documents;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace WelreLio.Indexing
{
  public partial class DocumentArchiver
  {
    /// <summary>
    /// Returns the documents to keep: new, not duplicated, and not attachments held by a Brain or
    /// WebBrain container.
    /// </summary>
    private static List<Document> FilterDocuments(IReadOnlyCollection<BackupRecord> records, List<Document> documents)
    {
      var                result            = new List<Document>();
      // Attachment records are matched by AttachmentId and all others by SourceId, so both kinds
      // share one id list.
      var               knownIds = records.Select(record => record.Kind == FetchMode.ItemKind.Attachment ? record.AttachmentId : record.SourceId).ToList();
      var               candidates         = documents.Where(document => !knownIds.Contains(Guid.Parse(document.Get(IdFieldName)))).ToList();
      var               unique = new List<Document>();

      foreach (var candidate in candidates)
      {
        var id = Guid.Parse(candidate.Get(IdFieldName));

        // A second check is needed because the filter above only compares against the records.
        // Adding each id here drops later documents in the input that repeat the same id.
        if (!knownIds.Contains(id))
        {
          unique.Add(candidate);
          knownIds.Add(id);
        }
      }

      // Containers come from two places: the records and the surviving documents. Both are
      // gathered before the attachment pass below, so an attachment is dropped even if its
      // container appears later in the list.
      var containerIds = records.Where(record =>
                                              {
                                                var kind = record.Kind;

                                                return kind is FetchMode.ItemKind.Brain or FetchMode.ItemKind.WebBrain;
                                              }).Select(record => record.SourceId).ToList();

      foreach (var document in unique)
      {
        if (Enum.TryParse(document.Get(StateFieldName), out FetchMode.ItemKind kind) && kind is FetchMode.ItemKind.Brain or FetchMode.ItemKind.WebBrain)
        {
          containerIds.Add(Guid.Parse(document.Get(IdFieldName)));
        }
      }

      foreach (var document in unique)
      {
        // The parent field is parsed only for attachments, because the || stops early for other
        // kinds. A document whose state field does not parse as an ItemKind is dropped.
        if (Enum.TryParse(document.Get(StateFieldName), out FetchMode.ItemKind kind) && (kind != FetchMode.ItemKind.Attachment || !containerIds.Contains(Guid.Parse(document.Get(ParentFieldName)))))
        {
          result.Add(document);
        }
      }

      return result;
    }

    public async Task IndexSourceAsync(IRequestContext context, FetchMode.IAttachmentSource source, IEnumerable<Guid> ids = null)
    {
      // On a closed archiver the call returns without indexing, logging or committing.
      if (IsClosed)
      {
        return;
      }
      int indexedCount = 0;
      int skippedCount = 0;
      // The two counters are filled through ref so they can be logged after indexing.
      IndexAttachments(context, source, ids, ref indexedCount, ref skippedCount, true, null);

      logger.info(Messages.Format(string.Concat(DecodeString("", "k{À/\u0085Tæ"), $"{source.Id}", DecodeString("&z}oJ\t", "\u009Fwâ\u000C(b\u000BÅh"), $"{indexedCount}", DecodeString("³ûÕÜÎÕÕ©®¼\u00AD\u0093Ç\u0087\u009BÜfyspN\u0007", "\u0086,Ý\u0003ÖbU\u00ADÈc"), $"{context.ClientName}", DecodeString("À", "\"\u0087jÚ·ÅíYO"))));
      CommitChanges();
    }

    public async Task RemoveBrainAsync(Guid brainId)
    {
      // Runs on the caller's thread, while RemoveAttachmentAsync moves the same kind of work to
      // the thread pool.
      RemoveBrainDocuments(brainId);
      CommitChanges();
      logger.info(Messages.Format(string.Concat(DecodeString("oCP^: >0~\u0006\u0003\u001E\nííûó³\u0084ù×Ô¯±«±ü\u0086\u0084\u0085\u0091t~.", "\u0008ªÅ\u00AD4/"), $"{brainId}", DecodeString("", ""))));
    }

    public async Task RemoveAttachmentAsync(Guid attachmentId)
    {
      await Task.Run(() =>
                     {
                       RemoveAttachmentDocuments(attachmentId);
                       CommitChanges();
                       logger.info(Messages.Format(string.Concat(DecodeString("Xv{CU]U%i383\u0015\0\u0016\u000Eä¦¯ÄøÉÄÄÜ¤ç\u008C§½\u008A\u0084Ñ", "²¨ÚÚ\u0004cn\u0091â"), $"{attachmentId}", DecodeString("", "EB\u008FBø-"))));
                     });
    }

    private string GetBackupPath(DateTime time)
    {
      // Each field after the year is padded to two digits. Folder names therefore sort by text in
      // time order, which PruneBackups depends on, and backups taken in the same minute share one
      // folder.
      return Path.Combine(RootPath, string.Concat($"{time.Year}", DecodeString("ú", ""), $"{time.Month:D2}", DecodeString("ë", ""), $"{time.Day:D2}", DecodeString("h", "\u0086¤=ÜGÑ\\«ýÉ¿Þ"), $"{time.Hour:D2}", DecodeString("A", "þ1HóFím"), $"{time.Minute:D2}"));
    }

    private async Task RunScheduledBackupsAsync()
    {
      // On a server this loop never ends: a first backup after half an hour, then one every
      // IntervalHours.
      if (Settings.IsServer)
      {
        await Task.Delay(TimeSpan.FromHours(0.5));

        while (true)
        {
          await BackupNowAsync();
          await Task.Delay(TimeSpan.FromHours(IntervalHours));
        }
      }

      await Task.Delay(TimeSpan.FromMinutes(1));
      Directory.CreateDirectory(RootPath);
      // Newest by creation time, not by name. For example, with IntervalHours 24 and a newest
      // folder 30 hours old, 30 >= 24, so a backup runs.
      var backups = new DirectoryInfo(RootPath).GetDirectories().OrderByDescending(directory => directory.CreationTimeUtc).ToList();

      if (backups.Count == 0 || (DateTime.UtcNow - backups.First().CreationTimeUtc).TotalHours         >= IntervalHours)
      {
        await BackupNowAsync();
      }
    }

    private async Task BackupNowAsync()
    {
      var backupPath = GetBackupPath(DateTime.UtcNow);

      // An existing folder for this minute is reused only when it holds the marker file. Pruning
      // runs whether or not a backup was made.
      if (!Directory.Exists(backupPath) || File.Exists(Path.Combine(backupPath, MarkerFileName)))
      {
        await CreateBackupAsync(backupPath, false);
      }
      PruneBackups();
    }

    private DateTime ParseBackupTime(string name)
    {
      try
      {
        var format = DecodeString("=2+ M*#X\u0018ç§ÙÐ²ËÀ", "H1o[P~«b¹\r");
        return DateTime.ParseExact(name, format, CultureInfo.InvariantCulture);
      }
      catch (FormatException exception)
      {
        // The failure is logged and rethrown, and PruneBackups catches it to skip the folder.
        Console.WriteLine(DecodeString("ëÕÒ®¬´÷ª\u008AÌ\u0083\u009Bpzu7jMI\u0013^(:*5)\u000B\u0019\u000BYîæãð¼\u0084", "_Rk\u0090{>E\u0097¶uñ¬*´") + name + DecodeString("¦²¯", "\u001F\u001B¶\u0090>P¾<ÉH1") + exception.Message);
        throw;
      }
    }

    private void PruneBackups()
    {
      int recentCount = 0;
      var months                       = new HashSet<string>();
      var years                     = new HashSet<int>();

      // Descending by name means newest first, so the seven most recent valid folders are always
      // kept before any monthly or yearly rule applies.
      foreach (var directory in new DirectoryInfo(RootPath).GetDirectories().OrderByDescending(info => info.FullName).ToList())
      {
        DateTime time;

        try
        {
          time = ParseBackupTime(directory.Name);
        }
        catch
        {
          logger.warn(Messages.Format(DecodeString("", "¿\u009BëÛ") + directory.FullName));
          continue;
        }

        // Folders with the marker file are neither counted nor deleted.
        if (File.Exists(Path.Combine(directory.FullName, MarkerFileName)))
        {
          logger.warn(Messages.Format(DecodeString("@f/\u007FsGD_I,\":0|\u0001\u000B\u0012\u0013\nö\u00ADãúÑ\u0089ÖØË«¨ó»\u0095È", "\u0087d\u0016þ»(á_QL") + directory.FullName));
          continue;
        }
        var month  = string.Concat($"{time.Year}", DecodeString("\u0008", "\rµ20Ô§Óáï"), $"{time.Month:D2}");
        var year = time.Year;

        if (recentCount < 7)
        {
          recentCount++;
        }
        else if (months.Count < MaxMonthlyBackups && !months.Contains(month) && time.Day == 1)
        {
          months.Add(month);
        }
        else if (years.Count < 5 && !years.Contains(year) && time.Month == 1 && time.Day == 1)
        {
          years.Add(year);
        }
        else
        {
          try
          {
            // A failed delete is logged and the loop goes on.
            directory.Delete(true);
            logger.info(Messages.Format(DecodeString("ÆìüòêÀÈ\u0093Ø\u00A0«¤£\u00ADÞË", "ñpEÚÐ\u0084") + directory.FullName));
          }
          catch (Exception exception)
          {
            logger.warn(Messages.Format(DecodeString("", "") + directory.FullName + DecodeString("\\M", "") + exception.Message));
          }
        }
      }
    }

    private void LogPendingIds()
    {
      // With no pending ids, only a server logs anything.
      if (PendingIds.Count == 0)
      {
        if (Settings.IsServer)
        {
          logger.debug(Messages.Format(DecodeString("¾\u0099\u009Drb.tnF\n_W\u001F59!8\tI\u0012\u0005\u001Fìâà", "\u008B{P\u0093«Ó7")));
        }

        return;
      }

      var builder = new StringBuilder();
      builder.Append(string.Concat(DecodeString("§¾\u0098áêóôýÆÏÐÙ!*34=\u0006\u000F\u0013y4:=33\u0010K!\rõäåµÞÑËØÖÌæå", "C\u0006þe}\u00948<fÆn"), $"{PendingIds.Count}", DecodeString("3\u001B\u0008\u000C\u0015\u001EghqzCDMV_\u00A0©²»¼\u0085§", "M¸$ï")));
      var count = 0;

      foreach (var id in PendingIds)
      {
        // An id with no created time is logged with the default DateTime.
        CreatedTimes.TryGetValue(id, out var created);
        builder.Append(string.Concat(DecodeString("", ""), $"{id}", DecodeString("Ë\u008EÙLg|b=VNQ\\.3n ,\u0007\u000B\u0005\u001DE¦", ""), $"{created}", DecodeString("K", "ÌJ\u0080©½Ãj")));
        count++;

        // Output stops at ten ids, however many are pending.
        if (count == 10)
        {
          builder.Append(string.Concat(DecodeString("OWEAHZ\"m5=\u0016\u000C\u0002W\u0018ìþàî\u0081", "ºÎDNæ\u0018.É\""), $"{count}", DecodeString("Úñ", "\u0095èÉ¬ïñ÷¾")));
          break;
        }
      }
      builder.Append(DecodeString("Å=:3(!\u001E\u0017\u000C\u0005\u0002{pif_TMJC¸±®§«", ""));
      logger.debug(Messages.Format(builder.ToString()));
    }

    public async Task CancelIndexingAsync(Guid id)
    {
      // Whether or not a cancellation source exists, the id is marked removed and dropped from the
      // time and parent maps.
      if (CancellationSources.TryGetValue(id, out var source))
      {
        source.Cancel();
        CollectionHelpers.Remove(CancellationSources, id);
      }
      RemovedIds.Add(id);
      CollectionHelpers.Remove(CreatedTimes, id);
      CollectionHelpers.Remove(ParentIds, id);
    }
  }
}
