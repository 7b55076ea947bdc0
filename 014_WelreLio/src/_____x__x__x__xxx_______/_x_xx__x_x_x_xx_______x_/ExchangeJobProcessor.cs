/*
 * Runs the local side of a data exchange job. It checks a brain database for entities changed
 * since a sync window and records or updates sync points. It also completes an exchange by copying
 * incoming data to a staging folder, then either moving staging into the brain folder or deferring
 * and sending a SyncContext through the messenger. Both branches then clear the temporary folder,
 * report to the job tracker and hand the job to the sync engine with this class's callbacks. Each
 * database method opens its own context from the connection manager and disposes it before
 * returning.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using WelreLio._____x__x__x_xx___x_x_;
using WelreLio._____x__x__x__xxx_______._x__xxx_x_x_____x___xx_;
using WelreLio._____x__x__x__xxx_______.___x_____xx_x_x_xxxx___;
using WelreLio._____x__x__x__xxx_______._x_xx__x_x_x_xx_______x_;
using WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_;
using INativeCoreUtilities = WelreLio._x_xxx__xx_xxx___.INativeCoreUtilities;

namespace WelreLio._____x__x__x__xxx_______._x_xx__x_x_x_xx_______x_
{
    public sealed class ExchangeJobProcessor
    {
        readonly ___xxxxx_xxxxxx messenger;
        readonly __xxxxxx____x___x__x_x__ jobTracker;
        readonly ____xxxx_xx____x_x_ syncEngine;
        readonly ___xxxx_x___xx_x______xx packageBuilder;
        readonly IBrainDataConnectionManager connectionManager;
        readonly _x_____x_xx___xxx__x____ pathProvider;
        readonly IDataExchangeLogger logger;
        readonly INativeCoreUtilities nativeUtilities;

        public ExchangeJobProcessor(___xxxxx_xxxxxx messenger, __xxxxxx____x___x__x_x__ jobTracker, ____xxxx_xx____x_x_ syncEngine, ___xxxx_x___xx_x______xx packageBuilder, IBrainDataConnectionManager connectionManager, _x_____x_xx___xxx__x____ pathProvider, IDataExchangeLoggerProvider loggerProvider, INativeCoreUtilities nativeUtilities) {
          this.messenger = messenger;
          this.jobTracker = jobTracker;
          this.syncEngine = syncEngine;
          this.packageBuilder = packageBuilder;
          this.connectionManager = connectionManager;
          this.pathProvider = pathProvider;
          this.nativeUtilities = nativeUtilities;
          // The logger is fetched once here and shared by every logging call in the class.
          logger = loggerProvider._xx___xxxxxxxx_xx_xx___x(Decode("", "\u0007Qö¦nø#^@s"));
        }

        private static string Decode(string text, string key) {
          // The key needs at least four characters, and their code points are summed into the
          // seed. For key ABCD the seed is 65+66+67+68 = 266.
          char seed = (char)(key[0] + key[1] + key[2] + key[3]);
          char[] chars = text.ToCharArray();
          for (int i = 0; i < chars.Length; i++) {
            // Because % binds tighter than ^, each char is XORed with (seed + 7i) mod 255. A seed
            // of 266 gives masks 11, 18 and 25 for positions 0, 1 and 2, and running the text
            // through again restores it.
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
          }
          return new string(chars);
        }

        /// <summary>
        /// Queries ten entity types in a fixed order and returns true at the first one changed
        /// after since, so later types are skipped. It is false only when all ten report nothing,
        /// and the using block disposes the context on early returns too.
        /// </summary>
        public bool HasChangesSince(__x___x_x__x_x_xx_x_x_ brainInfo, SyncWindow since) {
          using (__xx___x_xxx__x__x_x__ context = connectionManager._xxxxxx____xxx__x_xx_xxx(brainInfo)) {
            if (context._x___xx__x__________xxxx<_xx_xxxx_x___x__x_x_xx__>(since)) return true;
            if (context._x___xx__x__________xxxx<ThoughtLink>(since)) return true;
            if (context._x___xx__x__________xxxx<___x_____xxx__x_x_______>(since)) return true;
            if (context._x___xx__x__________xxxx<_x______xx_____x_x___x_x>(since)) return true;
            if (context._x___xx__x__________xxxx<__x_x_x_x____x_x_____>(since)) return true;
            if (context._x___xx__x__________xxxx<___x_xx___xxxx__x_x_x_>(since)) return true;
            if (context._x___xx__x__________xxxx<____x_xx_xx_x____x______>(since)) return true;
            if (context._x___xx__x__________xxxx<_x___x_xx_xx___xxx__xx_>(since)) return true;
            if (context._x___xx__x__________xxxx<_x_xx_x_xx_xx_x_x__xxxx_>(since)) return true;
            if (context._x___xx__x__________xxxx<___xx_xxxxxxxxxx___x>(since)) return true;
            return false;
          }
        }
        /// <summary>
        /// Runs the same ten checks as HasChangesSince, awaited one after another, so the single
        /// context serves one query at a time.
        /// </summary>
        public async Task<bool> HasChangesSinceAsync(__x___x_x__x_x_xx_x_x_ brainInfo, SyncWindow since) {

          using (__xx___x_xxx__x__x_x__ context = connectionManager._xxxxxx____xxx__x_xx_xxx(brainInfo)) {
            if (await context._x___xx____xxx_x_xx_xx<_xx_xxxx_x___x__x_x_xx__>(since)) return true;
            if (await context._x___xx____xxx_x_xx_xx<ThoughtLink>(since)) return true;
            if (await context._x___xx____xxx_x_xx_xx<___x_____xxx__x_x_______>(since)) return true;
            if (await context._x___xx____xxx_x_xx_xx<_x______xx_____x_x___x_x>(since)) return true;
            if (await context._x___xx____xxx_x_xx_xx<__x_x_x_x____x_x_____>(since)) return true;
            if (await context._x___xx____xxx_x_xx_xx<___x_xx___xxxx__x_x_x_>(since)) return true;
            if (await context._x___xx____xxx_x_xx_xx<____x_xx_xx_x____x______>(since)) return true;
            if (await context._x___xx____xxx_x_xx_xx<_x___x_xx_xx___xxx__xx_>(since)) return true;
            if (await context._x___xx____xxx_x_xx_xx<_x_xx_x_xx_xx_x_x__xxxx_>(since)) return true;
            if (await context._x___xx____xxx_x_xx_xx<___xx_xxxxxxxxxx___x>(since)) return true;
            return false;
          }
        }
        public void WriteNewSyncPoint(ISyncJob job) {

          using (__xx___x_xxx__x__x_x__ context = connectionManager._xxxxxx____xxx__x_xx_xxx(job._x_xxx____xx_xx_x__)) {
            // The sync point is built from two job id members and the job's NewSyncPointDateTime.
            // It is handed to the context and the parameterless call runs before logging, so the
            // logged CreationDateTime belongs to the point just written.
            ___x___xxxx_x_xxx_xx____ syncPoint = ___x___xxxx_x_xxx_xx____._xxxxxxx____xx__xxxx_xxx(job._xx_xx___xx___x___x_____, job._x_x___xxxxxx_x__xx_, job.______xx___x__xx___x__xx.NewSyncPointDateTime);
            context._xx_xx_xx_x_x_x_xx_x____<___x___xxxx_x_xxx_xx____>(syncPoint);
            context.____x_x_x__x_x_x_xx_xxx();
            logger._x____xx_xxx__x_x__x_x_(_xx__xxxx_x__xx___x_xxx_.Info, job, Decode("qK%&:08C\u0004\u0014\u000F_õôúø\u0082ÙßÞÐ±ìû", "") + string.Format("{0}", syncPoint.CreationDateTime) + Decode("\u0003", "k\u0086\u0017!º\u0010{Äò0~õë"), 152);
          }
        }

        /// <summary>
        /// Copies incoming data into staging and applies it to the brain folder unless deferApply
        /// is set. If it is set, it optionally copies the additional folder and notifies the
        /// messenger instead. Cleanup, tracking and the sync run follow in either case.
        /// </summary>
        public void CompleteExchange(ISyncJob job, bool deferApply, bool copyAdditionalFolder, _______xx__xxx___xx_xxx options) {
          logger._x____xx_xxx__x_x__x_x_(_xx__xxxx_x__xx___x_xxx_.Info, job, Decode("", "'x¹O3]Úð"), 158);
          string incomingFolder = pathProvider.__xxxx_x_x__x_xxxx__xx_(job._xx_xx___xx___x___x_____);
          logger._x____xx_xxx__x_x__x_x_(_xx__xxxx_x__xx___x_xxx_.Debug, job, Decode("", "u<\u0094\u009BPh©À") + incomingFolder, 162);
          string stagingFolder = pathProvider.__xx____xxxxxxxx__xx__xx(job._xx_xx___xx___x___x_____);
          // Differences are only logged at Warn. They never stop the exchange, because the copy
          // below replaces staging anyway.
          foreach (string difference in ___x_xxx___xx_x_xxx___._x____xx__xx_x_xxx__x_(incomingFolder, stagingFolder)) {
            logger._x____xx_xxx__x_x__x_x_(_xx__xxxx_x__xx___x_xxx_.Warn, job, Decode("óË£¯§£¹Ã\u008C\u0098\u0094e'~thK\nXK\u001F2\";{\u000E\u0006\u001E\u0010^ñã³ÿÙÜÝ×Þ°ñò", "\u0015²9±þ\u001Cë") + difference, 168);
          }
          CopyFolder(job, incomingFolder, stagingFolder);
          // Single throws unless the info file yields exactly one BrainExchangeInfo, which is then
          // given the staging path.
          _x_x__xx_xx_xxxxxxx_x_xx.__xx____xx_x_x___x_xx_x<BrainExchangeInfo>(Path.Combine(stagingFolder, ____xx_xxx____x__xxxxx__.__xx__xxx_x_xxx__x_x___x)).Single().__xxxxx__xx_____xx_x____(stagingFolder);
          string brainFolder = pathProvider.___xxxxxx_x_x___x_xxxxx(job._xx_xx___xx___x___x_____);
          if (!deferApply) {
            // The old brain folder goes first because Directory.Move throws when the destination
            // exists.
            if (Directory.Exists(brainFolder)) Directory.Delete(brainFolder, true);
            if (_x_x_x_______x____x__xx._xx_xx_xx__xx__x_xx_x(stagingFolder, out string pauseComment) == WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__x_x_x_x_x_xxxx__x_x.Ready)
            {
              try
              {
                // Directory.Move fails across volumes or on locked files, and any such failure
                // falls back to the same helper the non-Ready branch uses.
                System.IO.Directory.Move(stagingFolder, brainFolder);
              }
              catch (Exception)
              {
                _xxx__xx_xxxxx__xxx_x_._x__x_xx_x__xx___xx_x_(stagingFolder, brainFolder, true, false, true);
              }
            }
            else
            {
              _xxx__xx_xxxxx__xxx_x_._x__x_xx_x__xx___xx_x_(stagingFolder, brainFolder, true, false, true);
            }
          }
          else {
            // When apply is deferred, the brain folder stays untouched. The extra copy finishes
            // before the messenger is called.
            if (copyAdditionalFolder) {
              string b = pathProvider._x_xxx_x_x_xx__x_x_x____(job._xx_xx___xx___x___x_____);
              string additionalTarget = pathProvider._x_xxxx____x____x__xx_xx(job._xx_xx___xx___x___x_____);
              CopyFolder(job, b, additionalTarget);
            }
            messenger.__xx___xx_xx_x_xx___xxx(new SyncContext(job, deferApply));
          }
          string tempFolder = pathProvider._xx__x_xxxx_xx___x_xx_x_(job._xx_xx___xx___x___x_____);
          // This runs on both branches, so the temporary folder is gone before the tracker and the
          // engine are called.
          if (Directory.Exists(tempFolder)) Directory.Delete(tempFolder, true);

          bool isDelta = job._xx__xxx_x_xx___xx___xx == __xx_x____xx_x___xx_x.Delta;

          jobTracker._x_____x_xxxx__x_xx_x_x_(job, isDelta, true);
          bool isDeltaSync = job._xx__xxx_x_xx___xx___xx == __xx_x____xx_x___xx_x.Delta;

          // Null is passed for the fourth argument, and progress and error reports go to
          // OnProgress and OnError.
          syncEngine.__x____xx_x_x___x____x_(job, isDeltaSync, options, null, OnProgress, OnError);
        }

        public __xxxx_xx_xx___xxxxx_x_x BuildPackage(ISyncJob job) {
          // Wraps the job with an empty Guid list and gives the builder false and a callback that
          // drops every progress report.
          LocalSyncJob request = LocalSyncJob.__x___x__x_x_x_xxx_xx__x(job, new List<Guid>());
          return packageBuilder.__xxx_x_____xxxx_x__xxx(request, false, (message, progress) => { });
        }

        public void RunSync(ISyncJob job) {
          syncEngine._x__x_____x_x_____xx(job, OnProgress, OnError);
        }

        /// <summary>
        /// Progress reports are accepted and discarded.
        /// </summary>
        private void OnProgress(Guid id, _xx__x_x__x__xx__xx___x_ stage, int current, int total) {
        }

        /// <summary>
        /// Any error reported here ends in an exception thrown from inside the callback.
        /// </summary>
        private void OnError(___x__x_x_xxx___xx___x_x error) {
          throw new Exception(Decode("", ""));
        }

        /// <summary>
        /// Deleting and recreating the destination first means its old contents neither survive nor
        /// use up free space. If the source needs 5000 and only 4000 is free, the exception is
        /// raised with the source path and 5000 before any file is copied.
        /// </summary>
        void CopyFolder(IDataExchangeJob job, string sourceFolder, string destinationFolder) {
          if (Directory.Exists(destinationFolder)) Directory.Delete(destinationFolder, true);
          Directory.CreateDirectory(destinationFolder);
          long requiredSpace = ___x_xxx___xx_x_xxx___._x_____x_xxxx___x_xx_xx_(sourceFolder);
          if (nativeUtilities.GetFreeSpace(destinationFolder) < requiredSpace) throw new _xx____xxx___xxxx_x_x_(sourceFolder, requiredSpace);
          ___x_xxx___xx_x_xxx___.___xxxx_x_x___x_xxx__x_x(sourceFolder, destinationFolder, message => logger._x____xx_xxx__x_x__x_x_(_xx__xxxx_x__xx___x_xxx_.Warn, job, message, 262), false);
        }

        /// <summary>
        /// Loads the common sync point by CommonSyncPointId, which must hold a value. It sets the
        /// point's date member to NewSyncPointDateTime, writes it back with flags true, true, false
        /// and then runs the parameterless context call.
        /// </summary>
        public void UpdateCommonSyncPoint(IDataExchangeJob job) {
          using (__xx___x_xxx__x__x_x__ context = connectionManager._xxxxxx____xxx__x_xx_xxx(job._x_xxx____xx_xx_x__)) {
            ___x___xxxx_x_xxx_xx____ syncPoint = context.__xx________x_x_x___x_<___x___xxxx_x_xxx_xx____>(job.______xx___x__xx___x__xx.CommonSyncPointId.Value);
            syncPoint.__xx_xxxx___x_xxxx____x = job.______xx___x__xx___x__xx.NewSyncPointDateTime;
            context.___xx_xxxxx_xx_x_x_x<___x___xxxx_x_xxx_xx____>(syncPoint, true, true, false);
            context.____x_x_x__x_x_x_xx_xxx();
          }
        }

        /// <summary>
        /// Does nothing while the static flag is set. Otherwise a delete failure is logged at Error
        /// with the folder and exception text and not rethrown, so the caller never sees it.
        /// </summary>
        public void DeleteTemporaryFolder(IDataExchangeJob job) {
          if (!____xx_xxx____x__xxxxx__.__xxxx_x_x_xx_x_xx___xx) {
            string folder = pathProvider.__xxxx__x_____xx_x(job._xx_xx___xx___x___x_____);
            try {
              _xxx__xx_xxxxx__xxx_x_._xx_x_x______x__x__x___(folder, true);
            } catch (Exception ex) {
              logger._x____xx_xxx__x_x__x_x_(_xx__xxxx_x__xx___x_xxx_.Error, job, Decode("ÏéûúÖÙÝÔ¬é§¿·\u0089\u0089Ó\u009EgeucwKK\u0013a", "\u008BÃIñ\u0013Íï/÷") + folder + Decode("\u009Eðñ", "¨\u0003ô#Ì3«ÙÄ") + string.Format("{0}", ex), 291);
            }
          }
        }
    }
}
