/*
 * Shows a small popup for editing one link's name, colour, thickness, direction and type, or for
 * editing a link type when opened from another popup. The constructor builds the widgets, attaches
 * their handlers and then loads values from the link with Refresh, in that order, because each
 * step needs the widgets the previous one created. Each control writes its change straight to the
 * link object and to the BrainEditor. The name is the exception: it is saved only when editing
 * finishes. While open, the popup listens for applied change sets so it can reload or dispose
 * itself when its link changes or is deleted elsewhere.
 */
namespace WelreLio.Desktop
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using WelreLio.Common;
	using WelreLio.Common.Logging;
	using WelreLio.Desktop.Messaging;
	using WelreLio.Engine;
	using WelreLio.Graphics;
	using WelreLio.Model;
	using WelreLio.Model.Entities;
	using Xwt;
	using Xwt.Drawing;


	public class LinkPropertiesPopup : PopupWindow
	{
		private BrainEditor _editor;

		private Link _link;

		/// <summary>
		/// True when this popup edits a link type rather than a link. In that case _link holds the
		/// type, the type controls are hidden, the permission check is skipped, and closing this
		/// popup also disposes _parentPopup.
		/// </summary>
		private bool _editingLinkType;

		private LinkPropertiesPopup _parentPopup;

		private Action _onClosed;

		private ColorPickerPopup _colorPicker;

		private BrainColor _defaultColor;

		private DrawingCanvas _colorSwatch;

		private TextEntry _nameEntry;

		private IconButton _menuButton;

		private Button _thicknessButton;

		private Button _typeButton;

		private CheckBox _oneWayCheckBox;

		private Menu _menu;

		/// <summary>
		/// Mirrors the direction button; Refresh sets it from _link.Direction, and ApplyDirection
		/// turns it back into direction bits.
		/// </summary>
		private DirectionState _directionState;

		private const double PopupWidth = 373.0;

		private const double PopupHeight = 115.0;

		private const double HorizontalOffset = -8.0;

		private const double VerticalOffset = 6.0;

		/// <summary>
		/// The type assigned to the link, or null; its DisplayColor is the colour fallback used
		/// when the link has no colour of its own.
		/// </summary>
		private Link _linkType;

		private LinkPropertiesPopup _linkTypePopup;

		private TreeNode<Link, Guid> _linkTypeTree;

		private TypePickerPopup _typePicker;

		private bool _menuOpen;

		private bool _closed;

		private List<PickerEntry> _thicknessEntries;

		private ListPickerPopup _thicknessPicker;

		private static IconButton CreateIconButton(string icon, string tooltipKey)
		{
			return new IconButton(icon, null)
			{
				TooltipText = Strings.Get(tooltipKey, 0, false),
				WidthRequest = 24,
				HeightRequest = 24
			};
		}

		private void DrawColorSwatch(Context context, Rectangle dirtyRect, Rectangle bounds)
		{
			var rect = bounds.Inflate(-0.5, -0.5);
			context.Rectangle(rect);
			context.SetColor(SwatchColor);
			context.FillPreserve();
			context.SetColor(ThemeColors.Border);
			context.Stroke();
		}

		/// <summary>
		/// These buttons are created by field initializers, which run before the constructor body,
		/// so BuildLayout can already pack and place them.
		/// </summary>
		private IconButton _directionButton = CreateIconButton(DecodeString("", "\u000eÍE»"), DecodeString("", "å¿?\"\u0007Üü;:*"));

		private IconButton _manageTypesButton = CreateIconButton(DecodeString("Cv@nA[(&a\u00128\u0017\0\u0006\u0016ð©ÇøýÄÏÂ\u0096ý³¹\u00A0´\u008C\u009AÞ¿\u0097uy{i[\u0007@YY", "Ëµï¥h\u0094dÛÙ"), DecodeString("", "\u0084¶s1¦²"));

		private double _spacing = OsInfo.IsWindows ? 6 : 3;

		private string _noTypeText = Strings.Get(DecodeString("¼ifbz{\r~YWJ!% \u000B\u0010\u0006\0\u0012\u000Cñåöé\u008FüÖÆØ", ""), 0, false);

		/// <summary>
		/// The name shown the last time Refresh wrote the entry; Refresh compares it with the
		/// entry's text to tell whether the user has typed since then.
		/// </summary>
		private string _lastName = "";

		private IconButton _editTypeButton = CreateIconButton(DecodeString("âÕ¡\u0089\u00A0¸\u0089\u0089À±\u0099w`fvP\tgX]$/\"v\u001D\u0013\u0019\0\u0014ìú¾ÒúÌØ\u009DÊ¯¯", "ÄÒ9ånMt\u0098ãI\u009B"), DecodeString("\u0002$57\r\u000E^;\u0017ëçÃèÎØÊÄÉ\u00AD®¡÷¥\u0083\u0087\u0081¨}{w", "V\u0012\u0093J«ÍS"));

		private string _defaultThicknessText = Strings.Get(DecodeString("ËÿüÈÄÕ\u0097\u008C®\u00A0¾\u008C\u0091\u0085\u0081\u009Drsgpo\rnT^^3! ", "`}·ùñØ\u0095;"), 0, false);

		/// <summary>
		/// Containers and widgets collected during layout so OnShown can apply the theme style to
		/// each of them once the window exists.
		/// </summary>
		private readonly List<Widget> _styledWidgets = new List<Widget>();

		public LinkPropertiesPopup(Widget parent, BrainEditor editor, System.Action onClosed, Link link = null, bool editingLinkType = false, LinkPropertiesPopup parentPopup = null)
            : base(parent)
		{
			_editor = editor;

			_onClosed = onClosed;

			// With no explicit link the popup edits the editor's active link, so that selection
			// must be set before construction.
			if (link == null)
			{
				_link = editor.Selection.ActiveLink;
			}
			else
			{
				_link = link;
			}

			_editingLinkType = editingLinkType;

			_parentPopup = parentPopup;

			var settings = editor.Brain.Settings;
			_defaultColor = settings.LinkDefaults.Color;

			BuildLayout();

			WireEvents();

			Refresh();

			// FinishEditing removes this subscription, so change sets stop reaching a popup that
			// has closed.
			BrainEvents.ChangesApplied += OnChangesApplied;
			Disposed += OnDisposed;
		}


		protected override bool IsTransient
		{
			get
			{
				return true;
			}
		}

		private void BuildLayout()
		{

			var vbox = new VBox();
			_styledWidgets.Add(vbox);

			const double PADDING = 10;

			vbox.Spacing = 5;

			var hbox = new HBox();
			hbox.MarginTop = PADDING;
			hbox.MarginLeft = PADDING;
			hbox.MarginBottom = 5;
			hbox.Spacing = _spacing;

			vbox.PackStart(hbox);
			_styledWidgets.Add(hbox);

			var vboxTop = new VBox();
			vboxTop.Spacing = PADDING;
			hbox.PackStart(vboxTop, true);
			_styledWidgets.Add(vboxTop);

			_nameEntry = new BrainTextEntry();

			// When the text contains the checked marker, line breaks are stripped so the name
			// stays on a single line.
			_nameEntry.Changed += (sender, e) =>
			{
				if (_nameEntry.Text.Contains(DecodeString("®", "Z/\u008E\u008CGÑ_\u000B¼È\u0092ù;")))
				{
					_nameEntry.Text = Utils.RemoveLineBreaks(_nameEntry.Text);
				}
			};

			_nameEntry.PlaceholderText = Strings.Get(DecodeString("\u008E¸¹³\u0089\u008AÚ¯ked\u007FwR}FT2,\"#7\0\u001F]6àêêú", "õA\u00A0ò\u0013Øk%"), 0, false);
			vboxTop.PackStart(_nameEntry);
			_styledWidgets.Add(_nameEntry);

			_colorSwatch = new DrawingCanvas(DrawColorSwatch);
			_colorSwatch.WidthRequest = 20;
			_colorSwatch.MarginRight = PADDING;
			hbox.PackStart(_colorSwatch);

			var hboxMid = new HBox();
			hboxMid.MarginLeft = PADDING;
			hboxMid.Spacing = _spacing;

			if (OsInfo.IsMac)
			{
				hboxMid.MarginTop = 5;
			}

			vbox.PackStart(hboxMid);
			_styledWidgets.Add(hboxMid);

			_thicknessButton = new DropDownButton(_defaultThicknessText);
			_thicknessButton.MarginLeft = ButtonMarginLeft;
			_thicknessButton.WidthRequest = ButtonWidth;
			hboxMid.PackStart(_thicknessButton);

			_directionButton.VerticalPlacement = WidgetPlacement.Center;
			hboxMid.PackStart(_directionButton);

			_oneWayCheckBox = new BrainCheckBox();
			_oneWayCheckBox.Label = Strings.Get(DecodeString("", ""), 0, false);
			_oneWayCheckBox.VerticalPlacement = WidgetPlacement.Center;
			hboxMid.PackStart(_oneWayCheckBox);


			var hboxBot = new HBox();
			hboxBot.MarginLeft = PADDING;
			hboxBot.Spacing = 0;

			if (OsInfo.IsMac)
			{
				hboxBot.MarginTop = 10;
			}

			vbox.PackStart(hboxBot);
			_styledWidgets.Add(hboxBot);

            _menuButton = CreateIconButton(DecodeString("=\u0018\u0012<÷íúô\u008FìÊÅÖ°¤¢÷©\u008A\u008F\u0092\u0099w%PlTSA[Om\u000B2,6\t\u0003Z\u000Bìî", " \u0081&¡ì§\u00AD"), DecodeString("ª\u009C\u009Dhdu7tOA@[+>\u0001*0\u0016\u0008\u0006\u000Fëìã¹ßÆØÚÕ¯»", "©áä~O\u00A0ªL0â\u0013"));

            _menuButton.HasDropDownArrow = true;

			if (OsInfo.IsWindows)
			{
				_menuButton.MarginTop = 4;
				_menuButton.MarginBottom = 7;

				_manageTypesButton.MarginTop = 4;
				_manageTypesButton.MarginBottom = 7;
			}

            hboxBot.PackStart(_menuButton);
			hboxBot.PackStart(_manageTypesButton);

			// The type controls go on the bottom row; they are hidden later for the limited
			// version and for link-type editing.
			_typeButton = new DropDownButton(_noTypeText);
			_typeButton.MarginLeft = ButtonMarginLeft;
			_typeButton.WidthRequest = ButtonWidth;

			hboxBot.PackStart(_typeButton);

			hboxBot.PackStart(_editTypeButton);
			_editTypeButton.Sensitive = false;

			// In the limited version the type controls are replaced by a label and a button that
			// opens the upgrade screen.
			if (!Shell.IsFullVersion)
			{
				_typeButton.Visible = false;
				_editTypeButton.Visible = false;
				hboxBot.PackStart(new BrainLabel(Strings.Get(DecodeString("", "]ê\u0088\u009FDtlW1î7G\u0018+"), 0, false)) { MarginBottom=6, MarginRight=5 });

				var btnMoreOptions = new FlatButton(Shell.Images.GetImage(DecodeString("", "ñHèüE®xk<8¡")), ButtonStyle.Flat) { MarginBottom = 4 };
				btnMoreOptions.Activated += (sender, e) =>
				{
					Shell.ShowUpgrade(null, false);
				};
				hboxBot.PackStart(btnMoreOptions);
			}

			if (_editingLinkType)
			{
				_typeButton.Visible = false;
				_editTypeButton.Visible = false;
			}

            Content = vbox;

			Width = PopupWidth;
			Height = PopupHeight;

			// SetupThickness runs before Refresh and LoadLinkType, so the entry colours it
			// captures come only from the link's own colour or the default colour, never from its
			// type.
			SetupThickness();
		}

		private void WireEvents()
		{
			Shown += OnShown;

			_colorSwatch.ButtonReleased += (sender, e) =>
			{
				ShowColorPicker();
			};

			// Ticking one-way while the link is undirected first makes it directed, so a one-way
			// flag never exists without a direction.
			_oneWayCheckBox.Clicked += (sender, e) =>
			{
				if (_directionState == DirectionState.None)
				{
					CycleDirection();
				}

				ApplyDirection();
			};

			_directionButton.Activated += (sender, e) =>
			{
				CycleDirection();
			};



			_menuButton.Activated += (sender, e) =>
			{
				Menu menu;
				
				if (_editingLinkType)
				{
					menu = DesktopApp.ShowLinkTypeMenu(_menuButton);
				}
				else
				{
					menu = DesktopApp.ShowLinkMenu(_menuButton);
				}
				
				// The open state of the menu is tracked only on Mac; CanClose reads _menuOpen to
				// keep the popup open while that menu is showing.
				if (OsInfo.IsMac)
				{
					_menuButton.IsActive = true;
					_menuOpen = true;
					menu.Closed += (closedSender, closedArgs) =>
					{
						_menuButton.IsActive = false;
						_menuOpen = false;
					};
				}

				_menu = menu;
			};

			_manageTypesButton.Activated += (sender, e) =>
			{
				DesktopApp.Resolve<IMessageBus>().Publish(new ShowPanelMessage(PanelKind.LinkTypes));
			};

			_typeButton.Clicked += (sender, e) =>
			{
				// A second click while the picker is still open is ignored, so there are never two
				// type pickers at once.
				if(_typePicker != null && _typePicker.IsOpen)
				{
					return;
				}

                _typePicker = new TypePickerPopup(Content, PopupAnchor.FromWidget(_typeButton), _typeButton.ParentWindow, _editor, _linkTypeTree.Children, _linkType, SwatchColor, _typeButton.Label, true);
				
				_typePicker.ItemSelected += (pickerSender, args) =>
				{
					OnTypePicked(_typePicker, args.Item);
				};
			};

			_editTypeButton.Activated += (sender, e) =>
			{
				// Opens a nested popup for the current type, with this popup as its parent, so
				// that closing the nested popup also disposes this one.
				_linkTypePopup = new LinkPropertiesPopup(Content, _editor, null, _linkType, true, this);

				var pos = Shell.Ui.GetScreenPosition(_editTypeButton);
				
				_linkTypePopup.Location = pos;
				_linkTypePopup.ConstrainToScreen(Screen);
				_linkTypePopup.Show();
			};

			_nameEntry.KeyPressed += (sender, e) =>
			{
				// Enter closes the popup without cancelling, so the typed name is saved.
				if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
				{
					ClosePopup(false);
				}
			};
			Utils.SetMaxLength(_nameEntry, 1024);
		}

		public void Refresh()
		{
			// The entry is overwritten only if the user has not edited it since the last refresh.
			// This keeps external updates from discarding typed text.
			if (_lastName == _nameEntry.Text)
			{
				_nameEntry.Text = _link.Name;
				_lastName = _link.Name ?? "";
			}
			
			_directionState = DirectionState.None;

			// The checkbox is only switched on here; the direction state starts at None and is
			// raised to Directed or Reversed from the link's direction bits.
			if (Link.IsOneWay(_link.Direction))
			{
				_oneWayCheckBox.State = CheckBoxState.On;
			}

			if (Link.IsDirected(_link.Direction))
			{
				if (Link.IsReversed(_link.Direction))
				{
					_directionState = DirectionState.Reversed;
					_directionButton.Icon = Utils.LoadImage(DecodeString("#\u0016àÎáûÈÆ\u0081òØ·\u00A0¦¶\u0090É§\u0098\u009Dcna7bRZAS-9\u007F46\u0008\u00068\u001Eäý¾çðÂ", "îäRQæ"), true);
				}
				else
				{
					_directionState = DirectionState.Directed;
					_directionButton.Icon = Utils.LoadImage(DecodeString("¡\u0094aI`xII\0qY0!%7/H$\u0019\u001Aåìã¹ÜÐØÇÕ¯»áº´\u008A\u0080\u00A0\u0090f`{8mJL", "KÁ½+\u0010fÖ-ñ\u00ADzüa5"), true);
				}
			}

			if (!_editingLinkType)
			{
				LoadLinkType();
			}

			_colorSwatch.BackgroundColor = SwatchColor;

			// Controls are editable when editing a link type, or when the editor grants edit
			// permission on this link.
			var enabled = _editingLinkType || _editor.HasPermission(Permission.Edit, _link.Id);

			_nameEntry.Sensitive = enabled;
			_colorSwatch.Sensitive = enabled;
			_thicknessButton.Sensitive = enabled;
			_typeButton.Sensitive = enabled;
			_oneWayCheckBox.Sensitive = enabled;
			_directionButton.Sensitive = enabled;
		}

		public override void ClosePopup(bool cancel)
		{
			// FinishEditing runs before the base close, so the name is saved, or discarded on
			// cancel, while the popup still exists.
			FinishEditing(cancel);
			base.ClosePopup(cancel);
		}

		private void OnDisposed(object sender, EventArgs e)
		{
			// Disposal also finishes editing without cancelling, so a popup that is disposed
			// rather than closed still saves its name.
			FinishEditing(false);
			_menu?.Dispose();
		}

		private void FinishEditing(bool cancel)
		{
			// ClosePopup and disposal both reach this method; the _closed flag makes the save,
			// unsubscribe and callback happen at most once.
			if(_closed)
			{
				return;
			}

			_closed = true;
			
			if (!cancel)
			{
				SaveName();
			}

			BrainEvents.ChangesApplied -= OnChangesApplied;

			if(_editingLinkType && _parentPopup != null)
			{
				_parentPopup.Dispose();
			}

			if(Workspace.Plex != null)
			{
				Workspace.Plex.ClearHighlight(null);
			}

			if (_onClosed != null)
			{
				_onClosed();
			}
		}

		private void OnChangesApplied(object sender, ChangesAppliedEventArgs e)
		{
			// Change sets for other brains are ignored.
			if (e.ChangeSet.BrainId != _editor.BrainId)
			{
				return;
			}

			var change = e.ChangeSet.Changes.FirstOrDefault(c => c.EntityId == _link.Id);

			// EntityChange is compared with its default value to detect that no change in the set
			// concerns this link.
			if (!change.Equals(default(EntityChange)))
			{
				if (change.IsDeleted)
				{
					// A deleted link takes the nested type popup down with it.
					Dispose();

					if (_linkTypePopup != null)
					{
						_linkTypePopup.Dispose();
					}
				}
				else
				{
					// The link is looked up again and replaced, so the popup shows the stored
					// version rather than the old object.
					var lookup = _editor.FindLink(_link.Id, true);
					_link = lookup.Link;
					Refresh();
				}

				// A type popup also refreshes its parent, so the link's label and colour there
				// follow the edited type.
				if (_editingLinkType)
				{
					_parentPopup.Refresh();
				}
			}
		}

		/// <summary>
		/// Adds up the first four characters of key, which must be at least four long, and XORs
		/// each character with (sum + i*7) % 255. For example, a sum of 300 gives a mask of
		/// (300+14)%255 = 59 at index 2. Applying the same key twice returns the input.
		/// </summary>
		static string DecodeString(string text, string key)
		{
			char xor = (char)(key[0] + key[1] + key[2] + key[3]);
			var chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ ((xor + i * 7) % 255));
			}
			return new String(chars);
		}


		private void SaveName()
		{
			// Surrounding whitespace is trimmed, and a null stored name counts as empty, so
			// unchanged or whitespace-only edits of an empty name write nothing.
			var name = _nameEntry.Text.Trim();
			if ((_link.Name ?? "") != name)
			{
				Log.Info(LogText.Format(DecodeString("\u00ADcy4wKG[\u0017P$!6z\u0015\u0007UV\u0006´ö", ""), new object []{ name }), 401);
				
				_link.Name = name;
				_editor.SetLinkName(name, _link.Id);
			}
		}

		void OnShown(object sender, EventArgs e)
		{
			// Styles are applied on Shown rather than during layout, and the focus chain fixes the
			// tab order across all of the popup's controls.
			foreach (var control in _styledWidgets)
			{
				Shell.Ui.ApplyStyle(control, true);
			}

			Shell.Ui.ApplyFocusChain(new Widget[] { _nameEntry, _colorSwatch, _thicknessButton, _directionButton, _oneWayCheckBox, _menuButton, _manageTypesButton, _typeButton, _editTypeButton });
		}

		protected override void FocusInitialControl()
		{
			// Focus is set only when the name is editable. On Windows, a zero-delay callback then
			// clears the selection and puts the caret at the end of the text.
			if(_nameEntry.Sensitive)
			{
				_nameEntry.SetFocus();
				if (OsInfo.IsWindows)
				{
					Utils.RunAfter(0 , () =>
					{
						_nameEntry.SelectionLength = 0;
						_nameEntry.SelectionStart = _nameEntry.Text.Length;
						return false; }
				);
				}
			}
		}

		/// <summary>
		/// The type's display colour if there is a type, otherwise the stored default colour.
		/// </summary>
		private BrainColor EffectiveDefaultColor
		{
			get
			{
				var color = _linkType?.DisplayColor;
				return color ?? _defaultColor;
			}
		}

		private void ShowColorPicker()
		{
			var startColor = _link.Color;
			var endColor  = _linkType?.DisplayColor;
			
			// When the link has a type, its colour replaces _defaultColor for good, so
			// SwatchColor's last fallback also becomes the type colour.
			_defaultColor = endColor ?? _defaultColor;

			_colorPicker = new ColorPickerPopup(_colorSwatch, startColor , _defaultColor , true , 0, 0);
			_colorPicker.ColorChanged += OnColorChanged;
			_colorPicker.Show();
		}

		private void OnColorChanged()
		{
			// Each colour change from the picker is written straight away to the link and the
			// editor; closing the picker does not save it again.
			Log.Info(LogText.Format(DecodeString("h'=p;7\u000B\u0007S\u0019îäàä½ÐÄ\u0092Âðº", "D~\u0097àîµá"), new object []{ _colorPicker.SelectedColor }), 457);
			
			_link.Color = _colorPicker.SelectedColor;
			_colorSwatch.BackgroundColor = SwatchColor;

			_editor.SetLinkColor(_link.Id, _link.Color);
		}

		public override bool CanClose
		{
			get
			{
				// The popup stays open while the colour picker refuses to close, while the nested
				// type popup is visible, or while the Mac menu is open.
				return (_colorPicker == null || _colorPicker.CanClose) && (_linkTypePopup == null || !_linkTypePopup.Visible) && !_menuOpen;
			}
		}

		/// <summary>
		/// Resolves the colour in order: the link's own colour, then the type's display colour,
		/// then _defaultColor.
		/// </summary>
		private Color SwatchColor
		{
			get
            {
				var color = _link.Color;
				
				if (!color.HasValue)
				{
					color = _linkType?.DisplayColor;
				}

				if (color != null)
				{
					return Utils.ToXwtColor(color.Value);
				}
				else
				{
					return Utils.ToXwtColor(_defaultColor);
				}
			}
		}

		/// <summary>
		/// Steps through None, Directed, Reversed. From Reversed it returns to None, unless one-way
		/// is ticked, in which case it goes back to Directed, so a one-way link never becomes
		/// undirected. Each step applies the new direction immediately.
		/// </summary>
		private void CycleDirection()
		{
			if (_directionState == DirectionState.None)
			{
				_directionState = DirectionState.Directed;
				_directionButton.Icon = Utils.LoadImage(DecodeString("¸\u009B\u009F@{q~p\u000BhVI*< &s-\u0006\u0013\u001Eåô\u00A0×é×ÞÞÖÌè¡½µ\u0089»\u0099\u0090\u0096r#duE", ""), true);
			}
			else if (_directionState == DirectionState.Directed)
			{
				_directionState = DirectionState.Reversed;
				_directionButton.Icon = Utils.LoadImage(DecodeString("", "1S£²8ÏË«£\u0007\u009Bï?+>"), true);
			}
			else if (_directionState == DirectionState.Reversed)
			{
				if (_oneWayCheckBox.State == CheckBoxState.On)
				{
					_directionState = DirectionState.Directed;
					_directionButton.Icon = Utils.LoadImage(DecodeString("", "ÆQÔkê"), true);
				}
				else
				{
					_directionState = DirectionState.None;
					_directionButton.Icon = Utils.LoadImage(DecodeString("", "?O§\u009Fì(Z`8+\u0003Õ"), true);
				}
			}

			ApplyDirection();
		}

		private void ApplyDirection()
		{
			SetDirection(_directionState != DirectionState.None, _oneWayCheckBox.State == CheckBoxState.On, _directionState == DirectionState.Reversed);
		}

		private void SetDirection(bool isDirected, bool isOneWay, bool isReversed)
		{
			// -1 means undirected. Otherwise bit 0x01 marks directed, 0x04 one-way and 0x02
			// reversed. For example, directed and one-way but not reversed gives 0x05 = 5, and
			// directed and reversed but two-way gives 0x03 = 3.
			int direction = -1;

			if (isDirected)
			{
				direction = 0;
				direction |= 0x01;
				
				if (isOneWay)
				{
					direction |= 0x04;
				}

				if (isReversed)
				{
					direction |= 0x02;
				}
			}

			_link.Direction = direction;
			_editor.SetLinkDirection(direction, _link.Id);
		}

		private void LoadLinkType()
		{
			_linkTypeTree = _editor.GetLinks().TypeTree;
			// A null type id is treated as Guid.Empty, which means no type.
			var typeId = _link.TypeId ?? Guid.Empty;

			if(Guid.Empty.Equals(typeId))
			{
				_typeButton.Label = _noTypeText;
			}
			else
			{
				var linkType = _linkTypeTree.Find(typeId);

				if(linkType != null)
				{
					_linkType = linkType.Value;

					_typeButton.Label = _linkType.Name;
					_editTypeButton.Sensitive = true;
				}  
				else
				{
					// A type id missing from the tree is logged, and the label and _linkType are
					// left unchanged.
					Log.Warn(LogText.Format(DecodeString("4\u000F\u000BU\u0010êäú¸", "ú¿t1è¼E2W") + _link.Id + DecodeString("", "") + typeId + DecodeString("", ""), System.Array.Empty<object>()), 545);
				}
			}
		}

		private void OnTypePicked(TypePickerPopup picker, PickerItem item)
		{
			switch (item.Action)
			{
				case PickerAction.Select:
					// Select acts as a toggle: picking the type that is already assigned clears
					// it, the same as Clear.
					if (_link.TypeId != item.LinkType.Id)
					{
						_typeButton.Label = item.LinkType.NameForSearch;
						_link.TypeId = item.LinkType.Id;
						_editor.SetLinkType(_link.Id, item.LinkType.Id);

						var typeTree = _editor.GetLinks().TypeTree;
						_linkType = typeTree.Find(item.LinkType.Id).Value;
						_editTypeButton.Sensitive = true;
					}
					else
					{
						_typeButton.Label = _noTypeText;
						_link.TypeId = null;
						_editor.SetLinkType(_link.Id, Guid.Empty);
						_linkType = null;
						_editTypeButton.Sensitive = false;
					}
					break;

				case PickerAction.Edit:
					// Edit opens the type editor window centred on the mouse, and this popup is
					// disposed once that window finishes.
					var editorWindow = new LinkTypeEditorWindow(Content, _editor, _link);
					editorWindow.Location = Xwt.Desktop.MouseLocation;
					editorWindow.X -= editorWindow.Width / 2;
					editorWindow.Y -= editorWindow.Height / 2;
					editorWindow.Show();
					editorWindow.Finished += (sender, e) =>
					{
						Dispose();
					};
					break;

				case PickerAction.Clear:
					_typeButton.Label = _noTypeText;
					_link.TypeId = null;
					_editor.SetLinkType(_link.Id, Guid.Empty);
					_linkType = null;
					_editTypeButton.Sensitive = false;
					break;
			}

			// The picker is disposed after every action, so each button click builds a new one.
			if (picker != null)
			{
				picker.Dispose();
			}
		}

		private void SetupThickness()
		{
			// Entry 0 is the default choice with value -1, and the others are fixed thickness
			// values. OnThicknessPicked relies on this order.
			if (_thicknessEntries == null)
			{
				_thicknessEntries = new List<PickerEntry>();
				_thicknessEntries.Add(new PickerEntry(EntryKind.Text, EntryIcon.None, PickerAction.Select, EntityKind.None) { Text = Strings.Get(DecodeString("", ""), 1, false), Value = -1, Color = SwatchColor });
				_thicknessEntries.Add(new PickerEntry(EntryKind.Text, EntryIcon.None, PickerAction.Select, EntityKind.None) { Text = DecodeString("", "ýL\u009B?\u0092§\u000FÆô²¯ø¹"), Value = 50, Color = SwatchColor });
				_thicknessEntries.Add(new PickerEntry(EntryKind.Text, EntryIcon.None, PickerAction.Select, EntityKind.None) { Text = DecodeString("cwP", "Ê\u0007â\u009D½x\r+Ü3Æº"), Value = 100, Color = SwatchColor });
				_thicknessEntries.Add(new PickerEntry(EntryKind.Text, EntryIcon.None, PickerAction.Select, EntityKind.None) { Text = DecodeString("ÆÐ3", "IhíXzÈ®§y¶\u001A["), Value = 150, Color = SwatchColor });
				_thicknessEntries.Add(new PickerEntry(EntryKind.Text, EntryIcon.None, PickerAction.Select, EntityKind.None) { Text = DecodeString("ãöï", "Ô\u008Dh\u0007×'~ýç"), Value = 200, Color = SwatchColor });
				_thicknessEntries.Add(new PickerEntry(EntryKind.Text, EntryIcon.None, PickerAction.Select, EntityKind.None) { Text = DecodeString("ÓÉÞ", "\u0099p\u000BË¡È\u008B"), Value = 300, Color = SwatchColor });
				_thicknessEntries.Add(new PickerEntry(EntryKind.Text, EntryIcon.None, PickerAction.Select, EntityKind.None) { Text = DecodeString("", ""), Value = 500, Color = SwatchColor });
				_thicknessEntries.Add(new PickerEntry(EntryKind.Text, EntryIcon.None, PickerAction.Select, EntityKind.None) { Text = DecodeString("¦¶¯", "¢\u0086ê}Q·Ê©"), Value = 700, Color = SwatchColor });
				_thicknessEntries.Add(new PickerEntry(EntryKind.Text, EntryIcon.None, PickerAction.Select, EntityKind.None) { Text = DecodeString("", "á\u00057\u008EúQÞ"), Value = 1100, Color = SwatchColor });
				_thicknessEntries.Add(new PickerEntry(EntryKind.Text, EntryIcon.None, PickerAction.Select, EntityKind.None) { Text = DecodeString("µ¾¼©", "Þóµû´\u0018¤?\u008DËÜ¼\u0014"), Value = 1500, Color = SwatchColor });
			}

			_thicknessButton.Clicked += (sender, e) =>
			{
				if (_thicknessPicker != null && _thicknessPicker.IsOpen)
				{
					return;
				}

				_thicknessPicker = new ListPickerPopup(Content, PopupAnchor.FromWidget(_thicknessButton), _thicknessButton.ParentWindow, _editor, null, false, null, true, false, false);
				_thicknessPicker.SetItems(_thicknessEntries);
				_thicknessPicker.ItemSelected += (pickerSender, args) =>
				{
					OnThicknessPicked(_thicknessPicker, args.Item);
				};
			};

			// The label is changed only on an exact match. For example, a thickness of 150 shows
			// the 150 entry, while 120 or -1 keeps the default thickness text.
			if (_link.Thickness > 0)
			{
				foreach (var entry in _thicknessEntries)
				{
					if (_link.Thickness == entry.Value)
					{
						_thicknessButton.Label = entry.Text;
						return;
					}
				}
			}
		}

		private void OnThicknessPicked(ListPickerPopup picker, PickerItem item)
		{
			// Index 0 resets to the default (-1). Any other index takes that entry's value; for
			// example, index 3 gives 150.
			if(item.Index > 0)
			{
				_link.Thickness = _thicknessEntries[item.Index].Value;
				_thicknessButton.Label = _thicknessEntries[item.Index].Text;
			}
			else
			{
				_thicknessButton.Label = _defaultThicknessText;
				_link.Thickness = -1;
			}

			Log.Info(LogText.Format(DecodeString("¯kcrsqC^G\u001B!!199\0\u0008S\u000Eî²¯í\u00ADÙ", "b\u009C ÜlË"), new object []{ _link.Thickness }), 646);
			_editor.SetLinkThickness(_link.Thickness, _link.Id);

			if (picker != null)
			{
				picker.Dispose();
			}
		}

		/// <summary>
		/// Needs a selected link in the plex view. The popup is centred horizontally on the link
		/// midpoint and placed half its height below it. For example, a canvas at (100,200) and a
		/// midpoint at (400,300) give X = 100+400-186.5 = 313.5 and Y = 200+300+57.5 = 557.5.
		/// </summary>
		public void PositionNearSelectedLink()
		{
			var pos = Shell.Ui.GetScreenPosition(Workspace.PlexHost.Canvas);
			PlexView.LinkLayout layout;
			Workspace.Plex.GetLinkLayout(Workspace.Plex.SelectedLink.Id, out layout);

			pos.X = pos.X + (layout.Midpoint.X - Width / 2);
			pos.Y = pos.Y + (layout.Midpoint.Y + Height / 2);

			Location = pos;
			ConstrainToScreen(Workspace.MainWindow.Screen);
		}

		private static readonly ILogger Log = LogManager.GetLogger(DecodeString("o*,\u0012%?\u000C\u0002]>äûäâòÔ\u0085þÐ®¬\u009E§³\u0093\u008F\u0083\u008Cib}QuBF^_", "z4'e|C"));

		private static readonly double ButtonMarginLeft = OsInfo.IsWindows ? 0 : 10;

		private static readonly double ButtonWidth = OsInfo.IsWindows ? 150 : 135;

		/// <summary>
		/// The values follow the direction button's cycle; SetDirection turns each state into
		/// direction bits.
		/// </summary>
		private enum DirectionState : int
		{
			None = 0,
			Directed = 1,
			Reversed = 2,
		}
	}
}
