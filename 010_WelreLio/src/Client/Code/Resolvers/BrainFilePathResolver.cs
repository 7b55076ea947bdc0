/*
 * Flags lessons marked for file-path filling whose names have leading or trailing whitespace, logs
 * a warning and queues a resolution entry for a folder named by the trimmed name beside the
 * lesson's dependency path. Resolve itself renames and creates nothing. The entry carries a nested
 * process resolver whose Process step configures a container-supplied execution parameter and then
 * runs the process executor under a localized title and description.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Ixlerio;
using Ixlerio.Logging;
using WelreLio.Logging;
using WelreLio.Model;
using WelreLio.Model.Relations;
using WelreLio.Processes;
using WelreLio.Utilities;

namespace WelreLio.Client.Code.Resolvers
{
    internal sealed class BrainFilePathResolver : ResolverBase<Lesson>
    {
        private static readonly ILogger Log = LogProvider.GetLogger(FileStrings.BrainFilePathResolverLogger);

        private readonly IProcessExecutor _processExecutor;
        private readonly IBrainFileSystem _fileSystem;
        private readonly IDependencyResolver _container;
        private readonly IBrainFilePathResolverFactory _resolverFactory;

        public BrainFilePathResolver(IDependencyResolver container, IProcessExecutor processExecutor, IBrainFileSystem fileSystem, IBrainFilePathResolverFactory resolverFactory)
        {
            _processExecutor = processExecutor;
            _fileSystem = fileSystem;
            _container = container;
            _resolverFactory = resolverFactory;
        }

        public override void Resolve(IResolutionQueue queue, Lesson o)
        {
            // Lessons without this flag are skipped; with it, Name must be non-null, since Trim
            // would throw otherwise.
            if (o.IsFilePathFill)
            {
                string tr = o.Name.Trim();
                // True only when trimming changed the name: " Intro " becomes "Intro" and queues
                // an entry, while "Intro" queues nothing.
                if (o.Name != tr)
                {
                    Log.Warn(LogMessage.Format(FileStrings.NameWhitespaceWarning + o.Id
                                            + FileStrings.NameWhitespaceWarningName + o.Name));

                    // The folder path keeps the directory part of the lesson's dependency path, as
                    // resolved for the queue's brain, and joins the trimmed name onto it in place
                    // of the last segment.
                    string dirPath = PathUtils.Combine(Path.GetDirectoryName(_resolverFactory.GetObject(queue.Brain).DependencyLessonPath(o)), tr);
                    List<ResolutionInformation> processList = queue.ProcessList;

                    ResolutionInformation information = new ResolutionInformation();
                    information.ResolutionType = Localizer.GetText(FileStrings.FolderNameResolutionType, new string[] { o.Name });
                    information.ResolvedSubject = Localizer.GetText(FileStrings.FolderNameResolvedSubject, new string[] { o.Name, dirPath });

                    information.ReferenceSubject = o;

                    // The resolver receives the queue's ForceResolution value as its processes
                    // argument, plus the lesson id and the computed folder path.
                    information.RelationProperties = new FolderProcessResolver(_processExecutor, _container, queue.ForceResolution, o.Id, dirPath);
                    processList.Add(information);
                }
            }
        }

        private sealed class FolderProcessResolver : ProcessResolverBase
        {
            private readonly IProcessExecutor _processExecutor;
            private readonly IDependencyResolver _resolver;
            private readonly WelreLioProcesses _processes;
            private readonly Guid _lessonId;

            public override string ResolverDescription
            {
                get
                {
                    return Localizer.GetText(FileStrings.FolderNameResolverDescription, 0, false);
                }
            }

            private readonly string _path = "";

            public FolderProcessResolver(IProcessExecutor processExecutor, IDependencyResolver resolver, WelreLioProcesses processes, Guid lessonId, string path)
                : base(processExecutor)
            {
                _processExecutor = processExecutor;
                _resolver = resolver;
                _processes = processes;
                _lessonId = lessonId;
                _path = path;
            }

            protected override void Process()
            {
                // Each Process call resolves a fresh parameter object from the container and sets
                // processes, path with lesson id, and directory creation before execution starts.
                ExecutionParameter tt = _resolver.ResolveInterface<ExecutionParameter>();
                tt.SetProcesses(_processes);
                tt.SetPath(_path, _lessonId);
                tt.SetCreateDirOnDirPath(true);

                // The title and description are looked up from localized text at run time, not
                // stored on the resolver.
                _processExecutor.Execute(Localizer.GetText(FileStrings.FolderNameProcessTitle, 0, false), Localizer.GetText(FileStrings.FolderNameProcessDescription, 0, false));
            }
        }
    }
}
