/*
 * Shows a dialog about one file, with the file's name in its title, a message editor, a text entry
 * and a check box. The action registered with OnOk starts out disabled. UpdateOkButton re-enables
 * it from the entry's Changed and the check box's Toggled events, but only while the entry holds
 * text and the box is On. OnOk copies the label of __x_x_x__x__x__x__x__x into
 * _xxx__xx___xxxxx____x__ before closing, while the second registered action only closes. Callers
 * can read MessageText and EntryText once the dialog is done.
 */
using Ixlerio._x__xx__xx__x_x___xx_x_x;
using System;
using WelreLio._x___x___xx__xx__x_x__xx;
using WelreLio._x_x_x_x_xxxx_x_xx___._x_x_x_x_xxxx_x_xx____;
using WelreLio._____xxx_xx____x_x__x_x._______x_x__x__x__xx;
using WelreLio._______xxx_xx____x_x_;
using WelreLio._______xxx_xx____x_x_._x_xx___xx___x_xx__xx;
using WelreLio.____x_xxx__xxx___x_x_.___xxx_x___xx__x__x__x__;
using WelreLio.____x_xxx__xxx___x_x_.___xxx_x___xx__x__x__x___;
using WelreLio.______x__x___x___x____;
using WelreLio._xxxxxx___xxx____xx_x__x;
using Xwt;
using Xwt._________xxxxx____x_x__x;

namespace WelreLio.____x_xxx__xxx___x_x_
{
public class FileMessageDialog : _x___x___xx__xx__x_x__xx
{
    /// <summary>
    /// Only the file-name part of this path is used, and only for the title.
    /// </summary>
    private String _filePath;
    private _xxx_xxxxx_xx____x_x__xx _messageEditor;
    
    private _xxx__xx_xxxxx_____x_x_ _entry;
    private __x__x_x_____xx____x___ _confirmCheckBox;
    public String MessageText {
        get {
            return this._messageEditor._xxxx_xx__xx_xx______xxx;
    }
    }

    public String EntryText  {
        get {
            return this._entry.Text;
        }
    }
    
    private Int32 _dialogWidth = 540;
    public FileMessageDialog( String filePath) {

        _filePath = filePath;

        InitializeComponents();
    }
    private void InitializeComponents ()
	{
        String fileName = System.IO.Path.GetFileName( _filePath );

        // The file name goes to GetText inside a String array, while every other GetText call here
        // passes 0 and false.
        Title = __x____x____x___xxx__x_x.GetText( Decode( "", "Û\u009Bí0¹\u008B" ),
            new String[] { fileName } );
        
	_xxx__xxx_x__x_x_(__x____x____x___xxx__x_x.GetText(Decode( "ÇãðôðÁ\u0083ñÕ¡»©§ªË©\u009D\u0099pp`c", "\u009D+{?p¼a>.\u008C¬wÞB0" ), 0, false), new Action( OnOk ) );

        // Disabled right after OnOk is registered, so the dialog cannot be confirmed until
        // UpdateOkButton finds both conditions met.
        this.__x_x_x__x__x__x__x__x.Sensitive = false;


        _xx_xxxxx_x__x_xxxxxxxxx( __x____x____x___xxx__x_x.GetText( Decode( "", "" ), 0, false), delegate
        {
            Close( );
            
        } );

        VBox contentBox = new VBox();




        HBox rowBox;

        rowBox = new HBox();

        Xwt.Label messageLabel = new _x____xxx__x_x__x__x_xx(__x____x____x___xxx__x_x.GetText( Decode( "èÚÛ\u00AD§¨ø\u0098\u008A\u0088\u0080\u0080q|!FoKFBM", "þ;8:" ), 0, false) + Decode( "y", "" ));
        messageLabel.WidthRequest = 80;

        rowBox.PackStart(messageLabel);




        // The editor is created with TextEditingMode.r_o, and its text is read back through
        // MessageText.
        _messageEditor = new _xxx_xxxxx_xx____x_x__xx(Ixlerio._x__xx__xx__x_x___xx_x_x.TextEditingMode.r_o, false, false, false);

        _messageEditor.WidthRequest = 400;
        _messageEditor.HeightRequest = 200;

        _messageEditor.______xxx______x___xx_xx._______x______x_xx__x(20, 20, 5, 200);

        _messageEditor._xxx_xx_xxx___x_x___x_x = __x____x____x___xxx__x_x.GetText( Decode( "k_\\($5w%\t\r\u0007\u0005óþ¿ÈíÉÀÄÏ\u0092¥±´»\u008D\u0083\u009F\u009Eg{", "" ), 0, false );

        _messageEditor.______xxx______x___xx_xx._xxxxxx__x__xx_xx_x___x = false;

        Xwt.FrameBox editorFrame = new Xwt.FrameBox( _messageEditor );
        editorFrame.BorderWidth = 1;
        editorFrame.BorderColor = ___xx_xx_____x_x__x_x.___xxxx_x__x_____x_xx_;

        rowBox.PackStart(editorFrame);

        contentBox.PackStart(rowBox);




        rowBox = new HBox();

        Xwt.Label entryLabel = new _x____xxx__x_x__x__x_xx(__x____x____x___xxx__x_x.GetText( Decode( "", "©´\u000ClfÀø\u0088\r" ), 0, false) + Decode( "\u0088", "F\u0097\u008EF~/" ));
        entryLabel.WidthRequest = 80;

        rowBox.PackStart(entryLabel);



        _entry = new _xxx__xx_xxxxx_____x_x_();
        _entry.WidthRequest = 400;

        rowBox.PackStart(_entry);

        contentBox.PackStart(rowBox);
        
        _confirmCheckBox = new __x__x_x_____xx____x___(__x____x____x___xxx__x_x.GetText( Decode( "3\u0017äàüý\u008FíÁÕÏ½»¦÷£\u0088\u0080\u0093\u0095vfsmIH@", "ª»\u00ADcá\u001Bã¨)\u0005\u0002µ]" ), 0, false));

        _confirmCheckBox.MarginLeft = 80;
        _confirmCheckBox.State = CheckBoxState.Off;

        // Both this handler and the entry's Changed handler call UpdateOkButton, so the state is
        // rechecked whichever of the two changes last.
        _confirmCheckBox.Toggled  += ( sender, e ) => {
            
            this.UpdateOkButton( );
        };


        _entry.Changed += ( sender, e ) => {

            UpdateOkButton( );
        };




        contentBox.PackStart( _confirmCheckBox );

        
        Content = contentBox;
        Width = _dialogWidth;


        // Focus is set from the Shown event rather than during construction, so it happens once
        // the dialog is on screen.
        Shown += OnShown;
        
	}
	private void OnShown(Object sender, EventArgs args)
	{

        _messageEditor.SetFocus();
	}

    private void UpdateOkButton( )
	{
        // Example: entry "a" with the box Off gives false. Checking the box gives true. Clearing
        // the entry again gives false.
        this.__x_x_x__x__x__x__x__x.Sensitive = _entry.Text.Length > 0
        && this._confirmCheckBox.State == CheckBoxState.On;
	}



    private void OnOk( ) {
        _xxx__xx___xxxxx____x__ = this.__x_x_x__x__x__x__x__x.Label;
        
        Close();
    }



    /// <summary>
    /// Undoes an XOR mask. The seed is the sum of the key's first four chars, and the cast to Char
    /// keeps that sum modulo 65536. Each char i is XORed with (seed + 7*i) % 255, so every mask
    /// value lies in 0..254. Example: a seed of 300 gives masks 45, 52 and 59 for i = 0, 1 and 2.
    /// Applying the same key twice returns the input, and an empty data string yields an empty
    /// result.
    /// </summary>
    private static String Decode(String data, String key)
    {
        Char seed = ( Char ) ( key [ 0 ] + key [ 1 ] +
                        key [ 2 ] + key [ 3 ] );
        char[] chars = data.ToCharArray();
        for ( int i = 0 ; i < chars.Length ;
                  i++ ) {
            chars[ i ] = ( Char ) ( chars[ i ] ^ ( ( seed + ( i * 7 ) ) % 255 ) );
        }
        return new string(chars);
    }

}
}
