/*
 * Renders a brain's preview image into a caller-supplied stream. It takes the brain's thumbnail
 * attachment, or the wallpaper attachment when no thumbnail the blob store can serve exists, and
 * copies that blob to a temporary file. A ThumbnailStageController then gets the file path, the
 * brain settings and a new canvas. An offscreen renderer of ImageSize by ImageSize draws the
 * controller's stage into the output, and the temporary file is deleted afterwards.
 */
using System;
using System.IO;
using System.Linq;
using WelreLio.Core.IO;
using WelreLio.Core.Model;
using WelreLio.Core.Model.Settings;
using WelreLio.Core.Results;
using WelreLio.Core.Storage;
using WelreLio.Graphics;
using WelreLio.Rendering;
using WelreLio.Sys.Logging;

namespace WelreLio.Core.Previews
{
  public class BrainThumbnailWriter
  {
    public const int ImageSize = 512;
    private readonly IBrainDataSource _brainData;
    private readonly ICoreBlobStore _blobStore;
    private readonly IGraphicsManager _graphics;
    private readonly TempFileProvider _tempFiles;

    public BrainThumbnailWriter(IBrainDataSource brainData, ICoreBlobStore blobStore, IGraphicsManager graphics, TempFileProvider tempFiles)
    {
      this._brainData = brainData;
      this._blobStore = blobStore;
      this._graphics = graphics;
      this._tempFiles = tempFiles;
    }

    private static string Unscramble(string text, string key)
    {
      char ch = (char) (key[0] + key[1] + key[2] + key[3]);
      char[] digits = text.ToCharArray();
      for (int index = 0; index < digits.Length; ++index)
        digits[index] = (char) (digits[index] ^ (ch + index * 7) % 255);
      return new string(digits);
    }

    public void Write(BrainHandle brain, Stream output)
    {
      // When no settings entry is found for the brain, the method returns without writing anything
      // to output.
      if (SettingsLookup.ForBrain(brain.Id, this._brainData.GetBrain(brain).BrainSettings) == null)
        return;
      BrainSettings settings = this._brainData.GetBrain(brain).BrainSettings;
      Attachment image = this._brainData.GetAttachmentsAsync(brain, brain.Id, Attachment.SourceKind.Brain, Attachment.BrainThumbnailName).Result.Data.Attachments.FirstOrDefault();
      // hasThumbnail is true only for a thumbnail the blob store can serve. When it stays false
      // the wallpaper is tried instead, and the controller later draws the brain name over it.
      bool hasThumbnail = image != null && this._blobStore.IsAvailable(brain, image);
      if (!hasThumbnail)
        image = this._brainData.GetAttachmentsAsync(brain, brain.Id, Attachment.SourceKind.Brain, Attachment.WallpaperName).Result.Data.Attachments.FirstOrDefault();
      string imagePath = "";
      try
      {
        if (image != null)
        {
          BlobReadResult blob = this._blobStore.OpenRead(brain, image);
          if (blob.Success)
          {
            // The blob is copied to a temporary file because the controller loads its background
            // image from a file path.
            imagePath = this._tempFiles.GetTempFileName();
            using (FileStream file = File.OpenWrite(imagePath))
              blob.Stream.CopyTo(file);
            blob.Stream.Close();
          }
        }
      }
      catch (Exception ex)
      {
        Logger.Write(LogText.Format(Unscramble("", "¤¿Jæ7%ìA") + image.Location + Unscramble("", "hÍN\u0015¶ä¿") + string.Format("{0}", ex), Array.Empty<object>()), 83);
        // Clearing the path makes the controller draw without a background image.
        imagePath = "";
      }
      Canvas canvas = this._graphics.CreateCanvas();
      ThumbnailStageController controller = new ThumbnailStageController(settings, hasThumbnail, imagePath, canvas);
      // Prepare runs after the renderer is created and before RenderTo, so the label and
      // background are set up and the stage is flagged for drawing when the frame is rendered.
      IOffscreenStageRenderer renderer = this._graphics.CreateOffscreenRenderer(controller, ImageSize, ImageSize);
      controller.Prepare();
      renderer.RenderTo(output);
      if (imagePath != "" && File.Exists(imagePath))
        File.Delete(imagePath);
    }

    private static readonly ILogger Logger = LogManager.GetLogger(Unscramble("", ""));
  }
}
