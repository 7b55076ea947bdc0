/*
 * Event handlers that act on the selection in ___xx_x_x____x_x__xx__xx: when
 * _xxx__x____x_____xx_x__x is set and _____x__x__x_xxx_xx__x__(false) returns true, they pass a
 * list of the Guids in __xxxxxxx_xx___xx__x_, and when the flag is clear they pass the Id of the
 * Thought in ___x_xxxx__x__x_xx_x_x. apo also compares against a stored target and uses
 * two-argument calls when they differ.
 */
using System;
using System.Linq;
using WelreLio.Core.Models;

namespace WelreLio.ValviDex.Keyboard
{
	public partial class _xx_xxxx_x_xxxxxxx___x
	{
		private sealed partial class ap
		{
			internal void apm(object sender, EventArgs e)
			{
				if (this._xxx__x____x_____xx_x__x)
				{
					if (this.___xx_x_x____x_x__xx__xx._____x__x__x_xxx_xx__x__(false))
					{
						// ToList gives the call its own new list of the Guids.
						this.___xx_x_x____x_x__xx__xx._xxx_x__x___xx___x_xxxxx(this.___xx_x_x____x_x__xx__xx.___xxxx_xx_xxx__x__xx_x_.__xxxxxxx_xx___xx__x_.ToList<Guid>());
						return;
					}
				}
				else
				{
					this.___xx_x_x____x_x__xx__xx.__xx____x__xx_xx__x_x_(((Thought)this.___xx_x_x____x_x__xx__xx.___xxxx_xx_xxx__x__xx_x_.___x_xxxx__x__x_xx_x_x).Id);
				}
			}
		}

		private sealed class aq
		{
			public __x_____x_x__xx_x___ __xxx___xx___x_x__x__;
			public _xx_xxxx_x_xxxxxxx___x.ap apn;

			internal void apo(object sender, EventArgs e)
			{
				// When apn's _x_xx_x___xx_x___xxxx_x already equals the target's Id, the handler
				// behaves like apm; otherwise the target's Id goes in as a second argument.
				if (this.apn._x_xx_x___xx_x___xxxx_x == ((Thought)__xxx___xx___x_x__x__).Id)
				{
					if (this.apn._xxx__x____x_____xx_x__x)
					{
						if (this.apn.___xx_x_x____x_x__xx__xx._____x__x__x_xxx_xx__x__(false))
						{
							this.apn.___xx_x_x____x_x__xx__xx._xxx_x__x___xx___x_xxxxx(this.apn.___xx_x_x____x_x__xx__xx.___xxxx_xx_xxx__x__xx_x_.__xxxxxxx_xx___xx__x_.ToList<Guid>());
							return;
						}
					}
					else
					{
						this.apn.___xx_x_x____x_x__xx__xx.__xx____x__xx_xx__x_x_(((Thought)this.apn.___xx_x_x____x_x__xx__xx.___xxxx_xx_xxx__x__xx_x_.___x_xxxx__x__x_xx_x_x).Id);
						return;
					}
				}
				else if (this.apn._xxx__x____x_____xx_x__x)
				{
					// With the flag set but the check returning false, nothing is called.
					if (this.apn.___xx_x_x____x_x__xx__xx._____x__x__x_xxx_xx__x__(false))
					{
						this.apn.___xx_x_x____x_x__xx__xx._xxxx_x__x_x_xxxxx_x__xx(this.apn.___xx_x_x____x_x__xx__xx.___xxxx_xx_xxx__x__xx_x_.__xxxxxxx_xx___xx__x_.ToList<Guid>(), ((Thought)__xxx___xx___x_x__x__).Id);
						return;
					}
				}
				else
				{
					this.apn.___xx_x_x____x_x__xx__xx._x_x_xxxx_x_xxx_xx_xxx(((Thought)this.apn.___xx_x_x____x_x__xx__xx.___xxxx_xx_xxx__x__xx_x_.___x_xxxx__x__x_xx_x_x).Id, ((Thought)__xxx___xx___x_x__x__).Id);
				}
			}
		}
	}
}
