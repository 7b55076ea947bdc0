/*
 * Deletes attachments through the command bound to Attachment.DeleteAttachment. The work list and
 * its context come from a static source when that source exists and holds items; otherwise they
 * come from the current selection and a shared context. A single item is deleted synchronously,
 * which may show a message and run plugin callbacks. Several items are deleted on a background
 * task, which reports progress by resending one info object to a service client. Afterwards a Box
 * is passed to a static method when a nested collection is empty, and a held reference is cleared
 * if it matches a deleted item.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xwt;
using WelreLio.____xx__x__x__x__x;
using WelreLio._x_x___x_xx_xx_xx______x;
namespace WelreLio._xxxxxxxxxx____xx_xxxxxx.____x_x__x______________
{
    [__x__x___xxx__xxxx_xx___("Attachment.DeleteAttachment")]
    public class DeleteAttachmentCommand : _xxx___xx_x_xx_x__xx
    {
        public override string _xxx_x__________xx_xx(___xx__x__xxx_xx_xx___xx args)
        {
            // Both texts use the same key, derived from the selected count, and differ only in the
            // second GetText argument: 0 here, 1 in the next method.
            return WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(__xxx__xx_xx___xxxx__xx_(_xx_x_xxxx___xxxx__xx__x.Count, null), 0, false);
        }
        public override string ___x_xx_xx_x__xx_xxx_(___xx__x__xxx_xx_xx___xx args)
        {
            return WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(__xxx__xx_xx___xxxx__xx_(_xx_x_xxxx___xxxx__xx__x.Count, null), 1, false);
        }
        public override bool _x_xx_x__xx_x__xxx___x_(___xx__x__xxx_xx_xx___xx args)
        {
            return _xxxx_x_x___x_xxx_xx___;
        }
        protected override void __xx__x_xx_xx_x__x____x_(___xx__x__xxx_xx_xx___xx args)
        {
            List<WelreLio.____xx__x__x__x__x.___xxxx____xx__x____x_x_> attachments = _x_xx__xxx_xxxxxxxxxx_xx;
            // The null-conditional avoids a throw when the static source is absent, and the
            // fallback below then replaces the null context.
            __xxxxx_xxx__x_x_xxx_xxx toolbarContext = _xxx___xx_x_xx_x__xx.___x____x_x_x_x__xx__xx?._xxxxxxx____x_x___xx_x__;
            // Falls back when there is no static source or its list is empty; with an empty static
            // list and three selected items, those three are deleted.
            if (_xxx___xx_x_xx_x__xx.___x____x_x_x_x__xx__xx == null || _x_xx__xxx_xxxxxxxxxx_xx.Count == 0)
            {
                attachments = _xx_x_xxxx___xxxx__xx__x;
                toolbarContext = _xx__x_x__xxx__xxx_x_xxx._xx_x_xxx_x_xxxxx__x___;
            }
            // For two or more items DeleteItems returns before the deletion ends, so the checks
            // below can run while the background task is still working.
            DeleteItems(toolbarContext, attachments);
            // The second operand is evaluated only when the static object is non-null; a count of
            // zero triggers the Box call.
            if (__x_xx____xxx_x__xx___x.____xx___xxx__xxx_x_xx_x != null && __x_xx____xxx_x__xx___x.____xx___xxx__xxx_x_xx_x._x_xxxxx__xxxx_xx_x_x._x__x__xx__x___x____x_xx._xxx__x_x__xx_xx_xxxx___().Count == 0)
            {
                _x__x_x______xx__xxx__x.____xx_xxx__x___xx((Box)__x_xx____xxx_x__xx___x.____xx___xxx__xxx_x_xx_x._____xx_xx_xxxx_xxxxx_x.______xxx_x___________xx);
            }
            // Proceeds only when both the outer object and its held member exist.
            if (_xx__x_x__xxx__xxx_x_xxx._xx__x__xxx_xx___x___?.__x_x_xx_x_xxx_____xxx != null)
            {
                // Find returns null when no deleted item's member equals the held value, so the
                // reference is cleared only on a match.
                if (attachments.Find((attachment) => attachment._x_x__x__x_xx___xx_x_xx_ == _xx__x_x__xxx__xxx_x_xxx._xx__x__xxx_xx___x___.__x_x_xx_x_xxx_____xxx.___xxx_x_xxx____x___.Value) != null)
                {
                    _xx__x_x__xxx__xxx_x_xxx._xx__x__xxx_xx___x___.__x_x_xx_x_xxx_____xxx = null;
                }
            }
        }
        /// <summary>
        /// Dispatches by count: an empty list does nothing, one item takes the direct path, and
        /// more items go to a background task.
        /// </summary>
        private void DeleteItems(WelreLio._x_x___x_xx_xx_xx______x.__xxxxx_xxx__x_x_xxx_xxx toolbarContext, List<WelreLio.____xx__x__x__x__x.___xxxx____xx__x____x_x_> items)
        {
            if (items.Count == 0)
            {
                return;
            }
            if (items.Count == 1)
            {
                // Both plugin action lists are gathered from the item's member before the delete
                // call is made.
                List<___x____x_xx_x_xx_x__> pluginRemoveAttachmentActions = ___x____x_xx_x_xx_x__._xx_______xx__xx_x_x_xx_(items[0].__x____xxx___xxxxx_xx__x);
                List<____x__xx__xxx_x_xx__> pluginAttachmentClickActions = ____x__xx__xxx_x_xx__._x____x_xx_x_x_xxx_x_x_(items[0].__x____xxx___xxxxx_xx__x);
                WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_.__x___x_xx_x_xxx_xx_xxx deleteResult = toolbarContext.___x___xx_x_x____x__xx__(items[0]._x_x__x__x_xx___xx_x_xx_, true);
                if (deleteResult.___x___xx_x_x_xx_xxxxx__())
                {
                    // The second text is the first reported error, or a fixed localized text when
                    // Errors is null or empty.
                    __x_x_xx____x____xx_x_x._xx__x_xxx__xx__xx___x.__x__xxxxxxx_xxx_xx_x_xx(WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(DecodeString("[pHYQU6\u001F92)K(\u0016\u0016äüê", "þñ#\u0004Ë1"), 1, false), deleteResult.Errors == null || deleteResult.Errors.Count == 0 ? WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(DecodeString("\u000E;5\u0016\u000C\u001E\u0003(ìéä´åÍÃÓÉ¡", "\u0083c`\u0006ý&Ë«Â"), 1, false) : deleteResult.Errors[0]);
                    // The plugin actions run only in this branch, that is, when the result check
                    // returns true.
                    foreach (___x____x_xx_x_xx_x__ pluginRemoveAttachmentAction in pluginRemoveAttachmentActions)
                    {
                        pluginRemoveAttachmentAction._xxx___x_xxx___xx__x_x(items[0].__x____xxx___xxxxx_xx__x);
                    }
                    foreach (____x__xx__xxx_x_xx__ pluginAttachmentClickAction in pluginAttachmentClickActions)
                    {
                        pluginAttachmentClickAction.__x_xx__xxxx_xx_x__x_x(items[0].__x____xxx___xxxxx_xx__x);
                    }
                }
                // Returning here keeps a single item out of the bulk path below.
                return;
            }
            // Task.Run is wrapped for exception logging and is not awaited, so this method returns
            // at once.
            WelreLio._xxx_x_x_xxx__xxxx__x_xx._xxx_x__x___xxxxx____x__.EnableExceptionLogging(Task.Run(() =>
            {
                // The Guid returned here is handed back by the last call of the task.
                Guid modificationId = __x_x_xx____x____xx_x_x.__x_x_xxxx_x_xx___x_x___._xx_x_x_x____xxxx___xxx_(WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(DecodeString("", "\u0011²n&="), 0, false));
                WelreLio.____xx__x__x__x__x._x_xx___x_x_xx__xx__x__ attachmentServiceClient = __x_x_xx____x____xx_x_x._xx__x_xxx__xx__xx___x;
                // This info object is sent once now, again after each progress callback, and once
                // more after its state field is set to 1.
                WelreLio.____xx__x__x__x__x._xx__xxx__x__x_x____x__x modificationInfo = WelreLio.____xx__x__x__x__x._xx__xxx__x__x_x____x__x._x_xxxxxx_xx__x___x_xx_(WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(DecodeString("ÙëÒÌ×Ó¯¬¾£ð¡\u0089\u009F\u009Fv`~p_QXRY)%*8)\u0017", ""), 0, false), toolbarContext._x___x_xx___x_x__xx___x_, toolbarContext.__x____x__xx_x_xx_xx__x.__x_______xxx__x_x___x_, (WelreLio.____xx__x__x__x__x._xx__xxx__x__x_x____x__x._x__x__xx_x_xx____x_xx_x)0, (WelreLio.____xx__x__x__x__x._xxxx_____x_x_x_xxxx_xxx)1);
                attachmentServiceClient.___x__x__xxxx_xxxx___x_(modificationInfo);
                // Only the members of the items are collected, because the bulk call takes these
                // values and not the items.
                List<Guid> ids = new();
                foreach (WelreLio.____xx__x__x__x__x.___xxxx____xx__x____x_x_ item in items)
                {
                    ids.Add(item._x_x__x__x_xx___xx_x_xx_);
                }
                toolbarContext.___x__x_xxxxxx___x_x_x(ids, true, (progress) =>
                {
                    // Each progress value overwrites the field and resends the whole info object.
                    modificationInfo.__xxxx_xxxxxx_x__xxxx_x = progress;
                    __x_x_xx____x____xx_x_x._xx__x_xxx__xx__xx___x.___x__x__xxxx_xxxx___x_(modificationInfo);
                });
                modificationInfo.___x_xx_xx___x_xx____x_ = (WelreLio.____xx__x__x__x__x._xx__xxx__x__x_x____x__x._x__x__xx_x_xx____x_xx_x)1;
                attachmentServiceClient.___x__x__xxxx_xxxx___x_(modificationInfo);
                string msg = WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(DecodeString("", ""), 0, false);
                // A separate info object, built with different enum values and the text above,
                // follows the updates as the last message.
                __x_x_xx____x____xx_x_x._xx__x_xxx__xx__xx___x.___x__x__xxxx_xxxx___x_(WelreLio.____xx__x__x__x__x._xx__xxx__x__x_x____x__x._x_xxxxxx_xx__x___x_xx_(msg, toolbarContext._x___x_xx___x_x__xx___x_, toolbarContext.__x____x__xx_x_xx_xx__x.__x_______xxx__x_x___x_, (WelreLio.____xx__x__x__x__x._xx__xxx__x__x_x____x__x._x__x__xx_x_xx____x_xx_x)4, (WelreLio.____xx__x__x__x__x._xxxx_____x_x_x_xxxx_xxx)0));
                __x_x_xx____x____xx_x_x.__x_x_xxxx_x_xx___x_x___._xxxx_xxxx_xx_xxx__xxxxx(modificationId);
            }));
        }
        /// <summary>
        /// Uses the same XOR transform as the other DecodeString copies: the key comes from the
        /// first four characters of keyText, and each character's mask is (key + 7i) mod 255.
        /// </summary>
        private static string DecodeString(string encoded, string keyText)
        {
            int key = (char)(keyText[0] + keyText[1] + keyText[2] + keyText[3]);
            char[] array = encoded.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)((int)array[i] ^ (key + i * 7) % 255);
            }
            return new string(array);
        }
    }
}
