/*
 * Holds five string settings, handed to the container setup and registered there as the shared
 * settings instance.
 */
namespace WelreLio.___xx_x_x_x_x__xx____x__
{
    public class ___x_xx_xxx_x_x_xx_x_
    {
        public string __x__x__xx___x__xxxxx { get; set; }

        public string _x___xx__x_xx_x_x { get; set; }

        public string _____x__x_x_xx_x_x_xx_x_ { get; set; }

        public string _x_xxxxxxxxx_xxx____xx__ { get; set; }

        public string __xxx_xx_xx__x_x_xxxxx_ { get; set; }
    }
}
