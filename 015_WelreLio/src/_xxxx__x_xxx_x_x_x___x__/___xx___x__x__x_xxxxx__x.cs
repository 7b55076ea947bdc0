/*
 * Implements a report-building panel that holds a report's filter state (kind, sort order, access
 * type, selected types, tags, time range, attachment and search filters) and saves, reloads,
 * replaces and deletes it through the Brain. The SortOrder and AccessType setters keep their combo
 * boxes in step and end by calling _x_x_______x___xxx__x_xx(null, null). The ReportType and
 * AttachmentFilter setters reach that call through UpdateFilterVisibility. Saving packs the state
 * into a ReportSettings object, and loading reads it back as one JSON line from the report's file.
 * isModified marks unsaved edits and is cleared after each save and load.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Newtonsoft.Json;
using Xwt;
using Brain = WelreLio._xx_x_____x___x._xx_xx_x_xxx_xxxxxxxxxx;
using Report = WelreLio._____x__x__x__xxx_______._xxxx__x_x____xx_____;
// using Localizer = WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x; (joined: the global alias Localizer names the built class WelreLio.___xx_xxx_________xx_x__.Localization)
using ReportSettings = WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__xx_xx_xxxx_x_x_xx_xxx_;
using ReportKind = WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xx_xx_x_x_x__xx_xxx_;
using AttachmentFilterKind = WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxx_x__x_x_xx___x_xx_xx;
using ReportSortOrder = WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxxx_xxxx_____xx____;
using ThoughtAccessType = WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__x___xxxxxxx___xx_x_xxx;
using TimeFilterKind = WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x__xx_xxxxx_x__x_x_xxx;
using ReportItem = WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__;

namespace WelreLio._xxxx__x_xxx_x_x_x___x__
{
	public partial class ___xx___x__x__x_xxxxx__x : VBox
	{
		/// <summary>
		/// Height of one results row in pixels; the bounds handler divides the visible height by it
		/// to get pageSize.
		/// </summary>
		private const int RowHeight = 20;
		private const int HeaderHeight = 30;
		private const float ScrollStep = 0.5f;
		private const int IconColumnWidth = 60;
		public Report CurrentReport { get; private set; }
		public bool IsModified
		{
			get
			{
				return isModified;
			}
		}
		private Xwt.Drawing.Color headerColor;
		private Xwt.Drawing.Color rowColor;
		private Xwt.Drawing.Color alternateRowColor;
		private Xwt.Drawing.Color selectedRowColor;
		private Xwt.Drawing.Color borderColor;
		private bool isRefreshing = false;
		private const int RefreshDelay = 300;
		private bool isModified = false;
		private Thread workerThread;
		private bool cancelRequested = false;
		private _x___xxx_xxx_x_xx_x___xx options;
		private Brain brain;
		private Guid instanceId = Guid.NewGuid();
		private Xwt.ComboBox reportTypeComboBox;
		private Xwt.ComboBox sortOrderComboBox;
		private Xwt.ComboBox accessTypeComboBox;
		private Xwt.Button saveButton;
		private Xwt.Button deleteButton;
		private Xwt.Button newButton;
		private DateTime startTime;
		private DateTime endTime;
		private TimeFilterKind timeFilterType;
		private __xxxxxx_x__xxxx_xx___xx dateSelector;
		private List<ReportItem> reportItems;
		private __xx___xx___x_xx_x_xx_x_ resultsHeader;
		private _x__xxxxxxxxx__x_x___ resultsTable;
		private _x__xx__x___x___x_x_x_ resultsFooter;
		private ComboBox attachmentFilterComboBox;
		private TextEntry attachmentsQueryEntry;
		private TextEntry attachmentsSizeEntry;
		private TextEntry searchFilterEntry;
		private HBox dateRangeBox;
		private HBox timeFilterBox;
		private HBox tagsBox;
		private HBox typesBox;
		private HBox sortBox;
		private HBox attachmentFilterBox;
		private HBox attachmentsQueryBox;
		private HBox attachmentsSizeBox;
		private HBox searchFilterBox;
		private VBox resultsBox;
		private ScrollView resultsScrollView;
		private int selectedIndex;
		private int firstVisibleIndex = 0;
		private bool isLoading = false;
		private int itemCount;
		private int scrollOffset = 0;
		private List<Guid> availableTypes = new List<Guid>();
		private List<Guid> selectedTypes = new List<Guid>();
		private List<Guid> withTags = new List<Guid>();
		private List<Guid> withoutTags = new List<Guid>();
		private Dictionary<int, _xxx__xx_xx_x__xxxxxx_> rowsByIndex = new Dictionary<int, _xxx__xx_xx_x__xxxxxx_>();
		private AttachmentFilterKind attachmentFilter = AttachmentFilterKind.All;
		private string attachmentsQuery = "";
		private string attachmentsSize = "";
		private string searchFilter = "";
		/// <summary>
		/// Rows per page; it stays 5 until the first bounds change inside a window recomputes it.
		/// </summary>
		private int pageSize = 5;
		private Label statusLabel;
		private ThoughtAccessType accessType = ThoughtAccessType.All;
		/// <summary>
		/// Starts from the sort order kept in global settings, and the SortOrder setter writes each
		/// change back there.
		/// </summary>
		private ReportSortOrder sortOrder = _x_xx__xx__x_xxx___x_xx_.Settings._x_x__x_x__xxxx_xx_xxxx_;

		private ReportKind reportType;

		private const int MaxReportNameLength = 64;

		public AttachmentFilterKind AttachmentFilter {
			get {
				return attachmentFilter;
			}
			private set {
				// Equal values return at once, so setting the current value neither refreshes the
				// visible filters nor marks the report modified.
				if (attachmentFilter == value) {
					return;
				}
				attachmentFilter = value;
				// Combo box indexes start at zero while the enum values are offset by one, so
				// value 1 selects index 0; the comparison keeps an unchanged index from being
				// written again.
				if (attachmentFilterComboBox.SelectedIndex != (int)attachmentFilter - 1) {
					attachmentFilterComboBox.SelectedIndex = (int)attachmentFilter - 1;
				}
				UpdateFilterVisibility();
			}
		}

		public ReportSortOrder SortOrder { get { return sortOrder; }
			private set {
				if (sortOrder == value) {
					return;
				}
				sortOrder = value;
				// Persisting here makes the last chosen order the default for the next panel.
				_x_xx__xx__x_xxx___x_xx_.Settings._x_x__x_x__xxxx_xx_xxxx_ = sortOrder;
				isModified = true;
				if (sortOrderComboBox.SelectedIndex != (int)sortOrder - 1) {
					sortOrderComboBox.SelectedIndex = (int)sortOrder - 1;
				}
				_x_x_______x___xxx__x_xx(null, null);
			}
		}

		public ReportKind ReportType { get { return reportType; }
			private set {
				if (reportType == value) {
					return;
				}
				// isModified is not set here because UpdateFilterVisibility sets it and makes the
				// call that follows every filter change.
				reportType = value;
				if (reportTypeComboBox.SelectedIndex != (int)reportType - 1) {
					reportTypeComboBox.SelectedIndex = (int)reportType - 1;
				}
				UpdateFilterVisibility();
			}
		}

		public ThoughtAccessType AccessType { get { return accessType; }
			private set {
				if (accessType == value) {
					return;
				}
				accessType = value;
				isModified = true;
				if (accessTypeComboBox.SelectedIndex != (int)accessType - 1) {
					accessTypeComboBox.SelectedIndex = (int)accessType - 1;
				}
				_x_x_______x___xxx__x_xx(null, null);
			}
		}

		public void SaveReportAs()
		{
            string reportName = null;
			__xxxxxx_xx_xx_x_x__xx_ nameDialog = new __xxxxxx_xx_xx_x_x__xx_(
                Localizer.GetText("", 0, false),
                Localizer.GetText("", 0, false),
                null,
                40,
                (enteredName) =>
            {
	            reportName = enteredName;
            },
                false);
			// The dialog's callback stores the entered name; if it never runs, reportName stays
			// null and nothing is saved.
			nameDialog.RunModal(DesktopMainWindow.Current);
            if (!string.IsNullOrWhiteSpace(reportName))
            {
                // SingleOrDefault throws if two saved reports share the name, and yields null when
                // none does.
                var existingReport = brain.___x_xx_xx__x_____xxx().SingleOrDefault(report =>
	                report._x_xx_x_x___x_xxx == reportName);
                if (existingReport != null)
                {
                    // Confirmation is asked only when the name belongs to a different report; a
                    // match with the current report's id is overwritten without a prompt.
                    if (CurrentReport == null || existingReport.__x__x_xxxxx__xx_xxxx___ != CurrentReport.__x__x_xxxxx__xx_xxxx___)
                    {
                        string overwriteText = Localizer.GetText("", 0, false);
                        if (_x_xx__xx__x_xxx___x_xx_.Dialogs.Ask(
                                Localizer.GetText("", 0, false),
                                Localizer.GetText("", new string[] { existingReport._x_xx_x_x___x_xxx }),
                                new string[] { overwriteText, Localizer.GetText("", 0, false) }) != overwriteText)
                        {
                            return;
                        }
                    }

                    // The old report is removed before saving, and DeleteReport clears
                    // CurrentReport when it is the one removed.
                    DeleteReport(existingReport, false);
                }

                SaveReport(reportName, false);
            }
        }

        public void SaveReport(string reportName, bool replaceCurrent)
		{
			// A blank name throws before anything is deleted, so a replace never loses the old
			// report to a bad name.
			if (string.IsNullOrWhiteSpace(reportName))
			{
				throw new Exception("");
			}

			if (replaceCurrent)
			{
				DeleteReport(CurrentReport, false);
			}

			// The settings hold the current filter state under the given name; the Brain's result
			// becomes CurrentReport.
			var reportSettings = new ReportSettings(reportName)
			{
               ReportType = ReportType,
               ReportSortOrder = SortOrder,
               ReportThoughtAccessType = AccessType,
               SelectedTypes = selectedTypes,
               WithTags = withTags,
               WithoutTags = withoutTags,
               StartTime = startTime,
               EndTime = endTime,
               TimeFilterType = timeFilterType,
                AttachmentFilter = AttachmentFilter,
                AttachmentsQueryTextEntry = attachmentsQuery,
                AttachmentsSizeTextEntry = attachmentsSize,
                SearchFilterTextEntry = searchFilter
            };

			CurrentReport = brain._xx_x__x__xx_xxxx____(reportSettings);
			// Saved state matches the stored report, so the panel counts as unmodified.
			isModified = false;
		}

		public void LoadReport(Report report)
		{
			// CurrentReport is set before the file is read, so it stays set even if the read below
			// throws.
			CurrentReport = report;
			string line = "";
			using (StreamReader reader = new StreamReader(report._xxx__x__x_xxx___x_x__xx))
			{
				// Only the first line is read, and it must hold the whole JSON settings; an empty
				// file throws.
				if ((line = reader.ReadLine()) == null)
				{
					throw new Exception("");
				}
			}

            var reportSettings = JsonConvert.DeserializeObject<ReportSettings>(line);
			// isLoading is true while the restored values are applied and false again before the
			// final call below.
			isLoading = true;
			// ReportType is restored first, so its UpdateFilterVisibility pass still sees the old
			// AttachmentFilter; the AttachmentFilter setter further down runs that pass again with
			// the loaded value.
			ReportType = reportSettings.ReportType;
            SortOrder = reportSettings.ReportSortOrder;
			AccessType = reportSettings.ReportThoughtAccessType;
            selectedTypes = reportSettings.SelectedTypes;
			_x_x__xx___xxxx____x_x_x();

			withTags = reportSettings.WithTags;
            withoutTags = reportSettings.WithoutTags;
            _xx___x_xxx___x__xxx_x__();

			startTime = reportSettings.StartTime;
			endTime = reportSettings.EndTime;
			timeFilterType = reportSettings.TimeFilterType;
			___x___xxx_xx__x_xx();

			// If the loaded filter equals the current one the setter returns early, leaving the
			// visibility set by the ReportType step.
			AttachmentFilter = reportSettings.AttachmentFilter;
            attachmentsQuery = reportSettings.AttachmentsQueryTextEntry;
            // The text entries are updated by hand so the visible inputs show the loaded values.
            attachmentsQueryEntry.Text = attachmentsQuery;
            attachmentsSize = reportSettings.AttachmentsSizeTextEntry;
			attachmentsSizeEntry.Text = attachmentsSize;
			searchFilter = reportSettings.SearchFilterTextEntry;
			searchFilterEntry.Text = searchFilter;

			isLoading = false;

			// This explicit call runs even when every setter above returned early because no value
			// changed.
			_x_x_______x___xxx__x_xx(null, null);

			// Reset last, since the setters above set isModified to true while applying the loaded
			// values.
			isModified = false;
		}

		public void DeleteReport(Report report, bool askConfirmation)
		{
			if (askConfirmation)
			{
				string deleteText = Localizer.GetText("", 0, false);
				if (_x_xx__xx__x_xxx___x_xx_.Dialogs.Ask(
					    Localizer.GetText("", 0, false),
					    Localizer.GetText("", new string[] { report._x_xx_x_x___x_xxx }),
					    new string[] { deleteText, Localizer.GetText("", 0, false) }) != deleteText)
				{
					return;
				}
			}
			
			// The Brain deletes by the report's id, not its name, so two reports with the same
			// name are told apart here.
			brain.__xx___x__xx___xx__x_xx_(report.__x__x_xxxxx__xx_xxxx___, true);

			// CurrentReport is cleared only when the deleted report has its id, keeping the panel
			// off a report that no longer exists.
			if (CurrentReport != null && CurrentReport.__x__x_xxxxx__xx_xxxx___ == report.__x__x_xxxxx__xx_xxxx___)
			{
				CurrentReport = null;
			}
		}

		public void NewReport()
		{
			// The ReportType setter would return early for an unchanged value, so the call is made
			// directly; CurrentReport is left as it is on this path.
			if (ReportType == ReportKind.Thoughts)
			{
				_x_x_______x___xxx__x_xx(null, null);
				return;
			}

			CurrentReport = null;
			// Going through the setter syncs the combo box and runs UpdateFilterVisibility, which
			// ends with the same call.
			ReportType = ReportKind.Thoughts;
		}

		private void UpdateFilterVisibility()
		{
		    // For example, Attachments with the Urls filter shows the attachment filter and search
		    // filter boxes but hides the query and size boxes.
		    typesBox.Visible = !(ReportType == ReportKind.Tags);
			attachmentFilterBox.Visible = ReportType == ReportKind.Attachments;

			attachmentsQueryBox.Visible = ReportType == ReportKind.Attachments &&
				AttachmentFilter == AttachmentFilterKind.Search;

			attachmentsSizeBox.Visible = ReportType == ReportKind.Attachments &&
				!(AttachmentFilter == AttachmentFilterKind.Urls);

			searchFilterBox.Visible = ReportType == ReportKind.Attachments &&
				AttachmentFilter != AttachmentFilterKind.Folders &&
				AttachmentFilter != AttachmentFilterKind.Notes &&
				AttachmentFilter != AttachmentFilterKind.Images && AttachmentFilter != AttachmentFilterKind.Files &&
				!(AttachmentFilter == AttachmentFilterKind.Search);

			// Only Timeline reports show the date range and time filter boxes; every other kind
			// hides both.
			if (ReportType == ReportKind.Timeline)
			{
				dateRangeBox.Visible = true;
			    timeFilterBox.Visible = true;
			}
			else
			{
				if (ReportType == ReportKind.Links ||
				    ReportType == ReportKind.Events)
				{
				    // tagsBox is only hidden in this method, for Links and Events.
				    tagsBox.Visible = false;
				}

				dateRangeBox.Visible = false;
				timeFilterBox.Visible = false;
			}

			// Any visibility pass counts as an edit, so kind and attachment filter changes mark
			// the report modified.
			isModified = true;
			_x_x_______x___xxx__x_xx(null, null);
		}


		public ___xx___x__x__x_xxxxx__x(Brain brain, _x___xxx_xxx_x_xx_x___xx options)
		{
			this.brain = brain;
			this.options = options;

			// Assigned to the field, so the setter's combo box and visibility updates don't run
			// during construction.
			reportType = ReportKind.Timeline;

			InitializeEvents();

			_xx___x_x__x_____xx____x();

			// Reset after construction, since building the panel is not an edit.
			isModified = false;

			// The first call to the handler is delayed by 500 milliseconds.
			_xx_x_x______x____xx__.TimeoutInvoke(500, () =>
			{
				_x_x_______x___xxx__x_xx(null, null);
				return false;
			});
		}

		private void InitializeEvents()
		{
			reportItems =
				new List<ReportItem>();

			this.BoundsChanged += (sender, e) =>
			{
				// Without a parent window the screen bounds give no usable height, so nothing is
				// recomputed.
				if (this.ParentWindow == null)
				{
					return;
				}

				// The cast truncates, so a 410 pixel view gives 410 / 20 = 20.5 and a pageSize of
				// 20.
				pageSize = (int)(resultsScrollView.ScreenBounds.Height / RowHeight);

				// _xx_x_xx____x_xx____xxx_(0) runs only when the main window static is set, the
				// options flag is on and there are report items.
				if (DesktopMainWindow.___x___xxxxxx_x_xxx_xx__ != null && options.__xxx_xx__x_xxxx_xx && reportItems.Count > 0)
				{
					_xx_x_xx____x_xx____xxx_(0);
				}
			};
		}
    }
}
