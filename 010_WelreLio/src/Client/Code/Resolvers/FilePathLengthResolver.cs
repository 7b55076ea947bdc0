/*
 * Cuts thought names longer than 1024 characters down to their first 1024, then re-registers the
 * element with the queue, clears its recorded errors and adds a resolution entry reporting how
 * many characters were dropped. Null, empty or whitespace-only names pass unchanged.
 */
using System;
using System.Collections.Generic;
using Ixlerio;
using Ixlerio.Logging;
using WelreLio.Logging;
using WelreLio.Model;
using WelreLio.Utilities;

namespace WelreLio.Client.Code.Resolvers
{
    internal sealed class FilePathLengthResolver : ResolverBase<Thought>
    {
        private static readonly ILogger Log = LogProvider.GetLogger(FileStrings.FilePathLengthResolverLogger);

        public override void Resolve(IResolutionQueue queue, Thought o)
        {
            bool isEdited = false;
            // The name is kept before truncation so the entry can report the removed length.
            string oldName = o.Name;
            // A 1030-character name logs a warning, Remove keeps characters 0 to 1023, and the
            // entry later reports 6.
            if (!string.IsNullOrWhiteSpace(o.Name) && o.Name.Length > 1024)
            {
                Log.Warn(LogMessage.Format(FileStrings.NameTooLongWarning + 1024 + FileStrings.NameTooLongWarningId + o.Id + FileStrings.NameTooLongWarningEnd));
                o.Name = o.Name.Remove(1024);
                isEdited = true;
            }

            if (isEdited)
            {
                // Only a truncated thought is re-registered and has its errors cleared by id.
                queue.Elements.CreateElementWithStatus(o, true, true, false);
                queue.Errors.ClearErrorsOnResolve(new Guid[] { o.Id });
            }

            if (isEdited)
            {
                List<ResolutionInformation> processList = queue.ProcessList;
                ResolutionInformation information = new ResolutionInformation();
                information.ResolutionType = Localizer.GetText(FileStrings.NameTruncatedResolutionType, 0, false);
                information.ResolvedSubject = Localizer.GetText(FileStrings.NameTruncatedResolvedSubject, new string[] { (oldName.Length - 1024).ToString() });

                information.ReferenceSubject = o;
                processList.Add(information);
            }
        }
    }
}
