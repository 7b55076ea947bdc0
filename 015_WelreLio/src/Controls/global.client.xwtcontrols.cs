using Xwt;
using Xwt.Drawing;
using Xwt.Backends;
using System;
using System.Linq;
using CalsaVia;
using WelreLio.Common;

namespace WelreLio.Controls {
	///<summary>A class used to control visual object layout.</summary>
	public class LayoutCanvas : Canvas {

		/// <summary>A delegate used to size and position children in a container.</summary>
		public delegate void DrawRoutine( Context context, Rectangle dirtyRect, Rectangle bounds );

		private Widget content;
		private DrawRoutine drawRoutine;

		///<summary>Gets or sets the contained widget.</summary>
		public Widget Content {
			get {
				return content;
			}
			set {
				if( content != null )RemoveChild( content );
				content = value;
				if( content != null )AddChild( content );
				UpdateContentBounds( );
			}
		}
		protected override void OnDraw( Context context, Rectangle dirtyRect ) {
			drawRoutine( context, dirtyRect, Bounds );
		}

		private void UpdateContentBounds( ) {
			if( content != null && Children.Contains( content ))
			SetChildBounds( content, Bounds );
		}

		///<summary>Create a layout object with the supplied drawRoutine.</summary>
		public LayoutCanvas( LayoutCanvas.DrawRoutine routine ) {
			drawRoutine = routine;
			BoundsChanged += ( object sender, EventArgs e ) => UpdateContentBounds( );
		}

	}

	///<summary>Add event notification when selected date changes.</summary>
	public class DateControl : StyledTextEntry {

		/// <summary>Date changed event arguments.</summary>
		public class DateChangedEventArgs : EventArgs {

			///<summary>Gets or sets the date.</summary>
			public DateTime Date { get; set; }

		}

		///<summary>Raised when selected date is changed.</summary>
		public event EventHandler<DateControl.DateChangedEventArgs> DateChanged;

		private const double WIDTH = 180.0;
		private const double MARGIN = 5.0;

		private DateTime
			selectedDate;
		private bool
			dateInitialized;
		private PopupWindow
			calendarPopup;
		private CalendarWidget
			calendar;

		///<summary>Gets or sets the selected date in this control.</summary>
		public DateTime SelectedDate {
			get {
				ParseText( );
				return selectedDate;
			}
			set {
				if( !dateInitialized || selectedDate != value.Date ) {
					selectedDate = value.Date;
					UpdateText( );
					if( dateInitialized )
						RaiseDateChanged( );
					dateInitialized = true;
				}
			}
		}

		///<summary>How many days is min..max selectable range.</summary>
		public double SelectableRangeDays { get; set; }

		///<summary>Create a new instance of DateControl.</summary>
		public DateControl( ) {
			base.GotFocus += HandleGotFocus;
			base.LostFocus += HandleLostFocus;
			base.KeyPressed += HandleKeyPressed;
			MouseClicked += HandleMouseClicked;
			MouseMonitor.ButtonPressed += HandleGlobalButtonPressed;
		}
		///<summary>Get the calendar bounds, if visible.</summary>
		public Rectangle? CalendarBounds {
			get {
				return CalendarVisible? calendarPopup.ScreenBounds: (System.Nullable<Rectangle>)null;
			}
		}
		private void HandleGotFocus( object sender, EventArgs e ) {
			var entry = sender as TextEntry;
			DisposeCalendar( );
			calendarPopup = new PopupWindow( entry, WIDTH, WIDTH )
			{
				BackgroundColor = Palette.PopupBackground,
				BorderColor = Palette.PopupBorder
			};
			Rectangle entryBounds = WelreLio.WidgetTools.Backend.GetScreenBounds( entry );
			Point location = entryBounds.Location;
			location.X += ( entryBounds.Width - WIDTH )/2.0;
			location.Y += entryBounds.Height + MARGIN;
			Rectangle screenBounds = ParentWindow.Screen.VisibleBounds;
			if( location.Y + WIDTH > screenBounds.Bottom )location.Y = entryBounds.Location.Y - WIDTH - MARGIN;
			calendar = new CalendarWidget( WelreLio.WidgetTools.Settings.WeekStartsMonday ? DayOfWeek.Monday : DayOfWeek.Sunday ) { SelectedDate = selectedDate, };
			calendar.DateSelected += ( object calendarSender, CalendarWidget.DateSelectedEventArgs args ) => {
				SelectedDate = args.Date;
			};
			calendarPopup.Content = calendar;
			calendarPopup.Location = location;
			calendarPopup.Show( );
			WelreLio.WidgetTools.Backend.AttachToParent( calendarPopup, Parent );
		}


		private void HandleLostFocus( object sender, EventArgs e ) {
			DisposeCalendar( );
			ParseText( );
			UpdateText( );
		}
		private void HandleKeyPressed( object sender, KeyEventArgs e ) {
			if( e.Key == Key.Up || e.Key == Key.Down ) {
				var days = 0;
				if(  e.Key == Key.Up )
					days = -1;
				if(  e.Key == Key.Down )
					days = 1;
				calendar.SelectedDate += TimeSpan.FromDays( days );
				UiScheduler.TimeoutInvoke( 1, ()=> {
					SelectionStart= 0;
					SelectionLength = Text.Length;
					return false;
				});
			}
		}
		private void HandleMouseClicked( object sender, ScreenMouseEventArgs e )
		{
			CalendarVisible = !CalendarVisible;
		}
		private void HandleGlobalButtonPressed( object sender, ScreenMouseEventArgs e )
		{
			if( !CalendarVisible )
				return;
			Rectangle entryBounds = WelreLio.WidgetTools.Backend.GetScreenBounds( this );
			Rectangle popupBounds = calendarPopup.ScreenBounds;
			var point = new Point( e.ScreenX, e.ScreenY );
			if( !entryBounds.Contains( point ) && !popupBounds.Contains( point ) )
				CalendarVisible = false;
		}
		///<summary>Cleans up resources are we are deleted.</summary>
		///<param name="disposing">if set to <c>true</c> [disposing].</param>
		protected override void Dispose( bool disposing ) {
			base.Dispose( disposing );
			DisposeCalendar( );
		}

		///<summary>Returns true if the associated date selector dialog is visible.</summary>
		private bool CalendarVisible { get {
			return calendarPopup != null && calendarPopup.Visible; }
			set { if( calendarPopup != null )calendarPopup.Visible = value; }
		}

		private void DisposeCalendar( ) {
			if( calendarPopup != null )calendarPopup.Dispose( );calendarPopup = null; }
		private void UpdateText( ) {
			Text = DateFormatter.FormatDate( selectedDate.ToLocalTime( ), true, false, false );
		}

		private void ParseText( ) {
			DateTime minDate = DateTime.MinValue + TimeSpan.FromDays( SelectableRangeDays );
			DateTime maxDate = DateTime.MaxValue - TimeSpan.FromDays( SelectableRangeDays );
			DateTime previousDate = selectedDate;
			DateTime parsedDate;
			if( DateTime.TryParse( Text.Trim( ), System.Globalization.CultureInfo.CurrentCulture, System.Globalization.DateTimeStyles.AssumeLocal, out parsedDate ) )
				if( !( parsedDate < minDate || parsedDate > maxDate ) ) {
					selectedDate = parsedDate.Date;
					if( selectedDate != previousDate )
						RaiseDateChanged( );
				}
		}

		private void RaiseDateChanged( ) {
			if( DateChanged != null ) {
				var args = new DateControl.DateChangedEventArgs { Date = selectedDate };
				DateChanged( this, args );
			}
		}
	}

	///<summary>A button with the application's style applied.</summary>
	public class StyledButton : Button {
		///<summary>Create a button.</summary>
		public StyledButton( ) {
			ApplyStyle( );
		}

		///<summary>Create a button with a Label.</summary>
		/// <param name="label">The text to display with the button.</param>
		public StyledButton( string label ) {
			Label = label;
			ApplyStyle( );
		}
		///<summary>Create a button with an image.</summary>
		/// <param name="image">Image to display in the button.</param>
		public StyledButton( Image image ) {
			Image = image;
			ApplyStyle( );
		}

		///<summary>Applies the custom style, if enabled.</summary>
		private void ApplyStyle( ) {
			if( LControl.CustomStyling && WelreLio.WidgetTools.StylesEnabled )
			WelreLio.WidgetTools.Backend.ApplyStyle( this, Alien( "", "" ), null );
		}

		///<summary>Simulates a mouse click.</summary>
		public void PerformClick( ) {
			OnClicked( EventArgs.Empty );

		}

		private static string Alien( string text, string key ) {
			var seed = (char)( key[0] + key[1] + key[2] + key[3] );
			char[] chars = text.ToCharArray( );
			for( int i = 0; i < chars.Length; i++ )
				chars[i] = (char)( chars[i] ^ ( seed + i * 7 ) % 255 );
			return new string( chars );
		}

	}
	///<summary>Controls with a specified color setup.</summary>
	public class StyledCheckBox : CheckBox {
		///<summary>A checkbox with an empty label.</summary>
		public StyledCheckBox( ) {
			ApplyStyle( );
		}
		///<summary>A checkbox with label.</summary>
		/// <param name="label">The text to put at the left of the box.</param>
		public StyledCheckBox( string label ) {
			Label = label;
			ApplyStyle( );
		}

		private void ApplyStyle( ) {
			if( LControl.FlatSkin ) {
				BackgroundColor = Palette.ControlBackground;
			}
			if( LControl.CustomStyling && WelreLio.WidgetTools.StylesEnabled )
			WelreLio.WidgetTools.Backend.ApplyStyle( this, Alien( "", "Þ?J1'2ª" ), null );
			this.TextColor = Palette.ControlText;
		}

		private static string Alien( string text, string key ) {
			var seed = (char)( key[0] + key[1] + key[2] + key[3] );
			char[] chars = text.ToCharArray( );
			for( int i = 0; i < chars.Length; i++ )
				chars[i] = (char)( chars[i] ^ ( seed + i * 7 ) % 255 );
			return new string( chars );
		}
	}
	///<summary>Controls with a specified color setup.</summary>
	public class StyledComboBox : ComboBox {
		///<summary>Create a combo box with specified colors.</summary>
		public StyledComboBox( ) {
			ApplyStyle( );
		}
		private void ApplyStyle( ) {
			if( LControl.CustomStyling && WelreLio.WidgetTools.StylesEnabled )
			WelreLio.WidgetTools.Backend.ApplyStyle( this, null, Alien( "", "ËÆ\u0094\u00809®" ) );
		}

		private static string Alien( string text, string key ) {
			var seed = (char)( key[0] + key[1] + key[2] + key[3] );
			char[] chars = text.ToCharArray( );
			for( int i = 0; i < chars.Length; i++ )
				chars[i] = (char)( chars[i] ^ ( seed + i * 7 ) % 255 );
			return new string( chars );
		}

	}
	///<summary>Label with some default display characteristics, like text color.</summary>
	public class StyledLabel : Label {
		///<summary>Create a label with no text.</summary>
		public StyledLabel( ) {
			ApplyStyle( );
		}
		///<summary>Create a label with specified text.</summary>
		public StyledLabel( string text ) {
			Text = text;
			ApplyStyle( );
		}
		private void ApplyStyle( ) {
			this.TextColor = Palette.ControlText;
		}
	}
	///<summary>Control with a specified color setup.</summary>
	public class StyledListBox : ListBox
	{
		///<summary>Listbox with specified colors.</summary>
		public StyledListBox( ) {
			ApplyStyle( );
		}

		private void ApplyStyle( ) {
			if( LControl.CustomStyling && WelreLio.WidgetTools.StylesEnabled )
			WelreLio.WidgetTools.Backend.ApplyStyle( this, null, Alien( "\u00103\",:\u000BC#\u0012ìíÿàí\u008BïÜÔµº\u00A0º®Ê§\u009B\u008AuJ`n", "" ) );
		}

		private static string Alien( string text, string key ) {
			var seed = (char)( key[0] + key[1] + key[2] + key[3] );
			char[] chars = text.ToCharArray( );
			for( int i = 0; i < chars.Length; i++ )
				chars[i] = (char)( chars[i] ^ ( seed + i * 7 ) % 255 );
			return new string( chars );
		}

	}
	///<summary>Specified color and width for popup menus.</summary>
	class StyledMenu : Menu {
		///<summary>Popup a menu widget beneath the supplied widget.</summary>
		public override void Popup( Widget parentWidget ) {
			base.Popup( parentWidget );
			if( WelreLio.WidgetTools.StylesEnabled )
			WelreLio.WidgetTools.Backend.ApplyMenuStyle( this, Alien( "ÁíáñìÇËÓþ«¥¦¼\u0098\u0093£\u0090\u0092q", "GÚ®´²'ªÎÏ" ) );
		}

		///<summary>Popup a menu widget beneath the supplied widget, but with a XY specified offset in its place.</summary>
		public override void Popup( Widget parentWidget, double x, double y ) {
			base.Popup( parentWidget, x, y + ( LControl.FlatSkin? 4 : 0 ) );
			if( WelreLio.WidgetTools.StylesEnabled )
			WelreLio.WidgetTools.Backend.ApplyMenuStyle( this, Alien( "\u0003/'7.\u0005\u0015\u001D<éãàþÚÝýÒÐ°", "2\u000B³V\u0085" ) );
		}

		private static string Alien( string text, string key ) {
			var seed = (char)( key[0] + key[1] + key[2] + key[3] );
			char[] chars = text.ToCharArray( );
			for( int i = 0; i < chars.Length; i++ )
				chars[i] = (char)( chars[i] ^ ( seed + i * 7 ) % 255 );
			return new string( chars );
		}
	}
	///<summary>Stylized !checkbox, because it has color and width properties.</summary>
	class StyledCheckBoxMenuItem : CheckBoxMenuItem
	{
		private StyledCheckBoxMenuItem( ) {}
		///<summary>Make a stylized !checkbox.</summary>
		public static StyledCheckBoxMenuItem Create( string label, bool isChecked = false ) {
			var item = new StyledCheckBoxMenuItem {
				Label = label,
				Checked = isChecked,
			};
			MenuItemStyle.Apply( item );
			return item;
		}

	}
	///<summary>PasswordEntry with specified color.</summary>
	public class StyledPasswordEntry : PasswordEntry {
		///<summary>Create a PasswordEntry with specified colors.</summary>
		public StyledPasswordEntry( ) {
			BackgroundColor = Palette.ControlBackground;
			this.TextColor = Palette.ControlText;
			if( LControl.CustomStyling && WelreLio.WidgetTools.StylesEnabled )
			WelreLio.WidgetTools.Backend.ApplyStyle( this, null, Alien( "eD7?74N0\u0007\u001B\u0018ìýâ¶ÜÉÃÀÉ\u00AD¥£ù\u008E\u0084\u009F\u0080\u008Dm{tUq]", "×nã\u000Cün" ) );
		}

		private static string Alien( string text, string key ) {
			var seed = (char)( key[0] + key[1] + key[2] + key[3] );
			char[] chars = text.ToCharArray( );
			for( int i = 0; i < chars.Length; i++ )
				chars[i] = (char)( chars[i] ^ ( seed + i * 7 ) % 255 );
			return new string( chars );
		}

	}
	///<summary>A radio button with specified colors.</summary>
	public class StyledRadioButton : RadioButton {
		///<summary>Create a radio button with empty label.</summary>
		public StyledRadioButton( ) {
			ApplyStyle( );
		}
		///<summary>Create a radio button with supplied label and specified colors.</summary>
		public StyledRadioButton( string label ) {
			Label = label;
			ApplyStyle( );
			if( LControl.CustomStyling && WelreLio.WidgetTools.StylesEnabled )
			WelreLio.WidgetTools.Backend.ApplyStyle( this, null, Alien( "", "_Ü>#}?éÓ" ) );
		}

		private void ApplyStyle( ) {
			this.TextColor = Palette.ControlText;
		}

		private static string Alien( string text, string key ) {
			var seed = (char)( key[0] + key[1] + key[2] + key[3] );
			char[] chars = text.ToCharArray( );
			for( int i = 0; i < chars.Length; i++ )
				chars[i] = (char)( chars[i] ^ ( seed + i * 7 ) % 255 );
			return new string( chars );
		}
	}
	///<summary>Scrollable widget plane with specified colors.</summary>
	public class StyledScrollView : ScrollView {
		///<summary>Create an instance of this control.</summary>
		public StyledScrollView( ) {
			ApplyStyle( );
		}
		private void ApplyStyle( ) {
			if( LControl.CustomStyling && WelreLio.WidgetTools.StylesEnabled )
			WelreLio.WidgetTools.Backend.ApplyStyle( this, null, Alien( "BalRHY\u0015\u0015 >31\u0012\u001F]9îæûäòÈØ\u009Cê£µ¡¹°µ\u0083\u0094\u008Feu", "" ) );
		}

		private static string Alien( string text, string key ) {
			var seed = (char)( key[0] + key[1] + key[2] + key[3] );
			char[] chars = text.ToCharArray( );
			for( int i = 0; i < chars.Length; i++ )
				chars[i] = (char)( chars[i] ^ ( seed + i * 7 ) % 255 );
			return new string( chars );
		}

	}
	///<summary>A 1-dimensional slider with specified color choice.</summary>
	public class StyledHSlider : HSlider {
		///<summary>Create an HSlider with specified color.</summary>
		public StyledHSlider( ) {
			ApplyStyle( );
		}
		private void ApplyStyle( ) {
			if( LControl.CustomStyling && WelreLio.WidgetTools.StylesEnabled )
			WelreLio.WidgetTools.Backend.ApplyStyle( this, null, Alien( "PsblzK\u0003cR,-? -K/\u001C\u0014õúàúî\u008AøÞÐ¤¢¼", "þx!jg\u001CVK\u0008>\u001F\u00AD¤\u000Bdí\u0013Ô" ) );
		}

		private static string Alien( string text, string key ) {
			var seed = (char)( key[0] + key[1] + key[2] + key[3] );
			char[] chars = text.ToCharArray( );
			for( int i = 0; i < chars.Length; i++ )
				chars[i] = (char)( chars[i] ^ ( seed + i * 7 ) % 255 );
			return new string( chars );
		}

	}
	///<summary>A vertical slider with specified color.</summary>
	public class StyledVSlider : VSlider {
		///<summary>Create a VSlider with specified color.</summary>
		public StyledVSlider( ) {
			ApplyStyle( ); 
		}
		private void ApplyStyle( ) {
			if( LControl.CustomStyling && WelreLio.WidgetTools.StylesEnabled )
			WelreLio.WidgetTools.Backend.ApplyStyle( this, null, Alien( "zIDJ !}\r\u0008\u0006\u000B\u0019\n÷¥ÑöÎÓÜÚÐ°ä\u0082´¶\u0082\u0088\u0086", "\u0091ñÁã\"\u009Dª" ) );
		}

		private static string Alien( string text, string key ) {
			var seed = (char)( key[0] + key[1] + key[2] + key[3] );
			char[] chars = text.ToCharArray( );
			for( int i = 0; i < chars.Length; i++ )
				chars[i] = (char)( chars[i] ^ ( seed + i * 7 ) % 255 );
			return new string( chars );
		}

	}
}
