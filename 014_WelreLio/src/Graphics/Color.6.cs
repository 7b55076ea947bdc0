namespace WelreLio.Graphics
{
    public partial struct Color {

        public static readonly Color
            /// <summary>
            /// Fully transparent white color, (A = 0, R = 255, G = 255, B = 255).
            /// </summary>
            Transparent		= FromArgb(0, 255, 255, 255),

            /// <summary>
            /// Opaque white color, (R = 255, G = 255, B = 255).
            /// </summary>
            White		= FromArgb(255, 255, 255, 255),

            /// <summary>
            /// Opaque black color, (R = 0, G = 0, B = 0).
            /// </summary>
            Black	    	= FromArgb(255, 0, 0, 0),

            /// <summary>
            /// Opaque light gray color, (R = 211, G = 211, B = 211).
            /// </summary>
            LightGray		= FromArgb(255, 211, 211, 211),

            /// <summary>
            /// Opaque light sky blue color, (R = 135, G = 206, B = 250).
            /// </summary>
            LightSkyBlue		= FromArgb(255, FromArgb(8900346)),

            /// <summary>
            /// Opaque lime green color, (R = 50, G = 205, B = 50).
            /// </summary>
            LimeGreen		= FromArgb(255, FromArgb(3329330)),

            /// <summary>
            /// Opaque yellow color, (R = 255, G = 255, B = 0).
            /// </summary>
            Yellow	= FromArgb(255, 255, 255, 0),

            /// <summary>
            /// Opaque blue color, (R = 0, G = 0, B = 255).
            /// </summary>
            Blue		= FromArgb(255, 0, 0, 255),

            /// <summary>
            /// Opaque red color, (R = 255, G = 0, B = 0).
            /// </summary>
            Red		= FromArgb(255, 255, 0, 0),

            /// <summary>
            /// Opaque magenta color, (R = 255, G = 0, B = 255).
            /// </summary>
            Magenta	    	= FromArgb(255, 255, 0, 255);


        public byte A
        {
            get => (byte)(_v >> (3 * 8));
        }

        public byte R
        {
            get => (byte)(_v >> (2 * 8));
        }

        public byte G
        {
            get => (byte)(_v >> (1 * 8));
        }

        public byte B
        {
            get => (byte)_v;
        }

        public int Brightness
        {
            get => (int)System.Math.Sqrt(System.Math.Pow(R, 2) * 0.241 + System.Math.Pow(G, 2) * 0.691 + System.Math.Pow(B, 2) * 0.068);
        }
    }
}
