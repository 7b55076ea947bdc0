/*
 * Shows a small popup for editing one link of a document: its name, colour, thickness, direction,
 * one-way flag and link type. The constructor needs the link before BuildLayout runs, because the
 * thickness items and the swatch read its colour; HookEvents then wires the controls, and
 * RefreshFromLink copies the link's state into them. Every control except the name writes its
 * change straight to the link object and to the document through the matching Set call. The name
 * is written only when the dialog closes without cancel. A static LinksChanged subscription keeps
 * the dialog in step with edits made elsewhere, and a second instance in type mode can be opened
 * from this one to edit the link's type, each holding a reference to the other.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Drawing;
using WelreLio.Engine;
using WelreLio.Engine.Rendering;
using WelreLio.Sys;
using WelreLio.Sys.Logging;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.UILib
{
  /// <summary>
  /// Works in two modes. Normally it edits a link, and the type row shows and picks that link's
  /// type. With isTypeDialog set, the "link" is itself a type entry: the type picker row is hidden
  /// and LoadLinkType is skipped.
  /// </summary>
  public class NodeProperties : DialogFrame
  {
    /// <summary>
    /// Logger for name, colour, thickness and type lookup events; the logger name is produced by
    /// DecodeString at type initialisation.
    /// </summary>
    private static readonly ILogger Log = LogManager.GetLogger(DecodeString("ÎÉÍíÄÜ\u00AD¥ü\u009D\u0085\u0094\u0085\u0081\u0093t%^pNL~GS3/#,6\u0003\u001E0\u0012ãåÿð", "n¾B+½°"));
    /// <summary>
    /// Left margin of the thickness and link-type drop-downs; zero on Mac.
    /// </summary>
    private static readonly double ButtonMargin = Platform.IsMac ? 0.0 : 10.0;
    private static readonly double ButtonWidth = Platform.IsMac ? 150.0 : 135.0;
    private const double DialogWidth = 373.0;
    private const double DialogHeight = 115.0;
    /// <summary>
    /// Containers and entry collected during BuildLayout so OnShown can mark every one of them
    /// focusable.
    /// </summary>
    private readonly List<Widget> _focusWidgets = new List<Widget>();
    private THINDocument _brain;
    private Link _link;
    private bool _isTypeDialog;
    private NodeProperties _parentDialog;
    private Action _onClosed;
    private ColorPickerDialog _colorDialog;
    private BrainColor _defaultLinkColor;
    private GrippyDragSpinner _colorSwatch;
    private TextEntry _nameEntry;
    private CButton _typeButton;
    private Button _thicknessButton;
    private Button _linkTypeButton;
    private CheckBox _oneWayCheckBox;
    private Menu _menu;
    /// <summary>
    /// Local copy of the direction cycle position; it is the source of truth for ApplyDirection,
    /// not the link's stored direction value.
    /// </summary>
    private DirectionState _directionState;
    /// <summary>
    /// Resolved type of the edited link, or null when it has none. It also supplies the fallback
    /// colour in LinkColor and OpenColorDialog.
    /// </summary>
    private Link _linkType;
    private NodeProperties _typeDialog;
    private KeyedTree<Link, Guid> _linkTypes;
    private LinkTypePicker _linkTypePicker;
    /// <summary>
    /// True only while the Linux type menu is open. It is read by CanAutoClose so the popup does
    /// not close under the menu.
    /// </summary>
    private bool _menuOpen;
    /// <summary>
    /// Set on the first CloseDialog call, so Dismiss followed by Dispose saves and unsubscribes
    /// only once.
    /// </summary>
    private bool _closed;
    private List<PickerItem> _thicknessItems;
    private ItemPicker _thicknessPicker;
    private CButton _directionButton = CreateButton(DecodeString("ñÄÖø³©¦¸ó\u00A0\u008E\u0081\u0092ug\u007F8TIJU\\3i\u000C (\u0017\u0005\u001F\u000BQêäúðçØÅÖÒë¼½½", ""), DecodeString("6\u0010áëáò²ïÃßÓï´¢¤¾\u0090\u009D\u0099\u0092\u008D(N|zLNUsW7)0.\u0008\u0007\u0001", "¯Et\tñm\u0098\u000B:L^ü£"));
    private CButton _addTypeButton = CreateButton(DecodeString("×âôÚíÇÄÚ\u0095\u0086¬£¼ª\u008A\u009CÝ³ohwrm\u000BnFN5'!%s,\u0002\u0001\rïõ÷»ìÍÍ", ""), DecodeString("", "cSROï\u0083S'úÅ±"));
    private double _spacing = Platform.IsMac ? 6.0 : 3.0;
    private string _noTypeText = Localizer.GetText(DecodeString("", "]Þ¼ï\u00187bÁ&-U"), 0, false);
    /// <summary>
    /// Name last loaded from the link. RefreshFromLink compares it with the entry text to tell
    /// whether the user has typed something that must not be overwritten.
    /// </summary>
    private string _originalName = "";
    private CButton _editTypeButton = CreateButton(DecodeString("VauUlDE]\u0014\u0005-<=)\u000B\u001B\\0íæéðï\u008DèÄÌË©£§õ§\u008D\u0099\u0083Ðvcs", "7Õå\u000F1z~ýÆ\u0082"), DecodeString("\0\"35\u000F\0@9\u0015íáÁêðÖÈÆÏ«¬£ù\u009B\u0081\u0085\u0087®{yu", "Rc8Væª\u0096¸äô"));
    private string _defaultThicknessText = Localizer.GetText(DecodeString("", ""), 0, false);

    /// <summary>
    /// Builds the small square icon buttons used for direction, add-type, edit-type and the type
    /// menu. The second argument is a localisation key resolved to the tooltip, not the tooltip
    /// itself.
    /// </summary>
    private static CButton CreateButton(string text, string tooltipKey)
    {
      return new CButton(text, (string) null) { TooltipText = Localizer.GetText(tooltipKey, 0, false), WidthRequest = 24.0, HeightRequest = 24.0 };
    }

    /// <summary>
    /// Paint routine handed to the swatch spinner: fills the rectangle with the effective link
    /// colour, then outlines it with the theme border colour.
    /// </summary>
    private void DrawSwatch(Context context, Rectangle dirtyRect, Rectangle bounds)
    {
      // Shrinking by half a unit on each side keeps a one-unit stroke centred on the edge inside
      // the bounds instead of half outside them.
      Rectangle rect = bounds.Inflate(-0.5, -0.5);
      context.Rectangle(rect);
      context.SetColor(this.LinkColor);
      // FillPreserve keeps the rectangle path so the following Stroke outlines the same shape.
      context.FillPreserve();
      context.SetColor(ThemeColors.SwatchBorder);
      context.Stroke();
    }

    /// <summary>
    /// When link is null the dialog edits the document's currently active link. parentDialog is
    /// only set for the nested type-editing instance.
    /// </summary>
    public NodeProperties(Widget owner, THINDocument brain, Action onClosed, Link link = null, bool isTypeDialog = false, NodeProperties parentDialog = null)
      : base(owner)
    {
      this._brain = brain;
      this._onClosed = onClosed;
      if (link == null)
        this._link = brain.Selection.ActiveLink;
      else
        this._link = link;
      this._isTypeDialog = isTypeDialog;
      this._parentDialog = parentDialog;
      BrainSettings settings = brain.Preferences.Current;
      this._defaultLinkColor = settings.LinkStyle.DefaultColor;
      // Order matters: BuildLayout creates the controls that HookEvents subscribes to and that
      // RefreshFromLink fills.
      this.BuildLayout();
      this.HookEvents();
      this.RefreshFromLink();
      // Static event subscription. CloseDialog removes it; without that, the closed dialog would
      // stay reachable and keep reacting to link changes.
      ChangeNotifier.LinksChanged += new EventHandler<LinksChangedEventArgs>(this.OnLinksChanged);
      this.Disposed += new EventHandler(this.OnDisposed);
    }

    /// <summary>
    /// Losing focus closes the popup, subject to CanAutoClose.
    /// </summary>
    protected override bool ClosesOnFocusLoss => true;

    /// <summary>
    /// Lays out three rows: name entry beside the colour swatch, then thickness, direction and
    /// one-way, then the type menu, add-type, link-type picker and edit-type buttons.
    /// </summary>
    private void BuildLayout()
    {
      VBox outer = new VBox();
      this._focusWidgets.Add((Widget) outer);
      double margin = 10.0;
      outer.Spacing = 5.0;
      HBox hbox1 = new HBox();
      hbox1.MarginTop = margin;
      hbox1.MarginLeft = margin;
      hbox1.MarginBottom = 5.0;
      hbox1.Spacing = this._spacing;
      outer.PackStart((Widget) hbox1);
      this._focusWidgets.Add((Widget) hbox1);
      VBox vbox = new VBox();
      vbox.Spacing = margin;
      hbox1.PackStart((Widget) vbox, true);
      this._focusWidgets.Add((Widget) vbox);
      this._nameEntry = new BrainTextEntry();
      // If the text contains the character tested here, the whole text is run through
      // UIUtil.StripLineBreaks, keeping the link name on one line.
      this._nameEntry.Changed += (EventHandler) ((sender, e) =>
      {
        if (!this._nameEntry.Text.Contains(DecodeString("\u0018", "\u0014\u0016#Ä¾i>")))
          return;
        this._nameEntry.Text = UIUtil.StripLineBreaks(this._nameEntry.Text);
      });
      this._nameEntry.PlaceholderText = Localizer.GetText(DecodeString("$L=u'}.\\\u000E+8mî÷ëÞ¼ÙÖÜÛ¥®³£ý", "\u0098Üg{\u0017kG£"), 0, false);
      vbox.PackStart((Widget) this._nameEntry);
      this._focusWidgets.Add((Widget) this._nameEntry);
      this._colorSwatch = new GrippyDragSpinner(new GrippyDragSpinner.DrawRoutine(this.DrawSwatch));
      this._colorSwatch.WidthRequest = 20.0;
      this._colorSwatch.MarginRight = margin;
      hbox1.PackStart((Widget) this._colorSwatch);
      HBox hbox2 = new HBox();
      hbox2.MarginLeft = margin;
      hbox2.Spacing = this._spacing;
      if (Platform.IsLinux)
        hbox2.MarginTop = 5.0;
      outer.PackStart((Widget) hbox2);
      this._focusWidgets.Add((Widget) hbox2);
      // Starts with the "default thickness" text; SetupThicknessPicker replaces it when the link
      // has a matching explicit thickness.
      this._thicknessButton = new DropDownButton(this._defaultThicknessText);
      this._thicknessButton.MarginLeft = ButtonMargin;
      this._thicknessButton.WidthRequest = ButtonWidth;
      hbox2.PackStart((Widget) this._thicknessButton);
      this._directionButton.VerticalPlacement = WidgetPlacement.Center;
      hbox2.PackStart((Widget) this._directionButton);
      this._oneWayCheckBox = new BrainCheckBox();
      this._oneWayCheckBox.Label = Localizer.GetText(DecodeString("k_\\($5w,\u000E\0\u001E,ñåáýíÒÄÑÈì\u0086¾²\u0089\u0084\u0095", ""), 0, false);
      this._oneWayCheckBox.VerticalPlacement = WidgetPlacement.Center;
      hbox2.PackStart((Widget) this._oneWayCheckBox);
      HBox hbox3 = new HBox();
      hbox3.MarginLeft = margin;
      hbox3.Spacing = 0.0;
      if (Platform.IsLinux)
        hbox3.MarginTop = 10.0;
      outer.PackStart((Widget) hbox3);
      this._focusWidgets.Add((Widget) hbox3);
      this._typeButton = CreateButton(DecodeString("", ""), DecodeString("(\u001A\u001Bíçè¸ÉÌÄÇÞ¨³\u009E§³\u0093\u008F\u0083\u008Cib};]@^XWQ5", ""));
      this._typeButton.ShowsMenuArrow = true;
      if (Platform.IsMac)
      {
        this._typeButton.MarginTop = 4.0;
        this._typeButton.MarginBottom = 7.0;
        this._addTypeButton.MarginTop = 4.0;
        this._addTypeButton.MarginBottom = 7.0;
      }
      hbox3.PackStart((Widget) this._typeButton);
      hbox3.PackStart((Widget) this._addTypeButton);
      this._linkTypeButton = new DropDownButton(this._noTypeText);
      this._linkTypeButton.MarginLeft = ButtonMargin;
      this._linkTypeButton.WidthRequest = ButtonWidth;
      hbox3.PackStart((Widget) this._linkTypeButton);
      hbox3.PackStart((Widget) this._editTypeButton);
      // Stays disabled until LoadLinkType or a picker selection resolves an actual type.
      this._editTypeButton.Sensitive = false;
      // Without link type support the type picker and edit button are hidden and replaced by a
      // notice label and an upgrade link.
      if (!AppUI.LinkTypesAvailable)
      {
        this._linkTypeButton.Visible = false;
        this._editTypeButton.Visible = false;
        hbox3.PackStart((Widget) new BaseLabel(Localizer.GetText(DecodeString("ÀÿñþçÍÙÃ×ª¢ý\u0096\u0088\u0086\u0084¢\u0084ui`SOx]Y", "\u00AD*\u009B\u0013"), 0, false))
        {
          MarginBottom = 6.0,
          MarginRight = 5.0
        });
        LinkButton upgradeButton = new LinkButton(AppUI.UpgradeTexts.Get(DecodeString("}XR|7-:4O,\n\u0005\u0016ðäâ·éÊÏÒÙ°ä\u0081ª°È\u009D\u009A\u009C", "èRZ\u0093{")), ButtonStyle.Flat)
        {
          MarginBottom = 4.0
        };
        upgradeButton.Activated += (EventHandler<EventArgs>) ((sender, e) => AppUI.ShowUpgrade(null, false));
        hbox3.PackStart((Widget) upgradeButton);
      }
      // A type cannot itself have a type, so the type dialog hides both type-selection controls.
      if (this._isTypeDialog)
      {
        this._linkTypeButton.Visible = false;
        this._editTypeButton.Visible = false;
      }
      this.Content = (Widget) outer;
      this.Width = DialogWidth;
      this.Height = DialogHeight;
      // Runs here, while _linkType is still null, so the thickness items are coloured with the
      // link's own colour or the default colour.
      this.SetupThicknessPicker();
    }

    private void HookEvents()
    {
      this.Shown += new EventHandler(this.OnShown);
      this._colorSwatch.ButtonReleased += (EventHandler<ButtonEventArgs>) ((sender, e) => this.OpenColorDialog());
      // Ticking one-way while the link is undirected first cycles to Forward, which already
      // applies the direction. The following ApplyDirection then writes the same state again with
      // the new checkbox value.
      this._oneWayCheckBox.Clicked += (EventHandler) ((sender, e) =>
      {
        if (this._directionState == DirectionState.None)
          this.CycleDirection();
        this.ApplyDirection();
      });
      this._directionButton.Activated += (EventHandler<EventArgs>) ((sender, e) => this.CycleDirection());
      this._typeButton.Activated += (EventHandler<EventArgs>) ((sender, e) =>
      {
        // The type dialog shows the type menu and the link dialog shows the link menu. The menu is
        // kept in _menu so OnDisposed can dispose it.
        Menu menu = this._isTypeDialog ? UIServices.ShowTypeMenu(this._typeButton) : UIServices.ShowLinkMenu(this._typeButton);
        // On Linux the button's pressed look and _menuOpen are tracked by hand until the menu's
        // Closed event.
        if (Platform.IsLinux)
        {
          this._typeButton.IsPressed = true;
          this._menuOpen = true;
          menu.Closed += (EventHandler) ((menuSender, menuArgs) =>
          {
            this._typeButton.IsPressed = false;
            this._menuOpen = false;
          });
        }
        this._menu = menu;
      });
      this._addTypeButton.Activated += (EventHandler<EventArgs>) ((sender, e) =>
      {
        UIServices.Get<LinkCommands.Handler>().Run(new CommandRequest(CommandId.NewLinkType));
      });
      this._linkTypeButton.Clicked += (EventHandler) ((sender, e) =>
      {
        // Guards against stacking a second picker while the first is still open.
        if (this._linkTypePicker != null && this._linkTypePicker.IsOpen)
          return;
        // The picker is given the top-level type nodes, the current type, the link colour and the
        // current label so it can mark and preview the selection.
        this._linkTypePicker = new LinkTypePicker(this.Content, PickerAnchor.Below(this._linkTypeButton), this._linkTypeButton.ParentWindow, this._brain, ((ITreeNode<Link>) this._linkTypes).Children, this._linkType, this.LinkColor, this._linkTypeButton.Label, true);
        this._linkTypePicker.ItemSelected += (EventHandler<PickerSelectionEventArgs>) ((pickerSender, args) => this.OnLinkTypeSelected(this._linkTypePicker, args.Selection));
      });
      this._editTypeButton.Activated += (EventHandler<EventArgs>) ((sender, e) =>
      {
        // Opens a nested instance in type mode that edits _linkType, with this dialog as its
        // parent. No onClosed callback is passed; closing it disposes this parent in CloseDialog.
        this._typeDialog = new NodeProperties(this.Content, this._brain, null, this._linkType, true, this);
        Point location = AppUI.Layout.GetScreenLocation(this._editTypeButton);
        this._typeDialog.Location = location;
        // Placed at the edit button's screen position, then pulled back inside this dialog's
        // screen.
        this._typeDialog.KeepOnScreen(this.Screen);
        this._typeDialog.Show();
      });
      this._nameEntry.KeyPressed += (EventHandler<KeyEventArgs>) ((sender, e) =>
      {
        // Return or keypad Enter closes with cancel=false, so CloseDialog saves the name.
        if (e.Key != Key.Return && e.Key != Key.NumPadEnter)
          return;
        this.Dismiss(false);
      });
      // Caps the name entry at 1024 characters.
      UIUtil.LimitLength(this._nameEntry, 1024);
    }

    /// <summary>
    /// Copies the link's state into the controls. It runs at construction and again from
    /// OnLinksChanged after the link is reloaded.
    /// </summary>
    public void RefreshFromLink()
    {
      // Overwrites the entry only if it still shows the last loaded name. At start both are empty,
      // so the first call always loads the name. Later, a name the user is still typing survives a
      // refresh. A null link name is stored as "" so the comparison keeps working.
      if (this._originalName == this._nameEntry.Text)
      {
        this._nameEntry.Text = this._link.Name;
        this._originalName = this._link.Name ?? "";
      }
      // The direction state is derived from the link's flags: undirected gives None, directed
      // gives Forward, and directed with the reversed flag gives Backward.
      this._directionState = DirectionState.None;
      if (Link.IsOneWay(this._link.Direction))
        this._oneWayCheckBox.State = CheckBoxState.On;
      if (Link.IsDirected(this._link.Direction))
      {
        if (Link.IsReversed(this._link.Direction))
        {
          this._directionState = DirectionState.Backward;
          this._directionButton.Image = UIUtil.LoadImage(DecodeString("", "\u0082>®,eÕ`\u000B\u00A0"), true);
        }
        else
        {
          this._directionState = DirectionState.Forward;
          this._directionButton.Image = UIUtil.LoadImage(DecodeString("óÆÐþ±«¸¶ñ¢\u0088\u0087\u0090wea6VKLS^1g\u0012\"*\u0011\u0003\u001D\t¯äæøööÂÕÑ´é¾»»", ""), true);
        }
      }
      if (!this._isTypeDialog)
        this.LoadLinkType();
      this._colorSwatch.BackgroundColor = this.LinkColor;
      // The type dialog is always editable; a link dialog asks the document whether this link id
      // may be edited. The result enables or disables every editing control together.
      bool editable = this._isTypeDialog || this._brain.CanEdit(EntityKind.Link, ((IIdentifiable) this._link).Id);
      this._nameEntry.Sensitive = editable;
      this._colorSwatch.Sensitive = editable;
      this._thicknessButton.Sensitive = editable;
      this._linkTypeButton.Sensitive = editable;
      this._oneWayCheckBox.Sensitive = editable;
      this._directionButton.Sensitive = editable;
    }

    /// <summary>
    /// Closing through Dismiss runs CloseDialog first, so the name is saved before the base class
    /// closes the window.
    /// </summary>
    public override void Dismiss(bool cancel)
    {
      this.CloseDialog(cancel);
      base.Dismiss(cancel);
    }

    /// <summary>
    /// Disposal also goes through CloseDialog with cancel=false, so a dialog disposed without
    /// Dismiss still saves its name and unsubscribes.
    /// </summary>
    private void OnDisposed(object sender, EventArgs e)
    {
      this.CloseDialog(false);
      this._menu?.Dispose();
    }

    /// <summary>
    /// Turns a stored character sequence into text. The sum of the key's first four characters
    /// forms a base value, and each character is XORed with (base + 7 × position) modulo 255.
    /// Applying the same call to the result gives back the input.
    /// </summary>
    private static string DecodeString(string text, string key)
    {
      char ch = (char) ((int) key[0] + (int) key[1] + (int) key[2] + (int) key[3]);
      char[] charArray = text.ToCharArray();
      for (int index = 0; index < charArray.Length; ++index)
        charArray[index] = (char) ((uint) charArray[index] ^ (uint) ((int) ch + index * 7) % (uint) byte.MaxValue);
      return new string(charArray);
    }

    /// <summary>
    /// Shared shutdown for Dismiss and Dispose, guarded so it runs once. Unless cancelled it saves
    /// the name, then unsubscribes, disposes the parent when this is the nested type dialog, clears
    /// the canvas image renderer and calls the onClosed callback.
    /// </summary>
    private void CloseDialog(bool cancel)
    {
      if (this._closed)
        return;
      this._closed = true;
      if (!cancel)
        this.SaveName();
      ChangeNotifier.LinksChanged -= new EventHandler<LinksChangedEventArgs>(this.OnLinksChanged);
      if (this._isTypeDialog && this._parentDialog != null)
        this._parentDialog.Dispose();
      if (BrainApp.Plex != null)
        BrainApp.Plex.SetImageRenderer((IImageRenderer) null);
      if (this._onClosed != null)
        this._onClosed();
    }

    /// <summary>
    /// Reacts to link changes from any document. Batches for another document are ignored, and
    /// within a batch only the entry for this link's id counts.
    /// </summary>
    private void OnLinksChanged(object sender, LinksChangedEventArgs e)
    {
      if (e.Batch.BrainId != this._brain.BrainId)
        return;
      LinkChange change = e.Batch.Changes.FirstOrDefault<LinkChange>((Func<LinkChange, bool>) (c => c.LinkId == ((IIdentifiable) this._link).Id));
      // FirstOrDefault gives a default LinkChange when no entry matches, so comparing against a
      // freshly constructed one skips batches that do not touch this link.
      if (!change.Equals((object) new LinkChange()))
      {
        if (change.IsDeleted)
        {
          // A deleted link closes this dialog and any nested type dialog opened from it.
          this.Dispose();
          if (this._typeDialog != null)
            this._typeDialog.Dispose();
        }
        else
        {
          // Otherwise the link is looked up again by id and replaces the held instance before the
          // controls are refreshed.
          LinkStore.Record record = this._brain.FindLink(((IIdentifiable) this._link).Id, true);
          this._link = record.Link;
          this.RefreshFromLink();
        }
        // A change seen by the type dialog also refreshes the parent link dialog, whose colour and
        // type label may depend on the type.
        if (this._isTypeDialog)
          this._parentDialog.RefreshFromLink();
      }
    }

    /// <summary>
    /// Trims the entry and writes it only when it differs from the current name, with a null name
    /// counting as "". For example, the entry "  Road  " over the name "Road" writes nothing.
    /// </summary>
    private void SaveName()
    {
      string name = this._nameEntry.Text.Trim();
      if ((this._link.Name ?? "") != name)
      {
        Log.Info(LogFormat.Format(DecodeString(" \u001Fõ¨ãÿóÏ\u008BÜØ\u00AD¢î¡³ÙÊ\u008AÈ}", "÷\u0099B\u009F0"), new object[] { name }), 410);
        this._link.Name = name;
        this._brain.SetLinkName(name, ((IIdentifiable) this._link).Id);
      }
    }

    /// <summary>
    /// Focusability and tab order are set only once the window is shown. The tab order runs down
    /// the rows: name, swatch, thickness, direction, one-way, then the four type controls.
    /// </summary>
    private void OnShown(object sender, EventArgs e)
    {
      foreach (Widget widget in this._focusWidgets)
        AppUI.Layout.SetFocusable(widget, true);
      AppUI.Layout.SetTabOrder(new Widget[] { this._nameEntry, this._colorSwatch, this._thicknessButton, this._directionButton, this._oneWayCheckBox, this._typeButton, this._addTypeButton, this._linkTypeButton, this._editTypeButton });
    }

    protected override void FocusFirstControl()
    {
      // A read-only link leaves focus where it is.
      if (!this._nameEntry.Sensitive)
        return;
      this._nameEntry.SetFocus();
      if (!Platform.IsMac)
        return;
      // On Mac the caret is moved to the end of the text after a zero-delay timeout, once focusing
      // has taken effect, so the existing name is not left selected.
      UIUtil.Timeout(0, (Func<bool>) (() =>
      {
        this._nameEntry.SelectionLength = 0;
        this._nameEntry.SelectionStart = this._nameEntry.Text.Length;
        return false;
      }));
    }

    /// <summary>
    /// Opens the colour picker on the link's own colour. The default offered is the type's display
    /// colour when there is a type, otherwise the stored default.
    /// </summary>
    private void OpenColorDialog()
    {
      BrainColor? color = this._link.Color;
      BrainColor? typeColor = null;
      if (this._linkType != null)
        typeColor = this._linkType.DisplayColor;
      // This overwrites _defaultLinkColor, so after a type is chosen and the picker opened,
      // LinkColor's last fallback is the type colour rather than the preference colour.
      this._defaultLinkColor = typeColor.HasValue ? typeColor.GetValueOrDefault() : this._defaultLinkColor;
      this._colorDialog = new ColorPickerDialog(this._colorSwatch, color, this._defaultLinkColor, true, 0, 0);
      this._colorDialog.ColorChanged += new Action(this.OnColorChanged);
      this._colorDialog.Show();
    }

    /// <summary>
    /// Each change in the picker is applied at once to the link, the swatch and the document, not
    /// only when the picker closes.
    /// </summary>
    private void OnColorChanged()
    {
      Log.Info(LogFormat.Format(DecodeString("5\u0008\0[îàþü¾ÆÃßÕ³è»¹ý\u009FÛ\u008F", "\u0088¡\u0018$f`\""), new object[] { this._colorDialog.SelectedColor }), 466);
      this._link.Color = this._colorDialog.SelectedColor;
      this._colorSwatch.BackgroundColor = this.LinkColor;
      this._brain.SetLinkColor(((IIdentifiable) this._link).Id, this._link.Color);
    }

    public override bool CanAutoClose
    {
      get
      {
        // Auto-close is refused while the colour picker cannot close itself, while a nested type
        // dialog is visible, or while the Linux type menu is open.
        if ((this._colorDialog == null || this._colorDialog.CanAutoClose) && (this._typeDialog == null || !this._typeDialog.Visible))
          return !this._menuOpen;
        return false;
      }
    }

    /// <summary>
    /// Effective display colour, taken in this order: the link's own colour, then its type's
    /// display colour, then _defaultLinkColor.
    /// </summary>
    private Color LinkColor
    {
      get
      {
        BrainColor? color = this._link.Color;
        if (color.HasValue)
          return UIUtil.ToXwtColor(color.Value);
        BrainColor? typeColor = null;
        if (this._linkType != null)
          typeColor = this._linkType.DisplayColor;
        if (typeColor.HasValue)
          return UIUtil.ToXwtColor(typeColor.Value);
        return UIUtil.ToXwtColor(this._defaultLinkColor);
      }
    }

    /// <summary>
    /// Steps the direction button in the cycle None → Forward → Backward → None. With one-way
    /// ticked, Backward goes back to Forward instead, so a one-way link never becomes undirected
    /// here.
    /// </summary>
    private void CycleDirection()
    {
      if (this._directionState == DirectionState.None)
      {
        this._directionState = DirectionState.Forward;
        this._directionButton.Image = UIUtil.LoadImage(DecodeString("", "\u00AD-G)JòTiZ\u0013Þ\u0004"), true);
      }
      else if (this._directionState == DirectionState.Forward)
      {
        this._directionState = DirectionState.Backward;
        this._directionButton.Image = UIUtil.LoadImage(DecodeString("", "/þ¼Ûuf"), true);
      }
      else if (this._directionState == DirectionState.Backward)
      {
        if (this._oneWayCheckBox.State == CheckBoxState.On)
        {
          this._directionState = DirectionState.Forward;
          this._directionButton.Image = UIUtil.LoadImage(DecodeString("¸\u009B\u009F@{q~p\u000BhVI*< &s-\u0006\u0013\u001Eåô\u00A0×é×ÞÞÖÌè¡½µ\u0089»\u0099\u0090\u0096r#duE", ""), true);
        }
        else
        {
          this._directionState = DirectionState.None;
          this._directionButton.Image = UIUtil.LoadImage(DecodeString("", "ã@?z¤\u008F\u0087"), true);
        }
      }
      // Each click is written to the link and the document immediately.
      this.ApplyDirection();
    }

    private void ApplyDirection()
    {
      // Turns the button state and checkbox into the three flags: any state other than None is
      // directed, and only Backward is reversed.
      this.SetDirection(this._directionState != DirectionState.None, this._oneWayCheckBox.State == CheckBoxState.On, this._directionState == DirectionState.Backward);
    }

    /// <summary>
    /// Builds the stored direction value. -1 means undirected; a directed link sets bit 1, one-way
    /// adds 4 and reversed adds 2. Forward two-way gives 1, forward one-way gives 5, and reversed
    /// one-way gives 1|4|2 = 7. The one-way flag is dropped when undirected.
    /// </summary>
    private void SetDirection(bool directed, bool oneWay, bool reversed)
    {
      int direction = -1;
      if (directed)
      {
        direction = 0;
        direction |= 1;
        if (oneWay)
          direction |= 4;
        if (reversed)
          direction |= 2;
      }
      this._link.Direction = direction;
      this._brain.SetLinkDirection(direction, ((IIdentifiable) this._link).Id);
    }

    private void LoadLinkType()
    {
      // The type tree is cached for the link-type picker, which lists its top-level children.
      this._linkTypes = ((TypeSystem.ITypeProvider<Link>) this._brain.GetTypeProvider()).LinkTypes;
      Guid empty;
      // A missing type id is treated the same as Guid.Empty, and both show the "no type" label.
      Guid? typeId = this._link.TypeId;
      if (!typeId.HasValue)
      {
        empty = Guid.Empty;
      }
      else
      {
        typeId = this._link.TypeId;
        empty = typeId.Value;
      }
      Guid id = empty;
      if (Guid.Empty.Equals(id))
      {
        this._linkTypeButton.Label = this._noTypeText;
      }
      else
      {
        // A type id that is not in the tree is only logged; the label, _linkType and the edit
        // button stay as they were.
        KeyedTree<Link, Guid> typeNode = this._linkTypes.Find(id);
        if (typeNode != null)
        {
          this._linkType = ((ITreeNode<Link>) typeNode).Value;
          this._linkTypeButton.Label = this._linkType.Name;
          this._editTypeButton.Sensitive = true;
        }
        else
        {
          Log.Warn(LogFormat.Format(DecodeString("¦\u0091d(c\u007FsO\u000B", "\rO]9³") + $"{((IIdentifiable) this._link).Id}" + DecodeString("Ô\u0092p*b}k\u0006Y[\u001B60 2~", "\u008Ds¥N£\u0080 ") + $"{id}" + DecodeString("", "LT.ã%£³¼ÛÎ\u008F"), Array.Empty<object>()), 554);
        }
      }
    }

    /// <summary>
    /// Handles a choice from the link-type picker. Choosing the type the link already has clears
    /// it, so the same entry works as a toggle. Edit opens the type editor and Clear removes the
    /// type. The picker is disposed in every case.
    /// </summary>
    private void OnLinkTypeSelected(ItemPicker picker, PickerSelection selection)
    {
      switch (selection.Action)
      {
        case PickerAction.Select:
          Guid? typeId = this._link.TypeId;
          Guid id = selection.Item.Id;
          // A new type is written to the link and the document, then looked up in a freshly
          // fetched type tree so _linkType and the edit button follow the selection.
          if (!typeId.HasValue || typeId.GetValueOrDefault() != id)
          {
            this._linkTypeButton.Label = selection.Item.NameForSearch;
            this._link.TypeId = new Guid?(selection.Item.Id);
            this._brain.SetLinkType(((IIdentifiable) this._link).Id, selection.Item.Id);
            KeyedTree<Link, Guid> linkTypes = ((TypeSystem.ITypeProvider<Link>) this._brain.GetTypeProvider()).LinkTypes;
            this._linkType = ((ITreeNode<Link>) linkTypes.Find(selection.Item.Id)).Value;
            this._editTypeButton.Sensitive = true;
            break;
          }
          this._linkTypeButton.Label = this._noTypeText;
          this._link.TypeId = new Guid?();
          this._brain.SetLinkType(((IIdentifiable) this._link).Id, Guid.Empty);
          this._linkType = (Link) null;
          this._editTypeButton.Sensitive = false;
          break;
        case PickerAction.Edit:
          // The editor is centred on the mouse position, and this dialog is disposed once the
          // editor reports Finished.
          LinkTypeEditor editor = new LinkTypeEditor(this.Content, this._brain, this._link);
          editor.Location = Desktop.MouseLocation;
          editor.X -= editor.Width / 2.0;
          editor.Y -= editor.Height / 2.0;
          editor.Show();
          editor.Finished += (EventHandler) ((sender, e) => this.Dispose());
          break;
        case PickerAction.Clear:
          this._linkTypeButton.Label = this._noTypeText;
          this._link.TypeId = new Guid?();
          this._brain.SetLinkType(((IIdentifiable) this._link).Id, Guid.Empty);
          this._linkType = (Link) null;
          this._editTypeButton.Sensitive = false;
          break;
      }
      if (picker == null)
        return;
      picker.Dispose();
    }

    /// <summary>
    /// Builds the fixed thickness list once and wires the thickness button, then shows the link's
    /// current thickness on the button. The first item is the default entry with value -1.
    /// </summary>
    private void SetupThicknessPicker()
    {
      if (this._thicknessItems == null)
      {
        this._thicknessItems = new List<PickerItem>();
        this._thicknessItems.Add(new PickerItem(PickerItemStyle.Plain, ItemImages.Blank, PickerAction.Select, ItemFlags.None)
        {
          Text = Localizer.GetText(DecodeString("\u008C¦·±\u008B\u008CÜµhfdFoK[WK4.+&r'\u000F\u0017\u0019\nêù", "PÏm;rôË(c("), 1, false),
          Value = -1,
          Color = new Color?(this.LinkColor)
        });
        this._thicknessItems.Add(new PickerItem(PickerItemStyle.Plain, ItemImages.Blank, PickerAction.Select, ItemFlags.None)
        {
          Text = DecodeString("K¬¼", "\u008CGVQI\u009Fw"),
          Value = 50,
          Color = new Color?(this.LinkColor)
        });
        this._thicknessItems.Add(new PickerItem(PickerItemStyle.Plain, ItemImages.Blank, PickerAction.Select, ItemFlags.None)
        {
          Text = DecodeString("åõÒ", ""),
          Value = 100,
          Color = new Color?(this.LinkColor)
        });
        this._thicknessItems.Add(new PickerItem(PickerItemStyle.Plain, ItemImages.Blank, PickerAction.Select, ItemFlags.None)
        {
          Text = DecodeString("7#!", "\u001C\u00A0\u00136»r\u00ADn\u000Cµ"),
          Value = 150,
          Color = new Color?(this.LinkColor)
        });
        this._thicknessItems.Add(new PickerItem(PickerItemStyle.Plain, ItemImages.Blank, PickerAction.Select, ItemFlags.None)
        {
          Text = DecodeString("\u00A0·\u0090", "\u0086¯¨³\u0085ý"),
          Value = 200,
          Color = new Color?(this.LinkColor)
        });
        this._thicknessItems.Add(new PickerItem(PickerItemStyle.Plain, ItemImages.Blank, PickerAction.Select, ItemFlags.None)
        {
          Text = DecodeString("", ":\u0095a÷U\u0015ò[eAg"),
          Value = 300,
          Color = new Color?(this.LinkColor)
        });
        this._thicknessItems.Add(new PickerItem(PickerItemStyle.Plain, ItemImages.Blank, PickerAction.Select, ItemFlags.None)
        {
          Text = DecodeString("ñåâ", "\u0083IÊ-K!)\u000FLR"),
          Value = 500,
          Color = new Color?(this.LinkColor)
        });
        this._thicknessItems.Add(new PickerItem(PickerItemStyle.Plain, ItemImages.Blank, PickerAction.Select, ItemFlags.None)
        {
          Text = DecodeString("Å×1", "Kg\u0001?Ä¨íG\u0016k"),
          Value = 700,
          Color = new Color?(this.LinkColor)
        });
        this._thicknessItems.Add(new PickerItem(PickerItemStyle.Plain, ItemImages.Blank, PickerAction.Select, ItemFlags.None)
        {
          Text = DecodeString("åêÌÙ", ""),
          Value = 1100,
          Color = new Color?(this.LinkColor)
        });
        this._thicknessItems.Add(new PickerItem(PickerItemStyle.Plain, ItemImages.Blank, PickerAction.Select, ItemFlags.None)
        {
          Text = DecodeString("", "3H7èQ&nVïJ"),
          Value = 1500,
          Color = new Color?(this.LinkColor)
        });
      }
      // Each click builds a new picker from the cached items, unless one is already open.
      this._thicknessButton.Clicked += (EventHandler) ((sender, e) =>
      {
        if (this._thicknessPicker != null && this._thicknessPicker.IsOpen)
          return;
        this._thicknessPicker = new ItemPicker(this.Content, PickerAnchor.Below(this._thicknessButton), this._thicknessButton.ParentWindow, this._brain, (Widget) null, false, (object) null, true, false, false);
        this._thicknessPicker.SetItems(this._thicknessItems);
        this._thicknessPicker.ItemSelected += (EventHandler<PickerSelectionEventArgs>) ((pickerSender, args) => this.OnThicknessSelected(this._thicknessPicker, args.Selection));
      });
      // A thickness of 0 or less keeps the default label. A positive value with no matching item,
      // such as 120, also keeps it, because the loop finds nothing.
      if (this._link.Thickness <= 0)
        return;
      foreach (PickerItem item in this._thicknessItems)
      {
        if (this._link.Thickness == item.Value)
        {
          this._thicknessButton.Label = item.Text;
          break;
        }
      }
    }

    /// <summary>
    /// Index 0 is the default entry and stores -1 with the default label. Any later index stores
    /// that item's value; for example, index 3 stores 150.
    /// </summary>
    private void OnThicknessSelected(ItemPicker picker, PickerSelection selection)
    {
      if (selection.Index > 0)
      {
        this._link.Thickness = this._thicknessItems[selection.Index].Value;
        this._thicknessButton.Label = this._thicknessItems[selection.Index].Text;
      }
      else
      {
        this._thicknessButton.Label = this._defaultThicknessText;
        this._link.Thickness = -1;
      }
      Log.Info(LogFormat.Format(DecodeString("<\u0007\u001F\u001Eïå÷êÓ\u0087ÍÝÝ\u00AD\u00AD´¼ÿ\u0092\u0082ÎÛx:l", ""), new object[] { this._link.Thickness }), 655);
      // The new thickness is sent to the document even when it equals the previous one.
      this._brain.SetLinkThickness(this._link.Thickness, ((IIdentifiable) this._link).Id);
      if (picker == null)
        return;
      picker.Dispose();
    }

    /// <summary>
    /// Puts the dialog near the selected link on the canvas: centred horizontally on the link's
    /// midpoint, with its top edge half a dialog height below it. With the canvas at (100, 50), a
    /// midpoint of (400, 200) and a 373 × 115 dialog, the location is (313.5, 307.5), then pulled
    /// onto the main window's screen.
    /// </summary>
    public void PlaceAtActiveLink()
    {
      Point point = AppUI.Layout.GetScreenLocation(BrainApp.PlexHost.Canvas);
      LinkGeometry geometry;
      BrainApp.Plex.GetLinkGeometry(((IIdentifiable) BrainApp.Plex.SelectedLink).Id, out geometry);
      point.X = point.X + (geometry.Midpoint.X - this.Width / 2.0);
      point.Y = point.Y + (geometry.Midpoint.Y + this.Height / 2.0);
      this.Location = point;
      this.KeepOnScreen(((WindowFrame) BrainApp.MainWindow).Screen);
    }

    /// <summary>
    /// Position of the direction button in its click cycle; the one-way checkbox is kept
    /// separately.
    /// </summary>
    private enum DirectionState
    {
      None,
      Forward,
      Backward,
    }
  }
}
