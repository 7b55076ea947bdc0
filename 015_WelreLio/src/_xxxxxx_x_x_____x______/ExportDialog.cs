/*
 * Lets the user choose an output path and one of two radio options, then starts an export in the
 * background and closes. The constructor computes a default file path that does not collide with
 * an existing file, then builds the layout. Browse can replace the path and adds a fixed extension
 * if it is missing, and the radio group keeps _secondOptionSelected current. Export stores the
 * chosen folder, which CreateDefaultFilePath reads first for later default paths. It then hands
 * the source, path and option flag to an object looked up by type on a worker task, and closes
 * without waiting. The Cancel and Export buttons sit in their own row inside Content, not in
 * CustomDialog's button bar, so the base class shows Content without wrapping it.
 */
using System;
using System.IO;
using Xwt;
using System.Threading.Tasks;

namespace WelreLio._xxxxxx_x_x_____x______
{
	internal class ExportDialog : CustomDialog
	{

		private string _filePath;
		/// <summary>
		/// False means the first option. Only the radio group handler set up in BuildLayout changes
		/// this value.
		/// </summary>
		private bool _secondOptionSelected;
		private readonly ____xxxxx_x_x__x_x___._xxxx____x_xx__xx____x _source;

		private TextEntry _pathEntry;
		private Button _browseButton;
        private Button _exportButton;
       
        public ExportDialog(____xxxxx_x_x__x_x___._xxxx____x_xx__xx____x source)
        {
            _source = source;
            // The path must exist before BuildLayout, which puts it into _pathEntry.
            _filePath = CreateDefaultFilePath();

            BuildLayout();
        }

        
        /// <summary>
        /// The save dialog is seeded with the file name only. The path changes only when the user
        /// confirms.
        /// </summary>
        private void OnBrowseClicked(object sender, EventArgs e) 
		{
			SaveFileDialog dialog = new SaveFileDialog
			{
				InitialFileName = Path.GetFileName(_filePath)
			};

			if (dialog.Run(_x_xxx_xxx___xx___xxxxx_._______x_x_x_xx__xx__xxx))
			{
				_filePath = dialog.FileName;

				// The comparison is ordinal, so letter case matters when deciding whether the
				// extension is already present.
				if (!_filePath.EndsWith(
					_x__xx_xxx___x_xxxxx__xx.____x____x___xx_x_____x_._x_xxx___x____x_xxx_x_x_.__xx____x______xxxxx___, 
					StringComparison.Ordinal))
				{
					_filePath += 
					_x__xx_xxx___x_xxxxx__xx.____x____x___xx_x_____x_._x_xxx___x____x_xxx_x_x_.__xx____x______xxxxx___;
				}

				_pathEntry.Text = _filePath;
			}
		}

        private void OnCancelClicked(object sender, EventArgs e) { Close(); }

		private void OnExportClicked(object sender, EventArgs e) 
        {
			// The folder is remembered only if it exists.
			var directory = Directory.GetParent(_filePath).FullName;

			if (Directory.Exists(directory))
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.__xxx_xxxxxx___x_x_xx_x = directory;

			// The export runs on the thread pool. The task is passed to EnableExceptionLogging and
			// not awaited, so Close runs at once.
			__xxx__x_x_xxx__xx_xx_xx._xx_x_x__x___x_x_xxx__x_.EnableExceptionLogging(Task.Run(() =>
			{
				___xxxx_x_x_xx__x_____x._x_x__x_xx_x_x__x_____x._______xxx_x_x_xx_x__<____xxxxx_x_x__x_x___._x_xxxx___x_xxx_xx_x_x>().
					__xx_x__xx_____xx__xx_(
						_source.____x_x__x_x_xxxxx_x_x_, 
						_filePath, 
						_secondOptionSelected,
						null);
			}));

			Close();
        }

        /// <summary>
        /// The path is built from the folder, a name derived from the source, a separator, a
        /// timestamp and the extension. The folder is the remembered export folder or, failing
        /// that, the parent of another stored path.
        /// </summary>
        private string CreateDefaultFilePath()
        {
            string folder = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.__xxx_xxxxxx___x_x_xx_x 
                ?? Directory.GetParent(___xxxx_x_x_xx__x_____x._x_xx___xx_xxxxxxxx___x_.__xxxxx__xx___x_x__xxx__).FullName;
            string fileName = __xxx__x_x_xxx__xx_xx_xx.____xxxxxx_x__xx________.__x_x_xxx_____xxxxx_x_(_source.__x__xx_____xx_x_xx___, false, true)
                                    + Unscramble("S", ":î¼\u008DM") + DateTime.Now.ToString(Unscramble("", ""));
            string basePath = Path.Combine(folder, fileName);
            string path = basePath + _x__xx_xxx___x_xxxxx__xx.____x____x___xx_x_____x_._x_xxx___x____x_xxx_x_x_.__xx____x______xxxxx___;

			// On a collision, a counter starting at 1 is inserted before the extension and
			// increased until the file does not exist. For example, if the plain path and the path
			// with 1 both exist, the path with 2 is returned.
			if (File.Exists(path))
			{
				var counter = 0;

				do
				{
					path = 
						basePath + Unscramble("\u001Ck", "\u0096D/2Äv\u0015") + 
						++counter + Unscramble("k", "\u000FÍþf\u00ADdÅAÏr") + 
						_x__xx_xxx___x_xxxxx__xx.____x____x___xx_x_____x_._x_xxx___x____x_xxx_x_x_.__xx____x______xxxxx___;
				}

				while (File.Exists(path));
			}

			return path;
        }

        /// <summary>
        /// This is a private copy of CustomDialog's Unscramble: each char is XORed with (seed + 7i)
        /// % 255, and key needs at least four chars.
        /// </summary>
        private static
		string Unscramble(string text, string key)
        {
			var seed = ((char)(key[0] + key[1] + 
			                   key[2] + key[3]));
            char[] chars = text.ToCharArray();

			for (int i = 0; i < chars.Length; ++i)
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));

            return new string(chars);
        }

    private void BuildLayout()
    {
		Title = _x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(UnscrambleText("WeaPKiYU[n[o^aioxmÐíÕýÿøäà¥", "xgÙ="), 0, false);
		// The size is fixed at 600 by 300, because the base constructor makes the dialog
		// non-resizable.
		Width = 600;
		Height = 300;
		Padding = 0;

		var mainBox = new VBox() { Margin = 15 };
		Content = mainBox;

		var introLabel = new __x_xx_x_x__xxxxxxxx___x(
			_x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(UnscrambleText("DnoysD\u0004t@O)? u*\u000C\u001C\u0007*àôç", "¸æ°É\u009E"), 0, false))
		{ 
			Wrap = WrapMode.Word
		};

		mainBox.PackStart(introLabel);

		var optionsLabel = new __x_xx_x_x__xxxxxxxx___x(
			_x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(UnscrambleText("³À½×ÅÅð£\u0015\x000F.\x0019\x001D\x0007Jj\r\x0011\u0003\x000F\x000Fz{mh", "-\u0088!¥¿Ù\u008Cß^Ù_Z"), 0, false)) 
		{ MarginTop = 15 };
		optionsLabel.Font = optionsLabel.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);

		mainBox.PackStart(optionsLabel);

		VBox optionsBox = new VBox
		{
			Margin = 20,
			MarginTop = 13,
			MarginBottom = 0
		};

		mainBox.PackStart(optionsBox);

		var firstOption = new __x_xxx_x_xx_xx___xxx_x_(
			_x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(UnscrambleText("¬\u0086\u0097\u0091jk=_YX@DIj\u0004<5\u00197\u000B\u0007\u0011êþåýûóÞÑÉ±", "XÈ¶\x0012Þ÷ÈüÿÔ\u0010Î÷éøÖ"), 0, false));
        var secondOption = new __x_xxx_x_xx_xx___xxx_x_(
			_x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(UnscrambleText("2,'\"¿35â\x008C³¿²",
			"Síø¸·\x001a\u0010í\x001f²×])ÂÊ°\u0015\x0010Ý`l\x0016"), 0, false));

        // Sharing the first button's group makes the two options mutually exclusive.
        secondOption.Group = firstOption.Group;

			optionsBox.PackStart(firstOption);
			optionsBox.PackStart(secondOption);

			// Each change of the active button recomputes the flag, so it is true only while the
			// second option is active.
			firstOption.Group.ActiveRadioButtonChanged += (sender, e) =>
				_secondOptionSelected = (firstOption.Group.ActiveRadioButton == secondOption);

			var pathLabel = new __x_xx_x_x__xxxxxxxx___x(
				_x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(UnscrambleText("ñÕ¢¦¾¿ñ£\u0095\u0084\u0094q~?TpEL@R-'",
				" hlÀ\u0017\u0097 "), 0, false))
			{
				MarginTop = 15
			};
			pathLabel.Font = pathLabel.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);

			mainBox.PackStart(pathLabel);

			var pathBox = new HBox
			{
				Margin = 20,
				MarginTop = 13
			};

			mainBox.PackStart(pathBox);

			_pathEntry = new ____x_x_____xxx_xx_xx___
			{
				Text = _filePath,
			};

			if (_x__xx_xxx___x_xxxxx__xx.__xxx_xxx___x_x_____xxx_.IsMac)
			{
				_pathEntry.MarginTop = 5;
				_pathEntry.MarginBottom = 7;
			}

			// Read-only means the path can change only through Browse, which enforces the
			// extension.
			_pathEntry.ReadOnly = true;
			pathBox.PackStart(_pathEntry, true);

			_browseButton = new ___x__xxxx_x_x___xxx_xx_(
				_x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(UnscrambleText("ëæÛÞÖÙ\u0012, ²±\u000521\tE'/7-h-","Ìä¿Y@>Î ãíîüðþÿ+B:\u0004"), 0, false));

			_browseButton.Clicked += OnBrowseClicked;

			if (_x__xx_xxx___x_xxxxx__xx.__xxx_xxx___x_x_____xxx_.IsMac)
				_browseButton.MarginTop = 1;

			pathBox.PackEnd(_browseButton);

			var buttonRow = new HBox();
			// PackEnd places this row at the bottom of mainBox.
			mainBox.PackEnd(buttonRow);

			var cancelButton = new ___x__xxxx_x_x___xxx_xx_(
				_x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(UnscrambleText(
					"_fabl±\u0081·³¼»Á}AHAFCFdUddq\u0006wwqqe\u0012~\x007f{y\u0005ch`o", "HKOir~³×Ý\u0012\u000E"), 0, false));

			_exportButton = new ___x__xxxx_x_x___xxx_xx_(
				_x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(UnscrambleText("\0\"35\u000F\0@0\u0004óåãì±äÌ×Ð·¹",
				"ÚÎÑÝÒæîâÀ®Ê\u0003æÝçìÇ\u008A"), 0, false));

		// PackEnd fills from the right, so the first button packed is the rightmost. On Mac,
		// Export is rightmost with Cancel to its left; elsewhere, Cancel is rightmost.
		if (_x__xx_xxx___x_xxxxx__xx.__xxx_xxx___x_x_____xxx_.IsMac)
		{
			buttonRow.PackEnd(_exportButton);
			buttonRow.PackEnd(cancelButton);
		}
		else
		{
			buttonRow.PackEnd(cancelButton);
			buttonRow.PackEnd(_exportButton);
		}

		cancelButton.Clicked += OnCancelClicked;
		_exportButton.Clicked += OnExportClicked;
	}

	/// <summary>
	/// This is a third identical copy of the XOR routine: the seed is the sum of key[0] to key[3],
	/// and the mask is (seed + 7i) % 255.
	/// </summary>
	private static 
	string UnscrambleText(string text, string key)
	{
		var seed = ((char)(key[0] + key[1] + 
		                   key[2] + key[3]));
		char[] chars = text.ToCharArray();

		for (int i = 0; i < chars.Length; ++i)
			chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));

		return new string(chars);
	}
}
}
