/*
 * Builds a dialog that collects a name and a web address for a link. BuildLayout creates both
 * entries in a table and sets the title and buttons, then the constructor subscribes to address
 * edits so OkButton is re-checked after each change. OK is enabled only for text that
 * UrlHelper.IsUrl accepts and that starts with one of two prefixes. Setting LinkAddress also runs
 * the check, but setting LinkName does not.
 */
using Xwt;
using System;
using Xwt.Drawing;
using Xwt.Backends;

using WelreLio;
using WelreLio.Utilities;

namespace WelreLio.Linking
{
	public class WebLinkDialog : WelreLio.Dialogs.DialogBase
	{
		#region Private Members
		private Xwt.TextEntry nameEntry;
        private Xwt.TextEntry addressEntry;

		#endregion Private Members

		#region Public Members
		public String LinkName
		{
			get
			{
				return nameEntry.Text;
			}
            // The name never affects OK, so no check is run here.
            set {
                nameEntry.Text = value;
            }
		}
        
        public String LinkAddress
        {
            get
            {
                return addressEntry.Text;
            }
            // The check is run explicitly after the assignment, so OK matches the new address at
            // once.
            set {
                addressEntry.Text = value;
                UpdateOkButton();
            }
        }
		#endregion Public Members

		#region Constructors
		public WebLinkDialog()
		{
            // Must run first because it creates addressEntry; subscribing before it would hit a
            // null field.
            BuildLayout();
            addressEntry.Changed += delegate {
                UpdateOkButton();
            };
        }
		#endregion Constructors

		#region Private Methods
		void UpdateOkButton()
		{
            // Both parts must hold: the text must pass IsUrl and must start with one of the two
            // prefixes.
            OkButton.Sensitive = WelreLio.Utilities.UrlHelper.
                         IsUrl(addressEntry.Text) && 
                         (addressEntry.Text.StartsWith(Unscramble("", "")) ||
                          addressEntry.Text.StartsWith(Unscramble("ÛÎµ¸¼ìòË", "¿êÒ®R»õv")));
		}

		void BuildLayout()
		{
            Title = Localizer.GetText(Unscramble("z,-?5\u0006F\"\u0017\u0013åì÷ÜÎÃÞÚÕ\u00AD¾¢ö\u009A\u0088\u0089\u0084\u0094jdeHmI]QI6 5$", "áx\u009DFýKù"), 0, false);
			Width = 350;

            SetButtons(Localizer.GetText(Unscramble("_Q_FV.i\u001D4*\u0006", ""), 0, false), new string[] { Localizer.GetText(Unscramble("wôÂÅõÝÌÆÒÔÊÀ×ÛÍ¼", "ü¡§Á"), 0, false) });

			var table = new Table();

            nameEntry = new ThemedTextEntry() {
				WidthRequest = 300
			};

            addressEntry = new ThemedTextEntry() {
				WidthRequest = 300
			};
			// Labels go in column 0 and entries in column 1; the address row is row 2, so row 1
			// stays empty.
			table.Add(new ThemedLabel(Localizer.GetText(Unscramble("", ""), 0, false) + Unscramble("ñ", ""))
				, 0, 0);
            table.Add(nameEntry, 1, 0);

            table.Add(new ThemedLabel(Localizer.GetText(Unscramble("ÄîïùóÄ\u0084üÙÑ§ª±\u009E\u008C\u008D\u0080\u0098\u0097hyg5cMTE[6?", "±ñ¡Ö"), 0, false) + Unscramble("z", "")), 0, 2);

            table.Add(addressEntry, 1, 2);

            Content = table;
		}

		/// <summary>
		/// This is the same per-character XOR as in BrainLinkingDialog, kept as a separate private
		/// copy in this class.
		/// </summary>
		static string Unscramble (string text, string key)
		{
			 char seed = (char) (key [0] + key [1] + key [2] + key [3]); 
			 char [] chars = text.ToCharArray (); 
			 for (int index = 0; index < chars.Length; index ++) 
			 { 
				    chars [index] = (char) (chars [index] 
				    ^ (seed + index * 7) % 255);
			 } 
			 return new string (chars); 
		} 
		#endregion Private Methods
	}
}
