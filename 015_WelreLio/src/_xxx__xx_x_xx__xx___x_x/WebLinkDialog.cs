/*
 * Edits a web link as a title plus a URL, exposed through LinkTitle and LinkUrl. The constructor
 * builds the widgets first and only then subscribes to the URL entry's Changed event, because the
 * entries exist only after BuildContent has run. UpdateOkButton runs on each URL edit and on each
 * LinkUrl assignment. It keeps the inherited widget __xxx_x__xxx_xxx_x_x_x enabled only for a URL
 * that passes a static check and starts with one of two accepted prefixes.
 */
using System;
using Xwt;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;
using WelreLio._xxx__xx_x_xx__xx___x_x;
using _x_xx__xx_x__xxx_xx_x_;

namespace WelreLio._xxx__xx_x_xx__xx___x_x
{
	public class WebLinkDialog : _x_xxx_xx_____x____x___x
	{
		public string LinkTitle
		{
			get
			{
				return _titleEntry.Text;
			}
			set
			{
				this._titleEntry.Text = value;
			}
		}
		public string LinkUrl
		{
			get
			{
				return _urlEntry.Text;
			}
			// Re-evaluates the enabled state directly, so a URL assigned before the dialog is
			// shown is already reflected in it.
			set
			{
				this._urlEntry.Text = value;
				this.UpdateOkButton ();
			}
		}
		public WebLinkDialog()
		{
			this.BuildContent ();
			_urlEntry.Changed += delegate(object sender, EventArgs e)
			{
				this.UpdateOkButton ();
			};
		}


	    Xwt.TextEntry _titleEntry;
	    Xwt.TextEntry _urlEntry;
		/// <summary>
		/// Both conditions must hold. The &amp;&amp; short-circuits, so the two prefix tests run
		/// only after the static check passes with false as its second argument.
		/// </summary>
		void UpdateOkButton ()
		{
		    this.__xxx_x__xxx_xxx_x_x_x.Sensitive = WelreLio._xxx______xxxxx_xx__xxx_._____x__x___x_xxxx__x__.______xxxxx_x__x_xxx__xx (this._urlEntry.Text, false) && (this._urlEntry.Text.StartsWith (DecodeString ("ÛÎµ¸õùò", "")) || this._urlEntry.Text.StartsWith (DecodeString ("ÏÚÁÌ°ðþ÷", "6ÈåÂJø{×\u0090")));
		}
		void BuildContent ()
		{
			// The dialog is fixed at a width of 350, and both entries request a width of 300.
			base.Title = WelreLio.___xx_xxx_________xx_x__.Localization.GetText (DecodeString ("ÞÈÉÃÙÚê\u0086³·\u0081\u0080\u008B°\u0092`{}pNS]\u001By-.!76\u0008\u0019$\tíùõåêÌÉÀ", "ã2\u009AéÝg\u00A0"), 0, false);
			base.Width = 350.0;
			this._xx_xx_xx__x__xx______xx (WelreLio.___xx_xxx_________xx_x__.Localization.GetText (DecodeString ("¾q\u007FfvN\t}TJ&", ""), 0, false), new string[]
			{
				WelreLio.___xx_xxx_________xx_x__.Localization.GetText (DecodeString ("sMK2\":u!\u0008\u001E\u0014\u001Bé", "¢\u009D¢N\u007F»¹-"), 0, false)
			});
			this._titleEntry = new _x__x_xx_x_xx_xxxx______ {
                WidthRequest = 300.0
			};
			this._urlEntry = new _x__x_xx_x_xx_xxxx______ {
                WidthRequest = 300.0
			};
		    // Labels go in column 0 and entries in column 1. The URL row sits at row 2, so row 1
		    // of the table stays empty.
		    var table = new Table ();
		    // The localized caption is joined with a separately decoded suffix before it goes on
		    // the label.
		    table.Add (new _x_xx__xx_x__xxx_xx_x_x (WelreLio.___xx_xxx_________xx_x__.Localization.GetText (DecodeString ("®\u0098\u0099lhi;QBDP_Z\u0003#0+\r\0\u001E\u0003\r«Âò÷Ä", "\u0016e\u0082ì£µÄ·"), 0, false) + DecodeString ("B", "·\n\u0013£a")), 0, 0, 1, 1, false, false, WidgetPlacement.Fill, WidgetPlacement.Fill, -1.0, -1.0, -1.0, -1.0, -1.0);
		    table.Add (this._titleEntry, 1, 0, 1, 1, false, false, WidgetPlacement.Fill, WidgetPlacement.Fill, -1.0, -1.0, -1.0, -1.0, -1.0);
		    table.Add (new _x_xx__xx_x__xxx_xx_x_x (WelreLio.___xx_xxx_________xx_x__.Localization.GetText (DecodeString ("i\u0015w9>9959!Q\t*o!wkfkfNfH{{L:>^{+\u001D-.?.B81F8IN\u000e", "Ýl\u0093ØÝÛÎ¹Z\u00062}C6)!¹"), 0, false) + DecodeString ("\u008F", "")), 0, 2, 1, 1, false, false, WidgetPlacement.Fill, WidgetPlacement.Fill, -1.0, -1.0, -1.0, -1.0, -1.0);
		    table.Add (this._urlEntry, 1, 2, 1, 1, false, false, WidgetPlacement.Fill, WidgetPlacement.Fill, -1.0, -1.0, -1.0, -1.0, -1.0);
		    base.Content = table;
		}


	    /// <summary>
	    /// Uses the same per-character XOR as the decoder in ErrorReportDialog. Applying it twice
	    /// with one key restores the original text, because each position's mask is the same both
	    /// times.
	    /// </summary>
	    static string DecodeString (string encoded, string key)
	    {
            // Calculate a key for decrypting the text
	        var seed = (char)(key[0] + key[1] + key[2] + key[3]);

            // Convert the string to a character array
	        var chars = encoded.ToCharArray ();

            // Decrypt every character using a simple XOR with its index and the key
	        for (int i = 0; i < chars.Length; i++)
	        {
	            chars[i] ^= (char)((seed + i * 7) % 255);
	        }

            // Re-create the decrypted string
	        return new string (chars);
	    }
	}
}
