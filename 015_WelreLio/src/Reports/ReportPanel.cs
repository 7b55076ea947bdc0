/*
 * A Xwt panel that edits, runs, saves and loads report settings, with combo boxes and filter rows
 * whose visibility follows the chosen report type and attachment filter. Each filter property
 * setter keeps its backing field and combo box index in step, then triggers a results refresh, so
 * one change flows from property to UI to refresh. Saved reports are a JSON ReportSettings object
 * written through the brain data store, and loading reads it back and replays every value through
 * the same setters. The constructor must set up the bounds handler and build the layout before any
 * setter touches the combo boxes.
 */
using System;
using WelreLio.Data;
using WelreLio.Client;
using WelreLio.Model;
using Newtonsoft.Json;
using Xwt;
using System.Threading;
using System.Linq;
using System.Collections.Generic;
using WelreLio.Desktop;
using Xwt.Drawing;
using WelreLio.Controls;
using System.IO;
using WelreLio.UI;
using Cursor = Xwt.Cursor;
using WelreLio.Dialogs;

namespace WelreLio.Reports{
	public partial class ReportPanel : VBox{

		/// <summary>
		/// Pixel height of one result row; the bounds handler divides the scroll view height by it
		/// to get visibleRowCount.
		/// </summary>
		private const int RowHeight = 20;
		private const int PanelMinWidth = 200;
		private const float ShadeRatio = 0.5f;
		private const int LabelWidth = 60;

		private Color
			headerColor,
			rowColor,
			alternateRowColor,
			selectedRowColor,
			textColor;

		private bool isBusy;

		private const int MaxResultWidth = 300;
		public WelreLio.Model.Report CurrentReport{ get; private set; }

		private bool hasUnsavedChanges;

		public bool HasUnsavedChanges{
			get { return hasUnsavedChanges; }
		}

		private Thread searchThread;
		private bool cancelSearch;

		private ReportsHost host;

		private WelreLio.Data.IBrainDataStore brainStore;
		private Guid instanceId;

		private ComboBox reportTypeComboBox;
		private ComboBox sortOrderComboBox;
		private ComboBox accessTypeComboBox;

		private Button selectTypesButton;
		private Button withTagsButton;
		private Button withoutTagsButton;

		private DateTime startTime;
		private DateTime endTime;

		private WelreLio.Model.Reports.ReportTimeFilterType timeFilterType;

		private ResultsRenderer resultsRenderer;

		private List<WelreLio.Model.Reports.ReportResultItem> results;

		private ReportPanel.TypeSelector typeSelector;
		private ReportPanel.TagSelector tagSelector;
		private ReportPanel.DateRangeSelector dateRangeSelector;

		private ComboBox attachmentFilterComboBox;
		private TextEntry attachmentQueryEntry;

		private TextEntry attachmentSizeEntry;

		private TextEntry searchFilterEntry;

		private HBox withTagsRow;

		private HBox withoutTagsRow;

		private HBox typesRow;

		private HBox sortOrderRow;

		private HBox timeFilterRow;

		private HBox attachmentFilterRow;

		private HBox attachmentQueryRow;

		private HBox attachmentSizeRow;

		private HBox attachmentTypeRow;

		private VBox resultsBox;

		private ScrollView resultsScrollView;

		private List<Guid> availableTypes = new List<Guid>();
		private List<Guid> selectedTypes = new List<Guid>();
		private List<Guid> withTags = new List<Guid>();
		private List<Guid> withoutTags = new List<Guid>();
		private Dictionary<int, ReportRowWidget> resultRows = new Dictionary<int, ReportRowWidget>();
		private int firstVisibleRow;
		private int selectedRow;
		private bool isLoadingReport;
		private int scrollOffset;
		private int lastRowCount;

		private WelreLio.Model.Reports.ReportAttachmentFilter attachmentFilter = WelreLio.Model.Reports.ReportAttachmentFilter.All;

		/// <summary>
		/// Combo index is the enum value minus one, so an enum value of 1 maps to index 0; the
		/// index is only reassigned when it differs, and the filter rows are re-evaluated on each
		/// real change.
		/// </summary>
		public WelreLio.Model.Reports.ReportAttachmentFilter AttachmentFilter {
			get { return attachmentFilter; }
			private set {
				if (attachmentFilter == value) return;
				attachmentFilter = value;

				if (attachmentFilterComboBox.SelectedIndex != ((int) attachmentFilter) - 1) {
					attachmentFilterComboBox.SelectedIndex = ((int) attachmentFilter) - 1;
				}
				UpdateFilterRows();
			}
		}

		private string attachmentsQuery ="";
		private string attachmentsSize ="";
		private string searchFilter ="";
		private int visibleRowCount=5;

		/// <summary>
		/// Starts from the persisted user setting, and the setter writes every change back to it,
		/// so the sort order carries over between panels.
		/// </summary>
		private WelreLio.Model.Reports.ReportSortOrder sortOrder = UI.UserSettings.ReportSortOrder;

		public WelreLio.Model.Reports.ReportSortOrder SortOrder{
			get{ return sortOrder;}
			// Equal values return early, so no refresh runs and the report is not marked unsaved;
			// a real change persists the setting, marks unsaved changes, syncs the combo and
			// refreshes.
			private set{
				if (sortOrder == value) {
					return;
				}

				sortOrder = value;

				UI.UserSettings.ReportSortOrder = sortOrder;

				hasUnsavedChanges = true;
				
				if (sortOrderComboBox.SelectedIndex != ((int)sortOrder) - 1) {
					sortOrderComboBox.SelectedIndex = ((int)sortOrder) - 1;
				}

				RefreshResults (null, null);
			}
		}

		private WelreLio.Model.Reports.ReportThoughtAccessType accessType = WelreLio.Model.Reports.ReportThoughtAccessType.All;

		public WelreLio.Model.Reports.ReportThoughtAccessType AccessType {
			get{ return accessType;}
			// Same pattern as SortOrder, but the access type is not written to user settings.
			private set{
				if (accessType == value) {
					return;
				}
					
				accessType = value;

				hasUnsavedChanges = true;

				if (accessTypeComboBox.SelectedIndex != ((int)accessType) - 1) {
					accessTypeComboBox.SelectedIndex = ((int)accessType) - 1;
				}

				RefreshResults (null, null);
			}
		}
		private WelreLio.Model.Reports.ReportType reportType;
		public WelreLio.Model.Reports.ReportType ReportType {
			get{ return reportType;}
			// Does not set hasUnsavedChanges itself; UpdateFilterRows, called at the end, marks
			// the change and refreshes.
			private set{
				if (reportType == value) {
					return;
				}
					
				reportType = value;

				if (reportTypeComboBox.SelectedIndex != ((int)reportType) - 1) {
					reportTypeComboBox.SelectedIndex = ((int)reportType) - 1;
				}

				UpdateFilterRows();
			}
		}
		private Label statusLabel;

		private const int IconSize = 64;

		/// <summary>
		/// XORs each character with (seed + i * 7) % 255, where seed is the sum of the first four
		/// key characters; % binds tighter than ^. With key codes 10, 20, 30 and 40 the seed is
		/// 100, so index 2 uses (100 + 14) % 255 = 114. A key shorter than four characters throws
		/// IndexOutOfRangeException.
		/// </summary>
		private static String DecodeString(string text, string key) {
		    var seed = (char) (key[0] + key[1] + key[2] + key[3]);
		    var chars = text.ToCharArray();
		    for (var i = 0; i < chars.Length; i++) {
		        chars[i] = (char) (chars[i] ^ (seed + i * 7) % 255);
		    }
		    return new string(chars);
		}
		public void SaveAs(){
			var reportName = (string)null;
			// The dialog hands its text back only through the callback, so reportName stays null
			// if the user enters nothing.
			var dialog = new TextInputDialog(WelreLio.Model.Localization.Translate(DecodeString("ãÝÏ©¿\u00A0õ§\u0087\u0084\u0092\u008CThdtP]~VS ", ""), 0, false), WelreLio.Model.Localization.Translate(DecodeString("", "\r\u001F*»ªý\u007Fô"), 0, false), null, 40, new Action<string>((text) => {
				reportName = text;
			}), false);
			dialog.Run(DesktopApp.MainWindow);
			if(!String.IsNullOrWhiteSpace(reportName)){
				var entries = ((WelreLio.Data.BrainDataStore)brainStore).GetReportEntries();
				// SingleOrDefault throws if two saved entries share the name.
				var existing = brainStore.GetReport(Enumerable.SingleOrDefault(entries, entry => entry.Name == reportName));
				if(existing != null){
					// Confirmation is asked only when the name belongs to a different report;
					// re-saving the current report replaces it silently. The dialog result is
					// compared with the overwrite label text.
					if(CurrentReport == null || !(existing.Id == CurrentReport.Id)){
						var overwriteLabel = WelreLio.Model.Localization.Translate(DecodeString("\u0083½»¢²\u008AÅ½\u008FdzxdtPN", "lB\u0019ùØ"), 0, false);
						if(UI.MessageDialog.Ask(WelreLio.Model.Localization.Translate(DecodeString("", "\u001A_ò:\u0003NôL"), 0, false), WelreLio.Model.Localization.Translate(DecodeString("", "\rw\u0001CÊî4\u0094"), new[]{existing.Name}), new[]{overwriteLabel, WelreLio.Model.Localization.Translate(DecodeString("¯\u0081\u008Fwe\u007F6\\GCW^.", "ø\tÉ\"öh1"), 0, false)}) != overwriteLabel)
							return;
					}
					// The old entry is removed before the new one is written, so the name ends up
					// with one entry.
					DeleteReport(existing, false);
				}
				SaveReport(reportName, false);
			}
		}
		/// <summary>
		/// When deleteCurrent is true, CurrentReport is deleted first; DeleteReport reads
		/// report.Id, so CurrentReport must be non-null in that case.
		/// </summary>
		public void SaveReport(string name, bool deleteCurrent){
			if(String.IsNullOrWhiteSpace(name))
				throw new Exception(DecodeString("Èó÷ÎÈÚ\u0095Ï¢¼´ø\u00AD\u0083\u009D\u009B\u0089w*fqkNBAOb(p9?\u0008\t", "\u0096ÉXÒÞ)aäµ\u0097"));
			
			if(deleteCurrent){
				DeleteReport(CurrentReport, false);
			}
			var settings = new WelreLio.Model.Reports.ReportSettings(name);
			settings.ReportType = ReportType;
			settings.ReportSortOrder = SortOrder;
			settings.ReportThoughtAccessType = AccessType;
			settings.SelectedTypes = selectedTypes;
			settings.WithTags = withTags;
			settings.WithoutTags = withoutTags;
			settings.StartTime = startTime;
			settings.EndTime = endTime;
			settings.TimeFilterType = timeFilterType;
			settings.AttachmentFilter = AttachmentFilter;
			settings.AttachmentsQueryTextEntry = attachmentsQuery;
			settings.AttachmentsSizeTextEntry = attachmentsSize;
			settings.SearchFilterTextEntry = searchFilter;
			// After saving, CurrentReport is re-read from the returned entry so it reflects the
			// stored copy, and the unsaved flag is cleared.
			var entry = ((WelreLio.Data.BrainDataStore)brainStore).SaveReport(
				settings,
				false
				);
			CurrentReport = brainStore.GetReport(entry);
			hasUnsavedChanges = false;
		}

		/// <summary>
		/// Only the first line of the report file is read, so the settings JSON must be stored on
		/// one line; an empty file throws.
		/// </summary>
		public void LoadReport(WelreLio.Model.Report report){
			CurrentReport = report;
			string json = "";
			using(StreamReader streamReader = new StreamReader(report.FilePath)){
				if((json = streamReader.ReadLine()) == null){
					throw new Exception(DecodeString("", "µ¾Ûè\u000BL\u0014"));
				}
			}
			var settings = JsonConvert.DeserializeObject<WelreLio.Model.Reports.ReportSettings>(json);
			// Each setter below refreshes and marks unsaved changes on its own; the flag brackets
			// these assignments, one refresh runs after it is lowered, and hasUnsavedChanges is
			// reset last so loading leaves the report clean.
			isLoadingReport = true;
			ReportType = settings.ReportType;
			SortOrder = settings.ReportSortOrder;
			AccessType = settings.ReportThoughtAccessType;
			selectedTypes = settings.SelectedTypes;
			UpdateTypesButton();
			withTags = settings.WithTags;
			withoutTags = settings.WithoutTags;
			UpdateTagsButtons();
			startTime = settings.StartTime;
			endTime = settings.EndTime;
			timeFilterType = settings.TimeFilterType;
			UpdateTimeFilterButton();
			// Text entries are set directly besides their backing strings so the visible fields
			// match the loaded values.
			AttachmentFilter = settings.AttachmentFilter;
			attachmentsQuery = settings.AttachmentsQueryTextEntry;
			attachmentQueryEntry.Text = attachmentsQuery;
			attachmentsSize = settings.AttachmentsSizeTextEntry;
			attachmentSizeEntry.Text = attachmentsSize;
			searchFilter = settings.SearchFilterTextEntry;
			searchFilterEntry.Text = searchFilter;
			isLoadingReport = false;
			RefreshResults(null, null);
			hasUnsavedChanges = false;
		}

		public void DeleteReport(WelreLio.Model.Report report, bool askFirst){
			if(askFirst){
				var deleteLabel = WelreLio.Model.Localization.Translate(DecodeString("1\u000Fõüàø³àÎÞÜ´¢", "^:J\u0090\u0018ï\u0094aC.{ÛlÍ"), 0, false);
				// Proceeds only if the user picks the delete label; any other answer, including
				// closing the dialog, returns without deleting.
				if(UI.MessageDialog.Ask(WelreLio.Model.Localization.Translate(DecodeString("#\u001D\u001B\u0002\u0012ê¥ÖüÌÂÚÐ", "¨8ï\u0090¶f"), 0, false), WelreLio.Model.Localization.Translate(DecodeString("", "ö\u000CªÐe7#±Ý\u008Fjê"), new[]{report.Name}), new[]{deleteLabel, WelreLio.Model.Localization.Translate(DecodeString("sMK2\":u!\u0008\u001E\u0014\u001Bé", "Sº¼f\u000B"), 0, false)}) != deleteLabel){
					return;
				}
			} 
			((WelreLio.Data.BrainDataStore)brainStore).DeleteReport(report.Id, true);
			// Clears CurrentReport only when the deleted report is the one shown, so a later save
			// is treated as new.
			if(CurrentReport != null && CurrentReport.Id == report.Id){
				CurrentReport = null;
			}
		}

		public void ShowRecent(){
			// The ReportType setter returns early on an equal value, so when Recent is already
			// selected the refresh has to be requested directly.
			if (ReportType == WelreLio.Model.Reports.ReportType.Recent) {
				RefreshResults (null, null);
			} else {
				CurrentReport = null;
				ReportType = WelreLio.Model.Reports.ReportType.Recent;
			} 
		}

		private void UpdateFilterRows(){
			// Example: Attachments with ContentSearch shows the query and size rows but hides the
			// attachment type row, because ContentSearch is one of the five filters excluded from
			// it.
			sortOrderRow.Visible = ReportType != WelreLio.Model.Reports.ReportType.Statistics;
			attachmentFilterRow.Visible = ReportType == WelreLio.Model.Reports.ReportType.Attachments;
			attachmentQueryRow.Visible = ReportType == WelreLio.Model.Reports.ReportType.Attachments && AttachmentFilter == WelreLio.Model.Reports.ReportAttachmentFilter.ContentSearch;
			attachmentSizeRow.Visible = ReportType == WelreLio.Model.Reports.ReportType.Attachments && AttachmentFilter != WelreLio.Model.Reports.ReportAttachmentFilter.WebLinks;
			attachmentTypeRow.Visible = ReportType == WelreLio.Model.Reports.ReportType.Attachments && AttachmentFilter != WelreLio.Model.Reports.ReportAttachmentFilter.Notes && AttachmentFilter != WelreLio.Model.Reports.ReportAttachmentFilter.Folders && AttachmentFilter != WelreLio.Model.Reports.ReportAttachmentFilter.Images && AttachmentFilter != WelreLio.Model.Reports.ReportAttachmentFilter.None && AttachmentFilter != WelreLio.Model.Reports.ReportAttachmentFilter.ContentSearch;
			if (ReportType == WelreLio.Model.Reports.ReportType.Thoughts) {
				withoutTagsRow.Visible = true;
				withTagsRow.Visible = true;
			} else if (ReportType == WelreLio.Model.Reports.ReportType.Links || ReportType == WelreLio.Model.Reports.ReportType.Events) {
				typesRow.Visible = false;
				withoutTagsRow.Visible = false;
				withTagsRow.Visible = false;
			} else {
				withoutTagsRow.Visible = false;
				withTagsRow.Visible = false;
			} 
			hasUnsavedChanges = true;
			RefreshResults(null, null);
		}

		public ReportPanel(Data.IBrainDataStore store, ReportsHost reportsHost){
			brainStore = store;
			host = reportsHost;
			instanceId = Guid.NewGuid();
			// The backing field is set instead of the property because the setter uses the combo
			// boxes, which do not exist until BuildLayout runs.
			reportType = WelreLio.Model.Reports.ReportType.Thoughts;
			// Hooking BoundsChanged before BuildLayout is harmless because the handler returns
			// while ParentWindow is null.
			InitializeResults();
			BuildLayout();
			hasUnsavedChanges = false;
			// The first refresh is deferred through the scheduler with a delay of 500, and the
			// delegate returns false.
			Scheduler.RunAfter(500,delegate{
				RefreshResults(null, null);
				return false;
			});
		}

		private void InitializeResults(){
			results = new List<WelreLio.Model.Reports.ReportResultItem>();
			BoundsChanged += delegate {
				if (ParentWindow == null) {
					return;
				}
				// Integer truncation drops partial rows: a 210-pixel view gives 210 / 20 = 10.5,
				// stored as 10.
				visibleRowCount = (int) (resultsScrollView.ScreenBounds.Height / RowHeight);
				// Results are redrawn from row 0 only when a brain is open, the host is active and
				// there is something to show.
				if(DesktopApp.CurrentBrain != null && host.IsActive && results.Count > 0){
					ShowResultsFrom(0);
				}
			};
		}

	}
}
