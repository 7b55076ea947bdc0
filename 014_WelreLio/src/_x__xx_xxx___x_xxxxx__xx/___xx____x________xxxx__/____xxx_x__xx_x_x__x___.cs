/*
 * Renders a square preview image for a request into a stream. RenderPreview loads the settings and
 * picks an attachment no longer than 20,000,000, falling back to a second query if needed. It
 * copies that attachment to a temporary file and hands the settings, the path and a render service
 * to a PreviewStageController. The offscreen renderer is built around that controller, the
 * controller's setup runs, the output is written, and only then is the temporary file deleted. The
 * controller fits the title text to 85% of the width, wrapping it into two lines or shrinking the
 * font, and draws it centred with an outline.
 */
using System;
using System.IO;
using System.Linq;
using CoreFx.System.Drawing;
using WelreLio;
using WelreLio._ULLx_xx_xx_x___xxxx__x_;
using WelreLio._xx_;
using WelreLio._x__xx_x___xxxxxxxx;
using WelreLio._x__xx___x_xx___xx_x____;
using WelreLio._x__xx___x_xx___xx_x____._x__x_xx_x___x__xxx_x;
using WelreLio._x____x____x_x_____x_xxx;
using WelreLio.Abstractions.Settings;
using WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_;
using WelreLio._x__xx_xxx___x_xxxxx__xx._xx_xxx___x_xx_xx_x_x___;
using WelreLio._x__xx_xxx___x_xxxxx__xx;
using WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x;
using WelreLio._x__xx_xxx___x_xxxxx__xx.____x____x___xx_x_____x_;
using WelreLio._x__xx_xxx___x_xxxxx__xx.___xx____x________xxxx__;

namespace WelreLio._x__xx_xxx___x_xxxxx__xx.___xx____x________xxxx__;

/// <summary>
/// Provides services for generating previews
/// </summary>
public class PreviewService
{
    private readonly __x_x__x_xx_______xxx_ _repository;
    private readonly ICoreBlobStore _blobStore;
    private readonly IGraphicsManager _graphicsManager;
    private readonly ___xxxxxxx_xxxxxx_xx_x_x _tempFiles;
    private readonly __xxx_xxx___x_x_____xxx_ _environment;

    /// <summary>
    /// Gets the edge length of the preview image.
    /// </summary>
    public int PreviewSize
    {
        get
        {
            // The edge length is 512 when the environment flag is false and 256 when it is true;
            // it serves as both the width and the height of the offscreen renderer.
            if (!_environment._x__x_x_x_xxx_____x)
            {
                return 512;
            }
            else
            {
                return 256;
            }
        }
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="PreviewService"/> class.
    /// </summary>
    public PreviewService(__x_x__x_xx_______xxx_ repository, ICoreBlobStore blobStore, IGraphicsManager graphicsManager, ___xxxxxxx_xxxxxx_xx_x_x tempFiles, __xxx_xxx___x_x_____xxx_ environment)
    {
        _repository = repository;
        _blobStore = blobStore;
        _graphicsManager = graphicsManager;
        _tempFiles = tempFiles;
        _environment = environment;
    }

    /// <summary>
    /// Renders a preview for the request into the output stream.
    /// </summary>
    public void RenderPreview(_xx_x___xx__xx___x__ request, Stream output, bool useAlternateEncoding)
    {
        // The counter is static, so it counts calls across every instance, and its value goes into
        // the log message below.
        _renderCount++;
        _logger.
            _x__x_xx_x_xxx__x_xx_xxx(__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(string.
            Concat(DecodeText("NRC>\u0006", ""),
            $"{_renderCount}"), Array.Empty<object>()), 40);
        var settings = _repository._x_xx_x_xx____x_xx___x_x(request)
            .BrainSettings;

        // If this lookup on the request's id and the settings returns null, the method returns
        // without fetching an attachment or writing anything to output.
        if (_x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x_xx_x_xx___x_xx_x__x_._x___xx_x___x__xx__x_x_x.
            _xxxxx____x_x____x___xx(request._xx_xx__xxx___xxxx_xxx_x, settings) == null)
        {
            return;
        }

        // Result blocks until the query finishes; only the first attachment is kept, and it is
        // null when the query finds none.
        _x_x__xx____xxxx___x__x attachment = _repository.
            __xxx_x___x_x_x_xx____x(request, request._xx_xx__xxx___xxxx_xxx_x,
            _x_x__xx____xxxx___x__x.
            __x_x__xxx_x_xxxx__xx__x.___x__xxx_x_______xx___,
            _x_x__xx____xxxx___x__x._xx______xx_x__x__xx___x)
            .Result
            .Data.Attachments
            .FirstOrDefault();

        // Media counts as shown only for a non-null attachment whose DataLength is at most
        // 20,000,000 and which the blob store check also accepts; a length of 25,000,000 fails
        // here even if the blob exists.
        bool showsMedia = attachment != null
            && attachment.DataLength <= 20_000_000
            && _blobStore._x____x___xx___x___x_xx_(request, attachment);

        // Fall back to another attachment when the first one can't be shown
        if (!showsMedia)
        {
            // The fallback query differs only in its last argument. Its result is size-checked but
            // not passed to the blob store check, and showsMedia stays false, so the controller
            // still draws the title.
            attachment = _repository.
                __xxx_x___x_x_x_xx____x(request, request._xx_xx__xxx___xxxx_xxx_x,
                _x_x__xx____xxxx___x__x.
                __x_x__xxx_x_xxxx__xx__x.___x__xxx_x_______xx___,
                _x_x__xx____xxxx___x__x.__x_x_x_xx__xxxx__xx_)
                .Result
                .Data.Attachments
                .FirstOrDefault();

            if (attachment != null && attachment.DataLength > 20_000_000)
            {
                attachment = null;
            }
        }

        // An empty path means there is no image; both the controller and the cleanup step test for
        // it.
        string tempFilePath = "";

        // Copy the attachment to a temporary file
        try
        {
            if (attachment != null)
            {
                var blob = _blobStore.__xx_x_x_x___xxx__xxx_x_(request, attachment);
                // A temporary path is created only when the blob reports success, so a failed blob
                // leaves the path empty.
                if (blob.__xxx_xxx___xxx__xxx_x_x)
                {
                    tempFilePath = _tempFiles.__x_xx__x_xx_xx_x__x_();

                    // The blob stream and the file are both disposed before rendering starts, so
                    // the file is complete and closed when it is read.
                    using (blob.__x__xxxx____x_x_____xx_)
                    using (var file = File.OpenWrite(tempFilePath))
                    {
                        blob.__x__xxxx____x_x_____xx_.CopyTo(file);
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // A failed copy is logged with the attachment location and the exception text, then
            // the path is reset, so rendering goes on as if there were no image.
            _logger.____xx____x____xx_______(__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(string.
                Concat(DecodeText("", "¯]ÊôÅ"),
                attachment.Location,
                DecodeText("ES@¡", "®ù\u0004¿!U"),
                $"{ex}"), Array.Empty<object>()), 84);
            // Just continue without a media
            tempFilePath = "";
        }
        var renderService = _graphicsManager.__xxxxxx__x_x_xx_x_x___();
        var controller = new PreviewStageController(settings,
            showsMedia,
            tempFilePath,
            renderService
            );

        IOffscreenStageRenderer offscreenRenderer = _graphicsManager.__x_x____xx__x_xx_x_x_x(controller,
            PreviewSize, PreviewSize);
        // Setup runs before the output is written, because it prepares the text and the image and
        // raises the flag that lets a frame draw.
        controller._xx_x___x__x___x_xxx_x_x();
        offscreenRenderer.____x__x_x______xx_x__xx(output, useAlternateEncoding);

        // The file is removed only after the output is written, since the image source set up by
        // the controller points at it.
        if (tempFilePath != "" && File.Exists(tempFilePath))
        {
            File.Delete(tempFilePath);
        }
    }

    /// <summary>
    /// Each character is XORed with ((seed + i * 7) % 255), because % binds tighter than ^. The
    /// seed is the sum of the key's first four characters, so the key needs at least four. With a
    /// seed of 100, the first three characters are XORed with 100, 107 and 114. Running the same
    /// key over the result restores the input.
    /// </summary>
    private static string DecodeText(string text, string key)
    {
        char seed = (char)(key[0] +
                        key[1] +
            key[2] +
            key[3]);

        var chars = text.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);

        return new string(chars);
    }

    private static readonly __xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_.ILogger _logger = __xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_
            .__x__x____x_x__x__x_xx_x.GetLogger(
            DecodeText("", "À¡eÌåÈ\u00049,")
            );
    private static int _renderCount = 0;
}

/// <summary>
/// Stage controller that draws a preview from an image or from the item's title.
/// </summary>
public class PreviewStageController:IStageController
{
    /// <summary>
    /// This is the font size at a width of 150; setup scales it in proportion to the actual width.
    /// </summary>
    const float BaseFontSize = 16;
    
    readonly ___x___x_x_x_xxxx_x_x _settings;

    /// <inheritdoc/>
    public _x_xx_x_xx_xxxx___xx_ ______x_xx_xx__xx__xxx_x() => _renderService; 

    /// <inheritdoc/>
    public Action _xx____xx_x_xxx___xxxxx_ { get; set; }
    
    /// <inheritdoc/>
    public bool ___xxx_x_x___x_x__xxx_x()
    {
        // This controller always returns false here.
        return false;
    }

    readonly bool _showsMedia;
    readonly TextStyle _textStyle = new();
    readonly string _imagePath;
    bool _needsRender,_waitForNextFrame;

    readonly _x_xx_x_xx_xxxx___xx_ _renderService;

    /// <summary>
    /// Initializes a new instance of the <see cref="PreviewStageController"/> class.
    /// </summary>
    public PreviewStageController(___x___x_x_x_xxxx_x_x settings, bool showsMedia, string imagePath,
                                               _x_xx_x_xx_xxxx___xx_ renderService)
    {
        _renderService = renderService;
        _settings = settings;
        _showsMedia = showsMedia;
        _imagePath = imagePath;
    }

    /// <inheritdoc/>
    public void __xx_x_x______xx__xxxx_(__xxx_x__x_x____x_______ input,bool handled)
    {
        
    }

    /// <inheritdoc/>
    public void _xx_x___x__x___x_xxx_x_x()
    {
        // Resetting first keeps a repeated setup from carrying over earlier text, colours or font
        // size.
        _textStyle.Reset();
        _textStyle.Text = _settings._____xxxx_xx__x_xx_x___x;
        // A non-empty path means an attachment was copied; the image source is built from that
        // single path with an unbounded size and an empty Guid.
        if (!string.IsNullOrEmpty(_imagePath))
        {
            _renderService._x_x_x__x_xxx__x__x_xx_x = new _x__xx___x_xx___xx_x____._x__x_xx_x___x__xxx_x.___xxxx__x_xx_xx_xxxxx_x(){_____xx_x__xxxx__xx__x = [_imagePath],
                                                                                                ___xxx_x_xxx__x__x__x_xx = new SizeF(float.PositiveInfinity
                                                                                                ,float.PositiveInfinity)
                                                                                                ,_xx___x_xx__x__x______x = _x__xx___x_xx___xx_x____._x__x_xx_x___x__xxx_x.__xx_xx_xxxxx_x___xx.__xx_x__x___xxxxx_x____
                                                                                                ,_xxx_____xx_____ = Guid.Empty};
            _renderService.___xx__x____xxx_xxxx_xx_ = _settings.__x_x_xxxx___x_______;
            _renderService._xx_xx__x_xxxxx_____x_xx._xx__xx_x____xxx__xxx_.__xxx_x_xxxx___xxxx___x_(_renderService._x_x_x__x_xxx__x__x_xx_x);
        }
        else
            _renderService._x_x_x__x_xxx__x__x_xx_x =
                 _x__xx___x_xx___xx_x____._x__x_xx_x___x__xxx_x.___xxxx__x_xx_xx_xxxxx_x.___xx_xx_xxx___x__x__x_x;
        // The colours and font come from the settings after the image choice, whichever branch
        // ran.
        _renderService.__x_xxx__x__xxx___x___xx = _settings._x_x_x__x__x_xx_x__x__x._x__x_xx___xx_xxxxx___x;
        _renderService.__x__x_x_____x_x__xxx_xx = _settings._x_x_x__x__x_xx_x__x__x.____xxx_x_x_x___xx_x;
        _textStyle.FillColor = _settings._x_x_x__x__x_xx_x__x__x.__x__xx__xx_x_____x__x__;
        _textStyle.OutlineColor = _settings._x_x_x__x__x_xx_x__x__x.___x_xxx___xxx__xx_x__x;
        _textStyle.FontName = 
            _settings._xxx_x_x______x_x__xx___;
        // The font grows with the width: it is 16 at a width of 150 and twice that at 300.
        _textStyle.FontSize
            = BaseFontSize * (_renderService._x__xx_____xx_x__x______ / 150);
        
        // The text is measured once at full size; this width decides whether to wrap, and it also
        // sets the shrink ratio when the lines are not measured separately.
        var textSize = _renderService._xx_xx__x_xxxxx_____x_xx.
            _xxx_x_x_x___xxxxxxxx_xx(
            _textStyle.Text,
            _textStyle.FontName,
            _textStyle.FontSize);

        float maxLineWidth;
        // The text is too wide: break it into two lines and shrink it to fit
        if (textSize.Width > _renderService._x__xx_____xx_x__x______ * 0.85f)
        {
            _textStyle.Text = SplitIntoTwoLines(
                _textStyle.Text);

            // maxLineWidth starts at the unsplit width, so the shrink below still works when the
            // text could not be split.
            maxLineWidth = textSize.Width;
            bool shrinkFont = true;

            // The lines are measured one by one only when the marker is present; SplitIntoTwoLines
            // returns the text unchanged when it finds no usable break.
            if (_textStyle.Text.Contains(DecodeText("©", "\u008A\u009B$Y(LçÂX]"))==true)
            {
                var lines = _textStyle.
                    Text.Split('\n');
                maxLineWidth = 0;
                foreach (string line in lines)
                {
                    var lineSize = _renderService._xx_xx__x_xxxxx_____x_xx.
                        _xxx_x_x_x___xxxxxxxx_xx(
                        line, _textStyle.FontName,
                        _textStyle.FontSize);

                    maxLineWidth = Math.Max(maxLineWidth, lineSize.Width);
                }

                // The split lines fit, so the font keeps its size
                if (maxLineWidth <= _renderService._x__xx_____xx_x__x______ * 0.85f)
                {
                    shrinkFont = false;
                }
            }

            if (shrinkFont)
            {
                // The font is scaled so that the measured width maps onto 85% of the width. A
                // width of 512 gives 435.2, so a widest line of 870.4 halves the font size.
                float scale = _renderService._x__xx_____xx_x__x______ * 0.85f / maxLineWidth;
                _textStyle.FontSize *= scale;
            }
        }
        
        // The flag lets the next frame draw; the callback, if one is set, is invoked only after
        // setup finishes.
        _needsRender = true;
        _xx____xx_x_xxx___xxxxx_?.Invoke();
    }

    private static string DecodeText(string text, string key)
    {
        char seed = (char)(key[0] +
                        key[1] +
            key[2] +
            key[3]);

        var chars = text.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);

        return new string(chars);
    }

    private  string SplitIntoTwoLines(string text)
    {
        // Split the text into two lines of roughly equal length at a space or hyphen
        int index = text.IndexOf(' ');
        // With no space at all the first hyphen is used; with neither, the text stays on one line.
        if (index == -1)
        {
            index = text.IndexOf('-');
        }

        if (index == -1)
        {
            return text;
        }

        // Candidates are scored by their distance from the middle. For "ab cd ef gh" (length 11,
        // middle 5.5), the spaces at 2, 5 and 8 are 3.5, 0.5 and 2.5 away, so 5 wins.
        float middle = text.Length / 2.0f;
        int splitIndex = index;
        int lastIndex = index;

        float bestDistance = (float)Math.Abs(middle - splitIndex);

        while (true)
        {
            // Hyphens are searched only after no further space follows lastIndex, so hyphens lying
            // before the last space are never candidates.
            index = text.IndexOf(' ', lastIndex + 1);

            if (index == -1)
            {
                index = text.IndexOf('-', lastIndex + 1);
            }

            if (index == -1)
            {
                break;
            }

            // The strict comparison keeps the earlier candidate on a tie.
            if (bestDistance > Math.Abs(middle - index))
            {
                bestDistance = (float)Math.Abs(middle - index);
                splitIndex = index;
            }

            lastIndex = index;
        }

        // If the chosen character matches the decoded one, the split point moves one position to
        // the right.
        if (text.Substring(splitIndex, 1) == 
            
            DecodeText("\u0095", "\u008FZõØXøD"))
        {
            splitIndex++;
        }

        // A split is rejected, and the text kept whole, when fewer than three characters would lie
        // on either side of it; the example's split at 5 passes because it falls between 3 and 7.
        if (splitIndex < 3 || splitIndex > text.Length - 4)
        {
            return text;
        }

        string firstLine = text.Substring(0, splitIndex).Trim();
        // The character at splitIndex is dropped and both halves are trimmed, which gives "ab cd"
        // and "ef gh" in the example.
        string secondLine = text.Substring(splitIndex + 1).Trim();

        return firstLine + 
            DecodeText("M", "Nwc\u001EÞ]µÑ[\u001D\n]Í}O8UM") +
            secondLine;
    }

    /// <inheritdoc/>
    public void ___xx_xx__x____xx_xxx_()
    {
        // A frame draws only while setup's flag is raised.
        if (_needsRender)
            Render();
    }

    void Render()
    {
        if (_waitForNextFrame)
        {
            // This path assigns 12, clears the wait flag and returns without drawing, leaving
            // _needsRender set so the following frame draws.
            _renderService.___x_xx_x_x___xxxxxx = 12;
            _waitForNextFrame = false;
            return;
        }
        Render(1);
        _needsRender = false;
    }

    void Render(float progress)
    {
        // This call comes first on every drawn frame, even when media is shown and no text
        // follows.
        _renderService.______x_x_x_xx_xx_x_xxxx();

        // The title is drawn only when media is not shown, and that includes the fallback
        // attachment case.
        if (_showsMedia)
        {
            _needsRender = false;
            return;
        }

        var lines = _textStyle.Text.Split('\n');
        float totalHeight = 0.0f;
        // Measure total height
        foreach (var line in lines)
        {
            var lineSize = _renderService._xx_xx__x_xxxxx_____x_xx.
                _xxx_x_x_x___xxxxxxxx_xx(
                line, _textStyle.FontName,
                _textStyle.FontSize);
            totalHeight += lineSize.Height;
        }

        float top = _renderService.____x_x_xx__x_xxx__x_x_ / 2 - totalHeight / 2;

        // Render text
        foreach (var line in lines)
        {
            var lineSize = _renderService._xx_xx__x_xxxxx_____x_xx.
                _xxx_x_x_x___xxxxxxxx_xx(
                line, _textStyle.FontName,
                _textStyle.FontSize);
            // Each line is centred horizontally on its own measured width.
            var left = _renderService._x__xx_____xx_x__x______ / 2 - lineSize.Width / 2;

           // The outline is drawn first, so the fill drawn afterwards lies on top of it.
           _renderService._x___x__x_xxx____x_x_x_ =_textStyle.OutlineColor;

            // Draw the border
            for (int dx = -2; dx < 3; dx++)
            {
                for (int dy = -2; dy < 3; dy++)
                {
                    if (dx != 0 || dy != 0)
                    {
                        // Offsets run from -2 to 2 on both axes, skipping the centre and the four
                        // corners, so 20 outline copies are drawn for each line.
                        if (Math.Abs(dx) != 2 || Math.Abs(dy) != 2)
                        {
                            _ = _renderService._xx_xxx_x_xxxx__xxx_xxx(
                                new PointF(left + dx, top + dy),
                                 _textStyle.FontName,
                                 _textStyle.FontSize,
                                line,
                                0)

                                .____x_x_xxx_x_x__xx__xx(1);
                        }
                    }
                }
            }
            
                 _renderService._x___x__x_xxx____x_x_x_ =
                     _textStyle.FillColor;


                 _renderService._xx_xxx_x_xxxx__xxx_xxx(
                new PointF(left, top),
                _textStyle.FontName,
                _textStyle.FontSize,
                 line, 0)
                .____x_x_xxx_x_x__xx__xx(1);

            // Lines stack downward in the same order, and with the same heights, as the sum used
            // for centring.
            top += lineSize.Height;
        }

        _needsRender = false;
    }
    /// <summary>
    /// Holds the layout state for the text; setup resets it and then fills it from the settings and
    /// the measurements.
    /// </summary>
    private class TextStyle
    {
        public _xxx__x___xxxx__xxxxx_x_ FillColor { get; set; }
        public _xxx__x___xxxx__xxxxx_x_ OutlineColor { get; set; }
        public string Text { get; set; }
        public string FontName { get; set; }
        public float FontSize { get; set; }

        public TextStyle()
        {
            Reset();
        }

        public void Reset()
        {
            FillColor = _xxx__x___xxxx__xxxxx_x_.___xx_xxxxx_xxx_x__x_xx;
            OutlineColor = _xxx__x___xxxx__xxxxx_x_.___xx_xxxxx_xxx_x__x_xx;
            Text = string.Empty;
            FontName = string.Empty;
            FontSize = 0;
        }
    }

}
