/*
 * Declares two exported pane types that decide from a context object whether they should be
 * active, a line model for the details pane, and event arguments wrapping a single item. The
 * column pane reads a column index from a nested object and turns on when that column or an
 * adjacent one passes a per-column test. The other pane turns on when a nested value is present.
 * Each line builds a preview from its line type, capped at 40 characters, using short literals
 * restored by a private helper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalsaVia;
using WelreLio._______x____xxxxx_x_xxxx;
using WelreLio.__x___xxx____x____x_xx_;
using WelreLio.____xxxxx_x_xxx___x__x_;
using WelreLio.___x_xxx_x_____xx_x___x_x;
using Xwt;
using RenreZa.Data;
using RenreZa.Core;
using RenreZa.Core.User;
using RenreZa.Core.DataExchange.Export;
using RenreZa.Core.Requestor;
using RenreZa.Core.Data;
using WelreLio.____xxxxx_x_xxx___x__x_.____x__xxx__x_x__x__;
using RenreZa.Core.DataExchange;
using WelreLio.__xx__x__x_x__xxxxxx_x_x;
using WelreLio.__x___x_x__x_x_x_x_x___x_;
using Ixlerio;

namespace WelreLio.____xxxxx_x_xxx___x__x_
{
	[ExportClassPane("CursorInTable")]
	public class NoteTypeColumnPane : __xxxx__xx_xxxx_x_xx_xx_
    {
		public override bool ____x_x__xx_x_x___xxxx => true;

		/// <summary>
		/// Defines when this plugin should be active.
		/// </summary>
		public override Boolean ______xxxxx____x_x_xxx_x(_xx__x_xx_x_____x_x_xxx context)
        {

			// A missing link anywhere in this chain makes the pane inactive, so the dereferences
			// below cannot hit null.
			if (context?.____xxx__xx____xx__xx?.__xx__xxx__x_xx_x_xxxx?.__xx__xxxxx_x__xx___xxx_?._x_x__x___xx___xxx___xx_ == null)
            {
				return false;
            }

			int col = context.____xxx__xx____xx__xx.__xx__xxx__x_xx_x_xxxx.__xx__xxxxx_x__xx___xxx_
				._x_x__x___xx___xxx___xx_.____xx_xx_x___xxx_xx__x.____xx_x_x_x_x__x_xxx___;

            // With col 5 this tests column 5 first. The tests on 6 and 4 run only when column 5
            // fails, so the pane is active if any of the three columns passes.
            bool cursorOnNoteTypeProperty = context.____xxx__xx____xx__xx.__xx__xxx__x_xx_x_xxxx.__xx__xxxxx_x__xx___xxx_
				.____xx___xx_x_xxx___xx__._x_____xxx_xx__x__x__xx(col);

            bool cursorRightOnNoteTypeProperty = !cursorOnNoteTypeProperty && context.____xxx__xx____xx__xx.__xx__xxx__x_xx_x_xxxx.__xx__xxxxx_x__xx___xxx_
				.____xx___xx_x_xxx___xx__._x_____xxx_xx__x__x__xx(col + 1);

            bool cursorLeftOnNoteTypeProperty = !cursorOnNoteTypeProperty && context.____xxx__xx____xx__xx.__xx__xxx__x_xx_x_xxxx.__xx__xxxxx_x__xx___xxx_
				.____xx___xx_x_xxx___xx__._x_____xxx_xx__x__x__xx(col-1);

            return cursorOnNoteTypeProperty || cursorLeftOnNoteTypeProperty || cursorRightOnNoteTypeProperty;
        }
    }

	[ExportClassPane("ThoughtFocused")]
	public class ThoughtFocusedPane : __xxxx__xx_xxxx_x_xx_xx_
	{
		public override bool ____x_x__xx_x_x___xxxx => true;

		/// <summary>
		/// Defines when this plugin should be active.
		/// </summary>
		public override Boolean ______xxxxx____x_x_xxx_x(_xx__x_xx_x_____x_x_xxx context)
		{
			// A null context or null parent yields false. The cast throws if the object is of
			// another type.
			return context != null &&
				context.____xxx__xx____xx__xx != null &&
				((_xxx_xxxxxxxx____xx___x)context.____xxx__xx____xx__xx._xxxxx_xxx_xx__xx__x_x_).__x__xx___x___x__x__x_x_.____xx__xxxxxxx_xx__x__ != null;
		}
	}


	public class DetailsPaneLine
    {
		public _x_xx_x___x_x__xx____xxx LineType { get; set; }
		public _xx__x____xx____xxxxxx PageLine { get; set; }
		public __xxxx__xx_xxxx_x_xx_xx_ Pane { get; set; }

		public List<DetailsPaneLine> Children { get; set; }

		/// <summary>
		/// The text source depends on LineType: the first kind asks PageLine using the context, the
		/// second looks up a decoded prefix joined to Content, and any other kind gives an empty
		/// string.
		/// </summary>
		public string GetPreviewText(_xxxx_xx_xx_xx___x_x context)
        {
			string previewText = string.Empty;
			if (LineType == _x_xx_x___x_x__xx____xxx._xxx_x____xx__x_x__)
				previewText = PageLine.____xx___x_xxx_xx__x_
					(context);
			else if (LineType ==
				_x_xx_x___x_x__xx____xxx._xx_x__x_____x__x___)
				previewText =
					WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText
						(Decode("ýÒÐ°â", ";L\u000B\u001E\r·V>Ë$") +
							Content, 0, false);
            else
				previewText = "";

			// Longer previews are cut to 40 characters, trimmed and given one of two decoded
			// suffixes.
			if (previewText.Length > 40)
			{
				// The suffix depends on whether Text, not the preview, contains a decoded marker,
				// so Text must be non-null for long previews.
				if (Text.Contains(Decode("}", "m~é\u0089cÝ¹\u0092U\"ø5")))
					return previewText.Substring(0, 40).Trim() + Decode("\u0095ìçò", "à2ÝÊù6\u0008j8Jè\u0002;½");
				return previewText.Substring(0, 40).Trim() + Decode("\u0092íä", "\n\u000F\u001B\u0088Ø");
			}
			return previewText;
        }

        public string FirstEntryText
        {
            get
            {
				if (PageLine == null || PageLine.___xx_xx_xxxx_x_x______ == null)
					return "";

				// Only the first element of the required type is used. The result is empty when
				// PageLine, its collection or such an element is missing.
				var entry = PageLine.___xx_xx_xxxx_x_x______.OfType<_x_xx_xx_xxx___xxxx___x_>().FirstOrDefault();

				if (entry == null)
					return "";

				return __x__x__xxxx___x_x_xx_xx._xx_xxx_x_xxxxx__xxxx___(entry);
            }
        }

        public string Text { get; set; }
        public string Content { get; set; }

        public string LastUpdated { get; set; }
		public string Extra { get; set; }

		/// <summary>
		/// Sums the first four key characters into a char, so the key needs at least four
		/// characters. Each value character at index i is XORed with (sum + 7i) mod 255; for a sum
		/// of 100, index 2 is XORed with 114. Running it again with the same key restores the
		/// input.
		/// </summary>
		private static string Decode(string value, string key)
		{
			var num = (char)(key[0] + key[1] +
				key[2] + key[3]);
			var array = value.ToCharArray();
			for (var i = 0; i < array.Length; i++) array[i] = (char)(array[i] ^ ((num + (i * 7)) % 255));
			return new string(array);
		}
	}



	public class DetailsPaneLineEventArgs : EventArgs
	{
		/// <summary>
		/// Set only through the constructor.
		/// </summary>
		public _x_______xxx____x_xxxx Item { get; private set; }


		public DetailsPaneLineEventArgs(_x_______xxx____x_xxxx item)
        {
			Item = item;
		}
	}

}
