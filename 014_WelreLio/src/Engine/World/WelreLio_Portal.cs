/*
 * Portal sprite that counts its instances, adds itself to the registry's portal list on Register,
 * and must be set up by Initialize before Render. Initialize resets the sprite, logs its inputs,
 * keeps both the raw bounds and a zoom-adjusted copy, and takes the map's layers and tileset.
 * Render draws through the map's drawer with the raw bounds plus Zoom, in one pass or, when
 * animated, in separate back and front passes.
 */
using CoreFx.System.Drawing;
using System;
using WelreLio.Sys;

namespace WelreLio.Engine.World
{
    public sealed class WelreLio_Portal : WelreLio_Sprite
    {
        /// <summary>
        /// Shared by every portal; the constructor increments it and nothing here decrements it.
        /// </summary>
        public static int Instances = 0;

        /// <summary>
        /// _bounds is what Bounds returns and may be zoomed; _bounds_absolute keeps the unzoomed
        /// input that Render draws with.
        /// </summary>
        DrawingRectangle _bounds;
        DrawingRectangle _bounds_absolute;

        private float _animation_speed;

        public override void Register()
        {
            WelreLio_Registry.Portals.Add(this);
        }

        public WelreLio_Portal() : base()
        {
            Instances++;
        }

        public override DrawingRectangle Bounds
        {
            get
            {
                return _bounds;
            }
        }

        public void Initialize(WelreLio_Map map, DrawingRectangle bounds, float animationSpeed, float zoom = 0)
        {
            Reset();
            Log_Parameter(DecodeString("", "76,½1\u000FÎ¼w\u0016oü[\u007FAl"), bounds.X);
            Log_Parameter(DecodeString("", "Í«\u0097=\u0008²Í"), bounds.Y);
            Log_Parameter(DecodeString("", ":]-ù|\u00ADÌ"), bounds.Width);
            Log_Parameter(DecodeString("F^!=199\t\t]2äáèþé", ""), bounds.Height);
            Log_Parameter(DecodeString("", "\u0094z'3:I¿§É"), animationSpeed);
            Log_Parameter(DecodeString(")!11\u0001", ""), zoom);

            _bounds_absolute = bounds;

            _animation_speed = animationSpeed;

            Zoom = zoom;

            // A zoom of 0 means no scaling, so Bounds equals the input rectangle.
            if (Zoom == 0f)
            {
                _bounds = bounds;
            }
            else
            {
                _bounds = WelreLio_Zoom.Apply(bounds,
                    Zoom);
            }

            Parent_Map = map;

            // Render reads these fields and Parent_Map, so Initialize has to run first.
            Back_Layer = map.Back_Layer;
            Front_Layer = map.Front_Layer;
            Tileset = map.Tileset;
        }

        /// <summary>
        /// Called when [rendered].
        /// </summary>
        public sealed override void Render()
        {
            // Nothing to draw when both layers are empty.
            if (Front_Layer.Count == 0)
            {
                if (Back_Layer.Count == 0)
                {
                    return;
                }
            }

            // A zero or negative width or height skips drawing.
            if ((_bounds_absolute.Width <= 0 || _bounds_absolute.Height <= 0))
                return;

            if (Is_Animated == true)
            {
                Parent_Map.Draw.DrawSprite(Back_Layer, WelreLio_Layers.No_Front_Layer,
                    Tileset, _bounds_absolute, Zoom, _animation_speed, WelreLio_Draw_Mode.Normal, 0);

                // The front pass direction is sign(Current_Step) times the map direction: step -3
                // with direction 2 gives -2, and step 0 gives Idle with 0.
                Parent_Map.Draw.DrawSprite(WelreLio_Layers.No_Back_Layer, Front_Layer, Tileset,
                                    _bounds_absolute, Zoom, _animation_speed, (Current_Step == 0 ? WelreLio_Draw_Mode.Idle : WelreLio_Draw_Mode.Moving),
                                    Math.Sign(Current_Step)
                                    * Parent_Map.Get_Direction());

                return;
            }

            Parent_Map.Draw.DrawSprite(Back_Layer, Front_Layer, Tileset, _bounds_absolute, Zoom, _animation_speed, WelreLio_Draw_Mode.Normal, 0);

        }

        /// <summary>
        /// XORs character i with (seed + 7*i) % 255, where seed is the sum of the key's first four
        /// characters, so the key needs at least four characters.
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
