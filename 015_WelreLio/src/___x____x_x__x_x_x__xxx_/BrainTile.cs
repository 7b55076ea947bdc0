/*
 * Shows one brain as a 256-unit square tile. TileContent stacks a caption, the thumbnail and a
 * rounded TileBorder, and three 14-unit icons for sync state, status and a menu sit along the
 * bottom-right edge. The constructor builds the widgets, starts the thumbnail load and wires
 * OnButtonPressed, and LoadThumbnailAsync finishes later on the UI thread. A click either raises
 * BrainSelected or stores the brain in the shared static MenuBrain before calling the menu helper.
 * UpdateBrain swaps the brain but refreshes only the two state icons.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using WelreLio._xx_xx_x__xx______x____x;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_;

namespace WelreLio.___x____x_x__x_x_x__xxx_
{
    public class BrainTile : Xwt.Canvas
    {
        /// <summary>
        ///     Called when the tile is clicked to open its brain
        /// </summary>
        public Action<_________x__x__xx__x_x_x> BrainSelected;
        /// <summary>
        /// Side of the square tile; the thumbnail, content and icon positions are all computed from
        /// it.
        /// </summary>
        public const int TileSize = 256;
        public const int TileMargin = 20;
        /// <summary>
        ///     Welrelio whose context menu was opened last
        /// </summary>
        public static _________x__x__xx__x_x_x MenuBrain
        {
            // Shared by every tile: it is set just before the menu helper is called, so it holds
            // the brain whose menu was requested last.
            get;
            set;
        }
        /// <summary>
        ///     Welrelio shown by this tile
        /// </summary>
        private _________x__x__xx__x_x_x brain;
        /// <summary>
        ///     Whether the tile is highlighted
        /// </summary>
        private bool highlighted;
        /// <summary>
        /// Bounds of the status icon
        /// </summary>
        private Xwt.Rectangle statusIconBounds;
        /// <summary>
        /// Bounds of the sync icon
        /// </summary>
        private Xwt.Rectangle syncIconBounds;
        /// <summary>
        /// Bounds of the menu icon
        /// </summary>
        private Xwt.Rectangle menuIconBounds;
        /// <summary>
        /// Status icon
        /// </summary>
        private Xwt.ImageView statusIcon;
        /// <summary>
        /// Sync icon
        /// </summary>
        private Xwt.ImageView syncIcon;
        /// <summary>
        /// Thumbnail of welrelio
        /// </summary>
        private Xwt.ImageView thumbnailView = new Xwt.ImageView();
        /// <summary>
        /// The brain flag checked here for dimming is also what makes OnButtonPressed ignore
        /// presses and makes LoadThumbnailAsync use the stored path instead of awaiting the helper.
        /// </summary>
        public BrainTile (_________x__x__xx__x_x_x brain, bool highlighted)
        {
            this.brain = brain;
            this.highlighted = highlighted;
            // Not awaited, so the constructor returns at once and the image appears only when the
            // UI-thread callback inside LoadThumbnailAsync sets thumbnailView.Image.
            LoadThumbnailAsync();
            var content = new TileContent(thumbnailView, brain.__xx_xxx_xx_x__x___xxx_x, highlighted);
            // A brain without this flag is shown at a quarter of full opacity.
            if (!brain.__x_x_x_xx___x_x_xx_x_xx)
            {
                content.Opacity = 0.25;
            }
            AddChild(content);
            thumbnailView.WidthRequest = thumbnailView.HeightRequest = TileSize;
            thumbnailView.VerticalPlacement = Xwt.WidgetPlacement.Center;
            statusIcon = new Xwt.ImageView();
            syncIcon = new Xwt.ImageView();
            UpdateStatusIcons();
            var menuIcon = new Xwt.ImageView(_x_x_x__xxx__x___x_x_.____x_x__xxx____xxx_xx_x(Decode("Z}yaXPQQh\t1(\t\u001D\u001F\u0007PÌáòýÄÛ\u0081ôÏ¥¢¼\u008A\u0094\u0086\u009A\u0080\u008F*JqmIH@\u001BL--", "\u000B9Öò\u0011î?Üêh"), false));
            const double iconSpacing = 19;
            Xwt.Rectangle iconBounds = new Xwt.Rectangle ();
            // With a spacing of 19, the first icon starts at 256 - 57 = 199 and the row sits at
            // Top 256 - 19 = 237. Each icon is 14 square, which leaves 5 units between icons and
            // after the last one.
            iconBounds.Left = TileSize - (iconSpacing * 3);
            iconBounds.Top = TileSize - iconSpacing;
            iconBounds.Height = iconBounds.Width = 14;
            // The sync icon goes at Left 199, status at 218 and menu at 237. Each bounds field is
            // saved right after its AddChild so that OnButtonPressed hit-tests the same areas.
            AddChild(syncIcon, iconBounds);
            syncIconBounds = iconBounds;
            iconBounds.Left += iconSpacing;
            AddChild(statusIcon, iconBounds);
            statusIconBounds = iconBounds;
            iconBounds.Left += iconSpacing;
            AddChild(menuIcon, iconBounds);
            menuIconBounds = iconBounds;
            // The border receives the handler only when this static setting is on; the tile canvas
            // itself always receives it below.
            if (_____x_xxxx__xxxxx__x__x.___xxxx__xxx_xx_xxxxx_x)
            {
                content.Border.ButtonPressed += OnButtonPressed;
            }
            ButtonPressed += OnButtonPressed;
            WidthRequest = TileSize;
            Margin = TileMargin;
        }
        /// <summary>
        /// XORs each char with (seed + 7 * index) % 255, where seed is the sum of the key's first
        /// four chars wrapped to 16 bits, so the key must hold at least four chars. Because XOR
        /// undoes itself, the same call also encodes. For example, a seed of 400 masks index 0 with
        /// 145 and index 1 with 152.
        /// </summary>
        private static string Decode(string encoded, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
        /// <summary>
        /// Only the sync and status icons are refreshed. Caption, opacity and thumbnail keep
        /// showing the brain given to the constructor, while OnButtonPressed reads the new brain
        /// from the field.
        /// </summary>
        public void UpdateBrain (_________x__x__xx__x_x_x brain)
        {
            this.brain = brain;
            UpdateStatusIcons();
        }
        /// <summary>
        /// Maps the status value to one of three images and tooltips; any other value leaves the
        /// previous image and tooltip in place. The sync state then either shows the synced image
        /// and returns, hides the icon for local brains, or leaves it unchanged.
        /// </summary>
        private void UpdateStatusIcons()
        {
            if (brain._____x__x_x_x_x_x__xx == __x____x___x_xxxx_x__x.___xxx_xx__xxxx_x_x_xx)
            {
                statusIcon.Image = Xwt.Drawing.Image.FromResource(Decode("fifa", ""));
                statusIcon.TooltipText = _xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decode("¤\u0095\u0084\u008Dgjq5`[Q^P\u001682.\u0014\u001BA$\u0018éäæü", "o\u0085b\u0092"), 0, false);
            }
            else if (brain._____x__x_x_x_x_x__xx == __x____x___x_xxxx_x__x.____x__x__x_xxxx_x____)
            {
                statusIcon.Image = Xwt.Drawing.Image.FromResource(Decode("", "ä\u0098dô"));
                statusIcon.TooltipText = _xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decode("ãÐÏ°«¶½ñ¤\u009F\u0095\u0092mYeykS^\u001Ah;'32:", "\u008D§¯É2"), 0, false);
            }
            else if (brain._____x__x_x_x_x_x__xx == __x____x___x_xxxx_x__x.__x_x__x___xxxxxx__xxx_)
            {
                statusIcon.Image = Xwt.Drawing.Image.FromResource(Decode("þÙÝý´¬½µÌ\u00AD\u0095\u0084\u0095rbd5kDQP[6b\u0011(\0\u0001\u0001%\tåÿçê\u008EëÁÖÝ¯ä¡¶¸", "Éõè\u0002\u00A0`¢"));
                statusIcon.TooltipText = _xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decode("*\u000B\u0006\u000Fâíô¶ÝÔÌÝÕ\u0091½±£«\u0096Â¿\u0095ah|", "\u0095ÔÕÉÅöûÊ¸ô\u0093ïèØë"), 0, false);
            }
            if (brain.___xx_x_xxxx__x_x_xxx_x == _xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__x_xx___x___x__x.Synced)
            {
                syncIcon.Image = Xwt.Drawing.Image.FromResource(Decode("z]Y\u00018011H)\u0011\u0008éýÿç°ìÁÒÝ¤»á\u0094¯\u0085\u0082\u009Cªui{cn\n{G[,.-{,\r\r", "_\u0017äÒp\u0092\u000Có"));
                syncIcon.TooltipText = _xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decode("©\u008E\u0081\u008A`oj8_VJ[W\u0016.=<>\n\u0006\u0018\u000C\u0006¨ÝáùÎÀÓ", "è«1\u001F\u0097ã¿Ý&À`è©\u000F\u008F<x"), 0, false);
                return;
            }
            if (brain.___xx_x_xxxx__x_x_xxx_x == _xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__x_xx___x___x__x.Local)
            {
                syncIcon.Visible = false;
                syncIcon.TooltipText = _xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decode("ÊëæïÂÍÔ\u0096ý´¬½µ´\u0080\u0083\u009E\u009Coa}o[\u0007`EW3-'?", "ðð©ûÍ¬G"), 0, false);
            }
        }
        /// <summary>
        /// When the brain lacks the flag, the path is read straight from it; otherwise the path is
        /// awaited from a helper. The image work is posted through Xwt.Application.Invoke, so
        /// thumbnailView is only touched on the UI thread. A missing file, or one that fails to
        /// load, leaves the view without an image.
        /// </summary>
        private async Task LoadThumbnailAsync()
        {
            string thumbnailPath;
            if (!brain.__x_x_x_xx___x_x_xx_x_xx)
            {
                thumbnailPath = brain.____xxxx_xx_xx_xx_x_;
            }
            else
            {
                thumbnailPath = await _xxxxx_____x_xxxx___x._xx_xx___xx__xxx__xxx_x._x___x_____xx_xx____xxx_(brain);
            }
            Xwt.Application.Invoke(() =>
            {
                Xwt.Drawing.Image thumbnail = null;
                if (File.Exists(thumbnailPath))
                {
                    try
                    {
                        thumbnail = _xxxxx_____x_xxxx___x.Images._xxx_xx__xx__x_x__xx_x__(thumbnailPath, -1, -1);
                    }
                    catch (Exception ex)
                    {
                        // A file that fails to load is logged and then deleted. A later load
                        // therefore finds no file and skips loading instead of failing on it
                        // again.
                        Log.__x_xx____xx__xx____x_xx(global::WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(string.Concat(Decode("]gEHDO+&>w2\n\r\u0017\u0013ïï¯âõÑÆÐ×¡®¢õñÃ\u008C\u0098\u0094e'y|pO\nS]\u001F\"(8>\u0016\u000C\u0014W\u0018÷ãþº", "Áï¢¡ÂÉùØÄù"), thumbnailPath, Decode("M?0=>£\u00ADµ»óç\u0002\t\u0018ÇÆ¶åÂýûî½¼¹ÇÝ½·ü¾º±ÐÞªëµÂÔÐùÖºÄÈôö¥úö¯ÐÅÿû÷³ìç¿Ä÷û", "Õóâ©ÖéÊñ\u0087\u009Fóý"), ex), new object[0]), 154);File.Delete(thumbnailPath);
                    }
                }
                if (thumbnail != null)
                {
                    // Scaled to the 256-unit tile size.
                    thumbnailView.Image = thumbnail.WithSize(TileSize);
                }
            }, true);
        }
        /// <summary>
        /// Marks every press as handled first, even on a dimmed tile where nothing else happens. A
        /// press accepted by the helper check takes the menu path. Otherwise only a left single
        /// press counts: on the menu icon it does the same as the menu path, on the status or sync
        /// icon it does nothing, and anywhere else it raises BrainSelected. Double presses are
        /// ignored.
        /// </summary>
        private void OnButtonPressed(object sender, Xwt.ButtonEventArgs args)
        {
            args.Handled = true;
            if (!brain.__x_x_x_xx___x_x_xx_x_xx)
            {
                return;
            }
            if (_xx_xxxx_____x____xx_x__._____xx___x_x_xx_xxx_x_(args))
            {
                // Set before the menu helper runs so that code can read which tile's brain was
                // chosen.
                MenuBrain = brain;
                __xxx_x__xx_x_x__xx_xx__.____x_xx_xx__x_xxx_xxx_();
            }
            else
            {
                if (args.Button == Xwt.PointerButton.Left && args.MultiplePress == 1 && !statusIconBounds.Contains(args.X, args.Y) && !syncIconBounds.Contains(args.X, args.Y))
                {
                    if (menuIconBounds.Contains(args.X, args.Y))
                    {
                        MenuBrain = brain;
                        __xxx_x__xx_x_x__xx_xx__.____x_xx_xx__x_xxx_xxx_();
                    }
                    else
                    {
                        BrainSelected(brain);
                    }
                }
            }
        }
        /// <summary>
        /// One logger shared by all tiles, used when a thumbnail fails to load.
        /// </summary>
        private static readonly global::WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.ILogger Log = global::WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x._xx_x_x__xxx____x_x__.GetLogger(Decode("§\u0092gKbvwK\u0002w_2#;9-J)\0\u0018ééÂüï×ãÅÝÒ", "ú¢Æ´Ë"));
        /// <summary>
        /// Stacks three children on the same 0,0,256,256 rectangle in the order they are added: the
        /// caption label, the thumbnail above it, and the border on top.
        /// </summary>
        private class TileContent : Xwt.Canvas
        {
            private Xwt.Label captionLabel;
            public TileBorder Border;
            public TileContent(Xwt.ImageView thumbnailView, string brainName, bool highlighted)
            {
                WidthRequest = HeightRequest = TileSize;
                Xwt.Rectangle bounds = new Xwt.Rectangle(0, 0, TileSize, TileSize);
                // The caption is the brain name joined with two decoded strings around a localized
                // text. It wraps by word and character and is centred both ways.
                captionLabel = new _x_x__xxxx_x_xx_xx_x____(string.Concat(brainName, Decode("³è", "\u0007ZÄ\u0093å"), _xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decode("\u007F\\34/29M&\u001E\u0019\u001BïãóÏÊÜÝÕÐ¤¥¿", " "), 0, false), Decode("Ò", ""))){Wrap = Xwt.WrapMode.WordAndCharacter, TextAlignment = Xwt.Alignment.Center, VerticalPlacement = Xwt.WidgetPlacement.Center};
                AddChild(captionLabel);
                SetChildBounds(captionLabel, bounds);
                AddChild(thumbnailView);
                SetChildBounds(thumbnailView, bounds);
                // The corner radius of 25.6 equals TileSize / 10. Border is public so that
                // BrainTile can attach its press handler to it.
                Border = new TileBorder(25.6, _x__xx__xx__xxxx_xx__x_.____xxx_x__x_xxxxxx__xx_, _x__xx__xx__xxxx_xx__x_._xx___x_x_xx___xx__xx_x, _x__xx__xx__xxxx_xx__x_.__x_xxx_x_xxx___x___xx__, highlighted);
                AddChild(Border);
                SetChildBounds(Border, bounds);
            }
            /// <summary>
            /// Same algorithm as BrainTile.Decode, kept as a private copy for this nested class.
            /// </summary>
            private static string Decode(string encoded, string key)
            {
                char seed = (char)(key[0] + key[1] + key[2] + key[3]);
                char[] chars = encoded.ToCharArray();
                for (int i = 0; i < chars.Length; i++)
                {
                    chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
                }
                return new string(chars);
            }
        }
    }
}
