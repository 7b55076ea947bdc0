/*
 * Turns a text field into a time-of-day picker that keeps a private time value and the field's
 * text in step: ParseText reads the text into the time, and UpdateText writes the time back as
 * text. On focus, a popup list of half-hour slots opens below the field, or above it when there is
 * no room. Choosing a row writes that slot into the text. Losing focus closes the popup, then
 * reparses and reformats the text. When the optional start offset is set, the slots begin at that
 * offset and each list label also shows its distance from it.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using WelreLio._x_____x_xxxxxx__xx___x;
using WelreLio._xxx______xxxxx_xx__xxx_;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;
using Xwt;
using Xwt.Drawing;

using WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx;



namespace WelreLio._xxx__xx_x_xx__xx___x_x
{
	public class _____xxxx_xx___xx__xxx_ :__xx_xxxx__xx_xx___x_xx_

	{

		
		/// <summary>
		/// Time of day held by the picker; it only ever comes from the property setter or from a
		/// parsed TimeOfDay.
		/// </summary>
		private TimeSpan time;

		/// <summary>
		/// False until the first assignment through the setter, so that first assignment updates
		/// the text without raising the change handler.
		/// </summary>
		private bool timeInitialized;

		private ListBox listBox;

		/// <summary>
		/// Optional start offset: when set, slots begin here, the popup is 165 wide and list labels
		/// carry a duration.
		/// </summary>
		public TimeSpan? _______xxxxxx__xx_x_x___;

		/// <summary>
		/// Change handler, called by RaiseTimeChanged with the current time.
		/// </summary>
		public EventHandler<___x_xxx___x__xxxxxxxxx_> __xxx________xx_xxx__xxx;

		private ___xx_x_x__x_xx__xxx_x__ popup;



/// <summary>
/// The getter reparses the text first, so a read can itself raise the change handler. The setter
/// acts on the first assignment or on a changed value only.
/// </summary>
public TimeSpan _x__xxxx_x____xxx__xxxx { 

		get{

						ParseText();

			return time;
		}

		set{
		
			if( timeInitialized == false || time != value ){

				time = value;	
			
				UpdateText();


				if( timeInitialized )
					RaiseTimeChanged();



				timeInitialized = true;
			}
			
		}
	}



	public _____xxxx_xx___xx__xxx_ () {



		GotFocus += HandleGotFocus;
		LostFocus += HandleLostFocus;

	
		KeyPressed += HandleKeyPressed;	

		
		_xxx__x_x_xx__xxx_x__x_x += HandleTogglePopup;


		__xx____xxx_x_x__xxxxxx_._xxx_x_x______x__x__x__x += HandleGlobalButtonPressed;


	}



public Rectangle? ____x__x___xxx_xxxxxxx{

	get{

		if(PopupVisible){
		return popup.ScreenBounds;

		}

		return null;

	}

}



		/// <summary>
		/// Rebuilds the popup on every focus: it sizes it, places it centered under the entry,
		/// fills it with slots, preselects the slot equal to the current time and hooks selection
		/// to the text.
		/// </summary>
		void HandleGotFocus(object sender, EventArgs e)
		{

		var entry = sender as TextEntry;


			DisposePopup();



var width =	_______xxxxxx__xx_x_x___.HasValue ?  165 :  _x__x___xx_xxx_x.__xxxxxx__xxx___xxx_xx_x ;

		popup = new ___xx_x_x__x_xx__xxx_x__(entry, width,  150 ) {


			BackgroundColor = __x_____x_x_xxx__x_x_x_._xxxxx___x__x_____x_x__x,

			__x_xxxx_xxxx__xxxx___xx = __x_____x_x_xxx__x_x_x_._x__xxxxx__x__xx__xx



		};



var entryBounds =	___xx__xx__xx___xxx_x_x._x___xxxxx___xx_x_xx_xxx.__xx__xx____xx___xxx_x(  entry);
		Point location = entryBounds.Location;
		// Example: an entry 100 wide and a popup 165 wide shift X by -32.5, so both share a
		// center.
		location.X += (entryBounds.Width - width)/2;//mid aligned
		location.Y +=  entryBounds.Height + 5;//one below



		var screenBounds = ParentWindow.Screen.VisibleBounds;
		

		// The popup is 150 high, so if it would pass the bottom of the visible screen, it goes 5
		// above the entry.
		if( location.Y + 150 > screenBounds.Bottom ){//screen is small and placing below would not be visible anymore
			
			location.Y = entryBounds.Location.Y - 150 - 5;
		}


		listBox = new _xxxxxx_____x__x_____xxx();



var stopwatch = new Stopwatch(); 
			
			stopwatch.Start();


		
		ParseText();

int selectedIndex = -1;

		var items = listBox.Items ;



		// At most 48 half-hour slots, one day. With an offset of 13:00, slot 22 reaches 24:00 and
		// stops the loop, leaving slots 0 to 21.
		for(int i = 0 ; i < 48 ; i++){
		
var slotTime = GetSlotTime(i);

			if(slotTime.Days > 0)
				break;


			// Preselection needs an exact match; a time between slots selects nothing.
			if(time == slotTime)
				selectedIndex = i;


			var label = FormatSlot(i, true);
		

			items.Add(label);
		}


		if( selectedIndex != -1){


listBox.SelectRow(selectedIndex);



	____xxxxx_xxx__xx___x_x_._x_x__xxxx_x_xx_xxx___x_(1, (    
							
(		
			() => {


			// Scrolls three rows past the selection, capped at the last row, so the following rows
			// are visible too.
			listBox.ScrollToRow( Math.Min(  items.Count- 1  , selectedIndex + 3)  );


				return false;
			}


		)   ));


 }



		var hbox = new HBox();


		listBox.Margin = 5;



		listBox.SelectionChanged += delegate(object listSender, EventArgs listArgs)
		{

			// Label without duration, so the text stays parseable by ParseText.
			entry.Text =  FormatSlot(listBox.SelectedRow, false );

		};


		hbox.PackStart(listBox, true);
		

		popup.Content = hbox;
		

		popup.Location = location;
		
		
		
		popup.Show();


	}



		/// <summary>
		/// Slot index times 30 minutes, plus the offset if set; e.g. index 3 with offset 08:00
		/// gives 09:30.
		/// </summary>
		TimeSpan GetSlotTime(int index)
		{



var slotTime = TimeSpan.FromHours( index * 0.5 );



			if( _______xxxxxx__xx_x_x___.HasValue ){

slotTime  += _______xxxxxx__xx_x_x___.Value;


			}




			return slotTime;
		}
	
		

		string FormatSlot(int index, bool includeDuration)
		{



var slotTime = GetSlotTime(index);



// Same formatting call and flags as UpdateText, so list labels and field text match.
var label = WelreLio.___xx_xxx_________xx_x__.Localization.FormatShortDate(DateTime.Now.Date + slotTime,  false, false, true, false);




	if(  includeDuration )
	if(  _______xxxxxx__xx_x_x___.HasValue ){

// Equals index times 30 minutes, since the offset cancels out.
var duration = slotTime - _______xxxxxx__xx_x_x___.Value;


		label  += DecodeString("fe", "4Á0 X\u0085\u0082°Ñq") + FormatDuration(duration) + DecodeString("K", "");

	}





			return label;
		}

		/// <summary>
		/// Under 60 minutes gives a minute count, with a separate wording for exactly one.
		/// Otherwise it gives an hour count, which can be fractional: 90 minutes becomes 1.5.
		/// </summary>
		string FormatDuration(TimeSpan duration)
		{
			var no = "";

			if (duration.TotalMinutes < 60)
			{
				if (duration.TotalMinutes == 1)
				{
					no = DecodeString("ëÁ", "Ê\u0090\u0019ff=¥8") + WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("NHEJZT*.|\u0014\t\t\u001B\u0001\u0019", "¥bDÍýxÞ"), 0, false);
				}
				else
				{
					no = duration.TotalMinutes.ToString() + DecodeString("1", "4þQ\u008C¹îÑ¹#") + WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", "íã3\u009Ec\u0083#8"), 0, false);
				}
			}
			else if (duration.TotalHours == 1)
			{
				no = DecodeString("ØÐ", "") + WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", "C\u001F81Ð±"), 0, false);
			}
			else
			{
				no = duration.TotalHours.ToString() + DecodeString("ø", "\u009CÙ\tYÀ\u001D") + WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", "bø,\u0017D\u0002½mV"), 0, false);
			}

			return no;
		}		




		void HandleLostFocus(object sender, EventArgs e)
		{
	

		DisposePopup();



		ParseText();


		UpdateText();



		}


		/// <summary>
		/// Up and Down move the selection by one row and scroll four rows ahead. Example: row 46 of
		/// 48 going down scrolls to 50, clamped to 47. Afterwards, all of the text is selected
		/// through the deferred callback.
		/// </summary>
		void HandleKeyPressed(object sender, KeyEventArgs e)
		{

			if( e.Key == Key.Up || e.Key == Key.Down ){

var row = listBox.SelectedRow;


var scrollRow = row;


		

				if(  e.Key == Key.Up ){

					row--;
					scrollRow -= 4;
				}


				if( e.Key == Key.Down ){

					row++;
					scrollRow += 4;
				}


				listBox.SelectRow(row);


				scrollRow = Math.Min( Math.Max( 0, scrollRow ), listBox.Items.Count - 1 );

				listBox.ScrollToRow( scrollRow );





	____xxxxx_xxx__xx___x_x_._x_x__xxxx_x_xx_xxx___x_( 1,  (    
							
(		() =>
		{

			SelectionStart = 0;
			SelectionLength = Text.Length;


		
				return false;
		}
		)    ));




			}

		}



		void HandleTogglePopup(object sender, _xxx__x____xxxx_x______x e)
		{
			if (PopupVisible == true)
				PopupVisible = false;
			else
				PopupVisible = true;
		
		}



		/// <summary>
		/// Hides the popup only when a global button press falls outside both the entry's and the
		/// popup's screen bounds.
		/// </summary>
		void HandleGlobalButtonPressed(object sender, _xxx__x____xxxx_x______x e)
		{
			if (PopupVisible == false)
				return;
		
		
			if (___xx__xx__xx___xxx_x_x._x___xxxxx___xx_x_xx_xxx.__xx__xx____xx___xxx_x(this).Contains(new Point(e._xx_x__x__xxx_x_xx_x__xx, e._valleren__x_xxx_x)) == false
			&& popup.ScreenBounds.Contains(new Point(e._xx_x__x__xxx_x_xx_x__xx, e._valleren__x_xxx_x)) == false)
			{
				PopupVisible = false;
			}
		}



		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);


			DisposePopup();
		}


	
		
	/// <summary>
	/// Reads false when no popup exists; setting it then does nothing.
	/// </summary>
	bool PopupVisible{
	
	
		get{ return popup != null && popup.Visible;  }
		
		set{		
			if( popup != null )
				popup.Visible = value;
		}
	}



		void DisposePopup()
		{
	
		if( popup != null ){
		
			popup.Dispose(); 
			// Nulling the field makes PopupVisible read false until the next focus builds a new
			// popup.
			popup = null;
		}
		}




		void UpdateText()
		{

			var dateTime = DateTime.Now.Date + time;



			Text = WelreLio.___xx_xxx_________xx_x__.Localization.FormatShortDate(dateTime,  false, false, true, false);


				
		}
	
	



		/// <summary>
		/// Puts today's date, in a fixed format and with a separator, in front of the trimmed text,
		/// then parses that with the current culture. Only the time of day is kept. If parsing
		/// fails, time is left unchanged and nothing is raised.
		/// </summary>
		void ParseText()
		{

	
	var previousTime = time;




		DateTime parsed, 

				
				today;



				

			today = DateTime.Now;
			today = today.Date;

			var textToParse =	
	 today.ToString(DecodeString("Ú", "y\u008DÊì¯\u0096¦"))
	
	 + DecodeString("\u009A", "\u0090¸(IÀB<Ëa\u0005") +
	 
			base.Text.Trim();

				




		if( DateTime.TryParse( textToParse , CultureInfo.CurrentCulture, DateTimeStyles.AssumeLocal, out parsed ) ){


			time = parsed.TimeOfDay;


			if( time != previousTime)
				RaiseTimeChanged();



		}


		}




		void RaiseTimeChanged()
		{
			if (__xxx________xx_xxx__xxx != null)
			{


		
				___x_xxx___x__xxxxxxxxx_ args = new ___x_xxx___x__xxxxxxxxx_();
	


			args._xxx__x_x____xx_xxx___x_ =	time;

				__xxx________xx_xxx__xxx(this, args);


			}
		}



		/// <summary>
		/// Each character is XORed with (seed + 7·i) mod 255, where the seed is the sum of the
		/// key's first four characters. XOR undoes itself, so the same call reverses the result.
		/// </summary>
		private static string DecodeString(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);

			char[] chars = text.ToCharArray();

			for (int i = 0; i < chars.Length; i++)
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);

			return new string(chars);
		}



		public class ___x_xxx___x__xxxxxxxxx_ : EventArgs
		{
			public TimeSpan _xxx__x_x____xx_xxx___x_ { get; set; }
		}

	}
}
