/*
 * Reads and rewrites notes, resolves attachment paths and searches a brain's thoughts, over the
 * Brain, BrainOperations, View, Session and Searcher members. Note reading passes Markdown and
 * Html notes through a format update and can write the changed text back through the abstract save
 * member, which subclasses must supply together with the directory lookup. The path finder between
 * two selected thoughts expands both ends one layer at a time until they meet, then recurses from
 * each end to every meeting point to collect the ids in between. Other helpers intersect the
 * neighbourhoods of all selected thoughts, look up thoughts by name or note text, and wrap
 * entities into result objects.
 */
using Humanizer;
using CalsaVia;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.WebSockets;
using System.Threading.Tasks;
using WelreLio._xxxxxx__x_xxxxx__xxx__;
using WelreLio.__xx_xx_xxxx___xxx_x_x__;
using WelreLio.___xxxx____x___x___xx_x_._x__x_x__xxxx__xxx___xx__x;
using WelreLio.___xxxx____x___x___xx_x_._x__x___xxxxxx__xxxxxx;
using WelreLio.___xxxx____x___x___xx_x_._x_x___xxx_x__x__x_xxx;

namespace WelreLio.___xxxx____x___x___xx_x_
{
    public abstract partial class ___x__x_x____xxxx__x_xxx
    {
        /// <summary>
        /// One static logger shared by every subclass, keyed to this base type rather than the
        /// concrete type.
        /// </summary>
        protected static readonly WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x.ILogger Log = WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x.______xx_x__x___xxxx_xxx.GetLogger(typeof(___x__x_x____xxxx__x_xxx));

        /// <summary>
        /// Persists note text for an id and source kind; the note reader calls it only when its
        /// rewrite helper reports a change, and ignores the returned result.
        /// </summary>
        public abstract WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx.ClientOperationResult ___xxx___xxx__x_xx___x_(System.Guid _x___xxxx__x____x____x, WelreLio.Core.Model.Attachment.SourceKind _xxx_xx_x_xxx_x_x_x___x, string ___xx___xxx____xx___x, bool __x___xx__x__xxxx______x, WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.NoteKind _xxx___xxx_xxxx___xx_x_x);
        /// <summary>
        /// Returns the directory whose file names the attachment rewriter looks for in note text.
        /// </summary>
        protected abstract string ___xx__x_x____x___x_xxxx(System.Guid _x_xx_xx_x_xx__x___x__x_);

        public WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx.NoteResult ___xx___x_xxxx_x__xxx___(System.Guid __xx_____xxxxx_xx__x_x_x, WelreLio.Core.Model.Attachment.SourceKind _x__x_xxx_xxxxx__xx_x__, bool _x__xxx____xx__xxx_x__xx, bool _xxx__x_xxx_x____x_x_xxx, bool _x___xxxx_x_x__xxx__x__x, string _x_x_x_x_xx_xx__xxx_xx)
        {
            // A default id means "use the current selection": the id comes from the selected
            // entity and the source kind is forced to the thought kind passed to ReadNotes below.
            if (__xx_____xxxxx_xx__x_x_x == default(System.Guid))
            {
                // Both Selection and the selected entity must be set, otherwise a failure with a
                // single message is returned before anything is read.
                if (Selection == null || __x_____x__x__x__xxx_xx_ == null)
                    return WelreLio.CommonCore.Results.ResultBase<WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx.NoteResult>.Failure(new[] { __xxxx___x_x_x_x_x__x_x_("áÔ¬¿¶°«Æ\u0083\u009B\u008F#xty{_", "") });

                __xx_____xxxxx_xx__x_x_x = ((WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.IIdEntity)__x_____x__x__x__xxx_xx_).Id;
                _x__x_xxx_xxxxx__xx_x__ = WelreLio.Core.Model.Attachment.SourceKind.__xx__x___x_xxx_xx__x_;
            }
            // A failed read falls through unchanged to the final return, so callers always get the
            // result object from ReadNote.
            WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx.NoteResult noteResult = BrainOperations.ReadNote(Brain.Id, __xx_____xxxxx_xx__x_x_x, _x__x_xxx_xxxxx__xx_x__);
            if (noteResult.IsSuccess())
            {
                // Only Markdown and Html notes are reformatted; every other kind is returned
                // exactly as read.
                if (noteResult.NoteType == WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.NoteKind.Markdown || noteResult.NoteType == WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.NoteKind.Html)
                {
                    string notesText = WelreLio._xxxxxx__x_xxxxx__xxx__.__xxxx_xx______xx___x_x.UpdateNotesFormat(noteResult.Notes);
                    // Write-back is attempted only when the caller asks for it and the brain is
                    // not cloud-only.
                    if (_x___xxxx_x_x__xxx__x__x && !Brain.IsCloudOnly)
                    {
                        // The non-short-circuit & still yields true only when the static flag is
                        // false and the incoming value is true, so that flag can veto the caller's
                        // request.
                        _xxx__x_xxx_x____x_x_xxx = !__x_x_____xx_xx__x_x____.__xxxx______x_xx____x_x_ & _xxx__x_xxx_x____x_x_xxx;
                        // The helper may change notesText through the ref; a true return means the
                        // changed text is saved under the same id, kind and note type.
                        if (_x___x__xx___x__x_xxxx(__xx_____xxxxx_xx__x_x_x, _x__x_xxx_xxxxx__xx_x__, ref notesText, _x__xxx____xx__xxx_x__xx, _xxx__x_xxx_x____x_x_xxx, _x_x_x_x_xx_xx__xxx_xx))
                        {
                            ___xxx___xxx__x_xx___x_(__xx_____xxxxx_xx__x_x_x, _x__x_xxx_xxxxx__xx_x__, notesText, _x__xxx____xx__xxx_x__xx, noteResult.NoteType);
                        }
                    }
                    // The reformatted text is set even when nothing was saved, so the caller
                    // always sees the updated format.
                    noteResult.SetNotes(notesText);
                }
            }
            return noteResult;
        }

        /// <summary>
        /// Returns a note's text with references to files in its directory replaced by a longer
        /// form, choosing thought or link notes by which lookup finds the id.
        /// </summary>
        public string _xxx_xx_x_x_x_x__x____x_(System.Guid __x_xx___x_x_xx_x_xx_)
        {
            string text = "";
            // These outputs exist only to satisfy the ReadNotes signature and are discarded.
            string unusedText;
            System.DateTime unusedDate;
            // The thought lookup runs first, so an id that resolves as both is read as a thought
            // note; an id that is neither throws with the id in the message.
            if (GetThought(__x_xx___x_x_xx_x_xx_).Thought != null)
                text = ReadNotes(__x_xx___x_x_xx_x_xx_, WelreLio.Core.Model.Attachment.SourceKind.__xx__x___x_xxx_xx__x_, out unusedText, out unusedDate, true);
            else if (LoadLink(__x_xx___x_x_xx_x_xx_, true).Link != null)
                text = ReadNotes(__x_xx___x_x_xx_x_xx_, WelreLio.Core.Model.Attachment.SourceKind.___x__xxx__x_xxx_x__x, out unusedText, out unusedDate, true);
            else
                throw new Exception(string.Concat(__xxxx___x_x_x_x_x__x_x_("ÃóÅÉÞÜà³¡õº\u008A\u0084\u0095Øtoa`{K^\u0011WMf!=5\tI\u0007\u001E\ní¬àõÔÚÌÓô\u00A0ñò", "%LVÎñÉV"), $"{__x_xx___x_x_xx_x_xx_}", __xxxx___x_x_x_x_x__x_x_("t", "\u009EãÝù\u009BÒ")));

            // The file list is materialised before rewriting; each Replace is ordinal and swaps
            // every occurrence of the prefixed bare file name for a form built from two FileUtils
            // constants and the name. If the directory does not exist, EnumerateFiles throws
            // DirectoryNotFoundException.
            foreach (string t in System.IO.Directory.EnumerateFiles(___xx__x_x____x___x_xxxx(__x_xx___x_x_xx_x_xx_)).ToList())
                text = text.Replace(__xxxx___x_x_x_x_x__x_x_("", "8é©õ\u0081Å\u0014åÏz") + System.IO.Path.GetFileName(t), __xxxx___x_x_x_x_x__x_x_("äè", "VOã0Õ\u009Dáóß¡ÙÈæA") + WelreLio._xxxxxx__x_xxxxx__xxx__.__xx___xxxx__xx___xxx_x.FileUtils._____x__x_x_xx__xxx_x___ + __xxxx___x_x_x_x_x__x_x_("n", "Ã÷Y,Ü´=\u0006Ò=Ê5c") + WelreLio._xxxxxx__x_xxxxx__xxx__.__xx___xxxx__xx___xxx_x.FileUtils._x_x________xxxx__x_x + __xxxx___x_x_x_x_x__x_x_("\u0016", "]æº:\u001C¸") + System.IO.Path.GetFileName(t));

            return text;
        }

        /// <summary>
        /// Looks up attachments of one fixed type stored under the notes file name for one note
        /// kind.
        /// </summary>
        protected WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx.ClientValueResult<System.Collections.Generic.List<WelreLio.Core.Model.Attachment>> _xx_x_xx___x__xxx___x__()
        {
            WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx.ClientThoughtResult attachmentsResult = BrainOperations.GetAttachmentsByLocation(BrainId, WelreLio.Core.Model.AttachmentType.__xxxx____x, WelreLio._xxxxxx__x_xxxxx__xxx__.__xx___xxxx__xx___xxx_x.FileUtils.GetNotesFileName(WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.NoteKind.____x_xx___xx_x___));
            // A failure is converted to the list-typed result so its error details are kept
            // instead of an empty list being returned.
            if (attachmentsResult.HasFailed())
                return attachmentsResult.ConvertTo<WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx.ClientValueResult<System.Collections.Generic.List<WelreLio.Core.Model.Attachment>>>();
            return WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx.ClientValueResult<System.Collections.Generic.List<WelreLio.Core.Model.Attachment>>.Success(attachmentsResult.Data.Attachments);
        }

        /// <summary>
        /// Finds the entity whose note field exactly equals the given text by running a brain
        /// search and filtering the hits; returns null when none match.
        /// </summary>
        public __x___x_x_xxx_x_xx_x __x_____xx____xx_____x(string _x___xxxxxxx___xxxx, int _xx______x_x__xx___xx__ = 100)
        {
            System.Collections.Generic.List<_x__x__xx_____xx_xxx____> ______x_x_xx__x______x_x = default(System.Collections.Generic.List<_x__x__xx_____xx_xxx____>);


            //(от меня) в неасинхроном методе не слишком удобно вызывать асинхронный код, потому что придется делать еще одни асинхронный метод или
            //вот такие чудовищные штуки
            System.Threading.Tasks.Task.Run(async () =>
            {
                // The query text is transformed by the Searcher before the search runs, and at
                // most 100 results are requested.
                var _x_xxxx_x___xx__x___x__x = await Searcher.SearchBrainAsync(Searcher._x_xx_xxx___xx_x_xxxx_x(_x___xxxxxxx___xxxx),
                                           100, this, null, null, WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.ThoughtSearchMode.Default, null);

                // The local is assigned inside the lambda; GetResult blocks until the task ends
                // and rethrows any exception from the search.
                ______x_x_xx__x______x_x = _x_xxxx_x___xx__x___x__x.Results;
            }).GetAwaiter().GetResult();


            foreach (var _x_xx_x_x_x__xx_x__xx in ______x_x_xx__x______x_x)
            {
                // A hit counts only if it matched on note info and its entity is of the expected
                // type.
                if (_x_xx_x_x_x__xx_x__xx.______xxx_xx____xxx__ == WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.SearchMatchField.NoteInfo &&
                    _x_xx_x_x_x__xx_x__xx._x______xxxx_xxxx______x != null &&
                    _x_xx_x_x_x__xx_x__xx._x______xxxx_xxxx______x is __x___x_x_xxx_x_xx_x asd)
                {
                    // The comparison is ordinal and case-sensitive, so a hit whose note differs
                    // only in case or whitespace is skipped and the scan goes on.
                    if (asd.___xx_x__xxxxxx_xxxxxxx == _x___xxxxxxx___xxxx)
                        return asd;
                }
            }

            return null;
        }

        public __x___x_x_xxx_x_xx_x __x__xxx_xxxxxxxx_(string __x___xxx_xx__xx_x__xxx)
        {
            // Looks the name up with the brain id, a stored member and the current syncing state,
            // and returns null instead of the failed record.
            WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx.ThoughtRecord thoughtResult = BrainOperations.GetThoughtByName(BrainId, __x___xxx_xx__xx_x__xxx, _x___xxxxxxxxxx_x_xx_xxx, IsSyncing);

            if (thoughtResult.IsSuccess())
            {
                return thoughtResult.Thought;
            }

            return null;
        }

        public void ____x__xxxxx__x____xx()
        {
            // The path search needs exactly two selected thoughts; any other count is logged with
            // event code 1208 and nothing else happens.
            if (View.SelectedThoughtIds.Count != 2)
            {
                Log.___xx_____xx__xx_x_xx_x_(WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(__xxxx___x_x_x_x_x__x_x_("_\u0005\\RN)h,73D\u0004\u001C\u0015ù§ìð¼ÐÏÝÝÜ²¨°û\u0080\u008C\u0084\u0080\u009Bcc4)\u0002]XXK\"$')", "")), 1208);
                return;
            }

            int pathLength;
            // Searches at most 8 layers deep; pathLength receives the number of steps, or -1 when
            // the ends never meet.
            var list = _xx__xxxx__xx__xx_x___xx(
                View.SelectedThoughtIds.ElementAt(0),
                View.SelectedThoughtIds.ElementAt(1),
                8,
                out pathLength);

            // The list is empty exactly when the ends did not meet, because the end ids are added
            // only once a meeting point is found.
            if (list.Count == 0)
            {
                UserInteraction.ShowNotification(
                    Notice.Create(
                       _x___x_xx____xxx_x_xxx__.GetText(__xxxx___x_x_x_x_x__x_x_("a\\,\"-!\u000C\u0002\u001E\u0019:\u001AòúñþÌ\u0087þØî¤¸»\u009C\u008E\u009D\u0081\u0092ªlx{sOkC_^/8", "ùÁ¸½R\u008C\u0084Üs\u0016ð'å"), new[] { 8.ToString(__xxxx___x_x_x_x_x__x_x_("?H", "ç¤;©sñ\u00119lw")) }),
                       DisplayName,
                       Notice.NoticeKind.Information,
                       NoticeOptions.None));
                return;
            }
            else
            {
                UserInteraction.ShowNotification(
                    Notice.Create(
                        _x___x_xx____xxx_x_xxx__.GetText(__xxxx___x_x_x_x_x__x_x_("ýÐÐ¦©¥\u0088¾\u0092\u0085¶\u009Ew}t}q\u0008}UO*\u000F?\"0\u0001!\u0016\tòéèó", "U\u008EÏúeA\rF\u000F"), new[] { pathLength.ToString(__xxxx___x_x_x_x_x__x_x_("\u00A0Å", "ñ\u0007'Î\u000BÃêûZr")) }),
                        DisplayName,
                        Notice.NoticeKind.Information,
                        NoticeOptions.None));

                // On success the selection is replaced by every id on the found paths, which may
                // include duplicates.
                View.SelectThoughts(list, true);
            }
        }

        /// <summary>
        /// Bidirectional breadth-first search: both ends grow by one layer per pass until their
        /// visited lists share ids or the depth passes the limit. Example with direct neighbours S
        /// and E: after one pass each frontier holds the other end, both become meeting points, E
        /// is in the newest start layer but not the newest end layer, so the length is 2 - 1 = 1.
        /// </summary>
        private System.Collections.Generic.List<System.Guid> _xx__xxxx__xx__xx_x___xx(System.Guid __x_x__xxx_xx__x___xx_xx, System.Guid _xx__xx___x____xx__xxx_, int __xxx_x____xxx___x_x_x_x, out int __xx_x_xxx_xxx_x_x_x____)
        {
            List<Guid> __xxxxx_x____xxx__x_x = new List<Guid>();

            List<Guid> __xxxxxx_xxxx_x_x_x____ = new List<Guid>();
            List<Guid> _____xx_xx_x_xx______x = new List<Guid>();

            List<Guid> __x_x_xxx_xx___x_xx__x = new List<Guid>();
            List<Guid> _xx___x_xx___x_x_x_x__ = new List<Guid>();

            List<Guid> __xx_x_x_x_xx___xxxxx_ = new List<Guid>();

            // Ids in pending changes or in the snapshot are removed from every new frontier, so a
            // path never passes through them; the two ends themselves are never filtered.
            HashSet<Guid> _x___x_x____xx_xx__x = new HashSet<Guid>();
            _x___x_x____xx_xx__x.UnionWith(GetPendingChanges().GetItems().Select(x => ((WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.IIdEntity)x).Id));
            _x___x_x____xx_xx__x.UnionWith(GetSnapshot().GetItems().Select(x => ((WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.IIdEntity)x).Id));

            // Grows by 2 per pass because both sides advance one step; it is the path length when
            // the sides meet in the same newest layer.
            int _x_x_x_x______x__xx__xx__ = 0;
            bool __xx______xx_xx__x___ = false;
            bool __xxxxxx_x_____xxxxx_ = false;

            __xxxxxx_xxxx_x_x_x____.Add(__x_x__xxx_xx__x___xx_xx);
            _____xx_xx_x_xx______x.Add(_xx__xx___x____xx__xxx_);

            while (true)
            {
                __x_x_xxx_xx___x_xx__x.AddRange(__xxxxxx_xxxx_x_x_x____);
                _xx___x_xx___x_x_x_x__.AddRange(_____xx_xx_x_xx______x);

                // Every id shared by both visited lists becomes a meeting point, not only the
                // newest ones.
                foreach (var _x_xxx_x_xxx___xxxxxx in _xx___x_xx___x_x_x_x__)
                {
                    if (__x_x_xxx_xx___x_xx__x.Contains(_x_xxx_x_xxx___xxxxxx))
                    {
                        __xx______xx_xx__x___ = true;
                        __xx_x_x_x_xx___xxxxx_.Add(_x_xxx_x_xxx___xxxxxx);
                    }
                }

                if (__xx______xx_xx__x___)
                {
                    // A meeting id in the newest start layer that is not in the newest end layer
                    // means the sides overlapped by one step, so the path is one edge shorter than
                    // the counter.
                    foreach (var _____xxx_x_x_x_xxx_ in _xx___x_xx___x_x_x_x__)
                    {
                        if (__xxxxxx_xxxx_x_x_x____.Contains(_____xxx_x_x_x_xxx_) && !_____xx_xx_x_xx______x.Contains(_____xxx_x_x_x_xxx_))
                        {
                            __xxxxxx_x_____xxxxx_ = true;
                            break;
                        }
                    }
                }

                // With a limit of 8 the counter is checked at 0, 2, 4, 6 and 8 before each
                // expansion, so a meeting found when it reaches 10 is still reported.
                if (__xx______xx_xx__x___ || _x_x_x_x______x__xx__xx__ > __xxx_x____xxx___x_x_x_x)
                    break;

                _x_x_x_x______x__xx__xx__ += 2;

                // Neighbours are taken from the whole frontier, then ids already visited on the
                // same side and excluded ids are dropped, so each layer holds only newly reached
                // ids.
                __xxxxxx_xxxx_x_x_x____ = _xx__x_x_x_x_x____x_x_(__xxxxxx_xxxx_x_x_x____, true, true, true).ToList();
                __xxxxxx_xxxx_x_x_x____ = __xxxxxx_xxxx_x_x_x____.Except(__x_x_xxx_xx___x_xx__x).ToList();
                __xxxxxx_xxxx_x_x_x____ = __xxxxxx_xxxx_x_x_x____.Except(_x___x_x____xx_xx__x).ToList();

                _____xx_xx_x_xx______x = _xx__x_x_x_x_x____x_x_(_____xx_xx_x_xx______x, true, true, true).ToList();
                _____xx_xx_x_xx______x = _____xx_xx_x_xx______x.Except(_xx___x_xx___x_x_x_x__).ToList();
                _____xx_xx_x_xx______x = _____xx_xx_x_xx______x.Except(_x___x_x____xx_xx__x).ToList();


            }

            __xxxxx_x____xxx__x_x.AddRange(__xx_x_x_x_xx___xxxxx_);


            // Paths longer than two steps have ids between each end and the meeting point;
            // recursing with the limit reduced by 2 collects them, and their lengths are
            // discarded.
            if (_x_x_x_x______x__xx__xx__ > 2)
            {
                foreach (var cat in __xx_x_x_x_xx___xxxxx_)
                {
                    int _xx___x_x_x_x_xx_x_x_;
                    __xxxxx_x____xxx__x_x.AddRange(_xx__xxxx__xx__xx_x___xx(__x_x__xxx_xx__x___xx_xx, cat, __xxx_x____xxx___x_x_x_x - 2, out _xx___x_x_x_x_xx_x_x_));
                    __xxxxx_x____xxx__x_x.AddRange(_xx__xxxx__xx__xx_x___xx(_xx__xx___x____xx__xxx_, cat, __xxx_x____xxx___x_x_x_x - 2, out _xx___x_x_x_x_xx_x_x_));
                }
            }

            // Both ends are added only on success, so a failed search returns an empty list.
            if (__xx______xx_xx__x___)
            {
                __xxxxx_x____xxx__x_x.Add(__x_x__xxx_xx__x___xx_xx);
                __xxxxx_x____xxx__x_x.Add(_xx__xx___x____xx__xxx_);

                __xx_x_xxx_xxx_x_x_x____ = __xxxxxx_x_____xxxxx_ ? _x_x_x_x______x__xx__xx__ - 1 : _x_x_x_x______x__xx__xx__;
            }
            else
            {
                __xx_x_xxx_xxx_x_x_x____ = -1;
            }


            return __xxxxx_x____xxx__x_x;
        }

        /// <summary>
        /// Passes each id to the single-id overload with the same three flags and unions the
        /// returned ids, so an id reached from several inputs appears once; empty input gives an
        /// empty set.
        /// </summary>
        private System.Collections.Generic.HashSet<System.Guid> _xx__x_x_x_x_x____x_x_(IEnumerable<System.Guid> __xx__xxx_x_x__xx_xxxx, bool _x__xx_xxxxx_x_xx__xx__x, bool _xxx___xx__x__x_xxx____, bool _x____xx________x_x_xx_)
        {
            HashSet<Guid> __xxxxx_x_xxxx__xx_xx = new HashSet<Guid>();

            foreach (var _xx_xxxxxx___x___x_x in __xx__xxx_x_x__xx_xxxx)
                __xxxxx_x_xxxx__xx_xx.UnionWith(_xx__x_x_x_x_x____x_x_(_xx_xxxxxx___x___x_x,
                    _x__xx_xxxxx_x_xx__xx__x, _xxx___xx__x__x_xxx____, _x____xx________x_x_xx_));

            return __xxxxx_x_xxxx__xx_xx;
        }

        /// <summary>
        /// Returns the ids shared by the neighbourhoods of all selected thoughts, gathered to the
        /// given depth; no selection gives an empty set.
        /// </summary>
        public System.Collections.Generic.HashSet<System.Guid> _xxx_x_x__x__x_xxxxx_x_(int _xx__x_x_xx____xx_xxx)
        {
            System.Collections.Generic.HashSet<System.Guid> _x_x___xxxxx_x___xxxxxxx = new System.Collections.Generic.HashSet<System.Guid>();
            System.Collections.Generic.IReadOnlyList<System.Guid> _x_x_xxxxx______x_ = View.SelectedThoughtIds;
            if (_x_x_xxxxx______x_.Count > 0)
            {
                int _x___xx_x_x_x__xx_x = 0;
                foreach (System.Guid _xxxxxx_x___x_x__x in _x_x_xxxxx______x_)
                {
                    System.Collections.Generic.HashSet<System.Guid> __xx__x_xx__x___x__ = new System.Collections.Generic.HashSet<System.Guid>();
                    // A fresh set is passed for each selected id, so no state carries over from
                    // one selected thought to the next.
                    System.Collections.Generic.HashSet<System.Guid> _x_x_x_x_xxx__xx__x = _xxxxx_xx__xxxx_x_x_x(_xxxxxx_x___x_x__x, true, false, false, false, _xx__x_x_xx____xx_xxx, __xx__x_xx__x___x__);
                    // The counter only tells the first selected id apart: its neighbourhood seeds
                    // the result and every later one narrows it.
                    if (_x___xx_x_x_x__xx_x == 0)
                    {
                        _x_x___xxxxx_x___xxxxxxx.UnionWith(_x_x_x_x_xxx__xx__x);
                    }
                    else
                    {
                        System.Collections.Generic.HashSet<System.Guid> _xxxxx_x_xx_x_x__xx_ = new System.Collections.Generic.HashSet<System.Guid>();
                        _xxxxx_x_xx_x_x__xx_.UnionWith(_x_x___xxxxx_x___xxxxxxx.Intersect(_x_x_x_x_xxx__xx__x));
                        _x_x___xxxxx_x___xxxxxxx = _xxxxx_x_xx_x_x__xx_;
                    }

                    // Once the intersection is empty no later neighbourhood can add to it, so the
                    // remaining selected ids are skipped.
                    if (_x_x___xxxxx_x___xxxxxxx.Count == 0)
                        break;

                    _x___xx_x_x_x__xx_x++;
                }
            }
            return _x_x___xxxxx_x___xxxxxxx;
        }

        public System.Collections.Generic.List<_x__x__xx_____xx_xxx____> ____x__x_x_x_x____x_x(string ___x___x____x___xx__xx__, System.Collections.Generic.List<__x___x_x_xxx_x_xx_x> __xxx_x__xxxx____x_x_xxx)
        {
            List<WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.ISearchableEntity> _x_xx_xx___xx_x___x_x = new List<WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.ISearchableEntity>();

            // The list is copied into a list of the base interface type so the shared wrapper
            // below can take it.
            _x_xx_xx___xx_x___x_x.AddRange(__xxx_x__xxxx____x_x_xxx);

            return _x__x_x__xx_x_x_x_xxxx_(___x___x____x___xx__xx__, _x_xx_xx___xx_x___x_x);
        }

        /// <summary>
        /// Wraps each entity in a result object in input order; entities of the Thought kind are
        /// also added to Session.Links before being wrapped.
        /// </summary>
        private System.Collections.Generic.List<_x__x__xx_____xx_xxx____> _x__x_x__xx_x_x_x_xxxx_(string _xx___xx_xxxxxxx___x____, System.Collections.Generic.List<WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.ISearchableEntity> _xxxxxx_x_____x__xx___)
        {
            System.Collections.Generic.List<_x__x__xx_____xx_xxx____> __xx_x_xxx__x_x_x__x_x_ = new System.Collections.Generic.List<_x__x__xx_____xx_xxx____>();
            for (int _xx___x___xx__x_xx____ = 0; _xx___x___xx__x_xx____ < _xxxxxx_x_____x__xx___.Count; _xx___x___xx__x_xx____++)
            {
                WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.ISearchableEntity _x_xx_xx_x_x_x__x______ = _xxxxxx_x_____x__xx___[_xx___x___xx__x_xx____];
                if (_x_xx_xx_x_x_x__x______.SearchableEntityType == WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.ClientSearchableEntityKind.Thought)
                {
                    Session.Links.Add((WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.ILink)_x_xx_xx_x_x_x__x______);
                }
                __xx_x_xxx__x_x_x__x_x_.Add(_x__x__xx_____xx_xxx____.___xxx___x_x___xxxx_xxxx(_x_xx_xx_x_x_x__x______));
            }

            return __xx_x_xxx__x_x_x__x_x_;
        }
    }
}
