/*
 * Loads one image source into either an SKBitmap or an SKSvg and reports its size for layout; the
 * source can be a LaTeX formula, an inline base64 payload, a local file or a stream fetched
 * through a shared utility. LoadAsync is the entry point: it sets _loading, fetches the stream
 * when a utility check accepts the source, and otherwise calls Load, which does nothing unless
 * _loading is set. Each path ends by invoking the stored _onLoaded callback, and a failed fetch
 * switches to a shared broken-image SVG. Callers count users with AddUse and RemoveUse, and
 * Release or Dispose throw while any use remains unless forced.
 */
using CoreFx.System.Drawing;

namespace Ixlerio._x_x__xxx_x_xx_xx_x_x_x;

using System.Reflection;
using CSharpMath.Rendering.FrontEnd;
using SkiaSharp.Extended.Svg;
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using CSharpMath.SkiaSharp;
using HtmlAgilityPack;
using Newtonsoft.Json;
using ReverseMarkdown;
using WelreLio;
using WelreLio._x_xxxx___xx_xx_xx_x_;
using WelreLio.__xxx___xx_x_x____xx_;
using Path = System.IO.Path;

public class ImageResource : IDisposable
{
	private static readonly WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x.ILogger Log =
		__x_xxxx___xxx__xx_xx__x.______xx_x__x___xxxx_xxx.GetLogger(
			Decode("", ""));

	/// <summary>
	/// Sources that start with this prefix are rendered as LaTeX in Load instead of being read as
	/// files.
	/// </summary>
	public static readonly string LatexPrefix = Decode("ª¯¡´ÙÅÞ", "\u000B\u0001ëÏ\u0005è\u001B");

	private SKBitmap _bitmap;

	private SKSvg _svg;

	/// <summary>
	/// Set by LoadAsync and required by Load. It stays set while an IOException retry is pending,
	/// so the delayed Load call still passes its guard.
	/// </summary>
	private bool _loading;

	/// <summary>
	/// Counts failed decodes and reads. Load opens a file only while this is below 2.
	/// </summary>
	private int _failureCount;

	private int _useCount;

	/// <summary>
	/// A fraction of the container width, taken from the parsed source. When it is set, it
	/// overrides all other sizing in CalculateDisplayWidth.
	/// </summary>
	private float? _relativeWidth;

	public readonly string Description;

	/// <summary>
	/// Refreshed by the constructor, GetSvg and a successful GetResizedBitmap, and exposed through
	/// SecondsSinceLastAccess.
	/// </summary>
	private DateTime _lastAccess;

	private Action _onLoaded;

	/// <summary>
	/// Fallback ratio that GetAspectRatio returns when either dimension is zero, which avoids
	/// dividing by zero.
	/// </summary>
	private const float DefaultAspectRatio = 1.618034f;

	/// <summary>
	/// Lazily loaded placeholder shared by every broken instance.
	/// </summary>
	private static SKSvg _brokenImageSvg;

	public string Source { get; private set; }

	public bool IsBroken { get; private set; }

	/// <summary>
	/// Builds one char from the sum of the key's first four characters. Each character of value is
	/// then XORed with (that char + 7 * index) % 255, because % binds tighter than ^.
	/// </summary>
	private static string Decode(string value, string key)
	{
		var text = (char)(key[0] + key[1] + key[2] + key[3]);
		var array = value.ToCharArray();
		for (var i = 0; i < array.Length; i++)
		{
			array[i] = (char)(array[i] ^ (text + (i * 7)) % 255);
		}

		return new string(array);
	}

	public string BaseDirectory { get; private set; }

	public float Scale => _scale;

	private float _scale = 1f;

	public ImageResource(string source, string baseDirectory)
	{
		BaseDirectory = baseDirectory;
		// On a match, the prefix check is followed by dropping the first seven characters of the
		// source.
		if (source.StartsWith(Decode("~vJH\u000E\u0014m", ""),
			    StringComparison.InvariantCultureIgnoreCase))
		{
			source = source.Substring(7);
		}

		var parsed = new _xxxxx__xxx___xx_x_xxx_(source);
		// A percentage scale takes precedence over a relative width. For example, 150 becomes a
		// scale of 1.5, and only one of the two is ever stored.
		if (parsed.__x____x__x___x___x_xx.HasValue)
		{
			_scale = parsed.__x____x__x___x___x_xx.Value / 100f;
		}
		else if (parsed.__x_____x_xxxx____xxx__.HasValue)
		{
			_relativeWidth = parsed.__x_____x_xxxx____xxx__!.Value / 100f;
		}

		Description = parsed._x___xx_xxxxx__x____x_xx;
		Source = parsed.__xx_xxxxx_x___x______x;
		_lastAccess = DateTime.UtcNow;
	}

	/// <summary>
	/// Reads option pairs after the first '#', lowercased and separated by '$'. For example,
	/// "a.png#W=50$h=2" gives (w,50) and (h,2). Pieces that don't split into exactly two non-empty
	/// parts on '=' are skipped, such as "a=b=c". Without a '#', the method returns an empty list.
	/// </summary>
	public static List<KeyValuePair<string, string>> ParseOptions(string url)
	{
		var list = new List<KeyValuePair<string, string>>();
		var num = url.IndexOf('#');
		if (num == -1)
		{
			return list;
		}

		foreach (var item2 in url.Substring(num + 1).ToLower()
			         .Split(['$'], StringSplitOptions.RemoveEmptyEntries))
		{
			string[] array = item2.Split(['='], StringSplitOptions.RemoveEmptyEntries);
			if (array.Length == 2)
			{
				var item = new KeyValuePair<string, string>(array[0], array[1]);
				list.Add(item);
			}
		}

		return list;
	}

	/// <summary>
	/// A broken instance counts as loaded, so NeedsLoading turns false after a failed fetch even
	/// though _loading is never cleared there.
	/// </summary>
	public bool IsLoaded =>
		_bitmap != null || _svg != null || IsBroken;

	/// <summary>
	/// A broken instance reports itself as SVG because it is drawn with the SVG placeholder.
	/// </summary>
	public bool IsSvg =>
		_svg != null ||
		Source.EndsWith(Decode("^\u0004\u0008â", ""),
			StringComparison.OrdinalIgnoreCase) || IsBroken;

	public bool NeedsLoading => !IsLoaded && !_loading;

	public float Width { get; private set; }

	public float Height { get; private set; }

	/// <summary>
	/// Throws for bitmap sources and returns the shared placeholder when broken. Only a real SVG
	/// refreshes the access time.
	/// </summary>
	public SKSvg GetSvg()
	{
		if (!IsSvg)
		{
			throw new Exception(Decode("", "UÜãÂÙ¾÷\u000E$!^?Ã"));
		}

		if (IsBroken)
		{
			return BrokenImageSvg;
		}

		_lastAccess = DateTime.UtcNow;
		return _svg;
	}

	public double SecondsSinceLastAccess => (DateTime.UtcNow - _lastAccess).TotalSeconds;

	private static SKSvg BrokenImageSvg
	{
		get
		{
			// On first access, reads the embedded resource. If parsing fails, the cache is reset
			// to null and the exception is rethrown, so a later access tries again.
			if (_brokenImageSvg != null)
			{
				return _brokenImageSvg;
			}

			using var manifestResourceStream = Assembly.GetExecutingAssembly()
				.GetManifestResourceStream(Decode("", "»Ä|Å:ã·"));
			_brokenImageSvg = new SKSvg();
			try
			{
				_brokenImageSvg.Load(manifestResourceStream);
			}
			catch
			{
				_brokenImageSvg = null;
				throw;
			}

			return _brokenImageSvg;
		}
	}

	/// <summary>
	/// Returns null for SVG sources, when no bitmap is loaded, or when resizing throws (after
	/// logging). The target size is rounded, so 99.6 x 40.4 becomes 100 x 40.
	/// </summary>
	public SKBitmap GetResizedBitmap(float width, float height)
	{
		if (IsSvg)
		{
			return null;
		}

		SKBitmap result = null;
		var num = (int) Math.Round(width);
		var num2 = (int) Math.Round(height);
		if (_bitmap != null)
		{
			try
			{
				result = _bitmap.Resize(new SKImageInfo(num, num2), SKFilterQuality.Medium);
			}
			catch (Exception ex)
			{
				Log.___xx_____xx__xx_x_xx_x_(
					__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(
						Decode("", "3\u0097\u008Axöm!XH¼\u0085ùk½!6×þ") + Source +
						Decode("÷ª\u008AÌ", "") + num + Decode("6e\u0004", "éd\u007FHü%Pd£ü") + num2 +
						Decode("\u0001N]YPd", ">Hâ·xtÝ\u0011") + _bitmap.Width +
						Decode("/n=", "") + _bitmap.Height +
						Decode("$\u0005", "\u0001Ùaáö¤}Ñ") + ex));
				return null;
			}
		}

		_lastAccess = DateTime.UtcNow;
		return result;
	}

	internal async Task LoadAsync(Action onLoaded)
	{
		_loading = true;
		_onLoaded = onLoaded;
		if (IxlerioUtils._xxx__x_xxx_xx___x_x_xx_(Source))
		{
			try
			{
				await using var responseStream =
					await IxlerioUtils.__xx____x_xx_x_xx___xxx_.GetStreamAsync(Source);
				// Copies the fetched stream into a seekable memory buffer and rewinds it before
				// handing it to the SVG or bitmap loader.
				await using var buffer = new MemoryStream();
				await responseStream.CopyToAsync(buffer);
				buffer.Seek(0L, SeekOrigin.Begin);
				if (Source.EndsWith(Decode("\u0005AO'", ""),
					    StringComparison.OrdinalIgnoreCase))
				{
					// On a parse failure, _svg is reset to null so that IsLoaded does not report a
					// half-loaded SVG. The outer catch then marks the image broken.
					_svg = new SKSvg();
					try
					{
						_svg.Load(buffer);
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
					_bitmap = __xxx___xx_x_x____xx_._xx_xxxxx_xxx_xx____xxx._x_xxx________________xx(buffer);
					Width = _bitmap.Width;
					Height = _bitmap.Height;
				}

				_loading = false;
				_onLoaded?.Invoke();
				return;
			}
			catch (Exception ex)
			{
				Log.___xx_____xx__xx_x_xx_x_(
					__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(
						Decode("", "áy\u0091\u0012^") + Source +
						Decode("\u0081â", "\u009F\u0084ÀÖî3sÌ") + ex));
				// Any failure of the fetch or the decode ends in the broken placeholder, whose
				// size becomes Width and Height.
				MarkBroken();
				return;
			}
		}

		Load();
	}

	/// <summary>
	/// Decodes the stream as SVG or bitmap according to the extension. An IOException on attempts 0
	/// and 1 schedules Load(attempt + 1) after 200 ms and returns early, giving three tries in all.
	/// Every other outcome clears _loading and invokes _onLoaded, including failures.
	/// </summary>
	private void LoadFromStream(Stream stream, string extension,
		int attempt)
	{
		try
		{
			if (extension.EndsWith(Decode("V\u000Cðê", "óq$îß\u007FV\u0014J"),
				    StringComparison.OrdinalIgnoreCase))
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
				_bitmap = __xxx___xx_x_x____xx_._xx_xxxxx_xxx_xx____xxx._x_xxx________________xx(stream);
				if (_bitmap != null)
				{
					Width = _bitmap.Width;
					Height = _bitmap.Height;
				}
				else
				{
					Log._xx_x_xx____xxxxxx_x_xx_(
						__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(
							Decode("vVW))7z\u0015\u0007O\u001A\u0012åï²ðÍÆÉÐ\u009C", "") + Source +
							Decode("", "")));
					_failureCount++;
				}
			}
		}
		catch (IOException ex)
		{
			if (attempt < 2)
			{
				Log._xx_x_xx____xxxxxx_x_xx_(
					__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(
						Decode("ãÝË´´½µ\u0085É\u009C\u0098\u009Fbdz|\u0002@]VY l", "") +
						Source));
				Task.Delay(200).ContinueWith(delegate
				{
					Load(attempt + 1);
				});
				return;
			}
			else
			{
				Log.___xx_____xx__xx_x_xx_x_(
					__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(
						Decode("ÝóéÖÂ×Ýà", "jÕ~Ð\u0014§²=b4®9") + attempt +
						Decode("", "©\u0014*Eö°çP") + Source +
						Decode("A¢", "") + ex));
				_failureCount++;
			}
		}
		catch (Exception ex2)
		{
			Log.___xx_____xx__xx_x_xx_x_(
				__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(
					Decode("t@\\#= 2\r\u0007P\u001B\u0011äèúôÆ\u0088ÆÛÜ£®ò", "") + Source +
					Decode("×Ô", "rÜ\\B´\u0003_è") + ex2));
			_failureCount++;
		}

		_loading = false;
		_onLoaded?.Invoke();
	}


	/// <summary>
	/// Handles the sources LoadAsync leaves to it, in order: LaTeX prefix, then inline payload,
	/// then file path. It runs only while _loading is set.
	/// </summary>
	public void Load(int attempt = 0)
	{
		if (!_loading)
		{
			return;
		}

		if (Source.StartsWith(LatexPrefix))
		{
			var formula = _xx_xxxx_x_xx_xxx_xx____._xxx__x___xxx_x___xxxx(Source);
			// Renders at three times the size and divides back, so Width and Height stay in
			// logical units. For example, a 324 x 84 bitmap reports 108 x 28.
			var num = 3f;
			_bitmap = RenderLatex(formula.Expression,
				formula._xx_xxx___x_x___xx__x_xx,
				formula._xx_xxx___x_x___xx__x_xx, num);
			if (_bitmap != null)
			{
				Width = _bitmap.Width / num;
				Height = _bitmap.Height / num;
			}

			_loading = false;
			_onLoaded?.Invoke();
		}
		else if (IxlerioUtils._x_xxx____xx_xx_x_xx__x_(Source,
			         out var text))
		{
			// The base64 payload is everything after the first comma of the source.
			var num2 = Source.IndexOf(',');
			using Stream stream =
				new MemoryStream(Convert.FromBase64String(Source.Substring(num2 + 1)));
			LoadFromStream(stream, text, attempt);
		}
		else
		{
			var text2 = Source.Replace('\\', '/');
			// Tries the path as given, then relative to BaseDirectory, then with two textual
			// replacements applied.
			if (!File.Exists(text2))
			{
				text2 = Path.Combine(BaseDirectory, text2);
			}

			if (!File.Exists(text2))
			{
				text2 = text2.Replace(Decode("]K¶", ""), Decode("\0", "©î^1µÔ¯\u0014"));
				text2 = text2.Replace(Decode("'=!", "£É=W\u001FtJV2OÓ]Ê"),
					Decode("ú", "\u0082o\u0019È"));
			}

			if (File.Exists(text2))
			{
				if (_failureCount < 2)
				{
					using Stream stream = new FileStream(text2, FileMode.Open, FileAccess.Read);
					var extension = Path.GetExtension(text2);
					LoadFromStream(stream, extension, attempt);
				}
				else
				{
					Log._x__xxx___xx_xxx_x__xx_x(
						__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(
							Decode("ÎãôûÆ\u008AÙÙÌæ«µ²\u008E\u008C\u0094×\u008Ai-xtCM\u0010", "gæ(\u0011\u0003¤Ï") +
							_failureCount +
							Decode("\u0099´®£°¯ÍÊ¶\u0091vn`r<VZ\u001F\u0018", "~ì¨¥·\u0007Ïn") +
							Source));
				}
			}
			else
			{
				Log._x__xxx___xx_xxx_x__xx_x(
					__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(
						Decode("`]VY l=5\u0015H\u000E\0\u001CíçóûÌÂ\u008EÌÙ·ê°¬ÿ", "¹I3ò¢\t®F2Ä\"+{Ãs") +
						Source));
			}
		}
	}

	/// <summary>
	/// Measures the formula with a width limit of 2000, retrying once after a random pause of under
	/// 50 ms if an InvalidOperationException occurs. A second failure is not caught. A padding of 4
	/// is added on each side before scaling, so a 100 x 20 formula at scale 3 gets a 324 x 84
	/// surface.
	/// </summary>
	public static SKBitmap RenderLatex(string latex, SKColor textColor,
		SKColor errorColor, float scale)
	{
		var mathPainter = new MathPainter
		{
			LaTeX = latex,
			TextColor = textColor,
			ErrorColor = errorColor
		};
		var bounds = _xx_x_x___x_x_xx_xxx_x_x._x___xx_x__xx__x_xx_x___;
		try
		{
			var size = mathPainter.Measure(2000f).Size;
			bounds._xxxxx___x__xxxx_xx___x = size.Width;
			bounds._xxxxxx_x___xx___xx__x__ = size.Height;
		}
		catch (InvalidOperationException)
		{
			Thread.Sleep(new Random().Next(50));
			var size2 = mathPainter.Measure(2000f).Size;
			bounds._xxxxx___x__xxxx_xx___x = size2.Width;
			bounds._xxxxxx_x___xx___xx__x__ = size2.Height;
		}

		var num = 4f;
		using var skSurface = SKSurface.Create(new SKImageInfo(
			(int) ((bounds._xxxxx___x__xxxx_xx___x + (num * 2f)) * scale),
			(int) ((bounds._xxxxxx_x___xx___xx__x__ + (num * 2f)) * scale)));
		var canvas = skSurface.Canvas;
		// The canvas is scaled so that the painter draws in logical units while the surface holds
		// the scaled pixels.
		canvas.SetMatrix(SKMatrix.CreateScale(scale, scale));
		mathPainter.Draw(canvas, TextAlignment.BottomLeft, default, num, num);

		using var skImage = skSurface.Snapshot();
		return SKBitmap.FromImage(skImage);
	}

	public static Stream RenderLatexToPng(string latex, SKColor textColor,
		SKColor errorColor, float scale)
	{
		using var skBitmap =
			RenderLatex(latex, textColor, errorColor,
				scale);
		// The bitmap is disposed after encoding, and the returned stream wraps the encoded PNG
		// data.
		return skBitmap.Encode(SKEncodedImageFormat.Png, 100).AsStream();
	}

	/// <summary>
	/// Sets the size from the placeholder, which loads it if it isn't cached yet, before notifying
	/// the callback.
	/// </summary>
	private void MarkBroken()
	{
		IsBroken = true;
		Width = BrokenImageSvg.CanvasSize.Width;
		Height = BrokenImageSvg.CanvasSize.Height;
		_onLoaded?.Invoke();
	}

	public void AddUse()
	{
		_useCount++;
	}

	public void RemoveUse()
	{
		_useCount--;
	}

	public bool IsInUse => _useCount > 0;

	/// <summary>
	/// Throws while any use is registered unless force is true. The bitmap is disposed, while the
	/// SVG reference is only dropped.
	/// </summary>
	public void Release(bool force = false)
	{
		if (_useCount > 0 && !force)
		{
			throw new Exception(
				Decode("½\u0098\u007FmZw@OJ\u0016T7k!-\t\u000B\u0002U\u0015íªäëú\u0086",
					"«p3§º") +
				Source);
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

	public bool HasRelativeWidth => _relativeWidth.HasValue;

	/// <summary>
	/// A relative width is rounded to the nearest pixel. For example, a container of 640 with 0.5
	/// gives (int)(320 + 0.5) = 320.
	/// </summary>
	internal int CalculateDisplayWidth(float availableSize, float? maxSize,
		float containerWidth)
	{
		if (_relativeWidth.HasValue)
		{
			return (int) ((containerWidth * _relativeWidth) + 0.5f);
		}

		return CalculateDisplayWidth(availableSize, maxSize, Width,
			Height, _scale, !IsSvg);
	}

	private static float GetAspectRatio(float width, float height)
	{
		if (width == 0f || height == 0f)
		{
			return DefaultAspectRatio;
		}

		return width / height;
	}

	/// <summary>
	/// Traced example: available 300 and an image of 200 x 100 give a ratio of 2, so floor(300 / 2)
	/// = 150. With limitToNativeSize, it is capped at the native height of 100. At scale 1.5 it
	/// becomes 150, and a maxSize of 120 caps it to 120. The editor-option check caps the value at
	/// availableSize only when the ratio is below 1.
	/// </summary>
	private static int CalculateDisplayWidth(float availableSize, float? maxSize,
		float imageWidth, float imageHeight, float scale,
		bool limitToNativeSize)
	{
		var num = GetAspectRatio(imageWidth, imageHeight);
		var num2 = (int) Math.Floor(availableSize / num);
		if (StaticEditorOptions._x_xx___xxx_xxxx__x__x && availableSize < num2)
		{
			num2 = (int) availableSize;
		}

		if (limitToNativeSize && imageHeight < num2)
		{
			num2 = (int) imageHeight;
		}

		num2 = (int) (num2 * scale);
		if (maxSize.HasValue && maxSize < num2)
		{
			num2 = (int) maxSize.Value;
		}

		return num2;
	}

	/// <summary>
	/// Both conversions use the loaded Width and Height and truncate. For example, a 200 x 100
	/// image gives 80 for a height of 40.
	/// </summary>
	internal int GetWidthForHeight(int height)
	{
		return (int) Math.Floor(height *
		                        GetAspectRatio(Width,
			                        Height));
	}

	internal int GetHeightForWidth(int width)
	{
		return (int) Math.Floor(width /
		                        GetAspectRatio(Width,
			                        Height));
	}

	/// <summary>
	/// Calls Release without force, so disposing while uses remain throws.
	/// </summary>
	public void Dispose()
	{
		Release();
	}
}
