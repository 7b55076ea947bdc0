/*
 * Adds a command that sets the current brain's wallpaper from the clipboard. GetPasteAction
 * inspects the clipboard and returns a label plus deferred action, or null. CanExecute, IsVisible,
 * GetLabel and OnExecute each call it again, so every query reflects the clipboard at that moment.
 * Image data is checked before file paths. Either route ends with every view of the brain's
 * document invalidating its wallpaper and redrawing.
 */
using System;
using WelreLio.Core;
using WelreLio.Data;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Desktop.Commands.Handlers;

[CommandHandler("Edit.PasteWallpaper")]
public class EditPasteWallpaperCommandHandler : CommandHandlerBase
{
    public override bool CanExecute(CommandContext context)
    {
        return GetPasteAction() != null && 
               CommandHandlerBase.IsBrainEditable;
    }

    public override bool IsVisible(CommandContext context)
    {
        return GetPasteAction() != null;
    }

    public override string GetLabel(CommandContext context)
    {
        EditPasteWallpaperCommandHandler.PasteAction action = GetPasteAction();
        if (action != null)
        {
            return action.Label;
        }
        // This fallback label is used only when the clipboard offers nothing pasteable, since an
        // available action supplies its own label.
        return Localization.GetText(DecodeString("PasteImages", "\u009D[;\u0097ÄÀ") + LabelSuffix, 0, false);
    }

    protected override void OnExecute(CommandContext context)
    {
        EditPasteWallpaperCommandHandler.PasteAction action = GetPasteAction();
        if (action != null)
        {
            action.Execute();
        }
    }

    /// <summary>
    /// XORs each char with (seed + i * 7) % 255, where seed is the char-wrapped sum of the first
    /// four key chars. The key therefore needs at least four chars.
    /// </summary>
    private static string DecodeString(string encoded, string key)
    {
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] array = encoded.ToCharArray();
        for (int i = 0; i < array.Length; i++)
        {
            array[i] = (char)(array[i] ^ (seed + i * 7) % 255);
        }
        return new string(array);
    }

    /// <summary>
    /// Returns null when there is no brain or no usable clipboard content. The returned delegate
    /// captures the brain found at this call.
    /// </summary>
    private EditPasteWallpaperCommandHandler.PasteAction GetPasteAction()
    {
        if (!CommandHandlerBase.HasBrain)
        {
            return null;
        }
        IBrain brain = CommandHandlerBase.CurrentBrain;
        EditPasteWallpaperCommandHandler.PasteAction result = null;
        if (Clipboard.ContainsData(TransferDataType.Image))
        {
            result = new EditPasteWallpaperCommandHandler.PasteAction(Localization.GetText(DecodeString("y^,<~\u0007?\u0016\u0018\u0016-àäãæüÔÎÀ", "U»ÌV$õÉv³1"), 0, false), delegate
            {
                // The clipboard image is read again at execute time, not when the action was
                // built. It is saved as a JPEG temp file because SetWallpaper takes a path.
                Image image = Clipboard.GetImage();
                string fileName = DecodeString("BrainWallpaperPasteFile", "É[Ò¨\u0094\t·\u0082-u-");
                string text = App.Paths.GetTempFile(fileName);
                image.Save(text, ImageFileType.Jpeg);
                ((BrainUI)brain).SetWallpaper(text);
                // The temp file is deleted as soon as SetWallpaper returns, so nothing afterwards
                // can rely on that path.
                System.IO.File.Delete(text);
                // All views of the same document are refreshed, not just the active one, so every
                // open window shows the new wallpaper.
                foreach (BrainUI view in App.Views.ForBrain(((BrainUI)brain).Document.Id))
                {
                    view.Plex.InvalidateWallpaper(true);
                    view.Plex.Redraw();
                }
            });
        }
        else if (Clipboard.ContainsData(TransferDataType.Uri))
        {
            try
            {
                // Only the first path is considered. Any exception here, including an empty path
                // array, leaves result null, and the command is then hidden.
                string[] paths = App.ClipboardFiles.GetPaths();
                if (ClipboardHelper.IsImageFile(paths[0]))
                {
                    result = new EditPasteWallpaperCommandHandler.PasteAction(Localization.GetText(DecodeString("PasteWallpaper", "ó¤¨âVxÀ{\r\\=Ç"), 0, false), delegate
                    {
                        ((BrainUI)brain).SetWallpaper(paths[0]);
                        foreach (BrainUI view in App.Views.ForBrain(((BrainUI)brain).Document.Id))
                        {
                            view.Plex.InvalidateWallpaper(true);
                            view.Plex.Redraw();
                        }
                    });
                }
            }
            catch (Exception)
            {
                result = null;
            }
        }
        return result;
    }

    /// <summary>
    /// Pairs a display label with the work to run, so labeling and execution share a single
    /// clipboard inspection.
    /// </summary>
    private class PasteAction
    {
        public string Label { get; private set; }

        public Action Execute { get; private set; }

        public PasteAction(string label, Action execute)
        {
            Label = label;
            Execute = execute;
        }
    }
}
