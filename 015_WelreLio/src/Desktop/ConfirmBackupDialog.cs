/*
 * Shows a confirmation dialog about a named item. A boolean flag chooses between two sets of title
 * and label texts. The constructor stores both values, builds the layout and then wires the two
 * checkboxes, so the OK button is enabled only while both are ticked. Every visible string comes
 * from passing an encoded literal through Decode and then through Localizer.GetText.
 */
using Xwt;
using Xwt.Drawing;
namespace WelreLio.Desktop
{
    public class ConfirmBackupDialog : DialogBase
    {
        private Xwt.CheckBox firstConfirmCheckBox;
        private Xwt.CheckBox secondConfirmCheckBox;
        /// <summary>
        /// This is passed as the only argument when the title and the bold headline are localized,
        /// and it is not used anywhere else.
        /// </summary>
        private string itemName;
        /// <summary>
        /// This flag picks which encoded literal is used for the title, the headline and the
        /// explanatory label.
        /// </summary>
        private bool isRestore;
        public ConfirmBackupDialog(string name, bool restore)
        {
            itemName = name;
            isRestore = restore;
            // BuildUi has to run before the Toggled subscriptions below, because it creates both
            // checkbox fields; subscribing first would dereference null.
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
            // Only the case where both checkboxes are On enables OK, so ticking just one leaves it
            // disabled.
            this.OkButton.Sensitive = this.firstConfirmCheckBox.State == CheckBoxState.On && this.secondConfirmCheckBox.State == CheckBoxState.On;
        }

        private void BuildUi()
        {
            // Both branches pass the item name, so the title includes it whichever flag value was
            // given.
            base.Title = ( this.isRestore ? Localizer.GetText( Decode( "7\u0013àäàñ³àÎÞÜ´¢\u008C§½\u008A\u0084ß¬isbpNFG^LZ", "à^cÐö-" ), new string[] {
                this.itemName
            } ) : Localizer.GetText( Decode( "ÙÍÊÞÖ§é\u008A°°\u0086\u009E\u0094ºrfg{2wCETZ", "\rhÊ]" ), new string[] {
                this.itemName
            } ) );
            base.Width = 350d;
            this.SetButtons( Localizer.GetText( Decode( "&\u001E\u0006\rïé\u00A0ÑùÏÏÅÝ", "®Rêx\u0084<" ), 0, false ), new string[] {
                Localizer.GetText( Decode( "~6>%71H.\u0015\u0015áìü", "" ), 0, false )
            } );
            VBox vBox = new VBox();
            this.Content = vBox;
            // This is the headline, shown centered in a 14-point bold font with the warning color.
            Label label = new WrappedLabel( this.isRestore ? Localizer.GetText( Decode( "", "\tT?(ð\u0008]wþ[" ), new string[] {
                this.itemName
            } ) : Localizer.GetText( Decode( "", "\u008E*C®)\u008FÃ¼ra" ), new string[] {
                this.itemName
            } ) )
            {
                Margin = 10.0,
                WidthRequest = 330.0,
                Wrap = WrapMode.Word,
                TextAlignment = Alignment.Center
            };
            label.Font = label.Font.WithSize( 14.0 ).WithWeight( FontWeight.Bold );
            label.TextColor = DialogColors.Warning;
            // The explanatory label takes no item name and uses the plain 0/false form of GetText.
            Label label2 = new WrappedLabel( this.isRestore ? Localizer.GetText( Decode( "©\u009D\u009Aoev6[CAQO'\u000B\"67\u000BB0\u0015ïîæäðÅßÛÖ®\u0097¼º±\u0093\u009E£\u009Dmhzp", "" ), 0, false ) : Localizer.GetText( Decode( "¼ifbz{\rnTTZ2(\u0016)\u0003\0\u001EY=êâõóÓÅÎÂÔ«¥\u0082«\u008F\u008A\u009E\u0081", "" ), 0, false ) )
            {
                MarginBottom = 10.0,
                WidthRequest = 330.0,
                Wrap = WrapMode.Word
            };
            this.firstConfirmCheckBox = new DialogCheckBox( Localizer.GetText( Decode( "¡\u0085\u0092\u0096mn>S{IIG_\u0003:.?3J/\u0017\u0015åóëÔðÏãßÞÐ´\u00A0µ¯\u008B\u0086\u009E", "" ), 0, false ) )
            {
                MarginLeft = 20.0
            };
            this.secondConfirmCheckBox = new DialogCheckBox( Localizer.GetText( Decode( "çÃÐÔÐ¡ã\u0090¾\u008E\u008C\u0084\u0092¼tl}u\u000C}X^M\u0006-=4\u000E\u001C-\u0013(êïý÷Å", "\u0092oç¹¦8îß9é" ), 0, false ) )
            {
                MarginLeft = 20.0
            };
            // The packing order sets the layout from top to bottom: headline, explanation, first
            // checkbox, second checkbox.
            vBox.PackStart( label );
            vBox.PackStart( label2 );
            vBox.PackStart( this.firstConfirmCheckBox );
            vBox.PackStart( this.secondConfirmCheckBox );
            // This is called once here so the OK button starts in the state that matches the new
            // checkboxes, before any Toggled event has fired.
            this.UpdateOkButton();
        }
        private static string Decode( string value , string key )
        {
            // A key shorter than four characters returns the value unchanged.
            if ( key.Length < 4 ) return value;
            char c = ( char ) ( key[ 0 ] + key[ 1 ] + key[ 2 ] + key[ 3 ] );
            char[] array = value.ToCharArray();
            for ( int i = 0; i < array.Length; i++ )
            {
                char c2 = array[ i ];
                // The sum of the first four key characters gives c, and each character at index i
                // is XORed with (c + 7i) % 255, since % binds tighter than ^. For example, c = 300
                // gives mask 45 at index 0 and 52 at index 1. Running it again with the same key
                // restores the input.
                array[ i ] = ( char ) ( ( int ) c2 ^ ( ( int ) c + i * 7 ) % 255 );
            }
            return new string( array );
        }
    }
}
