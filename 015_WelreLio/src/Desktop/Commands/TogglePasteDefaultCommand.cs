/*
 * Toggles whether pasting uses plain text. IsVisible shows the command only while the active notes
 * panel's editor is focused, and CanExecute also requires paste to be allowed. ModeText returns a
 * string chosen by the current setting. OnExecute flips the setting and posts a notification
 * matching the new state to the client session's messages. Every string is first passed through
 * the private Unscramble helper.
 */
namespace WelreLio.Desktop.Commands
{
    using Ixlerio;

    [ Command ("Edit.TogglePasteDefault") ]
    public class TogglePasteDefaultCommand : AppCommand
    {
        public override bool IsVisible ( CommandContext context )
        {
            // This null check has to come first, because IsEditorFocused is read from the same
            // panel.
            if ( AppCommand.ActiveNotesPanel == null )
            {
                return  false;
            }

            return  AppCommand.ActiveNotesPanel .IsEditorFocused;
        }

        public override bool CanExecute ( CommandContext context )
        {
            // Reusing IsVisible means the command can never be enabled while it is hidden.
            return  IsVisible ( context ) && AppCommand.IsPasteAllowed;
        }

        public override string Key => Unscramble ( "åÂÙÖ£§´ù\u009B\u0081\u0085\u0087ÔVfwpr@|RI5-\u000B3;\u0005\u001E\u001E\r", "\u0002í¸ý³!bö" );

        public override string ModeText
        {
            get
            {
                if ( App .Settings.PasteAsPlainText )
                {
                    return Unscramble ( "", "ôÃ5×§$\u00A0»#J" );
                }

                return Unscramble ( "ìÙÐ©ª¼½Î¢\u008A\u009C\u0088*[sjTBy\\H+%$,\u0019\t\u001F\u0019\u001Aöýùùù", "Â1Wd" );
            }
        }

        protected override void OnExecute ( CommandContext context )
        {
            // The setting is flipped before the check below reads it, so the branch picks the
            // message for the new state.
            App .Settings.PasteAsPlainText = !App .Settings.PasteAsPlainText;

            if ( App .Settings.PasteAsPlainText )
            {
                ( ( WelreLio .Client .BrainClient )  AppCommand.Client ) .Session.Messages.Post ( WelreLio .Core .StatusMessage .Create ( WelreLio .Core .Localizer .Translate ( Unscramble ( "ÙþÑÚÑÐÛë\u0089·³\u0095Æ¿\u0097\u008EqiDsU@@CI\u0002$ 4\u0001\u0013\u001A\u001C\u0012äÎôþþÓÁÀ", "8½\u000B\u0093[\u001D§½MP5àL¿.Üò" ),  0, false ),     WelreLio .Core .StatusMessage .MessageType .Notification,     WelreLio .Core .MessagePriority .Normal ) );

                return;
            }

            ( ( WelreLio .Client .BrainClient )  AppCommand.Client ) .Session.Messages.Post ( WelreLio .Core .StatusMessage .Create ( WelreLio .Core .Localizer .Translate ( Unscramble ( "4, ( ( char &  ) ( __x_x_x__xx_x_x______xxx [ 0 ] + __x_x_x__xx_x_x______xxx [ 1 ] + __x_x_x__xx_x_x______xxx [ 2 ] + __x_x_x__xx_x_x______xxx [ 3 ] ) ) ", "Lìa×/r\u0004-h\u007Fa" ),  0, false ),     WelreLio .Core .StatusMessage .MessageType .Notification,     WelreLio .Core .MessagePriority .Normal ) );
        }

        /// <summary>
        /// Works like the helper in the other commands. Each character is XORed with (sum of the
        /// first four key characters, cast to char, plus 7*i) % 255. For example, seed 10 at index
        /// 3 gives 31.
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
