using System;
using System.IO;

namespace WelreLio.BrainCore
{
    /// <summary>
    /// Connection settings: the kind of store and where it is found,
    /// optionally bound to a brain and a source.
    /// </summary>
    public partial struct ConnectionSettings
    {
        // ╔══════════════════════════════════════════════════════╗
        // ║  STATIC FACTORY                                      ║
        // ╚══════════════════════════════════════════════════════╝

        /// <summary>
        /// Configure a local connection from the combined path parts.
        /// </summary>
        public static ConnectionSettings Local(
            params string[] paths)
        {
            return Create(Configuration.ConnectionType.Local, paths);
        }

        /// <summary>
        /// Configure a folder connection from the combined path parts.
        /// </summary>
        public static ConnectionSettings Folder(
            params string[] paths)
        {
            return Create(Configuration.ConnectionType.Folder, paths);
        }

        /// <summary>
        /// Configure a web server call for a specific Location + SourceId.
        /// </summary>
        public static ConnectionSettings WebServer(
            Configuration.SourceRecord source)
        {
            return WebServer(source.BrainId, source.SourceId, source.Location);
        }
        /// <summary>
        /// Configure a web server call for specific Brain + Source.
        /// </summary>
        public static ConnectionSettings WebServer(System.Guid brainId, System.Guid sourceId, string location)
        {
            return new ConnectionSettings(Configuration.ConnectionType.WebServer, brainId, sourceId, location);
        }

        /// <summary>
        /// Configure using an existing connection setting.
        /// </summary>
        public static ConnectionSettings FromExisting(
            Configuration.SourceRecord existing)
        {
            return new ConnectionSettings(Configuration.ConnectionType.Existing, existing.BrainId, existing.SourceId, existing.Location);
        }

        // ╔══════════════════════════════════════════════════════╗
        // ║  CONVENIENCE PATHS                                    ║
        // ╚══════════════════════════════════════════════════════╝

        private static string Unscramble(string text, string key) { char seed = (char)(key[0] + key[1] + key[2] + key[3]); char[] chars = text.ToCharArray(); for (int i = 0; i < chars.Length; i++) { chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255); } return new string(chars); }

        /// <summary>
        /// Empty settings.
        /// </summary>
        public static readonly ConnectionSettings None = default;

        /// <summary>
        /// Default path to bootstrap from.
        /// </summary>
        public static readonly ConnectionSettings Bootstrap = new ConnectionSettings(
            Configuration.ConnectionType.File, // `File` connection type
            Unscramble("\u0094¯«\u0097®\u0082\u0083\u009FÖCh|p2qOBWJ4.1(L \u0013\u0018\u0010ö¢ÇûÆ\u0086ßØÚ", ")õ\u008C\u0015:")
        );

        /// <summary>
        /// Database on the local computer, for a standalone process.
        /// </summary>
        public static readonly ConnectionSettings Standalone = new ConnectionSettings(
            Configuration.ConnectionType.File, // `File` connection type
            Unscramble("", "£`\u008C½©")

        );

        /// <summary>
        /// Use this when sessions should persist.
        /// </summary>
        public static readonly ConnectionSettings Persistent = new ConnectionSettings(
            Configuration.ConnectionType.File, // `File` connection type
            Unscramble("", "Çx¾n~©?")

        );

        /// <summary>
        /// Use this when sessions should be ephemeral and never persist.
        /// </summary>
        public static readonly ConnectionSettings Ephemeral = new ConnectionSettings(
            Configuration.ConnectionType.File, // `File` connection type
            Unscramble("", "¨,Ô8\u0083ê]G")
        );

        /// <summary>
        /// Path to the local Interface database.
        /// </summary>
        public static readonly ConnectionSettings LocalInterface = new ConnectionSettings( 
            Configuration.ConnectionType.File, // `File` connection type
            Unscramble("WbtZmGDZ\u0015\u0001&\"2p7\t\0\u0015ôúìóî\u008AâÑÖ®´à\u0093³\u008F\u008E\u0094\u008A.w`r", "ÉñÜj\u009Dó)¯\u00AD")
        );

        /// <summary>
        /// Path to the interface databases.
        /// </summary>
        public static readonly ConnectionSettings Interfaces = new ConnectionSettings(
            Configuration.ConnectionType.File, // `File` connection type
            Unscramble("m(\"\u000C'=\n\u0004_;\u0010ôèºÉÇÚßÂÌ¦©\u00A0ô¨\u008B\u0080\u0098\u008E+IknDZAWQ\u0002\"><N\u0017\0\u0012", "")
        );

        public static readonly ConnectionSettings FileStoreA = new ConnectionSettings(Configuration.ConnectionType.File, Unscramble("ÁôÆèÃÙÖ¨ã\u0097´\u0090\u008CÞ¥\u009BubaiALC\u0019w&#=)O8\u0003\u0017\u001EáãýõÄÂÜ\u009BÌ\u00AD\u00AD", "¢\u0098¯ª?;z"));

        public static readonly ConnectionSettings FileStoreB = new ConnectionSettings(Configuration.ConnectionType.File, Unscramble("ÚýùáØÐÑÑè\u008E»©\u0087Ç¢\u0092\u008DixfxGZ\u001E~]*\" t(\u001B?\u0004\u0014òêæü\u008E×ÀÒ", ""));

        public static readonly ConnectionSettings FileStoreC = new ConnectionSettings(Configuration.ConnectionType.File, Unscramble("", "÷-ûH/¨\u0098âÁ"));

        public static readonly ConnectionSettings FileStoreD = new ConnectionSettings(Configuration.ConnectionType.File, Unscramble("ê\u00AD©\u0091¨\u0080\u0081\u0081Ø¾j~v4sM\\YH6(7*N.\r\u001A\u0012ð¤ÙùìãÛÑÕ¶ç\u00A0¹¹", "¤fÐâá~\u001D"));


        // ╔══════════════════════════════════════════════════════╗
        // ║  INTERNAL CONSTRUCTION                               ║
        // ╚══════════════════════════════════════════════════════╝

        private static ConnectionSettings Create(
            Configuration.ConnectionType type,
            string[] paths)
        {
            try
            {
                var location = System.IO.Path.Combine(paths);
                return new ConnectionSettings(type, location);
            }
            catch (System.ArgumentException e)
            {
                Logger.Error(WelreLio.Sys.Logging.LogMessage.Format(Unscramble("", "÷{j>X") + string.Join(Unscramble("", ""), paths) + Unscramble("upZG", "kq$Q\u0080Æò") + $"{e}"));
                return new ConnectionSettings();
            }
        }

        /// <summary>
        /// Settings that read from the given source.
        /// </summary>
        public static ConnectionSettings Redirect(
            Configuration.Source source)
        {
            return new ConnectionSettings(source);
        }
        private static readonly WelreLio.Sys.Logging.ILogger Logger = WelreLio.Sys.Logging.LogManager.GetLogger(Unscramble("", "\u0007T\nÝ\u0006\u0006UN;ùLðdM"));
    }
}
