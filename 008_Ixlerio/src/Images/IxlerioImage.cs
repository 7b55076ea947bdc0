/*
 * Wraps one image source (a LaTeX expression, data URI, web URL or file path) and loads, caches
 * and sizes it for display. The constructor splits the source into a path and scale options.
 * LoadAsync either downloads a web source or hands off to Load, which renders math, decodes a data
 * URI or reads a file, and passes streams to LoadFromStream. Completed stream loads clear the
 * loading flag and call the stored onLoaded callback. Callers count uses with AddUse/RemoveUse,
 * check idle time through SecondsSinceLastAccess, and free pixels with Unload. The sizing helpers
 * derive display dimensions from the natural size and aspect ratio.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;

using WelreLio.Log;
using WelreLio.SkiaCommon;
using SkiaSharp;
using SkiaSharp.Extended.Svg;
using CSharpMath.Rendering.FrontEnd;
using CSharpMath.SkiaSharp;
using CSharpMath.Structures;
using ImageReference = Ixlerio._xx_xxx__x_x____x__xx_xx.ImageSourceInfo;
using ImageSources = Ixlerio._xx_xxx__x_x____x__xx_xx.MediaHelper;
using MathSource = Ixlerio._xx_xxx__x_x____x__xx_xx.LatexSource;
using ImageSettings = Ixlerio.EditorOptions;
using BitmapHelper = WelreLio.SkiaCommon.SkiaBitmapDecoder;

namespace Ixlerio.Images
{
	public class IxlerioImage : IDisposable
	{
		private SKBitmap _bitmap;
		private SKSvg _svg;
		/// <summary>
		/// Set by LoadAsync before any loading. Load returns at once unless it is true, and it
		/// stays true across a deferred IO retry so that the retried Load still runs.
		/// </summary>
		private bool _loading = false;
		/// <summary>
		/// Counts failed decodes and reads. Once it reaches 2, Load no longer opens the file.
		/// </summary>
		private int _failureCount = 0;
		/// <summary>
		/// Raised and lowered by AddUse/RemoveUse. Unload refuses to run while it is positive
		/// unless forced.
		/// </summary>
		private int _useCount = 0;
		/// <summary>
		/// Fraction of the container size. When set, GetDisplaySize ignores the natural size and
		/// the scale.
		/// </summary>
		private float? _relativeWidth = null;
		public readonly string Label;
		/// <summary>
		/// Refreshed by the constructor, GetSvg and a successful GetBitmap, and read through
		/// SecondsSinceLastAccess.
		/// </summary>
		private DateTime _lastAccess;

		static readonly ILogger Logger = WelreLio.Log.Log.GetLogger("Ixlerio.XamarinImage");

		/// <summary>
		/// Load renders sources that start with this prefix as LaTeX.
		/// </summary>
		public static readonly string MathPrefix = DecodeString("õþÒÅ\u008E\u0094í", "$¡ndoNÜ");

		private Action _onLoaded;

		/// <summary>
		/// Width-to-height ratio used when either natural dimension is zero, for example before
		/// loading.
		/// </summary>
		const float DefaultAspectRatio = 1.618034f;

		public IxlerioImage(string source, string baseDirectory)
		{
			BaseDirectory = baseDirectory;
			// A matching prefix is compared case-insensitively, and its 7 characters are cut off
			// before the rest is parsed.
			if (source.StartsWith(DecodeString("ÖÞÒ\u00A0öüõ", "~ï\u008Cµº(GîËûë\u0080\u0083AD\u000BÜ"), StringComparison.InvariantCultureIgnoreCase))
			{
				source = source.Substring(7);
			}

			var reference = new ImageReference(source);
			// ScalePercent takes precedence. A ScalePercent of 150 gives a scale of 1.5. A
			// FixedScalePercent of 50 with no ScalePercent gives a relative width of 0.5.
			if (reference.ScalePercent != null)
			{
				_scale = reference.ScalePercent.Value / 100.0f;
			}
			else if (reference.FixedScalePercent != null)
			{
				_relativeWidth = reference.FixedScalePercent.Value / 100.0f;
			}

			Label = reference.Label;
			this.Source = reference.Path;
			this._lastAccess = DateTime.UtcNow;
		}

		/// <summary>
		/// Reads key=value pairs after the first '#', lowercased and separated by '$'. For example,
		/// "a.png#W=50$x" yields only ("w","50"), and a source without '#' yields an empty list.
		/// </summary>
		public static List<KeyValuePair<string, string>> ParseOptions(string source)
		{
			var options = new List<KeyValuePair<string, string>>();
			int hashIndex = source.IndexOf('#');
			if (hashIndex != -1)
			{
				var fragment = source.Substring(hashIndex + 1);

				var pairs = fragment.ToLower().Split(new[] { '$' }, StringSplitOptions.RemoveEmptyEntries);

				foreach (var pair in pairs)
				{
					string[] parts = pair.Split(new[] { '=' }, StringSplitOptions.RemoveEmptyEntries);
					// Entries such as "a=b=c" or "=5" do not split into exactly two parts and are
					// dropped.
					if (parts.Length == 2)
					{
						var entry = new KeyValuePair<string, string>(parts[0], parts[1]);

						options.Add(entry);
					}
				}
			}
			return options;
		}

		/// <summary>
		/// A placeholder counts as loaded even though no bitmap or SVG is held.
		/// </summary>
		public bool IsLoaded
		{
			get
			{
				return (
					_bitmap != null ||
					_svg != null ||
					IsPlaceholder
				);
			}
		}

		/// <summary>
		/// Also true from the extension alone, before any content loads, so GetBitmap returns null
		/// for such sources even while they are loading.
		/// </summary>
		public bool IsSvg
		{
			get
			{
				return (
					_svg != null ||
					Source.EndsWith(DecodeString("\u0080ÆÊ¤", "Ñ\u009AùH1Ùà°9\u0087õ"), StringComparison.OrdinalIgnoreCase) ||
					IsPlaceholder
				);
			}
		}

		public bool NeedsLoading
		{
			get
			{
				return !IsLoaded && !_loading;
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

		public float Scale
		{
			get
			{
				return _scale;
			}
		}
		float _scale = 1;

		public string Source
		{
			get;
			private set;
		}

		public bool IsPlaceholder
		{
			get;
			private set;
		}

		public string BaseDirectory
		{
			get;
			private set;
		}

		/// <summary>
		/// Throws for non-SVG images. The placeholder is returned without refreshing the access
		/// time.
		/// </summary>
		public SKSvg GetSvg()
		{
			if (!IsSvg)
			{
				throw new Exception(DecodeString("Hb`;CG\u0010dh\u0002", ""));
			}
			if (IsPlaceholder)
			{
				return PlaceholderSvg;
			}
			_lastAccess = DateTime.UtcNow;
			return _svg;
		}

		public double SecondsSinceLastAccess
		{
			get
			{
				return (DateTime.UtcNow - _lastAccess).TotalSeconds;
			}
		}

		static SKSvg _placeholderSvg = null;
		/// <summary>
		/// Loaded lazily from an embedded resource and shared by all instances. If loading fails,
		/// the field is reset to null before rethrowing, so the next access tries again.
		/// </summary>
		static SKSvg PlaceholderSvg
		{
			get
			{
				if (_placeholderSvg == null)
				{
					using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(DecodeString("", "")))
					{
						_placeholderSvg = new SKSvg();
						try
						{
							_placeholderSvg.Load(stream);
						}
						catch
						{
							_placeholderSvg = null;
							throw;
						}
					}
				}
				return _placeholderSvg;
			}
		}

		/// <summary>
		/// Returns a new resized copy and leaves the cached bitmap untouched. The target size is
		/// rounded, so 99.6×50.4 becomes 100×50. The result is null for SVGs, for unloaded images,
		/// or when resizing throws, which is logged.
		/// </summary>
		public SKBitmap GetBitmap(float width, float height)
		{
			if (IsSvg)
			{
				return null;
			}

			SKBitmap result = null;
			int targetWidth = (int)Math.Round(width);
			int targetHeight = (int)Math.Round(height);
			if (_bitmap != null)
			{
				try
				{
					result = _bitmap.Resize(new SKImageInfo(targetWidth, targetHeight), SKFilterQuality.Medium);
				}
				catch (Exception ex)
				{
					Logger.Error(DecodeString("ÀôðÿÑÜÆÙÓä¸±¸\u008C\u008E\u0080\u0092ÜfbftAW\u000E", "¬D\u0005\u008Fø&\u0084\\±¹E\"Ì") + Source + DecodeString("Üpd2", "µYµ8w") + string.Format("{0}", targetWidth) + DecodeString("i(w", "\u0013\u008B7s]Þ") + string.Format("{0}", targetHeight) + DecodeString("N\u0013\u000Eìç±", "ÁTZý") + string.Format("{0}", _bitmap.Width) + DecodeString("\u0089È\u0097", "") + string.Format("{0}", _bitmap.Height) + DecodeString("¨¹", "") + string.Format("{0}", ex));
					return null;
				}
			}
			_lastAccess = DateTime.UtcNow;
			return result;
		}

		/// <summary>
		/// Stores the callback so that LoadFromStream, Load and UsePlaceholder can call it when
		/// they finish.
		/// </summary>
		internal async Task LoadAsync(Action onLoaded)
		{
			_loading = true;
			_onLoaded = onLoaded;

			if (ImageSources.IsWebUrl(this.Source))
			{
				try
				{
					using (Stream response = await ImageSources.Client.GetStreamAsync(Source))
					{
						using (MemoryStream memory = new MemoryStream())
						{
							await response.CopyToAsync(memory);

							// CopyToAsync leaves the position at the end, so the stream is rewound
							// before decoding.
							memory.Seek(0L, SeekOrigin.Begin);
							if (Source.EndsWith(DecodeString("`&*\u0004", "Ûê\u0015rÐû·«\u0089wY"), StringComparison.OrdinalIgnoreCase))
							{
								_svg = new SKSvg();
								try
								{
									_svg.Load(memory);

									Width = _svg.CanvasSize.Width;
									Height = _svg.CanvasSize.Height;
								}
								catch
								{
									// Clearing the half-built SVG keeps IsLoaded false. The outer
									// catch then switches to the placeholder.
									_svg = null;
									throw;
								}
							}
							else
							{
								_bitmap = BitmapHelper.Decode(memory);

								Width = _bitmap.Width;
								Height = _bitmap.Height;
							}

							_loading = false;
							_onLoaded?.Invoke();
							return;
						}
					}
				}
				catch (Exception ex)
				{
					// Any download or decode failure ends in the placeholder rather than a local
					// retry.
					Logger.Error(DecodeString("", "^´\u0018aÈ\u0091\u001B") + Source + DecodeString("¬½", "") + string.Format("{0}", ex));
					UsePlaceholder();
					return;
				}
			}

			// Sources that are not web URLs load synchronously through Load.
			Load(0);
		}

		/// <summary>
		/// attempt counts IO retries. On IOException, attempts 0 and 1 schedule Load again after
		/// 200 ms and return early, leaving the callback pending. Attempt 2 gives up and counts a
		/// failure.
		/// </summary>
		private void LoadFromStream(Stream stream, string extension, int attempt)
		{
			try
			{
				if (extension.EndsWith(DecodeString("\u008FÛÙÑ", "Ý5\u0093úZ©"), StringComparison.OrdinalIgnoreCase))
				{
					_svg = new SKSvg();
					try
					{
						_svg.Load(stream);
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
					_bitmap = BitmapHelper.Decode(stream);
					// A null decode result is counted as a failure even though nothing was thrown.
					if (_bitmap != null)
					{
						Width = _bitmap.Width;
						Height = _bitmap.Height;
					}
					else
					{
						Logger.Warn(DecodeString("\u0089·´\u0088\u008E\u0096Ùug/zrEO\u0012P-&)0|", "Þfî\u009Bö2+oämÔdok4") + Source + DecodeString("»¨íÿéÉÊÂ\u0099©´î»©\u008F\u0086", ""));
						_failureCount++;
					}
				}
			}
			catch (System.IO.IOException ioException)
			{
				if (attempt < 2)
				{
					Logger.Warn(DecodeString("", "") + Source);
					System.Threading.Tasks.Task.Delay(200).ContinueWith(task =>
					{
						Load(attempt + 1);
					});
					return;
				}
				else
				{
					Logger.Error(DecodeString("QoejvCI\u0014", "ß#o\u0090m9\u001E1") + string.Format("{0}", attempt) + DecodeString("s.\u0008\u0005\n\u0005S¤ÎêúÅ×ÚÜÓ\u00ADê½·¾\u0082\u0084\u009A\u009C#c|yxC\r", "â\u001AÂ\u0093¥üb") + Source + DecodeString("\u0011\u0012", "Ýïß}") + string.Format("{0}", ioException));
					_failureCount++;
				}
			}
			catch (Exception ex)
			{
				Logger.Error(DecodeString("mWUX4?;6\u000EG\u0002\u001A\u001Dçãÿÿ¿ÏÀÕÜ§é", "") + Source + DecodeString("àÁ", "") + string.Format("{0}", ex));
				_failureCount++;
			}
			// Reached after success and after each failure that is not retried.
			_loading = false;
			this._onLoaded?.Invoke();
		}

		/// <summary>
		/// Does nothing unless LoadAsync has set the loading flag.
		/// </summary>
		public void Load(int attempt = 0)
		{
			if (!_loading)
			{
				return;
			}

			if (Source.StartsWith(MathPrefix))
			{
				var math = MathSource.Parse(Source);
				// Renders at triple resolution and divides by the scale below to get the logical
				// size, so a 324×84 bitmap reports 108×28.
				const float scale = 3;
				_bitmap = RenderMath(math.Expression, math.Color, math.Color, scale);
				if (_bitmap != null)
				{
					this.Width = _bitmap.Width / scale;
					this.Height = _bitmap.Height / scale;
				}

				this._loading = false;
				this._onLoaded?.Invoke();
				return;
			}

			string extension;
			if (ImageSources.TryParseDataUri(Source, out extension))
			{
				// Everything after the first comma is decoded as base64.
				var dataStart = Source.IndexOf(',');
				using (var dataStream = new MemoryStream(Convert.FromBase64String(Source.Substring(dataStart + 1))))
				{
					LoadFromStream(dataStream, extension, attempt);
				}
			}
			else
			{
				// Candidate paths, in order: the source as given with forward slashes, then
				// relative to BaseDirectory, then with two text substitutions applied.
				string path = this.Source.Replace('\\', '/');
				if (!File.Exists(path))
				{
					path = Path.Combine(BaseDirectory, path);
				}

				if (!File.Exists(path))
				{
					path = path.Replace(DecodeString("BZE", "7õ»~Z\u009Eú¥P¤"), DecodeString("ï", "«ÝÏn'"));
					path = path.Replace(DecodeString("\u00AD»§", "¶rª´V¡µ°\u009A&²b\u0091BÑè"), DecodeString("H", ""));
				}

				if (File.Exists(path))
				{
					// After two recorded failures the file is skipped, and the callback is not
					// called.
					if (_failureCount < 2)
					{
						using (Stream fileStream = new FileStream(path, FileMode.Open, FileAccess.Read))
						{
							extension = Path.GetExtension(path);
							LoadFromStream(fileStream, extension, attempt);
						}
					}
					else
					{
						Logger.Debug(DecodeString("ROHWR\u001E-- z\u0007\t\u0006\u001A\u0018à«æö\u0080ËÁÔØã", "[N6;m\u001F\u0098|ímö") + string.Format("{0}", _failureCount) + DecodeString("K\u0006\u0010íâý»¼äÃÇÑÑ¡í¡«ÌÉ", "") + Source);
						return;
					}
				}
				else
				{
					Logger.Debug(DecodeString("", "") + Source);
				}
			}
		}

		/// <summary>
		/// Measures within a 2000-unit bound, then adds 4 units of padding per side before scaling.
		/// For example, a 100×20 measurement at scale 3 gives a (108×3)×(28×3) = 324×84 surface.
		/// </summary>
		public static SKBitmap RenderMath(string latex, SKColor textColor, SKColor errorColor, float scale)
		{
			var painter = new MathPainter
			{
				LaTeX = latex,
				TextColor = textColor,
				ErrorColor = errorColor,
			};
			System.Drawing.SizeF size = painter.Measure(2000f).Size;
			const float padding = 4f;
			using (SKSurface surface = SKSurface.Create(new SKImageInfo((int)((size.Width + padding * 2f) * scale), (int)((size.Height + padding * 2f) * scale))))
			{
				// The scale matrix lets the painter work in logical units while the surface holds
				// scale times as many pixels.
				surface.Canvas.SetMatrix(SKMatrix.CreateScale(scale, scale));
				painter.Draw(surface.Canvas, CSharpMath.Rendering.FrontEnd.TextAlignment.TopLeft, default(Thickness), padding, padding);
				using (SKImage image = surface.Snapshot())
				{
					return SKBitmap.FromImage(image);
				}
			}
		}

		public static Stream RenderMathToPng(string latex, SKColor textColor, SKColor errorColor, float scale)
		{
			// The intermediate bitmap is disposed, and the returned stream reads the encoded PNG.
			using (var bitmap = RenderMath(latex, textColor, errorColor, scale))
			{
				return bitmap.Encode(SKEncodedImageFormat.Png, 100).AsStream();
			}
		}

		/// <summary>
		/// Sets the placeholder flag so that IsLoaded and IsSvg both report true, and takes the
		/// size from the placeholder's canvas.
		/// </summary>
		private void UsePlaceholder()
		{
			this.IsPlaceholder = true;
			this.Width = PlaceholderSvg.CanvasSize.Width;
			this.Height = PlaceholderSvg.CanvasSize.Height;
			this._onLoaded?.Invoke();
		}

		#region Usage tracking

		public void AddUse()
		{
			_useCount++;
		}

		public void RemoveUse()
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
		#endregion

		/// <summary>
		/// Disposes the bitmap and drops the SVG reference. Width and Height are kept, so the
		/// sizing methods still work after unloading.
		/// </summary>
		public void Unload(bool force = false)
		{
			if (_useCount > 0 && !force)
			{
				throw new Exception(DecodeString("¾\u0099~j[tA@K\u0015U0j\",6\n\u0001T\u0012ì©åäû\u0085", "TàTl\u0098Ô¯ªb") + Source);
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

		public bool HasRelativeWidth
		{
			get
			{
				return _relativeWidth != null;
			}
		}

		/// <summary>
		/// With a relative width, a container of 600 and a fraction of 0.5 give 300.5, which
		/// truncates to 300. Otherwise the static overload is used, and only bitmaps are capped at
		/// their natural height.
		/// </summary>
		internal int GetDisplaySize(float available, float? maximum, float containerSize)
		{
			if (_relativeWidth != null)
			{
				var size = containerSize;
				var relative = _relativeWidth;
				float? result = ((relative == null) ? null : (size * relative + 0.5f));
				return (int)result;
			}

			return GetDisplaySize(available, maximum, Width, Height, _scale, !IsSvg);
		}

		static float AspectRatio(float width, float height)
		{
			if (width == 0 ||
				height == 0)
			{
				return DefaultAspectRatio;
			}
			return width / height;
		}

		/// <summary>
		/// Worked example: a 400×200 image has ratio 2, so 300 available gives 150. The height cap
		/// of 200 leaves it at 150, scale 1 keeps 150, and a maximum of 100 reduces it to 100. When
		/// ImageSettings.___x_x___xx___x___xx____ is set, the size also never exceeds available.
		/// </summary>
		static int GetDisplaySize(float available, float? maximum, float width, float height, float scale, bool limitToNaturalSize)
		{
			float ratio = AspectRatio(width, height);

			int size = ((int)Math.Floor((double)(available / ratio)));
			if (ImageSettings.___x_x___xx___x___xx____ && available < size)
			{
				size = (int)available;
			}
			if (limitToNaturalSize && height < size)
			{
				size = (int)height;
			}
			size = (int)(size * scale);
			if (maximum != null && maximum < size)
			{
				size = (int)maximum.Value;
			}

			return size;
		}

		/// <summary>
		/// For a 400×200 image, a height of 75 gives 150. With zero dimensions the default ratio
		/// applies.
		/// </summary>
		internal int WidthForHeight(int height)
		{
			float ratio = AspectRatio(Width, Height);

			return (int)Math.Floor((double)(height * ratio));
		}

		/// <summary>
		/// The inverse of WidthForHeight: for a 400×200 image, a width of 150 gives 75.
		/// </summary>
		internal int HeightForWidth(int width)
		{
			float ratio = AspectRatio(Width, Height);

			return (int)Math.Floor((double)(width / ratio));
		}

		/// <summary>
		/// Unload is called without force, so disposing while the use count is positive throws.
		/// </summary>
		public void Dispose()
		{
			Unload(false);
		}

		/// <summary>
		/// Sums the first four characters of key into a seed, then XORs character i with (seed +
		/// 7·i) mod 255. Applying it again with the same key restores the input.
		/// </summary>
		private static string DecodeString(string value, string key)
		{
			var seed = (char)(key[0] +
								key[1] +
								key[2] +
								key[3]
									);

			var chars = value.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
			}
			return new string(chars);
		}
	}
}
