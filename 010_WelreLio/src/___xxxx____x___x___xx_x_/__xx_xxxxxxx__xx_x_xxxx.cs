/*
 * Plain data holder of settable properties: five flags, a string, an entity query and a sync job
 * type, with no logic.
 */
namespace WelreLio.___xxxx____x___x___xx_x_;

public class __xx_xxxxxxx__xx_x_xxxx
{
	public bool __xx_x__xx_xx_xxxxxxxx_x { get; set; }

	public string _xx_x________xx_xxx__x { get; set; }

	public bool _xxxx_xx_x_____xx_xxxx_x { get; set; }

	public bool ___xx_x_x_xxx_x___x_ { get; set; }

	public bool _xx__xx___xx____xxxxxxx_ { get; set; }

	public WelreLio.Client.EntityQuery __x__x_x___xx_xx_xx { get; set; }

	public WelreLio.Client.SyncJobType _x__x_x_x____x_____x____ { get; set; }

	public bool _xxxxx__x_xxxx_xx__xx_ { get; set; }
}
