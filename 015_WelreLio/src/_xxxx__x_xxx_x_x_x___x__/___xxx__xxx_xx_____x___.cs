/*
 * Builds a popup list from a data source, optionally headed by a default entry and followed by an
 * extra entry. Items whose Id equals the selected id are marked as selected. The constructor
 * stores its flags and then builds immediately. The build method times itself, creates the list,
 * and hands it to the base routines along with the default index. It logs the entry count and
 * elapsed milliseconds before and after a further base call.
 */
namespace WelreLio._xxxx__x_xxx_x_x_x___x__
{
    using System;
    using System.Diagnostics;
    using System.Collections.Generic;
    using Xwt;

    public class ___xxx__xxx_xx_____x___ : __x__x_xx__xx_x_x_xx__xx
    {
        bool _addDefaultEntry;
        bool _addExtraEntry;
        Guid? _selectedId;

        public ___xxx__xxx_xx_____x___(Widget owner, Xwt.Rectangle bounds, WindowFrame parentWindow, WelreLio._xx_x_____x___x._xx_xx_x_xxx_xxxxxxxxxx model, Guid? selectedId, bool addDefaultEntry, bool addExtraEntry, string title) :
            base(owner, bounds, parentWindow, model, title)
        {
            _addDefaultEntry = addDefaultEntry;
            _addExtraEntry = addExtraEntry;
            _selectedId = selectedId;

            __xx____x_xxx_x__x_x__x_();
        }

        /// <summary>
        /// Casts the item to the Id-bearing type, which throws InvalidCastException for other
        /// types, and matches it only when its Id equals _selectedId.
        /// </summary>
        protected override bool ___xx___xx_xx_x_x_x_xx_x(WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__ item)
        {
            var id = ((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x_x___xxxx__xxx__xx__x)item).Id;
            return id == _selectedId;
        }

        protected override ___x_x__xx_x__xxx_x_xx_ __x_x______x__xxx____xxx
        {
            get
            {
                return ___x_x__xx_x__xxx_x_xx_._x_x__x_x_x____x_x_____;
            }
        }

        public void __xx____x_xxx_x__x_x__x_()
        {

            // Measures the build time reported in both log calls.
            var stopwatch = Stopwatch.StartNew();
            var source = _xx_x_____xx_x_x____xxx_.__x_xxxx_x___xxx_____x__();
            ____x_xx__xxx____x_xxxx_ = new List<__xxx__xxx___xx_xx___>();
            // The default entry sits at index 0 when it is added, and -1 means there is none. This
            // index is also stored in the extra entry and passed to the base method.
            _____xxxxxx__xx________ = _addDefaultEntry ? 0 : -1;
            if (_addDefaultEntry)
            {
                ____x_xx__xxx____x_xxxx_.Add(new __xxx__xxx___xx_xx___(___x_x__xx_x__xxx_x_xx_._x_x__x_x_x____x_x_____, _xx_x_xx_xx_x__x___xxxx.__x__xx_xxxxx_x_x___x_x_, ___x___x_x__x_xx___xx_x.__xx_xxx____x___x_xx_xx, 0) { 
              _xxx__x___xxx____xxx__x = WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Decode("qU\"&>?q2\u0005\u001B\u000EåáäÇìÊÜÖÈµ¡ª¥ó±\u0085\u0086\u0080qmk", "&ÙÙ[yß±Á$"), 0, false)
            });
                // With no selected id, the default entry is the one that gets marked.
                if (!_selectedId.HasValue)
                {
                    ____x_xx__xxx____x_xxxx_[0]._x__xxxxxx_xxxxx_x_x__x = true;
                }
            }

            if (_addExtraEntry)
            {
                // The extra entry is kept in a field and appended after the default entry,
                // carrying the default index.
                __xxxxxx__x____xxx_x___ = new __xxx__xxx___xx_xx___(___x_x__xx_x__xxx_x_xx_._x_x__x_x_x____x_x_____, _xx_x_xx_xx_x__x___xxxx.__x__xx_xxxxx_x_x___x_x_, ___x___x_x__x_xx___xx_x.__xxx_xx___xx_x___xx_xx, 0) {
                _xxx__x___xxx____xxx__x = WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Decode("\u0008)=/O&\n\u0001)ýû÷", "¦ú¶ìÅ\\\u001AÊ\u0010²"), 0, false),
                ______x_xx___xxxxx_x___x = new int?(_____xxxxxx__xx________)
            };
                ____x_xx__xxx____x_xxxx_.Add(__xxxxxx__x____xxx_x___);
            }

            // Passes the new list, a collection taken from the cast source, and the default index
            // to the base method.
            ____xxxx_xx_xxx____x_x_(____x_xx__xxx____x_xxxx_, ((WelreLio._____x__x__x_xx___x_x_._xx__xxx_xxx_xxxxx___x_x<WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__>)((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.________xxx_xx_x_xxx__xx._xxx_xxxx___xx__x_____xx<WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__>)source)._xxx______xxx_____x_).__x_xxxx___x_xxx__x__xx, _____xxxxxx__xx________);
            // Logs the count and elapsed milliseconds before the list is handed on, and again
            // after the call on the following line.
            __x__x_xx__xx_x_x_xx__xx.____x_x___x__xxxxx_xx_._xxxxxx__xx_xxx_xxxx___x(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(Decode("\u009FÛ\u008FÙh|j{n\u0004[]I5+/!9\u0007J\\X\u0004·ð´öÑ\u0087", "ac«tCA\u0083Ñ)"), new object[] { ____x_xx__xxx____x_xxxx_.Count, stopwatch.ElapsedMilliseconds }), 62);
            _xxx__x_x______x__x__xx_(____x_xx__xxx____x_xxxx_);
            __x__x_xx__xx_x_x_xx__xx.____x_x___x__xxxxx_xx_._xxxxxx__xx_xxx_xxxx___x(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(Decode("", "W×¬Û\u009E\u00879"), new object[] { ____x_xx__xxx____x_xxxx_.Count, stopwatch.ElapsedMilliseconds }), 65);
        }

        /// <summary>
        /// Uses the same XOR routine as the time entry, seeded from the first four key characters.
        /// </summary>
        private static string Decode(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(chars);
        }
    }
}
