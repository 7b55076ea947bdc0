/*
 * Keeps document viewers for attachment entries in a keyed cache, so repeated requests for the
 * same entry and owner reuse one viewer. GetViewer builds a key from two Guids and looks it up. On
 * a miss it resolves a new viewer through the dependency resolver, initializes it with the entry
 * and stores it. When the cache drops a viewer, the removal handler casts it back to the concrete
 * viewer type and calls a method on it with false. ReleaseViewer and Clear pass removals on to the
 * cache.
 */
using System;
using WelreLio.__xxx_x__xxx_x____x_x___;
using WelreLio.__xxxxxx_x_x___x_xx___x;
using WelreLio._x_xx__xx_____xxx___x__x;


namespace WelreLio.___xxxxx___x____x_______
{
    /// <summary>
    ///     This class should not have access to Xwt directly
    /// </summary>
    public class AttachmentViewerCache
    {
        private const int CacheSize = 10 + 5;

        private readonly IDependencyResolver _resolver;

        /// <summary>
        /// Tuple&lt;Guid, Guid&gt; compares by value, so two separately built keys with the same
        /// entry Guid and owner Guid find the same viewer.
        /// </summary>
        private readonly _x_x__xxxx__x_x__x_x____<Tuple<Guid, Guid>, __x_xx_x______x__x_x__x_>
            _viewers = new(CacheSize, false);

        public AttachmentViewerCache(IDependencyResolver resolver)
        {
            _resolver = resolver;
            // Subscribed in the constructor, before any viewer can be stored.
            _viewers.___xxx_xxx__x___xxxxx_x_ += OnViewerRemoved;
        }

        public void Clear()
        {
            _viewers._x__xx__xx__x_x_xxx_xxx_();
        }

        /// <summary>
        /// The cast holds because the only viewers stored come from TryCreateViewer, and it only
        /// creates the concrete document viewer type.
        /// </summary>
        private void OnViewerRemoved(object sender,
            __x_xx_x______x__x_x__x_ viewer)
        {
            ((_xx_x___xx_xx____xx_xxx_)viewer)._x_xxxxxxx_xx_x____xx___(false);
        }

        private bool TryCreateViewer(_xx__xxx__xx_____xxxxx entry,
            out __x_xx_x______x__x_x__x_ viewer)
        {
            if (entry is not null)
            {
                var documentViewer =
                    _resolver._xx__xxx____x__x___x_x<_xx_x___xx_xx____xx_xxx_>();
                viewer = documentViewer;
                documentViewer.__x__xx_xx_x_x_x_xx_x_(entry, null, false);
                return true;
            }

            viewer = null;
            return false;
        }


        public __x_xx_x______x__x_x__x_ GetViewer(_xx__xxx__xx_____xxxxx entry)
        {
            var ownerId = entry.___x__x___x_xxxxxx_x__x_._x___xx_x_x___xx_x__x_x_;
            var key = new Tuple<Guid, Guid>(entry.___x__x_xxx__xx_x__xxxx_,
                ownerId);
            var viewer = _viewers._x___xxx_____x___xxxx__(key);
            if (viewer is null)
                if (TryCreateViewer(entry, out viewer))
                {
                    // The new viewer is stored under the key before it is returned, so the next
                    // call with the same entry and owner hits the cache.
                    _viewers._xx___xxx__xxx___xx_x__(key, viewer);
                }
                else
                {
                    return null;
                }

            return viewer;
        }

        public void ReleaseViewer(__x_xx_x______x__x_x__x_ viewer)
        {
            if (viewer is null) return;
            _viewers.__x_xx__x_xx_xx__xxxx__x(viewer);
        }
    }
}
