/*
 * Satisfies the client sync orchestrator interface with inert members: its four events are never
 * raised here, and both methods return immediately without using their arguments.
 */
using CalsaVia;

using Newtonsoft.Json;

using System;

namespace WelreLio.__xxx_x_xxxx_____x_xxx_._x_____xxx__x__x_x__x
{
    public sealed class _x_xx__x_x_x___xxxx_x_x_ : IClientSyncOrchestrator
    {
        public event EventHandler<_x___xx__x__x__x___xxxxx> ___xx______x__x____xx_xx;
        public event EventHandler<_x__xx_xxxx__x_x_> ___x_x_xxxxxxx_x_____x_x;
        public event EventHandler<_x__xx_xxxx__x_x_> _x_____xx_xxxxx_xx_xx_x;
        public event EventHandler<__x_x_xx_xxx_xxx___xx> ____x_x_xx_x__xxxx__x_x_;

        /// <summary>
        /// Neither evaluates the condition nor invokes the callback, so no Guid ever reaches the
        /// caller.
        /// </summary>
        public void _x_x_x_x____x__xx___xxx_(Func<bool> condition, Action<Guid> callback)
        {
        }

        /// <summary>
        /// Target, both flags and the optional id are all ignored.
        /// </summary>
        public void ___xx_xxxx__x_xxxx_____x(__xx___x_x____x_xx_xxx__ target,
            bool firstFlag, bool secondFlag,
            Guid? id = null)
        {
        }
    }
}
