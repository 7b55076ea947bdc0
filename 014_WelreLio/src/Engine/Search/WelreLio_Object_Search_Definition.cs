using CoreFx.System.Drawing;
using Rectangle = CoreFx.System.Drawing.Rectangle;
using System;

namespace WelreLio.Engine.Search
{
    /// <summary>
    /// Object search definitions.
    /// </summary>
    public struct WelreLio_Object_Search_Definition
    {
        /// <summary>
        /// Empty object search.
        /// </summary>
        public static readonly WelreLio_Object_Search_Definition Empty = new WelreLio_Object_Search_Definition();

        /// <summary>
        /// Gets a value indicating whether object search is valid or not.
        /// </summary>
        /// <value><c>true</c> if the object search is valid.</value>
        public bool Is_Valid
        {
            get
            {
                return Object_Type.Is_Set;
            }
        }

        public WelreLio.Types.WelreLio_Object_Type Object_Type { get; set; }

        public Rectangle Area { get; set; }

        public Guid Object_Guid { get; set; }

        public WelreLio_Screen_Position Position { get; set; }
    }
}
