/*
 * Builds and runs a popover for editing one link's name, color, thickness, arrow direction and
 * type, and it is reused in nested form to edit a link type. The constructor lays out the widgets,
 * hooks their events and loads the current values through Refresh. Each control writes its change
 * both to the local link object and to the brain at once. The name is saved only when the popover
 * finishes without cancelling. A shared closed flag makes finishing run once, whether it comes
 * from Dismiss or from disposal, and EntitiesChanged events reload or close the popover when the
 * edited entity changes elsewhere.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Core;
using WelreLio.Core.Entities;
using WelreLio.Desktop.Commands;
using WelreLio.Engine;
using WelreLio.Graphics;
using WelreLio.Sys;
using WelreLio.Sys.Logging;
using Xwt;
using Xwt.Drawing;
using Color = Xwt.Drawing.Color;

namespace WelreLio.Desktop
{
    public class LinkPropertiesPopover : BrainPopover
    {
        private const double PopoverWidth = 373;
        private const double PopoverHeight = 115;
        private const double VerticalOffset = -8;
        private const double HorizontalOffset = 6;
        /// <summary>
        /// The logger name is produced by Decode at type initialization, like most literal strings
        /// in this class.
        /// </summary>
        private static readonly ILogger Log = LogManager.GetLogger(Decode("wBTzM'$:u&\u000C\u0003\u001C\nêü½ÖÈÆÄæÏ«»·«\u0094\u008E\u008B\u0086¸mj~vG", "U\u0097eÐ\u0007\u0013<s±y×Âüôc"));
        /// <summary>
        /// On macOS the drop-down buttons get no left margin and a wider width (150 against 135).
        /// </summary>
        private static readonly double dropDownMargin = OsInfo.IsMac ? 0 : 10;
        private static readonly double dropDownWidth = OsInfo.IsMac ? 150 : 135;
        /// <summary>
        /// The brain that owns the link, used for permission checks, type lookup and every
        /// persisted edit.
        /// </summary>
        private Brain brain;
        /// <summary>
        /// The entity being edited: a link, or a link type when editsLinkType is true, since the
        /// nested type editor passes the type here.
        /// </summary>
        private Link link;
        private bool editsLinkType;
        /// <summary>
        /// Set only on nested type editors, so they can refresh the parent on changes and dispose
        /// it when they finish.
        /// </summary>
        private LinkPropertiesPopover parentPopover;
        private Action onClosed;
        private ColorPickerWindow colorPicker;
        /// <summary>
        /// Fallback color from the appearance preferences; OpenColorPicker may overwrite it with
        /// the link type's resolved color.
        /// </summary>
        private BrainColor defaultColor;
        private DrawingCanvas colorSwatch;
        private TextEntry nameEntry;
        private IconButton menuButton;
        private Button thicknessButton;
        private Button typeButton;
        private CheckBox oneWayCheckBox;
        private Menu menu;
        /// <summary>
        /// Mirrors the arrow button: None means undirected, and Forward or Backward give the
        /// arrow's orientation.
        /// </summary>
        private ArrowState arrowState;
        /// <summary>
        /// The resolved type of the link, or null when it has none; it feeds SwatchColor and the
        /// nested type editor.
        /// </summary>
        private Link linkType;
        private LinkPropertiesPopover typePopover;
        /// <summary>
        /// Root of the brain's link type tree, loaded by LoadLinkType and passed to the type picker
        /// as its items.
        /// </summary>
        private KeyedTreeNode<Link, Guid> linkTypesTree;
        private LinkTypePickerPopover typePicker;
        /// <summary>
        /// Every icon button in the popover comes from here, so all share a 24 by 24 size and a
        /// localized tooltip.
        /// </summary>
        private static IconButton CreateIconButton(string icon, string tooltip)
        {
            return new IconButton(icon, (string)null) {
                TooltipText = Localizer.GetText(tooltip, 0, false), 
                WidthRequest = 24, 
                HeightRequest = 24
            };
        }
        /// <summary>
        /// Insets the bounds by half a pixel so the one-pixel border stroke falls on whole pixels,
        /// then fills with SwatchColor and strokes with the palette border.
        /// </summary>
        private void DrawColorSwatch(Context context, Rectangle dirtyRect, Rectangle bounds)
        {
            var swatchRect = bounds.Inflate(- 0.5, - 0.5);
            context.Rectangle(swatchRect);
            context.SetColor(SwatchColor);
            context.FillPreserve();
            context.SetColor(Palette.Border);
            context.Stroke();
        }
        /// <summary>
        /// Field initializers run before the constructor body, so arrowButton and commandButton
        /// exist before BuildLayout packs them.
        /// </summary>
        private IconButton arrowButton = CreateIconButton(Decode("ªnhViC@^\u0019z ?8.\u000E\u0018A?\u0010åì÷ê\u008EåÛÁÈ¬¤¢ö³\u008F\u0083\u009F¾r\u007Fpt1VCS", "\u008DÙÄÒ´\u00A0"), Decode("qU\"&>?q*\u0004\u001A\u0010Òûÿçû×ØÚß²æ\u008C¾¼\u008A\u008C\u0097½hzjuiMD\\", "ÍÊ\u00A0\u009C«¿³Ö"));
        private IconButton commandButton = CreateIconButton(Decode("", "÷\u0099©©²£\u008E¦²³Ï\u00A0\u0012è\u0019¥\u001BÚ­³·Á"), Decode("«\u009F\u009Cict4u@@CZ,?\u0002+\u000F\u0017\u000B\u0007\u0008êïâ¶×ÏÞÀÔ°°", "\u00AD÷ÚåÂí¦§"));
        private double rowSpacing = OsInfo.IsMac ? 6 : 3;
        private string noTypeText = Localizer.GetText(Decode(":ìíÿõÆ\u0086ûÞÒ±¬º\u00AD°\u0095\u0081\u0085\u0099v\u007F{|S\tzLL&", "2H=Æ@ò<\u00A0¡"), 0, false);
        /// <summary>
        /// Holds the name last loaded into the entry, so Refresh can tell whether the user has
        /// typed since then.
        /// </summary>
        private string lastName = "";
        private IconButton editTypeButton = CreateIconButton(Decode("", "°\u0092ÄÖ\n\u0094"), Decode("+\u001F\u001Cèäõ·ìÎÀÞì±¥¡½\u00AD\u0092\u0084\u0091\u0088-OuqkrTD^", "ÅÈ\u0081_íhG"));
        private string defaultThicknessText = Localizer.GetText(Decode("\u0095±¾\u008A\u0082\u0093ÕOc\u007FsOTBD^0=92-K(\u0016\u001Càýãâ", "l2\u009B\u0097m:d"), 0, false);
        /// <summary>
        /// Layout containers and entries collected here get the application style applied when the
        /// popover is shown.
        /// </summary>
        private List<Widget> styledWidgets = new List<Widget>();
        /// <summary>
        /// When link is null, the brain's current selection supplies it. BuildLayout must run
        /// before HookEvents and Refresh, because both use the widgets it creates. The
        /// EntitiesChanged subscription made here is removed again in Finish.
        /// </summary>
        public LinkPropertiesPopover(Widget owner, Brain brain, Action onClosed, Link link = null, bool editsLinkType = false, LinkPropertiesPopover parentPopover = null) : base(owner)
        {
            this.brain = brain;
            this.onClosed = onClosed;
            if (link == null)
            {
                this.link = brain.Selection.Link;
            }
            else
            {
                this.link = link;
            }
            this.editsLinkType = editsLinkType;
            this.parentPopover = parentPopover;
            AppearanceSettings appearance = brain.Preferences.Appearance;
            defaultColor = appearance.Links.DefaultColor;
            BuildLayout();
            HookEvents();
            Refresh();
            BrainEvents.EntitiesChanged += OnEntitiesChanged;
            Disposed += OnDisposed;
        }
        /// <summary>
        /// Returning true makes the popover hide when its window loses activation.
        /// </summary>
        protected override bool HidesOnDeactivate
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// Stacks three rows in one VBox: name entry with color swatch, then thickness, arrow and
        /// one-way, then menu, command and type controls. The popover has a fixed size of 373 by
        /// 115.
        /// </summary>
        private void BuildLayout()
        {
            var mainBox = new VBox();
            styledWidgets.Add(mainBox);
            var margin = 10d;
            mainBox.Spacing = 5;
            var topRow = new HBox();
            topRow.MarginTop = margin;
            topRow.MarginLeft = margin;
            topRow.MarginBottom = 5;
            topRow.Spacing = rowSpacing;
            mainBox.PackStart(topRow);
            styledWidgets.Add(topRow);
            var nameColumn = new VBox();
            nameColumn.Spacing = margin;
            topRow.PackStart(nameColumn, true);
            styledWidgets.Add(nameColumn);
            nameEntry = new BrainTextEntry();
            // Whenever the entry text contains a certain decoded sequence, the whole text is
            // passed through DesktopUtils.CleanName; assigning Text raises Changed again, which
            // ends once the sequence is gone.
            nameEntry.Changed += (sender, e) => {
                if (nameEntry.Text.Contains(Decode("}", "=G§K·ò¦\u009BC\u001DÑ!\u0002¡")))
                {
                    nameEntry.Text = DesktopUtils.CleanName(nameEntry.Text);
                }
            };
            nameEntry.PlaceholderText = Localizer.GetText(Decode("", "Äÿ7Õ\u0082³Ð\u0005æ\rÍÒóÍ&¡àòþÉó«¾\u0005"), 0, false);
            nameColumn.PackStart(nameEntry);
            styledWidgets.Add(nameEntry);
            colorSwatch = new DrawingCanvas(DrawColorSwatch);
            colorSwatch.WidthRequest = 20;
            colorSwatch.MarginRight = margin;
            topRow.PackStart(colorSwatch);
            var styleRow = new HBox();
            styleRow.MarginLeft = margin;
            styleRow.Spacing = rowSpacing;
            // Windows gets extra top margins on the second and third rows.
            if (OsInfo.IsWindows)
            {
                styleRow.MarginTop = 5;
            }
            mainBox.PackStart(styleRow);
            styledWidgets.Add(styleRow);
            thicknessButton = new DropDownButton(defaultThicknessText);
            thicknessButton.MarginLeft = dropDownMargin;
            thicknessButton.WidthRequest = dropDownWidth;
            styleRow.PackStart(thicknessButton);
            arrowButton.VerticalPlacement = WidgetPlacement.Center;
            styleRow.PackStart(arrowButton);
            oneWayCheckBox = new BrainCheckBox();
            oneWayCheckBox.Label = Localizer.GetText(Decode("", "¬éÃ-4è×Ù\u008CÝ,Qc\",0"), 0, false);
            oneWayCheckBox.VerticalPlacement = WidgetPlacement.Center;
            styleRow.PackStart(oneWayCheckBox);
            var typeRow = new HBox();
            typeRow.MarginLeft = margin;
            typeRow.Spacing = 0;
            if (OsInfo.IsWindows)
            {
                typeRow.MarginTop = 10;
            }
            mainBox.PackStart(typeRow);
            styledWidgets.Add(typeRow);
            menuButton = CreateIconButton(Decode("", "$tÖ¦b"), Decode("\u0004./93\u0004D%\u0010\u0010óêüïòÛßÇÛ·¸º¿\u0092Æ®\u0095\u0089lc}i", "ºØ\u009C½²¦\u0081£ä"));
            menuButton.ShowsMenu = true;
            if (OsInfo.IsMac)
            {
                menuButton.MarginTop = 4;
                menuButton.MarginBottom = 7;
                commandButton.MarginTop = 4;
                commandButton.MarginBottom = 7;
            }
            typeRow.PackStart(menuButton);
            typeRow.PackStart(commandButton);
            typeButton = new DropDownButton(noTypeText);
            typeButton.MarginLeft = dropDownMargin;
            typeButton.WidthRequest = dropDownWidth;
            typeRow.PackStart(typeButton);
            typeRow.PackStart(editTypeButton);
            editTypeButton.Sensitive = false;
            // Outside the Pro edition the type drop-down and edit button stay hidden, and a label
            // with an upgrade button that opens the upgrade dialog takes their place.
            if (!DesktopApp.IsProEdition)
            {
                typeButton.Visible = false;
                editTypeButton.Visible = false;
                typeRow.PackStart(new BrainLabel(Localizer.GetText(Decode("°\u008F`iV~H\\FYSj\u0007;7\u000B3\u0017\u0005\u0019ðÃÿÈíÉ", "WiXÝ"), 0, false))
                {
                    MarginBottom = 6, 
                    MarginRight = 5
                });
                var upgradeButton = new TextButton(DesktopApp.Resources.GetString(Decode("", "ÊþÇË©Û\u00AD\u0080")), ButtonStyle.Flat) {
                    MarginBottom = 4
                };
                upgradeButton.Activated += (sender, e) => {
                    DesktopApp.ShowUpgradeDialog(null, false);
                };
                typeRow.PackStart(upgradeButton);
            }
            // A link type has no type of its own, so the type editor hides the type controls.
            if (editsLinkType)
            {
                typeButton.Visible = false;
                editTypeButton.Visible = false;
            }
            Content = mainBox;
            Width = PopoverWidth;
            Height = PopoverHeight;
            // Must come after thicknessButton is created, because SetupThickness hooks its Clicked
            // event and may set its label.
            SetupThickness();
        }
        /// <summary>
        /// XORs each character with (seed + 7 * index) mod 255, where seed is the sum of the key's
        /// first four characters truncated to a char. For a seed of 300, the character at index 2
        /// is XORed with (300 + 14) % 255 = 59. XOR is its own inverse, so the same key turns
        /// encoded text into plain text and back.
        /// </summary>
        private static string Decode(string text, string key)
        {
            var seed = ((char) (key[0] + key[1] + key[2] + key[3]));
            var chars = text.ToCharArray();
            for (var i = 0; (i < chars.Length); i++)
            {
                chars[i] = ((char) (chars[i] ^ ((seed + (i * 7)) % 255)));
            }
            return new string(chars);
        }
        /// <summary>
        /// Wires each control to its edit path; each type or thickness click creates a new popover,
        /// and a guard stops a second one while the first is open.
        /// </summary>
        private void HookEvents()
        {
            Shown += OnShown;
            colorSwatch.ButtonReleased += (sender, e) => {
                OpenColorPicker();
            };
            // A one-way link needs a direction, so checking the box on an undirected link first
            // cycles the arrow to Forward; ApplyDirection then writes the checkbox state either
            // way.
            oneWayCheckBox.Clicked += (sender, e) => {
                if (arrowState == ArrowState.None)
                {
                    CycleArrow();
                }
                ApplyDirection();
            };
            arrowButton.Activated += (sender, e) => {
                CycleArrow();
            };
            // Type editors and links get different menus. On Windows the button is kept pressed
            // and menuOpen stays true until the menu closes, which keeps CanAutoClose false
            // meanwhile. The last menu is kept so OnDisposed can dispose it.
            menuButton.Activated += (sender, e) => {
                Menu linkMenu;
                if (editsLinkType)
                {
                    linkMenu = LinkMenus.ShowLinkTypeMenu(menuButton);
                }
                else
                {
                    linkMenu = LinkMenus.ShowLinkMenu(menuButton);
                }
                if (OsInfo.IsWindows)
                {
                    menuButton.IsPressed = true;
                    menuOpen = true;
                    linkMenu.Closed += (menuSender, menuArgs) => {
                        menuButton.IsPressed = false;
                        menuOpen = false;
                    };
                }
                menu = linkMenu;
            };
            commandButton.Activated += (sender, e) => {
                LinkMenus.GetCommand<LinkCommand>().Execute(new CommandContext(CommandSource.Popover));
            };
            typeButton.Clicked += (sender, e) => {
                if (typePicker != null && typePicker.IsOpen)
                {
                    return;
                }
                // The picker gets the type tree's children, the current type, swatch color and
                // button label so it can mark the current choice.
                typePicker = new LinkTypePickerPopover(Content, PopoverPlacement.Below(typeButton), typeButton.ParentWindow, brain, linkTypesTree.Children, linkType, SwatchColor, typeButton.Label, true);
                typePicker.ItemChosen += (pickerSender, args) => {
                    OnLinkTypeChosen(typePicker, args.Result);
                };
            };
            editTypeButton.Activated += (sender, e) => {
                // Opens a nested popover on the current link type with this popover as parent; its
                // closing disposes this one, see Finish.
                typePopover = new LinkPropertiesPopover(Content, brain, null, linkType, true, this);
                var location = DesktopApp.Ui.GetScreenLocation(editTypeButton);
                typePopover.Location = location;
                typePopover.KeepOnScreen(Screen);
                typePopover.Show();
            };
            // Return or keypad Enter dismisses without cancelling, so Finish saves the typed name.
            nameEntry.KeyPressed += (sender, e) => {
                if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
                {
                    Dismiss(false);
                }
            };
            DesktopUtils.SetMaxLength(nameEntry, 1024);
        }
        /// <summary>
        /// Reloads every control from link. The name is overwritten only when the entry still holds
        /// the last loaded name, so unsaved typing survives a refresh caused by another change.
        /// Controls are enabled when editing a type or when the brain allows editing this link.
        /// </summary>
        public void Refresh()
        {
            if (lastName == nameEntry.Text)
            {
                nameEntry.Text = link.Name;
                lastName = (link.Name ?? "");
            }
            // arrowState is recomputed from the stored direction; when the link is undirected it
            // stays None.
            arrowState = ArrowState.None;
            if (Link.IsOneWay(link.Direction))
            {
                oneWayCheckBox.State = CheckBoxState.On;
            }
            if (Link.IsDirected(link.Direction))
            {
                if (Link.IsBackward(link.Direction))
                {
                    arrowState = ArrowState.Backward;
                    arrowButton.Image = DesktopUtils.LoadImage(Decode("üÇÓÿ¶ª»·Î£\u008B\u0086\u0097pdb7iJORY0d\u0013-+\u0012\u0002\u001A\u0008¬åùùõéÉÕÎï¸¡±", "ã×³Ù¢¤®¾ì"), true);
                }
                else
                {
                    arrowState = ArrowState.Forward;
                    arrowButton.Image = DesktopUtils.LoadImage(Decode("FqEe\\TU-d\u0015=,\r\u0019\u001B\u000B¬ÀýöùÀß\u009Dø´¼»¹³\u0097Å\u009E\u0090oc]\u007FzL_\u001CI. ", "¦å°Ü¬÷ÆÃ¼"), true);
                }
            }
            // Type editors skip this, since they neither show nor have a type.
            if (!editsLinkType)
            {
                LoadLinkType();
            }
            colorSwatch.BackgroundColor = SwatchColor;
            bool canEdit = (editsLinkType || brain.CanEdit(EntityType.Link, link.Id));
            nameEntry.Sensitive = canEdit;
            colorSwatch.Sensitive = canEdit;
            thicknessButton.Sensitive = canEdit;
            typeButton.Sensitive = canEdit;
            oneWayCheckBox.Sensitive = canEdit;
            arrowButton.Sensitive = canEdit;
        }
        /// <summary>
        /// Finish runs before the base dismiss, so the name is saved while the popover is still set
        /// up.
        /// </summary>
        public override void Dismiss(bool cancelled)
        {
            Finish(cancelled);
            base.Dismiss(cancelled);
        }
        /// <summary>
        /// Disposal without a dismiss still saves the name, because Finish is called with cancelled
        /// false.
        /// </summary>
        private void OnDisposed(object sender, EventArgs e)
        {
            Finish(false);
            menu?.Dispose();
        }
        /// <summary>
        /// The closed flag lets only the first of Dismiss and disposal do the work. A nested type
        /// editor also disposes its parent, so closing it closes both popovers; the highlighted
        /// link on the active plex is cleared and the onClosed callback runs last.
        /// </summary>
        private void Finish(bool cancelled)
        {
            if (closed) return;
            closed = true;
            if (!cancelled)
            {
                SaveName();
            }
            BrainEvents.EntitiesChanged -= OnEntitiesChanged;
            if (editsLinkType && parentPopover != null) parentPopover.Dispose();
            Workspace.ActivePlex?.SetHighlightedLink(null);
            onClosed?.Invoke();
        }
        /// <summary>
        /// Ignores other brains. FirstOrDefault returns a default EntityChange when nothing matches
        /// link.Id, so comparing with default skips events that don't touch this entity. A deletion
        /// closes this popover and any nested type editor; any other change reloads the entity and
        /// refreshes the controls.
        /// </summary>
        private void OnEntitiesChanged(object sender, EntitiesChangedEventArgs e)
        {
            if (e.Changes.BrainId != brain.Id) return;
            var change = e.Changes.Items.FirstOrDefault(item => item.EntityId == link.Id);
            if (!change.Equals(default(EntityChange)))
            {
                if (change.IsDeleted)
                {
                    Dispose();
                    typePopover?.Dispose();
                }
                else
                {
                    var linkInfo = brain.GetLink(link.Id, true);
                    link = linkInfo.Link;
                    Refresh();
                }
                // A changed type also changes how the parent's link shows, so the parent popover
                // is refreshed too.
                if (editsLinkType)
                {
                    parentPopover.Refresh();
                }
            }
        }
        /// <summary>
        /// The trimmed text is compared with the stored name, a null name counting as empty, so an
        /// untouched entry writes nothing. For example, "  A " against "A" saves nothing.
        /// </summary>
        private void SaveName()
        {
            var name = nameEntry.Text.Trim();
            if ((link.Name ?? "") != name)
            {
                Log.Info(LogFormat.Format(Decode("o&>q46\u0008\u0006T\u0015ãäõ·êÊ\u0096\u0093Áñµ", "îà\u0001kÐ\u0094Òá\u00A0"), new object[] { name }), 401);
                link.Name = name;
                brain.SetLinkName(name, link.Id);
            }
        }
        /// <summary>
        /// Styling and tab order run on Shown, after all widgets are packed.
        /// </summary>
        private void OnShown(object sender, EventArgs e)
        {
            foreach (var widget in styledWidgets) DesktopApp.Ui.ApplyStyle(widget, true);
            DesktopApp.Ui.SetTabOrder(new Widget[] { nameEntry, colorSwatch, thicknessButton, arrowButton, oneWayCheckBox, menuButton, commandButton, typeButton, editTypeButton });
        }
        /// <summary>
        /// Focus goes to the name entry only when it is editable.
        /// </summary>
        protected override void SetInitialFocus()
        {
            if (nameEntry.Sensitive)
            {
                nameEntry.SetFocus();
                if (OsInfo.IsMac)
                {
                    // On macOS the selection change is deferred until after the focus call, so the
                    // caret ends at the end of the text and nothing is selected.
                    DesktopUtils.TimeoutInvoke(0, () =>
                    {
                        nameEntry.SelectionLength = 0;
                        nameEntry.SelectionStart = nameEntry.Text.Length;
                        return false;
                    });
                }
            }
        }
        /// <summary>
        /// The link type's resolved color, or defaultColor when there is no type or the type
        /// resolves to none.
        /// </summary>
        private BrainColor TypeColor
        {
            get
            {
                return linkType?.ResolvedColor ?? defaultColor;
            }
        }
        /// <summary>
        /// A null link.Color means no own color. The picker gets the type's resolved color as its
        /// default, and that value is also stored in defaultColor, so SwatchColor's last fallback
        /// uses it from then on.
        /// </summary>
        private void OpenColorPicker()
        {
            BrainColor? currentColor = link.Color;
            defaultColor = linkType?.ResolvedColor ?? defaultColor;
            colorPicker = new ColorPickerWindow(colorSwatch, currentColor, defaultColor, true, 0, 0);
            colorPicker.ColorSelected += OnColorSelected;
            colorPicker.Show();
        }
        /// <summary>
        /// Writes the picked color, which may be null, to the local link and the brain, and
        /// repaints the swatch.
        /// </summary>
        private void OnColorSelected()
        {
            Log.Info(LogFormat.Format(Decode("ê¥³î¹µ\u008D\u0081Ñ\u009Bokag<WE\u0011C\u000F;", "æ:¢õ\u008CÀ³ä"), new object[] { colorPicker.SelectedColor }), 457);
            link.Color = colorPicker.SelectedColor;
            colorSwatch.BackgroundColor = SwatchColor;
            brain.SetLinkColor(link.Id, link.Color);
        }
        /// <summary>
        /// Blocks auto-close while the color picker can't auto-close, while a nested type editor is
        /// visible, or while a menu is marked open.
        /// </summary>
        public override bool CanAutoClose
        {
            get
            {
                if (colorPicker == null || colorPicker.CanAutoClose)
                {
                    if (typePopover == null || !typePopover.Visible)
                    {
                        return !menuOpen;
                    }
                }
                return false;
            }
        }
        private bool menuOpen;
        private bool closed;
        private List<LookUpData> thicknessItems;
        private LookUpPopover thicknessPopover;
        /// <summary>
        /// Takes the first color present: the link's own color, then the resolved color of its
        /// type, then defaultColor.
        /// </summary>
        private Color SwatchColor
        {
            get
            {
                BrainColor? linkColor = link.Color;
                if (linkColor.HasValue)
                {
                    return DesktopUtils.ToXwtColor(linkColor.Value);
                }
                BrainColor? typeColor = linkType?.ResolvedColor;
                if (typeColor.HasValue)
                {
                    return DesktopUtils.ToXwtColor(typeColor.Value);
                }
                return DesktopUtils.ToXwtColor(defaultColor);
            }
        }
        private enum ArrowState
        {
            None, 
            Forward, 
            Backward
        }
        /// <summary>
        /// Steps None, Forward, Backward, then back to None. On a one-way link Backward goes to
        /// Forward instead, so a one-way link never becomes undirected by cycling. Each step swaps
        /// the icon and writes the new direction.
        /// </summary>
        private void CycleArrow()
        {
            if (arrowState == ArrowState.None)
            {
                arrowState = ArrowState.Forward;
                arrowButton.Image = DesktopUtils.LoadImage(Decode("¹¼ÄÍáÝÏÎ\u009F¬È\u00A0¦¤¶´¸¼º~DXHGCKOÙ\u0089ÂÔ÷ûõï¯®\u00AE¨¸", "/Ê/\u0086_\u0013i"), true);
            }
            else if (arrowState == ArrowState.Forward)
            {
                arrowState = ArrowState.Backward;
                arrowButton.Image = DesktopUtils.LoadImage(Decode("±\u0084\u0096¸phyy0aI@Q5'?x\u0014\t\n\u0015\u001Có©Ìàè×ÅßË\u0091ª¤º°®\u008C\u0096\u0083Ðvcs", "ú\u001Fib/\u009E¶"), true);
            }
            else if (arrowState == ArrowState.Backward)
            {
                if (oneWayCheckBox.State == CheckBoxState.On)
                {
                    arrowState = ArrowState.Forward;
                    arrowButton.Image = DesktopUtils.LoadImage(Decode("\u00ADimMd|ME\u001C}%4%!3\u0013D8\u0015\u001EáèçµàÜÄÃÑ«¿ý¶\u0088\u0086\u0084¤\u0094bdg4QFH", "ß¡\u001EZö\u009E*Ì"), true);
                }
                else
                {
                    arrowState = ArrowState.None;
                    arrowButton.Image = DesktopUtils.LoadImage(Decode("@sGkBVW+b\u0017?\u0012\u0003\u001B\u0019\rªÂÿøÇÂÝ\u009Bþ¶¾¥·±\u0095Ã\u0098\u0092maTijGA\u001AK,.", "<\teiÌ¿½"), true);
                }
            }
            ApplyDirection();
        }
        private void ApplyDirection()
        {
            SetDirection(arrowState != ArrowState.None, oneWayCheckBox.State == CheckBoxState.On, arrowState == ArrowState.Backward);
        }
        /// <summary>
        /// Builds the direction value as bit flags: -1 for undirected; otherwise bit 1 is set, plus
        /// 4 for one-way and 2 for backward. One-way backward gives 1 | 4 | 2 = 7; a plain forward
        /// arrow gives 1.
        /// </summary>
        private void SetDirection(bool directed, bool oneWay, bool backward)
        {
            var direction = -1;
            if (directed)
            {
                direction = 0;
                direction |= 1;
                if (oneWay) direction |= 4;
                if (backward) direction |= 2;
            }
            link.Direction = direction;
            brain.SetLinkDirection(direction, link.Id);
        }
        private void LoadLinkType()
        {
            // A missing or empty TypeId means no type, and the button shows the no-type text.
            linkTypesTree = ((LinkTypeRegistry<Link>) brain.GetLinkTypes()).Root;
            var typeId = link.TypeId ?? Guid.Empty;
            if (Guid.Empty.Equals(typeId))
            {
                typeButton.Label = noTypeText;
                return;
            }
            // On a match the type's name is shown and its editor is enabled; a type id not found
            // in the tree leaves linkType unchanged and logs a warning with both ids.
            var typeNode = linkTypesTree.Find(typeId);
            if (typeNode != null)
            {
                linkType = typeNode.Value;
                typeButton.Label = linkType.Name;
                editTypeButton.Sensitive = true;
                return;
            }
            Log.Warn(LogFormat.Format(string.Concat(new string[] { Decode("¥\u0090e'b|rH\n", "SrÆ\u001EôR\u00B2§¶"), $"{link.Id}", Decode("\u0093\u0095jG", "àOï|\u0005ç¸¨\u007F"), $"{typeId}", Decode("g9=5\0\u0002Q\u001B\u001Eèãûï\u0082ËÕ\u0097Øª¹½¾Ï", "æïªÅ¢\u008AÑácEw\u0007") }), Array.Empty<object>()), 545);
        }
        /// <summary>
        /// Picking the type the link already has works as a toggle and clears it. Both clearing
        /// paths store null locally and send Guid.Empty to the brain. Edit opens the type editor
        /// window centered on the mouse, and this popover is disposed when that window finishes.
        /// The picker is disposed after every action.
        /// </summary>
        private void OnLinkTypeChosen(LookUpPopover picker, LookUpResult result)
        {
            switch (result.Action)
            {
                case LookUpAction.Select:
                    if (link.TypeId != result.Entity.Id)
                    {
                        typeButton.Label = result.Entity.NameForSearch;
                        link.TypeId = result.Entity.Id;
                        brain.SetLinkType(link.Id, result.Entity.Id);
                        var typesTree = ((LinkTypeRegistry<Link>) brain.GetLinkTypes()).Root;
                        // The tree is reloaded because the chosen type is looked up after the
                        // brain has been updated.
                        linkType = typesTree.Find(result.Entity.Id).Value;
                        editTypeButton.Sensitive = true;
                    }
                    else
                    {
                        typeButton.Label = noTypeText;
                        link.TypeId = null;
                        brain.SetLinkType(link.Id, Guid.Empty);
                        linkType = null;
                        editTypeButton.Sensitive = false;
                    }
                    break;
                case LookUpAction.Edit:
                    var editor = new LinkTypeEditorWindow(Content, brain, link);
                    editor.Location = Xwt.Desktop.MouseLocation;
                    editor.X -= editor.Width / 2;
                    editor.Y -= editor.Height / 2;
                    editor.Show();
                    editor.Finished += (sender, e) => {
                        Dispose();
                    };
                    break;
                case LookUpAction.Clear:
                    typeButton.Label = noTypeText;
                    link.TypeId = null;
                    brain.SetLinkType(link.Id, Guid.Empty);
                    linkType = null;
                    editTypeButton.Sensitive = false;
                    break;
            }
            picker?.Dispose();
        }
        /// <summary>
        /// Builds the thickness list once. Index 0 is the default entry with value -1, followed by
        /// nine sizes from 50 to 1500. Each item's Color is read from SwatchColor at build time and
        /// not updated afterwards.
        /// </summary>
        private void SetupThickness()
        {
            if (thicknessItems == null)
            {
                thicknessItems = new List<LookUpData>();
                thicknessItems.Add(new LookUpData(LookUpKind.Item, LookUpIcon.None, LookUpAction.Select, EntityKind.None)
                {
                    Label = Localizer.GetText(Decode("«\u009F\u009Cict4mAA]m6$\"<\u0012\u0013\u0007\u0010\u000F\u00ADÎôþþÓÁÀ", "\u00AD÷ÚåÂí¦§"), 1, false), 
                    Value = -1, 
                    Color = SwatchColor
                });
                thicknessItems.Add(new LookUpData(LookUpKind.Item, LookUpIcon.None, LookUpAction.Select, EntityKind.None)
                {
                    Label = Decode("gpP", "\u00E9²ª"), 
                    Value = 50, 
                    Color = SwatchColor
                });
                thicknessItems.Add(new LookUpData(LookUpKind.Item, LookUpIcon.None, LookUpAction.Select, EntityKind.None)
                {
                    Label = Decode("¼º«", "×ì\u00AAÜ"), 
                    Value = 100, 
                    Color = SwatchColor
                });
                thicknessItems.Add(new LookUpData(LookUpKind.Item, LookUpIcon.None, LookUpAction.Select, EntityKind.None)
                {
                    Label = Decode("\u001B\u001F\r", "vºýöÀ"), 
                    Value = 150, 
                    Color = SwatchColor
                });
                thicknessItems.Add(new LookUpData(LookUpKind.Item, LookUpIcon.None, LookUpAction.Select, EntityKind.None)
                {
                    Label = Decode("ÐÇÀ", "þ \\g\"\u0087è\"0¾"), 
                    Value = 200, 
                    Color = SwatchColor
                });
                thicknessItems.Add(new LookUpData(LookUpKind.Item, LookUpIcon.None, LookUpAction.Select, EntityKind.None)
                {
                    Label = Decode("ÐÄÁ", "Ù`ë½qý\u008Dê\u0099l²\""), 
                    Value = 300, 
                    Color = SwatchColor
                });
                thicknessItems.Add(new LookUpData(LookUpKind.Item, LookUpIcon.None, LookUpAction.Select, EntityKind.None)
                {
                    Label = Decode("\\^G", "×s°m4âÀU\u001B"), 
                    Value = 500, 
                    Color = SwatchColor
                });
                thicknessItems.Add(new LookUpData(LookUpKind.Item, LookUpIcon.None, LookUpAction.Select, EntityKind.None)
                {
                    Label = Decode("òâã", "ãÀ¸ìÜðåï"), 
                    Value = 700, 
                    Color = SwatchColor
                });
                thicknessItems.Add(new LookUpData(LookUpKind.Item, LookUpIcon.None, LookUpAction.Select, EntityKind.None)
                {
                    Label = Decode("ïÔÂÃ", "Æ@'°½\u0013I-\u009C"), 
                    Value = 1100, 
                    Color = SwatchColor
                });
                thicknessItems.Add(new LookUpData(LookUpKind.Item, LookUpIcon.None, LookUpAction.Select, EntityKind.None)
                {
                    Label = Decode("lQEB", "¨Ö\u001BÂfË\u0005oâ6"), 
                    Value = 1500, 
                    Color = SwatchColor
                });
            }
            thicknessButton.Clicked += (sender, e) => {
                if (thicknessPopover != null && thicknessPopover.IsOpen)
                {
                    return;
                }
                thicknessPopover = new LookUpPopover(Content, PopoverPlacement.Below(thicknessButton), thicknessButton.ParentWindow, brain, null, false, null, true, false, false);
                thicknessPopover.SetItems(thicknessItems);
                thicknessPopover.ItemChosen += (popoverSender, args) => {
                    OnThicknessChosen(thicknessPopover, args.Result);
                };
            };
            // The label is set only when a positive thickness exactly matches an item; otherwise
            // the default text stays.
            if (link.Thickness > 0)
            {
                foreach (var item in thicknessItems)
                {
                    if (link.Thickness == item.Value)
                    {
                        thicknessButton.Label = item.Label;
                        return;
                    }
                }
            }
        }
        /// <summary>
        /// Index 0 is the default entry, so any other index takes that item's value and label.
        /// Index 2 gives 100, for example, while index 0 stores -1 and shows the default text. The
        /// result goes to the local link and the brain, and the popover is then disposed.
        /// </summary>
        private void OnThicknessChosen(LookUpPopover popover, LookUpResult result)
        {
            if (result.Index > 0)
            {
                link.Thickness = thicknessItems[result.Index]
                                                       .Value;
                thicknessButton.Label = thicknessItems[result.Index]
                    .Label;
            }
            else
            {
                thicknessButton.Label = defaultThicknessText;
                link.Thickness = -1;
            }
            Log.Info(LogFormat.Format(Decode("óÆÜß¨¤´«¬Æ\u008E\u009C\u009Ammt|?RB\u000E\u001B9y-", "\u001C®ôçú"), new object[] { link.Thickness }), 646);
            brain.SetLinkThickness(link.Thickness, link.Id);
            popover?.Dispose();
        }
        /// <summary>
        /// Offsets the canvas's screen origin by the selected link's center, moving left by half
        /// the popover width and down by half its height. For a center at (200, 100) that is origin
        /// + (13.5, 157.5), with width 373 and height 115. The result is then kept on the main
        /// window's screen.
        /// </summary>
        public void PositionOverLink()
        {
            var location = DesktopApp.Ui.GetScreenLocation(Workspace.Layout.PlexCanvas);
            PlexView.LinkGeometry geometry;
            Workspace.ActivePlex.TryGetLinkGeometry(Workspace.ActivePlex.SelectedLink.Id, out geometry);
            location.X += geometry.Center.X - Width / 2;
            location.Y += geometry.Center.Y + Height / 2;
            Location = location;
            KeepOnScreen(Workspace.MainWindow.Screen);
        }
    }
}
