/*
 * Adds an attachment to an item in a brain. The public entry point validates the request,
 * normalises the name and wraps everything in a pending record. Unless told to skip, it then looks
 * up attachments of the same kind at exactly the same location. If the same source is already
 * attached and duplicates are not allowed, a distinct result comes back. A match from another
 * source parks the pending record in a store and returns that match with the pending id, so the
 * caller can finish later through the pendingId overload. Otherwise CreateAttachment may create a
 * thought to hold the attachment, and StoreAttachment persists it, records the change and, for the
 * third kind, queues a fetch.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using WelreLio.____x___xxxxx_x_xx_xxxx._x_____xx__xxx_xxxx__x;
using WelreLio.____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x;
using WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx;

namespace WelreLio.____x___xxxxx_x_xx_xxxx
{
	public partial class __x__x_x__x____xxx__xx
	{
		public _xxxxxx_xxx_____x_xxxx__ _x__xx_____xx____xx__x__(__x__xxxxxxxxx_xxx____x brain, _xx____xxx_x___x______x.____x__x_xx_x____xxx_x__ sourceType, Guid sourceId, string name, string location, _x_x_xxxxx_x_x___xx__xxx attachmentType, bool allowDuplicate, _xxx____x_xx_xx___x__xxx._xxxx___xxxxxxxx_xxxx_._xx__xx____x_xx_xxx_____ processing, bool skipExistingCheck = false)
		{
			// Locations over 1024 characters are refused first; a null location passes this test
			// and is caught by the empty check below.
			bool flag = location != null && location.Length > 1024;
			if (flag)
			{
				return ___xx______x__xx_x_x_x_<_xxxxxx_xxx_____x_xxxx__>.__xxxx__xx___x__x__x_x_x(new string[]
				{
					__xxxx__xxx__x_xx____xx_("þÀÕà·¯¡´Ã\u008F\u0089\u009Bebjpx\u0003GP@\u001F*(:<\u0016\u0001JW", "") + location
				});
			}
			// When this flag on the brain's store is false, the call fails with no message; the
			// pendingId overload makes the same check.
			bool flag2 = !brain._____x_x_xx___xx______x._xxxx_xx_x_x__x_x_x__x_;
			if (flag2)
			{
				return ___xx______x__xx_x_x_x_<_xxxxxx_xxx_____x_xxxx__>.___x__x_x_xxxxx_xxxx__xx();
			}
			bool flag3 = string.IsNullOrEmpty(name) || string.IsNullOrEmpty(location);
			if (flag3)
			{
				return ___xx______x__xx_x_x_x_<_xxxxxx_xxx_____x_xxxx__>.__xxxx__xx___x__x__x_x_x(new string[]
				{
					__xxxx__xxx__x_xx____xx_("ÈåàéÈÆÈ\u0096Í¥¿ºù\u008F\u0095Î\u0081\u0095pgw", "")
				});
			}
			// For the third attachment kind, a location lacking the marker gets a fixed prefix;
			// the prefixed form is then used for both the lookup and the pending record.
			bool flag4 = attachmentType == _x_x_xxxxx_x_x___xx__xxx.____x__x__x___xxx___xxx_ && location.IndexOf(__xxxx__xxx__x_xx____xx_("\0", "Ð\u0097|U")) < 0;
			if (flag4)
			{
				location = __xxxx__xxx__x_xx____xx_("", "\u0081fm®\u001Bsëæ") + location;
			}
			_xx__x___xx_xxx_xx____x_.____xx_x_x_______xx_xxx(__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(__xxxx__xxx__x_xx____xx_("", ""), new object[]
			{
				name,
				location,
				sourceId
			}), 4502);
			// The name is normalised only after logging, so the log shows it as passed in.
			name = _x_x_xxx_xx___x_xxxx_xx.__x____xxxxxxx_______xx_(name);
			_xxx____x_xx_xx___x__xxx._xxxx___xxxxxxxx_xxxx_.____xxx__xxxx_x_xx_x_x_x pending = new _xxx____x_xx_xx___x__xxx._xxxx___xxxxxxxx_xxxx_.____xxx__xxxx_x_xx_x_x_x(name, location, sourceType, sourceId, attachmentType, processing, allowDuplicate);
			// Any other attachmentType keeps the default kind here, and CreateAttachment throws
			// for it if it gets that far.
			___xx___xx_xxxx__x____x kind = default(___xx___xx_xxxx__x____x);
			if (attachmentType == _x_x_xxxxx_x_x___xx__xxx.File)
			{
				kind = ___xx___xx_xxxx__x____x.____x_xxx_x___xxxx__xxxx;
			}
			else if (attachmentType == _x_x_xxxxx_x_x___xx__xxx._xxxx__xxx_xxx__xxx___x)
			{
				kind = ___xx___xx_xxxx__x____x.___xx_xx_x___x_xxx_x_x_x;
			}
			else if (attachmentType == _x_x_xxxxx_x_x___xx__xxx.____x__x__x___xxx___xxx_)
			{
				kind = ___xx___xx_xxxx__x____x.__x_x_xx__xxx_x____x__;
			}
			List<_xx____xxx_x___x______x> existing = new List<_xx____xxx_x___x______x>();
			if (!skipExistingCheck)
			{
				// The access scope is disposed as soon as the query returns.
				using (___xx_xx_xxx___xxx___ access = this.__xx_x_xx_xx__xx_x_x_x._x_x_x______xx__________(brain._____x_x_xx___xx______x))
				{
					existing = access._xxxx__xx_x_xx____xx_xxx(kind, location);
				}
				// Keeps only attachments whose Location equals the requested one by case-sensitive
				// string comparison; Except also drops repeats that compare equal.
				existing = existing.Except(existing.Where(attachment => attachment.Location != location)).ToList();
				// With allowDuplicate false, an existing attachment from this same sourceId ends
				// the call without creating anything.
				bool flag5 = !allowDuplicate && existing.FirstOrDefault(attachment => attachment.SourceId == sourceId) != null;
				if (flag5)
				{
					return _xxxxxx_xxx_____x_xxxx__.____xx___xx_x_x_xxxx_x_();
				}
				// Any remaining exact match from another source is reported instead of creating a
				// new attachment. The pending record goes into the store, and its id comes back
				// with the match's source, so the same request can be completed later by id.
				_xx____xxx_x___x______x match = existing.FirstOrDefault();
				if (match != null)
				{
					this._xx______x__x_xxxxx_x_._xx____x_____xx___(pending);
					return _xxxxxx_xxx_____x_xxxx__._x_xx_xx____x__x_xx_x__(match.SourceType, match.SourceId, pending.___xx_xx_xx_x_x_x_xx___);
				}
			}
			// Reached when no exact match exists or when skipExistingCheck is true.
			___x__xx___xxxx___x_xx_x result = this.CreateAttachment(brain, pending);
			bool flag6 = result._x__xxxx___x_xxx__xxx__();
			if (flag6)
			{
				return _xxxxxx_xxx_____x_xxxx__.___x_x___xx_xx_xxx__xx__(result.Data.Attachments.First());
			}
			return ___xx______x__xx_x_x_x_<_xxxxxx_xxx_____x_xxxx__>.__xxxx__xx___x__x__x_x_x(result.Errors);
		}

		/// <summary>
		/// Finishes a request parked by the method above, using the stored pending record without
		/// repeating the duplicate checks.
		/// </summary>
		public ___x__xx___xxxx___x_xx_x _xxxxx__xx_x_x______x_xx(__x__xxxxxxxxx_xxx____x brain, Guid pendingId)
		{
			bool flag = !brain._____x_x_xx___xx______x._xxxx_xx_x_x__x_x_x__x_;
			___x__xx___xxxx___x_xx_x result;
			if (flag)
			{
				result = ___xx______x__xx_x_x_x_<___x__xx___xxxx___x_xx_x>.___x__x_x_xxxxx_xxxx__xx();
			}
			else
			{
				_xxx____x_xx_xx___x__xxx._xxxx___xxxxxxxx_xxxx_.____xxx__xxxx_x_xx_x_x_x pending = this._xx______x__x_xxxxx_x_.__xx_x__x____x_x_x_x_xx(pendingId);
				result = this.CreateAttachment(brain, pending);
			}
			return result;
		}

		/// <summary>
		/// Chooses which thought receives the attachment, builds the attachment object for its type
		/// and hands it to StoreAttachment with the pending processing mode.
		/// </summary>
		private ___x__xx___xxxx___x_xx_x CreateAttachment(__x__xxxxxxxxx_xxx____x brain, _xxx____x_xx_xx___x__xxx._xxxx___xxxxxxxx_xxxx_.____xxx__xxxx_x_xx_x_x_x pending)
		{
			Guid thoughtId;
			_xx____xxx_x___x______x attachment;
			// When this flag is set, a new thought is created with the pending id as its parent
			// Guid, and the attachment goes on that new thought. Otherwise the attachment goes
			// directly on the pending id. For a file, a source of "C:\docs\report.pdf" gives
			// "report" as the text.
			bool flag = pending.____x__xx_x__x___x_xxxxx;
			if (flag)
			{
				string text;
				if (pending._xx____x_xx__xxxxxx___x == _x_x_xxxxx_x_x___xx__xxx.File)
				{
					text = Path.GetFileNameWithoutExtension(pending._xxx__x_xxx______xxxx);
				}
				else
				{
					text = pending._xxx__x_xxx______xxxx;
				}
				string source = text;
				// Title and label come from the same source text; the title names the new thought,
				// and the label is applied only when it is not blank.
				string title = __xxxx_x__xx_x_xx_x_x___.__xxxxx__x_x_____x_x_x_x.__xx__xx_xxx__xxx__xxxx_(source);
				string label = __xxxx_x__xx_x_xx_x_x___.__xxxxx__x_x_____x_x_x_x._xx__x_x_xxxx__x___x_x_(source);
				text = title;
				____x_x_xxxxx____xx_x_ created = this.__x_x_xx__xxxxxx__x__(brain, text, _x__x__xxxx__x_x_._x_xxxxxxxx______xx_xxxx, __x___x_xx__xxx_xx___x_x.Normal, new Guid?(pending._xx_x_xx____x_x_xxxx___), default(Guid?), false, false);
				thoughtId = created.Thoughts.First().Id;
				bool flag2 = created.Thoughts.First() != null && !string.IsNullOrWhiteSpace(label);
				if (flag2)
				{
					this._x__x__x__x__xx_x_____x_(brain, thoughtId, label);
				}
			}
			else
			{
				thoughtId = pending._xx_x_xx____x_x_xxxx___;
			}
			// Files take their size and UTC last-write time from disk; FileInfo.Length throws if
			// the file is missing, and that happens before StoreAttachment's try block.
			if (pending._xx____x_xx__xxxxxx___x == _x_x_xxxxx_x_x___xx__xxx.File)
			{
				FileInfo file = new FileInfo(pending._xx_x_x___x_xx_________x);
				attachment = new _xx____xxx_x___x______x(brain._x_x_xx__x__x___x__x_x_x, thoughtId, pending._x_x_xxxx_x_x__x_xx__xxx, pending._xxx__x_xxx______xxxx, pending._xx_x_x___x_xx_________x, file.Length, new DateTime?(file.LastWriteTimeUtc), ___xx___xx_xxxx__x____x.____x_xxx_x___xxxx__xxxx);
			}
			else if (pending._xx____x_xx__xxxxxx___x == _x_x_xxxxx_x_x___xx__xxx._xxxx__xxx_xxx__xxx___x)
			{
				// Non-file kinds are stored with size 0 and no timestamp.
				attachment = new _xx____xxx_x___x______x(brain._x_x_xx__x__x___x__x_x_x, thoughtId, pending._x_x_xxxx_x_x__x_xx__xxx, pending._xxx__x_xxx______xxxx, pending._xx_x_x___x_xx_________x, 0L, default(DateTime?), ___xx___xx_xxxx__x____x.___xx_xx_x___x_xxx_x_x_x);
			}
			else if (pending._xx____x_xx__xxxxxx___x == _x_x_xxxxx_x_x___xx__xxx.____x__x__x___xxx___xxx_)
			{
				attachment = new _xx____xxx_x___x______x(brain._x_x_xx__x__x___x__x_x_x, thoughtId, pending._x_x_xxxx_x_x__x_xx__xxx, pending._xxx__x_xxx______xxxx, pending._xx_x_x___x_xx_________x, 0L, default(DateTime?), ___xx___xx_xxxx__x____x.__x_x_xx__xxx_x____x__);
			}
			else
			{
				// Any attachment type outside the three handled kinds throws, naming the type.
				throw new Exception(__xxxx__xxx__x_xx____xx_("ÏÏÍ×ÆØ§¿·½À¥\u008F\u0086\u0095gJfmADFXY->\u0005!/\u0003WT", "V´l#ÝJ°\\\u0004") + pending._xx____x_xx__xxxxxx___x.ToString());
			}
			return this.StoreAttachment(brain, attachment, pending._x_x_xxxxx_xx_______x);
		}

		/// <summary>
		/// Persists the attachment and refreshes related state. On success the attachment comes
		/// back wrapped; any exception becomes a failure carrying its text unless a debugger is
		/// attached.
		/// </summary>
		private ___x__xx___xxxx___x_xx_x StoreAttachment(__x__xxxxxxxxx_xxx____x brain, _xx____xxx_x___x______x attachment, _xxx____x_xx_xx___x__xxx._xxxx___xxxxxxxx_xxxx_._xx__xx____x_xx_xxx_____ processing = _xxx____x_xx_xx___x__xxx._xxxx___xxxxxxxx_xxxx_._xx__xx____x_xx_xxx_____._xxxx___xxx_xxxx_______x)
		{
			try
			{
				brain.________x_x_x__x__xxx_x(__xxxx__xxx__x_xx____xx_("0\u0002\u0017\u0015¯ÉëòÜÐßÓÚ¨ª«»¨", "UÆØp(\u008B"), Array.Empty<string>());
				// Before the insert, the brain is given an entry built from the source id, and
				// then a further call is made on the same object.
				brain.__xxxx_____xx___xxxx_xx._xx_x____x__xxx____x___.__xx_xx_x_xxxx__xx____x_(_x___xxxxx_xxxx______x._x__xx___xxxx__xx__xx__.__x___xxxxx__xxxx__xx__x(attachment.SourceId));
				brain.__xxxx_____xx___xxxx_xx._xx_x____x__xxx____x___.__x__x_xxxxxx_x__x_x();
				brain._x____x_xxx_xxxx__x_x._xx_____xx___x__xx_x_x_<_xx____xxx_x___x______x>(attachment);
				// Records a Created change with no old value and the attachment's location as the
				// new value.
				this.____x_____xx_x_x_x__x_xx(brain, attachment, __xx__x_xx___xxx_____x.__x_xxx___xxxx__x__xxx__.Created, default(string), attachment.Location);
				// A Delete entry is queued before the Insert entry for the same attachment, so the
				// Insert is the later of the two.
				brain.__xxxx_____xx___xxxx_xx.__xxxx__xx__x_xx__x__xx<_xx____xxx_x___x______x>(attachment, _x__x__x___xxx___x_x___.Delete);
				brain.__xxxx_____xx___xxxx_xx.__x_x__xxx_x_xxxxx___x__<_xx____xxx_x___x______x>(attachment, _x__x__x___xxx___x_x___.Insert);
				// The refresh that follows depends on the kind of source; both refresh calls take
				// the source id in a one-element array.
				if (attachment.SourceType == _xx____xxx_x___x______x.____x__x_xx_x____xxx_x__._x___xx___x_x____xxxxxxx)
				{
					this._xx_xx_x_x__x___xx_____x(brain, attachment.SourceId, true);
					brain._xxx_x__xxx__xxxx_xx____._xx___x_____xx___xxxx(new Guid[]
					{
						attachment.SourceId
					});
				}
				else if (attachment.SourceType == _xx____xxx_x___x______x.____x__x_xx_x____xxx_x__.___x__xxx_xx_x__xxxxxx_x)
				{
					brain._xxx_x__xxx__xxxx_xx____.__x_x_x_x_x_xx_xxx__xx__(new Guid[]
					{
						attachment.SourceId
					});
				}
				// Runs for every source kind after the kind-specific refresh.
				brain._xxx_x__xxx__xxxx_xx____.__xxxxx_x____xx_xxx_xx_x(new Guid?(attachment.SourceId), false);
				// Only the third kind queues a fetch of its location, using the attachment id and
				// the caller's processing mode.
				bool flag = attachment.Type == ___xx___xx_xxxx__x____x.__x_x_xx__xxx_x____x__;
				if (flag)
				{
					_xxx____x_xx_xx___x__xxx._xxxx___xxxxxxxx_xxxx_.__x_x__x___x____xx__x fetch = new _xxx____x_xx_xx___x__xxx._xxxx___xxxxxxxx_xxxx_.__x_x__x___x____xx__x(brain._____x_x_xx___xx______x, attachment.Location, attachment.Id, processing);
					this.___x_xxxxx_x____xxx_x_x_.__xx__x_xxx_x__x_____xx_(fetch, true);
				}
				return ___x__xx___xxxx___x_xx_x._x____x_xx_x__xx_xx_xxx(attachment);
			}
			catch (Exception ex)
			{
				_xx__x___xx_xxx_xx____x_.____x____x__xx___xx_x_x_(__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(__xxxx__xxx__x_xx____xx_("\u000FKÿ", "Â\u0011¶éÅ´"), new object[]
				{
					ex
				}), 4647);
				// With a debugger attached the exception is rethrown; otherwise the caller gets a
				// failure whose message is the full exception text.
				if (Debugger.IsAttached)
				{
					throw;
				}
				return ___xx______x__xx_x_x_x_<___x__xx___xxxx___x_xx_x>.__xxxx__xx___x__x__x_x_x(new string[]
				{
					ex.ToString()
				});
			}
		}
	}
}
