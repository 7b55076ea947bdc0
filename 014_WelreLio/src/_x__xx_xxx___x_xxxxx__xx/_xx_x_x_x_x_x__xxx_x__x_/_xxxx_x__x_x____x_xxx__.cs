/*
 * Imports one data exchange job into a brain, reading a JSON header and then one file per entity
 * kind from the sync data store. Each kind is streamed through the generic ImportEntities on its
 * own connection, with a per-kind callback that feeds the optional change tracker and a progress
 * counter. Links are imported before thoughts so that type ids gathered from links can be stamped
 * onto thoughts. When sync points are generated, the ids seen during import are used to delete
 * stale entries, and deleted attachments are gathered for blob cleanup. Attachment files are then
 * copied into the blob store, and removed attachment directories are cleaned up in three passes.
 */
using System;
using System.Linq;
using System.IO;
using System.IO.Compression;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;

using WelreLio.Sys.Logging;
using WelreLio.Sys.IO;
using Newtonsoft.Json;
using WelreLio.Utility;
using WelreLio._x__xx_xxx___x_xxxxx__xx.____x____x___xx_x_____x_;
using WelreLio._x__xx_xxx___x_xxxxx__xx._xx_xx_x__xxx_xxxxx__xx;
using WelreLio._x__xx_xxx___x_xxxxx__xx._xx_xxxx_xx____x_xxxxxx;
using WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_;
using WelreLio._x__xx_xxx___x_xxxxx__xx._xx_xxx___x_xx_xx_x_x___;

namespace WelreLio._x__xx_xxx___x_xxxxx__xx._xx_x_x_x_x_x__xxx_x__x_
{
	/// <summary>
	/// Holds only injected services and constants, so separate calls share no per-job state;
	/// everything a run builds up lives in local variables of the main import method.
	/// </summary>
	public class _xxxx_x__x_x____x_xxx__
	{

		readonly __xxx_xxx___x_x_____xxx_ exchangeSettings;
		readonly ICoreBlobStore blobStore;
		readonly ISyncDataStore dataStore;
		readonly IBrainFilePathResolverFactory filePathResolverFactory;
		readonly IBrainDataConnectionManager connectionManager;
		readonly INativeCoreUtilities coreUtilities;
		readonly IDataExchangeLogger logger;
		/// <summary>
		/// Every 5,000 items __x_xxxx__x____x__x_x__x writes a Debug progress line.
		/// </summary>
		const int ProgressLogInterval = 5000;
		/// <summary>
		/// ImportEntities calls _x__xxxxx_xx_x__x_x_x_x on the connection when its running count is
		/// one short of a multiple of this value.
		/// </summary>
		const int FlushInterval = 50000;
		/// <summary>
		/// In the attachment file loop, every 10,000 distinct paths trigger a Debug line and a
		/// forced garbage collection.
		/// </summary>
		const int CollectInterval = 10000;
		/// <summary>
		/// Caps the per-file set of inserted ids that ImportEntities uses to spot repeated new
		/// entities.
		/// </summary>
		const int MaxTrackedNewIds = 500000;
		public _xxxx_x__x_x____x_xxx__(
			__xxx_xxx___x_x_____xxx_ exchangeSettings,
			ICoreBlobStore blobStore,
			ISyncDataStore jobsStore,
			IBrainFilePathResolverFactory brainFilePathResolverFactory,
			IBrainDataConnectionManager brainDataConnectionManager,
			INativeCoreUtilities coreUtilities,
			IDataExchangeLoggerProvider dataExchangeLogger)
		{
			this.exchangeSettings = exchangeSettings;
			this.blobStore = blobStore;
			dataStore = jobsStore;
			filePathResolverFactory = brainFilePathResolverFactory;
			connectionManager = brainDataConnectionManager;
			this.coreUtilities = coreUtilities;
			// The logger comes from the provider, keyed by a name that DecodeString builds at
			// construction time.
			logger = dataExchangeLogger._xxx_xx_xxxx_x_xx_xxxxx(DecodeString("óÆÐþ±«¸¶ñ¥\u0082\u0086\u009E-Npl~cUWS#'72p/\u001F\u001C\u0014ÈåÿùïÐÎÀ", "Èh0F²Ë'$"));
		}
		/// <summary>
		/// Called once per item by every import callback, with count running from 1 up to total.
		/// </summary>
		public void __x_xxxx__x____x__x_x__x(
			IDataExchangeJob dataExchangeJob,
			string message,
			int total,
			int count)
		{
			// With total = 12,000, counts 5,000 and 10,000 log at Debug level, the first as 41.67
			// percent.
			if (count % ProgressLogInterval == 0)
			{
				// The multiplication uses 100.0 so the division is done in floating point rather
				// than integer division.
				double percentage = (count * 100.0) / total;
				logger.___xxx_xxxx__xx_x__x__xx(
					_xx__xx_x__xxx___xxx___.Debug,
					dataExchangeJob,
					DecodeString("îÀÆÙ±¾´¼ÿ", "J\r\u0098·^\u001F")
						+ string.Format("{0:N0}", count)
						+ DecodeString("\u0002FV\u0017", "h¹\u0093lõÄT\u0019")
						+ string.Format("{0:N0}", total)
						+ DecodeString("<\u000B", "þ¤\u0017a[¹")
						+ string.Format("{0:N2}", percentage)
						+ DecodeString("dao", "\u00119s\u0083")
						+ message
						+ DecodeString("³õÃÂÊÕÉ·å", "éàm[êû\u0098"));
			}
			// The completion line is written at Info level only once, when the last expected item
			// arrives; if the file holds a different number of entries than counted, it never
			// appears.
			if (count == total)
			{
				var trimmedMessage = message;
				if (trimmedMessage.IndexOf(DecodeString("§", "A\t$m³]")) != -1)
				{
					// Everything from the first apostrophe onward is cut off and the rest trimmed
					// before the completion line is written.
					trimmedMessage = trimmedMessage.Remove(trimmedMessage.IndexOf("'")).Trim();
				}
				logger.___xxx_xxxx__xx_x__x__xx(
					_xx__xx_x__xxx___xxx___.Info,
					dataExchangeJob,
					trimmedMessage + DecodeString("vpD\"\u001C\nåõúðø\u0083", "¿÷9e÷DtÏ")
					+ string.Format("{0:N0}", count));
			}
		}
		/// <summary>
		/// Runs every import phase in a fixed order, then does deletions and file work. It returns
		/// a result built from the source ids of attachments with one particular source type.
		/// Cancellation is checked per entity, between phases and per attachment file.
		/// </summary>
		public _xx__x_xxxxxx___xx__xx_x _xx_x___x_xx__x______x_x(
			IDataExchangeJob dataExchangeJob,
			bool generatedSyncPoint,
			__x__x_____x__xxx___xx_x changeTracker,
			CancellationToken? cancellationToken,
			Action<Guid, __xx_x__xxx_xxxxxx_xxxxx, int, int> insertingItemCountLogger,
			Action<_xxx_____xxxx_xx_xx_____> clearCacheAction)
		{
			___x_xxxxxxx_x__xxxxx processData;
			string headerLine;
			// Only the first line of the header file is read; it is deserialized as JSON to supply
			// BrainId, ExchangeFormatVersion and AttachmentFileStates for the rest of the method.
			using (StreamReader reader = dataStore._x_x_x__x___xxxx_xxx_x_x(
				dataExchangeJob._xxx_xxx__x_x___x_x__x_x,
				_xx_xx__x_x_xx_x_x___._xxxxxxx_x___xxx___x__xx,
				__x__xxxx_____x_xxx__xxx._x__x_xx_x___xx___xxx__x))
			{
				headerLine = reader.ReadLine();
				processData = JsonConvert.DeserializeObject<___x_xxxxxxx_x__xxxxx>(headerLine);
			}

			logger.___xxx_xxxx__xx_x__x__xx(
				_xx__xx_x__xxx___xxx___.Info,
				dataExchangeJob,
				"Starting job for brain " + processData.BrainId
				+ DecodeString("! Jn~LJ\\^%g\u0008:.\u000E\u000B\u0005X", ";©b¹N") + processData.ExchangeFormatVersion
				+ DecodeString("\u007F", ">þ<Ü"));
			// When sync points are generated, this set collects the id of every entity imported by
			// the phases that receive it. Otherwise it is null, and ImportEntities skips
			// collecting ids.
			var syncPointsGenerated = generatedSyncPoint ? new HashSet<Guid>() : null;
			var changedAssetIds = new HashSet<Guid>();
			var attachmentThoughts = new List<_x_x__xx____xxxx___x__x>();
			var removedAttachments = new HashSet<Guid>();
			// Filled by the link phase and read by the thought phase, so moving the thought import
			// ahead of links would leave TypeId unset.
			var typeIdsByThought = new Dictionary<Guid, Guid>();
			var insertedCount = 0;
			// Totals are counted from the stored file before each phase so progress can be
			// reported as count out of total.
			var insertingAttachmentsTotal = dataStore.__xxxx____x_xxxxxxx_xx(dataExchangeJob._xxx_xxx__x_x___x_x__x_x, _xx_xx__x_x_xx_x_x___._xxxxxxx_x___xxx___x__xx, __x__xxxx_____x_xxx__xxx._xxxxxxx__xxx_xxxxxx_xxx);
			// Each phase opens and disposes its own connection to the job's brain.
			using (__x_x___x__xx_x__x_xx_x_ connection = connectionManager.__x_xx_x__________x_x_xx(dataExchangeJob.______x____xxxxx_xxx__x))
			{
				// Across all phases the failed-entity callback is clearCacheAction, so a row that
				// fails to store is passed there after being logged.
				ImportEntities<_x_x__xx____xxxx___x__x>(
					dataExchangeJob,
					__x__xxxx_____x_xxx__xxx._xxxxxxx__xxx_xxxxxx_xxx,
					syncPointsGenerated,
					connection,
					cancellationToken,
					clearCacheAction,
					new Action<_x_x__xx____xxxx___x__x>(attachment =>
					{
						if (attachment.SourceType == _x_x__xx____xxxx___x__x.__x_x__xxx_x_xxxx__xx__x._x___xx_x_x_xx_xx_x_x_x_)
						{
							changedAssetIds.Add(attachment.SourceId);
						}
						if (attachment.SourceType == _x_x__xx____xxxx___x__x.__x_x__xxx_x_xxxx__xx__x._x___xx_x_x_xx_xx_x_x_x_)
						{
							// The null-conditional calls let the method run with no change
							// tracker; only the tracker notifications are skipped.
							changeTracker?.__x_x____x_____x_xxxxx_(new[] { attachment.SourceId });
						}
						else if (attachment.SourceType == _x_x__xx____xxxx___x__x.__x_x__xxx_x_xxxx__xx__x.___xxx__xx_xxx____xxx_xx)
						{
							changeTracker?.__x__xxxxx_xxxxx_xx_x_x_(new[] { attachment.SourceId });
						}
						changeTracker?._xx___xxx_xxx_x_xx_xx__(new[] { attachment.Id });
						if (attachment._x_x_______xx__x_____)
						{
							changeTracker?.____x_xxxxxxx__x__x__x__(attachment.SourceId, true);
						}
						bool matchesExchangeProtocol;
						// An attachment matches when this flag is set and either the format is
						// older than version 4 or its header file state is Included. Otherwise it
						// matches only when it is one of the two listed types.
						if (attachment._xx_xxxxxxx__________x_)
						{
							if (processData.ExchangeFormatVersion < 4)
							{
								matchesExchangeProtocol = true;
							}
							else
							{
								// The dictionary indexer throws KeyNotFoundException if the header
								// has no state for this attachment id. The exception is raised
								// inside the callback, which runs outside ImportEntities' try
								// block, so it stops the import.
								matchesExchangeProtocol = processData.AttachmentFileStates[attachment.Id] == _x________xx_x__x_xxxxxx.Included;
							}
						}
						else if (attachment.Type == _x__xxxx_xx__xx_xxx_x_x._x_xx_x__xx_x_xx____xx || attachment.Type == _x__xxxx_xx__xx_xxx_x_x.____x_xxx_x___x_x___xx)
						{
							matchesExchangeProtocol = true;
						}
						else
						{
							matchesExchangeProtocol = false;
						}
						if (matchesExchangeProtocol)
						{
							// Only matching attachments reach the later file-copy loop.
							attachmentThoughts.Add(attachment);
							if (exchangeSettings._xx_x_____x____xxxxxx___ == default)
							{
								// When the setting is at its default and the brain flag is false,
								// the attachment's source id is queued for directory cleanup.
								if (!dataExchangeJob.______x____xxxxx_xxx__x._xxx____xx___xxx_x_xx__)
								{
									removedAttachments.Add(attachment.SourceId);
								}
							}
						}
						var incremented = insertedCount;
						insertedCount = incremented + 1;
						insertingItemCountLogger(
							dataExchangeJob._xxx_xxx__x_x___x_x__x_x,
							__xx_x__xxx_xxxxxx_xxxxx.InsertingAttachments,
							insertingAttachmentsTotal,
							insertedCount);
						__x_xxxx__x____x__x_x__x(dataExchangeJob, DecodeString("Û¿¢¸ í¹", "¨Ô±É½¬Ç"), insertingAttachmentsTotal, insertedCount);
					}));
			}
			var insertedLinksCount = 0;
			var insertingLinksTotal = dataStore.__xxxx____x_xxxxxxx_xx(dataExchangeJob._xxx_xxx__x_x___x_x__x_x, _xx_xx__x_x_xx_x_x___._xxxxxxx_x___xxx___x__xx, __x__xxxx_____x_xxx__xxx._x_x_x__x___xxxx_x___xx);
			using (__x_x___x__xx_x__x_xx_x_ connection = connectionManager.__x_xx_x__________x_x_xx(dataExchangeJob.______x____xxxxx_xxx__x))
			{
				ImportEntities<_x______x__x_x_xx_x_xxx_>(
					dataExchangeJob,
					__x__xxxx_____x_xxx__xxx._x_x_x__x___xxxx_x___xx,
					syncPointsGenerated,
					connection,
					cancellationToken,
					clearCacheAction,
					new Action<_x______x__x_x_xx_x_xxx_>(link =>
					{
						// Both ends of every link are reported to the tracker.
						changeTracker?.__x_x____x_____x_xxxxx_(new[] { link.ThoughtIdA, link.ThoughtIdB });
						if (link.Kind == _x__x_x_x__x___x_xx____._xx_x_xx_x_xx_x__xxx_x__)
						{
							changeTracker?._xx__xx_xxxxx___xx_x_xx_();
						}
						if (link.Meaning == __xx_____xx___xx__xxx_x.____x__xx__x___xx_x___x_ || link.Meaning == __xx_____xx___xx__xxx_x.__x_xx_x_x_x_x_x___x_x)
						{
							// For the two listed meanings, thought B is mapped to thought A; a
							// later link with the same B overwrites the earlier entry.
							typeIdsByThought[link.ThoughtIdB] = link.ThoughtIdA;
						}
						if (link.ThoughtIdA == ____x___x_x_xxxxxx_x.__xxxx_xx____x__xxx_____(dataExchangeJob.____x_x__xx_x_x_xx_x___x))
						{
							changeTracker?.__xx_____x_____xxx_x__xx();
						}
						var incremented_ = insertedLinksCount;
						insertedLinksCount = incremented_ + 1;
						insertingItemCountLogger(
							dataExchangeJob._xxx_xxx__x_x___x_x__x_x,
							__xx_x__xxx_xxxxxx_xxxxx.InsertingLinks,
							insertingLinksTotal,
							insertedLinksCount);
						__x_xxxx__x____x__x_x__x(dataExchangeJob, DecodeString("\u008A¤º°", "\u009D\u0086í´a"), insertingLinksTotal, insertedLinksCount);
					}));
			}
			var insertedThoughtsCount = 0;
			var insertingThoughtsTotal = dataStore.__xxxx____x_xxxxxxx_xx(dataExchangeJob._xxx_xxx__x_x___x_x__x_x, _xx_xx__x_x_xx_x_x___._xxxxxxx_x___xxx___x__xx, __x__xxxx_____x_xxx__xxx._______xxxx_xx__xx_x____);
			using (__x_x___x__xx_x__x_xx_x_ connection = connectionManager.__x_xx_x__________x_x_xx(dataExchangeJob.______x____xxxxx_xxx__x))
			{
				ImportEntities<_xx_xxx_x_xxxxxxx__x_x_>(
					dataExchangeJob,
					__x__xxxx_____x_xxx__xxx._______xxxx_xx__xx_x____,
					syncPointsGenerated,
					connection,
					cancellationToken,
					clearCacheAction,
					new Action<_xx_xxx_x_xxxxxxx__x_x_>(thought =>
					{
						changeTracker?.__x_x____x_____x_xxxxx_(new[] { thought.Id });
						if (thought.Kind == ___x_xxxx_x_xx_xx__x____.Type)
						{
							changeTracker?._xx__xx_xxxxx___xx_x_xx_();
						}
						if (thought.Kind == ___x_xxxx_x_xx_xx__x____.Tag)
						{
							changeTracker?._____xx_______xxxx_();
						}
						// Overwrites TypeId before the thought is stored, because ImportEntities
						// runs this callback before the insert or update.
						if (typeIdsByThought.ContainsKey(thought.Id))
						{
							thought.TypeId = typeIdsByThought[thought.Id];
						}
						var incremented_ = insertedThoughtsCount;
						insertedThoughtsCount = incremented_ + 1;
						insertingItemCountLogger(
							dataExchangeJob._xxx_xxx__x_x___x_x__x_x,
							__xx_x__xxx_xxxxxx_xxxxx.InsertingThoughts,
							insertingThoughtsTotal,
							insertedThoughtsCount);
						__x_xxxx__x____x__x_x__x(dataExchangeJob, DecodeString("+îâáüÊÝÃ", "·çº%< "), insertingThoughtsTotal, insertedThoughtsCount);
					}));
			}
			var insertedCalendarEventsCount = 0;
			var insertingCalendarEventsTotal = dataStore.__xxxx____x_xxxxxxx_xx(dataExchangeJob._xxx_xxx__x_x___x_x__x_x, _xx_xx__x_x_xx_x_x___._xxxxxxx_x___xxx___x__xx, __x__xxxx_____x_xxx__xxx._x_____x_x__x__x___x____);
			using (__x_x___x__xx_x__x_xx_x_ connection = connectionManager.__x_xx_x__________x_x_xx(dataExchangeJob.______x____xxxxx_xxx__x))
			{
				ImportEntities<__xx_x_x___x____x__x__x_>(
					dataExchangeJob,
					__x__xxxx_____x_xxx__xxx._x_____x_x__x__x___x____,
					syncPointsGenerated,
					connection,
					cancellationToken,
					clearCacheAction,
					new Action<__xx_x_x___x____x__x__x_>(calendarEvent =>
					{
						changeTracker?._x___xxxxxxx__x_xxxxxx__(new[] { calendarEvent.Id });
						var incremented_ = insertedCalendarEventsCount;
						insertedCalendarEventsCount = incremented_ + 1;
						insertingItemCountLogger(
							dataExchangeJob._xxx_xxx__x_x___x_x__x_x,
							__xx_x__xxx_xxxxxx_xxxxx.InsertingCalendarEvents,
							insertingCalendarEventsTotal,
							insertedCalendarEventsCount);
						__x_xxxx__x____x__x_x__x(dataExchangeJob, DecodeString("0\u001BííáòüÖîÄÜ®³", "þ\u0095±-ëu\u000F\\"), insertingCalendarEventsTotal, insertedCalendarEventsCount);
					}));
			}
			// Cancellation is checked once between the calendar phase and the internal-item
			// phases.
			if (cancellationToken.HasValue)
			{
				cancellationToken.GetValueOrDefault().ThrowIfCancellationRequested();
			}
			var insertedInternalItemsCount = 0;
			// The six internal-item files share one total and one counter, so they report progress
			// as a single combined phase. With file counts of 10, 0, 5, 3, 2 and 1, the total is
			// 21 and the counter runs from 1 to 21 across all six imports.
			var insertingInternalItemsTotal = 0;
			insertingInternalItemsTotal += dataStore.__xxxx____x_xxxxxxx_xx(dataExchangeJob._xxx_xxx__x_x___x_x__x_x, _xx_xx__x_x_xx_x_x___._xxxxxxx_x___xxx___x__xx, __x__xxxx_____x_xxx__xxx._x_x_xxx____xxx_x_x_xx_);
			insertingInternalItemsTotal += dataStore.__xxxx____x_xxxxxxx_xx(dataExchangeJob._xxx_xxx__x_x___x_x__x_x, _xx_xx__x_x_xx_x_x___._xxxxxxx_x___xxx___x__xx, __x__xxxx_____x_xxx__xxx.__x_xxx_xxxxxx_x_x__xx__);
			insertingInternalItemsTotal += dataStore.__xxxx____x_xxxxxxx_xx(dataExchangeJob._xxx_xxx__x_x___x_x__x_x, _xx_xx__x_x_xx_x_x___._xxxxxxx_x___xxx___x__xx, __x__xxxx_____x_xxx__xxx.________x___x__xx__x___x);
			insertingInternalItemsTotal += dataStore.__xxxx____x_xxxxxxx_xx(dataExchangeJob._xxx_xxx__x_x___x_x__x_x, _xx_xx__x_x_xx_x_x___._xxxxxxx_x___xxx___x__xx, __x__xxxx_____x_xxx__xxx.____x__xx_xxxx_x__x);
			insertingInternalItemsTotal += dataStore.__xxxx____x_xxxxxxx_xx(dataExchangeJob._xxx_xxx__x_x___x_x__x_x, _xx_xx__x_x_xx_x_x___._xxxxxxx_x___xxx___x__xx, __x__xxxx_____x_xxx__xxx.__x_xx_x_xxxx_x__x_____);
			insertingInternalItemsTotal += dataStore.__xxxx____x_xxxxxxx_xx(dataExchangeJob._xxx_xxx__x_x___x_x__x_x, _xx_xx__x_x_xx_x_x___._xxxxxxx_x___xxx___x__xx, __x__xxxx_____x_xxx__xxx._xxxxxx______x__xxx_x_x_);
			using (__x_x___x__xx_x__x_xx_x_ connection = connectionManager.__x_xx_x__________x_x_xx(dataExchangeJob.______x____xxxxx_xxx__x))
			{
				ImportEntities<__xx__x_x__x_xxx_x_>(
					dataExchangeJob,
					__x__xxxx_____x_xxx__xxx._x_x_xxx____xxx_x_x_xx_,
					syncPointsGenerated,
					connection,
					cancellationToken,
					clearCacheAction,
					new Action<__xx__x_x__x_xxx_x_>(setting =>
					{
						changeTracker?.__xxx__xxx_______xxx__();
						// Every setting notifies the tracker, and only the WallpaperImageLocation
						// key adds the second notification.
						if (setting.__x___x_x_xx__xxxxx_xx() == BrainSettingKey.WallpaperImageLocation)
						{
							changeTracker?._xx___xx__xx__xx_x_();
						}
						var incremented_ = insertedInternalItemsCount;
						insertedInternalItemsCount = incremented_ + 1;
						insertingItemCountLogger(
							dataExchangeJob._xxx_xxx__x_x___x_x__x_x,
							__xx_x__xxx_xxxxxx_xxxxx.InsertingInternalItems,
							insertingInternalItemsTotal,
							insertedInternalItemsCount);
						__x_xxxx__x____x__x_x__x(dataExchangeJob, DecodeString("ÖÈÙÑÉ¬¨¼\u009Eª\u0080\u0081\u0080Ú~)Re\u007FLB`_5<&8:", "ÜA\u0010q\u009Aß,í"), insertingInternalItemsTotal, insertedInternalItemsCount);
					}));
			}
			using (__x_x___x__xx_x__x_xx_x_ connection = connectionManager.__x_xx_x__________x_x_xx(dataExchangeJob.______x____xxxxx_xxx__x))
			{
				ImportEntities<__x_xxx__xx_x_x__xx_____>(
					dataExchangeJob,
					__x__xxxx_____x_xxx__xxx.__x_xxx_xxxxxx_x_x__xx__,
					syncPointsGenerated,
					connection,
					cancellationToken,
					clearCacheAction,
					new Action<__x_xxx__xx_x_x__xx_____>(propertyChange =>
					{
						var incremented_ = insertedInternalItemsCount;
						insertedInternalItemsCount = incremented_ + 1;
						insertingItemCountLogger(
							dataExchangeJob._xxx_xxx__x_x___x_x__x_x,
							__xx_x__xxx_xxxxxx_xxxxx.InsertingInternalItems,
							insertingInternalItemsTotal,
							insertedInternalItemsCount);
						__x_xxxx__x____x__x_x__x(dataExchangeJob, DecodeString("aABX6%35)\u0013\u000B\u0018\u000F£ö±ÕðÂÄÒÒ¡¨¤¾±\u008B\u00A0\u009C\u009D", "¿íK/QÁ\u0091{©B$+"), insertingInternalItemsTotal, insertedInternalItemsCount);
						return;
					}));
			}
			using (__x_x___x__xx_x__x_xx_x_ connection = connectionManager.__x_xx_x__________x_x_xx(dataExchangeJob.______x____xxxxx_xxx__x))
			{
				ImportEntities<____xxxx_xx_x__xx_xx_>(
					dataExchangeJob,
					__x__xxxx_____x_xxx__xxx.________x___x__xx__x___x,
					syncPointsGenerated,
					connection,
					cancellationToken,
					clearCacheAction,
					new Action<____xxxx_xx_x__xx_xx_>(item =>
					{
						var incremented_ = insertedInternalItemsCount;
						insertedInternalItemsCount = incremented_ + 1;
						insertingItemCountLogger(
							dataExchangeJob._xxx_xxx__x_x___x_x__x_x,
							__xx_x__xxx_xxxxxx_xxxxx.InsertingInternalItems,
							insertingInternalItemsTotal,
							insertedInternalItemsCount);
						__x_xxxx__x____x__x_x__x(dataExchangeJob, DecodeString("¡ÓÑÔÒÙÕÄÜ£¯¬³ü±\u0083±¼²¼½¼º½ÀÏÍÎ", "óÛõñé×¶°ÎÝóéÕÛì"), insertingInternalItemsTotal, insertedInternalItemsCount);
						return;
					}));
			}
			// Change entries are kept in memory so the deletion step can split their ids by type.
			// Their import passes null for the id set, so their ids are not added to
			// syncPointsGenerated.
			var changeEntries = new List<_xx__x_xxx_x_x_xx_xxx_x>();
			using (__x_x___x__xx_x__x_xx_x_ connection = connectionManager.__x_xx_x__________x_x_xx(dataExchangeJob.______x____xxxxx_xxx__x))
			{
				ImportEntities<_xx__x_xxx_x_x_xx_xxx_x>(
					dataExchangeJob,
					__x__xxxx_____x_xxx__xxx.____x__xx_xxxx_x__x,
					null,
					connection,
					cancellationToken,
					clearCacheAction,
					new Action<_xx__x_xxx_x_x_xx_xxx_x>(entry =>
					{
						changeEntries.Add(entry);
						changeTracker?._x______xxxxx_xxx_xxx_x(entry);
						var incremented_ = insertedInternalItemsCount;
						insertedInternalItemsCount = incremented_ + 1;
						insertingItemCountLogger(
							dataExchangeJob._xxx_xxx__x_x___x_x__x_x,
							__xx_x__xxx_xxxxxx_xxxxx.InsertingInternalItems,
							insertingInternalItemsTotal,
							insertedInternalItemsCount);
						__x_xxxx__x____x__x_x__x(dataExchangeJob, DecodeString("ÒÌÝÕÅÐ¤\u00A0\u009A®\u0084\u0085\u009CÖ\u0081%X|wC[[YS!", "®\u0083\u0012Wnj°"), insertingInternalItemsTotal, insertedInternalItemsCount);
						return;
					}));
			}
			using (__x_x___x__xx_x__x_xx_x_ connection = connectionManager.__x_xx_x__________x_x_xx(dataExchangeJob.______x____xxxxx_xxx__x))
			{
				ImportEntities<__xx__x_x_xx_x_x___x_x__>(
					dataExchangeJob,
					__x__xxxx_____x_xxx__xxx.__x_xx_x_xxxx_x__x_____,
					syncPointsGenerated,
					connection,
					cancellationToken,
					clearCacheAction,
					new Action<__xx__x_x_xx_x_x___x_x__>(item =>
					{
						var incremented_ = insertedInternalItemsCount;
						insertedInternalItemsCount = incremented_ + 1;
						insertingItemCountLogger(
							dataExchangeJob._xxx_xxx__x_x___x_x__x_x,
							__xx_x__xxx_xxxxxx_xxxxx.InsertingInternalItems,
							insertingInternalItemsTotal,
							insertedInternalItemsCount);
						__x_xxxx__x____x__x_x__x(dataExchangeJob, DecodeString("", "âD\u0004)\u0093â\u0084PÄí~9¤"), insertingInternalItemsTotal, insertedInternalItemsCount);
						return;
					}));
			}
			using (__x_x___x__xx_x__x_xx_x_ connection = connectionManager.__x_xx_x__________x_x_xx(dataExchangeJob.______x____xxxxx_xxx__x))
			{
				ImportEntities<____xx______x_xxxxx____>(
					dataExchangeJob,
					__x__xxxx_____x_xxx__xxx._xxxxxx______x__xxx_x_x_,
					syncPointsGenerated,
					connection,
					cancellationToken,
					clearCacheAction,
					new Action<____xx______x_xxxxx____>(item =>
					{
						var incremented_ = insertedInternalItemsCount;
						insertedInternalItemsCount = incremented_ + 1;
						insertingItemCountLogger(
							dataExchangeJob._xxx_xxx__x_x___x_x__x_x,
							__xx_x__xxx_xxxxxx_xxxxx.InsertingInternalItems,
							insertingInternalItemsTotal,
							insertedInternalItemsCount);
						__x_xxxx__x____x__x_x__x(dataExchangeJob, string.Empty, insertingInternalItemsTotal, insertedInternalItemsCount);
						return;
					}));
			}
			// First cleanup pass, run with moveFiles false before any deletions.
			if (exchangeSettings._xx_x_____x____xxxxxx___ == default)
			{
				CleanUpRemovedAttachments(dataExchangeJob.______x____xxxxx_xxx__x, removedAttachments, false);
			}
			if (generatedSyncPoint)
			{
				IEnumerable<Guid> deletedThoughtIds;
				IEnumerable<Guid> deletedLinkIds;
				IEnumerable<Guid> deletedAttachmentIds;
				IEnumerable<Guid> deletedOtherIds;
				List<_x_x__xx____xxxx___x__x> deletedAttachments;
				using (__x_x___x__xx_x__x_xx_x_ connection = connectionManager.__x_xx_x__________x_x_xx(dataExchangeJob.______x____xxxxx_xxx__x))
				{
					// The ids returned by the connection for the change-entry type and the
					// collected id set are deduplicated in a HashSet, logged one at a time at
					// Debug level, and then deleted as that type.
					var staleEntryIds = new HashSet<Guid>(connection.___x___xx_x_x_x__x_x___<_xx__x_xxx_x_x_xx_xxx_x>(syncPointsGenerated));
					foreach (Guid staleEntryId in staleEntryIds)
					{
						logger.___xxx_xxxx__xx_x__x__xx(
							_xx__xx_x__xxx___xxx___.Debug,
							dataExchangeJob,
							DecodeString("!\t\u001F\u001Fõááñ½ðÄßÛ³³¡»¹Ã", "\u0083\u009BbãfÊýy\n") + staleEntryId);
					}
					connection.___xx_x_xx_xxxx__xx_xx<_xx__x_xxx_x_x_xx_xxx_x>(staleEntryIds);
					connection._x__xxxxx_xx_x__x_x_x_x();
				}
				// These queries are lazy LINQ over changeEntries and run only when enumerated by
				// the delete calls below; deletedAttachmentIds is enumerated twice.
				deletedThoughtIds = changeEntries
					.Where(entry => entry.Type == _xx__x_xxx_x_x_xx_xxx_x._x__x_____xxx_x_xxxx____._x___xx_x_x_xx_xx_x_x_x_)
					.Select(entry => entry.Id);
				deletedLinkIds = changeEntries
					.Where(entry => entry.Type == _xx__x_xxx_x_x_xx_xxx_x._x__x_____xxx_x_xxxx____.___xxx__xx_xxx____xxx_xx)
					.Select(entry => entry.Id);
				deletedAttachmentIds = changeEntries
					.Where(entry => entry.Type == _xx__x_xxx_x_x_xx_xxx_x._x__x_____xxx_x_xxxx____.__xx_xx_xxxxx_xxx__xx_x)
					.Select(entry => entry.Id);
				deletedOtherIds = changeEntries
					.Where(entry => entry.Type == _xx__x_xxx_x_x_xx_xxx_x._x__x_____xxx_x_xxxx____._xx_x_x_xx____xxxxxxx)
					.Select(entry => entry.Id);
				using (__x_x___x__xx_x__x_xx_x_ connection = connectionManager.__x_xx_x__________x_x_xx(dataExchangeJob.______x____xxxxx_xxx__x))
				{
					// The attachment objects are loaded before their rows are deleted, because the
					// blob store call after this block needs the full objects, not just ids.
					deletedAttachments = connection.__xx__xx_x__x_x_xxxxx_<_x_x__xx____xxxx___x__x>(new HashSet<Guid>(deletedAttachmentIds));
					connection.___xx_x_xx_xxxx__xx_xx<_xx_xxx_x_xxxxxxx__x_x_>(deletedThoughtIds);
					connection.___xx_x_xx_xxxx__xx_xx<_x______x__x_x_xx_x_xxx_>(deletedLinkIds);
					connection.___xx_x_xx_xxxx__xx_xx<_x_x__xx____xxxx___x__x>(deletedAttachmentIds);
					connection.___xx_x_xx_xxxx__xx_xx<____xx______x_xxxxx____>(deletedOtherIds);
					connection._x__xxxxx_xx_x__x_x_x_x();
				}
				if (exchangeSettings._xx_x_____x____xxxxxx___ == default)
				{
					// Second cleanup pass with moveFiles false. Source ids of deleted attachments
					// are added afterwards, so they are only handled by the final pass, which runs
					// with moveFiles true.
					CleanUpRemovedAttachments(dataExchangeJob.______x____xxxxx_xxx__x, removedAttachments, false);
					_xx_x___xx__xx___x__ brain = dataExchangeJob.______x____xxxxx_xxx__x;
					if (!brain._xxx____xx___xxx_x_xx__)
					{
						foreach (var att in deletedAttachments)
						{
							removedAttachments.Add(att.SourceId);
						}
					}
				}
				blobStore._x_x__x_____x_x__x_x__xx(
					dataExchangeJob.______x____xxxxx_xxx__x,
					new HashSet<_x_x__xx____xxxx___x__x>(deletedAttachments));
			}
			// Copies the file for each matching attachment, using one connection for the length
			// updates and committing them at the end.
			using (__x_x___x__xx_x__x_xx_x_ cc = connectionManager.__x_xx_x__________x_x_xx(dataExchangeJob.______x____xxxxx_xxx__x))
			{
				var totalFilesFixed = 0;
				var index = 0;
				var allFilePaths = new HashSet<string>();
				foreach (_x_x__xx____xxxx___x__x at in attachmentThoughts)
				{
					if (cancellationToken.HasValue)
					{
						cancellationToken.GetValueOrDefault().ThrowIfCancellationRequested();
					}
					// The stored path is the attachment's source id as a folder plus a name
					// derived from the attachment; two attachments that resolve to the same path
					// are warned about, and only the first one is copied.
					var filePath = Path
						.Combine(at.SourceId.ToString(), _x_xxx___xxxx_xxxx_xx_xx.___x__x__x_xx___x_x__xx_(at));
					if (allFilePaths.Contains(filePath))
					{
						logger.___xxx_xxxx__xx_x__x__xx(
							_xx__xx_x__xxx___xxx___.Warn,
							dataExchangeJob,
							DecodeString("·ý·ûÿùóÎåùùñÆÝáëþòïú·ô215/};6z?ÄäÞÏ­ÅµÓÁ¼»ÏÿôÙÁ¢´¬ºØýà¿ÁÁÛÌÈßÐ²¡", "­\f\u0098\u009Dœ\u0096ÎÏ\u007F\u0019ÔÕ¶\fMP&W\\¶\u009Cöm³Ó)ÂÔÜÛ¬ÆÛÃÉî")
							+ at.Id
							+ DecodeString("Ý^", "\rÄ\u009F\u008CÌð»")
							+ filePath
							+ DecodeString("í", "ðÄ@ºw¥\u000E"));
					}
					else
					{
						allFilePaths.Add(filePath);
						// Index counts only distinct paths, so index 0 triggers both the
						// collection block and the 100-item progress block.
						if (index % CollectInterval == 0)
						{
							logger.___xxx_xxxx__xx_x__x__xx(
								_xx__xx_x__xxx___xxx___.Debug,
								dataExchangeJob,
								DecodeString("ëÛÉ¡\u00A0¾°þ¢¯Ó\u009Bv)qcjDO[W$&;l}", "Ö4F\\,s¡{óÆ\u007F.ñr\u0080ø")
								+ index + DecodeString("@˜", "•þ¼éÔšÆ²¿ÜÜÔôùñõÐ²¤³¯ººÇÃ³ì•é±×·²¯ÍÖÚ°¹ÍëýúøäÛÈçåëð¢“") + attachmentThoughts.Count
								+ DecodeString("2", "ÿìûµ¥µ°ÿ¿Æùù°·¿áèꌿ€°¸´­ª¯£Ï € ¼ÊÂÕ¼º±§¿°¯¶¾±·Û")
							);
							System.GC.Collect();
						}
						if (index % 100 == 0)
						{
							insertingItemCountLogger(
								dataExchangeJob._xxx_xxx__x_x___x_x__x_x,
								__xx_x__xxx_xxxxxx_xxxxx.MovingAttachments,
								attachmentThoughts.Count,
								index);
							logger.___xxx_xxxx__xx_x__x__xx(
								_xx__xx_x__xxx___xxx___.Debug,
								dataExchangeJob,
								DecodeString(
									"¾î¯²·Ê×ـӂ‘žœ™“žœ£­¢—–™ºÆÈ£è·Ê¿³·¶¼¾·­¡ùü“Î¢ŸÁª­´²¾¸§°Î¯¬§Í£",
									"úº³¤éåôŽ‰ÍŸ¥•qhl£ô½®ˆŽ¦Ž§´¬ê½ÅÙ‡§ª°¡®ª¥¥©·ä½"
								)
								+ index + DecodeString("à‘", "Ü©’×Ô³¾Ü¢¹þ±¶ôüûýü†ïáȼåíÏ¥Ë́›«¯¬©¢¨¥¯¯¦¥¥¢¤µµ«Ü")
								+ attachmentThoughts.Count
								+ DecodeString("®", "èœüõºúÿÞÞûíï¿›” ¤ Æü®ÜÀ³¯³¬¼š¾£Ž±¶®´¿")
							);
						}
						try
						{
							// The two listed types go to the blob store without a stream; every
							// other type is read from the data store file and stored from that
							// stream.
							if (at.Type == _x__xxxx_xx__xx_xxx_x_x._x_xx_x__xx_x_xx____xx
								|| at.Type == _x__xxxx_xx__xx_xxx_x_x.____x_xxx_x___x_x___xx)
							{
								blobStore._____xxx_xxx_xx__xx_x(dataExchangeJob.______x____xxxxx_xxx__x, at);
							}
							else
							{
								using (Stream stream = dataStore._x_xx_x_____x_x_x___xx(
									dataExchangeJob._xxx_xxx__x_x___x_x__x_x,
									_xx_xx__x_x_xx_x_x___._xxxxxxx_x___xxx___x__xx,
									filePath,
									FileAccess.Read,
									0L,
									0L))
								{
									___x__x__xx__xxxx_x__x.__x___x___xxx_xxxxxx_x storeResult =
										blobStore
										.______xx_x_x_xxx__x_xx(
											dataExchangeJob.______x____xxxxx_xxx__x,
											at,
											stream,
											true);
									// Only the first error from a failed store is logged. The
									// length check below still runs afterwards.
									if (!storeResult.___xxx___xxx__xx______x())
									{
										logger.___xxx_xxxx__xx_x__x__xx(
											_xx__xx_x__xxx___xxx___.Error,
											dataExchangeJob,
											DecodeString("˜ÿ˜ÿþâž¯§±áð‚ò±³«ùbP{_ZJ_UYZH}",
												"ñÄðÊÐÈâ²¥Þ²¾É¿HÍ<³ÝÃ°Â`¾Ó»ù”׿·É´«¸çÇ¥ÏÖÙÓÆ")
											+ storeResult.Errors[0]
											+ DecodeString("Z–«˜", "‰ÎÁ¶¿")
										);
									}
									long l = dataStore.__x__x__xx_x_x__x___x_x(
										dataExchangeJob._xxx_xxx__x_x___x_x__x_x,
										_xx_xx__x_x_xx_x_x___._xxxxxxx_x___xxx___x__xx,
										filePath);
									// If the file's size in the data store differs from
									// DataLength, the attachment row is updated to the actual
									// length. For example, a row saying 0 for a 2,048-byte file is
									// rewritten to 2,048.
									if (l != at.DataLength)
									{
										at.DataLength = l;
										cc.__xxxx______xx_xx_x_xx_<_x_x__xx____xxxx___x__x>(at, false, false);
										totalFilesFixed++;
									}
								}
							}
						}
						catch (Exception x)
						{
							logger.___xxx_xxxx__xx_x__x__xx(
								_xx__xx_x__xxx___xxx___.Error,
								dataExchangeJob,
								filePath + DecodeString("‰È½ÑŏÞÚ¦­«¶Á", "Ƥ´´ÀÂí…ãîéç")
								+ at.DataLength
								+ DecodeString("ëø", "ÄÖÁtxí¦N.W")
								+ x
							);
						}
						index++;
					}
				}
				cc._x__xxxxx_xx_x__x_x_x_x();
			}
			// Final cleanup pass with moveFiles true, covering removed sources plus deleted
			// attachments gathered above.
			if (exchangeSettings._xx_x_____x____xxxxxx___ == default)
			{
				CleanUpRemovedAttachments(dataExchangeJob.______x____xxxxx_xxx__x, removedAttachments, true);
			}
			return new _xx__x_xxxxxx___xx__xx_x(changedAssetIds.ToList());
		}
		/// <summary>
		/// Imports the job's sync point file if it exists, and otherwise warns and returns. This
		/// import passes no cancellation token and no id set, and only reports progress counts.
		/// </summary>
		public void _x_x___xx_xx_x_x_x__x___(
			IDataExchangeJob dataExchangeJob,
			Action<Guid, __xx_x__xxx_xxxxxx_xxxxx, int, int> insertingItemCountLogger,
			Action<_xxx_____xxxx_xx_xx_____> clearCacheAction)
		{
			var total = 0;
			var insertedSyncPointsCount = 0;
			using (__x_x___x__xx_x__x_xx_x_ connection = connectionManager.__x_xx_x__________x_x_xx(dataExchangeJob.______x____xxxxx_xxx__x))
			{
				if (!dataStore._xxx_xx__xxxx____xx_x_x(dataExchangeJob._xxx_xxx__x_x___x_x__x_x, _xx_xx__x_x_xx_x_x___._xxxxxxx_x___xxx___x__xx, __x__xxxx_____x_xxx__xxx.___xx_x__xxx_x_xxxx___x))
				{
					logger.___xxx_xxxx__xx_x__x__xx(
						_xx__xx_x__xxx___xxx___.Warn,
						dataExchangeJob,
						DecodeString("Øò\u0084øË×£ç\u009Eºµ\u008D\u009E\u0082Ö Te|lSC__\u0011", "[b\u0006Ò#Ín"));
					return;
				}
				total = dataStore.__xxxx____x_xxxxxxx_xx(dataExchangeJob._xxx_xxx__x_x___x_x__x_x, _xx_xx__x_x_xx_x_x___._xxxxxxx_x___xxx___x__xx, __x__xxxx_____x_xxx__xxx.___xx_x__xxx_x_xxxx___x);
				this.ImportEntities<__x_x_xx___xxxx_x_x_x_x>(
					dataExchangeJob,
					__x__xxxx_____x_xxx__xxx.___xx_x__xxx_x_xxxx___x,
					null,
					connection,
					null,
					clearCacheAction,
					new Action<__x_x_xx___xxxx_x_x_x_x>(syncPoint =>
					{
						var incremented = insertedSyncPointsCount;
						insertedSyncPointsCount = incremented + 1;
						insertingItemCountLogger(
							dataExchangeJob._xxx_xxx__x_x___x_x__x_x,
							__xx_x__xxx_xxxxxx_xxxxx.InsertingSyncPoints,
							total,
							insertedSyncPointsCount);
						return;
					}));
			}
		}
		/// <summary>
		/// Resolves the directory for each id through the brain's file path resolver and calls the
		/// utility only when that directory exists; moveFiles is passed through unchanged.
		/// </summary>
		void CleanUpRemovedAttachments(_xx_x___xx__xx___x__ brain, HashSet<Guid> removedAttachments, bool moveFiles)
		{
			var filePathResolver = filePathResolverFactory._x_xx_x___x_xx_xx_____xx(brain);
			foreach (var attachmentId in removedAttachments)
			{
				var filePath = filePathResolver._xxxxx__x_xx_x_____x_x_x(attachmentId);
				if (Directory.Exists(filePath))
				{
					coreUtilities._x____xx_xxx_x__x___x_x_(filePath, moveFiles);
				}
			}
		}
		/// <summary>
		/// Streams the parsed entries of one stored file and inserts new entities or updates
		/// existing ones on the given connection. For each entry it may record the id, adjusts
		/// attachment names, runs entityAction and then stores the entity. Store failures are
		/// logged and passed to failedEntityAction. Exceptions from entityAction or cancellation
		/// are not caught and end the import, though the finally block still runs.
		/// </summary>
		void ImportEntities<T>(
			IDataExchangeJob dataExchangeJob,
			string fileName,
			HashSet<Guid> totalIdsToImport,
			__x_x___x__xx_x__x_xx_x_ connection,
			CancellationToken? cancellationToken,
			Action<T> failedEntityAction,
			Action<T> entityAction)
			where T : _xxx_____xxxx_xx_xx_____, new()
		{
			var count = 0;
			using (StreamReader reader = dataStore._x_x_x__x___xxxx_xxx_x_x(dataExchangeJob._xxx_xxx__x_x___x_x__x_x, _xx_xx__x_x_xx_x_x___._xxxxxxx_x___xxx___x__xx, fileName))
			{
				HashSet<Guid> addedItems = new HashSet<Guid>();
				try
				{
					// Called before any entity is stored; the finally block always pairs it with
					// _x__x_xxx____xxx_xx__x_x followed by _x__xxxxx_xx_x__x_x_x_x, even when an
					// exception escapes.
					connection._xxx_x___xxx__x_x_x_x___();
					foreach (_x_x__x________xxx______<T> en in _x_xxx__x_xxx____xx_x._xx_xxxx_x_x_x__xxxxx_x<_x_x__x________xxx______<T>>(reader))
					{
						if (cancellationToken.HasValue)
						{
							cancellationToken.GetValueOrDefault().ThrowIfCancellationRequested();
						}
						if (totalIdsToImport != null)
						{
							// The id is recorded before storing, so ids of entities that fail to
							// store are still collected.
							totalIdsToImport.Add(en.Entity.Id);
						}
						if (en.Entity is _x_x__xx____xxxx___x__x)
						{
							_x_x__xx____xxxx___x__x attachment = en.Entity as _x_x__xx____xxxx___x__x;
							// For the four listed attachment types, name and location pass through
							// the same helper with different flags. A changed result is logged and
							// written back before entityAction sees the entity.
							if (attachment.Type == _x__xxxx_xx__xx_xxx_x_x._x_xxx___x__xxxxx______
								|| attachment.Type == _x__xxxx_xx__xx_xxx_x_x._x_xx_x__xx_x_xx____xx
								|| attachment.Type == _x__xxxx_xx__xx_xxx_x_x.____x_xxx_x___x_x___xx
								|| attachment.Type == _x__xxxx_xx__xx_xxx_x_x.____xx__x__x___x__xxx__x)
							{
								string fixedName = __xxx__x_x_xxx__xx_xx_xx.____xxxxxx_x__xx________.__x_x_xxx_____xxxxx_x_(
									attachment.Name,
									false,
									true
									);
								string fixedLocation = __xxx__x_x_xxx__xx_xx_xx.____xxxxxx_x__xx________.__x_x_xxx_____xxxxx_x_(
									attachment.Location,
									true,
									true
									);
								if (fixedName != attachment.Name
									|| fixedLocation != attachment.Location)
								{
									logger.___xxx_xxxx__xx_x__x__xx(
										_xx__xx_x__xxx___xxx___.Warn,
										dataExchangeJob,
										DecodeString("³°±²®²¹ŽÕ¶×ʓ“”^continued”“˜_[02X10X2]…ó…î¯£¥", "Å®¼Œ¼åÅùû•’") + attachment.Name + DecodeString("òÒãÍàÔéÓ", "–€©¹«ÈÑêä±")
										+ fixedName + DecodeString("â†", "ÌßýôËÔÚ­µÂ»ð±ÎÑ×")
									);
									attachment.Name = fixedName;
									attachment.Location = fixedLocation;
								}
							}
						}
						// The callback runs outside the try block and before the store call, so it
						// sees the adjusted attachment names and full-length property values.
						entityAction(en.Entity);
						try
						{
							if (en.Entity is __x_xxx__xx_x_x__xx_____)
							{
								__x_xxx__xx_x_x__xx_____ ep = en.Entity as __x_xxx__xx_x_x__xx_____;
								// Old and new values longer than 1,024 characters are cut to their
								// first 1,024; a 1,500-character value keeps characters 0 to
								// 1,023.
								if (ep.OldValue != null && ep.OldValue.Length > 1024)
								{
									ep.OldValue = ep.OldValue.Substring(0, 1024);
								}
								if (ep.NewValue != null && ep.NewValue.Length > 1024)
								{
									ep.NewValue = ep.NewValue.Substring(0, 1024);
								}
							}
							if (en.IsNew)
							{
								// A repeated new id within the same file is logged and skipped
								// rather than inserted twice.
								if (addedItems.Contains(en.Entity.Id))
								{
									logger.___xxx_xxxx__xx_x__x__xx(
										_xx__xx_x__xxx___xxx___.Warn,
										dataExchangeJob,
										DecodeString("Jm\u007FwmOCS\u001B&< ;7\u0006\r\u0007\u001F¡áë¶¿", "lÅI\u0087") + en.Entity.Id
										+ DecodeString("\u0080\u0087", "<\u0086ezA!]Vbé^)Ê«Ãó¾%r")
									);
								}
								else
								{
									connection._x_x______xxx_xx_xx__x<T>(en.Entity);
									// Once 500,000 ids are tracked, later new ids are not
									// remembered, so a repeat of one of those is inserted instead
									// of being skipped.
									if (addedItems.Count < MaxTrackedNewIds)
									{
										addedItems.Add(en.Entity.Id);
									}
								}
							}
							else
							{
								// Entries not marked new are updated in place with both flags
								// false.
								connection.__xxxx______xx_xx_x_xx_<T>(en.Entity, false, false);
							}
						}
						catch (Exception x)
						{
							logger.___xxx_xxxx__xx_x__x__xx(
								_xx__xx_x__xxx___xxx___.Error,
								dataExchangeJob,
								DecodeString("íÉÈÍÂÛŸ®ü¬®§¼¥…”–‘‰“‡", "ÚªÉYkwŒ9nÄ\\")
								+ en.Entity
								+ DecodeString("¥“", "†©‡°±¦Æˆ")
								+ en.Entity.Id
								+ DecodeString("ÃÔ²pDto%\u0006", "[\\ÛZ*uæ")
								+ en.IsNew
								+ DecodeString("Ù", "lÚ.^kjø2\n\u0001ý\u00955")
								+ x
							);
							// The failure callback receives the entity after the error is logged;
							// the loop then goes on to the next entry.
							failedEntityAction(en.Entity);
						}
						// Failed entries also count toward the flush interval.
						count++;
						// With FlushInterval 50,000 this fires at counts 49,999, 99,999 and so on,
						// not at exact multiples.
						if (count % FlushInterval == FlushInterval - 1)
						{
							connection._x__xxxxx_xx_x__x_x_x_x();
						}
					}
				}
				finally
				{
					connection._x__x_xxx____xxx_xx__x_x();
					connection._x__xxxxx_xx_x__x_x_x_x();
				}
			}
		}

		/// <summary>
		/// Requires a key of at least four characters; a shorter key throws
		/// IndexOutOfRangeException. The seed is the sum of the first four key characters,
		/// truncated to a char.
		/// </summary>
		static string DecodeString(string encoded, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] data = encoded.ToCharArray();
			for (int i = 0; i < data.Length; i++)
			{
				// Each character is XORed with (seed + 7i) mod 255. For example, with a seed of
				// 300 the character at index 2 uses (300 + 14) % 255 = 59, so the mask stays below
				// 255 and only the low byte changes.
				data[i] = (char)(data[i] ^ ((seed + (i * 7)) % 255)); // XOR operation
			}
			return new string(data);
		}

	}
}
