namespace WelreLio.___xx_xxx_________xx_x__
{
    public class _xx___xxx_xxxxx____xxxx_
    {
        /// <summary>
        /// Gets or sets the storage provider
        /// </summary>
        public string _xxx_x___xxxxx__xx_x____ { get; set; }

        /// <summary>
        /// Gets or sets the database username
        /// </summary>
        public string __x_____x_xx_x_x_x_xx__x { get; set; }

        /// <summary>
        /// Gets or sets the database password
        /// </summary>
        public string _xxx_x__x____xxx___xxx__ { get; set; }

        /// <summary>
        /// Gets or sets the database server
        /// </summary>
        public string __x__x__x_x_x_x_xxx_xx__ { get; set; }

        /// <summary>
        /// Gets or sets the database providers
        /// </summary>
        public string ____xx_x__xxx_x____xxxxx { get; set; }
    }
}
