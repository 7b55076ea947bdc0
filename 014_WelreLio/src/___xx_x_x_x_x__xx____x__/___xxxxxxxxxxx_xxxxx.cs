/*
 * Wraps either one item or a list of items behind a single set of read-only views. The constructor
 * used decides the mode: the item constructor leaves the list null, and the list constructor
 * leaves the item null. Most properties read from the single item when there is one and otherwise
 * fall back to a default or to the first list entry. Display text has two layers, a base value and
 * an override that wins when set.
 */
using System;
using System.Collections.Generic;
using WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_;
namespace WelreLio.___xx_x_x_x_x__xx____x__
{
    public class ___xxxxxxxxxxx_xxxxx
    {
        private __xx__xxx_xx___xxxxx___x _item;
        private readonly List<_xxxxx___xxx_x_xx___x__x> _items;
        /// <summary>
        /// Never assigned, so it holds the default Guid with all bits zero.
        /// </summary>
        private static readonly Guid EmptyId;
        private string _text;
        private string _overrideText;

        public __xx__xxx_xx___xxxxx___x _x_____xxx__xxxxx_x__x_
        {
            get
            {
                return _item;
            }
            set
            {
                _item = value;
            }
        }

        public List<_xxxxx___xxx_x_xx___x__x> _x_xx_x___x__xxx_x___xx
        {
            get
            {
                return _items;
            }
        }

        /// <summary>
        /// Instances without a single item, including list-backed ones, report this fixed kind.
        /// </summary>
        public _xx_xx__xxxxx_x_xxxxx_x _x_xxx___xxxxx_____xx__
        {
            get
            {
                if (_item == null)
                {
                    return _xx_xx__xxxxx_x_xxxxx_x.__xxx_xx___x_x_xxx_x____;
                }
                return _item.Type;
            }
        }

        /// <summary>
        /// True for one kind; for a second kind it compares the item name with a helper result, and
        /// every other kind gives false.
        /// </summary>
        public bool _x___x_xx__xxx__xxx
        {
            get
            {
                if (_x_xxx___xxxxx_____xx__ != _xx_xx__xxxxx_x_xxxxx_x._xxx_x_x___xxx__xx__xxx_)
                {
                    if (_x_xxx___xxxxx_____xx__ == _xx_xx__xxxxx_x_xxxxx_x._x___xx_xx_x_x__xxx___)
                    {
                        return _item.Name == _x_xx__xx__x___x___x_x_.DatabaseFolderHelpers.__x_x__x______________(__x_xx_xxx_xxx_xxx__xx_x.MarkdownText);
                    }

                    return false;
                }
                return true;
            }
        }

        public Guid _xxxx_x_xxx_x_x____xx__x
        {
            get
            {
                if (_item != null)
                {
                    return _item.Id;
                }
                return EmptyId;
            }
        }

        public Guid _x____x_x________xx____x
        {
            get
            {
                if (_item != null)
                {
                    return _item.SourceId;
                }
                // List mode needs at least one entry whose SourceId has a value, otherwise
                // indexing or Value throws.
                return _items[0].SourceId.Value;
            }
        }

        public string _x__x__x_xx_xxxxxx_x__x
        {
            get
            {
                if (_item != null)
                {
                    return _item.Name;
                }
                // A list of one gets the singular label; any other count, including zero, gets the
                // count followed by the plural label.
                if (_items.Count == 1)
                {
                    return Decode("\u008Få", "") + global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", "UÈ/G"), 0, false);
                }
                return _items.Count.ToString(Decode("n\u0017", "\u0006£I-BÎ<ß®'r")) + Decode("»", "6ôJ&\u0082\u0097s°hw\u000E|lpdk") + global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", "ù³\u0016ß£Û"), 0, false);
            }
        }

        public string __xxx_x____xxxxxxx_x_xx_
        {
            get
            {
                if (_item != null)
                {
                    return _item.Location;
                }
                return null;
            }
        }

        /// <summary>
        /// Only the one kind checked here shows the location; all others show the current text,
        /// override included.
        /// </summary>
        public string ___x_xx_xx___x_x__x_
        {
            get
            {
                if (_x_xxx___xxxxx_____xx__ != _xx_xx__xxxxx_x_xxxxx_x._x__xx___xxxx_xxx__xxxx)
                {
                    return ________x________xxx_xx;
                }
                return __xxx_x____xxxxxxx_x_xx_;
            }
        }

        public double _xxx__x_x__xx_x_x__x_x__
        {
            get
            {
                if (_item != null)
                {
                    return _item.Position;
                }
                // 0.5 is the position reported when there is no single item.
                return 0.5;
            }
        }

        public __xx__xxx_xx___xxxxx___x.__x________x__xxxxx____ ___xx_x_xxxxxx__x_x_xx_x
        {
            get
            {
                if (_item != null)
                {
                    return _item.SourceType;
                }
                return (__xx__xxx_xx___xxxxx___x.__x________x__xxxxx____)_items[0].SourceType;
            }
        }

        public string ________x________xxx_xx
        {
            // The setter writes only the base text, so an override set earlier keeps hiding it
            // until cleared.
            get { return _overrideText ?? _text; }
            set { _text = value; }
        }

        /// <summary>
        /// Returns the base text even when an override is active.
        /// </summary>
        public string __x__xxxxxxx___x__x__x { get { return _text; } }

        /// <summary>
        /// Passing null removes the override and the getter falls back to the base text.
        /// </summary>
        public void _x_xx_x__xxxxx_x_x___x__(string text)
        {
            _overrideText = text;
        }

        public override string ToString()
        {
			// The eight values fill placeholders in the format string in this order.
			return string.Format(Decode("»µ\u008B\u0086\u0093h}w}aSZT_+'46+\\M5\u000FöèóÿóÀÂÇ\u0087ºø²úý°\u0092\u0082\u009C<s>k1\u0004bV\u0004;u3y|0\u0005\u0004\n\u001CãÄð¦Ù\u009AÍ\u009B\u009E\u008B\u00AD¾¿Ü\u0093Û\u008BÑ%@|y@\\FYSy0g$LG=\u001A\tñéôÌæÖÈ\u0089Àô´ü÷\u0092\u008A\u008F\u0092\u0096D`|rNDX[\u0007:\u007F2\u000B", "Ja¾voüû"), new object[]
{
				_x_____xxx__xxxxx_x__x_,
				_x_xxx___xxxxx_____xx__,
				_xxxx_x_xxx_x_x____xx__x,
				_x____x_x________xx____x,
				_x__x__x_xx_xxxxxx_x__x,
				__xxx_x____xxxxxxx_x_xx_,
				___xx_x_xxxxxx__x_x_xx_x,
				________x________xxx_xx
			});
        }

        /// <summary>
        /// Leaves both the item and the list null, so properties that fall back to the list will
        /// throw.
        /// </summary>
        public ___xxxxxxxxxxx_xxxxx()
        {
        }

        public ___xxxxxxxxxxx_xxxxx(__xx__xxx_xx___xxxxx___x item, string text)
        {
            _item = item;
            ________x________xxx_xx = text;
            _items = null;
        }

        public ___xxxxxxxxxxx_xxxxx(List<_xxxxx___xxx_x_xx___x__x> items)
        {
            _item = null;
            ________x________xxx_xx = null;
            _items = items;
        }

        private static string Decode(string text, string key)
		{
			char c = (char)((int)key[0] + (int)key[1] + (int)key[2] + (int)key[3]);
			char[] array = text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)((int)array[i] ^ ((int)c + i * 7) % 255);
			}
			return new string(array);
		}
    }
}
