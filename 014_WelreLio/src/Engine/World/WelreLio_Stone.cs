/*
 * Text sprite that counts its instances, joins the registry's stone list on Register, and must be
 * set up by Initialize before Render. Initialize measures the text with the map's drawer to size
 * its bounds, zooms them when zoom is not 0, and takes the map's layers and tileset. Render then
 * draws the stored text on the back layer.
 */
using CoreFx.System.Drawing;
using WelreLio.Sys;

namespace WelreLio.Engine.World
{
    public sealed class WelreLio_Stone : WelreLio_Sprite
    {
        public static int Instances = 0;

        DrawingRectangle _bounds;
        private DrawingPoint _location;

        private string _font_name;

        private float _font_size;

        private string _text;

        public override void Register()
        {
            WelreLio_Registry.Stones.Add(this);
        }

        public WelreLio_Stone() : base()
        {
            Instances++;
        }

        public sealed override DrawingRectangle Bounds
        {
            get
            {
                return _bounds;
            }
        }


        public void Initialize(WelreLio_Map map, DrawingPoint location, string fontName, 
            float fontSize, string text, float zoom)
        {
            Reset();
            Log_Parameter(DecodeString("LHMTH*%?v\u0007", ""), location.X);
            Log_Parameter(DecodeString("öÎËÎÂÔ«¥ü\u0080", "èØ\u000CÌ+"), location.Y);
            Log_Parameter(DecodeString("02\n\u001F!\u0010úâ", ""), fontSize);
            Log_Parameter(DecodeString("37\u0007\u000B\u000B", "\u001E4\u0083|"), zoom);

            _location = location;

            _font_name = fontName;

            _font_size = fontSize;

            _text = text;


            // The bounds are built from the location and this measurement, so they depend on the
            // font name and size as well as the text.
            Rectangle textSize = map.Draw.MeasureText(text,
                fontName, fontSize);


            _bounds = new DrawingRectangle(location, textSize);

            // Resize Stone.
            if (zoom != 0)
            {
                // Unlike Portal, Stone keeps only the zoomed bounds; a zoom of 0 leaves them as
                // measured.
                _bounds = WelreLio_Zoom.Apply(_bounds,
                    zoom);
            }


            Zoom = zoom;




            Parent_Map = map;

            Back_Layer = map.Back_Layer;
            Front_Layer = map.Front_Layer;
            Tileset = map.Tileset;
        }

        /// <summary>
        /// Called when [rendered].
        /// </summary>
        public override void Render()
        {
            // If the font size is not positive or there is no text
            // exit method.
            if (_font_size <= 0 || _text == null || _text == "")
                return;

            // Drawing uses the stored unzoomed location plus Zoom, not Bounds, and only the back
            // layer.
            Parent_Map.Draw.DrawText(Back_Layer, _text,
                    _font_name, _font_size, _location, Zoom);

        }

        /// <summary>
        /// Uses the same XOR scheme as Portal: seed is the sum of the key's first four characters,
        /// and character i is XORed with (seed + 7*i) % 255.
        /// </summary>
        private static string DecodeString(string value, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);

            char[] chars = value.ToCharArray();

            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255));
            }

            return new string(chars);
        }
    }
}
