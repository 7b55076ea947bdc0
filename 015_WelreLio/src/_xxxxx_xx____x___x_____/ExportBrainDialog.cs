using System;
using Xwt;
using Xwt.Drawing;
using System.Threading.Tasks;
using System.IO;
using WelreLio._xxxxxx__x_xxxxx__xxx__;

namespace WelreLio._xxxxx_xx____x___x_____
{
    internal class ExportBrainDialog : _xxx_x_x_xx_xxx__x______
    {
        private readonly ___xxxx____x___x___xx_x_.OpenBrainInfo _source;
        private string _filePath;
        private bool _useSecondOption;
        private TextEntry _filePathEntry;
        private Button _browseButton;
        private Button _okButton;

        public ExportBrainDialog(___xxxx____x___x___xx_x_.OpenBrainInfo source)
        {
            _source = source;
            _filePath = GetDefaultFilePath();
            BuildLayout();
        }

        private void OnBrowseClicked(object sender, EventArgs args)
        {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.InitialFileName = Path.GetFileName(_filePath);
            if (dialog.Run(_xx_x___xxx__x_x_x_xx_x_.Current))
            {
                _filePath = dialog.FileName;
                if (!_filePath!.EndsWith(_xxxxxx__x_xxxxx__xxx__.__xx___xxxx__xx___xxx_x.FileUtils.__x_x_x____x____x___xx_, StringComparison.Ordinal))
                {
                    _filePath += _xxxxxx__x_xxxxx__xxx__.__xx___xxxx__xx___xxx_x.FileUtils.__x_x_x____x____x___xx_;
                }
                _filePathEntry.Text = _filePath;
            }
        }

        private void OnCancelClicked(object sender, EventArgs args)
        {
            Close();
        }

        private void OnOkClicked(object sender, EventArgs args)
        {
            string folder = Directory.GetParent(_filePath)!.FullName;
            if (Directory.Exists(folder))
            {
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._xx__x_x__x_x_xxxxxxx_x_ = folder;
            }

            _x_xxxx___xx_xx_xx_x_._xx_xx_x_x_______xx__x_.EnableExceptionLogging(
                Task.Run(() => _x_xxx____x___x__x_____x.__xxxxx____x____xx___xx.____x__xxxx_xx_xx_xxxx<___xxxx____x___x___xx_x_._xx____xx__x_xx__xxx__xx>().______xx_________x__xx_(_source.AccessContext, _filePath, _useSecondOption)));

            Close();
        }

        private string GetDefaultFilePath()
        {
            string folder = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._xx__x_x__x_x_xxxxxxx_x_ ?? Directory.GetParent(_x_xxx____x___x__x_____x.__xxx__xx__xxx_xx__x.BrainsDirectory)!.FullName;
            string name = _x_xxxx___xx_xx_xx_x_.__x_x_x__xx_____xxxx_x_x.__x__xx__xx_xx__x___x_x(_source.Name, false, true) + DecodeString("å", "@çZCF\u001F") + DateTime.Now.ToString(DecodeString("", ""));
            string basePath = Path.Combine(folder, name);
            string path = basePath + _xxxxxx__x_xxxxx__xxx__.__xx___xxxx__xx___xxx_x.FileUtils.__x_x_x____x____x___xx_;

            if (File.Exists(path))
            {
                int counter = 0;
                do
                {
                    path = string.Concat(basePath, DecodeString("M\\", "]Æ\u00AD\u009B\u0087lØkä}\nöx\u0013þ"), ++counter, DecodeString("¨", "\u009E7\u0007¤_ÑÁ\u0013o×\u001B3î¡E"), _xxxxxx__x_xxxxx__xxx__.__xx___xxxx__xx___xxx_x.FileUtils.__x_x_x____x____x___xx_);
                } while (File.Exists(path));
            }

            return path;
        }

        private static string DecodeString(string value, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }

        private void BuildLayout()
        {
            Title = _x___x_xx____xxx_x_xxx__.GetText(DecodeText("\u0087£°´°\u0081Ã±\u0083secl1rD@W'", "}¼6SdÝ\u0005"), 0);
            Width = 600;
            Height = 300;
            Padding = 0;

            VBox mainBox = new VBox
            {
                Margin = 15
            };
            Content = mainBox;

            _xxxx__xxx_xx_____xxx_ descriptionLabel = new _xxxx__xxx_xx_____xxx_(
                _x___x_xx____xxx_x_xxx__.GetText(DecodeText("ÑõÂÆÞß\u0091\u0083µ¤´\u0090\u009DÞ¿\u009Bj}@~Z]", "\u008BÑ\u0013%Y\u000Bñ"), 0))
            {
                Wrap = WrapMode.Word
            };
            mainBox.PackStart(descriptionLabel);

            Label optionsLabel = new _xxxx__xxx_xx_____xxx_(
                _x___x_xx____xxx_x_xxx__.GetText(DecodeText("", "\u0087\u0003«:Ò\u001A)?\u00ADU«Ã8"), 0))
            {
                MarginTop = 15
            };
            optionsLabel.Font = optionsLabel.Font.WithWeight(FontWeight.Bold);
            mainBox.PackStart(optionsLabel);

            VBox optionsBox = new VBox
            {
                Margin = 20,
                MarginTop = 13
            };
            optionsBox.MarginBottom = 0;
            mainBox.PackStart(optionsBox);

            _xx___x_xx_____xxx__xx firstOption =
                new _xx___x_xx_____xxx__xx(_x___x_xx____xxx_x_xxx__.GetText(DecodeText(
                    "", "z.»l©\u009B\u0006"), 0));

            _xx___x_xx_____xxx__xx secondOption =
                new _xx___x_xx_____xxx__xx(_x___x_xx____xxx_x_xxx__.GetText(DecodeText(
                    "pR#%?0p \u0014\u0003\u0015óü¡×óÝþÁÜ²", "(±hñ`Ü"), 0));

            secondOption.Group = firstOption.Group;

            optionsBox.PackStart(firstOption);
            optionsBox.PackStart(secondOption);
            firstOption.Group.ActiveRadioButtonChanged += (sender, args) =>
            {
                _useSecondOption = firstOption.Group.ActiveRadioButton == secondOption;
            };

            _xxxx__xxx_xx_____xxx_ fileLabel = new _xxxx__xxx_xx_____xxx_(
                _x___x_xx____xxx_x_xxx__.GetText(DecodeText(
                    "", ""), 0))
            {
                MarginTop = 15
            };
            fileLabel.Font = fileLabel.Font.WithWeight(FontWeight.Bold);
            mainBox.PackStart(fileLabel);

            HBox fileBox = new HBox
            {
                Margin = 20,
                MarginTop = 13
            };
            mainBox.PackStart(fileBox);

            _filePathEntry = new _x_xx_xxxx___x_xxx___xxx();
            _filePathEntry.Text = _filePath;
            if (AppDescription._x_x___xx__x_xxx_____x_)
            {
                _filePathEntry.MarginTop = 5;
                _filePathEntry.MarginBottom = 7;
            }
            _filePathEntry.ReadOnly = true;
            fileBox.PackStart(_filePathEntry, true);

            _browseButton = new ___x___xx_xxx_xx_x__x__x(_x___x_xx____xxx_x_xxx__.GetText(DecodeText("ó×¤\u00A0¼½Ï\u00AD\u0097\u0086\u0092wx=YIIAQX", "j.\"ü\u000BÕ\u0011"), 0));
            _browseButton.Clicked += OnBrowseClicked;
            if (AppDescription._x_x___xx__x_xxx_____x_) 
                { _browseButton.MarginTop = 1; } 
            fileBox.PackEnd(_browseButton);

            HBox buttonBox = new HBox();
            mainBox.PackEnd(buttonBox);

            ___x___xx_xxx_xx_x__x__x cancelButton = new ___x___xx_xxx_xx_x__x__x(_x___x_xx____xxx_x_xxx__.GetText(DecodeText("·\u0089p\u007F}w\u000EdO[_&&", "\u0093ÖØ²ãÍä»îjÂhåq0\u0018"), 0));
            _okButton = new ___x___xx_xxx_xx_x__x__x(_x___x_xx____xxx_x_xxx__.GetText(DecodeText("", "xCìº\u0019g"), 0));
            if (AppDescription._x_x___xx__x_xxx_____x_)
            {
                buttonBox.PackEnd(_okButton);
                buttonBox.PackEnd(cancelButton);
            }
            else
            {
                buttonBox.PackEnd(cancelButton);
                buttonBox.PackEnd(_okButton);
            }
            cancelButton.Clicked += OnCancelClicked;
            _okButton.Clicked += OnOkClicked;
        }

        private static string DecodeText(string value, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }
    }
}
