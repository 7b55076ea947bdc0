/*
 * Manages attachments and thought records through calls on __xxx_x___xx___xxxx_xx_x, keeping a
 * local file cache under _x____x_xx____xx_____x in step with them. Deleting by location removes
 * each matching attachment record and then its cached file. Imports either go through an uploader
 * object or stream a file into one of two accepted locations. JSON data is written to a new file
 * and stored as an attachment whose location is a fixed prefix plus the attachment's own id.
 * Thought lookups read the cache first, query the store only for ids still missing, and return
 * results in the order the ids were requested.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio._x_____x_xxxxxx__xx___x._x_x__xxx___x___x__xx_x;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_._xxx_x__x_xxx__xx_;

namespace WelreLio._x_____x_xxxxxx__xx___x {
    public partial class _xx__x_xx__xx_x_____xx
    {
        /// <summary>
        /// Fetches the attachment list and proceeds only on success. Each attachment whose Location
        /// exactly equals the argument is deleted with deleteFile set to true. Its cached file name
        /// is then derived from the attachment record and that file is removed too, so no orphaned
        /// local copy remains.
        /// </summary>
        void DeleteAttachmentsAtLocation(string location) {
            var thtResult = __xxx_x___xx___xxxx_xx_x._x_xxxx_x____xxx__x_x___(_x_xxx___xxx_xx_xx_x___._x__xxx__x_x_xxxxx_x__xx, _x_xxx___xxx_xx_xx_x___._x__xxx__x_x_xxxxx_x__xx, __x__x_xxxxxxx__xxx_xxx.__xx____xx___xxx_xxx___x.Brain);
            if (thtResult._x_xx__x_x__x_xx____x()) {
                foreach (var thtAttachment in thtResult.Data.Attachments.Where(attachment => attachment.Location == location)) {
                    ___xx__xxxxx_x_xx_xx_xx_(thtAttachment.Id, true);
                    var thtSrcLocalFileName = _x____x_xx____xx_____x.__x__x_x_x___xxxxxx_xx_.__xxx_xxx__xx__xxx____x(thtAttachment);
                    DeleteLocalFile(thtSrcLocalFileName);
                }
            }
        }

        void DeleteLocalFile(string fileName) {
            // Two separate removal calls take the same name. The explicit string cast on null in
            // the second call selects the overload whose second parameter is a string.
            _xx_x_x_x_x__x_xxx___x__._x___xxx_xx__x________._x__xx__x_______xxx___x_(fileName);
            Ixlerio._x__xx__x_xxxxx_xx______.___xxx_x__xxxx_xxx__x._x__x_x_xx_x__x_x_x_xxx.__xx_______xx_______xxx_(fileName, (string)null);
        }

        void ImportFile(string fileName, string location) {
            // A null or empty result from the location lookup sends the file through the uploader
            // and returns early. Any other result streams the file directly into one of two fixed
            // locations.
            if (string.IsNullOrEmpty(__xxxxxxx_xxxx_xx_x___xx(location))) {
                // The single file name goes in both as the item list and inside the Copy
                // descriptor. Overwrite mode is used, and the lambda builds a fresh Brain-typed
                // object each time the uploader invokes it.
                var thtUploader = new _x____x_x_x_xxx_x_xx_x(new[] { fileName }, _____xx__xxxxx____x___x_(_xxx__x_xxxx_x___xxxx_x_.Copy, new[] { fileName }), ___xx__xx_x_xx___x_xxx_._xxxx_xx_x__xxxx__x_x_xx, __xx______x_x____xx___x, _x_x____x_xxxx__x______x, () => new _____x___x_x_xxx_xx_x(___x_x______x_x__x, __x__x_xxxxxxx__xxx_xxx.__xx____xx___xxx_xxx___x.Brain), _x_x___xxx______xx_xx._x_x_x_x__x_x_x____x_.Overwrite, null, false);
                // Single() throws unless the uploader holds exactly one item, which matches the
                // one-element input. Both properties are set to the requested location.
                thtUploader.__x_xx__xx____x__x__x.Single().__x__x__xxxxx_xxx_x = location;
                thtUploader.__x_xx__xx____x__x__x.Single().__x_x_xxxxxxxx__x_xxx___ = location;
                __xxxx_x____x_xx___xx_x(thtUploader);
                return;
            }

            // The read stream stays open across whichever branch runs. The using block closes it
            // even when the final branch throws.
            using (var fs = File.OpenRead(fileName)) {
                // After storing into this location, the cached file at the cache folder combined
                // with the location name is deleted. Readers then cannot pick up a stale local
                // copy.
                if (location == __x__x_xxxxxxx__xxx_xxx.____x__x_x__xx___x__x__x) {
                    __xxx_x___xx___xxxx_xx_x.____x_xx_x_xx_x____x_x__(_x_xxx___xxx_xx_xx_x___._x__xxx__x_x_xxxxx_x__xx, fs);
                    var thtDstLocalFileName = Path.Combine(_x____x_xx____xx_____x.__x__x_x_x___xxxxxx_xx_._x_xxx_x_xxx_x___x_xx__(_x_xxx___xxx_xx_xx_x___._x__xxx__x_x_xxxxx_x__xx), location);
                    DeleteLocalFile(thtDstLocalFileName);
                } else if (location == __x__x_xxxxxxx__xxx_xxx._xxx__x_x_xxxx__x_____) {
                    __xxx_x___xx___xxxx_xx_x._x__x__xx_xxxxx_x_x_xxx_(_x_xxx___xxx_xx_xx_x___._x__xxx__x_x_xxxxx_x__xx, fs);
                } else {
                    // Any location other than the two accepted ones raises a plain Exception.
                    throw new Exception(_x__x__xxx__x__x__xxx_xx("TfjnmAHF\\$g(<0\u0006!\u0014\u0001", "ú\u0001(Ü¨"));
                }
            }
        }

        /// <summary>
        /// A failed store result is replaced by one built from an empty list. Callers therefore
        /// always get a list to work with, but the failure details are dropped.
        /// </summary>
        public _____x____xxx_____x__xxx _x_x_xx_xxxxxx_x_x_xxx() {
            var thtResult = __xxx_x___xx___xxxx_xx_x.___x____xxx_xxxxx___x_x(_x_xxx___xxx_xx_xx_x___._x__xxx__x_x_xxxxx_x__xx);
            if (!thtResult._x_xx__x_x__x_xx____x()) {
                thtResult = _____x____xxx_____x__xxx._xx_xxxxxxxx_x___x__(new List<___x__x_xxx_____x__xxxx>());
            }

            return thtResult;
        }

        public _x_xx_x___x__x___xxxxx ____x__x__xx______x_x_(_____x_____xx_x_xx__xxx data) {
            var thtFilePath = __xx______x_x____xx___x.__xxx____x____x_______xx();
            // Passing false for append truncates anything already at the path, so the file holds
            // exactly one serialized object.
            using (var writer = new StreamWriter(thtFilePath, false)) {
                writer.Write(JsonConvert.SerializeObject(data));
            }

            var thtFile = new FileInfo(thtFilePath);
            // The size and last-write time come from the file just written, so they describe the
            // serialized JSON. The type is JsonData, which ___xxxxxxx__xxx____xx later filters on.
            var thtAttachment = new __x__x_xxxxxxx__xxx_xxx(_x_xxx___xxx_xx_xx_x___._x__xxx__x_x_xxxxx_x__xx, ___x_x______x_x__x, __x__x_xxxxxxx__xxx_xxx.__xx____xx___xxx_xxx___x.Brain, data.Name, "", thtFile.Length, thtFile.LastWriteTimeUtc, _____xxx_xx_xxx_x__x_x_x.JsonData, 0d);
            // Appending the new Guid's string form to the fixed prefix gives every stored JSON
            // attachment its own location.
            thtAttachment.Location = _x_xx__xxx____xxx_xx_x.____xx_x___xx___xxx__xx + thtAttachment.Id.ToString();
            using (var fs = File.OpenRead(thtFilePath)) {
                var thtResult = __xxx_x___xx___xxxx_xx_x.___xx___xx____xxx_____(_x_xxx___xxx_xx_xx_x___._x__xxx__x_x_xxxxx_x__xx, thtAttachment, true, _xxx__x_xxxx_x___xxxx_x_.OriginalOnly, fs, thtFilePath);
                // On success an Attachment-kind entry is passed to _x_x____x_xxxx__x______x. The
                // first returned attachment is then wrapped together with its cached file name; on
                // failure the method returns null.
                if (thtResult._x_xx__x_x__x_xx____x()) {
                    _x_x____x_xxxx__x______x._x___xx_xxx___xxxx__xx__(__x__xxx_____xxxx_x__xx.___xxx_xxxx_xx____x___xx(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_x__x__xxx__x__x__xxx_xx("è¤¸\u00A0¤©Ê¸\u0093\u008FdK`x{MY_X4.!;", ""), 0, false), ___x_x______x_x__x, _x_xxx___xxx_xx_xx_x___.__x__xxx__xxx__xxxx___x, __x__xxx_____xxxx_x__xx._xxxx__xxxx__x_xxxxx__xx.Attachment, _x_xx_x___xx_xx___x_x__.None));
                    var thtFileName = _x____x_xx____xx_____x.__x__x_x_x___xxxxxx_xx_.__xxx_xxx__xx__xxx____x(thtResult.Data.Attachments[0]);
                    return new _x_xx_x___x__x___xxxxx(thtResult.Data.Attachments[0], thtFileName);
                }

                return null;
            }
        }

        public _x_xx_x___x__x___xxxxx[] ___xxxxxxx__xxx____xx() {
            // Lists the Brain attachments with both flags false and keeps only the JsonData-typed
            // ones.
            return __xxxx_x_xx_x__x___xx(___x_x______x_x__x, __x__x_xxxxxxx__xxx_xxx.__xx____xx___xxx_xxx___x.Brain, false, false).Item.ToArray().Where(attachment => attachment._x__xx_xx___xx_x_x_xxx_x == _____xxx_xx_xxx_x__x_x_x.JsonData).ToArray();
        }

        public __xxx__x_xxxx__x_xxx_xx ___xx__xxxxx_x_xx_xx_xx_(Guid attachmentId, bool deleteFile) {
            // The scope opened with null stays active for the store call and is disposed when the
            // call returns or throws. The bulk variant below does the same and forwards the
            // progress callback unchanged.
            using (______x_x__x_xxxx_xx_._xxxxx_x_xxxx___x_x(null)) {
                return __xxx_x___xx___xxxx_xx_x._x_x____x_xx_xx_x___x___(_x_xxx___xxx_xx_xx_x___._x__xxx__x_x_xxxxx_x__xx, attachmentId, deleteFile);
            }
        }

        public __xxx__x_xxxx__x_xxx_xx _x____x__x___xxx__xx___x(List<Guid> attachmentIds, bool deleteFiles, Action<int> progress) {
            using (______x_x__x_xxxx_xx_._xxxxx_x_xxxx___x_x(null)) {
                return __xxx_x___xx___xxxx_xx_x._xx_xx____xx_x_x_____xx_(_x_xxx___xxx_xx_xx_x___._x__xxx__x_x_xxxxx_x__xx, attachmentIds, deleteFiles, progress);
            }
        }

        public __xxx__x_xxxx__x_xxx_xx _xxx______x_x_xx__xxxxx(Guid objectId, __x__x_xxxxxxx__xxx_xxx.__xx____xx___xxx_xxx___x objectType, string name, string location) {
            // The store call always uses the Replace action. There are three outcomes: success
            // with a non-null payload converts that payload; a flagged Data yields the first
            // error; anything else yields the second error.
            var thtAction = _x__x____xx_xx__x_x_x_.Replace;
            var thtResult = __xxx_x___xx___xxxx_xx_x._x__x______xx_xxx_x__x(___x_x______x_x__x, objectType, objectId, name, location, thtAction, false, false, _x_x___xxx______xx_xx._x_x_x_x__x_x_x____x_.None);
            if (thtResult._x_xx__x_x__x_xx____x() && thtResult.Data._xx____x_x_x___x_x_____ != null) {
                return __xxx__x_xxxx__x_xxx_xx._x___x_x_x__xx_xx_xx___x(thtResult.Data._xx____x_x_x___x_x_____);
            }

            if (thtResult.Data != null && thtResult.Data._xxx_xx__x__xx__x_x__xx_) {
                return __xxxx_xx_x_x_x_xx__x__x<__xxx__x_xxxx__x_xxx_xx>._xxx_x_x___xxxx__x__xx(new[] { _x__x__xxx__x__x__xxx_xx("jFM!$&89\r\u001EQ\u0019\u0013ôèõÿÛ\u0089ÕÏ×¶¸\u00A0", "3\u008E-<µ´æÒ@") });
            }

            return __xxxx_xx_x_x_x_xx__x__x<__xxx__x_xxxx__x_xxx_xx>._xxx_x_x___xxxx__x__xx(new[] { _x__x__xxx__x__x__xxx_xx("\u000B52\u000E\u000C\u0014W\nê¬ðèÄÉÛÓ\u009D¥ë¼¼\u0097Ç\u008F\u0081\u0088ehztEIZ", "ÊÛAeSj\u00A0Ê") });
        }

        public List<__x_x__xx_x__xxx_x_x____> _xxx_x_xx_xx__x_xx_x_xx_() {
            // The member is read and its value discarded, so only the evaluation itself matters
            // here.
            _ = _xxxxx__xxx______xx____x;
            var thtThoughtIds = _____xxx__x_xx___xxxxxxx._xxxx_x__xx__x___x___xxx();
            var thtGetResult = _xxxxx_x__x_x___(thtThoughtIds, _xx_x__x___xxxx___xx_x);
            if (thtGetResult._x_xx__x_x__x_xx____x()) {
                // Sorting by each thought's index in the id list restores the list's order,
                // whatever order the lookup returned.
                var thtThoughts = thtGetResult.Thoughts.OrderBy(thought => thtThoughtIds.IndexOf(thought.Id)).ToList();
                _x_xxx_x___xxxx_xx____x_(thtThoughts);
                return thtThoughts;
            }

            return new List<__x_x__xx_x__xxx_x_x____>();
        }

        public List<__x_x__xx_x__xxx_x_x____> _x__xxxx__xx__xxx____xx() {
            // Mirrors the method above, but takes its ids from a list held by
            // _x____x_xx____xx_____x.
            var thtGetResult = _xxxxx_x__x_x___(_x____x_xx____xx_____x.___xx_x___xx_xxxxx__x__x, _xx_x__x___xxxx___xx_x);
            if (thtGetResult._x_xx__x_x__x_xx____x()) {
                var thtThoughts = thtGetResult.Thoughts.OrderBy(thought => _x____x_xx____xx_____x.___xx_x___xx_xxxxx__x__x.IndexOf(thought.Id)).ToList();
                _x_xxx_x___xxxx_xx____x_(thtThoughts);
                return thtThoughts;
            }

            return new List<__x_x__xx_x__xxx_x_x____>();
        }

        public _xxx_x____x_________xx_ _xxxxx_x__x_x___(IEnumerable<Guid> thoughtIds, bool includeDetails) {
            // Ids are removed from this set as the cache supplies them, so only the misses reach
            // the store. thoughtIds is enumerated twice, here and in the final loop, so it must
            // yield the same ids both times.
            var thtNotFoundIds = new HashSet<Guid>(thoughtIds);
            var thtThoughts = new List<__x_x__xx_x__xxx_x_x____>();
            thtThoughts.AddRange(_x____x_xx____xx_____x.__xxxx___xxxx__x__xxxx__(thtNotFoundIds, includeDetails));
            foreach (var thtThought in thtThoughts) {
                thtNotFoundIds.Remove(thtThought.Id);
            }

            // When the cache covers every id, the cached thoughts are returned in the cache's
            // order, not the requested order.
            if (thtNotFoundIds.Count == 0) {
                return _xxx_x____x_________xx_.__x__xxx___x_x___x_x_x_(thtThoughts);
            }

            var thtSelectResult = __xxx_x___xx___xxxx_xx_x._________xx_____xxxx__x_(_x_xxx___xxx_xx_xx_x___._x__xxx__x_x_xxxxx_x__xx, thtNotFoundIds, includeDetails);
            // A store failure is returned as is, and any thoughts already found in the cache are
            // discarded.
            if (!thtSelectResult._x_xx__x_x__x_xx____x()) {
                return thtSelectResult;
            }

            _x__xx__xx___x_xx_xx___();
            ___x__xx_x___xxxx_xxx_x();
            // Store results are handed to the cache before merging, so the next lookup for these
            // ids can be served locally.
            _x____x_xx____xx_____x.___xx______x__xxx_x___xx(thtSelectResult.Thoughts);
            thtThoughts.AddRange(thtSelectResult.Thoughts);

            var thtFoundThoughts = new List<__x_x__xx_x__xxx_x_x____>();
            // Example: a request for A,B,C where A is cached and only C is stored returns A,C. B
            // is silently omitted. Repeating an id in the request repeats its thought in the
            // result, because the loop walks the original sequence rather than the set.
            foreach (var thtThoughtId in thoughtIds) {
                var thtThought = thtThoughts.SingleOrDefault(thought => thought.Id == thtThoughtId);
                if (thtThought != null) {
                    thtFoundThoughts.Add(thtThought);
                }
            }

            return _xxx_x____x_________xx_.__x__xxx___x_x___x_x_x_(thtFoundThoughts);
        }

        public _x_x___x__x_xxxx____xx_x _x__x_x__x__xxxx_____(Guid thoughtId) {
            // Passes the thought id straight to the store and returns the store's result
            // unchanged.
            return __xxx_x___xx___xxxx_xx_x.__x_x_x__x____x______xx_(_x_xxx___xxx_xx_xx_x___._x__xxx__x_x_xxxxx_x__xx, thoughtId);
        }

        public _x__x_____x__x_xx__xxxxx _x_xx_xxxx__x_xxx_x_____() {
            // Returns the store's result without inspecting it.
            return __xxx_x___xx___xxxx_xx_x.__xx_x_x_xxxx_xxxxx__xx(_x_xxx___xxx_xx_xx_x___._x__xxx__x_x_xxxxx_x__xx);
        }
    }
}
