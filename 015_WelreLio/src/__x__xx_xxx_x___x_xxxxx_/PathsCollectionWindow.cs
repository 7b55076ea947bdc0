/*
 * Edits the saved list of named paths as a stack of rows, each holding a name entry, a path entry
 * and a delete button, and writes the result back to PathsSettings.Paths. BuildUI builds the
 * header, the rows from the current settings and the add and reset buttons, then Layout stacks
 * them into mainBox. Add, delete and reset change the rows in place, and nothing is stored until
 * OK runs SavePaths. SavePaths refuses to save while any path lacks the path token; otherwise it
 * stores the non-empty rows and asks the owning window to refresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio._x____xx_x__x_____x__;
using WelreLio.__x__xx_xxx_x___x_xxxxx_;
using WelreLio.__x__xx_xxx_x___x_xxxxx_._x_x__xx___xx_x____xxx__;
using WelreLio._xx_xx_x___xxx_x_xx__;
using _xx_xxx__x_xx__x__x__x__;
using Xwt;

namespace WelreLio.__x__xx_xxx_x___x_xxxxx_
{
    public class PathsCollectionWindow : RelativeWindow
    {
        private const int WIDTH = 560;
        private const int MAXNBSTRING = 100;
        private const int ENTRYTEXTWIDTH = 400;
        /// <summary>
        /// Upper bound on rows. AddRow with no arguments does nothing once 12 rows exist, but rows
        /// loaded from settings or defaults go through AddRow(element), which does not check it.
        /// </summary>
        private const int MAXPATHS = 12;
        private DirectiveDescriptor descriptor;
        private TextEntry nameEntry;
        /// <summary>
        /// Supplies button styling, and is told to reload its paths after a successful save.
        /// </summary>
        private DirectiveWindow owner;
        private VBox rowsBox;
        private HBox headerBox;
        private HBox buttonsBox;
        private VBox mainBox;
        private string deleteIcon = Decode("è«¯\u0093ª¾\u008F\u0083Ú¿fyzlpV\u0003}V#.5$p&\0\u001C\täÜîô³ÔÅÕ", "ºÄVæ5rªMJW");
        private string keyHeader = Localizer.Get(Decode("", "\u000C6 ®º\u009C\u0005j"), 0, false);
        private string valueHeader = Localizer.Get(Decode("\u00160\u0001\u000B\u0001\u0012RÔïóËúÇß×Ó\u0086\u00A0±»±\u0082Â¦\u0088nZdewKK", ",\u00ADß\u0098 ']À"), 0, false);
        private string addText = Localizer.Get(Decode("I}zNFW\u0019i .\0?\0\u001A\u000C\u001E9íêþöÇ\u0089ïÑØ\u008D¯¦", "aa$&E"), 0, false);
        private string resetText = Localizer.Get(Decode("", "\u008FàOËÇ÷4"), 0, false);

        public PathsCollectionWindow(DirectiveDescriptor directiveDescriptor, DirectiveWindow directiveWindow)
        {
            descriptor = directiveDescriptor;
            owner = directiveWindow;
            BuildUI();
        }

        private void BuildUI()
        {
            Title = Localizer.Get(Decode("ñÕ¢¦¾¿ñ±\u0088\u0096¨fkc{wbDUW-.~\u00037\u0011\0\u0016", "Ëú\u001CÒZÁñ\u000Cz"), 0, false);

            nameEntry = new DirectiveNameEntry();
            nameEntry.Text = descriptor.Definition.Name;

            // SavePaths may return without closing, which leaves the window open for corrections.
            AddOkButton(SavePaths);

            AddCancelButton();

            headerBox = new HBox();
            var keyLabel = new TheLabel(keyHeader);
            keyLabel.WidthRequest = 100;
            var valueLabel = new TheLabel(valueHeader);
            headerBox.PackStart(keyLabel);
            headerBox.PackStart(valueLabel);

            BuildRows(PathsSettings.Paths);

            buttonsBox = new HBox();
            var bt1 = new TheButton(addText);
            // Both buttons get the owner's styling only when the app-wide setting asks for it.
            if (WelreLio._xx_xx_x___xxx_x_xx__.AppSettings.StyleButtons)
            {
                owner.StyleButton(bt1);
            }
            bt1.Clicked += (_, ___) =>
            {
                AddRow();
            };
            buttonsBox.PackStart(bt1);
            var bt2 = new TheButton(resetText);
            if (WelreLio._xx_xx_x___xxx_x_xx__.AppSettings.StyleButtons)
            {
                owner.StyleButton(bt2);
            }
            bt2.Clicked += (_, ___) =>
            {
                Reset();
            };
            buttonsBox.PackStart(bt2);

            mainBox = new VBox();

            Layout();

            Content = mainBox;
            Width = WIDTH;
            Shown += OnShown;
        }

        /// <summary>
        /// Replaces rowsBox with a new, empty box before filling it, so Layout must run afterwards
        /// for the new box to appear. Reset calls Layout directly, and BuildUI calls it after
        /// packing the buttons.
        /// </summary>
        private void BuildRows(List<DirectiveElement> elements)
        {
            rowsBox = new VBox();

            foreach (var element in elements)
            {
                AddRow(element);
            }
        }

        /// <summary>
        /// Same transform as in the path window: the first four key characters are summed into a
        /// seed, then each character is XORed with (seed + 7 * index) % 255. The key needs at least
        /// four characters.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] inputArray = text.ToCharArray();
            for (int i = 0; i < inputArray.Length; i++)
            {
                inputArray[i] = (char)(inputArray[i] ^ (c + i * 7) % 255);
            }
            return new string(inputArray);
        }

        private void Layout()
        {
            // Clearing first lets Reset swap in a new rows box without leaving the old one packed.
            // The packing order header, rows, buttons is the on-screen order.
            BoxHelper.Clear(mainBox);
            mainBox.PackStart(headerBox);
            mainBox.PackStart(rowsBox);
            mainBox.PackStart(buttonsBox);
        }

        private void OnShown(object sender, EventArgs args)
        {
            nameEntry.SetFocus();
        }

        private void SavePaths()
        {
            var elements = new List<DirectiveElement>();
            var invalidNames = new List<string>();
            // First pass: collects a label for every row whose path entry lacks PATH_TOKEN,
            // including rows left fully blank. Child positions 0 and 1 are the name and path
            // entries as packed by AddRow.
            for (int i = 0; i < rowsBox.Children.Count(); i++)
            {
                var children = ((HBox)(rowsBox.Children.ToArray()[i])).Children.ToArray();
                if (!((TextEntry)children[1]).Text.Contains(DirectiveElement.PATH_TOKEN))
                {
                    string name = ((TextEntry)children[0]).Text;
                    // A row with an empty name is listed by a fixed word plus its 1-based
                    // position, so the third row is reported with the number 3.
                    string nnom3 = name == "" ? Decode("\u00182\u000C\u000CP", "") + (i + 1).ToString() : name;
                    invalidNames.Add(nnom3);
                }
            }
            bool ok = true;
            if (invalidNames.Count > 0)
            {
                // The warning body is a localized message and a separator, followed by the
                // collected labels with a second separator placed only between neighbours, never
                // before the first.
                var s = Localizer.Get(Decode("\u0087£°´°\u0081Ã£\u009EaYtymEEpR#%?0p(\u0005\0\tèæèÂüÖÌ×Í\u0090µ¡¸¬\u0097", "NòÕ¬Ê\u000F"), 0, false) + Decode("Ë", "f\u008Dî\t2å«");
                for (int i = 0; i < invalidNames.Count; i++)
                {
                    if (i != 0)
                    {
                        s += Decode("åð", "æ\u009DÎvºDZæ1\u0010");
                    }
                    s += invalidNames[i];
                }
                MessageDialogs.ShowWarning(Localizer.Get(Decode("", "ó¢°\u0095Ê\u0092"), 0, false), s);
                // Clearing ok skips the save below and keeps the window open, so no partial list
                // is stored.
                ok = false;
            }
            if (ok)
            {
                // Second pass: it runs only when every path has the token, and it drops any row
                // whose name or path is empty.
                for (int i = 0; i < rowsBox.Children.Count(); i++)
                {
                    var children = ((HBox)(rowsBox.Children.ToArray()[i])).Children.ToArray();
                    var name = ((TextEntry)children[0]).Text;
                    var path = ((TextEntry)children[1]).Text;
                    if (name != "" && path != "")
                    {
                        // A fixed prefix is inserted at the start of the path unless its first
                        // seven or first eight characters match one of the two compared strings.
                        // The length checks make shorter paths count as non-matching instead of
                        // letting Substring throw.
                        if ((path.Length < 7 || path.Substring(0, 7) != Decode("", "<:×§\u008Aå¡¨Í'Býæä\u007F")) && (path.Length < 8 || path.Substring(0, 8) != Decode("", "")))
                        {
                            path = path.Insert(0, Decode("¼¯\u0096\u0099ÊØÑ", "wó¶²\tóm "));
                        }
                        elements.Add(new DirectiveElement(name, path));
                    }
                }
                // The whole list is replaced, so rows deleted in the window also disappear from
                // settings. The owner then refreshes before the window closes.
                PathsSettings.Paths = elements;
                owner.RefreshPaths();
                Close();
            }
        }

        /// <summary>
        /// The child order name, path, delete button is relied on by SavePaths, AddRow and
        /// RemoveRow, which reach these widgets by index 0, 1 and 2. The delete handler captures
        /// this row, so removing it needs no lookup.
        /// </summary>
        private void AddRow(DirectiveElement element)
        {
            var row = new HBox();
            var nameField = new DirectiveNameEntry();
            nameField.Text = element.Name;
            row.PackStart(nameField);
            var pathField = new DirectiveNameEntry();
            pathField.WidthRequest = ENTRYTEXTWIDTH;
            pathField.Text = element.Path;
            row.PackStart(pathField);
            rowsBox.PackStart(row);
            var deleteButton = new  TheImageButtonEmbed( deleteIcon, null)
            {
                VerticalPlacement = WidgetPlacement.Center, MinWidth = 24, MinHeight = 24,
            };
            row.PackStart(deleteButton);
            deleteButton.Pressed += (_, ___) =>
            {
                RemoveRow(row);
            };
        }

        private void AddRow()
        {
            // When a single row is left, RemoveRow has disabled its delete button. It is enabled
            // again here before a second row is added.
            if (rowsBox.Children.Count() ==1)
            {
                ((TheImageButtonEmbed)((HBox)(rowsBox.Children.ToArray()[0])).Children.ToArray()[2]).Sensitive = true;
            }
            // For example, with 12 rows already present the click adds nothing.
            if (rowsBox.Children.Count() < MAXPATHS)
            {
                var row = new HBox();
                var nameField = new DirectiveNameEntry();
                nameField.Text = "";
                row.PackStart(nameField);
                var pathField = new DirectiveNameEntry();
                pathField.WidthRequest = ENTRYTEXTWIDTH;
                pathField.Text = "";
                row.PackStart(pathField);
                rowsBox.PackStart(row);
                var deleteButton = new  TheImageButtonEmbed( deleteIcon, null)
                {
                    VerticalPlacement = WidgetPlacement.Center, MinWidth = 24, MinHeight = 24,
                };
                row.PackStart(deleteButton);
                deleteButton.Pressed += (___, ____) =>
                {
                    RemoveRow(row);
                };
            }
        }

        private void RemoveRow(HBox row)
        {
            rowsBox.Remove(row);
            // The removed row is disposed, so it cannot be packed again.
            row.Dispose();
            // The window height is reset to mainBox's requested height after the row count
            // changes.
            UpdateHeight();
            // With one row left, its delete button is disabled so the buttons cannot remove the
            // last row. AddRow reverses this when another row is added.
            if (rowsBox.Children.Count() == 1)
            {
                ((TheImageButtonEmbed)((HBox)(rowsBox.Children.ToArray()[0])).Children.ToArray()[2]).Sensitive = false;
            }
        }

        private void Reset()
        {
            // Rows are rebuilt from DefaultPaths, but settings stay untouched until OK succeeds.
            BuildRows(DirectiveElement.DefaultPaths);
            Layout();
            UpdateHeight();
        }

        private void UpdateHeight()
        {
            Height = mainBox.HeightRequest;
        }
    }
}
