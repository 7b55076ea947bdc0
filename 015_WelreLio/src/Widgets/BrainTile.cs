/*
 * Builds a 256-unit square tile for one brain record: a face canvas with a name label, a thumbnail
 * and a menu button, three 14-unit icons along the bottom right, and a color dot at the bottom
 * left. The constructor starts the thumbnail load without awaiting it, lays out the children, then
 * calls RefreshIcons. RefreshIcons sets the status and access icons from the record and ends by
 * pulling sync info into SetSyncInfo for the dot. SetBrain swaps the record and repeats that
 * refresh. Presses either store the brain in the static ContextBrain and call a static handler, or
 * invoke OnOpen.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using WelreLio._x__xx_____x____xx_xx_x_;
using WelreLio._x_x_xxx__x____x_xx_xx;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Widgets
{
	public class BrainTile : Canvas
	{
		public Guid BrainId => brain._x___xxx_xx_xxx_x____xx;

        public Guid OwnerId => brain.___x__x__x_x_x______x_;

        /// <summary>
        /// Shared by every tile: holds the brain of the last tile whose press took the menu path in
        /// OnButtonPressed, until another tile overwrites it.
        /// </summary>
        public static __xxxxxxx_x_x_x__x__xx_ ContextBrain { get; set; }

        private __xxxxxxx_x_x_x__x__xx_ brain;
        private _x_x_____xxx_x___x_x_._xxxx_x____xx_xx___xx___ syncInfo;
        private readonly ImageView thumbnailView = new();
        private readonly bool alternateStyle;
        /// <summary>
        /// Invoked with the brain on a single left press that misses all three icons.
        /// </summary>
        public readonly Action<__xxxxxxx_x_x_x__x__xx_> OnOpen;
        private ColorDot colorDot;
        /// <summary>
        /// The three icon bounds are in tile coordinates, set once in the constructor and read by
        /// OnButtonPressed for hit testing.
        /// </summary>
        private Rectangle statusIconBounds;
        private Rectangle accessIconBounds;
        private Rectangle menuIconBounds;
        /// <summary>
        /// Each character is XORed with (sum of the first four key characters + 7 * index) % 255,
        /// so the mask stays within 0..254 and shifts by 7 per position; at index 2 it is (cs + 14)
        /// % 255.
        /// </summary>
        private static string Unscramble(string text, string key) {
            char cs = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = text.ToCharArray();
            for (int j = 0; j < array.Length; j++) {
                array[j] = (char)(array[j] ^ (cs + j * 7) % 255);
            }
            return new string(array);
        }
        private ImageView statusImage;

        private ImageView accessImage;

        public BrainTile(__xxxxxxx_x_x_x__x__xx_ brain, bool alternateStyle) {
            this.brain = brain;
            this.alternateStyle = alternateStyle;
            // Not awaited: the constructor goes on, and the image arrives later through
            // Application.Invoke.
            LoadThumbnailAsync();
            TileFace face = new TileFace(thumbnailView, brain.__x_xxx_x__xxxx__x_____x, alternateStyle);
            // When this flag is false the face is drawn at a quarter opacity, and OnButtonPressed
            // ignores all presses.
            if (!brain.___xxxxxx_xxxxx_x_x_xx__) {
                face.Opacity = 0.25;
            }
            AddChild(face, 0, 0);
            thumbnailView.WidthRequest = thumbnailView.HeightRequest = 256;
            thumbnailView.VerticalPlacement = WidgetPlacement.Center;
            statusImage = new ImageView();
            accessImage = new ImageView();
            colorDot = new ColorDot();
            RefreshIcons();
            ImageView imageView = new ImageView(______xxx_x__xxxxxxx_x_x.__xxx__xxxxxxx_xx_x_xx__(Unscramble("¿\u009A\u009CCzn\u007Fs\noWJ+3!%r*\u0007\u0010\u001F\u001Aõ£ÖéÃÀÞäÊ¤¸¦©Ï©\u008C\u0082\u0094jb=jOO", "\u008E¬õº\u00932M*ó"), false));
            // Icon row: with num = 24 spacing the access icon starts at 256 - 72 = 184, status at
            // 208 and the menu icon at 232, all at top 232 and 14 wide, so the row ends at 246 on
            // both axes.
            Rectangle rectangle = default(Rectangle);
            double num = 24;
            rectangle.Left = 256.0 - num * 3.0;
            rectangle.Top = 232.0;
            rectangle.Height = 14.0;
            rectangle.Width = 14.0;
            AddChild(accessImage, rectangle);
            // Rectangle is a struct, so each bounds field keeps its own copy and the later Left
            // changes do not move icons already placed.
            accessIconBounds = rectangle;
            rectangle.Left += num;
            AddChild(statusImage, rectangle);
            statusIconBounds = rectangle;
            rectangle.Left += num;
            AddChild(imageView, rectangle);
            menuIconBounds = rectangle;
            // The color dot gets a 25 by 25 box at (10, 221), leaving its bottom 10 units above
            // the tile edge.
            rectangle.Left = 10.0;
            rectangle.Top = 221.0;
            rectangle.Width = 25.0;
            rectangle.Height = 25.0;
            AddChild(colorDot, rectangle);
            // On Mac, presses on the face's menu button are also routed to OnButtonPressed, in
            // addition to presses on the tile itself.
            if (WelreLio._xxxxx_xxxx__x_xx____x.____xx__xxxx_xx__x____xx.IsMac) {
                face.MenuButton.ButtonPressed += this.OnButtonPressed;
            }
            ButtonPressed += this.OnButtonPressed;
            WidthRequest = 256.0;
            Margin = 20.0;
        }
        /// <summary>
        /// Only the icons and color dot follow the new record; the thumbnail, face name and opacity
        /// keep the values from the constructor.
        /// </summary>
        public void SetBrain(__xxxxxxx_x_x_x__x__xx_ newBrain) {
            brain = newBrain;
            RefreshIcons();
        }

        /// <summary>
        /// If the status value matches none of the three cases, statusImage keeps whatever image
        /// and tooltip it had before.
        /// </summary>
        private void RefreshIcons() {
            if (brain.__xx_x__x_xxx__xxxx__x_x == _x__xx_xx___xxx___x_xxx._xx_x__xxx___xxx__x_xx__x) {
                statusImage.Image = Image.FromResource(Unscramble("úÝÙ\u0081¸°±±È©\u0091\u0088h~~h1o@U\\':~\u0015,\u0004\u0005\u001D)õéûãî\u008Aù×Ô¯³«û¬\u008D\u008D", ""));
                statusImage.TooltipText = _xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(Unscramble("èÉÀÉ\u00A0¯ªø\u009F\u0096\u008A\u009B\u0097R|nbhW\u0005`\\-(:0", "\u0010:; 6év"), 0, false);
            } else if (brain.__xx_x__x_xxx__xxxx__x_x == _x__xx_xx___xxx___x_xxx._x___xx_x_x__x_x_x_x__x) {
                statusImage.Image = Image.FromResource(Unscramble("§\u0092gKbvwK\u0002w_2#;9-J\"\u001F\u0018çâý»ÞÑËØÖì²¬\u00A0®\u0091Ç£\u008E\u0090ehp5RGW", "\u0082ø-K®¯\u0017{Ä"));
                statusImage.TooltipText = _xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(Unscramble("v':#69\0B1\u0008àááÅéÅßÇÊî\u0094·»¿\u0086\u008E", "\\\u0004F\u0094vÛXáÚ\u0018!·V¢"), 0, false);
            } else if (brain.__xx_x__x_xxx__xxxx__x_x == _x__xx_xx___xxx___x_xxx._xxx__xxx___xxx__x_xxx_xx___) {
                statusImage.Image = Image.FromResource(Unscramble("", ":\u0018äÔ¥ñ~\u000B¢"));
                statusImage.TooltipText = _xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(Unscramble("0áøáøÇÂ\u0080÷Î¢£¿\u008B«\u0087\u0099\u0081\u0088-F~{~J", "_ê9ùúµ\u0084f"), 0, false);
            }
            if (brain._x_______xx___x_x_x__ == _xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.__x__xxxxx_xx_xxxx__x_xx.italic || brain._x_______xx___x_x_x__ == _xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.__x__xxxxx_xx_xxxx__x_xx.left) {
                accessImage.Image = Image.FromResource(Unscramble("", "vÄ\u00ADtÆR\r\n"));
                accessImage.TooltipText = _xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(Unscramble("", "SVSëwô2¿"), 0, false);
            } else if (brain._x_______xx___x_x_x__ == _xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.__x__xxxxx_xx_xxxx__x_xx.mastered) {
                accessImage.Image = Image.FromResource(Unscramble("¸\u009B\u009F@{q~p\u000BhVI*< &s-\u0006\u0013\u001Eåô\u00A0×îÂÃßëË§¹¡¨Ì¹\u0085\u0095\u0092on:kLN", "¶·{\u00032\u000C"));
                accessImage.TooltipText = _xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(Unscramble("", "\u0013w/væõÙ\u00AD"), 0, false);
            } else if (brain._x_______xx___x_x_x__ == _xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.__x__xxxxx_xx_xxxx__x_xx.itsFormat) {
                accessImage.Visible = false;
                accessImage.TooltipText = _xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(Unscramble("\u0082³®\u0097\u008A\u0095\u009C/J}wtJ}[J)%'95\u0017\u0013_(\rïûõïÇ", ""), 0, false);
            }
            // Sync info is looked up statically from the brain's two ids, so the color dot is
            // refreshed whenever the icons are.
            SetSyncInfo(__x_xx___x__xxx____xx_._xxxxxx_xx_xx_x_x_xx__x_._____x_xxxxx___x___x_xxx(brain._x___xxx_xx_xxx_x____xx, brain.___x__x__x_x_x______x_));
        }

        public void SetSyncInfo(_x_x_____xxx_x___x_x_._xxxx_x____xx_xx___xx___ info) {
            syncInfo = info;
            // The dot is shown only when info is non-null, its nullable member has a value, and
            // that value's member is nonzero; any other case hides it.
            if (info != null && info.______xxx_xx__xxx_x.HasValue && info.______xxx_xx__xxx_x.Value.__x___xx__xxxx______xx_x != 0) {
                colorDot.FillColor = ______xxx_x__xxxxxxx_x_x.____xxx_xxxx_xx____x__(info.______xxx_xx__xxx_x.Value);
                colorDot.Visible = true;
            } else {
                colorDot.Visible = false;
            }
        }

        /// <summary>
        /// A null result leaves the thumbnail view empty; otherwise the assignment is queued onto
        /// the UI thread with the image scaled to 256.
        /// </summary>
        private async Task LoadThumbnailAsync() {
            Image image = await LoadThumbnailAsync(brain);
            if (image != null) {
                Application.Invoke(delegate {
                    thumbnailView.Image = image.WithSize(256.0);
                }, queued: true);
            }
        }

        /// <summary>
        /// Returns null for a null record or a missing file. When the record's flag is false the
        /// stored path field is used; otherwise the path comes from an awaited static lookup.
        /// </summary>
        public static async Task<Image> LoadThumbnailAsync(__xxxxxxx_x_x_x__x__xx_ brainInfo) {
            if (brainInfo == null) {
                return null;
            }
            string path = ((!brainInfo.___xxxxxx_xxxxx_x_x_xx__) ? brainInfo._x_x_xxxx____x_x_xx____x : (await __x_xx___x__xxx____xx_._x_x__xx___x__x_xx_xx__x._x__x__x____xx_x____x_(brainInfo)));
            Image result = null;
            if (File.Exists(path)) {
                try {
                    result = __x_xx___x__xxx____xx_._xx__x_xx_x____xx_____._xxx_x_x__xx___x_xx____(path, -1, -1);
                } catch (Exception ex) {
                    Log.___x__xx___xxxxxxx_x____(___x__xxx_____x__xxxxx__._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(Unscramble("ÝçÅÈÄÏ«¦¾÷²\u008A\u008D\u0097\u0093ln0cvPAQT !#vpD\r\u001B\u0015å§ùüðÏ\u008AÓÝ\u009F¢¨¸¾\u0096\u008C\u0094×\u0098tby;", "P×\u0099Ö5\u0013çt") + path + Unscramble("\u0008'qC!, #7\n\u0002IZ", "X¹ÌG") + $"{ex}"), 180);
                    File.Delete(path);
                }
            }
            return result;
        }

        /// <summary>
        /// The press is always marked handled, even when it is then ignored. Example: a left single
        /// press at (240, 240) falls inside menuIconBounds (232..246) and takes the menu path; one
        /// at (190, 240) is inside accessIconBounds and does nothing; double presses and other
        /// buttons that fail the first check are ignored.
        /// </summary>
        private void OnButtonPressed(object sender, ButtonEventArgs args) {
            args.Handled = true;
            if (!brain.___xxxxxx_xxxxx_x_x_xx__) {
                return;
            }
            // When this static check on the press succeeds, the press takes the menu path
            // regardless of button or position.
            if (_x__x____x__x__xx____x__.___xxxx__x__x_xx_xx__x_(args)) {
                ContextBrain = brain;
                _xx_xxxx_xxxxx_xx__xxx_._xx__x____x____x_x_xx_xx();
            } else if (args.Button == PointerButton.Left && args.MultiplePress == 1 && !statusIconBounds.Contains(args.X, args.Y) && !accessIconBounds.Contains(args.X, args.Y)) {
                if (menuIconBounds.Contains(args.X, args.Y)) {
                    ContextBrain = brain;
                    _xx_xxxx_xxxxx_xx__xxx_._xx__x____x____x_x_xx_xx();
                } else {
                    OnOpen(brain);
                }
            }
        }
        private static readonly ___x__xxx_____x__xxxxx__.ILogger Log = ___x__xxx_____x__xxxxx__._xxxx__x____x____xxx_x_.GetLogger(Unscramble("ÜçóßÖÊÛ×î\u0083«¦·\u0097\u0085\u0081ÖBuo|roCBLv2(9", ""));
        /// <summary>
        /// Stacks the name label, the thumbnail and the menu button in that order, each passed with
        /// the full 256 square to the same static helper.
        /// </summary>
        private class TileFace : Canvas
        {
            private Label nameLabel;
            public _xx_x__x____xx_x_x__xxx MenuButton;
            public TileFace(ImageView image, string name, bool alternateStyle) {
                WidthRequest = (HeightRequest = 256.0);
                Rectangle rect = new Rectangle(0.0, 0.0, 256.0, 256.0);
                nameLabel = new ___x_____xx_x_x_x_xx_x__(name + Unscramble("ÔÍ", "") + _xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(Unscramble("º\u009Bu~u|G\u0007|X_!%==5\0\u001A\u001B\u001Fêêûõ", ""), 0, false), Unscramble("\u009E", "\u008A\u0085-zK"))
                {
                    Wrap = WrapMode.WordAndCharacter,
                    TextAlignment = Alignment.Center,
                    VerticalPlacement = WidgetPlacement.Center
                };
                AddChild(nameLabel);
                _xxxxxxxxxxx_xx_x___xx_x._x_x_x_x__xxxxx_xxxx__x(this, nameLabel, rect);
                AddChild(image);
                _xxxxxxxxxxx_xx_x___xx_x._x_x_x_x__xxxxx_xxxx__x(this, image, rect);
                MenuButton = new _xx_x__x____xx_x_x__xxx(25.6, ___xxxxxxxxxxxx____x____.____xxx___x____xx___xxxx, ___xxxxxxxxxxxx____x____._x__xx__x_xx__xx___xx_x, ___xxxxxxxxxxxx____x____._x__x___xxxxx_xx_xx___, alternateStyle);
                AddChild(MenuButton);
                _xxxxxxxxxxx_xx_x___xx_x._x_x_x_x__xxxxx_xxxx__x(this, MenuButton, rect);
            }
            /// <summary>
            /// Same character transform as BrainTile.Unscramble.
            /// </summary>
            private static string Unscramble(string text, string key) {
                char cs = (char)(key[0] + key[1] + key[2] + key[3]);
                char[] array = text.ToCharArray();
                for (int j = 0; j < array.Length; j++) {
                    array[j] = (char)(array[j] ^ (cs + j * 7) % 255);
                }
                return new string(array);
            }
        }
        private class ColorDot : Canvas
        {
            private Color fillColor;

            /// <summary>
            /// Setting the color queues a redraw, so changes from SetSyncInfo appear without
            /// further calls.
            /// </summary>
            public Color FillColor {
                get {
                    return fillColor;
                }
                set {
                    fillColor = value;
                    QueueDraw();
                }
            }

            protected override void OnDraw(Context ctx, Rectangle dirtyRect) {
                // Insetting by 4 on each side turns the 25 by 25 box into 17 by 17, giving a
                // circle of radius 8.5; FillPreserve keeps the path so Stroke can outline the same
                // circle.
                Rectangle rectangle = base.Bounds.Inflate(-4.0, -4.0);
                ctx.Arc(rectangle.Center.X, rectangle.Center.Y, rectangle.Width / 2.0, 0.0, 360.0);
                ctx.SetColor(FillColor);
                ctx.FillPreserve();
                ctx.SetColor(___xxxxxxxxxxxx____x____._x_x_xxxxxx____x___x___x);
                ctx.SetLineWidth(1.0);
                ctx.Stroke();
            }
        }

        /// <summary>
        /// Matches the 256 literals used for the tile and face sizes; TileMargin matches the Margin
        /// set in the constructor.
        /// </summary>
        public const int TileSize = 256;

        public const int TileMargin = 20;
    }
}
