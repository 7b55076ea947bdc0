namespace WelreLio._x_x_x_________xx_____x;

public class UpdateDialog : __xx__x__x_xx__x_x__xxx_
{
   private Version version;
   private string title;
   private string releaseNotes;
   private string acceptButtonText;
   private bool hideSkipOption;
   private bool isPreview;
   private CheckBox skipCheckBox;
   private _x_x_x_________xx_____x._x_____x__xxxxx_x___x.__x__xxxx__xxxxx___x___ notesViewer;

   public UpdateDialog(
      Version version,
      string title,
      string releaseNotes,
      string acceptButtonText,
      bool hideSkipOption,
      bool isPreview)
   {
      this.version = version;
      this.title = title;
      this.releaseNotes = releaseNotes;
      this.acceptButtonText = acceptButtonText;
      this.hideSkipOption = hideSkipOption;
      this.isPreview = isPreview;
      Build();
   }

   private void Build()
   {
      base.Title = title;
      base.Width = 450.0;
      _x_x_xxx_x__xx___x__(acceptButtonText,
         WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(
            Decode("wI7>>6q%\u000C\u001A\u0018çå", "¼\u000BÐ\u009Cx")));
      VBox content = new VBox()
      {
         Spacing = 20.0
      };
      Content = content;
      Label versionLabel = new __xx_xx___xx_xx__xx___(
         WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(
            Decode("=éæâúû\u008DÿÁÜÞ²¨ú\u008D\u0087\u009B\u0083\u009E\u0091hLbzKEQUR ", ""),
            0, version.ToString()));
      content.PackStart(versionLabel);
      notesViewer =
         new _x_x_x_________xx_____x._x_____x__xxxxx_x___x.__x__xxxx__xxxxx___x___(
            (Ixlerio._x_xx__xxxx_x__x__x___.__x___xxxx__xxxx_x___x_) 2, false, true, false);
      notesViewer.___xxx_x_____xx___x_xx.___x_xx_x_x_xx_____xx__x._x__xx_xxxxx_xxxx_x__xx_(0, 0, 5, 5);
      notesViewer.BackgroundColor =
         _xxx__xx__x_xxxxxxxx_x__.__x_x__xxxx__x_x__xxxx_x;
      notesViewer.MarginLeft = 10.0;
      notesViewer.MarginBottom = 10.0;
      notesViewer.SearchText =
         releaseNotes;
      content.PackStart(notesViewer);
      notesViewer.__x__x____x_x_x__xx___x_ +=
         delegate(object sender, Ixlerio._xx__xx___x___xx__x_xx_x.____xxx___xx_xxxx____xxx e)
         {
            int remainingTicks = 10;
            Application.TimeoutInvoke(500, () =>
            {
               if (IsDisposed)
               {
                  return false;
               }

               base.Height = 0.0;
               int current = remainingTicks;
               remainingTicks = current - 1;
               return remainingTicks > 0;
            });
         };
      if (isPreview)
      {
         Label noticeLabel = new __xx_xx___xx_xx__xx___(
            WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(
               Decode("", "(/ý\u0088ÌÐ")));
         noticeLabel.Font = noticeLabel.Font.WithWeight(FontWeight.Bold);
         content.PackStart(noticeLabel);
      }

      if (!hideSkipOption)
      {
         skipCheckBox = new __xx___xx_xx__xxxxxx(
            WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(
               isPreview
                  ? Decode("¼ifbz{\r\u007FA\\^2(z\u0014\u000C\u0005\t$\u0016êûÕèÄÍúÆÙ¥¿·ª",
                     "T\no+,HY")
                  : Decode("", "")));
         skipCheckBox.Toggled += delegate
         {
            if (isPreview)
            {
               __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._x____x__x__x_x_x__x_xxx =
                  skipCheckBox.State == CheckBoxState.On;
            }
            else
            {
               __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.__x____x_xx_x_x_x_ =
                  skipCheckBox.State == CheckBoxState.On ? version : null;
            }
         };
         content.PackStart(skipCheckBox);
      }
   }

   protected override void Dispose(bool disposing)
   {
      base.Dispose(disposing);
      notesViewer.Dispose();
   }

   private static string Decode(string data, string key)
   {
      char seed = (char) (key[0] + key[1] + key[2] +
                       key[3]);
      char[] chars = data.ToCharArray();
      for (int i = 0; i < chars.Length; i++)
         chars[i] = (char) (chars[i] ^ (seed + i * 7) % 255);
      return new string(chars);
   }
}
