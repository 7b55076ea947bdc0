/*
 * Edits the list of web search providers, each a name plus a URL template, held in
 * DesktopApp.Preferences. BuildContent creates the header, one row per saved provider, and the Add
 * and Restore buttons, then RebuildLayout stacks them in mainBox. Each row is an HBox of name
 * entry, URL entry and remove button, and later code finds these by child index 0, 1 and 2.
 * BuildRows swaps in a new rowsBox, so RebuildLayout must follow it before the rows show. OK runs
 * SaveProviders, which checks every URL, writes the list back and notifies the owner window.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using WelreLio.Common;
using WelreLio.Ui;
using WelreLio.Ui.Controls;
using WelreLio.Ui.Dialogs;
using WelreLio.Model;
using WelreLio.Desktop.Controls;

using Xwt;


namespace WelreLio.Desktop
{
	public class WebSearchSettingsDialog : BaseDialog
	{
		private const int DialogWidth        = 560;
		private const int LabelWidth          = 100;
		private const int UrlEntryWidth          = 400;
		/// <summary>
		/// Caps only rows added with the Add button. Rows loaded from preferences or defaults are
		/// not counted against it.
		/// </summary>
		private const int MaxProviders        = 12;
		
		private string removeIconName             = DecodeString("", "ú\rJ»&t>$w");
		/// <summary>
		/// These texts are computed during field initialization, before the constructor body runs.
		/// </summary>
		private string nameHeaderText               = Language.Translate(DecodeString("", "ôëâ\u0010"), 0, false);
		private string urlHeaderText            = Language.Translate(DecodeString("\u000E893\t\nZ,çëÃòÿ×ÏÛþ¨©£¹ºÊ¾\u0080\u0095R|}\u007FsC", "qÊ8Õ>\u00180ÈBO"), 0, false);
		private string addButtonText            = Language.Translate(DecodeString("ÀâóõÏÀ\u0080âÙ¡\u0099´¹\u00AD\u0085\u0085°\u0092bf~\u007F1gIPu'>", "sè\u009F\u0088í"), 0, false);
		private string restoreDefaultsText               = Language.Translate(DecodeString("0\u0012ãåÿð°òÉÑé¤©½µµ\u00A0\u0082\u0093\u0095no!DxWNF", ""), 0, false);
		
		private BrainView brainView = null;
		private TextEntry nameEntry = null;
		/// <summary>
		/// Used to style buttons on Mac and to be told when the saved providers change.
		/// </summary>
		private DesktopWindow owner = null;
		
		private VBox rowsBox = null;
		private HBox headerBox = null;
		private HBox buttonBox = null;
		private VBox mainBox = null;

		public WebSearchSettingsDialog (
			BrainView view, DesktopWindow ownerWindow)
			: base()
		{
			brainView = view;
			owner = ownerWindow;
			
			BuildContent();
		}

		private void BuildContent ()
		{
			Title = Language.Translate(DecodeString("", ""), 0, false);

			nameEntry = new DialogTextEntry();
			nameEntry.Text = brainView.CurrentBrain.Name;

			AddOkButton(delegate() { SaveProviders(); } );

			AddCancelButton();

			headerBox = new HBox();
			Label nameHeader = (
				new DialogLabel(nameHeaderText) { WidthRequest = LabelWidth });
			Label urlHeader = (
				new DialogLabel(urlHeaderText));
			headerBox.PackStart(nameHeader);
			headerBox.PackStart(urlHeader);

			// Must run before RebuildLayout, since it creates the rowsBox that RebuildLayout
			// packs.
			BuildRows(DesktopApp.Preferences.WebSearchProviders);
			
			buttonBox = new HBox();

			Button addButton = (
				new DialogButton (addButtonText));
			
			if(Platform.IsMac)
			{
				owner.ApplyButtonStyle(addButton);
			}

			addButton.Clicked += delegate { AddRow(); };
			buttonBox.PackStart(addButton);

			Button restoreButton = (
				new DialogButton (restoreDefaultsText));

			if(Platform.IsMac)
			{			
				owner.ApplyButtonStyle(restoreButton);
			}

			restoreButton.Clicked += delegate { RestoreDefaults(); };
			buttonBox.PackStart(restoreButton);

			mainBox = new VBox();

			RebuildLayout();

			Content = mainBox;
			Width = DialogWidth;
			
			Shown += new EventHandler (OnShown);
		}
		
		private static string DecodeString (string value, string key)
		{
			char seed = (char)(key [0] + key [1] + key [2] + key [3]);
			char [] chars = value.ToCharArray ();
			for (int i = 0; i < chars.Length; i++)
				chars [i] = (char)(chars [i] ^ ((seed + (i * 7)) % 255));
			return new string (chars);
		}
		
		/// <summary>
		/// Each call discards the old rows by creating a new rowsBox; an empty list gives an empty
		/// box.
		/// </summary>
		private void BuildRows(List<WebSearchProvider> providers)
		{
			rowsBox = new VBox ();

			foreach (WebSearchProvider provider in providers)
			{
				AddRow(provider);
			}
		}
		
		/// <summary>
		/// Empties mainBox and repacks it in a fixed order: header, rows, buttons.
		/// </summary>
		private void RebuildLayout()
		{
			BoxHelper.Clear(mainBox);

			mainBox.PackStart(headerBox);
			mainBox.PackStart(rowsBox);
			mainBox.PackStart(buttonBox);
		}

		private void OnShown (object sender, EventArgs args)
		{
			nameEntry.SetFocus();
		}

		/// <summary>
		/// Works in two passes. The first collects every row whose URL lacks the search-term
		/// placeholder and, if any exist, shows one error and keeps the dialog open. The second
		/// builds and saves the list.
		/// </summary>
		private void SaveProviders()
		{
			List<WebSearchProvider> providers = new List<WebSearchProvider>();
			List<string> invalidNames = new List<string>();

			bool isValid = true;

			for (int i = 0; i < rowsBox.Children.Count(); i++)
			{
				Widget[] rowWidgets = ((HBox)rowsBox.Children.ToArray()[i]).Children.ToArray();

				if (!((TextEntry)rowWidgets[1]).Text.Contains(WebSearchProvider.SearchTermPlaceholder))
				{
					// An unnamed row is labelled with a fixed prefix plus its 1-based position, so
					// the third row gets the prefix followed by "3".
					string providerName = (((TextEntry)rowWidgets[0]).Text == "") ? DecodeString("û×«©ó", "×ªÃqÙIcÚ\u001BkiÂ\u0082Ý") + (i + 1) : ((TextEntry)rowWidgets[0]).Text;

					invalidNames.Add (providerName);
				}
			}

			if (invalidNames.Count > 0)
			{
				string message = Language.Translate(DecodeString("", "rZ¼|ä¾e§y"), 0, false) + DecodeString("8", "^è¡/iq\u0019ôÌ");

				for (int j = 0; j < invalidNames.Count; j++)
				{
					// The separator goes between names only, never before the first.
					if (j != 0) message += DecodeString("º½", "0À}(g9");

					message += invalidNames [j];
				}

				DesktopApp.MessageService.ShowError(Language.Translate(DecodeString("\u0097³\u0080\u0084\u0080\u0091ÓRiqIDI]UU\0\"35\u000F\0@8\u0015ðùøöøòÌÆÜ§½\u0084¾ª\u0089\u0089", ",\u000B&vCþa"), 0, false), message);

				// The dialog is not closed, so the user can correct the listed rows.
				isValid = false;
			}

			if (isValid == true)
			{
				for (int k = 0; k < rowsBox.Children.Count(); k++)
				{
					Widget[] rowWidgets = ((HBox)rowsBox.Children.ToArray() [k]).Children.ToArray();

					string name = ((TextEntry)rowWidgets[0]).Text;
					string url = ((TextEntry)rowWidgets[1]).Text;

					// Rows with an empty name or empty URL are skipped rather than saved.
					if (name != "" && url != "")
					{
						// If the URL begins with neither of two prefixes (compared over its first
						// 7 and 8 characters), a prefix is inserted at the front.
						if (url.Substring(0, 7) != DecodeString("", "") && url.Substring(0, 8) != DecodeString("¢¥¬¯\u0095×ÛÔ", "·é\u0089\u009FG\"")) 
						{ url = url.Insert(0, DecodeString("êýäç¤\u008A\u0083", "\u008C`{\u001A|Óh&")); }

						providers.Add(new WebSearchProvider(name, url));
					}
				}

				// Replaces the whole stored list, then tells the owner so it can refresh.
				DesktopApp.Preferences.WebSearchProviders = providers;
				owner.OnWebSearchProvidersChanged ();

				Close();
			}
		}
		
		/// <summary>
		/// Builds a row for an existing provider without checking MaxProviders. The remove handler
		/// captures this row, so each button removes its own row.
		/// </summary>
		private void AddRow(WebSearchProvider provider)
		{
			HBox row = new HBox ();

			DialogTextEntry nameField = new DialogTextEntry();
			nameField.Text = provider.Name;
			row.PackStart(nameField);

			DialogTextEntry urlField = new DialogTextEntry ();
			urlField.WidthRequest = UrlEntryWidth;
			urlField.Text = provider.UrlTemplate;
			row.PackStart(urlField);

			rowsBox.PackStart(row);

			// Packed last so it sits at child index 2, where AddRow and RemoveRow look for it.
			IconButton removeButton = new IconButton(removeIconName, null) 
			{ VerticalPlacement = WidgetPlacement.Center, MinWidth = 24, MinHeight = 24 };
			row.PackStart(removeButton);

			removeButton.Pressed += delegate(object sender, EventArgs e)
			{
				RemoveRow (row);
			};
		}

		/// <summary>
		/// Adds a blank row. If exactly one row existed, its remove button is enabled again first.
		/// Nothing is added once MaxProviders rows exist, e.g. at 12 rows.
		/// </summary>
		private void AddRow()
		{
			if (rowsBox.Children.Count() == 1)
			{
				((IconButton)((HBox)rowsBox.Children.ToArray()[0]).Children.ToArray()[2]).Sensitive = true;
			}

			if (rowsBox.Children.Count() < MaxProviders)
			{
				HBox row = new HBox ();

				DialogTextEntry nameField = new DialogTextEntry();
				nameField.Text = "";
				row.PackStart(nameField);

				DialogTextEntry urlField = new DialogTextEntry ();
				urlField.WidthRequest = UrlEntryWidth;
				urlField.Text = "";
				row.PackStart(urlField);

				rowsBox.PackStart(row);

				IconButton removeButton = new IconButton(removeIconName, null)
				{ VerticalPlacement = WidgetPlacement.Center, MinWidth = 24, MinHeight = 24 };
				row.PackStart(removeButton);

				removeButton.Pressed += delegate (object sender, EventArgs e)
				{
					RemoveRow(row);
				};
			}
		}

		/// <summary>
		/// Removes and disposes the row, then resizes the dialog. If one row remains, its remove
		/// button is disabled, so that button cannot empty the list.
		/// </summary>
		private void RemoveRow(HBox row)
		{
			rowsBox.Remove(row);
			row.Dispose();

			UpdateHeight();

			if (rowsBox.Children.Count() == 1)
			{
				((IconButton)((HBox)rowsBox.Children.ToArray()[0]).Children.ToArray()[2]).Sensitive = false;
			}
		}
		
		/// <summary>
		/// Replaces the current rows with the defaults, dropping unsaved edits. Preferences change
		/// only when OK saves.
		/// </summary>
		private void RestoreDefaults()
		{
			BuildRows(WebSearchProvider.DefaultProviders);
			RebuildLayout();
			
			UpdateHeight();
		}
		
		/// <summary>
		/// Sizes the dialog to the height that mainBox requests after rows change.
		/// </summary>
		private void UpdateHeight()
		{		
			Height = mainBox.HeightRequest;
		}
	}
}
