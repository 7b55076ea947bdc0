/*
 * Matches style information to positions in a token stream. The constructor builds nested ranges
 * from paired open and close tokens and hands each range's ScopeStyle, along with a value from a
 * third kind of token, to a helper call. Apply later copies colors, font and size from every range
 * that covers an element onto that element. Both methods subtract an offset from absolute
 * positions, so the offset passed to Apply must match the constructor's for the ranges to line up.
 */
using Ixlerio._xx__xx___x___xx__x_xx_x;

namespace Ixlerio._x_xx__xxxx_x__x__x___;

public class StyleScopes
{
	/// <summary>
	/// Scopes are kept in opening order, and index 0 is a root spanning 0 to length, so any
	/// position in that span has at least one match.
	/// </summary>
	private List<Scope> _scopes = new();

	public StyleScopes
	(
		List<_x_xxx__x____xxxx_x> tokens,
		int offset,
		int length
	)
	{
		int level = 0;
		var scope = new Scope(0, length, 0);
		_scopes.Add(scope);
		// Closing pops the most recent open scope, which pairs closes with opens as properly
		// nested ranges.
		Stack<Scope> open = new();

		foreach (var token in tokens)
		{
			if (token._xx_x_____x__x_x___xx__ == _x_x_xxxx_xxx_x_xxx____x._x__x__xxxxx_x____x_x_
				&& !token._x_x__xxxx___xxxx_xxx__x)
			{
				level++;
				// End stays -1 until the matching close arrives, so a scope that is never closed
				// covers no position of zero or more.
				scope = new Scope(token._____xx__x____x_xx__xxx_ - offset, -1, level);
				_scopes.Add(scope);
				open.Push(scope);
			}
			else
			if (token._xx_x_____x__x_x___xx__ == _x_x_xxxx_xxx_x_xxx____x.__xx_xx___xx_x_x___xx_x_
				&& token._x_x__xxxx___xxxx_xxx__x
			)
			{
				level--;
				// A close token with no open scope left makes Pop throw InvalidOperationException.
				scope = open.Pop();
				scope.End = token._____xx__x____x_xx__xxx_ - offset;
			}
		}
		// This second pass needs every End already set, and a single pass could not provide that
		// because a scope's close comes after the tokens inside it.
		foreach (var token in tokens)
		{
			if (token._xx_x_____x__x_x___xx__ == _x_x_xxxx_xxx_x_xxx____x._____xx___x__x_xxxx___x_
				&& token._x_x__xxxx___xxxx_xxx__x
			)
			{
				// Searching backwards finds the innermost scope first. With root [0,100), A
				// [10,50) and B [20,30), a token at 25 hits B, one at 40 hits A, and one at 60
				// hits the root.
				for (int i = _scopes.Count - 1; i >= 0; i--)
				{
					var candidate = _scopes[i];

					// still in range
					if (candidate.Start <= token._____xx__x____x_xx__xxx_ - offset
						&& candidate.End > token._____xx__x____x_xx__xxx_ - offset
					)
					{
						// Only that first match receives the value; the scopes enclosing it do
						// not.
						__xxx___xxx_xx___xx_x__
							._x_x___xxxxxxxxxxxx__x_(
								candidate.Style,
								token._x____xx_x_x__x_x_xxx_
							);

						break;
					}
				}
			}
		}
	}

	private class Scope
	{
		public int Start;
		public int End;
		public int Level;
		/// <summary>
		/// Each scope gets its own ScopeStyle, so settings given to one range do not leak into
		/// another.
		/// </summary>
		public ScopeStyle  Style;
		public Scope
		(
			int start,
			int end,
			int level
		)
		{
			Start	= start;
			End		= end;
			Level		= level;
			Style	= new();
		}
	}

	internal void Apply(
		_x_xxx_x_x_x_x__x___ element,
		int offset
	)
	{
		// Because && binds tighter than ||, this returns either when the element's own flag is
		// set, or when a parent exists, has that same flag, and the element's string equals the
		// decoded literal.
		if (element.____xx__xxxx__xxxx__xx_
			|| element.__x___xx_____xx_x_xx_xx_ is not null
			&& element.__x___xx_____xx_x_xx_xx_.____xx__xxxx__xxxx__xx_
			&& element._x_x_xx__xxx_x____x__x == Decode("Ø", "-ï×\u0004\u0094e?¦íàlÌ\u0011")
			)
			return;

		// Scopes are visited outer before inner, and each covering one is applied. An inner scope
		// therefore overrides only what it sets: an outer color plus an inner font leaves the
		// outer color together with the inner font.
		foreach
		(
			var scope in
			_scopes
		)
		{
			if (scope.Start <= element._xx_xx___x_x______xxx_x._x__x__xxx__x__xx__xx_x_ - offset
			&& scope.End > element._xx_xx___x_x______xxx_x._x__x__xxx__x__xx__xx_x_ - offset
			)
			{
				ScopeStyle node = scope.Style;

				// SKColor.Empty stands for an unset color, so a scope whose color equals it
				// changes nothing here.
				if (node.Color != SkiaSharp.SKColor.Empty)
				{
					element._x__xxx____x_x_xx_xx = node.Color;

					// When this flag is set, the second field takes only the scope's RGB and keeps
					// its own alpha, so alpha 128 survives a new opaque color. The same flag also
					// blocks the font changes below.
					if (element.__x_x__xxx_xxx____x_xx_)
						element._xxxxxxxx_x___xxx_xx_xx
							= node.Color.WithAlpha(element._xxxxxxxx_x___xxx_xx_xx.Alpha);

					else
						element._xxxxxxxx_x___xxx_xx_xx
							= node.Color;
				}

				if (node.BackgroundColor != SkiaSharp.SKColor.Empty)
				{
					element._x_x__xx__x__x_x_x_xxx__ = node.BackgroundColor;
					element.___xxx_x__x_x___xxxx__ = node.BackgroundColor;
				}

				if (element.___x_xxx__x_xxxxx___x___)
				{
					// Parse throws unless the stored string carries the CachedNoteImage prefix,
					// and the string is rebuilt only when the color actually differs.
					TextStyle textStyle = TextStyle.Parse(element._x_xxx__xx___xx__x_x_x_x._x_____xx__xxx__xxx_x___);

					if (textStyle.TextColor != element._xxxxxxxx_x___xxx_xx_xx)
					{
						textStyle.TextColor		= element._xxxxxxxx_x___xxx_xx_xx;
						element._x_xxx__xx___xx__x_x_x_x			= ______xxx______xxx_x_x_x.__xxx_x_____x__xx__xx___.__xxx_x_x_x_xx_x__x_xx_x(textStyle.Serialized, null);
					}
				}

				if (element.__x_x__xxx_xxx____x_xx_ is false)
				{
					if (node.Font is not null)
					{
						// A leading one-character marker is stripped from the font name and sets a
						// separate flag; without the marker, the name is used whole.
						if (node.Font.StartsWith(Decode("S", "")))
						{
							element.__x_xx__xx_x_____x___x_ = node.Font[1..];
							element.___xxx__x____x_xxx___x = node.Font[1..];
							element.__x_xx____xx__x__x______ = true;
						}
						else
						{
							element.__x_xx__xx_x_____x___x_ = node.Font;
							element.___xxx__x____x_xxx___x = node.Font;
						}
					}

					if (node.FontSize is not null)
					{
						element.___xxx____xxx___xx_xx_ = node.FontSize;

						// Parsing with the invariant culture reads 1.5 the same way under any
						// locale, and a number that fails to parse leaves both fields unchanged.
						if (node.FontSize.EndsWith(Decode("pq", ""))
							&& float.TryParse(
								node.FontSize[..^2],
								System.Globalization.NumberStyles.Any,
								System.Globalization.CultureInfo.InvariantCulture,
								out float raw
							)
						)
						{
							// The *= compounds across nested scopes: an outer factor of 2 and an
							// inner factor of 1.5 give 3 times the start, while the field set next
							// holds only the last factor, 1.5.
							element._xxxxxxx__xx_____x_xxx__ *= raw;
							element.__xxx_x__x_x___xx____x_x = raw;
						}

						if (node.FontSize.EndsWith(Decode("\u0013", ""))
							&& float.TryParse(
								node.FontSize[..^1],
								System.Globalization.NumberStyles.Any,
								System.Globalization.CultureInfo.InvariantCulture,
								out float percent
							)
						)
						{
							// The one-character suffix divides the number by 100, so 150 with that
							// suffix scales by 1.5.
							element._xxxxxxx__xx_____x_xxx__ *= percent / 100;
							element.__xxx_x__x_x___xx____x_x = percent / 100;
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Same routine as the other Decode copies: an XOR of each char with (seed + 7i) % 255, where
	/// the seed is the sum of the key's first four chars.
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
}

/// <summary>
/// Null strings and SKColor.Empty mean unset; Apply skips those fields, so outer scopes' values
/// remain.
/// </summary>
public class ScopeStyle
{
	public SkiaSharp.SKColor Color;
	public SkiaSharp.SKColor BackgroundColor;
	public string Font;
	public string FontSize;
}
