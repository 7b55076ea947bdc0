/*
 * Builds and runs a floating editor for one thought, with name and label entries, an icon, a kind
 * badge, colors, type and tag pickers, access and menu buttons, and a details area that opens and
 * closes to show dates and the id. The constructor reads the thought from the brain and sizes the
 * font and window from the measured name. It then builds the widget tree, wires the handlers and
 * fills the widgets through LoadThought. Colors, type, tags and icons set from a file are written
 * to the brain as soon as they are picked. Name and label edits stay in the entries until
 * SaveChanges runs when the popup is disposed. A handler on the store's Changed event reloads the
 * widgets, or closes the popup when the thought is deleted or forgotten while forgotten thoughts
 * are hidden, and Dispose(bool) removes that handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Client;
using WelreLio.Client.Layout;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Core.Model.Collections;
using WelreLio.Core.Results;
using WelreLio.Desktop.Commands;
using WelreLio.Desktop.Controls;
using WelreLio.Sys;
using WelreLio.Sys.Logging;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Desktop;

public class ThoughtPropertiesPopup : PopupWindowBase, CancellableDialog
{
    Brain brain;
    Thought thought;
    /// <summary>
    /// True while the label entry should copy the label part taken from the name. It is only ever
    /// set for thoughts of kind Type, and it is cleared when typing makes the label differ from the
    /// name's label part.
    /// </summary>
    private bool labelFollowsName;
    string fontName;
    float fontSize;
    Menu iconMenu;
    /// <summary>
    /// Set only on macOS while the icon, more or id menu is open, and cleared by that menu's Closed
    /// handler; CanAutoClose refuses to close the popup while it is true.
    /// </summary>
    bool menuOpen;
    Menu moreMenu;
    Menu idMenu;
    /// <summary>
    /// Once SuppressSave sets this, SaveChanges returns at once, so closing the popup writes no
    /// name or label edits and neither forgets nor deletes an emptied thought.
    /// </summary>
    bool suppressSave;
    /// <summary>
    /// Lower bound for the name font when the constructor scales a long name down; BuildLayout
    /// later raises the size to at least 14.
    /// </summary>
    const float MinFontSize = 12;
    /// <summary>
    /// While this is not null, CanAutoClose is false.
    /// </summary>
    public TagEditor ActiveEditor;
    Button typeButton;
    Button tagsButton;
    TagsPickerWindow tagsPicker;
    TypePickerWindow typePicker;
    private TextEntryCanvas nameEntry;
    private TextEntryCanvas labelEntry;
    private IconView iconView;
    private ImageCanvas kindBadgeView;
    private KindBadgeImage kindBadge;
    private IconButton moreButton;
    private Label idLabel;
    /// <summary>
    /// Mirrors the ShowThoughtDetails preference: the constructor reads it, detailsToggle flips it
    /// and OnDisposed writes it back.
    /// </summary>
    bool detailsExpanded;
    /// <summary>
    /// Window width is the measured name width plus WidthPadding, clamped between MinimumWidth and
    /// MaximumWidth; a name 450 wide gives min(max(535, 615), 700) = 615.
    /// </summary>
    const double WidthPadding = 165;
    const double MinimumWidth = 535;
    const double MaximumWidth = 700;
    /// <summary>
    /// UpdateHeight adds these to the entry heights, and it adds DetailsHeight only while the
    /// details are shown.
    /// </summary>
    const int BaseHeightPadding = 18;
    const int DetailsHeight = 48;
    /// <summary>
    /// Latest heights reported by the HeightChanged events of the name and label entries, read by
    /// UpdateHeight.
    /// </summary>
    double nameHeight;
    double labelHeight;
    const double IconSize = 67;
    const double BadgeHeight = 24;
    const double ArrowInset = -8;
    const double ArrowSize = 6;
    ColorPickerWidget colorPicker;
    double arrowSpan;

    public Thought CurrentThought => thought;

    /// <summary>
    /// Each character is XORed with (seed + i * 7) % 255, where seed is the sum of the first four
    /// key characters cut to a char, so running it twice with the same key gives back the input.
    /// For seed 300, the character at index 2 is XORed with (300 + 14) % 255 = 59.
    /// </summary>
    static string Decode(string text, string key)
    {
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] stringChars = text.ToCharArray();
        for (int i = 0; i < stringChars.Length; i++)
        {
            stringChars[i] = (char)(stringChars[i] ^ ((seed + i * 7) % 255));
        }
        return new string(stringChars);
    }

    /// <summary>
    /// When true, CanAutoClose returns false.
    /// </summary>
    public bool KeepOpen { get; set; }

    string typeText = Localization.Translate(Decode("{/,84\u0005G$\u001F\u0011ðëûîñÚÀÆØ¶¿»¼\u0093Éº\u008C\u008Ca", "¢\u0089Ò@UkJ}"), 0, false);
    string tagsText = Localization.Translate(Decode("ZLM_U&f\u001B>2\u0011\u000C\u001A\rÐõáåùÑÞØÝÌè\u0099µ¼\u0091", ""), 0, false);
    /// <summary>
    /// Values last loaded into the entries. LoadThought only overwrites an entry that still holds
    /// its loaded value, SaveChanges compares against them to decide what to write, and the display
    /// name goes to RenameThought.
    /// </summary>
    string originalName = "";
    string originalDisplayName = "";
    string originalLabel = "";
    /// <summary>
    /// Created in field initializers, so the buttons exist before BuildLayout puts them in the grid
    /// and WireEvents attaches their handlers.
    /// </summary>
    IconButton accessButton = CreateIconButton(DecodeResource("AtFhCYV(c\u0010>\u0011\u0002\u0004\u0018\u000E«ÅþûÆÍÜ\u0098ÿ±¿¦¶\u008E\u0094À»\u0093p[`pVFZP\u00123$6", ""), DecodeResource("Ìæ÷ñËÌ\u009Cí¨¨»²´\u0097º\u0083\u0097pb|auFY\u001FhJ$!=8", "Ó¹\u00A0ZrÔÙzÚç4"));
    IconButton detailsActionButton = CreateIconButton(DecodeResource("£\u0096cOfzKG\u001Es[6''5\u0011F&\u001B\u001Cãîá·âÒÚÁÓ\u00AD¹ÿ\u0090¶\u0095\u0099\u009B\u0089z$avx", "Äç6\u0015è+Ká"), DecodeResource("", ""));
    IconButton labelActionButton = CreateIconButton(DecodeResource("", "Ït\u008EÏx"), DecodeResource("", ""));
    /// <summary>
    /// Widgets that let the user drag the window; OnShown enables this.
    /// </summary>
    List<Widget> dragHandles = new List<Widget>();
    /// <summary>
    /// Widgets that UpdateDetailsVisibility shows or hides with the details toggle.
    /// </summary>
    List<Widget> detailsWidgets = new List<Widget>();
    TextIconButton detailsToggle = new TextIconButton(DecodeResource("\u0014/+\u0017.\u0002\u0003\u001FV;ãþÿïÍÙ\u009EþÓ¤«¶©Ïª\u009A\u0082\u0089jb`4`Z]YJ\0$%7N\u0017\0\u0012", "H)C\u008BÖa3fîC\u0006ñY\u000BW"), ButtonStyle.AlwaysBorderless, true);
    /// <summary>
    /// Name width above which the constructor scales the font down.
    /// </summary>
    double maxNameWidth = MinimumWidth;

    /// <summary>
    /// isActiveThought enlarges the font by 1.2 only when the thought is also the plex view's
    /// active thought. Order matters here: BuildLayout needs fontName, fontSize and colorPicker,
    /// WireEvents needs the widgets BuildLayout creates, and LoadThought fills those widgets.
    /// </summary>
    public ThoughtPropertiesPopup(Widget anchor, Brain brain, Guid thoughtId, bool isActiveThought) : base(anchor)
    {
        this.brain = brain;
        thought = brain.GetThought(thoughtId).Thought;
        detailsExpanded = DesktopApp.Preferences.ShowThoughtDetails;
        var settings = brain.Store.Settings;
        colorPicker = new ColorPickerWidget();
        colorPicker.AllowDefault = true;
        // Each color change is written to the brain at once; the foreground handler passes true
        // and the background handler passes false.
        colorPicker.ForegroundChanged = color =>
        {
            Log.Info(LogText.Format(Decode("", ""), new object[] { color }), 114);
            UpdateTextColor();
            brain.SetThoughtColor(thought.Id, color, true);
        };
        colorPicker.BackgroundChanged = color =>
        {
            Log.Info(LogText.Format(Decode("åØ°ë¦±\u008F\u0092\u0089\u009D\u0088$iszK\u0007IGS6$5x<\t\u0001\u001B\t¢ýÿ·å\u0095Ñ", ".WWÙJ\u008BÏ"), new object[] { color }), 119);
            UpdateBackgroundColor();
            brain.SetThoughtColor(thought.Id, color, false);
        };
        var thoughtTypes = brain.GetThoughtTypes();
        Thought type = null;
        // The constructor touches the type's cache entry, and the type's default colors, when set,
        // replace the theme colors as the picker's defaults.
        if (thought.TypeId.HasValue)
        {
            type = brain.GetThought(thought.TypeId.Value).Thought;
            ((IItemCache<Thought>)thoughtTypes).Touch(type);
        }
        colorPicker.DefaultForeground = settings.Theme.ThoughtForeground;
        if (type != null && type.DefaultForegroundColor.HasValue)
        {
            colorPicker.DefaultForeground = type.DefaultForegroundColor.Value;
        }
        colorPicker.DefaultBackground = settings.Theme.ThoughtBackground;
        if (type != null && type.DefaultBackgroundColor.HasValue)
        {
            colorPicker.DefaultBackground = type.DefaultBackgroundColor.Value;
        }
        fontName = settings.FontName;
        // Example: a base size of 10 becomes 12 for the active thought and otherwise stays 10.
        fontSize = AppState.PlexView.FontSize * (thought.Id == AppState.PlexView.ActiveThoughtId && isActiveThought ? 1.2f : 1f);
        double nameWidth = MeasureText(fontName, fontSize, thought.Name);
        // A name wider than maxNameWidth shrinks the font in proportion, but not below
        // MinFontSize: a name 1070 wide at size 20 gives scale 0.5 and size 10, which is raised to
        // 12. BuildLayout still gets the unscaled width, so the window width comes from that
        // width.
        if (nameWidth > maxNameWidth)
        {
            double scale = maxNameWidth / nameWidth;
            fontSize = (float)Math.Max(fontSize * scale, MinFontSize);
        }
        BuildLayout((int)nameWidth);
        WireEvents();
        LoadThought();
        // A type whose label equals its display name starts with the label following the name.
        if (thought.Kind == ThoughtKind.Type && thought.DisplayName == thought.Label)
        {
            labelFollowsName = true;
        }
        // OnDisposed clears Current again.
        Current = this;
    }

    /// <summary>
    /// Returns the width a TextLayout reports for the text at the given size, using the fontName
    /// field.
    /// </summary>
    double MeasureText(string font, double size, string text)
    {
        Font measureFont = Font.FromName(fontName).WithSize(size);
        var layout = new TextLayout();
        layout.Font = measureFont;
        layout.Text = text;
        return layout.GetSize().Width;
    }

    /// <summary>
    /// Moves the label part out of the name entry into the label entry. The extracted text is
    /// removed from the name wherever it occurs, and the old label text is added to the end of what
    /// is left. If no label part is found, the remainder stays empty, so the name becomes the old
    /// label and the label becomes empty.
    /// </summary>
    public void MoveLabelFromName()
    {
        string name = nameEntry.Text;
        string label = labelEntry.Text;
        string labelPart = TextUtils.ExtractLabel(name);
        string remainder = "";
        if (labelPart.Length > 0)
        {
            remainder = name.Replace(labelPart, "");
        }
        nameEntry.Text = remainder + label;
        labelEntry.Text = labelPart;
    }

    /// <summary>
    /// True only when both the name and the label hold a label part that is not blank.
    /// </summary>
    public bool HasLabelParts
    {
        get
        {
            var name = nameEntry.Text;
            var label = labelEntry.Text;
            return TextUtils.ExtractLabel(name).Trim().Length > 0 && TextUtils.ExtractLabel(label).Trim().Length > 0;
        }
    }

    public bool NameHasFocus { get { return nameEntry.HasFocus; } }
    public bool LabelHasFocus { get { return labelEntry.HasFocus; } }
    public bool NameHasSelection { get { return nameEntry.Editor.Selection.HasSelection; } }
    public bool LabelHasSelection { get { return labelEntry.Editor.Selection.HasSelection; } }

    /// <summary>
    /// The constructor attaches these handlers once, after BuildLayout; every command runs with a
    /// CommandSource.ThoughtProperties context.
    /// </summary>
    void WireEvents()
    {
        WireTagsButton();
        WireTypeButton();
        accessButton.Activated += (sender, e) =>
        {
            Ui.Get<AccessTypeCommand>().Execute(new CommandContext(CommandSource.ThoughtProperties));
            UpdateAccessButton();
        };
        detailsActionButton.Activated += (sender, e) =>
        {
            Ui.Get<DetailsActionCommand>().Execute(new CommandContext(CommandSource.ThoughtProperties));
        };
        labelActionButton.Activated += (sender, e) =>
        {
            Ui.Get<LabelActionCommand>().Execute(new CommandContext(CommandSource.ThoughtProperties));
        };
        // On key release, a name edit is copied into the label while labelFollowsName is set. For
        // a type, a name whose label part already equals the label turns following on.
        nameEntry.KeyReleased += (sender, e) =>
        {
            if (labelFollowsName)
            {
                labelEntry.Text = TextUtils.ExtractLabel(nameEntry.Text);
                return;
            }
            if (thought.Kind == ThoughtKind.Type && TextUtils.ExtractLabel(nameEntry.Text) == labelEntry.Text)
            {
                labelFollowsName = true;
            }
        };
        // Both entries take at most 1024 characters.
        nameEntry.SetMaxLength(1024);
        // Return or keypad Enter closes the popup, and OnDisposed, attached to Disposed, saves the
        // edits.
        nameEntry.KeyPressed += (sender, e) =>
        {
            if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
            {
                Dispose();
            }
        };
        labelEntry.KeyPressed += (sender, e) =>
        {
            if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
            {
                Dispose();
            }
            // For a type, typing in the label decides whether it keeps following the name: it does
            // only while the label equals the name's label part.
            if (thought.Kind == ThoughtKind.Type)
            {
                if (labelEntry.Text == TextUtils.ExtractLabel(nameEntry.Text))
                {
                    labelFollowsName = true;
                    return;
                }
                labelFollowsName = false;
            }
        };
        labelEntry.SetMaxLength(1024);
        // On macOS the button stays pressed, and menuOpen keeps auto-close off until the menu's
        // Closed event fires.
        moreButton.Activated += (sender, e) =>
        {
            moreMenu = Ui.ShowMoreMenu(moreButton);
            if (Platform.IsMac)
            {
                moreButton.Pressed = true;
                menuOpen = true;
                moreMenu.Closed += (s, args) =>
                {
                    moreButton.Pressed = false;
                    menuOpen = false;
                };
            }
        };
        // Both press and release open the icon menu through OnIconButton.
        iconView.ButtonPressed += OnIconButton;
        iconView.ButtonReleased += OnIconButton;
        idLabel.ButtonReleased += (sender, e) =>
        {
            idMenu = Ui.ShowIdMenu(idLabel);
            if (Platform.IsMac)
            {
                menuOpen = true;
                idMenu.Closed += (s, args) =>
                {
                    menuOpen = false;
                };
            }
        };
        // OnBrainChanged gets store changes until Dispose(bool) detaches it.
        brain.Store.Changed += OnBrainChanged;
        Disposed += OnDisposed;
    }

    /// <summary>
    /// Marks the event handled and opens the icon menu over the icon view; on macOS it also tracks
    /// the open menu through menuOpen.
    /// </summary>
    void OnIconButton(object sender, ButtonEventArgs e)
    {
        e.Handled = true;
        iconMenu = Ui.ShowIconMenu(iconView);
        if (Platform.IsMac)
        {
            menuOpen = true;
            iconMenu.Closed += (s, args) =>
            {
                menuOpen = false;
            };
        }
    }

    /// <summary>
    /// Makes SaveChanges do nothing for the rest of this popup's life.
    /// </summary>
    public void SuppressSave()
    {
        suppressSave = true;
    }

    /// <summary>
    /// Fills every widget from the current thought. The constructor calls it once, and
    /// OnBrainChanged calls it again on the UI thread after each store change to this thought.
    /// </summary>
    void LoadThought()
    {
        ((IItemCache<Thought>)((Brain)AppState.ActiveBrain).Store.Cache).Touch(thought);
        var type = GetThoughtType();
        // An entry is overwritten only while it still shows the value last loaded, so text the
        // user is typing survives a reload. The stored originals turn null into an empty string.
        if (originalName == nameEntry.Text)
        {
            nameEntry.Text = thought.Name;
            nameEntry.SelectAll();
            originalName = thought.Name ?? "";
            originalDisplayName = thought.DisplayName ?? "";
        }
        if (originalLabel == labelEntry.Text)
        {
            labelEntry.Text = thought.Label;
            originalLabel = thought.Label ?? "";
        }
        UpdateLabelActionButton();
        // The label placeholder is the type's display name when there is one; otherwise it is a
        // translated text, and tags get a different one.
        if (!string.IsNullOrEmpty(type?.DisplayName))
        {
            labelEntry.Placeholder = type?.DisplayName;
        }
        else
        {
            labelEntry.Placeholder = Localization.Translate(Decode("", "o.1Òog\u008Cê\u001C"), 0, false);
            if (thought.Kind == ThoughtKind.Tag)
            {
                labelEntry.Placeholder = Localization.Translate(Decode("\u0080¢³µ\u008F\u0080À¡\u0094k~uqTw\\ZL&8%1:\u0015C \u001AåÈòõìÀÚÚÛµ¡\u00A0¸", ""), 0, false);
            }
        }
        Image image = null;
        // Icons load by kind from a file, a resource or a URL. A failed load is logged and leaves
        // the icon empty.
        if (!thought.Icon.IsEmpty)
        {
            try
            {
                if (thought.Icon.Kind == IconKind.File)
                {
                    image = DesktopApp.Images.LoadFromFile(thought.Icon.Location, -1, -1);
                }
                else if (thought.Icon.Kind == IconKind.Resource)
                {
                    image = DesktopApp.Images.LoadResource(thought.Icon.Location);
                }
                else if (thought.Icon.Kind == IconKind.Url)
                {
                    image = DesktopApp.Images.LoadFromUrl(thought.Icon.Location, null);
                }
            }
            catch (Exception)
            {
                Log.Warn(LogText.Format(Decode("êÎÞ¡»¦°\u008F\u0089Î\u0082\u0094mgw9TUW\\R$j%7\u007F\n\u0002\u0015\u001F¢àýöùÀ\u008C\u0091Áñµí", ""), new object[] { thought.Icon.Location }), 387);
            }
        }
        if (image != null)
        {
            // The image box is the smaller of IconSize and the image's shorter side, so a 40×30
            // image is boxed at 30 and a 200×100 one at 67. The drop hint is drawn over a loaded
            // icon unless access is Mixed.
            iconView.Image = image.WithBoxSize(Math.Min(IconSize, Math.Min(image.Width, image.Height)));
            iconView.WidthRequest = iconView.HeightRequest = IconSize;
            iconView.ShowDropHint = !(thought.Access.Level == AccessLevel.Mixed);
        }
        else
        {
            iconView.Image = null;
            iconView.ShowDropHint = true;
        }
        colorPicker.Foreground = thought.ForegroundColor;
        colorPicker.Background = thought.BackgroundColor;
        // Type colors are set only when a type exists; with no type, the picker keeps the type
        // colors it already had.
        if (type != null)
        {
            colorPicker.TypeForeground = type.DefaultForegroundColor;
            colorPicker.TypeBackground = type.DefaultBackgroundColor;
        }
        UpdateColors();
        colorPicker.Refresh();
        UpdateTagsButton();
        if (type != null)
        {
            typeButton.Label = type.DisplayName;
        }
        else
        {
            typeButton.Label = typeText;
        }
        UpdateAccessButton();
        // Without edit permission, the color picker, icon and tags button are disabled; the type
        // button is also disabled for tags.
        bool canEdit = CanEdit;
        colorPicker.Sensitive = canEdit;
        iconView.Sensitive = canEdit;
        tagsButton.Sensitive = canEdit;
        typeButton.Sensitive = canEdit && !(thought.Kind == ThoughtKind.Tag);
        kindBadge.Kind = thought.Kind;
    }

    /// <summary>
    /// Edit permission for this thought, asked of the brain on every read.
    /// </summary>
    bool CanEdit
    {
        get
        {
            return brain.HasPermission(Permission.Edit, thought.Id);
        }
    }

    /// <summary>
    /// Enabled only while the label entry holds a label part that is not blank; the label's
    /// TextChanged handler runs it again.
    /// </summary>
    void UpdateLabelActionButton()
    {
        labelActionButton.Sensitive = TextUtils.ExtractLabel(labelEntry.Text).Trim().Length > 0;
    }

    /// <summary>
    /// Picks the icon and tooltip from the thought's ACType: one pair for the value 1 and another
    /// for every other value.
    /// </summary>
    void UpdateAccessButton()
    {
        if (thought.ACType == 1)
        {
            accessButton.Icon = UiUtil.LoadIcon(Decode("", "\u0088Ë¸»ëhê"), true);
            accessButton.TooltipText = Localization.Translate(Decode("", ""), 0, false);
            return;
        }
        accessButton.Icon = UiUtil.LoadIcon(Decode("o*,\u0012%?\u000C\u0002]>äûäâòÔ\u0085ûÔ¡\u00A0«¦ò¡\u009F\u0085\u008Coi};RL^aJV0, >L\u0019\u001E\u0010", ""), true);
        accessButton.TooltipText = Localization.Translate(Decode("", "¡qy\u001C>¨¸T"), 0, false);
    }

    /// <summary>
    /// A click while the type picker is open is ignored; otherwise a new picker replaces any open
    /// picker.
    /// </summary>
    void WireTypeButton()
    {
        typeButton.Clicked += (sender, e) =>
        {
            if (typePicker != null && typePicker.IsOpen)
            {
                return;
            }
            ShowTypePicker();
        };
    }

    /// <summary>
    /// Opens a type picker 300 wide, anchored on the type button's screen bounds and given the
    /// current TypeId. Choices go to OnTypeChosen, and a close request disposes the picker.
    /// </summary>
    public void ShowTypePicker()
    {
        ClosePickers();
        Rectangle bounds = WidgetGeometry.GetScreenBounds(typeButton);
        bounds.Width = 300;
        typePicker = new TypePickerWindow(Content, bounds, typeButton.ParentWindow, brain, thought.TypeId, true, true, Localization.Translate(Decode("", "í\u0017Ð<þÉq<Q\u008A"), 0, false));
        typePicker.CloseRequested = () => { typePicker.Dispose(); };
        typePicker.ItemChosen += (sender, e) =>
        {
            if (e.Count > 0)
            {
                OnTypeChosen(typePicker, e.Result);
            }
        };
    }

    /// <summary>
    /// Sets the type on the local thought and in the brain, or clears it for null, then refreshes
    /// the picker's type colors. Single throws unless exactly one cached type has the id, so the
    /// type must already be in the type cache.
    /// </summary>
    void ApplyType(Guid? typeId)
    {
        thought.TypeId = typeId;
        if (typeId.HasValue)
        {
            brain.SetThoughtType(thought.Id, typeId.Value);
            Thought type = ((IItemCache<Thought>)brain.GetThoughtTypes()).GetAll().Single(t => t.Id == typeId.Value);
            colorPicker.TypeForeground = type.DefaultForegroundColor;
            colorPicker.TypeBackground = type.DefaultBackgroundColor;
        }
        else
        {
            typeButton.Label = typeText;
            brain.ClearThoughtType(thought.Id);
            colorPicker.TypeForeground = null;
            colorPicker.TypeBackground = null;
        }
        RefreshColors();
    }

    /// <summary>
    /// Selecting an item that is already checked clears the type; selecting any other item applies
    /// it. Create with blank search text shows a message and keeps the picker open. Otherwise
    /// Create makes a type named by the search text and applies it if creation succeeded, or logs
    /// an error if it failed. Every other path disposes the picker.
    /// </summary>
    void OnTypeChosen(PickerWindow picker, PickerResult result)
    {
        var disposePicker = true;
        if (result.Action == PickerAction.Select)
        {
            if (!result.IsChecked)
            {
                ApplyType(result.Item.Id);
            }
            else
            {
                ApplyType(null);
            }
        }
        else if (result.Action == PickerAction.Create)
        {
            if (picker.SearchText.Trim().Length == 0)
            {
                disposePicker = false;
                picker.ShowMessage(Localization.Translate(Decode("ÿÜ³´¯²¹Í¯\u009F\u008CeuO[}NO", ""), 0, false), true);
            }
            else
            {
                var created = ThoughtFactory.CreateType(brain, thought.Id, picker.SearchText);
                if (((IResult<CreateTypeResult>)created).Succeeded())
                {
                    ApplyType(created.Id);
                }
                else
                {
                    Log.Error(LogText.Format(Decode("", ""), new object[] { picker.SearchText }), 512);
                }
            }
        }
        else if (result.Action == PickerAction.Clear)
        {
            ApplyType(null);
        }
        if (disposePicker && picker != null)
        {
            picker.Dispose();
        }
    }

    /// <summary>
    /// Touches the thought in the active brain's cache, loads the thought's default colors into the
    /// picker and repaints the name entry.
    /// </summary>
    void RefreshColors()
    {
        ((IItemCache<Thought>)((Brain)AppState.ActiveBrain).Store.Cache).Touch(thought);
        colorPicker.Foreground = thought.DefaultForegroundColor;
        colorPicker.Background = thought.DefaultBackgroundColor;
        colorPicker.Refresh();
        UpdateColors();
    }

    void WireTagsButton()
    {
        tagsButton.Clicked += (sender, e) =>
        {
            if (tagsPicker != null && tagsPicker.IsOpen)
            {
                return;
            }
            ShowTagsPicker();
        };
    }

    public void ShowTagsPicker()
    {
        ClosePickers();
        Rectangle bounds = WidgetGeometry.GetScreenBounds(tagsButton);
        bounds.Width = 300;
        tagsPicker = new TagsPickerWindow(Content, bounds, tagsButton.ParentWindow, brain, GetTagIds(), true, true, Localization.Translate(Decode("", "V\u0007»ç\u008Al7Èd"), 0, false));
        tagsPicker.CloseRequested = () => { tagsPicker.Dispose(); };
        tagsPicker.ItemChosen += (sender, e) =>
        {
            if (e.Count > 0)
            {
                OnTagChosen(tagsPicker, e.Result);
            }
        };
    }

    /// <summary>
    /// Hides and disposes any picker that is not already disposed and sets both fields to null, so
    /// each Show call starts with no other picker open.
    /// </summary>
    void ClosePickers()
    {
        if (tagsPicker != null)
        {
            if (!tagsPicker.IsDisposed)
            {
                tagsPicker.Hide();
                tagsPicker.Dispose();
            }
            tagsPicker = null;
        }
        if (typePicker != null)
        {
            if (!typePicker.IsDisposed)
            {
                typePicker.Hide();
                typePicker.Dispose();
            }
            typePicker = null;
        }
    }

    /// <summary>
    /// Selecting a checked tag removes it, and selecting an unchecked one adds it. Create with
    /// blank text shows a message. Otherwise Create makes the tag, disposes this picker and opens a
    /// new one built from tag ids read again.
    /// </summary>
    void OnTagChosen(PickerWindow picker, PickerResult result)
    {
        if (result.Action == PickerAction.Select && result.Item != null)
        {
            if (result.IsChecked)
            {
                brain.RemoveTag(thought.Id, result.Item.Id);
                return;
            }
            brain.AddTag(thought.Id, result.Item.Id);
            return;
        }
        if (result.Action == PickerAction.Create)
        {
            if (picker.SearchText.Trim().Length == 0)
            {
                picker.ShowMessage(Localization.Translate(Decode("", "\u0093û\u0083À¨õ"), 0, false), true);
                return;
            }
            ThoughtFactory.CreateTag(brain, thought.Id, picker.SearchText, tagId => { });
            picker.Dispose();
            ShowTagsPicker();
        }
    }

    /// <summary>
    /// Runs when the popup is disposed. It disposes any menu the popup opened, saves edits, stores
    /// the details preference, clears Current and asks the plex view to place itself again with no
    /// target.
    /// </summary>
    void OnDisposed(object sender, EventArgs e)
    {
        if (iconMenu != null)
        {
            iconMenu.Dispose();
        }
        if (moreMenu != null)
        {
            moreMenu.Dispose();
        }
        if (idMenu != null)
        {
            idMenu.Dispose();
        }
        SaveChanges();
        DesktopApp.Preferences.ShowThoughtDetails = detailsExpanded;
        Current = null;
        if (AppState.PlexView != null)
        {
            AppState.PlexView.EnsurePlaced((PlacementTarget)null);
        }
    }

    /// <summary>
    /// Acts only on the first change for this thought; default(ThoughtChange) means none was found.
    /// A deleted thought, or a forgotten one while forgotten thoughts are hidden, closes the popup.
    /// Otherwise the thought is read again and LoadThought runs through Application.Invoke.
    /// </summary>
    void OnBrainChanged(object sender, BrainChangedEventArgs e)
    {
        var change = e.Changes.ThoughtChanges.FirstOrDefault(c => c.ThoughtId == thought.Id);
        if (!EqualityComparer<ThoughtChange>.Default.Equals(change, default(ThoughtChange)))
        {
            if (change.IsDeleted)
            {
                Dispose();
                return;
            }
            var result = brain.GetThought(thought.Id);
            thought = result.Thought;
            if (thought.ForgottenDateTime.HasValue && !brain.ShowForgotten)
            {
                Dispose();
                return;
            }
            Application.Invoke(() => { LoadThought(); }, true);
        }
    }

    /// <summary>
    /// Returns the trimmed items of the comma list in after that are not empty and not in before.
    /// For before "a, b" and after "a, c" it returns ["c"], and ItemsRemoved, which swaps the
    /// arguments, returns ["b"].
    /// </summary>
    static List<string> ItemsAdded(string before, string after)
    {
        var beforeItems = before.Split(',').Select(item => item.Trim()).ToList();
        var afterItems = after.Split(',').Select(item => item.Trim()).ToList();
        var added = new List<string>();
        foreach (var item in afterItems)
        {
            if (item.Length > 0 && !beforeItems.Contains(item))
            {
                added.Add(item);
            }
        }
        return added;
    }

    static List<string> ItemsRemoved(string before, string after)
    {
        return ItemsAdded(after, before);
    }

    /// <summary>
    /// A blank name, with edit permission and on any thought but the home thought, forgets the
    /// thought, or deletes it if it is already forgotten, and nothing else is saved. Otherwise a
    /// changed name that is not blank is renamed to its trimmed text, and a changed label is
    /// written.
    /// </summary>
    void SaveChanges()
    {
        if (suppressSave)
        {
            return;
        }
        if (nameEntry.Text.Trim().Length == 0 && CanEdit && brain.Info.HomeThoughtId != thought.Id)
        {
            if (!thought.ForgottenDateTime.HasValue)
            {
                brain.ForgetThoughts(new List<Guid>() { thought.Id });
                return;
            }
            brain.DeleteThoughts(new List<Guid>() { thought.Id });
            return;
        }
        if (originalName != nameEntry.Text && nameEntry.Text.Trim().Length > 0)
        {
            RenameThought(brain, thought.Id, thought.Kind, nameEntry.Text.Trim(), originalName, originalDisplayName);
        }
        if (originalLabel != labelEntry.Text)
        {
            // A label that was null and is still blank is not written.
            if (thought.Label == null && labelEntry.Text.Trim().Length == 0)
            {
                return;
            }
            Log.Info(LogText.Format(Decode("+\u001Aò\u00ADàóÍÜ×ßÊå\u00A0²¸\u0084\u0084Ï\u0082\u0092?,h*\\", ""), new object[] { labelEntry.Text }), 668);
            brain.SetLabel(labelEntry.Text, thought.Id);
        }
    }

    /// <summary>
    /// Records the rename for undo when undo is enabled, then renames. For normal thoughts with
    /// OfferLabelRename set, it compares the old display name and the new name's label part as
    /// comma lists. When exactly one item was added and one removed, and some thoughts carry the
    /// removed label, it asks the user later through RunLater. The chosen button text is compared
    /// with a translated string, and on a match the label is renamed everywhere.
    /// </summary>
    public static void RenameThought(Brain brain, Guid thoughtId, ThoughtKind kind, string newName, string oldName, string oldDisplayName)
    {
        Log.Info(LogText.Format(Decode("", "·'Ï\u0098bGz:²"), new object[] { newName }), 674);
        if (DesktopApp.Preferences.UndoEnabled)
        {
            UndoRecorder.Current?.RecordChange(thoughtId, ChangeRecord.ChangeKind.Name, oldName, newName);
        }
        brain.Rename(newName, thoughtId);
        if (DesktopApp.Preferences.OfferLabelRename && kind == ThoughtKind.Normal)
        {
            var added = ItemsAdded(oldDisplayName, TextUtils.ExtractLabel(newName));
            var removed = ItemsRemoved(oldDisplayName, TextUtils.ExtractLabel(newName));
            if (added.Count == 1 && removed.Count == 1)
            {
                var count = brain.CountThoughtsWithLabel(thoughtId, TextUtils.ExtractLabel(removed[0]));
                if (count > 0)
                {
                    UiUtil.RunLater(0, () =>
                    {
                        if (DesktopApp.Dialogs.Ask(
                                Localization.Translate(Decode("PrCE_P\u0010\u0011$</\u0006\0\u001B&\u000Fëû÷ëÔÎËÆ\u0092\u0091¯¿¹²\u0083¿\u0091\u0097b~t|KNBA\\*=#", "ã\u0002äI¸¤:ç^_èÆN"), 0, false),
                                Localization.Translate(Decode("", "\u0013[\u001C;"), 1, new string[] { removed[0], count.ToString(Decode("\u0001f", "")) }),
                                new string[]
                                {
                                    Localization.Translate(Decode("\u007F+(<89K8\u001B\u0015ôïçâÍÖÄÂÜ²³§°¯Í¸\u0094\u0096ajk", ""), 0, false),
                                    Localization.Translate(Decode("A\u007FelpH\u0003wZ,*5;", ""), 0, false)
                                }) == Localization.Translate(Decode("\u0001%26\u000E\u000FA\"\u0015ëþõñÔ÷ÜÚÌ¦¸¥±º\u0095Ã¦\u009Emk|}", "×j^¤Ü·\u00AD\u0095Õ1¦ùV"), 0, false))
                        {
                            Log.Info(LogText.Format(Decode("l \"27\u0004H\u0014F\0¤ù÷õÁÓËÑ\u009C·¢¾\u00AD¸\u008E\u0099\u0087", ""), new object[] { count.ToString(Decode("¸Í", "\u0080±Ou\n®Ù{6×¾")) }), 693);
                            brain.RenameLabelEverywhere(thoughtId, TextUtils.ExtractLabel(removed[0]), TextUtils.ExtractLabel(added[0]));
                        }
                        return false;
                    });
                }
            }
        }
    }

    /// <summary>
    /// Repaints both name entry colors from the picker's state.
    /// </summary>
    void UpdateColors()
    {
        UpdateTextColor();
        UpdateBackgroundColor();
    }

    /// <summary>
    /// Text color order: the thought's own foreground, then its type's, then the picker's default.
    /// On Windows, pure black gets a red of 1/255 (0.0039…), so it no longer equals Colors.Black.
    /// </summary>
    void UpdateTextColor()
    {
        Color color;
        if (colorPicker.Foreground.HasValue)
        {
            color = UiUtil.ToXwtColor(colorPicker.Foreground.Value);
        }
        else if (colorPicker.TypeForeground.HasValue)
        {
            color = UiUtil.ToXwtColor(colorPicker.TypeForeground.Value);
        }
        else
        {
            color = UiUtil.ToXwtColor(colorPicker.DefaultForeground);
        }
        if (color == Colors.Black && Platform.IsWindows)
        {
            color.Red = 0.00392156862745098;
        }
        nameEntry.TextColor = color;
    }

    /// <summary>
    /// Uses the same order as UpdateTextColor for the name entry's background: the thought's own
    /// color, then the type's, then the default.
    /// </summary>
    void UpdateBackgroundColor()
    {
        if (colorPicker.Background.HasValue)
        {
            nameEntry.BackgroundColor = UiUtil.ToXwtColor(colorPicker.Background.Value);
            return;
        }
        if (colorPicker.TypeBackground.HasValue)
        {
            nameEntry.BackgroundColor = UiUtil.ToXwtColor(colorPicker.TypeBackground.Value);
            return;
        }
        nameEntry.BackgroundColor = UiUtil.ToXwtColor(colorPicker.DefaultBackground);
    }

    /// <summary>
    /// The popup may close itself only when the color picker is idle, no tag editor is active, no
    /// macOS menu is open and KeepOpen is off.
    /// </summary>
    public override bool CanAutoClose
    {
        get
        {
            return colorPicker.IsIdle && ActiveEditor == null && !menuOpen && !KeepOpen;
        }
    }

    /// <summary>
    /// Shows the tag names joined together, or tagsText when there are none. If the joined label is
    /// wider than PickerButtonWidth, the button shows the tag count followed by tagsText instead.
    /// </summary>
    void UpdateTagsButton()
    {
        var tagNames = GetTagNames();
        var text = string.Join(Decode(",'", "\u009CT£k_\u0089c§"), (IEnumerable<string>)tagNames);
        if (text == "")
        {
            text = tagsText;
        }
        tagsButton.Label = text;
        if (tagsButton.Surface.GetPreferredSize(false).Width > PickerButtonWidth)
        {
            tagsButton.Label = tagNames.Count.ToString() + Decode("\u007F", "äÞo,\u009E¬ú^\u0015") + tagsText;
        }
    }

    /// <summary>
    /// Both methods read the thought's tags from the brain again on each call.
    /// </summary>
    List<Guid> GetTagIds()
    {
        return brain.GetTags(thought.Id, false, true).Data.Thoughts.Select(tag => tag.Id).ToList();
    }

    List<string> GetTagNames()
    {
        return brain.GetTags(thought.Id, false, true).Data.Thoughts.Select(tag => tag.DisplayName).ToList();
    }

    /// <summary>
    /// Loads the file as the icon, hides the drop hint and stores the path on the thought. A file
    /// that fails to load is logged and leaves the icon unchanged.
    /// </summary>
    public void SetIconFromFile(string path)
    {
        Image image;
        try
        {
            image = DesktopApp.Images.LoadFromFile(path, -1, -1);
        }
        catch (Exception)
        {
            Log.Info(LogText.Format(Decode("HGEUTJ (s<\u0008\u0004\nV\u001Eååµí\u0080ÅË\u0095Õ\u00AD£¥±¾\u008A\u0084\u008E\u009Eg*pk?O@U\\'hp", "ÐE:Ê>®\u008E\u00A0") + path, Array.Empty<object>()), 785);
            return;
        }
        if (image != null)
        {
            iconView.Image = image.WithBoxSize(IconSize);
            iconView.ShowDropHint = false;
            brain.SetThoughtIcon(thought.Id, path);
        }
    }

    public string ThoughtName { get { return thought.Name; } }

    /// <summary>
    /// Clears the icon only on the local thought and the view; nothing is written to the brain
    /// here.
    /// </summary>
    public void ClearIcon()
    {
        thought.Icon = ThoughtIcon.None;
        iconView.Image = null;
        iconView.ShowDropHint = true;
    }

    /// <summary>
    /// Looks the type up in the active brain's cache and returns null when the thought has no type.
    /// </summary>
    Thought GetThoughtType()
    {
        if (thought.TypeId.HasValue)
        {
            return ((IItemCache<Thought>)((Brain)AppState.ActiveBrain).Store.Cache).Get(thought.TypeId.Value);
        }
        return null;
    }

    /// <summary>
    /// Detaches from store changes before base disposal, so later changes no longer reach this
    /// popup.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        brain.Store.Changed -= OnBrainChanged;
        base.Dispose(disposing);
    }

    /// <summary>
    /// Square button, BadgeHeight (24) on each side, with a translated tooltip.
    /// </summary>
    static IconButton CreateIconButton(string icon, string tooltip) => new IconButton(icon, (string)null) { TooltipText = Localization.Translate(tooltip, 0, false), WidthRequest = BadgeHeight, HeightRequest = BadgeHeight };

    /// <summary>
    /// Always true, so the details show exactly when detailsExpanded is set.
    /// </summary>
    bool DetailsAvailable { get { return true; } }

    /// <summary>
    /// Same per-character XOR as Decode.
    /// </summary>
    static string DecodeResource(string text, string key)
    {
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] stringChars = text.ToCharArray();
        for (int i = 0; i < stringChars.Length; i++)
        {
            stringChars[i] = (char)(stringChars[i] ^ ((seed + i * 7) % 255));
        }
        return new string(stringChars);
    }

    /// <summary>
    /// Recomputes the height first, then swaps the toggle icon, shows or hides every widget in
    /// detailsWidgets and gives focus back to the name entry.
    /// </summary>
    void UpdateDetailsVisibility()
    {
        UpdateHeight();
        var showDetails = detailsExpanded && DetailsAvailable;
        detailsToggle.Icon = showDetails
            ? UiUtil.LoadIcon(DecodeResource("9\u001C\u001EÀûñþð\u008BèÖÉª¼\u00A0¦ó\u00AD\u0086\u0093\u009Ed{!ThP_]W3i\u000F'.\u000C\u001D$\u0008Qöãó", "\u0019\u009A_Z"), true)
            : UiUtil.LoadIcon(DecodeResource("ÝøòÜ×ÍÚÔï\u008Cª¥¶\u0090\u0084\u0082×HenqxW\u0005pL43!;/M+\u0003\n\u0010ñÉûìÌ\u0087ÀÙÙ", "U\u0001ª\u0088IÞÀÊ1`ÐY×\u00A0\u0088\u008E®"), true);
        foreach (var widget in detailsWidgets)
        {
            widget.Visible = showDetails;
        }
        nameEntry.SetFocus();
    }

    /// <summary>
    /// Example on Windows: a name of 30 and a label of 20 give 30 + 20 + 18 + 76 = 144, or 192 with
    /// the 48 for details. The result is set as the window height each time an entry height changes
    /// or the details toggle.
    /// </summary>
    void UpdateHeight()
    {
        var showDetails = detailsExpanded && DetailsAvailable;
        double height = nameHeight + labelHeight + BaseHeightPadding + DetailsExtraHeight;
        if (showDetails)
        {
            height += DetailsHeight;
        }
        base.Height = height;
    }

    /// <summary>
    /// Creates every widget and lays them out in a Table inside padded boxes; nameWidth sets the
    /// window width. Only the constructor calls it, before WireEvents.
    /// </summary>
    void BuildLayout(int nameWidth)
    {
        iconView = new IconView(null, ImageCanvas.ImageScaling.Fit) { WidthRequest = IconSize, HeightRequest = IconSize };
        iconView.SetDragDropTarget(TransferDataType.Text);
        // The icon accepts dropped text as a copy. e.Success is set before the checks, and the
        // IconDropHandler runs only off macOS and only for text it can handle.
        iconView.DragOver += (sender, e) =>
        {
            e.AllowedAction = DragDropAction.Copy;
        };
        iconView.DragDrop += (sender, e) =>
        {
            e.Success = true;
            var dropHandler = Ui.Get<IconDropHandler>();
            if (thought != null && e.Data.HasType(TransferDataType.Text) && dropHandler != null && dropHandler.CanHandle(e.Data.Text) && !Platform.IsMac)
            {
                dropHandler.Handle(thought.Id, e.Data.Text);
            }
        };
        kindBadge = new KindBadgeImage(ThoughtKind.Normal);
        kindBadgeView = new ImageCanvas(kindBadge, ImageCanvas.ImageScaling.Fit) { MarginTop = 4, MarginBottom = 4 };
        dragHandles.Add(kindBadgeView);
        nameEntry = new TextEntryCanvas(Ixlerio.Controls.CanvasTextAlignment.Center, true, !CanEdit, true);
        // The name font is at least 14 here, above the constructor's floor of 12.
        fontSize = (float)Math.Max(14.0f, fontSize);
        Font nameFont = Font.FromName(fontName).WithSize(fontSize);
        nameEntry.Font = nameFont;
        // Entry height changes feed UpdateHeight, so the window height follows the entries.
        nameEntry.HeightChanged += (sender, e) =>
        {
            nameHeight = e.Height;
            UpdateHeight();
        };
        labelEntry = new TextEntryCanvas(Ixlerio.Controls.CanvasTextAlignment.Center, true, !CanEdit, true);
        labelEntry.TextChanged += (sender, e) =>
        {
            UpdateLabelActionButton();
        };
        labelEntry.HeightChanged += (sender, e) =>
        {
            labelHeight = e.Height;
            UpdateHeight();
        };
        // The access command sets the button's visibility and enabled state once, at build time.
        accessButton.Visible = Ui.Get<AccessTypeCommand>().IsVisible(new CommandContext(CommandSource.ThoughtProperties));
        accessButton.Sensitive = Ui.Get<AccessTypeCommand>().IsEnabled(new CommandContext(CommandSource.ThoughtProperties));
        accessButton.HorizontalPlacement = WidgetPlacement.Center;
        moreButton = CreateIconButton(DecodeResource("rEQy0(99p!\t\0\u0011õçÿ¸ÔÉÊÕÜ³é\u008C\u00A0¨\u0097\u0085\u009F\u008B.FmauLD\u001FHQ!", "\u009FüP9ïÄ:"), DecodeResource("", "üEãõQ´.bÈ"));
        moreButton.Compact = true;
        Font buttonFont = moreButton.Font.WithSize(moreButton.Font.Size * .8);
        typeButton = new LinkButton() { Font = buttonFont, MinWidth = PickerButtonWidth, WidthRequest = PickerButtonWidth };
        tagsButton = new LinkButton() { Font = buttonFont, MinWidth = PickerButtonWidth, WidthRequest = PickerButtonWidth };
        // Without full features, the tags and type buttons are hidden.
        if (!DesktopApp.HasFullFeatures)
        {
            tagsButton.Visible = false;
            typeButton.Visible = false;
            new TextIconButton(DesktopApp.Images.LoadResource(DecodeResource("ÿÚÜ\u0082µ¯¼²Í®\u0094\u008Bksae2jGP_Z5c\u0004)\rG\0\u0019\u0019", "\u000CºÄ \u0006d\u008E")), ButtonStyle.Flat) { MarginBottom = 4 }.Activated += (sender, e) =>
            {
                DesktopApp.ShowUpgrade(null, false);
            };
        }
        Label modifiedCaption = new SelectableLabel(Localization.Translate(DecodeResource("JkfoBMT\u0016k.\"!<\n\u001D \u0005\u0011õéáîÈÍÜ\u0098ð«¯»¿\u0089\u0082\u008A", "ÑNlzQFù²!gó"), 0, false) + DecodeResource("T", "Ï\u0088Ø=")) { WidthRequest = IconSize };
        Label modifiedValue = new SelectableLabel(DateFormatter.Format(Localization.ToDisplayTime(((IDatedItem)thought).ModificationDateTime), true));
        Label createdCaption = new SelectableLabel(Localization.Translate(DecodeResource("ÞÿÒÛÎÑØê\u009Fº¶\u0095\u0080\u0086\u0081¬vdb|RSGPOm\t#=>\u0012\u0008\u0010", "Z}¯\u000Cö\u0013kÓ\u0013"), 0, false) + DecodeResource("}", "\u0018ùÁs\u0081[¶ý")) { WidthRequest = IconSize };
        Label createdValue = new SelectableLabel(DateFormatter.Format(Localization.ToDisplayTime(((IDatedItem)thought).CreationDateTime), true));
        Label idCaption = new SelectableLabel(Localization.Translate(DecodeResource("", "ÊûÐ¹×VÌ2ìns%\u0089["), 0, false) + DecodeResource("Æ", "¸®¤ðb¥Ã\u0092Ù")) { WidthRequest = IconSize };
        idLabel = new SelectableLabel(thought.Id.ToString());
        // The width is set here from the unscaled name width.
        base.Width = Math.Min(Math.Max(MinimumWidth, nameWidth + WidthPadding), MaximumWidth);
        UpdateHeight();
        // The grid holds the icon and badge, the name and label entries, the type and tags
        // buttons, the color picker and the side buttons. The details table and its action button
        // sit in row 4, and row spacing differs on Windows.
        var grid = new Table();
        dragHandles.Add(grid);
        grid.Add(iconView, 0, 0, 4, 1, false, false, WidgetPlacement.Fill, WidgetPlacement.Start);
        grid.Add(kindBadgeView, 0, 3, 1, 1, false, false, WidgetPlacement.Fill, WidgetPlacement.Fill);
        labelActionButton.HeightRequest = 12;
        grid.Add(labelActionButton, 1, 1, 1, 2, false, false, WidgetPlacement.Center, WidgetPlacement.Center);
        grid.Add(nameEntry, 1, 0, 1, 2, true, false, WidgetPlacement.Fill, WidgetPlacement.Center);
        grid.Add(labelEntry, 1, 2, 1, 2, true, false, WidgetPlacement.Fill, WidgetPlacement.Center);
        grid.Add(typeButton, 1, 3, 1, 1, false, false, WidgetPlacement.Fill, WidgetPlacement.Fill);
        grid.Add(tagsButton, 2, 3, 1, 1, false, false, WidgetPlacement.Fill, WidgetPlacement.Fill);
        grid.Add(colorPicker, 3, 0, 2, 1, false, false, WidgetPlacement.Fill, WidgetPlacement.Fill);
        grid.Add(accessButton, 3, 2, 1, 1, false, false, WidgetPlacement.Center, WidgetPlacement.Center);
        grid.Add(moreButton, 3, 3, 1, 1, false, false, WidgetPlacement.Center, WidgetPlacement.Center);
        Table detailsTable = new Table() { DefaultRowSpacing = 0 };
        dragHandles.Add(detailsTable);
        detailsTable.Add(createdCaption, 0, 0, 1, 1, false, false, WidgetPlacement.Fill, WidgetPlacement.Fill);
        detailsTable.Add(modifiedCaption, 0, 1, 1, 1, false, false, WidgetPlacement.Fill, WidgetPlacement.Fill);
        detailsTable.Add(idCaption, 0, 2, 1, 1, false, false, WidgetPlacement.Fill, WidgetPlacement.Fill);
        detailsTable.Add(createdValue, 1, 0, 1, 1, false, false, WidgetPlacement.Fill, WidgetPlacement.Fill);
        detailsTable.Add(modifiedValue, 1, 1, 1, 1, false, false, WidgetPlacement.Fill, WidgetPlacement.Fill);
        detailsTable.Add(idLabel, 1, 2, 1, 1, false, false, WidgetPlacement.Fill, WidgetPlacement.Fill);
        grid.Add(detailsTable, 1, 4, 1, 2, false, false, WidgetPlacement.Fill, WidgetPlacement.Fill);
        grid.Add(detailsActionButton, 3, 4, 1, 1, false, false, WidgetPlacement.Center, WidgetPlacement.End);
        // These two widgets are the ones the details toggle shows or hides.
        detailsWidgets.Add(detailsTable);
        detailsWidgets.Add(detailsActionButton);
        grid.SetRowSpacing(1, Platform.IsWindows ? 2 : 0);
        grid.SetRowSpacing(2, Platform.IsWindows ? 1 : 0);
        grid.SetRowSpacing(4, 0);
        grid.SetRowSpacing(5, 0);
        grid.SetRowSpacing(6, 0);
        // The grid sits between 10-pixel spacers, with the details toggle at the end of a footer
        // below it; the spacers and footer also drag the window.
        HBox footer = new HBox() { MarginTop = 10 };
        footer.PackEnd(detailsToggle);
        Widget topSpacer = new Label("") { HeightRequest = 10 };
        Widget leftSpacer = new Label("") { WidthRequest = 10 };
        Widget rightSpacer = new Label("") { WidthRequest = 10 };
        VBox root = new VBox() { Spacing = 0 };
        root.PackStart(topSpacer);
        HBox middle = new HBox() { Spacing = 0 };
        middle.PackStart(leftSpacer);
        middle.PackStart(grid, true, true);
        middle.PackStart(rightSpacer);
        root.PackStart(middle);
        root.PackStart(footer);
        dragHandles.Add(topSpacer);
        dragHandles.Add(leftSpacer);
        dragHandles.Add(rightSpacer);
        dragHandles.Add(footer);
        Content = root;
        Shown += OnShown;
        // Toggling flips detailsExpanded and applies visibility again; the call after it sets the
        // starting state.
        detailsToggle.Activated += (sender, e) =>
        {
            detailsExpanded = !detailsExpanded;
            UpdateDetailsVisibility();
        };
        UpdateDetailsVisibility();
    }

    /// <summary>
    /// Window dragging and tab order are set once the popup is shown.
    /// </summary>
    void OnShown(object sender, EventArgs e)
    {
        foreach (var widget in dragHandles)
        {
            DesktopApp.Widgets.EnableWindowDrag(widget, true);
        }
        DesktopApp.Widgets.SetTabOrder(new Widget[] { nameEntry, labelEntry, accessButton, typeButton, tagsButton, moreButton, detailsToggle, detailsActionButton, iconView });
    }

    /// <summary>
    /// Focuses the name only when its entry is sensitive.
    /// </summary>
    protected override void FocusInitialWidget()
    {
        if (nameEntry.Sensitive)
        {
            nameEntry.SetFocus();
        }
    }

    protected override double HeightAdjustment => -18;

    /// <summary>
    /// Places the window at the widget's screen origin plus the name bounds' origin plus a platform
    /// offset: -85, -16 on Windows and -89, -15 elsewhere.
    /// </summary>
    public void PlaceNear(ThoughtPlacement placement, ThoughtBounds bounds)
    {
        Point origin = DesktopApp.Widgets.GetScreenLocation(placement.Widget);
        double x = origin.X + bounds.Origin.X + NameOffsetX;
        double y = origin.Y + bounds.Origin.Y + NameOffsetY;
        arrowSpan = (bounds.TopRight.X - bounds.TopLeft.X) * 2f;
        base.Location = new Point(x, y);
    }

    private static readonly ILogger Log = LogManager.GetLogger(Decode("", ""));
    /// <summary>
    /// Set by the constructor and cleared in OnDisposed.
    /// </summary>
    public static ThoughtPropertiesPopup Current = null;
    private static readonly int NameOffsetX = Platform.IsWindows ? -85 : -89;
    private static readonly int NameOffsetY = Platform.IsWindows ? -16 : -15;
    private static readonly double DetailsExtraHeight = Platform.IsWindows ? 76 : 72;
    private static readonly double PickerButtonWidth = Platform.IsWindows ? 170 : 155;

    /// <summary>
    /// Draws a small outlined badge with text for kinds other than Normal; LoadThought sets Kind.
    /// </summary>
    private class KindBadgeImage : DrawingImage
    {
        public ThoughtKind Kind;

        public KindBadgeImage(ThoughtKind kind)
        {
            Kind = kind;
        }

        /// <summary>
        /// Normal draws nothing. The rectangle is inset 1.5 on each side, and the text is centered
        /// in it. Types get a rounded outline with a radius of 0.6 of the height; other kinds get a
        /// shape with the top-left and bottom-right corners cut by 0.4 of the height. A badge 24
        /// high gets a radius of 14.4 or a cut of 9.6.
        /// </summary>
        protected override void OnDraw(Context ctx, Rectangle bounds)
        {
            if (Kind == ThoughtKind.Normal)
            {
                return;
            }
            bool isType = Kind == ThoughtKind.Type;
            Rectangle rect = bounds;
            rect.X += 1.5;
            rect.Y += 1.5;
            rect.Width -= 3;
            rect.Height -= 3;
            using (var layout = new TextLayout())
            {
                ctx.SetColor(ThemeColors.KindBadge);
                layout.Text = isType ? Decode("BdTN", "³\u0010×z4") : Decode("ÿÓÞ", "");
                ctx.DrawTextLayout(layout, rect.X + (rect.Width - layout.GetSize().Width) / 2, rect.Y + (rect.Height - layout.GetSize().Height) / 2);
            }
            if (isType)
            {
                ctx.RoundRectangle(rect, bounds.Height * 0.6);
            }
            else
            {
                double corner = bounds.Height * 0.4;
                ctx.MoveTo(rect.Left, rect.Top + corner);
                ctx.LineTo(rect.Left + corner, rect.Top);
                ctx.LineTo(rect.Right, rect.Top);
                ctx.LineTo(rect.Right, rect.Bottom - corner);
                ctx.LineTo(rect.Right - corner, rect.Bottom);
                ctx.LineTo(rect.Left, rect.Bottom);
                ctx.LineTo(rect.Left, rect.Top + corner);
                ctx.ClosePath();
            }
            ctx.SetLineWidth(0.5);
            ctx.SetColor(ThemeColors.KindBadge);
            ctx.Stroke();
        }

        /// <summary>
        /// IconSize by BadgeHeight, 67 by 24.
        /// </summary>
        protected override Size GetDefaultSize()
        {
            return new Size(IconSize, BadgeHeight);
        }

        /// <summary>
        /// Same XOR as the outer Decode.
        /// </summary>
        static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] stringChars = text.ToCharArray();
            for (int i = 0; i < stringChars.Length; i++)
            {
                stringChars[i] = (char)(stringChars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(stringChars);
        }
    }

    /// <summary>
    /// Image canvas that can draw a dashed drop target around a faded image.
    /// </summary>
    private class IconView : ImageCanvas
    {
        public bool ShowDropHint;

        public IconView(Image image, ImageScaling scaling) : base(image, scaling)
        {
        }

        /// <summary>
        /// With the hint, a dashed outline is drawn 1.5 inside the bounds, and the image goes 5
        /// further inside at 25% opacity: a 67 box gives a 64 outline and a 54 image area. Without
        /// the hint, the image fills Bounds at full opacity.
        /// </summary>
        protected override void OnDraw(Context ctx, Rectangle dirtyRect)
        {
            Rectangle rect = Bounds;
            if (ShowDropHint)
            {
                rect.X += 1.5;
                rect.Y += 1.5;
                rect.Width -= 3;
                rect.Height -= 3;
                ctx.SetColor(ThemeColors.DropHint);
                ctx.SetLineDash(0, new double[] { 4, 4 });
                ctx.SetLineWidth(1);
                ctx.RoundRectangle(rect, 8);
                ctx.Stroke();
                rect.X += 5;
                rect.Y += 5;
                rect.Width -= 10;
                rect.Height -= 10;
            }
            ImageAlpha = ShowDropHint ? 0.25 : 1;
            DrawImage(ctx, rect);
        }
    }
}
