using System;

namespace WelreLio.__x__x_xx____x______x_x_._xxx_______x_x____xx_ {
    /// <summary>
    /// Event data for a raised log entry. Every property is get-only and set once in the
    /// constructor, so listeners cannot alter what other listeners see.
    /// </summary>
    public class LogEntryEventArgs : System.EventArgs {
        public System.Guid SourceId { get; }
        public System.Guid ItemId { get; }
        public _xx_x_xx___x_x_x__xx___ Kind { get; }
        public int Number { get; }
        public WelreLio._xx__xx__x_x_x___x__xxx_.____x_x_x_x____x_x___xx Level { get; }
        public int Value { get; }
        public WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__x__x_x_x__xxxx__xx__x State { get; }

        public LogEntryEventArgs(
            System.Guid sourceId,
            System.Guid itemId,
            _xx_x_xx___x_x_x__xx___ kind,
            int number,
            WelreLio._xx__xx__x_x_x___x__xxx_.____x_x_x_x____x_x___xx level,
            int value,
            WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__x__x_x_x__xxxx__xx__x state
        ) {
            // Arguments are stored as passed, with no checks, so an empty Guid or any int value is
            // kept unchanged.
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
