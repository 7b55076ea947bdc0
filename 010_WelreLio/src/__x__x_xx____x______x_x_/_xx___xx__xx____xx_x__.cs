/*
 * Changes the Guid of a stored item whose kind is Local and keeps it usable through the change.
 * The main method checks the item, backs up its database file, writes a new Guid into that
 * database, then walks each Guid-named subfolder. In each one it rewrites data files, renames
 * attachment files and renames the folder itself, all through one id mapper. It then updates a
 * second context and the registry, reporting progress from 1 to 100. The other methods read and
 * write per-id settings through short-lived contexts, clear a cache under a lock, and test whether
 * a folder can be moved.
 */
using Microsoft.Data.Sqlite;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Linq;
using WelreLio._xx__xx__x_x_x___x__xxx_;
using WelreLio._xx__xx__x_x_x___x__xxx_._xxxxxxxxx_xxx__xxx__x;
using WelreLio._xx__xx__x_x_x___x__xxx_.______xxx_____x______x_;
using WelreLio.__x__x_xx____x______x_x_._x_xx_x____x__xxx_xxxx;
using WelreLio.__x__x_xx____x______x_x_._x_xxx_x_xx_xx__xxxxx_xx;
namespace WelreLio.__x__x_xx____x______x_x_
{
public partial class _xx___xx__xx____xx_x__ : IClientLogic
{
    /// <summary>
    /// Passes each literal and its key to the shared table's Decode and returns the result, so
    /// every message, suffix and pattern below is only usable after this call.
    /// </summary>
    private static string ____xxx__xxx__x_xxx_xx__(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);

public WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_._x_xx_x__x___x___x_xx_ ___x_xx___x__xx___x__xx_(WelreLio._xx__xx__x_x_x___x__xxx_._xxx__xxxx_xx_x_xxx____x brain, Action<int> progress)
{
// Any kind other than Local is rejected before any state change or progress report.
if (brain.__xxxx___xxx_xx_xx_ != WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx____xx_xxx_xx_x__x_xx.Local)
{
return WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_.__xx_x_xx__x_xxx_x_x____<WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_._x_xx_x__x___x___x_xx_>.__xx_x__x_xx____x_xx___x(new string[] {
_xx_x__xx__x_x_x_x____});
}
// The registry is built from one property of the item, and the open attempt uses the current id,
// so a failure here leaves nothing changed.
var registry = _x____x_xx_x_xxxx_xxx___(brain.__xxx__xxx_x_x_xxxxx_x_);
var openResult = registry.__x__x__x_xx__xx____x_xx(brain._xx_xxx___xx_xx_x__xx__);
var nativeUtilities = _x_xx__x_x___x_xx__x_xx._x_xxxxx_______xx__<WelreLio._xx__xx__x_x_x___x__xxx_.INativeCoreUtilities>();
if (!((WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_.__xx_x_xx__x_xxx_x_x____<WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_._x_x_________x_xx___x_xx>)
openResult).__xx_x__x____xx__x_x__xx())
{
return WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_.__xx_x_xx__x_xxx_x_x____<WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_._x_xx_x__x___x___x_xx_>.__xx_x__x_xx____x_xx___x(new string[] {
__xx___xx_xx_xx__xxx___x});
}
progress.Invoke(1);
// Sets one state value before the work starts; each failure path after this sets a second value
// and posts the same event again, and success sets that value for the new id.
__xx_xxxx____xxx____x__(brain, WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx__x___x__xx_x_xxx__x_.__xx_x_x__x_x_xx____x_);
WelreLio._xx__xx__x_x_x___x__xxx_._xxxx_x__xxx_xxx___xxxx._x__x__x__xxx_x_x__xxxx(new WelreLio._xx__xx__x_x_x___x__xxx_._xx_xx___xxx____xx_x_x_x(brain.__xxx__xxx_x_x_xxxxx_x_, brain._xx_xxx___xx_xx_x__xx__, false));
// The old id is captured before anything changes because the logging, the id mapper and the second
// context all need both ids.
System.Guid oldBrainId = brain._xx_xxx___xx_xx_x__xx__;
var newBrainId = Guid.NewGuid();
_xxx____xx_x__xx_x_x__x_.__xx_xx_x___xxxxxx____x(WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__._xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(____xxx__xxx__x_xxx_xx__("éÙÙÑ¡¤º¼Â«\u0082\u0096\u0097h-SNkm\u0010QL*!s!Q\u0015O\u0002\u0012¤ð£ä", "F\u0016\u0081ÌôH"), new object[] { oldBrainId, newBrainId }), 1296);
// A true result means the item's folder could not be moved, so the run stops before any file is
// copied or changed.
if (_x____x_x_xx__xxx__x__x(brain))
{
__xx_xxxx____xxx____x__(brain, WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx__x___x__xx_x_xxx__x_.__xx_xxx__x_x__x______x_);
WelreLio._xx__xx__x_x_x___x__xxx_._xxxx_x__xxx_xxx___xxxx._x__x__x__xxx_x_x__xxxx(new WelreLio._xx__xx__x_x_x___x__xxx_._xx_xx___xxx____xx_x_x_x(brain.__xxx__xxx_x_x_xxxxx_x_, brain._xx_xxx___xx_xx_x__xx__, false));
return WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_.__xx_x_xx__x_xxx_x_x____<WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_._x_xx_x__x___x___x_xx_>.__xx_x__x_xx____x_xx___x(new string[] {
_x___xx_x_x___xxxxxxxxx});
}
string brainFolder = _xx_xx__xxx_x_xx______xx._xx__xx_x___x___x__x_x(brain);
progress.Invoke(5);
string databasePath = Path.Combine(brainFolder, WelreLio._xx__xx__x_x_x___x__xxx_._x__xx________xx___xxxx.__xx_x_____x_x_xx_x___x.__x_x_xx_xxx_x__x_x_x__x);
// The backup sits beside the database under a suffixed name; File.Copy without overwrite throws if
// the destination exists, hence the delete first.
string backupPath = databasePath + ____xxx__xxx__x_xxx_xx__("ý¸\u0080\u0083", "Íéö%ðù\u0087");
if (File.Exists(backupPath))
{
File.Delete(backupPath);
}
File.Copy(databasePath, backupPath);
progress.Invoke(15);
try
{
// The context is disposed before the catch block runs, so the database file can be moved when
// restoring.
using (var brainContext = _xx__x____x__xxx__xx_x.__xxx_x___xxx_xx___xx(brain))
{
// Writes the new id into the database and saves it; this is the only stage whose failure restores
// the backup.
brainContext.______x____x_x_xx_x__x_(newBrainId);
brainContext._xx_____xxx____xxx_x_x__();
}
}
catch(System.Exception ex)
{
_xxx____xx_x__xx_x_x__x_.__xxx_x_xx__xxxxxx_(WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__._xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(____xxx__xxx__x_xxx_xx__("\u0083\u00ADº¶\u0084\u008CÏ\u0082\u0092%o{{OOJ\u0016_6*;7@\0\u001B\u001C\u0018£§±÷óÂ\u008DÐÚ¶¨²¶\u00AD\u0080Ì\u0084\u0093ne0u{\u0005^VI5'=39JK7\u0001ãâþáõÌÄ\u008B\u0098Äö°", ""), new object[] { ex }), 1330);
// File.Move throws if its destination exists, so a leftover at a derived path is removed first.
// The current database is then moved aside and the backup is moved back under the original name.
if (File.Exists(databasePath + ____xxx__xxx__x_xxx_xx__("", "t¹^¿«PßFd\u008E")))
{
File.Delete(databasePath + ____xxx__xxx__x_xxx_xx__("\u0092¥«¸´º\u0082", ""));
}
File.Move(databasePath, databasePath + ____xxx__xxx__x_xxx_xx__("", "\u001DSgñ\u0087ß]`nú*\u0086\t"));
File.Move(backupPath, databasePath);
__xx_xxxx____xxx____x__(brain, WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx__x___x__xx_x_xxx__x_.__xx_xxx__x_x__x______x_);
WelreLio._xx__xx__x_x_x___x__xxx_._xxxx_x__xxx_xxx___xxxx._x__x__x__xxx_x_x__xxxx(new WelreLio._xx__xx__x_x_x___x__xxx_._xx_xx___xxx____xx_x_x_x(brain.__xxx__xxx_x_x_xxxxx_x_, brain._xx_xxx___xx_xx_x__xx__, false));
return WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_.__xx_x_xx__x_xxx_x_x____<WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_._x_xx_x__x___x___x_xx_>.__xx_x__x_xx____x_xx___x(new string[] {
__xx___xx_xx_xx__xxx___x});
}
progress.Invoke(25);
try
{
// One mapper, built from both ids, serves every file rewrite, attachment rename and folder rename
// below, so all new ids come from the same object.
var idMapper = new WelreLio._xx__xx__x_x_x___x__xxx_._____xx__xx___x_x__x_xx(oldBrainId, newBrainId);
var folders = Directory.GetDirectories(brainFolder);
// Every folder is counted, including ones skipped below, so progress still reaches 95 when some
// names are not Guids.
int folderCount = folders.Count();
int processedCount = 0;
foreach (var folder in folders)
{
var itemId = Guid.Empty;
// Only folders whose name parses in the decoded format and is not Guid.Empty are changed; any
// other folder is left as it is but still counted.
if (Guid.TryParseExact(Path.GetFileName(folder), ____xxx__xxx__x_xxx_xx__("\u0012", "òú\u0014T\u009Fì"), out itemId)
&& itemId != Guid.Empty)
{
// Two fixed data files in a subfolder are rewritten; each path is built from an enum value, and
// the same value is passed so the rewriter knows the file's type.
WelreLio._xx__xx__x_x_x___x__xxx_.___x_x__x_x_x____x_x.___xx_x_xx_xx___x___x_(oldBrainId, newBrainId, idMapper, Path.Combine(folder, _xx_x_x__________xx_x_x, WelreLio._xx__xx__x_x_x___x__xxx_.______xxx_____x______x_.__xxxxxxx__xxxxx_xxx___x._x_x_xxxxx_x_x_x_xx_x___(WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__x__xx__xx_x_xx_xxx_xx.__xxxxx__x__x__x_x______xx)), WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__x__xx__xx_x_xx_xxx_xx.__xxxxx__x__x__x_x______xx);
WelreLio._xx__xx__x_x_x___x__xxx_.___x_x__x_x_x____x_x.___xx_x_xx_xx___x___x_(oldBrainId, newBrainId, idMapper, Path.Combine(folder, _xx_x_x__________xx_x_x, WelreLio._xx__xx__x_x_x___x__xxx_.______xxx_____x______x_.__xxxxxxx__xxxxx_xxx___x._x_x_xxxxx_x_x_x_xx_x___(WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__x__xx__xx_x_xx_xxx_xx.__xx____x___x___x__x______x)), WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__x__xx__xx_x_xx_xxx_xx.__xx____x___x___x__x______x);
// Every file in the folder that matches the decoded pattern is rewritten with the second file
// type.
foreach (var file in Directory.GetFiles(folder, ____xxx__xxx__x_xxx_xx__("Ò.jj", "")))
{
WelreLio._xx__xx__x_x_x___x__xxx_.___x_x__x_x_x____x_x.___xx_x_xx_xx___x___x_(oldBrainId, newBrainId, idMapper, file, WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__x__xx__xx_x_xx_xxx_xx.__xx____x___x___x__x______x);
}
var attachmentsFolder = Path.Combine(folder, WelreLio._xx__xx__x_x_x___x__xxx_.______xxx_____x______x_.__xxxxxxx__xxxxx_xxx___x._x_x__xx_______x_x_x__x, WelreLio._xx__xx__x_x_x___x__xxx_.______xxx_____x______x_.__xxxxxxx__xxxxx_xxx___x._xxx_x__xx_xx_xxx_x__xx_);
if (Directory.Exists(attachmentsFolder))
{
foreach (var attachmentFile in Directory.GetFiles(attachmentsFolder))
{
Guid oldId;
// An attachment keeps its extension and gets its mapped id as its name, so "<oldId>.png" becomes
// "<newId>.png". A file whose name is not a Guid keeps its name.
if (File.Exists(attachmentFile)
&& Guid.TryParse(Path.GetFileNameWithoutExtension(attachmentFile), out oldId))
{
var newId = idMapper.__________________xx_x__(oldId);
var newPath = Path.Combine(Path.GetDirectoryName(attachmentFile), newId.ToString() + Path.GetExtension(attachmentFile));
File.Move(attachmentFile, newPath);
}
}
}
// Runs on the folder before it is renamed, while the folder still has its old path.
nativeUtilities.___xx___x___xx_xx__x__xx(folder, false);
// The folder is renamed last, after all files inside it have been rewritten under the old path.
Directory.Move(folder, Path.Combine(brainFolder, idMapper.__________________xx_x__(itemId).ToString()));
}
processedCount++;
// The folder stage spans 25 to 95. With 4 folders, after the second one the value is 25 +
// (int)(0.5 * 70) = 60. With no folders the loop never runs, so there is no division by zero.
progress.Invoke(25 + (int)(((float)processedCount / (float)folderCount) * 70));
}
}
catch (System.Exception ex)
{
// A failure in the folder stage is logged and returns a failure result without restoring the
// database backup or any folders already renamed.
_xxx____xx_x__xx_x_x__x_.__xxx_x_xx__xxxxxx_(WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__._xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(____xxx__xxx__x_xxx_xx__("ëÕÒ®¬´÷ª\u008AÌ\u009E\u009Bil0v>FDRT&-o?3D\u001F\u001A\u001C\u00A0óæúéÄÂÅ\u0098Ù©¡°¾\u0090ÇÐ²\u0086ehdoKF^\r\u001E>|.", "¹°®\u0094Ðü\u0084þ¸"), new object[] { ex }), 1387);
return WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_.__xx_x_xx__x_xxx_x_x____<WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_._x_xx_x__x___x___x_xx_>.__xx_x__x_xx____x_xx___x(new string[] {
__xx___xx_xx_xx__xxx___x});
}
progress.Invoke(95);
try
{
// A second context, not tied to the item, replaces the old id with the new one and saves.
using (var clientContext = _xxxx_xx_xx___xx_x____x_.____x__x_xx__xxxx_xx_())
{
clientContext._xx__x_xxxx_x_x_________(oldBrainId, newBrainId);
clientContext.__x_xxx_x_xx_____x_____();
}
}
catch (System.Exception ex)
{
_xxx____xx_x__xx_x_x__x_.__xxx_x_xx__xxxxxx_(WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__._xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(____xxx__xxx__x_xxx_xx__("\u00A0\u008C\u009D\u0097fn1lp\u0006N\\Z,.5w<\u0017\r\u001A\u0014¡ïúÿù\u0084ÂÜ\u0099\u00AD¢º´ü\u0087\u008B\u0085\u0099bf}p2\u0003oI[Z69=4\u000CSP\u000CNø", "º÷z¹"), new object[] { ex }), 1401);
return WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_.__xx_x_xx__x_xxx_x_x____<WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_._x_xx_x__x___x___x_xx_>.__xx_x__x_xx____x_xx___x(new string[] {
__xx___xx_xx_xx__xxx___x});
}
_xx______xxx_x_xxx_xx___();
// The registry is updated with the new id and then opened with it, so a failure to open after that
// point returns a failure result.
registry._xxx___x_x___x___x_____(newBrainId);
progress.Invoke(100);
if (!((WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_.__xx_x_xx__x_xxx_x_x____<WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_._x_x_________x_xx___x_xx>)
registry.__x__x__x_xx__xx____x_xx(newBrainId)).__xx_x__x____xx__x_x__xx())
{
return WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_.__xx_x_xx__x_xxx_x_x____<WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_._x_xx_x__x___x___x_xx_>.__xx_x__x_xx____x_xx___x(new string[] {
__xx___xx_xx_xx__xxx___x});
}
// This overload takes the new id and a property of the item, because the item object still carries
// the old id.
__xx_xxxx____xxx____x__(newBrainId, brain.__xxx__xxx_x_x_xxxxx_x_, WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx__x___x__xx_x_xxx__x_.__xx_xxx__x_x__x______x_);
WelreLio._xx__xx__x_x_x___x__xxx_._xxxx_x__xxx_xxx___xxxx._x__x__x__xxx_x_x__xxxx(new WelreLio._xx__xx__x_x_x___x__xxx_._xx_xx___xxx____xx_x_x_x(brain.__xxx__xxx_x_x_xxxxx_x_, brain._xx_xxx___xx_xx_x__xx__, false));
// Success is built from a null Hashtable.
return WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_._x_xx_x__x___x___x_xx_._x_xx_x_x____xxxx___x___((System.Collections.Hashtable)null);
}
/// <summary>
/// The settings key is a decoded prefix joined to the result of a call on the id, so the methods
/// below that read and write the number share one key for each id.
/// </summary>
private string _x_xxx_x__xxxx_xx_x_xx(System.Guid brainId)
{
return ____xxx__xxx__x_xxx_xx__
("", "yx\u009COö«\"ø")
+ WelreLio.__x__x_xx_xx_xx___x__x_.____x_x_xx_x__xx_x_x._xxxx_x______xx_x_x__xx(brainId);
}
/// <summary>
/// Returns 0 when the stored value is missing, empty or not an integer. For example, "12" gives 12
/// and "abc" gives 0.
/// </summary>
public int __xx___x__xx____x_x_x(System.Guid brainId)
{
using (var context = _xxxx_xx_xx___xx_x____x_.____x__x_xx__xxxx_xx_())
{
var value = context.___xx_xxx__xx_xxx___x_xx(_x_xxx_x__xxxx_xx_x_xx(brainId));
if (string.IsNullOrEmpty(value))
{
return 0;
}
int number;
if (Int32.TryParse(value, out number))
{
return number;
}
return 0;
}
}
/// <summary>
/// Stores the number as text under the same key that the method above reads and parses.
/// </summary>
public void __xx_xx_x_xxx_xx_x_xx_x_(System.Guid brainId, int number)
{
using (var context = _xxxx_xx_xx___xx_x____x_.____x__x_xx__xxxx_xx_())
{
context.__x___x___x___x__x___xx_(_x_xxx_x__xxxx_xx_x_xx(brainId), number.ToString());
context.__x_xxx_x_xx_____x_____();
}
}
/// <summary>
/// Returns DateTime.MinValue when no settings record exists for the id.
/// </summary>
public DateTime _xxx_x_x____x_xx___x__xx(System.Guid brainId)
{
using (var context = _xxxx_xx_xx___xx_x____x_.____x__x_xx__xxxx_xx_())
{
var lastOpenedDate =
_____xx_xx_xxxxxx_x_xx__(context, brainId)?.____xxx____xxxxx___xx_xx;
return (lastOpenedDate)
??
DateTime.MinValue;
}
}
/// <summary>
/// The lookup is called with true and its result is used with no null check, unlike the read-only
/// lookups. The record is then passed to the context and saved.
/// </summary>
public void _x__x__xx_xx__x_xx__x_x(System.Guid brainId, System.Guid accountId,
System.DateTime lastOpened)
{
using (var context = _xxxx_xx_xx___xx_x____x_.____x__x_xx__xxxx_xx_())
{
var settings =
_____xx_xx_xxxxxx_x_xx__(context, brainId, accountId, true);
settings.____xxx____xxxxx___xx_xx = lastOpened;
context._xx____x__xx___x__x_xxxx(settings);
context.__x_xxx_x_xx_____x_____();
}
}
/// <summary>
/// Returns an empty string when no record exists or its value is null.
/// </summary>
public string ______xxx___xx_xx____x(System.Guid brainId)
{
using (var context = _xxxx_xx_xx___xx_x____x_.____x__x_xx__xxxx_xx_())
{
return _____xx_xx_xxxxxx_x_xx__(context, brainId)?.__x____x______x_xx_x_ ?? "";
}
}
/// <summary>
/// Writes the value the same way as the date setter: lookup with true, assign, pass to the context,
/// save.
/// </summary>
public void _____xxxx_xxxx___xx_xxxx(System.Guid brainId, System.Guid accountId,
string value)
{
using (var context = _xxxx_xx_xx___xx_x____x_.____x__x_xx__xxxx_xx_())
{
var settings = _____xx_xx_xxxxxx_x_xx__(context, brainId,
accountId, true);
settings.__x____x______x_xx_x_ = value;
context._xx____x__xx___x__x_xxxx(settings);
context.__x_xxx_x_xx_____x_____();
}
}
public void _x_x_x____xx_x_x______x()
{
// Clearing under the same lock object keeps this from running at the same time as other code that
// locks that object around the collection.
lock (__x_x_xx_____xxx___xxx_x)
{
___xx_____xx__xxxx___.Clear();
}
}
/// <summary>
/// Renames the folder to a suffixed path and back to test whether it can be moved. Returns true if
/// the first move throws and false if both moves succeed.
/// </summary>
private bool _x____x_x_xx__xxx__x__x(
WelreLio._xx__xx__x_x_x___x__xxx_._xxx__xxxx_xx_x_xxx____x brain)
{
var db_folder_path = _xx_xx__xxx_x_xx______xx._xx__xx_x___x___x__x_x(brain);
string temp_folder_path = db_folder_path + ____xxx__xxx__x_xxx_xx__("Ø\u0091", "u#>\u001FÆ¨9\u0013j");
try
{
Directory.Move(db_folder_path, temp_folder_path);
}
catch (System.Exception)
{
return true;
}
try
{
Directory.Move(temp_folder_path, db_folder_path);
}
catch (System.Exception)
{
// If moving back fails, the folder is left under the temporary name, so that path is logged and an
// exception is thrown instead of returning a result.
_xxx____xx_x__xx_x_x__x_.__xxx_x_xx__xxxxxx_(WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__
._xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(
____xxx__xxx__x_xxx_xx__("}# <2:E\u0018\u001CZóíá÷ðÁ\u008BÐË¡®\u00A0õº\u008C\u0086\u0095\u009Dr'u%a\u0003HP[Tf9;{\r\u001B\u0019\u0010\u0017ëíÿºÇÇÃÒØ¶ë¼¸\u008D\u0082", "ØVÙ21Tz¾uI`\u009E"),
new object[] { temp_folder_path }), 1515);
throw new System.Exception(__xx___xx_xx_xx__xxx___x);
}
return false;
}
}
}
