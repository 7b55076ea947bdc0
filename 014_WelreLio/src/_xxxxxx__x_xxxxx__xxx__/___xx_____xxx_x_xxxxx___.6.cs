/*
 * Takes a list of calendar events and may ask the user how recurring occurrences should be
 * handled. It narrows the list to match, then passes each chosen event, with the chosen scope, to
 * one per-event operation on the session. The user's choice sets a scope value and decides whether
 * recurring events are kept at all. The scope then picks one of three selection rules. Progress is
 * reported after each event, and the returned count can differ from the number of operations
 * performed.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace WelreLio._xxxxxx__x_xxxxx__xxx__
{
    public partial class ___xx_____xxx_x_xxxxx___ {


        /// <summary>
        /// Returns a result whose Item is the computed count. Progress may be null, in which case
        /// nothing is reported.
        /// </summary>
        public _x_x_xxxx___x__xxxx__xx.ClientValueResult<int> ____xxxxx_x___xxxx_x__x( _xx_xxxx___xx_x_xxxxxx_x session , List<____xx_xxxxx__x__xx_.BrainCalendarEvent> events,  Action<int> progress ) {

            _x_x_xxxx___x__xxxx__xx.ClientValueResult<int> result = new _x_x_xxxx___x__xxxx__xx.ClientValueResult<int> ();

            int count = 0;

            // Cleared only when the user picks the skip option or the prompt returns null.
            bool includeRecurring = true;

            session._x_xxxxxxxx__xx__xxx_xx( __x___xx____x___xx_xxx_x( " \u0012çå¿ÜúÊÈÀÞ\u0081¨¼²°\u0081\u008D\u0081¿tl~cm", "\u0099¬\u0087§¥í)M+" ) );

            // This initial scope is kept when no event is a recurring instance or when the user
            // picks the default option.
            ____xx_xxxxx__x__xx_.____xxx____xx_____xxxxxx scope = ____xx_xxxxx__x__xx_.____xxx____xx_____xxxxxx._____x_xxxxxx_x_xxxx_x_;

            List<____xx_xxxxx__x__xx_.BrainCalendarEvent> selected;

            // The prompt appears only if at least one event is flagged as a recurring instance.
            // Otherwise the default-scope branch below handles all events.
            if ( events.Any( item => item.IsRecurringInstance) ) {

                string defaultChoice = _x___x_xx____xxx_x_xxx__.GetText( __x___xx____x___xx_xxx_x( "2\u0004\u0019\u001Eîàþò°æÄÒÔ¦\u00AD\u0080¸±\u009D¿\u009A\u0090rMyssP{^L2&\"", "QºD\u0016ä²³j²-â-R\u0019" ) );

                string earliestChoice = _x___x_xx____xxx_x_xxx__.GetText( __x___xx____x___xx_xxx_x( ".èåêúôÊÎ\u009Cú¨¦\u00A0²¹¢\u0086\u009D¾okbzkJDV}I## (" , "B\u008EÑ×-\"Õ\u0098I" ) );

                string seriesChoice = _x___x_xx____xxx_x_xxx__.GetText( __x___xx____x___xx_xxx_x( "ÖàýòòÌÂÖ\u0094\u0082\u00A0®¸º\u0081ª\u009E\u0095U`jSkAEFJ" , "û¯\u0016À@F" ) );

                string skipChoice = _x___x_xx____xxx_x_xxx__.GetText( __x___xx____x___xx_xxx_x( "±\u0085\u009E\u009Fn`~r0kC]_" , "\u0011øyb_à¨" ) );

                // The returned string is compared by value with the four option texts, so those
                // texts must be distinct for the branches below to tell them apart.
                string choice = _x_xxx_x_xxx__x__x__xxx._x___xx_xx____x____x_( _x___x_xx____xxx_x_xxx__.GetText( __x___xx____x___xx_xxx_x( "" , ":|ÁÎ^sn\u000E\u00888R>ÍË\u001C´" ) ) , _x___x_xx____xxx_x_xxx__.GetText( __x___xx____x___xx_xxx_x( "D~s@@ZT$f\u000B31\u0001\u001F\u001B\u0017çÊûùèÊÚÝÝí£®¡©\u0090\u0080\u009E\u0090·h~`zLJUD" , "ÖÛuç\u0006Ø" ) ) , skipChoice , defaultChoice , earliestChoice , seriesChoice );

                if ( choice == skipChoice || choice == null ) {

                    includeRecurring = false;

                } else if ( choice == seriesChoice ) {

                    scope = ____xx_xxxxx__x__xx_.____xxx____xx_____xxxxxx._xx___xxxxx_xx__x_xx_xxx;

                } else if ( choice == earliestChoice ) {

                    scope = ____xx_xxxxx__x__xx_.____xxx____xx_____xxxxxx.__x____x_xxx_x_x_x_x__;

                }

            }

            selected = new List<____xx_xxxxx__x__xx_.BrainCalendarEvent> ();

            if ( includeRecurring ) {

                // Keeps, for each series, only the occurrences with the earliest local start. For
                // example, series S with starts at 9:00 and 10:00 keeps just the 9:00 event, but
                // two occurrences sharing the earliest start are both kept. Events without a
                // series id are always kept.
                if ( scope == ____xx_xxxxx__x__xx_.____xxx____xx_____xxxxxx.__x____x_xxx_x_x_x_x__ ) {

                    foreach ( ____xx_xxxxx__x__xx_.BrainCalendarEvent current in events) {

                        if ( current.RecurringEventId.HasValue ) {

                            if ( !events.Any( other => ( (Func<bool>)( () => {

                                if ( other.Id != current.Id ) {

                                    Guid? otherSeries = other.RecurringEventId;

                                    Guid? currentSeries = current.RecurringEventId;

                                    // True when both series ids are null, or both are set and
                                    // equal. Since current has a value here, this matches only
                                    // other events of the same series.
                                    if ( otherSeries.HasValue == currentSeries.HasValue ? otherSeries.HasValue ? otherSeries.GetValueOrDefault() == currentSeries.GetValueOrDefault() : true : false ) {

                                        return other.LocalStartDateTime < current.LocalStartDateTime;

                                    }

                                }

                                return false;

                            } ) )() ) ) {

                                selected.Add( current );

                            }

                        } else {

                            selected.Add( current );

                        }

                    }

                    count = selected.Count;

                } else if ( scope == ____xx_xxxxx__x__xx_.____xxx____xx_____xxxxxx._xx___xxxxx_xx__x_xx_xxx ) {

                    // Keeps the first event of each series in list order, whatever its start time,
                    // plus every event without a series id.
                    foreach ( ____xx_xxxxx__x__xx_.BrainCalendarEvent current in events) {

                        if ( current.RecurringEventId.HasValue ) {

                            if ( !selected.Any( other => {

                                Guid? otherSeries = other.RecurringEventId;

                                Guid? currentSeries = current.RecurringEventId;

                                if ( otherSeries.HasValue != currentSeries.HasValue ) {

                                    return false;

                                }

                                if ( !otherSeries.HasValue ) {

                                    return true;

                                }

                                return otherSeries.GetValueOrDefault() == currentSeries.GetValueOrDefault();

                            } ) ) {

                                selected.Add( current );

                            }

                        } else {

                            selected.Add( current );

                        }

                    }

                    count = selected.Count;

                } else {

                    // Every event is processed here, but the count below treats each series as a
                    // single item.
                    selected = events;

                    List<____xx_xxxxx__x__xx_.BrainCalendarEvent> series = new List<____xx_xxxxx__x__xx_.BrainCalendarEvent> ();

                    foreach ( ____xx_xxxxx__x__xx_.BrainCalendarEvent current in events) {

                        // Records one representative per series among events with HasRecurrence.
                        // Events whose series id is null count as one shared series under this
                        // comparison.
                        if ( current.HasRecurrence && !series.Any( other => {

                            Guid? otherSeries = other.RecurringEventId;

                            Guid? currentSeries = current.RecurringEventId;

                            if ( otherSeries.HasValue != currentSeries.HasValue ) {

                                return false;

                            }

                            if ( !otherSeries.HasValue ) {

                                return true;

                            }

                            return otherSeries.GetValueOrDefault() == currentSeries.GetValueOrDefault();

                        } ) ) {

                            series.Add( current );

                        }

                    }

                    // For example, one plain event plus three occurrences of series S gives a
                    // count of 1 + 1 = 2, while four operations are performed.
                    count = selected.Where( item => !item.HasRecurrence ).ToList().Count + series.Count;

                }

            } else {

                // Without recurring events, only events lacking HasRecurrence are processed and
                // counted.
                selected = events.Where( item => !item.HasRecurrence ).ToList();

                count = selected.Count;

            }


            foreach ( ____xx_xxxxx__x__xx_.BrainCalendarEvent item in selected) {

                if ( item != null ) {

                    // Virtual occurrences are addressed by their series id plus their local start.
                    // RecurringEventId must be set for these, or .Value throws.
                    if ( item.IsVirtual ) {

                        _____xx__xxx__xxxx__x_xx( session , item.RecurringEventId.Value , new DateTime?( item.LocalStartDateTime ) , ____xx_xxxxx__x__xx_._____x_xx__xxxxxx__x__x_._xxxxxx_xxx__xxx_x_xxxxx , scope );

                    } else {

                        // Stored events are addressed by their own Id, with no start time.
                        _____xx__xxx__xxxx__x_xx( session , item.Id , default ( DateTime? ) , ____xx_xxxxx__x__xx_._____x_xx__xxxxxx__x__x_._xxxxxx_xxx__xxx_x_xxxxx , scope );

                    }

                    // Uses the item's position before it is counted, so four items report 0, 25,
                    // 50 and 75. IndexOf returns the first match, so a repeated item reports its
                    // first position.
                    float percent = (float)selected.IndexOf( item ) / (float)selected.Count * 100f;

                    if ( progress != null ) {

                        progress( (int)percent );

                    }

                }
            }

            // count was fixed during selection and still includes any null items skipped in the
            // loop.
            result.Item = count;

            return result;

        }
    }
}
