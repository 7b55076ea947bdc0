/*
 * Builds a dialog that edits a list of cloud-type and ID pairs and writes the result to a static
 * list when the user confirms. The constructor stores the brain and owner objects, then
 * InitializeComponents builds a header row, one editable row per existing entry, and Add and Clear
 * buttons, all stacked in mainBox. Every row is an HBox holding a cloud-type entry, an ID entry
 * and a delete button, in that order, and OnOk, AddRow and RemoveRow all reach cells by those
 * positions. OnOk checks every ID for a separator first, and saves only when no row fails.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Ixlerio;
using WelreLio.Data;
using Xwt;

namespace WelreLio.__x_x___xx_x_x_x___xx__x
{
    /// <summary>
    /// Dialog for editing the list of cloud types and their IDs
    /// </summary>
    public class ChooseCloudTypesComboAndIdsDlg : ___xx____x_x_x_________
    {
        private const int DialogWidth = 560;

        private const int HeaderLabelWidth = 100;

        private const int IdEntryWidth = 400;

        /// <summary>
        /// Only the parameterless AddRow checks this limit, so rows built from existing entries in
        /// CreateRows can go past it.
        /// </summary>
        private const int MaxRows = 12;

        private WelreLio._x__xx_____x____xx_xx_x_.____x_____xx_x_x_xx___xx brain;

        private Xwt.TextEntry nameEntry;

        /// <summary>
        /// Used for a per-button call on Windows and notified from OnOk after the new list is
        /// stored.
        /// </summary>
        private __xxx_xx_x__xx_x___xxx_ owner;

        /// <summary>
        /// Each child is an HBox with the cloud-type entry at index 0, the ID entry at 1 and the
        /// delete button at 2; the casts in OnOk and the Sensitive toggles depend on that order.
        /// </summary>
        private Xwt.VBox rowsBox;

        private Xwt.HBox headerBox;

        private Xwt.HBox buttonBox;

        private Xwt.VBox mainBox;

        /// <summary>
        /// The same image name is passed to every delete button, in rows from existing entries and
        /// in added rows alike.
        /// </summary>
        private string deleteImageName = DecodeString("", "b\u009DWo¢\\GÁÍZìÉ°\u008C2É");

        private string cloudTypeHeaderText = WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(DecodeString("9íêþöÇ\u0089ùÐÞ\u0090¯°ª¼\u008E©\u009D\u009Aoev6QG@Q", "®´CÖ«\u0096&\u0008³°"), 0, false);

        private string idHeaderText = WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(DecodeString("«\u009F\u009Cict4vMMeX%911$\u000E\u000F\u0019\u0013ä¤ÄêóõÙÆÒ¬®", "m3ò\\\u0014$Ö=Ç<&/"), 0, false);

        private string addButtonText = WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(DecodeString("®\u0098\u0099lhi;KFHb]^4.<\u001F\u000B\u0008\u001C\u0018\u0019«Í÷þïÍØ", "5hÐ|·¡·"), 0, false);

        private string clearButtonText = WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(DecodeString("", ""), 0, false);

        public ChooseCloudTypesComboAndIdsDlg(WelreLio._x__xx_____x____xx_xx_x_.____x_____xx_x_x_xx___xx brainInfo, __xxx_xx_x__xx_x___xxx_ dialogOwner)
        {
            // Both fields must be set before InitializeComponents runs, because it reads a name
            // through brain and passes buttons to owner.
            brain = brainInfo;
            owner = dialogOwner;
            InitializeComponents();
        }

        private void InitializeComponents()
        {
            // Set up dialog properties
            base.Title = WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(DecodeString("", ""), 0, false);
            
            // Create the main name field
            nameEntry = new _xx__x_x__x_x__xx();
            // The top name entry is filled once from brain; OnOk never reads it back.
            nameEntry.Text = brain._xx__xx_xxxxx__x_xxx__x.Name;
            
            // Hands OnOk to a base-class method; OnOk decides by itself whether the dialog closes.
            _xx_x__xx___x__x____xx__(OnOk);
            
            _x__xxx_xxx_xx___x_x_xxx();
            
            // Create headers row
            headerBox = new Xwt.HBox();
            Xwt.Label cloudTypeHeader = new ___x_____xx_x_x_x_xx_x__(cloudTypeHeaderText) { WidthRequest = HeaderLabelWidth };
            Xwt.Label idHeader = new ___x_____xx_x_x_x_xx_x__(idHeaderText);
            headerBox.PackStart(cloudTypeHeader);
            headerBox.PackStart(idHeader);
            
            // Create rows for the existing entries
            CreateRows(__x_xx___x__xxx____xx_._x__x_xxxx_xx_xx_____xx_._xxx___xx__x_x___xxxxxx_);
            
            // Create action buttons
            buttonBox = new Xwt.HBox();
            Xwt.Button addButton = new _xx__x___x__x_x__x__x_xx(addButtonText);
            if (WelreLio._xxxxx_xxxx__x_xx____x.____xx__xxxx_xx__x____xx.IsWindows)
            {
                // On Windows only, each action button is passed to the owner before its click
                // handler is attached.
                owner._x__xxxx__xxxxx___x_xxx_(addButton);
            }
            // The Add button uses the parameterless AddRow, which stops adding at MaxRows rows.
            addButton.Clicked += delegate(object sender, System.EventArgs e) { AddRow(); };
            buttonBox.PackStart(addButton);
            
            Xwt.Button clearButton = new _xx__x___x__x_x__x__x_xx(clearButtonText);
            if (WelreLio._xxxxx_xxxx__x_xx____x.____xx__xxxx_xx__x____xx.IsWindows)
            {
                owner._x__xxxx__xxxxx___x_xxx_(clearButton);
            }
            clearButton.Clicked += delegate(object sender, System.EventArgs e) { ResetRows(); };
            buttonBox.PackStart(clearButton);
            
            // Main layout
            mainBox = new Xwt.VBox();
            // headerBox, rowsBox and buttonBox must all exist before this call, because
            // LayoutMainBox packs all three.
            LayoutMainBox();
            Content = mainBox;
            
            base.Width = DialogWidth;
            // Focus is set in the Shown handler, after the window is on screen, rather than during
            // construction.
            base.Shown += OnShown;
        }

        /// <summary>
        /// Always replaces rowsBox with a new, empty VBox, so the new rows only appear once
        /// LayoutMainBox packs it into mainBox again.
        /// </summary>
        private void CreateRows(System.Collections.Generic.List<WelreLio._x__xx_____x____xx_xx_x_.___xx_xxx__x_xx__xxxxx__> entries)
        {
            rowsBox = new Xwt.VBox();
            foreach (WelreLio._x__xx_____x____xx_xx_x_.___xx_xxx__x_xx__xxxxx__ entry in entries)
            {
                AddRow(entry);
            }
        }

        private void LayoutMainBox()
        {
            // Runs before the three packs; ResetRows calls the whole method again so that the new
            // rowsBox is packed.
            _xxxxxxxxxxx_xx_x___xx_x.__xx__xx_x___xxx_xx(mainBox);
            mainBox.PackStart(headerBox);
            mainBox.PackStart(rowsBox);
            mainBox.PackStart(buttonBox);
        }

        /// <summary>
        /// Reads only key[0] to key[3]; their sum, cut to char range, is the seed, and character i
        /// is XORed with (seed + 7·i) mod 255. For the key "abcd" the seed is 97+98+99+100 = 394,
        /// so character 2 is XORed with (394+14) mod 255 = 153. Because XOR undoes itself, the same
        /// call both encodes and decodes.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            // Derive the key from the first four key characters
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            
            // Apply a simple cipher
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // % binds tighter than ^, so the mask stays between 0 and 254 and only the low
                // eight bits of each character can change.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            
            // Return the processed entity
            return new string(chars);
        }

        private void OnShown(object sender, System.EventArgs args)
        {
            nameEntry.SetFocus();
        }

        /// <summary>
        /// Works in two passes over the rows: the first only collects rows whose ID lacks the
        /// separator, and the second builds the list of entries, but only when the first pass found
        /// none.
        /// </summary>
        private void OnOk()
        {
            System.Collections.Generic.List<WelreLio._x__xx_____x____xx_xx_x_.___xx_xxx__x_xx__xxxxx__> addItems = new System.Collections.Generic.List<WelreLio._x__xx_____x____xx_xx_x_.___xx_xxx__x_xx__xxxxx__>();
            System.Collections.Generic.List<string> invalidRows = new System.Collections.Generic.List<string>();
            
            // Collect the rows whose ID lacks the separator
            for (int i = 0; i < rowsBox.Children.Count(); i++)
            {
                // cells[0] is the cloud-type entry and cells[1] the ID entry, as packed by AddRow.
                Xwt.Widget[] cells = ((Xwt.HBox)rowsBox.Children.ElementAt(i)).Children.ToArray();
                
                if (!((Xwt.TextEntry)cells[1]).Text.Contains(WelreLio._x__xx_____x____xx_xx_x_.___xx_xxx__x_xx__xxxxx__._xxx___xx___xx__xxxx_x__))
                {
                    string cloudType = ((Xwt.TextEntry)cells[0]).Text;
                    // A row with an empty cloud type is named by a fixed prefix plus its 1-based
                    // position, so the third row reads as that prefix followed by "3".
                    string rowLabel = (cloudType == "") ? DecodeString("ÃÿóÁ\u008B", "\u008A}ºÌ¹Õz\u0083\nñà") + (i + 1).ToString() : cloudType;
                    invalidRows.Add(rowLabel);
                }
            }
            
            bool valid = true;
            // Any flagged row stops the save: a message lists the rows, valid becomes false, and
            // the dialog stays open with nothing assigned.
            if (invalidRows.Count > 0)
            {
                string message = WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(DecodeString("", ""), 0, false) + DecodeString("â", "");
                for (int i = 0; i < invalidRows.Count; i++)
                {
                    // The separator goes between labels only, never before the first one.
                    if (i != 0) message += DecodeString("sF", "ÈuUËI'");
                    message += invalidRows[i];
                }
                
                __x_xx___x__xxx____xx_._xx_xxx_______x____x__._xxxxxxxx__x_x_x_x___x_x(WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(DecodeString("", "h1'KN|"), 0, false), message);
                valid = false;
            }
            
            if (valid)
            {
                // Process each row in the main container
                for (int i = 0; i < rowsBox.Children.Count(); i++)
                {
                    Xwt.Widget[] cells = ((Xwt.HBox)rowsBox.Children.ElementAt(i)).Children.ToArray();
                    
                    string cloudType = ((Xwt.TextEntry)cells[0]).Text;
                    string id = ((Xwt.TextEntry)cells[1]).Text;
                    
                    // Check if valid
                    if (cloudType != "" && id != "")
                    {
                        // Add the prefix when the ID starts with neither known prefix
                        if (!id.StartsWith(DecodeString("ÛÎµ¸õùò", ""), StringComparison.Ordinal)
                            && !id.StartsWith(DecodeString("V18#)[G@", "Ý\u0019?\u0008Á"), StringComparison.Ordinal))
                        {
                            id = id.Insert(0, DecodeString("", "WÁ\u0082H-\u0018¼"));
                        }
                        
                        // Add to result list
                        addItems.Add(new WelreLio._x__xx_____x____xx_xx_x_.___xx_xxx__x_xx__xxxxx__(cloudType, id));
                    }
                }
                
                // Set the options and close
                __x_xx___x__xxx____xx_._x__x_xxxx_xx_xx_____xx_._xxx___xx__x_x___xxxxxx_ = addItems;
                // The owner is notified only after the static list holds the new entries, and the
                // dialog closes after that.
                owner.__x___xxxx_x__xx_x___x__();
                base.Close();
            }
        }

        /// <summary>
        /// Builds a row from an existing entry without checking MaxRows and leaves its delete
        /// button sensitive.
        /// </summary>
        private void AddRow(WelreLio._x__xx_____x____xx_xx_x_.___xx_xxx__x_xx__xxxxx__ entry)
        {
            Xwt.HBox row = new Xwt.HBox();
            
            // Cloud type input
            Xwt.TextEntry cloudTypeEntry = new _xx__x_x__x_x__xx();
            cloudTypeEntry.Text = entry._x_x_xxxx__x_xx_x__xxxx_;
            row.PackStart(cloudTypeEntry);
            
            // ID input
            Xwt.TextEntry idEntry = new _xx__x_x__x_x__xx { WidthRequest = IdEntryWidth };
            idEntry.Text = entry.__xx_______xxxxx_xx_x_xx;
            row.PackStart(idEntry);
            
            // The row is packed before its delete button is added, but the button still ends up at
            // index 2.
            rowsBox.PackStart(row);
            
            // Delete button
            var deleteButton = new ______________xxxx__x_x_(
                deleteImageName,
                (string)null)
            {
                VerticalPlacement = Xwt.WidgetPlacement.Center,
                MinWidth = 24,
                MinHeight = 24
            };
            row.PackStart(deleteButton);
            // The lambda captures this row, so a click removes exactly the row that owns the
            // button.
            deleteButton.________xxx_______xx += (object sender, System.EventArgs e) => { RemoveRow(row); };
        }

        /// <summary>
        /// Adds an empty row for the Add button; it differs from AddRow(entry) in the empty text,
        /// the MaxRows check and the re-enabling of a lone row's delete button.
        /// </summary>
        private void AddRow()
        {
            // A single remaining row gets its delete button back once a second row is added
            if (rowsBox.Children.Count() == 1)
            {
                ((Xwt.HBox)rowsBox.Children.First()).Children.ElementAt(2).Sensitive = true;
            }
            
            // Only add a new row if we haven't reached the maximum
            if (rowsBox.Children.Count() < MaxRows)
            {
                Xwt.HBox row = new Xwt.HBox();
                
                // Cloud type input
                Xwt.TextEntry cloudTypeEntry = new _xx__x_x__x_x__xx();
                cloudTypeEntry.Text = "";
                row.PackStart(cloudTypeEntry);
                
                // ID input
                Xwt.TextEntry idEntry = new _xx__x_x__x_x__xx { WidthRequest = IdEntryWidth };
                idEntry.Text = "";
                row.PackStart(idEntry);
                
                rowsBox.PackStart(row);
                
                // Delete button
                var deleteButton = new ______________xxxx__x_x_(
                    deleteImageName,
                    (string)null)
                {
                    VerticalPlacement = Xwt.WidgetPlacement.Center,
                    MinWidth = 24,
                    MinHeight = 24
                };
                row.PackStart(deleteButton);
                deleteButton.________xxx_______xx += (object sender, System.EventArgs e) => { RemoveRow(row); };
            }
        }

        private void RemoveRow(Xwt.HBox row)
        {
            // The row is removed from rowsBox and disposed before the height is updated to the new
            // layout.
            rowsBox.Remove(row);
            row.Dispose();
            UpdateHeight();
            // With one row left, its delete button is disabled, so the buttons can never remove
            // the last row.
            if (rowsBox.Children.Count() == 1)
            {
                ((Xwt.HBox)rowsBox.Children.First()).Children.ElementAt(2).Sensitive = false;
            }
        }

        private void ResetRows()
        {
            // Rebuilds the rows from a static list on the entry type instead of the current
            // contents, then packs the layout again and resizes.
            CreateRows(WelreLio._x__xx_____x____xx_xx_x_.___xx_xxx__x_xx__xxxxx__.__x___xxx_____x_xx_x_x_);
            LayoutMainBox();
            UpdateHeight();
        }

        private void UpdateHeight()
        {
            // The window height follows mainBox's requested height after rows are added or
            // removed.
            base.Height = mainBox.HeightRequest;
        }
    }
}
