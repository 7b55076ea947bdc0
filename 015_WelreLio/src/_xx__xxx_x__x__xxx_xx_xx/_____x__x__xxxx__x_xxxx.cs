/*
 * A rounded popup window where the user types text that becomes new or linked thoughts, or a type
 * or tag name, for a host thought, depending on the ThoughtKind passed in. The constructor builds
 * the layout, wires events and configures the text box, then for a Child relation preselects the
 * host thought as link type or tag. For Normal kind, a toggle opens a lower row with a link-type
 * button and a tags button; their popups update linkTypeId, selectedTags, the button labels and
 * the text box colors. The window height follows the height the text box reports. Dispose commits
 * the input, raises the public handler and stores the lower-part state.
 */
using WelreLio.Design;
namespace WelreLio._xx__xxx_x__x__xxx_xx_xx {
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Text;
	using Ixlerio;
    using WelreLio;
    using WelreLio.__xx__x___x_xxxx____x_x;
    using WelreLio.____x___xxxxx_x_xx_xxxx;
	using Xwt;
	using BrainModel = WelreLio.__xx__x___x_xxxx____x_x._xxxx_x__x_xx___x_xx____;
	using BrainColor = WelreLio._x_x__xx__x_x_x__xxxx_xx.___x__xx_xxxx___x_xx___;
	using Localizer = WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x;
	using Logging = WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__;
	using Platform = WelreLio.____x___xxxxx_x_xx_xxxx.ApplicationInfo;
	using Relation = WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._x__x__xxxx__x_x_;
	using SuggestionMode = WelreLio.__xx__x___x_xxxx____x_x.SuggestionMode;
	using Thought = WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__x_____x_x__xx_x___;
	using ThoughtKind = WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__x___x_xx__xxx_xx___x_x;
	using ThoughtResult = WelreLio.____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x.__xx_x___x_x__x__x__x_x;
	using ThoughtResultBase = WelreLio.____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x.___xx______x__xx_x_x_x_<WelreLio.____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x.__xx_x___x_x__x__x__x_x>;
	using ThoughtTextBox = WelreLio._xx__xxx_x__x__xxx_xx_xx._x_x_x___xx__x___xxxx_x_._xxxx__xxx_x_xx__xx__;

    /// <summary>
    /// Instances are single-use: disposing runs CommitInput, so closing the window is also how the
    /// input is submitted.
    /// </summary>
    public class _____x__x__xxxx__x_xxxx : WelreLio.___x____x_x__x_x_x__xxx_.RoundedPopupWindow, CancellableDialog {
        /// <summary>
        /// Raised from Dispose after CommitInput has run, with EventArgs.Empty, so a listener can
        /// already read the results list.
        /// </summary>
        public EventHandler ___xxxx_x_xx_xxx__x__xxx;
		
        /// <summary>
        /// The steps run in a fixed order. BuildLayout creates the text box, buttons and rows that
        /// WireEvents and ConfigureTextBox attach to, and ConfigureTextBox resets the button
        /// labels, so it must run before SetLinkType or AddTag below. The default colors are read
        /// before UpdateColors uses them.
        /// </summary>
        public _____x__x__xxxx__x_xxxx(_x_xx_x_xx_x_x__x__xxxx host, Guid thoughtId, Relation relation, ThoughtKind kind) 
			: base(host) {
			
			this.host = host;
            this.thoughtId = thoughtId;
            this.relation = relation;
			this.kind = kind;
			// This reads a stored value that Dispose writes back, so the lower-part visibility
			// carries over to the next dialog. It is assigned to the field, not the property, so
			// UpdateLowerPart runs only when BuildLayout calls it.
			showLowerPart = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._xxx___x_x_xx____x__xx_;
			
			BuildLayout();
			WireEvents();
			ConfigureTextBox();
			
			// Starts empty; CommitInput appends each thought it creates or finds here.
			___x______x_xxxxx__x_x__ = new List<Thought>();
			
			// These defaults apply whenever no link type color is set; UpdateTextColor and
			// UpdateBackgroundColor choose between them.
			var parent = Brain.__xx_xxxx_xx___x_x_x_xx._x____xx_x__x__xxx_x___;
			defaultTextColor = parent.____x_xx_xx_______x_x__x._x_x_xx___xx_xx___xxx__;
			defaultBackgroundColor = parent.____x_xx_xx_______x_x__x.__x___x__x_x_xx_xxx_x_xx;
			
			UpdateColors();

			if (relation == Relation.Child) {
				// For a Child relation the host thought decides the preset: a Type thought becomes
				// the fixed link type, and a Tag thought goes into selectedTags.
				var thought = host.__xx_x___x__x__x____xx._xxxxx_x_x_x______xx__(thoughtId).Thought;
				if (thought.Kind == ThoughtKind.Type) {
					SetLinkType(thoughtId);
					// Disabled so a link type taken from the host thought cannot be replaced from
					// the popup.
					linkTypeButton.Sensitive = false;
					
				} else if (thought.Kind == ThoughtKind.Tag) {
					AddTag(thoughtId);
				}
			}
        }
        
        public Relation _x_x__xxxxxx_xx_x_x_xxxx {
            get { return relation; }
        }
        
        public ThoughtKind __xx_x_xx___xx__xx_xx_x_ {
            get { return kind; }
        }

        /// <summary>
        /// The list constructor chains to the single-id one with thoughtIds[0], so the list must be
        /// non-empty or indexing throws. thoughtIds is assigned only after that constructor has
        /// finished. CommitInput uses the whole list only for Type and Tag kinds, and only when it
        /// holds more than one id.
        /// </summary>
        public _____x__x__xxxx__x_xxxx(_x_xx_x_xx_x_x__x__xxxx host, List<Guid> thoughtIds, Relation relation, ThoughtKind kind) : this(host,
            thoughtIds[0], relation, kind) {
            this.thoughtIds = thoughtIds;
        }
        
        #region Initialization
		
        /// <summary>
        /// The scale is a font size divided by baseFontSize (16), floored at 1. A size of 16 or
        /// less gives a width of 320, and a size of 24 gives 1.5 × 320 = 480.
        /// </summary>
        private void BuildLayout() {
			var height = System.Math.Max(1, _x__x__x___x_x__xxxx_x.__xx_x__xxxxx_x_x__x_x__._xxxxx__x__x____xxxxxxx_ / baseFontSize);
            Width = System.Math.Round(320 * height);

            // Starting height only; UpdateHeight replaces it once the text box reports its height.
            Height = 56;
			
            var content = new VBox { Spacing = 0, Margin = 0, ExpandVertical = false, };
            Content = content;
			
            var inputRow = new HBox { MarginTop = Platform.IsMacOs ? 6 : 5, };
            content.PackStart(inputRow);
			
			if (Platform.IsMacOs) {
				inputRow.Spacing = 6;
			}
			else {
				inputRow.Spacing = 3;
			}
			
			__xx__x___xx____x_____x = new ThoughtTextBox(host, ThoughtTextBox._xxxxxx__x__xxx__x._xxxx__x__x___x___, false, true, false, false, false, false, false, false, false);
			__xx__x___xx____x_____x._xxxxxx_x__xx_xxxxx = -8;
			// For Type and Tag kinds the placeholder text is set later, through the helper with
			// UpdateDelay (50). Normal kind gets its placeholder from UpdateLowerPart.
			_x_x_x___x__x_xx__xx__x._x_x__x_xx_x_xxxx___xx_x(UpdateDelay, ()=> {
				if (kind == ThoughtKind.Type) {
					__xx__x___xx____x_____x._xx__xxxx_xx_x__x__x_x_x = Localizer.GetText(Unscramble("", ""), 0, false);
				
				} else if (kind == ThoughtKind.Tag) {
					__xx__x___xx____x_____x._xx__xxxx_xx_x__x__x_x_x = Localizer.GetText(Unscramble("$\u000E\u000F\u0019\u0013ä¤ÒêúÇÙÑïª¦¥°¶\u0091Â§\u0092m|w\u007FjqMTt %*", ""), 0, false);
				}
				return false;
			});

            ((Widget)__xx__x___xx____x_____x).WidthRequest = Width - 16;
            ((Widget)__xx__x___xx____x_____x).MarginLeft = 8;
			
            // Uses the same font size as the width scale, floored at minFontSize (14).
            var font = Xwt.Drawing.Font.FromName(_x__x__x___x_x__xxxx_x.__xx_x__xxxxx_x_x__x_x__.______xx_____xxxxxxx_xx.__xx_xxxx_xx___x_x_x_xx._x____xx_x__x__xxx_x___._x_xx_xx_____x_x______xx).WithSize(System.Math.Max(minFontSize, _x__x__x___x_x__xxxx_x.__xx_x__xxxxx_x_x__x_x__._xxxxx__x__x____xxxxxxx_));
            __xx__x___xx____x_____x.Font = font;
			
            // The reported height is stored in textHeight so that UpdateLowerPart can also call
            // UpdateHeight. Resizing is skipped once the window is disposed, because this event
            // can still fire during teardown.
            __xx__x___xx____x_____x.__x____x_xx_xx_xx__x_x += (sender, e) => {
                textHeight = e._xxx__xx_xxxx_x__xx_xx__;
					
				if (!IsDisposed) {
					UpdateHeight();
				}
            };
            inputRow.PackStart(__xx__x___xx____x_____x);
			
            // Starts hidden; UpdateLowerPart shows it only for Normal kind with the lower part
            // open.
            optionsRow = new HBox { VerticalPlacement = WidgetPlacement.Center, MarginTop = 6, Visible = false, };
			if (Platform.IsMacOs) {
				((Widget)optionsRow).HeightRequest = 24;
			}
            content.PackStart(optionsRow);
			
			// The buttons use 80% of the row's font size; a 15-point row font gives 12.
			var buttonFont = ((Widget)inputRow).Font.WithSize (((Widget)inputRow).Font.Size * 0.8);
			// ButtonWidth is derived from Width, so Width must be set first, as it is at the top
			// of this method.
			linkTypeButton = new __xxx_____x___x_xx_xx_x { Font = buttonFont, MarginLeft = ButtonMargin, MinWidth = ButtonWidth, WidthRequest = ButtonWidth, };
            optionsRow.PackStart(linkTypeButton);
			
            tagsButton = new __xxx_____x___x_xx_xx_x { Font = buttonFont, MarginRight = ButtonMargin, MinWidth = ButtonWidth, WidthRequest = ButtonWidth, };
            optionsRow.PackStart(tagsButton);
			
			// When this static flag is false, both buttons are hidden and a label and a link
			// button take their place in the options row. Clicking the link calls a static method
			// with null and false.
			if (!__x____x__x_xx_xxxx_xxx._x__x_x__xxx_x_xx______) {
                tagsButton.Visible = false;
                linkTypeButton.Visible = false;
                optionsRow.PackStart(new _xxx__xxx__x_xx_xx_x(Localizer.GetText(Unscramble("ãÞÖß\u0084¬¦¢´\u008B\u0085Ü\u00ADxxje\\JOfX'4\u0007;\u000C\u0011\u0005", ""), 0, false)) { MarginBottom = 2, MarginLeft = 5, });
				
				var upgradeLink = new _xx_x_x_x_____x_xxxx__x_(__x____x__x_xx_xxxx_xxx._x_x_xxxxxxxx__x__x_x_x.___x___xx_xx_xxxxxx__xxx(Unscramble("»\u009E\u0098G~rsO\u0006kSN/?=)N.\u0003\u0014\u001Bæù¿ÈíÉ\u0083ÄÕ¥", "")), ButtonStyle.Flat);
				upgradeLink._xx__xxxx_xxx_x_xxxx__x += (sender, e) => {
					__x____x__x_xx_xxxx_xxx._x_xxx_xxxx_x__x_x_____(null, false);
				};
                optionsRow.PackStart(upgradeLink);
			}
			
			// Visible only for Normal kind, so Type and Tag dialogs never offer the lower part.
			toggleRow = new HBox() { HeightRequest = 18, Visible = IsNormalKind, MarginTop = 8 };
            content.PackStart(toggleRow);
			
            toggleRow.PackEnd(lowerPartToggle);
			
            // Flips the public property, whose setter calls UpdateLowerPart only when the value
            // actually changes.
            lowerPartToggle._xx__xxxx_xxx_x_xxxx__x += (sender, e) => {
                __xxxx__x___x__x_xxxx_xx = !__xxxx__x___x__x_xxxx_xx; 
            };

            // Called last because it uses lowerPartToggle, optionsRow, toggleRow and the text box,
            // all created above.
            UpdateLowerPart();
        }

        /// <summary>
        /// Attaches the two button click handlers, then a text box handler that rewrites the text
        /// each time that event fires.
        /// </summary>
        private void WireEvents() {
            WireTagsButton();
            WireLinkTypeButton();
            __xx__x___xx____x_____x._x_xxx_x_xxxx_x__x_x_x += (sender, e) => {
                // When the text contains the marker, it is split on '\n' and each line is trimmed.
                // The lines are then joined with a separator, so " a \n b " becomes "a",
                // separator, "b". The rewritten text replaces the text box's content.
                if (__xx__x___xx____x_____x.__xx______x____xx_xx_x__.Contains(UnscrambleText("m", "¦c£¹-Õí¿ô+"))) {
                    string[] lines = __xx__x___xx____x_____x.__xx______x____xx_xx_x__.Split('\n');
                    var builder = new StringBuilder();
                    int count = 0;
                    foreach (string line in lines) {
                        // The separator goes only between lines, never before the first line.
                        if (count > 0) {
                            builder.Append(UnscrambleText("8*", "\u001BÒÌH\u0012\u0016²î¶¶Q"));
                        }
                        builder.Append(line.Trim());
                        count++;
                    }
                    __xx__x___xx____x_____x.__xx______x____xx_xx_x__ = builder.ToString();
                }
                // A second check on the possibly rewritten text removes every occurrence of one
                // string.
                if (__xx__x___xx____x_____x.__xx______x____xx_xx_x__.Contains(UnscrambleText("þ", "m|g¢"))) {
                    __xx__x___xx____x_____x.__xx______x____xx_xx_x__ = __xx__x___xx____x_____x.__xx______x____xx_xx_x__.Replace(UnscrambleText("Õ", "K\u000E1NÁ$ë\u0090"), "");
                }
            };
        }

        /// <summary>
        /// Links the text box to thoughtId and picks its suggestion source: Types, Tags, or
        /// Thoughts for Normal and any other kind.
        /// </summary>
        private void ConfigureTextBox() {
            __xx__x___xx____x_____x._x__x____xxxx_x_x_xx___x = thoughtId;
            if (kind == ThoughtKind.Type) {
                __xx__x___xx____x_____x.___xxxx_xxx_xxx_x_x_xx_ = SuggestionMode.Types;
            } else if (kind == ThoughtKind.Tag) {
                __xx__x___xx____x_____x.___xxxx_xxx_xxx_x_x_xx_ = SuggestionMode.Tags;
            } else {
                __xx__x___xx____x_____x.___xxxx_xxx_xxx_x_x_xx_ = SuggestionMode.Thoughts;
            }
            // This text box event closes the window, and Dispose then commits the input.
            __xx__x___xx____x_____x.__x_x_x__xx_xxxxxxxx___ += (sender, e) => {
                Dispose();
            };
            __xx__x___xx____x_____x.__x_xxxx__x_xxxxx_xx_xxx(1024);
            // Fallback labels. SetLinkType and UpdateTagsLabel replace them once a link type or
            // tags are chosen.
            linkTypeButton.Label = noLinkTypeText;
            tagsButton.Label = tagsText;
        }

        /// <summary>
        /// HeightAdjust is added in UpdateHeight and also passed, negated, as HeightAdjustment.
        /// MinTextHeight floors the reported text height. LowerPartHeight feeds the text box
        /// padding. UpdateDelay defers the placeholder updates.
        /// </summary>
        const int HeightAdjust = 18;
        const int MinTextHeight = 20;
        const int LowerPartHeight = 24;
        const int UpdateDelay = 50;

        /// <summary>
        /// Platform pixel offsets. ExtraHeight is added to the window height, TextBoxPadding to the
        /// text box's lower value, and ButtonMargin to the buttons' outer margins.
        /// </summary>
        static readonly int ExtraHeight = Platform.IsMacOs ? 14 : 12;
        static readonly int TextBoxPadding = Platform.IsMacOs ? 6 : 4;
        static readonly double ButtonMargin = Platform.IsMacOs ? 0 : 10;

        static readonly Logging.ILogger Log = Logging.__xx_xxxx_xxxxxx_x_x_x_.GetLogger(UnscrambleText("", "z}\u0016ù*h"));
		
		#endregion
        
        #region Private fields
		
        /// <summary>
        /// Reads the host's brain model on every access; every lookup and write in this class goes
        /// through it.
        /// </summary>
        BrainModel Brain {
            get { return host.__xx_x___x__x__x____xx; }
        }
		
        Guid thoughtId;
        _x_xx_x_xx_x_x__x__xxxx host;
        
        Relation relation;
        ThoughtKind kind = ThoughtKind.Normal;

        /// <summary>
        /// Set only by the list constructor; it stays null when the dialog targets a single
        /// thought.
        /// </summary>
        List<Guid> thoughtIds;
        BrainColor defaultTextColor;
        BrainColor defaultBackgroundColor;
        /// <summary>
        /// Both link type colors are null when no link type is chosen, and then the default colors
        /// apply.
        /// </summary>
        BrainColor? linkTypeTextColor;
        BrainColor? linkTypeBackgroundColor;
        /// <summary>
        /// Passed to the link type popup as the current choice and to thought creation in
        /// CommitInput.
        /// </summary>
        Guid? linkTypeId;

        Button linkTypeButton;
        Button tagsButton;
        _xxxxxx_xx_x__x__x_xx_ tagsPopup;
        __xxx_xx__x_x___x_xx___x linkTypePopup;
        HBox optionsRow;
        HBox toggleRow;

        /// <summary>
        /// These texts also serve as labels after SetLinkType(null) and when UpdateTagsLabel has no
        /// tags to show.
        /// </summary>
        string noLinkTypeText = Localizer.GetText(UnscrambleText("«\u009F\u009Cict4u@@CZ,?\u0002+\u000F\u0017\u000B\u0007\u0008êïâ¶ËßÝÑ", "yý\u001EZ%ôñÍ"), 0, false);
        string tagsText = Localizer.GetText(UnscrambleText("", "\u008B'|v)0gé\u0004Uj?\u000C"), 0, false);

        /// <summary>
        /// Popups open this many pixels lower on macOS.
        /// </summary>
        int popupOffset = Platform.IsMacOs ? 6 : 0;
        bool showLowerPart;
        /// <summary>
        /// The last height the text box reported. It is 0 before the first report, and UpdateHeight
        /// raises it to MinTextHeight.
        /// </summary>
        float textHeight;
        float baseFontSize = 16;
        float minFontSize = 14;
        /// <summary>
        /// Each tag here is applied by name to every thought committed in Normal kind. AddTag and
        /// RemoveTag keep it matched to the tags popup.
        /// </summary>
        List<Thought> selectedTags = new List<Thought>();
        /// <summary>
        /// Created as a field so BuildLayout can pack it and attach its click handler.
        /// </summary>
        _xx_x_x_x_____x_xxxx__x_ lowerPartToggle = new _xx_x_x_x_____x_xxxx__x_(Unscramble("", "\u008CDLw\u0081¯"), ButtonStyle.AlwaysBorderless);
        #endregion
        
        #region Properties

        /// <summary>
        /// Filled by CommitInput and assigned once in the constructor.
        /// </summary>
        public List<Thought> ___x______x_xxxxx__x_x__ { get; private set; }

        public bool ___x__x_x__xx_____xxx { get; set; }

        public ThoughtTextBox __xx__x___xx____x_____x { get; private set; }

        /// <summary>
        /// The setter returns early when the value is unchanged, so UpdateLowerPart and its
        /// deferred updates run only on a real change.
        /// </summary>
        public bool __xxxx__x___x__x_xxxx_xx {
            get { return showLowerPart; }
            set {
                if (showLowerPart == value) {
                    return;
                }
                showLowerPart = value;
                UpdateLowerPart();
            }
        }

        bool IsNormalKind {
            get { return kind == ThoughtKind.Normal; }
        }

        /// <summary>
        /// Half the window width, minus 14 except on macOS. With Width 320 this is 146, or 160 on
        /// macOS. UpdateTagsLabel also uses it as the width limit for the tags label.
        /// </summary>
        double ButtonWidth {
            get {
                if (!Platform.IsMacOs) {
                    return Width / 2 - 14;
                }
                return Width / 2;
            }
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Passes the negated HeightAdjust (−18) to the base window.
        /// </summary>
        protected override double HeightAdjustment {
			get { return -HeightAdjust; }
		}
		
		///resizes window based on textbox height + other info size
        void UpdateHeight() {
            // The height is textHeight floored at 20, plus 18 and ExtraHeight, plus 24 when the
            // lower part shows. Off macOS, a reported height of 16 with the lower part open gives
            // 20 + 18 + 12 + 24 = 74. The floored value is stored back into textHeight.
            var show_targets = (showLowerPart && IsNormalKind);
			textHeight = System.Math.Max(textHeight, MinTextHeight);
			var h = textHeight + HeightAdjust + ExtraHeight;
			
            if (show_targets) {
                h += 24;
            }
            Height = h;
        }
        #endregion

        #region Helpers
        /// <summary>
        /// Applies showLowerPart, which only takes effect for Normal kind. It updates the toggle
        /// image, the window height, the toggle row margin, the options row visibility, the text
        /// box padding and the placeholder. It ends by focusing the text box, so clicking the
        /// toggle does not leave focus on the toggle.
        /// </summary>
        void UpdateLowerPart() {
			string placeholder;
			var show_lower_part = showLowerPart && IsNormalKind;
			
            lowerPartToggle.__x_xxxxx_xxx_xx_xxxxx_ = show_lower_part
                ? _x_x_x___x__x_xx__xx__x._x_x____x_xx__xxx_x_x_x(Unscramble("KNHvI# >y\u001A\0\u001F\u0018\u000Eîø¡ßðÅÌ×Êî\u0085»¡¨\u008C\u0084\u0082ÖAu|zkvZ\u001FHQ!", "½\u0019aæªYF+<w\u0096êåù\u0017å"), true)
                : _x_x_x___x__x_xx__xx__x._x_x____x_xx__xxx_x_x_x(Unscramble("âÕ¡\u0089\u00A0¸\u0089\u0089À±\u0099w`fvP\tgX]$/\"v\u001D\u0013\u0019\0\u0014ìú¾Öì×ÃÄþ®¿¡ø\u00AD\u008A\u008C", "*\u0085h\u009E²b-\rr"), true);

            // UpdateHeight reads the showLowerPart field, so the field must already hold the new
            // value, as the property setter makes sure.
            UpdateHeight();
            if (show_lower_part) {
                toggleRow.MarginTop = Platform.IsMacOs ? 1 : 8;
            } else {
                toggleRow.MarginTop = 7;
            }
            optionsRow.Visible = show_lower_part;

			///adjust height
            _x_x_x___x__x_xx__xx__x._x_x__x_xx_x_xxxx___xx_x(10, () => {
                // The text box's lower value is 24 + TextBoxPadding when open (28 off macOS), and
                // TextBoxPadding alone when closed. It is deferred by 10.
                __xx__x___xx____x_____x._______xxxxxx___x_x____ = show_lower_part ? LowerPartHeight + TextBoxPadding : TextBoxPadding;
                return false;
            });

            // Each kind gets its own placeholder; Normal and any unlisted kind share the default
            // one.
            switch (kind) {
            case ThoughtKind.Tag:
                placeholder = Localizer.GetText(Unscramble("\u008A¼½\u008F\u0085\u0096ÖCukthF~YWJ!% u6\u0001\u001F\u0002\u0019íøÇûÆæÎÛØ", "\u0011£¨q7ÅT"), 0, false);
                break;
            case ThoughtKind.Type:
                placeholder = Localizer.GetText(Unscramble("\u0095±¾\u008A\u0082\u0093Õ@xtykCy\\T7.8#p1\u0004\u001C\u000FæàûÂäÔÎüØ\u00AD¢", "1´]\u008EHþ·~ô\r\u0090"), 0, false);
                break;
            case ThoughtKind.Normal:
            default:
                placeholder = Localizer.GetText(Unscramble("´\u009E\u009Fjbs5a[UVJ \u0018;5\u0014\u000F\u0007\u0002SÐãýìÇÏÚûÝ®¯", "ú\u0084¨ÈÄòw¦º\u0012ðÒ\u0011³"), 0, false);
                break;
            }

            // When the lower part is open, a separator and a second localized text are appended to
            // the placeholder.
            if (show_lower_part) {
				placeholder = placeholder + Unscramble("\u00A0û®", "¡¹UÏå?¼W©¤") + Localizer.GetText(Unscramble("*\u001C\u001Dïåö¶ÜÔÈÕÏ§\u009D¸¸«\u0082\u0084\u0087ÔGqde\u007FmE]N2", "dQEsêÓ"), 0, false);
            }

            _x_x_x___x__x_xx__xx__x._x_x__x_xx_x_xxxx___xx_x(UpdateDelay, ()=> {
                __xx__x___xx____x_____x._xx__xxxx_xx_x__x__x_x_x = placeholder;
                return false;
            });
            __xx__x___xx____x_____x.SetFocus();
        }

        protected override void OnContentMadeVisible() { __xx__x___xx____x_____x.SetFocus(); }

        void UpdateColors() {
            UpdateTextColor();
            UpdateBackgroundColor();
        }

        /// <summary>
        /// A link type color takes precedence over the default; both pass through the same
        /// conversion helper before reaching the text box.
        /// </summary>
        void UpdateTextColor() {
            Xwt.Drawing.Color color;
            if (linkTypeTextColor.HasValue) {
                color = _x_x_x___x__x_xx__xx__x.____x_______xx__x_x_xx_(linkTypeTextColor.Value);
            } else {
                color = _x_x_x___x__x_xx__xx__x.____x_______xx__x_x_xx_(defaultTextColor);
            }
            __xx__x___xx____x_____x.TextColor = color;
        }

        void UpdateBackgroundColor() {
            if (linkTypeBackgroundColor.HasValue) {
                __xx__x___xx____x_____x.BackgroundColor = _x_x_x___x__x_xx__xx__x.____x_______xx__x_x_xx_(linkTypeBackgroundColor.Value);
                return;
            }
            __xx__x___xx____x_____x.BackgroundColor = _x_x_x___x__x_xx__xx__x.____x_______xx__x_x_xx_(defaultBackgroundColor);
        }

        /// <summary>
        /// Empties the text box text, then calls another text box method.
        /// </summary>
        public void ____x____x_x_x___xx__xxx() {
            __xx__x___xx____x_____x.__xx______x____xx_xx_x__ = "";
            __xx__x___xx____x_____x._x_x____x__xx__xx_xxx___();
        }
        #endregion

        #region Link type and tags

        void WireLinkTypeButton() {
            // Clicks are ignored while a link type popup exists and reports that flag as true, so
            // a second click does not replace it.
            linkTypeButton.Clicked += (sender, e) => {
                if (linkTypePopup != null && linkTypePopup._x_________x__x__xx__xx_) {
                    return;
                }
                _xx__x_xxx____xxxx_xx___();
            };
        }

        void WireTagsButton() {
            // Same guard as the link type button, applied to the tags popup.
            tagsButton.Clicked += (sender, e) => {
                if (tagsPopup != null && tagsPopup._x_________x__x__xx__xx_) {
                    return;
                }
                __x__xx_xxx_xx__x___x_xx();
            };
        }

        /// <summary>
        /// Only one popup is open at a time: each is hidden and disposed before either button opens
        /// a new one. Popups that are already disposed are skipped.
        /// </summary>
        void ClosePopups() {
            if (tagsPopup != null && !tagsPopup.IsDisposed) {
                tagsPopup.Hide();
                tagsPopup.Dispose();
            }
            if (linkTypePopup != null && !linkTypePopup.IsDisposed) {
                linkTypePopup.Hide();
                linkTypePopup.Dispose();
            }
        }

        /// <summary>
        /// The popup is placed from the button's bounds, widened to 300 and shifted down by
        /// popupOffset. It is owned by the button's parent window and gets linkTypeId as the
        /// current choice.
        /// </summary>
        public void _xx__x_xxx____xxxx_xx___() {
            ClosePopups();
            Rectangle bounds = _xx_x_xx_x_x_x__x_xxx_x_.___x_x__xx_xx__x_xx_(linkTypeButton);
            bounds.Width = 300;
            bounds.Top += popupOffset;
            linkTypePopup = new __xxx_xx__x_x___x_xx___x(Content, bounds, linkTypeButton.ParentWindow, Brain, linkTypeId, true, true, Localizer.GetText(UnscrambleText("uQ^*\"3u6\u0001\u001F\u0002\u0019íøÃèÎØÊÄÉ\u00AD®¡÷¡\u0094\u009D\u009C\u009Bj_kiE", ""), 0, false));
            linkTypePopup._xxx_x__x____x___xxxx += (sender, e) => {
                // Only events with a positive count are handled. Focus first moves off the text
                // box to the button, and returns to the text box only if OnLinkTypeChosen closed
                // the popup.
                if (e._xxxxxx____xxx_xx_xxxx_x > 0) {
                    if (((Widget)__xx__x___xx____x_____x).HasFocus) {
                        linkTypeButton.SetFocus();
                    }
                    if (OnLinkTypeChosen(linkTypePopup, e._xx_xxxx_x_x_xxxx_x__x__)) {
                        __xx__x___xx____x_____x.SetFocus();
                    }
                }
            };
            // The popup's callback disposes it.
            linkTypePopup._x_xx_x_x_xx____x_x_x___ = () => {
                linkTypePopup.Dispose();
            };
        }

        /// <summary>
        /// A name that is blank after trimming returns an error result with a single message,
        /// without touching the brain. Otherwise the trimmed name is passed to the brain, so "  x "
        /// is sent as "x".
        /// </summary>
        public static ThoughtResult ___x_x_xxx__x_xxx_xx_x_x(BrainModel brain, Guid parentId, string name) {
            string trimmed = name.Trim();
            if (trimmed.Length == 0) {
                return ThoughtResultBase.__xxxx__xx___x__x__x_x_x(new string[] { UnscrambleText("aWP!k18\u000E\t\u0001\u0001\\áï±ýòÖÙÍ\u0095", "") });
            }
            return brain._x_x_xxxx_x_xxx_xx_xxx(parentId, trimmed, __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.____xx__x_____xxx_x_xx_x);
        }

        /// <summary>
        /// An Existing item sets its thought as the link type. The create item makes a type from
        /// the popup text with Guid.Empty as parent, and a blank text keeps the popup open with a
        /// message. The third item clears the link type. Colors are refreshed in every case. The
        /// popup is disposed unless it stays open, and the return value tells whether it closed.
        /// </summary>
        bool OnLinkTypeChosen(_x_x____x_x_xx_x_x__xx popup, _x__x_____xxxxx__x__xx item) {
            bool closePopup = true;
            if (item.__x_xx_x_xxx_x_x_xx_x_x == _x_x_x____x______x_x_.Existing) {
                SetLinkType(item.___x_x_xx_x__xx_x_xx.Id);
            } else if (item.__x_xx_x_xxx_x_x_xx_x_x == _x_x_x____x______x_x_.__x__xx_xxxx_____x_____x) {
                if (popup._x_xxx_x___xxxx_x_x_x___.Trim().Length == 0) {
                    closePopup = false;
                    popup.__x_xx__xxx__xxx_x_xx_xx(Localizer.GetText(UnscrambleText("eJEN%,7w%\t\u001A\u0010\u000EÂÄðõú", "í¦\u0096ü`[ºV"), 0, false), true);
                } else {
                    ThoughtResult result = ___x_x_xxx__x_xxx_xx_x_x(Brain, Guid.Empty, popup._x_xxx_x___xxxx_x_x_x___);
                    if (result._x__xxxx___x_xxx__xxx__()) {
                        SetLinkType(result.Id);
                    } else {
                        // A failed creation is logged with the typed text. The link type stays
                        // unchanged, but the popup still closes.
                        Log.____x____x__xx___xx_x_x_(Logging.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(UnscrambleText("¸gdx~F\tDX\u001E&>6;\u0015\rO\u0002\u0015ëþõñÔ\u0087ÚÌÌ¦êªè¢", ""), new object[] { popup._x_xxx_x___xxxx_x_x_x___ }), 181);
                    }
                }
            } else if (item.__x_xx_x_xxx_x_x_xx_x_x == _x_x_x____x______x_x_.____xxxx_xxxx__x__xxxxx_) {
                SetLinkType(null);
            }
            UpdateColors();
            if (closePopup && popup != null) {
                popup.Dispose();
            }
            return closePopup;
        }

        /// <summary>
        /// The id is found with Single in the brain's type list, so it must match exactly one entry
        /// or Single throws. The method sets the button label and both link colors; null restores
        /// the fallback label and clears the colors.
        /// </summary>
        void SetLinkType(Guid? id) {
            linkTypeId = id;
            if (linkTypeId.HasValue) {
                Thought linkType = Brain._x_xx_xx__x___x______()._x__xx_xxxx__x_xxx__().Single(t => t.Id == linkTypeId);
                linkTypeButton.Label = linkType.Name;
                linkTypeBackgroundColor = linkType._xxx_x_xx_____x_____x_x;
                linkTypeTextColor = linkType.__xxxx_xxxxx_xx_x______;
                return;
            }
            linkTypeButton.Label = noLinkTypeText;
            linkTypeTextColor = null;
            linkTypeBackgroundColor = null;
        }

        /// <summary>
        /// Opens the tags popup the same way as the link type popup, but seeds it with the ids of
        /// the current selectedTags.
        /// </summary>
        public void __x__xx_xxx_xx__x___x_xx() {
            ClosePopups();
            Rectangle bounds = _xx_x_xx_x_x_x__x_xxx_x_.___x_x__xx_xx__x_xx_(tagsButton);
            bounds.Width = 300;
            bounds.Top += popupOffset;
            tagsPopup = new _xxxxxx_xx_x__x__x_xx_(Content, bounds, tagsButton.ParentWindow, Brain, GetTagIds(), true, true, Localizer.GetText(UnscrambleText("ðÒ£¥¿°ð±\u0084\u009C\u008FeadGlJ\\VH5!*%s%\u0018\u0001\u0010çéÚôûÐ", "]¥cNÈy"), 0, false));
            tagsPopup._xxx_x__x____x___xxxx += (sender, e) => {
                if (e._xxxxxx____xxx_xx_xxxx_x > 0) {
                    // In a Child dialog the host thought's own tag cannot be deselected: its item
                    // is set back to selected and the event goes no further.
                    if (e._xx_xxxx_x_x_xxxx_x__x__.___x_x_xx_x__xx_x_xx.Id == thoughtId && relation == Relation.Child) {
                        e._xx_xxxx_x_x_xxxx_x__x__.Selected = true;
                        return;
                    }
                    OnTagChosen(tagsPopup, e._xx_xxxx_x_x_xxxx_x__x__);
                }
            };
            tagsPopup._x_xx_x_x_xx____x_x_x___ = () => {
                tagsPopup.Dispose();
            };
        }

        /// <summary>
        /// The trimmed text has one string replaced by another, is split on ';', and each non-empty
        /// trimmed part is created under parentId. " a; ;b " yields "a" and "b". onCreated receives
        /// each successful id; in every other case the name is logged.
        /// </summary>
        public static void _x____xxxx__x____x_xxx__(BrainModel brain, Guid parentId, string text, Action<Guid> onCreated) {
            string names = text.Trim();
            if (names.Length > 0) {
                names = names.Trim();
                names = names.Replace(UnscrambleText("2", "\u008EÏ´\u000BqþuM<v"), UnscrambleText("ç", "Y\u0010`\u0013\u00ADM"));
                foreach (string part in names.Split(';')) {
                    string name = part.Trim();
                    if (name.Length > 0) {
                        ThoughtResult result = brain.___x__xx_x_x_xxxxx_x_x_x(parentId, name, __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.____xx__x_____xxx_x_xx_x);
                        if (result._x__xxxx___x_xxx__xxx__() && onCreated != null) {
                            onCreated(result.Id);
                        } else {
                            Log.____x____x__xx___xx_x_x_(Logging.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(UnscrambleText("", "º,Ç!¼ñÇEí"), new object[] { name }), 266);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Existing items add or remove their tag according to their Selected flag. The create item
        /// turns the popup text into tags, adds each created one, then disposes the popup and
        /// reopens it with GetTagIds, which now includes the new tags.
        /// </summary>
        void OnTagChosen(_x_x____x_x_xx_x_x__xx popup, _x__x_____xxxxx__x__xx item) {
            if (item.__x_xx_x_xxx_x_x_xx_x_x == _x_x_x____x______x_x_.Existing) {
                if (item.Selected) {
                    AddTag(item.___x_x_xx_x__xx_x_xx.Id);
                } else {
                    RemoveTag(item.___x_x_xx_x__xx_x_xx.Id);
                }
                UpdateTagsLabel();
                return;
            }
            if (item.__x_xx_x_xxx_x_x_xx_x_x == _x_x_x____x______x_x_.__x__xx_xxxx_____x_____x) {
                if (popup._x_xxx_x___xxxx_x_x_x___.Trim().Length == 0) {
                    popup.__x_xx__xxx__xxx_x_xx_xx(Localizer.GetText(UnscrambleText("", ">T¶-\u00A0"), 0, false), true);
                    return;
                }
                _x____xxxx__x____x_xxx__(Brain, Guid.Empty, popup._x_xxx_x___xxxx_x_x_x___, id => {
                    AddTag(id);
                });
                UpdateTagsLabel();
                if (popup != null) {
                    popup.Dispose();
                    __x__xx_xxx_xx__x___x_xx();
                }
            }
        }

        /// <summary>
        /// Looked up with Single in the brain's tag list, so the id must exist exactly once. No
        /// duplicate check is made, so adding an id twice stores it twice.
        /// </summary>
        void AddTag(Guid tagId) {
            Thought tag = Brain._xx___xxxxxx__x_x__x_x()._x__xx_xxxx__x_xxx__().Single(t => t.Id == tagId);
            selectedTags.Add(tag);
            UpdateTagsLabel();
        }

        /// <summary>
        /// List.Remove drops only the first element equal to the looked-up tag.
        /// </summary>
        void RemoveTag(Guid tagId) {
            Thought tag = Brain._xx___xxxxxx__x_x__x_x()._x__xx_xxxx__x_xxx__().Single(t => t.Id == tagId);
            selectedTags.Remove(tag);
            UpdateTagsLabel();
        }

        /// <summary>
        /// Tag names are joined with a separator, and an empty selection shows tagsText. If the
        /// label is wider than ButtonWidth, it becomes the count, a separator and tagsText; three
        /// tags give "3" followed by tagsText.
        /// </summary>
        void UpdateTagsLabel() {
            List<string> names = GetTagNames();
            string label = string.Join(UnscrambleText("\u008F\u008A", "fñ\u0003HHû¤\u00AD\u0081"), names);
            if (label == "") {
                label = tagsText;
            }
            tagsButton.Label = label;
            if (tagsButton.Surface.GetPreferredSize(false).Width > ButtonWidth) {
                tagsButton.Label = names.Count.ToString() + UnscrambleText("ï", "") + tagsText;
            }
        }

        /// <summary>
        /// Each name comes from a fresh lookup by id in the brain's tag list, not from the stored
        /// tag object.
        /// </summary>
        List<string> GetTagNames() {
            var names = new List<string>();
            foreach (Thought tag in selectedTags) {
                names.Add(Brain._xx___xxxxxx__x_x__x_x()._x_xxx__xx_xxxxxx_xxxx_x(tag.Id)._x_x___xx__x_xxxxx_x_x_);
            }
            return names;
        }

        /// <summary>
        /// Ids are returned in the order the tags were selected.
        /// </summary>
        List<Guid> GetTagIds() {
            var ids = new List<Guid>();
            foreach (Thought tag in selectedTags) {
                ids.Add(tag.Id);
            }
            return ids;
        }
        #endregion

        #region Commit

        /// <summary>
        /// Runs from Dispose and returns early when the text is blank and there are no entries. In
        /// Normal kind, entries are linked to thoughtId, and the leftover text creates new
        /// thoughts, each tagged and added to the results. Type and Tag kinds treat the whole
        /// trimmed text as one name, use the list call when there is more than one target, log the
        /// first error and stop on failure, and otherwise add the resulting thought.
        /// </summary>
        void CommitInput() {
            string text;
            // Returns a list of entries and, through text, the text that the Normal branch turns
            // into new thoughts.
            var entries = __xx__x___xx____x_____x.__xxx___xxxxx_x_x_x_x_x_(out text);
            if (__xx__x___xx____x_____x.__xx______x____xx_xx_x__.Trim().Length == 0 && entries.Count == 0) {
                return;
            }
            if (kind == ThoughtKind.Normal) {
                if (entries.Count > 0) {
                    foreach (var entry in entries) {
                        // Each entry is linked to thoughtId using the dialog's relation.
                        Brain._xxx__xxxxxxxxx__xx___(thoughtId, entry._x___x__xx_______xx__xx, relation);
                        // Shift is read when the commit happens, which is when the window is
                        // disposed, not when the entry was picked. The pair is passed host first
                        // for Parent and entry first for Child.
                        if (Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Shift)) {
                            if (relation == Relation.Parent) {
                                Brain._x__x_xxxxxx__xxxx_x__x(thoughtId, entry._x___x__xx_______xx__xx);
                            } else if (relation == Relation.Child) {
                                Brain._x__x_xxxxxx__xxxx_x__x(entry._x___x__xx_______xx__xx, thoughtId);
                            }
                        }
                        if (selectedTags.Count > 0) {
                            foreach (Thought tag in selectedTags) {
                                Brain.___x__xx_x_x_xxxxx_x_x_x(entry._x___x__xx_______xx__xx, tag.Name, __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.____xx__x_____xxx_x_xx_x);
                            }
                        }
                    }
                }
                if (text.Trim().Length > 0) {
                    // This flag is true for Relation.None or when the static setting is on.
                    bool flag = relation == Relation.None || __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.___xxx_xx__x__x____xx_xx;
                    var created = Brain._xx__x___x_x______xx_(thoughtId, relation, text, ThoughtKind.Normal, linkTypeId, __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.____xx__x_____xxx_x_xx_x, true, flag);
                    // The per-thought steps run only when this check on the result returns false.
                    if (!created.__x__xx_x_xxx___xx____xx()) {
                        foreach (Thought thought in created.Thoughts) {
                            Brain.__x__xx___xx_x_______(thought.Id);
                            if (selectedTags.Count > 0) {
                                foreach (Thought tag in selectedTags) {
                                    Brain.___x__xx_x_x_xxxxx_x_x_x(thought.Id, tag.Name, __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.____xx__x_____xxx_x_xx_x);
                                }
                            }
                            // For a Parent relation with Shift held and exactly one created
                            // thought, this is the same brain call used for entries, with the host
                            // first.
                            if (created.Thoughts.Count == 1 && Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Shift) && relation == Relation.Parent) {
                                Brain._x__x_xxxxxx__xxxx_x__x(thoughtId, thought.Id);
                            }
                            ___x______x_xxxxx__x_x__.Add(thought);
                        }
                    }
                }
            } else if (kind == ThoughtKind.Type) {
                ThoughtResult result;
                // More than one id in thoughtIds uses the list call; otherwise only thoughtId is
                // used.
                if (thoughtIds != null && thoughtIds.Count > 1) {
                    result = Brain._xxxx_x__x_x_xxxxx_x__xx(thoughtIds, __xx__x___xx____x_____x.__xx______x____xx_xx_x__.Trim(), __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.____xx__x_____xxx_x_xx_x);
                } else {
                    result = Brain._x_x_xxxx_x_xxx_xx_xxx(thoughtId, __xx__x___xx____x_____x.__xx______x____xx_xx_x__.Trim(), __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.____xx__x_____xxx_x_xx_x);
                }
                if (!result._x__xxxx___x_xxx__xxx__()) {
                    Log.____x____x__xx___xx_x_x_(Logging.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(UnscrambleText("±\u0089qec8lCY@R,.p#6\n\u0019\u0014\u0012õ¨ûïíÁ\u0091\u0092", "·ûrÎà\u0019\u0091") + result.Errors[0]), 427);
                    return;
                }
                Thought type = Brain._xxxxx_x_x_x______xx__(result.Id).Thought;
                ___x______x_xxxxx__x_x__.Add(type);
                // With a real host thought, one more brain call runs on the resulting type before
                // returning; Guid.Empty skips it.
                if (thoughtId != Guid.Empty) {
                    Brain._xx_______xx___xxxxxx_x_(result.Id, true, null);
                    return;
                }
            } else if (kind == ThoughtKind.Tag) {
                ThoughtResult result;
                // No list, or a list of one, uses thoughtId; more than one id uses the list call.
                if (thoughtIds == null || thoughtIds.Count <= 1) {
                    result = Brain.___x__xx_x_x_xxxxx_x_x_x(thoughtId, __xx__x___xx____x_____x.__xx______x____xx_xx_x__.Trim(), __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.____xx__x_____xxx_x_xx_x);
                } else {
                    result = Brain._xx__x___xxx_xxx___xxx(thoughtIds, __xx__x___xx____x_____x.__xx______x____xx_xx_x__.Trim(), __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.____xx__x_____xxx_x_xx_x);
                }
                if (!result._x__xxxx___x_xxx__xxx__()) {
                    Log.____x____x__xx___xx_x_x_(Logging.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(UnscrambleText("\u0084º½¹¯Ä\u0098\u0097\u008Duaaq=PC]L'/:u(\u0002\rKX", "") + result.Errors[0]), 445);
                    return;
                }
                Thought tag = Brain._xxxxx_x_x_x______xx__(result.Id).Thought;
                ___x______x_xxxxx__x_x__.Add(tag);
            }
        }
        #endregion

        #region Dispose / textbox event

        /// <summary>
        /// The seed is the sum of the key's first four characters, cut to 16 bits by the char cast.
        /// Each character is XORed with (seed + 7i) % 255, because % binds tighter than ^. Applying
        /// the same key twice restores the input. With a seed of 400, index 0 uses 145 and index 1
        /// uses 407 % 255 = 152.
        /// </summary>
        private static string Unscramble(string text, string key) {
            char seed = (char) (key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                chars[i] = (char) (chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Performs exactly the same computation as Unscramble.
        /// </summary>
        private static string UnscrambleText(string text, string key) {
            char seed = (char) (key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                chars[i] = (char) (chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// CommitInput runs first, so listeners of the public handler see the filled results list.
        /// The text box call is queued through Application.Invoke. The lower-part state is stored
        /// for the next dialog before base disposal runs.
        /// </summary>
        protected override void Dispose(bool disposing) {
			CommitInput();
			if (___xxxx_x_xx_xxx__x__xxx != null) {
				___xxxx_x_xx_xxx__x__xxx(this, EventArgs.Empty);
			}
			Xwt.Application.Invoke(()=> {
				__xx__x___xx____x_____x._____x_x_xxx____xxxx();
			}, true);
			__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._xxx___x_x_xx____x__xx_ = showLowerPart;
			
			base.Dispose(disposing);
		}
        #endregion
    }
}
