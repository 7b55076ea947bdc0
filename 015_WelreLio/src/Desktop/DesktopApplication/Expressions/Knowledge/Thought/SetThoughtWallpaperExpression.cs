/*
 * Adds wallpaper commands for thoughts whose kind is Type. The abstract base makes them available
 * only when the app can set wallpapers, editing is allowed, a brain is loaded and the selection is
 * such a thought. One subclass picks an image file and sets it as the thought's dynamic wallpaper.
 * The other clears the wallpaper and is offered only when one is set. Setting a wallpaper stores
 * the chosen file's folder in config, so the next dialog opens there.
 */
using System.IO;
using Xwt;
using ThoughtEntity = WelreLio.Core.Model.Thought;

namespace WelreLio.Desktop.DesktopApplication.Expressions.Knowledge.Thought
{
    public abstract class SetThoughtWallpaperExpression : RootExpression
    {
        public override bool CanEvaluate(ExpressionContext expressionContext)
        {
            return AppState.CanSetWallpaper && CanEdit && IsApplicable(expressionContext);
        }

        public override bool IsApplicable(ExpressionContext expressionContext)
        {
            // The as-cast yields null for a selection that is not a Thought, so the ?. comparison
            // is false and the command is hidden.
            return IsBrainLoaded && (SelectedItem as ThoughtEntity)?.Kind == ThoughtKind.Type;
        }

        protected bool HasDynamicWallpaper()
        {
            var thought = Brain.GetThoughts().Find(SelectedItem.Id);
            // Both a missing thought and an unset DynamicWallpaperId give false.
            return thought?.DynamicWallpaperId != null;
        }

        /// <summary>
        /// Same char-by-char XOR transform as the subclass's private copy; a private static member
        /// is not visible to subclasses, so each class keeps its own.
        /// </summary>
        private static string Decrypt(string value, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = value.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }

        /// <summary>
        /// The logger name is produced by the XOR transform when the type is initialized.
        /// </summary>
        protected static readonly ILogger Logger = LogManager.CreateLogger(Decrypt("ePZ\u0004?52\u000CG4\u0012\rîøüê\u008FëÀÛÐ¥¥¶ªÎ£\u0097\u009B\u009DibqNAKBE]3/#\u001B0\u000B\0\u0015\u0015æËñäû", "f[útJ\u0089wÇÜG"));
    }

    [Expression("Thought.SetDynamicWallpaper")]
    public class SetDynamicWallpaperExpression : SetThoughtWallpaperExpression
    {
        protected override void EvaluateImpl(ExpressionContext childContext)
        {
            var thoughtId = SelectedItem.Id;
            // The thought is resolved before the dialog opens, and its Id is used when the
            // wallpaper is set.
            var thought = Brain.GetThoughts().Find(thoughtId);

            var dialog = new OpenFileDialog(Localizer.GetText(Strings._wallpaper_image, 0, false));
            FileDialogFilters.SetImageFilters();
            dialog.CurrentFolder = AppState.Config.LatestOpenWallpaperFolder;

            FileDialogFilter allSupportedFormats;

            // The image patterns in the filter differ by platform; on Windows the first one is
            // *.jpg.
            if (Platform.IsWindows)
            {
                allSupportedFormats = new FileDialogFilter(Strings._all_supported_formats, "*.jpg",
                    Decrypt("©º´¿", "î3ã½\u00060Òê¯²\u001A"), Decrypt("mJL", "vÖ|S\u0082}\u0006{ø"));
            }
            else
            {
                allSupportedFormats = new FileDialogFilter(Strings._all_supported_formats, Decrypt("%8wTL", "Ë£¼âà"),
                    Decrypt("=0O\\V]", "ö£~ý\u001FQÉ_´÷:\n¢÷ä"), Decrypt("¾µÒÇ×", "ÄÐ\u0090njåYL\u008Ak"));
            }
             
            dialog.Filters.Add(allSupportedFormats);
            // Making the combined filter active means the dialog first lists all supported
            // formats.
            dialog.ActiveFilter = allSupportedFormats;

            // A cancelled dialog or an empty file name changes neither the wallpaper nor the
            // remembered folder.
            if (dialog.Run() && string.IsNullOrEmpty(dialog.FileName) == false)
            {
                Brain.SetThoughtDynamicWallpaper(thought.Id, dialog.FileName);
                // GetParent takes the file's directory, so the next dialog opens beside the last
                // chosen image.
                AppState.Config.LatestOpenWallpaperFolder = Directory.GetParent(dialog.FileName).FullName;
            }
        }

        private static string Decrypt(string value, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = value.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }
    }

    [Expression("Thought.RemoveDynamicWallpaper")]
    public class RemoveDynamicWallpaperExpression : SetThoughtWallpaperExpression
    {
        public override bool IsApplicable(ExpressionContext expressionContext)
        {
            // Hides Remove when the thought has no dynamic wallpaper to remove.
            return base.IsApplicable(expressionContext) && HasDynamicWallpaper();
        }

        protected override void EvaluateImpl(ExpressionContext childContext)
        {
            // Passing null as the file clears the thought's dynamic wallpaper.
            Brain.SetThoughtDynamicWallpaper(SelectedItem.Id, null);
        }
    }
}
