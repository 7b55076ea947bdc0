/*
 * Hosts a platform web view whose page is built from an embedded HTML template, a caller-supplied
 * body and an embedded footer. Every instance is kept in a static table keyed by id, so
 * GetContentStream can serve the page text back as a stream. The template and footer are read from
 * assembly resources by the first constructor call and shared by every instance. LoadContent fills
 * the template placeholders, stores the page and points the web view at a URL that carries the
 * instance id and the content hash. Link clicks are routed through OnNavigating.
 */
using WelreLio.Desktop.UI.GTK.Forms.Attachments;
using WelreLio.Logging;
using Xwt;

namespace WelreLio.Desktop.UI
{
    /// <summary>
    /// Web view showing generated HTML content, which is served by id through GetContentStream().
    /// </summary>
    public class ChatGPTWebView : System.IDisposable
    {
        /// <summary>
        /// Shared by all instances; it stays null until the first constructor call loads it, which
        /// the constructor's null check relies on.
        /// </summary>
        private static string _htmlTemplate;
        private static string _htmlFooter;
        private readonly int _id;

        /// <summary>
        /// Full page text last built by LoadContent; null before the first call.
        /// </summary>
        private string _content;
        private IAttachmentWebView _webView;
        public System.Action<string> NavigationHandler
        {
            get;
            set;
        }

        public Xwt.Widget Widget
        {
            get;
            private set;
        }
        /// <summary>
        /// Returns a string of the same length by XORing each character with (c + i*7) % 255, where
        /// c is the sum of the key's first four characters. For a key summing to 100, index 0 is
        /// XORed with 100 and index 1 with 107. Applying the same key twice restores the input.
        /// </summary>
        private static string Unscramble( string text, string key )
        {
            char c = (char) ( key[0] + key[1] + key[2] + key[3] );
            char[] array = text.ToCharArray();
            for ( int i = 0; i < array.Length; i++ )
            {
                // The % binds tighter than ^, so the mask is brought into 0..254 before the XOR.
                array[i] = (char) ( array[i] ^ ( c + i * 7 ) % 255 );
            }
            return new string( array );
        }

        public bool OpenLinksExternally
        {
            get;
            set;
        } = true;

        /// <summary>
        /// Loads the shared resources only on first use, then wraps a new platform web view that
        /// reports navigation to OnNavigating, and registers this instance under the next id.
        /// </summary>
        public ChatGPTWebView()
        {
            if ( _htmlTemplate == null )
            {
                System.Reflection.Assembly assembly = System.Reflection.Assembly.GetAssembly( typeof( ChatGPTWebView ) );
                
                using ( System.IO.Stream stream = assembly.GetManifestResourceStream( Unscramble( "", "" ) ) )
                {
                    using ( System.IO.StreamReader sr = new System.IO.StreamReader( stream ) )
                    {
                        _htmlTemplate = sr.ReadToEnd();
                    }
                }
                using ( System.IO.Stream stream = assembly.GetManifestResourceStream( Unscramble( "sFP~1+86q\"\b\a\x00100\0\u0010öæà¹ÍÌÁÃÖ¤\u009Fª´\u008A\u0096\u008A\u0082\u0089dz\\c{BBJ\u00174?:", "\u008Cº9¦¬\u0090" ) ) )
                {
                    using ( System.IO.StreamReader streamReader = new System.IO.StreamReader( stream ) )
                    {
                        _htmlFooter = streamReader.ReadToEnd();
                    }
                }
            }
            _webView = PlatformServices.Instance.CreateAttachmentWebView( AppSettings.WebViewDataPath, new System.Action<string>( OnNavigating ) );
            Widget = Toolkit.CurrentEngine.WrapWidget( _webView, NativeWidgetSizing.External, true );
            // Ids grow by one per instance and are not reused after Dispose.
            _id = _nextId;
            _nextId++;
            _instances.Add( _id, this );
        }

        /// <summary>
        /// Checked in order: a NavigationHandler receives the URL, otherwise OpenLinksExternally
        /// opens it outside the app, otherwise the web view navigates to it itself.
        /// </summary>
        private void OnNavigating( string url )
        {
            if ( NavigationHandler != null )
            {
                NavigationHandler( url );
                return;
            }
            if ( OpenLinksExternally )
            {
                UiHelpers.OpenUrl( url, true );
                return;
            }
            _webView.Url = url;
        }

        /// <summary>
        /// Replaces five template placeholders in turn with the width, the height, the dark or
        /// light background colour, the accent colour and the font size, then appends the body and
        /// footer. The URL set afterwards carries the id and the page's hash code, so a changed
        /// page generally gets a new URL.
        /// </summary>
        public void LoadContent( string body, int fontSize, int width, int height, bool darkMode )
        {
            string text = _htmlTemplate.Replace( Unscramble( "íðÅÙÕÐ®º", "5xqw\u0084½ù*é" ), width.ToString() ).Replace( Unscramble( "ÿûóýÄÎÀÒÁ", "dQøÕÊÀ\u0005Ý" ), height.ToString() ).Replace( Unscramble( "xhp{tA_[N,-\u001382\n\u001E\u000E", ":é_\u007F°CÙÓ\u0017Ì7" ), darkMode ? ThemeColors.DarkBackground.ToHexString( false ) : ThemeColors.LightBackground.ToHexString( false ) ).Replace( Unscramble( "G %=7-\u001B", "\u0015Ó8\u001BA" ), ThemeColors.Accent.ToHexString( false ) ).Replace( Unscramble( "", "ð8¸Ú\u008A\u0095" ), fontSize.ToString() );
            _content = (
                text + body + 
                _htmlFooter);
            
            _webView.Url =
                Unscramble("b|mEU@TPye~<&\b\f\u0019\u0012á¦", "ÕõrÌ") 
                + $"{_id}" + 
                Unscramble("\u0018", "W\\<G«\u0090£\u0081¹") + 
                $"{_content.GetHashCode()}";

        }

        public void Dispose()
        {
            _instances.Remove( _id );
        }

        /// <summary>
        /// Serves the stored page as UTF-8 bytes. An unknown id, such as one already disposed, is
        /// logged together with the next id to be assigned and answered with a one-byte stream
        /// instead of throwing.
        /// </summary>
        public static System.IO.Stream GetContentStream( int id )
        {
            if ( !_instances.ContainsKey( id ) )
            {
                _log.Debug( LogMessage.Format(
                    Unscramble( "", "IË\u0087°'¶\u0080" ) + 
                    $"{id}" + 
                    Unscramble( "Î\u009B\u0093p+soANBT^//\u007Fx\u0012\a\u0014T\u0013ãÿõ·üÀÉÝ\u009A¥¡¼¦±\u008B\u0098\u0097\u009D/(LyhJ_WKzg", "\u008E\u00ADÖÛ\u0098" ) + 
                    $"{_nextId}" + 
                    Unscramble( "Ø", "" ) ) );
                return new System.IO.MemoryStream( new byte[1] );
            }
            return new System.IO.MemoryStream( System.Text.Encoding.UTF8.GetBytes( _instances[id]._content ) );
        }

        public static string GetContentUrl( int id )
        {
            return Unscramble( "", "!\u009D-ÌPÊÑ7 K" );
        }
        private static readonly ILogger _log = LogManager.GetLogger( Unscramble( "/êìÒåÿÌÂ\u009Dþ¤»¤¢²\u0094Å¡\u0090lxcsJAIeK!7>0.", "ü Z\u0004\u0092éPûÝ+¡" ) );
        private static int _nextId = 0;
        /// <summary>
        /// Live instances by id: filled by the constructor, emptied by Dispose, read by
        /// GetContentStream.
        /// </summary>
        private static System.Collections.Generic.Dictionary<int, ChatGPTWebView> _instances = new System.Collections.Generic.Dictionary<int, ChatGPTWebView>();
    }
}
