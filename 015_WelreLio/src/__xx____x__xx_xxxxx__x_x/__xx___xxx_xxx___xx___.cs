/*
 * Builds a fixed-layout dialog that gathers a search text, an optional target thought, a flag,
 * width and height values and a language, then hands them to listeners as one data object. The
 * constructor copies the incoming data into fields, builds the widgets, wires events, loads the
 * values into the controls and sets their sensitivity, in that order, because each step uses
 * widgets that the step before created. Pressing Enter in the search box or clicking the delete
 * button raises the first event and disposes without raising the second; any other disposal raises
 * the second event with the current values. A brain change handler reloads the values or disposes
 * the dialog when the favorite thought changes, and search results grow the dialog above a base
 * height of 360.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Ixlerio;
using WelreLio._xx___x___xxxxxx_xxxxxx;
using WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x;
using WelreLio._xx__x_x_x_x__x___x__xxx;
using WelreLio._xx__x_x_x_x__x___x__xxx.____xx__xxxxx_xx__xx_xx;
using WelreLio._xxxxx_xx____x__xx_x_x_;
using WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___;
using Xwt;
using Xwt.Drawing;
using WelreLio.Design;

namespace WelreLio.__xx____x__xx_xxxxx__x_x
{
    public class __xx___xxx_xxx___xx___ : __xx_xx_xxxxxxx_____xx_x, CancellableDialog
    {
        private Screen _screen;
        private __x_x_xxxxxxxx_xxx_____x _ownerView;
        private _xx_xxxxx_x_xxxx__x__xx _parentWindow;
        private _xx_xxxx_x_x___x___x__xx _selectionPopup;
        private string _searchText;
        private _xxxx__xx_xx___x__x_xxx _brain;
        private string _fontName;
        private float _fontSize;
        /// <summary>
        /// Height the dialog, canvas and content box return to when search results add no extra
        /// height; the result handler adds the reported amount on top of it.
        /// </summary>
        private const int BaseHeight = 360;
        /// <summary>
        /// Null means no target is chosen; while it is non-null the flag check box is kept
        /// insensitive.
        /// </summary>
        private _x_xx__x__x____x_x_x_x _targetThought;
        /// <summary>
        /// Mirrors the flag check box; while it is on, the target button is kept insensitive, so a
        /// target and the flag are never both editable at once.
        /// </summary>
        private bool _flagChecked;
        private float _widthPercent;
        private float _height;
        /// <summary>
        /// Filled from the favorite thought's children each time the flag is switched on.
        /// </summary>
        private string _childNames;
        private _x_xx__x__x____x_x_x_x _favoriteThought;
        private string _languageName;
        private VBox _contentBox;
        private Canvas _canvas;
        private HBox _targetButtonBox;
        private ____x__xxx__x__x__x_x__._x__x_xxx_x_x_x_x__x_x_ _searchBox;
        private ___xx__x_xxx_xx_x_x_xx_x _targetButton;
        private __xx_x_x__x__x_x___xxx_ _flagCheckBox;
        private __xx____x__x_x_xx___x_ _widthLabel;
        private _xxx__xx___xxx_xx_x___ _widthSlider;
        private __xx____x__x_x_xx___x_ _heightLabel;
        private _xxx__xx___xxx_xx_x___ _heightSlider;
        private ______xx_xx_x____x_x_xxx _languageComboBox;
        private ___xx__x_xxx_xx_x_x_xx_x _deleteButton;

        /// <summary>
        /// Asks the brain about the favorite thought's id, so _brain and _favoriteThought must be
        /// assigned before BuildLayout reads this to configure the search box.
        /// </summary>
        private bool IsFavoriteStored => _brain.__xxxxx___xxx_x__x_x_xx(_xx_x____xxxx__x__x_x.Favorite, _favoriteThought.Id);

        /// <summary>
        /// Raised with the current values when Enter is pressed in the search box or the delete
        /// button is clicked.
        /// </summary>
        public event EventHandler<_x_xx_______xx__x__x_xx> _xx_______xxxxxx_xxxxx;

        /// <summary>
        /// Raised from Dispose with the current values unless Enter or the delete button already
        /// raised the other event.
        /// </summary>
        public event EventHandler<_x_xx_______xx__x__x_xx> _x__xx_xxx__x__x__xx__x_;

        /// <summary>
        /// Set to false just before the dialog disposes itself after raising the first event, so
        /// the two events never both fire for one close; Cancel sets it back to true.
        /// </summary>
        private bool _raiseClosedOnDispose = true;

        /// <summary>
        /// Copies every value out of the data object into fields before building anything, because
        /// BuildLayout and LoadValues read those fields rather than the data object.
        /// </summary>
        public __xx___xxx_xxx___xx___(Screen screen, __x_x_xxxxxxxx_xxx_____x ownerView, _xx_xxxxx_x_xxxx__x__xx parentWindow, _xxxx__xx_xx___x__x_xxx brain, _x_xx_______xx__x__x_xx data) : base(parentWindow)
        {
            _screen = screen;
            _ownerView = ownerView;
            _parentWindow = parentWindow;
            _brain = brain;
            _searchText = data.___xxxxxx____xxxxx_x____;
            _targetThought = data.____xx_x____xxxxxxx_x__;
            _flagChecked = data._x___xx_____xxxxx_xxxx_;
            _widthPercent = data.____xx_xxxx___xxx__x_x_;
            _height = data._x__xxxxx_xxxxxxxx__x_x_;
            _favoriteThought = data._xxx_xx_x__xx_x__;
            _languageName = data.__xx_x_xx__xx_____x_xx_;
            var settings = brain._______xx__x__xx_x_x_x_x._xx_xx__xxx__x____x____;
            _fontName = settings.____xxxx_x___x_xx__x__xx;
            // The base size is scaled by 1.2 only when the favorite thought's id equals the static
            // id it is compared with; a base of 10 would give 12. BuildLayout later raises any
            // result below 14 up to 14.
            _fontSize = _x_x_xxxx__xx_______xx._xx_x_x_xx__x___xxx__xx_._xx___xx_xxxxx_x_xx___xx * (_favoriteThought.Id == _x_x_xxxx__xx_______xx._xx_x_x_xx__x___xxx__xx_.____xx_x__x__xx___x__x ? 1.2f : 1f);
            // Widgets must exist before HookEvents attaches handlers and before LoadValues writes
            // into them; EnableControls runs last so sensitivity reflects the loaded flag and
            // target.
            BuildLayout();
            HookEvents();
            LoadValues();
            EnableControls();
        }

        private void OnCloseButtonClicked(object sender, EventArgs e)
        {
            _xxx__xxxxxxx_x_______x_.___x___xxxxx__x_xxxx___x(Unscramble("", "I\u0007¾I"), true);
        }

        // Opens the popup for choosing the target thought
        private void OnTargetButtonClicked(object sender, EventArgs e)
        {
            // The popup starts from bounds computed for the target button and gets a fixed width
            // of 300.
            Rectangle popupBounds = __x__x____xx__x___x___xx.__xxx__x_xx____x__x_x__x._xxx_xxx__x__x_xx_x_(_targetButton);
            popupBounds.Width = 300;
            var popup = new _xxxxx_______x_xxx_xx__(_targetButton, popupBounds, this, _brain, CreateSelectionHeader());
            _selectionPopup = popup;
            // Focus returns to the search box whenever the popup is disposed, whether by a
            // selection, by the clear menu item or otherwise.
            _selectionPopup.Disposed += (popupSender, popupArgs) =>
            {
                _searchBox.SetFocus();
            };
            popup._xx_x__x_xx__xx_x_xx_xxx += OnThoughtSelected;
            // Reapplies the rule kept after every change: the target button is usable only while
            // the flag is off, and the flag only while no target is set.
            _targetButton.Sensitive = _flagCheckBox.State == CheckBoxState.Off;
            _flagCheckBox.Sensitive = _targetThought == null;
        }

        private void OnThoughtSelected(object sender, _xx___x__x__x_xx_x_xxxx_ e)
        {
            // Items of this type are ignored outright; the popup stays open and sensitivity is
            // left untouched.
            if (e._x__x__xxxxxxxxx____xx_x is __x_xxxxx___x____x_)
            {
                return;
            }
            // A zero count leaves the popup open and only refreshes sensitivity.
            if (e.___xxx_xxx_xxx____x > 0)
            {
                // Only an item whose property is zero changes the target; for any other value the
                // popup closes and the previous target is kept.
                if (e._x__x__xxxxxxxxx____xx_x.___xxxx_xxx_____x_xxxxxx == 0)
                {
                    // With this flag set, the item's thought id goes to a static call and the
                    // method returns early, so the popup stays open and neither the target nor
                    // sensitivity changes.
                    if (e._xxx_x_xx__xxx_xxx____xx)
                    {
                        _x__xx_x____x_xx_xx_xx_._xx_____xxx_x_xxx____xxx(e._x__x__xxxxxxxxx____xx_x.___xx_xxx_x_xx_xx_x__x_.Id);
                        return;
                    }
                    // The target is looked up in the brain by id rather than taken from the item,
                    // and its name becomes the button label.
                    _targetThought = _brain._xxx__xxxx_xxxx_x_x_x__(e._x__x__xxxxxxxxx____xx_x.___xx_xxx_x_xx_xx_x__x_.Id).Thought;
                    _targetButton.Label = _targetThought._x__x________x___x__x___;
                }
                ClosePopup();
            }
            _targetButton.Sensitive = _flagCheckBox.State == CheckBoxState.Off;
            _flagCheckBox.Sensitive = _targetThought == null;
        }

        /// <summary>
        /// Disposing the popup also fires its Disposed handler, which moves focus back to the
        /// search box.
        /// </summary>
        private void ClosePopup()
        {
            _selectionPopup.Dispose();
        }

        /// <summary>
        /// Builds the strip shown at the top of the selection popup; its background depends on a
        /// static flag and its only child is a menu button packed at the end.
        /// </summary>
        private Widget CreateSelectionHeader()
        {
            var header = new HBox()
            {
                Spacing = 5,
                MinHeight = 24,
                BackgroundColor = ______x_xx___x__xxxxx_xx.________x_xx_x_xxxxxxxx ? __xx___x____x_x__xx_x_._____x_xxx__x_xxxx__xx_ : __xx___x____x_x__xx_x_.__x__xxxx_x___xxx___x
            };
            var menuButton = new _xxx_xxx_xx__xx__xxxx_xx(Unscramble("\u0099¼¾\u00A0\u009B\u0091\u009E\u0090(IqhI]_G\u0010\u000C!2=\u0004\u001BA5\u0012éæó÷ÄåÛÁÈ¬¤ÿ¹¼\u0092\u0084\u009B\u0095p$avx", "^XDÒ\u000F;\u0017"), (string)null)
            {
                MinWidth = 24,
                MinHeight = 24,
                _xx__x___xx____x_xx__x__ = true,
                TooltipText = ___xxx_x_xxxx_x____x___x.GetText(Unscramble("z,-?5\u0006F.\u001F)ìäçþÈÓéÐÒ¦¸°¬¶\u0089\u0083°\u0092bf~\u007F1kBF^\u0003*$>1\u000B\u001F'\u0015îäûÿí", ""), 0, false)
            };
            // A fresh menu is built on each click, so the clear item's sensitivity always matches
            // the target at that moment.
            menuButton._xxx_x_xxxxxxx__xxx_ += (buttonSender, buttonArgs) =>
            {
                Menu menu = CreateTargetMenu(menuButton);
                // Under this static flag the button's state property is set to true while the menu
                // is open and back to false when the menu's Closed event fires.
                if (______x_xx___x__xxxxx_xx._____xx_xx___x_xx__x_x_x)
                {
                    menuButton._xx______xx_xxx__x__x___ = true;
                    menu.Closed += (menuSender, menuArgs) =>
                    {
                        menuButton._xx______xx_xxx__x__x___ = false;
                    };
                }
            };
            header.PackEnd(menuButton);
            return header;
        }

        /// <summary>
        /// Returns a menu with one item that clears the target; the menu is tied to the button
        /// through a static call before being returned.
        /// </summary>
        private Menu CreateTargetMenu(_xxx_xxx_xx__xx__xxxx_xx menuButton)
        {
            Menu menu = _x__xx_x____x_xx_xx_xx_.__x_xx_xxx_xxxx_xxxxxx_();
            var clearItem = new MenuItem();
            clearItem.Label = ___xxx_x_xxxx_x____x___x.GetText(Unscramble("", ""), 0, false);
            // Clearing is offered only when a target exists.
            clearItem.Sensitive = _targetThought != null;
            // Clearing resets the label to its localized default, closes the popup and reapplies
            // sensitivity, which makes the flag check box usable again.
            clearItem.Clicked += (itemSender, itemArgs) =>
            {
                _targetThought = null;
                _targetButton.Label = ___xxx_x_xxxx_x____x___x.GetText(Unscramble("pR#%?0p$\u0005'\u0012îýèþéãÎÜÜ²¦º¼³\u008D®\u0098\u0099lhi;OF^rWQ2(,/6\u0001\u001F\u0002\u0019íø", "\u0010J®+\u0080"), 0, false);
                ClosePopup();
                _targetButton.Sensitive = _flagCheckBox.State == CheckBoxState.Off;
                _flagCheckBox.Sensitive = _targetThought == null;
            };
            menu.Items.Add(clearItem);
            _x__xxx_xx____xx__x__x.___xxx_xx_x_xx_x___x(menu, menuButton);
            return menu;
        }

        private void OnSearchTextChanged(object sender, Ixlerio._x_xx_xx__x_x_xxxxx_xx_x.__xxxx__x_xxx____x e)
        {
            _searchText = _searchBox.___xx__x___x___x_xxx__xx;
        }

        private void OnFlagClicked(object sender, EventArgs e)
        {
            // The child names are gathered only on switching the flag on; switching it off leaves
            // the last gathered names in place.
            _flagChecked = _flagCheckBox.Active;
            if (_flagChecked)
            {
                _childNames = GetChildNames();
            }
            _targetButton.Sensitive = _flagCheckBox.State == CheckBoxState.Off;
            _flagCheckBox.Sensitive = _targetThought == null;
        }

        // Width Controls
        private void OnWidthChanged(object sender, EventArgs e)
        {
            // Snaps the slider to multiples of 5 with Math.Round, which rounds halves to even: 37
            // gives 7.4 and so 35, 37.5 gives 7.5 and so 40, 12.5 gives 2.5 and so 10.
            var iStep = 5;
            var dRounded = (Math.Round((_widthSlider.Value / iStep)) * iStep);
            // The slider is written back only when it is off a step; if that write raises
            // ValueChanged again, the second pass finds the value already on a step and does not
            // write.
            if (_widthSlider.Value != dRounded)
            {
                _widthSlider.Value = dRounded;
            }
            // The stored width comes from the slider after snapping, so it is always a multiple of
            // 5 between 0 and 100.
            _widthPercent = (float)_widthSlider.Value;
            _widthLabel.Text = ___xxx_x_xxxx_x____x___x.GetText(Unscramble("", "ú\u0082\u008Aë#su"), 0, false) + Unscramble("ê÷", "") + $"{_widthPercent}" + Unscramble("©", "«XS5y±\u0005¯");
        }

        private void OnHeightChanged(object sender, EventArgs e)
        {
            // Same snapping with a step of 50 over the 50 to 1000 range: 320 gives 6.4, so 300;
            // 375 gives 7.5, so 400.
            var iStep = 50;
            var dRounded = (Math.Round((_heightSlider.Value / iStep)) * iStep);
            if (_heightSlider.Value != dRounded)
            {
                _heightSlider.Value = dRounded;
            }
            _height = (float)_heightSlider.Value;
            _heightLabel.Text = ___xxx_x_xxxx_x____x___x.GetText(Unscramble("eANZR#e\u00130.\u0008\u001A\u0010;æäôêþÒÄÛÕ\u0086\u00A0±»±\u0082Â¤\u0095pmSxkKX", "¤\u0089\u0083oj"), 0, false) + Unscramble("Ê×", "bÎÅù\u0018ÎPúp") + $"{_height}";
        }

        private void OnLanguageChanged(object sender, EventArgs e)
        {
            // Keeps the display name for the outgoing data object and writes the matching language
            // code to a static setting.
            _languageName = _languageComboBox.SelectedText;
            // The combo omits one code from the language list, so combo index i maps to list index
            // i + 1; this holds only while the omitted code is the first entry in the list.
            __x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x._xxx_x_xx_x___xx_ = ___xxx_x_xxxx_x____x___x.______xxxx_xxxx____xx___[_languageComboBox.SelectedIndex + 1];
        }

        private void OnDeleteClicked(object sender, EventArgs e)
        {
            // Builds the data object from the current fields, always with the KeepFavoriteThought
            // value, and also stores it in a static property before raising the event.
            var data = new _x_xx_______xx__x__x_xx(_searchText, _targetThought, _flagChecked, _widthPercent, _height, __xx_x____xx_______xxxxx.KeepFavoriteThought, _favoriteThought, _languageName);
            __x__x____xx__x___x___xx._x__x_xxx_xx__x_xxx_x_xx = data;
            _xx_______xxxxxx_xxxxx?.Invoke(this, data);

            // Stops Dispose from raising the second event for the same close.
            _raiseClosedOnDispose = false;
            Dispose();
        }

        /// <summary>
        /// Reverses a character-wise XOR mask: the seed is the sum of the key's first four
        /// characters, and position i is XORed with (seed + 7 * i) modulo 255. With a seed of 300,
        /// position 0 uses 45 and position 2 uses 59. Applying it twice with the same key returns
        /// the input.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            // The sum is cast to char, so it wraps at 65536; the modulo below keeps every mask in
            // 0 to 254, so only the low bits of each character change.
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();

            for (var by = 0; by < chars.Length; by++)
            {
                chars[by] = (char)(chars[by] ^ ((seed + (by * 7)) % 255));
            }
            return new string(chars);
        }

        // Joins the names of the favorite thought's children
        private string GetChildNames()
        {
            var names = new List<string>();
            // Asks the brain for the favorite thought's related items, passing false for both
            // options.
            var result = _brain._x_x_xxxxxxx____x__xx(_favoriteThought.Id, false, false);
            // A failed result is logged with the thought id and the first error; the method then
            // still goes on to read result.Data.
            if (!result._x__xxx__x__xxx___xxx__x())
            {
                Logger.__x___x_xxxxx_xxx___xx__(_xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(Unscramble("pU4$+v3\u000B\u001FR\u001Eåó®áôÌßÖÐËæª¦º\u0092\u0081Ð\u0091\u0091t-@sM\\W_Je", "}MM\u001B\u001C>c") + $"{_favoriteThought.Id}" + Unscramble("ìý", "") + result.Errors.FirstOrDefault(), Array.Empty<object>()), 232);
            }
            foreach (var child in result.Data._x___xxx_xxx__x_xx_xxxx)
            {
                names.Add(child._x__x________x___x__x___);
            }
            // An empty list yields an empty string; otherwise the names are joined in the order
            // the brain returned them.
            return String.Join(Unscramble(" 3", "Ë¸Üª§?O"), names);
        }

        private void HookEvents()
        {
            _searchBox.KeyReleased += (keySender, keyArgs) =>
            {
            };
            _searchBox._x__x_x__xx_xx_x______x_(1024);
            _searchBox.KeyPressed += (keySender, keyArgs) =>
            {
                // Both the main Return key and the keypad Enter key submit.
                if ((keyArgs.Key == Key.NumPadEnter)
                    || (keyArgs.Key == Key.Return))
                {
                    // Submits the current values through the first event, then disposes without
                    // raising the second one, the same as the delete button.
                    _xx_______xxxxxx_xxxxx?.Invoke(this, new _x_xx_______xx__x__x_xx(_searchText, _targetThought, _flagChecked, _widthPercent, _height, __xx_x____xx_______xxxxx.KeepFavoriteThought, _favoriteThought, _languageName));
                    _raiseClosedOnDispose = false;
                    Dispose();
                }
            };

            // Grow the dialog with the search results
            _searchBox._x_xx_xxxxxx__xx_x____xx += (resultSender, args) =>
            {
                // The window, the canvas and the content box all get base plus extra, so an extra
                // of 120 gives 480 for each; the canvas child bounds are reset to the full dialog
                // size in between.
                Height = BaseHeight + args.__xx________xxxx_xx_xxxx;
                _canvas.HeightRequest = BaseHeight + args.__xx________xxxx_xx_xxxx;
                _x__xxx_xx____xx__x__x.__xx_xx_x___xxx___x__(_canvas, _contentBox, new Rectangle(0, 0, Width, Height));
                _contentBox.HeightRequest = BaseHeight + args.__xx________xxxx_xx_xxxx;
            };

            // Unsubscribed again in Dispose, so the brain stops calling into the dialog once it is
            // gone.
            _brain._______xx__x__xx_x_x_x_x._xxx___xx___xxx_xxx__x__ += OnBrainChanged;
            Disposed += OnDisposed;
        }

        /// <summary>
        /// The width slider, search box and delete button are always enabled; only the target
        /// button and flag check box follow the target and flag rule.
        /// </summary>
        private void EnableControls()
        {
            _searchBox.Sensitive = true;
            _targetButton.Sensitive = _flagCheckBox.State == CheckBoxState.Off;
            _flagCheckBox.Sensitive = _targetThought == null;
            _widthSlider.Sensitive = true;
            _deleteButton.Sensitive = true;
        }

        /// <summary>
        /// Only re-arms the closed event; the dialog is not disposed here, so the event fires when
        /// disposal happens later.
        /// </summary>
        public void Cancel()
        {
            _raiseClosedOnDispose = true;
        }

        /// <summary>
        /// Writes the fields back into the controls; it runs on construction and after a brain
        /// change, so it must only read fields and never reset them.
        /// </summary>
        private void LoadValues()
        {
            _searchBox.___xx__x___x___x_xxx__xx = _searchText;
            _searchBox._x_x_x___xxx_____x__x_x_();
            // Falls back to the localized default label when no target is set.
            _targetButton.Label = _targetThought != null ? _targetThought._x__x________x___x__x___ : _targetButton.Label = ___xxx_x_xxxx_x____x___x.GetText(Unscramble("£\u0087\u0094\u0090kl<XIsFZI$\"%\u001F:\u0008\u0008\u0006\u001AöàÿùÚÌÍßÕ¦æ\u009C³©§\u0084\u009C\u008Ddp{BuK^UQ4", "\r\u0087\u009C¶#ãÐ"), 0, false);
            // Setting the state here does not go through OnFlagClicked, so the child names are not
            // regathered on reload.
            _flagCheckBox.State = _flagChecked ? CheckBoxState.On : CheckBoxState.Off;
            // Unlike OnWidthChanged, this label shows the width cast to int, so a value of 35
            // shows as 35 with no decimal part.
            _widthLabel.Text = ___xxx_x_xxxx_x____x___x.GetText(Unscramble("ÎøùóÉÊ\u009Aú«\u009D¸¸«\u0082\u0084\u0087½ggue\u007FQE\\T\u0005!.:2\u0003E1\u000BåæúüêÊÞÈ", "½NØ¥ÅÂ5\u0008Ç"), 0, false) + Unscramble("\u0098\u0089", "«\u0016¥;\u0012kú") + $"{(int)_widthPercent}" + Unscramble("}", "ù©åÎch\u0086c\u0008");
            _widthSlider.Value = _widthPercent;
        }

        /// <summary>
        /// Clears a value on a static object when that object exists; nothing happens when it is
        /// null.
        /// </summary>
        private void OnDisposed(object sender, EventArgs e)
        {
            if (_x_x_xxxx__xx_______xx._xx_x_x_xx__x___xxx__xx_ != null)
            {
                _x_x_xxxx__xx_______xx._xx_x_x_xx__x___xxx__xx_.__xxx___x_______x_xx_(null);
            }
        }

        private void OnBrainChanged(object sender, _x_x_x__xxx_x_x__xxxx_ e)
        {
            // Looks for a change entry whose id matches the favorite thought; when none matches,
            // the default value comes back and the handler does nothing.
            var change = e._xxxx__x_xxxx___xx_x__x_.__x_x_xx___xx_x__xxx_x__.FirstOrDefault(item => item.___xx_xxxx__xxxxx_______ == _favoriteThought.Id);

            if (!EqualityComparer<_xxxx____xxxxx_xx___xxx>.Default.Equals(change, default))
            {
                // When the matched entry's flag is set, the dialog closes at once and nothing is
                // reloaded.
                if (change._xxx_xx______xxxx__x_x_)
                {
                    Dispose();
                    return;
                }

                // The favorite thought is replaced by a fresh lookup, so later reads of its id and
                // name use the brain's current copy.
                var lookup = _brain._xxx__xxxx_xxxx_x_x_x__(_favoriteThought.Id);
                _favoriteThought = lookup.Thought;

                // A forgotten favorite closes the dialog unless the brain's flag allows it to
                // stay.
                if (_favoriteThought.ForgottenDateTime.HasValue && !_brain.___x__xxx___xx____x_xxxx)
                {
                    Dispose();
                    return;
                }

                // LoadValues touches widgets, so it is queued on the UI thread with
                // Application.Invoke.
                Application.Invoke(() =>
                {
                    LoadValues();
                }, true);
            }
        }

        /// <summary>
        /// Reports false only while the language drop-down is open; before the combo exists it
        /// reports true.
        /// </summary>
        public override bool _____xx__x__xxxx_xx__xx => _languageComboBox == null || !_languageComboBox.IsDropDownOpen;

        protected override void Dispose(bool disposing)
        {
            // Unsubscribing first means no brain change can reach the dialog while or after it is
            // torn down.
            _brain._______xx__x__xx_x_x_x_x._xxx___xx___xxx_xxx__x__ -= OnBrainChanged;

            if (_raiseClosedOnDispose)
            {
                // Carries the same values the first event would have carried, with
                // KeepFavoriteThought, and afterwards clears a static field.
                _x__xx_xxx__x__x__xx__x_?.Invoke(this, new _x_xx_______xx__x__x_xx(_searchText, _targetThought, _flagChecked, _widthPercent, _height, __xx_x____xx_______xxxxx.KeepFavoriteThought, _favoriteThought, _languageName));
                _x__xx_x____x_xx_xx_xx_._x_xxxx___x___xxxx_x__ = null;
            }

            // Base disposal runs last, after listeners have read the current values.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a 450 by 100 dialog as one vertical box of centered rows inside a 20-pixel
        /// margin, placed on a canvas with a close button floated over its top-right corner.
        /// </summary>
        private void BuildLayout()
        {
            Width = 450;
            Height = 100;
            _contentBox = new VBox
            {
                Margin = new WidgetSpacing(0, 0, 0, 0),
                Spacing = 0
            };

            var mainBox = new VBox()
            {
                Margin = new WidgetSpacing(20, 20, 20, 20),
                Spacing = ______x_xx___x__xxxxx_xx._____xx_xx___x_xx__x_x_x ? 15 : 13
            };

            var titleLabel = new __xx____x__x_x_xx___x_(___xxx_x_xxxx_x____x___x.GetText(UnscrambleLayoutText("", "}`í\u0010£0"), 0, false) + UnscrambleLayoutText("\u0084", "")) { TextAlignment = Alignment.Center };
            titleLabel.Font = titleLabel.Font.WithSize(18).WithWeight(FontWeight.Medium);
            var titleBox = new HBox();
            titleBox.PackStart(titleLabel, true);
            mainBox.PackStart(titleBox);

            // The search box's fourth argument is true only when the favorite thought is not
            // stored under the Favorite key.
            _searchBox = new ____x__xxx__x__x__x_x__._x__x_xxx_x_x_x_x__x_x_(Ixlerio._x_xx_xx__x_x_xxxxx_xx_x._______x__x__xx_x_x_x___.LeftSelectionOnly, true, !IsFavoriteStored, true);
            _searchBox._____x__x_x_xx_x__xx_xx_._xx_x_xx___x______xxx_x_ = Ixlerio._x__xx__xx__xx_xx_xxxxx.None;
            _searchBox._xx__xxx__xxx_x_x_xx___ = ___xxx_x_xxxx_x____x___x.GetText(UnscrambleLayoutText("ÒôÅÇÝÞî\u0086§\u009B³\u0097\u008F¶\u009Dnb|thJE_|V'!;<L=\u001F\u0007\u0017æÂò÷ÄøÃ×Þ¡£½µ\u0084\u0082\u009C¡\u0099|\u007F", ""), 0, false);
            _searchBox.TooltipText = ___xxx_x_xxxx_x____x___x.GetText(UnscrambleLayoutText("", "\u0093\u0097iK¤m¸ÚMlÈ1{\u000E"), 0, false);
            _searchBox.__xx_x____x___x_x_xxx___ += OnSearchTextChanged;

            // Whatever size the constructor computed, the search font is never smaller than 14.
            _fontSize = Math.Max(14f, _fontSize);
            var searchFont = Font.FromName(_fontName).WithSize(_fontSize);

            _searchBox.Font = searchFont;
            mainBox.PackStart(_searchBox);

            _targetButton = new ___xx__x_xxx_xx_x_x_xx_x(___xxx_x_xxxx_x____x___x.GetText(UnscrambleLayoutText("", "[Ò<u\u008E"), 0, false))
            {
                HeightRequest = 30,
                WidthRequest = 200
            };
            _targetButton.TooltipText = ___xxx_x_xxxx_x____x___x.GetText(UnscrambleLayoutText("\u0097³\u0080\u0084\u0080\u0091ÓDe]uUMhSS!93-\t\u0008\01\u0015âæþÿ±õÈÀø\u00AD§¤²¦\u0091¸\u009B\u0095wnxcJJC_N(8", ""), 0, false);
            _targetButton.Clicked += OnTargetButtonClicked;

            _targetButtonBox = new HBox
            {
                HorizontalPlacement = WidgetPlacement.Center
            };
            _targetButtonBox.PackStart(_targetButton, false);
            mainBox.PackStart(_targetButtonBox, false);

            _flagCheckBox = new __xx_x_x__x__x_x___xxx_(___xxx_x_xxxx_x____x___x.GetText(UnscrambleLayoutText("", "ÔÜ<÷\u0093:"), 0, false));
            _flagCheckBox.TooltipText = ___xxx_x_xxxx_x____x___x.GetText(UnscrambleLayoutText("", "DË\u0090à0ÊÈP"), 0, false);
            _flagCheckBox.Clicked += OnFlagClicked;

            // Equal expanding spacers on both sides keep the check box centered in its row.
            var flagRow = new HBox();
            var leftSpacer = new Label("") { WidthRequest = 10 };
            var rightSpacer = new Label("") { WidthRequest = 10 };
            flagRow.PackStart(leftSpacer, true);
            flagRow.PackStart(_flagCheckBox, false);
            flagRow.PackStart(rightSpacer, true);
            mainBox.PackStart(flagRow);

            // Width
            var widthBox = new VBox() { Spacing = 5 };
            _widthLabel = new __xx____x__x_x_xx___x_(___xxx_x_xxxx_x____x___x.GetText(UnscrambleLayoutText("\u001C6\u0007\u0001\u001B\u001C¬ÈùÙñÑÉôß¯\u00AD½·©\u008D\u0084\u009C½hicyz\nh@\\!3'#5\u0017\u0013", ""), 0, false) + UnscrambleLayoutText("KX", ".\u0003eÚ\u00A0G;9") + $"{_widthPercent}" + UnscrambleLayoutText("\u009F", "")) { TextAlignment = Alignment.Center };
            _widthLabel.Font = _widthLabel.Font.WithSize(14);

            var widthLabelRow = new HBox
            {
                HorizontalPlacement = WidgetPlacement.Center
            };
            widthLabelRow.PackStart(_widthLabel, true);
            widthBox.PackStart(widthLabelRow, true);

            // Starts at the incoming width; values outside 0 to 100 are left to the slider.
            _widthSlider = new _xxx__xx___xxx_xx_x___()
            {
                MinimumValue = 0,
                MaximumValue = 100,
                Value = _widthPercent,
                WidthRequest = 200
            };
            _widthSlider.TooltipText = ___xxx_x_xxxx_x____x___x.GetText(UnscrambleLayoutText("\u0089½º\u008E\u0086\u0097Ù¿oC{oGnUY[7-'3\u000E\u0006+\u001F\u001Cèäõ·ãÕËÔÈª¼¸¬¦²\u0082\u009B\u0097wca", "ë0\u0085,º34É(é"), 0, false);
            _widthSlider.ValueChanged += OnWidthChanged;
            var widthSliderRow = new HBox
            {
                HorizontalPlacement = WidgetPlacement.Center
            };
            widthSliderRow.PackStart(_widthSlider, false);
            widthBox.PackStart(widthSliderRow, false);
            mainBox.PackStart(widthBox, false);

            // Height
            var heightBox = new VBox() { Spacing = 5 };
            _heightLabel = new __xx____x__x_x_xx___x_(___xxx_x_xxxx_x____x___x.GetText(UnscrambleLayoutText("õÑÞª¢³õ£\u0080¾\u0098\u008AcJquG[QCW*\"\u00173\0\u0004\0\u0011SÓäàýãÈÛÛÈ", ""), 0, false) + UnscrambleLayoutText("aB", "") + $"{_height}") { TextAlignment = Alignment.Center };
            _heightLabel.Font = _heightLabel.Font.WithSize(14);

            var heightLabelRow = new HBox
            {
                HorizontalPlacement = WidgetPlacement.Center
            };
            heightLabelRow.PackStart(_heightLabel, true);
            heightBox.PackStart(heightLabelRow, true);

            // The height range starts at 50, so a height of 0 has no slider position.
            _heightSlider = new _xxx__xx___xxx_xx_x___()
            {
                MinimumValue = 50,
                MaximumValue = 1000,
                Value = _height,
                WidthRequest = 200
            };
            _heightSlider.TooltipText = ___xxx_x_xxxx_x____x___x.GetText(UnscrambleLayoutText("ý©¦¢º»Í«\u0098¶oskRyMOCYK/\":\u001F\u000B\u0008\u001C\u0018\u0019«ÛüèÅëÀÃÓ°\u009F½¶\u008C\u0093\u0087\u0085", "ÓF\u001C\u0083zÒ¹|ñ"), 0, false);
            _heightSlider.ValueChanged += OnHeightChanged;
            var heightSliderRow = new HBox
            {
                HorizontalPlacement = WidgetPlacement.Center
            };
            heightSliderRow.PackStart(_heightSlider, false);
            heightBox.PackStart(heightSliderRow, false);
            mainBox.PackStart(heightBox, false);

            // Language
            var languageRow = new HBox { HorizontalPlacement = WidgetPlacement.Center };
            _languageComboBox = new ______xx_xx_x____x_x_xxx();
            _languageComboBox.WidthRequest = 200;
            _languageComboBox.SelectionChanged += OnLanguageChanged;
            // Every language code except one is listed, in list order, as its culture display
            // name; OnLanguageChanged and the SelectedIndex below rely on that order.
            foreach (var languageCode in ___xxx_x_xxxx_x____x___x.______xxxx_xxxx____xx___.Where(code => code != ___xxx_x_xxxx_x____x___x._x_xxxxxx__x__xx_xxx_xx_))
            {
                _languageComboBox.Items.Add(new CultureInfo(languageCode).DisplayName);
            }
            // Picks the saved language code, or a default when none is saved, and passes the
            // language list and a fallback to a static helper.
            string selectedLanguage = _xx___x___xxxxxx_xxxxxx._xx_xx__x___x__xx___x_x._xx_x_x_xxxxx_xxxx_____(
                __x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x._xxx_x_xx_x___xx_ == null ? __x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x._x___xxx____xxx________ : __x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x._xxx_x_xx_x___xx_,
                ___xxx_x_xxxx_x____x___x.______xxxx_xxxx____xx___,
                UnscrambleLayoutText("ÇÇ\u009Dâí", ""));
            // Subtracting 1 undoes the omitted first entry: list index 3 selects combo row 2.
            _languageComboBox.SelectedIndex = ___xxx_x_xxxx_x____x___x.______xxxx_xxxx____xx___.IndexOf(selectedLanguage) - 1;
            // The stored name comes from the selected code itself, not from the combo text.
            _languageName = new CultureInfo(selectedLanguage).DisplayName;
            _languageComboBox.SelectionChanged += OnLanguageChanged;
            languageRow.PackStart(_languageComboBox);
            mainBox.PackStart(languageRow, false);

            _deleteButton = new ___xx__x_xxx_xx_x_x_xx_x(___xxx_x_xxxx_x____x___x.GetText(UnscrambleLayoutText("\u008C¦·±\u008B\u008CÜ¸hF`bxcN\\\\2&:<3\r.\u0018\u0019\u0013éêºÜÇÇÕÅß±©", "&\u001Fß£\u0005Ú\u001BD"), 0, false)) { HeightRequest = 30, WidthRequest = 300 };
            _deleteButton.TooltipText = ___xxx_x_xxxx_x____x___x.GetText(UnscrambleLayoutText("\u0006 1;1\u0002B2\u0013ÏçûóÚÁÅ×Ë¡³§º²§\u0083\u0090\u0094o` RyMOCYK#", "ªþ\u0007\u0091#ê^¬Ä\u001EX]\t"), 1, false);
            _deleteButton.Clicked += OnDeleteClicked;
            var deleteRow = new HBox
            {
                HorizontalPlacement = WidgetPlacement.Center
            };
            deleteRow.PackStart(_deleteButton, false);
            mainBox.PackStart(deleteRow, false);

            // Layout
            _contentBox.PackStart(mainBox, false);

            _canvas = new Canvas();
            // The content box is placed at the size current at that moment, 450 by 100; the search
            // result handler later resets these bounds as the dialog grows.
            _canvas.AddChild(_contentBox, new Rectangle(0, 0, Width, Height));

            // Close button placed on the canvas in the top right corner
            var closeButton = new ___xx__x_xxx_xx_x_x_xx_x(UnscrambleLayoutText("·¡\u0085", "øS\u0007D\u009Au'u$·XîHìl"));
            closeButton.TooltipText = ___xxx_x_xxxx_x____x___x.GetText(UnscrambleLayoutText("", "ëÌñe.\u0004"), 0, false);
            closeButton.Clicked += OnCloseButtonClicked;
            // The close button sits 30 or 50 pixels in from the right edge depending on a static
            // flag, and 8 pixels from the top.
            var closeButtonX = ______x_xx___x__xxxxx_xx._____xx_xx___x_xx__x_x_x ? Width - 30 : Width - 50;
            _canvas.AddChild(closeButton, closeButtonX, 8);

            Content = _canvas;
        }

        /// <summary>
        /// Moves focus to the search box only when the box is sensitive.
        /// </summary>
        protected override void __xx_x__x_x__x_xx__x_x_()
        {
            if (_searchBox.Sensitive)
            {
                _searchBox.SetFocus();
            }
        }

        // Centers the dialog on the given window position
        public void _x__x__x__x__x__xxxx(_xx_xxxxx_x_xxxx__x__xx window, __x_x_xxxxxxxx_xxx_____x view)
        {
            Point origin = __x__x____xx__x___x___xx.__xxx__x_xx____x__x_x__x._x_xxx__x___x_x_x_xx_xxx(window.__x__x_xx_xx__x___x_xx_x);
            // Subtracts half the dialog size so its middle lands on the point: origin (100, 50),
            // view offset (400, 300) and a 450 by 360 dialog give (275, 170).
            double x = origin.X + view.__x_x___x_xxx_xx____x_xx._x__x_xxxx_xx_____xx_x_ - Width / 2;
            double y = origin.Y + view.__x_x___x_xxx_xx____x_xx._x____x__x__xxxx___x___ - Height / 2;
            Location = new Point(x, y);
        }

        /// <summary>
        /// Performs exactly the same transformation as Unscramble, with the same four-character
        /// seed and the same per-position mask.
        /// </summary>
        private static string UnscrambleLayoutText(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();

            for (var by = 0; by < chars.Length; by++)
            {
                chars[by] = (char)(chars[by] ^ ((seed + (by * 7)) % 255));
            }
            return new string(chars);
        }

        /// <summary>
        /// One logger is shared by every instance of the dialog; GetChildNames writes through it.
        /// </summary>
        private static readonly ILogger Logger = _xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.___x__xxxxxx_x_x_xx_xx.GetLogger(Unscramble("]xr\\WMZTo\u000C*%6\u0010\u0004\u0002WÁîÚýóÖÍÙÌø££±©\u0083\u009D\u0099\u0098\u0090BduwMN", ""));
    }
}
