namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x
{
  using System;
  using System.Threading.Tasks;
  using Xwt;

  internal class ExportBrainDialog : _x_x__x____x_x_xx_xx_x_
  {
    private readonly WelreLio._x______xxxx_x_x__x_xx_.___x_x____xxx___x__xxxxx source;

    private string filePath;
    private bool secondOptionSelected;
    private TextEntry pathEntry;
    private Button browseButton;
    private Button saveButton;

    public ExportBrainDialog(
      WelreLio._x______xxxx_x_x__x_xx_.___x_x____xxx___x__xxxxx source)
    {
      this.source = source;
      this.filePath = this.CreateDefaultFilePath();

      this.BuildUi();
    }

    private void OnBrowseClicked(
      object sender,
      EventArgs e)
    {
      var dialog = new SaveFileDialog();
      dialog.InitialFileName =
        System.IO.Path.
          GetFileName(this.filePath);

      if (dialog.Run(______xxxxx__x____xxxxxx.MainWindow)) {
        this.filePath =
          dialog.FileName;
        if (
          !this.filePath.
            EndsWith(
              ___xx_x_x_x_x__xx____x__._x_xx__xx__x___x___x_x_.DatabaseFolderHelpers._x_xxx_x__xx_x___xxx__,
              StringComparison.Ordinal)) {
          this.filePath +=
            ___xx_x_x_x_x__xx____x__._x_xx__xx__x___x___x_x_.DatabaseFolderHelpers._x_xxx_x__xx_x___xxx__;
        }

        this.pathEntry.Text =
          this.filePath;
      }
    }

    private void OnCloseClicked(
      object sender,
      EventArgs e)
    {
      this.Close();
    }

    private void OnSaveClicked(
      object sender,
      EventArgs e)
    {
      var directory =
        System.IO.Directory.
          GetParent(this.filePath).
          FullName;
      if (System.IO.Directory.Exists(directory)) {
        _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx.
          _xx__xxxx_xxx__xx_x_x__ =
            directory;
      }

      WelreLio._xxxxxx__xx__xx_xxxxxx._xxx_x____x_xxxxxx_xx_x_.
        EnableExceptionLogging(
          System.Threading.Tasks.Task.Run(
            () => _x__x_x_xx____x____xx_xx.___xxx__x_xx_xxx_x_xx__x.
              _____xxx_xx_x__x_xx__<WelreLio._x______xxxx_x_x__x_xx_._xx_x_xxx__xxxxxxxxx___x>().
              _____xx_x_x_x___xx_x_x_(
                this.source._x_x____x__x__xx_x__xxx_,
                this.filePath,
                this.secondOptionSelected,
                null)));
      this.Close();
    }

    private string CreateDefaultFilePath()
    {
      var directory =
        _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx.
          _xx__xxxx_xxx__xx_x_x__;
      if (directory == null) {
        directory =
          System.IO.Directory.GetParent(
            _x__x_x_xx____x____xx_xx.
              _xx__xx_x_____x__x___xxx._x___xx__x_xx_x_x).FullName;
      }

      var fileName =
        WelreLio._xxxxxx__xx__xx_xxxxxx.__x__xxx_xxxxxx_x__xx__x.
          _x___xxx_x__x_xx_xx___(
            this.source.
              _x__x_____x_x_xxx_____xx, false, true) 
        + DecodeFileNameText(
          "¾",
          "äTüh\u0001:k") 
        + System.DateTime.Now.ToString(
          DecodeFileNameText(
            "êãØÑ\u0082ûðé¯¶",
            "GY8ºt¨ÝÝ"));

      var basePath = 
        System.IO.Path.Combine(
          directory, 
          fileName);

      var path =
        basePath +
        WelreLio.___xx_x_x_x_x__xx____x__.
          _x_xx__xx__x___x___x_x_.
          DatabaseFolderHelpers.
          _x_xxx_x__xx_x___xxx__;

      if (System.IO.File.Exists(path)) {
        var counter = 0;
        do {
          path =
            basePath +
            DecodeFileNameText(
              "¬»", 
              "wü¦q;\u0018U") +
            ++counter +
            DecodeFileNameText(
              "¼",
              "°Ü~\u0089!âòkc\u001B\u001BúÀ") +
            WelreLio.___xx_x_x_x_x__xx____x__.
              _x_xx__xx__x___x___x_x_.
              DatabaseFolderHelpers.
              _x_xxx_x__xx_x___xxx__;
        }
        while (System.IO.File.Exists(path));
      }

      return path;
    }

    private static string DecodeFileNameText(
      string text,
      string key)
    {
      var seed =
        (char)(
          key[0] +
          key[1] +
          key[2] +
          key[3]);

      var chars =
        text.ToCharArray();
      for (var index = 0;
           index < chars.Length;
           index++) {
        chars[index] =
          (char)(chars[index] ^
                 (char)(
                   (seed +
                    index * 7) % 0xFF));
      }

      return new string(chars);
    }

    private void BuildUi()
    {
      this.Title =
        ___xx_x_x_x_x__xx____x__.
          _x__x_xxx_x_xxx_xx_x__.
          _xxx____x_x_x_xxxx__(
            DecodeUiText(
              "©\u009D\u009Aoev6Z^][I6g\u0004>*\t\t",
              "Á\u0006WÎù"),
            0,
            false);
      this.Width = 600;
      this.Height = 300;
      this.Padding = 0;

      var mainBox = new VBox
      {
        Margin = 15,
      };
      this.Content = mainBox;

      var descriptionLabel = new _xxxx_x___xx_xxxxx___xxx(
        ___xx_x_x_x_x__xx____x__.
          _x__x_xxx_x_xxx_xx_x__.
          _xxx____x_x_x_xxxx__(
            DecodeUiText(
              "",
              "\u009Eí6\u001Bµ^Ó\u0097s"),
            0,
            false))
      {
        Wrap = WrapMode.Word,
      };

      mainBox.
        PackStart(descriptionLabel);

      var optionsLabel = new _xxxx_x___xx_xxxxx___xxx(
        ___xx_x_x_x_x__xx____x__.
          _x__x_xxx_x_xxx_xx_x__.
          _xxx____x_x_x_xxxx__(
            DecodeUiText(
              "áÅÒÖ®¯á\u0093¥\u0094\u0084\u0080\u008D/IluxWXqV.3<:0",
              "\u0099â&\u0003*À±2:lÙ"), 
            0, 
            false))
      {
        MarginTop = 15,
      };
      optionsLabel.Font = optionsLabel.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);

      mainBox.
        PackStart(optionsLabel);

      var optionsBox = new VBox
      {
        Margin = 20,
        MarginTop = 13,
        MarginBottom = 0,
      };

      mainBox.
        PackStart(optionsBox);

      var firstOption = new __x_x__x_xx_xxxxx_x__(
        ___xx_x_x_x_x__xx____x__.
          _x__x_xxx_x_xxx_xx_x__.
          _xxx____x_x_x_xxxx__(
            DecodeUiText(
              "+\u001F\u001Cèäõ·åßÞÚÎ·ä\u009E¶³\u009F½\u0091\u0089ncelzBxG^0:",
              ""),
            0,
            false));

      var secondOption = new __x_x__x_xx_xxxxx_x__(
        ___xx_x_x_x_x__xx____x__.
          _x__x_xxx_x_xxx_xx_x__.
          _xxx____x_x_x_xxxx__(
            DecodeUiText(
              "¿jk}wx\u0008hLK-;$y\u001F\u000B\u0015&\täú",
              ""), 
            0, 
            false))
      {
        Group = firstOption.Group,
      };

      optionsBox.
        PackStart(firstOption);
      optionsBox.
        PackStart(secondOption);

      firstOption.Group.ActiveRadioButtonChanged += (sender, e) =>
        {
          this.secondOptionSelected =
            firstOption.Group.ActiveRadioButton == secondOption;
        };

      var locationLabel = new _xxxx_x___xx_xxxxx___xxx(
        ___xx_x_x_x_x__xx____x__.
          _x__x_xxx_x_xxx_xx_x__.
          _xxx____x_x_x_xxxx__(
            DecodeUiText(
              "x*+=78H(\u000C\u000Bíûä¹ÒÊÏÒÎ¨§¡",
              "CÖ^ÃPwB\u0093"),
            0,
            false))
      {
        MarginTop = 15,
      };
      locationLabel.Font = locationLabel.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);

      mainBox.
        PackStart(locationLabel);

      var locationBox = new HBox
      {
        Margin = 20,
        MarginTop = 13,
      };

      mainBox.
        PackStart(locationBox);

      this.pathEntry = new ___xxxxx_x__x__x__xx__x_();
      this.pathEntry.Text =
        this.filePath;
      if (___xx_x_x_x_x__xx____x__._xxx__xx_x_xxx_x__xxx_x_.____xx__x_xxxx_xx__x) {
        this.pathEntry.MarginTop = 5;
        this.pathEntry.MarginBottom = 7;
      }

      this.pathEntry.ReadOnly = true;
      locationBox.PackStart(this.pathEntry, true);
      this.browseButton = new ______x_xx____x__x__xx_(
        ___xx_x_x_x_x__xx____x__.
          _x__x_xxx_x_xxx_xx_x__.
          _xxx____x_x_x_xxxx__(
            DecodeUiText(
              "" + (char)(309 - 210) + (char)(65 - 16) + "i" + (char)(44 - 20) + (char)(19 - 9) +
              ((char)(135 - 55)),
              "¦06J;\u0010" + (char)(245 - 163)),
            0,
            false));
      this.browseButton.Clicked += this.OnBrowseClicked;
      if (___xx_x_x_x_x__xx____x__._xxx__xx_x_xxx_x__xxx_x_.____xx__x_xxxx_xx__x) {
        this.browseButton.MarginTop = 1;
      }

      locationBox.PackEnd(this.browseButton);

      var buttonBox = new HBox();
      mainBox.PackEnd(buttonBox);

      var closeButton = new ______x_xx____x__x__xx_(
        ___xx_x_x_x_x__xx____x__.
          _x__x_xxx_x_xxx_xx_x__.
          _xxx____x_x_x_xxxx__(
            DecodeUiText(
              "ñÏµ¼\u00A0¸ó§\u008A\u009C\u009Add",
              ""),
            0,
            false));
      this.saveButton = new ______x_xx____x__x__xx_(
        ___xx_x_x_x_x__xx____x__.
          _x__x_xxx_x_xxx_xx_x__.
          _xxx____x_x_x_xxxx__(
            DecodeUiText(
              "EanzrC\u0005wA0(<!r!\u000B\u0012\u0013\nö",
              "ËF\u001FÏì©IïÍQ³"),
            0,
            false));

      if (___xx_x_x_x_x__xx____x__._xxx__xx_x_xxx_x__xxx_x_.____xx__x_xxxx_xx__x) {
        buttonBox.PackEnd(this.saveButton);
        buttonBox.PackEnd(closeButton);
      }
      else {
        buttonBox.PackEnd(closeButton);
        buttonBox.PackEnd(this.saveButton);
      }

      closeButton.Clicked += this.OnCloseClicked;
      this.saveButton.Clicked += this.OnSaveClicked;
    }

    private static string DecodeUiText(
      string text,
      string key)
    {
      var seed =
        (char)(
          key[0] +
          key[1] +
          key[2] +
          key[3]);

      var chars =
        text.ToCharArray();
      for (var index = 0;
           index < chars.Length;
           index++) {
        chars[index] =
          (char)(chars[index] ^
                 (char)(
                   (seed +
                    index * 7) % 0xFF));
      }

      return new string(chars);
    }
  }
}
