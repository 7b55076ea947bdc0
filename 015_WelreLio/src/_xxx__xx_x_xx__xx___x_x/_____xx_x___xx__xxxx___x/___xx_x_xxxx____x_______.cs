/*
 * Defines editor commands, each tagged with a "Notes." name attribute and built on one of three
 * base classes, _x__xx__x__x_x__xx_xx, __xx____x_x_xxxx_x__x or __x_x_x_x___xx___x_x__. Paragraph
 * commands pass a fixed enum value to a method on context._x__x___x___xx_xx_xx_, and
 * expand/collapse commands pass it a position read from that same object or from the context. Most
 * inline commands apply a fixed value and then call a second method on
 * context.__xxx_x__xxxx__x_xxx__x_; their bool override reports whether that value is already
 * active. Justification commands compare the inherited _x___x__x_xx_xxx___xxx_x with the value
 * they set. No fields are declared here, so all state is reached through the context argument or
 * inherited members.
 */
using Ixlerio;
using WelreLio.Ui.Commanding;

namespace WelreLio._xxx__xx_x_xx__xx___x_x._____xx_x___xx__xxxx___x
{
    /// <summary>
    /// Command for Heading4 custom paragraph.
    /// </summary>
    [_x_xx_xxx____x__xxxx_xxx("Notes.Heading4")]
    public class _____xx_____xxx_xx_xxxx : _x__xx__x__x_x__xx_xx
    {
        /// <summary>
        /// Passes the fixed value 7 to the paragraph method. The sibling paragraph classes below
        /// share this shape and differ only in the attribute name and the value passed: 6, 5, 4, 3,
        /// 2 and 8 in order of appearance.
        /// </summary>
        public override void _____x_x_x_xxxxx_x_x__(_xx__x_x__x_xxx_x___xxxx context)
        {
            context._x__x___x___xx_xx_xx_.__x_xx____x___xxx_xxx___
                ((Ixlerio.__xxxx____x_x___xx_xxx)7);
        }

        /// <summary>
        /// Expression-bodied, so Decode runs again on every read and nothing is cached; callers
        /// that read it often pay for the loop each time.
        /// </summary>
        public override string ___x_x__xxxx__x_xxx__ =>
            Decode("VsNGPV[h\u0003;/\u0007\u001A^?\u001BäèúôÆ\u009CíßÓ\u00A0¢¼¾", 
            "Ô\u0007Ær´ñ/");

		/// <summary>
		/// Rebuilds text by XOR-ing each char with a mask that shifts per position. The mask is the
		/// truncated sum of the first four key chars, plus 7 times the index, reduced modulo 255.
		/// </summary>
		private static string Decode(string encoded,
			string key)
		{
			// Reads key[0] through key[3] only, so a key shorter than four chars throws
			// IndexOutOfRangeException and chars past the fourth have no effect. The int sum is
			// cast to char, which wraps modulo 65536 before the mask is built.
			var num = (char)(key[0]
				+ key[1]
				+ key[2]
				+ key[3]);
			// ToCharArray yields a separate array, so the loop below rewrites that array in place
			// without touching the encoded argument.
			var array = encoded.ToCharArray();
			for (var i = 0; i < array.Length; i++)
			{
				// The mask stays in 0..254, so only the low 8 bits of each char can change and
				// higher bits pass through untouched. For example, if num were 300, index 2 gives
				// (300 + 14) % 255 = 59. Applying the same XOR twice restores the input, so this
				// one routine serves both directions.
				array[i] = (char)((uint)array[i] ^ ((uint)(num + i * 7) % 255u));
			}
			return new string(array);
		}
	}

    /// <summary>
    /// Command for Heading3 custom paragraph.
    /// </summary>
    [_x_xx_xxx____x__xxxx_xxx("Notes.Heading3")]
    public class _xx_x_xxxx____xx_x_x____ : _x__xx__x__x_x__xx_xx
    {
        /// <summary>
        /// Same shape as the class above, passing 6 to the same paragraph method.
        /// </summary>
        public override void _____x_x_x_xxxxx_x_x__(_xx__x_x__x_xxx_x___xxxx context)
        {
            context._x__x___x___xx_xx_xx_.__x_xx____x___xxx_xxx___
                ((Ixlerio.__xxxx____x_x___xx_xxx)6);
        }

        public override string ___x_x__xxxx__x_xxx__ =>
            Decode("<éàùúÌÍ\u009EùÑ±©\u00A0ô©\u008D\u008E\u0092\u0094kk XHFK_S#", 
            ";\u000CÎi'Þ\u001F¯Å\u0099");

		/// <summary>
		/// Private copy of the XOR routine from _____xx_____xxx_xx_xxxx. There are seven identical
		/// copies in this file, so a change to the mask formula has to be made in each of them to
		/// stay consistent.
		/// </summary>
		private static string Decode(string encoded,
			string key)
		{
			var num = (char)(key[0]
				+ key[1]
				+ key[2]
				+ key[3]);
			var array = encoded.ToCharArray();
			for (var i = 0; i < array.Length; i++)
			{
				array[i] = (char)((uint)array[i] ^ ((uint)(num + i * 7) % 255u));
			}
			return new string(array);
		}
	}

    /// <summary>
    /// Command for Heading2 custom paragraph.
    /// </summary>
    [_x_xx_xxx____x__xxxx_xxx("Notes.Heading2")]
    public class _xx_xx_x__xx_xxx__x_x__x : _x__xx__x__x_x__xx_xx
    {
        /// <summary>
        /// Passes 5 to the paragraph method; the string property below uses the same per-class
        /// Decode pattern.
        /// </summary>
        public override void _____x_x_x_xxxxx_x_x__(_xx__x_x__x_xxx_x___xxxx context)
        {
            context._x__x___x___xx_xx_xx_.__x_xx____x___xxx_xxx___
                ((Ixlerio.__xxxx____x_x___xx_xxx)5);
        }

        public override string ___x_x__xxxx__x_xxx__ =>
            Decode("|) 9:\u000C\r^9\u0011ñéà´éÍÎÒÔª¬à\u009B\u0089\u0089\u008A\u009C\u0092c", 
            ">\u0093H%GAè");

		/// <summary>
		/// Identical to the routine in _____xx_____xxx_xx_xxxx, with the same four-char key
		/// requirement.
		/// </summary>
		private static string Decode(string encoded,
			string key)
		{
			var num = (char)(key[0]
				+ key[1]
				+ key[2]
				+ key[3]);
			var array = encoded.ToCharArray();
			for (var i = 0; i < array.Length; i++)
			{
				array[i] = (char)((uint)array[i] ^ ((uint)(num + i * 7) % 255u));
			}
			return new string(array);
		}
	}

    /// <summary>
    /// Command for Heading1 custom paragraph.
    /// </summary>
    [_x_xx_xxx____x__xxxx_xxx("Notes.Heading1")]
    public class ____xx_x_xx_xxxxxx___xx_ : _x__xx__x__x_x__xx_xx
    {
        /// <summary>
        /// Passes 4 to the paragraph method.
        /// </summary>
        public override void _____x_x_x_xxxxx_x_x__(_xx__x_x__x_xxx_x___xxxx context)
        {
            context._x__x___x___xx_xx_xx_.__x_xx____x___xxx_xxx___
                ((Ixlerio.__xxxx____x_x___xx_xxx)4);
        }

        public override string ___x_x__xxxx__x_xxx__ =>
            Decode("¨\u009D\u0094liar3jDF\\3i\u00060=\u0007\u0003\u001F\u001FNÄäúÿËÇ×", 
            "\u0081[«cÝO\u00AD ");

		/// <summary>
		/// Identical XOR routine; the key passed in is longer than four chars, but only its first
		/// four matter.
		/// </summary>
		private static string Decode(string encoded, 
			string key)
		{
			var num = (char)(key[0]
				+ key[1]
				+ key[2]
				+ key[3]);
			var array = encoded.ToCharArray();
			for (var i = 0; i < array.Length; i++)
			{
				array[i] = (char)((uint)array[i] ^ ((uint)(num + i * 7) % 255u));
			}
			return new string(array);
		}
	}

    /// <summary>
    /// Command for Subtitle custom paragraph.
    /// </summary>
    [_x_xx_xxx____x__xxxx_xxx("Notes.Subtitle")]
    public class ________x_x_x__x__xxx_x : _x__xx__x__x_x__xx_xx
    {
        /// <summary>
        /// Passes 3 to the paragraph method.
        /// </summary>
        public override void _____x_x_x_xxxxx_x_x__(_xx__x_x__x_xxx_x___xxxx context)
        {
            context._x__x___x___xx_xx_xx_.__x_xx____x___xxx_xxx___
                ((Ixlerio.__xxxx____x_x___xx_xxx)3);
        }

        public override string ___x_x__xxxx__x_xxx__ =>
            Decode("⣑ᐡ㌏䳝彵哊ﺜ᧿娚錇ꂋ", 
            "çVÁç\u001CÕ\u0082¶»ÚáÉ*\u00AD¢");

		/// <summary>
		/// Identical XOR routine. Because only the low byte of each char is altered, encoded chars
		/// outside the 0..255 range keep their high bits after decoding.
		/// </summary>
		private static string Decode(string encoded,
			string key)
		{
			var num = (char)(key[0]
				+ key[1]
				+ key[2]
				+ key[3]);
			var array = encoded.ToCharArray();
			for (var i = 0; i < array.Length; i++)
			{
				array[i] = (char)((uint)array[i] ^ ((uint)(num + i * 7) % 255u));
			}
			return new string(array);
		}
	}

    /// <summary>
    /// Command for Title custom paragraph.
    /// </summary>
    [_x_xx_xxx____x__xxxx_xxx("Notes.Title")]
    public class __xx_xx__xx__xxxxxx_x___ : _x__xx__x__x_x__xx_xx
    {
        /// <summary>
        /// Passes 2 to the paragraph method.
        /// </summary>
        public override void _____x_x_x_xxxxx_x_x__(_xx__x_x__x_xxx_x___xxxx context)
        {
            context._x__x___x___xx_xx_xx_.__x_xx____x___xxx_xxx___
                ((Ixlerio.__xxxx____x_x___xx_xxx)2);
        }

        public override string ___x_x__xxxx__x_xxx__ =>
            Decode("寍䮀骪", 
            "/\u0081b6q÷6|\u0019-4");

		/// <summary>
		/// Identical XOR routine; a three-char encoded input loops three times, with indices 0, 1
		/// and 2.
		/// </summary>
		private static string Decode(string encoded,
			string key)
		{
			var num = (char)(key[0]
				+ key[1]
				+ key[2]
				+ key[3]);
			var array = encoded.ToCharArray();
			for (var i = 0; i < array.Length; i++)
			{
				array[i] = (char)((uint)array[i] ^ ((uint)(num + i * 7) % 255u));
			}
			return new string(array);
		}
	}

    /// <summary>
    /// Command for CodeParagraph custom paragraph.
    /// </summary>
    [_x_xx_xxx____x__xxxx_xxx("Notes.CodeParagraph")]
    public class __x___x_x__xx_xx_x : _x__xx__x__x_x__xx_xx
    {
        /// <summary>
        /// Passes 8 to the paragraph method, the highest value among these paragraph classes.
        /// </summary>
        public override void _____x_x_x_xxxxx_x_x__(_xx__x_x__x_xxx_x___xxxx context)
        {
            context._x__x___x___xx_xx_xx_.__x_xx____x___xxx_xxx___
                ((Ixlerio.__xxxx____x_x___xx_xxx)8);
        }

        public override string ___x_x__xxxx__x_xxx__ =>
            Decode("䆚", 
            "Vzô\u0095");

		/// <summary>
		/// Identical XOR routine. Its key is exactly four chars, which is the minimum this routine
		/// reads without throwing.
		/// </summary>
		private static string Decode(string encoded,
			string key)
		{
			var num = (char)(key[0]
				+ key[1]
				+ key[2]
				+ key[3]);
			var array = encoded.ToCharArray();
			for (var i = 0; i < array.Length; i++)
			{
				array[i] = (char)((uint)array[i] ^ ((uint)(num + i * 7) % 255u));
			}
			return new string(array);
		}
	}

    /// <summary>
    /// Command for ExpandCollapseToggle.
    /// </summary>

    [_x_xx_xxx____x__xxxx_xxx("Notes.ExpandCollapseToggle")]
    public class __xxx___x_x__x__xx_xx__ 
        : _x__xx__x__x_x__xx_xx
    {
        /// <summary>
        /// Reads from the inherited _x_xx_xx_x_x__x_x______ rather than the parameter, which it
        /// ignores. It queries the same ____x_x___x__xxxxx_x_x_ value that the execute override
        /// passes, so the bool result and the action refer to one position.
        /// </summary>
        public override bool _xx_x_xxxx__x__x___x_xxx(____x____xx____x_x_xxx_x parameter)
        {
            return _x_xx_xx_x_x__x_x______._x__x___x___xx_xx_xx_._xx_xxx_x_____xx___xx__.
                _x__xx__x______xx_xxx__(_x_xx_xx_x_x__x_x______._x__x___x___xx_xx_xx_.
                _xx_x_x__x_x_x__xxx___x_._x_xxx_x__x_xxx_xxx_x.____x_x___x__xxxxx_x_x_);
        }

        /// <summary>
        /// Passes that position together with true; this is the only expand/collapse command here
        /// that sends a second argument.
        /// </summary>
        public override void _____x_x_x_xxxxx_x_x__(_xx__x_x__x_xxx_x___xxxx context)
        {
            context._x__x___x___xx_xx_xx_.
                _xx_x__xxx_x___xxxxxxx_x(context._x__x___x___xx_xx_xx_.
                _xx_x_x__x_x_x__xxx___x_._x_xxx_x__x_xxx_xxx_x.____x_x___x__xxxxx_x_x_, true);
        }
    }
    
    /// <summary>
    /// Command for ExpandAll.
    /// </summary>
    [_x_xx_xxx____x__xxxx_xxx("Notes.ExpandAll")]
    public class __x_x_x_xxxx__x__xxx____ 
        : _x__xx__x__x_x__xx_xx
    {
        /// <summary>
        /// Uses context.____x_xx___xxxx_____xxxx rather than a position from the inner object,
        /// unlike the "Here" commands below.
        /// </summary>
        public override void _____x_x_x_xxxxx_x_x__(_xx__x_x__x_xxx_x___xxxx context)
        {
            context._x__x___x___xx_xx_xx_.
                _____x_xx_x_xxx_xx_x_xxx(context.____x_xx___xxxx_____xxxx);
        }
    }

    [_x_xx_xxx____x__xxxx_xxx("Notes.CollapseAll")]
    public class ___xx_x_xxx_x____xxx__xx 
        : _x__xx__x__x_x__xx_xx
    {
        /// <summary>
        /// Mirrors the ExpandAll-tagged command, sending the same context.____x_xx___xxxx_____xxxx
        /// argument to a different method.
        /// </summary>
        public override void _____x_x_x_xxxxx_x_x__(_xx__x_x__x_xxx_x___xxxx context)
        {
            context._x__x___x___xx_xx_xx_.
                __x__x_x__x__xx_x____(context.____x_xx___xxxx_____xxxx);
        }
    }

    [_x_xx_xxx____x__xxxx_xxx("Notes.ExpandHere")]
    public class _xx__x_x_x____x_xx___x__ 
        : _x__xx__x__x_x__xx_xx
    {
        /// <summary>
        /// Takes its argument from the ._x_xxx_x__x_xxx_xxx_x.____x_x___x__xxxxx_x_x_ path, the
        /// same one the toggle command uses.
        /// </summary>
        public override void _____x_x_x_xxxxx_x_x__(_xx__x_x__x_xxx_x___xxxx context)
        {
            context._x__x___x___xx_xx_xx_.
                _____xx_x_____x__xx_xxx(context._x__x___x___xx_xx_xx_.
                _xx_x_x__x_x_x__xxx___x_._x_xxx_x__x_xxx_xxx_x.____x_x___x__xxxxx_x_x_);
        }
    }

    [_x_xx_xxx____x__xxxx_xxx("Notes.CollapseHere")]
    public class ___x_x_x_x_x_x__xx_xxxx 
        : _x__xx__x__x_x__xx_xx
    {
        /// <summary>
        /// Uses the same position path as the ExpandHere-tagged command but calls a different
        /// method.
        /// </summary>
        public override void _____x_x_x_xxxxx_x_x__(_xx__x_x__x_xxx_x___xxxx context)
        {
            context._x__x___x___xx_xx_xx_.
                _x_xxx____xx_x___xxx__x_(context._x__x___x___xx_xx_xx_.
                _xx_x_x__x_x_x__xxx___x_._x_xxx_x__x_xxx_xxx_x.____x_x___x__xxxxx_x_x_);
        }
    }

    [_x_xx_xxx____x__xxxx_xxx("Notes.CollapseAllExceptHere")]
    public class _xx_xxx__xx____xxxxx_x 
        : _x__xx__x__x_x__xx_xx
    {
        /// <summary>
        /// Passes two values drawn from two different sub-members, ____xxx_x___xxx__xx_x_ and
        /// _xx_x__x_x_x_xxxxxxxx_x, both read from _xx_x_x__x_x_x__xxx___x_; these are the only
        /// commands here that combine two positions.
        /// </summary>
        public override void _____x_x_x_xxxxx_x_x__(_xx__x_x__x_xxx_x___xxxx context)
        {
            context._x__x___x___xx_xx_xx_.
                _x_x_x____xx__xxx_xxxx_(context._x__x___x___xx_xx_xx_.
                _xx_x_x__x_x_x__xxx___x_.____xxx_x___xxx__xx_x_.____x_x___x__xxxxx_x_x_, context._x__x___x___xx_xx_xx_.
                _xx_x_x__x_x_x__xxx___x_._xx_x__x_x_x_xxxxxxxx_x.____x_x___x__xxxxx_x_x_);
        }
    }

    /// <summary>
    /// Command for Bold inline.
    /// </summary>
    [_x_xx_xxx____x__xxxx_xxx("Notes.Bold")]
    public class _x_x__xxx___x_x_____xxxx 
        : __xx____x_x_xxxx_x__x
    {
        /// <summary>
        /// Applies value 2 first and then makes the second call on
        /// context.__xxx_x__xxxx__x_xxx__x_. That call runs after the first, so it sees whatever
        /// state the first call leaves behind.
        /// </summary>
        public override void _____x_x_x_xxxxx_x_x__(_xx__x_x__x_xxx_x___xxxx context)
        {
            context._x__x___x___xx_xx_xx_.
                _____xx____xx_xxxx__xxx_((Ixlerio._xx_xxx_xx_x_xxxxxx_x_)2);
            context.__xxx_x__xxxx__x_xxx__x_._xx_x_____xx_xx__xxx();
        }

        /// <summary>
        /// The (object) cast makes the null test a plain reference comparison that ignores any
        /// overloaded != operator. Short-circuiting means that when the field is null, the result
        /// is false and the second member is never dereferenced.
        /// </summary>
        public override bool ____xx_xxx___xx_xxxx_x__(____x____xx____x_x_xxx_x target)
        {
            return (object)_x_xx_xx_x_x__x_x______ != 
                null && _x_xx_xx_x_x__x_x______.__xxx_x__xxxx__x_xxx__x_.
                    _x___xx_xx_x_x_x_x_xx_x((Ixlerio._xx_xxx_xx_x_xxxxxx_x_)2);
        }
    }

    /// <summary>
    /// Command for Italic inline.
    /// </summary>
    [_x_xx_xxx____x__xxxx_xxx("Notes.Italic")]
    public class _xxxxxx_x_xxxx_x____x 
        : __xx____x_x_xxxx_x__x
    {
        /// <summary>
        /// Same two-step order as the Bold-tagged class, using value 1.
        /// </summary>
        public override void _____x_x_x_xxxxx_x_x__(_xx__x_x__x_xxx_x___xxxx context)
        {
            context._x__x___x___xx_xx_xx_.
                _____xx____xx_xxxx__xxx_((Ixlerio._xx_xxx_xx_x_xxxxxx_x_)1);
            context.__xxx_x__xxxx__x_xxx__x_.
                _xx_x_____xx_xx__xxx();
        }

        /// <summary>
        /// Reports the result for the same value 1 that the execute override applies, keeping the
        /// check and the action in step.
        /// </summary>
        public override bool ____xx_xxx___xx_xxxx_x__(____x____xx____x_x_xxx_x target)
        {
            return (object)_x_xx_xx_x_x__x_x______ != 
                null && _x_xx_xx_x_x__x_x______.__xxx_x__xxxx__x_xxx__x_.
                    _x___xx_xx_x_x_x_x_xx_x((Ixlerio._xx_xxx_xx_x_xxxxxx_x_)1);
        }
    }

    /// <summary>
    /// Command for Code inline.
    /// </summary>
    [_x_xx_xxx____x__xxxx_xxx("Notes.Code")]
    public class ___x_x_x__xxxx_xx__xx__ 
        : __xx____x_x_xxxx_x__x
    {
        /// <summary>
        /// Applies value 7 and then makes the same follow-up call. This 7 is of a different enum
        /// type from the paragraph classes' 7, so the two are unrelated.
        /// </summary>
        public override void _____x_x_x_xxxxx_x_x__(_xx__x_x__x_xxx_x___xxxx context)
        {
            context._x__x___x___xx_xx_xx_.
                _____xx____xx_xxxx__xxx_((Ixlerio._xx_xxx_xx_x_xxxxxx_x_)7);
            context.__xxx_x__xxxx__x_xxx__x_.
                _xx_x_____xx_xx__xxx();
        }

        /// <summary>
        /// Null-guarded check for value 7, with the same short-circuit as the Bold-tagged class.
        /// </summary>
        public override bool ____xx_xxx___xx_xxxx_x__(____x____xx____x_x_xxx_x target)
        {
            return (object)_x_xx_xx_x_x__x_x______ !=
                null && _x_xx_xx_x_x__x_x______.__xxx_x__xxxx__x_xxx__x_.
                    _x___xx_xx_x_x_x_x_xx_x((Ixlerio._xx_xxx_xx_x_xxxxxx_x_)7);
        }
    }

    /// <summary>
    /// Command for Font inline.
    /// </summary>
    [_x_xx_xxx____x__xxxx_xxx("Notes.Font")]
    public class _x_x___xxxx_x____xx 
        : __xx____x_x_xxxx_x__x
    {
        /// <summary>
        /// Does no work up front. It hands a static member and a callback to the context member,
        /// and the callback runs only when the callee invokes it. The callback ignores sender and
        /// reads only args, so it captures no state from this call.
        /// </summary>
        public override void _____x_x_x_xxxxx_x_x__(_xx__x_x__x_xxx_x___xxxx context)
        {
            context.__xxx_x__xxxx__x_xxx__x_.__x__x__x__xxx_x_x_xxx__(
                _______xxxx____x_xxx____.__x__x__xx_xxxx_xxx__xxx, (sender, args) =>
                {
                    _______xxxx____x_xxx____.__x__x__xx_xxxx_xxx__xxx.
                        _xxx_xxxxx___xx_x_x___x_(args._x__xxx_x__x_xxx__xx_x_x);
                });
        }

        /// <summary>
        /// Ignores target and re-enters the execute override with the inherited
        /// _x_xx_xx_x_x__x_x______. That member must therefore be convertible to the context
        /// parameter type.
        /// </summary>
        protected override void __x_______x_x_xx_xxxx_(____x____xx____x_x_xxx_x target)
        {
            _____x_x_x_xxxxx_x_x__(_x_xx_xx_x_x__x_x______);
        }
    }

    /// <summary>
    /// Command for ColorFore (font color) inline.
    /// </summary>
    [_x_xx_xxx____x__xxxx_xxx("Notes.ColorFore")]
    public class _x_xxxx___xxx_x_____x_x_ 
        : __xx____x_x_xxxx_x__x
    {
        /// <summary>
        /// A single call with no arguments; unlike the Bold-style classes, it sets no enum value
        /// first and makes no follow-up call.
        /// </summary>
        public override void _____x_x_x_xxxxx_x_x__(_xx__x_x__x_xxx_x___xxxx context)
        {
            context.__xxx_x__xxxx__x_xxx__x_.
                _x_xxxx_x_x__xxxx_x_xx_x();
        }

        /// <summary>
        /// Forwards to the execute override using the inherited member, not target, following the
        /// same pattern as the Font-tagged class.
        /// </summary>
        protected override void __x_______x_x_xx_xxxx_(____x____xx____x_x_xxx_x target)
        {
            _____x_x_x_xxxxx_x_x__(_x_xx_xx_x_x__x_x______);
        }
    }


    /// <summary>
    /// Command for ColorBack (back color) inline.
    /// </summary>
    [_x_xx_xxx____x__xxxx_xxx("Notes.ColorBack")]
    public class __xxxx_x_x_x_x_xx_x_xx_ 
        : __xx____x_x_xxxx_x__x
    {
        /// <summary>
        /// Another single no-argument call on context.__xxx_x__xxxx__x_xxx__x_, with no preceding
        /// value.
        /// </summary>
        public override void _____x_x_x_xxxxx_x_x__(_xx__x_x__x_xxx_x___xxxx context)
        {
            context.__xxx_x__xxxx__x_xxx__x_.
                __xxx____xx_x_x_xx_xxx__();
        }

        /// <summary>
        /// Same forwarding pattern as the ColorFore-tagged class; target is unused.
        /// </summary>
        protected override void __x_______x_x_xx_xxxx_(____x____xx____x_x_xxx_x target)
        {
            _____x_x_x_xxxxx_x_x__(_x_xx_xx_x_x__x_x______);
        }
    }

    /// <summary>
    /// Command for Underline inline.
    /// </summary>
    [_x_xx_xxx____x__xxxx_xxx("Notes.Underline")]
    public class _x_xxx__xx__x_x_x_x__xxx 
        : __xx____x_x_xxxx_x__x
    {
        /// <summary>
        /// Applies value 3 and then makes the follow-up call, in the same order as the Bold-tagged
        /// class.
        /// </summary>
        public override void _____x_x_x_xxxxx_x_x__(_xx__x_x__x_xxx_x___xxxx context)
        {
            context._x__x___x___xx_xx_xx_.
                _____xx____xx_xxxx__xxx_((Ixlerio._xx_xxx_xx_x_xxxxxx_x_)3);
            context.__xxx_x__xxxx__x_xxx__x_.
                _xx_x_____xx_xx__xxx();
        }

        /// <summary>
        /// Checks the same value 3 behind the usual reference null guard.
        /// </summary>
        public override bool ____xx_xxx___xx_xxxx_x__(____x____xx____x_x_xxx_x target)
        {
            return (object)_x_xx_xx_x_x__x_x______ !=
                null && _x_xx_xx_x_x__x_x______.__xxx_x__xxxx__x_xxx__x_.
                    _x___xx_xx_x_x_x_x_xx_x((Ixlerio._xx_xxx_xx_x_xxxxxx_x_)3);
        }
    }

    /// <summary>
    /// Command for Strikethrough inline.
    /// </summary>
    [_x_xx_xxx____x__xxxx_xxx("Notes.Strikethrough")]
    public class _xxxx_x__x_x_xx__xxxxx_ 
        : __xx____x_x_xxxx_x__x
    {
        /// <summary>
        /// Uses value 14, following the same apply-then-follow-up order.
        /// </summary>
        public override void _____x_x_x_xxxxx_x_x__(_xx__x_x__x_xxx_x___xxxx context)
        {
            context._x__x___x___xx_xx_xx_.
                _____xx____xx_xxxx__xxx_((Ixlerio._xx_xxx_xx_x_xxxxxx_x_)14);
            context.__xxx_x__xxxx__x_xxx__x_.
                _xx_x_____xx_xx__xxx();
        }

        /// <summary>
        /// Checks value 14; it returns false whenever _x_xx_xx_x_x__x_x______ is null.
        /// </summary>
        public override bool ____xx_xxx___xx_xxxx_x__(____x____xx____x_x_xxx_x target)
        {
            return (object)_x_xx_xx_x_x__x_x______ !=
                null && _x_xx_xx_x_x__x_x______.__xxx_x__xxxx__x_xxx__x_.
                    _x___xx_xx_x_x_x_x_xx_x((Ixlerio._xx_xxx_xx_x_xxxxxx_x_)14);
        }
    }

    /// <summary>
    /// Command for Superscript inline.
    /// </summary>
    [_x_xx_xxx____x__xxxx_xxx("Notes.Superscript")]
    public class _x_xx_x_____x__x__x_xxxx
        : __xx____x_x_xxxx_x__x
    {
        /// <summary>
        /// Uses value 19 with the same two calls.
        /// </summary>
        public override void _____x_x_x_xxxxx_x_x__(_xx__x_x__x_xxx_x___xxxx context)
        {
            context._x__x___x___xx_xx_xx_.
                _____xx____xx_xxxx__xxx_((Ixlerio._xx_xxx_xx_x_xxxxxx_x_)19);
            context.__xxx_x__xxxx__x_xxx__x_.
                _xx_x_____xx_xx__xxx();
        }

        /// <summary>
        /// Checks value 19 after the null guard.
        /// </summary>
        public override bool ____xx_xxx___xx_xxxx_x__(____x____xx____x_x_xxx_x target)
        {
            return (object)_x_xx_xx_x_x__x_x______ !=
                null && _x_xx_xx_x_x__x_x______.__xxx_x__xxxx__x_xxx__x_.
                    _x___xx_xx_x_x_x_x_xx_x((Ixlerio._xx_xxx_xx_x_xxxxxx_x_)19);
        }
    }

    /// <summary>
    /// Command for Subscript inline.
    /// </summary>
    [_x_xx_xxx____x__xxxx_xxx("Notes.Subscript")]
    public class ___xx____xx__xxxxxx_x__x
        : __xx____x_x_xxxx_x__x
    {
        /// <summary>
        /// Uses value 18 with the same two calls.
        /// </summary>
        public override void _____x_x_x_xxxxx_x_x__(_xx__x_x__x_xxx_x___xxxx context)
        {
            context._x__x___x___xx_xx_xx_.
                _____xx____xx_xxxx__xxx_((Ixlerio._xx_xxx_xx_x_xxxxxx_x_)18);
            context.__xxx_x__xxxx__x_xxx__x_.
                _xx_x_____xx_xx__xxx();
        }

        /// <summary>
        /// Checks value 18 after the null guard.
        /// </summary>
        public override bool ____xx_xxx___xx_xxxx_x__(____x____xx____x_x_xxx_x target)
        {
            return (object)_x_xx_xx_x_x__x_x______ !=
                null && _x_xx_xx_x_x__x_x______.__xxx_x__xxxx__x_xxx__x_.
                    _x___xx_xx_x_x_x_x_xx_x((Ixlerio._xx_xxx_xx_x_xxxxxx_x_)18);
        }
    }

    /// <summary>
    /// RemoveInline command.
    /// </summary>
    [_x_xx_xxx____x__xxxx_xxx("Notes.RemoveInline")]
    public class _x__xxxx_x__x__xxxxx_
        : __xx____x_x_xxxx_x__x
    {
        /// <summary>
        /// Makes one call with no value and no follow-up. It overrides no bool member, so whatever
        /// the base class returns for that member applies unchanged.
        /// </summary>
        public override void _____x_x_x_xxxxx_x_x__(_xx__x_x__x_xxx_x___xxxx context)
        {
            context._x__x___x___xx_xx_xx_.
                _xx_x__xxxxxx_xx___xx_x();
        }
    }

    [_x_xx_xxx____x__xxxx_xxx("Notes.JustLeft")]
    public class _xx_xx_xxx___xxx__xxx_x_ 
        : __x_x_x_x___xx___x_x__
    {
        public override void _____x_x_x_xxxxx_x_x__(_xx__x_x__x_xxx_x___xxxx context)
        {
            // Derives from __x_x_x_x___xx___x_x__, unlike the inline commands, and passes value 2
            // of the justification enum.
            context._x__x___x___xx_xx_xx_.
                _xxx_xx_____xx__xx_x__xx((Ixlerio.__x____x____xxxx___xxx_x)2);
        }

        /// <summary>
        /// Returns true only when the inherited current value equals the same 2 the execute
        /// override sets; no null check is involved, since this compares enum values.
        /// </summary>
        public override bool ____xx_xxx___xx_xxxx_x__(____x____xx____x_x_xxx_x target)
        {
            return _x___x__x_xx_xxx___xxx_x == 
                (Ixlerio.__x____x____xxxx___xxx_x)2;
        }
    }

    [_x_xx_xxx____x__xxxx_xxx("Notes.JustCenter")]
    public class __x_x__xxxx_xxxx_x_xx__x 
        : __x_x_x_x___xx___x_x__
    {
        public override void _____x_x_x_xxxxx_x_x__(_xx__x_x__x_xxx_x___xxxx context)
        {
            // Sets value 3 of the justification enum.
            context._x__x___x___xx_xx_xx_.
                _xxx_xx_____xx__xx_x__xx((Ixlerio.__x____x____xxxx___xxx_x)3);
        }

        /// <summary>
        /// Returns true exactly when the current value is 3.
        /// </summary>
        public override bool ____xx_xxx___xx_xxxx_x__(____x____xx____x_x_xxx_x target)
        {
            return _x___x__x_xx_xxx___xxx_x == 
                (Ixlerio.__x____x____xxxx___xxx_x)3;
        }
    }

    [_x_xx_xxx____x__xxxx_xxx("Notes.JustRight")]
    public class __xxx__xxxxx_xx__x__x__x 
        : __x_x_x_x___xx___x_x__
    {
        public override void _____x_x_x_xxxxx_x_x__(_xx__x_x__x_xxx_x___xxxx context)
        {
            // Sets value 4 of the justification enum.
            context._x__x___x___xx_xx_xx_.
                _xxx_xx_____xx__xx_x__xx((Ixlerio.__x____x____xxxx___xxx_x)4);
        }

        /// <summary>
        /// Returns true exactly when the current value is 4.
        /// </summary>
        public override bool ____xx_xxx___xx_xxxx_x__(____x____xx____x_x_xxx_x target)
        {
            return _x___x__x_xx_xxx___xxx_x == 
                (Ixlerio.__x____x____xxxx___xxx_x)4;
        }
    }

    [_x_xx_xxx____x__xxxx_xxx("Notes.SwitchJustification")]
    public class _xx___xx_x__xxxx_xxxxxx_
        : __xx____x_x_xxxx_x__x
    {
        public override void _____x_x_x_xxxxx_x_x__(_xx__x_x__x_xxx_x___xxxx context)
        {
            // Calls a method with no arguments instead of passing a fixed value, and derives from
            // the inline base __xx____x_x_xxxx_x__x rather than the justification base.
            context._x__x___x___xx_xx_xx_.
                ___x_x__xx____xxx_xx_();
        }

        public override bool ____xx_xxx___xx_xxxx_x__(____x____xx____x_x_xxx_x target)
        {
            // Compares with 3, the same value the JustCenter-tagged check uses. Both commands
            // therefore report true together, and _x___x__x_xx_xxx___xxx_x must be reachable from
            // this base class as well.
            return _x___x__x_xx_xxx___xxx_x == 
                (Ixlerio.__x____x____xxxx___xxx_x)3;
        }
    }
}
