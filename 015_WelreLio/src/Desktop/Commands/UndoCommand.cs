/*
 * Undoes either the notes editor's own history or the brain-level undo stack. The editor is chosen
 * when notes are active and the editor is focused, although GetTitle tests FocusedEditor.HasFocus
 * while the other two methods test ActiveNotesPanel.IsEditorFocused. On the brain path, the last
 * stack entry's Description feeds the title and the status text. OnExecute then calls Step(-1) and
 * posts a status message to the status bar. RecordsUndo returns false for this command.
 */
using System.Linq;

namespace WelreLio.Desktop.Commands
{
    [ Command ("Edit.Undo") ]
    public class UndoCommand : AppCommand
    {
        public override string GetTitle ( CommandContext context )
        {
            if ( AppCommand.IsNotesActive && AppCommand.FocusedEditor .HasFocus )
            {
                // The editor branch passes an empty substitution argument, so its title never
                // shows an entry description.
                return  WelreLio .Core .Localizer .Translate ( Unscramble ( "", "k(,/+LiJf>%-\u007f\u007f|\u0003\r" ) + AppCommand.TitleSuffix,  new string [  ]  {
                        ""
                    }  );
            }

            // This starts empty so the title still formats when brain undo is unavailable or the
            // stack has no entries.
            string description = "";

            if ( AppCommand.IsBrainUndoAvailable )
            {
                WelreLio .Core .Undo .UndoEntry lastEntry = System .Linq .Enumerable .LastOrDefault ( ( ( WelreLio .Client .BrainClient )  AppCommand.Client ) .GetUndoStack (  ).Entries );

                if ( lastEntry != null )
                {
                    description = lastEntry .Description;
                }
            }

            return  WelreLio .Core .Localizer .Translate ( Unscramble ( "6\u0013îçðöû\u0088", "|¹0\u000F" ) + AppCommand.TitleSuffix,  new string [  ]  {
                    description
                }  );
        }

        public override bool CanExecute ( CommandContext context )
        {
            if ( AppCommand.IsNotesActive && AppCommand.ActiveNotesPanel .IsEditorFocused )
            {
                return  AppCommand.ActiveNotesPanel .Editor .CanUndo;
            }

            // On the brain path, CanExecute requires at least one entry. OnExecute relies on this
            // when it reads the last entry without a null check.
            return  AppCommand.IsBrainUndoAvailable && ( ( WelreLio .Client .BrainClient )  AppCommand.Client ) .GetUndoStack (  ).Entries.Count > 0;
        }

        protected override void OnExecute ( CommandContext context )
        {
            if ( AppCommand.IsNotesActive && AppCommand.ActiveNotesPanel .IsEditorFocused )
            {
                AppCommand.ActiveNotesPanel .Editor .Undo (  );

                return;
            }

            // The description is read before Step(-1) is called, so it names the entry that was
            // last when the command ran.
            string description = System .Linq .Enumerable .LastOrDefault ( ( ( WelreLio .Client .BrainClient )  AppCommand.Client ) .GetUndoStack (  ).Entries ) .Description;

            ( ( WelreLio .Client .BrainClient )  AppCommand.Client ) .Step ( -1 );

            WelreLio .Core .StatusMessage statusMessage = WelreLio .Core .StatusMessage .CreateForBrain ( WelreLio .Core .Localizer .Translate ( Unscramble ( "\u00A0\u0091\u0088pkv}1", "¦\u0080ÊûüGild{" ) + AppCommand.TitleSuffix,  new string [  ]  {
                    description
                }  ),    (  ( WelreLio .Client .BrainClient )  AppCommand.Client ) .BrainId,    (  ( WelreLio .Client .BrainClient )  AppCommand.Client ) .CurrentUser .Id,  WelreLio .Core .StatusMessage .MessageType .Notification,  WelreLio .Core .MessagePriority .Normal );

            App .StatusBar .Post ( statusMessage );
        }

        public override bool RecordsUndo => false;

        /// <summary>
        /// Each character is XORed with (sum of the first four key characters, cast to char, plus
        /// 7*i) % 255. Key characters after the fourth have no effect.
        /// </summary>
        private static string Unscramble ( string text, string key )
        {
            char seed = ( char ) ( key [ 0 ] + key [ 1 ] + key [ 2 ] + key [ 3 ] );
            char [] chars = text .ToCharArray ();

            for ( int i = 0; i < chars .Length; i++ )
            {
                chars [ i ] = ( char ) ( chars [ i ] ^ ( seed + i * 7 ) % 255 );
            }

            return new string ( chars );
        }
    }
}
