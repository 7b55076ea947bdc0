/*
 * Shows one attachment as a custom-drawn Xwt canvas with a 64-pixel icon, a bold title and a list
 * of detail lines. SetAttachment must run before drawing or clicks, since it fills the icon, title
 * and details that OnDraw and OnButtonPressed read. OnDraw paints the icon, then uses LayoutText
 * to draw the text and measure its height. It feeds that height back into HeightRequest so the
 * widget grows to fit the text. A recognised press hands the attachment to the host, and a double
 * press opens the URL or the path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using WelreLio._x_xxx__xx_xxx___;
using WelreLio._x_x_xxx__xx__x_xxx_x___;
using WelreLio._xxxx__xxx_x___x__xx_xx;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxx__xxxxxx___xx____xx {
    public class AttachmentInfoView: Canvas {
        const int IconSize=64;
        _x_x_x_x___xx_x__xx_x___ host;
        _x_xxx__xx_xxx___._x__xx_x_x_xx_x_x____xxx attachment;
        Image icon;
        string title;
        /// <summary>
        /// Lines drawn under the title in order; refilled on every SetAttachment call.
        /// </summary>
        readonly List<string> details=new List<string>();

        public AttachmentInfoView(_x_x_x_x___xx_x__xx_x___ host) {
            this.host=host;
            ButtonPressed+=OnButtonPressed;
        }
        public void SetAttachment(_x_xxx__xx_xxx___._x__xx_x_x_xx_x_x____xxx attachment) {
            this.attachment=attachment;
            bool isUrl=attachment._x_xx__xxxxxx_x_xxx_xxx_==_xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_xxxx___x_x_____x_.ExternalUrl;
            // The previous icon is disposed before it is replaced, so switching attachments does
            // not keep old images alive.
            icon?.Dispose();
            icon=_x____xxx_x_x_xxxxxx__._xxxxxx_____x______xx_x_(attachment,IconSize);
            if(isUrl) {
                title=attachment._x_x__xx__x___x_x__xx_xx;
            }
            else {
                // Non-URL attachments show only the file name part of their path as the title.
                title=Path.GetFileName(attachment._x_xx_xx_x__xxxx__xxx___);
            }
            details.Clear();
            if(isUrl) {
                details.Add(attachment._xx_x____xxx_x_x_x_xxx_);
            }
            else {
                if(attachment._x_xx__xxxxxx_x_xxx_xxx_==_xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_xxxx___x_x_____x_.InternalFile||
                   attachment._x_xx__xxxxxx_x_xxx_xxx_==_xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_xxxx___x_x_____x_.InternalDirectory) {
                    details.Add(_xx___x_xx__x__xx_xxxxx_.GetText(DecodeString("\\vGA[\\l\u0008$#?\u0006\u0004\u001E\u001Fïü¡ßóÐÎÀ×¡«",""),0,false));
                }
                else if(attachment._x_xx__xxxxxx_x_xxx_xxx_==_xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_xxxx___x_x_____x_.ExternalFile||
                        attachment._x_xx__xxxxxx_x_xxx_xxx_==_xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_xxxx___x_x_____x_.ExternalDirectory) {
                    var path=attachment._x_xx_xx_x__xxxx__xxx___;
                    // Backslashes become slashes only to find the last separator, and the cut is
                    // made on the original path, so its separators are kept: "C:\docs\a.txt" gives
                    // index 7 and "C:\docs". An index of 0 or -1 keeps the whole path.
                    int lastSlash=path.Replace('\\','/').LastIndexOf('/');
                    if(lastSlash>0) {
                        path=path.Substring(0,lastSlash);
                    }
                    details.Add(path);
                }
                // File size, modified time and created time are added only when the path is an
                // existing file.
                if(File.Exists(attachment._x_xx_xx_x__xxxx__xxx___)) {
                    var fileInfo=new FileInfo(attachment._x_xx_xx_x__xxxx__xxx___);
                    long fileSize=fileInfo.Length;
                    string fileSizeText=__x__x_xx__x_x_xx___x_x.__x___xx_xx__xx_xx__xx_x._xxxx_xxxx_x_x______xx_<INativeClientUtilities>()._x__xx_xx___xxxx__xxx_(fileSize);
                    details.Add(fileSizeText);
                    details.Add(_xx___x_xx__x__xx_xxxxx_.GetText(DecodeString("7äûü÷úÁ\u0085óÍ´¦\u00AD½±\u0086\u0084\u0085ÖMhj|zJOU","kSLo\u0083"),0,false)+DecodeString("¦\u0083","M\u0011hÕô4iñ-\u0081 \u00A0\\°")+_xx__xx_xxx__x__xxx__xx._x__x___xxx_x_xxx__xxx(fileInfo.LastWriteTime,true));
                    details.Add(_xx___x_xx__x__xx_xxxxx_.GetText(DecodeString("kHGH#.5y\u001F\u0011\u0018\u0012\u0019éåêøé\u008AèÀÜ¡³«±","Ìð\u00ADº³"),0,false)+DecodeString("eF","gVv+7Âaö$$ÁP\u0088\t¸")+_xx__xx_xxx__x__xxx__xx._x__x___xxx_x_xxx__xxx(fileInfo.CreationTime,true));
                }
                else if(!Directory.Exists(attachment._x_xx_xx_x__xxxx__xxx___)) {
                    details.Add(_xx___x_xx__x__xx_xxxxx_.GetText(DecodeString(")\u000E\u0001\náàë»Ý×ÞÐÛ×«¨º¯Ì¯\u0099\u009B\u009BHb`]M\\^S",""),0,false));
                }
            }
            // Only schedules a repaint; the new height is worked out in the next OnDraw.
            QueueDraw();
        }
        void OnButtonPressed(object sender,ButtonEventArgs args) {
            // Every press is marked handled, even one that matches neither branch below.
            args.Handled=true;
            if(_x__x_xx__x_x_____xxx_.___xx_x__x______x_xxx(args)) {
                host.__x__x____x_x____xx__xx_=attachment;
                if(host._x_x_x_xxx_x____x____xx) {
                    _x_xxxxxxxxx_xxx_x_xx_x._xx___x__x_xxxx__x__x_xx(null);
                }
                else {
                    _x_xxxxxxxxx_xxx_x_xx_x.___x___x___xxx__xxx_x__x(null,true);
                }
                return;
            }
            // A double press opens the URL for ExternalUrl attachments and passes the stored path
            // otherwise.
            if(args.MultiplePress==2) {
                if(attachment._x_xx__xxxxxx_x_xxx_xxx_==_xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_xxxx___x_x_____x_.ExternalUrl) {
                    _x____xxx_x_x_xxxxxx__._xxxxx_xxxx___xx___xx(attachment._xx_x____xxx_x_x_x_xxx_,true);
                }
                else {
                    _x____xxx_x_x_xxxxxx__._x__x__xx_xxxxx_x_x_x__x(attachment._x_xx_xx_x__xxxx__xxx___);
                }
            }
        }
        protected override void OnDraw(Context ctx,Rectangle dirtyRect) {
            ctx.DrawImage(icon,10,10,IconSize,IconSize);
            // Setting HeightRequest from the measured text lets the canvas resize itself after
            // each layout.
            double heightRequest=LayoutText(ctx,Bounds,true);
            HeightRequest=heightRequest;
            // Draws 0.5-wide separator lines along the top and bottom edges in one stroke.
            ctx.MoveTo(0,0);
            ctx.LineTo(Bounds.Width,0);
            ctx.MoveTo(0,Bounds.Height);
            ctx.LineTo(Bounds.Width,Bounds.Height);
            ctx.SetColor(_x_xxx_x_xxx_xx_xx__x_x_.___xx__x___xx_xx__x);
            ctx.SetLineWidth(0.5);
            ctx.Stroke();
        }
        static string DecodeString(string text,string key) {
            char salt=(char)(key[0]+key[1]+key[2]+key[3]);
            var input=text.ToCharArray();
            for(int i=0;i<input.Length;i++) {
                input[i]=(char)(input[i]^(salt+(i*7))%255);
            }
            return new string(input);
        }
        /// <summary>
        /// Lays out the bold title and then each detail line, adding each layout's height to y.
        /// When draw is false it only measures, and it returns the total height needed.
        /// </summary>
        double LayoutText(Context ctx,Rectangle bounds,bool draw) {
            using(var layout=new TextLayout()) {
                ctx.SetColor(_x_xxx_x_xxx_xx_xx__x_x_.__xx_x__x_xx__xx_x_x__x_);
                var y=10.0;
                // 84 is the 10-pixel margin plus the 64-pixel icon plus a 10-pixel gap.
                var x=84.0;
                layout.Font=Font.WithWeight(FontWeight.Bold);
                layout.Text=title;
                // The text wraps to the width left after the icon column and a 10-pixel right
                // margin.
                layout.Width=bounds.Width-x-10;
                if(draw) {
                    ctx.DrawTextLayout(layout,x,y);
                }
                y+=layout.GetSize().Height;
                layout.Font=Font;
                foreach(string line in details) {
                    layout.Text=line;
                    if(draw) {
                        ctx.DrawTextLayout(layout,x,y);
                    }
                    y+=layout.GetSize().Height;
                }
                // Height is at least the icon's bottom edge (10+64) plus a 10-pixel margin. A
                // 20-high title and two 16-high lines give 62, which is raised to 74 and then to
                // 84.
                y=Math.Max(y,74);
                y+=10;
                return y;
            }
        }
    }
}
