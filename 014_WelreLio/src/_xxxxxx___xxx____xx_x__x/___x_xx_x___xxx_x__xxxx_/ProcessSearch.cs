using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_
{
    /// <summary>
    /// Filter and bulk-update template: records which fields were set, and holds their values in
    /// one template object read back by property name.
    /// </summary>
    public class ProcessSearch
    {
        /// <summary>
        /// Each read builds a new query, so callers can change the result without touching a shared
        /// instance.
        /// </summary>
        public static ProcessSearch __xx_x__x_xx_x_x_____x__
        {
            get
            {
                var query = new ProcessSearch();
                query.____xxx____x_____xx_xx__(_xxxx_xx_xxxxxxxxxx_xx_x.Status, _xxxx_x__x_____xx__xx__.__x__xxx________xx_xx_x_);
                return query;
            }
        }

        /// <summary>
        /// Matches items with no source id but a source type set to the given member. Null is
        /// stored as is, so it asks for an unset id, not for any id.
        /// </summary>
        public static ProcessSearch __x_xxxxx__xxxx__xx____x
        {
            get
            {
                var query = new ProcessSearch();
                query.____xxx____x_____xx_xx__(_xxxx_xx_xxxxxxxxxx_xx_x.SourceId, null);
                query.____xxx____x_____xx_xx__(_xxxx_xx_xxxxxxxxxx_xx_x.SourceType, ____x_xxx__x_xx_x___x__._xx_xx_xxx__x_x_xxx__x_x._x_______x_xx_x_x_____);
                return query;
            }
        }

        /// <summary>
        /// DateTime.UtcNow is taken on each read of this property, so a kept instance keeps the
        /// moment it was built and does not move forward.
        /// </summary>
        public static ProcessSearch _xxxxx_x__x_x___xx__x
        {
            get
            {
                var query = new ProcessSearch();
                query.____xxx____x_____xx_xx__(_xxxx_xx_xxxxxxxxxx_xx_x.ReminderDismissDateTime, System.DateTime.UtcNow);
                return query;
            }
        }

        public static ProcessSearch _x_x_x__xx__x_xxxx_xx_x_(System.Guid? _xxxxx___xxxxxx__x_x_x__, ____x_xxx__x_xx_x___x__._xx_xx_xxx__x_x_xxx__x_x ____x_____x_x__xxxxx_x)
        {
            var query = new ProcessSearch();
            query.____xxx____x_____xx_xx__(_xxxx_xx_xxxxxxxxxx_xx_x.SourceId, _xxxxx___xxxxxx__x_x_x__);
            query.____xxx____x_____xx_xx__(_xxxx_xx_xxxxxxxxxx_xx_x.SourceType, ____x_____x_x__xxxxx_x);
            return query;
        }

        /// <summary>
        /// Sets only the two date fields. The four-field check below also looks at LocalStartTime
        /// and LocalEndTime, which this factory leaves unset.
        /// </summary>
        public static ProcessSearch __x___xxx_x___xx_xxx__xx(System.DateTime __x_xxx__xxx___xxxx_xx__, System.DateTime _xxx_x_x_xxxx____xx_xx_)
        {
            var query = new ProcessSearch();
            query.____xxx____x_____xx_xx__(_xxxx_xx_xxxxxxxxxx_xx_x.LocalStartDateTime, __x_xxx__xxx___xxxx_xx__);
            query.____xxx____x_____xx_xx__(_xxxx_xx_xxxxxxxxxx_xx_x.LocalEndDateTime, _xxx_x_x_xxxx____xx_xx_);
            return query;
        }


        /// <summary>
        /// True when no field was set; an empty query then copies nothing.
        /// </summary>
        public bool ___xxx___xxxx_xx___x_xxx => _xx__x__x_x__xx___xx____.Count == 0;

        /// <summary>
        /// The membership check comes first, so the template's default Status is not taken as a
        /// requested value.
        /// </summary>
        public bool _x_x_xxx_x_xxxxxx_x_x___ => _xx__x__x_x__xx___xx____.Contains(_xxxx_xx_xxxxxxxxxx_xx_x.Status) && _xx___x_x__x_x_x__x_.Status == _xxxx_x__x_____xx__xx__.__x__xxx________xx_xx_x_;

        public bool ____xxxxxx_xx__x___xx_x => _xx__x__x_x__xx___xx____.Contains(_xxxx_xx_xxxxxxxxxx_xx_x.RecurrenceData);

        public bool ___x___xx__xx___x_x_x_xx => _xx__x__x_x__xx___xx____.Contains(_xxxx_xx_xxxxxxxxxx_xx_x.LocalStartDateTime) || _xx__x__x_x__xx___xx____.Contains(_xxxx_xx_xxxxxxxxxx_xx_x.LocalEndDateTime);

        /// <summary>
        /// Wider than the check above: it also counts the time-of-day fields, not only the date
        /// fields.
        /// </summary>
        public bool ___x___x_xx_xx_x_xxxx_x_ => _xx__x__x_x__xx___xx____.Contains(_xxxx_xx_xxxxxxxxxx_xx_x.LocalStartDateTime) || _xx__x__x_x__xx___xx____.Contains(_xxxx_xx_xxxxxxxxxx_xx_x.LocalEndDateTime) || _xx__x__x_x__xx___xx____.Contains(_xxxx_xx_xxxxxxxxxx_xx_x.LocalStartTime) || _xx__x__x_x__xx___xx____.Contains(_xxxx_xx_xxxxxxxxxx_xx_x.LocalEndTime);


        /// <summary>
        /// The enum member's name must match a public property of the template type. If it does
        /// not, GetProperty returns null and SetValue throws, but the name is already in the list.
        /// Setting the same field twice adds it twice, and the last value wins.
        /// </summary>
        public void ____xxx____x_____xx_xx__(_xxxx_xx_xxxxxxxxxx_xx_x __xxxx_x_x_x______xx__, object value)
        {
            _xx__x__x_x__xx___xx____.Add(__xxxx_x_x_x______xx__);
            typeof(____x_xxx__x_xx_x___x__).GetProperty(__xxxx_x_x_x______xx__.ToString()).SetValue(_xx___x_x__x_x_x__x_, value);

        }


        /// <summary>
        /// Copies only the recorded fields onto the target; every other property keeps its value. A
        /// repeated name is copied again with the same value.
        /// </summary>
        public void __x_x_x__xx_x____xxx_x_(____x_xxx__x_xx_x___x__ __xxx__xxxxxx_xx_xxxxx_)
        {
            foreach (var _____xx_x____x__ in _xx__x__x_x__xx___xx____)
            {
                var _xxx_x_xx_x__x_xxx_ = typeof(____x_xxx__x_xx_x___x__).GetProperty(_____xx_x____x__.ToString()).GetValue(_xx___x_x__x_x_x__x_);
                typeof(____x_xxx__x_xx_x___x__).GetProperty(_____xx_x____x__.ToString()).SetValue(__xxx__xxxxxx_xx_xxxxx_, _xxx_x_xx_x__x_xxx_);
            }
        }

        private readonly ____x_xxx__x_xx_x___x__ _xx___x_x__x_x_x__x_ = new ____x_xxx__x_xx_x___x__();

        private readonly List<_xxxx_xx_xxxxxxxxxx_xx_x> _xx__x__x_x__xx___xx____ = new List<_xxxx_xx_xxxxxxxxxx_xx_x>();

    }
}
