/*
 * Provides Xwt widgets: a canvas that hands painting to a supplied delegate and hosts one child
 * widget, a date entry that opens a calendar popup while focused, and subclasses of standard
 * controls that style themselves from their constructors. Most of the styled controls test flags
 * on ClientInfo and a second static flag, then pass a style string to a shared styling helper; the
 * string comes from a private XOR helper in the class. DateEntry keeps a date field and its text
 * in step: the text is parsed back when Date is read and when focus is lost, and real changes are
 * reported through DateChanged.
 */
using System;
using System.Runtime.InteropServices;
using System.Linq;
using Xwt;

namespace WelreLio.Controls
{
	/// <summary>
	/// A canvas with no drawing of its own: painting goes to the routine given to the constructor,
	/// and one optional child widget is kept in step with the canvas bounds.
	/// </summary>
	public class DrawingCanvas : Xwt.Canvas
	{
		/// <summary>
		/// Receives the drawing context, the dirty rectangle to repaint and the canvas's full
		/// bounds, in that order.
		/// </summary>
		public delegate void DrawRoutine(Xwt.Drawing.Context ctx, Xwt.Rectangle area, Xwt.Rectangle bounds);
		public Xwt.Widget Content
		{
			get { return this.content; }
			// Swapping content removes the old child before adding the new one, so the canvas
			// never holds more than one child through this property; assigning null just removes
			// the current child.
			set
			{
				if (((object)this.content != null))
				{
					base.RemoveChild(this.content);
				}
				this.content = value;
				if (((object)this.content != null))
				{
					base.AddChild(this.content);
				}
				// Runs after AddChild so the new child gets the current bounds at once instead of
				// waiting for the next BoundsChanged.
				this.UpdateContentBounds();
			}
		}
		
		protected override void OnDraw(Xwt.Drawing.Context ctx, Xwt.Rectangle dirtyRect)
		{
			// A null routine leaves the canvas blank instead of throwing.
			if (((object)this.drawRoutine == null))
			{
				return;
			}
			this.drawRoutine(ctx, dirtyRect, base.Bounds);
		}
		
		private void UpdateContentBounds()
		{
			// The Children check skips the helper for a widget that was never added or has since
			// been removed.
			if (((object)this.content != null) && base.Children.Contains(this.content))
			{
				__x_x_x_xx__xxx___xx_x._x___x__xxxx__xxx_xxx__x(this, this.content, base.Bounds);
			}
		}
		
		public DrawingCanvas(DrawRoutine routine)
		{
			this.drawRoutine = routine;
			// Every resize re-applies the child's bounds, so the child follows the canvas size.
			base.BoundsChanged += delegate {
				this.UpdateContentBounds();
			};
		}
		
		private DrawRoutine drawRoutine;
		
		private Xwt.Widget content;
	}
	/// <summary>
	/// A text entry holding a single calendar date, with a 180 by 180 calendar popup shown under
	/// the entry while it has focus.
	/// </summary>
	public class DateEntry : _xxxxxxxxx_xxxx_xx_x_xx_
	{
		public System.DateTime Date
		{
			get
			{
				// Parsing first means a read returns whatever the user has typed so far, and the
				// read itself may raise DateChanged.
				this.ParseText();
				return this.date;
			}
			set
			{
				// Only the date part is stored and compared, so setting 10:00 and then 15:00 on
				// the same day counts as no change. The very first assignment always runs so the
				// text gets filled in.
				if (((!this.dateInitialized || this.date != value.Date)))
				{
					this.date = value.Date;
					this.UpdateText();
					// The first assignment is an initial value and raises no DateChanged.
					if (this.dateInitialized)
					{
						this.OnDateChanged();
					}
					this.dateInitialized = true;
				}
			}
		}
		// 字符串解密帮助方法（简单异或）
		private static string DecodeString(string encryptedData, string key)
		{
			// Only the first four characters of key are read; their code points are added up to
			// form the base mask.
			char nn = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] temp = encryptedData.ToCharArray();
			for (int i = 0; i < temp.Length; i++)
			{
				// Because % binds tighter than ^, each char is XORed with (nn + i * 7) % 255. For
				// example, with nn equal to 100 and i equal to 2, the mask is 114. The mask stays
				// between 0 and 254, so only the low eight bits of a char can change.
				temp[i] = (char)(temp[i] ^ (nn + i * 7) % 255);
			}
			return new string(temp);
		}
		/// <summary>
		/// Shrinks the accepted parse range inward from DateTime.MinValue and MaxValue by this many
		/// days.
		/// </summary>
		public double DateRangeMarginDays { get; set; }
		public DateEntry()
		{
			// Focus drives the popup's lifetime: it is created on focus gain and disposed on focus
			// loss.
			base.GotFocus += this.HandleGotFocus;
			base.LostFocus += this.HandleLostFocus;
			base.KeyPressed += this.HandleKeyPressed;
			this._x_x_xxx__xx_xxxx__x_xx_ += this.HandleToggleRequested;
			// Subscribes to a static pointer event, so this entry is notified of pointer activity
			// outside its own bounds as well.
			___xx__x_x_x___xxx__xx_x.___x__xx___x_x__x__xx_x += this.HandleGlobalPointer;
		}
		
		public System.Nullable<Xwt.Rectangle> PopupScreenBounds
		{
			get
			{
				if ((this.PopupVisible))
				{
					return new System.Nullable<Xwt.Rectangle>(this.popup.ScreenBounds);
				}
				return null;
			}
		}
		
		private void HandleGotFocus(object sender, System.EventArgs e)
		{
			Xwt.TextEntry entry = sender as Xwt.TextEntry;
			// Any earlier popup is disposed first, so at most one popup exists per entry.
			this.DisposePopup();
			this.popup = new ____xx__xxx_xx___x_x_xx_(entry, 180, 180) {BackgroundColor = ___xx_xx_____x_x__x_x.____x_xxx_x_x_xxx__xx_x_, _x__xxxxx_x_x__xxxx_xx = ___xx_xx_____x_x__x_x.__xx____x_xxxxx_____xx__};
			Xwt.Rectangle entryBounds = ___xx__x_x__x_______x._xx____x__xx_xx__xx__x._x__xx__xx_xxxx___xx_xxx(entry);
			Xwt.Point location = entryBounds.Location;
			// Centers the 180-wide popup under the entry. For example, an entry 100 wide gives an
			// offset of (100 - 180) / 2 = -40, so the popup hangs 40 units past each side.
			location.X += (entryBounds.Width - 180d) / 2;
			// Leaves a 5-unit gap below the entry.
			location.Y += entryBounds.Height + 5;
			try
			{
				Xwt.Rectangle screenBounds = this.ParentWindow.Screen.VisibleBounds;
				// If the popup would run past the bottom of the visible screen area, it is flipped
				// above the entry with the same 5-unit gap.
				if ((location.Y + 180d > screenBounds.Bottom))
				{
					location.Y = entryBounds.Location.Y - 180d - 5;
				}
			}
			catch (System.Exception ex)
			{
				// A failure while reading the screen bounds is only logged, and the popup keeps
				// its below-the-entry position.
				Logger.____xxxxx___xx__xx_x__x_(WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(DecodeString("%§j\u0002\u0013\u008Aø3¦ÄK\u0093â·¿ÅÈ\u0019ÞÉàèÛhæøå÷ùÍÀÁÇ¨æØ¨­¸«÷®ÁÒÐ}É\u0016A$Z\\;d\\dSQ\u007FW\u000B\\PWR[", "ÕîÂ`\"") + ex.Message, System.Array.Empty<object>()), 78);
			}
			// The calendar starts on the entry's current date field, and a static flag chooses
			// whether weeks begin on Monday or Sunday.
			this.calendar = new _x_xxxx_xxx____x__x___x(___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x._x___x__xxxx_x_x__xx__x_ ? System.DayOfWeek.Monday : System.DayOfWeek.Sunday) {__x___xxx______xxxxx___ = this.date};
			this.calendar._xx_x_x_x_xxx__x_____x_x += new System.EventHandler<_x_xxxx_xxx____x__x___x._xx__xx___xxx___x_xxx__x>((calendarSender, calendarArgs) => {
			// Picks from the calendar go through the Date setter, which updates the text and
			// raises DateChanged only when the day differs.
			this.Date = calendarArgs.__xxx__xxxxx__x_xxxxx__x;
			});
			this.popup.Content = this.calendar;
			((Xwt.WindowFrame) this.popup).Location = location;
			((Xwt.WindowFrame) this.popup).Show();
			// Runs after Show, passing the visible popup and this entry's parent to the helper.
			___xx__x_x__x_______x._xx____x__xx_xx__xx__x.___xx_____x__xxxx_xx(this.popup, base.Parent);
		}
		
		private void HandleLostFocus(object sender, System.EventArgs e)
		{
			this.DisposePopup();
			// Parsing and then rewriting the text turns accepted input into the standard format;
			// rejected input is replaced by the last good date.
			this.ParseText();
			this.UpdateText();
		}
		
		private void HandleKeyPressed(object sender, Xwt.KeyEventArgs e)
		{
			if (((e.Key == Xwt.Key.Up) 
						|| e.Key == Xwt.Key.Down))
			{
				// Up steps one day back and Down one day forward. The step is applied to the
				// calendar's value, not straight to the date field.
				int days = 0;
				if ((e.Key == Xwt.Key.Up))
				{
					days = -1;
				}
				if ((e.Key == Xwt.Key.Down))
				{
					days = 1;
				}
				this.calendar.__x___xxx______xxxxx___ += System.TimeSpan.FromDays(days);
				// The select-all is deferred through the helper so it runs after the key press has
				// been handled; the callback returns false.
				_xx__x_x__xx_x_____x_x_._x__x___x_xxx___x_xxx___(1, delegate
						{
							this.SelectionStart = 0;
							this.SelectionLength = this.Text.Length;
							return false;
						});
			}
		}
		
		private void HandleToggleRequested(object sender, ____x__x__x____xxxx_xx e)
		{
			this.PopupVisible = !(this.PopupVisible);
		}
		
		/// <summary>
		/// Closes the popup when the pointer is outside both the entry and the popup, using screen
		/// coordinates for both.
		/// </summary>
		private void HandleGlobalPointer(object sender, ____x__x__x____xxxx_xx e)
		{
			if ((!(this.PopupVisible)))
			{
				return;
			}
			Xwt.Rectangle entryBounds = ___xx__x_x__x_______x._xx____x__xx_xx__xx__x._x__xx__xx_xxxx___xx_xxx(this);
			Xwt.Rectangle popupBounds = this.popup.ScreenBounds;
			Xwt.Point point = new Xwt.Point(e._xx_x_x_x____x__x_x_xxx_, e.__xxxxx_xxxx_x___xxx__x_);
			if ((!(entryBounds.Contains(point)) 
						&& !(popupBounds.Contains(point))))
			{
				this.PopupVisible = false;
			}
		}
		
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			// The popup is a separate window that this entry owns, so it is disposed along with
			// the entry.
			this.DisposePopup();
		}
		
		private bool PopupVisible
		{
			get
			{
				// False when no popup exists, so callers need not check popup for null.
				return (((object)this.popup != null) 
							&& ((Xwt.WindowFrame) this.popup).Visible);
			}
			set
			{
				// With no popup, setting this does nothing; it never creates one.
				if (((object)this.popup != null))
				{
					((Xwt.WindowFrame) this.popup).Visible = value;
				}
			}
		}
		
		private void DisposePopup()
		{
			if (((object)this.popup != null))
			{
				((System.ComponentModel.Component) this.popup).Dispose();
				// Clearing the field lets PopupVisible and later calls see that no popup exists.
				this.popup = null;
			}
		}
		
		private void UpdateText()
		{
			// ToLocalTime treats a date whose Kind is Unspecified as UTC, so such a date may be
			// shifted before the helper formats it.
			base.Text = WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.__xx_x_xx_x_x__x_xx_xx(date.ToLocalTime(), true, false, false);
		}
		
		private void ParseText()
		{
			// A negative margin, or one larger than the span of DateTime, makes these additions
			// throw ArgumentOutOfRangeException.
			System.DateTime minDate = System.DateTime.MinValue + System.TimeSpan.FromDays(DateRangeMarginDays);
			System.DateTime maxDate = System.DateTime.MaxValue - System.TimeSpan.FromDays(DateRangeMarginDays);
			System.DateTime previousDate = this.date;
			System.DateTime parsed;
			// Parsing uses the current culture and treats text with no zone as local time. Text
			// that fails to parse or falls outside the range leaves the date field unchanged, and
			// no event is raised.
			if (System.DateTime.TryParse(base.Text.Trim(), System.Globalization.CultureInfo.CurrentCulture, System.Globalization.DateTimeStyles.AssumeLocal, out parsed) 
						&& (!(parsed < minDate) 
						&& !(parsed > maxDate)))
			{
				// Keeps only the day, so a typed time of day is dropped.
				this.date = parsed.Date;
				if ((this.date != previousDate))
				{
					this.OnDateChanged();
				}
			}
		}
		
		private void OnDateChanged()
		{
			if (((object)this.DateChanged != null))
			{
				DateEntry.DateChangedEventArgs args = new DateEntry.DateChangedEventArgs();
				// Carries the stored date, which is already cut down to its date part.
				args.Date = this.date;
				this.DateChanged(this, args);
			}
		}
		
		public class DateChangedEventArgs : System.EventArgs
		{
			public System.DateTime Date { get; set; }
		}
		
		/// <summary>
		/// Stays false until the Date setter first runs, which keeps that first assignment from
		/// raising DateChanged.
		/// </summary>
		private bool dateInitialized;
		
		private static readonly WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.ILogger Logger = WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__x__x__x_xxx_xxxx_x_x__.GetLogger(DecodeString("x[_\u0003:.?3J/\u0017\nëóáå²çËÅÝú¨¹¦¢", "}a- &B\u0094\u0019"));
		
		private _x_xxxx_xxx____x__x___x calendar;
		
		private System.DateTime date;
		
		public event System.EventHandler<DateEntry.DateChangedEventArgs> DateChanged;
		
		private ____xx__xxx_xx___x_x_xx_ popup;
	}
	public class ThemedButton : Xwt.Button
	{
		public ThemedButton()
		{
			// Each constructor calls ApplyStyle after setting the label or image, so styling sees
			// the final content.
			this.ApplyStyle();
		}
		
		public ThemedButton(string label)
		{
			base.Label = label;
			this.ApplyStyle();
		}
		
		public ThemedButton(Xwt.Drawing.Image image)
		{
			base.Image = image;
			this.ApplyStyle();
		}
		
		private void ApplyStyle()
		{
			// Styling happens only when this ClientInfo flag is set; the second flag then chooses
			// between two style strings.
			if ((WelreLio._xxxxxx___xxx____xx_x__x.ClientInfo._xx___xx_xx_x__x__xxx__x))
			{
				___xx__x_x__x_______x._xx____x__xx_xx__xx__x.__x_xxx___x__xx_xxx__x_x(this, ((___xx__x_x__x_______x._x__xx__xx_xxxxxx__x____ == true) ? DecodeString("àý¸ {Õøî", "T\u001A±¥;z\u007FgöáÁ") : DecodeString("OcvpkkBP^\0<$#1\u000B", "¼\u0092lGÖibC\tD")), null);
			}
		}
		
		public void PerformClick()
		{
			// Raises Clicked directly, without any user input.
			OnClicked(System.EventArgs.Empty);
		}
		// 字符串解密帮助方法（简单异或）
		private static string DecodeString(string encryptedData, string key)
		{
			char nn = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] temp = encryptedData.ToCharArray();
			for (int i = 0; i < temp.Length; i++)
			{
				temp[i] = (char)(temp[i] ^ (nn + i * 7) % 255);
			}
			return new string(temp);
		}
	}
	
	public class ThemedCheckBox : Xwt.CheckBox
	{
		public ThemedCheckBox()
		{
			this.ApplyStyle();
		}
		
		public ThemedCheckBox(string label)
		{
			base.Label = label;
			this.ApplyStyle();
		}
		
		private void ApplyStyle()
		{
			if ((WelreLio._xxxxxx___xxx____xx_x__x.ClientInfo._x___x__x_x___xx__x_x___))
			{
				// The background is set under a different ClientInfo flag from the one that gates
				// the styling helper, while the text color is set in every case.
				base.BackgroundColor = ___xx_xx_____x_x__x_x.________xx_xxxxxxx_x_xx;
			}
			if ((WelreLio._xxxxxx___xxx____xx_x__x.ClientInfo._xx___xx_xx_x__x__xxx__x))
			{
				___xx__x_x__x_______x._xx____x__xx_xx__xx__x.__x_xxx___x__xx_xxx__x_x(this, ((___xx__x_x__x_______x._x__xx__xx_xxxxxx__x____ == true) ? DecodeString("äó¶¾ññÙã×ÎòÝÓ¿é¸ÃÛûæ¯âùñý", "") : DecodeString("·jmylRIIQx*,3<\u001C\n\u0014", "à\u00107ÓYe$±")), null);
			}
			this.TextColor = ___xx_xx_____x_x__x_x.__x__xxx__xxx_x___xx__x_;
		}
		// 字符串解密帮助方法（简单异或）
		private static string DecodeString(string encryptedData, string key)
		{
			char nn = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] temp = encryptedData.ToCharArray();
			for (int i = 0; i < temp.Length; i++)
			{
				temp[i] = (char)(temp[i] ^ (nn + i * 7) % 255);
			}
			return new string(temp);
		}
	}
	
	public class ThemedLabel : Xwt.Label
	{
		public ThemedLabel()
		{
			this.ApplyStyle();
		}
		
		public ThemedLabel(string text)
		{
			base.Text = text;
			this.ApplyStyle();
		}
		
		private void ApplyStyle()
		{
			this.TextColor = ___xx_xx_____x_x__x_x.__x__xxx__xxx_x___xx__x_;
		}
	}
	
	public class ThemedComboBox : Xwt.ComboBox
	{
		
		public ThemedComboBox()
		{
			this.ApplyStyle();
		}
		
		private void ApplyStyle()
		{
			// Unlike the button, this needs both flags; the style string goes in the helper's
			// third argument, with null in the second.
			if ((WelreLio._xxxxxx___xxx____xx_x__x.ClientInfo._xx___xx_xx_x__x__xxx__x 
						&& ___xx__x_x__x_______x._x__xx__xx_xxxxxx__x____))
			{
				___xx__x_x__x_______x._xx____x__xx_xx__xx__x.__x_xxx___x__xx_xxx__x_x(this, null, DecodeString("àý¸ {üÕ\u0080ÊÃÕ\u0014¶î'A½(a\u007F\u008C^Ez\u001F94(8µw¬ª\u0008ôç¾×", "i\u0018R\u0002"));
			}
		}
		// 字符串解密帮助方法（简单异或）
		private static string DecodeString(string encryptedData, string key)
		{
			char nn = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] temp = encryptedData.ToCharArray();
			for (int i = 0; i < temp.Length; i++)
			{
				temp[i] = (char)(temp[i] ^ (nn + i * 7) % 255);
			}
			return new string(temp);
		}
	}
	
	public class ThemedRadioButton : Xwt.RadioButton
	{
		public ThemedRadioButton()
		{
			this.ApplyStyle();
		}
		
		public ThemedRadioButton(string label)
		{
			base.Label = label;
			this.ApplyStyle();
			// Only the labelled constructor makes this extra styling call; the parameterless one
			// sets the text color alone.
			if ((WelreLio._xxxxxx___xxx____xx_x__x.ClientInfo._xx___xx_xx_x__x__xxx__x 
						&& ___xx__x_x__x_______x._x__xx__xx_xxxxxx__x____))
			{
				___xx__x_x__x_______x._xx____x__xx_xx__xx__x.__x_xxx___x__xx_xxx__x_x(this, null, DecodeString(",ÿþàþÏ\u0087çÞÐ¡£¤©Ï«\u0080\u0098\u0089wc\u007Fi\u000FzNRT+\t'-\u0014\u0008\0", "\u0008Å\u000C¥Y+ªû\u008BÕûÄ¶\u009C÷½õ\u0011íÂ"));
			}
		}
		
		private void ApplyStyle()
		{
		this.TextColor = ___xx_xx_____x_x__x_x.__x__xxx__xxx_x___xx__x_;
		}
		// 字符串解密帮助方法（简单异或）
		private static string DecodeString(string encryptedData, string key)
		{
			char nn = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] temp = encryptedData.ToCharArray();
			for (int i = 0; i < temp.Length; i++)
			{
				temp[i] = (char)(temp[i] ^ (nn + i * 7) % 255);
			}
			return new string(temp);
		}
	}
	
	internal class ThemedCheckBoxMenuItem : Xwt.CheckBoxMenuItem
	{
		
		/// <summary>
		/// The private constructor forces callers through Create, so every item gets passed to the
		/// helper.
		/// </summary>
		private ThemedCheckBoxMenuItem()
		{
		}
		
		public static ThemedCheckBoxMenuItem Create(string label, bool isChecked = false)
		{
			ThemedCheckBoxMenuItem item = new ThemedCheckBoxMenuItem();
			item.Label = label;
			item.Checked = isChecked;
			// Runs after the label and checked state are set.
			___x_x__x_x_xxxx___x_xx_.__xx___xxxx_xxx__x__xxx(item);
			return item;
		}
	}
	
	public class ThemedScrollView : Xwt.ScrollView
	{
		public ThemedScrollView()
		{
			this.ApplyStyle();
		}
		
		private void ApplyStyle()
		{
			if ((WelreLio._xxxxxx___xxx____xx_x__x.ClientInfo._xx___xx_xx_x__x__xxx__x 
						&& ___xx__x_x__x_______x._x__xx__xx_xxxxxx__x____))
			{
				___xx__x_x__x_______x._xx____x__xx_xx__xx__x.__x_xxx___x__xx_xxx__x_x(this, null, DecodeString("î½¸¦¼\u008DÉ¹\u009C\u0092`dej\u000EdA[H1%=+q5\u000E\u0006\u0014îåÆþûÒÉÁ", ""));
			}
		}
		// 字符串解密帮助方法（简单异或）
		private static string DecodeString(string encryptedData, string key)
		{
			char nn = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] temp = encryptedData.ToCharArray();
			for (int i = 0; i < temp.Length; i++)
			{
				temp[i] = (char)(temp[i] ^ (nn + i * 7) % 255);
			}
			return new string(temp);
		}
	}
	
	public class ThemedListBox : Xwt.ListBox
	{
		public ThemedListBox()
		{
			this.ApplyStyle();
		}
		
		private void ApplyStyle()
		{
			if ((WelreLio._xxxxxx___xxx____xx_x__x.ClientInfo._xx___xx_xx_x__x__xxx__x 
						&& ___xx__x_x__x_______x._x__xx__xx_xxxxxx__x____))
			{
				___xx__x_x__x_______x._xx____x__xx_xx__xx__x.__x_xxx___x__xx_xxx__x_x(this, null, DecodeString("àý¸ \u007FÔ÷õÑûàòÃ¿³\u008Bñ¤\u0011»\u008B \u009Ad[³\"Ù¤¢¿§¼¸\u0095³¶ý\b\u0087îó×Å½", "½Ã\u0014K\u0082"));
			}
		}
		// 字符串解密帮助方法（简单异或）
		private static string DecodeString(string encryptedData, string key)
		{
			char nn = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] temp = encryptedData.ToCharArray();
			for (int i = 0; i < temp.Length; i++)
			{
				temp[i] = (char)(temp[i] ^ (nn + i * 7) % 255);
			}
			return new string(temp);
		}
	}
	
	public class ThemedPasswordEntry : Xwt.PasswordEntry
	{
		public ThemedPasswordEntry()
		{
			// This class styles itself directly in the constructor rather than through an
			// ApplyStyle method.
			base.BackgroundColor = ___xx_xx_____x_x__x_x.________xx_xxxxxxx_x_xx;
			
			this.TextColor = ___xx_xx_____x_x__x_x.__x__xxx__xxx_x___xx__x_;
			if ((WelreLio._xxxxxx___xxx____xx_x__x.ClientInfo._xx___xx_xx_x__x__xxx__x 
						&& ___xx__x_x__x_______x._x__xx__xx_xxxxxx__x____))
			{
				___xx__x_x__x_______x._xx____x__xx_xx__xx__x.__x_xxx___x__xx_xxx__x_x(this, null, DecodeString("\u001B6%)\u0001\u0006\\.ééêúëÐ\u0084ò×Ñ²¿»·\u0091Ç\u00A0\u0096\u008Duz{iFk_O", "ìÞ\u008Fì¯\nÛM"));
			}
		}
		// 字符串解密帮助方法（简单异或）
		private static string DecodeString(string encryptedData, string key)
		{
			char nn = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] temp = encryptedData.ToCharArray();
			for (int i = 0; i < temp.Length; i++)
			{
				temp[i] = (char)(temp[i] ^ (nn + i * 7) % 255);
			}
			return new string(temp);
		}
	}
		
	internal class ThemedMenu : Xwt.Menu
	{
		public override void Popup(Xwt.Widget parentWidget)
		{
			// The helper runs after base.Popup, once the menu is being shown; the static flag
			// chooses between two style strings.
			base.Popup(parentWidget);
			___xx__x_x__x_______x._xx____x__xx_xx__xx__x._______xxxx_xxx_x___xx_(this, ___xx__x_x__x_______x._x__xx__xx_xxxxxx__x____ ? DecodeString("íºøÍ®\u0087ö", "\u009Er\u0005ÎdÎ×") : DecodeString("^pGOZxS'/\u001271\u0012\u0008\u000C\u000FÏìþâ", ":y½\u00A0\u0095"));
		}
		
		public override void Popup(Xwt.Widget parentWidget, double x, double y)
		{
			// When the flag is set, the menu opens 4 units lower than asked; for example, y = 100
			// becomes 104.
			base.Popup(parentWidget, x, y + (WelreLio._xxxxxx___xxx____xx_x__x.ClientInfo._x___x__x_x___xx__x_x___ ? 4 : 0));
			___xx__x_x__x_______x._xx____x__xx_xx__xx__x._______xxxx_xxx_x___xx_(this, ___xx__x_x__x_______x._x__xx__xx_xxxxxx__x____ ? DecodeString("«\u0097\u008FnA|~Dk@XI!3&\u0014\u0005\t\u001B", "¤öjé\u0013A") : DecodeString("*¿çÔÀÕÚÌ¯Ýüß", "\u0086ÜÑä\u009D«"));
		}
		// 字符串解密帮助方法（简单异或）
		private static string DecodeString(string encryptedData, string key)
		{
			char nn = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] temp = encryptedData.ToCharArray();
			for (int i = 0; i < temp.Length; i++)
			{
				temp[i] = (char)(temp[i] ^ (nn + i * 7) % 255);
			}
			return new string(temp);
		}
	}
}
