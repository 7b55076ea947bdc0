/*
 * Provides a dialog for editing a link's name and URL, laid out as a two-column table of labels
 * and entries. The OK button is enabled only while the URL text passes UrlHelper.IsUrl and starts
 * with one of two fixed prefixes. Both typing and setting LinkUrl re-run that check.
 */
namespace WelreLio.Dialogs;

using Xwt;
using WelreLio.Common;
using StyledLabel = WelreLio.Widgets.StyledLabel;
using WelreLio.Utilities;

public class LinkDialog : DialogBase
{
	private TextEntry _nameEntry;
	private TextEntry _urlEntry;

	public string LinkName
	{
		get { return _nameEntry.Text; }
		set { _nameEntry.Text = value; }
	}
	
	public string LinkUrl
	{
		get { return _urlEntry.Text; }
		set
		{
			_urlEntry.Text=value;
			// The setter re-checks the URL itself instead of relying on the Changed event.
			UpdateOkButton();
		}
	}

	public LinkDialog()
	{
		// The entries are created inside InitializeComponents, so it must run before the Changed
		// handler is attached.
		InitializeComponents();
		// Fill events
		_urlEntry.Changed += (sender,e) => { UpdateOkButton(); };
	}

	private void UpdateOkButton()
	{
		// Both conditions must hold. A string that passes IsUrl but starts with neither prefix
		// leaves OK disabled.
		OkButton.Sensitive = WelreLio.Utilities.UrlHelper.IsUrl
			(_urlEntry.Text)
			&& (_urlEntry.Text.StartsWith(DecodeText("", "|,\u00AD=å\u0081²-"))
				||
				 _urlEntry.Text.StartsWith(DecodeText("", "\u0019å\u0004[")))
				;
	}

	private void InitializeComponents()
	{
		// Init dialog looks
		Title = Localization.GetText(DecodeText(
                              "\u0080¢³µ\u008F\u0080À¸\u009Djju|eIJES*$%+q#\u0003\u0010\u000BíàþãÎ×ÃÃß³¼¦³®", ""), 0, false);
		Width = 350;
		SetButtons(
			Localization.GetText(DecodeText(
                                                      "JzbiKE\u001Cj!1+", "\nHõ¿æ¥\u008Fû»"), 0, false), new[] { Localization.GetText(DecodeText("ÈäìëÉÃ\u009Aø£§³²²", "à\u0089ÓLêp5!¤²¸\u0013\tÞ"), 0, false)});
		
		// Edit controls

		_nameEntry = new StyledTextEntry()
		{
			WidthRequest				 = 300
		};
		
		_urlEntry = new StyledTextEntry()
		{
			WidthRequest				 = 300
		};
		
		// Controls
		var table = new Table();
		// The labels sit in rows 0 and 2, and row 1 is left empty. A one-character suffix is
		// appended after the translated text and is not translated itself.
		table.Add(new StyledLabel(Localization.GetText(DecodeText(
              "´\u009E\u009Fjbs5oH^VY \t=>\u0011\u0007\u0006\u0018\t÷¥ÜøÍÂ", "#±\r\u000Fw"), 0, false) + DecodeText(
              "\u0014", "\u0083ulÈXb\u000B\u0092\t")), 0, 0, 1, 1);
		table.Add(_nameEntry, 1, 0, 1, 1);
		table.Add(new StyledLabel(Localization.GetText(DecodeText(
                "\u0003'40\u000C\r_5\u001EèìóþçÇÔÇÑ¬¢§©Ï©\u008B\u0092\u008F`\u007F`", "ò÷#9á\u001AÈ"), 0, false) + DecodeText(
                "\u0015", "Ãlê\u0014\u009A\u008CäüF]îu¸\r\u0012-R\u00894B$")), 0, 2, 1, 1);
		table.Add(_urlEntry, 1, 2, 1, 1);
		Content = table;
	}

	/// <summary>
	/// Uses the same decoding scheme as CloudAccessDialog.DecodeText.
	/// </summary>
	private static string DecodeText(string text,string key)
		{char seed=(char)(key[0]+key[1]+key[2]+key[3]);var chars=text.ToCharArray();for(int i=0;i<chars.Length;i++)chars[i]=(char)(chars[i]^(seed+i*7)%255);return new string(chars);}
}
