/*
 * Holds attachments for a later paste, plus a flag, _isCut, that decides whether a successful
 * paste triggers follow-up calls on the originals. Two entry methods set the flag and store the
 * list through StoreAttachments. Both paste methods pick one of two kinds, compare brain ids and
 * call the current brain. A third method clears the system clipboard only when the flag is set.
 */
using WelreLio._xxxxxx___xxx____xx_x__x;
using WelreLio.____xx_x_xxxxx_xxxxx___;
using Xwt;

namespace WelreLio.____x_xxx__xxx___x_x_
{
	public class _x___x___xxxx__x___xxxx
	{
		/// <summary>
		/// The two entry methods set this flag, and every later paste or clear call reads it, so
		/// the most recent entry call decides the behaviour.
		/// </summary>
		private bool _isCut;

		private void StoreAttachments(List<_____xx_xx__x_x_xx__x__> attachments)
		{
			// Items of any other kind are dropped, and an empty filtered list is still passed on.
			___xx__x_x__x_______x._xx____x__xx_xx__xx__x._______x_x________x_xxx(attachments
				.Where(item => item._x_x_xxxx_xx_xx__x_x_xxx ==
				               ___x_xx_x___xxx_x__xxxx_.__x___x__xx_x_xx_xx_xxxx.__xx__x__x_xx_x_xx_ ||
				               item._x_x_xxxx_xx_xx__x_x_xxx ==
				               ___x_xx_x___xxx_x__xxxx_.__x___x__xx_x_xx_xx_xxxx._x___x_xxxx_xx__xx_ ||
				               item._x_x_xxxx_xx_xx__x_x_xxx ==
				               ___x_xx_x___xxx_x__xxxx_.__x___x__xx_x_xx_xx_xxxx.__x__xx_xx__x_xxx_x_x__ ||
				               item._x_x_xxxx_xx_xx__x_x_xxx ==
				               ___x_xx_x___xxx_x__xxxx_.__x___x__xx_x_xx_xx_xxxx.____x__xx__x__x_x_x_xxx_x ||
				               item._x_x_xxxx_xx_xx__x_x_xxx ==
				               ___x_xx_x___xxx_x__xxxx_.__x___x__xx_x_xx_xx_xxxx.__x__x__x__x_x_x_x___)
				.ToList());
		}

		public void _xxx_x_x_xx_____xx(List<_____xx_xx__x_x_xx__x__> attachments)
		{
			_isCut = false;
			StoreAttachments(attachments);
		}

		public void ___xxx___xxxxxxx_xx_x_(List<_____xx_xx__x_x_xx__x__> attachments)
		{
			_isCut = true;
			StoreAttachments(attachments);
		}

		public void _x__xxxxxxx__xx_xxx_x___()
		{
			if (_isCut)
				Clipboard.Clear();
		}

		public void ___x_x__x__xx___xxxx_x__(_____xx_xx__x_x_xx__x__ attachment)
		{
			var brain = ___xx____xxxxxx_xx_x__x._xxx___xxx_x_____xxxx_x;
			// Three of the five stored kinds map to the first value; every other kind, including
			// the remaining two stored ones, maps to the second.
			var kind = attachment._x_x_xxxx_xx_xx__x_x_xxx ==
			           ___x_xx_x___xxx_x__xxxx_.__x___x__xx_x_xx_xx_xxxx.__x__x__x__x_x_x_x___ ||
			           attachment._x_x_xxxx_xx_xx__x_x_xxx ==
			           ___x_xx_x___xxx_x__xxxx_.__x___x__xx_x_xx_xx_xxxx._x___x_xxxx_xx__xx_ ||
			           attachment._x_x_xxxx_xx_xx__x_x_xxx ==
			           ___x_xx_x___xxx_x__xxxx_.__x___x__xx_x_xx_xx_xxxx.____x__xx__x__x_x_x_xxx_x
				? ___x_xx_x___xxx_x__xxxx_.____xxxxxx____x___x__x_.___x_x_xx_x___xx_____x
				: ___x_xx_x___xxx_x__xxxx_.____xxxxxx____x___x__x_.__x___x___xx__x;
			// Compares the attachment's brain id with the one held on ___xx____xxxxxx_xx_x__x, and
			// the result is passed to the paste call.
			var sameBrain = attachment._____x_____xxx_x_x____x.BrainId ==
			                ___xx____xxxxxx_xx_x__x.___x__x__x_x_x__xxx__x_._x_xxxxx_xxx_xx_____xxx;
			var result = brain._x_xx______x___xx__xx_(
				_xxx__xxx__x____x____x__.__x__xx_____x__x_x__(kind, new[] { attachment._x_xx_xx_x_xxx_xx_xx__ }),
				__xxxx__x_x_xx_x__xx_x.__x___x_x___xxx__x__xxx, false, sameBrain,
				attachment._x_xx_xx_x_xxx_xx_xx__);
			// Follow-up calls run only in the cut case, and only when the response succeeded and
			// lists at least one attachment; a successful empty response leaves the original
			// untouched.
			if (result.Succeeded() && result.Data.Attachments.Count > 0 &&
			    _isCut)
			{
				_xx_x___x_x____x_x_x_.__x_x_x__x____xxxx_xxxx_(attachment._x_xx_xx_x_xxx_xx_xx__);
				__x_xxxxxx____xx____xx__._xxx__xxxxx_x__xx___xxx(attachment._x_xx_xx_x_xxx_xx_xx__);

				brain._xxx____xx__xxxx_xx_x_x(attachment._x_xx_x_x__xxxxxxx_xxxxx, true);
			}
		}

		public BrainLogicResponses.___xxx_xx_x__xxx_____x_ __x_xxx_xxxx_xxx_x__x_(___x_xx_x___xxx_x__xxxx_.IAttachmentSource source,
			_____xx_xx__x_x_xx__x__ attachment)
		{
			var brain = ___xx____xxxxxx_xx_x__x._xxx___xxx_x_____xxxx_x;
			var kind = attachment._x_x_xxxx_xx_xx__x_x_xxx ==
			           ___x_xx_x___xxx_x__xxxx_.__x___x__xx_x_xx_xx_xxxx.__x__x__x__x_x_x_x___ ||
			           attachment._x_x_xxxx_xx_xx__x_x_xxx ==
			           ___x_xx_x___xxx_x__xxxx_.__x___x__xx_x_xx_xx_xxxx._x___x_xxxx_xx__xx_ ||
			           attachment._x_x_xxxx_xx_xx__x_x_xxx ==
			           ___x_xx_x___xxx_x__xxxx_.__x___x__xx_x_xx_xx_xxxx.____x__xx__x__x_x_x_xxx_x
				? ___x_xx_x___xxx_x__xxxx_.____xxxxxx____x___x__x_.___x_x_xx_x___xx_____x
				: ___x_xx_x___xxx_x__xxxx_.____xxxxxx____x___x__x_.__x___x___xx__x;
			// Unlike the other paste method, this one compares the brain id with the given source
			// rather than the static value.
			var sameBrain = attachment._____x_____xxx_x_x____x.BrainId == source.BrainId;

			var result = brain._xxx_xxxx_x_x__x_____x_x(
				source, _xxx__xxx__x____x____x__.__x__xx_____x__x_x__(kind, new[] { attachment._x_xx_xx_x_xxx_xx_xx__ }),
				__xxxx__x_x_xx_x__xx_x.None, sameBrain,
				attachment._x_xx_xx_x_xxx_xx_xx__);
			// Only the brain call runs here; the two static calls from the other paste method are
			// not repeated.
			if (result.Succeeded() && result.Data.Attachments.Count > 0 &&
			    _isCut)
			{
				brain._xxx____xx__xxxx_xx_x_x(attachment._x_xx_x_x__xxxxxxx_xxxxx, true);
			}

			return result;
		}
	}
}
