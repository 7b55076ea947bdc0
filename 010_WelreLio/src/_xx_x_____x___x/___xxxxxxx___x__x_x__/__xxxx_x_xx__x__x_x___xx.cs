using System;
using WelreLio._____x__x__x__xxx_______;
using WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_;

namespace WelreLio._xx_x_____x___x.___xxxxxxx___x__x_x__ {
    /// <summary>
    /// Immutable event data: every property is get-only and set once in the constructor, so
    /// listeners sharing one instance all see the same values.
    /// </summary>
    public class __xxxx_x_xx__x__x_x___xx : EventArgs {
		public Guid FirstId { get; }
		public Guid SecondId { get; }
		public _____xxxxxxx_xx_xxxxxxx_ Kind { get; }
		public int FirstValue { get; }
		public _xxx_______x______x___x Setting { get; }
		public int SecondValue { get; }
		public __xx_x____xx_x___xx_x Detail { get; }

		/// <summary>
		/// Arguments are stored unchecked; empty Guids and negative values pass through as given.
		/// </summary>
		public __xxxx_x_xx__x__x_x___xx(Guid firstId, Guid secondId, _____xxxxxxx_xx_xxxxxxx_ kind, int firstValue, _xxx_______x______x___x setting, int secondValue, __xx_x____xx_x___xx_x detail) {
			FirstId = firstId;
			SecondId = secondId;
			Kind = kind;
			FirstValue = firstValue;
			Setting = setting;
			SecondValue = secondValue;
			Detail = detail;
		}
    }
}
