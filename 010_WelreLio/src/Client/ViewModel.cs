/*
 * Loads a session's search results, attachments and content from files in a per-thinking-center
 * directory. It also forwards reads, writes and deletes of sessions and offline sessions to
 * __xxx_x___xx___xxxx_xx_x, passing ___x_x______x_x__x with each call. The read methods return the
 * Item of that call's result. EnsureOfflineSession combines LoadOfflineSession and
 * UpdateOfflineSession so that a source gets an offline session only when none is stored under its
 * id.
 */
using System;
using System.Collections.Generic;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Core.Model.Sessions;
using WelreLio.Core.Persistence;

namespace WelreLio.Client
{
    public partial class ViewModel
    {
        public delegate void UpdateTabBrainStatusHandler(BrainStatus Status);
        public delegate void UpdateTabNameHandler(string Name);

        /// <summary>
        /// Builds a Session from three files in the directory for ThinkingCenterId; SessionId is
        /// used only for the LocalPersistence, not to pick the files.
        /// </summary>
        public Session LoadLocalSession(Guid ThinkingCenterId, Guid SessionId)
        {
            Session s = new Session();
            var sessionDir = __xx______x_x____xx___x.GetSessionDirectory(ThinkingCenterId);
            var litePath = System.IO.Path.Combine(sessionDir, LocalFileNames.SearchResults);
            var attachmentsPath = System.IO.Path.Combine(sessionDir, LocalFileNames.Attachments);
            var contentPath = System.IO.Path.Combine(sessionDir, LocalFileNames.Content);
            s.LocalPersistence = new LocalPersistence(_x_xxx___xxx_xx_xx_x___.Id, __x__xx__x__x____xx_x_xx.CreatePathProvider(_x_xxx___xxx_xx_xx_x___.Id), SessionId, SessionId.ToString(), RestStatus.InProgress, true);
            // The results are added as one HashSet, so results equal under SearchResult's equality
            // collapse to one.
            s.SearchResults.Add(new HashSet<SearchResult>(SearchDatabaseService.ReadFromFile<SearchResult>(litePath)));
            foreach (var attachment in SearchDatabaseService.ReadFromFile<Attachment>(attachmentsPath)) s.Attachments.Add(attachment);
            foreach (var content in SearchDatabaseService.ReadFromFile<Content>(contentPath)) s.Content.Add(content);
            // Runs after LocalPersistence is assigned, because it reads ChronicleFilePath from it.
            _xxx_xxxx___xx__x_x__xx_.EnsureDirectoryExists(s.LocalPersistence.ChronicleFilePath, sessionDir);
            return s;
        }

        public SessionInfo ReadSession(Guid id) => __xxx_x___xx___xxxx_xx_x.ReadSession(___x_x______x_x__x, id).Item;
        public SessionInfo GetSessionByBrainId(Guid brainId, Guid id) => __xxx_x___xx___xxxx_xx_x.GetSessionByBrainId(___x_x______x_x__x, brainId, id).Item;

        public void CreateSession(SessionInfo session) => __xxx_x___xx___xxxx_xx_x.CreateSession(___x_x______x_x__x, session);
        public void DeleteSession(Guid sessionId) => __xxx_x___xx___xxxx_xx_x.DeleteSession(___x_x______x_x__x, sessionId);
        public OfflineSession LoadOfflineSession(Guid sessionId) => __xxx_x___xx___xxxx_xx_x.LoadOfflineSession(___x_x______x_x__x, sessionId).Item;

        public void UpdateOfflineSession(OfflineSession session) => __xxx_x___xx___xxxx_xx_x.UpdateOfflineSession(___x_x______x_x__x, session);
        public void DeleteOfflineSession(Guid sessionId) => __xxx_x___xx___xxxx_xx_x.DeleteOfflineSession(___x_x______x_x__x, sessionId);

        public void EnsureOfflineSession(OfflineSessions.Source source)
        {
            var session = LoadOfflineSession(OfflineSessions.GetId(___x_x______x_x__x, source));
            // A stored session is left untouched; only a missing one is created and saved.
            if (session is null)
            {
                session = OfflineSessions.Create(___x_x______x_x__x, source);
                UpdateOfflineSession(session);
            }
        }
    }
}
