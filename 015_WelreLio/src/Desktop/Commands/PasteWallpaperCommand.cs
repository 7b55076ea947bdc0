/*
 * Sets the active brain's wallpaper from an image on the clipboard. GetWallpaperAction inspects
 * the clipboard and returns a title paired with the work to do, or null when nothing usable is
 * there. Visibility, enable state, title and execution each call it again, so each one reflects
 * the clipboard at that moment. Raw image data is written to a temporary JPEG, while a copied
 * image file is used from its own path. Either way, every open brain with the same brain key
 * reloads its wallpaper and repaints.
 */
using WelreLio.Brains;
using WelreLio.Model;

namespace WelreLio.Desktop.Commands
{
  [Command("Edit.PasteWallpaper")]
  public class PasteWallpaperCommand : BrainCommand
  {
    public override bool CanExecute(CommandContext context)
    {
      // Visible whenever an action exists, but enabled only when the brain can be edited.
      return this.GetWallpaperAction() != null && BrainCommand.IsBrainEditable;
    }

    public override bool IsVisible(CommandContext context)
    {
      return this.GetWallpaperAction() != null;
    }

    public override string GetTitle(CommandContext context)
    {
      PasteWallpaperCommand.WallpaperAction pasteWallpaperCommand = this.GetWallpaperAction();
      if (pasteWallpaperCommand != null)
        return pasteWallpaperCommand.Title;
      // This fallback title is used only when the clipboard holds nothing usable.
      return Localizer.GetText(Decode("ëÀÛÐ¥¥¶÷", "7¨\u00935dZñ/Y") + TitleKeySuffix, 0, false);
    }

    private static string Decode(string value, string key)
    {
      char ch = (char) ((int) key[0] + (int) key[1] + (int) key[2] + (int) key[3]);
      char[] charArray = value.ToCharArray();
      for (int index = 0; index < charArray.Length; ++index)
        charArray[index] = (char) ((uint) charArray[index] ^ (uint) (((int) ch + index * 7) % (int) byte.MaxValue));
      return new string(charArray);
    }

    protected override void OnExecute(CommandContext context)
    {
      // The clipboard is checked again at execution, so if its content changed after the menu was
      // built, the current action runs, or nothing does.
      PasteWallpaperCommand.WallpaperAction pasteWallpaperCommand = this.GetWallpaperAction();
      if (pasteWallpaperCommand == null)
        return;
      pasteWallpaperCommand.Apply();
    }

    private PasteWallpaperCommand.WallpaperAction GetWallpaperAction()
    {
      if (!BrainCommand.HasBrain)
        return (PasteWallpaperCommand.WallpaperAction) null;
      IBrain brain = BrainCommand.ActiveBrain;
      PasteWallpaperCommand.WallpaperAction forWallpaperCommand = (PasteWallpaperCommand.WallpaperAction) null;
      // Image data is checked first, so it wins over file URIs when the clipboard holds both.
      if (Xwt.Clipboard.ContainsData(Xwt.TransferDataType.Image))
        forWallpaperCommand = new PasteWallpaperCommand.WallpaperAction(Localizer.GetText(Decode("\u0014\u0005\t\u001B[,âùåýÈÇÁØË£¹µ¥", "=B\u008FJ\t"), 0, false), (global::System.Action) (() =>
        {
          Xwt.Drawing.Image image = Xwt.Clipboard.GetImage();
          // The temporary file name is fixed, so repeated pastes write to the same path.
          string fileName = Decode(",âùåýû\u0086úÕ×®¹±§»\u0097Â\u0083\u0094e", "É\u00ADý\u0007 üx,");
          string full = App.TempFiles.GetPath(fileName);
          // The image is saved as JPEG whatever its source format. The file is deleted right after
          // SetWallpaper, which relies on SetWallpaper having finished with the file by the time
          // it returns.
          image.Save(full, Xwt.Drawing.ImageFileType.Jpeg);
          ((Brain) brain).SetWallpaper(full);
          global::System.IO.File.Delete(full);
          // Each brain returned for this key reloads its wallpaper and is invalidated, so every
          // open view redraws.
          foreach (Brain openBrain in App.Brains.FindByKey(((Brain) brain).Settings.BrainKey))
          {
            openBrain.View.ReloadWallpaper(true);
            openBrain.View.Invalidate();
          }
        }));
      else if (Xwt.Clipboard.ContainsData(Xwt.TransferDataType.Uri))
      {
        try
        {
          // Only the first path is tested and used; any other copied files are ignored.
          string[] strArray = App.ClipboardFiles.GetPaths();
          if (ClipboardUtil.IsImageFile(strArray[0]))
            forWallpaperCommand = new PasteWallpaperCommand.WallpaperAction(Localizer.GetText(Decode("\n+;)M:\u0010\u000B\u000BãÚõ÷ÎÙÑÇÛ·", ""), 0, false), (global::System.Action) (() =>
            {
              ((Brain) brain).SetWallpaper(strArray[0]);
              foreach (Brain openBrain in App.Brains.FindByKey(((Brain) brain).Settings.BrainKey))
              {
                openBrain.View.ReloadWallpaper(true);
                openBrain.View.Invalidate();
              }
            }));
        }
        catch (global::System.Exception)
        {
          // Any exception while reading or testing the paths means no action, which leaves the
          // command hidden.
          forWallpaperCommand = (PasteWallpaperCommand.WallpaperAction) null;
        }
      }
      return forWallpaperCommand;
    }

    /// <summary>
    /// Pairs a display title with a deferred action. Its properties are set only in the
    /// constructor, and the lambdas capture the brain and the image or path.
    /// </summary>
    private class WallpaperAction
    {
      public string Title { get; private set; }

      public global::System.Action Apply { get; private set; }

      public WallpaperAction(string title, global::System.Action apply)
      {
        this.Title = title;
        this.Apply = apply;
      }
    }
  }
}
