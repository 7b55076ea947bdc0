/*
 * Shows a fixed-size, non-resizable activation window. It offers a request code, which is also
 * copied to the clipboard when the window is built, and takes a license either as text in an entry
 * or as the contents of a chosen file. Both paths end in TryActivate, which parses the text,
 * checks the parsed fields, copies them onto shared static settings and closes the window on
 * success. Single-character edits try silently, while a paste, Enter or a file load also reports
 * failure. _previousText carries state between edits so the Changed handler can tell a paste from
 * typing.
 */
using Xwt;

using System;
using System.IO;

using Ixlerio;
using WelreLio._xx__xx__x_x_x___x__xxx_;
using WelreLio.__xx_;
using WelreLio.Client;
using WelreLio.__x__x_xx_xx_xx___x__x_;
using WelreLio._x_x_x__x_x____x_xxxxx;
using WelreLio.__x__xx_x_x_x_x_x_xxx_;

namespace WelreLio._x_x_x_________xx_____x;

public class ____x___x_x___x__xxxxx_x : _xxx__xxx___xx___x_xxx
{
    private static readonly WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__.ILogger Logger = WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__._x__xx_xx_x_xx___x_x_x_.GetLogger(Decode("}ge", "BoKu]IÔĨƸ¬ʿû쾷ûĖȤƨ"));

    private TextEntry _licenseKeyEntry;
    private string _fileContent = "";
    /// <summary>
    /// Holds the entry text as it was after the last edit that grew it by at most one character.
    /// The Changed handler measures growth against it.
    /// </summary>
    private string _previousText = "";

    public ____x___x_x___x__xxxxx_x()
    {
        Width = 550;
        Height = 170;
        Padding = 30;
        Resizable = false;
        Title = _____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Decode("SxsHM]^o\t?&1\r\u0008\u0013\réèà»ÝÀÞØÎÞ²¨\u009B½\u0084\u0085\u0099\u0099\u009B", ""), 0, false);
        VBox mainBox = new();
        Content = mainBox;
        __xx_xx___xx_xx__xx___ introLabel = new(_____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Decode("mYVR*+}\u001B\u0002\u001C\u0006\0\u001CðîÝÿÆËÇÛÙí\u009F¡¿\u00AD\u0087\u0089\u0091®qfV}qC_UO'-", "\u009EÙ/\u0081"), 0, false)) { Wrap = WrapMode.Word };
        TextEntry requestCodeEntry = new ______x___x_x_xx__xx___x();
        // The request code is two values joined by a separator. The constructor's last step copies
        // this same text to the clipboard.
        requestCodeEntry.Text = WelreLio.__x__x_xx____x______x_x_._x___xxx___x___xxx_x_x.____x_x__x__xxxxx__xxx_x.__x__x__x______x_____ + Decode("b\u0005t\u0002$HC.öę˝Ȼҵ쳠ո㱭\u00a0ߵ欨㻲ÿ᫣", "Çā\u001fÄ") + __x_xxx_xx_x_xxxxxxxx_.___x_x__x__xx_xxx_xxx__x._xxxx_xx_x__xxx_x_x__xxx;
        __xx_xx___xx_xx__xx___ fileLabel = new(_____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Decode("t^_)#4t \u000B\u001B\u001F\u000Båÿ÷ÖÆÁÂÜÒ¦ä\u0090´\u00AD\u0083\u008C\u0090\u0082Kkg}SONQU1,\u0016>2\0", "EYî¢zpa"), 0, false)) { MarginTop = 30 };
        _xxxx__xx_xx_x__x_x____x loadButton = new _xxxx__xx_xx_x__x_x____x(_____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Decode("ưЮùττ½", "\u008eĬݲҰ"), 0, false));
        loadButton.Clicked += OnLoadFromFileClicked;
        __xx_xx___xx_xx__xx___ orLabel = new(_____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Decode("\u008F»¸\u008C\u0088\u0089Û½g\u007F{oASKzZ%&86:H\"\u0006", "\u0007\u009A±xP\"§»"), 0, false)) { TextAlignment = Alignment.Center };
        __xx_xx___xx_xx__xx___ keyLabel = new(_____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Decode("èÚÛ\u00AD§¨ø\u009C\u0087\u009F\u009B\u008F`|jY{BG[W%i\u000B;(\u0006\u0018=\u0011\u001CããçþéÌÉ", "\u001E]\u008B¥Õ~`Ëc"), 0, false));
        _licenseKeyEntry = new ______x___x_x_xx__xx___x();
        ((Widget)_licenseKeyEntry).KeyPressed += delegate (object sender, KeyEventArgs e)
        {
            // Enter forces an attempt that shows an error if the text does not validate.
            if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
            {
                TryActivate(_licenseKeyEntry.Text, true);
            }
        };
        _licenseKeyEntry.Changed += delegate
        {
            // For example, if the previous text was "AB" (2) and a 10-character paste makes 12,
            // growth is 10 > 1, so the attempt reports errors. Typing "C" gives 3 - 2 = 1, and
            // deleting gives a negative value, so both try silently. The paste branch leaves
            // _previousText unchanged.
            if (_licenseKeyEntry.Text.Length - _previousText.Length > 1)
            {
                TryActivate(_licenseKeyEntry.Text, true);
            }
            else
            {
                TryActivate(_licenseKeyEntry.Text, false);
                _previousText = _licenseKeyEntry.Text;
            }
        };
        mainBox.PackStart(introLabel);
        mainBox.PackStart(requestCodeEntry);
        mainBox.PackStart(fileLabel);
        mainBox.PackStart(loadButton, expand: true);
        mainBox.PackStart(orLabel, expand: true);
        HBox keyRow = new HBox();
        keyRow.PackStart(keyLabel);
        keyRow.PackStart(_licenseKeyEntry, expand: true);
        mainBox.PackStart(keyRow);
        // Copies the request code as soon as the window is built, so it can be pasted without
        // being selected first.
        global::Xwt.Clipboard.SetText(requestCodeEntry.Text);
    }

    private void TryActivate(string licenseText, bool showError)
    {
        // The license stays null when parsing fails, and the null check below then treats the
        // input as invalid.
        __xxxx_x______x_x__xx_xx._xxxxxxx_x_x_xxx_xx_xx license = null;
        _x__xx__xx_xx_x___xx_._x________xxx__xxxxx__x_(licenseText, ref license);
        if (license != null && __x_xxx_xx_x_xxxxxxxx_._xxx____x_xx___xx_x_x___._x_xxxxx_x_xx__xxx_xxxxx(license.LVUntil, license.LVer, license._xxxx_xx_xx_____xx__, license.LHCheck))
        {
            // Captured before the assignments below, so the check after them can detect the change
            // from unlicensed to licensed caused by this activation.
            bool wasLicensed = __x_xxx_xx_x_xxxxxxxx_.__x_x________xxx_xx_x_x_;
            __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.__x_xxx_xx____xx__xx_ = license.LVer;
            __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._____xxxxxxxx_xx__xxx___ = license.LVUntil;
            __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._xxx__x___x___xxxxxx_x = license.LHCheck;
            __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._xxxx_x____x_x_x_x___xxx = license._xxxx_xx_xx_____xx__;
            // The question is asked only on that change, and the native call runs only if the
            // chosen answer equals the expected button text. Every successful validation closes
            // the window, whatever the answer.
            if (!wasLicensed && __x_xxx_xx_x_xxxxxxxx_.__x_x________xxx_xx_x_x_ && __x_xxx_xx_x_xxxxxxxx_.__xxx__x__xxxxx_x__xx__x._xx__x__x__xxxxxx___xxx(_____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Decode("ɉő\u009cĿͱ,ؑ\u009e¸\u009e£̥خ¨\u009fӎ\u009c܏H¼¾\u00b4\u0089\u00b7\u008aK>9I?\0" + (char)7 + "\0Ⴟ", "−\u008b\u00e3֔\rݴ"), 0, false), _____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Decode("ÖåûÀé×Óµ¡\u00A0¸ó±\u009B\u0095\u008B`ljRxPNQM%#", "gÇ¨¸\u001C¯\u00AD\u001D9¦"), 1, false), new string[2]
            {
            _____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Decode("*\u001A\u0002\tëå¼Öë", "\u0086²tºWÐ"), 0, false),
            _____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Decode("؏؍آܐ۔\u06e5\u06e5৔šϋǍ«\u07bfԕء\u0093ȪìÀºU|Z%'']!#ࡖ۴", "0ÉÅl;Ö\u001F\u0001§;Å"), 0, false)
            }) == _____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Decode("XT\\[YSj\u0004\u0019", ""), 0, false))
            {
                __x_xxx_xx_x_xxxxxxxx_.NativeUtilities._x__xx___x_____xx__x_x__(true);
            }
            Close();
        }
        else if (showError)
        {
            // Reached only for invalid input when showError is true. Silent attempts from typing
            // end here with no message.
            __x_xxx_xx_x_xxxxxxxx_.__xxx__x__xxxxx_x__xx__x._x__x_xxx__xx_x_x__xx_(_____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Decode("y18>*q#\u001F\u0006\u0014ðÝùãòÀ", "jô\"ºb.\u00A0\u000FÂ\u000FvÁ$zúc"), 0, false), _____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Decode(")úE\r\u0007Ať۱ຸ࢜ᾝ\u2d65᫘d\u009adtㄵʒ", "Ï-\u0006{:\n\u008A"), 0, false));
        }
    }

    private void OnLoadFromFileClicked(object sender, EventArgs e)
    {
        OpenFileDialog dialog = new OpenFileDialog(_____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Decode("ÛðÈÙÑÕ¶\u009F¹²©Ë\u00AD\u0097\u009E,EyyuqCuS--", ""), 0, false))
        {
            Multiselect = false
        };
        // Run returns true only when a file was chosen. The whole file is read as text and
        // validated with errors shown.
        if (dialog.Run())
        {
            using (StreamReader reader = new StreamReader(dialog.FileName))
            {
                _fileContent = reader.ReadToEnd();
            }
            TryActivate(_fileContent, true);
        }
    }

    /// <summary>
    /// Declared with new, so this version runs only when called through this type, not through a
    /// base Window reference. It sets Decorated before closing.
    /// </summary>
    public new void Close()
    {
        base.Decorated = true;
        base.Close();
    }

    private static string Decode(string text, string key)
    {
        // The mask seed is the sum of the first four key characters. Each character is XORed with
        // (seed + 7 * index) % 255. For example, with a seed of 100, index 2 uses (100 + 14) % 255
        // = 114. XOR undoes itself, so the same key turns encoded text back into plain text.
        char c = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] array = text.ToCharArray();
        for (int i = 0; i < array.Length; i++)
        {
            array[i] = (char)(array[i] ^ (c + i * 7) % 255);
        }
        return new string(array);
    }
}
