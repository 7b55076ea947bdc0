/*
 * Feeds attachment sources into the Lucene-document searcher, keeps timed backup directories under
 * a retention rule, and tears down per-task state. The entry points that index or remove data
 * share one shape: they do the work, call the same parameterless follow-up method and write a log
 * line, and the indexing ones first return at once when a class flag is set. The task-driven path
 * copies its input into a new request object and indexes the source under the task id. It then
 * gathers chat logs, records or subscriptions into one keyed dictionary and hands it on. Backup
 * directories are named from a UTC timestamp, and the cleanup parses those names back to decide
 * what to keep, skipping any directory that holds a marker file.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Lucene.Net.Documents;
using WelreLio._xx__xx_xx___x__xxxxxx_xxx__xxx.__xxxxxx_x_xxx;
using WelreLio._xx__xx_xx___x__xxxxxx_xxx__xxx._api._background;
using WelreLio._xx__xx_xx___x__xxxxxx_xxx__xxx._c;
using WelreLio._xx__xx_xx___x__xxxxxx_xxx__xxx._editor;
using WelreLio._xx__xx_xx___x__xxxxxx_xxx__xxx._option;
using WelreLio._xx__xx_xx___x__xxxxxx_xxx__xxx._record;
using WelreLio._xx__xx_xx___x__xxxxxx_xxx__xxx._search;
using WelreLio._xx__xx_xx___x__xxxxxx_xxx__xxx._util;
using WelreLio.Interface.API;
using WelreLio.Interface.Option;
using WelreLio.Model;
using WelreLio._xx__xx_xx___x__xxxxxx_xxx__xxx._model._aitask;
using WelreLio._x__xx_____x____xx_xx_x_;
using WelreLio._xxxxx_xxxx__x_xx____x;
using WelreLio._x_x_xxx__x____x_xx_xx;
using WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__;
using WelreLio.Interface.Backend;
using WelreLio.Interface.Model;
using WelreLio.Interface.Record;
using WelreLio.Interface.Setting;
using WelreLio.Interface.System;
using __x__xx__x_xxxxxx_xx__x = WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x;

namespace WelreLio.__x_xxx____x_xxx___xx__x.__x_x_x_x____xxx_x_xxx;

public partial class __xxx_xxxxxxx__xx_x___ : ISearcher, IDisposable
{
    /// <summary>
    /// Indexes one attachment source for a request, passing the optional id set to the helper as
    /// given. Counting happens inside the helper through the two ref counters, and processedCount
    /// is read only after it returns, for the log line.
    /// </summary>
    public async Task _xxxxx__x_x____xx___xx_x(____x_____xx_x_x_xx___xx __x_x_xxxxxx____xxxxxx_, __x__xx__x_xxxxxx_xx__x.IAttachmentSource _x_xx_xx_xx__x______x_xx,
        IEnumerable<Guid>? ____x_x__x_x__xx_x__xx_x = null)
    {
        // When this flag is set the method does nothing: no indexing, no log and no follow-up
        // call.
        if (_xxx__xx_xxxx_x___x___x_)
        {
            return;
        }

        var processedCount = 0;

        var otherCount = 0;

        // Both counters start at zero, so the logged number covers only this call; the final true
        // is passed straight to the helper.
        _xx_xxx_xxxxxxxx__xx_x(__x_x_xxxxxx____xxxxxx_, _x_xx_xx_xx__x______x_xx, ____x_x__x_x__xx_x__xx_x,
            ref processedCount, ref otherCount, true);

        _x_xx_x__xxxx______x_x_._xx_x_x_xxxx_x_x__x__xxx(_xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(__xxx_xxx_x_xx_xxx_x_x__("t*/7!\t\t\tU\u001FìçáôúÒÈ\u009A\u009B\u0083\u00AD´²ºÅ\u0083\u0081Úwytvj@H\u0013_/<&\"$D\u0002\u0016C\u00A0", "SuM\'ä1") +
                                           $"{_x_xx_xx_xx__x______x_xx.Id}" + __xxx_xxx_x_xx_xxx_x_x__("\u0001_FBUd", "\u00b0j\u0019ìv") + $"{processedCount}" + __xxx_xxx_x_xx_xxx_x_x__("\nPLK\'.<6\u0007\u0007\u0004\u0004^ìâ³øÓÉÆØ\u009D", "\u00b6ì&`ß³R\u009Fõ¨:") + $"{__x_x_xxxxxx____xxxxxx_.__x___xxxx__x_x______x__}" + __xxx_xxx_x_xx_xxx_x_x__("\u0091", "eËä©\u001BÈ")), 2090);

        // Here the follow-up call comes after the log line, as in the task path below.
        __xx_x_x__x______x_xx_();
    }

    /// <summary>
    /// Wraps a task description into a fresh request object for the shared task path below. Every
    /// property is copied one to one; the only difference is the collection property, which
    /// receives one fixed enum value.
    /// </summary>
    public async Task _x__xx___xx__xxxxxx___x_(
        ____x_____xx_x_x_xx___xx _x_xxxxx_xx_x_xxxxx_xx_x, __x__xx__x_xxxxxx_xx__x._x__x_xx__x_x_xxx_xx_x _xxxx____x____x___xx___x,
        __x__xx__x_xxxxxx_xx__x.IAttachmentSource __xx__x__x___xx____xxxxx)
    {
        // The inner braces are a collection initializer, so C# calls Add on the collection the new
        // object already holds rather than assigning a new one; that property must be non-null
        // after construction and ends up holding the fixed value.
        await ___xx_xx_xxx___xx_x__xx(_x_xxxxx_xx_x_xxxxx_xx_x,
            new __x__xx__x_xxxxxx_xx__x.__x___xx_xxxxxx__xx___x_
            {
                _xxxxx__xxxxx_x____xxx_ = _xxxx____x____x___xx___x._xxxxx__xxxxx_x____xxx_,
                _x__xx_xxx___xxxx___x_xx = _xxxx____x____x___xx___x._x__xx_xxx___xxxx___x_xx,
                __xx_x_x_xx_x___xxx__x_ = _xxxx____x____x___xx___x.__xx_x_x_xx_x___xxx__x_,
                _xx__x_xxx_____xx_x = _xxxx____x____x___xx___x._xx__x_xxx_____xx_x,
                _xx_xx_x____x_x_xx_xx_ = _xxxx____x____x___xx___x._xx_xx_x____x_x_xx_xx_,
                _xx__xx____xx_x__x____ = _xxxx____x____x___xx___x._xx__xx____xx_x__x____,
                _x_x___x___x__xxx_ = _xxxx____x____x___xx___x._x_x___x___x__xxx_,
                _x___xx_xx___x_xxx_x_ = _xxxx____x____x___xx___x._x___xx_xx___x_xxx_x_,
                _xx__x____xx___x____xx = _xxxx____x____x___xx___x._xx__x____xx___x____xx,
                _xxxxx__xxx_xx_x____x = _xxxx____x____x___xx___x._xxxxx__xxx_xx_x____x,
                ___x__xxxxxx_xxxx__ = _xxxx____x____x___xx___x.___x__xxxxxx_xxxx__,
                _x_x__xxxx_x__x_xxxx = _xxxx____x____x___xx___x._x_x__xxxx_x__x_xxxx,
                __xx___xx__xx_xx_xx_xx = _xxxx____x____x___xx___x.__xx___xx__xx_xx_xx_xx,
                _xx_xxx_x__x_x_ = _xxxx____x____x___xx___x._xx_xxx_x__x_x_,
                _xx_x______x__xxxxx = _xxxx____x____x___xx___x._xx_x______x__xxxxx,
                _x__x__xxxxxx_xxxxx_x__x = _xxxx____x____x___xx___x._x__x__xxxxxx_xxxxx_x__x,
                __x_x__x____x_x_ = _xxxx____x____x___xx___x.__x_x__x____x_x_,
                _x__xx_xxx___xx___x_ = _xxxx____x____x___xx___x._x__xx_xxx___xx___x_,
                _xxxx_x_x__x__x_x___ = _xxxx____x____x___xx___x._xxxx_x_x__x__x_x___,
                ___x_x_x___x___x = _xxxx____x____x___xx___x.___x_x_x___x___x,
                _xx_xx_xxx____x_xx__x = _xxxx____x____x___xx___x._xx_xx_xxx____x_xx__x,
                _xx_____xxx_x__x__x_ = _xxxx____x____x___xx___x._xx_____xxx_x__x__x_,
                _x_xx__x__xx_x___x___xx = _xxxx____x____x___xx___x._x_xx__x__xx_x___x___xx,
                _x_x_xxxxx___x__x_ = _xxxx____x____x___xx___x._x_x_xxxxx___x__x_,
                _xxx___xxxx___x____x = _xxxx____x____x___xx___x._xxx___xxxx___x____x,
                _x____x__x_x_xx_x__x_ = _xxxx____x____x___xx___x._x____x__x_x_xx_x__x_,
                _x___xx___x_x__ = _xxxx____x____x___xx___x._x___xx___x_x__,
                _xxxx_____x__xx = _xxxx____x____x___xx___x._xxxx_____x__xx,
                _xxxxx_x_xx_x__xxxx_ = _xxxx____x____x___xx___x._xxxxx_x_xx_x__xxxx_,
                _xxxx_xx_x = _xxxx____x____x___xx___x._xxxx_xx_x,
                _xxx_x__xx__xxxxx_x__ = _xxxx____x____x___xx___x._xxx_x__xx__xxxxx_x__,
                _xx___x_x__x = _xxxx____x____x___xx___x._xx___x_x__x,
                _x__x_xx_xxx__x_x_ = _xxxx____x____x___xx___x._x__x_xx_xxx__x_x_,
                _x__x_xx_x___x_xx__ = _xxxx____x____x___xx___x._x__x_xx_x___x_xx__,
                ___xxxxx___xx_x___x___ = _xxxx____x____x___xx___x.___xxxxx___xx_x___x___,
                _xx__x___x ={ _x_xx_xx____xxxxx_xxx__x.__x__xx_x_xxxxx_xx_x.__xxxx_xxx_xxx_xx_x___x._x_x_x_xxxx_x.___x_xxxx_x }
            }, __xx__x__x___xx____xxxxx);
    }

    /// <summary>
    /// Indexes an attachment source on behalf of a task and then gathers the related entries. The
    /// order matters: abnormal index documents are cleared first, then the source is indexed under
    /// the task id, and only after that are entries collected and handed on together with two class
    /// fields.
    /// </summary>
    public async Task ___xx_xx_xxx___xx_x__xx(____x_____xx_x_x_xx___xx _x__x__xxxxxx_xxxxx_x__x, __x__xx__x_xxxxxx_xx__x.__x___xx_xxxxxx__xx___x_ ____xxx_____xx____xxxx_x,
        __x__xx__x_xxxxxx_xx__x.IAttachmentSource _x__x__xx___xxxxx_xxx_x)
    {
        // Same guard as above: a set flag skips all work, including the end-task branch.
        if (_xxx__xx_xxxx_x___x___x_)
        {
            return;
        }

        // The task id is reused for the indexing call, the early-exit path and the log lines.
        var taskId = ____xxx_____xx____xxxx_x._xxxxx__xxxxx_x____xxx_;

        // A task in this one state is not indexed at all; it is ended instead, and nothing after
        // this block runs.
        if (____xxx_____xx____xxxx_x._x__xx_xxx___xxxx___x_xx ==
            _xxx__x____x_xx_x___x___xx.__x_x___x__x_x_x_x_x___.___x_xxx____xxxxx)
        {
            _x_xx_x__xxxx______x_x_.___x__xx___xxxxxxx_x____(__xxx_xxx_x_xx_xxx_x_x__("Ä\u001B\u0002\n\u0002\u0007\r\u000E\n\u0001\u0016\u0005òô¹îËàä\u00B9ÚÓÜÐÇÇÅ\u008Ch|", "¡|\u0001j6y({H") +
                                               $"{taskId}", 2121);
            await _xxxxxxx_x_x__xxxx___x_(taskId);
            return;
        }

        //首先清理非正常状态的索引文档
        _xx_xxxx__xxxxxxxxx_xx__x__(_x__x__xxxxxx_xxxxx_x__x);

        //清除指定索引和数据
        __x_x_xxxxxx____xxxxxx_ indexRequest = new __x_x_xxxxxx____xxxxxx_();

        //同时写入不同类型数据
        indexRequest.__x_________xxxxx_xxx___x_.Add(_x__x__xx___xxxxx_xxx_x);

        //先生成索引数据
        await _x__xx__________x_xx_xx_._x___x__x__xxx___xxxx_xx__x___xxxx_x_x__(indexRequest,
            taskId);

        //定义一个字典数据集合
        Dictionary<string, List<_x___xx__xx_x_x____x__xx>> logsByKey = new();

        // This flag gates all entry collection; when it is false, logsByKey stays empty, an empty
        // dictionary is still handed on, and the logged total is 0.
        if (__xx__xx_x__xxx_xx_x_x___)
        {
            // Only two task types pull entries here; any other value leaves the switch with
            // nothing added.
            switch (____xxx_____xx____xxxx_x._x_x__xxxx_x__x_xxxx)
            {
                case _x_x__xxxx_x__x_xxxx_x__.__x_xx____xx_x_x__x_x_xx:
                    Dictionary<string, List<ChatMsgLog>> chatLogs =
                        await _xxxxx___xx_x_x______x.___x_x______x____x__(_x_xxxx____xxx_x__x_,
                            ____xxx_____xx____xxxx_x.__xx___xx_x_x_____x_xx_xx_xx);

                    foreach (KeyValuePair<string, List<ChatMsgLog>> pair in chatLogs)
                    {
                        // Dictionary.Add throws ArgumentException on a key that is already
                        // present, so keys must be unique across everything merged into logsByKey.
                        // Cast re-types each element to the common base type so that all sources
                        // can share one dictionary.
                        logsByKey.Add(pair.Key,
                            pair.Value.Cast<_x___xx__xx_x_x____x__xx>().ToList());
                    }

                    break;
                case _x_x__xxxx_x__x_xxxx_x__.__xxxx_x___x_xxx_x_:
                    Dictionary<string, List<_x_x__x_x__x_x_x__x_>> records =
                        await _x_xx_xxxxx_x____xx___.__x___x_xx_x_x____x_x(_x_xxxx____xxx_x__x_,
                            ____xxx_____xx____xxxx_x.__xx___xx_x_x_____x_xx_xx_xx);

                    foreach (KeyValuePair<string, List<_x_x__x_x__x_x_x__x_>> pair in
                             records)
                    {
                        // Same conversion as the chat branch, applied to record entries.
                        logsByKey.Add(pair.Key,
                            pair.Value.Cast<_x___xx__xx_x_x____x__xx>().ToList());
                    }

                    break;
            }
        }

        // Subscriptions are collected for two further task types, under the same flag as the
        // switch above.
        if (__xx__xx_x__xxx_xx_x_x___ &&
            (____xxx_____xx____xxxx_x._x_x__xxxx_x__x_xxxx ==
             _x_x__xxxx_x__x_xxxx_x__.____xx_x__xx_x____xx_xxx ||
             ____xxx_____xx____xxxx_x._x_x__xxxx_x__x_xxxx ==
             _x_x__xxxx_x__x_xxxx_x__.___x_xxxx_x____xx_x__xx_))
        {
            //订阅处理
            Dictionary<string, List<_xxxx__x_xxxxx_x_x_x_x_x_____x_x>> subscriptions =
                await _x_xx_xxxxx_x____xx___.__xxxx__x__x_x_____xx(_x_xxxx____xxx_x__x_,
                    ____xxx_____xx____xxxx_x.__xx___xx_x_x_____x_xx_xx_xx);

            foreach (KeyValuePair<string, List<_xxxx__x_xxxxx_x_x_x_x_x_____x_x>> pair in
                     subscriptions)
            {
                // Added with Add as well, so a key already taken by an earlier loop would throw
                // here.
                logsByKey.Add(pair.Key,
                    pair.Value.Cast<_x___xx__xx_x_x____x__xx>().ToList());
            }
        }

        // The second argument is also the collection whose Count is written in the summary log
        // below.
        await _x__xx_x_xxxxx_x______.__xxx_xx_xxx_x_x____x_xx__x(_xxx___xx__xx_x_____xx,
            _x_x__x_x__x_x_x__x_, logsByKey);

        // The total is the sum of list lengths over all keys, formatted with N0 so that it gets
        // the current culture's group separators; for example, 12345 entries print as 12,345 under
        // en-US.
        _x_xx_x__xxxx______x_x_.___x__xx___xxxxxxx_x____(__xxx_xxx_x_xx_xxx_x_x__("¤Ý¨ÞÃÅÚÆÍÆ­\u00A0¡ÆÇÃ»\u00B9^J\bJ°çìíþÇØÈ\u0098¨ÅÌÊÁÅÁÿüÛúÝÈãÊôëíòå´´º»»·Ç", "Ð©ÚüøÚÙÇË¿ôñ") +
                                           $"{taskId}" + __xxx_xxx_x_xx_xxx_x_x__("1", "\u008Bá\u008D\u000B\u000C_.") + $"{_xxx___xx__xx_x_____xx}" + __xxx_xxx_x_xx_xxx_x_x__("ÍÂþÂùð", "Þ½Û´Ã\u0096uk°KU") + $"{logsByKey.Sum(pair => pair.Value.Count):N0}" +
                                           __xxx_xxx_x_xx_xxx_x_x__("Å¶ÅÍ»¼\u00A7\u00A2Âåì«õÈÄ\u00B2È\u008Fk>OR3*-;>6qZ¯ër", "\u0081Ôò\u009CÐ\u0099Ì0;DUa\u0016") + $"{_x_x__x_x__x_x_x__x_.Count}" + __xxx_xxx_x_xx_xxx_x_x__("\u009C¥×Õ", "c\u0001unpá\u008C\u001Fúõ@q[m"), 2206);
        // Reached only on the full path; the end-task branch returns without this call.
        __xx_x_x__x______x_xx_();
    }

    #region 同步管理

    /// <summary>
    /// Removes an id's index entries and data; the method awaits nothing, so its Task has already
    /// finished when it is returned.
    /// </summary>
    public async Task _xxxxx______xxxx_xx__x__(Guid ____xxxx_xx__x____x____x)
    {
        //清除指定索引和数据
        _x_x___xxxxxx____(____xxxx_xx__x____x____x);

        // Unlike the indexing paths, the follow-up call here comes before the log line.
        __xx_x_x__x______x_xx_();
        _x_xx_x__xxxx______x_x_._xx_x_x_xxxx_x_x__x__xxx(_xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(__xxx_xxx_x_xx_xxx_x_x__("*\u0004\u0015\u001D\u0007ïãó»ÁÆÝÇÒ\u00A0¸¶ôÁº\u008A\u009B\u0092siw:DF[_I=k", "") +
                                           $"{____xxxx_xx__x____x____x}" + __xxx_xxx_x_xx_xxx_x_x__("", "Ã\u0080a\u0007d§57m")), 2130);
    }

    /// <summary>
    /// Runs the removal on a thread-pool thread through Task.Run, so the awaiting caller is not
    /// blocked; the follow-up call and the log line run on that same thread after the removal.
    /// </summary>
    public async Task _x___x_xx_xx_xx___x____x(Guid __xxxx______xx____xxxx_x)
    {
        await Task.Run(() =>
        {
            _x__x___x_xx___xx___x__x(__xxxx______xx____xxxx_x);

            __xx_x_x__x______x_xx_();

            _x_xx_x__xxxx______x_x_._xx_x_x_xxxx_x_x__x__xxx(_xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(__xxx_xxx_x_xx_xxx_x_x__("e]^$0&8:D\b\u001D\u0014ðëëáù\u008D\u008AãÝÒ©»±¿Â«\u0082\u0096\u0097h-", "\u0001´\u001FW`Ú") +
                                               $"{__xxxx______xx____xxxx_x}" + __xxx_xxx_x_xx_xxx_x_x__("", "\f° ËX;M")), 2138);
        });
    }

    #endregion

    #region 存储索引文档

    /// <summary>
    /// Builds a backup path under the backup root from the year and the zero-padded month, day,
    /// hour and minute. The resolution is one minute, so two calls in the same minute give the same
    /// path. The cleanup parses the directory name back with ParseExact, so these pieces and that
    /// format must stay in step.
    /// </summary>
    private string _xxxxxxx__xxx__xxxx___x_(DateTime _xx__x__x_xx_xx_x_xx_xx)
    {
        return Path.Combine(_xx_x____xx__xx___x____x,
            $"{_xx__x__x_xx_xx_x_xx_xx.Year}" + __xxx_xxx_x_xx_xxx_x_x__("c", "~Âs\u0099©Û\u0004") +
            $"{_xx__x__x_xx_xx_x_xx_xx.Month:D2}" + __xxx_xxx_x_xx_xxx_x_x__("t", "ñã\u009AèúÛìR¡øÆ") +
            $"{_xx__x__x_xx_xx_x_xx_xx.Day:D2}" + __xxx_xxx_x_xx_xxx_x_x__("/", "") +
            $"{_xx__x__x_xx_xx_x_xx_xx.Hour:D2}" + __xxx_xxx_x_xx_xxx_x_x__("ì", "²\u00176ÁÑ\u0001") +
            $"{_xx__x__x_xx_xx_x_xx_xx.Minute:D2}");
    }

    /// <summary>
    ///     存储索引文档
    /// </summary>
    private async Task _x_____x__x___x_xxxxxxx_()
    {
        //是否延迟执行
        if (_x_xxx__xx_xx_x_x_x_xxx_.__x_x__xx_x_x_____x_____)
        {
            //延迟30分钟
            await Task.Delay(TimeSpan.FromHours(.5));

            //进入循环
            while (true)
            {
                // In delayed mode the first backup waits half an hour and the loop never ends, so
                // the age check below is never reached in this mode.
                await __xxxx__x___x__xxxx___x();

                //延迟指定小时
                await Task.Delay(TimeSpan.FromHours(__xx__xx_x_xx________x_));
            }
        }

        //延迟1分钟
        await Task.Delay(TimeSpan.FromMinutes(1));

        //备份目录如果不存在.则新建一个
        Directory.CreateDirectory(_xx_x____xx__xx___x____x);

        //如果没有备份或最新的备份已超过指定小时.创建新的备份
        List<DirectoryInfo> backups =
            new DirectoryInfo(_xx_x____xx__xx___x____x).GetDirectories().OrderByDescending(dir =>
                dir.CreationTimeUtc).ToList();

        // Backups are ordered newest first by creation time, so First is the latest one. An empty
        // root, or a newest backup at least the configured number of hours old, triggers a backup;
        // with a 6-hour setting, a backup made 5.9 hours ago skips this run.
        if (backups.Count == 0 ||
            (DateTime.UtcNow - backups.First().CreationTimeUtc).TotalHours >= __xx__xx_x_xx________x_)
        {
            // In this mode the method backs up at most once and schedules no further backups.
            await __xxxx__x___x__xxxx___x();
        }
    }

    private async Task __xxxx__x___x__xxxx___x()
    {
        // The name uses UTC, matching the UTC creation times compared above.
        string backupPath = _xxxxxxx__xxx__xxxx___x_(DateTime.UtcNow);

        //备份目录如果不存在
        if (!Directory.Exists(backupPath) ||
            File.Exists(Path.Combine(backupPath, ____xx_xxx_x_x_x___xxx_)))
        {
            // A missing directory, or one that still holds the marker file, is written again; an
            // existing directory without the marker is left untouched.
            await _xx__x____xx_x__x___(backupPath, false);
        }

        // Retention runs after every attempt, even when the write was skipped.
        _xx_x__x_x_______xxxxx_x();
    }

    #endregion

    #region 收尾工作

    /// <summary>
    /// Turns a backup directory name back into its timestamp with an exact, culture-invariant
    /// format. A name that does not match is written to the console and the FormatException is
    /// rethrown, which the cleanup catches so that it can skip that directory.
    /// </summary>
    private DateTime __xx__xx_x_x_xxxx_x_xx__(string _xxx_xx_____xxxx__xx__xx)
    {
        try
        {
            return DateTime.ParseExact(_xxx_xx_____xxxx__xx__xx, __xxx_xxx_x_xx_xxx_x_x__("", "Â\u001Ed¸è¿À\u008B"), CultureInfo.InvariantCulture);
        }
        catch (FormatException ex)
        {
            Console.WriteLine(__xxx_xxx_x_xx_xxx_x_x__("", "ì\u0006Ê\u009E}Ú4*") + _xxx_xx_____xxxx__xx__xx + __xxx_xxx_x_xx_xxx_x_x__("QG¤", "¸I¾µo\u0089") + ex.Message);
            throw;
        }
    }

    /// <summary>
    /// Keeps a bounded set of backups and deletes the rest. Directories are walked by full path in
    /// descending order; with zero-padded timestamp names under one root and four-digit years, that
    /// is newest first. Each directory is kept by the first rule it meets: one of the seven newest,
    /// the first day-1 backup seen for a month within the month limit, or the first 1 January
    /// backup seen for a year, up to five years. Anything else is deleted.
    /// </summary>
    private void _xx_x__x_x_______xxxxx_x()
    {
        // Counts the newest backups kept so far; it stops growing at 7.
        int recentCount = 0;
        // Month keys that already hold their monthly backup; because the walk runs newest first,
        // each month keeps its latest day-1 backup.
        HashSet<string> keptMonths =
            new HashSet<string>();
        HashSet<int> keptYears = new HashSet<int>();

        //规范备份.保留最近的7份.保留最多24个月每月1日的一份.保留最多5年每年1月1日的一份.超过这些范围的删除
        List<DirectoryInfo> backups =
            new DirectoryInfo(_xx_x____xx__xx___x____x).GetDirectories().OrderByDescending(dir =>
                dir.FullName).ToList();

        foreach (DirectoryInfo backup in backups)
        {
            DateTime backupTime;

            try
            {
                // Catching the rethrown parse error keeps a directory with a foreign name out of
                // both deletion and the quotas.
                backupTime = __xx__xx_x_x_xxxx_x_xx__(backup.Name);
            }
            catch
            {
                _x_xx_x__xxxx______x_x_.___x__xx___xxxxxxx_x____(
                    _xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(__xxx_xxx_x_xx_xxx_x_x__("¤\u0082Ó\u008Fllhg{FXV^a. :9\u0001\u0019R\u000Eáô®óóÖÄÕ\u0098Þ²í", "") + backup.FullName), 2236);
                continue;
            }

            // A directory holding the marker file is neither counted nor deleted.
            if (File.Exists(Path.Combine(backup.FullName, ____xx_xxx_x_x_x___xxx_)))
            {
                _x_xx_x__xxxx______x_x_.___x__xx___xxxxxxx_x____(
                    _xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(__xxx_xxx_x_xx_xxx_x_x__("Éá¶ôÊÈÝÔ°««¡¹Ã\u0088\u0090\u009Bkr~5kBY\u0011^P3#0{\u0003\u001DP", "") + backup.FullName), 2243);
                continue;
            }

            // The key joins year and month, so the same month in different years stays distinct.
            string monthKey = $"{backupTime.Year}" + __xxx_xxx_x_xx_xxx_x_x__("±", "") +
                              $"{backupTime.Month:D2}";
            int year = backupTime.Year;

            //最近的7份保留
            if (recentCount < 7)
            {
                // The seven newest valid backups are kept whatever their date, and they do not
                // fill the month or year sets.
                recentCount++;
            }
            //保留每月1日的一份
            else if (keptMonths.Count < _xx___xx_x_____xxxxx____ &&
                     !keptMonths.Contains(monthKey) && backupTime.Day == 1)
            {
                // Worked case: with seven already kept, 2024-03-01 10:00 is the first March backup
                // met and is kept; a later-listed 2024-03-01 09:00 finds the key taken and, not
                // being 1 January, is deleted.
                keptMonths.Add(monthKey);
            }
            //保留每年1月1日的一份
            else if (keptYears.Count < 5 &&
                     !keptYears.Contains(year) &&
                     backupTime.Month == 1 && backupTime.Day == 1)
            {
                // A 1 January backup reaches this rule only when the month rule did not take it,
                // for instance because its month key was already held or the month limit was full.
                keptYears.Add(year);
            }

            else
            {
                try
                {
                    // Delete(true) removes the directory together with all its contents.
                    backup.Delete(true);
                    _x_xx_x__xxxx______x_x_._xx_x_x_xxxx_x_x__x__xxx(
                        _xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(__xxx_xxx_x_xx_xxx_x_x__("", "îu@ yºMöC") + backup.FullName),
                        2276);
                }
                catch (Exception ex)
                {
                    // A failed delete is logged, and the loop goes on with the next directory.
                    _x_xx_x__xxxx______x_x_.___x__xx___xxxxxxx_x____(
                        _xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(__xxx_xxx_x_xx_xxx_x_x__("ZT_[Ib-5;;\u0011\u0005\u001D\u001D¡ìæäøÇßÝË¹ç", "t<½°\u000Fu\u00ADþ") + backup.FullName + __xxx_xxx_x_xx_xxx_x_x__("¨¹", ">\u001EðEî0Ë5r\u009B\u0004]ñ") + ex.Message), 2278);
                }
            }
        }
    }

    /// <summary>
    /// Logs a report of the ids in the pending collection. When it is empty, a message is logged
    /// only if the option flag is set. Otherwise the message lists at most ten ids, each with its
    /// update time from the map.
    /// </summary>
    private void ___xxx__x_xx_____x_xxxx_()
    {
        if (__x__xxxx____x_x_x_xx_x_.Count == 0)
        {
            if (_x_xxx__xx_xx_x_x_x_xxx_.__x_x__xx_x_x_____x_____)
            {
                _x_xx_x__xxxx______x_x_._x_____xx______xx_x__x_x(
                    _xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(__xxx_xxx_x_xx_xxx_x_x__("wBTJZf,&>B\u0007\u001FW\rñùðñ\u0081ÊÝ×Ôª¸", "")), 2287);
            }

            return;
        }

        StringBuilder message = new StringBuilder();
        // The header carries the full count even when only ten ids are listed.
        message.Append(__xxx_xxx_x_xx_xxx_x_x__("", "Ë\u0084\u0018òMÃ") + $"{__x__xxxx____x_x_x_xx_x_.Count}" +
                       __xxx_xxx_x_xx_xxx_x_x__("þäÅÏÐÙ!*34=\u0006\u000F\u0010\u0019bklu~Ga", "íW\u0018zK\u0098Yv»Û)¿"));
        int count = 0;
        foreach (Guid id in __x__xxxx____x_x_x_xx_x_)
        {
            DateTime updateTime;
            // When the id has no entry, TryGetValue leaves updateTime at default(DateTime), which
            // is DateTime.MinValue, so that value is printed instead of the call failing.
            _xx__x___xx_xxxxx__xx.TryGetValue(id, out updateTime);
            message.Append(__xxx_xxx_x_xx_xxx_x_x__("ºrfg{UG\u0010\u0011", "Çu1\u008A\u0081Y") + $"{id}" +
                           __xxx_xxx_x_xx_xxx_x_x__("\u009B¾é\u009D¸\u00AD\u0091Ì\u0081\u009Fal~c>P\\W[5-uv", "") + $"{updateTime}" + __xxx_xxx_x_xx_xxx_x_x__("ê", "`¬\u000BÈ+yyé\u0001"));
            count++;

            // After the tenth id, a note with the count is appended and the loop stops; with
            // exactly ten ids, the note is still added.
            if (count == 10)
            {
                message.Append(__xxx_xxx_x_xx_xxx_x_x__("", "") + $"{count}" + __xxx_xxx_x_xx_xxx_x_x__("Ò\u000E", "Îç«\u009AçS¦Ç\u0005Ð"));
                break;
            }
        }

        // The closing text is appended whether or not the list was cut short.
        message.Append(__xxx_xxx_x_xx_xxx_x_x__("Ç?4-*#\u0018\u0011\u000E\u0007|urk`YVOD½º³¨¡©", "\u008E\u0087xln%'\u000B"));
        _x_xx_x__xxxx______x_x_._x_____xx______xx_x__x_x(
            _xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(message.ToString()), 2309);
    }

    #endregion

    /// <summary>
    ///     结束操作
    /// </summary>
    public async Task _xxxxxxx_x_x__xxxx___x_(Guid _x____x___x__xx_xxxxx_xx)
    {
        //设置中断
        if (_x____x_x__xxx_xxxx_xx__.TryGetValue(_x____x___x__xx_xxxxx_xx, out CancellationTokenSource cancellation))
        {
            // Cancelling signals all work holding this source's token; the map and id then go to
            // the same helper that is used on the two maps below.
            cancellation.Cancel();
            __x___xx__x__xxxx_xx_x._x_x___x_x__x_xxxx_xxx_x(_x____x_x__xxx_xxxx_xx__, _x____x___x__xx_xxxxx_xx);
        }

        //清除当前类数据
        __xxxxx_x____x__x_xx__x_.___x_x______x____x__(_x____x___x__xx_xxxxx_xx);
        // This and the following lines run whether or not a cancellation source existed for the
        // id.
        __x___xx__x__xxxx_xx_x._x_x___x_x__x_xxxx_xxx_x(_xx__x___xx_xxxxx__xx, _x____x___x__xx_xxxxx_xx);
        __x___xx__x__xxxx_xx_x._x_x___x_x__x_xxxx_xxx_x(__x_xx_x__x__xx_x_xxxx_, _x____x___x__xx_xxxxx_xx);
    }

    #region 私有方法.用于封装复杂细节的方法

    /// <summary>
    ///     根据记录状态筛选文档集合.
    ///     先排除ID已在记录中出现的文档并去重.
    ///     然后保留状态可解析的文档.父ID已被标记的指定状态文档除外.
    /// </summary>
    /// <param name="_x_x_xx_x____x_xxx____">记录集合</param>
    /// <param name="_x___xxxx_x__xx_xxx_xx_">待筛选的文档集合</param>
    /// <returns>筛选后的文档</returns>
    private static List<Document> _xxx_x____xx__x_xx_xx(IReadOnlyCollection<___x___xxxx_______xx_x> _x_x_xx_x____x_xxx____,
        List<Document> _x___xxxx_x__xx_xxx_xx_)
    {
        // Documents are added to the result only in the final pass.
        var result = new List<Document>();

        //记录对应的ID
        var knownIds = _x_x_xx_x____x_xxx____
            .Select(record => record.___x__x__xxxx_x__xxxxxx_ ==
                              __x__xx__x_xxxxxx_xx__x.__xxx___xxxxxxxx_x__x_xx._xx_x_____xx__x___x___x_x__x
                ? record._xxxx_______xxx__x_x__x_
                : record._____x_xxxxxxx__xxxx_xx).ToList();

        // A document whose own id appears among the record ids is dropped; each record gives one
        // of two id fields, chosen by its status. Guid.Parse throws when a document's id field is
        // absent or malformed, so every input document must carry a valid id.
        var candidates = _x___xxxx_x__xx_xxx_xx_
            .Where(document => !knownIds.Contains(Guid.Parse(document.Get(_xxxx_x_xx_xx_xx_x))))
            .ToList();

        //去重后的文档集合
        var uniqueDocuments = new List<Document>();

        // knownIds also serves as the seen-set: candidates already exclude every record id, so
        // this check only catches repeats within the input, and the first document for each id
        // wins.
        foreach (Document document in candidates)
        {
            var id = Guid.Parse(document.Get(_xxxx_x_xx_xx_xx_x));

            if (knownIds.Contains(id)) continue;

            uniqueDocuments.Add(document);
            knownIds.Add(id);
        }

        //状态满足条件的ID
        var flaggedIds = _x_x_xx_x____x_xxx____
            .Where(record => record.___x__x__xxxx_x__xxxxxx_ is
                __x__xx__x_xxxxxx_xx__x.__xxx___xxxxxxxx_x__x_xx._x_x___xx___x_xx__x___xx_ or
                __x__xx__x_xxxxxx_xx__x.__xxx___xxxxxxxx_x__x_xx._xxxxxx__x________xx_x)
            .Select(record => record._____x_xxxxxxx__xxxx_xx)
            .ToList();

        // The flagged set starts with ids from records in either of two statuses and grows with
        // input documents in those statuses, so a flag can come from either side.
        foreach (Document document in uniqueDocuments)
        {
            // Enum.TryParse accepts member names and numeric strings; a missing or unknown status
            // simply adds no flag.
            if (Enum.TryParse(document.Get(__xxxx_x__xx_x_x___xxx__),
                    out __x__xx__x_xxxxxx_xx__x.__xxx___xxxxxxxx_x__x_xx status) &&
                status is __x__xx__x_xxxxxx_xx__x.__xxx___xxxxxxxx_x__x_xx._x_x___xx___x_xx__x___xx_ or
                    __x__xx__x_xxxxxx_xx__x.__xxx___xxxxxxxx_x__x_xx._xxxxxx__x________xx_x)
            {
                flaggedIds.Add(Guid.Parse(document.Get(_xxxx_x_xx_xx_xx_x)));
            }
        }

        // Final pass: documents whose status does not parse are dropped. For example, a document
        // in the first status whose parent id belongs to a document in one of the two flag
        // statuses is removed, while that parent document stays.
        foreach (Document document in uniqueDocuments)
        {
            if (!Enum.TryParse(document.Get(__xxxx_x__xx_x_x___xxx__),
                    out __x__xx__x_xxxxxx_xx__x.__xxx___xxxxxxxx_x__x_xx status))
            {
                continue;
            }

            // Because || short-circuits, the parent field is parsed only for documents in that
            // first status, so other documents need no valid parent id.
            if (status != __x__xx__x_xxxxxx_xx__x.__xxx___xxxxxxxx_x__x_xx._xx_x_____xx__x___x___x_x__x ||
                !flaggedIds.Contains(Guid.Parse(document.Get(_xx__xx_________xxxx__xx))))
            {
                result.Add(document);
            }
        }

        // Surviving documents keep their input order.
        return result;
    }

    #endregion
}
