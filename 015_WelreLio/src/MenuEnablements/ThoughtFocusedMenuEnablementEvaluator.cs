/*
 * Enablement evaluator registered as "ThoughtFocused" that accepts only when a context and Brain
 * exist and the active user's ActiveHt has an ActiveThought.
 */
using WelreLio;
using Ixlerio;
using CalsaVia;
using WelreLio.Keys;
using WelreLio.Model;
using WelreLio.Main;

namespace WelreLio.MenuEnablements
{
	[MenuEnablementAttribute("ThoughtFocused")]
    public class ThoughtFocusedMenuEnablementEvaluator : BaseMenuEnablementEvaluator
	{
		public override bool IsTrue
		{
			get
			{
				return true;
			}
		}

		public override bool Accepts(WelreLioContext context)
		{
			return (context != null) && (context.Brain != null) && (context.Brain.ActiveUser.ActiveHt.ActiveThought != null);
		}
	}
}
