/*
 * Shows a dialog where the user picks an export destination and then starts the export. The
 * constructor builds a default path: it uses the stored export directory, or the parent of the
 * default data path, and adds a counter when that file already exists. The Browse button can
 * replace the path through a save dialog, and the radio buttons set `_isFolder`. OK stores the
 * chosen parent directory for next time, runs the export on a background task and closes the
 * dialog at once.
 */
using System;
using DesktopApp;
using WelreLio.Common;
using WelreLio.Core;
using WelreLio.Shell;
using Xwt;
using Xwt.Drawing;
using Button = Xwt.Button;
using TextEntry = Xwt.TextEntry;

namespace WelreLio.Dialogs
{
  class ExportSelectDestinationDialog : ProgressDialogBase
  {
    private readonly MainWindow _mainWindow;
    /// <summary>
    /// Full destination path. It is shown in a read-only entry, so only the constructor and the
    /// Browse handler change it.
    /// </summary>
    private string _fileName;
    private bool _isFolder;
    private TextEntry _textEntryFileName;
    private Button _buttonBrowse;
    private Button _buttonOk;

    public ExportSelectDestinationDialog( MainWindow mainWindow )
    {
      _mainWindow = mainWindow;
      // Must run after `_mainWindow` is set, because the brain name comes from it. It must also
      // run before `InitializeComponent`, which copies `_fileName` into the text entry.
      _fileName = GenerateFileName();
      InitializeComponent();
    }

    private void TextEntry_ButtonClicked( object sender, EventArgs e )
    {
      var fileDialogue = new SaveFileDialog();
      fileDialogue.InitialFileName = System.IO.Path.GetFileName( _fileName );
      if( fileDialogue.Run( AppWindows.Current ) )
      {
        _fileName = fileDialogue.FileName;
        // This ordinal suffix check keeps the extension from being doubled: a chosen name without
        // it gains the extension, and a name already ending in it is kept as is.
        if( !_fileName.EndsWith( Constants.TextMimeTypes.TextExtension, StringComparison.Ordinal ) )
        {
          _fileName += Constants.TextMimeTypes.TextExtension;
        }
        _textEntryFileName.Text = _fileName;
      }
    }

    private void ButtonCancel_Clicked( object sender, EventArgs e )
    {
      Close();
    }

    private void ButtonOk_Clicked( object sender, EventArgs e )
    {
      // Only the parent folder of the chosen path is remembered, and only if it exists, so the
      // next default path starts from a real directory.
      var exportDirectory = System.IO.Directory.GetParent( _fileName ).FullName;
      if( System.IO.Directory.Exists( exportDirectory ) )
      {
        Options.ExportInitialDirectory = exportDirectory;
      }

      // The export runs off the UI thread with exception logging attached. The dialog closes
      // without waiting for it to finish.
      TaskUtilities.EnableExceptionLogging( System.Threading.Tasks.Task.Run( () =>
      {
        ServiceLocator.Get<ExportController>().HandleExportDialogOk( _mainWindow.CurrentBrain, _fileName, _isFolder, null );
      } ) );
      Close();
    }


    private string GenerateFileName()
    {
      var exportDirectory = Options.ExportInitialDirectory;
      if( exportDirectory == null )
      {
        exportDirectory = System.IO.Directory.GetParent( AppPaths.DefaultDataPath ).FullName;
      }

      var exportFileName = AsciiLabel.FileNameForBrainName( _mainWindow.BrainName, false, true ) + Text( "\u0011", "¤\u0093\u001CÜM" )
                            + DateTime.Now.ToString( Text( "", "" ) );
      var initialFileName = System.IO.Path.Combine( exportDirectory, exportFileName );
      var currentFileName = initialFileName + Constants.TextMimeTypes.TextExtension;
      // When the base name is taken, the counter starts at 1 and goes up until a free path is
      // found. For example, if the first two numbered names exist, the third one is returned.
      if( System.IO.File.Exists( currentFileName ) )
      {
        var fileNameAppendage = 0;
        do
        {
          currentFileName = initialFileName + Text( "\u007FN", "\u001B\u0001Yé" ) + (++fileNameAppendage).ToString() +
                            Text( "Î", "üw\u0095Ýx\u008D-" ) + Constants.TextMimeTypes.TextExtension;
        } while( System.IO.File.Exists( currentFileName ) );
      }

      return currentFileName;
    }

    private static string Text( string text, string key )
    {
      // The seed is the sum of the first four key characters. Because `%` binds tighter than `^`,
      // each character is XORed with `(seed + i*7) % 255`. For a seed of 300, position 0 uses 45
      // and position 1 uses 52.
      var seed = (char)(key[0] + key[1] + key[2] + key[3]);
      var buffer = text.ToCharArray();
      for( var i = 0; i < buffer.Length; i++ )
      {
        buffer[ i ] = (char)( buffer[ i ] ^ ( seed + i * 7 ) % 255 );
      }
      return new string( buffer );
    }

    /// <summary>
    /// Builds the layout, with the file name entry read-only so that only Browse edits it. Handlers
    /// are attached here: the radio group updates `_isFolder`, and OK and Cancel are packed in
    /// reverse order on Gtk.
    /// </summary>
    private void InitializeComponent()
    {
      Title = Localization.GetText( UiText( "Ó÷ÄÀÜÝï\u008D·¦²\u0096\u009FÜ\u00ADh|cs", "" ), 0, false );
      Width = 600;
      Height = 300;
      Padding = 0;

      var vBox = new VBox
      {
        Margin = 15,
      };

      Content = vBox;

      var label = new ThemedLabel( Localization.GetText( UiText( "\u0006 1;1\u0002B6\u0002ñçýâ³ìÎÞÉ\u0094¢¶¡", "" ), 0, false ) );
      label.Wrap = WrapMode.Word;
      vBox.PackStart( label );

      Label labelDestination = new ThemedLabel( Localization.GetText( UiText( "", "\u000C,S·?-\u001D\u001C" ), 0, false ) ) {MarginTop = 15};
      labelDestination.Font = labelDestination.Font.WithWeight( FontWeight.Bold );
      vBox.PackStart(labelDestination);

      var vBoxDestination = new VBox { Margin = 20, MarginTop = 13, MarginBottom = 0 };
      vBox.PackStart( vBoxDestination );

      var radioFile = new ThemedRadioButton( Localization.GetText( UiText( "", "Û(\u0008\u000E" ), 0, false ) );
      var radioFolder = new ThemedRadioButton( Localization.GetText( UiText( "", "" ), 0, false ) ) { Group = radioFile.Group };
      vBoxDestination.PackStart( radioFile );
      vBoxDestination.PackStart( radioFolder );

      radioFile.Group.ActiveRadioButtonChanged += ( a, b ) => { this._isFolder = radioFile.Group.ActiveRadioButton == radioFolder; };

      var labelFileName = new ThemedLabel( Localization.GetText( UiText( "ú¬\u00AD¿µ\u0086Æª\u008E\u008Dj~g4mGLWI-$<", "ê\u00A0Cï¹ºú\u0007," ), 0, false ) ) { MarginTop = 15 };
      labelFileName.Font = labelFileName.Font.WithWeight( FontWeight.Bold );
      vBox.PackStart( labelFileName );

      // Row with the text box and the browse button
      var hBox = new HBox() { Margin = 20, MarginTop = 13 };
      vBox.PackStart( hBox );
      _textEntryFileName = new ThemedTextEntry();
      _textEntryFileName.Text = _fileName;
      if( Platform.UsesGtk )
      {
        _textEntryFileName.MarginTop = 5;
        _textEntryFileName.MarginBottom = 7;
      }

      _textEntryFileName.ReadOnly = true;
      hBox.PackStart( _textEntryFileName, true );
      _buttonBrowse = new MyButton( Localization.GetText( UiText( "rT%'=>N\"\u0016\u0005\u0013ñþ¿Û÷ÇÃÓÞ", "è$YÏK§Ã\u000E%\r¬" ), 0, false ) );
      _buttonBrowse.Clicked += TextEntry_ButtonClicked;
      if( Platform.UsesGtk )
      {
        _buttonBrowse.MarginTop = 1;
      }

      hBox.PackEnd( _buttonBrowse );

      var buttonBox = new HBox();
      vBox.PackEnd( buttonBox );

      _buttonOk = new MyButton( Localization.GetText( UiText( "", "" ), 0, false ) );
      var buttonCancel = new MyButton( Localization.GetText( UiText( "\u0081¿¥¬°\u0088Ã·\u009Amitt", "ÜÁø,HÊ4¥y0U\u0095" ), 0, false ) );

      if( Platform.UsesGtk )
      {
        buttonBox.PackEnd( _buttonOk );
        buttonBox.PackEnd( buttonCancel );
      }
      else
      {
        buttonBox.PackEnd( buttonCancel );
        buttonBox.PackEnd( _buttonOk );
      }

      buttonCancel.Clicked += ButtonCancel_Clicked;
      _buttonOk.Clicked += ButtonOk_Clicked;
    }

    /// <summary>
    /// Uses the same character transform as `Text`.
    /// </summary>
    private static string UiText( string text, string key )
    {
      var seed = (char)(key[0] + key[1] + key[2] + key[3]);
      var buffer = text.ToCharArray();
      for( var i = 0; i < buffer.Length; i++ )
      {
        buffer[ i ] = (char)( buffer[ i ] ^ ( seed + i * 7 ) % 255 );
      }
      return new string( buffer );
    }
  }
}
