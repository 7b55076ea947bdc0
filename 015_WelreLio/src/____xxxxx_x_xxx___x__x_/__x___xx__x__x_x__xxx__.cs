/*
 * Shows a scrollable list of chat messages loaded for a time range, grouped under time headers,
 * with a hover preview beside each message. The load method asks the data controller for messages,
 * caches each sender in a shared user dictionary, filters the list, turns it into items and
 * inserts a header wherever the displayed time changes. When an entry becomes visible, its
 * callback hides any open preview and, if the entry has a searchable entity, shows a preview
 * window built once on first use. The preview reads the same user dictionary for the sender's name
 * and image and sizes itself to the chat view inside it. Dispose releases that window after the
 * base list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace WelreLio.____xxxxx_x_xxx___x__x_
{
    /// <summary>
    /// List view that adds time grouping and a per-message preview popup to its base class.
    /// </summary>
    public class __x___xx__x__x_x__xxx__ : __x___xx___xx_x___x_____
    {
        #region Properties

        private WelreLio._______x____xxxxx_x_xxxx._xxx_xxxxxxxx____xx___x dataController;
        /// <summary>
        /// Created only on the first preview and reused after that, so it can be null until an
        /// entry is shown.
        /// </summary>
        private _xx__xx_xx___x_____xxxx_ previewWindow;
        private ____x_xxxx___xx___xxx___ chatView;
        private Xwt.VBox previewBox;

        /// <summary>
        /// Cleared when the preview window is built and set to the item whose preview was last
        /// shown.
        /// </summary>
        __x_x__x__x___x____x___x currentPreviewItem;

        /// <summary>
        /// Base size unit: the avatar is 4 units (20), the chat view spacing value is 5 units (25),
        /// and the preview gets 5 extra units of height.
        /// </summary>
        const int GridUnit = 5;

        /// <summary>
        /// Users of the displayed messages, by id
        /// </summary>
        Dictionary<Guid, __xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._x_x_x___xxxx_x_x_x__xx_> users =
            new Dictionary<Guid, __xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._x_x_x___xxxx_x_x_x__xx_>();

        #endregion

        #region Simple Properties
        /// <summary>
        /// Sender whose name and image are in the preview header, so ShowPreview rebuilds them only
        /// when the first message's sender changes. It starts as Guid.Empty.
        /// </summary>
        Guid currentUserId;
        Xwt.Label userNameLabel;
        Xwt.ImageView userImageView;
        Xwt.Label timeLabel;

        const int PreviewWidth = 400;
        #endregion

        #region Rendering

        public __x___xx__x__x_x__xxx__(Xwt.Widget widget, Xwt.Rectangle bounds, Xwt.WindowFrame mainWindow, WelreLio._______x____xxxxx_x_xxxx._xxx_xxxxxxxx____xx___x controller, Xwt.Widget parentWidget)
            : base(widget, bounds, mainWindow, controller, parentWidget, true)
		{
            dataController = controller;

            // The vertical scrollbar is always shown, not only when the content overflows.
            __x___xxxxx_x____x_xxx__.VerticalScrollPolicy = Xwt.ScrollPolicy.Always;
        }

        /// <summary>
        /// Reverses itself: XOR with the same mask twice gives back the input. The key needs at
        /// least four characters, or indexing throws. The seed is their sum cast to char. If the
        /// seed were 300, character 0 would be XORed with 300 % 255 = 45 and character 1 with 307 %
        /// 255 = 52, so the mask stays in 0..254.
        /// </summary>
        static string DecodeString(string encoded, string key)
        {
            var seed = (char)(key[0] + key[1] +
                              key[2] + key[3]);

            var chars = encoded.ToCharArray();

            for (int i = 0; i < chars.Length; ++i)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }

            return new string(chars);
        }


        /// <summary>
        /// messageCount is the number of messages left after filtering, or 0 if the load fails. If
        /// excludeCurrentUser is true, onlyUserId is ignored. Guid.Empty as onlyUserId means no
        /// sender filter.
        /// </summary>
        public void _x__xx____x__x____xxx_(DateTime from, DateTime to, bool excludeCurrentUser, Guid onlyUserId,
            int maxCount, out int messageCount)
		{
            List<_x__x__xx_xx_x__xxxx_x_x> items = new List<_x__x__xx_xx_x__xxxx_x_x>();

            var result = dataController._xxx_x_x__x_________x_(from, to, maxCount);

            if (result._xxx__xx__x____x_x_())
            {
                var messages = result.Item.ToList();

                // Senders are cached before filtering, so users of removed messages are cached as
                // well. Entries overwrite earlier ones, and the dictionary is not cleared between
                // loads.
                foreach (var messageUserId in messages.Select(message => message.UserId).Distinct())
                {
                    var getUserResult = dataController._____xx__x_xxxxx__x__x(messageUserId);

                    // The stored value may be null, which ShowPreview checks for.
                    users[messageUserId] = getUserResult;
                }

                if (excludeCurrentUser)
                {
                    messages.RemoveAll(message => message.UserId == dataController._xxxx____x__x_xxx_x_x__._xx_______x____x_xxx__xx);
                }
                else if(onlyUserId != Guid.Empty)
                {
                    messages.RemoveAll(message => message.UserId != onlyUserId);
                }

                messageCount = messages.Count;

                items.AddRange(___xxx_xx_x_xx_xxx_x_xx_(messages,
                    dataController));
                // Grouping runs only on success. A failed load hands an empty list with no header
                // to the base method.
                items = GroupByTime(items);
            }
            else
            {
                messageCount = 0;
            }

            _x_x___x_x_x___xxx__xx__(items);
        }

        /// <summary>
        /// Returns a new list of every user cached so far across loads.
        /// </summary>
        internal List<__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._x_x_x___xxxx_x_x_x__xx_> __x_xxx_x_xxxx_x_xxx_xxx()
        {
            return users.Values.ToList();
        }

        /// <summary>
        /// Layout: the chat view is on top, and below it a header row with the avatar, the name,
        /// and the time pushed to the right end.
        /// </summary>
        void EnsurePreviewWindow()
        {
            if (previewWindow != null)
                return;

            // The starting height of 60 is temporary. ShowPreview resizes the window to fit the
            // chat view.
            previewWindow = new _xx__xx_xx___x_____xxxx_(Content, PreviewWidth, 60);

            currentPreviewItem = null;

            previewBox = new Xwt.VBox()
            {
                Spacing = 0,
                Margin = 0
            };

            chatView = new ____x_xxxx___xx___xxx___(false, false, dataController, PreviewWidth,
                Xwt.Drawing.Colors.Transparent);
            chatView._xx__x_x___x___x_x__xx__ = 10;
            chatView._x__x__x__xxxxx_x_x__x__ = GridUnit * 5;

            previewBox.PackStart(chatView);

            userImageView = new Xwt.ImageView
            {
                MarginLeft = 10,
                WidthRequest = GridUnit * 4,
                HeightRequest = GridUnit * 4
            };

            userNameLabel = new __xx____x_x_xxx____x_xxx()
            {
                MarginLeft = 2
            };
            timeLabel = new __xx____x_x_xxx____x_xxx()
            {
                TextAlignment = Xwt.Alignment.End,
                MarginRight = 10
            };
            Xwt.HBox headerBox = new Xwt.HBox
            {
                Spacing = 0
            };

            headerBox.PackStart(userImageView);
            headerBox.PackStart(userNameLabel);
            headerBox.PackEnd(timeLabel);

            previewBox.PackStart(headerBox);

            previewWindow.Content = previewBox;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            // The preview window is a separate window, so it is disposed here, after the base
            // list.
            if(previewWindow != null)
                previewWindow.Dispose();
        }

        /// <summary>
        /// Split the messages up in time groups, each with a header item
        /// </summary>
        List<_x__x__xx_xx_x__xxxx_x_x> GroupByTime(List<_x__x__xx_xx_x__xxxx_x_x> source)
        {
            List<_x__x__xx_xx_x__xxxx_x_x> grouped = new List<_x__x__xx_xx_x__xxxx_x_x>();

            int headerCount = 0;
            string lastTime = null;
            foreach (var item in source)
            {
                var time = __xx__x__x_x__xxxxxx_x_x._____x_xx__x_xx_xxxxx___.
                    _x__x__xxx_x_xxx_x_xx__x(
                        __xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.
                            _xx_x_xx_xx___x_xx_xxx__(
                                item.___x_x_____x___x___xxxxx),
                        includeSeconds: false);

                if (time != lastTime)
                {
                    _x__x__xx_xx_x__xxxx_x_x header =
                        new _x__x__xx_xx_x__xxxx_x_x(___x_x___xxxx_x_xxxxxx__.__xx_______x_x___xx_xx__,
                            _x_x__x__xxxxx_xx_x_x_x._xxx___x__x_x_xxxxxx____,
                            _x_x_x_x____xx_x_xx__xxx._____x___xxx_x_x_xxxxxxx, 0)
                        {
                            _xxxx___x__xx_xx___x__x_ = time
                        };
                    lastTime = time;

                    grouped.Add(header);
                    headerCount = headerCount + 1;
                }

                grouped.Add(item);

            }

            // headerCount stays 0 only when the source is empty. In that case a single header with
            // looked-up text is added, so the list still shows something.
            if (headerCount == 0)
            {
                _x__x__xx_xx_x__xxxx_x_x emptyHeader = new _x__x__xx_xx_x__xxxx_x_x(___x_x___xxxx_x_xxxxxx__.__xx_______x_x___xx_xx__,
                    _x_x__x__xxxxx_xx_x_x_x._xxx___x__x_x_xxxxxx____,
                    _x_x_x_x____xx_x_xx__xxx._____x___xxx_x_x_xxxxxxx, 0)
                {
                    _xxxx___x__xx_xx___x__x_ = __xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.
                        GetText(DecodeString("ÓíìóóÐèÚØ®\u00A0«¦ò\u00AD\u0085¼\u0097dnh|\u007FB^XWQ5\u000B;.\u000C\r", "\u000Cà±â\u008Eøâ[~á"),
                            0,
                            false)
                };
                grouped.Add(emptyHeader);
            }
            return grouped;
        }

        protected override void __xxx_x__xx__x_xx_x_x_xx(__x_x__x__x___x____x___x entry)
		{
            // Every visible entry hides the current preview first, so at most one preview is open
            // at a time.
            entry._xxxx___x_xxxxxx_xxxxxxx = (previewItem, visible) =>
            {
                if (visible)
                {
                    if (previewWindow != null)
                        previewWindow.Hide();

                    // Entries of this type, and entries whose entity is null, get no preview.
                    if (!(entry is _xxx__xx_xx_x__x_xx))
                    if (previewItem._x__x_____xx___x__x____x != null)
                    {
                        EnsurePreviewWindow();
                        var itemBounds = ___x__x___xxx__xxxx_____.WindowManager.__xxx_xxx_x_x_xxx_x_x(previewItem);

                        var begin_window_location = itemBounds.Location;
                        // Places the window so its right edge meets the item's left edge. With the
                        // item at X = 500 and a window width of 400, the window goes to X = 100.
                        // The width is read before ShowPreview resizes the window.
                        begin_window_location.X -= previewWindow.Width;

                        ShowPreview(
                            previewItem._x__x_____xx___x__x____x,
                            previewItem._xxxx__x_x______xxx_);

                        previewWindow.Location = begin_window_location;

                        previewWindow.Show();

                        currentPreviewItem = previewItem;
                    }
                }
            };


            // These entries get no sender image either.
            if (entry is _xxx__xx_xx_x__x_xx)
                return;

            // The lookup expects the first message's sender to be cached by the load method. The
            // callback recomputes the image with a null callback, so the reassignment registers no
            // further callback.
            entry.__x___x_x_xx__xxx__xxxxx = 
                ___x__x___xxx__xxxx_____._xxxx___xx_x_xx__xxxxx_._x____x_x___xxxx___xxxx_(
                users[entry._xxxx__x_x______xxx_[0].UserId],
                () => {
                    entry.__x___x_x_xx__xxx__xxxxx = ___x__x___xxx__xxxx_____._xxxx___xx_x_xx__xxxxx_._x____x_x___xxxx___xxxx_(
                    users[entry._xxxx__x_x______xxx_[0].UserId],
                    null);
                });
		}

        /// <summary>
        /// Needs at least one message, because messages[0] decides the sender and the time.
        /// </summary>
        void ShowPreview(__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.ISearchableEntity entity,
            List<__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx_xx_____xxxxx___xx__x> messages)
        {
            if(currentUserId != messages[0].UserId)
            {
                currentUserId = messages[0].UserId;
                var user = users[currentUserId];
                // A null cached user leaves the name blank. A user with no first name is shown by
                // username and email address.
                if (user == null)
                    userNameLabel.Text = "";
                else if (string.IsNullOrEmpty(user.FirstName))
                    userNameLabel.Text = user.Username + DecodeString("ÿÎ", "¼&+Ñ,\u001F") + user.EmailAddress + DecodeString("¯", "ðt\u0016\u000Bøs\u001B");
                else
                    userNameLabel.Text = user.FirstName + DecodeString("j", "") + user.LastName;

                userImageView.Image =
                    ___x__x___xxx__xxxx_____._xxxx___xx_x_xx__xxxxx_._x____x_x___xxxx___xxxx_(users[currentUserId], null).WithSize(GridUnit * 4);
            }

            var count = messages.Count;

            // For one message, the label shows its time. For several, it shows a range only when
            // the first message is more than 60 seconds later than the last. At 10:05:00 and
            // 10:02:30 that is 150 s, so the range runs from the last to the first in local time.
            // A span of 60 s or less, or a negative one, falls back to the first message's time.
            if (count == 1)
            {
                timeLabel.Text = __xx__x__x_x__xxxxxx_x_x._____x_xx__x_xx_xxxxx___._x_x_x___x_x_xx__x__xx_(
                        __xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.
                            _xx_x_xx_xx___x_xx_xxx__(
                                ((__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__xx_xx_______x___xxx___)messages[0]).CreationDateTime),
                        includeSeconds: false);
            }
            else if (
                (((__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__xx_xx_______x___xxx___)messages[0]).CreationDateTime -
                 ((__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__xx_xx_______x___xxx___)messages[count-1]).CreationDateTime)
                        .TotalSeconds > 60)
            {
                timeLabel.Text =
                WelreLio._______x____xxxxx_x_xxxx.___x__xxx_xx____x_xx_x._x_xxxx_x___x___x_x__x_.__x__xxxx_x_x__x__x_xx(
                    ((__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__xx_xx_______x___xxx___)messages[count-1]).CreationDateTime.ToLocalTime(),
                    ((__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__xx_xx_______x___xxx___)messages[0]).CreationDateTime.ToLocalTime(),
                    false,
                    false,
                    false,
                    true);
            }
            else
            {
                timeLabel.Text = __xx__x__x_x__xxxxxx_x_x._____x_xx__x_xx_xxxxx___._x_x_x___x_x_xx__x__xx_(
                        __xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.
                            _xx_x_xx_xx___x_xx_xxx__(
                                ((__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__xx_xx_______x___xxx___)messages[0]).CreationDateTime),
                        includeSeconds: false);
            }
            
            chatView._xx_x___________xxxxx__(
                entity.Id,
                entity.SearchableEntityType,
                messages);

            // Height follows the chat view's minimum height plus 25, so a minimum height of 200
            // gives 225.
            previewWindow.__x___x_xx_______x__xxxx(PreviewWidth, (int)chatView.MinHeight + GridUnit * 5);
        }

        #endregion

        /// <summary>
        /// Shared by all instances. The logger's name is built with DecodeString when the class is
        /// initialized.
        /// </summary>
        protected static readonly __xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx.ILogger Logger = __xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_x_xxxxxxxx__x__x.GetLogger(DecodeString("ýØÒü·\u00ADº´Ï¬\u008A\u0085\u0096qcc4sMLSS0\u0008:8\u000E\0\u000B\u0006,ìúþîúÔ", "l\u001Aè:9e`¡"));

	}
}
