/*
 * Implements IClientSyncOrchestrator without doing any syncing: its events are never raised, its
 * two void methods return immediately, and its three value-returning methods throw
 * NotImplementedException whenever they are called.
 */
using System;
using System.Collections.Generic;

using Ixlerio.___xx_xx_x___xxx_x_x_xx_____xx_xxx___.___xx_xx_xxxx___x_xx_;
using WelreLio._x_x_xx_x_____x______x_x.___xx_xx_xxxx___x_xx_;

namespace WelreLio.___xx__xxx____xx_xxx___.___xx_xx_xxxx___x_xx_
{
    public sealed class NullClientSyncOrchestrator
        : IClientSyncOrchestrator
    {
        /// <summary>
        /// None of the four events is raised in this class, so handlers attached to them never run.
        /// </summary>
        public event EventHandler<_xx_xxxxxx_xxxx_x_x_x_x> _xx_____x__x_xx_x__xxxx;
        public event EventHandler<______xx_x_xx_xxxxx> _____xx_xxx___xx_x__xxx_;
        public event EventHandler<______xx_x_xx_xxxxx> __xx___xxx___x_x______xx;
        public event EventHandler<___xxx___xxx_xx______x> _xx_x_xxx_x____xxxx_xx__;

        /// <summary>
        /// Neither delegate is used: canSync is never evaluated and onSynced is never invoked.
        /// </summary>
        public void _____xx___xxxx__x______x(Func<bool> canSync, Action<Guid> onSynced)
        {

        }

        public void _xxxx__x___x_x_xxx___(__xx_xx_xx____x_x_xxxx_ target, bool force, bool background, Guid? itemId = null)
        {

        }

        public bool __x_x_xxx___xxxxxx_x____(__xx_xx_xx____x_x_xxxx_ target)
        {
            // Callers get an exception here rather than a default value such as false.
            throw new NotImplementedException();
        }

        public _x___x__xx_x_xx_xx__x_ __x__xx_x____xx____xxx__(__xx_xx_xx____x_x_xxxx_ target)
        {
            throw new NotImplementedException();
        }

        public List<_xx__xxxx_x_x_x_x_x_x__> __xxx__x__xxxxxxxx_xxxx_()
        {
            throw new NotImplementedException();
        }
    }
}
