/*
 * Exports a brain's changed records and attachment files into one zip archive, then reports the
 * archive's length and hash. Export goes through a fixed sequence of record kinds. For each kind
 * it opens its own connection, writes the records to a text file in the sync data store, checks
 * the written count against storage through VerifyRecordCount, and reports progress. Attachment
 * records are also merged, sorted and filtered into the list of files to zip. The archive then
 * gets the attachment files, the manifest whose per-attachment states were filled while zipping,
 * and every record file, and it is closed before it is measured and hashed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;
using WelreLio.Core.Blobs;
using WelreLio.Core.Data;
using WelreLio.Core.Files;
using WelreLio.Core.Model;
using WelreLio.Hashing;

namespace WelreLio.Core.Export
{

	/// <summary>
	/// Holds its collaborators as read-only fields, so one instance can run Export repeatedly, and
	/// every run builds its own manifest, result and connections.
	/// </summary>
	public class BrainExporter
	{
		/// <summary>
		/// Lower-cased extensions, including the leading dot, that Export stores in the zip without
		/// compression when attachment conversion is on; filled once by the static constructor.
		/// </summary>
		private static readonly string[] CompressedExtensions;

		/// <summary>
		/// Created in the constructor from the logger provider, and used for the warnings and
		/// counts logged through an export.
		/// </summary>
		private readonly IDataExchangeLogger _logger;

		/// <summary>
		/// Only ConvertAttachmentCompressibleFilesMode is read here, both when extra attachments
		/// are merged in and when a zip compression level is picked.
		/// </summary>
		private readonly ExportSettings _settings;

		/// <summary>
		/// Each record kind, each count check and GetThoughts opens and disposes its own connection
		/// through this manager rather than sharing one.
		/// </summary>
		private readonly IBrainDataConnectionManager _connectionManager;

		private readonly IBrainFilePathResolverFactory _filePathResolverFactory;

		/// <summary>
		/// Gives the attachment content streams that are copied into the zip.
		/// </summary>
		private readonly ICoreBlobStore _blobStore;

		/// <summary>
		/// Creates the per-export text files and zip, and later reopens the text files and the
		/// finished archive by export id and kind.
		/// </summary>
		private readonly ISyncDataStore _syncDataStore;

		/// <summary>
		/// Runs once per process before first use of the class, so the extension table and the
		/// encoding registration are in place before any export.
		/// </summary>
		static BrainExporter()
		{
			// The entries are kept in encoded form and turned into text once by DecodeString, so
			// the lookup during zipping compares plain strings.
			CompressedExtensions = new string[7]
			{
				DecodeString("¾þíÊ", "õlÔYÛ6N\u0003'C"),
				DecodeString("\u008AÁÂÞ", "¥\u000B«HCþ\u0091ÆkÌ"),
				DecodeString("z6\u0012]", "°;\u0093ÔEÁ"),
				DecodeString("¢ãôÆ", "µ\u0080,*H\\õ\u0012"),
				DecodeString("£ãúÔ", "\u0004\u000B7GÓ#5g×\u0097"),
				DecodeString("`\"9\u0001\u001A", "\u000CÔtøv\u009Bê»\u00A0\u0082"),
				DecodeString("\u0099Ä¬¼", "îÇY§õ'\u008E7ô³")
			};
			// Registers the code-page encodings with the process-wide Encoding registry, which
			// makes them available to Encoding.GetEncoding everywhere in the process, not only in
			// this class.
			Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
		}

		/// <summary>
		/// Only stores its dependencies and creates the logger, so nothing is opened or written
		/// until Export is called.
		/// </summary>
		public BrainExporter(ExportSettings settings, ICoreBlobStore blobStore, ISyncDataStore syncDataStore, IBrainDataConnectionManager connectionManager, IBrainFilePathResolverFactory filePathResolverFactory, IDataExchangeLoggerProvider loggerProvider)
		{
			_settings = settings;
			_connectionManager = connectionManager;
			_filePathResolverFactory = filePathResolverFactory;
			_blobStore = blobStore;
			_syncDataStore = syncDataStore;
			_logger = loggerProvider.CreateLogger(DecodeString("ÿÚÜ\u0082µ¯¼²Í©\u009E\u008Ae)JthBoI[W'#3>L#\u0003\u0018\u0010ÀôãõÓÜÊÄ", "×ìøíe\u000E\u000B§"));
		}

		/// <summary>
		/// Turns stored text into readable text at runtime by XOR-ing each character with a value
		/// taken from the key and the position. For example, if the first four key characters add
		/// up to 300, the character at index 2 is XOR-ed with (300 + 2 * 7) % 255 = 59. Only the
		/// first four key characters matter, so the key must be at least four characters long.
		/// </summary>
		private static string DecodeString(string encoded, string key)
		{
			// The seed is the sum of the first four key characters, narrowed to a char, so any
			// further key characters have no effect.
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = encoded.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				// The mask steps by 7 per position and wraps modulo 255, so it stays below 255 and
				// repeats every 255 characters.
				array[i] = (char)(array[i] ^ ((c + i * 7) % 255));
			}
			return new string(array);
		}

		/// <summary>
		/// Checks that the number of records the writer returned for a kind matches what the store
		/// holds for the same records, and only logs a warning on a mismatch, so an export is never
		/// aborted here.
		/// </summary>
		private void VerifyRecordCount<T>(ExportContext context, List<SyncRecord> records) where T : BrainEntity
		{
			IEnumerable<SyncRecord> enumerable;
			// A sync point of DateTime.MinValue means a full export, so every written record
			// counts; otherwise only records changed inside the sync window are compared.
			if (context.SyncPoint.NewSyncPointDateTime == DateTime.MinValue)
			{
				enumerable = records;
			}
			else
			{
				// Widening the cut-off by SyncPointMargin keeps changes that fall just before the
				// new sync point. With a 5 minute margin and a sync point of 10:00, a record
				// modified at 9:57 is still counted.
				DateTime since = context.SyncPoint.NewSyncPointDateTime - SyncConstants.SyncPointMargin;
				// A record counts if either its modified or its deleted time falls in the window,
				// so deletions are compared too.
				enumerable = from record in records
					where record.ModifiedDateTime >= since || record.DeletedDateTime >= since
					select record;
			}
			using BrainDataConnection connection = _connectionManager.OpenConnection(context.Brain);
			// The filtered sequence is lazy, so it is evaluated once here and again inside
			// CountStoredRecords.
			int count = enumerable.Count();
			int storedCount = connection.CountStoredRecords<T>(context, enumerable);
			if (storedCount != count)
			{
				_logger.Log(ExchangeLogLevel.Warn, context, DecodeString("æÒÁÝÜ²¨°û\u0096\u0086Ð\u0082\u008Ebl`~\u0002zIY]\u0016)=.(\u000CO\u0019\u001B¤", "") + $"{count:#,0}" + DecodeString("", "") + $"{storedCount:#,0}" + DecodeString("¦", ""), 80);
			}
		}

		/// <summary>
		/// Lazily yields the changed thoughts and drops any whose Name is null, logging a warning
		/// with its id. The connection opens only when enumeration starts and closes when it
		/// finishes or is abandoned. Export relies on this, because RecordWriter drains the
		/// sequence while the thoughts file is open.
		/// </summary>
		private IEnumerable<ThoughtRecord> GetThoughts(ExportContext context)
		{
			using BrainDataConnection connection = _connectionManager.OpenConnection(context.Brain);
			foreach (ThoughtRecord thought in connection.GetChangedRecords<ThoughtRecord>(context.SyncPoint))
			{
				if (thought.Name == null)
				{
					_logger.Log(ExchangeLogLevel.Warn, context, DecodeString("", "ºÊd©lã!¬\u000B\u0094") + $"{thought.Id}", 93);
				}
				else
				{
					yield return thought;
				}
			}
		}

		/// <summary>
		/// Convenience overload that runs the full export with an empty list of additional records.
		/// </summary>
		public ExportResult Export(ExportContext context, bool lightExport, Action<string, double> progress)
		{
			return Export(context, new List<AdditionalRecord>(), lightExport, progress);
		}

		/// <summary>
		/// Produces the export archive for context.ExportId and returns its length, hash and
		/// attachment warnings. Steps run in a fixed order: the record files, then the attachment
		/// files in the zip, then the manifest and the record files in the zip, then measuring the
		/// archive. Progress goes from 10 up to 70 percent.
		/// </summary>
		public ExportResult Export(ExportContext context, List<AdditionalRecord> additionalRecords, bool lightExport, Action<string, double> progress)
		{
			ExportResult result = new ExportResult();
			// The manifest records the brain and exchange format version 5. Its
			// AttachmentFileStates map is filled while attachments are selected and zipped, so it
			// is written only after that loop ends.
			ExportManifest manifest = new ExportManifest
			{
				BrainId = context.BrainId,
				ExchangeFormatVersion = 5
			};
			// Reused for every record kind, so it always holds the records most recently written,
			// which the count check and logs that follow use.
			List<SyncRecord> list;
			using (StreamWriter streamWriter = _syncDataStore.CreateTextFile(context.ExportId, SyncDataKind.Export, ExportFileNames.ThoughtsFile))
			{
				list = RecordWriter.WriteRecords(GetThoughts(context), streamWriter,
					delegate(int count)
					{
						// Reports every tenth record written. For example, counts 10, 20 and 30
						// trigger an update, but 15 does not. This same pattern is used for every
						// record kind.
						if (count % 10 == 0)
						{
							progress(ResourceText.Format(DecodeString("¹¦¦\u0082´°±¯§¤¢²\u009C¥¡¡¡§¢\u009E\u0090\u0090\u0090", "Òù\u0095Î$ÅÂ¿¢#"), new string[1] { count.ToString(DecodeString("¥Â", "\nÖ=Íü")) }), 10.0);
						}
					});
			}
			// Checks before the next kind replaces the list, because the count check needs the
			// thought records just written.
			VerifyRecordCount<ThoughtRecord>(context, list);
			_logger.Log(ExchangeLogLevel.Info, context, DecodeString("{=<<(\u0015\r\u000BV", "S8\u0018\u009A)ýòÖÅ") + $"{list.Count:#,0}" + DecodeString("", "À\u000Cì\u0094-&¡K"), 131);
			progress(ResourceText.Format(DecodeString("\n.-\u000B\u0019\u0006WÅÿþúî×ÏÕì×©¸³³\u0096\u009A", "×M\u008B\u009E1x\u00A0w"), new string[1] { list.Count.ToString(DecodeString("^'", "ýa\u000E¢")) }), 10.0);
			using (BrainDataConnection connection = _connectionManager.OpenConnection(context.Brain))
			{
				IEnumerable<LinkRecord> links = connection.GetChangedRecords<LinkRecord>(context.SyncPoint);
				using (StreamWriter streamWriter = _syncDataStore.CreateTextFile(context.ExportId, SyncDataKind.Export, ExportFileNames.LinksFile))
				{
					list = RecordWriter.WriteRecords(links, streamWriter, delegate(int count)
					{
						if (count % 10 == 0)
						{
							progress(ResourceText.Format(DecodeString("", ""), new string[1] { count.ToString(DecodeString("c\u0004", "")) }), 20.0);
						}
					});
				}
			}
			VerifyRecordCount<LinkRecord>(context, list);
			_logger.Log(ExchangeLogLevel.Info, context, DecodeString("@tcuS\\JR\u001D", "£\"¼\u0082\u00AD\u008Bo") + $"{list.Count:#,0}" + DecodeString("´×ËÇÛÄ", ""), 149);
			progress(ResourceText.Format(DecodeString("·\u0081qg}b3aSBV23+1\u0010\n\u0004\u001A\u000B", "\u009CKÅE!y. \u0017\u008Bjìã"), new string[1] { list.Count.ToString(DecodeString("\0e", "àÈ\u0093\u0011+8")) }), 20.0);
			using (BrainDataConnection connection = _connectionManager.OpenConnection(context.Brain))
			{
				IEnumerable<NoteRecord> notes = connection.GetChangedRecords<NoteRecord>(context.SyncPoint);
				using (StreamWriter streamWriter = _syncDataStore.CreateTextFile(context.ExportId, SyncDataKind.Export, ExportFileNames.NotesFile))
				{
					list = RecordWriter.WriteRecords(notes, streamWriter, delegate(int count)
					{
						if (count % 10 == 0)
						{
							progress(ResourceText.Format(DecodeString("wA0(<!r&\u0012\u0001\u0017\ròèðÈÇÝÄÞÐ¢¿", "8õ¼Gø\nT\u0001\u0003\u00ADt\u000B,"), new string[1] { count.ToString(DecodeString("\u0095Ò", "")) }), 25.0);
						}
					});
				}
			}
			VerifyRecordCount<NoteRecord>(context, list);
			_logger.Log(ExchangeLogLevel.Info, context, DecodeString(">úùÿåêÀÈ\u0093", "-A£iÓ¡\u0087¶\u00AD\u0099h°þ") + $"{list.Count:#,0}" + DecodeString("\0tKAH*$6+", ""), 167);
			progress(ResourceText.Format(DecodeString("ÊîíËÙÆ\u0097\u0085¿¾º®\u0097\u008F\u0095«esz|rDY", "\u0091XWN<S!"), new string[1] { list.Count.ToString(DecodeString("\u008E÷", "")) }), 25.0);
			List<AttachmentRecord> attachmentsToZip;
			using (BrainDataConnection connection = _connectionManager.OpenConnection(context.Brain))
			{
				// Materialised into a list because it is extended, sorted and filtered several
				// times below.
				List<AttachmentRecord> attachments = connection.GetChangedRecords<AttachmentRecord>(context.SyncPoint).ToList();
				AttachmentConvertMode convertMode = _settings.ConvertAttachmentCompressibleFilesMode;
				// Extra attachment ids are merged only when conversion to HEIC or AVIF is
				// configured, and only if the context supplies such ids.
				bool convertible = convertMode == AttachmentConvertMode.ToHeic || convertMode == AttachmentConvertMode.ToAvif;
				if (convertible && context.AdditionalAttachmentIds != null)
				{
					List<Guid> missingIds = new List<Guid>();
					foreach (Guid attachmentId in context.AdditionalAttachmentIds)
					{
						// Ids already among the changed attachments are only logged, so no record
						// is written twice.
						if (attachments.Any((AttachmentRecord attachment) => attachment.Id == attachmentId))
						{
							_logger.Log(ExchangeLogLevel.Info, context, DecodeString("", "ldGUxl") + $"{attachmentId}" + DecodeString("\u0084É×Ú¡²½°ü\u008A\u009EÑ\u0091s'oynFKUA\u001F6,&/B\u0006\u0016W\níé³þÄÄÛ×\u0093", ""), 186);
						}
						else
						{
							missingIds.Add(attachmentId);
						}
					}
					// Only the ids not found among the changed records are fetched. They are added
					// as a set, so repeated ids in the context are fetched once.
					List<AttachmentRecord> additionalAttachments = connection.GetRecordsByIds<AttachmentRecord>(new HashSet<Guid>(missingIds));
					attachments.AddRange(additionalAttachments);
				}
				// Sorting by Id gives the attachments file and the zip a stable order whatever
				// order the changed and extra records came in.
				attachments = attachments.OrderBy(attachment => attachment.Id).ToList();
				// Invalid attachments only set a result flag and are logged; they are still
				// written to the attachments file below.
				List<AttachmentRecord> invalidAttachments = attachments.Where(attachment => attachment.IsInvalid()).ToList();
				if (invalidAttachments.Count > 0)
				{
					result.HasInvalidAttachments = true;
					foreach (AttachmentRecord item in invalidAttachments)
					{
						_logger.Log(ExchangeLogLevel.Warn, context, DecodeString("«\u009D\u0097f*wwm\u0006l@O#*8:;\u000B\u0018S", "") + $"{item.Id}" + DecodeString("", "ñ¿Ò\u0081\"©") + item.Location, 209);
					}
				}
				// Flags file attachments whose Location is longer than 150 characters, so a length
				// of 151 is reported and 150 is not. All of them are gathered into one warning
				// that lists each source id with its location.
				List<AttachmentRecord> longPathAttachments = attachments.Where(attachment => attachment.IsFile && attachment.Location.Length > 150).ToList();
				if (longPathAttachments.Count > 0)
				{
					result.HasLongAttachmentPaths = true;
					StringBuilder stringBuilder = new StringBuilder();
					foreach (AttachmentRecord item in longPathAttachments)
					{
						stringBuilder.Append(DecodeString("", "dL6à") + item.SourceId + DecodeString("", "ú\u000Ei;\u000C\u0002IÆu\\ÅûÃ\u000C") + item.Location + DecodeString("-", "\u000B«ë\u0084O&×\u0007Ê"));
					}
					string text = stringBuilder.ToString();
					_logger.Log(ExchangeLogLevel.Warn, context, DecodeString("", "þvïÙBd1`Z\u0007³") + $"{longPathAttachments.Count}" + DecodeString("L\u001A\u0014õíýøüÈ\u008BÓÍ´¦\u00AD½±\u0086\u0084\u0085\u008B pgat\u0003F^VXf=5/\n\u001AJ}", "³)l#h\u0011Kã") + text, 222);
				}
				// Every attachment record is written, including invalid ones and ones whose file
				// will not be zipped, so the record list and the zip contents can differ.
				using (StreamWriter streamWriter = _syncDataStore.CreateTextFile(context.ExportId, SyncDataKind.Export, ExportFileNames.AttachmentsFile))
				{
					list = RecordWriter.WriteRecords(attachments, streamWriter, delegate(int count)
					{
						if (count % 10 == 0)
						{
							progress(ResourceText.Format(DecodeString("ÊîíËÙÆ\u0097\u0085¿¾º®\u0097\u008F\u0095¹tsovtNO_LL", "O\u009DÉØs\u009BÖ½Ïo"), new string[1] { count.ToString(DecodeString("/X", "Ú#@#1¸W\u0002")) }), 34.0);
						}
					});
				}
				// A light export zips only attachments marked for light export and marks the rest
				// as ExcludedLight in the manifest. A full export keeps those with IncludeInExport
				// and adds no manifest state for the others.
				if (lightExport)
				{
					attachmentsToZip = new List<AttachmentRecord>();
					foreach (AttachmentRecord item in attachments)
					{
						if (item.IncludeInLightExport)
						{
							attachmentsToZip.Add(item);
						}
						else
						{
							manifest.AttachmentFileStates[item.Id] = AttachmentFileState.ExcludedLight;
						}
					}
				}
				else
				{
					attachmentsToZip = attachments.Where(attachment => attachment.IncludeInExport).ToList();
				}
			}
			// attachmentsToZip was materialised inside the using block, so it is still valid after
			// the connection closes.
			VerifyRecordCount<AttachmentRecord>(context, list);
			_logger.Log(ExchangeLogLevel.Info, context, DecodeString("", ">\u0096Ñ:ô¹×\u009F³L ") + $"{list.Count:#,0}" + DecodeString("", "ÆK@ü"), 255);
			progress(ResourceText.Format(DecodeString("hLK-;$y\u001B\u001D\u001C\u001C\u0008õíë×éÐÊÑÑ\u00AD¢\u00A0¡¯", ""), new string[1] { list.Count.ToString(DecodeString("\u0088ý", "")) }), 34.0);
			using (BrainDataConnection connection = _connectionManager.OpenConnection(context.Brain))
			{
				IEnumerable<TagRecord> tags = connection.GetChangedRecords<TagRecord>(context.SyncPoint);
				using (StreamWriter streamWriter = _syncDataStore.CreateTextFile(context.ExportId, SyncDataKind.Export, ExportFileNames.TagsFile))
				{
					list = RecordWriter.WriteRecords(tags, streamWriter, delegate(int count)
					{
						if (count % 10 == 0)
						{
							progress(ResourceText.Format(DecodeString("\t+*\u000E\u001A\u001BX8üûýëÔÂÊøÓ§£·±¼\u0087\u0099\u009D\u0094mF~\u007Fl", "Z?Jh2"), new string[1] { count.ToString(DecodeString("å\u0082", "")) }), 36.0);
						}
					});
				}
			}
			VerifyRecordCount<TagRecord>(context, list);
			_logger.Log(ExchangeLogLevel.Info, context, DecodeString("", "èL\u0018ò!®õ¯") + $"{list.Count:#,0}" + DecodeString("\u0010zQ!%53\u0002\t\u001B\u001F\u0012êÇýþÓ", ""), 273);
			progress(ResourceText.Format(DecodeString("+\r\u000Cìøå¶ÚÞÝÛÉ¶¬´\u009A±\u0081\u0085\u0095\u0093ahd~qK`\\]2", ""), new string[1] { list.Count.ToString(DecodeString("À¥", "")) }), 36.0);
			using (BrainDataConnection connection = _connectionManager.OpenConnection(context.Brain))
			{
				// User states with an empty UserId are filtered out before writing, so they are
				// neither written nor counted.
				IEnumerable<UserStateRecord> userStates = connection.GetChangedRecords<UserStateRecord>(context.SyncPoint).Where(userState => userState.UserId != Guid.Empty);
				using (StreamWriter streamWriter = _syncDataStore.CreateTextFile(context.ExportId, SyncDataKind.Export, ExportFileNames.UserStatesFile))
				{
					list = RecordWriter.WriteRecords(userStates, streamWriter, delegate(int count)
					{
						if (count % 10 == 0)
						{
							progress(ResourceText.Format(DecodeString("¸}||hU\u0006jNM+9&<\u0004%\u001C\u0014\u0015íßâýíÕ", "ª²êµA/x"), new string[1] { count.ToString(DecodeString("\u0098í", "§Êkø\u0005RR")) }), 37.0);
						}
					});
				}
			}
			VerifyRecordCount<UserStateRecord>(context, list);
			_logger.Log(ExchangeLogLevel.Info, context, DecodeString(">úùÿåêÀÈ\u0093", "") + $"{list.Count:#,0}" + DecodeString("Ö¿wmztt[JDN", "×!\u00A0]Ð\u009F¨"), 293);
			progress(ResourceText.Format(DecodeString("âÖÅÓ±¾ÿ\u009D§\u0096\u0082\u0086\u008FfnSj~OCaH';#", "\u00AD\u0019\t×\u0008±¸Ês\\o"), new string[1] { list.Count.ToString(DecodeString("Õ\u0092", " Ö\u0080$64àC\u0016")) }), 37.0);
			using (BrainDataConnection connection = _connectionManager.OpenConnection(context.Brain))
			{
				IEnumerable<CalendarEventRecord> calendarEvents = connection.GetChangedRecords<CalendarEventRecord>(context.SyncPoint);
				using (StreamWriter streamWriter = _syncDataStore.CreateTextFile(context.ExportId, SyncDataKind.Export, ExportFileNames.CalendarEventsFile))
				{
					list = RecordWriter.WriteRecords(calendarEvents, streamWriter, delegate(int count)
					{
						if (count % 10 == 0)
						{
							progress(ResourceText.Format(DecodeString("}G6\"&/L,\u0008\u0007\u0011÷øöþòÑÁÕí«¢¼\u00AD\u0093", "3\u0093Æª\u00A0u"), new string[1] { count.ToString(DecodeString("\u000Cy", "\u001DsmDóÙ\u001A/")) }), 38.0);
						}
					});
				}
			}
			VerifyRecordCount<CalendarEventRecord>(context, list);
			_logger.Log(ExchangeLogLevel.Info, context, DecodeString("", "(f\u0005»E\u009A") + $"{list.Count:#,0}" + DecodeString("£ÙèöüöÂÝÕ¶º", "~ø\u00AD^[±d7"), 311);
			progress(ResourceText.Format(DecodeString("uON*>'t$\u0010\u001F\u0019\u000FðîöÊÙÉÍåÓª¤¥«", "n\u0092Oß"), new string[1] { list.Count.ToString(DecodeString("Ô\u0091", "¦ã6Ù\u0087·.èC")) }), 38.0);
			using (BrainDataConnection connection = _connectionManager.OpenConnection(context.Brain))
			{
				IEnumerable<PropertyRecord> properties = connection.GetChangedRecords<PropertyRecord>(context.SyncPoint);
				using (StreamWriter streamWriter = _syncDataStore.CreateTextFile(context.ExportId, SyncDataKind.Export, ExportFileNames.PropertiesFile))
				{
					list = RecordWriter.WriteRecords(properties, streamWriter, delegate(int count)
					{
						if (count % 10 == 0)
						{
							progress(ResourceText.Format(DecodeString(")\u000B\nîúû¸ØÜÛÝË´¢ª\u0081³\u008E\u0088\u0082\u008Coikf", ""), new string[1] { count.ToString(DecodeString("\u001Fh", "Cöo§I\u0082²")) }), 39.0);
						}
					});
				}
			}
			VerifyRecordCount<PropertyRecord>(context, list);
			_logger.Log(ExchangeLogLevel.Info, context, DecodeString("", "\u009C'î)G¡") + $"{list.Count:#,0}" + DecodeString("2MOJLFH,$4+", "Ý\u0089XR%Å"), 329);
			progress(ResourceText.Format(DecodeString("wA0(<!r&\u0012\u0001\u0017\ròèðÏÍÄÒÄÊª¢¶©", "Íqæ\u000C¾Ó\u0082}ø"), new string[1] { list.Count.ToString(DecodeString("\u0003d", "")) }), 39.0);
			using (BrainDataConnection connection = _connectionManager.OpenConnection(context.Brain))
			{
				IEnumerable<TemplateRecord> templates = connection.GetChangedRecords<TemplateRecord>(context.SyncPoint);
				using (StreamWriter streamWriter = _syncDataStore.CreateTextFile(context.ExportId, SyncDataKind.Export, ExportFileNames.TemplatesFile))
				{
					list = RecordWriter.WriteRecords(templates, streamWriter, delegate(int count)
					{
						if (count % 10 == 0)
						{
							progress(ResourceText.Format(DecodeString("ÂöåóÑÞ\u009FýÇ¶¢¦¯\u0087\u008D³\u0096\u0092ccpzPlFRP1?", ",¬âËp\u000EV*,\u0091Ä"), new string[1] { count.ToString(DecodeString("æ\u009F", "Ðæ`\u0090àCÃà£ú")) }), 40.0);
						}
					});
				}
			}
			VerifyRecordCount<TemplateRecord>(context, list);
			_logger.Log(ExchangeLogLevel.Info, context, DecodeString("ü¸·¡§¨\u0086\u008EÑ", "N\u0099\u009A7aù\\:") + $"{list.Count:#,0}" + DecodeString("", "eië`¥\u0011\u0096"), 347);
			progress(ResourceText.Format(DecodeString("~:9?%*K)\u000B\nîúûóùçÊÞÜ®£¯§\u0099\u0095\u008F\u009F\u008Cs", ""), new string[1] { list.Count.ToString(DecodeString("ä\u0081", "ño\u0002GZM²r")) }), 40.0);
			using (BrainDataConnection connection = _connectionManager.OpenConnection(context.Brain))
			{
				IEnumerable<ModificationRecord> modifications = connection.GetChangedRecords<ModificationRecord>(context.SyncPoint);
				using (StreamWriter streamWriter = _syncDataStore.CreateTextFile(context.ExportId, SyncDataKind.Export, ExportFileNames.ModificationsFile))
				{
					list = RecordWriter.WriteRecords(modifications, streamWriter, delegate(int count)
					{
						if (count % 10 == 0)
						{
							progress(ResourceText.Format(DecodeString("ÂöåóÑÞ\u009FýÇ¶¢¦¯\u0087\u008D¶\u009E\u009BjiP~D@^^J,#=)", ""), new string[1] { count.ToString(DecodeString("ç\u0080", "¤^\u0099\r»_Egh\u0002")) }), 40.0);
						}
					});
				}
			}
			VerifyRecordCount<ModificationRecord>(context, list);
			_logger.Log(ExchangeLogLevel.Info, context, DecodeString("", "") + $"{list.Count:#,0}" + DecodeString("", "Â.i|z¸"), 365);
			progress(ResourceText.Format(DecodeString("ÞÚÙßÅÊë\u0089«ª\u008E\u009A\u009B\u0093\u0099CevvElJPT*\"&0\u000F\t", "\u0092Õ¡\u0091o°!"), new string[1] { list.Count.ToString(DecodeString("\u0015R", "")) }), 40.0);
			using (BrainDataConnection connection = _connectionManager.OpenConnection(context.Brain))
			{
				IEnumerable<AccessRecord> accessRecords = connection.GetChangedRecords<AccessRecord>(context.SyncPoint);
				using (StreamWriter streamWriter = _syncDataStore.CreateTextFile(context.ExportId, SyncDataKind.Export, ExportFileNames.AccessFile))
				{
					list = RecordWriter.WriteRecords(accessRecords, streamWriter, delegate(int count)
					{
						if (count % 10 == 0)
						{
							progress(ResourceText.Format(DecodeString("\t+*\u000E\u001A\u001BX8üûýëÔÂÊóÕ¦¦µ\u0091±\u0095\u0099\u0095\u0095`ob", ""), new string[1] { count.ToString(DecodeString("pu", "\u0086º\u0014èÌTíÂ¶8+/Ø\u0010«")) }), 40.0);
						}
					});
				}
			}
			VerifyRecordCount<AccessRecord>(context, list);
			_logger.Log(ExchangeLogLevel.Info, context, DecodeString("6\u0002ñçýâøÀ\u008B", "Ðü{*%yiÜ£ÃQ6") + $"{list.Count:#,0}" + DecodeString("Þ@dqwF`^DJ$\"0?\u0012", ">5Z1EåÐo"), 383);
			progress(ResourceText.Format(DecodeString("\"\u0016\u0005\u0013ñþ¿ÝçÖÂÆÏ§\u00AD\u0096¾»\u0089\u0088º\u0094q}qy}@_", "\u0089È%ïj¢:ä¨"), new string[1] { list.Count.ToString(DecodeString("\u009Aë", "Ò\u0098jþe")) }), 40.0);
			// Additional records are written without progress updates or a count check, since they
			// come from the caller rather than from the brain's storage.
			using (StreamWriter streamWriter = _syncDataStore.CreateTextFile(context.ExportId, SyncDataKind.Export, ExportFileNames.AdditionalRecordsFile))
			{
				RecordWriter.WriteRecords((IEnumerable)additionalRecords, streamWriter);
			}
			_logger.Log(ExchangeLogLevel.Info, context, DecodeString("NjiOUZPXc", "¾KX¨\u009A0\u009B") + $"{additionalRecords.Count}" + DecodeString("\"KbvwKmPY$;<\u00133\u0010\u0019\u001B\u001Có", "v\u00A0îû \tP\u0018¼\u0010ÆaI|7\r¬là"), 392);
			progress(ResourceText.Format(DecodeString("ïÉÈÐ´¹ú\u009E\u009A\u0099\u009F\u0085\u008AciViC@^v]&) )", "Þ_\u0010\\"), 0, false), 41.0);
			// The zip stream stays open through the attachment loop, the manifest and the record
			// files, and is closed when this block ends.
			using (ZipOutputStream zipStream = _syncDataStore.CreateZipFile(context.ExportId, SyncDataKind.Export))
			{
				// Tracks entry names already written, because two attachments can map to the same
				// path inside the archive.
				HashSet<string> entryNames = new HashSet<string>();
				int zippedCount = 0;
				foreach (AttachmentRecord attachment in attachmentsToZip)
				{
					// Each attachment's content is disposed before the next one opens, so at most
					// one attachment stream is open at a time.
					using (AttachmentContent content = _blobStore.OpenAttachment(context.Brain, attachment))
					{
						// A missing file is marked ExcludedMissing and skipped. The continue also
						// skips the counter increment, so missing files do not move the progress
						// bar.
						if (!content.Exists)
						{
							manifest.AttachmentFileStates[attachment.Id] = AttachmentFileState.ExcludedMissing;
							_logger.Log(ExchangeLogLevel.Error, context, DecodeString("E\u007Ff|MWZ\\R$j%7\u007F\u0007\t\u0010[ÃýäöýÍÁÖÔµè\u00ADº²\u0086Ë\u0086\u0096!i}uuM]W\u0015`%;!|\u0017\u0002\u0014X\u001Dêâö»ÆÆÕÄ\u009E«£§ú\u0084\u0090\u0086\u0085\u0089+,Z^\u001B\u0008", "g7ñs") + $"{attachment.Id}" + DecodeString("\u00A0³ÖÎËÎÂÔ«¥èù", "") + attachment.Location, 409);
							continue;
						}
						else
						{
							string entryName;
							// Entry names start with the attachment's SourceId, then a folder
							// chosen by attachment type. Photos and images go under the photo
							// folder, recordings under the generated recording folder, and
							// segmentations under the generated folder. An audio transcript uses a
							// fixed file name in the generated folder instead of its Location.
							if (attachment.Type == AttachmentType.Photo || attachment.Type == AttachmentType.Image)
							{
								entryName = $"{attachment.SourceId}" + DecodeString("S", "1-í0JsAYn\u001FîÌO\u0019") + BrainFiles.PhotoFolderName + DecodeString("\u0019", "nT\u001CW:") + attachment.Location;
							}
							else if (attachment.Type == AttachmentType.Recording)
							{
								entryName = $"{attachment.SourceId}" + DecodeString("\u00A0", "9\r`èð") + BrainFiles.GeneratedFolderName + DecodeString("\u0015", "") + BrainFiles.RecordingFolderName + DecodeString("¹", "\u000B¸&¬4qX3Nì»ó") + attachment.Location;
							}
							else if (attachment.Type == AttachmentType.Segmentation)
							{
								entryName = $"{attachment.SourceId}" + DecodeString("Q", "") + BrainFiles.GeneratedFolderName + DecodeString("6", "") + attachment.Location;
							}
							else if (attachment.Type == AttachmentType.AudioTranscript)
							{
								entryName = $"{attachment.SourceId}" + DecodeString("\u0083", "") + BrainFiles.GeneratedFolderName + DecodeString("\"", "«@©w\u0085ÁÝ`÷") + BrainFiles.TranscriptFileName;
							}
							else
							{
								entryName = $"{attachment.SourceId}" + DecodeString("ó", "âÛ}\u00A0Û÷cS\u0098×") + attachment.Location;
							}
							// The first attachment to claim a name keeps it, and later ones are
							// logged with their id and not added to the zip again.
							if (entryNames.Contains(entryName))
							{
								_logger.Log(ExchangeLogLevel.Warn, context, DecodeString("üÄÄ\u009B§§¤¥§Å\u008D\u009F\u0088ghtn>@TZI5;uv", "") + entryName + DecodeString("ÚÛG\u007FatvEL@^b($#?\u0006\u0004\u001E\u001Fïü¯äøÇÄÀÝà¡¡§ü\u0082\u009E\u0085\u0099cocprW\n", "î\u008A[ ô;×L¬ü=\u0097ê:M%Þ") + $"{attachment.Id}" + DecodeString("Y", ""), 438);
							}
							else
							{
								entryNames.Add(entryName);
								// Level 6 is the default deflate level. It drops to 0, storing the
								// entry uncompressed, only when conversion is configured and the
								// entry's lower-cased extension is in CompressedExtensions.
								int compressionLevel = 6;
								AttachmentConvertMode convertMode = _settings.ConvertAttachmentCompressibleFilesMode;
								bool convertible = convertMode == AttachmentConvertMode.ToHeic || convertMode == AttachmentConvertMode.ToAvif;
								if (convertible)
								{
									string extension = Path.GetExtension(entryName).ToLower();
									if (CompressedExtensions.Contains(extension))
									{
										compressionLevel = 0;
									}
								}
								BrainFiles.AddZipEntry(zipStream, entryName, content.Stream, compressionLevel);
							}
							// Set for every existing attachment that reaches this point, including
							// one whose entry name was already taken.
							manifest.AttachmentFileStates[attachment.Id] = AttachmentFileState.Included;
						}
					}
					zippedCount++;
					// Zip progress maps onto the 40 to 70 percent range. For example, 50 of 200
					// files gives 40 + 50 / 200 * 30 = 47.5. The loop only runs when the list is
					// non-empty, so the division never has a zero divisor.
					if (zippedCount % 10 == 0)
					{
						progress(ResourceText.Format(DecodeString("", ""), new string[2]
						{
							zippedCount.ToString(DecodeString("}\n", "vÀå\u0016Z\u0001\u000Cß")),
							attachmentsToZip.Count.ToString(DecodeString("@%", "©ù³¶nBe«æÏ,ÎH"))
						}), 40.0 + (double)zippedCount / (double)attachmentsToZip.Count * 30.0);
					}
				}
				_logger.Log(ExchangeLogLevel.Info, context, DecodeString("HlkM[DRZe", "\u001C\u0094§´Ã'ë|¸") + $"{zippedCount}" + DecodeString("ØAszt\u007FKGTVKf\u000B=7\u0007\u001A", ""), 467);
				// The manifest is written only now because AttachmentFileStates was completed by
				// the loop above.
				using (StreamWriter streamWriter = _syncDataStore.CreateTextFile(context.ExportId, SyncDataKind.Export, ExportFileNames.ManifestFile))
				{
					RecordWriter.WriteRecords((IEnumerable)new ExportManifest[1] { manifest }, streamWriter);
				}
				// Every record file written earlier is added to the archive, with the manifest as
				// the first entry.
				string[] fileNames = new string[13]
				{
					ExportFileNames.ManifestFile,
					ExportFileNames.ThoughtsFile,
					ExportFileNames.LinksFile,
					ExportFileNames.NotesFile,
					ExportFileNames.AttachmentsFile,
					ExportFileNames.TagsFile,
					ExportFileNames.UserStatesFile,
					ExportFileNames.CalendarEventsFile,
					ExportFileNames.PropertiesFile,
					ExportFileNames.TemplatesFile,
					ExportFileNames.AdditionalRecordsFile,
					ExportFileNames.ModificationsFile,
					ExportFileNames.AccessFile
				};
				foreach (string fileName in fileNames)
				{
					AddFileToZip(zipStream, context.ExportId, fileName);
				}
				_logger.Log(ExchangeLogLevel.Info, context, DecodeString("", ""), 495);
			}
			// Read after the zip stream has been disposed, so the length and hash cover the
			// finished archive.
			result.ArchiveLength = _syncDataStore.GetFileLength(context.ExportId, SyncDataKind.ExportArchive, BrainFiles.ArchiveFileName);
			using (Stream stream = _syncDataStore.OpenFile(context.ExportId, SyncDataKind.ExportArchive, BrainFiles.ArchiveFileName, FileAccess.Read, 0L, 0L))
			{
				// The stream is opened read-only and hashed from start to end, so the hash covers
				// the whole archive.
				result.ArchiveHash = StreamHasher.ComputeHash(stream);
			}
			return result;
		}

		/// <summary>
		/// Copies one of this export's text files from the sync data store into the archive at
		/// default compression level 6. The entry is named after the file name alone.
		/// </summary>
		private void AddFileToZip(ZipOutputStream zipStream, Guid exportId, string fileName)
		{
			using Stream stream = _syncDataStore.OpenFile(exportId, SyncDataKind.Export, fileName, FileAccess.Read, 0L, 0L);
			BrainFiles.AddZipEntry(zipStream, fileName, stream, 6);
		}
	}
}
