/*
 * Defines desktop commands, each bound to a name by the CommandName attribute: application actions
 * (opening a help link, upgrade options, a data integrity check) and several ways to attach
 * content to the active thought. Each command's CanExecute decides whether it may run from the
 * shared AppCommand state, and its Execute does the work. The attachment commands collect input
 * through a file dialog, a folder dialog or a TextInputWindow callback. They then pass the
 * resulting paths or URLs to Brain.CreateAttachmentEntries and Brain.AddAttachments, and open the
 * new attachment if the user preference asks for it. Several classes carry their own identical
 * private Decode helper that turns embedded strings into text at run time.
 */
using System;
using WelreLio.Common;
using WelreLio.Common.Logging;
using WelreLio.Core;
using WelreLio.DesktopUI.Integrity;
using WelreLio.Model;
using WelreLio.Model.Attachments;
using WelreLio.Model.Entities;
using Xwt;

namespace WelreLio.DesktopUI.Commands
{
    /// <summary>
    /// Opens a fixed link, produced at run time by Decode, through Utilities.OpenUrl; it defines no
    /// CanExecute override of its own.
    /// </summary>
    [CommandName("Application.Tutorials")]
    public class TutorialsCommand : AppCommand
    {
        protected override void Execute(CommandContext context)
        {
            Utilities.OpenUrl(Decode("¸£ª\u0095ÖÜÕu~g9jMIQH !!x>\u000B\u0006]\rõóáçõÂÆÂ", "3uKÜ7+"), true);
        }

        /// <summary>
        /// Builds a seed from the sum of the key's first four characters, then XORs each character
        /// with (seed + 7 * index) % 255. For example, key characters a, b, c, d sum to 394, so
        /// index 0 uses mask 394 % 255 = 139 and index 1 uses 401 % 255 = 146. Because XOR reverses
        /// itself, running the result through again with the same key gives back the input.
        /// </summary>
        private static string Decode(string text, string key)
        {
            // The char cast keeps the sum's low 16 bits, so for sums under 65536 the seed is just
            // the sum.
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chrs = text.ToCharArray();
            // The % binds tighter than ^, so the mask is always in 0..254 and only a character's
            // low byte can change.
            for (var i = 0; i < chrs.Length; ++i) chrs[i] = (char)(chrs[i] ^ (seed + (i * 7)) % 255);
            return new string(chrs);
        }
    }

    [CommandName("Application.Upgrade")]
    public class UpgradeCommand : AppCommand
    {
        /// <summary>
        /// Shows a decoded alternative title only while AppEnvironment reports an upgrade as
        /// available; otherwise it keeps the base command title.
        /// </summary>
        public override string Title
        {
            get
            {
                if (AppEnvironment.UpgradeAvailable) return Decode("\u0094±\u0088\u0081\u0092\u0094f'QgnIEP[5! 8s1\u001B\u0015\u000BáãëÆùÑÜØÛÚµ", "hYOÆ\u0081c¶Òëiç[");
                return base.Title;
            }
        }

        protected override void Execute(CommandContext context)
        {
            Licensing.ShowUpgradeOptions();
        }

        /// <summary>
        /// Same character XOR scheme as TutorialsCommand.Decode, used here for the upgrade title.
        /// </summary>
        private static string Decode(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chrs = text.ToCharArray();
            for (var i = 0; i < chrs.Length; ++i) chrs[i] = (char)(chrs[i] ^ (seed + (i * 7)) % 255);
            return new string(chrs);
        }
    }

    [CommandName("Application.VerifyDataIntegrity")]
    public class VerifyDataIntegrityCommand : BrainCommand
    {
        /// <summary>
        /// An open dialog enables the command on its own; otherwise it needs an open brain that is
        /// not read-only and IsLocal to be true.
        /// </summary>
        public override bool CanExecute(CommandContext context)
        {
            if (Session.ActiveDialog != null) return true;
            return IsBrainOpen && !CurrentBrain.IsReadOnly && IsLocal;
        }

        protected override void Execute(CommandContext context)
        {
            DataIntegrityVerifier verifier;
            // Picks the dialog over the brain on the same test as CanExecute, so the verifier
            // checks whatever enabled the command.
            if (Session.ActiveDialog != null) verifier = new DataIntegrityVerifier(Session.ActiveDialog);
            else verifier = new DataIntegrityVerifier(CurrentBrain);

            verifier.Run(Session.MainWindow);
        }
    }

    /// <summary>
    /// Base for attachment commands, adding the edit-permission gate, an attachment-count check on
    /// the active thought, and URL normalization.
    /// </summary>
    public abstract class AttachmentCommand : SelectionCommand
    {
        public override bool CanExecute(CommandContext context)
        {
            return AppCommand.CanEdit;
        }

        /// <summary>
        /// Queries the active thought's attachments with both boolean options false and is true
        /// when at least one item comes back; it calls into Brain on every read.
        /// </summary>
        protected bool HasAttachments => AppCommand.Brain.GetAttachments(AppCommand.ActiveThought.Id, AppCommand.ActiveThought.BrainId, false, false).Item.Count > 0;

        /// <summary>
        /// Adds prefixes in two steps: email addresses first get a decoded prefix, then any value,
        /// prefixed or not, that HasUrlScheme rejects gets a second decoded prefix. A value that
        /// already has a scheme is returned unchanged.
        /// </summary>
        public static string NormalizeUrl(string url)
        {
            if (UrlHelper.IsEmailAddress(url)) url = Decode("]VW)8<`", "") + url;
            if (!UrlHelper.HasUrlScheme(url, false)) url = Decode("\u0010\u000Bòý®´\u008D", "-Jm\u0093j¹òÀ") + url;
            return url;
        }

        private static string Decode(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chrs = text.ToCharArray();
            for (var i = 0; i < chrs.Length; ++i) chrs[i] = (char)(chrs[i] ^ (seed + (i * 7)) % 255);
            return new string(chrs);
        }

        protected static readonly ILogger Logger = LogManager.GetLogger(Decode("", "D\u0090IÜ\u0093Oô«§Ó"));
    }

    [CommandName("Attachment.AddAttachment")]
    public class AddAttachmentCommand : AppCommand
    {
        public override bool CanExecute(CommandContext context)
        {
            return AppCommand.CanEdit;
        }

        /// <summary>
        /// Opens the attachments pane's add menu anchored to that pane's add button and its bounds.
        /// </summary>
        protected override void Execute(CommandContext context)
        {
            AttachmentsPane pane = AppCommand.Panes.Attachments;
            pane.ShowAddMenu(pane.AddButton, pane.AddButtonBounds);
        }
    }

    [CommandName("Attachment.AddFromBrainBox")]
    public class AddFromBrainBoxCommand : AppCommand
    {
        /// <summary>
        /// Opens a TemplateBrowserWindow for the active thought with the final flag true;
        /// AddFromTemplateCommand differs only in passing false and in its CanExecute.
        /// </summary>
        protected override void Execute(CommandContext context)
        {
            TemplateBrowserWindow window = new TemplateBrowserWindow(AppCommand.ActiveThought, AppCommand.Brain, AppCommand.AttachmentHandler, true);
            Xwt.Point mouse = Desktop.MouseLocation;
            // Centres the window on the pointer; with a width of 400 and the mouse at x = 1000, X
            // becomes 800.
            window.X = mouse.X - window.Width / 2d;
            window.Y = mouse.Y - window.Height / 2d;
            // Runs after positioning, so the fit is applied to the centred position on the main
            // window's screen.
            window.FitToScreen(Session.MainWindow.Screen);
            window.Show();
        }
    }

    [CommandName("Attachment.AddFromTemplate")]
    public class AddFromTemplateCommand : AppCommand
    {
        public override bool CanExecute(CommandContext context)
        {
            return AppCommand.CanEdit && AppEnvironment.SupportsLocalFiles;
        }

        protected override void Execute(CommandContext context)
        {
            TemplateBrowserWindow window = new TemplateBrowserWindow(AppCommand.ActiveThought, AppCommand.Brain, AppCommand.AttachmentHandler, false);
            Xwt.Point mouse = Desktop.MouseLocation;
            window.X = mouse.X - window.Width / 2d;
            window.Y = mouse.Y - window.Height / 2d;
            window.FitToScreen(Session.MainWindow.Screen);
            window.Show();
        }
    }

    [CommandName("Attachment.LinkToFile")]
    public class LinkToFileCommand : AttachmentCommand
    {
        public override bool CanExecute(CommandContext context)
        {
            return AppCommand.CanEdit && AppEnvironment.SupportsLocalFiles;
        }

        /// <summary>
        /// Lets the user pick several files and links them as External entries with
        /// ImportMode.Link; the same name array is passed both to entry creation and to
        /// AddAttachments.
        /// </summary>
        protected override void Execute(CommandContext context)
        {
            Xwt.OpenFileDialog dialog = new Xwt.OpenFileDialog(Localizer.GetText(Decode("", ""), 0, false));
            dialog.Multiselect = true;
            IAttachmentSource source = AppCommand.ActiveThought;
            if (dialog.Run())
            {
                Attachment attachment = AppCommand.Brain.AddAttachments(source, AppCommand.Brain.CreateAttachmentEntries(AttachmentKind.External, dialog.FileNames), ImportMode.Link, false, dialog.FileNames);
                if (AppEnvironment.Preferences.OpenAttachmentAfterAdding) AppCommand.AttachmentHandler.Open(attachment);
            }
        }

        /// <summary>
        /// Same XOR scheme as TutorialsCommand.Decode, used for the dialog title key.
        /// </summary>
        private static string Decode(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chrs = text.ToCharArray();
            for (var i = 0; i < chrs.Length; ++i) chrs[i] = (char)(chrs[i] ^ (seed + (i * 7)) % 255);
            return new string(chrs);
        }
    }

    [CommandName("Attachment.LinkToFolder")]
    public class LinkToFolderCommand : AttachmentCommand
    {
        public override bool CanExecute(CommandContext context)
        {
            return AppCommand.CanEdit && AppEnvironment.SupportsLocalFiles;
        }

        /// <summary>
        /// Works like LinkToFileCommand but with a single folder, wrapped in a one-element array
        /// for both calls.
        /// </summary>
        protected override void Execute(CommandContext context)
        {
            Xwt.SelectFolderDialog dialog = new Xwt.SelectFolderDialog(Localizer.GetText(Decode("Ò÷ñÒÈÚÏ\u0094\u00A0µ\u00A0ð¤\u0088\u0097ÔN`~|JJj\\V%-=", "\u009DS°ïàçö"), 0, false));
            dialog.Multiselect = false;
            IAttachmentSource source = AppCommand.ActiveThought;
            if (dialog.Run())
            {
                Attachment attachment = AppCommand.Brain.AddAttachments(source, AppCommand.Brain.CreateAttachmentEntries(AttachmentKind.External, new string[] { dialog.Folder }), ImportMode.Link, false, new string[] { dialog.Folder });
                if (AppEnvironment.Preferences.OpenAttachmentAfterAdding) AppCommand.AttachmentHandler.Open(attachment);
            }
        }

        private static string Decode(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chrs = text.ToCharArray();
            for (var i = 0; i < chrs.Length; ++i) chrs[i] = (char)(chrs[i] ^ (seed + (i * 7)) % 255);
            return new string(chrs);
        }
    }

    [CommandName("Attachment.LinkToUrl")]
    public class LinkToUrlCommand : AttachmentCommand
    {
        public override bool CanExecute(CommandContext context)
        {
            // && binds tighter than ||, so this is true when the user can edit and local files are
            // supported, or when the active thought has no attachments at all.
            return AppCommand.CanEdit && AppEnvironment.SupportsLocalFiles || !HasAttachments;
        }

        protected override void Execute(CommandContext context)
        {
            // Captured before the window opens, so the URL goes to the thought that was active
            // when the command ran, falling back to the current one only if it was null.
            IAttachmentSource currentThought = AppCommand.ActiveThought;
            TextInputWindow window = new TextInputWindow(Session.ActiveDialog, url =>
            {
                // An entry made only of whitespace trims to empty and is dropped without a
                // message.
                url = url.Trim();
                if (url.Length == 0) return;
                url = NormalizeUrl(url);
                // Rechecked after NormalizeUrl, and when no scheme is found the value is logged as
                // a warning and nothing is added.
                if (!UrlHelper.HasUrlScheme(url, false))
                {
                    Logger.Warn(LogText.Format(Decode("oAH&'!,:\u0002M\0\u0014¢èäãÿÆÄ\u0093Ó¯¾®º´\u0080Ë§«M(t&`", "§0\u000BK`\u001E"), url), 174);
                    return;
                }
                IAttachmentSource source = currentThought == null ? AppCommand.ActiveThought : currentThought;
                Attachment attachment = AppCommand.Brain.AddAttachments(source, AppCommand.Brain.CreateAttachmentEntries(AttachmentKind.External, new string[] { url }), ImportMode.Link, false, new string[] { url });
                if (AppEnvironment.Preferences.OpenAttachmentAfterAdding) AppCommand.AttachmentHandler.Open(attachment);
            }, "", Localizer.GetText(Decode("", "\u001F0\u00A0æß\u0011\rÙ"), 0, false), 1024);
            Xwt.Point location = Desktop.MouseLocation;
            location.X -= window.Width / 2d;
            location.Y -= window.Height / 2d;
            window.Location = location;
            window.Show();
        }

        /// <summary>
        /// Same XOR scheme as TutorialsCommand.Decode, used for the log format and prompt keys.
        /// </summary>
        private static string Decode(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chrs = text.ToCharArray();
            for (var i = 0; i < chrs.Length; ++i) chrs[i] = (char)(chrs[i] ^ (seed + (i * 7)) % 255);
            return new string(chrs);
        }
    }

    [CommandName("Attachment.AddMarkdownFile")]
    public class AddMarkdownFileCommand : AttachmentCommand
    {
        public override bool CanExecute(CommandContext context)
        {
            return AppCommand.CanEdit && AppEnvironment.SupportsLocalFiles;
        }

        /// <summary>
        /// Asks for a name, then creates an empty file and copies it into the brain as an
        /// InternalFile with ImportMode.Copy, unlike the link commands.
        /// </summary>
        protected override void Execute(CommandContext context)
        {
            IAttachmentSource currentThought = AppCommand.ActiveThought;
            TextInputWindow window = new TextInputWindow(Session.ActiveDialog, name =>
            {
                name = name.Trim();
                // The emptiness check comes after sanitizing, so a name that sanitizes to nothing
                // adds no file.
                name = Utilities.SanitizeFileName(name, "");
                if (name.Length == 0) return;
                // A new GUID subfolder under the temp folder keeps two files with the same name
                // from colliding between runs.
                var folder = System.IO.Path.Combine(AppEnvironment.Paths.GetTempFolder(), Guid.NewGuid().ToString());
                System.IO.Directory.CreateDirectory(folder);
                var fileName = name + Decode("ö²\u0082", "");
                var path = System.IO.Path.Combine(folder, fileName);
                // The stream is disposed at once, so the empty file is not held open when
                // AddAttachments copies it.
                System.IO.File.Create(path).Dispose();
                IAttachmentSource source = currentThought == null ? AppCommand.ActiveThought : currentThought;
                Attachment attachment = AppCommand.Brain.AddAttachments(source, AppCommand.Brain.CreateAttachmentEntries(AttachmentKind.InternalFile, new string[] { path }), ImportMode.Copy, false, new string[] { path });
                if (AppEnvironment.Preferences.OpenAttachmentAfterAdding) AppCommand.AttachmentHandler.Open(attachment);
            }, "", Localizer.GetText(Decode("", "Öìw¢@ÜôÕ§"), 0, false), 145);
            Xwt.Point location = Desktop.MouseLocation;
            location.X -= window.Width / 2d;
            location.Y -= window.Height / 2d;
            window.Location = location;
            window.Show();
        }

        /// <summary>
        /// Same XOR scheme as TutorialsCommand.Decode, used for the file suffix and prompt key.
        /// </summary>
        private static string Decode(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chrs = text.ToCharArray();
            for (var i = 0; i < chrs.Length; ++i) chrs[i] = (char)(chrs[i] ^ (seed + (i * 7)) % 255);
            return new string(chrs);
        }
    }
}
