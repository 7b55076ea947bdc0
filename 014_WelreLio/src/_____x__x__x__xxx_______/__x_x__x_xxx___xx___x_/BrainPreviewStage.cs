using System;
using CoreFx.System.Drawing;
using WelreLio._x__xx________xx___x___x;

namespace WelreLio._____x__x__x__xxx_______.__x_x__x_xxx___xx___x_
{
	public class BrainPreviewStage : IStageController
	{
		private const float BaseFontSize = 16f;
		private readonly ____xxxx___x_xxxxxx__x_x _settings;
		private readonly bool _hasImage;
		private readonly string _imagePath;
		private bool _needsRender;
		private bool _resetPending;
		private readonly _xxx_xx_xxx_xxx__x__xx__ _stage;

		public _xxx_xx_xxx_xxx__x__xx__ _x_x_xxxx___xxxxx__x_x_x()
		{
			return _stage;
		}

		public Action __xx__xxxxxxxxx_x_xxxx_ { get; set; }

		public bool ___xx__xx_x_x__xx__xxxx_()
		{
			return false;
		}

		private LabelStyle _label = new LabelStyle();

		public BrainPreviewStage(____xxxx___x_xxxxxx__x_x settings, bool hasImage, string imagePath,
			_xxx_xx_xxx_xxx__x__xx__ stage)
		{
			_stage = stage;
			_settings = settings;
			_hasImage = hasImage;
			_imagePath = imagePath;
		}

		public void ___x_xxx_xxxx_x__xxxx__(_x___xxx__x___x_x_x_x_x input, bool handled)
		{
		}

		public void _xxx_x___xx_x__x___xx_xx()
		{
			_label.Reset();
			_label.Text = _settings._x__xx_xxx_x____xx__x_x;
			if (!string.IsNullOrEmpty(_imagePath))
			{
				_stage.___x_xx__xx___x_xxx_ = new _x__x___xx__xx___xx___.__xxxxx___x_x_x____x_x_x
				{
					_x_xxxx_x_xx____xx_x___ = _xxx__xx____xxxxx__x_._x____x__x__x_xx_____x_x(new string[] { _imagePath }),
					_x__xxxxxx__xx_xxx_xx__ = new SizeF(float.PositiveInfinity, float.PositiveInfinity),
					___xxxx_____x___xx_xxx = _x__x___xx__xx___xx___._x__x__x_xx__x__x_xxxx__._x___xxxx_x_x_xx__x,
					_xx_x_x_x_xx_xxx__x__x__ = Guid.Empty
				};
				_stage._x_xxx__xx_x__x____x_x_x = _settings._x__x_______x_x_xx__x_x;
				_stage._____x__xxxxxx_____x____._xxx_xxx____xxx_xx___x_.__xxxx___x_x___xxx__xxx(_stage.___x_xx__xx___x_xxx_);
			}
			else
			{
				_stage.___x_xx__xx___x_xxx_ = _x__x___xx__xx___xx___.__xxxxx___x_x_x____x_x_x.___x_x_xx___xxx___xx__;
			}

			_stage.____x_xx__x_x____xxxxx_x = _settings._x___x_x_xx___x_x___x.____x__x__x__x_x__xx_xxx;
			_stage._xxxx__xx____x_x_x_xxxx = _settings._x___x_x_xx___x_x___x._x__x___x__x__x_x___x_;
			_label.TextColor = _settings._x___x_x_xx___x_x___x.__xx_xx_x__x_xxxx_x__x_x;
			_label.OutlineColor = _settings._x___x_x_xx___x_x___x._x___x_x_xx__xx__xx_;
			_label.FontName = _settings.__x_xx___x_x___xxx____x;
			_label.FontSize = BaseFontSize * (_stage._xxx____xx__xxx__xx_xx_x / 150f);

			SizeF size = _stage._____x__xxxxxx_____x____._xx__xxx_xxx_x_x_x___xxx(_label.Text, _label.FontName, _label.FontSize);
			float maxWidth = _stage._xxx____xx__xxx__xx_xx_x * 0.85f;
			if (size.Width > maxWidth)
			{
				_label.Text = SplitInTwoLines(_label.Text);
				float widest = size.Width;
				bool shrink = true;
				if (_label.Text.Contains(Unscramble("Ä", "HÌÏé¯;\u001B×")))
				{
					string[] lines = _label.Text.Split(new char[] { '\n' });
					widest = 0f;
					foreach (string line in lines)
					{
						size = _stage._____x__xxxxxx_____x____._xx__xxx_xxx_x_x_x___xxx(line, _label.FontName, _label.FontSize);
						widest = Math.Max(widest, size.Width);
					}

					if (widest <= maxWidth)
					{
						shrink = false;
					}
				}

				if (shrink)
				{
					float ratio = maxWidth / widest;
					_label.FontSize *= ratio;
				}
			}

			_needsRender = true;
			__xx__xxxxxxxxx_x_xxxx_?.Invoke();
		}

		private string SplitInTwoLines(string text)
		{
			int index = text.IndexOf(' ');
			if (index == -1)
			{
				index = text.IndexOf('-');
			}

			if (index == -1)
			{
				return text;
			}

			float middle = text.Length / 2f;
			int best = index;
			int previous = index;
			float bestDistance = Math.Abs(middle - best);
			while (true)
			{
				index = text.IndexOf(' ', previous + 1);
				if (index == -1)
				{
					index = text.IndexOf('-', previous + 1);
				}

				if (index == -1)
				{
					break;
				}

				if (bestDistance > Math.Abs(middle - index))
				{
					bestDistance = Math.Abs(middle - index);
					best = index;
				}

				previous = index;
			}

			if (text.Substring(best, 1) == Unscramble("\\", "´Aá\u0099ÈùCù5\u0018"))
			{
				best++;
			}

			if (best < 3 || best > text.Length - 4)
			{
				return text;
			}

			string first = text.Substring(0, best).Trim();
			string second = text.Substring(best + 1).Trim();
			return first + Unscramble("ü", "") + second;
		}

		public void __xxx_xxxxxx___x__xxxxx()
		{
			if (_needsRender)
			{
				Draw();
			}
		}

		private static string Unscramble(string value, string key)
		{
			char seed = (char) (key[0] + key[1] + key[2] + key[3]);
			char[] chars = value.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char) (chars[i] ^ (seed + i * 7) % 255);
			}

			return new string(chars);
		}

		private void Draw()
		{
			if (_resetPending)
			{
				_stage._x_xxxxx_xx_____xx____x = 12f;
				_resetPending = false;
				return;
			}

			Draw(1f);
			_needsRender = false;
		}

		private void Draw(float scale)
		{
			_stage._xxx_xxx_____xx__x___();
			if (_hasImage)
			{
				_needsRender = false;
				return;
			}

			string[] lines = _label.Text.Split(new char[] { '\n' });
			float totalHeight = 0f;
			foreach (string line in lines)
			{
				SizeF lineSize = _stage._____x__xxxxxx_____x____._xx__xxx_xxx_x_x_x___xxx(line, _label.FontName, _label.FontSize);
				totalHeight += lineSize.Height;
			}

			float top = _stage._x__xxxx_xxx_x_____xx_ / 2f - totalHeight / 2f;
			foreach (string line in lines)
			{
				SizeF lineSize = _stage._____x__xxxxxx_____x____._xx__xxx_xxx_x_x_x___xxx(line, _label.FontName, _label.FontSize);
				float left = _stage._xxx____xx__xxx__xx_xx_x / 2f - lineSize.Width / 2f;
				_stage.__x__xxx_xx_xxxx____xx__ = _label.OutlineColor;
				for (int dx = -2; dx < 3; dx++)
				{
					for (int dy = -2; dy < 3; dy++)
					{
						if (dx != 0 || dy != 0)
						{
							if (Math.Abs(dx) != 2 || Math.Abs(dy) != 2)
							{
								_stage.__x___x__x_x___x_x___x_(new PointF(left + dx, top + dy), _label.FontName, _label.FontSize, line, 0f).__x_xx_xx__x_xxxxx____(1);
							}
						}
					}
				}

				_stage.__x__xxx_xx_xxxx____xx__ = _label.TextColor;
				_stage.__x___x__x_x___x_x___x_(new PointF(left, top), _label.FontName, _label.FontSize, line, 0f).__x_xx_xx__x_xxxxx____(1);
				top += lineSize.Height;
			}

			_needsRender = false;
		}

		private class LabelStyle
		{
			public _xx__xxx__x_x______x_ TextColor { get; set; }
			public _xx__xxx__x_x______x_ OutlineColor { get; set; }
			public string Text { get; set; }
			public string FontName { get; set; }
			public float FontSize { get; set; }

			public LabelStyle()
			{
				Reset();
			}

			public void Reset()
			{
				TextColor = _xx__xxx__x_x______x_._x___x__xx___xx_________;
				OutlineColor = _xx__xxx__x_x______x_._x___x__xx___xx_________;
				Text = "";
				FontName = "";
				FontSize = 0f;
			}
		}
	}
}
