/*
 * Saves stored items to disk, either one at a time to a given path or as a batch into a folder,
 * and works on attachment files. Both save paths accept only File and FileThought items and
 * require the source check to return Self. When the target path already exists, they ask the user
 * to cancel, keep both or replace. The batch path fills id-keyed lists and dictionaries and hands
 * them to one bulk save call. A repair routine prepends a fixed byte sequence to each attachment
 * file whose first byte differs from it, then records the file's new write time and length.
 */
using System;
using System.Collections.Generic;
using System.IO;
using WelreLio.___xx_x_x_x_x__xx____x__;
using WelreLio.___xx_x_x_x_x__xx____x__.__xxx__xxx_x__xx;
using WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_;
using WelreLio.___xx_x_x_x_x__xx____x__._x_xx__xx__x___x___x_x_;
using WelreLio._xxxxxx__xx__xx_xxxxxx;
using WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__;

namespace WelreLio._x______xxxx_x_x__x_xx_ {
	public partial class _x___xx_x__xx__x_xx_xx {

		/// <summary>
		/// Forwards the source id and type with a fixed third argument; both save methods call it
		/// after a FileThought item has been handled.
		/// </summary>
		public void _x_xx__x_______x_x__xx(Guid sourceId, __xx__xxx_xx___xxxxx___x.__x________x__xxxxx____ sourceType) {
			__xx_x_x_xxxxxxxxxxx_x_._x_xxx__x_x_x___xxx(sourceId,sourceType,_xxxxx__x__x_x___xxx_x._x_x____x__x__xx_x__xxx_);
		}

		public _xx_x_xxxx__xx_____x___<String> _x_x_xx_____xx__xxx_x__x(__xx__xxx_xx___xxxxx___x item,String targetPath,____x_xx_x__x_xxxx__x_xx options) {

			// The using scope covers the whole single-item operation, so it is disposed on every
			// early return as well as on success.
			using(___x____xx__xxx__xx__x._xxx_xx_x_x_xx_xx_x(null)) {

				string fileName;

				if( item.Type==_xx_xx__xxxxx_x_xxxxx_x.File ||
					item.Type==_xx_xx__xxxxx_x_xxxxx_x.FileThought) {

					string sourceName = ___x_x_x_x__xxxxx_xx___x.__xx___xx__x___xx_x__xx.___x_xx__xx_xx__xxx___(item);

					// Only File and FileThought items get this source check; any other type is
					// rejected at the final else branch instead.
					if(___x_x_xx____x_xx_xxxx_x(sourceName, true, true) != ___xx_x_x_____x_x_x_x_xx.Self) {
						return ___xxx__xxx_x__xxx_x_xxx<_xx_x_xxxx__xx_____x___<String>>.__xxx___xx_x_xx_xxx_x((List<String>)null);
					}
				}

				// Both a file and a directory at the target path count as a collision, so the
				// prompt appears in either case.
				if(File.Exists(targetPath) || Directory.Exists(targetPath)) {

					String title = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_xx___xx__xx__xx_x_x_xxx("J|}OEV\u0016y/!1\u001E\u001A\0\u0003\u0003=êâõöÈËÛ\u0098é\u00AD¿¾¼", "NÉU\u00A0Çæ\u0013§\u0007¦§\u0002\u00074òæ\u00AD"),0,false);
					String message = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_xx___xx__xx__xx_x_x_xxx("", ""),new String[] { item.Name });
					String optionReplace = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_xx___xx__xx__xx_x_x_xxx("\u0089½º\u008E\u0086\u0097Ù¸oaq^Z@CC}*\"56\u0008\u000B\u001BX/áûþøÃÂ", "8ZYá>EólÊ/å¥És"),0,false);
					String optionCancel = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_xx___xx__xx__xx_x_x_xxx("rT%'=>N!\u0007\u0019\u0019ÆòøëëåÂÚÝ®\u00A0³£ð¶\u0098\u009C\u008A", "¤\u0084'å5\""),0,false);
					String optionKeepBoth = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_xx___xx__xx__xx_x_x_xxx("", "Í\u0019l6%î\u0011óö+Êî"),0,false);

					// The choice is matched by comparing the returned label against the localized
					// option strings, in the order cancel, keep both, replace.
					String choice = _xxx_____xx__xx._x__x___x_xx_xxx__x__x_(title,message,new String[] { optionCancel, optionKeepBoth, optionReplace });

					if(choice==optionReplace) {
						bool deleted;
						// A File target goes through one delete helper, and a FileThought target
						// goes through the other with a true flag; a false result from either
						// returns an error built around targetPath.
						if(item.Type==_xx_xx__xxxxx_x_xxxxx_x.File) {
							deleted = DatabaseFolderHelpers._xxxx_x__x__x___xxxx___x(targetPath);
						}else {
							deleted = DatabaseFolderHelpers._xxxx_____x_x__x______x(targetPath, true);
						}
						if(!deleted) {
							return ___xxx__xxx_x__xxx_x_xxx<_xx_x_xxxx__xx_____x___<String>>.__xxx___xx_x_xx_xxx_x(new String[] { _xx___xx__xx__xx_x_x_xxx("", "Cñ¹«ÈéÚê\u0092²\u0091") + targetPath + _xx___xx__xx__xx_x_x_xxx(".", "") });
						}
					}else if(choice==optionKeepBoth) {
						// Keep both swaps targetPath for the helper's result, and that new path is
						// what gets written and returned at the end.
						targetPath=DatabaseFolderHelpers._xx__x___xx__xxxx_xxxx_x(targetPath);
					}else {
						// Cancel, or any answer that matches neither replace nor keep both, ends
						// the call with an empty string as the value rather than with errors.
						return _xx_x_xxxx__xx_____x___<String>.______belretec_("");
					}
				}


				// The file name comes from a different helper than sourceName above, so the name
				// written and the name checked are produced separately.
				fileName = _xxxxx__x__x_x___xxx_x._xx_xxxxxx__x____x____x_.___x_xx__xx_xx__xxx___(item);

				if(item.Type == _xx_xx__xxxxx_x_xxxxx_x.File || item.Type == _xx_xx__xxxxx_x_xxxxx_x.FileThought) {
					// The cast is needed to read Id and is reached only for File and FileThought
					// items.
					_xxx__xxx___xxx__xxxxx_._xxx_xx_xx_xxx_xx_x_(____xxxx_x_xx_x__x____,((_xx__xx_xxxxx___xxxx_x) item).Id,fileName,targetPath,options);

					if(item.Type==_xx_xx__xxxxx_x_xxxxx_x.FileThought) {

						_x_xx__x_______x_x__xx(item.SourceId,item.SourceType);
					}
				}else {
					return ___xxx__xxx_x__xxx_x_xxx<_xx_x_xxxx__xx_____x___<String>>.__xxx___xx_x_xx_xxx_x(new String[] { string.Format(_xx___xx__xx__xx_x_x_xxx("", "ò,;OE³pwJ©¦Ä"),item.Type) });
				}


				return _xx_x_xxxx__xx_____x___<String>.______belretec_(targetPath);
			}
		}

		/// <summary>
		/// Per-item problems are collected in result.Errors, and a cancel or a failed delete skips
		/// only that item. Eligible items are then saved together in one call after the loop.
		/// </summary>
		public _xx_x_xxxx__xx_____x___<String> _x__x__x_x____xxxxx_xx__(List<__xx__xxx_xx___xxxxx___x> items,String folder,____x_xx_x__x_xxxx__x_xx options,Action<int> progress) {
			_xx_x_xxxx__xx_____x___<String> result = new _xx_x_xxxx__xx_____x___<String>();
			List<Guid> thoughtIds = new List<Guid>();
			// paths and names are keyed by item Id, so Dictionary.Add throws ArgumentException if
			// two eligible items share an Id.
			Dictionary<Guid,String> paths = new Dictionary<Guid,String>();
			Dictionary<Guid,String> names = new Dictionary<Guid,String>();

			foreach(__xx__xxx_xx___xxxxx___x item in items) {

				// The target is the folder joined with the item name, e.g. folder "out" and name
				// "a.txt" give "out\a.txt"; Path.Combine returns the name alone if the name is
				// rooted.
				String target = Path.Combine(folder,item.Name);

				Boolean canSave = true;

				if(item.Type == _xx_xx__xxxxx_x_xxxxx_x.File || item.Type == _xx_xx__xxxxx_x_xxxxx_x.FileThought) {
					string sourceName = ___x_x_x_x__xxxxx_xx___x.__xx___xx__x___xx_x__xx.___x_xx__xx_xx__xxx___(item);

					if(___x_x_xx____x_xx_xxxx_x(sourceName, true, true) != ___xx_x_x_____x_x_x_x_xx.Self) {
						result.Errors.Add(_xx___xx__xx__xx_x_x_xxx("", "¬$\u0096sV+") + sourceName);
						canSave = false;
					}
				}


				if(File.Exists(target) || Directory.Exists(target)) {
					String title = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_xx___xx__xx__xx_x_x_xxx("", ""),0,false);
					String message = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_xx___xx__xx__xx_x_x_xxx("ú¬\u00AD¿µ\u0086Æ©\u009F\u0091`IksR\\lYS\"';:\u0014I:\u0010\u0004÷", ""),new String[] { item.Name });
					String optionReplace = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_xx___xx__xx__xx_x_x_xxx("qU\"&>?q \u0004\u0018\u001EÇñùäêæÃÝÜ\u00AD¡¬¢ó¶\u008E\u0082\u0095`kj", "-«\u007FÜj)ö+êF÷T0Ç"),0,false);
					String optionCancel = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_xx___xx__xx__xx_x_x_xxx("ó×¤\u00A0¼½Ï®\u0086\u009A\u0098@tziUk@X[(\"1-N4\u0005\u001C\u000C", "¶¦Ñ\u00887\u001E\"B"),0,false);
					String optionKeepBoth = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_xx___xx__xx__xx_x_x_xxx("", "³\u008CF\u0086\r5"),0,false);


					String choice = _xxx_____xx__xx._x__x___x_xx_xxx__x__x_(title,message,new String[] { optionCancel, optionKeepBoth, optionReplace });

					if(choice == optionReplace) {
						bool deleted;
						if(item.Type == _xx_xx__xxxxx_x_xxxxx_x.File) {
							deleted = DatabaseFolderHelpers._xxxx_x__x__x___xxxx___x(target);
						}else {
							deleted = DatabaseFolderHelpers._xxxx_____x_x__x______x(target, true);
						}
						if(!deleted) {
							_x_xx_xx__xxx__x_x_xx_x_._xxxxxx_xxx____________x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(_xx___xx__xx__xx_x_x_xxx("Òùñ\u0081Ù\u0094É§¹¼¶½\u0080Ì\u0096\u0082kzd~pB\u000CRN5),>0\u0001\u0005\u0006Y", "") + target + _xx___xx__xx__xx_x_x_xxx("\u0090", "ÏhÂÃ¹fÊûpc")),1450);
							// A failed delete is logged with code 1450 and the item is skipped
							// without adding to result.Errors.
							continue;
						}
					}else if(choice == optionKeepBoth) {
						target=DatabaseFolderHelpers._xx__x___xx__xxxx_xxxx_x(target);
					}else {
						// Unlike the single-item method, cancel here skips only the current item
						// and the loop goes on with the rest.
						continue;
					}					
				}

				if(item.Type!=_xx_xx__xxxxx_x_xxxxx_x.File && item.Type!=_xx_xx__xxxxx_x_xxxxx_x.FileThought) {
					result.Errors.Add(_xx___xx__xx__xx_x_x_xxx("ùÙÈ¤\u00A0º¾Á\u0089\u009B\u0082\u009Cfd~\u007FO\\\u000FBD4.hy", "") + string.Format("{0}",item.Type));
				}else if(canSave) {
					thoughtIds.Add(((_xx__xx_xxxxx___xxxx_x) item).Id);
					paths.Add(((_xx__xx_xxxxx___xxxx_x) item).Id,target);
					names.Add(((_xx__xx_xxxxx___xxxx_x) item).Id,_xxxxx__x__x_x___xxx_x._xx_xxxxxx__x____x____x_.___x_xx__xx_xx__xxx___(item));
				}
			}

			using(___x____xx__xxx__xx__x._xxx_xx_x_x_xx_xx_x(null)) {
				// One bulk save receives the parallel id list and the path and name dictionaries,
				// plus the caller's progress callback, inside the same kind of scope as the
				// single-item method.
				_x_xx______x_xx_xx_x_x__ saveResult = _xxx__xxx___xxx__xxxxx_.__xxx__xx_xx___x__x___xx(____xxxx_x_xx_x__x____,thoughtIds,paths,names,options,true,progress);

				if(saveResult.__xxx_x_xx_xx__x_xx_xxx_()) {
					// Only the first error from the bulk save is formatted into the localized
					// message.
					result.Errors.AddRange(___xxx__xxx_x__xxx_x_xxx<_xx_x_xxxx__xx_____x___<String>>.__xxx___xx_x_xx_xxx_x(new String[] { string.Format(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_xx___xx__xx__xx_x_x_xxx("\u0089¡¨\u008E\u009AÁ£\u0093`tc\u007FB\\JRx69=+", "c0sÅzè"),0,false),saveResult.Errors[0]) }).Errors);
				}


				// The follow-up runs over the full input list after the bulk save, calling the
				// source step for each FileThought entry.
				foreach(__xx__xxx_xx___xxxxx___x entry in items) {
					if(entry.Type==_xx_xx__xxxxx_x_xxxxx_x.FileThought) {
						_x_xx__x_______x_x__xx (entry.SourceId,entry.SourceType);
					}
				}

				return _xx_x_xxxx__xx_____x___<String>.______belretec_(folder);
			}			
		}

		/// <summary>
		/// Replaces every occurrence of the placeholder in text with value, then optionally passes
		/// the result through the escape helper; substitution happens before escaping.
		/// </summary>
		public static String ____x__xx_x_xx_x_xxxxx(String text,String value,Boolean reserved,Boolean escape) {
			text = text.Replace(__xx__xxx_xx___xxxxx___x._xx_xxxx__xx_xx__x___x_,value);
			if(escape) {
				text = _xx_xxxx_x____xxx___xx__._xx____x_x_x__xx___x_x__ (text);
			}
			return text;
		}

		/// <summary>
		/// A Binding entity passes its own id, and a Link entity is resolved so that both endpoint
		/// thought ids are passed together. A Link that cannot be resolved is logged with code
		/// 1508, and other entity kinds are ignored.
		/// </summary>
		public void __xxx___x____xxx_xxxx__(ISearchableEntity entity) {
			if(entity.SearchableEntityType == _x_x_xx_xx__x_x_x____x__.Binding) {
				__x__x_x__x_xxxxx_x__x.___xxx_xx__xx_____xxx_x(new Guid[] {entity.Id}, false, true);
			}else if(entity.SearchableEntityType==_x_x_xx_xx__x_x_x____x__.Link) {
				_x___________x_x__x__xxx link = _x_x_xx____xx__xxx_xxxxx (entity.Id).Link;
				if(!(link is null)) {
					__x__x_x__x_xxxxx_x__x.___xxx_xx__xx_____xxx_x(new Guid[] { link.ThoughtIdA, link.ThoughtIdB }, false, true);
				}else {
					_x_xx_xx__xxx__x_x_xx_x_._x___x_x_xxx_xxx_xxx_x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(_xx___xx__xx__xx_x_x_xxx("", "NØHû¨\u0085T") + string.Format("{0}",entity.Id)),1508);
				}
			}
		}

		/// <summary>
		/// Both counts start at zero and stay zero if the attachment lookup fails; attachmentCount
		/// is the number fetched, and repairedCount counts files that had the header written.
		/// </summary>
		public void ___x__x__xx_xxxx__x__(out Int32 attachmentCount,out Int32 repairedCount) {

			attachmentCount = 0;
			repairedCount = 0;

			_xx_x_xxxx__xx_____x___<List<___xxxxxxxxxxx_xxxxx>> attachments = __x____x_xx__x______x_xx();

			if(attachments._x_x__xx_____x__x__x_x__()) {

				attachmentCount = attachments.Item.Count;

				foreach(___xxxxxxxxxxx_xxxxx attachment in attachments.Item) {
					String path = attachment.________x________xxx_xx;

					if(File.Exists(path)) {
						try {
							// ReadByte returns -1 for an empty file, which never equals a byte
							// value, so an empty file also gets the header. The check assumes the
							// header array has at least one byte.
							int firstByte = 0;
							using(FileStream readStream = new FileStream(path,FileMode.Open)) {
								firstByte = readStream.ReadByte();
							}

							if(firstByte!=__x_x__xxx__x_xxx_xx[0]) {
								// The whole content is read before reopening, because
								// FileMode.Open writes from offset zero. Writing the header and
								// then the content makes the file grow by the header length, e.g.
								// 10 bytes plus a 4-byte header gives 14.
								byte[] content = File.ReadAllBytes(path);
								using(FileStream writeStream = new FileStream(path,FileMode.Open)) {
									writeStream.Write(__x_x__xxx__x_xxx_xx,0,__x_x__xxx__x_xxx_xx.Length);
									writeStream.Write(content,0,content.Length);
								}

								repairedCount = repairedCount + 1;

								// FileInfo is created after writing, so the stored record gets the
								// updated write time and length.
								FileInfo info = new FileInfo(path);

								_xxx__xxx___xxx__xxxxx_._xxx__xx_x___xxxx___x__x(____xxxx_x_xx_x__x____,attachment._xxxx_x_xxx_x_x____xx__x,info.LastWriteTimeUtc,info.Length);
							}

						}catch(Exception ex) {
							// Any failure on one file is logged with code 1541 and the loop
							// continues with the next attachment.
							_x_xx_xx__xxx__x_x_xx_x_._xxxxxx_xxx____________x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(_xx___xx__xx__xx_x_x_xxx("nN_Q!/r-\u000FG\u000F\u0011\u0018£ÈÞÕ¿ÒÂ\u0094Ý«¥µ÷¿\u0091Ì", "ÏÇß°n\u0083*") + path + _xx___xx__xx__xx_x_x_xxx("B\r\u0005\u0012^ñã³", "üjq\u0089U¼\u009Aí{") + ex.Message),1541);
						}
					}

				}
			}
		}

		/// <summary>
		/// Asks for File-type entries using the folder the helper derives for Binding, then wraps
		/// the raw result into a typed list result.
		/// </summary>
		public _xx_x_xxxx__xx_____x___<List<___xxxxxxxxxxx_xxxxx>> __x____x_xx__x______x_xx() {
			_x_xx______x_xx_xx_x_x__ attachments = _xxx__xxx___xxx__xxxxx_._xxxxxxxxxxx____xx_x__(____xxxx_x_xx_x__x____,_xx_xx__xxxxx_x_xxxxx_x.File,DatabaseFolderHelpers.__x_x__x______________(__x_xx_xxx_xxx_xxx__xx_x.Binding));
			return _xx__xxx_x__xxxxx_xxx_x(attachments);
		}
	}
}
