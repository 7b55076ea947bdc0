/*
 * Provides themed Xwt widgets: a canvas that paints through a supplied delegate and keeps one
 * child sized to its bounds, a text entry for editing a date with a calendar popup, and thin
 * subclasses of standard controls that apply theme colors and, in debug mode, accessibility info.
 * The date entry ties its text, its date field and its popup together: gaining focus opens the
 * popup, picking a day in the calendar sets Date, and losing focus parses the text back and
 * reformats it. Most classes carry their own copy of a static XOR string helper used for log and
 * accessibility text.
 */
using System;
using System.Linq;
using Xwt;
using Xwt.Drawing;
using WelreLio.Diagnostics.Logging;
using WelreLio.Host;
using AppEnv = WelreLio.Host.AppEnvironment;

namespace WelreLio.Widgets
	{
	public class DrawingContainer: Canvas
		{
		Widget content;
		DrawRoutine drawRoutine;
		
		public Widget Content
			{
			get => content;
			// The old child is removed before the new one is added, so the container manages at
			// most one child. Assigning null just detaches the current one.
			set
				{
				if(content is not null)
					this.RemoveChild(content);
				content = value;
				if(content is not null)
					this.AddChild(content);
				// Bounds are applied at once because BoundsChanged only fires on a later resize.
				UpdateContentBounds();
				}
			}
		
		protected
		override void OnDraw(Xwt.Drawing.Context ctx, Xwt.Rectangle dirtyRect)
			{
			if(drawRoutine is null)
				return;
			
			// The full bounds are passed along with the dirty rectangle so the routine can lay out
			// against the whole area while limiting its redraw.
			drawRoutine(ctx, dirtyRect, base.Bounds);
			}
		
		//Fix bounds of content
		void UpdateContentBounds()
			{
			// The Contains check skips content that was already removed from Children by other
			// means.
			if(content is not null && this.Children.Contains(content))
				CanvasHelper.SetChildBounds(this, content, this.Bounds);
			}
		
		public
		DrawingContainer(DrawRoutine drawRoutine)
			{
			this.drawRoutine = drawRoutine;
			// Re-fits the content on every resize so it always covers the whole container.
			this.BoundsChanged += (sender, e) => UpdateContentBounds();
			}
		
		public delegate void DrawRoutine(Context ctx, Rectangle dirtyRect, Rectangle bounds);
		}
	
	public
	class DateEntry: StyledTextEntry
		{
		static readonly ILogger Log = LogManager.GetLogger(Decrypt("§\u0092gKbvwK\u0002w_2#;9-J/\u0013\råÂàáîÚ", "\u009DÍÖ±;f+\u0090"));
		/// <summary>
		/// Holds only the date part, because both the Date setter and ParseText strip the time of
		/// day.
		/// </summary>
		DateTime date;
		/// <summary>
		/// Makes the first assignment to Date always format the text, even when it equals the
		/// default, and keeps that first assignment from raising DateChanged.
		/// </summary>
		Boolean initialized;
		AnchoredPopup popup;
		CalendarView calendar;
		public event EventHandler<DateEntry.DateChangedEventArgs>	DateChanged;
		
		/// <summary>
		/// The getter parses the current text first, so typed but unconfirmed edits are returned
		/// and may raise DateChanged. The setter ignores a value on the same day as the stored
		/// date, since it compares only the date part.
		/// </summary>
		public DateTime	Date		{ get { ParseText(); return date; } set { if(!initialized || date != value.Date) { date = value.Date; UpdateText(); if(initialized) RaiseDateChanged(); initialized = true; }  } }
		/// <summary>
		/// Narrows the range of dates that parsing accepts, from both ends of the DateTime range.
		/// For example, 1 rejects the first and last representable days.
		/// </summary>
		public Double	RangeMarginDays	{ get; set; }
		
		public
		DateEntry()
			{
			GotFocus += OnGotFocus;
			LostFocus += OnLostFocus;
			KeyPressed += OnKeyPressed;
			MouseClicked += OnMouseClicked;
			GlobalMouse.Pressed += OnGlobalMousePressed;
			}
		
		public Rectangle? PopupBounds
			{
			get
				{
				if(PopupVisible)
					return popup.ScreenBounds;
				else
					return null;
				}
			}
		
		void OnGotFocus(Object sender, EventArgs e)
			{
			var textbox = sender as TextEntry;
			// Disposes any earlier popup so that gaining focus again does not stack popups.
			ClosePopup();
			
			popup = new(textbox, 180, 180)
				{
				BackgroundColor = Theme.PopupBackground,
				BorderColor = Theme.PopupBorder,
				};
			
			var bounds = WidgetHelper.Backend.GetScreenBounds(textbox);
			var location = bounds.Location;
			// Centers the 180-wide popup under the box: for a box 300 wide, X shifts by 150 - 90 =
			// 60.
			location.X += (bounds.Width / 2) - (180/2);
			location.Y += bounds.Height + 5;	//Height of text box plus some distance
			
			//Make sure calendar popup is not off the screen
			try
				{
				var screenBounds = ParentWindow.Screen.VisibleBounds;
				// Flips the popup above the box, keeping the same 5 gap, when it would run past
				// the screen bottom. Example: a box at Y=900 with height 20 gives Y=925; 925+180
				// exceeds a bottom of 1000, so Y becomes 900-180-5 = 715.
				if(location.Y + 180 > screenBounds.Bottom)
					location.Y = bounds.Location.Y - 180 - 5;
				}
			catch(Exception ex)
				{
				// If the screen lookup fails, the error is only logged and the popup keeps its
				// position below the box.
				Log.Warn(LogMessage.Format(Decrypt("\u00148\t\u000B\u000B\u0011\\÷å±ÿúÒ\u008DÇØ°¬µ¹þ\u0087\u0083\u0086\u0094fz0qqW\u000Cw[5-\n8)\u0016\u0012R\u0011ééúµëÊÄÕ×Èæàô²\u0085\u0087\u009F\u0085\u0097hj:;gQSRN1%<4[H", "\u0007\"´t×,\u001F") + ex.Message));
				}
			
			//Create calendar popup window
			calendar = new(WidgetHelper.Preferences.WeekStartsOnMonday ? DayOfWeek.Monday : DayOfWeek.Sunday){SelectedDate = date};
			// Going through the Date setter means a picked day also reformats the text and raises
			// DateChanged.
			calendar.DateSelected += (s, args) => Date = args.Date;
				
			popup.Content = calendar;
			popup.Location = location;
			popup.Show();
			WidgetHelper.Backend.AttachPopup(popup, Parent);
			}
		
		void OnLostFocus(Object sender, EventArgs e)
			{
			ClosePopup();
			// Parsing before formatting means invalid or out-of-range text is replaced by the last
			// valid date.
			ParseText();
			UpdateText();
			}
		
		void
		OnKeyPressed(Object sender, KeyEventArgs e)
			{
			// Up steps one day back and Down one day forward. Other keys are left alone.
			if(e.Key == Key.Up || e.Key == Key.Down)
				{
				var days = 0;
				
				if(e.Key == Key.Up)
					days = -1;
				
				if(e.Key == Key.Down)
					days = +1;
				
				// Moves the calendar's selection rather than setting the date field directly.
				calendar.SelectedDate += TimeSpan.FromDays(days);
				// Selecting all text is deferred so that it is applied after the current key event
				// has been handled.
				UiDispatch.TimeoutInvoke(1, () =>
					{
					//Select all text
					SelectionStart = 0;
					SelectionLength = Text.Length;
					
					return false;
					});
				}
			}
		
		void
		OnMouseClicked(Object sender, ScreenPointEventArgs e)
			{
			// Only toggles a popup that already exists. Clicking never creates a new one.
			PopupVisible = !PopupVisible;
			}
		
		void
		OnGlobalMousePressed(Object sender, ScreenPointEventArgs e)
			{
			if(!PopupVisible)
				return;
			
			var bounds = WidgetHelper.Backend.GetScreenBounds(this);
			var popupBounds = popup.ScreenBounds;
			var point = new Point(e.X, e.Y);
			
			// A press outside both the entry and the popup hides the popup without disposing it.
			if(!bounds.Contains(point) && !popupBounds.Contains(point))
				PopupVisible = false;
			}
		
		protected
		override void Dispose(Boolean disposing)
			{
			base.Dispose(disposing);
			
			// The popup is disposed after the base disposal.
			ClosePopup();
			}

		/// <summary>
		/// Setting the property does nothing when no popup exists, and reading it then gives false.
		/// </summary>
		Boolean PopupVisible { get => popup is not null && popup.Visible; set { if(popup is not null) popup.Visible = value; } }
		
		void ClosePopup()
			{
			if(popup is not null)
				{
				popup.Dispose();
				// Clearing the field lets PopupVisible and later ClosePopup calls see that there
				// is no popup.
				popup = null;
				}
			}
		
		void UpdateText() => Text = DateDisplay.Format(date.ToLocalTime(), true, false, false);
		
		void ParseText()
			{
			// Example: with RangeMarginDays = 2, parsed values within two days of either end of
			// the DateTime range are rejected.
			var minDate = DateTime.MinValue + TimeSpan.FromDays(RangeMarginDays);
			var maxDate = DateTime.MaxValue - TimeSpan.FromDays(RangeMarginDays);
			var previous = date;
			
			// Parses with the current culture, treating text without a zone as local time.
			// Rejected text leaves the date unchanged and raises nothing. The event fires only
			// when the stored date actually changes.
			if(DateTime.TryParse(Text.Trim(), System.Globalization.CultureInfo.CurrentCulture, System.Globalization.DateTimeStyles.AssumeLocal, out var parsed) && parsed >= minDate && parsed <= maxDate)
				if((date = parsed.Date) != previous)
					RaiseDateChanged();
			}
		
		void RaiseDateChanged()
			{
			if(DateChanged is not null)
				{
				var args = new DateEntry.DateChangedEventArgs{Date = date};
				DateChanged(this, args);
				}
			}
		
		/// <summary>
		/// XORs each character with (seed + i*7) % 255, where seed is the sum of the first four key
		/// characters truncated to 16 bits. The same call therefore reverses its own output.
		/// Example: with seed 10, the masks are 10, 17, 24, and so on, and position 40 gets 290 %
		/// 255 = 35. The key needs at least four characters.
		/// </summary>
		static
		String Decrypt(String text, String key)
			{
			unchecked
				{
				var seed = (Char)(key[0] + key[1] + key[2] + key[3]);
				var chars = text.ToCharArray();
				for(var i = 0; i < chars.Length; i++)
					chars[i] = (Char)(chars[i] ^ ((seed + i * 7) % 0xff));
				return new String(chars);
				}
			}
		
		public
		class DateChangedEventArgs: EventArgs
			{
			public DateTime Date { get; set; }
			}
		}
	
	public
	class StyledButton: Button
		{
		public
		StyledButton()
			{
			Initialize();
			}
		
		public
		StyledButton(String label) : base(label)
			{
			Initialize();
			}
		
		public
		StyledButton(Image image) : base(image)
			{
			Initialize();
			}
		
		void
		Initialize()
			{
			// Only in debug mode; ShowDebugNames chooses which of the two strings becomes the
			// accessibility info.
			if(AppEnv.IsDebugMode)							//For debugging
				WidgetHelper.Backend.SetAccessibilityInfo(this, WidgetHelper.ShowDebugNames ? Decrypt("AmaqlGKS\u007F1?&6\u000E", "Éëìboæ7æ¥e") : Decrypt("±lk{nlGKS\u007F1?&6\u000E", ""), null);
			}
		
		/// <summary>
		/// Runs the normal click handling from code, so Clicked subscribers fire as they would for
		/// a user click.
		/// </summary>
		public
		void PerformClick() => OnClicked(EventArgs.Empty);
		
		/// <summary>
		/// Same XOR scheme as DateEntry.Decrypt.
		/// </summary>
		static
		String Decrypt(String text, String key)
			{
			unchecked
				{
				var seed = (Char)(key[0] + key[1] + key[2] + key[3]);
				var chars = text.ToCharArray();
				for(var i = 0; i < chars.Length; i++)
					chars[i] = (Char)(chars[i] ^ ((seed + i * 7) % 0xff));
				return new String(chars);
				}
			}
		}
	}

namespace WelreLio.Widgets
	{
	public
	class StyledCheckBox: CheckBox
		{
		public
		StyledCheckBox()
			{
			Initialize();
			}
		
		public
		StyledCheckBox(String label) : base(label)
			{
			Initialize();
			}
		
		void
		Initialize()
			{
			// The background is set only on Windows, while the text color below applies on every
			// platform.
			if(AppEnv.IsWindows)
				BackgroundColor = Theme.ControlBackground;
			if(AppEnv.IsDebugMode)							//For debugging
				WidgetHelper.Backend.SetAccessibilityInfo(this, WidgetHelper.ShowDebugNames ? Decrypt("", ".:\u0005+ß¿¹\u008F") : Decrypt("\u0084¦±µ\u0090¦\u009D\u009DdKgs~Oi]A", ""), null);
			TextColor = Theme.ControlText;
			}
		
		static
		String Decrypt(String text, String key)
			{
			unchecked
				{
				var seed = (Char)(key[0] + key[1] + key[2] + key[3]);
				var chars = text.ToCharArray();
				for(var i = 0; i < chars.Length; i++)
					chars[i] = (Char)(chars[i] ^ ((seed + i * 7) % 0xff));
				return new String(chars);
				}
			}
		}
	}

namespace WelreLio.Widgets
	{
	public
	class StyledComboBox: ComboBox
		{
		public
		StyledComboBox()
			{
			Initialize();
			}
		
		void
		Initialize()
			{
			// Both flags must be set; the text goes in the third argument and the second is null.
			if(AppEnv.IsDebugMode && WidgetHelper.ShowDebugNames)							//For debugging
				WidgetHelper.Backend.SetAccessibilityInfo(this, null, Decrypt("", "þ\u000E\u0091\rn4U"));
			}
		
		static
		String Decrypt(String text, String key)
			{
			unchecked
				{
				var seed = (Char)(key[0] + key[1] + key[2] + key[3]);
				var chars = text.ToCharArray();
				for(var i = 0; i < chars.Length; i++)
					chars[i] = (Char)(chars[i] ^ ((seed + i * 7) % 0xff));
				return new String(chars);
				}
			}
		}
	}

namespace WelreLio.Widgets
	{
	public
	class StyledLabel: Label
		{
		public
		StyledLabel()
			{
			Initialize();
			}
		
		public
		StyledLabel(String text) : base(text)
			{
			Initialize();
			}
		
		void
		Initialize()
			{
			// Gives labels the theme text color; nothing else is changed.
			TextColor = Theme.ControlText;
			}
		}
	}

namespace WelreLio.Widgets
	{
	public
	class StyledListBox: ListBox
		{
		public
		StyledListBox()
			{
			Initialize();
			}
		
		void
		Initialize()
			{
			// Runs only when both debug mode and ShowDebugNames are on.
			if(AppEnv.IsDebugMode && WidgetHelper.ShowDebugNames)							//For debugging
				WidgetHelper.Backend.SetAccessibilityInfo(this, null, Decrypt("\u0081\u00A0\u0093\u0093\u008B\u0098ÒSb|}OP]\u001B\u007F,$%*0\n\u001EZ7ëúäÕñÝ", ""));
			}
		
		static
		String Decrypt(String text, String key)
			{
			unchecked
				{
				var seed = (Char)(key[0] + key[1] + key[2] + key[3]);
				var chars = text.ToCharArray();
				for(var i = 0; i < chars.Length; i++)
					chars[i] = (Char)(chars[i] ^ ((seed + i * 7) % 0xff));
				return new String(chars);
				}
			}
		}
	}

namespace WelreLio.Widgets
	{
	class StyledMenu: Menu
		{
		public override void Popup(Widget parent) {base.Popup(parent); WidgetHelper.Backend.TrackMenu(this, WidgetHelper.ShowDebugNames ? Decrypt("7\u001BóãÂùùÁèÝ×´¢¶¡\u0091\u0086\u0084\u0084", "") : Decrypt("ñ\u00AD¬º\u00AD\u00AD\u0088\u008A\u0090¿kef|XScPR6", "Ç¾\u0096\u00A0"));}
		
		/// <summary>
		/// On Windows the menu opens 4 units lower. Tracking is registered after the base Popup
		/// call.
		/// </summary>
		public override void Popup(Widget parent, Double x, Double y) {base.Popup(parent, x, y + (AppEnv.IsWindows ? 4 : 0)); WidgetHelper.Backend.TrackMenu(this, WidgetHelper.ShowDebugNames ? Decrypt("ÀêàòíÈÊÐÿ¬¤¥½§\u0092\u00A0\u0091\u0095v", "ñYfÒ\u0015díEHô\u0019\u0093T7<\u0019@") : Decrypt("\u00068?7\u0012 \u001B\u001FçÊÿùêÀÔÇ÷¤¦º", "\u000CT\u0099Po\\"));}
		
		static
		String Decrypt(String text, String key)
			{
			unchecked
				{
				var seed = (Char)(key[0] + key[1] + key[2] + key[3]);
				var chars = text.ToCharArray();
				for(var i = 0; i < chars.Length; i++)
					chars[i] = (Char)(chars[i] ^ ((seed + i * 7) % 0xff));
				return new String(chars);
				}
			}
		}
	}

namespace WelreLio.Widgets
	{
	class StyledCheckMenuItem: CheckBoxMenuItem
		{
		/// <summary>
		/// The private constructor forces callers through Create, so every item gets registered
		/// with MenuItemStyle.
		/// </summary>
		StyledCheckMenuItem()
			{
			}
		
		public static
		StyledCheckMenuItem Create(String label, Boolean isChecked = false)
			{
			var item = new StyledCheckMenuItem{Label = label, Checked = isChecked};
			MenuItemStyle.Register(item);
			return item;
			}
		}
	}

namespace WelreLio.Widgets
	{
	public
	class StyledPasswordEntry: PasswordEntry
		{
		public
		StyledPasswordEntry()
			{
			// Theme colors are set on all platforms, unlike StyledCheckBox, which sets its
			// background only on Windows.
			BackgroundColor = Theme.ControlBackground;
			TextColor = Theme.ControlText;
			if(AppEnv.IsDebugMode && WidgetHelper.ShowDebugNames)							//For debugging
				WidgetHelper.Backend.SetAccessibilityInfo(this, null, Decrypt("'\u0002ñýõú°òÅÝÞ®¿¼ø\u009E\u008B\u0085\u0086\u008Bnd|8MEXAN/5*\u00173\u001B", "o¤:&´\rïk"));
			}
		
		static
		String Decrypt(String text, String key)
			{
			unchecked
				{
				var seed = (Char)(key[0] + key[1] + key[2] + key[3]);
				var chars = text.ToCharArray();
				for(var i = 0; i < chars.Length; i++)
					chars[i] = (Char)(chars[i] ^ ((seed + i * 7) % 0xff));
				return new String(chars);
				}
			}
		}
	}

namespace WelreLio.Widgets
	{
	public
	class StyledRadioButton: RadioButton
		{
		public
		StyledRadioButton()
			{
			Initialize();
			}
		
		public
		StyledRadioButton(String label) : base(label)
			{
			Initialize();
			// Only this labelled constructor sets accessibility info; the parameterless one only
			// applies the text color.
			if(AppEnv.IsDebugMode && WidgetHelper.ShowDebugNames)							//For debugging
				WidgetHelper.Backend.SetAccessibilityInfo(this, null, Decrypt("#\u000E\rñéþ´öÁÁÒÒ³¸ü\u009A\u008F\u0089\u009A\u0087\u0093hx<KACGZ~6>%71", ""));
			}
		
		void
		Initialize()
			{
			TextColor = Theme.ControlText;
			}
		
		static
		String Decrypt(String text, String key)
			{
			unchecked
				{
				var seed = (Char)(key[0] + key[1] + key[2] + key[3]);
				var chars = text.ToCharArray();
				for(var i = 0; i < chars.Length; i++)
					chars[i] = (Char)(chars[i] ^ ((seed + i * 7) % 0xff));
				return new String(chars);
				}
			}
		}
	}

namespace WelreLio.Widgets
	{
	public
	class StyledScrollView: ScrollView
		{
		public
		StyledScrollView()
			{
			Initialize();
			}
		
		void
		Initialize()
			{
			// Accessibility info is set only when debug mode and ShowDebugNames are both on.
			if(AppEnv.IsDebugMode && WidgetHelper.ShowDebugNames)							//For debugging
				WidgetHelper.Backend.SetAccessibilityInfo(this, null, Decrypt("\u008C\u009F\u009E\u0080\u009En$FqqBBCHl\n?9*\u0017\u0003\u001F\t¯ÛìäòÈÇäÐ¥°«§", "³3B¶0°&\u0014&0J¹\u0094"));
			}
		
		static
		String Decrypt(String text, String key)
			{
			unchecked
				{
				var seed = (Char)(key[0] + key[1] + key[2] + key[3]);
				var chars = text.ToCharArray();
				for(var i = 0; i < chars.Length; i++)
					chars[i] = (Char)(chars[i] ^ ((seed + i * 7) % 0xff));
				return new String(chars);
				}
			}
		}
	}
