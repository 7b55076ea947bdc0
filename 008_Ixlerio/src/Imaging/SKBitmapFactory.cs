/*
 * Loads one image source (a web URL, an inline base64 data URI, a file path, or a LaTeX expression
 * marked by a prefix) into either a Skia bitmap or an SVG, and answers sizing questions for
 * layout. The constructor parses the source and its options. LoadAsync sets the loading flag and
 * stores the completion callback, then either downloads the data or calls Load, which reaches
 * LoadFromStream. The callback runs when a load ends. A failed download switches the instance to a
 * shared error SVG. A reference count guards Unload, and the last-access time lets callers measure
 * idle time.
 */
using WelreLio.Logging;
using WelreLio.SkiaCommon;

using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using CSharpMath.SkiaSharp;
using SkiaSharp;

using Svg = SkiaSharp.Extended.Svg;

namespace Ixlerio.Imaging
{
	public class SKBitmapFactory : IDisposable
	{
		/// <summary>
		/// Both the logger name and LatexPrefix are produced at type initialization by the private
		/// Decode helper.
		/// </summary>
		private static readonly ILogger Log = LogManager.GetLogger(Decode("TCWU\u0015\u000F&422K'\u0016\0àÁâ÷úÁ", "*ã\u0097ygHLûÌ"));
		public static readonly string LatexPrefix = Decode("Ñ¢¾¹âðÉ", "(VkÒò:fT\u0019½");

		private SKBitmap _bitmap;

		private Svg.SKSvg _svg;

		private bool _loading;

		/// <summary>
		/// Counts failed decodes and exhausted IO retries; once it reaches 2, Load stops opening
		/// the file.
		/// </summary>
		private int _failureCount;

		/// <summary>
		/// Reference count kept by AddReference and Release; Unload refuses to run while it is
		/// positive unless forced.
		/// </summary>
		private int _useCount;

		/// <summary>
		/// Fraction set from a scale percent; when present, GetDisplayWidth multiplies the caller's
		/// scale by it and ignores the image size.
		/// </summary>
		private float? _fixedScale;

		public readonly string Color;

		private DateTime _lastAccessed;

		/// <summary>
		/// Completion callback stored by LoadAsync and invoked when a load finishes or when
		/// ShowError runs.
		/// </summary>
		private Action _onLoaded;

		private const float GoldenRatio = 1.618034f;

		public string Source { get; private set; }

		public bool HasError { get; private set; }

		public string BaseDirectory { get; private set; }

		public float Zoom
		{
			get
			{
				return _zoom;
			}
		}

		private float _zoom = 1;

		public SKBitmapFactory(string source, string baseDirectory)
		{
			BaseDirectory = baseDirectory;

			// When the source begins with this prefix (compared case-insensitively), its first
			// seven characters are cut off before the path is parsed.
			if (source.StartsWith(Decode("çáãó§\u008B\u0084", ""), StringComparison.InvariantCultureIgnoreCase))
			{
				source = source.Substring(7);
			}

			var info = new ImagePathInfo(source);

			// A zoom percent takes precedence over a scale percent, so only one is applied. For
			// example, zoom 150 gives a factor of 1.5, while scale 50 alone gives a fixed scale of
			// 0.5.
			if (info.ZoomPercent != null)
			{
				_zoom = (info.ZoomPercent.Value / 100f);
			}
			else if (info.ScalePercent != null)
			{
				_fixedScale = (info.ScalePercent / 100f);
			}

			Color = info.Color;

			Source = info.Path;

			// Starts the idle clock at construction, so SecondsSinceLastAccess is meaningful even
			// before any access.
			_lastAccessed = DateTime.UtcNow;
		}

		/// <summary>
		/// Extra parameters are at the end of the URL, after the hash (#):
		/// #zoom=100$color=black
		/// </summary>
		/// <returns>The extra parameters</returns>
		/// <param name="path">Path</param>
		public static List<KeyValuePair<string, string>> GetExtraParameters(string path)
		{
			var lst = new List<KeyValuePair<string, string>>();
			var index = path.IndexOf('#');

			if (index != -1)
			{
				// Everything after the first '#' is lowercased and split on '$'. For example,
				// "#zoom=100$color=black" yields (zoom,100) and (color,black).
				var keph = path.Substring(index + 1).ToLower().Split(new char[] { '$' }, StringSplitOptions.RemoveEmptyEntries);

				foreach (var each in keph)
				{
					var nub = each.Split(new char[] { '=' }, StringSplitOptions.RemoveEmptyEntries);

					// Pairs are kept only when splitting on '=' leaves exactly two non-empty
					// parts, so "a=" and "a=b=c" are dropped.
					if (nub.Length == 2)
					{
						var nubsole = new KeyValuePair<string, string>(nub[0], nub[1]);
						lst.Add(nubsole);
					}
				}
			}

			return lst;
		}


		/// <summary>
		/// Gets a value indicating whether this SKBitmapFactory is supposed to have an image represented by SKBitmaps.
		/// False will be returned until the SKBitmap is loaded
		/// </summary>
		/// <value><c>true</c> if has bitmap; otherwise, <c>false</c>.</value>
		public bool HasImage
		{
			get
			{
				// An error also counts as having an image, so NeedsLoading turns false after a
				// failure and no reload is attempted.
				return _bitmap != null || _svg != null || HasError;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this SKBitmapFactory is supposed to have an image represented by a SKSvg.
		/// </summary>
		/// <value><c>true</c> if is SKSvg; otherwise, <c>false</c>.</value>
		public bool IsSvg
		{
			get
			{
				// The result is true on error as well, so GetBitmap returns null and GetSvg
				// returns the shared error SVG.
				return _svg != null || Source.EndsWith(Decode("", "JàlD\tJ"), StringComparison.OrdinalIgnoreCase) || HasError;
			}
		}

		public bool NeedsLoading
		{
			get
			{
				return !HasImage && !_loading;
			}
		}

		public float Width
		{
			get;
			private set;
		}

		public float Height
		{
			get;
			private set;
		}

		public Svg.SKSvg GetSvg()
		{
			if (!IsSvg)
			{
				throw new Exception(Decode("\u00A0\u009A\u0088$j|9sqi", "ÊdoP\u0091"));
			}

			if (HasError)
			{
				return ErrorSvg;
			}

			_lastAccessed = DateTime.UtcNow;

			return _svg;
		}

		/// <summary>
		/// How many secs passed since last accessed time
		/// </summary>
		/// <value>The seconds.</value>
		public double SecondsSinceLastAccess
		{
			get
			{
				return (DateTime.UtcNow - _lastAccessed).TotalSeconds;
			}
		}

		/// <summary>
		/// Gets the check Refresh SVG. Loaded from embedded resource
		/// </summary>
		/// <value>The check Refresh SVG.</value>
		private static Svg.SKSvg ErrorSvg
		{
			get
			{
				// The error SVG is loaded once and cached in a static field. If parsing fails, the
				// cache is reset to null and the exception propagates, so the next access tries
				// again.
				if (_errorSvg != null)
				{
					return _errorSvg;
				}

				var stream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(Decode("úÝÅ§\u008E»©\u0087Ç¹\u009A\u009Fahg5O@CDW++})\u0017\u000F", "æÈÌ5s\u0082quâ\u0012o"));

				using (stream)
				{
					_errorSvg = new Svg.SKSvg();

					try
					{
						_errorSvg.Load(stream);
					}
					catch
					{
						_errorSvg = null;

						throw;
					}
				}

				return _errorSvg;
			}
		}

		private static Svg.SKSvg _errorSvg;

		/// <returns>Bitmap</returns>
		/// <param name="width">Width</param>
		/// <param name="height">Height</param>
		public SKBitmap GetBitmap(float width, float height)
		{
			if (IsSvg)
			{
				return null;
			}

			// Math.Round uses banker's rounding, so a width of 10.5 becomes 10 and 11.5 becomes
			// 12.
			var targetWidth = (int)(Math.Round(width));
			var targetHeight = (int)(Math.Round(height));

			SKBitmap resized = null;

			if (_bitmap != null) 
			{
				try
				{
					// Resize produces a new bitmap that the factory keeps no reference to. The
					// stored _bitmap stays at its natural size.
					resized = _bitmap.Resize(new SKImageInfo(targetWidth, targetHeight), SKFilterQuality.Medium);
				}

				catch (Exception e)
				{
					Log.Error(LogMessage.Create(Decode("\u007F9+*&)\r\u0004\u001CYóäïùõÍÍ\u0091ÚÖ²\u00A0µ«Â", "5\u008C÷\u0080¡S·«W=") + Source + Decode("\u009D°¤ò", "¨y½Ý\u001Fî!)\u0002") + targetWidth + Decode("2a\0", "Ù·Ä»\u0017ý\u0007") + targetHeight + Decode("", "óáÏD\ru\u0089×²Ëïª") + _bitmap.Width + Decode("\u0090Ï\u009E", "\u0092n¥\nâ\"á-2") + _bitmap.Height + Decode("\u0091\u0092", "wÕM\u0011Ú}¯") + e, Array.Empty<object>()));

					return null;
				}
			}

			// The access time is refreshed even when no bitmap has loaded and null is returned.
			_lastAccessed = DateTime.UtcNow;

			return resized;
		}

		internal async Task LoadAsync(Action onLoaded)
		{
			_loading = true;

			_onLoaded = onLoaded;

			if (FileChecker.IsWebUrl(Source))
			{
				try
				{
					using (Stream _stream0 = await FileChecker.Client.GetStreamAsync(Source))
					{
						using (var _stream1 = new MemoryStream())
						{
							// The download is buffered into memory and then rewound, so the
							// decoder reads from the first byte.
							await _stream0.CopyToAsync(_stream1);

							_stream1.Seek(0, SeekOrigin.Begin);

							// For downloads, the choice between SVG and bitmap depends only on the
							// suffix of the source.
							if (Source.EndsWith(Decode("â\u00A0¬\u0086", ""), StringComparison.OrdinalIgnoreCase))
							{
								_svg = new Svg.SKSvg();

								try
								{
									_svg.Load(_stream1);

									Width = _svg.CanvasSize.Width;
									Height = _svg.CanvasSize.Height;
								}
								catch
								{
									_svg = null;

									throw;
								}
							}
							else
							{
								_bitmap = SkiaDecoder.Decode(_stream1);
								Width = _bitmap.Width;
								Height = _bitmap.Height;
							}

							_loading = false;

							_onLoaded?.Invoke();
						}
					}
				}
				catch (Exception e)
				{
					Log.Error(LogMessage.Create(Decode("jN^!;&0\u000F\tN\u0019\u0013âîøöø\u0086ÄÙÚ¥¬ð", "") + Source + Decode("ÕÖ", "§*\u0008\u0016]") + e, Array.Empty<object>()));

					// A failed download logs the error and then switches to the error SVG and its
					// size, which also fires the callback.
					ShowError();
				}
			}
			else
			{
				// Load only proceeds while _loading is true, which was set at the start of this
				// method.
				Load(0);
			}
		}

		/// <summary>
		/// Streams the specified input stream.
		/// </summary>
		/// <param name="input">Input stream.</param>
		private void LoadFromStream(Stream input, string extension, int retry)
		{
			try
			{
				// The format is chosen by the extension: the data URI's declared extension, or the
				// file's own extension.
				if (extension.EndsWith(Decode("ï»¹±", "[éÙ¢\u0008S¸a=ï\\@:"), StringComparison.OrdinalIgnoreCase))
				{
					_svg = new Svg.SKSvg();

					try
					{
						_svg.Load(input);
						Width = _svg.CanvasSize.Width;
						Height = _svg.CanvasSize.Height;
					}
					catch
					{
						_svg = null;

						throw;
					}
				}
				else
				{
					// A decoder that returns null is not treated as an exception. It logs a
					// warning and counts as one failure.
					_bitmap = SkiaDecoder.Decode(input);

					if (_bitmap != null)
					{
						Width = _bitmap.Width;
						Height = _bitmap.Height;
					}
					else
					{
						Log.Warn(LogMessage.Create(Decode("bJ[U%#n!3C\u0006\u001E\u0019\u001B¦äùúÅÌ\u0090", "^XE(\u009EI©\u007F¹µ") + Source + Decode("", "\u001BH\u000F¡\"i"), Array.Empty<object>()));
						_failureCount++;
					}
				}
			}
			catch (IOException e)
			{
				// Attempts numbered 0 and 1 schedule another Load after 200 ms, allowing three
				// attempts in total. The early return leaves _loading true, so the retried Load
				// passes its guard and the callback fires only once, at the end.
				if (retry < 2)
				{
					Log.Warn(LogMessage.Create(Decode("", "") + Source, Array.Empty<object>()));

					Task.Delay(200).ContinueWith(task =>
					{
						Load(retry + 1);
					});
					return;
				}
				else
				{
					Log.Error(LogMessage.Create(Decode("", "") + retry + Decode("", "") + Source + Decode("qr", "ß×^5Yh\u0081fÀ}.$\u000F") + e, Array.Empty<object>()));
					_failureCount++;
				}
			}
			catch (Exception e)
			{
				Log.Error(LogMessage.Create(Decode("õÏÝ\u00A0¼§³\u008E\u0086Ï\u009A\u0092dhztF\u0008F[\\#.r", "ó\u0014L\\b-") + Source + Decode("\u0093\u0090", "®ì\u009BrL&|\u009F)") + e, Array.Empty<object>()));
				_failureCount++;
			}

			// The loading flag is cleared before the callback runs, so a handler that checks
			// NeedsLoading sees the finished state.
			_loading = false;

			_onLoaded?.Invoke();
		}

		public void Load(int retry = 0)
		{
			// The guard prevents Load from running unless a load was started, either by LoadAsync
			// or by a scheduled retry.
			if (!_loading)
			{
				return;
			}

			if (Source.StartsWith(LatexPrefix))
			{
				var expression = LatexExpression.Parse(Source);
				// The expression is rendered at three times its size for sharpness, and Width and
				// Height are divided back. For example, a 324×84 pixel bitmap reports a size of
				// 108×28.
				float scale = 3f;
				_bitmap = RenderLatex(expression.Expression, expression.Color, expression.Color, scale);

				if (_bitmap != null)
				{
					Width = _bitmap.Width / scale;
					Height = _bitmap.Height / scale;
				}

				_loading = false;

				_onLoaded?.Invoke();

				return;
			}

			string extension;

			if (FileChecker.IsDataUri(Source, out extension))
			{
				// The base64 payload begins after the first comma of the data URI.
				int v = Source.IndexOf(',');

				using (var dataStream = new MemoryStream(Convert.FromBase64String(Source.Substring(v + 1))))
				{
					LoadFromStream(dataStream, extension, retry);
				}

				return;
			}

			// Resolution order: the path as given with forward slashes, then the path joined to
			// BaseDirectory, then two textual substitutions on that combined path.
			var filePath = Source.Replace('\\', '/');

			if (!File.Exists(filePath))
			{
				filePath = Path.Combine(BaseDirectory, filePath);
			}

			if (!File.Exists(filePath))
			{
				filePath = filePath.Replace(Decode("<\u0014\u0017", "ù\u001Dö\u000BD\r"), Decode("\u0096", ""));
				filePath = filePath.Replace(Decode("¨\u00A0ª", "®J#qÛ\u0085ø\u009E"), Decode("¦", "ä¢\u0014ó\u009C£ÙàÄ"));
			}

			if (File.Exists(filePath))
			{
				if (_failureCount < 2)
				{
					using (var fs = new FileStream(filePath, FileMode.Open, FileAccess.Read))
					{
						extension = Path.GetExtension(filePath);
						LoadFromStream(fs, extension, retry);
					}
				}
				else
				{
					Log.Info(LogMessage.Create(Decode("", "") + _failureCount + Decode("", "¦z\u009AÓG*") + Source, Array.Empty<object>()));
					return;
				}
			}
			else
			{
				Log.Info(LogMessage.Create(Decode("", ")\u001AL¸\u0092") + Source, Array.Empty<object>()));
			}
		}

		/// <summary>
		/// Creates a bitmap from LaTeX
		/// </summary>
		/// <returns>The bitmap.</returns>
		/// <param name="latex">Math</param>
		public static SKBitmap RenderLatex(string latex, SKColor textColor, SKColor errorColor, float scale)
		{
			var painter = new MathPainter()
			{
				LaTeX = latex,
				TextColor = textColor,
				ErrorColor = errorColor
			};

			var size = System.Drawing.SizeF.Empty;

			try
			{
				// The expression is measured with a width limit of 2000. On
				// InvalidOperationException, measuring is retried once after a random pause
				// shorter than 50 ms, and a second failure propagates.
				var v = painter.Measure(2000f).Size;
				size.Width = v.Width;
				size.Height = v.Height;
			}
			catch (InvalidOperationException)
			{
				Thread.Sleep(new Random().Next(50));
				var v = painter.Measure(2000f).Size;
				size.Width = v.Width;
				size.Height = v.Height;
			}

			var padding = 4f;

			// Padding of 4 units on each side is added before scaling. For example, a size of
			// 100×20 at scale 3 becomes 324×84 pixels.
			var pixelWidth = (int)((size.Width + padding * 2) * scale);
			var pixelHeight = (int)((size.Height + padding * 2) * scale);

			using (var surface = SKSurface.Create(new SKImageInfo(pixelWidth, pixelHeight)))
			{
				// The canvas is scaled so the painter draws in unscaled units, while the surface
				// holds the full pixel size.
				surface.Canvas.SetMatrix(SKMatrix.CreateScale(scale, scale));
				painter.Draw(surface.Canvas, CSharpMath.Rendering.FrontEnd.TextAlignment.Bottom | CSharpMath.Rendering.FrontEnd.TextAlignment.Right, default(CSharpMath.Structures.Thickness), padding, padding);

				using (var image = surface.Snapshot())
				{
					return SKBitmap.FromImage(image);
				}
			}
		}

		public static Stream RenderLatexToPng(string latex, SKColor textColor, SKColor errorColor, float scale)
		{
			// The intermediate bitmap is disposed after encoding, and the returned stream holds
			// PNG data at quality 100.
			using (var bitmap = RenderLatex(latex, textColor, errorColor, scale))
			{
				return bitmap.Encode(SKEncodedImageFormat.Png, 100).AsStream();
			}
		}

		private void ShowError()
		{
			HasError = true;
			Width = ErrorSvg.CanvasSize.Width;
			Height = ErrorSvg.CanvasSize.Height;

			_onLoaded?.Invoke();
		}

		public void AddReference()
		{
			_useCount++;
		}

		public void Release()
		{
			_useCount--;
		}

		public bool IsInUse
		{
			get
			{
				return _useCount > 0;
			}
		}

		public void Unload(bool force = false)
		{
			// A positive reference count blocks unloading unless force is set. Dispose passes
			// false, so disposing while in use throws.
			if (_useCount > 0 && !force)
			{
				throw new Exception(Decode("RE]O|Q\"-4x6\u0015M\u0007\u000Fëåü·÷Ë\u008CÆÉ¤è", "m´¾8¸¿eô") + Source);
			}

			if (_bitmap != null)
			{
				_bitmap.Dispose();
				_bitmap = null;
			}

			if (_svg != null)
			{
				_svg = null;
			}
		}

		public bool HasFixedScale
		{
			get
			{
				return _fixedScale != null;
			}
		}

		internal int GetDisplayWidth(float availableWidth, float? maxWidth, float scale)
		{
			if (_fixedScale != null)
			{
				// Fixed scale is rounded by adding 0.5 before truncation. For example, scale 400
				// with a fixed scale of 0.5 gives 200.5, which becomes 200.
				return (int)(scale * _fixedScale + 0.5f);
			}

			return GetDisplayWidth(availableWidth, maxWidth, Width, Height, _zoom, !IsSvg);
		}

		private static float GetAspectRatio(float width, float height)
		{
			// A zero dimension, such as an SVG without a canvas size, falls back to the golden
			// ratio instead of dividing by zero.
			if (width == 0 || height == 0)
			{
				return GoldenRatio;
			}

			return width / height;
		}

		private static int GetDisplayWidth(float availableWidth, float? maxWidth, float width, float height, float zoom, bool limitToImageSize)
		{
			var imageSizeToSVGRatio = GetAspectRatio(width, height);
			// This is traced for available 300 and an image of 400×200 on a bitmap with no
			// natural-size limit. The aspect ratio of 2 gives 150, which is not above the height
			// of 200. Zoom 1.5 raises it to 225, and a maxWidth of 200 caps it at 200.
			var result = (int)Math.Floor(availableWidth / imageSizeToSVGRatio);

			if (ImageSettings.LimitToNaturalSize && availableWidth < result)
			{
				result = (int)availableWidth;
			}

			if (limitToImageSize && height < result)
			{
				result = (int)height;
			}

			result = (int)(result * zoom);

			if (maxWidth!= null && maxWidth.Value < result)
			{
				result = (int)maxWidth.Value;
			}

			return result;
		}

		internal int HeightToWidth(int height)
		{		
			// For a 400×200 image, a height of 100 maps to 200, and WidthToHeight maps 200 back to
			// 100.
			return (int)Math.Floor(height * GetAspectRatio(Width, Height));
		}

		internal int WidthToHeight(int width)
		{
			return (int)Math.Floor(width / GetAspectRatio(Width, Height));
		}

		#region IDisposable implementation

		public void Dispose()
		{
			Unload(false);
		}

		#endregion

		private static string Decode(string data, string key)
		{
			// The seed is the sum of the key's first four characters. Each character is XORed with
			// (seed + 7·index) mod 255, so applying the same key twice restores the input.
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = data.ToCharArray();

			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}

			return new string(chars);
		}
	}
}
