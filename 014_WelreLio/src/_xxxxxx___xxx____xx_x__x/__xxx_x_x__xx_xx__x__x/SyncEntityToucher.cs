/*
 * Reads the ids listed for a sync job from the job's data store, then stamps one shared UTC time
 * into SyncUpdateDateTime on matching entities of the job's brain and saves each back through a
 * connection. TouchListedEntities reads the ids and opens the connection, then hands both to a
 * one-shot TouchOperation that walks three entity kinds in a fixed order. Touching one entity can
 * spread to related ones (attachments, link endpoints, a thought's links), but only listed ids are
 * ever stamped, each at most once. The stamped ids are returned.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio._xxx_x____xxxxx____xx_x_.___x_xxx_x_x____xxx_____;
using WelreLio._xxxxxx___xxx____xx_x__x.__x__x______x___xx_xxx.__xx__xx__x___x______x_x__x;
using WelreLio._xxxxxx___xxx____xx_x__x.__x_____x__x___x__x____xxx__.__x__xx__x__xxx_xxx_x_;
using WelreLio._xxxxxx___xxx____xx_x__x.__x_____x__x___x__x____xxx__._x_x_x___x_x_xx__x___x;
using WelreLio._xxxxxx___xxx____xx_x__x.__x_____x__x___x__x____xxx__.__x___x_x_xx_xxx_x_xx_;
using WelreLio._xxxxxx___xxx____xx_x__x.__x_____x__x___x__x____xxx__.__xxx___x__xx____xx_x_;
using WelreLio._xxxxxx___xxx____xx_x__x.__x_____x__x___x__x____xxx__._xxxx___xx_xxxxxxx__xx;
using WelreLio._xxxxxx___xxx____xx_x__x.__x_____x__x___x__x____xxx__._xxx_____xxx_xxxxxxx__;
using WelreLio._xxxxxx___xxx____xx_x__x.__x_____x__x___x__x____xxx__.__xx_____xx_xx___xxx_x;
using WelreLio._xxxxxx___xxx____xx_x__x.__x_____x__x___x__x____xxx__._x___x_xx___xxx_xx_xxx;
using WelreLio._xxxxxx___xxx____xx_x__x.__x_____x__x___x__x____xxx__.__xx____x_x_x____xx__x;
using WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_;
using WelreLio._xxxxxx___xxx____xx_x__x.___xxx_x__xx_________x__x;
using WelreLio._xxxxxx___xxx____xx_x__x.___x_______xx_xx__x__x__x;
using WelreLio._xxxxxx___xxx____xx_x__x.___x_______xx_xx__x__x__x.__xxx_x__;
using WelreLio._xxxxxx___xxx____xx_x__x.___xxxxx___x__xx______x.__xxxxx___;
using WelreLio._xxxxxx___xxx____xx_x__x.____x_______xx_x_xxx__x;
using WelreLio._xxxxxx___xxx____xx_x__x.____x________x_x_xx__x_;
using WelreLio._xxxxxx___xxx____xx_x__x.__x_xxx___x___xx______;
using WelreLio._xxxxxx___xxx____xx_x__x.__xxxxxx__xx_______x___;

namespace WelreLio._xxxxxx___xxx____xx_x__x.__xxx_x_x__xx_xx__x__x
{
  public sealed class SyncEntityToucher
  {
    private readonly ISyncDataStore syncDataStore;
    private readonly IBrainDataConnectionManager connectionManager;
    private readonly IDataExchangeLoggerProvider loggerProvider;

    public SyncEntityToucher(
      ISyncDataStore syncDataStore,
      IBrainDataConnectionManager connectionManager,
      IDataExchangeLoggerProvider loggerProvider)
    {
      this.syncDataStore = syncDataStore;
      this.connectionManager = connectionManager;
      this.loggerProvider = loggerProvider;
    }

    /// <summary>
    /// Returns an empty set without opening a connection when no items are read; duplicate ids are
    /// harmless because every touch checks the already-touched set.
    /// </summary>
    public HashSet<Guid> TouchListedEntities(SyncJobContext context)
    {
      // The stream stays open until the connection work ends, because the two using blocks nest.
      using (StreamReader stream = this.syncDataStore.__x_________x_x_xx_x_x_(context.JobId, __xxxxx____x___xxx_x_xx_.__xx_xx_xxx_xxxx_xx_x_, __xx__x__x__xx_xxx__x_._xx___x_xxxx__x____xxx__))
      {
        List<Guid> list1 = new List<Guid>();
        foreach (_x_x_x__xx_____xx_xx___x item in __xx__x__x___x____x___.__xxxx__x_xxx___xx______<_x_x_x__xx_____xx_xx___x>(stream))
          list1.Add(item.Id);
        if (list1.Count == 0)
          return new HashSet<Guid>();
        using (___x___xxxxxxxxx_x__x__x connection = this.connectionManager._xx__x____x___xxx__x_x__(context.DataLocation))
        {
          // The list is passed read-only, so the operation can test membership but cannot change
          // which ids count as listed.
          SyncEntityToucher.TouchOperation operation = new TouchOperation(context, (IReadOnlyList<Guid>) list1.AsReadOnly(), connection, this.loggerProvider);
          HashSet<Guid> hashSet = operation.Run();
          // This call runs only after Run returns normally; if Run throws, it is skipped and the
          // using block just disposes the connection.
          connection.___xx_x__xx_x_xx_xx__xxx();
          return hashSet;
        }
      }
    }

    /// <summary>
    /// Holds the state of one pass; use a new instance per pass, because touchedIds and touchTime
    /// are never reset.
    /// </summary>
    private sealed class TouchOperation
    {
      private readonly SyncJobContext context;
      private readonly ___x___xxxxxxxxx_x__x__x connection;
      private readonly IReadOnlyList<Guid> listedIds;
      private readonly IDataExchangeLogger logger;
      /// <summary>
      /// Forms the result and stops any entity from being stamped or traversed twice.
      /// </summary>
      private readonly HashSet<Guid> touchedIds = new HashSet<Guid>();
      /// <summary>
      /// Captured once at construction, so every entity stamped in one pass gets the identical UTC
      /// value however long the pass takes.
      /// </summary>
      private readonly DateTime touchTime = DateTime.UtcNow;

      public TouchOperation(
        SyncJobContext context,
        IReadOnlyList<Guid> listedIds,
        ___x___xxxxxxxxx_x__x__x connection,
        IDataExchangeLoggerProvider loggerProvider)
      {
        this.context = context;
        this.listedIds = listedIds;
        this.connection = connection;
        this.logger = loggerProvider.__x__xx___xxx_x__xx_x_(DecodeString("(ëïÓêþÏÃ\u009Aø\u00AD»µù\u009A\u0084\u0098\u0092¿zjxvpBI\u001Dh$;:$/\u0001\u0008\u0006\u0016ò©ÜðïÖØÃÝÜ²¤»µ±\u008C\u0083\u0084\u0097ic", "mãý-Y\npU\u008A\u0086Ï"));
      }

      /// <summary>
      /// Example: with listed ids T1, L1 and A1, where the connection reports L1 between T1 and an
      /// unlisted T2, and A1 attached to L1, the thought pass stamps T1, reaches L1 through T1's
      /// links and A1 through L1's attachments. The later link and attachment passes find all three
      /// already touched, and T2 is skipped as unlisted.
      /// </summary>
      public HashSet<Guid> Run()
      {
        this.TouchAll<_xxxx_____xx____xxx>();
        this.TouchAll<___xx_xxxx_xxxx___x_>();
        this.TouchAll<__xx___xxxx__xx__xxxxxx>();
        return this.touchedIds;
      }

      private void TouchAll<T>() where T : _xx_xx_x_x_xxx_xx_x_x___, new()
      {
        // Ids of type T for the job's BrainId are copied into a HashSet first, dropping duplicates
        // before each is checked against the listed ids.
        foreach (Guid id in new HashSet<Guid>((IEnumerable<Guid>) this.connection.__x_x_x___xxx_x______x<T>(this.context.BrainId)))
        {
          if (this.listedIds.Contains<Guid>(id))
          {
            // Dispatch is by exact type; a T other than these three is enumerated, but nothing is
            // done with its ids.
            if (typeof (T) == typeof (__xx___xxxx__xx__xxxxxx))
              this.TouchAttachmentById(id);
            else if (typeof (T) == typeof (_xxxx_____xx____xxx))
              this.TouchThoughtById(id);
            else if (typeof (T) == typeof (___xx_xxxx_xxxx___x_))
              this.TouchLinkById(id);
          }
        }
      }

      private void TouchLinkById(Guid linkId)
      {
        ___xx_xxxx_xxxx___x_ link = this.connection.__xx_x_______x___xxx__xx<___xx_xxxx_xxxx___x_>(linkId);
        this.TouchLink(link);
      }

      private void TouchThoughtById(Guid thoughtId)
      {
        _xxxx_____xx____xxx thought = this.connection.__xx_x_______x___xxx__xx<_xxxx_____xx____xxx>(thoughtId);
        this.TouchThought(thought);
        // Beyond TouchThought, a thought reached by id also pulls in every link the connection
        // reports for it, and through each link its attachments and both endpoint thoughts.
        foreach (___xx_xxxx_xxxx___x_ link in this.connection._x_x___xxxxxxxx_xxxxx_x(thought.Id))
          this.TouchLink(link);
      }

      /// <summary>
      /// The attachment itself is not stamped here; if listed, it is stamped only when its source
      /// thought or link enumerates its attachments. A missing source logs a warning with both ids
      /// and stamps nothing, and a SourceType matching neither case does nothing.
      /// </summary>
      private void TouchAttachmentById(Guid attachmentId)
      {
        __xx___xxxx__xx__xxxxxx attachment = this.connection.__xx_x_______x___xxx__xx<__xx___xxxx__xx__xxxxxx>(attachmentId);
        Guid sourceId = attachment.SourceId;
        switch (attachment.SourceType)
        {
          case __xx___xxxx__xx__xxxxxx._____x__x__x_xx__x___x_x._x___x_x_xxx_____x_x__x:
            _xxxx_____xx____xxx thought;
            if ((thought = this.connection.__xx_x_______x___xxx__xx<_xxxx_____xx____xxx>(sourceId)) != null)
            {
              this.TouchThought(thought);
              foreach (___xx_xxxx_xxxx___x_ link in this.connection._x_x___xxxxxxxx_xxxxx_x(sourceId))
                this.TouchLink(link);
              break;
            }
            this.logger.___x_____xx_x_x___xx(_x__x_x__xx__xx_xx___x__.Warn, this.context, string.Concat(DecodeString(";\u0005ÑíÔöâÐÖççÛé×âÞ×Ñ×Ì~P<hB\u0007X]\0w\u001B\0+6çî×øÜêÀÈÜ¡", "êI¤\u0005ð\u0095Q"), $"{sourceId}", DecodeString("^òäúöÄ\u0088ÎÂÉ¡¦¢\u00AD\u0089\u0089\u0089Õ\u0088k+`|SR\\GY >q>0\u0014M\u0015\u000FöèóÿóÀÂÇ\u009A", "s?\u00B6\u001F5Ë\u007Fxz\u0019¥Äøú"), $"{attachmentId}"), 151);
            return;
          case __xx___xxxx__xx__xxxxxx._____x__x__x_xx__x___x_x._xx___xx__xx_x_xx____:
            ___xx_xxxx_xxxx___x_ sourceLink;
            if ((sourceLink = this.connection.__xx_x_______x___xxx__xx<___xx_xxxx_xxxx___x_>(sourceId)) != null)
            {
              this.TouchLink(sourceLink);
              break;
            }
            this.logger.___x_____xx_x_x___xx(_x__x_x__xx__xx_xx___x__.Warn, this.context, string.Concat(DecodeString("\0%$4;F\u0003\u001B\u000F¢ïùùú\u0085Í\u0093Ö¨¦¤ö»\u008B\u0099Ò", "ª\u009AÜ!¹£veó\u001Dø"), $"{sourceId}", DecodeString("\u0082ÞØÞÒ\u00A0ì²®\u0095\u008D\u0082\u0086\u0089lbt:UG\u000FDX7> +\u0005\u0004\u001AU\u001Aìø±ùëÒÌ×Ó¯¬¾£þ", "êüÃ\u001AËÞÙ»¸Ü\u008BÍÁàÔÐ\u00B3"), $"{attachmentId}"), 165);
            return;
        }
      }

      /// <summary>
      /// An unlisted or already-touched link stops here, so it never leads on to its attachments or
      /// endpoints. A missing endpoint logs a warning with that endpoint's id and the link id,
      /// while the other endpoint is still handled.
      /// </summary>
      private void TouchLink(___xx_xxxx_xxxx___x_ link)
      {
        if (!this.ShouldTouch(link))
          return;
        this.Touch(link);
        foreach (__xx___xxxx__xx__xxxxxx attachment in this.connection.____x___xx_x__xx_xx____(link.Id))
          this.TouchAttachment(attachment);
        _xxxx_____xx____xxx thoughtA = this.connection.__xx_x_______x___xxx__xx<_xxxx_____xx____xxx>(link.ThoughtIdA);
        _xxxx_____xx____xxx thoughtB = this.connection.__xx_x_______x___xxx__xx<_xxxx_____xx____xxx>(link.ThoughtIdB);
        if (thoughtA == null)
          this.logger.___x_____xx_x_x___xx(_x__x_x__xx__xx_xx___x__.Warn, this.context, string.Concat(DecodeString(";\u0010óáð»ÌÆÄ\u0097Ø¬¢·ú\u0080È»\u009E\u0092pk{n\u0001N@D\u001D", "¥¢\u0098\u0097èpå\u008Dc¥¡ÈÜ"), $"{link.ThoughtIdA}", DecodeString(")uçðoðN\n", "©{ò\u008A@Ñ\u0097i"), $"{link.Id}"), 192);
        else
          this.TouchThought(thoughtA);
        if (thoughtB == null)
          this.logger.___x_____xx_x_x___xx(_x__x_x__xx__xx_xx___x__.Warn, this.context, string.Concat(DecodeString("PuTDK\u0016S+?r?\t\t\nU\u001D£Þù÷êÁÅÀ\u009B¤¦¢÷", "ÞÅÃªªH)$#\u0008«"), $"{link.ThoughtIdB}", DecodeString("v*\u000C\u0002\u001E\u001C\u00A0æúáùÎÚÅÑÑ¡í\u00A0´Â\u0099\u0082\u0098\u008Acn`;vA_BY-8 z\u0007\u0007\u001DV1íåù¹", "2\ne´\u0081\u008F\u001Bd"), $"{link.Id}"), 202);
        else
          this.TouchThought(thoughtB);
      }

      /// <summary>
      /// Stops at attachments and does not follow the thought's links, so the link-to-thought step
      /// never recurses back into links.
      /// </summary>
      private void TouchThought(_xxxx_____xx____xxx thought)
      {
        if (!this.ShouldTouch(thought))
          return;
        this.Touch(thought);
        foreach (__xx___xxxx__xx__xxxxxx attachment in this.connection.____x___xx_x__xx_xx____(thought.Id))
          this.TouchAttachment(attachment);
      }

      private void TouchAttachment(__xx___xxxx__xx__xxxxxx attachment)
      {
        if (!this.ShouldTouch(attachment))
          return;
        this.Touch(attachment);
      }

      /// <summary>
      /// XORs each char with a key value plus a position offset. The key value is the sum of the
      /// first four key chars, so key needs at least four; the offset is (index * 7) % 255. With
      /// key chars summing to 300, index 2 uses 314 and index 40 uses 300 + 280 % 255 = 325.
      /// Applying it twice with the same key restores the input.
      /// </summary>
      private static string DecodeString(string value, string key)
      {
        char ch = (char) ((uint) key[0] + (uint) key[1] +
         (uint) key[2] + (uint) key[3]);
        char[] charArray = value.ToCharArray();
        for (int index = 0; index < charArray.Length; ++index)
          charArray[index] =
           (char) ((uint) charArray[index] ^
           ((uint) ch + (uint) (index * 7) % (uint) byte.MaxValue));
        return new string(charArray);
      }

      private bool ShouldTouch(_xx_xx_x_x_xxx_xx_x_x___ entity)
      {
        if (this.touchedIds.Contains(entity.Id))
          return false;
        if (!this.listedIds.Contains<Guid>(entity.Id))
          return false;
        return true;
      }

      /// <summary>
      /// The id is recorded before the save, so re-entry for the same entity stops at ShouldTouch.
      /// </summary>
      private void Touch(_xx_xx_x_x_xxx_xx_x_x___ entity)
      {
        this.touchedIds.Add(entity.Id);
        entity.SyncUpdateDateTime = new DateTime?(this.touchTime);
        this.connection._xxx___x_xx_x_x__x_x_xxx<_xx_xx_x_x_xxx_xx_x_x___>(entity, false, false);
      }
    }
  }
}
