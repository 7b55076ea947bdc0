/*
 * Confirmation dialog built around a mailto string: the title shows the part after its last path
 * separator, and the body holds a plain-text editor, a URL entry and a checkbox. OK stays disabled
 * until the URL entry has text and the checkbox is on, and both controls re-check that state
 * whenever they change. OK copies its own label into _disableValue and closes; cancel only closes.
 * The public properties read the editor's Label and the URL entry's text.
 */
using Xwt;
using WelreLio.Sys;
using Ixlerio;

namespace WelreLio
{
    public class DialogMailTo : DialogBase
    {
        /// <summary>
        /// The current cmdLine.
        /// </summary>
        public string currentCmdLine {
            get { return _cmdLine.Label; }
        }

        /// <summary>
        /// Gets the m url.
        /// </summary>
        /// <value>The m url.</value>
        public string mUrl {
            get { return _mUrl.Text; }
        }

        string _mailofUrl;
		int _width=540;
        checkBoxEx _disable;
        inputBox _mUrl;
        EditControls.richTextEdit _cmdLine;
		
		/// <summary>
		/// Constructor for MailTo Dialog
		/// </summary>
		/// <param name="mailofUrl">Mailto url.</param>
		public DialogMailTo(string mailofUrl)
		{
			_mailofUrl = mailofUrl;
			WindowInit();
		}
		
        /// <summary>
        /// UI init.
        /// </summary>
		void WindowInit()
		{
            // Path.GetFileName keeps only the text after the last directory separator and is
            // passed as a format argument to the translated title.
            string title = System.IO.Path.GetFileName(_mailofUrl);
			Title = Helper._Translate(_("x*+=78H(\u001A\u0018ððàã°ñÅÇÖ¤", "Confirm_1"), new string[]{title});

			_addSaveAction(Helper._Translate(_("y-*>6\u0007I+\u001B\u001Fñóáì±ãÃ×É»¹¤", "JÙTÄI\u000Fù"), 0, false), _buttonClickedAction);
            // Starts disabled because the URL entry is empty and the checkbox is off.
            _Ok.Sensitive = false;
            _addCancelAction(Helper._Translate(_("ÕëÑØÜÔï\u008B®¸¾\u0081\u0087", ""), 0, false), ()=>{ Close();	});
			
            VBox vbox = new VBox();

            HBox _hboxMails = new HBox();
            Label _firstMails = new labelEx(Helper._Translate(_("lFWQ+,|\u001C\u000E\u0004\u001C\u000C\u000C÷¤ÁêðËÝÀ", "O\tÎ\u0001,%Y&"), 0, false) + _("\u001D", "Ú;±_ëÁÓQ")) { WidthRequest = 80 };
            _hboxMails.PackStart(_firstMails);
            _cmdLine = new EditControls.richTextEdit(RichEdit.EditMode.PlainText, false, false, false) { WidthRequest = 400, HeightRequest = 200 };
            _cmdLine.Editor.SetMargins(20, 20, 5, 200);
            _cmdLine.placeholderText = Helper._Translate(_("", "HÈÕÙ)!ç=Gg\u000EÊ\u0082Y4"), 0, false);
            _cmdLine.Editor.ReadOnly = false;
            FrameBox _fboxMails = new FrameBox(_cmdLine) { BorderWidth = 1, BorderColor = AppColors.FrameBorder };
            _hboxMails.PackStart(_fboxMails);
            vbox.PackStart(_hboxMails);
			
			HBox _hbox = new HBox();
            Label _first = new labelEx(Helper._Translate(_("èÚÛ\u00AD§¨ø\u0098\u008A\u0088\u0080\u0080q|!F|WXEV2#", "4fJÇ\u0019×øip"), 0, false) + _("î", "]\u0004þtQVXéG×¶ªÀÀ")) { WidthRequest = 80 };
            _hbox.PackStart(_first);
			_mUrl = new inputBox{WidthRequest = 400};
			_hbox.PackStart(_mUrl);
			vbox.PackStart(_hbox);
			
            
			_disable = new checkBoxEx(Helper._Translate(_("¡\u0085\u0092\u0096mn>RpF^JJ5f\u000C93\u0002\u0002\0\u0014áóçúò", "\u001BJ\u00A0ß)ÎK4)"), 0, false));

            _disable.MarginLeft = 80;
            // Off by default, so the user must tick it before OK is enabled.
            _disable.State = CheckBoxState.Off;
            _disable.Toggled += (_, __) => _refreshOkStated();
			_mUrl.Changed += (_, __) => _refreshOkStated();
			vbox.PackStart(_disable);
			
			Content = vbox;
			Width = _width;
            // Focus goes to the editor once the window is shown.
            Shown += (sender, args) => _cmdLine.SetFocus();
        }

        /// <summary>
        /// Same XOR transform as elsewhere: seed from the first four key characters, character i
        /// XORed with (seed + 7·i) mod 255.
        /// </summary>
        static string _(string data, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = data.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        void _refreshOkStated()
        {
            // For example, URL "x" with the box on enables OK, while an empty URL or an unticked
            // box disables it.
            _Ok.Sensitive = _mUrl.Text.Length > 0 && _disable.State == CheckBoxState.On;
        }

        void _buttonClickedAction()
        {
            _disableValue = _Ok.Label;
            Close();
        }
    }
}
