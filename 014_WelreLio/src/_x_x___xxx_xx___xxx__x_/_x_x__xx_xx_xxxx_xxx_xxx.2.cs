/*
 * Holds four storage operations on one partial class: a candidate search by IDs, creation of a
 * link with validation, undo steps and follow-up refreshes, a lookup of the record stored for a
 * user, and an insert-or-update of that record. Each one first checks a flag on its context and
 * returns the generic early result when the flag is false, before any storage is touched. The
 * search and the lookup open a connection that is disposed when the method returns. The search and
 * the create catch every exception, log it, rethrow it when a debugger is attached, and otherwise
 * return a failure result. The store method calls the lookup to find an existing record before
 * deciding whether to insert or update.
 */
namespace WelreLio._x_x___xxx_xx___xxx__x_
{
	/// <summary>
	/// Core WelreLio API operations that don't require views.
	/// </summary>
	public partial class _x_x__xx_xx_xxxx_xxx_xxx
	{
		/// <summary>
		/// Searches for candidate Things matching the specified criteria.
		/// </summary>
		/// <param name="context">Search context.</param>
		/// <param name="ids">IDs to look up.</param>
		/// <param name="matchPattern">Whether pattern matching is used.</param>
		/// <returns>List of candidate Things.</returns>
		public WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x._x__xx_xx__x__x_xx_x_xx_ _x_xxx__xxx___xxx___(_xx_x__x_xxx______xxx__x context, System.Collections.Generic.HashSet<System.Guid> ids, bool matchPattern) {
			// When this context flag is false, the method returns the shared early result and
			// never opens a connection.
			if (!context._xxx___xxx_x_____xx__x_) {
				return WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x.__xx_x_xxx_xx__x__xxxx<WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x._x__xx_xx__x__x_xx_x_xx_>.___x____xxx_x_x_x___xx();
			}

			// With `using var`, the connection is disposed when the method exits, including when
			// it returns from the catch block.
			using var connection = _xxx__x__xx_xxxx_xxxx__x._xxx_xxx___xx__x___x_xx(context);

			try {
				// Filtering happens on the list the connection returns. A PublicReader context
				// drops every candidate whose ACType is 1, and all other roles get the list
				// unchanged.
				var candidates = connection._xxxx____xxx_x_x_x_x___(ids, matchPattern);
				if (context._xx_x_xx__x___xx__xxxx_ == _x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xx___xxx_____x__x__x_xx.PublicReader) {
					candidates.RemoveAll(candidate => candidate.ACType == 1);
				}
				return WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x._x__xx_xx__x__x_xx_x_xx_.__x______x_xxx__xx__xx_x(candidates);
			} catch (System.Exception ex) {
				// Logs the exception through a formatted message along with the number 787, then
				// falls through to the debugger check.
				_x__x____xxx__x_x_x___x_.________x_xxx___x__xxxxx(WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(_x__x___xxxx__xx___xx_xx("\u0098Ú\u008C", ""), new object[] { ex }), 787);
#pragma warning disable CA1416 // Validate platform compatibility
				// `throw;` rethrows with the original stack trace, so the fallback return below
				// runs only when no debugger is attached.
				if (System.Diagnostics.Debugger.IsAttached) {
					throw;
				}
#pragma warning restore CA1416
				// The failure result carries `default(List<string>)`, which is null, so callers
				// get no message text from this path.
				return WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x.__xx_x_xxx_xx__x__xxxx<WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x._x__xx_xx__x__x_xx_x_xx_>.__xx_x____xx___xx_x__xx_(default(System.Collections.Generic.List<string>));
			}
		}

		/// <summary>
		/// Creates a new link (Note, Thought, or Attachment) in the specified context.
		/// </summary>
		/// <param name="context">Context with target brain.</param>
		/// <param name="link">Link entity to store.</param>
		/// <param name="recordUndo">Whether messages and undo steps are recorded.</param>
		/// <param name="attachmentData">Attachment data (null if none).</param>
		/// <param name="moveToPath">Whether the undo steps move the item to the given path instead of the trash.</param>
		/// <param name="path">Path used when moveToPath is true.</param>
		/// <returns>List containing the created Link.</returns>
		public WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x.__x_x_x_xx_x__x___xx _x__xxxxxx__xx___xxx(_x_x___xx__xx___x_x_xx_ context, WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x link, bool recordUndo, System.IO.Stream attachmentData = null, bool moveToPath = true, string path = "") {
#pragma warning restore CA1861
			// This check runs before any other, so a Location of 1025 characters is rejected even
			// when the context flag below is false and nothing is written.
			if (link.Location.Length > 1024) {
				return WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x.__xx_x_xxx_xx__x__xxxx<WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x.__x_x_x_xx_x__x___xx>.__xx_x____xx___xx_x__xx_(
					new string[] { _x__x___xxxx__xx___xx_xx("\u0096ª\u0091\u008D\u0090\u0092ol~c>@TP_$,*2}\t\n\nYìèíôèÊÅß\u0098Ó££³¯\u008AÇ", "") }
				);
			}

			// The name limit applies only to the two listed link types. A null Name skips the
			// check. The error text joins the limit value and the link's Location.
			if ((link.Name != null) && (link.Name.Length > _x_xx_x_xxxxxxx__x_xx)) {
				if ((link.Type == WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xx__x_x_xx__x_x__xxx___.________xxxxxxx_xx_xx_) ||
					(link.Type == WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xx__x_x_xx__x_x__xxx___._xxxxxxxx__x_xxx_x____))
				{
					return WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x.__xx_x_xxx_xx__x__xxxx<WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x.__x_x_x_xx_x__x___xx>.__xx_x____xx___xx_x__xx_(
						new string[] {
							string.Concat(
								_x__x___xxxx__xx___xx_xx("\u000C /\u0003\n\u0018\u001A\u001Bëø³ÿÙËÊÓÙ¡¯ò´\u0081\u009FÎ\u009C\u0092pn`wAK\u000E[]./q4:\u0008\n\0\u0013¢æö·", ""),
								$"{_x_xx_x_xxxxxxx__x_xx}",
								_x__x___xxxx__xx___xx_xx("\u0096µÌ", "²©;!\u0014ÖN\u0081U"),
								link.Location
							)
						}
					);
				}
			}

			// Validation errors are returned before this flag is checked, so an invalid link
			// reports its validation message regardless of the flag.
			if (!context._x_xxxx______________x._xx_x_x_xx____x_xx__xx__) {
				return WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x.__xx_x_xxx_xx__x__xxxx<WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x.__x_x_x_xx_x__x___xx>.___x____xxx_x_x_x___xx();
			}

			try {
				// The branches are tested in order, so a link that is both wallpaper and brain
				// icon takes the wallpaper branch. Each branch passes a string to the context, and
				// some also notify the nested object using the converted SourceId.
				if (recordUndo) {
					if (link.IsWallpaper) {
						context.__x__xxx_xxxxxxxx_x_x(_x__x___xxxx__xx___xx_xx("bP!#}\t\u0004\u001C8\u0017\u0011èûóéÅÕ", "´öàªo"));
						context._____x_xx_xx_____xx_xx__.___x___xx_xxx_x______xx._x_x_x____x__x__x_x_x___();
					} else if (link.IsBrainIcon) {
						context.__x__xxx_xxxxxxxx_x_x(_x__x___xxxx__xx___xx_xx("", "i RÊ!£¤êÂQÙm"));
					} else if (link._xxxxx_x_x_xxx_x__xx_xxx) {
						context.__x__xxx_xxxxxxxx_x_x(_x__x___xxxx__xx___xx_xx("\u001A89\u000BE!\u001CôÎíúò", ""));
						context._____x_xx_xx_____xx_xx__.___x___xx_xxx_x______xx.__x_xxx____xx_xxx_x_x__x(WelreLio._x_x___xxx_xx___xxx__x_._xxx_x_xx__xxx____x_xxxx.__x_xxxxx_xx__x_x_x__xxx._xx_xx___x_xxxx_x_x(link.SourceId));
					} else if (link.Type == _x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xx__x_x_xx__x_x__xxx___.__x_x____xx__xxxx__x_x_) {
						context.__x__xxx_xxxxxxxx_x_x(_x__x___xxxx__xx___xx_xx("\u001D!22J8\u0013\u000FåÕëåóÑÞ", "I\u00AD\u008CÄ±Í:A"));
					} else {
						context.__x__xxx_xxxxxxxx_x_x(_x__x___xxxx__xx___xx_xx("<\u001E\u0013\u0011«Í÷þàÜÛ×Þ¬¦··\u0094", "±q\u0085À\u000BÉ6\u0004A3"));
						context._____x_xx_xx_____xx_xx__.___x___xx_xxx_x______xx.__x_xxx____xx_xxx_x_x__x(WelreLio._x_x___xxx_xx___xxx__x_._xxx_x_xx__xxx____x_xxxx.__x_xxxxx_xx__x_x_x__xxx._xx_xx___x_xxxx_x_x(link.SourceId));
						context._____x_xx_xx_____xx_xx__.___x___xx_xxx_x______xx.__x_x_x__x__x___x___x_x();
					}
				}

				// All link types except the three listed have their Name rewritten by the helper
				// before anything is stored.
				if (
					(link.Type != _x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xx__x_x_xx__x_x__xxx___.__x__x_xxxx_xx_xx_x_) &&
					(link.Type != _x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xx__x_x_xx__x_x__xxx___._x___x_xx_xx_xx_xxx___) &&
					(link.Type != _x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xx__x_x_xx__x_x__xxx___._x_xxx_x_xxx___x__x__))
				{
					// The rewritten name is assigned back to the link, so the stored entity and
					// the name passed to the notification below both use it.
					link.Name = __x__x_x__x_x_xx_x__x_x_.___x_x_xx_x___xx_x__x__(link.Name);
				}

				// A supplied stream is handed over together with the link and `false`. Without a
				// stream, only the two listed types trigger the data-less call, and every other
				// type skips attachment handling.
				if (attachmentData != null) {
					__xx___x___x_____xx__._x__xx_xxx_xx___x__xx_xx(
						context._x_xxxx______________x,
						link,
						attachmentData,
						false
					);
				} else if (
					(link.Type == _x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xx__x_x_xx__x_x__xxx___._xxxxxxxx__x_xxx_x____) ||
					(link.Type == _x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xx__x_x_xx__x_x__xxx___._x_xx_x___x_x__x_xx_xxx))
				{
					__xx___x___x_____xx__._x___xx_xxxxxx_x_xx__x_x(context._x_xxxx______________x, link);
				}

				// The link is stored only after its name and attachment have been handled, so the
				// stored copy reflects both steps.
				context.__x_x_x___xx_xxx_xx_xx_x._____x____xxxx_x__xxxxx_(link);

				// Reports the creation using the Created value, a default fourth argument and the
				// possibly rewritten Name.
				____xx__x____xxx__xx__x(
					context,
					link,
					__x_______xx_xx__xxxxx_x(link, _x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xx_x__x___xxx__x_xx___._xx_x__x_xxx_x_________x.Created),
					default,
					link.Name
				);

				// Undo steps are added only after the link is stored. Wallpaper and brain-icon
				// links skip the attachment move pair, but they still get the Delete/Insert pair
				// below.
				if (recordUndo) {
					if (link.IsWallpaper == false && link.IsBrainIcon == false) {
						if (
							(link.Type == _x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xx__x_x_xx__x_x__xxx___.________xxxxxxx_xx_xx_) ||
							(link.Type == _x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xx__x_x_xx__x_x__xxx___.__x_x__xx__xxx__xxx_x__) ||
							(link.Type == _x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xx__x_x_xx__x_x__xxx___._xxxxxxxx__x_xxx_x____) ||
							(link.Type == _x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xx__x_x_xx__x_x__xxx___.__x_x____xx__xxxx__x_x_))
						{
							// Because `path` defaults to an empty string, the trash pair is used
							// unless the caller passes both `moveToPath` true and a non-empty
							// path.
							if (moveToPath && string.IsNullOrEmpty(path) == false) {
								context._____x_xx_xx_____xx_xx__.__x__x_xx_x_xx_xxxxx_(link, _x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.____x__x_x__x___x____xx_.MoveAttachmentToPath, path);
								context._____x_xx_xx_____xx_xx__.__xx___xx_x_x_x___x_x__x(link, _x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.____x__x_x__x___x____xx_.RestoreAttachmentFromPath, path);
							} else {
								// One fresh Guid is shared by the move and the restore step, so
								// both refer to the same trash entry.
								var trashId = System.Guid.NewGuid();
								context._____x_xx_xx_____xx_xx__.__x__x_xx_x_xx_xxxxx_(link, _x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.____x__x_x__x___x____xx_.MoveAttachmentToTrash, trashId);
								context._____x_xx_xx_____xx_xx__.__xx___xx_x_x_x___x_x__x(link, _x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.____x__x_x__x___x____xx_.RestoreAttachmentFromTrash, trashId);
							}
						}
					}

					// Every recorded creation appends a Delete step and an Insert step carrying
					// link.Type, after any move/restore pair added above.
					context._____x_xx_xx_____xx_xx__.__x__x_xx_x_xx_xxxxx_(link, _x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.____x__x_x__x___x____xx_.Delete);
					context._____x_xx_xx_____xx_xx__.__xx___xx_x_x_x___x_x__x(link, _x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.____x__x_x__x___x____xx_.Insert, link.Type);
				}

				// Wallpaper and brain-icon links need only the one context-wide call. For other
				// links the follow-up depends on SourceType and is skipped for the two excluded
				// types.
				if (link.IsWallpaper || link.IsBrainIcon) {
					_xxxxx__xx_x_xxxxxx___x(context);
				} else {
					if (
						(link.Type != _x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xx__x_x_xx__x_x__xxx___._x___x_xx_xx_xx_xxx___) &&
						(link.Type != _x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xx__x_x_xx__x_x__xxx___._x_xxx_x_xxx___x__x__))
					{
						// For this source type the source is processed with `true` and then passed
						// to the nested object. Unless the link's flag is set, the source is also
						// marked with `false` and the new link's Id is passed on.
						if (link.SourceType == _x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x._xxx_x___x_x__xxxx_xx_._xxx_x_x___xx________x_) {
							_x__xx___xx_x_x_x_x_xx_(context, link.SourceId, true);
							context._x____x_____xxxx_xxxx__._x_xxxxxx____x____x_____(link.SourceId);
							if (link._xxxxx_x_x_xxx_x__xx_xxx == false) {
								context._x____x_____xxxx_xxxx__._x__xxxx_x______xxxx_xx(link.SourceId, false);
								context._x____x_____xxxx_xxxx__._____x___xxxxxx_xxxx___x(link.Id);
							}
						} else if (link.SourceType == _x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x._xxx_x___x_x__xxxx_xx_.__x_xxxxx_xx_xxxx_xx__x_) {
							// Here the source object is first looked up through the nested object,
							// then marked with `false`, and the new link's Id is passed on as in
							// the branch above.
							context._x____x_____xxxx_xxxx__.__x_x_xx__xxxx_xxxx__xx(link.SourceId)._x__xxxx_x______xxxx_xx(link.SourceId, false);
							context._x____x_____xxxx_xxxx__._____x___xxxxxx_xxxx___x(link.Id);
						} else if (link.SourceType == _x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x._xxx_x___x_x__xxxx_xx_._xxxx_x__x_x_xx_x__x) {
							// The third source type triggers a single parameterless call. Any
							// other SourceType gets no follow-up.
							context._x____x_____xxxx_xxxx__._x_xx_x__x___x_xx___x__();
						}
					}
				}

                // On success the result wraps a one-element list holding the same link instance,
                // which has been mutated by the name rewrite.
                return WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x.__x_x_x_xx_x__x___xx.__x_xx__xx___xx_x__x____(new System.Collections.Generic.List<WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x> { link });
            } catch (System.Exception ex) {
                // Logs with the number 889. Unlike the search, the fallback below returns the full
                // exception text.
                _x__x____xxx__x_x_x___x_.________x_xxx___x__xxxxx(WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(_x__x___xxxx__xx___xx_xx("¿û¯", ")Â¬,\u0089y6"), new object[] { ex }), 889);
#pragma warning disable CA1416 // Validate platform compatibility
                if (System.Diagnostics.Debugger.IsAttached) {
                    throw;
                } 
#pragma warning restore CA1416

                // The message is `ex.ToString()`, so the caller receives the exception type, its
                // message and the stack trace.
                return WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x.__xx_x_xxx_xx__x__xxxx<WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x.__x_x_x_xx_x__x___xx>.__xx_x____xx___xx_x__xx_(
                    new string[] { ex.ToString() }
                );
			}
		}

		/// <summary>
		/// Gets the record stored for the given user.
		/// </summary>
		/// <param name="context">Search context.</param>
		/// <param name="userId">User Id of the record.</param>
		/// <returns>Stored record, or an error result if none is found.</returns>
		public WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x.____x_____x_x_x__xx___xx<WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.___xx___xx_xxx___x__x_> ______x__xxxxx__xxxx_x_x(_xx_x__x_xxx______xxx__x context, System.Guid userId) {
			// Uses the same context flag as the search, and returns the early result without
			// opening a connection.
			if (!context._xxx___xxx_x_____xx__x_) {
				return WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x.__xx_x_xxx_xx__x__xxxx<WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x.____x_____x_x_x__xx___xx<WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.___xx___xx_xxx___x__x_>>.___x____xxx_x_x_x___xx();
			}

			using var connection = _xxx__x__xx_xxxx_xxxx__x._xxx_xxx___xx__x___x_xx(context);

			// A null return from the connection becomes a failure result built from a status value
			// and a message. Any non-null record is wrapped as the success item.
			var record = connection.__x_xxx_x___xxxxxxx_____(userId);
			if (record != null) {
				return WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x.____x_____x_x_x__xx___xx<_x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.___xx___xx_xxx___x__x_>._x____x_xx_xxx_x__xx__xx(record);
			}

            return WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x.__xx_x_xxx_xx__x__xxxx<WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x.____x_____x_x_x__xx___xx<WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.___xx___xx_xxx___x__x_>>.__xx_x____xx___xx_x__xx_(WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xx__x_xx_xxx__xx__xxx__.__x_x_xx____x_x_x_xxxx_x, _x__x___xxxx__xx___xx_xx("âÜÎá®\u00A0£³\u0080", ""));
		}

		/// <summary>
		/// Stores the given record, inserting it when none exists for its user and updating it when it differs.
		/// </summary>
		/// <param name="context">Brain connection context.</param>
		/// <param name="record">Record to store.</param>
		/// <returns>Success result.</returns>
		public WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x._xx___xxx_______x_x_x_xx _x__xxxx_xxx__x____xxx(_x_x___xx__xx___x_x_xx_ context, WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.___xx___xx_xxx___x__x_ record) {
			// The check reads a flag on the context's nested object. That same object is passed to
			// the lookup below, which takes the search-context type.
			if (!context._x_xxxx______________x._xx_x_x_xx____x_xx__xx__) {
				return WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x.__xx_x_xxx_xx__x__xxxx<WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x._xx___xxx_______x_x_x_xx>.___x____xxx_x_x_x___xx();
            }

            // The lookup returns a failure result when no record exists for `record.UserId`, and
            // that makes the insert branch run.
            var existing = ______x__xxxxx__xxxx_x_x(context._x_xxxx______________x, record.UserId);
			bool isNew = true;

			// The stored Id is copied onto the incoming record before `Equals`, so the comparison
			// and any later update both use the stored Id. The caller's record keeps this Id even
			// when the method returns early.
			if (existing._xxx__x_xxxx__xxxxxx_xx()) {
				var stored = existing.Item;
				record.Id = stored.Id;

				// An equal record returns success without writing anything.
				if (stored.Equals(record)) {
					return WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x._xx___xxx_______x_x_x_xx._xxxxx__x_xx___________x(null);
				}
				isNew = false;
			}

			// Insert when no stored record was found, otherwise update with two `false` flags.
			if (isNew) {
				context.__x_x_x___xx_xxx_xx_xx_x._____x____xxxx_x__xxxxx_(record);
			} else {
				context.__x_x_x___xx_xxx_xx_xx_x._xxx_x_xx__xxxx_x_xx__(record, false, false);
			}

			// The result is the same success with null for inserted, updated and unchanged
			// records, so callers cannot tell these cases apart.
			return WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x._xx___xxx_______x_x_x_xx._xxxxx__x_xx___________x(null);
		}
    }
}
