/*
 * Brain-level operations are gathered here: login, locating and clearing a sandbox folder,
 * importing files, listing entries, saving items as JSON attachments, recycling and processing
 * thoughts, asking a question dialog and building an ordered crumb list. Most methods call static
 * members of one logic class, passing the same shared identifier field, and cast the result to
 * LogicResponse to check Succeeded() before touching its data. Folder lookup goes through
 * GetOrCreateDir, which matches an attachment by exact Location. ImportIntoLocation uses an empty
 * lookup result to choose between creating a new thought and reading the named file.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_._x_xx__x__xx___x_x_x_xx_;
using WelreLio._xx_xx_x__xx______x____x._x__x_x_x_x__xxxx____x__;

namespace WelreLio._xx_xx_x__xx______x____x {
	public partial class __x_xx____x_xxx__xx_x_xx {
	    /// <summary>
	    /// Forwards to EncodedStringTable.Decode with the given text and key; every non-empty
	    /// message literal in this class passes through it.
	    /// </summary>
	    private static string ___x__xx_x_x_x_x___x___x(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);

		/// <summary>
		/// On a failed response nothing happens and no exception is raised. On success, a non-empty
		/// returned String is passed on first, and only then is the follow-up call made with true.
		/// </summary>
		public void Login(Guid brainId, string password) {
			var r = _xxxx_xx___x_xxxx___x___._xx_xxx__xx_x___xx___xx_(_x_x___xx__x__x__xxx__x.___xxx_xx_______xx___x__, brainId, password);
			if(((LogicResponse<__x__xxx___x_xxxx__x_xxx>)r).Succeeded()) {
				if(!String.IsNullOrEmpty(r.String)) __x_x__x_x_xxx_x_x_xx_x_.__xx___x_xxxxxxx_xxxxx__.______xx_____x_xxx(r.String);
				__xx_xxx_x_____x_xxx_xx_(true);
			}
		}
		public string SandboxPath() {
			// Can return null, because GetOrCreateDir yields default when the location has no
			// matching attachment.
			return GetOrCreateDir(_x__xx_x_x_x_xxx_x______.__xxxx_x_x__x_________);
		}
		public string BrainParentFolder() {
			// Takes the folder path obtained for the shared identifier and returns the full path
			// of its parent directory.
			return Directory.GetParent(_xx_x____xx__x__x___x___.____x_x_xx_xxxx_x_x_.__x__xxxx__xxx__xxxxx__x(_x_x___xx__x__x__xxx__x.___xxx_xx_______xx___x__)).FullName;
		}
		public void ClearSandbox() {
			// Attachments are removed before the follow-up call, so that call runs only after they
			// are gone.
			RemoveAttachments(_x__xx_x_x_x_xxx_x______.__xxxx_x_x__x_________);
			_xxx_x__xx_x___xxxx_xxx_._x___x_xxxx___x_xxxxx_();
		}
		public void ImportIntoSandbox(string fileName) {
			ImportIntoLocation(fileName, _x__xx_x_x_x_xxx_x______.__xxxx_x_x__x_________);
			_xxx_x__xx_x___xxxx_xxx_._x___x_xxxx___x_xxxxx_();
		}
		/// <summary>
		/// Despite its name, the shown code only looks things up and creates nothing. It returns
		/// default when the guard flag is set, when the request fails, or when no attachment's
		/// Location equals path. Otherwise it returns the path derived from the first match.
		/// </summary>
		string GetOrCreateDir(string path) {
			if(!_x_x___xx__x__x__xxx__x.___x_x___xxx_x_xx_____x_) {
				var response = _xxxx_xx___x_xxxx___x___.__x__x__xxxx___xxxxxxx__(_x_x___xx__x__x__xxx__x.___xxx_xx_______xx___x__, _x_x___xx__x__x__xxx__x.___xxx_xx_______xx___x__, _x__xx_x_x_x_xxx_x______._x__x_x__x___x__xxxx___.Internal);
				if(((LogicResponse<__xx_xxxxx_x___x_xx__x__>)response).Succeeded()) {
					// Uses exact, case-sensitive string equality. With duplicate locations, only
					// the first attachment counts.
					var attachment = response.Data.Attachments.FirstOrDefault((a) => a.Location == path);
					if(attachment is null) return default;
					return _xx_x____xx__x__x___x___.____x_x_xx_xxxx_x_x_.__xx_xxxxx__xxxx________(attachment);
				}
			}
			return default;
		}
		/// <summary>
		/// Each attachment whose Location equals location has its thought recycled permanently, and
		/// then the path derived from it goes through RemoveClient.
		/// </summary>
		void RemoveAttachments(string location) {
			var response = _xxxx_xx___x_xxxx___x___.__x__x__xxxx___xxxxxxx__(_x_x___xx__x__x__xxx__x.___xxx_xx_______xx___x__, _x_x___xx__x__x__xxx__x.___xxx_xx_______xx___x__, _x__xx_x_x_x_xxx_x______._x__x_x__x___x__xxxx___.Internal);
			if(((LogicResponse<__xx_xxxxx_x___x_xx__x__>)response).Succeeded()) {
				foreach(var attachment in response.Data.Attachments.Where((a) => a.Location == location)) {
					RecycleThought(((__xxx__xx_xxxxxxxxx_____)attachment).Id, true);
					var path = _xx_x____xx__x__x___x___.____x_x_xx_xxxx_x_x_.__xx_xxxxx__xxxx________(attachment);
					RemoveClient(path);
				}
			}
		}
		private void RemoveClient(string name) {
			__x_x__x_x_xxx_x_x_xx_x_.__xx___x_xxxxxxx_xxxxx__.______xx_____x_xxx(name);
			// The second call receives the same name together with a null string.
			Ixlerio._x_x_xx__x__x_xxxxx___._x_x_xx__xx_xxxxx_x_xxxx.__xx__xxxxxxxx__xxxxx._x___xx_x_xx_x_x_x_x_x__(name, default(string));
		}
		private void ImportIntoLocation(string title, string parent) {
			// A null or empty lookup result means the parent has no folder yet. In that case a
			// thought titled after the file is created with Create mode and Blue colour, and the
			// file itself is never opened.
			if(String.IsNullOrEmpty(GetOrCreateDir(parent))) {
				var thought = new _x__x_x__x____x___xxx___(new string[] { title }, ___x__x_x__x__xxxx_xx_x(_x__xx__x__x_x___xx_x___.Create, new string[] { title }),
					____x___xx__xxx_x__xxx._xxx__x___xx_x_________, _xxx_xxx_xx_xxxxxx____x, _x_xx_x___x_x_xx_x_x_x,
					() => new _x___x_x_x_____xxx_x___(____x_xxxx_____xxx_xxxx_, _x__xx_x_x_x_xxx_x______._x__x_x__x___x__xxxx___.Internal),
					___xxxxx_xx___x__xx___xx.______xxx_x_x_xx_xxxxxx_.Blue, null, false);
				// Single() throws unless that collection holds exactly one element; both
				// properties are set to the parent location.
				thought._xxxxx_____xxx_x_x_xxx_x.Single()._x_xx___xx__x____x_x__ = parent;
				thought._xxxxx_____xxx_x_x_xxx_x.Single()._xx___xxx_xxx_xx__ = parent;
				______xxxx_x___x_x_xx_x_(thought);
			}
			else using(var s = File.OpenRead(title)) {
				if(parent == _x__xx_x_x_x_xxx_x______.______x_xx___x__xx__) {
					_xxxx_xx___x_xxxx___x___._xxxx_x_____xx___xx__xxx(_x_x___xx__x__x__xxx__x.___xxx_xx_______xx___x__, s);
					// Combines the shared identifier's folder with the parent name and hands the
					// result to RemoveClient.
					var _newLocation = Path.Combine(_xx_x____xx__x__x___x___.____x_x_xx_xxxx_x_x_.__x__xxxx__xxx__xxxxx__x(_x_x___xx__x__x__xxx__x.___xxx_xx_______xx___x__), parent);
					RemoveClient(_newLocation);
				}
				else if(parent == _x__xx_x_x_x_xxx_x______.__xxxx_x_x__x_________) {
					_xxxx_xx___x_xxxx___x___.__x_x______xx__xxx_x_xxx(_x_x___xx__x__x__xxx__x.___xxx_xx_______xx___x__, s);
				}
				else throw new Exception(___x__xx_x_x_x_x___x___x("äÖÚ¾½±¸\u0096\u008C\u0094×\u0098oaqPGP", "Æ\u000CÇ\u0017â8¿©\u0018"));
			}
		}
		public ____xx_xxxx___x_x___x_x GetEntries() {
			// Callers get either the successful response or a new one built from an empty list.
			var response = _xxxx_xx___x_xxxx___x___._x__x_____x__xxx___x__xx(_x_x___xx__x__x__xxx__x.___xxx_xx_______xx___x__);
			if(((LogicResponse<____xx_xxxx___x_x___x_x>)response).Succeeded()) {
				return response;
			}
			return ____xx_xxxx___x_x___x_x._xxx__x_____xx______xx_x(new List<_x__xx___xxxxx_x_____x__>());
		}
		/// <summary>
		/// Serializes item as JSON into a temp file, describes it as an Internal attachment of type
		/// Json, and uploads it in Replace mode. On success it records an Added change and returns
		/// a wrapper built from the first returned attachment and its path. On failure it returns
		/// null.
		/// </summary>
		public _xxxxxx_xx_xxx_xx___x_xx SaveAsAttachment(_xxx_xx_xxxxx_x_xxxxx_x_ item) {
			var tempPath = _xxx_xxx_xx_xxxxxx____x.__x_xx__xx__x_x___x_x_();
			// The writer is disposed before FileInfo is read, so Length and LastWriteTimeUtc
			// describe the flushed content.
			using(var writer = new StreamWriter(tempPath, false)) {
				writer.Write(JsonConvert.SerializeObject(item));
			}
			var file = new FileInfo(tempPath);
			var attachment = new _x__xx_x_x_x_xxx_x______(_x_x___xx__x__x__xxx__x.___xxx_xx_______xx___x__, ____x_xxxx_____xxx_xxxx_, _x__xx_x_x_x_xxx_x______._x__x_x__x___x__xxxx___.Internal,
				item.Name, "", file.Length, file.LastWriteTimeUtc, _x_xx__x___x_x_x_x____x_.Json, 0d);
			// Location is a fixed prefix followed by the attachment's Id as text, so each
			// attachment gets its own location.
			attachment.Location = _x___xx_x__xxx__xxxxxx.__xx_____x_xx_____xx + ((__xxx__xx_xxxxxxxxx_____)attachment).Id.ToString();
			using(var stream = File.OpenRead(tempPath)) {
				var response = _xxxx_xx___x_xxxx___x___.___x_x__xxxxxx_xxxxxxx_x(_x_x___xx__x__x__xxx__x.___xxx_xx_______xx___x__, attachment, true, _x__xx__x__x_x___xx_x___.Replace, stream, tempPath);
				if(((LogicResponse<__xx_xxxxx_x___x_xx__x__>)response).Succeeded()) {
					_x_xx_x___x_x_xx_x_x_x._xxx______xxx_____xxxxx_(_x__x_xx___xx_xxx_xx__xx._xxx_xxxxxxx_x_x_____x_(
						_x___xx__x_____x__xxxxxx.GetText(___x__xx_x_x_x_x___x___x("ï¡»½«\u0094É½\u0094\u008AaH}wFN\\X]7#>6", ""), 0, false),
						____x_xxxx_____xxx_xxxx_, _x_x___xx__x__x__xxx__x._x_x_x__x_xx____xx__xxx_,
						_x__x_xx___xx_xxx_xx__xx._x_xx_xxxxx_x_x__x_____x.Added, _x_x___xxxx__xx____xx_x_.None));
					// Index 0 requires the successful response to carry at least one attachment;
					// an empty list would throw here.
					var path = _xx_x____xx__x__x___x___.____x_x_xx_xxxx_x_x_.__xx_xxxxx__xxxx________(response.Data.Attachments[0]);
					return new _xxxxxx_xx_xxx_xx___x_xx(response.Data.Attachments[0], path);
				}
				return null;
			}
		}
		public _xxxxxx_xx_xxx_xx___x_xx[] GetJsonAttachments() {
			// Fetches the Internal items with both flags false and keeps only those whose type is
			// Json.
			return _x__xx_xx_x_xx__xxxxx_(____x_xxxx_____xxx_xxxx_, _x__xx_x_x_x_xxx_x______._x__x_x__x___x__xxxx___.Internal, false, false).Item.ToArray().Where((a) => a._xxxx_x____xxxx__x___xx == _x_xx__x___x_x_x_x____x_.Json).ToArray();
		}
		public __xx_xxxxx_x___x_xx__x__ RecycleThought(Guid thoughtId, bool permanently) {
			// The using scope opened with null is disposed after the logic call returns or throws;
			// ProcessThoughts follows the same pattern.
			using(_x__xxx_____x_xxx__xx__x._xx___x_x__xxx_xx_x__(null)) return _xxxx_xx___x_xxxx___x___._x___x__xxx__x_x_xx___xx(_x_x___xx__x__x__xxx__x.___xxx_xx_______xx___x__, thoughtId, permanently);
		}
		public __xx_xxxxx_x___x_xx__x__ ProcessThoughts(List<Guid> selectedIds, bool overlay, Action<int> progress) {
			using(_x__xxx_____x_xxx__xx__x._xx___x_x__xxx_xx_x__(null)) return _xxxx_xx___x_xxxx___x___._xx___xx_____x__xxx_x_x_(_x_x___xx__x__x__xxx__x.___xxx_xx_______xx___x__, selectedIds, overlay, progress);
		}
		public __xx_xxxxx_x___x_xx__x__ AskDialog(Guid parentID, _x__xx_x_x_x_xxx_x______._x__x_x__x___x__xxxx___ type, string title, string content) {
			var thoughtType = __xx__x__xxx__xxxx_.Question_With_Answers;
			var w = _xxxx_xx___x_xxxx___x___._xxx____xx_xxxxxxx__xx__(____x_xxxx_____xxx_xxxx_, type, parentID, title, content,
				thoughtType, false, false, ___xxxxx_xx___x__xx___xx.______xxx_x_x_xx_xxxxxx_.None);
			// Success requires both Succeeded() and a non-null result item, which is then wrapped
			// as a successful response.
			if(((LogicResponse<_xx_x_xxxxxx_xxxx_x___x>)w).Succeeded() && !(w.Data._x__xxxxx__x_x_x_x___xxx is null)) return __xx_xxxxx_x___x_xx__x__._____xxxxxxxxxxx___x____(w.Data._x__xxxxx__x_x_x_x___xxx);
			// This check runs whenever the first one fails. A true flag on non-null Data selects
			// this error, and every other case, including null Data, falls through to the last
			// error.
			if(!(w.Data is null) && w.Data._x_xx__xx_x__x_x_____xx_) return LogicResponse<__xx_xxxxx_x___x_xx__x__>.CreateErrorResponse(new string[] { ___x__xx_x_x_x_x___x___x("ìÀÏ£ª¸º»\u008B\u0098Ó\u009Bn{uvz\\\u000CVB(;;%", "¿áò\u0019SÎð\u001A\u0013ê»\u000B~") });
			return LogicResponse<__xx_xxxxx_x___x_xx__x__>.CreateErrorResponse(new string[] { ___x__xx_x_x_x_x___x___x("ºeb~|D\u0007ZZ\u001C 849+\u0003M\u0015[ììç·ÿÑØÒÙ©¥ª¸©", "¦àÍ§ëAq°à\u0007ãa") });
		}
		public List<__xx_xxxxxxxxx_xxxx_xxxx> GetCrumbs() {
			// Assigning to the discard evaluates the getter only for its effects before the ids
			// are read.
			_ = __xxxx__xx___xx__x__xx_x;
			var ids = _x_xx_x___xxxx_x_xx_x__.__xx_xx__xxx_x____xx_x_x();
			var response = _xx_xx__x_xxxx__x____xx(ids, _x_x___xx__x_xxx____x_x_);
			if(((LogicResponse<__x_xx__xx_xxx____x___>)response).Succeeded()) {
				// Sorts by position in ids. For example, with ids [B, A], thoughts [A, B] become
				// [B, A]. A thought whose Id is absent gets IndexOf -1 and sorts first, and
				// OrderBy keeps ties in their original order.
				var w = response.Thoughts.OrderBy(item => ids.IndexOf(((__xxx__xx_xxxxxxxxx_____)item).Id)).ToList();
				_x__xxx_x____x_____xx___(w);
				return w;
			}
			// A failed fetch yields a fresh empty list rather than null.
			return new List<__xx_xxxxxxxxx_xxxx_xxxx>();
		}
	}
}
