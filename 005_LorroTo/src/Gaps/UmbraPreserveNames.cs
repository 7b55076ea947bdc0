// Gap: files of the macOS front end mark members with [UmbraPreserve] from inside namespace LorroTo, which no
// file declares; the attribute is WelreLio.Umbra.UmbraPreserveAttribute (no behaviour).
using System;

namespace LorroTo
{
	[AttributeUsage (AttributeTargets.All, Inherited = false)]
	public sealed class UmbraPreserveAttribute : WelreLio.Umbra.UmbraPreserveAttribute
	{
	}
}
