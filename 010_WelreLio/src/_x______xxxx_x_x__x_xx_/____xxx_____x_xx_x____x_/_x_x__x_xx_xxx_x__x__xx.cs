/*
 * Runs a background watchdog that rescans, every five seconds, for pending work that no thread is
 * driving and starts it. Each pass goes through the repository's access contexts. For each one,
 * the job tracker gives the current job and its last attempt time, the request clock gives the
 * request's age, and the job runner does the work. A second scan over unfinished async quests can
 * be switched on. The started and stopRequested flags and warningTimes are the shared state, and
 * only the polling task touches warningTimes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Threading;
using System.Collections.Concurrent;
using WelreLio.___xx_x_x_x_x__xx____x__;
using WelreLio.___xx_x_x_x_x__xx____x__.__x__xx__xxxx___x_____xx;
using WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__;

namespace WelreLio._x______xxxx_x_x__x_xx_.____xxx_____x_xx_x____x_
{
    /// <summary>
    /// 任务哨兵。哨兵启动后，将每隔5秒检测任务清单是否存在有尚未执行完毕，
    /// 但是没有被任何线程处理的任务。如果存在，则立即运行这些任务。
    /// </summary>
    public sealed class _x_x__x_xx_xxx_x__x__xx
    {
        private readonly _xx__x_xx_xxxx_xx___xx repository;
        private readonly _x_xxx_x__xx_xx_x_x_____ jobTracker;
        private readonly _x_xx___xxxx_xx__xx_ requestClock;
        private readonly _x___xx__xx_x__xxx_xxx_ jobRunner;
        private readonly _xxx__xx_x_xxx_x__xxx_x_ runOptions;
        private readonly __x_x__xx__xxxxxxx_x_x jobLookup;
        private readonly UserMessageService messenger;

        /// <summary>
        /// Maps each context key to the time it was last warned about. It is used to send warnings
        /// at most once per WarningInterval per key.
        /// </summary>
        private readonly Dictionary<string, DateTime> warningTimes = new Dictionary<string, DateTime>();

        private bool started;
        private bool stopRequested;

        public _x_x__x_xx_xxx_x__x__xx(_xx__x_xx_xxxx_xx___xx _xx_x_xx___x_xx___x_xx__, _x_xxx_x__xx_xx_x_x_____ ___xxx__x_x_xxx_x_______, _x_xx___xxxx_xx__xx_ _x_xxxx_x_x___x_xx____x_, _x___xx__xx_x__xxx_xxx_ _x___x_x_xxxx__xxxxx____, _xxx__xx_x_xxx_x__xxx_x_ __xxxx_x______xxx_x_x__x, __x_x__xx__xxxxxxx_x_x _x__x_____x__x_x_xx___xx, UserMessageService _x__xx_x_xxx_x_xx_xxx_xx)
        {
            repository = _xx_x_xx___x_xx___x_xx__;
            jobTracker = ___xxx__x_x_xxx_x_______;
            requestClock = _x_xxxx_x_x___x_xx____x_;
            jobRunner = _x___x_x_xxxx__xxxxx____;
            runOptions = __xxxx_x______xxx_x_x__x;
            jobLookup = _x__x_____x__x_x_xx___xx;
            messenger = _x__xx_x_xxx_x_xx_xxx_xx;
        }

        private readonly static ILogger Logger = WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__.__x_xx__x_x____x____x_x_.GetLogger(Decode("\u0082µ\u0081©\u0080\u0098hf!UqMN\\Mn\u00147;?M+\u0004\u000C\u0010ÕôúøïÈÞÖÙ\u00A0¾", "dì\u0014q\u00150"));
        /// <summary>
        /// This is the least time between two attempts on the same access-context job, measured
        /// from the tracker's last attempt time. Async quests use the shorter AsyncRetryInterval.
        /// </summary>
        private readonly static TimeSpan RetryInterval = TimeSpan.FromMinutes(5.0);
        private readonly static TimeSpan AsyncRetryInterval = TimeSpan.FromMinutes(1.0);
        private readonly static TimeSpan PollInterval = TimeSpan.FromSeconds(5.0);
        private readonly static TimeSpan RequestTimeout = TimeSpan.FromMinutes(1.0);
        private readonly static TimeSpan WarningInterval = TimeSpan.FromMinutes(2.0);

        /// <summary>
        /// Only sets the flag; it does not wait. A job-runner call already in progress finishes,
        /// and the loop quits at its next check of the flag.
        /// </summary>
        public void __x_x____x_xxxxx_x___x__()
        {
            stopRequested = true;
        }

        /// <summary>
        /// Only the first call starts the loop. started is never cleared, so any later call does
        /// nothing, even after a stop. The argument turns on the async quest scan for every pass.
        /// </summary>
        public void _xxxx______x_xxx__x__xx_(bool _____xx__x__xxxx_xxxxxx)
        {
            if (started)
                return;

            started = true;
            // The task is not kept. Each pass catches its own exceptions, so the loop ends only
            // when stopRequested is seen.
            Task.Run((Action)(() =>
            {
                while (!stopRequested)
                {
                    try
                    {
                        // 检查任务清单是否有尚未被线程处理的任务。
                        CheckAccessContexts();

                        if (_____xx__x__xxxx_xxxxxx)
                        {
                            CheckAsyncQuests();
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failed pass is logged and the loop goes on, so one bad record does not
                        // end the watchdog.
                        Logger._xxxxxx_xxx____________x(WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(Decode("", "\\\u009B\tì¦\u0001PXÛ") + string.Format("{0}", ex)));
                    }
                    // Also runs after a failed pass. A stop can therefore take up to five seconds
                    // to show, unless the next scan sees it first.
                    Thread.Sleep(PollInterval);
                }
            }));
        }

        /// <summary>
        /// Skips a context unless its first tracked job exists and is in the ready state, its last
        /// attempt was at least five minutes ago, its request is at least one minute old and the
        /// job's own run check passes. Then, if the matching operator's counter is 5 or more, it
        /// warns and resends the assignment message; otherwise it runs the job. Single throws
        /// unless exactly one operator matches, and that ends the whole pass.
        /// </summary>
        private void CheckAccessContexts()
        {
            // The enumerator is driven by hand so that the stop flag is checked before each
            // context.
            using (var enumerator = repository.__xx___x_xx_x_x_xxxxxx_x.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    // 可中断的循环判断。
                    if (stopRequested)
                        return;

                    var accessContext = enumerator.Current;
                    // 获取该任务是正在执行的任务。
                    var activityJob = jobTracker.___xxx_x__xxx__x_xx__x__(accessContext).FirstOrDefault()?._xxxxx__x__x_x___xxx_x;
                    // 不存在任务，或不是准备状态，则不理睬。
                    if (activityJob == null || activityJob.__x__xxx__x___xx_xxxx != __xxxx___x_x_x__xx____x._xx___xxxx__x_x___xx__x_)
                        continue;

                    // This is the last attempt time, or null when there has been none. An attempt
                    // three minutes ago gives 3 < 5, so the context is skipped.
                    var jobActor = jobTracker._x_xx_____xx_x_xxxxxx__x(accessContext);

                    // 为了防止任务无限制重试，确保每一个任务的两个尝试间隔不能小于指定时间。
                    if (jobActor != null && (DateTime.UtcNow - jobActor.Value) < RetryInterval)
                        continue;

                    // 如果此任务的开始时间已经超过1分钟，并且任务满足运行条件，则进行处理。
                    if ((DateTime.UtcNow - requestClock._xx____x_x_xxx_x__x__x(accessContext)) >= RequestTimeout && activityJob._x_xxxx______x_xxx_x__xx.______x__x_xxx__x___xx_())
                    {
                        // 如果对应操作员的计数达到5，那么有必要重置整个任务请求，并重推消息。
                        if (repository.__x____xx__x_xxx__xx_x.Single(op => (op.__xxxxxxxxx_xxxxx___ == accessContext._xx_xx___xxx_____x_x_x_ &&
                                op.__xxx_x__x_x_xxxx_____x_ == accessContext.__xxxx___xx_x_xx__x_x__x))._x__x_xxxxx_x___x__xxx >= 5)
                        {
                            // The resend happens only once strictly more than two minutes have
                            // passed. Warned at t, a pass at t+1 min does nothing and a pass at
                            // t+2.5 min resends and resets the time.
                            if (warningTimes.ContainsKey(accessContext._x_xx_xx__xxx_xxxx_xxxxx))
                            {
                                // 如果已经警告过，而且已经超过指定的时间，则再次警告：
                                if ((DateTime.UtcNow - warningTimes[accessContext._x_xx_xx__xxx_xxxx_xxxxx]) > WarningInterval)
                                {
                                    Logger.___xx__x__xx___x__x_x_x(WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(Decode("", "\\\u009B\tì¦\u0001PXÛ") + string.Format("{0}", accessContext._xx_xx___xxx_____x_x_x_) + Decode("W\u0011ã¬ÆéÄÚ\u008F", "") + string.Format("{0}", accessContext.__xxxx___xx_x_xx__x_x__x)));
                                    // 重新创建消息，并发送。
                                    messenger.___xxxx__x_xxxxxx_x_x___(WelreLio.___xx_x_x_x_x__xx____x__.__x___xx___xx_xxx_xx___._x___x_x_____x____x_x__(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("3\u001E\0\u0016RÐáøèïÏÃÓú·½¿\u0084§\u008B\u008F", "¶\u000B\u000B\u0093Á\u001Eº%Ósô«wÂ"), 0, false), accessContext._xx_xx___xxx_____x_x_x_, accessContext.__xxxx___xx_x_xx__x_x__x, WelreLio.___xx_x_x_x_x__xx____x__.__x___xx___xx_xxx_xx___.____x_x__x___x______x_x.AssignmentQuest, WelreLio.___xx_x_x_x_x__xx____x__._x___x_xxx_x__xx_x_x____.NetworkOnly));
                                    // 重置警告的时间。
                                    warningTimes[accessContext._x_xx_xx__xxx_xxxx_xxxxx] = DateTime.UtcNow;
                                }
                            }
                            else
                            {
                                // 首次发现该情况，发出警告，并记录警告时间。
                                Logger.___xx__x__xx___x__x_x_x(WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(Decode(")êáÿæôÊÌ\u0092Øµ³¡ø¯\u009A\u0084\u0092Øfh|5^QKXV\u001F", "JªY,") + string.Format("{0}", accessContext._xx_xx___xxx_____x_x_x_) + Decode("\u0012V&g\u001B&9\u0011J", "_\u009A$\u0014:l*ie`CÐ&ûz") + string.Format("{0}", accessContext.__xxxx___xx_x_xx__x_x__x)));
                                // 重新创建消息，并发送。
                                messenger.___xxxx__x_xxxxxx_x_x___(WelreLio.___xx_x_x_x_x__xx____x__.__x___xx___xx_xxx_xx___._x___x_x_____x____x_x__(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", "Ç¾\u0083TF"), 0, false), accessContext._xx_xx___xxx_____x_x_x_, accessContext.__xxxx___xx_x_xx__x_x__x, WelreLio.___xx_x_x_x_x__xx____x__.__x___xx___xx_xxx_xx___.____x_x__x___x______x_x.AssignmentQuest, WelreLio.___xx_x_x_x_x__xx____x__._x___x_xxx_x__xx_x_x____.NetworkOnly));
                                // 添加警告时间。
                                warningTimes.Add(accessContext._x_xx_xx__xxx_xxxx_xxxxx, DateTime.UtcNow);
                            }
                        }
                        else
                        {
                            // 清除警告条目（如果存在的话）
                            if (warningTimes.ContainsKey(accessContext._x_xx_xx__xxx_xxxx_xxxxx))
                            {
                                // Dropping the entry means that if the counter reaches 5 again
                                // later, the first-warning branch runs at once.
                                warningTimes.Remove(accessContext._x_xx_xx__xxx_xxxx_xxxxx);
                            }
                            // Here the counter is below 5, so the job is restarted with the
                            // configured option.
                            jobRunner.___x_xx_x_x____xx__x_x__(activityJob, true, runOptions._x_x__x_xx_x____xxxxxx, null);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same scheme as the decoder in the stage controller: the sum of the first four key chars
        /// plus i*7, modulo 255, is XORed into each char. The key must have at least four chars.
        /// </summary>
        private static string Decode(string text,string key)
{
var seed=(char)(key[0]+key[1]+key[2]+key[3])
;
char[]chars=text.ToCharArray();
for(int i=0;i < chars.Length;i++)
{
chars[i]=(char)(chars[i]^(seed+i*7)%255)
;
}
return new string(chars);
}
/// <summary>
/// Goes through quests in the given state whose flag is set. It looks each one up to get its job
/// and skips it if the last attempt was under one minute ago. It runs the job when the job's run
/// check passes, with false where the context path passes the configured option.
/// </summary>
private void CheckAsyncQuests()
        {
            // 获取所有未完成的异步任务。
            foreach (var asyncQuest in (from item in repository._x_x_x_xx___xx__x_xxxx__ where item._xx_xxx___xx_x__xxxx___x == WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___.___xx__xxx____xxx__xx__._x__x__xx_x_xxxx___x_xx_ && item.__xx_xx__x_x_xxx_xxxxx__ select item))
            {
                // The stop check runs before each quest, so a stop ends the scan partway through.
                if (stopRequested)
                    return;

                var job_ = jobLookup._x_xx_____xxx___x__x__(asyncQuest._x_x__xxxxx_x__x__x___xx);

                var jobActor = jobTracker._x_xx_____xx_x_xxxxxx__x(job_._x_x____x__x__xx_x__xxx_);

                // 为了防止任务无限制重试，确保每一个任务的两个尝试间隔不能小于指定时间。
                if (jobActor != null && (DateTime.UtcNow - jobActor.Value) < AsyncRetryInterval)
                    continue;

                if (job_._x_xxxx______x_xxx_x__xx.______x__x_xxx__x___xx_())
                {
                    jobRunner.___x_xx_x_x____xx__x_x__(job_, true, false, null);
                }
            }
        }

    }
}
