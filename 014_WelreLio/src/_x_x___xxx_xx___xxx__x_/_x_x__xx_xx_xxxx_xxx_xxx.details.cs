/*
 * Three operations update a stored attachment record: one renames it, one sets a new location, and
 * one records a new file modification time and data length. Each checks a flag on the context and
 * returns a result without changes when that flag is false. Otherwise it loads the attachment by
 * id, assigns the new values, saves it, and passes the previous and new values to the modification
 * helper. Any exception is logged with a numeric code and returned as a failed result carrying its
 * message, but it is rethrown while a debugger is attached. The rename can also rename the
 * attachment's parent item.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x;
using WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_;
using WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x;

namespace WelreLio._x_x___xxx_xx___xxx__x_;

public partial class _x_x__xx_xx_xxxx_xxx_xxx
{
	/// <summary>
	/// The rename returns an already completed task, so all of its work runs synchronously.
	/// </summary>
	public Task<__x_x_x_xx_x__x___xx> _xx__x_xx_x____xxxx_x(_x_x___xx__xx___x_x_xx_ context,
		Guid attachmentId, string newName)
	{
		if (!context._x_xxxx______________x._xx_x_x_xx____x_xx__xx__)
			return Task.FromResult(__xx_x_xxx_xx__x__xxxx<__x_x_x_xx_x__x___xx>.___x____xxx_x_x_x___xx());

		try
		{
			// This call runs before the attachment is loaded, with a string from the two-argument
			// helper and an empty argument list.
			context.__x__xxx_xxxxxxxx_x_x(_x__x___xxxx__xx___xx_xx("o/, x\u000E\u0001\u001F3\rôæíýñÆÄÅöÞ«¨", "¨îâ¿{Å"), Array.Empty<string>());
			_xxx__x_x_xxx__x__xxx_x attachment = context.__x_x_x___xx_xxx_xx_xx_x.____xxx_____x__xx_x____<_xxx__x_x_xxx__x__xxx_x>(attachmentId);

			// This call is paired with the Update call after the save and modification record, and
			// it brackets the attachment change.
			context._____x_xx_xx_____xx_xx__.__x__x_xx_x_xx_xxxxx_<_xxx__x_x_xxx__x__xxx_x>
				(attachment, ____x__x_x__x___x____xx_.Update);

			// The name is passed through a helper first, so the stored value and the recorded new
			// value can differ from the caller's input.
			newName = __x__x_x__x_x_xx_x__x_x_.___x_x_xx_x___xx_x__x__(newName);
			// The old name is kept so the modification entry records both the before and after
			// values.
			string previousAttachmentName = attachment.Name;
			attachment.Name = newName;
			context.__x_x_x___xx_xxx_xx_xx_x._xxx_x_xx__xxxx_x_xx__
				<_xxx__x_x_xxx__x__xxx_x>(
					attachment, true, false);
			____xx__x____xxx__xx__x(context, attachment, _xx_x__x___xxx__x_xx___._xx_x__x_xxx_x_________x.ChangedName, previousAttachmentName, attachment.Name);

			context._____x_xx_xx_____xx_xx__.__xx___xx_x_x_x___x_x__x<_xxx__x_x_xxx__x__xxx_x>(attachment,
				____x__x_x__x___x____xx_.Update);
			// This runs on the parent source only after the attachment bracket has closed.
			context._x____x_____xxxx_xxxx__._x__xxxx_x______xxxx_xx(attachment.SourceId, false);

			___xxx_x_____xxxxx_xxx_ parentContentItem = context.__x_x_x___xx_xxx_xx_xx_x.____xxx_____x__xx_x____<___xxx_x_____xxxxx_xxx_>(attachment.SourceId);

			// The parent is left unrenamed if any of the entries returned for its id (queried with
			// 20 and false) already has ModType ChangedName.
			if (context.__x_x_x___xx_xxx_xx_xx_x._xxxx_x__xx_x_x_xxxxx___(parentContentItem.Id, 20, false)
				.FirstOrDefault(modification => modification.ModType == _xx_x__x___xxx__x_xx___._xx_x__x_xxx_x_________x.ChangedName) != null)
			{
				// In that case a message naming the parent is logged with code 4115, and the
				// attachment rename still succeeds.
				_x__x____xxx__x_x_x___x_.__xxx_xxx_x_xxxxx_xx__xx(
					_____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(
						_x__x___xxxx__xx___xx_xx("oG[\u0016O!%34\t\t\tU", "\u008DìJ\\\u001E¦") + parentContentItem.Name +
						_x__x___xxxx__xx___xx_xx("\u0095Þ¢¹´¼ÿ\u0089\u0083Ô\u009Aw~p{wKHZOb+54?\u0010\u001F\u0016Zèü¯þü×\u008BÓÕ²¢¯±¥Ã\u0088\u0094\u009Dn'|prBGT\\", "X×\u0013rA\u0083å"),
						Array.Empty<object>())
					,4115);
			}
			else
			{
				context._____x_xx_xx_____xx_xx__.___x___xx_xxx_x______xx.__x_xxx____xx_xxx_x_x__x
					(_xxx_x_xx__xxx____x_xxxx.__x_xxxxx_xx__x_x_x__xxx._xx_xx___x_xxxx_x_x(parentContentItem.Id));
				context._____x_xx_xx_____xx_xx__.__x__x_xx_x_xx_xxxxx_<
					___xxx_x_____xxxxx_xxx_>(parentContentItem,
					____x__x_x__x___x____xx_.Update);
				// A label is derived from the adjusted name, and it is applied only when it is
				// non-empty.
				string newLabel = WelreLio.___x_xx_x___xx__x__x.__xx__xx_xxx__x_xx_x_xx_._x_x___x_xxxx_xxxx__(newName);

				if (newLabel.Length > 0)
				{
					// When a label exists, newName is reduced by a second helper, so the parent's
					// Name can differ from the attachment's Name set earlier.
					newName = WelreLio.___x_xx_x___xx__x__x.__xx__xx_xxx__x_xx_x_xx_.__x_x_xx__x_x_xx_xxxxx__(newName);
					string previousLabel = parentContentItem.Label;
					parentContentItem.Label = newLabel;
					____xx__x____xxx__xx__x(context, parentContentItem, _xx_x__x___xxx__x_xx___._xx_x__x_xxx_x_________x.ChangedLabel,
						previousLabel, parentContentItem.Label);
				}

				string previousItemName = parentContentItem.Name;
				parentContentItem.Name = newName;
				context.__x_x_x___xx_xxx_xx_xx_x._xxx_x_xx__xxxx_x_xx__
					<___xxx_x_____xxxxx_xxx_>(
						parentContentItem, true, false);
				____xx__x____xxx__xx__x(context, parentContentItem, _xx_x__x___xxx__x_xx___._xx_x__x_xxx_x_________x.ChangedName, previousItemName,
					parentContentItem.Name);

				context._____x_xx_xx_____xx_xx__.__xx___xx_x_x_x___x_x__x<___xxx_x_____xxxxx_xxx_>
					(parentContentItem, ____x__x_x__x___x____xx_.Update);
				// The parent id is passed here in a one-element array only after its own bracket
				// is closed.
				context._x____x_____xxxx_xxxx__._x_xxxxxx____x____x_____(new[] { parentContentItem.Id });
			}

			// The success result carries a list holding just the renamed attachment.
			return Task.FromResult(__x_x_x_xx_x__x___xx.__x_xx__xx___xx_x__x____(new List<_xxx__x_x_xxx__x__xxx_x>(){attachment}));
		}
		catch (Exception exception)
		{
			_x__x____xxx__x_x_x___x_.________x_xxx___x__xxxxx(_____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(_x__x___xxxx__xx___xx_xx("«ç£", ","), new object[] { exception }), 4140);
			// A bare throw keeps the original stack trace when debugging.
			if (Debugger.IsAttached)
				throw;

			return Task.FromResult(__xx_x_xxx_xx__x__xxxx<__x_x_x_xx_x__x___xx>.__xx_x____xx___xx_x__xx_(new[] { exception.Message }));
		}
	}

	public _xx___xxx_______x_x_x_xx _xxx_xxxxxx_x___x__x_xxx(_x_x___xx__xx___x_x_xx_ context, Guid attachmentId, ___x___xxx_x_x__x_____x_._xx__x_x_xx__x_x__xxx___ locationType,
		string location)
	{
		// The 1024-character limit applies to every location type and runs before the flag check.
		// For example, a 1025-character location fails even when the flag is false.
		if (location.Length > 1024) return __xx_x_xxx_xx__x__xxxx<_xx___xxx_______x_x_x_xx>.__xx_x____xx___xx_x__xx_(new[] { $"{_x__x___xxxx__xx___xx_xx("ðÌË§®¼¶\u0087\u0087\u0084×\u0092inuoKF^\u0017[=/6?\u0005\r\u000BV\u0010åó²õÅÉÉÁÔíÀÛ", "rOUdL")}" + location });

		// The limit in this field applies only to the two listed location types, and the failure
		// message includes the limit.
		if (location.Length > _x_xx_x_xxxxxxx__x_xx)
			if (locationType == _xx__x_x_xx__x_x__xxx___.________xxxxxxx_xx_xx_ ||
				locationType == _xx__x_x_xx__x_x__xxx___._xxxxxxxx__x_xxx_x____)
				return __xx_x_xxx_xx__x__xxxx<_xx___xxx_______x_x_x_xx>.__xx_x____xx___xx_x__xx_(new[] {
					$"{_x__x___xxxx__xx___xx_xx("!\b\u0014\r\u0018\x001c\r\u0007\u0006\x0006\t<<5>", "ïfN¬g\u0087Í")}{_x_xx_x_xxxxxxx__x_xx}{_x__x___xxxx__xx___xx_xx("Ó\u000F\u0006", "\u000B{h\u000FùmÓ")}" + location });

		if (!context._x_xxxx______________x._xx_x_x_xx____x_xx__xx__)
			return __xx_x_xxx_xx__x__xxxx<_xx___xxx_______x_x_x_xx>.___x____xxx_x_x_x___xx();
		try
		{
			_xxx__x_x_xxx__x__xxx_x attachment = context.__x_x_x___xx_xxx_xx_xx_x.____xxx_____x__xx_x____<_xxx__x_x_xxx__x__xxx_x>(attachmentId);
			context.__x__xxx_xxxxxxxx_x_x(_x__x___xxxx__xx___xx_xx("5\t\n\u001ARÐïåÙëÒÌ×Ó¯¬¾£\u0092\u008A\u008F\u0092\u008Ekf~", "â¼Vj£"), Array.Empty<string>());

			// These two calls on the context member run before the attachment bracket is opened;
			// the second takes a new object built from the attachment id.
			context._____x_xx_xx_____xx_xx__.___x___xx_xxx_x______xx.__x_x_x__x__x___x___x_x();

			context._____x_xx_xx_____xx_xx__.___x___xx_xxx_x______xx._____xxxx_xx___x__x_xx
				(new _xxx_x_xx__xxx____x_xxxx._x_x_xxxxx_x_x_xx_x(attachmentId));
			context._____x_xx_xx_____xx_xx__.__x__x_xx_x_xx_xxxxx_<
				_xxx__x_x_xxx__x__xxx_x>
				(attachment,
					____x__x_x__x___x____xx_.Update);

			// The previous location is kept for the ChangedLocation modification entry.
			string previousLocation = attachment.Location;
			attachment.Location = location;
			context.__x_x_x___xx_xxx_xx_xx_x._xxx_x_xx__xxxx_x_xx__
				<_xxx__x_x_xxx__x__xxx_x>(
					attachment, true, false);

			____xx__x____xxx__xx__x(context, attachment, _xx_x__x___xxx__x_xx___._xx_x__x_xxx_x_________x.ChangedLocation, previousLocation, attachment.Location);

			context._____x_xx_xx_____xx_xx__.__xx___xx_x_x_x___x_x__x<_xxx__x_x_xxx__x__xxx_x>(attachment,
				____x__x_x__x___x____xx_.Update);

			// After the attachment bracket closes, the helper is given the source id with true.
			_x__xx___xx_x_x_x_x_xx_(context, attachment.SourceId, true);

			// These three calls pass the source id in an array, the source id with false, and the
			// attachment id in an array, in that order.
			context._x____x_____xxxx_xxxx__._x_xxxxxx____x____x_____(new[] { attachment.SourceId });
			context._x____x_____xxxx_xxxx__._x__xxxx_x______xxxx_xx(attachment.SourceId, false);
			context._x____x_____xxxx_xxxx__._____x___xxxxxx_xxxx___x(new[] { attachment.Id });

			// Success carries no payload here, unlike the rename, which returns the attachment.
			return _xx___xxx_______x_x_x_xx._xxxxx__x_xx___________x(null);
		}
		catch (Exception exception)
		{
			_x__x____xxx__x_x_x___x_.________x_xxx___x__xxxxx(_____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(_x__x___xxxx__xx___xx_xx("(j\u001C", "Á¿ûÛùø"), new object[] { exception }), 4187);
			if (Debugger.IsAttached)
				throw;

			return __xx_x_xxx_xx__x__xxxx<_xx___xxx_______x_x_x_xx>.__xx_x____xx___xx_x__xx_(
				new[] { exception.Message });
		}
	}

	/// <summary>
	/// Unlike the location method, this one applies no range check to the date or length.
	/// </summary>
	public _xx___xxx_______x_x_x_xx _x__xxx_x___xx__x_______(_x_x___xx__xx___x_x_xx_ context, Guid attachmentId,
		DateTime fileModificationDateTime, long dataLength)
	{
		if (!context._x_xxxx______________x._xx_x_x_xx____x_xx__xx__)
			return __xx_x_xxx_xx__x__xxxx<_xx___xxx_______x_x_x_xx>.___x____xxx_x_x_x___xx();
		try
		{
			_xxx__x_x_xxx__x__xxx_x attachment = context.__x_x_x___xx_xxx_xx_xx_x.____xxx_____x__xx_x____<_xxx__x_x_xxx__x__xxx_x>(attachmentId);
			attachment.FileModificationDateTime = fileModificationDateTime;
			attachment.DataLength = dataLength;
			context.__x_x_x___xx_xxx_xx_xx_x._xxx_x_xx__xxxx_x_xx__
				<_xxx__x_x_xxx__x__xxx_x>(
					attachment, true, false);
			// The modification type is chosen by a helper from the attachment and ChangedContent.
			// No previous or new values are recorded.
			____xx__x____xxx__xx__x(context, attachment, __x_______xx_xx__xxxxx_x(attachment, _xx_x__x___xxx__x_xx___._xx_x__x_xxx_x_________x.ChangedContent), null, null);

			// These calls run on the source id and then the attachment id, as in the location
			// method but without the source array call.
			context._x____x_____xxxx_xxxx__._x__xxxx_x______xxxx_xx(attachment.SourceId, false);
			context._x____x_____xxxx_xxxx__._____x___xxxxxx_xxxx___x(new[] { attachment.Id });

			return _xx___xxx_______x_x_x_xx._xxxxx__x_xx___________x(null);
		}
		catch (Exception exception)
		{
			// Each method logs with its own code (4140, 4187, 4221), which tells apart which
			// operation failed.
			_x__x____xxx__x_x_x___x_.________x_xxx___x__xxxxx(_____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(_x__x___xxxx__xx___xx_xx("#o\u001B", ">`Vc6"), new object[] { exception }), 4221);
			if (Debugger.IsAttached)
				throw;

			return __xx_x_xxx_xx__x__xxxx<_xx___xxx_______x_x_x_xx>.__xx_x____xx___xx_x__xx_(
				new[] { exception.Message });
		}
	}
}
