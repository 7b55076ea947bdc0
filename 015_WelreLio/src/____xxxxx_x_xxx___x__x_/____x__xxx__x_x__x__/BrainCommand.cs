/*
 * Provides the base for commands that act on one brain. ActiveBrain prefers the brain of the
 * current brain data and otherwise falls back to a static value. HasActiveBrain and CanEditBrain
 * are built on it. Every read re-evaluates the getter.
 */
using WelreLio._______x____xxxxx_x_xxxx;
using WelreLio.__xx__x__x_x__xxxxxx_x_x;
using WelreLio.__x_____x_x__xx_x_x___.Model;
using WelreLio.____x_xx___xxx__x__xxx;
using WelreLio.____x__xxx__x_x__x__xx_;

namespace WelreLio.____xxxxx_x_xxx___x__x_.____x__xxx__x_x__x__
{
	public abstract class BrainCommand : _xx__x____xx____xxxxxx
	{
		protected _xx___x_xxx_x_x_x_x_xxx ActiveBrain
		{
			get
			{
				// The ?. yields null when _x__xxxxx_xxx__xx__ is null, and ?? then also covers a
				// null brain. A non-null object of another type makes the cast throw.
				return ((_xxx_xxxxxxxx____xx___x)_xx__x____xx____xxxxxx._x__xxxxx_xxx__xx__)?._xxxx____x__x_xxx_x_x__ ?? ___xxxx____xxxx__xxx_xx._x_x__x___xx__xx__x_x__;
			}
		}

		protected bool HasActiveBrain
		{
			get
			{
				return ActiveBrain != null;
			}
		}

		protected bool CanEditBrain
		{
			get
			{
				// The null check comes first, so the flag is never read on a missing brain.
				if (!HasActiveBrain || ActiveBrain.__xx__xx_x__x_xxxx___xx)
				{
					return false;
				}
				// Only the exact value ReadWrite allows editing.
				return ActiveBrain.____xx__xxx_x_xx___x___._x_x_xxxxxx__x_xx__x_ == __x_xxxxx____xxxx_x_xx_.__x_x_xx____x_______xx__.ReadWrite;
			}
		}
	}
}
