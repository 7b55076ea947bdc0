/*
 * Adds an attachment to a brain context, finds or saves a user record, and deletes an attachment
 * along with matching siblings. Each method returns a fixed result early when a flag on the brain
 * is false, and otherwise works only through the stores on the context it is given. Adding runs in
 * a set order: validate, label the undo step, normalize the name, write content, insert, register
 * undo pairs, then update source-specific data. User saving calls the lookup method first and
 * writes only when the record is new or has changed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using WelreLio._xxx_____xx_x_x_xx__x._xxxxxxx______x_xx__x_x;
using WelreLio._xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x;
using WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_;

namespace WelreLio._xxx_____xx_x_x_xx__x
{
	public partial class _xxx_x__xx__xx_x_x__xxxx
	{
		public _x_xx_xxxxxxx__x__xx_xxx _x_x_x_x_xx_xx_xxxx(__xx_____x_xxx_xxxx_x___ context, __xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x attachment, bool recordUndo, Stream contentStream = null, bool restoreFromPath = true, string originalPath = "")
		{
			// A Location longer than 1024 characters is rejected before any store or undo state is
			// touched.
			if (attachment.Location.Length > 1024)
			{
				return _xxx___xxxx__xx_xx_x__x_<_x_xx_xxxxxxx__x__xx_xxx>.__x____x__x__xx__xx_xxx_(new string[1] { __xx_x_x_x_xx__xxx__xxx_("<ðÿóúÈÊËÛÈã¯©»º\u0083\u0089\u0091\u009F#gp`?JBWZ6 ?9~\t\t\u001D\u001Dõà¡", "ä\u008C¨cÎ") });
			}
			// A null Name skips this check, and only the two types below are limited by
			// ___x____xx__xxx_x_____; every other type accepts any name length.
			if (attachment.Name != null && attachment.Name.Length > ___x____xx__xxx_x_____)
			{
				if (attachment.Type == WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.____x_x_xx_xx_xxx___x__x.______xxxxx____x_x_____ || attachment.Type == WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.____x_x_xx_xx_xxx___x__x.__x___x_xxxx_xxxx_x___)
				{
					// The failure message is built from fixed text, the limit value and the
					// attachment's Location.
					return _xxx___xxxx__xx_xx_x__x_<_x_xx_xxxxxxx__x__xx_xxx>.__x____x__x__xx__xx_xxx_(new string[1]
					{
						__xx_x_x_x_xx__xxx__xxx_("1\u0003\näïû÷ÄÆÛ\u0096Ø¼¨·¼\u0084\u0082\u008AÕ\u0091es2pNSKGR\"&q6>\u000B\u0008T\u0017çç÷ãö\u0085ÃÕ\u009A", "6c³#Ç¹ªx\u001EG") + $"{___x____xx__xxx_x_____}" + __xx_x_x_x_xx__xxx__xxx_("Vu\u008C", "êé+xÊw·") + attachment.Location
					});
				}
			}
			// When the brain flag is false, the method returns the _x_xxxxxx____xx___xxxxx_
			// result, which carries no message.
			if (!context.__xxxx___x___x_x_x__xxx_.__x______xx_x___xx_xx__)
			{
				return _xxx___xxxx__xx_xx_x__x_<_x_xx_xxxxxxx__x__xx_xxx>._x_xxxxxx____xx___xxxxx_();
			}
			try
			{
				// Only one branch runs, chosen in this order: wallpaper, brain icon, the
				// ___xxx____xx_x_x__xx_xx_ flag, one specific type, then everything else. Each
				// branch passes its own label to __xx___xx_x__x_x_xx_x.
				if (recordUndo)
				{
					if (attachment.IsWallpaper)
					{
						context.__xx___xx_x__x_x_xx_x(__xx_x_x_x_xx__xxx__xxx_("|^SQk\u001F6.6\t\u0003\u001A\råû÷ë", "²O³sï«â"));
						// Besides the label, only the wallpaper branch makes this extra call.
						context.____xx__xx_xx__x_xxx__x_.__x_x_x_x___xxx_xx_xxxx_._x__xx_xxx___xxx_x__xxx();
					}
					else if (attachment.IsBrainIcon)
					{
						context.__xx___xx_x__x_x_xx_x(__xx_x_x_x_xx__xxx__xxx_("", "H/ö,\u001BN\u00ADvPÃ\u0008"));
					}
					else if (attachment.___xxx____xx_x_x__xx_xx_)
					{
						context.__xx___xx_x__x_x_xx_x(__xx_x_x_x_xx__xxx__xxx_("«hi{5qLD~]*\"", ""));
						// This branch and the final else branch pass a value converted from
						// SourceId to the same method.
						context.____xx__xx_xx__x_xxx__x_.__x_x_x_x___xxx_xx_xxxx_._x____x____xxxx_x_____xx(_xxxx_xxxx_xx___xx_xx_xx.___xxx___x_x____xxx_x_xx._____xxx__x__x__xxx_xx__(attachment.SourceId));
					}
					else if (attachment.Type == WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.____x_x_xx_xx_xxx___x__x._xx__x____xx_xx_x_x__x_)
					{
						context.__xx___xx_x__x_x_xx_x(__xx_x_x_x_xx__xxx__xxx_("", "öðàÏ\u0096òg\u0089Øég\u0006÷"));
					}
					else
					{
						context.__xx___xx_x__x_x_xx_x(__xx_x_x_x_xx__xxx__xxx_("Uijz2bNUyK2,73\u000F\u000C\u001E\u0003", "Ó\u008AÈØ©@Øy"));
						context.____xx__xx_xx__x_xxx__x_.__x_x_x_x___xxx_xx_xxxx_._x____x____xxxx_x_____xx(_xxxx_xxxx_xx___xx_xx_xx.___xxx___x_x____xxx_x_xx._____xxx__x__x__xxx_xx__(attachment.SourceId));
						// Only the final else branch adds this second call after the SourceId
						// step.
						context.____xx__xx_xx__x_xxx__x_.__x_x_x_x___xxx_xx_xxxx_._x__x_xxx_x_x_x__xx_x_x();
					}
				}
				// Every type except these three has its Name rewritten before the content write
				// and insert, so both of those see the rewritten name.
				if (attachment.Type != WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.____x_x_xx_xx_xxx___x__x._xx_x__x_xxxx___x__x__x && attachment.Type != WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.____x_x_xx_xx_xxx___x__x.__x_x_x_x_x_x_x________ && attachment.Type != WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.____x_x_xx_xx_xxx___x__x.__x_x___xx__xxx___x_xx_)
				{
					attachment.Name = __xx___xx_xxxxxx_xx_._x_x_x_xxxx____x__x___x(attachment.Name);
				}
				// A supplied stream takes priority. Without one, only the two types below get a
				// content call, and all other types are inserted with no content written.
				if (contentStream != null)
				{
					__xxxx__xx__xxxx_xxxxx_x._x_xxxx___xx___x___x_(context.__xxxx___x___x_x_x__xxx_, attachment, contentStream, false);
				}
				else if (attachment.Type == WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.____x_x_xx_xx_xxx___x__x.__x___x_xxxx_xxxx_x___ || attachment.Type == WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.____x_x_xx_xx_xxx___x__x._x__x_x_________x_x_x)
				{
					__xxxx__xx__xxxx_xxxxx_x._x_x_xx_x__x_x_xx_x_x__x(context.__xxxx___x___x_x_x__xxx_, attachment);
				}
				// The record is inserted before the Created notice goes out, so the notice always
				// refers to a stored attachment.
				context._xx_xx__x_xxxxx__xx_x.__xx__xxx_x_x_x_x_x___<WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x>(attachment);
				// The notice passes null as the previous name and the current Name as the new one.
				_xxx__xxxxxx_xx_x___x_x(context, (WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._x__x__x_x__x_x___x____)attachment, _xxxxxxxxxxxxx_x_x___x_(attachment, WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._x____x_xxx_x_x_______._xx__x_x_x__x_xx____x__x.Created), (string)null, attachment.Name);
				// Undo steps are registered only after the insert succeeds. Each step is a pair of
				// calls: the first method receives a move or delete, and the second receives the
				// matching restore or insert.
				if (recordUndo)
				{
					if (!attachment.IsWallpaper && !attachment.IsBrainIcon)
					{
						if (attachment.Type == WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.____x_x_xx_xx_xxx___x__x.______xxxxx____x_x_____ || attachment.Type == WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.____x_x_xx_xx_xxx___x__x._xx_____xxxx__xxxx_xx_x_ || attachment.Type == WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.____x_x_xx_xx_xxx___x__x.__x___x_xxxx_xxxx_x___ || attachment.Type == WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.____x_x_xx_xx_xxx___x__x._xx__x____xx_xx_x_x__x_)
						{
							// With restoreFromPath true and a non-empty originalPath, the pair
							// refers to that path. Otherwise, for example with an empty
							// originalPath, a trash key is used.
							if (restoreFromPath && !string.IsNullOrEmpty(originalPath))
							{
								context.____xx__xx_xx__x_xxx__x_._x_x___x_xxx__x___x__x_x<WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x>(attachment, WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.__x__xxx_x___xxx_x_xxx.MoveAttachmentToPath, (object)originalPath);
								context.____xx__xx_xx__x_xxx__x_.__xx_x__x__xxx_xxxxxxx<WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x>(attachment, WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.__x__xxx_x___xxx_x_xxx.RestoreAttachmentFromPath, (object)originalPath);
							}
							else
							{
								// One new key is shared by both calls so that the move and the
								// restore refer to the same trash entry.
								Guid trashKey = Guid.NewGuid();
								context.____xx__xx_xx__x_xxx__x_._x_x___x_xxx__x___x__x_x<WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x>(attachment, WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.__x__xxx_x___xxx_x_xxx.MoveAttachmentToTrash, (object)trashKey);
								context.____xx__xx_xx__x_xxx__x_.__xx_x__x__xxx_xxxxxxx<WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x>(attachment, WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.__x__xxx_x___xxx_x_xxx.RestoreAttachmentFromTrash, (object)trashKey);
							}
						}
					}
					// This Delete/Insert pair is registered whenever recordUndo is true, including
					// for wallpapers and brain icons. The Type is passed so the insert step can
					// restore it.
					context.____xx__xx_xx__x_xxx__x_._x_x___x_xxx__x___x__x_x<WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x>(attachment, WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.__x__xxx_x___xxx_x_xxx.Delete);
					context.____xx__xx_xx__x_xxx__x_.__xx_x__x__xxx_xxxxxxx<WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x>(attachment, WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.__x__xxx_x___xxx_x_xxx.Insert, (object)attachment.Type);
				}
				// Wallpapers and brain icons skip all source handling. Of the other attachments,
				// two types are also excluded from source handling.
				if (attachment.IsWallpaper || attachment.IsBrainIcon)
				{
					___xxx__x_x_x_xx__x_(context);
				}
				else if (attachment.Type != WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.____x_x_xx_xx_xxx___x__x.__x_x_x_x_x_x_x________ && attachment.Type != WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.____x_x_xx_xx_xxx___x__x.__x_x___xx__xxx___x_xx_)
				{
					// For this source type, _xxx_xxxxxx__xx__xxxx_xx is called with true, followed
					// by a one-element array of SourceId. The two extra calls using SourceId and
					// Id happen only when ___xxx____xx_x_x__xx_xx_ is false.
					if (attachment.SourceType == WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x._xx____x_x___x__xxx____x.____xxxxxxx____x____xx_)
					{
						_xxx_xxxxxx__xx__xxxx_xx(context, attachment.SourceId, true);
						context._x_x_x________xxxx___x__.___x_xx_xx_x_xx_xx(new Guid[1] { attachment.SourceId });
						if (!attachment.___xxx____xx_x_x__xx_xx_)
						{
							context._x_x_x________xxxx___x__.___x__xxxxxx_x_xxx_x____(attachment.SourceId);
							context._x_x_x________xxxx___x__.__x_x___xxx_x____x_x__x_(attachment.Id);
						}
					}
					else if (attachment.SourceType == WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x._xx____x_x___x__xxx____x._x___x_xxxx_x_x___xx___x)
					{
						// Here the object looked up by SourceId receives the call, and Id is then
						// passed to the store.
						context._x_x_x________xxxx___x__._xx_x____xx____x_xx_xx(attachment.SourceId).___x__xxxxxx_x_xxx_x____(attachment.SourceId);
						context._x_x_x________xxxx___x__.__x_x___xxx_x____x_x__x_(attachment.Id);
					}
					else if (attachment.SourceType == WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x._xx____x_x___x__xxx____x._x__x__x_xx__x_x_xxx_xx_)
					{
						// This source type gets a single call with no arguments, and any other
						// source type gets nothing.
						context._x_x_x________xxxx___x__.___xx__xx___x__xxxx_x_xx();
					}
				}
				// On success the result holds a one-item list with the attachment as inserted,
				// including its rewritten Name.
				return _x_xx_xxxxxxx__x__xx_xxx._x_x___x_x__xxx__xx___x(new List<WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x> { attachment });
			}
			catch (Exception ex)
			{
				// The exception is logged first with code 889. It is rethrown only while a
				// debugger is attached; otherwise it comes back as a failure result carrying
				// ex.ToString().
				_xx_xx_xxx__xx__xx_xx__x._x_xxx_xx__x__x____x___x(WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_.____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(__xx_x_x_x_xx__xxx__xxx_("\u0010B\u0004", "ÝH#\"\u0001§4m"), ex), 889);
				if (Debugger.IsAttached)
				{
					throw;
				}
				return _xxx___xxxx__xx_xx_x__x_<_x_xx_xxxxxxx__x__xx_xxx>.__x____x__x__xx__xx_xxx_(new string[1] { ex.ToString() });
			}
		}

		/// <summary>
		/// Reads one user by userId. The connection is disposed by the using block on both the
		/// found and not-found paths.
		/// </summary>
		public _x____x___x_xx____x_x_xx<WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.______xxxxx_xx__xxx____> __xxxx_x__x_xx_x_xxx____(__x__x_xxxxxx_x__xx____ brain, Guid userId)
		{
			if (!brain.____xxxxxx_x__xxx_xx___)
			{
				return _xxx___xxxx__xx_xx_x__x_<_x____x___x_xx____x_x_xx<WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.______xxxxx_xx__xxx____>>._x_xxxxxx____xx___xxxxx_();
			}
			using (____x_xx___xxxx_____x_ connection = _x______x_xx_x__xxxxx__._xxx__x_xx___xxx__x___(brain))
			{
				// A null result from the lookup means no such user, and it becomes a failure with
				// an enum code and a message.
				WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.______xxxxx_xx__xxx____ user = connection._xxx_x_x_x_x_xxx___x___x(userId);
				if (user != null)
				{
					return _x____x___x_xx____x_x_xx<WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.______xxxxx_xx__xxx____>._x_x_xx__x__xx__x_____xx(user);
				}
				return _xxx___xxxx__xx_xx_x__x_<_x____x___x_xx____x_x_xx<WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.______xxxxx_xx__xxx____>>.__x____x__x__xx__xx_xxx_(WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.___xxx___x_x_xxx_xx_xxxx.__x_x_x__xx_x_xx___x, __xx_x_x_x_xx__xxx__xxx_("àÚÈã¬¾\u00AD±\u0082", ""));
			}
		}

		public _x_x______x___xx_xxx__xx _______xxxxx__xxxx_xx_xx(__xx_____x_xxx_xxxx_x___ context, WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.______xxxxx_xx__xxx____ user)
		{
			if (!context.__xxxx___x___x_x_x__xxx_.__x______xx_x___xx_xx__)
			{
				return _xxx___xxxx__xx_xx_x__x_<_x_x______x___xx_xxx__xx>._x_xxxxxx____xx___xxxxx_();
			}
			bool isNew;
			// The lookup goes through the same context's brain, so it applies the same flag check
			// again.
			_x____x___x_xx____x_x_xx<WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.______xxxxx_xx__xxx____> existing = __xxxx_x__x_xx_x_xxx____(context.__xxxx___x___x_x_x__xxx_, user.UserId);
			if (existing._xxx___x_x__x_x__x_x__x_())
			{
				WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.______xxxxx_xx__xxx____ stored = existing.Item;
				// The stored Id is copied onto the incoming user before Equals, so a differing Id
				// alone never counts as a change, and the later update targets the stored row.
				user.Id = stored.Id;
				if (stored.Equals(user))
				{
					// An unchanged record returns the same result as a successful write, so
					// callers cannot tell whether anything was written.
					return _x_x______x___xx_xxx__xx._xxxxx____xxxx_x____x_(null);
				}
				isNew = false;
			}
			else
			{
				isNew = true;
			}
			if (isNew)
			{
				context._xx_xx__x_xxxxx__xx_x.__xx__xxx_x_x_x_x_x___<WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.______xxxxx_xx__xxx____>(user);
			}
			else
			{
				// An existing, changed user is updated in place with two false options. New users
				// are inserted instead.
				context._xx_xx__x_xxxxx__xx_x._xxx__xxx__x__xxxx_x__x_<WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.______xxxxx_xx__xxx____>(user, false, false);
			}
			return _x_x______x___xx_xxx__xx._xxxxx____xxxx_x____x_(null);
		}

		/// <summary>
		/// Deletes one attachment and, for two types, the siblings that match it. The purge flag is
		/// passed on to every deletion.
		/// </summary>
		public _x_xx_xxxxxxx__x__xx_xxx __xxx__xxxx_xx__xxx_x__(__xx_____x_xxx_xxxx_x___ context, Guid attachmentId, bool purge)
		{
			__x__x_xxxxxx_x__xx____ brain = context.__xxxx___x___x_x_x__xxx_;
			if (!brain.__x______xx_x___xx_xx__)
			{
				return _xxx___xxxx__xx_xx_x__x_<_x_xx_xxxxxxx__x__xx_xxx>._x_xxxxxx____xx___xxxxx_();
			}
			WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x attachment = context._xx_xx__x_xxxxx__xx_x._x__xxx____xxx_______xx<WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x>(attachmentId);
			if (attachment == null)
			{
				// An unknown id returns a failure before anything is deleted.
				return _xxx___xxxx__xx_xx_x__x_<_x_xx_xxxxxxx__x__xx_xxx>.__x____x__x__xx__xx_xxx_(new string[1] { __xx_x_x_x_xx__xxx__xxx_("áÓÚÔß«§´¶«Æ\u0083\u009B\u008F#l~mqB", "I3!\u0003\u001A") });
			}
			// The main attachment is deleted with a final true argument, while siblings get false.
			// A failure here stops the method before any sibling is touched.
			_x_xx_xxxxxxx__x__xx_xxx result = _x__x_____xxx____xxxx_x_(context, attachment, purge, true);
			if (result.__xxx______x_x__xxx_x())
			{
				return result;
			}
			if (attachment.Type == WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.____x_x_xx_xx_xxx___x__x.__x___x_xxxx_xxxx_x___ || attachment.Type == WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.____x_x_xx_xx_xxx___x__x._x__x_x_________x_x_x)
			{
				ar matcher = new ar();
				// The matcher field is set to the lowercased Location plus a fixed suffix. Its tk
				// member then filters the attachments that share this SourceId.
				matcher.____x___xxx_x__xxx_xxx_ = attachment.Location.ToLower() + __xx_x_x_x_xx__xxx__xxx_("r", "Ã*³»\u0091\t³R");
				// ToList collects every match before any deletion, so deleting siblings does not
				// change the sequence being looped over.
				foreach (WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x sibling in context._xx_xx__x_xxxxx__xx_x._xx__x_xxx____x_x_x__xx(attachment.SourceId).Where(matcher.tk).ToList())
				{
					// The first failing sibling ends the loop, and siblings already deleted remain
					// deleted.
					result = _x__x_____xxx____xxxx_x_(context, sibling, purge, false);
					if (result.__xxx______x_x__xxx_x())
					{
						return result;
					}
				}
			}
			// Success returns an empty list, not the deleted attachments.
			return _x_xx_xxxxxxx__x__xx_xxx._x_x___x_x__xxx__xx___x(new List<WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x>());
		}
	}
}
