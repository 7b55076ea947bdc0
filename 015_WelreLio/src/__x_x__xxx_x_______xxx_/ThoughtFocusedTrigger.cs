/*
 * A trigger registered as "ThoughtFocused" whose flag property is always true. It fires only when
 * the context reaches an active user's active thought.
 */
namespace WelreLio.__x_x__xxx_x_______xxx_ {
	[___xx_x__x______x_xx_xxx("ThoughtFocused")]
	public class ThoughtFocusedTrigger : _x_x___x_x______x___ {
		public override bool _xx___x__xx__x___x {
			get {
				return true;
			}
		}

		public override bool ___x_x___xxxxxxx_x__x__x(___x__xx_x____x___x_xxx_ context) {
			return context != null && 
				context.__x__x_xx____xxx__x_x_xx != null && 
				context.__x__x_xx____xxx__x_x_xx.ActiveUser.ActiveHt.ActiveThought != null;
		}
	}
}
