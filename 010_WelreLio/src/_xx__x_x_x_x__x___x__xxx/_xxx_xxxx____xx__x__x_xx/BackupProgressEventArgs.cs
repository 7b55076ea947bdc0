/*
 * Holds one read-only progress report pairing a source and a target ID with an item kind, two
 * counts, a state and a phase. All seven properties are get-only and set once in the constructor,
 * so an instance cannot change after it is raised.
 */
namespace WelreLio._xx__x_x_x_x__x___x__xxx._xxx_xxxx____xx__x__x_xx {
    public class BackupProgressEventArgs : System.EventArgs {
        public System.Guid SourceId { get; }

        public System.Guid TargetId { get; }

        public BackupItemKind ItemKind { get; }

        public int ItemCount { get; }

        public WelreLio._xxxxx_xx____x__xx_x_x_._xxxxx_x_xx_x__x__xx____ State { get; }

        public int ProcessedCount { get; }

        public WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_x______xx_xxxxxx_x_x_ Phase { get; }

        /// <summary>
        /// Arguments are stored exactly as passed, with no checks, so no relation between
        /// ProcessedCount and ItemCount is enforced.
        /// </summary>
        public BackupProgressEventArgs(System.Guid sourceId, System.Guid targetId, BackupItemKind itemKind, int itemCount, WelreLio._xxxxx_xx____x__xx_x_x_._xxxxx_x_xx_x__x__xx____ state, int processedCount, WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_x______xx_xxxxxx_x_x_ phase) {
            SourceId = sourceId;
            TargetId = targetId;
            ItemKind = itemKind;
            ItemCount = itemCount;
            State = state;
            ProcessedCount = processedCount;
            Phase = phase;
        }
    }
}
