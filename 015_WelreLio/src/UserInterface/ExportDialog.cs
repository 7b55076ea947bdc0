/*
 * Lets the user edit a list of named export targets, each row holding a name entry, a path entry
 * and a delete button, and then saves the list and runs the export. The constructor stores the
 * settings and controller and builds every widget, filling the rows from
 * DesktopServices.ExportData.Elements; rows can then be added up to a limit, removed one by one,
 * or replaced by the defaults. On OK, ProcessTheChoice first looks for rows whose path holds the
 * invalid marker: if any exist it lists them in a message and keeps the dialog open, otherwise it
 * saves the complete rows, calls PerformExport and closes. Rows are read back by position, so the
 * widget order inside each row must not change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;
using WelreLio.Common;
using WelreLio.Export;

namespace WelreLio.UserInterface
{
    public class ExportDialog : DialogBase
    {
        private const int ExportDialogWidth = 560;
        private const int WidthOfColumOne = 100;
        /// <summary>
        /// Width request given to the path entry of every row.
        /// </summary>
        private const int WidthOfColumnOne = 400;
        /// <summary>
        /// Limits rows added with the add button only; CreateExportList packs however many elements
        /// it is given.
        /// </summary>
        private const int MaximumLineCount = 12;

        private ExportSettings exportSettings;
        private Xwt.TextEntry nameEntry;
        private ExportController exportController;
        private Xwt.VBox exportListBox;
        private Xwt.HBox pathLine;
        private Xwt.HBox buttonLine;
        private Xwt.VBox mainBox;
        /// <summary>
        /// Icon name handed to every row's delete button; like the texts below it is resolved once,
        /// when the field initializers run before the constructor body.
        /// </summary>
        private string deleteIconName = Decode("\u000C7\u0003/\u0006\u001Aëç¾ÓûÖÇÇÕ±æ\u0086»¼\u0083\u008E\u0081×Bd`expJP\u00170))", "¼\u0014Q6ðàpT\u001D×þè");
        private string exportPathLabelText = Localizer.GetText(Decode("sW$ <=O?\n\u0014.áêàúÈãÇÔÐ¬\u00ADÿ\u0096¾\u008B\u0088", "ÓÇ {Ö\u0081v\u0017Ë3Ý;\u009Aá"), 0, false);
        private string exportPathValueText = Localizer.GetText(Decode("", "\u0099(\u001B½ê\u009DªÞ\u000F(aHl"), 0, false);
        private string addLineButtonText = Localizer.GetText(Decode("", "\u000Fu]zE\u0098H\u000C½Û"), 0, false);
        private string restoreDefaultsButtonText = Localizer.GetText(Decode("F`q{qB\u0002d_#\u001B*7/\u0007\u00036\u0010áëáò²ñÏÂÝË", "\u0012½GêÅ"), 0, false);

        public ExportDialog(ExportSettings settings, ExportController controller)
        {
            exportSettings = settings;
            exportController = controller;
            // Must run after both fields are set, because building the widgets reads
            // exportSettings and calls ApplyButtonStyle on the controller.
            InitializeComponents();
        }

        private static string Decode(string encoded, string key)
        {
            // The sum of the key's first four characters is cast to char, so it wraps at 65536.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] characters = encoded.ToCharArray();
            for (int index = 0; index < characters.Length; index++)
            {
                // The % binds tighter than ^, so each character is XORed with (seed + index * 7) %
                // 255; with a seed of 300, index 0 uses 45 and index 1 uses 52. Applying the same
                // mask twice restores the character.
                characters[index] = (char)(characters[index] ^ (seed + index * 7) % 255);
            }
            return new string(characters);
        }

        private void InitializeComponents()
        {
            Title = Localizer.GetText(Decode("û¯¬¸´\u0085Ç§\u0092\u009CUhuiAAt^_)#4t5\u0001\u001B\u001A\u0018", "ó\nwJD(\u0097D"), 0, false);
            nameEntry = new StyledTextEntry();
            nameEntry.Text = exportSettings.Brain.Name;
            
            AddOkButton(ProcessTheChoice);
            AddDefaultCancelButton();

            pathLine = new Xwt.HBox();

            Xwt.Label labelReferencePath = new StyledLabel(exportPathLabelText)
            {
                WidthRequest = 100
            };
            Xwt.Label labelReferencePathResult = new StyledLabel(exportPathValueText);

            pathLine.PackStart(labelReferencePath);
            pathLine.PackStart(labelReferencePathResult);

            // Builds exportListBox before LayoutTheGui packs it into the main box.
            CreateExportList(DesktopServices.ExportData.Elements);

            buttonLine = new Xwt.HBox();

            var addLineButton = new StyledButton(addLineButtonText);
            // The controller's button style is applied only when the platform asks for themed
            // buttons; otherwise the styled button keeps its own look.
            if (PlatformSettings.UseThemedButtons)
            {
                exportController.ApplyButtonStyle(addLineButton);
            }
            addLineButton.Clicked += (sender, args) =>
            {
                AddEmptyExportElementLine();
            };
            buttonLine.PackStart(addLineButton);
            var restoreDefaultsButton = new StyledButton(restoreDefaultsButtonText);
            if (PlatformSettings.UseThemedButtons)
            {
                exportController.ApplyButtonStyle(restoreDefaultsButton);
            }
            restoreDefaultsButton.Clicked += (sender, args) =>
            {
                RestoreDefaultElements();
            };
            buttonLine.PackStart(restoreDefaultsButton);
            
            mainBox = new Xwt.VBox();
            
            // Packs the path line, row list and button line, in that order, into mainBox before it
            // becomes the dialog content.
            LayoutTheGui();

            Content = mainBox;

            Width = ExportDialogWidth;

            // Focus is placed on the name entry only once the dialog is shown.
            Shown += OnShown;
        }
        
        /// <summary>
        /// Create a line of controls for each export element
        /// </summary>
        private void CreateExportList(System.Collections.Generic.List<ExportElement> exportElements)
        {
            // A new box is made on every call, so restoring the defaults replaces the rows instead
            // of appending to them; LayoutTheGui then clears the old box out of mainBox.
            exportListBox = new Xwt.VBox();   
            
            foreach (ExportElement element in exportElements)
            {
                AddExportElementLine(element);
            }
        }

        private void LayoutTheGui()
        {
            BoxHelper.ClearChildren(mainBox);
            mainBox.PackStart(pathLine);
            mainBox.PackStart(exportListBox);
            mainBox.PackStart(buttonLine);
        }

        private void OnShown(object sender, System.EventArgs args)
        {
            nameEntry.SetFocus();
        }

        private void ProcessTheChoice()
        {
            List<ExportElement> listOfExportElements = new List<ExportElement>();
            List<string> referencesUsed = new List<string>();

            // First pass: gathers a label for every row whose path contains the invalid marker.
            for (int exportElement = 0; exportElement < exportListBox.Children.Count(); exportElement++)
            {
                Xwt.Widget[] theSupposedHBox = ((Xwt.HBox)exportListBox.Children.ToArray()[exportElement]).Children.ToArray();

                if (!((Xwt.TextEntry) theSupposedHBox[1]).Text.Contains(ExportElement.InvalidMarker))
                { 
                    string referenceName = ((Xwt.TextEntry) theSupposedHBox[0]).Text;
                    // A row with a blank name is labelled with a fixed prefix plus its 1-based
                    // position, so a blank third row gets the prefix followed by 3.
                    string nomenclatureUsed = referenceName == "" ? Decode("", "\u007F¯èÈÚ\u009Bö\nÅ`Íùà±") + (exportElement + 1) : referenceName;
                    referencesUsed.Add(nomenclatureUsed);
                }
            }

            bool nothingIsSelected = true;
            if (referencesUsed.Count > 0)
            {
                // Starts the message with a localized heading and a separator, then appends the
                // labels with a second separator between them; for labels a and b it reads
                // heading, separator, a, separator, b.
                string message = Localizer.GetText(Decode("", "\u000Cø\u0088iü"), 0, false) + Decode("+", "yÎ\u009D%ÜAö©'¾Ø");
                                 
                for (int i = 0; i < referencesUsed.Count; i++)
                {
                    if (i != 0)
                    {
                        message += Decode(",'", "lZ\u0013&ØA°`Ù\n°ó#\u00083");
                    }
                    message += referencesUsed[i];
                }

                DesktopServices.MessageBoxes.ShowMessage(Localizer.GetText(Decode("uQ^*\"3u5\u000C\u0012$\u001BäþðòåÁÎÚÒ£å\u009F°\u0093\u0094\u0087\u009B\u009BPj`~ESz\\H//", "¥Zñ?ë\u001Bo¡"), 0, false), message);
                // Keeps the dialog open and skips saving, so the user can correct the listed rows.
                nothingIsSelected = false;
            }

            if (nothingIsSelected)
            {
                for (int exportElement = 0; exportElement < exportListBox.Children.Count(); exportElement++)
                {
                    // Find a complete ExportElement
                    Xwt.Widget[] theSupposedHBox = ((Xwt.HBox)exportListBox.Children.ToArray()[exportElement]).Children.ToArray();
                    string referenceName = ((Xwt.TextEntry) theSupposedHBox[0]).Text;
                    string urlToOpen = ((Xwt.TextEntry) theSupposedHBox[1]).Text;

                    // Rows with an empty name or an empty path are dropped without notice.
                    if (referenceName != "" && urlToOpen != "")
                    {
                        // Both prefix checks are ordinal and case-sensitive; a path that starts
                        // with neither gets a fixed prefix inserted at position 0.
                        if (!urlToOpen.StartsWith(Decode("U0?\"cOH", "?z]&jÍ\u0082¢¹"), StringComparison.Ordinal) &&
                          !urlToOpen.StartsWith(Decode("ßÊ±¼\u00A0àÎÇ", "2IãXÀMiôÔ"), StringComparison.Ordinal))
                        {
                            urlToOpen = urlToOpen.Insert(0, Decode("\u0099\u008Ctw4:3", ""));
                        }

                        listOfExportElements.Add(new ExportElement(referenceName, urlToOpen));
                    }
                }
                
                // Replaces the stored list as a whole before the export, so PerformExport sees
                // only the rows kept above.
                DesktopServices.ExportData.Elements = listOfExportElements;
                exportController.PerformExport();
                base.Close();
            }
        }

        /// <summary>
        /// Packs name entry, path entry and delete button at positions 0, 1 and 2; ProcessTheChoice
        /// and the enable and disable logic index the row's children by these positions.
        /// </summary>
        private void AddExportElementLine(ExportElement exportElement)
        {
            Xwt.HBox currentLine = new Xwt.HBox();
            Xwt.TextEntry urlNewName = new StyledTextEntry();
            urlNewName.Text = exportElement.Name;
            currentLine.PackStart(urlNewName);
            Xwt.TextEntry urlNewPath = new StyledTextEntry();
            urlNewPath.WidthRequest = ExportDialog.WidthOfColumnOne;
            urlNewPath.Text = exportElement.Path;
            currentLine.PackStart(urlNewPath);
            exportListBox.PackStart(currentLine);

            ImageButton deleteButton = new ImageButton(deleteIconName, null)
            {
                VerticalPlacement = WidgetPlacement.Center,
                MinWidth = 24,
                MinHeight = 24,
            };
            
            currentLine.PackStart(deleteButton);
            // The lambda captures this row's box, so each delete button removes its own row.
            deleteButton.ButtonClicked += (sender, args) =>
            {
                RemoveExportElementLine(currentLine);
            };
        }
        
        private void AddEmptyExportElementLine()
        {
            // When exactly one row remains its delete button has been disabled by
            // RemoveExportElementLine, so it is enabled again before a second row appears.
            if (exportListBox.Children.Count() == 1)
            {
                ((ImageButton)((Xwt.HBox)exportListBox.Children.ToArray()[0]).Children.ToArray()[2]).Sensitive = true;
            }

            // With MaximumLineCount at 12 a row is added while 0 to 11 rows exist; a further click
            // adds nothing.
            if (exportListBox.Children.Count() < MaximumLineCount)
            {
                Xwt.HBox currentLine = new Xwt.HBox();
                Xwt.TextEntry urlNewName = new StyledTextEntry();
                urlNewName.Text = "";
                currentLine.PackStart(urlNewName);
                Xwt.TextEntry urlNewPath = new StyledTextEntry();
                urlNewPath.WidthRequest = ExportDialog.WidthOfColumnOne;
                urlNewPath.Text = "";
                currentLine.PackStart(urlNewPath);
                exportListBox.PackStart(currentLine);

                ImageButton deleteButton = new ImageButton(deleteIconName, null)
                {
                    VerticalPlacement = WidgetPlacement.Center,
                    MinWidth = 24,
                    MinHeight = 24,
                };
            
                currentLine.PackStart(deleteButton);
                deleteButton.ButtonClicked += (sender, args) =>
                {
                    RemoveExportElementLine(currentLine);
                };
            }
        }

        private void RemoveExportElementLine(Xwt.HBox lineToDelete)
        {
            exportListBox.Remove(lineToDelete);
            // The removed row is disposed and not reused.
            lineToDelete.Dispose();

            // Shrinks the dialog to the main box's requested height after the row is gone.
            FitHeight(); // Re-fit the dialog
            
            // Disabling the last row's delete button keeps the list from being emptied with the
            // delete buttons.
            if (exportListBox.Children.Count() == 1)
            {
                ((ImageButton)((Xwt.HBox)exportListBox.Children.ToArray()[0]).Children.ToArray()[2]).Sensitive = false;
            }
        }

        private void RestoreDefaultElements()
        {
            // Rebuilds the row list from ExportElement.DefaultElements, repacks the main box so it
            // holds the new list, then refits the height.
            CreateExportList(ExportElement.DefaultElements);
            LayoutTheGui();
            
            FitHeight();
        }

        private void FitHeight()
        {
            // Sets the dialog height to the height requested by mainBox.
            Height = mainBox.HeightRequest;
        }
    }
}
