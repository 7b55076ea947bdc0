/*
 * Event data carrying an item and an IsFinal flag fixed at construction, plus an integer Value
 * that handlers can overwrite.
 */
using System;

namespace WelreLio.___xx__x___x__xxx__xxx {

	public class ItemEventArgs : EventArgs {
		public _xxx_xxx____x_____xxxx__ Item { get; private set; }
		public int Value { get; set; }
		public bool IsFinal { get; private set; }

		public ItemEventArgs(_xxx_xxx____x_____xxxx__ item, int value, bool isFinal) {
			Item = item;
			Value = value;
			IsFinal = isFinal;
		}
	}
}
