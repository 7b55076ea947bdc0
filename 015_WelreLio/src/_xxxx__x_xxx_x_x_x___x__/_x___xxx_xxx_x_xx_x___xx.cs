/*
 * Builds and runs the main document view: a canvas that holds a command bar, and a tree of
 * splitters around a stage widget, a notes editor, a side tab panel and a timeline pane. The
 * constructor takes the shared Brain service, points its selection back at this object, wires
 * drag-and-drop and mouse handling on the stage widget, and nests the splitters inside
 * contentSplit. Panels are shown or hidden by changing splitter positions. Most panel toggles also
 * schedule a session save. `__xxx__xx______x__xxx__` subscribes to connection and sync events and
 * starts a repeating reminder timer, and `_xx_xx_xx_x____xxx_x_` stops and unsubscribes them, so
 * the two must be called as a pair. Selection changes reach the notes editor through a one-shot
 * timeout that shows the active source and can restore a saved position once.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxxx__x_xxx_x_x_x___x__
{
	/// <summary>
	/// Implements PlexUiHelper. The constructor assigns this instance to
	/// `Brain.Selection._x_xx__x__x_xx__x__x_xxx`, so the selection object calls back into the
	/// methods below.
	/// </summary>
	public class _x___xxx_xxx_x_xx_x___xx : Canvas, WelreLio._xx_x_____x___x.__x_xxx___x____x__xx_xxx.PlexUiHelper
	{
		/// <summary>
		/// Created in the constructor. UpdateLayout places it at the top of the canvas using its
		/// HeightRequest, and it is hidden while messageMode is on.
		/// </summary>
		private _xx__xxx_x_xxx_xx_xxxx__ commandBar;

		/// <summary>
		/// Its orientation comes from the constructor. The first pane is bannerSplit and the second
		/// is NotesEditor, although AttachSidePanel can put the editor in the first pane. Its
		/// Collapsed value drives the notes show/hide helpers near the end of the class.
		/// </summary>
		public _x_xxx_xx___xxxx__x__xx_ MainSplitter;

		/// <summary>
		/// The first pane is MainSplitter and the second is sideTabs. Its position is 0 while
		/// closed, and RightPanelIsOpen moves it.
		/// </summary>
		public _x_xxx_xx___xxxx__x__xx_ RightSplitter;

		/// <summary>
		/// The root of the content area and the widget UpdateLayout positions. Its first pane is
		/// calendarSplit and its second is RightSplitter. TimelinePanelIsOpen changes its Position.
		/// </summary>
		private _x_xxx_xx___xxxx__x__xx_ contentSplit;

		private _x_xxx_xx___xxxx__x__xx_ calendarSplit;

		/// <summary>
		/// Stacks a 30-high HBox (a label and two buttons) over the stage widget. ShowForgotten
		/// opens it to exactly that height.
		/// </summary>
		private _x_xxx_xx___xxxx__x__xx_ bannerSplit;

		private _x__x__x___xx_____xxx___ sideTabs;

		private __xx__xxx__x__xx_x_____x mainTab;

		/// <summary>
		/// Stays null when `Settings.____x_xx______x_xx____xx` is true, so every use of it checks
		/// for null first.
		/// </summary>
		private __xx__xxx__x__xx_x_____x extraTab;

		public ___xx___x__x__x_xxxxx__x __x__x_x_xxxxx_x_xxx_xxx;

		public ___x_x_xxx__xxx___xx_xx_ ____xx____x_xx___xxx___x;

		public _xx____x_x____x__xx_x__x _xx_x_xx__xx______xxx_x;

		private IStageView stageView;

		private Widget stageWidget;

		private _x__x_x___x_x____x__x_ popupFactory;

		/// <summary>
		/// Painted by DrawMessage. In messageMode it covers the whole canvas, and otherwise it is
		/// hidden.
		/// </summary>
		private _x____xxxx_____xxx_xxxxx messageCanvas;

		/// <summary>
		/// lastSource and lastSourceSecondary record what ShowSource last sent to the editor. The
		/// selection timeout compares against them to avoid sending the same source again.
		/// </summary>
		private WelreLio.Core.Model.IAttachmentSource lastSource;

		private bool lastSourceSecondary;

		private bool sidePanelShown;

		private bool calendarShown;

		private bool bannerShown;

		/// <summary>
		/// Holds (source id, second Guid, text), set by OnCommandActivated. The selection timeout
		/// uses it once, when a source with Item1 as its id is shown, and then sets it back to
		/// null.
		/// </summary>
		private Tuple<Guid, Guid, string> pendingRestore;

		private _xxxxxxx__xx_xxx_x_x_x_ activePopup;

		private bool messageMode;

		/// <summary>
		/// Written by `_xxxxxxxx_x_x__xx_x_xxx_` and read back by `_x__xx______x_x__xxx____`.
		/// Calling the restore without a prior save applies the field's default value.
		/// </summary>
		private _x_xxx_xx___xxxx__x__xx_._x____x__x_x___________x savedLayoutState;

		private _x__x__x__xx__x_x_x_xxxx reminderWindow;

		/// <summary>
		/// Read by the timeout callback in StartReminderTimer. Setting it to false makes the next
		/// tick return false, which ends the repeating timer.
		/// </summary>
		private bool reminderTimerRunning;

		/// <summary>
		/// Static, so every instance shares one throttle. UpdateStoredList does its work only when
		/// at least one minute has passed since this time. MinValue lets the first call through.
		/// </summary>
		private static DateTime lastListCheck = DateTime.MinValue;

		private static readonly WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.ILogger Logger = WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__xx_x_xxxx__x_x_x__x.GetLogger(Decode("U`jToEB\\\u0017\u0004\"=>(\u000C\u001A_:\rçäúÍËÌÇôÑ«¸¡µ\u008D", "ªê±¹\u001BJK\u00A0§¿û"));

		public Widget __x_x_x_x__x_x_xx_xx_xxx
		{
			get
			{
				return stageWidget;
			}
		}

		public _xx__xxx_x_xxx_xx_xxxx__ _x____xx_x______xx_x_x_x
		{
			get
			{
				return commandBar;
			}
		}

		public DesktopMainWindow _xxxxxxx_xx_xx__x__x__x
		{
			get
			{
				// Null when the control has no parent window or its parent is not a
				// DesktopMainWindow. Callers in this class check for null before use.
				return base.ParentWindow as DesktopMainWindow;
			}
		}

		/// <summary>
		/// XOR-based symmetric transform. Running its output through it again with the same key
		/// gives back the input. The key must have at least four characters.
		/// </summary>
		private static string Decode(string text, string key)
		{
			// The base is the sum of the first four key characters, held in a 16-bit char.
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				// `%` binds tighter than `^`, so each character is XORed with (c + 7·i) mod 255, a
				// mask from 0 to 254. For example, if c is 300, index 0 uses mask 45 and index 1
				// uses mask 52. The mask repeats every 255 characters.
				array[i] = (char)(array[i] ^ (c + i * 7) % 255);
			}
			var result = new string(array);
			return result;
		}

		private static string Translate(string text, int variant)
		{
			// Forwards the text and variant to GetText with false as the third argument. Callers
			// use variants 0 to 3.
			return WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(text, variant, false);
		}

		public bool RightPanelIsOpen
		{
			get
			{
				return sidePanelShown;
			}
			set
			{
				// Returning early on an unchanged value skips both the splitter update and the
				// session save.
				if (sidePanelShown == value)
				{
					return;
				}
				sidePanelShown = value;
				if (sidePanelShown)
				{
					// Opening sets the splitter's limits and moves the divider to 325, enables the
					// splitter flag, and calls `_x_x_______x___xxx__x_xx` on the main tab content
					// with null arguments.
					RightSplitter._x__xx_xx_x____xx____ = 1.0;
					RightSplitter._xx_x___x__xxxxx_xx_____ = 270.0;
					RightSplitter.Position = 325.0;
					RightSplitter.____x_xxxx__x___xxx__ = true;
					__x__x_x_xxxxx_x_xxx_xxx._x_x_______x___xxx__x_xx(null, null);
				}
				else
				{
					// Closing sets every size value to 0, which gives the side panel no space.
					RightSplitter._x__xx_xx_x____xx____ = 0.0;
					RightSplitter._xx_x___x__xxxxx_xx_____ = 0.0;
					RightSplitter.Position = 0.0;
					RightSplitter.____x_xxxx__x___xxx__ = false;
				}
				// Both branches reach this line, so any real change is saved.
				WindowSession.ScheduleSave();
			}
		}

		public int RightPanelSelectedTab
		{
			get
			{
				// Converts the current tab into its index in the tab collection.
				return sideTabs._xx___x____xxxxxx_x_xx_x.__x___xx_____x__x___x_xx(sideTabs.___xx__xxx_xxx_______x__);
			}
			set
			{
				// The value is used directly as an index, so it must be a valid position in the
				// tab list.
				sideTabs.___xx__xxx_xxx_______x__ = sideTabs._xx___x____xxxxxx_x_xx_x._xx_____x__x_xxx_xx___xx[value];
			}
		}

		public bool __xxx_xx__x_xxxx_xx
		{
			get
			{
				// True only when the panel is open and mainTab is the current tab. A closed panel
				// reports false even if mainTab is still selected.
				return RightPanelIsOpen && sideTabs.___xx__xxx_xxx_______x__ == mainTab;
			}
		}

		public bool _x_xx_x_x_xx_xx__x_xxx__
		{
			get
			{
				return RightPanelIsOpen && sideTabs.___xx__xxx_xxx_______x__ == extraTab;
			}
		}

		public void _x__x_x____xx_x_xxx_xx_x()
		{
			// Opens the panel first, then selects mainTab. Setting the tab alone would leave the
			// panel closed.
			RightPanelIsOpen = true;
			sideTabs.___xx__xxx_xxx_______x__ = mainTab;
		}

		public void _____x_x___xxx_x_x_x____()
		{
			// extraTab does not exist when the setting at construction time turned it off, so this
			// call does nothing then.
			if (extraTab == null)
			{
				return;
			}
			RightPanelIsOpen = true;
			sideTabs.___xx__xxx_xxx_______x__ = extraTab;
		}

		public bool ___xx__x_x____xx_xx___x_
		{
			get
			{
				return __xx_xxx____x_xx_x_x__x_.____x__x_____x__xx_x_x__;
			}
		}

		public void _xx___xxx_xxxxx___x_(bool includeChildren = false)
		{
			// Does nothing unless `____x__x_____x__xx_x_x__` on the focus target is true.
			if (!__xx_xxx____x_xx_x_x__x_.____x__x_____x__xx_x_x__)
			{
				return;
			}
			List<Guid> ids = __xx_xxx____x_xx_x_x__x_._xxx_xx_xx_xx__xxxx_xx(true, false, true);
			// Selects the Guids the focus target returns. includeChildren is passed through, and
			// the third argument is always false.
			Brain.Selection.Select(ids, includeChildren, false);
		}

		public bool TimelinePanelIsOpen
		{
			get
			{
				return calendarShown;
			}
			set
			{
				if (calendarShown == value)
				{
					return;
				}
				// Only opening is guarded. If `_x_x____xxx_xxxx___x__` is false, a message is
				// shown and the method returns before calendarShown changes, so the getter still
				// reports closed. Closing is always allowed.
				if (!_x_xx__xx__x_xxx___x_xx_._x_x____xxx_xxxx___x__ && value)
				{
					_x_xx__xx__x_xxx___x_xx_.Dialogs.ShowMessage(Translate(Decode("hGY&\u000F51+\u000F\u0002\u001AU×ù÷åÿÁÉçÕ\u0091º\u00A0", "ý\tYÍ¼Vq"), 0), Translate(Decode("\u009F\u0092\u0082\u008B°\u0098m\u007F{vN\tz\\Q&&86:'\u0003\u0010>ôìþãíìÂãÈ®", "5³³=¨¿"), 0));
					return;
				}
				calendarShown = value;
				if (calendarShown)
				{
					contentSplit._x__xx_xx_x____xx____ = 0.0;
					// 130 is the height given to calendarSplit when open, and 0 collapses it. The
					// other size value is 0 in both branches.
					contentSplit.Position = 130.0;
				}
				else
				{
					contentSplit._x__xx_xx_x____xx____ = 0.0;
					contentSplit.Position = 0.0;
				}
				WindowSession.ScheduleSave();
			}
		}

		public bool ShowForgotten
		{
			get
			{
				return bannerShown;
			}
			set
			{
				if (bannerShown == value)
				{
					return;
				}
				// The field changes at once, but the splitter is moved on the application thread,
				// so this setter can be called from any thread. Unlike the other panel toggles it
				// does not schedule a session save.
				bannerShown = value;
				Application.ExecuteOnApplicationThread(delegate
				{
					if (bannerShown)
					{
						bannerSplit._x__xx_xx_x____xx____ = 1.0;
						// 30 matches the HBox HeightRequest set in the constructor, so the banner
						// row fits its contents.
						bannerSplit.Position = 30.0;
					}
					else
					{
						bannerSplit._x__xx_xx_x____xx____ = 0.0;
						bannerSplit.Position = 0.0;
					}
				}, true);
			}
		}

		public bool _x____x_xx_x_x__xxx_xx_x
		{
			get
			{
				// Reports whether a menu command is enabled for a request created with
				// `_xxx_xx_xx_xx_xx__x`.
				return MainMenu.Get<WelreLio._xxxx__x_xxx_x_x_x___x__._____xx_xx_x__x_x__xx.____xx___xx_xxxx__>().IsEnabled(new ___________x_xxxxx_xx_x(__xxxxxxxx__xx___xx_____._xxx_xx_xx_xx_xx__x));
			}
		}

		public WelreLio._xxxx__x_xxx_x_x_x___x__.__xxx___xxx____xxx____xx.__xx_xx_xx__x_xxxx_____x __xx_xxx____x_xx_x_x__x_
		{
			get
			{
				// An explicit cast of the command bar's FocusTarget, so it throws
				// InvalidCastException if the target is a different type.
				return (WelreLio._xxxx__x_xxx_x_x_x___x__.__xxx___xxx____xxx____xx.__xx_xx_xx__x_xxxx_____x)_x____xx_x______xx_x_x_x.FocusTarget;
			}
		}

		public WelreLio._xx_x_____x___x._xx_xx_x_xxx_xxxxxxxxxx Brain
		{
			get;
			private set;
		}

		public bool __xxxxxxx__x_xx_xxxx
		{
			get
			{
				// True only when all of these hold: there is a parent window, the platform check
				// on it passes, `__xx_xxxxx___xx__x__x_` is false, and the editor reports
				// `_x__xxxx_x___x_xx_x____x`.
				if (base.ParentWindow == null || !_x_xx__xx__x_xxx___x_xx_.Platform.__xxxx____xxx_xxxx__xxxx(base.ParentWindow as Window) || __xx_xxxxx___xx__x__x_ || !NotesEditor._x__xxxx_x___x_xx_x____x)
				{
					return false;
				}
				return true;
			}
		}

		public bool _x__x__xx_x_x___x____x__
		{
			get
			{
				// Same gate as the property above, plus the focus target must not have
				// `___x____x_xx_x_xxx_x__` set, and the editor must report `_x_x_xx_xx__x_xx_x_x`.
				if (base.ParentWindow == null || !_x_xx__xx__x_xxx___x_xx_.Platform.__xxxx____xxx_xxxx__xxxx(base.ParentWindow as Window) || __xx_xxxxx___xx__x__x_ || (__xx_xxx____x_xx_x_x__x_ != null && __xx_xxx____x_xx_x_x__x_.___x____x_xx_x_xxx_x__) || !NotesEditor._x_x_xx_xx__x_xx_x_x)
				{
					return false;
				}
				return true;
			}
		}

		public _x_x_xx_xxxx__x___xx_xx_ _xxx__xxxxx_xxx___x_x__x
		{
			get
			{
				return NotesEditor.__xxx_xx_x__x__x__x__;
			}
		}

		public bool __xx_xxxxx___xx__x__x_
		{
			get
			{
				// Both flags on the command bar's focus target must be true.
				return _x____xx_x______xx_x_x_x.FocusTarget.___x____x_xx_x_xxx_x__ && _x____xx_x______xx_x_x_x.FocusTarget.___xxx_xxx_x____x_xxxxx_;
			}
		}

		public bool _xx____xx_xx___x__x_xxxx(WelreLio._xx_x_____x___x.__x_xxx___x____x__xx_xxx._x___xxx__x______x___x__ view)
		{
			// Compares references with the selection of the static CurrentBrain, and returns false
			// when there is no CurrentBrain.
			return DesktopMainWindow.CurrentBrain != null && DesktopMainWindow.CurrentBrain.Selection == view;
		}

		public _xxxxxxx__xx_xxx_x_x_x_ _x____xxxxx_xx_x_x_x_xx
		{
			get
			{
				return activePopup;
			}
			set
			{
				// When a non-null value is assigned, it subscribes a handler that sets the field
				// to null when the popup raises `_x_xx___x____xxxx_xx__xx`, so a popup that closes
				// itself is dropped from this property.
				activePopup = value;
				if (activePopup != null)
				{
					activePopup._x_xx___x____xxxx_xx__xx += delegate(object sender, EventArgs e)
					{
						activePopup = null;
					};
				}
			}
		}

		public void _______xx_xx_xxxxx__x_x_(____xx___x__x_x_x___ kind)
		{
			// Only one popup is kept. Any existing popup is hidden if visible, disposed, and
			// cleared before a new one is made.
			if (_x____xxxxx_xx_x_x_x_xx != null)
			{
				if (_x____xxxxx_xx_x_x_x_xx.Visible)
				{
					_x____xxxxx_xx_x_x_x_xx.Hide();
				}
				_x____xxxxx_xx_x_x_x_xx.Dispose();
				_x____xxxxx_xx_x_x_x_xx = null;
			}
			__xxxxxxx_xx_x__x_ edit = _x____xx_x______xx_x_x_x._x__xxx_x________xx_x_x(kind);
			// Bounds start from the platform rectangle of the command bar edit widget and are
			// narrowed to 300 wide, so the left edge stays where it was.
			Rectangle rectangle = _x_xx__xx__x_xxx___x_xx_.Platform._x__xx_xx_x______x_xx_x_(edit._x_x_xxx____xxxxxxx_____);
			Rectangle bounds = rectangle;
			bounds.Width = 300.0;
			// The default kind builds a `___xxx__xxx_xx_____x___` with an empty Guid. The
			// `_x_xx_x____x__x____x_xx_` kind builds a `_____x_x_x___x____xx__x`, and the
			// `_xx_xxx_xxx_xx___xxx__xx` kind asks popupFactory. Any other kind leaves the
			// property null, so no handler is attached.
			if (kind == default(____xx___x__x_x_x___))
			{
				___xxx__xxx_xx_____x___ collection = new ___xxx__xxx_xx_____x___(this, bounds, edit._x_x_xxx____xxxxxxx_____.ParentWindow, Brain, Guid.Empty, false, true, Translate(Decode("$h\"v", "\u008B¯´^%¬_\u0081.YISó"), 0));
				_x____xxxxx_xx_x_x_x_xx = collection;
			}
			else if (kind == ____xx___x__x_x_x___._x_xx_x____x__x____x_xx_)
			{
				_____x_x_x___x____xx__x edit2 = new _____x_x_x___x____xx__x(this, bounds, edit._x_x_xxx____xxxxxxx_____.ParentWindow, Brain, new List<Guid>(), false, true, Translate(Decode("O|wLIAR\u0013\n*$0\u0007\u0006\u001A\u0010RÂéåñéÇÙÑï£®", "+o\\\u0015"), 0));
				// When the new popup reports `___x__xxxx__x__x____xx`, it gets a message and a
				// follow-up call before it is stored.
				if (edit2.___x__xxxx__x__x____xx)
				{
					edit2._x____x__x_x_x___x_x_xxx(Translate(Decode("/I:8/!DîÐ×", "´\u0089cF.\u0012S>7¯$f"), 0), false);
					edit2.____x_xx_x______x__xx__();
				}
				_x____xxxxx_xx_x_x_x_xx = edit2;
			}
			else if (kind == ____xx___x__x_x_x___._xx_xxx_xxx_xx___xxx__xx)
			{
				DesktopMainWindow.__x_x__x_x__xx__xx_xx__x(false);
				// This kind is 400 wide and aligned to the right edge of the widget rectangle. For
				// example, if Right is 1200, Left becomes 800.
				bounds.Width = 400.0;
				bounds.Left = rectangle.Right - bounds.Width;
				_x____xxxxx_xx_x_x_x_xx = popupFactory._xxx_x___x__x___xxx_xxx_(bounds, edit._x_x_xxx____xxxxxxx_____.ParentWindow);
			}
			if (_x____xxxxx_xx_x_x_x_xx != null)
			{
				// Handles a confirm from the popup. `value` decides whether the popup is disposed
				// at the end. Any early return below keeps the popup alive.
				_x____xxxxx_xx_x_x_x_xx.____x__x_x_____xxx__xx_ += delegate(object sender, __xx__x_xx__xx_x___x_x_ args)
				{
					if (args._x__xxxx___x__x_xxxxx__ is ____xxx___x_x_xxxx___x__)
					{
						return;
					}
					// A count of zero or less means there is nothing to act on, so the popup stays
					// open.
					if (args._xx__xxxx__x_x___x_x___ <= 0)
					{
						return;
					}
					bool value = true;
					if (args._x__xxxx___x__x_xxxxx__.__xxxxx_xxxx_x_x_xxxx___ == default(___x___x_x__x_xx___xx_x))
					{
						// When the first item's ModType is 102, the handler returns before the
						// dispose step.
						if (args._x__xxxx___x__x_xxxxx__._xx_xx__xx___x_xx_x__x__ != null && args._x__xxxx___x__x_xxxxx__._xx_xx__xx___x_xx_x__x__[0].ModType == (WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__x_x_x_x____x_x_____.__xxx__xx__xxxxxx_xxxxxx)102)
						{
							return;
						}
						// Three actions in priority order: pass the item's id to MainMenu, use the
						// alternate Brain call when Command or Alt is held, or activate the item
						// through Brain.
						if (args.__xxxx____x___x____xxx)
						{
							MainMenu._x_xx__xxx_x_xx_xxxx_(args._x__xxxx___x__x_xxxxx__._x___xx__xx___x____x___x.Id);
							return;
						}
						if (Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Command) || Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Alt))
						{
							Brain._x__xxxx_xxx___xx_x_xx__(args._x__xxxx___x__x_xxxxx__._x___xx__xx___x____x___x);
							return;
						}
						try
						{
							Brain._xxx___________x___xxxx_(args._x__xxxx___x__x_xxxxx__._x___xx__xx___x____x___x);
						}
						catch (WelreLio._____x__x__x__xxx_______.___x_xx_xx________x__xx_)
						{
							WelreLio._____x__x__x__xxx_______.__xx__x_x__x_xxx_x____x_ ex2 = WelreLio._____x__x__x__xxx_______.__xx__x_x__x_xxx_x____x_.____x____xx_x_______xxx(Translate(Decode("ÌíüåüÃÎ\u009Cí¨¨»²´\u0097£\u0082¨rnxthF", ""), 0), Brain.__x__xxxxxx_x_xx____x___, (WelreLio._____x__x__x__xxx_______.__xx__x_x__x_xxx_x____x_._xx__x__xxxxxxx_xxxx__x)3, default(WelreLio._____x__x__x__xxx_______.NotificationPriority));
							_x_xx__xx__x_xxx___x_xx_.Dialogs.ShowNotification(ex2);
						}
					}
					else if (args._x__xxxx___x__x_xxxxx__.__xxxxx_xxxx_x_x_xxxx___ == ___x___x_x__x_xx___xx_x.__xxx_xx___xx_x___xx_xx)
					{
						// Whitespace-only text keeps the popup open and shows a message in it
						// instead of closing.
						if (_x____xxxxx_xx_x_x_x_xx.__x__xx_x_x_xx__x__x__x.Trim().Length == 0)
						{
							value = false;
							_x____xxxxx_xx_x_x_x_xx._x____x__x_x_x___x_x_xxx(Translate(Decode("$4²ü\n*KöÍÒõ\u0007Ö", "[,ô'ÔVã\u0099Ë"), 0), true);
						}
						else if (_x____xxxxx_xx_x_x_x_xx is ___xxx__xxx_xx_____x___)
						{
							string input = _x____xxxxx_xx_x_x_x_xx.__x__xx_x_x_xx__x__x__x.Trim();
							if (input.Length > 0)
							{
								// Text is split on ';' and each trimmed, non-empty part is looked
								// up separately. For example, "a; ;b" gives lookups for "a" and
								// "b", and the blank middle part is skipped.
								string[] array = input.Split(';');
								foreach (string text in array)
								{
									string text2 = text.Trim();
									if (text2.Length > 0)
									{
										WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._xx__x_xx_xx_x__xx_xx_x searchManagerItem = _x_____x______x_xx_x_xx._xxx_x__xxxxx____x__x__(Brain, Guid.Empty, text2);
										// A successful lookup activates that item. A failed one is
										// only logged, and the loop goes on with the next part.
										if (((WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.ServiceResult<WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._xx__x_xx_xx_x__xx_xx_x>)searchManagerItem).IsSuccess())
										{
											Brain.ActivateThought(searchManagerItem.Id, true, null);
										}
										else
										{
											Logger.__x__x__xx__x_xx_x_xx_x_(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(Decode("§4Ü#,+ªãùîïßC¥ÇâÇãç§K", "9£¡²¸¦Ç"), new object[] { text2 }), 347);
										}
									}
								}
							}
						}
						else if (_x____xxxxx_xx_x_x_x_xx is _____x_x_x___x____xx__x)
						{
							// This popup type sends its raw text to the helper, which calls back
							// with each Guid to activate.
							_x_____x______x_xx_x_xx._x_x__x_xx_x___x__x_x_x_(Brain, Guid.Empty, _x____xxxxx_xx_x_x_x_xx.__x__xx_x_x_xx__x__x__x, delegate(Guid id)
							{
								Brain.ActivateThought(id, true, null);
							});
						}
					}
					if (value)
					{
						// Reached for the second-type branch and for default items that were
						// activated. Disposing here ends the popup after its action.
						_x____xxxxx_xx_x_x_x_xx.Dispose();
					}
				};
			}
		}

		/// <summary>
		/// Subscribed to a Brain event in the constructor and removed in `_xx_xx_xx_x____xxx_x_`.
		/// Works through each attachment in the event arguments.
		/// </summary>
		public void __x___xx__x_x____xx___x_(object sender, WelreLio._xx_x_____x___x._x_xxxxx__xx_x_xx_x_x_xx args)
		{
			foreach (WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______ attachment in args._xxxxxxxxx_xxx___xxxx_x)
			{
				// Any attachment that fails one of the four conditions is skipped: the setting is
				// on, Type is 3, Location has the expected prefix, and SourceType is 2.
				if (!_x_xx__xx__x_xxx___x_xx_.Settings.___x_xx____xx_xxx_____ || attachment.Type != (WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxxx_x_x__xxx___xx___)3 || !attachment.Location.StartsWith(Decode("P`¦ÉüÜÛÙÚé\n<JPON }O&)-1+40Hì×¥æãÞÝÇÊØÉàÈÈ", "B¦î{nÍè")) || attachment.SourceType != (WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______.__xxx__xx_xx__x_xxxxxxx_)2)
				{
					continue;
				}
				// Skips sources that already have an item whose kind is 5, so repeat events do not
				// add a duplicate.
				if (Brain._x_xxxxx_xx_x_xx__xx_xx_(attachment.SourceId, attachment.SourceType, true, false).Item.FirstOrDefault((WelreLio._____x__x__x__xxx_______._xxxx__x_x____xx_____ existing) => existing._x_xxxxxx_xxx_xxxx_xxxxx == (WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxxx_x_x__xxx___xx___)5) != null)
				{
					continue;
				}
				// Drops the first seven characters of Location and keeps the rest as input for the
				// helper.
				string text = attachment.Location.Substring(7);
				string text2 = WelreLio._____x__x__x__xxx_______._xxx__xxxx_x_xxxx___xx._xx__xxxxx_x___x_x____xx(text);
				// The temporary file is named after the helper's result plus a fixed suffix,
				// inside a directory returned by the platform object.
				string text3 = Path.Combine(_x_xx__xx__x_xxx___x_xx_._x_x_x__x_x__x_____xx_xx.__x____xxxx_x__x__xx__(), text2 + Decode("V\u000Fèê", ">\u008DEg9h,"));
				// Runs with 200 as a numeric argument and two callbacks. On success the file is
				// handed to Brain for the source and then deleted. On failure only a log entry is
				// written, and nothing is retried.
				WelreLio._____x__x__x__xxx_______._xxx__xxxx_x_xxxx___xx._x_x___xx_xx__x____xx_x(text2, text3, 200, delegate
				{
					Brain._xx_x_xxxx_xx__xx_x___xx(attachment.SourceId, text3);
					File.Delete(text3);
				}, delegate
				{
					Logger._____x_x___x_xxxxx_x_x_x(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(Decode("g¶õikHH'Eô\u0002øðý]\u0016²â,?º5,d", "ÚÒzªµ9\u0099¾N\u0013'ß±=Èr"), new object[] { text }), 388);
				});
			}
		}

		public void Redraw()
		{
			// Null-checked because the editor's tile view may be missing.
			if (_xxx__xxxxx_xxx___x_x__x != null)
			{
				_xxx__xxxxx_xxx___x_x__x.RefreshTiles(false);
			}
		}

		public _x___xxx_xxx_x_xx_x___xx(WelreLio._xx_x_____x___x.__x_xxxxx_x_x____x_xxxx_ graph, Guid rootId, WelreLio._xx_x_____x___x.__x_xxx___x____x__xx_xxx.__xx__x__xxx__xxxx__x_x_ dataWindowView, _x_xxx_xx___xxxx__x__xx_._x__x_x_xxx____xxxxx___x orientation)
		{
			// Brain comes from the service container. The object's own selection is then pointed
			// back at this helper.
			Brain = _x_xx__xx__x_xxx___x_xx_.Services._x_x_xxxx__xxx____x_xxxx<WelreLio._xx_x_____x___x._xx_xx_x_xxx_xxxxxxxxxx>();
			Brain.Selection._x_xx__x__x_xx__x__x_xxx = this;
			// The predicate is true only on the UI thread and only while the static flag is set.
			Brain.Selection.____x_xxxxxxx__x____ = () => !Application.InvokeRequired && _x_x_xx_xxxx__x___xx_xx_._x_x____x____xxxx_x_xx;
			// Paired with the removal in `_xx_xx_xx_x____xxx_x_`. Without that removal the handler
			// would stay on the shared Brain object.
			Brain._xxxxx_______x_xxxx_x_xx += __x___xx__x_x____xx___x_;
			WelreLio._xxxx__x_xxx_x_x_x___x__.__xxx___xxx____xxx____xx.__xx_xx_xx__x_xxxx_____x state = new WelreLio._xxxx__x_xxx_x_x_x___x__.__xxx___xxx____xxx____xx.__xx_xx_xx__x_xxxx_____x(this, WelreLio._xxxx__x_xxx_x_x_x___x__.__xxx___xxx____xxx____xx.__xx_xx_xx__x_xxxx_____x._x_x__x__x_x_xxxx_xxx__._xx_xx__x__xx__xx_x__x_x, true, false, true, true, true, true, true, true, true)
			{
				_x____x_________xxxxx_x = true,
				___x_x___xxxxx__x__xxx = true
			};
			commandBar = new _xx__xxx_x_xxx_xx_xxxx__(rootId, Brain, MainMenu._xx___xx___x_x__x__x____, MainMenu.___x________x_______x_xx, MainMenu.__xx___x__xxx_xx__xx_xx, MainMenu._xxxxx__xxxx__x________x, MainMenu._xx___xx__x_x____xx__x, state, 40.0)
			{
				BackgroundColor = GuiColors.__xxxx_x_xx__xxxx_____xx
			};
			_x_xx__xx__x_xxx___x_xx_.Platform.__x_xxxx_x_xxx____x_____(commandBar, true);
			// Sets the text shown in the command bar's focus target.
			__xx_xxx____x_xx_x_x__x_.__x__xx_x_xxx_x____xxx_ = Translate(Decode("?\u0012×|×", "P¬\u0086;"), 0);
			// Layout is redone only in full screen, because only there UpdateLayout places the bar
			// according to the target's text length.
			__xx_xxx____x_xx_x_x__x_._x_xx__xx_____xx_x___x__ += delegate(object sender, Ixlerio.______x__xx___xxx______._xx__________x__x__xxxx e)
			{
				if (_xxxxxxx_xx_xx__x__x__x != null && _xxxxxxx_xx_xx__x__x__x.IsFullScreen)
				{
					UpdateLayout();
				}
			};
			__xx_xxx____x_xx_x_x__x_._x________xx_____x_ += OnCommandActivated;
			// Both this event and GotFocus update the main menu for the focus target and set the
			// tile view flag, so the menu follows whichever part was used last.
			__xx_xxx____x_xx_x_x__x_._____x_xxxxxx__x_xx_x__x.____xx__x__xxx__x_xx_xx_ += delegate(object sender, EventArgs e)
			{
				MainMenu._x___x___xxx___x__xxx_x_(__xx_xxx____x_xx_x_x__x_);
				_xxx__xxxxx_xxx___x_x__x._x_xxx___x_x__xxx_x__xxx = true;
			};
			__xx_xxx____x_xx_x_x__x_.GotFocus += delegate(object sender, EventArgs e)
			{
				MainMenu._x___x___xxx___x__xxx_x_(__xx_xxx____x_xx_x_x__x_);
				_xxx__xxxxx_xxx___x_x__x._x_xxx___x_x__xxx_x__xxx = true;
			};
			_xx_x_xx__xx______xxx_x = new _xx____x_x____x__xx_x__x(this);
			_xx_x_xx__xx______xxx_x.__x__xx__x___xxxxxx_x___._xxx__xxx__x_x_xx_x__xx = _x_xx__xx__x_xxx___x_xx_.Settings.__xxxx_xx_xxx___x____xx;
			// The first day of the week is Monday when the setting is on, otherwise Sunday.
			_xx_x_xx__xx______xxx_x.____x_xxxx_xxx___xx_xx._xxxx_x_xxxxxxx_xxx__x = ((_x_xx__xx__x_xxx___x_xx_.Settings._x__xxx_xxx___x__xxxx_xx) ? DayOfWeek.Monday : DayOfWeek.Sunday);
			// Starts with Position 0, so the timeline pane has no space until TimelinePanelIsOpen
			// opens it.
			contentSplit = new _x_xxx_xx___xxxx__x__xx_
			{
				___x__xxxx____x_x_x_x_ = _x_xxx_xx___xxxx__x__xx_._x__x_x_xxx____xxxxx___x.___xxxx_xx_x_x_x_xx_x___,
				______x_xxx_x_xx_x_x__x_ = _x_xxx_xx___xxxx__x__xx_.____x_x____x____x__xx___.___x_xx_x_xxx_xxxxx_x__,
				____x_xxxx__x___xxx__ = false,
				__xxx_xx_x__x____x__xxx_ = false,
				_x__xxx_xxxxxxx_x__xx_xx = false,
				_x__xx_xx_x____xx____ = 0.0,
				Position = 0.0,
				_x__xx___________xx_xx_x = 0.0,
				_____x__x_x_x___x_x_xxxx = false
			};
			_x_xx__xx__x_xxx___x_xx_.Platform.__x_xxxx_x_xxx____x_____(contentSplit, true);
			// Created here, but UpdateLayout gives it zero bounds and hides it until messageMode
			// is on.
			messageCanvas = new _x____xxxx_____xxx_xxxxx(DrawMessage);
			AddChild(messageCanvas);
			// Starts closed with Position 0. RightPanelIsOpen gives it a size later.
			RightSplitter = new _x_xxx_xx___xxxx__x__xx_
			{
				___x__xxxx____x_x_x_x_ = _x_xxx_xx___xxxx__x__xx_._x__x_x_xxx____xxxxx___x._xxx_xx_xx___x_x______,
				______x_xxx_x_xx_x_x__x_ = _x_xxx_xx___xxxx__x__xx_.____x_x____x____x__xx___.___x_xx_x_xxx_xxxxx_x__,
				____x_xxxx__x___xxx__ = false,
				__xxx_xx_x__x____x__xxx_ = false,
				_____x__x_x_x___x_x_xxxx = false,
				_x__xxx_xxxxxxx_x__xx_xx = false,
				_x__xx_xx_x____xx____ = 0.0,
				Position = 0.0,
				____xx____x_x___xx___xx_ = 400.0
			};
			contentSplit.__x_x___x__xxx_xx__xxx__ = RightSplitter;
			// The first pane of contentSplit. Its own Position is 160, with another size value of
			// 100.
			calendarSplit = new _x_xxx_xx___xxxx__x__xx_
			{
				___x__xxxx____x_x_x_x_ = _x_xxx_xx___xxxx__x__xx_._x__x_x_xxx____xxxxx___x._xxx_xx_xx___x_x______,
				______x_xxx_x_xx_x_x__x_ = _x_xxx_xx___xxxx__x__xx_.____x_x____x____x__xx___.___x_xx_x_xxx_xxxxx_x__,
				____x_xxxx__x___xxx__ = false,
				__xxx_xx_x__x____x__xxx_ = false,
				_x__xxx_xxxxxxx_x__xx_xx = false,
				_x__xx_xx_x____xx____ = 0.0,
				Position = 160.0,
				_x__xx___________xx_xx_x = 0.0,
				_xx_x__x_xxx_x__xx_xx___ = 100.0,
				_____x__x_x_x___x_x_xxxx = false
			};
			_x_xx__xx__x_xxx___x_xx_.Platform.__x_xxxx_x_xxx____x_____(calendarSplit, true);
			calendarSplit.__x_x___x__xxx_xx__xxx__ = _xx_x_xx__xx______xxx_x;
			calendarSplit.__xxxx_xx_x__x_x_x_xx_xx = _xx_x_xx__xx______xxx_x.____x_xxxx_xxx___xx_xx;
			contentSplit.__xxxx_xx_x__x_x_x_xx_xx = calendarSplit;
			MainSplitter = new _x_xxx_xx___xxxx__x__xx_
			{
				___x__xxxx____x_x_x_x_ = orientation
			};
			// Each divider change saves the session and sets the editor flag from
			// `_x___x_x_x_____x_____x_x`. It also refocuses the command bar, unless
			// `__xxxx_____x_xx__xx__` is true or the editor flag is false.
			MainSplitter.___x___xx____xx__x_x__x += delegate(object sender, EventArgs e)
			{
				WindowSession.ScheduleSave();
				NotesEditor.___x_xx____xx____xxx_x_x = !_x___x_x_x_____x_____x_x;
				if (!__xxxx_____x_xx__xx__ && NotesEditor._x__xxxx_x___x_xx_x____x)
				{
					__xx_xxx____x_xx_x_x__x_.SetFocus();
				}
			};
			_x_xx__xx__x_xxx___x_xx_.Platform.__x_xxxx_x_xxx____x_____(MainSplitter, true);
			RightSplitter.__x_x___x__xxx_xx__xxx__ = MainSplitter;
			// The stage view is made from Brain.Selection, so drag and mouse events below go to
			// the same selection object.
			stageView = _x_xx__xx__x_xxx___x_xx_.Platform._xx_____xx_xx_x__xx___xx(Brain.Selection);
			_x_xx__xx__x_xxx___x_xx_._x_x_xx___x_xx_xxxx_x__x._x_xxx____x_x_xx___x____(graph.____xxx______x_xx______x, graph.UserId);
			// Runs UpdateStoredList on the thread pool, and exceptions are logged rather than
			// lost. Its static one-minute throttle means later instances usually skip the work.
			WelreLio._____x__x__x_xx___x_x_.__xx___x_____xxx_xx__xx_.EnableExceptionLogging(Task.Run(new Action(UpdateStoredList)));
			// The graph call runs only when the static flag `___x_x_x_x_x_xxx__xx_x` is false.
			// Brain is then given the graph, a mode value and the data window view, in that order.
			if (!_x_xx__xx__x_xxx___x_xx_.___x_x_x_x_x_xxx__xx_x)
			{
				graph._x__x____xxx___x_x_xx___();
			}
			Brain._xxxxx___x__xx_x_x__x___(graph);
			Brain.__x____xxx___x_xxxx__xx_(WelreLio._xx_x_____x___x._xx_xx_x_xxx_xxxxxxxxxx._x__________x_xxx_x_x, null);
			Brain._x_x_xx__x_xx_____x____x(dataWindowView);
			// Wraps the native stage view as an Xwt widget. `External` sizing leaves its size to
			// the native view.
			stageWidget = Toolkit.CurrentEngine.WrapWidget(stageView, NativeWidgetSizing.External);
			NotesEditor = new ___xx__xx____x_xx_x___x(Brain, ___x_xx_xxx_xxx_xxx___._xx___xxxxx_xx__xxx_____);
			sideTabs = new _x__x__x___xx_____xxx___();
			// The extra tab and its content exist only when this setting is false. It is added
			// before mainTab and becomes the selected tab when present.
			if (!_x_xx__xx__x_xxx___x_xx_.Settings.____x_xx______x_xx____xx)
			{
				____xx____x_xx___xxx___x = new ___x_x_xxx__xxx___xx_xx_(Brain, this);
				extraTab = sideTabs.__x_x_xxx__x__xxx__x_xxx(Translate(Decode("Â¾\u008C5;IHÀê", "[mù\u0010·ýâÖ"), 0), ____xx____x_xx___xxx___x);
			}
			__x__x_x_xxxxx_x_xxx_xxx = new ___xx___x__x__x_xxxxx__x(Brain, this);
			mainTab = sideTabs.__x_x_xxx__x__xxx__x_xxx(Translate(Decode("BwtJ|[W$(9{\u000E\u0006\u001A\u001E\n\u000B", "k\u0006SJ\u0099ÈMi"), 0), __x__x_x_xxxxx_x_xxx_xxx);
			sideTabs.___xx__xxx_xxx_______x__ = ((extraTab != null) ? extraTab : mainTab);
			RightSplitter.__xxxx_xx_x__x_x_x_xx_xx = sideTabs;
			// Starts at Position 0 and bannerShown is false, so the banner row is hidden and
			// ShowForgotten sees them as the same state.
			bannerSplit = new _x_xxx_xx___xxxx__x__xx_
			{
				___x__xxxx____x_x_x_x_ = _x_xxx_xx___xxxx__x__xx_._x__x_x_xxx____xxxxx___x.___xxxx_xx_x_x_x_xx_x___,
				______x_xxx_x_xx_x_x__x_ = _x_xxx_xx___xxxx__x__xx_.____x_x____x____x__xx___.__xxx_xxx___xxx_x__x_xx,
				_____x__x_x_x___x_x_xxxx = false,
				____x_xxxx__x___xxx__ = false,
				__xxx_xx_x__x____x__xxx_ = false,
				_x__xxx_xxxxxxx_x__xx_xx = false,
				_x__xx_xx_x____xx____ = 0.0,
				Position = 0.0
			};
			bannerShown = false;
			HBox hBox = new HBox
			{
				HeightRequest = 30.0
			};
			bannerSplit.__x_x___x__xxx_xx__xxx__ = hBox;
			bannerSplit.__xxxx_xx_x__x_x_x_xx_xx = stageWidget;
			MainSplitter.__x_x___x__xxx_xx__xxx__ = bannerSplit;
			MainSplitter.__xxxx_xx_x__x_x_x_xx_xx = NotesEditor;
			// Size values for the stage/editor split. These numbers only change layout and do not
			// change what the methods below do.
			MainSplitter.____xx____x_x___xx___xx_ = 200.0;
			MainSplitter._xx_x___x__xxxxx_xx_____ = 200.0;
			MainSplitter._x____x__x_x__x____x = 300.0;
			MainSplitter._xx_x__x_xxx_x__xx_xx___ = 150.0;
			Label widget = new ______x_x_xxx______x__x(Translate(Decode("¶\u008FúB¶¦", "WÑ7÷7¶Å"), 0))
			{
				MarginLeft = 5.0
			};
			hBox.PackStart(widget);
			// The close button cannot take focus, so clicking it does not pull focus away from the
			// command bar. It runs a menu command as a mouse action.
			TabsDropDownButton closeButton = new TabsDropDownButton(Decode("\u0089\u008C\u008E°\u008B`aa8YAXYM/7`\u001C1\u0002\r\u0014\u000BQÅáûèÇýÑÕ\u0090µ¢´", "l!êeÒ\u008Bx\u0085H®"), ButtonStyle.AlwaysBorderless)
			{
				MarginRight = 5.0,
				CanGetFocus = false
			};
			closeButton.___xx___xx__xxx______x += delegate
			{
				MainMenu.Get<WelreLio._xxxx__x_xxx_x_x_x___x__._____xx_xx_x__x_x__xx.___x______x____xx____x>()._xx____x___x___xxxx(new ___________x_xxxxx_xx_x(__xxxxxxxx__xx___xx_____.Mouse));
			};
			hBox.PackEnd(closeButton);
			Button actionButton = new _xxx___x__xx_xx_xxxxx_xx(Translate(Decode("\u009B¾¼\u0098´\u009A\u0094\u0088qx<OIBYgY3%#,", "-\u0099s\u0091Q7;×Ü"), 0))
			{
				MarginRight = 2.0,
				MarginTop = 2.0,
				MarginBottom = 2.0
			};
			actionButton.Clicked += delegate
			{
				MainMenu.Get<WelreLio._xxxx__x_xxx_x_x_x___x__._____xx_xx_x__x_x__xx._x___x__x___x_____x_x_x>()._xx____x___x___xxxx(new ___________x_xxxxx_xx_x(__xxxxxxxx__xx___xx_____.Mouse));
			};
			hBox.PackEnd(actionButton);
			// Drop targets are set on the stage widget. ShouldPreventDragByLocation asks the
			// selection whether a drag from the given point should be blocked.
			stageWidget.SetDragDropTarget(_x__x____xx__x____x_x_x_._x__x_x_xx__x__x____xx_);
			stageWidget.ShouldPreventDragByLocation = (Point location) => Brain.Selection._x__x___xxx___xxxx_x_xx(new CoreFx.System.Drawing.PointF((float)location.X, (float)location.Y));
			stageWidget.DragOver += delegate(object sender, DragOverEventArgs e)
			{
				// Does nothing when the helper check on the stage widget fails.
				if (!TitleBarLayoutHelper._x_xx_______x_xxxxxxx__x(stageWidget))
				{
					return;
				}
				DateTime now = DateTime.Now;
				Point point = _x_xx__xx__x_xxx___x_xx_.Platform._xxxx__xx_x_____x_xx_x_x(stageWidget, e.Position);
				Point point2 = _x_xx__xx__x_xxx___x_xx_.Platform._xxx_xx__x_____x_xx_xx(stageWidget);
				point2.Y -= base.ParentWindow.Y;
				// On Mac the Y value is reduced by the widget's offset, which is point2.Y minus
				// the parent window's Y. For example, with offset 80, a pointer at 300 becomes
				// 220. On other platforms Y is used as is.
				CoreFx.System.Drawing.PointF pointF = new CoreFx.System.Drawing.PointF((float)point.X, WelreLio._____x__x__x__xxx_______.____x__xxxxxxx__xxxx_.IsMac ? ((float)point.Y - (float)point2.Y) : ((float)point.Y));
				// Finds what lies under the point for event kind 9. The same value fills both
				// fields of the event, and both timestamps use `now`.
				object value = Brain.Selection.___xxx__x__x__x___x____(pointF, (WelreLio._x__xx________xx___x___x._x____x_x___x_xx__xx__x)9);
				WelreLio._x__xx________xx___x___x._x___xxx__x___x_x_x_x_x eventData = new WelreLio._x__xx________xx___x___x._x___xxx__x___x_x_x_x_x
				{
					____xx_x___x_xx___xxx = (WelreLio._x__xx________xx___x___x._x____x_x___x_xx__xx__x)9,
					_x__xx____xx__xxxxx__xx_ = default(WelreLio._x__xx________xx___x___x._xx_xx__xx_x___xx_______),
					__x__xx_xxxxxx__xxx___x = value,
					_xx_x_xx_____x____xx_x_x = now,
					____x__x__xx_xxx__xxxxx = pointF,
					___xx__x_x__x_xx_xxxxxx = pointF,
					___xx___x_xxx_xx_x____xx = now,
					___x_____x_xx_x___xxxx_x = value
				};
				Brain.Selection.___x_xxx_xxxx_x__xxxx__(eventData, false);
				bool actionValid = e.Data.HasType(TransferDataType.Uri);
				// Dragging over the stage sends a kind-9 event to the selection with the drop flag
				// unset. The allowed action depends only on whether the data carries URIs.
				e.AllowedAction = _x__x____xx__x____x_x_x_._xx___x_xxx__xxxxx_xx(actionValid, DragDropAction.All);
			};
			stageWidget.DragDrop += delegate(object sender, DragEventArgs e)
			{
				// Success is set before any checks, so the drop is reported as handled even when
				// no data is dispatched.
				e.Success = true;
				Logger._____x_x___x_xxxxx_x_x_x(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(Decode("\u0092¯\u008B\u009B\u0082\u009Ce(`x=PCW\u00190++-rMD_V_ÖâçòÖÀßÙ\u0084å·ã§", ""), new object[1] { e.Position }), 612);
				// Archive data goes to BrainArchiveReader and skips the normal event path
				// completely.
				if (BrainArchiveReader._xx__x__x___xxx_xx__x__(e.Data))
				{
					BrainArchiveReader.___x_x_x_x_xxx____x_x__x(e.Data);
					return;
				}
				DateTime now = DateTime.Now;
				Point point = _x_xx__xx__x_xxx___x_xx_.Platform._xxxx__xx_x_____x_xx_x_x(stageWidget, e.Position);
				Point point2 = _x_xx__xx__x_xxx___x_xx_.Platform._xxx_xx__x_____x_xx_xx(stageWidget);
				point2.Y -= base.ParentWindow.Y;
				CoreFx.System.Drawing.PointF pointF = new CoreFx.System.Drawing.PointF((float)point.X, WelreLio._____x__x__x__xxx_______.____x__xxxxxxx__xxxx_.IsMac ? ((float)point.Y - (float)point2.Y) : ((float)point.Y));
				object value = Brain.Selection.___xxx__x__x__x___x____(pointF, (WelreLio._x__xx________xx___x___x._x____x_x___x_xx__xx__x)9);
				WelreLio._x__xx________xx___x___x._x___xxx__x___x_x_x_x_x dropData = new WelreLio._x__xx________xx___x___x._x___xxx__x___x_x_x_x_x
				{
					____xx_x___x_xx___xxx = (WelreLio._x__xx________xx___x___x._x____x_x___x_xx__xx__x)9,
					_x__xx____xx__xxxxx__xx_ = default(WelreLio._x__xx________xx___x___x._xx_xx__xx_x___xx_______),
					__x__xx_xxxxxx__xxx___x = value,
					_xx_x_xx_____x____xx_x_x = now,
					____x__x__xx_xxx__xxxxx = pointF,
					___xx__x_x__x_xx_xxxxxx = pointF,
					___xx___x_xxx_xx_x____xx = now,
					___x_____x_xx_x___xxxx_x = value
				};
				dropData.__xxxxxx______xx_xxxx_x_ = true;
				WelreLio._xxxx__x_xxx_x_x_x___x__._____xx_xx_x__x_x__xx.__x_x_xxx__xxxxx____xxx_ linkHandler = MainMenu.Get<WelreLio._xxxx__x_xxx_x_x_x___x__._____xx_xx_x__x_x__xx.__x_x_xxx__xxxxx____xxx_>();
				// The data formats are checked in order: the custom byte format, then text, then
				// URIs. The first match fills the payload.
				if (e.Data.HasType(_x_xx__xx__x_xxx___x_xx_.__x_xx_____x____x_x__x))
				{
					dropData.__xxxxxx_xxxxxx___xxxxx_ = WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.________xxx_xx_x_xxx__xx._x___xx_x___x_xxx_x_xx.__x_x__x_xxxxx____x_x_xx(e.Data.GetValue(_x_xx__xx__x_xxx___x_xx_.__x_xx_____x____x_x__x) as byte[]);
					WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x__x__x__x____x__xx__ newState = _x__x____xx__x____x_x_x_._x_xx__xx___xxx_x____(true, DragDropAction.All);
					dropData.__x___xxx__x___x_x_ = new Dictionary<string, WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x__x__x__x____x__xx__>();
					foreach (WelreLio._____x__x__x__xxx_______._xxxx__x_x____xx_____ pair in (dropData.__xxxxxx_xxxxxx___xxxxx_ as WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.________xxx_xx_x_xxx__xx._x___xx_x___x_xxx_x_xx)._xxxxx__x_xxx__xx_x__x_x)
					{
						// Each item gets the state from `_x_xx__xx___xxx_x____` if its flag is
						// set, otherwise the default state. The lookup key is the item's string
						// key, and a repeated key makes Add throw.
						dropData.__x___xxx__x___x_x_.Add(pair._x__x______xx__x___xx_x, pair.___xx____xxxx_xx______x._x_x_xxxxx_x_x__x_x_xx_x ? newState : default(WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x__x__x__x____x__xx__));
					}
				}
				else if (e.Data.HasType(TransferDataType.Text) && (WelreLio._____x__x__x_xx___x_x_._xxxx_xxxxxxxx______x___.___x_x_x_x_xx_x__xxx__x(e.Data.Text, false) || (linkHandler != null && linkHandler._xxx_x_xx____xxxx_xxx_x_(e.Data.Text))))
				{
					dropData.__xxxxxx_xxxxxx___xxxxx_ = new string[1] { e.Data.Text };
					WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x__x__x__x____x__xx__ newState2 = _x__x____xx__x____x_x_x_._x_xx__xx___xxx_x____(true, DragDropAction.All);
					dropData.__x___xxx__x___x_x_ = Brain.__x__xx_xxxxxx_xx___x(newState2, dropData.__xxxxxx_xxxxxx___xxxxx_ as string[]);
				}
				else if (e.Data.HasType(TransferDataType.Uri))
				{
					// Each URI becomes its LocalPath.
					dropData.__xxxxxx_xxxxxx___xxxxx_ = e.Data.Uris.Select((Uri uri) => uri.LocalPath).ToArray();
					WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x__x__x__x____x__xx__ newState3 = _x__x____xx__x____x_x_x_._x_xx__xx___xxx_x____(true, DragDropAction.All);
					dropData.__x___xxx__x___x_x_ = Brain.__x__xx_xxxxxx_xx___x(newState3, dropData.__xxxxxx_xxxxxx___xxxxx_ as string[]);
				}
				// The event is dispatched only when one of the three branches set a payload. Other
				// data types do nothing after the log line.
				if (dropData.__xxxxxx_xxxxxx___xxxxx_ != null)
				{
					Brain.Selection.___x_xxx_xxxx_x__xxxx__(dropData, false);
				}
			};
			stageWidget.ButtonPressed += delegate(object sender, ButtonEventArgs e)
			{
				// Marked handled for every button, including ones not listed in the switch.
				e.Handled = true;
				switch (e.Button)
				{
				case PointerButton.ExtendedButton1:
					MainMenu.Get<WelreLio._xxxx__x_xxx_x_x_x___x__._____xx_xx_x__x_x__xx.__x___x__xx_x_x___xxx_x_>()._xx____x___x___xxxx(new ___________x_xxxxx_xx_x(__xxxxxxxx__xx___xx_____.Tab));
					break;
				case PointerButton.ExtendedButton2:
					MainMenu.Get<WelreLio._xxxx__x_xxx_x_x_x___x__._____xx_xx_x__x_x__xx.__xxxxxx__x_x_xxxx___x>()._xx____x___x___xxxx(new ___________x_xxxxx_xx_x(__xxxxxxxx__xx___xx_____.Tab));
					break;
				case PointerButton.Middle:
					// The middle button switches between the default view mode and mode 1. Any
					// other mode is left as it is.
					if (Brain.Selection.__xx_xxxx_x___xxx_xxx_xx.ViewMode == default(WelreLio._xx_x_____x___x.__x_xxx___x____x__xx_xxx.PlexViewModes))
					{
						Brain.Selection._xx_xx_xx____xx__xxx_x_x((WelreLio._xx_x_____x___x.__x_xxx___x____x__xx_xxx.PlexViewModes)1);
					}
					else if (Brain.Selection.__xx_xxxx_x___xxx_xxx_xx.ViewMode == (WelreLio._xx_x_____x___x.__x_xxx___x____x__xx_xxx.PlexViewModes)1)
					{
						Brain.Selection._xx_xx_xx____xx__xxx_x_x(default(WelreLio._xx_x_____x___x.__x_xxx___x____x__xx_xxx.PlexViewModes));
					}
					break;
				case PointerButton.Left:
					__xx_xxx____x_xx_x_x__x_.SetFocus();
					break;
				}
			};
			// Added after messageCanvas, then the command bar. UpdateLayout sets the bounds of all
			// three.
			AddChild(contentSplit);
			AddChild(_x____xx_x______xx_x_x_x);
			// Created last. The popup method uses it for its right-aligned popup kind.
			popupFactory = new _x__x_x___x_x____x__x_(this, Brain);
		}

		protected override void OnBoundsChanged()
		{
			UpdateLayout();
		}

		public void UpdateLayout()
		{
			// Starts from the canvas bounds, and the rectangle is reused for both children.
			Rectangle bounds = base.Bounds;
			if (!messageMode)
			{
				bool flag = _xxxxxxx_xx_xx__x__x__x != null && _xxxxxxx_xx_xx__x__x__x.IsFullScreen;
				// In full screen with an empty focus target text, the bar is moved up by its own
				// height so it sits above the canvas's top edge.
				if (flag && __xx_xxx____x_xx_x_x__x_.___xx_____xxxxxxx_xx_xx.Length == 0)
				{
					bounds.Top -= commandBar.HeightRequest;
				}
				bounds.Height = commandBar.HeightRequest;
				SetChildBounds(commandBar, bounds);
				// In full screen the content gets the whole canvas, under the bar. Otherwise it
				// starts at the bar's bottom edge: for example, with 800 height and a 40-high bar,
				// the content covers 40 to 800.
				if (flag)
				{
					bounds = base.Bounds;
				}
				else
				{
					bounds.Top = bounds.Bottom;
					bounds.Bottom = base.Bounds.Bottom;
				}
				SetChildBounds(contentSplit, bounds);
			}
			else
			{
				// Message mode gives the canvas everything and shrinks the bar and content to
				// Rectangle.Zero.
				SetChildBounds(messageCanvas, base.Bounds);
				SetChildBounds(commandBar, Rectangle.Zero);
				SetChildBounds(contentSplit, Rectangle.Zero);
			}
			messageCanvas.Visible = messageMode;
			commandBar.Visible = !messageMode;
			contentSplit.Visible = !messageMode;
		}

		protected override void Dispose(bool disposing)
		{
			// The base is disposed first, then the editor, which might not have been created yet.
			base.Dispose(disposing);
			NotesEditor?.Dispose();
		}

		internal void __x__xx__x_xx_____xx_xx_()
		{
			// The old editor is disposed before its replacement is made. AttachSidePanel puts the
			// new one on the same side of MainSplitter. The final call shows the active source
			// with `all` set to true.
			NotesEditor.Dispose();
			NotesEditor = new ___xx__xx____x_xx_x___x(Brain, ___x_xx_xxx_xxx_xxx___._xx___xxxxx_xx__xxx_____);
			AttachSidePanel();
			_x_____xx_x_xxxxx_xxxxxx(true, null);
		}

		public bool ___x____xxxx_x_x__xx
		{
			get
			{
				return messageMode;
			}
			set
			{
				// An unchanged value does nothing. A change redoes the layout, refocuses the
				// command bar target, and makes that target and the tile view insensitive while
				// messages are shown.
				if (messageMode != value)
				{
					messageMode = value;
					UpdateLayout();
					messageCanvas.Visible = messageMode;
					__xx_xxx____x_xx_x_x__x_.SetFocus();
					__xx_xxx____x_xx_x_x__x_.Sensitive = !messageMode;
					_xxx__xxxxx_xxx___x_x__x.Sensitive = !messageMode;
				}
			}
		}

		private void DrawMessage(Context context, Rectangle bounds, Rectangle dirtyRect)
		{
			// Fills the background, then draws centred text at size 14 using a helper.
			context.SetColor(GuiColors._x____xxx__xxxxxxx_x);
			context.Rectangle(bounds);
			context.Fill();
			context.SetColor(GuiColors.__xx_xx____xx_xx_xxx___x);
			TitleBarLayoutHelper.__x__xx_xxx_x____xx_xx(context, messageCanvas, bounds, Translate(Decode("BsnWJU\\n\t!\u00195\0\u000F\u001F\u000B\u001AÇûõòÎÈÒÛÛ", "@p//»µ½\"¡\u0006Ts\u000C\u0005ý"), 0), 14.0);
		}

		private void OnCommandActivated(object sender, EventArgs e)
		{
			// Chooses an action from the first focus-target field that is set: the calendar item,
			// then the command, then the window data, then two item-kind checks, and finally the
			// item list.
			if (__xx_xxx____x_xx_x_x__x_.____xxx___xxx_x_xx_x_xxx != null)
			{
				_xxx_xxxx_xxxxx__xxxx(__xx_xxx____x_xx_x_x__x_.____xxx___xxx_x_xx_x_xxx);
			}
			else if (__xx_xxx____x_xx_x_x__x_.__xxxxxx__x___xxx__x___x != null)
			{
				___________x_xxxxx_xx_x _______x_xxxxx_xx_x = new ___________x_xxxxx_xx_x(__xxxxxxxx__xx___xx_____.Mouse);
				// Runs the command only if its check passes. Otherwise shows a notification with
				// severity 3.
				if (__xx_xxx____x_xx_x_x__x_.__xxxxxx__x___xxx__x___x._xxx____xxx__x_xxx_xxxx_(_______x_xxxxx_xx_x))
				{
					__xx_xxx____x_xx_x_x__x_.__xxxxxx__x___xxx__x___x._xx____x___x___xxxx(_______x_xxxxx_xx_x);
				}
				else
				{
					WelreLio._____x__x__x__xxx_______.__xx__x_x__x_xxx_x____x_ error = WelreLio._____x__x__x__xxx_______.__xx__x_x__x_xxx_x____x_.___xxxx_x_xx_xx_____x_x(Translate(Decode("¡7ËÃ!À²¯çòì¬k¢²¡£¤.*56)<1eaclk¨ûákj¤åöóô¾¯»´§t\"8", "â@Ô\u001E=FGº0"), 0), Brain.___x__x_xxxx__x__xxx__x_, Brain._xx_x_xx___xx____xxxxx.UserId, (WelreLio._____x__x__x__xxx_______.__xx__x_x__x_xxx_x____x_._xx__x__xxxxxxx_xxxx__x)3, default(WelreLio._____x__x__x__xxx_______.NotificationPriority));
					_x_xx__xx__x_xxx___x_xx_.Dialogs.ShowNotification(error);
				}
			}
			else if (__xx_xxx____x_xx_x_x__x_.__xx_x____xx_x_xx__xxx_ != null)
			{
				// Closes every open tool window of this type first, so only one exists at a time.
				foreach (ToolWindow item in ToolWindow.GetAll())
				{
					if (item is _x__x______x____xxxx___x)
					{
						((WindowFrame)item).Close();
					}
				}
				new _x__x______x____xxxx___x(__xx_xxx____x_xx_x_x__x_.__xx_x____xx_x_xx__xxx_._xxx_xx_x_x_x_xxx__xxx_, __xx_xxx____x_xx_x_x__x_.__xx_x____xx_x_xx__xxx_.__x___xx__xx__x__x_xxx__)._xx_xx_xx__x_x_x__xx___x(DesktopMainWindow.Current);
			}
			else if (__xx_xxx____x_xx_x_x__x_._x___x_x_xx__x___xx__x__?.__xxxxx_xxxx_x_x_xxxx___ == ___x___x_x__x_xx___xx_x.__xxx_xx___xx_x___xx_xx)
			{
				MainMenu.Get<WelreLio._xxxx__x_xxx_x_x_x___x__._____xx_xx_x__x_x__xx._x_xxxxxxxxxx__x__x_xx_x>()._xx____x___x___xxxx(new ___________x_xxxxx_xx_x(__xxxxxxxx__xx___xx_____.__x_x_x__x___x_xxx_x_xxx));
			}
			else if (__xx_xxx____x_xx_x_x__x_._x___x_x_xx__x___xx__x__?.__xxxxx_xxxx_x_x_xxxx___ == ___x___x_x__x_xx___xx_x.__xx_x_x_xxx_xxx__xx__x)
			{
				// Builds an attachment from the target's text and reads the SourceId of its first
				// attachment. Nothing happens when none is found.
				Guid? sourceId = Brain.__xxx____xxxx____x_xxxxx(Brain.__x__xx_xxxxxx_xx___x(default(WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x__x__x__x____x__xx__), new string[] { __xx_xxx____x_xx_x_x__x_._xxxxxx_xx__xx_x___ }), default(WelreLio._xx_x_____x___x.___xx_x___xxxx__x_x_x_xx), true, false, new string[] { __xx_xxx____x_xx_x_x__x_._xxxxxx_xx__xx_x___ }).Data.Attachments.FirstOrDefault()?.SourceId;
				if (sourceId.HasValue)
				{
					Brain.ActivateThought(sourceId.Value, true, null);
				}
			}
			else
			{
				List<WelreLio._xx_x_____x___x.__x_xxx___x____x__xx_xxx.___xxxxx__xx_x_x_x__x_xx> items = __xx_xxx____x_xx_x_x__x_.______x_x_xxxx_x__x_x_xx;
				// With the flag set, the first item is activated. If the focus target also holds a
				// non-empty Guid, pendingRestore keeps it with the item id and current text for
				// the selection timeout.
				if (__xx_xxx____x_xx_x_x__x_.____x__x_____x__xx_x_x__)
				{
					if (items.Count() > 0)
					{
						try
						{
							Brain._xxx___________x___xxxx_(items[0]);
							if (__xx_xxx____x_xx_x_x__x_.__x_xx__xx___xx__xxx_x_x is _xxx__xx_xx_x__xxxxxx_)
							{
								_xxx__xx_xx_x__xxxxxx_ obj = (_xxx__xx_xx_x__xxxxxx_)__xx_xxx____x_xx_x_x__x_.__x_xx__xx___xx__xxx_x_x;
								if (obj._x__xx__x__xxx_xxxxx___ != default(Guid))
								{
									pendingRestore = new Tuple<Guid, Guid, string>(items[0].__xxxx_______x_xx_xxx__, obj._x__xx__x__xxx_xxxxx___, __xx_xxx____x_xx_x_x__x_.___xx_____xxxxxxx_xx_xx);
								}
							}
						}
						catch (WelreLio._____x__x__x__xxx_______._x__x___x_x_x___xx___x__)
						{
							WelreLio._____x__x__x__xxx_______.__xx__x_x__x_xxx_x____x_ ex = WelreLio._____x__x__x__xxx_______.__xx__x_x__x_xxx_x____x_.____x____xx_x_______xxx(Translate(Decode("\u0095º\u0095\u009E\u0095\u009Cf$B}sCN@^&\0$23+\u0003?\u0015ïïêäØÜÂÁÍ³", ""), 0), Brain.__x__xxxxxx_x_xx____x___, (WelreLio._____x__x__x__xxx_______.__xx__x_x__x_xxx_x____x_._xx__x__xxxxxxx_xxxx__x)3, default(WelreLio._____x__x__x__xxx_______.NotificationPriority));
							_x_xx__xx__x_xxx___x_xx_.Dialogs.ShowNotification(ex);
						}
						catch (WelreLio._____x__x__x__xxx_______._x_xxxx__xxxx_xx____xxxx)
						{
							WelreLio._____x__x__x__xxx_______.__xx__x_x__x_xxx_x____x_ ex2 = WelreLio._____x__x__x__xxx_______.__xx__x_x__x_xxx_x____x_.____x____xx_x_______xxx(Translate(Decode("(1448,1=k%s#}}#a%-£\"¢´Ã¶¡¤½³´Ì²%", ""), 0), Brain.__x__xxxxxx_x_xx____x___, (WelreLio._____x__x__x__xxx_______.__xx__x_x__x_xxx_x____x_._xx__x__xxxxxxx_xxxx__x)3, default(WelreLio._____x__x__x__xxx_______.NotificationPriority));
							_x_xx__xx__x_xxx___x_xx_.Dialogs.ShowNotification(ex2);
						}
					}
				}
				else
				{
					// When the flag is off, this sets the property and returns early, so the
					// search is not reset.
					__xx_xxx____x_xx_x_x__x_.__x_xx_x______x_x_xxx_ = true;
					return;
				}
			}
			// Holding Control keeps the command bar contents after the action.
			if (!Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Control))
			{
				__xxxxxx__x__xx_x_x_xxx_();
			}
		}

		public void __xxxxxx__x__xx_x_x_xxx_()
		{
			// Clears the search. In full screen, layout is redone 100 ms later, because bar
			// placement depends on whether the target text is empty.
			if (__xx_xxx____x_xx_x_x__x_ == null)
			{
				return;
			}
			__xx_xxx____x_xx_x_x__x_.ResetSearch();
			if (_xxxxxxx_xx_xx__x__x__x != null && _xxxxxxx_xx_xx__x__x__x.IsFullScreen)
			{
				_xx_x_x______x____xx__.TimeoutInvoke(100, delegate
				{
					UpdateLayout();
					return false;
				});
			}
		}

		public void _xxx_xxxx_xxxxx__xxxx(WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x______xx_____x_x___x_x calendarEvent)
		{
			// Opening the timeline may be refused by its setter, but the zoom and scroll below
			// still run.
			if (!TimelinePanelIsOpen)
			{
				TimelinePanelIsOpen = true;
			}
			// The scale target is 4 divided by the event length in days. For example, a 2-day
			// event gives 2.0 and a half-day event gives 8.0. The scale is only raised, never
			// lowered.
			double num = (calendarEvent.LocalEndDateTime - calendarEvent.LocalStartDateTime).TotalDays;
			double num2 = 4.0 / num;
			if (_xx_x_xx__xx______xxx_x.__x__xx__x___xxxxxx_x___._x_____xx_xx__xx_xxxx__ < num2)
			{
				_xx_x_xx__xx______xxx_x.__x__xx__x___xxxxxx_x___._xx__xxxxx_____xxxx_xxxx(num2, 1.0);
			}
			_xx_x_xx__xx______xxx_x.__x__xx__x___xxxxxx_x___.____x___x_xxxxxxx_x__x(calendarEvent.LocalStartDateTime, 1.0);
			_xx_x_xx__xx______xxx_x.__x__xx__x___xxxxxx_x___.___xx__x_x_xx__x__xxxx_(calendarEvent.LocalStartDateTime, calendarEvent.LocalEndDateTime, 4.0);
			if (calendarEvent.SourceId.HasValue)
			{
				// Builds the entry with the event's source, with -1 as the third value. It is
				// activated only when Brain accepts it and it is not already the current item.
				WelreLio._xx_x_____x___x.__x_xxx___x____x__xx_xxx.___xxxxx__xx_x_x_x__x_xx arg = new WelreLio._xx_x_____x___x.__x_xxx___x____x__xx_xxx.___xxxxx__xx_x_x_x__x_xx(calendarEvent.SourceId.Value, calendarEvent.SourceType, unchecked((WelreLio._xx_x_____x___x.__x_xxx___x____x__xx_xxx.___xx__xx_xxxx__xxx_)(-1)));
				if (Brain._xxx_xxx_x__x_xxx_xxxx__(arg) && Brain.Selection._x__xxxx_x_xx___xxx_x_.Id != arg.__xxxx_______x_xx_xxx__)
				{
					Brain._xxx___________x___xxxx_(arg);
				}
			}
		}

		private void UpdateStoredList()
		{
			// Runs at most once per minute across all instances, and the timestamp is updated
			// before the work.
			if (TimeSpan.Compare(DateTime.UtcNow.Subtract(lastListCheck), new TimeSpan(0, 1, 0)) >= 0)
			{
				lastListCheck = DateTime.UtcNow;
				string[] array = _xx_x_x______x____xx__._x_xxx_x_xx___x__xxx___x();
				string text = Path.Combine(_x_xx__xx__x_xxx___x_xx_._xx____xxxxx___xxxx_x_xx(), WelreLio._____x__x__x__xxx_______.___x_____xx_x_x_xxxx___._xxx__xx_xxxxx__xxx_x_._x___x__x_x_x_x__x___xxx);
				bool flag = false;
				// If the file exists but contains none of the current values, the user is asked.
				// One answer returns without writing, and any other answer goes on to overwrite.
				if (File.Exists(text))
				{
					string text2 = File.ReadAllText(text);
					string[] array2 = array;
					foreach (string value in array2)
					{
						if (text2.Contains(value))
						{
							flag = true;
							break;
						}
					}
					if (!flag && _x_xx__xx__x_xxx___x_xx_.Dialogs.Ask(Translate(Decode("xY090?:H)\u0011\rëêõÞðÃÃþÓ²¥®¢¾\u008C", ""), 0), Translate(Decode("ÞÿÒÛÎÑØê\u008F·¯\u0089\u0084\u008B¼\u0092bd_pSJOA_+", ":»¤ø<Á\u0083\""), 1), new string[2]
					{
						Translate(Decode("âÓÎ·ªµ¼Î£\u008B\u0083\u0095gn[wFHc\\O.+%;7", "\u0008oSä\"®Ï}E\u0016h"), 3),
						Translate(Decode("s ? ;\u0006\rA2\u0018òâñüéÉÈÚñª¹¼¹«\u0085\u0085", "\u0002+ ð\u0084¤0ëhå\u000B"), 2)
					}) == Translate(Decode("âÓÎ·ªµ¼Î£\u008B\u0083\u0095gn[wFHc\\O.+%;7", "\u0090\u0014¼NsÎ"), 2))
					{
						return;
					}
				}
				// Writes all current values joined with a separator. A missing file is created
				// here without asking.
				File.WriteAllText(text, string.Join(Decode("ñ", "\ro4-ûëE©A>RÚk"), array));
			}
		}

		/// <summary>
		/// Focuses the bar after a delay, subscribes two events, refreshes the bar, and starts the
		/// reminder timer. `_xx_xx_xx_x____xxx_x_` undoes each of these, so calling this twice
		/// would subscribe twice.
		/// </summary>
		public void __xxx__xx______x__xxx__()
		{
			FocusCommandBarLater();
			_x_xx__xx__x_xxx___x_xx_._x__xxx_x__x____x_x__x._x______xx____xxx_x_x___ += OnConnectionChanged;
			WelreLio._____x__x__x__xxx_______._xxx__xxx__x_x__xx_xx_._xxx___x_____x____xxx__x += OnSyncCompleted;
			RefreshCommandBar();
			_x____xx_x______xx_x_x_x.__x_xx___x_x_x_xxx___x();
			StartReminderTimer();
		}

		private void OnSyncCompleted(object sender, WelreLio._____x__x__x__xxx_______._x___x____xx______x_x__ e)
		{
			// Results are handled on the calling thread, and only the popup update is sent to the
			// UI thread.
			HandleSyncResult(e.___x___xx_x_x__x_x__xx_);
			if (!_x_xx__xx__x_xxx___x_xx_.Settings.____x_xx______x_xx____xx)
			{
				foreach (Guid item in e.___x___xx_x_x__x_x__xx_._x_x___x_x_xxx_xxxxxxxx.Select((WelreLio._____x__x__x__xxx_______.__x_x_x_xxxx_x____xx__ change) => change._xxx___x______xxxx_x_x__))
				{
					// Only runs when the extra tab content exists, since that setting is the same
					// one that creates it.
					____xx____x_xx___xxx___x.___x____xxx_xx__xxxx_x_(item);
				}
			}
			Application.Invoke(delegate
			{
				// Only an open popup that does not report `_xxxxxxxxxx_xx_x___x_xx_` is refreshed,
				// and its kind must match the sync flag.
				if (_x____xxxxx_xx_x_x_x_xx != null && !_x____xxxxx_xx_x_x_x_xx._xxxxxxxxxx_xx_x___x_xx_)
				{
					if (e.___x___xx_x_x__x_x__xx_._x__x_xxxxxxxxxxxx_xxx__ && _x____xxxxx_xx_x_x_x_xx is _____x_x_x___x____xx__x)
					{
						(_x____xxxxx_xx_x_x_x_xx as _____x_x_x___x____xx__x).__xx__x___xxx_xxxxxx_xxx();
					}
					else if (e.___x___xx_x_x__x_x__xx_._x_x_xx__x_x_x_x_x_xx___ && _x____xxxxx_xx_x_x_x_xx is ___xxx__xxx_xx_____x___)
					{
						(_x____xxxxx_xx_x_x_x_xx as ___xxx__xxx_xx_____x___).__xx____x_xxx_x__x_x__x_();
					}
				}
			}, true);
		}

		private void HandleSyncResult(WelreLio._____x__x__x__xxx_______._______xx__xxx___xx_xxx result)
		{
			// Ignores results unless their flag is set and their id matches Brain's current id.
			if (!result.____x_x_____xx___x_x___x || result.__xxx__x______x______x != Brain.___x__x_xxxx__x__xxx__x_)
			{
				return;
			}
			if (!_x_xx__xx__x_xxx___x_xx_.Settings.____x_xx______x_xx____xx)
			{
				foreach (Guid item in result.__x______xxx__xxxx__x_x)
				{
					____xx____x_xx___xxx___x.__x_x_xxxxxx___x_xxxxx_x(item);
				}
			}
			if (_xxx__xxxxx_xxx___x_x__x == null)
			{
				return;
			}
			if (_xxx__xxxxx_xxx___x_x__x.__x__x_xxx__x_x_x_xx_x_)
			{
				Guid guid = _xxx__xxxxx_xxx___x_x__x.___x_xx___x___x_xx___x_x;
				// The tile view reloads its item only when that item's Guid is in the changed set.
				if (result.__x______xxx__xxxx__x_x.Contains(guid))
				{
					_xxx__xxxxx_xxx___x_x__x._____xx__xxx_x_x_xxxxx(guid, _xxx__xxxxx_xxx___x_x__x._x__xx_xx__xxxx___xxxx, false);
				}
			}
		}

		private void OnConnectionChanged(object sender, WelreLio._xx_x_____x___x.___xxxxxxx___x__x_x__.__xxxx_x_xx__x__x_x___xx e)
		{
			Application.Invoke(delegate
			{
				// Both lookups and updates run on the UI thread. Status value 11 turns the first
				// widget's flag off, and any other value turns it on.
				__xxxxxxx_xx_x__x_ edit = _x____xx_x______xx_x_x_x.__xx_____xxxx__xx_xxxx(Decode("KbvwK\u0002`C/+", ""));
				if (edit != null)
				{
					edit._xx_x_xxxxx__xxx____xx();
					if (e.__xxx__xx_xx__xxxxx__xx == (WelreLio._xx_x_____x___x._____xxxxxxx_xx_xxxxxxx_)11)
					{
						edit._x_x_xxx____xxxxxxx_____._x__xxxx__x_____xx_xxxx = false;
					}
					else
					{
						edit._x_x_xxx____xxxxxxx_____._x__xxxx__x_____xx_xxxx = true;
					}
				}
				edit = _x____xx_x______xx_x_x_x.__xx_____xxxx__xx_xxxx(Decode("", ""));
				if (edit != null)
				{
					edit._xx_x_xxxxx__xxx____xx();
				}
			}, true);
		}

		private void RefreshCommandBar()
		{
			Application.Invoke(delegate
			{
				_x____xx_x______xx_x_x_x.____x__xx__xx_xx__x__x_x();
			}, true);
		}

		public void _xx_xx_xx_x____xxx_x_()
		{
			// Stops the reminder timer and disposes the window, removes the three handlers added
			// elsewhere, then clears Brain, the stage view and the editor. The forced collection
			// runs last.
			StopReminderTimer();
			_x_xx__xx__x_xxx___x_xx_._x__xxx_x__x____x_x__x._x______xx____xxx_x_x___ -= OnConnectionChanged;
			WelreLio._____x__x__x__xxx_______._xxx__xxx__x_x__xx_xx_._xxx___x_____x____xxx__x -= OnSyncCompleted;
			Brain._xxxxx_______x_xxxx_x_xx -= __x___xx__x_x____xx___x_;
			_xxx__xxxxx_xxx___x_x__x.RefreshTiles(false);
			Brain.__xx_x______x_xx_x____x(true);
			stageView.__xxx___xxxx_x___x__x__x();
			NotesEditor._xxxxxxxxxxxxx_xx_xx_xx_();
			GC.Collect();
		}

		public void ____x_____x_x_x__x_x__(int x, int y, Action onClosed)
		{
			// Always opens a new dialog. The x and y arguments are not used for positioning.
			_xxx__xxx______________ dlg = new _xxx__xxx______________(this, Brain, onClosed, null, false, null);
			dlg._x_x__xx__xxx_x____xxx();
			((WindowFrame)dlg).Show();
		}

		public bool _x_x__xx__xx__x_x___x___()
		{
			return true;
		}

		public bool _x_x___xx_xxxxxx__x__x_x()
		{
			return true;
		}

		public void _xxxxxxxx_x_x__xx_x_xxx_()
		{
			// Saves the collapse state before collapsing, so the restore method can go back to it.
			savedLayoutState = MainSplitter.Collapsed;
			_x_____x_xxxx_xxxx_x___x();
		}

		public void _x__xx______x_x__xxx____()
		{
			// Restores the saved collapse state and then runs the menu update and the delayed
			// source refresh.
			MainSplitter.Collapsed = savedLayoutState;
			___xxx_xxxxxx__xx_x_x_();
			_x___xx_xx____x___xxxxx();
		}

		public void ___xxx_xxxxxx__xx_x_x_()
		{
			// Runs only when there is no selection or its flag is false. The menu update is sent
			// to the UI thread.
			if (Brain.Selection == null || !Brain.Selection._xxxx_x_xx__x__x_x__xxx)
			{
				if (_xxxxxxx_xx_xx__x__x__x != null)
				{
					Application.Invoke(delegate
					{
						MainMenu.UpdateFor(_xxxxxxx_xx_xx__x__x__x);
					}, true);
				}
			}
		}

		public void _x___xx_xx____x___xxxxx()
		{
			if (Brain.Selection == null || !Brain.Selection._xxxx_x_xx__x__x_x__xxx)
			{
				int timeInMilliseconds;
				// Waits 32 ms in one case, otherwise the setting in seconds times 1000. For
				// example, 0.5 gives 500 ms. The callback returns false, so it runs once.
				if (Brain.Selection._xx_xx________x__xxxxxx)
				{
					timeInMilliseconds = 32;
				}
				else
				{
					timeInMilliseconds = (int)(_x_xx__xx__x_xxx___x_xx_.Settings.___x___xxx_x__xxx_x_xx__ * 1000f);
				}
				_xx_x_x______x____xx__.TimeoutInvoke(timeInMilliseconds, delegate
				{
					WelreLio.Core.Model.IAttachmentSource attachmentSource = GetActiveSource(out bool result);
					if (attachmentSource == null)
					{
						return false;
					}
					// Opens the banner row if Brain asks for it, and never closes it here.
					if (Brain.__xx__xxx______x_xx_____ && !ShowForgotten)
					{
						ShowForgotten = true;
					}
					// Shows the source only on a change: a new id, a new name, or a switch from a
					// secondary source to a primary one.
					if (lastSource == null || attachmentSource.Id != lastSource.Id || (!result && lastSourceSecondary) || attachmentSource.Name != lastSource.Name)
					{
						ShowSource(attachmentSource, result);
						if (pendingRestore != null && pendingRestore.Item1 == attachmentSource.Id)
						{
							WelreLio._____x__x__x__xxx_______.__x___x_xxxx_____xxx_x_.____xxx___xx_x__x___xxx_ editKind = NotesEditor._xx__x__x___xxx_x_____xx(pendingRestore.Item2);
							string item = pendingRestore.Item3;
							if (!string.IsNullOrWhiteSpace(item))
							{
								// Kinds 2 and 9 search the editor for the saved text. If there are
								// matches, it moves to the default position and waits for
								// OnSearchCompleted. Kind 3 passes the text to another editor
								// part.
								if (editKind == (WelreLio._____x__x__x__xxx_______.__x___x_xxxx_____xxx_x_.____xxx___xx_x__x___xxx_)2 || editKind == (WelreLio._____x__x__x__xxx_______.__x___x_xxxx_____xxx_x_.____xxx___xx_x__x___xxx_)9)
								{
									NotesEditor.__xxx_xx_x__x__x__x__._xxxx_x_x__xx_x____x_x__.__x_x__xxxx_x____xxxx(item, false, false, false);
									if (NotesEditor.__xxx_xx_x__x__x__x__._xxxx_x_x__xx_x____x_x__._xxx_xx_____x_x_x_xxxx_ > 0)
									{
										NotesEditor.__xxx_xx_x__x__x__x__._xxxx_x_x__xx_x____x_x__._xx____xxxx___x_x___(default(Ixlerio._x_xx_x_xx_____x_x__x_x));
										NotesEditor.__xxx_xx_x__x__x__x__.___xxx_x_x_xxx___x_xxxxx += OnSearchCompleted;
									}
								}
								else if (editKind == (WelreLio._____x__x__x__xxx_______.__x___x_xxxx_____xxx_x_.____xxx___xx_x__x___xxx_)3)
								{
									NotesEditor._x____x_x___xxxxxxxx_x_._xx_xxxx_xxx_xx_x_xxxx_(item);
									NotesEditor._x____x_x___xxxxxxxx_x_.__xxx_x_xxx_xxx_xxx_(true);
								}
							}
						}
						// Cleared after any source change, whether or not it matched, so a stale
						// restore never applies later.
						pendingRestore = null;
					}
					return false;
				});
			}
		}

		private void OnSearchCompleted(object sender, Ixlerio.______x_xx____xxx_xx_x_.__xx_x____x_x_____xxx__x e)
		{
			_x_x_xx_xxxx__x___xx_xx_ obj = sender as _x_x_xx_xxxx__x___xx_xx_;
			// Unsubscribes itself first, so each subscription handles only one completion.
			obj.___xxx_x_x_xxx___x_xxxxx -= OnSearchCompleted;
			if (obj._xxxx_x_x__xx_x____x_x__.__xxx___x___xx_x___xxx_.__x____xxx_xxxx____x_x_x && TitleBarLayoutHelper._x_xx_______x_xxxxxxx__x(obj.__xxxxxxxx__x__x__xxxx__))
			{
				SkiaSharp.SKRect screenRectangle = obj._xxxx_x_x__xx_x____x_x__._x_x___xx_xxxx__xx_x_x(obj._xxxx_x_x__xx_x____x_x__.__xxx___x___xx_x___xxx_.__x_xxxxx___xx__xxx__x);
				float height = (float)obj.__xxxxxxxx__x__x__xxxx__.ScreenBounds.Height;
				// Keeps the match's vertical centre and sets the height to the widget's screen
				// height. For example, MidY 500 with height 300 gives 350 to 650.
				screenRectangle.Top = screenRectangle.MidY - height * 0.5f;
				screenRectangle.Bottom = screenRectangle.Top + height;
				obj._____xxxx__xx___x_xxx__x.__xx_xx__xx__x__xxx_xxx(screenRectangle);
			}
		}

		public void _x_____xx_x_xxxxx_xxxxxx(bool all, HashSet<Guid> changedIds)
		{
			WelreLio.Core.Model.IAttachmentSource attachmentSource = GetActiveSource(out bool result);
			if (attachmentSource == null)
			{
				return;
			}
			// Shows the source again when `all` is true or its id is in changedIds. A null
			// changedIds is only safe with `all` set. The reminder window is refreshed either way.
			if (all || changedIds.Contains(attachmentSource.Id))
			{
				ShowSource(attachmentSource, result);
			}
			_x_x_xx__x________xxxxxx();
		}

		public void _x_x_xx__x________xxxxxx()
		{
			if (reminderWindow != null)
			{
				reminderWindow.__xx__x_x__x__x__x___();
			}
		}

		internal void _x__xx___x_x_x()
		{
			// Creates the reminder window only when none exists and Brain reports at least one
			// calendar event for the current UTC time. Disposed clears the field, so the check can
			// run again.
			if (reminderWindow == null && Brain.__xxxx___x___x__x__x_x_(DateTime.UtcNow).CalendarEvents.Count > 0)
			{
				reminderWindow = new _x__x__x__xx__x_x_x_xxxx(this);
				reminderWindow.Disposed += delegate
				{
					reminderWindow = null;
				};
				reminderWindow._xx_xx_xx__x_x_x__xx___x(DesktopMainWindow.Current);
			}
		}

		private void StartReminderTimer()
		{
			reminderTimerRunning = true;
			// Runs every 10 seconds. Returning the flag makes the timer stop on the first tick
			// after StopReminderTimer.
			_xx_x_x______x____xx__.TimeoutInvoke(10000, delegate
			{
				if (reminderTimerRunning)
				{
					CheckReminders();
				}
				return reminderTimerRunning;
			});
		}

		private void StopReminderTimer()
		{
			if (reminderWindow != null)
			{
				reminderWindow.Dispose();
			}
			reminderTimerRunning = false;
		}

		private void CheckReminders()
		{
			// Creates the window if it is missing, otherwise refreshes the existing one.
			if (reminderWindow == null)
			{
				_x__xx___x_x_x();
				return;
			}
			_x_x_xx__x________xxxxxx();
		}

		private void FocusCommandBarLater()
		{
			// Focus is deferred by 250 ms and runs once.
			_xx_x_x______x____xx__.TimeoutInvoke(250, delegate
			{
				__xx_xxx____x_xx_x_x__x_.SetFocus();
				return false;
			});
		}

		private void ShowSource(WelreLio.Core.Model.IAttachmentSource source, bool secondary)
		{
			// The record is updated before the UI-thread call, and the editor flag is read now, so
			// the call uses values from this moment.
			lastSource = source;
			lastSourceSecondary = secondary;
			bool auto = NotesEditor.__xxx_xx_x__x__x__x__._xx__x_x_x_x_xxx_xx____;
			Application.ExecuteOnApplicationThread(delegate
			{
				NotesEditor.___x_xx__x_xx_______x_(source, secondary, auto);
			}, true);
		}

		private void AttachSidePanel()
		{
			// Puts the editor in the first pane when the splitter flag is set, otherwise in the
			// second.
			if (MainSplitter._xxx_x___x_xx_x_____xxx)
			{
				MainSplitter.__x_x___x__xxx_xx__xxx__ = NotesEditor;
			}
			else
			{
				MainSplitter.__xxxx_xx_x__x_x_x_xx_xx = NotesEditor;
			}
		}

		private void FocusCommandBar()
		{
			__xx_xxx____x_xx_x_x__x_.SetFocus();
		}

		public void _x_xx__xx__x__xx_xx_xx_()
		{
			FocusCommandBar();
			MainMenu._x_xx_xxxxx__xxxx_xx__x_();
		}

		public void __xx_xx__xxx_x_xx__xx__x()
		{
			MainMenu.Get<WelreLio._xxxx__x_xxx_x_x_x___x__._____xx_xx_x__x_x__xx.____x_x_x___xxx_x__xxx>()._xx____x___x___xxxx(new ___________x_xxxxx_xx_x(__xxxxxxxx__xx___xx_____.Tab));
		}

		public void ___x_xx____xxxxx___()
		{
			FocusCommandBar();
			MainMenu._xx_x_x_xx__xx_______x__();
		}

		public void __x___xxxx_x_xx_xx_xxx_x()
		{
			__xxx____xx_____x___x_x_();
		}

		public void __xxx____xx_____x___x_x_()
		{
			_xxx__xxxxx_xxx___x_x__x.RefreshTiles(false);
			_xxx__xxxxx_xxx___x_x__x._x_xxx___x_x__xxx_x__xxx = true;
		}

		public void _x__x_x_xxx_xxx__x_x_x__()
		{
			if (_x_xx__xx__x_xxx___x_xx_.Settings._x_____x__xxx___xxx__xx_)
			{
				// Only acts when the setting is on. When nothing is collapsed it collapses the
				// other pane, otherwise it restores both.
				if (MainSplitter.Collapsed == default(_x_xxx_xx___xxxx__x__xx_._x____x__x_x___________x))
				{
					_x_____x_xxxx_xxxx_x___x();
				}
				else
				{
					_xxxx____x____xx_____();
				}
			}
		}

		public void __x_x____x_x____x__xxx()
		{
			if (_x_xx__xx__x_xxx___x_xx_.Settings._x_____x__xxx___xxx__xx_)
			{
				// Like the method above, but hides the editor's pane instead of the other pane.
				if (MainSplitter.Collapsed == default(_x_xxx_xx___xxxx__x__xx_._x____x__x_x___________x))
				{
					__xxxxx_xxx_x_xx__x____();
				}
				else
				{
					_xxxx____x____xx_____();
				}
			}
		}

		public void _x____x_xx__xx_x_xx_x__(WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__ thought, WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__ previous)
		{
			FocusCommandBar();
			MainMenu.__x__x__x__xx_x___xx__xx(((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x_x___xxxx__xxx__xx__x)thought).Id);
		}

		public void ________x_xxxxxxx___xxx_(WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__ thought, bool flag)
		{
			FocusCommandBar();
			MainMenu._x_xx__xxx_x_xx_xxxx_();
		}

		public void _x__x__x_xxxx__xx_xxxx__(WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__ thought, bool flag)
		{
			MainMenu.Get<WelreLio._xxxx__x_xxx_x_x_x___x__._____xx_xx_x__x_x__xx.___xxxx__x___xx__xxx_>()._xx____x___x___xxxx(new ___________x_xxxxx_xx_x(__xxxxxxxx__xx___xx_____.Tab));
		}

		public void _xxxx__x_xx___xxx_xxx__x(WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__ thought, WelreLio._xx_x_____x___x.__x_xxx___x____x__xx_xxx.___x_x_x_xx_x__xx_xx_x__.__xx___x__x_xxxx__x_x option)
		{
			WelreLio._xxxx__x_xxx_x_x_x___x__._____xx_xx_x__x_x__xx._x_xx__xxxx__x___x__x_ obj = MainMenu.Get<WelreLio._xxxx__x_xxx_x_x_x___x__._____xx_xx_x__x_x__xx._x_xx__xxxx__x___x__x_>();
			obj.___xx__x_x_x________x_x = option;
			obj._xx____x___x___xxxx(new ___________x_xxxxx_xx_x(__xxxxxxxx__xx___xx_____.Tab));
		}

		public void _x________x___xx_x__x__()
		{
			FocusCommandBar();
			MainMenu._x___x_xx_xx_xx_xx___x_();
		}

		public void __xx_x___x__xxx_____xxx_(int x, int y, WelreLio._xx_x_____x___x.__x_xxx___x____x__xx_xxx.___xxx_xx_xxxx___x_____x link, bool force, Action onClosed)
		{
			if (_x_xx__xx__x_xxx___x_xx_.Settings._x_x_x____xxxx_____x_x_x || force)
			{
				// The dialog's last argument is whether the selection's lookup for the link
				// returns 1. It is placed on the parent window's screen.
				__x_xx_xx_x____x___x__x __x_xx_xx_x____x___x__x = new __x_xx_xx_x____x___x__x(this, Brain, ((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x_x___xxxx__xxx__xx__x)link.___x__x__xx__x_xx_______).Id, Brain.Selection.____x_x____x____xxxxxxxx(link._______xxx_x_______xx_) == (WelreLio._xx_x_____x___x.__x_xxx___x____x__xx_xxx.___xx__xx_xxxx__xxx_)1);
				__x_xx_xx_x____x___x__x.___xxx____x__xx_xxxxxxxx(this, link);
				__x_xx_xx_x____x___x__x._x____x__x__xx___x_x___(base.ParentWindow.Screen);
				__x_xx_xx_x____x___x__x.Hidden += delegate
				{
					if (onClosed != null)
					{
						onClosed();
					}
				};
				__x_xx_xx_x____x___x__x.Show();
			}
			else
			{
				// When neither the setting nor `force` allows it, a notification is shown. Its
				// text variant is 0 on Windows and 1 elsewhere.
				WelreLio._____x__x__x__xxx_______.__xx__x_x__x_xxx_x____x_ error = WelreLio._____x__x__x__xxx_______.__xx__x_x__x_xxx_x____x_.____x____xx_x_______xxx(Translate(Decode("/\u000C\u0003\u0004\u001Fâé½ÛÍÜàÆÉ\u00AD¤¼\u009A\u008C\u008E\u008D\u009EºkyBkOWKGH*/\"", ""), (!WelreLio._____x__x__x__xxx_______.____x__xxxxxxx__xxxx_.IsWindows) ? 1 : 0), Brain.__x__xxxxxx_x_xx____x___, (WelreLio._____x__x__x__xxx_______.__xx__x_x__x_xxx_x____x_._xx__x__xxxxxxx_xxxx__x)3, default(WelreLio._____x__x__x__xxx_______.NotificationPriority));
				_x_xx__xx__x_xxx___x_xx_.Dialogs.ShowNotification(error);
			}
		}

		public void __xxxxx_xx_x__xxxx___(WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__ thought, WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_xxxxxx__x_x_x_x__ view, int x, int y, Action onClosed)
		{
			WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__xxx_xx_x______x____x__ mode = (WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__xxx_xx_x______x____x__)1;
			_x_____x______x_xx_x_xx __x_xxxxxxxx___x_x__x = new _x_____x______x_xx_x_xx(this, ((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x_x___xxxx__xxx__xx__x)thought).Id, view, mode);
			// Moves y down by half of (window height − 38). For example, a height of 238 adds 100.
			double value = ((WindowFrame)__x_xxxxxxxx___x_x__x).Height - 38.0;
			__x_xxxxxxxx___x_x__x._x_xx__x__x__xxx____(x, (double)y + value / 2.0, stageWidget);
			__x_xxxxxxxx___x_x__x.Hidden += delegate
			{
				if (onClosed != null)
				{
					onClosed();
				}
			};
			Application.Invoke(delegate
			{
				__x_xxxxxxxx___x_x__x.Show();
			}, true);
		}

		public void ____x__xx__x_x___xx_xx__(object data, Dictionary<string, WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x__x__x__x____x__xx__> states)
		{
			// Runs on the application thread. Pack items are added with the current item's id and
			// the state for each item's key. File names go to another Brain call.
			Application.ExecuteOnApplicationThread(delegate
			{
				WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.________xxx_xx_x_xxx__xx._x___xx_x___x_xxx_x_xx edit = data as WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.________xxx_xx_x_xxx__xx._x___xx_x___x_xxx_x_xx;
				if (edit != null)
				{
					Guid id = Brain.Selection._____x__xx_x_xxxxxx_.Id;
					foreach (WelreLio._____x__x__x__xxx_______._xxxx__x_x____xx_____ item in edit._xxxxx__x_xxx__xx_x__x_x)
					{
						Brain._xx__xx_____xxx___x__xx(states[item._x__x______xx__x___xx_x], default(WelreLio._xx_x_____x___x.___xx_x___xxxx__x_x_x_xx), item._x_xx_x_x___x_xxx, item._x__x______xx__x___xx_x, true, id);
					}
					return;
				}
				string[] fileNames = data as string[];
				if (fileNames != null)
				{
					Brain.__xxx____xxxx____x_xxxxx(states, default(WelreLio._xx_x_____x___x.___xx_x___xxxx__x_x_x_xx), false, false, fileNames);
				}
			}, true);
		}

		public void _xxxxxxx_x_xx_xxxxxxxx(WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__ thought, object data, Dictionary<string, WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x__x__x__x____x__xx__> states)
		{
			string[] fileNames = data as string[];
			// A single file that the link handler accepts is passed to the handler only on
			// non-Windows. On Windows the method returns without doing anything.
			if (fileNames != null && fileNames.Length == 1)
			{
				WelreLio._xxxx__x_xxx_x_x_x___x__._____xx_xx_x__x_x__xx.__x_x_xxx__xxxxx____xxx_ obj = MainMenu.Get<WelreLio._xxxx__x_xxx_x_x_x___x__._____xx_xx_x__x_x__xx.__x_x_xxx__xxxxx____xxx_>();
				if (obj != null && obj._xxx_x_xx____xxxx_xxx_x_(fileNames[0]))
				{
					if (!WelreLio._____x__x__x__xxx_______.____x__xxxxxxx__xxxx_.IsWindows)
					{
						obj.__xx________xxx_xx_xx(((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x_x___xxxx__xxx__xx__x)thought).Id, fileNames[0]);
					}
					return;
				}
			}
			WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.________xxx_xx_x_xxx__xx._x___xx_x___x_xxx_x_xx pack = data as WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.________xxx_xx_x_xxx__xx._x___xx_x___x_xxx_x_xx;
			Application.ExecuteOnApplicationThread(delegate
			{
				WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.___xx__x_xx___x__x_xx___ edit;
				// Pack items are used only when there are no file names. Otherwise the files go to
				// Brain, and the result may open in the editor.
				if (fileNames == null && pack != null && pack._xxxxx__x_xxx__xx_x__x_x != null)
				{
					foreach (WelreLio._____x__x__x__xxx_______._xxxx__x_x____xx_____ item in pack._xxxxx__x_xxx__xx_x__x_x)
					{
						Brain._x___x_x__x_____x_xx____(item._x_xx_x_x___x_xxx, (WelreLio.Core.Model.IAttachmentSource)thought, states[item._x__x______xx__x___xx_x], default(WelreLio._xx_x_____x___x.___xx_x___xxxx__x_x_x_xx), true, item._x__x______xx__x___xx_x);
					}
					return;
				}
				edit = Brain._xxx_xx____x__x_xxx__x__((WelreLio.Core.Model.IAttachmentSource)thought, states, default(WelreLio._xx_x_____x___x.___xx_x___xxxx__x_x_x_xx), false, fileNames);
				if (_x_xx__xx__x_xxx___x_xx_.Settings.____x__x_xx_xx_xxx_x_xxx)
				{
					NotesEditor._xxx____xxx_xxxx_x_xx_(edit);
				}
			}, true);
		}

		public void _x_x__xx_x_xx_x_x___()
		{
			RefreshCommandBar();
		}

		private WelreLio.Core.Model.IAttachmentSource GetActiveSource(out bool secondary)
		{
			secondary = false;
			WelreLio.Core.Model.IAttachmentSource attachmentSource;
			// With the setting on, the first non-null of two selection fields is used, marked
			// secondary. Otherwise the main item is used.
			if (_x_xx__xx__x_xxx___x_xx_.Settings._____x_xxx__xx__x_)
			{
				if (Brain.Selection._xxxx_xxx__x___x_x______ != null)
				{
					attachmentSource = Brain.Selection._xxxx_xxx__x___x_x______;
					secondary = true;
				}
				else if (Brain.Selection._xxxx__xxxx_xxx_xx__x_ != null)
				{
					attachmentSource = Brain.Selection._xxxx__xxxx_xxx_xx__x_;
					secondary = true;
				}
				else
				{
					attachmentSource = Brain.Selection._x__xxxx_x_xx___xxx_x_;
				}
			}
			else
			{
				attachmentSource = Brain.Selection._x__xxxx_x_xx___xxx_x_;
			}
			// A secondary source that is the main item is treated as primary.
			if (secondary && attachmentSource == Brain.Selection._x__xxxx_x_xx___xxx_x_)
			{
				secondary = false;
			}
			return attachmentSource;
		}

		public ___xx__xx____x_xx_x___x NotesEditor
		{
			get;
			private set;
		}

		public void _x_____x_xxxx_xxxx_x___x()
		{
			// Sets FirstCollapsed when the editor is the second pane, otherwise SecondCollapsed,
			// which names the pane that does not hold the editor.
			if (MainSplitter.__xxxx_xx_x__x_x_x_xx_xx == NotesEditor)
			{
				MainSplitter.Collapsed = _x_xxx_xx___xxxx__x__xx_._x____x__x_x___________x.FirstCollapsed;
			}
			else
			{
				MainSplitter.Collapsed = _x_xxx_xx___xxxx__x__xx_._x____x__x_x___________x.SecondCollapsed;
			}
		}

		public void __xxxxx_xxx_x_xx__x____()
		{
			// The opposite of the method above: it names the editor's own pane.
			if (MainSplitter.__xxxx_xx_x__x_x_x_xx_xx == NotesEditor)
			{
				MainSplitter.Collapsed = _x_xxx_xx___xxxx__x__xx_._x____x__x_x___________x.SecondCollapsed;
			}
			else
			{
				MainSplitter.Collapsed = _x_xxx_xx___xxxx__x__xx_._x____x__x_x___________x.FirstCollapsed;
			}
		}

		public void ActivateNotes()
		{
			// When the editor's pane is the one left, resets to the default. When nothing is
			// collapsed it does nothing.
			if (MainSplitter.Collapsed == default(_x_xxx_xx___xxxx__x__xx_._x____x__x_x___________x))
			{
				return;
			}
			if (MainSplitter.__xxxx_xx_x__x_x_x_xx_xx == NotesEditor && MainSplitter.Collapsed == _x_xxx_xx___xxxx__x__xx_._x____x__x_x___________x.FirstCollapsed)
			{
				_xxxx____x____xx_____();
			}
			if (MainSplitter.__x_x___x__xxx_xx__xxx__ == NotesEditor && MainSplitter.Collapsed == _x_xxx_xx___xxxx__x__xx_._x____x__x_x___________x.SecondCollapsed)
			{
				_xxxx____x____xx_____();
			}
		}

		public void __x_xxx__xx_x_x__xx_x__x()
		{
			// When the editor's own pane is collapsed, resets to the default.
			if (MainSplitter.Collapsed == default(_x_xxx_xx___xxxx__x__xx_._x____x__x_x___________x))
			{
				return;
			}
			if (MainSplitter.__xxxx_xx_x__x_x_x_xx_xx == NotesEditor && MainSplitter.Collapsed == _x_xxx_xx___xxxx__x__xx_._x____x__x_x___________x.SecondCollapsed)
			{
				_xxxx____x____xx_____();
			}
			if (MainSplitter.__x_x___x__xxx_xx__xxx__ == NotesEditor && MainSplitter.Collapsed == _x_xxx_xx___xxxx__x__xx_._x____x__x_x___________x.FirstCollapsed)
			{
				_xxxx____x____xx_____();
			}
		}

		public bool _x___x_x_x_____x_____x_x
		{
			get
			{
				// True when nothing is collapsed or the collapsed pane is not the editor's. False
				// when the editor's pane is collapsed.
				if (MainSplitter.Collapsed != default(_x_xxx_xx___xxxx__x__xx_._x____x__x_x___________x))
				{
					if (MainSplitter.__x_x___x__xxx_xx__xxx__ != NotesEditor || MainSplitter.Collapsed != _x_xxx_xx___xxxx__x__xx_._x____x__x_x___________x.SecondCollapsed)
					{
						if (MainSplitter.__xxxx_xx_x__x_x_x_xx_xx == NotesEditor)
						{
							return MainSplitter.Collapsed == _x_xxx_xx___xxxx__x__xx_._x____x__x_x___________x.FirstCollapsed;
						}
						return false;
					}
					return true;
				}
				return true;
			}
		}

		public bool __xxxx_____x_xx__xx__
		{
			get
			{
				// True when nothing is collapsed or the editor's pane is the one collapsed. False
				// when the other pane is collapsed.
				if (MainSplitter.Collapsed != default(_x_xxx_xx___xxxx__x__xx_._x____x__x_x___________x))
				{
					if (MainSplitter.__x_x___x__xxx_xx__xxx__ != NotesEditor || MainSplitter.Collapsed != _x_xxx_xx___xxxx__x__xx_._x____x__x_x___________x.FirstCollapsed)
					{
						if (MainSplitter.__xxxx_xx_x__x_x_x_xx_xx == NotesEditor)
						{
							return MainSplitter.Collapsed == _x_xxx_xx___xxxx__x__xx_._x____x__x_x___________x.SecondCollapsed;
						}
						return false;
					}
					return true;
				}
				return true;
			}
		}

		public void _xxxx____x____xx_____()
		{
			MainSplitter.Collapsed = _x_xxx_xx___xxxx__x__xx_._x____x__x_x___________x.__xx____x_xxxxxxxx__x_x_;
		}

		public void _x__xx___x__xx_____xx_x()
		{
			_xxx__xxxxx_xxx___x_x__x._x__x_x____xxx__x_xxx__x();
		}

		public void __x_x_x__x__x_x_x__x__x(List<WelreLio._xx_x_____x___x.__x_xxx___x____x__xx_xxx.___xxxxx__xx_x_x_x__x_xx> removed)
		{
			// Resets the tile view when its item was removed. SingleOrDefault throws
			// InvalidOperationException if more than one entry matches.
			if (removed.SingleOrDefault((WelreLio._xx_x_____x___x.__x_xxx___x____x__xx_xxx.___xxxxx__xx_x_x_x__x_xx entry) => entry.__xxxx_______x_xx_xxx__ == _xxx__xxxxx_xxx___x_x__x.___x_xx___x___x_xx___x_x) != null)
			{
				_xxx__xxxxx_xxx___x_x__x.__x_x_xx_x_xxx_xxxxxx_x_();
			}
		}

		public string ___xx__xx__xx_xxx_xx____(Guid id, out int width, out int height, out bool truncated)
		{
			// The width is 70% of the bounds, capped at 1500. For example, 1000 gives 699.999988,
			// which truncates to 699, and 3000 gives 1500.
			width = (int)Math.Min(1500.0, (double)base.Bounds.Width * 0.699999988079071);
			return _xxx__xxxxx_xxx___x_x__x.___x_____xxxx___x_xx_xx(id, width, out height, out truncated);
		}
	}
}
