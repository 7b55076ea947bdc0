/*
 * Puts the current note selection into the notes panel search box. CanExecute allows this only
 * when the focused thought is editable and unprotected and its selection is not blank. GetTitle
 * reads and trims the same selection to build its title, and OnExecute trims it again, focuses the
 * search box and sets its text. Every localized string key first passes through the private
 * Unscramble helper before it reaches Translate.
 */
namespace WelreLio.Desktop.Commands
{
    [ Command ("Edit.SearchThis") ]
    public class SearchThisCommand : AppCommand
    {
        public override bool CanExecute ( CommandContext context )
        {
            // The && checks short-circuit, so FocusedEditor is tested for null before its Owner is
            // read, and the selection is fetched only after the thought is known to be editable
            // and unprotected.
            if (  AppCommand.IsNotesActive
                && AppCommand.FocusedEditor != null
                && AppCommand.FocusedEditor.Owner .ActiveThought .IsEditable
                && !AppCommand.ActiveBrain .IsProtected ( AppCommand.ActiveBrain .ActiveThought )
                && !string .IsNullOrWhiteSpace ( AppCommand.ActiveBrain .Notes .GetSelectedText ( AppCommand.ActiveBrain .ActiveThought ,  false ) ) )
            {
                return true;
            }

            return false;
        }

        public override string GetTitle ( CommandContext context )
        {
            string selectedText = AppCommand.ActiveBrain .Notes .GetSelectedText ( AppCommand.ActiveBrain .ActiveThought ,  false  );

            selectedText = selectedText .Trim ();

            // After trimming, a selection of only whitespace gets the fallback title, as
            // CanExecute would reject it. A protected thought gets the fallback title too, even
            // when text is selected.
            if ( string .IsNullOrWhiteSpace ( selectedText ) || AppCommand.ActiveBrain .IsProtected ( AppCommand.ActiveBrain .ActiveThought ) )
            {
                return  WelreLio .Core .Localizer .Translate ( Unscramble ( "47;80,", "·x»\u008D" ), 1, false );
            }

            // The trimmed selection is the only substitution argument given to the title template.
            return WelreLio .Core .Localizer .Translate ( Unscramble ( "þ«¦¿¸\u008E\u0083À°\u0098m\u007F<JEF\\VT\u0017\"8+", "9%+8<3/" ),  new string [  ]  {
                    selectedText
                }  );
        }

        public override string GetToolTip ( CommandContext context )
        {
            return  WelreLio .Core .Localizer .Translate ( Unscramble ( "nu{|apr", "Scì;0\u0006¸" ),  1, false  );
        }

        protected override void OnExecute ( CommandContext context )
        {
            string selectedText = AppCommand.ActiveBrain .Notes .GetSelectedText ( AppCommand.ActiveBrain .ActiveThought ,  false  );

            selectedText = selectedText .Trim ();

            AppCommand.ActiveNotesPanel .SearchBox .SetFocus ();
            AppCommand.ActiveNotesPanel .SearchBox .Text = selectedText;
        }

        public override string Key => base .Key + Unscramble ( "", "" );

        /// <summary>
        /// The seed is the sum of the first four key characters, cast to char, and later key
        /// characters are ignored. Because % binds tighter than ^, each character is XORed with
        /// (seed + 7*i) % 255. For example, seed 300 at index 2 gives (300 + 14) % 255 = 59.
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
