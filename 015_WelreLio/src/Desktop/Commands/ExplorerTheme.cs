/*
 * Table-theme commands: the base class enables a command only while a table pane is active and
 * sends invocation to a virtual Implementation, which each subclass overrides to copy, paste,
 * import, export or clear that pane's theme. Import and export run a file dialog filtered by
 * FilePattern and move the theme as text between the file and the pane. The literal strings are
 * rebuilt at run time by a private Decode routine.
 */
using System;

using WelreLio.Common.Logging;
using WelreLio.Core;
using Xwt;

namespace WelreLio.Desktop.Commands
{

    public class ExplorerTheme : Command {
        /// <summary>
        /// A null args counts as allowed; otherwise the caller must permit node commands.
        /// </summary>
        public override bool CanInvoke(CommandInvokeArgs args) {
            return (Workspace.ActiveTable != null) && (args == null || args.AllowNodeCommands);
        }

        protected override void InvokeCommand(CommandInvokeArgs args) {
            Implementation();
        }

        // ReSharper disable once MemberCanBeProtected.Global
        // ReSharper disable once VirtualMemberNeverOverridden.Global
        public virtual void Implementation() { }

        public override bool IsPrimaryActive => false;

        /// <summary>
        /// Character i is XORed with (seed + 7i) % 255, because % binds tighter than ^, where seed
        /// is the sum of the first four key characters cut to a char. A seed of 300 gives masks 45,
        /// 52 and 59. Running it twice with the same key returns the input.
        /// </summary>
        private static string Decode(string text, string key) {
            var seed = (char) (key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++) {
                chars[i] = (char) (chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        public override bool IsSecondaryActive => false;
        /// <summary>
        /// Read on every access, so it follows the table that is active at that moment and is null
        /// when none is.
        /// </summary>
        public ExplorerPane Table => Workspace.ActiveTable;

        protected readonly WelreLio.Core.Controller controller = Services.controller;
        protected static readonly ILogger logger = LoggerFactory.GetLogger(Decode("ÆÊ´¾¢°¡", "!EPû4¶ø\u0089'\u008D"));
        /// <summary>
        /// Static initializers run in text order, so FilePattern must stay below this field or it
        /// would read null.
        /// </summary>
        public static string FileExtension = Decode("ÆÊ´¾¢°", "!EPû4¶ø\u0089'");
        /// <summary>
        /// Fixed once at type initialization: a dark style gives the bare extension, and otherwise
        /// a decoded prefix goes in front of it.
        /// </summary>
        public static string FilePattern = Appearance.IsStyleDark ? FileExtension : Decode("OB", "") + FileExtension;

    }

    [Command("TableTheme.Copy")]
    public class TableThemeCopy : ExplorerTheme {
        public override void Implementation() {
            Table.CopyTheme();
        }
    }

    [Command("TableTheme.Paste")]
    public class TableThemePaste : ExplorerTheme {
        /// <summary>
        /// Replaces the base check: the active-table and node-command tests are skipped, and only a
        /// copied theme matters. The null-conditional yields false when no table is active.
        /// </summary>
        public override bool CanInvoke(CommandInvokeArgs args) {
            return Table?.GetCopiedTheme() != null;
        }

        public override void Implementation() {
            Table.PasteTheme();
        }
    }

    [Command("TableTheme.Import")]
    public class TableThemeImport : ExplorerTheme
    {
        public override void Implementation() {
            var dialog = new OpenFileDialog(Localization.GetText(Decode("òÔ¥§½¾Î³\u008F\u0097\u0090a_z|MB\0|Q3%#,\u000B\u0007\u000F\u0018\u001EÑýéûûãÅßß", "\u0007g\u00117ìo"), 0, false)) {
                CurrentFolder = Environment.GetFolderPath(Environment.SpecialFolder.Desktop),
                Filters = {
                    new FileDialogFilter(Localization.GetText(Decode("", "\u0013J¦ç\u001Då"), 0, false), FilePattern
                    ),
                },
                Multiselect = false
            };
            dialog.ActiveFilter = dialog.Filters[0];
            
            // Load file
            if (dialog.Run()) {
                // xml starts as null, so a failed read leaves it null and the import below is
                // skipped.
                string xmlFile = dialog.FileName, xml = null;
                try {
                    xml = System.IO.File.ReadAllText(xmlFile);
                } catch (Exception ex) {
                    // The user sees an error that names the file, and the log gets the path
                    // followed by the full exception text.
                    controller.ShowError(Localization.GetText(Decode("", "d\u0010¤\u0015"), 0, false), Localization.GetText(Decode("ÀâóõÏÀ\u0080áÝ¡¦´\u008C·\u0083\u0080\u0091ÕJgawmR}FT %5:", "è¾\u0082ZÑý"), 1, new[] { xmlFile }));
                    logger.Error(LogMessage.Format(Decode("", "Ö¿,\t\u000C\u009E'") + xmlFile + @"
" + $"{ex}"));
                }

                if (xml != null) {
                    Workspace.ActiveTable.ImportTheme(xml);
                }
            }
        }

        private static string Decode(string text, string key) {
            var seed = (char) (key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++) {
                chars[i] = (char) (chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }

    [Command("TableTheme.Export")]
    public class TableThemeExport : ExplorerTheme
    {
        public override void Implementation() {
            // The suggested file name joins a decoded prefix, the local time in a decoded format,
            // a decoded separator and FileExtension.
            var dialog = new SaveFileDialog(Localization.GetText(Decode("9íêþöÇ\u0089úÔÞ¯¯\u0085°º\u008B\u0088Ú¾{z~jkrLVW'\u001A$.2\0*\u001A\u0016ä", "Ê+Õ±ã£¼"), 0, false)) {
                CurrentFolder = Environment.GetFolderPath(Environment.SpecialFolder.Desktop),
                Filters = {
                    new FileDialogFilter(Localization.GetText(Decode("\\vGA[\\l\u001D152\08\u001B\u001Fìí¡ÂüÆÇ×ê´¾¢°\u009A\u008A\u0086\u0094¼etmguS^XWQ", "üú9æ\u008E\u007F8L\t;"), 0, false), FilePattern
                    ),
                },
                Multiselect = false,
                InitialFileName = Decode("Õùí÷Ç\u0084", "") + DateTime.Now.ToString(Decode("D=2+t-*C\u0011\u0018", "6\u0085d\u001D,k")) + Decode("0", "¾aÚ#DèáóOø\u0003\u00ADG1´í") + FileExtension
            };
            dialog.ActiveFilter = dialog.Filters[0];

            // Save file
            if (dialog.Run()) {
                // The theme text is fetched only after a path is confirmed. A failed write is
                // logged and shows no dialog.
                string xmlFile = dialog.FileName, xml = Table.ExportTheme();
                try {
                    System.IO.File.WriteAllText(xmlFile, xml);
                } catch (Exception ex) {
                    logger.Error(LogMessage.Format(Decode("\u00116\u0015\u000B\nU\u0012ìþ±ïíÏÙÑ\u009B\u0096¨²»»±\u0084\u0096\u0097gMyvrJK\u001Dy4:=33\u0010?\u001A\u001Cíâ®áó\u0083ÎØËÔæ¬§û¨º¿¹Ä\u000C", "") + $"{ex}"));
                }
            }
        }

        private static string Decode(string text, string key) {
            var seed = (char) (key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++) {
                chars[i] = (char) (chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }

    [Command("TableTheme.ClearAttributes")]
    public class TableThemeClearAttributes : ExplorerTheme
    {
        public override void Implementation() {
            Table.ClearAttributes();
        }
    }
}
