// Gap: what the UI's start (015 Desktop/DesktopApp.cs StartAsync) asks of the searcher it resolves (WelreLio.ISearcher) before
// it opens the brains, declared by no version of the searcher or its contract: take the index store, tell whether the index
// is damaged, list the index backups (newest first when asked), restore one, and name the index folder. Written on
// Lucene.Net 4.8: the index is damaged when it has been written and Lucene's index check finds it unclean (one not yet
// committed is new, not damaged); a backup is a folder of the store's backup folder holding an index, and restoring it
// replaces the documents of this index with those of the backup.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Lucene.Net.Index;
using Lucene.Net.Store;

namespace WelreLio.Search.Indexing
{
    public partial class LuceneSearcher
    {
        WelreLio.Desktop.SearchIndexStore _store;

        public void Initialize(WelreLio.Desktop.SearchIndexStore store) => _store = store;

        public Task<bool> IsIndexDamagedAsync() => Task.Run(() =>
        {
            lock (_indexLock)
                return DirectoryReader.IndexExists(_indexWriter.Directory) && !new CheckIndex(_indexWriter.Directory).DoCheckIndex().Clean;
        });

        public Task<List<string>> GetBackupPathsAsync(bool newestFirst) => Task.Run(() =>
        {
            var folder = _store?.BackupFolder;
            if (folder == null || !System.IO.Directory.Exists(folder))
                return new List<string>();
            var backups = System.IO.Directory.GetDirectories(folder).OrderBy(path => Path.GetFileName(path)).ToList();
            if (newestFirst)
                backups.Reverse();
            return backups;
        });

        public Task<bool> TryRestoreBackupAsync(string backupPath) => Task.Run(() =>
        {
            try
            {
                using (var backup = FSDirectory.Open(backupPath))
                {
                    if (!DirectoryReader.IndexExists(backup))
                        return false;
                    lock (_indexLock)
                    {
                        _indexWriter.DeleteAll();
                        _indexWriter.AddIndexes(backup);
                        _indexWriter.Commit();
                    }
                }
                _searcherManager.MaybeRefresh();
                return true;
            }
            catch (IOException)
            {
                return false;
            }
        });

        public Task<string> GetIndexFolderAsync() => Task.FromResult(((FSDirectory)_indexWriter.Directory).Directory.FullName);
    }
}
