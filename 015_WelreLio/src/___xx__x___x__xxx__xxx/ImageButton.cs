using System;
using System.Linq;
using Xwt;
using Xwt.Drawing;
using WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x;
using WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_;
using WelreLio.___x__xx_xxx__x__xx_xx_;

namespace WelreLio.___xx__x___x__xxx__xxx
{
	public class ImageButton : Xwt.Canvas
	{
		private _xxx______x__xx__x__x_xx _label;
		private Color _defaultTextColor;
		private Color _defaultBackgroundColor;
		private IAttachmentSource _source;
		private __xx__xxx__xx__xxx _host;
		private string _emptyText;

		public EventHandler ____xx__xxxx_xxxxxx____x;
		public EventHandler _xx_x__xxx__xx__xx_;

		public IAttachmentSource _xx_x__xx_x_____x____x_
		{
			get
			{
				return _source;
			}
			set
			{
				_source = value;

				if (_source == null)
				{
					_label.___________xx_xx_xx__xx = _emptyText;
					_label._xx_xx____xxxxx_______xx = _x_x_____x____xx___xx_.____x____x___xx__xxxx_x;
					_label.BackgroundColor = Colors.Transparent;
					_label.__x_x_xx_xxxxxxxx_x__xx_ = null;
					return;
				}

				_label.___________xx_xx_xx__xx = _host.__xx_xx__x____xxxx_x_x(_source).Item;
				_label._xx_xx____xxxxx_______xx = _defaultTextColor;
				_label.BackgroundColor = _defaultBackgroundColor;
				_label.__x_x_xx_xxxxxxxx_x__xx_ = null;

				if (_source is ___xxx_x_____xxxxx_xxx_)
				{
					var tag = (___xxx_x_____xxxxx_xxx_)_source;
					((__xxx_x__xx_x__x__xx_x__.__xx_x_xx__xxx__x_xxx_xx<___xxx_x_____xxxxx_xxx_>)_host._xx___x_x_xx_x____x___xx())._xx__xx_x_xx_xxx___x_xx(tag);

					if (tag._xx______xxx_x_____.HasValue)
					{
						_label._xx_xx____xxxxx_______xx = ___x_xx_xx_x__xx______xx.__xx____x_____xx__xxx__(tag._xx______xxx_x_____.Value);
					}
					if (tag._x____x_x____x_x_x_x___x.HasValue)
					{
						_label.BackgroundColor = ___x_xx_xx_x__xx______xx.__xx____x_____xx__xxx__(tag._x____x_x____x_x_x_x___x.Value);
					}
					if (!string.IsNullOrEmpty(tag.__x_xx_____xx_x_x._xxxxxxx_xx__xx_xxx__xxx))
					{
						if (___x_xx_xx_x__xx______xx._xx__xxx___xxxxxx__xxx(tag.__x_xx_____xx_x_x._xxxxxxx_xx__xx_xxx__xxx))
						{
							try
							{
								_label.__x_x_xx_xxxxxxxx_x__xx_ = _xx_____xx_xxxx_xx__xxx_._x___x_x_xxx__xx_xxxx___
									._x_xx_x__xx_xxxxx____xx_(tag.__x_xx_____xx_x_x._xxxxxxx_xx__xx_xxx__xxx, 200000L)
									.WithBoxSize(12);
							}
							catch (Exception ex)
							{
								Log.__xxx_xxx_x_xxxxx_xx__xx(_____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(
									string.Concat(
										DecodeString("", "Æò#B1à\u0096NØL"),
										tag.__x_xx_____xx_x_x._xxxxxxx_xx__xx_xxx__xxx,
										DecodeString("sbU", ";ùNÍ²\u0083²\u0094#kÀ¦S"),
										$"{ex}"),
									Array.Empty<object>()), 55);
							}
						}
						else
						{
							_label.__x_x_xx_xxxxxxxx_x__xx_ = _xx_____xx_xxxx_xx__xxx_._x___x_x_xxx__xx_xxxx___.__x_xx__x___xxx___x_x__(
								tag.__x_xx_____xx_x_x._xxxxxxx_xx__xx_xxx__xxx, 12);
						}
					}
				}
				else if (_source is __x_x__xx_xx___x_xx_x)
				{
					var typeSource = (__x_x__xx_xx___x_xx_x)_source;
					((__xxx_x__xx_x__x__xx_x__.__xx_x_xx__xxx__x_xxx_xx<__x_x__xx_xx___x_xx_x>)_host._xx_xx_x_xxxxx_x____x_x())._xx__xx_x_xx_xxx___x_xx(typeSource);
					if (typeSource.__x_xx____x____x__x___x_.HasValue)
					{
						_label.BackgroundColor = ___x_xx_xx_x__xx______xx.__xx____x_____xx__xxx__(typeSource.__x_xx____x____x__x___x_.Value);
					}
				}
			}
		}

		private static string DecodeString(string value, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = value.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}

		public ImageButton(
					__xx__xxx__xx__xxx host,
					IAttachmentSource source,
					string emptyText)
		{
			_host = host;
			if (emptyText != null)
			{
				_emptyText = emptyText;
			}
			else
			{
				_emptyText = WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(DecodeString("", "½.n>Æ¬gY"), 0, false);
			}

			_label = new _xxx______x__xx__x__x_xx(__xxx__x__x__xxxxxx__x._x_xx_x__x__xx__xxx___xx,
				true,
				__x_x__x__xxx_xxx____x__._xxx_xxxx__xxx_xxx___x,
				source as ISearchableEntity,
				false,
				0,
				null,
				null,
				null);
			_label._xx_xx____xxxxx_______xx = _defaultTextColor = ___x_xx_xx_x__xx______xx.__xx____x_____xx__xxx__(host.__xxx_x_xxx___x___x_____._x________xx__xx_xxxxx_._xx_x_x___x__xxx____xx_);
			_label.___x__xxx_x_x____x__xx = true;
			_label.BackgroundColor = _defaultBackgroundColor = ___x_xx_xx_x__xx______xx.__xx____x_____xx__xxx__(host.__xxx_x_xxx___x___x_____._x________xx__xx_xxxxx_._xx_x____xxx_xxx_xxxx);
			_label.__xx______x_xxx_x_x_xx = ___x_xx_xx_x__xx______xx.__xx____x_____xx__xxx__(host.__xxx_x_xx_x___x__xxx__x._x_xx_xx___x_____xx__xx_._x________xx__xx_xxxxx_._xx__x_x_x_x___xx_xxxxxx);
			_label._x__xx_____x___xx_x___xx = ___x_xx_xx_x__xx______xx.__xx____x_____xx__xxx__(host.__xxx_x_xx_x___x__xxx__x._x_xx_xx___x_____xx__xx_._x________xx__xx_xxxxx_._xxx__xxxx___________x__);
			_xx_x__xx_x_____x____x_ = source;

			WidthRequest = 100;
			HeightRequest = 20;
			AddChild(_label);
			this.ButtonReleased += (sender, e) =>
			{
				HandleRelease(e.X, e.Y);
			};
			_label.ButtonReleased += (sender, e) =>
			{
				HandleRelease(_label.Bounds.X + e.X, _label.Bounds.Y + e.Y);
			};
		}

		private void HandleRelease(double x, double y)
		{
			if (Bounds.Contains(x, y))
			{
				if (_xx_x__xx_x_____x____x_ != null)
				{
					____xx__xxxx_xxxxxx____x?.Invoke(this, EventArgs.Empty);
				}
				else
				{
					_xx_x__xxx__xx__xx_?.Invoke(this, EventArgs.Empty);
				}
			}
		}

		protected override void OnBoundsChanged()
		{
			base.OnBoundsChanged();
			var padding = WelreLio._x_x___xxx_xx___xxx__x_._______x_xx__xx_x._xxx_xxxxxxxxx_x____xxxx ? 5 : 2;
			var bounds = Bounds.Inflate(-padding, -padding);
			XwtWidgetHelper.__x___xxx___xxxxx__(this, _label, bounds);
		}

		protected override void OnDraw(Context ctx, Rectangle dirtyRect)
		{
			ctx.RoundRectangle(Bounds.Inflate(-0.5, -0.5), 5);
			ctx.SetColor(_x_x_____x____xx___xx_.Border);
			ctx.Stroke();
		}

		private static readonly ILogger Log = _x_xxxx_xxxxxxxxx_x__x_x.GetLogger(
			DecodeString("ÜçóßÖÊÛ×î\u0083«¦·\u0097\u0085\u0081ÖAszt\u007FKGTVK\u0015\"!)\u0001\u000C2\u0002\nñãý", "³§¦\u0086`âÇ\u0080"));

	}
}
