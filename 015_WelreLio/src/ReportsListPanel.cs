/*
 * Shows a panel that lists saved-report results and lets the user choose the report type, sort
 * order, access type and attachment filter, then save, load or delete the report settings. Each
 * filter property keeps its combo box in step with its enum value and then either recomputes which
 * option rows are visible or reruns the query directly. Save copies the panel's filter fields into
 * a ReportQuery and passes it to the main window. Load reads that query back as JSON from the
 * first line of a file and pushes each value through the same setters and refresh methods. The
 * constructor builds the panel and schedules the first query after 500 ms, and resizing recomputes
 * how many rows fit on a page.
 */
using System;
using Xwt;
using System.Collections.Generic;
using System.Linq;
using WelreLio;
using System.IO;
using System.Threading;
using WelreLio.Sys;
using WelreLio.Model;

using Newtonsoft.Json;
using WelreLio.Core.DataExchange.Converters;
using CalsaVia;

namespace WelreLio
{
    namespace ReportsList
    {
        public partial class ReportsListPanel : VBox
        {
            /// <summary>
            /// Set by Save and Load, and cleared by ResetReport or by Delete when the deleted
            /// report has the same Id.
            /// </summary>
            public SavedReport CurrentReport { get; private set; }

            /// <summary>
            /// The SortOrder and AccessType setters and UpdateRowsVisibility set this to true.
            /// Save, the end of Load and the constructor clear it.
            /// </summary>
            public bool IsModified { get { return isModified; } }

            public Reports.AttachmentFilter AttachmentFilter
            {
                get
                {
                    return attachmentFilter;
                }
                private set
                {
                    // Returning early on an unchanged value stops a repeat of the combo update and
                    // the refresh that follows.
                    if (attachmentFilter == value)
                    { return; }

                    attachmentFilter = value;

                    // Combo items sit one below the enum value, so value 3 selects item 2. The
                    // combo is only written when its selection differs.
                    if (attachmentFilterCombo.SelectedIndex != (int)attachmentFilter - 1)
                    {
                        attachmentFilterCombo.SelectedIndex = (int)attachmentFilter - 1;
                    }

                    UpdateRowsVisibility();
                }
            }

            /// <summary>
            /// Combines each character of text by XOR with (k + i*7) % 255, where k is the sum of
            /// the first four key characters. Because XOR undoes itself, running it twice with the
            /// same key gives back the input.
            /// </summary>
            static string Decode(string text, string key)
            {
                var index = (char)(key[0] + key[1] + key[2] + key[3]);

                var result = text.ToCharArray();

                for (int i = 0; i < result.Length; i++)
                {
                    // % is applied before ^. For example, with k = 400, position 0 uses 400 % 255
                    // = 145 and position 1 uses 407 % 255 = 152.
                    result[i] = (char)(result[i] ^ (index + i * 7) % 255);
                }

                return new string(result);
            }

            public Reports.ReportSortOrder SortOrder
            {
                get
                {
                    return sortOrder;
                }
                private set
                {
                    if (sortOrder == value)
                    { return; }

                    sortOrder = value;

                    // The choice is also written to the preferences, which is where the field's
                    // starting value comes from.
                    DesktopUi.Preferences.ReportSortOrder = sortOrder;

                    isModified = true;

                    if (sortOrderCombo.SelectedIndex != (int)sortOrder - 1)
                    {
                        sortOrderCombo.SelectedIndex = (int)sortOrder - 1;
                    }

                    // Sorting does not change which rows are shown, so this reruns the query
                    // directly and skips UpdateRowsVisibility.
                    RefreshResults(null, null);
                }
            }

            public Reports.ReportType ReportType
            {
                get
                {
                    return reportType;
                }
                private set
                {
                    if (reportType == value)
                    { return; }

                    reportType = value;

                    if (reportTypeCombo.SelectedIndex != (int)reportType - 1)
                    {
                        reportTypeCombo.SelectedIndex = (int)reportType - 1;
                    }

                    // UpdateRowsVisibility also marks the panel modified and reruns the query.
                    UpdateRowsVisibility();
                }
            }

            public Reports.ThoughtAccessType AccessType
            {
                get
                {
                    return accessType;
                }
                private set
                {
                    if (accessType == value)
                    { return; }

                    accessType = value;

                    isModified = true;

                    if (accessTypeCombo.SelectedIndex != (int)accessType - 1)
                    {
                        accessTypeCombo.SelectedIndex = (int)accessType - 1;
                    }

                    // The access type does not change which rows are shown, so this reruns the
                    // query directly.
                    RefreshResults(null, null);
                }
            }

            /// <summary>
            /// Asks for a name and saves the current settings under it, replacing any saved report
            /// that already has that name.
            /// </summary>
            public void SaveAs()
            {
                string reportName = null;

                var dialog = new TextInputDialog(Strings.Get(Decode("", "\u0099\\sr\u0006Í"), 0, false), Strings.Get(Decode("", ">¸@â"), 0, false), null, 40, (name) =>
                {
                    // The dialog hands the name back through this callback. If the callback never
                    // runs, reportName stays null and nothing is saved.
                    reportName = name;
                }, false);

                dialog.Run(DesktopApp.MainWindow);

                if (!string.IsNullOrWhiteSpace(reportName))
                {
                    // SingleOrDefault throws if more than one saved report has this name.
                    var existing = mainWindow.GetSavedReports().SingleOrDefault(report => report.Name == reportName);

                    if (existing != null)
                    {
                        // The user is only asked to confirm when the name belongs to a report
                        // other than the current one. Re-saving the current report overwrites it
                        // without asking.
                        if (CurrentReport == null || existing.Id != CurrentReport.Id)
                        {
                            string overwrite = Strings.Get(Decode("", ">\u0081\u009B=;D¸y^"), 0, false);

                            // Ask returns the label of the chosen button. Any answer other than
                            // the overwrite label cancels the save.
                            if (DesktopUi.MessageDialog.Ask(Strings.Get(Decode("uK18<4O'\u0019\u0013\u000FóùûíÅ", "\u0003üÅqb·7þ\u001Dí"), 0, false), Strings.Get(Decode("÷ÉÃÕ³¼á\u0099«\u0081\u0099\u0085\u008Bh|jUrJM[K-&:<3\r", ""), new string[] { existing.Name }), new string[] { overwrite, Strings.Get(Decode("ÏáïÖÆÞ\u0099ý¤¢°¿\u008D", "g}m;Ô'\u0088@=´@/"), 0, false) }) != overwrite)
                            { return; }
                        }

                        // The old report is deleted without a second prompt before the new one is
                        // saved under the same name.
                        Delete(existing, false);
                    }

                    Save(reportName, false);
                }
            }

            /// <summary>
            /// Throws when the name is blank. When deleteCurrent is true, CurrentReport is deleted
            /// before the new query is built.
            /// </summary>
            public void Save(string name, bool deleteCurrent)
            {
                if (string.IsNullOrWhiteSpace(name))
                {
                    throw new Exception(Decode("\u001360\u000B\u0003\u0007Zòéùó½ÖÎÂÖ²³î¢µ\u0097\u0082\u009E\u008Dt'o5rBGT", "\u0090/Ù¶´\u0093£\u00A0"));
                }

                if (deleteCurrent)
                {
                    Delete(CurrentReport, false);
                }

                // The query holds the panel's state at this moment: the property values plus the
                // raw filter fields.
                var query = new Reports.ReportQuery(name);
                query.ReportType = ReportType;
                query.ReportSortOrder = SortOrder;
                query.ReportThoughtAccessType = AccessType;
                query.SelectedTypes = selectedTypes;
                query.WithTags = withTags;
                query.WithoutTags = withoutTags;
                query.StartTime = startTime;
                query.EndTime = endTime;
                query.TimeFilterType = timeFilterType;
                query.AttachmentFilter = AttachmentFilter;
                query.AttachmentsQueryTextEntry = attachmentsQuery;
                query.AttachmentsSizeTextEntry = attachmentsSize;
                query.SearchFilterTextEntry = searchFilter;

                // CurrentReport becomes the report that SaveReport returns, so later saves and
                // deletes act on it.
                CurrentReport = mainWindow.SaveReport(query);

                isModified = false;
            }

            public void Load(SavedReport report)
            {
                CurrentReport = report;

                string json = "";
                Reports.ReportQuery query;

                using (var reader = new StreamReader(report.FilePath))
                {
                    // Only the first line of the file is read as the query. An empty file throws.
                    if ((json = reader.ReadLine()) == null)
                    {
                        throw new Exception(Decode("ìÈÏÑî¦º¾ª«ÜÍ\u0097\u009Am*\u007Fwk\u0006_QZ&i$?;E\u0006\0\u0015ï¨éÿñÁ", ":Cn´\u0006hi÷XN\u0083e"));
                    }
                }

                query = JsonConvert.DeserializeObject<Reports.ReportQuery>(json);

                // Raised for the whole restore so other members can tell that a load is in
                // progress. The setters below still run their side effects.
                isLoadingReport = true;

                // ReportType is restored first, so row visibility matches the report type before
                // the other values come in. A setter whose value is unchanged does nothing.
                ReportType = query.ReportType;
                SortOrder = query.ReportSortOrder;
                AccessType = query.ReportThoughtAccessType;

                selectedTypes = query.SelectedTypes;
                RefreshTypesFilter();

                withTags = query.WithTags;
                withoutTags = query.WithoutTags;
                RefreshTagsFilter();

                startTime = query.StartTime;
                endTime = query.EndTime;
                timeFilterType = query.TimeFilterType;
                RefreshTimeFilter();

                // Going through the property updates the combo and row visibility. The text
                // filters below are written to both the field and its entry.
                AttachmentFilter = query.AttachmentFilter;

                attachmentsQuery = query.AttachmentsQueryTextEntry;
                attachmentsQueryEntry.Text = attachmentsQuery;

                attachmentsSize = query.AttachmentsSizeTextEntry;
                attachmentsSizeEntry.Text = attachmentsSize;

                searchFilter = query.SearchFilterTextEntry;
                searchEntry.Text = searchFilter;

                isLoadingReport = false;

                // One final refresh covers the case where no setter changed anything. isModified
                // is cleared only afterwards, because the setters set it to true.
                RefreshResults(null, null);

                isModified = false;
            }

            /// <summary>
            /// Deletes the report through the main window. When confirm is true, it first asks and
            /// cancels unless the delete button is chosen.
            /// </summary>
            public void Delete(SavedReport report, bool confirm)
            {
                if (confirm)
                {
                    string delete = Strings.Get(Decode("QoU\\@X\u0013\0.><\u0014\u0002", "Ò°2]aJ\u000Fô«"), 0, false);

                    if (DesktopUi.MessageDialog.Ask(Strings.Get(Decode("VnV]_Y\u0010\u0001)??\u0015\r", "\u0099POÚ ul-Â£"), 0, false), Strings.Get(Decode("", "(Ë6µ_\u0097"), new string[] { report.Name }), new string[] { delete, Strings.Get(Decode("-\u0003\tðäü·ãÆÀÖÙ¯", "ÂìÅù\u0083\u009E»"), 0, false) }) != delete)
                    { return; }
                }

                mainWindow.DeleteReport(report.Id, true);

                // Clears CurrentReport only when the deleted report is the one loaded, compared by
                // Id.
                if (CurrentReport != null && CurrentReport.Id == report.Id)
                {
                    CurrentReport = null;
                }
            }

            /// <summary>
            /// If the type is already Recent, this only reruns the query and keeps CurrentReport.
            /// Otherwise it clears CurrentReport, and the ReportType setter shows and refreshes the
            /// Recent view.
            /// </summary>
            public void ResetReport()
            {
                if (ReportType == Reports.ReportType.Recent)
                {
                    RefreshResults(null, null);

                    return;
                }

                CurrentReport = null;

                ReportType = Reports.ReportType.Recent;
            }

            /// <summary>
            /// Shows or hides the option rows for the current type and filter. For Attachments with
            /// LargeFiles, the filter row and size row show while the query row and search row are
            /// hidden. For Attachments with Query, the query row and search row show while the size
            /// row is hidden.
            /// </summary>
            void UpdateRowsVisibility()
            {
                sortRow.Visible = ReportType != Reports.ReportType.Events;
                attachmentFilterRow.Visible = ReportType == Reports.ReportType.Attachments;
                attachmentsQueryRow.Visible = ReportType == Reports.ReportType.Attachments && AttachmentFilter == Reports.AttachmentFilter.Query;
                searchRow.Visible = ReportType == Reports.ReportType.Attachments && AttachmentFilter != Reports.AttachmentFilter.LargeFiles;
                attachmentsSizeRow.Visible = ReportType == Reports.ReportType.Attachments
                    && AttachmentFilter != Reports.AttachmentFilter.Folders
                    && AttachmentFilter != Reports.AttachmentFilter.Notes
                    && AttachmentFilter != Reports.AttachmentFilter.Images
                    && AttachmentFilter != Reports.AttachmentFilter.Urls
                    && AttachmentFilter != Reports.AttachmentFilter.Query;

                if (ReportType == Reports.ReportType.All)
                {
                    primaryOptionsRow.Visible = true;
                    secondaryOptionsRow.Visible = true;
                }
                else
                {
                    // For Duplicates and Orphans the filters row is hidden as well.
                    if (ReportType == Reports.ReportType.Duplicates || ReportType == Reports.ReportType.Orphans)
                    {
                        filtersRow.Visible = false;
                    }

                    primaryOptionsRow.Visible = false;
                    secondaryOptionsRow.Visible = false;
                }

                isModified = true;

                RefreshResults(null, null);
            }

            /// <summary>
            /// Pixel height of one result row, which resizing uses to work out rowsPerPage.
            /// </summary>
            const int RowHeight = 20;

            const int HeaderRowHeight = 30;


            Xwt.Drawing.Color textColor;

            Xwt.Drawing.Color selectedTextColor;

            Xwt.Drawing.Color backgroundColor;

            Xwt.Drawing.Color selectedBackgroundColor;

            Xwt.Drawing.Color separatorColor;

            const float DimmedAlpha = 0.5f;
            const int SideMargin = 60;
            bool isBusy;
            const int RefreshDelay = 300;
            bool isModified = false;
            Thread queryThread = null;
            bool cancelQuery = false;
            ReportsListWindow reportsListWindow;
            Shell.MainWindow mainWindow;

            Guid instanceId;
            const int TileSize = 64;

            ComboBox reportTypeCombo;
            ComboBox sortOrderCombo;
            ComboBox accessTypeCombo;
            Button saveButton;
            Button deleteButton;
            Button refreshButton;
            DateTime startTime;
            DateTime endTime;

            Reports.TimeFilterType timeFilterType;

            ReportCanvas resultsCanvas;

            List<Reports.ReportItem> results;

            TypesFilter typesFilter;

            TagsFilter tagsFilter;

            TimeFilter timeFilter;

            ComboBox attachmentFilterCombo;

            TextEntry attachmentsQueryEntry;
            TextEntry attachmentsSizeEntry;
            TextEntry searchEntry;

            HBox primaryOptionsRow;
            HBox secondaryOptionsRow;
            HBox filtersRow;
            HBox sortRow;

            HBox headerRow;
            HBox attachmentFilterRow;
            HBox attachmentsQueryRow;
            HBox searchRow;
            HBox attachmentsSizeRow;



            VBox resultsBox;

            Xwt.ScrollView resultsScrollView;

            int pageIndex;

            int pageCount;

            bool isLoadingReport = false;

            int selectedIndex;

            int hoverIndex;

            Xwt.Label statusLabel;


            Reports.ReportType reportType;
            List<System.Guid> availableTypes = new List<System.Guid>();
            List<System.Guid> selectedTypes = new List<System.Guid>();
            List<System.Guid> withTags = new List<System.Guid>();
            List<System.Guid> withoutTags = new List<System.Guid>();
            Dictionary<int, ReportRow> rows = new Dictionary<int, ReportRow>();

			#region query options

			/// <summary>
			/// Starts at All, so the Load and setter checks compare against All until a filter is
			/// chosen.
			/// </summary>
			Reports.AttachmentFilter attachmentFilter = Reports.AttachmentFilter.All;

            String attachmentsQuery = "";
            String attachmentsSize = "";
            String searchFilter = "";

            /// <summary>
            /// Used until the first resize works out the real count from the scroll view's height.
            /// </summary>
            int rowsPerPage = 5;

            /// <summary>
            /// Starts from the stored preference, which the SortOrder setter writes back.
            /// </summary>
            Reports.ReportSortOrder sortOrder = DesktopUi.Preferences.ReportSortOrder;
            Reports.ThoughtAccessType accessType = Reports.ThoughtAccessType.All;
			#endregion
			public ReportsListPanel(Shell.MainWindow welrelio_main_win_, ReportsListWindow twelrelio_reports_list_win_)
            {
                mainWindow = welrelio_main_win_;
                reportsListWindow = twelrelio_reports_list_win_;

                instanceId = Guid.NewGuid();

                // Set on the field directly, because the setter would touch combo boxes that
                // BuildLayout has not created yet.
                reportType = Reports.ReportType.All;

                Initialize();
                BuildLayout();

                // Cleared after setup so the panel starts unmodified even if building it set the
                // flag.
                isModified = false;

                // The first query runs after 500 ms rather than during construction.
                UiTimer.Schedule(500, () =>
                {
                    RefreshResults(null, null);

                    return false;
                });
            }

            void Initialize()
            {
                results = new List<Reports.ReportItem>();

				BoundsChanged += (sender, e) =>
				{
					// Does nothing until the panel is inside a window.
					if(ParentWindow == null)
					{
						return;
					}

                    // Truncates the scroll view height divided by RowHeight. For example, 410 px /
                    // 20 = 20.5 gives 20 rows.
                    rowsPerPage = (int)(resultsScrollView.ScreenBounds.Height / (double)RowHeight);

                    // Redraws only when a brain is active, the window is shown and there are
                    // results. A resize always goes back to the first page.
                    if (DesktopApp.ActiveBrain != null && reportsListWindow.IsShown && results.Count > 0)
					{
						ShowPage(0);
					}
				};
			}

			
		}
    }
}
