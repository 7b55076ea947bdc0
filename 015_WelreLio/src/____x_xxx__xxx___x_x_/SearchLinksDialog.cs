/*
 * Edits a list of named links shown as rows, each holding a name entry, a URL entry and a remove
 * button. The rows start from the list in
 * ___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x.__x_xx___xx___x_xx__xx_. AddLine, RemoveLine and
 * ResetToDefaults change the rows inside _linesBox. When a removal leaves a single row, that row's
 * remove button is disabled. On confirmation OnOk first checks every row's URL and reports the bad
 * rows without saving. Otherwise it rebuilds the list from rows that have both a name and a URL,
 * writes it back to the same static member, notifies _owner and closes.
 */
using Ixlerio._____xxx____xx__xx__xx__;
using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;
using Xwt._________xxxxx____x_x__x;
using WelreLio._x___x___xx__xx__x_x__xx;
using WelreLio._____xxx_xx____x_x__x_x._______x_x__x__x__xx;
using WelreLio.____x_xxx__xxx___x_x_.___xxx_x___xx__x__x__x__;
using WelreLio.____xx_x_xxxxx_xxxxx___;
using WelreLio.____xx_x_xxxxx_xxxxx___._xxx__xxx__x____x____x___;
using WelreLio.______xxxxx___x__x____;
using WelreLio._____xxx_xx____x_x__x_x;
using WelreLio._____xxx_xx____x_x__x_x.________x__xx_xx__xxx__;
using WelreLio._____xxx_xx____x_x__x_x._________x___xxxxxx_x___;
using WelreLio._______xxx_xx____x_x_;
using WelreLio._xxxxxx___xxx____xx_x__x;
using WelreLio.______x__x___x___x____;
using WelreLio;

namespace WelreLio.____x_xxx__xxx___x_x_
{
public class SearchLinksDialog : _x___x___xx__xx__x_x__xx
{
    private const Int32 _CXD_DIALOG_WIDTH = 560;
    private const Int32 _CXD_LABEL_WITDH = 100;
    private const Int32 _CXD_LINE_TEXT_WITDH = 400;
    /// <summary>
    /// This cap is applied only by the parameterless AddLine. Rows loaded through BuildLines are
    /// not held to it.
    /// </summary>
    private const Int32 _CXD_MAX_LINES_COUNT = 12;

    /// <summary>
    /// Supplies the starting text for _nameEntry.
    /// </summary>
    private ____xx_x_xxxxx_xxxxx___._xxx__xxx__x____x____x__ _context;

    private TextEntry _nameEntry;
    /// <summary>
    /// Styles the two buttons when ClientInfo._xx___xx_xx_x__x__xxx__x is set, and is notified
    /// after a save.
    /// </summary>
    private ______xx_x_____xx_xxxxx_ _owner;
    /// <summary>
    /// Each child is an HBox whose children are, in order, the name entry, the URL entry and the
    /// remove button. OnOk, AddLine and RemoveLine read these by index 0, 1 and 2, so the packing
    /// order must not change.
    /// </summary>
    private VBox _linesBox;
    private HBox _headerBox;
    private HBox _buttonsBox;
    private VBox _mainBox;

    /// <summary>
    /// These field initializers run when the object is constructed, before InitializeComponents.
    /// That is why Decode must stay static.
    /// </summary>
    private String _removeImageName = Decode( "vAUuL$%=t%\r\u001C\u001D\tëû¼ÐÍÆÉÐÏí\u0089½·¬\u0083¹\u0095\u0099-z\u007F\u007F"
         , "nÕ`}ß\u0083?");

    private String _nameHeaderText = __x____x____x___xxx__x_x.GetText( Decode( "áÅÒÖ®¯á\u0081¸\u0086¸\u0097\u0098skgRtEG]^n\t/89"
         , "q\u001Dq¥<7\u000C"), 0, false);

    private String _urlHeaderText = __x____x____x___xxx__x_x.GetText( Decode( "®\u0098\u0099lhi;KFHb]^4.<\u001F\u000B\u0008\u001C\u0018\u0019«ÙáöòÜÝßÓ£"
         , "Á'\u0003þÖ«vÉ"), 0, false);
    private String _addButtonText = __x____x____x___xxx__x_x.GetText( Decode( "ïÛØ¬¨©û\u008B\u0086\u0088¢\u009Daum}XJK]WXh\u000C0?,\u000C\u0007"
         , ""), 0, false);
    private String _defaultsButtonText = __x____x____x___xxx__x_x.GetText( Decode( ""
         , "p\u000C>ÒB\u001Aãl\u0004"), 0, false);
    public SearchLinksDialog( ____xx_x_xxxxx_xxxxx___._xxx__xxx__x____x____x__ context
            , ______xx_x_____xx_xxxxx_ owner ) {
        _context = context;
        _owner = owner;

        InitializeComponents();
    }
    private void InitializeComponents( )
    {
        Title = __x____x____x___xxx__x_x.GetText( Decode( "", ""), 0, false);

        _nameEntry = new _xxx__xx_xxxxx_____x_x_( );
        _nameEntry.Text = _context.___xx_xxxxxxxx_xx__x__.Name;


        _xxx__xxx_x__x_x_( new Action( OnOk ) );

        __x_xx_xxxx__x_x___xx__( );


        _headerBox = new HBox( );
        Xwt.Label nameHeaderLabel = new _x____xxx__x_x__x__x_xx( _nameHeaderText );

        
        nameHeaderLabel.WidthRequest = _CXD_LABEL_WITDH;

        Xwt.Label urlHeaderLabel = new _x____xxx__x_x__x__x_xx( _urlHeaderText );

        _headerBox.PackStart( nameHeaderLabel );
        _headerBox.PackStart( urlHeaderLabel );

        // Loads rows from the stored list. ResetToDefaults later rebuilds them from a different
        // static list.
        BuildLines( ___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x.__x_xx___xx___x_xx__xx_ );

        _buttonsBox = new HBox( );

        Xwt.Button addButton = new _x____x__x_x__xxx____x_(
                _addButtonText
            );



        if ( ClientInfo._xx___xx_xx_x__x__xxx__x )
            _owner.__x_x_xxxxx_x___x_x__xx( addButton );

        addButton.Clicked += ( sender, e ) => {
            
            AddLine( );
        };


        _buttonsBox.PackStart( addButton );


        Xwt.Button defaultsButton = new _x____x__x_x__xxx____x_(
            _defaultsButtonText
        );


        if ( ClientInfo._xx___xx_xx_x__x__xxx__x )
            _owner.__x_x_xxxxx_x___x_x__xx( defaultsButton );

        defaultsButton.Clicked += ( sender, e ) => {
            
            ResetToDefaults( );
            
        };


        _buttonsBox.PackStart( defaultsButton );

        _mainBox = new VBox( );

        LayoutContent( );

        
        Content = _mainBox;
        Width = _CXD_DIALOG_WIDTH;

        Shown += OnShown;


    }
    /// <summary>
    /// Replaces _linesBox with a fresh VBox instead of clearing the old one, so LayoutContent must
    /// run afterwards for the new box to be shown. An empty list gives a box with no rows.
    /// </summary>
    private void BuildLines( List<____xx_x_xxxxx_xxxxx___._xxxx_x__xx_xx__x_x____> links )
    {
        _linesBox = new VBox( );

        foreach ( var link in links )
        {
            
            AddLine( link );
        }

    }
    /// <summary>
    /// Calls the helper on _mainBox first, then packs the header, the lines and the buttons from
    /// top to bottom.
    /// </summary>
    private void LayoutContent( )
	{
        __x_x_x_xx__xxx___xx_x.__x____xxxxxxx__xxx__x_x( _mainBox );

        
        _mainBox.PackStart( _headerBox );
        _mainBox.PackStart( _linesBox );
        _mainBox.PackStart( _buttonsBox );
	}
    private void OnShown(Object sender, EventArgs args)
	{

        _nameEntry.SetFocus( );
	}


    private void OnOk( )
	{
        List<____xx_x_xxxxx_xxxxx___._xxxx_x__xx_xx__x_x____> links = new List<____xx_x_xxxxx_xxxxx___._xxxx_x__xx_xx__x_x____>( );
        List<String> invalidLines = new List<String>( );
        
        bool canSave = true;

        // First pass: a row counts as invalid when its URL text lacks
        // ____xx_x_xxxxx_xxxxx___._xxxx_x__xx_xx__x_x____._xx_x_xx__xx____x_x_x_x. Nothing is
        // saved if any row fails.
        for ( Int32 i = 0; i < _linesBox.Children.Count( ); i++ )
        {
            Xwt.Widget[] cells = ( ( HBox ) _linesBox.Children.ToArray( ) [ i ] ).Children.ToArray( ) ;


            if( !( ( TextEntry ) cells[ 1 ] ).Text.Contains( ____xx_x_xxxxx_xxxxx___._xxxx_x__xx_xx__x_x____._xx_x_xx__xx____x_x_x_x ) )
            {
                String name = ( ( TextEntry ) cells[ 0 ] ).Text;

                
                // A row without a name is listed as a fixed prefix plus its 1-based position.
                // Example: the third row (i = 2) ends in "3".
                String lineName = name == "" ? Decode( "1íå÷¹", "" ) + ( i + 1 ) . ToString( ) : name;

                invalidLines.Add( lineName );
            }


        }
        

        if ( invalidLines.Count > 0 )
        {
            
            String message = __x____x____x___xxx__x_x.GetText( Decode( "¿jk}wx\u0008zQY\u0011,1%=\r(\u001A\u001Bíçè¸ÐÍØÁÐ®\u00A0\u009A´®\u0084\u008F\u0085¨rhceh"
         , "o»_q%"), 0, false) + Decode( "Î", "");

            // A separator goes before every name except the first. Two invalid rows A and B give
            // A, the separator, then B.
            for ( Int32 j = 0 ; j < invalidLines.Count ;
                      j++ ) {
                
                if ( j != 0 ) {
                    
                    message += Decode( "\u0010c", "x9J@\u001EIWè\u001Eè");
                }

                message += invalidLines[ j ];
            }




            ___xx__x_x__x_______x.__x____xx___xxxx__x___xx.__xxx_xx_xx_xxxxxxx___xx( __x____x____x___xxx__x_x.GetText( Decode( ""
         , "8kàÞ"), 0, false), message );

            canSave = false;
        }




        if ( canSave )
        {
            for ( Int32 k = 0; k < _linesBox.Children.Count( ); k++ )
            {
                Xwt.Widget[] cells = ( ( HBox ) _linesBox.Children.ToArray( ) [ k ] ).Children.ToArray( ) ;


                String name = ( ( TextEntry ) cells[ 0 ] ).Text;
                String url = ( ( TextEntry ) cells[ 1 ] ).Text;

                
                // Rows missing either a name or a URL are dropped without being reported.
                if( name != "" && url != "" )
                {
                    
                    // A URL that starts with neither of the two prefixes gets a prefix inserted at
                    // position 0. The ordinal comparison is case-sensitive.
                    if ( !url.StartsWith( Decode( "+>%(eIB", ""), StringComparison.Ordinal ) && !url.StartsWith( Decode( "ñÔÓÞÆ\u0086ìå", "5\u0097©#²"), StringComparison.Ordinal ) )
                    {
                        url = url.Insert( 0, Decode( "", ""));
                    }

                    links.Add( new ____xx_x_xxxxx_xxxxx___._xxxx_x__xx_xx__x_x____( name, url ) );
                }


            }
                
            // Overwrites the stored list with the kept rows in their on-screen order, then
            // notifies _owner before closing.
            ___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x.__x_xx___xx___x_xx__xx_ = links;

            _owner._____xx___x_x_xx_xx_xx( );
            Close( );

        }


	}
    /// <summary>
    /// Same scheme as the copy in FileMessageDialog: the mask for char i is (seed + 7*i) % 255.
    /// Example: a seed of 260 gives masks 5, 12 and 19.
    /// </summary>
    private static String Decode(String data, String key)
	{
        Char seed = ( Char ) ( key[ 0 ] + key[ 1 ] +
                        key[ 2 ] + key[ 3 ] );
        char[] chars = data.ToCharArray( );
        for ( int i = 0 ; i < chars.Length ;
                  i++ ) {
            chars[ i ] = ( Char ) ( chars[ i ] ^ ( ( seed + ( i * 7 ) ) % 255 ) );
        }
        return new string(chars);
	}
    
    /// <summary>
    /// Builds one row from an existing link. Unlike the parameterless overload, it does not check
    /// _CXD_MAX_LINES_COUNT.
    /// </summary>
    private void AddLine( ____xx_x_xxxxx_xxxxx___._xxxx_x__xx_xx__x_x____ link )
	{
        HBox lineBox = new HBox( );



        TextEntry nameEntry = new _xxx__xx_xxxxx_____x_x_( );

        nameEntry.Text = link._x__x_xxx_x_x_xx_xxxxxx;

        lineBox.PackStart( nameEntry );


        TextEntry urlEntry = new _xxx__xx_xxxxx_____x_x_( );

        urlEntry.WidthRequest = _CXD_LINE_TEXT_WITDH;
        urlEntry.Text = link._x__x__xx_x_xx____x__x;

        lineBox.PackStart( urlEntry );


        _linesBox.PackStart( lineBox );

        _xxxxxx_x___xx_x___x_xx_ removeButton = new _xxxxxx_x___xx_x___x_xx_(
                _removeImageName, null
            );


        removeButton.VerticalPlacement = WidgetPlacement.Center;
        removeButton.MinWidth = 24;
        removeButton.MinHeight = 24;

        lineBox.PackStart( removeButton );


        // The handler captures this row's lineBox, so each button removes its own row even after
        // other rows are removed.
        removeButton._xx__x_xx__xx___xx_x___x += ( sender, e ) => {
            RemoveLine( lineBox );
        };


	}
    private void AddLine( )
    {
        // With exactly one row present, that row's remove button (child 2) is re-enabled, undoing
        // what RemoveLine set when the count fell to one.
        if ( _linesBox.Children.Count( ) == 1)
        {
            HBox firstLineBox = ( ( HBox ) _linesBox.Children.ToArray( ) [ 0 ] );

            Widget firstRemoveButton = firstLineBox.Children.ToArray( ) [ 2 ];
            firstRemoveButton.Sensitive = true;
        }

        // Example: with 12 rows a click adds nothing, while with 11 rows it adds the twelfth.
        if ( _linesBox.Children.Count( ) < _CXD_MAX_LINES_COUNT )
        {
            HBox lineBox = new HBox( );



            TextEntry nameEntry = new _xxx__xx_xxxxx_____x_x_( );

            nameEntry.Text = "";

            lineBox.PackStart( nameEntry );


            TextEntry urlEntry = new _xxx__xx_xxxxx_____x_x_( );

            urlEntry.WidthRequest = _CXD_LINE_TEXT_WITDH;
            urlEntry.Text = "";

            lineBox.PackStart( urlEntry );

            _linesBox.PackStart( lineBox );

            _xxxxxx_x___xx_x___x_xx_ removeButton = new _xxxxxx_x___xx_x___x_xx_(
                    _removeImageName, null
                );


            removeButton.VerticalPlacement = WidgetPlacement.Center;
            removeButton.MinWidth = 24;
            removeButton.MinHeight = 24;

            lineBox.PackStart( removeButton );


            removeButton._xx__x_xx__xx___xx_x___x += ( sender, e ) => {
                RemoveLine( lineBox );
            };

        }
    }
    private void RemoveLine( HBox lineBox )
    {
        // The row is removed and disposed before the count below, so the check sees only the rows
        // that remain.
        _linesBox.Remove( lineBox );
        lineBox.Dispose( );

        UpdateHeight();

        // Once a single row is left, its remove button is disabled, and only AddLine enables it
        // again.
        if ( _linesBox.Children.Count( ) == 1)
        {
            HBox firstLineBox = ( ( HBox ) _linesBox.Children.ToArray( ) [ 0 ] );

            Widget firstRemoveButton = firstLineBox.Children.ToArray( ) [ 2 ];
            firstRemoveButton.Sensitive = false;
        }


    }
    /// <summary>
    /// Rebuilds the rows from
    /// ____xx_x_xxxxx_xxxxx___._xxxx_x__xx_xx__x_x____._xx__xx______x____xx___ and relays them out.
    /// Nothing is stored until OnOk.
    /// </summary>
    private void ResetToDefaults( )
	{
        BuildLines( ____xx_x_xxxxx_xxxxx___._xxxx_x__xx_xx__x_x____._xx__xx______x____xx___ );
        LayoutContent( );


        UpdateHeight();
	}


    /// <summary>
    /// Copies _mainBox.HeightRequest into the dialog's Height after the set of rows changes.
    /// </summary>
    private void UpdateHeight( ) {
        Height = _mainBox.HeightRequest;
	}
}
}
