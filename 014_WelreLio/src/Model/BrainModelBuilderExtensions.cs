/*
 * Holds one shared TypeToken for each of six ModelTypes kinds, created once by static initializers
 * before first use, so callers can reuse these tokens instead of building their own.
 */
using System.Linq.Expressions;
using WelreLio.Common;

namespace WelreLio.Model {
    public static class BrainModelBuilderExtensions {
        /// <summary>
        /// Each token is typed by its own kind, so the compiler keeps them apart.
        /// </summary>
        public static TypeToken<ModelTypes.KindA> KindAToken = new TypeToken<ModelTypes.KindA>();
        public static TypeToken<ModelTypes.KindB> KindBToken = new TypeToken<ModelTypes.KindB>();
        public static TypeToken<ModelTypes.KindC> KindCToken = new TypeToken<ModelTypes.KindC>();
        public static TypeToken<ModelTypes.KindD> KindDToken = new TypeToken<ModelTypes.KindD>();
        public static TypeToken<ModelTypes.KindE> KindEToken = new TypeToken<ModelTypes.KindE>();
        public static TypeToken<ModelTypes.KindF> KindFToken = new TypeToken<ModelTypes.KindF>();
    }
}
