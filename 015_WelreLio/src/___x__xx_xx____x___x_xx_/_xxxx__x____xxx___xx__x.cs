/*
 * Shows a two-row control: a toolbar row with scope and tag-filter buttons, a sort label and combo
 * box, and a menu button, above a content widget that is created together with a wrapper view and
 * its organizer. The constructor stores the owner and host, creates the controller with this
 * control as its argument, builds the layout, subscribes to an owner event and then schedules a
 * first refresh. Toolbar clicks open popups or menus, and their selections write scope, tag or
 * sort state into the controller before calling one of its refresh methods. The toolbar takes the
 * top 30 units and the content widget the rest, recomputed on every bounds change; Dispose removes
 * the owner event subscription.
 */
using System;
using System.Collections.Generic;
using Ixlerio;
using WelreLio;
using WelreLio.___x___________xx_x_xx;
using WelreLio.___x___________xx_x_xx._xx____xx__xx_x_xx__xx__;
using Xwt;

namespace WelreLio.___x__xx_xx____x___x_xx_
{
    public class _xxxx__x____xxx___xx__x : Canvas, IToDoListControl
    {
        /// <summary>
        /// Created in the constructor before BuildLayout, because the layout reads its sort value
        /// and wires its handlers; most public methods here just forward to it.
        /// </summary>
        private _x_x_x_x_x__xxxxxxx_x___ _controller;

        private _x_xxxxxxxxx______x_x__ _host;

        private HBox _toolbar;

        private Widget _contentWidget;

        private ComboBox _sortComboBox;

        private ___xxxxx_x_xx_xxx_xxxx__ _menuButton;

        private ___xxxxx_x_xx_xxx_xxxx__ _scopeButton;

        private ___xxxxx_x_xx_xxx_xxxx__ _tagFilterButton;

        /// <summary>
        /// Only one of the two popups is open at a time, because each opening method closes both
        /// first.
        /// </summary>
        private ___x_x_x_x_x__x_x_x_x__ _tagFilterPopup;

        private __x__xx___xxx_x__xxx_xx _scopePopup;

        private const int HeaderHeight = 30;

        /// <summary>
        /// Assigned through the out parameter in BuildLayout; the Organizer property reads through
        /// it, so nothing may touch Organizer before that call.
        /// </summary>
        private Ixlerio.IIxlerioWrapperView _wrapperView;

        /// <summary>
        /// Backing field for the property declared after BuildLayout, whose setter pushes this
        /// value into the organizer.
        /// </summary>
        private bool _optionEnabled;

        public WelreLio.___x___________xx_x_xx._x_____xxx_x___xx_x_xxxx _xx_xx___x_____xxxx_xx_
        {
            get;
            private set;
        }

        public WelreLio.___x___________xx_x_xx._x__x___x_x_xx_____xx__x _x_x___x___xxx__x__x__x
        {
            get
            {
                return _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_;
            }
        }

        /// <summary>
        /// Order matters: the controller must exist before BuildLayout, and the owner event handler
        /// needs the organizer that BuildLayout creates, so it is subscribed afterwards.
        /// </summary>
        public _xxxx__x____xxx___xx__x(WelreLio.___x___________xx_x_xx._x_____xxx_x___xx_x_xxxx owner, _x_xxxxxxxxx______x_x__ host)
        {
            _xx_xx___x_____xxxx_xx_ = owner;
            _host = host;
            _controller = new _x_x_x_x_x__xxxxxxx_x___((object)this);
            BuildLayout();
            ((_x____x_xx_____xx_xx_x_)_xx_xx___x_____xxxx_xx_).__xx_xx_x__xxx_x___x._x___x_x__x__x_xx__ += new EventHandler(_xxxx_x_xxxxxxx__xx__x);
            ScheduleInitialRefresh();
        }

        private void ScheduleInitialRefresh()
        {
            // Passes 500 and a callback that runs the same handler used for the owner event, with
            // empty arguments, then calls a controller method, and returns false.
            _x__x___xxxxxx__x_xxxxxx._xxxx_x_xxx_x_x_x____x__(500, delegate
            {
                _xxxx_x_xxxxxxx__xx__x(this, EventArgs.Empty);
                _controller.___x____xx_x_x_x_xx_xx_();
                return false;
            });
        }

        /// <summary>
        /// Sets a boolean on the scope button when the controller holds a scope value, and on the
        /// tag-filter button when its tag collection has at least one entry.
        /// </summary>
        public void __xx___x__x_x_xxx______()
        {
            _scopeButton.____x_x_xx______x____xx = _controller._x___xx_x__x_x__x_x_xx_x.HasValue;
            _tagFilterButton.____x_x_xx______x____xx = _controller.___x__x_xxxx__x__xx_____.Count > 0;
        }

        /// <summary>
        /// Reads a settings object from the host, copies one of its values into two other fields,
        /// and applies the result to the organizer with false.
        /// </summary>
        public void _xxxx_x_xxxxxxx__xx__x(object sender, EventArgs e)
        {
            Ixlerio.__x_x__x__x_____xx_____._____xx___xx_xx_xx_xxx settings = _host._xxx_____x__xx___xxxx__._x__x_xx__xxx_xxxx_x_xx_();
            settings._xxxx_xx_x_x_____x__xx = settings.____xxxx___x_xxx______xx;
            settings._x___x__xxxx_x_x_xxxxxx_ = settings.____xxxx___x_xxx______xx;
            Organizer.__xx___xxxxx_x___x_xx__x(settings, false);
        }

        /// <summary>
        /// The flag is passed negated, so select true hands false to the owner's member along with
        /// the controller's list of ids.
        /// </summary>
        internal void ___x__x_x_x_____x__xxx__(bool select)
        {
            List<Guid> values = _controller._x_xxxx___xx__xxx_xxx__x();
            ((_x____x_xx_____xx_xx_x_)_xx_xx___x_____xxxx_xx_).______xxxxxx_x_xx_x_x_x_.____x_x__x_xx___x_xxx___(values, !select, false);
        }

        /// <summary>
        /// This method and the three after it only forward to the controller, two of them passing
        /// the given id unchanged.
        /// </summary>
        public void ____xx_x_xxxx__xx______x()
        {
            _controller._xx_x_xxxx_x_xxx__x___();
        }

        public void __xxx____xxx_x_xx_x__xx()
        {
            _controller._xxx____xxx__x_xxxx_x_x();
        }

        public void ___xx____x________x__xxx(Guid id)
        {
            _controller._x_x_x__xxx_xx____x_xx_(id);
        }

        public void ____x_xx_xx_x___x_x_x(Guid id)
        {
            _controller._______xxxxxxx____x_xx_x(id);
        }

        public Ixlerio.IIxlerioWrapperView ___x_xx_x_xxx__x___xxx_x
        {
            get
            {
                return _wrapperView;
            }
        }

        /// <summary>
        /// Reads through _wrapperView, so it throws if used before BuildLayout has assigned the
        /// wrapper view.
        /// </summary>
        private Ixlerio.IIxlerioOrganizer Organizer
        {
            get
            {
                return _wrapperView._x___x_x_x__xxxxx__xx__x;
            }
        }

        /// <summary>
        /// Packs the toolbar widgets from left to right in this order: scope button, tag-filter
        /// button, label, sort combo box, menu button. It then creates and configures the content
        /// area, wires events, and adds both children before the first layout pass.
        /// </summary>
        private void BuildLayout()
        {
            base.BackgroundColor = ___xx__x_x____x___x_x__._x____xx___x_xx_xxxxx__x;
            _toolbar = new HBox
            {
                Spacing = 0.0
            };
            _scopeButton = new ___xxxxx_x_xx_xxx_xxxx__(DecodeString("", "E,æ["), null)
            {
                VerticalPlacement = WidgetPlacement.Center,
                MinWidth = 24.0,
                MinHeight = 24.0,
                MarginLeft = 2.0
            };
            // On macOS each toolbar button also gets top and bottom margins of 4.
            if (WelreLio.Core.ClientInfo.IsMacOs)
            {
                ((Widget)_scopeButton).MarginTop = 4.0;
                ((Widget)_scopeButton).MarginBottom = 4.0;
            }
            _scopeButton._xxxxx__xx_x__x_x___x__ += new EventHandler<EventArgs>(OnScopeButtonClicked);
            _toolbar.PackStart((Widget)_scopeButton);
            _tagFilterButton = new ___xxxxx_x_xx_xxx_xxxx__(DecodeString("÷ÂÔúÍ§¤ºõ¦\u008C\u0083\u009C\u008Ai}:ROHWRMk\u0018<5\r\n\u000E\u0004SÊêäðÇÆÚÐ\u0092\u0082©¥±©\u0087\u0099\u0091¯bm?hqA", "àãÛ\u0003\u000EU"), null)
            {
                VerticalPlacement = WidgetPlacement.Center,
                MinWidth = 24.0,
                MinHeight = 24.0
            };
            if (WelreLio.Core.ClientInfo.IsMacOs)
            {
                ((Widget)_tagFilterButton).MarginTop = 4.0;
                ((Widget)_tagFilterButton).MarginBottom = 4.0;
            }
            _tagFilterButton._xxxxx__xx_x__x_x___x__ += new EventHandler<EventArgs>(OnTagFilterButtonClicked);
            _toolbar.PackStart((Widget)_tagFilterButton);
            _sortComboBox = new _x__x_xx_x__x_xxx_____x_
            {
                MarginRight = 5.0,
                MarginTop = 4.0,
                MarginBottom = 4.0
            };
            if (WelreLio.Core.ClientInfo.IsMacOs)
            {
                ((Widget)_sortComboBox).WidthRequest = 130.0;
            }
            _sortComboBox.Items.Add(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", "\u0087ýÖj"), 0));
            _sortComboBox.Items.Add(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("\u0012\">:.\u0017D5\u0019\u000BãÀûÿËÏÙÒÚ", "k6WG/U\u0083é"), 0));
            // The combo index is the controller's sort value minus one, and OnSortSelectionChanged
            // adds the one back, so index 0 maps to value 1 and index 1 to value 2 for the two
            // items added above.
            _sortComboBox.SelectedIndex = (int)(_controller.___x_xx__x_xxx_xxx_xxx - 1);
            _sortComboBox.SelectionChanged += new EventHandler(OnSortSelectionChanged);
            // The label text is a localized string followed by a decoded suffix.
            _toolbar.PackStart((Widget)new ___xx__x_xx__xxxx__x(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", "Q@\u0099%ÓÏtD_rbïúgA\u000BÄ^"), 0) + DecodeString("X", "\u008Bí È"))
            {
                MarginLeft = 5.0,
                MarginRight = 5.0
            });
            _toolbar.PackStart(_sortComboBox);
            _menuButton = new ___xxxxx_x_xx_xxx_xxxx__(DecodeString("~Y]}4,=5L-\u0015\u0004\u0015ñãã´èÅÎÑØ·å\u0091¶\u008D\u008A\u008F\u009B\u0098F~fmOI\0T_7#>6,H\u001D\u001A\u001C", "É@\u0083\u009C·Û"), null)
            {
                ____x_x_xx______x____xx = false,
                VerticalPlacement = WidgetPlacement.Center,
                MinWidth = 24.0,
                MinHeight = 24.0,
                ___x__xx______xx_xx___x_ = true
            };
            if (WelreLio.Core.ClientInfo.IsMacOs)
            {
                ((Widget)_menuButton).MarginTop = 4.0;
                ((Widget)_menuButton).MarginBottom = 4.0;
            }
            _menuButton._xxxxx__xx_x__x_x___x__ += new EventHandler<EventArgs>(OnMenuButtonClicked);
            _toolbar.PackStart((Widget)_menuButton);
            AddChild(_toolbar);
            // The content widget comes back together with the wrapper view through the out
            // parameter; every Organizer access below depends on this call.
            _contentWidget = _xxxxxxxx_xx__x___xx_x__._xx__x___x_x_xx___xxx__._xx__xxx_x_x__x___x((Ixlerio.____x_x___xx_x__xx____)1, onlyAnnotations: true, out _wrapperView);
            _____x_xxxx_x__xxx___._xx___xxx_x___xx___x_x_(Organizer);
            Organizer.___xxx__xx_xx_x__xx_xx.__x_xx__x_x_____xxx = (Ixlerio.____x_xx____xxxxxx___x.___x__x_____x_xx_xx___)2;
            // Set to the negation of the owner's boolean result.
            Organizer.___xxx__xx_xx_x__xx_xx.__xx_xxxx____x_xxxxxxxx = !((_x____x_xx_____xx_xx_x_)_xx_xx___x_____xxxx_xx_).____xx_xxx__xxxxxx_x_();
            Organizer._xx_x__x____x_xx___xx_xx = 90;
            Organizer.__xx___xxxxx_x___x_xx__x(_host._xxx_____x__xx___xxxx__.____x__x_xxxx______x_xxx.__x__x___xxxxxxxxx___x_, false);
            Organizer._xx__xx_x____x_x_xxxxx(15, 5, 10, 10);
            // Assigning through the property, not the field, runs its setter, which writes to the
            // organizer; it must therefore follow the organizer setup above.
            _xxxx_x_xx_____x____x__x = true;
            Organizer.__x_x___xxx____x__xx___x += new EventHandler(OnOrganizerSettingsChanged);
            Organizer.__x__x___x__xxx_x_x_x_x_ += new EventHandler(OnOrganizerReset);
            _wrapperView.____x___xx_x___xxxxx___ += new EventHandler<Ixlerio.__x_x__x__x_____xx_____._xxxxxxx_x_xx_xx_xx__>(OnWrapperViewEvent);
            // The wrapper view's event goes straight to a controller handler, and the next line
            // routes an event of a controller member back into the controller itself.
            _wrapperView.___x__x_xxxxxx__xxx_x__ += new EventHandler<Ixlerio.__x_x__x__x_____xx_____.__x_xx__x__x_xxxxx__x_x_>(_controller._x_x_______xxx_xxxxxx___);
            _controller._x_x___x__xx___x___x_xxx._______xx__xxx_x_xx___ += new EventHandler<Ixlerio.____x_xx____xxxxxx___x.__xx__x_xxx_xx____xxxx_>(_controller._xx____x____x_x_x_x_);
            // Hands the context-menu method below to the wrapper view as a method group, so the
            // view can call it with coordinates and an item.
            _wrapperView._xx__x_xx_xxx__xx_x___xx = _xx_x_x____x_x_x___xxx_;
            AddChild(_contentWidget);
            LayoutChildren();
        }

        /// <summary>
        /// The setter writes two organizer flags from the stored value and three flags on a shared
        /// object. Example: with the value false, the first flag off and the second on, the first
        /// organizer flag becomes false; it is true whenever the first flag is on. The second
        /// organizer flag is true only when the value is false and the third flag is on.
        /// </summary>
        public bool _xxxx_x_xx_____x____x__x
        {
            get
            {
                return _optionEnabled;
            }
            set
            {
                _optionEnabled = value;
                if (_xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._x_x__xxx_____xx___x__x)
                {
                    Organizer.___xx__x___xxx_____x_xx_ = true;
                }
                else
                {
                    Organizer.___xx__x___xxx_____x_xx_ = (_xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._xxx_xxx__x_x_x_x___x_x ? _optionEnabled : false);
                }
                Organizer.__x___x____x_______x__x_ = !_optionEnabled && _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._xxxx__xx____x_x_xx_x___;
            }
        }

        /// <summary>
        /// Uses the same zero-based index as the combo box, one less than the controller's sort
        /// value.
        /// </summary>
        public void _x__x_x__x___xx___x___xx(int index)
        {
            _sortComboBox.SelectedIndex = index;
        }

        /// <summary>
        /// Shifts the given point from content-widget coordinates into this canvas by adding the
        /// content's ParentBounds offset, then subtracts a wrapper view value from y. Example: y 5
        /// with the content at Y 30 gives 35 before that subtraction. Menu items are built for the
        /// item and shown on the content widget's parent at that point.
        /// </summary>
        public void _xx_x_x____x_x_x___xxx_(float x, float y, Ixlerio.____x_xx____xxxxxx___x.___x__x_xx__x_____x__x_ item)
        {
            Rectangle parentBounds = _contentWidget.ParentBounds;
            x += (float)parentBounds.X;
            y += (float)parentBounds.Y;
            y -= _wrapperView._x____x_x_xxxxxxxxxxx_;
            List<MenuItem> list = __xxx_x______xx_x__x____.__x___x__xx_x_x_x__x__x_(item, Organizer);
            __xxx_x______xx_x__x____.___xx__xx_xxx_x_x_x_x(_contentWidget.Parent, x, y, list);
        }

        /// <summary>
        /// XORs each character with a mask built from the key, and because XOR undoes itself the
        /// same call both encodes and decodes.
        /// </summary>
        private static string DecodeString(string data, string key)
        {
            // Only the first four key characters are summed, and the cast to char keeps the sum in
            // 16 bits.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = data.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // The mask (seed + 7i) % 255 stays between 0 and 254. Example: seed 10 gives masks
                // 10, 17 and 24 for the first three characters.
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }

        /// <summary>
        /// Recomputes both child rectangles each time the canvas is resized.
        /// </summary>
        protected override void OnBoundsChanged()
        {
            base.OnBoundsChanged();
            LayoutChildren();
        }

        /// <summary>
        /// Gets a path from a shared helper, a localized default name and an export format built
        /// from two shared values. It then runs the export with askColor true, and when that
        /// finishes it passes the same path and format to the wrapper view.
        /// </summary>
        public void _x_xx_xxxxx___x_____x___()
        {
            string text = _xxxxxxxx_xx__x___xx_x__.___xxxx_xx_xxx_xxx___xxx._xxxx_x_xxx__x__x___x_x(DecodeString("º\u008C\u0098Ü\u0088rn`a2SNW", "?æHnPVk"));
            string defaultName = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("´`aaAtJO]Nn\u0013!\u00113/\u0003\u0002\u000C", "¿Ê¢Ì¤"), 0);
            Ixlerio.____x_xx____xxxxxx___x._x__x_x__x___x__x_xx_xx exportFormat = Ixlerio.____x_xx____xxxxxx___x.__x_xxxx__xx___x_x_x_xx_._x__xxxxxxxx____xxxxxxx(_xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.__x____xxx__x__xx____xx, _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._xx_____x__xxx_xx__xx_);
            _xxxx____x_xx_xx_xxxx___(defaultName, text, askColor: true, delegate
            {
                _wrapperView.__x_xx_x_x___xxx_xxxxxxx(text, exportFormat);
            });
        }

        /// <summary>
        /// Builds an exporter from a controller member, copies one organizer value into it and
        /// applies the organizer's settings with askColor. It posts a task with a localized title
        /// to a shared object, computes the format, and starts the export with the path, name,
        /// format, 75 and false. The progress callback updates and reposts the task, and the
        /// completion callback sets its state to 1, reposts it and runs onCompleted when it is not
        /// null.
        /// </summary>
        internal void _xxxx____x_xx_xx_xxxx___(string defaultName, string path, bool askColor, Action onCompleted)
        {
            Ixlerio.__x_x__x__x_____xx_____._x_xx_x_x_xx_x___x_x_ exporter = Ixlerio.__x_x__x__x_____xx_____._x_xx_x_x_xx_x___x_x_.__xx__x__xxx___x_x__x_x(_controller._x_x___x__xx___x___x_xxx);
            ((Ixlerio.__x_x__x__x_____xx_____._xx_____x__x_xx____x)exporter)._xxxx___x___x_x_x_x_x = Organizer._xxxx___x___x_x_x_x_x;
            ((Ixlerio.__x_x__x__x_____xx_____._xx_____x__x_xx____x)exporter).__xx___xxxxx_x___x_xx__x(Organizer.__x__x___xxxxxxxxx___x_, askColor);
            WelreLio._xx__x_x__xx_x___x_xx_.____xxxxxxxxx_x_xx___xxx task = WelreLio._xx__x_x__xx_x___x_xx_.____xxxxxxxxx_x_xx___xxx._____x__x__x__xx_xxx__x_(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("ÏçûóîáÏÛÍ¯µà\u0090¤\u0093\u0085\u0083\u008CiiiExE", ""), 0), ((_x____x_xx_____xx_xx_x_)_xx_xx___x_____xxxx_xx_).___x_______x__x__xxxx___, (WelreLio._xx__x_x__xx_x___x_xx_.____xxxxxxxxx_x_xx___xxx._xxxx___x___xx_x__xxx_x_)0, (WelreLio._xx__x_x__xx_x___x_xx_.__xx_x_x_x_xxxxxx_x_x_x)1);
            _xxxxxxxx_xx__x___xx_x__.___x_xxx_x__xx_xxxxx_xx._xx____x____xx_xx___x__x(task);
            Ixlerio.____x_xx____xxxxxx___x._x__x_x__x___x__x_xx_xx format = Ixlerio.____x_xx____xxxxxx___x.__x_xxxx__xx___x_x_x_xx_._x__xxxxxxxx____xxxxxxx(_xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.__x____xxx__x__xx____xx, _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._xx_____x__xxx_xx__xx_);
            exporter.__x__x__xx_xx__xx___xxx(path, defaultName, _xx_x__xxxx_xx__x_xxxxx_.__xxx__x__xx_________xx_, format, 75, false, delegate(int page, float progress)
            {
                // Progress is scaled to a percentage and truncated, so 0.456 becomes 45.
                task._x_xxx__x__xxxx__xxx_xxx = (int)(progress * 100f);
                _xxxxxxxx_xx__x___xx_x__.___x_xxx_x__xx_xxxxx_xx._xx____x____xx_xx___x__x(task);
                // Also writes the page number and percentage to the console, using decoded text
                // fragments and a decoded number format.
                Console.WriteLine(DecodeString("", "T<à:m\u0097Oþ©o\u0005½8") + $"{page}" + DecodeString("\\óëöýì\u0086\u0085", "") + (progress * 100f).ToString(DecodeString("2²", "Î\u0082WÓ\u0019\u000B")) + DecodeString("\u000C\u0019", "©×OX\u009D0ì\u0003Ú\u0099¡^+1"));
            }, delegate
            {
                task.__xx_______xxx__xx__x__ = (WelreLio._xx__x_x__xx_x___x_xx_.____xxxxxxxxx_x_xx___xxx._xxxx___x___xx_x__xxx_x_)1;
                _xxxxxxxx_xx__x___xx_x__.___x_xxx_x__xx_xxxxx_xx._xx____x____xx_xx___x__x(task);
                onCompleted?.Invoke();
            });
        }

        /// <summary>
        /// The toolbar rectangle is the full bounds with height 30, and the content rectangle sets
        /// its top to 30 and subtracts 30 from its height. Example: bounds 400 high give a 30-unit
        /// toolbar and a 370-unit content area.
        /// </summary>
        private void LayoutChildren()
        {
            Rectangle bounds = base.Bounds;
            Rectangle value = bounds;
            value.Height = 30.0;
            Rectangle bounds2 = bounds;
            bounds2.Top = 30.0;
            bounds2.Height -= 30.0;
            _x___x__xx_xx_xxx_x_xx__._xx_xxx__x_x_xxxxxxx____(this, _toolbar, value);
            _x___x__xx_xx_xxx_x_xx__._xx_xxx__x_x_xxxxxxx____(this, _contentWidget, bounds2);
        }

        /// <summary>
        /// Forwards to a host method.
        /// </summary>
        public void ____x__x_xx__xx____x____()
        {
            _host._x_xx_x__x_xxxxx__x__xx_();
        }

        /// <summary>
        /// Passes a member of the event data to a static call with withDrag true, then sets a flag
        /// on the event data to true.
        /// </summary>
        private void OnWrapperViewEvent(object sender, Ixlerio.__x_x__x__x_____xx_____._xxxxxxx_x_xx_xx_xx__ e)
        {
            _x__x___xxxxxx__x_xxxxxx.__x__xxx___x_xxxxxx(e._x_xxx_xx____xx__x_xx___, withDrag: true);
            e.__xxxxx_x_xxx__x___x___ = true;
        }

        /// <summary>
        /// Hides and disposes each popup that exists and is not yet disposed; a null or already
        /// disposed popup is skipped, so calling this repeatedly is harmless.
        /// </summary>
        public void _xx__x_____x____x_x_x___()
        {
            if (_tagFilterPopup != null && !((XwtComponent)_tagFilterPopup).IsDisposed)
            {
                ((WindowFrame)_tagFilterPopup).Hide();
                ((System.ComponentModel.Component)_tagFilterPopup).Dispose();
            }
            if (_scopePopup != null && !((XwtComponent)_scopePopup).IsDisposed)
            {
                ((WindowFrame)_scopePopup).Hide();
                ((System.ComponentModel.Component)_scopePopup).Dispose();
            }
        }

        /// <summary>
        /// Opens a tag popup 300 wide at the tag button's position, in multi-select mode and seeded
        /// with the controller's tag collection. Each selection with a positive count adds or
        /// removes that tag's id depending on a flag, then refreshes through the controller. The
        /// popup stays open across selections and is disposed by its close callback.
        /// </summary>
        public void __xxx_x_x__x_xx__xx_xxx()
        {
            _xx__x_____x____x_x_x___();
            Rectangle position = __x__xxx_______x_xx_xxx_._x_x_xx__xx___x_x_xx_xx(_tagFilterButton);
            position.Width = 300.0;
            _tagFilterPopup = new ___x_x_x_x_x__x_x_x_x__(_host, position, ((Widget)_tagFilterButton).ParentWindow, _xx_xx___x_____xxxx_xx_, _controller.___x__x_xxxx__x__xx_____, multiSelect: true, onlyAnnotations: false, null);
            _tagFilterPopup.____x__xxxx____x_x_x__ += new EventHandler<_x__x_xx_x_xxxxxxx_x_x_x>(delegate(object sender, _x__x_xx_x_xxxxxxx_x_x_x e)
            {
                if (e.__xxxxxx_x__x_xx__xxx_x_ > 0)
                {
                    if (e._x___xx_xx__xxxxx___x__.__xx_x_x_x__xxxxx____xx)
                    {
                        _controller.___x__x_xxxx__x__xx_____.Add(e._x___xx_xx__xxxxx___x__._x_xxxx_x___xxxx_x_xx_x.Id);
                    }
                    else
                    {
                        _controller.___x__x_xxxx__x__xx_____.Remove(e._x___xx_xx__xxxxx___x__._x_xxxx_x___xxxx_x_xx_x.Id);
                    }
                    _controller._x__xxx_x___xx_xxx_xxx_();
                }
            });
            _tagFilterPopup.___x_xx___x_xx_xx__xx__x = delegate
            {
                ((System.ComponentModel.Component)_tagFilterPopup).Dispose();
            };
        }

        /// <summary>
        /// Opens a scope popup 300 wide at the scope button's position. A selected id of Guid.Empty
        /// clears the controller's scope to null, and any other id becomes the scope. Unlike the
        /// tag popup, this one disposes itself after a single selection and then refreshes the
        /// controller.
        /// </summary>
        public void _____xxxxxxxx_x_x__xx_x_()
        {
            _xx__x_____x____x_x_x___();
            Rectangle position = __x__xxx_______x_xx_xxx_._x_x_xx__xx___x_x_xx_xx(_scopeButton);
            position.Width = 300.0;
            _scopePopup = new __x__xx___xxx_x__xxx_xx(_host, position, ((Widget)_scopeButton).ParentWindow, _xx_xx___x_____xxxx_xx_, _controller._x___xx_x__x_x__x_x_xx_x, true, false, null);
            _scopePopup.____x__xxxx____x_x_x__ += new EventHandler<_x__x_xx_x_xxxxxxx_x_x_x>(delegate(object sender, _x__x_xx_x_xxxxxxx_x_x_x e)
            {
                if (e.__xxxxxx_x__x_xx__xxx_x_ > 0)
                {
                    if (e._x___xx_xx__xxxxx___x__._x_xxxx_x___xxxx_x_xx_x.Id != Guid.Empty)
                    {
                        _controller._x___xx_x__x_x__x_x_xx_x = e._x___xx_xx__xxxxx___x__._x_xxxx_x___xxxx_x_xx_x.Id;
                    }
                    else
                    {
                        _controller._x___xx_x__x_x__x_x_xx_x = null;
                    }
                    ((System.ComponentModel.Component)_scopePopup).Dispose();
                    _controller._x__xxx_x___xx_xxx_xxx_();
                }
            });
            // The close callback checks IsDisposed first, because a selection may already have
            // disposed the popup.
            _scopePopup.___x_xx___x_xx_xx__xx__x = delegate
            {
                if (!((XwtComponent)_scopePopup).IsDisposed)
                {
                    ((System.ComponentModel.Component)_scopePopup).Dispose();
                }
            };
        }

        /// <summary>
        /// A new delegate for the same method on the same instance compares equal, so the -=
        /// removes the handler added in the constructor.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            ((_x____x_xx_____xx_xx_x_)_xx_xx___x_____xxxx_xx_).__xx_xx_x__xxx_x___x._x___x_x__x__x_xx__ -= new EventHandler(_xxxx_x_xxxxxxx__xx__x);
        }

        private void OnScopeButtonClicked(object sender, EventArgs e)
        {
            _____xxxxxxxx_x_x__xx_x_();
        }

        private void OnTagFilterButtonClicked(object sender, EventArgs e)
        {
            __xxx_x_x__x_xx__xx_xxx();
        }

        private void OnSortSelectionChanged(object sender, EventArgs e)
        {
            // Adds one to the zero-based index to get the controller's sort value, then asks the
            // controller to apply it.
            _controller.___x_xx__x_xxx_xxx_xxx = (WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._x_xxx____xx______xxxxx)(_sortComboBox.SelectedIndex + 1);
            _controller._x__xx__x_x_______x__xx();
        }

        private void OnMenuButtonClicked(object sender, EventArgs e)
        {
            Menu menu = __xxx_x______xx_x__x____._xx_x___x_x__xx_x__xx__x(_menuButton);
            // Only on Windows does the button keep its boolean set to true while the menu is open,
            // resetting it when the menu's Closed event fires.
            if (WelreLio.Core.ClientInfo.IsWindows)
            {
                _menuButton.____x_x_xx______x____xx = true;
                menu.Closed += delegate
                {
                    _menuButton.____x_x_xx______x____xx = false;
                };
            }
        }

        private void OnOrganizerSettingsChanged(object sender, EventArgs e)
        {
            // Syncing through the property reruns its setter, so the organizer flags are
            // recomputed from the organizer's own setting before the static call with this
            // control.
            _xxxx_x_xx_____x____x__x = Organizer.___xxx__xx_xx_x__xx_xx.__xx_xxxx____x_xxxxxxxx;
            __xxx_x______xx_x__x____.__xx___x___xx_xxxxxxxxx_(this);
        }

        private void OnOrganizerReset(object sender, EventArgs e)
        {
            // After an organizer reset the option is switched back on, which also reruns the
            // setter's organizer updates.
            _xxxx_x_xx_____x____x__x = true;
        }
    }
}
