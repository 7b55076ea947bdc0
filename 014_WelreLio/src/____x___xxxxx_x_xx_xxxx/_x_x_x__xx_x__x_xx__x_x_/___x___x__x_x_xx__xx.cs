/*
 * Renders a 512 by 512 scene for an activity into a caller's stream. The first class checks the
 * activity's settings and looks up an image attachment. It copies that image to a temporary file,
 * then passes the settings, the found flag, the file path and a new stage to the second class.
 * That controller sets the stage up with the image or a default, fits the caption to 85 percent of
 * the stage width by breaking it once and shrinking the font, and marks itself dirty. Its tick
 * method redraws the outlined, centred caption only while dirty, and draws no caption when an
 * attachment was found.
 */
using System;
using System.IO;
using System.Linq;

namespace WelreLio.____x___xxxxx_x_xx_xxxx._x_x_x__xx_x__x_xx__x_x_
{
    public class ___x___x_x_xxxx__xx__xx
    {
        
        /// <summary>
        /// Used for both dimensions of the scene created in the render method.
        /// </summary>
        public const int _x___x_x_x___x__xxx_x_xx = 512;

        private static readonly WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.ILogger log = WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.__xx_xxxx_xxxxxx_x_x_x_.GetLogger(Decode("ùÜÞ\u0080»±¾°Ë¯\u009C\u0088g'_qxVOA_$&\u001C\"<\u0003\u000E\\;òæçûÈËßÜÚÑ§¤¸\u009C\u0087\u0087\u0095\u0085\u009Frbf", "Âo&U\u0015¢d2E\u000C"));
        private readonly __x__x_x__x____xxx__xx activityService;
        private readonly WelreLio.____x___xxxxx_x_xx_xxxx._x_____xx__xxx_xxxx__x.ICoreBlobStore blobStore;
        private readonly WelreLio._x_x__xx__x_x_x__xxxx_xx.IGraphicsManager graphicsManager;
        private readonly WelreLio.____x___xxxxx_x_xx_xxxx._xxxx_x__xxx_xx_x___xx_._xx_xx_xx__xx_x_xxx___x tempFiles;
        
        public ___x___x_x_xxxx__xx__xx(
            __x__x_x__x____xxx__xx activityService,
            WelreLio.____x___xxxxx_x_xx_xxxx._x_____xx__xxx_xxxx__x.ICoreBlobStore blobStore,
            WelreLio._x_x__xx__x_x_x__xxxx_xx.IGraphicsManager graphicsManager,
            WelreLio.____x___xxxxx_x_xx_xxxx._xxxx_x__xxx_xx_x___xx_._xx_xx_xx__xx_x_xxx___x tempFiles
        ) 
        {
            this.activityService = activityService;
            this.blobStore = blobStore;
            this.graphicsManager = graphicsManager;
            this.tempFiles = tempFiles;
        }

        /// <summary>
        /// Writes nothing to output when the settings lookup returns null; otherwise it always
        /// creates, sets up and writes a scene, with or without an image.
        /// </summary>
        public void ___xx__xxxx__xx__x_x_(__x_x_xxxxxxxxx_xxx__x_ activity, Stream output)
        {
            if (WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xxxx___xxxxxxxx_xxxx_.___x_x__x__xx__x_____.___xx__xxx__x______x___(activity.__xx___xx_____x_____x__, activityService._x__xxxx_x_x__xxx_xxxxx(activity).BrainSettings) == null) {
                return;
            }
            
            var overrideSettings = activityService._x__xxxx_x_x__xxx_xxxxx(activity).BrainSettings;
            
            // The first query takes the first attachment or null. It counts as found only if the
            // blob store check on it also passes.
            var attachment = activityService.____xxx___x__x______xx__(activity, activity.__xx___xx_____x_____x__, WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xx____xxx_x___x______x.____x__x_xx_x____xxx_x__.__xx_x_x_xxx_x_xxxx_xx_, WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xx____xxx_x___x______x._____xxxx_x_x_x_x_x__).Result.Data.Attachments.FirstOrDefault();
            bool attachmentFound = attachment != null && blobStore._xxxxxx___xxxxxxxx____(activity, attachment);
            // The fallback query replaces the attachment but leaves attachmentFound false, so the
            // controller gets false even when the fallback supplies an image path.
            if (!attachmentFound) {
                attachment = activityService.____xxx___x__x______xx__(activity, activity.__xx___xx_____x_____x__, WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xx____xxx_x___x______x.____x__x_xx_x____xxx_x__.__xx_x_x_xxx_x_xxxx_xx_, WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xx____xxx_x___x______x._x_xxx_x_xx_x__x_______x).Result.Data.Attachments.FirstOrDefault();
            }

            string imagePath = "";
            
            try {
                if (attachment != null)
                {
                    var imageFile = blobStore._x___xx_xx____xxxx__x_(activity, attachment);
                    
                    // A temp file is written only when the retrieved file reports this flag;
                    // otherwise imagePath stays empty and the controller uses its default.
                    if (imageFile.____x__xx_xxxxxxxx__x_) {
                        imagePath = tempFiles.______x____xxx____xxxx_x();

                        using (var fileStream = File.OpenWrite(imagePath)) {
                            imageFile.__x_xxx_xx_xx_xx_xx_x_xx.CopyTo(fileStream);
                        }

                        imageFile.__x_xxx_xx_xx_xx_xx_x_xx.Close();
                    }
                }
            } catch (Exception ex) {
                // Logs the attachment location and the exception, then clears the path so a partly
                // written file is not passed on as an image.
                log.____x____x__xx___xx_x_x_(WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(Decode("mWUX4?;6\u000EG\u0002\u001A\u001Dçãÿÿ¿ÏÀÕÜ§é¶¸¬Å\u008E\u0081\u009Bkg0?", "\u0084\u009Eð¾ÚÛx½ñÑ") + attachment.Location + Decode("LLIZ", "ð\u0095)?D\u008B1N") + string.Format("{0}", ex)), 73);
                imagePath = "";
            }
            
            WelreLio._x_x__xx__x_x_x__xxxx_xx.__x__x_x__x_x____xxx_x stage = graphicsManager.__xxx_xxx___xx__xx__xxx_();
            var controller = new __x_____xx__x_xxx_xxx(overrideSettings, attachmentFound, imagePath, stage);
            
            var scene = graphicsManager.__x_x___x____x_x__x_x_x(controller, _x___x_x_x___x__xxx_x_xx, _x___x_x_x___x__xxx_x_xx);
            // Setup must run after the scene is created and before it is written, because it
            // configures the stage and measures text on it.
            controller.__x_x____x_x___xx_x__x__();
            scene.___xx__xx__x____x_x_____(output);
            // Removes the temp file only after the scene has been written to output, since the
            // controller reads the image from this path.
            if (imagePath != "" && File.Exists(imagePath)) {
                File.Delete(imagePath);
            }
        }

        /// <summary>
        /// Computes a seed as the sum of the first four key characters, so the key needs at least
        /// four of them or indexing throws. Each character is then XORed with (seed + 7i) mod 255,
        /// because % binds tighter than ^. For example, a seed of 100 gives masks 100, 107 and 114
        /// for the first three characters. Applying it twice with the same key restores the input.
        /// </summary>
        private static string Decode(string value, string key) {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }

    /// <summary>
    /// Holds the stage, the settings and the image state for one render. The setup method must run
    /// before the tick method draws anything.
    /// </summary>
    public class __x_____xx__x_xxx_xxx : WelreLio._x_x__xx__x_x_x__xxxx_xx.IStageController
    {
        public WelreLio._x_x__xx__x_x_x__xxxx_xx.__x__x_x__x_x____xxx_x ___x___x__xxx_xx_xxxxx() { 
            return stage;
        }
        public Action _x__x__x_____xx_x_xx_xxx { get; set; }
        /// <summary>
        /// Always returns false.
        /// </summary>
        public bool _x_x___xxx___x___xx_() {
            return false;
        }
        private class CaptionSettings {

            public CaptionSettings() {
                Reset();
            }
            
            /// <summary>
            /// Sets both colours to the same value and empties the text and font; a size of 0 holds
            /// until setup computes it.
            /// </summary>
            public void Reset() {
                TextColor = WelreLio._x_x__xx__x_x_x__xxxx_xx.___x__xx_xxxx___x_xx___.___x_x_x_x_x____xxxx_x;
                OutlineColor = WelreLio._x_x__xx__x_x_x__xxxx_xx.___x__xx_xxxx___x_xx___.___x_x_x_x_x____xxxx_x;
                Text = "";
                FontName = "";
                FontSize = 0;
            }
            public WelreLio._x_x__xx__x_x_x__xxxx_xx.___x__xx_xxxx___x_xx___ TextColor { get; set; }
            public WelreLio._x_x__xx__x_x_x__xxxx_xx.___x__xx_xxxx___x_xx___ OutlineColor { get; set; }
            public string Text { get; set; }
            public string FontName { get; set; }
            public float FontSize { get; set; }
        }

        private readonly CaptionSettings caption = new CaptionSettings();

        /// <summary>
        /// Font size at a stage width of 150; setup scales it in proportion to the actual width.
        /// </summary>
        private const float BaseFontSize = 16;

        private readonly _x___x_x__x_xxxxxx_x_x__ ShowcaseSettings;
        private readonly bool attachmentFound;
        
        /// <summary>
        /// An empty path means no image and selects the stage's default in setup.
        /// </summary>
        private readonly string attachmentPath;
        /// <summary>
        /// Set at the end of setup and cleared once a draw has finished.
        /// </summary>
        private bool dirty;
        private bool setString;

        private readonly WelreLio._x_x__xx__x_x_x__xxxx_xx.__x__x_x__x_x____xxx_x stage;

        public __x_____xx__x_xxx_xxx(
            _x___x_x__x_xxxxxx_x_x__ showcaseSettings,
            bool attachmentFound,
            string attachmentPath,
            WelreLio._x_x__xx__x_x_x__xxxx_xx.__x__x_x__x_x____xxx_x stage
            )
        {
            this.stage = stage;
            ShowcaseSettings = showcaseSettings;
            this.attachmentFound = attachmentFound;
            this.attachmentPath = attachmentPath;
        }

        public void _________xxx_x__x__xxxx(WelreLio._x_x__xx__x_x_x__xxxx_xx._x__xxxxx_____xxxx_x__ input, bool handled) {
        }

        public void __x_x____x_x___xx_x__x__() {
            caption.Reset();
            
            caption.Text = ShowcaseSettings._xxxxxxx_xx______x__xxxx;
            // With a path, the stage gets a new object built from a one-element path array,
            // infinite size bounds and Guid.Empty. That object is then passed to a further stage
            // call after a value from the settings is applied.
            if(!string.IsNullOrEmpty(attachmentPath)) {
                stage.____xxxxx_x___xxxxx_____ = new WelreLio._x_x__xx__x_x_x__xxxx_xx.__x_x____x__xx____x____._______x__x__x_xxxxxxx_ {
                    ___x__x_x_xx____x_______ = __xxx_xxx_x_x_xx_x____x._xxxx_x_x__x__x_xx_x_(new string[] { attachmentPath }),
                    ___x__xx__x_xx___x__x_xx = new CoreFx.System.Drawing._x_x___xxxxx__x___xxxx(float.PositiveInfinity, float.PositiveInfinity),
                    _xxxxx_x___xx__x____xxx_ = WelreLio._x_x__xx__x_x_x__xxxx_xx.__x_x____x__xx____x____._x_xxxxx____xx_x__xxxx_x._x_x_x_xx__x__xxx__x_x__,
                    _x_x__xxxxx_x__xx_xxxx_x = Guid.Empty
                };
                stage._x_x__xx__xx__x_____x = ShowcaseSettings._xxxx_xxxx_____xxxx__;
                stage.__x_x_xx_x_xx__x__x__x_x.__xxxxx__x__xxx____x_x_x._x____x__x___x_xx_____(stage.____xxxxx_x___xxxxx_____);
            } else {
                stage.____xxxxx_x___xxxxx_____ = WelreLio._x_x__xx__x_x_x__xxxx_xx.__x_x____x__xx____x____._______x__x__x_xxxxxxx_.__xxxx__x_x_x_______x__x;
            }
            
            stage.__xx_xx__xxxxx__x___xxx = ShowcaseSettings.____x_xx_xx_______x_x__x.__xx_x_x_xx___x_x_xxx__x;
            stage.______x_xx_x_x_x_xxxx_xx = ShowcaseSettings.____x_xx_xx_______x_x__x.______x_xxxx_xxxxx__xx_;
            caption.TextColor = ShowcaseSettings.____x_xx_xx_______x_x__x._x_x_xx___xx_xx___xxx__;
            caption.OutlineColor = ShowcaseSettings.____x_xx_xx_______x_x__x.__x___x__x_x_xx_xxx_x_xx;
            caption.FontName = ShowcaseSettings._x_xx_xx_____x_x______xx;

            
            // At a stage width of 512 this gives 16 × 512 / 150 ≈ 54.6, and maxWidth below is 512
            // × 0.85 = 435.2.
            caption.FontSize = BaseFontSize * (stage.___x__xx__x_xx_x_x__xxx / 150.0f);
            var size = stage.__x_x_xx_x_xx__x__x__x_x.__x____xxxxx_x___x_x_xxx(caption.Text, caption.FontName, caption.FontSize);
            var maxWidth = stage.___x__xx__x_xx_x_x__xxx * 0.85f;
            if (size.___x_x_xxxxx__x_x_______ > maxWidth) {
                // The text is broken at most once here; a second overflow is handled only by
                // shrinking the font.
                caption.Text = BreakLine(caption.Text);
                var width = size.___x_x_xxxxx__x_x_______;
                bool flag = true;
                // Only when the break inserted this marker is the width measured per line.
                // Otherwise the width of the whole text is kept and the font is scaled by it.
                if (caption.Text.Contains(Decode("o", "\u0012ª÷)\u0087"))) {
                    var strings = caption.Text.Split(new[] { '\n' });
                    width = 0;
                    foreach (var str in strings) {
                        size = stage.__x_x_xx_x_xx__x__x__x_x.__x____xxxxx_x___x_x_xxx(str, caption.FontName, caption.FontSize);
                        width = Math.Max(width, size.___x_x_xxxxx__x_x_______);
                    }
                    
                    if (width <= maxWidth) {
                        flag = false;
                    }
                }

                if (flag) {
                    // For example, a widest line of 600 against a maxWidth of 435.2 scales the
                    // font by about 0.725.
                    var wScale = maxWidth / width;
                    caption.FontSize *= wScale;
                }
            }
            
            dirty = true;
            // Notifies any subscriber after setup finishes, once dirty is set.
            _x__x__x_____xx_x_xx_xxx?.Invoke();
        }
        
        /// <summary>
        /// Picks the space nearest the middle, or a hyphen when no space follows, and splits the
        /// text there once. The text is returned unchanged when there is no candidate or the split
        /// would leave fewer than three characters before it or three after it.
        /// </summary>
        private string BreakLine(string text) {
            var index = text.IndexOf(' ');
            
            if (index == -1)
            {
                index = text.IndexOf('-');
            }
            
            if (index == -1)
            {
                return text;
            }
            
            var median = text.Length / 2f;

            var diff = Math.Abs(median - index);

            var splitIndex = index;
            var pastIndex = index;

            // Walks every later candidate and keeps the one closest to the median. A strict
            // comparison means ties keep the earlier one. For "Hello big world" (median 7.5) the
            // spaces at 5 and 9 give distances 2.5 and 1.5, so 9 wins.
            while (true) 
            {
                index = text.IndexOf(' ', pastIndex + 1);

                if (index == -1)
                {
                    index = text.IndexOf('-', pastIndex + 1);
                }

                if (index == -1)
                {
                    break;
                }

                if (diff > Math.Abs(median - index))
                {                
                    diff = Math.Abs(median - index);
                    splitIndex = index;
                }
                
                pastIndex = index;
            }

            // Moves the split one position forward when the chosen character matches this decoded
            // value.
            if (text.Substring(splitIndex, 1) == Decode("\u0019", "\u0019º+5\u009Dñ+\u000C")) {
                splitIndex++;
            }
            
            if (splitIndex < 3 || splitIndex > text.Length - 4) {
                return text;
            }

            var beg = text.Substring(0, splitIndex).Trim();
            // The character at splitIndex is dropped, and both halves are trimmed before the
            // decoded separator joins them.
            var end = text.Substring(splitIndex + 1).Trim();

            return beg + Decode("J", "ü\u0091Ap\u0082rQCÁ¨ú") + end;
        }

        public void _x_xx_xxx__x___x_xxx_x_x()      {
            if (dirty) {
                Redraw();
            }
        }

        private void Redraw() {
            // When setString is set, this call only sets a stage value and returns with dirty
            // still true, so the next tick performs the draw.
            if (setString) {
                stage._x__x_______xx___x_x___x = 12;
                setString = false;
                return;
            }
            Draw(1f);
            dirty = false;
        }

        /// <summary>
        /// The stage call runs first on every draw. When an attachment was found the method stops
        /// there and draws no caption.
        /// </summary>
        private void Draw(float lineHeight) {
            stage.__x_____xx_xxx_____xx__x();

            if (attachmentFound) {
                dirty = false;
                return;
            }

            var lines = caption.Text.Split(new char[] { '\n' });

            float totalHeight = 0;
            foreach (var str in lines) {
                var extent = stage.__x_x_xx_x_xx__x__x__x_x.__x____xxxxx_x___x_x_xxx(str, caption.FontName, caption.FontSize);
                totalHeight += extent._xxxx__xxx___xx__x__xxxx;
            }

            // Starts the block so that the summed line heights are centred vertically on the
            // stage.
            var yPos = stage.__x_x_____x__xxxxx_x_x / 2f - totalHeight / 2f;

            foreach (var str in lines) {
                var extent = stage.__x_x_xx_x_xx__x__x__x_x.__x____xxxxx_x___x_x_xxx(str, caption.FontName, caption.FontSize);
                
                var xPos = stage.___x__xx__x_xx_x_x__xxx / 2f - extent.___x_x_xxxxx__x_x_______ / 2f;

                stage.___x___x_x_x__xx__xxxx_ = caption.OutlineColor;
                // Draws the line at every offset from -2 to 2 except the centre and the four
                // corners, which is 25 − 1 − 4 = 20 copies in the outline colour. The text colour
                // is then drawn on top at the exact position.
                for (var x = -2; x < 3; x++) {
                    for (var y = -2; y < 3; y++) {
                        if (x != 0 || y != 0) {
                            if (Math.Abs(x) == 2 && Math.Abs(y) == 2) {
                                continue;
                            }

                            stage.__xx_x__x__x_xxxxx_x_x__(new CoreFx.System.Drawing.__xx____x_____xxx____xx(xPos + x, yPos + y), caption.FontName, caption.FontSize, str, 0f)._xx_x_xxx___xxx_x_x_xx(1);
                        }
                    }
                }

                stage.___x___x_x_x__xx__xxxx_ = caption.TextColor;
                stage.__xx_x__x__x_xxxxx_x_x__(new CoreFx.System.Drawing.__xx____x_____xxx____xx(xPos, yPos), caption.FontName, caption.FontSize, str, 0f)._xx_x_xxx___xxx_x_x_xx(1);

                // Each line's own measured height moves the next line down, matching the total
                // used for centring.
                yPos += extent._xxxx__xxx___xx__x__xxxx;
            }

            dirty = false;
        }

        /// <summary>
        /// Same derivation as the render class's Decode: the key needs four characters and the same
        /// mask sequence applies.
        /// </summary>
        private static string Decode(string value, string key) {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
