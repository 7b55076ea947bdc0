using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using WelreLio.Client.Data;
using WelreLio.Client.Models;
using WelreLio.Core;
using WelreLio.Core.Cortex;
using WelreLio.Core.Models;
using WelreLio.Core.Models.Queue;
using WelreLio.Core.Results;
using WelreLio.Core.Services;
using WelreLio.Sys;
using WelreLio.Sys.Logging;

namespace WelreLio.Client
{
    /// <summary>
    /// Handles queued attachment tasks: attaches web resources to thoughts and fetches their content.
    /// </summary>
    public partial class LocalHostInfo
    {
        /// <summary>The log for this class.</summary>
        private static readonly ILogger Log = LogManager.GetLogger(Decode("JMIqH !!x\u001E\u0008\u0002\u0017\u0017ô©ÈüðÆîÞÏÑª¢µ¿\u0087\u009B", ":\u000Fu_%2&Õ?8\u008E$"));

        private static readonly string SectionMarker = Decode("", "");

        private static readonly string ValueMarker = Decode("´çóüÀ\u0095", "÷F\u008C½2ºÃ{qÍÀ");

        private static readonly string EndMarker = Decode("º¢üþÃÍ\u008E", "");

        /// <summary>
        /// The dependency resolver.
        /// </summary>
        private readonly IDependencyResolver dependencyResolver;

        /// <summary>
        /// The core blob store.
        /// </summary>
        private readonly ICoreBlobStore coreBlobStore;

        /// <summary>
        /// The data access.
        /// </summary>
        private readonly BrainDataAccess dataAccess;

        /// <summary>
        /// The core queue.
        /// </summary>
        private readonly ICoreQueue coreQueue;

        /// <summary>
        /// The cortex minder service.
        /// </summary>
        private readonly CortexMinder cortexMinder;

        /// <summary>
        /// The data connection manager.
        /// </summary>
        private readonly IClientDataConnectionManager dataConnectionManager;

        /// <summary>
        /// Initializes a new instance of the <see cref="LocalHostInfo" /> class.
        /// </summary>
        /// <param name="dependencyResolver">
        /// The dependency resolver.
        /// </param>
        /// <param name="coreBlobStore">
        /// The core blob store.
        /// </param>
        /// <param name="dataAccess">
        /// The data access.
        /// </param>
        /// <param name="coreQueue">
        /// The core queue.
        /// </param>
        /// <param name="cortexMinder">
        /// The cortex minder.
        /// </param>
        /// <param name="dataConnectionManager">
        /// The data connection manager.
        /// </param>
        public LocalHostInfo(IDependencyResolver dependencyResolver, ICoreBlobStore coreBlobStore, BrainDataAccess dataAccess, ICoreQueue coreQueue, CortexMinder cortexMinder, IClientDataConnectionManager dataConnectionManager)
        {
            this.dependencyResolver = dependencyResolver;
            this.coreBlobStore = coreBlobStore;
            this.dataAccess = dataAccess;
            this.coreQueue = coreQueue;
            this.cortexMinder = cortexMinder;
            this.dataConnectionManager = dataConnectionManager;

            this.coreQueue.Subscribe(new Action<AttachmentTask>(this.OnAttachmentTask));
        }

        /// <summary>
        /// Handles an attachment task taken from the queue.
        /// </summary>
        /// <param name="task">
        /// The attachment task.
        /// </param>
        private void OnAttachmentTask(AttachmentTask task)
        {
            BrainProvider brainProvider = this.dependencyResolver.Resolve<BrainProvider>();
            brainProvider.Initialize(new List<Guid>(task.Brain.BrainIds), task.Brain.UserId, ClientPlatform.Desktop, task.Brain.ServiceUrl, id => task.Brain.BrainKey, this.FindConnection);

            string contentUrl = UrlUtils.NormalizeUrl(task.Url);
            if (contentUrl == "")
            {
                return;
            }

            if (task.Kind != AttachmentKind.None)
            {
                using (BrainSession session = brainProvider.OpenSession(task.Brain.Id))
                {
                    string attachmentUrl = this.ResolveMindUrl(task.Url, task.Brain);
                    if (attachmentUrl == null)
                    {
                        attachmentUrl = WebHelper.GetFinalUrl(task.Url, 2000);
                    }

                    if (attachmentUrl == null)
                    {
                        attachmentUrl = contentUrl;
                    }

                    if (attachmentUrl != null)
                    {
                        ThoughtResult thoughtResult;
                        int attempts = 0;
                        do
                        {
                            if (attempts > 0)
                            {
                                Thread.Sleep(50);
                            }

                            thoughtResult = this.dataAccess.LoadThought(session.BrainId, task.ThoughtId);
                            attempts++;
                            if (thoughtResult.IsSuccess() && thoughtResult.Data.Attachments[0] != null)
                            {
                                break;
                            }
                        }
                        while (attempts < 5);

                        if (thoughtResult.IsSuccess() && thoughtResult.Data.Attachments[0] != null)
                        {
                            ThoughtResult attachResult;
                            if (task.Kind == AttachmentKind.Url)
                            {
                                attachResult = this.dataAccess.AddUrlAttachment(session, task.ThoughtId, attachmentUrl);
                            }
                            else
                            {
                                attachResult = this.dataAccess.AddFileAttachmentAsync(session, task.ThoughtId, attachmentUrl).Result;
                            }

                            if (attachResult != null && attachResult.IsSuccess())
                            {
                                session.Commit();
                            }
                        }
                        else
                        {
                            Log.Warn(LogFormatter.Format(Decode("æÆÇÙÙ§ê¢½«Æ\u008C\u0080\u008FbiyuzHY\u0014U#$5w8\n\u001ES", "") + task.ThoughtId + Decode("°õûÆÍÆÉ¤è»¾¸Ä\u008A\u0086\u008D`kg{xJ_\u0012]/\"=u2\u000C\u001EQ\u001D\u0007ïþà", "cjqQ\u0011¯")), 93);
                        }
                    }
                }
            }

            string filePath = this.cortexMinder.GetLocalFilePath(contentUrl);
            string contentPath = this.cortexMinder.GetLocalContentPath(contentUrl);
            if (!File.Exists(filePath) && !File.Exists(contentPath))
            {
                using (BrainSession session = brainProvider.OpenSession(task.Brain.Id))
                {
                    this.FetchContent(contentUrl, null);
                    session.ChangeTracker.MarkChanged(new Guid[] { task.ThoughtId });
                    session.Commit();
                }
            }
        }

        /// <summary>
        /// Queues a download of the content of a URL when it is not available locally.
        /// </summary>
        /// <param name="brain">
        /// Welrelio.
        /// </param>
        /// <param name="thoughtId">
        /// The thought ID.
        /// </param>
        /// <param name="url">
        /// The URL.
        /// </param>
        public void QueueDownload(BrainInfo brain, Guid thoughtId, string url)
        {
            if (!File.Exists(this.cortexMinder.GetLocalContentPath(url)))
            {
                AttachmentTask task = new AttachmentTask(brain, Decode("\\O69jxq", "^Þ»;l#") + url, thoughtId, AttachmentKind.None);
                this.coreQueue.Enqueue(task, false);
            }
        }

        /// <summary>
        /// Gets the key of a brain.
        /// </summary>
        /// <param name="brainId">
        /// Welrelio ID.
        /// </param>
        /// <returns>
        /// Welrelio key.
        /// </returns>
        private string GetBrainKey(Guid brainId)
        {
            return brainId.ToString();
        }

        /// <summary>
        /// Decodes a scrambled string.
        /// </summary>
        /// <param name="value">
        /// The scrambled value.
        /// </param>
        /// <param name="key">
        /// The key.
        /// </param>
        /// <returns>
        /// The decoded string.
        /// </returns>
        private static string Decode(string value, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
            {
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            }

            return new string(chars);
        }

        /// <summary>
        /// Finds the best connection to a brain, preferring higher access.
        /// </summary>
        /// <param name="userId">
        /// The user ID.
        /// </param>
        /// <param name="brainId">
        /// Welrelio ID.
        /// </param>
        /// <param name="brainIds">
        /// The other accepted brain IDs.
        /// </param>
        /// <returns>
        /// The connection, or null if none was found.
        /// </returns>
        private ConnectionInfo FindConnection(Guid userId, Guid brainId, List<Guid> brainIds)
        {
            BrainConnection best = null;
            using (ClientDataConnection connection = this.dataConnectionManager.OpenConnection())
            {
                foreach (BrainConnection candidate in connection.GetConnections(userId))
                {
                    if (candidate.BrainId == brainId || brainIds.Contains(candidate.BrainId))
                    {
                        if (candidate.Access == AccessLevel.Owner)
                        {
                            best = candidate;
                            break;
                        }

                        if (best == null)
                        {
                            best = candidate;
                        }
                        else if (best.Access == AccessLevel.Read && candidate.Access == AccessLevel.Write)
                        {
                            best = candidate;
                        }
                    }
                }
            }

            return best;
        }
    }
}
