/*
 * Popup that hosts an editor view created through NativeUtilities and sizes itself to that view's
 * content. The constructor configures the view, subscribes the link handler, runs BuildLayout,
 * passes a string read from the owner into the view, and only then attaches the size handler.
 * Clicking a link forwards its text, minus a decoded prefix, to an owner member when the prefix
 * matches. Every click disposes the popup, and Dispose ends with a cleanup call on the editor
 * view.
 */
using System;
using Ixlerio;
using OpenAI;
using OpenAI.__x________x_xxxxx_x___;
using WelreLio;
using WelreLio._x_x_x_________xx_____x;
using WelreLio._x_x_x_x____xxxx__x_x_x;
using Client;
using Client._xx_xx_x_x___x____x__;
using _x__xxx________x___xxxx;
using Ixlerio.x___x_x_;
using Ixlerio._xx__xx___x___xx__x_xx_x;
using _x___x__xx____xxxx_xxx;
using _xx___x_xxx_x_____x____x_xxx__;
using _xx__x_x_x__xx__xxx___xx;
using _xx__x__xx_xx_x___xx_xx_;
using x__xx_x___x_x_;
using _xxx__x___x___xx__xx;
using _xx_x_x_x_____x_x__;
using ______xx_x___x___x_x__x_____x_;
using _x_xx___xxx______x____x_xxx____x;
using ________xx_x_x__xx_x__x_x_xx___;
using ___x_xx___x__x_xx;
using _xx__xx_x___x_;
using ____x_x_xxx___x__;
using __xx_x_x_x_x_x___x_xx;
using _xx__xx_xx_x____x___x;
using Xwt;
using _x__xxx_xx_x___x_____x_xx__;
using Client.__xx__x__x_x___x___x;
using _xx___x_x___x__x___x_x_;
using _x_x_x______x_______xxx_x;
using _x__________x_xxxxxx_x__xxx_;
using ________xx_x_x_xx_xx_x_xxx_x_;
using ___x_xxxx_x_xx___x___x;
using __x__x_x______x___x_;
using WelreLio.Sys.x_x_x_x__xx___xx_;

namespace WelreLio._x_x_x_________xx_____x;

public class GptResponsePopup : _xx_x___xxx_xx_x_x_xx__x
{
    private _xx__x_x_x__xx__xxx___xx _owner;

    private Ixlerio._xx__xx___x___xx__x_xx_x.IIxlerioWrapperView _editorView;

    private Xwt.Widget _editorWidget;

    private const int VerticalPadding = 10;

    private const int MaxHeight = 400;

    public GptResponsePopup(_xx__x_x_x__xx__xxx___xx owner)
        : base(owner)
    {
        _owner = owner;
        // Returns the widget and, through the out parameter, the view that every later constructor
        // line configures, so nothing may touch _editorView before this call.
        _editorWidget = __x_xxx_xx_x_xxxxxxxx_.NativeUtilities._x_x_x___xx__x_xx__((Ixlerio.___xx_x_x___xxxx______xx)1, true, out _editorView);
        _editorView.___x_xx_x_x_xx_____xx__x._xx_xxx__xx__x_x_______x._x_xxx___x_xx___xx_xx__x = (Ixlerio._x_xx__xxxx_x__x__x___.__x___xxxx__xxxx_x___x_)2;
        _editorView.___x_xx_x_x_xx_____xx__x._xx_xxx__xx__x_x_______x._xx_xxx___x_x____xxxx_x_ = true;
        _editorView.___x_xx_x_x_xx_____xx__x.______xxx___x_xxx_x__x_x = true;
        _editorView.___x_xx_x_x_xx_____xx__x.____xx___x__xxxx_xxxxx_x = true;
        _editorView.___x_xx_x_x_xx_____xx__x._xx_xx_x_x_xx_x__xx_xxxx = false;
        _editorView.___x_xx_x_x_xx_____xx__x.__xxx___x_x__x__x__xx__ = true;
        _editorView.___x_xx_x_x_xx_____xx__x.__x_xxxx__x_xx_x___ = 90;
        _editorView.___x_xx_x_x_xx_____xx__x.________x__xxxx__x______(_owner._xxxx__xxx__xxxx_xx___xx._x_xx__x____xxx__x__xxx, false);
        _editorView.___x_xx_x_x_xx_____xx__x._x__xx_xxxxx_xxxx_x__xx_(5, 5, 5, 5);
        // Subscribed before any text is set, so links are handled as soon as content exists.
        _editorView._xx_xxxxx_xx_xxx__x_xxx_ += OnLinkClicked;
        BuildLayout();
        string value = _owner.__xxxx_x__xx_xx_x_____x_._x___xxxxx__xx_____xxxx_(_owner.___xxx_________x_x______._x_x_x__x______xx___xxxx, 0);
        _editorView.___x_xx_x_x_xx_____xx__x._xx_xxx__xx__x_x_______x.__xxxx___x_x_____x_xx(_editorView.___x_xx_x_x_xx_____xx__x._xx_xxx__xx__x_x_______x.______xx_x_____xx_____, value);
        // Height follows the reported content size plus 10 units of padding, capped at 400.
        // Content of 150 gives 160, while content of 500 gives 400.
        _editorView._xx_xxx_xxx_xx__xxx__x__ += delegate(object sender, Ixlerio._xx__xx___x___xx__x_xx_x.____xxx___xx_xxxx____xxx e)
        {
            base.Height = Math.Min(400f, 10f + e.__xxx__x____xxx_xx_xxxx);
        };
    }

    private void OnLinkClicked(object sender, Ixlerio._xx__xx___x___xx__x_xx_x._xx___xx___xx_xxxx___xx_ e)
    {
        // The decoded prefix is one character long, matching the Substring(1) below, which strips
        // exactly that character before forwarding.
        if (e._x_xxxxxxxx__xxxx__xx_xx.StartsWith(DecodeString("\u0001", "µ\u0007À¤»\u001c2·")))
        {
            _owner._xxxx__xxx__xxxx_xx___xx._xx___xx_x_x___x_x___x_x(e._x_xxxxxxxx__xxxx__xx_xx.Substring(1));
        }

        // The click is marked handled and the popup is disposed whether or not the link was
        // forwarded, so a popup serves a single click.
        e._x_xx_x_xxx_xx___xx__xxx = true;
        Dispose();
    }

    private void BuildLayout()
    {
        // Starts at the padding height; the size-change handler in the constructor grows it once
        // content is measured.
        Height = 10.0;
        base.Width = 250.0;
        _editorWidget.Margin = 4.0;
        // Background is converted from a colour value exposed by the editor view.
        BackgroundColor = _xx_x_xxx___xx____xx._x_xx____xxx_xxxx_x(_editorView.___x_xx_x_x_xx_____xx__x._x_xx__x____xxx__x__xxx.____x__x__x_x_x___xxxx__);
        Xwt.HBox obj = new Xwt.HBox();
        obj.PackStart(_editorWidget, true, true);
        Content = obj;
    }

    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);
        // The editor view's cleanup runs after the base disposal, and only when a view exists.
        if (_editorView != null)
        {
            _editorView._xx__x_x_xx_xx___x_x();
        }
    }

    /// <summary>
    /// Same XOR scheme as in the dialog. The key needs at least four characters, because its first
    /// four are summed into the seed.
    /// </summary>
    private static string DecodeString(string data, string key)
    {
        char c = (char)(key[0] + key[1] + key[2] + key[3]);

        char[] r = data.ToCharArray();
        for (int i = 0; i < r.Length; i++)
        {
            r[i] = (char)(r[i] ^ ((c + (i * 7)) % 255));
        }

        return new string(r);
    }
}
