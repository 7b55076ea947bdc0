/*
 * Produces a square preview image of a brain and writes it to a stream. RenderPreview reads the
 * brain settings, picks a banner or fallback image attachment and copies it to a temporary file.
 * It then hands the settings, the banner flag and the file path to a BrainPreviewStage, which an
 * offscreen renderer draws at PreviewSize, and deletes the temporary file afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio.Core.Storage;
using WelreLio.Core;
using WelreLio.Core.Rendering;
using WelreLio.Core.Model;
using WelreLio.Core.Blobs;
using WelreLio.Sys;
using WelreLio.Sys.Logging;
using WelreLio.Graphics;
using WelreLio.Offscreen;

namespace WelreLio.Core.Previews;

public class BrainPreviewRenderer
{
    private readonly IBrainService _brainService;
    private readonly ICoreBlobStore _blobStore;
    private readonly IGraphicsManager _graphicsManager;
    private readonly IRenderEnvironment _environment;
    private readonly ICoreConfig _config;

    /// <summary>
    /// Edge length in pixels, used for both width and height: 512 by default and 256 when the
    /// config asks for small previews.
    /// </summary>
    public int PreviewSize
    {
        get
        {
            if (!_config.UseSmallPreviews)
            {
                return 512;
            }

            return 256;
        }
    }

    public BrainPreviewRenderer(IBrainService brainService, ICoreBlobStore blobStore, IGraphicsManager graphicsManager, IRenderEnvironment environment, ICoreConfig config)
    {
        _brainService = brainService;
        _blobStore = blobStore;
        _graphicsManager = graphicsManager;
        _environment = environment;
        _config = config;
    }

    public void RenderPreview(IBrainContext context, Stream output, bool compress)
    {
        _renderCount++;
        Log.Info(LogText.Format($"{Unscramble("ÂÎÇº\u0082", "dñ”ÆÅÃÑ\u007fùæåóý \u0094\u0093\u0083üú\u0080ú\u0083õöðÜçê®é\u008b\u0086\u008e\u009e³²±·®¨§\u009f")}{_renderCount}", Array.Empty<object>()), 40);
        BrainSettings settings = _brainService.GetBrainInfo(context).BrainSettings;
        // Without a home thought, nothing is written to output.
        if (BrainQueries.HomeThought.Find(context.Store, settings) == null)
        {
            return;
        }

        // Only the first matching attachment is used, and .Result blocks until the asynchronous
        // lookup finishes.
        Attachment attachment = _brainService.FindAttachmentsAsync(context, context.Store, Attachment.AttachmentKind.InternalFile, Attachment.BannerFileName).Result.Data.Attachments.FirstOrDefault();
        // A banner counts only if its blob exists and it is at most 20,000,000 bytes; hasBanner
        // later makes the stage skip drawing the name.
        bool hasBanner = attachment != null && attachment.DataLength <= 20000000 && _blobStore.Exists(context, attachment);
        if (!hasBanner)
        {
            // The fallback image gets the same size limit but no Exists check, and hasBanner stays
            // false, so the name is still drawn over it.
            attachment = _brainService.FindAttachmentsAsync(context, context.Store, Attachment.AttachmentKind.InternalFile, Attachment.OpenGraphFileName).Result.Data.Attachments.FirstOrDefault();
            if (attachment != null && attachment.DataLength > 20000000)
            {
                attachment = null;
            }
        }

        string imagePath = "";
        try
        {
            if (attachment != null)
            {
                BlobReadResult blob = _blobStore.Open(context, attachment);
                if (blob.Success)
                {
                    // The stage loads its wallpaper from a file path, so the blob is copied to a
                    // temp file first.
                    imagePath = _environment.CreateTempFilePath();
                    using (blob.Stream)
                    {
                        using (FileStream file = File.OpenWrite(imagePath))
                        {
                            blob.Stream.CopyTo(file);
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            Log.Error(LogText.Format($"{Unscramble("\u001A\u001E\u000E\u0011\u000Böàÿù¾ÉÃÒÞ¨¦¨ö´\u0089\u008A\u0095\u009C!n`d=FYSP.gf", "ÝK%\u0011+bø²")}{attachment.Location}{Unscramble("\u0093áòï", "å\u0083µ\u009B\u000Cñ")}{ex}", Array.Empty<object>()), 84);
            // An empty path makes the stage fall back to background colours only.
            imagePath = "";
        }

        GraphicsContext graphics = _graphicsManager.CreateContext();
        BrainPreviewStage stage = new BrainPreviewStage(settings, hasBanner, imagePath, graphics);
        IOffscreenStageRenderer renderer = _graphicsManager.CreateOffscreenRenderer(stage, PreviewSize, PreviewSize);
        // Prepare must come before RenderTo, because it sets the flag without which the stage's
        // Render draws nothing.
        stage.Prepare();
        renderer.RenderTo(output, compress);
        if (imagePath != "" && File.Exists(imagePath))
        {
            File.Delete(imagePath);
        }
    }

    /// <summary>
    /// XORs each char with (seed + 7i) % 255, where seed is the sum of the key's first four chars
    /// kept to 16 bits; with a seed of 300, index 2 uses (300 + 14) % 255 = 59. Applying it twice
    /// restores the input, and a key shorter than four chars throws.
    /// </summary>
    private static string Unscramble(string text, string key)
    {
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = text.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
        }

        return new string(chars);
    }

    private static readonly ILogger Log = LogManager.GetLogger(Unscramble("\u0084¿»§\u009E\u0092\u0093l'Sxl@\u0002|\\';,$8\u0001\u0005!\ráàë»ÞÑËØÖë®¸¹¹\u008C\u0088\u0099\u009B¹ccqiC]_E", "Sûu\u000C¢S\u0002~trv"));
    private static int _renderCount = 0;
}
