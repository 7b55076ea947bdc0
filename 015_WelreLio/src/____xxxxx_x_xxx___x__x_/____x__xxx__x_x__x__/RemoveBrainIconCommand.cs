/*
 * Defines the context command "Brain.RemoveBrainIcon". Both checks require an editable active
 * brain. The second check also loads the brain into a service instance and tests whether
 * _xxx_xxxx_x______xx___x returns a non-empty string. Execution loads the brain the same way and
 * calls __xx___x_xxx_xx__xx__xx. Every load is paired with _xx_x___x__xx___xx_x__x(false).
 */
using System.Diagnostics.CodeAnalysis;
using WelreLio._______x____xxxxx_x_xxxx;
using WelreLio.__x_____x_x__xx_x_x___.Model;
using WelreLio.____x__xxx__x_x__x__xx_;

namespace WelreLio.____xxxxx_x_xxx___x__x_.____x__xxx__x_x__x__
{
	[ExportCtxCommand("Brain.RemoveBrainIcon")]
	public class RemoveBrainIconCommand : BrainCommand
	{
		public override bool __x___xxxxxxx_xxx___(_xxxx_xx_xx_xx___x_x context)
		{
			return HasActiveBrain && !ActiveBrain.__xx__xx_x__x_xxxx___xx && CanEditBrain;
		}

		[SuppressMessage( "Roslynator", "RCS1163:Unused parameter", Justification = "Requirement of design by contract pattern" )]
		public override bool _x__xx__x_x__xxx__xxxxxx(_xxxx_xx_xx_xx___x_x context)
		{
			// This reuses the first check, so the costlier data load runs only for an editable
			// brain.
			if (!__x___xxxxxxx_xxx___(context))
			{
				return false;
			}
			// The service is looked up as _x_x__x_xxxx___x_x__xxx and then cast. The cast throws
			// if the instance is not a _xxx_xxxxxxxx____xx___x.
			_xxx_xxxxxxxx____xx___x brainData = (_xxx_xxxxxxxx____xx___x)___x__x___xxx__xxxx_____.Services._xx_xx_xxx__x_xx_x_x<_x_x__x_xxxx___x_x__xxx>();
			brainData._xxxx__xxx_xx_x__xxx__x_(ActiveBrain, null, false);
			bool result = !string.IsNullOrEmpty(brainData._xxx_xxxx_x______xx___x());
			// The result is read before this call, so the value survives it.
			brainData._xx_x___x__xx___xx_x__x(false);
			return result;
		}

		protected override void ____x________xxxx__x__xx( _xxxx_xx_xx_xx___x_x context )
		{
			_xxx_xxxxxxxx____xx___x brainData = ___x__x___xxx__xxxx_____.Services._xx_xx_xxx__x_xx_x_x<_xxx_xxxxxxxx____xx___x>();
			brainData._xxxx__xxx_xx_x__xxx__x_(ActiveBrain, null, false);
			brainData.__xx___x_xxx_xx__xx__xx();
			brainData._xx_x___x__xx___xx_x__x(false);
		}
	}
}
