/*
 * Edits the list of web search engines held in App.Settings.WebSearchEngines. Each engine is one
 * HBox row in rowsBox with a name entry, a URL entry and a remove button, in that child order.
 * mainBox holds the header, the rows and the add/reset buttons, and RebuildLayout packs them again
 * after rowsBox is replaced. On OK, Save checks every URL for the query placeholder and lists the
 * failing rows in an error. If none fail, it writes the rows to the settings, refreshes the
 * window's web search menu and closes.
 */
using System;
using Xwt;
namespace WelreLio.Dialogs
{
    public class WebSearchEnginesDialog : BaseDialog
    {
        private const int DialogWidth = 560;

        private const int LabelWidth = 100;

        private const int UrlWidth = 400;

        /// <summary>
        /// Row cap; the parameterless AddRow stops adding once rowsBox already holds this many
        /// rows.
        /// </summary>
        private const int MaxRows = 12;

        private WelreLio.Brains.Brain brain;

        private TextEntry brainNameEntry;

        private BrainWindow brainWindow;

        private VBox rowsBox;

        private HBox headerBox;

        private HBox buttonsBox;

        private VBox mainBox;

        /// <summary>
        /// These field initializers run before the constructor body, so the texts are ready when
        /// BuildUi builds the widgets.
        /// </summary>
        private string removeIconName = Decode("\u00achbLg}JD\u001F|Z5& 4\u0012G9\u001A\u001fâéà´âÄÀÅØ\u0090ª°÷\u0090\u0089\u0089");

        private string nameHeaderText = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("\u0082¤µ·\u008d\u008eÞ\u00a0\u009bd^qzPJXsW$ <=O&\u000E\u001B\u0018", "ÀW¼ñ\u0001û4"), 0, false);

        private string urlHeaderText = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("\u008e¸¹³\u0089\u008aÚ¬fhB}~TN\\\u007f+(<89K9\u0001\u0016ÒüýÿóÃ"), 0, false);

        private string addButtonText = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("2\u0014åçýþ\u008eðË×ï¦«£»·¢\u0084\u0095\u0097lm?Y{BcQL", "õgCÕï\u000C6"), 0, false);

        private string resetButtonText = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode(""), 0, false);

        public WebSearchEnginesDialog(WelreLio.Brains.Brain brain, BrainWindow brainWindow)
        {
            this.brain = brain;
            this.brainWindow = brainWindow;
            BuildUi();
        }

        private void BuildUi()
        {
            base.Title = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("\u00d9ÍÊÞÖ§é\u0099°¾°\u008f\u0090\u008acoJ|}OEV\u0016k/98>"), 0, false);
            brainNameEntry = new DialogTextEntry();
            brainNameEntry.Text = brain.Info.Name;
            AddOkButton(delegate
            {
                Save();
            });
            AddCancelButton();
            headerBox = new HBox();
            Label nameLabel = new DialogLabel(nameHeaderText)
            {
                WidthRequest = 100.0
            };
            Label urlLabel = new DialogLabel(urlHeaderText);
            headerBox.PackStart(nameLabel);
            headerBox.PackStart(urlLabel);
            // LoadRows creates rowsBox. It has to run before RebuildLayout, which packs rowsBox
            // into mainBox.
            LoadRows(App.Settings.WebSearchEngines);
            buttonsBox = new HBox();
            Button addButton = new DialogButton(addButtonText);
            if (WelreLio.Common.AppInfo.UseStyledButtons)
            {
                brainWindow.StyleButton(addButton);
            }

            addButton.Clicked += delegate {
                AddRow();
            };
            buttonsBox.PackStart(addButton);
            Button resetButton = new DialogButton(resetButtonText);
            if (WelreLio.Common.AppInfo.UseStyledButtons)
            {
                brainWindow.StyleButton(resetButton);
            }

            resetButton.Clicked += delegate {
                ResetToDefaults();
            };
            buttonsBox.PackStart(resetButton);
            mainBox = new VBox();
            RebuildLayout();
            Content = mainBox;
            base.Width = 560.0;
            base.Shown += OnShown;
        }

        /// <summary>
        /// Each call builds a fresh VBox and drops the old one. The new rows only show after
        /// RebuildLayout packs them, which is why ResetToDefaults calls both.
        /// </summary>
        private void LoadRows(System.Collections.Generic.List<WelreLio.Brains.WebSearchEngine> engines)
        {
            rowsBox = new VBox();
            foreach (WelreLio.Brains.WebSearchEngine item in engines)
            {
                AddRow(item);
            }
        }

        /// <summary>
        /// Same scheme as in the other dialog: each character is XORed with a base taken from the
        /// key's first four characters plus 7 times its index, mod 255. The key needs at least four
        /// characters.
        /// </summary>
        private static string Decode(string text, string key = "\u00c7\u00ac\u009e:x@\u007f{t>q c0jwk`q`g}gh~g{zaavsm't'|n')*#")
        {
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = text.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ ((int)(c + i * 7) % 255));
            }

            return new string(array);
        }

        private void RebuildLayout()
        {
            // Clearing first stops a repeated call from packing the same sections twice. The fixed
            // order keeps the header above the rows and the buttons below.
            WidgetHelper.ClearChildren(mainBox);
            mainBox.PackStart(headerBox);
            mainBox.PackStart(rowsBox);
            mainBox.PackStart(buttonsBox);
        }

        private void OnShown(object sender, EventArgs args)
        {
            brainNameEntry.SetFocus();
        }

        /// <summary>
        /// Works in two passes over the rows. The first only checks: any row whose URL lacks the
        /// query placeholder blocks the save. The second builds the engine list, and runs only if
        /// the first pass found nothing.
        /// </summary>
        private void Save()
        {
            System.Collections.Generic.List<WelreLio.Brains.WebSearchEngine> list = new System.Collections.Generic.List<WelreLio.Brains.WebSearchEngine>();
            System.Collections.Generic.List<string> list2 = new System.Collections.Generic.List<string>();
            for (int i = 0; i < System.Linq.Enumerable.Count(rowsBox.Children); i++)
            {
                // Child 0 is the name entry, child 1 the URL entry and child 2 the remove button,
                // as both AddRow overloads pack them.
                Widget[] array = System.Linq.Enumerable.ToArray(((HBox)System.Linq.Enumerable.ToArray(rowsBox.Children)[i]).Children);
                if (!((TextEntry)array[1]).Text.Contains(WelreLio.Brains.WebSearchEngine.QueryPlaceholder))
                {
                    string text = ((TextEntry)array[0]).Text;
                    // An unnamed failing row is listed by a fixed prefix plus its one-based
                    // position, so the third row shows as that prefix followed by 3.
                    string value = ((text == "") ? (Decode("^pNB\u000E", "åð\u0088²\u007FÜ0D±\n") + (i + 1)) : text);
                    list2.Add(value);
                }
            }

            bool flag = true;
            if (list2.Count > 0)
            {
                string text2 = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("¨\u009a\u009bnfw9I@N`_ :,>\u0019\r\n\u001e\u0016ç©ÃüïÐÃßßë§¿³¾\u0096¹\u0082\u0098\u0093vy", "~\u001B\u007FÓf8\u0098æ\nî3Ïú~I\u000E\u000C\u0012õ"), 0, false) + Decode("â");
                for (int j = 0; j < list2.Count; j++)
                {
                    if (j != 0)
                    {
                        // The separator is added before every name except the first, so the list
                        // has no leading or trailing separator.
                        text2 += Decode("ßÚ");
                    }

                    text2 += list2[j];
                }

                App.Dialogs.ShowError(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("sW$ <=O?\n\u0014.áêàúÈãÇÔÐ¬\u00adÿ\u0095¶\u0095\u009e\u009d\u0095d^pjxCY`R6%5", "@\u001FûÛ\u0003î]¸\u0003DCQX"), 0, false), text2);
                // Leaving flag false keeps the dialog open with the settings unchanged, so the
                // user can correct the listed rows.
                flag = false;
            }

            if (flag)
            {
                for (int k = 0; k < System.Linq.Enumerable.Count(rowsBox.Children); k++)
                {
                    Widget[] array2 = System.Linq.Enumerable.ToArray(((HBox)System.Linq.Enumerable.ToArray(rowsBox.Children)[k]).Children);
                    string text3 = ((TextEntry)array2[0]).Text;
                    string text4 = ((TextEntry)array2[1]).Text;
                    // Rows with an empty name or URL are left out without any message.
                    if (text3 != "" && text4 != "")
                    {
                        // The length checks stop Substring from throwing on short URLs. If the URL
                        // starts with neither the seven- nor the eight-character prefix, the
                        // seven-character prefix is inserted at the front.
                        if ((text4.Length < 7 || text4.Substring(0, 7) != Decode("ÂÅÌÏüâû")) && (text4.Length < 8 || text4.Substring(0, 8) != Decode("")))
                        {
                            text4 = text4.Insert(0, Decode("tW^A\u0002\u0010i", "y\\\u0085À]Éã4½\u0089sE.Ö£"));
                        }

                        list.Add(new WelreLio.Brains.WebSearchEngine(text3, text4));
                    }
                }

                // The whole list replaces the stored one, and the menu is refreshed from it before
                // the dialog closes.
                App.Settings.WebSearchEngines = list;
                brainWindow.UpdateWebSearchMenu();
                Close();
            }
        }

        /// <summary>
        /// Builds a row from an existing engine. Unlike the parameterless overload it does not
        /// check the row cap or the remove button of a lone row.
        /// </summary>
        private void AddRow(WelreLio.Brains.WebSearchEngine engine)
        {
            HBox hBox = new HBox();
            TextEntry nameEntry = new DialogTextEntry
            {
                Text = engine.Name
            };
            hBox.PackStart(nameEntry);
            TextEntry urlEntry = new DialogTextEntry
            {
                WidthRequest = 400.0,
                Text = engine.Url
            };
            hBox.PackStart(urlEntry);
            rowsBox.PackStart(hBox);
            ImageButton removeButton = new ImageButton(removeIconName, null)
            {
                VerticalPlacement = WidgetPlacement.Center,
                MinWidth = 24.0,
                MinHeight = 24.0
            };
            hBox.PackStart(removeButton);
            removeButton.ButtonClicked += delegate {
                RemoveRow(hBox);
            };
        }

        private void AddRow()
        {
            // RemoveRow disables the last row's remove button. When a second row is about to be
            // added, it is turned back on, and this happens before the cap check.
            if (System.Linq.Enumerable.Count(rowsBox.Children) == 1)
            {
                ((ImageButton)System.Linq.Enumerable.ToArray(((HBox)System.Linq.Enumerable.ToArray(rowsBox.Children)[0]).Children)[2]).Sensitive = true;
            }

            if (System.Linq.Enumerable.Count(rowsBox.Children) >= 12)
            {
                // At the cap the click does nothing and shows no message.
                return;
            }

            HBox hBox = new HBox();
            TextEntry nameEntry = new DialogTextEntry
            {
                Text = ""
            };
            hBox.PackStart(nameEntry);
            TextEntry urlEntry = new DialogTextEntry
            {
                WidthRequest = 400.0,
                Text = ""
            };
            hBox.PackStart(urlEntry);
            rowsBox.PackStart(hBox);
            ImageButton removeButton = new ImageButton(removeIconName, null)
            {
                VerticalPlacement = WidgetPlacement.Center,
                MinWidth = 24.0,
                MinHeight = 24.0
            };
            hBox.PackStart(removeButton);
            removeButton.ButtonClicked += delegate {
                RemoveRow(hBox);
            };
        }

        /// <summary>
        /// After removal the dialog height follows mainBox again. When one row is left, its remove
        /// button is disabled so the button cannot empty the list. For example, with two rows,
        /// removing either leaves one row whose button is greyed.
        /// </summary>
        private void RemoveRow(HBox row)
        {
            rowsBox.Remove(row);
            row.Dispose();
            UpdateHeight();
            if (System.Linq.Enumerable.Count(rowsBox.Children) == 1)
            {
                ((ImageButton)System.Linq.Enumerable.ToArray(((HBox)System.Linq.Enumerable.ToArray(rowsBox.Children)[0]).Children)[2]).Sensitive = false;
            }
        }

        /// <summary>
        /// Replaces every current row with the default engines. The change reaches the settings
        /// only if the user then saves with OK.
        /// </summary>
        private void ResetToDefaults()
        {
            LoadRows(WelreLio.Brains.WebSearchEngine.Defaults);
            RebuildLayout();
            UpdateHeight();
        }

        private void UpdateHeight()
        {
            // Copies mainBox's requested height onto the dialog, so it resizes when rows are
            // removed or replaced.
            base.Height = mainBox.HeightRequest;
        }
    }
}
