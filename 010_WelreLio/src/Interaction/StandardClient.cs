/*
 * Thought operations for one client: creating canvases, reading, searching, editing relations and
 * links, and deleting. Most methods forward to _x_x___xxxx_xxxx_xx___ and pass
 * _xx_x_xx___xx____xxxxx.ClientId. A canvas is created by writing the given FileRepresentation as
 * JSON to a temp file, describing that file with FileData, and streaming it through
 * HandlePostCreationFlow. GetThoughtsByIds checks LocalCache first and fetches only the ids it
 * lacks, and GetRecentThoughts and GetPublicThoughts build on it. GetThought and GetThoughts run
 * their calls inside the scope returned by UsingAllowedScope(null).
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using WelreLio.Core;
using WelreLio.Core.Interaction;
using WelreLio.Core.Model;
using WelreLio.Core.Notes.Data;
namespace WelreLio.Interaction
{
    public partial class StandardClient
    {
        /// <summary>
        /// Forwards to EncodedStringTable.Decode with the text and key as given; the literals
        /// passed in below are used as they stand.
        /// </summary>
        private static string Decode(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);

        /// <summary>
        /// Returns a Thought built from the first attachment of the creation result and that
        /// attachment's local cache path, or null when the flow does not report success.
        /// </summary>
        public Thought ThtCreateCanvas(FileRepresentation _fileRep)
        {
            var _dataToken = _xx_xxx_xxxx__xx_xx__x.GetTempFilePath();
            // Passing false makes StreamWriter overwrite whatever is at the temp path rather than
            // append. The writer is disposed before FileInfo is read, so the length and write time
            // taken next describe the finished JSON.
            using (var _writer = new StreamWriter(_dataToken, false))
            {
                _writer.Write(JsonConvert.SerializeObject(_fileRep));
            }
            var _dataInfo = new FileInfo(_dataToken);
            // The record is typed as an image attachment with the Canvas subtype, named after the
            // FileRepresentation, with an empty string argument and 0d as its last value; its Id
            // is then used to build Location.
            var file = new FileData(_xx_x_xx___xx____xxxxx.ClientId,
                                    ___x__x_xxxx__x__xxx__x_,
                                     FileData.AttachmentType.Image,
                                      _fileRep.Name,
                                     "",
                                     _dataInfo.Length,
                                     _dataInfo.LastWriteTimeUtc,
                                     ThoughtSubtype.Canvas,
                                     0d);
            // Location is the Locations.Thoughts prefix joined directly to the id's string form;
            // no separator is added here.
            file.Location = Locations.Thoughts + file.Id.ToString();
            // The temp file is reopened for reading and stays open for the whole creation call,
            // which receives both the stream and the path.
            using (var stream = File.OpenRead(_dataToken))
            {
                var _imgResult = _x_x___xxxx_xxxx_xx___.HandlePostCreationFlow(_xx_x_xx___xx____xxxxx.ClientId,
                                                                    file,
                                                                    true,
                                                                    ChangeKind.Created,
                                                                    stream,
                                                                    _dataToken);
                // Only on success is a usage event tracked, in the Canvas category at normal
                // priority, before the Thought is built.
                if (_imgResult.Success())
                {
                    ___xx___x____x___xx__x__.Track(UsageEvent.Create(EventKey.From(Decode("", "c°\u008D^ÞÍL\u0019"), 0, false),
                                                                        ___x__x_xxxx__x__xxx__x_,
                                                                        _xx_x_xx___xx____xxxxx.UserId,
                                                                        UsageEvent.Category.Canvas,
                                                                        EventPriority.Normal));
                    // The path is looked up from the first attachment of the result data, the same
                    // attachment handed to the Thought.
                    var _localPath = LocalCache.Attachments.GetLocalPath(_imgResult.Data.Attachments[0]);
                    return new Thought(_imgResult.Data.Attachments[0],
                                                            _localPath);
                }
                return null;
            }
        }
        /// <summary>
        /// Requests image-attachment thoughts with both flags false and keeps only those whose
        /// Subtype is Canvas, so any other image thoughts are dropped. The first ToArray turns Item
        /// into an array before filtering.
        /// </summary>
        public Thought[] GetImages() => ThoughtsWithAttachments(___x__x_xxxx__x__xxx__x_,
                                                                      FileData.AttachmentType.Image,
                                                                      false,
                                                                      false)
                                                        .Item
                                                        .ToArray()
                                                        .Where(tht => tht.Subtype == ThoughtSubtype.Canvas)
                                                        .ToArray();
        /// <summary>
        /// Returns ThtWithDescendents' result unchanged. The using block disposes the allowed scope
        /// after the call, even if the call throws.
        /// </summary>
        public ThoughtResult GetThought(Guid thtId,
                                                    bool hasTextContentOnly)
        {
            using (__x_x__xx_xx_xx___xxx_.UsingAllowedScope(null))
            {
                return _x_x___xxxx_xxxx_xx___.ThtWithDescendents(_xx_x_xx___xx____xxxxx.ClientId,
                                                                            thtId,
                                                                            hasTextContentOnly);
            }
        }
        /// <summary>
        /// The update callback goes straight to ListData, which decides when to call it and with
        /// what number.
        /// </summary>
        public ThoughtResult GetThoughts(List<Guid> thtIds,
                                                                    bool hasTextContentOnly,
                                                                        Action<int> update)
        {
            using (__x_x__xx_xx_xx___xxx_.UsingAllowedScope(null))
            {
                return _x_x___xxxx_xxxx_xx___.ListData(_xx_x_xx___xx____xxxxx.ClientId,
                                                       thtIds,
                                                            hasTextContentOnly,
                                                                update);
            }
        }
        /// <summary>
        /// Runs an exact phrase match with both flags false and the default scope. The clientId
        /// argument goes third, and ___x__x_xxxx__x__xxx__x_ goes first.
        /// </summary>
        public ThoughtResult Search(Guid clientId,
                                        FileData.AttachmentType _type,
                                            string _encryption,
                                               string srchKeysEncrypted)
        {
            var _mode = MatchMode.Exact;
            var ___data = _x_x___xxxx_xxxx_xx___.FindByPhrase(___x__x_xxxx__x__xxx__x_,
                                                _type,
                                                clientId,
                                                _encryption,
                                                srchKeysEncrypted,
                                                _mode,
                                                false,
                                                false,
                                                SearchCriteria.Scope.Default);
            // A success without a Match falls through to the ambiguity check and then to the
            // generic failure.
            if (___data.Success() && ___data.Data.Match != null)
                return ThoughtResult.FromThought(___data.Data.Match);
            // The null check lets this line run safely after a failed search that carried no data.
            if (___data.Data != null && ___data.Data.IsAmbiguous)
                return TrafficObject<ThoughtResult>.Failure(new[] { Decode("ËåìþÅÅÙÞ¬½ð¶²\u0097\u0089\u0092\u009E{)uowVX@", "ÉSÕ\u0097ëGÜ:\u008E") });
            return TrafficObject<ThoughtResult>.Failure(new[] { Decode("", "3ý¾1ØVÊ\u000BàQr\u0091\"\u0017\u0087") });
        }
        /// <summary>
        /// The discard reads _xx___x____xxx_xxx__x and ignores its value. On failure an empty list
        /// is returned, so callers cannot tell failure from having no recent thoughts.
        /// </summary>
        public List<ThoughtData> GetRecentThoughts()
        {
            _ = _xx___x____xxx_xxx__x;
            List<Guid> _ids = _xx_xxxxxxx_x__xx___x.RecentThoughtIds();
            ThoughtsResult thoughts = GetThoughtsByIds(_ids, TextContentOnly);
            if (thoughts.Success())
            {
                // Sorts by each thought's position in _ids, so ids [A, B, C] give A, B, C before
                // Reverse is applied. An id missing from _ids gets IndexOf -1 and sorts first.
                List<ThoughtData> result = thoughts.Thoughts
                                                .OrderBy(_ => _ids.IndexOf(_.Id))
                                                .ToList();
                Reverse(result);
                return result;
            }
            return new List<ThoughtData>();
        }
        public List<ThoughtData> GetPublicThoughts()
        {
            // Works like GetRecentThoughts but against LocalCache.PublicThoughtIds. That list is
            // searched once for each thought during the sort.
            ThoughtsResult thtItem = GetThoughtsByIds(LocalCache.PublicThoughtIds, TextContentOnly);
            if (thtItem.Success())
            {
                List<ThoughtData> result = thtItem.Thoughts
                                                .OrderBy(tht => LocalCache.PublicThoughtIds.IndexOf(tht.Id))
                                                    .ToList();
                Reverse(result);
                return result;
            }
            return new List<ThoughtData>();
        }
        /// <summary>
        /// The HashSet removes duplicate ids for lookup, but the final loop walks thtIds again. A
        /// repeated id therefore appears once per occurrence in the result whenever a fetch was
        /// needed.
        /// </summary>
        public ThoughtsResult GetThoughtsByIds(IEnumerable<Guid> thtIds,
                                                    bool hasTextContentOnly)
        {
            var _missing = new HashSet<Guid>(thtIds);
            var _found = new List<ThoughtData>();
            // LocalCache.Find supplies the cached thoughts, and each one found is removed from
            // _missing so only the rest are fetched.
            _found.AddRange(LocalCache.Find(_missing, hasTextContentOnly));
            foreach (var tht in _found)
            {
                _missing.Remove(tht.Id);
            }
            // When every id is cached, no remote call is made. _found is returned in the order
            // Find produced, without the reordering below.
            if (_missing.Count == 0)
                return ThoughtsResult.FromThoughts(_found);
            var _fetched = _x_x___xxxx_xxxx_xx___.ThoughtsByIds(_xx_x_xx___xx____xxxxx.ClientId,
                                                                    _missing,
                                                                        hasTextContentOnly);
            // A failed fetch returns the fetch result itself, and the thoughts already found in
            // the cache are discarded.
            if (!_fetched.Success())
                return _fetched;
            // ValidateCache and TrimCache run before the fetched thoughts are added to LocalCache.
            ValidateCache();
            TrimCache();
            LocalCache.Add(_fetched.Thoughts);
            _found.AddRange(_fetched.Thoughts);
            var result = new List<ThoughtData>();
            // Rebuilds the list in the caller's order; ids found nowhere are skipped. For example,
            // with ids [A, B], A cached and B fetched, the result is [A, B]. Each lookup scans
            // _found, and SingleOrDefault throws if two entries share an id.
            foreach (var thtId in thtIds)
            {
                var tht = _found.SingleOrDefault(_ => _.Id == thtId);
                if (tht != null)
                    result.Add(tht);
            }
            return ThoughtsResult.FromThoughts(result);
        }
        public RelationResult ThtGetRelations(Guid thtId)
        {
            return _x_x___xxxx_xxxx_xx___.GetThtRelations(_xx_x_xx___xx____xxxxx.ClientId, thtId);
        }
        public ChangeResult ThtGetReg()
        {
            return _x_x___xxxx_xxxx_xx___.GetReg(_xx_x_xx___xx____xxxxx.ClientId);
        }
        public ChangeResult ThtSetReg(Guid thtId)
        {
            return _x_x___xxxx_xxxx_xx___.SetReg(_xx_x_xx___xx____xxxxx.ClientId, thtId);
        }
        /// <summary>
        /// Single-id overloads wrap the id in a one-element list and forward to the same call as
        /// their list counterparts.
        /// </summary>
        public RelationResult ThtUpdateRelation(Guid child,
                                                                Guid parent)
        {
            return _x_x___xxxx_xxxx_xx___.UpdateRelation(_xx_x_xx___xx____xxxxx.ClientId,
                                                    new List<Guid> { child },
                                                    parent);
        }
        public RelationResult ThtUpdateRelation(List<Guid> children,
                                                                Guid parent)
        {
            return _x_x___xxxx_xxxx_xx___.UpdateRelation(_xx_x_xx___xx____xxxxx.ClientId,
                                                    children,
                                                    parent);
        }
        public RelationResult ThtUpdateRelation(Guid child,
                                                                string parentName,
                                                                bool isPrivate)
        {
            // An empty child id gives an empty list rather than a list holding Guid.Empty; only
            // the parent name and privacy flag are sent with it.
            var _children = new List<Guid>();
            if (child != Guid.Empty)
                _children.Add(child);
            return _x_x___xxxx_xxxx_xx___.UpdateRelation(_xx_x_xx___xx____xxxxx.ClientId,
                                                    _children,
                                                    parentName,
                                                    isPrivate);
        }
        public RelationResult ThtUpdateRelation(List<Guid> children,
                                                                string parentName,
                                                                bool isPrivate)
        {
            return _x_x___xxxx_xxxx_xx___.UpdateRelation(_xx_x_xx___xx____xxxxx.ClientId,
                                                    children,
                                                    parentName,
                                                    isPrivate);
        }
        public ChangeResult ThtRemoveRelation(Guid child,
                                                                Guid parent)
        {
            return _x_x___xxxx_xxxx_xx___.RemoveRelation(_xx_x_xx___xx____xxxxx.ClientId,
                                                    new List<Guid> { child },
                                                    parent);
        }
        public ChangeResult ThtRemoveRelation(List<Guid> children,
                                                                Guid parent)
        {
            return _x_x___xxxx_xxxx_xx___.RemoveRelation(_xx_x_xx___xx____xxxxx.ClientId,
                                                    children,
                                                    parent);
        }
        public RelationResult ThtUpdateLink(List<Guid> thtIds,
                                                                Guid target)
        {
            return _x_x___xxxx_xxxx_xx___.UpdateLink(_xx_x_xx___xx____xxxxx.ClientId,
                                                    thtIds,
                                                    target);
        }
        public RelationResult ThtUpdateLink(Guid thtId,
                                                                Guid target)
        {
            return _x_x___xxxx_xxxx_xx___.UpdateLink(_xx_x_xx___xx____xxxxx.ClientId,
                                                    new List<Guid> { thtId },
                                                    target);
        }
        public RelationResult ThtUpdateLink(Guid thtId,
                                                                string targetName,
                                                                bool isPrivate)
        {
            // As with relations, an empty thought id sends an empty list along with the target
            // name, not a list holding Guid.Empty.
            if (thtId == Guid.Empty)
                return _x_x___xxxx_xxxx_xx___.UpdateLink(_xx_x_xx___xx____xxxxx.ClientId,
                                                        new List<Guid>(),
                                                        targetName,
                                                        isPrivate);
            return _x_x___xxxx_xxxx_xx___.UpdateLink(_xx_x_xx___xx____xxxxx.ClientId,
                                                    new List<Guid> { thtId },
                                                    targetName,
                                                    isPrivate);
        }
        public RelationResult ThtUpdateLink(List<Guid> thtIds,
                                                                string targetName,
                                                                bool isPrivate)
        {
            return _x_x___xxxx_xxxx_xx___.UpdateLink(_xx_x_xx___xx____xxxxx.ClientId,
                                                    thtIds,
                                                    targetName,
                                                    isPrivate);
        }
        public ChangeResult ThtDelete(Guid thtId)
        {
            // Deleting one id uses the same Delete call as the list overload, with a one-element
            // list.
            return _x_x___xxxx_xxxx_xx___.Delete(_xx_x_xx___xx____xxxxx.ClientId,
                                                    new List<Guid> { thtId });
        }
        public ChangeResult ThtDelete(List<Guid> thtIds)
        {
            return _x_x___xxxx_xxxx_xx___.Delete(_xx_x_xx___xx____xxxxx.ClientId,
                                                    thtIds);
        }
        public SearchCriteria.Index GetSearchIndex()
        {
            // ValidateCache runs before the cached SearchIndex is read, so it always comes first
            // on this path.
            ValidateCache();
            return LocalCache.SearchIndex;
        }
    }
}
