/*
 * Tracks one unit of work over a context and owns its cache. Errors build up in one error object
 * that is created lazily and can be extended or cleared. Completion is allowed once: it calls the
 * cache, reports a collected error when the mode is at its default value, and may pass the
 * per-context object on. Dispose logs when completion never happened and then disposes the cache.
 */
using System;
using System.Collections.Concurrent;
using WelreLio.___xx_x_x_x_x__xx____x__;
using WelreLio.___xx_x_x_x_x__xx____x__._x_xx__xx__x___x___x_x_;
using WelreLio.___xx_x_x_x_x__xx____x__.___x_x_xx____x_x_xx__xxx;
using WelreLio.___xx_x_x_x_x__xx____x__.__x__xx__xxxx___x_____xx;
using WelreLio.___xx_x_x_x_x__xx____x__.EntityFramework;
using WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_;
using WelreLio._xxxxxx__xx__xx_xxxxxx;
using WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__;

namespace WelreLio.___xx_x_x_x_x__xx____x__
{
    public class _x_xxx_xxxxxx__x_x_xxx : IDisposable
    {
        /// <summary>
        /// The per-context object is built once here from the context's Guid and the resolver. The
        /// cache becomes owned by this instance, since Dispose disposes it.
        /// </summary>
        public _x_xxx_xxxxxx__x_x_xxx(_xxx___xx_xxx__xxxx_.__x_xxx_x_x_x___x_x___ mode, _x___x__xxxx___xx__x___x context, __x__xx__xxxx___x_____xx._x_xx___xxxx_xx__xx_ errorReporter, _xxx___xx_xxx__xxxx_._xxxxxx_x__x_xxx____xxxx dependencyResolver, EntityFramework._x_xx_x_xx_xx_xx__xx_x cache)
        {
            this.mode = mode;
            this.___x__x_xx__xxx______xxx = context;
            this.errorReporter = errorReporter;
            this.__x_x__xxxxx____x____xx = ____x_____xx_xxx___x_xx_._xxx__x_xxxx__x____x__xx(context._xx_xx___xxx_____x_x_x_, dependencyResolver);
            this.__xx_xxx_____x_x____x_ = cache;
        }

        public Guid ______x_____xxxxxx____x_
        {
            get
            {
                return this.___x__x_xx__xxx______xxx._xx_xx___xxx_____x_x_x_;
            }
        }

        public __x__xx__xxxx___x_____xx._x__x_x_x_x___x_xx__x_x_ ___xxx_x_xxx_x_xxx_xxx { get; private set; }

        public EntityFramework._x_xx_x_xx_xx_xx__xx_x __xx_xxx_____x_x____x_ { get; }

        public _x___x__xxxx___xx__x___x ___x__x_xx__xxx______xxx { get; private set; }

        public ____x_____xx_xxx___x_xx_ __x_x__xxxxx____x____xx { get; private set; }

        /// <summary>
        /// Each character is XORed with (seed + 7i) % 255, where seed is the sum of the key's first
        /// four characters cast to char. For seed 300, character 0 uses 45 and character 1 uses 52.
        /// Running it twice with the same key returns the input.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = text.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] ^= (char)((seed + i * 7) % 255);
            }
            return new string(array);
        }

        /// <summary>
        /// Only the first message since the last clear is kept, and later calls are ignored while
        /// an error object exists.
        /// </summary>
        public void __xx__x____x__xx_x__x_x_(string message, params string[] args)
        {
            bool flag = this.___xxx_x_xxx_x_xxx_xxx == null;
            if (flag)
            {
                this.___xxx_x_xxx_x_xxx_xxx = new __x__xx__xxxx___x_____xx._x__x_x_x_x___x_xx__x_x_(message, args);
            }
        }

        /// <summary>
        /// There is no null check, so this must follow __xx__x____x__xx_x__x_x_ after any clear.
        /// </summary>
        public void ____xx_xxxxxx__x___xx_(string message, params string[] args)
        {
            this.___xxx_x_xxx_x_xxx_xxx._____x__xx_xxxxxxx_x_x_(message, args);
        }

        public void ____x_xxxxx_xxxxxxx_xxxx()
        {
            this.___xxx_x_xxx_x_xxx_xxx = null;
        }

        public void _x_______x_x_x_xxxx__x_x()
        {
            bool flag = this.completed;
            if (flag)
            {
                throw new InvalidOperationException(Unscramble("+\u000E\u0018\u0013ëÿ²úÏÊÃÜÈã«ñ\u009A\u00AD\u0087\u0084\u009AÛwxpvlGN@R-'p#6\u0004\u0018S\u0012àû¯÷ñÖÎÓÝ¹ç¬°¹\u008DÊ\u0092\u0097mjgahFN\u001F", "Üf}§\u009F"));
            }
            // The flag is set before the cache call and the reporting, so if either throws,
            // Dispose still treats the work as completed.
            this.completed = true;
            this.__xx_xxx_____x_x____x_._xx___xxxx_xx_x_x___x__();
            // With any mode other than the default value, the collected error stays unreported.
            bool flag2 = this.___xxx_x_xxx_x_xxx_xxx != null && this.mode == default(_xxx___xx_xxx__xxxx_.__x_xxx_x_x_x___x_x___);
            if (flag2)
            {
                this.errorReporter.__xx__xx_xxxx_x_____xx(this.___x__x_xx__xxx______xxx, this.___xxx_x_xxx_x_xxx_xxx);
            }
            bool flag3 = this.__x_x__xxxxx____x____xx.___x_x__x_x_x___xx__xx();
            if (flag3)
            {
                _x_x_xx___xx___x_x__xx_.__xxx_x____xxxxxx__x__(new _xxxxxxxxxxx___xxx__x__x(this.__x_x__xxxxx____x____xx));
            }
        }

        /// <summary>
        /// Each call logs the per-context object's value and the stack trace with code 89. Every
        /// call after the first also logs a second entry with code 92.
        /// </summary>
        private void ReportNotCompleted()
        {
            logger.____xx_xxxx___xxxx_xxx(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(Unscramble("áÕ\u00AD¤¦¸ºÄ\u0089\u0093\u009Aj(Md|MEfK!)=4?\u0017\u0003\u001E\u0016_«\u00AD", "") + string.Format("{0}", this.__x_x__xxxxx____x____xx.__x_x___x__xx___x______) + Unscramble("\u009F\u0098ì²¬·°Øã", "") + Environment.StackTrace, Array.Empty<object>()), 89);
            bool alreadyReported = this.disposedWithoutCompleting;
            if (alreadyReported)
            {
                logger._x___x_x_xxx_xxx_xxx_x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(Unscramble("", "\u0006½\u0001qÚ~ÈSQ4¶"), Array.Empty<object>()), 92);
            }
            else
            {
                this.disposedWithoutCompleting = true;
            }
        }

        /// <summary>
        /// Each Dispose call without completion logs again, and each call disposes the cache.
        /// </summary>
        public void Dispose()
        {
            bool flag = !this.completed;
            if (flag)
            {
                this.ReportNotCompleted();
            }
            this.__xx_xxx_____x_x____x_.Dispose();
        }

        private static readonly ILogger logger = __x_xx__x_x____x____x_x_.GetLogger(Unscramble("", "\u001DÚÚ\u0091^"));

        private readonly _xxx___xx_xxx__xxxx_.__x_xxx_x_x_x___x_x___ mode;

        private readonly __x__xx__xxxx___x_____xx._x_xx___xxxx_xx__xx_ errorReporter;

        private bool completed;

        private bool disposedWithoutCompleting;
    }
}
