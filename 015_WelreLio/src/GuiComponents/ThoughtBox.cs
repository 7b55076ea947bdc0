/*
 * Shows a thought as a 256-wide card made of several parts: the thought's image over a name label,
 * a round action button, a coloured dot for its type, and three small icons along the bottom edge.
 * The image is fetched asynchronously from the icon cache, or from a fallback path for unavailable
 * thoughts, then set on the UI thread. One press handler serves both the card and the action
 * button. It sends context clicks and clicks on the last small icon to the thought popup menu, and
 * sends other single left clicks outside the status icons to ThoughtClicked. ChangeThought
 * refreshes the icons and the type dot while leaving the image and label as built.
 */
#nullable enable
using Xwt;
using Xwt.Drawing;
using WelreLio.WelreLioData;
using WelreLio.WelreLioData.Types;
using System;
using System.IO;
using System.Threading.Tasks;
using WelreLio.XwtTools;
using WelreLio.CoreSystem;
using WelreLio.Sys.Logging;

namespace WelreLio.GuiComponents;

public class ThoughtBox : Canvas {
    public const int kPictureSize = 256;
    public const int kPictureMargin = 20;
    private Thought _thought; 
    private ThoughtTypeInfo? _typeInfo; 
    private bool _canEdit;
    /// <summary>
    /// Receives the thought on a single left click outside the three small icons.
    /// </summary>
    public Action<Thought> ThoughtClicked;
    /// <summary>
    /// The three icon frames are kept in card coordinates so the press handler can hit-test against
    /// them.
    /// </summary>
    private Rectangle _uploadStatusFrame;
    private Rectangle _relevantDataFrame;
    private Rectangle _moreActionsFrame;
    private ColorDot _typeColorDot;
    private ImageView uploadToWebButton;
    private ImageView relevantDataButton;
    /// <summary>
    /// Static, so shared by every box; each press that opens the popup menu overwrites it with that
    /// box's thought.
    /// </summary>
    public static Thought? ThoughtToDrawGlobal { get; set; }
    public Guid ThoughtGuid {
        get { return _thought.id; } 
    }
    public Guid BrainGuid {
        get { return _thought.brainId; }
    }
    private ImageView _imageView = new ImageView();
    public ThoughtBox(Thought thought, bool canEdit) {
        _thought = thought;
        _canEdit = canEdit;
        // Starts the image load without waiting; the picture appears later, once loading finishes.
        UpdateImageView();
        var infoArea = new InfoArea(_imageView, thought.name, canEdit);
        // An unavailable thought is shown at a quarter opacity, and the press handler ignores all
        // of its clicks.
        if (!thought.isAvailable) {
            infoArea.Opacity = 0.25;
        }
        base.AddChild(infoArea, 0, 0);
        _imageView.WidthRequest = _imageView.HeightRequest = 256;
        _imageView.VerticalPlacement = WidgetPlacement.Center;
        uploadToWebButton = new ImageView();
        relevantDataButton = new ImageView();
        _typeColorDot = new ColorDot();
        UpdateIconStatus();
        var moreActionsView = new ImageView(XwtHelpers.ImageFromResource(Deobfuscate(" \u0013çËâö÷Ë\u0082÷ß²£»¹\u00ADÊ¢\u009F\u0098fm|8_VJ[W\u00133/!)\u0010D0\u001B\u000BïâúµÒÇ×", "\u0090¯´\u007Fàö"), false));
        var frame = new Rectangle();
        var buttonStep = 24.0;
        // Three 14×14 icons 24 apart, with lefts at 256 − 72 = 184, 208 and 232 and top 232; the
        // last ends at 246, 10 short of the card edge.
        frame.Left = 256 - buttonStep * 3;
        frame.Top = 232;
        frame.Height = 14;
        frame.Width = 14;
        base.AddChild(relevantDataButton, frame);
        _relevantDataFrame = frame;
        frame.Left += buttonStep;
        base.AddChild(uploadToWebButton, frame);
        _uploadStatusFrame = frame;
        frame.Left += buttonStep;
        base.AddChild(moreActionsView, frame);
        _moreActionsFrame = frame;
        // The type dot reuses the frame variable as a 25×25 square at (10, 221), near the bottom
        // left.
        frame.Left = 10;
        frame.Top = 221;
        frame.Width = 25;
        frame.Height = 25;
        base.AddChild(_typeColorDot, frame);
        // The action button is wired to the press handler only when a session is loaded; the card
        // itself is always wired.
        if (AppSession.SessionLoaded) {
            infoArea.InfoActionButton.ButtonPressed += InfoLocalButtonPressed;
        }
        base.ButtonPressed += InfoLocalButtonPressed;
        this.WidthRequest = 256;
        // Matches kPictureMargin.
        this.Margin = 20;
    }

    public void ChangeThought(Thought thought) {
        _thought = thought;
        UpdateIconStatus();
    }
    /// <summary>
    /// Chooses the upload icon and its tooltip from the sync status; a status that matches none of
    /// the branches leaves the previous icon and tooltip in place.
    /// </summary>
    private void UpdateIconStatus() {
        if (_thought.pictureIconVisibility == PictureIconSyncStatus.ToUpload) {
            this.uploadToWebButton.Image = Image.FromResource(Deobfuscate("", ""));
            this.uploadToWebButton.TooltipText = ThoughtPrimitives.TypeAndTruncateString(Deobfuscate("¶fybyxC\u0003vI# >\u0004*\u0004\u0018\u0006\t¯ÚêûòÐÎ", "\u0083É¯þéÆ\u0085Ò@Ê¨\u001Eå"), 0, false);
        } else if (_thought.pictureIconVisibility == PictureIconSyncStatus.Uploaded) {
            this.uploadToWebButton.Image = Image.FromResource(Deobfuscate("", "Ìýë\u0095\u008F?ýN"));
            this.uploadToWebButton.TooltipText = ThoughtPrimitives.TypeAndTruncateString(Deobfuscate("}RM6-4?O*\u001D\u0017\u0014êØæøÔÒÝ\u009Bïº¤²½»", "´²Å\u0003Í\u008AÄ"), 0, false);
        } else if (_thought.pictureIconVisibility == PictureIconSyncStatus.Unavailable) {
            this.uploadToWebButton.Image = Image.FromResource(Deobfuscate("\r\u0008\u0002,\u0007\u001Dêä¿ÜúÕÆÀÔ²ç\u0099º¿\u0082\u0089\u0080Ô@{q~pvXRN4;a\u001A2\u0007\n\u001EWðéé", ""));
            this.uploadToWebButton.TooltipText = ThoughtPrimitives.TypeAndTruncateString(Deobfuscate("\u000C-<%<\u0003\u000E\\;òæçûÏ×ËÅÍÌè\u0081»¸\u0083\u0085", "R×\u0094\u0082|#É"), 0, false);
        }
        if (_thought.relevantDataMode == WelreLioExeConstants.ThoughtRelevantDataMode.Image ||
            _thought.relevantDataMode == WelreLioExeConstants.ThoughtRelevantDataMode.Video) {
            relevantDataButton.Image = Image.FromResource(Deobfuscate("½\u0098\u0092¼tl}u\u000CmUDU1##t(\u0005\u000E\u0011\u0018÷¥ÐëÁÎÀæÈ¢¾¤«ñ³\u0083\u0098\u0092p~t|1VCS", ""));
            relevantDataButton.TooltipText = ThoughtPrimitives.TypeAndTruncateString(Deobfuscate("p++Of7/NZOAxOVHKlUTOfg==", "enGrGMupiyk="), 0, false);
        } else if (_thought.relevantDataMode ==  WelreLioExeConstants.ThoughtRelevantDataMode.Audio) {
            relevantDataButton.Image = Image.FromResource(Deobfuscate("ÊÍÉñÈ\u00A0¡¡ø\u0099\u0081\u0098\u0099\u008Dnx!_pELWJn\u0005<45\r9\u0005\u0019\u000BóþºË×ËÜÞÝë¼½½", ""));
            relevantDataButton.TooltipText = ThoughtPrimitives.TypeAndTruncateString(Deobfuscate("egDJ8qrbkiTJ5CDJaYX5Nvv/vub4sGpPUZb+0e06GHc=", "êæÁ\u0097üýX=¡"), 0, false);
        }else if (_thought.relevantDataMode == WelreLioExeConstants.ThoughtRelevantDataMode.None) {
            // With no relevant data, the button is hidden but still gets a tooltip.
            relevantDataButton.Visible = false;
            relevantDataButton.TooltipText = ThoughtPrimitives.TypeAndTruncateString(Deobfuscate("\u00030/\u0010\u000B\u0016\u001DQÄÿõòÌÿÙÄ×§¥¿³\u0095\u0091Á¦\u008FlzrnD", "RûY¦V}¹v±\u0002¶"), 0, false);
        }
        // Type info is looked up by the thought's id and brain id on every refresh, so the dot
        // follows the current type colour.
        UpdateTypeStatus(XwtApp.ThoughtTypes.GetTypeInfo(_thought.id, _thought.brainId));
    }

    public void UpdateTypeStatus(ThoughtTypeInfo? typeInfo) {
        _typeInfo = typeInfo;
        // The dot is shown only when a colour exists and its ARGB value is non-zero; a zero value
        // counts as no colour.
        if (typeInfo != null && typeInfo.color.HasValue && typeInfo.color.Value.argb != 0) {
            _typeColorDot.FillColor = XwtHelpers.ToXwtColor(typeInfo.color.Value);
            _typeColorDot.Visible = true;
            return;
        }
        _typeColorDot.Visible = false;
    }

    private static string Deobfuscate(string text, string key) {
        // Sums the first four key characters into one char seed, wrapping at 65536.
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = text.ToCharArray();
        for (int i = 0; i < chars.Length; i++) {
            // Since % binds tighter than ^, each character is XORed with (seed + 7i) % 255; e.g.
            // seed 100 gives mask 114 at index 2. Applying the same key twice returns the input.
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
        }
        return new string(chars);
    }

    private async Task UpdateImageView() {
        var image = await GetImageView(_thought);
        if (image != null) {
            // The image is resized to 256 and assigned through Application.Invoke, which moves the
            // assignment onto the UI thread. A null result leaves the view empty.
            Application.Invoke(() => _imageView.Image = image.WithSize(256), true);
        }
    }

    /// <summary>
    /// Returns null for a null thought, a path with no file, or a file that fails to load.
    /// </summary>
    public static async Task<Image?> GetImageView(Thought thought) {
        if (thought == null) {
            return null;
        }
        string imagePath;
        if (!thought.isAvailable) {
            imagePath = thought.fallbackIconPath;
        } else {
            imagePath = await XwtApp.IconCache.GetIconPath(thought);
        }
        Image? image = null;
        if (File.Exists(imagePath)) {
            try {
                // Passes −1 for both requested dimensions to the image loader.
                image = XwtApp.ImageLoader.LoadImage(imagePath, -1, -1);
            } catch (Exception ex) {
                _logger.Log(LogText.Format(Deobfuscate("Oi{zVY]T,i<8?\u0001\u0005\u001D\u001D¡üçãðÆÅÓÐ¬çãõº\u008A\u0086\u0094Øwnby<AO\u0011\\Z*( >\u0006I\u0016\u0005\u0011è¬", "") + imagePath + Deobfuscate("¿\u0092ÚÞÎÑË¶\u00A0¿¹äÅ", "ÝÞ\u0012Â\u009F¹ï") + ex), 180);
                // A file that failed to load is deleted after logging, so a later call finds
                // nothing at that path unless it is written again.
                File.Delete(imagePath);
            }
        }

        return image;
    }

    private void InfoLocalButtonPressed(object? sender, ButtonEventArgs args) {
        // Every press is marked handled, including ignored ones, so it does not reach parent
        // widgets.
        args.Handled = true;
        if (!_thought.isAvailable) {
            return;
        }

        if (GlobalMouse.IsContextClick(args)) {
            ThoughtToDrawGlobal = _thought;
            ThoughtMenus.ShowThoughtPopupMenu();
            return;
        }
        // Only single left presses count; a press at (215, 238) falls in the upload frame
        // (208–222, 232–246) and does nothing.
        if (args.Button == PointerButton.Left && args.MultiplePress == 1
            && !_uploadStatusFrame.Contains(args.X, args.Y) && !_relevantDataFrame.Contains(args.X, args.Y)) {
            if (_moreActionsFrame.Contains(args.X, args.Y)) {
                ThoughtToDrawGlobal = _thought;
                ThoughtMenus.ShowThoughtPopupMenu();
                return;
            }
            ThoughtClicked.Invoke(_thought);
        }
    }

    private static readonly ILogger _logger = LogManager.GetLogger(Deobfuscate("", "¦\u0098\u0092J"));

    private class InfoArea : Canvas {
        private Label InfoTextLabel;
        public RoundButton InfoActionButton;
        public InfoArea(ImageView imageView, string text, bool canEdit) {
            // The label and the image share the same 256-pixel square; the image is added after
            // the label.
            this.WidthRequest = this.HeightRequest = 256;
            var infoTextBound = new Rectangle(0, 0, kPictureSize, kPictureSize);
            InfoTextLabel = new Label(text + Deobfuscate("\u008F¤", "\u0008`z¢ï\u008D°zÝ")
                                      + ThoughtPrimitives.TypeAndTruncateString(Deobfuscate("3àÿàûÆÍ\u0081úÒ¥¯»·\u0087³\u0086\u0080\u0091fespL", "\u0013\u009B«$ø"), 0, false)
                                      + Deobfuscate("\u0080", "h\u009DE^\u008Dn5Ê=\t")) {
                Wrap = WrapMode.WordAndCharacter,
                TextAlignment = Alignment.Center,
                VerticalPlacement = WidgetPlacement.Center
            };
            AddChild(InfoTextLabel);
			Primitives.SetRectInParent(this, InfoTextLabel, infoTextBound);
			AddChild(imageView);
			Primitives.SetRectInParent(this, imageView, infoTextBound);
            // Centres the 25-pixel button vertically: (256 − 25) / 2 rounds down to 115.
            var frame = new Rectangle(10, (kPictureSize - 25) / 2, 25, 25);
            InfoActionButton = new RoundButton(25.6, ColorSystem.ButtonBackground,
                ColorSystem.ButtonHoverBackground,
                ColorSystem.ButtonPressedBackground, canEdit);
            AddChild(InfoActionButton);
            Primitives.SetRectInParent(this, InfoActionButton, frame);
        }

        private static string Deobfuscate(string text, string key) {
            // Applies the same XOR transform as the outer class's copy.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }

    private class ColorDot : Canvas {
        private Color _fillColor;
        public ColorDot() {
        }

        public Color FillColor {
            get { return _fillColor; }
            set {
                _fillColor = value;
                QueueDraw();
            }
        }

        protected override void OnDraw(Context ctx, Rectangle dirtyRect) {
            // Insets the bounds by 4 on each side, so a 25-pixel dot draws a circle 17 wide with
            // radius 8.5.
            Rectangle rect1 = Bounds.Inflate(-4, -4);
            ctx.Arc(rect1.Center.X, rect1.Center.Y, rect1.Width / 2, 0, 360);
            ctx.SetColor(FillColor);
            // FillPreserve keeps the circle path, so the stroke that follows outlines the same
            // circle.
            ctx.FillPreserve();
            ctx.SetColor(ColorSystem.ButtonForeground);
            ctx.SetLineWidth(1);
            ctx.Stroke();
        }
    }
}
