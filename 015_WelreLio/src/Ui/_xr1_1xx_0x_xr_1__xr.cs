/*
 * Shows two windows: a small borderless busy window with a message and a spinner, and a
 * calendar-sync window where the user picks which linked calendar syncs with the current brain.
 * The sync window builds its widgets, gets a sync service for the brain's account, then loads
 * accounts on a background task and fills the list on the UI thread. It reloads when the
 * application is activated and after an account is authorized. The first row stands for no
 * calendar, and later rows map through rowCalendars to ids. A selection change asks for
 * confirmation, then enables or disables sync in the background, and selectedRow keeps the last
 * confirmed row.
 */
using System;
using System.Collections.Generic;
using Xwt;
using WelreLio.Client;
using WelreLio.Client.Calendars;
using WelreLio.Client.Results;
using WelreLio.Core;
using WelreLio.Core.Sync;
using WelreLio.Sys;
using WelreLio.Sys.Logging;

namespace WelreLio.UI
{
   /// <summary>
   /// Fixed-size window with no frame, holding a centred label above a centred spinner.
   /// </summary>
   public class BusyWindow : BrainWindow
   {
      public BusyWindow( string message )
      {
         Width = 300;
         Height = 170;
         Padding = 30;
         // No title bar or border, and the size cannot be changed, so the window only shows
         // progress.
         Decorated = false;
         Resizable = false;
         var content = new VBox();
         Content = content;
         content.PackStart( new BrainLabel( message )
         {
            HorizontalPlacement =  WidgetPlacement.Center
         } );
         content.PackStart( new BusySpinner
         {
            HorizontalPlacement = WidgetPlacement.Center,
            MarginTop = 20,
            WidthRequest = 30,
            HeightRequest = 30
         } );
      }

      /// <summary>
      /// Turns decoration back on, then runs the base window's close.
      /// </summary>
      public void Close()
      {
         Decorated = true;
         base.Close();
      }
   }
}

namespace WelreLio.UI
{
   /// <summary>
   /// The list has one text column. Selection is single, and a change of selection is only kept
   /// after the user confirms and the service call succeeds.
   /// </summary>
   public class CalendarSyncWindow : BrainWindow
   {
      private Button addAccountButton;
      private ListView calendarList;
      ListStore
calendarStore;
      private Label
messageLabel;

      /// <summary>
      /// Store row index of the last confirmed choice. Row 0 is the "no calendar" entry, and any
      /// other row is a key into rowCalendars.
      /// </summary>
      private int selectedRow;
      private CalendarSyncService calendarService;
      private Brain brain;

      /// <summary>
      /// The only column of calendarStore. It holds the display text of each row.
      /// </summary>
      private readonly DataField<string> nameField = new DataField<string>();

      /// <summary>
      /// Maps store row index to the authorization and calendar ids for that row. Row 0 has no
      /// entry, and the map is cleared and refilled together with calendarStore so the keys keep
      /// matching the rows.
      /// </summary>
      private Dictionary<
int, CalendarSyncWindow.
CalendarRow>
rowCalendars = new Dictionary<
int, CalendarSyncWindow.
CalendarRow>();

      /// <summary>
      /// BuildContent must run before RefreshCalendars, because the refresh writes into
      /// calendarStore, rowCalendars and messageLabel. calendarService must also be assigned first,
      /// because the background task calls it. The Activated subscription is removed in Dispose.
      /// </summary>
      public CalendarSyncWindow( Brain currentBrain )
      {
         brain = currentBrain;
         BuildContent( );
         calendarService = DesktopServices.
            CalendarServices.GetService(
               currentBrain.Account );
         RefreshCalendars( );
         Application.Activated += OnApplicationActivated;
      }

      /// <summary>
      /// Reads the first four characters of key and adds them into a char seed, wrapping at 16
      /// bits. Each text character is XORed with (seed + index * 7) % 255. For example, with seed
      /// 100, index 2 uses mask 114. The mask depends only on key and position, so running the
      /// method twice with the same key gives back the input.
      /// </summary>
      private static string Decode(
         string text, 
         string key )
      {
         var seed = (char) (
            key[0] +
            key[1] +
            key[2] +
            key[3] );
         char[] chars = text.ToCharArray( );
         for ( var index = 0;
               index < chars.Length;
               index++ )
         {
            // The % operator binds tighter than ^, so the mask is reduced to 0..254 before the
            // XOR.
            chars[index] = (char)
               ( chars[index] ^ ( seed + index * 7 ) % 255 );
         }
         return new string( chars );
      }

      /// <summary>
      /// Reloads the list each time the application becomes active, so it shows accounts and sync
      /// settings changed while the app was in the background.
      /// </summary>
      private void OnApplicationActivated(
         object sender,
         EventArgs e )
      {
         RefreshCalendars( );
      }

      /// <summary>
      /// Unhooks the Application.Activated handler, so a disposed window no longer receives the
      /// event or refreshes its widgets.
      /// </summary>
      protected override void Dispose(
         bool disposing )
      {
         Application.Activated -= OnApplicationActivated;
         base.Dispose(
            disposing );
      }

      /// <summary>
      /// Builds the layout top to bottom: the message label, the calendar list with its store, and
      /// the add-account button.
      /// </summary>
      private void BuildContent( )
      {
         this.Title = Translations.
            Translate(
               Decode(
                  "Âäõ÷ÍÎ\u009EðÑª«¿¿¢\u0089\u0083\u0093\u0093amaID\\[_S#8|\r\t\u0013\u0002\u0010",
                  "\u0081Î¬\u0089Ò}" ),
               0,
               false );
         Padding = new WidgetSpacing( 0 );
         VBox content = new VBox();
         Content = content;
         VBox
panel = new VBox( ) { Margin = 15 };
         content.PackStart( panel );
         messageLabel = new BrainLabel( Translations.
            Translate(
               Decode(
                  "NxysIJ\u001A|-&7;;&\r\u001F\u001FïìîäÎÁßÆÐ®\u00A0½û\u0090\u008C\u008B\u0095\u0091n`",
                  "" ),
               0,
               false ) );
         messageLabel.Wrap = WrapMode.Word;
         panel.PackStart( messageLabel );
         // The SelectionChanged handler is attached before any rows exist. OnSelectionChanged
         // returns early while the store is empty.
         calendarList = new ListView( ) { SelectionMode = SelectionMode.Single };
         calendarList.SelectionChanged += OnSelectionChanged;
         calendarList.WidthRequest = 400;
         calendarList.HeightRequest = 260;
         calendarStore = new ListStore( nameField );
         calendarList.DataSource = calendarStore;
         calendarList.Columns.Add(
            Decode(
               "\u0084°µº", 
               "²Äfìó"), 
            nameField );
         // The column title is hidden; the column is added only to bind nameField.
         calendarList.HeadersVisible = false;
         panel.PackStart( calendarList, expand: true );
         calendarList.SetFocus( );
         addAccountButton = new BrainButton( Translations.
            Translate(
               Decode(
                  "NxysIJ\u001A|-&7;;&\r\u001F\u001FïìîäÎÁßÆÐ®\u00A0½û\u0091\u0082\u0084\u0090\u009FeBvayQDPT~%.;.\u000C\u001D\u0003",
                  "TÅuzÉ<\u009F" ),
               0,
               false ) );
         panel.PackStart( addAccountButton );
         // Runs authorization for the brain's account with a browser prompt, then reloads the list
         // as soon as Authorize returns.
         addAccountButton.Clicked += delegate
         {
            CalendarAccountAuthorizer
authorizer = new CalendarAccountAuthorizer(
               brain.
                  Account );
            authorizer. Authorize(
               AuthorizationPrompt.Browser );

            RefreshCalendars( );
         };
      }

      /// <summary>
      /// Both service calls run on a thread-pool task handed to TaskHelpers.EnableExceptionLogging.
      /// All widget updates are posted back through Application.Invoke, because the widgets may not
      /// be touched from the worker thread.
      /// </summary>
      private void RefreshCalendars( )
      {

            TaskHelpers.
               EnableExceptionLogging( System.Threading.Tasks.Task.Run( new System.Action( ( ) =>
               {
                  ValueResult<List<CalendarAccount>>
accountsResult =
                     calendarService.
                        GetAccounts( );

                  // The id of the currently synced calendar is read together with the accounts, so
                  // the matching row can be preselected after the list is rebuilt.
                  string
currentCalendarId = calendarService.
   GetSyncSettings(
      brain.
         BrainId ).CalendarId;

                  Application.Invoke(
                  new System.Action(
                     ( ) =>
                     {
                        // When loading the accounts fails, the method shows a message, logs only
                        // the first error and returns, so the list keeps its old rows.
                        if (
                           accountsResult.
                              HasErrors( ) )
                        {
                           DesktopServices.Dialogs.
                              ShowMessage(
                                 Translations.
                                    Translate(
                                       Decode(
                                          "",
                                          "" ),
                                       0,
                                       false ),
                                 Translations.
                                    Translate(
                                       Decode(
                                          "LbeqW\u0002t_/-=?>!\u0019\0\u0016òÃëáýÊÆÂôÐ¡ª±¿",
                                          "" ),
                                       0,
                                       false ),
                                 Translations.
                                    Translate(
                                       Decode(
                                          "",
                                          "" ),
                                       0,
                                       false ) );
                           Log.Error(
                              LogFormatter.
                                    Format(
                                       Decode(
                                          "?ìÿýüñ\u0081Ù\u0094Ü§½ð´¿\u0089\u0089\u009D\u009Ec{c7rL_G\u0014a\u001A*7.\u000B\u0005HY",
                                          "" ) +
                                       accountsResult.
                                          Errors[0],
                                       Array.Empty<
object>() ),
                              101 );
                           return;
                        }

                        // Both collections are cleared together, because rowCalendars keys are row
                        // indices of calendarStore.
                        calendarStore.Clear( );
                        rowCalendars.Clear( );

                        bool
hasCalendars = false;
                        // The first row added after Clear gets index 0. That is the "no calendar"
                        // entry that selectedRow defaults to.
                        calendarStore.SetValue(
                           calendarStore.AddRow( ),
                           nameField,
                           Translations.
                              Translate(
                                 Decode(
                                    "¿jk}wx\u0008j[T%%5\u0014?\t\t\u001D\u001EàúÜóéÐÂÜÞ³é\u0080º\u008F\u009A\u0084\u0092\u0090rh`|fB^XWQ",
                                    "" ),
                                 0,
                                 false ) );
                        // Stays 0 unless a calendar id matches the current sync setting.
                        selectedRow = 0;

                        foreach (
                           CalendarAccount
account in
                              accountsResult.Item
                           )
                        {
                           string
email = account.EmailAddress;
                           foreach (
                              CalendarInfo calendar in
                                 account.Calendars )
                           {
                              // Rows are numbered after row 0 across all accounts. For example,
                              // accounts with 2 and 1 calendars give rows 1, 2 and 3, with
                              // rowCalendars keys 1 to 3.
                              int
row = calendarStore.AddRow( );

                              // The display text is the calendar summary and the account email
                              // joined with decoded fragments.
                              calendarStore.SetValue(
                                 row,
                                 nameField,
                                 calendar.Summary + 
                                    Decode( "32", "" ) + 
                                    email + 
                                    Decode( "E", "_\u008CÐ¯Ë" ) );

                              CalendarSyncWindow.
                                 CalendarRow entry = new ();

                              entry.AuthorizationId =
                                 account.OAuth2AuthorizationId;
                              entry.
                                 CalendarId = calendar.Id;
                              rowCalendars[row] = entry;

                              hasCalendars = true;
                              // object.Equals compares the ids as strings by value. If several
                              // calendars match, the last matching row wins.
                              if (
                                 Equals(calendar.Id, currentCalendarId) )
                              {
                                 selectedRow = row;
                              }
                           }
                        }

                        // Because selectedRow now equals the selected row, any SelectionChanged
                        // this raises returns early in OnSelectionChanged, so no confirmation is
                        // asked.
                        calendarList.SelectRow( selectedRow );

                        // The label text differs depending on whether at least one calendar row
                        // was added.
                        if ( hasCalendars )
                        {
                           messageLabel.Text = Translations.
                              Translate(
                                 Decode(
                                    "\u008F»¸\u008C\u0088\u0089Û»kduuEdOYY-.0*\u000C\u0003\u0019\0\u0012ìîã¹ÖÀÀÃî¤°»",
                                    "" ),
                                 0,
                                 false );
                        }
                        else
                        {
                           messageLabel.Text = Translations.
                              Translate(
                                 Decode(
                                    "MyvrJK\u001D}.'(:8'\n\u001E\u001CîãïçÏÆÞÅÑÑ¡¾ú\u0093\u0087\u0085\u0080£\u009B~yZtaH\\RP!-!)",
                                    "g\u008A!õ\u0081F" ),
                                 0,
                                 false );
                        }
                     } ),
                  true );
               } ) ) );
      }

      /// <summary>
      /// Turns a user's change of selection into a confirmed sync change. Each return path either
      /// keeps or restores selectedRow, so the list always ends up showing the confirmed choice.
      /// </summary>
      private void OnSelectionChanged(
         object sender,
         EventArgs e )
      {
         if (
            calendarList.DataSource.RowCount == 0 )
         {
            return;
         }

         // Selecting the already-confirmed row, including the programmatic reselects below, does
         // nothing.
         if (
            Equals(
               selectedRow,
               calendarList.SelectedRow ) )
         {
            return;
         }

         // A selection of -1 means no row is selected. The handler selects the confirmed row again
         // so that one row stays selected.
         if (
            Equals(
               calendarList.SelectedRow,
               -1 ) )
         {
            calendarList.SelectRow(
               selectedRow );
            return;
         }

         var
disableSync = false;

         string
question;

         // There are three cases. Moving away from row 0 enables sync, moving to row 0 disables
         // it, and moving between calendars switches the target. Only the second case sets
         // disableSync.
         if ( Equals( selectedRow, 0 ) )
         {
            question = Translations.
               Translate(
                  Decode(
                     "cGTP,-\u007F\u001F0\t\n\u0018\u001EÁèüòðÁÍÁé¤¼»¿³\u0083\u0098Ü¿hz|b^KE\\\\#3+1\u001F\u0002\u0006\u0014\u0016\u001BçÿÃúÐÇÙÙÙ",
                     "@F^BHî\u0096\u0015" ),
                  0,
                  false );
         }
         else if ( Equals( calendarList.SelectedRow, 0 ) )
         {
            question = Translations.
               Translate(
                  Decode(
                     "\u0004./93\u0004D6\u0017\u0010ááñØÃÅÕÙÚ¤¾\u0080¿\u0095\u009C\u0086\u0098\u009Av\"WsRK@XS!(&0\u000E\0-\u0014\u0010æäõùíñÌÆÕ«§·",
                     "" ),
                  0,
                  false );
            disableSync = true;
         }
         else
         {
            question = Translations.
               Translate(
                  Decode(
                     "\u001E\u0008\t\u0003\u0019\u001AªÌýöÇËËöÝ¯¯¿¼¾\u0094¾\u0091\u008Fwc\u007F\u007Fl\u0008n\\Z,.999&\r\u001F\u001FïìîäÊÅÙÜÐ®\u00A0",
                     ":·\u000C\\-ª" ),
                  0,
                  false );
         }

         // The translated cancel text is kept because AskQuestion returns the text of the chosen
         // button, and the result is compared against it.
         string
cancelText = Translations.
   Translate(
      Decode( "$\u0018\0\u000Fíç¾ÔÿËÏÖÖ", "íDrÁù" ), 
      0, 
      false );

         // If the user picks cancel, the list goes back to the confirmed row and nothing is sent
         // to the service.
         if ( Equals(
            DesktopServices.Dialogs.
               AskQuestion(
                  Translations.
                     Translate(
                        Decode(
                           "",
                           "-¬©|1ÆT\u0010»" ),
                        0,
                        false ),
                  question,
                  cancelText,
                  Translations.
                     Translate(
                        Decode(
                           "&\u001E\u0006\rïé\u00A0Ú×",
                           "" ),
                        0,
                        false ) ),
            cancelText ) )
         {
            calendarList.SelectRow(
               selectedRow );
            return;
         }

         // The target row is captured now, because the list selection can change before the
         // background task reads it.
         var
newRow =
            calendarList.SelectedRow;

         // The service call runs on the thread pool. The continuation is scheduled on the
         // synchronization context captured here, so it updates widgets on the UI thread that
         // raised this event.
         System.Threading.Tasks.Task.Run(
         new System.Func<
         OperationResult >(
            ( ) =>
            {
               OperationResult 
result;
               if ( disableSync )
               {
                  result = calendarService.
                     DisableSync(
                        brain.
                           BrainId );
               }
               else
               {
                  result = calendarService.
                     EnableSync(
                        brain.
                           BrainId,
                        rowCalendars[
                              newRow].
                           AuthorizationId,
                        rowCalendars[
                              newRow].
                           CalendarId );
               }

               return result;
            } ) ).
         ContinueWith(new System.Action<System.
         Threading.
         Tasks.
         Task<OperationResult>>(
            (
               task) =>
            {
               // If the task throws, the exception is logged and the list goes back to the
               // previous row, leaving selectedRow unchanged.
               if ( task.IsFaulted )
               {

                  Log.
                     Error(
                        LogFormatter.
                              Format(
                                 task.Exception.ToString(),
                                 Array.Empty<
object>() ),
                        184 );
                  calendarList.
                     SelectRow( selectedRow );
                  return;
               }

               // If the service reports errors, a message is shown, the first error is logged, and
               // the old row is selected again.
               if ( task.
                  Result.HasErrors() )
               {
                  DesktopServices.
                     Dialogs.
                        ShowMessage(
                           Translations.
                              Translate(
                                 Decode(
                                    "äÎÏÙÓ¤ä\u0096·°\u0081\u0081\u0091¸bftv{G_g^6=999\u0016B'\u0013õäê",
                                    "ÖUð\u0083c\u001FïÇ" ),
                                 0,
                                 false ),
                           Translations.
                              Translate(
                                 Decode(
                                    "Eu|zn\rmTVZ4$7\u001E\u0010\u001B\u001F\u0005:àøòóÍÛãÙÚ£®¶",
                                    "" ),
                                 0,
                                 false ),
                           Translations.
                              Translate(
                                 Decode(
                                    "ÏáïÖÆÞ\u0099ý©£\u00A0¿",
                                    "ÙÌ>¨Ûê\\³\u007F" ),
                                 0,
                                 false ) );
                  Log.
                     Error(
                        LogFormatter.
                              Format(
                                 Decode(
                                    "\u008A¿¢²\u0081\u0082Ô\u008E\"nuc>FM__/,.$.D\u0007\u001B\nô©®ÇùÂÙÞÖ\u0085æ",
                                    "" ) +
                                 task
                                 .
Result.
                                 Errors[
                                    0]
                                 ,
                                 Array.
                                    Empty
                                    <
object>
                                       () ),
                        188 );

                  calendarList.
                     SelectRow( selectedRow );
                  return;
               }

               // selectedRow changes only after success. The reverting SelectRow calls above leave
               // it unchanged, so the early return at the top of the handler keeps those calls
               // from prompting again.
               selectedRow = newRow;
               return;
            } ),
            System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext( ) );
      }

      /// <summary>
      /// Ids needed to enable sync for one calendar row: the account's OAuth2 authorization id and
      /// the calendar id.
      /// </summary>
      private struct CalendarRow
      {
         public Guid AuthorizationId;
         public string CalendarId;
      }

      /// <summary>
      /// A static logger shared by all instances, named by decoding a string at type
      /// initialization.
      /// </summary>
      private static readonly ILogger
         Log
         = LogManager.GetLogger(
               Decode( "𐌰𐌻𐌹𐌰𐌳", "𐌰𐌻𐌹𐌰" ) );
   }
}
