/*
 * Holds five string settings, which are registered as one shared instance in the container.
 */
namespace WelreLio._xxxx__x__xxx_xx_xx_x_x_
{
    public class CoreSettings
    {

        public string Value1 { get; set; }

        public string Value2 { get; set; }

        public string Value3 { get; set; }

        public string Value4 { get; set; }

        public string Value5 { get; set; }
    }
}
