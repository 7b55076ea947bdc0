/*
 * Keeps an entity's attachment files in step with content that references them, and changes the
 * order value of items among their siblings. The two cleanup methods compare the entity's indexed
 * files with those found in the content and pass the leftovers to a static call on
 * __xx_x______x__xx___x_x_. The import method brings referenced files that are not indexed into
 * the entity's folder, rewrites their paths in the content, and then applies a final
 * transformation. The reorder methods give moved items new fractional order values between their
 * neighbours. The remaining wrappers log, then call the same static service using the id held in
 * ___x__x______x_____xx___.___xxxxxxx_xx_x__x__x_xx.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio.____x___xxxxx_x_xx_xxxx;
using WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx;
using WelreLio.____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x;

namespace WelreLio.__xx__x___x_xxxx____x_x
{
	public partial class _xxxx_x__x_xx___x_xx____
	{
	    /// <summary>
	    /// Uses a plain text search, not a path parser, to find which of the entity's files the
	    /// content still names. Files that are not named are handed to the same static call the
	    /// removal method below uses.
	    /// </summary>
	    private void ___x___xx_xxxx__x___xx__(Guid entityId, string content)
	    {
            HashSet<string> files = _xxx__x___x_xx__x_x_xxx_(entityId);
	        HashSet<string> usedFiles = new HashSet<string>();
            // The content goes through the same helper that the import method applies to the
            // folder, so names are compared in that normalised form.
            content = _xxxxx_x_x_x__x_____x___(content);
	        foreach (var file in files)
	        {
	            var fileName = Path.GetFileNameWithoutExtension(file);

	            // This is a substring test. If the content contains "ab", a file named "a" also
	            // counts as used.
	            if (content.Contains(fileName))
	            {
	                usedFiles.Add(file);
	            }
	        }

	        // ExceptWith changes files in place, so from here on it holds only the files that were
	        // not matched.
	        files.ExceptWith(usedFiles);

	        foreach (var unusedFile in files)
	        {
	            Guid attachmentId;
                // The static call needs an id, so only files whose name is a Guid can be passed
                // on. Any other file is just logged with its path.
                if (Guid.TryParse(Path.GetFileNameWithoutExtension(unusedFile), out attachmentId))
	            {
                    __xx_x______x__xx___x_x_._xx_x_xx_x_xx_x__x__x__x(__xxx____x_xx___x_xx_xx_, attachmentId);
                }
	            else
	            {
	                __xxxxxxx___xxx_x__xxx_x.___xxxxx_xxxxxxxx___x_x_(WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(___x___xxxxxx_xx_x_xxxx_("gW%?>0?\u0017\u000F\u0015X\u0019ïáñ»ÇÇÓØË«¸¶¨\u0084\u008CÏ\u009F\u0093%HvvD\\JcS187=-\u0006\u001C\u001E\u0018ìýÿÖðÒÈÇò¯¨·²\u00AD¤\u0098\u0087\u009Baa}rpQ_\u0013M($#v?\u0001K\u001B\u001Eîèüðø\u0099\u008A", "") + unusedFile));
	            }
	        }
	    }

		/// <summary>
		/// Remove the attachments of the entity that the content no longer references
		/// </summary>
		/// <param name="entityId"></param>
		/// <param name="content"></param>
		private void __x_______x_x__xx_x_xxx_(Guid entityId, string content)
		{
			// If this check on the content is true, the method returns and no attachment is
			// touched.
			if (__xxxxx____x_x_x__xx___x(content))
				return;

			HashSet<string> indexedFiles = __x_x_xx_xxxxxxx_x_x_xx(entityId);
			// Referenced paths are resolved against the entity's folder. An indexed file counts as
			// referenced only if its string matches one of these entries.
			HashSet<string> referencedFiles = ____x_xx____x_x_xxxx__(content, _x_xx_xx_x____x_xx_xx__x(entityId));

			// indexedFiles now holds only the files the content no longer references.
			indexedFiles.ExceptWith(referencedFiles);

			foreach (var file in indexedFiles)
			{
			    Guid attachmentId;

                //check if name is a Guid
			    if (Guid.TryParse(Path.GetFileNameWithoutExtension(file), out attachmentId))
			    {
                    __xx_x______x__xx___x_x_._xx_x_xx_x_xx_x__x__x__x(__xxx____x_xx___x_xx_xx_, attachmentId);
                }
			    else
			    {
			        __xxxxxxx___xxx_x__xxx_x.___xxxxx_xxxxxxxx___x_x_(WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(___x___xxxxxx_xx_x_xxxx_("ôÆÊÎÍ¡¨¦¼\u0084Ç\u0088\u009C\u0090a+wwCH[[H&84<\u007F\u000F\u0003T?çåõãûðÂÆÉ¤¬\u0081¹©\u0081\u0098³\u008Arm{WiPJQQ-\" !/C\u001D\u0018\u0014\u0013¦ïñ»ËÎÞØÌ\u00A0¨éú", "Ò\u008F[ãWÁ") + file));
			    }
			}
		}
		
        /// <summary>
        /// Get the folder of the files of an entity
        /// </summary>
        /// <param name="entityId"></param>
        /// <returns></returns>
		public string _x_xx_xx_x____x_xx_xx__x(Guid entityId)
	    {
	        // The same folder is used to resolve paths in content, as the prefix test in the
	        // import method, and as the target for copied files.
	        return __xx_xxxx_xx___x_x_x_xx.________xx____xx_x___x__._xx___x_x___x_x__x__x_(entityId);
	    }


        /// <summary>
        /// Move the files referenced by the content into the folder of the entity and update the content
        /// </summary>
        /// <param name="entityId"></param>
        /// <param name="attachmentKind"></param>
        /// <param name="content"></param>
        /// <param name="primaryOption"></param>
        /// <param name="secondaryOption"></param>
        /// <param name="fallbackPath"></param>
        /// <returns></returns>
        public bool _xx_xxxx___x_x_____x_(Guid entityId,
	        _xx____xxx_x___x______x.____x__x_xx_x____xxx_x__ attachmentKind, 
	        ref string content, 
	        bool primaryOption, 
	        bool secondaryOption, 
	        string fallbackPath)
        {
            // Only the rewrites in the loop set this flag.
            bool contentChanged = false;

            string folder = _x_xx_xx_x____x_xx_xx__x(entityId);
            HashSet<string> referencedFiles = ____x_xx____x_x_xxxx__(content, folder);
            HashSet<string> indexedFiles = __x_x_xx_xxxxxxx_x_x_xx(entityId);

            // Only files the content references but the entity has not indexed yet are processed.
            referencedFiles.ExceptWith(indexedFiles);
            // The folder is normalised after the parse, so the StartsWith tests below compare
            // against the normalised form.
            folder = _xxxxx_x_x_x__x_____x___(folder);

            foreach (var file in referencedFiles)
            {
                // Files that begin with either of these two prefixes are skipped entirely.
                if (!file.StartsWith(___x___xxxxxx_xx_x_xxxx_("òÕÜß\u008C", "w\u0086OMW")) 
	                && !file.StartsWith(___x___xxxxxx_xx_x_xxxx_("©¼»¦®Þ", "èC~\u0017Jd;\u009E")))
	            {
	                // Existence is checked once, before any registration or copy, and decides
	                // which branch runs below.
	                var exists = File.Exists(file);

					//Get name without extension
	                string fileName = null;

					// If GetFileNameWithoutExtension rejects the path, the file is skipped rather
					// than aborting the loop.
					try
					{
						fileName = Path.GetFileNameWithoutExtension(file);
					}
					catch (ArgumentException)
					{
						continue;
					}

					Guid fileId;

                    // Files whose name is not a Guid are left as they are, because both
                    // registration and renaming need the id.
                    if (Guid.TryParse(fileName, out fileId))
		            {
                        // Only the first occurrence of the name is located. Any later occurrences
                        // are handled only by the Replace in the copy branch.
                        var nameIndex = content.IndexOf(fileName);

                        // Finds the nearest of the three markers that comes before the name,
                        // searching back from nameIndex. For example, if markers occur at 4 and 12
                        // and the name at 30, startIndex is 12.
                        var startIndex = Math.Max(Math.Max(
		                        content.LastIndexOf(__xxxxx___x__xx__xx__x_, nameIndex), 
		                        content.LastIndexOf(__x_x__xxxxx_xx__x___x_, nameIndex)),
		                    content.LastIndexOf(_xx____xxx_x___x______x.__x___x_xxxxxxx_xx___xxx, nameIndex));

		                // If no marker comes before the name, the file is silently skipped.
		                if (startIndex >= 0)
		                {
			                // With content "xxM/dir/ID.png", marker M at 2 and the name at 8:
			                // before is "xx", directory is "M/dir/" (the marker included), and
			                // after is "ID.png".
			                var before = content.Substring(0, startIndex);
			                var after = content.Substring(nameIndex);
			                var directory = content.Substring(startIndex, nameIndex - startIndex);

			                // A prefix longer than 260 characters, or one that spans a line break
			                // or a quote, is not treated as one path. It is logged with the entity
			                // id and the content is kept as it is.
			                if (directory.Length > 260 || directory.Contains("\n")
			                    || directory.Contains("\"")
			                    || directory.Contains("'"))
			                {
				                __xxxxxxx___xxx_x__xxx_x.___xxxxx_xxxxxxxx___x_x_(WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(___x___xxxxxx_xx_x_xxxx_("", "ù\u0080xÍ+j") + file 
						                   + ___x___xxxxxx_xx_x_xxxx_("", "ª\u0083TK¤J¢/om\u0018Î") + $"{entityId}"));
				                continue;
			                }

			                if (exists == false)
			                {
				                // A missing file that is already under the entity folder is only
				                // registered under its own Guid. The content keeps its path.
				                if (file.StartsWith(folder))
				                {
					                __xxxxxxx___xxx_x__xxx_x.____xx_x_x_______xx_xxx(
										WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(___x___xxxxxx_xx_x_xxxx_("", "]è§Q \u0010AÃí\u0086") + file));

					                __xx_x______x__xx___x_x_.__xx_x___x___x___xx_x__(__xxx____x_xx___x_xx_xx_, entityId, attachmentKind,
						                file, new Guid(fileName),
						                ___xx___xx_xxxx__x____x.______xx_x_xx_x_x_x_xx);
				                }
				                else
				                {
					                __xxxxxxx___xxx_x__xxx_x.____xx_x_x_______xx_xxx(
										WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(___x___xxxxxx_xx_x_xxxx_("\u0088\u0084\u009B\u009B\u0099\u008F`AziRAAQs+?7*!\u0014\u001D\u0010\u0008ÂþåùüÎÀÑÕ¶ºðôìÅ¾\u0096\u0089vfb~pB\u000CUH.%o\"/\u0005\u0018\u001AC\u00A0", "\u0083âå\u008E") + file));

                                    // The content is rewritten only if this registration succeeds.
                                    // The matched prefix is replaced by the third marker plus a
                                    // fixed string, whichever marker was found.
                                    if (__xx_x______x__xx___x_x_.__xx_x___x___x___xx_x__(__xxx____x_xx___x_xx_xx_, entityId, attachmentKind,
	                                    file, new Guid(fileName),
				                        ___xx___xx_xxxx__x____x.______xx_x_xx_x_x_x_xx)._x__xxxx___x_xxx__xxx__())
					                {

										content = before + _xx____xxx_x___x______x.__x___x_xxxxxxx_xx___xxx
										                           + ___x___xxxxxx_xx_x_xxxx_("Ö", "") + after;

										contentChanged = true;
                                    }
				                }
			                }
			                else
			                {
				                // An existing file outside the entity folder is copied in under a
				                // new Guid. The source file stays where it is.
				                if (!file.StartsWith(folder))
				                {
					                __xxxxxxx___xxx_x__xxx_x.____xx_x_x_______xx_xxx(
										WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(___x___xxxxxx_xx_x_xxxx_("¦\u009Ep~~jzkDGH+'7\u00191\u0011\t\0;òûêâÜÐßÓÚ¨ª«»¨\u0090ÊÒË DaeeJDV\u0018Y4\"9aB", "@Æ\u0004é\u0002-") + file));

					                //Generate new file name
					                var newId = Guid.NewGuid();
                                    // For example, "<old-guid>.png" becomes "<new-guid>.png" in
                                    // the entity folder. Only the name is swapped; the extension
                                    // is kept.
                                    var newPath = Path.Combine(
                                        _x_xx_xx_x____x_xx_xx__x(entityId),
						                Path.GetFileName(file).Replace(fileName, newId.ToString()));
					                // File.Copy throws if the target exists. A fresh Guid means
					                // the target name is new.
					                File.Copy(file, newPath);

									//Update 
									___x_x_x___x_x__xxx_xxxx(newPath, entityId, attachmentKind);

									// after.Replace changes every later occurrence of the old
									// name, so repeated references to the same file all point to
									// the copy.
									content = before + _xx____xxx_x___x______x.__x___x_xxxxxxx_xx___xxx
															   + ___x___xxxxxx_xx_x_xxxx_("I", "W;4\u009F^¥\u0083ßØ") + after.Replace(fileName, 
																	newId.ToString());

					                contentChanged = true;
				                }
				                else
				                {
					                // An existing file already in the folder but not indexed is
					                // only logged.
					                __xxxxxxx___xxx_x__xxx_x.___xxxxx_xxxxxxxx___x_x_(WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(___x___xxxxxx_xx_x_xxxx_("\u000B\u0005\u0014\u001A\u001A\u000EæÇøëìÏÃÓõ\u00AD½µ¤\u009F\u0096\u009F\u0096\u008EC}dv}MAVT5;ouiD-\u001B\u0015å§ëíõÐÞÂ\u0098È¯¹¼´\u0097\u009DÐ\u0096\u008ArlwsOL^C\u001E7)05\u0013\u000COL]", "") + file));
				                }
			                }
		                }
		            }
	            }
	        }

	        // If no fallback path is given, one is built from the entity folder and primaryOption.
	        fallbackPath = (fallbackPath ?? __x_x______x_x_xxx_x_xxx(_x_xx_xx_x____x_xx_xx__x(entityId), primaryOption));

            // This transformation always runs and may change content, but it does not affect the
            // returned flag.
            content = _xxxx_x_____x_xxxx_____(content, fallbackPath, primaryOption, secondaryOption);

            return contentChanged;
        }

	    /// <summary>
	    /// Return true if the entity with this id is the library actually
	    /// </summary>
	    /// <param name="brainId"></param>
	    /// <param name="entityId"></param>
	    /// <returns></returns>
	    public bool ___xx__x_x__x__xxx_x(Guid brainId, Guid entityId)
	    {
	        // Both the static id and the held entity have to match.
	        return ___x__x______x_____xx___.___xxxxxxx_xx_x__x__x_xx == brainId && ___xx__x_x__x__xxx_x(entityId);
	    }

		/// <summary>
		/// Return true if the entity with this id is the library actually
		/// </summary>
		/// <param name="entityId"></param>
		/// <returns></returns>
		public bool ___xx__x_x__x__xxx_x(Guid entityId)
	    {
	        // Returns false while no entity is held.
	        return _____x_x__x__x_x_xx___x_ != null && _____x_x__x__x_x_xx___x_.Id == entityId;
	    }

        public ___x__xx___xxxx___x_xx_x __x__xxxxx___xx_xx__xxx_(string value, Guid entityId)
        {
            // Logs the value and the entity id before the call.
            __xxxxxxx___xxx_x__xxx_x.____xx_x_x_______xx_xxx(WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(___x___xxxxxx_xx_x_xxxx_("^qo\u0002hDC_&$>?\u000F\u001CO8\u001Céî²íÏ\u0087Õ\u0085Áã¬¾ªÿ\u0087\u0099\u0080\u009A`b|}qR\r}\u007Fb2a*", "¯ä}ú6Ã¢Þ\u0094"),
                value, entityId));

            // The service call runs inside the scope opened with null, and that scope is disposed
            // after the result is returned.
            using (_xx_x_xx_x__xxxx_xx_____.__xxxx_xxx__x_xxx__xx_xx(null))
            {
                return __xx_x______x__xx___x_x_._x_xx_xxx____xxx___xx__(
                    ___x__x______x_____xx___.___xxxxxxx_xx_x__x__x_xx,
                    entityId,
                    value
                );
            }
        }

	    public void _xx___x_____x_xxxxx__xxx(int position, Guid itemId)
	    {
	        // The single-item overload wraps the item so that both paths share one algorithm.
	        var item = _x_x_____xxx___x___x___(itemId);

	        List<WelreLio.____x___xxxxx_x_xx_xxxx.__xx_x___x_x__xx__x__> items = new List<WelreLio.____x___xxxxx_x_xx_xxxx.__xx_x___x_x__xx__x__>();

	        items.Add(item);

	        _xx___x_____x_xxxxx__xxx(position, items);
	    }

        public void _xx___x_____x_xxxxx__xxx(int position, List<WelreLio.____x___xxxxx_x_xx_xxxx.__xx_x___x_x__xx__x__> items)
        {
            // Siblings are fetched using the first item's two properties, so items must be
            // non-empty, and every item is looked up in that one list.
            var siblings = _xxx_x__x_x_xxxx_xx__xx_(items[0]._x__x_x_xxxx_x__x_xx__x_, items[0]._xx____xx_____xxx_x__xx_, false, false).Item;
            var siblingIds = siblings.Select(item => item._xx_xx___x_xx___xx___x_x).ToList<Guid>();
            var movedIds = items.Select(item => item._xx_xx___x_xx___xx___x_x).ToList<Guid>();

            // Positions are indexes into the full sibling list, which still includes the moved
            // items.
            int firstIndex = siblingIds.IndexOf(items[0]._xx_xx___x_xx___xx___x_x);

            bool isContiguous = true;
            int previousIndex = firstIndex;

            // Checks whether the items already sit next to each other in list order. An item not
            // found gets -1 and breaks the run.
            for (var i = 1; i < items.Count; i++)
            {
                int index = siblingIds.IndexOf(items[i]._xx_xx___x_xx___xx___x_x);

                if (index != previousIndex + 1)
                {
                    isContiguous = false;
                    break;
                }

                previousIndex = index;
            }

            // A block that is already contiguous and dropped inside itself or at its edges does
            // not move. For items at 3 and 4, positions 3 to 5 do nothing.
            if (isContiguous && position >= firstIndex
                                        && position <= firstIndex + items.Count)
                return;

            WelreLio.____x___xxxxx_x_xx_xxxx.__xx_x___x_x__xx__x__ previous = null;
            WelreLio.____x___xxxxx_x_xx_xxxx.__xx_x___x_x__xx__x__ next = null;

            // previous is the last non-moved sibling before position, and next is the first
            // non-moved sibling at or after it. For siblings A,B(moved),C with position 1,
            // previous is A and next is C.
            for (int i = 0; i < siblings.Count; i++)
            {
                if (!movedIds.Contains(siblings[i]._xx_xx___x_xx___xx___x_x))
                {
                    if (i >= position)
                    {
                        next = siblings[i];
                        break;
                    }
                    else
                        previous = siblings[i];
                }
            }

            double lowerBound = 0d, upperBound = 0d;
            if (next == null)
            {
                // If every sibling is being moved there is no neighbour to order against, so
                // nothing changes.
                if (previous == null)
                    return;

                // At the end of the list, the items are spread over a span of 2 after the last
                // neighbour.
                lowerBound = previous.___x_x_x_xxx____xx___x__;
                upperBound = previous.___x_x_x_xxx____xx___x__ + 2;
            }
            else if (previous == null)
            {
                // At the start of the list, the items are spread over a span of 2 before the first
                // neighbour.
                lowerBound = next.___x_x_x_xxx____xx___x__ - 2;
                upperBound = next.___x_x_x_xxx____xx___x__;
            }
            else
            {
                lowerBound = previous.___x_x_x_xxx____xx___x__;
                upperBound = next.___x_x_x_xxx____xx___x__;
            }

            // Dividing by Count+1 keeps every new value strictly between the bounds. With bounds 5
            // and 6 and two items, step is 1/3.
            double step = (upperBound - lowerBound) / (items.Count + 1);

            //And update them
            for (int i = 0; i < items.Count; i++)
            {
                // Continuing that example, the items get 5.333 and 5.667, in the order they appear
                // in items.
                var newOrder = lowerBound + (i + 1) * step;
                // Each item is saved by a separate call, and a failure on one item does not stop
                // the others.
                _x___x__x_x_x_xxxxx_x__(newOrder, ((WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.____xx_x___xx_x__xxxxx_x)items[i].__xxx___xx_x_xx__x_xx).Id);
            }
        }

		public ___x__xx___xxxx___x_xx_x _x___x__x_x_x_xxxxx_x__(double order, Guid entityId)
		{
		    __xxxxxxx___xxx_x__xxx_x.____xx_x_x_______xx_xxx(WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(___x___xxxxxx_xx_x_xxxx_("", ""),
		        order, entityId));

			// The new order is stored through the static service under the held id.
			var result = __xx_x______x__xx___x_x_.___x__x___x__x_x_x_xx_x(___x__x______x_____xx___.___xxxxxxx_xx_x__x__x_xx, entityId, order);

			// If the call succeeds and returns at least one attachment, the first attachment is
			// passed on. Any others are ignored.
			if (result._x__xxxx___x_xxx__xxx__() &&  result.Data.Attachments != null
				&&  result.Data.Attachments.Count > 0)
            {
                __xx_xxxx_xx___x_x_x_xx._x_x_x__x_x_xxxxx___x___(result.Data.Attachments.FirstOrDefault<_xx____xxx_x___x______x>());
            }

			return result;
		}


        public __x__x__xxxx_xx______x_ __x_xx__xxxxx_xx__x_x(string path,
            ___xx___xx_xxxx__x____x attachmentType, Guid entityId)
        {
            __xxxxxxx___xxx_x__xxx_x.____xx_x_x_______xx_xxx(WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(___x___xxxxxx_xx_x_xxxx_("", "\u0093%ÐÓ\u001CÜ½"),
                path, entityId));

            // As with the value update, the service call runs inside a scope opened with null.
            using (_xx_x_xx_x__xxxx_xx_____.__xxxx_xxx__x_xxx__xx_xx(null))
            {
                return __xx_x______x__xx___x_x_.__xx__xx_x_x__x____xx___(___x__x______x_____xx___.___xxxxxxx_xx_x__x__x_xx, entityId, 
                    attachmentType, path);
            }
        }
	}
}
