/*
 * Exports a brain's records into one zip exchange archive. Each record table is read through a
 * fresh synchronized context and serialized into a Working-folder table file. It is then recounted
 * against the source, and a mismatch is logged as a warning. Attachments are collected, checked
 * for bad or long locations and filtered for light export, and their blobs are zipped while a lock
 * file records each one's outcome. The lock file and every table file are then added to the same
 * zip, and the result carries the archive size, checksum and attachment warnings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;
using WelreLio.Common;
using WelreLio.Core.Data;
using WelreLio.Core.Files;
using WelreLio.Core.Model;
using WelreLio.Core.Storage;

namespace WelreLio.Core.DataExchange
{
	/// <summary>
	/// Every field is readonly and is set only in the constructors. Per-run state lives in the
	/// locals of PerformFullSync and is keyed by the job's ExchangeId.
	/// </summary>
	public class BrainDataExchangeService
	{
		/// <summary>
		/// Entries are compared with Path.GetExtension(entryName).ToLower(), which keeps the
		/// leading dot, so they only match in lower-case dotted form. A match makes a sync-mode
		/// export store that entry at compression level 0.
		/// </summary>
		private static readonly string[] UncompressedExtensions;

		/// <summary>
		/// Receives Info, Warn and Error lines, each tagged with the job being exported.
		/// </summary>
		private readonly IDataExchangeLogger _logger;

		/// <summary>
		/// Only Mode is read here. ServerSync or CloudSync turns on both the additional-attachment
		/// lookup and the uncompressed storage by extension.
		/// </summary>
		private readonly BrainDataExchangeOptions _options;

		/// <summary>
		/// Supplies a new ISynchronizedContext for each table phase and for each verification.
		/// Every context is disposed at the end of its using block.
		/// </summary>
		private readonly IBrainDataConnectionManager _connectionManager;

		private readonly IBrainFilePathResolverFactory _filePathResolverFactory;

		/// <summary>
		/// Provides the content stream for each attachment copied into the archive.
		/// </summary>
		private readonly ICoreBlobStore _blobStore;

		/// <summary>
		/// Owns the exchange folders. Table writers, table readers and the zip are opened in
		/// Working, while size and checksum are read from Outgoing.
		/// </summary>
		private readonly ISyncDataStore _dataStore;

		/// <summary>
		/// Runs once, before the first use of the class, and fills the extension list used by the
		/// archive loop.
		/// </summary>
		static BrainDataExchangeService()
		{
			UncompressedExtensions = new string[]
			{
			DecodeString("\u0005[J/", ""),
			DecodeString("\u0016U6*", "í\u0012êMêl$÷"),
			DecodeString("I\u0003\u0005H", "HÞMòÊ¤\u007F_Lß¾\u0004Æ"),
			DecodeString("&\u007Fxz", "áó¤\u008Dø4ê1\"\u0087"),
			DecodeString("Qñìâ", "3\u000FJòáÄº\u0094"),
			DecodeString("j<7;\u0010", "ÂK1\u0005*"),
			DecodeString("?bvV", "")
			};
			// Registering the code-pages provider makes legacy code-page encodings available to
			// Encoding.GetEncoding for the whole process, not just this class.
			Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
		}

		/// <summary>
		/// The logger is created once here from the provider with a fixed category name, and every
		/// phase of every run shares it.
		/// </summary>
		public BrainDataExchangeService(BrainDataExchangeOptions options, ICoreBlobStore blobStore, ISyncDataStore dataStore, IBrainDataConnectionManager connectionManager, IBrainFilePathResolverFactory filePathResolverFactory, IDataExchangeLoggerProvider loggerProvider)
		{
			this._options = options;
			this._connectionManager = connectionManager;
			this._filePathResolverFactory = filePathResolverFactory;
			this._blobStore = blobStore;
			this._dataStore = dataStore;
			this._logger = loggerProvider.CreateLogger(DecodeString("", "\u0017\u0007fÏã"));
		}

		/// <summary>
		/// Compares what was written to a table with what the source reports for the same
		/// descriptors. A mismatch is logged as a warning and never stops the export.
		/// </summary>
		private void VerifyRecordCount<T>(DataExchangeJob job, List<DataExchangeDescriptor> written) where T : DataExchangeEntity
		{
			IEnumerable<DataExchangeDescriptor> expected;
			// MinValue means there is no prior sync point, so every written descriptor is expected
			// to exist in the source.
			if (job.SyncPoint.NewSyncPointDateTime == DateTime.MinValue)
			{
				expected = written;
			}
			else
			{
				// Only descriptors created or modified at or after the sync point minus the
				// tolerance are expected. If the tolerance were five minutes and the sync point
				// 12:00, a record modified at 11:56 counts and one last touched at 11:50 does not.
				DateTime cutoff = job.SyncPoint.NewSyncPointDateTime - DataExchangeConstants.SyncPointTolerance;
				expected = written.Where(descriptor => descriptor.CreationDateTime >= cutoff || descriptor.ModificationDateTime >= cutoff);
			}
			using (ISynchronizedContext context = this._connectionManager.OpenContext(job.Connection))
			{
				// expected is a lazy query. Count enumerates it here, and CountMatchingRecords
				// receives the same query, which re-evaluates over the same list.
				int expectedCount = expected.Count();
				int foundCount = context.CountMatchingRecords<T>(job, expected);
				if (foundCount != expectedCount)
				{
					this._logger.Log(DataExchangeLogLevel.Warn, job, DecodeString("", "") + $"{expectedCount:#,0}" + DecodeString("\u0006HZO+=92-IL\u0011\u000Fõ¨îðûÁÈÆÜ¤ç", "") + $"{foundCount:#,0}" + DecodeString("\u0013", "·î¬é\u00966zÁ"));
				}
			}
		}

		/// <summary>
		/// An iterator, so the context is opened only when the serializer starts pulling records.
		/// It stays open while records stream and is disposed when the loop ends or the enumerator
		/// is disposed.
		/// </summary>
		private IEnumerable<DataExchangeThought> GetThoughts(DataExchangeJob job)
		{
			using (ISynchronizedContext context = this._connectionManager.OpenContext(job.Connection))
			{
				foreach (DataExchangeThought thought in context.GetRecords<DataExchangeThought>(job.SyncPoint))
				{
					// A thought with a null Name is logged by Id and dropped. It never reaches the
					// table or the written list, so VerifyRecordCount does not expect it.
					if (thought.Name == null)
					{
						this._logger.Log(DataExchangeLogLevel.Warn, job, DecodeString("'\u0010ëùàþðÂ\u008CçÒ®½¨¾©Ä\u009C\u009B\u008Di(ACQh\u000B\\X-\"tu", "aÁfêÆ") + $"{thought.Id}");
					}
					else
					{
						yield return thought;
					}
				}
			}
		}

		/// <summary>
		/// Passes an empty metadata list, so the SyncPointMetadata table is written with no
		/// records.
		/// </summary>
		public DataExchangePerformResult PerformFullSync(DataExchangeJob job, bool lightExport, Action<string, double> progress)
		{
			return this.PerformFullSync(job, new List<DataExchangeSyncPointMetadata>(), lightExport, progress);
		}

		/// <summary>
		/// Runs the table phases in a fixed order, then the attachment archive, then the table
		/// entries. Each table phase writes with its own context, disposes it, and verifies through
		/// a second context. The reused written variable holds only the latest phase's descriptors.
		/// </summary>
		public DataExchangePerformResult PerformFullSync(DataExchangeJob job, List<DataExchangeSyncPointMetadata> syncPointMetadata, bool lightExport, Action<string, double> progress)
		{
			DataExchangePerformResult result = new DataExchangePerformResult();
			List<DataExchangeDescriptor> written;
			// Filled by the attachment phase with ExcludedLight and by the archive loop with
			// Included or ExcludedMissing. It is serialized only after that loop, so it carries
			// every state set in this run.
			LockFile lockFile = new LockFile
			{
				BrainId = job.BrainId,
				ExchangeFormatVersion = 5
			};
			// Assigned in both branches of the light-export decision inside the attachment phase,
			// and read later by the archive loop.
			List<DataExchangeAttachment> filesToArchive;

			using (StreamWriter writer = this._dataStore.OpenTableWriter(job.ExchangeId, DataExchangeFolder.Working, BrainDataStorageTable.Thoughts))
			{
				// WriteRecords returns the descriptor list that VerifyRecordCount checks. The
				// callback gets a running count, and here it only reports progress.
				written = DataExchangeSerializer.WriteRecords(this.GetThoughts(job), writer, count =>
				{
					// Reports on every tenth record only. Counts 10, 20 and 30 report and 1 to 9
					// do not, and the percentage stays at 10 for the whole phase.
					if (count % 10 == 0)
					{
						progress(Localizer.GetText(DecodeString("ÚÞÝÛÉ¶ç\u0095¯®\u008A\u009E\u0087\u009Ff]xxkBDGI", ""), new string[]
						{
						count.ToString(DecodeString("X-", "ÄÑt\u000B×µ\u0097È"))
						}), 10.0);
					}
				});
			}
			// The writer is disposed before this point, so verification sees a finished table
			// through a newly opened context.
			this.VerifyRecordCount<DataExchangeThought>(job, written);
			this._logger.Log(DataExchangeLogLevel.Info, job, DecodeString("", "") + $"{written.Count:#,0}" + DecodeString("", ""));
			// Reports the final count once, whether or not it is a multiple of ten.
			progress(Localizer.GetText(DecodeString("rF5#!.O-\u0017\u0006\u0012öÿ÷ýôÏÁÀÛ«¾¢", "\u00837;ATpxIë\u0004bï"), new string[]
			{
			written.Count.ToString(DecodeString("â\u0083", ""))
			}), 10.0);

			// Record enumeration and writing both happen inside this context, and it is disposed
			// before the links are verified.
			using (ISynchronizedContext context = this._connectionManager.OpenContext(job.Connection))
			{
				IEnumerable<DataExchangeLink> links = context.GetRecords<DataExchangeLink>(job.SyncPoint);
				using (StreamWriter writer = this._dataStore.OpenTableWriter(job.ExchangeId, DataExchangeFolder.Working, BrainDataStorageTable.Links))
				{
					written = DataExchangeSerializer.WriteRecords(links, writer, count =>
					{
						if (count % 10 == 0)
						{
							progress(Localizer.GetText(DecodeString("¿zy\u007Fej\u000BiKJ.:;39(\u0002\u001C\u0012ó", "#\u0090<\u000B "), new string[]
							{
							count.ToString(DecodeString("J;", "X1ê\u008F¢1Ã\u0002"))
							}), 20.0);
						}
					});
				}
			}
			this.VerifyRecordCount<DataExchangeLink>(job, written);
			this._logger.Log(DataExchangeLogLevel.Info, job, DecodeString("ÊîíËÙÆÜ¤ç", "0?þ!") + $"{written.Count:#,0}" + DecodeString("'B|rHY", "«\u0012Ký3"));
			progress(Localizer.GetText(DecodeString("", "R«8v\u001CãÞ\u0089U"), new string[]
			{
			written.Count.ToString(DecodeString("4±", "¯¿%åÏÀV\u008A®´¹"))
			}), 20.0);

			using (ISynchronizedContext context = this._connectionManager.OpenContext(job.Connection))
			{
				IEnumerable<DataExchangeAssociation> associations = context.GetRecords<DataExchangeAssociation>(job.SyncPoint);
				using (StreamWriter writer = this._dataStore.OpenTableWriter(job.ExchangeId, DataExchangeFolder.Working, BrainDataStorageTable.Associations))
				{
					written = DataExchangeSerializer.WriteRecords(associations, writer, count =>
					{
						if (count % 10 == 0)
						{
							progress(Localizer.GetText(DecodeString("[]\\\\H5f\n.-\u000B\u0019\u0006\u001CäÔëáèÊÄÖË", ""), new string[]
							{
							count.ToString(DecodeString("Ø\u00AD", "MS³B\u0019\u0084"))
							}), 25.0);
						}
					});
				}
			}
			this.VerifyRecordCount<DataExchangeAssociation>(job, written);
			this._logger.Log(DataExchangeLogLevel.Info, job, DecodeString("", "íÙñ\u00A0¦¬]7¾\u009E") + $"{written.Count:#,0}" + DecodeString("T(çýäþðÂß", "\u0084A@nç\u0019"));
			progress(Localizer.GetText(DecodeString("\u0008,+\r\u001B\u0004Y;ýüüèÕÍËåØ°¿»·\u0087\u0094", ")_\"¢´Â¾¤9*a¤\u0094"), new string[]
			{
			written.Count.ToString(DecodeString("\u0094Ñ", ""))
			}), 25.0);

			using (ISynchronizedContext context = this._connectionManager.OpenContext(job.Connection))
			{
				List<DataExchangeAttachment> attachments = context.GetRecords<DataExchangeAttachment>(job.SyncPoint).ToList();
				// Caller-supplied extra attachment ids are honoured only in ServerSync and
				// CloudSync modes. A null id list skips the lookup.
				bool includeAdditional = this._options.Mode == DataExchangeMode.ServerSync || this._options.Mode == DataExchangeMode.CloudSync;
				if (includeAdditional && job.AdditionalAttachmentIds != null)
				{
					List<Guid> missingIds = new List<Guid>();
					foreach (Guid attachmentId in job.AdditionalAttachmentIds)
					{
						// An id already present in the sync-point set is logged and skipped, so
						// the same attachment is not added twice.
						if (attachments.Any(attachment => attachment.Id == attachmentId))
						{
							this._logger.Log(DataExchangeLogLevel.Info, job, DecodeString("\u008A\u00AD¿·\u00AD\u008F\u0083\u0093Ûqog}mR\rF^3<5$*E\n\u001C\u0008¡ÉûâüÇÃßÜ®³î", "a)¹\u007F\r\u000C") + $"{attachmentId}" + DecodeString("*s}|GXG^b $w7\u0016L\u0012\u0016óíîòä\u0084ÛÓË´ç¡³ü\u0097\u0082\u0094Ødbba}\r", "\röÏ6]$K\u0089$."));
						}
						else
						{
							missingIds.Add(attachmentId);
						}
					}
					// The HashSet collapses repeated ids, so all missing attachments come back in
					// one call.
					List<DataExchangeAttachment> additional = context.GetRecordsByIds<DataExchangeAttachment>(new HashSet<Guid>(missingIds));
					attachments.AddRange(additional);
				}
				// Sorting by Id makes the attachments table and the archive order follow
				// attachment Id, however the source and extra lists were ordered.
				attachments = attachments.OrderBy(attachment => attachment.Id).ToList();
				// Attachments with an invalid location set a result flag and a warning each. They
				// stay in the list, so they are still written and can still be archived.
				List<DataExchangeAttachment> invalidAttachments = attachments.Where(attachment => attachment.HasInvalidLocation()).ToList();
				if (invalidAttachments.Count > 0)
				{
					result.HasInvalidAttachments = true;
					foreach (DataExchangeAttachment attachment in invalidAttachments)
					{
						this._logger.Log(DataExchangeLogLevel.Warn, job, DecodeString("\u008E¦º¸Ä\u008D\u009D\u008B!I{b|GC_\\.3n", "rbW\u009C\u009CÙÓº") + $"{attachment.Id}" + DecodeString("ù\u0088\u0086\u009DÕ\u0095hgw~AK\u000EVT\"80;+\u0003\u001F\u0007[ëç°þêÖ\u008CÝÛ¬\u00ADõö", "=«\næ«\r\u0016üD1ûÉ\u0018þ") + attachment.Location);
					}
				}
				// Only file attachments whose Location is longer than 150 characters are flagged:
				// 151 characters triggers, 150 does not. All of them go into a single combined
				// warning.
				List<DataExchangeAttachment> longPathAttachments = attachments.Where(attachment => attachment.IsFile && attachment.Location.Length > 150).ToList();
				if (longPathAttachments.Count > 0)
				{
					result.HasLongAttachmentPaths = true;
					StringBuilder builder = new StringBuilder();
					foreach (DataExchangeAttachment attachment in longPathAttachments)
					{
						builder.Append(DecodeString("ÏÌßÃÛÚ\u008F©îû", "") + attachment.SourceId.ToString() + DecodeString("ho{}D;\u0013\rè½®", "") + attachment.Location + DecodeString("¨", "Û+µåñó2\u001E5\u0097è"));
					}
					string details = builder.ToString();
					this._logger.Log(DataExchangeLogLevel.Warn, job, DecodeString("ßÏËÀÃÓ°®\u00A0¼\u0084Ç", "¯5\u007F6G\u001Bm") + $"{longPathAttachments.Count}" + DecodeString("ö´\u008A\u009F\u0097\u008Boic6|P_SZ(*+;(\u0010J\u0006\u0011\u000Bî\u00ADøôÌÎ\u0090Çß±¤\u00A0àë", "$¾\u000Cç\u0019ºW") + details);
				}
				using (StreamWriter writer = this._dataStore.OpenTableWriter(job.ExchangeId, DataExchangeFolder.Working, BrainDataStorageTable.Attachments))
				{
					written = DataExchangeSerializer.WriteRecords(attachments, writer, count =>
					{
						if (count % 10 == 0)
						{
							progress(Localizer.GetText(DecodeString("QcRFBC\u0010\04#5\u0013\u001C\n\u0012<ðÿóúÈÊËÛÈ°", "U¤MÌÂswSýTKX ¦"), new string[]
							{
							count.ToString(DecodeString("â\u0083", ""))
							}), 34.0);
						}
					});
				}
				// Light export keeps every attachment marked IncludeInLightExport, whether or not
				// HasFile is set. The rest get ExcludedLight and their blobs are never opened.
				if (lightExport)
				{
					filesToArchive = new List<DataExchangeAttachment>();
					foreach (DataExchangeAttachment attachment in attachments)
					{
						if (attachment.IncludeInLightExport)
						{
							filesToArchive.Add(attachment);
						}
						else
						{
							lockFile.AttachmentFileStates[attachment.Id] = AttachmentFileState.ExcludedLight;
						}
					}
				}
				else
				{
					// Full export keeps only attachments with HasFile. The others receive no
					// lock-file state at all.
					filesToArchive = attachments.Where(attachment => attachment.HasFile).ToList();
				}
			}
			// Runs after the attachment context is disposed, so verification opens its own.
			this.VerifyRecordCount<DataExchangeAttachment>(job, written);
			this._logger.Log(DataExchangeLogLevel.Info, job, DecodeString("", "") + $"{written.Count:#,0}" + DecodeString("", "´Øû\u0018³ØÒ\u0080"));
			progress(Localizer.GetText(DecodeString("©\u008B\u008Am{d9[]\\\\H5-+\u0017)\u0010\n\u0011\u0011íâàáï", "$¢GÞb÷¶\u00945"), new string[]
			{
			written.Count.ToString(DecodeString("³5", "ÞîØWO±"))
			}), 34.0);

			using (ISynchronizedContext context = this._connectionManager.OpenContext(job.Connection))
			{
				IEnumerable<DataExchangeEncryptionParameters> encryptionParameters = context.GetRecords<DataExchangeEncryptionParameters>(job.SyncPoint);
				using (StreamWriter writer = this._dataStore.OpenTableWriter(job.ExchangeId, DataExchangeFolder.Working, BrainDataStorageTable.EncryptionParameters))
				{
					written = DataExchangeSerializer.WriteRecords(encryptionParameters, writer, count =>
					{
						if (count % 10 == 0)
						{
							progress(Localizer.GetText(DecodeString("«\u008D\u008Ckyf7e_^ZN7/5\u00150\u0002\u0004\u0012\u0012áèäþñËàÜÝ²", "8á\u000EÆR\tgÛ0GÃZ\u007Fo"), new string[]
							{
							count.ToString(DecodeString("v\u000F", "®ÌuG\u009EïÉ1Û\u0014"))
							}), 36.0);
						}
					});
				}
			}
			this.VerifyRecordCount<DataExchangeEncryptionParameters>(job, written);
			this._logger.Log(DataExchangeLogLevel.Info, job, DecodeString("JnmKYF\\$g", "Uå\u009E5)<\u0002ã5Ú²") + $"{written.Count:#,0}" + DecodeString("©ÝøúÌÊÚÙ\u00A0¼¦¹³¨\u0084\u0095\u008A", ""));
			progress(Localizer.GetText(DecodeString("âÖÅÓ±¾ÿ\u009D§\u0096\u0082\u0086\u008Ffn\\w{OK]X#=980)\u0003\u0014\t", "Ê\u009D\u0085¹]3A"), new string[]
			{
			written.Count.ToString(DecodeString("v\u000F", "æBÖ8yóh"))
			}), 36.0);

			using (ISynchronizedContext context = this._connectionManager.OpenContext(job.Connection))
			{
				// Settings with an empty UserId are filtered before writing, so they are neither
				// written nor expected by verification.
				IEnumerable<DataExchangeUserSetting> userSettings = context.GetRecords<DataExchangeUserSetting>(job.SyncPoint).Where(setting => setting.UserId != Guid.Empty);
				using (StreamWriter writer = this._dataStore.OpenTableWriter(job.ExchangeId, DataExchangeFolder.Working, BrainDataStorageTable.UserSettings))
				{
					written = DataExchangeSerializer.WriteRecords(userSettings, writer, count =>
					{
						if (count % 10 == 0)
						{
							progress(Localizer.GetText(DecodeString("\u000C('1\u0017\u0018]?ùøàäéÁÏðË¡®\u00A0\u0080¯\u0086\u0098\u0082", ""), new string[]
							{
							count.ToString(DecodeString("È½", ""))
							}), 37.0);
						}
					});
				}
			}
			this.VerifyRecordCount<DataExchangeUserSetting>(job, written);
			this._logger.Log(DataExchangeLogLevel.Info, job, DecodeString("+\r\u000Cìøåýû\u0086", "ÜäÓØ×") + $"{written.Count:#,0}" + DecodeString("", "±áÕÁ?\u0007C\u0014"));
			progress(Localizer.GetText(DecodeString("\\XWAGHm\u000F)(0\u0014\u0019\u0011\u001FÀûñþððßÖÈ²", "\u0081Ä±!\u009A°"), new string[]
			{
			written.Count.ToString(DecodeString("\u00ADÚ", "¹©ü\u0083éN9"))
			}), 37.0);

			using (ISynchronizedContext context = this._connectionManager.OpenContext(job.Connection))
			{
				IEnumerable<DataExchangeReaction> reactions = context.GetRecords<DataExchangeReaction>(job.SyncPoint);
				using (StreamWriter writer = this._dataStore.OpenTableWriter(job.ExchangeId, DataExchangeFolder.Working, BrainDataStorageTable.Reactions))
				{
					written = DataExchangeSerializer.WriteRecords(reactions, writer, count =>
					{
						if (count % 10 == 0)
						{
							progress(Localizer.GetText(DecodeString("", "\r¥ë¹øFÌ\u0016\u00A0"), new string[]
							{
							count.ToString(DecodeString("é\u009E", "\u0081ÒÜv¢£¼\u0001ýÛñ"))
							}), 38.0);
						}
					});
				}
			}
			this.VerifyRecordCount<DataExchangeReaction>(job, written);
			this._logger.Log(DataExchangeLogLevel.Info, job, DecodeString("6\u0002ñçýâøÀ\u008B", "S¶Ò\u0096ïÖr\u009FsÅAûÔa") + $"{written.Count:#,0}" + DecodeString("", ""));
			progress(Localizer.GetText(DecodeString("E\u007F~znW\u0004t@O)? >\u0006:\t\u0019\u001DÕãúôÕÛ", ""), new string[]
			{
			written.Count.ToString(DecodeString("}\n", "\u00A0Þ0\u0083\u000F¨àÔ"))
			}), 38.0);

			using (ISynchronizedContext context = this._connectionManager.OpenContext(job.Connection))
			{
				IEnumerable<DataExchangeFileMetadata> fileMetadata = context.GetRecords<DataExchangeFileMetadata>(job.SyncPoint);
				using (StreamWriter writer = this._dataStore.OpenTableWriter(job.ExchangeId, DataExchangeFolder.Working, BrainDataStorageTable.FileMetadata))
				{
					written = DataExchangeSerializer.WriteRecords(fileMetadata, writer, count =>
					{
						if (count % 10 == 0)
						{
							progress(Localizer.GetText(DecodeString("", "ÔxÐ¾X¿ÈA\u0098\u0013"), new string[]
							{
							count.ToString(DecodeString("Ô\u0091", ""))
							}), 39.0);
						}
					});
				}
			}
			this.VerifyRecordCount<DataExchangeFileMetadata>(job, written);
			this._logger.Log(DataExchangeLogLevel.Info, job, DecodeString("vB1'=\"8\0K", "eâà\n\u0002ó¦G\u0004W") + $"{written.Count:#,0}" + DecodeString("", "UU\u0096\u0094eSZînX÷"));
			progress(Localizer.GetText(DecodeString("", "\u009BjÂ©"), new string[]
			{
			written.Count.ToString(DecodeString("ì\u0099", "xåä_¥Øo'\r/"))
			}), 39.0);

			using (ISynchronizedContext context = this._connectionManager.OpenContext(job.Connection))
			{
				IEnumerable<DataExchangeBookmark> bookmarks = context.GetRecords<DataExchangeBookmark>(job.SyncPoint);
				using (StreamWriter writer = this._dataStore.OpenTableWriter(job.ExchangeId, DataExchangeFolder.Working, BrainDataStorageTable.Bookmarks))
				{
					written = DataExchangeSerializer.WriteRecords(bookmarks, writer, count =>
					{
						if (count % 10 == 0)
						{
							progress(Localizer.GetText(DecodeString("nJI/5:{\u0019\u001B\u001A\u001E\n\u000Bãé×úÎÌÞÓß·\u0089¥¿\u008F\u009C\u009C", ":\u0080Ý\u0092"), new string[]
							{
							count.ToString(DecodeString("È½", ">\u000BâZ\u0004ÁWá"))
							}), 40.0);
						}
					});
				}
			}
			this.VerifyRecordCount<DataExchangeBookmark>(job, written);
			this._logger.Log(DataExchangeLogLevel.Info, job, DecodeString("ÞÚÙßÅÊ\u00A0¨ó", "A=ÓI¶M'") + $"{written.Count:#,0}" + DecodeString("", "\u0019oBø\u000E"));
			progress(Localizer.GetText(DecodeString("", "D#\u009BaG\u0091õÊ§"), new string[]
			{
			written.Count.ToString(DecodeString("á\u0086", "\u008F×IþáT"))
			}), 40.0);

			using (ISynchronizedContext context = this._connectionManager.OpenContext(job.Connection))
			{
				IEnumerable<DataExchangeSyncPointMetadataType> metadataTypes = context.GetRecords<DataExchangeSyncPointMetadataType>(job.SyncPoint);
				using (StreamWriter writer = this._dataStore.OpenTableWriter(job.ExchangeId, DataExchangeFolder.Working, BrainDataStorageTable.SyncPointMetadataTypes))
				{
					written = DataExchangeSerializer.WriteRecords(metadataTypes, writer, count =>
					{
						if (count % 10 == 0)
						{
							progress(Localizer.GetText(DecodeString("âÖÅÓ±¾ÿ\u009D§\u0096\u0082\u0086\u008FfnWqzJIp^$ >>*\u000C\u0003\u001D\t", ""), new string[]
							{
							count.ToString(DecodeString("\u0096ï", ""))
							}), 40.0);
						}
					});
				}
			}
			this.VerifyRecordCount<DataExchangeSyncPointMetadataType>(job, written);
			this._logger.Log(DataExchangeLogLevel.Info, job, DecodeString("âÖÅÓ±¾´¼ÿ", "\u0008J:\u001BG") + $"{written.Count:#,0}" + DecodeString("ÿ\u00A0\u0084\u0091\u0097gNt~vHD@R-'#", "éT½ãÈ\u0092ßfqþË¦2"));
			progress(Localizer.GetText(DecodeString("SeTD@Mn\u00026%3\u0011\u001E\u0014\u001C9ïèøÿæÌÖÞÐ¬¸ºµ\u008F", ""), new string[]
			{
			written.Count.ToString(DecodeString("|\t", ""))
			}), 40.0);

			using (ISynchronizedContext context = this._connectionManager.OpenContext(job.Connection))
			{
				IEnumerable<DataExchangeSyncPointMetadataTypeAssociation> typeAssociations = context.GetRecords<DataExchangeSyncPointMetadataTypeAssociation>(job.SyncPoint);
				using (StreamWriter writer = this._dataStore.OpenTableWriter(job.ExchangeId, DataExchangeFolder.Working, BrainDataStorageTable.SyncPointMetadataTypeAssociations))
				{
					written = DataExchangeSerializer.WriteRecords(typeAssociations, writer, count =>
					{
						if (count % 10 == 0)
						{
							progress(Localizer.GetText(DecodeString("'\u0011\0\u0018\u000Cñ¢ÖâÑÇÝÂØ\u00A0\u008D»¼\u008C\u0083§\u009B\u008Fpj|zET", ""), new string[]
							{
							count.ToString(DecodeString("st", "½Ò©\u0003\u0004y"))
							}), 40.0);
						}
					});
				}
			}
			this.VerifyRecordCount<DataExchangeSyncPointMetadataTypeAssociation>(job, written);
			this._logger.Log(DataExchangeLogLevel.Info, job, DecodeString("ÓåÔÄÀÍ¥£î", "\u000C«\u001DÁj|") + $"{written.Count:#,0}" + DecodeString("", "\u009CM\u0081À9×"));
			progress(Localizer.GetText(DecodeString("", "\r\u0088ÑÂ\u008D;"), new string[]
			{
			written.Count.ToString(DecodeString("rs", "®µ\u0007Ð¾+_"))
			}), 40.0);

			// This table comes from the caller's list, not from the source. It gets no per-record
			// progress and no verification, and the non-generic IEnumerable cast selects the
			// overload without a callback.
			using (StreamWriter writer = this._dataStore.OpenTableWriter(job.ExchangeId, DataExchangeFolder.Working, BrainDataStorageTable.SyncPointMetadata))
			{
				DataExchangeSerializer.WriteRecords((IEnumerable)syncPointMetadata, writer);
			}
			this._logger.Log(DataExchangeLogLevel.Info, job, DecodeString("", "") + $"{syncPointMetadata.Count}" + DecodeString("", "TÝR\u001D©ÝÀÙÇ÷"));
			// 41 percent marks the end of the table phases. The archive loop then reports from 40
			// upward.
			progress(Localizer.GetText(DecodeString("", "ñ\u0095º ü_ÅØ\u0014(j"), 0, false), 41.0);

			// The zip is created in the Working folder. Attachment entries, the lock file and all
			// tables go in before the using block disposes and closes it.
			using (ZipOutputStream archive = this._dataStore.CreateArchive(job.ExchangeId, DataExchangeFolder.Working))
			{
				// Entry names already added in this run, used to reject a second entry with the
				// same path.
				HashSet<string> entryNames = new HashSet<string>();
				int processed = 0;
				foreach (DataExchangeAttachment attachment in filesToArchive)
				{
					// The blob is disposed every iteration, including when continue skips the
					// rest.
					using (ISynchronizedBlob blob = this._blobStore.OpenBlob(job.Connection, attachment))
					{
						// A missing blob gets ExcludedMissing and an error log. The continue skips
						// processed++, so processed counts only blobs that exist.
						if (!blob.Exists)
						{
							lockFile.AttachmentFileStates[attachment.Id] = AttachmentFileState.ExcludedMissing;
							this._logger.Log(DataExchangeLogLevel.Error, job, DecodeString("", "zX\u0005g2Y") + $"{attachment.Id}" + DecodeString("", "Ó\u0005¹\u001BbHK%") + attachment.Location);
							continue;
						}
						string entryName;
						// Every entry path starts with the attachment's SourceId; the type chooses
						// what follows. Internal files and directories go under the attachments
						// folder, notes resources under notes and resources, and notes assets
						// under notes. The Notes type uses the fixed notes file name and ignores
						// Location, and any other type appends Location directly.
						if (attachment.Type == AttachmentType.InternalFile || attachment.Type == AttachmentType.InternalDirectory)
						{
							entryName = $"{attachment.SourceId}" + DecodeString("-", "÷{×¶=ìp¥\u0095ë") + BrainFileHelper.AttachmentsFolderName + DecodeString("\u0085", "ý'+Z<\u0080ªÜ\u0010evj") + attachment.Location;
						}
						else if (attachment.Type == AttachmentType.NotesResource)
						{
							entryName = $"{attachment.SourceId}" + DecodeString("\u0018", "«ç\u0096\ru6") + BrainFileHelper.NotesFolderName + DecodeString("H", "") + BrainFileHelper.ResourcesFolderName + DecodeString("è", "") + attachment.Location;
						}
						else if (attachment.Type == AttachmentType.NotesAsset)
						{
							entryName = $"{attachment.SourceId}" + DecodeString("·", "8Ìç«f\u0016Éä") + BrainFileHelper.NotesFolderName + DecodeString("\r", "x5)Kp%hýÔT^") + attachment.Location;
						}
						else if (attachment.Type == AttachmentType.Notes)
						{
							entryName = $"{attachment.SourceId}" + DecodeString("ï", "") + BrainFileHelper.NotesFolderName + DecodeString("\u0095", "¶ýºK¼\u001DdÁì") + BrainFileHelper.NotesFileName;
						}
						else
						{
							entryName = $"{attachment.SourceId}" + DecodeString("ö", "I~NÃº9\u0094ÅÜ") + attachment.Location;
						}
						// A duplicate name is logged and its content is not written. The
						// attachment is still set to Included below.
						if (entryNames.Contains(entryName))
						{
							this._logger.Log(DataExchangeLogLevel.Warn, job, DecodeString("ÀÈØ\u008FÓÓ°¹«ù\u0081\u008B\u009C\u0090\u009D`r2|XN]AOyj", "") + entryName + DecodeString("", "©ù\u0081\u0017I") + $"{attachment.Id}" + DecodeString("\u0093", "-\u0005«Î\u008B\nõ{ûV-"));
						}
						else
						{
							entryNames.Add(entryName);
							// Level 6 is the default. In sync modes an entry whose lower-cased
							// extension is listed is stored at level 0, so a listed extension gets
							// 0 in CloudSync but 6 in any other mode.
							int compressionLevel = 6;
							bool skipCompression = this._options.Mode == DataExchangeMode.ServerSync || this._options.Mode == DataExchangeMode.CloudSync;
							if (skipCompression)
							{
								string extension = Path.GetExtension(entryName).ToLower();
								if (UncompressedExtensions.Contains(extension))
								{
									compressionLevel = 0;
								}
							}
							BrainFileHelper.AddZipEntry(archive, entryName, blob.Stream, compressionLevel);
						}
						lockFile.AttachmentFileStates[attachment.Id] = AttachmentFileState.Included;
					}
					// Progress fires every ten processed files. With 50 of 200 done it reports 40
					// + 50 / 200 * 30 = 47.5. With no files the loop never runs and no division
					// occurs.
					processed++;
					if (processed % 10 == 0)
					{
						progress(Localizer.GetText(DecodeString("UonJ^G\u0014\u00040?9/\u0010\u000E\u00168ôóïöôÎÏßÌù¯¡±¨", "r\u008C÷\u0019üNñ"), new string[]
						{
						processed.ToString(DecodeString("í\u009A", "N\u001E-\n")),
						filesToArchive.Count.ToString(DecodeString("\u0008}", "\u0008½\u0087øÉBóë¤ëØ"))
						}), 40.0 + (double)processed / (double)filesToArchive.Count * 30.0);
					}
				}
				this._logger.Log(DataExchangeLogLevel.Info, job, DecodeString("", "5$Â$Ámø./þ") + $"{processed}" + DecodeString("", ""));
				// Written only after the loop so it holds every state. Its table is first in
				// tableNames, so it is the first table entry in the zip.
				using (StreamWriter writer = this._dataStore.OpenTableWriter(job.ExchangeId, DataExchangeFolder.Working, BrainDataStorageTable.LockFile))
				{
					DataExchangeSerializer.WriteRecords((IEnumerable)new LockFile[]
					{
					lockFile
					}, writer);
				}
				// Every listed table was created earlier in this run through OpenTableWriter,
				// including SyncPointMetadata even when that list is empty. This array fixes the
				// order of the entries.
				string[] tableNames = new string[]
				{
				BrainDataStorageTable.LockFile,
				BrainDataStorageTable.Thoughts,
				BrainDataStorageTable.Links,
				BrainDataStorageTable.Associations,
				BrainDataStorageTable.Attachments,
				BrainDataStorageTable.EncryptionParameters,
				BrainDataStorageTable.UserSettings,
				BrainDataStorageTable.Reactions,
				BrainDataStorageTable.FileMetadata,
				BrainDataStorageTable.Bookmarks,
				BrainDataStorageTable.SyncPointMetadata,
				BrainDataStorageTable.SyncPointMetadataTypes,
				BrainDataStorageTable.SyncPointMetadataTypeAssociations
				};
				foreach (string tableName in tableNames)
				{
					this.AddTableToArchive(archive, job.ExchangeId, tableName);
				}
				this._logger.Log(DataExchangeLogLevel.Info, job, DecodeString("\u001D\r*\"S\u001Cèäêå½ÅÏÖÜ¤çººü\u008C\u009F\u0085\u0088us", "ï#ëXÔËS"));
			}
			// Read only after the archive using block has closed the zip. Size and checksum come
			// from the ExportArchiveFileName file in the Outgoing folder.
			result.ArchiveSize = this._dataStore.GetFileSize(job.ExchangeId, DataExchangeFolder.Outgoing, BrainFileHelper.ExportArchiveFileName);
			using (Stream archiveStream = this._dataStore.OpenFile(job.ExchangeId, DataExchangeFolder.Outgoing, BrainFileHelper.ExportArchiveFileName, FileAccess.Read, 0L, 0L))
			{
				result.ArchiveChecksum = BrainChecksumHelper.ComputeChecksum(archiveStream);
			}
			return result;
		}

		/// <summary>
		/// The seed is the sum of the key's first four characters, wrapped to a char, and later key
		/// characters are ignored. Each character is XORed with (seed + i * 7) % 255, which stays
		/// within 0 to 254. With seed 100, position 2 uses mask 114. XOR makes the same call its
		/// own inverse.
		/// </summary>
		private static string DecodeString(string encoded, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = encoded.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}

		/// <summary>
		/// Opens a Working-folder table file for reading and copies it into the zip at level 6,
		/// named after the table. The stream is disposed once the entry is added.
		/// </summary>
		private void AddTableToArchive(ZipOutputStream archive, Guid exchangeId, string tableName)
		{
			using (Stream tableStream = this._dataStore.OpenFile(exchangeId, DataExchangeFolder.Working, tableName, FileAccess.Read, 0L, 0L))
			{
				BrainFileHelper.AddZipEntry(archive, tableName, tableStream, 6);
			}
		}
	}
}
