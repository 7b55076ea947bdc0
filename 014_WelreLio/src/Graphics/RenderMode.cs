/*
 * Two render targets with explicit values: Screen at 0 and Offscreen at 1.
 */
namespace WelreLio.Graphics {
    public enum RenderMode {
        Screen = 0
        ,Offscreen = 1
    }
}
