/*
 * Implements IClientSyncOrchestrator with empty method bodies, so calls change neither their
 * arguments nor the object's state, while its four events are declared for subscribers to attach
 * to.
 */
using System;

namespace WelreLio._xxxx__xxx_x___x__xx_xx.______x_____x_xx_x_
{
    // Synchronization.
    public sealed partial class StubClientSyncOrchestrator : IClientSyncOrchestrator
    {
        public event EventHandler<OrchestratorSyncStartedEventArgs>? _x_____xxxx__xxx____xxx;
        public event EventHandler<OrchestratorSyncEventArgs>? ___xx_____xxxxxxx__xxxxx;
        public event EventHandler<OrchestratorSyncEventArgs>? _xxx_xx__xx__x_xxxxxxx_x;
        public event EventHandler<OrchestratorSyncProgressEventArgs>? _x___xx_____xxx_________;

        /// <summary>
        /// Takes a condition and a Guid callback but neither evaluates the condition nor invokes
        /// the callback.
        /// </summary>
        public void __xx__x_x__x___xxx_xxx(
            Func<bool> condition,
            Action<Guid> callback)
        {
        }

        /// <summary>
        /// targetId defaults to null when omitted, and the request, both flags and targetId go
        /// unused.
        /// </summary>
        public void _x_xx_x_xx__xxx_xx___x_x(
            __xxx_x___x___xxx______ request,
            bool firstFlag,
            bool secondFlag,
            Guid? targetId = null)
        {
        }

        public StubClientSyncOrchestrator()
        {
        }
    }
}
