/*
 * Holds a fixed list of paper sizes in inches and looks one up by name, handing back a rotated
 * copy when landscape is asked for. Names pass through Decode while the static list is built, so
 * Find compares against the decoded text.
 */
namespace Ixlerio._x_xx__xxxx_x__x__x___;

public static class PaperSizes
{
	public static PaperSize Find(
		string name,
		bool landscape
	)
	{
		// Uses ordinal, case-sensitive equality and takes the first match in list order.
		var size = All.FirstOrDefault(candidate =>
			candidate.Name ==
			name
		);

		// An unknown name falls back to the first entry instead of null, so the order of All
		// matters and the list must not be empty.
		size ??= All[index:0];

		// Every entry in All has width below height, so landscape swaps the two: the 8.5 by 14
		// entry comes back as a new 14 by 8.5 size with the same name and margin, and All is left
		// unchanged.
		if(landscape)
			size = new PaperSize(
				size.Name,
				size.HeightInches,
				size.WidthInches,
				size.MarginInches
			);
		return size;
	}
	/// <summary>
	/// The seed is the sum of the key's first four chars; each char of value is XORed with (seed +
	/// 7i) % 255, as % binds tighter than ^. A seed of 300 gives position 2 the mask 314 % 255 =
	/// 59, and applying the same key twice restores the input.
	/// </summary>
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
	public static List<PaperSize> All = new()
	{
		new(
			Decode("&\u0014\u000C\u000Bãÿ", "ÕKÉ\u007F=D½õ\u00076-ßT"),
			8.5,
			11,
			.750
		),
		new(
			Decode("v$/.:", "Å¸íÍ\u0010"),
			8.5,
			14,
			.750
		),
		new(
			Decode("#\u0015òüì÷ïÀ", ""),
			4,
			6,
			.500
		),
		new(
			Decode("\u0081\u0099ºþò", ""),
			5,
			7,
			.500
		),
		new(
			Decode("fH\">45:\u0008\u0019", "\u00177M\u0099¬"),
			5.5,
			8.5,
			.500
		),
		new(
			Decode("`TVY4<& 8", "\u009E¯àõ·\u00139+"),
			7.25,
			10.5,
			.750
		),
		new(
			Decode("\u0003`1ag|", "\u008E³9¿B"),
			8.0,
			10.0,
			.750
		),
		new(
			Decode("\u007F/+':", "=ºoÑ+\u0019"),
			8.5,
			13,
			.750
		),
		new(
			Decode("ûõ", ""),
			8.27,
			11.7,
			.79
		),
		new(
			Decode("s\u000C", "ò\u0082\u001B¡»Q\u0096:¾Õ¥ç"),
			5.83,
			8.27,
			.59
		),
		new(
			Decode("Æ¸", "$ìÃ²Ê\u008D`¿¢\u008AòQ"),
			4.13,
			5.83,
			.59
		),
		new(
			Decode("", "\u0083»¸VÝ\u0007©\u0006wÙlbîæ"),
			7.17,
			10.12,
			.79
		),
		new(
			Decode("\u0093©´Î·Ê", "`½Äö\u001F«bZ¸"),
			5.04,
			7.17,
			.59
		),
	};
}
