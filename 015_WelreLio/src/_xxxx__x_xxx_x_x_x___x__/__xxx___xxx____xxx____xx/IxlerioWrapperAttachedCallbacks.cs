/*
 * Subclass of the wrapper view whose override awaits a set of Guids from the id source and passes
 * that set to the delegate given at construction. The lookup uses a value taken from the callback
 * arguments. The constructor also sets the inherited LineText from a text lookup and turns
 * PrimaryOrganizerFlag on.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using IxlerioWrapperView = WelreLio._xxxx__x_xxx_x_x_x___x__.__xxx___xxx____xxx____xx._________x_xx_xx____xxxx;
using IxlerioWrapperCallbackArgs = WelreLio._xxxx__x_xxx_x_x_x___x__.__xxx___xxx____xxx____xx._________x_xx_xx____xxxx._x_x___x_x__x__xx__xx_x_;
namespace WelreLio._xxxx__x_xxx_x_x_x___x__.__xxx___xxx____xxx____xx
{
	public class IxlerioWrapperAttachedCallbacks : IxlerioWrapperView
	{
		private readonly WelreLio._xx_x_____x___x._____x__x___xxx__xxxx_x _idSource;
		private readonly Action<HashSet<Guid>> _onIdsResolved;
		public IxlerioWrapperAttachedCallbacks(
			WelreLio._xx_x_____x___x._____x__x___xxx__xxxx_x idSource,
			Action<HashSet<Guid>> onIdsResolved)
		{
			_idSource = idSource;
			_onIdsResolved = onIdsResolved;
			LineText = WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(DecodeString("~P'#+t1\u0004\u000E\u0015\u0018ìäþýÅÕ", "&Â\u0001Mç"), 0, false);
			PrimaryOrganizerFlag = true;
		}

		/// <summary>
		/// If the awaited lookup throws, the exception propagates and onIdsResolved is not called;
		/// a null delegate would throw at Invoke.
		/// </summary>
		protected override async Task _x_xx_x__x__xx___x_xx__x(IxlerioWrapperCallbackArgs args)
		{
			var ids = await _idSource._xxxxxx___xx__x_xxx___x(args._x__x_xxx_xxxx__xx__x);
			_onIdsResolved.Invoke(ids);
		}

		private static string DecodeString(string text, string key)
		{
			var seed = (char)(key[0] + key[1] + key[2] + key[3]);
			var chars = text.ToCharArray();
			for (var i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
	}
}
