/*
 * Shows a fixed-text dialog, with no constructor arguments, that enables OK only while both
 * confirmation checkboxes are ticked. BuildUi creates the label and the checkboxes, and the
 * constructor then hooks both Toggled events to the OK-state check.
 */
using Xwt;
using Xwt.Drawing;
namespace WelreLio.Desktop
{
    public class ConfirmUpdateDialog : DialogBase
    {
        private Xwt.CheckBox firstConfirmCheckBox;
        private Xwt.CheckBox secondConfirmCheckBox;
        public ConfirmUpdateDialog()
        {
            // Both checkbox fields are assigned inside BuildUi, so the subscriptions that follow
            // depend on it having run first.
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
            // OK needs both checkboxes On, and one ticked box is not enough.
            this.OkButton.Sensitive = this.firstConfirmCheckBox.State == CheckBoxState.On && this.secondConfirmCheckBox.State == CheckBoxState.On;
        }

        private void BuildUi()
        {
            base.Title = Localizer.GetText( Decode( "", "" ), 0, false );
            base.Width = 350d;
            this.SetButtons( Localizer.GetText( Decode( "GygnNF\u0001yK!9 0\u0004\u0002", "ó`\u008C$\u0087â\t" ), 0, false ), new string[] {
                Localizer.GetText( Decode( "y7=$80K/\u0012\u0014âíã", "" ), 0, false )
            } );
            VBox vBox = new VBox();
            this.Content = vBox;
            // This single explanatory label has no argument and sits above the checkboxes.
            Label label = new WrappedLabel( Localizer.GetText( Decode( "VpAKAR\u0012\0\"068\u0003/\u0006\u001AëçãÓ÷×ÉÐÎ®º¶\u0099«\u0081\u0099\u0080\u0090em]s~KF_\\.#/!5\u000C\u0004_/\u001EôãýõÅ", "Ïl$±ý)" ), 0, false ) )
            {
                MarginBottom = 10.0,
                WidthRequest = 330.0,
                Wrap = WrapMode.Word
            };
            this.firstConfirmCheckBox = new DialogCheckBox( Localizer.GetText( Decode( "¬\u0086\u0097\u0091jk=YIIAQX\u0006930\u000E\u0014*\u001C\u000Eæéå÷íßâÂÞ°»¹³»·\u0089\u0090\u0095oduyzDXZU/f\u001F92\u0016;\u0017\u000BæèüøýÍÉÔ", "" ), 0, false ) )
            {
                MarginLeft = 20.0
            };
            this.secondConfirmCheckBox = new DialogCheckBox( Localizer.GetText( Decode( "[OLXT%g\u0013??\u000B\u000B\u00168óéæøîàÂÀÜ£³¡§¥¬\u009C\u0094\u008ArnjpNFI^UR##0:\u0016\0\u001F\u0019PÕãàéÈÊÃÓþ«¹\u00A0¬\u0090\u0093\u0087\u009A\u0092", "FE®ä/ÜõIo" ), 0, false ) )
            {
                MarginLeft = 20.0
            };
            vBox.PackStart( label );
            // The second checkbox is packed above the first, so the on-screen order is the reverse
            // of the field names; the OK check needs both anyway.
            vBox.PackStart( this.secondConfirmCheckBox );
            vBox.PackStart( this.firstConfirmCheckBox );
            this.UpdateOkButton();
        }
        private static string Decode( string value , string key )
        {
            if ( key.Length < 4 ) return value;
            // A key of at least four characters is reduced to the sum c of its first four
            // characters.
            char c = ( char ) ( key[ 0 ] + key[ 1 ] + key[ 2 ] + key[ 3 ] );
            char[] array = value.ToCharArray();
            for ( int i = 0; i < array.Length; i++ )
            {
                char c2 = array[ i ];
                // Each character is XORed with (c + 7i) % 255. For example, c = 255 makes the mask
                // 7i, so index 3 uses 21.
                array[ i ] = ( char ) ( ( int ) c2 ^ ( ( int ) c + i * 7 ) % 255 );
            }
            return new string( array );
        }
    }
}
