/*
 * Implements an Xwt Canvas that acts as a clickable button: it paints a background, up to two
 * right-aligned images, and outlines for hover, linked hover, highlight and selection. Selection
 * and hover are mirrored onto sibling buttons whose ___x_xxx_xx_x_xx___xxxx has the same non-empty
 * Id, by writing their fields directly and queueing redraws. Clicks, highlight changes, hover
 * changes and icon-hover changes are reported through the Action properties rather than events. A
 * static list of hovered buttons lets a newly entered button clear hover state that other buttons
 * never cleared. The seven images are static, loaded once by the static constructor and shared by
 * every instance.
 */
using WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_;
using WelreLio._xxx__xxxxxx___xx____xx._x____x__xx_xx__xxxxxx_;
using WelreLio._xxx__x_x_xxx__xx_xx_x;
using WelreLio._xxxx__xxx_x___x__xx_xx;

namespace WelreLio._xxx__xxxxxx___xx____xx {
   using System;
   using System.Collections.Generic;
   using System.Xml.Serialization;
   using WelreLioDataExchange;
   using _xxx__x_x_xxx__xx_xx_x;
   using Xwt;
   using Xwt.Drawing;
   using _xxx_x_x_xxx_xxxxxxxx_x_;


   public class __xx__xxxxxx_x_xx_xxx_x : Canvas {
      /// <summary>
      /// When true, clicks are reported and the plain hover outline is drawn only if
      /// ___xxxxxxx_x__xx_xx_xxx also holds; otherwise hovering shows the badge instead.
      /// </summary>
      protected bool _xxx_xxxx__xxxx____xxx_x;
      bool selected;
      bool highlighted;
      bool hovered;
      bool linkedHovered;
      bool overIcon;

      public Command _xxx___xxx__xx_xx__x_x_;
      public bool __xx_xx______xx__xxx_x__;

      protected static Image ____xxxxx______x_xx_x_x_;
      protected static Image ___x__xxx_xx__x___x_x;
      protected static Image _x__x_xxxx____xxxx_xx__x;

      protected static Image ___x_x_xx__x__xxxx_xxxxx;
      protected static Image _xx__xxxxx_x__xxxx___x;
      protected static Image _x__x_x_xx__x____xx____x;
      protected static Image _xxxxxx__xxx_xx__xxxxxxx;

      static bool imagesLoaded;

      const double ImageAlpha = 1.0;

      /// <summary>
      /// Shared by all instances: holds the button that was entered last, plus linked siblings
      /// added while hover spreads, so OnMouseEntered can reset their hover flags.
      /// </summary>
      static List<__xx__xxxxxx_x_xx_xxx_x> hoveredButtons = new List<__xx__xxxxxx_x_xx_xxx_x>();
      /// <summary>
      /// Assigned only through the write-only _x_x_x_xx__xx_x____xxx_ property; stays null until
      /// then, which turns off all sibling propagation.
      /// </summary>
      List<__xx__xxxxxx_x_xx_xxx_x> siblingButtons;
      string description;

      Color backgroundColor;
      Color alternateColor;
      /// <summary>
      /// Click count recorded on press; the release handler uses it instead of the release event's
      /// own count when UI testing is enabled.
      /// </summary>
      int pressCount;
      public _xxx____x_x__xxx__x__xx_ _xxx_x_xxx_x_xxxxx_xxx_x { get; protected set; }
      public __x_xxx__xxxxx_x_x_x__x _x__xx__xxx_x_x________x { get; private set; }

      public __xxx__x_x_xxx__xx_xx_x._xxxx_xxx__xxx__x_xxx_xx _x_xx____xx_x___xx_xxx_ { get; private set; }

      /// <summary>
      /// Click callback, invoked on button release with the button, the click count and a flag
      /// computed from the release arguments.
      /// </summary>
      public System.Action<__xx__xxxxxx_x_xx_xxx_x, int, bool> ___xx______xxxxx__x_xx__ {
         get; set;
      }

      /// <summary>
      /// Invoked every time _x__xxx_x_____x___xxxx_ is assigned, even with an unchanged value.
      /// </summary>
      public System.Action<__xx__xxxxxx_x_xx_xxx_x, bool> ___xx_xxxxxxxx_xxxx_x_xx {
         get; set;
      }

      /// <summary>
      /// Invoked only when the hovered state actually changes, before siblings are updated.
      /// </summary>
      public System.Action<__xx__xxxxxx_x_xx_xxx_x, bool> __xx_x_xxx_x_x_____xxxx {
         get; set;
      }

      /// <summary>
      /// Invoked only when the pointer moves onto or off the image rectangle; its presence also
      /// stops _x_x__xx__xx_x_x____x from setting a tooltip.
      /// </summary>
      public System.Action<__xx__xxxxxx_x_xx_xxx_x, bool> _xxxxx____xxxx_xxxxx_ {
         get; set;
      }


      public Color _x__x_xxx__xxx__xx_x_x__ {
         get; set;
      }

      public Color ___x_xxx_x__x__x_x_x {
         get; set;
      }

      public List<__xx__xxxxxx_x_xx_xxx_x> _x_x_x_xx__xx_x____xxx_ {
         set {
            siblingButtons = value;
         }
      }

      /// <summary>
      /// Assigns all seven static images, each boxed to 16 pixels; the imagesLoaded guard makes
      /// repeat calls do nothing.
      /// </summary>
      static void LoadImages() {
         if (!imagesLoaded) {
            ____xxxxx______x_xx_x_x_ = _x____xxx_x_x_xxxxxx__.___x__x___x_xxx__x_xxx(DecodeString("üÇÓÿ¶ª»·Î£\u008B\u0086\u0097pdb7iJORY0d\u0013-+\u0012\u0002\u001A\u0008¬Êÿûñ×ïÛß¢£á¦³\u0083", "\u0088ñìA+"), true).WithBoxSize(16);
                  ___x__xxx_xx__x___x_x = _x____xxx_x_x_xxxxxx__.___x__x___x_xxx__x_xxx(DecodeString("ÇòÄêÝ×Ôªå\u0096¼\u0093\u008C\u009A\u009A\u008C*B\u007FxGB]\u001B~6>%71\u0015C5\u001Fæ§àùù", "™Ì<Ù¥Ï8"), true).WithBoxSize(16);
                  _x__x_xxxx____xxxx_xx__x = _x____xxx_x_x_xxxxxx__.___x__x___x_xxx__x_xxx(DecodeString("TokWnBC_\u0016{#>?/\r\u0019^>\u0013äëöé\u008FêÚÂÉ«¥¡÷£\u0086\u0080\u0096\u0099h%bwG", "8IÝ¢»6Ø¿H"), true).WithBoxSize(16);

                  ___x_x_xx__x__xxxx_xxxxx = __x__x_xx__x_x_xx___x_x.____x_x__x_xxx___xx__x_x._xx__valleren___x(DecodeString("down", "uhxû\u0090"))
                     .WithBoxSize(16);
                  _xx__xxxxx_x__xxxx___x = __x__x_xx__x_x_xx___x_x.____x_x__x_xxx___xx__x_x._xx__valleren___x(DecodeString("ÇòÄêÝ×Ôªå\u0091¶\u0092\u0082À§\u0099wdgkCB]\u001Bu %?+q.\u000C\u0007:öýñôöÈÉÝÎ²æ¿¸º",
                     "y‰\u008Dÿ”Ç»ÓÈ"))
                             .WithBoxSize(16);
                  _x__x_x_xx__x____xx____x = __x__x_xx__x_x_xx___x_x.____x_x__x_xxx___xx__x_x._xx__valleren___x(DecodeString("ªnhViC@^\u0019}*>6t3\r\u001C\u0019\u0008öè÷ê\u008EîÍÚÒ°ä\u0099¹¬£\u009B\u0091\u0095w$avx",
                     "9a·¬\u009AuÌØA"))
                             .WithBoxSize(16);
                  _xxxxxx__xxx_xx__xxxxxxx = __x__x_xx__x_x_xx___x_x.____x_x__x_xxx___xx__x_x._xx__valleren___x(DecodeString("", "ÖÏÒÆÙ×Ö"))
                     .WithBoxSize(16);

            imagesLoaded = true;
         }
      }

      /// <summary>
      /// Runs once per process before any instance exists, so the static images are ready before
      /// the first OnDraw.
      /// </summary>
      static __xx__xxxxxx_x_xx_xxx_x() {
         LoadImages();
      }

      /// <summary>
      /// The first four key characters are added into one seed, so the key must have at least four
      /// characters or an IndexOutOfRangeException is thrown. Each character is XORed with (seed +
      /// 7·i) mod 255, because % binds tighter than ^. Example: with seed 400, the character at
      /// index 2 is XORed with (400 + 14) % 255 = 159. The mask is below 255, so only the low byte
      /// of each character changes.
      /// </summary>
      static string DecodeString(string text, string key) {
         char seed = (char)(key[0] + key[1] + key[2] + key[3]);
         char[] chars = text.ToCharArray();
         for (int i = 0; i < chars.Length; i++) {
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
         }
         return new string(chars);
      }

      /// <summary>
      /// Assignments that do not change the value return early, so sibling propagation and redraws
      /// happen only on real changes.
      /// </summary>
      public virtual bool _garvabex_xx____ {
         get {
            return selected;
         }
         set {
            if (selected == value) {
               return;
            }
            selected = value;

            // BUG AVOIDANCE For some reason the unselected controls are not redrawn.
            // Becasue they are are in the little cache on other windows, I think, not painted until a mouse is hovered over them.
            if (siblingButtons != null) {
               // Siblings are matched by entity Id, and only when this button has an entity whose
               // Id is not Guid.Empty; a sibling with a null entity never matches.
               foreach (__xx__xxxxxx_x_xx_xxx_x button in siblingButtons) {
                  if (___x_xxx_xx_x_xx___xxxx != null && ___x_xxx_xx_x_xx___xxxx.Id != Guid.Empty) {
                     if (button.___x_xxx_xx_x_xx___xxxx?.Id == ___x_xxx_xx_x_xx___xxxx.Id) {
                        // Writing the sibling's field rather than its property keeps propagation
                        // from recursing back through every sibling's setter.
                        button.selected = value;
                        button.QueueDraw();
                     }
                  }
               }
            }
            base.QueueDraw();
         }
      }

      /// <summary>
      /// No equality check here: each assignment redraws and raises the highlight callback, even
      /// when the value is unchanged.
      /// </summary>
      public virtual bool _x__xxx_x_____x___xxxx_ {
         get {
            return highlighted;
         }
         set {
            highlighted = value;
            base.QueueDraw();

            ___xx_xxxxxxxx_xxxx_x_xx?.Invoke(this, highlighted);
         }
      }

      public bool _xx__x_x___x_xxxxxxx_x {
         get {
            return hovered;
         }
         // Hover spreads to matching siblings only as linkedHovered, which draws a thinner
         // outline. Siblings that become hovered are added to the shared list so the next
         // OnMouseEntered can clear them.
         protected set {
            if (hovered == value) {
               return;
            }
            hovered = value;
            __xx_x_xxx_x_x_____xxxx?.Invoke(this, hovered);

            if (siblingButtons != null) {
               foreach (__xx__xxxxxx_x_xx_xxx_x button in siblingButtons) {
                  if (___x_xxx_xx_x_xx___xxxx != null && ___x_xxx_xx_x_xx___xxxx.Id != Guid.Empty) {
                     if (button.___x_xxx_xx_x_xx___xxxx?.Id == ___x_xxx_xx_x_xx___xxxx.Id) {
                        button.linkedHovered = value;
                        if (value) {
                           hoveredButtons.Add(button);
                        }
                        button.QueueDraw();
                     }
                  }
               }
            }
            base.QueueDraw();
         }
      }

      public bool _xxx_________xxx_x_xx_x_ {
         get {
            return overIcon;
         }
         protected set {
            if (overIcon == value) {
               return;
            }
            overIcon = value;
            _xxxxx____xxxx_xxxxx_?.Invoke(this, overIcon);
         }
      }

      public string __x_x_x_x____x______x {
         get {
            return description;
         }
         set {
            description = value;
         }
      }

      /// <summary>
      /// Copies the description into the tooltip only when no tooltip is set yet and no icon-hover
      /// callback is attached, so an existing tooltip is never overwritten.
      /// </summary>
      public void _x_x__xx__xx_x_x____x() {
         if (base.TooltipText.Length == 0 && _xxxxx____xxxx_xxxxx_ == null) {
            base.TooltipText = description;
         }
      }

      public ISearchableEntity ___x_xxx_xx_x_xx___xxxx { get; set; }

      public ISearchableEntity _x_x__x_x___xx__x_x_xx_x { get; set; }

      public _x____x__xx_xx__xxxxxx_._x_x_x__xx__xxx___x_xx__ _x__xxxxx_x_x____x_xx___ { get; set; }

      public List<_xxx_xx_xxxxx____x___x> ____x_xx_x_xx__x___xx { get; set; }

      public int _x___xx__x_____x______x_ {
         get; set;
      }

      public Color __xxx___x_xxx_xxxx_xxxx {
         get; set;
      }

      public Color _x___________xx_x__x___ {
         get; set;
      }

      public Color ___xxxxx_xx_______xx_x__ {
         get; set;
      }

      /// <summary>
      /// Hides the base property. When the rounded-corner flag is set, the base canvas stays
      /// transparent and OnDraw fills a rounded rectangle with the stored colour. The flag is read
      /// only at assignment, so in the constructor, where the flag is still false, the base gets
      /// the theme colour.
      /// </summary>
      public Color BackgroundColor {
         get {
            return backgroundColor;
         }
         set {
            backgroundColor = value;
            if (__xx_xx______xx__xxx_x__) {
               base.BackgroundColor = Colors.Transparent;
            }
            else {
               base.BackgroundColor = value;
            }
         }
      }

      public Color _xxx_xxx__xxxx___x___x_x {
         get {
            return alternateColor;
         }
         set {
            alternateColor = value;
         }
      }


      public Image _____x_x_x__x__x_x_xx {
         get;
         set;
      }

      public Image _xx_x_xxx_xx_x_x__x___xx {
         get;
         set;
      }

      const double CornerRadius = 3.0;

      /// <summary>
      /// Sums the widths of whichever of the two images are set; it is 0 when neither is.
      /// </summary>
      protected double ____x_xx__x_x_x___xxx__x {
         get {
            double width = 0;
            if (_xx_x_xxx_xx_x_x__x___xx != null) {
               width += _xx_x_xxx_xx_x_x__x___xx.Width;
            }
            if (_____x_x_x__x__x_x_xx != null) {
               width += _____x_x_x__x__x_x_xx.Width;
            }
            return width;
         }
      }

      /// <summary>
      /// _____x_x_x__x__x_x_xx is right-aligned with a 1-pixel margin, moved left by the other
      /// image's width plus 1 when that image exists, and centred vertically. The other image is
      /// drawn scaled into _xxxxx______x__xxxx__xx.
      /// </summary>
      protected void _x_x_xxx__xxx_x________(Context ctx) {
         if (_____x_x_x__x__x_x_xx != null) {
            double offset = _xx_x_xxx_xx_x_x__x___xx == null ? 0 : _xx_x_xxx_xx_x_x__x___xx.Width + 1;
            ctx.DrawImage(_____x_x_x__x__x_x_xx, base.Bounds.Width - offset - _____x_x_x__x__x_x_xx.Width - 1f,
               (base.Bounds.Height - _____x_x_x__x__x_x_xx.Height) / 2.0, ImageAlpha);
         }

         if (_xx_x_xxx_xx_x_x__x___xx != null) {
            ctx.DrawImage(_xx_x_xxx_xx_x_x__x___xx, _xxxxx______x__xxxx__xx, ImageAlpha);
         }
      }

      /// <summary>
      /// Scale starts at 1.0 and shrinks only when the bounds are lower than the image height plus
      /// 2. Example: bounds 14 high with a 16×16 image gives scale 14/18 ≈ 0.78, so a 12.4×12.4
      /// rectangle at x = width − 13.4 and y ≈ 0.8. The same rectangle is used for the icon hit
      /// test in OnMouseMoved.
      /// </summary>
      protected Rectangle _xxxxx______x__xxxx__xx {
         get {
            if (_xx_x_xxx_xx_x_x__x___xx == null) {
               return Rectangle.Zero;
            }
            double scale = ImageAlpha;
            if (base.Bounds.Height < _xx_x_xxx_xx_x_x__x___xx.Height + 2) {
               scale = base.Bounds.Height / (_xx_x_xxx_xx_x_x__x___xx.Height + 2);
            }
            return new Rectangle(base.Bounds.Width - (_xx_x_xxx_xx_x_x__x___xx.Width * scale+1),
               (base.Bounds.Height - _xx_x_xxx_xx_x_x__x___xx.Height * scale) / 2.0,
               _xx_x_xxx_xx_x_x__x___xx.Width * scale,
               _xx_x_xxx_xx_x_x__x___xx.Height * scale);
         }
      }

      /// <summary>
      /// Order matters: background first, then images, then the outlines, so the outlines stay
      /// visible on top.
      /// </summary>
      protected override void OnDraw(Context ctx, Rectangle dirtyRect) {
         _____xxx_xx_xxxx_xx_x_(ctx);
         _x_x_xxx__xxx_x________(ctx);
         ____x_x_xxx_____x_x_xxx_(ctx);
      }

      protected void _____xxx_xx_xxxx_xx_x_(Context ctx) {
         ctx.SetColor(BackgroundColor);
         // The rounded path matches the transparent base background set by BackgroundColor;
         // otherwise the full bounds are filled.
         if (__xx_xx______xx__xxx_x__) {
            ctx.RoundRectangle(base.Bounds, CornerRadius);
         }
         else {
            ctx.Rectangle(base.Bounds);
         }
         ctx.Fill();
      }

      protected void ____x_x_xxx_____x_x_xxx_(Context ctx) {
         // Hover decoration needs the widget to be sensitive; disabled buttons show no hover
         // outline or badge.
         if (_xx__x_x___x_xxxxxxx_x && Sensitive) {
            if (!_xxx_xxxx__xxxx____xxx_x || ___xxxxxxx_x__xx_xx_xxx) {
               ctx.SetColor(___x_xxx_x__x__x_x_x);
               ctx.RoundRectangle(base.Bounds.Inflate(-0.5, -0.5), CornerRadius);
               ctx.SetLineWidth(1);
               ctx.Stroke();
            }
            else {
               // The badge is fixed at 53×14 pixels, placed 73 pixels left of the right edge and 2
               // pixels from the top; its text starts 4 pixels inside it at font size 9.
               Rectangle badgeRect = new Rectangle(base.Bounds.Right - 73, 2, 53, 14);
               double alpha = 0.8;

               ctx.SetColor(BackgroundColor.WithAlpha(alpha));
               ctx.Rectangle(badgeRect);
               ctx.Fill();
               ctx.SetColor(__xxx___x_xxx_xxxx_xxxx.WithAlpha(alpha));
               ctx.Rectangle(badgeRect);
               ctx.SetLineWidth(1);
               ctx.Stroke();

               ctx.SetColor(__xxx___x_xxx_xxxx_xxxx.WithAlpha(alpha));
               TextLayout layout = new TextLayout {
                  Text = WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText("255.069.085", 0, false)
               };

               layout.Font = layout.Font.WithSize(9);

               ctx.DrawTextLayout(layout, new Point(base.Bounds.Right - 69, 4f));
               layout.Dispose();
            }
         }

         // Linked hover draws a 0.5-pixel outline, thinner than the 1-pixel direct hover outline,
         // and it is painted even when the button is not sensitive.
         if (linkedHovered) {
            ctx.SetColor(___x_xxx_x__x__x_x_x);
            ctx.RoundRectangle(base.Bounds.Inflate(-0.5, -0.5), CornerRadius);
            ctx.SetLineWidth(0.5);
            ctx.Stroke();
         }

         if (highlighted) {
            ctx.SetColor(_x__x_xxx__xxx__xx_x_x__);
            ctx.RoundRectangle(base.Bounds.Inflate(-0.5, -0.5), CornerRadius);
            ctx.SetLineWidth(3);
            // A dash of 2 with offset 0 gives a dotted 3-pixel border; SetLineDash(0) afterwards
            // turns dashing off so later strokes are solid.
            ctx.SetLineDash(0, 2);
            ctx.Stroke();
            ctx.SetLineDash(0);
         }

         // The selection border is drawn only when the first constructor argument equals this one
         // enum member; other values keep selection state without painting it.
         if (selected && _xxx_x_xxx_x_xxxxx_xxx_x == _xxx____x_x__xxx__x__xx_.__x_xxx_xx___xx_xxx_x__x) {
            ctx.RoundRectangle(base.Bounds.Inflate(-0.5, -0.5), CornerRadius);
            ctx.SetLineWidth(3);
            ctx.SetColor(Colors.Black);
            ctx.SetLineDash(0, 3);
            // StrokePreserve keeps the path so the white pass can reuse it; the white dashes,
            // offset by 3, fill the gaps of the black 3-on, 3-off pattern, giving alternating
            // black and white segments.
            ctx.StrokePreserve();
            ctx.SetColor(Colors.White);
            ctx.SetLineDash(3, 3);
            ctx.Stroke();
            ctx.SetLineDash(0);
         }
      }

      /// <summary>
      /// Only the first three arguments are required. Mouse and button handlers are attached here,
      /// and the hover border colour and theme background are set before the platform call.
      /// </summary>
      public __xx__xxxxxx_x_xx_xxx_x(_xxx____x_x__xxx__x__xx_ ___xxxxx_____xx_x__x_xxx,
         __x_xxx__xxxxx_x_x_x__x _xxx___xxxx_xxx_____xx__,
         ISearchableEntity _xxx__xxxxx___xx_xx_____,
         ISearchableEntity _x___x__x_xx_xxxx_x_x_x = null,
         _x____x__xx_xx__xxxxxx_._x_x_x__xx__xxx___x_xx__
         ___x_x__xx__x_xxx_x_x = null,
         __xxx__x_x_xxx__xx_xx_x._xxxx_xxx__xxx__x_xxx_xx _x_x_xx__x___x_xxxx___x = null,
         bool __x_xx_x__x_____x_xx_x__ = false)
      {
         ___x_xxx_xx_x_xx___xxxx = _xxx__xxxxx___xx_xx_____;
         _x_x__x_x___xx__x_x_xx_x = _x___x__x_xx_xxxx_x_x_x;
         _x__xxxxx_x_x____x_xx___ = ___x_x__xx__x_xxx_x_x;
         _x_xx____xx_x___xx_xxx_ = _x_x_xx__x___x_xxxx___x;
         _xxx_xxxx__xxxx____xxx_x = __x_xx_x__x_____x_xx_x__;
         _xxx_x_xxx_x_xxxxx_xxx_x = ___xxxxx_____xx_x__x_xxx;
         _x__xx__xxx_x_x________x = _xxx___xxxx_xxx_____xx__;

         MouseEntered += OnMouseEntered;
         MouseExited += OnMouseExited;
         MouseMoved += OnMouseMoved;

         __xxx___x_xxx_xxxx_xxxx = _x_xxx_x_xxx_xx_xx__x_x_.__xx_x__x_xx__xx_x_x__x_;
         BackgroundColor = global::WelreLio.ThemeColors.Background;
         ButtonReleased += __xx__xx_xx_x__x_xxx_x_;
         ButtonPressed += OnButtonPressed;
         __x__x_xx__x_x_xx___x_x.Platform._x____xx____x_x____x___x(this);
      }

      private void OnButtonPressed(object sender,
         ButtonEventArgs args) {
         // Marking the press handled stops it from reaching parent widgets; the count is kept for
         // the release handler.
         args.Handled = true;
         pressCount = args.MultiplePress;
      }

      public void __xx__xx_xx_x__x_xxx_x_(object ___xx_x_xxxxxxx_x_xx_x,
         ButtonEventArgs _xxxxxx__x______x_x_x) {
         if (___xx______xxxxx__x_xx__ != null) {
            if (!_xxx_xxxx__xxxx____xxx_x || ___xxxxxxx_x__xx_xx_xxx) {
               // The sender is cast to this class, so the handler must be attached only to
               // instances of it. The callback runs only when one is assigned and the same gate as
               // the hover outline allows it.
               int clickCount = global::WelreLio.Common.RuntimeOptions.UiTestingEnabled ?  pressCount : _xxxxxx__x______x_x_x.MultiplePress;
               ___xx______xxxxx__x_xx__(
                  (__xx__xxxxxx_x_xx_xxx_x)___xx_x_xxxxxxx_x_xx_x,
                  clickCount,
                  _x__x_xx__x_x_____xxx_.___xx_x__x______x_xxx(_xxxxxx__x______x_x_x));
            }
         }
      }

      /// <summary>
      ///     BUG AVOIDANCE The OnMouseExit events are not always firing (OSX 12.0.1, Ventura) (with Xwt version 0.3.11 in
      ///     the .NetCore 3.1 version???
      /// </summary>
      void OnMouseEntered(object sender, EventArgs args) {
         // Buttons whose exit event did not arrive are reset here; linkedHovered is written
         // directly, while hover and icon-hover go through their setters and may raise callbacks.
         foreach (var button in hoveredButtons) {
            if (button != this) {
               button._xx__x_x___x_xxxxxxx_x = false;

               button._xxx_________xxx_x_xx_x_ = false;
               button.linkedHovered = false;
            }
         }

         _xx__x_x___x_xxxxxxx_x = true;

         // After the reset, the list holds only this button, since the setter call above may have
         // added linked siblings.
         hoveredButtons.Clear();
         hoveredButtons.Add(this);
      }

      void OnMouseMoved(object sender, MouseMovedEventArgs args) {
         // Re-evaluated on every move, but the setter raises its callback only when the result
         // flips.
         _xxx_________xxx_x_xx_x_ = _xxxxx______x__xxxx__xx.Contains(args.X, args.Y);
      }

      /// <summary>
      /// Only this button's own hover and icon state are cleared here; linked siblings are cleared
      /// through the hovered setter.
      /// </summary>
      void OnMouseExited(object sender, EventArgs args) {
         _xx__x_x___x_xxxxxxx_x = false;

         _xxx_________xxx_x_xx_x_ = false;
         hoveredButtons.Remove(this);
      }

      /// <summary>
      /// True when the button has no entity; otherwise the result comes from a lookup on the
      /// entity's type and Id, through a cast of a static member.
      /// </summary>
      public bool ___xxxxxxx_x__xx_xx_xxx => ___x_xxx_xx_x_xx___xxxx == null || ((WelreLio._xxxx__xxx_x___x__xx_xx._x_x___xxxxx_x_x___x_xxx)______x_xxx____xx__xx_xx._x_x__xx___xxx__x__xxx_)._____xx_xx_xxx______x_(___x_xxx_xx_x_xx___xxxx.SearchableEntityType, ___x_xxx_xx_x_xx___xxxx.Id);
   }

}
