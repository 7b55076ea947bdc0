/*
 * Manages one session's lifetime. The constructor builds the session content from the session id
 * and host context. Start starts storage, registers the origin name only for an Arguments
 * instance, and queues content for persisting when it is new. Dispose releases storage.
 * InitializeOriginName must run before Start for registration to happen, and before SetActionName,
 * which calls into OriginName without a null check.
 */
using System;
using WelreLio.Core.Hosting;
using WelreLio.Core.Origins;
using WelreLio.Core.Services;
using WelreLio.Diagnostics.Logging;
namespace WelreLio.Core
{
    public class CoreHost : IDisposable
    {
        private static readonly ILogger Log = LogManager.GetLogger(Unscramble("£\u0096cOfzKG\u001EtQ7)}\u0018\u0013\t\u0006\u0018)öêüêÁÄÚÜÓ\u00AD", "\raß©¥Í"));
        private readonly InstanceKind _instanceKind;
        private readonly OriginRegistry _originRegistry;
        private bool _initialized;
        private bool _stopped;
        public Guid SessionId => Session.Id;
        public CoreStorage Storage { get; }
        public OriginName OriginName { get; private set; }
        public SessionContent Content { get; private set; }
        public SessionInfo Session { get; private set; }
        public CoreHost(InstanceKind instanceKind, SessionInfo session, OriginRegistry originRegistry, HostContext hostContext, CoreStorage storage)
        {
            _instanceKind = instanceKind;
            Session = session;
            _originRegistry = originRegistry;
            Content = SessionContent.Create(session.Id, hostContext);
            Storage = storage;
        }
        
        public void InitializeOriginName(string name, params string[] args)
        {
            // Only the first name takes effect; later calls are ignored until ResetOriginName sets
            // it back to null.
            if (OriginName == null)
            {
                OriginName = new OriginName(name, args);
            }
        }
        
        public void SetActionName(string actionName, params string[] args)
        {
            OriginName.SetAction(actionName, args);
        }

        
        public void ResetOriginName()
        {
            OriginName = null;
        }
        public void Start()
        {
            // A second Start throws, so storage is started and content queued at most once per
            // host.
            if (_initialized)
            {
                throw new InvalidOperationException(Unscramble("Do{rL^\u0011[P+ =/B\u0008P5\u000CäåýºÕÚÎØÎ¥¨¦°\u008F\u0089Î\u0081\u0094e\u007F2qAT\u000ETP1/0<&F\u000F\u0011\u001Eì©óøóÈÅÇÎ¤¬á", "K-å¨\u0011\u0083Ú\t"));
            }
            _initialized = true;
            Storage.Start();
            if (OriginName != null && _instanceKind == InstanceKind.Arguments)
            {
                _originRegistry.Register(Session, OriginName);
            }
            // Content that is not new is not queued again for persistence.
            if (Content.IsNew())
            {
                ContentPersistence.Enqueue(new ContentPersistRequest(Content));
            }
        }
        private void Stop()
        {
            Log.Info(LogText.Format(Unscramble("", "") + $"{Content.Name}" + Unscramble("", "¢á\u00908S¹V\u0004\u0081¿>µTÃÀ|\u008BÖ") + global::System.Environment.StackTrace));
            
            // Once _stopped is set, further calls only log a warning and return.
            if (_stopped)
            {
                Log.Warning(LogText.Format(Unscramble("(\u0013\u0017îèúµÎÌÆÝÚÞ¥¦øû\u0083\u0085\u0082\u0092\u009Fbt4iME\\RZe.29\nI", "éyÇ@C\u008D\u0004")));
                return;
            }
            _stopped = true;
        }
        public void Dispose()
        {
            if (!_initialized)
            {
                Stop();
            }
            Storage.Dispose();
        }
        
        private static string Unscramble(string value, string key)
        {
            // The seed is the sum of the first four key characters, so the key needs at least four
            // characters. Each character is then XORed with (seed + 7*i) % 255, because % binds
            // tighter than ^.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
 
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + (i * 7)) % 255);
            }
            return new string(chars);
        }
    }
}
