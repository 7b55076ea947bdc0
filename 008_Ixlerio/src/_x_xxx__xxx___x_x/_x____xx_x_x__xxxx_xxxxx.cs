/*
 * Holds font styling for kinds of text element: a default family, a default weight and per-element
 * overrides for family, weight, italics, all-caps, letter spacing and size. Each getter reads the
 * override dictionary first and falls back to a default. For sizes, the fallback scales a base
 * size by the zoom percent and gives extra scale to some heading levels. A theme can fill the
 * defaults and overrides through the same setters. The cache serializes instances to JSON to build
 * lookup keys, so the serialized members decide which styles share a renderer.
 */
using System.Collections.Generic;
using Ixlerio.__xx___xxx_____xxxx_x__x;
using Newtonsoft.Json;

namespace Ixlerio._x_xxx__xxx___x_x
{
	public class _x____xx_x_x__xxxx_xxxxx
	{
		[JsonProperty("DefaultFontFamily")]
		public string ___x__x_x_xxxx_x__x__x_x;

		/// <summary>
		/// Set only by the constructors. Because it is public, it is part of the JSON key.
		/// </summary>
		public readonly int ____xxxxx__x__xxxxxxxx;

		[JsonProperty("DefaultFontWeight")]
		public int _xx__xx_xx_x_x___x__xx_ = __x____xxx__x_x_____x_xx.____x_xxxx_x_x_____xx;

		/// <summary>
		/// Private and not marked [JsonProperty], so JSON serialization leaves it out.
		/// </summary>
		private float _headingScale = _x__xx______x_xx_x_xx_x.___xxx_xxx__xxx_x______x[2];

		[JsonProperty("FontFamilyDict")]
		private Dictionary<__x_xxxx_xx__x, string> _fontFamilies = new Dictionary<__x_xxxx_xx__x, string>();

		[JsonProperty("FontWeightDict")]
		private Dictionary<__x_xxxx_xx__x, int> _fontWeights = new Dictionary<__x_xxxx_xx__x, int>();

		[JsonProperty("FontItalicDict")]
		private Dictionary<__x_xxxx_xx__x, bool> _fontItalics = new Dictionary<__x_xxxx_xx__x, bool>();

		[JsonProperty("FontIsAllCapsDict")]
		private Dictionary<__x_xxxx_xx__x, bool> _fontAllCaps = new Dictionary<__x_xxxx_xx__x, bool>();

		[JsonProperty("FontLetterSpacingDict")]
		private Dictionary<__x_xxxx_xx__x, float> _letterSpacings = new Dictionary<__x_xxxx_xx__x, float>();

		[JsonProperty("SizeDict")]
		private Dictionary<__x_xxxx_xx__x, float> _sizes = new Dictionary<__x_xxxx_xx__x, float>();

		public _x____xx_x_x__xxxx_xxxxx(string fontFamily, int value)
		{
			___x__x_x_xxxx_x__x__x_x = fontFamily;
			____xxxxx__x__xxxxxxxx = value;
		}

		/// <summary>
		/// The dictionaries are copied into new instances, so later edits to either object do not
		/// reach the other. The default weight and heading scale are not copied; the copy keeps
		/// their field initializer values.
		/// </summary>
		public _x____xx_x_x__xxxx_xxxxx(_x____xx_x_x__xxxx_xxxxx other)
		{
			___x__x_x_xxxx_x__x__x_x = other.___x__x_x_xxxx_x__x__x_x;
			____xxxxx__x__xxxxxxxx = other.____xxxxx__x__xxxxxxxx;
			_fontFamilies = new Dictionary<__x_xxxx_xx__x, string>(other._fontFamilies);
			_fontWeights = new Dictionary<__x_xxxx_xx__x, int>(other._fontWeights);
			_fontItalics = new Dictionary<__x_xxxx_xx__x, bool>(other._fontItalics);
			_fontAllCaps = new Dictionary<__x_xxxx_xx__x, bool>(other._fontAllCaps);
			_letterSpacings = new Dictionary<__x_xxxx_xx__x, float>(other._letterSpacings);
			_sizes = new Dictionary<__x_xxxx_xx__x, float>(other._sizes);
		}

		internal void _x_x__x__xx_x__x_x__xx_(__x_xxxx_xx__x element, string fontFamily)
		{
			_fontFamilies[element] = fontFamily;
		}

		internal void __x__xxx_x_xx__xx_x____(__x_xxxx_xx__x element, int fontWeight)
		{
			_fontWeights[element] = fontWeight;
		}

		internal void _x___xxxx____xx____xx_xx(__x_xxxx_xx__x element, bool isItalic)
		{
			_fontItalics[element] = isItalic;
		}

		/// <summary>
		/// Only true values are stored, and false removes the entry, so a missing entry and false
		/// mean the same thing to the getter.
		/// </summary>
		internal void __xxx_xxxx_x__x__xxxx_x_(__x_xxxx_xx__x element, bool isAllCaps)
		{
			if (isAllCaps)
			{
				_fontAllCaps[element] = true;
			}
			else if (_fontAllCaps.ContainsKey(element))
			{
				_fontAllCaps.Remove(element);
			}
		}

		internal void ______xxx_x__xxx_x______(__x_xxxx_xx__x element, float letterSpacing)
		{
			_letterSpacings[element] = letterSpacing;
		}

		internal string _x____x___xx_x_xx__xx_xx(__x_xxxx_xx__x element)
		{
			if (_fontFamilies.ContainsKey(element))
			{
				return _fontFamilies[element];
			}
			return ___x__x_x_xxxx_x__x__x_x;
		}

		internal int ____x__x__xx_xxx__xxxx__(__x_xxxx_xx__x element)
		{
			// Element values 2 through 7 get a fixed weight constant instead of the default weight
			// field. This is the fallback when no weight override exists.
			if ((int)element >= 2 && (int)element <= 7)
			{
				return __x____xxx__x_x_____x_xx.__xxxx___xxx__x_x__x_xx_;
			}
			return _xx__xx_xx_x_x___x__xx_;
		}

		internal bool __xxx___x_xx_xxxx___xx_(__x_xxxx_xx__x element)
		{
			return _fontAllCaps.ContainsKey(element) && _fontAllCaps[element];
		}

		internal int _xxxx___xxxxx_xx___xxx_(__x_xxxx_xx__x element)
		{
			if (_fontWeights.ContainsKey(element))
			{
				return _fontWeights[element];
			}
			return ____x__x__xx_xxx__xxxx__(element);
		}

		internal bool _xx__x___x__x_xxx_xx____(__x_xxxx_xx__x element)
		{
			return _fontItalics.ContainsKey(element) && _fontItalics[element];
		}

		internal float ____x_______x______x_x_x(__x_xxxx_xx__x element)
		{
			if (_letterSpacings.ContainsKey(element))
			{
				return _letterSpacings[element];
			}
			return 0f;
		}

		internal float __x_xx__xxx___x_x__x___(__x_xxxx_xx__x element, int zoomPercent)
		{
			// An override size is scaled by zoom alone, with no heading multiplier.
			if (_sizes.ContainsKey(element))
			{
				return _sizes[element] * (float)zoomPercent / 100f;
			}
			float size = __x____xxx__x_x_____x_xx.__xx__x_xxxxx____xxxxx_ * zoomPercent / 100;
			// The unsigned cast turns values below 2 into large numbers, so this test accepts only
			// 2 through 7. Those values become level 1 through 6.
			if ((uint)((int)element - 2) <= 5u)
			{
				int level = (int)element - 2 + 1;
				// Only levels 1 to 3 grow. With a scale of 0.5, level 1 gives 3·0.5+1 = 2.5 times
				// the size, level 3 gives 1.5 times, and levels 4 to 6 keep the base size.
				if (level < 4)
				{
					size *= (float)(4 - level) * _headingScale + 1f;
				}
			}
			else if (element == __x_xxxx_xx__x.Code)
			{
				size *= (float)__x____xxx__x_x_____x_xx.___xx_x_x__x___xxxx_;
			}
			return size;
		}

		internal void ____x_x__x_x_____xx_xxx(_x__xx______x_xx_x_xx_x theme)
		{
			// Overrides that are already set but absent from the theme stay in place, because each
			// theme entry goes through a setter and nothing is cleared first.
			___x__x_x_xxxx_x__x__x_x = _x__xxxx__xxxxxx____x_x_._x__xxx_x_xx__xxx____xx.___xxx_____________x__x(theme._xx_xxx_x____x_x__xxx___, true);
			_xx__xx_xx_x_x___x__xx_ = theme.___xxxxx_x_xxxx__x_x_xxx;
			foreach (__x_xxxx_xx__x key in theme.____xxx_xx__xx__.Keys)
			{
				_x_x__x__xx_x__x_x__xx_(key, _x__xxxx__xxxxxx____x_x_._x__xxx_x_xx__xxx____xx.___xxx_____________x__x(theme.____xxx_xx__xx__[key], true));
			}
			foreach (__x_xxxx_xx__x key2 in theme.___xxxxx_x________x__xx_.Keys)
			{
				__x__xxx_x_xx__xx_x____(key2, theme.___xxxxx_x________x__xx_[key2]);
			}
			foreach (__x_xxxx_xx__x key3 in theme._____xxx__xx__xxx_x___xx.Keys)
			{
				_x___xxxx____xx____xx_xx(key3, theme._____xxx__xx__xxx_x___xx[key3]);
			}
			foreach (__x_xxxx_xx__x key4 in theme._x___xx_xx_______xx_xx_.Keys)
			{
				// The value comes from a theme method rather than the dictionary. Through the
				// setter, false results remove any existing all-caps entry.
				__xxx_xxxx_x__x__xxxx_x_(key4, theme.____x_xxxxx___xx_x____x_(key4));
			}
			foreach (__x_xxxx_xx__x key5 in theme.____x__xxx__x__x__xx_x_x.Keys)
			{
				______xxx_x__xxx_x______(key5, theme.____x__xxx__x__x__xx_x_x[key5]);
			}
			_headingScale = theme._x__x__xx_xx_xx__xxx__xx;
		}
	}
}
