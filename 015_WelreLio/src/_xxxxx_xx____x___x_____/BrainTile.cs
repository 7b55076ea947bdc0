using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading.Tasks;
using System.Xml.Linq;
using _x_x___xx__x_xxx_____x_;
using _x_x___xx__x_xxx_____x_.__x_xxxx___xxx__xx_xx__x;
using _xx_x_xx__x_x_x______x_;
using __xxxx_x___xx__x_xxx_;
using _xxx_____xx_x_xx___x_x_;
using _xxxx_xx___x___xxxx_;
using _xxx___x_xx_xxx___x_;
using _xxxxxxx___x_xxx_x___;
using ___x_xxxxx_x__x_x____xx_;
using _x___x___x_x________x__;
using _xxxxxx_____xxx_x__xx_;
using _x_x_x__x_xx________x__;
using _xx_x_xxxx______x__x_;
using _xxx__xxx_xx___xx___xxxxx;
using _xxx__xx____xxx_xx__x__;
using _xxxx_x_xx_xxx___x___x_;
using _x__x__x________x___xxx;
using _xx__xx__xxxx_x__x____;
using _x_x_xx_______x_____x_x;
using ___xxx__x___x___x_xx_;
using _x_xxxx_xx_xx___x_xxx;
using WelreLio;
using WelreLio._xxxxxx__x_xxxxx__xxx__;
using WelreLio.___xxxx____x___x___xx_x_;
using _xxxxx_xx_______;
using ____xx_x___xx_____x__x_;
using _x__x_xxxx___xxxxx____;
using Xwt;
			
namespace WelreLio._xxxxx_xx____x___x_____
{
	public class BrainTile : global::Xwt.Canvas
	{
		public const int __xx_xxx__xxx_xxxxx__ = 256;
		public const int _xx_xx__xxxx_xxx___x__ = 20;
		
		private OpenBrainInfo _brainInfo;
		private _xxxx__x__x_xx_x_x____._xx_x_x_x__x_x____x__xx _status;
		private bool _isSelected;
		public Action<OpenBrainInfo> _xxxxx___x_x_xx_xx___;
		private Rectangle _typeIconBounds;
		private Rectangle _roleIconBounds;
		private Rectangle _descriptionBounds;
		private StatusDot _statusDot;
		private ImageView _typeIcon;
		private global::Xwt.ImageView _roleIcon;
		
        public static OpenBrainInfo __x_xx_x_x_xx__xxx_x_xx { get; set; }
		
		public Guid _x__________x_xx_xx__x__
		{
			get
			{
				return _brainInfo.Id;
			}
		}

		public Guid _x_xx_xxxxxx___xxx_xx_x
		{
			get
			{
				return _brainInfo.UserId;
			}
		}

		private ImageView _thumbnail = new global::Xwt.ImageView();

		public BrainTile (OpenBrainInfo brainInfo , bool isSelected )
		{
			_brainInfo = brainInfo;
			_isSelected = isSelected;
			LoadThumbnailAsync();
			ThumbnailCanvas imageBack=new ThumbnailCanvas(_thumbnail,brainInfo.Name,isSelected);
			if (!brainInfo.___xxx___xx_x______xx__)
			{
				imageBack.Opacity = 0.25;
			}
			base.AddChild(imageBack, 0, 0);

			_thumbnail.WidthRequest=_thumbnail.HeightRequest = 256;
			_thumbnail.VerticalPlacement = WidgetPlacement.Center;
			_typeIcon = new ImageView();
			_roleIcon = new ImageView();
			_statusDot = new StatusDot();
			UpdateIcons();

			 ImageView descriptionImageView=new global::Xwt.ImageView(_x_xx_xx__x__x_x_xx____.___x_xxxxx_x__x_x____xx_(Decode("ReqYPHYY\u0010\u0001) 1\u0015\u0007\u001FX4éêõüÓ\u0089ìÇÝª¤\u0082¬¾\u0092\u0098\u0087ÕBieqpH\u0003DU%", "\u008Aß×Ã \u0005¥Ï®÷Ï½"),false));
			Rectangle r = new Rectangle();
			double x = 24;
			r.Left = __xx_xxx__xxx_xxxxx__ - x * 3;
			r.Top = __xx_xxx__xxx_xxxxx__ - 24;
			r.Height = 14;
			r.Width = 14;
			base.AddChild(_roleIcon, r);
			_roleIconBounds = r;

			r.Left+=x;
            base.AddChild(_typeIcon, r);
			_typeIconBounds = r;
			
			r.Left+=x;
			  base.AddChild(descriptionImageView, r);
			_descriptionBounds = r;

			r.Left = 10;
			r.Top = __xx_xxx__xxx_xxxxx__ - 35;
			r.Width = 25;
			r.Height = 25;
            base.AddChild(_statusDot, r);

			if (WelreLio._xxxxxx__x_xxxxx__xxx__.AppDescription._x_x___xx__x_xxx_____x_)
			{
				imageBack.Badge.ButtonPressed += OnButtonPressed;
			}
			base.ButtonPressed += this.OnButtonPressed;

			base.WidthRequest = __xx_xxx__xxx_xxxxx__;
			base.Margin = _xx_xx__xxxx_xxx___x__;
		}

		public void ___xx__x___xx_x__x_xxx__( OpenBrainInfo brainInfo )
		{
			_brainInfo = brainInfo;
			UpdateIcons();
		}

		private void UpdateIcons()
		{
			if (_brainInfo._x____x_xxx_xxx_x_xxxx_x==___xxx_xxx__x_xxx_xxx__x.__x_x_xx_xx__x__x___x_)
			{
				_typeIcon.Image=  Xwt.Drawing.Image.FromResource(Decode("ßúüâÕÏÜÒí\u008E´«´\u0092\u0082\u0084ÕJgp\u007FzU\u0003vI# >\u0004*\u0004\u0018\u0006\t¯ÚêûòÐÎ\u009CÉ®\u00A0", "ñ®«?²nó\u0003"));
				_typeIcon.TooltipText=WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Decode("_|STORYm\u0008#96\u0008>\0\u001Aöüã¹ÌÀÁÜÎ¤", ""));
			}
			else if (_brainInfo._x____x_xxx_xxx_x_xxxx_x==___xxx_xxx__x_xxx_xxx__x.__x___xx_xxxx_xxx____)
			{
				_typeIcon.Image=  Xwt.Drawing.Image.FromResource(Decode("^y}]TL]Ul\r5$5\u0011\u0003\u0003TÈåîñø×\u0085ðË¡®\u00A0\u0086¨\u0082\u009E\u0084\u008B.Tw{\u007FFN\u001FHQ!", "zXAõ\u0015¹c=]sLû"));
				_typeIcon.TooltipText=WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Decode("p!8!8\u0007\u0002@7\u000EâãÿËëÇÙÁÈì\u009A©¹½\u0080\u0088", ""));
			}
			else if (_brainInfo._x____x_xxx_xxx_x_xxxx_x==___xxx_xxx__x_xxx_xxx__x.__xx_x__xx__xx_xxxx_)
			{
				_typeIcon.Image=  Xwt.Drawing.Image.FromResource(Decode("", "OG\u00A0\u009B].yÒ\u0090Í<÷"));
				_typeIcon.TooltipText=WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Decode("ñ¦¹¢¹¸\u0083Ã¶\u0089bc\u007FKkGYAHl\u0005?4?\t", ""));
			}

			if (_brainInfo._x__x_x_xx_x__xxxxxx_xxx==WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_._x___xx_x____xxxxxxx_x_.__xxxx__x__x_x__xxx__
				|| _brainInfo._x__x_x_xx_x__xxxxxx_xxx==WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_._x___xx_x____xxxxxxx_x_.Shared)
			{
				_roleIcon.Image=  Xwt.Drawing.Image.FromResource(Decode("", "¿\u009B\u008Cæ"));
				_roleIcon.TooltipText=WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Decode("\u009B¸\u0097\u0098\u0093\u009Ed&Md|MEdP3.,<0\n\u001E\u0008V*èáýèÖÌÔ", "f\u0098^y\u0008ÍP"));
			}
			else if (_brainInfo._x__x_x_xx_x__xxxxxx_xxx==WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_._x___xx_x____xxxxxxx_x_.__xx__xxx_xxx__x_xxxxx_)
			{
				_roleIcon.Image=  Xwt.Drawing.Image.FromResource(Decode("¢\u0095`Na{HF\u0001rX7 &6\u0010I'\u0018\u001Däïâ¶ÝÔÌÝÕ\u0091½±£«\u0096Â£\u008F`eyt0UBT", "!÷¯.\u001CIàj¹ÞË9"));
				_roleIcon.TooltipText=WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Decode("ö§º£¶¹\u0080Â±\u0088c`~AwVEQS-!;/s4\u001E\u0010\u0015éä", "¢\u0006æ,æG"));
			}
			else if (_brainInfo._x__x_x_xx_x__xxxxxx_xxx==WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_._x___xx_x____xxxxxxx_x_.None)
			{
				_roleIcon.Visible=false;
				_roleIcon.TooltipText=WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Decode("", "ìA,E"));
			}

			this. ___xx_xxx__x_xxxxx_xx_x( _x_xxx____x___x__x_____x._x__x_xx_xxx_x___x__xxxx. __x_xx__xxxxx_xx__xx_( _brainInfo.Id ,  _brainInfo.UserId ));
		}

		public void ___xx_xxx__x_xxxxx_xx_x(  _xxxx__x__x_xx_x_x____._xx_x_x_x__x_x____x__xx status )
		{
			_status = status;
			if( status != null)
			{
				if( status.___x_xxx__x__x_xxxxxxxx != null)
				{
					if( status.___x_xxx__x__x_xxxxxxxx.Value._____xxx____xxxx_x___x_x != 0)
					{
						_statusDot.FillColor=  _x_xx_xx__x__x_x_xx____._x_____xxx_____xx_x_____(status.___x_xxx__x__x_xxxxxxxx.Value);
						_statusDot.Visible=true;
						return;
					}
				}
			}
			_statusDot.Visible=false;
		}

		private async Task LoadThumbnailAsync()
		{
			Xwt.Drawing.Image image=await ___x_xxx___x_xx____x(_brainInfo);
			if(image != null)
				
				Application.Invoke(delegate { _thumbnail.Image=image.WithSize(256); });
			
		}
		public static async Task<Xwt.Drawing.Image> ___x_xxx___x_xx____x( OpenBrainInfo brainInfo )
		{
			if( brainInfo == null)
			{
				return null;
			}
			string path;

			if(!brainInfo.___xxx___xx_x______xx__)
			{
				path=brainInfo._xxx_____x_x__x_xx__x__x;
			}
			else
			{
				path= await _x_xxx____x___x__x_____x._xxx___xxxx__xx_x_x_xx_x._xxx___x___xx_x_xx_x_(brainInfo);
			}
			Xwt.Drawing.Image image=null;
			if(System.IO.File.Exists(path))
			{
				try
				{
				image=_x_xxx____x___x__x_____x._x_x_xx____x____xx_.___xx__xx_x____xxx_xxx(path,-1,-1);

				}
				catch(Exception e)
				{

                    Log._xx_x_xx____xxxxxx_x_xx_(_x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(Decode("ôÀÜ£½\u00A0²\u008D\u0087Ð\u009B\u0091gi}uE\tD_K(.=;\u0008\u0004O[]ââþü\u0080ÐÇÙÐã¨´ø»\u0083\u0081\u0091\u008Ffn1~mI@\u0014", "R+\u0084¯") + path + Decode("¡\u009CØÜÈ×É´®¡»æÃ", ",è²Ç¨\u0084¢+Í\u001BAÚ\u00A0@") + $"{e}"));
					File.Delete(path);
				}
				
			}
			return image;
		}

		static readonly _x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x.ILogger Log =  _x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x.______xx_x__x___xxxx_xxx.GetLogger(Decode("", "\u0090\r¦÷s±ûMÅ"));

		private static string Decode(string text , string key)
		{
			char c=(char) ( key[0]+ key[1]+ key[2]+ key[3]);
			char[] charArray= text.ToCharArray();
			for (int i = 0; i < charArray.Length; i++)
			{
				charArray[i] = (char)(charArray[i] ^ (c + i * 7) % 255);
			}
			return new string(charArray);
		}

		void OnButtonPressed(object sender, global::Xwt.ButtonEventArgs args)
		{
			args.Handled = true;		
			if (!_brainInfo.___xxx___xx_x______xx__)
			{
				return;
			}
			if( ApplicationMouseEvents.____x__xxxxxxx_xxxxxxxx_(args))				
			{
				__x_xx_x_x_xx__xxx_x_xx =  _brainInfo;
				AppController._xxx__x_xx__xx__xx___() ; 
				return;
			}

			if (args.Button==Xwt.PointerButton.Left && args.MultiplePress== 1 && !_typeIconBounds.Contains(args.X,args.Y) &&  !_roleIconBounds.Contains(args.X,args.Y))
			{
				if (_descriptionBounds.Contains(args.X,args.Y))
				{
					__x_xx_x_x_xx__xxx_x_xx =  _brainInfo;
					AppController._xxx__x_xx__xx__xx___() ;
				}
				else
				{
					_xxxxx___x_x_xx_xx___( _brainInfo);
				}
			}

		}

        private class ThumbnailCanvas : global::Xwt.Canvas
		{
            private global::Xwt.Label _titleLabel;
            public ___xxx__xxxxxx_xxxx__xx Badge;
			public ThumbnailCanvas (global::Xwt.ImageView imageView , string title, bool isSelected)
			{
                WidthRequest = HeightRequest = BrainTile.__xx_xxx__xxx_xxxxx__;

                var rect = new Rectangle(0, 0, BrainTile.__xx_xxx__xxx_xxxxx__, BrainTile.__xx_xxx__xxx_xxxxx__);
				_titleLabel = new _xxxx__xxx_xx_____xxx_(title + Decode("\u009F´", "") + WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Decode("\r\"=&=\u0004\u000F_4\u0010çéýõÅýØÂÓ§¢²³\u008D", "0;Â\u0012e;3ñ")))
				{
					Wrap = Xwt.WrapMode.Character,
					TextAlignment=Alignment.Center,
					VerticalPlacement= WidgetPlacement.Start
				};

                this.AddChild(_titleLabel);
                __xxxx__xx____x_x_x____x.___x___x_x__xxx___x_x_xx(this, _titleLabel, rect);

				this.AddChild(imageView);
                __xxxx__xx____x_x_x____x.___x___x_x__xxx___x_x_xx(this, imageView, rect);

				Badge = new ___xxx__xxxxxx_xxxx__xx( BrainTile.__xx_xxx__xxx_xxxxx__ * 0.1, ___xxx__x___x___x_xx_._x__x___x_x__xx___x_xxx_, ___xxx__x___x___x_xx_.__xxx_xx_xxxxx__xxx_x__x, ___xxx__x___x___x_xx_._x_x___xx_xxxx_xxxx, isSelected);
				this.AddChild(Badge);
                __xxxx__xx____x_x_x____x.___x___x_x__xxx___x_x_xx(this, Badge, rect);				

				BackgroundColor = ___xxx__x___x___x_xx_._xxx_xxx______x_x____x;

            }

             private static string Decode(string text , string key)
			{

                char c=(char) ( key[0]+ key[1]+ key[2]+ key[3]);
                char[] charArray= text.ToCharArray();
				for (int i = 0; i < charArray.Length; i++)
				{
					charArray[i] = (char)(charArray[i] ^ (c + i * 7) % 255);
				}
				return new string(charArray);
			}
		}

        private class StatusDot : Xwt.Canvas
		{
			private global::Xwt.Drawing.Color _fillColor;

			public StatusDot()
			{
            }

			public Xwt.Drawing.Color FillColor
            {
				set
				{
					_fillColor = value;
					QueueDraw();
				}

				get
				{
					return _fillColor;
				}
			}

			protected override void OnDraw(Xwt.Drawing.Context ctx , Xwt.Rectangle dirtyRect)
			{
                var bounds = Bounds.Inflate(-4, -4);
                ctx.Arc(bounds.Center.X, bounds.Center.Y, bounds.Width / 2, 0, 360);
				ctx.SetColor(FillColor);
				ctx.FillPreserve();
				ctx.SetColor(___xxx__x___x___x_xx_._x_____x_x_x__xxxx__);
				ctx.SetLineWidth(1);
				ctx.Stroke();
			}
		}
        
	}
}
