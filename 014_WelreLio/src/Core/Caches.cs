/*
 * Holds one shared Cache instance for each of six entity types, created during static
 * initialization and reached by any caller through these static fields.
 */
using WelreLio.Caching;

namespace WelreLio.Core {
    public static class Caches {
        /// <summary>
        /// Each entity type gets its own Cache instance.
        /// </summary>
        public static Cache<Entities.Alpha> AlphaCache = new Cache<Entities.Alpha>();
        public static Cache<Entities.Beta> BetaCache = new Cache<Entities.Beta>();
        public static Cache<Entities.Gamma> GammaCache = new Cache<Entities.Gamma>();
        public static Cache<Entities.Delta> DeltaCache = new Cache<Entities.Delta>();
        public static Cache<Entities.Epsilon> EpsilonCache = new Cache<Entities.Epsilon>();
        public static Cache<Entities.Zeta> ZetaCache = new Cache<Entities.Zeta>();
    }
}
