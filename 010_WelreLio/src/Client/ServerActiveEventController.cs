/*
 * Filters server request events and passes them through a delay controller to an SSE listener that
 * registers accepted requests and starts listening for their events. ProcessEvent is the entry
 * point: while processing is paused it drops requests whose id cannot be parsed or whose
 * bucket/folder pair is in the paused list, and forwards the rest to the delay controller, which
 * later calls ProcessActualEvent. Pausing uses the disposable token from
 * PauseProcessingOfCurrentServerEvent: creating it pauses and records the key, and disposing it
 * resumes and removes the key.
 */
using System;
using System.Collections.Generic;
using WelreLio.Core;
using WelreLio.Threading;

namespace WelreLio.Client
{
    public class ServerActiveEventController : IFileSystemEventProcessor
    {
        #region classes

        public sealed class StoppedProcessingServerEventState : IDisposable
        {
            private readonly ServerActiveEventController _controller;
            private readonly Tuple<Guid, Guid> _eventKey;

            public StoppedProcessingServerEventState(ServerActiveEventController controller,
                Tuple<Guid, Guid> eventKey)
            {
                _controller = controller;
                _eventKey = eventKey;
                // Pausing starts in the constructor, so creating the token is itself the pause.
                controller.PauseProcessingOfServerEvent(eventKey);
            }

            public void Dispose()
            {
                // Each token should be disposed once, since every dispose resumes the delay
                // controller and removes one key.
                _controller.ResumeProcessingOfServerEvent(_eventKey);

            }
        }
        #endregion

        #region fields

        private readonly DelayBeforeProcessingController<RequestBackup> _delayLogic;
        private readonly IClientLogic _clientLogic;
        private readonly Lazy<ServerSseListener> _sseListener;
        /// <summary>
        /// Tuples compare by value, so Contains and Remove match any tuple with equal ids; a key
        /// paused twice stays listed until both tokens are disposed.
        /// </summary>
        private readonly List<Tuple<Guid, Guid>> _pausedEvents = new List<Tuple<Guid, Guid>>();

        public ServerActiveEventController(WelreLio.Core.IDependencyResolver
                resolver,
            IClientLogic clientLogic)
        {
            _clientLogic = clientLogic;

            // Resolution is deferred until the first processed event needs the listener.
            _sseListener =
                new Lazy<ServerSseListener>(() =>
                    resolver.Resolve<ServerSseListener>());

            _delayLogic =
                    new DelayBeforeProcessingController<RequestBackup>(1, ProcessActualEvent);
        }

        #endregion
        #region properties

        protected bool IsProcessingPaused
        { 
            get { return _delayLogic.IsPaused; } 
        }
        #endregion
        #region methods
        /// <summary>
        /// With the default null key, the delay controller pauses but no pair is recorded, so no
        /// events are filtered by key.
        /// </summary>
        public System.IDisposable PauseProcessingOfCurrentServerEvent(Tuple<Guid, Guid> eventKey = default)
        {
            return new StoppedProcessingServerEventState(this, eventKey);
        }

        protected void PauseProcessingOfServerEvent(Tuple<Guid, Guid> eventKey)
        {
            _delayLogic.PauseProcessingOfCurrentRequest();
            if (eventKey != null)
            {
                _pausedEvents.Add(eventKey);
            }
        }

        protected void ResumeProcessingOfServerEvent(Tuple<Guid, Guid> eventKey)
        {
            _delayLogic.ResumeProcessingOfCurrentRequest();
            if (eventKey != null)
            {
                _pausedEvents.Remove(eventKey);
            }
        }

        public void ProcessEvent(RequestBackup request)
        {
            if (IsProcessingPaused)
            {
                // While paused, an unparsable id is dropped rather than queued.
                if (!_clientLogic
                        .TryParseRequestId(
                            request.RequestId, out _, out _, out var cscEventId, out _, out var cscEvent))
                {
                    return;
                }

                // Only events whose (BucketId, FolderId) pair matches a paused key are dropped;
                // other folders still reach the delay controller.
                if (_pausedEvents.Contains(new Tuple<Guid, Guid>(cscEvent.BucketId, cscEvent.FolderId)
                    ))
                {
                    return;
                }
            }

            _delayLogic.ProcessEvent(request);
        }

        private void ProcessActualEvent(RequestBackup request)
        {
            if (!_clientLogic
                    .TryParseRequestId(
                        request.RequestId, out _, out _, out var eventId, out _, out var serverEvent))
            {
                return;
            }

            // Only accepted requests are registered before listening starts.
            if (request.State == ServerEventState.Accepted)
            {
                _sseListener.Value.RegisterRequest(request.RequestId);
            }

            _sseListener.Value.StartListeningEvent(eventId, ServerEventStatus.Sse.ActiveState.None,
                serverEvent);
        }

        #endregion
    }
}
