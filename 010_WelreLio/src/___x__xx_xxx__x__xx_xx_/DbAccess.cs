/*
 * Serves thought and node data by passing each request to the static _xxxx__x________xx___ gateway
 * along with one of two fixed store arguments, and turning the gateway's results into lists,
 * arrays or messages. GetRecentThoughts and GetCachedThoughts both go through LoadThoughts, which
 * takes what __xxx_x_xx_x___x__xxx__x already holds and asks the gateway only for the rest. The
 * link, attach, unlink and remove methods come in single and batch forms: the single forms wrap
 * one id in a list, so both forms reach the same gateway call. EnsureCacheLoaded does a timed,
 * logged load under a lock, and GetCache calls it before reading.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using WelreLio._x_x___xxx_xx___xxx__x_;
using WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x;
using WelreLio._x_x___xxx_xx___xxx__x_.__xxx_x_xx_x___x__xxx;
using WelreLio.___x__xx_xxx__x__xx_xx_._x__xxx___x_x_xx__xx_x__x;
using WelreLio.___x__xx_xxx__x__xx_xx_.___x__x_xxx__xxxx__x_;

namespace WelreLio.___x__xx_xxx__x__xx_xx_
{
    public abstract partial class DbAccess
    {
        /// <summary>
        /// Every string literal in this class is passed here together with its key, so the text
        /// comes from EncodedStringTable.Decode at run time.
        /// </summary>
        private static string _xxx___xx_xxxx__xxxx___(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);

        /// <summary>
        /// Returns one of three outcomes: success built from the new value, or one of two failure
        /// results, each carrying a single message.
        /// </summary>
        public __x_x_x_xx_x__x___xx AddEntry(Guid thoughtId, ___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x._xxx_x___x_x__xxxx_xx_ kind, string name, string location) {
            var result = _xxxx__x________xx___.___xx_x___x__x__x_xxxx__(
                                ____x____x_xx_xx_x_xxx__,
                                kind,
                                thoughtId,
                                name,
                                location,
                                ___x___xxx_x_x__x_____x_.__xxx_x__x_____x_x_xx_xx.GetFirstMessage,
                                false,
                                false,
                                default(___x___xxx_x_x__x_____x_.__xxx_x__xx_x__x__xx_x__._xxx_xxxxxx_x_x__x___));
            // Both conditions are needed: a result that passes the check but has a null
            // __xxxxx____xxx_xxx__x___ falls through to the failure branches below.
            if (result._xxx__x_xxxx__xxxxxx_xx() && result.Data.__xxxxx____xxx_xxx__x___ != null) {
                return __x_x_x_xx_x__x___xx.__x_xx__xx___xx_x__x____(result.Data.__xxxxx____xxx_xxx__x___);
            }

            // Data can be null here, so it is tested before its flag is read; null Data, or a
            // false flag, leads to the second message.
            if (result.Data != null && result.Data._x_x_xx_xxxxxxx_x____x_x) {
                return __xx_x_xxx_xx__x__xxxx<__x_x_x_xx_x__x___xx>.__xx_x____xx___xx_x__xx_(new[] {
                    _xxx___xx_xxxx__xxxx___("ÇùàúÁÁÝÒÐ±ì²¶\u0093\u008D\u008E\u0092\u0084%iksR\\\\", "v\\|7K") });
            }

            return __xx_x_xxx_xx__x__xxxx<__x_x_x_xx_x__x___xx>.__xx_x____xx___xx_x__xx_(new[] {
                _xxx___xx_xxxx__xxxx___("\u0089·´\u0088\u008E\u0096Ùug/uoAJF\\`&n;9\u0014J\u0010\u000C\u000BçîüöÇÇÄ",
                    "9\u0097\u0010î°´ò¦\u0093e3Ôü") });
        }

        /// <summary>
        /// Reads the id list first, then loads the thoughts and returns them in that list's order.
        /// </summary>
        public List<___x___xxx_x_x__x_____x_.___xxx_x_____xxxxx_xxx_> GetRecentThoughts() {
            var thtIds = _x____xx_xxxxx___x__x_.__xxx_xxxx_xx__xxx_x__xx();

            var linkResult = LoadThoughts(thtIds, _x_x__xxx_xx_xxxxx_x___);

            if (linkResult._xxx__x_xxxx__xxxxxx_xx()) {
                // Restores the id order, since LoadThoughts may return them in store order, e.g.
                // ids [B, A, C] and loaded [A, C, B] give IndexOf keys 1, 2, 0, so the result is
                // [B, A, C]; IndexOf is a linear search for every element.
                var linkThoughts = System.Linq.Enumerable.ToList(linkResult.Thoughts.OrderBy(l => thtIds.IndexOf(l.Id)));

                // The reordered list is passed to __x__x__x_x_x_x_xx_ before it is returned, so
                // that call sees the final order.
                __x__x__x_x_x_x_xx_(linkThoughts);

                return linkThoughts;
            }

            // A failed load yields an empty list, never null.
            return new();
        }

        /// <summary>
        /// Same flow as GetRecentThoughts, but the ids come from the _xx_xx_xxx__x___x_____x list
        /// on __xxx_x_xx_x___x__xxx__x.
        /// </summary>
        public List<___x___xxx_x_x__x_____x_.___xxx_x_____xxxxx_xxx_> GetCachedThoughts() {
            var queryResult = LoadThoughts(__xxx_x_xx_x___x__xxx__x._xx_xx_xxx__x___x_____x, _x_x__xxx_xx_xxxxx_x___);

            if (queryResult._xxx__x_xxxx__xxxxxx_xx()) {
                var thoughts = System.Linq.Enumerable.ToList(queryResult.Thoughts.OrderBy(l => __xxx_x_xx_x___x__xxx__x._xx_xx_xxx__x___x_____x.IndexOf(l.Id)));

                __x__x__x_x_x_x_xx_(thoughts);

                return thoughts;
            }

            return new();
        }

        public _x__xx_xx__x__x_xx_x_xx_ LoadThoughts(IEnumerable<Guid> ids, bool loadFull) {
            // The set drops duplicate ids and from here on holds the ids still to be fetched.
            var thoughtIds = new HashSet<Guid>(ids);
            var thoughts = new List<___x___xxx_x_x__x_____x_.___xxx_x_____xxxxx_xxx_>();

            // Local lookup comes first; only ids it cannot supply are sent to the gateway.
            thoughts.AddRange(__xxx_x_xx_x___x__xxx__x.__x_xxx_xxxx_x__xx___x_x(thoughtIds, loadFull));

            foreach (var thought in thoughts) {
                thoughtIds.Remove(thought.Id);
            }

            // If there are no remaining thoughts, all are accounted for
            if (thoughtIds.Count == 0) {
                // This early return keeps the local order, not the order of ids; the later path
                // follows ids.
                return _x__xx_xx__x__x_xx_x_xx_.__x______x_xxx__xx__xx_x(thoughts);
            }

            var queryResult = _xxxx__x________xx___.___xx___x_x__x_xxxxx____(
                _x_x_xxx_x__xxxx__x____._xx_x____x_xx_xx_x_x____,
                thoughtIds,
                loadFull);

            // On failure the gateway's result is returned as it stands, and thoughts already found
            // locally are dropped.
            if (!queryResult._xxx__x_xxxx__xxxxxx_xx()) {
                return queryResult;
            }

            // Both calls run before the fetched thoughts are passed to __xxx_x_xx_x___x__xxx__x,
            // so that step sees whatever they prepare.
            EnsureCacheLoaded();
            __xxx___x____xxxxx_xx_();

            __xxx_x_xx_x___x__xxx__x._x_xx__x__xxxx_x___xxx__(queryResult.Thoughts);

            thoughts.AddRange(queryResult.Thoughts);

            // Despite its name, this list gets every thought found, local or fetched, in the order
            // of ids.
            var missingLinks = new List<___x___xxx_x_x__x_____x_.___xxx_x_____xxxxx_xxx_>();

            // Walks the original ids, so a repeated id appears twice in the result, e.g. ids [A,
            // B, A] with A held locally: B alone is queried and the result is [A, B, A]; ids found
            // nowhere are skipped. SingleOrDefault throws if two loaded thoughts share an Id.
            foreach (var thtId in ids) {
                var link = System.Linq.Enumerable.SingleOrDefault(thoughts, l => l.Id == thtId);
                if (link != null) {
                    missingLinks.Add(link);
                }
            }

            return _x__xx_xx__x__x_xx_x_xx_.__x______x_xxx__xx__xx_x(missingLinks);
        }

        /// <summary>
        /// Reads the children of Root from the first store with the false flag and keeps only those
        /// of type Topic.
        /// </summary>
        public ___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x[] GetTopics() {
            return System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Where(_x__xxxx_xxx_xx__x_x____(____x____x_xx_xx_x_xxx__, ___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x._xxx_x___x_x__xxxx_xx_.Root, false).Item.ToArray(), l => l.Type == ___x___xxx_x_x__x_____x_._xx__x_x_xx__x_x__xxx___.Topic));
        }

        /// <summary>
        /// Same read as GetTopics, filtered to type Wiki.
        /// </summary>
        public ___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x[] GetWikis() {
            return System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Where(_x__xxxx_xxx_xx__x_x____(____x____x_xx_xx_x_xxx__, ___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x._xxx_x___x_x__xxxx_xx_.Root, false).Item.ToArray(), l => l.Type == ___x___xxx_x_x__x_____x_._xx__x_x_xx__x_x__xxx___.Wiki));
        }

        /// <summary>
        /// Each of the next three methods forwards to the gateway with the second store argument
        /// and no further processing.
        /// </summary>
        public __xxx____xxxx___xxxx__ QueryNode(Guid nodeId) {
            return _xxxx__x________xx___.___xxxxxx____x_____x_x__(_x_x_xxx_x__xxxx__x____._xx_x____x_xx_xx_x_x____, nodeId);
        }

        public _xx___xxx_______x_x_x_xx QueryAll() {
            return _xxxx__x________xx___.__x______x__xxxx_xx_x(_x_x_xxx_x__xxxx__x____._xx_x____x_xx_xx_x_x____);
        }

        public _xx___xxx_______x_x_x_xx QueryByNode(Guid nodeId) {
            return _xxxx__x________xx___._x_xx_xx_xxxxx__xx_x__x(_x_x_xxx_x__xxxx__x____._xx_x____x_xx_xx_x_x____, nodeId);
        }

        /// <summary>
        /// Wraps the single source in a one-element list so the batch gateway call serves both
        /// forms.
        /// </summary>
        public __xxx____xxxx___xxxx__ LinkTo(Guid sourceId, Guid targetId) {
            return _xxxx__x________xx___._xx_xxxxxx_xxx_______xxx(_x_x_xxx_x__xxxx__x____._xx_x____x_xx_xx_x_x____, new List<Guid>() { sourceId }, targetId);
        }
        public __xxx____xxxx___xxxx__ LinkAllTo(List<Guid> sourceIds, Guid targetId) {
            return _xxxx__x________xx___._xx_xxxxxx_xxx_______xxx(_x_x_xxx_x__xxxx__x____._xx_x____x_xx_xx_x_x____, sourceIds, targetId);
        }

        public __xxx____xxxx___xxxx__ LinkTo(Guid sourceId, string target, bool option) {
            // An empty Guid gives an empty list rather than a list holding Guid.Empty, so the
            // gateway never receives the empty id from this overload.
            static List<Guid> ConvertToList(Guid id) {
                List<Guid> ids = new();

                if (id != Guid.Empty) {
                    ids.Add(id);
                }

                return ids;
            }

            return _xxxx__x________xx___._xx_xxxxxx_xxx_______xxx(_x_x_xxx_x__xxxx__x____._xx_x____x_xx_xx_x_x____, ConvertToList(sourceId), target, option);
        }

        public __xxx____xxxx___xxxx__ LinkAllTo(List<Guid> sourceIds, string target, bool option) {
            return _xxxx__x________xx___._xx_xxxxxx_xxx_______xxx(_x_x_xxx_x__xxxx__x____._xx_x____x_xx_xx_x_x____, sourceIds, target, option);
        }

        public _xx___xxx_______x_x_x_xx Unlink(Guid sourceId, Guid targetId) {
            return _xxxx__x________xx___._x__x____x_x_xx_x_x_xx__(_x_x_xxx_x__xxxx__x____._xx_x____x_xx_xx_x_x____, new List<Guid>() { sourceId }, targetId);
        }

        public _xx___xxx_______x_x_x_xx UnlinkAll(List<Guid> sourceIds, Guid targetId) {
            return _xxxx__x________xx___._x__x____x_x_xx_x_x_xx__(_x_x_xxx_x__xxxx__x____._xx_x____x_xx_xx_x_x____, sourceIds, targetId);
        }

        public __xxx____xxxx___xxxx__ AttachAll(List<Guid> nodeIds, Guid targetId) {
            return _xxxx__x________xx___.__x_x_xxx_x___xxxxxxx__(_x_x_xxx_x__xxxx__x____._xx_x____x_xx_xx_x_x____, nodeIds, targetId);
        }

        public __xxx____xxxx___xxxx__ Attach(Guid nodeId, Guid targetId) {
            return _xxxx__x________xx___.__x_x_xxx_x___xxxxxxx__(_x_x_xxx_x__xxxx__x____._xx_x____x_xx_xx_x_x____, new List<Guid>() { nodeId }, targetId);
        }

        public __xxx____xxxx___xxxx__ Attach(Guid nodeId, string target, bool option) {
            // Same empty-Guid rule as the local function in LinkTo, written inline.
            List<Guid> ids = new();

            if (nodeId != Guid.Empty) {
                ids.Add(nodeId);
            }

            return _xxxx__x________xx___.__x_x_xxx_x___xxxxxxx__(_x_x_xxx_x__xxxx__x____._xx_x____x_xx_xx_x_x____, ids, target, option);
        }

        public __xxx____xxxx___xxxx__ AttachAll(List<Guid> nodeIds, string target, bool option) {
            return _xxxx__x________xx___.__x_x_xxx_x___xxxxxxx__(_x_x_xxx_x__xxxx__x____._xx_x____x_xx_xx_x_x____, nodeIds, target, option);
        }

        /// <summary>
        /// Uses the batch removal call with a one-element list.
        /// </summary>
        public _xx___xxx_______x_x_x_xx Remove(Guid nodeId)
        {
            return _xxxx__x________xx___.___xxx_x_xxx_x____xx_xx_(_x_x_xxx_x__xxxx__x____._xx_x____x_xx_xx_x_x____, new List<Guid>() { nodeId });
        }

        public _xx___xxx_______x_x_x_xx RemoveAll(List<Guid> nodeIds)
        {
            return _xxxx__x________xx___.___xxx_x_xxx_x____xx_xx_(_x_x_xxx_x__xxxx__x____._xx_x____x_xx_xx_x_x____, nodeIds);
        }

        /// <summary>
        /// Runs EnsureCacheLoaded before returning the object, so callers get it after any pending
        /// load.
        /// </summary>
        public ___x___xxx_x_x__x_____x_.__xxx_x__xx_x__x__xx_x__._xx_xx_xxx_x_x__x__xx_xx GetCache()
        {
            EnsureCacheLoaded();
            return __xxx_x_xx_x___x__xxx__x._xx_x_x__xx______x____xx;
        }

        private void EnsureCacheLoaded()
        {
            // The flag check and the load share one lock, so two threads cannot both run the load
            // for the same unset flag.
            lock (__x__xx_x_x_x___x_xx_) {
                if (!__xxx_x_xx_x___x__xxx__x._xx_x_x__xx______x____xx._x____x_xx_x__xxx_xx__x_)
                {
                    var sw = Stopwatch.StartNew();

                    // The stopwatch starts before this call, so the logged time covers the gateway
                    // load.
                    var result = _xxxx__x________xx___.__xxxx_xx_x__xx_x_x__xxx(____x____x_xx_xx_x_xxx__);

                    // The log line joins a decoded prefix, the _xx_x____x_xx_xx_x_x____ value, a
                    // decoded separator and the elapsed milliseconds.
                    _xx_xx___x__x_xx_xxx_xxx._xx_x__xxxx_xx___x____xx(
                        WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(
                            _xxx___xx_xxxx__xxxx___("8\u0014ãíõó¾ÑÄÜÏ¦\u00A0»ö©\u009D\u009B\u0097Ùuzjs=BD@\u0019", "Ö\u0099\u000C÷Mw\u008Dêñé")
                            + __xxx_x_xx_x___x__xxx__x._xxx__x_xxx_xxxx______x_._xx_x____x_xx_xx_x_x____
                            + _xxx___xx_xxxx__xxxx___("Ï\u009F\u0093%", "")
                            + sw.ElapsedMilliseconds,
                            Array.Empty<object>()),
                        1722);

                    // Only a result that passes the check is handed to __xxx_x_xx_x___x__xxx__x;
                    // on failure nothing is passed and the time is still logged.
                    if (result._xxx__x_xxxx__xxxxxx_xx())
                    {
                        __xxx_x_xx_x___x__xxx__x._x_xxxx_xxxxxx_xx___xxxx(result.Item);
                    }
                }
            }
        }

        /// <summary>
        /// Calls _xxxxxxxx_x___xx__xxxxxx before reading the index field, as GetCache does with
        /// EnsureCacheLoaded.
        /// </summary>
        public ___x___xxx_x_x__x_____x_.__xxx_x__xx_x__x__xx_x__.____x_xxxxxxxxxx_xxxxxxx GetIndex()
        {
            _xxxxxxxx_x___xx__xxxxxx();
            return __xxx_x_xx_x___x__xxx__x._xxx___xxxxx_x_xxx_x__xx;
        }
    }
}
