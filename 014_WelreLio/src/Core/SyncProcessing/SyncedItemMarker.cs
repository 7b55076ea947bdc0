/*
 * Reads the ids of processed entries from a job's sync file and stamps the matching thoughts,
 * links and attachments in the brain database with one shared sync time. MarkProcessedItems loads
 * the ids, opens a connection and hands both to the nested Marker. Marker walks the entities
 * changed within the job's sync range and follows each one's links, endpoint thoughts and
 * attachments. An entity is updated only if its id is in the processed list, and at most once. The
 * connection is committed only after all three entity types have been walked, and the set of
 * marked ids is returned.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using WelreLio.Core.Model;
using WelreLio.Core.Sync;

namespace WelreLio.Core.SyncProcessing
{
  /// <summary>
  /// Keeps the list reference it is given, so later changes to that list show through ThoughtIds.
  /// </summary>
  public sealed class ProcessedThoughts
  {
    public List<Guid> ThoughtIds { get; }

    public ProcessedThoughts(List<Guid> thoughtIds)
    {
      this.ThoughtIds = thoughtIds;
    }
  }

  /// <summary>
  /// Copies the job's file id, job id, sync range and brain at construction, so later changes to
  /// the job do not reach the marking run; the full-sync flag comes from the caller rather than the
  /// job.
  /// </summary>
  public class SyncMarkContext : IDataExchangeLoggable
  {
    public Guid JobId { get; }
    public Guid FileId { get; }
    public bool IsFullSync { get; }
    public SyncTimeRange SyncRange { get; }
    public BrainDescriptor Brain { get; }

    public SyncMarkContext(ISyncJob job, bool isFullSync)
    {
      this.FileId = job.FileId;
      this.JobId = job.JobId;
      this.IsFullSync = isFullSync;
      this.SyncRange = job.SyncRange;
      this.Brain = job.Brain;
    }
  }

  /// <summary>
  /// The explicit DataMember names fix the serialized keys, so renaming the properties does not
  /// change the stored format.
  /// </summary>
  [DataContract]
  public sealed class SyncEntity<T>
  {
    [DataMember(Name = "IsNew")]
    public bool IsNew { get; set; }

    [DataMember(Name = "Entity")]
    public T Entity { get; set; }
  }

  public class SyncChangeState
  {
    [JsonProperty("HasChanges")]
    public bool HasChanges { get; set; }
  }

  public sealed class SyncedItemMarker
  {
    private readonly ISyncDataStore dataStore;
    private readonly IBrainDataConnectionManager connectionManager;
    private readonly IDataExchangeLoggerProvider loggerProvider;

    public SyncedItemMarker(ISyncDataStore dataStore, IBrainDataConnectionManager connectionManager, IDataExchangeLoggerProvider loggerProvider)
    {
      this.dataStore = dataStore;
      this.connectionManager = connectionManager;
      this.loggerProvider = loggerProvider;
    }

    /// <summary>
    /// Returns an empty set without opening a database connection when the file holds no entries.
    /// Commit runs only after MarkAll returns, so an exception while marking disposes the
    /// connection without committing.
    /// </summary>
    public HashSet<Guid> MarkProcessedItems(SyncMarkContext context)
    {
      using (StreamReader reader = this.dataStore.OpenReader(context.FileId, SyncFileMode.Read, SyncFileKind.ProcessedThoughts))
      {
        List<Guid> ids = new List<Guid>();
        foreach (SyncFileEntry entry in JsonStreamReader.ReadAll<SyncFileEntry>(reader))
          ids.Add(entry.Id);
        if (ids.Count == 0)
          return new HashSet<Guid>();
        using (BrainDataConnection connection = this.connectionManager.OpenConnection(context.Brain))
        {
          Marker marker = new Marker(context, ids.AsReadOnly(), connection, this.loggerProvider);
          HashSet<Guid> markedIds = marker.MarkAll();
          connection.Commit();
          return markedIds;
        }
      }
    }

    /// <summary>
    /// Single-use walker for one marking run: markedIds and syncTime are shared by every step, and
    /// syncTime is fixed at construction, so all entities updated in one call get the same
    /// timestamp.
    /// </summary>
    private sealed class Marker
    {
      private readonly SyncMarkContext context;
      private readonly IReadOnlyList<Guid> processedIds;
      private readonly BrainDataConnection connection;
      private readonly HashSet<Guid> markedIds = new HashSet<Guid>();
      private readonly DateTime syncTime = DateTime.UtcNow;
      private readonly IDataExchangeLogger logger;

      /// <summary>
      /// XORs each character with (seed + i * 7) % 255, where seed is the sum of the key's first
      /// four characters; % binds tighter than ^. For example, with seed 100 the character at index
      /// 2 is XORed with 114. The key needs at least four characters.
      /// </summary>
      private static string Decode(string text, string key)
      {
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = text.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
          chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
        return new string(chars);
      }

      public Marker(SyncMarkContext context, IReadOnlyList<Guid> processedIds, BrainDataConnection connection, IDataExchangeLoggerProvider loggerProvider)
      {
        this.context = context;
        this.processedIds = processedIds;
        this.connection = connection;
        this.logger = loggerProvider.CreateLogger(Decode("\u0017\"4\u001A-\u0007\u0004\u001AUÁæâò°áÍÇÛ\u0084°¬¾¼\u008A\u008C\u0097×Sm|coVNQM/5`\u00079\u0010\u001F\u0003\n\u001AåùýôÌúÕÄÍ¬£½", ""));
      }

      /// <summary>
      /// Runs thoughts first, then links, then attachments; entities marked in an earlier pass are
      /// skipped later by ShouldMark, so the order only affects which path reaches an entity first.
      /// </summary>
      public HashSet<Guid> MarkAll()
      {
        this.MarkChanged<Thought>();
        this.MarkChanged<Link>();
        this.MarkChanged<Attachment>();
        return this.markedIds;
      }

      private void MarkChanged<T>() where T : BrainEntity, new()
      {
        // The HashSet drops duplicate changed ids before the walk; the processed-list check below
        // is a linear scan per id.
        foreach (Guid id in (IEnumerable<Guid>) new HashSet<Guid>((IEnumerable<Guid>) this.connection.GetChangedIds<T>(this.context.SyncRange)))
        {
          if (Enumerable.Contains<Guid>((IEnumerable<Guid>) this.processedIds, id))
          {
            // Dispatches on the generic type; a BrainEntity type other than these three is read
            // but nothing is done with it.
            if (typeof (T) == typeof (Attachment))
              this.ProcessAttachment(id);
            else if (typeof (T) == typeof (Thought))
              this.ProcessThought(id);
            else if (typeof (T) == typeof (Link))
              this.ProcessLink(id);
          }
        }
      }

      private void ProcessLink(Guid linkId)
      {
        Link link = this.connection.Get<Link>(linkId);
        this.MarkLink(link);
      }

      /// <summary>
      /// Marks the thought and then every link attached to it; each link in turn pulls in its
      /// attachments and its other endpoint thought.
      /// </summary>
      private void ProcessThought(Guid thoughtId)
      {
        Thought thought = this.connection.Get<Thought>(thoughtId);
        this.MarkThought(thought);
        foreach (Link link in this.connection.GetLinks(thought.Id))
          this.MarkLink(link);
      }

      /// <summary>
      /// The attachment is not marked directly. It is reached through its source's attachment list,
      /// so it is marked only when its source thought or link is itself in the processed list.
      /// </summary>
      private void ProcessAttachment(Guid attachmentId)
      {
        Attachment attachment = this.connection.Get<Attachment>(attachmentId);
        Guid sourceId = attachment.SourceId;
        if (attachment.SourceType == Attachment.SourceKind.Thought)
        {
          Thought thought = this.connection.Get<Thought>(sourceId);
          if (thought != null)
          {
            this.MarkThought(thought);
            foreach (Link belleRen in this.connection.GetLinks(sourceId))
              this.MarkLink(belleRen);
          }
          else
            this.logger.Log(DataExchangeLogLevel.Warn, this.context, Decode("éÞÍÓ¢íº´\u0096É\u0096\u009E\u0090b-u;VA_BY-8s<\u000E\u001AO", "wºÅ²ÐZ") + (object) sourceId + Decode("h3y*~(\u0011Spn{|~7;+k k{~o\u007F{K\u007F\u007F\u007Fh\f\u0019\"3z¢¹è§Î\u0091œé¦¯É\u0093Ӿʷô8sLOM", "\f\f") + (object) attachmentId, 161);
        }
        else
        {
          // Attachments whose source is neither a thought nor a link are ignored without logging.
          if (attachment.SourceType != Attachment.SourceKind.Link)
            return;
          Link link = this.connection.Get<Link>(sourceId);
          if (link != null)
          {
            this.MarkLink(link);
          }
          else
          {
            this.logger.Log(DataExchangeLogLevel.Warn, this.context, Decode(" (0,$#§¥,s!!!@\u001F\u001E+(&(.jÕÕÔ¤¦¦¡¯ÄÄÇÈ", "§²a\"×\u0005Í\u0014") + (object) sourceId + Decode("½ÓÃÛÕ¥ç¯¡¨\u0086\u0087\u0081\u008Ciii5hL\nC]L3?&>\u0001\u001DP\u0011\u0011÷¬òîÕÉÌÞÐ¡¥¦ù", "jx·\u0003") + (object) attachmentId, 175);
          }
        }
      }

      /// <summary>
      /// Marks the link and its attachments before its two endpoint thoughts. A missing endpoint
      /// logs a warning with the missing thought id and the link id, and the other endpoint is
      /// still processed.
      /// </summary>
      private void MarkLink(Link link)
      {
        if (!this.ShouldMark((BrainEntity) link))
          return;
        this.MarkEntity((BrainEntity) link);
        foreach (Attachment attachment in this.connection.GetAttachments(link.Id))
          this.MarkAttachment(attachment);
        Thought thoughtA = this.connection.Get<Thought>(link.ThoughtIdA);
        Thought thoughtB = this.connection.Get<Thought>(link.ThoughtIdB);
        if (thoughtA == null)
          this.logger.Log(DataExchangeLogLevel.Warn, this.context, Decode("ÓøëÉÈ\u0093Ô®¼ï°´\u008A\u008FÒ\u0098!\\gyhCCF\u0019&(<u", "Ìæ¾\u001E;\u008Ax©F") + (object) link.ThoughtIdA + Decode("À\u0090\u0086\u009C\u0090a+smTBCEH*$6x+\tM\u0004\tíýõôê\u0085øÛÕ´¯§¢®Ä\u008D\u009D\u008B!Dfxv\u0004", "j3»\u0087Ó\u0016¡_8") + (object) link.Id, 202);
        else
          this.MarkThought(thoughtA);
        if (thoughtB == null)
          this.logger.Log(DataExchangeLogLevel.Warn, this.context, Decode('Ò' + "4,.±¿¸çõöô¤¼¢ÄÏÎÙ¸" + '®' + "/:" + '«' + " !é5$?%.^/+;249>)4209sØü÷ÍÑ" + '³' + "1FYzÐê²·ÕûðÞW0" + 'ª' + "<I*" + 'µ' + "ÿß" + 'é' + "ðë¾Û˳\rùø\u0080ô§\u0089¢ \u0094\u0090¤(# (: !57vÚüÚûÙð®ÒÎÄÑĦ\u008E\u0098 \u008A\u0080fy|u", "+\u0017&á\u0090ÓT?") + (object) link.ThoughtIdB + Decode("_ñåý÷Ç\u0089ÑÃÊ\u00A0¡£®\u0088\u0086\u0088Ö\u0089j,chN\\JUId\u001F:6\u0015\0\u0006\u0001\u000F£ìþê¿êÄÚÐâ", "Çö") + (object) link.Id, 212);
        else
          this.MarkThought(thoughtB);
      }

      /// <summary>
      /// The thought's own links are not followed here; only ProcessThought walks a thought's
      /// links.
      /// </summary>
      private void MarkThought(Thought thought)
      {
        if (!this.ShouldMark((BrainEntity) thought))
          return;
        this.MarkEntity((BrainEntity) thought);
        foreach (Attachment attachment in this.connection.GetAttachments(thought.Id))
          this.MarkAttachment(attachment);
      }

      private void MarkAttachment(Attachment attachment)
      {
        if (!this.ShouldMark((BrainEntity) attachment))
          return;
        this.MarkEntity((BrainEntity) attachment);
      }

      /// <summary>
      /// The already-marked check stops repeated updates and ends cycles such as thought, link,
      /// thought. After that, the entity must also be in the processed list.
      /// </summary>
      private bool ShouldMark(BrainEntity entity)
      {
        if (this.markedIds.Contains(entity.Id))
          return false;
        int num = Enumerable.Contains<Guid>((IEnumerable<Guid>) this.processedIds, entity.Id) ? 1 : 0;
        return num != 0;
      }

      /// <summary>
      /// The id is added to the set before the database update, so a re-entrant path reaching the
      /// same entity is already refused by ShouldMark.
      /// </summary>
      private void MarkEntity(BrainEntity entity)
      {
        this.markedIds.Add(entity.Id);
        entity.SyncUpdateDateTime = new DateTime?(this.syncTime);
        this.connection.Update<BrainEntity>(entity, false, false);
      }
    }
  }
}
