namespace WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses {
	/// <summary>
	/// Two Guid-keyed maps of the same value type. Both start empty after construction and are null
	/// only if a setter assigns null.
	/// </summary>
	public class ItemMaps {
		public System.Collections.Generic.Dictionary<System.Guid, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.____x_xxxxxx_xxx__x___x_>
			FirstMap {
			get;
			set;
		}
		public System.Collections.Generic.Dictionary<System.Guid, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.____x_xxxxxx_xxx__x___x_>
			SecondMap {
			get;
			set;
		}
		public ItemMaps() {
			FirstMap = new System.Collections.Generic.Dictionary<System.Guid, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.____x_xxxxxx_xxx__x___x_>();
			SecondMap = new System.Collections.Generic.Dictionary<System.Guid, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.____x_xxxxxx_xxx__x___x_>();
		}
	}
}
