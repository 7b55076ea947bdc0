/*
 * Computes scaled sizes and placement rectangles for content, renders an offscreen stage into a
 * new file, and holds an account identity value with its own JSON form. Align first calls Fit to
 * get the scaled size and then places it in a grid of nine positions within the bounds.
 * StageImageExporter gets a renderer from the graphics manager, calls the controller's Prepare,
 * and only then writes the image to the file. OffscreenStageController runs OnFinish only after a
 * Prepare, through Complete. AccountIdentity reads and writes six named JSON properties through
 * its nested converter and derives role flags from Rank.
 */
using Newtonsoft.Json.Linq;

namespace WelreLio._xxx__x__x_x_xxx.__xxx__xxxx______xx__xx_
{
	public static class SizeFitting
	{
		/// <summary>
		/// Scales by pinning one side to the bounds and deriving the other from the source aspect
		/// ratio. In the default mode, size 400x200 in bounds 100x100 gives 200x100, which covers
		/// the bounds and overflows the width. In the other accepted mode the same input gives
		/// 100x50, which fits inside the bounds. With force set, a size smaller than the bounds is
		/// still scaled, so it can grow.
		/// </summary>
		public static CoreFx.System.Drawing.SizeF Fit(
			CoreFx.System.Drawing.SizeF size,
			CoreFx.System.Drawing.SizeF bounds,
			_x_x__x_x_x_xx_x_x_x____ mode,
			bool force = false)
		{
			// A size that already fits is returned as it is, without rounding, unless force is
			// set.
			if (size.Width <= bounds.Width && size.Height <= bounds.Height && !force)
			{
				return size;
			}
			float width;
			float height;
			if (mode == default(_x_x__x_x_x_xx_x_x_x____))
			{
				if (size.Width / size.Height > bounds.Width / bounds.Height)
				{
					height = bounds.Height;
					width = height * size.Width / size.Height;
				}
				else
				{
					width = bounds.Width;
					height = width * size.Height / size.Width;
				}
			}
			else if (mode == _x_x__x_x_x_xx_x_x_x____._xxxx_xxxxx__x_xxxxx_xx)
			{
				// The comparison is the reverse of the default branch, so the side that would
				// overflow is the one pinned.
				if (size.Width / size.Height < bounds.Width / bounds.Height)
				{
					height = bounds.Height;
					width = height * size.Width / size.Height;
				}
				else
				{
					width = bounds.Width;
					height = width * size.Height / size.Width;
				}
			}
			else
			{
				// Any mode value other than these two throws, and the message includes the mode's
				// name.
				throw new System.Exception(Decrypt("\u007F_]G6(7/\u0007\rP>\u0013äëöÉÂÉÃÓî°²¾¼ÀÅ", "=\u009Eª£") + mode.ToString() + Decrypt("\u0019", "¿«\u007FPÃ»"));
			}
			// Rounds each side to a whole number with halves going up in magnitude, so 66.5
			// becomes 67, and then stores it back as a float.
			return new CoreFx.System.Drawing.SizeF((float)(int)System.Math.Round(width, System.MidpointRounding.AwayFromZero), (float)(int)System.Math.Round(height, System.MidpointRounding.AwayFromZero));
		}

		/// <summary>
		/// The fitted size can be larger than the bounds in the default mode, so a right or bottom
		/// placement can start before the bounds' left or top edge.
		/// </summary>
		public static CoreFx.System.Drawing.RectangleF Align(
			CoreFx.System.Drawing.RectangleF bounds,
			CoreFx.System.Drawing.SizeF size,
			_x_x__x_x_x_xx_x_x_x____ mode,
			bool force,
			WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxx_x___x_xx_x_xxxxx__ alignment
		)
		{
			CoreFx.System.Drawing.SizeF sizeF = SizeFitting.Fit(size, bounds.Size, mode, force);
			// The centred cases below subtract half the fitted size from this point, so the
			// rectangle is centred on it.
			CoreFx.System.Drawing.PointF pointF = ____xxxxx_xxxx_x_x___.___xx_xxx_x__xxxx_x__(bounds);
			float x = 0f;
			// Each alignment value appears in exactly one of the three column groups. A value not
			// listed in any group leaves x at 0.
			switch (alignment)
			{
			case WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxx_x___x_xx_x_xxxxx__.__x___x__xxxxxxx_x__xx__:
			case WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxx_x___x_xx_x_xxxxx__.__x_x_x__x_____xxxx__xx:
			case WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxx_x___x_xx_x_xxxxx__.____x_x__x___x_x____xx_x:
				x = bounds.X;
				break;
			case WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxx_x___x_xx_x_xxxxx__._xx_xxx____x___xx__xxx_x:
			case WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxx_x___x_xx_x_xxxxx__._x__x__xx____xxx___x_x:
			case WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxx_x___x_xx_x_xxxxx__._xxx_xx_______xx_xx_x___:
				x = pointF.X - sizeF.Width / 2f;
				break;
			case WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxx_x___x_xx_x_xxxxx__._xxxxx___x_x_x__xx_xx_x:
			case WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxx_x___x_xx_x_xxxxx__.___xxx____x_xx__xxxx__xx:
			case WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxx_x___x_xx_x_xxxxx__._x______xx_x_x_xx_x_xxx_:
				x = bounds.Right - sizeF.Width;
				break;
			}
			float y = 0f;
			// The row groups are a different split of the same nine values, so each value picks
			// one column and one row. With bounds (0,0,100,100) and a fitted height of 50, a
			// bottom-row value gives y = 50.
			switch (alignment)
			{
			case WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxx_x___x_xx_x_xxxxx__.__x___x__xxxxxxx_x__xx__:
			case WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxx_x___x_xx_x_xxxxx__._x__x__xx____xxx___x_x:
			case WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxx_x___x_xx_x_xxxxx__._xxxxx___x_x_x__xx_xx_x:
				y = bounds.Y;
				break;
			case WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxx_x___x_xx_x_xxxxx__._xx_xxx____x___xx__xxx_x:
			case WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxx_x___x_xx_x_xxxxx__.__x_x_x__x_____xxxx__xx:
			case WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxx_x___x_xx_x_xxxxx__.___xxx____x_xx__xxxx__xx:
				y = pointF.Y - sizeF.Height / 2f;
				break;
			case WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxx_x___x_xx_x_xxxxx__.____x_x__x___x_x____xx_x:
			case WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxx_x___x_xx_x_xxxxx__._xxx_xx_______xx_xx_x___:
			case WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxx_x___x_xx_x_xxxxx__._x______xx_x_x_xx_x_xxx_:
				y = bounds.Bottom - sizeF.Height;
				break;
			}
			return new CoreFx.System.Drawing.RectangleF(x, y, sizeF.Width, sizeF.Height);
		}

		/// <summary>
		/// Keeps the aspect ratio and solves for the height whose area equals maxArea, then derives
		/// the width from it. For 400x200 with maxArea 20000, the aspect is 2, the height is
		/// sqrt(10000) = 100 and the width is 200. Because both sides are rounded, the result can
		/// land slightly above or below maxArea. A size within the limit is returned unrounded.
		/// </summary>
		public static CoreFx.System.Drawing.SizeF LimitArea(CoreFx.System.Drawing.SizeF size, int maxArea)
		{
			if (size.Width * size.Height > maxArea)
			{
				float aspect = size.Width / size.Height;
				int height = (int)System.Math.Round(System.Math.Sqrt(maxArea / aspect), 0, System.MidpointRounding.AwayFromZero);
				return new CoreFx.System.Drawing.SizeF((float)(int)System.Math.Round(height * aspect, 0, System.MidpointRounding.AwayFromZero), height);
			}
			return size;
		}

		/// <summary>
		/// XORs each character with (seed + 7*i) mod 255, where the seed is the sum of the first
		/// four key characters truncated to a char. Running it again with the same key restores the
		/// input. The key must have at least four characters.
		/// </summary>
		private static string Decrypt(string data, string key)
		{
			char seed = (char)((int)key[0] + (int)key[1] + (int)key[2] + (int)key[3]);
			char[] chars = data.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)((int)chars[i] ^ ((int)seed + i * 7) % 255);
			}
			return new string(chars);
		}
	}
}
namespace WelreLio.__x____x_xx___xx___x___x
{
	public class StageImageExporter
	{
		private readonly WelreLio._xxxxxx___xxx____xx_x__x._x___x_x_xxx__xxx__x_x__.______xxx_x__x___xx____ _paths;

		private readonly WelreLio._xxx__x__x_x_xxx.IGraphicsManager _graphicsManager;

		public StageImageExporter(WelreLio._xxx__x__x_x_xxx.IGraphicsManager graphicsManager, WelreLio._xxxxxx___xxx____xx_x__x._x___x_x_xxx__xxx__x_x__.______xxx_x__x___xx____ paths)
		{
			_paths = paths;
			_graphicsManager = graphicsManager;
		}

		/// <summary>
		/// The renderer is created before Prepare runs, so the controller's preparation happens
		/// just before the write. The file name is the paths helper's result followed by the
		/// extension. FileMode.CreateNew throws if that file already exists. The bool passed to the
		/// renderer is true only when the extension equals one fixed string. Complete is not called
		/// here, so finishing the controller is left to the caller.
		/// </summary>
		public string Export(OffscreenStageController controller, string extension, int width, int height)
		{
			WelreLio._xxx__x__x_x_xxx.IOffscreenStageRenderer offscreenStageRenderer = _graphicsManager.__xxxxx_xx_x___x_______(controller, width, height);
			controller.Prepare();
			string path = _paths._xx__xxx_xxx_xxxxx__() + extension;
			// The using block disposes the stream once writing ends, even if the renderer throws.
			using (System.IO.FileStream stream = new System.IO.FileStream(path, System.IO.FileMode.CreateNew))
			{
				offscreenStageRenderer._xx_x_xxx__x___xxx_x_xx(stream, extension == Decrypt("\u0082Äß£¸", ""));
			}
			return path;
		}

		/// <summary>
		/// Same transform as SizeFitting's helper.
		/// </summary>
		private static string Decrypt(string data, string key)
		{
			char seed = (char)((int)key[0] + (int)key[1] + (int)key[2] + (int)key[3]);
			char[] chars = data.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)((int)chars[i] ^ ((int)seed + i * 7) % 255);
			}
			return new string(chars);
		}
	}

	/// <summary>
	/// Reports that it never animates and ignores Notify, so subclasses only supply OnPrepare and
	/// OnFinish. _isPrepared makes each Complete pair with an earlier Prepare.
	/// </summary>
	public abstract class OffscreenStageController : WelreLio._xxx__x__x_x_xxx.IStageController
	{
		private bool _isPrepared;

		/// <summary>
		/// While set, Finish writes 12 to the stage instead of calling OnFinish. It then clears
		/// itself and leaves _isPrepared true, so a later Complete reaches OnFinish.
		/// </summary>
		private bool _resetZoomPending;

		protected readonly WelreLio._xxx__x__x_x_xxx._x______x____x__xx Stage;

		public abstract void OnFinish();

		public abstract void OnPrepare();

		public WelreLio._xxx__x__x_x_xxx._x______x____x__xx GetStage()
		{
			return Stage;
		}

		/// <summary>
		/// Runs before OnPrepare, so subscribers see the stage before the subclass prepares it.
		/// </summary>
		public System.Action Preparing
		{
			get;
			set;
		}

		public bool IsAnimating()
		{
			return false;
		}

		public OffscreenStageController(WelreLio._xxx__x__x_x_xxx._x______x____x__xx stage)
		{
			Stage = stage;
		}

		public void Notify(WelreLio._xxx__x__x_x_xxx._xxxx_x___xxxx_x_xx_x__x target, bool immediate)
		{
		}

		public void Prepare()
		{
			// The flag is set before the callbacks run, so a Complete made from inside Preparing
			// or OnPrepare still reaches Finish.
			_isPrepared = true;
			this.Preparing?.Invoke();
			OnPrepare();
		}

		private void Finish()
		{
			if (_resetZoomPending)
			{
				Stage._____x____x____xxx_xx___ = 12f;
				_resetZoomPending = false;
			}
			else
			{
				OnFinish();
				// Clearing the flag makes any further Complete do nothing until the next Prepare.
				_isPrepared = false;
			}
		}

		/// <summary>
		/// Does nothing if Prepare has not been called.
		/// </summary>
		public void Complete()
		{
			if (_isPrepared)
			{
				Finish();
			}
		}
	}
}
namespace WelreLio._xxxxxx___xxx____xx_x__x
{
	[Newtonsoft.Json.JsonConverter(typeof(AccountIdentity.Converter))]
	public struct AccountIdentity
	{
		/// <summary>
		/// ReadJson rebuilds the value through the six-argument constructor, so RelatedIds always
		/// comes back empty. WriteJson never writes RelatedIds either, so a round trip drops it.
		/// Guid.Parse throws a FormatException on malformed id text.
		/// </summary>
		private class Converter : Newtonsoft.Json.JsonConverter
		{
			public override bool CanConvert(System.Type objectType)
			{
				// For a struct this is true only for AccountIdentity itself.
				return typeof(AccountIdentity).IsAssignableFrom(objectType);
			}

			public override object ReadJson(Newtonsoft.Json.JsonReader reader, System.Type objectType, object existingValue, Newtonsoft.Json.JsonSerializer serializer)
			{
				Newtonsoft.Json.Linq.JObject jObject = Newtonsoft.Json.Linq.JObject.Load(reader);
				System.Guid id = System.Guid.Parse(jObject[Decrypt("ÇêÅÕçÑ", "\u0005\u008Fâ\u001BjÅÚÙ{]U")].Value<string>());
				string name = jObject[Decrypt("\u000B2;0\u0013\u0003\00çð", "ðÅDOå\u0003Tdê")].Value<string>();
				System.Guid parentId = System.Guid.Parse(jObject[Decrypt("aXPQQ\u000F)", "ÂÜ\u008Eô®^h")].Value<string>());
				string parentName = jObject[Decrypt("", ";a\u000B$\u0086?~\u0084M©")].Value<string>();
				// The number is cast straight to the enum, so integers with no named member are
				// accepted. This expects Rank written as a number, which is the serializer's
				// default for enums.
				WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._x_x_x___xxxxxxx_x__x_x_ rankName = (WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._x_x_x___xxxxxxx_x__x_x_)jObject[Decrypt("", "1¬\u0005Û7fú\u0088óÆ")].Value<int>();
				bool isValidMac = jObject[Decrypt("$\0\u001F\u0015öØýù", "\u00086,úá<ý¦÷à\u000E")].Value<bool>();
				return new AccountIdentity(id, name, parentId, parentName, rankName, isValidMac);
			}

			public override void WriteJson(Newtonsoft.Json.JsonWriter writer, object value, Newtonsoft.Json.JsonSerializer serializer)
			{
				AccountIdentity identity = (AccountIdentity)value;
				writer.WriteStartObject();
				writer.WritePropertyName(Decrypt("LSB\\|X", "?Âg¯\u0017"));
				serializer.Serialize(writer, identity.Id);
				writer.WritePropertyName(Decrypt(" \u000B\u000C\u0019\u0008êÿÙüÙ", "r&Us¶\"?\u008A"));
				serializer.Serialize(writer, identity.Name);
				writer.WritePropertyName(Decrypt("ÎáûÈÆæÒ", "f{ºïµ>f±"));
				serializer.Serialize(writer, identity.ParentId);
				writer.WritePropertyName(Decrypt("ßÖÊÛ×\u008B¢·", "\"îT8wÚë"));
				serializer.Serialize(writer, identity.ParentName);
				writer.WritePropertyName(Decrypt("0\u001B\u001CãþçÏÛÙÕ", ""));
				serializer.Serialize(writer, identity.Rank);
				writer.WritePropertyName(Decrypt("»ne\u007F`NWC", "sâÝÆ*"));
				serializer.Serialize(writer, identity.IsValid);
				writer.WriteEndObject();
			}

			private static string Decrypt(string data, string key)
			{
				char seed = (char)((int)key[0] + (int)key[1] + (int)key[2] + (int)key[3]);
				char[] chars = data.ToCharArray();
				for (int i = 0; i < chars.Length; i++)
				{
					chars[i] = (char)((int)chars[i] ^ ((int)seed + i * 7) % 255);
				}
				return new string(chars);
			}
		}

		/// <summary>
		/// True for four ranks. IsLimited's two ranks are among them, so a limited account is
		/// always also a member.
		/// </summary>
		public bool IsMember => Rank switch
		{
			WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._x_x_x___xxxxxxx_x__x_x_.Admin => true, 
			WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._x_x_x___xxxxxxx_x__x_x_.Branch => true, 
			WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._x_x_x___xxxxxxx_x__x_x_.Headquarters => true, 
			WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._x_x_x___xxxxxxx_x__x_x_.DigiFormula => true, 
			_ => false, 
		};

		public bool IsLimited => Rank switch
		{
			WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._x_x_x___xxxxxxx_x__x_x_.Branch => true, 
			WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._x_x_x___xxxxxxx_x__x_x_.Headquarters => true, 
			_ => false, 
		};

		public bool IsAdmin => Rank == WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._x_x_x___xxxxxxx_x__x_x_.Admin;

		public System.Guid Id
		{
			get;
		}

		public string Name
		{
			get;
		}

		public System.Guid ParentId
		{
			get;
		}

		public string ParentName
		{
			get;
		}

		public WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._x_x_x___xxxxxxx_x__x_x_ Rank
		{
			get;
		}

		public bool IsValid
		{
			get;
		}

		/// <summary>
		/// Name and ParentName must be non-null, because IsShort reads their Length. When their
		/// lengths add up to 10 or more, Rank and IsValid are appended with one-character
		/// separators. For example, Name "Ann" and ParentName "Bob" total 6, so only the two names
		/// are joined.
		/// </summary>
		public string DisplayText
		{
			get
			{
				if (!IsShort)
				{
					return string.Concat(new string[]
					{
						Name,
						Decrypt("]", "®cÖ\u008DÂ|©õ"),
						ParentName,
						Decrypt("¥", ""),
						$"{Rank}",
						Decrypt("\u008F", "Ù'¯ó\u008D"),
						$"{IsValid}"
					});
				}
				return Name + Decrypt("Å", "³ò\u0003EÁbÉ") + ParentName;
			}
		}

		/// <summary>
		/// Passes ParentId and Id to a helper and returns its result.
		/// </summary>
		public bool IsSameAsParent => _xxx_____xx___x____x__x_.____xx__xx_x_x_xxx____(ParentId, Id);

		private static string Decrypt(string data, string key)
		{
			char seed = (char)((int)key[0] + (int)key[1] + (int)key[2] + (int)key[3]);
			char[] chars = data.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)((int)chars[i] ^ ((int)seed + i * 7) % 255);
			}
			return new string(chars);
		}

		/// <summary>
		/// AsReadOnly wraps the caller's list without copying it, so later changes to that list
		/// show through here.
		/// </summary>
		public System.Collections.Generic.IReadOnlyList<System.Guid> RelatedIds
		{
			get;
		}

		/// <summary>
		/// Gives each value its own empty related list.
		/// </summary>
		public AccountIdentity(System.Guid id, string name, System.Guid parentId, string parentName, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._x_x_x___xxxxxxx_x__x_x_ rank, bool isValid)
			: this(id, name, parentId, parentName, rank, isValid, new System.Collections.Generic.List<System.Guid>())
		{
		}

		/// <summary>
		/// relatedIds must not be null, since AsReadOnly is called on it.
		/// </summary>
		public AccountIdentity(System.Guid id, string name, System.Guid parentId, string parentName, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._x_x_x___xxxxxxx_x__x_x_ rank, bool isValid, System.Collections.Generic.List<System.Guid> relatedIds)
		{
			Id = id;
			Name = name;
			ParentId = parentId;
			ParentName = parentName;
			Rank = rank;
			IsValid = isValid;
			RelatedIds = relatedIds.AsReadOnly();
		}

		/// <summary>
		/// default(AccountIdentity) has a null Name, so reading this, or DisplayText, on it throws.
		/// </summary>
		private bool IsShort => Name.Length + ParentName.Length < 10;
	}
}
