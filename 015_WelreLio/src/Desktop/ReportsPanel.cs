/*
 * Holds the filter state for a reports view and reruns the report whenever a filter changes. The
 * combo boxes, popups and text entries mirror the filter fields. The SortOrder and AccessType
 * setters call OnRunReport directly, and the ReportType and AttachmentFilter setters go through
 * UpdateFilterRows, which first shows or hides the matching filter rows. Saving packs every filter
 * field into a ReportFilters object and stores it through IReportStore on the brain. Loading reads
 * the first line of the report's file as JSON and pushes the values back through the same setters
 * and fields. The filtersChanged flag tracks edits since the last save or load: setters raise it,
 * and saving or loading clears it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

using Xwt;

using Newtonsoft.Json;

using WelreLio.Core;
using WelreLio.Core.Reports;
using WelreLio.Client;

namespace WelreLio.Desktop {
  public partial class ReportsPanel : VBox {
    /// <summary>
    /// Height in pixels that a result row is assumed to take; the BoundsChanged handler divides the
    /// scroll view height by it to get rowsPerPage.
    /// </summary>
    private const int RowHeight = 20;
    private const int MaxColumnWidth = 200;
    private const float DimmedAlpha = 0.5f;
    private const int DateColumnWidth = 60;
    private Xwt.Drawing.Color backgroundColor;
    private Xwt.Drawing.Color alternateRowColor;
    private Xwt.Drawing.Color textColor;
    private Xwt.Drawing.Color linkColor;
    private Xwt.Drawing.Color highlightColor;

    private bool layoutBuilt;
    private const int RefreshDelay = 300;

    /// <summary>
    /// Set by the SortOrder and AccessType setters and by UpdateFilterRows. Cleared by the
    /// constructor, SaveReport and LoadReport, so it means "edited since the last save or load".
    /// </summary>
    private bool filtersChanged;

    private Thread workerThread;
    private bool cancelWorker;

    private ReportsHost host;
    private Brain brain;
    private Guid panelId;

    private ComboBox reportTypeCombo;
    private ComboBox sortOrderCombo;
    private ComboBox accessTypeCombo;
    private Button runButton;
    private Button saveButton;
    private Button loadButton;

    private DateTime startTime;
    private DateTime endTime;
    private TimeFilterType timeFilterType;

    private ReportGrid reportGrid;

    private List<ReportItem> reportItems;

    private TypeFilterPopup typeFilterPopup;
    private TagFilterPopup tagFilterPopup;
    private TimeFilterPopup timeFilterPopup;

    private ComboBox attachmentFilterCombo;
    private TextEntry attachmentsQueryEntry;
    private TextEntry attachmentsSizeEntry;
    private TextEntry searchFilterEntry;

    private HBox sortOrderRow;
    private HBox accessTypeRow;
    private HBox typeFilterRow;
    private HBox timeFilterRow;
    private HBox tagFilterRow;
    private HBox attachmentFilterRow;
    private HBox attachmentsSizeRow;
    private HBox attachmentsQueryRow;
    private HBox attachmentsOptionsRow;

    private VBox resultsBox;
    private ScrollView resultsScrollView;

    private int firstVisibleIndex;
    private int columnWidth;
    /// <summary>
    /// Raised only for the span of LoadReport's assignments, while the setters it calls still fire.
    /// </summary>
    private bool isLoadingFilters;
    private int totalCount;
    private int pageOffset;
    private Label headerLabel;

    private ReportType reportType;
    private const int IconSize = 64;

    private List<Guid> allTypes = new List<Guid>();
    private List<Guid> selectedTypes = new List<Guid>();
    private List<Guid> withTags = new List<Guid>();
    private List<Guid> withoutTags = new List<Guid>();

    private Dictionary<int, ThoughtIcon> iconCache = new Dictionary<int, ThoughtIcon>();
    private AttachmentFilter attachmentFilter = AttachmentFilter.All;
    private string attachmentsQueryText = "";
    private string attachmentsSizeText = "";
    private string searchFilterText = "";
    /// <summary>
    /// Fallback page size used until the first BoundsChanged event recomputes it from the scroll
    /// view height.
    /// </summary>
    private int rowsPerPage = 5;
    /// <summary>
    /// Starts from the stored setting, and the SortOrder setter writes back to it, so the chosen
    /// order carries over to the next panel.
    /// </summary>
    private ReportSortOrder sortOrder = App.Settings.ReportSortOrder;
    private ThoughtAccessType accessType = ThoughtAccessType.All;

    public Report CurrentReport { get; private set; }

    public bool FiltersChanged {
      get {
        return filtersChanged;
      }
    }

    public AttachmentFilter AttachmentFilter {
      get {
        return attachmentFilter;
      }
      // Returning early on an unchanged value makes repeated sets no-ops, so no refresh runs; the
      // combo index is value minus one, e.g. enum value 3 selects item 2.
      private set {
        if (attachmentFilter == value) {
          return;
        }

        attachmentFilter = value;

        if (attachmentFilterCombo.SelectedIndex != (int) attachmentFilter - 1) {
          attachmentFilterCombo.SelectedIndex = (int) attachmentFilter - 1;
        }
        UpdateFilterRows();
      }
    }

    public ReportSortOrder SortOrder {
      get {
        return sortOrder;
      }
      private set {
        if (sortOrder == value) {
          return;
        }

        sortOrder = value;
        // The new order is persisted to settings before the report reruns.
        App.Settings.ReportSortOrder = sortOrder;
        filtersChanged = true;

        if (sortOrderCombo.SelectedIndex != (int) sortOrder - 1) {
          sortOrderCombo.SelectedIndex = (int) sortOrder - 1;
        }
        OnRunReport(null, null);
      }
    }

    public ReportType ReportType {
      get {
        return reportType;
      }
      // Unlike SortOrder, this does not raise filtersChanged itself; UpdateFilterRows does that
      // and also runs the report.
      private set {
        if (reportType == value) {
          return;
        }

        reportType = value;

        if (reportTypeCombo.SelectedIndex != (int) reportType - 1) {
          reportTypeCombo.SelectedIndex = (int) reportType - 1;
        }
        UpdateFilterRows();
      }
    }

    public ThoughtAccessType AccessType {
      get {
        return accessType;
      }
      private set {
        if (accessType == value) {
          return;
        }

        accessType = value;
        filtersChanged = true;

        if (accessTypeCombo.SelectedIndex != (int) accessType - 1) {
          accessTypeCombo.SelectedIndex = (int) accessType - 1;
        }
        OnRunReport(null, null);
      }
    }

    public ReportsPanel(Brain brain, ReportsHost host) {
      this.brain = brain;
      this.host = host;
      // A fresh identifier is made for each panel instance.
      panelId = Guid.NewGuid();
      reportType = ReportType.AllThoughts;
      InitializeEvents();
      BuildLayout();
      // Cleared after InitializeEvents and BuildLayout, so that any flag set while the panel was
      // being set up does not count as a user edit.
      filtersChanged = false;
      // The first report runs 500 ms after construction rather than inline, once the layout
      // exists.
      UiTimer.Schedule(500, () => {
        OnRunReport(null, null);
        return false;
      });
    }

    public void SaveReportAs() {
      // Stays null if the dialog's callback never runs, which the whitespace check below treats as
      // a cancel.
      string name = null;

      TextInputDialog dialog = new TextInputDialog(
        Localization.Translate(
          DecryptString("dX4$ -N\"\0\u0001\u0019ñØôèðÔÙúÚ¯¬", "$A\u0082N±¦\u009FPz)(\u0094h"),
          0,
          false
        ),
        Localization.Translate(
          DecryptString("7\t\u0003\u0015óü¡ÄøÔÄÀÍ\u008E¦£°", "ê\u0018ã~®ê°^D`Ýá\u0006X"),
          0,
          false
        ),
        null,
        40,
        (string enteredName) => {
          name = enteredName;
        },
        false
      );

      dialog.Run(DesktopApp.MainWindow);

      if (!string.IsNullOrWhiteSpace(name)) {
        SavedReport[] savedReports = ((IReportStore) brain).GetSavedReports();
        // SingleOrDefault throws if two saved reports share the name, and it yields null when none
        // has it.
        Report existing = brain.ToReport(savedReports.SingleOrDefault(r => r.Name == name));
        if (existing is not null) {
          // The user is only asked to overwrite a different report of that name. Saving over the
          // report that is already current deletes and replaces it silently.
          if (CurrentReport is null || existing.Id != CurrentReport.Id) {
            string confirm = Localization.Translate(
              DecryptString("oAO6&>y\u0011\u0013\t\u0001\róáûó", "ò\u0098r/Rqz"),
              0,
              false
            );
            if (App.Dialogs.Ask(
              Localization.Translate(
                DecryptString("hDLK)#z\u0014\u0014\u000C\u0002\0\u000Cìøö", "ñ.ª_3\u0098Ð\u0019øÎ*èl:_"),
                0,
                false
              ),
              Localization.Translate(
                DecryptString("|PL,8%v\u0010\u0010\u0008\u0006\u000CðàäòÝÊÂÕÓ³¥®¢´\u008B\u0085", "Ã\u0003¤Ââ"),
                new string[] { existing.Name }
              ),
              new string[] {
                confirm,
                Localization.Translate(
                  DecryptString("Ìàè×Åß\u0096ü§£·¾\u008E", "ª«éN=ó"),
                  0,
                  false
                )
              }
            ) != confirm) {
              return;
            }
          }

          // The old entry is removed before saving, so only one saved report carries the name
          // afterwards.
          DeleteReport(existing, false);
        }

        SaveReport(name, false);
      }
    }

    /// <summary>
    /// Throws on a blank name. With replaceCurrent set, CurrentReport is deleted before the new one
    /// is stored.
    /// </summary>
    public void SaveReport(string name, bool replaceCurrent) {
      if (string.IsNullOrWhiteSpace(name)) {
        throw new Exception(
          DecryptString("\u001B>\u0008\u0003\u001B\u000F¢úñáû\u0085ÞÖÊ®º»öª\u008D\u009F\u009A\u0096t|/w=JJ_\\", "")
        );
      }

      if (replaceCurrent) {
        DeleteReport(CurrentReport, false);
      }

      ReportFilters resBuilderFilters = new ReportFilters(name);
      resBuilderFilters.ReportType = ReportType;
      resBuilderFilters.ReportSortOrder = SortOrder;
      resBuilderFilters.ReportThoughtAccessType = AccessType;
      resBuilderFilters.SelectedTypes = selectedTypes;
      resBuilderFilters.WithTags = withTags;
      resBuilderFilters.WithoutTags = withoutTags;
      resBuilderFilters.StartTime = startTime;
      resBuilderFilters.EndTime = endTime;
      resBuilderFilters.TimeFilterType = timeFilterType;
      resBuilderFilters.AttachmentFilter = AttachmentFilter;
      resBuilderFilters.AttachmentsQueryTextEntry = attachmentsQueryText;
      resBuilderFilters.AttachmentsSizeTextEntry = attachmentsSizeText;
      resBuilderFilters.SearchFilterTextEntry = searchFilterText;

      // The stored result becomes CurrentReport, so a later SaveReportAs under the same name
      // counts as overwriting itself.
      SavedReport saved = ((IReportStore) brain).SaveReport(resBuilderFilters, false);

      CurrentReport = brain.ToReport(saved);
      filtersChanged = false;
    }

    public void LoadReport(Report report) {
      CurrentReport = report;

      string json = "";
      ReportFilters filters;
      // Only the first line of the file is read; an empty file throws instead of deserializing
      // nothing.
      using (StreamReader r = new StreamReader(report.FilePath)) {
        if ((json = r.ReadLine()) == null) {
          throw new Exception(
            DecryptString("1ëêöËÅ×ÁÇÈùê²¹±Æ\u0083\u009B\u008F#xty{\u0006Y\\^b##80E\n\u001A\u0016ä", "ÂKa\u000E°\u0017")
          );
        }
      }

      filters = JsonConvert.DeserializeObject<ReportFilters>(json);

      // The assignments below go through the property setters, so the combos are resynced. A
      // setter whose value changes may also rerun the report or toggle filter rows. ReportType is
      // applied first so the later row visibility reflects the loaded type.
      isLoadingFilters = true;
      ReportType = filters.ReportType;
      SortOrder = filters.ReportSortOrder;
      AccessType = filters.ReportThoughtAccessType;
      // These plain fields bypass the setters, so each group is followed by a call that refreshes
      // its popup's label.
      selectedTypes = filters.SelectedTypes;
      UpdateTypeFilterLabel();
      withTags = filters.WithTags;
      withoutTags = filters.WithoutTags;
      UpdateTagFilterLabel();
      startTime = filters.StartTime;
      endTime = filters.EndTime;
      timeFilterType = filters.TimeFilterType;
      UpdateTimeFilterLabel();
      AttachmentFilter = filters.AttachmentFilter;
      attachmentsQueryText = filters.AttachmentsQueryTextEntry;
      attachmentsQueryEntry.Text = attachmentsQueryText;
      attachmentsSizeText = filters.AttachmentsSizeTextEntry;
      attachmentsSizeEntry.Text = attachmentsSizeText;
      searchFilterText = filters.SearchFilterTextEntry;
      searchFilterEntry.Text = searchFilterText;
      isLoadingFilters = false;

      OnRunReport(null, null);
      filtersChanged = false; // Report was run already and the filters set above marked the filters as changed.
    }

    public void DeleteReport(Report report, bool askFirst) {
      // A non-confirming answer from the dialog leaves the report in place.
      if (askFirst) {
        string confirm = Localization.Translate(
          DecryptString("\u00AD\u0083\u0089qc}4eMCSI!", "´^C\u0099â¨"),
          0,
          false
        );
        if (App.Dialogs.Ask(
          Localization.Translate(
            DecryptString("\x00\x05\a\"\x06&$3#', k76 $%+;}<'8?s+%162?##$5\x000&\x06\"=;356.)\x05374q^g", "#å\u00902ãôãE"),
            0,
            false
          ),
          Localization.Translate(
            DecryptString("î¦º¾ª«È©\u0091\u0097f~t[pHK]I/($>1\u000B", "é'\u00ADýs"),
            new string[] { report.Name }
          ),
          new string[] {
            confirm,
            Localization.Translate(DecryptString("", ""), 0, false)
          }
        ) != confirm) {
          return;
        }
      }

      ((IReportStore) brain).DeleteReport(report.Id, true);

      // CurrentReport is cleared only when it is the report just deleted; deleting some other
      // saved report keeps it.
      if (CurrentReport is not null && CurrentReport.Id == report.Id) {
        CurrentReport = null;
      }
    }

    public void NewReport() {
      // When the type is already Default, the setter would return early and nothing would rerun,
      // so the report is run directly here.
      if (ReportType == ReportType.Default) {
        OnRunReport(null, null);
        return;
      }

      CurrentReport = null;

      // The setter reaches UpdateFilterRows, which marks filters changed and reruns the report.
      ReportType = ReportType.Default;
    }

    private void UpdateFilterRows() {
      // Worked cases: Attachments with BySize shows the size and query rows but hides the options
      // row. Attachments with Missing hides the query row but shows the options row, because
      // Missing is not among the excluded filters. Browse hides only the time row.
      timeFilterRow.Visible = ReportType != ReportType.Browse;
      attachmentFilterRow.Visible = ReportType == ReportType.Attachments;
      attachmentsSizeRow.Visible = ReportType == ReportType.Attachments && AttachmentFilter == AttachmentFilter.BySize;
      attachmentsQueryRow.Visible = ReportType == ReportType.Attachments && AttachmentFilter != AttachmentFilter.Missing;
      attachmentsOptionsRow.Visible = ReportType == ReportType.Attachments && AttachmentFilter != AttachmentFilter.WebPages && AttachmentFilter != AttachmentFilter.Folders && AttachmentFilter != AttachmentFilter.Shortcuts && AttachmentFilter != AttachmentFilter.Files && AttachmentFilter != AttachmentFilter.BySize;
      if (ReportType == ReportType.AllThoughts) {
        sortOrderRow.Visible = true;
        accessTypeRow.Visible = true;
      } else {
        // typeFilterRow is hidden for Tags and Types, but nothing here makes it visible again for
        // other types.
        if (ReportType == ReportType.Tags || ReportType == ReportType.Types) {
          typeFilterRow.Visible = false;
        }
        sortOrderRow.Visible = false;
        accessTypeRow.Visible = false;
      }
      // Any row update counts as a filter change and triggers a rerun, including calls made while
      // loading a saved report.
      filtersChanged = true;

      OnRunReport(null, null);
    }

    private void InitializeEvents() {
      // The item list is created here, before BuildLayout, so the BoundsChanged handler can always
      // read its Count.
      reportItems = new List<ReportItem>();

      BoundsChanged += (sender, e) => {
        // Bounds can change before the panel sits in a window; the handler skips those events.
        if (ParentWindow is null) {
          return;
        }

        // Integer truncation drops a partial row: a 430-pixel view gives 21 rows, and one under 20
        // pixels gives 0.
        rowsPerPage = (int) (resultsScrollView.ScreenBounds.Height / RowHeight);

        // The first page is redrawn with the new size only when there is an active brain, the host
        // is showing reports and results exist.
        if (DesktopApp.ActiveBrain is not null && host.IsShowingReports && reportItems.Count > 0) {
          ShowPage(0);
        }
      };
    }
  }
}
