/*
 * Keeps a search index up to date for a set of open brains. AddBrain and RemoveBrain
 * reference-count brains by id, under a shared lock. StartAsync runs a polling loop every ten
 * seconds that compares each brain's last-indexed time with its latest modification and change
 * times. It hands each brain that needs work to a queue whose handler is IndexBrain. IndexBrain
 * either runs a full index, when no index time exists, or an incremental pass over items changed
 * since that time, and then records the new time. Stop sets a flag that ends the loop and makes
 * later add and remove calls return early.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using WelreLio._x__xx_____x____xx_xx_x_;
using WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__;
using WelreLio._xxxxx_xxxx__x_xx____x;
using WelreLio._xxxxx_xxxx__x_xx____x.__x___xxxxx_xxxxx_____xx;
using WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x;

namespace WelreLio.__x_xxx____x_xxx___xx__x
{
	public class SearchIndexScheduler
	{
		/// <summary>
		/// Delay between polling passes, so a change is noticed up to about ten seconds after it
		/// happens.
		/// </summary>
		private const int PollIntervalMilliseconds = 10000;
		/// <summary>
		/// Passed to the queue constructor together with IndexBrain as the handler for queued
		/// requests.
		/// </summary>
		private const int MaxConcurrentIndexers = 4;

		/// <summary>
		/// The logger name is produced by Decode while the type is being initialized.
		/// </summary>
		private static readonly WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__.ILogger Logger = WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xxxx__x____x____xxx_x_.GetLogger(Decode("¬hbLg}JD\u001FkZ'?73L \u001E\u0013\u001BýÅýîÄÏÝßÉ½\u0088º¼\u0083\u008C\u008B\u0087", "ÚLGHQ\"ËèÊÛ±s"));

		private IClientLogic _clientLogic;
		private __x__x____x___xxxx____xx _brainOpener;
		private ISearcher _searcher;
		private WelreLio._x__xx_____x____xx_xx_x_.__xxx_xx_x__x_x__xxx___x _changeTracker;
		private WelreLio._xxxxx_xxxx__x_xx____x.__x___xxxxx_xxxxx_____xx.___xxx_x_x_xxxxxx__x_x _modificationTracker;
		/// <summary>
		/// Set by Stop. It is read by the polling loop and by AddBrain and RemoveBrain.
		/// </summary>
		private bool _stopped;
		private WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_x_xxx_x____x__xxx___ _attachmentMode;
		private bool _indexCalendarEvents;
		/// <summary>
		/// Holds pending index requests. QueueIndex checks it so that an equal request is not added
		/// twice.
		/// </summary>
		private WelreLio._x_x_xxx__x____x_xx_xx._x_x____xxxxx__x__x_x_<_x___xxxx_x__xxxx_xx_x> _indexQueue;
		private int _indexedCount;
		private Exception _lastError;
		private DateTime? _lastErrorTime;
		private readonly WelreLio._xxxxx_xxxx__x_xx____x.____xx__xxxx_xx__x____xx _settings;

		/// <summary>
		/// A copy of the list, so the polling loop can iterate while AddBrain and RemoveBrain
		/// change _openBrains.
		/// </summary>
		private List<WelreLio._x__xx_____x____xx_xx_x_.__xxxxxxx_x_x_x__x__xx_> OpenBrainsSnapshot => _openBrains.ToList();

		/// <summary>
		/// Guards _brainReferenceCounts, _openBrains and _brainsPendingCheck.
		/// </summary>
		private object _lock = new object();
		/// <summary>
		/// Number of AddBrain calls not yet matched by RemoveBrain, per brain id. A brain stays in
		/// _openBrains while its count is at least 1.
		/// </summary>
		private Dictionary<Guid, int> _brainReferenceCounts = new Dictionary<Guid, int>();
		private List<WelreLio._x__xx_____x____xx_xx_x_.__xxxxxxx_x_x_x__x__xx_> _openBrains = new List<WelreLio._x__xx_____x____xx_xx_x_.__xxxxxxx_x_x_x__x__xx_>();
		private HashSet<Guid> _brainsBeingIndexed = new HashSet<Guid>();
		/// <summary>
		/// Ids added since they were last indexed. The polling loop queues these even when their
		/// timestamps show no change.
		/// </summary>
		private HashSet<Guid> _brainsPendingCheck = new HashSet<Guid>();

		public SearchIndexScheduler(WelreLio._x__xx_____x____xx_xx_x_.IClientLogic clientLogic, __x__x____x___xxxx____xx brainOpener, ISearcher searcher, WelreLio._x__xx_____x____xx_xx_x_.__xxx_xx_x__x_x__xxx___x changeTracker, WelreLio._xxxxx_xxxx__x_xx____x.__x___xxxxx_xxxxx_____xx.___xxx_x_x_xxxxxx__x_x modificationTracker, WelreLio._xxxxx_xxxx__x_xx____x._x___xx_x__x____x___x_x_ options, WelreLio._xxxxx_xxxx__x_xx____x.____xx__xxxx_xx__x____xx settings)
		{
			_clientLogic = clientLogic;
			_brainOpener = brainOpener;
			_searcher = searcher;
			_changeTracker = changeTracker;
			_modificationTracker = modificationTracker;
			_attachmentMode = options._xxx_xxx_xx_x___x_xxxxx_;
			_indexCalendarEvents = options._xxx___xx____x_xx_x_xx_;
			_settings = settings;
			// The queue is given IndexBrain as its handler, so IndexBrain runs on requests that
			// QueueIndex enqueues.
			_indexQueue = new WelreLio._x_x_xxx__x____x_xx_xx._x_x____xxxxx__x__x_x_<_x___xxxx_x__xxxx_xx_x>(MaxConcurrentIndexers, IndexBrain);
		}

		/// <summary>
		/// XORs each character with (seed + i * 7) % 255, so the mask stays between 0 and 254. The
		/// key must have at least four characters, or indexing into it throws.
		/// </summary>
		private static string Decode(string value, string key)
		{
			// The seed is the sum of the first four key characters, cast to char, so the sum wraps
			// modulo 65536. If the seed were 100, index 3 would be XORed with 121.
			var seed = (char)(key[0]
				+ key[1]
				+ key[2]
				+ key[3]);

			var chars = value.ToCharArray();
			for (var i = 0; i < chars.Length; i++)
			{
				chars[i] =
					(char)(chars[i] ^
						((seed + i * 7) % 255));
			}

			return new string(chars);
		}

		public async Task StartAsync()
		{
			// If the searcher's check returns false, no polling loop starts and the returned task
			// completes at once.
			if (!await _searcher.___x_xxx_x_x_xxx__xx__())
			{
				return;
			}

			// Awaiting the loop means the task from StartAsync completes only after Stop sets
			// _stopped and the current sleep ends.
			await Task.Run(() =>
			{
				while (!_stopped)
				{
					foreach (var brain in OpenBrainsSnapshot)
					{
						try
						{
							var lastIndexed = _clientLogic.__x__xx_xx__x___x_x_x___(brain._x___xxx_xx_xxx_x____xx);
							// A brain that has never been indexed gets a full request carrying
							// DateTime.MinValue. IndexBrain later tests that value to choose the
							// full path.
							if (lastIndexed == DateTime.MinValue)
							{
								var fullRequest = new _x___xxxx_x__xxxx_xx_x { ___x_xxx________x___x__ = brain, _xxxxxxx___xx_______x___ = lastIndexed };
								QueueIndex(fullRequest, true);
								continue;
							}

							var lastModified = _modificationTracker.__x_x_____xxx_x_____x__x(brain.__x_xxxx_x____x__x___xx_);
							var lastChanged = _changeTracker.__xxxx_x_x__xx_x_x_x_x_x(brain.__x_xxxx_x____x__x___xx_);
							// Skips a brain only if both timestamps are older than the last index
							// and it is not pending. Example: indexed at 10:00, modified at 9:59,
							// no change time, not pending, so it is skipped. If AddBrain has just
							// marked it pending, it is queued anyway.
							if (lastModified < lastIndexed && (!lastChanged.HasValue || lastChanged.Value < lastIndexed) &&
							    !_brainsPendingCheck.Contains(brain._x___xxx_xx_xxx_x____xx))
							{
								continue;
							}
							
							var request = new _x___xxxx_x__xxxx_xx_x { ___x_xxx________x___x__ = brain, _xxxxxxx___xx_______x___ = lastIndexed };
							QueueIndex(request, false);
						}
						catch (Exception ex)
						{
							// A failure on one brain is logged and stored in _lastError, and the
							// loop goes on to the next brain.
							Logger._xx___x__x_x__x___x_x__(_xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(Decode("gQSRN1%<4A\u001F\u0007\u001F\u0011á«ãìÅÒÇÛÛã¨£¹¶\u0088\u009EÔ\u008Fl*s}?EEQX),4m~", "àL7½>ä") + $"{ex}"));
							_lastError = ex;
							_lastErrorTime = DateTime.UtcNow;
						}
					}

					// Blocks the pool thread for the whole interval between passes.
					Thread.Sleep(PollIntervalMilliseconds);
				}
			});
		}

		public void Stop()
		{
			// The loop sees the flag only after its current pass and sleep finish.
			_stopped = true;
			_indexQueue._x___xx__x__x___xxx_x_();
			lock (_lock)
			{
				// Only the reference counts and the open list are cleared here. The pending set
				// keeps its entries.
				_brainReferenceCounts.Clear();
				_openBrains.Clear();
			}
		}

		public void AddBrain(WelreLio._x__xx_____x____xx_xx_x_.__xxxxxxx_x_x_x__x__xx_ brain)
		{
			if (_stopped)
			{
				return;
			}

			lock (_lock)
			{
				// Adding the same id again only raises its count. _openBrains keeps the instance
				// from the first add.
				if (_brainReferenceCounts.ContainsKey(brain._x___xxx_xx_xxx_x____xx))
				{
					_brainReferenceCounts[brain._x___xxx_xx_xxx_x____xx]++;
				}
				else
				{
					_brainReferenceCounts.Add(brain._x___xxx_xx_xxx_x____xx, 1);
					_openBrains.Add(brain);
				}

				// Set on every add, so the next poll queues this brain even if its timestamps show
				// no change.
				_brainsPendingCheck.Add(brain._x___xxx_xx_xxx_x____xx);
				Logger._x_____xx______xx_x__x_x(_xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(Decode("¬´\u009F¤º¢ÎQC\u009F©ÌÊÁù¶«É²3α»õáóÉ¬Æ\u008AõXF", "\u0003^B·$ÕEBC\\") + $"{brain._x___xxx_xx_xxx_x____xx}" + Decode("\0", "G\u0017\rÂ,oÅRS¶P\u000F")));
			}
		}

		public void RemoveBrain(WelreLio._x__xx_____x____xx_xx_x_.__xxxxxxx_x_x_x__x__xx_ brain)
		{
			if (_stopped)
			{
				return;
			}

			lock (_lock)
			{
				// Removing an id that was never added, or already fully removed, is logged and has
				// no other effect.
				if (!_brainReferenceCounts.ContainsKey(brain._x___xxx_xx_xxx_x____xx))
				{
					Logger._xx___x__x_x__x___x_x__(_xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(Decode("/#7&.\u0003,:'1\u00009", "÷ûun") + $"{brain._x___xxx_xx_xxx_x____xx}" + Decode("\u0018V5m:4\u0016I\u0012\u0012\u0017ëë³îÓÉÌÝØ\u00A0ë°¬\u0094Ç½\u0081\u0093tHz|CLG[[\u00018011F\u0004\u0007[àìùùù\u0085ÏÒÖ\u00AD\u00AD«ø", "÷¨f1ÈM2\u0016N")));
					return;
				}

				// The brain leaves _openBrains only when its last reference is removed.
				if (_brainReferenceCounts[brain._x___xxx_xx_xxx_x____xx] > 1)
				{
					_brainReferenceCounts[brain._x___xxx_xx_xxx_x____xx]--;
				}
				else
				{
					_brainReferenceCounts.Remove(brain._x___xxx_xx_xxx_x____xx);
					_openBrains.Remove(brain);
				}

				// The pending mark is dropped on every remove, even if references remain.
				if (_brainsPendingCheck.Contains(brain._x___xxx_xx_xxx_x____xx))
				{
					_brainsPendingCheck.Remove(brain._x___xxx_xx_xxx_x____xx);
				}
				Logger._x_____xx______xx_x__x_x(_xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(Decode("ÜâòÔÛÛ×§ç§»¸\u0086\u0092Ñ\u0091nskrnJ^H\u0018\\.(70B\u000F\u001F\u0005^çþòóÏ\u0088", "ÅË¼÷I\u001Aj") + $"{brain._x___xxx_xx_xxx_x____xx}" + Decode("Ã", "³W!Á\u0093]")));
			}
		}

		private void QueueIndex(_x___xxxx_x__xxxx_xx_x request,
			bool fullIndex = false)
		{
			bool isIndexing;
			try
			{
				// Blocks on the searcher's answer for this brain id. A failure here is logged and
				// drops the request; the brain is checked again on the next poll.
				isIndexing = _searcher
					._x__x_xx_x__xxxxxxxxx_x_(request.___x_xxx________x___x__._x___xxx_xx_xxx_x____xx).Result;
			}
			catch (Exception ex)
			{
				Logger._xx___x__x_x__x___x_x__(_xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(ex.ToString()));
				return;
			}

			// Enqueues only when the searcher reports false for the brain and the queue does not
			// already hold an equal request.
			if (!isIndexing && !_indexQueue._xx_xx___x__x__x_x_x__xx(request))
			{
				_indexQueue._x_x_xxx_____x_xxxx_xx_x(request);
				// fullIndex only chooses the log message. Which kind of index runs depends on the
				// request's date.
				var message = fullIndex
					? Decode("¯¿´¬¯»¦µ®õìæÿðòçÇh®¹Fa30$1(+=80>º½«ö§×Ö÷Ô®¿¼ÐÆñ¯Á¸³>-", "+\n\u0085¨\u00040") + $"{request.___x_xxx________x___x__._x___xxx_xx_xxx_x____xx}" + Decode("úû²\u008C\u0082\u0091\u0091t`}uE\tYYZ 4s3\u000F\u001C\n\u0011\u000Fíÿë¹ÃÏËÖ×íäÿ", "_ÚÑºÏÐÜÈÖÁ")
					: Decode("\u0087§º¸¹Ä\u009B\u009D\u008Aramzd\u0004DGM$&:08C\u000F\u001F\u000C\u0016òäñè\u0082ÀÞ\u0097Ü·\u00ADº´Á", "?à`AÇ") + $"{request.___x_xxx________x___x__._x___xxx_xx_xxx_x____xx}" + Decode("ôûúúü£á¾ó*66\x000$IS¸ÈËÌÍÁøÛËðá¹²´¿\x00Þ\u00DDüq", "Ûu\u009DÕo\u001Bc/\u008C\u009F)Ïº");
				Logger._x_____xx______xx_x__x_x(_xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(message));
			}
		}

		private async void IndexBrain(_x___xxxx_x__xxxx_xx_x request)
		{
			WelreLio._x__xx_____x____xx_xx_x_.____x_____xx_x_x_xx___xx brainContext;

			var brain = request.___x_xxx________x___x__;
			var lastIndexed = request._xxxxxxx___xx_______x___;

			// The pending mark is cleared before indexing, so an AddBrain during this run marks
			// the brain for another pass.
			lock (_lock)
			{
				if (_brainsPendingCheck.Contains(brain._x___xxx_xx_xxx_x____xx))
				{
					_brainsPendingCheck.Remove(brain._x___xxx_xx_xxx_x____xx);
				}
			}

			// If the brain cannot be opened, the method logs and returns before the try block, so
			// the finally cleanup does not run for it.
			if (!_brainOpener._xxx_x_x________x_x_x_x_(brain.___x__x__x_x_x______x_, brain._x___xxx_xx_xxx_x____xx, out brainContext,
				out bool _))
			{
				Logger._xx___x__x_x__x___x_x__(_xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(Decode("êÈÝ¢£¤Öåè÷äàâàØ\u0081äÄÎóÍ¹öá \n#6", "Z\u0082X\u0093ÏOý") + brain._x___xxx_xx_xxx_x____xx));
				return;
			}

			try
			{
				_brainsBeingIndexed.Add(brain._x___xxx_xx_xxx_x____xx);

				// Full path. Three progress callbacks and one error callback only write log lines.
				if (lastIndexed == DateTime.MinValue)
				{
					long brainSize = __x__x____x___xxxx____xx.__x___xxxxxx_xx_x__xxx_(brain);
					await _searcher.__x_x_x__xx_x_x__x_x____(brainContext, brain._x___xxx_xx_xxx_x____xx, (indexedId) =>
					{
						Logger._xx_x_x_xxxx_x_x__x__xxx(_xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(Decode("BYVá¤¥IKÎÐÐÛÂè«±£ÜóöYZÑ \u0093\u0092°³©", "6y]¨\u001B") + brain._x___xxx_xx_xxx_x____xx + Decode("±ëëÇßÀÞ¦ç", "D ÓYy6X=£\u0007")));
					}, (indexedId, countA, countB, countC) =>
					{
						Logger._xx_x_x_xxxx_x_x__x__xxx(_xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(Decode("ÜòÇÏÉÑÑ¡í¶©\u0083\u0080\u009E×", "TÌ*JÏç\u0019*+V$í7WÔ\u0013ï")
							+ $"{brain._x___xxx_xx_xxx_x____xx}" + Decode("¨ìùðÔÇ×Í¥£à", "rQüp)@&'cÉª\u0080<Â¤\u008CÔ¡\bPáÚ·K©v]\u0013VC;\u0001\u000F£Eî\u0006!ª\f\u00ADr")));
					}, (indexedId, countA, countB, countC) =>
					{
						// Progress is the sum of the three counts divided by the brain size,
						// capped at 99. Example: size 2000, counts 500, 300 and 200 give 50; sums
						// above the size stay at 99.
						var percent = Math.Min((countA + countB + countC) * 100d / brainSize, 99d);
						Logger._xx_x_x_xxxx_x_x__x__xxx(_xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(Decode("ÖúâõÔñáþôðÏÝ£¯§æÌ\u00A0>}k.!:©À\u0099¦Î\f\u0012DGÀ.9óÆàïÞßâá¶¿»ó´ª·²¼¸üí", "ÓÔ\u009D\u009C\u00AD¨æØ+XPB6á»\u0094×Öþî¬\u0087£á\u001A*_]\n") + brain._x___xxx_xx_xxx_x____xx + Decode("FO", "ëÚ×Éx\u0016Xû4ö\u00842°") + percent.ToString(Decode("¡Ü", "œùý»Åâä¡µÝâ")) + Decode("ß\"j\u007FznIIG_o", "\u0084\u001B\u0007T8")));
					}, (indexedId, error) =>
					{
						Logger._xx_x_x_xxxx_x_x__x__xxx(_xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(Decode("E}~DPFXZd) 8\t\tN", "çöÇæ×Þâ¿â\u0095¦É¤©\u0092þØæô$") + brain._x___xxx_xx_xxx_x____xx + Decode("1|vB\rZT6i383\u0015\0\u0016\u000Eä¦¯ÄøÅØÝ×úç", "(\u0013/¦ý¾õ\u008F;Â") + error + Decode("\"", "ÜV\u008DK\u000F\u00922PHü;Võ")));
					}, false);
				_indexedCount++;
				// Returning here still runs the finally block, which closes the context.
				return;
			}
			
			// Taken before changes are read and stored as the new last-indexed time. Edits made
			// during this run then compare as newer on the next poll.
			var indexStart = DateTime.UtcNow;

			var attachmentSources = new List<IAttachmentSource>();
			var attachments = new List<_x__x_xx__x_x_xxx_xx_x>();
			var calendarEvents = new List<__x___xx_xxxxxx__xx___x_>();
			var changedThoughtIds = brainContext.__xx_____xxx_xx_x_(lastIndexed);
			var changedLinkIds = brainContext.___xxx____xxxxxx__x__x_x(lastIndexed);
			attachmentSources.AddRange(changedThoughtIds.Select(id => brainContext.____x__xxxxxx___x_xxx(id).Thought));
			attachmentSources.AddRange(changedLinkIds.Select(id => brainContext._x_x__x_xx___x__xx___xxx(id, true).Link));

			// Attachments are gathered only when the attachment mode is not the value compared
			// here. In the mode checked inside the loop, only attachments whose flag is set are
			// kept.
			if (_attachmentMode != WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_x_xxx_x____x__xxx___._xxx_______x__xxx__xxx_xxxx)
			{
				foreach (var attachmentId in brainContext._x_x__xx_____x___x____x(lastIndexed))
				{
					var attachment = brainContext.____xx___x__xx__x_xx____(attachmentId);

					if (_attachmentMode == WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_x_xxx_x____x__xxx___._xx__xx__xxx_xxxxx________ && !attachment.___x___x__x_xxx___x____)
					{
						continue;
					}

					// Attachments whose source is a changed thought or link are skipped, because
					// that source is already in attachmentSources.
					if (changedThoughtIds.Contains(attachment.SourceId) || changedLinkIds.Contains(attachment.SourceId))
					{
						continue;
					}

					// Only attachments whose SourceType is one of the two listed values are kept.
					if (attachment.SourceType != _x__x_xx__x_x_xxx_xx_x.____xx_x__x_xx__xx______.___xxxx_x___xxxxxx && attachment.SourceType != _x__x_xx__x_x_xxx_xx_x.____xx_x__x_xx__xx______.__x_xxx_____x__x_x__xx)
					{
						continue;
					}

					attachments.Add(attachment);
				}
			}
			
			if (_indexCalendarEvents)
			{
				foreach (var eventId in brainContext._xx_x_x__x_xxx__x_xxx_xx(lastIndexed))
				{
					var calendarEvent = brainContext.____x____x_x_x__x___x__x(eventId).CalendarEvent;
					// Events without a SourceId are always kept. Events whose source changed are
					// skipped, as with attachments.
					if (calendarEvent.SourceId.HasValue && (changedThoughtIds.Contains(calendarEvent.SourceId.Value) ||
					                                             changedLinkIds.Contains(calendarEvent.SourceId.Value)))
					{
						continue;
					}
					
					calendarEvents.Add(calendarEvent);
				}
			}

			// Materialized once, so the same list feeds both the log count and the searcher call.
			var removedIds = brainContext._xx_xx_xxx___xx_xxx_(lastIndexed).ToList();
			Logger._x_____xx______xx_x__x_x(_xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(Decode("dßñÚäàéí×ý_é¥½ÆÊ", "L\f\"ùMKvjRÉ*0r?N?îËþïDU»p&8Ý£Ì") + brain._x___xxx_xx_xxx_x____xx + Decode("}\u0002\u0004\0Y", "÷ß_&\u0082ná") + $"{attachmentSources.Count}" + Decode("T°\n§Tsþx2«·8Í", "öØÝçÀÃÄ×õöè¼¾¿") + $"{attachments.Count}" + Decode("e-'.\0\u000B\u0007\u001B\u0018êÿáµ\u0080", "stFG\f\u0082äßêõ±·C") + $"{calendarEvents.Count}" + Decode("±ýéÃÃÀÈîé", "(\u0091÷ß") + $"{removedIds.Count}" + Decode("ÙÖÿ\u0081è\u0081üÕý¸½ÎÓÀ\u00A0¯´£\u009F\u0080Àà°\u0095\u008C», \u001F¿§¨Á\u0003\u009F:", "%3%\u009DW\"5")));
			await _searcher.___xx_xxxxxxxxx_x_x_xx__(brainContext, attachmentSources, attachments, calendarEvents, removedIds);

			// Stores indexStart through the client logic, keyed by brain id and the context's
			// owner id, and that time becomes lastIndexed on the next poll.
			UpdateLastIndexed(brainContext.__x___xxxx__x_x______x__, brainContext.__x_xx__xxxxx__xxxx_xx__.___x__x__x_x_x______x_, indexStart);
			_indexedCount++;
		}
		catch (Exception ex)
		{
			Logger._xx___x__x_x__x___x_x__(_xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(Decode("\u001A\u0001\u0012\t\u001D\u0008£ÏéûúÖÙÝÔ¬é§¿·\u0089\u0089Ó\u008Ag{vxlHE]]a!!28\u001CK\u001B\u0017ôâéçõ×Ó\u0091Û×£®¿õÂãµ\u008F\u009Dc}`rMG\n", "ùs\u0084gñ\u001F3È") + $"{ex}"));
		}
		finally
		{
			// Runs after both paths and after errors, closing the brain context and clearing the
			// in-progress mark.
			brainContext.__x______x_xxx_x_xxx___x(false);
			_brainsBeingIndexed.Remove(brain._x___xxx_xx_xxx_x____xx);
		}
	}

	/// <summary>
	/// Forwards the brain id, owner id and time to the client logic, where the polling loop later
	/// reads the last-indexed time.
	/// </summary>
	public void UpdateLastIndexed(Guid brainId, Guid ownerId, DateTime indexedAt)
	{
		_clientLogic._x_xx____xxx______x_(brainId, ownerId, indexedAt);
	}
}
}
