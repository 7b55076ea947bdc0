namespace WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xxxx___xxxxxxxx_xxxx_
{
    /// <summary>
    /// Class ArrowDetails
    /// </summary>
    public class ArrowDetails
    {
        #region Fields
        /// <summary>
        /// Gets or sets the arrow_ id.
        /// </summary>
        /// <value>The arrow_ id.</value>
        public System.Guid ArrowId { get; set; }
        /// <summary>
        /// Gets or sets the child_ id.
        /// </summary>
        /// <value>The child_ id.</value>
        public System.Guid ChildId { get; set; }
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the color.
        /// </summary>
        /// <value>The color.</value>
        public __xx___xx__xxx_x_x_x_x_x Color { get; set; }
        #endregion Fields
    }
}
