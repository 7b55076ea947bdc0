/*
 * Edits a working copy of a NoteStyle and shows it live. The left column holds color swatches, a
 * zoom list and a preset list. The right column holds a read-only sample document that is styled
 * with the copy. Edits from swatches, the zoom list, the preview's context menu, the clipboard or
 * JSON all write into Style and then call RefreshPreview. RefreshPreview reapplies the style and
 * rebuilds the preset list, so the matching preset, or an inserted unsaved entry, ends up
 * selected. Picking a preset replaces Style with a clone of it and resyncs swatches and zoom. On
 * Windows, isPopupOpen and menuClosedAt coordinate open menus with CanClose and with right-clicks
 * on the preview.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;
using Ixlerio;
using Ixlerio.Layout;
using Ixlerio.Notes;
using SkiaSharp;
using WelreLio.Common;
using WelreLio.Drawing;
using WelreLio.Sys.Logging;
using Xwt;

namespace WelreLio.Desktop {
  public class StyleEditorWindow : DesktopWindow {
    /// <summary>
    /// Hides the base class logger with one whose name comes from DecodeString when the type is
    /// initialized.
    /// </summary>
    new static protected readonly ILogger Logger =
      LogManager.GetLogger(DecodeString("é¬®\u0090«\u0081\u008E\u0080Û¸axymOW\0{S7/\"\u000C7\u0003\0\u0011?ëèüøù", "Þ\u001B\u0082Aeu"));

    IIxlerioWrapperView previewView;
    Xwt.Widget previewWidget;
    Xwt.ListBox presetList;
    Xwt.ListBox zoomList;
    ColorSwatch backgroundSwatch;
    ColorSwatch textSwatch;
    ColorSwatch linkSwatch;
    ColorSwatch highlightSwatch;
    ColorSwatch accentSwatch;
    ColorSwatch borderSwatch;
    /// <summary>
    /// Holds DateTime.MaxValue while a Windows context menu is open and the close time afterwards.
    /// OnPreviewContextMenu returns early while this value is later than the current time, so a
    /// right-click that arrives while the menu is open does nothing.
    /// </summary>
    DateTime menuClosedAt;
    IconButton menuButton;
    /// <summary>
    /// Replaced by a newly created menu on every activation of the preset menu button.
    /// </summary>
    Menu buttonMenu;
    /// <summary>
    /// Set to true only in the Windows branches below; CanClose reads it.
    /// </summary>
    Boolean isPopupOpen; // If a Popup is open
    /// <summary>
    /// The single live color picker: swatch clicks and ShowParagraphColorPicker dispose of any
    /// previous one before creating another.
    /// </summary>
    ColorPickerPopup colorPicker;

    /// <summary>
    /// Always a separate instance from the style passed to the constructor; preset selection,
    /// pasting and JSON loading replace it, and every other edit mutates it in place.
    /// </summary>
    public NoteStyle Style {
      get;
      private set;
    }

    /// <summary>
    /// Source of the preset names and styles that FillPresetList reloads on every refresh.
    /// </summary>
    NoteStyleLibrary styleLibrary =
      new NoteStyleLibrary();

    protected readonly IMessageDialogs messageDialogs =
      DesktopServices.MessageDialogs;

    /// <summary>
    /// A null style falls back to a new default NoteStyle. Cloning keeps edits away from the
    /// caller's instance; the caller reads the result back through Style. Style must be set before
    /// BuildUi, which applies it to the preview and the swatches.
    /// </summary>
    public StyleEditorWindow(
      NoteStyle style) {

      if (style ==
          null) {
        style =
          new NoteStyle();
      }
      Style =
        style.Clone();

      BuildUi();
    }

    /// <summary>
    /// Builds a 24 by 24 icon button whose tooltip is localized; the explicit null string is passed
    /// as the constructor's second argument.
    /// </summary>
    static IconButton CreateIconButton(
      String image,
      String tooltip) {

      return new IconButton(
        image,
        (String)null
      ) {
        TooltipText =
          Localizer.GetText(tooltip, 0, false),

        WidthRequest = 24,
        HeightRequest = 24,
      };
    }

    private void BuildUi() {
      // The preview view is created first because the steps below style it, hook its events and
      // finally load the sample into it.
      previewWidget =
        DesktopServices.ViewFactory.CreateWrapperView(
          WrapperViewKind.Default,
          true,
          out previewView
        );

      previewView.Editor.ApplyStyle(
        Style,
        false
      );
      // Link clicks go to OnPreviewClicked, which does nothing, and OnPreviewNavigating cancels
      // navigation, so clicking a link in the sample leaves the preview where it is.
      previewView.LinkClickHandler =
        new ClickHandler(OnPreviewClicked);

      previewView.Navigating += OnPreviewNavigating;

      Title = Localizer.GetText(
          DecodeString(
            "YMJ^V'i\0:(\u0006\u0019%\u0010\u001AëèºÏËÝÜÒ",
            "\u0012\\fHÓ§"
          ), 0, false);

      SetHeaderText(Localizer.GetText(
        DecodeString(
          "ÊúâéËÅ\u009Cø°·¢¬",
          "\u00A0Ý\u007F\u008A"
        ), 0, false), new String[] {
        Localizer.GetText(
          DecodeString(
            "",
            "»\u0007Ä'\u0084Îår-òüc{\u007F"
          ), 0, false
        )
      });

      // Horizontal root: left column for the controls, right column for the preview.
      var root =
        new HBox();
      Content =
        root;

      var leftBox =
        new VBox();

      root.PackStart(leftBox);

      var rightBox =
        new VBox();

      root.PackStart(rightBox);


      // LEFT side


      leftBox.PackStart(
        new UiLabel(
          Localizer.GetText(
            DecodeString(
              "",
              ""
            ), 0, false)
        )
      );

      var colorsHeading =
        new UiLabel(
          Localizer.GetText(
            DecodeString(
              "ßËÈÜØÙë\u0082¼®\u0084\u009B»\u009E\u0098hi=YND@DN",
              "û{ÌWßZ&®|Æ"
            ), 0, false)
        );
      colorsHeading.Font =
        colorsHeading.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);
      colorsHeading.MarginTop = 20;

      leftBox.PackStart(
        colorsHeading
      );

      var colorBox =
        new VBox() {
          MarginLeft = 20,
          MarginRight = 20,
        };

      leftBox.PackStart(
        colorBox
      );

      // Each AddColorRow call also stores its swatch in the matching field, so all six rows must
      // exist before UpdateSwatches runs below, or it would hit a null field.
      AddColorRow(
        ColorSetting.Text,
        colorBox
      );

      AddColorRow(
        ColorSetting.Link,
        colorBox
      );

      AddColorRow(
        ColorSetting.Background,
        colorBox
      );

      AddColorRow(
        ColorSetting.Highlight,
        colorBox
      );

      AddColorRow(
        ColorSetting.Border,
        colorBox
      );

      AddColorRow(
        ColorSetting.Accent,
        colorBox
      );

      UpdateSwatches();

      //// ZOOM ////

      var zoomHeading =
        new UiLabel(
          Localizer.GetText(
            DecodeString(
              "]IFBZ[m\u0004>,:\u00159\u001C\u001Eïì¾ßûÄÈÚÔ¦\u009B¦¬¸\u0097",
              ""
            ), 0, false)
        ) {
          MarginTop = 20,
        };

      // Derived from the colors heading's font so all three headings share the same base font.
      zoomHeading.Font =
        colorsHeading.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);

      leftBox.PackStart(
        zoomHeading
      );

      zoomList =
        new UiListBox();

      zoomList.WidthRequest =
        150;
      // The list height differs by platform: 74 on macOS, 77 elsewhere.
      zoomList.HeightRequest =
        Platform.IsMac ? 74 : 77;

      // Each entry is inserted at index 0, so inserting levels 2, 1 and 0 in that order leaves
      // level 0 on top. Each item's value is a boxed Single zoom value, which SelectCurrentZoom
      // and OnZoomSelectionChanged cast back.
      zoomList.Items.Insert(0,
        NoteStyle.ZoomLevels[2],
        Localizer.GetText(
          DecodeString(
            "",
            ""
          ), 0, false
        )
      );
      zoomList.Items.Insert(0,
        NoteStyle.ZoomLevels[1],
        Localizer.GetText(
          DecodeString(
            "ÝÉÆÂÚÛí\u0084¾¬º\u0095¹\u009C\u009Eno?Kv\\Hy^& %:",
            ""
          ), 0, false
        )
      );
      zoomList.Items.Insert(0,
        NoteStyle.ZoomLevels[0],
        Localizer.GetText(
          DecodeString(
            "!\u0005\u0012\u0016îï¡ØòÐÎÁí¨¢£°ò°\u0083\u008B\u009DSjoyp",
            "*Bv\u0082²)\u008DR\u0087\nMh/M"
          ), 0, false
        )
      );

      // The current zoom is selected before the handler is attached, so this initial selection
      // neither writes Style.Zoom nor refreshes the preview.
      SelectCurrentZoom();
      zoomList.SelectionChanged += OnZoomSelectionChanged;

      leftBox.PackStart(
        zoomList
      );

      //// COLOR PRESETS ////

      var presetHeading =
        new UiLabel(
          Localizer.GetText(
            DecodeString(
                "{/,84\u0005G>\u0018\nàÿÇòÄÅÊ\u0098í¶®°¬\u0089\u008B\u009A¡\u0094afwj",
                ""
            ), 0, false
        ));
      presetHeading.Font =
        colorsHeading.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);

      var presetHeader =
        new HBox() {
          MarginTop = 30,
        };

      presetHeader.PackStart(
        presetHeading
      );

      menuButton =
        CreateIconButton(
          DecodeString(
            "¬hbLg}JD\u001F|Z5& 4\u0012G9\u001A\u001Fâéà´ãÝÛÂÒª¸ü\u0098\u0083\u0093\u0087\u009A\u0092*{|~",
            ""
          ), DecodeString(
            "",
            ""
          ));

      menuButton.IsClickable =
        true;
      // Each activation builds a fresh menu for the button.
      menuButton.Activated +=
        OnMenuButtonActivated;

      presetHeader.PackEnd(
        menuButton
      );

      leftBox.PackStart(
        presetHeader
      );

      presetList =
        new UiListBox();

      presetList.WidthRequest =
        150;
      presetList.HeightRequest =
        180;

      // The list is filled once before OnPresetSelectionChanged is attached; later fills come from
      // RefreshPreview.
      FillPresetList();

      presetList.SelectionChanged +=
        OnPresetSelectionChanged;

      leftBox.PackStart(
        presetList
      );


      // RIGHT side

      previewView.Editor.MakeReadOnly();
      previewView.Editor.HideCaret = true;
      previewView.Editor.IgnoreKeyboard = true;
      previewView.ContextMenuRequested += OnPreviewContextMenu;

      previewWidget.WidthRequest =
        600;

      var previewFrame =
        new FrameBox(previewWidget) {
          BorderWidth = 1,
          BorderColor = Theme.BorderColor,
        };

      // Expand and fill let the framed preview take the space the left column does not use.
      rightBox.PackStart(
        previewFrame, true, true
      );

      // Reads the sample document from a manifest resource of this assembly as UTF-8. A missing
      // resource gives a null stream, and the StreamReader constructor throws
      // ArgumentNullException for it, so the window can't be built without the resource.
      var assembly = Assembly.GetAssembly(typeof(StyleEditorWindow));
      var resourceName =
        DecodeString(
          "x[_\u0003:.?3J/\u0017\nëóáå²ðÅÄÊÜ£ã\u0090²\u0083\u0085\u009F\u0090\u008D(C{oGZd_[()\0;\u000C\u0018\u0003\u0013Séï",
          "kb~ß{µT\u008D[5´"
        );

      String sampleText;
      using (var stream = assembly.GetManifestResourceStream(resourceName)) {
        using (var reader = new StreamReader(stream, Encoding.UTF8)) {
          sampleText = reader.ReadToEnd();
        }
      }

      // Loaded in the document's default format after the style is applied, so the first render
      // already uses the working style.
      previewView.Editor.Document.Load(
        previewView.Editor.Document.DefaultFormat,
        sampleText
      );
    }

    void OnPreviewNavigating(
      object sender,
      NavigatingEventArgs e
    ) {
      // Marking the event handled cancels navigation away from the sample.
      e.Handled = true;
    }

    /// <summary>
    /// Receives link clicks from the preview and takes no action on them.
    /// </summary>
    public void OnPreviewClicked(float x, float y, LayoutPosition position) {
    }

    /// <summary>
    /// Sums the first four key characters into a seed, so the key needs at least four characters
    /// and any beyond the fourth are ignored. Each character is XORed with (seed + 7 * index) %
    /// 255, since % binds tighter than ^. For a seed of 300, index 0 uses mask 45 and index 1 uses
    /// 307 % 255 = 52. XOR with the same mask undoes itself, so the same key turns output back into
    /// input.
    /// </summary>
    static String DecodeString(String text, String key) {
      char seed = (char)(key[0] + key[1] + key[2] + key[3]);
      char[] chars = text.ToCharArray();
      for (int i = 0; i < chars.Length; i++) {
        chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
      }
      return new String(chars);
    }

    void OnMenuButtonActivated(
      object sender,
      EventArgs e
    ) {
      // A new menu is created on every click.
      buttonMenu =
        MenuFactory.CreateMenuFor(menuButton);

      // On Windows the button stays highlighted and isPopupOpen blocks closing until this menu's
      // Closed event fires.
      if (Platform.IsWindows) {
        menuButton.IsHighlighted = true;
        isPopupOpen = true;
        buttonMenu.Closed += (menuSender, menuArgs) => {
          menuButton.IsHighlighted = false;
          isPopupOpen = false;
        };
      }
    }

    /// <summary>
    /// View
    /// </summary>
    void SelectCurrentZoom() {

      // Selects the first item whose Single value equals Style.Zoom exactly. If none matches, for
      // example when the zoom is not one of the three listed levels, the previous selection stays.
      var en =
        zoomList.Items.GetEnumerator();
      while (en.MoveNext()) {

        if ((Single)en.Current ==
            Style.Zoom) {

          zoomList.SelectedItem =
            en.Current;
          return;
        }
      }
    }

    void AddColorRow(
      ColorSetting setting,
      VBox container
    ) {

      // Each row is an HBox of a fixed-width label and a swatch. The click handler later relies on
      // the swatch's parent being this HBox.
      var row = new HBox();

      string labelText = null;

      // A setting with no case here leaves labelText null.
      switch (setting) {
        case ColorSetting.Background:
          labelText =
            Localizer.GetText(
                DecodeString(
                  "o[X,(){\u0012\u000C\u001E\u0014\u000B+îèùþ\u008CùÑÐÛ",
                  "»Á\u000C¡"), 0, false);
          break;

        case ColorSetting.Text:
          labelText =
            Localizer.GetText(
                DecodeString(
                  "ÀâóõÏÀ\u0080ûÓ·¯¢\u008C·\u0083\u0080\u0091ÕWoil",
                  ""
                ), 0, false);
          break;

        case ColorSetting.Link:
          labelText =
            Localizer.GetText(
                DecodeString(
                  "ôÞß©£´ô¯\u0087\u009B\u0093\u008EQdvwD\u0006c_S/",
                  "6\\Þ? °¡"), 0, false);
          break;

        case ColorSetting.Highlight:
          labelText =
            Localizer.GetText(
                DecodeString(
                  "i]Z.&7y\u0010\n\u0018\u0016\tÕàêûø\u008AèÇË³¨¼",
                  ""
                ), 0, false);
          break;

        case ColorSetting.Accent:
          labelText =
            Localizer.GetText(
                DecodeString(
                  "¢\u0084\u0095\u0097lm?VpRHGo*,=2p!\t\0\u0011õçÿ",
                  ""
                ), 0, false);
          break;

        case ColorSetting.Border:
          labelText =
            Localizer.GetText(
                DecodeString(
                  "",
                  "Eo¢y\u009Bvs"
                ), 0, false);
          break;
      }

      var label = new UiLabel(
        labelText) {
        WidthRequest = 90,
      };

      row.PackStart(
        label
      );

      // The swatch starts empty; UpdateSwatches fills in the real color once all rows exist.
      var swatch =
        CreateSwatch(SKColor.Empty);

      row.PackStart(
        swatch
      );
      container.PackStart(
        row
      );

      // Clicking anywhere on the row opens the picker for this swatch and setting.
      row.ButtonReleased +=
        CreateSwatchClickHandler(
          swatch,
          setting
        );

      // On macOS the same handler is also attached to the swatch and the label, each as its own
      // closure.
      if (Platform.IsMac) {
        swatch.ButtonReleased +=
          CreateSwatchClickHandler(
            swatch,
            setting
          );

        label.ButtonReleased +=
          CreateSwatchClickHandler(
            swatch,
            setting
          );
      }


      // Stores the swatch in the field that UpdateSwatches writes for this setting.
      switch (setting) {

        case ColorSetting.Background:
          backgroundSwatch =
            swatch;
          break;

        case ColorSetting.Text:
          textSwatch =
            swatch;
          break;

        case ColorSetting.Link:
          linkSwatch =
            swatch;
          break;

        case ColorSetting.Highlight:
          highlightSwatch =
            swatch;
          break;

        case ColorSetting.Accent:
          accentSwatch =
            swatch;
          break;

        case ColorSetting.Border:
          borderSwatch =
            swatch;
          break;
      }
    }

    /// <summary>
    /// Load current properties to the swatches.
    /// </summary>
    void UpdateSwatches() {

      // Alpha is forced to 255 for display only; Style keeps its own alpha.
      backgroundSwatch.Color =
        UiHelper.ToArgbColor(Style.BackgroundColor.WithAlpha(255));

      textSwatch.Color =
        UiHelper.ToArgbColor(Style.TextColor.WithAlpha(255));

      linkSwatch.Color =
        UiHelper.ToArgbColor(Style.LinkColor.WithAlpha(255));

      highlightSwatch.Color =
        UiHelper.ToArgbColor(Style.HighlightColor.WithAlpha(255));

      accentSwatch.Color =
        UiHelper.ToArgbColor(Style.AccentColor.WithAlpha(255));

      borderSwatch.Color =
        UiHelper.ToArgbColor(Style.BorderColor.WithAlpha(255));
    }

    /// <summary>
    /// Swatches are 12 wide and 14 tall.
    /// </summary>
    private ColorSwatch CreateSwatch(SKColor color) {
      return new ColorSwatch(
          UiHelper.ToArgbColor(color), 6, 6, 8
      ) {
        HeightRequest = 14,
        WidthRequest = 12,
      };
    }

    /// <summary>
    /// Returns a closure bound to one swatch and setting. Each click disposes any open picker and
    /// opens a new one anchored at the swatch, starting from the swatch's current color. The row is
    /// highlighted while the picker exists.
    /// </summary>
    private EventHandler<ButtonEventArgs> CreateSwatchClickHandler(ColorSwatch swatch, ColorSetting setting) {
      return (sender, args) => {

        if (colorPicker != null) {
          colorPicker.Dispose();
        }

        colorPicker =
          new ColorPickerPopup(
            swatch,
            new ArgbColor?(ColorHelper.ToPickerColor(swatch.Color)),
            ArgbColor.Default,
            false,
            0,
            -8
          );
        // Reads the colorPicker field, which still holds this picker as long as no newer picker
        // has replaced it. A finish without a selected color changes nothing.
        colorPicker.Finished += () => {
          if (colorPicker.SelectedColor.HasValue) {
            swatch.Color =
              ColorHelper.FromPickerColor(colorPicker.SelectedColor.Value);

            // The new color goes to the swatch first, and the Style property is then set from the
            // swatch's color, so both always agree.
            switch (setting) {

              case ColorSetting.Background:
                Style.BackgroundColor =
                  UiHelper.ToSKColor(
                    swatch.Color
                  );
                break;

              case ColorSetting.Text:
                Style.TextColor =
                  UiHelper.ToSKColor(
                    swatch.Color
                  );
                break;

              case ColorSetting.Link:
                Style.LinkColor =
                  UiHelper.ToSKColor(
                    swatch.Color
                  );
                break;

              case ColorSetting.Highlight:
                Style.HighlightColor =
                  UiHelper.ToSKColor(
                    swatch.Color
                  );
                break;

              case ColorSetting.Accent:
                Style.AccentColor =
                  UiHelper.ToSKColor(
                    swatch.Color
                  );
                break;

              case ColorSetting.Border:
                Style.BorderColor =
                  UiHelper.ToSKColor(
                    swatch.Color
                  );
                break;

            }


            // Refreshing also rebuilds the preset list, because the new color may make Style match
            // a preset or stop matching one.
            RefreshPreview();
          }
        };


        // The cast holds because AddColorRow packs every swatch directly into an HBox row.
        var hbox = (HBox)swatch.Parent;
        var previousBackground =
          hbox.BackgroundColor;
        hbox.BackgroundColor =
          Theme.SelectionBackground;

        // The row background is restored only when the picker is disposed, which happens when a
        // later click or a paragraph color request replaces it.
        colorPicker.Disposed += (disposedSender, disposedArgs) => {
          hbox.BackgroundColor =
            previousBackground;
        };
        colorPicker.Show();

      };
    }

    void OnZoomSelectionChanged(
      Object sender, EventArgs args) {

      // The cast needs a selected item; every zoom item holds a Single.
      Style.Zoom =
        (Single)zoomList.SelectedItem;
      RefreshPreview();
    }

    void OnPresetSelectionChanged(
      object sender, EventArgs args) {

      // Category header rows hold null, so selecting one does nothing.
      var selectedPreset =
        (NoteStyle)presetList.SelectedItem;
      if (selectedPreset != null) {
        // The preview gets the preset itself, while Style becomes a clone so later edits don't
        // alter the list's preset object. RefreshPreview isn't called, so the list isn't rebuilt,
        // but swatches and zoom are resynced.
        previewView.Editor.ApplyStyle(
          selectedPreset, false);

        Style =
          selectedPreset.Clone();
        UpdateSwatches();
        SelectCurrentZoom();
      }
    }

    void FillPresetList() {
      // Rebuilds the list from scratch on every call. Each of the three categories gets a
      // null-valued header row followed by every stored style whose Category equals it. Every name
      // is loaded once per category, so 5 names cost 15 LoadStyle calls.
      presetList.Items.Clear();
      // Stays true unless some stored preset matches Style.
      var isUnsaved = true;
      var styleNames =
        styleLibrary.GetStyleNames();
      foreach (var category in
          new String[] {
            DecodeString(
              "ðª\u00AD¹¬",
              "\u0005#§ì*Ø\u001FÀØG/;\u001B.\u0016j\u0095"),
            DecodeString(
              "@j`r",
              "Û¡\u0012ter\u0002"),
            DecodeString(
              "ù³£",
              "\u009CÉßyñÐTOºA"),
          }) {

        // The category is appended to the decoded prefix before localization, so the localization
        // key differs per category.
        var categoryTitle =
          Localizer.GetText(
          DecodeString(
            "ÅáîúòÃ\u0085üÖ´¢½\u0081´\u0086\u0087\u0094ÖGua`l",
            "Wë\u0097¦Þµ÷"
          ) + category, 0, false);
        presetList.Items.Add(
          null,
          categoryTitle
        );

        foreach (var styleName in styleNames) {
          var preset =
            styleLibrary.LoadStyle(styleName);

          if (preset.Category ==
              category) {

            presetList.Items.Add(
              preset,
              DecodeString(
                "îõüÃ",
                ""
              ) + styleName
            );

            // A matching preset gives its name to Style, which lets SelectCurrentPreset find it by
            // name. If two presets match, the one listed later wins.
            if (preset.Matches(Style)) {

              isUnsaved = false;
              Style.Name =
                preset.Name;

            }
          }
        }
      }


      // With no match, Style gets a localized name and is inserted as row 0, above the first
      // category header, so the list can show and select it.
      if (isUnsaved) {

        Style.Name =
          Localizer.GetText(
          DecodeString(
            "SwD@\\]o\u0006 \"8\u0017?\u001A\u001Cíâ\u00A0ÖéÐÞÞÕ",
            "çùÒbÓ\u001C\u000E"
          ), 0, false);

        presetList.Items.Insert(0,
          Style,
          Style.Name
        );
      }

      // The selection is matched by name after the list is rebuilt.
      SelectCurrentPreset();
    }

    void SelectCurrentPreset() {
      // Picks the first non-null item whose Name equals Style.Name; header rows are skipped by the
      // null test. When Style was inserted as an unsaved entry, it sits at row 0 and is found
      // first.
      var en =
        presetList.Items.GetEnumerator();
      while (en.MoveNext()) {

        var preset =
          (NoteStyle)en.Current;
        if (preset != null &&
            preset.Name == Style.Name) {
          presetList.SelectedItem =
            preset;
          presetList.ScrollToRow(
            presetList.SelectedRow);
          return;
        }
      }
    }

    void OnPreviewContextMenu(
      object sender,
      ContextMenuRequestEventArgs e
    ) {
      // Handled is set first so the default context menu never shows, even when this method
      // returns early below.
      e.Handled = true;

      // While a Windows menu from this method is open, menuClosedAt is DateTime.MaxValue, so this
      // check returns and no second menu opens.
      if (Platform.IsWindows &&
          menuClosedAt > DateTime.UtcNow) {
        return;
      }

      // Hit-tests the click point to find which paragraph kind the menu edits.
      var position =
        previewView.Editor.HitTest(new SKPoint(e.X, e.Y), true);

      var alignment = default(ParagraphAlignment);
      var kind =
        previewView.Editor.Document.GetParagraphKind(position, position, ref alignment, false);

      // Any kind outside the Heading1 to Heading6 range of the enum is treated as Body, so from
      // here on kind is Body or a heading.
      if (kind < ParagraphKind.Heading1 || kind > ParagraphKind.Heading6) {
        kind = ParagraphKind.Body;
      }

      var menu = MenuFactory.CreateMenu();
      var title = "";

      switch (kind) {
        case ParagraphKind.Body:
          title = Localizer.GetText(DecodeString("o[X,(){\u0012\u000C\u001E\u0014\u000B+îèùþ\u008CçßÅÓ¤\u00A0", "\u00ADï¹Ó\u000C¦©"), 0, false);
          break;
        case ParagraphKind.Heading1:
          title = Localizer.GetText(DecodeString("", ""), 0, false);
          break;
        case ParagraphKind.Heading2:
          title = Localizer.GetText(DecodeString("ÑõÂÆÞß\u0091\u0088¢\u00A0¾\u0091½\u0098\u0092\u0093c#Gn@]YCR ", ""), 0, false);
          break;
        case ParagraphKind.Heading3:
          title = Localizer.GetText(DecodeString("¬\u0086\u0097\u0091jk=TN\\JEi,.?<N/\u000B\u0014\u0018êäö©", ""), 0, false);
          break;
        case ParagraphKind.Heading4:
          title = Localizer.GetText(DecodeString("!\u0005\u0012\u0016îï¡ØòÐÎÁí¨¢£°ò«\u008F\u0090\u009Ciii'", ""), 0, false);
          break;
        case ParagraphKind.Heading5:
          title = Localizer.GetText(DecodeString("LfwqKL\u001Cw/3+&\u0008\u000B\u000F\u001C\u001DQÎèõÿËÇ×\u0084", ""), 0, false);
          break;
        case ParagraphKind.Heading6:
          title = Localizer.GetText(DecodeString("", "¿\u001C8q!«e\u0096\"²â2b"), 0, false);
          break;
      }

      // A disabled first item shows the paragraph kind as a title.
      var item = new MenuItem(title);
      item.Sensitive = false;
      menu.Items.Add(item);
      menu.Items.Add(MenuFactory.CreateSeparator());

      //// Font ////

      item = new MenuItem(String.Concat(
        Localizer.GetText(DecodeString("\u008D¹¶²\u008A\u008BÝ´m}udJMI^_o\u000E 8)", "×\u0086º°Õ¤\u0080"), 0, false),
        DecodeString("[H", ""),
        Style.GetFontFamily(kind)));
      // The font picker opens at the click point over the preview. The lambda captures kind and
      // the event arguments for when the item is clicked.
      item.Clicked += (itemSender, itemArgs) => {
        var fontPicker = new FontPickerPopup(
          previewWidget,
          Style.GetFontFamily(kind),
          null,
          new Point(e.X, e.Y));
        fontPicker.FontSelected += (pickerSender, pickerArgs) => {
          Style.SetFontFamily(kind, fontPicker.SelectedFont);
          RefreshPreview();
        };
        fontPicker.Show();
      };
      menu.Items.Add(item);

      //// Weight ////

      item = new MenuItem(Localizer.GetText(DecodeString("\u008E¸¹³\u0089\u008AÚµl~tkKNHY^l\u001E5>9\r\u0018", "OCRå\u0083<Û\u008D\u008DE7¢!G¸"), 0, false));
      item.SubMenu = new StyledMenu();
      menu.Items.Add(item);
      var weightItems = item.SubMenu.Items;
      // Nine entries, 100 through 900. The loop variable is shared across iterations, so it is
      // copied into fontWeight; without the copy every handler would see 1000, its value after the
      // loop ends.
      for (int weight = 100; weight <= 900; weight += 100) {
        int fontWeight = weight;
        var weightItem = StyledCheckMenuItem.Create(fontWeight.ToString(), false);
        weightItem.Clicked += (itemSender, itemArgs) => {
          Style.SetFontWeight(kind, fontWeight);
          RefreshPreview();
        };
        // Checked only on an exact match, so a stored weight that is not a multiple of 100 checks
        // no entry.
        weightItem.Checked = Style.GetFontWeight(kind) == fontWeight;
        weightItems.Add(weightItem);
      }
      UiHelper.ApplyMenuStyle(item.SubMenu);

      // Color, spacing, italic and underline are offered for headings only.
      if (kind >= ParagraphKind.Heading1 && kind <= ParagraphKind.Heading6) {

        //// Color ////

        item = new MenuItem(Localizer.GetText(DecodeString("gCPTP!c\u001A4\u0016\u000C\u0003#\u0016àáö´âÇÃÙÏ", ""), 0, false));
        item.SubMenu = new StyledMenu();
        menu.Items.Add(item);
        var colorItems = item.SubMenu.Items;

        var defaultColorItem = StyledCheckMenuItem.Create(Localizer.GetText(DecodeString("", "3¶\u008ELÚ"), 0, false), false);
        defaultColorItem.Clicked += (itemSender, itemArgs) => {
          // A null color clears the paragraph's own color; the picker uses the text color as its
          // default.
          Style.SetColor(kind, default(SKColor?));
          RefreshPreview();
        };
        // Exactly one of the default and custom entries is checked, depending on whether the
        // paragraph has its own color.
        var usesDefaultColor = !Style.GetColor(kind).HasValue;
        defaultColorItem.Checked = usesDefaultColor;
        colorItems.Add(defaultColorItem);

        var customColorItem = StyledCheckMenuItem.Create(Localizer.GetText(DecodeString("ÔþÿÉÃÔ\u0094\u008F§»³®°\u0083\u0097\u0094d&LcnPD_z/+!'", "ºa\u008Dæ5sÕù6"), 0, false), false);
        customColorItem.Clicked += (itemSender, itemArgs) => {
          ShowParagraphColorPicker(kind);
        };
        customColorItem.Checked = !usesDefaultColor;
        colorItems.Add(customColorItem);
        UiHelper.ApplyMenuStyle(item.SubMenu);

        //// Spacing ////

        item = new MenuItem(Localizer.GetText(DecodeString("F`q{qB\u0002}U5-<\u00025\u0001\u0006\u0017WÌâúáùÑùÁÙÜ¯£³", ""), 0, false));
        var defaultText = Localizer.GetText(DecodeString("÷Ó\u00A0¤\u00A0±óª\u0084\u0086\u009Cr\\gspA\u0005v\\&&;9(", "á[\"Tò^û^\u0098|l5"), 0, false);
        item.SubMenu = new StyledMenu();
        menu.Items.Add(item);
        var spacingItems = item.SubMenu.Items;
        // Each percentage becomes a fraction, so -6 gives -0.06 and 14 gives 0.14. Only the 0
        // entry gets the extra suffix with the default text. percent and spacing are new for each
        // iteration, so every handler keeps its own value.
        foreach (int percent in new int[] { -6, -4, -2, -1, 0, 1, 2, 4, 6, 8, 10, 12, 14 }) {
          float spacing = percent / 100f;
          var suffix = percent == 0
            ? String.Concat(DecodeString("\u0001\0", "ù\u0099ID§H¼ÙÐÖi"), defaultText, DecodeString("\u0011", "\u0095]ÑsIö\u009B»Ê"))
            : "";
          var spacingItem = StyledCheckMenuItem.Create(String.Concat(percent.ToString(), DecodeString("õ", ""), suffix), false);
          spacingItem.Clicked += (itemSender, itemArgs) => {
            Style.SetSpacing(kind, spacing);
            RefreshPreview();
          };
          // An exact float comparison; it matches when the stored spacing is the same percent /
          // 100f value computed here.
          spacingItem.Checked = Style.GetSpacing(kind) == spacing;
          spacingItems.Add(spacingItem);
        }
        UiHelper.ApplyMenuStyle(item.SubMenu);

        var italicItem = StyledCheckMenuItem.Create(Localizer.GetText(DecodeString("\u008E¸¹³\u0089\u008AÚµl~tkKNHY^l\0$62\u000C\u000F", "CV7ùLî\u000Eök¦.£"), 0, false), false);
        italicItem.Checked = Style.IsItalic(kind);
        // Toggles from the current state when clicked, not from the checked state the menu showed.
        italicItem.Clicked += (itemSender, itemArgs) => {
          Style.SetItalic(kind, !Style.IsItalic(kind));
          RefreshPreview();
        };
        menu.Items.Add(italicItem);

        var underlineItem = StyledCheckMenuItem.Create(Localizer.GetText(DecodeString("ÞÈÉÃÙÚê\u0085½\u00AD\u0085\u0094º\u009D\u0099in<XLKmTL0", "9]\u0085~E=9&\u001B©\u0096o#$ÜQÅ"), 0, false), false);
        underlineItem.Checked = Style.IsUnderlined(kind);
        underlineItem.Clicked += (itemSender, itemArgs) => {
          Style.SetUnderlined(kind, !Style.IsUnderlined(kind));
          RefreshPreview();
        };
        menu.Items.Add(underlineItem);
      }

      // After the clamp above, kind is Body or a heading, so this block runs for the same kinds as
      // the heading block.
      if (kind != ParagraphKind.Body) {
        menu.Items.Add(MenuFactory.CreateSeparator());

        //// Alignment ////

        var checkItem = StyledCheckMenuItem.Create(Localizer.GetText(DecodeString("gCPTP!c\u001A4\u0016\u000C\u0003#\u0016àáö´íÍÉÂ÷±¸¦°\u0086\u009E", "\u0083Piå]6\u009C|*÷l"), 0, false), false);
        checkItem.Clicked += (itemSender, itemArgs) => {
          Style.SetAlignment(kind, ParagraphAlignment.Left);
          RefreshPreview();
        };
        checkItem.Checked = Style.GetAlignment(kind) == ParagraphAlignment.Left;
        menu.Items.Add(checkItem);

        checkItem = StyledCheckMenuItem.Create(Localizer.GetText(DecodeString("(\u001A\u001Bíçè¸ÓËß×Ê\u0094¯«¸¹Í©\u0094\u0096tb|_iP^X^F", ""), 0, false), false);
        checkItem.Clicked += (itemSender, itemArgs) => {
          Style.SetAlignment(kind, ParagraphAlignment.Center);
          RefreshPreview();
        };
        checkItem.Checked = Style.GetAlignment(kind) == ParagraphAlignment.Center;
        menu.Items.Add(checkItem);

        checkItem = StyledCheckMenuItem.Create(Localizer.GetText(DecodeString("", "\\F¢\u00971\u001B\u001B8ö5ÚÒTöäîlú"), 0, false), false);
        checkItem.Clicked += (itemSender, itemArgs) => {
          Style.SetAlignment(kind, ParagraphAlignment.Right);
          RefreshPreview();
        };
        checkItem.Checked = Style.GetAlignment(kind) == ParagraphAlignment.Right;
        menu.Items.Add(checkItem);

        menu.Items.Add(MenuFactory.CreateSeparator());

        //// Rule lines ////

        checkItem = StyledCheckMenuItem.Create(Localizer.GetText(DecodeString("ÚÌÍßÕ¦æ\u0081¹©\u0081\u0098¦\u0091dej8QMEWx\"(80", "ê\u0015ç¶oÐ"), 0, false), false);
        // Flips only the rule above and keeps the rule below: None becomes Above, Above becomes
        // None, Below becomes Both, and Both becomes Below.
        checkItem.Clicked += (itemSender, itemArgs) => {
          var rules = Style.GetRules(kind);
          if (rules == ParagraphRules.Both) {
            rules = ParagraphRules.Below;
          } else if (rules == ParagraphRules.None) {
            rules = ParagraphRules.Above;
          } else if (rules == ParagraphRules.Above) {
            rules = ParagraphRules.None;
          } else if (rules == ParagraphRules.Below) {
            rules = ParagraphRules.Both;
          }
          Style.SetRules(kind, rules);
          RefreshPreview();
        };
        checkItem.Checked =
          Style.GetRules(kind) == ParagraphRules.Above ||
          Style.GetRules(kind) == ParagraphRules.Both;
        menu.Items.Add(checkItem);

        checkItem = StyledCheckMenuItem.Create(Localizer.GetText(DecodeString("Hz{MGH\u0018s+?7*4\u000F\u000B\u0018\u0019\u00ADÆøöúäÈØÔµ", "]P·¦"), 0, false), false);
        // Flips only the rule below and keeps the rule above: None becomes Below, Below becomes
        // None, Above becomes Both, and Both becomes Above.
        checkItem.Clicked += (itemSender, itemArgs) => {
          var rules = Style.GetRules(kind);
          if (rules == ParagraphRules.Both) {
            rules = ParagraphRules.Above;
          } else if (rules == ParagraphRules.None) {
            rules = ParagraphRules.Below;
          } else if (rules == ParagraphRules.Above) {
            rules = ParagraphRules.Both;
          } else if (rules == ParagraphRules.Below) {
            rules = ParagraphRules.None;
          }
          Style.SetRules(kind, rules);
          RefreshPreview();
        };
        checkItem.Checked =
          Style.GetRules(kind) == ParagraphRules.Below ||
          Style.GetRules(kind) == ParagraphRules.Both;
        menu.Items.Add(checkItem);
      }

      // On Windows, isPopupOpen blocks CanClose and menuClosedAt blocks another right-click until
      // Closed fires. Closed then sets menuClosedAt to the close time, so later right-clicks pass
      // the check.
      if (Platform.IsWindows) {
        isPopupOpen = true;
        menu.Closed += (menuSender, menuArgs) => {
          menuClosedAt = DateTime.UtcNow;
          isPopupOpen = false;
        };
        menuClosedAt = DateTime.MaxValue;
      }

      menu.Popup(Content);
    }

    /// <summary>
    /// Can close UI
    /// </summary>
    public override bool CanClose {
      get {
        // isPopupOpen is only ever set to true on Windows, so on other platforms this is always
        // true.
        return !isPopupOpen;
      }
    }

    /// <summary>
    /// Copies the red, green and blue channels and forces alpha to 255.
    /// </summary>
    private static ArgbColor ToOpaqueColor(
      SKColor color
    ) {
      return
        ArgbColor.FromArgb(
          255,
          color.Red,
          color.Green,
          color.Blue);
    }

    /// <summary>
    /// Opens the picker for a heading's own color, anchored at the preview. It starts from the
    /// heading's own color if it has one, else from the text color, which is also the picker's
    /// default.
    /// </summary>
    void ShowParagraphColorPicker(ParagraphKind kind) {

      if (colorPicker != null) {
        colorPicker.Dispose();
      }

      var customColor = Style.GetColor(kind);
      var initialColor = new ArgbColor?(ToOpaqueColor(Style.TextColor));
      if (customColor.HasValue) {
        initialColor = new ArgbColor?(ToOpaqueColor(customColor.Value));
      }

      var defaultColor =
        ToOpaqueColor(Style.TextColor);

      colorPicker =
        new ColorPickerPopup(
          previewWidget,
          initialColor, defaultColor, false, 0, -8
        );

      // As with the swatch picker, no selected color means no change.
      colorPicker.Finished += () => {
        if (colorPicker.SelectedColor.HasValue) {
          Style.SetColor(kind,
            new SKColor?(ColorHelper.ToSKColor(colorPicker.SelectedColor.Value)));
          RefreshPreview();
        }
      };

      colorPicker.Show();
    }

    /// <summary>
    /// View Update
    /// </summary>
    void RefreshPreview() {

      // Reapplies the style and then rebuilds the preset list, which may rename Style to a
      // matching preset or insert it as an unsaved entry.
      previewView.Editor.ApplyStyle(
        Style, false);

      FillPresetList();
    }

    /// <summary>
    /// Copies the working style as JSON text.
    /// </summary>
    public void CopyToClipboard() {
      Xwt.Clipboard.SetText(
        GetStyleJson()
      );
    }

    public NoteStyle ReadStyleFromClipboard() {

      // Returns null when the clipboard holds no text or the text fails to parse; a parse failure
      // is logged as a warning with the exception and the clipboard text.
      if (Xwt.Clipboard.ContainsText()) {
        var clipboardText =
          Xwt.Clipboard.GetText();

        NoteStyle parsedStyle = null;
        try {
          parsedStyle =
            NoteStyle.FromJson(
                clipboardText);
        } catch (Exception ex) {
          Logger.Warn(
              LogMessage.Format(
                DecodeString(
                  "", "C\u0089?fì¯\u007Fþ·sâÔ\u0089Jê«ï") +
                String.Format(
                  "{0}",
                  ex
                ) +
                DecodeString(
                  "w©¦¿\u0093",
                  "x¯\u0005P¡W1»\u00A0\u0096±y") +
                clipboardText
              )
            );
        }
        return parsedStyle;
      }
      return null;
    }

    public void PasteIntoStyle() {

      var pastedStyle =
        ReadStyleFromClipboard();

      if (pastedStyle != null) {
        // Merges the pasted values into the existing working style instead of replacing it.
        Style.MergeFrom(
            pastedStyle
        );
        RefreshPreview();
      }
    }

    public void PasteStyle() {

      var pastedStyle = ReadStyleFromClipboard();

      if (pastedStyle != null) {
        // Replaces the whole working style with the freshly parsed instance.
        Style = pastedStyle;
        RefreshPreview();
      }
    }

    public string GetStyleJson() {
      return Style.ToJson();
    }

    public void LoadStyleJson(string
      json) {

      NoteStyle
      parsedStyle = null;
      try {
        parsedStyle =
          NoteStyle.FromJson(
              json);
      } catch (Exception ex) {
        // On a parse failure the user sees an error dialog, the failure is logged with the
        // exception and the input, and Style stays unchanged.
        messageDialogs.ShowError(
            Localizer.GetText(DecodeString("", ".={ñ³\u0088."), 0, false),
            Localizer.GetText(
              DecodeString(
                "¶\u0090`d`q3jDF\\3\u0013&01\u0006D8\u0015\u000FéÿàËÃÛÃÒî·£±¶\u0084\u0085",
                "sÆKm\u008AE\u0097M"), 1, false)
            );
        Logger.Error(
          LogMessage.Format(
            DecodeString(
              ".\u001B\u000Eîí°ùñÑ\u008CÃÛ³»ªö³\u008B\u009F\u0097\u008A!{{oqA\u000BTP,\"`_",
              "") +
            String.Format(
              "{0}",
              ex
            ) +
            DecodeString(
              "¥\u009B\u0090éÁ",
              "") + json)
        );
      }

      if (parsedStyle != null) {
        // Only reached when parsing succeeded; Style is set from the same JSON text and the
        // preview refreshed.
        Style =
          NoteStyle.FromJson(
              json);
        RefreshPreview();
      }
    }

    /// <summary>
    /// One value per color row; it selects the label, the swatch field and the Style color property
    /// in AddColorRow and in the swatch click handler.
    /// </summary>
    private enum ColorSetting {
      Background,
      Text,
      Link,
      Highlight,
      Accent,
      Border
    }

  }
}
