/*
 * Copies or cuts clipboard items and later pastes them into a brain as move or copy operations.
 * The two entry methods set isCut, then keep only items of the five Brain kinds and hand them to
 * __x_xxx_x___x__x_x___xxx. Both paste methods choose MoveThought or CopyThought from the item's
 * kind, run the operation, and after a cut that succeeded with attachments call
 * _xxx_x_xx_x_______xx____ on the item. Because isCut is shared, every paste follows whichever
 * entry method ran last.
 */
using System.Collections.Generic;
using System.Linq;
using WelreLio.____x___xxxxx_x_xx_xxxx;
using WelreLio._xx__xxx_x__x__xxx_xx_xx;
using WelreLio.__xx__x___x_xxxx____x_x;
using Xwt;

namespace WelreLio._xx__xxx_x__x__xxx_xx_xx
{
	public class __xx__x_x_xx____x_x_x__x 
	{
		/// <summary>
		/// Stays false until ________x___xxxxxx_xx_x_ runs; _xxx_xxxx__x__x__x__ resets it.
		/// </summary>
		private bool isCut;

		private void PutOnClipboard(List<__xx_x___x_x__xx__x__> items)
		{
			// Items of any other kind are dropped; an empty list is still passed on.
			List<__xx_x___x_x__xx__x__> clipboardItems = Enumerable.ToList<__xx_x___x_x__xx__x__>(Enumerable.Where<__xx_x___x_x__xx__x__>(items, (__xx_x___x_x__xx__x__ item) => item._xx__x_x_xxx__x_x_xx_x_ == ____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.___xx___xx_xxxx__x____x.BrainCopy || item._xx__x_x_xxx__x_x_xx_x_ == ____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.___xx___xx_xxxx__x____x.BrainPaste || item._xx__x_x_xxx__x_x_xx_x_ == ____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.___xx___xx_xxxx__x____x.BrainCopyAsLink || item._xx__x_x_xxx__x_x_xx_x_ == ____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.___xx___xx_xxxx__x____x.BrainCut || item._xx__x_x_xxx__x_x_xx_x_ == ____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.___xx___xx_xxxx__x____x.BrainPasteAsLink));
			__x____x__x_xx_xxxx_xxx._xxxx_x__x____xx_xx_x_x_.__x_xxx_x___x__x_x___xxx(clipboardItems);
		}

		public void _xxx_xxxx__x__x__x__(List<__xx_x___x_x__xx__x__> items)
		{
			isCut = false;
			PutOnClipboard(items);
		}

		public void ________x___xxxxxx_xx_x_(List<__xx_x___x_x__xx__x__> items)
		{
			isCut = true;
			PutOnClipboard(items);
		}

		public void __xxx___x____xxx____xxx()
		{
			// Clears the system clipboard only after a cut; after a copy it is left alone.
			if (isCut)
			{
				Clipboard.Clear();
			}
		}

		public void ____xx__xxxx_xx_x____x__(__xx_x___x_x__xx__x__ item)
		{
			_xxxx_x__x_xx___x_xx____ operations = _x__x__x___x_x__xxxx_x.____xx___x____xx__xxxx_x;
			____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xxx_xxxxxxx___x____xxxx commandKind;
			// Example: a BrainCut item gives MoveThought, and a BrainCopy item gives CopyThought.
			if (item._xx__x_x_xxx__x_x_xx_x_ == ____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.___xx___xx_xxxx__x____x.BrainPasteAsLink || item._xx__x_x_xxx__x_x_xx_x_ == ____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.___xx___xx_xxxx__x____x.BrainPaste || item._xx__x_x_xxx__x_x_xx_x_ == ____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.___xx___xx_xxxx__x____x.BrainCut)
			{
				commandKind = ____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xxx_xxxxxxx___x____xxxx.MoveThought;
			}
			else
			{
				commandKind = ____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xxx_xxxxxxx___x____xxxx.CopyThought;
			}
			// The item's object is cast to read its BrainId, which is compared with
			// _xx_x______xxx_x_x___x__.
			bool sameBrain = ((____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._x_xxx___x_xxxxxx__xxxxx)item.__xxx___xx_x_xx__x_xx).BrainId == _x__x__x___x_x__xxxx_x.__xx_x__xxxxx_x_x__x_x__._xx_x______xxx_x_x___x__;
			// The item's ____x_x__x_xxxxxx_xxx goes in twice as a one-element array: inside the
			// built command and as a separate id list.
			____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x.___x__xx___xxxx___x_xx_x result = operations.__x___x__xxxx__x____xx_x(_x__x__x___x_x__xxxx_x.____xx___x____xx__xxxx_x.__xxx_x__xxx_x__xx__xx(commandKind, new string[1]
			{
				item.____x_x__x_xxxxxx_xxx
			}), __xx_x__x__xxx____x_xx.FromClipboard, false, sameBrain, new string[1]
			{
				item.____x_x__x_xxxxxx_xxx
			});
			// After a cut, a successful result with attachments removes the item through
			// _xx_xx_____xxxx__x___, MediaPanel and _xxx_x_xx_x_______xx____; a copy leaves it in
			// place.
			if (result._x__xxxx___x_xxx__xxx__() && result.Data.Attachments.Count > 0 && isCut)
			{
				_xxx_xxx_xx_x_xx_x_xxxx_._xx_xx_____xxxx__x___(item.____x_x__x_xxxxxx_xxx);
				MediaPanel._x_xx__xxxxxxx_xxx_xxx(item.____x_x__x_xxxxxx_xxx);
				operations._xxx_x_xx_x_______xx____(item._xx_xx___x_xx___xx___x_x, true);
			}
		}

		/// <summary>
		/// Chooses the command as the clipboard paste does, but compares BrainId with the given
		/// source, runs _xxx_x_x___xxxxx____x_x with FromSource and returns the result.
		/// </summary>
		public ____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x.___x__xx___xxxx___x_xx_x _xx_xxxx__x______xxxx__x(____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.IAttachmentSource source, __xx_x___x_x__xx__x__ item)
		{
			_xxxx_x__x_xx___x_xx____ operations = _x__x__x___x_x__xxxx_x.____xx___x____xx__xxxx_x;
			____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xxx_xxxxxxx___x____xxxx commandKind;
			if (item._xx__x_x_xxx__x_x_xx_x_ == ____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.___xx___xx_xxxx__x____x.BrainPasteAsLink || item._xx__x_x_xxx__x_x_xx_x_ == ____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.___xx___xx_xxxx__x____x.BrainPaste || item._xx__x_x_xxx__x_x_xx_x_ == ____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.___xx___xx_xxxx__x____x.BrainCut)
			{
				commandKind = ____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xxx_xxxxxxx___x____xxxx.MoveThought;
			}
			else
			{
				commandKind = ____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xxx_xxxxxxx___x____xxxx.CopyThought;
			}
			bool sameBrain = ((____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._x_xxx___x_xxxxxx__xxxxx)item.__xxx___xx_x_xx__x_xx).BrainId == source.BrainId;
			____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x.___x__xx___xxxx___x_xx_x result = operations._xxx_x_x___xxxxx____x_x(source, _x__x__x___x_x__xxxx_x.____xx___x____xx__xxxx_x.__xxx_x__xxx_x__xx__xx(commandKind, new string[1]
			{
				item.____x_x__x_xxxxxx_xxx
			}), __xx_x__x__xxx____x_xx.FromSource, sameBrain, new string[1]
			{
				item.____x_x__x_xxxxxx_xxx
			});
			// Unlike the clipboard path, only _xxx_x_xx_x_______xx____ runs here after a cut.
			if (result._x__xxxx___x_xxx__xxx__() && result.Data.Attachments.Count > 0 && isCut)
			{
				operations._xxx_x_xx_x_______xx____(item._xx_xx___x_xx___xx___x_x, true);
			}
			return result;
		}
	}
}
