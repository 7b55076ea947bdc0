/*
 * Maps a Brain's access context to directories on disk and hands out BrainFilePathResolver
 * instances whose callbacks turn a source id into a folder path. A Brain directory comes from a
 * registered override when one exists, otherwise from the data root joined with the account key
 * and the brain key looked up through ClientLogic. ClientLogic and CoreSettings are resolved
 * lazily on first use, and the override dictionary is shared by every resolver this factory
 * creates.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using WelreLio.Client;
using WelreLio.Core;
using WelreLio.Core.FileSystem;
using BrainFilePathResolver = WelreLio.Core.IO.BrainFilePathResolver;

namespace WelreLio.Client
{
    public sealed class ClientBrainFilePathResolverFactory : IBrainFilePathResolverFactory {
        
        public static readonly string INBOX_ROOT_FOLDER_NAME = "BrainBox";
        public static readonly string OLD_INBOX_ROOT_FOLDER_NAME = "Inbox";
        
        /// <summary>
        /// Resolved on first .Value access rather than in the constructor, so the dependency
        /// resolver is not asked for these until a path is actually needed.
        /// </summary>
        private readonly Lazy<ClientLogic> clientLogic;
        private readonly Lazy<CoreSettings> coreSettings;

        // Special Brain directory paths that do not conform to the normal layout
        private readonly ConcurrentDictionary<Guid, string> specialBrainDirectoryPaths = new ConcurrentDictionary<Guid, string>();

        private readonly IDependencyResolver dependencyResolver;
        private readonly CoreConfiguration coreConfiguration;

        public ClientBrainFilePathResolverFactory(IDependencyResolver dependencyResolver, CoreConfiguration coreConfiguration) {
            this.dependencyResolver = dependencyResolver;
            this.coreConfiguration = coreConfiguration;

            this.clientLogic = new Lazy<ClientLogic>(() => dependencyResolver.Resolve<ClientLogic>());
            this.coreSettings = new Lazy<CoreSettings>(() => dependencyResolver.Resolve<CoreSettings>());
        }

        /// <summary>
        /// Use this to register a special directory path for welreLio Key.
        /// </summary>
        public void RegisterSpecialBrainDirectory(Guid brainId, string path) {
            // Overwrites any earlier path for the same id; later ResolveBrainDirectory calls
            // return it ahead of the brain key lookup.
            specialBrainDirectoryPaths[brainId] = path;
        }

        public string ResolveBrainDirectory(AccessContext accessContext) {
            // A user-set data directory wins; when that setting is null the configured default is
            // used.
            string brainDataRootPath = coreSettings.Value.UserBrainDataDirectory ?? coreConfiguration.BrainDataDirectory;

            // For a user meta brain the entry is rewritten on every call to root joined with the
            // account key, e.g. root/acct, replacing any path registered for that id.
            if(accessContext.IsUserMetaBrain) {
                specialBrainDirectoryPaths[accessContext.BrainId] = Path.Combine(brainDataRootPath, accessContext.AccountKey);
            }

            if(specialBrainDirectoryPaths.ContainsKey(accessContext.BrainId)) {
                return specialBrainDirectoryPaths[accessContext.BrainId];
            }

            string brainKey;
            // Normal layout is root/accountKey/brainKey, e.g. root "/data", account "acct" and key
            // "work" give "/data/acct/work".
            if(clientLogic.Value.TryGetBrainKey(accessContext.UserId, accessContext.BrainId, out brainKey)) {
                return Path.Combine(brainDataRootPath,
                    accessContext.AccountKey,
                    brainKey
                );
            }

            // With no override and no key found, callers get an exception rather than a null path.
            throw new Exception(string.Format("Failed to resolve Brain directory - failed to find key for Brain {0} and User {1}", accessContext.BrainId, accessContext.UserId));
        }

        public BrainFilePathResolver CreateWithAccessContext(AccessContext accessContext) {
            return new BrainFilePathResolver(
                sourceId => {
                    // Resolved inside the callback, so each lookup reads settings and overrides at
                    // call time rather than when the resolver was created.
                    string brainDirectory = ResolveBrainDirectory(accessContext);
                    if(accessContext.IsUserMetaBrain) {
                        // We know where Inbox files are located under in a UserMetaBrain - stored under a well-known and localization-free location
                        // In this case we are accessing an Inbox Thought - the directory has a well-known name
                        if(sourceId == UserMetaBrainHelper.GetInboxThoughtId(accessContext.UserId)) {
                            return Path.Combine(brainDirectory, INBOX_ROOT_FOLDER_NAME);
                        }

                        // A meta brain is only given the inbox source here; any other source id
                        // throws.
                        throw new Exception("Unexpected SourceId");
                    }
                    // Normal layout: one subfolder per source, named by the source id, under
                    // welrelio directory.
                    return Path.Combine(brainDirectory, sourceId.ToString());
                }
            );
        }

        /// <summary>
        /// Skips the account and key lookup entirely: each source maps to baseDirectory/sourceId.
        /// </summary>
        public BrainFilePathResolver CreateWithBaseDirectory(string baseDirectory) {
            return new BrainFilePathResolver(
                sourceId => Path.Combine(baseDirectory, sourceId.ToString())
            );
        }
    }
}
