/*
 * Caches up to 15 service status objects in an MruCache, keyed by the pair of service id and
 * source brain agent id. GetServiceStatus returns the cached status or, on a miss, creates one
 * through the resolver, initializes it for the agent and adds it. When the cache removes or
 * replaces an entry, the subscribed handler disables that status.
 */
using System;
using WelreLio.Core;
using WelreLio.Services;
using WelreLio.Sys;

namespace WelreLio.Desktop
{
    public class ServiceStatusCache
    {
        private const int MAX_SERVICE_COUNT = 15;
        private readonly IDependencyResolver dependencyResolver;

        /// <summary>
        /// Tuple keys compare by value, so the same id pair finds the same entry.
        /// </summary>
        private MruCache<Tuple<Guid, Guid>, IServiceStatus> serviceStatuses
            = new MruCache<Tuple<Guid, Guid>, IServiceStatus>(MAX_SERVICE_COUNT, false);

        public ServiceStatusCache(IDependencyResolver dependencyResolver)
        {
            this.dependencyResolver = dependencyResolver;
            serviceStatuses.AHRemovedOrUpdatedEvent += ServicesStatus_AHRemovedOrUpdatedEvent;
        }

        public void Clear()
        {
            serviceStatuses.Clear();
        }

        /// <summary>
        /// The cast holds for entries added here, since TryCreateStatus creates every one as
        /// ServiceStatus; a status pushed out or replaced is switched off.
        /// </summary>
        private void ServicesStatus_AHRemovedOrUpdatedEvent(object sender, IServiceStatus e)
        {
            ((ServiceStatus)e).Enable(false);
        }

        private bool TryCreateStatus(IServiceAgent agent, out IServiceStatus status)
        {
            if (agent is not null)
            {
                // A fresh status comes from the resolver and is bound to the agent before it is
                // cached.
                status = dependencyResolver.Resolve<ServiceStatus>();
                ((ServiceStatus)status).Initialize(agent, null, false);

                return true;
            }

            status = default;
            return false;
        }

        public IServiceStatus GetServiceStatus(IServiceAgent agent)
        {
            var sourceBrainAgentId = agent.Source.BrainAgentId;
            var cachedKey = new Tuple<Guid, Guid>(agent.ServiceId, sourceBrainAgentId);
            var icachedservice = serviceStatuses.Get(cachedKey);

            if (icachedservice is null)
            {
                if (TryCreateStatus(agent, out icachedservice))
                {
                    serviceStatuses.Add(cachedKey, icachedservice);
                }
                else
                {
                    // Null is returned only when no status could be created for the agent.
                    return null;
                }

            }

            return icachedservice;
        }
        public void RemoveServiceStatus(IServiceStatus status)
        {
            if (status == null)
            {
                return;
            }
            // Removal goes by the value; a null status is ignored above.
            serviceStatuses.RemoveValue(status);
        }

    }
}
