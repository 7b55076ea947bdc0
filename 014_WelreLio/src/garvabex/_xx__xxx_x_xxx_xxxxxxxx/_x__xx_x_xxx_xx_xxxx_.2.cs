/*
 * Builds a full data export for one context. Each record kind is read through a fresh connection
 * from _connectionManager, written by the same helper into its own stored file in _syncDataStore,
 * checked with CheckExportedCount, then logged and reported to progress. Attachments are then
 * gathered, optionally widened with extra ids from the context, and screened for invalid and
 * overlong locations. Their blobs are packed into a zip together with a manifest whose
 * AttachmentFileStates records the outcome for each file. The order is fixed: each stored file is
 * written and closed before the zip step reads it back, and the manifest is written only after
 * packing has filled in its states.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using WelreLio.garvabex.__x___xx____xx__x_xxx_xx;
using WelreLio.garvabex.__xxxxxxx____x_xx_x_;
using WelreLio.garvabex._x____x___x__x__xx_xx__;
using WelreLio.Sys;
using WelreLio.Sys.QDal;

namespace WelreLio.garvabex._xx__xxx_x_xxx_xxxxxxxx
{
  public partial class _x__xx_x_xxx_xx_xxxx_
  {
    /// <summary>
    /// Runs the whole export and returns a result whose flags mark invalid and overlong attachment
    /// locations; its last two fields are filled from _syncDataStore after the zip is closed.
    /// progress receives a message and a percentage that climbs through fixed steps from 10 to 41,
    /// then runs from 40 to 70 while files are packed. The exported variable is reused for every
    /// record kind, so each CheckExportedCount call has to come right after its own export.
    /// </summary>
    public ___xx_xxxxxx_x___xx_xx _xxxxx__x_xx_x_x_x_xxx_(_x___xxxx__xx_____x_x_x_ context, List<__xxx___xx_xxx__xx____x> additionalRecords, bool lightExport,
      Action<string, double> progress)
    {
      var result = new ___xx_xxxxxx_x___xx_xx();

      List<_x__x__x__x__x_x__xx__> exported;
      // The manifest starts with the context's BrainId and exchange format 5. Its
      // AttachmentFileStates dictionary is filled during the attachment and packing steps, and the
      // manifest is serialized last.
      var
        manifest = new _x_xxxx_x_____xxx_x_x___
          { BrainId = context.__x__x_xx___x_____xxx_xx, ExchangeFormatVersion = 5 };
      // Assigned in both branches of the attachment block, so it is always set before the packing
      // loop reads it.
      List<____x_______xxx_x_x__xxx> filesToPack;

      // Each writer is opened for one named stored file and disposed at the end of its using
      // block. That closes the file before the next step starts and before AddStoredFile reads it
      // back into the zip.
      using (var writer = _syncDataStore.__xxx_xxx___x_xx_xxxx_x_(context._x____x_xx__xxxx___x___, ___x_xxx_x___x__x_xxxx_._x__x_xx___x_xxx_x_xx_x, __xxxxxx__x_x___xx__x_xx._____x_x_xx__x_xxxx_xx_x))
      {
        // GetNamedBrains is lazy, so its connection opens only when the helper starts enumerating
        // inside this writer block, and it closes when enumeration ends.
        exported = _x___xx_x_x___x_xx_x__xx._x_x_x___x_xxxx___x__xxx<_xxxx__xxx__xxxxxxx_x>(
          GetNamedBrains(context), writer, count =>
          {
            // The callback fires per exported record. Reporting only on multiples of ten (10, 20,
            // 30 and so on) limits progress calls, and the percentage stays at this step's fixed
            // value.
            if (count % 10 == 0)
            {
              progress(_xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(Decode(@"◱◩◓◪◒◩◓◚◱◠Йѯїҫа▗▷▒▐▌▗", "i¸5\u000EÈ¶T#æ"),
                new[] { count.ToString(Decode("³5", "Ú8X\u0092}EÝý")) }), 10);
            }
          });
      }

      // The type argument must match the records just exported, so that the stored count is looked
      // up for the same kind.
      CheckExportedCount<_xxxx__xxx__xxxxxxx_x>(context, exported);
      // The "#,0" format adds group separators, so 1234 is logged as 1,234 in a culture that
      // groups with commas.
      _logger.__x__x___x_x_x_xxx__x_xx(_____x_x_x_xxxx_xxxxx__x.Info,
        context, Decode(@"ж߁ᢨᣂ᥅ⵆⵍୡூ஦௮ఁంಏൃඊ༒", "\u0096b.$Àþ") +
                 $"{exported.Count:#,0}" + Decode("¤ßúöÕÀÆÁÏ", @"āƼ"));
      // N0 formats the final count with grouping and no decimals, so 12345 becomes "12,345" under
      // an en-US culture.
      progress(_xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(Decode("BvesQ^\u001F}G6\"&/\u0007\r$\u001F\u0011ðëûîÒ", @"रॲल्बमड"),
        new[] { exported.Count.ToString(@"N0") }), 10);

      // A new connection per record kind keeps each query and its reader inside its own using
      // block.
      using (var connection = _connectionManager.__x____xxx____xx__x___xx(context._x_xx___xx_xxxxxx_x))
      {
        var records =
          connection.__x___xxx____xx_x_______<___xx_____x_xxxx__xxxx__>(
            context.__x____x__xx__x__);
        using (var writer = _syncDataStore.__xxx_xxx___x_xx_xxxx_x_(context._x____x_xx__xxxx___x___,
                 ___x_xxx_x___x__x_xxxx_._x__x_xx___x_xxx_x_xx_x, __xxxxxx__x_x___xx__x_xx.__x_xx_x_xxxx__xxxx__x_))
        {
          exported = _x___xx_x_x___x_xx_x__xx._x_x_x___x_xxxx___x__xxx<___xx_____x_xxxx__xxxx__>(records, writer,
            count =>
            {
              if (count % 10 == 0)
              {
                progress(_xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(Decode("BvesQ^\u001F}G6\"&/\u0007\r<\u001E\u0010îÿ", "Æßõj¶\u009B\u0014Àë"),
                  new[] { count.ToString(Decode("\u0010U", "?-b\u008F")) }), 20);
              }
            });
        }
      }

      CheckExportedCount<___xx_____x_xxxx__xxxx__>(context, exported);
      _logger.__x__x___x_x_x_xxx__x_xx(_____x_x_x_xxxx_xxxxx__x.Info,
        context, Decode(@"유네스코世界遗产ユネスコ世界遺産", @"乗虫▼╈ѧҭǏ⪄⥀") +
                 $"{exported.Count:#,0}" + Decode(" Kg{wP", "rÃ\n¿nÛÆ\u00028"));
      progress(_xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(Decode(@"◫▶█╚╓╃╔╞╹╘╝╲╝╗▴▾▫▮▮▰▦▫▣▶▵▰▿▴▽▾▭", "©\u0001Á3`"),
        new[] { exported.Count.ToString(Decode(";L", "Luµý\"$")) }), 20);

      using (var connection = _connectionManager.__x____xxx____xx__x___xx(context._x_xx___xx_xxxxxx_x))
      {
        var records =
          connection.__x___xxx____xx_x_______<__xxx__x_x_xx___x__x_>(
            context.__x____x__xx__x__);
        using (var writer = _syncDataStore.__xxx_xxx___x_xx_xxxx_x_(context._x____x_xx__xxxx___x___,
                 ___x_xxx_x___x__x_xxxx_._x__x_xx___x_xxx_x_xx_x, __xxxxxx__x_x___xx__x_xx._xxxx___xxxxxx_x_x___))
        {
          exported = _x___xx_x_x___x_xx_x__xx._x_x_x___x_xxxx___x__xxx<__xxx__x_x_xx___x__x_>(records, writer,
            count =>
            {
              if (count % 10 == 0)
              {
                progress(_xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(Decode("RfUCANo\r7&2\u0016\u001F\u0017\u001DÓâúáõÍÍÂ", ""),
                  new[] { count.ToString(Decode("ä\u0081", "¹¡ãk\u0095Ø\u009EYþ")) }), 25);
              }
            });
        }
      }

      CheckExportedCount<__xxx__x_x_xx___x__x_>(context, exported);
      _logger.__x__x___x_x_x_xxx__x_xx(_____x_x_x_xxxx_xxxxx__x.Info,
        context, Decode("", "\nÄ83ª'\u0011Wu") +
                 $"{exported.Count:#,0}" + Decode("Ë¡\u009Cu|fxzW", "èG*\u0091ÊM6©õÔ>"));
      progress(_xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(Decode("WaPH\\A\u0012\u00062!7-\u0012\u0008\u0010(çýäþðÂß", "\u001FaÅËÏ"),
        new[] { exported.Count.ToString(Decode("\u0018m", "¡mõQ}")) }), 25);

      // ToList materializes the attachments because the list is extended, sorted, scanned several
      // times and then enumerated again for export and for file selection.
      using (var all = _connectionManager.__x____xxx____xx__x___xx(context._x_xx___xx_xxxxxx_x))
      {
        var attachments = all.__x___xxx____xx_x_______<____x_______xxx_x_x__xxx>(context.__x____x__xx__x__)
          .ToList();

        // Read here to decide whether context ids widen the set; the packing loop reads the same
        // option again to choose compression.
        var
          scope =
            _options
              .__xx____xxxxxx__x__xxx__;
        // The pattern `A or B` is tested before `&&`, so this block runs only when the scope is
        // one of the two values and the context's id list is not null.
        if (scope is __xxx_xxx_x___xxx_xx__xx.AllAssignmentsAndAttachmentsInGlo or
            __xxx_xxx_x___xxx_xx__xx.OnlyAssignmentsInGlo && context.____xxx___x__x_xxx__x != null)
        {
          // Context ids that are not among the queried attachments are collected here; ids already
          // present are only logged at Info level.
          var missingIds = new List<Guid>();
          foreach (var id in context.____xxx___x__x_xxx__x)
            if (attachments.Any(attachment =>
                  attachment.Id == id))
              _logger.__x__x___x_x_x_xxx__x_xx(_____x_x_x_xxxx_xxxxx__x.Info,
                context, Decode(@"īťĹ˫˖ǀŢĢżϢࢇଝἾ⃼ⵉⵏグ憎종", "Y}Z2Y$\u008A") +
                         $"{id}" +
                         Decode("Ýgip{T[J\u0016T0k;*@\u0006\u0002\u0007\u0019âîè¸ïÇßÀ\u009B\u00AD¯ð£¶\u0080Ì\u0097\u009Fn}q9", @"ЊЉЛТЙНЧПптхьф"));
              else{missingIds.Add(id);}

          // Only the missing ids are fetched, so the appended records do not duplicate ones
          // already in the list. Because they are passed as a HashSet, an id repeated in the
          // context is requested once.
          var extra = all._xx___xxx_xx__xx__xxxxx_<____x_______xxx_x_x__xxx>(new HashSet<Guid>(missingIds));
          attachments.AddRange(extra);
        }

        // Sorting by Id gives the stored file and the zip a stable order, whatever the query order
        // and wherever the extra records were appended.
        attachments = attachments.OrderBy(attachment => attachment.Id).ToList();
        // Flagged records are logged and set the result flag, but they stay in the list, so they
        // are still exported and can still be packed.
        var invalid = attachments.Where(attachment => attachment.____x____xx_x__xx__x___())
          .ToList();
        if (invalid.Count > 0)
        {
          result.__x_x____xxx_xx_xx_x___ = true;
          foreach (var invalidItem in invalid)
            _logger.__x__x___x_x_x_xxx__x_xx(_____x_x_x_xxxx_xxxxx__x.Warn,
              context, Decode("$\0\u001C\u0012^ããáºàÜÛ×Þ¬¦··\u0094Ç", "Wìp\u00AD\u008B:¤\u0081") +
                       $"{invalidItem.Id}" + Decode("2qAT\u000E\\P//693F\u000E\u001C\u001Aðèóãû×ß\u0093Ó¯è¦¢®Ä\u0085\u0093\u0094d2/", "\u0002ö9ßèµqøa\u0016Ê#") +
                       invalidItem.Location);
        }

        // Identify and report too long file paths
        var tooLong = attachments.Where(attachment => attachment._xx_xxx__xx_xxxxx____x__ &&
                                                      attachment.Location.Length > 150)
          .ToList();
        // Only records where _xx_xxx__xx_xxxxx____x__ is true and whose Location is longer than
        // 150 characters count. A 151-character location triggers the flag and a 150-character one
        // does not. The records are only warned about and stay in the list.
        if (tooLong.Count > 0)
        {
          result._x__x_xx_xxxxx_x_xx_xx_x = true;
          // All long entries go into one builder, so a single warning carries the count and every
          // SourceId and Location pair.
          var details = new StringBuilder();
          foreach (var longItem in tooLong)
          {
            details.Append(Decode(@"«", "Ö}9År\u0082") +
                           longItem.SourceId + Decode(@"¥", "ïã\u0098,\u0013") + longItem.Location +
                           Decode("h", "ýRx\u0099"));
          }

          {
            var detailText = details.ToString();
            _logger.__x__x___x_x_x_xxx__x_xx(_____x_x_x_xxxx_xxxxx__x.Warn,
              context, Decode("ÖôÂÇÚØÉ¡¹·½À", @"Ƿȩ") + $"{tooLong.Count}" +
                       Decode(@"ܡٷېݸܱܦۊۿ۪ۡ۩ۯܟݡݝܠݚۢۨ", "Ô\u0090.\u0015öæHýÅ") + detailText);
          }
        }

        // Written after the merge and the sort, so the stored attachment file holds the extra
        // records in Id order.
        using (var writer = _syncDataStore.__xxx_xxx___x_xx_xxxx_x_(context._x____x_xx__xxxx___x___,
                 ___x_xxx_x___x__x_xxxx_._x__x_xx___x_xxx_x_xx_x,
                 __xxxxxx__x_x___xx__x_xx._x___x_x_____x______x__))
        {
          exported = _x___xx_x_x___x_xx_x__xx._x_x_x___x_xxxx___x__xxx<____x_______xxx_x_x__xxx>(attachments, writer,
            count =>
            {
              if (count % 10 == 0)
              {
                progress(_xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(Decode("LhgqWX\u001D\u007F98 $)\u0001\u000F3\rôæíýñÆÄÅË", ""),
                  new[] { count.ToString(Decode("õò", "ruX{Ñ-ä\u0086\u001F>Ê")) }), 34);
              }
            });
        }

        // In a light export only attachments with ____xxxxx__xxx__xx___xx are packed. Every other
        // one is marked ExcludedLight in the manifest, so the skip is recorded.
        if (lightExport)
        {
          filesToPack = new List<____x_______xxx_x_x__xxx>();
          foreach (var candidate in attachments)
            if (candidate.____xxxxx__xxx__xx___xx)
              filesToPack.Add(candidate);
            else
              manifest.AttachmentFileStates[candidate.Id] = _x_x_x____xxxx____x__.ExcludedLight;
        }
        else
        {
          // In a full export the selection uses _x__xx_xxx_xx_____x_xxx_, and attachments that
          // fail it get no manifest state from this method.
          filesToPack = attachments.Where(attachment => attachment._x__xx_xxx_xx_____x_xxx_).ToList();
        }
      }

      CheckExportedCount<____x_______xxx_x_x__xxx>(context, exported);
      _logger.__x__x___x_x_x_xxx__x_xx(_____x_x_x_xxxx_xxxxx__x.Info,
        context, Decode("¸}||hUMK\u0016", "+#aN'¥y\u00121;") +
                 $"{exported.Count:#,0}" + Decode(".ThWKRPR## (", @""));
      progress(_xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(Decode(@"῭ῶῩo∠ΙΑℬℬࢸॗཿႹᾚ῁ῒ⁥⃌ⷋӪ⤚", @"çðÂÆ§""Ôý"),
        new[] { exported.Count.ToString(@"N0") }), 34);

      using (var connection = _connectionManager.__x____xxx____xx__x___xx(context._x_xx___xx_xxxxxx_x))
      {
        var
          records =
            connection.__x___xxx____xx_x_______<_x_x_x_x_x__x___x_xxx__x>(context
              .__x____x__xx__x__);
        using (var writer =
               _syncDataStore.__xxx_xxx___x_xx_xxxx_x_(context._x____x_xx__xxxx___x___,
                 ___x_xxx_x___x__x_xxxx_._x__x_xx___x_xxx_x_xx_x, __xxxxxx__x_x___xx__x_xx._xxx_xx_x_x___xx_xx))
        {
          exported = _x___xx_x_x___x_xx_x__xx._x_x_x___x_xxxx___x__xxx<_x_x_x_x_x__x___x_xxx__x>(records, writer,
            count =>
            {
              if (count % 10 == 0)
              {
                progress(_xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(Decode("4\0\u000FéÿàµçÑÀØÌ±©·\u0097\u008E\u008C\u0086\u0090\u0094fmgsNFcYZ7", ").VÃz\u0003k;\u0019"),
                  new[] { count.ToString(Decode("P\u0015", "\u001DUËßâõøï\u008A")) }), 36);
              }
            });
        }
      }

      CheckExportedCount<_x_x_x_x_x__x___x_xxx__x>(context, exported);
      _logger.__x__x___x_x_x_xxx__x_xx(_____x_x_x_xxxx_xxxxx__x.Info,
        context, Decode(@"ʡᄪᄪᆅګظڛژګښ祅慒򘈑꙯стیڱڞۺۭۯ۠ܯ۝ޛޚ", "ZÉ\u0004\u00A0\u001BºX¦ò") +
                 $"{exported.Count:#,0}" + Decode(@"⡚⪨⤦⩱⻼⻼⻫⻶⻩⻔⻔⻔⻔️⍳␳⑳౿౭", "c(\\O0på"));
      progress(_xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(Decode(@"㌰㍺㌰㍺㌵㍳㌩㌩㌶㌵㌵㌼㍣㌪㍉㌱㍈㌯㍅", "gñÎ¬\u0004\u00ADM)"),
        new[] { exported.Count.ToString(@"N0") }), 36);

      using (var connection = _connectionManager.__x____xxx____xx__x___xx(context._x_xx___xx_xxxxxx_x))
      {
        // Records with an empty UserId are filtered out before export, so they never reach the
        // writer.
        var
          records =
            connection.__x___xxx____xx_x_______<___xx___xx_x_xxxx__x_x_>(context.__x____x__xx__x__)
              .Where(record => record.UserId != Guid.Empty);
        using (var writer = _syncDataStore.__xxx_xxx___x_xx_xxxx_x_(context._x____x_xx__xxxx___x___,
                 ___x_xxx_x___x__x_xxxx_._x__x_xx___x_xxx_x_xx_x, __xxxxxx__x_x___xx__x_xx._xx__x_xxxxx___x______x_))
        {
          exported = _x___xx_x_x___x_xx_x__xx._x_x_x___x_xxxx___x__xxx<___xx___xx_x_xxxx__x_x_>(records, writer,
            count =>
            {
              if (count % 10 == 0)
              {
                progress(_xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(Decode(")\u000B\nîúû¸ØÜÛÝË´¢ª\u0097®\u0082\u0083\u009F\u00ADsb|f", "%³S@ìlUÚÉW"),
                  new[] { count.ToString(Decode(";L", "©\u0010Äöñø\u001A")) }), 37);
              }
            });
        }
      }

      CheckExportedCount<___xx___xx_x_xxxx__x_x_>(context, exported);
      _logger.__x__x___x_x_x_xxx__x_xx(_____x_x_x_xxxx_xxxxx__x.Info,
        context, Decode("cUDT0=53~", @"əƅƧƘƽƬ") +
                 $"{exported.Count:#,0}" + Decode(@"Κ΍αώԢԘԤԯԼ", "e\u008Dâñ\u0082!ä#"));
      progress(_xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(Decode("(\u000C\u000Bíûä¹ÛÝÜÜÈµ\u00AD«\u0094¯\u0085\u0082\u009C¬rm}e", @""),
        new[] { exported.Count.ToString(@"N0") }), 37);

      using (var connection = _connectionManager.__x____xxx____xx__x___xx(context._x_xx___xx_xxxxxx_x))
      {
        var
          records =
            connection.__x___xxx____xx_x_______<_xx_xxx_x_x____x_x_x__xx>(context.__x____x__xx__x__);
        using (var writer = _syncDataStore.__xxx_xxx___x_xx_xxxx_x_(context._x____x_xx__xxxx___x___,
                 ___x_xxx_x___x__x_xxxx_._x__x_xx___x_xxx_x_xx_x, __xxxxxx__x_x___xx__x_xx.__x_xx_xx__xx____xxxxx_))
        {
          exported = _x___xx_x_x___x_xx_x__xx._x_x_x___x_xxxx___x__xxx<_xx_xxx_x_x____x_x_x__xx>(records, writer,
            count =>
            {
              if (count % 10 == 0)
              {
                progress(_xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(Decode(@"ᗣᗶᘼᘴᘼᘹᘬᘼࠂࠀࠎࠈࠔࠗࠃࠓࠒࠍཔݐݜݣᜭᜩᜨᜩᜲᜫᜯᜠᜲᜧ", "Ø)ítm\u0015"),
                  new[] { count.ToString(Decode("\u0091Ö", "ÌOýÅQ,¡<¤86j\u000C")) }), 38);
              }
            });
        }
      }

      CheckExportedCount<_xx_xxx_x_x____x_x_x__xx>(context, exported);
      _logger.__x__x___x_x_x_xxx__x_xx(_____x_x_x_xxxx_xxxxx__x.Info,
        context, Decode("ÏéèðÔÙÑßâ", @"") +
                 $"{exported.Count:#,0}" + Decode(@"", @""));
      progress(_xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(Decode("Y[Z^JKh\u0008,+\r\u001B\u0004\u0012\u001AÖõýùñÇÆØÉ·", ".Ðä8\u009C\u009FµÜ;"),
        new[] { exported.Count.ToString(Decode("Ö¯", "$|¤S84)\u0017\u001D,")) }), 38);

      using (var connection = _connectionManager.__x____xxx____xx__x___xx(context._x_xx___xx_xxxxxx_x))
      {
        var
          records = connection
            .__x___xxx____xx_x_______<_x_____x__x_x______xxxxx>(context
              .__x____x__xx__x__);
        using (var writer = _syncDataStore.__xxx_xxx___x_xx_xxxx_x_(context._x____x_xx__xxxx___x___,
                 ___x_xxx_x___x__x_xxxx_._x__x_xx___x_xxx_x_xx_x, __xxxxxx__x_x___xx__x_xx._xx__xxxxx_xx_xx_x_xxx_x))
        {
          exported = _x___xx_x_x___x_xx_x__xx._x_x_x___x_xxxx___x__xxx<_x_____x__x_x______xxxxx>(records, writer,
            count =>
            {
              if (count % 10 == 0)
              {
                progress(_xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(Decode("ÊîíËÙÆ\u0097\u0085¿¾º®\u0097\u008F\u0095¬ojlfhLDTK", "2\u0086 ¶à [°\u0087õm"),
                  new[] { count.ToString(@"N0") }), 39);
              }
            });
        }
      }

      CheckExportedCount<_x_____x__x_x______xxxxx>(context, exported);
      _logger.__x__x___x_x_x_xxx__x_xx(_____x_x_x_xxxx_xxxxx__x.Info,
        context, Decode("0\u0004óåãìúÂ\u008D", "Ök\u0005.¦òO§=") +
                 $"{exported.Count:#,0}" + Decode("E8\u001C\u0017ãûûùóÁØ", @""));
      progress(_xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(Decode("\u0095¯®\u008A\u009E\u0087ÔGq`xlQIWn.%-%)\u000B\u0005\u0017\n", "ºz\u001D~\u008E"),
        new[] { exported.Count.ToString(Decode("K<", "÷\u0007¯V¸]M\u009Cë%")) }), 39);

      using (var connection =
             _connectionManager.__x____xxx____xx__x___xx(context._x_xx___xx_xxxxxx_x))
      {
        var
          records =
            connection.__x___xxx____xx_x_______<_x_x_x_x___x_x_x__xxx_xx>(
              context.__x____x__xx__x__);
        using (var writer = _syncDataStore.__xxx_xxx___x_xx_xxxx_x_(context._x____x_xx__xxxx___x___,
                 ___x_xxx_x___x__x_xxxx_._x__x_xx___x_xxx_x_xx_x,
                 __xxxxxx__x_x___xx__x_xx._x_____xx__xx____x__xx__))
        {
          exported = _x___xx_x_x___x_xx_x__xx._x_x_x___x_xxxx___x__xxx<_x_x_x_x___x_x_x__xxx_xx>(records, writer,
            count =>
            {
              if (count % 10 == 0)
              {
                progress(_xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(Decode("\r7&2\u0016\u001F\\<ø÷áçèÆÎòÙÓ££°º\u0090¬\u0086\u0092\u0090r~", "ñ¡Âñ{!uË\u001C\u000Ec"),
                  new[] { count.ToString(@"N0") }), 40);
              }
            });
        }
      }

      CheckExportedCount<_x_x_x_x___x_x_x__xxx_xx>(context, exported);
      _logger.__x__x___x_x_x_xxx__x_xx(_____x_x_x_xxxx_xxxxx__x.Info,
        context, Decode("Gq`xlQIW\u001A", "Lw+\u0013xÑÙê\u009B") +
                 $"{exported.Count:#,0}" + Decode(@"ἱἦἂἱἻἡἕἋἄἕὃὑ὇Ὀὀἳᾰᾼ᾽ιῃῄῆ῅ῖ⏑⍴⎆♟♉♩⣲⥸⪐▂⯵╀⓬ⴂ⾮ⱋⱑⱟⱏⱔ┩╴╲╱╳╴┧┧┧┧┧╅╅╅╅╅▧▧▧▮◼◌", "\u0095¡¦K:\u0097"));
      progress(_xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(Decode(@"ӱӯӳӵӲӬӿӧԿԾԠԨԤԻԥԠԸԥԪԭԶԦԩԳԨԶԡԶԲԳԾԲԥԽԤԶԯ", "\u0096Xw\u0003/äl"),
        new[] { exported.Count.ToString(Decode("Ñ\u0096", ")à·Ýº£\u0008ä§¨K")) }), 40);

      using (var connection = _connectionManager.__x____xxx____xx__x___xx(context._x_xx___xx_xxxxxx_x))
      {
        var
          records = connection.__x___xxx____xx_x_______<___x__x__xxxx_xxx___x_x_>(context
            .__x____x__xx__x__);
        using (var writer =
               _syncDataStore.__xxx_xxx___x_xx_xxxx_x_(context._x____x_xx__xxxx___x___,
                 ___x_xxx_x___x__x_xxxx_._x__x_xx___x_xxx_x_xx_x, __xxxxxx__x_x___xx__x_xx._xxxxxx_xxx_x____x__xx))
        {
          exported = _x___xx_x_x___x_xx_x__xx._x_x_x___x_xxxx___x__xxx<___x__x__xxxx_xxx___x_x_>(records, writer,
            count =>
            {
              if (count % 10 == 0)
              {
                progress(_xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(Decode(@"", @""),
                  new[] { count.ToString(Decode("`\u0005", "éØ/<Êy`¿N\u0014FêvD¡iÍä")) }), 40);
              }
            });
        }
      }

      CheckExportedCount<___x__x__xxxx_xxx___x_x_>(context, exported);
      _logger.__x__x___x_x_x_xxx__x_xx(_____x_x_x_xxxx_xxxxx__x.Info,
        context, Decode("HlkM[DRZe", "±i6»T× ") +
                 $"{exported.Count:#,0}" + Decode("D-\u001B\u001CìãÊðúÊÄØÌÖ©£§", "5]+¦W«"));
      progress(_xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(Decode("1\u0003òæâã°àÔÃÕ³¼ª²\u009B\u008D\u008E\u009E\u009DEmi\u007FsM_[V.", "\u009E\u001C\u000C\u00ADu°UøÒ+Üém"),
        new[] { exported.Count.ToString(@"N0") }), 40);

      using (var connection = _connectionManager.__x____xxx____xx__x___xx(context._x_xx___xx_xxxxxx_x))
      {
        var
          records = connection.__x___xxx____xx_x_______<_xxxxxxx____xx__x_xxxxx_>(context
            .__x____x__xx__x__);
        using (var writer =
               _syncDataStore.__xxx_xxx___x_xx_xxxx_x_(context._x____x_xx__xxxx___x___,
                 ___x_xxx_x___x__x_xxxx_._x__x_xx___x_xxx_x_xx_x, __xxxxxx__x_x___xx__x_xx._xx_x___x__xx_xxx___x_x_))
        {
          exported = _x___xx_x_x___x_xx_x__xx._x_x_x___x_xxxx___x__xxx<_xxxxxxx____xx__x_xxxxx_>(records, writer,
            count =>
            {
              if (count % 10 == 0)
              {
                progress(_xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(Decode("¾{z~jk\u0008hLK-;$2:#\u0005\u0016\u0016åÁáåéÅÅÑÜ³", ""),
                  new[] { count.ToString(Decode("ë\u009C", "")) }), 40);
              }
            });
        }
      }

      CheckExportedCount<_xxxxxxx____xx__x_xxxxx_>(context, exported);
      _logger.__x__x___x_x_x_xxx__x_xx(_____x_x_x_xxxx_xxxxx__x.Info,
        context, Decode("iKJ.:;39D", "ÝÃ-]Úun¾y") +
                 $"{exported.Count:#,0}" + Decode("", ""));
      progress(_xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(Decode("\"\u0016\u0005\u0013ñþ¿ÝçÖÂÆÏ§\u00AD\u0096¾»\u0089\u0088º\u0094q}qy}@_", ""),
        new[] { exported.Count.ToString(Decode("¢Ã", "")) }), 40);

      // additionalRecords are written with no progress callback and no count check, and the logged
      // count comes from the input list. With the short overload this list is empty.
      using (var writer = _syncDataStore.__xxx_xxx___x_xx_xxxx_x_(context._x____x_xx__xxxx___x___,
               ___x_xxx_x___x__x_xxxx_._x__x_xx___x_xxx_x_xx_x, __xxxxxx__x_x___xx__x_xx._x__xx_x_x_x__xx___x__x))
      {
        _x___xx_x_x___x_xx_x__xx._x_x_x___x_xxxx___x__xxx(additionalRecords, writer);
      }

      _logger.__x__x___x_x_x_xxx__x_xx(_____x_x_x_xxxx_xxxxx__x.Info,
        context, Decode(@"ৈহ০ৈ২১আ়ট০ঔড১ডলথচ৪ঌাঅঈইউήΦήΦήΞΛΓΚΛΈΈΏΨΧΘϹЁДϾΣΊткλ", "Zù¶D²p") +
                 $"{additionalRecords.Count}" +
                 Decode("á\u008A½·´\u008Aª\u0091\u009Ad{|SsPY[\\3", @"ٚ٪ٚ٪٪ٕ٪ٕٛۍۊۅۈ۠ݬۨ۰ݯݷތ݉ݝݘݱݺ"));
      // Reported once all record files are closed and before any blob is opened.
      progress(_xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(Decode("\u0085¿¾º®\u0097Ä´\u0080ph|ayGhCYV(\u000C78\u0007\u001A\u0003", "ë#Èè"), 0, false), 41);


      // The zip stays open for the packing loop, the manifest and the stored file copies, and it
      // is disposed before the result fields are read.
      using (var zip = _syncDataStore._xx__xx_x__x_xx______x(context._x____x_xx__xxxx___x___,
               ___x_xxx_x___x__x_xxxx_._x__x_xx___x_xxx_x_xx_x))
      {
        // entryNames keeps two files from being written under the same zip entry name.
        var entryNames = new HashSet<string>();
        // packed counts every file that gets past the blob check, skipped duplicates included, and
        // drives both the progress formula and the final Info log.
        var packed = 0;
        foreach (var file in filesToPack)
        {
          // Each blob is opened and disposed per file, so only one is held open at a time.
          using (var blob = _blobStore.____x_xxxx__xxx_x_x____x(
                   context._x_xx___xx_xxxxxx_x, file))
          {
            // A blob failing this check is marked ExcludedMissing and logged as an error. The
            // continue skips the packed increment, so missing blobs are left out of the progress
            // figure and the logged total.
            if (!blob._xx_xx_x__xxxxxxxxxx_xx)
            {
              manifest.AttachmentFileStates[file.Id] = _x_x_x____xxxx____x__.ExcludedMissing;
              _logger.__x__x___x_x_x_xxx__x_xx(_____x_x_x_xxxx_xxxxx__x.Error,
                context, Decode("ÓíÔÂÃÅÈª¤¶ø«\u0089Í\u0095\u009Fg*PlkGN\\V''$w<\t\u0003\u0011Zõç¯÷ïÇÃÛÏ¥ëî·©\u0097Ê\u0085\u0090e'lysA\nUWZ5m:4\u0016I\u0015\u000F\u0017öø½ºèì\u0095\u0096", "\u0008\u009B¢L4&") +
                         $"{file.Id}" + Decode(@"֐חְ֬כ֛עלדצ֕ך", "/\u0082z\u0097/d") + file.Location);
              continue;
            }

            string entryName;
            // Every entry name starts with the file's SourceId and a separator, followed by a path
            // built according to Type. The first two types and the fallback append Location; the
            // other branches first add fixed path constants.
            if (file.Type == ___xx__xxx_x_x_x___xxxxx._xx_xxx__xx_xxxx_x_xx ||
                file.Type == ___xx__xxx_x_x_x___xxxxx._x____x_x_xxxx_xxx_x_x_)
            {
              entryName = $"{file.SourceId}" + Decode("û", "\u009Bbêëü¬<ô\u008DÌ") +
                          WelreLio.garvabex.__xxxxxxx____x_xx_x_._xx__x_____x____xxx_x._x__x_xx__x_xx_xx_xxxxx_ +
                          Decode("\u0011", @"") + file.Location;
            }
            else if (file.Type == ___xx__xxx_x_x_x___xxxxx._xxx_xxxx___xx_x___xxx_)
            {
              entryName = $"{file.SourceId}" + Decode("\u008E", @"ɂɋȾɆɅɉɐɊ") +
                          WelreLio.garvabex.__xxxxxxx____x_xx_x_._xx__x_____x____xxx_x._xxx___xx___xxxxx______ +
                          Decode("Ó", @"") +
                          WelreLio.garvabex.__xxxxxxx____x_xx_x_._xx__x_____x____xxx_x.____x_x_x___x_x____x_xxx +
                          Decode("n", "JÐQÔ\u0015Xº") + file.Location;
            }
            else if (file.Type == ___xx__xxx_x_x_x___xxxxx.___xx___xxxxx_xx_x_xxx)
            {
              entryName = $"{file.SourceId}" + Decode("Ç", "vÓf8z") +
                          WelreLio.garvabex.__xxxxxxx____x_xx_x_._xx__x_____x____xxx_x._xxx___xx___xxxxx______ +
                          Decode("ß", "æ\u0010úþ»)Ù") +
                          file.Location;
            }
            else if (file.Type == ___xx__xxx_x_x_x___xxxxx.__xxxxxx__xxx_x_________)
            {
              // This branch uses only fixed constants after SourceId and not Location. A second
              // file of this type with the same SourceId therefore produces the same name and is
              // skipped as a duplicate below.
              entryName = $"{file.SourceId}" + Decode("*", "îÅæit") +
                          WelreLio.garvabex.__xxxxxxx____x_xx_x_._xx__x_____x____xxx_x._xxx___xx___xxxxx______ +
                          Decode("g", @"") +
                          WelreLio.garvabex.__xxxxxxx____x_xx_x_._xx__x_____x____xxx_x._x______x_x____xx__xx_xx;
            }
            else
            {
              entryName = $"{file.SourceId}" + Decode("l", @"dl~tkjxtaxcf!|q") + file.Location;
            }


            // A duplicate name is only warned about. The file is not written, but it still falls
            // through to be marked Included and counted in packed.
            if (entryNames.Contains(entryName))
            {
              _logger.__x__x___x_x_x_xxx__x_xx(
                _____x_x_x_xxxx_xxxxx__x.Warn,
                context, Decode("ðØÈ\u009F££\u00A0©\u009BÉ\u0091\u009B\u008Cclpb\u0002LH^M1?iz", "¿ÇÌV¶OÎU") +
                         entryName + Decode("]ZÅýÿúôÇÊÆÜà¦º¡½\u0080\u0082\u009C\u009Dns.gy@EC\\\u001F \"&{\u0003\u001D\u0004\u0016\u001DíáöôÕ\u0088", @"Е") +
                         $"{file.Id}" + Decode("þ", "óÌÒ.\u0082R¼>Cù"));

            }
            else
            {
              entryNames.Add(entryName);

              // Level 6 is the default. Under either Glo scope, a file whose lowercased extension
              // is in StoredExtensions is stored at level 0. Path.GetExtension keeps the leading
              // dot, so "Report.TXT" is checked as ".txt".
              var compressionLevel = 6;
              if (_options.__xx____xxxxxx__x__xxx__
                  is
                  __xxx_xxx_x___xxx_xx__xx.AllAssignmentsAndAttachmentsInGlo or __xxx_xxx_x___xxx_xx__xx
                    .OnlyAssignmentsInGlo)
              {
                var extension = Path.GetExtension(entryName).ToLower();
                if (StoredExtensions.Contains(extension))
                {
                  compressionLevel = 0;
                }
              }

              // The blob's stream is handed to the zip helper while the blob's using block is
              // still open.
              WelreLio.garvabex.__xxxxxxx____x_xx_x_._xx__x_____x____xxx_x.___xx_x_x_x_xx_xxxx(zip, entryName,
                blob._xxxxxxx_xx_xxxxx_x____x, compressionLevel);
            }

            manifest.AttachmentFileStates[file.Id] = _x_x_x____xxxx____x__.Included;
          }

          packed++;
          // Every tenth packed file reports 40 plus the packed share of 30 points. With 200 files,
          // packed = 50 gives 40 + 50/200*30 = 47.5. The double cast avoids integer division,
          // which would give 0 until every file was packed.
          if (packed % 10 == 0)
          {
            progress(_xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(
                Decode("¶\u0082rfbc0`TCU3<*2\u001C\u0010\u001F\u0013\u001AèêëûèåÃÝÝÌ", "\u0008\u0083·°d¼¥"),
                new[] { packed.ToString(Decode("e\u0002", "Ç\\\u000Eøþ\u0002¥\n")), filesToPack.Count.ToString(@"N0") }),
              40 + (double)packed / filesToPack.Count * 30);
          }
        }

        // The logged total is packed, so missing blobs are excluded and skipped duplicates are
        // included.
        _logger.__x__x___x_x_x_xxx__x_xx(_____x_x_x_xxxx_xxxxx__x.Info,
          context, Decode("`TCU3<*2}", "\u0018&j|\u0003ã") + $"{packed}" +
                   Decode(@"ܾܓܨܙܯلُيْٝوٰٗيڟ", "nHü\u0089"));
        {
          // The manifest is written only now, after the loop has set a state for each packed,
          // missing or light-excluded file. Its writer is closed before the manifest is copied
          // into the zip.
          using (var writer =
                 _syncDataStore.__xxx_xxx___x_xx_xxxx_x_(context._x____x_xx__xxxx___x___,
                   ___x_xxx_x___x__x_xxxx_._x__x_xx___x_xxx_x_xx_x, __xxxxxx__x_x___xx__x_xx.____xx__x_x_x____xxx_x__))
          {
            _x___xx_x_x___x_xx_x__xx._x_x_x___x_xxxx___x__xxx(new[] { manifest }, writer);
          }

          // The array names the thirteen stored files written above, the manifest first. Each one
          // is copied into the zip under its own name at level 6.
          foreach (var storedFile in new[]
                   {
                     __xxxxxx__x_x___xx__x_xx.____xx__x_x_x____xxx_x__, __xxxxxx__x_x___xx__x_xx._____x_x_xx__x_xxxx_xx_x,
                     __xxxxxx__x_x___xx__x_xx.__x_xx_x_xxxx__xxxx__x_,
                     __xxxxxx__x_x___xx__x_xx._xxxx___xxxxxx_x_x___, __xxxxxx__x_x___xx__x_xx._x___x_x_____x______x__,
                     __xxxxxx__x_x___xx__x_xx._xxx_xx_x_x___xx_xx, __xxxxxx__x_x___xx__x_xx._xx__x_xxxxx___x______x_,
                     __xxxxxx__x_x___xx__x_xx.__x_xx_xx__xx____xxxxx_,
                     __xxxxxx__x_x___xx__x_xx._xx__xxxxx_xx_xx_x_xxx_x,
                     __xxxxxx__x_x___xx__x_xx._x_____xx__xx____x__xx__,
                     __xxxxxx__x_x___xx__x_xx._x__xx_x_x_x__xx___x__x, __xxxxxx__x_x___xx__x_xx._xxxxxx_xxx_x____x__xx,
                     __xxxxxx__x_x___xx__x_xx._xx_x___x__xx_xxx___x_x_
                   })
            AddStoredFile(zip, context._x____x_xx__xxxx___x___, storedFile);

          _logger.__x__x___x_x_x_xxx__x_xx(_____x_x_x_xxxx_xxxxx__x.Info,
            context, Decode("ÏßÜÔ\u0081ÎÆÚØ·ë³½\u0084\u0082\u008AÕ\u0088k+}lTW[A", "H\u0094w1ºïFîc\u0018¤\\"));
        }
      }

      // Both result fields are computed after the zip using block has ended, from the other store
      // kind and a fixed file name.
      result.__xxxxx____xx_x_x__x__x_ = _syncDataStore.__x_xx__xxxxxxxxx_xxxxxx(context._x____x_xx__xxxx___x___,
         ___x_xxx_x___x__x_xxxx_.__x______x___xxx__x___xx,
         WelreLio.garvabex.__xxxxxxx____x_xx_x_._xx__x_____x____xxx_x._x__xx_xxxx_____xx___xx);

      // Opened read-only with both offsets 0, and disposed as soon as the helper has returned its
      // value.
      using (var stream =
             _syncDataStore.__x__x__x__x_xx_xx_x_x_(context._x____x_xx__xxxx___x___,
               ___x_xxx_x___x__x_xxxx_.__x______x___xxx__x___xx,
               WelreLio.garvabex.__xxxxxxx____x_xx_x_._xx__x_____x____xxx_x._x__xx_xxxx_____xx___xx,
               FileAccess.Read, 0L, 0L))
      {
        result.__xx_x____________x__x_ = WelreLio._x__x____xx___x__x_xx_x_._xx___x_xxxx_xx_x_xx____._xx_x_x__xx_xx___xx_x_xx(stream);
      }

      return result;
    }

    /// <summary>
    /// Copies one stored file of the brain's sync data into the zip under the same name at level 6.
    /// It reads whatever the earlier writer left, so that writer must already be disposed.
    /// </summary>
    private void AddStoredFile(ZipOutputStream zip, Guid brainId,
      string fileName)
    {
      using (Stream e = _syncDataStore.__x__x__x__x_xx_xx_x_x_(brainId,
               ___x_xxx_x___x__x_xxxx_._x__x_xx___x_xxx_x_xx_x,
               fileName, FileAccess.Read, 0L, 0L))
      {
        WelreLio.garvabex.__xxxxxxx____x_xx_x_._xx__x_____x____xxx_x.___xx_x_x_x_xx_xxxx(zip, fileName, e, 6);
      }
    }
  }
}
