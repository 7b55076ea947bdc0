using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio.Core.Model;

// Gaps of the brain folder export (010 Client/Export/BrainFolderExporter.cs): the brain's data, its
// attachment store, the export progress and the file helpers it calls, declared nowhere in the tree.
namespace WelreLio.Core.Model.Data
{
    /// <summary>The thoughts, links and attachments of one brain, as the exporter walks them.</summary>
    public class BrainData
    {
        public List<Thought> Thoughts { get; } = new List<Thought>();
        public List<Link> Links { get; } = new List<Link>();
        public List<Attachment> Attachments { get; } = new List<Attachment>();
    }

    /// <summary>Where an attachment's file, folder or address is.</summary>
    public class AttachmentInfo
    {
        public AttachmentType Type { get; set; }
        public string FullPath { get; set; }
        public string FileName { get; set; }
        public string Url { get; set; }
    }

    /// <summary>An attachment's content opened for reading; Exists is false when its file is missing.</summary>
    public sealed class AttachmentReadStream : IDisposable
    {
        public AttachmentReadStream(Stream stream) { Stream = stream; }
        public bool Exists => Stream != null;
        public Stream Stream { get; }
        public void Dispose() => Stream?.Dispose();
    }

    /// <summary>The notes of one thought, exported with the folder its resources go to.</summary>
    public class DatabaseExport
    {
        public Guid ThoughtId { get; set; }
        public string Notes { get; set; }
        public string ResourceFolderName { get; set; }
    }

    /// <summary>
    /// The attachments of a brain: internal files and folders stand under the brain's attachments
    /// folder, in a folder per owning thought; links point at their location.
    /// </summary>
    public class AttachmentStore
    {
        private readonly string _attachmentsFolder;
        private readonly Dictionary<Guid, Attachment> _attachments;

        public AttachmentStore(string attachmentsFolder, IEnumerable<Attachment> attachments)
        {
            _attachmentsFolder = attachmentsFolder;
            _attachments = attachments.ToDictionary(attachment => attachment.Id);
        }

        public Attachment GetAttachment(Guid id) => _attachments[id];

        public AttachmentInfo GetInfo(Attachment attachment)
        {
            var info = new AttachmentInfo { Type = attachment.Type };
            switch (attachment.Type)
            {
                case AttachmentType.Url:
                    info.Url = attachment.Location;
                    info.FileName = attachment.Name;
                    break;
                case AttachmentType.FileLink:
                case AttachmentType.FolderLink:
                    info.FullPath = attachment.Location;
                    info.FileName = Path.GetFileName(attachment.Location.TrimEnd('/', '\\'));
                    break;
                default:
                    info.FullPath = Path.Combine(_attachmentsFolder, attachment.SourceId.ToString(), attachment.Location);
                    info.FileName = Path.GetFileName(attachment.Location);
                    break;
            }
            return info;
        }

        public AttachmentReadStream OpenRead(Guid id)
        {
            var info = GetInfo(GetAttachment(id));
            return new AttachmentReadStream(File.Exists(info.FullPath) ? File.OpenRead(info.FullPath) : null);
        }

        /// <summary>The newest notes of a thought; the flags are taken as the callers pass them.</summary>
        public DatabaseExport ExportNotes(Guid thoughtId, Attachment.ExportMode mode, bool includeTitle, bool relativeResources, bool inlineImages, string resourceFolderName)
        {
            var notes = _attachments.Values
                .Where(attachment => attachment.SourceId == thoughtId && attachment.IsMarkdownText)
                .OrderByDescending(attachment => attachment.ModificationDateTime)
                .FirstOrDefault();
            string text = "";
            if (notes != null)
                using (var stream = OpenRead(notes.Id))
                    if (stream.Exists)
                        using (var reader = new StreamReader(stream.Stream))
                            text = reader.ReadToEnd();
            return new DatabaseExport { ThoughtId = thoughtId, Notes = text, ResourceFolderName = resourceFolderName };
        }
    }

    public enum ProgressPhase
    {
        Export,
        Thoughts,
        Links,
    }

    /// <summary>The state of a running export, handed to the reporter on each step.</summary>
    public class ProgressInfo
    {
        public ProgressPhase Operation { get; set; }
        public ProgressPhase Phase { get; set; }
        public string Message { get; set; }
        public int Percentage { get; set; }
    }

    /// <summary>Hands each progress step on to the listener it was made with.</summary>
    public class ProgressReporter
    {
        private readonly Action<ProgressInfo> _report;

        public ProgressReporter(Action<ProgressInfo> report) { _report = report; }

        public void Report(ProgressInfo progress) => _report?.Invoke(progress);
    }
}

namespace WelreLio.Sys
{
    public static class SysUtil
    {
        public static string ToValidFileName(string name, bool allowPathSeparators, bool replaceWithUnderscore) =>
            WelreLio.Core.Utils.FilterIllegalFilenameCharacters(name, allowPathSeparators, replaceWithUnderscore);

        public static void CopyDirectory(string source, string target, bool recursive, bool overwrite)
        {
            Directory.CreateDirectory(target);
            foreach (var file in Directory.GetFiles(source))
                File.Copy(file, Path.Combine(target, Path.GetFileName(file)), overwrite);
            if (recursive)
                foreach (var folder in Directory.GetDirectories(source))
                    CopyDirectory(folder, Path.Combine(target, Path.GetFileName(folder)), true, overwrite);
        }

        /// <summary>Compares strings with runs of digits taken as numbers ("a2" before "a10").</summary>
        public static int NaturalCompare(string a, string b)
        {
            int i = 0, j = 0;
            while (i < a.Length && j < b.Length)
            {
                if (char.IsDigit(a[i]) && char.IsDigit(b[j]))
                {
                    int si = i, sj = j;
                    while (i < a.Length && char.IsDigit(a[i])) i++;
                    while (j < b.Length && char.IsDigit(b[j])) j++;
                    string na = a.Substring(si, i - si).TrimStart('0'), nb = b.Substring(sj, j - sj).TrimStart('0');
                    int result = na.Length != nb.Length ? na.Length.CompareTo(nb.Length) : string.CompareOrdinal(na, nb);
                    if (result != 0) return result;
                }
                else
                {
                    int result = a[i].CompareTo(b[j]);
                    if (result != 0) return result;
                    i++; j++;
                }
            }
            return (a.Length - i).CompareTo(b.Length - j);
        }
    }
}
