/*
 * A fixed-width canvas tile that shows one brain: a thumbnail with a name label and a status
 * button, a colour dot, and small sync, access and menu icons along the bottom edge. The
 * constructor stores the brain, starts loading the thumbnail in the background, then builds and
 * positions the child widgets. It then calls UpdateIcons, which picks icon images and tooltips
 * from the brain's access and sync states and refreshes the colour dot through SetBrainRecord.
 * UpdateBrain swaps in new data and repeats that refresh. Presses go to one handler, which either
 * opens the brain through the OpenBrain callback or stores it in the shared static ContextBrain
 * before calling a static method.
 */
using WelreLio.____xxxxx_x_x__x_x___;

namespace WelreLio._xxxxxx_x_x_____x______
{
    public class BrainTile : Xwt.Canvas
    {
        /// <summary>
        /// Tile width and thumbnail size in pixels, and the icon layout below is computed from it.
        /// Several positions below and in BrainThumbnail use the literal 256 rather than this
        /// constant.
        /// </summary>
        public const int TileSize = 256;
        public const int TileMargin = 20;

        private _xxxx____x_xx__xx____x brain;
        private ___x___xxx___x_x__xx_._x_xxx______xx__x__xx___ brainRecord;

        private bool alternateStyle;

        /// <summary>
        /// Callback invoked with the brain on a single left press that lands outside the three
        /// icons.
        /// </summary>
        public System.Action<_xxxx____x_xx__xx____x> OpenBrain;

        /// <summary>
        /// Shared by every tile. OnButtonPressed sets it to the pressed tile's brain just before
        /// its static method call, so it holds the brain of the most recent such press.
        /// </summary>
        public static _xxxx____x_xx__xx____x ContextBrain { get; set; }

        private Xwt.Rectangle accessIconBounds;
        private Xwt.Rectangle syncIconBounds;
        private Xwt.Rectangle menuIconBounds;

        public System.Guid BrainId => brain.___xxx____xxx___xx__x___;
        public System.Guid OwnerId => brain.__xx_xx____x_xxxx__xx__;

        private BrainTile.ColorIndicator colorIndicator; 
        private Xwt.ImageView accessIcon;
        private Xwt.ImageView syncIcon;
        private Xwt.ImageView thumbnailView = new Xwt.ImageView();

        public BrainTile(_xxxx____x_xx__xx____x brainInfo, bool alternate)
        {
            // brain must be assigned before LoadThumbnailAsync runs, because that method reads it
            // to find the thumbnail path.
            brain = brainInfo;
            alternateStyle = alternate;

            // Not awaited: the constructor keeps building the widget while the image loads, and
            // the result is applied later on the UI thread.
            LoadThumbnailAsync();

            BrainThumbnail thumbnail = new BrainThumbnail(thumbnailView, brainInfo.__x__xx_____xx_x_xx___, alternate);
            // When this flag is false the thumbnail is drawn at quarter opacity. The same flag
            // also makes presses ignored and selects the stored thumbnail path in
            // LoadThumbnailImageAsync.
            if (!brainInfo._x____x_____x_____x___x_)
            {
                thumbnail.Opacity = 0.25;
            }

            AddChild(thumbnail, 0, 0);

            thumbnailView.WidthRequest = thumbnailView.HeightRequest = TileSize;
            thumbnailView.VerticalPlacement = Xwt.WidgetPlacement.Center;

            accessIcon = new Xwt.ImageView();
            syncIcon = new Xwt.ImageView();

            colorIndicator = new ColorIndicator();
            UpdateIcons();

            Xwt.ImageView menuIcon = new Xwt.ImageView(DistribHelpers._xx_x__x___xxxx_x___xx_(DecodeString("ÇòÄêÝ×Ôªå\u0096¼\u0093\u008C\u009A\u009A\u008C*B\u007FxGB]\u001B~1+86\u000C\u0012\u000C\0\u000Eñ§ÑôêÌÃÝ\u0094±¦¨", ""), false));

            // Three 14x14 icons sit in a row 24 px apart, ending near the right edge: sync at left
            // 256 - 72 = 184, access at 208 and menu at 232, all at top 232. Each rectangle is
            // saved so that OnButtonPressed can hit-test the press position.
            var iconBounds = new Xwt.Rectangle();
            var iconSpacing = 24.0;
            iconBounds.Left = TileSize - iconSpacing * 3;
            iconBounds.Top = 256 - 24;
            iconBounds.Height = 14;
            iconBounds.Width = 14;
            AddChild(syncIcon, iconBounds);

            syncIconBounds = iconBounds;

            iconBounds.Left += iconSpacing;
            AddChild(accessIcon, iconBounds);

            accessIconBounds = iconBounds;

            iconBounds.Left += iconSpacing;
            AddChild(menuIcon, iconBounds);

            menuIconBounds = iconBounds;

            // The colour dot is a 25x25 square at (10, 221), in the bottom-left corner.
            iconBounds.Left = 10;
            iconBounds.Top = 221;
            iconBounds.Width = 25;
            iconBounds.Height = 25;
            AddChild(colorIndicator, iconBounds);

            // On Mac, presses on the thumbnail's status button also go to the same handler as the
            // tile.
            if (_x__xx_xxx___x_xxxxx__xx.__xxx_xxx___x_x_____xxx_.IsMac)
            {
                thumbnail.StatusButton.ButtonPressed += OnButtonPressed;
            }
            ButtonPressed += OnButtonPressed;

            WidthRequest = TileSize;
            Margin = TileMargin;
        }

        public void UpdateBrain(_xxxx____x_xx__xx____x newBrain)
        {
            brain = newBrain;

            UpdateIcons();
        }

        /// <summary>
        /// Only the three access values and four sync values tested here set an image and tooltip,
        /// and any other value leaves the icon as it was. The method ends by looking up the brain's
        /// record by its id and owner id and passing it to SetBrainRecord.
        /// </summary>
        private void UpdateIcons()
        {
            if (brain._xx__xxxx__xxx___x__x__x == __x_xxxx______x___xxx_x.Disabled)
            {
                accessIcon.Image = Xwt.Drawing.Image.FromResource(DecodeString("", "æLßÁç\nD"));
                accessIcon.TooltipText = _x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(DecodeString("r#>':\u0005\u000C^5\u000CäåýÉÕÉÛÃÎê\u0099·´\u008F\u0093\u008B", ""), 0, false);
            }
            else if (brain._xx__xxxx__xxx___x__x__x == __x_xxxx______x___xxx_x.Personal)
            {
                accessIcon.Image = Xwt.Drawing.Image.FromResource(DecodeString("", "üàâ\u0094\u0014"));
                accessIcon.TooltipText = _x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(DecodeString("\u0093\u0080\u009F\u0080\u009Bel>UlDE]i5);#.J8\u000B\u0017ãâê", "¹¸\u0013Y"), 0, false);
            }
            else if (brain._xx__xxxx__xxx___x__x__x == __x_xxxx______x___xxx_x.Public)
            {
                accessIcon.Image = Xwt.Drawing.Image.FromResource(DecodeString("", "$\x8E)îp~[<Øº"));
                accessIcon.TooltipText = _x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(DecodeString("Olcd\u007FBI\u001Dx3)&8\u000E\x10\n\x06\x0Có©ÂúÿÂÆ", "u\u001Fc\nDôhçÛ¯"), 0, false);
            }
            // Syncing and Synced share one icon and tooltip.
            if (brain._xx_xx_x_____xxxxx_xxx__ == _x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x__xxxx__x_xxx__x_x_xx_.Syncing || brain._xx_xx_x_____xxxxx_xxx__ == _x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x__xxxx__x_xxx__x_x_xx_.Synced)
            {
                syncIcon.Image = Xwt.Drawing.Image.FromResource(DecodeString("GrDj]WT*e\u0016<\u0013\u000C\u001A\u001A\u000C\u00ADÃüùøÃÞ\u009Aù°¨¹¹\u008D\u0091\u008D\u0087\u008Fq'EyrL_G_%f?8:", "RÈ,Ë\u008E\u00AD²Ãr"));
                syncIcon.TooltipText = _x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(DecodeString("", "VëË!f"), 0, false);
            }
            else if (brain._xx_xx_x_____xxxxx_xxx__ == _x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x__xxxx__x_xxx__x_x_xx_.SyncFailed)
            {
                syncIcon.Image = Xwt.Drawing.Image.FromResource(DecodeString("\n\r\t1\u0008àáá¸ÙÁØÙÍ¯·à\u009C±\u0082\u008D\u0094\u008B.E|tuMyEYK3>z\u000B\u0017\u000B\u001C\u001E\u001D«üýý", "°\u0011ÃØ¼úêk\u008CHDÃ"));
                syncIcon.TooltipText = _x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(DecodeString("¾\u009Fqzqp{\u000BnA[(&\u0019?.\r\t\u001B\u0015éó÷»ÌÖÈÝÑÜ", "¯ÄY&÷Ú°n"), 0, false);
            }
            else if (brain._xx_xx_x_____xxxxx_xxx__ == _x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x__xxxx__x_xxx__x_x_xx_.LocalOnly)
            {
                syncIcon.Visible = false;
                syncIcon.TooltipText = _x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(DecodeString("\u00AD\u0082\u009D\u0086\u009Dcn<[RFG[j*98:6\n\u0004\0\u0002¬ÙâþèÄØÖ", ""), 0, false);
            }

            SetBrainRecord(___xxxx_x_x_xx__x_____x._xx_xxx_xx_xx__xxx__xx._x_xxx_x_x___xx__x_x__x_(brain.___xxx____xxx___xx__x___, brain.__xx_xx____x_xxxx__xx__));
        }

        /// <summary>
        /// The colour dot appears only when the record is non-null, its nullable value is present
        /// and that value's numeric field is nonzero. In every other case, including a null record,
        /// the dot is hidden. The method is public, so callers can update the dot without replacing
        /// the brain.
        /// </summary>
        public void SetBrainRecord(___x___xxx___x_x__xx_._x_xxx______xx__x__xx___ record)
        {
            brainRecord = record;

            if (record != null && record._x_x_________x_xx_x_xxx_.HasValue && record._x_x_________x_xx_x_xxx_.Value._x____xx_x_x_xxxxx___x_x != 0)
            {
                colorIndicator.FillColor = DistribHelpers._xxx_xxxx__xxxx__x_x_x_(record._x_x_________x_xx_x_xxx_.Value);
                colorIndicator.Visible = true;
            }
            else
            {
                colorIndicator.Visible = false;
            }
        }

        /// <summary>
        /// Marshals a loaded image to the UI thread with Application.Invoke and scales it to
        /// TileSize. A null result leaves the image view empty.
        /// </summary>
        private async System.Threading.Tasks.Task LoadThumbnailAsync()
        {
            var image = await LoadThumbnailImageAsync(brain);
            if (image != null)
            {
                Xwt.Application.Invoke(() =>
                {
                    thumbnailView.Image = image.WithSize(TileSize); ;
                }, true);
            }
        }

        /// <summary>
        /// Returns null for a null brain. When the flag is false the path comes straight from the
        /// brain, and otherwise from an awaited lookup. A missing file, including a null path
        /// (File.Exists returns false), also yields null.
        /// </summary>
        public static async System.Threading.Tasks.Task<Xwt.Drawing.Image> LoadThumbnailImageAsync(_xxxx____x_xx__xx____x brainInfo)
        {
            if (brainInfo == null)
            {
                return null;
            }

            string thumbnailPath = null;

            if (!brainInfo._x____x_____x_____x___x_)
            {
                thumbnailPath = brainInfo._xxx_____xx_x_x_xx______;
            }
            else
            {
                thumbnailPath = await ___xxxx_x_x_xx__x_____x.__x_x_______x_x_xxx_x__x.____x________x_x_x__xxxx(brainInfo);
            }

            Xwt.Drawing.Image image = null;

            if (System.IO.File.Exists(thumbnailPath))
            {
                // If loading throws, the error is logged with the path and the file is deleted, so
                // later calls find no file and return null instead of failing again. This call
                // also returns null.
                try
                {
                    image = ___xxxx_x_x_xx__x_____x.Images._xx_xxxxxx___x_xxx__x___(thumbnailPath, -1, -1);
                }
                catch (System.Exception ex)
                {
                    logger._xxxx_x_x__xx_xx_x__x_(WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(string.Concat(DecodeString("", "1RÌ\u0096\u0084ÞÕ-¼ÊùD"), thumbnailPath, DecodeString("9\u0014`TP_1<&93^K", ""), $"{ex}"), System.Array.Empty<object>()), 179);
                    System.IO.File.Delete(thumbnailPath);
                }
            }


            return image;
        }

        /// <summary>
        /// Handled is set first, so every press stops here, even one the tile then ignores.
        /// </summary>
        private void OnButtonPressed(object sender, Xwt.ButtonEventArgs args)
        {
            args.Handled = true;

            if (!brain._x____x_____x_____x___x_)
            {
                return;
            }

            // This static check on the press args is tested before the button and position tests
            // below.
            if (_xx__xx__x_xxx_xx__xxx._x__x__x_x__xxxx_xxxxxxx(args))
            {
                ContextBrain = brain;
                ___xxxxx_xx___x_x____x_x.__xx__x__x_____xx_x_xxx();
                return;
            }

            // Only a single left press is acted on; double presses and other buttons do nothing. A
            // press on the sync or access icon does nothing. The menu icon stores the brain in
            // ContextBrain and calls the same static method as above, and a press anywhere else
            // opens the brain through OpenBrain.
            if (args.Button == Xwt.PointerButton.Left && args.MultiplePress == 1)
            {
                if (!accessIconBounds.Contains(args.X, args.Y) && !syncIconBounds.Contains(args.X, args.Y))
                {
                    if (menuIconBounds.Contains(args.X, args.Y))
                    {
                        ContextBrain = brain;
                        ___xxxxx_xx___x_x____x_x.__xx__x__x_____xx_x_xxx();
                    }
                    else
                    {
                        OpenBrain.Invoke(brain);
                    }
                }
            }
        }

        private static readonly WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_.ILogger logger = WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_.__x__x____x_x__x__x_xx_x.GetLogger(DecodeString("*íéÑèÀÁÁ\u0098ù¡¸¹\u00AD\u008F\u0097À·\u008Eeb|UITZ|H&'", ""));

        /// <summary>
        /// XOR transform: the first four key characters are summed into a seed, and the character
        /// at position i is XORed with (seed + 7i) mod 255. For a seed of 300, position 0 uses mask
        /// 45 and position 1 uses 52. The key must hold at least four characters. Applying the
        /// transform twice with the same key returns the input.
        /// </summary>
        private static string DecodeString(string encoded, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++) chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }

        /// <summary>
        /// A canvas that stacks the name label, the thumbnail image and a status button, added in
        /// that order, each over the same full 256x256 rectangle.
        /// </summary>
        private class BrainThumbnail : Xwt.Canvas
        {
            private Xwt.Label nameLabel;

            public _xx_xx______x_x__x__x_x StatusButton;

            public BrainThumbnail(Xwt.ImageView imageView, string brainName, bool alternate)
            {
                WidthRequest = HeightRequest = TileSize;

                var rect = new Xwt.Rectangle(0, 0, 256, 256);

                // The label text joins the brain name with decoded text and a localized string. It
                // wraps by word and character and is centred.
                nameLabel = new __x_xx_x_x__xxxxxxxx___x(string.Concat(brainName, DecodeNestedString("u®", "n§\u000C]\"\"p\u0099D\u00A0"), _x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(DecodeNestedString("uZ5>5<\u0007G<\u0018\u001FáåýýõÀÚÛßªª»µ", "\u001FvMU"), 0, false), DecodeNestedString("l", "4ħͨz")))
                {
                    Wrap = Xwt.WrapMode.WordAndCharacter,
                    TextAlignment = Xwt.Alignment.Center,
                    VerticalPlacement = Xwt.WidgetPlacement.Center
                };
                AddChild(nameLabel);
                ____xx___x_x__xxxxx_xx__._x_x_xxx__x_xxx__xxx_(this, nameLabel, rect);

                AddChild(imageView);
                ____xx___x_x__xxxxx_xx__._x_x_xxx__x_xxx__xxx_(this, imageView, rect);

                // The status button is built with TileSize / 10.0 = 25.6, two popup theme colours
                // and the alternate-style flag.
                StatusButton = new _xx_xx______x_x__x__x_x(TileSize / 10.0, _x_x_xx_x__xx___x_xxx_.PopupBackground, _x_x_xx_x__xx___x_xxx_.___x__xxxx_x___xx_x_xx__, _x_x_xx_x__xx___x_xxx_.______x_x_xx_x_xx____x__, alternate);
                AddChild(StatusButton);
                ____xx___x_x__xxxxx_xx__._x_x_xxx__x_xxx__xxx_(this, StatusButton, rect);
            }

            /// <summary>
            /// Same transform as DecodeString, with the same four-character key requirement.
            /// </summary>
            private static string DecodeNestedString(string encoded, string key)
            {
                var seed = (char)(key[0] + key[1] + key[2] + key[3]);
                var chars = encoded.ToCharArray();
                for (int i = 0; i < chars.Length; i++) chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
                return new string(chars);
            }
        }

        /// <summary>
        /// A small canvas that draws a filled circle with a 1 px outline in the text colour.
        /// Setting FillColor queues a redraw.
        /// </summary>
        private class ColorIndicator : Xwt.Canvas
        {
            private Xwt.Drawing.Color fillColor;

            public Xwt.Drawing.Color FillColor
            {
                get => fillColor;
                set
                {
                    fillColor = value;
                    QueueDraw();
                }
            }

            protected override void OnDraw(Xwt.Drawing.Context ctx, Xwt.Rectangle dirtyRect)
            {
                // Shrinks the bounds by 4 px on each side, so the 25x25 indicator draws a 17x17
                // circle with radius 8.5.
                Xwt.Rectangle circleBounds = Bounds.Inflate(-4, -4);

                ctx.Arc(circleBounds.Center.X, circleBounds.Center.Y, circleBounds.Width / 2, 0, 360);
                ctx.SetColor(FillColor);
                // FillPreserve keeps the arc path so that Stroke can outline the same circle
                // afterwards.
                ctx.FillPreserve();
                ctx.SetColor(_x_x_xx_x__xx___x_xxx_.Text);
                ctx.SetLineWidth(1);
                ctx.Stroke();
            }
        }
    }
}
