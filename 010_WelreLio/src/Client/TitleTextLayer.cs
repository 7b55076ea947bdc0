/*
 * Draws one line of title text, with an optional shadow drawn beneath it. A shadow color with
 * alpha 0 selects a shadowless mode with a fixed font family, a fixed position and a larger font.
 * Otherwise Layout centers the text horizontally and offsets the shadow. Draw relies on the
 * positions and font size that Layout sets.
 */
using System;
using CoreFx.System.Drawing;
using SkiaSharp;
using WelreLio.Rendering;
using WelreLio.Graphics;

namespace WelreLio.Client
{
	public class TitleTextLayer : DrawingLayer
	{
		private string _text;
		private string _fontFamily;

		private bool IsShadowless
		{
			get { return _shadowColor.A == 0; }
		}

		private string FontFamily
		{
			// With a shadow the caller's font family is used; shadowless mode uses the fixed
			// family from Decrypt.
			get { return !IsShadowless ? _fontFamily : Decrypt("°ekxphJIP", ""); }
		}


		private ArgbColor _textColor;
		private ArgbColor _shadowColor;


		private float _fontSize = 12;
		private PointF _textPosition = new PointF(0, 0);

		private PointF _shadowPosition;

		private SizeF _size;


		public TitleTextLayer(String text,
			ArgbColor textColor,
			ArgbColor shadowColor, String fontFamily,

			DrawingHost host) : base(host)
		{
			_textColor = textColor;
			_shadowColor = shadowColor;

			_text = text;
			_fontFamily = fontFamily;
		}

		public override void Layout()
		{
			Canvas.FillColor = ArgbColor.Transparent;
			Canvas.StrokeColor = ArgbColor.Transparent;


			if (IsShadowless)
			{
				_textPosition.X = 0;
				_textPosition.Y = 40;

				_size.Width = 256;
				_size.Height = 256;

				_fontSize = 240;
				return;
			}

			_fontSize = 190;
			SizeF textSize = Canvas.TextRenderer.MeasureText(
				_text, FontFamily, _fontSize);
			// Centers the text by subtracting half its measured width from half the canvas width:
			// a 256-wide canvas and 200-wide text give X = 128 - 100 = 28.
			_textPosition.X = Canvas.Width*0.5f - textSize.Width*0.5f;
			_textPosition.Y = 50;

			_size.Width = 256;
			_size.Height = 256;


			// The shadow is offset by 3% of the canvas size, so on a 256 by 256 canvas it sits
			// 7.68 pixels right of and below the text.
			_shadowPosition.X = _textPosition.X + (Canvas.Width*0.03f);
			_shadowPosition.Y = _textPosition.Y + (Canvas.Height*0.03f);
		}


		private static String Decrypt(String text, string key)
		{
			char seed = (Char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (Int32 index = 0; index < chars.Length; index++)
			{
				chars[index] = (Char)(chars[index] ^ (seed + index * 7) % 255);
			}
			return new String(chars);
		}


		public override void Draw()
		{
			Canvas.Clear();

			// The shadow is drawn first so that the foreground text drawn next appears on top of
			// it.
			if (!IsShadowless)
			{
				Canvas.TextColor = ArgbColor.FromArgb(140, _shadowColor);
				Canvas.DrawText(_shadowPosition,
					FontFamily, _fontSize,
					_text, 0).Render(TextLayer.Shadow);
			}

			Canvas.TextColor = _textColor;
			Canvas.DrawText(_textPosition,
				FontFamily, _fontSize,
				_text, 0).Render(TextLayer.Foreground);
		}

	}
}
