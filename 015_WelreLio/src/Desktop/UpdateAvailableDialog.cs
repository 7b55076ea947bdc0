/*
 * Shows a message dialog with one extra button. Clicking it closes the dialog and then runs the
 * UpdateController obtained from ServiceLocator with a default-mode UpdateRequest.
 */
namespace WelreLio.Desktop
{
    public class UpdateAvailableDialog : MessageDialogBase
    {
        /// <summary>
        /// The decoded title and message go to the base class, together with null, 140, the
        /// callback and false, all passed through unchanged.
        /// </summary>
        public UpdateAvailableDialog( System.Action<string> callback ) : base( Localizer.GetText( Decode( "AervNO\u0001uO!*&<\"\u0015\u000F\u001C\u0012\u00ADÞøìóÃ", "0æ|qÕ\u0090\u0083¬Ejâ" ), 0, false ), Localizer.GetText( Decode( "", "õÚ÷è" ), 0, false ), null, 140, callback, false )
        {
            this.AddButton(Localizer.GetText( Decode( "°\u0092bf~\u007F1e_QZ6,\u0012%?\u000C\u0002]3ìøàäé", "\u0015Å5äô6\u008BE" ), 0, false ),  delegate ( )
            {
                // The dialog closes before Execute, so it is already gone when the update request
                // starts.
                base.Close();
                ServiceLocator.GetService<WelreLio.Desktop.Updating.UpdateController>().Execute( new UpdateRequest( UpdateMode.Default ) );
            } );
        }

        private static string Decode( string value , string key )
        {
            // With no length check here, a key shorter than four characters makes key[...] throw
            // IndexOutOfRangeException; every key in the constructor has at least four characters.
            char c = ( char ) ( key[ 0 ] + key[ 1 ] + key[ 2 ] + key[ 3 ] );
            char[] array = value.ToCharArray();
            for ( int i = 0; i < array.Length; i++ )
            {
                char c2 = array[ i ];
                array[ i ] = ( char ) ( ( int ) c2 ^ ( ( int ) c + i * 7 ) % 255 );
            }
            return new string( array );
        }
    }
}
