/*
 * Builds the attachment list for a set of locations. The constructor first checks Move entries in
 * turn; at the first file or directory that fails its access or size check, it warns the user,
 * downgrades that entry to Copy and stops checking. It then creates one item per location and
 * expands each valid non-Link directory breadth-first into nested file and subdirectory items.
 * Validity and problems are read back across all items.
 */
using Ixlerio;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using WelreLio.__xxx__x_x_xxx__xx_xx_xx._x_xxxx_xxx_xx_x____xxxx_____;
using WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_;
using AttachmentAction = WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x___x_xx_x___xxxx__x__x;
using AttachmentKind = WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._____xx_xxx___x__x___xxx;
using AttachmentStorage = WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x_xx_x_xx___x_xx_x__x_.___x__xx____xx_xxxxxx__;
using AccessResult = WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xx_____x_xxx___xx;
using FileSizePolicy = WelreLio._x__xx_xxx___x_xxxxx__xx.____x____x___xx_x_____x_.___xxxxxxx_xxxxxx_xx_x_x;
using MessageService = WelreLio._x__xx_xxx___x_xxxxx__xx._x_xx_xxxx____xx___xx__x;

namespace WelreLio.Client.Attachments
{
	public sealed class AttachmentSet
	{
		public IReadOnlyCollection<AttachmentItem> Items
		{
			// Returns a read-only view over the live list, not a copy.
			get { return this._items.AsReadOnly(); }
		}
		
		private readonly List<AttachmentItem> _items;

		public Dictionary<string, AttachmentAction> Locations { get; private set; }

		public AttachmentOwner Owner { get; private set; }

		private static readonly ILogger Log = __x__x____x_x__x__x_xx_x.GetLogger(AttachmentSet.Unscramble("ÃöÀîÁÛ¨¦á\u0095²\u0096\u008EÜ¸u|nuuIN\\M\u00035+4(\n\u0005\u001F7\u000FãÿõïËÆÞðÌª¹£", ""));

		public bool IsReadOnly { get; private set; }

		public bool AllValid
		{
			get
			{
				// True for an empty set; a single invalid item, nested or top-level, makes it
				// false.
				return this._items.Where(_ => !_.IsValid).Count() == 0;
			}
		}

		public IEnumerable<AttachmentProblem> Problems
		{
			get
			{
				return this._items.SelectMany(_ => _.Problems);
			}
		}

		public AttachmentStorage Storage { get; private set; }

		public AttachmentSet
		(
			IEnumerable<string> locations,
			Dictionary<string, AttachmentAction> actions,
			AttachmentOwner owner,
			FileSizePolicy sizePolicy,
			MessageService messages,
			Func<IAttachmentDestination> destinationFactory,
			AttachmentStorage storage = AttachmentStorage.PeekOrDropbox,
			string nameOverride = null,
			bool readOnly = false
		)
		{
			this._items = new List<AttachmentItem>();
			this.Locations = actions;
			this.Owner = owner;
			this.Storage = storage;
			this.IsReadOnly = readOnly;

			string udle_dir_size = null;

			// ToList snapshots the Move keys so the loop can rewrite Locations entries while it
			// runs.
			foreach (var udle in this.Locations
				.Where(_ => _.Value == AttachmentAction.Move)
				.Select(_ => _.Key)
				.ToList()
			)
			{
				if (System.IO.File.Exists(udle))
				{
					// The read-only bit is cleared before the access check and stays cleared even
					// when the check fails.
					AttachmentSet.RemoveReadOnlyAttribute(udle);

					// A passing file keeps Move and the loop continues. A failing one becomes
					// Copy, and the break ends all further Move checks.
					if (WelreLio._x__xx_xxx___x_xxxxx__xx.____x___x_x_xxxxxx_x.__x___x__x_x___xx_x_xxx(udle) == AccessResult.Success)
						continue;

					messages._xxx__xxxxxx_x___xxxx_(
						WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(AttachmentSet.Unscramble("g[BXLk\u001B2(\u000F\u0001\u0001\u0011)íÿþü", "Ê\u000EóU\u0016Gvä"), 0, false), 
						WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(AttachmentSet.Unscramble("?", "pÐ¦ú\u009E"), 0, false)
					);
					
					this.Locations[udle] = AttachmentAction.Copy;

					AttachmentSet.Log.____xx____x____xx_______(
						_xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(AttachmentSet.Unscramble("", "¾l~\u0080ý\t") + udle + AttachmentSet.Unscramble("", "¼&m°e+¦¤}\u0096·óFá"))
					);

					break;
				}
				else if (System.IO.Directory.Exists(udle))
				{
					// udle_dir_size is declared outside the loop and passed by ref, so its value
					// carries between directories and is the value logged on failure.
					var udle_dir_size_error = WelreLio._x__xx_xxx___x_xxxxx__xx.____x___x_x_xxxxxx_x.__xx_xxxxxx__x_x___x_x_x(udle, ref udle_dir_size);
					if (udle_dir_size_error != AccessResult.Success)
					{
						messages._xxx__xxxxxx_x___xxxx_(
							WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(AttachmentSet.Unscramble(",3\u001A\u000E\u000F\u000CãÚÿò", ",8ä9f¸â\u0095®"), 0, false), 
							WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(AttachmentSet.Unscramble("YQX^J\u0011\u0005\"$2\u0007\r9\u0019\rñéòþîÎâÙË¡¯\u0094°\u008C\u0082£\u0094\u0085fn^vCLKQ", "Á5@ä\u0011ÛPGË\u0089"), 0, false)
						);
						
						this.Locations[udle] = AttachmentAction.Copy;

						AttachmentSet.Log.____xx____x____xx_______(
							_xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(AttachmentSet.Unscramble("", "Ý_Ô§ØôV") + udle_dir_size + AttachmentSet.Unscramble("", "ük'§\u001Cøy"))
						);

						break;
					}
				}
			}

			//
			// attach all files to relevant attachments
			//

			foreach (var udle in locations)
			{
				var udle_temp = udle;
				// A location that starts with the seven-character prefix has it stripped. On
				// Windows, one more leading character is dropped and one character is replaced
				// throughout.
				if (udle_temp.StartsWith(AttachmentSet.Unscramble("°´\u0088\u008EÈÖ.", "´4ñû\u0083B{\u00AD\u008FD"), StringComparison.InvariantCultureIgnoreCase))
				{
					udle_temp = udle_temp.Substring(7);
					if (WelreLio._x__xx_xxx___x_xxxxx__xx.__xxx_xxx___x_x_____xxx_.IsWindows)
					{
						if (udle_temp.StartsWith(AttachmentSet.Unscramble("v", ""), StringComparison.InvariantCultureIgnoreCase))
							udle_temp = udle_temp.Substring(1);

						udle_temp = udle_temp.Replace(AttachmentSet.Unscramble("F", "äC½\u0083²DÅ"), AttachmentSet.Unscramble("\u009E", ".8\u000FMÑôò%"));
					}
				}

				// One destination is created per top-level location and shared with every item
				// nested under it.
				IAttachmentDestination _AF = destinationFactory();

				// Locations must hold the adjusted path as a key, or the indexer throws. Only Link
				// entries skip name shortening, and items are added even when invalid.
				AttachmentItem __at = new AttachmentItem(udle_temp, this.Locations[udle_temp] != AttachmentAction.Link, storage, nameOverride);

				__at.Destination = _AF;

				this._items.Add(__at);

				if (__at.IsValid && this.Locations[udle_temp] != AttachmentAction.Link && __at.Kind == AttachmentKind.Directory)
				{
					// This is the selected directory's parent, so relative paths keep the
					// directory's own name: C:\data\docs gives C:\data, and C:\data\docs\sub\a.txt
					// becomes docs/sub/a.txt.
					var parent_of_parent_dir = new DirectoryInfo(udle_temp).Parent.FullName;
					var queue = new Queue<string>();
					queue.Enqueue(udle_temp);

					while (queue.Count > 0)
					{
						var d = queue.Dequeue();

						if (!System.IO.Directory.Exists(d))
						{
							// A queued directory that no longer exists is logged and skipped.
							AttachmentSet.Log._xxxx_x_x__xx_xx_x__x_(_xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(AttachmentSet.Unscramble(",\u0001\u001C\u0005\u0014êì²ýÉÕËÖÈ¬¸¨ø¨\u008F\u0081\u0098Ûao1ktO]D^&sp", "T\u001CA¯L¦çªÚ") + d));

							continue;
						}

						foreach (var file in System.IO.Directory.EnumerateFiles(d))
						{
							if (System.IO.Path.GetFileName(file)[0] != '.')
							{
								// A root parent such as C:\ already ends in a separator, so only
								// its length is cut. Otherwise one more character is removed to
								// drop the separator (7+1=8 for C:\data).
								var file_temp = file.Substring((parent_of_parent_dir.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString())) ? parent_of_parent_dir.Length : (parent_of_parent_dir.Length + 1));
								if (System.IO.Path.DirectorySeparatorChar == '\\')
									file_temp = file_temp.Replace('\\', '/');

								var file_as = new AttachmentItem(file, true, storage, nameOverride);
								file_as.RelativeName = file_temp;
								file_as.IsNested = true;
								file_as.Destination = _AF;
								// The 150-character limit here applies to the relative path, which
								// includes the top directory's name.
								if (file_temp.Length > 150)
									file_as.MarkNameTooLong();
								
								this._items.Add(file_as);
							}
						}

						foreach (var sub_directory in System.IO.Directory.EnumerateDirectories(d))
						{
							// Dot-prefixed directories are neither added nor queued, so their
							// whole subtree is left out.
							if (System.IO.Path.GetFileName(sub_directory)[0] != '.')
							{
								var sub_directory_temp = sub_directory.Substring((parent_of_parent_dir.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString())) ? parent_of_parent_dir.Length : (parent_of_parent_dir.Length + 1));
								if (System.IO.Path.DirectorySeparatorChar == '\\')
									sub_directory_temp = sub_directory_temp.Replace('\\', '/');

								var file_as = new AttachmentItem(sub_directory, true, storage, nameOverride);
								file_as.RelativeName = sub_directory_temp;
								file_as.IsNested = true;
								file_as.Destination = _AF;
								if (sub_directory_temp.Length > 150)
									file_as.MarkNameTooLong();
								
								this._items.Add(file_as);

								// Queuing makes the walk breadth-first: a subdirectory's contents
								// are listed after every entry of the current level.
								queue.Enqueue(sub_directory);
							}
						}
					}
				}
			}
		}

		private static void RemoveReadOnlyAttribute(string path)
		{
			var current = System.IO.File.GetAttributes(path);
			// Only the ReadOnly bit is cleared and the other attributes are kept; the write
			// happens only when that bit was set.
			if ((current & System.IO.FileAttributes.ReadOnly) == System.IO.FileAttributes.ReadOnly)
			{
				current &= ~System.IO.FileAttributes.ReadOnly;
				System.IO.File.SetAttributes(path, current);
			}
		}

		private static string Unscramble(string text, string key)
		{
			// Same XOR scheme as in AttachmentItem, with the mask taken from the sum of the first
			// four key characters plus 7*i, modulo 255.
			var seed = (char)(key[0] + key[1] + key[2] + key[3]);
			var chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			return new string(chars);
		}
	}
}
