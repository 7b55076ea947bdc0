/*
 * Notes-theme commands: the base class enables a command only while a notes pane is active and
 * sends invocation to a virtual Implementation. Subclasses override it to copy, paste, paste only
 * colours, export or import the pane's theme. Export and import run a file dialog filtered by
 * FilePattern, move the theme as text between the file and the pane, and report failures through
 * the shared static logger. The literal strings are rebuilt at run time by a private Decode
 * routine.
 */
using System;

using WelreLio.Common.Logging;
using WelreLio.Core;
using Xwt;

namespace WelreLio.Desktop.Commands
{

    public class NotesTheme : Command {
        /// <summary>
        /// A null args is treated as allowed; otherwise the caller must permit node commands.
        /// </summary>
        public override bool CanInvoke(CommandInvokeArgs args) {
                return Workspace.ActiveNotes != null &&
                       (args == null || args.AllowNodeCommands);
        }

        /// <summary>
        /// Implementation does nothing in the base class, so a subclass must override it for the
        /// command to have any effect.
        /// </summary>
        protected override void InvokeCommand(CommandInvokeArgs args) {
            Implementation();
        }

        // ReSharper disable once MemberCanBeProtected.Global
        // ReSharper disable once VirtualMemberNeverOverridden.Global
        public virtual void Implementation() { }

        public override bool IsPrimaryActive => false;
        public override bool IsSecondaryActive => false;

        /// <summary>
        /// Re-read on each access, so it tracks the current notes pane and is null when none is
        /// active.
        /// </summary>
        public NotesPane Notes => Workspace.ActiveNotes;

        protected readonly WelreLio.Core.Controller controller = Services.controller;
        protected static readonly ILogger logger = LoggerFactory.GetLogger(Decode("?\u001A\u001CÂõïüò\u008DîÔËÔ²¢¤õ¡\u0086\u009D\u009A\u009Fhig5lFDRM\u0011$67\u0004+\0\u001B\u0010ååöÛÁÔË", ""));
        /// <summary>
        /// Must stay above FilePattern, because static field initializers run in text order.
        /// </summary>
        public static string FileExtension = Decode("îôúìðÆ", "");
        /// <summary>
        /// Fixed at type load: a dark style gives the bare extension, and otherwise a decoded
        /// prefix goes in front of it.
        /// </summary>
        public static string FilePattern = Appearance.IsStyleDark ? FileExtension : Decode("zy", "Ü\u009E<\u0098t;°d¬") + FileExtension;

        /// <summary>
        /// XORs character i with (seed + 7i) % 255, where seed is the sum of the first four key
        /// characters cut to a char; a seed of 300 gives masks 45, 52 and 59. Each class carries
        /// its own copy because a private member is not reachable from subclasses.
        /// </summary>
        private static string Decode(string text, string key) {
            var seed = (char) (key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++) {
                chars[i] = (char) (chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }

    [Command("NotesTheme.Copy")]
    public class NotesThemeCopy : NotesTheme {
        public override void Implementation() {
            Notes.CopyTheme();
        }
    }

    [Command("NotesTheme.Paste")]
    public class NotesThemePaste : NotesTheme {
        /// <summary>
        /// Skips the base's active-pane and node-command checks and depends only on a copied theme
        /// existing.
        /// </summary>
        public override bool CanInvoke(CommandInvokeArgs args) {
                return Notes?.GetCopiedTheme() != null;
        }

        public override void Implementation() {
            Notes.PasteTheme();
        }
    }

    [Command("NotesTheme.PasteColors")]
    public class NotesThemePasteColors : NotesTheme {
        /// <summary>
        /// Uses the same precondition as the full paste: a theme must first have been copied from a
        /// notes pane.
        /// </summary>
        public override bool CanInvoke(CommandInvokeArgs args) {
                return Notes?.GetCopiedTheme() != null;
        }

        public override void Implementation() {
            Notes.PasteColors();
        }
    }

    [Command("NotesTheme.Export")]
    public class NotesThemeExport : NotesTheme
    {
        public override void Implementation() {
            // The suggested name joins a decoded prefix, the local time in a decoded format, a
            // decoded separator and the extension.
            var dialog = new SaveFileDialog(Localization.GetText(Decode(":ìíÿõÆ\u0086áÙÉ¡¸\u0086±\u0085\u008A\u008BÛ¹|{}kTiAAY0\u0019%!3\u0003+\u001D\u0017ç", ""), 0, false)) {
                CurrentFolder = Environment.GetFolderPath(Environment.SpecialFolder.Desktop),
                Filters = {
                    new FileDialogFilter(Localization.GetText(Decode("", "Ý\u000E\tYi"), 0, false), NotesTheme.FilePattern
                    ),
                },
                Multiselect = false,
                InitialFileName = Decode("", "\n¹\u0001\u0098¤N/") + DateTime.Now.ToString(Decode("ìåÚÓ\u009Cõòë©°", "\u0094,'\u00AD@í\u009EV/á")) + Decode(" ", "") + NotesTheme.FileExtension
            };
            dialog.ActiveFilter = dialog.Filters[0];

            // Save file
            if (dialog.Run()) {
                // ExportTheme runs only after a path is confirmed. A write error is logged and
                // shows no dialog.
                string xmlFile = dialog.FileName, xml = Notes.ExportTheme();
                try {
                    System.IO.File.WriteAllText(xmlFile, xml);
                } catch (Exception ex) {
                    NotesTheme.logger.Error(LogMessage.Format(Decode("\u0092·ª\u008A\u0089Ô\u0095l~1omOYQ\u001B\u000C&$2-1\u0004\u0016\u0017äÌæ÷ñËÌ\u009Cúµµ¼°²\u0097¾\u0099\u009Dmb.as\u0003NXKTf,'{(:?9D\u008F", "ÔMçÇªW\u0091Á^") + $"{ex}"));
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

    [Command("NotesTheme.Import")]
    public class NotesThemeImport : NotesTheme
    {
        public override void Implementation() {
            // The title and the filter name are looked up with identical arguments, so both show
            // the same localized text.
            var dialog = new OpenFileDialog(Localization.GetText(Decode("¾kh|xy\u000Bb\\N$;\u001B>8\t\u000E\\7ïóëæÏ×ÓÝÝù¯¡±\u009F\u0087\u009A\u0093\u0085\u0097vy}tL", "àÌ$)útiö\u0099"), 0, false)) {
                CurrentFolder = Environment.GetFolderPath(Environment.SpecialFolder.Desktop),
                Filters = {
                    new FileDialogFilter(Localization.GetText(Decode("¾kh|xy\u000Bb\\N$;\u001B>8\t\u000E\\7ïóëæÏ×ÓÝÝù¯¡±\u009F\u0087\u009A\u0093\u0085\u0097vy}tL", "àÌ$)útiö\u0099"), 0, false), NotesTheme.FilePattern
                    ),
                },
                Multiselect = false
            };
            dialog.ActiveFilter = dialog.Filters[0];
            
            // Load file
            if (dialog.Run()) {
                // xml stays null when the read fails, which skips the import.
                string xmlFile = dialog.FileName, xml = null;
                try {
                    xml = System.IO.File.ReadAllText(xmlFile);
                } catch (Exception ex) {
                    // The error dialog receives the path in its argument array, and the log entry
                    // adds the path and the exception text.
                    controller.ShowError(Localization.GetText(Decode("", ""), 0, false), Localization.GetText(Decode("", "ï\u009AlÈ{z\u0018n"), 1, new[] { xmlFile }));
                    NotesTheme.logger.Error(LogMessage.Format(Decode("gDGU$g :(C\u0018\u0014\u0019\u001B¦ÇÇÔì\u0089ÖÅÑ¨ì£»\u0095\u0080ÏÑ", "\u0088\u001Bù\u0086Mí£¤") + xmlFile + Decode("hv;\u0016\u0004\u001FYäîýþ¼ÔÂÔÖ\u009F²¿\u00AD²\u008C\u008EÐ\u0083\u0091&dykM[D\u0017P*86)A\u001B\u001B\u000F\u0011á«ôðÌÂ\u0094¿", "}\u0007;\u008FÈ·e") + $"{ex}"));
                }

                if (xml != null) {
                    // Reads Workspace.ActiveNotes again after the modal dialog closes; this is the
                    // same pane that Notes returns.
                    Workspace.ActiveNotes.ImportTheme(xml);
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
}
