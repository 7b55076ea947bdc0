using System;
using System.IO;
using Ixlerio;
using Xwt;

namespace WelreLio._x_x_x_________xx_____x {
	public class FileDetailsDialog : _x__xxx___xxx_xx__x_x_ {
		private        string                                                                                                                                                        _filePath;
		private        _x_____x__xxxxx_x___x.__x__xxxx__xxxxx___x___                                                                                                                 _contentEditor;
		private        ______x___x_x_xx__xx___x                                                                                                                                       _entry;
		private        __xx___xx_xx__xxxxxx                                                                                                                                           _confirmCheckBox;
		public         string                                                                                                                                                       _xx___x__x_____xxx__x___ => _contentEditor.SearchText;

		public         string                                                                                                                                                   __x_xx__x__x_xxxx_x_xxxx => _entry.Text;

		private const int                                                                                                                                                       DialogWidth = 540;

		public FileDetailsDialog(string filePath)
		{
			_filePath = filePath;
			BuildUi();
		}

		private void BuildUi()
		{
			string fullname = Path.GetFileName(_filePath);
			Title = _xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Unscramble("", "\u0013\u00A0÷0ÅtQó\u0018[="), fullname);
			_x____x_xx_xxxx_xxx_xx(_xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Unscramble("[OLXT%g\u00159=\u0017\u0015\u0003\u000E¯ÍáõïÝÛÆ", ""), 0, false), OnOk);
			_xx_x___x__x_xx_____xxx_.Sensitive = false;
			___x_____xxxx__x__x_xx__(_xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Unscramble("", ""), 0, false), delegate {
				Close();
			});
			VBox
				vBox = new VBox();
			Label
				contentLabel = new __xx_xx___xx_xx__xx___(_xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Unscramble("ÒôÅÇÝÞî\u0082\u00A0¶®\u009A\u009A\u0085ÖPuaxlW", "`uTl(¤¿"), 0, false) + Unscramble("¬", "£ÁÌdA\u00089"))
				{
					WidthRequest = 80
				};
			HBox
				hBox = new HBox();
			hBox.PackStart(contentLabel);
			_contentEditor = new _x_x_x_________xx_____x._x_____x__xxxxx_x___x.__x__xxxx__xxxxx___x___((Ixlerio._x_xx__xxxx_x__x__x___.__x___xxxx__xxxx_x___x_)2, false, false, false)
			{
				WidthRequest = 400,
				HeightRequest = 200
			};
			_contentEditor._x__x_xxx__xx__x_x_x_._x__xx_xxxxx_xxxx_x__xx_(20, 20, 5, 200);
			_contentEditor._xx_x__x_xx_xxx__xx_xx__ = _xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Unscramble("", "@Xn©c"), 0, false);
			_contentEditor._x__x_xxx__xx__x_x_x_._xx_x__________xxxx___ = false;
			FrameBox
				frameBox = new FrameBox(_contentEditor)
				{
					BorderWidth = 1,
					BorderColor = _xxx__xx__x_xxxxxxxx_x__._xx__x_xx___x_xx____
				};
			hBox.PackStart(frameBox);
			vBox.PackStart(hBox);
			hBox = new HBox();
			Label entryLabel = new __xx_xx___xx_xx__xx___(_xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Unscramble("NxysIJ\u001A~,*\"..\u0011B#\u001BòûøùïÀ", ""), 0, false) + Unscramble("D", "È!\u009DöÛe£"))
			{
				WidthRequest = 80
			};
			hBox.PackStart(entryLabel);
			_entry = new ______x___x_x_xx__xx___x
			{
				WidthRequest = 400
			};
			hBox.PackStart(_entry);
			vBox.PackStart(hBox);
			_confirmCheckBox = new __xx___xx_xx__xxxxxx(_xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Unscramble("gCPTP!c\u00115\u0001\u001B\t\u0007\n«ÏüôÇÁÝÛÜ°¢½·", ""), 0, false))
			{
				MarginLeft = 80
			};
			_confirmCheckBox.State = CheckBoxState.Off;
			_confirmCheckBox.Toggled += delegate {
				UpdateOkSensitivity();
			};
			_entry.Changed += delegate {
				UpdateOkSensitivity();
			};
			vBox.PackStart(_confirmCheckBox);
			Content = vBox;
			Width = DialogWidth;
			Shown += OnShown;
		}

		private static string Unscramble(string text, string key)
		{
			char  seed  = (char)(key[0] + key[1] + key[2] + key[3]);
			char[]
				array = text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ (seed + i * 7) % 255);
			}

			return new string(array);
		}

		private void OnShown(object sender, EventArgs args)
		{
			_contentEditor.SetFocus();
		}

		private void UpdateOkSensitivity()
		{
			_xx_x___x__x_xx_____xxx_.Sensitive = _entry.Text.Length > 0 && _confirmCheckBox.State == CheckBoxState.On;
		}

		private void OnOk()
		{
			_xxxxx_xxxxx_x_x___xxx__ = _xx_x___x__x_xx_____xxx_.Label;
			Close();
		}
	}
}
