/*
 * Updates stored entries and the thought records held by a context, and maps a generic change kind
 * to the specific kind for an entry's type. Most public methods follow one pattern: check a gate,
 * load a record by id from context._xxxx__x_x_x_xx___xxxx__, change one or two members, save it
 * back, then pass the record's id to context._xxx__xxxx___x_xx_x_x_. They return a result built
 * with _xxx__xxx_xx_x__xx_x(null) on success, or one built by _xx__x__xx_xx__xxxxxx_ on a refusal
 * or failure. Any exception in the guarded part is logged with a numeric code that is different in
 * each method. Under an attached debugger the exception is rethrown; otherwise it becomes a
 * failure result.
 */
namespace WelreLio._x__xx_xxx___x_xxxxx__xx
{
    public partial class __x_x__x_xx_______xxx_
    {
        /// <summary>
        /// Writes a new modification time and data length to the entry with entryId and saves it.
        /// It then reports the change through __x__xx_xxx_x and passes both the entry's SourceId
        /// and its own Id on to context._xxx__xxxx___x_xx_x_x_.
        /// </summary>
        public WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x.__xxxxx_xxx_xxxx_xxxx_x_ __________x_xx______x_(


            __x_x__xxx_x_xxxxxxx context,
            System.Guid entryId,
            System.DateTime modificationTime,
            long dataLength)
        {
            // When this flag on the context is false, the method returns the
            // ___xx_xxx__x__xx___xx___ result at once and does not touch the store.
            if (!context._xx_xx_x___x_xx_x___xx__._xxx____xx___xxx_x_xx__)
            {
                return WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x._xx__x__xx_xx__xxxxxx_<WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x.__xxxxx_xxx_xxxx_xxxx_x_>.___xx_xxx__x__xx___xx___();
            }
            try
            {
                // Any exception raised while loading the entry, for example for an id the store
                // cannot resolve, ends up in the catch below instead of leaving this method.
                WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x_x__xx____xxxx___x__x s = context._xxxx__x_x_x_xx___xxxx__.__xxxxx_x_xx___x_xx<WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x_x__xx____xxxx___x__x>(entryId);
                // Both values are set before the single save below, so they are written together
                // in one save.
                s.FileModificationDateTime = modificationTime;
                s.DataLength = dataLength;
                // This save is called with the flags true, false. The Location method in this file
                // calls the same save with false, false.
                context._xxxx__x_x_x_xx___xxxx__.__xxxx______xx_xx_x_xx_<WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x_x__xx____xxxx___x__x>(s, true, false);
                // Runs after the save so the change is reported only once the entry is stored. The
                // entry is cast to its base type. GetChangeKind turns ChangedContent into the kind
                // for this entry's Type: an entry of type _xxxx_______xxxx____ is reported as
                // ChangedIcon.
                __x__xx_xxx_x___xx_xxx_x(context, (WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xxx_____xxxx_xx_xx_____)s, GetChangeKind(s, WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__x_xxx__xx_x_x__xx_____._xxx_x_xxx__x__x_x.ChangedContent), (string)null, (string)null);
                // The source is handed over by its SourceId with false. Only this method of the
                // three entry-store callers in this file makes this call.
                context._xxx__xxxx___x_xx_x_x_.____x_xxxxxxx__x__x__x__(s.SourceId, false);
                // The call takes an array, so the single entry id is wrapped in a one-element
                // array.
                context._xxx__xxxx___x_xx_x_x_._xx___xxx_xxx_x_xx_xx__(new System.Guid[]{
                    s.Id
                });
                return WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x.__xxxxx_xxx_xxxx_xxxx_x_._xxx__xxx_xx_x__xx_x(null);
            }
            catch (System.Exception ex)
            {
                // Code 4221 marks log lines from this method. The other methods use 4315, 4347 and
                // 4380.
                ____x_x__x_xx__________x.____xx____x____xx_______(WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(_____xx_____x_xx_x_x_xxx("\u0098Ú\u008C", "\u000CÊ\u00AD_R\u0082¼\u0016VWÏ"), new object[]{
                    ex
                }), 4221);
                // A bare throw keeps the original stack trace while debugging. Without a debugger,
                // the exception is turned into a failure result that carries ex.Message.
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    throw;
                }
                return WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x._xx__x__xx_xx__xxxxxx_<WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x.__xxxxx_xxx_xxxx_xxxx_x_>._____xx_xxx_xxxxx_xxx_x(new string[]{
                    ex.Message
                });
            }
        }


        /// <summary>
        /// Refines a base change kind by the entry's Type. Only ChangedContent, Deleted and Created
        /// are handled. For each of them, five Type values map to the Icon, Note, NoteAsset,
        /// MarkdownImage or DynamicWallpaperImage variant of that kind. Example: kind Deleted with
        /// Type _x__x_xxx__x_xx__xx__x__ gives DeletedNoteAsset.
        /// </summary>
        private WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__x_xxx__xx_x_x__xx_____._xxx_x_xxx__x__x_x GetChangeKind(
            WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x_x__xx____xxxx___x__x entry,
            WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__x_xxx__xx_x_x__xx_____._xxx_x_xxx__x__x_x kind)
        {
            if (kind == WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__x_xxx__xx_x_x__xx_____._xxx_x_xxx__x__x_x.ChangedContent)
            {
                // Each case returns, so a switch never falls through to the Deleted or Created
                // checks below.
                switch(entry.Type){
                    case WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x__xxxx_xx__xx_xxx_x_x._xxxx_______xxxx____:
                        {
                            return WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__x_xxx__xx_x_x__xx_____._xxx_x_xxx__x__x_x.ChangedIcon;
                        }

                    case WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x__xxxx_xx__xx_xxx_x_x._xxxxxx_xxxxxx_x__xx__x:
                        {
                            return WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__x_xxx__xx_x_x__xx_____._xxx_x_xxx__x__x_x.ChangedNote;
                        }

                    case WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x__xxxx_xx__xx_xxx_x_x._x__x_xxx__x_xx__xx__x__:
                        {
                            return WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__x_xxx__xx_x_x__xx_____._xxx_x_xxx__x__x_x.ChangedNoteAsset;
                        }

                    case WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x__xxxx_xx__xx_xxx_x_x._x_x_x__xx___xx___x___x_:
                        {
                            return WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__x_xxx__xx_x_x__xx_____._xxx_x_xxx__x__x_x.ChangedMarkdownImage;
                        }

                    case WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x__xxxx_xx__xx_xxx_x_x._x___x__xxx_x__x__xx__x_:
                        {
                            return WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__x_xxx__xx_x_x__xx_____._xxx_x_xxx__x__x_x.ChangedDynamicWallpaperImage;
                        }

                    default:
                        {
                            // For a Type with no case of its own, the flag
                            // entry._x_x_______xx__x_____ picks the Note variant. In that way such
                            // an entry is reported the same as an entry of type
                            // _xxxxxx_xxxxxx_x__xx__x.
                            if (entry._x_x_______xx__x_____)
                            {
                                return WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__x_xxx__xx_x_x__xx_____._xxx_x_xxx__x__x_x.ChangedNote;
                            }

                            // When the flag is false, the kind passed in is returned unchanged.
                            return WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__x_xxx__xx_x_x__xx_____._xxx_x_xxx__x__x_x.ChangedContent;
                        }

                }

            }

            // The same mapping as for ChangedContent, giving the Deleted variants, with Deleted
            // itself as the fallback.
            if (kind == WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__x_xxx__xx_x_x__xx_____._xxx_x_xxx__x__x_x.Deleted)
            {
                switch(entry.Type){
                    case WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x__xxxx_xx__xx_xxx_x_x._xxxx_______xxxx____:
                        {
                            return WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__x_xxx__xx_x_x__xx_____._xxx_x_xxx__x__x_x.DeletedIcon;
                        }

                    case WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x__xxxx_xx__xx_xxx_x_x._xxxxxx_xxxxxx_x__xx__x:
                        {
                            return WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__x_xxx__xx_x_x__xx_____._xxx_x_xxx__x__x_x.DeletedNote;
                        }

                    case WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x__xxxx_xx__xx_xxx_x_x._x__x_xxx__x_xx__xx__x__:
                        {
                            return WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__x_xxx__xx_x_x__xx_____._xxx_x_xxx__x__x_x.DeletedNoteAsset;
                        }

                    case WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x__xxxx_xx__xx_xxx_x_x._x_x_x__xx___xx___x___x_:
                        {
                            return WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__x_xxx__xx_x_x__xx_____._xxx_x_xxx__x__x_x.DeletedMarkdownImage;
                        }

                    case WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x__xxxx_xx__xx_xxx_x_x._x___x__xxx_x__x__xx__x_:
                        {
                            return WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__x_xxx__xx_x_x__xx_____._xxx_x_xxx__x__x_x.DeletedDynamicWallpaperImage;
                        }

                    default:
                        {
                            if (entry._x_x_______xx__x_____)
                            {
                                return WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__x_xxx__xx_x_x__xx_____._xxx_x_xxx__x__x_x.DeletedNote;
                            }

                            return WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__x_xxx__xx_x_x__xx_____._xxx_x_xxx__x__x_x.Deleted;
                        }

                }

            }

            // The same mapping again, giving the Created variants, with Created as the fallback.
            if (kind == WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__x_xxx__xx_x_x__xx_____._xxx_x_xxx__x__x_x.Created)
            {
                switch(entry.Type){
                    case WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x__xxxx_xx__xx_xxx_x_x._xxxx_______xxxx____:
                        {
                            return WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__x_xxx__xx_x_x__xx_____._xxx_x_xxx__x__x_x.CreatedIcon;
                        }

                    case WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x__xxxx_xx__xx_xxx_x_x._xxxxxx_xxxxxx_x__xx__x:
                        {
                            return WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__x_xxx__xx_x_x__xx_____._xxx_x_xxx__x__x_x.CreatedNote;
                        }

                    case WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x__xxxx_xx__xx_xxx_x_x._x__x_xxx__x_xx__xx__x__:
                        {
                            return WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__x_xxx__xx_x_x__xx_____._xxx_x_xxx__x__x_x.CreatedNoteAsset;
                        }

                    case WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x__xxxx_xx__xx_xxx_x_x._x_x_x__xx___xx___x___x_:
                        {
                            return WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__x_xxx__xx_x_x__xx_____._xxx_x_xxx__x__x_x.CreatedMarkdownImage;
                        }

                    case WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x__xxxx_xx__xx_xxx_x_x._x___x__xxx_x__x__xx__x_:
                        {
                            return WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__x_xxx__xx_x_x__xx_____._xxx_x_xxx__x__x_x.CreatedDynamicWallpaperImage;
                        }

                    default:
                        {
                            if (entry._x_x_______xx__x_____)
                            {
                                return WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__x_xxx__xx_x_x__xx_____._xxx_x_xxx__x__x_x.CreatedNote;
                            }

                            return WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__x_xxx__xx_x_x__xx_____._xxx_x_xxx__x__x_x.Created;
                        }

                }

            }

            // This is reached for any kind other than the three base kinds, including an already
            // refined kind such as ChangedNote. The message is text returned by
            // _____xx_____x_xx_x_x_xxx with the kind's name appended.
            throw new System.Exception(_____xx_____x_xx_x_x_xxx("\u002b\u001b\u0036\u0011\u0009\u0031\u0010\u001c\u0039\u371a\u0006\u0005\u0012\u0008!\u0000)\u062e\u0001\u0029\u0008+2\u0004\\\\", "\u009D\u0019×»õàõè¦¾Ï\u0013æcu") + $"{kind}");
        }


        /// <summary>
        /// Sets the Location of an entry and also switches its Type. Only two starting Type values
        /// are accepted. Unlike the first method, this one reports no change kind and makes no
        /// SourceId call.
        /// </summary>
        public WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x.__xxxxx_xxx_xxxx_xxxx_x_ __x_____x__x__xx___(
            __x_x__xxx_x_xxxxxxx context,
            System.Guid entryId,
            string location)
        {
            if (!context._xx_xx_x___x_xx_x___xx__._xxx____xx___xxx_x_xx__)
            {
                return WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x._xx__x__xx_xx__xxxxxx_<WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x.__xxxxx_xxx_xxxx_xxxx_x_>.___xx_xxx__x__xx___xx___();
            }
            try
            {
                WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x_x__xx____xxxx___x__x e = context._xxxx__x_x_x_xx___xxxx__.__xxxxx_x_xx___x_xx<WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x_x__xx____xxxx___x__x>(entryId);
                // An entry of type _x_xxx___x__xxxxx______ becomes _x____x_xxxxxxxxx____xxx. An
                // entry of type _x_xx_x__xx_x_xx____xx becomes _x_x_xx_x__xxxx_x___x_. The Type
                // change and the new Location are stored by the same save below.
                if (e.Type == WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x__xxxx_xx__xx_xxx_x_x._x_xxx___x__xxxxx______)
                {
                    e.Type = WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x__xxxx_xx__xx_xxx_x_x._x____x_xxxxxxxxx____xxx;
                }
                else if (e.Type == WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x__xxxx_xx__xx_xxx_x_x._x_xx_x__xx_x_xx____xx)
                {
                    e.Type = WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x__xxxx_xx__xx_xxx_x_x._x_x_xx_x__xxxx_x___x_;
                }
                else
                {
                    // For any other Type, a failure result holding one message string is returned
                    // before anything is changed or saved.
                    return WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x._xx__x__xx_xx__xxxxxx_<WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x.__xxxxx_xxx_xxxx_xxxx_x_>._____xx_xxx_xxxxx_xxx_x(new string[]{
                        _____xx_____x_xx_x_x_xxx("éÉØÔÐª®ñ¹«\u0092\u008C\u0097\u0093no\u007Fl?RTD^", "0Ñ\u000E\u0090\\Ñ¯\u00195\nÇÌö")
                    });
                }

                // The location string is stored as given, without checks for null or empty.
                e.Location = location;
                // The flags are false, false here, while the other methods in this file save with
                // true, false.
                context._xxxx__x_x_x_xx___xxxx__.__xxxx______xx_xx_x_xx_<WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x_x__xx____xxxx___x__x>(e, false, false);
                context._xxx__xxxx___x_xx_x_x_._xx___xxx_xxx_x_xx_xx__(new System.Guid[]{
                    e.Id
                });
                // A success result is returned only after both the save and the id call have
                // completed without throwing.
                return WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x.__xxxxx_xxx_xxxx_xxxx_x_._xxx__xxx_xx_x__xx_x(null);
            }
            catch (System.Exception ex)
            {
                // Code 4315 marks log lines from this method.
                ____x_x__x_xx__________x.____xx____x____xx_______(WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(_____xx_____x_xx_x_x_xxx("Ü\u009EÈ", "~ßâf\u009B1"), new object[]{
                    ex
                }), 4315);
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    throw;
                }
                // The failure result carries the exception's message as its only entry.
                return WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x._xx__x__xx_xx__xxxxxx_<WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x.__xxxxx_xxx_xxxx_xxxx_x_>._____xx_xxx_xxxxx_xxx_x(new string[]{
                    ex.Message
                });
            }
        }


        /// <summary>
        /// Sets the boolean member _________x_x__xxxxxxxxxx inside the _x__xxxxxxx_xx_xx_x_x_x
        /// value of a thought, then saves the thought and passes its id on. The lookup goes through
        /// _x___xx_xxx_xx______xxxx with the same context object whose flag gates the entry
        /// methods.
        /// </summary>
        public WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x.__xxxxx_xxx_xxxx_xxxx_x_ _xx_xxx__x_x___xx__x_xx(
            __x_x__xxx_x_xxxxxxx context,
            System.Guid thoughtId,
            bool value)
        {
            WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x.__xxxxxx_x___xx__x_x_xx_ e = _x___xx_xxx_xx______xxxx(context._xx_xx_x___x_xx_x___xx__, thoughtId);
            // When the lookup result's check fails, the failure result is built from a null list,
            // so it carries no message strings.
            if (!e.___xxx___xxx__xx______x())
            {
                return WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x._xx__x__xx_xx__xxxxxx_<WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x.__xxxxx_xxx_xxxx_xxxx_x_>._____xx_xxx_xxxxx_xxx_x((System.Collections.Generic.List<string>)default!);
            }

            WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xx_xxx_x_xxxxxxx__x_x_ s = e.Thought;
            // If the stored value already equals value, success is returned without saving or
            // making the id call, so setting the same value twice causes only one write.
            if (s._x__xxxxxxx_xx_xx_x_x_x._________x_x__xxxxxxxxxx == value)
            {
                return WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x.__xxxxx_xxx_xxxx_xxxx_x_._xxx__xxx_xx_x__xx_x(null);
            }

            // The member is read out, changed and assigned back to s. This way the new value goes
            // through the setter of s, and the change is kept even if the member's type is a value
            // type returned as a copy.
            WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x_xx_x_xx___x_xx_x__x_._x_xx___xx__x___xxx_x__ t = s._x__xxxxxxx_xx_xx_x_x_x;
            t._________x_x__xxxxxxxxxx = value;
            s._x__xxxxxxx_xx_xx_x_x_x = t;
            try
            {
                // The record is saved with the flags true, false. The id is then passed to
                // __x_x____x_____x_xxxxx_, which is a different call from the one the entry
                // methods use.
                context._xxxx__x_x_x_xx___xxxx__.__xxxx______xx_xx_x_xx_<WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xx_xxx_x_xxxxxxx__x_x_>(s, true, false);
                context._xxx__xxxx___x_xx_x_x_.__x_x____x_____x_xxxxx_(new System.Guid[]{
                    s.Id
                });
            }
            catch (System.Exception ex)
            {
                // Code 4347 marks log lines from this method.
                ____x_x__x_xx__________x.____xx____x____xx_______(WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(_____xx_____x_xx_x_x_xxx(")i\u001D", "á\u0080!ÎH\u001DDü"), new object[]{
                    ex
                }), 4347);
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    throw;
                }
                // Unlike the entry methods, the failure result here holds a null list, so the
                // exception text appears only in the log.
                return WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x._xx__x__xx_xx__xxxxxx_<WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x.__xxxxx_xxx_xxxx_xxxx_x_>._____xx_xxx_xxxxx_xxx_x((System.Collections.Generic.List<string>)default!);
            }

            // Success is returned after the try block completes.
            return WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x.__xxxxx_xxx_xxxx_xxxx_x_._xxx__xxx_xx_x__xx_x(null);
        }


        /// <summary>
        /// Sets the int member _x____xxx_xx___x___xx_x of the thought's _x__xxxxxxx_xx_xx_x_x_x
        /// value. The steps are the same as for the boolean setter above: lookup, check, equality
        /// shortcut, read-change-assign, save, id call.
        /// </summary>
        public WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x.__xxxxx_xxx_xxxx_xxxx_x_ _xx_x____x_xxx____xxx__(
            __x_x__xxx_x_xxxxxxx context,
            System.Guid thoughtId,
            int value)
        {
            WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x.__xxxxxx_x___xx__x_x_xx_ e = _x___xx_xxx_xx______xxxx(context._xx_xx_x___x_xx_x___xx__, thoughtId);
            if (!e.___xxx___xxx__xx______x())
            {
                return WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x._xx__x__xx_xx__xxxxxx_<WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x.__xxxxx_xxx_xxxx_xxxx_x_>._____xx_xxx_xxxxx_xxx_x((System.Collections.Generic.List<string>)default!);
            }

            WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xx_xxx_x_xxxxxxx__x_x_ s = e.Thought;
            // An unchanged value, for example 3 when 3 is already stored, returns success with no
            // save. The value is not range-checked, so zero and negative numbers are stored as
            // given.
            if (s._x__xxxxxxx_xx_xx_x_x_x._x____xxx_xx___x___xx_x == value)
            {
                return WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x.__xxxxx_xxx_xxxx_xxxx_x_._xxx__xxx_xx_x__xx_x(null);
            }

            // The same read, change and assign-back sequence as in the boolean setter, so the new
            // int reaches s through its setter.
            WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x_xx_x_xx___x_xx_x__x_._x_xx___xx__x___xxx_x__ t = s._x__xxxxxxx_xx_xx_x_x_x;
            t._x____xxx_xx___x___xx_x = value;
            s._x__xxxxxxx_xx_xx_x_x_x = t;
            try
            {
                // The save flags and the following id call match those in the boolean setter.
                context._xxxx__x_x_x_xx___xxxx__.__xxxx______xx_xx_x_xx_<WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xx_xxx_x_xxxxxxx__x_x_>(s, true, false);
                context._xxx__xxxx___x_xx_x_x_.__x_x____x_____x_xxxxx_(new System.Guid[]{
                    s.Id
                });
            }
            catch (System.Exception ex)
            {
                // Code 4380 marks log lines from this method.
                ____x_x__x_xx__________x.____xx____x____xx_______(WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(_____xx_____x_xx_x_x_xxx("´æ\u00A0", "=ç\u009B\u000Foµ"), new object[]{
                    ex
                }), 4380);
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    throw;
                }
                // As in the boolean setter, the failure result holds a null list rather than the
                // exception's message.
                return WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x._xx__x__xx_xx__xxxxxx_<WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x.__xxxxx_xxx_xxxx_xxxx_x_>._____xx_xxx_xxxxx_xxx_x((System.Collections.Generic.List<string>)default!);
            }

            return WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x.__xxxxx_xxx_xxxx_xxxx_x_._xxx__xxx_xx_x__xx_x(null);
        }
    }
}
