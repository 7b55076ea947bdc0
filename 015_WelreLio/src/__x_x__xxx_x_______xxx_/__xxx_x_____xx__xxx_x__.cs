/*
 * Defines a popup with four radio buttons and two date pickers for choosing a time range and mode,
 * plus two classes that copy saved settings. Picking a radio button or changing either date calls
 * a shared callback with the current range and mode, then re-places the popup. The tab-settings
 * class copies every field from a source and replaces a zero attachments-list splitter position.
 * The container class copies its source and stores its tab list as copies in a separate typed
 * property, because the inherited tab list property throws when read.
 */
using System;
using Xwt;
using System.Linq;
using WelreLio._x__x__xx_______xxxxx__x;
using System.Collections;
using System.Collections.Generic;
using WelreLio.Model;

namespace WelreLio.__x_x__xxx_x_______xxx_
{
	public partial class _x__xxx______xx__xxx_x__ : VBox
	{
		private partial class __xxx_xx_x_x____x_xxxx_ : ___xxxxxxx_xx_x__xxx___
		{
			/// <summary>
			/// Callback shape for reporting a chosen range; the handlers below pass a from date, a
			/// to date and a mode in that order.
			/// </summary>
			public delegate void SelectTime(DateTime from, DateTime to, _x_x_____x_xx_xx___x_x_.__x_xx_x_xxx_x__xxxx____ mode);

			/// <summary>
			/// The mode decides which radio button starts active. The from and to arguments replace
			/// the pickers' defaults only when the mode is not CustomizedBy.
			/// </summary>
			public __xxx_xx_x_x____x_xxxx_(Widget anchor, Button button, DateTime from, DateTime to, _x_x_____x_xx_xx___x_x_.__x_xx_x_xxx_x__xxxx____ mode)
				: base(anchor, false)
			{
				{
					_x_x_xx_xx___xx___x__x_x = button;
					RadioButton defaultRadio = new _______x___x_xx_xxx_____(Translator.GetText(_x__xx____x____x_xxx_x_("5EÏ", "±ØÔ\u008AÅí_²'ÄoYÆ"), 0, false));
					RadioButton byRadio = new _______x___x_xx_xxx_____(Translator.GetText(_x__xx____x____x_xxx_x_("", "\u00AC½´"), 0, false));
					RadioButton by2Radio = new _______x___x_xx_xxx_____(Translator.GetText(_x__xx____x____x_xxx_x_("àÜ°¨¼¡ò\u00A0\u0098\u0094\u0099tbj", "îÍW\u009E\u0008u"), 0, false));
					RadioButton by3Radio = new _______x___x_xx_xxx_____(Translator.GetText(_x__xx____x____x_xxx_x_("¼\u0090\u008Ckyf7eQK[H", "²\u0093ÌÛü[í5ðF"), 0, false));

					{
						// The chained assignment puts byRadio and by2Radio into by3Radio's group.
						// The next line adds defaultRadio to it, so all four buttons share one
						// group and one change event.
						byRadio.Group = by2Radio.Group = by3Radio.Group;
						defaultRadio.Group = by3Radio.Group;
						___x_x________x___xx__x_.PackStart(defaultRadio);
						HBox optionsBox = new HBox();
						__x_x_x_x_xx_xxx__xx__x menuButton = new __x_x_x_x_xx_xxx__xx__x(_x__xx____x____x_xxx_x_("ãÖ\u00A0\u008E¡»\u0088\u0086Á²\u0098vgguQ\u0006f[\\#.!w\"\u0012\u001A\u0001\u0013íù¿ÙüÒÄÛÕì¹¾°", "\u00AD:ùÕ~ÓèJ"), (string)null);
						optionsBox.PackStart(byRadio);
						optionsBox.PackStart(by2Radio);
						optionsBox.PackStart(by3Radio);
						___x_x________x___xx__x_.PackStart(optionsBox);
						DateTime today = DateTime.Today;
						__xxx_x_x____x_xxx__xx__ = new _xx_x___xx_xxxxxxx_x_xx_()
						{
							WidthRequest = 75
						};
						// Default start is one month before today, and the default end is
						// tomorrow. A CustomizedBy popup keeps these values because the later
						// overwrite is skipped for that mode.
						__xxx_x_x____x_xxx__xx__._xxxx_xx_x_x__x_xx___x = today.AddMonths(-1);
						HBox rangeBox = new HBox()
						{
							MarginLeft = 20,
							MarginRight = 5,
							MarginBottom = 5
						};
						rangeBox.PackStart(__xxx_x_x____x_xxx__xx__);
						rangeBox.PackStart(new _x_xx___xxx___xx__xx_x(Translator.GetText(_x__xx____x____x_xxx_x_("5E¥⏯ဪ౶", "@d,\u008A·\"\u0091äDN"), 0, false)));
						_x_xx__xxx_xx_x___x_xxxx = new _xx_x___xx_xxxxxxx_x_xx_()
						{
							WidthRequest = 75
						};
						_x_xx__xxx_xx_x___x_xxxx._xxxx_xx_x_x__x_xx___x = today + TimeSpan.FromDays(1);
						rangeBox.PackStart(_x_xx__xxx_xx_x___x_xxxx);
						___x_x________x___xx__x_.PackStart(rangeBox);

						rangeBox.PackStart(menuButton);
						// On Windows a flag is set on the button while its menu is open and
						// cleared by the menu's Closed event. On other platforms the flag is left
						// unchanged.
						menuButton._x_x___xx_xx__x____x_xx += (object sender, EventArgs e) =>
						{
							Menu menu = MainMenu._xx_x_xxx__x_xxxxxxxx__x(menuButton);
							if (global::WelreLio.Common.PlatformInfo.IsWindows)
							{
								menuButton.____xxxxx_xxx__xx___x_ = true;
								menu.Closed += (object closedSender, EventArgs closedArgs) =>
								{
									menuButton.____xxxxx_xxx__xx___x_ = false;
								};
							}
						};
						// Any mode other than By, By2 or By3 selects defaultRadio and hides the
						// range row. Both that default radio and CustomizedBy display the same
						// way.
						switch (mode)
						{
							case _x_x_____x_xx_xx___x_x_.__x_xx_x_xxx_x__xxxx____.By:
								byRadio.Active = true;
								break;
							case _x_x_____x_xx_xx___x_x_.__x_xx_x_xxx_x__xxxx____.By2:
								by2Radio.Active = true;
								break;
							case _x_x_____x_xx_xx___x_x_.__x_xx_x_xxx_x__xxxx____.By3:
								by3Radio.Active = true;
								break;
							default:
								defaultRadio.Active = true;
								rangeBox.Visible = false;
								break;
						}
						if (mode != _x_x_____x_xx_xx___x_x_.__x_xx_x_xxx_x__xxxx____.CustomizedBy)
						{
							__xxx_x_x____x_xxx__xx__._xxxx_xx_x_x__x_xx___x = from;
							_x_xx__xxx_xx_x___x_xxxx._xxxx_xx_x_x__x_xx___x = to;
						}
						// The current mode is kept in a field so the date-change handlers below
						// can read the mode chosen last.
						___xxxxx_x_x_xxxx_______ = mode;
						// The handler maps the active button back to a mode, with any button not
						// matched falling to CustomizedBy. For defaultRadio it hides the range row
						// and reports DateTime.MinValue for both ends instead of the picker
						// values.
						defaultRadio.Group.ActiveRadioButtonChanged += (object sender, EventArgs e) =>
						{
							if (defaultRadio.Group.ActiveRadioButton == byRadio)
							{
								___xxxxx_x_x_xxxx_______ = _x_x_____x_xx_xx___x_x_.__x_xx_x_xxx_x__xxxx____.By;
							}
							else if (defaultRadio.Group.ActiveRadioButton == by2Radio)
							{
								___xxxxx_x_x_xxxx_______ = _x_x_____x_xx_xx___x_x_.__x_xx_x_xxx_x__xxxx____.By2;
							}
							else if (defaultRadio.Group.ActiveRadioButton == by3Radio)
							{
								___xxxxx_x_x_xxxx_______ = _x_x_____x_xx_xx___x_x_.__x_xx_x_xxx_x__xxxx____.By3;
							}
							else
							{
								___xxxxx_x_x_xxxx_______ = _x_x_____x_xx_xx___x_x_.__x_xx_x_xxx_x__xxxx____.CustomizedBy;
							}
							if (defaultRadio.Group.ActiveRadioButton == defaultRadio)
							{
								rangeBox.Visible = false;
								__x____x_xxxxx__xxxxxxxx(DateTime.MinValue, DateTime.MinValue, ___xxxxx_x_x_xxxx_______);
							}
							else
							{
								rangeBox.Visible = true;
								__x____x_xxxxx__xxxxxxxx(__xxx_x_x____x_xxx__xx__._xxxx_xx_x_x__x_xx___x, _x_xx__xxx_xx_x___x_xxxx._xxxx_xx_x_x__x_xx___x, ___xxxxx_x_x_xxxx_______);
							}
							// Showing or hiding rangeBox changes the content, so the popup is
							// placed again from the button's current rectangle.
							Rectangle rectangle = _xxx_x_______xxx_x__.__x_xx_x___xxx(_x_x_xx_xx___xx___x__x_x);
							_x__xxx_xxxx_x_xxxx__x_x(rectangle, Screen);
						};
						// Each date change reports both pickers' current values together, so
						// moving either end sends the full range.
						__xxx_x_x____x_xxx__xx__._x__xxx____xxx___x__xxx_ += (object sender, _xx_x___xx_xxxxxxx_x_xx_._xxxx__xxxxxxx_xx____x_x e) =>
						{
							__x____x_xxxxx__xxxxxxxx(__xxx_x_x____x_xxx__xx__._xxxx_xx_x_x__x_xx___x, _x_xx__xxx_xx_x___x_xxxx._xxxx_xx_x_x__x_xx___x, ___xxxxx_x_x_xxxx_______);
						};
						_x_xx__xxx_xx_x___x_xxxx._x__xxx____xxx___x__xxx_ += (object sender, _xx_x___xx_xxxxxxx_x_xx_._xxxx__xxxxxxx_xx____x_x e) =>
						{
							__x____x_xxxxx__xxxxxxxx(__xxx_x_x____x_xxx__xx__._xxxx_xx_x_x__x_xx___x, _x_xx__xxx_xx_x___x_xxxx._xxxx_xx_x_x__x_xx___x, ___xxxxx_x_x_xxxx_______);
						};
					}
				}
			}

			/// <summary>
			/// Yields zero, one or two rectangles, one for each picker whose nullable rectangle has
			/// a value, starting with the from picker.
			/// </summary>
			public override IEnumerable<Rectangle> __x__x_xx_x_x_x___xxxx_
			{
				get
				{
					if (__xxx_x_x____x_xxx__xx__._xxx__xx____x__x_x_x_x_x.HasValue)
					{
						yield return __xxx_x_x____x_xxx__xx__._xxx__xx____x__x_x_x_x_x.Value;
					}
					if (_x_xx__xxx_xx_x___x_xxxx._xxx__xx____x__x_x_x_x_x.HasValue)
					{
						yield return _x_xx__xxx_xx_x___x_xxxx._xxx__xx____x__x_x_x_x_x.Value;
					}
				}
			}

			/// <summary>
			/// Rebuilds a string from text and key. Character c is the sum of the first four key
			/// characters. Each text character at index i is XOR-ed with (c + i * 7) % 255. For
			/// example, if c is 100, index 2 uses 114. Since XOR undoes itself, the same call maps
			/// the result back.
			/// </summary>
			private static string _x__xx____x____x_xxx_x_(string text, string key)
			{
				char c = (char)(key[0] + key[1] + key[2] + key[3]);
				char[] array = text.ToCharArray();
				for (int i = 0; i < array.Length; i++)
				{
					array[i] = (char)(array[i] ^ (char)((c + i * 7) % 255));
				}
				return new string(array);
			}
		}
	}

	/// <summary>
	/// Copy of a tab's settings, built field by field from a source of the base type.
	/// </summary>
	public class __x_xx_x__xx_xx____x____ : _x___xx___xxxxxxx_xxx___
	{
		public WelreLio._x_x_x_xxxx_xxxxx__xx_xx._x_x___xxx__xx_x_x_xx__ _xx__xxxxxxxxx_xxx__xx_;

		public __x_xx_x__xx_xx____x____(_x___xx___xxxxxxx_xxx___ source)
		{
			this.IsInboxTab = source.IsInboxTab;
			this.SelectBrain = source.SelectBrain;
			this.BrainId = source.BrainId;
			this.ShowForgottenThoughts = source.ShowForgottenThoughts;
			this.ShouldHidePrivateThoughts = source.ShouldHidePrivateThoughts;
			this.MainSplitterState = source.MainSplitterState;
			this.MainSplitterPosition = source.MainSplitterPosition;
			this.MainSplitterSwapped = source.MainSplitterSwapped;
			this.ContentSplitterPosition = source.ContentSplitterPosition;
			this.MainSplitterIsHorizontal = source.MainSplitterIsHorizontal;
			this.RightPanelIsOpen = source.RightPanelIsOpen;
			this.RightPanelSelectedTab = source.RightPanelSelectedTab;
			this.RightPanelSpitterPosition = source.RightPanelSpitterPosition;
			this.TimelinePanelIsOpen = source.TimelinePanelIsOpen;
			this.AttachmentId = source.AttachmentId;
			this.PlexPersistentUserState = source.PlexPersistentUserState;
			this.NotesEditorTextZoomRatio = source.NotesEditorTextZoomRatio;
			this.UserId = source.UserId;
			this.SelectedThoughtIds = source.SelectedThoughtIds;
			this.AttachmentsListSplitterIsHorizontal = source.AttachmentsListSplitterIsHorizontal;
			// A stored position of 0.0 becomes 250.0. The replacement is written into the source
			// object as well as this copy.
			if (source.AttachmentsListSplitterPosition == 0.0)
			{
				source.AttachmentsListSplitterPosition = 250.0;
			}
			this.AttachmentsListSplitterPosition = source.AttachmentsListSplitterPosition;
		}
	}

	/// <summary>
	/// Copy of a container whose tab list is held as __x_xx_x__xx_xx____x____ copies. Each tab
	/// passes through that class's constructor, so the 250.0 splitter default applies to each tab.
	/// </summary>
	public class _x_xx_x___xxxxxxx_x_xx__ : _x___x__xx___xx__x_x_xx_
	{
		public _x_xx_x___xxxxxxx_x_xx__(_x___x__xx___xx__x_x_xx_ source)
		{
			base.__x___x__x____x_x__xxxx_ = source.__x___x__x____x_x__xxxx_;
			base.____xx__x_x_xxx__x_x_xx = source.____xx__x_x_xxx__x_x_xx;
			this._xxx__xxx_x_____xxx__xxx = source._xxx__xxx_x_____xxx__xxx;
			this._x_xx____x__x__x_xx = source._x_xx____x__x__x_xx;
			// This goes through the overridden setter below, which discards the value.
			this.__xxxxx_x____x_xxx__x__x = null;
			this._x_xx_xxxxx_x___x_xxxxxx = source._x_xx_xxxxx_x___x_xxxxxx;
			base.__xxxxxxx_x_xxx___x_x__x = source.__xxxxxxx_x_xxx___x_x__x;
			this._xxx_x____x__x = source._xxx_x____x__x;
			this._xxx_x_______x___x___x__ = new List<__x_xx_x__xx_xx____x____>();
			// The source's own tab list is read here. If the source is itself this class, the
			// overridden getter throws.
			foreach (_x___xx___xxxxxxx_xxx___ tab in source.__xxxxx_x____x_xxx__x__x)
			{
				this._xxx_x_______x___x___x__.Add(new __x_xx_x__xx_xx____x____(tab));
			}
		}

		/// <summary>
		/// Reading this inherited list always throws, and writing it does nothing. Callers must use
		/// _xxx_x_______x___x___x__ instead.
		/// </summary>
		public override List<_x___xx___xxxxxxx_xxx___> __xxxxx_x____x_xxx__x__x
		{
			get
			{
				throw new InvalidOperationException("Use J" + "ust__" + "Open" + "edTabs");
			}
			set
			{
			}
		}

		/// <summary>
		/// Holds the copied tabs that the constructor fills; the inherited list property never
		/// stores them.
		/// </summary>
		public List<__x_xx_x__xx_xx____x____> _xxx_x_______x___x___x__
		{
			get;
			set;
		}
	}
}
