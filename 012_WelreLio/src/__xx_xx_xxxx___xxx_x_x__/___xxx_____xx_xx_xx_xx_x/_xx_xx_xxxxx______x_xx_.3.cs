namespace WelreLio.Search.Indexing;

using Lucene.Net.Documents;
using Lucene.Net.Search;
using System.Diagnostics;
using WelreLio.___xxxx____x___x___xx_x_;
using WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x;
using WelreLio._xxxxxx__x_xxxxx__xxx__;
using WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_;
using ______x___x_x__x__x__x = WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.___xx__xxx____x_x_x_xx_.______x___x_x__x__x__x;

public partial class LuceneSearcher : ISearcher, IDisposable {

    #region 具体方法

    __xx____xxx_x_xx_x ___x_______x_x_x_xx_xxx(string keyword, int pageSize, Guid brainId
        , List<Guid> excludedIds
        , List<Guid> includedIds
        , bool alternate
        , Action<List<_x__x__xx_____xx_xxx____>> onResults
        , CancellationTokenSource? cancellation
        , _x___xx___xx__________x searchMode = default
        , bool? filterFlag = default
    ) {

        var results = new List<_x__x__xx_____xx_xxx____>();
        var logs = new List<string>();

        // 规定拿取范围
        int fetchCount = pageSize + pageSize / 2;

        if (_xx_xxxxxxx_xx___xxx) {
            return new(results, logs);
        }

        bool matchOnly = (int)searchMode is 1 or 2;

        var totalWatch = Stopwatch.StartNew();

        string startMessage = _____x_x_xxxxxx_____xx("eI%9&0\u000E\0N", "×aË1ØK\u0003\u009E³")
            + (alternate ? _____x_x_xxxxxx_____xx("", "11V¨}ya×") : _____x_x_xxxxxx_____xx("µvaue", ""))
            + _____x_x_xxxxxx_____xx("", "7\u0012I\u0094ÛUU")
            + keyword
            + _____x_x_xxxxxx_____xx("Ð×", "¢\u001A¿v");
        _xx_xxxxxx_x_x__x__x_xxx.___x_x_x___xx_x_xxx___x_(_x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(startMessage), 1854);
        logs.Add(startMessage);
        logs.Add(_____x_x_xxxxxx_____xx("u", "")
            + (alternate ? _____x_x_xxxxxx_____xx("", "ì\u0008°1lü") : _____x_x_xxxxxx_____xx("1ñäöè", ""))
            + _____x_x_xxxxxx_____xx("", "CxX9\u00A0È\u008B_a")
            + keyword
            + _____x_x_xxxxxx_____xx("\u0018{", "\u0088xCõ\u0081¾XHPJ1éò("));

        ScoreDoc? cursor1 = null;
        ScoreDoc? cursor2 = null;
        ScoreDoc? cursor3 = null;
        ScoreDoc? cursor4 = null;
        ScoreDoc? cursor5 = null;
        ScoreDoc? cursor6 = null;
        ScoreDoc? cursor7 = null;
        ScoreDoc? cursor8 = null;

        var hitCounts = new Dictionary<Guid, int>();

        List<Document> documents = ________x_x__x___x__x_(keyword, fetchCount, null, excludedIds, includedIds
            , ref cursor1, ref cursor2, ref cursor3, ref cursor4, ref cursor5, ref cursor6, ref cursor7, ref cursor8
            , logs, searchMode, alternate, cancellation
            , docs => {
                docs = _x__xx____x_x_x___xx_xx_(results, docs);
                string fetchedMessage = (alternate ? _____x_x_xxxxxx_____xx("±½\u00ADº´\u0087", "\tå\u0094>\u0015âÊ") : _____x_x_xxxxxx_____xx("uU@JD", "Î\u0001\u00164¼w½1"))
                    + _____x_x_xxxxxx_____xx("è\u00AD¤¼\u008D\u0085\u0081Ùrmnd~L\u000BTV5)*u8\u000C\t\u0002X\u0016è\u00AD", "")
                    + totalWatch.ElapsedMilliseconds
                    + _____x_x_xxxxxx_____xx("\u008AÜË\u009F±¤\u00A0³Â", "j\u001EÖK\u0006p{¿Ò")
                    + docs.Count
                    + _____x_x_xxxxxx_____xx("\u0002[UDK)8 t", "");
                logs.Add(fetchedMessage);

                var converted = _xxx___x_xx___xx_x_x____(keyword, docs, pageSize - results.Count, brainId, ref hitCounts, cancellation, onResults, matchOnly, filterFlag);

                string convertedMessage = _____x_x_xxxxxx_____xx("", "JAgU\u0004AÐ\u0092Z")
                    + (alternate ? _____x_x_xxxxxx_____xx("BL\"+'6", "") : _____x_x_xxxxxx_____xx("\u0002\0\u0013çû", "\u0093Øþ\u0002ò×"))
                    + _____x_x_xxxxxx_____xx("", "")
                    + totalWatch.ElapsedMilliseconds
                    + _____x_x_xxxxxx_____xx("\u0003GB\u0018H/9<{", "\u0010\u0015Ý 7è¹üê¹û\u0090D")
                    + converted.Count
                    + _____x_x_xxxxxx_____xx("", "'$ôx÷$-#xjÞP");
                logs.Add(convertedMessage);

                results.AddRange(converted);
            });

        if (documents.Count == 0) {
            return new(results, logs);
        }

        var loopWatch = Stopwatch.StartNew();
        // 拿取分页数据
        while (documents.Count >= fetchCount
            && results.Count < pageSize
            && loopWatch.ElapsedMilliseconds < 10_000) {

            // 手动取消退出
            if (cancellation is not null && cancellation.IsCancellationRequested) break;

            var saturatedIds = hitCounts.Keys.Where(id => hitCounts[id] >= __x___xxx____xx_x__xxxx_.____x__x_______xx_xx_x).ToList();
            excludedIds?.AddRange(saturatedIds);
            includedIds?.RemoveAll(id => saturatedIds.Contains(id));

            // 继续拿取
            documents = ________x_x__x___x__x_(keyword, fetchCount, null, excludedIds, includedIds
                , ref cursor1, ref cursor2, ref cursor3, ref cursor4, ref cursor5, ref cursor6, ref cursor7, ref cursor8
                , logs, searchMode, alternate, cancellation
                , docs => {
                    docs = _x__xx____x_x_x___xx_xx_(results, docs);
                    string fetchedMessage = (alternate ? _____x_x_xxxxxx_____xx("¶¸¶·\u008B\u008A", "xî\u008BÓ¨î\u0084") : _____x_x_xxxxxx_____xx("-=82,", "G8,\u0096V>¸\u007F"))
                        + _____x_x_xxxxxx_____xx("x=\u0014\u000C\u001D\u0015ñ©ãòÿ×ÏÛ\u009A§§º¸¹Ä\u0086\u009D\u008Bd(ky~W\u000B[W`", "}²1öÞ\u001C{EJÛ\u0086B¶sR")
                        + totalWatch.ElapsedMilliseconds
                        + _____x_x_xxxxxx_____xx("\u0012T3g9<(\u000BJ", "Ìú\u0008bè¸¿")
                        + docs.Count
                        + _____x_x_xxxxxx_____xx("c84+*\n\u0019\u0007U", "£ÛuN¶±Ò");
                    logs.Add(fetchedMessage);

                    var converted = _xxx___x_xx___xx_x_x____(keyword, docs, pageSize - results.Count, brainId, ref hitCounts, cancellation, onResults, matchOnly, filterFlag);

                    string convertedMessage = _____x_x_xxxxxx_____xx("", "yÅ\u0093\u0015Ë¬P")
                        + (alternate ? _____x_x_xxxxxx_____xx("", "XóÇÑßå\u000EvS") : _____x_x_xxxxxx_____xx("", "R\u00AD\u000BVvÂ}¥W¼a"))
                        + _____x_x_xxxxxx_____xx("", "xr\u009D+Zk\u00A0\u009BXF")
                        + totalWatch.ElapsedMilliseconds
                        + _____x_x_xxxxxx_____xx("\n\\K\u001F1$ 3B", "")
                        + converted.Count
                        + _____x_x_xxxxxx_____xx("¸íÃÞÁ×¶ºþ", "");
                    logs.Add(convertedMessage);

                    results.AddRange(converted);
                });
        }

        return new(results, logs);
    }

    List<_x__x__xx_____xx_xxx____> _xxx___x_xx___xx_x_x____(string sortOrder, List<Document> documents, int maxCount, Guid brainId
         , ref Dictionary<Guid, int> hitCounts
         , CancellationTokenSource? cancellation
         , Action<List<_x__x__xx_____xx_xxx____>> onResults
        , bool matchOnly = false
        , bool? filterFlag = default
    ) {
        List<__xxx_x_xx___xxx__xx____> pending = [];

        List<_x__x__xx_____xx_xxx____> results = [];

        string message = _____x_x_xxxxxx_____xx("~@Z0=53~\u0002\t\u0007\u000Eèæè¶øÜß×Ë®¦¢õ¾\u0091\u008B\u0098\u0096s'}p}QIY\u0018M#>!7\u0016\u001AP\u0011\u000Cêá³þÎËÚÛØª¿¡ù\u0097\u008E\u009A\u009DÜ", "MnU\u001CÄ?\\Yhâ?")
            + documents.Count
            + _____x_x_xxxxxx_____xx("\u008EÇÙ°¿½¬¬È", "\u0001Ù_t\u0007?PYö8Ê\u0088a");
        _xx_xxxxxx_x_x__x__x_xxx.___x_x_x___xx_x_xxx___x_(_x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(message), 1936);

        var taken = 0;

        for (int index = 0; index < documents.Count; index++) {
            if (taken == maxCount) break;
            if (cancellation is not null && cancellation.IsCancellationRequested) break;

            var document = documents[index];

            _ = Enum.TryParse(document.Get(_xx__x_x_x_xxxx_xxx), out __xx_xxxx_x_x___xx__xxxx kind);
            if (matchOnly && kind != (__xx_xxxx_x_x___xx__xxxx)2) {
                continue;
            }

            var item = new __xxx_x_xx___xxx__xx____();

            item._x___xx__xx__xxx_xxx___x = new Guid(document.Get(___xxx_x_x__xx_xxxxx));
            item.__xx__x____xx_____xxx_ = kind;

            _ = Enum.TryParse(document.Get(_xxxx_xx__xx_xx_x_x__x__), out ______x___x_x__x__x__x level);
            item.__x_x_xx_xxxx_x_xxxx_x = level;

            if (kind == (__xx_xxxx_x_x___xx__xxxx)4) {
                item.__xxxx____x_x_xx_x__xx_ = new Guid(document.Get(_xx_x_____xxx__xxxx__xx));
                item._xx_x____x_x__xx_x__x___ = new Guid(document.Get(___x___xxx______x_xxx__));
            }
            else if (kind == (__xx_xxxx_x_x___xx__xxxx)3) {
                item.__xxxx____x_x_xx_x__xx_ = new Guid(document.Get(___x___xxx______x_xxx__));
            }
            else {
                item.__xxxx____x_x_xx_x__xx_ = new Guid(document.Get(___x___xxx______x_xxx__));
            }
            pending.Add(item);

            taken++;

            if (pending.Count >= ___x_xxxxx__xxxxxxx___xx) {
                List<_x__x__xx_____xx_xxx____> batch = __x___xxx__x___x__xxxx._xx_x_xxxx__x_x_xxxx_xxx(brainId, pending
                    , ref hitCounts
                    , maxCount
                    , cancellation
                    , filterFlag
                    ).Select(x => _x__x__xx_____xx_xxx____.______x___xxx______x__x(x)).ToList();

                batch.Sort(new _xxx_xxx__x___x_xx_xxxx(sortOrder));

                // 发布结果
                onResults?.Invoke(batch);
                results.AddRange(batch);
                pending.Clear();
            }
        }

        var rest = __x___xxx__x___x__xxxx._xx_x_xxxx__x_x_xxxx_xxx(brainId, pending
            , ref hitCounts
            , maxCount
            , cancellation
            , filterFlag
            ).Select(x => _x__x__xx_____xx_xxx____.______x___xxx______x__x(x)).ToList();

        rest.Sort(new _xxx_xxx__x___x_xx_xxxx(sortOrder));

        // 发布结果
        if (rest.Count > 0) {

            onResults?.Invoke(rest);
            results.AddRange(rest);
        }

        return results;
    }

    public async Task<__xx____xxx_x_xx_x> _x__xx__x__xx_xxxx___xx_(string keyword, int pageSize, ___x__x_x____xxxx__x_xxx context, List<Guid> scopeIds, Action<List<_x__x__xx_____xx_xxx____>> onResults, CancellationTokenSource cancellation
        , _x___xx___xx__________x searchMode = default
        , bool? filterFlag = default
    ) {

        List<_x__x__xx_____xx_xxx____> results = [];

        List<string> logs = [];

        var ownResult = _xx_xx___x_xxx__xx__xx_x(keyword, pageSize, context, onResults, cancellation, searchMode, filterFlag).Result;

        results = ownResult.___xxxxxxx__xxx_xxx_x_x;
        logs = ownResult._xx_xxxx_x____x__x_x__x;

        if (ownResult.___xxxxxxx__xxx_xxx_x_x.Count > 0) {
            onResults?.Invoke(ownResult.___xxxxxxx__xxx_xxx_x_x);
        }

        if (!_xx_xxxxxxx_xx___xxx) {

            if (!_xxx______xxx_____x__xx_ && scopeIds is not null) {

                var publicResult = __xxx__x_x_x__x_x__x(keyword, pageSize, context._x___xx__xx__x_xx__xx._xxxxxx__x__x_xxxxx
                    , scopeIds
                    , onResults, cancellation, searchMode, filterFlag).Result;

                results.AddRange(publicResult.___xxxxxxx__xxx_xxx_x_x);
                logs.AddRange(publicResult._xx_xxxx_x____x__x_x__x);

                if (publicResult.___xxxxxxx__xxx_xxx_x_x.Count > 0) {
                    onResults?.Invoke(publicResult.___xxxxxxx__xxx_xxx_x_x);
                }
            }

            // 添加思想库结果
            if (!____x__xxx_xxxx_xx_x_xx_) {

                List<Guid> libraryIds = new();
                if (scopeIds is not null)
                    libraryIds.AddRange(scopeIds);
                // 加入思想库搜索
                libraryIds.Add(context._x_x___xx_xx_xx_xxxx__);

                var libraryResult = __x_xx__x__xxx_xx(keyword, pageSize, context._x___xx__xx__x_xx__xx._xxxxxx__x__x_xxxxx
                    , libraryIds
                    , onResults, cancellation, searchMode, filterFlag).Result;

                results.AddRange(libraryResult.___xxxxxxx__xxx_xxx_x_x);
                logs.AddRange(libraryResult._xx_xxxx_x____x__x_x__x);

                if (libraryResult.___xxxxxxx__xxx_xxx_x_x.Count > 0) {
                    onResults?.Invoke(libraryResult.___xxxxxxx__xxx_xxx_x_x);
                }
            }
        }

        return new(results, logs);
    }

    #endregion 具体方法

}
