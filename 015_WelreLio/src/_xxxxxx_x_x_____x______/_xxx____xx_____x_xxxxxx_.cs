/*
 * Hosts one of three views in a widget: a node editor, a view of a brain node, or a configuration
 * view. Each building method records the shown id, replaces `Content` and sets `_isEditorTab`,
 * which the refresh-on-database-update property reads. The brain and configuration paths both go
 * through `StartBrainOperation`. When progress is tracked, that method keeps one progress
 * notification up to date from its callbacks. Changes to the tab header go through
 * `Xwt.Application.Invoke`, and the header is reached by casting `Parent`, so the widget must
 * already be placed in that parent type.
 */
using System;

using WelreLio._xxxxxx_x_x_____x______;
using WelreLio._x_x_x___xx__xx___;
using WelreLio._xx_xxx_x_x_xx__xxxx_x_;
using WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_;
using WelreLio.____xxxxx_x_x__x_x___;
using WelreLio.____xxxxx_x_x__x_x___._x_x_x__xx_xxxx_xx__x_xx;
using WelreLio.____xxxxx_x_x__x_x___._xx_xx_x___x_x__xxx____;
using WelreLio.____xxxxx_x_x__x_x___._xxxx____x_xx__xx____x;
using WelreLio._x__xx_xxx___x_xxxxx__xx;
using WelreLio._x__xx_xxx___x_xxxxx__xx._x_xx_xxxx____xx___xx__x;
using WelreLio._x__xx_xxx___x_xxxxx__xx._xx_xx__xxx__xx____xxxx_;
using WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_;
using WelreLio._x__xx_xxx___x_xxxxx__xx.__xx_x_x_xx____x____xx;

namespace WelreLio._xxxxxx_x_x_____x______
{
    public class _xxx____xx_____x_xxxxxx_ : Xwt.Widget
    {
        public _x_xx_xxxx__x_x__xx__xx _x__xx___x_xxx___x___x_x { get; private set; }

        /// <summary>
        /// XORs each character with `(seed + i * 7) % 255`, where `seed` is the char-wrapped sum of
        /// `key[0]` to `key[3]`. The mask depends only on the key and the position, so applying the
        /// method twice with the same key gives back the input. For example, with a seed of 300,
        /// position 2 uses mask (300 + 14) % 255 = 59.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);  // Obtain the sum of the key characters.
            char[] resultChars = text.ToCharArray();
            for (int i = 0; i < resultChars.Length; i++)
            {
                resultChars[i] = (char)(resultChars[i] ^ ((seed + i * 7) % 255));  // Performs XOR operation with seed and index-based value
            }
            return new string(resultChars);
        }

        public ___xxx__x__x_x__x_xxx___ _xx_xxx_xx_xx_xx_x__xx_ { get; private set; }

        /// <summary>
        /// Holds the configuration view while a configuration tab is shown.
        /// `_x_xx_xx_xx__x____xx__` tears it down and clears this reference.
        /// </summary>
        public _x_x_x__x_x__x_____x____ __x____x____________x___ { get; private set; }

        /// <summary>
        /// Set to true by each of the three content-building methods, and nothing in this class
        /// sets it back to false.
        /// </summary>
        public bool _x____x____x___x___x_xx { get; private set; }

        /// <summary>
        /// Starts as true and stays true until a brain or configuration tab is built. The
        /// refresh-on-update property returns the negation of this field.
        /// </summary>
        private bool _isEditorTab = true;

        /// <summary>
        /// Id of whatever the tab currently shows: the edited node, the brain node or the
        /// configuration. Both the constructor and each building method overwrite it.
        /// </summary>
        public System.Guid _x____xx__x__xxxx__xx { get; private set; }

        /// <summary>
        /// Stores the id and background first. With `createEditor` false the tab stays empty until
        /// a building method is called.
        /// </summary>
        public _xxx____xx_____x_xxxxxx_(System.Guid nodeId, bool createEditor, bool activate = false)
            : base()
        {
            _x____xx__x__xxxx__xx = nodeId;
            BackgroundColor = _x_x_xx_x__xx___x_xxx_._x______x_x__x__x__x__x;
            if (createEditor)
            {
                __x_x_x_x_x_xxx__xxx__xx(nodeId, activate);
            }
        }

        /// <summary>
        /// Sets `Content` to null before disposing, so the widget lets go of the child before that
        /// child is destroyed. Does nothing when the tab is empty.
        /// </summary>
        private void DisposeContent()
        {
            if (Content != null)
            {
                var oldContent = Content;

                Content = null;

                oldContent.Dispose();
            }
        }

        // replaces the content with welrelio of the given node
        public void __xxxx__xxx__xx__xxxxxx(WelreLio.____xxxxx_x_x__x_x___._xxxx____x_xx__xx____x brainNode, bool activate)
        {
            // Drops the current view and the editor reference first, so the brain view built next
            // is the only content left.
            DisposeContent();

            _x__xx___x_xxx___x___x_x = null;

            __x___xxx_x____x__x_x(brainNode, null, activate);

            ___xx_x_xx___x_x_xxx_xx_();
            UpdateTabBrainStatus(brainNode);
            // Refreshes the header text and clears the shown brain node before the static call
            // gets the parent window.
            ___xxxxx_xx___x_x____x_x.__x__x___x_x_x__xxxx__(ParentWindow as _x_xxx_xxx___xx___xxxxx_);
        }

        // if the node is in the content, updates node ID
        public void _xx_xx__xxxx__xx_x_(System.Guid newId)
        {
            // Returns early when a brain view is shown, so the id is only replaced for editor
            // content.
            if (_xx_xxx_xx_xx_xx_x__xx_ != null)
            {
                return;
            }

            // Registers the new id before telling the editor to reload. The reload is passed true,
            // so it also activates the editor.
            _x____xx__x__xxxx__xx = newId;
            _x_xxx_xxx___xx___xxxxx_._xxxxxxxx_x__x_______xx(_x____xx__x__xxxx__xx);
            _x__xx___x_xxx___x___x_x.____xx_x_xx_____x_xxxxxx(true);
        }

        // creates a tab for editing a node
        public void __x_x_x_x_x_xxx__xxx__xx(System.Guid nodeId, bool activate = false)
        {
            _isEditorTab = true;

            _x____xx__x__xxxx__xx = nodeId;
            // The id is registered before anything else changes, so it is recorded even when the
            // editor already exists.
            _x_xxx_xxx___xx___xxxxx_._xxxxxxxx_x__x_______xx(_x____xx__x__xxxx__xx);

            DisposeContent();

            // The editor is created only once, and its selection callback is attached only then.
            // Later calls keep the same instance and callback.
            if (_x__xx___x_xxx___x___x_x == null)
            {
                _x__xx___x_xxx___x___x_x = new(this);

                _x__xx___x_xxx___x___x_x.___xxxxx__x_x__xx_x_____ = selectedNode =>
                {
                    // When the selected node is of kind `SourceBrain` and the check passes, the
                    // user gets a two-part message and no command runs.
                    if (selectedNode._xx__xxxx__xxx___x__x__x == WelreLio.____xxxxx_x_x__x_x___.__x_xxxx______x___xxx_x.SourceBrain && ___xxxx_x_x_xx__x_____x._xxx_____xxx__xx____x__._x_xx______x_x_xxx_xxxxx(selectedNode))
                    {
                        ___xxxx_x_x_xx__x_____x._x_xx______x_xx_xxxxxxx_._xxx__xxxxxx_x___xxxx_(WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(Decode("ö§º£¶¹\u0080Â±\u0088c`~^mgIZT&\u001A*\"/\r\u000E\u0004\u001Cä", "\u008Fäßg"), 0, false), WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(Decode("ÿÜ³´¯²¹Í¨\u0083\u0099iiGf^FC__m#9&2\u0007\u001F\u0015\u0013", ""), 1, false));
                    }
                    else
                    {
                        // The static selected-node field is set only for the length of the command
                        // call and is cleared again right after. Commands run while it is non-null
                        // can read the selection.
                        ____x_x_xxxx_xx__x._xxxx_x_x__xx_x_xx_x_xxx = selectedNode;
                        // Command on macOS, Control elsewhere: holding that modifier picks the
                        // first command type, and otherwise the second type runs.
                        if (Xwt.Keyboard.CurrentModifiers.HasFlag(WelreLio._x__xx_xxx___x_xxxxx__xx.__xxx_xxx___x_x_____xxx_.IsMac ? Xwt.ModifierKeys.Command : Xwt.ModifierKeys.Control))
                            ___xxxxx_xx___x_x____x_x._____xxx_x__x_x__xxxxxxx<___xxx_x_xx_xx__xxxx_x_._x_x_x___xx__xx___>()._xx_xx__x_x__xx___xxx_xx(new ____x__x_xx_x____xxx___x(_xxxxxx_____xx__xxx__._x_xxx___xx__xx____xxxx_));
                        else
                            ___xxxxx_xx___x_x____x_x._____xxx_x__x_x__xxxxxxx<___xxx_x_xx_xx__xxxx_x_._x_x__xx__xx_x__x__xxx__>()._xx_xx__x_x__xx___xxx_xx(new ____x__x_xx_x____xxx___x(_xxxxxx_____xx__xxx__._x_xxx___xx__xx____xxxx_));

                        ____x_x_xxxx_xx__x._xxxx_x_x__xx_x_xx_x_xxx = null;
                    }
                };
            }

            // Activates the editor before it becomes `Content`.
            _x__xx___x_xxx___x___x_x.____xx_x_xx_____x_xxxxxx(activate);

            Content = _x__xx___x_xxx___x___x_x;

            _x____x____x___x___x_xx = true;

            // Tears down any brain or configuration view after `Content` has moved to the editor,
            // so only those views' own teardown runs here.
            _x_xx_xx_xx__x____xx__();

            // The header text is set through `Invoke` because the header belongs to the parent and
            // may only be changed on the UI thread.
            Xwt.Application.Invoke(() =>
            {
                ((_xx____xx__xxxx__xx__xx)Parent).___x__x_x_____x_x_xxx_x.__xx_x__xxxx_x_______ = WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(Decode("sJ^/#\u00182\u0011\u001D^5\u000Cäåýé", "]Ýx}"), 0, false);
            }, true);

            // Passing null clears the brain node the header showed before.
            UpdateTabBrainStatus(null);
        }

        // focus when the tab is displayed
        public void _x____x___xx_xxx_x_x___x()
        {
            // A brain view takes focus ahead of the editor. When neither exists, nothing happens.
            if (_xx_xxx_xx_xx_xx_x__xx_ != null)
            {
                _xx_xxx_xx_xx_xx_x__xx_.___x___xx__xx_xx__xx_xx._xxxx___x_x____x__x__x_();
            }
            else if (_x__xx___x_xxx___x___x_x != null)
            {
                _x__xx___x_xxx___x___x_x._xxxxxx__x___x__x__xx__._xxxx___x_x____x__x__x_();
            }
        }

        // creates a tab for the configuration
        public void ____x_xx_x__x__x_xx_x___(System.Guid configId)
        {
            _isEditorTab = false;
            _x____xx__x__xxxx__xx = configId;
            // A new configuration view is built on every call from the given id, and `Content` is
            // replaced without `DisposeContent`.
            __x____x____________x___ = new(configId);

            Content = __x____x____________x___;

            _x____x____x___x___x_xx = true;

            // Starts the configuration's operation with `trackProgress` false, so no notifications
            // or callbacks are involved.
            StartBrainOperation(__x____x____________x___.__xxx__xx___xxx___x_x___._______xx_xx___x__xxx._xxx__x_xx_x______x___xx, false);
        }

        // creates a tab for a brain
        public void __x___xxx_x____x__x_x(WelreLio.____xxxxx_x_x__x_x___._xxxx____x_xx__xx____x brainNode, WelreLio.____xxxxx_x_x__x_x___._xx_xx_x___x_x__xxx____._xx__x_x__xxxxxx_x_xxxx_ state = null, bool activate = false)
        {
            _isEditorTab = false;

            _xx__xxx_x_x_x___xxx__xx.__xxxxx__xx___x_x___xx__ direction;

            // if width is not set yet
            if (Size.Width == 0 || Size.Height == 0)
            {
                direction = _xx__xxx_x_x_x___xxx__xx.__xxxxx__xx___x_x___xx__._x__x__x_x____xx_xxx__;
            }
            else
            {
                // The first direction is used when the width is more than 1.25 times the height.
                // For example, 1000×700 gives 800 > 700 and picks the first, while 800×700 gives
                // 640 < 700 and picks the second.
                direction = (Size.Width * 0.8 > Size.Height) ? _xx__xxx_x_x_x___xxx__xx.__xxxxx__xx___x_x___xx__._x__x__x_x____xx_xxx__ : _xx__xxx_x_x_x___xxx__xx.__xxxxx__xx___x_x___xx__._xxx_x_x_x___xxxxx__x;
            }

            var pathNodesList = _x_xxx_xxx___xx___xxxxx_._xx______x_xxx___x_xx___(brainNode.___xxx____xxx___xx__x___);
            _ = pathNodesList.Count;

            _xx_xxx_xx_xx_xx_x__xx_ = new(brainNode, _x____xx__x__xxxx__xx, state, direction);
            // The view reports name and brain-node changes through these two handlers, and both of
            // them update the header on the UI thread.
            _xx_xxx_xx_xx_xx_x__xx_._x_xx__xx__x_xxx_xx_x_x_.___xxxx_x_x_x__xxx_x_x_x = UpdateTabName;
            _xx_xxx_xx_xx_xx_x__xx_._x_xx__xx__x_xxx_xx_x_x_._x_x_x_____x_xxxxxx____ = UpdateTabBrainStatus;
            Content = _xx_xxx_xx_xx_xx_x__xx_;

            _xx_xxx_xx_xx_xx_x__xx_._xx_x_xx__x_x__x_xxxxxx(activate);
            // The flag is set only when the shared collection looked up for this type contains the
            // tab's id.
            if (___xxxx_x_x_xx__x_____x._x_x__x_xx_x_x__x_____x._______xxx_x_x_xx_x__<WelreLio.____xxxxx_x_x__x_x___.___xxx_x_x______xx_x__xx>()._x_xxx___xxxxx___xxxxx__(_x____xx__x__xxxx__xx))
                _xx_xxx_xx_xx_xx_x__xx_.__xxx__x_x_x___xx_x__x_ = true;

            _x____x____x___x___x_xx = true;

            // Starts the operation with progress tracking, so a notification follows it from start
            // to finish.
            StartBrainOperation(brainNode, true);
        }

        // starts the operation for welrelio and reports its progress as a notification
        private void StartBrainOperation(WelreLio.____xxxxx_x_x__x_x___._xxxx____x_xx__xx____x node, bool trackProgress)
        {
            // Without tracking, all four callbacks are null and only the node's two ids are
            // passed.
            if (!trackProgress)
            {
                ___xxxx_x_x_xx__x_____x.___xxxx_x_xxxxxxx_xx_x_x._xx_x_xxxx_x_xxx__x__x__(node.__xx_xx____x_xxxx__xx__, node.___xxx____xxx___xx__x___, null, null, null, null);
            }
            else
            {
                // The total is computed once, before the start. Every progress callback divides by
                // this same value.
                long totalCount = WelreLio.__xx__xxxx___x_xxx_x._xx__xxxx__x___xxx___x__._x_xx_x_x__xx__x____xxxx(node);

                string brainName = node.__x__xx_____xx_x_xx___;
                var notifier = ___xxxx_x_x_xx__x_____x._x_xx______x_xx_xxxxxxx_;
                // One notification object is created in the Running state and is reused by every
                // callback. Each later publish updates that same entry.
                WelreLio._x__xx_xxx___x_xxxxx__xx.__xx_x_x_xx____x____xx notification = WelreLio._x__xx_xxx___x_xxxxx__xx.__xx_x_x_xx____x____xx.____x___x_x_x___xxxx__x(String.Format(WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(Decode("", ""), 0, false), brainName), node.___xxx____xxx___xx__x___, node.__xx_xx____x_xxxx__xx__, WelreLio._x__xx_xxx___x_xxxxx__xx.__xx_x_x_xx____x____xx.__x_x__x_____x__xx_xxxx_.Running, WelreLio._x__xx_xxx___x_xxxxx__xx._xx_xx__xxx__xx____xxxx_.Progress);

                ___xxxx_x_x_xx__x_____x.___xxxx_x_xxxxxxx_xx_x_x._xx_x_xxxx_x_xxx__x__x__(node.__xx_xx____x_xxxx__xx__,
                   node.___xxx____xxx___xx__x___,
(id) =>
{
    // The start callback only publishes the notification that was prepared.
    notifier.___x___xxx__x_x_x_x_xxx_(notification);
},
(id, firstCount, secondCount, thirdCount) =>
{
    // On finish, the progress notification is marked Finished. Then a separate Information
    // notification reports the three counts, formatted through the localized text.
    notification.___x___xx__xx_x_x_x_x_x = WelreLio._x__xx_xxx___x_xxxxx__xx.__xx_x_x_xx____x____xx.__x_x__x_____x__xx_xxxx_.Finished;
    notifier.___x___xxx__x_x_x_x_xxx_(notification);

    var text = string.Format(
        WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(Decode("", "\u008Bé¨®/Ñ¿"), 0, false), firstCount, secondCount, thirdCount);
    ___xxxx_x_x_xx__x_____x._x_xx______x_xx_xxxxxxx_.___x___xxx__x_x_x_x_xxx_(WelreLio._x__xx_xxx___x_xxxxx__xx.__xx_x_x_xx____x____xx.____x___x_x_x___xxxx__x(text,
    node.___xxx____xxx___xx__x___,
    node.__xx_xx____x_xxxx__xx__, WelreLio._x__xx_xxx___x_xxxxx__xx.__xx_x_x_xx____x____xx.__x_x__x_____x__xx_xxxx_.Information, WelreLio._x__xx_xxx___x_xxxxx__xx._xx_xx__xxx__xx____xxxx_.None));
},
(id, firstCount, secondCount, thirdCount) =>
{
    // The percentage is the sum of the three counts over the total. For example, 30 + 10 + 5 = 45
    // of 180 gives 25.00.
    double progress = (firstCount + secondCount + thirdCount) * 100d / totalCount;
    Logger.______x_x_____x____x___x(WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(Decode("ÑñÂÈÌ\u009B²»¿°¬\u0080\u009F\u0080À\"KbvwK\u000C", "") + node.___xxx____xxx___xx__x___.ToString() + Decode("ÇÐ", "kÚ3pñ\t\n") + firstCount.ToString() + Decode("", "]½¡\u0014±VÏ¾") + secondCount.ToString() + Decode("\u0092Õ©©¥¦ðÃ", "") + thirdCount.ToString() + Decode("T\u001AöýñôöÈÂÖÔµ»áöõ", "\u000EPh\u00ADÞ") + progress.ToString("N2") + Decode("\u0013\u0014", "\u0092ðö»\r_Î9"), System.Array.Empty<object>()), 195);

    // Capped at 99, so the bar only looks complete once the finish callback marks the notification
    // Finished.
    notification._x_x_xx_xx_x__xxx_xx__ = (int)Math.Min(progress, 99d);

    ___xxxx_x_x_xx__x_____x._x_xx______x_xx_xxxxxxx_.___x___xxx__x_x_x_x_xxx_(notification);
},
(id, errorMessage) =>
{
    // Errors also close the progress notification as Finished. The message is logged, and the user
    // sees an Information notification with the brain name.
    notification.___x___xx__xx_x_x_x_x_x = WelreLio._x__xx_xxx___x_xxxxx__xx.__xx_x_x_xx____x____xx.__x_x__x_____x__xx_xxxx_.Finished;
    notifier.___x___xxx__x_x_x_x_xxx_(notification);

    Logger.____xx____x____xx_______(WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(Decode("m\u0013J3'-:8\tK\u001D\u001AãòüçùÇ\u008AÐÖÛæ¹¼¾Â\u0080\u009E\u0093\u009B~-yz[\t^XJe$2,\u0004H\u000C\u0019\u0010ôç÷íÅÃ\u0080\u0095ù»©´¨«\u008F\u0082\u009AÁ#", "Ò\t\u0094»ù\tDR\u0083òÔf\u0094C¹") + errorMessage + Decode("Þ", ""), System.Array.Empty<object>()), 201);

    var text = String.Format(WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(Decode("8óéæøÎÁÊÀÚ¨¢¼û\u009E\u0091\u008B\u0098\u0096IijpdjDRWR6!1/\u0007", ""), 0, false), brainName);
    ___xxxx_x_x_xx__x_____x._x_xx______x_xx_xxxxxxx_.___x___xxx__x_x_x_x_xxx_(WelreLio._x__xx_xxx___x_xxxxx__xx.__xx_x_x_xx____x____xx.____x___x_x_x___xxxx__x(text,
    node.___xxx____xxx___xx__x___,
    node.__xx_xx____x_xxxx__xx__, WelreLio._x__xx_xxx___x_xxxxx__xx.__xx_x_x_xx____x____xx.__x_x__x_____x__xx_xxxx_.Information, WelreLio._x__xx_xxx___x_xxxxx__xx._xx_xx__xxx__xx____xxxx_.None));
});
            }

            // Runs right after the operation is started, whichever tracking mode is used, and only
            // when the target object is not null.
            ___xxxx_x_x_xx__x_____x._x_x___x_xxxx__x__xx_x?._x_x___x_x_xx_xx__xx__xx(node);
        }

        // sets welrelio status in the tab header
        public void ___xx_x_xx___x_x_xxx_xx_()
        {
            // Only brain tabs have a status to show, so editor and configuration tabs leave the
            // header as it is.
            if (_xx_xxx_xx_xx_xx_x__xx_ == null)
            {
                return;
            }

            WelreLio.____xxxxx_x_x__x_x___._x_x_x__xx_xxxx_xx__x_xx tab = _xx_xxx_xx_xx_xx_x__xx_._x_xx__xx__x_xxx_xx_x_x_;
            __xx__xxxx__x___xx____x_ header = ((_xx____xx__xxxx__xx__xx)Parent).___x__x_x_____x_x_xxx_x;

            string status = tab.__x_x_xx_xxxx_____x_xx__.__x__xx_____xx_x_xx___;

            var brainStatus = tab.__xxx_x_xxxx_x_____x_x__;
            // When the global flag is set, the header shows only the brain status, and the name
            // moves to the tooltip. Otherwise the header shows the name, a separator and the
            // status.
            if (___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._xx____x_____x___x_x_xx_)
            {
                status = brainStatus._x__xx_xxxxxx____xxxxx_x;
                header.TooltipText = tab.__x_x_xx_xxxx_____x_xx__.__x__xx_____xx_x_xx___;
            }
            else
            {
                status += Decode("I", "") + brainStatus._x__xx_xxxxxx____xxxxx_x;
            }

            header.__xx_x__xxxx_x_______ = status;
        }

        // need to be called main thread
        private void UpdateTabName(string name)
        {
            // The name is written into the tab and the header is rebuilt in one UI-thread action,
            // so the header reads the new name.
            Xwt.Application.Invoke(() =>
            {
                ((WelreLio.____xxxxx_x_x__x_x___._x_x_x__xx_xxxx_xx__x_xx)_xx_xxx_xx_xx_xx_x__xx_._x_xx__xx__x_xxx_xx_x_x_).__x_x_xx_xxxx_____x_xx__.__x__xx_____xx_x_xx___ = name;
                ___xx_x_xx___x_x_xxx_xx_();
            }, true);
            // This call sits outside `Invoke`, so it runs on the calling thread.
            __x_xxx_xx_xx__x___x___x.______x__x_x______x__x_x();
        }

        // need to be called on main thread
        private void UpdateTabBrainStatus(WelreLio.____xxxxx_x_x__x_x___._xxxx____x_xx__xx____x brainNode)
        {
            // Stores the node on the header. Passing null clears it, which the editor and brain
            // paths both do.
            Xwt.Application.Invoke(() =>
            {
                ((_xx____xx__xxxx__xx__xx)Parent).___x__x_x_____x_x_xxx_x.___x___x______xx__x_x__x = brainNode;
            }, true);
        }

        // must be called in the gui thread, clears state
        public void _x_xx_xx_xx__x____xx__()
        {
            // Each view first has its node or configuration passed to the `?.` target, then runs
            // its own teardown, then is nulled. This makes repeated calls harmless.
            if (_xx_xxx_xx_xx_xx_x__xx_ != null)
            {
                ___xxxx_x_x_xx__x_____x._x_x___x_xxxx__x__xx_x?._x_x_x_x_x__xxxxx_x_x_(_xx_xxx_xx_xx_xx_x__xx_._x_xx__xx__x_xxx_xx_x_x_.__x_x_xx_xxxx_____x_xx__);

                _xx_xxx_xx_xx_xx_x__xx_.__xxx_x_x_xx_xxxx___xx__();

                _xx_xxx_xx_xx_xx_x__xx_ = null;
            }
            if (__x____x____________x___ != null)
            {
                ___xxxx_x_x_xx__x_____x._x_x___x_xxxx__x__xx_x?._x_x_x_x_x__xxxxx_x_x_(__x____x____________x___.__xxx__xx___xxx___x_x___._______xx_xx___x__xxx._xxx__x_xx_x______x___xx);

                __x____x____________x___.____xx_xxx_xx_xx_xxx_xx_();

                __x____x____________x___ = null;
            }
        }

        // true if the tab should be updated when the database is updated
        public bool ___x__x_xx__xxxx_x__x__x
        {
            get
            {
                // Brain and configuration tabs refresh on database updates; editor tabs do not.
                return !_isEditorTab;
            }
        }

        /// <summary>
        /// Static and readonly, so it is created once for the type through `Decode` and is shared
        /// by every instance's callbacks.
        /// </summary>
        private static readonly WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_.ILogger Logger = WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_.__x__x____x_x__x__x_xx_x.GetLogger(Decode("", ""));
    }
}
