/*
 * Runs a dialog that imports an external source into either a new brain or the brain currently
 * open in viewContext. The user picks an importer from the list and then a file or folder for it.
 * StartAnalysis then runs the analysis service on a background task, and its outcome sets the
 * state that UpdateState turns into widget visibility. OnImportClicked then starts
 * ImportIntoCurrentThought or RunImport, also off the UI thread, and hands results back through
 * Application calls. Progress from every phase goes through one shared notification item tied to
 * operationId, and closing the dialog cancels both token sources and finishes that item.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ixlerio;
using WelreLio._____x__x__x__xxx_______;
using WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_;
using WelreLio._____x__x__x__xxx_______._x_xx__x_x_x_xx_______x_._xxxx____x_x_x___x___;
using WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_;
using WelreLio._xx_x_____x___x;
using WelreLio._xxxx__x_xxx_x_x_x___x__;
using Xwt;
using Constraint = Xwt.Constraint;
using Size = Xwt.Size;
using WindowFrame = Xwt.WindowFrame;


namespace WelreLio._xxxx__x_xxx_x_x_x___x__
{
    /// <summary>
    /// Keeps one dialog's state across the choose, analyze and import phases. The fields are set by
    /// the constructor, BuildLayout and StartAnalysis, and background tasks read and write several
    /// of them.
    /// </summary>
    public class BrainImportDialog : _xx_xx_xx_x__x_x___x_xxx
    {
        /// <summary>
        /// UpdateState maps each of these values to a set of visible and enabled widgets. The
        /// dialog starts in ChooseSource, StartAnalysis sets Analyzing before its task runs, and it
        /// sets Analyzed or Failed once the analysis ends.
        /// </summary>
        private enum WindowState
        {
            ChooseSource,
            Analyzing,
            Analyzed,
            Stopped,
            Failed
        }

        /// <summary>
        /// The logger name comes from Unscramble. Within this class the logger is used in
        /// StartAnalysis's catch block.
        /// </summary>
        private static readonly WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.ILogger Log = WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__xx_x_xxxx__x_x_x__x.GetLogger( Unscramble( "sFP~1+86q\"\u0008\u0007\u0010öæà¹×ÈÜÜÈµ\u008C¦·±\u008B\u008C" , "ó\u0097n-\u000FÈÚ" ) );

        /// <summary>
        /// Holds the last analysis output and is null until an analysis has assigned it. RunImport
        /// reads several of its members, so an import relies on a finished analysis.
        /// </summary>
        private _x__xxxx_xxxxx___x_xx__ analysisResult;
        /// <summary>
        /// The order of this list matters: BuildLayout adds one list row per entry in the same
        /// order, and the handlers index it by importerList.SelectedRow.
        /// </summary>
        private readonly List<________x_____x_xxx___> importers;
        /// <summary>
        /// Set by OnSelectClicked from the list, or by SetFile to a new instance of the first
        /// importer's type. StartAnalysis and RunImport both pass it on.
        /// </summary>
        private ________x_____x_xxx___ selectedImporter;
        /// <summary>
        /// Becomes true when the second radio button is active. It changes the ids that
        /// StartAnalysis computes, whether OnImportClicked asks for confirmation, and which import
        /// path runs.
        /// </summary>
        private bool mergeIntoCurrent;
        /// <summary>
        /// A single notification reused for every progress message. StartAnalysis creates it and
        /// ClearProgress finishes and drops it; ReportProgress does nothing while it is null.
        /// </summary>
        private WelreLio._____x__x__x__xxx_______.__xx__x_x__x_xxx_x____x_ progressItem;
        private WelreLio._xx_x_____x___x._xx_x_xx_x_x_xxxxx_x_xxx importService;
        /// <summary>
        /// The full text of an embedded resource. OnImporterSelectionChanged cuts the section for
        /// the selected importer out of it.
        /// </summary>
        private string descriptionText;
        private WelreLio._xx_x_____x___x._xx_xx_x_xxx_xxxxxxxxxx viewContext;
        /// <summary>
        /// Separate sources for analysis and import, so that OnClosed can cancel both. Each is
        /// created once per dialog in the constructor.
        /// </summary>
        private System.Threading.CancellationTokenSource analysisCancellation;
        private System.Threading.CancellationTokenSource importCancellation;
        private WindowState state;
        /// <summary>
        /// A new Guid for each analysis. It is stored on progressItem and passed to the import
        /// calls so that they all refer to the same operation. ClearProgress resets it to
        /// Guid.Empty.
        /// </summary>
        private System.Guid operationId;
        /// <summary>
        /// Fixed at construction from ActiveUserId. newBrainPath is derived from it, and both are
        /// passed to the analysis and the import.
        /// </summary>
        private readonly System.Guid newBrainId;
        private readonly string newBrainPath;
        /// <summary>
        /// Written by StartAnalysis: the current brain's value when merging, Guid.Empty otherwise.
        /// </summary>
        private System.Guid targetThoughtId;
        private TextEntry pathEntry;
        private ListBox importerList;
        private Button selectButton;
        private Button importButton;
        private Button cancelButton;
        private Ixlerio.IIxlerioWrapperView descriptionView;
        private HBox descriptionBox;
        private RadioButton newBrainRadio;
        private RadioButton currentBrainRadio;
        private WelreLio._xxxx__x_xxx_x_x_x___x__.__xxx___xxx____xxx____xx._x_xx___x___x__x_x__x__x brainPreview;
        private HBox pathBox;
        /// <summary>
        /// Time of the last press on the importer list, used by the double-click fallback in
        /// BuildLayout.
        /// </summary>
        private System.DateTime? lastPressTime;
        /// <summary>
        /// An empty string means no source has been chosen yet. The radio handler re-runs the
        /// analysis only when this is not empty.
        /// </summary>
        private string sourcePath = "";

        /// <summary>
        /// Builds the importer list, resolves the target ids and the import service, loads the
        /// description text, and then builds the widgets. BuildLayout has to run before
        /// UpdateState, because UpdateState touches widgets that BuildLayout creates.
        /// </summary>
        public BrainImportDialog( WelreLio._xx_x_____x___x._xx_xx_x_xxx_xxxxxxxxxx context )
        {
            viewContext = context;

            // Only the second importer receives viewContext. OnImportClicked checks for that type
            // when it chooses the merge path.
            importers = new List<________x_____x_xxx___>
            {
                new __xx_x_x_xxxx_x_xx__x()
                , new _x__xx__xx_x_x_x_x___x_x( viewContext )
                , new _x_x_xxx_xxx_x_x____xxxx()
                , new ___xx_____xxx_________()
                , new _xxx_xx___x_xx___x_x___()
                , new __x___xxxx___x_xx__x__xx()
                , new _xx____xxx__xx_____xxx_()
            };

            // The new-brain id is taken from ActiveUserId, and the path is computed from that id.
            newBrainId = _x_xx__xx__x_xxx___x_xx_.ActiveUserId;
            newBrainPath = _x_xx__xx__x_xxx___x_xx_._x_x_xx___x_xx_xxxx_x__x.__xx_x_xx___xxx_x__xxxx(newBrainId);
            mergeIntoCurrent = false;
            importService = _x_xx__xx__x_xxx___x_xx_.Services._x_x_xxxx__xxx____x_xxxx<WelreLio._xx_x_____x___x._xx_x_xx_x_x_xxxxx_x_xxx>();
            analysisCancellation = new System.Threading.CancellationTokenSource();
            importCancellation = new System.Threading.CancellationTokenSource();

            // Reads an embedded resource whose name comes from Unscramble. If the resource is
            // missing, GetManifestResourceStream returns null and the StreamReader constructor
            // throws, so the dialog is never built.
            using ( var stream = System.Reflection.Assembly.GetAssembly( typeof( BrainImportDialog ) ).GetManifestResourceStream( Unscramble( "~Y]}4,=5L-\u0015\u0004\u0015ñãã´èÅßÙÏ°\u0083·µ\u0090³\u008B\u008D\u0088[n|4ut\0AD7" , "\u0094· ½ä" ) ) )
            using ( var reader = new StreamReader( stream ) )
            {
                descriptionText = reader.ReadToEnd();
            }

            // The dialog opens in the picking phase; UpdateState in the constructor applies this
            // state to the widgets.
            state = WindowState.ChooseSource;

            BuildLayout();
            UpdateState();
        }

        /// <summary>
        /// Entry point for a path that is already known. It skips the importer list and picker,
        /// uses a new instance of the first importer's type, and starts the analysis at once.
        /// pathEntry exists at this point because the constructor has already run BuildLayout.
        /// </summary>
        public void SetFile( string path )
        {
            sourcePath = path;
            pathEntry.Text = Path.GetFileName( sourcePath );
            selectedImporter = new __xx_x_x_xxxx_x_xx__x();
            StartAnalysis();
        }

        /// <summary>
        /// XORs each character of text with a mask that steps by 7 for each position. XOR undoes
        /// itself, so running the output through again with the same key gives back the input. The
        /// method reads the first four characters of key.
        /// </summary>
        private static string Unscramble( string text , string key )
        {
            // The sum of the four key characters is cast to char, which keeps only its low 16
            // bits.
            var seed = ( char )( key[ 0 ] + key[ 1 ] + key[ 2 ] + key[ 3 ] );
            var c = text.ToCharArray();

            for ( var i = 0; i < c.Length; i++ )
                c[ i ] = ( char ) ( c[ i ] ^ ( seed + i * 7 ) % 255 );

            return new string( c );
        }

        /// <summary>
        /// Does the same computation as Unscramble; BuildLayout uses it for widget texts.
        /// </summary>
        private static string UnscrambleLabel( string text , string key )
        {
            var seed = ( char )( key[ 0 ] + key[ 1 ] + key[ 2 ] + key[ 3 ] );
            var chars = text.ToCharArray();

            for ( var index = 0; index < chars.Length; index++ )
                chars[ index ] = ( char ) ( chars[ index ] ^ ( seed + index * 7 ) % 255 );

            return new string( chars );
        }

        /// <summary>
        /// SelectedRow is -1 when nothing is selected, and in that case the select button is
        /// disabled and the description is left as it was. Otherwise the importer's section of
        /// descriptionText is shown and the select button's label is set.
        /// </summary>
        private void OnImporterSelectionChanged( object sender , System.EventArgs e )
        {
            selectButton.Sensitive = importerList.SelectedRow != -1;

            if ( importerList.SelectedRow != -1 )
            {
                // The search key is the importer's name property wrapped in two fixed pieces. The
                // ordinal comparison matches character by character, without culture rules.
                var idx = descriptionText.IndexOf( Unscramble( "¶\u0089" , "A\u0006»\u0099N" ) + importers[ importerList.SelectedRow ].__x_____x___xxxx___x__xx + Unscramble( "âå" , "yeæ\u0003´GÕÁ\u00A0Þ²\u001FÝH$" ) , System.StringComparison.Ordinal );

                if ( idx != -1 )
                {
                    // The section starts at the marker itself, so the shown text includes its own
                    // heading.
                    var sub = descriptionText.Substring( idx );

                    if ( sub.IndexOf( Unscramble( "*3(1" , "ÝÒÓ\u0082Á£\r" ) , System.StringComparison.Ordinal ) != -1 )
                        sub = sub.Substring( 0 , sub.IndexOf( Unscramble( "ðÙÖß" , "" ) , System.StringComparison.Ordinal ) );

                    // Trailing newlines are removed so that the description view does not end in
                    // blank lines.
                    sub = sub.TrimEnd( new[] { '\n' } );

                    descriptionView._xxx_xx__x___x_x_x____x._x___x____x_xx__xx_xxx_x._xxx_xxxxx__xx_x_x_x___( descriptionView._xxx_xx__x___x_x_x____x._x___x____x_xx__xx_xxx_x._xxxxx__x_x_xx_xx_ , sub );
                }

                // Sets one label, which the next statement replaces for every importer except the
                // folder type; OnSelectClicked opens a folder picker for that type.
                selectButton.Label = WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText( Unscramble( "" , "Ñ>9¡ºT:À¾" ) , 0 , false );

                if ( !( importers[ importerList.SelectedRow ] is _x_x_xxx_xxx_x_x____xxxx ) )
                    selectButton.Label = WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText( Unscramble( "" , "" ) , 0 , false );
            }
        }

        /// <summary>
        /// When merging, the user must confirm first. After that the controls are locked and either
        /// ImportIntoCurrentThought or RunImport starts.
        /// </summary>
        private void OnImportClicked( object sender , System.EventArgs e )
        {
            if ( mergeIntoCurrent )
            {
                var notCreateSub = WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText( Unscramble( "|08'5\u000FF,\u0017\u0013çîþ" , "" ) , 0 , false );

                string ques;

                // The Mac branch and the other branch build differently worded questions and list
                // their answer buttons in opposite order. Both pass the file name and the current
                // brain's name as arguments. The answer is compared to the notCreateSub text, so
                // the button order does not change the outcome.
                if ( WelreLio._____x__x__x__xxx_______.____x__xxxxxxx__xxxx_.IsMac )
                    ques = _x_xx__xx__x_xxx___x_xx_.Dialogs.Ask(
                            WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText( Unscramble( "" , "" ) , 0 , false ) ,
                            WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText( Unscramble( "ÕÎÚÞÊË\u0082¤µ·\u008D\u008EÞ\u00A0\u009Ftc}uE`]GQ78:4\u0006<\03\u0005íøæðÎÀìÇÝª¤" , "\r\u000F\u0012néÉ" ) ,
                                new[] { Path.GetFileName( sourcePath ) , viewContext._xx_x_xx___xx____xxxxx._______xx__xxx__xxx__x } ) ,
                            new[] { WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText( Unscramble( "" , "\u001Flôð²Ì5Ô" ) , 0 , false ) , notCreateSub }
                        );
                else
                    ques = _x_xx__xx__x_xxx___x_xx_.Dialogs.Ask(
                            WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText( Unscramble( "" , "¦zòÕO" ) , 0 , false ) ,
                            WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText( Unscramble( "êÇÁ×Í²\u0089½º\u008E\u0086\u0097Ù©g\u007FzrLNyZN*>'3\u000F\u000F;\u00198üâáíÉÉÉ÷Î¢£¿" , "!hHÑÔßàáÑ" ) ,
                                new[] { Path.GetFileName( sourcePath ) , viewContext._xx_x_xx___xx____xxxxx._______xx__xxx__xxx__x } ) ,
                            new[] { notCreateSub , WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText( Unscramble( "èÅßÙÏ°\u008F»¸\u008C\u0088\u0089Ûµi{}kTe[AH,$" , "óßåçvÕ\u0015«N/Hl\u0018" ) , 0 , false ) }
                        );

                // A null answer, which comes from dismissing the question, aborts just like
                // choosing notCreateSub. Nothing has been disabled yet at this point.
                if ( ques == null || ques == notCreateSub )
                    return;
            }

            // Locks the import button and both radios, so the target cannot change once the import
            // has started.
            importButton.Sensitive = false;
            newBrainRadio.Sensitive = false;
            currentBrainRadio.Sensitive = false;

            ReportProgress( WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText( Unscramble( "ØõïÉßÀÿ«¨¼¸¹Ë¿\u0087\u009Bp}yyylACU3<" , "" ) , 0 , false ) , 0 );

            // Only the importer type built with viewContext goes through ImportIntoCurrentThought,
            // and only when merging. Every other case, including that importer into a new brain,
            // goes through RunImport.
            if ( mergeIntoCurrent && selectedImporter is _x__xx__xx_x_x_x_x___x_x )
            {
                ImportIntoCurrentThought();
            }
            else
            {
                RunImport();
            }
        }

        /// <summary>
        /// On a background task, gets a thought from viewContext for the current operation and a
        /// new Guid. It then calls a second viewContext method with the current brain's id and that
        /// thought, and handles the outcome on the UI thread.
        /// </summary>
        private void ImportIntoCurrentThought()
        {
            _____x__x__x_xx___x_x_.__xx___x_____xxx_xx__xx_.EnableExceptionLogging( System.Threading.Tasks.Task.Run( delegate
            {
                var thought = viewContext.__xx__xxx__xxx___x_( operationId , System.Guid.NewGuid() );

                var result = viewContext._xx_x__x__x_x_x_xx_xxxx( ( ( _x_x___xxxx__xxx__xx__x ) viewContext._xxxx_xx____x_xxx_xx ).Id , thought , true , false );

                // On failure, the method reports a message and returns without closing. The dialog
                // stays open with its import controls still disabled.
                if ( result._x_xx_x______xxxxx__x___() )
                {
                    ReportProgress( WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText( Unscramble( "" , "\u0080´Uf¢%ë]g²~\u0095P\u0011" ) , 0 , false ) , 0 );
                    return;
                }

                // The dialog, the move and Close all touch UI objects, so this part runs on the
                // application thread.
                Application.ExecuteOnApplicationThread( delegate
                {
                    if ( result.Item._xxxx__x_x_x_x_xxxx_x__x )
                    {
                        var dialog = new _x_xxx_x_x__xxxx__x__x_( result.Item );

                        // RunModal blocks until the dialog closes. When its property is null
                        // afterwards, no move is made.
                        dialog.RunModal( DesktopMainWindow.Current );

                        if ( dialog._x___x_xxx__xx__x_____x_ != null )
                        {
                            var moveResult = viewContext._xx__x_xx____xx__x__( result.Item._x__xxx_xx_x_xx_____xx__ , dialog._x___x_xxx__xx__x_____x_ , true );

                            if ( moveResult._x_xx_x______xxxxx__x___() )
                                ReportProgress( WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText( Unscramble( "" , "" ) , 0 , false ) , 0 );
                            else
                                ReportProgress( WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText( Unscramble( "" , "" ) , 0 , false ) , 0 );
                        }
                    }
                    else
                    {
                        ReportProgress( WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText( Unscramble( "\t*>:.\u0017D2\u0017\u0012öáñïÇ" , "'$×\u001D\u009Bþ" ) , 0 , false ) , 0 );
                    }

                    // Runs on both branches, and OnClosed then cancels the tokens and finishes the
                    // progress item.
                    Close();
                } , true );
            } , importCancellation.Token ) );
        }

        /// <summary>
        /// On a background task, passes operationId, values from analysisResult, the new brain's id
        /// and path, an optional thought id, the importer's property, the import token, and
        /// ReportProgress as the progress callback to the import service. It then reports the
        /// outcome, writes a report, and finishes on the UI thread.
        /// </summary>
        private void RunImport()
        {
            _____x__x__x_xx___x_x_.__xx___x_____xxx_xx__xx_.EnableExceptionLogging( System.Threading.Tasks.Task.Run( delegate
            {
                // Null means no merge target. It is set only when merging into the current brain.
                WelreLio._____x__x__x__xxx_______.__x___x_x__x_x_xx_x_x_? thoughtId = null;

                if ( mergeIntoCurrent )
                    thoughtId = DesktopMainWindow.CurrentBrain._xx_x_xx___xx____xxxxx._xxxx__x__x_x_x_______x_;

                var result = importService._x_x_____xx___x_x_xxxxx( operationId , analysisResult._x_xxx____x_xxx__xx_xx_x , newBrainId , newBrainPath , thoughtId , analysisResult._x_x____xxx_x____xx__ , selectedImporter._____x_x_x__xx_x_x__x_x , analysisResult._xxxx_xxx_xxxx_x__xxxxxx , importCancellation.Token , ReportProgress );

                if ( result._x_xx_x______xxxxx__x___() )
                {
                    // FirstOrDefault returns null when the error list is empty, and ?? turns that
                    // into an empty message.
                    ReportProgress( result.Errors.FirstOrDefault() ?? "" , 0 );
                    return;
                }

                ReportProgress( WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText( Unscramble( "" , "TÈ2I¹xybx" ) , 0 , false ) , 0 );

                #region Children

                // The report is written here on the background task, and only when the import
                // returned at least one item.
                if ( result.Item.Count > 0 )
                    WriteImportReport( result.Item , sourcePath );

                #endregion

                Application.Invoke( delegate
                {
                    // Copies the values used by the dialogs that follow, since Close runs before
                    // them.
                    var oldDBId = analysisResult._x_xxx____x_xxx__xx_xx_x;
                    var newDBId = newBrainId;
                    var all = result.Item;
                    Close();

                    if ( all.Count > 0 )
                    {
                        // Shows the item count, formatted with a format string, as the message's
                        // single argument.
                        _x_xx__xx__x_xxx___x_xx_.Dialogs.ShowMessage(
                            WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText( Unscramble( "E~jNZ[rT%'=>N\"\u001C\u0007\u0013ñùÕýëÃÎÀÞ¦\u008D¥¥·\u008B\u008Bº\u0097rfbc" , "" ) , 0 , false ) ,
                            WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText( Unscramble( "¸\u0095ph|aXJK]WXh\u0008&)\r\u001B\u00033\u001BñéðîÄÌëÃÏ\u00AD¥µ\u0090\u008D\u0097\u0081\u0087\u0088" , "â¥óu\u0001\u008A" ) , 1 , new[] { all.Count.ToString( Unscramble( "ºË" , "" ) ) } ) );
                    }

                    // The offer to open the result only appears for an import into a new brain.
                    // The open step runs when the answer equals the text held in no.
                    if ( !mergeIntoCurrent )
                    {
                        var no = WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText( Unscramble( "[USZZRm\u0005!=1" , "û¡¡Ù|´ö" ) , 0 , false );
                        var mergeSub = WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText( Unscramble( "" , "¿È=ÔQY\u0085´³" ) , 0 , false );

                        if ( _x_xx__xx__x_xxx___x_xx_.Dialogs.Ask(
                                 WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText( Unscramble( "ð\u00AD·¡§¨§\u0083\u0090\u0094o` \\qSECL|) $7\u0007\u001D\u0015" , "\u0093æ\u0087·" ) , 0 , false ) ,
                                 WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText( Unscramble( "°lx`di`BSU/ `\u00113:\u0005\u0004/\u001EèùÀôíÙÕÙü·\u00ADº´" , "2b«¹" ) , 0 , false ) , new[] { no , mergeSub } ) == no )
                        {
                            // Searches the entries listed for newDBId for the one whose id equals
                            // the analysis result's id. Find returns null when none matches, and
                            // then nothing is opened.
                            var target = _x_xx__xx__x_xxx___x_xx_._x_x_xx___x_xx_xxxx_x__x._xx_x_xxx__xx_xxxx__xx_( newDBId , true , true , false ).Find( brainEntry => brainEntry.____xxx______x_xx______x == oldDBId );

                            if ( target != null )
                            {
                                // Picks one of three ways to open the target: the window method
                                // when a static window property is set, a new tab when only a
                                // current window exists, or a static method when there is no
                                // current window.
                                if ( DesktopMainWindow.Current != null )
                                {
                                    if ( DesktopMainWindow._x_x_xx__xxxxxxxxxxxxx_x != null )
                                    {
                                        DesktopMainWindow.Current._____xx__x_xx_x_x___xxx_( target );
                                        return;
                                    }

                                    DesktopMainWindow.Current.OpenTab( target , null , newDBId , true );
                                    return;
                                }

                                DesktopMainWindow.__xxxx_x_xxxxxxx__x_x___( target );
                            }
                        }
                    }
                } , true );
            } , importCancellation.Token ) );
        }

        /// <summary>
        /// Builds a plain-text report and writes it to a file in a directory obtained from a static
        /// method. The report holds a header line with the entry assembly version, a
        /// platform-dependent value and a static value, then a UTC timestamp, the source path, a
        /// fixed text block, and one line per item.
        /// </summary>
        private void WriteImportReport( List<___x__x_x_xxx___xx___x_x> items , string sourceFile )
        {
            System.Text.StringBuilder report = new System.Text.StringBuilder();

            var dbVer = WelreLio._____x__x__x__xxx_______.____x__xxxxxxx__xxxx_.IsWindows ? Unscramble( "" , "íÙ¸Ê¥$r" ) : Unscramble( "íæíÚÏ" , "ÚSÂ\u008F\u0081" );

            // Version?. yields an empty piece instead of throwing when the assembly name has no
            // version.
            report.Append(
                Unscramble( "\n\r\t1\u0008àáá¶" , "-óöF\ns\u009C¾v*WÂÏËí" ) + System.Reflection.Assembly.GetEntryAssembly().GetName().Version?.ToString() + Unscramble( "`" , "" ) +
                dbVer + Unscramble( "Þ+-" , "" ) + _xx_x_x______x____xx__.__xx_x_x__xx_xx_x__x_x_ + System.Environment.NewLine );

            report.Append( System.DateTime.UtcNow.ToString( Unscramble( "" , "\u0094\u0093ºùeÅ" ) ) + System.Environment.NewLine );
            report.Append( Unscramble( "0\u000Eñåãë¿ÂØÆÒ¬®ð¾³\u0095\u0083\u0081\u008E\"obxs\u0005" , "ÚL1\u001Dd:§\u0016Fµ/X" ) + sourceFile + System.Environment.NewLine );
            report.Append( Unscramble( "Ùüþ\u0082ÏßÛÒª»º´\u0086È\u0080\u0094\u0097`ogi\u0001K@CQ k<6\u0014G\u000C\u0010\\êäâýíÒÈÐ\u009B¦¼¢¾°\u0082Ì\u0087\u0092g)yznJ^G\u001A1: 58\u0017\u0018\\YÔïçæ¼ÎËÈ\u0098Ý£í°®\u0087É\u0084\u0098Þg-diMK\\RSe%=z\u0015\0\nV\u000EëþàúÅ\u0087ÊÔÈ¢ä" , "Ç^Ã£\u000EÚÇ" ) + System.Environment.NewLine );

            foreach ( var drop in items )
            {
                string entryName;
                string entryType = "";

                // Only the two listed types supply a type name; any other item keeps an empty
                // entryType.
                if ( drop is _xx_xxxx_x___x__x_x_xx__ )
                    entryType = ( ( _xx_xxxx_x___x__x_x_xx__ ) drop ).Name;
                else if ( drop is ThoughtLink )
                    entryType = ( ( ThoughtLink ) drop ).Name;

                entryName = drop.GetType().Name;

                // Every item is cast to _x_x___xxxx__xxx__xx__x to read its Id, so an item of any
                // other type throws an InvalidCastException.
                string entryId = ( ( _x_x___xxxx__xxx__xx__x ) drop ).Id.ToString();

                // Without a type name, a line is the id, a separator and the class name. With one,
                // the type name follows inside further fixed pieces.
                report.Append( ( string.IsNullOrEmpty( entryType ) ? entryId + Unscramble( "\u0018\u001B" , "\nMa{@eÐñ+E" ) + entryName : entryId + Unscramble( "ÄÏ" , "Ü£ótïº5û" ) + entryName + Unscramble( "âõþ" , "\u0005=\u0085\u0007`2È\"±\"!CIY" ) + entryType + Unscramble( "«" , "]ðáYQPx" ) ) + System.Environment.NewLine );
            }

            var directory = _x_xx__xx__x_xxx___x_xx_._x____xxx_x__xxxxxx___.__xxxx_x_x_x_xxxx_x_();

            // CreateDirectory does nothing when the directory already exists, so repeated reports
            // share it.
            System.IO.Directory.CreateDirectory( directory );

            // The file name comes from a format string applied to the current UTC time.
            System.IO.File.WriteAllText( Path.Combine( directory , string.Format( Unscramble( "" , "ËñÕG\u0086=\\" ) , System.DateTime.UtcNow ) ) , report.ToString() );
        }

        /// <summary>
        /// Commits the highlighted importer, builds its extension filters, and shows a folder
        /// picker or a file picker. A cancelled picker returns with sourcePath empty and the state
        /// unchanged.
        /// </summary>
        private void OnSelectClicked( object sender , System.EventArgs e )
        {
            // Needs a selected row. The select button is enabled only when a row is selected, and
            // the double-click path checks that too.
            selectedImporter = importers[ importerList.SelectedRow ];
            var dialogFilters = new List<string>();

            foreach ( var ext in selectedImporter._x__x_xxx___x_xx_x_xx )
            {
                // On Mac each extension is passed as it is; on other platforms a fixed prefix is
                // added to it.
                var justExt = WelreLio._____x__x__x__xxx_______.____x__xxxxxxx__xxxx_.IsMac ? ext : Unscramble( "KF" , "" ) + ext;
                dialogFilters.Add( justExt );
            }

            // Cleared before the picker opens, so a cancelled pick leaves no path behind and the
            // radio handler will not start an analysis.
            sourcePath = "";

            if ( selectedImporter is _x_x_xxx_xxx_x_x____xxxx )
            {
                var folderDialog = new SelectFolderDialog( WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText( Unscramble( "" , "Ë?\u000F\u0091´û¼È5§F'" ) , 0 , false ) );
                folderDialog.Multiselect = false;

                if ( !folderDialog.Run( DesktopMainWindow.Current ) )
                    return;

                sourcePath = folderDialog.Folder;
            }
            else
            {
                var fileDialog = new OpenFileDialog( WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText( Unscramble( ")\n\u001E\u001A\u000E÷ÎøùóÉÊ\u009Aè§¥µ´ª£\u0085\u009F\u009FF`q{qBxZN--" , "" ) , 0 , false ) ) ;

                // A single filter built from all the importer's extensions is added and made
                // active.
                fileDialog.Filters.Add( new FileDialogFilter( Unscramble( "" , "" ) , dialogFilters.ToArray() ) );
                fileDialog.ActiveFilter = fileDialog.Filters[ 0 ];
                fileDialog.Multiselect = false;

                if ( !fileDialog.Run( DesktopMainWindow.Current ) )
                    return;

                sourcePath = fileDialog.FileName;
            }

            // The entry shows only the file name, while the full path stays in sourcePath for the
            // analysis.
            pathEntry.Text = Path.GetFileName( sourcePath );
            StartAnalysis();
        }

        /// <summary>
        /// Sets the Analyzing state on the UI thread, then does the work on a background task.
        /// There it computes the target ids, creates a new operationId and progress item, and runs
        /// the analysis service. It ends by setting Analyzed or Failed and updating the widgets.
        /// </summary>
        private void StartAnalysis()
        {
            state = WindowState.Analyzing;

            UpdateState();

            importButton.Sensitive = false;

            // Must come before the task starts, because the task sets a fresh operationId and
            // progressItem; clearing after that would wipe them.
            ClearProgress();

            _____x__x__x_xx___x_x_.__xx___x_____xxx_xx__xx_.EnableExceptionLogging( System.Threading.Tasks.Task.Run( delegate
            {
                try
                {
                    System.Guid thoughtBrainId;

                    // When merging, both ids come from the current brain; otherwise both are
                    // Guid.Empty.
                    if ( mergeIntoCurrent )
                    {
                        targetThoughtId = DesktopMainWindow.CurrentBrain._xx_x_xx___xx____xxxxx.____xxx______x_xx______x;
                        thoughtBrainId = ( ( _x_x___xxxx__xxx__xx__x ) DesktopMainWindow.CurrentBrain._xxxx_xx____x_xxx_xx ).Id;
                    }
                    else
                    {
                        targetThoughtId = System.Guid.Empty;
                        thoughtBrainId = System.Guid.Empty;
                    }

                    operationId = System.Guid.NewGuid();
                    // Created with both enum arguments cast from 0 and tagged with this
                    // operation's id. ReportProgress calls made before this point are ignored.
                    progressItem =
                        WelreLio._____x__x__x__xxx_______.__xx__x_x__x_xxx_x____x_._xx_xx___x_x_xx__xxxxx__( "" , ( WelreLio._____x__x__x__xxx_______.__xx__x_x__x_xxx_x____x_._xx__x__xxxxxxx_xxxx__x )0 , ( WelreLio._____x__x__x__xxx_______.NotificationPriority )0 );
                    progressItem.___x_x_xxx_xx__x___xxx__ = operationId;
                    analysisResult =
                        _x_xx__xx__x_xxx___x_xx_.Services._x_x_xxxx__xxx____x_xxxx<
                        WelreLio._____x__x__x__xxx_______._x_xx__x_x_x_xx_______x_._xxxx____x_x_x___x___.___xxx____x_x_xx_xx__xxx
                        >().__x_xxx_x_x_x_x___xx__
                        (
                            selectedImporter,
                            sourcePath,
                            operationId,
                            newBrainId,
                            mergeIntoCurrent,
                            targetThoughtId,
                            thoughtBrainId,
                            analysisCancellation.Token,
                        ( message )
                        =>
                        {
                            // Every analysis message is reported with a percent of -1.
                            ReportProgress( message , -1 );
                        }
                        );

                    // Shows the result's summary text as the last analysis message.
                    ReportProgress( analysisResult.____x_xx_____x_xxx_x__x , -1 );
                }
                catch ( System.Exception ex )
                {
                    // Logs the full exception and shows the user a fixed text followed by the
                    // exception message.
                    Log.__x__x__xx__x_xx_x_xx_x_( WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(
                        Unscramble( "mQ#5$>\u0001\u001D\u0015\u0013^ãíúöÔÚÊ\u0096Ù±¹»·\u0087Ç\u0087\u0098\u008Ckyf9CH@CY19871\\M" , "ý\u009E\u001F|Üßl>ÕXp" ) + $"{ex}" ) );
                    ReportProgress(
                        WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText( Unscramble( "" , "" ) , 0 , false ) +
                        System.Environment.NewLine + ex.Message , -1 );
                }

                // A null analysisResult makes ?. give null, and == true turns that into Failed.
                state =
                    analysisResult?._x_xx_xx__x____xx__x_x_x == true
                        ? WindowState.Analyzed
                        : WindowState.Failed;

                // The widgets may only change on the UI thread, so this action is queued through
                // Application.Invoke. The import button is enabled here, and UpdateState decides
                // whether it is visible.
                System.Action _ = () =>
                {
                    importButton.Sensitive = true;
                    UpdateState();
                };

                Application.Invoke( _ , true );
            } , analysisCancellation.Token ) );
        }

        /// <summary>
        /// Cancels both token sources so that running tasks see the cancellation, and finishes the
        /// progress notification. It then calls a method on descriptionView before the base handler
        /// runs.
        /// </summary>
        protected override void OnClosed()
        {
            analysisCancellation.Cancel();
            importCancellation.Cancel();

            ClearProgress();

            descriptionView._x___xx__x_____x_x____();

            base.OnClosed();
        }

        private void OnCancelClicked( object sender , System.EventArgs e ) { Close(); }

        /// <summary>
        /// Resets operationId, then sets the item's enum value to 1 and shows it one last time.
        /// Dropping the reference makes later ReportProgress calls do nothing.
        /// </summary>
        private void ClearProgress()
        {
            operationId = System.Guid.Empty;

            if ( progressItem != null )
            {
                progressItem._xxx___xx_xx_xxx___xx_xx = ( WelreLio._____x__x__x__xxx_______.__xx__x_x__x_xxx_x____x_.
                    _xx__x__xxxxxxx_xxxx__x )1;
                _x_xx__xx__x_xxx___x_xx_.Dialogs.ShowNotification( progressItem );
                progressItem = null;
            }
        }

        /// <summary>
        /// Called from background tasks and passed to the import service as its callback. It
        /// updates the shared item's message and percent and shows it again.
        /// </summary>
        private void ReportProgress( string message , int percent )
        {
            if ( progressItem == null )
                return;

            progressItem.__xx__x_xxx_x_x_xx___x__ = message;
            progressItem.__xxxx___x_x__xx_____x_x = percent;
            _x_xx__xx__x_xxx___x_xx_.Dialogs.ShowNotification( progressItem );
        }

        /// <summary>
        /// Creates the radio buttons at the top and a middle row with the importer list on the left
        /// and the path, preview and description on the right. It then adds the footer buttons and
        /// selects the first list row.
        /// </summary>
        private void BuildLayout()
        {
            Title = WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText( UnscrambleLabel( "" , "\u0012h\u0011&/Äz¡" ) , 0 , false );

            Width = 550;
            Padding = 0;

            var content = new VBox();
            Content = content;

            #region headerVB

            var header = new VBox();
            header.Margin = 15;
            header.MarginBottom = 0;

            content.PackStart( header );

            #region Radio Buttons

            newBrainRadio = new ____x_x__x____xxxxxx_x__( WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText( UnscrambleLabel( "lACU3<\u000B?<\u0008\u0004\u0015WÃõëôèÆäÔÏý´¬½µ" , "\u0094;\u0083Ñ" ) , 0 , false ) );
            var createWorkspace = WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText( UnscrambleLabel( "\0='1\u0017\u00187\u0013àäàñ³åÏÖí¯\u0085¼´µ\u008D¤\u009Eºrfg{" , "\u001E½}ïq³rá8y½z\u0007" ) , 0 , false );

            // The merge option is available only when viewContext and both of its members are
            // non-null and the static flag is set.
            var enableUpdate = viewContext != null && viewContext._xx_x_xx___xx____xxxxx != null && viewContext._xxxx_xx____x_xxx_xx != null && _x_xx__xx__x_xxx___x_xx_._x_x____xxx_xxxx___x__;

            if ( enableUpdate )
            {
                createWorkspace = WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText( UnscrambleLabel( "" , "" ) , new[] { viewContext._xx_x_xx___xx____xxxxx._______xx__xxx__xxx__x , viewContext._xxxx_xx____x_xxx_xx.Name } );
            }

            // When the static flag is false, extra text is added after a separator to the option's
            // label.
            if ( !_x_xx__xx__x_xxx___x_xx_._x_x____xxx_xxxx___x__ )
            {
                createWorkspace = createWorkspace + UnscrambleLabel( "\n" , "(z«Û½" ) + WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText( UnscrambleLabel( "Ø×ÉÖÿ¥¡»¿²\u008AÅ½\u0097mqFxILNpK!. \u0005.\u000C" , "" ) , 0 , false );
            }

            newBrainRadio.Active = true;

            currentBrainRadio = new ____x_x__x____xxxxxx_x__( createWorkspace )
            {
                WidthRequest = 500
            };

            currentBrainRadio.Sensitive = enableUpdate;
            currentBrainRadio.Active = false;

            // Sharing one group makes the two radios exclusive, and only the group raises the
            // change event.
            currentBrainRadio.Group = newBrainRadio.Group;

            header.PackStart( newBrainRadio );
            header.PackStart( currentBrainRadio );

            // The target ids depend on mergeIntoCurrent, so a change clears the old progress and
            // re-runs the analysis, but only if a source has been chosen.
            newBrainRadio.Group.ActiveRadioButtonChanged +=
                delegate
                {
                    ClearProgress();

                    mergeIntoCurrent = newBrainRadio.Group.ActiveRadioButton == currentBrainRadio;

                    if ( sourcePath != "" )
                        StartAnalysis();
                };

            #endregion

            #endregion

            #region midVB

            var mid = new HBox();

            content.PackStart( mid );

            var left = new VBox();
            // With Width set to 550 above, each half requests 275.
            left.WidthRequest = Width / 2;
            left.Margin = 15;

            mid.PackStart( left );

            var right = new VBox();
            right.WidthRequest = Width / 2;
            right.Margin = 15;
            right.MarginLeft = 0;

            mid.PackStart( right );

            #region listbox

            importerList = new _xx__xxxx_xx_x_________();
            importerList.HeightRequest = 220;

            // Rows are added in the same order as the importers list. Each row is the importer's
            // name and a separator, followed by its extensions wrapped in fixed text when the
            // array is not empty.
            for ( var i = 0 ; i < importers.Count ; i++ )
            {
                var properties = importers[ i ]._x__x_xxx___x_xx_x_xx.Length != 0 ? UnscrambleLabel( "&;" , "" ) + string.Join( UnscrambleLabel( "\u000B\u000E" , "" ) , importers[ i ]._x__x_xxx___x_xx_x_xx ) + UnscrambleLabel( "%" , "" ) : "";

                var name = importers[ i ].__x_____x___xxxx___x__xx + UnscrambleLabel( "¸" , "\u0097pé¦º½\u0008" ) + properties;

                importerList.Items.Add( name );
            }

            left.PackStart( importerList , true );

            importerList.SelectionChanged += OnImporterSelectionChanged;

            // Treats a press as a double click when MultiplePress is 2 or when it comes within 0.5
            // s of the previous press. For example, presses at 0.0 s and 0.3 s trigger selection,
            // while presses at 0.0 s and 0.7 s do not. lastPressTime is updated on every press.
            importerList.ButtonPressed +=
                ( sender , args ) =>
                {
                    // Presses are ignored while the list is disabled, which is every state except
                    // ChooseSource.
                    if ( !importerList.Sensitive )
                        return;

                    if ( args.MultiplePress == 2 || lastPressTime.HasValue && System.DateTime.Now - lastPressTime.Value < System.TimeSpan.FromSeconds( 0.5 ) )
                    {
                        if ( selectButton.Sensitive )
                            OnSelectClicked( null , null );

                        args.Handled = true;
                    }

                    lastPressTime = System.DateTime.Now;
                };

            #endregion

            #region path

            pathBox = new HBox();
            right.PackStart( pathBox );

            var pathLabel = new ______x_x_xxx______x__x( WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText( UnscrambleLabel( "" , ">^K\u0012\u0015" ) , 0 , false ) );
            pathBox.PackStart( pathLabel );

            pathEntry = new __x_xxx__x__x_x__xxxxx_x();
            pathEntry.PlaceholderText = UnscrambleLabel( "\t!u:\n\u0006\u0014X\u000CãáñøÖÌÔ" , "Æ ä{\u0018ë" );

            if ( WelreLio._____x__x__x__xxx_______.____x__xxxxxxx__xxxx_.IsMac )
            {
                pathEntry.MarginTop = 5;
                pathEntry.MarginBottom = 7;
            }

            // Read-only, because only SetFile and OnSelectClicked set its text.
            pathEntry.ReadOnly = true;

            pathBox.PackStart( pathEntry , true );

            #endregion

            #region desc

            // The preview is bound to newBrainId.
            brainPreview = new WelreLio._xxxx__x_xxx_x_x_x___x__.__xxx___xxx____xxx____xx._x_xx___x___x__x_x__x__x( newBrainId , viewContext , false , false , 8 , null );
            brainPreview.HeightRequest = 178;
            brainPreview.WidthRequest = 225;

            right.PackStart( brainPreview , true , false );

            #endregion

            #endregion

            #region bottomVB

            // ReSharper disable once JoinDeclarationAndInitializer
            HBox footer;

            footer = new HBox { MarginRight = 15 , MarginBottom = 15 };
            content.PackStart( footer );

            cancelButton = new _xxx___x__xx_xx_xxxxx_xx( WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText( UnscrambleLabel( "=óùàôÌ\u0087óÖÐ¦©¿" , "%â\u000Ei[EÙj£" ) , 0 , false ) );
            importButton = new _xxx___x__xx_xx_xxxxx_xx( WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText( UnscrambleLabel( "" , "iÓ\u001Bòy" ) , 0 , false ) );
            selectButton = new _xxx___x__xx_xx_xxxxx_xx( WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText( UnscrambleLabel( "'\u0018\u000CìøåÜöÇÁÛÜì\u009Aµ»»\u0086\u0098µ\u0095nmue" , "|Íö-æ|éÛÙ\u00AD\u008EÁ" ) , 0 , false ) );

            _xx_xx_xx_x__x_x___x_xxx.___x_x___xx____xx__x_xxx( new Widget[] { cancelButton , importButton , selectButton } );

            // PackEnd places the first widget it packs at the far right. On Mac the buttons read
            // Cancel, Select, Import from left to right, and elsewhere they read Import, Select,
            // Cancel.
            if ( WelreLio._____x__x__x__xxx_______.____x__xxxxxxx__xxxx_.IsMac )
            {
                footer.PackEnd( importButton );
                footer.PackEnd( selectButton );
                footer.PackEnd( cancelButton );
            }
            else
            {
                footer.PackEnd( cancelButton );
                footer.PackEnd( selectButton );
                footer.PackEnd( importButton );
            }

            cancelButton.Clicked += OnCancelClicked;
            importButton.Clicked += OnImportClicked;
            selectButton.Clicked += OnSelectClicked;

            // Stays hidden until UpdateState shows it in the Analyzing and Analyzed states.
            importButton.Visible = false;
            #endregion

            #region logVB

            // The platform creates the widget and returns its view through the out parameter,
            // which OnImporterSelectionChanged and OnClosed use later.
            Widget log = _x_xx__xx__x_xxx___x_xx_.Platform._x_x_xx_x__xx_x___x_x( Ixlerio.__xx__xxxx_x_____xxxxxx.Compact , true , out descriptionView );
            ___xxx__xx_____x_x_xxxxx.______x___xxx_xx________( descriptionView._xxx_xx__x___x_x_x____x );
            descriptionView._xxx_xx__x___x_x_x____x.__xx_xxx__x_xx_xx_xx_x( 5 , 5 , 5 , 5 );
            descriptionView._xxx_xx__x___x_x_x____x._xxx____x_x_____x_x_x_x();
            descriptionView._xxx_xx__x___x_x_x____x._x_xx__x_x_x_xx_x_x_xxx = 90;
            log.HeightRequest = 270;
            log.Margin = 1;


            descriptionBox = new HBox { BackgroundColor = GuiColors._x_xxxxx_xxxxx_x_x_xx___ };
            descriptionBox.PackStart( log , true );

            right.PackStart( descriptionBox );

            #endregion

            // Selecting the first row means a selection exists from the start.
            importerList.SelectRow( 0 );
        }

        /// <summary>
        /// ChooseSource shows the list, the select button and the description. Every other state
        /// disables the list and shows the path and preview instead. Only Analyzing and Analyzed
        /// show Import, so Stopped and Failed leave Cancel as the only footer action.
        /// </summary>
        private void UpdateState()
        {
            switch ( state )
            {
                case WindowState.ChooseSource:
                    importButton.Visible = false;
                    selectButton.Visible = true;

                    brainPreview.Visible = false;
                    descriptionBox.Visible = true;
                    pathBox.Visible = false;
                    importerList.Sensitive = true;

                    break;

                case WindowState.Analyzing:
                    importButton.Visible = true;
                    selectButton.Visible = false;

                    brainPreview.Visible = true;
                    descriptionBox.Visible = false;
                    pathBox.Visible = true;
                    importerList.Sensitive = false;

                    break;

                case WindowState.Analyzed:
                    importButton.Visible = true;
                    selectButton.Visible = false;

                    brainPreview.Visible = true;
                    descriptionBox.Visible = false;
                    pathBox.Visible = true;
                    importerList.Sensitive = false;

                    break;

                case WindowState.Stopped:
                    importButton.Visible = false;
                    selectButton.Visible = false;

                    brainPreview.Visible = true;
                    descriptionBox.Visible = false;
                    pathBox.Visible = true;
                    importerList.Sensitive = false;

                    break;

                case WindowState.Failed:
                    importButton.Visible = false;
                    selectButton.Visible = false;

                    brainPreview.Visible = true;
                    descriptionBox.Visible = false;
                    pathBox.Visible = true;
                    importerList.Sensitive = false;

                    break;
            }
        }
    }
}
