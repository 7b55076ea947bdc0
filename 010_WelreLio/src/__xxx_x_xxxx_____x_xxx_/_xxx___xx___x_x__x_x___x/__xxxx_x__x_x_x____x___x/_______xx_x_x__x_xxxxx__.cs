/*
 * Verifies that the stored current-child setting names a record that exists. Unless a context flag
 * short-circuits it, the check builds the setting Id from the context's brain member and
 * BrainSettingKey.CurrentChildId. It then parses the setting's value as a Guid and looks that Guid
 * up in the store. A resolvable Guid ends the check silently. A missing setting or a dangling Guid
 * is logged and produces one problem entry whose fix, CurrentChildFix, holds the GUI events, the
 * connection manager and the brain for later use.
 */
using System;
using System.Linq;
using WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x;
using WelreLio._xx__xx___xxxx_x___x____;
using WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x;
using WelreLio._xx__xx___xxxx_x___x____._x___x__x_x__x_xx_x_____;

namespace WelreLio.__xxx_x_xxxx_____x_xxx_._xxx___xx___x_x__x_x___x.__xxxx_x__x_x_x____x___x;

internal sealed class _______xx_x_x__x_xxxxx__ : _x_xx___xx_x__x_xx_x_x_
{
    private static readonly ILogger Log =
        ____x_xxx__xx_x___xxx_x.GetLogger(DecryptString("ÖáõÕìÄÅÝ\u0094\u0082§½³ó\u00A0\u008A\u0086\u0098Hf{szVBF@n\u0013/&7\u0010D<\u0011\u000CõäúüêÆÝÒê\u00AD£¦½\u0089\u009C«\u0097\u0089dE}nDO]_I=\u001F3*\u000B", ""));

    private readonly GuiEvents _service;
    private readonly IBrainDataConnectionManager _connectionManager;

    public _______xx_x_x__x_xxxxx__(
        GuiEvents service,
        IBrainDataConnectionManager connectionManager)
    {
        _service = service;
        _connectionManager = connectionManager;
    }

    public override void _xxxxx_x_xx_xx__xx_x___x(_xx_xxx_x___xxx___x_x_xx context)
    {
        // When this flag is set, nothing is checked and no entry is added.
        if (context._x__x_xxxxx_xx____x_xxx_._xx_x_xx_x_x____xx__x___._x_xx_x_x___x_x_xxx__xx)
        {
            return;
        }

        // SingleOrDefault yields null when no setting matches and throws if more than one does.
        var setting = Enumerable.SingleOrDefault(
            context.____xx__x_x_x_x___xxxx_.___xxxx_x_xx__xx_______x<_______x___xx_x__x______>(),
            s => s.Id == _______x___xx_x__x______._xx_x__xxx_xxx________x_(context._____xx__x_xxxxx___xxxx_._____x____x_x_xx__x__xx,
                BrainSettingKey.CurrentChildId));

        if (setting is not null)
        {
            // The stored value must be a Guid string, because Guid.Parse throws FormatException
            // otherwise.
            var childId = Guid.Parse(setting.Value);

            // A child that resolves means the setting is valid, so no entry is added.
            if (context.____xx__x_x_x_x___xxxx_._x___xx_xxx__xx_xx_x_<_xx__x_x_x_x___xx__>(childId) is not null)
            {
                return;
            }

            // Both failure paths reach the same problem entry below and differ only in their log
            // call.
            Log._xxxx_xx_x_x__x_x(_____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(
                DecryptString("", "") +
                $"{context._____xx__x_xxxxx___xxxx_._____x____x_x_xx__x__xx}", Array.Empty<object>()), 50);
        }
        else
        {
            Log._xxxx_xx_x_x__x_x(_____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(
                DecryptString("", "-Lve") +
                $"{context._____xx__x_xxxxx___xxxx_._____x____x_x_xx__x__xx}", Array.Empty<object>()), 55);
        }

        // The fix receives the same two services injected into this check plus the context's brain
        // member, so it can run later without this context.
        context._xxx_____x_xx___xx_xxx.Add(new __xxx___x__x__x_x_x_xx_x()
        {
            _xx_x_____xx_x_x______x_ = _xxx_xxxx_x____xx_x____.GetText(
                DecryptString("", ""), 0, false),
            _xx__xxxx__x_xxx_xx_x___ = _xxx_xxxx_x____xx_x____.GetText(
                DecryptString("³\u009Frl]uVLWEW15}\u0017\u0008\u001B\u001C\u001F\u0013ãÃýôÅóÆÚÉ¤¢¥\u0094°\u0088\u008A°\u009EpicqoRD[U",
                    "ñ öî\u000B×D±/"), 0, false),
            _x_x_x_xxxxx_xxxx_x__x_ = new CurrentChildFix(
                _service,
                _connectionManager,
                context._____xx__x_xxxxx___xxxx_)
        });
    }

    /// <summary>
    /// This uses the same XOR unmasking as the other routines: the mask for index i is (seed + 7i)
    /// % 255, and seed is the char-wrapped sum of the first four key characters.
    /// </summary>
    private static string DecryptString(string value, string key)
    {
        char seed = (char)(key[0] +
            key[1] +
            key[2] +
            key[3]);

        char[] chars = value.ToCharArray();

        for (int i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
        }

        return new string(chars);
    }

    /// <summary>
    /// The fix object keeps the services and the brain for later use and also hands the GUI events
    /// to its base constructor.
    /// </summary>
    private sealed class CurrentChildFix : _x___xx________x___x_x_
    {
        private readonly GuiEvents _service;
        private readonly IBrainDataConnectionManager _connectionManager;
        private readonly _x_xxxx_x_x_xxxxx___x__x _brain;

        /// <summary>
        /// This property is expression-bodied, so GetText runs again on every read instead of being
        /// cached.
        /// </summary>
        public override string ____x_xxxxxx_xx____xx___ =>
            _xxx_xxxx_x____xx_x____.GetText(DecryptString("", "ib3áÈÖ0"), 0, false);

        public CurrentChildFix(
            GuiEvents service,
            IBrainDataConnectionManager connectionManager,
            _x_xxxx_x_x_xxxxx___x__x brain) : base(service)
        {
            _service = service;
            _connectionManager = connectionManager;
            _brain = brain;
        }

        /// <summary>
        /// This copy performs the same XOR unmasking as the outer class's routine.
        /// </summary>
        private static string DecryptString(string value, string key)
        {
            char seed = (char)(key[0] +
                key[1] +
                key[2] +
                key[3]);

            char[] chars = value.ToCharArray();

            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(chars);
        }
    }
}
