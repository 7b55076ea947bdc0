/*
 * Runs a dialog that collects a prompt text, an optional picked thought or the subject thought's
 * child names, a percentage, a limit and a language, and returns them as a new settings object.
 * The constructor copies the incoming settings into fields, builds the widgets, wires the events,
 * pushes the values into the widgets and sets the enabled states, in that order. Widget handlers
 * write changes back into the fields. OK and Enter raise Submitted and then close the dialog. Any
 * other close raises Cancelled with the same current values. Change notifications from the brain
 * can reload the values or close the dialog, and a picker popup chooses the thought.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Ixlerio;
using Ixlerio._x_xx___x_xxx_x_x___xxx_;
using Ixlerio.___xxx________xx_xxx___;
using WelreLio._x_x_x_xx____xx__x_xx___;
using WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x;
using WelreLio._xx__xx___xxxx_x___x____;
using WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x;
using WelreLio._xx__xx___xxxx_x___x____.___x__x_xx_x_xx_xx___x_;
using WelreLio.__xxx_x_xxxx_____x_xxx_;
using WelreLio.__xxx_x_xxxx_____x_xxx_._xxx_xx_______x___xx__;
using Xwt;
using WelreLio.Design;

// ReSharper disable AccessToStaticMemberViaDerivedType
namespace WelreLio._x_xx_xxxxxxx__xxxx__x__ {
    /// <summary>
    /// Both events carry a fresh settings object built from the current fields, so a listener
    /// receives the same shape whether the user confirmed or closed the dialog.
    /// </summary>
    public class AiPromptDialog : _xxxxxx____xxxx__xxx_x_, CancellableDialog {
        private static readonly ILogger Log = ____x_xxx__xx_x___xxx_x.GetLogger(
            DecodeString("FqEe\\TU-d\u0015=,\r\u0019\u001B\u000B¬ÈùÃöÊÙÔÒµ\u008Fª¸¸\u0096\u008A\u0086\u0090nfK\u007F|HDU",
                "\u001FQc>&\u0019¯Ê°©ÂæÛ"));

        /// <summary>
        /// This is the base height to which the text-box size handler adds the text box's reported
        /// height; BuildLayout itself starts the window at 100.
        /// </summary>
        private const int DefaultHeight = 360;

        private Xwt.Screen screen;
        private _x_xxxx______xxxxx_x_xxx client;
        private _xx__xxxx__x_x____xxxxx owner;
        /// <summary>
        /// This is assigned only once the thought button has been clicked, and every path that
        /// calls ClosePicker relies on the picker having been opened first.
        /// </summary>
        private _x_x____x_xx_x_x__x_x__x thoughtPicker;
        private string promptText;
        private _x_xx___xxxx__xx__xxxx_ brain;
        private string fontName;
        private float fontSize;
        /// <summary>
        /// selectedThought is the optional thought picked by the user and may be null; thought,
        /// further down, is the dialog's own subject thought, which the constructor dereferences
        /// and OnThoughtsChanged refreshes.
        /// </summary>
        private _xx__x_x_x_x___xx__ selectedThought;
        private bool includeChildren;
        private float percent;
        private float limit;
        /// <summary>
        /// This is filled only when the include-children box is ticked and is not reset when the
        /// box is unticked.
        /// </summary>
        private string childNames;
        private _xx__x_x_x_x___xx__ thought;
        private string languageName;
        private VBox rootBox;
        private Canvas canvas;
        private HBox thoughtButtonBox;
        private ___xx_xx_xx_x_xxxx___x_x.___x____x____x_xxxxx_x_ textBox;
        private _xxx____xx___x_xxx_x_x thoughtButton;
        private _xx__xx_xxx__xxxx_____xx includeChildrenCheckBox;
        private ____xx_x______x_xx__x_ percentLabel;
        private ___xxxxxx___x____x_xx___ percentSlider;
        private ____xx_x______x_xx__x_ limitLabel;
        private ___xxxxxx___x____x_xx___ limitSlider;
        private _xx_x_x____xx____xxxxxxx languageComboBox;
        private _xxx____xx___x_xxx_x_x okButton;
        /// <summary>
        /// It starts true so that any close other than a submit raises Cancelled; the OK and Enter
        /// paths clear it just before Dispose, and EnableCancelNotification sets it again.
        /// </summary>
        private bool notifyCancelled = true;

        public event EventHandler<_xx__xx_xxxxx_x_x_xx__x>? Submitted;

        public event EventHandler<_xx__xx_xxxxx_x_x_xx__x>? Cancelled;

        /// <summary>
        /// Asks the brain for Edit permission on the subject thought; BuildLayout reads it once
        /// when it creates the text box.
        /// </summary>
        private bool CanEditThought => brain._______xx_xxx____xx_(__xxx_x___xx__xx_xxx_x__.Edit, thought.Id);

        /// <summary>
        /// This is true while the language combo box is absent or its drop-down is closed, so an
        /// open drop-down makes it false.
        /// </summary>
        public override bool ___xxxxx_xxxxxxx_xxxx_x => languageComboBox is null || !languageComboBox.IsDropDownOpen;

        /// <summary>
        /// All settings are copied before the four calls below because BuildLayout and LoadValues
        /// read them. HookEvents, LoadValues and UpdateSensitivity all dereference widgets that
        /// BuildLayout creates, so the calls must keep this order.
        /// </summary>
        public AiPromptDialog(Xwt.Screen screen, _x_xxxx______xxxxx_x_xxx client, _xx__xxxx__x_x____xxxxx owner, _x_xx___xxxx__xx__xxxx_ brain, _xx__xx_xxxxx_x_x_xx__x settings) : base(owner) {
            this.screen = screen;
            this.client = client;
            this.owner = owner;
            this.brain = brain;
            promptText = settings._x___xxx_xxx_x___x__x_;
            selectedThought = settings._____x___xx_____xxxx___;
            includeChildren = settings.__x___xxxx_x_xx____x__x_;
            percent = settings._x__x___x_x_x__xxx_____;
            limit = settings._x______xx_x____x_;
            thought = settings.__xxx_x__xx__x___xx_xx;
            languageName = settings._x___xx_xx__x___x___x__x;

            var preferences = brain._x__x_x__xx_____xxx_x._____x_x_x_xx__x__xx_xx_;

            fontName = preferences.______xxxxx___x___x_xxxx;
            // The font size is a shared base size, scaled by 1.2 when the subject thought's Id
            // matches one particular Id from the same object; a base of 12 gives 14.4. BuildLayout
            // later raises anything below 14 to 14.
            fontSize = _xxxx__x__x___xx_xxx____.___xx___x_x__xxx_xxx_xx_._x_xxxx__xx__xx_x_xx_xx_ *
                       (thought.Id == _xxxx__x__x___xx_xxx____.___xx___x_x__xxx_xxx_xx_._x_xx_xx_xx______x_xxx_x ? 1.2f : 1f);
            BuildLayout();
            HookEvents();
            LoadValues();
            UpdateSensitivity();
        }

        /// <summary>
        /// Character i is XORed with (seed + 7 * i) % 255, where the seed comes from the key's
        /// first four characters, so the key needs at least four. Because % binds tighter than ^,
        /// only the low byte of a character can change. For seed 100, index 2 uses 114 % 255 = 114.
        /// XOR is its own inverse, so the same call also encodes.
        /// </summary>
        private static string DecodeString(string value, string key)
        {
            // The char cast wraps the four-character sum modulo 65536 before it becomes the seed.
            var seed = (char) (key[0] + key[1] + key[2] + key[3]);

            var chars = value.ToCharArray();

            for (var i = 0; i < chars.Length; i++)
            {
                var mask = seed + i * 7;
                var decoded = (char) (chars[i] ^ mask % 255);

                chars[i] = decoded;
            }

            return new string(chars);
        }

        /// <summary>
        /// Applies exactly the same transform as DecodeString with the same four-character key
        /// requirement; BuildLayout uses this one.
        /// </summary>
        private static string DecodeText(string value, string key)
        {
            var seed = (char) (key[0] + key[1] + key[2] + key[3]);
            var chars = value.ToCharArray();

            for (var index = 0; index < chars.Length; index++)
                chars[index] = (char) (chars[index] ^ (seed + index * 7) % 255);

            return new string(chars);
        }

        private void OnHelpClicked(object sender, EventArgs e) {
            _x_xx_xxx_xxx_____x__xxx._______x__x_x_xx_xxxx_x(DecodeString("", "¾³»D£ýå×/¸"), true);
        }

        /// <summary>
        /// Opens the picker anchored to the thought button and forces its width to 300, whatever
        /// width the button bounds report. The header from CreatePickerHeader goes into the picker,
        /// and its menu later closes this same picker through ClosePicker.
        /// </summary>
        private void OnThoughtButtonClicked(object sender, EventArgs e) {
            var bounds = _x__x_x__x_xxxx________x.__x___x_xxx__xx__xx_x_xx.___xx__x__xx_xxxxx_xxx__(thoughtButton);

            bounds.Width = 300;
            var picker = new _xx_xxxx_xxx_xxx________(thoughtButton, bounds, this,
                brain, CreatePickerHeader());
            thoughtPicker = picker;
            // Focus returns to the prompt text however the picker goes away: by a pick, by the
            // clear item or by any other close.
            thoughtPicker.Disposed += (pickerSender, __) => {
                textBox.SetFocus();
            };
            picker.__xx_x_x___x__xxxxx_x__x += OnThoughtPicked;

            // This is a mutual exclusion: the thought button is enabled only while
            // include-children is unticked, and the checkbox only while no thought is picked. The
            // same two lines follow every change to either value.
            thoughtButton.Sensitive = includeChildrenCheckBox.State == CheckBoxState.Off;
            includeChildrenCheckBox.Sensitive = selectedThought is null;
        }

        /// <summary>
        /// Events whose payload has the tested type are ignored. Only a positive count closes the
        /// picker. A Save action with the flag set forwards the item's Id to a static helper and
        /// returns with the picker still open. A Save without the flag resolves the Id through the
        /// brain and shows the thought's name. Other actions close the picker without changing the
        /// selection.
        /// </summary>
        private void OnThoughtPicked(object sender, ____x_xx___x___x____xxxx e) {
            if (e.__x_x__xx__x___xxx_xx___ is __x__xxx_x__x_xxx_x___xx)
                return;

            if (e.__xxxx_xx_______x__xxxx_ > 0) {
                if (e.__x_x__xx__x___xxx_xx___._xx_xxx__x___x_xx_xxx__ == ActionType.Save) {
                    if (e.__x____x_x__x_x___x_xxx_) {
                        __x___xxxxxxxxx___xxx_xx.__xxx______x_x__x__xx__x(e.__x_x__xx__x___xxx_xx___._x__xxxxx_x__x_xxxx_xx_x.Id);

                        return;
                    }

                    selectedThought =
                        brain._x_x_xxx_xxxx__xxxxxx__(e.__x_x__xx__x___xxx_xx___._x__xxxxx_x__x_xxxx_xx_x.Id).Thought;
                    thoughtButton.Label = selectedThought.__xxx_xxxx_x_xxx___x__x_;
                }

                ClosePicker();
            }

            // This also runs when the count is not positive, so every event that is not ignored
            // refreshes the enabled states.
            thoughtButton.Sensitive = includeChildrenCheckBox.State == CheckBoxState.Off;
            includeChildrenCheckBox.Sensitive = selectedThought is null;
        }

        /// <summary>
        /// Needs thoughtPicker to have been set by OnThoughtButtonClicked; an earlier call would
        /// dereference null.
        /// </summary>
        private void ClosePicker() {
            thoughtPicker.Dispose();
        }

        /// <summary>
        /// The header is a row at least 24 pixels high whose background follows a shared flag, with
        /// one menu button packed at its end. The menu is rebuilt on each press, so the clear
        /// item's enabled state reflects the selection at that moment.
        /// </summary>
        private Widget CreatePickerHeader() {
            var header = new HBox {Spacing = 5, MinHeight = 24};

            header.BackgroundColor = __x_x_xx__x__xx__xxxx_x_.____xxxx__xx_xx_xx____xx
                ? _xxxxx_x_x_xx___xxxx.___xx___xx_xx__xx_xxxx
                : _xxxxx_x_x_xx___xxxx._x_xx_x___xxx_xx_xxx_xx_;

            var menuButton = new _x__xxxx_x____xx_____x(DecodeString("MHBlG]*$\u007F\u001C:\u0015\u0006\0\u0014ò§ÙúÿÂÉÀ\u0094\u0082§¢»¼\u008A\u008F°\u008Cu|`x3EHFP/)={,\r\r",
                "\u0083hXzj"), null) {
                MinWidth = 24,
                MinHeight = 24,
                _____xx_x_xxxxxx_xxx__xx = true,
                TooltipText = _xxx_xxxx_x____xx_x____.GetText(DecodeString("", ""), 0, false)
            };

            menuButton._xx__xxxxxxxx_xx_x_xxx__ += (buttonSender, _) => {
                var menu = CreateMenu(menuButton);

                // When the shared flag is set, the button is held in its pressed state until the
                // menu's Closed event resets it.
                if (__x_x_xx__x__xx__xxxx_x_._x__xx_xxx___x__x____x) {
                    menuButton.___xxx_xx__xxx__xxxx_xx_ = true;

                    menu.Closed += (menuSender, __) => {
                        menuButton.___xxx_xx__xxx__xxxx_xx_ = false;
                    };
                }
            };
            header.PackEnd(menuButton);

            return header;
        }

        /// <summary>
        /// Builds a one-item menu, positions it against the menu button through a static helper,
        /// and returns it to the press handler.
        /// </summary>
        private Xwt.Menu CreateMenu(_x__xxxx_x____xx_____x menuButton) {
            var menu = __x___xxxxxxxxx___xxx_xx._x_xxx__x_x__xxx___xx___();
            var clearItem = new Xwt.MenuItem();

            clearItem.Label = _xxx_xxxx_x____xx_x____.GetText(DecodeString(")1\u001e\u0018.!\u00016>\u0019",
                "\\X7s\u001ad}?o\u0011\u0012\u007fj9|\u007fy"), 0, false);
            // Clearing is offered only while a thought is picked.
            clearItem.Sensitive = selectedThought is not null;
            // Clearing restores the placeholder label, closes the picker and reapplies the
            // exclusion, which re-enables the include-children box.
            clearItem.Clicked += (itemSender, __) => {
                selectedThought = null;
                thoughtButton.Label = _xxx_xxxx_x____xx_x____.GetText(DecodeString("uQ^*\"3u#\0$\u001F\u0011ðëûîæÍÁÓÏ¥¿»¶\u008E£\u0087\u0094\u0090kl<JESmZR7/),\u000B\u000E\u0002\u0001\u001Cêý",
                    "\u00AD\u0091,Å"), 0, false);

                ClosePicker();
                thoughtButton.Sensitive = includeChildrenCheckBox.State == CheckBoxState.Off;
                includeChildrenCheckBox.Sensitive = selectedThought is null;
            };

            menu.Items.Add(clearItem);

            ________xxxxx_x__xx__xx.___x____xxx__x_x_xx_xxxx(menu, menuButton);

            return menu;
        }

        /// <summary>
        /// Keeps promptText in step with every edit, because the submit and cancel paths read the
        /// field rather than the widget.
        /// </summary>
        private void OnTextChanged(object sender, __xxxxx_x__xx___x_xx___ e) {
            promptText = textBox._xxxx_x_xxxxxxx__x_xx__x;
        }

        /// <summary>
        /// Ticking the box collects the subject thought's child names at that moment, and the
        /// exclusion below then disables the thought button.
        /// </summary>
        private void OnIncludeChildrenClicked(object sender, EventArgs e) {
            includeChildren = includeChildrenCheckBox.Active;

            if (includeChildren)
                childNames = CollectChildNames();

            thoughtButton.Sensitive = includeChildrenCheckBox.State == CheckBoxState.Off;
            includeChildrenCheckBox.Sensitive = selectedThought is null;
        }

        private void OnPercentChanged(object sender, EventArgs e) {
            const int step = 5;
            // Snaps the value to multiples of 5 using Math.Round's default banker's rounding: 47
            // gives 9.4, rounded to 9, so 45; 62.5 gives 12.5, rounded to the even 12, so 60. The
            // value is written back only when it differs, so a second run caused by that write
            // finds it already on the grid.
            var rounded = Math.Round(percentSlider.Value / step) * step;

            if (percentSlider.Value != rounded)
                percentSlider.Value = rounded;

            // The label is rebuilt from the float value here, whereas LoadValues prints it
            // truncated to an int.
            percent = (float) percentSlider.Value;

            percentLabel.Text = string.Concat(
                _xxx_xxxx_x____xx_x____.GetText(DecodeString("", "é\u009CÞþà%¯"), 0, false),
                DecodeString("ZG", "©ø\u001A£\u0018éô5çK"), $"{percent}", DecodeString("\u001D", ""));
        }

        private void OnLimitChanged(object sender, EventArgs e) {
            const int step = 50;
            // Uses the same snapping with a step of 50 over the 50 to 1000 range: 275 gives 5.5,
            // rounded to the even 6, so 300; 325 gives 6.5, also rounded to 6, so 300 again.
            var rounded = Math.Round(limitSlider.Value / step) * step;

            if (limitSlider.Value != rounded)
                limitSlider.Value = rounded;

            limit = (float) limitSlider.Value;

            limitLabel.Text = string.Concat(
                _xxx_xxxx_x____xx_x____.GetText(DecodeString("", ""), 0, false),
                DecodeString("Á#", "\u001E´ë=\u0013 Ä<"), $"{limit}");
        }

        private void OnLanguageChanged(object sender, EventArgs e) {
            languageName = languageComboBox.SelectedText;

            // The +1 undoes the -1 in BuildLayout. The combo box lists the codes minus one
            // excluded code, so the mapping lines up only while that excluded code is the list's
            // first entry.
            _x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx.__x__x_x_xxxxxx_____xx_x = _xxx_xxxx_x____xx_x____._______x_x___x_____x___[languageComboBox.SelectedIndex + 1];
        }

        /// <summary>
        /// Stores the result in a shared static property, then raises Submitted. notifyCancelled
        /// has to be cleared before Dispose, because Dispose raises Cancelled whenever the flag is
        /// still set.
        /// </summary>
        private void OnOkClicked(object sender, EventArgs e) {
            var result = new _xx__xx_xxxxx_x_x_xx__x(promptText, selectedThought, includeChildren, percent, limit,
                __xxxxxx__x__x_xxxx_x__.None, thought, languageName);

            _x__x_x__x_xxxx________x._____xxx_xxx_x____xxx_x_ = result;

            Submitted?.Invoke(this, result);

            notifyCancelled = false;

            Dispose();
        }

        /// <summary>
        /// Asks the brain for the subject thought's children with both flags false. A failed check
        /// is logged with the thought Id and the first error, and the loop then still reads the
        /// returned data before the names are joined with a fixed separator.
        /// </summary>
        private string CollectChildNames() {
            var names = new List<string>();
            var children = brain._x___x_____xx__x____x_xx(thought.Id, false, false);

            if (!children._x_x_xxxxx______xxxx____()) {
                Log.__xx_xxx_x_xxxxx__xxxx(_____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(string.Concat(
                    DecodeString(")1\u001e\u0018.!\u00016>\u0019,`*\u007f9\u0003-*=xO=\r-9l_", "_J]v<W\u0007l"),
                    $"{thought.Id}", DecodeString("eF", "Ç×:\u0085\t5ß "), children.Errors.FirstOrDefault())), 241);
            }

            foreach (var child in children.Data._x___xxx__x_xx__x_xxxxxx) {
                names.Add(child.__xxx_xxxx_x_xxx___x__x_);
            }

            return string.Join(DecodeString("Z]", "|\u000B¦HÞ"), names);
        }

        /// <summary>
        /// Wires the text box's key and size events, subscribes to the brain's change notifications
        /// and hooks this dialog's own Disposed event. Dispose(bool) removes the brain subscription
        /// again.
        /// </summary>
        private void HookEvents()
        {
            textBox._x_x__x_x____x_xxxxxx__(1024);

            // Return or keypad Enter submits at once with the same values as OK, but does not
            // store the result in the shared static property. Clearing notifyCancelled before
            // Dispose stops Cancelled from also firing.
            textBox.KeyPressed += (keySender, keyArgs) => {
                if (keyArgs.Key is Key.NumPadEnter or Key.Return) {
                    Submitted?.Invoke(this,
                        new _xx__xx_xxxxx_x_x_xx__x(promptText, selectedThought, includeChildren, percent, limit,
                            __xxxxxx__x__x_xxxx_x__.None, thought, languageName));
                    notifyCancelled = false;
                    Dispose();
                }
            };

            // Each reported height is added to DefaultHeight, so a reported 40 gives 400 for the
            // window, the canvas and the root box, and the root box is re-placed at the new full
            // size.
            textBox.___xxxx_x_x__x_x__xx____ += (sizeSender, args) => {
                Height = DefaultHeight + args.Height;
                canvas.HeightRequest = DefaultHeight + args.Height;

                ________xxxxx_x__xx__xx.___xxxxx__x__x_xxxx(canvas,
                    rootBox, new Xwt.Rectangle(0, 0,
                        Width, Height));
                rootBox.HeightRequest = DefaultHeight + args.Height;
            };
            brain._x__x_x__xx_____xxx_x.__xxx_xxx_x_xxx____x += OnThoughtsChanged;
            Disposed += OnDisposed;
        }

        /// <summary>
        /// Only the thought button and the checkbox depend on data here, through the same exclusion
        /// rule used after each change.
        /// </summary>
        private void UpdateSensitivity() {
            textBox.Sensitive = true;
            thoughtButton.Sensitive = includeChildrenCheckBox.State == CheckBoxState.Off;
            includeChildrenCheckBox.Sensitive = selectedThought is null;
            percentSlider.Sensitive = true;
            okButton.Sensitive = true;
        }

        /// <summary>
        /// Sets the flag again after a submit path has cleared it, so a later Dispose reports
        /// cancellation.
        /// </summary>
        public void EnableCancelNotification() {
            notifyCancelled = true;
        }

        /// <summary>
        /// Runs once from the constructor and again on the UI thread after each relevant brain
        /// change, overwriting whatever the widgets showed. The button shows the picked thought's
        /// name or a placeholder.
        /// </summary>
        private void LoadValues() {
            textBox._xxxx_x_xxxxxxx__x_xx__x = promptText;
            textBox._xx__x_xxx_x__x______x_();

            thoughtButton.Label = selectedThought is not null
                ? selectedThought.__xxx_xxxx_x_xxx___x__x_
                : _xxx_xxxx_x____xx_x____.GetText(DecodeString("\u0007#040\u0001C5\u0012ÖáÿâùÍØôß¯\u00AD½·©\u008D\u0084\u009C½hicyz\nxWM\u0003( !9\u001B\u001E%\u0010\u0010óêüï",
                    "ÃÊ°\u0004ûzrI"), 0, false);

            includeChildrenCheckBox.State = includeChildren ? CheckBoxState.On : CheckBoxState.Off;
            percentLabel.Text = string.Concat(
                _xxx_xxxx_x____xx_x____.GetText(DecodeString("", "Qýéb\r'"), 0, false),
                DecodeString("±²", "\u0093[\u001B\u0081\u008F5¢\t\u001B|\nKõN"), $"{(int) percent}",
                DecodeString("Î", "'\u009AÂg\u0010"));
            // Setting the slider may raise OnPercentChanged, which then snaps the value and
            // rebuilds the label; the limit slider is not touched here.
            percentSlider.Value = percent;
        }

        /// <summary>
        /// Passes null to a method on a shared static object, but only when that object is set.
        /// </summary>
        private void OnDisposed(object sender, EventArgs e) {
            if (_xxxx__x__x___xx_xxx____.___xx___x_x__xxx_xxx_xx_ is not null)
                _xxxx__x__x___xx_xxx____.___xx___x_x__xxx_xxx_xx_.__xxx_x_xx_xxxx__xxx___(null);
        }

        /// <summary>
        /// Looks for a change entry whose Id matches the subject thought. The comparison with
        /// default works whether the entry type is a class or a struct, and no match does nothing.
        /// A flagged change closes the dialog. Otherwise the thought is reloaded, a forgotten
        /// thought closes the dialog unless the brain's flag is set, and the widgets are refreshed
        /// on the UI thread.
        /// </summary>
        private void OnThoughtsChanged(object sender, _xxxx_x_x____x____xxx_x_ e) {
            var change = e.___xxx_xx___xxxx___xx_xx.____xxxx_xx_xxxxx__xx__x
                .FirstOrDefault(item => item.___xx_xx_xx_xx_xx___xxx_ == thought.Id);

            if (!EqualityComparer<_____x__xxxxxxxx_xxx_x_>.Default.Equals(change, default)) {
                if (change.__x______xx_xx__xx_x__x_) {
                    Dispose();

                    return;
                }

                var entry = brain._x_x_xxx_xxxx__xxxxxx__(thought.Id);

                thought = entry.Thought;

                if (thought.ForgottenDateTime.HasValue && !brain.__xxx_x__x_xx_x__x_____x) {
                    Dispose();

                    return;
                }

                Xwt.Application.Invoke(() => LoadValues(), true);
            }
        }

        /// <summary>
        /// Every close ends here, including OK and Enter. Unsubscribing first keeps
        /// OnThoughtsChanged from touching disposed widgets. Cancelled, and the clearing of a
        /// shared static value, happen only while notifyCancelled is still true.
        /// </summary>
        protected override void Dispose(bool disposing) {
            brain._x__x_x__xx_____xxx_x.__xxx_xxx_x_xxx____x -= OnThoughtsChanged;

            if (notifyCancelled) {
                Cancelled?.Invoke(this,
                    new _xx__xx_xxxxx_x_x_xx__x(promptText, selectedThought, includeChildren, percent, limit,
                        __xxxxxx__x__x_xxxx_x__.None, thought, languageName));
                __x___xxxxxxxxx___xxx_xx._xxxx___x_x_x__x__xxxxx = null;
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds one content column with 20-pixel margins, places it on a canvas with a help
        /// button over it, and makes the canvas the dialog content. The window starts at 450 by 100
        /// and then grows through the text-box size handler.
        /// </summary>
        private void BuildLayout() {
            Width = 450;
            Height = 100;

            rootBox = new VBox {
                Margin = new WidgetSpacing(0, 0, 0, 0),
                Spacing = 0
            };
            var contentBox = new VBox {
                Margin = new WidgetSpacing(20, 20, 20, 20),
                Spacing = __x_x_xx__x__xx__xxxx_x_._x__xx_xxx___x__x____x ? 15 : 13
            };

            var titleLabel = new ____xx_x______x_xx__x_(
                _xxx_xxxx_x____xx_x____.GetText(DecodeText("ª\u009C\u009Dhdu7aN`ZH&\r46:\u0014\u000C\0\u0012íçÔþÿÉÃÔ\u0094\u0095§¿¿¾ª\u008A\u009F\u009C", "oÚs1t_ÔÒ&"), 0, false)
                + DecodeText(")", "滙坝")) {
                TextAlignment = Alignment.Center
            };

            titleLabel.Font = titleLabel.Font.WithSize(18).WithWeight(Xwt.Drawing.FontWeight.Medium);

            var titleBox = new HBox();

            titleBox.PackStart(titleLabel, true);
            contentBox.PackStart(titleBox);

            // The negation of CanEditThought goes into the text box constructor and is read only
            // at this point.
            textBox = new ___xx_xx_xx_x_xxxx___x_x.___x____x____x_xxxxx_x_(___xxxxxxx_x_x___x__xx.Multiline, true, !CanEditThought, true);
            textBox._xxxx_x_x_xx_x_xx____.__xxxxx__xxxxxxxx_x_xxx_ = _xxx___x_xxxx_xxxxx_.WordAndCharacter;
            textBox.____xxxxx__xxxx_xx____x = _xxx_xxxx_x____xx_x____.GetText(
                DecodeText("Uq~JBS\u0015\u0003 \u001E8*\0+\u0016\u0014äúîâôËÅöÐ¡«¡²ò·\u0085\u0081\u0091cIoxysFP[Z.\"8?\u0007\u001B$\u0012\u0006ñ", "r\u0007k,³zZ"), 0, false);
            textBox.TooltipText = _xxx_xxxx_x____xx_x____.GetText(
                DecodeText("bDUW-.~\u00167+\u0003\u0007\u001FÆíáóïÅßÛÖ®\u0083§´°\u008C\u008Dß¬owgvRBGTlP)! 2\u0012", "%2VxÑ\u009F\u0015«£k\u0085ZÅ\nÖ"), 0, false);
            textBox._xx_x__x_xx__x_xxxx_x_x_ += OnTextChanged;

            // Sets a floor of 14 for the font size; larger computed sizes are kept as they are.
            fontSize = Math.Max(14f, fontSize);

            var font = Xwt.Drawing.Font.FromName(fontName).WithSize(fontSize);

            textBox.Font = font;
            contentBox.PackStart(textBox);

            thoughtButton = new _xxx____xx___x_xxx_x_x(_xxx_xxxx_x____xx_x____.GetText(DecodeText("", ""), 0, false)) {
                HeightRequest = 30,
                WidthRequest = 200
            };
            thoughtButton.TooltipText = _xxx_xxxx_x____xx_x____.GetText(
                DecodeText("ª\u009C\u009Dhdu7aN`ZH&\r46:\u0014\u000C\0\u0012íçÔþÿÉÃÔ\u0094\u0092\u00AD»\u0095²\u008A\u009F\u0097\u0081u\\gyhCCFm/(\"!5\u0013", "ÆÉeøJÅ²"), 0, false);
            thoughtButton.Clicked += OnThoughtButtonClicked;

            thoughtButtonBox = new HBox();
            thoughtButtonBox.HorizontalPlacement = WidgetPlacement.Center;
            thoughtButtonBox.PackStart(thoughtButton, false);
            contentBox.PackStart(thoughtButtonBox, false);

            includeChildrenCheckBox = new _xx__xx_xxx__xxxx_____xx(_xxx_xxxx_x____xx_x____.GetText(DecodeText("", ""), 0, false));
            includeChildrenCheckBox.TooltipText = _xxx_xxxx_x____xx_x____.GetText(
                DecodeText("\u008E¸¹³\u0089\u008AÚºjD~lzaHZ^0($>1\u000B(\u001A\u001Bíçè¸È×ÎñÑ©«ª§¹\u008D¬\u009E\u008ACh`ay[^eWP*9=+", "¶\u009A+NÐºÓÛÛ\u0094ñ¯o\u0099¯"), 0, false);
            includeChildrenCheckBox.Clicked += OnIncludeChildrenClicked;

            var checkBoxRow = new HBox();
            // Two expanding empty labels, one on each side, centre the checkbox in its row.
            Widget leftSpacer = new Xwt.Label("") {WidthRequest = 10};
            Widget rightSpacer = new Xwt.Label("") {WidthRequest = 10};

            checkBoxRow.PackStart(leftSpacer, true);
            checkBoxRow.PackStart(includeChildrenCheckBox, false);
            checkBoxRow.PackStart(rightSpacer, true);
            contentBox.PackStart(checkBoxRow);

            var percentBox = new VBox {Spacing = 5};

            percentLabel = new ____xx_x______x_xx__x_(string.Concat(
                _xxx_xxxx_x____xx_x____.GetText(DecodeText("ÿ«¨¼¸¹Ë\u00AD\u009A´m}uP{KIA[5! 8\u0019\r\n\u001E\u0016ç©ÍçùÂÞØÎÖ²´", ":X=ëä\u0092"), 0, false),
                DecodeText("\u001B\u0008", "鑪"), $"{percent}", DecodeText("\u0085", "ÇÐRµ\u0010;÷R"))) {
                TextAlignment = Alignment.Center
            };
            percentLabel.Font = percentLabel.Font.WithSize(14);

            var percentLabelRow = new HBox();

            percentLabelRow.HorizontalPlacement = WidgetPlacement.Center;
            percentLabelRow.PackStart(percentLabel, true);
            percentBox.PackStart(percentLabelRow, true);

            // The range of 0 to 100 matches the step-of-5 snapping in OnPercentChanged.
            percentSlider = new ___xxxxxx___x____x_xx___ {
                MinimumValue = 0,
                MaximumValue = 100,
                Value = percent,
                WidthRequest = 200
            };
            percentSlider.TooltipText = _xxx_xxxx_x____xx_x____.GetText(
                DecodeText("dNOYS$d\u00101\u0011\t\u0019\u0011<ççõåÿÑÅÜÔ\u0085¡®º²\u0083Å±\u008Bdi{\u007FkM_Km/(\"!5\u0013", "´_Î=c\u008F½\u0094b"), 0, false);
            percentSlider.ValueChanged += OnPercentChanged;

            var percentSliderRow = new HBox();

            percentSliderRow.HorizontalPlacement = WidgetPlacement.Center;
            percentSliderRow.PackStart(percentSlider, false);
            percentBox.PackStart(percentSliderRow, false);
            contentBox.PackStart(percentBox, false);

            var limitBox = new VBox {Spacing = 5};

            limitLabel = new ____xx_x______x_xx__x_(string.Concat(
                _xxx_xxxx_x____xx_x____.GetText(DecodeText("", "ä¨=\u008F"), 0, false),
                DecodeText("\u000B\u0018", "hö<\u0095`\u0010$"), $"{limit}")) {
                TextAlignment = Alignment.Center
            };
            limitLabel.Font = limitLabel.Font.WithSize(14);

            var limitLabelRow = new HBox();

            limitLabelRow.HorizontalPlacement = WidgetPlacement.Center;
            limitLabelRow.PackStart(limitLabel, true);
            limitBox.PackStart(limitLabelRow, true);

            // Both ends of the 50 to 1000 range are multiples of the step of 50 used in
            // OnLimitChanged.
            limitSlider = new ___xxxxxx___x____x_xx___ {
                MinimumValue = 50,
                MaximumValue = 1000,
                Value = limit,
                WidthRequest = 200
            };
            limitSlider.TooltipText = _xxx_xxxx_x____xx_x____.GetText(
                DecodeText("mYVR*+}\u001B\u0008&\0\u0002\u0018ÃîüüÒÆÚÜÓ\u00AD\u008E¸¹³\u0089\u008AÚ¬lxu[pSC@o-&<#7\u0015", "e}\u0090µ\\QW\u0089Á"), 0, false);
            limitSlider.ValueChanged += OnLimitChanged;

            var limitSliderRow = new HBox();

            limitSliderRow.HorizontalPlacement = WidgetPlacement.Center;
            limitSliderRow.PackStart(limitSlider, false);
            limitBox.PackStart(limitSliderRow, false);
            contentBox.PackStart(limitBox, false);

            var languageRow = new HBox {HorizontalPlacement = WidgetPlacement.Center};

            languageComboBox = new _xx_x_x____xx____xxxxxxx();
            languageComboBox.WidthRequest = 200;
            languageComboBox.SelectionChanged += OnLanguageChanged;

            // Lists the display name of every language code except one excluded code, in list
            // order.
            foreach (var code in _xxx_xxxx_x____xx_x____._______x_x___x_____x___
                         .Where(language => language != _xxx_xxxx_x____xx_x____._xx_x__xx___x__x___xxx)) {
                languageComboBox.Items.Add(new CultureInfo(code).DisplayName);
            }

            // The current language comes from a settable value, or from another value on the same
            // object when it is null, and is then matched against the code list by a static
            // helper.
            var currentLanguage = __xx___xxxx__xx____xx_.___xx_xx_xx___xxxxx__x(
                _x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx.__x__x_x_xxxxxx_____xx_x == null
                    ? _x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx.__xxxx_x_xx__x_____
                    : _x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx.__x__x_x_xxxxxx_____xx_x,
                _xxx_xxxx_x____xx_x____._______x_x___x_____x___, DecodeText("\u000B\u001BQÖÙ", "\nÌv!\u0084\"Ç0"));

            languageComboBox.SelectedIndex = _xxx_xxxx_x____xx_x____._______x_x___x_____x___.IndexOf(currentLanguage) - 1;
            // languageName starts as a culture display name, the same form that OnLanguageChanged
            // later reads from the combo box.
            languageName = new CultureInfo(currentLanguage).DisplayName;
            languageComboBox.SelectionChanged += OnLanguageChanged;
            languageRow.PackStart(languageComboBox);
            contentBox.PackStart(languageRow, false);

            okButton = new _xxx____xx___x_xxx_x_x(_xxx_xxxx_x____xx_x____.GetText(
                DecodeText("\u0095±¾\u008A\u0082\u0093ÕBc_wkCjQU';1#7\n\u00027\u0013àäàñ³ãÎÜÜ²¦º°", "z@\u009DyN"), 0, false)) {
                HeightRequest = 30,
                WidthRequest = 300
            };
            okButton.TooltipText = _xxx_xxxx_x____xx_x____.GetText(DecodeText("", ""), 1, false);
            okButton.Clicked += OnOkClicked;

            var okRow = new HBox();

            okRow.HorizontalPlacement = WidgetPlacement.Center;
            okRow.PackStart(okButton, false);
            contentBox.PackStart(okRow, false);

            rootBox.PackStart(contentBox, false);

            canvas = new Canvas();
            // The root box is placed at the initial 450 by 100 size, and the text-box size handler
            // re-places it as the height changes.
            canvas.AddChild(rootBox,
                new Xwt.Rectangle(0, 0,
                    Width, Height));

            var helpButton = new _xxx____xx___x_xxx_x_x(DecodeText("=\u001B\u000B", "E-ôµ6\u008FXVf.\u0019\u000B"));

            helpButton.TooltipText = _xxx_xxxx_x____xx_x____.GetText(
                DecodeText("&\0\u0011\u001B\u0011â¢ÒóïÇÛÓú¡¥·«\u0081\u0093\u0087\u009A\u0092@bsuO@\0}Y/:", "E¬?1!?"), 0, false);
            helpButton.Clicked += OnHelpClicked;

            // The help button sits 30 or 50 pixels from the right edge depending on a shared flag,
            // 8 pixels from the top, above the content column.
            var helpX = __x_x_xx__x__xx__xxxx_x_._x__xx_xxx___x__x____x
                ? Width - 30
                : Width - 50;

            canvas.AddChild(helpButton, helpX, 8);

            Content = canvas;
        }

        /// <summary>
        /// Focus goes to the prompt text only when it is sensitive, which UpdateSensitivity always
        /// makes it.
        /// </summary>
        protected override void ___x____xxxx_x_x_xxxx___() {
            if (textBox.Sensitive)
                textBox.SetFocus();
        }

        /// <summary>
        /// Centres the dialog by adding two values from the client to the target's origin and
        /// subtracting half this dialog's size: with origin.X 100, a value of 400 and a width of
        /// 450, x is 100 + 400 - 225 = 275.
        /// </summary>
        public void CenterAt(_xx__xxxx__x_x____xxxxx target, _x_xxxx______xxxxx_x_xxx targetClient) {
            var origin = _x__x_x__x_xxxx________x.__x___x_xxx__xx__xx_x_xx.__xxxx___x__xx_x_x_x_x_x(target._x_xxxxx__x_xx___xx__xxx);
            var x = origin.X + targetClient.___x_xx_x__xxxxx__xxx_.__xx_x_xx_xx__x__xx__xx_ - Width / 2;
            var y = origin.Y + targetClient.___x_xx_x__xxxxx__xxx_._xx_x_____x__x___xx_xx - Height / 2;

            Location = new Xwt.Point(x, y);
        }
    }
}
