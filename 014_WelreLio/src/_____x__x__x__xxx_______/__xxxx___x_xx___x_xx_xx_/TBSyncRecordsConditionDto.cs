/*
 * Records which properties of a target object should change and to what, so the same change set
 * can be applied later. Set writes the value by reflection into a private instance of the target
 * type, using the property whose name equals the enum member, and also adds that member to a list.
 * ApplyTo then copies only the listed properties from the private instance onto a target. The
 * static members build common change sets, and the Is and Has properties report which properties
 * were recorded.
 */
namespace WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_
{
    public class TBSyncRecordsConditionDto
    {
        /// <summary>
        /// Holds the pending values. Only properties named in the properties list matter; every
        /// other property keeps the type's default and is never copied.
        /// </summary>
        private readonly _x______xx_____x_x___x_x values = new _x______xx_____x_x___x_x();
        /// <summary>
        /// Keeps the order of Set calls. Duplicates are kept, so a property set twice is listed
        /// twice.
        /// </summary>
        private readonly System.Collections.Generic.List<__x__xxxxxx__xxxxxxx_xx> properties = new System.Collections.Generic.List<__x__xxxxxx__xxxxxxx_xx>();

        /// <summary>
        /// Each of these static properties builds a new instance on every read, so adding further
        /// Set calls to one result does not affect the next read.
        /// </summary>
        public static TBSyncRecordsConditionDto StatusUpdate
        {
            get
            {
                var condition = new TBSyncRecordsConditionDto();
                condition.Set(__x__xxxxxx__xxxxxxx_xx.Status, _xxx__x_x____xx_xxx__x_x.___x__x_xxx_xxx__xx);
                return condition;
            }
        }

        public static TBSyncRecordsConditionDto SourceCleared
        {
            get
            {
                var condition = new TBSyncRecordsConditionDto();
                // Pairs the two source properties, so ApplyTo clears the source Id and sets this
                // source type in one step.
                condition.Set(__x__xxxxxx__xxxxxxx_xx.SourceId, null);
                condition.Set(__x__xxxxxx__xxxxxxx_xx.SourceType, _x______xx_____x_x___x_x._xx_xx___x__x__xxxxx__xx._x_xx_x_xxx__x___xxxxxx);
                return condition;
            }
        }

        public static TBSyncRecordsConditionDto ReminderDismissed
        {
            get
            {
                var condition = new TBSyncRecordsConditionDto();
                // DateTime.UtcNow is evaluated when the property is read, not once per type.
                condition.Set(__x__xxxxxx__xxxxxxx_xx.ReminderDismissDateTime, System.DateTime.UtcNow);
                return condition;
            }
        }

        public static TBSyncRecordsConditionDto SourceChanged(System.Nullable<System.Guid> sourceId, _x______xx_____x_x___x_x._xx_xx___x__x__xxxxx__xx sourceType)
        {
            var condition = new TBSyncRecordsConditionDto();
            condition.Set(__x__xxxxxx__xxxxxxx_xx.SourceId, sourceId);
            condition.Set(__x__xxxxxx__xxxxxxx_xx.SourceType, sourceType);
            return condition;
        }

        public static TBSyncRecordsConditionDto DateTimeChanged(System.DateTime localStartDateTime, System.DateTime localEndDateTime)
        {
            var condition = new TBSyncRecordsConditionDto();
            condition.Set(__x__xxxxxx__xxxxxxx_xx.LocalStartDateTime, localStartDateTime);
            condition.Set(__x__xxxxxx__xxxxxxx_xx.LocalEndDateTime, localEndDateTime);
            return condition;
        }

        public bool IsEmpty
        {
            get
            {
                return properties.Count == 0;
            }
        }

        /// <summary>
        /// Both conditions must hold: Status must be recorded, and the recorded value must equal
        /// that specific status. A Status recorded with any other value gives false.
        /// </summary>
        public bool IsStatusUpdate
        {
            get
            {
                return properties.Contains(__x__xxxxxx__xxxxxxx_xx.Status) && values.Status == _xxx__x_x____xx_xxx__x_x.___x__x_xxx_xxx__xx;
            }
        }

        public bool HasRecurrenceChange
        {
            get
            {
                return properties.Contains(__x__xxxxxx__xxxxxxx_xx.RecurrenceData);
            }
        }

        public bool HasDateTimeChange
        {
            get
            {
                // Looks only at the full date-time pair. For example, a change set that records
                // only LocalStartTime makes this false and HasDateOrTimeChange true.
                return properties.Contains(__x__xxxxxx__xxxxxxx_xx.LocalStartDateTime) || properties.Contains(__x__xxxxxx__xxxxxxx_xx.LocalEndDateTime);
            }
        }

        public bool HasDateOrTimeChange
        {
            get
            {
                return properties.Contains(__x__xxxxxx__xxxxxxx_xx.LocalStartDateTime)
                    || properties.Contains(__x__xxxxxx__xxxxxxx_xx.LocalEndDateTime)
                    || properties.Contains(__x__xxxxxx__xxxxxxx_xx.LocalStartTime)
                    || properties.Contains(__x__xxxxxx__xxxxxxx_xx.LocalEndTime);
            }
        }

        public void Set(__x__xxxxxx__xxxxxxx_xx property, object value)
        {
            // The enum member's name must exactly match a public property of the target type. If
            // it does not, GetProperty returns null and the SetValue call throws
            // NullReferenceException; the member has already been added to the list by then. A
            // value whose type cannot be assigned to the property makes SetValue throw instead.
            properties.Add(property);
            typeof(_x______xx_____x_x___x_x).GetProperty(property.ToString()).SetValue(values, value);
        }

        /// <summary>
        /// Copies values in recording order, reading them from the private instance, so a property
        /// set twice is copied twice with its last value. For example, after DateTimeChanged(a, b),
        /// only LocalStartDateTime and LocalEndDateTime change on target; every other property of
        /// target is left as it was.
        /// </summary>
        public void ApplyTo(_x______xx_____x_x___x_x target)
        {
            foreach (var property in properties)
            {
                var value = typeof(_x______xx_____x_x___x_x).GetProperty(property.ToString())
                    .GetValue(values);
                typeof(_x______xx_____x_x___x_x).GetProperty(property.ToString()).SetValue(target, value);
            }
        }
    }
}
