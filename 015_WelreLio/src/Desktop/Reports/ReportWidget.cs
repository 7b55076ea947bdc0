/*
 * Report panel that lets the user pick a report type, sort order, access type and attachment
 * filters, shows matching results in a scrolled list, and saves or loads those choices as named
 * presets. The selection setters keep each combo box in step with its backing field, where a combo
 * index is the enum value minus one. Every change ends in UpdateVisibility or RefreshResults, so
 * changing one choice reruns the report. Presets are saved and deleted through the brain cast to
 * LocalBrain; ApplyPreset reads one back as JSON from the first line of the preset thought's
 * attachment file and pushes each value through the same setters and pickers. isModified is raised
 * by the setters and cleared when a preset is saved or applied.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using WelreLio.Brains;
using WelreLio.Core;
using WelreLio.Core.Reports;
using Xwt;
using Xwt.Drawing;
using Color = Xwt.Drawing.Color;

namespace WelreLio.Desktop.Reports;

public partial class ReportWidget : Xwt.VBox
{
    /// <summary>
    /// Pixel height of one result row; the visible row count is the scroll view's height divided by
    /// this.
    /// </summary>
    private const     int                                 RowHeight = 20;
    private const     int                                 HeaderHeight = 30;
	private const     float                     DimFactor = 0.5f;
    private const     int                                 LabelWidth = 60;
    private           Color backgroundColor;
    private           Color textColor;
    private           Color selectedColor;
    private           Color hoverColor;
    private           Color borderColor;
    private           bool  isLoading;
    private const     int                                 RefreshDelay = 300;
    private           bool  isModified;
    private           Thread              worker;
    private           bool  cancelRequested;
    private           ReportPane      host;
    private           BrainBase            brain;
    private           Guid                        instanceId;
    private           ComboBox          reportTypeCombo;
    private           ComboBox         sortOrderCombo;
    private           ComboBox          accessTypeCombo;
    private           Button                   savePresetButton;
    private           Button                    loadPresetButton;
    private           Button                  refreshButton;
    private           DateTime                  startTime;
    private           DateTime                  endTime;
    private           TimeFilterType      timeFilterType;
    private           ReportLayout      layout;
    private           List<ReportItem> items;
    private           TypePicker         typePicker;
    private           TagPicker         tagPicker;
    private           TimePicker      timePicker;
    private           ComboBox          attachmentFilterCombo;
    private           TextEntry              attachmentsQueryEntry;
    private           TextEntry              attachmentsSizeEntry;
    private           TextEntry              searchFilterEntry;
    private           HBox                        startTimeBox;
    private           HBox                        endTimeBox;
    private           HBox                        sortOrderBox;
    private           HBox                        accessTypeBox;
    private           HBox                        tagsBox;
    private           HBox                        attachmentFilterBox;
    private           HBox                        attachmentsQueryBox;
    private           HBox                        attachmentsSizeBox;
    private           HBox                        searchFilterBox;
    private           VBox                        resultsBox;
    private           ScrollView         resultsScroll;
    private           int                                pageIndex;
    private           int                                pageCount;
    private           bool isApplyingPreset;
    private           int                                firstVisibleRow;
    private           int                                lastVisibleRow;
    private           Xwt.Label                    statusLabel;
    private           ReportType      reportType;
    private const     int  IconSize   = 64;
    public            Thought      CurrentPreset { get; private set; }
    public bool                       IsModified  =>  isModified;
	public            AttachmentFilter      SelectedAttachmentFilter
    {
        get=>attachmentFilter;
        // Combo indices are the enum value minus one, so a filter whose value is 3 selects index
        // 2; the index is only written when it differs, so a change that came from the combo does
        // not set it again. UpdateVisibility then shows or hides the query, size and search rows
        // and refreshes the results.
        private set
                    {
                        if (attachmentFilter       == value) return;
            attachmentFilter       = value;
            if (      attachmentFilterCombo.SelectedIndex != (int)      attachmentFilter       - 1) attachmentFilterCombo.SelectedIndex = (int)attachmentFilter - 1;
            UpdateVisibility();
        
                    }
    }


    public            ReportSortOrder        SelectedSortOrder
    {
        get=>sortOrder;

        private set
    {
                        if (sortOrder               == value) return;

            sortOrder               = value;

            // Writing the order back to the app settings makes it the starting order for widgets
            // created later, because the sortOrder field is initialized from the same setting.
            DesktopApp. Settings. ReportSortOrder         = sortOrder;

            isModified         = true;
            if (      sortOrderCombo.SelectedIndex != (int)      sortOrder               - 1) sortOrderCombo.SelectedIndex = (int)sortOrder               - 1;
            RefreshResults(null, null);
        
        }
    }

    public            ReportType       SelectedReportType
    {
        get => reportType;

        // This setter does not refresh by itself; UpdateVisibility adjusts which option rows show,
        // sets isModified and then refreshes.
        private set
        {
                        if (reportType           == value) return;
            reportType           = value;
            if (      reportTypeCombo.SelectedIndex != (int)      reportType           - 1) reportTypeCombo.SelectedIndex = (int)reportType - 1;
            UpdateVisibility();

        }
    }

    public ReportThoughtAccessType SelectedAccessType
    {
        get => accessType;

        private set
        {
                        if (accessType          == value) return;

            accessType          = value;
            
            isModified         = true;
            if (      accessTypeCombo.SelectedIndex != (int)      accessType          - 1) accessTypeCombo.SelectedIndex = (int)accessType - 1;
            RefreshResults(null, null);
        
        }
    }


    public void SavePresetAs()
    {
		// Filled only by the dialog callback; if it stays null or blank, nothing is saved.
		string presetName = null;
	            var                       ss =  new TextInputDialog(Localizer.GetText(Decrypt("",   "Þ#{uû)\u00850wh"), 0, false),
                                      Localizer.GetText(Decrypt("", "ø\u0012t\u0094iQ"), 0, false),
                                            null,
                                            40,
                                            (v) =>                                          
                                            {

                                                presetName = v;
                                            },
                                            false);

	            ss.Run(App.MainWindow);

            if (!string.IsNullOrWhiteSpace(presetName))

            {
                var presets = ((LocalBrain)brain).GetReportPresets();

                // SingleOrDefault yields null when no preset has this name and throws when more
                // than one does.
                var existing = brain.GetPresetThought(presets.SingleOrDefault(preset => preset.Name == presetName));

                if (existing != null)
                        {
                    // Overwriting the preset that is already loaded needs no confirmation; any
                    // other preset with this name is replaced only if the user picks the replace
                    // answer, which is matched by its localized text.
                    if (CurrentPreset == null || existing.Id != CurrentPreset.Id)
                            {
                        var replaceAnswer = Localizer.GetText(Decrypt("", "\u0091_\u0007·Ï¨Ab\r§"), 0, false);
                            if (DesktopApp.Dialogs.Ask(Localizer.GetText(Decrypt("", "ÏßÍÖ\u00A0ïé![H°+ö"), 0, false), Localizer.GetText(Decrypt("sM_YO0e\u001D/\u0005\u0015\u0019\u0007\u0015÷ïÒ÷ñÀÄÆÖ£½¹¸°", "Û\u007F¤!M²¾EË"), new string[] { existing.Name }), new string[] { replaceAnswer, Localizer.GetText(Decrypt("", ""), 0, false) }) != replaceAnswer)
                                {
                                    return;
                                }
                          }
                        // The old preset is removed without a second prompt before saving, so the
                        // name is not stored twice.
                        DeletePreset(existing, false);
                    }

                    SavePreset(presetName, false);
                }
        }


    /// <summary>
    /// With replaceCurrent the loaded preset is deleted first, so the new settings take its place
    /// under the given name.
    /// </summary>
    public void SavePreset(string name, bool replaceCurrent)
    {
		

        if (string.IsNullOrWhiteSpace(name)) throw new Exception(Decrypt("p[/& \"}\u0017\n\u0004\u001C\u00A0õëåóÑÞ\u0091ÏÖ²¥»®\u0096É\u0091×\u0090g`q", ""));

        if (replaceCurrent)
        {
            DeletePreset(CurrentPreset,false);
        }
		// Captures every current choice, including the free-text filter fields, into one
		// ReportSettings for the brain to store.
		var settings = new ReportSettings(name);

	           settings.ReportType                               =               SelectedReportType;
	           settings.ReportSortOrder                        =               SelectedSortOrder;
	           settings.ReportThoughtAccessType                    =               SelectedAccessType;
	           settings.SelectedTypes                           =               selectedTypes;
	           settings.WithTags                                =              withTags;
	           settings.WithoutTags                             =               withoutTags;
	           settings.StartTime                               =               startTime;
	           settings.EndTime                                 =               endTime;
               settings.TimeFilterType                          =               timeFilterType;
               settings.AttachmentFilter                        =              SelectedAttachmentFilter;

               settings.AttachmentsQueryTextEntry =             attachmentsQuery;
               settings.AttachmentsSizeTextEntry =             attachmentsSize;
                settings.SearchFilterTextEntry =             searchFilter;

	           var savedPreset = ((LocalBrain)brain).SaveReportPreset(settings, false);

	           // CurrentPreset becomes the thought for the stored preset, so later replace and
	           // delete calls know which preset is loaded.
	           CurrentPreset= brain.GetPresetThought(savedPreset);

	           // The shown choices now match the saved preset.
	           isModified =false;
    }

    public void ApplyPreset(Thought preset) {


        // Set before the settings are read, so it stays set even if the file turns out to be
        // empty.
        CurrentPreset = preset;

       
        var js_ = "";

        // Only the first line of the attachment file is taken as the JSON; an empty file throws
        // before any choice is changed.
        using (var sr = new StreamReader( preset.AttachmentPath)){
	        if ((js_ = sr.ReadLine()) == null){ throw new Exception(Decrypt("ÛñÄÈáß±§½¢çÄ\u0088\u0093\u0097!f`b=VNS]`3&0|\t\u0019\u001E\u0016_àäøþ",  "ÑaÚ\u0089#Ô\u0005ñ"));} }
		      var  clr =  Newtonsoft.Json.             JsonConvert           .DeserializeObject<ReportSettings>(js_);
              

                     
                     // Each selection setter below can trigger its own refresh; isApplyingPreset
                     // marks the span while they fire.
                     isApplyingPreset =  true;
                     SelectedReportType = clr.ReportType                               ;
                     SelectedSortOrder = clr.ReportSortOrder                        ;
                     SelectedAccessType= clr.ReportThoughtAccessType                    ;
                     selectedTypes = clr.SelectedTypes                           ;
                                // Pushes the loaded type list into the type picker; the tag and
                                // time calls below do the same for their pickers.
                                UpdateTypeSelection();


                     withTags  =clr.WithTags                                ;
                     withoutTags=clr.WithoutTags                             ;
                                  UpdateTagSelection();


                     startTime =clr.StartTime                               ;
                     endTime =clr.EndTime                                 ;
                     timeFilterType = clr.TimeFilterType                          ;
                                  UpdateTimeSelection();


                     SelectedAttachmentFilter=clr.AttachmentFilter                        ;

                     attachmentsQuery =clr.AttachmentsQueryTextEntry             ;
		             // The three text values have no setters that update their controls, so the
		             // entries are written directly.
		             attachmentsQueryEntry.Text =attachmentsQuery;                 
                      attachmentsSize =clr.AttachmentsSizeTextEntry             ;

		             attachmentsSizeEntry.Text = attachmentsSize;     
                searchFilter = clr.SearchFilterTextEntry                ;
		             searchFilterEntry.Text = searchFilter;     
                                  isApplyingPreset =  false;
	           RefreshResults(null, null);
		        // The setters above set isModified, so it is cleared after the final refresh to
		        // mark the shown choices as matching the preset.
		        isModified =false;

   }

    public void DeletePreset(Thought           preset, bool confirm)
    {
        
			      // With confirm the preset is deleted only if the user picks the delete answer,
			      // matched by its localized text; any other answer returns with nothing changed.
			      if (confirm) { var deleteAnswer = Localizer.GetText(Decrypt("", "YæT\u0094\u008DÞ#"), 0, false);
			          if (  DesktopApp.Dialogs.Ask(Localizer.GetText(Decrypt("", "\u0082uiÆÀ«\\GÕôÅv½ÝÑi"), 0, false), Localizer.GetText(Decrypt("jZ6\"&/L-\u0015\u001B\u001BñéÐõÏÎÆÄÐ¥¿»¶\u008E", "\u008FI~à¿\u0019"), new string[] { preset.Name }), new string[] { deleteAnswer, Localizer.GetText(Decrypt("\u0081¿¥¬°\u0088Ã·\u009Amitt", "¿\u0019\u0007ã#ó®"), 0, false) }) != deleteAnswer)         {return;}         };

            			       ((LocalBrain)brain)
            .    DeleteReportPreset(preset.       Id, true);

            // Deleting the loaded preset clears CurrentPreset so later saves and replacements do
            // not refer to a removed thought.
            if( CurrentPreset != null && CurrentPreset.Id                      == preset.              Id)
                        {
                         CurrentPreset =null;
                        }



    }

    public void ShowRecent()
    {
        // Already on the recent report, so only the results are rerun; otherwise the type setter's
        // UpdateVisibility does the refresh.
        if (SelectedReportType == ReportType.Recent)
        {
            RefreshResults(null, null);
        }
        else
        {
            // Leaving a preset view for the recent report drops the loaded preset.
            CurrentPreset = null;
            SelectedReportType = ReportType.Recent;
        }

    }


    private void UpdateVisibility()
    {
        // Access type applies to every report but Forgotten; the attachment filter row shows only
        // for Attachments.
        accessTypeBox.Visible = SelectedReportType != ReportType.Forgotten;

        attachmentFilterBox.Visible = SelectedReportType == ReportType.Attachments;

        attachmentsQueryBox.Visible = SelectedReportType == ReportType.Attachments
                                           && SelectedAttachmentFilter == AttachmentFilter.Query;
        attachmentsSizeBox.Visible = SelectedReportType == ReportType.Attachments
                                           && !(SelectedAttachmentFilter == AttachmentFilter.None);

        // For Attachments the search box shows unless the filter is Folders, WebLinks, Notes,
        // Files or Query, so All or None shows it.
        searchFilterBox.Visible = SelectedReportType == ReportType.Attachments
                                           && SelectedAttachmentFilter !=(AttachmentFilter.Folders)
                                           && SelectedAttachmentFilter !=(AttachmentFilter.WebLinks)
                                           && SelectedAttachmentFilter !=(AttachmentFilter.Notes)
                                           && SelectedAttachmentFilter !=(AttachmentFilter.Files)
                                           && !(SelectedAttachmentFilter == AttachmentFilter.Query);

        if (SelectedReportType == ReportType.DateRange)
        {
            startTimeBox.Visible = true;
            endTimeBox.Visible = true;

        }
        else
        {
            if (SelectedReportType == ReportType.Duplicates
                ||  SelectedReportType == ReportType.Orphans)
            {
                // Duplicates and Orphans hide the sort order row.
                sortOrderBox.Visible = false;
            }
            startTimeBox.Visible = false;
            endTimeBox.Visible = false;
        }
        // Any type or filter change counts as a modification and reruns the report.
        isModified = true;
        RefreshResults(null, null);
    }



    private List<Guid>                  availableTypes           = new List<Guid>();
    private List<Guid>                  selectedTypes           = new List<Guid>();
    private List<Guid>                   withTags           = new List<Guid>();
    private List<Guid>                   withoutTags           = new List<Guid>();
    private Dictionary<int, ReportRow>     rows = new Dictionary<int, ReportRow>();

    private         AttachmentFilter     attachmentFilter           = AttachmentFilter.All;
    private         string                      attachmentsQuery              = "";

    private         string                      attachmentsSize       = "";

    private         string                     searchFilter            = "";

    /// <summary>
    /// Rows that fit in the results view, recalculated from its height on each bounds change; 5
    /// until the first one.
    /// </summary>
    private         int                        visibleRowCount = 5;

    private         ReportSortOrder      sortOrder = DesktopApp.Settings.ReportSortOrder;

    private         ReportThoughtAccessType      accessType        = ReportThoughtAccessType.All;

    public ReportWidget(BrainBase brain, ReportPane host)
    {

       

        this.brain = brain;

        this.host = host;
        
        instanceId = Guid.NewGuid();

        // Set on the field rather than through SelectedReportType, because the setter touches the
        // combo box and option rows that BuildLayout has not created yet.
        reportType = ReportType.DateRange;

        // InitializeEvents creates the items list that the bounds handler reads, and runs before
        // BuildLayout.
        InitializeEvents();

        BuildLayout();

       

        // Reset after layout so the widget starts unmodified whatever building it changed.
        isModified = false;

        // The first refresh runs 500 ms after construction; the callback returns false.
        UiTimer.Schedule(500, () => { RefreshResults(null, null); return false;
        });
    }



    private void InitializeEvents()
    {

        items = new List<ReportItem>();

        this.BoundsChanged += (s,e)=>
        {
            // Bounds can change before the widget is in a window; then nothing is measured.
            if (this.ParentWindow == null) { return ;  }
             
            // The cast truncates: a 410 px view at 20 px per row gives 20 visible rows, not 20.5.
            visibleRowCount = (int)(resultsScroll.ScreenBounds.Height / RowHeight);
            
            // Redraws from the first page only when a brain window is active, the host pane is
            // shown and there are results to page.
            if (App.ActiveBrainWindow != null && host.IsShown && items.Count > 0 )
                       {
                ShowPage(0);

                        }

		};
	}


}
