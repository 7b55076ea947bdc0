namespace WelreLio.____xxxxx_x_xxx___x__x_ 
{
    public class AttachmentInfoView : Xwt.Canvas
    {
        private WelreLio.__xx__x__x_x__xxxxxx_x_x._x_______xxx____x_xxxx item;
        private Xwt.Drawing.Image icon;
        private _xx_xx_x__x_x___x_x_xx owner;
        private string title;
        private System.Collections.Generic.List<string> details = new System.Collections.Generic.List<string>();
        private const int IconSize = 64;

        public AttachmentInfoView(WelreLio.____xxxxx_x_xxx___x__x_._xx_xx_x__x_x___x_x_xx owner)
        {
            this.owner = owner;
            base.ButtonPressed += new System.EventHandler<Xwt.ButtonEventArgs>(OnButtonPressed);
        }

        public void _x_xx_x_x__xx_x__xxx_xx(WelreLio.__xx__x__x_x__xxxxxx_x_x._x_______xxx____x_xxxx attachment)
        {
            item = attachment;
            bool isUrl = attachment._xx____xxx_xx_xx_xxx_xx == WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx_x___x_xx_x_x__xx_x.Url;
            if (icon != null)
            {
                icon.Dispose();
                icon = null;
            }
            icon = _xxx_xx____xx_xxx_xxxx_._______xxx____xxx_x_x___(attachment, IconSize);
            if (isUrl)
            {
                title = attachment.____x___xx__x_____;
            }
            else
            {
                title = System.IO.Path.GetFileName(attachment.___x__x_xx___x_xxxx_x_xx);
            }
            details.Clear();
            if (isUrl)
            {
                details.Add(attachment.___x_____x_xx____x__x);
            }
            else
            {
                if (attachment._xx____xxx_xx_xx_xxx_xx == WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx_x___x_xx_x_x__xx_x.File || attachment._xx____xxx_xx_xx_xxx_xx == WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx_x___x_xx_x_x__xx_x.PotentialFile)
                {
                    details.Add(WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(Decode("ÊüýÏÅÖ\u0096þ²¹µ¸\u008A\u0084\u0095\u0099\u008A(DzoG[^VR", "XôPð½\u0007¤\u0097ì²Í"), 0, false));
                }
                else if (attachment._xx____xxx_xx_xx_xxx_xx == WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx_x___x_xx_x_x__xx_x.URLFile || attachment._xx____xxx_xx_xx_xxx_xx == WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx_x___x_xx_x_x__xx_x.PotentialURLFile)
                {
                    string folder = attachment.___x__x_xx___x_xxxx_x_xx;
                    int slashIndex = folder.Replace('\\', '/').LastIndexOf('/');
                    if (slashIndex > 0)
                    {
                        folder = folder.Substring(0, slashIndex);
                    }
                    details.Add(folder);
                }
                if (System.IO.File.Exists(attachment.___x__x_xx___x_xxxx_x_xx))
                {
                    System.IO.FileInfo info = new System.IO.FileInfo(attachment.___x__x_xx___x_xxxx_x_xx);
                    long size = info.Length;
                    string sizeText = ___x__x___xxx__xxxx_____.Services._xx_xx_xxx__x_xx_x_x<WelreLio._______x____xxxxx_x_xxxx.INativeClientUtilities>()._x___xxx______x___x_x(size);
                    details.Add(sizeText);
                    details.Add(WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(Decode("¨\u0089\u0080\u0089cnu9_QXRY)%*8)J&\u001D\u001Déáçðø", "°¨:R%ÙX"), 0, false) + Decode("9*", "~~I¼¡;°å\u009F¶") + WelreLio.__xx__x__x_x__xxxxxx_x_x._____x_xx__x_xx_xxxxx___._x_x_x___x_x_xx__x__xx_(info.LastWriteTime, true));
                    details.Add(WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(Decode("", "5È\u001Dº\u00ADì\u008E\u009D¥ga\u00ADÖ38´"), 0, false) + Decode("\u0084å", "¼\u008D4\u0002¸¦ñê{{ð+¨Ú\u0081Ó") + WelreLio.__xx__x__x_x__xxxxxx_x_x._____x_xx__x_xx_xxxxx___._x_x_x___x_x_xx__x__xx_(info.CreationTime, true));
                }
                else if (!System.IO.Directory.Exists(attachment.___x__x_xx___x_xxxx_x_xx))
                {
                    details.Add(WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(Decode("ÊëæïÂÍÔ\u0096þ²¹µ¸\u008A\u0084\u0095\u0099\u008A(K}wGg_Cx*9=>", "û\u0091\u0008ñ{-/¥\u0082\t$Ær³:4Ù-ù"), 0, false));
                }
            }
            base.QueueDraw();
        }

        private void OnButtonPressed(object sender, Xwt.ButtonEventArgs e)
        {
            e.Handled = true;
            if (_x_x___x_x__xxx_xx_x._____xxxx_x_xxx____xx(e))
            {
                owner.__xx_x__x__x_x_x_x_xx_x_ = item;
                if (owner._x_x__xxxx__xx_xx__xxx)
                {
                    __x_x____xx_x_x_____x._x__x__x__x_x______xx_xx(null);
                    return;
                }
                __x_x____xx_x_x_____x.__xx_x_x_____x_xx__x__x_(null, true);
                return;
            }
            if (e.MultiplePress == 2)
            {
                if (item._xx____xxx_xx_xx_xxx_xx == WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx_x___x_xx_x_x__xx_x.Url)
                {
                    _xxx_xx____xx_xxx_xxxx_.__xx___x_xxxx_x______x__(item.___x_____x_xx____x__x, true);
                    return;
                }
                _xxx_xx____xx_xxx_xxxx_.___xx__x__x___x__xx_xx(item.___x__x_xx___x_xxxx_x_xx);
            }
        }

        protected override void OnDraw(Xwt.Drawing.Context ctx, Xwt.Rectangle dirtyRect)
        {
            ctx.DrawImage(icon, 10.0, 10.0, 64.0, 64.0);
            double height = LayoutText(ctx, base.Bounds, true);
            base.HeightRequest = height;
            ctx.MoveTo(0.0, 0.0);
            ctx.LineTo(base.Bounds.Width, 0.0);
            ctx.MoveTo(0.0, base.Bounds.Height);
            ctx.LineTo(base.Bounds.Width, base.Bounds.Height);
            ctx.SetColor(___xxxxxx____x_x__xx_xxx._xx____x_xx__xxx___xxx_x);
            ctx.SetLineWidth(0.5);
            ctx.Stroke();
        }

        private double LayoutText(Xwt.Drawing.Context ctx, Xwt.Rectangle bounds, bool draw)
        {
            using (Xwt.Drawing.TextLayout layout = new Xwt.Drawing.TextLayout())
            {
                ctx.SetColor(___xxxxxx____x_x__xx_xxx.__x_x__xx__xx_x_x__x_x);
                double y = 10.0;
                double x = 84.0;
                layout.Font = base.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);
                layout.Text = title;
                layout.Width = bounds.Width - x - 10.0;
                if (draw)
                {
                    ctx.DrawTextLayout(layout, x, y);
                }
                y += layout.GetSize().Height;
                layout.Font = base.Font;
                foreach (string line in details)
                {
                    layout.Text = line;
                    if (draw)
                    {
                        ctx.DrawTextLayout(layout, x, y);
                    }
                    y += layout.GetSize().Height;
                }
                y = System.Math.Max(y, 74.0);
                y += 10.0;
                return y;
            }
        }

        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + (int)key[1] + (int)key[2] + (int)key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)((int)chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
