/*
 * Enablement evaluator registered as "BrainVisible" that accepts any context holding a non-null
 * Brain; IsTrue is constantly true.
 */
using WelreLio;
using Ixlerio;
using CalsaVia;
using WelreLio.Keys;
using WelreLio.Model;
using WelreLio.Main;

namespace WelreLio.MenuEnablements
{
	[MenuEnablementAttribute("BrainVisible")]
    public class BrainVisbleMenuEnablementEvaluator : BaseMenuEnablementEvaluator
	{
		public override bool IsTrue => true;

		public override bool Accepts(WelreLioContext context)
		{
			return (context != null) && (context.Brain != null);
		}
	}
}
