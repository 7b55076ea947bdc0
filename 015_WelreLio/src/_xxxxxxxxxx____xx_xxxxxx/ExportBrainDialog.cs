using System;
using System.IO;
using System.Threading.Tasks;
using Xwt;
using Xwt.Drawing;
using static WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x;
using WelreLio.____xx__x__x__x__x;
using WelreLio._xxx_x_x_xxx__xxxx__x_xx;
using WelreLio._x_x___x_xx_xx_xx______x;
using System.Runtime.CompilerServices;

namespace WelreLio._xxxxxxxxxx____xx_xxxxxx;

class ExportBrainDialog : ___xx_x_x_xxxxx__xxx_x_
{
    private readonly ___x__x_x_xx__x___x _brain;
    private string                  _filePath;
    private bool               _secondOptionSelected;

    private TextEntry  _pathEntry;
    private Button     _browseButton;
    private Button     _saveButton;

    public ExportBrainDialog(___x__x_x_xx__x___x brain)
    {
        _brain = brain;
        _filePath = BuildDefaultFilePath();
        BuildLayout();
    }

    private void OnBrowseClicked(object sender, EventArgs e)
    {
        var dialog = new SaveFileDialog();
        dialog.InitialFileName = System.IO.Path.GetFileName(_filePath);

        if (dialog.Run(__x_xx____xxx_x__xx___x.__x__x_xx_xx______xx___x))
        {
            _filePath = dialog.FileName;
            if (!_filePath.EndsWith(_xx_x__x_xxx_xx_xxx_.__xx___xx___xxxx__x____.___xxx____xxx_xx_xx_xx, StringComparison.Ordinal))
            {
                _filePath += _xx_x__x_xxx_xx_xxx_.__xx___xx___xxxx__x____.___xxx____xxx_xx_xx_xx;
            }
            _pathEntry.Text = _filePath;
        }
    }
        
    private void OnCancelClicked(object sender, EventArgs e)
    {
        Close();
    }

    private void OnSaveClicked(object sender, EventArgs e)
    {
        var folder = Directory.GetParent(_filePath).FullName;
        if (Directory.Exists(folder))
        {
            __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._xx__xx_xxx_xx_______x = folder;
        }
        _xxx_x__x___xxxxx____x__.EnableExceptionLogging(Task.Run(() => __x_x_xx____x____xx_x_x._x_xxxxxx_x__x___xxx_xxx.__xxx_x____xxxxxx__x_xxx<______xxxx_x_____x___x_>().__x_x_x_xxx__xxx___x_x__(_brain.__xx__xxxx___xx__xx__x_x, _filePath, _secondOptionSelected, null)));
        Close();
    }

    private string BuildDefaultFilePath()
    {
        var folder = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._xx__xx_xxx_xx_______x;
        if (folder == null) folder = Directory.GetParent(__x_x_xx____x____xx_x_x._x__x_xxx__x__x_xxxx__.__x_x_xx____x__xx___x_).FullName;
        var fileName = ______xx_xxxxx___x_x____._xx_x_xx____x__xxxx__x_x(_brain._xx__x_xx___x_x, false, true) +
                             Decode("ÿ", "") +
                             DateTime.Now.ToString(Decode("", ""));
        var basePath = System.IO.Path.Combine(folder,
                                                       fileName);
        var path = basePath + _xx_x__x_xxx_xx_xxx_.__xx___xx___xxxx__x____.___xxx____xxx_xx_xx_xx;
        if (File.Exists(path))
        {
            var counter = 0;
            do
            {
                path = basePath +
                                   Decode("]¬", "\u009B}?%¢\u0095â") + ++counter +
                                   Decode("z", "ô©ìÇÌ\u0010!~2¦") +
                                   _xx_x__x_xxx_xx_xxx_.__xx___xx___xxxx__x____.___xxx____xxx_xx_xx_xx;
            } while (File.Exists(path));
        }
        return path;
    }

    private static string Decode(string text, string key)
    {
        var seed = (char)(key[0] + key[1] + key[2] + key[3]);
        var chars = text.ToCharArray();
        for (var i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
        }
        return new string(chars);
    }

    private void BuildLayout()
    {
        Title = GetText(DecodeLabel("i]Z.&7y\u001B\u001D\u001C\u001C\u0008õ¦ÛÿéÈÎ", "LßI·<\u0007îF"));
        Width = 600;
        Height = 300;
        Padding = 0;
            
        var mainBox = new VBox
                                {
                                    Margin = 15,
                                };
            
        Content = mainBox;

        var introLabel = new ____x_x_xx_x_x_xxx__x__x(GetText(DecodeLabel("NxysIJ\u001A~:9?%*K$\u0016\u0016ñÜêîé", "N\u008Bø7[\u001A\"")))
                            {
                                Wrap = WrapMode.Word,
                            };
        mainBox.PackStart(introLabel);

        var optionsLabel = new ____x_x_xx_x_x_xxx__x__x(GetText(DecodeLabel("", "I5\u0080d")))
        {
            MarginTop = 15
        };
        optionsLabel.Font = optionsLabel.Font.WithWeight(FontWeight.Bold);
        mainBox.PackStart(optionsLabel);

        var optionsBox = new VBox
                              {
                                  Margin = 20,
                                  MarginTop = 13,
                                  MarginBottom = 0
                              };
        mainBox.PackStart(optionsBox);
            
        var firstOption = new ___xx_xx_xx_x_x___x_xxx_ ( GetText(DecodeLabel("ZLM_U&f\n.-\u000B\u0019\u0006WÏéâìÌÆØÜÑË²¨°\u008E\u0091\u008C\u0082\u0084", "¼¢\u0080>M`§ê<\u0084")));
        var secondOption = new ___xx_xx_xx_x_x___x_xxx_ ( GetText(DecodeLabel("", "Îº\u0018´7\u0082)"))) { Group = firstOption.Group};
        optionsBox.PackStart(firstOption);
        optionsBox.PackStart(secondOption);

        firstOption.Group.ActiveRadioButtonChanged += (sender, e) =>
        {
            _secondOptionSelected = firstOption.Group.ActiveRadioButton == secondOption;
        };
            
        var fileLabel = new ____x_x_xx_x_x_xxx__x__x(GetText(DecodeLabel("", "vãR¿\u0011°»")))
        {
            MarginTop = 15
        };
        fileLabel.Font = fileLabel.Font.WithWeight(FontWeight.Bold);
        mainBox.PackStart(fileLabel);

        var fileBox = new HBox
                              {
                                  Margin = 20,
                                  MarginTop = 13
                              };
        mainBox.PackStart(fileBox);

        _pathEntry = new _____xx_xxxx______xx_xx
                              {
                                Text = _filePath
                              };
        if ( global::WelreLio.AppInfo.Features.UseSolidControlBackgrounds )
        {
            _pathEntry.MarginTop = 5;
            _pathEntry.MarginBottom = 7;
        }

        _pathEntry.ReadOnly      = true;
        fileBox.PackStart(_pathEntry, true);

        _browseButton          = new _x_x_xx__x_xxxx_x__xxxxx(GetText(DecodeLabel("", "(ñUî½\u009Eº*¯ÌõR\u0010")));
        _browseButton.Clicked += OnBrowseClicked;
        if ( global::WelreLio.AppInfo.Features.UseSolidControlBackgrounds ) _browseButton.MarginTop = 1;
        fileBox.PackEnd(_browseButton);

        var buttonBox = new HBox();
        mainBox.PackEnd(buttonBox);
            
        var cancelButton = new _x_x_xx__x_xxxx_x__xxxxx(GetText(DecodeLabel("©\u0087\u008Duga8^EEQ\\,", "³hÖø\u0007X®¢`")));

        _saveButton = new _x_x_xx__x_xxxx_x__xxxxx(GetText(DecodeLabel("\u0003'40\u000C\r_=\u0007öâæï\u008CëÑÔÕ°¼", "¨Dép\u0093È\u000EÈý")));

        if ( global::WelreLio.AppInfo.Features.UseSolidControlBackgrounds )
        {
            buttonBox.PackEnd(_saveButton);
            buttonBox.PackEnd(cancelButton);
        }
        else
        {
            buttonBox.PackEnd(cancelButton);
            buttonBox.PackEnd(_saveButton);
        }

        cancelButton.Clicked += OnCancelClicked;
        _saveButton.Clicked += OnSaveClicked;
    }

    private static string DecodeLabel(string text, string key)
    {
        var seed = (char)(key[0] + key[1] + key[2] + key[3]);
        var chars = text.ToCharArray();
        for (var i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
        }
        return new string(chars);
    }
}
