/*
 * Indexes one file into a Lucene document, rewrites user search text into query syntax, copies a
 * snapshot of the index into a folder, and lists the terms of a field. Indexing first checks guard
 * flags and shared per-path collections, then marks the path as in progress and awaits a
 * background task. That task parses the file, builds hash and info records, reports progress
 * through a timer and ReportProgress, and adds the finished document. Query text flows
 * ReplaceFilters, then ProcessTerms with ProcessTerm per term, then RestoreFilters. ReportProgress
 * keeps a shared heartbeat dictionary keyed by task id current.
 */
using Lucene.Net.Analysis;
using Lucene.Net.Analysis.TokenAttributes;
using Lucene.Net.Documents;
using Lucene.Net.Index;
using Lucene.Net.Util;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using WelreLio._xx___x___xxxxxx_xxxxxx;
using NetConsts = WelreLio._xx___x___xxxxxx_xxxxxx._xxx___x_x___xx__x_x__x.NetConsts;
using WelreLio._xx__x_x_x_x__x___x__xxx;
using WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x;
using WelreLio._x_x__x_xx____xxx__x.InMemorySearch;
using WelreLio._xx___x___xxxxxx_xxxxxx._x_x__x._xxx_x_xxx_x__x_x___;
using CalsaVia;
using WelreLio._x_x__x_xx____xxx__x.Python;
using WelreLio._x_x__x_xx____xxx__x.Git;
using WelreLio._xx__x_x_x_x__x___x__xxx._x_x_____xx_xx_x_x_x._xxx_x_____xx_x_x_x.Converters;

namespace WelreLio.__xxxx__xxx_x_x______x__._x___xxx__x__x_x__xx_xx
{
    public partial class __xxx_x__xxxxxx__x__xxx_ : ISearcher, IDisposable
    {
        /// <summary>
        /// Indexes the file named by the first argument; the returned task completes only after the
        /// background work below has finished or stopped, and exceptions inside that work are
        /// caught there. The Guid callback is handed to the content-node builder, the first
        /// Guid/int/int/int callback receives progress counts, the string callback receives refusal
        /// or cancellation messages, and the final flag forces a full rebuild that cancels any
        /// indexing already running for the path.
        /// </summary>
        public async Task ___xx_x__x__xx_xx_______(_xxxx__xx_xx___x__x_xxx _x____x____x_x__x_____, Guid @as, Action<Guid> __x_x_x_x_xx___xxx__xxx_,
                                                   Action<Guid, int, int, int> _x__x_x_x__xxx____xxx_x,
                                                   Action<Guid, int, int, int> _x_______x_xxx___xx__x_x,
                                                   Action<Guid, string> _xx__xx___xxx__xx_x___, bool _xx_xx_xx_xxx_x_xxx_x__x = false)
        {
            // While this flag is set the call returns at once, with no message or callback.
            if (_xxx_xx_x___xx______)
            {
                return;
            }

            // A fresh id per call; it tags this call's messages and keys its heartbeat entries.
            Guid taskId = Guid.NewGuid();

            // Paths in this collection are refused before any shared state is touched; the refusal
            // is logged and passed to the message callback under the new task id.
            if (__xx_x_xxx_xxxxxx_xx.Contains(_x____x____x_x__x_____.__xxxxx_x___xx_x____x___))
            {
                string message = ____xxxxx_x__xxx__xxxxxx.____x__x____x_xx__xxxxx + __xx_x__x_x_____xx_xxx_("X=ôìýõ\u0098\u0089", "îâ\u008C\u001AUØ\"2D¤") +
                                 $"{_x____x____x_x__x_____.__xxxxx_x___xx_x____x___}";
                __xx____xx_x_xxx____xxx_.___xx__xx__xx__xx_x_x___(____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(message, Array.Empty<object>()),
                                                                                      2335);
                _xx__xx___xxx__xx_x___?.Invoke(taskId, message);
                return;
            }

            // Loads the stored entry for the file; its three Guid fields are compared below with
            // the values from a new parse.
            _x___xx_xxxx_xxx_xx__xx_ fileEntry = _x___xx_xxxx_xxx_xx__xx_._xx____x_x___x_xxxx_xx(_xxxxxx___x_xx___x_x___.____xx__x___xx__xxxx_x(_x____x____x_x__x_____.__xxxxx_x___xx_x____x___));

            // True when any of the three stored values is non-empty, meaning the file has been
            // indexed before.
            bool hasStoredHashes =
                fileEntry._x_x_x___xxxx__x_____x_x != Guid.Empty ||
                fileEntry.___x_xx__xxxx___x_x_xx__ != Guid.Empty ||
                fileEntry._xx__x__xx_x___xx__x___x != Guid.Empty;

            // Forced rebuild: forget the stored values, start from an empty entry, and stop any
            // indexing of the same path before continuing.
            if (_xx_xx_xx_xxx_x_xxx_x__x)
            {
                hasStoredHashes = false;
                fileEntry = new _x___xx_xxxx_xxx_xx__xx_();   // delete all index for this file

                // Cancel any ongoing indexing for this file
                if (___xx___x_xxxx__xxxx____.Contains(_x____x____x_x__x_____.__xxxxx_x___xx_x____x___))
                {
                    // Signals cancellation to the running work and drops its token source, so a
                    // later forced call cannot cancel it twice.
                    if (__x___x__xx_x_x_xxx_____.TryGetValue(_x____x____x_x__x_____.__xxxxx_x___xx_x____x___, out CancellationTokenSource cancellation))
                    {
                        cancellation.Cancel();
                        __x_xxxxx_x_________xx.__xx_xx__x___x__xxx__xx_(__x___x__xx_x_x_xxx_____, _x____x____x_x__x_____.__xxxxx_x___xx_x____x___);  // Remove it from the cancellation dictionary
                    }

                    // The refusal message goes out under the running task's id, not this call's
                    // id, so the caller can match it to the work being stopped.
                    if (__x____xxx_____x_x_x__x_.TryGetValue(_x____x____x_x__x_____.__xxxxx_x___xx_x____x___, out Guid runningTaskId))
                    {
                        string message = ____xxxxx_x__xxx__xxxxxx._xxxx_xx_x_x_x_x__x_x_x_ + __xx_x__x_x_____xx_xxx_("\u008BðË¡®\u00A0ïü", "(¡{fîI\u009B÷cð\u001Ah") +
                                         $"{_x____x____x_x__x_____.__xxxxx_x___xx_x____x___}";
                        __xx____xx_x_xxx____xxx_.___xx__xx__xx__xx_x_x___(____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(message, Array.Empty<object>()),
                                                                                              2356);
                        _xx__xx___xxx__xx_x___?.Invoke(runningTaskId, message);
                        __x_xxxxx_x_________xx.__xx_xx__x___x__xxx__xx_(__x____xxx_____x_x_x__x_, _x____x____x_x__x_____.__xxxxx_x___xx_x____x___);
                    }

                    // Waits, checking every 500 ms, until the path has left the in-progress
                    // collection; there is no time limit, so this call blocks for as long as the
                    // old work stays registered.
                    while (___xx___x_xxxx__xxxx____.Contains(_x____x____x_x__x_____.__xxxxx_x___xx_x____x___))
                    {
                        await Task.Delay(500);  // Wait until the running background task is completed
                    }
                }
            }
            else if (___xx___x_xxxx__xxxx____.Contains(_x____x____x_x__x_____.__xxxxx_x___xx_x____x___))
            {
                // Without the force flag, a second request for a path already in progress is
                // refused rather than queued.
                string message = ____xxxxx_x__xxx__xxxxxx._xxxx____xx_xxxxx_xxx___ + __xx_x__x_x_____xx_xxx_("\u0093ø³©¦¸çÄ", "ý\u001CÝ»\u0019uÈ»£)Ì") +
                                 $"{_x____x____x_x__x_____.__xxxxx_x___xx_x____x___}";
                __xx____xx_x_xxx____xxx_.___xx__xx__xx__xx_x_x___(____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(message, Array.Empty<object>()),
                                                                                      2369);
                _xx__xx___xxx__xx_x___?.Invoke(taskId, message);
                return;
            }
            else
            {
                // Stored values exist but this check on the path fails, so the file is treated as
                // never indexed and rebuilt from an empty entry.
                if (hasStoredHashes)
                {
                    if (!await _x__xxx_xx____xx_xxxx_xx(_x____x____x_x__x_____.__xxxxx_x___xx_x____x___))
                    {
                        hasStoredHashes = false;
                        fileEntry = new _x___xx_xxxx_xxx_xx__xx_();   // delete all index for this file
                    }
                }
            }

            // Registers the path as in progress and records this call's task id; TryAdd leaves an
            // id already stored for the path in place.
            ___xx___x_xxxx__xxxx____.___x____xx__x__xx_x__x_x(_x____x____x_x__x_____.__xxxxx_x___xx_x____x___);
            __x____xxx_____x_x_x__x_.TryAdd(_x____x____x_x__x_____.__xxxxx_x___xx_x____x___, taskId);

            // Awaited, so the caller's task spans the whole parse and index step.
            await Task.Run(async () =>
            {
                try
                {
                    // File size is read before parsing and later passed along when the entry's
                    // results are stored.
                    long fileLength = new FileInfo(_x____x____x_x__x_____.__xxxxx_x___xx_x____x___).Length;

                    XHtmlNode parsedNode = _xxxxxx___x_xx___x_x___.__xx_xx_x_x__x___x__x(_x____x____x_x__x_____.__xxxxx_x___xx_x____x___);
                    // A failed parse, or one without the first hash value, ends the work with only
                    // a debug print and no callback.
                    if (parsedNode?._______x__x__x_x_xx == null)
                    {
                        Debug.Print("Parsing Failed " + NetConsts.__xx___x___xx_xxxxxx_x___(_x____x____x_x__x_____.__xxxxx_x___xx_x____x___));
                        return;
                    }
                    // Becomes true if it was already true or if any parsed value differs from the
                    // entry's; for example, stored false with a parsed second value A against a
                    // stored B gives true. The result decides below whether the entry and content
                    // are rebuilt.
                    hasStoredHashes = hasStoredHashes || parsedNode._______x__x__x_x_xx != fileEntry._x_x_x___xxxx__x_____x_x ||
                                      hasStoredHashes || parsedNode._x__x___xxxx___x______ != fileEntry.___x_xx__xxxx___x_x_xx__ ||
                                      hasStoredHashes || parsedNode._xx__x___xx_x_x______ != fileEntry._xx__x__xx_x___xx__x___x;
                    // Only a debug print; processing continues either way.
                    if (!hasStoredHashes)  // Important!!! check for different hash
                    {
                        Debug.Print("already parsed " + NetConsts.__xx___x___xx_xxxxxx_x___(_x____x____x_x__x_____.__xxxxx_x___xx_x____x___));
                    }

                    ___x___x_x_xx_xx_x_______ indexData = new();
                    // Returns the extracted text and, through out parameters, the links found and
                    // whether the text was truncated.
                    String text = parsedNode._____x__x_x_x_____x_xx___(hasStoredHashes, out List<string> links, out bool truncated);
                    // Gathers the per-file values that feed both the index data and the document
                    // fields: parsed text split on line breaks, links, stored keywords, the
                    // display path and a value derived from the argument's settings.
                    _xx_x___xx_x___xx________ indexInfo = new()
                    {
                        _________x_x_x_x_xxx__ = parsedNode._x_x___xx_______xxxx__x_(new[] { '\n', '\r' }),
                        _x_xxx___xxxxx__x_____ = links,
                        _x__xx___x_x__xx_____ = fileEntry._x_x_____keywords,
                        _____x___x__xxxx_x_x_ = fileEntry._xx_x_xxxx_x__xx_x,
                        __xx__xx__x__x___x__x = truncated,
                        _x__x_xx_x_x_xx_x___ = NetConsts.__xx___x___xx_xxxxxx_x___(_x____x____x_x__x_____.__xxxxx_x___xx_x____x___),
                        _____x__x___xxx_xx__ = _xxx_xx_x___x_xxxxx_xx(new _x__xxxxx_______________.___x_xx___x__x_xx_xx_xx__(_x____x____x_x__x_____.________x_x__x_xx_xx___))
                    };

                    indexData._________x_x_x_x_xxx__ = indexInfo.________x_x_x_x_xxx__;
                    indexData._x_xxx___xxxxx__x_____ = indexInfo._x_xxx___xxxxx__x_____;
                    // Combined from two indexInfo values; the same combination is then hashed in
                    // the next steps.
                    indexData._____xx_x_x_xxx___x__xx__ = indexInfo._xx__x___xx_______ + indexInfo._____xx_x__x__x____;
                    indexData._x__xx___x_x__xx_____ = indexInfo._x__xx___x_x__xx_____;
                    indexData._x__x_xx_x_x_xx_x___ = indexInfo._x__x_xx_x_x_xx_x___;
                    indexData._____x___x__xxxx_x_x_ = indexInfo._____x___x__xxxx_x_x_;
                    // BitConverter turns the bool into a one-byte array, so the index data records
                    // whether this run rebuilt.
                    indexData._x_____xx_xx_x__x_ = BitConverter.GetBytes(hasStoredHashes);
                    // The hash string is computed from the combined value and the whole index
                    // data; its UTF-8 bytes are decoded later to add terms to the indexed text.
                    indexData.__xxx__xxx__x___x_x = _x___xx_xxxx_xxx_xx__xx_.__xx___x_xxxx_x____xx_xx(indexData._____xx_x_x_xxx___x__xx__, indexData);
                    indexData._____xx__x___xx__x___x = Encoding.UTF8.GetBytes(indexData.__xxx__xxx__x___x_x);

                    Debug.Print("Hash " + indexData.__xxx__xxx__x___x_x);
                    Debug.Print("    " + GZip.____x_xx___xx__x_____(indexData._____xx__x___xx__x___x));

                    text = "";

                    // Builds the content node with the rebuild flag and the caller's progress
                    // callback; the first delegate forwards the path to the caller's Guid
                    // callback, at a moment chosen by __xx____x_x_____x__x__x.
                    XHtmlNode contentNode = parsedNode.__xx____x_x_____x__x__x(() =>
                    {
                        __x_x_x_x_xx___xxx__xxx_?.Invoke(_x____x____x_x__x_____.__xxxxx_x___xx_x____x___);
                    }, _x_xxx___xx__x__xxx, hasStoredHashes, _x__x_x_x__xxx____xxx_x);

                    // The entry is rebuilt when the second hash changed or the rebuild flag is
                    // set; otherwise its stored value is reused in the else branch.
                    if (fileEntry.___x_xx__xxxx___x_x_xx__ != parsedNode._x__x___xxxx___x______ || hasStoredHashes)
                    {
                        fileEntry.___x_xx__xxxx___x_x_xx__ = parsedNode._x__x___xxxx___x______;
                        fileEntry._x_x_x___xxxx__x_____x_x = parsedNode._______x__x__x_x_xx;
                        fileEntry._xx__x__xx_x___xx__x___x = parsedNode._xx__x___xx_x_x______;

                        Dictionary<Guid, XHtmlNode> childNodes = new();
                        Stopwatch stopwatch = new();

                        // Heartbeats are keyed by this call's task id, so an observer can tell
                        // whether this particular run is still reporting.
                        Guid heartbeatId = taskId;

                        Action<Guid, int, int, int> progress = _x__x_x_x__xxx____xxx_x;
                        // Progress is reported under an id derived from the path, not the task id,
                        // so reports for one file share a key across runs.
                        Guid progressId = _x___xx_xxxx_xxx_xx__xx_.__xx___x_xxxx_x____xx_xx(_x____x____x_x__x_____.__xxxxx_x___xx_x____x___).__x_xx___xxxxx___x__;
                        int totalCount = 0;
                        int secondStageCount = 0;
                        int thirdStageCount = 0;

                        // Made with a 3-second span and a callback that reports the current counts
                        // and refreshes the heartbeat even when no child callback arrives in
                        // between.
                        KzCancellableStopwatch progressTimer = new(TimeSpan.FromSeconds(3), (e) =>
                        {
                            Debug.Print($"0.1 {stopwatch.ElapsedMilliseconds} {NetConsts.__xx___x___xx_xxxxxx_x___(_x____x____x_x__x_____.__xxxxx_x___xx_x____x___)}");
                            ReportProgress(heartbeatId, progress, progressId, totalCount, secondStageCount, thirdStageCount, ref stopwatch);
                        });

                        // The child-node step gets a flag saying whether the caller wants
                        // progress, plus a per-item callback that may run on several threads,
                        // hence the Interlocked increment of totalCount.
                        childNodes = _xxxxxx___x_xx___x_x___.__xxx__xx_xxxx___xx__x_(_x____x____x_x__x_____.__xxxxx_x___xx_x____x___, parsedNode, _x__x_x_x__xxx____xxx_x != null, (stage, count) =>
                        {
                            int processed = Interlocked.Increment(ref totalCount);
                            switch (stage)
                            {
                                case __x__x__xxxx___x____x_x.____x_x___xxx___x_: thirdStageCount = count; break;
                                case __x__x__xxxx___x____x_x.__x_xxxxx_____________: secondStageCount = count; break;
                                case __x__x__xxxx___x____x_x.___x_x__xxx_x__: thirdStageCount = count; break;
                            }
                            // The very first event of this stage is skipped, so no report is sent
                            // before any real work has been counted.
                            if (stage == __x__x__xxxx___x____x_x.____x_x___xxx___x_ && processed == 1) return;

                            // The timer decides per call which branch runs. When its state flag is
                            // set, the stage's count is reported and all counters are zeroed for
                            // the next stage. Otherwise the larger of this callback's count and a
                            // further increment is reported: with processed 5 and totalCount
                            // already at 7 from other threads, the increment gives 8 and 8 is
                            // reported and stored in count.
                            progressTimer.___x___x_xxxxx_xxx___xx__(timerState =>
                            {
                                int reported = 0;
                                if (timerState._xx_x___xxx___xx_xxxx)
                                {
                                    reported = count;
                                    stage = __x__x__xxxx___x____x_x.____x_x___xxx___x_;
                                    totalCount = 0;
                                    secondStageCount = 0;
                                    thirdStageCount = 0;
                                }
                                else
                                    reported = count = Math.Max(processed, Interlocked.Increment(ref totalCount));

                                ReportProgress(heartbeatId, progress, progressId, reported, secondStageCount, thirdStageCount, ref stopwatch);
                            });
                        });

                        // One final report after all children are processed, so the last counts
                        // arrive even if the timer did not fire.
                        Debug.Print($"0.1 {stopwatch.ElapsedMilliseconds} {NetConsts.__xx___x___xx_xxxxxx_x___(_x____x____x_x__x_____.__xxxxx_x___xx_x____x___)}");
                        ReportProgress(heartbeatId, progress, progressId, totalCount, secondStageCount, thirdStageCount, ref stopwatch);

                        // Without the first hash value on the content node no title or stored
                        // value is produced, and the info field is set to an empty string instead.
                        if (contentNode._______x__x__x_x_xx != null)
                        {
                            ____x__x_x_x_x_____x_x_ title = _xxxxxx___x_xx___x_x___.__xx_____xx_x__x_xxx(NetConsts.__xx___x___xx_xxxxxx_x___(_x____x____x_x__x_____.__xxxxx_x___xx_x____x___), parsedNode,
                                                                                                          indexData, contentNode);

                            // Only a changed first hash or the rebuild flag stores the new title
                            // and recomputed value, so an unchanged file keeps its previous
                            // results.
                            if (fileEntry._x_x_x___xxxx__x_____x_x != parsedNode._______x__x__x_x_xx || hasStoredHashes)
                            {
                                //  if there is an update to the index
                                fileEntry._____x__x_xx_x_x__x__x__ = title;
                                // The value is computed from the stored keywords and two
                                // content-node strings joined by single spaces, together with the
                                // heartbeat id, this searcher and the content node.
                                fileEntry._x__x_x__x_xxxx__x_x___ = _x___xx_xxxx_xxx_xx__xx_.__xx___x_xxxx_x____xx_xx(
                                    fileEntry._x_x_____keywords + ' ' + contentNode._________x_x_x_x_xxx__ + ' ' + contentNode._____x__x_x_x_____x_xx___,
                                    heartbeatId,
                                    this,
                                    contentNode);

                                Debug.Print($"3 {stopwatch.ElapsedMilliseconds} {NetConsts.__xx___x___xx_xxxxxx_x___(_x____x____x_x__x_____.__xxxxx_x___xx_x____x___)}");
                                ReportProgress(heartbeatId, progress, progressId, totalCount, secondStageCount, thirdStageCount, ref stopwatch);

                                // Stores the entry's two results together with the file size read
                                // before parsing.
                                _xxxx_xxxxxx_xxxx__x_x(_____x__x_x_____x__x_____: fileEntry.____x__x_xx_x_x_____,
                                                    _xxx__xxxxx_xx_xx_____x____: fileEntry.__x__x_xx_x_____x_x___,
                                                    ___x__x_x______xxx_xxx___: fileLength);
                            }

                            indexInfo._x_xxx___xxxxx__x_____ = fileEntry.__x__x_xx_x_x_____x_x___;
                        }
                        else
                        {
                            indexInfo._x_xxx___xxxxx__x_____ = "";
                        }
                    }
                    else
                    {
                        // No rebuild: the field reuses the value stored in the entry from an
                        // earlier run.
                        indexInfo._x_xxx___xxxxx__x_____ = fileEntry.__x__x_xx_x_x_____x_x___;
                    }

                    // The field becomes a value derived from the info field, then a newline, then
                    // the display path.
                    indexInfo._x__xx___x_x__xx_____ = __x__x_xx__x_x_xxx__x(indexInfo._x_xxx___xxxxx__x_____) + '\n' + indexInfo._x__x_xx_x_x_xx_x___;

                    // Several document fields below read static members of this same type after it
                    // is constructed from indexInfo.
                    _________x_x__xx_x__x___x_xx__x = new _____x__x___xxx_xx__.__x_x___xx_x(indexInfo);

                    text = indexInfo._x_xxx___xxxxx__x_____ + '\n' + text;
                    // Replaces the text with a trimmed value looked up on indexInfo, falling back
                    // to another indexInfo property when the lookup gives null.
                    text = indexInfo.____x_xx_x__xxx__xx_x__x(_____x__x___xxx_xx__.__x_x___xx_x.__xx_xxx_x_xx__x__x___)?.Trim() ??
                           indexInfo._xx_xxx_x_xx__x__x___;

                    // Decodes terms from the UTF-8 hash bytes against the current text; only the
                    // decoded terms are appended.
                    GZip.__x_xxxx_xx___xxx__x(indexData._____xx__x___xx__x___x, text, out string decodedTerms, out string remainder);

                    text += ' ' + decodedTerms;

                    // Caps the indexed text at 30 * 1024 = 30720 UTF-16 characters, not bytes,
                    // keeping the start of the text.
                    if (text.Length > 30 * 1024)
                    {
                        text = text[..(30 * 1024)];
                    }

                    text = text.RemoveWE().RemoveNumbers().RemoveSymbols();

                    // StringField values are indexed as one untokenized term, and Store.NO fields
                    // can be searched but not read back from the document.
                    Document document = new();
                    document.Add(new StringField(__xx_x__x_x_____xx_xxx_("W¿ó\u0018\u0012\u0002Âà¬Ç\u0084nÔº", ""), indexData.__xxx__xxx__x___x_x, Field.Store.NO));
                    document.Add(new StringField(__xx_x__x_x_____xx_xxx_("Fÿô¹å\u009AíùÝ¸ü·+÷", ""), indexData._x_xxx___x_x__xx_xxxxx_x_x_x.__x__xx____xx_x__xxxx, Field.Store.YES));
                    document.Add(new StringField(__xx_x__x_x_____xx_xxx_("ÇùÛåÚç\u008EÜÜ", ""), indexData._x_xxx___xxxxx__x_____._x_x__x_xx____x__xx____x_x_x__x_xx_x_xxx__x.ToString(), Field.Store.YES));
                    document.Add(new StringField(__xx_x__x_x_____xx_xxx_("Ïûëúå´àÚÅ°Å", ""), indexData._x__xx___x_x__xx_____._x_x__x_xx____x__xx____x_x__x_x_x_x_xxx_, Field.Store.YES));
                    document.Add(new StringField(__xx_x__x_x_____xx_xxx_("§üë¸ù¹ô¯»£¦£ÞÝ", ""), _____x__x___xxx_xx__.__x_x___xx_x.__xx__x_____x__x___x_x_ + _____x__x___xxx_xx__.__x_x___xx_x.___xx__x___x__xx.ToString(), Field.Store.YES));
                    // Packs two values into one int: their sum shifted left by one, plus a low bit
                    // from the bool. For example, a sum of 3 with the bool true gives 7; shifting
                    // right by 1 recovers 3 and masking with 1 recovers the bool.
                    document.Add(new Int32Field(__xx_x__x_x_____xx_xxx_("\u009açÞçÒæóìæÞàÚîÛãÊâëÙÍ×ÝÔ°", ""), ((_____x__x___xxx_xx__.__x_x___xx_x.___x_x__x___xx_x + _____x__x___xxx_xx__.__x_x___xx_x.___xx__x___x__xx) << 1) + (_____x__x___xxx_xx__.__x_x___xx_x.___x_xx___x_xxx ? 1 : 0), Field.Store.YES));
                    document.Add(new Int32Field(__xx_x__x_x_____xx_xxx_("ïÔÐñÞÝÂÃÁÑÊÁÓÝÖÓÈ´", ""), _____x__x___xxx_xx__.__x_x___xx_x.__xx_x____xx_x_x_, Field.Store.YES));
                    document.Add(new Int32Field(__xx_x__x_x_____xx_xxx_("îÓÏóßÜÃÂÀÒÉÀÛÜ×ÎÒµÕ", ""), _____x__x___xxx_xx__.__x_x___xx_x._x__x____xx_x_x_, Field.Store.YES));
                    document.Add(new Int32Field(__xx_x__x_x_____xx_xxx_("íÐÎòÞÝÂÃÁÑÊÁÓÚÒÅ¶", ""), _____x__x___xxx_xx__.__x_x___xx_x._xx_x_x_x_x_x__x_x_, Field.Store.YES));
                    document.Add(new StringField(__xx_x__x_x_____xx_xxx_("Fÿô¹å\u009AíùÝ¸ü·+÷«àý", ""), _____x__x___xxx_xx__.__x_x___xx_x.________x_x_x_x_xxx__, Field.Store.YES));

                    document.Add(new DateOnlyField(__xx_x__x_x_____xx_xxx_("\u0086ö¢æØè±·±¹»¹¿©¾¯·¶¾°³¯ºǪ́\u0090õ\u009eè", ""), DateOnly.FromDateTime(_____x__x___xxx_xx__.__x_x___xx_x.__________x_x_x_x_xxx__), Field.Store.YES));
                    // ToBinary keeps the DateTime's Kind as well as its ticks, so the full value
                    // can be restored with DateTime.FromBinary; the field before it keeps only the
                    // date.
                    document.Add(new Int64Field(__xx_x__x_x_____xx_xxx_("\u0081õÂôÓ¬¶°¸®Â¾Ðº²²¹²Ò", ""), _____x__x___xxx_xx__.__x_x___xx_x.__________x_x_x_x_xxx__.ToBinary(), Field.Store.YES));
                    document.Add(new Int64Field(__xx_x__x_x_____xx_xxx_("\u0080÷ðöÑ­¼­½­¶­ñ½¨¾¬¿§¹£ÑÞÝÔÐ±\u0095ä£", ""), _xxxxxx___x_xx___x_x___._x___x_xxxxx__xx_x_x_().Ticks, Field.Store.YES));
                    document.Add(new StringField(__xx_x__x_x_____xx_xxx_("7;Ò\u0094î\u0093Ð¥R!ÑHB\u008EÍs¨", ""), indexData._xx__xx_x__x__xx_lower, Field.Store.NO));
                    // The only analyzed field; the cleaned, length-capped text is tokenized for
                    // full-text search but not stored.
                    document.Add(new TextField(__xx_x__x_x_____xx_xxx_("ïÖÑÏÕÈ¹", ""), text, Field.Store.NO));

                    // Hands the finished document and the file's path to the method that writes it
                    // to the index.
                    _xxxxxx___x_xx___x_x___.__xxxx___x_x___xx_x__x(document, _x____x____x_x__x_____.__xxxxx_x___xx_x____x___);
                }
                catch (Exception)
                {
                }
            });
        }

        /// <summary>
        /// Refreshes this task's heartbeat, forwards the counts to the optional progress callback,
        /// and restarts the stopwatch so the elapsed times in the debug prints measure the time
        /// since the last report.
        /// </summary>
        private void ReportProgress(Guid heartbeatId, Action<Guid, int, int, int> progress,
                                    Guid progressId,
                                    int totalCount, int secondStageCount, int thirdStageCount,
                                    ref Stopwatch stopwatch)
        {
            // Update timestamp to indicate this thread is still alive
            _xxxxx__x___x__xxx_x_x__.AddOrUpdate(heartbeatId, DateTime.UtcNow, (_, _) => DateTime.UtcNow);

            if (progress != null)
            {
                progress(progressId,
                    totalCount,
                    secondStageCount,
                    thirdStageCount
                    );
            }
            stopwatch.Restart();
        }

        /// <summary>
        /// A placeholder is a prefix followed by the GUID's default 36-character form with hyphens;
        /// RestoreFilters finds it again with its own regexes.
        /// </summary>
        private static string ToPlaceholder(Guid id) => __xx_x__x_x_____xx_xxx_("", "À&ffõ#Uá\u0080«") + $"{id}";

        /// <summary>
        /// Replaces every match of the filter regex with a new placeholder and returns the mapping
        /// from id to the original matched text. Working from the last match backward means each
        /// replacement shifts only the text after it, so the indices of earlier matches stay valid:
        /// in "a f:x b" with a match at index 2 of length 3, the result is "a " + placeholder + "
        /// b". Identical filters get different ids.
        /// </summary>
        string ReplaceFilters(string query, out Dictionary<Guid, string> filters)
        {
            MatchCollection matches = _xxxx__xx_xx___x__x_xxx._x___xx___x_x_xx______x_.Matches(query);
            filters = new Dictionary<Guid, string>();
            string result = query;

            // Process matches in reverse order to use String.Remove
            for (int index = matches.Count - 1; index >= 0; index--)
            {
                Match match = matches[index];
                Guid id = Guid.NewGuid();
                filters.Add(id, match.Value);
                result = string.Concat(result.Remove(match.Index), ToPlaceholder(id), result.AsSpan(match.Index + match.Length));
            }

            return result;
        }

        /// <summary>
        /// Rebuilds the query from its space-separated terms. A placeholder term whose GUID is
        /// missing or unknown, which becomes Guid.Empty, is kept as it stands. Otherwise the span
        /// from the start of the placeholder to the end of the GUID is replaced by the stored
        /// filter, keeping characters around it such as a bracket before or after. Trim removes
        /// surrounding white space.
        /// </summary>
        private static string RestoreFilters(string query, Dictionary<Guid, string> filters)
        {
            string[] terms = query.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            StringBuilder builder = new StringBuilder();
            foreach (string term in terms)
            {
                Match placeholderMatch = ___x__xx_xxxx____x_x__.Match(term);
                if (!placeholderMatch.Success)
                {
                    builder.Append(term + __xx_x__x_x_____xx_xxx_("À", "\u0098cëøsæ\u0014ù©«"));
                    continue;
                }
                Match guidMatch = _xxxx____x_x_xx__x__xx_x.Match(term);
                Guid id = guidMatch.Success ? new Guid(guidMatch.Value) : Guid.Empty;
                filters.TryGetValue(id, out string filter);
                string restored = filter == null ? term : term.Remove(placeholderMatch.Index) + filter + term.Substring(guidMatch.Index + guidMatch.Length);
                builder.Append(restored + __xx_x__x_x_____xx_xxx_("\u0091", ""));
            }
            return builder.ToString().Trim();
        }

        /// <summary>
        /// Drops terms listed in _____xxxx_xx___xx___x_, optionally strips '*' from both ends of
        /// each word, and puts the joiner between neighbouring words only when neither word,
        /// lowercased, is in ____xx_x__xxxx__xxxxxx_x. The last word never gets a joiner after it.
        /// </summary>
        private static string JoinTerms(string[] terms, string joiner, bool trimWildcards = false)
        {
            List<string> words = terms.ToList();
            words.RemoveAll(_____xxxx_xx___xx___x_.Contains);
            if (trimWildcards)
            {
                words = words.Select(word => word.Trim('*')).ToList();
            }
            StringBuilder builder = new StringBuilder();
            for (int index = 0; index < words.Count; index++)
            {
                string word = words[index];
                if (index != words.Count - 1 && !____xx_x__xxxx__xxxxxx_x.Contains(word.ToLowerInvariant()) && !____xx_x__xxxx__xxxxxx_x.Contains(words[index + 1].ToLowerInvariant()))
                {
                    builder.Append(word + __xx_x__x_x_____xx_xxx_("G", "\"òêg0\u008E\t¥4/Îìï") + joiner + __xx_x__x_x_____xx_xxx_(";", "\u0001ñaÆ\u0013"));
                }
                else
                {
                    builder.Append(word + __xx_x__x_x_____xx_xxx_("\u001A", "U(\u0081;©¶\u009B"));
                }
            }
            return builder.ToString().Trim();
        }

        /// <summary>
        /// Filters are swapped for placeholders before splitting on spaces, so each filter reaches
        /// ProcessTerms as a single term and comes back unchanged unless ProcessTerms rewrites it.
        /// </summary>
        private string PrepareQuery(string query, bool analyze, bool addWildcard)
        {
            Dictionary<Guid, string> filters;
            string[] terms = ReplaceFilters(query, out filters).Split(' ', StringSplitOptions.RemoveEmptyEntries);
            return RestoreFilters(ProcessTerms(terms, filters, analyze, addWildcard), filters);
        }

        /// <summary>
        /// Rewrites each term by the first matching branch: listed or specially ending terms are
        /// kept; placeholders are resolved to filters; terms holding special characters update the
        /// quote and group state and get a wildcard only when nothing argues against it; plain
        /// terms outside quotes and groups are analyzed; plain terms inside quotes or groups are
        /// kept verbatim.
        /// </summary>
        private string ProcessTerms(string[] terms, Dictionary<Guid, string> filters, bool analyze, bool addWildcard)
        {
            StringBuilder builder = new StringBuilder();
            bool inQuotes = false;
            bool inGroup = false;
            for (int index = 0; index < terms.Length; index++)
            {
                string term = terms[index];
                Match placeholderMatch = ___x__xx_xxxx____x_x__.Match(term);
                // Exact-match list entries and terms with this ending are passed through
                // untouched, without analysis or a wildcard.
                if (term.EndsWith(__xx_x__x_x_____xx_xxx_("µ", "")) || _____xxxx_xx___xx___x_.Contains(term))
                {
                    builder.Append(term + __xx_x__x_x_____xx_xxx_("è", "é#?|"));
                    continue;
                }
                else if (placeholderMatch.Success)
                {
                    Match guidMatch = _xxxx____x_x_xx__x__xx_x.Match(term);
                    Guid id = guidMatch.Success ? new Guid(guidMatch.Value) : Guid.Empty;
                    filters.TryGetValue(id, out string filterValue);
                    if (filterValue != null)
                    {
                        // Expects the stored filter text to contain ':'; if IndexOf returned -1,
                        // Remove would throw. The filter name is everything before the first
                        // colon.
                        string filterName = filterValue.Remove(filterValue.IndexOf(':'));
                        if (!_xx_x_x_x_x_x_x__x__.Contains(filterName))
                        {
                            // Filters whose name is not in _xx_x_x_x_x_x_x__x__ are rewritten like
                            // terms, unless they end with one of the special characters.
                            builder.Append(___x_xx__xx_x_xxxxxxxxx.Any(c => filterValue.EndsWith(c)) ? filterValue : ProcessTerm(filterValue, analyze, addWildcard));
                            continue;
                        }
                    }
                    builder.Append(term + __xx_x__x_x_____xx_xxx_("1", ""));
                    continue;
                }
                else if (___x_xx__xx_x_xxxxxxxxx.Any(c => term.Contains(c)))
                {
                    // The state before this term is kept so that both the term opening a quote or
                    // group and the term closing it are excluded from wildcard addition.
                    bool wasInQuotes = inQuotes;
                    bool wasInGroup = inGroup;
                    // An odd number of '"' toggles quote mode, except for an unmatched opening
                    // quote in the last term: a final term '"foo' with quotes not open leaves
                    // inQuotes false.
                    if (term.Count(c => c == '"') % 2 == 1)
                    {
                        if (inQuotes || index != terms.Length - 1)
                        {
                            inQuotes = !inQuotes;
                        }
                    }
                    if (term.StartsWith(__xx_x__x_x_____xx_xxx_("\u0095", "S\u009D¡+»")) || (term.StartsWith(__xx_x__x_x_____xx_xxx_("p", "}T\u009F¹?£)ÏÐ9"))) || (term.StartsWith(__xx_x__x_x_____xx_xxx_("¼", "LoÖ5¤Ô½"))))
                    {
                        inGroup = true;
                    }
                    if (term.EndsWith(__xx_x__x_x_____xx_xxx_("u", "û³\u009E\u000Eó ")) || (term.EndsWith(__xx_x__x_x_____xx_xxx_("\u009C", ""))) || (term.EndsWith(__xx_x__x_x_____xx_xxx_("W", "+|à¡\u0019]"))))
                    {
                        inGroup = false;
                    }
                    // A term counts as negated when it starts with '!' or '-', or when the term
                    // before it equals the decoded word.
                    bool isNegated = term.StartsWith('!') || term.StartsWith('-') || (index != 0 && terms[index - 1] == __xx_x__x_x_____xx_xxx_("ÊÄÆ", ""));
                    bool isQuoted = (term.StartsWith('"') && term.EndsWith('"')) || (term.StartsWith(__xx_x__x_x_____xx_xxx_("´Í", "è®¥«©\u009E")) && term.EndsWith(__xx_x__x_x_____xx_xxx_("=J", "")));
                    // A trailing special character counts only when the character before it is not
                    // a backslash; a one-character term fails the length check and never counts.
                    bool endsWithSpecial = ___x_xx__xx_x_xxxxxxxxx.Any(c => term.EndsWith(c) && term.Length - 2 >= 0 && term[^2] != '\\');
                    bool matchesFirstPattern = new Regex(__xx_x__x_x_____xx_xxx_("ýß\u0084êã\u0098¯ùý", "\"¼\u0093/r"), RegexOptions.Compiled).IsMatch(term);
                    bool matchesSecondPattern = new Regex(__xx_x__x_x_____xx_xxx_("8\u001CY%þÛê¾¸", ""), RegexOptions.Compiled).IsMatch(term);
                    // Adds a wildcard only if the caller asked for one and the term is outside any
                    // quote or group, both before and after this term, and is not negated, quoted,
                    // specially ending or matched by either pattern.
                    bool appendWildcard = addWildcard && !wasInQuotes && !inQuotes && !wasInGroup && !inGroup && !isNegated && !isQuoted && !endsWithSpecial && !matchesFirstPattern && !matchesSecondPattern;
                    string processed = ProcessTerm(term, analyze, appendWildcard) + __xx_x__x_x_____xx_xxx_("Ú", "8(ë®#®\u0097aC");
                    builder.Append(processed);
                }
                else if (!inQuotes && !inGroup)
                {
                    builder.Append(ProcessTerm(term, analyze, addWildcard) + __xx_x__x_x_____xx_xxx_("ô", "Ódã¸^×ºò,\u000E"));
                }
                else
                {
                    builder.Append(term + __xx_x__x_x_____xx_xxx_("\t", "\nû\u0091\u0091êò07¢WøÅ¿"));
                }
            }
            return builder.ToString().Trim();
        }

        /// <summary>
        /// With analyze set, runs the term through the analyzer for field _xxxx_xxx_xxxxx_x______
        /// and joins the tokens with single spaces; Lucene's TokenStream contract needs Reset
        /// before IncrementToken and End afterwards. The wildcard goes only on a non-empty result,
        /// so a term the analyzer drops entirely yields "" rather than a lone "*", and with several
        /// tokens only the last one gets it.
        /// </summary>
        private string ProcessTerm(string term, bool analyze, bool addWildcard)
        {
            string result = term;
            if (analyze)
            {
                StringBuilder builder = new StringBuilder();
                using (TokenStream tokenStream = ____x_xx_x__xxx__xx_x__x.GetTokenStream(_xxxx_xxx_xxxxx_x______, new StringReader(term)))
                {
                    ICharTermAttribute termAttribute = tokenStream.AddAttribute<ICharTermAttribute>();
                    tokenStream.Reset();
                    while (tokenStream.IncrementToken())
                    {
                        if (builder.Length > 0)
                        {
                            builder.Append(' ');
                        }
                        builder.Append(termAttribute.ToString());
                    }
                    tokenStream.End();
                }
                result = builder.ToString();
            }
            if (addWildcard && result.Length > 0)
            {
                result += "*";
            }
            return result;
        }

        /// <summary>
        /// Instance form of the static suggestion method below.
        /// </summary>
        public List<string> _xxxx__x_x________x__x_x(string __xx__xx_xxx____xx___) => _xxxx__xxx_x__x__xx_x_x(__xx__xx_xxx____xx___);

        /// <summary>
        /// Returns at most one suggestion: the input's parts joined by JoinTerms with wildcards
        /// trimmed, and only when there is more than one part and the result differs from the
        /// trimmed input. Blank input gives an empty list; null input makes Trim throw
        /// NullReferenceException.
        /// </summary>
        public static List<string> _xxxx__xxx_x__x__xx_x_x(string _____xxx______xxx_xxx___)
        {
            string trimmed = _____xxx______xxx_xxx___.Trim();
            if (string.IsNullOrEmpty(trimmed))
            {
                return new List<string>();
            }
            string[] parts = trimmed.Split(__xx_x__x_x_____xx_xxx_("\u0089", ""), StringSplitOptions.RemoveEmptyEntries);
            List<string> suggestions = new List<string>();
            if (parts.Length > 1)
            {
                string joined = JoinTerms(parts, __xx_x__x_x_____xx_xxx_("úî", ""), true);
                if (joined != trimmed)
                {
                    suggestions.Add(joined);
                }
            }
            return suggestions;
        }

        #region Drop Support

        /// <summary>
        /// Always reports true.
        /// </summary>
        public async Task<bool> _x__xx_x__x___x___x__() => true;

        /// <summary>
        /// Copies the files of a pinned index commit into a folder, named from the current UTC time
        /// when none is given. The flag is set for the duration of the copy, and a lock file in the
        /// destination marks the copy as in progress. Snapshot keeps the commit's files from being
        /// deleted until Release in finally, which also clears the flag and deletes the lock file.
        /// </summary>
        public async Task<bool> _x_x__xxxx__xx_x_xxx(string ________x_x__x_xx_xx___ = null, bool _____x___xx__xxxxxx__x = false)
        {
            if (________x_x__x_xx_xx___ == null)
            {
                ________x_x__x_xx_xx___ = _xxx_xxxx__x_xxx_x_xx_x(DateTime.UtcNow);
            }
            ___xxxxx_xxxxxx__x_xx_ = true;

            string lockFilePath = System.IO.Path.Combine(________x_x__x_xx_xx___, ___x_x_xxxx_x_xx____xx_);

            IndexCommit commit = _xx__x_x_x_____xx_xxxx.Snapshot();
            try
            {
                ICollection<string> fileNames = commit.FileNames;
                System.IO.Directory.CreateDirectory(________x_x__x_xx_xx___);
                // Returns false once the folder exists but before the lock file is written;
                // finally still releases the commit, and File.Delete does not throw for a missing
                // file.
                if (_____x___xx__xxxxxx__x)
                    return false;

                await System.IO.File.Create(lockFilePath).DisposeAsync();
                foreach (string fileName in fileNames)
                {
                    // One file name is never copied.
                    if (!string.Equals(fileName, __xx_x__x_x_____xx_xxx_("", "£Zfã>Å!\u00022D\u007F¡"), StringComparison.InvariantCultureIgnoreCase))
                    {
                        string destinationPath = System.IO.Path.Combine(________x_x__x_xx_xx___, System.IO.Path.GetFileName(fileName));
                        // One named file is always recopied; all others are copied only when the
                        // destination lacks them, so repeated copies into the same folder add only
                        // new files.
                        if (string.Equals(fileName, __xx_x__x_x_____xx_xxx_("", "x¹If\u0096]Ñ¾\u001Cò1ï"), StringComparison.InvariantCultureIgnoreCase) ||
                                                   !System.IO.File.Exists(destinationPath))
                        {
                            // Copy fileName to destinationPath asynchronously
                            string sourcePath = System.IO.Path.Combine(____x___xxx_xx_____xxx_, fileName); // any deletetion during
                                                                                                         // copying is prohibited
                            FileStream sourceStream = new FileStream(sourcePath, FileMode.Open, FileAccess.Read, FileShare.Read, 4096, true);

                            await using (sourceStream)
                            {
                                // FileMode.Create overwrites an existing destination, and
                                // FileShare.None keeps others from opening it during the copy.
                                FileStream fileStream = new FileStream(destinationPath, FileMode.Create, FileAccess.Write, FileShare.None, 4096, true);
                                await using (fileStream)
                                {
                                    await sourceStream.CopyToAsync(fileStream);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure during the copy is logged with the exception text and reported as
                // false.
                __xx____xx_x_xxx____xxx_.__x___x_xxxxx_xxx___xx__(____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(__xx_x__x_x_____xx_xxx_("", "\t\u0098u\u001AÓp&") + $"{e}", Array.Empty<object>()), 2881);
                return false;
            }
            finally
            {
                _xx__x_x_x_____xx_xxxx.Release(commit);
                ___xxxxx_xxxxxx__x_xx_ = false;
                System.IO.File.Delete(lockFilePath);
            }

            return true;
        }

        /// <summary>
        /// Lists the subfolders of the snapshot root, newest creation time first when the flag is
        /// true (the default); a missing root gives an empty list.
        /// </summary>
        public async Task<List<string>> _____x__xx__x_xxxxxx_x_(bool _xx__xx__xxxx_xx_ = true)
        {
            List<string> result = new List<string>();
            if (System.IO.Directory.Exists(__xxxxxx_x__x____xx))
            {
                List<string> directories = System.IO.Directory.GetDirectories(__xxxxxx_x__x____xx).ToList();
                if (_xx__xx__xxxx_xx_)
                {
                    directories = directories.OrderByDescending(directory => new System.IO.DirectoryInfo(directory).CreationTimeUtc).ToList();
                }

                result.AddRange(directories);
            }
            return result;
        }

        #endregion Drop Support

        #region Unit Test Support

        /// <summary>
        /// Opens a reader on the index directory and returns every term of the given field as UTF-8
        /// text, in the index's sorted term order; a field with no terms gives an empty list, and
        /// the reader is disposed before returning.
        /// </summary>
        public List<string> _xxx_xx_xx_xx_xxxxxx_x__(string _x__x_x_xxx_xx___xx_x__x)
        {
            List<string> terms = new List<string>();

            using (DirectoryReader reader = DirectoryReader.Open(___x_x___x_x__x__x____xx))
            {
                TermsEnum termsEnum = MultiFields.GetFields(reader).GetTerms(_x__x_x_xxx_xx___xx_x__x)?.GetEnumerator();
                BytesRef term;

                if (termsEnum != null)
                    while ((term = termsEnum.Next()) != null)
                    {
                        terms.Add(term.Utf8ToString());
                    }
            }

            return terms;
        }

        #endregion Unit Test Support
    }
}
