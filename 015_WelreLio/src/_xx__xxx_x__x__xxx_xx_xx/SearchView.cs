/*
 * Builds extended copies of saved window and tab state, and defines a date-range popup for a
 * panel. ExtendedWindowState copies a source window state's fields and wraps each of its tabs in
 * an ExtendedTabState, kept in ExtendedTabs in source order; the inherited tab list throws on read
 * and ignores writes. ExtendedTabState copies a tab's settings field by field and adds a
 * RuntimeData slot. The popup class nested in RelatedThoughtsPanel offers four mutually exclusive
 * range modes and two date pickers, and reports each mode or date change through
 * _x__x_x_xx_x_xx__xxx_xx. Its labels come from GetText applied to strings passed through a
 * per-class Unscramble helper.
 */
using System;
using System.Collections.Generic;
using _x_x_x___xxx___xx_xx_____x;
using WelreLio.______xx___x_xx_x_x___xx;
using WelreLio._____xxx_xxxx_xx_xx;
using WelreLio._x_xxx_xxxx____xxx__xxx;
using WelreLio.__xx__x___x_xxxx____x_x;
using WelreLio.__xx__xx_x_____xx_x_x;
using WelreLio.____x___xxxxx_x_xx_xxxx;
using WelreLio.__xx___x_xx__x__xxxxx__;
using WelreLio.__xx___x_xx__x__xxxxx___x;
using WelreLio._x__xxxx_xx___xx__x__;
using WelreLio._x__xxxx_xx___xx__x__.___xx___x___xxxxx;
using WelreLio._x__xx______x__x_x_xxxxx;
using WelreLio._x__xx______x__x_x_xxxxx._x_xxxxxx_xx_xxxx_x_;
using WelreLio._xx_______x_x___x_x_x_;
using WelreLio._xx_______x_x___x_x_x_.__xx__x_x_x_xx__x___;
using WelreLio._xxxx___xx___xxx_____x.__xxxxxxx_x_x___xxx__;
using WelreLio._xxxx___xx___xxx_____x.__xxxxxxx_x_x___xxx__.__x__x_x_x_xxx;
using WelreLio._xxxx___xx___xxx_____x.__xxxxxxx_x_x___xxx__.__x__x_x_x_xxx._x__x___xx_xxx_xx;
using WelreLio._xxxx___xx___xxx_____x.__xxxxxxx_x_x___xxx__.__x__x_x_x_xxx._x__x___xx_xxx_xx.__x_x__xx_xxxx_x_xx;
using WelreLio._xxxx___xx___xxx_____x.__xxxxxxx_x_x___xxx__.__x__x_x_x_xxx._xx__________x_x.__x_x__xx_xxxx_x_xx;
using WelreLio.Core.DataExchange.Converters.SkiaSharp;
using WelreLio.Plex;
using WelreLio.Plex.EntryModel;
using WelreLio.UI;
using WelreLio.UI.Images;
using WelreLio.UI.Views;
using WelreLio.UI.Widgets;
using Xwt;
using Xwt.Drawing;
using Xwt.Motion;

namespace WelreLio._xx__xxx_x__x__xxx_xx_xx
{
	public class ExtendedWindowState : _x__x_x_x_x_xxxxxxx_x__
	{
		
		/// <summary>
		/// Replaces the inherited tab list: tabs of this state are read and written here, as
		/// ExtendedTabState objects.
		/// </summary>
		public List<ExtendedTabState> ExtendedTabs
		{
			
			get;
			
			set;
		}

		
		public override List<_xx___x_xxx_x____x_xxx> _x_xx__x__x_xxxx_x__xxx
		{
			
			// Reading the inherited tab list always throws, so any code that still reads tabs
			// through the base type fails at once instead of seeing stale data.
			get => throw new InvalidOperationException(Unscramble("sOWo7+%=,F\f\u0006\u001e¢çÿã¾ÄÜÃÖ¨«®´±\u0081Ë\u0086\u0096!^nzt@|[W$(9\u0006(\u0002\u001e\u0014V", ""));
			
			// Writes are discarded, which is why assigning null in the constructor has no effect.
			set { }
		}

		
		/// <summary>
		/// Copies the source's scalar fields one by one. Then it builds ExtendedTabs from the
		/// source's tabs, so the result holds no reference to the source's tab list.
		/// </summary>
		public ExtendedWindowState(_x__x_x_x_x_xxxxxxx_x__ source)
		{
			_xx_x_x_xxx__x_x = source._xx_x_x_xxx__x_x;
			_______x_x_xxxxxxx_xx_x = source._______x_x_xxxxxxx_xx_x;
			_xxxx__xxxx_x_xxxx__xx_ = source._xxxx__xxxx_x_xxxx__xx_;
			_xxxx____x_xx__xxxxxxxx = source._xxxx____x_xx__xxxxxxxx;
			_x_xx__x__x_xxxx_x__xxx = null;
			__xx___x_xx_x_xx__xx__ = source.__xx___x_xx_x_xx__xx__;
			_x__x_xxxxxx_x_x__xx___ = source._x__x_xxxxxx_x_x__xx___;
			_____x___x_x__xx_xx_x___ = source._____x___x_x__xx_xx_x___;
			ExtendedTabs = new List<ExtendedTabState>();
			// One ExtendedTabState per source tab, in the same order; an empty source list gives
			// an empty ExtendedTabs.
			foreach (_xx___x_xxx_x____x_xxx tab in source._x_xx__x__x_xxxx_x__xxx)
			{
				ExtendedTabs.Add(new ExtendedTabState(tab));
			}
		}

		
		/// <summary>
		/// XORs each character with a mask built from the sum c of the key's first four characters
		/// and the index. For example, if c is 200, index 3 uses (200 + 21) % 255 = 221. Applying
		/// it twice with the same key returns the input.
		/// </summary>
		private static string Unscramble(string text, string key)
		{
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int num = 0; num < chars.Length; num++)
			{
				chars[num] = (char)(chars[num] ^ (c + num * 7) % 255);
			}
			return new string(chars);
		}
	}
	
	public partial class RelatedThoughtsPanel : VBox
	{
		
		private partial class _x__xx_x_xx_xxx__x_xx_x : RelatedThoughtsPanel._x___x_x_____xx_x__xxx_x
		{
			
			public delegate void SelectTime(DateTime fromDate, DateTime toDate, WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__x__xx_x___x_x_xx__xxxx rangeType);

			
			/// <summary>
			/// Yields the rectangle of each date picker that currently has one, so there are zero,
			/// one or two areas where a click does not close the popup.
			/// </summary>
			public override IEnumerable<Rectangle> DoNotDismissInsideRects
			{
				get
				{
					if (______x__xx___x_xx_xxxx.___x__x_x_x____xxx__xxxx.HasValue)
					{
						yield return ______x__xx___x_xx_xxxx.___x__x_x_x____xxx__xxxx.Value;
					}
					if (_x__x_x__xxxxx_xx_xxx__x.___x__x_x_x____xxx__xxxx.HasValue)
					{
						yield return _x__x_x__xxxxx_xx_xxx__x.___x__x_x_x____xxx__xxxx.Value;
					}
				}
			}

			
			/// <summary>
			/// Builds the mode radios and the date row, selects the radio matching rangeType, then
			/// wires change handlers. The handlers are attached last, so setting the initial state
			/// here raises no notifications.
			/// </summary>
			public _x__xx_x_xx_xxx__x_xx_x(Widget owner, Xwt.Button anchorButton, DateTime fromDate, DateTime toDate, WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__x__xx_x___x_x_xx__xxxx rangeType)
				: base(owner, false)
			{
				__x_x___x__xx____xx___ = anchorButton;
				RadioButton disabledRadio = new _xxxx__xxxxx_x__x___x__(WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble(".æúþêë\u0088ìØ×", "¡qzî \u0087È\u00ad´G|È2Î"), 0, false));
				RadioButton onCloseRadio = new _xxxx__xxxxx_x__x___x__(WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("", "ö¢Î¬\u00814õ¾º(a"), 0, false));
				RadioButton onLoadRadio = new _xxxx__xxxxx_x__x___x__(WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("£\u009dph|a2`XTYK#)", ""), 0, false));
				RadioButton onOpenRadio = new _xxxx__xxxxx_x__x___x__(WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("*\u001aöâæï\u008cìÆÒÐ±", "SaúÈ4[D"), 0, false));
				// The chained assignment gives all four radios the group of onOpenRadio, making
				// them mutually exclusive.
				RadioButton firstRadio = disabledRadio;
				RadioButtonGroup group = onCloseRadio.Group = (onLoadRadio.Group = onOpenRadio.Group);
				firstRadio.Group = group;
				_____xxx_xx_xxx_xx_x_.PackStart(disabledRadio);
				HBox modeBox = new HBox();
				_x___xxx____xxxx__x_x__x presetsButton = new _x___xxx____xxxx__x_x__x(Unscramble("", "g\u0082§ÃÜü\u001d"), null);
				modeBox.PackStart(onCloseRadio);
				modeBox.PackStart(onLoadRadio);
				modeBox.PackStart(onOpenRadio);
				_____xxx_xx_xxx_xx_x_.PackStart(modeBox);
				DateTime today = DateTime.Today;
				______x__xx___x_xx_xxxx = new _xxx_x___xxx_x_x____xx
				{
					WidthRequest = 75.0
				};
				// Default range runs from one month before today to tomorrow. For any rangeType
				// other than Disabled it is overwritten with fromDate and toDate below.
				______x__xx___x_xx_xxxx.____xxxxxx_xx___x___xxxx = today.AddMonths(-1);
				HBox dateRangeBox = new HBox
				{
					MarginLeft = 20.0,
					MarginRight = 5.0,
					MarginBottom = 5.0
				};
				dateRangeBox.PackStart(______x__xx___x_xx_xxxx);
				dateRangeBox.PackStart(new _xxx__xxx__x_xx_xx_x(WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("", "æë\u009f_6l\u0006\u007f\ta(ád"), 0, false)));
				_x__x_x__xxxxx_xx_xxx__x = new _xxx_x___xxx_x_x____xx
				{
					WidthRequest = 75.0
				};
				_x__x_x__xxxxx_xx_xxx__x.____xxxxxx_xx___x___xxxx = today + TimeSpan.FromDays(1.0);
				dateRangeBox.PackStart(_x__x_x__xxxxx_xx_xxx__x);
				_____xxx_xx_xxx_xx_x_.PackStart(dateRangeBox);
				// The presets button is added after dateRangeBox was packed, so it sits at the end
				// of the date row and is hidden with it.
				dateRangeBox.PackStart(presetsButton);
				presetsButton._xx__xxxx_xxx_x_xxxx__x += delegate(object sender, EventArgs e)
				{
					Menu menu = _xx_xxxx_x_xxxxxxx___x.__x_xx__x_x_xx__xx__xxx(presetsButton);
					// Only on Windows the button's ___x______xxxx_xx_xxx_ flag is held true while
					// the menu is open, and reset when the menu closes.
					if (WelreLio.____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsWindows)
					{
						presetsButton.___x______xxxx_xx_xxx_ = true;
						menu.Closed += delegate(object closedSender, EventArgs closedArgs)
						{
							presetsButton.___x______xxxx_xx_xxx_ = false;
						};
					}
				};
				switch (rangeType)
				{
				case WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__x__xx_x___x_x_xx__xxxx.CustomRangeOnClose:
					onCloseRadio.Active = true;
					break;
				case WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__x__xx_x___x_x_xx__xxxx.CustomRangeOnLoad:
					onLoadRadio.Active = true;
					break;
				case WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__x__xx_x___x_x_xx__xxxx.CustomRangeOnOpen:
					onOpenRadio.Active = true;
					break;
				// Disabled and any unrecognised value both select the disabled radio and hide the
				// date row.
				case WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__x__xx_x___x_x_xx__xxxx.Disabled:
				default:
					disabledRadio.Active = true;
					dateRangeBox.Visible = false;
					break;
				}
				// Unrecognised values still take the given dates, even though their row is hidden.
				if (rangeType != WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__x__xx_x___x_x_xx__xxxx.Disabled)
				{
					______x__xx___x_xx_xxxx.____xxxxxx_xx___x___xxxx = fromDate;
					_x__x_x__xxxxx_xx_xxx__x.____xxxxxx_xx___x___xxxx = toDate;
				}
				// Stores the current mode so that the date-picker handlers can report it with each
				// date change.
				_xx__xx__x_xxx__xx_x____ = rangeType;
				disabledRadio.Group.ActiveRadioButtonChanged += delegate(object sender, EventArgs e)
				{
					// Maps the active radio back to a range type. Anything other than the three
					// custom radios maps to Disabled.
					_xxx____x_xx_xx___x__xxx.__x__xx_x___x_x_xx__xxxx dateRangeType = ((disabledRadio.Group.ActiveRadioButton != onCloseRadio) ? ((disabledRadio.Group.ActiveRadioButton != onLoadRadio) ? ((disabledRadio.Group.ActiveRadioButton != onOpenRadio) ? WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__x__xx_x___x_x_xx__xxxx.Disabled : WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__x__xx_x___x_x_xx__xxxx.CustomRangeOnOpen) : WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__x__xx_x___x_x_xx__xxxx.CustomRangeOnLoad) : WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__x__xx_x___x_x_xx__xxxx.CustomRangeOnClose);
					_xx__xx__x_xxx__xx_x____ = dateRangeType;
					if (disabledRadio.Group.ActiveRadioButton == disabledRadio)
					{
						dateRangeBox.Visible = false;
						// Disabled is reported with DateTime.MinValue for both dates, not with the
						// pickers' values.
						_x__x_x_xx_x_xx__xxx_xx(DateTime.MinValue, DateTime.MinValue, _xx__xx__x_xxx__xx_x____);
					}
					else
					{
						dateRangeBox.Visible = true;
						_x__x_x_xx_x_xx__xxx_xx(______x__xx___x_xx_xxxx.____xxxxxx_xx___x___xxxx, _x__x_x__xxxxx_xx_xxx__x.____xxxxxx_xx___x___xxxx, _xx__xx__x_xxx__xx_x____);
					}
					// Runs placement again from the anchor button's rectangle, because showing or
					// hiding the date row has just changed the popup's content.
					Rectangle anchorRect = _xx_x_xx_x_x_x__x_xxx_x_.___x_x__xx_xx__x_xx_(__x_x___x__xx____xx___);
					_x_xx____xx__xx_____x_x_(anchorRect, base.Screen);
				};
				// Either picker changing reports both current dates with the stored mode. This
				// also fires while the mode is Disabled and the row is hidden.
				______x__xx___x_xx_xxxx._____xxxxxxxxxx_xx__xx_ += delegate(object sender, _xxx_x___xxx_x_x____xx._xxx_x_x___x_____x__x_xx e)
				{
					_x__x_x_xx_x_xx__xxx_xx(______x__xx___x_xx_xxxx.____xxxxxx_xx___x___xxxx, _x__x_x__xxxxx_xx_xxx__x.____xxxxxx_xx___x___xxxx, _xx__xx__x_xxx__xx_x____);
				};
				_x__x_x__xxxxx_xx_xxx__x._____xxxxxxxxxx_xx__xx_ += delegate(object sender, _xxx_x___xxx_x_x____xx._xxx_x_x___x_____x__x_xx e)
				{
					_x__x_x_xx_x_xx__xxx_xx(______x__xx___x_xx_xxxx.____xxxxxx_xx___x___xxxx, _x__x_x__xxxxx_xx_xxx__x.____xxxxxx_xx___x___xxxx, _xx__xx__x_xxx__xx_x____);
				};
			}

			
			private static string Unscramble(string text, string key)
			{
				char c = (char)(key[0] + key[1] + key[2] + key[3]);
				char[] chars = text.ToCharArray();
				for (int num = 0; num < chars.Length; num++)
				{
					chars[num] = (char)(chars[num] ^ (c + num * 7) % 255);
				}
				return new string(chars);
			}
		}
	}
	
	public class ExtendedTabState : _xx___x_xxx_x____x_xxx
	{
		
		/// <summary>
		/// Not set by the constructor, so it starts at its default until assigned elsewhere.
		/// </summary>
		public WelreLio.__xx__x___x_xxxx____x_x.___x_xx__x_xx_x__xx____ RuntimeData;

		
		/// <summary>
		/// Copies every persisted tab setting from source. Only the attachments splitter position
		/// is adjusted on the way.
		/// </summary>
		public ExtendedTabState(_xx___x_xxx_x____x_xxx source)
		{
			IsInboxTab = source.IsInboxTab;
			SelectBrain = source.SelectBrain;
			BrainId = source.BrainId;
			ShowForgottenThoughts = source.ShowForgottenThoughts;
			ShouldHidePrivateThoughts = source.ShouldHidePrivateThoughts;
			MainSplitterState = source.MainSplitterState;
			MainSplitterPosition = source.MainSplitterPosition;
			MainSplitterSwapped = source.MainSplitterSwapped;
			ContentSplitterPosition = source.ContentSplitterPosition;
			MainSplitterIsHorizontal = source.MainSplitterIsHorizontal;
			RightPanelIsOpen = source.RightPanelIsOpen;
			RightPanelSelectedTab = source.RightPanelSelectedTab;
			RightPanelSpitterPosition = source.RightPanelSpitterPosition;
			TimelinePanelIsOpen = source.TimelinePanelIsOpen;
			AttachmentId = source.AttachmentId;
			PlexPersistentUserState = source.PlexPersistentUserState;
			NotesEditorTextZoomRatio = source.NotesEditorTextZoomRatio;
			UserId = source.UserId;
			SelectedThoughtIds = source.SelectedThoughtIds;
			AttachmentsListSplitterIsHorizontal = source.AttachmentsListSplitterIsHorizontal;
			// A zero position is treated as unset and replaced by 250. The replacement is also
			// written back into source, so the source object changes too.
			if (source.AttachmentsListSplitterPosition == 0.0)
			{
				source.AttachmentsListSplitterPosition = 250.0;
			}
			AttachmentsListSplitterPosition = source.AttachmentsListSplitterPosition;
		}
	}
}
