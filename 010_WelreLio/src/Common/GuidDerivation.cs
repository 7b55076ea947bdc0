using System;
using WelreLio.Sys;

namespace WelreLio.Common
{
	/// <summary>
	/// Ids derived from another id: the same id (and name) always give the same derived id.
	/// </summary>
	public static class GuidDerivation
	{
		public static Guid Derive(Guid id)
		{
			return GuidUtility.Create(id, string.Empty);
		}

		public static Guid Derive(Guid id, string name)
		{
			return GuidUtility.Create(id, name);
		}
	}
}
