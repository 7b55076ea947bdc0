/*
 * Forwards a set of queries and updates to _x__xx______x____xx__x__, most of them passing
 * ____x_x___x__x_xx___x_xx.___x__x_xxx__xx_x__xxxx_ as the first argument. Most of the date-ranged
 * queries also pass a set of calendar-linked ids, which __xxx_x__x___xx_x___xx_ builds only when
 * the date type is Calendar. The two flag setters share one pattern: they ignore an unchanged
 * value, store the new one, notify _xx__xxx_x_xx__xx_x_x_xx and then call
 * _x___x__xx_x__x___xxx_xx. That method decides what to show next: an on-screen thought that is
 * still visible under the new flags, a fallback id, or the current thought reached through
 * _x_xxx___x____x_x_x__.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio.__xxx_x__xxx_x____x_x___._x_xx__x___x__x_x___x_x_;
using WelreLio._x_xx__xx_____xxx___x__x;
using WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x;
using WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx;

namespace WelreLio.__xxx_x__xxx_x____x_x___
{
    public abstract partial class _xx_x___xx_xx____xx_xxx_
    {
        public _x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx.__x_xxx___x_x_xxxxx__xx<_x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._x__x_x____xx____xx_xx_._x___x_xxxx_x_x___xxx_x> _x____xxx_xx_x_x_xxxxx_x(List<Guid> ids, bool withThoughts)
        {
            // Unlike the other forwarders, this one passes _xx__x___x__x__xx____x_ rather than
            // ____x_x___x__x_xx___x_xx.___x__x_xxx__xx_x__xxxx_ as the first argument.
            return _x__xx______x____xx__x__.___x___x__x__x__xx_x_x_x(_xx__x___x__x__xx____x_, ids, withThoughts);
        }

        public _x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx._xxxxxxx_xxx__xx___x__x_ _xxxx_xx_____x_xxx__xx_(Guid id)
        {
            return _x__xx______x____xx__x__._x____xx_x__x_x_xx_x_xxx(_xx__x___x__x__xx____x_, id);
        }

        /// <summary>
        /// Returns null for every date type except Calendar, so callers pass either null or a set
        /// of thought ids that have calendar events in the range. The set's SourceId values come
        /// from events of SourceType Thought, and repeated ids collapse into one entry.
        /// SourceId.Value throws if such an event has no SourceId.
        /// </summary>
        private HashSet<Guid> __xxx_x__x___xx_x___xx_(DateTime dateFrom, DateTime dateTo, __xx______x__xxxx___ dateType)
        {
            if (dateType != __xx______x__xxxx___.Calendar)
                return null;

            // The third argument is passed as false for every call from this method.
            return new HashSet<Guid>(_x_x_xx__x__xx_xx_xxx___(dateFrom, dateTo, false).CalendarEvents
                .Where(calendarEvent => calendarEvent.SourceType == ______xxxxx_xxx__x___x_x._xxx_xxxx_xxxxx____xx___.Thought)
                .Select(calendarEvent => calendarEvent.SourceId.Value));
        }

        public _x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx._xx____xx___xxxx____xx_ _x___x____x_x_xx___xx_(Guid id, List<Guid> tagIds, List<Guid> typeIds, List<Guid> thoughtIds, DateTime dateFrom, DateTime dateTo, __xx______x__xxxx___ dateType, int count, _xxxx__xxxxxx_xx__x_____ sortBy, _xx___xxx_x__x_x__x__x__ sortDirection, string searchText)
        {
            // The trailing argument is recomputed from the same date range and date type, so it is
            // null unless dateType is Calendar.
            return _x__xx______x____xx__x__._x___xx____xx_x_xxx_x_(____x_x___x__x_xx___x_xx.___x__x_xxx__xx_x__xxxx_, id, tagIds, typeIds, thoughtIds, dateFrom, dateTo, dateType, count, sortBy, sortDirection, searchText, __xxx_x__x___xx_x___xx_(dateFrom, dateTo, dateType));
        }

        public _x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx._xx____xx___xxxx____xx_ ___x_x__xx_x_x_x____x__(Guid id, DateTime dateFrom, DateTime dateTo, __xx______x__xxxx___ dateType, int count, _xxxx__xxxxxx_xx__x_____ sortBy, _xx___xxx_x__x_x__x__x__ sortDirection, string searchText)
        {
            return _x__xx______x____xx__x__._xx_xx__xx__xxxx_xx__x__(____x_x___x__x_xx___x_xx.___x__x_xxx__xx_x__xxxx_, id, dateFrom, dateTo, dateType, count, sortBy, sortDirection, searchText, __xxx_x__x___xx_x___xx_(dateFrom, dateTo, dateType));
        }

        public _x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx._xx____xx___xxxx____xx_ _xxxx_x__x_____xx_xxxxx(Guid id, DateTime dateFrom, DateTime dateTo, __xx______x__xxxx___ dateType, int count, _xxxx__xxxxxx_xx__x_____ sortBy, _xx___xxx_x__x_x__x__x__ sortDirection, string searchText)
        {
            return _x__xx______x____xx__x__._x_xxxxxx_xx_x_x_xxx_xx(____x_x___x__x_xx___x_xx.___x__x_xxx__xx_x__xxxx_, id, dateFrom, dateTo, dateType, count, sortBy, sortDirection, searchText, __xxx_x__x___xx_x___xx_(dateFrom, dateTo, dateType));
        }

        public _x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx._xx____xx___xxxx____xx_ ___x_xxx____x___x__xxxx_(Guid id, DateTime dateFrom, DateTime dateTo, __xx______x__xxxx___ dateType, int count, _xxxx__xxxxxx_xx__x_____ sortBy, _xx___xxx_x__x_x__x__x__ sortDirection, string searchText)
        {
            return _x__xx______x____xx__x__._xxxx_x__xxx_xxxxx_x___(____x_x___x__x_xx___x_xx.___x__x_xxx__xx_x__xxxx_, id, dateFrom, dateTo, dateType, count, sortBy, sortDirection, searchText, __xxx_x__x___xx_x___xx_(dateFrom, dateTo, dateType));
        }

        public _x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx._xx____xx___xxxx____xx_ ___________x___xx_xx_xxx(Guid id, __xx__xxx_x_x_____xx__ kind, string name, int number, DateTime dateFrom, DateTime dateTo, __xx______x__xxxx___ dateType, int count, _xxxx__xxxxxx_xx__x_____ sortBy, _xx___xxx_x__x_x__x__x__ sortDirection, string searchText)
        {
            return _x__xx______x____xx__x__._x_xx_x_x____xx_x____x(____x_x___x__x_xx___x_xx.___x__x_xxx__xx_x__xxxx_, id, kind, name, number, dateFrom, dateTo, dateType, count, sortBy, sortDirection, searchText, __xxx_x__x___xx_x___xx_(dateFrom, dateTo, dateType));
        }

        public _x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx._xx____xx___xxxx____xx_ __xx__x_x__xx_xxxx__x(Guid id, DateTime dateFrom, DateTime dateTo, __xx______x__xxxx___ dateType, int count, _xxxx__xxxxxx_xx__x_____ sortBy, _xx___xxx_x__x_x__x__x__ sortDirection, string searchText)
        {
            return _x__xx______x____xx__x__._x__xxxx_____xxx_x__x_x(____x_x___x__x_xx___x_xx.___x__x_xxx__xx_x__xxxx_, id, dateFrom, dateTo, dateType, count, sortBy, sortDirection, searchText, __xxx_x__x___xx_x___xx_(dateFrom, dateTo, dateType));
        }

        /// <summary>
        /// Takes no date range, so unlike the methods above it passes no calendar id set.
        /// </summary>
        public _x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx._xx____xx___xxxx____xx_ ____x_xx_xxx_xx_xxxxx__(Guid id, int count, _xxxx__xxxxxx_xx__x_____ sortBy, _xx___xxx_x__x_x__x__x__ sortDirection, string searchText)
        {
            return _x__xx______x____xx__x__._xx__xx_x_x_xx_xxxx_xx_x(____x_x___x__x_xx___x_xx.___x__x_xxx__xx_x__xxxx_, id, count, sortBy, sortDirection, searchText);
        }

        /// <summary>
        /// Takes a date range and date type, but unlike the date-ranged methods above it does not
        /// add the calendar id set.
        /// </summary>
        public _x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx._xx____xx___xxxx____xx_ ___x__xx____x_x______xx_(Guid id, DateTime dateFrom, DateTime dateTo, __xx______x__xxxx___ dateType, int count, _xxxx__xxxxxx_xx__x_____ sortBy, _xx___xxx_x__x_x__x__x__ sortDirection, string searchText)
        {
            return _x__xx______x____xx__x__.__x__x_x__x___xx__x___(____x_x___x__x_xx___x_xx.___x__x_xxx__xx_x__xxxx_, id, dateFrom, dateTo, dateType, count, sortBy, sortDirection, searchText);
        }

        public _x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx._x____xx_xxx_____xxx__x __x_xxxx__xx_xxx___x_x(Guid id, int offset, int count)
        {
            // Paging is handled by the call: offset and count go straight through, and only the
            // ___x_x__xxxxxx____x_x_x part of its result is used.
            var result = _x__xx______x____xx__x__.___xxxxx_____xxx_xxxxx_x(id, offset, count);
            // The result is re-fetched through _xxx___x_xx_xx____x_xx_x with true as the second
            // argument, the same flag _x___x__xx_x__x___xxx_xx uses when it loads on-screen
            // thoughts.
            return _xxx___x_xx_xx____x_xx_x(result.___x_x__xxxxxx____x_x_x, true);
        }

        /// <summary>
        /// Only forwards the stream. The stream belongs to the caller, and unlike the path overload
        /// this one does not follow up with _xx_xxxxx__x_x_______xx_.
        /// </summary>
        public void _x__x__x__xx_x_______xxx(Guid thoughtId, Stream iconStream)
        {
            _x__xx______x____xx__x__._xxxxx_x_x_xxxx_xxx_xx__(____x_x___x__x_xx___x_xx.___x__x_xxx__xx_x__xxxx_, thoughtId, iconStream);
        }

        public void _x__x__x__xx_x_______xxx(Guid thoughtId, string iconPath)
        {
            // The using block disposes the file stream as soon as the call returns, before the
            // follow-up step. File.OpenRead throws if the path cannot be opened, and then nothing
            // is forwarded.
            using (var iconStream = File.OpenRead(iconPath))
            {
                _x__xx______x____xx__x__._xxxxx_x_x_xxxx_xxx_xx__(____x_x___x__x_xx___x_xx.___x__x_xxx__xx_x__xxxx_, thoughtId, iconStream);
            }

            // Runs only after the stream overload's work has completed, passing the value that
            // __x__x__x_xx_x_x_x_xxx_x returns for the same thoughtId.
            _xx_xxxxx__x_x_______xx_(__x__x__x_xx_x_x_x_xxx_x(thoughtId));
        }

        /// <summary>
        /// Setter for _x_x___xx__xx_xxx___xxx. Setting the same value is a no-op, so the
        /// notification and the reselection happen only on a real change.
        /// </summary>
        public void _xxx_xxx_xxx__xx__xxxxxx(bool value)
        {
            if (_x_x___xx__xx_xxx___xxx == value)
                return;

            _x_x___xx__xx_xxx___xxx = value;

            _xx__xxx_x_xx__xx_x_x_xx.__x___x___xx_xxxxx____(____x_x___x__x_xx___x_xx);

            // This runs after the field has been updated, because _x___x__xx_x__x___xxx_xx reads
            // both flag fields to choose its target.
            _x___x__xx_x__x___xxx_xx();
        }

        /// <summary>
        /// Setter for _xxxxx__x_____x_. It follows the same no-op, store, notify and reselect steps
        /// as the setter above, and it also sends one output message, but only when the flag turns
        /// on.
        /// </summary>
        public void ___xx_xx_x______xx___xxx(bool value)
        {
            if (_xxxxx__x_____x_ == value)
                return;

            _xxxxx__x_____x_ = value;

            _xx__xxx_x_xx__xx_x_x_xx.__x___x___xx_xxxxx____(____x_x___x__x_xx___x_xx);

            _x___x__xx_x__x___xxx_xx();

            if (_xxxxx__x_____x_)
            {
                // The message text comes from the encoded string through __x_x_xxxx__x_xx_xxxx_xx
                // and GetText. It is built with the remove option and AllPeople, together with
                // _xxxx__xxxx___x_xxx___x_.
                var outputArgs = _x_xxxxx___xxxx_x__x_x.___xxxx_xxxxxx___x_x__x(_x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(__x_x_xxxx__x_xx_xxxx_xx("`QH1(72p5\u001E\u001A\u000CàüêÂõËÞÕÑ´´\u0086¼¸\u0087\u008F\u009F", ""), 0, false), _xxxx__xxxx___x_xxx___x_, _x_xxxxx___xxxx_x__x_x.__x_xxxxx___xxx__x__.remove, _x_xx__xx_____xxx___x__x.___x___xx_xx__x____xx_xx.AllPeople);
                ____xx_x_x____xxx_______._xx_x_x_x_x_xx__xxxxxx_x(outputArgs);
            }
        }

        /// <summary>
        /// Chooses what to show after a flag change. With _x_x___xx__xx_xxx___xxx on and
        /// _xxxxx__x_____x_ off, it goes straight to the current thought. Otherwise it may search
        /// the screen for a thought still visible under the new flags. For example, with both flags
        /// off and the current thought forgotten, sendingStem and searchOnScreen are both true, and
        /// the first on-screen thought that is not forgotten is sent through
        /// ___x__x__xx__xxxxx__xxxx.
        /// </summary>
        private void _x___x__xx_x__x___xxx_xx()
        {
            var createThought = false;
            if (_x_x___xx__xx_xxx___xxx && !_xxxxx__x_____x_)
            {
                createThought = true;
            }
            else
            {
                Guid? id = null;

                var targetReceptor = default(_xxx_xxx__xxx___xx_x___x);

                var sendingStem = false;
                var searchOnScreen = false;

                if (!_x_x___xx__xx_xxx___xxx)
                {
                    // When _x_x___xx__xx_xxx___xxx is off, a current thought with
                    // ForgottenDateTime set counts as hidden. A null current thought gives false
                    // here.
                    sendingStem = _xxx__x__xxx_xx__xx_____?.ForgottenDateTime.HasValue == true;
                    // && binds tighter than ||, so this is true when sendingStem is true, or when
                    // the view mode matches and the other tracked thought is forgotten.
                    searchOnScreen = sendingStem ||
                                     _xx__x__xxxxxxxx___xx.__xxxx___xxxxx________.ViewMode == __x_xxxx__xx_xxxx_x____x.____xx_x___xx__x____._xx_x_______x____xx_xx_x &&
                                     _xx__x__xxxxxxxx___xx._______x__xx_x_____xxxx_?.ForgottenDateTime.HasValue == true;
                }

                if (_xxxxx__x_____x_)
                {
                    sendingStem |= _xxx__x__xxx_xx__xx_____.ACType == 1;
                    searchOnScreen |= sendingStem ||
                                      _xx__x__xxxxxxxx___xx.__xxxx___xxxxx________.ViewMode == __x_xxxx__xx_xxxx_x____x.____xx_x___xx__x____._xx_x_______x____xx_xx_x &&
                                      _xx__x__xxxxxxxx___xx._______x__xx_x_____xxxx_.ACType == 1;
                }

                if (searchOnScreen)
                {
                    var screenIds = _x___x__x_xx__xxxx_x_xxx._xxxx__xxxx_x_xxxxx_x();

                    // Keeps only the thoughts that stay visible under the current flags. A
                    // forgotten thought survives only if _x_x___xx__xx_xxx___xxx is on, and one
                    // with ACType 1 survives only if _xxxxx__x_____x_ is off.
                    var userThoughts = _xxx___x_xx_xx____x_xx_x(screenIds, true).Thoughts
                        .Where(thought =>
                            (_x_x___xx__xx_xxx___xxx || !thought.ForgottenDateTime.HasValue) &&
                            (!_xxxxx__x_____x_ || thought.ACType != 1)
                        ).ToList();

                    // Screen order sets priority: the first index whose id is in the filtered list
                    // wins.
                    for (var i = 0; i < screenIds.Count; i++)
                    {
                        targetReceptor = userThoughts.FirstOrDefault(ut => ut.Id == screenIds[i]);
                        if (targetReceptor != null)
                        {
                            // The chosen id comes from the indexed lookup for position i, not from
                            // screenIds[i] itself.
                            id = _x___x__x_xx__xxxx_x_xxx._x_x_xxxx_xx_xxxxx__xxx(i).Value;
                            break;
                        }
                    }

                    //There were no thoughts on screen from the user
                    if (id == null)
                        id = ____x_x___x__x_xx___x_xx._x_x___x_xxx__x_x__x_xxx;
                }

                // id stays null when searchOnScreen was false, or when both the screen search and
                // the fallback gave no id. Either case falls through to the current thought.
                if (id != null)
                {
                    // When the fallback id was used, targetReceptor is still null from the last
                    // FirstOrDefault, and that null is what reaches the else branch.
                    if (sendingStem)
                        ___x__x__xx__xxxxx__xxxx(id.Value, true, null);
                    else
                        _xx__x__xxxxxxxx___xx._xxxx__xx_x_xx_xxx_x___(targetReceptor);
                }
                else
                {
                    createThought = true;
                }
            }

            if (createThought)
            {
                // There is nothing to go to without a current thought, so this returns without
                // doing anything.
                if (_xxx__x__xxx_xx__xx_____ is null) return;
                // The activation runs before ___xxxx_x_xxxxx_, so that call runs after the current
                // thought's id has been passed on with the flags true and false.
                _x_xxx___x____x_x_x__(_xxx__x__xxx_xx__xx_____.Id, true, false);
                _xx__x__xxxxxxxx___xx.___xxxx_x_xxxxx_();
            }
        }

        /// <summary>
        /// Here the argument order is swapped: thoughtId goes before fileName in the forwarded
        /// call.
        /// </summary>
        public _x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx._x_xxx___x__x_xxxx___x_ _____xx_xxxx_xx__x__xxxx(string fileName, Guid thoughtId)
        {
            return _x__xx______x____xx__x__.__x__xx_xxxxx_xxx_xx(____x_x___x__x_xx___x_xx.___x__x_xxx__xx_x__xxxx_, thoughtId, fileName);
        }

        public _x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx._x_xxx___x__x_xxxx___x_ __x___xx___xxx_xxxx_(Guid neuronId, _x__xx__xx_____x_x_xxxxx._xx__xxxxx_x___x____? _x___x_x__x_xxx__x___xx_)
        {
            return _x__xx______x____xx__x__._xxx_xx_x____xx_xxxx_xxx(____x_x___x__x_xx___x_xx.___x__x_xxx__xx_x__xxxx_, neuronId, _x___x_x__x_xxx__x___xx_);
        }

        /// <summary>
        /// As in the next method, height is moved after thoughtId when it is forwarded.
        /// </summary>
        public _x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx._x_xxx___x__x_xxxx___x_ _x_x____xxx_xxx______xxx(int height, Guid thoughtId)
        {
            return _x__xx______x____xx__x__._______xxxxx____xx__x(____x_x___x__x_xx___x_xx.___x__x_xxx__xx_x__xxxx_, thoughtId, height);
        }

        public _x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx._x_xxx___x__x_xxxx___x_ _xxx_xx__x_x_x___xx___(int height, Guid thoughtId)
        {
            return _x__xx______x____xx__x__.__x_xxxx___x_xx__x____(____x_x___x__x_xx___x_xx.___x__x_xxx__xx_x__xxxx_, thoughtId, height);
        }

        public _x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx._x_xxx___x__x_xxxx___x_ _______x__x_xxx___x__x__(Guid thoughtId, Guid attachmentId)
        {
            return _x__xx______x____xx__x__._x_xxxx__xx__x_______xxx(____x_x___x__x_xx___x_xx.___x__x_xxx__xx_x__xxxx_, thoughtId, attachmentId);
        }

        /// <summary>
        /// Only the icon URL is forwarded, with no thought id, unlike the icon setters above.
        /// </summary>
        public _x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx._x_xxx___x__x_xxxx___x_ _x_x_xx____xxxx_______x(string iconUrl)
        {
            return _x__xx______x____xx__x__._xx_x_x___x____xx____x_(____x_x___x__x_xx___x_xx.___x__x_xxx__xx_x__xxxx_, iconUrl);
        }
    }
}
