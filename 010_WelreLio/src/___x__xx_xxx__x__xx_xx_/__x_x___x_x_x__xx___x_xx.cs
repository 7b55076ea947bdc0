/*
 * Re-keys a brain under a new Guid and keeps a few per-brain values in a client-wide store. The
 * re-key method checks that the brain is Ready and loads it, marks it Busy, and probes that its
 * folder can be renamed. It then backs up and rewrites the brain database and walks each
 * Guid-named subfolder, rewriting files and renaming folders through an old-to-new id map. Finally
 * it updates the client store and reloads the brain under the new id. The smaller methods read or
 * write an integer or a date keyed by brain id, each through its own short-lived connection.
 */
using WelreLio._x_x___xxx_xx___xxx__x_;
using WelreLio._x_x___xxx_xx___xxx__x_._x__x__xx___x_xx__x__;
using WelreLio.___x_xx_x___xx__x__x;
using WelreLio.___x__xx_xxx__x__xx_xx_.___xx_____xxxx_x_x___x_x;
using static WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio.___x__xx_xxx__x__xx_xx_.___xx_xx____x__xxxx____x;

namespace WelreLio.___x__xx_xxx__x__xx_xx_;

public partial class __x_x___x_x_x__xx___x_xx : global::WelreLio._x_x___xxx_xx___xxx__x_.IClientLogic
{
    /// <summary>
    /// True when the collection holds an entry whose brain id and owner id both equal this brain's.
    /// Both fields must match, so the same brain id under another owner does not count.
    /// </summary>
    public bool _xx__x_xx__x__xx_xx_xx_x(WelreLio._x_x___xxx_xx___xxx__x_._xx_x__x_xxx______xxx__x brain)
    {
        return _x_xx_x_______x_x_x_xxxx.Any(item => item.__x_xxx__x_x_x_____x___ == brain.__x_xxx__x_x_x_____x___ && item.___xx_xxxxx__x_x__xxxx_ == brain.___xx_xxxxx__x_x__xxxx_);
    }

    /// <summary>
    /// Returns a failure result carrying a single error constant on each failure branch, or a
    /// success result built from a null table. Progress is reported as a rough percentage: 1 after
    /// loading, then 5, 15 and 25 around the database step, 25 to 95 across the subfolders, then 95
    /// and 100.
    /// </summary>
    public WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x._xx___xxx_______x_x_x_xx __x___xx_x___xxx__xx_x(WelreLio._x_x___xxx_xx___xxx__x_._xx_x__x_xxx______xxx__x brain, global::System.Action<int> progress)
    {
        // Only a brain in the Ready state can be re-keyed. Any other state fails at once, before
        // the brain's state is changed or any file is touched.
        if (brain._xx_x_xx__x___xx__xxxx_ != WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xx___xxx_____x__x__x_xx.Ready)
        {
            return WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x.__xx_x_xxx_xx__x__xxxx<WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x._xx___xxx_______x_x_x_xx>.__xx_x____xx___xx_x__xx_(new[] {
                _xx_________xx_x____x_x,
            });
        }
        // The brain must load through the client found by its owner id. A failed load returns
        // before the state is touched.
        var client = _x__xx__x____xx__x___x_x(brain.___xx_xxxxx__x_x__xxxx_);
        var loadResult = client.__x___x_xx__xx_x__xx__x(brain.__x_xxx__x_x_x_____x___);
        var nativeUtilities = _xxx_x____x__xxxx_xxxxx.__x_xx_x___xxxxxx_x<global::WelreLio._x_x___xxx_xx___xxx__x_.INativeCoreUtilities>();
        if (!loadResult._xxx__x_xxxx__xxxxxx_xx())
        {
            return WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x.__xx_x_xxx_xx__x__xxxx<WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x._xx___xxx_______x_x_x_xx>.__xx_x____xx___xx_x__xx_(new[] {
                ___x__x____x_xxx__x___x,
            });
        }
        progress(1);
        // Marks the brain Busy and raises a change notification, so listeners see it as in use
        // while its files move.
        ____x__xxx_x__xxx___xx(brain, WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__x__xxxx______xxx_x____.Busy);
        global::WelreLio._x_x___xxx_xx___xxx__x_._xx_____x__xx____x__x__._xxx_xx__xx_xxxx_x__x_xx(new WelreLio._x_x___xxx_xx___xxx__x_.__x_x___x_xx____x_xxx_x(brain.___xx_xxxxx__x_x__xxxx_, brain.__x_xxx__x_x_x_____x___, false));
        var oldBrainId = brain.__x_xxx__x_x_x_____x___;
        // The new id is a fresh random Guid, and every later rename maps old ids through it.
        var newBrainId = global::System.Guid.NewGuid();
        ___xxx_x___xxx___xxx_xx_.__xxx_xxx_x_xxxxx_xx__xx(global::WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(__x_xxx_x___xxxxx_("jXVP\"%==A*\u001D\u0017\u0014ê«ÕÌéã\u008EÓÎ¬§ñ£ï\u009BÍ\u0080\u0094#q e", "©?ä[kéK`"), new object[] {
            oldBrainId,
            newBrainId,
        }), 1250);
        // Probes whether the brain folder can be renamed. If it cannot, the brain goes back to
        // Idle with a notification and the re-key fails before any file is copied or moved.
        if (__xx__xx_xxxxx_xx____x_x(brain))
        {
            ____x__xxx_x__xxx___xx(brain, WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__x__xxxx______xxx_x____.Idle);
            global::WelreLio._x_x___xxx_xx___xxx__x_._xx_____x__xx____x__x__._xxx_xx__xx_xxxx_x__x_xx(new WelreLio._x_x___xxx_xx___xxx__x_.__x_x___x_xx____x_xxx_x(brain.___xx_xxxxx__x_x__xxxx_, brain.__x_xxx__x_x_x_____x___, false));
            return WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x.__xx_x_xxx_xx__x__xxxx<WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x._xx___xxx_______x_x_x_xx>.__xx_x____xx___xx_x__xx_(new[] {
                _x___xx__x_xxxx___xxxx_,
            });
        }
        // The brain folder holds the database file and the Guid-named subfolders walked further
        // down.
        var brainFolder = _xxx__x____x__x____xxx__._x______xx__x_xxxx__xxx_(brain);
        progress(5);
        var databasePath = global::System.IO.Path.Combine(brainFolder, global::WelreLio._x_x___xxx_xx___xxx__x_._xxx__x__xx___xx_xxx_x.__x_x_x________xxx_xxxx_._x______x_xx_xx___xxx___);
        // The backup sits beside the database under its path plus a suffix. A leftover backup is
        // deleted first because File.Copy without the overwrite flag throws when the target
        // already exists.
        var backupPath = (databasePath + __x_xxx_x___xxxxx_("", ""));
        if (global::System.IO.File.Exists(backupPath))
        {
            global::System.IO.File.Delete(backupPath);
        }
        global::System.IO.File.Copy(databasePath, backupPath);
        progress(15);
        try
        {
            // Rewrites the database under the new id inside its own connection, which is disposed
            // before any folder is moved.
            using (var connection = _x__xxxxx___xx_xx_xx_xx._xxx_xxx___xx__x___x_xx(brain))
            {
                connection.___xx_______x__x__x_x(newBrainId);
                connection._xx_xxxx__x__x_x_xxxx_x();
            }
        }
        catch (global::System.Exception ex)
        {
            ___xxx_x___xxx___xxx_xx_.________x_xxx___x__xxxxx(global::WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(__x_xxx_x___xxxxx_("Ao|pFN\u0011LPf.<:\u000C\u000E\u0015W\u001C÷íúô\u0081ÏÚßÙäæò¶\u008C\u0083Î\u0091\u009DpjpxSB\u000EBU/&q::F\u001F\u0011\u0008öæâòú\u008B\u008CöÂ¢\u00AD¿¢´\u008B\u0085ÈÙz8r", "ùõ\u008B\u008Ba±O¢"), new object[] {
                ex,
            }), 1284);
            // On a database failure, any file already at the aside path is deleted, the current
            // database is moved there, and the backup is moved back into place. This returns the
            // database to its pre-call contents before the brain is set Idle and the failure is
            // returned.
            if (global::System.IO.File.Exists(databasePath + __x_xxx_x___xxxxx_("\u0088ËÕÒ®¬´", "v\u008Aæ¾æ\rÛ¯")))
            {
                global::System.IO.File.Delete(databasePath + __x_xxx_x___xxxxx_("", "#\u009Cs4aB92\u001A"));
            }
            global::System.IO.File.Move(databasePath, databasePath + __x_xxx_x___xxxxx_("\u001F^^/!1?", "6+4\u009B¸"));
            global::System.IO.File.Move(backupPath, databasePath);
            ____x__xxx_x__xxx___xx(brain, WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__x__xxxx______xxx_x____.Idle);
            global::WelreLio._x_x___xxx_xx___xxx__x_._xx_____x__xx____x__x__._xxx_xx__xx_xxxx_x__x_xx(new WelreLio._x_x___xxx_xx___xxx__x_.__x_x___x_xx____x_xxx_x(brain.___xx_xxxxx__x_x__xxxx_, brain.__x_xxx__x_x_x_____x___, false));
            return WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x.__xx_x_xxx_xx__x__xxxx<WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x._xx___xxx_______x_x_x_xx>.__xx_x____xx___xx_x__xx_(new[] {
                ___x__x____x_xxx__x___x,
            });
        }
        progress(25);
        try
        {
            // Maps old ids to new ones, built from the old and new brain ids. It serves both for
            // ids inside file contents and for file and folder names.
            var idMap = new WelreLio._x_x___xxx_xx___xxx__x_._xxxx___xxx_x_xx_____xx_(oldBrainId, newBrainId);
            // Only direct subfolders of the brain folder are walked. Their count is taken once, up
            // front, for the progress figure.
            var folders = global::System.IO.Directory.GetDirectories(brainFolder);
            var folderCount = folders.Count();
            var processed = 0;
            foreach (var folder in folders)
            {
                var folderId = global::System.Guid.Empty;
                // Folders whose names do not parse as a Guid in the given format, or that parse to
                // the empty Guid, are left alone. They still count toward progress.
                if (global::System.Guid.TryParseExact(global::System.IO.Path.GetFileName(folder), __x_xxx_x___xxxxx_("\u0097", "BFs×êÅõ"), out folderId) && (folderId != global::System.Guid.Empty))
                {
                    // Rewrites ids in two fixed files inside the folder, one handled as thoughts
                    // and one as links. Every file matching the search pattern in the folder
                    // itself is then handled as links.
                    global::WelreLio._x_x___xxx_xx___xxx__x_._x___xxxxxxxxxxx_x_x__xx._xxxxxxx__xx____x_xxx_(oldBrainId, newBrainId, idMap, global::System.IO.Path.Combine(folder, __x___xxxx__x____xx_xx, global::WelreLio._x_x___xxx_xx___xxx__x_._x__x__xx___x_xx__x__._xxx__xxx_xx__xxx___xx_.____x____xxx__x__x_xxx_x(global::WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xxx_x_xxxxxx_x__x__.Thoughts)), global::WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xxx_x_xxxxxx_x__x__.Thoughts);
                    global::WelreLio._x_x___xxx_xx___xxx__x_._x___xxxxxxxxxxx_x_x__xx._xxxxxxx__xx____x_xxx_(oldBrainId, newBrainId, idMap, global::System.IO.Path.Combine(folder, __x___xxxx__x____xx_xx, global::WelreLio._x_x___xxx_xx___xxx__x_._x__x__xx___x_xx__x__._xxx__xxx_xx__xxx___xx_.____x____xxx__x__x_xxx_x(global::WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xxx_x_xxxxxx_x__x__.Links)), global::WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xxx_x_xxxxxx_x__x__.Links);
                    foreach (var file in global::System.IO.Directory.GetFiles(folder, __x_xxx_x___xxxxx_("\u0085\u0098Ð\u00A0", "çQ¼¹")))
                    {
                        global::WelreLio._x_x___xxx_xx___xxx__x_._x___xxxxxxxxxxx_x_x__xx._xxxxxxx__xx____x_xxx_(oldBrainId, newBrainId, idMap, file, global::WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xxx_x_xxxxxx_x__x__.Links);
                    }
                    // Files in this nested folder are named by Guid. Each one whose name parses is
                    // renamed to its mapped id with the extension kept.
                    var subFolder = global::System.IO.Path.Combine(folder, global::WelreLio._x_x___xxx_xx___xxx__x_._x__x__xx___x_xx__x__._xxx__xxx_xx__xxx___xx_.__xx__xx___x_xx_xxxx__x_, global::WelreLio._x_x___xxx_xx___xxx__x_._x__x__xx___x_xx__x__._xxx__xxx_xx__xxx___xx_._xxx___x_xx_x__x__xxxx_x);
                    if (global::System.IO.Directory.Exists(subFolder))
                    {
                        foreach (var subFile in global::System.IO.Directory.GetFiles(subFolder))
                        {
                            var fileId = default(global::System.Guid);
                            // The existence check skips files that vanished after the listing was
                            // taken. Names that are not Guids are skipped too.
                            if (global::System.IO.File.Exists(subFile) && global::System.Guid.TryParse(global::System.IO.Path.GetFileNameWithoutExtension(subFile), out fileId))
                            {
                                var newFileId = idMap.____xxxxx_x_xxx__x_x(fileId);
                                var newPath = global::System.IO.Path.Combine(global::System.IO.Path.GetDirectoryName(subFile), newFileId.ToString() + global::System.IO.Path.GetExtension(subFile));
                                global::System.IO.File.Move(subFile, newPath);
                            }
                        }
                    }
                    // Calls the native helper on the folder. The folder is then renamed to its
                    // mapped id inside the brain folder.
                    nativeUtilities.___x_______xx_____xxx__(folder, false);
                    global::System.IO.Directory.Move(folder, global::System.IO.Path.Combine(brainFolder, idMap.____xxxxx_x_xxx__x_x(folderId).ToString()));
                }
                processed = (processed + 1);
                // Maps the walk onto 25 to 95. After 3 of 10 folders, 3 / 10 * 70 = 21, so
                // progress reports 46. With no subfolders the loop body never runs, so no division
                // by a zero count takes place.
                progress(25 + (int)((float)processed / folderCount * 70f));
            }
        }
        catch (global::System.Exception ex)
        {
            ___xxx_x___xxx___xxx_xx_.________x_xxx___x__xxxxx(global::WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(__x_xxx_x___xxxxx_("4\u0018éëëñ¼×Å\u0091ÕÞ\u00AD¨ôºÂ\u008A\u0098\u0096\u0090ah4rL\tD_[e8;5\u0014\u000F\u0007\u0002]âäþýÅÕ\u0080\u0095ù»©´¨«\u008F\u0082\u009AÁ#q!e", "dÐ}¿¦qËañUc\\\\Q"), new object[] {
                ex,
            }), 1341);
            return WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x.__xx_x_xxx_xx__x__xxxx<WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x._xx___xxx_______x_x_x_xx>.__xx_x____xx___xx_x__xx_(new[] {
                ___x__x____x_xxx__x___x,
            });
        }
        progress(95);
        try
        {
            // Replaces the old brain id with the new one in the client store and commits, so the
            // store names the same id as the renamed folders.
            using (var clientConnection = __x_x_x__xx_xx_x_x_xxx_x.__xxx___xx_xxx___x__x__x())
            {
                clientConnection._x_____xx_xxx__x_x_x___x(oldBrainId, newBrainId);
                clientConnection.__x_x_x_x_xx_xx___xx_xx();
            }
        }
        catch (global::System.Exception ex)
        {
            ___xxx_x___xxx___xxx_xx_.________x_xxx___x__xxxxx(global::WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(__x_xxx_x___xxxxx_("MspLBJ\u0015H,j20>\u0008\n\u0011[àûñþð\u0085ËÆÓ¥è¦¸ý\u0089\u008E\u0086\u0098!lnb|FJA\\ng\u000B-?\u0006\u001A\u0005\u0011\u0010è·´à\u0092Ô", "B\u0081ïWËzÚU2"), new object[] {
                ex,
            }), 1355);
            return WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x.__xx_x_xxx_xx__x__xxxx<WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x._xx___xxx_______x_x_x_xx>.__xx_x____xx___xx_x__xx_(new[] {
                ___x__x____x_xxx__x___x,
            });
        }
        ___xx___xx_xx_x_xx_xx_x();
        // Hands the new id to the owner's client, then reloads the brain under it. A failed reload
        // returns a failure result.
        client.__x______x__xxxx_xx_x(newBrainId);
        progress(100);
        if (!client.__x___x_xx__xx_x__xx__x(newBrainId)._xxx__x_xxxx__xxxxxx_xx())
        {
            return WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x.__xx_x_xxx_xx__x__xxxx<WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x._xx___xxx_______x_x_x_xx>.__xx_x____xx___xx_x__xx_(new[] {
                ___x__x____x_xxx__x___x,
            });
        }
        // Records the new id as Idle for the same owner, then raises the change notification with
        // the brain object's current ids.
        ____x__xxx_x__xxx___xx(newBrainId, brain.___xx_xxxxx__x_x__xxxx_, WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__x__xxxx______xxx_x____.Idle);
        global::WelreLio._x_x___xxx_xx___xxx__x_._xx_____x__xx____x__x__._xxx_xx__xx_xxxx_x__x_xx(new WelreLio._x_x___xxx_xx___xxx__x_.__x_x___x_xx____x_xxx_x(brain.___xx_xxxxx__x_x__xxxx_, brain.__x_xxx__x_x_x_____x___, false));
        return WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x._xx___xxx_______x_x_x_xx._xxxxx__x_xx___________x((global::System.Collections.Hashtable)null);
    }

    /// <summary>
    /// Builds the store key for a brain from a fixed prefix followed by the brain id as formatted
    /// by the helper. Each brain id therefore yields its own key.
    /// </summary>
    private string _x_x_xx_xxx__xx___x__x(global::System.Guid brainId)
    {
        return (__x_xxx_x___xxxxx_("", "\u0092äúV") + global::WelreLio.___x_xx_x___xx__x__x._xxxxx_x_xx_x_xx____xx._x__xxx_____xx_____xx__x(brainId));
    }

    /// <summary>
    /// Reads the brain's stored integer. A missing, empty or non-numeric value reads as 0, so
    /// callers cannot tell an unset value from a stored 0.
    /// </summary>
    public int _xxx_x_xxxxx_____xxxxx(global::System.Guid brainId)
    {
        using (var connection = __x_x_x__xx_xx_x_x_xxx_x.__xxx___xx_xxx___x__x__x())
        {
            var text = connection.__xxxx_x_x_x__x__xxxxx_x(_x_x_xx_xxx__xx___x__x(brainId));
            if (string.IsNullOrEmpty(text))
            {
                return 0;
            }
            var value = default(int);
            if (int.TryParse(text, out value))
            {
                return value;
            }
            return 0;
        }
    }

    /// <summary>
    /// Stores the integer as text under the brain's key and commits. The reader above parses it
    /// back.
    /// </summary>
    public void _xx_x_xxxxx_xxxxxxxx___x(global::System.Guid brainId, int value)
    {
        using (var connection = __x_x_x__xx_xx_x_x_xxx_x.__xxx___xx_xxx___x__x__x())
        {
            connection.__x_____x_x___xxxx_(_x_x_xx_xxx__xx___x__x(brainId), value.ToString());
            connection.__x_x_x_x_xx_xx___xx_xx();
        }
    }

    /// <summary>
    /// Returns the date on the brain's record, or DateTime.MinValue when the record holds no date.
    /// </summary>
    public global::System.DateTime __x__xxx_x______xx_x__xx(global::System.Guid brainId)
    {
        using (var connection = __x_x_x__xx_xx_x_x_xxx_x.__xxx___xx_xxx___x__x__x())
        {
            var date = connection._xxx_x__xxx___xxx_____<WelreLio.___x__xx_xxx__x__xx_xx_._xxx_x_xx_x________xx_._x__x____xxxx__x_xx_x_xx>(brainId)._x_xx_xx___xx_____xxx_xx;
            return (date.HasValue ? date.GetValueOrDefault() : global::System.DateTime.MinValue);
        }
    }

    /// <summary>
    /// Sets the date on the brain's record. If no record exists and the check on brain and owner id
    /// passes, a record is created by setting the brain Idle and is then read again. If it is still
    /// missing, the method throws.
    /// </summary>
    public void ______xx___xx____xx_x(global::System.Guid brainId, global::System.Guid ownerId, global::System.DateTime date)
    {
        using (var connection = __x_x_x__xx_xx_x_x_xxx_x.__xxx___xx_xxx___x__x__x())
        {
            var record = connection._xxx_x__xxx___xxx_____<WelreLio.___x__xx_xxx__x__xx_xx_._xxx_x_xx_x________xx_._x__x____xxxx__x_xx_x_xx>(brainId);
            if ((record == null) && global::WelreLio._x_x___xxx_xx___xxx__x_._xxx__xx_x_______xx__x._x__x_x__x_x__xx___xx___(brainId, ownerId))
            {
                ____x__xxx_x__xxx___xx(brainId, ownerId, WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__x__xxxx______xxx_x____.Idle);
                record = connection._xxx_x__xxx___xxx_____<WelreLio.___x__xx_xxx__x__xx_xx_._xxx_x_xx_x________xx_._x__x____xxxx__x_xx_x_xx>(brainId);
                if ((record == null))
                {
                    throw new global::System.Exception(__x_xxx_x___xxxxx_("", "ZÛw³Z"));
                }
            }
            // The date is wrapped as a nullable value, saved through an update of the record and
            // committed on the same connection.
            record._x_xx_xx___xx_____xxx_xx = new global::System.Nullable<global::System.DateTime>(date);
            connection.__x_x_xxx_x__x_____x_xx_<WelreLio.___x__xx_xxx__x__xx_xx_._xxx_x_xx_x________xx_._x__x____xxxx__x_xx_x_xx>(record);
            connection.__x_x_x_x_xx_xx___xx_xx();
        }
    }

    /// <summary>
    /// Clears the shared collection under its lock, so code that takes the same lock never sees it
    /// partly cleared.
    /// </summary>
    public void __xxxx_xxxx_xxxx___xx_xx()
    {
        lock (____xx__x__x_xxx_x__x__x)
        {
            _xxxx__x_xx_xx_xx__x__.Clear();
        }
    }

    /// <summary>
    /// Tests whether a brain folder is in use by renaming it to a temporary name and back. Returns
    /// true when the first rename fails and false when both succeed. If the rename back fails, the
    /// folder stays under the temporary name, which is logged before an exception carrying the
    /// error constant is thrown.
    /// </summary>
    private bool __xx__xx_xxxxx_xx____x_x(WelreLio._x_x___xxx_xx___xxx__x_._xx_x__x_xxx______xxx__x brain)
    {
        var folder = _xxx__x____x__x____xxx__._x______xx__x_xxxx__xxx_(brain);
        // The temporary path is the folder path plus a suffix, so the rename stays within the same
        // parent directory.
        var tempFolder = (folder + __x_xxx_x___xxxxx_("\u0083Ø", "T$\u00051BçÊ\u0003p"));
        try
        {
            global::System.IO.Directory.Move(folder, tempFolder);
        }
        catch (global::System.Exception)
        {
            return true;
        }
        try
        {
            global::System.IO.Directory.Move(tempFolder, folder);
        }
        catch (global::System.Exception)
        {
            ___xxx_x___xxx___xxx_xx_.________x_xxx___x__xxxxx(global::WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(__x_xxx_x___xxxxx_("", "½^ýªFuJ`ü\u0007\u0016(ú"), new object[] {
                tempFolder,
            }), 1458);
            throw new global::System.Exception(___x__x____x_xxx__x___x);
        }
        return false;
    }
}
