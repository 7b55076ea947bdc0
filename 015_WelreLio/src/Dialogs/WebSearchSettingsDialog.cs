/*
 * Lets the user edit the list of web search engines as rows of a name entry, a URL entry and a
 * remove button, starting from App.Settings.WebSearchEngines. Add appends an empty row up to a
 * cap, Reset rebuilds the rows from WebSearchEngine.Defaults, and a remove button is disabled
 * while only one row remains. Saving first checks that every URL contains
 * WebSearchEngine.QueryPlaceholder. If any does not, it shows a warning naming those rows and
 * keeps the dialog open. Otherwise it writes the rows that have both a name and a URL back to the
 * settings, asks the window controller to reload its web searches and closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixlerio;
using WelreLio;
using WelreLio.Common;
using WelreLio.WebSearch;
using Xwt;

namespace WelreLio.Dialogs;

public class WebSearchSettingsDialog : BaseDialog
{
	private const int DialogWidth = 560;

	private const int NameColumnWidth = 100;

	private const int UrlColumnWidth = 400;

	/// <summary>
	/// The cap is checked only in AddRow(); rows loaded from settings or defaults are not limited
	/// by it.
	/// </summary>
	private const int MaxSearchEngines = 12;

	private WebSearchContext searchContext;

	private TextEntry queryEntry;

	private MainWindowController windowController;

	private VBox engineRowsBox;

	private HBox headerBox;

	private HBox buttonBox;

	private VBox contentBox;

	private string removeIconName = Decode("¸mj~vG\tyP^\u0010/0*<\u000E)\u001D\u001Aîæ÷¹ÐÄÁÖ", "Ø\u0011CÏ\u001B¥M&#");

	private string nameHeaderText = Localizer.Translate(Decode("¸mj~vG\tyP^\u0010/0*<\u000E)\u001D\u001Aîæ÷¹ÐÄÁÖ", "Ø\u0011CÏ\u001B¥M&#"), 0, false);

	private string urlHeaderText = Localizer.Translate(Decode("", "7ÖÈ<ö%"), 0, false);

	private string addButtonText = Localizer.Translate(Decode("{/,84\u0005G'\u0012\u001CÖéòèÂÀëßÜ¨¤µ÷¡\u0083\u008A»\u0099s", ""), 0, false);

	private string resetButtonText = Localizer.Translate(Decode("", "9\u001B=Ýs\u0080H;N$\u0017kK}æ"), 0, false);

	public WebSearchSettingsDialog(WebSearchContext context, MainWindowController controller)
	{
		searchContext = context;
		windowController = controller;
		InitializeDialog();
	}

	private void InitializeDialog()
	{
		base.Title = Localizer.Translate(Decode("¾kh|xy\u000B{VX\u0012-.$>\u000C/\u001B\u0018ìèé»ÈÊÞÝÝ", "ñý_«\u009B\\ö+Å"), 0, false);
		queryEntry = new StyledTextEntry();
		queryEntry.Text = searchContext.Thought.Name;
		AddDefaultButton(SaveSettings);
		AddCancelButton();
		headerBox = new HBox();
		Label label = new StyledLabel(nameHeaderText);
		label.WidthRequest = 100.0;
		Label label2 = new StyledLabel(urlHeaderText);
		headerBox.PackStart(label);
		headerBox.PackStart(label2);
		// Must run before BuildContent, which packs the engineRowsBox created here.
		BuildRows(App.Settings.WebSearchEngines);
		buttonBox = new HBox();
		StyledButton obj = new StyledButton(addButtonText);
		if (Platform.IsMac)
		{
			windowController.StyleButton(obj);
		}
		obj.Clicked += delegate
		{
			AddRow();
		};
		buttonBox.PackStart(obj);
		StyledButton obj2 = new StyledButton(resetButtonText);
		if (Platform.IsMac)
		{
			windowController.StyleButton(obj2);
		}
		obj2.Clicked += delegate
		{
			ResetToDefaults();
		};
		buttonBox.PackStart(obj2);
		contentBox = new VBox();
		BuildContent();
		base.Content = contentBox;
		base.Width = 560.0;
		base.Shown += OnShown;
	}

	/// <summary>
	/// Replaces engineRowsBox with a new box each call, so earlier rows are not carried over into
	/// it.
	/// </summary>
	private void BuildRows(List<WebSearchEngine> engines)
	{
		engineRowsBox = new VBox();
		foreach (WebSearchEngine item in engines)
		{
			AddRow(item);
		}
	}

	private void BuildContent()
	{
		DialogLayout.ApplyMargins(contentBox);
		contentBox.PackStart(headerBox);
		contentBox.PackStart(engineRowsBox);
		contentBox.PackStart(buttonBox);
	}

	private void OnShown(object sender, EventArgs args)
	{
		queryEntry.SetFocus();
	}

	/// <summary>
	/// Works in two passes: the first collects the names of rows whose URL lacks the placeholder,
	/// and the second builds the list that is saved only if the first found none.
	/// </summary>
	private void SaveSettings()
	{
		List<WebSearchEngine> list = new List<WebSearchEngine>();
		List<string> list2 = new List<string>();
		bool flag = true;
		for (int i = 0; i < engineRowsBox.Children.Count(); i++)
		{
			// Relies on the row layout from AddRow: child 0 is the name entry, 1 the URL entry and
			// 2 the remove button.
			Widget[] array = ((HBox)engineRowsBox.Children.ToArray()[i]).Children.ToArray();
			if (!((TextEntry)array[1]).Text.Contains(WebSearchEngine.QueryPlaceholder))
			{
				string text = ((TextEntry)array[0]).Text;
				// An unnamed row is listed under a fixed label plus its 1-based position; for
				// example, the third row (i = 2) gets the suffix 3.
				text = ((!(text == "")) ? text : (Decode("¶kgu7", "¯ý¤¨`Õ") + (i + 1)));
				list2.Add(text);
			}
		}
		// Names in the warning are joined with a fixed separator, which is added before every name
		// except the first.
		if (list2.Count > 0)
		{
			string text2 = Localizer.Translate(Decode("ÕñþÊÂÓ\u0095\u0095¬²\u0084»\u0084\u009E\u0090\u0092F`q{qB\u0002~S2;&8:0\n\0\u001EåóÞçóÎÚÅ", ""), 0, false) + Decode("J", "ÜÂk_[\u0005");
			for (int j = 0; j < list2.Count; j++)
			{
				if (j != 0)
				{
					text2 += Decode("¬§", "");
				}
				text2 += list2[j];
			}
			App.Dialogs.ShowWarning(Localizer.Translate(Decode("0\u0012ãåÿð°òÉÑé¤©½µµ\u00A0\u0082\u0093\u0095no![tWX[W'\u0013/';\u0006\u001E%\u0011\u000Bêè", "\u00AD:ì\u009Fò9\u0017<"), 0, false), text2);
			flag = false;
		}
		if (!flag)
		{
			return;
		}
		// Rows missing either a name or a URL are left out of the saved list instead of causing an
		// error.
		for (int k = 0; k < engineRowsBox.Children.Count(); k++)
		{
			Widget[] array2 = ((HBox)engineRowsBox.Children.ToArray()[k]).Children.ToArray();
			string text3 = ((TextEntry)array2[0]).Text;
			string text4 = ((TextEntry)array2[1]).Text;
			if (text3 != "" && text4 != "")
			{
				// A URL that starts with neither of the two fixed prefixes gets a fixed prefix
				// inserted at its front before it is stored.
				if (!text4.StartsWith(Decode("", ""), StringComparison.Ordinal) && !text4.StartsWith(Decode("", "l]\u008Bþ\u0001"), StringComparison.Ordinal))
				{
					text4 = text4.Insert(0, Decode("8#*\u0015V\\U", "o8\\L\u008Dt9h"));
				}
				list.Add(new WebSearchEngine(text3, text4));
			}
		}
		// The settings list is replaced as a whole, and then the controller reloads from it.
		App.Settings.WebSearchEngines = list;
		windowController.ReloadWebSearches();
		Close();
	}

	/// <summary>
	/// Each remove button's handler captures its own row box, so it removes exactly that row
	/// whatever its current position.
	/// </summary>
	private void AddRow(WebSearchEngine engine)
	{
		HBox hBox = new HBox();
		TextEntry textEntry = new StyledTextEntry();
		textEntry.Text = engine.Name;
		hBox.PackStart(textEntry);
		TextEntry textEntry2 = new StyledTextEntry();
		textEntry2.WidthRequest = 400.0;
		textEntry2.Text = engine.Url;
		hBox.PackStart(textEntry2);
		engineRowsBox.PackStart(hBox);
		IconButton obj = new IconButton(removeIconName, null)
		{
			VerticalPlacement = WidgetPlacement.Center,
			MinWidth = 24.0,
			MinHeight = 24.0
		};
		hBox.PackStart(obj);
		obj.Activated += delegate
		{
			RemoveRow(hBox);
		};
	}

	/// <summary>
	/// Uses the same XOR scheme as the FileReportDialog version: the mask for index i is (s + 7·i)
	/// % 255, where s is the sum of the key's first four characters.
	/// </summary>
	private static string Decode(string text, string key)
	{
		char num = (char)(key[0] + key[1] + key[2] + key[3]);
		char[] array = text.ToCharArray();
		for (int i = 0; i < array.Length; i++)
		{
			array[i] = (char)(array[i] ^ ((num + i * 7) % 255));
		}
		return new string(array);
	}

	private void AddRow()
	{
		// A lone row has its remove button disabled by RemoveRow, so it is re-enabled once a
		// second row is about to exist.
		if (engineRowsBox.Children.Count() == 1)
		{
			((IconButton)((HBox)engineRowsBox.Children.ToArray()[0]).Children.ToArray()[2]).Sensitive = true;
		}
		// At the cap, the click adds nothing and gives no message.
		if (engineRowsBox.Children.Count() < MaxSearchEngines)
		{
			HBox hBox = new HBox();
			TextEntry textEntry = new StyledTextEntry();
			textEntry.Text = "";
			hBox.PackStart(textEntry);
			TextEntry textEntry2 = new StyledTextEntry();
			textEntry2.WidthRequest = 400.0;
			textEntry2.Text = "";
			hBox.PackStart(textEntry2);
			engineRowsBox.PackStart(hBox);
			IconButton obj = new IconButton(removeIconName, null)
			{
				VerticalPlacement = WidgetPlacement.Center,
				MinWidth = 24.0,
				MinHeight = 24.0
			};
			hBox.PackStart(obj);
			obj.Activated += delegate
			{
				RemoveRow(hBox);
			};
		}
	}

	/// <summary>
	/// The height is refreshed after removal so the window can shrink to the remaining rows.
	/// </summary>
	private void RemoveRow(HBox row)
	{
		engineRowsBox.Remove(row);
		row.Dispose();
		UpdateHeight();
		// Keeps at least one row by disabling the remove button of the last remaining row.
		if (engineRowsBox.Children.Count() == 1)
		{
			((IconButton)((HBox)engineRowsBox.Children.ToArray()[0]).Children.ToArray()[2]).Sensitive = false;
		}
	}

	/// <summary>
	/// BuildRows swaps in a new box of default rows, BuildContent packs the header, that box and
	/// the buttons into contentBox, and the height is then refreshed.
	/// </summary>
	private void ResetToDefaults()
	{
		BuildRows(WebSearchEngine.Defaults);
		BuildContent();
		UpdateHeight();
	}

	/// <summary>
	/// Sizes the window to the content box's requested height.
	/// </summary>
	private void UpdateHeight()
	{
		base.Height = contentBox.HeightRequest;
	}
}
