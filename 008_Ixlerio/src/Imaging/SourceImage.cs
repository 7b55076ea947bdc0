/*
 * Holds one image named by a source string (a web address, a data URI, a file path, or a LaTeX
 * expression starting with LatexPrefix) and loads it into either a Skia bitmap or an SVG. The
 * constructor turns the source's options into a scale, a font-relative scale and a caption.
 * LoadAsync downloads web images itself and otherwise hands off to Load, which renders LaTeX or
 * reads data URIs and files through LoadFromStream. Callers read the result through GetSvg or
 * GetBitmap, size it with the display-height helpers, and protect it from Unload with AddUse and
 * ReleaseUse.
 */
using CSharpMath.Rendering.FrontEnd;
using CSharpMath.SkiaSharp;
using SkiaSharp;
using SkiaSharp.Extended.Svg;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using WelreLio.Diagnostics.Logging;

namespace Ixlerio.Imaging;

public class SourceImage : IDisposable
{
	public static readonly string LatexPrefix = Unscramble("YZ6!jxq", "ÕYÍ7;DMaü\u008ER\u0083");

	private static readonly ILogger Log = LogManager.GetLogger(Unscramble("oNHXn\n!19\u000FD:\u001D\u0005çÄùúÅÌ", "K\u0008*¦þî!©@9"));

	private const float GoldenRatio = 1.618034f;

	public string Source { get; private set; }

	public bool LoadFailed { get; private set; }

	public string BaseDirectory { get; private set; }

	/// <summary>
	/// Set for raster sources. IsLoaded treats either this or _svg being non-null as loaded.
	/// </summary>
	private SKBitmap _bitmap;

	private SKSvg _svg;

	/// <summary>
	/// Set by LoadAsync. Load does nothing unless it is true, so LoadAsync must run first;
	/// LoadFromStream and the LaTeX path clear it.
	/// </summary>
	private bool _loading;

	/// <summary>
	/// Counts decode and read failures. Once it reaches 2, Load stops opening the file.
	/// </summary>
	private int _failureCount;

	public readonly string Caption;

	/// <summary>
	/// Refreshed by the constructor, by GetSvg on a real SVG and by GetBitmap when no resize fails;
	/// SecondsSinceLastAccess measures from it.
	/// </summary>
	private DateTime _lastAccess;

	public float Scale => _scale;

	private float _scale = 1f;

	/// <summary>
	/// Kept so that delayed retries and later Load calls can still signal completion.
	/// </summary>
	private Action _onLoaded;

	public SourceImage(string source, string baseDirectory)
	{
		BaseDirectory = baseDirectory;
		// A matching seven-character prefix is dropped before the options are parsed, since
		// Substring(7) removes exactly that length.
		if (source.StartsWith(Unscramble("¾¶\u008A\u0088ÎÔ,", "\u0013\u008FJëdå£ô´·"), StringComparison.InvariantCultureIgnoreCase))
		{
			source = source.Substring(7);
		}
		SourceSpec spec = new SourceSpec(source);
		// ScalePercent wins over FontScalePercent. For example, 50 gives _scale 0.5 and leaves
		// _fixedScale null.
		if (spec.ScalePercent.HasValue)
		{
			_scale = spec.ScalePercent.Value / 100f;
		}
		else if (spec.FontScalePercent.HasValue)
		{
			_fixedScale = spec.FontScalePercent.Value / 100f;
		}
		Caption = spec.Caption;
		Source = spec.Location;
		_lastAccess = DateTime.UtcNow;
	}

	public static List<KeyValuePair<string, string>> ParseOptions(string source)
	{
		List<KeyValuePair<string, string>> list = new List<KeyValuePair<string, string>>();
		// Options follow the first '#'. They are lowercased and split on '$', and an entry is kept
		// only if splitting it on '=' leaves exactly two non-empty parts. For example,
		// "#W=10$x$a=b=c" yields only ("w","10"), while "a==b" yields ("a","b").
		int num = source.IndexOf('#');
		if (num != -1)
		{
			string[] array = source.Substring(num + 1).ToLower().Split(new char[1] { '$' }, StringSplitOptions.RemoveEmptyEntries);
			foreach (string text in array)
			{
				string[] array2 = text.Split(new char[1] { '=' }, StringSplitOptions.RemoveEmptyEntries);
				if (array2.Length == 2)
				{
					KeyValuePair<string, string> item = new KeyValuePair<string, string>(array2[0], array2[1]);
					list.Add(item);
				}
			}
		}
		return list;
	}

	public bool IsLoaded
	{
		get
		{
			// A failed load counts as loaded, so NeedsLoading stops requesting it and the
			// placeholder is used instead.
			if (_bitmap == null && _svg == null)
			{
				return LoadFailed;
			}
			return true;
		}
	}

	private static string Unscramble(string text, string key)
	{
		// Each character is XORed with (c + 7i) mod 255, where c is the sum of the first four key
		// characters.
		char c = (char)(key[0] + key[1] + key[2] + key[3]);
		char[] array = text.ToCharArray();
		for (int i = 0; i < array.Length; i++)
		{
			array[i] = (char)(array[i] ^ ((c + i * 7) % 255));
		}
		return new string(array);
	}

	public bool IsVector
	{
		get
		{
			// With nothing loaded, an SVG-style extension marks the image as vector. A failed load
			// also reports vector, which sends callers to GetSvg and the placeholder.
			if (_svg == null && !Source.EndsWith(Unscramble("E\u0001\u000Fç", "ê:Íx=ÛP{|\u0012"), StringComparison.OrdinalIgnoreCase))
			{
				return LoadFailed;
			}
			return true;
		}
	}

	public bool NeedsLoading
	{
		get
		{
			if (!IsLoaded)
			{
				return !_loading;
			}
			return false;
		}
	}

	public float Width { get; private set; }

	public float Height { get; private set; }

	public SKSvg GetSvg()
	{
		if (!IsVector)
		{
			throw new Exception(Unscramble("", "jâÏ²¶\u00AD\u001Fº§<ÚÓái"));
		}
		// A failed load serves the shared placeholder without refreshing the access time.
		if (LoadFailed)
		{
			return PlaceholderSvg;
		}
		_lastAccess = DateTime.UtcNow;
		return _svg;
	}

	public double SecondsSinceLastAccess => (DateTime.UtcNow - _lastAccess).TotalSeconds;

	private static SKSvg PlaceholderSvg
	{
		get
		{
			// The placeholder is loaded once from an embedded resource and cached. If loading
			// fails, the cache is reset to null and the exception is rethrown, so the next access
			// tries again.
			if (_placeholderSvg != null)
			{
				return _placeholderSvg;
			}
			using Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(Unscramble("±gsqTqWI\u001Ds,)(3.J\u0006\u001B\nóîàò²ÐÜÖ", ""));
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
			return _placeholderSvg;
		}
	}

	private static SKSvg _placeholderSvg;

	public SKBitmap GetBitmap(float width, float height)
	{
		if (IsVector)
		{
			return null;
		}
		// Stays null when no bitmap is loaded, and in that case the access time is still
		// refreshed.
		SKBitmap sKBitmap = null;
		// The requested size is rounded to whole pixels; for example, 99.6 × 40.2 becomes 100 ×
		// 40.
		int num = (int)Math.Round(width);
		int num2 = (int)Math.Round(height);
		if (_bitmap != null)
		{
			try
			{
				// Resize produces a new bitmap on each call and leaves _bitmap unchanged.
				sKBitmap = _bitmap.Resize(new SKImageInfo(num, num2), SKFilterQuality.Medium);
			}
			catch (Exception ex)
			{
				Log.Error(LogText.Format(Unscramble("þºªµ§ª\u008C\u0083\u009DÚqjq{wKK\u0013X(<\"7-D", "\u0087®Ø¬½¹,") + Source + Unscramble("Ì\u0087\u0095\"", "tqÞ(\u0091õÀ¼»\tÝ") + $"{num}" + Unscramble("¦õ´", "") + $"{num2}" + Unscramble("'hgsN\n", "¸?\u001AôCCSk¾") + $"{_bitmap.Width}" + Unscramble("Í\u008CÛ", "p\u0004S&ä\u0007") + $"{_bitmap.Height}" + Unscramble("aB", "\u0006ú¸¡Ì\u001Cj{s") + $"{ex}", new object[0]), 242);
				return null;
			}
		}
		_lastAccess = DateTime.UtcNow;
		return sKBitmap;
	}

	internal async Task LoadAsync(Action onLoaded)
	{
		_loading = true;
		_onLoaded = onLoaded;
		if (WebHelper.IsWebUrl(Source))
		{
			try
			{
				using Stream stream = await WebHelper.Client.GetStreamAsync(Source);
				// The download is fully buffered, and the copy leaves the position at the end, so
				// the Seek back to 0 is needed before the decoders read it.
				await using MemoryStream memoryStream = new MemoryStream();
				await stream.CopyToAsync(memoryStream);
				memoryStream.Seek(0L, SeekOrigin.Begin);
				if (Source.EndsWith(Unscramble("è¾¢¼", "¨A<\u00A0À¹0Y\u0095q\u0002©ÈS"), StringComparison.OrdinalIgnoreCase))
				{
					_svg = new SKSvg();
					try
					{
						_svg.Load(memoryStream);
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
					_bitmap = WelreLio.Imaging.BitmapDecoder.Decode(memoryStream);
					Width = _bitmap.Width;
					Height = _bitmap.Height;
				}
				_loading = false;
				this._onLoaded?.Invoke();
				return;
			}
			catch (Exception ex)
			{
				Log.Error(LogText.Format(Unscramble("oI[Z69=4\u000CI\u001C\u0018\u001Fáåýý\u0081ÁÂ×Ú¡ë", "§\u001B\u0016Q^¬\"è)çûFÊ\u001D\u0086") + Source + Unscramble("\u009B\u0088", "") + $"{ex}", new object[0]), 279);
				UsePlaceholder();
				return;
			}
		}
		Load();
	}

	private void LoadFromStream(Stream stream, string extension, int attempt)
	{
		try
		{
			if (extension.EndsWith(Unscramble("\u00142>(", ""), StringComparison.OrdinalIgnoreCase))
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
				_bitmap = WelreLio.Imaging.BitmapDecoder.Decode(stream);
				// A null from the decoder is logged and counted as a failure rather than thrown.
				if (_bitmap != null)
				{
					Width = (int)_bitmap.Width;
					Height = (int)_bitmap.Height;
				}
				else
				{
					Log.Warning(LogText.Format(Unscramble("", "\u007FîÖ1'") + Source + Unscramble("", "LtÁBüø\u0092fùj<\u001F"), new object[0]), 303);
					_failureCount++;
				}
			}
		}
		catch (IOException ex)
		{
			// Attempts 0 and 1 schedule Load(attempt + 1) after 200 ms and return without clearing
			// _loading or calling back, so the retry gets past Load's guard. The calling Load has
			// already closed its stream by then, and the retry opens the file again.
			if (attempt < 2)
			{
				Log.Warning(LogText.Format(Unscramble("~VN31&8:D\u0007\u001D\u0018äîàò¼ÊÇÐßÚæ", "\u000CO:\u0096I6\u008CJ") + Source, new object[0]), 310);
				Task.Delay(200).ContinueWith(delegate
				{
					Load(attempt + 1);
				});
				return;
			}
			else
			{
				Log.Error(LogText.Format(Unscramble("*\u001AòÿýþÆ\u0089", "\u009Fô¥>©Ýe\u000C\u001D") + $"{attempt}" + Unscramble("", "¨üO²") + Source + Unscramble("Ç%", "Ql\u0092\u00AD\\óFä«ª,&") + $"{ex}", new object[0]), 315);
				_failureCount++;
			}
		}
		catch (Exception ex)
		{
			Log.Error(LogText.Format(Unscramble("{=/6*\u0015\u0001\0\u0018]èäóýÉÉÉ\u0095Õ®«¶½ÿ", "BCËìSûÏût¼\u000FßÜ") + Source + Unscramble("ÒÏ", "") + $"{ex}", new object[0]), 319);
			_failureCount++;
		}
		_loading = false;
		_onLoaded?.Invoke();
	}

	public void Load(int attempt = 0)
	{
		if (!_loading)
		{
			return;
		}
		// LaTeX is rendered at three times its size, and Width and Height are divided back. For
		// example, a 300×90 pixel bitmap gives a logical size of 100×30. The same colour is used
		// for the text and for errors.
		if (Source.StartsWith(LatexPrefix))
		{
			LatexSource latexSource = LatexSource.Parse(Source);
			float num = 3f;
			_bitmap = RenderLatex(latexSource.Expression, latexSource.Color, latexSource.Color, num);
			if (_bitmap != null)
			{
				Width = _bitmap.Width / num;
				Height = _bitmap.Height / num;
			}
			_loading = false;
			this._onLoaded?.Invoke();
			return;
		}
		if (WebHelper.TryParseDataUri(Source, out var extension))
		{
			// The payload is the Base64 text after the first comma.
			int startIndex = Source.IndexOf(',');
			using Stream dataStream = new MemoryStream(Convert.FromBase64String(Source.Substring(startIndex + 1)));
			LoadFromStream(dataStream, extension, attempt);
			return;
		}
		// The path is tried as given, then under BaseDirectory, then after two text substitutions.
		// Path.Combine returns a rooted path unchanged.
		string text = Source.Replace('\\', '/');
		if (!File.Exists(text))
		{
			text = Path.Combine(BaseDirectory, text);
		}
		if (!File.Exists(text))
		{
			text = text.Replace(Unscramble("^¶¹", ""), Unscramble("ì", ""));
			text = text.Replace(Unscramble("4,.", "\toÚ½Ã\u0017I¤"), Unscramble("A", "\u008C\u00830(Õ½ß"));
		}
		if (File.Exists(text))
		{
			// After two counted failures the file is skipped and only logged.
			if (_failureCount < 2)
			{
				using Stream fileStream = new FileStream(text, FileMode.Open, FileAccess.Read);
				extension = Path.GetExtension(text);
				LoadFromStream(fileStream, extension, attempt);
			}
			else
			{
				Log.Info(LogText.Format(Unscramble("", "e5ÕU\u001C3") + $"{_failureCount}" + Unscramble("", ">\u0089bð5\u0007Þ2") + Source, new object[0]), 371);
			}
		}
		else
		{
			Log.Info(LogText.Format(Unscramble("\u00112\u0007\n\u0011[ìæä·ÿÓÍÚÖ\u00A0ª£³ý\u009D\u008E\u0086Ù`|/", "¨ÜØù0W³)¤") + Source, new object[0]), 375);
		}
	}

	public static SKBitmap RenderLatex(string latex, SKColor textColor, SKColor errorColor, float scale)
	{
		MathPainter painter = new MathPainter { LaTeX = latex, TextColor = textColor, ErrorColor = errorColor };
		CoreFx.System.Drawing.SizeF size = CoreFx.System.Drawing.SizeF.Empty;
		try
		{
			// The expression is measured against a 2000-unit width limit. If measuring throws
			// InvalidOperationException, it waits 0–49 ms and measures once more, and a second
			// failure propagates.
			System.Drawing.SizeF measured = painter.Measure(2000f).Size;
			size.Width = measured.Width;
			size.Height = measured.Height;
		}
		catch (InvalidOperationException)
		{
			Thread.Sleep(new Random().Next(50));
			System.Drawing.SizeF measured = painter.Measure(2000f).Size;
			size.Width = measured.Width;
			size.Height = measured.Height;
		}
		float num = 4f;
		using SKSurface sKSurface = SKSurface.Create(new SKImageInfo((int)((size.Width + num * 2f) * scale), (int)((size.Height + num * 2f) * scale)));
		// With the canvas scaled, drawing uses unscaled units, and the offset (4, 4) places the
		// expression inside the margin.
		sKSurface.Canvas.SetMatrix(SKMatrix.CreateScale(scale, scale));
		painter.Draw(sKSurface.Canvas, TextAlignment.BottomLeft, default(CSharpMath.Structures.Thickness), num, num);
		using (SKImage image = sKSurface.Snapshot())
		{
			return SKBitmap.FromImage(image);
		}
	}

	public static Stream RenderLatexToPng(string latex, SKColor textColor, SKColor errorColor, float scale)
	{
		using SKBitmap sKBitmap = RenderLatex(latex, textColor, errorColor, scale);
		// The intermediate bitmap is disposed once encoded; the PNG is encoded at quality 100.
		return sKBitmap.Encode(SKEncodedImageFormat.Png, 100).AsStream();
	}

	private void UsePlaceholder()
	{
		// Setting LoadFailed makes IsLoaded and IsVector true, so GetSvg returns the placeholder,
		// which also supplies the dimensions.
		LoadFailed = true;
		Width = PlaceholderSvg.CanvasSize.Width;
		Height = PlaceholderSvg.CanvasSize.Height;
		this._onLoaded?.Invoke();
	}

	public void Dispose()
	{
		Unload();
	}

	private int _useCount;

	private float? _fixedScale;
	/// <summary>
	/// AddUse and ReleaseUse keep a reference count. Unload refuses to run while it is positive
	/// unless force is set.
	/// </summary>
	public void AddUse()
	{
		_useCount++;
	}

	public void ReleaseUse()
	{
		_useCount--;
	}

	public bool IsInUse => _useCount > 0;

	public void Unload(bool force = false)
	{
		if (_useCount > 0 && !force)
		{
			throw new Exception(Unscramble("", "5ãñÕÚëÔÜ0p¦¢\u0006,üh") + Source);
		}
		// After this, IsLoaded is false again unless the load had failed, so NeedsLoading reports
		// true.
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

	public bool HasFixedScale => _fixedScale.HasValue;

	internal int GetDisplayHeight(float availableWidth, float? maxHeight, float fontSize)
	{
		if (_fixedScale.HasValue)
		{
			// A font-relative scale ignores the image size and is rounded to the nearest pixel.
			// For example, 16 × 1.5 + 0.5 truncates to 24.
			return (int)(fontSize * _fixedScale.Value + 0.5f);
		}
		return GetDisplayHeight(availableWidth, maxHeight, Width, Height, _scale, !IsVector);
	}

	private static float AspectRatio(float width, float height)
	{
		// A missing dimension falls back to the golden ratio, which avoids dividing by zero. For
		// example, HeightForWidth(100) then gives floor(61.8) = 61.
		if (width == 0f || height == 0f)
		{
			return GoldenRatio;
		}
		return width / height;
	}

	private static int GetDisplayHeight(float availableWidth, float? maxHeight, float width, float height, float scale, bool limitToNativeSize)
	{
		// The height comes from fitting the available width, optionally capped at that width, then
		// at the native height for rasters, then scaled, then capped at maxHeight. For example,
		// 800 wide with a 400×200 bitmap gives 400, then 200, then 100 at scale 0.5, then 80 with
		// maxHeight 80.
		float num = AspectRatio(width, height);
		int num2 = (int)Math.Floor(availableWidth / num);
		if (ImageSettings.LimitHeightToWidth && availableWidth < num2)
		{
			num2 = (int)availableWidth;
		}
		if (limitToNativeSize && height < num2)
		{
			num2 = (int)height;
		}
		num2 = (int)((float)num2 * scale);
		if (maxHeight.HasValue && maxHeight < num2)
		{
			num2 = (int)maxHeight.Value;
		}
		return num2;
	}

	internal int WidthForHeight(int height)
	{
		return (int)Math.Floor((float)height * AspectRatio(Width, Height));
	}

	internal int HeightForWidth(int width)
	{
		return (int)Math.Floor((float)width / AspectRatio(Width, Height));
	}
}
