/*
 * Carries the final outcome of a job as an event payload whose values are all set once by the
 * constructor and exposed through get-only properties.
 */
using System;

namespace WelreLio.Messages.Private
{
    public class JobEndEventArgs : EventArgs
    {
        public Guid JobId
        {
            get;
        }

        public Guid OwnerId
        {
            get;
        }

        public JobEndStatus Status
        {
            get;
        }

        public int ResultCode
        {
            get;
        }

        public WelreLio.Core.ErrorCategory ErrorCategory
        {
            get;
        }

        public int ItemCount
        {
            get;
        }

        public WelreLio.Core.Jobs.JobErrorDetail ErrorDetail
        {
            get;
        }

        /// <summary>
        /// Arguments are stored exactly as passed, with no checks, so an empty Guid, a negative
        /// count or a null errorDetail reaches handlers unchanged.
        /// </summary>
        public JobEndEventArgs(Guid jobId, Guid ownerId, JobEndStatus status, int resultCode, WelreLio.Core.ErrorCategory errorCategory, int itemCount, WelreLio.Core.Jobs.JobErrorDetail errorDetail)
        {
            JobId = jobId;
            OwnerId = ownerId;
            Status = status;
            ResultCode = resultCode;
            ErrorCategory = errorCategory;
            ItemCount = itemCount;
            ErrorDetail = errorDetail;
        }
    }
}
