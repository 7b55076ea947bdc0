using System;
using System.IO;
using System.Threading.Tasks;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxxx__x_xxx_x_x_x___x__
{
    /// <summary>
    /// A badge that displays an item with its image, its text and its state and sync indicators.
    /// </summary>
    public class ItemBadge : Canvas
    {
        /// <summary>
        /// Width and Height of the badge
        /// </summary>
        public const int BadgeSize = 256;

        /// <summary>
        /// Margin of the List items
        /// </summary>
        public const int ListItemMargin = 20;

        private WelreLio._xx_x_____x___x.__x_xxxxx_x_x____x_xxxx_ item;

        // Is the item used in the details board of the client
        private bool isInDetails;

        /// <summary>
        /// Action called when the item is clicked
        /// </summary>
        public Action<WelreLio._xx_x_____x___x.__x_xxxxx_x_x____x_xxxx_> ItemClicked;

        private Rectangle stateIconBounds;
        private Rectangle syncIconBounds;
        private Rectangle hostIconBounds;

        /// <summary>
        /// The item whose context menu is shown.
        /// </summary>
        public static WelreLio._xx_x_____x___x.__x_xxxxx_x_x____x_xxxx_ ContextMenuItem
        {
            get;
            set;
        }

        private ImageView stateIcon;
        private ImageView syncIcon;

        private static string Decode(string value, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
            {
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>The main image view.</summary>
        private ImageView imageView = new ImageView();

        /// <summary>
        /// Creates a new instance of <see cref="ItemBadge"/>
        /// </summary>
        /// <param name="item">The item wrapped by this instance</param>
        /// <param name="isInDetails">Is this used in the details board of the client (true) or in search results (false)</param>
        public ItemBadge(WelreLio._xx_x_____x___x.__x_xxxxx_x_x____x_xxxx_ item, bool isInDetails)
        {
            this.item = item;
            this.isInDetails = isInDetails;
            LoadImageAsync();

            var imageWrapper = new BadgeContent(imageView, item._______xx__xxx__xxx__x, isInDetails);
            // Semi-transparent if not active
            if (!item.__xx_xx__xxx___x__xxxx_x)
            {
                imageWrapper.Opacity = 0.25;
            }

            AddChild(imageWrapper, 0, 0);

            imageView.WidthRequest = imageView.HeightRequest = BadgeSize;
            imageView.VerticalPlacement = WidgetPlacement.Center;

            // Add the image icons and tooltips
            stateIcon = new ImageView();
            syncIcon = new ImageView();
            ShowSyncIndicators();

            // Host syncing indicator
            var hostIcon = new ImageView(_xx_x_x______x____xx__.LoadImage("ValviDex._/_xx_x_xx_x___xxxxxx__.457237ff84ab44787fa88aac24a49f84.png", false));
            var iconBounds = new Rectangle(BadgeSize - 19 * 3, BadgeSize - 19, 14, 14);
            AddChild(syncIcon, iconBounds);
            syncIconBounds = iconBounds;

            iconBounds.Left += 19;
            AddChild(stateIcon, iconBounds);
            stateIconBounds = iconBounds;

            iconBounds.Left += 19;
            AddChild(hostIcon, iconBounds);
            hostIconBounds = iconBounds;

            if (WelreLio._____x__x__x__xxx_______.____x__xxxxxxx__xxxx_.IsMac)
            {
                ((Widget)imageWrapper.Frame).ButtonPressed += OnButtonPressed;
            }

            ButtonPressed += OnButtonPressed;

            WidthRequest = BadgeSize;
            Margin = ListItemMargin;
        }

        /// <summary>
        /// Updates the item wrapped by this instance
        /// </summary>
        public void UpdateItem(WelreLio._xx_x_____x___x.__x_xxxxx_x_x____x_xxxx_ newItem)
        {
            item = newItem;
            ShowSyncIndicators();
        }

        /// <summary>
        /// Shows the syncing indicators
        /// </summary>
        private void ShowSyncIndicators()
        {
            if (item.Availability == WelreLio._xx_x_____x___x.BrainAvailability._______x_xx_xxxx_x)
            {
                stateIcon.Image = Image.FromResource(Decode("ðÃ×û²¦§»ò§\u008F\u0082\u0093th~;UNKV]Lh\u000F&:\u000B\u0007#\u0003\u001Fñùà´óÍÂÙÉ¡å¢·\u0087", "äá\u008DP\u0086mÄm8eg("));
                ((Widget)stateIcon).TooltipText = WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Decode("'\u0014\u000B\u000CçêñµàÛÑÞÐ\u0096¸²®\u0094\u009BÁ¤\u0098hcg\u007F", "c¦E\u001B"), 0, false);
            }
            else if (item.Availability == WelreLio._xx_x_____x___x.BrainAvailability._______x__x__xxxx_xxx__x_x)
            {
                stateIcon.Image = Image.FromResource(Decode("%\u0010\u001AÄÿõòÌ\u0087ôÒÍ®¸¼ªÏ¡\u0082\u0097\u009A`\u007F=XSIFXn0*&,\u0013I=\u000C\u0012àïõ¶ïÈÊ", "¢±WÅ|5\u001B%"));
                ((Widget)stateIcon).TooltipText = WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Decode("\r\"=&=\u0004\u000F_:\rçäúÈÖÈÄÂÍë\u009Fª´\u0082\u008D\u008B", "n\u001B\u009A\u001Cñ¢1\u000C¡åz"), 0, false);
            }
            else if(item.Availability == WelreLio._xx_x_____x___x.BrainAvailability._______x_xxx______xxxx_x__)
            {
                stateIcon.Image = Image.FromResource(Decode("\u00025\u0001)\0\u0018éé\u00A0ÑùÐÁÅ×Ïè\u0084¹º\u0085\u008C\u0083Ù¼tl}uq]QCK6b\u001F5\u0002\t\u0003X\rêì", "\u0088LR/<3"));
                ((Widget)stateIcon).TooltipText = WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Decode("ÄõäíÄËÖ\u0094\u0083º®¿³·\u009F\u0093\u008Dt{!ZrGJ^", "¥\u000Fåî"), 0, false);
            }
      
            //icon to show sync not working           
            if (item.___x_x_____x_xx_xx_____ == WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx___xx_x_x_____x___xxx._x_xxx___xxx__)
            {
                syncIcon.Image = Image.FromResource(Decode("ÍÈÂìÇÝª¤ÿ\u009Cº\u0095\u0086\u0080\u0094s$Xu~AHG\u0015\0;1>06\u0018\u0012\u000Eôû¡ÆèÆÇÛÚî·\u00A0²", "5£wI¡\u0093ºðóa"));
                ((Widget)syncIcon).TooltipText = WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Decode("", "Îô(èÌ i¨Ö"), 0, false);
            }
            else if (item.___x_x_____x_xx_xx_____ == WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx___xx_x_x_____x___xxx._x_xxx___xxx__)
            {
                syncIcon.Image = Image.FromResource("ValviDex._/_xx_x_xx_x___xxxxxx__.8ca47e38098f49e7ac3516e9ca614699.png");
                ((Widget)syncIcon).TooltipText = WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Decode("r#>':\u0005\u000C^5\u000CäåýÌÈÛÆÔÔ¨¢¦\u00A0Î²\u0080\u0099\u0095w\u007Fw}", "UÄ¶n¬YÂ\u000F\u000BÃ"), 0, false);
            }
            else if (item.___x_x_____x_xx_xx_____ == WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx___xx_x_x_____x___xxx._xx___xx_xx_xxx_)
            {
                // Sync is hopefully working so we just hide the indicator
                ((Widget)syncIcon).Visible = false;
                ((Widget)syncIcon).TooltipText = WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Decode("", "dcx>s\u008Aâ´\u0015â"), 0, false);
            }
        }

        /// <summary>
        /// Renders the image in the background, resizes it to 256px
        /// and assigns it to the image view.
        /// </summary>
        private async Task LoadImageAsync()
        {
            var imagePath = (!item.__xx_xx__xxx___x__xxxx_x) ? item.__x___x_xxx_xxx____xx : await _x_xx__xx__x_xxx___x_xx_._x_x_xx___x_xx_xxxx_x__x._xx_xx__xxx__x_x__xx_xx(item);

            Application.Invoke(new Action(() =>
            {
                Image image = null;
                if (File.Exists(imagePath))
                {
                    try
                    {
                        image = _x_xx__xx__x_xxx___x_xx_.Images._xxxx_xxx__xxx_xx__x__x_(imagePath, -1, -1);
                    }
                    catch (Exception ex)
                    {
                        // Delete the image file to be save and recreate the image the next time the badge is displayed
                        Log.__xx_xx_xx_x__xxxx__x(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(Decode("´\u0080cb~auLD\u0011TP')=5\u0005I\u0004\u001F\u000BèîýûÈÄ\u008F\u009B\u009D¢¢¾¼À\u0090\u0087\u0099\u0090$iw9DBBPH&.q>-\t\0T", "ËH,±§«%s?ßÔ") + imagePath + "\r\n" + $"{ex}", Array.Empty<object>()), 154);
                        File.Delete(imagePath);
                    }

                }
                if (image != null)
                {
                    imageView.Image = image.WithSize(BadgeSize);
                }
            }), true);
        }

        /// <summary>
        /// Get's hit if one of the buttons were pressed.
        /// </summary>
        private void OnButtonPressed(object sender, ButtonEventArgs args)
        {
            // Handled already
            args.Handled = true;

            // Don't do anything if it's not done
            if (!item.__xx_xx__xxx___x__xxxx_x)
            {
                return;
            }

            // Right click opens the context menu.
            if (_xxx_x_xx__x_x___xxx__._x__xxxxxx__xxxxxxx_x(args))
            {
                // Give it the context menu.
                ContextMenuItem = item;
                MainMenu.__xxx___xxx_x__x_x_xxx();
                return;
            }

            if (args.Button == PointerButton.Left && args.MultiplePress == 1 && !stateIconBounds.Contains(args.X, args.Y) && !syncIconBounds.Contains(args.X, args.Y))
            { 
                if (hostIconBounds.Contains(args.X, args.Y))
                {
                    // Give it the context menu.
                    ContextMenuItem = item;
                    MainMenu.__xxx___xxx_x__x_x_xxx();
                    return;
                }

                // Single left click on the badge invokes the action.
                ItemClicked.Invoke(item);
            }
        }

        /// <summary>The logger.</summary>
        private static readonly WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.ILogger Log = WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__xx_x_xxxx__x_x_x__x.GetLogger(Decode("\x1c\x1c\x1c", "þ<æ+=V\u000Ei°"));

        /// <summary>
        /// Display the badge detail inline in the details view
        /// </summary>
        private class BadgeContent : Canvas
        {
            private Label summaryLabel;

            public BadgeFrame Frame;

            public BadgeContent(ImageView image, string text, bool isInDetails)
            {
                WidthRequest = HeightRequest = BadgeSize;
                var bounds = new Rectangle(0, 0, BadgeSize, BadgeSize);
                // Add the summary
                summaryLabel = new ______x_x_xxx______x__x(string.Concat(text, Decode("oD", "-\n»rþ\u000Eû,ýÔp"), WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Decode("ó\u00A0¿\u00A0»\u0086\u008DÁº\u0092dhztF|GCP&%30\u000C", ""), 0, false), Decode("\u0008", "\u0099\u009FýéK"))){Wrap = WrapMode.WordAndCharacter,TextAlignment = Alignment.Center,VerticalPlacement = WidgetPlacement.Center};
                // Add the summary to the back
                AddChild(summaryLabel);
                SetChildBounds(summaryLabel, bounds);
                // Add the image to the front
                AddChild(image);
                SetChildBounds(image, bounds);
                // Add the actual content on top
                Frame = new BadgeFrame(25.6, GuiColors._x_xxxxx_xxxxx_x_x_xx___, GuiColors._x_xx_xxx_x__x__x__x___x, GuiColors.___x__xx_x_x___x_xx__x__, isInDetails);
                AddChild(Frame);
                SetChildBounds(Frame, bounds);
            }

            private static string Decode(string value, string key)
            {
                char seed = (char)(key[0] + key[1] + key[2] + key[3]);
                char[] chars = value.ToCharArray();
                for (int index = 0; index < chars.Length; index++)
                {
                    chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
                }
                return new string(chars);
            }
        }
    }
}
