/*
 * Immutable event payload: an EventArgs subclass whose seven values are fixed by the constructor
 * and exposed through get-only properties, so handlers can read them but not change them.
 */
using System;

namespace WelreLio.__x__x_xx____x______x_x_._xxx_______x_x____xx_ {
    public class LogEntryEventArgs : System.EventArgs {
        public System.Guid SourceId { get; }
        public System.Guid ItemId { get; }
        public WelreLio.Client.ClientSyncJobStatus Kind { get; }
        public int Number { get; }
        public WelreLio.Client.NotificationProgressIndicator Level { get; }
        public int Value { get; }
        public WelreLio.Client.SyncJobType State { get; }

        /// <summary>
        /// Each argument is stored in the same-position property with no validation, so any Guid,
        /// enum or int value, including enum values outside the defined members, is kept as given.
        /// </summary>
        public LogEntryEventArgs(
            System.Guid sourceId,
            System.Guid itemId,
            WelreLio.Client.ClientSyncJobStatus kind,
            int number,
            WelreLio.Client.NotificationProgressIndicator level,
            int value,
            WelreLio.Client.SyncJobType state
        ) {
            this.SourceId = sourceId;
            this.ItemId = itemId;
            this.Kind = kind;
            this.Number = number;
            this.Level = level;
            this.Value = value;
            this.State = state;
        }
    }
}
