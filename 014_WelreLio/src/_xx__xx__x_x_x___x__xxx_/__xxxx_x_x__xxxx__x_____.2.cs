/*
 * Adds and removes attachments in a brain context and reads or saves one record per user. Adding
 * an attachment validates it and can record undo steps. It then stores any content, inserts the
 * attachment, logs a Created change and sends follow-up calls chosen by its kind and source type.
 * Removal looks the attachment up by id and hands it to a removal helper. For two types it also
 * hands over each other attachment under the same source that the filter accepts. The per-user
 * save reuses the lookup, which opens its own connection, to choose between insert and update, and
 * every public method returns early when a flag on the brain is false.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio.__x__x_xx_xx_xx___x__x_;
using WelreLio._xx__xx__x_x_x___x__xxx_._xxxxxxxxx_xxx__xxx__x;
using WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_;
using WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx;
using AttachmentResultFactory = WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_.__xx_x_xx__x_xxx_x_x____<WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_.___x__xxx____xxxxx_x__xx>;

namespace WelreLio._xx__xx__x_x_x___x__xxx_;

public partial class __xxxx_x_x__xxxx__x_____
{
    /// <summary>
    /// Returns a result holding just this attachment on success. Validation failures and the flag
    /// check return before the try block, so nothing changes. Later exceptions are logged and
    /// returned as a failure carrying the exception text, but they are rethrown when a debugger is
    /// attached.
    /// </summary>
    public ___x__xxx____xxxxx_x__xx _xxxx_xxx___x__xx____x__(__x_xxx_x_x___xx_xxxx___ brainContext, __xxxx_x______x_x__xx_xx._xxx_x_x_xx___xxx____ attachment,
        bool recordUndo, Stream contentStream = null, bool moveToPath = true, string originalPath = "")
    {
        // A 1025-character location fails here; a 1024-character one passes on.
        if (attachment.Location.Length > 1024)
        {
            return AttachmentResultFactory.__xx_x__x_xx____x_xx___x(new[]
            {
                _xx_x_x_xxxxx____xx__xx("\n&-\u0001\u0004\u0006\u0018\u0019íþ±ýçÅÈÑß§\u00ADðº¿\u009DÌ\u009F\u0095ahd~qK\u000C__//;>s", "")
            });
        }

        // A null name skips this check, and an overlong name is rejected only for the two types
        // tested next. Other types go on to the name helper further down with their full name.
        if (attachment.Name != null && attachment.Name.Length > _x_xxx_xxxxx__x_____xxx)
        {
            if (attachment.Type == __xxxx_xx_xx___xxx___xxx._____x_____x_xxx_xx__x_ ||
                attachment.Type == __xxxx_xx_xx___xxx___xxx.__xx__x_x_xx_xxxxx_x_xx)
            {
                // The message embeds the limit value and the attachment's location.
                return AttachmentResultFactory.__xx_x__x_xx____x_xx___x(new[]
                {
                    _xx_x_x_xxxxx____xx__xx("½p\u007FszHJK[Hc/);:\u0003\t\u0011\u001F¢äñï¾ÌÂÇß³¦®ºý\u008A\u008A\u009F\u009C!djxzPC\u0012V&g", "ÎAË!°Ê_0\u001BÛ")
                        + $"{_x_xxx_xxxxx__x_____xxx}" + _xx_x_x_xxxxx____xx__xx("\u0001<7", "²´£$;øG3å\u0012") + attachment.Location
                });
            }
        }

        // Checked before the try, so no undo, content or store step runs when this flag is false.
        if (!brainContext._x___x__x_x_xx___xxx._____xx_x___x_x_x_x_x__)
        {
            return AttachmentResultFactory.____x_xxxx____x_xx_xx__();
        }

        try
        {
            // Runs before anything is stored. The branch is picked in this order: wallpaper, brain
            // icon, the attachment's flag, one specific type, then everything else. Each branch
            // passes its own string to the context before any type-specific calls.
            if (recordUndo)
            {
                if (attachment.IsWallpaper)
                {
                    brainContext.__x___x__x_x_x__x___x_x(_xx_x_x_xxxxx____xx__xx("", "«W\u000B\u009BE³üç¦FºI"));
                    brainContext._xx__x___xx__xx__xx_x_xx._x_____xxx__x_x__x_xxxxx._xxx_xxxxx_xx___xx_xxx_x();
                }
                else if (attachment.IsBrainIcon)
                {
                    brainContext.__x___x__x_x_x__x___x_x(_xx_x_x_xxxxx____xx__xx("", "\u001A\u008Evx(Ý£RÂ®w"));
                }
                else if (attachment._xx_x_xxx_____x__xx__x__)
                {
                    brainContext.__x___x__x_x_x__x___x_x(_xx_x_x_xxxxx____xx__xx("", "¶\"¤æËÔv"));
                    // The source id goes through a converter before reaching the same call the
                    // default branch uses.
                    brainContext._xx__x___xx__xx__xx_x_xx._x_____xxx__x_x__x_xxxxx._x__xxx_x_x_x_xxxx__x__x(_x_x_x_xx__xxxx_xxxx_._xx_x__x__xxxx_xx_x_xx_.____xx_x_x_x__xx_x_x__x(
                        attachment.SourceId));
                }
                else if (attachment.Type == __xxxx_xx_xx___xxx___xxx.__xxxxxxxx____x_x_xx_)
                {
                    brainContext.__x___x__x_x_x__x___x_x(_xx_x_x_xxxxx____xx__xx("", "-¥Õà#\u0098¸z¹&º"));
                }
                else
                {
                    brainContext.__x___x__x_x_x__x___x_x(_xx_x_x_xxxxx____xx__xx("\u0010\"75O)\u000B\u0012<ðÿóúÈÊËÛÈ", "Ó\u009AH\u008EË·lØ9ébXºa"));

                    brainContext._xx__x___xx__xx__xx_x_xx._x_____xxx__x_x__x_xxxxx._x__xxx_x_x_x_xxxx__x__x(_x_x_x_xx__xxxx_xxxx_._xx_x__x__xxxx_xx_x_xx_.____xx_x_x_x__xx_x_x__x(
                        attachment.SourceId));
                    
                    // Only the default branch makes this extra call after passing on the converted
                    // source id.
                    brainContext._xx__x___xx__xx__xx_x_xx._x_____xxx__x_x__x_xxxxx._____x___x____x__xx_x___();
                }
            }

            // The name helper skips these three types and runs after the length check, so that
            // check sees the name exactly as passed in.
            if (attachment.Type != __xxxx_xx_xx___xxx___xxx.____xxxx___x_xxxx_x_x_x && attachment.Type != __xxxx_xx_xx___xxx___xxx._xxx___xx__x___xx_x__xxx && attachment.Type != __xxxx_xx_xx___xxx___xxx._x___xx__x_x___xxxx_xxx)
            {
                attachment.Name = __x_xx__x_x_xx__x_x_xxx._x_xx_x_xxx_____x_(attachment.Name);
            }

            // A supplied stream takes priority and is written with false. Without a stream, only
            // the two listed types get the second helper, and any other type has no content step.
            if (contentStream != null)
            {
                ___x___xxxxxx__xx_x__xxx._xxx__xxx___x__x___xx___(brainContext._x___x__x_x_xx___xxx, attachment, contentStream, false);
            }
            else if (attachment.Type == __xxxx_xx_xx___xxx___xxx.__xx__x_x_xx_xxxxx_x_xx ||
                     attachment.Type == __xxxx_xx_xx___xxx___xxx._xx__xx__xxx_xxx_xx_)
            {
                ___x___xxxxxx__xx_x__xxx._xx___x_x_xxx_xxxxxxx_(brainContext._x___x__x_x_xx___xxx, attachment);
            }

            // Insertion comes after content handling and before the change log entry and undo
            // registration.
            brainContext._x_x_______x_x___xx_xx_._x__xx_xxxx_xxxxxx_x_x<__xxxx_x______x_x__xx_xx._xxx_x_x_xx___xxx____>(attachment);
            
            // Logs the attachment as Created, passing null and the name as it stands after the
            // helper above.
            _x_xx___xx_x___xx_xx_xx_(brainContext, (__xxxx_x______x_x__xx_xx._x__xxx__xxxx__x__xxxxxx)attachment, _xx_xx_xx_xxxxxxxxx(attachment,
                __xxxx_x______x_x__xx_xx._xxx__xx_xx_____xxx___xx.___x__xxxxx__xx___xx__x.Created), null, attachment.Name);

            // Registrations come in pairs of calls on the same object, each pair passing opposite
            // operations for the attachment: move and restore, or delete and insert.
            if (recordUndo)
            {
                if (!attachment.IsWallpaper && !attachment.IsBrainIcon)
                {
                    if (attachment.Type == __xxxx_xx_xx___xxx___xxx._____x_____x_xxx_xx__x_ ||
                        attachment.Type == __xxxx_xx_xx___xxx___xxx._x___xx____x__xxxx_xxx__ ||
                        attachment.Type == __xxxx_xx_xx___xxx___xxx.__xx__x_x_xx_xxxxx_x_xx ||
                        attachment.Type == __xxxx_xx_xx___xxx___xxx.__xxxxxxxx____x_x_xx_)
                    {
                        // Only a set moveToPath together with a non-empty originalPath uses the
                        // path pair. With originalPath left at its default "", the trash pair is
                        // used even when moveToPath is true.
                        if (moveToPath && !string.IsNullOrEmpty(originalPath))
                        {
                            brainContext._xx__x___xx__xx__xx_x_xx.___x__x__xxx_xxxx____xx<__xxxx_x______x_x__xx_xx._xxx_x_x_xx___xxx____>(attachment,
                                __xxxx_x______x_x__xx_xx.___xx_xx___x_x____x_x___.MoveAttachmentToPath, originalPath);
                            
                            brainContext._xx__x___xx__xx__xx_x_xx.______xxxxx__x_xxxxx____<__xxxx_x______x_x__xx_xx._xxx_x_x_xx___xxx____>(attachment,
                                __xxxx_x______x_x__xx_xx.___xx_xx___x_x____x_x___.RestoreAttachmentFromPath, originalPath);
                        }
                        else
                        {
                            // One fresh id is shared by both calls, so the move and the restore
                            // refer to the same trash entry.
                            var trashId = Guid.NewGuid();

                            brainContext._xx__x___xx__xx__xx_x_xx.___x__x__xxx_xxxx____xx<__xxxx_x______x_x__xx_xx._xxx_x_x_xx___xxx____>(attachment,
                                __xxxx_x______x_x__xx_xx.___xx_xx___x_x____x_x___.MoveAttachmentToTrash, trashId);
                            
                            brainContext._xx__x___xx__xx__xx_x_xx.______xxxxx__x_xxxxx____<__xxxx_x______x_x__xx_xx._xxx_x_x_xx___xxx____>(attachment,
                                __xxxx_x______x_x__xx_xx.___xx_xx___x_x____x_x___.RestoreAttachmentFromTrash, trashId);
                        }
                    }
                }
                
                // Registered for every attachment when recordUndo is set, wallpapers and brain
                // icons included, after any pair above.
                brainContext._xx__x___xx__xx__xx_x_xx.___x__x__xxx_xxxx____xx<__xxxx_x______x_x__xx_xx._xxx_x_x_xx___xxx____>(attachment,
                    __xxxx_x______x_x__xx_xx.___xx_xx___x_x____x_x___.Delete);
                
                brainContext._xx__x___xx__xx__xx_x_xx.______xxxxx__x_xxxxx____<__xxxx_x______x_x__xx_xx._xxx_x_x_xx___xxx____>(attachment,
                    __xxxx_x______x_x__xx_xx.___xx_xx___x_x____x_x___.Insert, attachment.Type);
            }

            // Wallpapers and brain icons get a single refresh call and skip the source-type
            // handling below.
            if (attachment.IsWallpaper || attachment.IsBrainIcon)
            {
                ___xx_xxxxxx_x_xxxx____(brainContext);
            }

            else if (attachment.Type != __xxxx_xx_xx___xxx___xxx._xxx___xx__x___xx_x__xxx &&
                     attachment.Type != __xxxx_xx_xx___xxx___xxx._x___xx__x_x___xxxx_xxx)
            {
                // A source type that matches none of the three branches gets no follow-up call.
                if (attachment.SourceType == _xxx_x_x_xx___xxx____.__xxxx__xxxx__xx_x_____._xxx_xx_xxx__x_xxx_x_xx_)
                {
                    _x___xxx__xx__x_xxxx__x_(brainContext, attachment.SourceId, true);
                    
                    brainContext._x_xx__xxx___xx__x___x.____xxxxxx_xxxxxx__x__x_(new[]
                    {
                        attachment.SourceId
                    });
                    
                    // With the attachment's flag set, only the source-level calls above run;
                    // otherwise the source id and the attachment id are passed on as well.
                    if (!attachment._xx_x_xxx_____x__xx__x__)
                    {
                        brainContext._x_xx__xxx___xx__x___x.__x_xx_____x__xx__xxx_x(attachment.SourceId, false);
                        
                        brainContext._x_xx__xxx___xx__x___x._xx_xxxx__xxx_x_x_x__(new[]
                        {
                            attachment.Id
                        });
                    }
                }
                else if (attachment.SourceType == _xxx_x_x_xx___xxx____.__xxxx__xxxx__xx_x_____._x_xxxxx_xx_x__xx_xxxx_)
                {
                    // The return value of the first call receives the second call, so both act on
                    // the same source id.
                    brainContext._x_xx__xxx___xx__x___x.____xx__xxx_x____x___(new[]
                    {
                        attachment.SourceId
                    }).__x_xx_____x__xx__xxx_x(attachment.SourceId, false);
                    
                    brainContext._x_xx__xxx___xx__x___x._xx_xxxx__xxx_x_x_x__(new[]
                    {
                        attachment.Id
                    });
                }
                else if (attachment.SourceType == _xxx_x_x_xx___xxx____.__xxxx__xxxx__xx_x_____.__x_x_x_____x__x_x__xxx)
                {
                    brainContext._x_xx__xxx___xx__x___x._xx_x_x__xxx_xx_x_x__x();
                }
            }

            return ___x__xxx____xxxxx_x__xx.___x_x_x_x_x_xxx__xx_xxx(new List<__xxxx_x______x_x__xx_xx._xxx_x_x_xx___xxx____>
            {
                attachment
            });
        }
        catch (Exception ex)
        {
            // Logged first, so the failure is recorded whether it is then rethrown or returned.
            __xxxx_x_x___x____x___x_.__xxx_x_xx__xxxxxx_(__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__._xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(_xx_x_x_xxxxx____xx__xx("ù¹í", "\u00AD\rj].3\u0083z"), ex));
            if (System.Diagnostics.Debugger.IsAttached)
            {
                // A bare throw keeps the original stack trace.
                throw;
            }
            return AttachmentResultFactory.__xx_x__x_xx____x_xx___x(new[]
            {
                ex.ToString()
            });
        }
    }

    /// <summary>
    /// Opens a connection for the brain that is disposed when the method returns. Returns success
    /// with the record, or a failure carrying an error code and a message when no record exists for
    /// the user.
    /// </summary>
    public _xxx_xx__x___x_xx__xxx<__xxxx_x______x_x__xx_xx._x_xxx____x_xx_x__xx_x_x> _x_x_xxxxx_xxx_____xx__(_xxx__xxxx_xx_x_xxx____x brain, Guid userId)
    {
        // No connection is opened when this flag is false.
        if (!brain._x_x__xx_x__x______x_)
        {
            return __xx_x_xx__x_xxx_x_x____<_xxx_xx__x___x_xx__xxx<__xxxx_x______x_x__xx_xx._x_xxx____x_xx_x__xx_x_x>>.____x_xxxx____x_xx_xx__();
        }

        using var connection = _x__x_x__x___x__xx______.__xxx_x___xxx_xx___xx(brain);
        
        var record = connection.__x_xxx_x___xxxxx______(userId);

        if (record != null)
        {
            return _xxx_xx__x___x_xx__xxx<__xxxx_x______x_x__xx_xx._x_xxx____x_xx_x__xx_x_x>._xxxxxxx_xx___x__x__xx(record);
        }

        return __xx_x_xx__x_xxx_x_x____<_xxx_xx__x___x_xx__xxx<__xxxx_x______x_x__xx_xx._x_xxx____x_xx_x__xx_x_x>>.__xx_x__x_xx____x_xx___x(
            __xxxx_x______x_x__xx_xx.__xxx_xxx_x___x___xx___x.__xxx__xxx_xxx___xx___x_,
            _xx_x_x_xxxxx____xx__xx("b\\Na. #3\0", "Ðnq{ýãdÂiY(<1"));
    }

    /// <summary>
    /// Inserts or updates the record keyed by UserId. The lookup above decides which, so every save
    /// opens its own connection for that check.
    /// </summary>
    public _x_xx_x__x___x___x_xx_ _xx_xxxx_x_xxxxxx_x__x(__x_xxx_x_x___xx_xxxx___ brainContext,
        __xxxx_x______x_x__xx_xx._x_xxx____x_xx_x__xx_x_x record)
    {
        if (!brainContext._x___x__x_x_xx___xxx._____xx_x___x_x_x_x_x__)
        {
            return __xx_x_xx__x_xxx_x_x____<_x_xx_x__x___x___x_xx_>.____x_xxxx____x_xx_xx__();
        }

        bool isNew;
        var existingResult = _x_x_xxxxx_xxx_____xx__(brainContext._x___x__x_x_xx___xxx, record.UserId);
        if (existingResult.__xx_x__x____xx__x_x__xx())
        {
            var existing = existingResult.Item;
            // Id is copied from the stored record before comparing, so Id never makes two records
            // differ. For example, incoming Id A and stored Id B with everything else equal
            // returns without writing; an update would be written under B.
            record.Id = existing.Id;
            if (existing.Equals(record))
            {
                // The caller cannot tell a skipped write from a real one, since both paths return
                // the same result.
                return _x_xx_x__x___x___x_xx_._x_xx_x_x____xxxx___x___(null);
            }
            isNew = false;
        }
        else
        {
            isNew = true;
        }

        if (isNew)
        {
            brainContext._x_x_______x_x___xx_xx_._x__xx_xxxx_xxxxxx_x_x<__xxxx_x______x_x__xx_xx._x_xxx____x_xx_x__xx_x_x>(record);
        }
        else
        {
            // An existing record is updated with both flags false rather than inserted again.
            brainContext._x_x_______x_x___xx_xx_._xxx_xxx_xxx__x___xx_xxx<__xxxx_x______x_x__xx_xx._x_xxx____x_xx_x__xx_x_x>(record, false, false);
        }
        return _x_xx_x__x___x___x_xx_._x_xx_x_x____xxxx___x___(null);
    }

    /// <summary>
    /// On success this returns a result with an empty list, not the handled attachments.
    /// </summary>
    public ___x__xxx____xxxxx_x__xx __x_xx__x_xx___xx_xx__x(__x_xxx_x_x___xx_xxxx___ brainContext,
        Guid attachmentId, bool recordUndo)
    {
        var brain = brainContext._x___x__x_x_xx___xxx;
        
        if (!brain._____xx_x___x_x_x_x_x__)
        {
            return AttachmentResultFactory.____x_xxxx____x_xx_xx__();
        }
        
        var attachment =
            brainContext._x_x_______x_x___xx_xx_._xxxxxxxxx_xx_xxxx_x_xxx<__xxxx_x______x_x__xx_xx._xxx_x_x_xx___xxx____>(attachmentId);

        // An unknown id fails with a message and nothing is handed to the helper.
        if (attachment == null)
        {
            return AttachmentResultFactory.__xx_x__x_xx____x_xx___x(new[]
            {
                _xx_x_x_xxxxx____xx__xx("\u0080\u00AC¥õìß«½À¢µÎÐÃæÿúäòåÌéùÝçà§®¢°¨£ì\u007F~uponleeInicaÝÐØ\u0082ÆÙÜÑÆÇÕÒÉÈ×}ßËÒÙÀËÆÏÀ¶®Å¼©°Ü×òēÀò³ÛÎ´«Óº¶®Î¿¹ÚáÊÐÉÐîô\u008D\u0090ÃèÏÖéêèÞ©ÿÄ¦¡¤ýÝáåæåîéïÝçàìÏËÔ\u0085ÆÅÀÏ»©×ÅæÅÔÏËÒÒð\u009C\u0080ÏúÊïêñ\u008B©øè·]`mY6H88$\u001A% 7 TO\u0001R3.\"%", "\t\u0012\u0011\u0011\u0002\u0015\u0005\u0006\u0017\t\u0002\u0001")
            });
        }

        // The attachment itself is passed with true and duplicates with false. Any result that
        // tests true on the check below ends the method at once, without undoing earlier calls.
        var result = _xx_xxx__x___x__xx__x__(brainContext, attachment, recordUndo, true);
        if (result._x__x____x___x___x__xx_())
        {
            return result;
        }

        if (attachment.Type == __xxxx_xx_xx___xxx___xxx.__xx__x_x_xx_xxxxx_x_xx ||
            attachment.Type == __xxxx_xx_xx___xxx___xxx._xx__xx__xxx_xxx_xx_)
        {
            // The filter gets the lowercased location with a fixed suffix appended.
            var linkFilter = new ar
            {
                _xx___x___xxxx____xxx_x_ = attachment.Location.ToLower() + _xx_x_x_xxxxx____xx__xx("\u008D", "")
            };

            // ToList materialises the matches first, so the loop walks a fixed list while the
            // calls inside it change the store.
            foreach (var duplicate in brainContext._x_x_______x_x___xx_xx_._x__xx_xxxx____xxx____x(attachment.SourceId)
                         .Where(linkFilter.tk).ToList())
            {
                result = _xx_xxx__x___x__xx__x__(brainContext, duplicate, recordUndo, false);
                if (result._x__x____x___x___x__xx_())
                {
                    return result;
                }
            }
        }
        
        return ___x__xxx____xxxxx_x__xx.___x_x_x_x_x_xxx__xx_xxx(new List<__xxxx_x______x_x__xx_xx._xxx_x_x_xx___xxx____>());
    }
}
