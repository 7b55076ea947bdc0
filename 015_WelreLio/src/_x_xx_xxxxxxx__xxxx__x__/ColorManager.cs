/*
 * Keeps up to 15 node color palettes in a cache keyed by a pair of Guids taken from each node, and
 * builds a palette through the dependency resolver on a miss. GetPalette looks the key up, creates
 * and stores a palette when the lookup yields null, and returns it. InvalidatePalette hands a
 * palette back to the cache for removal. The constructor subscribes OnPaletteRemoved to the
 * cache's event, so each palette passed through that event gets a call with false.
 */
namespace WelreLio._x_xx_xxxxxxx__xxxx__x__
{
    public class ColorManager
    {
        const int CacheSize = 15;
        readonly WelreLio.Core.IDependencyResolver dependencyResolver;

        WelreLio._x_x_x_xx____xx__x_xx___.__x_______x___x__<System.Tuple<System.Guid, System.Guid>, WelreLio.__xxx_x_xxxx_____x_xxx_.__xxx_xx___x_xxxx> colorPalettesCache = new WelreLio._x_x_x_xx____xx__x_xx___.__x_______x___x__<System.Tuple<System.Guid, System.Guid>, WelreLio.__xxx_x_xxxx_____x_xxx_.__xxx_xx___x_xxxx>(CacheSize, false);

        public ColorManager(WelreLio.Core.IDependencyResolver dependencyResolver)
        {
            this.dependencyResolver = dependencyResolver;

            this.colorPalettesCache._x__xx_x__x_x__x__x__xx_ += this.OnPaletteRemoved;
        }

        public void ClearCache()
        {
            colorPalettesCache._x_x__x__xx__x_x____x__();
        }

        void OnPaletteRemoved(object sender, WelreLio.__xxx_x_xxxx_____x_xxx_.__xxx_xx___x_xxxx palette)
        {
            ((WelreLio.__xxx_x_xxxx_____x_xxx_._x_xx___xxxx__xx__xxxx_)palette)._x__xxx_xxx_xxxxxxxxx_x(false);
        }

        /// <summary>
        /// Returns false with a null palette for a null node; otherwise it always returns true with
        /// a newly resolved palette, initialized from the node, a null string and false.
        /// </summary>
        bool TryCreatePalette(WelreLio.__xxx_x_xxxx_____x_xxx_.__xx___x_x____x_xx_xxx__ node, out WelreLio.__xxx_x_xxxx_____x_xxx_.__xxx_xx___x_xxxx palette)
        {
            if (node != null)
            {
                palette = (WelreLio.__xxx_x_xxxx_____x_xxx_.__xxx_xx___x_xxxx)(object) this.dependencyResolver.______xxx_xxxx__xx_x_xx_<WelreLio.__xxx_x_xxxx_____x_xxx_._x_xx___xxxx__xx__xxxx_>();
                ((WelreLio.__xxx_x_xxxx_____x_xxx_._x_xx___xxxx__xx__xxxx_)palette).__xx__x__xxx_x_x_x_xx(node, (string)null, false);
                return true;
            }
            else
            {
                palette = null;
                return false;
            }
        }

        ///<summary>Get the color palette of node.</summary>
        public WelreLio.__xxx_x_xxxx_____x_xxx_.__xxx_xx___x_xxxx GetPalette(WelreLio.__xxx_x_xxxx_____x_xxx_.__xx___x_x____x_xx_xxx__ node)
        {
            // node must not be null, because it is dereferenced here. Tuple equality compares both
            // Guids by value, so two nodes that share both values share one cache entry.
            var nodeTypeId = node._xx_x_xx_x_x____xx__x___._x__x___xx_x_x__x__xx__;
            var key = new System.Tuple<System.Guid, System.Guid>(node._x_xx_xxx_xx_xxx__xxxxx, nodeTypeId);

            var palette = colorPalettesCache._x__x_xx__xxx_xx_x_x_(key);
            if (palette == null)
            {
                if (TryCreatePalette(node, out palette))
                {
                    colorPalettesCache._xx_x_x___x_x__x_xx_xx_x(key, palette);
                }
                else { return null; }
            }
            return palette;
        }

        ///<summary>Invalidate the color palette for a node.</summary>
        public void InvalidatePalette(WelreLio.__xxx_x_xxxx_____x_xxx_.__xxx_xx___x_xxxx palette)
        {
            if (palette == null)
                return;

            colorPalettesCache.___x_xx__x__xxx_x___xx(palette);
        }
    }
}
