/*
 * Watches sync work in the background and restarts or closes flows that have stalled. Start
 * launches one loop that, every five seconds until Terminate is called, checks each access
 * context's in-progress flow and, when enabled, each origin registration. A stalled local flow is
 * resumed unless its execution has failed five or more times; in that case a failure close
 * notification is published instead. The _recentReclaims map, used only from that loop, limits how
 * often such notifications repeat.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using WelreLio.Client.Model;
using WelreLio.Core;
using WelreLio.Core.Activity;
using WelreLio.Sys.Diagnostic;

namespace WelreLio.Client.Sync
{
    public sealed class SyncExecutionMonitor
    {
        private static readonly ILogger _logger = Log.For(DecryptString("\u0082µ\u0081©\u0080\u0098hf!UqMN\\Mn\u00147;?M+\u0004\u000C\u0010ÕôúøïÈÞÖÙ\u00A0¾", "\"7d\u0019ñÑÂ\u0010"));

        /// <summary>
        /// Minimum time without recorded activity on an access context before its flow counts as
        /// idle.
        /// </summary>
        private static readonly TimeSpan _idleTimeout = TimeSpan.FromMinutes(1);
        /// <summary>
        /// A local flow locked more recently than this is treated as still being worked on and is
        /// left alone.
        /// </summary>
        private static readonly TimeSpan _lockTimeout = TimeSpan.FromMinutes(5);
        /// <summary>
        /// Shorter lock window used for origin registrations, so origin flows are retried sooner
        /// than local ones.
        /// </summary>
        private static readonly TimeSpan _reclaimCooldown = TimeSpan.FromMinutes(1);
        private static readonly TimeSpan _pollCycle = TimeSpan.FromSeconds(5);
        /// <summary>
        /// Minimum gap between repeated close notifications for the same access context key.
        /// </summary>
        private static readonly TimeSpan _recoveryNotificationCooldown = TimeSpan.FromMinutes(2);

        private readonly IClientLogic _clientLogic;
        private readonly ClientStateProvider _stateProvider;
        private readonly ActivityTracker _activityTracker;
        private readonly IClientSyncOrchestrator _syncOrchestrator;
        private readonly ClientSyncSettings _syncSettings;
        private readonly SyncFlowRegistry _flowRegistry;
        private readonly DataExchangeChannelProvider _dataExchangeChannelProvider;
        /// <summary>
        /// Maps an access context key to the time its last close notification was published. Only
        /// contexts at or over the failure limit have entries.
        /// </summary>
        private readonly Dictionary<string, DateTime> _recentReclaims = new Dictionary<string, DateTime>();

        /// <summary>
        /// Set by the first Start and never cleared, so later Start calls do nothing, including
        /// after Terminate.
        /// </summary>
        private bool _running;
        /// <summary>
        /// Read by the loop between cycles and between contexts. Setting it stops work at the next
        /// check, not at once.
        /// </summary>
        private bool _terminated;

        public SyncExecutionMonitor(IClientLogic clientLogic, ClientStateProvider stateProvider, ActivityTracker activityTracker, IClientSyncOrchestrator syncOrchestrator, ClientSyncSettings syncSettings, SyncFlowRegistry flowRegistry, DataExchangeChannelProvider dataExchangeChannelProvider)
        {
            _clientLogic = clientLogic;
            _stateProvider = stateProvider;
            _activityTracker = activityTracker;
            _syncOrchestrator = syncOrchestrator;
            _syncSettings = syncSettings;
            _flowRegistry = flowRegistry;
            _dataExchangeChannelProvider = dataExchangeChannelProvider;
        }

        public void Terminate()
        {
            _terminated = true;
        }

        /// <summary>
        /// The launchRecoveryAllowed value from the first call is captured by the loop for its
        /// whole lifetime.
        /// </summary>
        public void Start(bool launchRecoveryAllowed)
        {
            if (_running)
            {
                return;
            }

            _running = true;

            Task.Run(delegate
            {
                while (!_terminated)
                {
                    // Any exception, for example from Single finding no matching execution or more
                    // than one, ends the current pass. The remaining contexts then wait for the
                    // next cycle.
                    try
                    {
                        CheckLocalExecutionStatus();

                        if (launchRecoveryAllowed)
                        {
                            CheckOriginExecutionStatus();
                        }
                    }
                    catch (Exception ex)
                    {
                        _logger.Error(LogMessage.Format(DecryptString("^ZJUGJ,#=z\u0002\t\u001A\u0011\u0015ð«åñÉËË\u0095Ì±¥²½¬\u0095\u0084\u009A\u009C#kdlp\u000B^MU!i2%?\u000C\u0002\0@¡", "") + ex, Array.Empty<object>()), 72);
                    }

                    // The sleep comes after the checks, so the first pass runs immediately.
                    Thread.Sleep(_pollCycle);
                }
            });
        }

        private void CheckLocalExecutionStatus()
        {
            // Filters are applied in order of cost: flow state, lock age, idle time, then endpoint
            // availability. A context must pass all of them before its execution is looked up.
            foreach (var accessContext in _clientLogic.AccessContexts)
            {
                if (_terminated)
                {
                    return;
                }

                var activeFlow = _stateProvider.GetSyncStates(accessContext).FirstOrDefault()?.ActiveFlow;

                if (activeFlow == null || activeFlow.Status != SyncFlowStatus.InProgress)
                {
                    continue;
                }

                var lastLock = _stateProvider.GetLastLockTime(accessContext);

                // A lock 3 minutes old is skipped, and one 6 minutes old lets the check continue.
                // A context that has never been locked also continues.
                if (lastLock.HasValue && (DateTime.UtcNow - lastLock < _lockTimeout))
                {
                    continue;
                }

                // The flow must also have been idle for at least one minute. Recent activity means
                // it is still progressing.
                if (DateTime.UtcNow - _activityTracker.GetLastActivityTime(accessContext) < _idleTimeout)
                {
                    continue;
                }

                if (!activeFlow.Endpoint.IsAvailable())
                {
                    continue;
                }

                var dataExchangeExecution = _clientLogic.Executions.Single(execution => execution.OriginId == accessContext.OriginId &&
                                                                                     execution.Hash == accessContext.Hash);
                
                // From five failures on, the flow is no longer resumed, and the client reports the
                // execution as closed with a failure outcome.
                if (dataExchangeExecution.FailedAttempts >= 5)
                {
                    if (_recentReclaims.ContainsKey(accessContext.Key))
                    {
                        // The first notification happens in the else branch when the entry is
                        // added. After that, with a notice at minute 0 and polls every 5 seconds,
                        // polls before minute 2 publish nothing and the first poll after minute 2
                        // publishes again and resets the time.
                        if (DateTime.UtcNow - _recentReclaims[accessContext.Key] > _recoveryNotificationCooldown)
                        {
                            _logger.Warn(LogMessage.Format(DecryptString(@"2cfc0fd7c9b83ed6a9f819e92)25a, 28a540f8c06f45e0f", "ïB\u009C 7\u000BKnn6") + accessContext.OriginId + DecryptString("", "") + accessContext.Hash, Array.Empty<object>()), 120);

                            _dataExchangeChannelProvider.Publish(ExecutionCloseNotification.Create(ExecutionCloseReason.Create(DecryptString("m<\"0t2\u0003\u0006\u0006\ríåõØÕÓÁæÅ\u00AD©", "®\u001A0E(újÁ\u0089ÊE"), 0, false),
                                                                                accessContext.OriginId, accessContext.Hash,
                                                                                ExecutionCloseNotification.CloseSource.Client, ExecutionOutcome.Failure));
                            _recentReclaims[accessContext.Key] = DateTime.UtcNow;
                        }
                    }
                    else
                    {
                        _logger.Warn(LogMessage.Format(DecryptString(@"6c26a, 3*2b8694f2→ 5.c737d71→4f41cb", "°*ÃÃ\u000C\u0007\u008BÚ") + accessContext.OriginId + DecryptString("^êê³ÏÒÍÝ\u0096", "") + accessContext.Hash, Array.Empty<object>()), 129);

                        _dataExchangeChannelProvider.Publish(ExecutionCloseNotification.Create(ExecutionCloseReason.Create(DecryptString(@"e24a, 41 → 527168137! → 6039a3.⌦", ""), 0, false),
                                                                                accessContext.OriginId, accessContext.Hash,
                                                                                ExecutionCloseNotification.CloseSource.Client, ExecutionOutcome.Failure));
                        _recentReclaims.Add(accessContext.Key, DateTime.UtcNow);
                    }
                }
                else
                {
                    // The failure count has dropped below the limit, so the throttle entry is
                    // cleared. A later failure streak then notifies immediately again.
                    if (_recentReclaims.ContainsKey(accessContext.Key))
                    {
                        _recentReclaims.Remove(accessContext.Key);
                    }

                    // Local resumes pass the ForceReclaim setting, while origin resumes always
                    // pass false.
                    _syncOrchestrator.ResumeFlow(activeFlow, true, _syncSettings.ForceReclaim, null);
                }
            }
        }

        /// <summary>
        /// Only the first four characters of key are read. Their sum, as a char, is the start value
        /// k. Because % binds tighter than ^, each character i is XORed with (k + 7i) mod 255. With
        /// k = 100, characters 0, 1 and 2 use 100, 107 and 114.
        /// </summary>
        private static string DecryptString(string enc, string key)
        {
            var k = (char)(key[0] + key[1] + key[2] + key[3]);
            var s = enc.ToCharArray();
            for (var i = 0; i < s.Length; i++)
            {
                s[i] = (char)(s[i] ^ (k + i * 7) % 255);
            }
            return new string(s);
        }

        private void CheckOriginExecutionStatus()
        {
            // Only enabled registrations with the Origin role are considered. Unlike the local
            // check, there is no idle or failure-count test here, just lock age and endpoint
            // availability.
            foreach (var registration in _clientLogic.Registrations.Where(registration => registration.Role == ExecutionRole.Origin &&
                                                                                          registration.IsEnabled))
            {
                if (_terminated)
                {
                    return;
                }

                var flow = _flowRegistry.GetFlow(registration.FlowId);
                var lastLock = _stateProvider.GetLastLockTime(flow.AccessContext);
                if (lastLock.HasValue && (DateTime.UtcNow - lastLock.GetValueOrDefault()) < _reclaimCooldown)
                {
                    continue;
                }

                if (flow.Endpoint.IsAvailable())
                {
                    _syncOrchestrator.ResumeFlow(flow, true, false, null);
                }
            }
        }
    }
}
