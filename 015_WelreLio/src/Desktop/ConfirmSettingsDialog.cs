/*
 * Shows a dialog with a title supplied by the caller and enables OK only while both confirmation
 * checkboxes are ticked. A flag passed in adds an optional second note label. The constructor
 * builds the layout first and then hooks both Toggled events to the same OK-state check. The
 * button and label texts come from encoded literals passed through Decode and Localizer.GetText.
 */
using Xwt;
using Xwt.Drawing;
namespace WelreLio.Desktop
{
    public class ConfirmSettingsDialog : DialogBase
    {
        private Xwt.CheckBox firstConfirmCheckBox;
        private Xwt.CheckBox secondConfirmCheckBox;
        private string dialogTitle;
        /// <summary>
        /// This flag decides whether the second note label is created and packed at all.
        /// </summary>
        private bool showExtraNote;
        public ConfirmSettingsDialog(string title, bool extraNote)
        {
            dialogTitle = title;
            showExtraNote = extraNote;
            // BuildUi creates the checkbox fields, so it must come before the Toggled
            // subscriptions or they would hit null.
            BuildUi();
            firstConfirmCheckBox.Toggled += delegate ( object sender , System.EventArgs e )
            {
                UpdateOkButton( );
            };
            secondConfirmCheckBox.Toggled += delegate ( object sender , System.EventArgs e )
            {
                UpdateOkButton( );
            };
        }

        private void UpdateOkButton()
        {
            // OK is enabled only when both states are On, and any other combination disables it.
            this.OkButton.Sensitive = this.firstConfirmCheckBox.State == CheckBoxState.On && this.secondConfirmCheckBox.State == CheckBoxState.On;
        }

        private void BuildUi()
        {
            // The caller's title is used as given, without going through Localizer.
            base.Title = this.dialogTitle;
            base.Width = 350d;
            this.SetButtons( Localizer.GetText( Decode( "²\u0094d`|}\u000Fi\\ET#%\u0010+\u0001\u000E\02\têî¿ÙìÕÄÓÕ", "FÌ;¨kß\u0004\u009C" ), 0, false ), new string[] {
                Localizer.GetText( Decode( "vN6=?9p&\r\u001D\u0019ää", "V\u0018À\u0005ù;" ), 0, false )
            } );
            VBox vBox = new VBox( );
            this.Content = vBox;
            Label label = new WrappedLabel( Localizer.GetText( Decode( "", "cÜ\u001DðÈDÍ" ), 0, false ) )
            {
                MarginBottom = 10.0,
                WidthRequest = 330.0,
                Wrap = WrapMode.Word
            };
            // This stays null when showExtraNote is false, and the null check during packing then
            // skips it, so the checkboxes follow the first label directly.
            Label label2 = null;
            if ( this.showExtraNote )
            {
                label2 = new WrappedLabel( Localizer.GetText( Decode( "", "õ\u0084f33Yéû" ), 0, false ) )
                {
                    MarginBottom = 10.0,
                    WidthRequest = 330.0,
                    Wrap = WrapMode.Word
                };
            }
            this.firstConfirmCheckBox = new DialogCheckBox( Localizer.GetText( Decode( "¬\u0086\u0097\u0091jk=[R[FQS\u0006930\u000E \u001B\u001C\u0018\u00ADÃÙùéÃìöÚ¡¢¥§", "w\u009F\u00A01bÆ*ô *c|º3\u001EêR" ), 0, false ) )
            {
                MarginLeft = 20.0
            };
            this.secondConfirmCheckBox = new DialogCheckBox( Localizer.GetText( Decode( "2\u0014åçýþ\u008EãËÙÙ·¯\u0093ª¾\u008F\u0083Ú¯kcb[~HC[O\0,\u00059:\n\u0002\u0016", "" ), 0, false ) )
            {
                MarginLeft = 20.0
            };
            vBox.PackStart( label );
            if ( label2 != null )
            {
                vBox.PackStart( label2 );
            }
            vBox.PackStart( this.firstConfirmCheckBox );
            vBox.PackStart( this.secondConfirmCheckBox );
            // This sets the initial OK state from the new checkboxes before the user has toggled
            // anything.
            this.UpdateOkButton();
        }
        private static string Decode( string value , string key )
        {
            // A key shorter than four characters passes the value through unchanged.
            if ( key.Length < 4 ) return value;
            char c = ( char ) ( key[ 0 ] + key[ 1 ] + key[ 2 ] + key[ 3 ] );
            char[] array = value.ToCharArray();
            for ( int i = 0; i < array.Length; i++ )
            {
                char c2 = array[ i ];
                // Each character is XORed with (c + 7i) % 255, where c is the sum of the first
                // four key characters. For example, c = 510 gives mask 0 at index 0, so that
                // character is unchanged, and mask 7 at index 1.
                array[ i ] = ( char ) ( ( int ) c2 ^ ( ( int ) c + i * 7 ) % 255 );
            }
            return new string( array );
        }
    }
}
