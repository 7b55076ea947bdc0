/*
 * Holds one brain's working session. The constructor builds a context from the brain's id and the
 * given options, and keeps the store it is passed. Callers can track one current operation at a
 * time with BeginOperation, AddOperationDetail and ClearOperation. Close flushes the store,
 * retrying on errors the filter accepts, then records any open operation in the two Vulcan modes
 * and may hand the context on. Dispose logs sessions that were never closed and then disposes the
 * store, so Close is meant to come before Dispose.
 */
using System;
using System.Threading;
using WelreLio._xx_x__x__x_x__x_x_xx;
using WelreLio._xx_x__x__x_x__x_x_xx.__xxxxxxx_xxxx_xxxx_xxx__xx_;
using WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___;
using WelreLio._xx_x__x__x_x__x_x_xx.__x___x___xxxxxx_x_x_xx._x_x_x______;
using WelreLio._xxxxxx___xxx____xx_x__x;
using WelreLio._xxxxxx___xxx____xx_x__x.___x___xxxxxxxxx_x__x__x___xxxx_xx___xxx_x__;
using WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_;
using WelreLio._xxxxxx___xxx____xx_x__x.__xx__xxx_xx_xxxxx__x_;
using WelreLio._xxxxxx___xxx____xx_x__x._x__xxxx___xx__x_xx__;
using WelreLio._xxxxxx___xxx____xx_x__x._xx_x_xxxx_x_x__x_xx_;
using WelreLio._xxxxxx___xxx____xx_x__x.__xx_x_xxxxxxxxxx_xx__;
using WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx_xxxxxxx_____x___x_;
using WelreLio._xxxxxx___xxx____xx_x__x.__xxxxxx__xx_______x___;
using WelreLio._xxxxxx___xxx____xx_x__x.__xx__x__xxx_xxx_xxx___xxx__;

namespace WelreLio._xxxxxx___xxx____xx_x__x;

public class BrainSession : IDisposable
{
    private readonly ___x_xx_x___xxx_x__xxxx_.__x__x_xxxxx_xxx_x_x_xxx _mode;
    private readonly _xx_x_xxxx_x_x__x_xx_._x_xx__x_x__x__xx_x___    _operationRecorder;
    /// <summary>
    /// Close sets this before it flushes the store. If the flush fails, the session still counts as
    /// closed: Dispose will not report it and a second Close throws.
    /// </summary>
    private bool _closed;

    /// <summary>
    /// Remembers that a not-closed report was already logged, so a repeated Dispose logs an extra
    /// entry.
    /// </summary>
    private bool _notClosedReported;

    public BrainSession(___x_xx_x___xxx_x__xxxx_.__x__x_xxxxx_xxx_x_x_xxx mode, ___x_xx_xx__x__x_x_xxx_           brain,
        _xx_x_xxxx_x_x__x_xx_._x_xx__x_x__x__xx_x___    operationRecorder, ___x_xx_x___xxx_x__xxxx_._x_xx______x_xx__x_xx___ contextOptions,        __xxxxxx__xx_______x___.___x___xxxxxxxxx_x__x__x store)
    {
        _mode              = mode;
        Brain              = brain;
        _operationRecorder = operationRecorder;

        // The context is keyed by the same brain Guid property that BrainId exposes.
        Context = ___xx___x__x_xx_x_____x_._x___xx_____x__xx_xx_xx(brain.___x__x__xxxx_xx__x____x,
            contextOptions);

        Store = store;
    }

    public Guid                                                                                BrainId =>
        Brain.___x__x__xxxx_xx__x____x;

    public __xxxxxx__xx_______x___.___x___xxxxxxxxx_x__x__x Store { get; }

    public _xx_x_xxxx_x_x__x_xx_._x_xxx_xx__xxxxx___xxxx CurrentOperation { get; private set; }

    public ___xx___x__x_xx_x_____x_ Context { get; private set; }

    public ___x_xx_xx__x__x_x_xxx_ Brain { get; private set; }

    /// <summary>
    /// Only the first call starts an operation. Later calls drop their name and args until
    /// ClearOperation sets CurrentOperation back to null.
    /// </summary>
    public void BeginOperation(string name, params string[] args)
    {
        if (CurrentOperation is null)
            CurrentOperation = new _xx_x_xxxx_x_x__x_xx_._x_xxx_xx__xxxxx___xxxx(name, args);
    }

    /// <summary>
    /// Each char is XORed with (seed + i * 7) % 255, where seed is the sum of the key's first four
    /// chars; % binds tighter than ^. With key "ABCD" the seed is 266, so position 0 is XORed with
    /// 11 and position 1 with 18. Applying it twice with the same key restores the text.
    /// </summary>
    private static string Decode(string text, string key)
    {
        var seed = (char)(key[0] + key[1] + key[2] +
                       key[3]);

        var chars = text.ToCharArray();
        for (var i = 0; i < chars.Length; i++) chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);

        return new string(chars);
    }

    public void AddOperationDetail(string detail, params string[] args)
    {
        // Needs an operation already begun. While CurrentOperation is null this throws
        // NullReferenceException.
        CurrentOperation._x____xx__x___x__x_x___(detail, args);
    }

    public void ClearOperation()
    {
        CurrentOperation = null;
    }

    public void Close()
    {
        if (_closed)
            throw new InvalidOperationException(Decode("", ")Ú\u0017°"));

        _closed = true;

        // Allows up to six flush attempts. The delay doubles through 100, 200, 400, 800 and 1600
        // ms, which is 3.1 s of sleeping before the sixth failure is rethrown.
        var retryCount = 0;
        const int maxRetries = 5;
        var delay = 100;

        while (true)
            try
            {
                Store.___xx_x__xx_x_xx_xx__xxx();
                break;
            }
            catch (Exception ex) when (__________x__x__xx_x_xxx.__xx_x___xx__x__x_xx(ex))
            {
                // The remaining count is computed before retryCount is incremented, so successive
                // failures log 5, 4, 3, 2, 1 and then 0.
                Logger.____xxxxx___xx__xx_x__x_(

                    _x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(
                        Decode("+\"%<7\u000E\u000BaH,.:0|\u0007\u000B\u0005\u0019\u001Dçþñ»ÎÆÓÜÛ¡ì¶¢\u0082\u008D\u009F\u0082\u0094jb3y@]H^Ijk\u00050\u000C\u000BN\u0007\u0019÷øè¸",
                            "") +
                        $"{maxRetries - retryCount}" + Decode("",
                            "e7¡\u000F\u001Ar°}\n\u000C¾")));
                retryCount++;
                if (retryCount > maxRetries)
                    throw ;
                Thread.Sleep(delay);
                delay *= 2;
            }
            catch (Exception)
            {
                // Exceptions the filter rejects are rethrown at once, with no retry and no sleep.
                throw;
            }

        // This runs only after a successful flush, and only in the two Vulcan modes with an
        // operation open. It leaves CurrentOperation set.
        if (CurrentOperation is not null
            && _mode is ___x_xx_x___xxx_x__xxxx_.__x__x_xxxxx_xxx_x_x_xxx.VulcanBackendCore
                or ___x_xx_x___xxx_x__xxxx_.__x__x_xxxxx_xxx_x_x_xxx.VulcanClient)
            _operationRecorder.__xxxx___x___xxx__x__x__(Brain, CurrentOperation);

        // The context is wrapped in a new object and passed to the static call only when this
        // context method returns true.
        if (Context._x__xxxx_______x___xxxx_())
            _x_xx_x__xxx_x_xx__x__x._________x_x_x_x___x__x(new __xx___x_x_xx_x__xx_(Context));
    }


    private void ReportNotClosed()
    {
        // Logs the context property together with Environment.StackTrace, which shows the call
        // path that disposed the unclosed session.
        Logger._x_x__xxxxx_xxxxxxx(

            _x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(
                Decode("", "") + $"{Context.___xxxx_x_x_x__x___}" +
                Decode("]ZÒüîõö\u009E¡",
                    "/Ð3@sT\u009E\u0015") + Environment.StackTrace));

        if (_notClosedReported)
            Logger.____xxxxx___xx__xx_x__x_(
                _x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(
                    Decode(
                        "âÉÁØÒ°ë\u0080¶\u008C\u008B\u008C\u0094\u009Fo'2xLUKTX:j#73\n\u0008\u0010[àèóü¿",
                        "")));

        _notClosedReported = true;
    }

    public void Dispose()
    {
        // A session whose Close threw after setting _closed is not reported here.
        if (_closed is not true)
            ReportNotClosed();

        // The store is disposed whether or not Close ran or succeeded.
        Store.Dispose();
    }


    /// <summary>
    /// Created once, when the class is first used; the logger name is built with Decode.
    /// </summary>
    private static readonly ILogger Logger = __x__x__x_xxx_xxxx_x_x__.GetLogger(
        Decode("", "àÙ\u008E\u0002W¿ûe"));
}
