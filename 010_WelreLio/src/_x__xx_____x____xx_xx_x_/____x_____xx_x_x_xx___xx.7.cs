using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace WelreLio._x__xx_____x____xx_xx_x_ {
    public abstract partial class ____x_____xx_x_x_xx___xx {
        public _xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx.___x_xx_____x_____x____<_xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x___x_x_x__x___x_xxxxx.___x__x_______x___xx____> __x_x__x_x_x_xxx____xx_(Guid targetId, _xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx.______xx_xxx__x_xx_xx__x options, bool refresh = false) {
            // The scope is held only for the query and ends before the result is returned.
            using (_xxx__x_xx_x_x__xx_xxx_x.___x____xxx_xxx_xxx___x(null)) {
                // The id of the currently viewed item is passed as the source, alongside targetId.
                return __xx_____xx______xx_x_._x_x_xx__x__xx_x_______(__x___xxxx__x_x______x__, ((_xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x___xx___x___x_x_x___x_)__xx__x_x___xxx_x__xxxx_.___x__x____xx_x___x___).Id, targetId, options, refresh);
            }
        }
        public _xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx.___x_xx_____x_____x____<_xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x___x_x_x__x___x_xxxxx.___x__x_______x___xx____> ____xxx__x__xxxxxx__xxx_(List<Guid> ids, bool refresh) {
            return __xx_____xx______xx_x_._x___x__xx__x____xxxxx_(__x___xxxx__x_x______x__, ids, refresh);
        }
        public _xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx._x_xx__xxxxx___xxx___x__ ___xxxx___x_xx_x___x__(Guid id) {
            return __xx_____xx______xx_x_._____xxx__x_x__x__x_x___(__x___xxxx__x_x______x__, id);
        }
        /// <summary>
        /// Returns null for every mode except DayMask_Delinations, and callers take null as no
        /// delineation set. The set holds the SourceIds of the Delineation calendar events in the
        /// same date range. Duplicates collapse, and every such event must carry a SourceId, since
        /// .Value throws on null.
        /// </summary>
        private HashSet<Guid> GetDelineationIds(DateTime startDate, DateTime endDate, _xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._xx_x_____x_xx_xx_x___xx dayMode) {
            if (dayMode != _xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._xx_x_____x_xx_xx_x___xx.DayMask_Delinations) {
                return null;
            }
            return new HashSet<Guid>(_xx_x___x_xx_x______x(startDate, endDate, false).CalendarEvents.Where((_xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.__x___xx_xxxxxx__xx___x_ d) => d.SourceType == _xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.__x___xx_xxxxxx__xx___x_.__x_xx__xxx_x_x_xx_xx_xx.Delineation).Select((_xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.__x___xx_xxxxxx__xx___x_ d) => d.SourceId.Value));
        }
        public _xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx.__x__x__xx_xx____x_x_xx ___xx_x_x_xxxx_xxxxx_xx_(Guid thoughtId, List<Guid> includeIds, List<Guid> excludeIds, List<Guid> tagIds, DateTime startDate, DateTime endDate, _xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._xx_x_____x_xx_xx_x___xx dayMode, int maxResults, _xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.___x_x___xxxx__xx_x__xxx sortField, _xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._xx___x____xx____xx__x__ sortDirection, string filterText) {
            // Each range query gets the delineation set built for its own start, end and day mode.
            return __xx_____xx______xx_x_.______xx__x__xx_____x(__x_xx__xxxxx__xxxx_xx__._x___xxx_xx_xxx_x____xx, thoughtId, includeIds, excludeIds, tagIds, startDate, endDate, dayMode, maxResults, sortField, sortDirection, filterText, GetDelineationIds(startDate, endDate, dayMode));
        }
        public _xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx.__x__x__xx_xx____x_x_xx _xxx__xx_x_xxxxx__xx___x(Guid thoughtId, DateTime startDate, DateTime endDate, _xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._xx_x_____x_xx_xx_x___xx dayMode, int maxResults, _xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.___x_x___xxxx__xx_x__xxx sortField, _xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._xx___x____xx____xx__x__ sortDirection, string filterText) {
            return __xx_____xx______xx_x_._xxx_xxxx_xx_x__xx___xx_(__x_xx__xxxxx__xxxx_xx__._x___xxx_xx_xxx_x____xx, thoughtId, startDate, endDate, dayMode, maxResults, sortField, sortDirection, filterText, GetDelineationIds(startDate, endDate, dayMode));
        }
        public _xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx.__x__x__xx_xx____x_x_xx __xxxx_x___xxx___xxx___(Guid thoughtId, DateTime startDate, DateTime endDate, _xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._xx_x_____x_xx_xx_x___xx dayMode, int maxResults, _xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.___x_x___xxxx__xx_x__xxx sortField, _xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._xx___x____xx____xx__x__ sortDirection, string filterText) {
            return __xx_____xx______xx_x_._x__________xxxxx__x___x(__x_xx__xxxxx__xxxx_xx__._x___xxx_xx_xxx_x____xx, thoughtId, startDate, endDate, dayMode, maxResults, sortField, sortDirection, filterText, GetDelineationIds(startDate, endDate, dayMode));
        }
        public _xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx.__x__x__xx_xx____x_x_xx _x_x___x_xx_____x_x_x_x_(Guid thoughtId, DateTime startDate, DateTime endDate, _xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._xx_x_____x_xx_xx_x___xx dayMode, int maxResults, _xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.___x_x___xxxx__xx_x__xxx sortField, _xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._xx___x____xx____xx__x__ sortDirection, string filterText) {
            return __xx_____xx______xx_x_._xx_xx_x___xxx_x__x_x__x(__x_xx__xxxxx__xxxx_xx__._x___xxx_xx_xxx_x____xx, thoughtId, startDate, endDate, dayMode, maxResults, sortField, sortDirection, filterText, GetDelineationIds(startDate, endDate, dayMode));
        }
        public _xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx.__x__x__xx_xx____x_x_xx _xx__x_x__xx_________xxx(Guid thoughtId, _xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._xxxxx_xx___xxx_xx_xx__x kind, string name, int count, DateTime startDate, DateTime endDate, _xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._xx_x_____x_xx_xx_x___xx dayMode, int maxResults, _xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.___x_x___xxxx__xx_x__xxx sortField, _xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._xx___x____xx____xx__x__ sortDirection, string filterText) {
            return __xx_____xx______xx_x_.__xx___xxx______x_x__x__(__x_xx__xxxxx__xxxx_xx__._x___xxx_xx_xxx_x____xx, thoughtId, kind, name, count, startDate, endDate, dayMode, maxResults, sortField, sortDirection, filterText, GetDelineationIds(startDate, endDate, dayMode));
        }
        public _xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx.__x__x__xx_xx____x_x_xx _xx_x_xx_x____xx__xxx__(Guid thoughtId, DateTime startDate, DateTime endDate, _xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._xx_x_____x_xx_xx_x___xx dayMode, int maxResults, _xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.___x_x___xxxx__xx_x__xxx sortField, _xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._xx___x____xx____xx__x__ sortDirection, string filterText) {
            return __xx_____xx______xx_x_.___x_xxxxx_xxx_xxx____(__x_xx__xxxxx__xxxx_xx__._x___xxx_xx_xxx_x____xx, thoughtId, startDate, endDate, dayMode, maxResults, sortField, sortDirection, filterText, GetDelineationIds(startDate, endDate, dayMode));
        }
        /// <summary>
        /// This query takes no date range and no delineation set.
        /// </summary>
        public _xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx.__x__x__xx_xx____x_x_xx _xxxxxxxxxx_x_xx___x_(Guid thoughtId, int maxResults, _xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.___x_x___xxxx__xx_x__xxx sortField, _xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._xx___x____xx____xx__x__ sortDirection, string filterText) {
            return __xx_____xx______xx_x_._x_x_______x___xxxxxxx_x(__x_xx__xxxxx__xxxx_xx__._x___xxx_xx_xxx_x____xx, thoughtId, maxResults, sortField, sortDirection, filterText);
        }
        /// <summary>
        /// This one takes a date range but passes no delineation set.
        /// </summary>
        public _xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx.__x__x__xx_xx____x_x_xx ____xx_xx__xxxxx__xx____(Guid thoughtId, DateTime startDate, DateTime endDate, _xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._xx_x_____x_xx_xx_x___xx dayMode, int maxResults, _xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.___x_x___xxxx__xx_x__xxx sortField, _xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._xx___x____xx____xx__x__ sortDirection, string filterText) {
            return __xx_____xx______xx_x_._x_xxx___________x_x_(__x_xx__xxxxx__xxxx_xx__._x___xxx_xx_xxx_x____xx, thoughtId, startDate, endDate, dayMode, maxResults, sortField, sortDirection, filterText);
        }
        /// <summary>
        /// One page is fetched, and its items are then loaded through the same list call used in
        /// history navigation, with true.
        /// </summary>
        public _xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx._xxxxx_x_xxx___xxxxxx___ ______x_______xx___x_xx_(Guid thoughtId, int pageIndex, int pageSize) {
            _xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx._x_x_xxxxxxxxx___x_xx__ result = __xx_____xx______xx_x_._xx_x__xxx_x_x_x_xxxxx_(thoughtId, pageIndex, pageSize);
            return _xxxxxx_x___xxxx_xxxxxx(result._x______x__x_xx_x_xxx_x, true);
        }
        /// <summary>
        /// The caller keeps ownership of the stream. It is not disposed here, and the follow-up
        /// call made by the file overload is not run.
        /// </summary>
        public void __xxx__x_x_x_xx____x_x_(Guid attachmentId, Stream stream) {
            __xx_____xx______xx_x_._x___x_xxxx____x_x_x___(__x_xx__xxxxx__xxxx_xx__._x___xxx_xx_xxx_x____xx, attachmentId, stream);
        }
        /// <summary>
        /// File.OpenRead throws if the path is missing. The stream is closed before the follow-up
        /// call, and that call is skipped if storing throws.
        /// </summary>
        public void __xxx__x_x_x_xx____x_x_(Guid attachmentId, string filePath) {
            using (FileStream stream = File.OpenRead(filePath)) {
                __xx_____xx______xx_x_._x___x_xxxx____x_x_x___(__x_xx__xxxxx__xxxx_xx__._x___xxx_xx_xxx_x____xx, attachmentId, stream);
            }
            _____xx______xxx_x_xxx(_xxx_x_xx____x____x_x__(attachmentId));
        }
        /// <summary>
        /// An unchanged value returns early, so the store call and the refresh run only on a real
        /// change.
        /// </summary>
        public void _x____xx__x_x_xxx__x___(bool value) {
            if (_x___xxxxxxxx_xxxxx_x___ == value) {
                return;
            }
            _x___xxxxxxxx_xxxxx_x___ = value;
            _xxxx_xxxxxx__xx__xxxx._x____xxxxxxx_xx__xx_xx_(__x_xx__xxxxx__xxxx_xx__);
            RefreshAfterVisibilityChange();
        }
        /// <summary>
        /// Same early return as the other toggle. The field is set before the refresh because the
        /// refresh reads it.
        /// </summary>
        public void ___x__x_x____x_x__xx____(bool value) {
            if (_x__x__xxx_x_x__x_xx_xx_ == value) {
                return;
            }
            _x__x__xxx_x_x__x_xx_xx_ = value;
            _xxxx_xxxxxx__xx__xxxx._x____xxxxxxx_xx__xx_xx_(__x_xx__xxxxx__xxxx_xx__);
            RefreshAfterVisibilityChange();
            // The message appears only when this flag is turned on, never when it is turned off.
            if (_x__x__xxx_x_x__x_xx_xx_) {
                _xxxxx_xxxx__x_xx____x._x__x__xxx__x__x__x_x__x message = _xxxxx_xxxx__x_xx____x._x__x__xxx__x__x__x_x__x.__x_x_xx_______x_x_x_x_x(_xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(_____x_x__x__x_x__x__xxx("ÙþÑÚÑÐÛë\u009C¡³\u0097\u0089\u009B\u0093©mcf}I\\\\~T /77", "\u0003Cêc\u001AúTéô\u008E|+æïA"), 0, false), _x_xx__x_xx__x_xx_xxxx_, _xxxxx_xxxx__x_xx____x._x__x__xxx__x__x__x_x__x._xxxxxxx_x__x__x_x__.None, _xxxxx_xxxx__x_xx____x._x_xx_x_xxx_x_xxxxxx_x_x.Auto);
                _x__x___xxxxx_x_xx___xxx._x___xxx_x_xxxxxx_x_x__x(message);
            }
        }
        /// <summary>
        /// Called after either visibility flag changes, and only once the new value is stored,
        /// because every check here reads the two fields. When the current item or the viewed item
        /// has just become hidden, this moves to the most recent history entry that is still
        /// visible. Otherwise it reloads the current item in place.
        /// </summary>
        private void RefreshAfterVisibilityChange() {
            bool reloadActive = false;
            // With forgotten items shown and ACType 1 items not hidden, these filters hide
            // nothing, so a reload is enough.
            if (_x___xxxxxxxx_xxxxx_x___ && !_x__x__xxx_x_x__x_xx_xx_) {
                reloadActive = true;
            } else {
                Guid? targetId = null;
                _xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_x__xxxx_xxxx_____x fallbackThought = null;
                bool mustNavigate = false;
                bool activeHidden = false;
                bool referenceView = false;
                if (!_x___xxxxxxxx_xxxxx_x___) {
                    // A null current item counts as not hidden.
                    activeHidden |= _xx__xx_xxxxx__x_xxx__x?.ForgottenDateTime.HasValue ?? false;
                    // The viewed item is checked only in the view mode compared here. In any other
                    // mode only the current item matters.
                    bool viewedHidden = activeHidden
                        || (__xx__x_x___xxx_x__xxxx_._x_xxx__x___x___x_____x_.ViewMode == _x__xx_____x____xx_xx_x_._x_______xx_xx__x___xxxx._xx__xx_x_x_xxxx_xxxx__._x___xxxxxxx_xx__xx_x_x
                            && (__xx__x_x___xxx_x__xxxx_.___x__x____xx_x___x___?.ForgottenDateTime.HasValue ?? false));
                    mustNavigate |= viewedHidden;
                }
                if (_x__x__xxx_x_x__x_xx_xx_) {
                    activeHidden |= _xx__xx_xxxxx__x_xxx__x.ACType == 1;
                    referenceView = __xx__x_x___xxx_x__xxxx_._x_xxx__x___x___x_____x_.ViewMode == _x__xx_____x____xx_xx_x_._x_______xx_xx__x___xxxx._xx__xx_x_x_xxxx_xxxx__._x___xxxxxxx_xx__xx_x_x;
                    // && binds tighter than ||. Navigation is needed when the current item is
                    // hidden, or when in that view mode the viewed item has ACType 1.
                    mustNavigate |= activeHidden || referenceView && __xx__x_x___xxx_x__xxxx_.___x__x____xx_x___x___.ACType == 1;
                }
                if (mustNavigate) {
                    List<Guid> history = __xx__x_x__xx_x_xx____._______x_x___xxxxxxx_();
                    // This filter mirrors the two flags. Forgotten items stay only while the first
                    // flag is set, and ACType 1 items are dropped while the second is set.
                    List<_xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_x__xxxx_xxxx_____x> visibleThoughts = _xxxxxx_x___xxxx_xxxxxx(history, true).Thoughts
                        .Where((_xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_x__xxxx_xxxx_____x thought) => (_x___xxxxxxxx_xxxxx_x___ || !thought.ForgottenDateTime.HasValue) && (!_x__x__xxx_x_x__x_xx_xx_ || thought.ACType != 1))
                        .ToList();
                    // History is walked from index 0, and the first visible entry wins. The target
                    // id comes from the history accessor at that index, not from the matched item.
                    for (int index = 0; index < history.Count; index++) {
                        fallbackThought = visibleThoughts.FirstOrDefault((_xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_x__xxxx_xxxx_____x thought) => ((_xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x___xx___x___x_x_x___x_)thought).Id == history[index]);
                        if ((object)fallbackThought != null) {
                            targetId = __xx__x_x__xx_x_xx____._xxxxx_x__xxxx__xx___xxx(index).Value;
                            break;
                        }
                    }
                    // If no history entry is visible, the fixed id is used, and fallbackThought
                    // stays null.
                    if (!targetId.HasValue) {
                        targetId = __x_xx__xxxxx__xxxx_xx__._xx__xx__xxx__x_x___xx_;
                    }
                }
                if (targetId.HasValue) {
                    // If the current item itself is hidden, the whole view navigates by id.
                    // Otherwise only the viewed item is swapped, and the current item is kept.
                    if (activeHidden) {
                        ___xxxx_x_x__xx__x____(targetId.Value, true, null);
                    } else {
                        __xx__x_x___xxx_x__xxxx_._x_xxx__xx_x_x_xxx___x_x(fallbackThought);
                    }
                } else {
                    // Nothing needs to move, so the current item is reloaded instead.
                    reloadActive = true;
                }
            }
            // The reload is skipped when there is no current item.
            if (reloadActive && (object)_xx__xx_xxxxx__x_xxx__x != null) {
                __xx___xxx______x____x_(((_xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x___xx___x___x_x_x___x_)_xx__xx_xxxxx__x_xxx__x).Id, true, false);
                __xx__x_x___xxx_x__xxxx_.__xxx_x___xxxxx_x__xxx_x();
            }
        }
        public _xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx.__xx____xxx_x_x____xx__x ____xx____xxx_xx_xx_(string name, Guid thoughtId) {
            return __xx_____xx______xx_x_.__x_x__x__xx_xxx____xx_x(__x_xx__xxxxx__xxxx_xx__._x___xxx_xx_xxx_x____xx, thoughtId, name);
        }
        public _xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx.__xx____xxx_x_x____xx__x _xx__xxxxxx__x__x_xx___(Guid thoughtId, _x_____xx_x___x_x_xx_._____x____xx_xxxxxxxxx_? kind) {
            return __xx_____xx______xx_x_._xx_x_x_x__xxxx_x_x__x__(__x_xx__xxxxx__xxxx_xx__._x___xxx_xx_xxx_x____xx, thoughtId, kind);
        }
        public _xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx.__xx____xxx_x_x____xx__x _x___x_xxxx__xx__xxx____(int number, Guid thoughtId) {
            return __xx_____xx______xx_x_.__xxxxxxxx_xxxx_xx___x(__x_xx__xxxxx__xxxx_xx__._x___xxx_xx_xxx_x____xx, thoughtId, number);
        }
    }
}
