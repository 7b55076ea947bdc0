/*
 * Presents one list row that is built either from a single entry plus a text value, or from a list
 * of items with no entry. Most properties read the entry when it is set and otherwise fall back to
 * the items or to defaults, so code reading source values from a list-based row needs at least one
 * item. The displayed value can be replaced temporarily by an override without losing the stored
 * value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.SqlTypes;
using System.Runtime.CompilerServices;
using WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx;

namespace WelreLio.____x___xxxxx_x_xx_xxxx
{
    public class __xx_x___x_x__xx__x__
    {
        private _xx____xxx_x___x______x _entry;
        public _xx____xxx_x___x______x __xxx___xx_x_xx__x_xx
        {
            get => _entry;
            set => _entry = value;
        }

        /// <summary>
        /// Null when the row is built from an entry, and also null after the parameterless
        /// constructor.
        /// </summary>
        private readonly List<__x_____xx___xx___x__x__> _items;
        /// <summary>
        /// Never assigned; used as the id of rows that have no entry.
        /// </summary>
        private static readonly Guid EmptyId;
        public List<__x_____xx___xx___x__x__> ___x___xxx_xx_xx__x__x_x => _items;
        /// <summary>
        /// Rows without an entry report a fixed type value.
        /// </summary>
        public ___xx___xx_xxxx__x____x _xx__x_x_xxx__x_x_xx_x_ => _entry == null ? ___xx___xx_xxxx__x____x._xx___xxx__x_xxx___xx_xx : _entry.Type;
        /// <summary>
        /// &amp;&amp; binds tighter than ||, so this reads as first type OR (second type AND the
        /// entry name equals the name looked up for MarkdownText).
        /// </summary>
        public bool _xx_____xx_xxx_xx_x___xx => _xx__x_x_xxx__x_x_xx_x_ == ___xx___xx_xxxx__x____x.______xxxxx____x_xx___x_ ||
                                                         _xx__x_x_xxx__x_x_xx_x_ == ___xx___xx_xxxx__x____x._xx__xx____x_xx_x___xx &&
                                                         _entry.Name == _xxxx_x__xxx_xx_x___xx_._xx___x_xx_x_x_xx_xxxx_.__x_x_xx_xx_xxx_xxx____x(__xx__xx_x_x_xxxx__x_x_.MarkdownText);

        public Guid _xx_xx___x_xx___xx___x_x => _entry != null ? _entry.Id : EmptyId;

        /// <summary>
        /// Without an entry, reads the first item's SourceId.Value, so the list must be non-empty
        /// and that id non-null or this throws.
        /// </summary>
        public Guid _x__x_x_xxxx_x__x_xx__x_ => _entry != null ? _entry.SourceId : _items[0].SourceId.Value;

        public string _x___xxxxxx_xx_xxxx_x___
        {
            get
            {
                if (_entry != null)
                    return _entry.Name;

                // One item gets a fixed prefix plus one localized text.
                if (_items.Count == 1)
                    return Decode("\u009F\u0095", "5}\u0097dæ©îV,") + _x_xxxx____xxx_x__x_x__x.GetText(Decode("n(%*:4\n\u000E\\<öâàá", "zÙ\u009DHD\u009BN"), 0, false);

                // Zero or several items fall through to here: the count is formatted, then joined
                // to a separator and a localized label.
                return _items.Count.ToString(Decode("´2", "õ!â\u0001l÷cèÈ\u0002ì")) + Decode("è", "\u007F¾%e®Þ") + _x_xxxx____xxx_x__x_x__x.GetText(Decode("", ""), 0, false);
            }
        }

        public string _x____x_xxxxxxxxxxx__x_ => _entry?.Location;
        /// <summary>
        /// Rows of the matching type show their location; all others show the effective text value.
        /// </summary>
        public string ____x_x__x_xxxxxx_xxx => _xx__x_x_xxx__x_x_xx_x_ == ___xx___xx_xxxx__x____x.__x_x_xx__xxx_x____x__ ?
                                             _x____x_xxxxxxxxxxx__x_ : ___x__x_________x___x_x_;

        /// <summary>
        /// Falls back to 0.5 when _entry?.Position yields null, for example on list-based rows.
        /// </summary>
        public double ___x_x_x_xxx____xx___x__ => _entry?.Position ?? 0.5;

        /// <summary>
        /// List-based rows take the first item's source type, cast to the entry's nested type, so
        /// an empty list throws here.
        /// </summary>
        public _xx____xxx_x___x______x.____x__x_xx_x____xxx_x__ _xx____xx_____xxx_x__xx_ => _entry != null ? _entry.SourceType :
                                                                                 (_xx____xxx_x___x______x.____x__x_xx_x____xxx_x__)_items[0].SourceType;

        /// <summary>
        /// A non-null override takes precedence; the setter changes only the stored value, so the
        /// override stays in effect.
        /// </summary>
        public string ___x__x_________x___x_x_
        {
            get
            {
                if (_overrideValue != null)
                    return _overrideValue;

                return _value;
            }

            set{_value = value;}
        }

        private string _value;
        private string _overrideValue;

        /// <summary>
        /// The stored value, ignoring any override.
        /// </summary>
        public string __xx____x_x_x_xxx_xx___ => _value;

        /// <summary>
        /// Passing null clears the override and brings the stored value back.
        /// </summary>
        public void _xxx_x______x_xxxxxx_(string overrideValue)
        {
            _overrideValue = overrideValue;
        }

        public override string ToString()
        {
            // The eight values fill format slots 0 to 7 in this order.
            return string.Format(Decode("", ""), new object[] { __xxx___xx_x_xx__x_xx, _xx__x_x_xxx__x_x_xx_x_, _xx_xx___x_xx___xx___x_x, _x__x_x_xxxx_x__x_xx__x_, _x___xxxxxx_xx_xxxx_x___, _x____x_xxxxxxxxxxx__x_, _xx____xx_____xxx_x__xx_, ___x__x_________x___x_x_ });
        }

        public __xx_x___x_x__xx__x__() { }
        /// <summary>
        /// Routes the text through the property setter, which writes _value.
        /// </summary>
        public __xx_x___x_x__xx__x__(_xx____xxx_x___x______x entry, string text) { _entry = entry; ___x__x_________x___x_x_ = text; _items = null; }
        public __xx_x___x_x__xx__x__(List<__x_____xx___xx___x__x__> items) { _entry = null; ___x__x_________x___x_x_ = null; _items = items; }

        /// <summary>
        /// XOR scrambling with the mask (seed + 7·i) % 255 per character; seed is the sum of the
        /// first four key characters, and running it twice restores the input.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] +
                               key[1] +
                               key[2] +
                               key[3]);
            char[] chars = text.ToCharArray();
            for(int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255));

            return new string(chars);
        }
    }
}
