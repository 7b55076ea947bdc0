/*
 * Builds dialogs on a shared base class. ButtonDialog creates a default OK button, a cancel button
 * and further buttons, each forwarding its click to a caller-supplied action. CalendarImportDialog
 * uses it to let the user pick a date range, shows how many events that range holds, and imports
 * them on OK. The event source is read from a static property every time the dialog counts or
 * imports, and the count is recomputed whenever either date picker changes. Import does the work
 * on a background task that posts progress to a shared queue and brackets it between two calls
 * sharing one id, while the dialog closes without waiting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xwt;
using WelreLio.____xx__x__x__x__x;

namespace WelreLio._xxxxxxxxxx____xx_xxxxxx
{
public class ButtonDialog :  ___xx_x_x_xxxxx__xxx_x_
{
    public ButtonDialog ()
    {

    }

    public void SetOkButton (  Action onOk )
    {
        SetOkButton( _x__x__x_xx_x__x_x.GetText ( DecodeString ( "³\u008Dtsa{2la" , "ð\u0097\u0003fPðàÁ·ù") , 0 , false ) , onOk );
    }

    public void SetOkButton (  string text , Action onOk )
    {
        ___x_xx_x____xx_x_x_xxxx = new _x_x_xx__x_xxxx_x__xxxxx ( text );
        // && binds tighter than ||, so the button becomes default whenever accessibility is on, or
        // when solid backgrounds are on and the OS major version is at least 14.
        if ( global::WelreLio.AppInfo.Features.AccessibilityEnabled || global::WelreLio.AppInfo.Features.UseSolidControlBackgrounds && System.Environment.OSVersion.Version.Major >= 14)
        {
            ___x_xx_x____xx_x_x_xxxx.IsDefault = true;
        }
        ___x_xx_x____xx_x_x_xxxx.Clicked += (s, e)   => 
        {
            onOk();
        };
        // Each call creates a new button; both fields then refer to the newest button and action.
        _xx_xx__xxx_xxxxxx__xxx_ = onOk ;
    }

    public void AddCancelButton ()
    {
        wh = new _x_x_xx__x_xxxx_x__xxxxx ( _x__x__x_xx_x__x_x.GetText ( DecodeString ( "" , "5q¦×«þÕ:©$-ï&") , 0 , false ));
        wh.Clicked += (s, e)   => 
        {
            _xx_x_x__xx_xx_xxx_____x();
        };
        // AddButton and AddExtraButton differ only in which base collection receives the new
        // button.
        _____x_x__xxx_xxx_xx___x.Add(wh);
    }

    public void AddButton (  string text , Action onClick )
    {
        var button = new _x_x_xx__x_xxxx_x__xxxxx ( text );
        button.Clicked += (s, e)   => 
        {
            onClick();
        };
        _____x_x__xxx_xxx_xx___x.Add(button);
    }

    /// <summary>
    /// XORs each character with a mask derived from the key; the key needs at least four
    /// characters, or the indexing throws IndexOutOfRangeException.
    /// </summary>
    private static  string DecodeString (  string text ,  string key )
    {
        // The sum of the first four key characters is cast to char, so it wraps modulo 65536.
        char seed = (char)(key[ 0 ] + key[ 1 ] + key[ 2 ] + key[ 3 ]);
        char[] chars = text.ToCharArray() ;
        // Example: with a seed of 100, the characters at indexes 0, 1 and 2 are XORed with 100,
        // 107 and 114. Masks stay below 255, so only the low eight bits change, and applying the
        // same key twice restores the input.
        for( int index = 0 ;index < chars.Length ;index++ ) 
        chars[ index ] = (char)( chars[ index ] ^ (seed + index * 7) % 255 );
        string decoded = new string ( chars );
        return decoded; 
    }

    public void AddExtraButton (  string text ,  Action onClick )
    {
        var button = new _x_x_xx__x_xxxx_x__xxxxx ( text );
        button.Clicked += (s, e)   => 
        {
            onClick();
        };
        __xxx___xxxx____x__x.Add(button);
    }

}

public class CalendarImportDialog : ButtonDialog
{
	readonly private Canvas _canvas;
	readonly private VBox _layout;
	readonly private _x__xxx_x_xx____xx_xx_x _fromDatePicker;
	readonly private _x__xxx_x_xx____xx_xx_x _toDatePicker;
	readonly private ____x_x_xx_x_x_xxx__x__x _countLabel;


	public CalendarImportDialog ()
	{
        AddCancelButton();
        SetOkButton ( _x__x__x_xx_x__x_x.GetText ( DecodeString ( "" , "\u0017+fµH5y¾»aþ¯") , 0 , false ) , Import);
        _layout = new VBox();
		var headerLabel = new ____x_x_xx_x_x_xxx__x__x ( _x__x__x_xx_x__x_x.GetText ( DecodeString ( "" , "") , 0 , false ));
        headerLabel.MarginTop = 10;
        headerLabel.MarginLeft = 10;
        _layout.PackStart( headerLabel );
		var dateRow = new HBox();
		var today = DateTime.Today;
        _fromDatePicker = new _x__xxx_x_xx____xx_xx_x ();
        _fromDatePicker.WidthRequest = 75;
        // The default range runs from one month before today to one day after today.
        _fromDatePicker._xx_xx_xxx_x_xx___xx__xx = today.AddMonths(-1);
        _fromDatePicker.Changed += OnDateChanged ;
        _toDatePicker = new _x__xxx_x_xx____xx_xx_x ();
        _toDatePicker.WidthRequest = 75;
        _toDatePicker._xx_xx_xxx_x_xx___xx__xx = today + TimeSpan.FromDays(1);
        _toDatePicker.Changed += OnDateChanged ;
        dateRow.PackStart( _fromDatePicker );
        dateRow.PackStart( new ____x_x_xx_x_x_xxx__x__x ( _x__x__x_xx_x__x_x.GetText ( DecodeString ( "VnbvRS\0tR'" , "") , 0 , false )));
        dateRow.PackStart( _toDatePicker );
        dateRow.MarginLeft = 20;
        dateRow.MarginTop = 10;
        _layout.PackStart( dateRow );
        _countLabel = new ____x_x_xx_x_x_xxx__x__x ( "" );
        _countLabel.MarginTop = 10;
        _countLabel.MarginLeft = 10;
        _layout.PackStart( _countLabel );
        _canvas = new Canvas();
        _canvas.AddChild( _layout );
        // Reruns the layout helper on every resize, so the VBox tracks the canvas bounds.
        _canvas.BoundsChanged += OnCanvasBoundsChanged;
		Height = 170;
		Width = 300;
		Content = _canvas;
		Title = _x__x__x_xx_x__x_x.GetText ( DecodeString ( "uQ^*\"3u&\u000C\u001C\u0012\nàÉåÿÏÜÜ\u0098é\u00AD¿¾¼" , "G^0[ÑÒ2\u009DÛ~\u0016\u001Dí") , 0 , false );
        // Fills the count label before the first Changed event fires.
        UpdateCount();
	}

	private void OnDateChanged (   object sender ,  EventArgs e )
	{
        UpdateCount();
	}

    private static string DecodeString ( string text , string key) 
    {
        char seed = (char)(key[ 0 ] + key[ 1 ] + key[ 2 ] + key[ 3 ]);
        char[] chars = text.ToCharArray() ;
        for( int index = 0 ;index < chars.Length ;index++ ) 
        chars[ index ] = (char)( chars[ index ] ^ (seed + index * 7) % 255 );
        string decoded = new string ( chars );
        return decoded; 
    }

	/// <summary>
	/// Counts non-recurring events individually and counts each recurring series once, by
	/// RecurringEventId. It returns 0 when there is no source or when the result's first check
	/// returns true.
	/// </summary>
	private int CountEvents ( DateTime from , DateTime to)
	{
        var source = __x_xx____xxx_x__xx___x._x_x__xxxx_xx______xx___;
        if (source == null)
        {
            return 0;
        }
        var recurringEvents = new List<____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.___xxx___xx_x_x____x_x_>();
		var result = source.__xxxxx_xxxxxx_xx_x_xx_ ( from ,  to , true);
        if ( result.___x___xx_x_x_xx_xxxxx__() )
        {
            return 0;
        }
        foreach( var calendarEvent in result.CalendarEvents )
        {
            // Example: 3 single events, 4 occurrences of series A and 2 of series B give 3 + 2 =
            // 5. Each candidate is compared against every series already kept.
            if ( calendarEvent.HasRecurrence && recurringEvents.All( e => e.RecurringEventId != calendarEvent.RecurringEventId))
            {
                recurringEvents.Add( calendarEvent );
            }
        }

        // Dropping recurring entries here leaves only the single events in the list, so the series
        // are counted once through recurringEvents.
        result.CalendarEvents = result.CalendarEvents.Where( e => !e.HasRecurrence).ToList();
		return result.CalendarEvents.Count + recurringEvents.Count;        
	}

    private void UpdateCount ()
    {
        // With no source the label shows 0 without calling CountEvents.
        var count = 0;
        if (__x_xx____xxx_x__xx___x._x_x__xxxx_xx______xx___ != null)
        {
            count = CountEvents(_fromDatePicker._xx_xx_xxx_x_xx___xx__xx, _toDatePicker._xx_xx_xxx_x_xx___xx__xx);            
        }
        _countLabel.Text = _x__x__x_xx_x__x_x.GetText ( DecodeString ( "O{xLHI\u001Bx&&4,:#\u001B\u0011\u0015öú¾ÒèÀÂÇÉ\u0087§º¸¹" , "") , new string[] { count.ToString( DecodeString ( "À¥" , "\\¸?:ÂÂ_ÁÏ") ) } );
    }

    /// <summary>
    /// Requeries the same range that the count used; when the result passes its check and holds
    /// events, the work runs on a background task.
    /// </summary>
    private void Import()
	{
        var source = __x_xx____xxx_x__xx___x._x_x__xxxx_xx______xx___;
		if ( source != null)
		{
            var result = source.__xxxxx_xxxxxx_xx_x_xx_( _fromDatePicker._xx_xx_xxx_x_xx___xx__xx , _toDatePicker._xx_xx_xxx_x_xx___xx__xx , true );
            var importedCount = 0;
            if ( result._x_xx_x__xx_xxx__xx_x() && result.CalendarEvents.Count > 0)
            {
                // Task.Run returns at once, and the task is passed to the exception-logging helper
                // instead of being awaited.
                _xxx_x_x_xxx__xxxx__x_xx._xxx_x__x___xxxxx____x__.EnableExceptionLogging(Task.Run(() =>
                {
                    var undoGroupId = __x_x_xx____x____xx_x_x.__x_x_xxxx_x_xx___x_x___._xx_x_x_x____xxxx___xxx_ ( _x__x__x_xx_x__x_x.GetText ( DecodeString ( "ÛÏÌØÔ¥ç\u0094²²\u0080\u0098\u0096¿tl~cm\u000BhVV$<&8:" , "Ç\u009FÖa£3") , 0 , false ) );

                    var progressQueue = __x_x_xx____x____xx_x_x._xx__x_xxx__xx__xx___x;
                    var progress =  _xx__xxx__x__x_x____x__x._x_xxxxxx_xx__x___x_xx_( _x__x__x_xx_x__x_x.GetText ( DecodeString ( "lFWQ+,|\u001D\u0005\u000B\u000B\u0001\u0019ÆüôöëÕ\u0083ðÞ®¬¤¾°\u0082" , "¾£Øìf¯\u0017¶") , 0 , false ) , source._x___x_xx___x_x__xx___x_ , source.__x____x__xx_x_xx_xx__x.__x_______xxx__x_x___x_ , _xx__xxx__x__x_x____x__x._x__x__xx_x_xx____x_xx_x.WaitingOnSync , _xxxx_____x_x_x_xxxx_xxx.Week );
                    progressQueue.___x__x__xxxx_xxxx___x_( progress );
                    // The callback receives the processed count, stores it on the progress item
                    // and re-enqueues that item, so the queue sees each update.
                    var importResult = source.__xxx_x____xx__x_xxxxxx_(result.CalendarEvents, processed => 
                    {
                        progress.__xxxx_xxxxxx_x__xxxx_x = processed;
                        __x_x_xx____x____xx_x_x._xx__x_xxx__xx__xx___x.___x__x__xxxx_xxxx___x_( progress );
                    });
                    // Before the result is examined, the progress item is switched from
                    // WaitingOnSync to Blank and enqueued once more.
                    progress.___x_xx_xx___x_xx____x_ =  _xx__xxx__x__x_x____x__x._x__x__xx_x_xx____x_xx_x.Blank;
                    progressQueue.___x__x__xxxx_xxxx___x_( progress );
                    if (importResult.___x___xx_x_x_xx_xxxxx__())
                    {
                        __x_x_xx____x____xx_x_x._xx__x_xxx__xx__xx___x.__x__xxxxxxx_xxx_xx_x_xx( _x__x__x_xx_x__x_x.GetText ( DecodeString ( "" , "2àÈ¤ÕpÞ\u001B/\u001A") , 0 , false ) , _x__x__x_xx_x__x_x.GetText ( DecodeString ( "\u0085¡®º²\u0083Å¶\u009Cmm{sXRN\\M3i\u001B;7\r\u0005\u0006\u0016:ôÿûé" , "_Æ£÷\u0008B>¤håw\u0095,\u00194") , 0 , false ));
                    }

                    // This assignment happens on the task after import, not before Import returns.
                    importedCount = importResult.Item;
                    __x_xx____xxx_x__xx___x._xxxxxx_xx_xxx__x_______._xxxx_x__xx__xx__x__xx._______x__x_xx_x__x__.__x__x__xx_x_xxx_x__xx_x();

                    __x_x_xx____x____xx_x_x._xx__x_xxx__xx__xx___x.___x__x__xxxx_xxxx___x_( _xx__xxx__x__x_x____x__x._x_xxxxxx_xx__x___x_xx_( _x__x__x_xx_x__x_x.GetText ( DecodeString ( "" , "\u0099½_\\eÅ/ú" ) , new string[] { importedCount.ToString( DecodeString ( "»Ì" , "ºõHüïÚ5+Î¯\u008FÈÒiè" ) ) } ) , source._x___x_xx___x_x__xx___x_ , source.__x____x__xx_x_xx_xx__x.__x_______xxx__x_x___x_ , _xx__xxx__x__x_x____x__x._x__x__xx_x_xx____x_xx_x.Completed , _xxxx_____x_x_x_xxxx_xxx.None ) );

                    // Closes the bracket opened above with the same id, after the completion
                    // progress has been enqueued.
                    __x_x_xx____x____xx_x_x.__x_x_xxxx_x_xx___x_x___._xxxx_xxxx_xx_xxx__xxxxx ( undoGroupId );
                }));
            }
		}
        // Runs on every path, including no source or no events, so OK always closes the dialog
        // without waiting for the task.
        base.Close();
	}

	private void OnCanvasBoundsChanged ( object sender , EventArgs e)
	{
        // Passes the canvas, the layout and the current canvas bounds to the layout helper.
        _x__x_x______xx__xxx__x._xx___x_x_x__xx__x____xx ( _canvas , _layout , _canvas.Bounds);
	}
}
}
