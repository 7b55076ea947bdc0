/*
 * Moves or copies the files behind the selected items, with the mode chosen by one of two concrete
 * subclasses. The shared base decides when the command is visible and enabled and builds its label
 * from the mode and the item types. Running it takes one of two paths. A single item is
 * transferred synchronously and, on success, its attachment and link records are updated. Several
 * items are transferred on a background task that publishes progress and final notifications. A
 * destination folder is asked for only when Thought or Cell items are involved.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xwt;
using WelreLio._xx__xx___xxxx_x___x____;

namespace WelreLio._x_xx_xxxxxxx__xxxx__x__._xxx_xxxx_xxxxx_x__x___
{
    /// <summary>
    /// Derived classes only assign the mode field in their constructors; all selection checks,
    /// labelling and transfer logic live here.
    /// </summary>
    public abstract class _x___xx_xxxxx_____xxx__x : _xxxx_xx__xx___x_xxx__x_
    {
        /// <summary>
        /// Transfer mode, set by each subclass constructor. It feeds the label text and the Copy
        /// check for the action name, and it is passed to every transfer call.
        /// </summary>
        protected __xxx_xx__x_x__xxxx__x_x._x_x___x_xx__xx____xxx_x ___xxx_xxx__xxxxx_x_xx_x;

        /// <summary>
        /// True when every item's entity type is Relation or BrainContent. All returns true on an
        /// empty list, so callers check the count before relying on this.
        /// </summary>
        bool AreAllRelationItems
        {
            get
            {
                return ___xx__x__x__x_xx___xxx_.All(item => item.___xxxxxxx__xx_____xx_xx.Type == __xxx_xx__x_x__xxxx__x_x._xx___xxx____xxxxxxxxxxx.Relation || item.___xxxxxxx__xx_____xx_xx.Type == __xxx_xx__x_x__xxxx__x_x._xx___xxx____xxxxxxxxxxx.BrainContent);
            }
        }

        /// <summary>
        /// Same test for the Thought and Cell group. On an empty list both group properties are
        /// true at once.
        /// </summary>
        bool AreAllThoughtItems
        {
            get
            {
                return ___xx__x__x__x_xx___xxx_.All(item => item.___xxxxxxx__xx_____xx_xx.Type == __xxx_xx__x_x__xxxx__x_x._xx___xxx____xxxxxxxxxxx.Thought || item.___xxxxxxx__xx_____xx_xx.Type == __xxx_xx__x_x__xxxx__x_x._xx___xxx____xxxxxxxxxxx.Cell);
            }
        }

        /// <summary>
        /// With several items, visibility follows the enabled check. Otherwise both flags must hold
        /// and exactly one item must exist, so an empty selection is hidden.
        /// </summary>
        public override bool __xxxx_xxx__x__xxx____x_(_xx_____x_xx_xxx____x_xx context)
        {
            if (___xx__x__x__x_xx___xxx_.Count > 1)
            {
                return _x_xx___xx_xxxx_x_xx(context);
            }
            return _xx_xxxxx___x_x______x_ && __x_xxx____xxx___x_x && ___xx__x__x__x_xx___xxx_.Count == 1;
        }

        /// <summary>
        /// Several items are enabled only when __x_xxxx_xx__xx_xxx__x_x is null and all items fall
        /// in one group. For example, a Thought mixed with a Relation gives false. With zero or one
        /// item, only the flag is returned.
        /// </summary>
        public override bool _x_xx___xx_xxxx_x_xx(_xx_____x_xx_xxx____x_xx context)
        {
            if (___xx__x__x__x_xx___xxx_.Count > 1)
            {
                return __x_xxxx_xx__xx_xxx__x_x == null && (AreAllRelationItems || AreAllThoughtItems);
            }
            return _xx_xxxxx___x_x______x_;
        }

        /// <summary>
        /// Reads the base class's implementation directly, so the item-dependent text built by the
        /// override below is not returned here.
        /// </summary>
        public override string _x____xx___x___xxxx_xxx
        {
            get
            {
                return base._x_xxx__x__xxx___xx_x__;
            }
        }

        public override string _x_xxx__x__xxx___xx_x__
        {
            get
            {
                // Falling back to the base label on an empty list also keeps the [0] index further
                // down from running.
                if (___xx__x__x__x_xx___xxx_.Count == 0) return base._x_xxx__x__xxx___xx_x__;

                // The label is a decoded prefix followed by the mode's enum name, with a suffix
                // chosen by item type appended below.
                var actionLabel = DecodeText("", "") + ___xxx_xxx__xxxxx_x_xx_x.ToString();

                // Mixed multi-item selections throw here; _x_xx___xx_xxxx_x_xx also rejects such
                // selections.
                if (___xx__x__x__x_xx___xxx_.Count > 1)
                {
                    if (AreAllRelationItems)
                    {
                        return actionLabel + DecodeText("", "\u0013 ºÞ$¶\"\u009Cé");
                    }
                    else if (AreAllThoughtItems)
                    {
                        return actionLabel + DecodeText("", "Lä÷Ð~©µ7µ{M(\u0084l");
                    }
                    else
                    {
                        throw new Exception(DecodeText("ñÅ×Á°¢\u00AD¡¹\u0087Ê\u0090\u008Ctfm}qFDE\u0018K?=1", "üIý`tR}ÕH(\u008D\u0087\u0014ò"));
                    }
                }
                else
                {
                    // A single item is matched on its _x_x_____xx___x___xxx___ member, not on the
                    // entity Type used by the group properties. A type outside the four handled
                    // ones reaches the throw at the end.
                    var firstItem = ___xx__x__x__x_xx___xxx_[0];
                    if (firstItem._x_x_____xx___x___xxx___ == __xxx_xx__x_x__xxxx__x_x._xx___xxx____xxxxxxxxxxx.Thought)
                    {
                        return actionLabel + DecodeText("", "Brain");
                    }
                    else if (firstItem._x_x_____xx___x___xxx___ == __xxx_xx__x_x__xxxx__x_x._xx___xxx____xxxxxxxxxxx.Relation)
                    {
                        return actionLabel + DecodeText("×ñóÃäÚÏ\u00AD\u008B¢¶·\u008B", "¼»t¤\u0015ø¨Ó¿®Ré");
                    }
                    else if (firstItem._x_x_____xx___x___xxx___ == __xxx_xx__x_x__xxxx__x_x._xx___xxx____xxxxxxxxxxx.Cell)
                    {
                        return actionLabel + DecodeText("¨\u009A\u0090`n`VUSaS~1+86", "cNzÂGù¹:ÀÇõ");
                    }
                    else if (firstItem._x_x_____xx___x___xxx___ == __xxx_xx__x_x__xxxx__x_x._xx___xxx____xxxxxxxxxxx.BrainContent)
                    {
                        return actionLabel + DecodeText("Brain Content Item", "");
                    }
                    throw new Exception(DecodeText("\\~rfUIPN$,o7)\u0010\n\u0011\u0011íâàá¼×ÓÁÝ", ""));
                }
            }
        }

        protected override void ___x_xx___x__xx_x__x_xx_(_xx_____x_xx_xxx____x_xx context)
        {
            // Both lists are filled before the transfer so the records that existed beforehand are
            // the ones updated afterwards.
            List<____xxx_xx___xx___x_xxx_> attachmentItems;
            List<_______xxxxx___x_x__xx> linkedItems;
            if (___xx__x__x__x_xx___xxx_.Count > 1)
            {
                // For a Relation/BrainContent selection this keeps its initial value. The
                // IsNullOrEmpty check in ProcessItemsInBackground then selects the call that takes
                // no folder.
                string destinationFolder = "";
                if (AreAllThoughtItems)
                {
                    destinationFolder = SelectDestinationFolder();
                    // A cancelled dialog returns null and ends the whole command without starting
                    // any transfer.
                    if (destinationFolder == null) return;
                    foreach (_x___x_xxxxxxx__x_x____ item in ___xx__x__x__x_xx___xxx_)
                    {
                        attachmentItems = ____xxx_xx___xx___x_xxx_._xx_xxx_xx__xx__x__x__(item._x____xx__xxxx);
                        linkedItems = _______xxxxx___x_x__xx.__xx_xx_x_xx_x_x_x____x(item._x____xx__xxxx);
                    }
                }

                ProcessItemsInBackground(destinationFolder);
            }
            else
            {
                var entity = ___xx__x__x__x_xx___xxx_[0].___xxxxxxx__xx_____xx_xx;
                ___x__x_xx_x_xx_xx___x_._x_x_x_xx_xx_x_x_x___x<string> result;
                // Thought and Cell entities are written to a user-chosen folder. Other types use
                // the transfer call that takes no path.
                if (entity.Type == __xxx_xx__x_x__xxxx__x_x._xx___xxx____xxxxxxxxxxx.Thought || entity.Type == __xxx_xx__x_x__xxxx__x_x._xx___xxx____xxxxxxxxxxx.Cell)
                {
                    var selectedFolder = SelectDestinationFolder();
                    if (selectedFolder == null) return;
                    attachmentItems = ____xxx_xx___xx___x_xxx_._xx_xxx_xx__xx__x__x__(___xx__x__x__x_xx___xxx_[0]._x____xx__xxxx);
                    linkedItems = _______xxxxx___x_x__xx.__xx_xx_x_xx_x_x_x____x(___xx__x__x__x_xx___xxx_[0]._x____xx__xxxx);
                    // The target is the chosen folder joined with the entity's Location. If
                    // Location is rooted, Path.Combine returns Location unchanged.
                    string targetPath = Path.Combine(selectedFolder, entity.Location);
                    result = _xx____x__x___x___xx_x_.______xx___xxx_x__xx_x_x.__xxxxxxx__x___xx____x__(entity, targetPath, ___xxx_xxx__xxxxx_x_xx_x);
                }
                else
                {
                    attachmentItems = ____xxx_xx___xx___x_xxx_._xx_xxx_xx__xx__x__x__(___xx__x__x__x_xx___xxx_[0]._x____xx__xxxx);
                    linkedItems = _______xxxxx___x_x__xx.__xx_xx_x_xx_x_x_x____x(___xx__x__x__x_xx___xxx_[0]._x____xx__xxxx);
                    result = _xx____x__x___x___xx_x_.______xx___xxx_x__xx_x_x.___x_x_xx__x_xxx__xxx_x_(entity, ___xxx_xxx__xxxxx_x_xx_x);
                }
                // The result is cast to the generic interface and its check method is called. Only
                // when it returns true is each attachment item and linked item given the item's
                // _x____xx__xxxx.
                if (((___x__x_xx_x_xx_xx___x_.___xxx_____xxxx___x_x_x<___x__x_xx_x_xx_xx___x_._x_x_x_xx_xx_x_x_x___x<string>>)result).__x_xxx_xx_xxx__xxxx__x_())
                {
                    foreach (____xxx_xx___xx___x_xxx_ attachmentItem in attachmentItems)
                    {
                        attachmentItem.__xx__xxxxx____x__x__x_x(___xx__x__x__x_xx___xxx_[0]._x____xx__xxxx);
                    }

                    foreach (_______xxxxx___x_x__xx linkedItem in linkedItems)
                    {
                        linkedItem._x_xx_x____xx__x__xxxx__(___xx__x__x__x_xx___xxx_[0]._x____xx__xxxx);
                    }
                }
            }
        }

        void ProcessItemsInBackground(string destinationFolder)
        {
            ___x__x_xx_x_xx_xx___x_._x_x_x_xx_xx_x_x_x___x<string> result;
            // processedCount is captured by the progress callbacks and read after the transfer
            // returns. The failed count is therefore derived from the last reported value.
            int processedCount = 0;
            int totalCount = ___xx__x__x__x_xx___xxx_.Count;
            // The entities are copied into a list before Task.Run, so the background work does not
            // read the item list itself.
            var entities = ___xx__x__x__x_xx___xxx_.Select(item => item.___xxxxxxx__xx_____xx_xx).ToList();

            // The task is started and wrapped for exception logging without being awaited, so this
            // method returns before the transfer finishes.
            _x_x_x_xx____xx__x_xx___._x_x_xxx_xx__x_xx___x___.EnableExceptionLogging(
                Task.Run(() =>
                {
                    // Copy mode picks one localized action name and every other mode picks the
                    // other. The chosen name fills the progress and result messages.
                    string actionName = ___xxx_xxx__xxxxx_x_xx_x == __xxx_xx__x_x__xxxx__x_x._x_x___x_xx__xx____xxx_x.Copy ? _xxx_xxxx_x____xx_x____.GetText(DecodeText("Hz{MGH\u0018p+=7\u0016\u0012$\u0001\u0005\u0005ÅãýýìïÃÀÔ\u0080»±¾°Ë¯\u009C\u008Aklt", "ÀôÆ\u008F`\u0001Ëæ"), 0, false) :
                                                                                                                    _xxx_xxxx_x____xx_x____.GetText(DecodeText("\\vGA[\\l\u0004?!;*\u001E0\u0015ññÉÿñÁØû×´¨\u008C§½\u008A\u0084ßµoqkq", ""), 0, false);
                    // The task is registered with a 0-of-total text, and the returned Guid is used
                    // at the end to close it.
                    Guid taskId = _x__x_x__x_xxxx________x._x__xx__xxx_xx_x__x_x_.__x_xx_xxx__x__x______(string.Format(_xxx_xxxx_x____xx_x____.GetText(DecodeText("\u008C¦·±\u008B\u008CÜ´n~jYogDB@\u0006.\"0/*\u0004\u0005\u0017=ôìýõ\u008CùÂØÙ·©\u00A0©", ""), 0, false), processedCount, totalCount, actionName));
                    GuiEvents notifier = _x__x_x__x_xxxx________x.__x___xx__xx_________x_;
                    // One notification object, created with a progress bar, is mutated and
                    // republished by every callback.
                    _x_xx__xxxx_xx_x___x__xx notification = _x_xx__xxxx_xx_x___x__xx._x__xxx_xx_xx__x__xx____(string.Format(_xxx_xxxx_x____xx_x____.GetText(DecodeText("ëßÜ¨¤µ÷\u00AD\u0088\u0098\u0090³vH}iYaGYY0\u0003?,0$\u001F\u0015\u0012ì§ÀåñÂÞÖÉ²", "\u0005\u0008±ð"), 0, false), processedCount, totalCount, actionName), ((__xxx_x_xxxx_____x_xxx_._x_xx___xxxx__xx__xxxx_)_xx____x__x___x___xx_x_.______xx___xxx_x__xx_x_x).__x_xx__x_x_xxxxxxx_xxx_, ((__xxx_x_xxxx_____x_xxx_._x_xx___xxxx__xx__xxxx_)_xx____x__x___x___xx_x_.______xx___xxx_x__xx_x_x)._xx__x_xx______x_x_x_._x____xx__xx_x__x_x___, _x_xx__xxxx_xx_x___x__xx._xxx_xx__xx_xxx_x_xxx_.ShowProgressBar, ___x__xxx__xx___x_x_x.Normal);
                    notifier.____xxx__x_x____x_x_xxxx(notification);
                    // Without a folder, the entities go to the overload that takes no destination.
                    if (!string.IsNullOrEmpty(destinationFolder))
                    {
                        result = _xx____x__x___x___xx_x_.______xx___xxx_x__xx_x_x._x_x_x__x_xxxxx_x_____(entities, destinationFolder, ___xxx_xxx__xxxxx_x_xx_x, (processed) =>
                        {
                            processedCount = processed;
                            // Float division keeps the fraction. For example, 3 of 4 gives 0.75 ×
                            // 100 = 75, whereas integer division would give 0 until every item was
                            // done.
                            notification._x_xx__x_x__xx___xxx__xx = (int)(((float)processedCount / (float)totalCount) * 100);
                            notification.Text = string.Format(_xxx_xxxx_x____xx_x____.GetText(DecodeText("ÖðÁËÁÒ\u0092\u008E¥§½\u0090\u0094®\u009B\u008BzLxtzUdZO-\u000B\"67\u000BB#\u0008îïýóî×", "Î\u00A0è:\u00028+@"), 0, false), processedCount, totalCount, actionName);
                            notifier.____xxx__x_x____x_x_xxxx(notification);
                        });
                    }
                    else
                    {
                        result = _xx____x__x___x___xx_x_.______xx___xxx_x__xx_x_x._xxxx_x_xx__x__x___x__x(entities, ___xxx_xxx__xxxxx_x_xx_x, (processed) =>
                        {
                            processedCount = processed;
                            notification._x_xx__x_x__xx___xxx__xx = (int)(((float)processedCount / (float)totalCount) * 100);
                            notification.Text = string.Format(_xxx_xxxx_x____xx_x____.GetText(DecodeText("", "÷\u007FÇ.æ\u0018àÄõZ\u0005rßþ\""), 0, false), processedCount, totalCount, actionName);
                            notifier.____xxx__x_x____x_x_xxxx(notification);
                        });
                    }
                    // Once the transfer returns, the progress notification is republished at
                    // Information level before the final message is sent.
                    notification.Level = _x_xx__xxxx_xx_x___x__xx._xxx_xx__xx_xxx_x_xxx_.Information;
                    notifier.____xxx__x_x____x_x_xxxx(notification);
                    string message = "";
                    // For example, 5 items with 3 last reported leaves 2 failed. The message then
                    // joins a processed line and a failed line and is shown through
                    // _x_xx_xxx__x__x_xxxxxxxx, titled with the mode name.
                    int failedCount = totalCount - processedCount;
                    if (failedCount > 0)
                    {
                        message = string.Format(_xxx_xxxx_x____xx_x____.GetText(DecodeText("íÙÖÒª«ý\u0097\u008E\u009E\u008A¹\u008FFcccgACSN\r%&6\"\u0015\u000F\u001C\u0012\u00ADÂôùûÃß", ">{ã\u000C×Ë"), 0, false), processedCount, actionName) +
                                            DecodeText("\u0081", "Ë\u0099Ñjö") +
                                            string.Format(_xxx_xxxx_x____xx_x____.GetText(DecodeText("\u008F»¸\u008C\u0088\u0089Û±k}wVRdAEE\u0005#==,/\u0003\0\u0014Àûñþð\u008BéÁÈ®º", ""), 0, false), failedCount, actionName);
                        notifier._x_xx_xxx__x__x_xxxxxxxx(_xxx_xxxx_x____xx_x____.GetText(DecodeText("z,-?5\u0006F\"\u0019\u000BáÄàÚÏ××óÕ¯¯¢\u0091±\u0092\u0082¶\u0089bc\u007F6", "") + ___xxx_xxx__xxxxx_x_xx_x.ToString() + DecodeText("", "H!¤¿)k"), 0, false),
                                                                      message);

                    }
                    else
                    {
                        // When every item is reported processed, a separate Success notification
                        // is published instead.
                        message = string.Format(_xxx_xxxx_x____xx_x____.GetText(DecodeText("ÎøùóÉÊ\u009Aö\u00AD¿µ\u0098¬¦\u0083\u0083\u0083D`|rmlBGU\u0003:.?3J#\u0017\u0018äâü", ""), 0, false), processedCount, actionName);
                        notifier.____xxx__x_x____x_x_xxxx(_x_xx__xxxx_xx_x___x__xx._x__xxx_xx_xx__x__xx____(message, ((__xxx_x_xxxx_____x_xxx_._x_xx___xxxx__xx__xxxx_)_xx____x__x___x___xx_x_.______xx___xxx_x__xx_x_x).__x_xx__x_x_xxxxxxx_xxx_, ((__xxx_x_xxxx_____x_xxx_._x_xx___xxxx__xx__xxxx_)_xx____x__x___x___xx_x_.______xx___xxx_x__xx_x_x)._xx__x_xx______x_x_x_._x____xx__xx_x__x_x___, _x_xx__xxxx_xx_x___x__xx._xxx_xx__xx_xxx_x_xxx_.Success, ___x__xxx__xx___x_x_x.Normal));
                    }
                    // Closes the registered task with the id from its creation, after either
                    // outcome.
                    _x__x_x__x_xxxx________x._x__xx__xxx_xx_x__x_x_._xxx_xxx_xx_x__xx_xxx(taskId);
                }));
        }

        /// <summary>
        /// Returns the folder picked in a single-selection dialog that allows new folders, or null
        /// on cancel. The remembered folder is reset to the Desktop when it is empty or no longer
        /// exists. An accepted choice is stored back so the next dialog opens there.
        /// </summary>
        string SelectDestinationFolder()
        {
            var folderDialog = new SelectFolderDialog(_xxx_xxxx_x____xx_x____.GetText(DecodeText("?\u001Cóôïòù\u008D", "") + __xx___x_xx___xx_x_x_x, 0, false));
            if (string.IsNullOrEmpty(_x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx._xx_xx_xx___xxx__x_xx___) ||
                !Directory.Exists(_x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx._xx_xx_xx___xxx__x_xx___))
                _x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx._xx_xx_xx___xxx__x_xx___ =
                    Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            folderDialog.CurrentFolder = _x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx._xx_xx_xx___xxx__x_xx___;
            folderDialog.Multiselect = false;
            folderDialog.CanCreateFolders = true;
            if (folderDialog.Run())
            {
                _x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx._xx_xx_xx___xxx__x_xx___ = folderDialog.Folder;
                return folderDialog.Folder;
            }
            return null;
        }

        /// <summary>
        /// Sums the first four key characters into a char seed, which wraps modulo 65536. Each text
        /// character is then XORed with (seed + i*7) % 255, since % binds tighter than ^. For
        /// example, seed 300 at i = 2 gives 314 % 255 = 59. The key needs at least four characters.
        /// Because XOR is its own inverse, applying the same key twice returns the input.
        /// </summary>
        static string DecodeText(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }

    /// <summary>
    /// Registered under the MoveFileInOutBrain id; the constructor selects Move mode.
    /// </summary>
    [_xx_xx____xxx___xx_x_x__("Attachment.MoveFileInOutBrain")]
    public class _____x__x__x__x_____xxx : _x___xx_xxxxx_____xxx__x
    {
        public _____x__x__x__x_____xxx()
        {
            ___xxx_xxx__xxxxx_x_xx_x = __xxx_xx__x_x__xxxx__x_x._x_x___x_xx__xx____xxx_x.Move;
        }
    }

    /// <summary>
    /// Registered under the CopyFileInOutBrain id; Copy mode also selects the copy action name in
    /// the background messages.
    /// </summary>
    [_xx_xx____xxx___xx_x_x__("Attachment.CopyFileInOutBrain")]
    public class ___xxx____xx_xx___x____ : _x___xx_xxxxx_____xxx__x
    {
        public ___xxx____xx_xx___x____()
        {
            ___xxx_xxx__xxxxx_x_xx_x = __xxx_xx__x_x__xxxx__x_x._x_x___x_xx__xx____xxx_x.Copy;
        }
    }
}
