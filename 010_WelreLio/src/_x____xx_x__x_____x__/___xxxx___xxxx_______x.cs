/*
 * Holds settings as plain get/set auto-properties: five boolean flags, a string, an entity query
 * and a sync job type. There is no logic, default or validation, so callers set and read each
 * value directly.
 */
namespace WelreLio._x____xx_x__x_____x__
{
	public class ___xxxx___xxxx_______x
	{
		public bool __xxxxx__x_xx_____xxxxxx
		{
			get;
			set;
		}
		public string _xx_x___x_x_xx___xxx__
		{
			get;
			set;
		}
		public bool _x__x_xxx__x_x__x_______
		{
			get;
			set;
		}
		public bool _x_xx_x_x_x_x_x_xxx_xx_
		{
			get;
			set;
		}
		public bool ___x__xx__xx____x_xx_xx_
		{
			get;
			set;
		}
		public WelreLio.Client.EntityQuery _xx___x_____x___x_x_x___
		{
			get;
			set;
		}
		public WelreLio.Client.SyncJobType ____x___x___xxx_xx_xxx__
		{
			get;
			set;
		}
		public bool ___x__x__xxxxxxxx____x__
		{
			get;
			set;
		}
	}
}
