/*
 * Provides a small tool window for editing one link, or one link type when opened in link-type
 * mode, in a brain: its name, color, thickness, direction, one-way flag and type. The constructor
 * builds the widgets, wires their handlers and then calls Refresh, which copies the link's current
 * values into them. Each control writes its change at once to the local Link_ and to the brain
 * through the ILogic setters, but the name is only saved when the dialog closes without cancel.
 * The dialog listens to BrainEvents.LinksChanged so it reloads or disposes itself when its link
 * changes or is deleted elsewhere. A link-type dialog is opened from a link dialog and keeps a
 * reference back to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Graphics;
using WelreLio.Logging;
using WelreLio.Views;
using Xwt;
using Xwt.Drawing;
using Color = Xwt.Drawing.Color;

namespace WelreLio.Desktop.Light.Dialogs;

public class TextEntryDialog : ToolWindow {
  #region Constants

  private const double InitialWidth = 373d;
  private const double InitialHeight = 115d;

  /// <summary>
  /// Unscramble_ is static and defined below, so it can run here during static field
  /// initialisation.
  /// </summary>
  private static readonly ILogger MtLogger_ = LogManager.GetLogger(Unscramble_(
    "¯koSj~OC\u001A\u007F':;#1\u0015B?\u0013ïãßäòÔÎÀÍ©¢½\u0091µ\u0082\u0086\u009E\u009F", "±ß\u001Fù"));

  /// <summary>
  /// The button margin and width differ per platform and are shared by the thickness and type
  /// buttons.
  /// </summary>
  private static readonly double MnButtonMargin_ = PlatformInfo.IsMac ? 0 : 10;
  private static readonly double MnButtonWidth_ = PlatformInfo.IsMac ? 150 : 135;

  #endregion

  #region Fields

  /// <summary>
  /// Target of every edit; all setters below pass Link_.Id to the brain.
  /// </summary>
  private ILogic Brain_;
  private Link Link_;
  /// <summary>
  /// True when this dialog edits a link type rather than a link; it hides the type controls and
  /// always allows editing.
  /// </summary>
  private bool IsLinkType_;
  /// <summary>
  /// Set only on link-type dialogs; it points to the link dialog that opened this one.
  /// </summary>
  private TextEntryDialog ParentDialog_;
  private Action Callback_;
  private ColorPickerPopup ColorPopup_;
  private BrainColor DefaultColor_;
  private ColoredFrame ColorLabel_;
  private TextEntry NameTextEntry_;
  private IconButton ActionsMenuButton_;
  private Button ThicknessButton_;
  private Button TypeButton_;
  private CheckBox OneWayCheckBox_;
  private Menu ActiveMenu_;
  /// <summary>
  /// Mirrors the direction button's icon and, together with the one-way check box, feeds
  /// ApplyDirection_.
  /// </summary>
  private DirectionState DirectionState_;
  private Link LinkType_;
  private TextEntryDialog TypeDialog_;
  private IdTree<Link, Guid> LinkTypes_;
  private LinkTypePopup TypePopup_;
  /// <summary>
  /// Set only on Windows while the actions menu is open; CanClose reads it so the window stays
  /// open.
  /// </summary>
  private bool IsMenuOpen_;
  /// <summary>
  /// Guards OnClosing_ so it runs once, whether it is reached through CloseDialog or through
  /// disposal.
  /// </summary>
  private bool IsClosed_;
  private List<PopupItem> ThicknessItems_;
  private SelectionPopup ThicknessPopup_;

  /// <summary>
  /// The button fields are built by their initializers, so they exist before the constructor body
  /// calls BuildLayout_.
  /// </summary>
  private IconButton DirectionButton_ = CreateImageButton_(
    Unscramble_("]xr\\WMZTo\u000C*%6\u0010\u0004\u0002WÉêïòùÐ\u0084óÍË²¢º¨Ì\u0085\u0099\u0099\u0095C|azN\u0007@YY", "$$Zfgß\u0092d\tÄ"),
    Unscramble_("\u0008:;\r\u0007\u0008X1íåùÉÒÈÞÐÎ·£´«ñ¥\u0085\u0095\u0095doUqmCN@R-'", "ü\u0010Kó/^"));

  private IconButton SettingsButton_ = CreateImageButton_(
    Unscramble_("", "cÍì5ºW\u000B\r\u0081r"),
    Unscramble_("\u00151>\n\u0002\u0013UÖáÿâùÍØãÈ®¸ª¤©\u008D\u008E\u0081×Ia|brVR", "¨²üøbå:\u0085\u009C"));

  private double nItemButtonGap = PlatformInfo.IsMac ? 6 : 3;

  private string NoTypeLabel_ = Localizer.GetText(
    Unscramble_("YMJ^V'i\u001A=3\u0016\r\u0019\u000C/ôâäþÐÝÙÒÍë\u0098ªª\u0084", "Ý\u0090½ð°\u001Bßñ"), 0, false);

  /// <summary>
  /// Holds the last name pushed from Link_ into the text entry; Refresh compares it with the entry
  /// to tell whether the user has typed since then.
  /// </summary>
  private string NameDraft = "";

  private IconButton EditTypeButton_ = CreateImageButton_(
    Unscramble_("", "ab\u0011bð£Ç´ñ"),
    Unscramble_("\u0089½º\u008E\u0086\u0097Ù²oc\u007FKPF@RL1%6)O-\u000B\u001F\tÐòâü", "\u007Fzäî\u0097úüïÒ"));

  private string ThicknessLabel_ = Localizer.GetText(
    Unscramble_("\u00160\u0001\u000B\u0001\u0012RÏãÿóÏÔÂÄÞ°½¹²\u00ADË¨\u0096\u009Cc||c", "]8\u0015§LZ"), 0, false);

  private List<Widget> StyledWidgets_ = new List<Widget>();

  #endregion

  #region Constructor

  /// <summary>
  /// When phLink is null the brain's currently selected link is edited. Layout must come before the
  /// callbacks and before Refresh, because both use the widgets BuildLayout_ creates.
  /// </summary>
  public TextEntryDialog(Widget phParentFrame, ILogic phBrain, Action phCallback, Link phLink = null,
    bool pbIsLinkType = false, TextEntryDialog phParentDialog = null) : base(phParentFrame) {
    Brain_ = phBrain;
    Callback_ = phCallback;

    if(phLink is null) {
      Link_ = phBrain.Selection.Link;
    }
    else {
      Link_ = phLink;
    }

    IsLinkType_ = pbIsLinkType;
    ParentDialog_ = phParentDialog;

    LinkSettings lhSettings = phBrain.Settings.Links;
    DefaultColor_ = lhSettings.Appearance.DefaultColor;

    BuildLayout_();
    AttachCallbacks();
    Refresh();
    // Unsubscribed in OnClosing_, which disposal also reaches.
    BrainEvents.LinksChanged += OnLinksChanged_;
    Disposed += OnDisposed_;
  }

  #endregion

  #region Public instance methods

  protected override bool AutoClose {
    get { return true; }
  }

  /// <summary>
  /// Copies Link_ into the controls and can run many times, for example after a change comes in
  /// through OnLinksChanged_.
  /// </summary>
  public void Refresh() {
    // The entry is overwritten only while it still shows the last pushed name, so text the user
    // has typed survives a refresh. A null name is stored as an empty draft so the next comparison
    // matches the empty entry.
    if(NameDraft == NameTextEntry_.Text) {
      NameTextEntry_.Text = Link_.Name;
      NameDraft = Link_.Name ?? "";
    }

    // Defaults to None; the two checks below promote it when the direction is directed.
    DirectionState_ = DirectionState.None;

    if(Link.IsOneWay(Link_.Direction)) {
      OneWayCheckBox_.State = CheckBoxState.On;
    }

    if(Link.IsDirected(Link_.Direction)) {
      if(Link.IsReversed(Link_.Direction)) {
        DirectionState_ = DirectionState.Backward;
        DirectionButton_.Icon = UiUtil.LoadImage(Unscramble_(
          "ePZ\u0004?52\u000CG4\u0012\rîøüê\u008FáÂ×Ú¡¸ü\u009B\u0095\u0093\u009A\u009A\u0092w%~pNLbPZ7d!68", "Ýý?\u0016áZ2\u0015cï"), true);
      }
      else {
        DirectionState_ = DirectionState.Forward;
        DirectionButton_.Icon = UiUtil.LoadImage(Unscramble_("", ""), true);
      }
    }

    // Link-type dialogs have no type controls, so the type lookup is skipped.
    if(!IsLinkType_) {
      SetUpLinkType_();
    }

    ColorLabel_.BackgroundColor = CurrentColor_;

    // Link types are always editable; for a link, edit permission on its id decides.
    bool lbCanEdit = IsLinkType_ || Brain_.HasAccess(Permission.Edit, Link_.Id);
    NameTextEntry_.Sensitive = lbCanEdit;
    ColorLabel_.Sensitive = lbCanEdit;
    ThicknessButton_.Sensitive = lbCanEdit;
    TypeButton_.Sensitive = lbCanEdit;
    OneWayCheckBox_.Sensitive = lbCanEdit;
    DirectionButton_.Sensitive = lbCanEdit;
  }

  /// <summary>
  /// OnClosing_ runs before the base close so the name is saved and the callback fires while the
  /// widgets still exist.
  /// </summary>
  public override void CloseDialog(bool pbCancel) {
    OnClosing_(pbCancel);

    base.CloseDialog(pbCancel);
  }

  /// <summary>
  /// Refuses to close while the color popup cannot close, while the nested type dialog is visible
  /// or while the Windows actions menu is open.
  /// </summary>
  public override bool CanClose {
    get {
      if(ColorPopup_ is null || ColorPopup_.CanClose) {
        if(TypeDialog_ is null || !TypeDialog_.Visible) {
          return !IsMenuOpen_;
        }
      }

      return false;
    }
  }

  /// <summary>
  /// Places the window on the canvas at the selected link's midpoint: centered horizontally and
  /// shifted down by half its own height. With a midpoint X of 400 and a width of 373, the left
  /// edge lands at canvas X 213.5.
  /// </summary>
  public void PositionNearLink() {
    Point lhLocation = App.Widgets.GetScreenPosition(MainWindow.Current.Canvas);
    LinkLayout lhLayout;
    MainWindow.BrainView.TryGetLinkLayout(MainWindow.BrainView.SelectedLink.Id, out lhLayout);
    lhLocation.X = lhLocation.X + (lhLayout.Midpoint.X - Width / 2d);
    lhLocation.Y = lhLocation.Y + (lhLayout.Midpoint.Y + Height / 2d);
    Location = lhLocation;
    KeepOnScreen(MainWindow.Frame.Screen);
  }

  #endregion

  #region Private instance methods

  /// <summary>
  /// All image buttons share a 24 by 24 size; the tooltip is localised and the button has no text
  /// label.
  /// </summary>
  private static IconButton CreateImageButton_(string psImageName, string psTooltip) {
    return new IconButton(psImageName, (string)null) {
      TooltipText = Localizer.GetText(psTooltip, 0, false),
      WidthRequest = 24d,
      HeightRequest = 24d
    };
  }

  /// <summary>
  /// Insets the bounds by half a unit so the border stroke stays inside the frame; FillPreserve
  /// keeps the path so the same rectangle can be stroked afterwards.
  /// </summary>
  private void DrawColorSwatch_(Context phContext, Rectangle phDirtyRect, Rectangle phBounds) {
    Rectangle lhRect = phBounds.Inflate(-0.5, -0.5);
    phContext.Rectangle(lhRect);
    phContext.SetColor(CurrentColor_);
    phContext.FillPreserve();
    phContext.SetColor(Theme.BorderColor);
    phContext.Stroke();
  }

  /// <summary>
  /// Builds three rows in a vertical box: name entry with color swatch, then thickness, direction
  /// and one-way, then actions, settings and type. Container widgets are collected in
  /// StyledWidgets_ so OnShown_ can style them.
  /// </summary>
  private void BuildLayout_() {
    var lhVBox = new VBox();
    StyledWidgets_.Add(lhVBox);
    double lnMargin = 10;

    lhVBox.Spacing = 5;
    var lhHBox = new HBox();
    lhHBox.MarginTop = lnMargin;
    lhHBox.MarginLeft = lnMargin;
    lhHBox.MarginBottom = 5;
    lhHBox.Spacing = nItemButtonGap;
    lhVBox.PackStart(lhHBox);
    StyledWidgets_.Add(lhHBox);

    var lhVBox2 = new VBox();
    lhVBox2.Spacing = lnMargin;
    lhHBox.PackStart(lhVBox2, true);
    StyledWidgets_.Add(lhVBox2);

    NameTextEntry_ = new ActionableTextEntry();
    // Any text containing the character held in this literal has its line breaks removed, so the
    // name stays on one line even when pasted.
    NameTextEntry_.Changed += (lhSender, lhArgs) => {
      if(NameTextEntry_.Text.Contains(Unscramble_("è", "&,Ù¶ñ\u009D&\u0004´Å0"))) {
        NameTextEntry_.Text = UiUtil.RemoveLineBreaks(NameTextEntry_.Text);
      }
    };

    NameTextEntry_.PlaceholderText = Localizer.GetText(Unscramble_("", "V\\¨Å÷\u000F0½"), 0, false);

    lhVBox2.PackStart(NameTextEntry_);
    StyledWidgets_.Add(NameTextEntry_);

    ColorLabel_ = new ColoredFrame(DrawColorSwatch_);
    ColorLabel_.WidthRequest = 20;
    ColorLabel_.MarginRight = lnMargin;
    lhHBox.PackStart(ColorLabel_);

    var lhHBox2 = new HBox();
    lhHBox2.MarginLeft = lnMargin;
    lhHBox2.Spacing = nItemButtonGap;

    if(PlatformInfo.IsWindows) {
      lhHBox2.MarginTop = 5;
    }

    lhVBox.PackStart(lhHBox2);
    StyledWidgets_.Add(lhHBox2);

    ThicknessButton_ = new ActionableButton(ThicknessLabel_) {
      MarginLeft = MnButtonMargin_,
      WidthRequest = MnButtonWidth_
    };

    lhHBox2.PackStart(ThicknessButton_);

    DirectionButton_.VerticalPlacement = WidgetPlacement.Center;
    lhHBox2.PackStart(DirectionButton_);

    OneWayCheckBox_ = new ThemedCheckBox();
    OneWayCheckBox_.Label = Localizer.GetText(Unscramble_("", ""), 0, false);
    OneWayCheckBox_.VerticalPlacement = WidgetPlacement.Center;
    lhHBox2.PackStart(OneWayCheckBox_);

    var lhHBox3 = new HBox();
    lhHBox3.MarginLeft = lnMargin;
    lhHBox3.Spacing = 0;

    if(PlatformInfo.IsWindows) {
      lhHBox3.MarginTop = 10;
    }

    lhVBox.PackStart(lhHBox3);
    StyledWidgets_.Add(lhHBox3);

    ActionsMenuButton_ = CreateImageButton_(
      Unscramble_("", "db_!²\u008DÁ¢\\Éùì"),
      Unscramble_("ñÕ¢¦¾¿ñ²\u0085\u009B\u008EdbeHmI]QI6 5$p$\u000F\u0007\u0013îæü", "!\u00AD+»Nüè!3\u0089ø"));
    ActionsMenuButton_.HasMenu = true;

    if(PlatformInfo.IsMac) {
      ActionsMenuButton_.MarginTop = 4;
      ActionsMenuButton_.MarginBottom = 7;
      SettingsButton_.MarginTop = 4;
      SettingsButton_.MarginBottom = 7;
    }

    lhHBox3.PackStart(ActionsMenuButton_);
    lhHBox3.PackStart(SettingsButton_);

    TypeButton_ = new ActionableButton(NoTypeLabel_) {
      MarginLeft = MnButtonMargin_,
      WidthRequest = MnButtonWidth_
    };

    lhHBox3.PackStart(TypeButton_);
    lhHBox3.PackStart(EditTypeButton_);
    // Enabled only once a type is known, in SetUpLinkType_ or OnTypeSelected_.
    EditTypeButton_.Sensitive = false;

    // Without the pro edition the type controls are hidden and replaced by a label and an upgrade
    // button.
    if(!App.IsPro) {
      TypeButton_.Visible = false;
      EditTypeButton_.Visible = false;
      lhHBox3.PackStart(new ThemedLabel(Localizer.GetText(Unscramble_("", ""), 0, false)) {
        MarginBottom = 6, MarginRight = 5
      });

      var lhUpgrade = new TextButton(App.Strings.Get(Unscramble_(
        "£\u0096cOfzKG\u001Es[6''5\u0011F&\u001B\u001Cãîá·ðÕÁ\u009BÌ\u00AD\u00AD", "?s\u009E¦\u0091CüJÀ")), ButtonStyle.Flat) {
        MarginBottom = 4
      };

      lhUpgrade.Activated += (lhSender, lhArgs) => {
        App.ShowUpgrade(null, false);
      };

      lhHBox3.PackStart(lhUpgrade);
    }

    if(IsLinkType_) {
      TypeButton_.Visible = false;
      EditTypeButton_.Visible = false;
    }

    Content = lhVBox;
    Width = InitialWidth;
    Height = InitialHeight;

    // Runs last because it reads Link_ and labels ThicknessButton_, both set by this point.
    BuildThicknessItems_();
  }

  private void AttachCallbacks() {
    Shown += OnShown_;

    // Clicking the swatch opens the color picker.
    ColorLabel_.ButtonReleased += (lhSender, lhArgs) => {
      ShowColorPopup_();
    };

    // Turning one-way on while the link is undirected first makes it Forward, since a one-way flag
    // is only written for directed links. CycleDirection_ already applies the direction, so it may
    // be written twice.
    OneWayCheckBox_.Clicked += (lhSender, lhArgs) => {
      if(DirectionState_ == DirectionState.None) {
        CycleDirection_();
      }

      ApplyDirection_();
    };

    DirectionButton_.Activated += (lhSender, lhArgs) => {
      CycleDirection_();
    };

    ActionsMenuButton_.Activated += (lhSender, lhArgs) => {
      Menu lhMenu;

      if(IsLinkType_) {
        lhMenu = MenuFactory.CreateLinkTypeMenu(ActionsMenuButton_);
      }
      else {
        lhMenu = MenuFactory.CreateLinkMenu(ActionsMenuButton_);
      }

      // Only on Windows is the menu's open state tracked; Closed resets both the pressed look and
      // IsMenuOpen_.
      if(PlatformInfo.IsWindows) {
        ActionsMenuButton_.IsPressed = true;
        IsMenuOpen_ = true;
        lhMenu.Closed += (lhMenuSender, lhMenuArgs) => {
          ActionsMenuButton_.IsPressed = false;
          IsMenuOpen_ = false;
        };
      }

      // Kept so OnDisposed_ can dispose the most recent menu.
      ActiveMenu_ = lhMenu;
    };

    SettingsButton_.Activated += (lhSender, lhArgs) => {
      MenuFactory.GetCommand<Commands.OpenPreferences>().Execute(new PreferencesArgs(PreferencesPage.Links));
    };

    TypeButton_.Clicked += (lhSender, lhArgs) => {
      // Ignores clicks while a type popup is still open, so only one is created at a time.
      if(TypePopup_ is not null && TypePopup_.IsOpen) {
        return;
      }

      TypePopup_ = new LinkTypePopup(
        Content, PopupAnchor.Below(TypeButton_),
        TypeButton_.ParentWindow,
        Brain_,
        LinkTypes_.Children, LinkType_, CurrentColor_, TypeButton_.Label, true);
      TypePopup_.ItemSelected += (lhPopupSender, lhPopupArgs) => {
        OnTypeSelected_(TypePopup_, lhPopupArgs.Result);
      };
    };

    // Opens a second instance of this dialog in link-type mode for the current type, with this
    // dialog as parent and no callback.
    EditTypeButton_.Activated += (lhSender, lhArgs) => {
      TypeDialog_ = new TextEntryDialog(Content, Brain_, null, LinkType_, true, this);
      Point lhLocation = App.Widgets.GetScreenPosition(EditTypeButton_);
      TypeDialog_.Location = lhLocation;
      TypeDialog_.KeepOnScreen(Screen);
      TypeDialog_.Show();
    };

    NameTextEntry_.KeyPressed += (object lhSender, Xwt.KeyEventArgs lhArgs) => {
      // Return and keypad Enter close the dialog without cancel, which saves the name.
      if(lhArgs.Key == Key.Return || lhArgs.Key == Key.NumPadEnter) {
        CloseDialog(false);
      }
    };

    UiUtil.SetMaxLength(NameTextEntry_, 1024);
  }

  /// <summary>
  /// The key character is the sum of the first four key characters. Each value character is XORed
  /// with (key + index * 7) % 255, because % binds tighter than ^, so the mask grows by 7 per
  /// position and wraps at 255.
  /// </summary>
  private static string Unscramble_(string value, string key) {
    char lnKey = (char)(key[0] + key[1] + key[2] + key[3]);
    char[] lsValue = value.ToCharArray();
    for(int lnIndex = 0; lnIndex < lsValue.Length; lnIndex++) {
      lsValue[lnIndex] = (char)(lsValue[lnIndex] ^ (lnKey + lnIndex * 7) % 255);
    }

    return new string(lsValue);
  }

  /// <summary>
  /// Disposal goes through the same closing path as a non-cancelled close, so the name is still
  /// saved.
  /// </summary>
  private void OnDisposed_(object lhSender, EventArgs loEventArgs) {
    OnClosing_(false);
    ActiveMenu_?.Dispose();
  }

  private void OnClosing_(bool pbCancel) {
    if(IsClosed_) {
      return;
    }

    IsClosed_ = true;

    // A cancelled close skips saving the name, but other edits were already written as they were
    // made.
    if(!pbCancel) {
      SaveName_();
    }

    BrainEvents.LinksChanged -= OnLinksChanged_;

    // Closing a link-type dialog also disposes the link dialog that opened it.
    if(IsLinkType_ && ParentDialog_ is not null) {
      ParentDialog_.Dispose();
    }

    if(MainWindow.BrainView is not null) {
      MainWindow.BrainView.SetHoveredLink((LinkView)null);
    }

    // Runs last, after the name is saved and the hover highlight is cleared.
    if(Callback_ != null) {
      Callback_();
    }
  }

  /// <summary>
  /// Reacts only to changes in this brain that touch Link_.
  /// </summary>
  private void OnLinksChanged_(object lhSender, LinksChangedEventArgs phArgs) {
    if(phArgs.Change.BrainId != Brain_.Id) {
      return;
    }

    LinkChange lhChange = phArgs.Change.Links.FirstOrDefault(
      lhItem => lhItem.LinkId == Link_.Id);

    // LinkChange is compared with its default value, which FirstOrDefault returns when no entry
    // matches Link_.
    if(!lhChange.Equals(default(LinkChange))) {
      if(lhChange.IsDeleted) {
        Dispose();

        if(TypeDialog_ is not null) {
          TypeDialog_.Dispose();
        }
      }
      else {
        // Reloads the link from the brain so Refresh shows the changed values.
        var lhResult = Brain_.GetLink(Link_.Id, true);
        Link_ = lhResult.Link;
        Refresh();
      }

      // A link-type change can alter how the parent link dialog looks, so the parent refreshes
      // too.
      if(IsLinkType_) {
        ParentDialog_.Refresh();
      }
    }
  }

  /// <summary>
  /// Saves the trimmed text only when it differs from the current name; a null name counts as
  /// empty. Setting the local copy first keeps Link_ in step with the brain.
  /// </summary>
  private void SaveName_() {
    var lsText = NameTextEntry_.Text.Trim();

    if((Link_.Name ?? "") != lsText) {
      MtLogger_.Debug(Log.Format(
        Unscramble_("ÉþøµÖöýøÉÚüùËËÆÎ¢¿ëæÞæ¯´­³Ã¾®´½¹¼¸", "¹¸Úö"), new object[] { lsText }), 401);

      Link_.Name = lsText;

      Brain_.SetLinkName(lsText, Link_.Id);
    }
  }

  /// <summary>
  /// Styling waits until the window is shown; the containers and the listed controls get separate
  /// style calls.
  /// </summary>
  private void OnShown_(object lhSender, EventArgs loEventArgs) {
    foreach(var lhWidget in StyledWidgets_) {
      App.Widgets.SetNativeStyle(lhWidget, true);
    }

    App.Widgets.ApplyControlStyle(new Widget[] {
      NameTextEntry_, ColorLabel_, ThicknessButton_, DirectionButton_, OneWayCheckBox_,
      ActionsMenuButton_, SettingsButton_, TypeButton_, EditTypeButton_
    });
  }

  /// <summary>
  /// Focus goes to the name entry only if it is editable. On macOS a deferred callback clears the
  /// selection and puts the caret at the end of the text.
  /// </summary>
  protected override void SetInitialFocus() {
    if(NameTextEntry_.Sensitive) {
      NameTextEntry_.SetFocus();

      if(PlatformInfo.IsMac) {
        UiUtil.Timeout(0, () => {
          NameTextEntry_.SelectionLength = 0;
          NameTextEntry_.SelectionStart = NameTextEntry_.Text.Length;

          return false;
        });
      }
    }
  }

  /// <summary>
  /// A type color, when present, replaces DefaultColor_ on the field itself, so later CurrentColor_
  /// reads also fall back to it.
  /// </summary>
  private void ShowColorPopup_() {
    BrainColor? lhColor = Link_.Color;
    BrainColor? lhTypeColor = null;

    if(LinkType_ is not null) {
      lhTypeColor = LinkType_.TypeColor;
    }

    DefaultColor_ = lhTypeColor ?? DefaultColor_;

    ColorPopup_ = new ColorPickerPopup(ColorLabel_, lhColor, DefaultColor_, true, 0, 0);
    ColorPopup_.ColorChanged += OnColorChanged_;
    ColorPopup_.Show();
  }

  /// <summary>
  /// Writes the picked color to the local link, repaints the swatch and saves the color to the
  /// brain.
  /// </summary>
  private void OnColorChanged_() {
    MtLogger_.Debug(Log.Format(
      Unscramble_("\u0099´¬ÿ\u008A\u0084\u009A\u0090#i~tpT\r@Tb2`*", "i&FôS\u0003\n\u00A0\u000CH"),
      new object[] { ColorPopup_.SelectedColor }), 457);
    Link_.Color = ColorPopup_.SelectedColor;
    ColorLabel_.BackgroundColor = CurrentColor_;
    Brain_.SetLinkColor(Link_.Id, Link_.Color);
  }

  /// <summary>
  /// Color precedence is the link's own color, then its type's color, then DefaultColor_.
  /// </summary>
  private Color CurrentColor_ {
    get {
      if(Link_.Color.HasValue) {
        return UiUtil.ToXwtColor(Link_.Color.Value);
      }

      BrainColor? lhTypeColor = null;

      if(LinkType_ is not null) {
        lhTypeColor = LinkType_.TypeColor;
      }

      if(lhTypeColor.HasValue) {
        return UiUtil.ToXwtColor(lhTypeColor.Value);
      }

      return UiUtil.ToXwtColor(DefaultColor_);
    }
  }

  /// <summary>
  /// Steps None to Forward to Backward. From Backward it returns to Forward when one-way is on,
  /// because a one-way link must stay directed, and otherwise to None.
  /// </summary>
  private void CycleDirection_() {
    if(DirectionState_ == DirectionState.None) {
      DirectionState_ = DirectionState.Forward;
      DirectionButton_.Icon = UiUtil.LoadImage(Unscramble_(
        "î©\u00AD\u008D¤¼\u008D\u0085Ü½d{dbrT\u0005{T! +&r!\u001F\u0005\u000C\u0010èþº÷ËÇÛå×¢¤§ô\u0091\u0086\u0088", "`\u000E\u0005G"), true);
    }
    else if(DirectionState_ == DirectionState.Forward) {
      DirectionState_ = DirectionState.Backward;
      DirectionButton_.Icon = UiUtil.LoadImage(Unscramble_("", "ÄßàRü<bzÀ\u0085k"), true);
    }
    else if(DirectionState_ == DirectionState.Backward) {
      if(OneWayCheckBox_.State == CheckBoxState.On) {
        DirectionState_ = DirectionState.Forward;
        DirectionButton_.Icon = UiUtil.LoadImage(Unscramble_("", "¾\u0098\u0011_1[ül³"), true);
      }
      else {
        DirectionState_ = DirectionState.None;
        DirectionButton_.Icon = UiUtil.LoadImage(Unscramble_("", "e=aÐ[45Ó\u009EÄ\u0081úÝ"), true);
      }
    }

    ApplyDirection_();
  }

  private void ApplyDirection_() {
    SetDirection_(DirectionState_ != DirectionState.None,
      OneWayCheckBox_.State == CheckBoxState.On,
      DirectionState_ == DirectionState.Backward);
  }

  /// <summary>
  /// Encodes the direction as bit flags: 1 for directed, 4 for one-way, 2 for reversed, and -1 for
  /// undirected. Directed, one-way and reversed gives 1 | 4 | 2 = 7; directed forward and two-way
  /// gives 1.
  /// </summary>
  private void SetDirection_(bool pbIsDirected, bool pbIsOneWay, bool pbIsReversed) {
    int lnDirection = -1;

    if(pbIsDirected) {
      lnDirection = 0;
      lnDirection |= 1;

      if(pbIsOneWay) {
        lnDirection |= 4;
      }

      if(pbIsReversed) {
        lnDirection |= 2;
      }
    }

    // Updates the local copy first so Refresh and the flag checks agree with what was sent to the
    // brain.
    Link_.Direction = lnDirection;

    Brain_.SetLinkDirection(lnDirection, Link_.Id);
  }

  /// <summary>
  /// Finds the link's type in the brain's type tree and shows its name. A null or empty id shows
  /// the no-type label. An id not found in the tree is logged and leaves the label unchanged.
  /// </summary>
  private void SetUpLinkType_() {
    LinkTypes_ = ((TypeStore<Link>)Brain_.GetLinkTypeStore()).Tree;

    Guid lhTypeId = Link_.TypeId ?? Guid.Empty;

    if(Guid.Empty.Equals(lhTypeId)) {
      TypeButton_.Label = NoTypeLabel_;

      return;
    }

    var lhNode = LinkTypes_.FindNode(lhTypeId);

    if(lhNode is not null) {
      LinkType_ = lhNode.Value;
      TypeButton_.Label = LinkType_.Name;
      EditTypeButton_.Sensitive = true;

      return;
    }

    MtLogger_.Error(Log.Format(
      Unscramble_("`S'i<>0\u000EL", "ZU©Ú&\u0084ËÐøÐ4}\u0096") + $"{Link_.Id}" +
      Unscramble_("", "") + $"{lhTypeId}" +
      Unscramble_("", "Þx[-Ó\u0081Ñ¹îðM"), Array.Empty<object>()), 545);
  }

  /// <summary>
  /// Select on the type already set works as a toggle and clears it, like Clear. CreateNew opens a
  /// new-type dialog centered on the mouse, and this dialog is disposed when that one finishes. The
  /// popup is disposed after any action.
  /// </summary>
  private void OnTypeSelected_(SelectionPopup phPopup, PopupResult phResult) {
    switch(phResult.Action) {
      case PopupAction.Select: {
        Guid? lhCurrentTypeId = Link_.TypeId;
        Guid lhSelectedId = phResult.SearchItem.Id;

        if(lhCurrentTypeId != lhSelectedId) {
          TypeButton_.Label = phResult.SearchItem.NameForSearch;
          Link_.TypeId = phResult.SearchItem.Id;
          Brain_.SetLinkType(Link_.Id, phResult.SearchItem.Id);

          // The tree is read again instead of using LinkTypes_, so a newly added type can be
          // found.
          var lhTypes = ((TypeStore<Link>)Brain_.GetLinkTypeStore()).Tree;
          LinkType_ = lhTypes.FindNode(phResult.SearchItem.Id).Value;
          EditTypeButton_.Sensitive = true;
        }
        else {
          TypeButton_.Label = NoTypeLabel_;
          Link_.TypeId = null;
          Brain_.SetLinkType(Link_.Id, Guid.Empty);
          LinkType_ = null;
          EditTypeButton_.Sensitive = false;
        }

        break;
      }

      case PopupAction.CreateNew: {
        var lhDialog = new NewLinkTypeDialog(Content, Brain_, Link_);
        lhDialog.Location = Xwt.Desktop.MouseLocation;
        lhDialog.X -= lhDialog.Width / 2d;
        lhDialog.Y -= lhDialog.Height / 2d;
        lhDialog.Show();

        lhDialog.Finished += (lhSender, lhArgs) => {
          Dispose();
        };

        break;
      }

      case PopupAction.Clear: {
        TypeButton_.Label = NoTypeLabel_;
        Link_.TypeId = null;
        Brain_.SetLinkType(Link_.Id, Guid.Empty);
        LinkType_ = null;
        EditTypeButton_.Sensitive = false;

        break;
      }
    }

    if(phPopup is not null) {
      phPopup.Dispose();
    }
  }

  /// <summary>
  /// The item list is built only once. Item 0 has value -1, which stands for no set thickness, and
  /// the rest run from 50 to 1500 in ascending order. OnThicknessSelected_ indexes this list by
  /// position.
  /// </summary>
  private void BuildThicknessItems_() {
    if(ThicknessItems_ == null) {
      ThicknessItems_ = new List<PopupItem>();

      ThicknessItems_.Add(new PopupItem(PopupItemKind.Text, PopupItemStyle.Plain, PopupAction.Select, EntryKind.Normal) {
        Label = Localizer.GetText(Unscramble_(
          "\u0088º»\u008D\u0087\u0088Ø±lbxJSG_SO0\"7*N#\u000B\u0013\u001Döæå", "\u0007¼s\u0095¢){à?é"), 1, false),
        Value = -1,
        Color = CurrentColor_
      });

      ThicknessItems_.Add(new PopupItem(PopupItemKind.Text, PopupItemStyle.Plain, PopupAction.Select, EntryKind.Normal) {
        Label = Unscramble_("¦³\u0091", "áïíû"),
        Value = 50,
        Color = CurrentColor_
      });

      ThicknessItems_.Add(new PopupItem(PopupItemKind.Text, PopupItemStyle.Plain, PopupAction.Select, EntryKind.Normal) {
        Label = Unscramble_(".\u0008\u001D", "óYÆ\u000BQd.9\u00AD53'"),
        Value = 100,
        Color = CurrentColor_
      });

      ThicknessItems_.Add(new PopupItem(PopupItemKind.Text, PopupItemStyle.Plain, PopupAction.Select, EntryKind.Normal) {
        Label = Unscramble_("_[I", "ÏÜè"),
        Value = 150,
        Color = CurrentColor_
      });

      ThicknessItems_.Add(new PopupItem(PopupItemKind.Text, PopupItemStyle.Plain, PopupAction.Select, EntryKind.Normal) {
        Label = Unscramble_("{~g", "<\u0096G/w:"),
        Value = 200,
        Color = CurrentColor_
      });

      ThicknessItems_.Add(new PopupItem(PopupItemKind.Text, PopupItemStyle.Plain, PopupAction.Select, EntryKind.Normal) {
        Label = Unscramble_("\"6/", "j\u001Bc("),
        Value = 300,
        Color = CurrentColor_
      });

      ThicknessItems_.Add(new PopupItem(PopupItemKind.Text, PopupItemStyle.Plain, PopupAction.Select, EntryKind.Normal) {
        Label = Unscramble_("ÛÛÌ", "$ÏX¢}"),
        Value = 500,
        Color = CurrentColor_
      });

      ThicknessItems_.Add(new PopupItem(PopupItemKind.Text, PopupItemStyle.Plain, PopupAction.Select, EntryKind.Normal) {
        Label = Unscramble_("1#$", "Áy`j²_v"),
        Value = 700,
        Color = CurrentColor_
      });

      ThicknessItems_.Add(new PopupItem(PopupItemKind.Text, PopupItemStyle.Plain, PopupAction.Select, EntryKind.Normal) {
        Label = Unscramble_("âëÏØ", "q\u001BÂ\u0084"),
        Value = 1100,
        Color = CurrentColor_
      });

      ThicknessItems_.Add(new PopupItem(PopupItemKind.Text, PopupItemStyle.Plain, PopupAction.Select, EntryKind.Normal) {
        Label = Unscramble_("\u0086\u008Bëü", "¬©µ·¥®¶®¼³§¨"),
        Value = 1500,
        Color = CurrentColor_
      });
    }

    // Ignores clicks while the thickness popup is still open.
    ThicknessButton_.Clicked += (lhSender, lhArgs) => {
      if(ThicknessPopup_ is not null && ThicknessPopup_.IsOpen) {
        return;
      }

      ThicknessPopup_ = new SelectionPopup(
        Content, PopupAnchor.Below(ThicknessButton_), ThicknessButton_.ParentWindow,
        Brain_, null, false, null, true, false, false);

      ThicknessPopup_.SetItems(ThicknessItems_);
      ThicknessPopup_.ItemSelected += (lhPopupSender, lhPopupArgs) => {
        OnThicknessSelected_(ThicknessPopup_, lhPopupArgs.Result);
      };
    };

    // Shows the label of the item whose value equals the link's thickness; if none matches, the
    // generic label set in BuildLayout_ stays.
    if(Link_.Thickness > 0) {
      foreach(var lhItem in ThicknessItems_) {
        if(Link_.Thickness == lhItem.Value) {
          ThicknessButton_.Label = lhItem.Label;
          break;
        }
      }
    }
  }

  /// <summary>
  /// An index above 0 takes that item's value, so index 3 gives 150. Index 0 or below resets the
  /// thickness to -1 and restores the generic label.
  /// </summary>
  private void OnThicknessSelected_(SelectionPopup phPopup, PopupResult phResult) {
    if(phResult.Index > 0) {
      Link_.Thickness = ThicknessItems_[phResult.Index].Value;
      ThicknessButton_.Label = ThicknessItems_[phResult.Index].Label;
    }
    else {
      ThicknessButton_.Label = ThicknessLabel_;
      Link_.Thickness = -1;
    }

    MtLogger_.Debug(Log.Format(
      Unscramble_("ê\u00AD¥°±\u008F\u008D\u009C\u0085ÝfdrtFMK\u0016I+qr\"P\u001A", "\u001DAÂ\u009Dt(Ì"),
      new object[] { Link_.Thickness }), 646);

    Brain_.SetLinkThickness(Link_.Thickness, Link_.Id);

    if(phPopup is not null) {
      phPopup.Dispose();
    }
  }

  #endregion

  #region Nested types

  /// <summary>
  /// Used only by the direction button and ApplyDirection_; it is not itself stored on the link.
  /// </summary>
  private enum DirectionState : int {
    None = 0,
    Forward = 1,
    Backward = 2
  }

  #endregion
}
