/*
 * Holds the identity and kind of one image sync job, and stamps its sync point with the current
 * UTC time when the job is created.
 */
using System;
using WelreLio.ImageCloudSyncService.DataExchanging;
using WelreLio.Sys.DataExchange.Jobs;

namespace WelreLio.ImageCloudSyncService.DataExchanging;

public sealed class ImageSyncJob : IDataExchangeJob, IDataExchangeLoggable
{
    public ImageSyncJob(
        Guid brainId,
        Guid userId,
        string brainName,
        Guid jobId,
        DataExchangeJobKind jobKind) 
    {
        Kind = jobKind;
        JobId = jobId;
        // The time is read once, in the constructor, so it marks when this job object was built
        // rather than when any later work on it happens.
        SyncPoint = new()
        {
            NewSyncPointDateTime = DateTime.UtcNow
        };

        BrainId = brainId;
        UserId = userId;
       
    }

    public DataExchangeJobKind Kind { get; }
    public Guid JobId { get; }
    public SyncPointInfo SyncPoint { get; }
    public Guid BrainId { get ; }
    public Guid UserId { get; }
}   
