/*
 * Defines four edit commands: paste outline text, paste copied thought colors, paste an image as
 * the brain's wallpaper, and redo. Each command decides whether it is visible and enabled from the
 * clipboard and the AppCommand state. Execute does the work and then posts an Operation to
 * DesktopApp.Notifications to report the result. The outline paste runs its import on a background
 * task and only returns to the application thread to show the placement dialog. Each class keeps
 * its own private copy of the same Decode helper, which produces the text passed to
 * Localization.GetText.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using WelreLio.Core.Results;
using Xwt;
using Xwt.Drawing;

namespace WelreLio
{
    namespace Desktop.Commands
    {
        [CommandName("Edit.PasteTextOutline")]
        public class PasteTextOutlineCommand : BrainCommand
        {
            public override bool IsEnabled(CommandContext context)
            {
                // Being enabled also requires CanEdit, so when editing is not allowed the command
                // can still be visible but greyed out.
                return IsVisible(context) && AppCommand.CanEdit;
            }

            public override bool IsVisible(CommandContext context)
            {
                // The command is hidden while TextInput has focus, and it only appears when
                // OutlineText.IsOutline accepts the current clipboard text.
                return IsBrainOpen && ! TextInput.HasFocus && WelreLio.Core.DataExchange.Outline.OutlineText.IsOutline(
                    Clipboard.GetText());
            }

            protected override void Execute(CommandContext context)
            {
                // The clipboard is read once, on the calling thread, before Task.Run. The
                // background work only sees this captured string, not later clipboard changes.
                var text = Clipboard.GetText();
                // The task is handed to TaskLogging.EnableExceptionLogging instead of being
                // awaited, so Execute returns at once while the import continues.
                Diagnostics.TaskLogging.EnableExceptionLogging(Task.Run((Action) (() =>
                {
                    // A single Operation with an empty title is reused for every progress status
                    // and for the final message, so all notifications refer to the same operation.
                    var operation = WelreLio.Core.Operation.Create("", WelreLio.Core.Operation.OperationKind.Outline, WelreLio.Core.OperationFlags.Default);

                    var result =
                        DesktopApp.Services.Get<WelreLio.Core.DataExchange.Outline.IOutlineImporter>().Import(AppCommand.ActiveBrain,
                            text, status =>
                            {
                                // The importer's status callback overwrites Message and posts
                                // again on each call, on whatever thread the importer uses.
                                operation.Message = status;
                                DesktopApp.Notifications.Post(
                                    operation);
                            });
                    // On failure only the failure message is posted, and no thoughts are attached.
                    if (result.Failed())
                    {
                        operation.Message = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                            Decode("±mwagh\rzPKK#\u0002$>\u0010\u0008\u0004\u001E\u0011ëÊòóÍÍË",
                                "D\u009Dk«°\"¹=\u008D"), 0, false);
                        DesktopApp.Notifications.Post(
                            operation);
                    }
                    else if (result.Item.RequiresPlacement)
                    {
                        // The placement dialog is shown on the application thread. The lambda
                        // captures result, so the imported thoughts stay available after the
                        // background task's code has moved on.
                        Application.ExecuteOnApplicationThread(() =>
                        {
                            var dialog = new OutlinePlacementDialog(
                                result.Item);
                            dialog.Run(
                                AppCommand.MainWindow);
                            // If no parent is selected, nothing is attached and no further
                            // notification is posted.
                            if (dialog.SelectedParent != null)
                            {
                                // The result of AttachImportedThoughts chooses which of the two
                                // messages goes into the operation.
                                if (
                                    AppCommand.ActiveBrain.AttachImportedThoughts(result.Item.ImportedThoughts,
                                        dialog.SelectedParent, true).Failed())
                                    operation.Message =
                                        global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                                            Decode("", "{|5°"), 0, false);
                                else
                                    operation.Message =
                                        global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                                            Decode(
                                                "WH\\\\H5f\u001F7.\u0010\u000E=\tåõïáõÌÄâÍÜ¥¨±¿\u0087\u008D",
                                                "_7`'nLÌ¯Ù"), 0, false);
                                DesktopApp.Notifications.Post(
                                    operation);
                            }
                        }, true);
                    }
                    else
                    {
                        // This branch runs when the import succeeded and no placement is needed,
                        // so only a completion message is posted.
                        operation.Message =
                            global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                                Decode("}V2&\"#p5\r\0\u000EäÇÿóïÅßÛÖ®\u0094»¶¿\u0086\u008F\u0095\u009Dd",
                                    "ìÆ/Q\u0002[e)"), 0, false);
                        DesktopApp.Notifications.Post(
                            operation);
                    }
                })));
            }

            /// <summary>
            /// Reverses an XOR mask, so applying it twice to the same string returns the input.
            /// Only the first four key characters are used, and any later characters are ignored.
            /// </summary>
            private static string
                Decode(string text, string key)
            {
                // The seed is the sum of the first four key character codes, wrapped into a char.
                // For example, codes 20, 30, 25 and 25 give a seed of 100.
                char seed =
                    (char) (key[0] + key[1] +
                            key[2] + key[3]);
                char[] s = text.ToCharArray();
                // Character i is XORed with (seed + 7·i) % 255, because % binds tighter than ^.
                // With seed 100, index 0 uses 100, index 1 uses 107, and index 23 uses 261 % 255 =
                // 6. The mask is always below 255, so only the low byte of each character can
                // change.
                for (int i = 0; i < s.Length; i++)
                    s[i] =
                        (char) (s[i] ^ (seed + i * 7) % 255);
                return new string(s);
            }
        }

        [CommandName("Edit.PasteThoughtColors")]
        public class PasteThoughtColorsCommand : ThoughtCommand
        {
            /// <summary>
            /// The command needs an open plex, an active thought, and color data on the clipboard.
            /// Enabled simply mirrors these checks, so there is no separate CanEdit check.
            /// </summary>
            public override bool IsVisible(CommandContext context)
            {
                return AppCommand.HasPlex && AppCommand.HasActiveThought &&
                       HasColorsOnClipboard();
            }

            public override bool IsEnabled(CommandContext context)
            {
                return IsVisible(context);
            }

            public override string GetLabel(CommandContext context)
            {
                return global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                    Decode("", "") + Ellipsis, 0, false);
            }

            public override string GetToolTip(CommandContext context)
            {
                return global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                    Decode("LypIJ\\]n\u0002*<(M:\u0010\u000B\u000BãÙüô×ÎØÃýª\u00A0¼¨\u0092", ""),
                    1, false);
            }

            protected override void Execute(CommandContext context)
            {
                var brain =
                    BrainView.Current.Brain;
                // The clipboard bytes in ThoughtColorsFormat are deserialized. Only the first
                // entry of the first group is applied, even if more were copied.
                var colors = WelreLio.Core.Styles.ThoughtColorsClipboard.Serializer.Deserialize(
                    (byte[]) DesktopUtils.GetClipboardData(
                        DesktopApp.ThoughtColorsFormat)).Groups[0].FirstOrDefault();
                // The targets are every selected thought if the selection is non-empty, otherwise
                // the active thought alone. For example, three selected thoughts give three ids,
                // and an empty or null selection gives one.
                var thoughtIds = new List<Guid>();
                if (AppCommand.Plex.SelectedThoughtIds != null &&
                    AppCommand.Plex.SelectedThoughtIds.Count > 0)
                    foreach (Guid id in AppCommand.Plex.SelectedThoughtIds)
                        thoughtIds.Add(id);
                else
                    thoughtIds.Add(AppCommand.ActiveThought.Id);
                // Foreground and background colors are applied to all target ids in a single call.
                brain.SetThoughtColors(brain.Id,
                    thoughtIds, colors.ForegroundColor, colors.BackgroundColor);
                // The notification is created after the colors are set and is tied to the active
                // brain's id and name.
                var operation = WelreLio.Core.Operation.CreateForBrain(
                    global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                        Decode("ÿÜ³´¯²¹Í¯\u0095\u0091t)^toWOePP3*</!\u0006\u001C\u0018\u000Cö", ""),
                        0, false), AppCommand.ActiveBrain.Id,
                    AppCommand.ActiveBrain.Settings.Name, WelreLio.Core.Operation.OperationKind.Edit,
                    WelreLio.Core.OperationFlags.Default);
                DesktopApp.Notifications.Post(operation);
            }

            /// <summary>
            /// Same transform as PasteTextOutlineCommand.Decode.
            /// </summary>
            private static string Decode(string text, string key)
            {
                char seed =
                    (char) (key[0] + key[1] + key[2] +
                            key[3]);
                char[] s = text.ToCharArray();
                for (int i = 0; i < s.Length; i++)
                    s[i] = (char) (s[i] ^ (seed + i * 7) % 255);
                return new string(s);
            }
        }

        [CommandName("Edit.PasteWallpaper")]
        public class PasteWallpaperCommand : AppCommand
        {
            public override bool IsEnabled(CommandContext context)
            {
                // Visible and enabled status, the label, and Execute each call GetWallpaperSource
                // again. The clipboard is checked anew every time, and no source is cached.
                return null != GetWallpaperSource() && AppCommand.CanEdit;
            }

            public override bool IsVisible(CommandContext context)
            {
                return null != GetWallpaperSource();
            }

            public override string GetLabel(CommandContext context)
            {
                var source = GetWallpaperSource();
                // When there is a usable source, its label is used; otherwise a generic localized
                // label followed by an ellipsis.
                if (null != source) return source.Label;
                return global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                    Decode("VsNGPV[h", "üm\u0005¥)MíØ1\u008D") + Ellipsis, 0, false);
            }

            protected override void Execute(CommandContext context)
            {
                var source = GetWallpaperSource();
                // The source is looked up again at execution time, so whatever the clipboard holds
                // now is applied. A null source does nothing.
                if (null != source) source.Apply.Invoke();
            }

            /// <summary>
            /// Same transform as PasteTextOutlineCommand.Decode.
            /// </summary>
            private static string Decode(string text, string key)
            {
                char seed =
                    (char) (key[0] + key[1] + key[2] +
                            key[3]);
                char[] s = text.ToCharArray();
                for (int i = 0; i < s.Length; i++)
                    s[i] = (char) (s[i] ^ (seed + i * 7) % 255);
                return new string(s);
            }

            /// <summary>
            /// Returns null when no brain is open. An image on the clipboard takes priority over a
            /// URI; when neither applies, the result stays null.
            /// </summary>
            private WallpaperSource GetWallpaperSource()
            {
                if (! AppCommand.HasBrain) return null;
                var brain =
                    AppCommand.ActiveBrain;
                WallpaperSource source = null;
                if (Clipboard.ContainsData(TransferDataType.Image))
                    source = new WallpaperSource(
                        global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                            Decode("", "\u0010\u000BOÀ\u009Ax£À"), 0, false), () =>
                        {
                            // The image is read when Apply runs, not when the source is built.
                            var image = Clipboard.GetImage();
                            var fileName =
                                Decode("6\u000C\u0007\u000Fçí°ÀÿÉÀÃÛ±\u00AD½ø\u00AD\u008A\u008C",
                                    "\u008F(£\u000B¹");
                            // The image is saved as a JPEG under a temporary path, passed to
                            // SetWallpaper, and then deleted. SetWallpaper therefore has to be
                            // finished with the file by the time it returns.
                            var path =
                                DesktopApp.TempFiles.GetPath(fileName);
                            image.Save(path, ImageFileType.Jpeg);
                            brain.SetWallpaper(path);
                            File.Delete(path);
                            // Every open brain at the same location is invalidated and reloaded,
                            // not only the active view.
                            foreach (
                                var openBrain in
                                DesktopApp.OpenBrains.FindByLocation(
                                    brain.Location.Path))
                            {
                                openBrain.Wallpaper.Invalidate(true);
                                openBrain.Wallpaper.Reload();
                            }
                        });
                else if (Clipboard.ContainsData(TransferDataType.Uri))
                    try
                    {
                        // Only the first clipboard path is considered. If it is not an image file,
                        // source stays null.
                        var paths = DesktopApp.ClipboardFiles.GetPaths();
                        if (DesktopUtils.IsImageFile(paths[0]))
                            source = new WallpaperSource(
                                global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                                    Decode("", "uérÝÒ×\u0080fpæ"), 0, false), () =>
                                {
                                    // The file is used where it is, without a temporary copy, so
                                    // it is not deleted afterwards.
                                    brain.SetWallpaper(paths[0]);
                                    foreach (
                                        var openBrain in
                                        DesktopApp.OpenBrains.FindByLocation(
                                            brain.Location.Path))
                                    {
                                        openBrain.Wallpaper.Invalidate(true);
                                        openBrain.Wallpaper.Reload();
                                    }
                                });
                    }
                    catch (Exception)
                    {
                        // Any exception while reading or checking the paths, such as indexing an
                        // empty path list, makes the command unavailable rather than failing.
                        source = null;
                    }
                return source;
            }
            /// <summary>
            /// Pairs a display label with a deferred action, so checking availability does not
            /// change the brain.
            /// </summary>
            private class WallpaperSource
            {
                public WallpaperSource(string label, Action apply)
                {
                    Label = label;
                    Apply = apply;
                }

                public string Label { get; private set; }
                public Action Apply { get; private set; }
            }
        }

        [CommandName("Edit.Redo")]
        public class RedoCommand : AppCommand
        {
            public override string GetLabel(CommandContext context)
            {
                // When the notes editor has focus, the label, enabled state and execution all use
                // the editor's undo manager instead of the brain's history.
                if (AppCommand.HasPlex &&
                    AppCommand.NotesEditor.HasFocus)
                    return global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                        Decode("ÛðËÀÕÕ¦ç", "") + Ellipsis, new[] {""});
                // The description stays empty when no brain is open or no redo entry exists, and
                // it is passed as the format argument.
                string description = "";
                if (AppCommand.HasBrain)
                {
                    var entry =
                        AppCommand.ActiveBrain
                            .GetHistory()
                            .RedoEntries.FirstOrDefault();
                    if (null != entry) description = entry.Description;
                }
                return global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                    Decode("¾ja~{OL\u0001", "2\u0008Íõ7VE=Iá") + Ellipsis,
                    new[] {description});
            }

            public override bool IsEnabled(CommandContext context)
            {
                if (AppCommand.HasPlex &&
                    AppCommand.NotesEditor.HasFocus)
                    return AppCommand.NotesEditor.UndoManager.CanRedo;
                // This requires a brain and at least one redo entry, which Execute depends on when
                // it reads the first entry.
                return AppCommand.HasBrain &&
                       AppCommand.ActiveBrain
                           .GetHistory()
                           .RedoEntries.Count > 0;
            }

            protected override void Execute(CommandContext context)
            {
                if (AppCommand.HasPlex &&
                    AppCommand.NotesEditor.HasFocus)
                {
                    AppCommand.NotesEditor.UndoManager.Redo();
                }
                else
                {
                    // The description is read before Redo(1), so the notification names the step
                    // that is about to be redone.
                    var description =
                        AppCommand.ActiveBrain
                            .GetHistory()
                            .RedoEntries.FirstOrDefault().Description;
                    // Exactly one history step is redone per execution.
                    AppCommand.ActiveBrain.Redo(1);
                    var s = WelreLio.Core.Operation.CreateForBrain(
                        global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                            Decode("", "]ú°ÓÔËg\u008D") + Ellipsis,
                            new[] {description}),
                        AppCommand.ActiveBrain.Id,
                        AppCommand.ActiveBrain.Settings.Name, WelreLio.Core.Operation.OperationKind.Edit,
                        WelreLio.Core.OperationFlags.Default);
                    DesktopApp.Notifications.Post(s);
                }
            }

            public override bool ShowsInHistory
            {
                get { return false; }
            }

            /// <summary>
            /// Same transform as PasteTextOutlineCommand.Decode.
            /// </summary>
            private static string Decode(string text, string key)
            {
                char seed =
                    (char) (key[0] + key[1] + key[2] +
                            key[3]);
                char[] s = text.ToCharArray();
                for (int i = 0; i < s.Length; i++)
                    s[i] = (char) (s[i] ^ (seed + i * 7) % 255);
                return new string(s);
            }
        }
    }
}
