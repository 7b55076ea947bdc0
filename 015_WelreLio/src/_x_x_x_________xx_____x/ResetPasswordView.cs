using System;
using Xwt;
using System.Linq;
using System.Threading.Tasks;
using WelreLio._xx__xx__x_x_x___x__xxx_;

namespace WelreLio._x_x_x_________xx_____x;

public sealed class ResetPasswordView : VBox
{
    readonly _xxxx__x__________x_____ _model;
    readonly TextEntry _emailEntry;
    
    public ResetPasswordView(_xxxx__x__________x_____ model)
    {
        _model = model;
        HeightRequest = 110;
        WidthRequest = 260;

        _emailEntry = new ______x___x_x_xx__xx___x { HeightRequest = 28, PlaceholderText = _____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(DecodeString(@"vhzhusr\'&(\n:=&/*/95Jɵ˔Ǡ\œ\ŀĤȵȭƸʳȡsxyǬǢ\Ĭȥ˿\Ȼ\Ɣя˒", @"̛\ӗι¼\È\Ƕ\Ķ\Ś\ľáÜ½Ë"), 0, false), HorizontalPlacement = WidgetPlacement.Fill, };
        _emailEntry.KeyReleased += async (sender, e) =>
        {
            if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
            {
                await SubmitAsync();    
            }
        };
        
        var textBtn = new _xxxx__xx_xx_x__x_x____x(_____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(DecodeString("\u008E¸¹³\u0089\u008AÚ·lmxv1uHZ_\u0007$1>2", "-5_\tz\u0016×½´"), 0, false)) { HeightRequest = 28, HorizontalPlacement = WidgetPlacement.Fill, };
        textBtn.Clicked += OnSubmitButtonClicked;

        var linkBtn = new LinkLabel(_____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(DecodeString("\u0014>?\t\u0003\u0014TÍçèÿó\u008AçÝÞ©©", "®£Í0Á\u000C´i"), 0, false))
        {
            HorizontalPlacement = WidgetPlacement.Center, MarginTop = 10
        };
        linkBtn.NavigateToUrl += (sender, args) => model.___xx_xxxxx__xxx_xx___x<__x_xxxx_x_xx_x_xxxxxxx_>(_xxxxx__x_x_x_x_xxxx_._xxxxxxxxxx__xxxxxxx__x_);
        PackStart(_emailEntry, false);
        PackStart(textBtn, false);
        PackStart(linkBtn, true);
        
        _emailEntry.SetFocus();
        
        if (_x_x___x_x_xx_xx_x_xx__x.IsMacOS)
        {
            textBtn.KeyReleased += async (sender, e) =>
            {
                if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
                {
                    await SubmitAsync();    
                }
            };    
        }
    }
    
    async void OnSubmitButtonClicked(object sender, EventArgs e)
        => await SubmitAsync();
    
    async System.Threading.Tasks.Task SubmitAsync()
    {
        _model.____xx_x_xx_xx________x_ = string.Empty;
        _model.___xx_xxxxx__xxx_xx___x<___xxx_x_x__xx__xx_xx_>(_xxxxx__x_x_x_x_xxxx_.__xxx_xxx___xxxxxxx_x_x);
        
        await System.Threading.Tasks.Task.Delay(1000);
        
        var response = await _model._x_x_x__x_xxxx__xxx__x__._x_xx__xx_xxxxx__xxxxxxx(_emailEntry.Text);
        
        if (!response.__xx_x__x____xx__x_x__xx())
        {
            _model.____xx_x_xx_xx________x_ = response.Errors.FirstOrDefault() ?? string.Empty;
            _model.___xx_xxxxx__xxx_xx___x<ResetPasswordView>(_xxxxx__x_x_x_x_xxxx_._xxxxxxxxxx__xxxxxxx__x_);    
            return;
        }
        
        _model.___xx_xxxxx__xxx_xx___x<_x_x__xxxxx_xx___xxx_xx_>(_xxxxx__x_x_x_x_xxxx_.__xxx_xxx___xxxxxxx_x_x);
    }

    static string DecodeString(string text, string key)
    {
        var seed = (char)(key[0] + key[1] + key[2] + key[3]);
        var chars = text.ToCharArray();
        for (var i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
        }
        return new string(chars);
    }
}
