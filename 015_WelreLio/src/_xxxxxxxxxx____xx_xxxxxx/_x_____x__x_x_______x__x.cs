/*
 * Builds a fixed-size window whose background is a splash image drawn at half size, with a header
 * label, two buttons and license text from an embedded resource placed on it at absolute
 * positions. When built with delayClose, the close button and close requests stay blocked until a
 * five-second countdown ends. A static routine builds a version string from the product name, the
 * entry assembly version and an optional identity name, then passes it on. A nested countdown
 * notice, held in one shared static field, shows a message near an anchor widget and runs a
 * callback when its own count runs out.
 */
using System;
using System.Linq;

namespace WelreLio._xxxxxxxxxx____xx_xxxxxx;

public class _x_____x__x_x_______x__x : ___xx_x_x_xxxxx__xxx_x_
{
   /// <summary>
   /// Decoded once when the type is initialized; it starts the version string.
   /// </summary>
   private static readonly string productName = Decode("", "¸b]\u000CÒÌ");
   
   /// <summary>
   /// Shared by every instance, so the static show method keeps at most one notice open and
   /// replaces it on each call.
   /// </summary>
   private static CountdownNotice currentNotice = null;
   
   private Xwt.Drawing.Image splashImage;
   
   private const int ContentOffset = 180;
   
   private const int LineHeight = 18;
   
   /// <summary>
   /// True when the referenced static string is non-empty; it picks both colors and the header font
   /// scale.
   /// </summary>
   private static bool IsDarkTheme => !string.IsNullOrEmpty(_xx_x_x_x__xxx__x___xx__._xx____x_x___x_x__x);
   
   
   /// <summary>
   /// Foreground for labels and buttons: 0.8 grey when the flag is set, 0.2 grey otherwise.
   /// </summary>
   public static Xwt.Drawing.Color _____xx___x_xxxx_x______ => IsDarkTheme ? new Xwt.Drawing.Color(0.8, 0.8, 0.8) : new Xwt.Drawing.Color(0.2, 0.2, 0.2);
   
   
   public static Xwt.Drawing.Color __x___xx_xxxxx___x_x_xx_ => IsDarkTheme ? new Xwt.Drawing.Color(0, 0, 0) : new Xwt.Drawing.Color(1, 1, 1);
   
   
   /// <summary>
   /// Read by OnCloseRequested; it is false only while a delayed-close countdown is running.
   /// </summary>
   private bool canClose=true;
   
   public _x_____x__x_x_______x__x(string headerText,
                                   bool delayClose)
   {
      BuildContent(headerText, delayClose);
   }
   
   public void ___xx____x__x___x__x_x()
   {
      Dispose();
   }
   
   public override bool __xxx_xx_x_xxxxx_x_xx___ => true;
   
   
   private void DrawSplash(Xwt.Drawing.Context context,
                           Xwt.Rectangle dirtyRect, Xwt.Rectangle bounds)
   {
      // Draws at half the image's pixel size, which matches the Width and Height set in
      // BuildContent; for example, an 820x880 image gives a 410x440 window.
      context.DrawImage(splashImage, 0, 0, splashImage.Width / 2, splashImage.Height / 2, 1);
   }
   
   
   private void BuildContent(string headerText,
                             bool delayClose)
   {
      splashImage = __x_x_xx____x____xx_x_x._x_x___x___xxxx_x__xx_x.____xxxx_xx_x____xx(_xx_x_x_x__xxx__x___xx__._xxx_xx_xx_x_____xx_xx_x(Decode("ÕàêÔïÅÂÜ\u0097\u0084¢½¾¨\u008C\u009Aß±mfipo\r\u007FA_M\')1u\u0012\u0007\u0017", "»:\u001Aq\u009EÊ|PQ÷H\u001BÛ")));
      Width = splashImage.Width / 2;
      Height = splashImage.Height / 2;
      Padding = 0;

      // The canvas draws the splash through DrawSplash and holds every child at an absolute
      // rectangle in half-size coordinates.
      _x_x_x_xxx___xx_____x___ pm = new _x_x_x_xxx___xx_____x___(DrawSplash);
      Content = pm;

      // A null header falls back to localized text.
      headerText ??= ____xx__x__x__x__x._x__x__x_xx_x__x_x.
         GetText(Decode("ÚÑÏÔýÛ¯¹½´\u008CÇ¥\u0087\u0099tlp~vF`EQ", "È\u008E\n;4Ã\u0092¼"), 0, false);

      Xwt.Label publisherLabel = new ____x_x_xx_x_x_xxx__x__x(headerText)
      {
         HorizontalPlacement = Xwt.WidgetPlacement.Center,
         Wrap = Xwt.WrapMode.Word,
         TextAlignment = Xwt.Alignment.Center,
         Font = pm.Font.WithScaledSize(IsDarkTheme ? 1.1 : 1.25),
         TextColor = _____xx___x_xxxx_x______
      };
      
      pm.AddChild(publisherLabel, new Xwt.Rectangle(15, 20, 380, 40));

      Xwt.Button infoButton = new _xx___xxx____xxxx____x
         (____xx__x__x__x__x._x__x__x_xx_x__x_x.
             GetText(Decode("ÓîÆÏôÜÖ²¤»µÌ¼\u0080\u0090\u008CgiqUM^", ""),
                0
                , false),
          _____xx___x_xxxx_x______,
          __x___xx_xxxxx___x_x_xx_);

      double buttonWidth = 140;
      double buttonHeight = 24;
      
      // 205 - 140 - 10 = 55, so this button spans x 55 to 195 and the close button spans 215 to
      // 355, leaving a 20-pixel gap centred on x = 205.
      pm.AddChild(infoButton, new Xwt.Rectangle(205 - buttonWidth - 10, 126, buttonWidth, buttonHeight));
      
      infoButton.Clicked += delegate
      {
         // Clears any countdown block, runs the static version routine, then disposes this window.
         canClose = true;
         _xxx_x_xx__xxx__xxx__x_x();

         ___xx____x__x___x__x_x();
      };

      var closeButton = new _xx___xxx____xxxx____x
         (____xx__x__x__x__x._x__x__x_xx_x__x_x.
             GetText(Decode("", "L;«¼ÞùWW"),
                0
                , false),
          _____xx___x_xxxx_x______,
          __x___xx_xxxxx___x_x_xx_);
      pm.AddChild(closeButton, new Xwt.Rectangle(215, 126, buttonWidth, buttonHeight));
      closeButton.Clicked += delegate
      {
         ___xx____x__x___x__x_x();
      };

      string licenseText;
      // The whole embedded text is read while the window is built; the ! only silences the
      // nullable warning.
      using (var stream = System.Reflection.Assembly.GetAssembly(typeof(_x_____x__x_x_______x__x)).GetManifestResourceStream(Decode("øÛß\u0083º®¿³Ê¯\u0097\u008Aj|`f3q[UK!#+\u0017)\u000F\u0006\u0014\u000C\u000C¨ùìï", "\u0083gÞâÍóÂ_×Ì"))!)
      using (var reader = new System.IO.StreamReader(stream))
      {
         licenseText = reader.ReadToEnd();
      }

      var xwtLabel = new ____x_x_xx_x_x_xxx__x__x(licenseText)
      {
         TextColor = _____xx___x_xxxx_x______,
      };
      pm.AddChild(xwtLabel, new Xwt.Rectangle(35, 160, 340, 260));

      if (delayClose)
      {
         // The button is disabled and close requests are refused until the countdown below reaches
         // zero; the label first shows 5.
         closeButton.Sensitive = false;
         canClose = false;
         int secondsLeft = 5;
         closeButton.Label = ____xx__x__x__x__x._x__x__x_xx_x__x_x.
                                GetText(Decode("\u0080¿±¾§\u008D\u0099\u0083\u0097ic:VCPRRr$86(", "?E6\u000C\u0010A`"), 0, false) + 
                             Decode("\u008D\u009C", "") + 
                             $"{secondsLeft}" + 
                             Decode("Î", "©×?'Ã_y");
         
         _x__xxx_x_x__xxxx__xxx__._x_xxx_xx_xxxx___xxxx_x_(
            1000,
            () =>
            {
               // Each tick lowers the count, so the labels read 5, 4, 3, 2 and 1, and the fifth
               // tick, at 0, shows the bare text and unblocks closing.
               secondsLeft--;
               closeButton.Label = ____xx__x__x__x__x._x__x__x_xx_x__x_x.
                  GetText(Decode("êÁß¤\u008D«¿©\u008D\u0084\u009C×LivtxhJF\\2", "\u0098v{\"\u0015"), 0, false) + ((secondsLeft > 0)
                                                           ? Decode("@O", "") +
                                                             $"{secondsLeft}" +
                                                             Decode("\u0003", "Ód\u000EãÇ\u0095F°ì")
                                                           : "");
               if (secondsLeft == 0)
               {
                  closeButton.Sensitive = true;
                  canClose = true;
                  // Returning false once the count hits zero ends the callback's work; every
                  // earlier tick returns true.
                  return false;
               }

               return true;
            });
      }
   }
   
   protected override bool OnCloseRequested()
   {
      // Keeps the window open while canClose is false.
      return canClose;
   }
   
   public static void _xxx_x_xx__xxx__xxx__x_x()
   {
      // The suffix depends only on the accessibility feature flag.
      string versionSuffix = global::WelreLio.AppInfo.Features.AccessibilityEnabled ? Decode("\u00032\u000C\r\u001F\0\r", "§\\È\u0087ÒÅ¹&9") : Decode("", "ÀU^{³uÅ");
      string version = $"{productName}"+Decode("\u0097ÜÙÈ¶¨·ä", "\u008D~â¹T·{")+System.Reflection.Assembly.GetEntryAssembly().GetName().Version + Decode("Á\u0081\u0086Á", "") + $"{versionSuffix}";
      // An identity is looked up only when the id is neither the compared value nor Guid.Empty.
      if (__x_x_xx____x____xx_x_x.__x_x_x__x_x_x_xx_xxxxx != _x_x___x_xx_xx_xx______x._xx_x___x_xxxx__xx_x__x.___x_xx_xxxx__x_x_xx_.
          _x__xx_x_xx__x_xx_____ && __x_x_xx____x____xx_x_x.__x_x_x__x_x_x_xx_xxxxx != Guid.Empty)
      {
         // SingleOrDefault throws if more than one identity matches; when none matches it gives
         // null and nothing is appended.
         var uploaderIdentity = __x_x_xx____x____xx_x_x._xxx_xxxxx__xxx_xx_.__x_x___x___xxxx__xxxxx_.SingleOrDefault(identity =>
            identity.___xx_________x_xx == __x_x_xx____x____xx_x_x.
               __x_x_x__x_x_x_xx_xxxxx);
         
         if(uploaderIdentity!=null)
            version += $"{Decode("#i~{HD\u0012", "ÓÛwÝÕ\u0085þêïàß¸Z\u0086")}{uploaderIdentity._xxxxxxx__x__xx_xxx____x}";
      }
      
      _x__xxx_x_x__xxxx__xxx__._____xxx_xxx_xx___x___xx(version, true);
   }
   
   public static void _x___x__xxxxx_x___x___xx(Xwt.Widget anchor,
                                              string message, int seconds,
                                              Action onElapsed)
   {
      // Any notice already shown is closed first, so two notices never overlap.
      currentNotice?.Close();
      currentNotice = new CountdownNotice( 
         anchor, message, seconds, onElapsed);
      currentNotice.Show();
   }
   
   /// <summary>
   /// Each character is XORed with (h + 7i) % 255, where h is the sum of the first four key
   /// characters. For example, if they sum to 300, index 0 uses 45 and index 1 uses 52. Only the
   /// low eight bits change, and decoding again with the same key restores the input. The key needs
   /// at least four characters.
   /// </summary>
   private static string Decode(string text,
      string key)
   {
      char h = (char)(key[0] + key[1] + key[2]
                      + key[3]);
      char[] c = text.ToCharArray();
      for (int i = 0; i < c.Length; i++)
      {
         c[i] = (char)(c[i] ^ ((h+i*7)%255));
      }
      return new string(c);
   }

   /// <summary>
   /// A small window that counts down from a given number of seconds and runs an action when the
   /// count reaches zero.
   /// </summary>
   class CountdownNotice
   {
      public bool isShowing;

      private __xx_xx_x__x__xxxx____xx window;

      private int secondsLeft;

      private Action onElapsed;

      private Xwt.Label countdownLabel;

      public CountdownNotice(Xwt.Widget anchor, string message,
                             int seconds, Action elapsedAction)
      {
         secondsLeft = seconds;
         onElapsed = elapsedAction;
         // The notice window is fixed at 300x80.
         window = new __xx_xx_x__x__xxxx____xx(__x_xx____xxx_x__xx___x.__x__x_xx_xx______xx___x._x_xxx_x_________xxxxxx,300,80);
         var box = new Xwt.VBox
         {
            HorizontalPlacement = Xwt.WidgetPlacement.Center
         };

         
         var button = new _xx_xxxx_xxxx_x_xxxx_(
             __x_x_xx____x____xx_x_x._x_x___x___xxxx_x__xx_x.____xxxx_xx_x____xx(Decode("", "")),
             Xwt.ButtonStyle.Flat)
         {
            MarginTop = 5,
            ExpandHorizontal = false
         };
         // As a static local function it captures nothing from this notice and passes null and
         // false to the handler.
         static void OnClosePressed(object sender, EventArgs e)=>
            __x_x_xx____x____xx_x_x.________x_xx_xx___x_x_x_(null, false);
         button._x_x___xxxxxxx__________ += OnClosePressed;
         box.PackStart(button);

         box.PackStart(
            new ____x_x_xx_x_x_xxx__x__x(message)
            {
               HorizontalPlacement = Xwt.WidgetPlacement.Center
            });
      
         countdownLabel = new ____x_x_xx_x_x_xxx__x__x()
         {
            HorizontalPlacement = Xwt.WidgetPlacement.Center
         };
         box.PackStart(countdownLabel);
         countdownLabel.Text =
            ____xx__x__x__x__x._x__x__x_xx_x__x_x.
                GetText(Decode("ÊáÿÄíËßÉ\u00AD¤¼÷²\u0082\u0098\u0090\u008Epb|~iImZI->57(\u0008", "íXhÝ~Â\u0094"), (seconds.ToString(Decode("y\u000E", ""))));
         
         window.Content = box;

         var cardRect = __x_x_xx____x____xx_x_x.___xx_x__xxxx__x___x_xxx.__x___xxxxxx__xxxxx_(anchor);
         var point = cardRect.Location;
         // Centred horizontally on the anchor's rectangle and 150 below its top; with a 600-wide
         // anchor, X moves by (600 - 300) / 2 = 150.
         point.X += (cardRect.Width - window.Width) / 2;
         point.Y += 150;
         window.Location = point;
      }

      public void Show()
      {
         // Set before the ticks start, because each tick stops as soon as the flag is false.
         isShowing = true;
         window.Show();
         
         _x__xxx_x_x__xxxx__xxx__._x_xxx_xx_xxxx___xxxx_x_(
            1000,
            () =>
            {
               // A Close call made between ticks ends the countdown without running onElapsed.
               if (!isShowing)
                  return false;
               secondsLeft--;
               countdownLabel.Text = ____xx__x__x__x__x._x__x__x_xx_x__x_x.
                  GetText(Decode("\u0015(\u0004\r*\u0012\u0014ðâý÷\u008EõËÃÙ±¾¸¶¸¯\u0083·\u0094vde|pQC", ""), (secondsLeft.ToString(Decode("ß¨", "SÅ½º2MS"))));

               // The action fires only when the count hits exactly zero, so seconds must be at
               // least 1.
               if (secondsLeft == 0)
               {
                  onElapsed();
                  window.Dispose();
                  isShowing = false;
               }

               return isShowing;
            });
      }

      /// <summary>
      /// The guard makes repeated calls harmless and avoids disposing a window that the countdown
      /// already disposed.
      /// </summary>
      public void Close()
      {
         if (!isShowing)
            return;
         window.Dispose();
         isShowing = false;
      }

      /// <summary>
      /// Same routine as the outer Decode, used by the nested class.
      /// </summary>
      private static string Decode(string text, string key)
      {
         char h = (char)(key[0] + key[1] + key[2]
                         + key[3]);
         char[] c = text.ToCharArray();
         for (int i = 0; i < c.Length; i++)
         {
            c[i] = (char)(c[i] ^ ((h+i*7)%255));
         }
         return new string(c);
      }
   }
}
