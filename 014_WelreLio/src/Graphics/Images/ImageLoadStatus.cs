/*
 * Two image load states with explicit values: Pending 0 and Loaded 1.
 */
namespace WelreLio.Graphics.Images {
    public enum ImageLoadStatus {
        Pending = 0
        ,Loaded = 1
    }
}
