/*
 * Tries to add an item described by name, location, type and kind to the target given by targetId,
 * and turns the outcome into one result object. The private method rejects a location that matches
 * a pattern, then calls __xx_x______x__xx___x_x_.__xx_x__x_x_xx_xx__xx_x_ once and branches on
 * three parts of its Data: a returned item, a flag that ends in a message, and a flag that asks
 * the user to pick one of four choices. The chosen branch may open an existing entry, go to an
 * existing source or link, or pass a matching existing item to _xxx_x_xx_x_______xx____ before
 * opening. The public method builds a navigation object from its source and passes it to another
 * overload of the same name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace WelreLio.__xx__x___x_xxxx____x_x
{
    public partial class _xxxx_x__x_xx___x_xx____
    {
        #region Private Methods

        /// <summary>
        /// The checks run in a fixed order: location pattern, add call, returned item, first flag,
        /// second flag. Only the first matching case decides the result. If none applies, the add
        /// call's Errors are returned. mode defaults to the enum value cast from 1 when the caller
        /// leaves it out.
        /// </summary>
        private WelreLio.____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x.___x__xx___xxxx___x_xx_x _xx_x___xx___x__xxx_x_x(
            string name,
            string location,
            WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xx____xxx_x___x______x.____x__x_xx_x____xxx_x__ attachmentType,
            Guid targetId,
            WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._x_x_xxxxx_x_x___xx__xxx kind,
            bool firstFlag,
            bool secondFlag,
            WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xxxx___xxxxxxxx_xxxx_._xx__xx____x_xx_xxx_____ mode = (WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xxxx___xxxxxxxx_xxxx_._xx__xx____x_xx_xxx_____)1)
        {
            // The Regex is built on every call from the pattern text returned by
            // ___x___xxxxxx_xx_x_xxxx_. The check happens before any add, so a matching location
            // never reaches __xx_x__x_x_xx_xx__xx_x_.
            Regex invalidLocation = new Regex(___x___xxxxxx_xx_x_xxxx_("", "\u0017,x\u0003ñö\u0080~Î¾Ãï©"));
            if (invalidLocation.IsMatch(location))
            {
                // Shows a message built from three GetText values, then stops. Nothing has been
                // added at this point.
                ___xx_xx_xxxxxxxx_x_____._xx_xx_x_xxx_x__x_xx__x(
                    WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(___x___xxxxxx_xx_x_xxxx_("", ""), 0, false),
                    WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(___x___xxxxxx_xx_x_xxxx_("", "&±\u0090r\u000B"), 1, false),
                    new string[] { WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(___x___xxxxxx_xx_x_xxxx_("", "¡çO\u008A|'²ò7WÒ"), 0, false) });
                // Builds the result from a one-element string array through the same generic
                // factory used at the end with addResult.Errors, so callers get this text in the
                // same form as add errors.
                return WelreLio.____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x.___xx______x__xx_x_x_x_<WelreLio.____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x.___x__xx___xxxx___x_xx_x>.__xxxx__xx___x__x__x_x_x(
                    new string[] { ___x___xxxxxx_xx_x_xxxx_("\u001A\u0001\t\0\u001A\u0008£ëåìþÅÅ\u0094Ïª¬ð¥±\u008A\u0098Ó\u009Ek{utjJ^J\u001A..o7}\u000C\n\0\u001D\u00A0ãüüêÆ", "ë~÷ö\u0093") });
            }

            // Passes every argument through unchanged, together with the instance field
            // __xxx____x_xx___x_xx_xx_, so the add sees the same type, target, name, location,
            // kind, flags and mode this method received.
            WelreLio.____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x._xxxxxx_xxx_____x_xxxx__ addResult = __xx_x______x__xx___x_x_.__xx_x__x_x_xx_xx__xx_x_(__xxx____x_xx___x_xx_xx_, attachmentType, targetId, name, location, kind, firstFlag, secondFlag, mode);

            // A non-null item here is checked before either flag, so a returned item takes
            // priority even if a flag on the same Data is also set.
            if (addResult.Data._xxxxxx_xx____x_xx____xx != null)
            {
                // The follow-up call happens only when this setting is on. The item is still
                // wrapped and returned when the setting is off.
                if (__xx__xx__x__xx_xx______.___xxx_xx__x__x____xx_xx)
                {
                    // Passes the new item's SourceId with true and no navigation object, the same
                    // form used after a successful open further down.
                    _xx_______xx___xxxxxx_x_(addResult.Data._xxxxxx_xx____x_xx____xx.SourceId, true, null);
                }
                // Wraps the returned item itself in the result rather than the whole addResult.
                return WelreLio.____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x.___x__xx___xxxx___x_xx_x._x____x_xx_x__xx_xx_xxx(addResult.Data._xxxxxx_xx____x_xx____xx);
            }

            // Branches on kind only to choose the message. Kinds 0 and 1 insert name into the
            // message text, and every other kind inserts location.
            if (addResult.Data._____xx_x_____x__xxxxx_)
            {
                if (kind == (WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._x_x_xxxxx_x_x___xx__xxx)0)
                {
                    ___xx_xx_xxxxxxxx_x_____._xx_xx_x_xxx_x__x_xx__x(
                        WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(___x___xxxxxx_xx_x_xxxx_("SeMXFP. \u000F!(\u0002\t\u0019\u0015\u001AèùºÝËÅÕöÊ±\u00AD°²\u0084\u008C»\u0099©mcf}I\\", "ü\\íÎêó0vì"), 0, false),
                        WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(___x___xxxxxx_xx_x_xxxx_("\u0080´º©\u0095\u0081\u0081\u0091¼qxryIEJXIj\r;5\u0005&\u001A\u0001\u001DàâôüËÉùÜÔ·®¸£", "ÍúV¦²%\u007F"), 1, new string[] { name }),
                        new string[] { WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(___x___xxxxxx_xx_x_xxxx_("", "*¸\u00AD9hJÀ¯}é`\u001Fû±e"), 0, false) });
                }
                else if (kind == (WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._x_x_xxxxx_x_x___xx__xxx)1)
                {
                    ___xx_xx_xxxxxxxx_x_____._xx_xx_x_xxx_x__x_xx__x(
                        WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(___x___xxxxxx_xx_x_xxxx_("\u008C¨¾\u00AD\u0091\u0085\u009D\u009DC}dv}MAVT5f\t91\0\u000E\08ôóïöôÆÎå×ë®¢¡¼\u008A\u009D", "à>gC÷zÇ\u008A§"), 0, false),
                        WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(___x___xxxxxx_xx_x_xxxx_("", ""), 1, new string[] { name }),
                        new string[] { WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(___x___xxxxxx_xx_x_xxxx_("zJ29;5L&;", "ÅñÀ¿\u008Db"), 0, false) });
                }
                else
                {
                    ___xx_xx_xxxxxxxx_x_____._xx_xx_x_xxx_x__x_xx__x(
                        WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(___x___xxxxxx_xx_x_xxxx_("¸}e`nHFHwI0*11\r\u0002\0\u0001RÖøýÙëÒÌ×Ó§\u00AD\u0084¸\u008A\u008D\u0083\u0086\u009Dj}", "#Pn\u001Csî)\u0008"), 0, false),
                        WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(___x___xxxxxx_xx_x_xxxx_("", ""), 1, new string[] { location }),
                        new string[] { WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(___x___xxxxxx_xx_x_xxxx_("¾q\u007FfvN\ta~", "Ï»\u0096Ú+("), 0, false) });
                }
                // After the message, returns a result built from a fixed string, so the caller
                // sees this case as a non-success with its own text.
                return WelreLio.____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x.___xx______x__xx_x_x_x_<WelreLio.____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x.___x__xx___xxxx___x_xx_x>.__xxxx__xx___x__x__x_x_x(
                    new string[] { ___x___xxxxxx_xx_x_xxxx_("DJS\u0006LXI'(4.~\0\u0014\u001A\tõû¯ùó\u0084ØÝÌ²¤«", "to©\u0083¤\u001FU¥;") });
            }

            // The second flag leads to a prompt instead of a plain message. The user's answer
            // decides which of three follow-ups runs.
            if (addResult.Data._x__xxxxxx_xx_xx_x______)
            {
                // choice holds whatever string __xxxx_x___x__x___xx_xxx returns. It is compared
                // below with ==, which is ordinal string equality, against GetText values.
                string choice;
                // As in the message branch, kinds 0 and 1 pass name to the prompt text and other
                // kinds pass location. Each branch offers four option texts.
                if (kind == (WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._x_x_xxxxx_x_x___xx__xxx)0)
                {
                    choice = ___xx_xx_xxxxxxxx_x_____.__xxxx_x___x__x___xx_xxx(
                        WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(___x___xxxxxx_xx_x_xxxx_("¨\u008C\u0092p~xvxgY@Z!!=20\u0011B5\u0013ííÎâéÅÈÚÜ¤\u0093¡\u0097®\u0082\u0083\u009F", "Ðûù'¬\u0081ûÝ\u009Du¾ïTrË"), 0, false),
                        WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(___x___xxxxxx_xx_x_xxxx_("", ""), 1, new string[] { name }),
                        new string[]
                        {
                            WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(___x___xxxxxx_xx_x_xxxx_("", "0Ûæ¨¤HB:n\u0094\u0094"), 0, false),
                            WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(___x___xxxxxx_xx_x_xxxx_("éËÓ²¼¦¸º¥\u009F\u0086\u0098b`bssP\u0005s]$", "Ñ*2~[1DVý"), 0, false),
                            WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(___x___xxxxxx_xx_x_xxxx_("", ""), 0, false),
                            WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(___x___xxxxxx_xx_x_xxxx_("aS[J4. 2\u001D\u0017\u001E\u0010\u001B\u0017ëèúï\u008CûÕÇÒ¤¯¶", "Ý\u009BXRkÔ\tÞ"), 0, false)
                        });
                }
                else if (kind == (WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._x_x_xxxxx_x_x___xx__xxx)1)
                {
                    choice = ___xx_xx_xxxxxxxx_x_____.__xxxx_x___x__x___xx_xxx(
                        WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(___x___xxxxxx_xx_x_xxxx_("Âöüï×Ãßßþ²¹µ¸\u008A\u0084\u0095\u0099\u008A(K{wFLBvJ1-02\u0004\u000C;\u0019?öêû÷", "ÂùþËtQ\u0012¤mIë\rnç³e° ß"), 0, false),
                        WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(___x___xxxxxx_xx_x_xxxx_("\u0080´º©\u0095\u0081\u0081\u0091¼qxryIEJXIj\r=5\u0004\u0002\u001C4\u0008÷ëòðúÂùÛù°¨¹¹", "Ä\u008C¤ÏéaÞ\u000C"), 1, new string[] { name }),
                        new string[]
                        {
                            WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(___x___xxxxxx_xx_x_xxxx_("Ìàè×Åß\u0096ü§£·¾\u008E", ""), 0, false),
                            WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(___x___xxxxxx_xx_x_xxxx_("\"\u0016\u001C\u000F÷ãÿÿÞÒÙÕØª¤µ¹ªË\u00AD\u0097\u009E", ""), 0, false),
                            WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(___x___xxxxxx_xx_x_xxxx_("&\u0012\u0018\u000B\u000BïãóÚÖÝÑÔÖ¨©½®Ï¦\u008E\u0080\u0094bmg\u007F", ""), 0, false),
                            WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(___x___xxxxxx_xx_x_xxxx_("ù»£¢¬¶\u0088\u008Aµ\u008FwkrprCC@\u0015\u0010, ;?\u0006\t", ""), 0, false)
                        });
                }
                else
                {
                    choice = ___xx_xx_xxxxxxxx_x_____.__xxxx_x___x__x___xx_xxx(
                        WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(___x___xxxxxx_xx_x_xxxx_("", "\u008Có9\n\u0003òi÷hÜ"), 0, false),
                        WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(___x___xxxxxx_xx_x_xxxx_("ÈìòÑÝÙÙÙ\u0084¸§»\u0082\u0080\u0082\u0093\u0093q\"FhMi[B\\'#7=4\u0008,\u0007\u001Dêä", "§hÉ³\u008C\u0090y¤«/("), 1, new string[] { location }),
                        new string[]
                        {
                            WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(___x___xxxxxx_xx_x_xxxx_("", "µþBfå\u0014ªæ"), 0, false),
                            WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(___x___xxxxxx_xx_x_xxxx_("àÔÚÉµ¡¡±\u009C\u0090\u009F\u0093\u009Aiejxi\njV]", "4ìÓ°2R"), 0, false),
                            WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(___x___xxxxxx_xx_x_xxxx_("", "\u001Cy\u00AD\u0019]²vuÔnÃãÝÂ"), 0, false),
                            WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(___x___xxxxxx_xx_x_xxxx_("", ""), 0, false)
                        });
                }

                // First choice: open the entry identified by
                // addResult.Data.__xxxx___x_x_x_x___xx_x instead of adding a new one.
                if (choice == WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(___x___xxxxxx_xx_x_xxxx_("E\u007FgfhJDVyK2,73\u000F\u000C\u001E\u0003PÄè÷", "ARe\u0007ZO&ÙÄ\u0081C"), 0, false))
                {
                    WelreLio.____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x.___x__xx___xxxx___x_xx_x openResult = __xx_x______x__xx___x_x_._______x___x_x_xxxx_x___(__xxx____x_xx___x_xx_xx_, addResult.Data.__xxxx___x_x_x_x___xx_x);
                    // The follow-up runs only when the open succeeded and the setting is on. It
                    // uses the SourceId of the first item in the opened result's Attachments.
                    if (openResult._x__xxxx___x_xxx__xxx__() && __xx__xx__x__xx_xx______.___xxx_xx__x__x____xx_xx)
                    {
                        _xx_______xx___xxxxxx_x_(openResult.Data.Attachments.FirstOrDefault().SourceId, true, null);
                    }
                    // Returns the open result as it is, including its errors when the open failed.
                    return openResult;
                }

                // Second choice: go to the existing entry. existingType is nullable, so a null
                // value, or any value other than 2 or 3, skips both moves below but still returns
                // the navigated result.
                if (choice == WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(___x___xxxxxx_xx_x_xxxx_("Âöüï×Ãßßþ²¹µ¸\u008A\u0084\u0095\u0099\u008A(CumKNQC[", ""), 0, false))
                {
                    WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xx____xxx_x___x______x.____x__x_xx_x____xxx_x__? existingType = addResult.Data.___x_xxxxxx_xx__xx_xxxxx;
                    if (existingType == (WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xx____xxx_x___x______x.____x__x_xx_x____xxx_x__)2)
                    {
                        _xx_______xx___xxxxxx_x_(addResult.Data.___xx_xx__x_x_x____x_.Value, true, null);
                    }
                    else if (existingType == (WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xx____xxx_x___x______x.____x__x_xx_x____xxx_x__)3)
                    {
                        // For type 3 the id is first resolved to a link through
                        // _x___xx___xx__xx__x__xx_, and the link supplies both the target and the
                        // navigation data.
                        WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._x_xxx___xxxxx_xxxx___x_ link = _x___xx___xx__xx__x__xx_(addResult.Data.___xx_xx__x_x_x____x_.Value).Link;
                        // The navigation object carries the link's Id, read through a cast to
                        // ____xx_x___xx_x__xxxxx_x, together with type 3 and a fixed value from
                        // _x_x_xx_x_x_x__x_x_x__x_.
                        WelreLio.__xx__x___x_xxxx____x_x._x__xxxxx_x_x___xx__x__x.____x___x_xxxx_x__x_____ navigation = new WelreLio.__xx__x___x_xxxx____x_x._x__xxxxx_x_x___xx__x__x.____x___x_xxxx_x__x_____(
                            ((WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.____xx_x___xx_x__xxxxx_x)link).Id,
                            (WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xx____xxx_x___x______x.____x__x_xx_x____xxx_x__)3,
                            WelreLio.__xx__x___x_xxxx____x_x._x__xxxxx_x_x___xx__x__x._x_x_xx_x_x_x__x_x_x__x_._x____x__x_x_xxx__xx____);
                        // The navigation is registered before moving to the link's ThoughtIdA, and
                        // the same object is handed to that move.
                        ___xxxx_xx_xxx__x__xx_x_.___xx___xx_x_x___xxxx_(navigation);
                        _xx_______xx___xxxxxx_x_(link.ThoughtIdA, true, navigation);
                    }

                    // Builds the result from a fixed message. Its Data is replaced on the next
                    // line.
                    WelreLio.____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x.___x__xx___xxxx___x_xx_x navigated = WelreLio.____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x.___xx______x__xx_x_x_x_<WelreLio.____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x.___x__xx___xxxx___x_xx_x>.__xxxx__xx___x__x__x_x_x(
                        new string[] { ___x___xxxxxx_xx_x_xxxx_("õÏ¶¨³¿³\u0080\u0082\u0087Úcebr\u007FAU\u0013_9!<\".D\u0002\u001CYâõïüò\u008D\u008AäËÚ´íµ¨\u0089\u008C\u0094×\u008Ai-zzT@WVJ l'5A\u001C\u0007\u001F\u000E¤ÿúöÕÀÆÁ\u0092", "âÀ-ã/\u0096µ") });
                    // Replacing Data with a fresh object whose DidNavigate is true lets the caller
                    // tell this outcome apart from an added or opened item.
                    navigated.Data = new WelreLio.____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x.__xx___x___x_xx_xx_x_xx();
                    navigated.Data.DidNavigate = true;
                    return navigated;
                }

                // Third choice: like the first, but before opening it looks for an existing item
                // at the same location under the stored id and type.
                if (choice == WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(___x___xxxxxx_xx_x_xxxx_("", "Sìp!c\"7\u009E"), 0, false))
                {
                    // Fetches the items recorded for addResult.Data.___xx_xx__x_x_x____x_.Value
                    // with the same attachmentType used for the add.
                    WelreLio.____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x._x_xx__xxx_x_x_____xx_x<List<WelreLio.____x___xxxxx_x_xx_xxxx.__xx_x___x_x__xx__x__>> existing = _x_x__x_x____x_xxx_xx_x(addResult.Data.___xx_xx__x_x_x____x_.Value, attachmentType);
                    WelreLio.____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x.___x__xx___xxxx___x_xx_x openResult;
                    // If fetching fails, the search is skipped and the entry is still opened
                    // below.
                    if (existing._x__xxxx___x_xxx__xxx__())
                    {
                        foreach (WelreLio.____x___xxxxx_x_xx_xxxx.__xx_x___x_x__xx__x__ item in existing.Item)
                        {
                            // The match ignores case under invariant culture. For example, a
                            // stored value that differs from location only in letter case counts
                            // as a match. Only the first match is used because of the break.
                            if (item._x____x_xxxxxxxxxxx__x_.Equals(location, StringComparison.InvariantCultureIgnoreCase))
                            {
                                // The matched item's own field is passed with true before the open
                                // runs, so this call always comes before the open.
                                _xxx_x_xx_x_______xx____(item._xx_xx___x_xx___xx___x_x, true);
                                break;
                            }
                        }
                    }
                    // The same open as in the first choice, with the same setting-gated follow-up
                    // on the first attachment.
                    openResult = __xx_x______x__xx___x_x_._______x___x_x_xxxx_x___(__xxx____x_xx___x_xx_xx_, addResult.Data.__xxxx___x_x_x_x___xx_x);
                    if (openResult._x__xxxx___x_xxx__xxx__() && __xx__xx__x__xx_xx______.___xxx_xx__x__x____xx_xx)
                    {
                        _xx_______xx___xxxxxx_x_(openResult.Data.Attachments.FirstOrDefault().SourceId, true, null);
                    }
                    return openResult;
                }

                // Any answer that equals none of the three compared texts, including a dismissed
                // prompt, ends here with a fixed message and no open or move.
                return WelreLio.____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x.___xx______x__xx_x_x_x_<WelreLio.____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x.___x__xx___xxxx___x_xx_x>.__xxxx__xx___x__x__x_x_x(
                    new string[] { ___x___xxxxxx_xx_x_xxxx_("Àüû÷þÌÆ××´ç¯¹®\u0086\u008B\u0095\u0081 bv|oWY\u0011QQf/&:\u000B\u0007^W+öéáºÅÍÌÚÔª®¶ù\u0094\u0088Î\u0094\u0098`", "\u0099©vÇÅ") });
            }

            // No item and neither flag: the add call's own Errors become this method's result.
            return WelreLio.____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x.___xx______x__xx_x_x_x_<WelreLio.____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x.___x__xx___xxxx___x_xx_x>.__xxxx__xx___x__x__x_x_x(addResult.Errors);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Takes a source plus properties, filter, flag and values. It does no work of its own
        /// before forwarding them.
        /// </summary>
        public WelreLio.____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x.___x__xx___xxxx___x_xx_x _xxx_x_x___xxxxx____x_x(
            WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.IAttachmentSource source,
            Dictionary<string, WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xxx_xxxxxxx___x____xxxx> properties,
            __xx_x__x__xxx____x_xx filter, bool flag, params string[] values)
        {
           // Wraps source with the fixed value ___xxx__xxx__x___xxxx__x in a new navigation object
           // and passes null as the overload's first argument. properties, filter, flag and values
           // are passed on unchanged.
           return  _xxx_x_x___xxxxx____x_x(null, new WelreLio.__xx__x___x_xxxx____x_x._x__xxxxx_x_x___xx__x__x.____x___x_xxxx_x__x_____(source, WelreLio.__xx__x___x_xxxx____x_x._x__xxxxx_x_x___xx__x__x._x_x_xx_x_x_x__x_x_x__x_.___xxx__xxx__x___xxxx__x), properties, filter, flag, values);
        }

        #endregion
    }
}
