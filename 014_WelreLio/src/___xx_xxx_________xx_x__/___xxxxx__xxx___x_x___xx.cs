using System;
using WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_;

namespace WelreLio.___xx_xxx_________xx_x__
{
    /// <summary>
    /// Represents the logic for core operations
    /// </summary>
    public class ___xxxxx__xxx___x_x___xx : IDisposable
    {
        private static readonly ILogger Logger = _x____xxxx_xxxx__x___.GetLogger(Decode("Epzd_UR,g\u00138,\0B1\u0008àááÂïÅÅÁØ£³§º²", "ë¨á\u009A\u0004"));

        private readonly _xx_xxxx___xx_x____xxx_._x___xx_xxx_xxxxx__x__xx _storageMode;
        private readonly __x_xx___x_x__x__xxx_._xx__xxx_x_xx__xxx_____x _loader;

        private bool _started;
        private bool _stopReported;

        /// <summary>
        /// Gets the ID of the host
        /// </summary>
        public Guid ___xxxx__xxx___xx_xx_x
        {
            get { return _xx___xxx_x_x__xxx__x_x_._x_x_x_x____x_____x___x_; }
        }

        /// <summary>
        /// Gets the queue
        /// </summary>
        public _xx_x__x_x_xx_xxx____xx._xxxx__xx___xxxx_x___xx_ __xxxx___x___xx_xxx_x___ { get; }

        /// <summary>
        /// Gets the cache
        /// </summary>
        public __x_xx___x_x__x__xxx_.____xxx__x__xxxxx_xxx__x __xxx____x_xxxx__x__x__ { get; private set; }

        /// <summary>
        /// Gets the exception logger
        /// </summary>
        public __x___xxxx_x_xxxx_xxx__ __xx____x___xx__xx_x___ { get; private set; }

        /// <summary>
        /// Gets the storage provider
        /// </summary>
        public ____xxxxx_xxxx_____xxx _xx___xxx_x_x__xxx__x_x_ { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="___xxxxx__xxx___x_x___xx"/> class
        /// </summary>
        public ___xxxxx__xxx___x_x___xx(_xx_xxxx___xx_x____xxx_._x___xx_xxx_xxxxx__x__xx storageMode, ____xxxxx_xxxx_____xxx storage, __x_xx___x_x__x__xxx_._xx__xxx_x_xx__xxx_____x loader, _xx_xxxx___xx_x____xxx_._xx_____x_____xx_x__x exceptionLogger, _xx_x__x_x_xx_xxx____xx._xxxx__xx___xxxx_x___xx_ queue)
        {
            _storageMode = storageMode;
            _xx___xxx_x_x__xxx__x_x_ = storage;
            _loader = loader;
            __xx____x___xx__xx_x___ = __x___xxxx_x_xxxx_xxx__.__x______x__x_x_x____x__(storage._x_x_x_x____x_____x___x_, exceptionLogger);
            __xxxx___x___xx_xxx_x___ = queue;
        }

        /// <summary>
        /// Sets the cache
        /// </summary>
        /// <param name="cacheName">The name of the cache</param>
        /// <param name="args">The arguments to use when constructing the cache</param>
        public void ____x_x__x_x_x__x_x___x(string cacheName, params string[] args)
        {
            if (__xxx____x_xxxx__x__x__ == null)
            {
                // --- Build the cache
                __xxx____x_xxxx__x__x__ = new __x_xx___x_x__x__xxx_.____xxx__x__xxxxx_xxx__x(cacheName, args);
            }
        }

        /// <summary>
        /// Sets the storage provider
        /// </summary>
        /// <param name="providerName">The name of the provider</param>
        /// <param name="args">The arguments to use when constructing the provider</param>
        public void __x___x__x__xxx_x_xxxx_x(string providerName, params string[] args)
        {
            __xxx____x_xxxx__x__x__._x_x___x_x_x_x__x____xx_(providerName, args);
        }

        /// <summary>
        /// Removes the cache
        /// </summary>
        public void ___x___xxx_xx_x_xx_xxxx_()
        {
            __xxx____x_xxxx__x__x__ = null;
        }

        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);

            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            return new string(chars);
        }

        /// <summary>
        /// Starts the services
        /// </summary>
        public void __xx__xx__xxxxxxx_x__xx()
        {
            if (_started) throw new InvalidOperationException(Decode("ª\u0091\u0099\u0090iy4xMD]^Je-s\u0018\u0013\t\u0006\u0018]ðùó÷ÓÆÍÁÕ¬¤ñ¬·\u0087\u0099Ô\u0093by1ysTHU_;i22;\u000BL\u0010\u0015ìåæâéÁÏ\u009C", "¸/§Zæ÷"));

            _started = true;

            __xxxx___x___xx_xxx_x___._x__xx__x__x___x_xx_x();

            // --- If there is a cache provider, load from it
            if (__xxx____x_xxxx__x__x__ != null && _storageMode == default(_xx_xxxx___xx_x____xxx_._x___xx_xxx_xxxxx__x__xx))
            {
                _loader.___xx____xxxxx_x_xx__x__(_xx___xxx_x_x__xxx__x_x_, __xxx____x_xxxx__x__x__);
            }

            if (__xx____x___xx__xx_x___._x_xx___x_xx_xx__x___xx_())
            {
                __x__x_x_xx_____x____x._x__xx__x_____x__xxxx_(new __x___x__xxxxx_x__xxx___(__xx____x___xx__xx_x___));
            }
        }

        private void ReportStopWithoutStart()
        {
            Logger.___xxx__xxxx__xxx____xxx(_xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(Decode("¥\u0091ja}uE\tRV].l\u0011(\0\u0001\u0001\"\u000FååáøÃÓÇÚÒãçñ", "\u0082²÷ÊÊ|¶") + $"{__xx____x___xx__xx_x___._____xxxx___x_x_xx__xx_}" + Decode("", "ÓÄî@Y") + Environment.StackTrace), 89);

            if (_stopReported)
            {
                Logger.__xx_xxxxxxxx___xxxxx_xx(_xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(Decode("²\u0099niaa<qE]T]'.?wB\u0008\u001C\u0005\u001BäèêºÓÇÃÚØ\u00A0ë°¸\u0083\u008CÏ", "FüíÀ¥ù\u00178ëo")), 92);
            }
            else
            {
                _stopReported = true;
            }
        }

        /// <summary>
        /// Stops the services
        /// </summary>
        public void Dispose()
        {
            if (!_started)
            {
                ReportStopWithoutStart();
            }

            __xxxx___x___xx_xxx_x___.Dispose();
        }
    }
}
