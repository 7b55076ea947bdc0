/*
 * Wraps a native web view as an Xwt widget and serves each instance's HTML through a static
 * registry keyed by integer id. The first construction loads header and footer templates from
 * embedded resources. SetContent replaces marker strings in the header with width, height, colors
 * and font size, stores header, body and footer together, and writes a string built from the id
 * and the HTML's hash to the web view. GetContentStream later looks the HTML up by that id. Link
 * clicks go to NavigationHandler, an external opener or the web view, and Dispose removes the
 * instance from the registry.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Xwt;
using Xwt.Drawing;
using WelreLio;

namespace WelreLio.___x__xx_xx____x___x_xx_;

public class ResponseWebView : IDisposable
{
    private static string s_htmlHeader;
    private static string s_htmlFooter;

    public Xwt.Widget Widget { get; private set; }
    
    private readonly int _id;

    private static readonly WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___.ILogger s_logger = WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._xx___x_xx__x___x_x_x_x.GetLogger(Decode("/êìÒåÿÌÂ\u009Dþ¤»¤¢²\u0094Å¡\u0090lxcsJAIeK!7>0.", ""));

    /// <summary>
    /// Ids only increase and are never reused, so a lookup with the id of a disposed instance
    /// misses instead of reaching a newer one.
    /// </summary>
    private static int s_nextId = 0;
    /// <summary>
    /// The registry holds each instance until Dispose removes it.
    /// </summary>
    private static Dictionary<int, ResponseWebView> s_instances = new Dictionary<int, ResponseWebView>();

    /// <summary>
    /// Each character is XORed with (seed + i * 7) % 255, where seed is the sum of the first four
    /// key characters; XOR undoes itself, so the same call both encodes and decodes.
    /// </summary>
    private static string Decode(string text, string key)
    {
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = text.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
        }
        return new string(chars);
    }

    public Action<string> NavigationHandler { get; set; }

    public bool OpenLinksExternally { get; set; } = true;

    public ResponseWebView()
    {
        // The templates are static, so they are read once and shared by every later instance.
        if (s_htmlHeader == null)
        {
            System.Reflection.Assembly assembly = System.Reflection.Assembly.GetAssembly(typeof(ResponseWebView));
            using (var headerStream = assembly.GetManifestResourceStream(Decode("D\u007F{g^RS/f\u000B3.\u000F\u001F\u001D\t®ÔçøìÏÏæÝÝ\u0091¿µ«\u0092\u008C\u0082§\u008Cck}c\u000C]HC", "")))
            {
                using (var headerReader = new System.IO.StreamReader(headerStream))
                {
                    s_htmlHeader = headerReader.ReadToEnd();
                }
            }
            using (var footerStream = assembly.GetManifestResourceStream(Decode("\u00025\u0001)\0\u0018éé\u00A0ÑùÐÁÅ×Ïè\u009E½¶\u0092\u0085\u0095\u00A0\u009BdZfzRYUEm0*53\u0019F\u001B\u000E\t", "\u001C\u0014©|)$®{lø®")))
            {
                using (var footerReader = new System.IO.StreamReader(footerStream))
                {
                    s_htmlFooter = footerReader.ReadToEnd();
                }
            }
        }

        _webView = _xxxxxxxx_xx__x___xx_x__._xx__x___x_x_xx___xxx__._xxx_x___x_x_xxx__xx__x(____x__xx___xxxxx_x_x__._____xx_____xxx___xx__, OnNavigate);

        Widget = Toolkit.CurrentEngine.WrapWidget(_webView, NativeWidgetSizing.External, true);

        // Registering here makes the id usable by GetContentStream before any content is set.
        _id = s_nextId++;
        s_instances.Add(_id, this);
    }

    private void OnNavigate(string url)
    {
        // NavigationHandler takes precedence; without it the link either opens externally, which
        // is the default, or loads in this web view.
        if (NavigationHandler != null)
        {
            NavigationHandler(url);
        }
        else if (OpenLinksExternally)
        {
            _x__x___xxxxxx__x_xxxxxx.__x__xxx___x_xxxxxx(url, true);
        }
        else
        {
            _webView._x_xx_x_x_____xx__xx_ = url;
        }
    }

    private IAttachmentWebView _webView;

    public void SetContent(string body, int fontSize, int width, int height, bool useDarkColors)
    {
        string header = s_htmlHeader
        .Replace(Decode("8'0*8\u000F\u0003\t", "4rÙÂ$\u00AD¢í\u001B¾bôh"  ), 
                 width.ToString()  )
        .Replace(Decode("OK#-4>0\u0002\u0011", "ç\u0002}Ìº!"  ), 
                 height.ToString())
        .Replace(Decode("\u0006æêñòÇÕÁÀÒ§\u0089¾´°\u0094\u0090" ,""), useDarkColors
                 ? ___xx__x_x____x___x_x__._x____xx___x_xx_xxxxx__x.ToHexString(false)
                 : ___xx__x_x____x___x_x__._xxx_xxx_xxxx_x_xxx__x__.ToHexString(false))
        .Replace(Decode("B#(\":.\u001E", "\u007FÆ3¿eÇ\u000C\u008A¶"  ), 
                 ___xx__x_x____x___x_x__.____xxxx_xxxxx_x_xxx__x_.ToHexString(false))
        .Replace(Decode("" ,"£¢\u000FØ\u009Aù²"), 
                 fontSize.ToString());

        // The hash in the string written below changes whenever the HTML changes, so new content
        // produces a different value, while identical content produces the same one.
        _html = header + body + s_htmlFooter;
        _webView._x_xx_x_x_____xx__xx_ = Decode("kgdrlKM_\0ng+/3\u0005\u0006\u001B\u001A¯",  "\u008CâÂÏ\u009ENÚ*"  )+ $"{_id}" + Decode("i"  , "²ÀV|8\u009A.ñ\u0098"  ) + $"{_html.GetHashCode()}";
    }

    private string _html;

    public void Dispose() 
    {
        // Only the registry entry is removed, so afterwards GetContentStream treats this id as
        // unknown.
        s_instances.Remove(_id);
    }

    public static System.IO.Stream GetContentStream(int id)
    {
        // An unknown id is logged and gets a one-byte stream rather than null; a known id gets its
        // current HTML as UTF-8.
        if (!s_instances.ContainsKey(id))
        {
            s_logger.___x_____xx_x__x____xx__(WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(Decode("ÔúçùÂÇ\u0091", "")+id+(  Decode("" , "" )+s_nextId+(  Decode("`",   "\\L5p)" )))),100);
            return new System.IO.MemoryStream(new byte[1]);
        }
        else
        {
            return new System.IO.MemoryStream(System.Text.Encoding.UTF8.GetBytes(s_instances[id]._html));
        }
    }

    public static string GetResourceName(int id)
    {
        return Decode("", "=\u0081\u0097ào'" );
    }
}
