namespace Ixlerio._xxxxxx_xxxxx_xx_xx {
	using System;
	using System.Collections;
	using System.Collections.Generic;

	public class DisposableCollection<__xxx_xxx__xx_____x__> : IEnumerable, IDisposable  {
		public DisposableCollection() {
			______xx___xxx_x___ = new List<__xxx_xxx__xx_____x__>();
		}

		public IEnumerator GetEnumerator() {
			return ______xx___xxx_x___.GetEnumerator();
		}

		public int _x___x___x_____xxx__xxx => ______xx___xxx_x___.Count;

		private List<__xxx_xxx__xx_____x__> ______xx___xxx_x___;

		public __xxx_xxx__xx_____x__ this[int __x__xx_x___x__x_xxxxxxx] {
			get => ______xx___xxx_x___[__x__xx_x___x__x_xxxxxxx];

			set => ______xx___xxx_x___[__x__xx_x___x__x_xxxxxxx] = value;
		}

		internal void _xx_x___x______x_x____xx(__xxx_xxx__xx_____x__ ___x___x_x_xxxxxx___xx) => ______xx___xxx_x___.Add(___x___x_x_xxxxxx___xx);

		internal void _x____x___xx___x_x_x____() => ______xx___xxx_x___.Clear();

		public void _xx_xx_xx___xx___x_xx__x() {
			foreach (__xxx_xxx__xx_____x__ _x_x__xx_xxxx____x_x in ______xx___xxx_x___) {
				if (_x_x__xx_xxxx____x_x is IDisposable _xx__xx__x______x__x) {
					_xx__xx__x______x__x.Dispose();
				}
			}

			______xx___xxx_x___.Clear();
		}

		public void Dispose() => _xx_xx_xx___xx___x_xx__x();
	}
}
