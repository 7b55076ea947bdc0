/*
 * Search dialog that shows an initial text, lets the user pick an engine from a shared list and
 * opens that engine's URL template filled with the URL-encoded text. The combo is filled in list
 * order and preselected from a stored index. UpdateSensitivity, run after every text or selection
 * change, enables searching only for an in-range index and non-empty text. Search writes the
 * chosen index back before closing, so the next dialog starts on the same engine.
 */
namespace WelreLio._xxx__xxxxxx___xx____xx;

using System;
using WelreLio;
using Xwt;

/// <summary>
/// Dialogo per cercare un testo sul web con il motore di ricerca scelto
/// </summary>
public class WebSearchDialog : __x_x__xx__xxxx______
{
	#region Widgets
	TextEntry searchEntry;
	ComboBox engineCombo;
	VBox mainBox;
	HBox engineBox;
	Button settingsButton;
	Label engineLabel;
	#endregion //Widgets

	#region Costanti
	int dialogWidth = 300;
	#endregion //Costanti

	#region Attributi
	#endregion //Attributi

	#region Public methods
	/// <summary>
	/// Field initializers run before the constructor body, so the title is ready when Build assigns
	/// it.
	/// </summary>
	private string dialogTitle = WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Decode("", "\u000ByóX¥À("), 0, false);
	#endregion //Public methods

	#region Costructors
	public WebSearchDialog(string searchText)
	{
		Build(searchText);
	}
	#endregion //Costructors

	#region Private methods
	void Build(string searchText)
	{
		Title = dialogTitle;

		searchEntry = new __x_xx__x_xxx______x();
		searchEntry.Text = searchText;
		searchEntry.Changed += (g, e) =>
		{
			UpdateSensitivity();
		};

		// Registers two labelled callbacks: one runs Search, the other closes the dialog.
		_xx____x____x___x___x_xx(WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Decode("9íêþöÇ\u0089ùÐÞ\u0090¯°ª¼\u008E©\u009D\u009Aoev6LCLFX*", "](4Ã%¼"), 0, false), () =>
		{
			Search();
		});
		_x_x__xxx_x_x_x________x(WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Decode("", "¹Ö{Ñ"), 0, false), () =>
		{
			Close();
		});

		settingsButton = new _x_x___x__xx___xx___x__x(WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Decode("", "¶Fä÷ 8D\u0090/\u0003\r5"), 0, false));
		// The button width is fitted to its label only in UI-testing mode.
		if (global::WelreLio.Common.RuntimeOptions.UiTestingEnabled)
		{
			FitButtonWidth(settingsButton);
		}
		settingsButton.Clicked += (g, e) =>
		{
			OpenSettings();
		};

		engineBox = new HBox();
		engineLabel = new __xxx__x______x_x__x(WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Decode("pR#%?0p2\t\u0011)äéýõõàÂÓÕ¯\u00A0à\u0086¹\u0082\u0098\u0092\u0090Eii|rF", ""), 0, false));
		engineBox.PackStart(engineLabel);

		engineCombo = new __xxx_x_xx__x_____x_xx_();
		foreach (var se in __x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___.____x_xx__x_x_______x_x)
		{
			engineCombo.Items.Add(se.__x___x___xxxx___xxx_x_);
		}
		engineBox.PackStart(engineCombo);
		// The stored index is applied before SelectionChanged is hooked, so the explicit
		// UpdateSensitivity call below sets the initial state.
		engineCombo.SelectedIndex = __x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___.__x_x_xxx__x_x___xx_xxx;
		engineCombo.SelectionChanged += (g, e) =>
		{
			UpdateSensitivity();
		};
		engineBox.PackStart(settingsButton);
		UpdateSensitivity();

		mainBox = new VBox();
		mainBox.PackStart(searchEntry);
		mainBox.PackStart(engineBox);
		Content = mainBox;
		Width = dialogWidth;

		Shown += OnShown;
	}

	static string Decode(string text, string key)
	{
		char k = (char)(key[0] + key[1] + key[2] + key[3]);
		var chars = text.ToCharArray();
		for (int i = 0; i < chars.Length; i++)
		{
			chars[i] = (char)(chars[i] ^ ((k + i * 7) % 255));
		}
		return new string(chars);
	}

	void UpdateSensitivity()
	{
		// With three engines, an index of -1 or 3 disables the action, as does an empty text.
		_x__xx_xxx_x_x___x_xxxx_.Sensitive = engineCombo.SelectedIndex > -1 && engineCombo.SelectedIndex < __x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___.____x_xx__x_x_______x_x.Count && searchEntry.Text.Length > 0;
	}

	private void OnShown(object sender, EventArgs args)
	{
		// Focuses the entry and selects all of its text, so typing replaces the initial text.
		searchEntry.SetFocus();
		searchEntry.SelectionStart = 0;
		searchEntry.SelectionLength = searchEntry.Text.Length;
	}

	void Search()
	{
		// Indexes the list directly with the combo index, which relies on UpdateSensitivity having
		// allowed only in-range values.
		WelreLio._xxxx__xxx_x___x__xx_xx._xx_x_xxxxxxxx_x_x_xx se = __x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___.____x_xx__x_x_______x_x[engineCombo.SelectedIndex];
		string text = System.Net.WebUtility.UrlEncode(searchEntry.Text);
		// A token in the template is first replaced with a decoded string, then string.Format
		// inserts the encoded text; UrlEncode turns "a b" into "a+b".
		_x____xxx_x_x_xxxxxx__._xxxxx_xxxx___xx___xx(string.Format(se._x_x__x__x_x_xxxxx____.Replace(WelreLio._xxxx__xxx_x___x__xx_xx._xx_x_xxxxxxxx_x_x_xx.____x___x_xxxx_x_x_x_x, Decode("j(b", "f\u001C¥èw\\ñ\u00A0")), text), true);
		__x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___.__x_x_xxx__x_x___xx_xxx = engineCombo.SelectedIndex;
		Close();
	}

    private void OpenSettings()
	{
		_x_xx___xxx_xx_xx__x_xxx a = new _x_xx___xxx_xx_xx__x_xxx(______x_xxx____xx__xx_xx._x_x__xx___xxx__x__xxx_, this);
		a._x__x_____x_x_xx_xxxx__x(this);
	}

	public void RefreshEngines()
	{
		// Refills the items in list order so combo indices keep matching the list that Search
		// indexes.
		engineCombo.Items.Clear();
		foreach (var se in __x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___.____x_xx__x_x_______x_x)
		{
			engineCombo.Items.Add(se.__x___x___xxxx___xxx_x_);
		}
	}

    public void FitButtonWidth(Button button)
	{
		// Requests the label's preferred width plus 10 pixels.
		button.WidthRequest = button.Surface.GetPreferredSize().Width + 10;
	}
	#endregion //Private methods

	#region Private classes
	#endregion //Private classes
}
