/*
 * Copies a sync job's id, session id, brain id and data location, plus a full-sync flag, into
 * get-only properties for later steps and logging.
 */
using System;

namespace WelreLio._xxxxxx___xxx____xx_x__x.__xxx_x_x__xx_xx__x__x
{
  public class SyncJobContext : IDataExchangeLoggable
  {
    public Guid SessionId { get; }

    public Guid JobId { get; }

    public bool IsFullSync { get; }

    public ____xx____x_x___xxxx___x
      BrainId
    { get; }

    public ___x_xx_xx__x__x_x_xxx_ DataLocation { get; }

    /// <summary>
    /// Each job value is read once here, so later changes to the job are not seen.
    /// </summary>
    public SyncJobContext(
      ISyncJob job,
      bool isFullSync)
    {
      this.JobId = job._xxx_x_x____xx__xx___x_;
      this.SessionId = job.__x_xxx_xxx_xxxxxx_xxx_;
      this.IsFullSync = isFullSync;
      this.BrainId =
       job._x_xxxx__xx_x__x_x_x___x;
      this.DataLocation =
       job._xxx_____xxxxx__xxx_x_;
    }
  }
}
