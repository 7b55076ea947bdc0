using _x___x___x___x______x__x_;
using _x_______xxx_xxx__x_x_;
using __x____x___x___x___x_x;
using __x_x__x__x_x__x__x__x_x;
using WelreLio;
using WelreLio.___x___________xx_x_xx;
using WelreLio.___x_xx_x__xx__x__x___x;
using WelreLio.___x_xx_x___xxx_x___x_x;
using _xxxxxxxx_xx__x___xx_x__;
using __xxxxxx_x___x_x__xx___x_;
using WelreLio.___xx_x_x__x___x_xx____;
using WelreLio._xxxxxxx_xx_x__x_x_x_;
using ___x_xx_x___x_x_xx_xx_x_;
using ___xx_x__xxx_x__x_x______;
using _xxx__x___xx_xx_x__x_x__x;
using _x_xx_x__x__xxxx_x_x_x_x_;
using WelreLio.___x_xx_x__x__x_xx____x;
using WelreLio.___x_xx_x__x__x_xx____x.__xxx_x___xx_xxx____;
using ___xx_x_x__x___x_xx_x._x_x________x_x_x__xx;
using _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______;
using WelreLio._xx__x_x__xx_x___x_xx_;
using ___x__xxxx_xxxxx___xx_x._x_________x_xxx;
using _xxxx_xxxx__xx__x__xxxx;
using _xxxx_xx_xxxxx_xxx__;
using _xxx_xx_xx_x_xx_x___x;
using _x____xxx_x_x___x__xx_;
using ___xx_x_x__x___x_xx_x;
using ___x_xx_x__x__x_xx____x._xx__xxx_x__x______;

namespace WelreLio.___x__xx_xx____x___x_xx_
{
	public class BrainTile : Xwt.Canvas
	{


		private class Tile : Xwt.Canvas
		{

			Xwt.Label nameLabel;
			public __x_x_x____x_xxx_______ MenuButton;

			public Tile (Xwt.ImageView thumbnail, string name, bool alternateStyle)
            {

				WidthRequest = HeightRequest = 256;

				Xwt.Rectangle bounds = new Xwt.Rectangle (0, 0, 256, 256);

				nameLabel = new ___xx__x_xx__xxxx__x(name + Decode(")\u0002", "") + WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", ""), 0, false) + Decode("T", "kE\u0087E¼@Í|5\u001An"))
                {
                    Wrap = Xwt.WrapMode.WordAndCharacter,
                    TextAlignment = Xwt.Alignment.Center,
                    VerticalPlacement = Xwt.WidgetPlacement.End
                };

                AddChild(nameLabel);
                _x___x__xx_xx_xxx_x_xx__._xx_xxx__x_x_xxxxxxx____(this, nameLabel, bounds);

                AddChild(thumbnail);
				_x___x__xx_xx_xxx_x_xx__._xx_xxx__x_x_xxxxxxx____(this, thumbnail, bounds);

                MenuButton = new __x_x_x____x_xxx_______(256d / 10, ___xx__x_x____x___x_x__._xxx_xxx_xxxx_x_xxx__x__,
                    ___xx__x_x____x___x_x__._x__x__xx_xx___xx___x_x_, ___xx__x_x____x___x_x__._xxxxx__x__xx__xx__x_, alternateStyle);

                AddChild(MenuButton);
                _x___x__xx_xx_xxx_x_xx__._xx_xxx__x_x_xxxxxxx____(this, MenuButton, bounds);
	        }

            private static string Decode(string text, string key)
            {
                var seed = (char)(key[0] + key[1] + key[2] + key[3]);

                char[] chars = text.ToCharArray();

                for (int i = 0; i < chars.Length; i++)
                {
                    chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
                }

                return new string(chars);
            }


        }




		private class ColorDot : Xwt.Canvas
		{
            Xwt.Drawing.Color dotColor;

			public ColorDot ()
			{
			}

            public Xwt.Drawing.Color DotColor
			{
				get {
					return dotColor;
				}
				set {
					dotColor = value;
					QueueDraw();
				}
			}

            protected override void OnDraw (Xwt.Drawing.Context ctx, Xwt.Rectangle dirtyRect)
			{
				Xwt.Rectangle circle = Bounds.Inflate (-4, -4);

				ctx.Arc(circle.Center.X, circle.Center.Y, circle.Width / 2, 0, 360);
				ctx.SetColor(DotColor);
				ctx.FillPreserve();

				ctx.SetColor(___xx__x_x____x___x_x__.___xx_x____x_xx__xxx_xx);
				ctx.SetLineWidth(1);
				ctx.Stroke();
	        }


        }







        public const int _xx______xxxx__xxxxx__xx = 256;

        public const int __x____x__xx_xx__xxxx_x_ = 20;





        WelreLio.___x___________xx_x_xx._xxxx_x__xxx__xxx____xx_ brain;

        WelreLio.___x___________xx_x_xx._x_x__xx__xxx_____x____x._xx__xxx_xx_x_x_xx____xx brainSettings;



        bool alternateStyle;

        public System.Action<_xxxx_x__xxx__xxx____xx_> __xxxxxxx_x_xx___x_xxx__;

        Xwt.Rectangle typeIconBounds,
            syncIconBounds,
            actionIconBounds;




        Xwt.ImageView thumbnailView = new Xwt.ImageView(),
                    typeIcon,
                    syncIcon;



        private ColorDot colorDot;

		public static WelreLio.___x___________xx_x_xx._xxxx_x__xxx__xxx____xx_ ___x_xx_xxxx_x__xx___x_x { get; set; }

		public System.Guid _x_x__xxxx_x_xxx_xx_x___ {
			get {
				return brain.__xx_x_xxxx_x_xxx_x_x__x;
			}
		}

		public System.Guid __x_x__x_x__x_x_x____x__ {
			get {
				return brain.__xxx___x_x___xxx_xxxx__;
			}
		}



		public BrainTile(_xxxx_x__xxx__xxx____xx_ brainItem, bool useAlternateStyle)
		{
			brain = brainItem;
			alternateStyle = useAlternateStyle;

			LoadThumbnail();

            Tile tile = new Tile(thumbnailView, brainItem._x___x_x_xxxxx__xx__xx_, useAlternateStyle);

			if (!brainItem.___xx_xx_x__xxxxxxxxxx_x)
				tile.Opacity = 0.25;

			base.AddChild(tile);

			thumbnailView.WidthRequest = thumbnailView.HeightRequest = _xx______xxxx__xxxxx__xx;

			thumbnailView.VerticalPlacement = Xwt.WidgetPlacement.End;

			typeIcon = new Xwt.ImageView();

			syncIcon = new Xwt.ImageView();

			colorDot = new ColorDot ();
			
			UpdateIcons();

            Xwt.ImageView actionIcon = new Xwt.ImageView (_x__x___xxxxxx__x_xxxxxx._x__x__xx_xx__xxx_x____x(Decode ("ñÄÖø³©¦¸ó\u00A0\u008E\u0081\u0092ug\u007F8TIJU\\3i\u000C'=\n\u0004\"\u000C\u001EòøçµãÊÄÞÑ«â£´\u0086", ""), false));

			double iconSpacing = 24;

			Xwt.Rectangle iconBounds = new Xwt.Rectangle ();

			iconBounds.Left = _xx______xxxx__xxxxx__xx - (iconSpacing * 3);

			iconBounds.Top = _xx______xxxx__xxxxx__xx - 24;

			iconBounds.Height = iconBounds.Width = 14;

			AddChild(syncIcon, iconBounds);


			syncIconBounds = iconBounds;
			iconBounds.Left += iconSpacing ;

			AddChild(typeIcon, iconBounds);


            typeIconBounds = iconBounds;
            iconBounds.Left += iconSpacing;

            AddChild(actionIcon, iconBounds);


            actionIconBounds = iconBounds;
            iconBounds.Left = 10;

            iconBounds.Top = _xx______xxxx__xxxxx__xx - 35;
			iconBounds.Width = iconBounds.Height = 25;
			AddChild(colorDot, iconBounds);





            if (WelreLio.Core.ClientInfo.IsMacOs)
            {
                tile.MenuButton.ButtonPressed += OnButtonPressed;
            }

            ButtonPressed += OnButtonPressed;

			WidthRequest = _xx______xxxx__xxxxx__xx;

			Margin = __x____x__xx_xx__xxxx_x_;
		}



        private static string Decode(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);

            char[] chars = text.ToCharArray();

            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }

            return new string(chars);
        }







        public void __x_____xxxxx_x___x_xx__(WelreLio.___x___________xx_x_xx._xxxx_x__xxx__xxx____xx_ newBrain)
        {
            brain = newBrain;
            UpdateIcons();
        }



        private void UpdateIcons()
        {
            if (brain.___x__x_xxxxxx__xx___x == WelreLio.___x___________xx_x_xx.____x_x_x_x__x_____xxx_.Child)
            {
                typeIcon.Image = Xwt.Drawing.Image.FromResource(Decode("°\u0083\u0097»sifx3`NAR4(>{\u0015\u000E\u000B\u0016\u001D\u000C¨ÏæúËÇãÃß±¹\u00A0ô³\u008D\u0082\u0099\u0089`\"ctF", ""));

                typeIcon.TooltipText = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("CpoPKV]\u0011\u0004?52\u000C:\u0004\u0016\nðÿ½ÈÄÅÀÂØ", "fÆ\u000BÕT"), 0, false);
            }
            else if (brain.___x__x_xxxxxx__xx___x == WelreLio.___x___________xx_x_xx.____x_x_x_x__x_____xxx_.Owned)
            {
                typeIcon.Image = Xwt.Drawing.Image.FromResource(Decode("ØûÿãÚÎßÓê\u008F·ª\u008B\u0093\u0081\u0085ÒMfs~ET\0wN\"#?\u000B+\u0007\u0019\u0001\u0008¬ÚéùýÀÈ\u009DÊ¯¯", "H¦.oeQ"));

                typeIcon.TooltipText = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("]rmVMT_o\n=74\n8\u0006\u0018ôòý»ÏÚÄÒÝÛ", ""), 0, false);
            }
            else if (brain.___x__x_xxxxxx__xx___x == WelreLio.___x___________xx_x_xx.____x_x_x_x__x_____xxx_.Shared)
            {
                typeIcon.Image = Xwt.Drawing.Image.FromResource(Decode("vAUuL$%=t%\r\u001C\u001D\tëû¼ÐÍÆÉÐÏí\u0088£¹¶\u0088¾\u0080\u009Aw\u007Fb6SINUWl9>0", "Ç^\u0005öÓÕb4;\u0089"));

                typeIcon.TooltipText = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", ""), 0, false);
            }

            if (brain._xxxx_x_xxx_xx_xx_xx_x_x == WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._x___x__xx_xx_xxxx.Syncing
                || brain._xxxx_x_xxx_xx_xx_xx_x_x == WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._x___x__xx_xx_xxxx.Synced)
            {
                syncIcon.Image = Xwt.Drawing.Image.FromResource(Decode("Cv@nA[(&a\u00128\u0017\0\u0006\u0016ð©ÇøýÄÏÂ\u0096ý´¬½µ±\u009D\u0091\u0083\u008Bu#AuN@CC[!b#4\u0006", "<Ø`¡\u0087ÈÇ"));
                syncIcon.TooltipText = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode(")\u000E\u0001\náàë»ÞÑËØÖé¯¾½¹\u008B\u0085\u0099\u0083\u0087(XzwKZDRZ", ""), 0, false);
            }
            else if (brain._xxxx_x_xxx_xx_xx_xx_x_x == WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._x___x__xx_xx_xxxx.SyncError)
            {
                syncIcon.Image = Xwt.Drawing.Image.FromResource(Decode("úÝÙ\u0081¸°±±È©\u0091\u0088h~~h1o@U\\':~\u0015,\u0004\u0005\u001D)õéûãî\u008AûÇÛ¬®\u00ADû¬\u008D\u008D", "\u0017eÔ]Ô\u0018µ"));

                syncIcon.TooltipText = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("¬\u008D\u009C\u0085\u009Cbi=XSIFXk-8;;\t\u000B\u0007\u0001\u0005\u00ADÚäúóÏÎ", ""), 0, false);
            }
            else if (brain._xxxx_x_xxx_xx_xx_xx_x_x == WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._x___x__xx_xx_xxxx.NotSynced)
            {
                syncIcon.Visible = false;

                syncIcon.TooltipText = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", "\u0096\u009AJ(òÔ%ªè\u00ADõ"), 0, false);
            }


            __xxxx__x_x__x_xxxx____x(_xxxxxxxx_xx__x___xx_x__.____xx_x_xxxxxx_xxx_xx_x._xxx__xxxxx________x__x_(brain.__xx_x_xxxx_x_xxx_x_x__x, brain.__xxx___x_x___xxx_xxxx__));

		}


        public void __xxxx__x_x__x_xxxx____x(WelreLio.___x___________xx_x_xx._x_x__xx__xxx_____x____x._xx__xxx_xx_x_x_xx____xx settings)
        {
            brainSettings = settings;

            if
               (settings != null
               && settings._xxx_xx__xxxx__xxxx___xx.HasValue
               && settings._xxx_xx__xxxx__xxxx___xx.Value.__xxxxx____xx_x__xxxxxxx != 0)
            {
                colorDot.DotColor = _x__x___xxxxxx__x_xxxxxx._xxxx___x_xxxx_x_____xx_
                    (settings._xxx_xx__xxxx__xxxx___xx.Value);

                colorDot.Visible = true;
            }
            else
            {
                colorDot.Visible = false;
            }
        }




		static readonly WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___.ILogger Logger = WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._xx___x_xx__x___x_x_x_x.GetLogger(Decode ("", "Þ<«\u0085Ñ"));




		async System.Threading.Tasks.Task LoadThumbnail()
		{

			var loaded = await _x_____x_xxxx_x__xxx__xx(brain);


			{
				var image = loaded;

				if (
					image != null
					)
                {

					Xwt.Application.Invoke(() => {

						thumbnailView.Image = image.WithSize(_xx______xxxx__xxxxx__xx );

					}, true
					);
                }
			}
		}


		public static async System.Threading.Tasks.Task<Xwt.Drawing.Image> _x_____x_xxxx_x__xxx__xx(_xxxx_x__xxx__xxx____xx_ brainItem)
		{
			if (brainItem == null)
				return null;

			string path = null;

			if (!brainItem.___xx_xx_x__xxxxxxxxxx_x)
				path = brainItem._x_x_x_x___x_x__x_;

			else
				path = await _xxxxxxxx_xx__x___xx_x__.__x_xx_x__x_xx__xx_xxxx.__xxx__xx_x_xx____x_xxxx(brainItem);


			Xwt.Drawing.Image image = null;

            if (System.IO.File.Exists(path))
            {

				try
				{
				image = _xxxxxxxx_xx__x___xx_x__.__xx_xxx_xx_____x_x__xx.___xx______xxxxx_xx__x_x(path, -1, -1);
				}

				catch (System.Exception ex) 
				{
					Logger.___x_____xx_x__x____xx__ (WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(Decode ("", "÷ä9c\u007F¼c¼9\u0005q1") + path + Decode ("", "É·\u009E¸ZV") + ex));

                    System.IO.File.Delete(path);
                }

				

			}

			return image;

		}



        void OnButtonPressed(object sender, Xwt.ButtonEventArgs args)
        {

            args.Handled = true;

            if (!brain.___xx_xx_x__xxxxxxxxxx_x)
                return;



            if (__x_x_x_______xx____xxx_.__x__x_xxx_x__x_xx_xx_(args))
            {
                ___x_xx_xxxx_x__xx___x_x = brain;
                __xxx_x______xx_x__x____._x_x__x__x___xxx__x___xx();
            }
            else if (args.Button == Xwt.PointerButton.Left && args.MultiplePress == 1 && !typeIconBounds.Contains(args.X, args.Y) && !syncIconBounds.Contains(args.X, args.Y))
            {
                if (actionIconBounds.Contains(args.X, args.Y))
                {
                    ___x_xx_xxxx_x__xx___x_x = brain;
                    __xxx_x______xx_x__x____._x_x__x__x___xxx__x___xx();
                }
                else
                    __xxxxxxx_x_xx___x_xxx__(brain);
            }
        }












    }
}
