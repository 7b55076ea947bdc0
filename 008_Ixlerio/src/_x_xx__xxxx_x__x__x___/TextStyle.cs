/*
 * TextStyle holds an expression and a text color, and round-trips as a prefixed JSON string in
 * which the color is written as hex. PaperSize describes a page by name and inch dimensions, and
 * derives point and pixel sizes from them. Each class keeps its own copy of the same Decode
 * routine for its literal text.
 */
using Newtonsoft.Json;
using SkiaSharp;


using Ixlerio._xx__xx___x___xx__x_xx_x;
using WelreLio.__x__x_xx_xx_xx___x__x_;

namespace Ixlerio._x_xx__xxxx_x__x__x___;

public class TextStyle
{
	[UmbraPreserve]
	public string  Expression  { get; set; } = null!;
	
	[JsonIgnore]
	public SKColor TextColor { get; set; }
	
	/// <summary>
	/// The JSON carries the color only through this hex property, named TextColor, while the
	/// SKColor itself is ignored by the serializer.
	/// </summary>
	[JsonProperty("TextColor")]
	public string  TextColorHex
	{
		get
		{
			return Ixlerio.ColorHelper.ToHex(TextColor);
		}
		set
		{
			TextColor = Ixlerio.ColorHelper.FromHex(value);
		}
	}
	/// <summary>
	/// This is the CachedNoteImage prefix followed by the object's JSON, the exact layout that
	/// Parse expects.
	/// </summary>
	internal  string                  Serialized => Ixlerio._xx_xxx__x_x____x__xx_xx.CachedNoteImage._xxxxx_xx__xx_____x_xx_ + JsonConvert.SerializeObject(this);
	/// <summary>
	/// Input without the prefix throws an Exception whose message ends with the input; otherwise
	/// the prefix is cut off by length and the rest is deserialized.
	/// </summary>
	internal static TextStyle Parse
	(string serialized) => serialized.StartsWith(Ixlerio._xx_xxx__x_x____x__xx_xx.CachedNoteImage._xxxxx_xx__xx_____x_xx_) is false
		? throw new Exception(Decode("", "ð®¬ªàw") + serialized)
		: JsonConvert.DeserializeObject<TextStyle>(serialized.Substring(Ixlerio._xx_xxx__x_x____x__xx_xx.CachedNoteImage._xxxxx_xx__xx_____x_xx_.Length));
	private static string Decode(

		string value,
		string key
	)
	{
		var seed = (char)(key[index:0] + key[index:1] + key[index:2] + key[index:3]);

		var chars = value.ToCharArray();
		for (var i = 0; i < chars.Length; i++)
			chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
		return new string(chars);
	}
}

/// <summary>
/// A named paper size.
/// </summary>
public class PaperSize
{
	public string Name { get; private set; }

	/// <summary>
	/// Paper dimensions in inches.
	/// </summary>
	public double WidthInches { get; private set; }
	public double HeightInches { get; private set; }
	public double MarginInches { get; private set; }

	/// <summary> Adobe point = a 1/72 of an inch.</summary>
	public int WidthPoints => (int)Math.Round(WidthInches * 72);
	/// <summary>
	/// At 72 points per inch, 11 inches gives 792. Math.Round rounds halves to even by default, and
	/// a 0.59 margin comes to 42.48 points, which rounds to 42.
	/// </summary>
	public int HeightPoints => (int)Math.Round(HeightInches * 72);
	/// <summary>
	/// MarginPixels uses 96 per inch, so a 0.75 margin becomes 72 pixels.
	/// </summary>
	public int MarginPoints => (int)Math.Round(MarginInches * 72);

	/// <summary>Commonly used screen resolution.</summary>
	public int MarginPixels => (int)Math.Round(MarginInches * 96);

	public PaperSize(

		string name,
		double width,
		double height,
		double margin
	)
	{
		Name			= name;
		WidthInches		= width;
		HeightInches	= height;
		MarginInches		= margin;
	}
	/// <summary>
	/// The interpolated numbers use the current culture, so the decimal separator can differ
	/// between machines.
	/// </summary>
	public override string ToString()
	{
		return Name + Decode(
			"\u0014\u0013",
			""
		) + $"{WidthInches}" + Decode(
			"üÅ\u0094Ó",
			"á=\u0018§h\u009F~¦Ï "
		) + $"{HeightInches}" + Decode(
			"\u0018h",
			"p'è¹?±_"
		);
	}
	private static string Decode(

		string value,
		string key
	)
	{
		var seed = (char)(key[index:0] + key[index:1] + key[index:2] + key[index:3]);

		var chars = value.ToCharArray();
		for (var i = 0; i < chars.Length; i++)
			chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
		return new string(chars);
	}
}
