// Gap: the types of the brain client's base ___x__x_x____xxxx__x_xxx that take the base itself, so they wait with it
// (BrainClientGaps.cs holds the others): its navigation history and the registry it registers with. Their behaviour is
// that of the readable versions (Client/WelreLioClient.cs's NavigationHistory, Client/BrainDataManager.cs's
// RegisterBrainContext/UnregisterBrainContext).
using System;
using System.Collections.Generic;

namespace WelreLio.___xxxx____x___x___xx_x_
{
    // NavigationHistory of the readable client: the thoughts the client went to, in order.
    public class _x_xx___xx___xxxx_xx_xxx
    {
        private readonly ___x__x_x____xxxx__x_xxx owner;
        private readonly List<Guid> thoughtIds = new List<Guid>();

        public _x_xx___xx___xxxx_xx_xxx(___x__x_x____xxxx__x_xxx owner)
        {
            this.owner = owner;
        }

        // Add: a thought gone to; going to the same thought again adds nothing.
        public void _x_xxxxx____x_xxx_x___x_(Guid thoughtId)
        {
            if (thoughtIds.Count > 0 && thoughtIds[thoughtIds.Count - 1] == thoughtId)
            {
                return;
            }

            thoughtIds.Add(thoughtId);
        }
    }

    // The registry of open brain contexts (RegisterBrainContext/UnregisterBrainContext of the readable BrainDataManager,
    // which keys them by their context id, here the base's InstanceId).
    public class ____xx_____x_x___xxx
    {
        private readonly System.Collections.Concurrent.ConcurrentDictionary<Guid, ___x__x_x____xxxx__x_xxx> contexts =
            new System.Collections.Concurrent.ConcurrentDictionary<Guid, ___x__x_x____xxxx__x_xxx>();

        // RegisterBrainContext
        public void _x_x__x__x___x_xx_xx_x_(___x__x_x____xxxx__x_xxx context)
        {
            contexts.TryAdd(context.InstanceId, context);
        }

        // UnregisterBrainContext; the readable one also makes a sync point for the last context of a brain when asked
        // (the second argument), which this family's contexts do not offer.
        public void _xxx__x_xx_xx_x___xxx_x_(___x__x_x____xxxx__x_xxx context, bool shouldCreateSyncPoint)
        {
            if (context == null)
            {
                return;
            }

            contexts.TryRemove(context.InstanceId, out _);
        }
    }
}
