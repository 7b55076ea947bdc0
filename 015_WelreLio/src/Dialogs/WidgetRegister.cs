/*
 * Builds a fixed-size registration dialog that accepts a key typed, pasted or loaded from a file,
 * and registers when the key checks out. Each path feeds the key text to TryRegister, which parses
 * it into a token, validates the token's fields and, on success, copies them into shared static
 * settings before closing the dialog. Typing one character at a time checks silently, while Enter,
 * a paste of more than one character or a file load shows an error on failure. The identifier
 * shown at the top is also copied to the clipboard when the dialog is built.
 */
using System;
using System.IO;
using Xwt;
using WelreLio.Core;
using WelreLio.___xxxxx____x__xx__xxx.ServerComs;
using WelreLioCore;
using KeyEventArgs = Xwt.KeyEventArgs;

namespace WelreLio.Dialogs;

public class WidgetRegister : _xxxxxxxx____xx____xxxx_
{
    private Xwt.TextEntry _keyEntry;
    private string _fileText = "";
    private string _lastText = "";

    public WidgetRegister()
    {
        Width = 550;
        Height = 170;
        Padding = 30;
        Resizable = false;
        Title = WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(Decode("|) 9:\u000C\r^6\u000EõàúùÀÜÆÙÓê\u008A±\u00AD\u0089\u0091\u008F\u0081\u0099KmtuIIK", "Oð³K?/Ë\u0095"), 0, false);

        var prompt = new VBox()
        {
            
        };
        Content = prompt;
        
        var promptText = new _x_xx__xxx_x_____x_x_x__(WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(Decode("XJK]WXh\u000C7/\u000B\u001F\u0011\u0003\u001BÊêõöÈÆÊ\u0098è´¬\u00A0¸\u0084\u0082»\u0087\u0090Cn||RFZPX", ""), 0, false)) {Wrap = WrapMode.Word};

        Xwt.TextEntry idEntry = new __xxxx_x_xxx_x_____xxx_();
        // The identifier is two static values joined by a decoded separator.
        idEntry.Text = WelreLio._x____xx_x__x_____x__._xx__x_x___x_xx_____x___.___x_____xx_xx__xx__x__x.____xxx___xxx___x_xx__x_ + Decode("", "qÑ\u0087\u0084z") + _xx_xxx__x_xx__x__x__x__.___xxxx_x_x___x__x____.____x_xxx__xxxxx__x____;

        var openLabel = new _x_xx__xxx_x_____x_x_x__(WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(Decode("ZLM_U&f\u000E5)\r\u001D\u0013\råÈèóðÊÄÔ\u0096þª¿±º\u0086\u0090¸\u0096\u0088cA}xGGCRx, 6", "\u009AýG>j¡%"), 0, false)) {MarginTop = 30};
        Xwt.Button open = new _x__x___xxx__x_xx___xxxx(WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(Decode("îØÙÓ©ªú\u009A\u0081\u009D\u0099\u0081\u009Frh[}DEYY[k\u000E!5\u0016\u001B\n0\u0012öÇûúÅÉÝÐúª¦´", "ã6s\u001D\u000Fbwã"), 0, false)); 
        open.Clicked += FileOpen;

        var output = new _x_xx__xxx_x_____x_x_x__(WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(Decode("", "Ï\\*\u0088ïë¦¯\u0005Ù"), 0, false)) {TextAlignment = Alignment.Center};

        var responseLabel = new _x_xx__xxx_x_____x_x_x__(WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(Decode("ÍùöòÊË\u009Dû¢¼¦\u00A0¼\u0090\u008E½\u009Fgdfxx\nn\\M%5\u0002<?\u0006\u0004\u0002\u001D4ãô", "\u0010gß22ãÏ\u0094R"), 0, false));
        
        _keyEntry = new __xxxx_x_xxx_x_____xxx_();
        // Return and keypad Enter both submit the current text with errors shown.
        _keyEntry.KeyPressed += (_, e) => {
            if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
                TryRegister(_keyEntry.Text, true);
        };
        _keyEntry.Changed += (_,_) => {
            // Growth of more than one character in one change, such as a paste, is treated like a
            // submit. The method returns before updating _lastText, so the next keystroke is
            // measured against the length from before the paste.
            if (_keyEntry.Text.Length - _lastText.Length > 1) {
                TryRegister(_keyEntry.Text, true);
                return;
            }
            // Ordinary typing checks quietly, so a partly typed key raises no error.
            TryRegister(_keyEntry.Text, false);
            _lastText = _keyEntry.Text;
        };

        prompt.PackStart(promptText);
        prompt.PackStart(idEntry);
        prompt.PackStart(openLabel);
        prompt.PackStart(open, true);
        prompt.PackStart(output, true);

        var hbox = new HBox();
        hbox.PackStart(responseLabel);
        hbox.PackStart(_keyEntry, true);
        prompt.PackStart(hbox);
        
        // The identifier is placed on the clipboard as soon as the dialog is built, with no action
        // from the user.
        Clipboard.SetText(idEntry.Text);
    }

    /// <summary>
    /// Parses text into a token and registers it only if the token is non-null and passes
    /// validation of its four fields; otherwise it shows an error, but only when showError is true.
    /// </summary>
    private void TryRegister(string text, bool showError)
    {
        WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._x_x_x__xx_x__xx_xxx_xx token = null;
        
        WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___x_x_______.______x_x____xxx__xx<WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._x_x_x__xx_x__xx_xxx_xx>(text, out token);
        if (token != null &&
            _xx_xxx__x_xx__x__x__x__._xx_x__xxxx___x___xxx___.__x_x___xx__xx______xxx_(token.LVUntil, token.LVer,
                token._xxx__xxxxxxxx_xx__xx_x, token.LHCheck))
        {
            // The flag is read before the four assignments and again after them, so the follow-up
            // prompt below runs only when these assignments turned it from false to true.
            var fill = _xx_xxx__x_xx__x__x__x__.__x_xx_xxxxxxxxxxxxx___;
            _xx_xxx__x_xx__x__x__x__._x_x_xx___xxx_xx_x_x_xx_.____xxx_x_xxx_xx__xxxx_x = token.LVer;
            _xx_xxx__x_xx__x__x__x__._x_x_xx___xxx_xx_x_x_xx_._____x______x_xx______xx = token.LVUntil;
            _xx_xxx__x_xx__x__x__x__._x_x_xx___xxx_xx_x_x_xx_.___x___x_x___xx_xx_____ = token.LHCheck;
            _xx_xxx__x_xx__x__x__x__._x_x_xx___xxx_xx_x_x_xx_.___xxx___xxx_x_xxx_xxxx = token._xxx__xxxxxxxx_xx__xx_x;
            if (!fill &&
                _xx_xxx__x_xx__x__x__x__.__x_xx_xxxxxxxxxxxxx___ &&
                _xx_xxx__x_xx__x__x__x__._xxxxxxxxxx_xx__x_xx___x.__x__xx_xxxx_x___x_x(WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(Decode("÷ÊÚ£\u0088°²\u0096\u0080\u009F\u0099ÐS}siCMUs[1)0.\u0004\u000C", "½C±þf%âþã"), 0, false),
                    WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(Decode("", ""), 1, false),
                    new []{WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(Decode("", ""), 0, false), WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(Decode("", ""), 0, false)}) == WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(Decode("ÀüäãñË\u0082üñ", ""), 0, false))
            {
                // Runs only when the prompt's result equals the expected decoded choice.
                _xx_xxx__x_xx__x__x__x__._x__xxxx___x_____xx_x_.__x_____xxxx_x__x____x(true);
            }

            // Successful validation always closes the dialog, whether or not the prompt was shown.
            Close();
        }
        else
        {
            if (showError)
            {
                _xx_xxx__x_xx__x__x__x__._xxxxxxxxxx_xx__x_xx___x.__xxx__xxx_x_____xxxxx__(
                    WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(Decode("", "Zù®\u0087Æ×ë0"), 0, false), WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(Decode("¼ifbz{\rkRLV0, >-\u000F\u0016\u001B\u0017ëé½ÓÏËÀÄÏ¡¨¦\u0095\u0089\u0084\u008B\u009B\u008Fa", ""), 0, false));
            }
        }
    }

    /// <summary>
    /// A cancelled file dialog does nothing. Otherwise the whole file becomes the key text and is
    /// checked with errors shown.
    /// </summary>
    private void FileOpen(object? sender, EventArgs e)
    {
        var open = new OpenFileDialog(WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(Decode("ú¯©º°²\u0097¼\u0098\u009Dw)Oqx\rfXVT\u0012\"\u00122\u000E\u000C", "Jv\u007Fy©\u009F"), 0, false)) {
            Multiselect = false
        };
        if (open.Run())
        {
            using (var stream = new StreamReader(open.FileName))
            {
                _fileText = stream.ReadToEnd();
            }
            TryRegister(_fileText, true);
        }
    }

    /// <summary>
    /// Declared with new, so only calls made through a WidgetRegister reference set Decorated
    /// first. A call through a base-typed reference runs the base Close directly.
    /// </summary>
    public new void Close()
    {
        Decorated = true;
        base.Close();
    }

    /// <summary>
    /// XORs each character with (num + 7*i) % 255, where num is the sum of the key's first four
    /// characters. For example, if num is 100, index 0 uses 100, index 1 uses 107, and index 36
    /// uses 352 % 255 = 97. Running it twice with the same key restores the input.
    /// </summary>
    private static string Decode(string text, string key)
    {
        char num = (char)(key[0] + key[1] + key[2] +
                          key[3]);
        char[] chars = text.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
            chars[i] = (char)(chars[i] ^ (num + i * 7) % 255);
        return new string(chars);
    }

    /// <summary>
    /// The logger is created once for the class, named by a decoded string.
    /// </summary>
    private static readonly WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx.ILogger Log = WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx._xx_x_xxx_x_xxx_x__x_x_x.___x_xx_x__x_xx___x_x_(Decode("õÀÊôÏ¥¢¼÷¤\u0082\u009D\u009E\u0088k{<VFAB\\R&\u000B2,6\u0010\u000C\0\u0012íçÔþÿÉÃÔ", "Q\u0008ÓtN\u009A`²"));
}
