/*
 * Wraps one service object as a remote-call client: each override builds a named request, attaches
 * its arguments and hands it back to the service for execution. Most methods follow the same path:
 * `_xx_xxx___x_xx___x_x____` creates the request from a name produced by `Unscramble`. A chain of
 * `_x_xx______xx_xxx____x__` calls then adds each argument under its own `Unscramble`d name. Last,
 * one of the service's generic dispatch methods returns a result typed by its type argument. The
 * only shared state is the two readonly fields set in the constructor, so nothing here forces any
 * order among the calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using WelreLio._xx__x_x__xx_x___x_xx_;
using WelreLio._xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x;
using WelreLio._xx__x_x__xx_x___x_xx_.___x___x_x_x_x_x___;
using WelreLio._xx__x_x__xx_x___x_xx_.___xxxxxxx__xxxxx__x___;
using WelreLio._xx__x_x__xx_x___x_xx_.__x_x_x__xxxxx_x__x_x;
using WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______;
using WelreLio._xx__x_x__xx_x___x_xx_.__xx____xxx__x_x_xxx_xx;

namespace WelreLio.___x___________xx_x_xx.__x__x_x_x___xxx_xxx__;


#pragma warning disable 8981

/// <summary>
/// Implements the abstract members of `__x_xxxxxxx___xxx__xx__x` by turning each call into a
/// request on `_service`; the class itself keeps no per-call state, so results come entirely from
/// the service.
/// </summary>
public class _____x__xx_____xxx__xxx : __x_xxxxxxx___xxx__xx__x {
    /// <summary>
    /// Builds every request and runs it; all overrides except `Unscramble` go through this one
    /// instance.
    /// </summary>
    private readonly __x_____x___x__x_x_xx _service;
    /// <summary>
    /// Only read by the two-string async method, which copies one of its members into the request
    /// at call time rather than at construction.
    /// </summary>
    private readonly _xx__x_x__xx_x___x_xx_._x__xxxxxxxx_xxxxxx___x_ _options;

    /// <summary>
    /// Stores both references exactly as given, without a null check; a null service would only
    /// fail later, when some member dereferences it.
    /// </summary>
    public _____x__xx_____xxx__xxx(__x_____x___x__x_x_xx service, _xx__x_x__xx_x___x_xx_._x__xxxxxxxx_xxxxxx___x_ options) {
        _service = service;
        _options = options;
    }

    /// <summary>
    /// Returns the service's synchronous result unchanged, typed as a wrapper around bool.
    /// </summary>
    public override _xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x._xxxx_xx_x_xxxx_xx_xx<bool> __x__x_xxx_x_xx_x___xx__(Guid id) {
        // The request carries one argument, the id, added under its own computed name.
        __xxxxx______xx__x__ request = _service._xx_xxx___x_xx___x_x____(Unscramble("©g{frliCTS\"g\v98\u0017)\0\u0018ééËíõÐÞ", "¡\u0088Ýò\u0081"))._x_xx______xx_xxx____x__(Unscramble("ÈÃÙÖ¨¤°", "\u008EÍ\u008CÁÈ(\u001Bu:¹"), id);

        // The type argument decides how the service's result is typed; a mismatch with what the
        // service produces is not checked here.
        return _service._xxxxxx_xx_xxxxxxxx<_xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x._xxxx_xx_x_xxxx_xx_xx<bool>>(request);
    }

    /// <summary>
    /// Sends no request at all; the answer comes straight from a service member.
    /// </summary>
    public override bool __x_____xxxxx_xx_xxx__x() {
        return _service._x__x__x___x_x__x__x_x_x();
    }

    /// <summary>
    /// Awaits the service, so the caller gets a task that finishes when the service's returned task
    /// finishes.
    /// </summary>
    public override async System.Threading.Tasks.Task<_xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x._xx_xxx_____x_xx_x_> ___x__x_xx_xx__xx__x(string text1, string text2) {
        // Three values go into the request: both strings, then an options member that is read
        // fresh on each call, so a later change to that member shows up in the next request.
        __xxxxx______xx__x__ request = _service._xx_xxx___x_xx___x_x____(Unscramble("", ""))._x_xx______xx_xxx____x__(Unscramble("", "=7Å^={\u0010´"), text1)._x_xx______xx_xxx____x__(Unscramble("O'>',\r\u001B\u0014", "î\u0085ýÌí"), text2)._x_xx______xx_xxx____x__(Unscramble("÷âõ÷ÁÓÛÇÙ", "A\u008A\u008E*%Ì`\u00AD"), _options.__x__x_x_xx_x_xxxxxxxxx);

        // Uses the async dispatch method `__xxxx_x___xxxxxxxxxx_`, the same one used by the other
        // string/id async calls in this class.
        return await _service.__xxxx_x___xxxxxxxxxx_<_xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x._xx_xxx_____x_xx_x_>(request);
    }

    /// <summary>
    /// Async counterpart of the id-plus-text pattern: id first, then the text, each under its own
    /// name.
    /// </summary>
    public override async System.Threading.Tasks.Task<_xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.__x_x_x_xxxxxxx_x_xxx_xx> ___xxxxxxx_x_x__x__xxx_x(Guid id, string text) {
        __xxxxx______xx__x__ request = _service._xx_xxx___x_xx___x_x____(Unscramble("~QI4,\"\u001B1\u0002\u0005\u0010UÀýûþ²ðÜÝÿ¡¤ºº®¢\u009F\u0085\u0090", "y\u0099%ôp\u008DÄ©¸"))._x_xx______xx_xxx____x__(Unscramble("", ""), id)._x_xx______xx_xxx____x__(Unscramble("/<>\u0004", "O/\u008F>Å.Cy"), text);

        return await _service.__xxxx_x___xxxxxxxxxx_<_xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.__x_x_x_xxxxxxx_x_xxx_xx>(request);
    }

    /// <summary>
    /// Synchronous single-id request whose result type matches several other members here, so
    /// callers handle it the same way.
    /// </summary>
    public override _xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.__x_x_x_xxxxxxx_x_xxx_xx ___xx____x__x___x_x__x_x(Guid id) {
        __xxxxx______xx__x__ request = _service._xx_xxx___x_xx___x_x____(Unscramble("\u0094«§ª\u0086\u0098½\u0097gnm:XFFTLZ\u0004?52\f", ""))._x_xx______xx_xxx____x__(Unscramble("", "\u00A0*TÃè\u000Eu´"), id);

        return _service._xxxxxx_xx_xxxxxxxx<_xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.__x_x_x_xxxxxxx_x_xxx_xx>(request);
    }

    /// <summary>
    /// Forwards eight values with no checks or conversions, so null strings reach the service as
    /// they are.
    /// </summary>
    public override async System.Threading.Tasks.Task<_xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x._x_x_______xx_x_xx_x_x__> _xxxx_x__xxx_xxxx_____x_(string text1, string text2, string text3, string text4, string text5, bool flag1, bool flag2, string text6) {
        // Arguments are chained in signature order: five strings, two bools, then the last string;
        // each call to `_x_xx______xx_xxx____x__` returns the request, which lets the chain
        // continue.
        __xxxxx______xx__x__ request = _service._xx_xxx___x_xx___x_x____(Unscramble("", ""))._x_xx______xx_xxx____x__(Unscramble("ýòÇÄØ", "*:Mæä\u0005Å\u0012MyÆM\u0087"), text1)._x_xx______xx_xxx____x__(Unscramble("ùñäíÒÃÁÞ", "\u001AÙ×½Ä}\u0011"), text2)._x_xx______xx_xxx____x__(Unscramble("ÁÇÇÏ·\u0084°µº", ".cþ\u0017p;G¢úÂê\u0095"), text3)._x_xx______xx_xxx____x__(Unscramble("U!4:\u001B=\u000E\u000F", "\u0015gkQ"), text4)._x_xx______xx_xxx____x__(Unscramble("", "`ÕÃVÅ´["), text5)._x_xx______xx_xxx____x__(Unscramble("\u0001\u0013\n÷ç÷íÔÂÜ", "ô\u0081\u008An"), flag1)._x_xx______xx_xxx____x__(Unscramble("", "Zt¿)\u0097&\n3\r9"), flag2)._x_xx______xx_xxx____x__(Unscramble("", ""), text6);

        return await _service.__xxxx_x___xxxxxxxxxx_<_xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x._x_x_______xx_x_xx_x_x__>(request);
    }

    /// <summary>
    /// Turns a character string back into a readable name by XOR with a key-derived mask; because
    /// XOR undoes itself, running the output through again with the same key gives back the input.
    /// </summary>
    static string Unscramble(string text, string key) {
        // Only the first four key characters count; a key shorter than four throws
        // IndexOutOfRangeException before the text is touched, and a longer key's extra characters
        // are ignored. The sum is cast to char, so it wraps modulo 65536.
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        // Works on a copy of the characters, so the input string is left as it was, and an empty
        // text yields an empty result.
        char[] chars = text.ToCharArray();

        for (int i = 0; i < chars.Length; i++) {
            // `%` binds tighter than `^`, so the mask is `(seed + i*7) % 255`, which always lies
            // between 0 and 254. Only the low eight bits of each character can change. Example:
            // key codes 10, 20, 30 and 40 give seed 100, so the masks run 100, 107, 114, and so
            // on. At i = 22 the mask is 254; at i = 23 it wraps, since 261 % 255 is 6.
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
        }

        // Builds a new string from the changed array; the array is not kept.
        return new string(chars);
    }

    /// <summary>
    /// A request with no arguments; only its name is sent.
    /// </summary>
    public override _xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x._x_xxxx_xx_x_xx_x_x_xxx_ _x______xxxx__xxx____x__() {
        __xxxxx______xx__x__ request = _service._xx_xxx___x_xx___x_x____(Unscramble("", "\u009E\u000E;\r"));

        return _service._xxxxxx_xx_xxxxxxxx<_xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x._x_xxxx_xx_x_xx_x_x_xxx_>(request);
    }

    /// <summary>
    /// Sends one string argument and gets back a wrapped value of a model type from the same
    /// library.
    /// </summary>
    public override _xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x._xxxx_xx_x_xxxx_xx_xx<_xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_x___xxx__xx___x__.__xxx_x_xx_xx_x___x__xxx> __________xxx_x__xxx_x__(string text) {
        __xxxxx______xx__x__ request = _service._xx_xxx___x_xx___x_x____(Unscramble("öÉÁÌ¤º\u0083¹º\u008D\u0088Ý¾d|IcqHjQZ/2 !\u0015\r\f\u001E", "\u0081\ny\u00A0\u00A0\u0085\n"))._x_xx______xx_xxx____x__(Unscramble("@UX* >2\r\f\v\u001D\u001Bõýýó", "\u0090\u00A0É2ý~P½"), text);

        return _service._xxxxxx_xx_xxxxxxxx<_xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x._xxxx_xx_x_xxxx_xx_xx<_xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_x___xxx__xx___x__.__xxx_x_xx_xx_x___x__xxx>>(request);
    }

    /// <summary>
    /// Another argument-free request, dispatched synchronously like the one above.
    /// </summary>
    public override _xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x._x_xxxx___x__x_x_xx_____ _xxx__xxxxxxxx__xx_x_xxx() {
        __xxxxx______xx__x__ request = _service._xx_xxx___x_xx___x_x____(Unscramble("", "¦|LðÞ\u0014¶)"));

        return _service._xxxxxx_xx_xxxxxxxx<_xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x._x_xxxx___x__x_x_xx_____>(request);
    }

    /// <summary>
    /// Takes no arguments and returns a wrapped string straight from the service.
    /// </summary>
    public override _xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x._xxxx_xx_x_xxxx_xx_xx<string> __xxx_xx_x__x_____xxx_x_() {
        __xxxxx______xx__x__ request = _service._xx_xxx___x_xx___x_x____(Unscramble("_vhWM]zR#\"1v'\u0002\u001A:\fæäÐñÞÖÄÿÞ»", "\u0015w\u008Cò8\u000B7+n0ç3¨"));

        return _service._xxxxxx_xx_xxxxxxxx<_xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x._xxxx_xx_x_xxxx_xx_xx<string>>(request);
    }

    public override _xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x._xxxx_xx_x_xxxx_xx_xx<string> _xx__xx_xx__x_____xx_xx_() {
        // The builder receives a second argument here, a member of `__xxxxx____x_______xxxx_`,
        // which most of the later methods also pass; the shown code sets only that member, nothing
        // else about the request.
        __xxxxx______xx__x__ request = _service._xx_xxx___x_xx___x_x____(Unscramble("Qlba{W`\\](+`\u00118\u0010-\0\u0016îóËûøáËÂÝê´¡", ""), __xxxxx____x_______xxxx_._x_xx_xx___xx___x____x_x);

        return _service._xxxxxx_xx_xxxxxxxx<_xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x._xxxx_xx_x_xxxx_xx_xx<string>>(request);
    }

    /// <summary>
    /// Combines an id and a DateTime with a third, fixed value.
    /// </summary>
    public override _xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.__x_x____x___xx__x_xxx __xxxx__x_x_____xx___x(Guid id, DateTime time) {
        // The third argument is the constant 12, sent on every call whatever the inputs are.
        __xxxxx______xx__x__ request = _service._xx_xxx___x_xx___x_x____(Unscramble("óÂÜÃÙ±\u0086¾¿¶\u0085Â³\u009EwYhv|cA]\\++9;7\u0011\u0015", ""))._x_xx______xx_xxx____x__(Unscramble("czn\u007FsmO", "Îí\u0097¬\u0005"), id)._x_xx______xx_xxx____x__(Unscramble("s{w@BGn(%*", ""), time)._x_xx______xx_xxx____x__(Unscramble("", ""), 12);

        return _service._xxxxxx_xx_xxxxxxxx<_xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.__x_x____x___xx__x_xxx>(request);
    }

    /// <summary>
    /// `count` is passed through unchecked, so zero or negative values go to the service and how
    /// they are handled is up to it.
    /// </summary>
    public override _xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x._xxxx_xx_x_xxxx_xx_xx<List<Guid>> _x_xx_x____xxxx_x_xxxxx(Guid id, int count) {
        __xxxxx______xx__x__ request = _service._xx_xxx___x_xx___x_x____(Unscramble("-àþåÿÓäÀÑÔ§ä\u0095¼\u0094´\u0097\u009B\u009FTd{wTnJF", "Ï¥ã%\u0086¨"))._x_xx______xx_xxx____x__(Unscramble("ýÔÌÝÕ\u008B\u00AD", "\u008Bóõ*Ò"), id)._x_xx______xx_xxx____x__(Unscramble("ÚÄÖÌ±", "Yt«0Ñ³cï×\"ª"), count);

        return _service._xxxxxx_xx_xxxxxxxx<_xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x._xxxx_xx_x_xxxx_xx_xx<List<Guid>>>(request);
    }

    /// <summary>
    /// Sends a required id, a nullable id and an enum value; it uses a third dispatch method,
    /// `___x_xx__xxxxxx____xx___`, which is awaited.
    /// </summary>
    public override async System.Threading.Tasks.Task<_xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x._xxxx_xx_x_xxxx_xx_xx<string>> __xxx_xxxxx_x__xx__x__x_(Guid id, Guid? optionalId, _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xxx_xx_x_xx_x_x__xx__x kind) {
        // `optionalId` is added even when null, so the request always carries that name, whether
        // or not it has a value.
        __xxxxx______xx__x__ request = _service._xx_xxx___x_xx___x_x____(Unscramble("", "Î§Ö\u000EÀ\u00A0Õ¯"))._x_xx______xx_xxx____x__(Unscramble("ÒÅß¬¢\u009A¾", ""), id)._x_xx______xx_xxx____x__(Unscramble("\u0087\u009BpnucWA", "nÎûºO&"), optionalId)._x_xx______xx_xxx____x__(Unscramble("~pjxCY`B2,", "¿{\u008F?2£¼0ç"), kind);

        // Awaited like `__xxxx_x___xxxxxxxxxx_`, but through a separate service method.
        return await _service.___x_xx__xxxxxx____xx___<_xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x._xxxx_xx_x_xxxx_xx_xx<string>>(request);
    }

    /// <summary>
    /// Single-id request through the awaited `___x_xx__xxxxxx____xx___` path.
    /// </summary>
    public override async System.Threading.Tasks.Task<_xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.__x_xxxxxx_x_______xx___> ___x_xxxxxx__xx_xxxx_x_(Guid id) {
        __xxxxx______xx__x__ request = _service._xx_xxx___x_xx___x_x____(Unscramble("òÍÝÀØ¶\u0087½¾\u0089\u0084Á²\u0099pI`xIIoV_&9\"", ""))._x_xx______xx_xxx____x__(Unscramble("ðÛÔÙÜÔìà×éäÞ°Î¤³§©²Å", "Öè\u001Dî>Oª\u008FÖÐ"), id);

        return await _service.___x_xx__xxxxxx____xx___<_xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.__x_xxxxxx_x_______xx___>(request);
    }

    /// <summary>
    /// Passes the list object as one argument; its items are not copied or checked here, so an
    /// empty or null list goes through unchanged.
    /// </summary>
    public override async System.Threading.Tasks.Task<_xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x._xxxx_xx_x_xxxx_xx_xx<bool>> _x_xx__xxxx__x_xxx_xxxx(Guid id, _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._x___x__xx_xx_xxxx kind, List<_xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_x_x_xxx_x_xx_x_x_.__x____xxx__x_xx_x_x__> items) {
        __xxxxx______xx__x__ request = _service._xx_xxx___x_xx___x_x____(Unscramble("", ""))._x_xx______xx_xxx____x__(Unscramble("&930\u000E.\n", "4±A\u001D"), id)._x_xx______xx_xxx____x__(Unscramble("", ""), kind)._x_xx______xx_xxx____x__(Unscramble("\u009Evj{waDMPO0%#+", "ÉÕ\u0095Ç7ÀôÚ\u00AD"), items);

        return await _service.___x_xx__xxxxxx____xx___<_xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x._xxxx_xx_x_xxxx_xx_xx<bool>>(request);
    }

    /// <summary>
    /// Same shape as the id-plus-text async call, but with only the id.
    /// </summary>
    public override async System.Threading.Tasks.Task<_xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.__x_x_x_xxxxxxx_x_xxx_xx> _x_______xxxxx__x__xx___(Guid id) {
        __xxxxx______xx__x__ request = _service._xx_xxx___x_xx___x_x____(Unscramble("", ""))._x_xx______xx_xxx____x__(Unscramble("", "ò)£\u0015øóPâØ-j\u0097"), id);

        return await _service.__xxxx_x___xxxxxxxxxx_<_xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.__x_x_x_xxxxxxx_x_xxx_xx>(request);
    }

    /// <summary>
    /// Async single-string request that returns the same result type as several other calls here.
    /// </summary>
    public override async System.Threading.Tasks.Task<_xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.__x_x_x_xxxxxxx_x_xxx_xx> _xxxx__x_x_xxxxxxx__x_xx(string text) {
        __xxxxx______xx__x__ request = _service._xx_xxx___x_xx___x_x____(Unscramble("", ""))._x_xx______xx_xxx____x__(Unscramble("utkgrBGT", "&\u0019©\u0017×â¢^p÷S >dëú"), text);

        return await _service.__xxxx_x___xxxxxxxxxx_<_xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.__x_x_x_xxxxxxx_x_xxx_xx>(request);
    }

    /// <summary>
    /// Marked async but awaits nothing, so the dispatch runs on the caller's thread before the
    /// method returns. The result, or any exception thrown, reaches the caller through the returned
    /// task.
    /// </summary>
    public override async System.Threading.Tasks.Task<_xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x._xxx___xxxxxx_x_x_xx_x> ____x_xxxx__xx_xxxx_xx(Guid id, long position, int count) {
        // `position` (a long) and `count` are added as given after the id, with no range checks.
        __xxxxx______xx__x__ request = _service._xx_xxx___x_xx___x_x____(Unscramble("", ""), __xxxxx____x_______xxxx_._xxx_x__x___x_xxx____x__)._x_xx______xx_xxx____x__(Unscramble("", "«öA\u00085äjz"), id)._x_xx______xx_xxx____x__(Unscramble("", "Ú1\u0091ÍÙ«×êÈ\u000B\u0001Pæ\u008F¢A"), position)._x_xx______xx_xxx____x__(Unscramble("", "ø´\u0002\u0019$Q\u00AD"), count);

        return _service._xxxxxx_xx_xxxxxxxx<_xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x._xxx___xxxxxx_x_x_xx_x>(request);
    }

    /// <summary>
    /// Unlike the method above it, this one awaits the service, so the work may finish after the
    /// call returns.
    /// </summary>
    public override async System.Threading.Tasks.Task<_xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x._xxx___xxxxxx_x_x_xx_x> _x_xx__x_x_xxxx_x____xx_(Guid id) {
        // Uses the same extra builder argument as the position/count request, with only the id
        // attached.
        __xxxxx______xx__x__ request = _service._xx_xxx___x_xx___x_x____(Unscramble("", "·\u008Ej¸ûýHi\u0018JîÕó"), __xxxxx____x_______xxxx_._xxx_x__x___x_xxx____x__)._x_xx______xx_xxx____x__(Unscramble("", "l;\u00825Ä\u0003£"), id);

        return await _service.___x_xx__xxxxxx____xx___<_xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x._xxx___xxxxxx_x_x_xx_x>(request);
    }

    /// <summary>
    /// Synchronous request keyed by an enum and built with the other extra builder argument.
    /// </summary>
    public override _xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x._x_x_______xx_x_xx_x_x__ __x__xxxx__x____x_xxxxx_(_xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.___x_x_x__x__x_x___ kind) {
        // The enum is cast to int, so the request carries its numeric value, not its name.
        __xxxxx______xx__x__ request = _service._xx_xxx___x_xx___x_x____(Unscramble("", "kåÖÅ\f\u0099½Ð\u0017"), __xxxxx____x_______xxxx_._x____xx__x____xxxx_x_x_)._x_xx______xx_xxx____x__(Unscramble("àåñÓÅ×ß³\u009C¶¦¸", ""), (int)kind);

        return _service._xxxxxx_xx_xxxxxxxx<_xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x._x_x_______xx_x_xx_x_x__>(request);
    }

    /// <summary>
    /// Id-only request using the same extra builder argument as the enum request above.
    /// </summary>
    public override _xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x._xxx_xxxxx__x_____x____x _xx_xxx_xxxx______x_xx_(Guid id) {
        __xxxxx______xx__x__ request = _service._xx_xxx___x_xx___x_x____(Unscramble("ÉÄÚÙÓÏ\u0088¤µ°\u0083È©\u0090\u0088Gj~|NCOGo:$2\u00111\0\u0002", "0*¸\u0087\fS"), __xxxxx____x_______xxxx_._x____xx__x____xxxx_x_x_)._x_xx______xx_xxx____x__(Unscramble("\u001BòæçûÕÇ", "U_oUª "), id);

        return _service._xxxxxx_xx_xxxxxxxx<_xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x._xxx_xxxxx__x_____x____x>(request);
    }

    /// <summary>
    /// The dictionary and mode value go into the request as they are; the id is added first.
    /// </summary>
    public override _xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x._xxxx_xx_x_xxxx_xx_xx<_xx__x_x__xx_x___x_xx_.___xxxxxxx__xxxxx__x___.___x_____x__x____x_x__x> ___x_x__x________x__xx__(Guid id, _xx__x_x__xx_x___x_xx_.___xxxxxxx__xxxxx__x___._x_xx_x_xxxxxx__x_xx_x__ mode, Dictionary<Guid, _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__xx___xxxx__xx_x_xxxx_> map) {
        __xxxxx______xx__x__ request = _service._xx_xxx___x_xx___x_x____(Unscramble("ÙôêéÃßøÔ¥\u00A0³ø\u0099\u0080\u0098£\u0088gZiy}vXRN4;", ""), __xxxxx____x_______xxxx_._x____xx__x____xxxx_x_x_)._x_xx______xx_xxx____x__(Unscramble("åüôõÍãÕ", "Óó\u00AD\u0012½môz"), id)._x_xx______xx_xxx____x__(Unscramble("", ""), mode)._x_xx______xx_xxx____x__(Unscramble("", ""), map);

        return _service._xxxxxx_xx_xxxxxxxx<_xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x._xxxx_xx_x_xxxx_xx_xx<_xx__x_x__xx_x___x_xx_.___xxxxxxx__xxxxx__x___.___x_____x__x____x_x__x>>(request);
    }

    /// <summary>
    /// Synchronous id-plus-text request with the extra builder argument, unlike its async
    /// counterpart further up.
    /// </summary>
    public override _xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.__x_x_x_xxxxxxx_x_xxx_xx _xx_xxxxxxxx__xxx_x_x_x(Guid id, string text) {
        __xxxxx______xx__x__ request = _service._xx_xxx___x_xx___x_x____(Unscramble("áÜ²±«§\u0090\u008C\u008D\u0098\u009B/T{wqJ^bAQ%\b&)\r\u001B\"\u0012\u000Eêþç", "\u0004]Õ{¦\u009E7"), __xxxxx____x_______xxxx_._x____xx__x____xxxx_x_x_)._x_xx______xx_xxx____x__(Unscramble("Ô×Ûß\u008A®", "P\rI\u0001w{d\rvkbÐÚ"), id)._x_xx______xx_xxx____x__(Unscramble("ãõ÷þÒÝÙØÐ", "¥\u001Bj[Þ#"), text);

        return _service._xxxxxx_xx_xxxxxxxx<_xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.__x_x_x_xxxxxxx_x_xxx_xx>(request);
    }

    /// <summary>
    /// No arguments; returns a wrapped list of model objects.
    /// </summary>
    public override _xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x._xxxx_xx_x_xxxx_xx_xx<List<_xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__x____x_xx_x_xxx____xxx>> _x_x_x_x_xxxxxxx__xx_x() {
        __xxxxx______xx__x__ request = _service._xx_xxx___x_xx___x_x____(Unscramble("ÒíýàøÖçÝÞ©¤á\u0092¹\u0097\u00AD\u009E\u0097gkkV}OO_\\^4>", "ç\u0082ò$ªR\u0099c"), __xxxxx____x_______xxxx_._x____xx__x____xxxx_x_x_);

        return _service._xxxxxx_xx_xxxxxxxx<_xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x._xxxx_xx_x_xxxx_xx_xx<List<_xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__x____x_xx_x_xxx____xxx>>>(request);
    }

    /// <summary>
    /// Two ids and a text, added in signature order.
    /// </summary>
    public override _xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.__x_x_x_xxxxxxx_x_xxx_xx __x_xx_xxx__xxxx__x_xxx_(Guid firstId, Guid secondId, string text) {
        __xxxxx______xx__x__ request = _service._xx_xxx___x_xx___x_x____(Unscramble("`_3>*$\u0011\u000B\f\u001B\u001A¯ÆýæóÀÃÐÌÚ\u0081¢»¼\u008E\u008C³\u0096\u0092ccpzP", ""), __xxxxx____x_______xxxx_._x____xx__x____xxxx_x_x_)._x_xx______xx_xxx____x__(Unscramble("éàøÉÉçÑ", "×Äyu¬ }ç\b~\n\u0081"), firstId)._x_xx______xx_xxx____x__(Unscramble("", ""), secondId)._x_xx______xx_xxx____x__(Unscramble("", ""), text);

        return _service._xxxxxx_xx_xxxxxxxx<_xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.__x_x_x_xxxxxxx_x_xxx_xx>(request);
    }

    public override _xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.__x_x_x_xxxxxxx_x_xxx_xx _x_x__xx__xx__x_xx_x_xx(Guid id) {
        __xxxxx______xx__x__ request = _service._xx_xxx___x_xx___x_x____(Unscramble("", "a\u008D\f\u00871®ÝÕE]{"), __xxxxx____x_______xxxx_._x____xx__x____xxxx_x_x_)._x_xx______xx_xxx____x__(Unscramble("+\"67\u000B%\u0017", "!,Å6\u0005dßÕ"), id);

        return _service._xxxxxx_xx_xxxxxxxx<_xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.__x_x_x_xxxxxxx_x_xxx_xx>(request);
    }

    /// <summary>
    /// Returns a wrapped DateTime from the awaited `___x_xx__xxxxxx____xx___` path.
    /// </summary>
    public override async System.Threading.Tasks.Task<_xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x._xxxx_xx_x_xxxx_xx_xx<DateTime>> _x___x__xx_x___x_x_xxx_x(Guid firstId, Guid secondId) {
        __xxxxx______xx__x__ request = _service._xx_xxx___x_xx___x_x____(Unscramble("\u00187+\u0016\u0002\u001C9\u0013äãò·ØÃÙõÏ¶¨³¿³\u0080\u0082\u0087·mmyqw@Hw[5-\u001B?0\u0001", "¯|PÎ~\u0091\u001Cç[+ç|t3¯"), __xxxxx____x_______xxxx_._x____xx__x____xxxx_x_x_)._x_xx______xx_xxx____x__(Unscramble("àûñþðìÈ", "]&Ê47¹\u0003ÛU\u0016Mò;*"), firstId)._x_xx______xx_xxx____x__(Unscramble("", "Ñ!\u000Fßz%0\u0013f"), secondId);

        return await _service.___x_xx__xxxxxx____xx___<_xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x._xxxx_xx_x_xxxx_xx_xx<DateTime>>(request);
    }

    /// <summary>
    /// Two ids with the builder's other extra argument, awaited through the same path as the
    /// previous method.
    /// </summary>
    public override async System.Threading.Tasks.Task<_xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x._xxx___xxxxxx_x_x_xx_x> _x___xxxx__x_x_xxx_xx_xx(Guid firstId, Guid secondId) {
        __xxxxx______xx__x__ request = _service._xx_xxx___x_xx___x_x____(Unscramble("ÕèæíÇÛüØÙ¬¯ü\u009D\u0084\u009C®\u0082\u0089do{wDF[pT(.", "$\u0019´\u00940"), __xxxxx____x_______xxxx_._xxx_x__x___x_xxx____x__)._x_xx______xx_xxx____x__(Unscramble("?\u0016\n\u001B\u0017Éã", "\u0081®OÝXÔüâWÒ\u009BfIÏ"), firstId)._x_xx______xx_xxx____x__(Unscramble("éûâüÇÃßÜ®³\u0087±", "K\u0086Ua_vÃ=\u00148"), secondId);

        return await _service.___x_xx__xxxxxx____xx___<_xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x._xxx___xxxxxx_x_x_xx_x>(request);
    }

    /// <summary>
    /// Id-only synchronous request sharing the common result type of the id/text calls.
    /// </summary>
    public override _xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.__x_x_x_xxxxxxx_x_xxx_xx __xxx__x_x__x__xxxx_xx__(Guid id) {
        __xxxxx______xx__x__ request = _service._xx_xxx___x_xx___x_x____(Unscramble("", "+SC\fª"), __xxxxx____x_______xxxx_._x____xx__x____xxxx_x_x_)._x_xx______xx_xxx____x__(Unscramble("mHecv\u0017mFN)'=?'\u0005\u001F\u001B\u0016îÎê", "¤e\u001FØ¬N\u008D"), id);

        return _service._xxxxxx_xx_xxxxxxxx<_xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.__x_x_x_xxxxxxx_x_xxx_xx>(request);
    }

    /// <summary>
    /// Attaches a stream instead of ordinary parameters and dispatches it through a different
    /// service method.
    /// </summary>
    public override _xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.__x_x_x_xxxxxxx_x_xxx_xx _x_xxx__x____x___xx_xx_x(Stream stream) {
        // `______xx_xxx__xxx_x____` attaches the stream under a name; the stream's position,
        // length and disposal are not changed in this method.
        __xxxxx______xx__x__ request = _service._xx_xxx___x_xx___x_x____(Unscramble("", "¸7\u007Fí>"), __xxxxx____x_______xxxx_._x____xx__x____xxxx_x_x_).______xx_xxx__xxx_x____(Unscramble("ôùéÃÚ×£äÇÅ꯷Åðægbj?ÑûÅÊë", "/´Ö(\u0082·\u000BàuEå\u009DÚ"), stream);

        // `___x_xx___x_x____xx__x_` is the synchronous dispatch used for this stream request and
        // for the request that sends a value with two flags.
        return _service.___x_xx___x_x____xx__x_<_xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.__x_x_x_xxxxxxx_x_xxx_xx>(request);
    }

    /// <summary>
    /// Six inputs, two ids, two enum-typed values, a list of ids and a bool, become one request.
    /// </summary>
    public override _xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x._xxxx_xx_x_xxxx_xx_xx<_xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__xx___xxxx__xx_x_xxxx_> _xxxxx_x_x__x_xx_x_x_xxx(Guid firstId, Guid secondId, _xx__x_x__xx_x___x_xx_.___xxxxxxx__xxxxx__x___._x_xx_x_xxxxxx__x_xx_x__ mode, _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xxxxxxxxx_x_xxx_x_xxxx_ kind, List<Guid> ids, bool flag) {
        // Arguments are added as firstId, secondId, mode, kind, then `flag` before `ids`, which is
        // not the order they have in the signature.
        __xxxxx______xx__x__ request = _service._xx_xxx___x_xx___x_x____(Unscramble("\u00A0\u009Fp\u007FueRJKZYn\u0001!?)\r\n\u001E\u0010úâÝìòÀ", ""))._x_xx______xx_xxx____x__(Unscramble("\u0005\u0004êèÛý", "GPG\u0097©"), firstId)._x_xx______xx_xxx____x__(Unscramble("QH !!\u001F9", "\u0005´¦Ò^ø§\u0094Ö\u0019-Û0"), secondId)._x_xx______xx_xxx____x__(Unscramble("\u0098kxznXyZSO=", "Vµ¾3FÓ"), mode)._x_xx______xx_xxx____x__(Unscramble("\u0005\u0004êèØöÂó×ÅÙ", "Æ¹?¶4s"), kind)._x_xx______xx_xxx____x__(Unscramble("\u0099\u0084²oj|oqP^T", ""), flag)._x_xx______xx_xxx____x__(Unscramble("X43/64\u000E\u000F\u001F\f\fÒâÆþÔÌÂÃ", "¾@uÄh"), ids);

        return _service._xxxxxx_xx_xxxxxxxx<_xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x._xxxx_xx_x_xxxx_xx_xx<_xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__xx___xxxx__xx_x_xxxx_>>(request);
    }

    /// <summary>
    /// Sends a byte buffer together with the id, an offset and a file-like position.
    /// </summary>
    public override _xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.__x_x_x_xxxxxxx_x_xxx_xx __xxx_xx_____x___xx__xx_(Guid id, byte[] data, int offset, int length, long position) {
        // `data` and `length` go to `__xxx__x_x___x___xxxxx_` together with a constant from
        // another namespace. `offset` is added separately as a plain value, so this method does
        // not slice the buffer itself. No bounds check ties offset and length to the array size.
        __xxxxx______xx__x__ request = _service._xx_xxx___x_xx___x_x____(Unscramble("M@^E_3\u0004 14\u0007D%\u000BéóëÖðÊÏßÌì¿£·\u009F\u0087\u0085\u0084\u0096½nxzp", "Uº³Z\u0092ä\u0083"), __xxxxx____x_______xxxx_._x____xx__x____xxxx_x_x_).__xxx__x_x___x___xxxxx_(_xx__x_x__xx_x___x_xx_.__xxxx__x_xx__xxx_xx__xx.___xxxxx___xx____xxxx_x_._x___xxx____x___x_x_xx_, data, length)._x_xx______xx_xxx____x__(Unscramble("L?#7\u0012\u0006", "Ze)V"), id)._x_xx______xx_xxx____x__(Unscramble("", "¢\u0010¡|áÂ9Âdtbt8'à"), offset)._x_xx______xx_xxx____x__(Unscramble("\u001F\u001D\ráëÌìèÆÙâÝÑ²", "}<¹÷ªÙ"), position);

        return _service._xxxxxx_xx_xxxxxxxx<_xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.__x_x_x_xxxxxxx_x_xxx_xx>(request);
    }

    /// <summary>
    /// Id and a long position, sent synchronously with the extra builder argument.
    /// </summary>
    public override _xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.__x_x_x_xxxxxxx_x_xxx_xx __xx_x_x___x_xx__xxxx__x(Guid id, long position) {
        __xxxxx______xx__x__ request = _service._xx_xxx___x_xx___x_x____(Unscramble("üÓÏ²®\u00A0\u0095\u008F\u0080\u0087\u0096ÓMe{mIFB\\F&\t=1:\b\u0019'\u0002ìêÔòòÑÍ", ""), __xxxxx____x_______xxxx_._x____xx__x____xxxx_x_x_)._x_xx______xx_xxx____x__(Unscramble("öõýùèÌ", "\\m\u0001ºëì"), id)._x_xx______xx_xxx____x__(Unscramble("", "Üè\u001DÓîs\u001A"), position);

        return _service._xxxxxx_xx_xxxxxxxx<_xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.__x_x_x_xxxxxxx_x_xxx_xx>(request);
    }

    /// <summary>
    /// Sends an id, an int and a text in signature order.
    /// </summary>
    public override _xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.__x_x_x_xxxxxxx_x_xxx_xx ___x_xxxxx_xxxx__x_xxxx_(Guid id, int number, string text) {
        __xxxxx______xx__x__ request = _service._xx_xxx___x_xx___x_x____(Unscramble("3\u0002\u001C\u0003\u0019ñÆþÿöÅ\u0082òÒ¬¨¼¾¤\u0080¯\u009F\u0093ggdDgKOw_-<.", "\u00048\u0001#þ\nhÎ"), __xxxxx____x_______xxxx_._x____xx__x____xxxx_x_x_)._x_xx______xx_xxx____x__(Unscramble("^MU!\04", ""), id)._x_xx______xx_xxx____x__(Unscramble("\u009Emy}qbGZXI", "\u008A-N÷6ÅÄè"), number)._x_xx______xx_xxx____x__(Unscramble("\"2h", ""), text);

        return _service._xxxxxx_xx_xxxxxxxx<_xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.__x_x_x_xxxxxxx_x_xxx_xx>(request);
    }

    /// <summary>
    /// Id-only request returning a result type that no other method here uses.
    /// </summary>
    public override _xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.__xxx_x_xx____xxx___xx_x _xx_____xxxx_x_xxxx__xx(Guid id) {
        __xxxxx______xx__x__ request = _service._xx_xxx___x_xx___x_x____(Unscramble("", "·ï\t%-QdH\u001A"))._x_xx______xx_xxx____x__(Unscramble("ÚÉÙÝ\u008C¨", "xíøJ\u0097©ËïÉ}\u008C\u0088q "), id);

        return _service._xxxxxx_xx_xxxxxxxx<_xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.__xxx_x_xx____xxx___xx_x>(request);
    }

    /// <summary>
    /// Id-only synchronous request with no extra builder argument.
    /// </summary>
    public override _xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.__x_x_x_xxxxxxx_x_xxx_xx _xxxxx_x_xxxxx_______x_x(Guid id) {
        __xxxxx______xx__x__ request = _service._xx_xxx___x_xx___x_x____(Unscramble("", "L(\u0085E¸»\f²³\bÞ5"))._x_xx______xx_xxx____x__(Unscramble("÷òüúéÃ", "Dßôk\u00977\rYÖ"), id);

        return _service._xxxxxx_xx_xxxxxxxx<_xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.__x_x_x_xxxxxxx_x_xxx_xx>(request);
    }

    /// <summary>
    /// Id and a bool, returning a wrapped model value.
    /// </summary>
    public override _xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x._xxxx_xx_x_xxxx_xx_xx<_xx__x_x__xx_x___x_xx_.___xxxxxxx__xxxxx__x___.__x_____x_x_xxx___xxx__> _xx__x_x_xxxxxx____xx__x(Guid id, bool flag) {
        __xxxxx______xx__x__ request = _service._xx_xxx___x_xx___x_x____(Unscramble("]pnUOCtP!$7t$\0\u001E\u0016\u0012ìööÉØÆÌ", "R\u007F\u008E\u00AD\u00A0[\u000B"))._x_xx______xx_xxx____x__(Unscramble("íÜÂÐó¥", "Dèé\u0087ÐMÛ\u0085g"), id)._x_xx______xx_xxx____x__(Unscramble("àûÝÏì°", "ÀÎú-M\u0087Ê\u0097ñëÂ¸%è"), flag);

        return _service._xxxxxx_xx_xxxxxxxx<_xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x._xxxx_xx_x_xxxx_xx_xx<_xx__x_x__xx_x___x_xx_.___xxxxxxx__xxxxx__x___.__x_____x_x_xxx___xxx__>>(request);
    }

    /// <summary>
    /// Sends one model value as a single argument, with no null check.
    /// </summary>
    public override _xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x._xxxx_xx_x_xxxx_xx_xx<_xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_x_x_xxx_x_xx_x_x_.___xxx_x_x___xx_x__xx> _x_____xx_xxxx___x_x_x_x(_xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.___x__xx__xx_xx___xxx value) {
        __xxxxx______xx__x__ request = _service._xx_xxx___x_xx___x_x____(Unscramble("fY1<4*\u0013\t\n\u001D\u0018\u00ADÎõãßÐØÛß¯¼¦µ¼\u0090\u008E\u0096¬qlnbxmETV", ""))._x_xx______xx_xxx____x__(Unscramble(",&%)\u0016\u0002\u0010\fôîáûßËËßÖÚª", ""), value);

        return _service._xxxxxx_xx_xxxxxxxx<_xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x._xxxx_xx_x_xxxx_xx_xx<_xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_x_x_xxx_x_xx_x_x_.___xxx_x_x___xx_x__xx>>(request);
    }

    /// <summary>
    /// Same input type and result type as the method above, plus two flags, but dispatched through
    /// the `___x_xx___x_x____xx__x_` path.
    /// </summary>
    public override _xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x._xxxx_xx_x_xxxx_xx_xx<_xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_x_x_xxx_x_xx_x_x_.___xxx_x_x___xx_x__xx> __xx_xxxxxx_xxxx_xx(_xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.___x__xx__xx_xx___xxx value, bool flag1, bool flag2) {
        __xxxxx______xx__x__ request = _service._xx_xxx___x_xx___x_x____(Unscramble("", "qDéC\u0096^ÇÚ"))._x_xx______xx_xxx____x__(Unscramble("", "\u007FY\u0003\u00A0 WmXmpç\u001C¬."), value)._x_xx______xx_xxx____x__(Unscramble("!1$\u000E\0\u001E\u0003\u001FõýîúÑÍÈ××³¢", ""), flag1)._x_xx______xx_xxx____x__(Unscramble("\u008D\u0098¢\u0098hlZfzVJV\\\u000F!(0.", ""), flag2);

        // Picking this dispatch method over `_xxxxxx_xx_xxxxxxxx` is the only difference in how
        // the request is sent compared with the single-value overload.
        return _service.___x_xx___x_x____xx__x_<_xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x._xxxx_xx_x_xxxx_xx_xx<_xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_x_x_xxx_x_xx_x_x_.___xxx_x_x___xx_x__xx>>(request);
    }

    /// <summary>
    /// A single bool decides what the service returns; the result is a wrapped model value.
    /// </summary>
    public override _xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x._xxxx_xx_x_xxxx_xx_xx<_xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_x_x_xxx_x_xx_x_x_.__x_xxx_x__xxxxxx_xx_x_> __xxx_xx_xx___x_xxxx____(bool flag) {
        __xxxxx______xx__x__ request = _service._xx_xxx___x_xx___x_x____(Unscramble("D{WZVH\r'(?>K>\u0002\u001DáóëÔÿÀÅÄÖË\u0095¹µ¯\u0097\u009A", "ÖÃ¼¿J¥\r\u0004Ç\u009A"))._x_xx______xx_xxx____x__(Unscramble("", ""), flag);

        return _service._xxxxxx_xx_xxxxxxxx<_xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x._xxxx_xx_x_xxxx_xx_xx<_xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_x_x_xxx_x_xx_x_x_.__x_xxx_x__xxxxxx_xx_x_>>(request);
    }
}
