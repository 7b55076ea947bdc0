/*
 * A small editor window for a single link in a model, with controls for the link's name, colour,
 * thickness, direction flags and type. The constructor chooses the link to edit, builds the
 * controls, wires their events and then copies the link's current values into them. Every edit is
 * written both to the in-memory link and to the model, using the link's Id. A static change event
 * keeps the window in step: a deletion disposes the window and an update reloads the link. The
 * type settings button opens a second instance of this class in type mode, which refreshes its
 * owner on updates and disposes it when it closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;

namespace WelreLio._xxxxxxxxxx____xx_xxxxxx
{
    public class _x_xxxx_x____xxx_xxx_ : ____x__x______xx_xxxx_x
    {
        /// <summary>
        /// Model the window reads from. Every edit goes through one of its methods, keyed by
        /// link.Id.
        /// </summary>
        WelreLio._x_x___x_xx_xx_xx______x.__xxxxx_xxx__x_x_xxx_xxx model;
        /// <summary>
        /// Link being edited. It is either the model's own mapping or the mapping passed in for
        /// type mode, and OnLinksChanged replaces it with a fresh copy on each update.
        /// </summary>
        WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._xx___xxxxxxxx_xx__x__xx link;
        /// <summary>
        /// Set from isBeingCreated. It hides the type controls, skips the edit-permission check and
        /// ties this window's lifetime to ownerWindow.
        /// </summary>
        bool isTypeMode;
        /// <summary>
        /// Window that opened this one in type mode. It is refreshed when the link updates and
        /// disposed when this window closes.
        /// </summary>
        _x_xxxx_x____xxx_xxx_ ownerWindow;
        /// <summary>
        /// Callback invoked at the end of CloseWindow, which runs its body at most once.
        /// </summary>
        Action onClosed;
        /// <summary>
        /// Most recent colour picker. The property at 457 reads it to decide whether the window is
        /// in a settled state.
        /// </summary>
        __x_xx_x_xx_______xx__xx colorWindow;
        /// <summary>
        /// Fallback colour taken from the model's mapping. ShowColorPicker overwrites it with the
        /// type's colour when one exists.
        /// </summary>
        WelreLio.__xx_xxxxx__x_____x__x_x.__x__xxx_xx__________xx defaultColor;
        _x_x_x_xxx___xx_____x___ colorSwatch;
        Xwt.TextEntry nameEntry;
        _x_xx______x_x_xxx___x_x addLinkButton;
        Xwt.Button thicknessButton;
        Xwt.Button typeButton;
        Xwt.CheckBox directionCheckBox;
        Xwt.Menu addLinkMenu;
        /// <summary>
        /// UI-side direction state, cycled by the direction button. SetDirection turns it into the
        /// stored bit flags.
        /// </summary>
        DirectionMode directionMode;
        /// <summary>
        /// Fixed size applied in BuildLayout. The positioning method at 745 also uses half of each
        /// value to centre the window.
        /// </summary>
        const double WindowWidth = 373;
        const double WindowHeight = 115;
        /// <summary>
        /// Resolved type of the link, or null when it has none. It supplies the second-choice
        /// swatch colour and is the mapping edited by the type settings window.
        /// </summary>
        WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._xx___xxxxxxxx_xx__x__xx linkType;
        _x_xxxx_x____xxx_xxx_ typeWindow;
        /// <summary>
        /// Type lookup, reloaded from the model in UpdateTypeLabel and handed to the type picker.
        /// </summary>
        WelreLio._xxx_x_x_xxx__xxxx__x_xx.__xx___x__xxxxx__x_x___<WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._xx___xxxxxxxx_xx__x__xx, Guid> typeLookup;
        __x_xxx___xxx__x__x_x_xx typePicker;
        /// <summary>
        /// True only while the add-link menu is open with accessibility enabled. While it is true,
        /// the property at 457 reports false.
        /// </summary>
        bool isMenuActive;
        /// <summary>
        /// Guard that makes CloseWindow run once, even though both an explicit close and disposal
        /// call it.
        /// </summary>
        bool isClosed;
        /// <summary>
        /// Thickness choices, built once in SetupThickness. OnThicknessPicked indexes into this
        /// list.
        /// </summary>
        List<_xxxx_x_xxxxx____xx____> thicknessItems;
        __xxx_xxxx_xxx__xxx__x__ thicknessPopup;

        static readonly WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x.ILogger Log = WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x._xxxxxxxxxx_xx_x___xxx_x.GetLogger(Unscramble("^y}]TL]Ul\r5$5\u0011\u0003\u0003TÍááýÍÖÄÂÜ²³§°¯§\u0083\u0090\u0094o`", ""));
        /// <summary>
        /// Picker margin and width depend on the solid-background feature flag: 0/150 with the
        /// flag, 10/135 without it.
        /// </summary>
        static readonly double PickerMarginLeft = global::WelreLio.AppInfo.Features.UseSolidControlBackgrounds ? 0 : 10;
        static readonly double PickerWidth = global::WelreLio.AppInfo.Features.UseSolidControlBackgrounds ? 150 : 135;

        /// <summary>
        /// The direction button cycles None, then OneWay, then TwoWay. From TwoWay it goes back to
        /// OneWay if the checkbox is on, otherwise to None.
        /// </summary>
        enum DirectionMode
        {
            None = 0,
            OneWay = 1,
            TwoWay = 2,
        }

        /// <summary>
        /// Field initializers run before the constructor body, so these buttons already exist when
        /// BuildLayout packs them.
        /// </summary>
        _x_xx______x_x_xxx___x_x directionButton = CreateIconButton(
            Unscramble("ïª¬\u0092¥¿\u008C\u0082Ý¾gz{cqU\u0002zW /*%s&\u001E\u0006\rïéý»ðÊÄÚýÎ³¬¸õ\u0092\u0087\u0097", "-\u009Aj\u0089q"), Unscramble("", "GÝy`¦"));

        _x_xx______x_x_xxx___x_x commandButton = CreateIconButton(
            Unscramble("", "\u0001_\u0088Üu't\u000B"), Unscramble(":ìíÿõÆ\u0086ûÞÒ±¬º\u00AD°\u0095\u0081\u0085\u0099v\u007F{|S\tf\\O7%#!", ""));

        /// <summary>
        /// Row spacing is 6 with solid control backgrounds and 3 without.
        /// </summary>
        double rowSpacing = global::WelreLio.AppInfo.Features.UseSolidControlBackgrounds ? 6 : 3;
        /// <summary>
        /// Translated label shown on the type button whenever the link has no type.
        /// </summary>
        string noTypeLabel = WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(Unscramble("QuBF^_\u0011\u0012%;.\u0005\u0001\u0004'\u000CêüöèÕÁÊÅ\u0093\u0090²¢¼", "íÙ\u0003J\u0005"), 0, false);
        /// <summary>
        /// Starts empty, so the first refresh fills the empty entry from the link. Later refreshes
        /// overwrite the entry only while it still equals lastName, so text the user has typed is
        /// kept.
        /// </summary>
        string lastName = "";

        _x_xx______x_x_xxx___x_x typeSettingsButton = CreateIconButton(Unscramble("", "´Áþ÷@â\u0005¯"), Unscramble("5\u0011\u001EêâóµîÀÞÜî·££¿\u0093\u009C\u0086\u0093\u008E+IwsU|VFX", "ç¹\u0018·@¸"));
        string defaultThicknessLabel = WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(Unscramble("", "M¢E¦Û\u0004e\u00AD"), 0, false);

        /// <summary>
        /// Containers collected during layout. OnShown applies theming to each of them.
        /// </summary>
        List<Widget> themedWidgets = new List<Widget>();

        /// <summary>
        /// The order in the body matters: BuildLayout creates the controls, HookEvents attaches to
        /// them, and the refresh call then fills them from the link.
        /// </summary>
        public _x_xxxx_x____xxx_xxx_(Widget parent, WelreLio._x_x___x_xx_xx_xx______x.__xxxxx_xxx__x_x_xxx_xxx model, Action callback, 
            WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._xx___xxxxxxxx_xx__x__xx parentTypeMapping = null, bool isBeingCreated = false, 
            _x_xxxx_x____xxx_xxx_ childDynWindow = null)
            : base (parent)
        {
            this.model = model;
            onClosed = callback;

            // A null parentTypeMapping means the window edits the model's own link mapping.
            if (parentTypeMapping == null)
                link = model._____xxx__xxx____xx_x_x.___xx__x___x_x_x__;
            else
                link = parentTypeMapping;

            isTypeMode = isBeingCreated;
            ownerWindow = childDynWindow;
            
            // defaultColor must be set before BuildLayout, because SetupThickness inside it reads
            // SwatchColor, which may fall back to this colour.
            var mapping = model.__x___xxx_xx_x_xx_x____x.____xx_x_xx___x_x_x___;
            defaultColor = mapping.__xxx__xx__xx__x___x_x._x__xxx__x_____xx_xx___x;
            BuildLayout();
            HookEvents();
            _x_x_xxxx__xxxxx___xxxxx();
            // Subscribes to a static event. CloseWindow removes the handler, so a closed window no
            // longer reacts to changes.
            WelreLio.____xx__x__x__x__x.___x___xx_xxxx___xx___x_._x_xx_x_xx__x__xx__xxxx_ += OnLinksChanged;
            // Disposal routes through CloseWindow(false), so a window that is only disposed still
            // saves its name.
            Disposed += OnDisposed;
        }

        /// <summary>
        /// Builds a 24x24 icon button whose tooltip is translated through GetText.
        /// </summary>
        static _x_xx______x_x_xxx___x_x CreateIconButton(string text, string tooltip)
        {
            return new _x_xx______x_x_xxx___x_x(text, (string)null)
            {
                TooltipText = WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(tooltip, 0, false),
                WidthRequest = 24,
                HeightRequest = 24,
            };
        }

        /// <summary>
        /// The rectangle is inset by half a unit so a one-unit stroke sits inside the bounds.
        /// FillPreserve keeps the path, so Stroke outlines the same rectangle that was filled.
        /// </summary>
        void DrawColorSwatch(Xwt.Drawing.Context ctx, Rectangle dirtyRect, Rectangle bounds)
        {
            Rectangle rect = bounds.Inflate(-0.5, -0.5);
            ctx.Rectangle(rect);
            ctx.SetColor(SwatchColor);
            ctx.FillPreserve();
            ctx.SetColor(_xx_xxxx__x_____xx_x__x.__xx__x_x__xxx__________);
            ctx.Stroke();
        }

        protected override bool _xx__x__xxx_xxx_x_x___x => true;

        /// <summary>
        /// Builds three rows in one VBox: the name entry beside the colour swatch; thickness,
        /// direction button and checkbox; and add-link, command, type picker and type settings
        /// buttons.
        /// </summary>
        void BuildLayout()
        {
            // Generic section
            VBox vbox = new VBox();
            themedWidgets.Add(vbox);
            // h = 10 serves as the outer margin and as the spacing of the inner column.
            double h = 10;
            vbox.Spacing = 5;

            HBox hbox = new HBox() { MarginTop = h, MarginLeft = h, MarginBottom = 5, Spacing = rowSpacing };
            vbox.PackStart(hbox);
            themedWidgets.Add(hbox);
            
            VBox vbox2 = new VBox() { Spacing = h };
            hbox.PackStart(vbox2, true);
            themedWidgets.Add(vbox2);
            
            nameEntry = new _____xx_xxxx______xx_xx();
            // When the text contains the marker string, it is passed through a helper and written
            // back. The assignment fires Changed again, so this handler runs again on the new
            // text.
            nameEntry.Changed += (sender, e) =>
            {
                if (nameEntry.Text.Contains(Unscramble("!", "Dè\u008Dpö")))
                {
                    nameEntry.Text = _x__xxx_x_x__xxxx__xxx__._xx___x_x_x_x_x__xxxx__(nameEntry.Text);
                }
            };
            
            nameEntry.PlaceholderText = WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(Unscramble("ÖðÁËÁÒ\u0092\u0097¢¾\u00AD¸\u008E\u0099¤\u0089lztjkOHG\u0015\u000E(222", ""), 0, false);
                
            vbox2.PackStart(nameEntry);
            themedWidgets.Add(nameEntry);
            
            // The swatch is painted by DrawColorSwatch, and releasing a mouse button on it opens
            // the colour picker.
            colorSwatch = new _x_x_x_xxx___xx_____x___(DrawColorSwatch); 
            colorSwatch.WidthRequest = 20;
            colorSwatch.MarginRight = h;
            hbox.PackStart(colorSwatch);

            HBox hbox2 = new HBox() { MarginLeft = h, Spacing = rowSpacing };
            if (global::WelreLio.AppInfo.Features.AccessibilityEnabled)
                hbox2.MarginTop = 5;
            vbox.PackStart(hbox2);
            themedWidgets.Add(hbox2);

            // Starts with the default label. SetupThickness replaces it only when the link's
            // thickness matches a listed value.
            thicknessButton = new _x_x_xx__x_xxxx_x__xxxxx(defaultThicknessLabel);       
            thicknessButton.MarginLeft = PickerMarginLeft;
            thicknessButton.WidthRequest = PickerWidth;
            hbox2.PackStart(thicknessButton);
            directionButton.VerticalPlacement = WidgetPlacement.Center;
            hbox2.PackStart(directionButton);

            directionCheckBox = new ___x__x_xxxx_____x__() { Label = WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(Unscramble(",\u0006\u0017\u0011ëì¼ÕÉÉÅåÎ¬º´ª«\u008F\u0088\u0087ÕLdtO~_", "M(«Gù+ãElj\u0094"), 0, false) };
            directionCheckBox.VerticalPlacement = WidgetPlacement.Center;
            hbox2.PackStart(directionCheckBox);
            
            var hbox3 = new HBox() { MarginLeft = h, Spacing = 0 };
            if (global::WelreLio.AppInfo.Features.AccessibilityEnabled)
                hbox3.MarginTop = 10;
            vbox.PackStart(hbox3);
            themedWidgets.Add(hbox3);
            
            addLinkButton = CreateIconButton(
                Unscramble("\u0018;?#\u001A\u000E\u001F\u0013ªÏ÷êËÓÁÅ\u0092\u008A§°¿º\u0095Ã¶\u008Ew~~vl\u0008lWO+&>y.\u000B\u000B", "<2itV\rß,\u008F"), Unscramble("", "KpD2è½ºøQeº"));
            // Sets a flag on the add-link button; its clicks open the names menu wired in
            // HookEvents.
            addLinkButton._xxx_____xx_xxxxxx_xx___ = true;

            if (global::WelreLio.AppInfo.Features.UseSolidControlBackgrounds)
            {
                addLinkButton.MarginTop = 4; addLinkButton.MarginBottom = 7;
                commandButton.MarginTop = 4; commandButton.MarginBottom = 7;
            }
            hbox3.PackStart(addLinkButton);
            hbox3.PackStart(commandButton);
            
            // Shows noTypeLabel until UpdateTypeLabel resolves the link's type.
            typeButton = new _x_x_xx__x_xxxx_x__xxxxx(noTypeLabel);
            typeButton.MarginLeft = PickerMarginLeft;
            typeButton.WidthRequest = PickerWidth;
            hbox3.PackStart(typeButton);
            hbox3.PackStart(typeSettingsButton);
            // Stays disabled until a type is resolved, because the settings window edits linkType.
            typeSettingsButton.Sensitive = false;
            
            // When this static flag is false, the type controls are hidden. A label and a flat
            // icon take their place, and the icon's click calls a static helper with null and
            // false.
            if (!__x_x_xx____x____xx_x_x.__x___x__x_x____xx_xx)
            {
                typeButton.Visible = false;
                
                typeSettingsButton.Visible = false; 
                
                hbox3.PackStart(new ____x_x_xx_x_x_xxx__x__x(WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(Unscramble("^mCHq_+=980K \u001A\u0014êÜöæø×âÜé²¨", "ØnÞñËõñ5"), 0, false)) 
                    { MarginBottom = 6, MarginRight = 5 });
                    
                _xx_xxxx_xxxx_x_xxxx_ icon = new _xx_xxxx_xxxx_x_xxxx_(__x_x_xx____x____xx_x_x._x_x___x___xxxx_x__xx_x.____xxxx_xx_x____xx(Unscramble("*íéÑèÀÁÁ\u0098ù¡¸¹\u00AD\u008F\u0097À¼\u0091elwj\u000Ew\\Z\u00123$6", "$³u1Á\u001E²")), ButtonStyle.Flat) { MarginBottom = 4 }; 
                icon._x_x___xxxxxxx__________ += (sender, e) => { __x_x_xx____x____xx_x_x.________x_xx_xx___x_x_x_(null, false); };
                hbox3.PackStart(icon);
            }

            // In type mode the window edits a type mapping itself, so the type picker and type
            // settings button are hidden.
            if (isTypeMode)
            {
                typeButton.Visible = false;
                
                typeSettingsButton.Visible = false;
            }
            
            Content = vbox;
            Width = WindowWidth;
            Height = WindowHeight;
            // Runs last, because it reads link.Thickness and SwatchColor and wires
            // thicknessButton, which is created above.
            SetupThickness();
        }

        /// <summary>
        /// Reads the first four key characters and adds them into a char seed; a sum above 65535
        /// wraps when cast. Each character is XORed with (seed + i*7) % 255, because % binds
        /// tighter than ^. For a seed of 300 the masks are 45, 52, 59 for i = 0, 1, 2. Running it
        /// again with the same key restores the input.
        /// </summary>
        static string Unscramble(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }

        void HookEvents()
        {
            // Theming is applied in OnShown, once the window is shown.
            Shown += OnShown;
            
            colorSwatch.ButtonReleased += (sender, e) =>
            {                       
                ShowColorPicker();           
            };

            // Checking the box on a link with no direction first cycles to OneWay, which applies
            // the direction itself. ApplyDirection then runs again so the new checkbox state is
            // stored.
            directionCheckBox.Clicked += (sender, e) =>              
            {
                if (directionMode == DirectionMode.None)
                    CycleDirection();
                ApplyDirection();
            };

            directionButton._x_x___xxxxxxx__________ += (sender, e) =>
            {
                CycleDirection();
            };                                 
            
            // The menu variant depends on type mode. With accessibility enabled, the button is
            // held pressed and isMenuActive stays true until the menu's Closed event. The menu is
            // kept so OnDisposed can dispose it.
            addLinkButton._x_x___xxxxxxx__________ += (sender, e) =>
            {               
                var namesmenu = isTypeMode
                        ? _x_xxx_xx_xx_x_x___x__x_._xx___xxx_______x______(addLinkButton)
                        : _x_xxx_xx_xx_x_x___x__x_.__xx_x__xxxx____x__xx_x(addLinkButton);               
                                                
                if (global::WelreLio.AppInfo.Features.AccessibilityEnabled)
                {
                    addLinkButton._xxxx______xx_x_xxxxxxx = true;
                    isMenuActive = true;
                    namesmenu.Closed += (menuSender, menuArgs) => { addLinkButton._xxxx______xx_x_xxxxxxx = false; isMenuActive = false; };
                }
            
                addLinkMenu = namesmenu;
            };           
            
            commandButton._x_x___xxxxxxx__________ += (sender, e) =>
            {                
                _x_xxx_xx_xx_x_x___x__x_._xxx_xxxxx_xxx___xx____<WelreLio._xxxxxxxxxx____xx_xxxxxx.____x_x__x______________.__xx_xxxxx______xxx___x_>()._x____xx_xx__x__xxxxx(new ___xx__x__xxx_xx_xx___xx(_xxx_xx__xx_x__x_xx__x.___x___x_xxxx__x____xx));
            };
            
            // Ignores the click while the existing picker still reports its flag, so two pickers
            // do not open at once. The new picker gets the lookup, current type, swatch colour and
            // label, and routes its selection to OnTypePicked.
            typeButton.Clicked += (sender, e) =>
            {
                if (typePicker != null && typePicker._xxx___x___x__xxx__xx___)
                    return;
                typePicker = new __x_xxx___xxx__x__x_x_xx(Content, ___x___xxxx___xxxxx_x_xx.___x_x_x_x___xx_xx_x_(typeButton), 
                    typeButton.ParentWindow, model, typeLookup._____xxx_xxx_xx_xxxx__xx, linkType, SwatchColor, typeButton.Label, true);
                typePicker._xx__xxx_x_x_xx__xx_xxx += (object pickerSender, _x_x_____xx_____x_x___x_ args) =>
                    {
                            OnTypePicked(typePicker, args._x_x_x___xx_x_____x_xx_x);
                    };
            };
            
            // Opens another instance of this class in type mode for linkType and passes this as
            // owner. Closing that window disposes this one.
            typeSettingsButton._x_x___xxxxxxx__________ += (sender, e) =>
            {                
                typeWindow = new _x_xxxx_x____xxx_xxx_(Content, model, null, linkType, true, this);
                var location = __x_x_xx____x____xx_x_x.___xx_x__xxxx__x___x_xxx.__xxx___x_xxxx__xxx__x(typeSettingsButton);                  
                typeWindow.Location = location; 
                typeWindow._xx_xx_xx_xx_xx_x_xx_xx_(Screen); 
                typeWindow.Show();
            };


            // Return or keypad Enter runs the non-forced close, which saves the trimmed name.
            nameEntry.KeyPressed += (sender, e) =>
            {
                if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
                    _xx_x_x_______xxxxxx_(false);
            };
            
            _x__xxx_x_x__xxxx__xxx__.__xxx_x______x___xxx_x(nameEntry, 1024);

        }

        /// <summary>
        /// Copies the link's state into the controls: the name (only if unedited), the checkbox,
        /// the direction mode and its icon, the type label and the swatch. It then enables or
        /// disables the editing controls.
        /// </summary>
        public void _x_x_xxxx__xxxxx___xxxxx()
        {
            if (lastName == nameEntry.Text)
            {
                nameEntry.Text = link.Name;
                lastName = link.Name ?? "";
            }
            
            // Reset before re-reading, so a link whose direction fails the test at 311 ends as
            // None.
            directionMode = DirectionMode.None;
            // Only switches the checkbox on; this refresh never switches it off.
            if (WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._xx___xxxxxxxx_xx__x__xx._x__x_x_x_x_xx_x___x_x_(link.Direction))
            {
                directionCheckBox.State = CheckBoxState.On;
            }

            if (WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._xx___xxxxxxxx_xx__x__xx._____xxxxx_x__x____x(link.Direction))
            {
                if (WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._xx___xxxxxxxx_xx__x__xx._x__xx_____x__xxxxx_____(link.Direction))
                {
                    directionMode = DirectionMode.TwoWay;
                    directionButton.__x____xxx______x__xx = _x__xxx_x_x__xxxx__xxx__._x__xx__xx__xxx_x_xx_x__(Unscramble("\u00ADimMd|ME\u001C}%4%!3\u0013D8\u0015\u001EáèçµàÜÄÃÑ«¿ý¶\u0088\u0086\u0084º\u0098cx=jOO", ""), true);
                }
                else
                {
                    directionMode = DirectionMode.OneWay;
                    directionButton.__x____xxx______x__xx = _x__xxx_x_x__xxxx__xxx__._x__xx__xx__xxx_x_xx_x__(Unscramble("", "Ã± )Æy\u0015î\u0016í"), true);
                }
            }

            if (!isTypeMode)   
                UpdateTypeLabel();
            colorSwatch.BackgroundColor = SwatchColor;

            // Type mode is always editable. Otherwise the model's Edit permission for link.Id
            // decides. The add-link and command buttons are not included in this list.
            bool enable = isTypeMode || model._xxx_xx____xx_x__x_xx_x_(WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._x_xxxxxxxxx__x___x_x_x_.Edit, link.Id);
            nameEntry.Sensitive = enable;
            colorSwatch.Sensitive = enable;
            thicknessButton.Sensitive = enable;
            typeButton.Sensitive = enable;
            directionCheckBox.Sensitive = enable;
            directionButton.Sensitive = enable;
        }
        
        /// <summary>
        /// Closes this window's state first, then lets the base class close.
        /// </summary>
        public override void _xx_x_x_______xxxxxx_(bool forced)
        {
            CloseWindow(forced);
            base._xx_x_x_______xxxxxx_(forced);
        }
        
        /// <summary>
        /// Disposal does the same work as a non-forced close, then disposes the add-link menu if
        /// one was opened.
        /// </summary>
        void OnDisposed(object sender, EventArgs e)
        {
            CloseWindow(false);   
            addLinkMenu?.Dispose();
        }

        /// <summary>
        /// Runs once. A forced close skips SaveName. It unsubscribes from the static event,
        /// disposes the owner in type mode, clears a static selection with null and finally invokes
        /// onClosed.
        /// </summary>
        void CloseWindow(bool forced)
        {
            if (isClosed)
                return;
            
            isClosed = true;
            if (!forced)
                SaveName();
            WelreLio.____xx__x__x__x__x.___x___xx_xxxx___xx___x_._x_xx_x_xx__x__xx__xxxx_ -= OnLinksChanged;
            if (isTypeMode && ownerWindow != null)
                ownerWindow.Dispose();
                
            if (__x_xx____xxx_x__xx___x._xx__xxxxx__xx_x___xxxx_ != null)
                __x_xx____xxx_x__xx___x._xx__xxxxx__xx_x___xxxx_._x__xx__x_xx_____x_x__x_(null);
            
            if (onClosed != null)
                 onClosed();
        }

        /// <summary>
        /// Ignores changes that belong to other models, then looks for a change entry with this
        /// link's Id.
        /// </summary>
        void OnLinksChanged(object sender, WelreLio.____xx__x__x__x__x._xx_x__x____xx__x_x_x e)
        {
            if (e.___xx_x___valleren.__xxxx___xxx____x___xx__ != model._x___x_xx___x_x__xx___x_)
                    return;

            var change = e.___xx_x___valleren._xxxx_xx_xx_xxxx_x__xxx.FirstOrDefault(c => c._xxxx__x_____x__xxx_x_x
                                    == link.Id);
            // FirstOrDefault on a struct returns the default value when nothing matches, so an
            // equal-to-default result means this link was not touched.
            if (!change.Equals(default(WelreLio.____xx__x__x__x__x._xx_xx_xxx_xxx__x___xx_)))
            {
                if (change.__x_____xx_x_xxxx__xxxx_)
                {
                    Dispose();              // We have been deleted.
                    if (typeWindow != null) 
                        typeWindow.Dispose();
                }
                else        // This is an update ...
                {
                    // On an update, the link is reloaded from the model and the controls are
                    // refreshed. In type mode the owner is refreshed as well.
                    var updated = model.______x___xx______xx_xx(link.Id, true);
                    link = updated.Link;
                    _x_x_xxxx__xxxxx___xxxxx();
                }
                
                if (isTypeMode) 
                    ownerWindow._x_x_xxxx__xxxxx___xxxxx();
            }            
        }

        /// <summary>
        /// Compares the trimmed text with the link name, treating null as empty. For example, a
        /// null name and an entry of "  " compare equal, so nothing is written. Otherwise the name
        /// is logged, stored on the link and sent to the model.
        /// </summary>
        void SaveName()
        {
            var name = nameEntry.Text.Trim();
            if ((link.Name ?? "") != name)
            {
                Log._xx_xxx_xxx__x__xx____x(WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x._x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(Unscramble("", ""), new object[] { name }), 401);
                
                link.Name = name;
                model._xxx_x__x________x___x_x(name, link.Id);
            }
        }
 
        /// <summary>
        /// Themes every collected container, then passes the interactive widgets to a second helper
        /// in one call.
        /// </summary>
        void OnShown(object sender, EventArgs e)
        {   
            foreach (var widget in themedWidgets) 
                __x_x_xx____x____xx_x_x.___xx_x__xxxx__x___x_xxx._xx__x__xxx_x_xxxx___x_x(widget, true); 

            __x_x_xx____x____xx_x_x.___xx_x__xxxx__x___x_xxx._x_____xx_xx_x_x_____xx(new Widget[] { nameEntry, colorSwatch, thicknessButton, directionButton, directionCheckBox, addLinkButton, commandButton, typeButton, 
                typeSettingsButton });
        }

        /// <summary>
        /// Focuses the name entry only when it is editable. With solid backgrounds, a deferred
        /// callback clears the selection and puts the caret after the last character; the callback
        /// returns false.
        /// </summary>
        protected override void __x_x___x________xx___x_()
        {
            if (nameEntry.Sensitive) 
            {
                nameEntry.SetFocus();
                if (global::WelreLio.AppInfo.Features.UseSolidControlBackgrounds)
                {
                    _x__xxx_x_x__xxxx__xxx__._x_xxx_xx_xxxx___xxxx_x_(0, () =>
                    {
                        nameEntry.SelectionLength = 0;
                        nameEntry.SelectionStart = nameEntry.Text.Length;
            
                        return false;
                    });
                }
            }
        }

        /// <summary>
        /// Starts from the link's own colour. If the link has a type colour, that colour replaces
        /// defaultColor in the field, so later SwatchColor fallbacks use it too.
        /// </summary>
        void ShowColorPicker()
        {
            var before = link._xxx_x_x_xxxxxxx_x_x__x_;

            WelreLio.__xx_xxxxx__x_____x__x_x.__x__xxx_xx__________xx? typeColor = null;
            if (linkType != null)
                typeColor = linkType.____x_x___x______x_x__x_;
            defaultColor = typeColor ?? defaultColor;

            colorWindow = new __x_xx_x_xx_______xx__xx(colorSwatch, before, defaultColor, true, 0, 0);
            colorWindow._x_x__x_xxx_x___x_xx_xx_ += OnColorChosen;
            colorWindow.Show();
        }
        
        /// <summary>
        /// Stores the chosen colour on the link, repaints the swatch from it and sends it to the
        /// model under link.Id.
        /// </summary>
        void OnColorChosen()                // Icon colour chosen
        {
            Log._xx_xxx_xxx__x__xx____x(WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x._x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(Unscramble("þÑÏâ¥¹¹µÅ\u008F\u009C\u0096m{0cq\u0005W\u0003G", "àeå\u0081\tîME\""), new object[] { colorWindow.__xx_x____x__xx_xx_x_xxx }), 457); 
            link._xxx_x_x_xxxxxxx_x_x__x_ = colorWindow.__xx_x____x__xx_xx_x_xxx;
            colorSwatch.BackgroundColor = SwatchColor;
            model._xxxxx_x_____x_xxx___xxx(link.Id, link._xxx_x_x_xxxxxxx_x_x__x_);
        }
        
        /// <summary>
        /// True only when no colour picker exists or it reports true, no type window is visible,
        /// and the add-link menu is not active.
        /// </summary>
        public override bool __x_x____xxxx_x_xxxx_x_
        {
            get
            {
                return (colorWindow == null || colorWindow.__x_x____xxxx_x_xxxx_x_)
                    && (typeWindow == null || !typeWindow.Visible) && !isMenuActive;
            }
        }
        
        /// <summary>
        /// Colour precedence is the link's own colour, then its type's colour, then defaultColor.
        /// </summary>
        Xwt.Drawing.Color SwatchColor
        {
            get
            {
                var color = link._xxx_x_x_xxxxxxx_x_x__x_;
                if (color.HasValue)
                    return _x__xxx_x_x__xxxx__xxx__.__x__x_xx_x_xx__x_xxxx_(color.Value);
                WelreLio.__xx_xxxxx__x_____x__x_x.__x__xxx_xx__________xx? typeColor = null;
                if (linkType != null)
                    typeColor = linkType.____x_x___x______x_x__x_;
                if (typeColor.HasValue)
                    return _x__xxx_x_x__xxxx__xxx__.__x__x_xx_x_xx__x_xxxx_(typeColor.Value);
                else
                    return _x__xxx_x_x__xxxx__xxx__.__x__x_xx_x_xx__x_xxxx_(defaultColor);
            }
        }
        

        /// <summary>
        /// Each branch sets the mode and the matching icon, then stores the result through
        /// ApplyDirection. From TwoWay, a checked box goes back to OneWay, so a checked link cannot
        /// reach None by cycling.
        /// </summary>
        void CycleDirection()
        {
            if (directionMode == DirectionMode.None)
            {
                directionMode = DirectionMode.OneWay;
                directionButton.__x____xxx______x__xx = _x__xxx_x_x__xxxx__xxx__._x__xx__xx__xxx_x_xx_x__(Unscramble(" \u0013çËâö÷Ë\u0082÷ß²£»¹\u00ADÊ¢\u009F\u0098fm|8_Q_FV.4`95\r\u0001#\u0011\u0018îùºëÌÎ", "M\u0083ü¦ëb"), true);
            }
            else if (directionMode == DirectionMode.OneWay)
            {
                directionMode = DirectionMode.TwoWay;
                directionButton.__x____xxx______x__xx = _x__xxx_x_x__xxxx__xxx__._x__xx__xx__xxx_x_xx_x__(Unscramble("£\u0096cOfzKG\u001Es[6''5\u0011F&\u001B\u001Cãîá·âÒÚÁÓ\u00AD¹ÿ´¶\u0088\u0086¸\u009Ee~?hqA", "\u0003³\u0081¿¬Ü"), true);
            }
            else if (directionMode == DirectionMode.TwoWay)
            {
                if (directionCheckBox.State == CheckBoxState.On)
                {
                    directionMode = DirectionMode.OneWay;
                    directionButton.__x____xxx______x__xx = _x__xxx_x_x__xxxx__xxx__._x__xx__xx__xxx_x_xx_x__(Unscramble("", ""), true);
                }
                else
                {
                    directionMode = DirectionMode.None;
                    directionButton.__x____xxx______x__xx = _x__xxx_x_x__xxxx__xxx__._x__xx__xx__xxx_x_xx_x__(Unscramble("ýØÒü·\u00ADº´Ï¬\u008A\u0085\u0096qcc4hENQX7e\u0010,\u0014\u0013\u0001\u001B\u000F\u00ADæøöôãÜÁÚ®ç\u00A0¹¹", "Ç?¿â_\u0098`sÊ%`[\u001A\u0011"), true);
                }
            }

            ApplyDirection();
        }

        void ApplyDirection()
        {
           SetDirection(directionMode != DirectionMode.None, directionCheckBox.State == CheckBoxState.On, directionMode == DirectionMode.TwoWay);
        }

        /// <summary>
        /// Returns -1 when undirected. Otherwise bit 1 is always set, 4 is added when checked and 2
        /// when two-way. For example, a checked two-way link stores 1|4|2 = 7, and an unchecked
        /// one-way link stores 1. The value goes to the link and to the model.
        /// </summary>
        void SetDirection(bool directed, bool isChecked, bool twoWay)
        {        
                int iDirection = -1;
                if (directed) 
                {
                    iDirection = 0;
                    iDirection |= 1;
                    
                    if (isChecked)
                    {
                        iDirection |= 4;
                    }

                    if (twoWay) 
                    {
                        iDirection |= 2; 
                    }
                }
                
                link.Direction = iDirection;
                model.____xx____x_x_x_xxx(iDirection, link.Id);
        }

        /// <summary>
        /// Reloads the lookup from the model. A null TypeId counts as Guid.Empty and shows
        /// noTypeLabel. A found entry sets linkType, the label and enables the settings button. A
        /// missing entry is logged as a warning and the label is left as it was.
        /// </summary>
        void UpdateTypeLabel()
        {
            typeLookup = ((WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._x__x_xx___x_xx_____x._x__xx_____x__x__xx_xxx_<WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._xx___xxxxxxxx_xx__x__xx>)model._xx__xxxx_xx_x_____xxxxx())._xx_xxx__x___xxx__x__xx;
            var typeId = link.TypeId ?? Guid.Empty;
            if (Guid.Empty.Equals(typeId))
            {
                typeButton.Label = noTypeLabel;
            }
            else
            {
                var entry = typeLookup.__xx_____x_____x_x_xxx(typeId);
                if (entry != null)
                {
                    linkType = entry._x_xxxxxxx_xxx_x___xx__;
                    typeButton.Label = linkType.Name;
                    typeSettingsButton.Sensitive = true;
                }
                else
                {
                    Log._xxxx________x_x_xxxxxx_(WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x._x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(
                        Unscramble("", "*\u0089ê=¡_¼") + link.Id + Unscramble("ã£¢ø¬\u0083\u0099Ô\u008Fl*eaoC\r", "") + typeId + Unscramble("n\"4\n\t\u0019X\u001CçãúôÖ\u0089ÒÒ\u009E££¦´\u0085Æ", "s£\u0011&ËfÐá\u0002à¸³ù¤"), Array.Empty<object>()), 545);
                }       
            }

        }
        
        /// <summary>
        /// The picked item's kind chooses the branch. The picker is disposed after every branch.
        /// </summary>
        void OnTypePicked(__xxx_xxxx_xxx__xxx__x__ picker, _xxxx_x_xxx_x_xx___xxx item)
        {
            switch (item._xx_x_xx_x__xxxx_xxxx_x_)
            {
                case ___x__x_____x_x_x_x_x_xx.____x_x____x_xxxxxx_:
                    // Choosing a type different from the current one assigns it. Choosing the
                    // current type again clears it instead, like the clear branch at 603.
                    if (link.TypeId != item.__x_xxx_xx__xx____xxxxxx.Id)
                    {
                        typeButton.Label = item.__x_xxx_xx__xx____xxxxxx.NameForSearch;
                        link.TypeId = item.__x_xxx_xx__xx____xxxxxx.Id;
                        model.__xx_xx_xx_____xx_____x_(link.Id, item.__x_xxx_xx__xx____xxxxxx.Id);
                        var lookup = ((WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._x__x_xx___x_xx_____x._x__xx_____x__x__xx_xxx_<WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._xx___xxxxxxxx_xx__x__xx>)model._xx__xxxx_xx_x_____xxxxx())._xx_xxx__x___xxx__x__xx;
                        // The lookup is fetched again from the model and the new Id is resolved
                        // through it to set linkType.
                        linkType = lookup.__xx_____x_____x_x_xxx(item.__x_xxx_xx__xx____xxxxxx.Id)._x_xxxxxxx_xxx_x___xx__;
                        typeSettingsButton.Sensitive = true;
                    }
                    else
                    {
                        typeButton.Label = noTypeLabel;
                        link.TypeId = null;
                        model.__xx_xx_xx_____xx_____x_(link.Id, Guid.Empty);
                        linkType = null;
                        typeSettingsButton.Sensitive = false;
                    }
                    break;
                   
                case ___x__x_____x_x_x_x_x_xx._xx_xxx_xx_x___________:
                    // Opens a dialog for this link, centred on the mouse position. When the dialog
                    // raises its event, this window is disposed.
                    var dialog = new _xxxx_xx_xx___x___x_x_x_(Content, model, link);
                    dialog.Location = Xwt.Desktop.MouseLocation;
                    dialog.X -= dialog.Width / 2.0;
                    dialog.Y -= dialog.Height / 2.0;
                    dialog.Show();
                    dialog._xx__xxx____xxxxxx_xx__ += (sender, e) => 
                    {
                        if (this != null) Dispose();
                    };
                    break;
                    
                case ___x__x_____x_x_x_x_x_xx._____x_____xxx_x_x__xx__:
                    typeButton.Label = noTypeLabel;
                    link.TypeId = null;
                    model.__xx_xx_xx_____xx_____x_(link.Id, Guid.Empty);
                    linkType = null;
                    typeSettingsButton.Sensitive = false;
                    break;
            }          

            if (picker != null) picker.Dispose();
        }        
        
        /// <summary>
        /// Builds the list once. The first entry has value -1 and a translated label, and the rest
        /// are fixed values from 50 to 1500. Each entry takes the swatch colour current at build
        /// time. Clicks open a popup filled with this list, and the popup's selection goes to
        /// OnThicknessPicked.
        /// </summary>
        void SetupThickness()
        {
            if (thicknessItems == null)
            {
                thicknessItems = new List<_xxxx_x_xxxxx____xx____>();
                
                thicknessItems.Add(new _xxxx_x_xxxxx____xx____(_xx_x__xxxxx_x_x_x_.__x__x_x_x____x_x__x_x_x, 
                    _x_x_x___x__x_____xx_xxx.__xxxx__xxxxxxxx__x___x_, ___x__x_____x_x_x_x_x_xx.____x_x____x_xxxxxx_, 
                    WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._xx__x___xxx__x__xxx_xx_.None) { ____x_xx_xx_x_x_xx_xx_xx = WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(Unscramble("", ""), 1, false),
                       __xxxxx_xxx_xx_x_xxx__ = -1, _x__x__x____x_____x_x_x = SwatchColor});
                thicknessItems.Add(new _xxxx_x_xxxxx____xx____(_xx_x__xxxxx_x_x_x_.__x__x_x_x____x_x__x_x_x,
                   _x_x_x___x__x_____xx_xxx.__xxxx__xxxxxxxx__x___x_, ___x__x_____x_x_x_x_x_xx.____x_x____x_xxxxxx_,
                   WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._xx__x___xxx__x__xxx_xx_.None)
                {
                    ____x_xx_xx_x_x_xx_xx_xx = Unscramble("¡¶ª", ""),
                    __xxxxx_xxx_xx_x_xxx__ = 50,
                    _x__x__x____x_____x_x_x = SwatchColor
                });
                thicknessItems.Add(new _xxxx_x_xxxxx____xx____(_xx_x__xxxxx_x_x_x_.__x__x_x_x____x_x__x_x_x,
                   _x_x_x___x__x_____xx_xxx.__xxxx__xxxxxxxx__x___x_, ___x__x_____x_x_x_x_x_xx.____x_x____x_xxxxxx_,
                   WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._xx__x___xxx__x__xxx_xx_.None)
                {
                    ____x_xx_xx_x_x_xx_xx_xx = Unscramble("J¬¹", "Á@§ÑFµ£\u0014"),
                    __xxxxx_xxx_xx_x_xxx__ = 100,
                    _x__x__x____x_____x_x_x = SwatchColor
                });
                thicknessItems.Add(new _xxxx_x_xxxxx____xx____(_xx_x__xxxxx_x_x_x_.__x__x_x_x____x_x__x_x_x,
                   _x_x_x___x__x_____xx_xxx.__xxxx__xxxxxxxx__x___x_, ___x__x_____x_x_x_x_x_xx.____x_x____x_xxxxxx_,
                   WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._xx__x___xxx__x__xxx_xx_.None)
                {
                    ____x_xx_xx_x_x_xx_xx_xx = Unscramble("", "Û¾gªh²\u008CâL\u0019\u0094(NxO¿\u0096F"),
                    __xxxxx_xxx_xx_x_xxx__ = 150,
                    _x__x__x____x_____x_x_x = SwatchColor
                });
                thicknessItems.Add(new _xxxx_x_xxxxx____xx____(_xx_x__xxxxx_x_x_x_.__x__x_x_x____x_x__x_x_x,
                   _x_x_x___x__x_____xx_xxx.__xxxx__xxxxxxxx__x___x_, ___x__x_____x_x_x_x_x_xx.____x_x____x_xxxxxx_,
                   WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._xx__x___xxx__x__xxx_xx_.None)
                {
                    ____x_xx_xx_x_x_xx_xx_xx = Unscramble("\u000Fj{", ""),
                    __xxxxx_xxx_xx_x_xxx__ = 200,
                    _x__x__x____x_____x_x_x = SwatchColor
                });
                thicknessItems.Add(new _xxxx_x_xxxxx____xx____(_xx_x__xxxxx_x_x_x_.__x__x_x_x____x_x__x_x_x,
                   _x_x_x___x__x_____xx_xxx.__xxxx__xxxxxxxx__x___x_, ___x__x_____x_x_x_x_x_xx.____x_x____x_xxxxxx_,
                   WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._xx__x___xxx__x__xxx_xx_.None)
                {
                    ____x_xx_xx_x_x_xx_xx_xx = Unscramble("oMZ", "ÞE0\u0008\u008F¸P"),
                    __xxxxx_xxx_xx_x_xxx__ = 300,
                    _x__x__x____x_____x_x_x = SwatchColor
                });
                thicknessItems.Add(new _xxxx_x_xxxxx____xx____(_xx_x__xxxxx_x_x_x_.__x__x_x_x____x_x__x_x_x,
                   _x_x_x___x__x_____xx_xxx.__xxxx__xxxxxxxx__x___x_, ___x__x_____x_x_x_x_x_xx.____x_x____x_xxxxxx_,
                   WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._xx__x___xxx__x__xxx_xx_.None)
                {
                    ____x_xx_xx_x_x_xx_xx_xx = Unscramble("BPµ", "JhÇü&îiyZ±p\u0086ëáy7"),
                    __xxxxx_xxx_xx_x_xxx__ = 500,
                    _x__x__x____x_____x_x_x = SwatchColor
                });
                thicknessItems.Add(new _xxxx_x_xxxxx____xx____(_xx_x__xxxxx_x_x_x_.__x__x_x_x____x_x__x_x_x,
                   _x_x_x___x__x_____xx_xxx.__xxxx__xxxxxxxx__x___x_, ___x__x_____x_x_x_x_x_xx.____x_x____x_xxxxxx_,
                   WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._xx__x___xxx__x__xxx_xx_.None)
                {
                    ____x_xx_xx_x_x_xx_xx_xx = Unscramble("CU²", ""),
                    __xxxxx_xxx_xx_x_xxx__ = 700,
                    _x__x__x____x_____x_x_x = SwatchColor
                });
                thicknessItems.Add(new _xxxx_x_xxxxx____xx____(_xx_x__xxxxx_x_x_x_.__x__x_x_x____x_x__x_x_x,
                   _x_x_x___x__x_____xx_xxx.__xxxx__xxxxxxxx__x___x_, ___x__x_____x_x_x_x_x_xx.____x_x____x_xxxxxx_,
                   WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._xx__x___xxx__x__xxx_xx_.None)
                {
                    ____x_xx_xx_x_x_xx_xx_xx = Unscramble("t}}j", ""),
                    __xxxxx_xxx_xx_x_xxx__ = 1100,
                    _x__x__x____x_____x_x_x = SwatchColor
                });
                thicknessItems.Add(new _xxxx_x_xxxxx____xx____(_xx_x__xxxxx_x_x_x_.__x__x_x_x____x_x__x_x_x,
                   _x_x_x___x__x_____xx_xxx.__xxxx__xxxxxxxx__x___x_, ___x__x_____x_x_x_x_x_xx.____x_x____x_xxxxxx_,
                   WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._xx__x___xxx__x__xxx_xx_.None)
                {
                    ____x_xx_xx_x_x_xx_xx_xx = Unscramble("ôùýê", ""),
                    __xxxxx_xxx_xx_x_xxx__ = 1500,
                    _x__x__x____x_____x_x_x = SwatchColor
                });
            }

            thicknessButton.Clicked += (sender, e) =>
            {
                // Same reuse guard as the type picker: no second popup while the current one still
                // reports its flag.
                if (thicknessPopup != null && thicknessPopup._xxx___x___x__xxx__xx___)
                    return;
                thicknessPopup = new __xxx_xxxx_xxx__xxx__x__(Content, ___x___xxxx___xxxxx_x_xx.___x_x_x_x___xx_xx_x_(thicknessButton), thicknessButton.ParentWindow, 
                    model, null, false, null, true, false, false);
                thicknessPopup.__x____xx__x______x_x_x(thicknessItems);
                thicknessPopup._xx__xxx_x_x_xx__xx_xxx += (object popupSender, _x_x_____xx_____x_x___x_ args) =>
                {
                        OnThicknessPicked(thicknessPopup, args._x_x_x___xx_x_____x_xx_x);
                    };
            };            

            // A thickness of 0 or less, or one that matches no entry exactly, keeps the default
            // label. For example, 150 shows the label of the 150 entry.
            if (link.Thickness > 0)
            {	// find it in the list and display it, we don't want just any random thickness displaying here...
                foreach (var item in thicknessItems)
                {
                    if (link.Thickness == item.__xxxxx_xxx_xx_x_xxx__)
                    {
                        thicknessButton.Label = item.____x_xx_xx_x_x_xx_xx_xx;
                        break;
                    }
                }
            }

        }

        /// <summary>
        /// A positive value on the picked item is used as an index into thicknessItems, and that
        /// entry's value and label are applied. For example, 3 selects the entry with value 150.
        /// Zero or less is treated as the default entry and stores -1. The result is logged, sent
        /// to the model and the popup is disposed.
        /// </summary>
        void OnThicknessPicked(__xxx_xxxx_xxx__xxx__x__ popup, _xxxx_x_xxx_x_xx___xxx item)
        {
            if (item.__xxxxxx__x_xxx_x__xx_ > 0)
            {
                link.Thickness = thicknessItems[item.__xxxxxx__x_xxx_x__xx_].__xxxxx_xxx_xx_x_xxx__;
                thicknessButton.Label = thicknessItems[item.__xxxxxx__x_xxx_x__xx_].____x_xx_xx_x_x_xx_xx_xx;
            }
            else
            {
                thicknessButton.Label = defaultThicknessLabel;
                link.Thickness = -1;
            }
            Log._xx_xxx_xxx__x__xx____x(WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x._x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(Unscramble("", "\rÎdÛ/\u000E"), new object[] { link.Thickness }), 646); 
            model._____xxxxxxxx_x___xxxxx(link.Thickness, link.Id);

            if (popup != null) 
                popup.Dispose();
        }

        /// <summary>
        /// Positions the window from a static content widget's screen point, offset by values from
        /// parameters read with out for a static object's Id. X is shifted left by half the width
        /// (186.5 for 373), and Y is shifted down by half the height (57.5 for 115). The window is
        /// then placed on that widget's screen.
        /// </summary>
        public void _xx__x__x__x__x_xx___xxx()
        {
            var pntContentTopLeft = __x_x_xx____x____xx_x_x.___xx_x__xxxx__x___x_xxx.__xxx___x_xxxx__xxx__x(__x_xx____xxx_x__xx___x._xxxxxx_xx_xxx__x_______.____x_xxx___xx___xx__x);
            WelreLio._x_x___x_xx_xx_xx______x.__xx__x___xxxx__xx__x_.__x___x___x_x_x_____xxxx sparams;
            __x_xx____xxx_x__xx___x._xx__xxxxx__xx_x___xxxx_.__xxx___x_x______xx_xx_(__x_xx____xxx_x__xx___x._xx__xxxxx__xx_x___xxxx_._x_x_xx_xx____xx__x__xxx.Id, out sparams);
            pntContentTopLeft.X += sparams.___xxx_x_x_x___xxx___xx_._xxx__x_x_xxxx__xx__xxx - Width / 2;
            pntContentTopLeft.Y += sparams.___xxx_x_x_x___xxx___xx_.__xxxxx_x___xx_x_x___x_x + Height / 2;

            Location = pntContentTopLeft;
            _xx_xx_xx_xx_xx_x_xx_xx_(__x_xx____xxx_x__xx___x.__x__x_xx_xx______xx___x.Screen);

        }
    }
        
}
