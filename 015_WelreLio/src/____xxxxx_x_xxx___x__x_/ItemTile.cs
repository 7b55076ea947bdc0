/*
 * Builds one 256-pixel tile for an item. TileContent holds the thumbnail and caption, three small
 * icons run along the bottom, and a StatusDot sits at the bottom-left. The constructor starts the
 * thumbnail load, adds the children and calls UpdateIcons, which picks the status and type icons
 * from the item and then calls SetStatus to show or hide the dot. LoadThumbnail picks an image
 * path according to the item's ___xx__xxx_x_xxxx_xx__ flag and hands the image to the UI thread.
 * OnButtonPressed routes each press by where it lands.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Xwt;
using Xwt.Drawing;
using WelreLio;
using WelreLio.Base;
using WelreLio.ClientClasses;
using WelreLio._______x____xxxxx_x_xxxx;
using WelreLio._______x____xxxxx_x_xxxx.__xx___x___xxxx_x__x__;
using WelreLio.__xx__x__x_x__xxxxxx_x_x;
using WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx;
using Application = Xwt.Application;
using Image = Xwt.Drawing.Image;

namespace WelreLio.____xxxxx_x_xxx___x__x_;

public class ItemTile : Canvas
{
    public const int TileSize = 256;
    public const int TileMargin = 20;

    private _xx___x_xxx_x_x_x_x_xxx item;
    private _xxxxx_x__x_x___x__x_xxx status;

    private StatusDot indicator;


    private bool altStyle;

    /// <summary>
    /// Static, so it holds the item chosen most recently by any tile, not by this one.
    /// </summary>
    public static _xx___x_xxx_x_x_x_x_xxx SelectedItem { get; set; }

    public Guid ItemId => item._x_x_xx______xxxx_xxx_x;
    public Guid SourceId => item._xx_______x____x_xxx__xx;

    /// <summary>
    /// Public delegate field invoked by OnButtonPressed for a single left click outside the three
    /// icons.
    /// </summary>
    public System.Action<_xx___x_xxx_x_x_x_x_xxx> ItemClicked;

    private ImageView thumbnailView = new ImageView();
    private ImageView statusIcon;
    private Rectangle statusIconBounds;
    private ImageView typeIcon;
    private Rectangle typeIconBounds;
    private Rectangle infoIconBounds;

    private static readonly ILogger logger = _xx_x_xxxxxxxx__x__x.GetLogger
        (DecodeString("1\u0004\u00168óéæø³àÎÁÒ´¨¾û\u009E\u0091\u008B\u0098\u0096Ln}aUWO\\", "±Ù\u0087R®Þáx"));

    public ItemTile(_xx___x_xxx_x_x_x_x_xxx tileItem, bool useAltStyle)
    {
        item = tileItem;
        altStyle = useAltStyle;

        // Not awaited, so the constructor carries on and the image is set later through
        // Application.Invoke.
        this.LoadThumbnail();

        var content = new TileContent(thumbnailView, tileItem._x_x_x_xx___xx_x___xxxxx, useAltStyle);
        // Items whose ___xx__xxx_x_xxxx_xx__ flag is false are drawn at quarter opacity, and
        // OnButtonPressed ignores presses on them.
        if (!tileItem.___xx__xxx_x_xxxx_xx__)
        {
            content.Opacity = 0.25;
        }
        this.AddChild(content);

        thumbnailView.WidthRequest = thumbnailView.HeightRequest = 256;
        thumbnailView.VerticalPlacement = WidgetPlacement.Center;

        statusIcon = new ImageView();
        typeIcon = new ImageView();
        indicator = new StatusDot();

        UpdateIcons();

        var infoIcon = new ImageView(_xxx_xx____xx_xxx_xxxx_._xxxx_x_xx_xxx_xxxx_xxx(DecodeString("Õ³ÉÚ³\u009cÓÚ³»", "e"), false));

        // The icons are 14 by 14 at Top 232, spaced 24 apart from Left 256 − 72 = 184. The type,
        // status and info icons therefore sit at Left 184, 208 and 232, and the last ends at 246,
        // inside the tile.
        Rectangle iconBounds = new Rectangle();
        var iconSpacing = 24.0;
        iconBounds.Left = 256 - (iconSpacing * 3);
        iconBounds.Top = 232;
        iconBounds.Height = 14;
        iconBounds.Width = 14;

        this.AddChild(typeIcon, iconBounds);
        // Rectangle is a struct, so each stored bounds keeps its value at this point while
        // iconBounds keeps moving; OnButtonPressed hit-tests against these copies.
        typeIconBounds = iconBounds;

        iconBounds.Left += iconSpacing;
        this.AddChild(statusIcon, iconBounds);
        statusIconBounds = iconBounds;

        iconBounds.Left += iconSpacing;
        this.AddChild(infoIcon, iconBounds);
        infoIconBounds = iconBounds;

        // The dot takes a 25 by 25 square at Left 10, Top 221, ending at 246 like the icons.
        iconBounds.Left = 10;
        iconBounds.Top = 221;
        iconBounds.Width = 25;
        iconBounds.Height = 25;
        this.AddChild(indicator, iconBounds);

        // The overlay button's presses reach the handler only when this static flag is set; the
        // tile's own ButtonPressed is wired regardless.
        if (__x__xx____xx_xxxx__xx_x._xxxx__xx______x_xx_xxx_)
        {
            content.OverlayButton.ButtonPressed +=
          OnButtonPressed;
        }

        ButtonPressed += OnButtonPressed;

        WidthRequest = 256;
        Margin = 20;
    }

    /// <summary>
    /// Refreshes the icons and the dot for the new item; the thumbnail and caption set in the
    /// constructor stay unchanged.
    /// </summary>
    public void SetItem(_xx___x_xxx_x_x_x_x_xxx newItem)
    {
        item = newItem;
        UpdateIcons();
    }

    /// <summary>
    /// Each chain compares one field with fixed values. A value matching no branch leaves the
    /// earlier image and tooltip in place, which matters when SetItem reuses a tile.
    /// </summary>
    private void UpdateIcons()
    {
        if (item._xxxxxxxxx_x___xx == _x_xxxx_x__x__xxx_x_xxx_.___xx_x_xx__xx__x_x_x__x)
        {
            statusIcon.Image = Image.FromResource(DecodeString("£\u0096cOfzKG\u001Es[6''5\u0011F&\u001B\u001Cãîá·âÕÏÜÒ\u0090¾°¬ª\u0095Ã¦\u009Enee}1VCS", "±ýEï"));
            statusIcon.TooltipText = _xxx__x__x__x_x_xx_x_x__.GetText(DecodeString("¼\u009Dstory\rhCYV(\u001E :\u0016\u001C\u0003Y,àáüîÄ", "AÑÏÚÆ"),
                    0, false);
        }
        else if (item._xxxxxxxxx_x___xx == _x_xxxx_x__x__xxx_x_xxx_.___x_x_xx__xx__x_x_x__x)
        {
            statusIcon.Image =
          Image.FromResource(DecodeString("¡¥Åª™þó¯¯»Êxsz|xy|­¿§³¹Ï¯½ëåΖ×q£¸»í\x9e£æ\x9eåÌÓÖóýÏÒÙö¹ÀÈ\x9dq}ѲÕüóíÎüÔ¡¥Ëèü­Äͬºµ", "K¤c<±\u0080\u009A"));
            statusIcon.TooltipText = _xxx__x__x__x_x_xx_x_x__.GetText(DecodeString("½\u0092\u008Duls~\u000CkBVW+\u001F';\u0015\u001D\u001CX.ýåñüÄ", "\u0099ü¸¡"),
                    0, false);
        }
        else if (item._xxxxxxxxx_x___xx == _x_xxxx_x__x__xxx_x_xxx_.___x__x______xx_xxxx_x)
        {
            statusIcon.Image =
          Image.FromResource(DecodeString("¡¥Åª™þó¯¯»Êxsz|xy|­¿§³¹Ï¯½ëåΖ×q£¸»í\x9e£æ\x9eåÌÓÖóýÏÒÙö¹ÀÈ\x9dq}ѯµíôîåîäžªà´þå–º­úƒÏ™¾§§ð§‘¯ÓéƒðÃŽ·¹™ìâáô°«£«ö·»íîÏÌÛ®¯ÉÆcÚâþÔ¤¬ÂýÒó¬¸å˜¿˜¶óÓéÞúÆ×åÈá¯ð°×õµòø³´ÔôäöêÆ", "e\u009Dª§"));
            statusIcon.TooltipText = _xxx__x__x__x_x_xx_x_x__.GetText(DecodeString("+\u0008\u0007\u0008ãîõ¹Ü×ÍÚÔ\u0092¼®¢¨\u0097Å¾\u0096bic", "Ñ¿Ð¦ÐÞ£ö"),
                    0, false);
        }

        if (item._xx___x__xxx__xx == __x_xxxxx____xxxx_x_xx_._xx_xx___xxx___x_xxxx_x.Team || item._xx___x__xxx__xx == __x_xxxxx____xxxx_x_xx_._xx_xx___xxx___x_xxxx_x.Shared)
        {
            typeIcon.Image =
          Image.FromResource(DecodeString("²\u0085\u0091¹qkxv1bHGP6& y\u0017\u0008\r\u0014\u001Fò¦ÍäüÍÅáÍ¡³»¦ò¶\u0084\u009D\u0091sskq2SDV", "A‡ÇúÓ"));
               typeIcon.TooltipText = _xxx__x__x__x_x_xx_x_x__.GetText(DecodeString("\u009A»\u0096\u009F\u0092\u009Dg'Re\u007FLBeS2!-?1\r\u001F\u000BWÕéâüï×ÏÕ", "Ûòá´Ó"),
                0, false);
        }
        else if (item._xx___x__xxx__xx == __x_xxxxx____xxxx_x_xx_._xx_xx___xxx___x_xxxx_x.Public)
        {
            typeIcon.Image =
          Image.FromResource(DecodeString(".*8,ť\x84\x94\x83%$+!--ù\x87\x9c¿b{zÕÍÃØəƽ”¥³±²õúðèäÔ·¹ãòÞÿïüÁ¾¦¤¤\x1bZymÎÚËÞ", "ë\u0093ûæ(áÅú"));
               typeIcon.TooltipText = _xxx__x__x__x_x_xx_x_x__.GetText(DecodeString("³´¯¸½Ê–€§—\fod\\QV\x7fóýз¶ósóæîôæÐĺ»¶çÕ‚¢¢–¦¿½§ýº¿nÁ´½¦¦’®±\x1e<t¥Ç½ß·¶«§·©»ÙÒð¤¶©´ð°¶®ëø¯Ç˰±Á¦øµç»¹¹¡Ôʾ´¼Ä£ÎÔ¯¸ºÏ¸»¸ç«ÌÅƺ£õ×äÑø¤²¿½¿¦ºãîñª¬¤ÎêÃÛϾÙ", "ûa<ÖÂ\u0002²Ók÷6m%"),
                0, false);
        }
        else if (item._xx___x__xxx__xx == __x_xxxxx____xxxx_x_xx_._xx_xx___xxx___x_xxxx_x.Private)
        {
            typeIcon.Visible = false;
            typeIcon.TooltipText = _xxx__x__x__x_x_xx_x_x__.GetText(DecodeString("\u0013\0\u001F\0\u001Bæí¡ÔïÅÂÜï©´§·µ\u008F\u0083\u0085\u0081.W||jB^T", "˜ÃÞëÇ"),
                0, false);
        }
        // The status is looked up from the same two ids that ItemId and SourceId expose.
        SetStatus(___x__x___xxx__xxxx_____._x_____x__xx__x_x_x_xx_x.___x_x__xx__xxx_x__(item._x_x_xx______xxxx_xxx_x, item._xx_______x____x_xxx__xx));
    }

    /// <summary>
    /// The dot is shown only when the status and its nullable value are both present and that
    /// value's __xxx___x_xx___xx__xx___ is non-zero. Every other case, including a null status,
    /// hides it.
    /// </summary>
    public void SetStatus(_xxxxx_x__x_x___x__x_xxx newStatus)
    {
        status = newStatus;
        if (newStatus != null && newStatus._x__xxxx_x_x_xx_xx____x is not null)
        {
            if (newStatus._x__xxxx_x_x_xx_xx____x.Value.__xxx___x_xx___xx__xx___ != 0)
            {
                indicator.FillColor = _xxx_xx____xx_xxx_xxxx_._xx_x__x__xx__xx_x__x_x(newStatus._x__xxxx_x_x_xx_xx____x.Value);
                indicator.Visible = true;
                return;
            }
        }
        indicator.Visible = false;
    }

    async Task LoadThumbnail()
    {
        // The static overload does the loading; the result is scaled to TileSize and assigned
        // inside Application.Invoke so the view changes on the UI thread.
        var thumbnail = await LoadThumbnail(item);

        if (thumbnail != null)
        {
            Application.Invoke(() =>
      {
          thumbnailView.Image = thumbnail.WithSize(TileSize);
      }, true);
        }
    }

    /// <summary>
    /// Returns null for a null item, for a path that does not exist, or when loading throws.
    /// </summary>
    public static async Task<Image> LoadThumbnail(_xx___x_xxx_x_x_x_x_xxx tileItem)
    {
        if (tileItem == null)
        {
            return null;
        }

        var imagePath = "";
        // With the flag false, the item's stored path is used directly; with it true, a path is
        // awaited from ___x__x___xxx__xxxx_____.
        if (!tileItem.___xx__xxx_x_xxxx_xx__)
        {
            imagePath = tileItem._x__x_xx_x_x_x_x_x__xx__;
        }
        else
        {
            imagePath = await ___x__x___xxx__xxxx_____._xxx_xxxx_x_xx_xxxxxxxx.____x______x__x_xxxx_x_
                (tileItem);
        }

        Image image = null;
        if (File.Exists(imagePath))
        {
            // On a load failure the path and exception are logged, the file is deleted so later
            // loads don't retry it, and image stays null.
            try
            {
                image = ___x__x___xxx__xxxx_____.Images.__x_x____xx__x__x_xxx_xx
                    (imagePath, -1, -1);
            }
            catch (Exception ex)
            {
                logger._xxx_xx_x_xx_xxx_xxxx_x_(_xx_xxxx__x_xxx__x______.FormatMessage(
                    DecodeString("ø¼¨·©\u0094\u008E\u0081\u009BÜhds}III\u0015H+?<:1\u0007\u0004\u0018[¯©öþòÀ\u008CÄÓ\u00AD¤ï´¸Ä\u008F\u0097\u0095d|jr=BY]T`", "Û®@ò\u0018Í©o")
                    + imagePath + DecodeString("", "üG4X\u0088\u0094ôÀÕr\u00A0\\\\") + $"{ex}", Array.Empty<object>()), 179);
                File.Delete(imagePath);
            }
        }

        return image;
    }

    void OnButtonPressed(object sender, ButtonEventArgs args)
    {
        // Marked handled first, so even presses ignored below go no further.
        args.Handled = true;
        if (!item.___xx__xxx_x_xxxx_xx__)
        {
            return;
        }

        // When this check on the press holds, it selects the item the same way the info icon does,
        // whatever the button or press count.
        if (_x_x___x_x__xxx_xx_x._____xxxx_x_xxx____xx(args))
        {
            SelectedItem = item;
            __x_x____xx_x_x_____x.__x_x__xx_xxx__x____x___();
            return;
        }

        // Only single left clicks reach the icon tests. For example, (240, 238) lies inside the
        // info bounds 232–246 and selects the item, while (100, 100) misses every icon and calls
        // ItemClicked.
        if (args.Button == PointerButton.Left && args.MultiplePress == 1)
        {
            var onStatusIcon = statusIconBounds.Contains(args.X, args.Y);
            var onTypeIcon = typeIconBounds.Contains(args.X, args.Y);
            var onInfoIcon = infoIconBounds.Contains(args.X, args.Y);
            // Presses on the status or type icon do nothing.
            if (!onStatusIcon && !onTypeIcon)
            {
                if (onInfoIcon)
                {
                    SelectedItem = item;
                    __x_x____xx_x_x_____x.__x_x__xx_xxx__x____x___();
                }
                else
                {
                    ItemClicked(item);
                }
            }
        }
    }

    /// <summary>
    /// XORs each char with (seed + i·7) % 255, where seed is the 16-bit char sum of key[0]..key[3];
    /// the rest of the key is ignored, so key needs at least four chars. With a seed of 100,
    /// position 0 uses 100, position 1 uses 107 and position 30 uses 310 % 255 = 55. Because XOR
    /// undoes itself, the same call both encodes and decodes.
    /// </summary>
    private static string DecodeString(string text, string key)
    {
        var seed = (char)(key[0] + key[1] + key[2] + key[3]);
        var chars = text.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
        }
        return new string(chars);
    }

    /// <summary>
    /// Caption, image and overlay button are added in that order, all placed in the same 256-pixel
    /// square.
    /// </summary>
    private class TileContent : Canvas
    {
        private Label captionLabel;
        public _xx___x_x_x_xx__xxxx_x OverlayButton;
        public TileContent(ImageView imageView, string name, bool altStyle)
        {
            WidthRequest = HeightRequest = 256;


            var contentBounds = new Rectangle(0, 0, 256, 256);

            captionLabel = new __xx____x_x_xxx____x_xxx
                (name + DecodeString("Çü", "Ì&ok>ª")
                    + _xxx__x__x__x_x_xx_x_x__.GetText(DecodeString("cPO0+6=q*\u0002\u0015\u001Fëç÷ÃöÐÁÑÔ\u00A0¡£", ""),
                        0, false) + DecodeString("<", ""))
              {
                  Wrap = WrapMode.WordAndCharacter,
                  TextAlignment = Alignment.Center,
                  VerticalPlacement = WidgetPlacement.Center
              };


            this.AddChild(captionLabel);
            ____xx____xx_x__xx_xxx_x._xx_x_x__x____xxx__xx__x(this, captionLabel, contentBounds);
            this.AddChild(imageView);
            ____xx____xx_x__xx_xxx_x._xx_x_x__x____xxx__xx__x(this, imageView, contentBounds);

            // The first argument works out to TileSize / 10.0 = 25.6.
            OverlayButton = new _xx___x_x_x_xx__xxxx_x(TileSize / 10.0, ___xxxxxx____x_x__xx_xxx.___xx____x_xxx____xx_xx,
                ___xxxxxx____x_x__xx_xxx.___x_x__x__x_xx__x____x, ___xxxxxx____x_x__xx_xxx.__xxxx__xx_____x_x___xxx, altStyle);

            this.AddChild(OverlayButton);
            ____xx____xx_x__xx_xxx_x._xx_x_x__x____xxx__xx__x(this, OverlayButton, contentBounds);
        }

        /// <summary>
        /// Same transform as ItemTile.DecodeString.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }
    }

    /// <summary>
    /// Setting FillColor queues a redraw. In its 25-pixel slot, the 4-pixel inset gives a 17-wide
    /// circle of radius 8.5.
    /// </summary>
    private class StatusDot : Canvas
    {
        Color fillColor;
        public Color FillColor
        {
            get { return fillColor; }
            set
            {
                fillColor = value;
                QueueDraw();
            }
        }
        protected override void OnDraw(Context ctx, Rectangle dirtyRect)
        {
            var circleBounds = Bounds.Inflate(-4, -4);
            ctx.Arc(circleBounds.Center.X,
                                     circleBounds.Center.Y,
                                     circleBounds.Width / 2, 0, 360);
            ctx.SetColor(FillColor);
            // FillPreserve keeps the arc path, so the following Stroke outlines the same circle.
            ctx.FillPreserve();
            ctx.SetColor(___xxxxxx____x_x__xx_xxx.__x_x__xx__xx_x_x__x_x);
            ctx.SetLineWidth(1);
            ctx.Stroke();
        }
    }
}
