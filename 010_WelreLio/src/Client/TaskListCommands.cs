/*
 * Keeps a to-do list view in step with the thoughts and links that an attachment display
 * controller selects, and writes row edits made in the view back into the stored text. Edits
 * arrive through OnRowChanged and wait in a delayed helper before ProcessRowChange and
 * TryRewriteLine rewrite one stored line. Attachment changes go through UpdateByID into
 * UpdateAttachment, which writes row text that FullText and FormatImageLine build. UpdateStatus
 * rebuilds the status row through a second delayed helper. Both helpers and the display controller
 * exist only after Init, which the constructor calls. The _organizing flag, _listLock and the
 * pending-edit keys in _thoughtListRelations stop the class's own row writes from feeding back as
 * edits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using SkiaSharp;

namespace WelreLio.Client
{
    /// <summary> The tasklist commands. </summary>
    /// <summary xml:lang="ru"> Команды с дейстями для списка дел. </summary>
	public class TaskListCommands
    {
        #region Konstructor

        /// <summary> Initializes a new instance of 
        /// the <see cref="T:TaskListCommands"/> class. </summary>
        /// <summary xml:lang="ru"> Создаёт новый экземпляр типа 
        /// <see cref="T:TaskListCommands"/> . </summary>
        /// <param name="controlObject"> The to-do list control. </param>
        public TaskListCommands(object controlObject)
        {
            // The `as` cast gives null for any object that is not an IToDoListControl, so a wrong
            // argument surfaces as an ArgumentException and not as an InvalidCastException.
            var control = controlObject as IToDoListControl;
            if (control == null)
            {
                throw new ArgumentException(M("ë©\u0089»\u0097\u008B\u009A\u0084¿\u009Bj}qi\u0002J_YM1>&9\u0015\u0007\u001DL]ëéøüÃÓ\u008EÆÔ¬¿½¼ÿ\u0084\u0088Ô\u0094e*eaoC\r}o-\r?\u001B7\u0016\u00180\u0015ïüýùñ", ""));
            }

            // The control must be stored before Init runs, because Init reads ThoughtService and
            // Settings through it.
            _control = control;
            Init();
        }
        #endregion
        #region Props

		/// <summary>
		/// Set by the constructor and by SetControl; View, ThoughtService and Settings all read
		/// through it on every access, so none of them is cached.
		/// </summary>
		private IToDoListControl _control;

        /// <summary>
        /// Returns Guid.Empty when there is no control or the control has no thought service;
        /// otherwise it returns the service's id value.
        /// </summary>
        public Guid ListId
        {
            get
            {
                if (_control != null
                && _control._x_x______xxxx_x____x_x != null)
                {
                    return _control._x_x______xxxx_x____x_x._x_xx______xx_x_x_xxxx_;
                }
                return Guid.Empty;
            }
        }

        /// <summary>
        /// Swapping the control does not rerun Init, so the display controller keeps the thought
        /// service it was built with, while ThoughtService and Settings start reading from the new
        /// control at once.
        /// </summary>
        public void SetControl(object control)
        {
            var view = control as IToDoListControl;
            if (view == null)
            {
                throw new ArgumentException(M("\u0087µ¥\u0087£\u009F\u008EqDvvQM]\u0016^+%!-\u0012\u0012\r\u0001\u0013ñ°±÷ýÌÈ×Ïâº¸¸«\u0089\u0088Ó\u0098g)\u007Fq>QUC_a\u0001\u001B9\u0019\u000B'\u001B\nôÄáûèÑÅÝ", ""));
            }

            _control = view;
        }

        /// <summary>
        /// Wrapper and Organizer chain off this view with null-conditional operators, so each of
        /// them is null when the view or its organizer is null.
        /// </summary>
        private global::Ixlerio._x_xx_x____x_x_x_xx__xx.IIxlerioWrapperView View
        {
            get
            {
                return _control._x_xxx_xx_x_xx__x__x_x__;
            }
        }

        public global::Ixlerio._xxxxx_____x_x_x_xx_____._x__xx_______x_x______xx Wrapper
        {
            get
            {
                // Reset and UpdateAttachment check this for null before they use it.
                return View?.Organizer?.__xxx_x_____xx__xx___x_;
            }
        }

        private global::Ixlerio._x_xx_x____x_x_x_xx__xx.IIxlerioOrganizer Organizer
        {
            get
            {
                return View?.Organizer;
            }
        }

        private _x__xx_______xx____xx_x ThoughtService
        {
            get
            {
                return _control._x_x______xxxx_x____x_x;
            }
        }

        private ___x_x_xx___x_x_x_x_x_xx__ Settings
        {
            get
            {
                return _control.__xxxx_xxxxx__xxxxxx_;
            }
        }

        #endregion
        #region Konstant

        #endregion
        #region Methods

        /// <summary>
        /// Builds the two delayed helpers first, then the display controller, which is given the
        /// current thought service and the image-link pattern. It must run before any row change or
        /// status request, since those go through the helpers created here.
        /// </summary>
        public void Init()
        {
            // Row changes wait _thoughtPause milliseconds and then reach ProcessRowChange with the
            // change arguments.
            _thoughtChanged = new WelreLio._x__x_xx___x___xxx__xxx_.____x_x_x___xxx___x_xxx_<global::Ixlerio._xxxxx_____x_x_x_xx_____._xx__xx___x_x__x_xxx___x>(_thoughtPause, ProcessRowChange, false);
            // Status requests wait _notePause milliseconds and then reach UpdateStatus.
            _noteChanged = new WelreLio._x__x_xx___x___xxx__xxx_.____x_x_x___xxx___x_xxx_<string>(_notePause, UpdateStatus, false);
            var attachmentsController = new WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxxxx__xxxx___x__x___x_.____xx_x__xx_xxx__xxxxx._xx_x_x__xxx_x_xx_xxx(new WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxxxx__xxxx___x__x___x_.____xx_x__xx_xxx__xxxxx.__x_xxxx__xx__xx_xxxxxx_(WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxxxx__xxxx___x__x___x_.____xx_x__xx_xxx__xxxxx._x___xx__xx_xx____x_xx__.___x___xxxxxx_xx_xx__xx, WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxxxx__xxxx___x__x___x_.____xx_x__xx_xxx__xxxxx.__xxx__xxxxx_x_xxx____xx.___x_xx_xx__x____x__xx_x, _imageLinkPattern));
            _attachmentsDisplayController = new WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxxxx__xxxx___x__x___x_.____xx_x__xx_xxx__xxxxx.__x_xxxx_x___x__x_xx___(ThoughtService, attachmentsController, WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxxxx__xxxx___x__x___x_.____xx_x__xx_xxx__xxxxx._x_xx_xx____xxxxxx_x.__x_xx__xxx_xx_x__x_, _imageLinkPattern);
            // The saved state goes straight into the backing field, not through ViewState, so
            // startup neither notifies the control nor writes the settings back.
            _oldState = Settings.__xx__x_xxx____xx_x_xx_x;
        }

        /// <summary>
        /// Gets or sets the state of the view.
        /// </summary>
        /// <value>
        /// The state of the view.
        /// </value>
        public WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.___x_x_xx_xxx_xx__x___x_ ViewState
        {
            get
            {
                return _oldState;
            }
            set
            {
                // An unchanged value returns early, so the control is not refreshed and the
                // settings are not rewritten.
                if (_oldState == value)
                {
                    return;
                }

                _oldState = value;
                // The control receives the state's integer value minus one. For example, a state
                // whose value is 2 is sent as 1.
                _control._x_x_x_____x_xx_x__xxx((int)_oldState - 1);
                // Only HasAttachmentAndSubordinates switches the controller to WithSubordinates;
                // every other state selects Single.
                _attachmentsDisplayController._xx________xxx_xx___x_ = _oldState == WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.___x_x_xx_xxx_xx__x___x_.HasAttachmentAndSubordinates
                    ? WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxxxx__xxxx___x__x___x_.____xx_x__xx_xxx__xxxxx._x_xx_xx____xxxxxx_x.WithSubordinates
                    : WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxxxx__xxxx___x__x___x_.____xx_x__xx_xxx__xxxxx._x_xx_xx____xxxxxx_x.Single;

                Settings.__xx__x_xxx____xx_x_xx_x = _oldState;
            }
        }

        /// <summary>
        /// Each call is guarded because both Wrapper and Organizer are null when there is no view
        /// or organizer.
        /// </summary>
        public void Reset()
        {
            if (Wrapper != null)
            {
                Wrapper._xxxxxx_x__xxx__x_();
            }

            if (Organizer != null)
            {
                Organizer._xxxxxxx__xxx_x__xx_____();
            }

        }

        /// <summary>
        /// Sums the first four characters of parm into r; the cast to char wraps the sum at 65536.
        /// It then XORs each character of m with (r + i * 7) % 255, so each mask lies in 0..254.
        /// For r = 400, character 0 uses mask 145 and character 1 uses 152. Running it twice with
        /// the same parm restores the input. parm needs at least four characters, or indexing it
        /// throws IndexOutOfRangeException.
        /// </summary>
        private static string M(string m, string parm)
        {
            char r = (char)(parm[0] + parm[1] + parm[2] + parm[3]);
            var b = m.ToCharArray();
            for (int i = 0; i < b.Length; i++)
            {
                b[i] = (char)(b[i] ^ ((r + i * 7) % 255));
            }

            return new string(b);
        }

        /// <summary>
        /// Starts the work on the thread pool and returns at once; the caller gets no task to
        /// await. UpdateThought therefore runs on that worker thread, and the row writes in
        /// UpdateAttachment take _listLock.
        /// </summary>
        public void LoadIncomplete()
        {
            System.Threading.Tasks.Task.Run(() =>
                        {
                            try
                            {
                                var watch = new System.Diagnostics.Stopwatch();
                                watch.Start();
                                // _loading and the status request make UpdateStatus show its
                                // loading text while the query runs; the finally block clears the
                                // flag and requests a new status even after an exception.
                                _loading = true;
                                _noteChanged.__x_xxx___x_xxx_x_x_xxx(_statusKey, _statusArg);

                                // The query takes a fresh Guid and a date range that covers every
                                // DateTime value, from MinValue to MaxValue.
                                var updateResult = ThoughtService.__xx_xxx___x_____x__x__(
                                    Guid.NewGuid(),
                                    WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x___x_xx_x___xx__x__xx.Forward,
                                    "",
                                    0,
                                    DateTime.MinValue,
                                    DateTime.MaxValue,
                                    WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x_xx_x_xxx_x__xxxx____.Natural,
                                    10000,
                                    WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.___x_x_xx_xxx_xx__x___x_.HasAttachmentAndSubordinates,
                                    WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._x__xxxx__x_xxxxx___x.NoMarking,
                                    "");

                                // The logged number is the time in milliseconds from the start of
                                // the task to the end of the query.
                                _logger.__x_x_____xx_xx__x__xxx_(WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(M("ÀóÍÜ×ßÊ¶ì¤³\u0095\u0080Ï\u0098\u0092qi`:SM[DT!=7=@\u000E\0U", "") + string.Format("{0}",
                                watch.ElapsedMilliseconds), Array.Empty<object>()), 135);

                                if (updateResult._x_x___xxxxx__xxxx___x__())
                                {
                                    // The ids are kept so that those left over after the batch
                                    // remain in _incomplete for UpdateStatus to report.
                                    _incomplete = updateResult._x_x_xxx_x_x_x___xxxx_xx;
                                    var count = 0;
                                    // Ids are handled in order, and count includes the id that
                                    // pushed ImageCount to the limit. With _batchLimit 1000, if
                                    // ImageCount reaches 1000 after the fourth id, count is 4 and
                                    // the first four ids are removed. ImageCount adds up the
                                    // counts of every attachment updated so far, not only this
                                    // batch.
                                    foreach (var id in _incomplete)
                                    {
                                        UpdateThought(id);
                                        count++;
                                        if (ImageCount >= _batchLimit)
                                        {
                                            break;
                                        }
                                    }

                                    // Removes only the ids already processed, so _incomplete ends
                                    // up holding the unprocessed remainder.
                                    _incomplete.RemoveRange(0, count);

                                    _logger.__x_x_____xx_xx__x__xxx_(WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(M("ÌþøÇÀ×Ýà", "\u0081ñÆUI3÷Öó") + string.Format("{0}", count) + M("Æ\u0083\u009B\u008Ffy1~pT\r@Tb-?$~\u000C\u0002S", " G.Q\u0086e") + string.Format("{0}", watch.ElapsedMilliseconds) + M("\u0016\u001F", "!úc¸ÐçÁ'è") + string.Format("{0}", _incomplete.Count) + M("", "º¾sëÇFM^"), Array.Empty<object>()), 147);
                                }
                                else
                                {
                                    _logger._xx_x___xx_xxxx_xx_x__x(WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(M("", ""), Array.Empty<object>()), 149);
                                }
                            }
                            catch (Exception ex)
                            {
                                // Any exception from the query or the updates is logged here and
                                // not rethrown; the finally block still runs.
                                _logger._xx_x___xx_xxxx_xx_x__x(WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(M("/\t\u001B\u001AöùýôÌ\u0089Çß×©©ó¾\u008E\u0081\u0081\u0091ÝgmpqFZ@CS k')\u0004\u0006\u001A\u0010\\ìì±ìð\u0086ÉÛ\u009B®\u00A0££äï", "ßð'rÃ¢M÷") + string.Format("{0}", ex), Array.Empty<object>()), 152);
                            }
                            finally
                            {
                                _loading = false;
                                _noteChanged.__x_xxx___x_xxx_x_x_xxx(_statusKey, _statusArg);
                            }
                        });
        }

        /// <summary>
        /// ExpandAll and CollapseAll walk the same id collection of the wrapper and differ only in
        /// the organizer method they call for each id.
        /// </summary>
        public void ExpandAll()
        {
            foreach (Guid id in Wrapper.___x___x__x_x_______xx)
            {
                Organizer.____x_xxx_xxxx__________(id);
            }
        }

        public void CollapseAll()
        {
            foreach (Guid id in Wrapper.___x___x__x_x_______xx)
            {
                Organizer._xxx_x_xxxx_x___x_x__x(id);
            }
        }


        public void HandleClick(object control, global::Ixlerio._x_xx_x____x_x_x_xx__xx._x_x__x_x__xx_xxxx__x_xx args)
        {
            // The control call runs for every click, including the clicks rejected by the position
            // check just below.
            _control._xx__x_xx__x_xx_xx______();
            // Clicks whose X coordinate is below 15 return without any further handling.
            if (args._xx__x___x_xxxx_xx____xx < 15)
            {
                return;
            }

            var click = new SKPoint(args._xx__x___x_xxxx_xx____xx, args.____xxx____x_x__xxxx_xx_);
            // Maps the pixel point to a text location (row and column) in the organizer.
            var location = Organizer.__x_xx_xxxxx_xx___xx____(click, false);

            bool booleanValue;
            string imageName, toolTip;
            global::Ixlerio._xxxxx_____x_x_x_xx_____.__xxx__xx______x_____ imageLocation;
            bool imageEnabled;

            // When this service check fails, no toggle happens: the organizer is only asked for
            // image details at the location, and the args flag is cleared if either the name or
            // the tooltip is empty.
            if (!ThoughtService.__x_xxx___xx_x_xxx_x___x())
            {
                Organizer.____xxxx_x____x___xx_xx(location, out imageName, out toolTip,
                    out imageLocation, out imageEnabled);
                if (string.IsNullOrEmpty(imageName) 
                    || string.IsNullOrEmpty(toolTip))
                {
                    args.____x_x_____xx_x__x_xxx_ = false;
                }
                return;
            }

            var row = location.___xxxxxxxx__xx__xx__x__;
            var text = Wrapper._xx_____xxx_x_x_x_x____x(row);
            global::Ixlerio.__x__xxxxx___x___xxx_xx_ type = default;
            string marker = default;
            // An empty row is left untouched.
            if (text.Length > 0)
            {
                // Clamps the clicked column to the last character. With text of length 10 and a
                // clicked column of 14, imageIndex is 9.
                var imageIndex = Math.Min(text.Length - 1, location.___x_x___xx_x_xxxxxx__x_);
                // The helper returns a column and fills type and marker through ref, so both start
                // at default values.
                var column = global::Ixlerio._xxxxx_____x_x_x_xx_____._________x_xx_xx_x____x_._x__xxx___xx_xx_xx__x__x(text, ref type, ref marker);
                if (type == global::Ixlerio.__x__xxxxx___x___xxx_xx_.________xx_xxxxxxxx__x || type == global::Ixlerio.__x__xxxxx___x___xxx_xx_.___xx___x_xx_x____xxxx_x)
                {
                    // Only a click on one of the two characters just before the returned column
                    // counts. For column 6, indexes 4 and 5 are accepted, and the range from 4 up
                    // to 6 is replaced with the toggle text.
                    if (imageIndex == column - 2 || imageIndex == column - 1)
                    {
                        //// Valid place to check for image toggle
                        var imageStart = new global::Ixlerio._xxxxx_____x_x_x_xx_____.__xxx__xx______x_____(row, column - 2);
                        var imageEnd = new global::Ixlerio._xxxxx_____x_x_x_xx_____.__xxx__xx______x_____(row, column);
                        // The replacement text depends on which of the two accepted types the row
                        // has.
                        var imageToggle = type == global::Ixlerio.__x__xxxxx___x___xxx_xx_.________xx_xxxxxxxx__x ? M("\u008D\u008D", "j\u0097ÞÅÉ|") : M("$0", "d/Î¦X\u0084¼~ÝJý");
                        Organizer.___xxx__x_xxxx_xxxx__xx_(imageToggle, imageStart, imageEnd, out booleanValue, true);
                        args.____x_x_____xx_x__x_xxx_ = true;
                    }
                }
            }
        }


        public void OnRowChanged(object control, global::Ixlerio._xxxxx_____x_x_x_xx_____._xx__xx___x_x__x_xxx___x re)
        {
            // Row writes made by this class happen with _organizing set, and this check keeps them
            // from coming back as user edits.
            if (_organizing)
            {
                return;
            }

            var index = re._x__xx_x_xx__x___x.___xxxxxxxx__xx__xx__x__;
            var id = Wrapper.___x_x_x______xxx__xxx_(index);
            // This is the id that UpdateStatus writes the status text under, so edits to the
            // status row are ignored.
            if (id == Wrapper._x_xx___x_x_x___x_xxx_x)
            {
                return;
            }

            // The key joins the row's id and its index with a one-character separator.
            // UpdateAttachment skips any attachment that has a key starting with its id plus one
            // character.
            var key = id.ToString() + M("Â", "\u009C[D¼â\u0094[ø.õ±ýß") + index.ToString();

            // The change goes to the delayed helper under this key. The HashSet keeps a single
            // entry however many times the same row changes.
            _thoughtChanged.__x_xxx___x_xxx_x_x_xxx(key, re);
            _thoughtListRelations.Add(key);
        }

        /// <summary>
        /// Runs after the pause. It removes the pending key first, so UpdateAttachment resumes for
        /// this id even if the rewrite below fails.
        /// </summary>
        private void ProcessRowChange(global::Ixlerio._xxxxx_____x_x_x_xx_____._xx__xx___x_x__x_xxx___x args)
        {
            var editor = new RowLineEditor();
            editor.Owner = this;
            editor.Row = args._x__xx_x_xx__x___x.___xxxxxxxx__xx__xx__x__;
            var id = Wrapper.___x_x_x______xxx__xxx_(editor.Row);
            // The line number comes from the number row that FullText writes after each image
            // line. It is -1 when that row does not end with the expected character.
            var i = GetLineIndex(editor.Row);
            var key = id.ToString() + M("Ø", "½ðÖ]ìÄå#") + editor.Row.ToString();
            _thoughtListRelations.Remove(key);
            // Reading _lastUpdated[id] throws KeyNotFoundException unless UpdateAttachment has
            // already written this id.
            if (TryRewriteLine(id, WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x__xx_x__xx__xx__xx___._x_x______x_x_xxxxxxxx__.Thought, i, _lastUpdated[id], editor.Rewrite))
            {
                // A successful write moves the timestamp forward, so the next edit is checked
                // against this write.
                _lastUpdated[id] = System.DateTime.UtcNow;
            }
            else
            {
                // A refused write means the stored text changed after the last local update. The
                // edit is logged and dropped, and the row is rebuilt from storage.
                _logger.__x__xx__xx___xxxx_xxxx(WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(M("Wbt8qIYQ\u001B5(#w3\n\u0008\u001A\u001Cèíë¶üÂß×Ëà³¦°ü\u0097\u0085Ñ\u009Co'gayN\nFYLf8$?\u0003\u001D\u0015\u0013^¨¬æêÅÉÛßÓ£ë¡¬\u008D\u008A\u008F\u0087\u0085(+qqAIIPOc'0<:F\u0004\u001A[öæ°óñ\u0085ÛÚÖ\u00ADè\u00AD³ý\u0088\u0084\u0081\u008D/", ""), Array.Empty<object>()), 263);
                UpdateThought(id);
            }
        }

        /// <summary>
        /// Works as an optimistic check: it reads the stored text together with its modification
        /// time and refuses to write when that time is later than latest. Otherwise it splits the
        /// text on '\n', passes line row through the delegate named date, joins the lines with a
        /// one-character separator and saves with FileDateModified.
        /// </summary>
        private bool TryRewriteLine(Guid id, WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x__xx_x__xx__xx__xx___._x_x______x_x_xxxxxxxx__ type, int row, DateTime latest, Func<string, string> date)
        {
            var text = ThoughtService.___xx_x_xx___xxx_xxxx(id, type, out var forget, out var lastModified, false);
            if (lastModified > latest)
            {
                return false;
            }

            var lines = text.Split('\n');
            lines[row] = date(lines[row]);
            text = string.Join(M("¥", "VP]«\u0085"), lines);

            ThoughtService.___x________x____x___xx_(
                id, 
                type, 
                text, 
                false, 
                WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._x_xx_xxx___x__x_xx_x__x.FileDateModified);
            return true;
        }

        private int GetLineIndex(int row)
        {
            string num = Wrapper._xx_____xxx_x_x_x_x____x(row + 1);
            if (!num.EndsWith("\uF403"))
            {
                return -1;
            }

            num = num.Remove(num.Length - 1);
            var value = -1;
            int.TryParse(num, out value);
            return value;
        }

        /// <summary>
        /// Asks the display controller again whether the attachment belongs in the list.
        /// </summary>
        public void UpdateThought(Guid id)
        {
            UpdateByID(id, true);
        }

        /// <summary>
        /// Keeps the attachment's current membership and only rewrites its row.
        /// </summary>
        public void RefreshThought(Guid id)
        {
            UpdateByID(id, false);
        }

        private void UpdateByID(Guid id, bool reevaluate)
        {
            // A null lookup means the attachment is gone from the service, so an existing row is
            // blanked instead of being removed.
            WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.IAttachmentSource attachment = ThoughtService._xxxxxx_______xxxxxxx_xx(id);
            if (attachment == null)
            {
                if (Wrapper.______x____x___x_xxx____(id))
                {
                    ClearRow(id);
                }

                return;
            }


            // contains is whether the controller already lists the id. addFrom is the controller's
            // new decision when reevaluating, and otherwise just contains.
            bool contains = _attachmentsDisplayController.__xx__x_x__x__x_xxxxxxx_.Any(a => a.Id == id);
            bool addFrom = reevaluate ? _attachmentsDisplayController.____xx_x_x_x__xxxx_xx(attachment) : contains;


            // When neither is true, nothing is written.
            if (contains | addFrom)
            {
                Guid? after = null;

                // The anchor is the id just before this one in the controller's list. For ids [A,
                // B, C], C is placed after B, and A, or an id not in the list, gets null.
                if (addFrom)
                {
                    var ids = _attachmentsDisplayController.__xx__x_x__x__x_xxxxxxx_.Select(v => v.Id).ToList();
                    int index = ids.IndexOf(id);
                    if (index > 0)
                    {
                        after = ids[index - 1];
                    }
                }

                // contains becomes add and addFrom becomes selected. Listed but no longer chosen
                // blanks the row, newly chosen inserts it, and both true updates its text.
                UpdateAttachment(attachment, contains, addFrom, after);
            }
        }

        /// <summary>
        /// Under the lock and with _organizing set, it saves each row's text by id, clears the
        /// wrapper, and then re-adds only the controller items that had rows, with their saved
        /// text. Controller items without a saved row are not added. Afterwards a status refresh is
        /// requested.
        /// </summary>
        public void Reorganize()
        {
            lock (_listLock)
            {
                _organizing = true;
                var items = _attachmentsDisplayController.__xx__x_x__x__x_xxxxxxx_.ToList();

                var oldValues = new Dictionary<Guid, string>();
                foreach (var guid in Wrapper.___x___x__x_x_______xx)
                {
                    oldValues[guid] = Wrapper.____xx__x_xx____xxxxxx_x(guid);
                }

                Wrapper._xxxxxx_x__xxx__x_();

                foreach (var attachment in items)
                {
                    if (oldValues.ContainsKey(attachment.Id))
                    {
                        Wrapper.___x_xxx_____xxxxxx_xxx_(0, attachment.Id);
                        Wrapper._xx_xxxx__xxx__xxxx___x_(
                            attachment.Id, oldValues[attachment.Id]);
                    }
                }
                _organizing = false;
                _noteChanged.__x_xxx___x_xxx_x_x_xxx(_statusKey, _statusArg);
            }
        }

        /// <summary>
        /// The control is called first. The controller list is then copied, so updates made during
        /// the loop cannot change what is being iterated.
        /// </summary>
        public void RefreshActive()
        {
            _control._xxx__x_x_x_xx_x_xxx();
            var items = _attachmentsDisplayController.__xx__x_x__x__x_xxxxxxx_.ToList();

            for (int i = 0; i < items.Count; i++)
            {
                var attachment = items[i];
                // Only items of the thought type are checked. Each is cast to a second type to
                // read its Id.
                if (attachment is WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__xx_____x_xx___x___xx_)
                {
                    var thought = (WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__xx_____x_xx___x___xx_)attachment;
                    var value = IsActive(((WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__xxx____x__xxx_xxx____x)thought).Id);

                    // Reading _attachmentsLogic throws KeyNotFoundException for an id that never
                    // went through UpdateAttachment. Only items whose active state changed are
                    // rewritten.
                    if (_attachmentsLogic[((WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__xxx____x__xxx_xxx____x)thought).Id] != value)
                    {
                        var at = thought;
                        var c = true;
                        var e = true;
                        Guid? after;
                        if (i > 0)
                        {
                            // As in UpdateByID, the previous item becomes the anchor for the row,
                            // and the first item gets null.
                            after = items[i - 1].Id;
                        }
                        else
                        {
                            after = null;
                        }

                        // Passing true for both flags takes the branch that rewrites the text only
                        // when it differs.
                        UpdateAttachment(at, c, e, after);
                    }
                }
            }
        }

        private bool IsActive(Guid id)
        {
            var search = ThoughtService._xx_xx__x_x_x_x__x_x____(id).Thought;
            if (search == null)
            {
                return false;
            }

            // if it has a forget date, it's not active
            if (search.ForgottenDateTime.HasValue)
            {
                return false;
            }

            // if it's not the selected type, it's inactive

            if (Type.HasValue
                && search.TypeId != Type)
            {
                return false;
            }

            // if there  are tags, we need a match
            if (Tags.Count > 0)
            {
                // Fetches the ids of the thought's tags. One shared id is enough: with Tags {T1,
                // T2} and a thought tagged only T2, the result is true.
                var tagIds = ThoughtService.__xx____xx_x__x_xxxxxxx(((WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__xxx____x__xxx_xxx____x)search).Id, false, true).Data._x_xx_____x_xx_xxxxxxx_.Select(v => ((WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__xxx____x__xxx_xxx____x)v).Id).ToList();
                foreach (var guid in Tags)
                {
                    if (tagIds.Contains(guid))
                    {
                        return true;
                    }
                }

                return false;
            }

            return true;
        }

        /// <summary>
        /// Writes the _unknown placeholder so the row stays in place with blank content. The
        /// finally block always resets _organizing, even if the write throws.
        /// </summary>
        private void ClearRow(Guid attachmentID)
        {
            lock (_listLock)
            {
                try
                {
                    _organizing = true;
                    Wrapper._xx_xxxx__xxx__xxxx___x_(attachmentID, _unknown);
                }
                finally
                {
                    _organizing = false;
                }
            }
        }

        private void UpdateAttachment(
            WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.IAttachmentSource attachment,
            bool add,
            bool selected,
            Guid? start)
        {
            // Skips any attachment that still has a pending edit key, so a delayed edit is not
            // overwritten before ProcessRowChange handles it.
            if (
                _thoughtListRelations.Any(v => v.StartsWith(
                    attachment.Id.ToString() + M("\u0090", ":\u009E§*rC\u0097[#®°ýâL"))))
            {
                //// skip while updating
                return;
            }
            if (Wrapper == null)
            {
                return;
            }

            lock (_listLock)
            {

                try
                {
                    _organizing = true;
                    // This stamp is the time TryRewriteLine compares against, so it is set before
                    // any branch writes.
                    _lastUpdated[attachment.Id] = DateTime.UtcNow;

                    // A row that is not selected is never treated as active, whatever IsActive
                    // would return.
                    bool active = selected && IsActive(attachment.Id);
                    _attachmentsLogic[attachment.Id] = active;

                    int smallCount = 0;
                    int largeCount = 0;

                    // The attachment is listed but no longer chosen: its row is blanked.
                    if (add && !selected)
                    {
                        Wrapper._xx_xxxx__xxx__xxxx___x_(attachment.Id, _unknown);
                    }
                    else if (!add & selected)
                    {
                        if (!Wrapper.______x____x___x_xxx____(attachment.Id))
                        {
                            if (start != null)
                            {
                                Wrapper._xxx___x____xxxx___x__x(start.Value, 0, attachment.Id);
                            }
                            else
                            {
                                Wrapper._xxx___x____xxxx___x__x(Wrapper._x_xx___x_x_x___x_xxx_x, 0, attachment.Id);
                            }
                        }

                        // Inactive rows get the placeholder, and their image counts stay 0.
                        var desired = active ? FullText(attachment, out smallCount, out largeCount) : _unknown;
                        Wrapper._xx_xxxx__xxx__xxxx___x_(attachment.Id, desired);
                    }
                    else if (add & selected)
                    {
                        var desired = active ? FullText(
                            attachment, out smallCount, out largeCount) : 
                            _unknown;
                        // The text is compared first so an unchanged row is not written again.
                        if (Wrapper.____xx__x_xx____xxxxxx_x(attachment.Id) != 
                            desired)
                        {
                            Wrapper._xx_xxxx__xxx__xxxx___x_(attachment.Id, desired);
                        }
                    }
                    else
                    {
                        // The shown callers never pass add and selected both false: UpdateByID
                        // needs at least one of them true, and RefreshActive passes true for both.
                        throw new Exception(M("Òî\u0081ÄÊ×Î°ë½·\u0085Ç\u0081\u0093Ügd|mAN@F~&,>*:F\u0002\u0006[áæþãÿÌÂÀû§¼ª¤ý\u0089\u009E\u0081\u008D!jj6iV^W", "Ü+Y2yÎ\u007FxÅL"));
                    }

                    // The count is overwritten for each id, so ImageCount stays a sum of one value
                    // per attachment.
                    _imageCounts[attachment.Id] = smallCount;
                    _noteChanged.__x_xxx___x_xxx_x_x_xxx(_statusKey, _statusArg);
                }
                finally
                {
                    _organizing = false;
                }
            }
        }

        /// <summary>
        /// Adds up the stored counts on each read. LoadIncomplete reads it once per processed id.
        /// </summary>
        private int ImageCount
        {
            get
            {
                int total = 0;
                foreach (var value in _imageCounts.Values)
                {
                    total += value;
                }

                return total;
            }
        }

        /// <summary>
        /// The count is formatted, and one translation key is chosen for exactly 1 and another for
        /// any other number. While loading, a loading note is added, with an extra note when the
        /// count is 0. Otherwise a count of 0 adds one of two notes, depending on whether a Type or
        /// Tags filter is set, and unprocessed ids in _incomplete add a note that includes
        /// _batchLimit. The result is written to the status row.
        /// </summary>
        private void UpdateStatus(string text)
        {
            var allCounts = ImageCount;
            var first = M("ëìõþÄ", "\u0090O½+7é°,lÙp") + allCounts.ToString(M(",Y", "ß¹çàA*sø")) + M(" ", "\u0019\u001B*¡Áe¿FÏ½u\u0003")
                + string.Format("{0}{1}",
                (allCounts == 1 ? WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(
                    M("Լ", ""), 0, false) :
                WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(
                    M("wEuWs/> u6\u00064\u0018\rÕéýþÈÆÈ", "\u0019íî-"), 0, false)),
                '\uF401');

            if (_loading)
            {
                first = first + M("Ä", "§S+¾Þèë ") + WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(
                    M("øÜþ®\u0084¦¥©Ê¾\u0082\u009D`|fxz", "-4óWÕÛd"), 
                    0, false);
                if (allCounts == 0)
                {
                    first = first + M("Ð", "\u001F\u008A¿qD") + WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(
                M("tHjZp*9%v\u0011\t\u0019\u001C\u0012ìîÖøëËÈêßµ", "P¾EË)`\u000B"),
                0, false) + "\uF401";
                }
            }
            else
            {
                if (allCounts == 0)
                {
                    if (!Type.HasValue &&
                        Tags.Count == 0)
                    {
                        first = first + M("2", "¢\u0098)Ó¬ÁÇ") +
                    WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(
                        M("¸\u009C¾mEydj\u000Bb\\w <,>8\u0017", ""), 
                        0, false) + "\uF401";
                    }
                    else
                    {
                        first = first + M("Ò", "5\u008F\u001Bø;\u001F÷") +
                        WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(
                            M("3\u00011\u0013Ïãâì±èÂùÚ¶ª¸²\u00AD²\u0085\u0087\u0092D`|c{W", ""), 
                            0, false) + "\uF401";
                    }
                }

                if (_incomplete.Count > 0)
                {
                    first = first + M("Î", "Gþã\u009Aì@\u0004ç®P") +
                        WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(
                            M("ύ<3J9:3.٫ܦ'˲&+Ҵ*/®t", "\u0094\u008B$ØÂÅÒ3æTÙü"), 
                            new string[]
                            { _batchLimit.ToString(M("\u0095Ò", "õ2\u0012¡å\u0004é")) }) + 
                            M("4U:", "Pç\nê\u008A\nSå") + string.Format("{0}", '\uF401');
                }
            }

            Wrapper._xx_xxxx__xxx__xxxx___x_(
                Wrapper._x_xx___x_x_x___x_xxx_x, 
 	            first);
        }

        private string FullText(
            WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.IAttachmentSource attachment, 
            out int smalls, out int larges)
        {
            smalls = larges = 0;

            // The stored text is read as a Thought for attachments of the thought type and as a
            // Link for all others.
            string raw = ThoughtService.___xx_x_xx___xxx_xxxx(
                attachment.Id, 
                attachment is WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__xx_____x_xx___x___xx_ ? 
                WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x__xx_x__xx__xx__xx___._x_x______x_x_xxxxxxxx__.Thought : WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x__xx_x__xx__xx__xx___._x_x______x_x_xxxxxxxx__.Link, 
                out var forget, 
                out var lastTouched, 
                false);
            // The raw text is loaded into a fresh wrapper as one value, so it can be read back
            // line by line.
            var data = new global::Ixlerio._xxxxx_____x_x_x_xx_____._x__xx_______x_x______xx(
                global::Ixlerio._xxxxx_____x_x_x_xx_____.__x_x__x_x__xxxxx___x.Source, false);
            data._xx_xxxx__xxx__xxxx___x_(
                data._x_xx___x_x_x___x_xxx_x, raw);
            int id = 0;

            var full = new StringBuilder();
            var image = new StringBuilder();            

            for (int i = 0; i < data.__x_x_x_xxxx_x_______; i++)
            {
                var line = data._xx_____xxx_x_x_x_x____x(i);

                //// This recognizes image template.
                var isImageLink = _imageLinkRegex.IsMatch(line) && 
                    !global::Ixlerio._xxxxx_____x_x_x_xx_____._________x_xx_xx_x____x_._x___x___x_x_x__xx_____(line);
                var isImage = !isImageLink && 
                    _imageRegex.IsMatch(line) && !global::Ixlerio._xxxxx_____x_x_x_xx_____._________x_xx_xx_x____x_._x___x___x_x_x__xx_____(line);

                if (isImageLink)
                {
                    smalls++;
                }

                if (isImage)
                {
                    larges++;
                }

                if (isImageLink | isImage)
                {
                    // The header goes only before the first matching line. For thoughts it
                    // includes a count string from the service, and for other attachments an empty
                    // string.
                    if (id == 0)
                    {
                        string count;
                        if (attachment is WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__xx_____x_xx___x___xx_)
                        {
                            count = ThoughtService.___x_xx_xxxx__x_x____(attachment as WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__xx_____x_xx___x___xx_, null, false);
                        }
                        else
                        {
                            count = "";
                        }

                        full.Append(M("¶¿\u0080\u008Aê", "\u0091²%,ÙÀiR©ýX") + global::Ixlerio._xxxxx_____x_x_x_xx_____._________x_xx_xx_x____x_._x_xxxxx_x_xxx__xxxxxx__(attachment.____x______x___xx____x__, true) + M("Ä\u0088", "") + count + M("Kc", "ö\u0005R\u0014Ëò©0æo&k÷:ò"));
                        image.Append(M("\u0099âëï\u008D", "") + global::Ixlerio._xxxxx_____x_x_x_xx_____._________x_xx_xx_x____x_._x_xxxxx_x_xxx__xxxxxx__(attachment.____x______x___xx____x__, true) + M("\u0017y", "\u008E±Õ4÷ïD\tL\u001C") + count + M("\u009A", "ó4\u001Em¹ÎQP") + string.Format("{0}", '\uF401') + M("\u000E", ""));
                    }

                    var build = data._______x__x_x______x____(i,
                        0, false, false);
                    // The transform receives the text built so far, so earlier matches can affect
                    // later lines.
                    build = _x____x___x__x__xxx__x__.___xxxxx____x_xxxx_xx_(
                        build, full);
                    full.Append(build + M("j", "I\u0011¢c¶\u009BÏ"));
                    build = FormatImageLine(build);
                    image.Append(build + M("\u008A", ""));
                    image.Append(string.Format("{0}{1}", i - 1, '\uF403') + M(";", "\u008EhLíÀñ7Âg»"));
                    id++;
                }
            }

            image.Append(string.Format("{0}", '\uF403'));
            return image.ToString();
        }

        private string FormatImageLine(string item)
        {
            item = item.Replace(
                M("8", "ó\u008Eû³5;áë6\u0007"),
                string.Concat(string.Format("{0}", '\uF401'), M("5", "Âì,c\u0007\u009F÷")));
            var lines = item.Split('\n');
            var last = lines[lines.Length - 1];
            int imagesStart;
            global::Ixlerio.__x__xxxxx___x___xxx_xx_ type = default;
            string marker = default;
            imagesStart = global::Ixlerio._xxxxx_____x_x_x_xx_____._________x_xx_xx_x____x_._x__xxx___xx_xx_xx__x__x(last, ref type, ref marker);

            if (last.Length > imagesStart)
            {
                last = last.Remove(imagesStart) + '\uF400' +
                    last.Substring(imagesStart) + '\uF400';
            }
            else
            {
                last = last + '\uF400' + '\uF400';
            }

            lines[lines.Length - 1] = last;

            return string.Join(M("\u0093", "WµÕ¶.Á\u00109«\u001A"), lines);
        }

        #endregion

        #region Publish
        /// <summary>
        /// Returns the ids in controller order. Each item runs IsActive, which makes its own
        /// service lookups.
        /// </summary>
        public List<Guid> GetActiveThoughts()
        {
            return _attachmentsDisplayController.__xx__x_x__x__x_xxxxxxx_.Where(
                a => a is WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__xx_____x_xx___x___xx_
                && IsActive(a.Id)).Select(
                x => x.Id).ToList();
        }

        #endregion

        #region Fields
        /// <summary>
        /// Created once for the type and shared by all instances.
        /// </summary>
        private static readonly WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.ILogger _logger = WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___._x___xxxx_x_____xxx.GetLogger(M("ÇòÄêÝ×Ôªå\u0091µ\u0089\u0082\u0080\u0081ÒJdf|S\tzZx,\u00068++.\u0008\u0018\u000Bçû", "¼D=U\t\u009F¢"));

        private static readonly string _statusKey = M("éùò", "");
        private static readonly string _statusArg = M("\u0012\u0016\u000C", "v\u000B\u000BãÔÞF$\u009Cb@");
        /// <summary>
        /// Static fields are initialized before any instance exists, so Init and the regex fields
        /// can use these patterns.
        /// </summary>
        private static readonly string _imageLinkPattern = M("0]C½´±±µ\u008E\u0092\u008A\u0093ý÷ýúäÅÅ\u008FÒ=7*:$\u0005\u0005O\u0012~vu{pDB[FÜó¤¸¼", "l\u000C¿6>SFPår\u0098\u001BR");
        private static readonly string _imagePattern = M("R;%\u001F\u0016\u000F\u001F\u0017ltlq_YCXF££í°\u00A0\u0098\u0097\u0099\u0081âà¬ÿáÛÖÞ×\" 9(BQ\u0006o\u0011a", "SrÞg5oà\u0099+üpe·E");
        private WelreLio._x__x_xx___x___xxx__xxx_.____x_x_x___xxx___x_xxx_<global::Ixlerio._xxxxx_____x_x_x_xx_____._xx__xx___x_x__x_xxx___x> _thoughtChanged;
        private const int _thoughtPause = 500;//ms

        private WelreLio._x__x_xx___x___xxx__xxx_.____x_x_x___xxx___x_xxx_<string> _noteChanged;
        private const int _notePause = 250;//ms
        /// <summary>
        /// Set only inside LoadIncomplete's task and read by UpdateStatus to choose the loading
        /// text.
        /// </summary>
        private bool _loading;
        public WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxxxx__xxxx___x__x___x_.____xx_x__xx_xxx__xxxxx.__x_xxxx_x___x__x_xx___ _attachmentsDisplayController;
        /// <summary>
        /// Backing field of ViewState; it matches the value saved in Settings.
        /// </summary>
        private WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.___x_x_xx_xxx_xx__x___x_ _oldState;
        public const int MaxConcurrentConnections = 15;
        /// <summary>
        /// Reorganize, ClearRow and UpdateAttachment set this while they write rows, so
        /// OnRowChanged drops those events.
        /// </summary>
        private bool _organizing;
        /// <summary>
        /// A null value means no type filter. IsActive and UpdateStatus both read it.
        /// </summary>
        public Guid? Type;

        /// <summary>
        /// Holds keys of edits still waiting for the pause. OnRowChanged adds them and
        /// ProcessRowChange removes them.
        /// </summary>
        private HashSet<string> _thoughtListRelations = new HashSet<string>();
        /// <summary>
        /// Time of the last local write for each id. TryRewriteLine refuses to write when the
        /// stored text was modified after it.
        /// </summary>
        private Dictionary<Guid, DateTime> _lastUpdated = new Dictionary<Guid,DateTime>();
        /// <summary>
        /// The last active state computed for each id; RefreshActive compares against it to find
        /// rows that need rewriting.
        /// </summary>
        private Dictionary<Guid, bool> _attachmentsLogic = new Dictionary<Guid,bool>();
        /// <summary>
        /// Image-link count for each id, added up by ImageCount.
        /// </summary>
        private Dictionary<Guid, int> _imageCounts = new Dictionary<Guid,int>();

        /// <summary>
        /// Multiline lets ^ and $ match at line ends; FullText tests the patterns one line at a
        /// time.
        /// </summary>
        private readonly System.Text.RegularExpressions.Regex _imageLinkRegex =
            new System.Text.RegularExpressions.Regex(_imageLinkPattern,
                System.Text.RegularExpressions.RegexOptions.Compiled |
                System.Text.RegularExpressions.RegexOptions.IgnoreCase |
                System.Text.RegularExpressions.RegexOptions.Multiline);
        private readonly System.Text.RegularExpressions.Regex _imageRegex =
            new System.Text.RegularExpressions.Regex(
                _imagePattern,
                System.Text.RegularExpressions.RegexOptions.Compiled |
                System.Text.RegularExpressions.RegexOptions.IgnoreCase |
                System.Text.RegularExpressions.RegexOptions.Multiline);

        /// <summary>
        /// Ids LoadIncomplete has not processed yet. While it is non-empty, the status shows the
        /// batch note.
        /// </summary>
        private System.Collections.Generic.List<Guid> _incomplete = new System.Collections.Generic.List<Guid>();
        /// <summary>
        /// Caps ImageCount in the LoadIncomplete loop and is shown in the status text.
        /// </summary>
        private int _batchLimit = 1000;
        /// <summary>
        /// Held by Reorganize, ClearRow and UpdateAttachment while they write rows.
        /// </summary>
        private object _listLock = new object();
        /// <summary>
        /// Placeholder text for blank or inactive rows.
        /// </summary>
        private readonly string _unknown = "\uF403";

        /// <summary>
        /// An empty list means no tag filter; otherwise a thought needs any one of these tags.
        /// </summary>
        public System.Collections.Generic.List<Guid> Tags =
            new System.Collections.Generic.List<Guid>();
        #endregion

        /// <summary>
        /// Carries Owner and Row so that Rewrite fits the Func&lt;string, string&gt; that
        /// TryRewriteLine expects. Both fields must be set before Rewrite runs.
        /// </summary>
        private sealed class RowLineEditor
        {
            public TaskListCommands Owner;
            public int Row;

            internal string Rewrite(string line)
            {
                // The image span is read from the displayed row, not from the stored line that
                // comes in as the argument.
                string rowText = Owner.Wrapper._xx_____xxx_x_x_x_x____x(Row);
                int start = rowText.IndexOf('\uF400');
                if (start == -1)
                {
                    throw new Exception(M("", "Tü\u000FXX9{F2X\u0081¬"));
                }

                start++;
                int end = rowText.IndexOf('\uF400', start);
                if (end == -1)
                {
                    throw new Exception(M("lBqU4&+%\u000E\u0001\u0008\u0006\u0010ïéÚúûÄÆÔû×§¿µ¸\u0096\u008C\u0082×\u0093o~grLN\u0010VJe)=>", "y\rü¡É0n3uÝ"));
                }

                string images = rowText.Substring(start, end - start);
                // After start++, start - 3 points two characters before the first marker, so the
                // prefix is the two characters just before it, the same pair that HandleClick
                // toggles. The first marker needs at least two characters before it, or Substring
                // throws ArgumentOutOfRangeException.
                string prefix = rowText.Substring(start - 3, 2);
                global::Ixlerio.__x__xxxxx___x___xxx_xx_ type = default;
                string marker = default;
                int column = global::Ixlerio._xxxxx_____x_x_x_xx_____._________x_xx_xx_x____x_._x__xxx___xx_xx_xx__x__x(line, ref type, ref marker);
                column -= 2;
                string head = "";
                if (column > 0)
                {
                    head = line.Substring(0, column);
                }

                return string.Concat(head, prefix, images);
            }
        }
    }
}
