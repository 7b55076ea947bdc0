/*
 * Builds filters that record which columns were set and with what values, then copy just those
 * values onto another object of the template type. Setting a column appends it to a list and
 * writes the value into a private template through reflection, using the enum member's name as the
 * property name. Applying reads each listed property back from the template and writes it to the
 * target. The static members return a new, preset filter on each call, and the boolean properties
 * report which columns are present.
 */
using System;
using System.Collections.Generic;

namespace WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x
{

    public class __xxxxx_____x__x___xx_x_
    {
        /// <summary>
        /// Filters on Status alone, using the same value that the Status check property tests for,
        /// so that property is true for this preset.
        /// </summary>
        public static __xxxxx_____x__x___xx_x_ _x__x_xxxx___x__xx_x__x
        {
            get
            {
                var filter = new __xxxxx_____x__x___xx_x_();
                filter.___xx__xx____xxx____x_x_(_x__xx____xx___x____x__.Status,
                    _xxx_x__xxxxxxx_x_xxx__x._xxxxx___x_x____x_xxxx_x);
                return filter;
            }
        }

        public static __xxxxx_____x__x___xx_x_ _xx__xxx____xxxx____x___
        {
            get
            {
                var filter = new __xxxxx_____x__x___xx_x_();
                // SourceId is recorded with null, so applying this filter writes null to the
                // target's SourceId instead of leaving it unchanged.
                filter.___xx__xx____xxx____x_x_(_x__xx____xx___x____x__.SourceId, null);
                filter.___xx__xx____xxx____x_x_(_x__xx____xx___x____x__.SourceType,
                    ______xxxxx_xxx__x___x_x._xxx_xxxx_xxxxx____xx___.____x___xxxxxx__xxxxxxxx);
                return filter;
            }
        }

        public static __xxxxx_____x__x___xx_x_ __x__x_xx_______x_xxx_x
        {
            get
            {
                var filter = new __xxxxx_____x__x___xx_x_();
                // The timestamp is taken when the getter runs, so each read yields a filter
                // holding the current UTC time.
                filter.___xx__xx____xxx____x_x_(_x__xx____xx___x____x__.ReminderDismissDateTime,
                    DateTime.UtcNow);

                return filter;
            }
        }

        public static __xxxxx_____x__x___xx_x_ __xxxxx_x_____x_x_xxx(Guid? sourceId,
            ______xxxxx_xxx__x___x_x._xxx_xxxx_xxxxx____xx___ sourceType)
        {
            var filter = new __xxxxx_____x__x___xx_x_();
            filter.___xx__xx____xxx____x_x_(_x__xx____xx___x____x__.SourceId, sourceId);
            filter.___xx__xx____xxx____x_x_(_x__xx____xx___x____x__.SourceType, sourceType);
            return filter;
        }

        public static __xxxxx_____x__x___xx_x_ _____xxxx___x______x_xxx(
            DateTime localStart, DateTime localEnd)
        {
            var filter = new __xxxxx_____x__x___xx_x_();
            filter.___xx__xx____xxx____x_x_(_x__xx____xx___x____x__.LocalStartDateTime, localStart);
            filter.___xx__xx____xxx____x_x_(_x__xx____xx___x____x__.LocalEndDateTime, localEnd);
            return filter;
        }



        /// <summary>
        /// Holds the values; only properties named in _columns are meaningful, and the rest keep
        /// their defaults and are never copied.
        /// </summary>
        private readonly ______xxxxx_xxx__x___x_x _template = new ______xxxxx_xxx__x___x_x();
        private readonly List<_x__xx____xx___x____x__> _columns = new List<_x__xx____xx___x____x__>();

        public bool _xx_x____xxx_x_xx_x_x_x_ => _columns.Count == 0;

        public bool _x________xxx_xx_xx_xxxx =>
            _columns.Contains(_x__xx____xx___x____x__.Status) && _template.Status ==
            _xxx_x__xxxxxxx_x_xxx__x._xxxxx___x_x____x_xxxx_x;

        public bool _xxx___xxx__x_______x_xx => _columns.Contains(_x__xx____xx___x____x__.RecurrenceData);

        public bool __x__x_x_xx_xxx__x__x_x_ =>
            _columns.Contains(_x__xx____xx___x____x__.LocalStartDateTime) ||
            _columns.Contains(_x__xx____xx___x____x__.LocalEndDateTime);

        /// <summary>
        /// Broader than the check above, since it is also true when only a time-of-day column was
        /// set.
        /// </summary>
        public bool _xx_xx_xxxx_x_xx_xxxx_x =>
            _columns.Contains(_x__xx____xx___x____x__.LocalStartDateTime) ||
            _columns.Contains(_x__xx____xx___x____x__.LocalEndDateTime) ||
            _columns.Contains(_x__xx____xx___x____x__.LocalStartTime) ||
            _columns.Contains(_x__xx____xx___x____x__.LocalEndTime);

        /// <summary>
        /// Each enum member's name must match a public property of the template type, and the value
        /// must fit that property's type, or reflection throws; adding a column twice lists it
        /// twice, and the later value wins.
        /// </summary>
        public void ___xx__xx____xxx____x_x_(_x__xx____xx___x____x__ column,
            object value)
        {
            _columns.Add(column);

            typeof(______xxxxx_xxx__x___x_x).GetProperty(column.ToString())
                .SetValue(_template, value);
        }

        /// <summary>
        /// Copies in insertion order, and target properties for unlisted columns stay unchanged.
        /// </summary>
        public void _x_x_____x_x___xx_x____(______xxxxx_xxx__x___x_x target)
        {
            foreach (var column in _columns)
            {
                var val = typeof(______xxxxx_xxx__x___x_x).GetProperty(column.ToString())
                    .GetValue(_template);
                typeof(______xxxxx_xxx__x___x_x).GetProperty(column.ToString()).SetValue(target, val);
            }
        }

    }

}
