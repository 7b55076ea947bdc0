/*
 * Renders a stage controller's surface offscreen to PNG. The constructor records the current
 * thread's dispatcher, takes the surface, sets this renderer as its owner, sizes it and replaces
 * RedrawRequested with an empty action. RenderToStream then steps the controller, draws the
 * surface on that dispatcher into a 96 DPI bitmap and encodes it into the caller's stream.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using WelreLio.Rendering;
using WelreLio.Stage;

namespace WelreLio.Imaging
{
	internal sealed partial class OffscreenStageRenderer : IOffscreenStageRenderer
	{
		WelreLio.Graphics.Stage _graphics;
		System.Windows.Threading.Dispatcher _dispatcher;
		WelreLio.Graphics.IStageController _stageController;
		public int Width { get; set; }
		public int Height { get; set; }
		public OffscreenStageRenderer(WelreLio.Graphics.IStageController stageController,
			int width, int height)
		{
			_stageController = stageController;
			Width = width;
			Height = height;
			_dispatcher = System.Windows.Threading.Dispatcher.CurrentDispatcher;
			_graphics = (WelreLio.Graphics.Stage)stageController.GetSurface();
			_graphics.Owner = this;
			_graphics.SetSize(Width, Height);
			// Redraw requests are ignored, so frames are produced only by RenderToStream.
			stageController.RedrawRequested = () =>
			{
			};
		}

		public void RenderToStream(Stream stream, bool alternateFormat)
		{
			// Passing true always throws, so only PNG output is produced.
			if (alternateFormat)
				throw new System.Exception(Decode("", "ý«¾è¬\u0091"));

			_dispatcher.Invoke(() =>
			{
				var visual = new DrawingVisual();
				using (var dc = visual.RenderOpen())
				{
					// Stepping before rendering makes the frame reflect the advanced state.
					_stageController.Step();
					_graphics.Platform.Begin(dc);
					_graphics.Render();
				}
				var bitmapSource = new RenderTargetBitmap(
					Width, Height, // Choose your own resolution
					96, 96, // Let's stick to the default 96 DPI
					PixelFormats.Default
					);

				bitmapSource.Render(visual);
				var encoder = new PngBitmapEncoder();
				encoder.Frames.Add(BitmapFrame.Create(bitmapSource));
				// The stream is written but not closed, so the caller still owns it.
				encoder.Save(stream);
			});
		}

		/// <summary>
		/// Uses the same XOR scheme as BitmapImageLoader.Decode.
		/// </summary>
		private static string Decode(string value, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = value.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
	}
}
