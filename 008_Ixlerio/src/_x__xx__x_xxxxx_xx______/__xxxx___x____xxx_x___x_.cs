/*
 * Tracks a document's lines and the errors found on them: original text by line index, records
 * keyed by Guid, and an error list whose sorting waits behind a flag. The constructor resets all
 * state first and subscribes its four handlers afterwards. Line insertions and removals pass a
 * signed count on to shift stored state; removals first fold per-line results into a pending flag.
 * A line change checks the first line of the changed line's group, adds any error found and may
 * renumber numbered items through edit callbacks, either across lines or across words of that
 * first line.
 */
namespace Ixlerio._x__xx__x_xxxxx_xx______
{
    public partial class __xxxx___x____xxx_x___x_
    {
        internal System.Collections.Generic.List<_x__xx__xx__xx_xxx__xxx_> _________x__x__x___x___x(int lineIndex)
        {
            System.Collections.Generic.List<_xx_x________x___xxxxx_x> bounds = new System.Collections.Generic.List<_xx_x________x___xxxxx_x>();
            System.Collections.Generic.List<_x__xx__xx__xx_xxx__xxx_> segments;
            int line = lineIndex;
            // Находим теги исключения
            string text = _xx_xxxxx_x_xx_x_____x__[line];
            // начало тэга исключения
            int startTag = text.IndexOf('\uF400');
            // конец тэга исключения
            int endTag = text.IndexOf('\uF406');

            if (startTag == -1 && endTag == -1)
            {
                bounds.Add(new _xx_x________x___xxxxx_x(line, 0));
                bounds.Add(new _xx_x________x___xxxxx_x(line, text.Length));
            }
            else
            {
                bool inside = (startTag == -1);

                if (inside)
                {
                    bounds.Add(new _xx_x________x___xxxxx_x(line, 0));
                }

                for (int i = 0; i < text.Length; i++)
                {
                    if (text[i] == '\uF400')
                    {
                        // On entry the segment starts one character after the marker (i + 1), and
                        // on exit it ends at the marker itself, so marker characters never fall
                        // inside a segment.
                        bounds.Add(new _xx_x________x___xxxxx_x(line, i + (inside ? 0 : 1)));
                        inside = !inside;
                    }
                    else if (text[i] == '\uF406')
                    {
                        if (inside)
                        {
                            bounds.Add(new _xx_x________x___xxxxx_x(line, i));
                        }
                        inside = false;
                        break;
                    }
                }

                if (inside)
                {
                    // Closing a segment that is still open keeps the bounds count even, which the
                    // pairing loop below relies on.
                    bounds.Add(new _xx_x________x___xxxxx_x(line, text.Length));
                }
            }

            segments = new System.Collections.Generic.List<_x__xx__xx__xx_xxx__xxx_>();

            // Bounds are taken two at a time: each even index is a segment start and the next
            // entry is its end.
            for (int k = 0; k < bounds.Count; k += 2)
            {
                segments.Add(new _x__xx__xx__xx_xxx__xxx_(bounds[k], bounds[k + 1]));
            }

            return segments;
        }

        /// <summary>
        /// Asks _______xx__xxxx_xx_xx_x_ for the start and end positions of the record with this
        /// id, and reports whether the two compare equal.
        /// </summary>
        public bool _xxx_x__xxxxx_xx___xx___(System.Guid id)
        {
            _xx_x________x___xxxxx_x start, end;
            _______xx__xxxx_xx_xx_x_(id, false, out start, out end);
            return start == end;
        }

        /// <summary>
        /// Свойство возвращает количество строк
        /// </summary>
        public int _____x___xx___x_x___xxx_ => _xx_xxxxx_x_xx_x_____x__.Count;

        /// <summary>
        /// Метод возвращает исходный текст строки для указанного номера
        /// </summary>
        /// <param name="id">Номер строки</param>
        /// <returns>Исходный текст строки</returns>
        public string _x_x____xxx_xx___(System.Guid id)
        {
            // This is a Dictionary indexer, so an id missing from the record table throws
            // KeyNotFoundException. The same holds for the other id-based getters below.
            return _x_x_xx_xxxx___x_xx__xx[id].__x_xx_x_xxxxx____xx_;
        }

        /// <summary>
        /// Свойство возвращает номера всех строк.
        /// </summary>
        public System.Collections.Generic.List<System.Guid> _xx_x_xxxxx__xx_xxx_x__x => System.Linq.Enumerable.ToList(_x_x_xx_xxxx___x_xx__xx.Keys);

        /// <summary>
        /// Метод возвращает номер редакции для указанной строки
        /// </summary>
        /// <param name="id">Номер строки</param>
        /// <returns>Номер редакции</returns>
        public int _x_xxxx__xx___x_xx_x___(System.Guid id)
        {
            return _x_x_xx_xxxx___x_xx__xx[id]._x__x_xxxx___xxxx___x__;
        }

        /// <summary>
        /// Метод возвращает пометку на строке
        /// </summary>
        /// <param name="id">Номер строки</param>
        /// <returns>Пометка на строке</returns>
        public int __xx_xx_x_x__xx__xx__xx(System.Guid id)
        {
            return _x_x_xx_xxxx___x_xx__xx[id].__x__x_x__x_xx___x__xx;
        }

        /// <summary>
        /// Метод возвращает строку исходного текста
        /// </summary>
        /// <param name="position">Позиция в строке</param>
        /// <returns>Строка исходного текста</returns>
        public string _x_x____xxx_xx___(_xx_x________x___xxxxx_x position)
        {
            // Maps the position to a record id first, then reuses the id-based overload.
            return _x_x____xxx_xx___(_x___xx_xx___xx___x__xxx(position));
        }

        /// <summary>
        /// Метод возвращает признак, что строка изменена
        /// </summary>
        /// <param name="id">Номер строки</param>
        /// <returns>Признак, что строка изменена</returns>
        public bool _xx__x__xx__x___x__x___(System.Guid id)
        {
            return _x_x_xx_xxxx___x_xx__xx[id].__x__x___xxxx_x__xx_x___;
        }

        /// <summary>
        /// Объект синхронизации
        /// </summary>
        public readonly object __x__xxxx_x_xx___x__ = new object();

        /// <summary>
        /// Исходные (оригинальные) строки
        /// </summary>
        private System.Collections.Generic.List<string> _xx_xxxxx_x_xx_x_____x__ = new System.Collections.Generic.List<string>();

        /// <summary>
        /// Список ошибок строк
        /// </summary>
        private System.Collections.Generic.List<__xxxx___x____xxx_x___x_.___xx_xxx__xx__xx__x_x_x> _x___xx__xx_x__x__xxx__ = new System.Collections.Generic.List<__xxxx___x____xxx_x___x_.___xx_xxx__xx__xx__x_x_x>();

        /// <summary>
        /// Cleared on reset together with the original lines and the record table.
        /// </summary>
        private System.Collections.Generic.List<__xxxx___x____xxx_x___x_.__x__x_x_xx__xxxx__xxx__> _xx_x_xxx___xxx_x_x_xx_x = new System.Collections.Generic.List<__xxxx___x____xxx_x___x_.__x__x_x_xx__xxxx__xxx__>();

        /// <summary>
        /// Emptied on every reset, after the reset notification has been raised.
        /// </summary>
        private System.Collections.Generic.Queue<_xxxx_xxx__xxx__xxx_x__> ______xx_xxx_xxx___x__x = new System.Collections.Generic.Queue<_xxxx_xxx__xxx__xxx_x__>();

        /// <summary>
        /// Строки
        /// </summary>
        private System.Collections.Generic.Dictionary<System.Guid, __xxxx___x____xxx_x___x_._x_x_xx_x_xx__x_x_x_x_> _x_x_xx_xxxx___x_xx__xx = new System.Collections.Generic.Dictionary<System.Guid, __xxxx___x____xxx_x___x_._x_x_xx_x_xx__x_x_x_x_>();

        /// <summary>
        /// Регулярное выражение для выделения правил
        /// </summary>
        private System.Text.RegularExpressions.Regex _xxx___x_xxxxxx___x_x_x_ = new System.Text.RegularExpressions.Regex(___xx_x_xxxxx_x_xx_xx__("©ïÓËßäèí¾\u00A0¢\u008E\u008CÍ", "") + _xx_xx_xxxx___xxxxxxx + ___xx_x_xxxxx_x_xx_xx__("ìã´¶\u008E\u0093²Ø\u009Aef{uY{\u0014ikib\n\u0006", "") + _xx_xx_xxxx___xxxxxxx + ___xx_x_xxxxx_x_xx_xx__("6YP©û¦óóÍÞí\u0095Ì¯·±\u0087Øµ§ÝÖ]S", "Ú\u008FL´,ã7\u00A0Ñ") + _xx_xx_xxxx___xxxxxxx + ___xx_x_xxxxx_x_xx_xx__("z\u0005\u001C\u0015?b273\t\u001F(AÞÞº¿Åû", "{/}þQI") + _xx_xx_xxxx___xxxxxxx + ___xx_x_xxxxx_x_xx_xx__("\tpK@\u000C\u000BVçíðñÆÚÀÃÓ\u00A0\u0097ÿº\u008F\u008B\u0081\u0087\u00A0>WE3\u0008|p", "") + _xx_xx_xxxx___xxxxxxx + ___xx_x_xxxxx_x_xx_xx__("", "a0ï'ï@hé") + _xx_xx_xxxx___xxxxxxx + ___xx_x_xxxxx_x_xx_xx__("[0", "7Ë´OU\u001C-(\u0007¾"));

        /// <summary>
        /// Объект синхронизации по номерам ошибок
        /// </summary>
        private readonly object ____xxx_x__xx_xx__xxxxx = new object();

        /// <summary>
        /// Список номеров ошибок
        /// </summary>
        private System.Collections.Generic.List<int> ______xxx_x_xx___xxx_xxx = new System.Collections.Generic.List<int>();

        private readonly string _____xxxxx_x__xx__x___x_ = ___xx_x_xxxxx_x_xx_xx__("Ú", "\"n\u0094¿£R\"5.`õ\u009F>\u0097¶\u008D~") + __x_xx_x__x__x__x_xxxx + ___xx_x_xxxxx_x_xx_xx__("", "ä¨±\u009F§Ã") + __x_xx_x__x__x__x_xxxx + ___xx_x_xxxxx_x_xx_xx__("f", "ö$\u0013,\u0015lôÖÁDoÏµªv\u001E6");

        private readonly string _x_xx_x_xxxxxx_xx_xxxx_ = ___xx_x_xxxxx_x_xx_xx__("\u001BbjsxFA1'9ÂÆÎÈÞôìóé\u0083\u0099\u0098\u0088øÃÍÒÛ$/,G ", "\u0001Â\u001E[$");

        private readonly string ___x__xxxxx__x_x_xx_x_x_ = ___xx_x_xxxxx_x_xx_xx__("OUñ¶", "{\u0004º9ÕÂV#\u0018") + __x_xx_x__x__x__x_xxxx + ___xx_x_xxxxx_x_xx_xx__("¡Ô\u0095", "U\u0096cN.P³\u0008");

        private readonly string ___xx_x_xx__x__x_x__xxx_ = ___xx_x_xxxxx_x_xx_xx__("U", "") + __x_xx_x__x__x__x_xxxx + ___xx_x_xxxxx_x_xx_xx__("\u009A", "");

        private readonly string __x__x_x__x__x_x_xxx___ = ___xx_x_xxxxx_x_xx_xx__("v3*pX", "Ö\u008A;\u00ADCE") + __x_xx_x__x__x__x_xxxx;

        /// <summary>
        /// Признаки внутренних тегов
        /// </summary>
        private _xx_xxx_xx_x_xxxxxx_x_[] _xx_x_x___x____xxx_xxx = new _xx_xxx_xx_x_xxxxxx_x_[] {
        _xx_xxx_xx_x_xxxxxx_x_.___x__xxxxx__xxx_xx_,
         _xx_xxx_xx_x_xxxxxx_x_.______x_x_xx__x__xxx_x_,
         _xx_xxx_xx_x_xxxxxx_x_._x_x___xxxx_x_xx__x_x_,
         _xx_xxx_xx_x_xxxxxx_x_._xx__x___xxxx_x_xxxx___x,
         _xx_xxx_xx_x_xxxxxx_x_.___xx_x_xx____x__x_xx,
         _xx_xxx_xx_x_xxxxxx_x_._xxx_xx_x_xx_x_xx_xx_x__,
         _xx_xxx_xx_x_xxxxxx_x_.____xxx__xxxxxxxxx_xx_xx,
         _xx_xxx_xx_x_xxxxxx_x_._xxx__x_x___x_xxxx_x_x_};

        /// <summary>
        /// Maps each key to a set of positions; the HashSet keeps any given position at most once
        /// per key.
        /// </summary>
        private System.Collections.Generic.Dictionary<_x____xx__xx_x__x___x_x, System.Collections.Generic.HashSet<_xx_x________x___xxxxx_x>> __xxxxx___x____xxx_xxxxx = new System.Collections.Generic.Dictionary<_x____xx__xx_x__x___x_x, System.Collections.Generic.HashSet<_xx_x________x___xxxxx_x>>();

        /// <summary>
        /// Создает объект
        /// </summary>
        /// <param name="checkLanguage">Проверить все строки на языковые ошибки</param>
        public __xxxx___x____xxx_x___x_(_x_xxx_xxxx_xx__x_x_x_x mode, bool checkLanguage)
        {
            // Each instance stores a freshly generated Guid in string form.
            _xx__xxx____xxx_xx_xx__x = System.Guid.NewGuid().ToString();
            // The mode decides whether the line handlers do any work and whether a reset rebuilds
            // the error list.
            _x__xx_x_xx_x_xxx____xx = mode;
            _x__xx__xx_xx_xxx_x__x_x = checkLanguage;

            // The helper is created before the reset call below, because reset calls its
            // __x_xxxx____xx_x__x_xxxx method.
            _xx____xx___xx__xx_xxx = new ___x____x_x__x_xxxx____(this);
            // Reset runs before the handlers are subscribed, so none of the four handlers below
            // runs for this first reset.
            _x__x__x___x__xxxxxxx();

            // After each later reset, this handler rebuilds the error list.
            ___x_x_x_xx_x____xx_x___ += _x_x_x_x_x_x____x__xx___;
            // Handler for changed lines: rechecks the group's first line for an error and may
            // renumber.
            _x___xxxx__xxx_xxxx__xxx += ______x_xx_xx___x__x_xx;
            // Handler for removed lines: folds per-line results into the pending flag, then shifts
            // by the negative count.
            __xx__x____x_xx__x_x_x += ___xx___x___x_xxx__xxx_;
            // Handler for inserted lines: passes the start and the positive count on.
            __xx__x_xx___xxx__xx____ += __x_x__xx_x___xx_xx__xx;

        }

        /// <summary>
        /// Сбрасывает все строки
        /// </summary>
        public void _x__x__x___x__xxxxxxx()
        {
            // The line stores are emptied before any notification, so subscribers see an empty
            // document.
            _xx_xxxxx_x_xx_x_____x__.Clear();
            _xx_x_xxx___xxx_x_x_xx_x.Clear();
            _x_x_xx_xxxx___x_xx__xx.Clear();

            __xxxxxxxx__x__xxx_xx_xx(0, null);

            // Raised after the line stores are emptied and before the queue and the error list are
            // cleared.
            _x_x_x__x___xx_x_x___xx_?.Invoke(this, _xxxx_xxx__xxx__xxx_x__.__x_xxx____x_x__x_xx___(_x__xxxxx_x_xx__x__x_xx_(_xx_xxx__xx____x___xx__), __xxxx___x_xxxxx__x_xx));
            _xx____xx___xx__xx_xxx.__x_xxxx____xx_x__x_xxxx();
            ______xx_xxx_xxx___x__x.Clear();
            _x___xx__xx_x__x__xxx__.Clear();
            // The last step raises the event whose subscribed handler rebuilds the error list, so
            // the rebuild runs against the emptied stores.
            ___x_x_x_xx_x____xx_x___?.Invoke(this, System.EventArgs.Empty);
            return;
        }

        private void __x_x__xx_x___xx_xx__xx(object sender, _x__xxxx_xx__xxxx___xx__ e)
        {
            // In mode _xxxxx__x_xx_x_xx___x_, inserted lines do not touch stored state.
            if (_x__xx_x_xx_x_xxx____xx == _x_xxx_xxxx_xx__x_x_x_x._xxxxx__x_xx_x_xx___x_)
            {
                return;
            }

            // The start and the count are passed on as they are; the removal handler passes the
            // same start with the count negated.
            _x_x_x_xx____x_xxx__xx__(e.__xxx_x_____x____xx__xxx, e.__x_x__xx___xxx_xxx__x);
            return;
        }

        private void ___xx___x___x_xxx__xxx_(object sender, _x__xxxx_xx__xxxx___xx__ e)
        {
            if (_x__xx_x_xx_x_xxx____xx == _x_xxx_xxxx_xx__x_x_x_x._xxxxx__x_xx_x_xx___x_)
            {
                return;
            }

            for (int line = e.__xxx_x_____x____xx__xxx; line < e.__xxx_x_____x____xx__xxx + e.__x_x__xx___xxx_xxx__x; line++)
            {
                _xxxxxxxxx__x_xx_____xx_ |= __x___xxx_______x_xx_(line);
            }

            _x_x_x_xx____x_xxx__xx__(e.__xxx_x_____x____xx__xxx, -e.__x_x__xx___xxx_xxx__x);
            // Pending flags are acted on once, after the shift.
            _xxxxxx__x_xxxxx_x__xxx();
            return;
        }

        /// <summary>
        /// Проверяет установленные флаги на ошибки и обрабатывает их.
        /// </summary>
        private void _xxxxxx__x_xxxxx_x__xxx()
        {
            // The sort flag is handled first, so the error list is already in order when
            // _x___x__xx__x_xx_x____ runs.
            if (___x___x_x_xx_x_____x__)
            {
                ____x______x____x_x_();
            }
            if (_xxxxxxxxx__x_xx_____xx_)
            {
                _x___x__xx__x_xx_x____();
            }
            return;
        }

        private void ______x_xx_xx___x__x_xx(object sender, _x__xxxx_xx__xxxx___xx__ e)
        {
            if (_x__xx_x_xx_x_xxx____xx == _x_xxx_xxxx_xx__x_x_x_x._xxxxx__x_xx_x_xx___x_)
            {
                return;
            }

            // Renumbering is decided here, but it is applied only later, when the event's
            // _x_x_x_x__xxxxx_x_xxxx_x flag is set.
            bool renumber = false;
            int renumberFrom = -1;

            int line = e.__xxx_x_____x____xx__xxx;

            bool continues = _xxxxx_x__xx___x_xx_xx(line);

            System.Collections.Generic.List<string> lines;
            int firstLine;
            // firstLine - номер строки, с которой начинается lines[0]
            lines = ___x_x_x_x_xxx__xx_x_x(line, out firstLine);

            for (int i = firstLine; i < firstLine + lines.Count; i++)
            {
                // Every line of the group, not only the changed one, goes through
                // __x___xxx_______x_xx_ and can set the pending flag.
                _xxxxxxxxx__x_xx_____xx_ |= __x___xxx_______x_xx_(i);
            }

            // From here on, line names the group's first line, which the error check and the
            // word-renumbering closures use.
            line = firstLine;
            bool firstKind = false;
            bool secondKind = false;

            // Only the group's first line is checked, so a change adds at most one error.
            __xxxx___x____xxx_x___x_.___xx_xxx__xx__xx__x_x_x error = _x_xx___xxx_x__xxx_xx__(line);

            if (error != null)
            {
                _x___xx__xx_x__x__xxx__.Add(error);
                // Both flags are set, so the enlarged error list is sorted and the follow-up runs
                // when flags are next processed.
                ___x___x_x_xx_x_____x__ = true;
                _xxxxxxxxx__x_xx_____xx_ = true;
                // firstKind marks a line that _xxx_xxx___x___xx_xx___x accepts, the same test the
                // renumber routine uses to detect numbered items. secondKind marks a line where
                // __xx__x____x__x_xx_____x found a position.
                firstKind = (error._x__x_xx_x_xx__x____x__ == __xxxx___x____xxx_x___x_.__xx_x_xxx__xxx_xx_x__._xxxxxxx_xxx___xxx_____x);
                secondKind = (error._x__x_xx_x_xx__x____x__ == __xxxx___x____xxx_x___x_.__xx_x_xxx__xxx_xx_x__._xx_xxx___x_xxx_xxx____x);

                // For this change kind, a numbered group-start line is renumbered starting at
                // itself.
                if (e._x_xx_xxx_x___xxx__x_x__ == __x___x____x_x___xxxx__x._xx__xxx__xxxxx_x__xx__x)
                {
                    if (firstKind)
                    {
                        renumber = true;
                        renumberFrom = line;
                    }
                }
            }

            // Otherwise, if _xxxxx_x__xx___x_xx_xx held for the changed line, renumbering starts
            // at the line after the group start. Both operands of & are evaluated, which gives the
            // same result as && here.
            if (!firstKind & continues)
            {
                renumber = true;
                renumberFrom = (line + 1);
            }

            if (e._x_x_x_x__xxxxx_x_xxxx_x)
            {
                _xxxxxx__x_xxxxx_x__xxx();
                if (renumber)
                {
                    // Items are the line texts returned by __xx____x_xxxxxx_x_xx_x_, across all
                    // lines. The routine's positions (line index and offset) go straight to the
                    // edit methods, with a fixed change kind and the event's
                    // _xxx__xx_x____x___x_____ value.
                    _x_xxx__xxx___x_xx___x_x(renumberFrom, __xx____x_xxxxxx_x_xx_x_, _____x___xx___x_x___xxx_, delegate (_xx_x________x___xxxxx_x position, int length)
                    {
                        bool handled;
                        _x_xx____x_xxx__xx_xxx_(position, length, __x___x____x_x___xxxx__x._xx_xxxx___x_xxxxxxxx__x, e._xxx__xx_x____x___x_____, out handled);
                        return;
                    }, delegate (_xx_x________x___xxxxx_x position, string text)
                    {
                        bool handled, updated;
                        _xxx_xx__x_x_xxx__x_x___(position, text, __x___x____x_x___xxxx__x._xx_xxxx___x_xxxxxxxx__x, e._xxx__xx_x____x___x_____, out handled, out updated, false, false);
                        return;
                    });
                }
            }



            // Word-level renumbering runs for this change kind whether or not the
            // _x_x_x_x__xxxxx_x_xxxx_x flag is set, and only on the group's first line.
            if (secondKind && e._x_xx_xxx_x___xxx__x_x__ == __x___x____x_x___xxxx__x._xx__xxx__xxxxx_x__xx__x)
            {

                // Parts and their start offsets come from two calls with the same arguments, so
                // parts[k] starts at partOffsets[k] in lines[0].
                string[] parts = _x_____xxxx_xxx___x__xx_._____xx_xxx_x_xx__xxx_(lines[0], false);
                int[] partOffsets = _x_____xxxx_xxx___x__xx_._x__x_xxx____x____xxxxxx(lines[0], false);
                int partIndex = 0;

                while (partIndex < parts.Length)
                {
                    // Each part is split into words. Word offsets are later rebuilt by
                    // __x__x___________x___, which assumes exactly one separator between adjacent
                    // words.
                    string[] words = _xxxxx_xx__xxx_x___xxx_x._xxxx_x_x_x_xxx_xxx_xx_x(_x_____xxxx_xxx___x__xx_._xxxx____xxx__x_x_x_xx_, parts[partIndex], 1, -1);
                    bool previousMatched = false;
                    int wordIndex;

                    for (wordIndex = 0; wordIndex < words.Length; wordIndex++)
                    {
                        if (_x_____xxxx_xxx___x__xx_._xxx_xxx___x___xx_xx___x(words[wordIndex]))
                        {
                            // Only the first numbered word of a run starts the renumber routine,
                            // which walks forward through the rest of the run by itself.
                            if (!previousMatched)
                            {
                                // The closures run during this call, so the captured partIndex and
                                // words are those of the current part.
                                _x_xxx__xxx___x_xx___x_x(wordIndex, (int index) => words[index], words.Length, delegate (_xx_x________x___xxxxx_x position, int length)
                                {
                                    // Offsets are recomputed on every edit because an earlier edit
                                    // may have changed a word's length. The routine's position
                                    // holds a word index and an offset within that word; adding
                                    // the part and word offsets turns it into an offset on the
                                    // group's first line.
                                    int[] wordOffsets = __x__x___________x___(words);
                                    _xx_x________x___xxxxx_x target = new _xx_x________x___xxxxx_x(line, position.______xxx___x__x__x__x_x + partOffsets[partIndex] + wordOffsets[position.____x_x___x__xxxxx_x_x_]);
                                    bool handled;
                                    _x_xx____x_xxx__xx_xxx_(target, length, __x___x____x_x___xxxx__x._xx_xxxx___x_xxxxxxxx__x, e._xxx__xx_x____x___x_____, out handled);
                                    // The same removal is applied to the local word, so later
                                    // items read by the routine, and later offsets, match the
                                    // edited line.
                                    words[position.____x_x___x__xxxxx_x_x_] = words[position.____x_x___x__xxxxx_x_x_].Remove(position.______xxx___x__x__x__x_x, length);
                                    return;
                                }, delegate (_xx_x________x___xxxxx_x position, string text)
                                {
                                    int[] wordOffsets = __x__x___________x___(words);
                                    _xx_x________x___xxxxx_x target = new _xx_x________x___xxxxx_x(line, position.______xxx___x__x__x__x_x + partOffsets[partIndex] + wordOffsets[position.____x_x___x__xxxxx_x_x_]);
                                    bool handled, updated;
                                    _xxx_xx__x_x_xxx__x_x___(target, text, __x___x____x_x___xxxx__x._xx_xxxx___x_xxxxxxxx__x, e._xxx__xx_x____x___x_____, out handled, out updated, false, false);
                                    // Mirrors the insertion in the local word for the same reason.
                                    words[position.____x_x___x__xxxxx_x_x_] = words[position.____x_x___x__xxxxx_x_x_].Insert(position.______xxx___x__x__x__x_x, text);
                                    return;
                                });
                            }
                            previousMatched = true;
                        }
                        else
                        {
                            previousMatched = false;
                        }
                    }
                    int next = partIndex;
                    partIndex = next + 1;
                }
            }
            return;
        }

        /// <summary>
        /// Метод вычисляет смещения начала каждого слова от начала строки
        /// </summary>
        /// <param name="words">Слова строки</param>
        /// <returns>Смещения слов</returns>
        private int[] __x__x___________x___(string[] words)
        {
            // Example: words "a", "bc" and "d" with a one-character separator give offsets 0, 2
            // and 5.
            int[] offsets = new int[words.Length];
            int offset = 0;
            for (int i = 0; i < words.Length; i++)
            {
                offsets[i] = offset;
                offset += words[i].Length + _x_____xxxx_xxx___x__xx_.___x_xxxxxxxx_x_x_x_x_x_.Length;
            }

            return offsets;
        }

        /// <summary>
        /// Метод проходит по элементам слева и справа от номера редактируемого элемента
        /// Находит неверные номера и исправляет их
        /// </summary>
        /// <param name="index">Номер редактируемого элемента</param>
        /// <param name="getItem">Возвращает текст элемента по его номеру</param>
        /// <param name="count">Количество элементов</param>
        /// <param name="removeText">Удаление текста</param>
        /// <param name="insertText">Вставка текста</param>
        private static void _x_xxx__xxx___x_xx___x_x(int index, System.Func<int, string> getItem, int count, System.Action<_xx_x________x___xxxxx_x, int> removeText, System.Action<_xx_x________x___xxxxx_x, string> insertText)
        {
            // Starting just before index, the loop walks back over consecutive numbered items. It
            // stops at the first unnumbered item or at -1, so i + 1 is the first item of the run.
            int i = index - 1;
            // Идем назад до первого элемента без номера
            for (; i >= 0; i--)
            {
                if (!_x_____xxxx_xxx___x__xx_._xxx_xxx___x___xx_xx___x(getItem(i)))
                {
                    break;
                }
            }

            i = (i + 1);

            int first = i;
            // One counter per nesting level, for levels 0 through 98.
            int maxLevels = 99;
            int[] counters = new int[maxLevels];

            // Перебираем все элементы
            for (; i < count; i++)
            {
                int level, number, end;
                string rest;

                // Если элемент без номера, прерываем цикл.
                if (!_x_____xxxx_xxx___x__xx_._xxx_xxx___x___xx_xx___x(getItem(i), out level, out number, out end, out rest))
                {
                    // The run ends at the first unnumbered item; items after it are never touched.
                    break;
                }

                // Если первое вхождение, запоминаем номер, иначе считаем их по порядку.
                if (i == first)
                {
                    // The first item's number seeds its own level, so the run keeps its starting
                    // value; counters of the other levels start at 0.
                    counters[level] = number;
                }
                else
                {
                    // Each later item expects one more than the last number seen at its level, and
                    // every deeper level restarts at 0. Example: level/number pairs 0/3, 1/1, 1/4,
                    // 0/7 expect 1, 2 and 4 after the seed, so the third item becomes 2 and the
                    // fourth becomes 4.
                    int expected = (counters[level] + 1);

                    for (int j = (level + 1); j < maxLevels; j++)
                    {
                        counters[j] = 0;
                    }

                    // The counter takes the expected value even on a mismatch, so numbering
                    // continues from the corrected value, not the old one.
                    counters[level] = expected;
                    if (number != expected)
                    {
                        // The edited span starts level characters before end and covers those
                        // characters plus the old number's digits. Example: level 0, number 5 and
                        // end 2 remove one character at offset 2.
                        _xx_x________x___xxxxx_x position = new _xx_x________x___xxxxx_x(i, end - level);
                        removeText(position, string.Format("{0}", number).Length + level);

                        System.Text.StringBuilder builder = new System.Text.StringBuilder();
                        for (int k = 0; k < level; k++)
                        {
                            // The replacement rebuilds the prefix as level copies of this decoded
                            // string, followed by the expected number.
                            builder.Append(___xx_x_xxxxx_x_xx_xx__("Ü", ""));
                        }

                        builder.Append(string.Format("{0}", expected));
                        insertText(position, builder.ToString());
                    }
                }
            }

            return;
        }

        private void ____x______x____x_x_()
        {
            // Sorts ascending by __x_____xxxx_xx_x____xx and clears the flag, so later flag checks
            // skip sorting until another error sets it again.
            _x___xx__xx_x__x__xxx__.Sort((__xxxx___x____xxx_x___x_.___xx_xxx__xx__xx__x_x_x left, __xxxx___x____xxx_x___x_.___xx_xxx__xx__xx__x_x_x right) => left.__x_____xxxx_xx_x____xx - right.__x_____xxxx_xx_x____xx);
            ___x___x_x_xx_x_____x__ = false;
            return;
        }

        internal string _x_xxx_x_x__xx_x_____(string text)
        {
            // Every occurrence of both marker strings is removed, and the error checks work on the
            // stripped text.
            text = text.Replace(_x_xx_xx_xx__xxxx__x_x__, "");
            text = text.Replace(____xx_x_x__xxxx__xxxx_x, "");
            return text;
        }

        /// <summary>
        /// Метод возвращает ошибку для указанной строки.
        /// </summary>
        /// <param name="line">Номер строки</param>
        /// <returns>Ошибка или null</returns>
        private __xxxx___x____xxx_x___x_.___xx_xxx__xx__xx__x_x_x _x_xx___xxx_x__xxx_xx__(int line)
        {
            // While _x_x_xxx__x__xx_xxxxxxx is set, no line yields an error.
            if (_x_x_xxx__x__xx_xxxxxxx)
            {
                return null;
            }

            // The checks run in a fixed order and the first match decides the kind, so a line that
            // passes several tests reports only the earliest one.
            string text = _x_xxx_x_x__xx_x_____(__xx____x_xxxxxx_x_xx_x_(line));

            if (_x_____xxxx_xxx___x__xx_.___xx_x_xxx_x______xxx__(text))
            {
                return new __xxxx___x____xxx_x___x_.___xx_xxx__xx__xx__x_x_x(__xxxx___x____xxx_x___x_.__xx_x_xxx__xxx_xx_x__._xxxx____xxx_x_xx__xx_, 0, line);
            }

            if (_x_____xxxx_xxx___x__xx_._xxx_xxx___x___xx_xx___x(text))
            {
                return new __xxxx___x____xxx_x___x_.___xx_xxx__xx__xx__x_x_x(__xxxx___x____xxx_x___x_.__xx_x_xxx__xxx_xx_x__._xxxxxxx_xxx___xxx_____x, 0, line);
            }

            int shift = _x_____xxxx_xxx___x__xx_._x_x_xxx_x_x____________(text);

            // A nonzero result is stored as the error's value; the other kinds store 0 or the
            // position that was found.
            if (shift != 0)
            {
                return new __xxxx___x____xxx_x___x_.___xx_xxx__xx__xx__x_x_x(__xxxx___x____xxx_x___x_.__xx_x_xxx__xxx_xx_x__._____x___x____xx_xx__xx, shift, line);
            }

            int position;
            if (_x_____xxxx_xxx___x__xx_.__xx__x____x__x_xx_____x(text, out position))
            {
                return new __xxxx___x____xxx_x___x_.___xx_xxx__xx__xx__x_x_x(__xxxx___x____xxx_x___x_.__xx_x_xxx__xxx_xx_x__._xx_xxx___x_xxx_xxx____x, position, line);
            }

            if (__x__xxxxx_x_____x_xx__x(text))
            {
                return new __xxxx___x____xxx_x___x_.___xx_xxx__xx__xx__x_x_x(__xxxx___x____xxx_x___x_.__xx_x_xxx__xxx_xx_x__.___x____xxx_xxxxx_xx_, 0, line);
            }

            return null;
        }

        private void _x_x_x___xx___x_x__x____(object sender, System.EventArgs e)
        {
            // Re-raises to ___xxx_x__xx__xx___x_x_ subscribers, if any, with the original sender
            // and arguments.
            ___xxx_x__xx__xx___x_x_?.Invoke(sender, e);
        }

        /// <summary>
        /// Обработчик события сброса.
        /// Заново собирает ошибки строк
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _x_x_x_x_x_x____x__xx___(object sender, System.EventArgs e)
        {
            // Cleared before the rebuild, so errors from before the reset do not remain. In other
            // modes the list stays empty.
            _xx____xx___xx__xx_xxx.__x_xxxx____xx_x__x_xxxx();
            _x___xx__xx_x__x__xxx__.Clear();

            if (_x__xx_x_xx_x_xxx____xx == _x_xxx_xxxx_xx__x_x_x_x._xx_x_x__xxxx_xxxx__x___)
            {
                // Lines are walked by groups: each step fetches the group starting at line and
                // then jumps past all of its lines.
                int line = 0;

                while (line < _____x___xx___x_x___xxx_)
                {
                    System.Collections.Generic.List<string> lines;
                    int firstLine;
                    lines = ___x_x_x_x_xxx__xx_x_x(line, out firstLine);

                    // Walking from 0 by group sizes must land on group starts; a group reported to
                    // begin elsewhere raises an exception.
                    if (firstLine != line)
                    {
                        throw new System.Exception(___xx_x_xxxxx_x_xx_xx__("cYZ-(35@\u0002\u001C\u0007\u0013ñªáùíÕÄÚÜâ¥¹¹»\u0096", "\u00ADÅùÁLí\u0090µüT!\u0094ò"));
                    }
                    // One check per group, on its first line, as in the change handler.
                    __xxxx___x____xxx_x___x_.___xx_xxx__xx__xx__x_x_x error = _x_xx___xxx_x__xxx_xx__(line);

                    if (error != null)
                    {
                        _x___xx__xx_x__x__xxx__.Add(error);
                    }

                    line = (line + lines.Count);
                }

                // Called directly after the rebuild, without going through the flag check.
                _x___x__xx__x_xx_x____();
            }

            return;
        }

    }
}
