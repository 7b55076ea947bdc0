/*
 * Builds a borderless, non-resizable Xwt popup, 350 wide, that lists reminders and targets and
 * routes clicks on them to static helpers, dialogs or the shared view. The constructor looks up
 * the reminder for the given id. When it is found, it adds a subtitle, an info section, an edit
 * link and an action button. It then lists the remaining reminders in two flag-split sections,
 * followed by one clickable row per target. The labels of the reminder rows are stored in a
 * dictionary so Refresh can rewrite their text later. Refresh also loads the current reminder's
 * details on a background task and fills the info labels through the calling thread's
 * synchronization context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.___xx__x___x__xxx__xxx;

/// <summary>
/// Each instance is tied to one reminder id passed at construction; it cannot be re-targeted
/// afterwards.
/// </summary>
public sealed class RemindersPopup : _xxx_xxxxx____xxxxx___
{
	/// <summary>
	/// Extra width reserved in each row label for the trailing icon button, which CreateReminderRow
	/// sizes to 25 as well.
	/// </summary>
	private const int IconSize = 25;

	/// <summary>
	/// Passed as the row width to CreateReminderRow so labels fit inside the 350-wide window set in
	/// the constructor.
	/// </summary>
	private const int PopupWidth = 350;

	/// <summary>
	/// Obtained with an 'as' cast from a static property, so it is null whenever that property
	/// holds another type; the filter at the reminder listing and OnReminderSelected read it
	/// without a check.
	/// </summary>
	private ___x_xxx_x_x______x__x_x _brainView;

	private Guid _reminderId;

	/// <summary>
	/// Null when the id is the sentinel value or no reminder matches; the constructor and Refresh
	/// test both the id and this field before touching the detail labels.
	/// </summary>
	private WelreLio.___x__xx_xxx__x__xx_xx_._xxx_x_xx_x________xx_._xx___xx_____xxxxxx_xx__ _reminder;

	private Label _titleLabel;

	private Label _subtitleLabel;

	private Label _statusLabel;

	private Label _detailLabel;

	/// <summary>
	/// Filled by CreateReminderRow through its labels argument; Refresh walks it to rebuild each
	/// row's text.
	/// </summary>
	private Dictionary<WelreLio.___x__xx_xxx__x__xx_xx_._xxx_x_xx_x________xx_._xx___xx_____xxxxxx_xx__, Label> _reminderLabels;

	private __x__x_xx_x__x______xx_x _owner;

	private VBox _infoBox;

	private VBox _contentBox;

	private static readonly WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x.ILogger Logger = WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._x_xxxx_xxxxxxxxx_x__x_x.GetLogger(DecodeString("ÇòÄêÝ×Ôªå\u0096¼\u0093\u008C\u009A\u009A\u008C*JqzOR@Ax*+=78", "ñâ9\u0085Sãò"));

	/// <summary>
	/// Zero or five depending on a static flag; it only affects the right margin of the action
	/// button.
	/// </summary>
	private static readonly double ButtonMarginRight = WelreLio._x_x___xxx_xx___xxx__x_._______x_xx__xx_x._xxx_xxxxxxxxx_x____xxxx ? 0.0 : 5.0;

	public RemindersPopup(__x__x_xx_x__x______xx_x owner, Guid reminderId)
		: base(owner)
	{
		_owner = owner;
		// The window has no decoration, so the coloured frame built below is its only visible
		// edge.
		base.Decorated = false;
		base.Resizable = false;
		base.ShowInTaskbar = false;
		base.Padding = 0.0;
		base.Width = 350.0;
		_reminderId = reminderId;
		// Must run before the layout code, which branches on whether this lookup returned null.
		_reminder = FindReminder(reminderId);
		_brainView = _x_xxx____x_x_x_xxxx_xxx.__x_x_xxxxx_x____x_x__xx._xx___xx_x____xxxx_x___._xxx_xxx____x__xxxxx__xx._xx_xxx__xxxxxxxxxx___x_ as ___x_xxx_x_x______x__x_x;
		// Margin 1 inside an outer box of a different background colour leaves a one-pixel frame
		// around all content.
		_contentBox = new VBox
		{
			Margin = 1.0,
			BackgroundColor = _x_x_____x____xx___xx_._xx__x__x_xxx_____x_xx__
		};
		Alignment textAlignment = Alignment.Start;
		_titleLabel = new ___xx_____x_x_x__xx_x_(WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(DecodeString("¶ý»]·\u0006ZL¯", "¶ý»]·\u0006ZL¯"), 0, false))
		{
			TextAlignment = Alignment.Center,
			Margin = 5.0
		};
		_titleLabel.Font = _titleLabel.Font.WithWeight(FontWeight.Bold);
		VBox headerBox = new VBox
		{
			BackgroundColor = _x_x_____x____xx___xx_.___x___x_xxxxxx_x__x_x_,
			Margin = 0.0,
			Spacing = 0.0
		};
		headerBox.PackStart(_titleLabel, true, true);
		_subtitleLabel = new ___xx_____x_x_x__xx_x_
		{
			TextAlignment = Alignment.Center,
			MarginBottom = 5.0
		};
		// Only an existing reminder gets a subtitle row. Zeroing the title's bottom margin keeps
		// the two header labels tight, because the subtitle supplies its own bottom margin of 5.
		if (reminderId != WelreLio.___x__xx_xxx__x__xx_xx_._xxx_x_xx_x________xx_._xx___xx_____xxxxxx_xx__.______xxxxx_xxxx_x______ && _reminder != null)
		{
			_subtitleLabel.Text = _reminder._x___xxxx_x_x__x_xx_x;
			_titleLabel.MarginBottom = 0.0;
			headerBox.PackStart(_subtitleLabel, true, true);
		}
		VBox headerFrame = new VBox
		{
			BackgroundColor = _x_x_____x____xx___xx_.__xxxxx_x__x_xx___xx___
		};
		headerFrame.PackStart(headerBox, true, true);
		_contentBox.PackStart(headerFrame, false, false);
		// Same test as above; status, detail and target labels, the edit link and the action
		// button are created only in this case. Refresh fills _statusLabel and _detailLabel later,
		// which is why they are fields.
		if (reminderId != WelreLio.___x__xx_xxx__x__xx_xx_._xxx_x_xx_x________xx_._xx___xx_____xxxxxx_xx__.______xxxxx_xxxx_x______ && _reminder != null)
		{
			_infoBox = new VBox
			{
				Spacing = 2.0,
				MarginRight = 5.0
			};
			_statusLabel = new ___xx_____x_x_x__xx_x_
			{
				TextAlignment = textAlignment,
				MarginLeft = 5.0
			};
			_infoBox.PackStart(_statusLabel, false, false);
			_detailLabel = new ___xx_____x_x_x__xx_x_
			{
				TextAlignment = textAlignment,
				MarginLeft = 5.0
			};
			_infoBox.PackStart(_detailLabel, false, false);
			// FindTarget uses First, so this throws if the reminder's target id is not in the
			// target list.
			WelreLio.___x__xx_xxx__x__xx_xx_._xxx_x_xx_x________xx_._xxx__x_xxxx__x_x_xx___x target = FindTarget(_reminder._______x_xx_____x_x__x_x);
			// The format text is filled with two fields of the target, passed in that order.
			Label targetLabel = new ___xx_____x_x_x__xx_x_(WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(DecodeString("×óÀÄÀÑ\u0093\u0085¨±¶\u0095\u0089\u009AÛ¯ayd|R", "¥\\9XTKõ\"¬wgr¨"), new string[2] { target._x____xx_x____xx_x__x_x, target._xx____x_x____xxx_x_ }))
			{
				TextAlignment = textAlignment,
				MarginLeft = 5.0
			};
			_infoBox.PackStart(targetLabel, false, false);
			_contentBox.PackStart(_infoBox, false, false);
			LinkLabel editLink = new LinkLabel
			{
				Text = WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(DecodeString("", "\"ÜKZ\u0094JBNm\u0098çý¥"), 0, false),
				MarginLeft = 5.0
			};
			// A static method is called with false before the edit dialog opens for the same
			// reminder id. The popup itself is not disposed here.
			editLink.NavigateToUrl += delegate
			{
				____xx__xx__xx__xxxx_xx_(false);
				______x__xx_x___xxx_xxx_ dialog = new ______x__xx_x___xxx_xxx_(reminderId);
				dialog.____xx_______xxx_xxx_xx_(_x_xxx____x_x_x_xxxx_xxx.__x_x_xxxxx_x____x_x__xx);
			};
			_contentBox.PackStart(editLink, false, false);
			HBox buttonBox = new HBox
			{
				Spacing = 0.0
			};
			Button button = new _xxx__xxxx__xxxx_xx_xx__(WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(DecodeString("BduwMN\u001Ev]&#&4\u0015F#\u0019\u001Aëþæ", "\u0012»\u00017r"), 0, false))
			{
				MarginRight = ButtonMarginRight
			};
			button.MarginLeft = 5.0;
			// Unlike the row handlers, this does not dispose the popup; it passes the
			// constructor's reminder with false to a static method.
			button.Clicked += delegate
			{
				_xx_____xx_xxxx_xx__xxx_.___xx_x__x_xx__x_x_x_x_(_reminder, false);
			};
			if (textAlignment == Alignment.End)
			{
				buttonBox.PackEnd(button, false, false);
			}
			else
			{
				buttonBox.PackStart(button, false, false);
			}
			_contentBox.PackStart(buttonBox, false, false);
		}
		// Excludes the reminder whose id equals the view's current id. The split below then puts
		// the flagged reminders in the first section and the rest in the second.
		List<WelreLio.___x__xx_xxx__x__xx_xx_._xxx_x_xx_x________xx_._xx___xx_____xxxxxx_xx__> list = _xx_____xx_xxxx_xx__xxx_.__xx__x__x_xx_x_xx__xx__._x_xx__x____x_xxx__xx_x_.Where((WelreLio.___x__xx_xxx__x__xx_xx_._xxx_x_xx_x________xx_._xx___xx_____xxxxxx_xx__ reminder) => reminder._x__x____x_xxxx____xx__x != _brainView._x_x_xxxxxx_____x_xx____).ToList();
		List<WelreLio.___x__xx_xxx__x__xx_xx_._xxx_x_xx_x________xx_._xx___xx_____xxxxxx_xx__> primaryReminders = list.Where((WelreLio.___x__xx_xxx__x__xx_xx_._xxx_x_xx_x________xx_._xx___xx_____xxxxxx_xx__ reminder) => reminder._xx__x__x_x_x_xxx__xx).ToList();
		List<WelreLio.___x__xx_xxx__x__xx_xx_._xxx_x_xx_x________xx_._xx___xx_____xxxxxx_xx__> otherReminders = list.Where((WelreLio.___x__xx_xxx__x__xx_xx_._xxx_x_xx_x________xx_._xx___xx_____xxxxxx_xx__ reminder) => !reminder._xx__x__x_x_x_xxx__xx).ToList();
		// Sort uses the reminder type's own ordering; each section is sorted independently.
		primaryReminders.Sort();
		otherReminders.Sort();
		_reminderLabels = new Dictionary<WelreLio.___x__xx_xxx__x__xx_xx_._xxx_x_xx_x________xx_._xx___xx_____xxxxxx_xx__, Label>();
		// The first section and its header appear only when it has entries. The second section's
		// header is always added, even when it has no reminder rows, because target rows follow
		// it.
		if (primaryReminders.Count > 0)
		{
			Widget widget = CreateSectionHeader(WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(DecodeString("öÐ¡«¡²ò¢\u0089\u0092\u0097uiz;]V^Y]Q2$7:\u0016\u000C\u00146\u001DæãæôÕÛ", ""), 0, false));
			_contentBox.PackStart(widget, false, false);
			VBox primaryBox = new VBox
			{
				MarginLeft = 5.0,
				MarginBottom = 5.0
			};
			_contentBox.PackStart(primaryBox, false, false);
			foreach (WelreLio.___x__xx_xxx__x__xx_xx_._xxx_x_xx_x________xx_._xx___xx_____xxxxxx_xx__ item in primaryReminders)
			{
				// Every row registers its label in _reminderLabels. Clicking the row goes to
				// OnReminderSelected, and the row's icon button goes to OnReminderButton.
				Widget row = CreateReminderRow(item, PopupWidth, ____xxxxxx_xxxx______x_x._xxxx__xx___x__xxxx____x, _reminderLabels, OnReminderSelected, OnReminderButton);
				primaryBox.PackStart(row, false, false);
			}
		}
		Widget otherHeader = CreateSectionHeader(WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(DecodeString("", "í³\u0002/m\u0097"), 0, false));
		_contentBox.PackStart(otherHeader, false, false);
		VBox otherBox = new VBox
		{
			MarginLeft = 5.0,
			MarginBottom = 5.0
		};
		_contentBox.PackStart(otherBox, false, false);
		foreach (WelreLio.___x__xx_xxx__x__xx_xx_._xxx_x_xx_x________xx_._xx___xx_____xxxxxx_xx__ item2 in otherReminders)
		{
			Widget row2 = CreateReminderRow(item2, PopupWidth, ____xxxxxx_xxxx______x_x._xxxx__xx___x__xxxx____x, _reminderLabels, OnReminderSelected, OnReminderButton);
			otherBox.PackStart(row2, false, false);
		}
		// One image instance is shared by every target's add button.
		Image image = ___x_xx_xx_x__xx______xx.GetImage(DecodeString("", "\u0086ï\u00ADÇÁãùHk\u000B"), true);
		// Each loop iteration captures its own 'target' variable, so every row's handlers act on
		// that row's target.
		foreach (WelreLio.___x__xx_xxx__x__xx_xx_._xxx_x_xx_x________xx_._xxx__x_xxxx__x_x_xx___x target in _xx_____xx_xxxx_xx__xxx_.__xx__x__x_xx_x_xx__xx__.___x_xxx_x_x_xxx_x____())
		{
			HBox targetRow = new HBox();
			targetRow.HeightRequest = ____xxxxxx_xxxx______x_x._xxxx__xx___x__xxxx____x;
			___xxxx_xx_x__xx_xxx_x_x addButton = new ___xxxx_xx_x__xx_xxx_x_x(image, Xwt.ButtonStyle.AlwaysBorderless);
			addButton._______xx__xx__x_____x_x += delegate
			{
				Dispose();
				_x_xxx____x_x_x_xxxx_xxx.__x_x_xx_x_xx_xx_xx__x(target);
			};
			// Centres the icon in a square slot as wide as the row height; for example, a height
			// of 30 and an image width of 20 give margins of 5 on each side.
			addButton.MarginLeft = (addButton.MarginRight = (____xxxxxx_xxxx______x_x._xxxx__xx___x__xxxx____x - image.Width) * 0.5);
			targetRow.PackStart(addButton, false, false);
			Label targetNameLabel = new ___xx_____x_x_x__xx_x_(WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(DecodeString("", "\u0017ô\u0010Ä\u001EËKÚÉ;4õ$½"), 0, false) + DecodeString("\u000F", "\u000C\u000Cè.") + target._x____xx_x____xx_x__x_x);
			targetRow.PackStart(targetNameLabel, false, false);
			targetNameLabel.ButtonPressed += delegate(object sender, ButtonEventArgs e)
			{
				// Marking the press handled stops it from propagating further before the popup is
				// disposed.
				e.Handled = true;
				Dispose();
				_x_xxx____x_x_x_xxxx_xxx.__x_x_xx_x_xx_xx_xx__x(target);
			};
			// A target whose id equals the type's static id is greyed out and made inert only
			// while the static flag is true.
			if (target._x_xxxx_xxx___x_x____x_x == WelreLio.___x__xx_xxx__x__xx_xx_._xxx_x_xx_x________xx_._xxx__x_xxxx__x_x_xx___x._xxxx___x_x__xx_xxx_x && WelreLio.___x__xx_xxx__x__xx_xx_._xxx_x_xx_x________xx_._xxx__x_xxxx__x_x_xx___x._x__x__x_xxx___xx_xx____)
			{
				addButton.Sensitive = false;
				targetNameLabel.Sensitive = false;
				targetNameLabel.TextColor = _x_x_____x____xx___xx_.____x____x___xx__xxxx_x;
			}
			otherBox.PackStart(targetRow, false, false);
		}
		// Outer box whose background shows through _contentBox's 1-pixel margin as a border.
		VBox val = new VBox
		{
			BackgroundColor = _x_x_____x____xx___xx_.__xxxxx_x__x_xx___xx___
		};
		val.PackStart(_contentBox, false, false);
		base.Content = val;
	}

	/// <summary>
	/// Nests a header box with 1-pixel top and bottom margins inside a differently coloured box,
	/// drawing thin lines above and below the centred text.
	/// </summary>
	private Widget CreateSectionHeader(string text)
	{
		HBox box = new HBox
		{
			BackgroundColor = _x_x_____x____xx___xx_.___x___x_xxxxxx_x__x_x_,
			MarginTop = 1.0,
			MarginBottom = 1.0,
			MarginRight = 0.0
		};
		box.PackStart(new ___xx_____x_x_x__xx_x_(text)
		{
			TextAlignment = Alignment.Center,
			Margin = 5.0
		}, true, true);
		VBox val = new VBox
		{
			BackgroundColor = _x_x_____x____xx___xx_.__xxxxx_x__x_xx___xx___
		};
		val.PackStart(box, true, true);
		return val;
	}

	/// <summary>
	/// XORs each character with (c + 7*i) % 255, where c is the sum of the key's first four
	/// characters truncated to a char, so the key needs at least four characters. For example, a
	/// key sum of 400 gives masks 145, 152, 159 for positions 0, 1, 2. Empty text returns an empty
	/// string.
	/// </summary>
	private static string DecodeString(string text, string key)
	{
		char c = (char)(key[0] + key[1] + key[2] + key[3]);
		char[] array = text.ToCharArray();
		for (int i = 0; i < array.Length; i++)
		{
			array[i] = (char)(array[i] ^ ((c + i * 7) % 255));
		}
		return new string(array);
	}

	/// <summary>
	/// Public and static, so it works without a popup. labels may be null, in which case nothing is
	/// recorded; otherwise Dictionary.Add throws if the same reminder is added twice.
	/// </summary>
	public static Widget CreateReminderRow(WelreLio.___x__xx_xxx__x__xx_xx_._xxx_x_xx_x________xx_._xx___xx_____xxxxxx_xx__ reminder, int width, int iconSize, Dictionary<WelreLio.___x__xx_xxx__x__xx_xx_._xxx_x_xx_x________xx_._xx___xx_____xxxxxx_xx__, Label> labels, Action<WelreLio.___x__xx_xxx__x__xx_xx_._xxx_x_xx_x________xx_._xx___xx_____xxxxxx_xx__> selectAction, Action<WelreLio.___x__xx_xxx__x__xx_xx_._xxx_x_xx_x________xx_._xx___xx_____xxxxxx_xx__> buttonAction)
	{
		HBox box = new HBox
		{
			Spacing = 5.0
		};
		// Releasing the mouse anywhere on the row selects it, not only on the label.
		box.ButtonReleased += delegate
		{
			selectAction(reminder);
		};
		// The icon widget receives the icon size and half of it, for example 30 and 15.
		box.PackStart(new _x_x___xx_x_xx____x_xx(_xx_____xx_xxxx_xx__xxx_.___x_x___x_x_x.___xxxx_xx_xxx__x__xx___(reminder._x__x____x_xxxx____xx__x, iconSize, null), iconSize * 0.5), false, false);
		// Width left for text is the row width minus the leading icon, the trailing button and 20
		// of spacing; 350 with iconSize 30 gives 350 - (30 + 25 + 20) = 275.
		Label label = new ___xx_____x_x_x__xx_x_(reminder._x___xxxx_x_x__x_xx_x)
		{
			Ellipsize = EllipsizeMode.End,
			WidthRequest = width - (iconSize + IconSize + 20.0)
		};
		// When this field is set, the plain title is replaced by three fields joined with fixed
		// separators. The target's name is appended unless the target id equals the type's static
		// id.
		if (reminder.__x___xxxxxxx___xxx____x != null)
		{
			WelreLio.___x__xx_xxx__x__xx_xx_._xxx_x_xx_x________xx_._xxx__x_xxxx__x_x_xx___x target = FindTarget(reminder._______x_xx_____x_x__x_x);
			label.Text = reminder._____xxxxx___x_xxxx__x_x + DecodeString("'", "pÜ'\u0092û'A¸7") + reminder.__xx_xxxxx_____x_xxxx___ + DecodeString("ÒÑ", "") + reminder.__x___xxxxxxx___xxx____x + DecodeString("~", "=¼Ô\u0088\u0093\n\u008FN\u0005?fpEvýÐ5");
			if (reminder._______x_xx_____x_x__x_x != WelreLio.___x__xx_xxx__x__xx_xx_._xxx_x_xx_x________xx_._xxx__x_xxxx__x_x_xx___x._xxxx___x_x__xx_xxx_x)
			{
				label.Text = label.Text + DecodeString("vpD", "") + target._x____xx_x____xx_x__x_x;
			}
		}
		labels?.Add(reminder, label);
		box.PackStart(label, false, false);
		// The trailing button appears only for unflagged reminders for which the static query
		// returns an empty list.
		if (!reminder._xx__x__x_x_x_xxx__xx && _xx_____xx_xxxx_xx__xxx_.__xx__x__x_xx_x_xx__xx__.___x_____x_x_xx__x_xxx(reminder._x__x____x_xxxx____xx__x, false, true, false).Count == 0)
		{
			___xxxx_xx_x__xx_xxx_x_x iconButton = new ___xxxx_xx_x__xx_xxx_x_x(___x_xx_xx_x__xx______xx.GetImage(DecodeString("\u0098»¿£\u009A\u008E\u009F\u0093+HviJ\\@F\u0013\r&3>\u0005\u0014@'\u0019îåçýÞÅÎÛÎ¬½þ§°\u0082", ""), true).WithSize(25.0), Xwt.ButtonStyle.AlwaysBorderless);
			iconButton._______xx__xx__x_____x_x += delegate
			{
				buttonAction(reminder);
			};
			box.PackEnd(iconButton, false, false);
		}
		return box;
	}

	/// <summary>
	/// Throws InvalidOperationException when no target has the id, and callers do not catch it.
	/// </summary>
	private static WelreLio.___x__xx_xxx__x__xx_xx_._xxx_x_xx_x________xx_._xxx__x_xxxx__x_x_xx___x FindTarget(Guid targetId)
	{
		return _xx_____xx_xxxx_xx__xxx_.__xx__x__x_xx_x_xx__xx__.___x_xxx_x_x_xxx_x____().First((WelreLio.___x__xx_xxx__x__xx_xx_._xxx_x_xx_x________xx_._xxx__x_xxxx__x_x_xx___x target) => target._x_xxxx_xxx___x_x____x_x == targetId);
	}

	/// <summary>
	/// Returns null immediately for the sentinel id. SingleOrDefault returns null when nothing
	/// matches, which is logged, and throws if two reminders share the id.
	/// </summary>
	private WelreLio.___x__xx_xxx__x__xx_xx_._xxx_x_xx_x________xx_._xx___xx_____xxxxxx_xx__ FindReminder(Guid reminderId)
	{
		if (reminderId == WelreLio.___x__xx_xxx__x__xx_xx_._xxx_x_xx_x________xx_._xx___xx_____xxxxxx_xx__.______xxxxx_xxxx_x______)
		{
			return null;
		}
		WelreLio.___x__xx_xxx__x__xx_xx_._xxx_x_xx_x________xx_._xx___xx_____xxxxxx_xx__ obj = _xx_____xx_xxxx_xx__xxx_.__xx__x__x_xx_x_xx__xx__._x_xx__x____x_xxx__xx_x_.SingleOrDefault((WelreLio.___x__xx_xxx__x__xx_xx_._xxx_x_xx_x________xx_._xx___xx_____xxxxxx_xx__ reminder) => reminder._x__x____x_xxxx____xx__x == reminderId);
		if (obj == null)
		{
			Logger.__xxxx_x_xxxxxxx__x_x_x_(WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(DecodeString("gJ\\W/3n93\0\u000B\u0005\u001D_çî÷ô×ÇÄ\u0097Øª¾ó¡Ñ\u0095Á", ""), new object[1] { reminderId }), 256);
		}
		return obj;
	}

	/// <summary>
	/// The popup is disposed before the static call, so that call runs after this window's widgets
	/// are gone.
	/// </summary>
	private void OnReminderButton(WelreLio.___x__xx_xxx__x__xx_xx_._xxx_x_xx_x________xx_._xx___xx_____xxxxxx_xx__ reminder)
	{
		Dispose();
		_xx_____xx_xxxx_xx__xxx_.__xx__x__x_xx_x_xx__xx__._x__xxx___x__xx_xx_x____(reminder);
	}

	/// <summary>
	/// Flagged reminders are applied directly: the static id is set, then the view is updated
	/// through one of two methods depending on whether one of its properties is null. Unflagged
	/// reminders open a dialog first. An empty Guid from that dialog means nothing changes and no
	/// redraw is queued.
	/// </summary>
	private void OnReminderSelected(WelreLio.___x__xx_xxx__x__xx_xx_._xxx_x_xx_x________xx_._xx___xx_____xxxxxx_xx__ reminder)
	{
		Dispose();
		if (reminder._xx__x__x_x_x_xxx__xx)
		{
			_xx_____xx_xxxx_xx__xxx_._x___xx___x_x___x___xx__ = reminder._x__x____x_xxxx____xx__x;
			if (_brainView._x___x__x_____x___x__xx != null)
			{
				_brainView._xx__x___xx__x_xx_x___xx(reminder._x__x____x_xxxx____xx__x);
			}
			else
			{
				_brainView._x___xxxxx______x__xx___(reminder._x__x____x_xxxx____xx__x, false);
			}
			_owner.QueueDraw();
			return;
		}
		____x___x_x_x__x___xxxx dialog = new ____x___x_x_x__x___xxxx(FindTarget(reminder._______x_xx_____x_x__x_x), reminder._x___xxxx_x_x__x_xx_x);
		dialog.____xx_______xxx_xxx_xx_(_x_xxx____x_x_x_xxxx_xxx.__x_x_xxxxx_x____x_x__xx);
		if (dialog._x__x_x____x_x_____xxx_x != Guid.Empty)
		{
			_xx_____xx_xxxx_xx__xxx_._x___xx___x_x___x___xx__ = dialog._x__x_x____x_x_____xxx_x;
			if (_brainView._x___x__x_____x___x__xx != null)
			{
				_brainView._xx__x___xx__x_xx_x___xx(dialog._x__x_x____x_x_____xxx_x);
			}
			else
			{
				_brainView._x___xxxxx______x__xx___(reminder._x__x____x_xxxx____xx__x, false);
			}
			_owner.QueueDraw();
		}
	}

	/// <summary>
	/// Must be called on a thread with a synchronization context, because the continuation is
	/// scheduled with FromCurrentSynchronizationContext so it can update labels. The row labels are
	/// rewritten synchronously after the task starts, so they update before the details arrive.
	/// </summary>
	public void Refresh()
	{
		if (_reminderId != WelreLio.___x__xx_xxx__x__xx_xx_._xxx_x_xx_x________xx_._xx___xx_____xxxxxx_xx__.______xxxxx_xxxx_x______ && _reminder != null)
		{
			_titleLabel.Text = _reminder._____xxxxx___x_xxxx__x_x + DecodeString("À", "\u008E-ü(!Bê¢\u0012") + _reminder.__xx_xxxxx_____x_xxxx___ + DecodeString("RQ", "\u0012ú[\n^h%XËÊ") + _reminder.__x___xxxxxxx___xxx____x + DecodeString("w", "");
			_subtitleLabel.Text = _reminder._x___xxxx_x_x__x_xx_x;
			_detailLabel.Text = WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(DecodeString("", ""), 0, false);
			_ = Task.Run(() => _xx_____xx_xxxx_xx__xxx_.__xx__x__x_xx_x_xx__xx__.__x_____xxx___xx__xx_x(_reminderId)._xxx__xxx___x_x_xxx__x__().Data).ContinueWith(delegate(Task<WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xx__x__xx_x__x___xxx> task)
			{
				// A faulted task is logged, and its result is then treated as null, so the
				// fallback text is shown instead of rethrowing.
				if (task.IsFaulted)
				{
					Logger.________x_xxx___x__xxxxx(WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(task.Exception.ToString(), Array.Empty<object>()), 320);
				}
				WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xx__x__xx_x__x___xxx details = task.IsFaulted ? null : task.Result;
				if (details != null)
				{
					_statusLabel.Text = details.___x___x__xxx_x_xx__x;
					_detailLabel.Text = details.____x_x__xxx_______xx;
					// A heading plus one indented label per entry are appended to _infoBox. Each
					// entry label shows one entry field, a fixed separator, and a second field.
					if (details._x___x______xx_xx____x_x.Count > 0)
					{
						_infoBox.PackStart(new ___xx_____x_x_x__xx_x_
						{
							Text = WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(DecodeString("", "Ô«ËUÏF\u0088f\u00176&r\u0097"), 0, false) + DecodeString("Ó", "\u0008o¹¸§\u0080"),
							MarginLeft = 5.0
						}, false, false);
						foreach (WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xx__x__xx_x__x___xxx.__xxx__xxxxx__x___x_x_x entry in details._x___x______xx_xx____x_x)
						{
							_infoBox.PackStart(new ___xx_____x_x_x__xx_x_
							{
								Text = $"{entry.__xxxxxxxxxxxx_x__x__x_}" + DecodeString("ÓÐ", "") + entry._xxxx_xxxx_____xx_xxxx_,
								MarginLeft = 20.0
							}, false, false);
						}
					}
				}
				else
				{
					_detailLabel.Text = WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(DecodeString("`BSU/ `\u0014?\0\u0005\u0004\u0016\u000B¨ÎûîÎÍþØÊ\u0086£½´\u0084\u008B\u009B¢\u0092VialDZ", ">\u0016\u0001Îu"), 0, false);
				}
			}, TaskScheduler.FromCurrentSynchronizationContext());
		}
		// Rebuilds every row label in the same format as CreateReminderRow. FindTarget runs for
		// every entry and throws on an unknown target id.
		foreach (KeyValuePair<WelreLio.___x__xx_xxx__x__xx_xx_._xxx_x_xx_x________xx_._xx___xx_____xxxxxx_xx__, Label> item in _reminderLabels)
		{
			WelreLio.___x__xx_xxx__x__xx_xx_._xxx_x_xx_x________xx_._xxx__x_xxxx__x_x_xx___x target = FindTarget(item.Key._______x_xx_____x_x__x_x);
			item.Value.Text = item.Key._____xxxxx___x_xxxx__x_x + DecodeString("û", "¬\u001CBÐtzf\u0008«\u001EÉ«'î") + item.Key.__xx_xxxxx_____x_xxxx___ + DecodeString("îý", "q\u0086\u0007Ïpo") + item.Key.__x___xxxxxxx___xxx____x + DecodeString("þ", "ÀKçã\u00028S2Ô");
			if (item.Key._______x_xx_____x_x__x_x != WelreLio.___x__xx_xxx__x__xx_xx_._xxx_x_xx_x________xx_._xxx__x_xxxx__x_x_xx___x._xxxx___x_x__xx_xxx_x)
			{
				Label value = item.Value;
				value.Text = value.Text + DecodeString("¨¢¶", "") + target._x____xx_x____xx_x__x_x;
			}
		}
	}

	/// <summary>
	/// Writes a fixed message at level 360 with no arguments.
	/// </summary>
	private void LogFailure()
	{
		Logger.__xxxx_x_xxxxxxx__x_x_x_(WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(DecodeString("Ajp@DX^b-962\n\u000BS\u0013ò¨áùé\u0084ÂßÉ¬¢£°²\u0097\u008F\u0095Ö", ""), Array.Empty<object>()), 360);
	}
}
