namespace WelreLio.___x__xx_xx____x___x_xx_
{
	using global::System;
	using global::System.Collections.Generic;
	using global::System.Diagnostics;
	using global::System.Reflection;
	using global::WelreLio;
	using global::WelreLio.___x__xx_x_xx___xxx___;
	using global::WelreLio.___x___________xx_x_xx;
	using global::WelreLio.____x___xx___x_x_xxx_;
	using global::WelreLio.____x___xx_________xxxx;
	using global::WelreLio.____x_xxxxx_x_x___x___x;
	using global::WelreLio.______xxx___xxxx_____;
	using global::WelreLio._____x_x_x_xxx_x_x__xxx;
	using global::WelreLio._x______xx_x__x___x____;
	using global::WelreLio._x____xx_______x_xxxx___;
	using global::WelreLio._x_______xxx_xxx__x_x_;
	using global::WelreLio._xx__x_x__xx_x___x_xx_;
	using global::WelreLio.__x___________xx__x___;
	using global::Xwt;
	using global::Xwt.Drawing;

	public class CommandToolbarButton
	{
		private static readonly WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___.ILogger Log = WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._xx___x_xx__x___x_x_x_x.GetLogger(Decode("1\u0004\u00168óéæø³àÎÁÒ´¨¾û\u0088\u008C\u0085\u009D\u009AauL`hWE_qQ \"", "= +Üz\u0083Å\\8E»"));

		private string tooltipBase;
		public __xx_x_x_xxx_xxx_xx_ _xx_xx__xx__xxxxx__xxx { get; private set; }
		public ___xxxxx_x_xx_xxx_xxxx__ _____xx_xx___xx___xx___ { get; private set; }
		private bool active = false;
		public bool _______x_x_xx__x__xxx_x
		{
			get
			{
				return this.active;
			}

			set
			{
				if (value == this.active)
				{
					return;
				}

				this.active = value;
				if (this.active)
				{
					if (this._____xx_xx___xx___xx___ != null)
					{
						this._____xx_xx___xx___xx___.Visible = true;
					}

					this._xx______xxx_xx___xx___();
				}
				else
				{
					if (this._____xx_xx___xx___xx___ != null)
					{
						this._____xx_xx___xx___xx___.Visible = false;
					}
				}
			}
		}

		private void ApplyStyle(string property, string value)
		{
			if (property == "margin-left")
			{
				this._____xx_xx___xx___xx___.MarginLeft = (double)int.Parse(value);
			}
			else if (property == "margin-right")
			{
				this._____xx_xx___xx___xx___.MarginRight = (double)int.Parse(value);
			}
			else if (property == "button-style")
			{
				if (value == Decode("", "r4û°ý\u008B·ØCÄ\u001BÎ\u0085É\u0010\u00861Ü"))
				{
					this._____xx_xx___xx___xx___.__x_____xx_x_xx___xx__xx = true;
				}
				else if (value == Decode(":;\u000B\u0019", "\r¨\t\u0098m\u0015TÝ"))
				{
					this._____xx_xx___xx___xx___.___x__xx______xx_xx___x_ = true;
				}
			}
		}

		internal void _xx____xxxxxxxxx_xx_xx_x()
		{
			if (this._____xx_xx___xx___xx___ == null)
			{
				return;
			}

			var tooltiputl = "";
			var icon = this._xx_xx__xx__xxxxx__xxx.__x___xxx___x_xxxxx__xx;
			if (!string.IsNullOrEmpty(icon))
			{
				tooltiputl = Decode("É⃣×", "mTÔS4x\u008F") + icon;
			}

			this._____xx_xx___xx___xx___.TooltipText = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(this.tooltipBase, 0, false) + tooltiputl;
		}

		private ___xxxxx_x_xx_xxx_xxxx__ CreateButton(string imagePath, string tooltip)
		{
			this.tooltipBase = tooltip;
			Image img = null;
			var sw = new Stopwatch();
			sw.Start();
			try
			{
				img = _x__x___xxxxxx__x_xxxxxx._x__x__xx_xx__xxx_x____x(imagePath, true);
			}
			catch (InvalidOperationException)
			{
				throw new Exception(Decode(")\u0017\u0014èîö¹ÔÈ\u008EÙÓ¢®ñ±²\u0087\u008A\u0091Ûeec8", "kÓ¾q;") + imagePath);
			}

			if (sw.ElapsedMilliseconds > 20)
			{
				var msgtxt = Decode("", "F9Û\u001D'") + imagePath + Decode("", "Q\u0006\u0006oÚ") + $"{sw.ElapsedMilliseconds}" + Decode("\u0099\u00AD´à", "");
				Log.___x_____xx_x__x____xx__(WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(msgtxt));
			}

			var field = new ___xxxxx_x_xx_xxx_xxxx__(img);
			field.WidthRequest = img.Width + 4;
			field.HeightRequest = img.Height + 4;

			if (imagePath.EndsWith(Decode("", "")))
			{
				var srct = imagePath.Substring(0, imagePath.Length - 4);
				var lst = new List<string>();
				var idx = 0;
				while (_x__x___xxxxxx__x_xxxxxx._x__x_xx_x_______xxxxx_(srct + Decode("0", ";-!\u0093vùÉ\u0092") + idx.ToString() + Decode("\u0081ÆÓ£", "<\u0001È©g@Ê")))
				{
					lst.Add(srct + Decode("L", "") + (idx++).ToString() + Decode("G\0\u0019\u0019", ""));
				}

				if (lst.Count > 0)
				{
					field._x__xx_x___xx__x__x_(lst.ToArray(), 0.033 * idx);
				}
			}

			return field;
		}

		protected virtual string _x_x_xxxx___xx_xx__xx_x_ { get { return Decode("SazpAKC", ""); } }

		private string GetImagePath(string name)
		{
			return string.Format(Decode("", "\u0085¢äuðN\u0013\u0086FFím£&Ù}"), this._x_x_xxxx___xx_xx__xx_x_, name);
		}

		private static string Decode(string data, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = data.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
			}

			return new string(chars);
		}

		private static void AttachZoomPopup(___xxxxx_x_xx_xxx_xxxx__ button)
		{
			_xxx_x_xx___xx_xx__xxxxx popup = null;
			button._xxxxx__xx_x__x_x___x__ += (sender, e) =>
			{
				if (popup != null && popup.___xxxxxxxx____x__xx_xx_)
				{
					return;
				}

				var initialZoom = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._____xx__x____xxx__x_x;
				if (__x__xxx______x_x_x_____.__x___xxxxx_x__x______x != null)
				{
					initialZoom = __x__xxx______x_x_x_____.__x___xxxxx_x__x______x._x_x_xx___x__________x_x;
				}

				var zoom = _xx___x____xx_x_xx_xx___.__x____xxx__xx_xx_xx__x_(initialZoom);

				popup = new _xxx_x_xx___xx_xx__xxxxx(
					button,
					zoom,
					value =>
					{
						var id = __x__xxx______x_x_x_____.__x___xxxxx_x__x______x;
						var z = _xx___x____xx_x_xx_xx___._____xx____xxxxxxxxx_x_(value);
						if (id != null)
						{
							id.___xx___xxxx_x_x_xxx_xx(z);
						}
					});

				var location = _xxxxxxxx_xx__x___xx_x__._xx__x___x_x_xx___xxx__.____xx__x__x__xx_xx_x_x(button);
				location.Y += (double)button.ScreenBounds.Height;

				popup.Location = location;
				popup.Show();
			};
		}

		public CommandToolbarButton(__xx_x_x_xxx_xxx_xx_ item)
		{
			this._______x_x_xx__x__xxx_x = true;
			this._xx_xx__xx__xxxxx__xxx = item; var context = new ______x____x___xxx_x_(_x_x__x__xx____xxx____x.__xx_xxx_______x____xxx_);
			if (item._x_xxx___xx_____xx__xx_x == _xxxxx_xx_x___x__xxx.Button)
			{
				try
				{
					this._____xx_xx___xx___xx___ = this.CreateButton(this.GetImagePath(item._xx__x___xxx_xxx_x___xx.__x__xxx_x___xx_xxx_xx), Decode("", "û}náòÒ#") + item._xx__x___xxx_xxx_x___xx.__x__xxx_x___xx_xxx_xx);
				}
				catch (InvalidOperationException)
				{
					throw new Exception(Decode("P|MGW]`3!u?\u0011\u000F\u0010\u000C\u001A¦ïáïÖÆÞ\u0097Øª¾ó", "\u000B\u0012\u0087qô") + item._xx__x___xxx_xxx_x___xx.__x__xxx_x___xx_xxx_xx);
				}

				this._____xx_xx___xx___xx___._xxxxx__xx_x__x_x___x__ += (sender, e) =>
				{
					item._xx__x___xxx_xxx_x___xx._xx_____x_x___x_xx______(context);
				};
				this._____xx_xx___xx___xx___.Sensitive = item._xx__x___xxx_xxx_x___xx.______x_xx____xx__x__xx_(context);
			}
			else if (item._x_xxx___xx_____xx__xx_x == _xxxxx_xx_x___x__xxx._x_____x____x____xxxx___)
			{
				this._____xx_xx___xx___xx___ = this.CreateButton(this.GetImagePath(item._xxxx__x___xx___x__xxx), Decode("éÎÜÌî", "~ÏD\u0012\u0097¬'p") + item._xxxx__x___xx___x__xxx);
				this._____xx_xx___xx___xx___._xxxxx__xx_x__x_x___x__ += (sender, e) =>
				{
					var menu = __xxx_x______xx_x__x____._xx_xx_xxxx_x___xx_xx__x();
					__xxx_x______xx_x__x____._x_____xxx_x__x___(null, menu, item._x_____x_xxx_____x_xx__x, this._____xx_xx___xx___xx___.ParentWindow as __x__xxx______x_x_x_____, true, true);
					_x___x__xx_xx_xxx_x_xx__.___x___xx_x__xx___xx__(menu, this._____xx_xx___xx___xx___);
				};
			}
			else if (item._x_xxx___xx_____xx__xx_x == _xxxxx_xx_x___x__xxx.___xx_x_xxxxxxxxx_x__x__)
			{
				this._____xx_xx___xx___xx___ = this.CreateButton(this.GetImagePath(item._xxxx__x___xx___x__xxx), Decode("ZOJCTR'd", "") + item._xxxx__x___xx___x__xxx);
				CommandToolbarButton.AttachZoomPopup(this._____xx_xx___xx___xx___);
			}
			else if (item._x_xxx___xx_____xx__xx_x == _xxxxx_xx_x___x__xxx.___x_xxx__xx__xxxx_xxx__)
			{
				this._____xx_xx___xx___xx___ = this.CreateButton(this.GetImagePath(item._xxxx__x___xx___x__xxx), Decode("bGB[\\*/|", "Ü¹\u0010zZ®ðbv½+") + item._xxxx__x___xx___x__xxx);
				_x_xx_xx____x_xxx_xx_xxx._x_xxxxxx__xx_xxxx___x__(this._____xx_xx___xx___xx___);
			}
			else if (item._x_xxx___xx_____xx__xx_x == _xxxxx_xx_x___x__xxx._xx_x__xx_xx_x_xx_xx_)
			{
				this._____xx_xx___xx___xx___ = this.CreateButton(this.GetImagePath(item._xxxx__x___xx___x__xxx), Decode("", "\nÕ¿%$áT¦[") + item._xxxx__x___xx___x__xxx);
				_xxx_____x_____xx_xxx_._x______xxxx_xxxx_____x(this._____xx_xx___xx___xx___, item._x_____x_xxx_____x_xx__x);
			}
			else if (item._x_xxx___xx_____xx__xx_x == _xxxxx_xx_x___x__xxx._xx_x__x_x_x_x__xxxxxxxx || item._x_xxx___xx_____xx__xx_x == _xxxxx_xx_x___x__xxx.__xxxxx_xx__xxxx_x_xxx_)
			{
				this._____xx_xx___xx___xx___ = this.CreateButton(this.GetImagePath(item._xxxx__x___xx___x__xxx), Decode("áÆÝÚß«¨ý", "") + item._xxxx__x___xx___x__xxx);
				this._____xx_xx___xx___xx___._xxxxx__xx_x__x_x___x__ += (sender, e) =>
				{
					if (__x__xxx______x_x_x_____.___x_______x_x_x_xx_x__.___x__xx_xx___xxx_xxx_ != null && __x__xxx______x_x_x_____.___x_______x_x_x_xx_x__.___x__xx_xx___xxx_xxx_.___xxxxxxxx____x__xx_xx_)
					{
						return;
					}

					if (item._x_xxx___xx_____xx__xx_x == _xxxxx_xx_x___x__xxx._xx_x__x_x_x_x__xxxxxxxx)
					{
						new WelreLio.___x__xx_xx____x___x_xx_.____x_xxxxx_x_x___x___x._x____x___xxxx__x__x____()._xx_____x_x___x_xx______(
						new ______x____x___xxx_x_(_x_x__x__xx____xxx____x.__xx_xxx_______x____xxx_));
					}
					else
					{
						new WelreLio.___x__xx_xx____x___x_xx_.____x_xxxxx_x_x___x___x._x_xxxx__x__xx_xxxxxx()._xx_____x_x___x_xx______(
						new ______x____x___xxx_x_(_x_x__x__xx____xxx____x.__xx_xxx_______x____xxx_));
					}
				};
			}

			if (this._____xx_xx___xx___xx___ != null)
			{
				this._____xx_xx___xx___xx___.MarginLeft = this._____xx_xx___xx___xx___.MarginRight = 1;

				if (item.__xx__x_x_xxx_x_x_x__ != null)
				{
					foreach (var ln in item.__xx__x_x_xxx_x_x_x__.Split(';'))
					{
						var lnt = ln.Split(':');
						if (lnt.Length == 2)
						{
							var property = lnt[0].Trim();
							var value = lnt[1].Trim();
							this.ApplyStyle(property, value);
						}
					}
				}

				this._xx______xxx_xx___xx___();

				if (this._____xx_xx___xx___xx___.__x_____xx_x_xx___xx__xx)
				{
					this._____xx_xx___xx___xx___._xxxxx__xx_x__x_x___x__ += (sender, e) =>
					{
						this._xx______xxx_xx___xx___();
					};
				}
			}
		}

		public void __x___________xx__x___()
		{
			this._____xx_xx___xx___xx___.Sensitive = this._xx_xx__xx__xxxxx__xxx._xx__x___xxx_xxx_x___xx.______x_xx____xx__x__xx_(new ______x____x___xxx_x_(_x_x__x__xx____xxx____x.__xx_xxx_______x____xxx_));
		}

		public void _xx______xxx_xx___xx___()
		{
			if (!this._______x_x_xx__x__xxx_x || this._xx_xx__xx__xxxxx__xxx == null)
			{
				return;
			}

			var context = new ______x____x___xxx_x_(_x_x__x__xx____xxx____x.__xx_xxx_______x____xxx_);
			if (this._xx_xx__xx__xxxxx__xxx._x_xxx___xx_____xx__xx_x == _xxxxx_xx_x___x__xxx.Button)
				this._____xx_xx___xx___xx___.Sensitive = this._xx_xx__xx__xxxxx__xxx._xx__x___xxx_xxx_x___xx.______x_xx____xx__x__xx_(context);
			else if (this._xx_xx__xx__xxxxx__xxx._x_xxx___xx_____xx__xx_x == _xxxxx_xx_x___x__xxx._x_____x____x____xxxx___)
				this._____xx_xx___xx___xx___.Sensitive = this._xx_xx__xx__xxxxx__xxx._xx___x__xx_xx_xxx___x__ != null ? this._xx_xx__xx__xxxxx__xxx._xx___x__xx_xx_xxx___x__._xxxxxx__x_x___xxxx__xx_(this._____xx_xx___xx___xx___.ParentWindow as __x__xxx______x_x_x_____) : true;
			else if (this._xx_xx__xx__xxxxx__xxx._x_xxx___xx_____xx__xx_x == _xxxxx_xx_x___x__xxx.___x_xxx__xx__xxxx_xxx__ ||
				this._xx_xx__xx__xxxxx__xxx._x_xxx___xx_____xx__xx_x == _xxxxx_xx_x___x__xxx.___xx_x_xxxxxxxxx_x__x__ ||
				this._xx_xx__xx__xxxxx__xxx._x_xxx___xx_____xx__xx_x == _xxxxx_xx_x___x__xxx._xx_x__x_x_x_x__xxxxxxxx ||
				this._xx_xx__xx__xxxxx__xxx._x_xxx___xx_____xx__xx_x == _xxxxx_xx_x___x__xxx.__xxxxx_xx__xxxx_x_xxx_)
				this._____xx_xx___xx___xx___.Sensitive = true;
			else
				this._____xx_xx___xx___xx___.Sensitive = false;


			if (this._xx_xx__xx__xxxxx__xxx._xx__x___xxx_xxx_x___xx != null)
			{
				this._____xx_xx___xx___xx___.Visible = this._xx_xx__xx__xxxxx__xxx._xx__x___xxx_xxx_x___xx._xx___xxx___x__x_x_xx(context);
				if (this._____xx_xx___xx___xx___.__x_____xx_x_xx___xx__xx)
				{
					var isChecked = this._xx_xx__xx__xxxxx__xxx._xx__x___xxx_xxx_x___xx.____xxxx__x_xx_x____xxx_(context);
					if (isChecked != this._____xx_xx___xx___xx___.____x_x_xx______x____xx)
					{
						this._____xx_xx___xx___xx___.____x_x_xx______x____xx = isChecked;
					}
				}
			}

			this._xx____xxxxxxxxx_xx_xx_x();
		}
	}
}
