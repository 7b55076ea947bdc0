using System.Reflection;
using CalsaVia.Client;
using WelreLio.Client._xx_xx___x___x_______xx._x___x___x_xx__;

namespace WelreLio._x_x_x_________xx_____x;

public class TipsPopup : _xx_x___xxx_xx_x_x_xx__x
{
   private static List<string> tipTitles;
   private static List<string> tipTexts;
   private Label titleLabel;
   private _x_x_x_________xx_____x._x_____x__xxxxx_x___x.__x__xxxx__xxxxx___x___ tipViewer;
   private Label pageLabel;
   private CheckBox showTipsCheckBox;
   private static bool isShown;
   private const int BaseHeight = 65;

   public static bool ____xx_xx__xxxx____x_xx
   {
      get
      {
         lock (SyncRoot)
         {
            return isShown;
         }
      }
      private set
      {
         lock (SyncRoot)
         {
            isShown = value;
         }
      }
   }


   public TipsPopup(Widget anchor) : base(anchor)
   {
   }


   private static void LoadTips()
   {
      if (tipTitles == null)
      {
         string text, currentTip;
         using (Stream stream = Assembly.GetAssembly(typeof(TipsPopup))
                   .GetManifestResourceStream(Decode("", "")))
         {
            using (StreamReader reader = new StreamReader(stream))
            {
               text = reader.ReadToEnd();
            }
         }

         text = text.Replace(Decode("[kTA\u001Bx/-", "GzR\u0004\u00078³£äÉø§õ"),
            WelreLio._xx__xx__x_x_x___x__xxx_._x_x___x_x_xx_xx_x_xx__x.IsMacOS
               ? Decode("¦\u0081\u0097", "ß\r×!Îë\u0085×Ñ+ÀÄ\u0086\u008D1")
               : Decode("^PY^", ">Àâ;¿py\u0089ù{¸\u0012,"));
         text = text.Replace(Decode("\u0081\u0099", "!¦úÉ\u009D8\u000F"), Decode("\u001D", "/ßW°"));
         tipTitles = new List<string>();
         tipTexts = new List<string>();
         string[] lines = text.Split('\n');
         currentTip = "";
         foreach (string line in lines)
         {
            if (line.StartsWith(Decode("=\u0005", "")))
            {
               string title = line.Substring(2);
               tipTitles.Add(title);
               if (currentTip.Length > 0)
               {
                  tipTexts.Add(currentTip.Trim());
               }

               currentTip = "";
            }
            else if (line.StartsWith(Decode("ëì÷Ôñ\u0093", "")))
            {
               if (WelreLio._xx__xx__x_x_x___x__xxx_._x_x___x_x_xx_xx_x_xx__x.IsMacOS)
               {
                  currentTip = currentTip + line.Substring(6).Trim() + Decode("¹", "VQ\u0085\u0086Ö72");
               }
            }
            else if (line.StartsWith(Decode("", "\u009D°\u0006üÙ3°àÎø")))
            {
               if (WelreLio._xx__xx__x_x_x___x__xxx_._x_x___x_x_xx_xx_x_xx__x.IsWindows)
               {
                  currentTip = currentTip + line.Substring(8).Trim() + Decode("«", "\t\u0087ð \rF\u0083í;69Õ\u009Fî");
               }
            }
            else
            {
               currentTip = currentTip + line + Decode("µ", "");
            }
         }

         if (currentTip.Length > 0)
         {
            tipTexts.Add(currentTip.Trim());
         }
      }
   }

   public void _x_x_xx_x_x____x_x___x()
   {
      LoadTips();
      base.Width = 400.0;
      base.Height = 65.0;
      BackgroundColor = _xxx__xx__x_xxxxxxxx_x__._x___x___xxx__xx_x_x;
      VBox outer = new VBox()
      {
         Margin = 1.0
      };
      Content = outer;
      VBox inner = new VBox()
      {
         Margin = 10.0,
         Spacing = 0.0
      };
      outer.PackStart(inner);
      HBox header = new HBox()
      {
         Spacing = 0.0
      };
      inner.PackStart(header);
      titleLabel = new __xx_xx___xx_xx__xx___
      {
         VerticalPlacement = WidgetPlacement.Start
      };
      titleLabel.Font = titleLabel.Font.WithWeight(FontWeight.Bold);
      header.PackStart(titleLabel);
      tipViewer =
         new _x_x_x_________xx_____x._x_____x__xxxxx_x___x.__x__xxxx__xxxxx___x___(
            (Ixlerio._x_xx__xxxx_x__x__x___.__x___xxxx__xxxx_x___x_) 2, false, true, false);
      tipViewer.___xxx_x_____xx___x_xx.___x_xx_x_x_xx_____xx__x._x__xx_xxxxx_xxxx_x__xx_(0, 0, 5, 5);
      tipViewer.BackgroundColor = _xxx__xx__x_xxxxxxxx_x__._x___x___xxx__xx_x_x;
      tipViewer.MarginLeft = 10.0;
      tipViewer.MarginBottom = 10.0;
      inner.PackStart(tipViewer);
      tipViewer.__x__x____x_x_x__xx___x_ +=
         delegate(object sender, Ixlerio._xx__xx___x___xx__x_xx_x.____xxx___xx_xxxx____xxx e)
         {
            base.Height = BaseHeight + e.__xxx__x____xxx_xx_xxxx;
         };
      showTipsCheckBox =
         new __xx___xx_xx__xxxxxx(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(
            Decode("LfwqKL\u001Cm)7={\u000F\u000B\u0005\u0006,\u0016öþÕïñÝÑÅÊ°¼", ""), 0))
      {
         State = (__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._xx_xxxxxxxx_xxxxx_xx__x
            ? CheckBoxState.On
            : CheckBoxState.Off)
      };
      showTipsCheckBox.Toggled += delegate
      {
         __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._xx_xxxxxxxx_xxxxx_xx__x =
            showTipsCheckBox.State == CheckBoxState.On;
      };
      inner.PackStart(showTipsCheckBox);
      pageLabel = new __xx_xx___xx_xx__xx___
      {
         VerticalPlacement = WidgetPlacement.Start,
         MarginRight = 5.0
      };
      _______xx__xx_xx____xx_x previousButton = new _______xx__xx_xx____xx_x(
         Decode("\u0091¤¶\u0098\u0093\u0089\u0086\u0098ÓAi`qUG_\u0018t)*5<\u0013I,\0\u0008÷åÿë±ößÑÍì¹¾°",
            "º\u00907C\u0008¤\r"))
      {
         VerticalPlacement = WidgetPlacement.Start,
         MinWidth = 18.0,
         MinHeight = 18.0
      };
      _______xx__xx_xx____xx_x nextButton = new _______xx__xx_xx____xx_x(
         Decode("î©\u00AD\u008D¤¼\u008D\u0085Ü½d{dbrT\u0005{T! +&r!\u001F\u0005\u000C\u0010èþºÕÇÑÄ\u0099Î««",
            ""))
      {
         VerticalPlacement = WidgetPlacement.Start,
         MinWidth = 18.0,
         MinHeight = 18.0
      };
      previousButton._x_xx_xx_xxx____x_x_xx +=
         delegate(object sender, EventArgs e)
         {
            __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._xx_xx_xx_xxx_xxx_xx_x__--;
            if (__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._xx_xx_xx_xxx_xxx_xx_x__ == -1)
            {
               __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._xx_xx_xx_xxx_xxx_xx_x__ =
                  tipTitles.Count - 1;
            }

            ShowTip(__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._xx_xx_xx_xxx_xxx_xx_x__);
         };
      nextButton._x_xx_xx_xxx____x_x_xx +=
         delegate(object sender, EventArgs e)
         {
            __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._xx_xx_xx_xxx_xxx_xx_x__++;
            if (__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._xx_xx_xx_xxx_xxx_xx_x__ == tipTitles.Count)
            {
               __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._xx_xx_xx_xxx_xxx_xx_x__ = 0;
            }

            ShowTip(__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._xx_xx_xx_xxx_xxx_xx_x__);
         };
      header.PackEnd(nextButton);
      header.PackEnd(previousButton);
      header.PackEnd(pageLabel);
      if (__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._xx_xx_xx_xxx_xxx_xx_x__ >= tipTitles.Count
          || __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._xx_xx_xx_xxx_xxx_xx_x__ < 0)
      {
         __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._xx_xx_xx_xxx_xxx_xx_x__ = 0;
      }

      ShowTip(__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._xx_xx_xx_xxx_xxx_xx_x__);
   }

   private void ShowTip(int index)
   {
      titleLabel.Text = tipTitles[index];
      string text = tipTexts[index]
         .Replace(Decode("\u008A", "¶b!F*^U,ònO\u008E"), Decode("t", "tó\u0087dµ¡\u0093v"));
      tipViewer.SearchText = text;
      pageLabel.Text = (index + 1)
         .ToString(Decode("^'", "E*o1MtïÌ<\u0096")) + Decode("]««", "")
                                     + tipTitles.Count.ToString(Decode("\0e", "AT5\u00830ÐÇþö\u0089"));
   }

   protected override void OnShown()
   {
      base.OnShown();
      ____xx_xx__xxxx____x_xx = true;
   }

   protected override void OnClosed()
   {
      base.OnClosed();
      ____xx_xx__xxxx____x_xx = false;
   }

   protected override void Dispose(bool disposing)
   {
      base.Dispose(disposing);
      tipViewer.Dispose();
      __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._xx_xx_xx_xxx_xxx_xx_x__++;
      ____xx_xx__xxxx____x_xx = false;
   }

   private static string Decode(string data,
      string key)
   {
      char seed = (char) (key[0] + key[1] + key[2] +
                       key[3]);
      char[] chars = data.ToCharArray();
      for (int i = 0; i < chars.Length; i++)
         chars[i] = (char) (chars[i] ^ (seed + i * 7) % 255);
      return new string(chars);
   }

   private static readonly object SyncRoot = new object();
}
