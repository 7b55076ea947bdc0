/*
 * Transform modes Normal, Reverse and Cycle; drawing calls take one together with an angle.
 */
using WelreLio;
using WelreLio.Graphics.Images;
using WelreLio.Graphics;



namespace WelreLio.Graphics {
    public enum TransformMode {
        Normal = 0
        ,Reverse = 1
        ,Cycle = 2
    }
}
