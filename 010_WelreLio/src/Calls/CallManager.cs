/*
 * Tracks a client's call sessions by call ID, the pending peer connections by peer client ID, and
 * the time of the last call request sent to each peer. Sessions are registered with
 * AddCallSession. RemoveCallSession drops a session, and once no session with that device and user
 * remains, it detaches the peer from signaling and the mesh and disposes any pending connection.
 * GetCallSession and DeviceConnectionFailed create or rerun a pending connection through the same
 * analyze-then-relay sequence. Log text and the logger name are produced at run time by the
 * private helper L.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Core.Logging;
using WelreLio.Protocols;
using WelreLio.Protocols.Signaling;
using WelreLio.Protocols.V2;

namespace WelreLio.Calls
{
    /// <summary>
    /// Manages all active call sessions on the client
    /// </summary>
    public class CallManager
    {
        private readonly IDependencyResolver _dependencyResolver;
        private readonly SignalingClient _signalingClient;
        private readonly MeshConnectionManager _meshConnectionManager;
        
        // Store all active calls by call ID
        private readonly ConcurrentDictionary<Guid, CallSession> _activeCalls = new ConcurrentDictionary<Guid, CallSession>();
        
        // Pending connections by peer client id
        private readonly ConcurrentDictionary<string, PeerConnection> _connecteringPeers = new ConcurrentDictionary<string, PeerConnection>();
        
        // Time of the last call request per peer client id
        private readonly ConcurrentDictionary<string, DateTime> _pendingRequests = new ConcurrentDictionary<string, DateTime>();
        
        /// <summary>
        /// All three dependencies are stored as given; the resolver is used later to build new
        /// PeerConnection instances.
        /// </summary>
        public CallManager(IDependencyResolver dependencyResolver, SignalingClient signalingClient, MeshConnectionManager meshConnectionManager)
        {
            _dependencyResolver = dependencyResolver;
            _signalingClient = signalingClient;
            _meshConnectionManager = meshConnectionManager;
        }
        
        /// <summary>
        /// Add a call session
        /// </summary>
        public void AddCallSession(CallSession session)
        {
            // A session whose CallId is already present is not added, and the existing entry
            // stays.
            _activeCalls.TryAdd(session.CallId, session);
        }
        
        /// <summary>
        /// Remove a call session
        /// </summary>
        public void RemoveCallSession(CallSession session, bool abnormalEnd)
        {
            if (session == null)
            {
                _logger.Write(LogMessage.Create(L("aU0,7>-\u0011\t\u00018óéæøÞËÅÆÜ¸³îøñÃ\u0088\u0083\u0099iiMzrWOIL\u001F/>t5\u0017\u0005\u001C[^ëãçòÈÆÈ\u0096É«ë¶¶", "¯}\nüâÝoª}"), Array.Empty<object>()), 39);
                return;
            }
            
            // The out argument overwrites the parameter, so if the call ID was not registered,
            // session becomes null and the check below returns.
            _activeCalls.TryRemove(session.CallId, out session);
            if (session == null)
            {
                _logger.Write(LogMessage.Create(L("OJLrE_,\"}\u0019\u000E\u001A\nX?öêû÷äÆÚÔñ¢¤°¿º\u0094", "<xþRó\u009AÃtðü\u0089}sò\u007FÞ\u0095"), Array.Empty<object>()), 46);
                return;
            }
            
            // Runs after the removal, so a count of zero means the session just removed was the
            // last one matching this peer's device ID and user ID.
            if (GetDeviceCallSessions(session.CallDevice.Peer).Count() == 0)
            {
                // No call with this device is left
                _logger.Write(LogMessage.Create(L("¦\u009EnegqqA\rAU7:53~'\u001E\u0012\u0013ïÏý÷íÌ\u008BÔÖ²ç\u008C§½\u008A\u0084¸\u009C:'u%a\u000F\ndKZ4\u00040aB\u0012A\n", "%OÝ¢\u008FêÕ@Í"), 
                    new object[] { session.CallDevice.Id, session.CallDevice.FriendlyName }), 52);
                
                // End the session if it ended abnormally before connecting
                if (abnormalEnd && !session.CallDevice.IsConnectedInThisPeer)
                {
                    session.EndCallSession();
                }
                
                // Signaling removal comes before the mesh disconnect, and both happen only when no
                // session with the device is left.
                _signalingClient.RemovePeer(session.CallDevice.Peer);
                _meshConnectionManager.DisconnectPeer(session.CallDevice.Peer);
                
                // Also remove any pending outgoing connection
                if (_connecteringPeers.ContainsKey(session.CallDevice.Peer.ClientUid))
                {
                    PeerConnection call;
                    // TryRemove still decides, because the entry can disappear between ContainsKey
                    // and this call; only the instance actually removed is disposed.
                    if (_connecteringPeers.TryRemove(session.CallDevice.Peer.ClientUid, out call))
                    {
                        call.Dispose();
                        return;
                    }
                }
            }
            else
            {
                _logger.Write(LogMessage.Create(L("ÎéöêÈÆÈ\u0096ÿ¶ª»·§\u0095\u008F\u0085\u0094$m}k\0e\\TU-\u00035b\u007F\u001D]\tW¢ÜãòììÈ\u0089\u009Aºù²", "=ËP,¢ÒR"), 
                    new object[] { session.CallDevice.Id, session.CallDevice.FriendlyName }), 70);
            }
        }
        
        /// <summary>
        /// Get or create the pending connection for a device
        /// </summary>
        public PeerConnection GetCallSession(CallDevice device)
        {
            // When no pending connection exists for the client ID, a new one is resolved, set up
            // as incoming, analyzed and given a relay before it is stored.
            if (!_connecteringPeers.ContainsKey(device.Peer.ClientUid))
            {
                PeerConnection call = _dependencyResolver.Resolve<PeerConnection>();
                call.SetupIncommingCall(device);
                call.AnalyzeDevice();
                call.CreateOrJoinRelayConnection();
                _connecteringPeers.TryAdd(device.Peer.ClientUid, call);
            }
            // Returns whichever connection is stored under the client ID, which is the existing
            // one when TryAdd did not store the new one.
            return _connecteringPeers[device.Peer.ClientUid];
        }
        
        /// <summary>
        /// Get all call sessions with a peer
        /// </summary>
        public IEnumerable<CallSession> GetDeviceCallSessions(MeshPeerBase peer)
        {
            // Matches on device ID plus account user ID rather than client ID, and is evaluated
            // lazily against the live dictionary each time it is enumerated.
            return _activeCalls.Select(x => x.Value).Where(x => x.PeerDeviceId == peer.DeviceId && x.Context.Account.UserId == peer.UserId);
        }
        
        /// <summary>
        /// Handle a failed device connection
        /// </summary>
        public void DeviceConnectionFailed(CallDevice device)
        {
            // Does nothing when no pending connection exists; otherwise marks it failed and reruns
            // the analyze and relay steps used in GetCallSession.
            if (_connecteringPeers.ContainsKey(device.Peer.ClientUid))
            {
                PeerConnection call = _connecteringPeers[device.Peer.ClientUid];
                call.SetupFailed();
                call.AnalyzeDevice();
                call.CreateOrJoinRelayConnection();
            }
        }
        
        private static string L(string s, string key)
        {
            // Only the first four key characters are used, so a key shorter than four characters
            // throws. For example, if they sum to 300, the seed is 300.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] res = s.ToCharArray();
            for (int i = 0; i < res.Length; i++)
            {
                // The % binds before ^, so each character is XORed with (seed + 7i) mod 255. With
                // seed 300, position 0 uses 45 and position 1 uses 52.
                res[i] = (char)(res[i] ^ (seed + (i * 7)) % 255);
            }
            return new string(res);
        }
        
        /// <summary>
        /// Mark that a request has been sent
        /// </summary>
        public void TrackCallRequestAttempt(MeshPeerBase peer)
        {
            // Overwrites any earlier time for the same client ID, so only the latest attempt, in
            // UTC, is kept.
            _pendingRequests[peer.ClientUid] = DateTime.UtcNow;
        }
        
        /// <summary>
        /// Get the time of the last request sent to a peer
        /// </summary>
        public DateTime? GetPendingRequests(MeshPeerBase peer)
        {
            // Returns null when no request to this client ID has been tracked.
            if (_pendingRequests.ContainsKey(peer.ClientUid))
                return _pendingRequests[peer.ClientUid];
            return null;
        }
        
        /// <summary>
        /// The logger is created once, when the type is initialized, under a name that L builds.
        /// </summary>
        private static readonly WelreLio.Core.Logging.ILogger _logger = WelreLio.Core.Logging.LoggerFactory.CreateLogger(L("OJLrE_,\"}\u0019\u000E\u001A\nX?öêû÷äÆÚÔñ¢¤°¿º\u0094", "4öq~"));
    }
}
