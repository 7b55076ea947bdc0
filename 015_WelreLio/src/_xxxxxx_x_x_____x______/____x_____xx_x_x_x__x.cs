/*
 * Builds the entry list for a base selection window and decides which entry matches a given id.
 * The constructor stores its three options and then calls the fill method, which reads them, so
 * the assignments have to come first. The fill method can put a default entry in slot 0 and an
 * extra entry after it, then passes the list and a value from the data source to base-class
 * helpers. It logs the entry count and the elapsed milliseconds twice along the way.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Xwt;
using WelreLio._x__xx_xxx___x_xxxxx__xx;
using WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_;
using WelreLio.__xxx__x_x_xxx__xx_xx_xx;

namespace WelreLio._xxxxxx_x_x_____x______ {
	public class ____x_____xx_x_x_x__x : _x___xx__x_x___x_x__x {
		private bool _addDefaultEntry;
		private bool _addExtraEntry;
		private Guid? _selectedId;

		public ____x_____xx_x_x_x__x(Widget parent, Rectangle bounds, WindowFrame owner, ____xxxxx_x_x__x_x___._x_x_x__xx_xxxx_xx__x_xx context, Guid? selectedId, bool addDefaultEntry, bool addExtraEntry, string title) : base(parent, bounds, owner, context, title) {
			_addDefaultEntry = addDefaultEntry;
			_addExtraEntry = addExtraEntry;
			_selectedId = selectedId;
			// The list is built here, after the options above are stored, because the fill method
			// reads all three of them.
			__x_x_x_____x_xx_xx_xx();
		}

		/// <summary>
		/// Uses a lifted comparison, so when _selectedId is null no item whose Id has a value will
		/// match.
		/// </summary>
		protected override bool __xxx_xx_xxxxx___x___x(_xx_xxx_x_xxxxxxx__x_x_ item) {
			return (item.Id == _selectedId);
		}

		protected override _xx___xx__x__xxxx_xx_x_ __x_xxx_xxxxx__x__x_____ {
			get {
				return _xx___xx__x__xxxx_xx_x_._xxxxxx__x_x_x___x__x__;
			}
		}

		public void __x_x_x_____x_xx_xx_xx() {
			var stopwatch = new Stopwatch();
			stopwatch.Start();
			var source = __xx___xx_x__x__xxxxx___._x_xx_xx_____x_xxx_xx_x();
			_xxx__xx_x_x__xx_x_xxxx = new List<_xx_xxxxx_xx___x_xx__>();
			// This is 0 when a default entry will occupy slot 0 and -1 when there is none. The
			// same value is given to the extra entry and to the helper call below.
			_x_x_x_x_x__x____x__x_xx = (_addDefaultEntry) ? 0 : -1;
			if(_addDefaultEntry) {
				_xxx__xx_x_x__xx_x_xxxx.Add(new _xx_xxxxx_xx___x_xx__(_xx___xx__x__xxxx_xx_x_._xxxxxx__x_x_x___x__x__, _x_x_x_x__x_x_xxxxx_xx_._x___xxxxxx___xx_xxx__x_, ____xxx_____x_xxx_xx_x.__xxxxx_x______xx_xxxx__, default(_xxxx_x___xxx_x__x_xx__)) { __x__x_xxx_xx_xxxxx___ = _xxxx_x_x__xx_x___x____.GetText(Decode("jJI ±Âµ¡³³à¾Þ²³", "pz;óÛ\u0010"), 0, false) });
				// The flag is set on the default entry only when no id was given. This leaves the
				// per-item check above to handle a given id.
				if (_selectedId == null)
					_xxx__xx_x_x__xx_x_xxxx[0].___xx__xx_x___xxx__xx = true;
			}
			if(_addExtraEntry) {
				// The extra entry is kept in a field as well as being added to the list, and it
				// carries the index computed above.
				___x_xx__xx___________x = new _xx_xxxxx_xx___x_xx__(_xx___xx__x__xxxx_xx_x_._xxxxxx__x_x_x___x__x__, _x_x_x_x__x_x_xxxxx_xx_._x___xxxxxx___xx_xxx__x_, ____xxx_____x_xxx_xx_x._x_xx__xxxxxxxxx_x_x_x, default(_xxxx_x___xxx_x__x_xx__)) { __x__x_xxx_xx_xxxxx___ = _xxxx_x_x__xx_x___x____.GetText(Decode("X^KR«ËÄ¦¶Ù²³òÏÊÔºÔÚØºóðÊÌýÜóúðÍÑýø¦¬­­©®­ª®¯¥§¤ ¢¢", "²\u000F1¥¦\u000C"), 0, false), _x____x__xx____x___xxx_x = _x_x_x_x_x__x____x__x_xx };
				_xxx__xx_x_x__xx_x_xxxx.Add(___x_xx__xx___________x);
			}
			_xxx_x_x_x_xxx___x_xx__x(_xxx__xx_x_x__xx_x_xxxx, source._____x_xxxx_____x_x_x_.____xxxx_x__x_xx_x_x, _x_x_x_x_x__x____x__x_xx);
			// The stopwatch is never stopped, so the second log line reports the total time since
			// the fill started, not the time since the first line.
			_x___xx__x_x___x_x__x._xxx__xx_xx_xx___xx__x__._x__x_xx_x_xxx__x_xx_xxx(__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(Decode("ñ¡å¿ÏÙÑÖ±é\u00A0¸®\u0090\u0080\u0092\u008Egm0:>^\u001DN\u001A,;a",
				 "|§>(\u008AdIdyâ"), new object[] { _xxx__xx_x_x__xx_x_xxxx.Count, stopwatch.ElapsedMilliseconds }), 62);
			__x__xx___x_xxxx_xx__(_xxx__xx_x_x__xx_x_xxxx);
			_x___xx__x_x___x_x__x._xxx__xx_xx_xx___xx__x__._x__x_xx_x_xxx__x_xx_xxx(__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(Decode("\u0016D\u0006¢àäòóÖ\u008C×Ó²¸£·¤\u0081\u008FÒÔ!s>k=IX\u001C",
				"Ñ\u0083²e"), new object[] { _xxx__xx_x_x__xx_x_xxxx.Count, stopwatch.ElapsedMilliseconds }), 65);
		}

        static string Decode(string text, string key)
        {
            // The seed is the sum of the key's first four characters, so the key must have at
            // least four.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            // Each character is XORed with (seed + 7*i) % 255. For example, with a seed of 200,
            // character 0 uses 200, character 1 uses 207, and character 8 uses (200+56)%255 = 1.
            for (int i = 0; i < chars.Length; i++) chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255));
            return new string(chars);
        }
	}
}
