/*
 * Keeps a reference-counted set of search access-control entries, one per brain, and schedules
 * search indexing for them from a background polling loop. Start runs a pass every five minutes
 * over a copy of the entries. Each brain's last-indexed time is compared with the account's last
 * activity and last scheduled time, and the resulting IndexRequest objects go to a WorkerQueue
 * sized by MaxConcurrentIndexers. IndexBrain either rebuilds a brain's index or collects
 * everything modified or deleted since the cutoff and sends it to the searcher, then stores the
 * run's start time as the new cutoff. Stop sets the stop flag, stops the queue and clears the
 * entries.
 */
using WelreLio.Client;
using WelreLio.Core;
using WelreLio.Core.Entities;
using WelreLio.Core.Users;
using WelreLio.Sys;
using WelreLio.Sys.Logging;

namespace WelreLio.Search;

public class AccountIndex
{
    /// <summary>
    /// 300000 ms is five minutes, the sleep between polling passes.
    /// </summary>
    const int PollIntervalMs = 300000;
    const int MaxConcurrentIndexers = 4;

    /// <summary>
    /// Builds one key character from the sum of the first four seed characters, then XORs character
    /// i with (key + 7i) mod 255. For example, with a key of 100, character 0 is XORed with 100 and
    /// character 3 with 121.
    /// </summary>
    private static string Unscramble(string text, string seed)
    {
        var key = (char)(seed[0] + seed[1] + seed[2] + seed[3]);
        var chars = text.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
            chars[i] = (char)(chars[i] ^ ((key + i * 7) % 255));
        return new string(chars);
    }

    /// <summary>
    /// Returns a new list on each read, so the polling loop's foreach is not enumerating _entries
    /// itself while AddEntry or RemoveEntry change it.
    /// </summary>
    List<SearchResultAccessControlEntry> EntriesSnapshot => _entries.ToList();

    private static readonly ILogger Log = LogManager.GetLogger(Unscramble("趒蜸舅塇娿媿枃爟\uead17贠賱躼星姧堊奮婭嫩娠潢謟念", "\u007F×\rÒ"));

    /// <summary>
    /// Serialises AddEntry and RemoveEntry, which update _entryCounts and _entries together.
    /// </summary>
    private object _lock = new();

    /// <summary>
    /// Counts how many times each BrainId has been added. _entries holds only the first entry added
    /// for each brain.
    /// </summary>
    private Dictionary<Guid, int> _entryCounts = new();

    IClientLogic _clientLogic;
    AccountIndexerStatusList _indexerStatus;
    ISearcher _searcher;
    ILogLogic _logLogic;
    UserActivityLogic _userActivity;
    bool _initialized;
    bool _stopped;
    List<SearchResultAccessControlEntry> _entries = new List<SearchResultAccessControlEntry>();
    FileIndexMode _fileIndexMode;
    bool _indexCalendarEvents;
    WorkerQueue<IndexRequest> _indexQueue;
    public AccountIndex(IClientLogic clientLogic, AccountIndexerStatusList indexerStatus, ISearcher searcher, ILogLogic logLogic, UserActivityLogic userActivity, GlobalSearchSettings globalSettings)
    {
        _clientLogic = clientLogic;
        _indexerStatus = indexerStatus;
        _searcher = searcher;
        _logLogic = logLogic;
        _userActivity = userActivity;
        _fileIndexMode = globalSettings.FileIndexMode;
        _indexCalendarEvents = globalSettings.IndexCalendarEvents;
        // Each request taken from the queue runs IndexBrain.
        _indexQueue = new(MaxConcurrentIndexers, request => IndexBrain(request));
    }

    public void Start()
    {
        // just run until all account indexers are stopped 
        Task.Run(() =>
        {
            // _stopped is checked only once per pass, so after Stop a running pass and its
            // following sleep of up to five minutes finish first.
            while (!_stopped)
            {
                foreach (var resetAt in EntriesSnapshot)
                {
                    var since = _clientLogic.GetLastIndexedUtc(resetAt.BrainId);

                    // A brain that has never been indexed keeps Since at MinValue, and IndexBrain
                    // takes that value to mean a full rebuild.
                    if (since == DateTime.MinValue)
                    {
                        // there is nothing indexed by this account in the index collection... seed it
                        var entry = new IndexRequest { Entry = resetAt, Since = since };
                        QueueIndexing(entry, true);
                    }
                    else
                    {
                        var lastActivityUtc = _userActivity.GetLastActivityUtc(resetAt.AccountId);
                        var lastSchedule = _logLogic.GetLastScheduledUtc(resetAt.AccountId);

                        // Both comparisons are inclusive. Example: with since at 10:00, activity
                        // at 10:03 queues an incremental run. With activity at 9:58 and no
                        // scheduled time, the brain is skipped until something newer happens.
                        if (lastActivityUtc >= since || (lastSchedule.HasValue && lastSchedule.Value >= since))
                        {
                            var entry = new IndexRequest { Entry = resetAt, Since = since };
                            QueueIndexing(entry, false);
                        }
                    }
                }

                Thread.Sleep(PollIntervalMs);
            }
        });
    }

    public void Stop()
    {
        _stopped = true;

        _indexQueue.Stop();

        lock (_entryCounts)
        {
            _entryCounts.Clear();
            _entries.Clear();
        }
    }

    /// <summary>
    /// Has no effect after Stop. Adding the same BrainId twice raises its count to 2 but keeps one
    /// list item.
    /// </summary>
    public void AddEntry(SearchResultAccessControlEntry entry)
    {
        if (_stopped)
            return;

        lock (_lock)
        {
            if (_entryCounts.ContainsKey(entry.BrainId))
            {
                _entryCounts[entry.BrainId]++;
            }
            else
            {
                _entryCounts.Add(entry.BrainId, 1);
                _entries.Add(entry);
            }

            Log.Info(LogFormat.Format(string.Concat(Unscramble("¯pj`mIII\u0015U-.4 \u007F\u000F\u0003\0\u001Eåûùãç\u0085ÏÛß¢£ï°²\u0096Ë\u0090\u008B`aa6", "⃬䐕匨ࢸ㉪\ue782㵧\u07fe䛎槯㤨栭㻄暥梀䔂䜀愩\u2475泰幧⼸⌟"), $"{entry.BrainId}", Unscramble("í", ""))));
        }

    }

    /// <summary>
    /// Has no effect after Stop. An unknown brain is logged and ignored. The entry leaves the
    /// polling list only when its count falls from 1, so each AddEntry needs a matching
    /// RemoveEntry.
    /// </summary>
    public void RemoveEntry(SearchResultAccessControlEntry entry)
    {
        if (_stopped)
            return;

        lock (_lock)
        {
            if (!_entryCounts.ContainsKey(entry.BrainId))
            {
                Log.Error(LogFormat.Format(string.Concat(Unscramble("çÞÒÓ¯è", ""), $"{entry.BrainId}", Unscramble("", ""))));
                return;
            }

            if (_entryCounts[entry.BrainId] > 1)
            {
                _entryCounts[entry.BrainId]--;
            }
            else
            {
                _entryCounts.Remove(entry.BrainId);
                _entries.Remove(entry);
            }

            Log.Info(LogFormat.Format(string.Concat(Unscramble("䐀念堬奨栵埰嶇嗡崌嶲忲嶎戧\u226efeWHQFY`.9C-,9N<;雿婩㸋\uadb3湯舠䝨徒偿ᶍС䋠䜝䱸\uc1b2錓㲣㮄炻䣳㻺銼誇嚵ể䱸㩩轵愂\u179e匶膳岷鏡┅⎙", "G©3½ÀQ¥N\u008FÊ\u0097Á\u008A_"), $"{entry.BrainId}", Unscramble("\u008A", "\u0093h\u0007¡éyîL=Á"))));
        }
    }

    /// <summary>
    /// Blocks on the searcher's IsIndexingAsync result. If that call throws, the request is logged
    /// and dropped, and a later polling pass can queue it again. isFullIndex changes only the log
    /// message.
    /// </summary>
    private void QueueIndexing(IndexRequest request, bool isFullIndex = false)
    {
        bool isIndexing;
        try
        {
            isIndexing = _searcher.IsIndexingAsync(request.Entry.BrainId).Result;
        }
        catch (Exception ex)
        {
            Log.Error(LogFormat.Format(string.Concat(Unscramble("ÆíæýÉÜ\u008FóÅ§®¢\u00AD\u0089\u0088\u0080Õ\u008Blb~|\0DFP_(#??\u007F\u000F\u000BT\u0019ðèùù¾Ìß\u0093Ø¤¡¡±ý\u008D\u0085\u0096\u009Cymk8=.nJZ%7:<3\rP", "ô&64Ô"), $"{ex}")));
            return;
        }

        // Prevents duplicate work: nothing is queued while the searcher reports that this brain is
        // being indexed or while the queue already contains an equal request.
        if (!isIndexing && !_indexQueue.Contains(request))
        {
            _indexQueue.Enqueue(request);
            string message = isFullIndex
                ? string.Concat(Unscramble("G{xFR\u0011P^5m:>\u0014\u000C\u0002W\u001CàéýºÂÀÊÕÖ¡¯ò¿\u008F\u0095Î\u0097\u008Eeb|9", ""), $"{request.Entry.BrainId}", Unscramble("", "Ñte\u0010w\u008F=HR§Ô×"))
                : string.Concat(Unscramble("õÕ´¦«ö\u00AD\u008B\u0098\u0081\u0090cdv6rQ_VX4\"*u9\r\u001E\u0018\u000C\u0016ãþ´òÌ\u0089ÒÅß¬¢ó", ""), $"{request.Entry.BrainId}", Unscramble("", "8çÛ5\u0001r±{\u0091ª\rB/"));
            Log.Info(LogFormat.Format(message));
        }
    }

    async void IndexBrain(IndexRequest request)
    {
        BrainClient client;

        var entry = request.Entry;
        var since = request.Since;

        // If no client is found, the method returns before the try block, so Release is not called
        // and the cutoff stays the same.
        var found = _indexerStatus.TryGetClient(entry.UserId, entry.BrainId, out client, out _);

        if (!found)
        {
            Log.Error(LogFormat.Format(string.Concat(Unscramble("ýÍ´¢¦û\u0095\u0081\u0099\u009B\u009B&yfbKGW\u0017J*l4?\u0015H\r\u0004\u001Cíå²úÏÉÚÐÄ·ê··\u00ADÜÍ", "¦}°ãKçà\u0006N"), $"{entry.BrainId}")));
            return;
        }

        try
        {
            if (since == DateTime.MinValue)
            {
                // This path returns without calling SetLastIndexedUtc itself.
                await _searcher.IndexBrainAsync(client, entry.BrainId);
                return;
            }

            // The time is captured before the changes are read, so edits made during this run fall
            // at or after the stored cutoff and are picked up by the next pass.
            var startedUtc = DateTime.UtcNow;

            var sources = new List<IAttachmentSource>();
            var files = new List<DBFile>();
            var calendarEvents = new List<CalendarEvent>();

            var thoughtIds = client.GetThoughtIdsModifiedSince(since);
            var linkIds = client.GetLinkIdsModifiedSince(since);

            sources.AddRange(thoughtIds.Select(id => client.GetThought(id).Thought));
            sources.AddRange(linkIds.Select(id => client.GetLink(id, needLink: true).Link));
            // With FileIndexMode.None, no files are read. MarkedOnly keeps only files flagged for
            // indexing.
            if (_fileIndexMode != FileIndexMode.None)
            {
                var fileIds = client.GetFileIdsModifiedSince(since);
                foreach (var fileId in fileIds)
                {
                    var file = client.GetFile(fileId);
                    if (_fileIndexMode == FileIndexMode.MarkedOnly && !file.IsMarkedForIndex)
                        continue;

                    // Files whose source is a thought or link already in this batch are skipped,
                    // and only internal or external file source types are kept.
                    if (thoughtIds.Contains(file.SourceId))
                        continue;

                    if (linkIds.Contains(file.SourceId))
                        continue;

                    if (file.SourceType != DBFile.SourceTypes.InternalFile && file.SourceType != DBFile.SourceTypes.ExternalFile)
                        continue;

                    files.Add(file);
                }
            }

            if (_indexCalendarEvents)
            {
                var eventIds = client.GetCalendarEventIdsModifiedSince(since);
                foreach (var eventId in eventIds)
                {
                    var calendarEvent = client.GetCalendarEvent(eventId).CalendarEvent;
                    // An event whose source is a changed thought or link is skipped. Events with
                    // no SourceId are always kept.
                    if (calendarEvent.SourceId.HasValue)
                    {
                        if (thoughtIds.Contains(calendarEvent.SourceId.Value))
                            continue;

                        if (linkIds.Contains(calendarEvent.SourceId.Value))
                            continue;
                    }

                    calendarEvents.Add(calendarEvent);
                }
            }

            var removedIds = client.GetDeletedIdsSince(since).ToList();

            Log.Debug(LogFormat.Format(string.Concat(new string[]
            {
                Unscramble("ÙõåøÊÞÞÓ¯¯ï¿³\u0080\u008E\u008AÙhf{szVBF@`$&0?\u0008J\u0018\u0016_äÿõòÌ\u0089", "'á[%Àõ\r©\u0017\u0082²\r\u0008"),
                $"{entry.BrainId}",
                Unscramble("+tvR\u0007", "Ø18ÈY·"),
                $"{sources.Count}",
                Unscramble("\u0001[@CO'.!u@", "¯ü?5N\u0008Ò¤DÖ³¸"),
                $"{files.Count}",
                Unscramble("1ykRLWS/,>#-IL", "(|\u009BÐ´rìÆ"),
                $"{calendarEvents.Count}",
                Unscramble("\u0091ÝÉ££\u00A0¨ÎÉ", ""),
                $"{removedIds.Count}",
                Unscramble("ï²¸\u0088\u008E\u0086\u009Ce(jxiM_[\\3i", "")
            })));
            await _searcher.UpdateIndexAsync(client, sources, files, calendarEvents, removedIds);
            // Runs only after UpdateIndexAsync succeeds. If the update throws, the old cutoff
            // stays, so the next pass gathers the same changes again.
            _clientLogic.SetLastIndexedUtc(client.BrainId, startedUtc);
        }
        catch (Exception ex)
        {
            Log.Error(LogFormat.Format(string.Concat(Unscramble("\u001B>\u0013\n\u001C\u000F¢ÌèôûÕØÚÕ¯è¸¾´\u0088\u008EÒ\u0089dziyoIB\\^`. 19\u001BJ\u0018\u0016\u000BãêæòÖÐ\u0090ÔÖ\u00A0¯¸ôÁâª\u008E\u009E`|gsNF\u0015", "吽矚䦊澽⫈ꦎ꺥埴⚠᥍则弚㒓瘀⣧௳뻨摘礠秼⩨⒱昚欰⪷㳨繛녈蔇ڑ䍹觵ኾⳞ仫䒗舯噍𝟍扉丨此ͼ垴☳㚬ꒉ禈蒓玫㈚⦷瀸혐흸⫙೎酷⃅귙氱矛驃綨瓫砛끞⍇㇟硸⒘癈⫟新卦弊⇴ઓ顎칈오횫ⷑߠ䟶⚈䙔⩣㹃⇨⫍䧝嶚纇奤욪͡瀐ᣑ鳾䂑君♐箾ó剡̿▨׿〨具⠎鞕쮅♸禬㿔ᩚ㤘ﰯह↔덠튊❃櫹䨄駑楸㬫჋꩞ᅾⳚ綜ǀ簻橂◉阮ਹ"), $"{ex}")));
        }
        finally
        {
            // Releases the client on every path after it was found, including the early
            // full-rebuild return and exceptions.
            client.Release(doSpinWait: false);
        }
    }
}
